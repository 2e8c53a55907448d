/*
 * Builds zip archives with SharpZipLib's ZipOutputStream. ZipFile compresses one file into a
 * single entry, streaming it in blocks of the caller's size. ZipFileMain packs each file directly
 * inside a folder into one archive, reading each whole into memory and stamping its size and
 * CRC-32 before writing.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace update
{
    /// <summary>
    /// 压缩文件
    /// </summary>
    public class ZipClass
    {
        /// <summary>
        /// 把一个指定的文件进行压缩
        /// </summary>
        /// <param name="FileToZip">待压缩的文件</param>
        /// <param name="ZipedFile">压缩后的文件,不能和FileToZip同名,否则会出错</param>
        /// <param name="CompressionLevel">压缩质量(1到9,9质量最高)</param>
        /// <param name="BlockSize">缓存大小</param>
        public void ZipFile(string FileToZip, string ZipedFile, int CompressionLevel, int BlockSize)
        {
            //如果文件没有找到，则报错
            if (!File.Exists(FileToZip))
            {
                // The check runs before the output is created, so a missing source leaves
                // ZipedFile untouched.
                throw new FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
            }

            using (FileStream StreamToZip = new FileStream(FileToZip, FileMode.Open, FileAccess.Read))
            using (FileStream ZipFile = File.Create(ZipedFile))
            using (ZipOutputStream ZipStream = new ZipOutputStream(ZipFile))
            {
                // The entry name is fixed, so the archive holds one file called ZippedFile
                // whatever the source was named.
                ZipEntry ZipEntry = new ZipEntry("ZippedFile");
                ZipStream.PutNextEntry(ZipEntry);

                ZipStream.SetLevel(CompressionLevel);
                byte[] buffer = new byte[BlockSize];
                int sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);
                ZipStream.Write(buffer, 0, sizeRead);
                try
                {
                    // The first block is read before the loop, which then reads until the running
                    // total reaches the file length; 5000 bytes with BlockSize 2048 go as 2048,
                    // 2048 and 904.
                    while (sizeRead < StreamToZip.Length)
                    {
                        int sizeRead2 = StreamToZip.Read(buffer, 0, buffer.Length);
                        ZipStream.Write(buffer, 0, sizeRead2);
                        sizeRead += sizeRead2;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Finish writes the archive's central directory, without which the zip cannot be
                // listed.
                ZipStream.Finish();
                ZipStream.Close();
                StreamToZip.Close();
            }
        }

        /// <summary>
        /// args[0] is the source folder, whose subfolders are not entered, and args[1] the archive
        /// path.
        /// </summary>
        public void ZipFileMain(string[] args)
        {
            //必须在引用中加入ICSharpCode.SharpZipLib.dll
            //http://sharpdevelop.net/OpenSource/SharpZipLib/
            string[] filenames = Directory.GetFiles(args[0]);

            Crc32 crc32 = new Crc32();
            //ZipOutputStream类实现了流压缩格式下文件的压缩功能
            using (ZipOutputStream s = new ZipOutputStream(File.Create(args[1])))
            {
                s.SetLevel(6); // 压缩质量和压缩速度的平衡点
                foreach (string file in filenames)
                {
                    //代开文件
                    using (FileStream fs = File.OpenRead(file))
                    {
                        //把文件中的内容，都读到二进制流中。
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);

                        //ZipEntry对象是包内一个压缩文件的快照
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        // The entry carries the time of zipping, not the file's own modification
                        // time.
                        entry.DateTime = DateTime.Now;
                        entry.Size = fs.Length;
                        fs.Close();

                        // One Crc32 serves all files, so it is reset to cover only the current
                        // file's bytes.
                        crc32.Reset();
                        crc32.Update(buffer);
                        entry.Crc = crc32.Value;

                        //准备写入目标文件流
                        s.PutNextEntry(entry);
                        s.Write(buffer, 0, buffer.Length);
                    }
                }
                s.Finish();
                s.Close();
            }
        }
    }
}

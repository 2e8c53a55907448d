/*
 * Extracts each file of a zip archive into a target folder through SharpZipLib's ZipInputStream.
 * The target defaults to the archive's own folder. Entries are read in order, and each file entry
 * has its full path resolved under the target folder and checked against it. Its parent folders
 * are then created and its bytes copied in 2048-byte blocks. An entry resolving outside the folder
 * stops extraction with an exception, and files already written stay.
 */
namespace update
{
    using System;
    using System.IO;
    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// 解压
    /// </summary>
    public class UnZipClass
    {
        /// <summary>
        /// 实例
        /// </summary>
        public static UnZipClass getInstance
        {
            get
            {
                // Each access returns a fresh instance; the class holds no state, so any instance
                // serves.
                return new UnZipClass();
            }
        }


        /// <summary>
        /// 解压功能(解压压缩文件到指定目录)
        /// </summary>
        /// <param name="zipFile">待解压缩的文件路径</param>
        /// <param name="path">要解压到的目录</param>
        public void UnZip(string zipFile, string path = null)
        {
            //读取压缩文件(zip文件),准备解压缩
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFile)))
            {
                if (string.IsNullOrEmpty(path))
                {
                    // With no target given, C:\dl\a.zip extracts into C:\dl.
                    path = Path.GetDirectoryName(Path.GetFullPath(zipFile));
                }
                // Every file must land under this folder.
                string root = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {

                    string directoryName = path;
                    string fileName = Path.GetFileName(theEntry.Name);

                    //生成解压目录
                    Directory.CreateDirectory(directoryName);

                    // Directory entries have no file name and are skipped, so folders are made
                    // only for the files they hold and empty folders in the archive are not
                    // created.
                    if (fileName != String.Empty)
                    {
                        //解压文件到指定的目录
                        // An entry whose path leads out of that folder is refused.
                        string targetFile = Path.GetFullPath(Path.Combine(directoryName, theEntry.Name));
                        // The root ends in a separator so that a sibling like C:\out2 does not
                        // pass for C:\out; an entry ..\x.txt under C:\out resolves to C:\x.txt and
                        // is refused.
                        if (!targetFile.StartsWith(root))
                        {
                            throw new InvalidDataException("Entry outside the target folder: " + theEntry.Name);
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                        using (FileStream streamWriter = File.Create(targetFile))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns bytes of the current entry only, and 0 at its end.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                            streamWriter.Close();
                        }
                    }
                }
                s.Close();
            }
        }
    }
}

/*
 * Downloads the update package to a local file while reporting progress, then deletes every other
 * file in that file's folder and unzips the package. Progress goes through the IProgress passed
 * in: getMax is set from the reply's Content-Length, and getValue grows by each chunk read.
 * Application.DoEvents lets the window repaint during the copy. Any exception is logged and turns
 * into a false result.
 */
using System;
using System.IO;
using System.Net;
using backlink.Utility;
using System.Windows.Forms;

namespace update
{
    /// <summary>
    /// 下载服务器里的文件
    /// </summary>
    public class Download
    {
        /// <summary>
        /// Returns a new instance on every access; the class keeps no state between calls.
        /// </summary>
        public static Download getInstance
        {
            get
            {
                return new Download();
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="URL">文件的URL（包括文件路径和文件本身）</param>

        /// <param name="filename">本地的文件名，包括路径和文件名</param>
        /// <returns>true once the package is downloaded and unzipped; false when a step failed</returns>
        public bool DownloadFile(string URL, string filename,IProgress ipro)
        {
            try
            {
                //url文件目录
                string filepath =Directory.GetParent(filename).FullName;
                if (!Directory.Exists(filepath))
                {
                    Directory.CreateDirectory(filepath);
                }
                HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
                using (HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse())
                {
                    // ContentLength is -1 when the reply has no length header.
                    long totalBytes = myrp.ContentLength;
                    ipro.getMax = (int)totalBytes;
                    using (Stream st = myrp.GetResponseStream())
                    using (Stream so = new FileStream(filename, System.IO.FileMode.Create))
                    {
                        // Copies in 1 KB chunks, adding each chunk's byte count to the progress
                        // value before writing it.
                        byte[] by = new byte[1024];
                        int osize = st.Read(by, 0, by.Length);//下载文件
                        while (osize > 0)
                        {
                            ipro.getValue += osize;

                            Application.DoEvents();
                            so.Write(by, 0, osize);
                            osize = st.Read(by, 0, by.Length);
                            Application.DoEvents();
                        }
                        so.Close();
                        st.Close();
                    }
                }

                //删除目录不是升级文件，其他文件全部删除
                FileInfo fi = new FileInfo(filename);//目录
                DirectoryInfo parent = fi.Directory;
                // Deletes only files lying directly in the folder and keeps the package itself;
                // subfolders are left alone.
                foreach (FileInfo mfi in parent.GetFiles())
                {
                    if (mfi.FullName != fi.FullName)
                    {
                        mfi.Delete();
                    }
                }

                //解压ZIP更新包文件
                UnZipClass.getInstance.UnZip(filename,null);
                return true;
            }
            catch (Exception ex)
            {
                // A failed request, including a 404 reply, or a failed write or unzip is logged
                // here, and the method then returns false.
                WriteLog.CreateLog(ex);
            }
            return false;
        }
    }
}

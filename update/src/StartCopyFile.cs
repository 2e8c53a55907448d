/*
 * Launches update\xstj.exe, relative to the current directory, with its own folder as working
 * directory, then ends this process with exit code 0 so that only the launched program keeps
 * running.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace update
{
    /// <summary>
    /// 自动复制文件并启动程序
    /// </summary>
    public static class StartCopyFile
    {
        public static void start()
        {
            DirectoryInfo destfi = new DirectoryInfo(@"update\xstj.exe");//建立目标文件信息实例

            ProcessStartInfo startInfo = new ProcessStartInfo(destfi.FullName);

            startInfo.WorkingDirectory = Directory.GetParent(destfi.FullName).FullName;

            //3.首先启动升级exe，再次，退出本程序
            Process.Start(startInfo);
           
            Environment.Exit(0);
        }
    }
}

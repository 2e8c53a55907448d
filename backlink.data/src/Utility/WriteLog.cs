/*
 * Appends the time and an exception to log.txt in the program's folder.
 */
using System;
using System.IO;

namespace backlink.Utility
{
    public static class WriteLog
    {
        private static readonly object locker = new object();

        public static void CreateLog(Exception ex)
        {
            lock (locker)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, ex, Environment.NewLine));
            }
        }
    }
}

using System.Collections.Generic;
using backlink.data;
using backlink.data.job;

namespace backlink.config
{
    /// <summary>
    /// The data the program works on: the lists it keeps in files and the open project.
    /// </summary>
    public static class DataSeting
    {
        public static List<KeyCharGroup> ListKeyCharGroup = new List<KeyCharGroup>();
        public static List<string> ListWordPressUser = new List<string>();

        /// <summary>
        /// The open project's jobs, and its file (null for a project not saved yet).
        /// </summary>
        public static List<Process> ListProcess = new List<Process>();
        public static string ProjectFile;
    }
}

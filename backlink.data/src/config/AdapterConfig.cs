/*
 * Works on the shared lists in DataSeting: sysinit loads the saved WordPress users and starts an
 * empty project, the job methods find and remove jobs by id, and saveWordPressUser writes the user
 * list back to its file.
 */
using System.Collections.Generic;
using backlink.data;
using backlink.data.job;
using backlink.Utility;

namespace backlink.config
{
    public interface IAdapterConfig
    {
        void sysinit();
        List<Process> getProcessList { get; }
        Process SearchProcess(string id);
        void DelProcess(string id);
    }

    public class AdapterConfig : IAdapterConfig
    {
        /// <summary>
        /// Reads the saved WordPress users and starts an empty project.
        /// </summary>
        public void sysinit()
        {
            // Clearing first keeps a repeated sysinit from adding the users twice.
            DataSeting.ListWordPressUser.Clear();
            DataSeting.ListWordPressUser.AddRange(SaveAction.getInstance(STATIC.WORDPRESS_USER_FILENAME).load<string>());
            new FileNew().start();
        }

        public List<Process> getProcessList
        {
            // This is the live list itself, so changes made through it reach the open project.
            get { return DataSeting.ListProcess; }
        }

        /// <summary>
        /// The open project's job with this id, or null.
        /// </summary>
        public Process SearchProcess(string id)
        {
            return DataSeting.ListProcess.Find(p => p.getId == id);
        }

        public void DelProcess(string id)
        {
            // Removes every job with this id, and nothing when none matches.
            DataSeting.ListProcess.RemoveAll(p => p.getId == id);
        }

        public static void saveWordPressUser()
        {
            SaveAction.getInstance(STATIC.WORDPRESS_USER_FILENAME).save(DataSeting.ListWordPressUser);
        }
    }
}

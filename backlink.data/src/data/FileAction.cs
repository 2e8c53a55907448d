/*
 * The project file actions. A project is the list of its jobs, kept in its file as XML; a file
 * action given no file name asks the user for one, and does nothing when the user cancels.
 */
using System.Windows.Forms;
using backlink.config;
using backlink.data.job;
using backlink.Utility;

namespace backlink.data
{
    public interface IFileAction
    {
        void start();
    }

    public class FileNew : IFileAction
    {
        public void start()
        {
            DataSeting.ListProcess.Clear();
            DataSeting.ProjectFile = null;
        }
    }

    public class FileOpen : IFileAction
    {
        private string fileName;

        public FileOpen(string fileName = null)
        {
            this.fileName = fileName;
        }

        public void start()
        {
            string file = fileName ?? FileSave.ask(new OpenFileDialog());
            if (file != null)
            {
                DataSeting.ListProcess.Clear();
                DataSeting.ListProcess.AddRange(SaveAction.getInstance(file).load<Process>());
                DataSeting.ProjectFile = file;
            }
        }
    }

    public class FileSave : IFileAction
    {
        private string fileName;

        public FileSave(string fileName = null)
        {
            this.fileName = fileName;
        }

        public void start()
        {
            string file = fileName ?? ask(new SaveFileDialog());
            if (file != null)
            {
                SaveAction.getInstance(file).save(DataSeting.ListProcess);
                DataSeting.ProjectFile = file;
            }
        }

        internal static string ask(FileDialog dialog)
        {
            using (dialog)
            {
                dialog.Filter = "*.xml|*.xml";
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}

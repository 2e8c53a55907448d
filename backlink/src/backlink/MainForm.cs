/*
 * The main window: a page view whose first page lists the open project's jobs, and a row of
 * buttons for Fun's actions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using backlink.data.job;

namespace backlink
{
    /// <summary>
    /// Builds its layout in code and serves as the IFunUpdate that refreshes the job list.
    /// </summary>
    public class MainForm : RadForm, IFunUpdate
    {
        private Fun fun = Fun.create();
        private RadPageView pageView = new RadPageView { Dock = DockStyle.Fill };
        /// <summary>
        /// Only one row can be selected, so selectedId has a single job to read, and turning
        /// HideSelection off keeps that row marked while a button has the focus.
        /// </summary>
        private ListView jobs = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };

        public MainForm()
        {
            Text = "backlink";
            ClientSize = new Size(800, 560);
            jobs.Columns.Add("作业", 200);
            jobs.Columns.Add("标题", 500);
            RadPageViewPage jobPage = new RadPageViewPage { Text = "作业" };
            jobPage.Controls.Add(jobs);
            pageView.Pages.Add(jobPage);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            addButton(buttons, "新建项目", () => fun.fileNew());
            addButton(buttons, "打开项目", () => fun.fileOpen());
            addButton(buttons, "保存项目", () => fun.fileSave());
            addButton(buttons, "另存为", () => fun.fileOtherSave());
            addButton(buttons, "新建文章", () => fun.ShowNewPage(pageView));
            // With no row selected, the edit and delete actions receive a null id.
            addButton(buttons, "编辑作业", () => fun.ShowEditPage(pageView, selectedId()));
            addButton(buttons, "删除作业", () => fun.delRows(selectedId()));
            addButton(buttons, "保存用户", () => fun.saveNewUser());
            // The page view is added before the button row, and WinForms docks the last-added
            // control first, so the row takes the top and the page view fills the rest.
            Controls.Add(pageView);
            Controls.Add(buttons);
            jobs.DoubleClick += (s, e) => fun.ShowEditPage(pageView, selectedId());
            fun.regedit(this);
            fun.init();
        }

        private static void addButton(FlowLayoutPanel panel, string text, Action action)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => action();
            panel.Controls.Add(button);
        }

        private string selectedId()
        {
            // The Tag holds the job's id, which update puts there.
            return jobs.SelectedItems.Count == 0 ? null : (string)jobs.SelectedItems[0].Tag;
        }

        public void update()
        {
            // The rows are rebuilt from scratch on each update, so jobs that were removed
            // disappear.
            jobs.Items.Clear();
            foreach (Process p in Fun.config.getProcessList)
            {
                jobs.Items.Add(new ListViewItem(new[] { p.getName, p.getTitle }) { Tag = p.getId });
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// WinForms and its file dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}

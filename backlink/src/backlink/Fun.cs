/*
 * Coordinates the main window's actions against one static adapter config. Views register as
 * IFunUpdate listeners, and update refreshes them after init, after each project file action and
 * whenever a job is added, deleted or its page closed.
 * Deleting a job needs the user's confirmation first, and showPage opens a job's article editor in
 * a new tab.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using backlink.Factory;
using backlink.config;
using backlink.data;
using backlink.data.job;
using backlink.Utility;

namespace backlink
{
    public interface IFunUpdate
    {
        void update();
    }
    public class Fun
    {
        public List<IFunUpdate> listFaces = new List<IFunUpdate>();
        /// <summary>
        /// Static, so every Fun instance shares one config; it is created when the type is first
        /// used.
        /// </summary>
        public static config.IAdapterConfig config = Factory.Factory.CreateAdapterConfig();
        public void init()
        {
            // sysinit must run before update so that listeners refresh from an initialized config;
            // views must be added with regedit before init to get this first refresh.
            config.sysinit();
            this.update();
            System.Console.WriteLine("abc");
        }
        public void regedit(IFunUpdate ifu)
        {
            listFaces.Add(ifu);
        }
        public void update()
        {
            // Listeners refresh in registration order; one added twice is refreshed twice.
            foreach (IFunUpdate ifu in listFaces)
            {
                ifu.update();
            }
        }
        #region 增加窗口

        #region 新建文章
        public void ShowNewPage(RadPageView rpv)
        {
            Process p = new Process { getId = Guid.NewGuid().ToString("N"), getName = "新建文章" + (config.getProcessList.Count + 1) };
            config.getProcessList.Add(p);
            this.update();
            showPage(rpv, p);
        }
        #endregion
        #region 作业结果
        public void ShowResultUrls(RadPageView rpv, string id)
        {

        }
        #endregion
        #region 打开编辑窗口
        public void ShowEditPage(RadPageView rpv, string id)
        {
            Process p = config.SearchProcess(id);
            if (p != null)
            {
                showPage(rpv, p);
            }
        }
        private void showPage(RadPageView rpv, IProcess process)
        {
            // The tab is titled with the process name, and the control receives the process before
            // it is added, so its Load-time init can see it.
            RadPageViewPage page = new RadPageViewPage();
            page.Text = process.getName;
            PageViewClientPage pvcp = new PageViewClientPage();
            pvcp.iprocess = process;
            pvcp.CloseEvent += new bkevent.MessageEventHandler(pvcp_CloseEvent);
            page.Controls.Add(pvcp);
            rpv.Pages.Add(page);
            // Selecting the new page brings it to the front at once.
            rpv.SelectedPage = page;
        }

        void pvcp_CloseEvent(object sender, bkevent.MessageEvent e)
        {
            this.update();
        }
        #endregion
        #endregion
        #region 增加Process
        #endregion
        #region 删除作业
        public void delRows(string id)
        {
            // An unknown id gives null, and then nothing is shown or deleted.
            Process p = config.SearchProcess(id);
            if (p != null)
            {
                // The confirmation names the job; only OK deletes it, and Cancel or closing the
                // box leaves it in place.
                DialogResult dr = RadMessageBox.Show(string.Format("确定删除 {0} 吗?", p.getName), "询问", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    config.DelProcess(id);
                    this.update();
                }
            }
        }
        #endregion
        #region 增加新用户 
        public void regeditNewUser()
        {

        }
        #endregion
        #region 增加新用户
        public void saveNewUser()
        {
            backlink.config.AdapterConfig.saveWordPressUser();
        }
        #endregion
        #region 打开项目
        public void fileOpen(string fileName = null)
        {
            FileAction(new FileOpen(fileName));
        }
        #endregion
        #region 保存项目
        public void fileSave()
        {
            FileAction(new FileSave(DataSeting.ProjectFile));
        }
        #endregion
        #region 另存项目
        public void fileOtherSave(string fileName = null)
        {
            FileAction(new FileSave(fileName));
        }
        #endregion
        #region 新建项目
        public void fileNew()
        {
            FileAction(new FileNew());
        }
        private void FileAction(data.IFileAction fa)
        {
            // update follows start so that every registered view shows the project that was just
            // opened or created.
            fa.start();
            this.update();
        }
        #endregion
        /// <summary>
        /// Each call returns a new instance with an empty listener list, while config stays shared.
        /// </summary>
        public static Fun create()
        {
            return new Fun();
        }
    }
}

/*
 * A user control that sits inside a page of a RadPageView and edits one job's article: a title, a
 * content box and inputs for inserting keyword links. The save and close buttons first record the
 * outcome in getIsSave, then closePage takes the page out of the nearest enclosing RadPageView and
 * raises CloseEvent. The keyword button rewrites the whole content text through
 * AdapterControler.InsertKeyChar. init runs on Load, after the creator has had the chance to set
 * iprocess.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using backlink.config;
using backlink.data;
using backlink.bkevent;
using backlink.Utility;
using backlink.controler;


namespace backlink
{
    public partial class PageViewClientPage : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private RadPanel radPanel1;
        private RadPageView radPageView1;
        private RadPageViewPage radPageViewPage1;
        private Panel panel2;
        private RadLabel radLabel2;
        private RadTextBox tbTitle;
        private Panel panel3;
        private RichTextBox tbContent;
        private RadButton radButton2;
        private Panel panel4;
        private RadButton butSave;
        private RadGroupBox radGroupBox1;
        private RadButton butKeyInsert;
        private RadLabel radLabel4;
        private RadSpinEditor tbKeyCount;
        private RadLabel radLabel3;
        private RadTextBox tbKeyUrl;
        private RadLabel radLabel1;
        private RadTextBox tbKeyChar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public PageViewClientPage()
        {
            InitializeComponent();
            // init is deferred to Load rather than called here, because Fun.showPage assigns
            // iprocess only after the constructor returns.
            this.Load += new EventHandler(PageViewClientPage_Load);
        }
        void PageViewClientPage_Load(object sender, EventArgs e)
        {
            this.init();
        }
        public event MessageEventHandler CloseEvent;
        public IProcess iprocess;
        public void init()
        {
            tbTitle.Text = iprocess.getTitle;
            tbContent.Text = iprocess.getContent;
        }
        private void saveChange()
        {
            iprocess.getTitle = tbTitle.Text;
            iprocess.getContent = tbContent.Text;
        }
        /// <summary>
        /// Set before closePage runs, so a CloseEvent handler can read which button closed the
        /// page.
        /// </summary>
        public PageViewClientPageResult getIsSave { get; set; }
        private void butClose_Click(object sender, EventArgs e)
        {
            this.getIsSave = PageViewClientPageResult.cancel;
            this.closePage();
        }
        private void butSave_Click(object sender, EventArgs e)
        {
            this.getIsSave = PageViewClientPageResult.save;
            this.saveChange();
            this.closePage();
        }
        private void closePage()
        {
            // Walks up the parent chain until a RadForm is reached, and stops at the first
            // RadPageView on the way; that view loses its currently selected page.
            Control c = this.Parent;
            while (!(c is RadForm))
            {
                if (c is RadPageView)
                {
                    RadPageView tmp = (RadPageView)c;
                    tmp.Pages.Remove(tmp.SelectedPage);
                    break;
                }
                else
                    c = c.Parent;
            }
            // Raised after the page is removed; with no subscribers nothing happens.
            MessageEvent me = MessageEvent.create("PageViewClosePage");
            if(CloseEvent!=null)
            CloseEvent(this, me);
        }
        private void butKeyInsert_Click(object sender, EventArgs e)
        {
            // The spinner's decimal Value is cast to int, so a fractional count is truncated, for
            // example 2.7 becomes 2.
            tbContent.Text = AdapterControler.InsertKeyChar(tbContent.Text, tbKeyChar.Text, tbKeyUrl.Text, (int)tbKeyCount.Value);
        }
    }
    public enum PageViewClientPageResult { save, cancel };
}

/*
 * Shows a top-most window with a progress bar while the upgrade package downloads, then starts the
 * copy-and-restart step. update checks the version first and creates the form only on a mismatch.
 * The form links itself to a new ProgressValue so that each value change calls refresh. begin
 * calls the download directly and stores its result in _flag, which decides whether StartCopyFile
 * runs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace update
{
    /// <summary>
    /// 进度窗口
    /// </summary>
    public class ProgressForm : RadForm, IProgressItem
    {
        private System.ComponentModel.IContainer components;

        private Telerik.WinControls.UI.RadProgressBar radProgressBar1;

        private ProgressValue pro;

        private string url;

        private string filename;

        private bool _flag;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.radProgressBar1 = new Telerik.WinControls.UI.RadProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.radProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radProgressBar1
            // 
            this.radProgressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radProgressBar1.Location = new System.Drawing.Point(0, 0);
            this.radProgressBar1.Name = "radProgressBar1";
            this.radProgressBar1.Size = new System.Drawing.Size(744, 44);
            this.radProgressBar1.TabIndex = 0;
            this.radProgressBar1.Text = "radProgressBar1";
            // 
            // MyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(744, 44);
            this.Controls.Add(this.radProgressBar1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "升级提示";
            this.ThemeName = "ControlDefault";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.radProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProgressForm()
        {
            pro = ProgressValue.getInstance;

            url = @"http://download.example/xstj/升级包.zip";

            filename = System.IO.Path.Combine("update", "升级包.zip");

            InitializeComponent();
            // This has to come after InitializeComponent, because refresh uses the progress bar as
            // soon as the download sets a value.
            pro.item = this;
        }

        private void begin()
        {
            _flag = Download.getInstance.DownloadFile(url, filename, pro);
        }

        public void refresh()
        {
            radProgressBar1.Minimum = 0;
            radProgressBar1.Maximum = pro.getMax;
            // A value above the maximum is ignored, which keeps the last valid position and text.
            if (pro.getValue <= pro.getMax)
            {
                radProgressBar1.Value1 = pro.getValue;
                radProgressBar1.Text = pro.getText;
            }
        }
       
        public static void update()
        {
            CompareVer compare = CompareVer.getInstance;
            if (!compare.compare())
            {
                ProgressForm pForm = new ProgressForm();

                pForm.Show();

                pForm.begin();
                if(pForm._flag)
                    StartCopyFile.start();
            }
        }
    }
}

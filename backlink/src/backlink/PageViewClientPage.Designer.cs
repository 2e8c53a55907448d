using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace backlink
{
    public partial class PageViewClientPage
    {
        private void InitializeComponent()
        {
            radPanel1 = new RadPanel { Dock = DockStyle.Fill };
            radPageView1 = new RadPageView { Dock = DockStyle.Fill };
            radPageViewPage1 = new RadPageViewPage { Text = "文章" };
            panel2 = new Panel { Dock = DockStyle.Top, Height = 32 };
            radLabel2 = new RadLabel { Text = "标题", Location = new Point(6, 8), AutoSize = true };
            tbTitle = new RadTextBox { Name = "tbTitle", Location = new Point(60, 5), Width = 500, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            panel3 = new Panel { Dock = DockStyle.Fill };
            tbContent = new RichTextBox { Name = "tbContent", Dock = DockStyle.Fill };
            radGroupBox1 = new RadGroupBox { Text = "关键字链接", Dock = DockStyle.Bottom, Height = 56 };
            radLabel1 = new RadLabel { Text = "关键字", Location = new Point(6, 24), AutoSize = true };
            tbKeyChar = new RadTextBox { Name = "tbKeyChar", Location = new Point(60, 21), Width = 120 };
            radLabel3 = new RadLabel { Text = "链接", Location = new Point(190, 24), AutoSize = true };
            tbKeyUrl = new RadTextBox { Name = "tbKeyUrl", Location = new Point(230, 21), Width = 200 };
            radLabel4 = new RadLabel { Text = "次数", Location = new Point(440, 24), AutoSize = true };
            tbKeyCount = new RadSpinEditor { Name = "tbKeyCount", Location = new Point(480, 21), Width = 60, Value = 1 };
            butKeyInsert = new RadButton { Name = "butKeyInsert", Text = "插入", Location = new Point(550, 19) };
            panel4 = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            butSave = new RadButton { Name = "butSave", Text = "保存", Location = new Point(6, 6) };
            radButton2 = new RadButton { Name = "radButton2", Text = "关闭", Location = new Point(90, 6) };

            panel2.Controls.AddRange(new Control[] { radLabel2, tbTitle });
            panel3.Controls.Add(tbContent);
            radGroupBox1.Controls.AddRange(new Control[] { radLabel1, tbKeyChar, radLabel3, tbKeyUrl, radLabel4, tbKeyCount, butKeyInsert });
            panel4.Controls.AddRange(new Control[] { butSave, radButton2 });
            radPageViewPage1.Controls.AddRange(new Control[] { panel3, radGroupBox1, panel2, panel4 });
            radPageView1.Pages.Add(radPageViewPage1);
            radPanel1.Controls.Add(radPageView1);
            Controls.Add(radPanel1);
            Dock = DockStyle.Fill;

            butSave.Click += butSave_Click;
            radButton2.Click += butClose_Click;
            butKeyInsert.Click += butKeyInsert_Click;
        }
    }
}

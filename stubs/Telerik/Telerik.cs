/*
 * Stand-in for Telerik UI for WinForms, which no registry serves: only the members this program
 * calls, on plain WinForms controls, with no themes or shapes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RootRadElement
    {
        public bool ApplyShapeToControl { get; set; }
    }

    /// <summary>
    /// A modal box with OK and Cancel, or OK alone: the program asks no other way.
    /// </summary>
    public static class RadMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            DialogResult[] answers = buttons == MessageBoxButtons.OKCancel
                ? new[] { DialogResult.OK, DialogResult.Cancel }
                : new[] { DialogResult.OK };
            using (Form box = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(320, 100), MinimizeBox = false, MaximizeBox = false })
            {
                FlowLayoutPanel row = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                for (int i = answers.Length - 1; i >= 0; i--)
                {
                    row.Controls.Add(new Button { Text = answers[i].ToString(), DialogResult = answers[i] });
                }
                box.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(10) });
                box.Controls.Add(row);
                box.CancelButton = (Button)row.Controls[0];
                return box.ShowDialog();
            }
        }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadForm : Form, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadProgressBar : ProgressBar, ISupportInitialize
    {
        public int Value1
        {
            get { return Value; }
            set { Value = value; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPageView : TabControl
    {
        public TabPageCollection Pages
        {
            get { return TabPages; }
        }

        public RadPageViewPage SelectedPage
        {
            get { return SelectedTab as RadPageViewPage; }
            set { SelectedTab = value; }
        }

        // Mono's TabControl moves the focus while its selected page is being removed, before it
        // mends its selected index, and then reads past its pages.
        protected override void OnEnter(System.EventArgs e)
        {
            if (SelectedIndex < TabCount)
            {
                base.OnEnter(e);
            }
        }
    }

    public class RadPageViewPage : TabPage { }
    public class RadPanel : Panel { }
    public class RadLabel : Label { }
    public class RadTextBox : TextBox { }
    public class RadButton : Button { }
    public class RadGroupBox : GroupBox { }
    public class RadSpinEditor : NumericUpDown { }
}

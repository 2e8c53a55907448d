/*
 * A multiline TextBox with no border, docked inside a silver panel that has one pixel of padding,
 * so the panel shows as a one-pixel frame around it. Text, font, password character and maximum
 * length are passed straight through to the inner box. Pressing Enter moves focus to the next
 * control instead of adding a new line.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace backlink
{
    public class bsTextBox : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private TextBox tb1;

        public bsTextBox()
        {
            InitializeComponent();
            tb1.KeyDown += new KeyEventHandler(tb1_KeyDown);
        }

        void tb1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // SuppressKeyPress keeps the multiline box from inserting a line break, and focus
                // moves on as a real Tab key would (Mono's SendKeys cannot send that Tab).
                e.SuppressKeyPress = true;
                this.Parent.SelectNextControl(this, true, true, true, true);
            }
        }

        #region PasswordChar
        [Category("PasswordChar")]
        [Description("PasswordChar")]
        public char PasswordChar
        {
            get
            {
                return tb1.PasswordChar;
            }
            set
            {
                tb1.PasswordChar = value;
            }
        }
        #endregion
        #region 文本
        /// <summary>
        /// Declared without override, so it hides the inherited Text: only code that holds a
        /// bsTextBox reference reaches the inner box.
        /// </summary>
        public string Text
        {
            get
            {
                return tb1.Text;
            }
            set
            {
                tb1.Text = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return tb1.Font;
            }
            set
            {
                this.tb1.Font = value;
            }
        }
        #endregion
        #region 长度
        public int MaxLength
        {
            get
            {
                return tb1.MaxLength;
            }
            set
            {
                tb1.MaxLength = value;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel's Padding of 1, with tb1 docked to Fill, leaves the silver strip that serves
        /// as the border, for example 310x41 outside and 308x39 inside.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb1 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.Controls.Add(this.tb1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(310, 41);
            this.panel1.TabIndex = 0;
            // 
            // tb1
            // 
            this.tb1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb1.Location = new System.Drawing.Point(1, 1);
            this.tb1.Margin = new System.Windows.Forms.Padding(0);
            this.tb1.Multiline = true;
            this.tb1.Name = "tb1";
            this.tb1.Size = new System.Drawing.Size(308, 39);
            this.tb1.TabIndex = 0;
            // 
            // bsTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "bsTextBox";
            this.Size = new System.Drawing.Size(310, 41);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

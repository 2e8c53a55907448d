/*
 * A TextBox that draws its own gray single-pixel border on top of the standard one after every
 * paint, background erase and non-client paint message. The border is drawn only while BorderStyle
 * is FixedSingle, which the constructor sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace backlink
{
    public class bsTextBoxColor : TextBox
    {
        public bsTextBoxColor()
        {
            this.BorderStyle = BorderStyle.FixedSingle;
        }
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first so the gray rectangle is drawn over what Windows
            // painted, not under it.
            base.WndProc(ref m);
            const int WM_PAINT = 0xF; const int WM_ERASEBKGND = 0x14;
            const int WM_NCPAINT = 0x85;
            if (m.Msg == WM_PAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_NCPAINT)
            {
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        using (Pen pen = new Pen(Color.FromArgb(169, 169, 169)))
                        {
                            // DrawRectangle's outline covers one pixel past the given width and
                            // height, so Width - 1 and Height - 1 keep all four edges visible.
                            g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                        }
                    }
                }
            }
        }
    }
}

/*
 * The validation dialog: shows the image at the url it is given and a box to type what it reads.
 * getCookie is the cookie that the image's reply set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using backlink.Utility;

namespace backlink
{
    public class ShowValidate : Form
    {
        private bsTextBox tbInput = new bsTextBox { Dock = DockStyle.Top, Height = 24 };

        /// <summary>
        /// Fetches the image synchronously while the form is built. Any failure is logged and the
        /// dialog still opens, with no image and a null getCookie.
        /// </summary>
        public ShowValidate(string url)
        {
            Text = "验证码";
            ClientSize = new Size(240, 140);
            StartPosition = FormStartPosition.CenterScreen;
            PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.CenterImage };
            // When the dialog is shown modally, this button's DialogResult closes it with OK, and
            // AcceptButton lets Enter do the same.
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { picture, tbInput, ok });
            AcceptButton = ok;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    // The raw Set-Cookie header is null when the reply sets none, and it is read
                    // before the response is disposed.
                    getCookie = response.Headers[HttpResponseHeader.SetCookie];
                    // The copy is not disposed, because Image.FromStream needs its stream for as
                    // long as the image lives.
                    MemoryStream image = new MemoryStream();
                    stream.CopyTo(image);
                    picture.Image = Image.FromStream(image);
                }
            }
            catch (Exception ex)
            {
                WriteLog.CreateLog(ex);
            }
        }

        /// <summary>
        /// Read live from the box.
        /// </summary>
        public string getUserInput
        {
            get { return tbInput.Text; }
        }

        public string getCookie { get; private set; }
    }
}

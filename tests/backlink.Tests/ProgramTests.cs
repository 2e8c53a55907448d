/*
 * Drives the desktop program's controller, Fun, through project files, job deletion, the edit
 * page, saved users and the image-code dialog, with the test class registered as its update
 * listener. Each update records the current job names in order, so tests compare seen.Last() with
 * what the job list should hold. Modal dialogs are answered by Answer, which polls on a Windows
 * Forms timer for a visible form with a given title. Answer must be armed before the call that
 * opens the dialog, because that call does not return until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using backlink.config;
using backlink.controler;
using backlink.data;
using backlink.data.job;
using Telerik.WinControls.UI;
using Xunit;

namespace backlink.Tests
{
    public class ProgramTests : IFunUpdate
    {
        readonly List<string> seen = new List<string>();
        readonly Fun fun = Fun.create();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test registers, starts a new project
        /// with an empty job list, and then forgets the update that fileNew caused.
        /// </summary>
        public ProgramTests()
        {
            fun.regedit(this);
            fun.fileNew();
            seen.Clear();
        }

        public void update()
        {
            // Fun calls this after changes; the names are joined with commas, so an empty list is
            // recorded as an empty string.
            seen.Add(string.Join(",", Fun.config.getProcessList.Select(p => p.getName)));
        }

        /// <summary>
        /// Adds the job straight to the config's list without going through Fun, so no update is
        /// recorded until the next controller call.
        /// </summary>
        static Process Job(string id, string content = "")
        {
            var p = new Process { getId = id, getName = "job " + id, getTitle = "title " + id, getContent = content };
            Fun.config.getProcessList.Add(p);
            return p;
        }

        // Answers the modal window with this title, once it shows, from the test's own message loop.
        static void Answer(string title, Action<Form> act)
        {
            // A Windows Forms timer raises Tick on this thread, so it keeps firing inside the
            // dialog's modal loop; stopping it before act answers the dialog only once.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (form != null) { timer.Stop(); act(form); }
            };
            timer.Start();
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants and casts the first match; it throws if no control has that
            // name.
            return (T)root.Controls.Find(name, true)[0];
        }

        [Fact]
        public void NewSaveAndOpenProjectShowTheJobs()
        {
            string file = Path.GetTempFileName();
            Job("1");
            // Save As sets the project file name that plain saves then reuse, so job 2 goes into
            // the same file.
            fun.fileOtherSave(file);
            Assert.Equal(file, DataSeting.ProjectFile);
            Job("2");
            fun.fileSave();

            fun.fileNew();
            Assert.Equal("", seen.Last());
            // Opening the file brings both jobs back in the order they were saved.
            fun.fileOpen(file);
            Assert.Equal("job 1,job 2", seen.Last());
            Assert.Equal("title 2", Fun.config.SearchProcess("2").getTitle);
        }

        [Fact]
        public void DeleteAsksNamingTheJobAndOnlyOkDeletes()
        {
            Job("1");
            string asked = null;
            // This answer records the first label's text and cancels, so the job must still exist
            // afterwards.
            Answer("询问", f => { asked = f.Controls.OfType<Label>().First().Text; f.DialogResult = DialogResult.Cancel; });
            fun.delRows("1");
            Assert.Equal("确定删除 job 1 吗?", asked);
            Assert.NotNull(Fun.config.SearchProcess("1"));

            Answer("询问", f => f.DialogResult = DialogResult.OK);
            fun.delRows("1");
            Assert.Null(Fun.config.SearchProcess("1"));
            Assert.Equal("", seen.Last());

            // No answer is armed here, so the test passes only if an unknown id returns without
            // opening a dialog.
            fun.delRows("no such job");
        }

        [Fact]
        public void EditPageShowsInsertsLinksSavesAndCloses()
        {
            Process job = Job("1", "a shoe, a shoe");
            using (var form = new RadForm())
            {
                var view = new RadPageView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                fun.ShowEditPage(view, "1");
                // Lets the new page finish loading before its controls are read.
                Application.DoEvents();
                RadPageViewPage page = view.SelectedPage;
                Assert.Equal("job 1", page.Text);
                Assert.Equal("title 1", Find<TextBox>(page, "tbTitle").Text);

                Find<TextBox>(page, "tbTitle").Text = "new title";
                Find<TextBox>(page, "tbKeyChar").Text = "shoe";
                Find<TextBox>(page, "tbKeyUrl").Text = "http://shop.example/";
                // Insert puts the link into the content before Save copies the fields back to the
                // job; the assertion below shows that only the first 'shoe' is linked.
                Find<Button>(page, "butKeyInsert").PerformClick();
                Find<Button>(page, "butSave").PerformClick();
                Application.DoEvents();

                Assert.Equal("new title", job.getTitle);
                Assert.Equal("a <a href=\"http://shop.example/\">shoe</a>, a shoe", job.getContent);
                // Saving closes the page and sends an update that lists the job.
                Assert.Equal(0, view.Pages.Count);
                Assert.Equal("job 1", seen.Last());

                fun.ShowNewPage(view);
                // The new page adds a job with a numbered default name, 2 here with one job
                // already in the list.
                Assert.Equal("job 1,新建文章2", seen.Last());
                Assert.Equal("新建文章2", view.SelectedPage.Text);
            }
        }

        [Fact]
        public void InsertKeyCharLinksTheFirstPlacesOnly()
        {
            // The last argument caps how many matches are linked: with 2 the third 'shop' stays
            // plain, a cap above the match count links every match, and an empty key word leaves
            // the text unchanged.
            Assert.Equal("<a href=\"http://shop/\">shop</a> <a href=\"http://shop/\">shop</a> shop",
                AdapterControler.InsertKeyChar("shop shop shop", "shop", "http://shop/", 2));
            Assert.Equal("<a href=\"u\">x</a>", AdapterControler.InsertKeyChar("x", "x", "u", 5));
            Assert.Equal("text", AdapterControler.InsertKeyChar("text", "", "u", 1));
        }

        [Fact]
        public void WordPressUsersAreSavedAndReadAtStart()
        {
            DataSeting.ListWordPressUser.Clear();
            DataSeting.ListWordPressUser.Add("admin http://blog.example/");
            fun.saveNewUser();
            DataSeting.ListWordPressUser.Clear();
            // init reads the saved user list back into the list that was just cleared.
            fun.init();
            Assert.Equal(new[] { "admin http://blog.example/" }, DataSeting.ListWordPressUser);
        }

        [Fact]
        public void ValidationDialogReturnsWhatWasTypedAndTheImagesCookie()
        {
            var png = new MemoryStream();
            using (var bmp = new Bitmap(20, 10)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            // The server answers with a 20 by 10 PNG and a cookie; the dialog must show the image
            // and return the cookie together with the typed text.
            using (var server = new LoopbackServer(r => LoopbackServer.Reply("Content-Type: image/png\r\nSet-Cookie: vc=7\r\n", png.ToArray())))
            {
                Image shown = null;
                Answer("验证码", f =>
                {
                    shown = f.Controls.OfType<PictureBox>().First().Image;
                    // The first bsTextBox and the first button on the dialog are used, and the
                    // click confirms the entry.
                    f.Controls.OfType<bsTextBox>().First().Text = "x7k2";
                    f.Controls.OfType<Button>().First().PerformClick();
                });
                var message = new showValidateAdapter { getUrl = server.Url + "code.png" }.getUserInput();
                Assert.Equal("x7k2", message.getUserInput);
                Assert.Equal("vc=7", message.getCookie);
                Assert.Equal(20, shown.Width);
            }
        }

        [Fact]
        public void TextBoxesPassSettingsInwardAndDrawTheirBorder()
        {
            using (var form = new Form { ClientSize = new Size(400, 200) })
            {
                // Settings made on the outer box are expected to show up on its inner TextBox,
                // tb1, once the form is shown.
                var box = new bsTextBox { PasswordChar = '*', MaxLength = 4, TextFont = new Font(FontFamily.GenericSansSerif, 14), Text = "abc" };
                var next = new TextBox { Top = 50 };
                var color = new bsTextBoxColor { Top = 100, Width = 100 };
                form.Controls.AddRange(new Control[] { box, next, color });
                form.Show();
                Application.DoEvents();
                TextBox inner = Find<TextBox>(box, "tb1");
                Assert.Equal('*', inner.PasswordChar);
                Assert.Equal(4, inner.MaxLength);
                Assert.Equal(14, inner.Font.Size);
                Assert.Equal("abc", inner.Text);

                inner.Focus();
                // OnKeyDown is protected, so reflection raises Enter on the inner box directly;
                // focus is then expected to move to the next control.
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(inner, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.True(next.Focused);

                color.Refresh();
                Application.DoEvents();
                using (var shot = new Bitmap(color.Width, color.Height))
                {
                    // Copies the control's pixels from the screen, so the form must be visible and
                    // painted; the leftmost pixel at half height must be the grey border colour.
                    using (Graphics g = Graphics.FromImage(shot)) g.CopyFromScreen(color.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                    Assert.Equal(Color.FromArgb(169, 169, 169).ToArgb(), shot.GetPixel(0, color.Height / 2).ToArgb());
                }
            }
        }

        [Fact]
        public void KeyCharGroupSavesDataSetingsListToItsFile()
        {
            var group = new KeyCharDataGroup();
            // The group wraps the same list object that DataSeting holds, so an item added to that
            // list is what save writes.
            Assert.Same(DataSeting.ListKeyCharGroup, group.getDataSource);
            DataSeting.ListKeyCharGroup.Add(new KeyCharGroup());
            group.save();
            Assert.Contains("<KeyCharGroup", File.ReadAllText(group.saveAction.getFileName));
            Assert.Equal(STATIC.KEYCHAR_GROUP_FILENAME, Path.GetFileName(group.saveAction.getFileName));
        }

        [Fact]
        public void FactorySharesOneConfigAndMakesTheHtmlHelper()
        {
            // Two calls must return the same instance.
            Assert.Same(backlink.Factory.Factory.CreateAdapterConfig(), backlink.Factory.Factory.CreateAdapterConfig());
            Assert.IsType<backlink.net.Html.BlsHtmlHelp>(backlink.Factory.Factory.CreateHtmlHelp());
        }
    }
}

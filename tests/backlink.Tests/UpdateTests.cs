/*
 * Tests the update program: downloading and unpacking a package through ProgressForm, the zip and
 * unzip classes, a database upgrade step on Firebird and the SQLite schema queries. Each test
 * works in its own new temp folder from NewFolder. Tests that change the current directory or the
 * default web proxy restore them in finally blocks, because the code under test resolves relative
 * paths and web requests through them.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using backlink.Utility.Firebird;
using backlink.Utility.Sqlite;
using FirebirdSql.Data.FirebirdClient;
using ICSharpCode.SharpZipLib.Zip;
using update;
using update.DataBase;
using Xunit;

namespace backlink.Tests
{
    public class UpdateTests
    {

        static string NewFolder()
        {
            // A GUID in N format gives a unique folder name without dashes, so separate runs do
            // not share a folder.
            string dir = Path.Combine(Path.GetTempPath(), "backlink-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void DownloadShowsProgressClearsTheFolderAndUnzipsThePackage()
        {
            // Disposing the ZipOutputStream completes the archive, so the package bytes are read
            // only after the using block.
            var zip = new MemoryStream();
            using (var s = new ZipOutputStream(zip))
            {
                foreach (string name in new[] { "xstj.exe", "data/menu.txt" })
                {
                    s.PutNextEntry(new ZipEntry(name));
                    byte[] text = Encoding.ASCII.GetBytes("new " + name);
                    s.Write(text, 0, text.Length);
                }
            }
            byte[] package = zip.ToArray();
            string dir = NewFolder(), old = Environment.CurrentDirectory;
            Directory.CreateDirectory(Path.Combine(dir, "update"));
            // old.txt lies in the folder where the package lands and must be gone afterwards,
            // while backlink.exe one level up must survive.
            File.WriteAllText(Path.Combine(dir, "update", "old.txt"), "old");
            File.WriteAllText(Path.Combine(dir, "backlink.exe"), "program");
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            int calls = 0;
            // The first request gets a 404 and every later one gets the package, so the two begin
            // calls see one failure and then one success.
            using (var server = new LoopbackServer(r => ++calls == 1 ? Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n") : LoopbackServer.Reply("", package)))
            {
                Environment.CurrentDirectory = dir;
                WebRequest.DefaultWebProxy = new WebProxy(server.Url);
                try
                {
                    // the window's own address and file name; a failed download is no success
                    MethodInfo begin = typeof(ProgressForm).GetMethod("begin", BindingFlags.NonPublic | BindingFlags.Instance);
                    FieldInfo flag = typeof(ProgressForm).GetField("_flag", BindingFlags.NonPublic | BindingFlags.Instance);
                    using (var form = new ProgressForm())
                    {
                        begin.Invoke(form, null);
                        Assert.False((bool)flag.GetValue(form));
                        begin.Invoke(form, null);
                        Assert.True((bool)flag.GetValue(form));
                        // After the package arrives, the first control's text should show full
                        // progress.
                        Assert.Equal("进度 100%", form.Controls[0].Text);
                    }
                }
                finally { Environment.CurrentDirectory = old; WebRequest.DefaultWebProxy = proxy; }
                // Going through the proxy, the request line carries the full download address.
                Assert.StartsWith("GET http://download.example/xstj/", server.Requests[0]);
            }
            Assert.Equal("program", File.ReadAllText(Path.Combine(dir, "backlink.exe")));
            Assert.False(File.Exists(Path.Combine(dir, "update", "old.txt")));
            Assert.Equal("new xstj.exe", File.ReadAllText(Path.Combine(dir, "update", "xstj.exe")));
            Assert.Equal("new data/menu.txt", File.ReadAllText(Path.Combine(dir, "update", "data", "menu.txt")));
        }

        [Fact]
        public void ZipAFileAndAFolderThenUnzipThem()
        {
            string dir = NewFolder(), old = Environment.CurrentDirectory;
            Directory.CreateDirectory(Path.Combine(dir, "pkg"));
            File.WriteAllText(Path.Combine(dir, "pkg", "a.txt"), "first");
            File.WriteAllText(Path.Combine(dir, "pkg", "b.txt"), new string('b', 5000));
            Environment.CurrentDirectory = dir;
            try
            {
                var zipper = new ZipClass();
                // The unzip below expects this entry back under the name ZippedFile, not b.txt.
                zipper.ZipFile("pkg/b.txt", "one.zip", 9, 1024);
                // ZipFileMain takes the folder and the archive name together as one argument
                // array.
                zipper.ZipFileMain(new[] { "pkg", "folder.zip" });
                Assert.Throws<FileNotFoundException>(() => zipper.ZipFile("missing.txt", "x.zip", 9, 1024));
                // The source folder is removed, so the later checks pass only if the unzip
                // recreates it.
                Directory.Delete("pkg", true);

                UnZipClass.getInstance.UnZip("one.zip", "out");
                UnZipClass.getInstance.UnZip("folder.zip", "pkg");

                // an entry whose name climbs out of the target folder is refused
                using (var s = new ZipOutputStream(File.Create("up.zip")))
                    s.PutNextEntry(new ZipEntry("../up.txt"));
                // The archive is refused with InvalidDataException, and nothing is written outside
                // the target folder.
                Assert.Throws<InvalidDataException>(() => UnZipClass.getInstance.UnZip("up.zip", "in"));
                Assert.False(File.Exists(Path.Combine(dir, "up.txt")));
            }
            finally { Environment.CurrentDirectory = old; }
            // The 5000-byte file must come back intact from both archives.
            Assert.Equal(new string('b', 5000), File.ReadAllText(Path.Combine(dir, "out", "ZippedFile")));
            Assert.Equal("first", File.ReadAllText(Path.Combine(dir, "pkg", "a.txt")));
            Assert.Equal(5000, new FileInfo(Path.Combine(dir, "pkg", "b.txt")).Length);
        }

        [Fact]
        public void UpdateDbMovesTheMenusUnder2101()
        {
            // A fresh database file in a new folder, opened with ServerType=1 and the SYSDBA user.
            string cs = "ServerType=1;User=SYSDBA;ClientLibrary=libfbclient.so.2;Database=" + Path.Combine(NewFolder(), "update.fdb");
            FbConnection.CreateDatabase(cs);
            using (var conn = new FbConnection(cs))
            {
                conn.Open();
                // Four menus under parent 1, inserted out of order, with 2232 among them.
                foreach (string sql in new[] { "CREATE TABLE Mg_M_MenuInfo (MenuCode INTEGER, MenuParentCode INTEGER)",
                    "INSERT INTO Mg_M_MenuInfo VALUES (2231, 1)", "INSERT INTO Mg_M_MenuInfo VALUES (2233, 1)",
                    "INSERT INTO Mg_M_MenuInfo VALUES (2234, 1)", "INSERT INTO Mg_M_MenuInfo VALUES (2232, 1)" })
                    new FbCommand(sql, conn).ExecuteNonQuery();
            }
            FirebirdUtility.ConnectionString = cs;
            UpdateDb.getInstance.update();
            using (var conn = new FbConnection(cs))
            {
                conn.Open();
                var reader = new FbCommand("SELECT MenuCode FROM Mg_M_MenuInfo WHERE MenuParentCode = 2101 ORDER BY MenuCode", conn).ExecuteReader();
                var codes = new StringBuilder();
                while (reader.Read()) codes.Append(reader.GetInt32(0)).Append(' ');
                // Only 2231, 2233 and 2234 should end up under 2101, and 2232 is not among them.
                Assert.Equal("2231 2233 2234 ", codes.ToString());
            }
            // The positional ? parameters are bound in order, and the test expects the number of
            // affected rows, one here.
            Assert.Equal(1, FirebirdUtility.ExecSql("UPDATE Mg_M_MenuInfo SET MenuParentCode = ? WHERE MenuCode = ?", 7, 2232));
        }

        [Fact]
        public void HelpAnswersForTablesColumnsAndRows()
        {
            SQLiteHelper.ConnectionString = "Data Source=" + Path.Combine(NewFolder(), "help.db");
            using (var conn = SQLiteHelper.getConn(SQLiteHelper.ConnectionString))
            {
                conn.Open();
                new SQLiteCommand("CREATE TABLE job (id INTEGER, Name TEXT); INSERT INTO job VALUES (1, 'a')", conn).ExecuteNonQuery();
            }
            // A name containing a quote should simply count as missing, column names match in any
            // case, and an empty table name throws ArgumentNullException.
            Assert.True(help.IsExistsTable("job"));
            Assert.False(help.IsExistsTable("it's missing"));
            Assert.True(help.SearchTableColumn("job", "name"));
            Assert.False(help.SearchTableColumn("job", "title"));
            Assert.True(help.IsExistsRows("select * from job where id = 1"));
            Assert.False(help.IsExistsRows("select * from job where id = 2"));
            Assert.Throws<ArgumentNullException>(() => help.IsExistsTable(""));
        }
    }
}

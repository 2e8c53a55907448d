/*
 * Runs Pop3 and SmtPop3 against a live mailbox by writing message files directly into its Maildir,
 * so each test starts from a known set of messages. Mailbox empties the new and cur folders before
 * it writes, Mail builds a minimal message with a chosen transfer encoding, and Count opens a
 * fresh session to see how many messages are left after a delete.
 */
using System;
using System.IO;
using System.Text;
using backlink.net;
using Xunit;

namespace backlink.Tests
{
    /// <summary>
    /// Against the POP3 server that .ci/run starts on 127.0.0.1:110.
    /// </summary>
    public class Pop3Tests
    {
        const string maildir = "/var/mail/pop3/backlink/Maildir/";
        static int sequence;

        static void Mailbox(params string[] mails)
        {
            foreach (string sub in new[] { "new", "cur" })
                foreach (string f in Directory.GetFiles(maildir + sub)) File.Delete(f);
            // File names join the current ticks with a rising counter, so two mails written in the
            // same tick still get distinct names; bodies are stored with CRLF line ends.
            foreach (string mail in mails)
                File.WriteAllText(maildir + "new/" + DateTime.Now.Ticks + "." + (++sequence) + ".test", mail.Replace("\n", "\r\n"), Encoding.ASCII);
        }

        static string Mail(string subject, string encoding, string body)
        {
            return "From: a@example.org\nTo: backlink@example.org\nSubject: " + subject +
                "\nContent-Type: text/plain; charset=gb18030\nContent-Transfer-Encoding: " + encoding + "\n\n" + body + "\n";
        }

        /// <summary>
        /// A separate session, because POP3 applies deletions only when a session quits.
        /// </summary>
        static int Count()
        {
            var pop = new Pop3();
            pop.Connect("127.0.0.1", "backlink", "backlink");
            int count = pop.GetMailCount();
            pop.Disconnect();
            return count;
        }

        [Fact]
        public void Pop3RetrievesTheNamedMailAndDeletesIt()
        {
            Mailbox(Mail("other", "7bit", "no"), Mail("register backlink", "7bit", "code 1234"));
            var pop = new Pop3();
            pop.Connect("127.0.0.1", "backlink", "backlink");
            Assert.Equal(2, pop.GetMailCount());
            // Message 1's subject does not contain "backlink", and the test expects an empty
            // string for it, as it does for the nonexistent message 9.
            Assert.Equal("", pop.Retrieve("1", "backlink"));
            // With true as the third argument the message is also deleted, which a new session
            // sees only after Disconnect.
            string mail = pop.Retrieve("2", "backlink", true);
            Assert.Contains("Subject: register backlink", mail);
            Assert.Contains("code 1234", mail);
            Assert.DoesNotContain("+OK", mail);
            Assert.Equal("", pop.Retrieve("9", "backlink"));
            pop.Disconnect();
            Assert.Equal(1, Count());
        }

        [Fact]
        public void SmtPop3DecodesEveryBodyAndDeletesEveryMail()
        {
            Encoding gb = Encoding.GetEncoding("gb18030");
            Mailbox(Mail("a", "base64", Convert.ToBase64String(gb.GetBytes("第一封"))),
                    Mail("b", "quoted-printable", "=B5=DA=B6=FE=B7=E2"),
                    Mail("c", "7bit", "plain"));
            // Bodies are expected in mailbox order, each decoded by its own transfer encoding, and
            // Trim removes the line ends left around them; afterwards the mailbox must be empty.
            string[] bodies = new SmtPop3().getMails("127.0.0.1", "backlink", "backlink");
            Assert.Equal(new[] { "第一封", "第二封", "plain" }, Array.ConvertAll(bodies, b => b.Trim()));
            Assert.Equal(0, Count());
        }
    }
}

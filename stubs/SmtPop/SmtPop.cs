/*
 * Stand-in for the SmtPop mail library, which no registry serves: only the members that
 * backlink.net.SmtPop3 calls. The POP3 talk is handed on to MailKit and the MIME parsing to MimeKit.
 */
using System.IO;
using System.Linq;
using System.Text;
using MailKit.Net.Pop3;
using MailKit.Security;
using MimeKit;

namespace SmtPop
{
    public class POP3Client
    {
        private readonly Pop3Client client = new Pop3Client();

        public void Open(string server, int port, string user, string password)
        {
            client.Connect(server, port, SecureSocketOptions.None);
            client.Authenticate(user, password);
        }

        /// <summary>
        /// The mailbox's messages, numbered from 1 as POP3 numbers them.
        /// </summary>
        public POPMessageId[] GetMailList()
        {
            return Enumerable.Range(1, client.Count).Select(i => new POPMessageId { Id = i }).ToArray();
        }

        public POPReader GetMailReader(POPMessageId id)
        {
            return new POPReader(client.GetStream(id.Id - 1));
        }

        public void Dele(int id)
        {
            client.DeleteMessage(id - 1);
        }

        /// <summary>
        /// Ends the session, so that the server carries out the deletions.
        /// </summary>
        public void Quit()
        {
            client.Disconnect(true);
        }
    }

    public class POPMessageId
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// One message as the server sent it.
    /// </summary>
    public class POPReader
    {
        public POPReader(Stream stream)
        {
            this.stream = stream;
        }

        internal readonly Stream stream;
    }

    public class MimeMessage
    {
        /// <summary>
        /// The first body part as the server sent it, still transfer-encoded, read in its charset.
        /// </summary>
        public string Body { get; private set; }

        public string ContentTransferEncoding { get; private set; }

        public void Read(POPReader reader)
        {
            MimePart part = MimeKit.MimeMessage.Load(reader.stream).BodyParts.OfType<MimePart>().FirstOrDefault();
            if (part == null || part.Content == null)
            {
                return;
            }
            ContentTransferEncoding = part.Headers[HeaderId.ContentTransferEncoding];
            Encoding charset = part.ContentType.CharsetEncoding ?? Encoding.UTF8;
            using (StreamReader sr = new StreamReader(part.Content.Stream, charset))
            {
                Body = sr.ReadToEnd();
            }
        }
    }
}

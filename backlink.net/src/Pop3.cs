/*
 * A POP3 client over a TCP connection to port 110. Connect opens the socket, reads the greeting
 * and sends the user, password and status commands from Pop3Command, trying up to three times with
 * 3 seconds between tries. Each single-line reply is kept in recBuffer, which is exposed as
 * getMessage. GetMailCount, Retrieve and Disconnect all use the Stream and Reader that Connect
 * leaves open, so Connect has to succeed first. Retrieve reads a whole multi-line message and
 * keeps its text only when its Subject line contains the wanted name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using backlink.net.Interface;
using System.Net.Sockets;
using System.IO;
using backlink.Utility;
using System.Threading;

namespace backlink.net
{
    public class Pop3 : IPop3
    {
        private TcpClient Client;
        private NetworkStream Stream;
        private StreamReader Reader;
        private List<string> recBuffer;
        private string _mailBody;


        private byte[] getCommandBytes(string command, string param = "") {
            // string.Format places param wherever the command text holds {0}, and CRLF ends the
            // line as POP3 requires.
            return (System.Text.Encoding.ASCII.GetBytes(string.Format(command, param) + "\r\n"));

        }

        private void writeBytesToStream(NetworkStream tmpStream, byte[] bytes) {
            tmpStream.Write(bytes, 0, bytes.Length);
        }

        private string writePop3Content(NetworkStream tmpStream, string command, string param = "")
        {
            writeBytesToStream(tmpStream, getCommandBytes(command, param));

            // Reads exactly one reply line, so any further lines of a multi-line reply are left
            // for the caller.
            string reply = Reader.ReadLine();
            recBuffer.Add(reply);

            return reply;
        }

        /// <summary>
        /// Sends the command without reading a reply, for callers that read the reply themselves.
        /// </summary>
        private void write(NetworkStream tmpStream, string command, string param = "")
        {
            writeBytesToStream(tmpStream, getCommandBytes(command, param));
        }

        public Pop3() :
            base()
        {
            recBuffer = new List<string>();
        }
        public void Connect(string mailServer, string user, string pwd)
        {
            recBuffer.Clear();
            int count = 3;

            while (count > 0)
            {
                count--;

                try
                {
                    // Each try opens a new connection and reads the server greeting first.
                    Client = new TcpClient(mailServer, 110);
                    Stream = Client.GetStream();
                    Reader = new StreamReader(Client.GetStream());
                    recBuffer.Add(Reader.ReadLine());

                    writePop3Content(Stream, Pop3Command.getUser, user);

                    writePop3Content(Stream, Pop3Command.getPass, pwd);

                    writePop3Content(Stream, Pop3Command.getStat);
                }
                catch (Exception e)
                {
                    WriteLog.CreateLog(e);
                    // The failed connection is closed; after the third failure the error goes
                    // on to the caller.
                    if (Client != null) { Client.Close(); }
                    Client = null;
                    // count reaches 0 on the third try, so only the third failure is rethrown to
                    // the caller.
                    if (count == 0) { throw; }
                    Thread.Sleep(3000);
                    continue;
                }

                // Reached once all three commands were sent without an exception; the reply texts
                // themselves are not checked.
                break;
            }
        }

        public int GetMailCount()
        {
            string reply = "";
            int count = 0;

            // Asks for the status up to three times. A reply such as "+OK 3 1200" splits into
            // three parts, and its second part gives a count of 3.
            for (int i = 0; i < 3; i++)
            {
                reply = writePop3Content(Stream, Pop3Command.getStat);

                if (!string.IsNullOrEmpty(reply) && reply.Contains("+OK"))
                {
                    string[] mailCounts = reply.Split(' ');

                    if (mailCounts.Length > 2)
                    {
                        // An unparsable number leaves count at 0, and three unusable replies also
                        // return 0.
                        int.TryParse(mailCounts[1], out count);
                        break;
                    }
                }
            }
            return count;
        }

        public void Disconnect()
        {
            // The reply to the quit command is read before the stream and reader are closed.
            writePop3Content(Stream, Pop3Command.getQuit);

            recBuffer.Clear();

            Stream.Close();
            Reader.Close();
        }


        public string Retrieve(string iMailNum, string mailName, bool ifDelBackup = false)
        {
            string mailBody;
            List<string> content = new List<string>();
            bool named = true;
            getMailBody = "";

            try
            {
                write(Stream, Pop3Command.getRetr, iMailNum);

                mailBody = Reader.ReadLine();

                // An empty or null first line throws here, is caught below, and leaves the
                // returned body empty.
                if (mailBody[0] != '-') // first char is -, it is not a mail.
                {
                    // Lines are read until a lone dot ends the message, and lines after the first
                    // are trimmed, so a dot with spaces around it also ends it.
                    while (mailBody != ".")
                    {
                        // Only a line that begins exactly with "Subject" decides the name test.
                        // When no such line is present, named stays true and the mail is kept.
                        if (mailBody.IndexOf("Subject") == 0)
                        {
                            named = mailBody.Contains(mailName);

                        }
                        content.Add(mailBody);
                        mailBody = Reader.ReadLine();
                        if (!string.IsNullOrEmpty(mailBody))
                        {
                            mailBody = mailBody.Trim();
                        }
                    }

                    // The whole mail is read first, so that the next reply starts at its own line.
                    if (!named)
                    {
                        return "";
                    }
                    // content[0] is the status line. For the lines "+OK", "Subject: x" and "body",
                    // the result is "Subject: x\r\nbody".
                    getMailBody = string.Join("\r\n", content.Skip(1)); // after the +OK status line

                    if (ifDelBackup)
                    {
                        // The delete command is sent only for a mail whose text was kept.
                        writePop3Content(Stream, Pop3Command.getDele, iMailNum);
                    }
                }

            }
            catch (Exception e)
            {
                WriteLog.CreateLog(e);
            }

            // Empty when the status line begins with '-', when the name test failed, or when
            // reading threw.
            return getMailBody;

        }

        #region IPop3 成员

        public List<string> getMessage
        {
            get { return recBuffer; }
        }

        public string getMailBody
        {
            get
            {
                return _mailBody;
            }
            set
            {
                _mailBody = value;
            }
        }

        #endregion
    }
}

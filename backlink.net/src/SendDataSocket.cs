/*
 * Speaks HTTP/1.1 over raw TCP sockets on port 80. PostData and GetPage build the request text by
 * hand, encode it with a code page named by the caller and push it through a socket, then return
 * the whole reply, status line and headers included, as one string. PostData sends through Send
 * and reads through Recv, which closes the socket when done. GetPage does its own send and read
 * loop, which ends only when the server closes the connection. GetCookies then scans such a raw
 * reply for Set-Cookie and Location lines, so a caller can replay the cookies and follow a
 * redirect by hand.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace backlink.net
{
    public class SendDataSocket
    {
        public static void Send(Socket socket, byte[] buffer, int offset, int size, int timeout)
        {
            // The deadline is checked before each send attempt against TickCount in milliseconds,
            // so a timeout of 10000 gives about ten seconds. A failed Send is logged and tried
            // again rather than ending the loop, so only the deadline throws.
            int tickCount = Environment.TickCount;
            int sent = 0;  // how many bytes is already sent

            do
            {

                if (Environment.TickCount > tickCount + timeout)
                {
                    throw new Exception("Timeout.");
                }

                try
                {
                    // Socket.Send may take fewer bytes than asked, so the offset and remaining
                    // size move by what was taken: with size 3000 and a first send of 1200, the
                    // next call starts at offset+1200 for 1800 bytes.
                    sent += socket.Send(buffer, offset + sent, size - sent, SocketFlags.None);
                }
                catch (Exception ex)
                {
                    backlink.Utility.WriteLog.CreateLog(ex);
                }
            }
            while (sent < size);

        }

        /// <summary>
        /// method send data to url  
        /// </summary>
        /// <param name="postURL"></param>
        /// <param name="postString"></param>
        /// <param name="encoding"></param>
        /// <param name="cookies"></param>
        /// <returns></returns>
        public string PostData(string postURL, string postString, string encoding, string cookies)
        {

            string message = "";
            Uri uri = new Uri(postURL);
            //生成文件头
            string strHead = @"POST {0} HTTP/1.1
HOST: {1}
ACCEPT: text/html, application/xhtml+xml, */*
USER-AGENT: Mozilla/5.0
CONTENT-TYPE: application/x-www-form-urlencoded
CONTENT-LENGTH: {2}
COOKIE: {3}
CONNECTION: Close

{4}";

            strHead = string.Format(strHead, uri.PathAndQuery, uri.Host, Encoding.GetEncoding(encoding).GetByteCount(postString), cookies, postString);
            var buff = Encoding.GetEncoding(encoding).GetBytes(strHead);
            //客户端发送HTTP请求
            // The socket is closed on every path, also when Send times out.
            using (Socket MyClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                // The port is always 80, whatever scheme or port the URL carries.
                MyClientSocket.Connect(uri.Host, 80);
                if (!MyClientSocket.Connected)
                {
                    message = "Connect failed!";
                }
                Send(MyClientSocket, buff, 0, buff.Length, 10000);
                // The reply is decoded with the same code page that encoded the request, and Recv
                // closes the socket.
                message = Recv(MyClientSocket, Encoding.GetEncoding(encoding));
            }

            return message;
        }

        /// <summary>
        /// 接收HTML字符串
        /// </summary>
        /// <param name="sock"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string Recv(Socket sock, Encoding encode)
        {
            byte[] buffer = new byte[1024 * 1];
            var received = new System.IO.MemoryStream();

            try
            {
                // The request asks the server to close the connection after its reply, so
                // reading goes on until Receive returns 0, however late a part of the reply comes.
                Thread.Sleep(50);
                int count = sock.Receive(buffer); //default recv 
                received.Write(buffer, 0, count);
                while (count > 0)
                {
                    Array.Clear(buffer, 0, buffer.Length);
                    count = sock.Receive(buffer); //default recv
                    received.Write(buffer, 0, count);
                }
                sock.Close();
            }
            catch (Exception e)
            {
                backlink.Utility.WriteLog.CreateLog(e);
            }

            // On any exception the failure is logged and whatever was gathered so far is returned,
            // which may be empty. The bytes are decoded once, so no character is split between reads.
            return encode.GetString(received.ToArray());
        }

        /// <summary>
        /// 获得cookie
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public string GetCookies(string html, out string location)
        {
            StringBuilder cookies = new StringBuilder();
            location = string.Empty;
            string[] strArr = html.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in strArr)
            {
                // Names are matched case-sensitively at the start of each line, and every line is
                // tested, body lines included.
                if (item.StartsWith("Set-Cookie:"))
                {
                    int semiClon = item.IndexOf(";");
                    // Skips the 12 characters of "Set-Cookie: " and keeps everything up to and
                    // including the first semicolon. For "Set-Cookie: a=1; path=/" the semicolon
                    // is at 15, so Substring(12, 4) gives "a=1;", and two cookies join as
                    // "a=1;b=2;". A line without a semicolon is taken to its end: "x=1;".
                    string value = semiClon < 0 ? item.Substring(12) + ";" : item.Substring(12, semiClon - 11);
                    cookies.Append(value);
                }
                if (item.StartsWith("Location:"))
                {
                    // Drops "Location: ", which is 10 characters. If several Location lines
                    // appear, the last one wins.
                    location = item.Substring(10);
                }
            }
            return cookies.ToString();
        }

        /// <summary>
        /// 返回申请到的HTML字符串
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookies"></param>
        /// <returns></returns>
        public string GetPage(string url, string cookies, string encoding)
        {
            Uri uri = new Uri(url);
            string remoteHtml = string.Empty;
            var hostEntry = Dns.GetHostEntry(uri.Host);
            //客户端发送HTTP请求
            using (Socket MyClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    MyClientSocket.Connect(uri.Host, 80);
                }
                catch (Exception ex)
                {
                    // A failed connect is logged and thrown on to the caller.
                    backlink.Utility.WriteLog.CreateLog(ex);
                    throw;
                }
                // Each header line ends in CRLF, and the cookie header is added only when cookies is
                // non-empty. The server is asked to close the connection after its reply.
                string strHead = @"GET " + uri.PathAndQuery;
                strHead += " HTTP/1.1\r\n";
                strHead += "ACCEPT: text/html, application/xhtml+xml, */*\r\n";
                strHead += "USER-AGENT: Mozilla/5.0\r\n";
                strHead += "CONTENT-TYPE: application/x-www-form-urlencoded\r\n";
                strHead += "HOST: " + uri.Host + "\r\n";
                strHead += "Connection: Close\r\n";
                if (!string.IsNullOrEmpty(cookies))
                {
                    strHead += "COOKIE: " + cookies + "\r\n";
                }
                strHead += "\r\n";
                byte[] buff = Encoding.GetEncoding(encoding).GetBytes(strHead);
                MyClientSocket.Send(buff);

                // Reads 1 KB at a time and appends until Receive returns 0, which happens when the
                // server closes the connection after its reply. The bytes are decoded once at the end.
                int num = -1;
                Byte[] buffer = new byte[1024 * 1];
                var received = new System.IO.MemoryStream();
                do
                {
                    num = MyClientSocket.Receive(buffer);
                    received.Write(buffer, 0, num);
                } while (num != 0);
                remoteHtml = Encoding.GetEncoding(encoding).GetString(received.ToArray());
            }
            return remoteHtml;
        }
    }
}

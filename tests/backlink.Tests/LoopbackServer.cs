using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace backlink.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers each request with the reply the test gives, then
    /// closes the connection, and keeps the requests it read. A slow one sends the reply's second
    /// half a second after its first, and then, unless the request asked it to close, keeps the
    /// connection open until the client closes it.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        private readonly TcpListener listener;
        public readonly List<string> Requests = new List<string>();
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        private readonly bool slow;

        public LoopbackServer(Func<string, byte[]> reply, int port = 0, bool slow = false)
        {
            this.slow = slow;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(() => Serve(reply));
        }

        public static byte[] Reply(string headers, byte[] body)
        {
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n" + headers + "\r\n");
            byte[] all = new byte[head.Length + body.Length];
            head.CopyTo(all, 0);
            body.CopyTo(all, head.Length);
            return all;
        }

        private void Serve(Func<string, byte[]> reply)
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        string request = ReadRequest(stream);
                        lock (Requests) Requests.Add(request);
                        byte[] answer = reply(request);
                        int half = slow ? answer.Length / 2 : answer.Length;
                        stream.Write(answer, 0, half);
                        if (!slow) continue;
                        System.Threading.Thread.Sleep(1000);
                        stream.Write(answer, half, answer.Length - half);
                        if (!System.Text.RegularExpressions.Regex.IsMatch(request, @"(?im)^connection:\s*close"))
                            while (stream.Read(new byte[1024], 0, 1024) > 0) { }
                    }
                }
            }
            catch (Exception) { }
        }

        // Reads the head up to its blank line (CRLF or bare LF), then as many body bytes as Content-Length says.
        private static string ReadRequest(NetworkStream stream)
        {
            var data = new List<byte>();
            int headEnd = -1, length = 0;
            byte[] buffer = new byte[4096];
            while (headEnd < 0 || data.Count < headEnd + length)
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n == 0) break;
                for (int i = 0; i < n; i++) data.Add(buffer[i]);
                string text = Encoding.UTF8.GetString(data.ToArray());
                if (headEnd < 0)
                {
                    int crlf = text.IndexOf("\r\n\r\n"), lf = text.IndexOf("\n\n");
                    headEnd = crlf >= 0 ? crlf + 4 : lf >= 0 ? lf + 2 : -1;
                    var match = System.Text.RegularExpressions.Regex.Match(text, @"(?im)^content-length:\s*(\d+)");
                    if (match.Success) length = int.Parse(match.Groups[1].Value);
                }
            }
            return Encoding.UTF8.GetString(data.ToArray());
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

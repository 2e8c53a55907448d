/*
 * Tests the backlink.net networking helpers against local loopback servers: HTTP login and page
 * fetch with cookies, raw socket requests on port 80, the ping call, fixed pages in Chinese code
 * pages, mail body decoders and URL helpers. Some helpers call fixed addresses, so ThroughProxy
 * sends their requests to a local server by swapping WebRequest.DefaultWebProxy, and it also
 * returns the first request that server saw. Printed captures console output so that ping results
 * can be compared as text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using backlink.net;
using backlink.net.Email;
using Xunit;

namespace backlink.Tests
{
    public class NetTests
    {
        /// <summary>
        /// A GB18030 encoding shared by the decoder tests, used to build the bytes that the
        /// decoders must turn back into text.
        /// </summary>
        static readonly Encoding gb = Encoding.GetEncoding("gb18030");

        // Runs in a domain based, as the program's is under Mono, on its folder with a trailing '/'.
        public class FactoryProbe : MarshalByRefObject
        {
            /// <summary>
            /// Creates all three factory products inside the probe's domain and joins their full
            /// type names with spaces, so one string comparison checks all three.
            /// </summary>
            public string Run()
            {
                return backlink.net.Factory.Factory.CreateHtmlHelp().GetType().FullName + " " +
                    backlink.net.Factory.Factory.CreatePop3().GetType().FullName + " " +
                    backlink.net.Factory.Factory.CreateSmtPop().GetType().FullName;
            }
        }

        [Fact]
        public void FactoryLoadsWorkingObjectsFromTheLibraryFile()
        {
            // Trims any trailing slash before adding exactly one, so the base folder ends in '/'
            // whether or not the current domain's folder already did.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/" };
            AppDomain domain = AppDomain.CreateDomain("program", null, setup);
            try
            {
                // The probe derives from MarshalByRefObject, so the unwrapped object is a proxy
                // and Run executes inside the new domain rather than this one.
                var probe = (FactoryProbe)domain.CreateInstanceAndUnwrap(typeof(FactoryProbe).Assembly.FullName, typeof(FactoryProbe).FullName);
                Assert.Equal("backlink.net.Html.BlsHtmlHelp backlink.net.Pop3 backlink.net.SmtPop3", probe.Run());
            }
            finally { AppDomain.Unload(domain); }
        }

        [Fact]
        public void HtmlHelperLogsInThenFetchesWithTheCookies()
        {
            // A POST gets a session cookie with an empty body, and any other request gets a UTF-8
            // page.
            using (var server = new LoopbackServer(r => r.StartsWith("POST")
                ? LoopbackServer.Reply("Set-Cookie: sid=42; path=/\r\n", new byte[0])
                : LoopbackServer.Reply("", Encoding.UTF8.GetBytes("页面"))))
            {
                // The cookie string mixes plain pairs, a bare name with no value and a value
                // ending in '=' signs, and the assertions check that both pairs reach the server.
                var header = new HttpHeader { method = "POST", contentType = "application/x-www-form-urlencoded", cookies = "a=1; flag; t=YQ==", maxTry = 2, accept = "*/*", userAgent = "t" };
                HTMLHelper.GetCooKie(server.Url + "login", "u=y", header);
                // Requests[1] is this second login, and the container it returns must hold the sid
                // cookie that the reply set.
                CookieContainer cc = HTMLHelper.GetCooKie(server.Url + "login", "u=x", header);
                Assert.Contains("u=x", server.Requests[1]);
                Assert.Contains("a=1", server.Requests[1]);
                Assert.Contains("t=YQ==", server.Requests[1]);
                Assert.Equal("42", cc.GetCookies(new Uri(server.Url))["sid"].Value);

                // two logins held both of the host's connections until their replies were closed
                Assert.Equal("页面", HTMLHelper.GetHtml(server.Url + "page", cc, header));
                // Requests[2] is the page fetch, which shows that the container's cookie was sent
                // back.
                Assert.Contains("sid=42", server.Requests[2]);

                // With maxTry at 0 the test expects an empty string instead of the page.
                header.maxTry = 0;
                Assert.Equal("", HTMLHelper.GetHtml(server.Url + "page", cc, header));
            }
            // An empty cookie string gives null, and only the first '=' separates the name from
            // the value, so k=a=b yields cookie k with the value a=b.
            Assert.Null(HTMLHelper.strToCookie("http://x/", ""));
            Assert.Equal("a=b", HTMLHelper.strToCookie("http://x/", "k=a=b").GetCookies(new Uri("http://x/"))["k"].Value);
        }

        [Fact]
        public void SocketPostsAndGetsOnPort80AndReadsCookies()
        {
            // over 1 KB of three-byte characters, so that some fall across two reads, its second
            // half a second late, from a server that keeps the connection open unless asked not to
            string page = new string('页', 800);
            // Every reply is a 302 with three cookies and a Location, followed by the request's
            // method word and the page, so the end of each reply shows which method the socket
            // sent.
            using (var server = new LoopbackServer(r => Encoding.UTF8.GetBytes(
                "HTTP/1.1 302 Found\r\nSet-Cookie: a=1; path=/\r\nSet-Cookie: b=2; path=/\r\nSet-Cookie: x=1\r\nLocation: /next\r\n\r\n" + r.Split(' ')[0] + page), 80, slow: true))
            {
                var socket = new SendDataSocket();
                string reply = socket.PostData("http://127.0.0.1/login", "user=张三&pw=2", "utf-8", "c=3");
                Assert.EndsWith("POST" + page, reply);
                Assert.Contains("COOKIE: c=3", server.Requests[0]);
                // The body is 16 bytes in UTF-8: ten ASCII characters plus two characters of three
                // bytes each.
                Assert.Contains("CONTENT-LENGTH: 16", server.Requests[0]);
                // The test expects each Set-Cookie name=value followed by ';', with attributes
                // such as path dropped, and the Location value through the out parameter.
                Assert.Equal("a=1;b=2;x=1;", socket.GetCookies(reply, out string location));
                Assert.Equal("/next", location);

                // Runs on a worker task so that a read that never ends fails the test after ten
                // seconds instead of hanging the run.
                var get = System.Threading.Tasks.Task.Run(() => socket.GetPage("http://127.0.0.1/page?x=1", "a=1;", "utf-8"));
                Assert.True(get.Wait(10000));
                Assert.EndsWith("GET" + page, get.Result);
                // The request line keeps the query string on the path.
                Assert.StartsWith("GET /page?x=1 HTTP/1.1", server.Requests[1]);
                Assert.Contains("COOKIE: a=1;", server.Requests[1]);
            }
        }

        /// <summary>
        /// Routes every request that uses the default proxy to the loopback server, so a helper's
        /// request line carries the full target address, and restores the earlier proxy even if
        /// call throws; returns the call's result and the first request joined by '|'.
        /// </summary>
        static string ThroughProxy(Func<string, byte[]> reply, Func<string> call)
        {
            using (var server = new LoopbackServer(reply))
            {
                IWebProxy old = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new WebProxy(server.Url);
                try { return call() + "|" + server.Requests[0]; }
                finally { WebRequest.DefaultWebProxy = old; }
            }
        }

        /// <summary>
        /// Sends Console.Out to a StringWriter while action runs and returns what was written,
        /// restoring the earlier writer even if action throws.
        /// </summary>
        static string Printed(Action action)
        {
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { action(); } finally { Console.SetOut(old); }
            return sw.ToString();
        }

        [Fact]
        public void PingPrintsSuccessOrFalseFromTheReply()
        {
            int calls = 0;
            // Only the second reply carries boolean 0 and lacks the methodResponse root, so three
            // pings should print SUCCESS, FALSE, SUCCESS in that order.
            string seen = ThroughProxy(r => LoopbackServer.Reply("", Encoding.UTF8.GetBytes(++calls == 2 ? "<r><boolean>0</boolean></r>" : "<methodResponse><boolean>1</boolean></methodResponse>")),
                () => Printed(() => { for (int i = 0; i < 3; i++) new Ping().postToPing(); }));
            // Each result ends with a newline, so the '|' from ThroughProxy comes right after the
            // last line.
            Assert.StartsWith(string.Join(Environment.NewLine, "SUCCESS: ", "FALSE: ", "SUCCESS: ", "|"), seen);
            Assert.Contains("<methodName>weblogUpdates.ping</methodName>", seen);
        }

        [Fact]
        public void FixedPagesAreReadInChineseCodePages()
        {
            // The reply is GB2312 bytes and the same text is expected back, so the helper must
            // read the page in that code page.
            string seen = ThroughProxy(r => LoopbackServer.Reply("", Encoding.GetEncoding("gb2312").GetBytes("谷歌")), () => testUrl.get());
            Assert.StartsWith("谷歌|GET http://www.google.cn/", seen);

            var zipped = new MemoryStream();
            using (var gz = new GZipStream(zipped, CompressionMode.Compress))
            {
                // The gzip stream is disposed before ToArray is called, so the compressed data is
                // complete when the server sends it.
                byte[] text = Encoding.GetEncoding(936).GetBytes("中文网页");
                gz.Write(text, 0, text.Length);
            }
            // the server compresses only when asked to
            seen = ThroughProxy(r => LoopbackServer.Reply("", r.Contains("Accept-Encoding: gzip") ? zipped.ToArray() : Encoding.GetEncoding(936).GetBytes("中文网页")), () => new WebClientSendData().send());
            // The same text is expected whether the reply came back compressed or plain.
            Assert.StartsWith("中文网页|", seen);
        }

        [Fact]
        public void DecodersReadGb18030AndTheFactoryPicksThem()
        {
            string base64 = Convert.ToBase64String(gb.GetBytes("中文"));
            Assert.Equal("中文", new Decodebase64().decode(base64));
            // Input that is not valid base64 gives an empty string instead of an exception.
            Assert.Equal("", new Decodebase64().decode("not base64!"));

            // a soft line break, an undecodable triple and a short tail
            Assert.Equal("中文 a=ZZb=4", new DecodeQuotedPrintable().decode("=D6=D0=CE=\r\n=C4=20a=ZZb=4"));
            // encode writes the space and the '=' sign as =20 and =3D, their hex byte values.
            Assert.Equal("a=20b=3D", new DecodeQuotedPrintable().encode("a b="));

            // The factory picks a decoder by transfer-encoding name in any case, and a name with
            // no decoder, such as 8bit, gives the body back unchanged.
            var factory = DecodeFactory.create();
            Assert.Equal("中文", factory.getMailBody("BASE64", base64));
            Assert.Equal("中文", factory.getMailBody("Quoted-Printable", "=D6=D0=CE=C4"));
            Assert.Equal("=D6", factory.getMailBody("8bit", "=D6"));
        }

        [Fact]
        public void UtilityEncodesAndGoesUpALevel()
        {
            Assert.Equal("a%20b%26c", backlink.net.Utility.UrlEncode("a b&c"));
            // Drops the last path segment, and null gives an empty string.
            Assert.Equal("http://x.example/a", backlink.net.Utility.UrlGetUpLevel("http://x.example/a/b.html"));
            Assert.Equal("", backlink.net.Utility.UrlGetUpLevel(null));
        }
    }
}

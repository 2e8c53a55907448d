/*
 * Tells a blog-ping service over XML-RPC that a blog changed. GetHTML builds a fixed
 * weblogUpdates.ping call that names the blog and its address, and PostToUrl POSTs it as text/xml
 * with HttpWebRequest and returns the reply body. postToPing parses that reply as XML and prints a
 * result based on its first boolean element. Every failure, from the network through XML parsing,
 * ends in postToPing's catch, which prints the exception message.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Xml.Linq;
using System.Linq;

namespace backlink.net
{
    public class Ping
    {
        public void postToPing()
        {
            try
            {
                string urlPost = "http://www.pingomatic.com/ping/RPC2Http://sample-blog.example/";
                string contentType = "text/xml";

                string urlReferrer = "http://api.pingomatic.com/";
                //XML-RPC data;
                string xmlRpc = this.GetHTML();
                // The reply text is turned back into UTF-8 bytes so XElement.Load can parse it
                // from a stream. A reply that is not well-formed XML throws here and goes to the
                // catch.
                string result = this.PostToUrl(urlPost, xmlRpc, contentType, urlReferrer, false, Encoding.UTF8);
                Stream ms = new MemoryStream(Encoding.UTF8.GetBytes(result));
                XElement noteX = XElement.Load(ms);
                var vals = noteX.Descendants("boolean");
                // Only the first boolean element found anywhere in the reply is read. "1" prints
                // SUCCESS, any other text prints FALSE, and a reply with no boolean element prints
                // nothing.
                if (vals.Count() > 0)
                {
                    string value = vals.ElementAtOrDefault(0).Value;
                    if (value == "1")
                    {
                        Console.WriteLine("SUCCESS: ");
                    }
                    else
                    {
                        Console.WriteLine("FALSE: ");
                    }
                }
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }
        }
        /// <summary>
        /// GET HTML Ping
        /// </summary>
        /// <returns></returns>
        private string GetHTML()
        {
            var html = new StringBuilder();
            html.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            html.AppendLine("<methodCall>");
            html.AppendLine("<methodName>weblogUpdates.ping</methodName>");
            html.AppendLine("<params>");
            html.AppendLine("<param><value><string>sample-blog.example</string></value></param>");
            html.AppendLine("<param><value><string>http://sample-blog.example/</string ></value ></param>");
            html.AppendLine("</params>");
            html.AppendLine("</methodCall>");
            // Trim removes the newline that AppendLine leaves after the last tag, so the body ends
            // exactly at </methodCall> and the XML declaration stays first.
            return html.ToString().Trim();
        }
        /// <summary>
        /// SEND HTML TO PING POST
        /// </summary>
        /// <param name="url"></param>
        /// <param name="sPostData"></param>
        /// <param name="sContentType"></param>
        /// <param name="sReferer"></param>
        /// <param name="bGZip"></param>
        /// <param name="responseEncoding"></param>
        /// <returns></returns>
        private string PostToUrl(string url, string sPostData, string sContentType, string sReferer, bool bGZip, Encoding responseEncoding)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            // The body is encoded as ASCII, so ContentLength is its byte count. Any non-ASCII
            // character in the call would be sent as '?'.
            byte[] datas = encoding.GetBytes(sPostData);

            var request = WebRequest.Create(url) as HttpWebRequest;

            request.Method = "POST";
            request.UserAgent = "xmlrpc-c (Apache-HttpClient/3.1)";
            request.Referer = sReferer;
            // The request is sent as HTTP/1.0 rather than the default 1.1.
            request.ProtocolVersion = new Version("1.0");
            // An empty content type falls back to text/xml.
            request.ContentType = sContentType == "" ? "text/xml" : sContentType;

            // The 10000 ms timeout applies to GetRequestStream and GetResponse, and the
            // WebException it raises reaches postToPing's catch.
            request.Timeout = 10000;
            request.ContentLength = datas.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(datas, 0, datas.Length);
            stream.Close();
            var response = request.GetResponse() as HttpWebResponse;
            Stream stream2 = response.GetResponseStream();
            // The reply is decoded with the encoding the caller passes, which postToPing sets to
            // UTF-8.
            string sResult = new StreamReader(stream2, responseEncoding).ReadToEnd();
            response.Close();
            return sResult;
        }
    }
}

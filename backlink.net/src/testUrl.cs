/*
 * Fetches one fixed web page over HTTP and returns its body read as gb2312 text, or an empty
 * string when any step throws.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
namespace backlink.net
{
    public class testUrl
    {
        public static string get()
        {
            string url = "http://www.google.cn/";

            // Any exception, such as a network failure or an HTTP error status, is swallowed and
            // leads to the empty string below.
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var sr =
                        new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("gb2312"));
                    var str = sr.ReadToEnd();
                    sr.Close();
                    return str;
                }
            }
            catch (Exception)
            {
                 
            }
            return "";
        }
    }
}

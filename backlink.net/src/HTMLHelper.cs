/*
 * Fetches pages with HttpWebRequest while carrying cookies. strToCookie turns a "name=value;
 * name=value" string into a CookieContainer bound to a URL. GetCooKie posts a form body to a login
 * URL with those cookies and returns the container, which the request fills with the cookies the
 * server sets. GetHtml then sends a GET with that container and the HttpHeader settings and
 * returns the body. Errors in the two request methods are logged and turned into a return value
 * instead of an exception.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Threading;
using System.IO;
using backlink.net.Html;

namespace backlink.net
{
    public class HTMLHelper
    {
        public static CookieContainer strToCookie(string url, string mycookie)
        {
            // A null or empty input on either side gives null, not an empty container.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(mycookie))
            {
                return null;
            }
            //分解cookie字符串
            string[] sCookie = mycookie.Split(';');
            CookieContainer cookieContainer = new CookieContainer();
            CookieCollection cookies = new CookieCollection();
            //分解每项cookie
            foreach (string _cookie in sCookie)
            {
                // Splits on the first '=' only. For example, " sid = x " becomes
                // Cookie("sid","x"), "k=a=b" keeps "a=b", and a part with no '=', such as "flag",
                // is skipped; "a=1; b=2" gives two cookies.
                string[] namevalue = _cookie.Split(new[] { '=' }, 2);
                if (namevalue != null && namevalue.Count() > 1)
                {
                    cookies.Add(new Cookie(namevalue[0].Trim(), namevalue[1].Trim()));
                }
            }
            //将cookie信息添加至容器中
            cookieContainer.Add(new Uri(url), cookies);
            return cookieContainer;
        }
        /// <summary>
        /// 取cookie
        /// </summary>
        /// <param name="loginUrl"></param>
        /// <param name="postdata"></param>
        /// <param name="header"></param>
        public static CookieContainer GetCooKie(string loginUrl, string postdata, HttpHeader header)
        {
            HttpWebRequest httpWebRequest = null;
            HttpWebResponse httpWebResponse = null;
            CookieContainer cookieContainer = null;

            try
            {
                cookieContainer = new CookieContainer();

                // When cookie text is supplied, the fresh container is replaced by one built from
                // that text.
                if (!string.IsNullOrEmpty(header.cookies))
                {
                    cookieContainer = strToCookie(loginUrl, header.cookies);
                }

                httpWebRequest = WebRequest.Create(loginUrl) as HttpWebRequest;
                httpWebRequest.Method = header.method;
                httpWebRequest.ContentType = header.contentType;
                byte[] bytes = Encoding.UTF8.GetBytes(postdata);
                httpWebRequest.ContentLength = bytes.Length;
                // Redirects are not followed, so cookies set on a redirecting login reply land in
                // the container, and the redirect target is never fetched.
                httpWebRequest.AllowAutoRedirect = false;
                httpWebRequest.CookieContainer = cookieContainer;
                httpWebRequest.KeepAlive = true;
                Stream stream = httpWebRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                // GetResponse stores the reply's Set-Cookie values into the assigned container,
                // which is how the returned container gathers the session cookies.
                httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                httpWebResponse.Cookies = httpWebRequest.CookieContainer.GetCookies(httpWebRequest.RequestUri);
                httpWebResponse.Close();
                return cookieContainer;
            }
            catch (Exception ex)
            {
                // On failure, including an HTTP error status, the error is logged, an error reply
                // is closed, and the container is still returned with whatever cookies it already held.
                backlink.Utility.WriteLog.CreateLog(ex);
                if (ex is WebException we && we.Response != null) { we.Response.Close(); }
            }
            return cookieContainer;
        }
        
        /// <summary>
        /// 获取指定URL页面HTML代码
        /// </summary>
        /// <param name="getUrl"></param>
        /// <param name="cookieContainer"></param>
        public static string GetHtml(string getUrl, CookieContainer cookieContainer, HttpHeader header)
        {
            // Every call waits one second before sending, which spaces out repeated fetches.
            Thread.Sleep(1000);
            HttpWebRequest getRequest = null;
            HttpWebResponse getResponse = null;
            try
            {
                getRequest = WebRequest.Create(getUrl) as HttpWebRequest;

                getRequest.CookieContainer = cookieContainer;

                getRequest.ContentType = header.contentType;

                // maxTry becomes the host's connection limit, not a retry count.
                getRequest.ServicePoint.ConnectionLimit = header.maxTry;

                // The Referer is set to the requested URL itself.
                getRequest.Referer = getUrl;

                getRequest.Accept = header.accept;

                getRequest.UserAgent = header.userAgent;

                getRequest.Method = "GET";

                getResponse = getRequest.GetResponse() as HttpWebResponse;
                Stream stream = getResponse.GetResponseStream();
                // The body is always decoded as UTF-8, whatever charset the server declares.
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                string content = sr.ReadToEnd();
                sr.Close();
                stream.Close();
                getRequest.Abort();
                getResponse.Close();
                return content;
            }
            catch (Exception ex)
            {
                backlink.Utility.WriteLog.CreateLog(ex);
                if (getRequest != null) { getRequest.Abort(); }
                if (getResponse != null) { getResponse.Close(); }
                if (ex is WebException we && we.Response != null) { we.Response.Close(); }
                // Any failure, including an HTTP error status, returns an empty string after the
                // error is logged and the request and response, or the error reply, are released.
                return string.Empty;
            }
        }
        
    }
}

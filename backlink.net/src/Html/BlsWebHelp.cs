/*
 * Builds configured HttpWebRequest objects and forwards sending, reading and writing to the
 * WebFactory helpers. Each public Create method fills a BlsHtmlHeader with a URL, cookie string
 * and method, and may adjust redirects or content type. It then passes the header to
 * createRequest, which applies process-wide ServicePointManager settings, timeouts from the system
 * config and the cookies. Callers write the body with WritePostData, wait for the response with
 * CreateResponse and read it with ReadHtml.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Linq;
using backlink.net.Html.WebFactory;
namespace backlink.net.Html
{
	public class BlsWebHelp
	{
		/// <summary>
		/// Guards only the construction in getInstance; every call still returns a separate object.
		/// </summary>
		private static object locker;

		static BlsWebHelp()
		{
			locker = new object();
		}

		private CookieCollection cookieStrToCollection(string cookies)
		{
			// A null or empty string gives a null collection rather than an empty one.
			if (string.IsNullOrEmpty(cookies))
			{
				return null;
			}
			string[] cookieInfos = cookies.Split(new char[]
			{
				';'
			});
			CookieCollection collection = new CookieCollection();
			foreach (string s in cookieInfos)
			{
				// Splits on the first '=' only, so a value containing '=' stays whole. For
				// example, "a=1; b=x=y; flag" gives cookies a=1 and b=x=y, while "flag" has no '='
				// and is skipped.
				string[] arr = s.Split(new char[]
				{
					'='
				}, 2);
				if (arr != null && arr.Count() > 1)
				{
					Cookie cookie = new Cookie(arr[0].Trim(), arr[1].Trim());
					collection.Add(cookie);
				}
			}
			return collection;
		}

		public string CookiesToStr(CookieCollection cc)
		{
			// A null collection gives an empty string. Otherwise each cookie is formatted with the
			// same template and appended in collection order.
			if (cc == null)
			{
				return string.Empty;
			}
			StringBuilder strCookie = new StringBuilder();
			foreach (Cookie cookie in cc)
			{
				strCookie.Append(string.Format(StringTable.Get(1018), cookie.Name, cookie.Value));
			}
			return strCookie.ToString();
		}

		private void init()
		{
			// Runs on every request but changes settings only while the connection limit is below
			// 512; once it is raised to 10000, the block is skipped. These settings apply to every
			// request in the process, and the DNS refresh interval is 300000 ms, five minutes.
			if (ServicePointManager.DefaultConnectionLimit < 512)
			{
				ServicePointManager.UseNagleAlgorithm = true;
				ServicePointManager.Expect100Continue = true;
				ServicePointManager.CheckCertificateRevocationList = true;
				ServicePointManager.DefaultConnectionLimit = 10000;
				ServicePointManager.MaxServicePoints = 1000;
				ServicePointManager.DnsRefreshTimeout = 300000;
			}
		}

		private HttpWebRequest createRequest(BlsHtmlHeader htmlInfo)
		{
			HttpWebRequest hwRequest = null;
			try
			{
				this.init();
				hwRequest = (HttpWebRequest)WebRequest.Create(htmlInfo.url);
				hwRequest.ContentType = htmlInfo.contentType;
				// Timeout is getLinktimeout seconds in milliseconds, and the read/write timeout
				// adds five minutes to it. A setting of 30 gives 30000 ms and 330000 ms.
				hwRequest.Timeout = backlink.config.SYS.getLinktimeout * 1000;
				hwRequest.ReadWriteTimeout = backlink.config.SYS.getLinktimeout * 1000 + 300000;
				hwRequest.UserAgent = htmlInfo.userAgent;
				hwRequest.Method = htmlInfo.method;
				hwRequest.KeepAlive = true;
				hwRequest.ProtocolVersion = HttpVersion.Version10;
				hwRequest.AllowAutoRedirect = htmlInfo.AllowAutoRedirect;
				hwRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, StringTable.Get(1038));
				hwRequest.CookieContainer = new CookieContainer();
				// Cookies are attached under the request URL, and a whitespace-only cookie string
				// is skipped.
				if (!string.IsNullOrWhiteSpace(htmlInfo.cookies))
				{
					hwRequest.CookieContainer.Add(new Uri(htmlInfo.url), this.cookieStrToCollection(htmlInfo.cookies));
				}
			}
			catch (Exception ex)
			{
				backlink.Utility.WriteLog.CreateLog(ex);
			}
			return hwRequest;
		}

		public HttpWebRequest CreateReauestGet(string url, string _cookie = "")
		{
			return this.createRequest(BlsHtmlHeader.getInstance(url, _cookie, StringTable.Get(1052)));
		}

		public HttpWebRequest CreateReauestGetAllowAutoRedirect(string url, bool AllowAutoRedirect, string _cookie = "")
		{
			BlsHtmlHeader hinfo = BlsHtmlHeader.getInstance(url, _cookie, StringTable.Get(1062));
			if (hinfo != null)
			{
				hinfo.AllowAutoRedirect = AllowAutoRedirect;
				return this.createRequest(hinfo);
			}
			return null;
		}

		public HttpWebRequest CreateRequestPostOfUrlEncode(string url, string _cookie = "")
		{
			// The content type must be set on the header before createRequest, which copies it
			// from there.
			BlsHtmlHeader hinfo = BlsHtmlHeader.getInstance(url, _cookie, StringTable.Get(1072));
			if (hinfo != null)
			{
				hinfo.contentType = StringTable.Get(1084);
				return this.createRequest(hinfo);
			}
			return null;
		}

		public HttpWebRequest CreateRequestPostOfMultipartData(string url, string boundary, string _cookie = "")
		{
			BlsHtmlHeader hinfo = BlsHtmlHeader.getInstance(url, _cookie, StringTable.Get(1154));
			if (hinfo != null)
			{
				hinfo.AllowAutoRedirect = true;
				// The boundary is appended to the content-type prefix, so the body the caller
				// writes must separate its parts with this same boundary.
				hinfo.contentType = StringTable.Get(1166) + boundary;
				HttpWebRequest hwRequest = this.createRequest(hinfo);
				// A null from createRequest is handed back as null, as the other builders do.
				if (hwRequest == null)
				{
					return null;
				}
				hwRequest.Accept = StringTable.Get(1230);
				// The Accept-Encoding value added in createRequest is removed before a new one is
				// added.
				hwRequest.Headers.Remove(HttpRequestHeader.AcceptEncoding);
				hwRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, StringTable.Get(1776));
				hwRequest.Headers.Add(HttpRequestHeader.AcceptLanguage, StringTable.Get(1806));
				return hwRequest;
			}
			return null;
		}

		public HttpWebRequest CreateReauestPostAllowAutoRedirect(string url, string _cookie = "")
		{
			BlsHtmlHeader hinfo = BlsHtmlHeader.getInstance(url, _cookie, StringTable.Get(1820));
			if (hinfo != null)
			{
				hinfo.AllowAutoRedirect = true;
				return this.createRequest(hinfo);
			}
			return null;
		}

		public HttpWebRequest CreateReauestPost(string url, string _cookie = "")
		{
			return this.createRequest(BlsHtmlHeader.getInstance(url, _cookie, StringTable.Get(1832)));
		}

		public HttpWebResponse CreateResponse(HttpWebRequest webRequest)
		{
			// Blocks until the response arrives, up to 15 minutes, and returns null on error or
			// timeout.
			return HpResponse.getInstance.Create(webRequest);
		}

		public string ReadHtml(HttpWebResponse httpWebResponse)
		{
			return HpReadResponseStream.getInstance.Read(httpWebResponse);
		}

		public int WritePostData(HttpWebRequest request, string data)
		{
			return HpWritePostData.getInstance.Write(request, data);
		}

		public static BlsWebHelp getInstance()
		{
			// Each call builds a new BlsWebHelp, so instances share only the static lock.
			lock (locker)
			{
				return new BlsWebHelp();
			}
		}
	}
}

/*
 * Sends HTTP requests and returns the response body as text, keeping the last page read in
 * htmlPage. The two short SendPostData overloads fill in fixed header values and pass them to the
 * full SendPostData. The one taking a cookie string first turns it into a container through
 * HTMLHelper.strToCookie. getPostCookie and SendGetData instead build an HttpHeader and delegate
 * to HTMLHelper. The full overload writes the body as ASCII and reuses any given cookie container,
 * so cookies the server sets are kept in it. It returns an empty string on any failure.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using backlink.net.Html;
namespace backlink.net {

public class HttpSendData
{
	private CookieCollection cookieCollection;

	private string page;

	public string SendPostData(string url, string Postdata, string mycookie)
	{
		return SendPostData(url, StringTable.Get(0), StringTable.Get(10), StringTable.Get(56), StringTable.Get(126), StringTable.Get(260), Postdata, HTMLHelper.strToCookie(url, mycookie));
	}

	public string SendPostData(string url, string Postdata, CookieContainer mycookie)
	{
		return SendPostData(url, StringTable.Get(272), StringTable.Get(282), StringTable.Get(328), StringTable.Get(398), StringTable.Get(532), Postdata, mycookie);
	}

	public CookieContainer getPostCookie(string url, string postdata, string _cookies)
	{
		HttpHeader header = new HttpHeader();
		header.accept = StringTable.Get(544);
		header.contentType = StringTable.Get(554);
		header.maxTry = 300;
		header.method = StringTable.Get(624);
		header.userAgent = StringTable.Get(636);
		header.cookies = _cookies;
		return HTMLHelper.GetCooKie(url, postdata, header);
	}

	public string SendGetData(string url, CookieContainer cc)
	{
		HttpHeader header = new HttpHeader();
		header.accept = StringTable.Get(770);
		header.contentType = StringTable.Get(780);
		header.maxTry = 300;
		header.method = StringTable.Get(850);
		header.userAgent = StringTable.Get(860);
		return HTMLHelper.GetHtml(url, cc, header);
	}

	/// <summary>
	/// Holds a cookie collection set from outside; nothing in this class fills it.
	/// </summary>
	public CookieCollection getCookie
	{
		get
		{
			return this.cookieCollection;
		}
		set
		{
			this.cookieCollection = value;
		}
	}

	public string htmlPage
	{
		get
		{
			return this.page;
		}
		set
		{
			this.page = value;
		}
	}

	/// <summary>
	/// Method is passed through unchanged, and a null PostData sends no body. When cc is omitted, a
	/// fresh empty container is used, so no cookies are sent and any the response sets are
	/// discarded with it.
	/// </summary>
	public string SendPostData(string strUrl, string Accept, string Referer, string ContentType, string UserAgent, string Method, string PostData, CookieContainer cc = null)
	{
		HttpWebRequest hwrequest;
		ASCIIEncoding encoding;
		byte[] buffer;
		Stream stream;
		HttpWebResponse hwresponse = null;
		StreamReader sr;
		string result;
		try
		{
			hwrequest = (HttpWebRequest)WebRequest.Create(strUrl);
			hwrequest.Accept = Accept;
			hwrequest.Referer = Referer;
			hwrequest.ContentType = ContentType;
			hwrequest.UserAgent = UserAgent;
			hwrequest.KeepAlive = true;
			hwrequest.Method = Method;
			if (cc != null)
			{
				hwrequest.CookieContainer = cc;
			}
			else
			{
				hwrequest.CookieContainer = new CookieContainer();
			}
			// With a null PostData, no body is written and ContentLength is left unset.
			if (PostData != null)
			{
				encoding = new ASCIIEncoding();
				// ASCII encoding turns characters above 127 into '?', so PostData should already
				// be URL-encoded. ContentLength comes from the byte count, not the string length.
				buffer = encoding.GetBytes(PostData);
				hwrequest.ContentLength = buffer.Length;
				stream = hwrequest.GetRequestStream();
				stream.Write(buffer, 0, buffer.Length);
				stream.Close();
			}
			hwresponse = (HttpWebResponse)hwrequest.GetResponse();
			sr = new StreamReader(hwresponse.GetResponseStream(), Encoding.GetEncoding(StringTable.Get(994)));
			// The page is stored before it is returned, so htmlPage keeps the last successful
			// response when a later call fails before reaching this point.
			this.htmlPage = sr.ReadToEnd();
			hwresponse.Close();
			sr.Close();
			result = this.htmlPage;
		}
		catch (Exception)
		{
			// A response already received is closed, which also releases its connection.
			if (hwresponse != null)
			{
				hwresponse.Close();
			}
			return "";
		}
		return result;
	}
}
}

/*
 * Holds the settings for one HTTP request: content type, accept list, user agent, method, a maxTry
 * count, a cookie string, the target URL and whether redirects are followed. Instances come only
 * from getInstance, which fills in browser-like defaults and returns null when no URL is given.
 * After that, every value can be changed through its property, which simply reads or writes the
 * backing field.
 */
using System;
using System.Net;

namespace backlink.net.Html
{
    public class BlsHtmlHeader
    {

        /// <summary>
        /// Kiểu dữ liệu gửi lên
        /// text/html; charset=UTF-8
        /// </summary>
        private string _contentType;
        /// <summary>
        /// Kiểu dữ liệu gửi lên - nhận về (text/plain; charset=GBK)
        /// text/html, image/gif, image/jpeg, application/x-ms-application, application/xaml+xml, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*
        /// </summary>
        private string _accept;
        /// <summary>
        /// Trình duyệt gửi lên
        /// Mozilla/5.0
        /// </summary>
        private string _userAgent;
        /// <summary>
        /// Phương thức gửi
        /// POST
        /// </summary>
        private string _method;
        /// <summary>
        /// Số Lần tối đa request
        /// </summary>
        private int _maxTry;
        /// <summary>
        /// Cookie
        /// </summary>
        private string _cookies;
        /// <summary>
        /// Url
        /// </summary>
        private string _uri;
        /// <summary>
        /// True if the request should automatically follow redirection responses; otherwise false.
        /// </summary>
        private bool _allowAutoRedirect;
        #region Default
        /// <summary>
        /// The constructor is private so that getInstance is the only way to get an instance, which
        /// means the defaults are always set.
        /// </summary>
        private BlsHtmlHeader()
        {
        }
        /// <summary>
        /// Lấy HeaderInfo
        /// </summary>
        /// <param name="_url">Url Request</param>
        /// <param name="_cookie">chuôi Cookie giả lập</param>
        /// <param name="_method">method POST|GET</param>
        /// <returns></returns>
        public static BlsHtmlHeader getInstance(string _url, string _cookie, string _method)
        {
            // A null or empty URL returns null, so callers must check the result. A URL made only
            // of spaces passes this test and is stored as an empty string after Trim.
            if (!string.IsNullOrEmpty(_url))
            {
                BlsHtmlHeader header = new BlsHtmlHeader();
                header.accept = "text/html, application/xhtml+xml, */*";
                header.contentType = "application/x-www-form-urlencoded";
                // 300 is only a starting value; nothing in this class reads it or limits anything
                // with it.
                header.maxTry = 300;
                // The method is stored exactly as passed, with no check for POST or GET, and may
                // be null.
                header.method = _method;
                header.userAgent = "Mozilla/5.0";
                // The cookie string is stored unparsed and may be null or empty.
                header.cookies = _cookie;
                // Only here is the URL trimmed; the url setter stores whatever it is given.
                header.url = _url.Trim();
                // Starts false, so redirect following stays off unless the caller sets the
                // property later.
                header.AllowAutoRedirect = false;
                return header;
            }
            return null;
        }
        #endregion

        #region Property
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string contentType
        {
            // A plain pass-through with no validation, so null is accepted.
            get { return _contentType; }
            set { _contentType = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string accept
        {
            get { return _accept; }
            set { _accept = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string userAgent
        {
            get { return _userAgent; }
            set { _userAgent = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string method
        {
            // Any string is accepted, including a lowercase or unknown verb.
            get { return _method; }
            set { _method = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public int maxTry
        {
            // There is no range check, so zero or negative counts are stored as given.
            get { return _maxTry; }
            set { _maxTry = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string cookies
        {
            get { return _cookies; }
            set { _cookies = value; }
        }

        /// <summary>
        /// Getter Setter
        /// </summary>
        public string url
        {
            // Unlike getInstance, this setter does not trim, so a value set here keeps any
            // surrounding spaces.
            get { return _uri; }
            set { _uri = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public bool AllowAutoRedirect
        {
            // Changing this after getInstance overrides the false default.
            get { return _allowAutoRedirect; }
            set { _allowAutoRedirect = value; }
        }
        #endregion
    }
}

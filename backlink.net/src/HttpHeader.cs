/*
 * A plain holder for the settings HTMLHelper reads when it builds a request. Nothing has a
 * default, so the strings are null and maxTry is 0 until the caller assigns them.
 */
using System.Net;

namespace backlink.net
{
    public class HttpHeader
    {

        /// <summary>
        /// Kiểu dữ liệu gửi lên
        /// </summary>
        private string _contentType;
        /// <summary>
        /// Kiểu dữ liệu nhận lại
        /// </summary>
        private string _accept;
        /// <summary>
        /// Trình duyệt gửi lên
        /// </summary>
        private string _userAgent;
        /// <summary>
        /// Phương thức gửi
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
        /// Getter Setter
        /// </summary>
        public string contentType
        {
            // Sent as the Content-Type by both GetCooKie and GetHtml.
            get { return _contentType; }
            set { _contentType = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string accept
        {
            // Read only by GetHtml, which sends it as the Accept header.
            get { return _accept; }
            set { _accept = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string userAgent
        {
            // Read only by GetHtml; GetCooKie sets no user agent of its own.
            get { return _userAgent; }
            set { _userAgent = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string method
        {
            // Read only by GetCooKie, since GetHtml always sends GET.
            get { return _method; }
            set { _method = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public int maxTry
        {
            // Becomes the ServicePoint connection limit in GetHtml and must be positive there,
            // because ConnectionLimit rejects zero or less. In that case GetHtml logs the error
            // and returns an empty string.
            get { return _maxTry; }
            set { _maxTry = value; }
        }
        /// <summary>
        /// Getter Setter
        /// </summary>
        public string cookies
        {
            // Parsed by strToCookie only inside GetCooKie; GetHtml takes its cookies from the
            // container argument instead.
            get { return _cookies; }
            set { _cookies = value; }
        }
    }
}

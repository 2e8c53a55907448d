/*
 * Gives callers one call per kind of HTTP fetch. Each public method builds a strategy object for a
 * plain GET, a redirect-following GET, a POST, a URL-encoded POST, a multipart POST or a cookie
 * read, and runs it through okStrategy. It then picks the page text or the cookie string out of
 * the returned blsHtmlHelpData. okStrategy logs any exception from the strategy and returns null,
 * so the string-returning methods give null on failure, and the two data-returning methods pass
 * that null on. No state is kept between calls, and getInstance creates a new helper each time.
 */
using System;
using backlink.Utility;
using backlink.net.Interface;
using backlink.net.Html.HelpStrategy;


namespace backlink.net.Html
{
    /// <summary>
    /// 网页源码获取工具类
    /// </summary>
    public class BlsHtmlHelp : IHtmlHelp
    {
        #region private
        /// <summary>
        /// 统一处理Throw
        /// </summary>
        /// <param name="strategy"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        private blsHtmlHelpData okStrategy(BlsHtmlHelpStrategy strategy, string url, string cookie = "") {
            // Stays null when start throws, and that null is the failure signal every public
            // method checks.
            blsHtmlHelpData o = null;
            
            try
            {
                o = strategy.start(url,cookie);
            }
            catch(Exception e){
                // The exception is logged and not rethrown, so callers only see the null result.
                WriteLog.CreateLog(e);
            }

            return o;
        }
        #endregion

        #region IHtmlHelp 成员

        /// <summary>
        /// Post方式,UTF-8编码
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <returns></returns>
        public string GetHtmlPost(string url, string postData, string cookie = "")
        {
            blsHtmlHelpData data = okStrategy(new PostReadHtml(postData), url, cookie);

            return data == null ? null : data.page;
        }

        /// <summary>
        /// Post方式,MultipartData编码
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <returns></returns>
        public string GetHtmlPostOfMultipartData(string url, string postData, string Boundary, string cookie = "")
        {
            PostReadHtmlMultipartData helpStrategy = new PostReadHtmlMultipartData(postData);
            // The boundary is set on the strategy before it runs, because okStrategy passes only
            // the url and cookie to start.
            helpStrategy.getBoundary = Boundary;

            blsHtmlHelpData data = okStrategy(helpStrategy, url, cookie);

            return data == null ? null : data.page;
        }

        public string GetHtmlPostUrlEncode(string url, string postData, string cookie = "")
        {
            blsHtmlHelpData data = okStrategy(new PostReadHtmlUrlEncode(postData), url, cookie);

            return data == null ? null : data.page;
        }

        /// <summary>
        /// Post微博方式,UTF-8编码 禁止重定向
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <returns></returns>
        public string GetHtmlPostRedirect(string url, string postData, string cookie = "")
        {
            blsHtmlHelpData data = okStrategy(new PostReadHtmlRedirect(postData), url, cookie);

            return data == null ? null : data.page;
        }


        /// <summary>
        /// 获取地址源码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetHtmlGet(string url, string cookie = "")
        {
            blsHtmlHelpData data = okStrategy(new GetReadHtml(), url, cookie);

            return data == null ? null : data.page;
        }

        /// <summary>
        /// 获取地址源码,自动重定向
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetHtmlGetRedirect(string url, string cookie = "")
        {
            blsHtmlHelpData data = okStrategy(new GetReadHtmlRedirect(), url, cookie);

            return data == null ? null : data.page;
        }

        /// <summary>
        /// 获取cookie GET
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public blsHtmlHelpData GetReadHtmlCookie(string url, string cookie = "")
        {
            // The whole data object is returned, possibly null, so the caller can read both the
            // page and the cookie.
            blsHtmlHelpData data = okStrategy(new GetReadHtmlCookie(), url, cookie);

            return data;
        }

        /// <summary>
        /// 获取cookie POST
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <returns></returns>
        public blsHtmlHelpData GetReadHtmlCookiePost(string url, string postData, string cookie = "")
        {
            blsHtmlHelpData data = okStrategy(new PostReadHtmlCookie(postData), url, cookie);

            return data;
        }

        /// <summary>
        /// true picks GetSetCookie, which returns the raw Set-Cookie header text. false picks
        /// GetDefaultCookie, which joins the response's parsed Cookies collection with a comma
        /// after each entry.
        /// </summary>
        private IGetCookie getCookieStyle(bool isGetSet) {
            if (isGetSet)
            {
                return GetSetCookie.getInstance;
            }
            else {
                return GetDefaultCookie.getInstance;
            }

        }

        /// <summary>
        /// 获取cookie POST
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <returns></returns>
        public string GetCookiePost(string url, string postData, string cookie = "", bool isGetSetCookie = true)
        {
            // With the default isGetSetCookie of true, the raw Set-Cookie header is returned
            // unless the caller asks for the parsed form.
            blsHtmlHelpData data = okStrategy(new PostReadCookie(postData,getCookieStyle(isGetSetCookie)), url, cookie);

            return data == null ? null : data.cookie;
        }

        /// <summary>
        /// 获取cookie GET
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetCookieGet(string url, string cookie = "", bool isGetSetCookie = true)
        {
            blsHtmlHelpData data = okStrategy(new GetReadCookie(getCookieStyle(isGetSetCookie)), url, cookie);

            return data == null ? null : data.cookie;
        }

        public string GetCookieOfDefault(string url, string cookie = "") {
            // Same as GetCookieGet with isGetSetCookie false, so the result is built from the
            // parsed Cookies collection instead of the header.
            blsHtmlHelpData data = okStrategy(new GetReadCookie(getCookieStyle(false)), url, cookie);

            return data == null ? null : data.cookie;
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static BlsHtmlHelp getInstance { get { return new BlsHtmlHelp(); } }

        #endregion
    }
}

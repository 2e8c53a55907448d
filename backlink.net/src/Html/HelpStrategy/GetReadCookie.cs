/*
 * A GET strategy that ignores the page body and returns only the response's cookies, read through
 * the IGetCookie given to its constructor. Two IGetCookie forms sit beside it: one returns the
 * Set-Cookie header as sent, and the other joins the cookies parsed into the response.
 */
using System.Net;
using backlink.net.Interface;

namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Get方式，读取内容
    /// </summary>
    public class GetReadCookie : BlsHtmlHelpStrategy
    {
        public GetReadCookie(IGetCookie _getCookieStyle) { 
            iCookieStyle = _getCookieStyle;
        }
        private IGetCookie iCookieStyle;

        /// <summary>
        /// 返回网页源码
        /// </summary>
        /// <returns></returns>
        public override blsHtmlHelpData start(string url, string cookie = "")
        {
            blsHtmlHelpData data = null;

            hwrequest = webHelp.CreateReauestGet(url,cookie);
            hwresponse = webHelp.CreateResponse(hwrequest);
            // The page text is left empty, and only the cookie string taken by iCookieStyle goes
            // into the result, read before Close runs.
            data = createData("", iCookieStyle.getCookie(hwresponse));

            Close();
            return data;
        }


    }

    /// <summary>
    /// 利用SetCookie获取
    /// </summary>
    public class GetSetCookie : IGetCookie
    {

        public string getCookie(HttpWebResponse hwr)
        {
            if (hwr != null)
            {
                // The header is returned as sent, or null when the response has no Set-Cookie
                // header.
                return hwr.Headers[System.Net.HttpResponseHeader.SetCookie];
            }

            // A null response gives an empty string rather than null.
            return string.Empty;
        }


        public static GetSetCookie getInstance
        {
            get
            {
                return new GetSetCookie();
            }
        }

    }

    /// <summary>
    /// GetCookies()获取
    /// </summary>
    public class GetDefaultCookie : IGetCookie
    {

        public string getCookie(HttpWebResponse hwr)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (hwr != null)
            {
                // Each cookie's ToString gives its name=value text, and every one is followed by a
                // comma. Two cookies give "a=1,b=2,", and no cookies give an empty string.
                foreach (var s in hwr.Cookies)
                {
                    sb.Append(s.ToString()).Append(",");
                }
            }

            return sb.ToString();
        }


        public static GetDefaultCookie getInstance
        {
            get
            {
                return new GetDefaultCookie();
            }
        }

    }

}

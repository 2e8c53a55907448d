using backlink.net.Interface;

namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Post方式，读取内容
    /// </summary>
    public class PostReadCookie : BlsHtmlHelpStrategy
    {

        public PostReadCookie(string postData, IGetCookie _getCookieStyle)
        {
            GetPostData = postData;
            iCookieStyle = _getCookieStyle;
        }
        public string GetPostData { get; set; }
        private IGetCookie iCookieStyle;

        /// <summary>
        /// 返回网页源码
        /// </summary>
        /// <returns></returns>
        public override blsHtmlHelpData start(string url, string cookie = "")
        {
            blsHtmlHelpData data = null;

            hwrequest = webHelp.CreateReauestPost(url, cookie);
            webHelp.WritePostData(hwrequest, GetPostData);
            hwresponse = webHelp.CreateResponse(hwrequest);
            data = createData("", iCookieStyle.getCookie(hwresponse));

            Close();

            return data;
        }

    }
}

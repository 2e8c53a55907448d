using backlink.net.Interface;

namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Get方式，读取内容
    /// </summary>
    public class GetReadHtmlCookie : BlsHtmlHelpStrategy
    {
        /// <summary>
        /// 返回网页源码,会throw
        /// </summary>
        /// <returns></returns>
        public override blsHtmlHelpData start(string url,string cookie = "")
        {
            hwrequest = webHelp.CreateReauestGet(url,cookie);
            hwresponse = webHelp.CreateResponse(hwrequest);
            // The Set-Cookie header is taken before ReadHtml and Close close the response.
            string setCookie = hwresponse != null ? hwresponse.Headers[System.Net.HttpResponseHeader.SetCookie] : null;
            string html = webHelp.ReadHtml(hwresponse);
            if (hwresponse != null)
            {
                Close();
                return createData(html, setCookie);
            }

            Close();
            return null;
        }


    }
}

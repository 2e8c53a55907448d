/*
 * A GET strategy that sends the request with the caller's cookie, reads the response as page text,
 * calls Close, and returns the text with an empty cookie string.
 */
using backlink.net.Interface;
namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Get方式，读取内容
    /// </summary>
    public class GetReadHtml : BlsHtmlHelpStrategy
    {

        /// <summary>
        /// 返回网页源码
        /// </summary>
        /// <returns></returns>
        public override blsHtmlHelpData start(string url, string cookie = "")
        {
            hwrequest = webHelp.CreateReauestGet(url,cookie);

            hwresponse = webHelp.CreateResponse(hwrequest);

            string html = webHelp.ReadHtml(hwresponse);

            Close();
            return createData(html, "");
        }

    }
}

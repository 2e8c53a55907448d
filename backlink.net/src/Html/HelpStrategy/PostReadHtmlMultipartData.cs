/*
 * Posts multipart form data to a url with an optional cookie string, and returns the response page
 * with an empty cookie value. The boundary comes from getBoundary, which the constructor does not
 * set, so a caller sets it before start.
 */
using backlink.net.Interface;

namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Post方式，读取内容
    /// </summary>
    public class PostReadHtmlMultipartData : BlsHtmlHelpStrategy
    {
        public PostReadHtmlMultipartData(string postData) {
            GetPostData = postData;
        }


        public string GetPostData { get; set; }
        public string getBoundary { get; set; }

        /// <summary>
        /// 返回网页源码
        /// </summary>
        /// <returns></returns>
        public override blsHtmlHelpData start(string url,string cookie="")
        {
            string html = "";

            hwrequest = webHelp.CreateRequestPostOfMultipartData(url, getBoundary,cookie);

            webHelp.WritePostData(hwrequest, GetPostData);

            hwresponse = webHelp.CreateResponse(hwrequest);

            html = webHelp.ReadHtml(hwresponse);
            Close();
            return createData(html,"");
        }


    }
}

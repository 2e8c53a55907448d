/*
 * A POST strategy that writes the body given to its constructor into the request, then asks for
 * the response and returns its text with an empty cookie string.
 */
using backlink.net.Interface;

namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Post方式，读取内容
    /// </summary>
    public class PostReadHtml : BlsHtmlHelpStrategy
    {
        public PostReadHtml(string postData)
        {
            GetPostData = postData;
        }


        public string GetPostData { get; set; }

        /// <summary>
        /// 返回网页源码
        /// </summary>
        /// <returns></returns>
        public override blsHtmlHelpData start(string url, string cookie = "")
        {
            string html = "";

            hwrequest = webHelp.CreateReauestPost(url, cookie);

            // The body has to be written before CreateResponse, because a request's body can no
            // longer be written once its response has been asked for.
            webHelp.WritePostData(hwrequest, GetPostData);

            hwresponse = webHelp.CreateResponse(hwrequest);

            html = webHelp.ReadHtml(hwresponse);

            Close();
            return createData(html, "");
        }


    }
}

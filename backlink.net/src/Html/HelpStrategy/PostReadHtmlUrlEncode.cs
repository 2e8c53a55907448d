/*
 * A POST strategy following the same order as PostReadHtml, but the request comes from
 * CreateRequestPostOfUrlEncode. The stored body is written, the response is read as text, and that
 * text is returned with an empty cookie string.
 */
namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// Post方式，读取内容
    /// </summary>
    public class PostReadHtmlUrlEncode : BlsHtmlHelpStrategy
    {
        public PostReadHtmlUrlEncode(string postData)
        {
            GetPostData = postData;
        }


        public string GetPostData { get; set; }


        /// <summary>
        /// 返回网页源码
        /// </summary>
        /// <returns></returns>
        public override backlink.net.Interface.blsHtmlHelpData start(string url,string cookie = "")
        {
            string html = "";

            hwrequest = webHelp.CreateRequestPostOfUrlEncode(url, cookie);

            webHelp.WritePostData(hwrequest, GetPostData);

            hwresponse = webHelp.CreateResponse(hwrequest);

            html = webHelp.ReadHtml(hwresponse);

            Close();
            return createData(html,"");
        }

        /// <summary>
        /// Returns a new strategy on each call, so each body and its request and response fields
        /// stay apart.
        /// </summary>
        public static PostReadHtmlUrlEncode getInstance(string postData) {
            return new PostReadHtmlUrlEncode(postData);
        
        }
    }
}

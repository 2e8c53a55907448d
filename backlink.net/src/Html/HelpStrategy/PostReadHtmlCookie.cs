/*
 * Sends form data by POST with an optional cookie string and returns the response page together
 * with the cookies the server set.
 */
using System.Net;
using backlink.net.Interface;
namespace backlink.net.Html.HelpStrategy
{
    public class PostReadHtmlCookie : BlsHtmlHelpStrategy
    {
        public string GetPostData { get; set; }
        public PostReadHtmlCookie(string postData)
        {
            GetPostData = postData;
        }
        public override blsHtmlHelpData start(string url, string cookie = "")
        {
            hwrequest = webHelp.CreateReauestPost(url, cookie);
            // The request body is written before the response is requested.
            webHelp.WritePostData(hwrequest, GetPostData);
            hwresponse = webHelp.CreateResponse(hwrequest);
            // When there is no response, both the page and the cookie value come back empty.
            if (hwresponse != null)
            {
                // The raw Set-Cookie header is passed on as a single string, and it is null when
                // the server sent none. It is taken before ReadHtml and Close close the response.
                string setCookie = hwresponse.Headers[HttpResponseHeader.SetCookie];
                var data = createData(webHelp.ReadHtml(hwresponse), setCookie);
                Close();
                return data;
            }
            return createData("", "");
        }
    }
}

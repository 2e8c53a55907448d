/*
 * Posts form data and follows any redirects, then fetches the final address with a new GET using
 * the same cookie string and returns that page's HTML.
 */
using backlink.net.Interface;
namespace backlink.net.Html.HelpStrategy
{
    public class PostReadHtmlRedirect : BlsHtmlHelpStrategy
    {
        public string GetPostData { get; set; }
        public PostReadHtmlRedirect(string postData)
        {
            GetPostData = postData;
        }
        public override blsHtmlHelpData start(string url, string cookie = "")
        {
            hwrequest = webHelp.CreateReauestPostAllowAutoRedirect(url, cookie);
            webHelp.WritePostData(hwrequest, GetPostData);
            hwresponse = webHelp.CreateResponse(hwrequest);
            // ResponseUri is the address the last redirect led to, or the posted URL if there was
            // no redirect.
            string redirect = hwresponse.ResponseUri.AbsoluteUri;
            Close();
            hwrequest = webHelp.CreateReauestGet(redirect, cookie);
            hwresponse = webHelp.CreateResponse(hwrequest);
            // The page is read before Close is called, and the cookie part of the result is always
            // empty.
            var mydata = createData(webHelp.ReadHtml(hwresponse), "");
            Close();
            return mydata;
        }
    }
}

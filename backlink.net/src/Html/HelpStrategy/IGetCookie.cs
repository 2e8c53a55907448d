using System.Net;

namespace backlink.net.Html.HelpStrategy
{
    /// <summary>
    /// How a strategy reads the cookie string out of a response.
    /// </summary>
    public interface IGetCookie
    {
        string getCookie(HttpWebResponse hwr);
    }
}

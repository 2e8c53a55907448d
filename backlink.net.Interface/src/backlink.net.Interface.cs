/*
 * Declares the contracts for fetching web pages over HTTP while passing cookie strings, reading
 * mail from a POP3 server, and decoding mail bodies, plus a small holder that pairs a page with
 * its cookie. The HTTP methods take an optional cookie string, so a caller can pass a cookie from
 * one call into the next. The two methods that return blsHtmlHelpData give back the page and its
 * cookie together.
 */
using System.Collections.Generic;
namespace backlink.net.Interface
{
    public interface IHtmlHelp 
    {
        
        /// <summary>
        /// post提交，再次提交时带cookie，返回结果
        /// </summary>
        /// <param name="postData">application/x-www-form-urlencoded形式</param>
        string GetHtmlPost(string url, string postData,string cookie="");

        /// <summary>
        /// 以multipart/form-data的形式提交
        /// </summary>
        string GetHtmlPostOfMultipartData(string url, string postData,string Boundary, string cookie = "");

        string GetHtmlPostRedirect(string url, string postData, string cookie = "");


        string GetHtmlPostUrlEncode(string url, string postData, string cookie = "");

        /// <summary>
        /// GET方式获取网页源码
        /// </summary>
        string GetHtmlGet(string url, string cookie = "");


        /// <summary>
        /// Returns the page text and cookie as one blsHtmlHelpData instead of a single string.
        /// </summary>
        blsHtmlHelpData GetReadHtmlCookie(string url, string cookie = "");

        blsHtmlHelpData GetReadHtmlCookiePost(string url, string postData,string cookie = "");

        string GetHtmlGetRedirect(string url, string cookie = "");


        /// <summary>
        /// 自动处理cookie
        /// </summary>
        string GetCookiePost(string url, string postData, string cookie = "", bool isGetSetCookie = true);


        string GetCookieGet(string url, string cookie = "", bool isGetSetCookie = true);

        string GetCookieOfDefault(string url, string cookie = "");

    }

    public interface IPop3
    {
        
        void Connect(string mailServer, string user, string pwd);

        void Disconnect();

        string getMailBody {get;set;}

        int GetMailCount();


        /// <summary>
        /// Read-only here; the interface gives callers no way to replace the list.
        /// </summary>
        List<string> getMessage
        {
            get;
        }


        /// <summary>
        /// The message number is passed as a string, not an int.
        /// </summary>
        string Retrieve(string iMailNum, string mailName, bool ifDelBackup = false);
    }

    public interface IPop
    {
        string[] getMails(string Server, string user, string pwd);
    }

    public class blsHtmlHelpData
    {
        public string page { get; set; }
        public string cookie { get; set; }


        /// <summary>
        /// Copies both arguments into a new instance as given, with no null or empty checks.
        /// </summary>
        public static blsHtmlHelpData getInstance(string page, string cookie)
        {
            blsHtmlHelpData blsHtmlHelpData = new blsHtmlHelpData();
            blsHtmlHelpData.page = page;
            blsHtmlHelpData.cookie = cookie;
            return blsHtmlHelpData;
        }
        
    
    
    }




}

namespace backlink.net.Interface
{
    /// <summary>
    /// Decodes a mail body of one Content-Transfer-Encoding, reading its bytes in a code page.
    /// </summary>
    public interface ImailDecode
    {
        /// <summary>
        /// Reads the bytes in the gb18030 code page unless the caller names another one.
        /// </summary>
        string decode(string mailbody, string codepage = "gb18030");

        string encode(string mailbody);
    }
}

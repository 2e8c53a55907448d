/*
 * Decodes a base64 mail body into text using a code page, gb18030 unless another is named; encode
 * returns its input unchanged.
 */
using System;
using System.Text;
using backlink.net.Interface;
using backlink.Utility;
namespace backlink.net.Email
{
    public class Decodebase64:ImailDecode
    {
        public string decode(string mailbody,string codepage= "gb18030")
        {
            string result = "";
            // Invalid base64 or an unknown code page is logged, and the empty string is returned
            // instead of an exception.
            try
            {
                byte[] b = Convert.FromBase64String(mailbody);
                result = Encoding.GetEncoding(codepage).GetString(b);
            }
            catch (Exception ex)
            {
                WriteLog.CreateLog(ex);
            }
            return result;
        }
        public string encode(string mailbody)
        {
            return mailbody;
        }
    }
}

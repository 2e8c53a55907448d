/*
 * Static helpers that percent-encode a string and cut a URL back to its parent path.
 */
using System;
using System.Collections.Generic;
using backlink.config;

namespace backlink.net
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 对Url编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UrlEncode(string str)
        {
            // Percent-encodes each character outside the unreserved set, so "a b/c" becomes
            // "a%20b%2Fc".
            return Uri.EscapeDataString(str);
        }


        public static string UrlGetUpLevel(string url)
        {
            string s = "";

            if (!string.IsNullOrEmpty(url) && url.Contains("/"))
            {
                s = url.Remove(url.LastIndexOf('/'));//获取字符在此实例中的最后一个匹配项的从零开始的索引。
            }

            return s;
        }


    }
}

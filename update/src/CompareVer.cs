/*
 * Decides whether the local executable matches a version string fetched from a remote address.
 * compare reads the product version of the local file and the text returned by the HTML helper,
 * and reports a match unless both are non-empty and differ. getInstance builds a fresh object on
 * each access.
 */
using System;
using backlink.net.Html;
using System.Diagnostics;

namespace update
{
    /// <summary>
    /// 比较文件版本
    /// </summary>
    public class CompareVer
    {
        string url;
        string filePath;

        public static CompareVer getInstance
        {
            get
            {
                return new CompareVer();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CompareVer()
        {
            url = "vu.example";

            filePath = "xstj.exe";

        }

        /// <summary>
        /// 比较版本信息
        /// </summary>
        /// <returns></returns>
        public bool compare()
        {
            bool flag = true; //当前版本是否为最新

            string s1 = string.Empty;
            string s2 = string.Empty;

            BlsHtmlHelp bls = backlink.net.Html.BlsHtmlHelp.getInstance;
            
            //获得本地文件的版本
            s2 = FileVersionInfo.GetVersionInfo(filePath).ProductVersion;

            s1 = bls.GetHtmlGet(url, "");

            // An empty reply or an empty local version leaves flag true, so the caller treats the
            // program as current and skips the update; otherwise "1.0" and "1.0.0" count as
            // different.
            if (!string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2))
            {
                flag = s1.Equals(s2);
            }
          
            return flag; //返回版本是否一致
        }
    }
}

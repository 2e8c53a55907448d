using backlink.net.Interface;

namespace backlink.net.Package
{
    /// <summary>
    /// 起到原矿代表的验证数据包作用
    /// </summary>
    public class ValidatePackage : IPackage
    {
        /// <summary>
        /// 验证用的网址
        /// </summary>
        public string getUrl { get; set; }

        /// <summary>
        /// 网页正文或者网页源码
        /// </summary>
        public string pageBody { get; set; }
    }
}

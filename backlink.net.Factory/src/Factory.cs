/*
 * Creates HTML, POP3 and mail-sending POP3 objects at run time by loading backlink.net.dll from
 * the application folder and instantiating a class by name.
 */
using System;
using backlink.net.Interface;
using System.Reflection;

namespace backlink.net.Factory
{
    /// <summary>
    ///  工厂类
    /// </summary>
    public static class Factory
    {
        private static string currentPath(string dllFileName)
        {
            // Joins the base directory and file name by plain concatenation, adding no separator.
            return AppDomain.CurrentDomain.SetupInformation.ApplicationBase + dllFileName;
        }
        /// <summary>
        /// 创建HTML识别
        /// </summary>
        public static IHtmlHelp CreateHtmlHelp()
        {
            // CreateInstance yields null if the named type is absent, so null may be returned; a
            // type not implementing the interface throws InvalidCastException.
            return (IHtmlHelp)Assembly.LoadFrom(currentPath("backlink.net.dll")).CreateInstance("backlink.net.Html.BlsHtmlHelp");
        }

        /// <summary>
        /// 创建POP.DLL
        /// </summary>
        public static IPop3 CreatePop3()
        {
            return (IPop3)Assembly.LoadFrom(currentPath("backlink.net.dll")).CreateInstance("backlink.net.Pop3");
        }
        /// <summary>
        /// 创建可发送EMAIL的POP3类
        /// </summary>
        public static IPop CreateSmtPop()
        {
            // Same dll and pattern as above; only the type name and interface differ.
            return (IPop)Assembly.LoadFrom(currentPath("backlink.net.dll")).CreateInstance("backlink.net.SmtPop3");
        }
    }

}

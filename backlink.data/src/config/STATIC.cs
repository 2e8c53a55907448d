/*
 * Fixed settings: the XML file names of the saved lists, which SaveAction places in the program's
 * folder, and a link time-out.
 */
namespace backlink.config
{
    public static class STATIC
    {
        public const string KEYCHAR_GROUP_FILENAME = "keychargroup.xml";
        public const string WORDPRESS_USER_FILENAME = "wordpressuser.xml";
    }

    public static class SYS
    {
        /// <summary>
        /// The link time-out, in seconds.
        /// </summary>
        public static int getLinktimeout
        {
            get { return 30; }
        }
    }
}

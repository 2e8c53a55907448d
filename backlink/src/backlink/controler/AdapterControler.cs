namespace backlink.controler
{
    public static class AdapterControler
    {
        /// <summary>
        /// The first count places where keyChar stands in content become links to url; an empty
        /// keyChar leaves content as it is.
        /// </summary>
        public static string InsertKeyChar(string content, string keyChar, string url, int count)
        {
            if (string.IsNullOrEmpty(keyChar))
            {
                return content;
            }
            string link = string.Format("<a href=\"{0}\">{1}</a>", url, keyChar);
            int at = content.IndexOf(keyChar);
            for (int i = 0; i < count && at >= 0; i++)
            {
                content = content.Substring(0, at) + link + content.Substring(at + keyChar.Length);
                at = content.IndexOf(keyChar, at + link.Length);
            }
            return content;
        }
    }
}

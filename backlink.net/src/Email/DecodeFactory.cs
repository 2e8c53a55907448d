using backlink.net.Interface;

namespace backlink.net.Email
{
    /// <summary>
    /// Picks the decoder for a mail body's Content-Transfer-Encoding.
    /// </summary>
    public class DecodeFactory
    {
        public static DecodeFactory create()
        {
            return new DecodeFactory();
        }

        /// <summary>
        /// base64 and quoted-printable bodies are decoded, in any letter case; others come back as they are.
        /// </summary>
        public string getMailBody(string encoding, string body)
        {
            ImailDecode decoder = null;
            switch ((encoding ?? "").Trim().ToLowerInvariant())
            {
                case "base64": decoder = new Decodebase64(); break;
                case "quoted-printable": decoder = new DecodeQuotedPrintable(); break;
            }
            return decoder == null ? body : decoder.decode(body);
        }
    }
}

/*
 * POP3 command lines as format strings: USER, PASS, RETR and DELE take their one argument through
 * {0}, while STAT and QUIT take none.
 */
namespace backlink.net
{
    public class Pop3Command
    {
        public static string getUser
        {
            get { return "USER {0}"; }

        }

        public static string getPass
        {
            get { return "PASS {0}"; }

        }

        public static string getStat
        {
            get { return "STAT"; }

        }

        public static string getQuit
        {
            get { return "QUIT"; }

        }

        public static string getRetr
        {
            get { return "RETR {0}"; }

        }

        public static string getDele
        {
            get { return "DELE {0}"; }

        }


    }
}

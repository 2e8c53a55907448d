/*
 * Hands out the adapter configuration, which is built once and then kept in a static field, and
 * the HTML helper, which is created anew by reflection from the backlink.net assembly on every
 * call.
 */
using backlink.config;
using System.Reflection;
using backlink.net.Interface;

namespace backlink.Factory
{
    public static class Factory
    {
        private static IAdapterConfig adaConfig = null;
        public static IAdapterConfig CreateAdapterConfig()
        {
            if (adaConfig == null)
            {
                adaConfig = new AdapterConfig();
            }
            
            return adaConfig;
        }

        public static IHtmlHelp CreateHtmlHelp()
        {
            Assembly assm = Assembly.Load("backlink.net");
            // A type not implementing IHtmlHelp throws on the cast.
            object obj = assm.CreateInstance("backlink.net.Html.BlsHtmlHelp");

            // If the type name is not found, CreateInstance returns null, and so this method
            // returns null.
            return (IHtmlHelp)obj;
        }
        
    }
}

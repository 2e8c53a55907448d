/*
 * Base for request strategies that share one BlsWebHelp from the constructor. Each subclass
 * implements start: it stores its request and response in the protected fields, wraps a page and
 * cookie string with createData, then calls Close.
 */
using System.Net;
namespace backlink.net.Html.HelpStrategy
{
	public abstract class BlsHtmlHelpStrategy
	{
		protected HttpWebRequest hwrequest;
		protected HttpWebResponse hwresponse;
		protected BlsWebHelp webHelp;

		protected BlsHtmlHelpStrategy()
		{
			this.webHelp = BlsWebHelp.getInstance();
		}

		public abstract backlink.net.Interface.blsHtmlHelpData start(string url, string cookie = "");

		protected backlink.net.Interface.blsHtmlHelpData createData(string page, string cookie)
		{
			return backlink.net.Interface.blsHtmlHelpData.getInstance(page, cookie);
		}

		protected void Close()
		{
			if (this.hwresponse != null)
			{
				this.hwresponse.Close();
			}
			if (this.hwrequest != null)
			{
				this.hwrequest.Abort();
			}
		}
	}
}

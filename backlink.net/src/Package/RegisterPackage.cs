/*
 * Package holding a URL and a page body as plain get/set properties with no checks; either stays
 * null until set.
 */
namespace backlink.net.Package
{
	public class RegisterPackage : IPackage
	{
		private string url;

		private string body;

		public string getUrl
		{
			get
			{
				return this.url;
			}
			set
			{
				this.url = value;
			}
		}

		public string pageBody
		{
			get
			{
				return this.body;
			}
			set
			{
				this.body = value;
			}
		}
	}
}

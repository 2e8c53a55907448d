/*
 * Strategy that posts form data and returns only the cookies the server sets, paired with an empty
 * page.
 */
namespace backlink.net.Html.HelpStrategy
{
	public class PostReadCookie : BlsHtmlHelpStrategy
	{
		private IGetCookie getCookieStyle;

		private string postData;

		public PostReadCookie(string postData, IGetCookie _getCookieStyle)
		{
			// The strategy passed as the parameter is the one kept, since it is assigned after
			// this line.
			this.getCookieStyle = GetSetCookie.getInstance;
			this.GetPostData = postData;
			this.getCookieStyle = _getCookieStyle;
		}

		public string GetPostData
		{
			get
			{
				return this.postData;
			}
			set
			{
				this.postData = value;
			}
		}

		public override backlink.net.Interface.blsHtmlHelpData start(string url, string cookie = "")
		{
			backlink.net.Interface.blsHtmlHelpData data = null;
			this.hwrequest = this.webHelp.CreateReauestPost(url, cookie);
			this.webHelp.WritePostData(this.hwrequest, this.GetPostData);
			// The method is set from the string table after the body has been written.
			this.hwrequest.Method = StringTable.Get(1008);
			this.hwresponse = this.webHelp.CreateResponse(this.hwrequest);
			// The cookie is read through the chosen strategy before Close, and the page is left
			// empty.
			data = base.createData("", this.getCookieStyle.getCookie(this.hwresponse));
			this.Close();
			return data;
		}
	}
}

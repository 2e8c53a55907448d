/*
 * Carries a request between BeginGetResponse and its callback. HpResponse uses only request and
 * response, while the 1024-byte buffer, the builder and the stream start empty.
 */
using System.IO;
using System.Text;
using System.Net;
namespace backlink.net.Html
{
	public class RequestState
	{
		public StringBuilder requestData;

		public byte[] bufferRead;

		public HttpWebRequest request;

		public HttpWebResponse response;

		public Stream responseStream;

		public RequestState()
		{
			this.bufferRead = new byte[1024];
			this.requestData = new StringBuilder("");
			this.request = null;
			this.responseStream = null;
		}
	}
}

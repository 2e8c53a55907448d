/*
 * Turns the asynchronous BeginGetResponse into a blocking call. Create starts the request, waits
 * up to 15 minutes on an event that the callback sets, and returns whatever response the callback
 * stored.
 */
using System;
using System.Net;
using System.Threading;
namespace backlink.net.Html.WebFactory
{
	public class HpResponse
	{
		/// <summary>
		/// Starts unset and is never reset, so one instance serves a single Create; getInstance
		/// returns a fresh instance each time.
		/// </summary>
		private ManualResetEvent responseDone;

		public HpResponse()
		{
			this.responseDone = new ManualResetEvent(false);
		}

		public HttpWebResponse Create(HttpWebRequest webRequest)
		{
			HttpWebResponse result = null;
			if (webRequest != null)
			{
				try
				{
					RequestState state = new RequestState();
					state.request = webRequest;
					state.response = null;
					webRequest.BeginGetResponse(new AsyncCallback(this.ResponseCallback), state);
					// If the wait times out, state.response is still null and null is returned.
					// Errors inside the callback are logged and also leave it null.
					this.responseDone.WaitOne(TimeSpan.FromMinutes(15.0));
					result = state.response;
				}
				catch (ProtocolViolationException pe)
				{
					backlink.Utility.WriteLog.CreateLog(pe);
				}
				catch (Exception ex)
				{
					backlink.Utility.WriteLog.CreateLog(ex);
				}
			}
			return result;
		}

		private void ResponseCallback(IAsyncResult result)
		{
			try
			{
				RequestState state = (RequestState)result.AsyncState;
				WebRequest _request = state.request;
				if (result.IsCompleted)
				{
					state.response = _request.EndGetResponse(result) as HttpWebResponse;
				}
			}
			catch (Exception ex)
			{
				backlink.Utility.WriteLog.CreateLog(ex);
			}
			this.responseDone.Set();
		}

		public static HpResponse getInstance
		{
			get
			{
				return new HpResponse();
			}
		}
	}
}

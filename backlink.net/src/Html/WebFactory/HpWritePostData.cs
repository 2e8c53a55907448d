/*
 * Writes a POST body into an HttpWebRequest. The text is turned into ASCII bytes, the content
 * length is set, and the request stream is asked for with BeginGetRequestStream. Write then blocks
 * on a ManualResetEvent until the callback stores the stream in RequestState and signals, or until
 * 15 minutes pass, and then writes the bytes and closes the stream. The return value is the count
 * of bytes written, or 0 when no stream arrived or anything threw.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using backlink.Utility;


namespace backlink.net.Html.WebFactory
{
    public class HpWritePostData
    {
        /// <summary>
        /// Set by the callback and not reset here, while getInstance hands out a fresh object for
        /// each use.
        /// </summary>
        private ManualResetEvent requestStreamDone;

        public HpWritePostData() {
            requestStreamDone = new ManualResetEvent(false);
        }

        public int Write(HttpWebRequest request, string data) {
            int len = 0;

            try
            {
                ASCIIEncoding an = new ASCIIEncoding();
                // The default ASCIIEncoding turns each character above 127 into '?', so the byte
                // count equals the character count.
                byte[] buffer = an.GetBytes(data);
                len = buffer.Length;
                // ContentLength is set before the request stream is asked for.
                request.ContentLength = len;

                RequestState reqState = new RequestState();
                reqState.request = request;

                request.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), reqState);
                //等JOb做完，只等15分钟，15分钟后不管做没做完。
                requestStreamDone.WaitOne(TimeSpan.FromMinutes(15));

                if (reqState.responseStream != null)
                {
                    try
                    {
                        reqState.responseStream.Write(buffer, 0, len);
                    }
                    finally
                    {
                        reqState.responseStream.Close();
                    }
                }
                else
                {
                    // No request stream came, so no byte of the body was written.
                    len = 0;
                }

            }
            catch (Exception e)
            {
                WriteLog.CreateLog(e);
                len = 0;
            }
            return len;
        }


        private void GetRequestStreamCallback(IAsyncResult asyncResult)
        {
            try
            {
                RequestState myRequestState = (RequestState)asyncResult.AsyncState;
                WebRequest myWebRequest = myRequestState.request;

                if (asyncResult.IsCompleted)
                {
                    myRequestState.responseStream = myWebRequest.EndGetRequestStream(asyncResult);
                }
            }
            catch (Exception e)
            {
                WriteLog.CreateLog(e);
            }
            // This runs even when EndGetRequestStream throws, so Write stops waiting at once and
            // finds responseStream null.
            requestStreamDone.Set();
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static HpWritePostData getInstance { get { return new HpWritePostData(); } }
    }
}

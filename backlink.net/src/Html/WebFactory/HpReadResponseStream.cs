/*
 * Reads a whole response body as UTF-8 text and closes the response; getInstance returns a new
 * reader on every access.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
namespace backlink.net.Html.WebFactory
{
	public class HpReadResponseStream
	{
		public string Read(HttpWebResponse hwResponse)
		{
			string str = string.Empty;
			// A null response or any read error yields an empty string, and the error is written
			// to the log.
			if (hwResponse != null)
			{
				try
				{
					Stream ps = hwResponse.GetResponseStream();
					StreamReader sr = new StreamReader(ps, Encoding.UTF8);
					str = sr.ReadToEnd();
					ps.Close();
					hwResponse.Close();
					sr.Close();
				}
				catch (Exception ex)
				{
					backlink.Utility.WriteLog.CreateLog(ex);
				}
				finally
				{
					// Also after a failed read, which leaves the stream and reader open.
					hwResponse.Close();
				}
			}
			return str;
		}

		public static HpReadResponseStream getInstance
		{
			get
			{
				return new HpReadResponseStream();
			}
		}
	}
}

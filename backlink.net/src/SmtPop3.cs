/*
 * Fetches every message from a POP3 mailbox on port 110. It decodes each non-empty body according
 * to its Content-Transfer-Encoding and returns the decoded bodies in mailbox order.
 */
using System.Collections.Generic;
using backlink.net.Interface;
using backlink.net.Email;
namespace backlink.net
{
	public class SmtPop3 : IPop
	{
		public string[] getMails(string Server, string user, string pwd)
		{
			List<string> mailBodys = new List<string>();
			SmtPop.POP3Client pop = new SmtPop.POP3Client();
			pop.Open(Server, 110, user, pwd);
			SmtPop.POPMessageId[] messageIds = pop.GetMailList();
			if (messageIds != null)
			{
				SmtPop.POPMessageId[] array = messageIds;
				foreach (SmtPop.POPMessageId m in array)
				{
					SmtPop.POPReader rd = pop.GetMailReader(m);
					SmtPop.MimeMessage mimeMessage = new SmtPop.MimeMessage();
					mimeMessage.Read(rd);
					if (!string.IsNullOrEmpty(mimeMessage.Body))
					{
						string body = backlink.net.Email.DecodeFactory.create().getMailBody(mimeMessage.ContentTransferEncoding, mimeMessage.Body);
						mailBodys.Add(body);
					}
					// Every message is marked for deletion, including those with an empty body.
					// Under POP3 the deletions take effect only when Quit ends the session, so an
					// exception escaping before Quit leaves the mailbox unchanged.
					pop.Dele(m.Id);
				}
			}
			pop.Quit();
			return mailBodys.ToArray();
		}
	}
}

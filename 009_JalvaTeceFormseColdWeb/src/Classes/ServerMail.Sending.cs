/*
 * Sends an email with file attachments through one of three transports, chosen from the configured
 * account: Microsoft Graph, Gmail OAuth with a MimeKit message, or plain SMTP with
 * System.Net.Mail. EmailAccount must be set before SendColdEmail is called. The static constructor
 * resolves the shared email service and fixes the TLS version once for the process. Each path runs
 * B2BHelper's dynamic-data replacement on the subject and body before sending. Recipients arrive
 * as one semicolon-separated string, and each path splits or converts it in its own way.
 */
using Microsoft.Graph;
using MimeKit;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Runtime.CompilerServices;

namespace JalvaTec.eForms.eColdWeb.Classes
{
	public class ServerMail					/// <summary>Effectively used to configure and send email from the Cold interface.</summary>
	{
		JalvaTec.Services.Business.Email.EmailAccountVO _emailAccount;
		/// <summary>
		/// Static and shared by every instance; the static constructor assigns it once, and
		/// GetDefaultEmailAccount depends on it.
		/// </summary>
		static JalvaTec.Services.Business.Email.IEmailService _emailService;
		/// <summary>
		/// Replaced with a new client on every Graph send; it holds nothing between calls.
		/// </summary>
		Microsoft.Graph.GraphServiceClient _graphClient;


		public JalvaTec.Services.Business.Email.EmailAccountVO EmailAccount
		{
			get
			{
				return _emailAccount;
			}
			set
			{
				_emailAccount = value;
			}
		}

		/// <summary>
		/// Returns an empty EmailAccountVO when ColdConfig is null; otherwise it returns whatever
		/// the email service finds for the configured account id.
		/// </summary>
		public static JalvaTec.Services.Business.Email.EmailAccountVO GetDefaultEmailAccount()
		{
			JalvaTec.Services.Business.Email.EmailAccountVO result = new JalvaTec.Services.Business.Email.EmailAccountVO();
			if ((JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig != null))
			{
				result = _emailService.FindEmailAccountById(JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.EmailAccountId);
			}
			return result;
		}

		static ServerMail()
		{
			_emailService = (JalvaTec.Services.Business.Email.IEmailService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(global::JalvaTec.Services.Business.ServiceConst.Email);
			// Sets the process-wide ServicePointManager protocol to TLS 1.2 only, which affects
			// every connection in the AppDomain and not just this class.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
		}

		public void SendColdEmail(string mailto, string subject, string messageText, string[] attachmentFileNames)
		{
			if ((_emailAccount == null)) throw new Exception("Não há configuração de conta para envio de e-mails pelo e-ColdWeb.");
			// IsGraphApiClient is checked before Server.Protocol, so a Graph account takes this
			// path whatever protocol its server declares.
			if (this._emailAccount.IsGraphApiClient)
			{
				this.GetGraphApiClient(EmailAccount);
				var message = new Microsoft.Graph.Message()
				{
					Subject = subject,
					Body = GetGraphBody(messageText),
					ToRecipients = GetGraphRecipients(mailto)
				};

				// GetGraphAttachments also runs the Graph dynamic-data replacement on the message,
				// so Subject and Body must already be set at this point.
				message.Attachments = (IMessageAttachmentsCollectionPage)GetGraphAttachments(attachmentFileNames, message);

				// Wait blocks until the post completes, and a failure surfaces wrapped in an
				// AggregateException. Null is passed for the save-to-sent-items option.
				_graphClient.Users[EmailAccount.Email].SendMail(message, null).Request().PostResponseAsync().Wait();
			}
			else if (_emailAccount.Server.Protocol == Protocol.GmailOAuth)
			{
				GmailAccount gmailAccount = new GmailAccount
				{
					Email = EmailAccount.Email,
					Credentials = EmailAccount.GmailCredentials,
					Token = EmailAccount.GmailToken,
				};

				TorrelioGmailService torrelioGmailService = new TorrelioGmailService(gmailAccount);

				// The Gmail body is always sent as HTML, so the replacement sees it as HTML.
				using (MailMessage dynamicDataMessage = new MailMessage())
				{
					dynamicDataMessage.Subject = subject;
					dynamicDataMessage.Body = messageText;
					dynamicDataMessage.IsBodyHtml = true;
					// A temporary MailMessage lets the same helper used by the SMTP path rewrite
					// the text. Only the subject and body are read back afterwards.
					B2BHelper.ReplaceDynamicData(dynamicDataMessage, attachmentFileNames);
					subject = dynamicDataMessage.Subject;
					messageText = dynamicDataMessage.Body;
				}

				MessageGmailContext messageGmailContext = new MessageGmailContext
				{
					SenderDisplayName = EmailAccount.DisplayName,
					SenderEmail = EmailAccount.Email,
					RecipientsEmails = mailto,
					Subject = subject,
					Body = messageText,
					AttachmentFileNames = attachmentFileNames,
				};

				MimeKit.MimeMessage message = CreateMessageGmail(messageGmailContext);

				torrelioGmailService.SendEmail(message);

			}
			else
			{
				MailAddress mailFrom = new MailAddress(_emailAccount.Email, _emailAccount.DisplayName);

				MailMessage mailMessage = new MailMessage();
				mailMessage.From = mailFrom;
				// MailAddressCollection.Add accepts a comma-separated list, so "a@x;b@y" becomes
				// "a@x,b@y" and adds two recipients.
				mailMessage.To.Add(mailto.Replace(";", ","));
				mailMessage.Subject = subject;
				mailMessage.Body = messageText;
				if ((!string.IsNullOrWhiteSpace(mailMessage.Body)))
				{
					// Both tags must appear, in any case: "<HTML><body>x</body></HTML>" is sent as
					// HTML, while "<p>hi</p>" stays plain text.
					if (mailMessage.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1 && mailMessage.Body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
					{
						mailMessage.IsBodyHtml = true;
					}
				}

				// Runs after IsBodyHtml is decided, so the helper sees the final body format.
				B2BHelper.ReplaceDynamicData(mailMessage, attachmentFileNames);

				// attachmentFileNames must not be null; each Attachment opens its file here.
				foreach (string attachmentName in attachmentFileNames)
					mailMessage.Attachments.Add(new System.Net.Mail.Attachment(attachmentName));

				using (var smtpClient = new SmtpClient(_emailAccount.Server.Address, _emailAccount.Server.Port))
				{
					// SSL is only ever switched on; otherwise the SmtpClient default is left in
					// place.
					if ((_emailAccount.Server.EnableSsl))
						smtpClient.EnableSsl = true;

					smtpClient.Credentials = new NetworkCredential(_emailAccount.User, _emailAccount.Password, _emailAccount.Domain);
					smtpClient.Send(mailMessage);
					
					// Disposing the attachments releases the file streams opened when they were
					// added.
					foreach (var attachment in mailMessage.Attachments)
					{
						attachment.Dispose();
					}
				}
			}
		}
		private IEnumerable<Recipient> GetGraphRecipients(string mailto)
		{
			List<Recipient> recipients = new List<Recipient>();
			// No trimming is applied, so a trailing ";" yields a recipient with an empty address.
			var address = mailto.Split(';');

			address.ToList().ForEach(mail => recipients.Add(GetGraphApiRecipientWithAddress(mail)));

			return recipients;
		}
		private Recipient GetGraphApiRecipientWithAddress(string email)
		{
			return new Recipient() { EmailAddress = new EmailAddress { Address = email } };
		}
		private MessageAttachmentsCollectionPage GetGraphAttachments(string[] attachmentFileNames, Message graphMessage)
		{
			B2BHelper.ReplaceDynamicDataForGraphApi(graphMessage, attachmentFileNames);

			var attachments = new MessageAttachmentsCollectionPage();
			attachmentFileNames.ToList()
				.ForEach(attachment => attachments.Add(GetGraphAttachmentItem(attachment)));

			return attachments;
		}
		private FileAttachment GetGraphAttachmentItem(string fileName)
		{
			FileAttachment file = new FileAttachment();

			file.Name = Path.GetFileName(fileName);
			// Reads the whole file into memory, which Graph sends inline as ContentBytes.
			file.ContentBytes = uIO.FileToByteArray(fileName);

			return file;
		}
		private ItemBody GetGraphBody(string body)
		{
			return new ItemBody() { Content = body, ContentType = GetGraphBodyContentType(body) };
		}
		/// <summary>
		/// Uses the same both-tags test as the SMTP path. An empty or whitespace body is sent as
		/// Text.
		/// </summary>
		private BodyType? GetGraphBodyContentType(string body)
		{
			if ((!string.IsNullOrWhiteSpace(body)))
			{
				if (body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1 && body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
				{
					return BodyType.Html;
				}
			}
			return BodyType.Text;
		}
		private void GetGraphApiClient(EmailAccountVO account)
		{
			var credential = new Azure.Identity.ClientSecretCredential(account.TenantID, account.ClientID, account.ClientSecret);
			this._graphClient = new GraphServiceClient(credential);
		}

		private MimeKit.MimeMessage CreateMessageGmail(MessageGmailContext messageGmailContext)
		{
			var message = new MimeMessage();
			var builder = new BodyBuilder();

			message.From.Add(new MailboxAddress(messageGmailContext.SenderDisplayName, messageGmailContext.SenderEmail));
			AddRecipientsGmail(message, messageGmailContext.RecipientsEmails);
			message.Subject = messageGmailContext.Subject;

			// The Gmail body is always set as HTML, whatever its content.
			builder.HtmlBody = messageGmailContext.Body;

			foreach (var attachment in messageGmailContext.AttachmentFileNames)
			{
				var fileName = Path.GetFileName(attachment);
				var attachmentBytes = uIO.FileToByteArray(attachment);
				// MimeKit picks the attachment's content type from the file name.
				builder.Attachments.Add(fileName, attachmentBytes);
			}

			message.Body = builder.ToMessageBody();

			return message;
		}

		private void AddRecipientsGmail(MimeMessage message, string emails)
		{
			var mailboxAddresses = new List<MailboxAddress>();
			var filteredEmails = emails.Split(new[] { ';' });

			foreach (var filteredEmail in filteredEmails)
			{
				// An empty display name is used for each address.
				mailboxAddresses.Add(new MailboxAddress("", filteredEmail));
			}

			message.To.AddRange(mailboxAddresses);
		}
	}
}

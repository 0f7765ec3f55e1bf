/*
 * Carries the sender, recipients, subject, body and attachment file names of one message as
 * settable properties, with no behavior.
 */
namespace JalvaTec.eForms.eColdWeb.Classes
{
    public class MessageGmailContext
    {
        public string SenderDisplayName { get; set; }
        public string SenderEmail { get; set; }
        public string RecipientsEmails { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string[] AttachmentFileNames { get; set; }
    }
}

// Stand-in for EAGetMail's Mail, MailInfo, MailAddress, Attachment and HeaderItem: a received message and its parts, read from a MimeKit message.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MimeKit;

namespace EAGetMail
{
    public class MailInfo
    {
        public int Index { get; internal set; }
        public string UIDL { get; internal set; }
        public int Size { get; internal set; }
        // The IMAP UID of the message (unused on POP3).
        internal MailKit.UniqueId ImapUid { get; set; }
    }

    public class MailAddress
    {
        public MailAddress(string name, string address) { Name = name ?? string.Empty; Address = address ?? string.Empty; }
        public string Name { get; }
        public string Address { get; }
    }

    public class HeaderItem
    {
        public HeaderItem(string key, string value) { HeaderKey = key; DecodedValue = value; }
        public string HeaderKey { get; }
        public string DecodedValue { get; }
    }

    public class Attachment
    {
        public string Name { get; internal set; }
        public byte[] Content { get; internal set; }
        public byte[] EncodedContent { get; internal set; }
        public ArrayList Headers { get; } = new ArrayList();
    }

    public class Mail
    {
        internal Mail(MimeMessage message, byte[] raw)
        {
            Content = raw;
            var from = message.From.Mailboxes.FirstOrDefault();
            From = new MailAddress(from?.Name, from?.Address);
            Subject = message.Subject;
            SentDate = message.Date.LocalDateTime;
            ReceivedDate = message.Date.LocalDateTime;
            var received = message.Headers[HeaderId.Received];
            if (received != null && received.LastIndexOf(';') >= 0 && MimeKit.Utils.DateUtils.TryParse(received.Substring(received.LastIndexOf(';') + 1), out var when))
                ReceivedDate = when.LocalDateTime;
            Attachments = message.Attachments.OfType<MimePart>().Select(ToAttachment).ToArray();
        }

        public byte[] Content { get; }
        public MailAddress From { get; }
        public string Subject { get; }
        public DateTime SentDate { get; }
        public DateTime ReceivedDate { get; }
        public Attachment[] Attachments { get; }

        private static Attachment ToAttachment(MimePart part)
        {
            var att = new Attachment { Name = part.FileName ?? string.Empty };
            using (var decoded = new MemoryStream())
            using (var encoded = new MemoryStream())
            {
                part.Content?.DecodeTo(decoded);
                part.Content?.WriteTo(encoded);
                att.Content = decoded.ToArray();
                att.EncodedContent = encoded.ToArray();
            }
            foreach (var h in part.Headers)
                att.Headers.Add(new HeaderItem(h.Field, h.Value));
            return att;
        }
    }
}

/*
 * Plain data shapes that ReadEmails fills for each message: header values kept as raw strings, and
 * each attachment's file name with its decoded bytes.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.GoogleMail
{
    public class GmailMessagelnfo
    {
        public string EmailId { get; set; }
        public string Sender { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string EmailDate { get; set; }
        public List<Attachment> Attachments { get; set; }
    }

    public class Attachment
    {
        public string Filename { get; set; }
        public byte[] Data { get; set; }
    }
}

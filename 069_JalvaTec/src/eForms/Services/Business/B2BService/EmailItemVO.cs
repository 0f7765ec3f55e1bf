/*
 * Holds one queued SMTP alert: its client, message and certificate name, plus the timestamps that
 * control retries and expiry.
 */
using System;
using System.Net.Mail;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    public class EmailItemVO
    {
        public string CertName;

        public SmtpClient Client;
        public MailMessage Message;
        public DateTime StartDate = DateTime.Now;
        public DateTime LastSendTry = DateTime.MinValue;
    }
}

/*
 * Holds the settings for one email server: address, port, SSL flag, accounts, two default subject
 * and body templates, protocol, authentication and sending options.
 */
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Email
{
    public class EmailServerVO
    {
        /// <summary>
        /// The defaults are port 25, SSL off, and protocol and authentication set to None. Accounts
        /// and ConfigXml are created here so callers can use them without null checks, but both
        /// BodySubjectVO templates start as null.
        /// </summary>
        public EmailServerVO()
        {
            Authentication = Authentication.None;
            Protocol = Protocol.None;
            Accounts = new List<EmailAccountVO>();
            this.EnableSsl = false;
            this.Port = 25;
            this.ConfigXml = new EmailServerConfigXml();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public int Port { get; set; }

        public bool EnableSsl { get; set; }

        public List<EmailAccountVO> Accounts { get; set; }

        public BodySubjectVO DefaultColdEmailBodySubject { get; set; }

        public BodySubjectVO DefaultB2BEmailBodySubject { get; set; }

        public Protocol Protocol { get; set; }

        public Authentication Authentication { get; set; }

        public EmailServerConfigXml ConfigXml { get; set; }
    }

    public class EmailServerConfigXml
    {
        /// <summary>
        /// The defaults are an interval of 0 and 10 threads. Both are short, so neither can hold a
        /// value above 32767.
        /// </summary>
        public EmailServerConfigXml()
        {
            this.IntervalBetweenEmailSend = 0;
            this.NumberOfThreads = 10;
        }

        public short IntervalBetweenEmailSend { get; set; }
        public short NumberOfThreads { get; set; }
    }
}

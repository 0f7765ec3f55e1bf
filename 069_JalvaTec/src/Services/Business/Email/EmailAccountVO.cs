/*
 * Holds one e-mail account's server, login, sender identity, default body/subject, Graph API
 * client keys and Gmail OAuth data, and the constructor creates ConfigXml so it is not null on a
 * new instance.
 */
using System;

namespace JalvaTec.Services.Business.Email
{
    public class EmailAccountVO : ICloneable
    {
        public int Id { get; set; }

        public EmailServerVO Server { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public string Domain { get; set; }

        public EmailAccountConfigXml ConfigXml { get; set; }

        public BodySubjectVO BodySubject { get; set; }

        public string TenantID { get; set; }

        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        /// <summary>
        /// True when ClientID has 36 characters, the length of a hyphenated GUID string. A null
        /// ClientID yields null, which does not equal 36, so the result is false.
        /// </summary>
        public bool IsGraphApiClient => ClientID?.Length == 36;

        public bool GmailOAuthValid { get; set; }

        public string GmailCredentials { get; set; }

        public string GmailToken { get; set; }

        public EmailAccountVO()
        {
            ConfigXml = new EmailAccountConfigXml();
        }

        public object Clone()
        {
            // MemberwiseClone is shallow: the copy shares the same Server, ConfigXml and
            // BodySubject objects, so changing one of them through the clone also changes the
            // original.
            return MemberwiseClone();
        }

    }

    public class EmailAccountConfigXml
    {
        public short IntervalBetweenEmailConsult { get; set; }
    }
}

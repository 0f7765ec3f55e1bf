/*
 * Holds one received email as plain properties: sender, subject, raw content, dates, attachments
 * and three separate message identifiers, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class EntryEmailVO
    {
        private string addressEmail;
        private string nameEmail;
        /// <summary>
        /// DataReceive is kept as a string while SentDate is a DateTime; nothing here converts
        /// between them.
        /// </summary>
        private string dataReceive;
        private string subject;
        private byte[] content;
        private DateTime sentDate;
        /// <summary>
        /// Starts as an empty list, so attachments can be added without a null check unless the
        /// setter replaces the list with null.
        /// </summary>
        private List<EmailAttachmentVO> attachments = new List<EmailAttachmentVO>();
        private long emailID;
        /// <summary>
        /// Both string identifiers stay null until set, independent of the numeric EmailID.
        /// </summary>
        private string graphApiEmailID;
        private string gmailOAuthEmailID;
       
        public string AddressEmail
        {
            get { return addressEmail; }
            set { addressEmail = value; }
        }

        public string NameEmail
        {
            get { return nameEmail; }
            set { nameEmail = value; }
        }

        public string DataReceive
        {
            get { return dataReceive; }
            set { dataReceive = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public byte[] Content
        {
            get { return content; }
            set { content = value; }
        }

        public DateTime SentDate
        {
            get { return sentDate; }
            set { sentDate = value; }
        }

        public long EmailID
        {
            get { return emailID; }
            set { emailID = value; }
        }

        public string GraphAPIEmailID
        {
            get { return graphApiEmailID; }
            set { graphApiEmailID = value; }
        }

        public List<EmailAttachmentVO> Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        /// <summary>
        /// GmailMailOAuthID is backed by gmailOAuthEmailID, whose name differs from the property's.
        /// </summary>
        public string GmailMailOAuthID
        {
            get { return gmailOAuthEmailID; }
            set { gmailOAuthEmailID = value; }
        }

    }
}

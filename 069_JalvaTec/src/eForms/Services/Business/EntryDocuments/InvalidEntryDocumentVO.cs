/*
 * Data record for a received document rejected on entry: its origin, file and mail details, key
 * and parties, reject code and schema failure text. Kind and RejectMessageCode are virtual over
 * protected fields so a subclass can react to assignment, as the monitor row does to refresh its
 * display texts.
 */
using JalvaTec.eForms.VO;
using System;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class InvalidEntryDocumentVO
    {
        public long Id { get; set; }
        public int JobId { get; set; }
        public DateTime EntryDate { get; set; }
        public string FileName { get; set; }
        public string DocumentKey { get; set; }
        public string MailSubject { get; set; }
        public string FilePath { get; set; }
        public string CNPJEmit { get; set; }
        public string CNPJDest { get; set; }
        public string EmailSender { get; set; }
        public string EntryTitle { get; set; }
        public long? ProcessId { get; set; }
        public string ExtraData { get; set; }
        public string SchemaFailedDescription { get; set; }
        public int IntegrationCode { get; set; }
        /// <summary>The eMonitor's invalid entries grid shows it (Idu); no table of this version carries it, so it stays empty.</summary>
        public string PackageIdentifier { get; set; }

        /// <summary>
        /// Protected so derived classes can read and set them directly, as the monitor row's
        /// setters and Equals do.
        /// </summary>
        protected int _rejectMessageCode;
        protected OriginKindEnum kind;
        public virtual OriginKindEnum Kind { 
            get { return kind; } 
            set { kind = value;} }

        public virtual int RejectMessageCode
        {
            get
            {
                return _rejectMessageCode;
            }
            set
            {
                _rejectMessageCode = value;
            }
        }
    }
}

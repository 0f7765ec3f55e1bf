/*
 * Holds one logged document's details. Its defaults give a fresh instance an empty number and key,
 * minimum dates and a Finalized pending status.
 */
using System;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;

namespace JalvaTec.Services.Business.LogDocument
{
    public class LogDocumentVO
    {
        public LogDocumentVO()
        {
            PendingStatus = LogDocumentPendingStatusEnum.Finalized;
            DocumentNumber = string.Empty;
            DocumentKey = string.Empty;
            DocumentDate = DateTime.MinValue;
            EmissionDate = DateTime.MinValue;
        }

        public string CNPJEmit { get; set; }
        public short Serie { get; set; }
        public LogDocumentPendingStatusEnum PendingStatus { get; set; }
        public bool AllowDelete { get; set; }
        public bool Hidden { get; set; }
        public long DocumentId { get; set; }
        public long ProcessID { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentKey { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime EmissionDate { get; set; }
        public string ErpControl { get; set; }

        public string Dest { get; set; }
        public short LastRejection { get; set; }
        public MessageFactoryType RejectionKind { get; set; }

        public double TotalValue { get; set; }
        public double TotalValueDFe { get; set; }
        public string XPed { get; set; }
        public string FileName { get; set; }
        public string Tracking { get; set; }

        private string _destName;
        /// <summary>
        /// Each assigned name goes through DecodeHTML, so the stored value is the decoded text.
        /// </summary>
        public string DestName { get => _destName; set => _destName = JalvaTec.Util.uUtil.DecodeHTML(value); }
        public TorrelioJobVO Job { get; set; }


        private long _jobId = 0;
        public long JobId
        {
            // With Job set, each read copies Job.id into the field, overriding a value set
            // directly; after Job is cleared, the last copied id remains.
            get
            {
                if (Job != null)
                    _jobId = Job.id;
                return _jobId;
            }
            set
            {
                _jobId = value;
            }
        }

        public string DocumentKeyWithoutPrefix => JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(DocumentKey);

        /// <summary>
        /// Takes the 35th character of the key after prefix removal. A key shorter than 35
        /// characters at that point makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public string TpEmis => DocumentKeyWithoutPrefix.Substring(34, 1);

        public bool UpdateLogdocDest { get; set; }
    }
}

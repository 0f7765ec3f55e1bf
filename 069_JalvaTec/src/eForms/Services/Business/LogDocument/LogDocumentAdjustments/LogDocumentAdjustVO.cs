/*
 * Holds one row describing a logged document's adjustment: the adjustment register, document and
 * process ids, and the adjustment date, status and user. It also holds the document's series,
 * number, emission type, final status and emission date, plus three flags.
 */
using System;

namespace JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments
{
    public class LogDocumentAdjustVO
    {
        public long AdjustRegisterId { get; set; }

        public long LogDocId { get; set; }

        public long ProcessId { get; set; }

        /// <summary>
        /// Nullable, unlike EmissionDate, so a row can carry no adjustment date.
        /// </summary>
        public DateTime? AdjustDate { get; set; }

        public LogDocumentAdjustStatusEnum AdjustStatus { get; set; }

        public string UserName { get; set; }

        public string UserDomain { get; set; }

        public string Serie { get; set; }

        public string DocNumber { get; set; }

        public string TypeEmission { get; set; }

        public string FinalStatus { get; set; }

        public DateTime EmissionDate { get; set; }

        public bool Adjusted { get; set; }

        public bool Resended { get; set; }

        public bool Corrected { get; set; }
    }
}

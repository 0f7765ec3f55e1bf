/*
 * Data holder for a selected document, adding company, value, CNPJ, series, integration and
 * last-event fields to LogDocumentSelectedVO; it has no logic of its own.
 */
using System;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class LogDocumentSelectedDocEntryVO : LogDocumentSelectedVO
    {
        /// <summary>
        /// The first seven members are public fields and the rest are auto-properties, so code that
        /// reflects over properties alone will not see these fields.
        /// </summary>
        public string CorporateName;
        public double TotalValue;
        public double TotalValueDFe;
        public string CNPJ;
        public DateTime EmissionDate;
        public string Xped;
        public string DestName;
        public string Serie { get; set; }
        public string CnpjEmit { get; set; }
        public LogDocumentStatusEnum Kind { get; set; }

        public bool Cold { get; set; }

        public string CnpjDest { get; set; }
        public string LastEventStatus { get; set; }
        public int LastRejectionCode { get; set; }
        public string LastRejection { get; set; }
        public DateTime LastInteraction { get; set; }
        public string Integration { get; set; }
        public DateTime DhIntegration { get; set; }
        public bool Origin { get; set; }
        public DateTime DhProcess { get; set; }
    }
}

/*
 * Holds one received CT-e for a PowerBI job. It carries the document key, the processed CT-e and
 * event texts, the emission and entry dates, the event type, the document type, the origin, and
 * client id and secret fields.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

namespace JalvaTec.eForms.VO.PowerBI.CTe
{
    public class CTeReceptionPowerBIVO
    {
        public long Id { get; set; }
        public long JobId { get; set; }
        public string DocumentKey { get; set; }
        public string ProcCTe { get; set; }
        public string ProcEventoCTe { get; set; }

        /// <summary>
        /// Refers to dhEmi
        /// </summary>
        public DateTime EmissionDate { get; set; }
        public DateTime EntryDate { get; set; }
        public string EventType { get; set; }
        public DocumentTypeEnum DocumentType { get; set; }
        public OriginEnum Origin { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}

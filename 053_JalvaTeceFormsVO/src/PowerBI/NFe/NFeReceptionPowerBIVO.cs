/*
 * Holds one received NF-e for a PowerBI job. It carries the document key, the processed NF-e and
 * event texts, the emission and entry dates, the event type, the document type, the origin, and
 * client id and secret fields.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

namespace JalvaTec.eForms.VO.PowerBI.NFe
{
    public class NFeReceptionPowerBIVO
    {
        public long Id { get; set; }
        public long JobId { get; set; }
        public string DocumentKey { get; set; }
        public string ProcNFe { get; set; }
        public string ProcEventoNFe { get; set; }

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

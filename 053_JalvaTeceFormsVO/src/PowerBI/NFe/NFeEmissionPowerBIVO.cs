/*
 * Holds one emitted NF-e for a PowerBI job. It carries the document key, the legacy document text,
 * the return XML, the emission date, the event and document types, and client id and secret
 * fields.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

namespace JalvaTec.eForms.VO.PowerBI.NFe
{
    public class NFeEmissionPowerBIVO
    {
        public long Id { get; set; }
        public long JobId { get; set; }
        public string DocumentKey { get; set; }
        public string DocumentLegacy { get; set; }

        public string RetXml { get; set; }

        /// <summary>
        /// Refers to dhEmi
        /// </summary>
        public DateTime EmissionDate { get; set; }
        public string EventType { get; set; }
        public DocumentTypeEnum DocumentType { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}

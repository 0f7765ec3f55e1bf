/*
 * Carries one emitted NF-e record: record and job ids, access key, legacy document and return XML,
 * emission date, event type, document type and the client credentials. These are plain settable
 * properties with no logic.
 */
using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.Domain.NFe
{
    public class NFeEmissionPowerBI
    {
        public long Id { get; set; }

        public long JobId { get; set; }

        public string DocumentKey { get; set; }

        public string DocumentLegacy { get; set; }

        public string RetXml { get; set; }

        public System.DateTime EmissionDate { get; set; }

        public string EventType { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }
    }
}

/*
 * Carries one received NF-e record: record and job ids, access key, processed document and event
 * XML, emission and entry dates, event type, document type, origin and client credentials. These
 * are plain auto-properties with no logic or validation.
 */
using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.Domain.NFe
{
    public class NFeReceptionPowerBI
    {
        public long Id { get; set; }

        public long JobId { get; set; }

        public string DocumentKey { get; set; }

        public string ProcNFe { get; set; }

        public string ProcEventoNFe { get; set; }

        public System.DateTime EmissionDate { get; set; }

        public System.DateTime EntryDate { get; set; }

        public string EventType { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }

        public OriginEnum Origin { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }
    }
}

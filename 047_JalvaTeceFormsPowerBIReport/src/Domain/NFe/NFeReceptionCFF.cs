/*
 * Carries one received NF-e record: record and job ids, access key, document and event XML,
 * document type, client credentials and insertion date. These are plain auto-properties with no
 * behavior.
 */
using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.Domain.NFe
{
    public class NFeReceptionCFF
    {
        public long Id { get; set; }

        public long JobId { get; set; }

        public string DocKey { get; set; }

        public string DocXml { get; set; }

        public string EventXml { get; set; }

        public DocumentTypeEnum DocType { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public System.DateTime InsertDate { get; set; }
    }
}

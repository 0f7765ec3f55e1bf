/*
 * Stores one received document's key, XML and event XML for a job, along with its document type,
 * client credentials and insert time.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

namespace JalvaTec.eForms.VO.TaxFinancialReconciliation
{
    public class NFeReceptionTaxFinancialReconciliationVO
    {
        public long Id { get; set; }

        public long JobId { get; set; }

        public string DocKey { get; set; }

        public string DocXml { get; set; }

        public string EventXml { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public DateTime InsertDate { get; set; }
    }
}

/*
 * Stores one emitted document's key, XML and return XML for a job, along with its document type,
 * client credentials and insert time.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;
using JalvaTec.eForms.VO.Util;
using System.Xml.Schema;

namespace JalvaTec.eForms.VO.TaxFinancialReconciliation
{
    public class NFeEmissionTaxFinancialReconciliationVO
    {
        public long Id { get; set; }
        public long JobId { get; set; }
        public string DocKey { get; set; }
        public string DocXml { get; set; }
        public string RetXml { get; set; }
        public DocumentTypeEnum DocumentType { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public DateTime InsertDate { get; set; }
      
    }
}

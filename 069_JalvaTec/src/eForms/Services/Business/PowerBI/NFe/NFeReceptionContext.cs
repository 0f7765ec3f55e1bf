/*
 * Carries the inputs for one NFe reception record to PowerBIManager.InsertNFeReception.
 */
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

namespace JalvaTec.eForms.Services.Business.PowerBI.NFe
{
    public class NFeReceptionContext
    {
        public TorrelioEntryNFeJobVO Job { get; set; }

        public string DocumentKey { get; set; }

        /// <summary>
        /// ExtractNFeReceptionData does not copy an empty value from here into the record.
        /// </summary>
        public string ProcNFe { get; set; }

        public string ProcEventoNFe { get; set; }       

        public DateTime EntryDate { get; set; }

        public string EventType { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }

        public OriginEnum Origin { get; set; }
    }
}

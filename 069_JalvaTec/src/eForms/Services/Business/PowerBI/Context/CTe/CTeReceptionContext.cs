/*
 * Carries the inputs for one CTe reception record to PowerBIManager.InsertCTeReception.
 */
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.Services.Business.TorrelioJob;
using System;

namespace JalvaTec.eForms.Services.Business.PowerBI.Context.CTe
{
    public class CTeReceptionContext
    {
        /// <summary>
        /// ExtractCTeReceptionData reads id and PowerBIConfig from this job, so the job must be set
        /// and must have a PowerBIConfig.
        /// </summary>
        public TorrelioEntryCTeJobVO Job { get; set; }

        public string DocumentKey { get; set; }

        public string ProcCTe { get; set; }

        public string ProcEventoCTe { get; set; }

        public DateTime EntryDate { get; set; }

        public string EventType { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }

        public OriginEnum Origin { get; set; }
    }
}

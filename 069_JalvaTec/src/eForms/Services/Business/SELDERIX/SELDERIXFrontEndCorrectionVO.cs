using System;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// One correction of a Front-End document's field (TBFRONTENDCORRECTIONS): who changed which
    /// field from what to what, and the rejection (cStat, description) it answered.
    /// </summary>
    public class SELDERIXFrontEndCorrectionVO
    {
        public SELDERIXFrontEndCorrectionVO()
        {
            CorrectionDate = DateTime.Now;
        }

        public long Id { get; set; }

        public SELDERIXFrontEndDocumentVO FrontEndDocument { get; set; }

        public string UserName { get; set; }

        public DateTime CorrectionDate { get; set; }

        public string FieldName { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }

        public int CStat { get; set; }

        public string Description { get; set; }

        public string GroupName { get; set; }

        public string Observation { get; set; }
    }
}

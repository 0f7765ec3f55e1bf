/*
 * Carries the inputs for one NFe emission record to PowerBIManager.InsertNFeEmission; Job is
 * checked at run time as TorrelioEntryNFeJobVO or TorrelioNfeJobVO to find the Power BI
 * credentials.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Business.PowerBI.Context.NFe
{
    public class NFeEmissionContext
    {
        public TorrelioJobVO Job { get; set; }

        public string DocumentKey { get; set; }

        public string DocumentLegacy { get; set; }

        public string RetXml { get; set; }

        public DateTime EmissionDate { get; set; }

        public string EventType { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }
    }
}

/*
 * Carries the inputs for one CTe emission record to PowerBIManager.InsertCTeEmission; unlike the
 * NFe contexts, it holds the job id and the ClientId/ClientSecret pair itself rather than a job
 * object.
 */
using System;
using JalvaTec.eForms.VO.PowerBI.Enum;

namespace JalvaTec.eForms.Services.Business.PowerBI.Context.CTe
{
    public class CTeEmissionContext
    {
        public long JobId { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string DocumentKey { get; set; }

        public string DocumentLegacy { get; set; }

        public string RetXml { get; set; }

        public DateTime EmissionDate { get; set; }

        public string EventType { get; set; }

        public DocumentTypeEnum DocumentType { get; set; }
    }
}

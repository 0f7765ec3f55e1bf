/*
 * Records a rejected CT-e for data analysis. It builds an infProt from the rejection status and
 * reason and sends it with the original XML to PowerBIManager, but only when the job enables it.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.VO.PowerBI.Enum;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    public abstract class PowerBIHelperCTe
    {
        private static readonly XmlHelperCTe _xmlHelperCTe = new XmlHelperCTe();

        public static void InsertRejectedCTePowerBI(IProcessor processor, int cstat, string xMotivo)
        {
            var job = processor.ProcessorData.TorrelioJob;

            // When the job's data-analysis flag is off, nothing is built or sent.
            if (job.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
            {
                var documentKey = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix();
                var xml = processor.ProcessorData.eXml;
                var retXML = _xmlHelperCTe.MountInfProt(xml, cstat, xMotivo);

                // ClientId and ClientSecret are null when the job has no PowerBI configuration.
                var context = new CTeEmissionContext()
                {
                    JobId = job.Id,
                    ClientId = job.PowerBIConfigObject?.ClientId,
                    ClientSecret = job.PowerBIConfigObject?.ClientSecret,
                    DocumentKey = documentKey,
                    DocumentLegacy = xml,
                    RetXml = retXML,
                    DocumentType = DocumentTypeEnum.Documento
                };

                PowerBIManager.InsertCTeEmission(context);
            }
        }
    }
}

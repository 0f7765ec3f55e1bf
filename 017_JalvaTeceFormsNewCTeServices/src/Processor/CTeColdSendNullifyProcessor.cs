using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Archive-storage processor for CTe cancellations; the cancellation is signed before it is
    /// wrapped for partners.
    /// </summary>
    public class CTeColdSendNullifyProcessor : AbstractColdSendNullifyProcessor 
    {


        private IB2BHelperCTe _b2bHelperCTe = null;

        private IXmlHelperCTe _xmlHelperCTe = null;


        public CTeColdSendNullifyProcessor(ProcessorDTO processor) : base(processor) { }
       
        public override ColdInstanceVO GetColdProcessorInstance()
        {

            // The job must be a TorrelioCteJobVO, or Executor is read from null and throws.
            var job = _processorDTO.TorrelioJob as TorrelioCteJobVO;

            return job.Executor.ColdInstance;

        }

        public override string GetXmlNullifyB2B(ProcessVO process)
        {
            // Signs the legacy document with the job's certificate, using the CTe cancellation
            // signing routine. The job must be a TorrelioEletronicJobVO. The signed text, not the
            // raw document, goes into the partner XML.
            var xmlNFeSigned = _xmlHelper.SignXML(process.ProcessData.DocumentLegacy, (processor.TorrelioJob as TorrelioEletronicJobVO).CertficateName, false, _xmlHelperCTe.SignXmlNullifyCTe);

            // Obtém o XML de outputB2B final
            string outputB2B = _b2bHelperCTe.GetXmlNullifyB2BCTe(xmlNFeSigned, process.ProcessData.RetXml, ((CteConnectionVO)processor.TorrelioJob.TorrelioLinkComponent.OutputConnection).CabVersionEvent);
            return outputB2B;
        }
    }
}

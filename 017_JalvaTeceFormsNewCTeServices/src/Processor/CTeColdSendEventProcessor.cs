using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Archive-storage processor for CTe events; it supplies the archive instance and the partner
    /// exchange XML for an event.
    /// </summary>
    public class CTeColdSendEventProcessor : AbstractColdSendEventProcessor
    {


        private IB2BHelperCTe _b2bHelperCTe = null;

       
        public CTeColdSendEventProcessor(ProcessorDTO processorDTO) : base(processorDTO)
        {

           
        }

        public override string GetXmlEventB2B(ProcessVO process)
        {
            // Obtém o XML de outputB2B final
            string xmlOutputB2B = _b2bHelperCTe.GetXmlEventB2BCTe(process.ProcessData.DocumentLegacy, process.ProcessData.RetXml, ((CteConnectionVO)processor.TorrelioJob.TorrelioLinkComponent.OutputConnection).CabVersionEvent);
            return xmlOutputB2B;
        }

        /// <summary>
        /// Expects the job in the DTO to be a TorrelioCteJobVO; with any other job type the "as"
        /// cast gives null and reading Executor throws.
        /// </summary>
        public override ColdInstanceVO GetColdProcessorInstance()
        {

            var job = _processorDTO.TorrelioJob as TorrelioCteJobVO;

            return job.Executor.ColdInstance;

        }

    }
}

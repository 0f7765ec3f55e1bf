/*
 * Specializes the contingency processor for CT-e. It resolves its batch processor by name from the
 * Spring context and builds the output connection from the send DTO through a CT-e helper. The
 * constructor casts the incoming DTO, so callers must pass an EletronicSendProcessorDTO or an
 * InvalidCastException is thrown.
 */
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public class CTeContingencyProcessor : AbstractContingencyProcessor
    {
        private EletronicSendProcessorDTO processor;
        private IProcessorHelperCTe _processorHelperCTe = null;

        public CTeContingencyProcessor(ProcessorDTO processorDTO) : base(processorDTO)
        {
            processor = (EletronicSendProcessorDTO)processorDTO;
        }

        public override IBatchProcessor GetBatchProcessor()
        {
            // The processor is looked up on each call rather than cached, so the result is
            // whatever the container registers under this name.
            return (IBatchProcessor)SpringContextManager.Instance.GetObject("CTeBatchProcessor");
        }

        public override OutputConnectionVO GetOutputConnection()
        {
            return _processorHelperCTe.GetConnection(processor);
        }

        public override string Name
        {
            get
            {
                return "CTe Contingency Processor";
            }
        }
    }
}

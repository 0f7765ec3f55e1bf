/*
 * Base class for adjust processors: it adds a protected log4net logger taken from the Adjust log
 * and passes the processor DTO to AbstractProcessor.
 */
using log4net;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractAdjustProcessor : AbstractProcessor
    {
        protected log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger
            (JalvaTec.Util.Log.LogFactory.Adjust);

        public AbstractAdjustProcessor(DTO.ProcessorDTO processorDTO) : base(processorDTO) { }
    }

}

/*
 * Base class for consult processors. It passes the ProcessorDTO to AbstractProcessor and also
 * assigns it to _processorDTO itself. The IConsultProcessor entry point, Consult, is left
 * abstract, so each subclass defines how the consultation runs.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Ruleflow;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Ruleflow.Ctx.Session;
using JalvaTec.eForms.New.Core.Business.Model.VO.CloseManager;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractConsultProcessor : AbstractProcessor, IConsultProcessor
    {
        #region Constructor

        public AbstractConsultProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {
            _processorDTO = processorDTO;
        }

        #endregion
        #region IProcessor

        /// <summary>
        /// Implemented by each subclass; this class contains no consultation logic.
        /// </summary>
        public abstract void Consult();

        #endregion
    }
}

/*
 * Processor for a single operation-not-confirmed event; all behavior is inherited from
 * AbstractNFeDestManifestEventProcessor, and this class only supplies its Name.
 */
using System;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeOperationNotConfirmedEventProcessor : AbstractNFeDestManifestEventProcessor
    {
        public NFeOperationNotConfirmedEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public override String Name => "NFeOperationNotConfirmedEvent";
    }
}

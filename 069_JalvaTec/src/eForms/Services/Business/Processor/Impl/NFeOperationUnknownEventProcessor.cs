/*
 * Processor for a single operation-unknown event; its behavior comes wholly from
 * AbstractNFeDestManifestEventProcessor, and this class only sets Name.
 */
using System;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeOperationUnknownEventProcessor : AbstractNFeDestManifestEventProcessor
    {
        public NFeOperationUnknownEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public override String Name => "NFeOperationUnknownEvent";
    }
}

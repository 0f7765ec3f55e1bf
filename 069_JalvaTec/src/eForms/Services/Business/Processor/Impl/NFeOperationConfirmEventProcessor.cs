/*
 * Single-event NFe operation-confirmation processor that reuses
 * AbstractNFeDestManifestEventProcessor and only sets its name.
 */
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
namespace JalvaTec.eForms.Services.Business.Processor.Impl {

	public class NFeOperationConfirmEventProcessor : AbstractNFeDestManifestEventProcessor {
		public NFeOperationConfirmEventProcessor(ProcessorVO processorVO) : base(processorVO) { }
		public override string Name { get { return "NFeOperationConfirmEvent"; } }
	}
}

using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// The ERP integration of the cancellation of an incoming document (its procCanc): the authorization's integration
    /// processor sending it with the Cancel situation.
    /// </summary>
    public class EntryCancIntegrationProcessor : EntryAuthIntegrationProcessor
    {
        public EntryCancIntegrationProcessor(ProcessorVO processorVO) : base(processorVO, ERPSituationNote.Cancel, "cancelamento", "EntryCancIntegration") { }
    }
}

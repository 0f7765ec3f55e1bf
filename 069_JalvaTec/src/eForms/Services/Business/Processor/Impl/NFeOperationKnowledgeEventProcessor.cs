/*
 * Binds the name NFeOperationKnowledgeEvent to the destination-manifest event behaviour inherited
 * from AbstractNFeDestManifestEventProcessor: the constructor only forwards the ProcessorVO to the
 * base, and Name is the only member overridden.
 */
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using log4net;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Services.Business.Processor.Impl;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
  public class NFeOperationKnowledgeEventProcessor : AbstractNFeDestManifestEventProcessor
  {
    public NFeOperationKnowledgeEventProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO)
    {
    }

    public override string Name
    {
      get
      {
        // Differs from the lot processor's NFeOperationKnowledgeEventLot, so the two processors
        // report distinct names.
        return "NFeOperationKnowledgeEvent";
      }
    }

  }
}

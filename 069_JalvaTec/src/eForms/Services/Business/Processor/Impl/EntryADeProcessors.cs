using System;
using JalvaTec.eForms.Services.Business.ADe;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    // The AD-e send, consult and return processors ProcessorFactory registers. The work is done by the CT-e entry
    // job's ADeQueues, to which EntryDatabaseManager hands these processors (creating the queues on first use);
    // run from any other queue, each hands itself there the same way.
    public class EntrySendADeProcessor : AbstractProcessor, IProcessor
    {
        public EntrySendADeProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public string Name { get { return "EntrySendADe"; } }

        public void Process()
        {
            TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)ProcessorData.TorrelioJob;
            if (cteJob.ADeQueues == null)
                cteJob.ADeQueues = new ADeQueues(cteJob);
            cteJob.ADeQueues.AddProcessorToSend(this);
        }

        public void Recovery(Exception ex) { }
    }

    public class EntryConsultADeProcessor : AbstractProcessor, IProcessor
    {
        public EntryConsultADeProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public string Name { get { return "EntryConsultADe"; } }

        public void Process()
        {
            TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)ProcessorData.TorrelioJob;
            if (cteJob.ADeQueues == null)
                cteJob.ADeQueues = new ADeQueues(cteJob);
            cteJob.ADeQueues.AddProcessorToConsult(this);
        }

        public void Recovery(Exception ex) { }
    }

    public class EntryReturnADeProcessor : AbstractProcessor, IProcessor
    {
        public EntryReturnADeProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public string Name { get { return "EntryReturnADe"; } }

        public void Process()
        {
            TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)ProcessorData.TorrelioJob;
            if (cteJob.ADeQueues == null)
                cteJob.ADeQueues = new ADeQueues(cteJob);
            cteJob.ADeQueues.AddProcessorToReturn(this);
        }

        public void Recovery(Exception ex) { }
    }
}

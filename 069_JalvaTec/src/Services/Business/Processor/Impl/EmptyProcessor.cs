/*
 * Processor that does no work of its own: each Process call puts the same instance back on the
 * processor queue, and Recovery ignores every error.
 */
using System;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Business.Processor.Impl
{
    public class EmptyProcessor : AbstractProcessor, IProcessor
    {
        public EmptyProcessor(ProcessorVO processorVO) : base (processorVO){}

        #region IProcessor Members

        public void Process()
        {
            // Re-adds this instance, so it keeps cycling through the queue.
            ProcessorData.QueueManager.Enqueue(this);
        }
        public void Recovery(Exception ex)
        {
        }

        public string Name
        {
            get { return "Empty"; }
        }

        #endregion
    }
}

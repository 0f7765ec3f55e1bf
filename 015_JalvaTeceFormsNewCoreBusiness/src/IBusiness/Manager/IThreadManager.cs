using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager
{
    /// <summary>
    /// Thread Manager, as FormsBatchQueueManager (015) implements it.
    /// </summary>
    public interface IThreadManager
    {
        void Start();
        void EnqueueProcessor(IProcessor formsProcessor);
        void EnqueueProcessor(IProcessorDTO formsProcessor);
    }
}

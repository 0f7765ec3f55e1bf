/*
 * Queues forms processors for batch handling once started, accepting either a processor or its
 * DTO.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues
{
    /// <summary>
    /// Forms Batch Queue Manager, as FormsBatchQueueManager (015) implements it.
    /// </summary>
    public interface IFormsBatchQueueManager
    {
        void Start();
        /// <summary>
        /// A bare null argument matches both overloads and fails to compile without a cast.
        /// </summary>
        void EnqueueProcessor(IProcessor formsProcessor);
        void EnqueueProcessor(IProcessorDTO formsProcessor);
    }
}

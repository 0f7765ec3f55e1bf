/*
 * Contract for a named processor: Process does the work, Recovery receives an exception,
 * ProcessorData exposes its ProcessorVO.
 */
using System;


namespace JalvaTec.Services.Business.Processor.Core
{
    public interface IProcessor
    {
        void Process();
        void Recovery(System.Exception ex);

        string Name { get; }
        ProcessorVO ProcessorData { get; }
    }
}

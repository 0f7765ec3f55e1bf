/*
 * Builds an MDFeReceiveProcessor from a given ProcessorVO and reports MDFeReceive as its key.
 */
using JalvaTec.Services.Business.Processor.Impl;

namespace JalvaTec.Services.Business.Processor.Core
{
    internal class CreateMDFeReceiveProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeReceive; } }

        /// <summary>
        /// Each call returns a new processor, and none is cached.
        /// </summary>
        public IProcessor Create(ProcessorVO processorVO) => new MDFeReceiveProcessor(processorVO);
    }
}

/*
 * Factory contract whose Key names the processor kind that Create builds from ProcessorVO data.
 */
namespace JalvaTec.Services.Business.Processor.Core
{
    internal interface ICreateProcessor
    {
        ProcessorEnum Key { get; }
        IProcessor Create(ProcessorVO processorVO);
    }
}

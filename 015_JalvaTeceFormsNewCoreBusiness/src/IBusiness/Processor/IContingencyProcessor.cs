/*
 * Extends IProcessor with accessors for an IBatchProcessor and an OutputConnectionVO. This lets
 * callers reach the batch contract through a contingency processor.
 */
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Contingency Processor, as AbstractContingencyProcessor (015) implements it.
    /// </summary>
    public interface IContingencyProcessor : IProcessor
    {
        IBatchProcessor GetBatchProcessor();
        OutputConnectionVO GetOutputConnection();
        void Process();
    }
}

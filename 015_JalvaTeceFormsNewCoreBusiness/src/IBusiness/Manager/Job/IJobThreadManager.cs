using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job
{
    /// <summary>
    /// Job Thread Manager, as JobThreadManager (015) implements it: one batch queue manager per job.
    /// </summary>
    public interface IJobThreadManager
    {
        IBatchQueueManager GetBatchQueue(TorrelioEletronicJobVO job, IProcessorDTO processorDTO);
    }
}

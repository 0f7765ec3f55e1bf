using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.ADe;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Batch
{
    /// <summary>
    /// Batch queue of a CTe job, as CTeBatchQueueManager (017) implements it.
    /// </summary>
    public interface ICTeBatchQueueManager : IBatchQueueManager
    {
        IADeQueueManager ADeQueueManager { get; set; }
    }
}

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.ADe
{
    /// <summary>
    /// AD-e queues of a CTe job, as ADeQueueManager (017) implements it.
    /// </summary>
    public interface IADeQueueManager
    {
        void AddProcessorToSend(IProcessor processor, bool verifyInsertedInALotStatus = true);
        void AddProcessorToConsult(IProcessor processor, bool verifyInsertedInALotStatus = true);
        void AddProcessorToReturn(IProcessor processor, bool verifyInsertedInALotStatus = true);
    }
}

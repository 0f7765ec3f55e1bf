/*
 * Adds no members; its behaviour comes entirely from AbstractQueueManager.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class ReceiveQueueManager : JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.AbstractQueueManager
    {
    }
}

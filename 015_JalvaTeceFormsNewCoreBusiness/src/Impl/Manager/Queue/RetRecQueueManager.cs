/*
 * Declares nothing of its own; AbstractQueueManager supplies all its behaviour.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class RetRecQueueManager : JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.AbstractQueueManager
    {
    }
}

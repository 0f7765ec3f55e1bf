/*
 * Internal contract raising WorkItemStateCallback events when a work item starts and completes.
 */
namespace JalvaTec.Core.Threading
{
    internal interface IInternalWorkItemResult
    {
        event WorkItemStateCallback OnWorkItemStarted;
        event WorkItemStateCallback OnWorkItemCompleted;
    }
}

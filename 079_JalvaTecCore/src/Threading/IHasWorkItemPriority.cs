/*
 * Contract for any object that exposes a read-only WorkItemPriority.
 */
namespace JalvaTec.Core.Threading
{
    public interface IHasWorkItemPriority
    {
        WorkItemPriority WorkItemPriority { get; }
    }
}

/*
 * Handle to the outcome of a work item. The GetResult overloads combine a timeout, given as int
 * milliseconds or as a TimeSpan, with exitContext, an optional WaitHandle that can cancel the
 * wait, and an optional out Exception. Read-only properties report completion, cancellation,
 * state, priority, result and exception, and Cancel returns a bool.
 */
using System;
using System.Threading;

namespace JalvaTec.Core.Threading
{
    public interface IWorkItemResult
    {
        object GetResult();
        object GetResult(int millisecondsTimeout, bool exitContext);
        object GetResult(TimeSpan timeout, bool exitContext);
        object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle);
        object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle);

        object GetResult(out Exception e);
        object GetResult(int millisecondsTimeout, bool exitContext, out Exception e);
        object GetResult(TimeSpan timeout, bool exitContext, out Exception e);
        object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e);
        object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e); 
        
        bool IsCompleted { get; }

        bool IsCanceled { get; }

        object State { get; }

        bool Cancel();

        WorkItemPriority WorkItemPriority { get; }
        object Result { get; }
        object Exception { get; }
    }
}

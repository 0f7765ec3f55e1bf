/*
 * Internal, disposable contract that takes samples of thread counts, queued and processed
 * work-item counts, and wait and process times, plus a Close method.
 */
using System;

namespace JalvaTec.Core.Threading
{
    internal interface ISTPInstancePerformanceCounters : IDisposable
    {
        void Close();

        void SampleThreads(long activeThreads, long inUseThreads);
        void SampleWorkItems(long workItemsQueued, long workItemsProcessed);
        void SampleWorkItemsWaitTime(TimeSpan workItemWaitTime);
        void SampleWorkItemsProcessTime(TimeSpan workItemProcessTime);
    }
}

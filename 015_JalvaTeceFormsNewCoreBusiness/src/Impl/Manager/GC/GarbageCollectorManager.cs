/*
 * Forces a full garbage collection on a repeating timer: Start creates a System.Timers.Timer, and
 * its Elapsed handler calls Execute, which calls System.GC.Collect.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using System;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.GC
{
    public class GarbageCollectorManager : IThreadManager
    {
        private System.Timers.Timer _garbageCollectorTimer;

        public void Start()
        {
            _garbageCollectorTimer = new System.Timers.Timer();
            // The interval is in milliseconds, so 40000 gives one collection every 40 seconds.
            _garbageCollectorTimer.Interval = 40000;
            _garbageCollectorTimer.Enabled = true;
            _garbageCollectorTimer.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) => Execute(sender, e));
            _garbageCollectorTimer.Start();
        }

        private void Execute(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.GC.Collect();
        }
    }
}

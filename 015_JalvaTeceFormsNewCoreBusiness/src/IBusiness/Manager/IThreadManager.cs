using System;
using System.Collections.Generic;
using System.Threading;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager
{
    /// <summary>
    /// Thread Manager, as FormsBatchQueueManager (015) implements it.
    /// </summary>
    public interface IThreadManager
    {
        void Start();
    }
}

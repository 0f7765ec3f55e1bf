/*
 * Plain data holders: a lot with its id, its processes keyed by a long, send state, timestamps,
 * job and queue manager, plus a process pairing a log document id with a process id.
 */
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Impl;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Util
{
    public class LowMemoryLot
    {
        public string LotId;
        public IDictionary<long, LowMemoryProcess> DicProcess;
        public DateTime LastLogEntry;
        /// <summary>
        /// A new lot starts with this flag true and Sended false.
        /// </summary>
        public bool IsNormalOrSVCTpEmis = true;
        public bool Sended = false;
        public TORRELIOEletronicJobVO Job;
        public DateTime LotDate;
        public QueueManager QueueManager;
        public DateTime StarDateInSendQueue;
    }

    public class LowMemoryProcess
    {
        public long LogDocId;
        public long ProcessId;
    }
}

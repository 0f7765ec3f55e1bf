/*
 * Marks a connection as unstable, with the time it was added, a time to remove, its certificate, a
 * sync WS flag and the emission type.
 */
using System;

namespace JalvaTec.eForms.VO.UnstableConection
{
    public class UnstableConnectionVO
    {
        public long ConnectionId { get; set; }
        public int TimeToRemove { get; set; }
        public string Certificate { get; set; }
        public bool SynchronousWs { get; set; }
        public DateTime AddingDate { get; set; }
        public string TpEmiss { get; set; }
    }
}

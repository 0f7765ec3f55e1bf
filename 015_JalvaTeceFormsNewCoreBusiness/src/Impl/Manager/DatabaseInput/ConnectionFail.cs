/*
 * Failure record for one input connection, holding the attempt count and the time of the latest
 * failure that the backoff check reads.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseInput
{
    public class ConnectionFail
    {
        public long ConnectionId { get; set; }
        public int Attempts { get; set; }
        public DateTime LastFail { get; set; }

    }
}

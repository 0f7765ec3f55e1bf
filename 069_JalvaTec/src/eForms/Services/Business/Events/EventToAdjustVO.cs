/*
 * Plain carrier of one event's identifiers, sequence, status code, protocol number and two dates,
 * with no logic of its own.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Events
{
    public class EventToAdjustVO
    {
        public Int64 EventId { get; set; }
        public Int64 LogDocId { get; set; }
        public Int64 ProcessDataId { get; set; }
        public Int64 ProcessId { get; set; }
        public DateTime EventDate { get; set; }
        public DateTime DHRegEvento { get; set; }
        public int NSeq { get; set; }
        public int CStat { get; set; }
        public Int64 NProt { get; set; }
    }
}

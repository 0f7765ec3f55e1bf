/*
 * Plain carrier of event, process, log document and job ids together with the job kind, with no
 * logic.
 */
using System;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Business.Events
{
    public class UnauthorizedEventsForActionVO
    {
        public Int64 EventId { get; set; }
        public Int64 ProcessId { get; set; }
        public Int64 LogodocID { get; set; }
        public Int64 JobId { get; set; }
        public TorrelioJobType JobKind { get; set; }
    }
}

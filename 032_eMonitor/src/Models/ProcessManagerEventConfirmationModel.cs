/*
 * Carries an event name and its int value, the ids of the processes it applies to, and a document
 * total for a confirmation step.
 */
using System.Web;
using JalvaTec.eForms.VO.Monitor;

namespace eMonitor.Models
{
    public class ProcessManagerEventConfirmationModel
    {
        public string EventName { get; set; }

        public long[] ProcessIds { get; set; }

        public int EventValue { get; set; }

        public int TotalDocuments { get; set; }
    }
}

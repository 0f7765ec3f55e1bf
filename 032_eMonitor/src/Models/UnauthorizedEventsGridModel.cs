/*
 * Holds one row of the unauthorized events grid. EventId and LogDocId identify the event and its
 * document log entry. They carry no Display label, unlike the visible columns. EventDate and
 * DocumentStatus are plain strings, so any date or status formatting is done before the row is
 * filled. Sequence is the event's sequence number as a short.
 */
using eMonitor.App_GlobalResources;
using System.ComponentModel.DataAnnotations;
using System.Web;


namespace eMonitor.Models
{
    public class UnauthorizedEventsGridModel
    {
        public long EventId { get; set; }
        public long LogDocId { get; set; }

        [Display(Name = "UnauthorizedEventsModelSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "UnauthorizedEventsModelDocNumber", ResourceType = typeof(Language))]
        public string DocNumber { get; set; }

        [Display(Name = "UnauthorizedEventsModelSEFAZStatus", ResourceType = typeof(Language))]
        public string DocumentStatus { get; set; }

        [Display(Name = "UnauthorizedEventsModelEventDate", ResourceType = typeof(Language))]
        public string EventDate { get; set; }

        [Display(Name = "UnauthorizedEventsModelSequence", ResourceType = typeof(Language))]
        public short Sequence { get; set; }

        [Display(Name = "UnauthorizedEventsModelTypeEvent", ResourceType = typeof(Language))]
        public string TypeEvent { get; set; }

        [Display(Name = "UnauthorizedEventsModelRejection", ResourceType = typeof(Language))]
        public string Rejection { get; set; }
    }
}

/*
 * Holds the unauthorized-events page model: an empty action list plus a filter built from the
 * user's job list, which must be supplied.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class UnauthorizedEventsModel
    {
        public UnauthorizedEventsModel(SelectList userJobs)
        {
            Actions = new List<DocumentActionModel>();
            Filter = new UnauthorizedEventsFilterModel(userJobs);
        }

        public List<DocumentActionModel> Actions { get; set; }

        public UnauthorizedEventsFilterModel Filter { get; set; }
    }
}

/*
 * Represents one invalid-document row, deriving from Telerik's GridModel<InvalidDocumentsModel>,
 * and also carries the page's filter, job list and actions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using Telerik.Web.Mvc;

namespace eMonitor.Models
{
    public class InvalidDocumentsModel : GridModel<InvalidDocumentsModel>
    {
        private InvalidDocumentsFilterModel _filter;

        public long DocumentId { get; set; }
        public long JobId { get; set; }

        [Display(Name = "InvalidDocumentsModelFileName", ResourceType = typeof(Language))]
        public string FileName { get; set; }

        [Display(Name = "InvalidDocumentsModelDocNumber", ResourceType = typeof(Language))]
        public string DocNumber { get; set; }

        [Display(Name = "InvalidDocumentsModelSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "InvalidDocumentsModelMessage", ResourceType = typeof(Language))]
        public string Message { get; set; }

        [Display(Name = "InvalidDocumentsModelDate", ResourceType = typeof(Language))]
        public string Date { get; set; }
        public long ProcessId { get; set; }

        public SelectList UserJobs { get; set; }

        /// <summary>
        /// Setting the filter fills in its UserJobs from this model's UserJobs when the filter
        /// arrives without one. UserJobs must therefore be assigned before Filter for the copy to
        /// carry a list, and a filter that already has jobs keeps its own. The value must not be
        /// null, since its UserJobs is read.
        /// </summary>
        public InvalidDocumentsFilterModel Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;

                if (value.UserJobs == null)
                    _filter.UserJobs = UserJobs;
            }
        }

        public List<DocumentActionModel> Actions { get; set; }
    }
}

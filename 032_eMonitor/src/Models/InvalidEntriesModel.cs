/*
 * Row and page model for the invalid entries grid, built on Telerik's GridModel of itself. Each
 * instance holds one entry's display fields plus the user's jobs, the sender list and the page
 * actions. Assigning Filter ties them together: the setter keeps the given filter and fills its
 * UserJobs or Senders when either is null. UserJobs must therefore be set on this model before
 * Filter for the job list to carry over.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Models
{
    public class InvalidEntriesModel : GridModel<InvalidEntriesModel>
    {
        private InvalidEntriesDocumentFilterModel _filter;

        public long DocumentId { get; set; }

        [Display(Name = "InvalidEntriesModelOrigin", ResourceType = typeof(App_GlobalResources.Language))]
        public string Origin { get; set; }

        [Display(Name = "InvalidEntriesModelSender", ResourceType = typeof(App_GlobalResources.Language))]
        public string Sender { get; set; }

        [Display(Name = "InvalidEntriesModelTitle", ResourceType = typeof(App_GlobalResources.Language))]
        public string Title { get; set; }

        [Display(Name = "InvalidEntriesModelFile", ResourceType = typeof(App_GlobalResources.Language))]
        public string File { get; set; }

        [Display(Name = "InvalidEntriesModelReason", ResourceType = typeof(App_GlobalResources.Language))]
        public string Reason { get; set; }

        [Display(Name = "InvalidEntriesModelDate", ResourceType = typeof(App_GlobalResources.Language))]
        public string Date { get; set; }

        [Display(Name = "InvalidEntriesModelCNPJEmit", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJEmit { get; set; }

        [Display(Name = "InvalidEntriesModelCNPJDest", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJDest { get; set; }

        public long JobId { get; set; }

        public string FilePath { get; set; }

        public string Idu { get; set; }

        public SelectList UserJobs { get; set; }

        public SelectList Senders { get; set; }

        public System.Collections.Generic.List<DocumentActionModel> Actions { get; set; }

        /// <summary>
        /// The value must not be null, since the setter reads its UserJobs and Senders right after
        /// storing it.
        /// </summary>
        public InvalidEntriesDocumentFilterModel Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;

                // Copies this model's UserJobs only when the filter has none; if UserJobs here is
                // still null, the filter stays without jobs.
                if (value.UserJobs == null) _filter.UserJobs = UserJobs;

                // A null Senders gets a fresh all-senders list, the same one the jobs-taking
                // constructor of InvalidEntriesDocumentFilterModel builds, not this model's
                // Senders.
                if (value.Senders == null)
                {
                    var senders = new[]
                    {
                        new { Value = "Todos", Text = App_GlobalResources.Language.DocumentsFilterAll, Integer = 0 }
                    }.ToList();

                    _filter.Senders = new SelectList(senders, "Value", "Text", new { Value = "Todos", Text = App_GlobalResources.Language.DocumentsFilterAll, Integer = 0 });
                }
            }
        }
    }
}

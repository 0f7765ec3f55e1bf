/*
 * Filter for related documents, adding paging, a pending-only flag and an end date to
 * DocumentsFilterModel. The two-list constructor passes the jobs to the base and stores the job
 * types in the inherited TypeJobs; the parameterless one sets neither.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class RelatedDocumentsFilterModel : DocumentsFilterModel
    {
        public int Page { get; set; }
        public int PageSize { get; set; }

        [Display(Name = "RelatedDocumentsFilterModelPendentOnly", ResourceType = typeof(App_GlobalResources.Language))]
        public bool PendentOnly { get; set; }

        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(App_GlobalResources.Language))]
        public DateTime EndDate { get; set; }

        public RelatedDocumentsFilterModel() { }

        public RelatedDocumentsFilterModel(SelectList userJobs, SelectList jobTypes)
            : base(userJobs) 
        {
            TypeJobs = jobTypes;        
        }
    }
}

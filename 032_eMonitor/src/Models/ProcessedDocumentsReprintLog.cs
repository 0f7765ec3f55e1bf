/*
 * Holds the filters for a reprint log query: a job id, a start date and an end date, plus the job
 * list for the dropdown. Foolproof's LessThanOrEqualTo makes validation fail when ReprintStartDate
 * is later than ReprintEndDate. Equal dates pass. The error text comes from the Language
 * resources.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using Foolproof;

namespace eMonitor.Models
{
    public class ProcessedDocumentsReprintLog
    {
        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "DocumentsFilterModelJobIdRequired")]
        public int ReprintJobId { get; set; }

        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(App_GlobalResources.Language))]
        [LessThanOrEqualTo("ReprintEndDate", ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "DocumentsFilterStartDateGreater")]
        public DateTime ReprintStartDate { get; set; }

        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(App_GlobalResources.Language))]
        public DateTime ReprintEndDate { get; set; }
        /// <summary>
        /// The setter is private, so only the SelectList constructor fills this list. The
        /// parameterless constructor, which model binding can use, leaves it null.
        /// </summary>
        public SelectList ReprintUserJobs { get; private set; }

        public ProcessedDocumentsReprintLog() { }

        public ProcessedDocumentsReprintLog(SelectList userJobs)
        {
            ReprintUserJobs = userJobs;
        }
    }
}

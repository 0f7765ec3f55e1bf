/*
 * Holds the form for inutilização of selected number failures: chosen job, justification, job
 * list, ids and an all-search flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class NumberFailureNullifyModel
    {
        // Inutilização
        [Display(Name = "Job")]
        public int InutJobId { get; set; }
        
        [Display(Name = "Justificativa")]
        public string InutJustify { get; set; }

        public SelectList InutJobList { get; set; }
        public long[] SelectedIds { get; set; }
        public bool IsAllSearch { get; set; }

        /// <summary>
        /// Only stores the given list in InutJobList.
        /// </summary>
        public void LoadJobs(SelectList jobs)
        {
            this.InutJobList = jobs;
        }
    }
}

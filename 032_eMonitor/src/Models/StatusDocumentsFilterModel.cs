/*
 * Status documents filter that adds a document status list to DocumentsFilterModel. The two-list
 * constructor chains through the one-list constructor to the base before storing the statuses.
 * Limit reads DateTime.MaxValue on every access.
 */
using System;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class StatusDocumentsFilterModel : DocumentsFilterModel
    {
        public SelectList DocumentStatus { get; set; }

        public DateTime Limit
        {
            get { return DateTime.MaxValue; }
        }

        public StatusDocumentsFilterModel() { }

        public StatusDocumentsFilterModel(SelectList userJobs)
            : base(userJobs)
        {
        }

        public StatusDocumentsFilterModel(SelectList userJobs, SelectList documentStatus)
            : this(userJobs)
        {
            DocumentStatus = documentStatus;
        }
    }
}

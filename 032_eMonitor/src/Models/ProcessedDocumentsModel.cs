/*
 * Holds the processed-documents page model: an empty action list and a DocumentsFilterModel built
 * from the user's job list.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsModel
    {
        public ProcessedDocumentsModel(SelectList userJobs)
        {
            Actions = new List<DocumentActionModel>();
            Filter = new DocumentsFilterModel(userJobs);
        }

        public List<DocumentActionModel> Actions { get; set; }

        public DocumentsFilterModel Filter { get; set; }
    }
}

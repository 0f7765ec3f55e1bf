/*
 * Bundles the page state for entry documents: a list of actions and a filter.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class EntryDocumentsModel
    {
        /// <summary>
        /// Starts with an empty Actions list and hands userJobs to the new filter.
        /// </summary>
        public EntryDocumentsModel(SelectList userJobs)
        {
            Actions = new List<DocumentActionModel>();
            Filter = new EntryDocumentsFilterModel(userJobs);

        }
        public List<DocumentActionModel> Actions { get; set; }
        public EntryDocumentsFilterModel Filter { get; set; }
    }
}

/*
 * Bundles the number-failure page state; the constructor starts an empty Actions list and a filter
 * holding userJobs.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class NumberFailureModel
    {
        public NumberFailureModel(SelectList userJobs)
        {
            Actions = new List<DocumentActionModel>();
            Filter = new NumberFailureFilterModel(userJobs);
        }

        public List<DocumentActionModel> Actions { get; set; }
        public NumberFailureFilterModel Filter { get; set; }
    }
}

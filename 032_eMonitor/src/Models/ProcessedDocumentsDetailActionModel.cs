/*
 * One action recorded against a processed document: its name, the user name and the action date,
 * each labelled from a ProcessedDocumentsDetailReprintModel resource key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class ProcessedDocumentsDetailActionModel
    {
        [Display(Name = "ProcessedDocumentsDetailReprintModelActionName", ResourceType = typeof(App_GlobalResources.Language))]
        public string ActionName { get; set; }

        [Display(Name = "ProcessedDocumentsDetailReprintModelUserName", ResourceType = typeof(App_GlobalResources.Language))]
        public string UserName { get; set; }

        [Display(Name = "ProcessedDocumentsDetailReprintModelActionDate", ResourceType = typeof(App_GlobalResources.Language))]
        public DateTime ActionDate { get; set; }
    }
}

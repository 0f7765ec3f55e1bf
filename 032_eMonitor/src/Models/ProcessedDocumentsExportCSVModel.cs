/*
 * Backs a CSV export request. It carries DocumentIds and an IsAllSearch flag, plus a file name and
 * a request name. Both names are required and are prefilled from the clock when the model is
 * created.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace eMonitor.Models
{
    public class ProcessedDocumentsExportCSVModel
    {
        public ProcessedDocumentsExportCSVModel()
        {
            // Both names use a 14-digit yyyyMMddHHmmss stamp of local time. If the stamp is S, the
            // names are processados_S.csv and processados_S.
            FileName = string.Format("processados_{0}.csv", DateTime.Now.ToString("yyyyMMddHHmmss"));
            RequestName = String.Format("processados_{0}", DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        public long[] DocumentIds { get; set; }
        public bool IsAllSearch { get; set; }

        [Display(Name = "ProcessedDocumentsExportCSFileName", ResourceType = typeof(App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "ProcessedDocumentsNameRequired")]
        public string FileName { get; set; }

        [Display(Name = "ProcessedDocumentsExportCSRequestName", ResourceType = typeof(App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "ProcessedDocumentsNameRequired")]
        public string RequestName { get; set; }
    }
}

/*
 * Carries the choices for a CSV export of processed documents: the selected ids or an all-search
 * flag, plus a file name and a request name prefilled from the current time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using eMonitor.App_GlobalResources;

namespace eMonitor.Models
{
    public class EntryDocumentsExportCSVModel
    {
        /// <summary>
        /// Both defaults share the prefix processados_ and a 14-digit yyyyMMddHHmmss stamp, and
        /// only FileName adds the .csv extension.
        /// </summary>
        public EntryDocumentsExportCSVModel()
        {
            FileName = "processados_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
            RequestName = "processados_" + DateTime.Now.ToString("yyyyMMddHHmmss");
        }
        public long[] DocumentIds { get; set; }
        public bool IsAllSearch { get; set; }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects a blank name, so clearing the prefilled
        /// value fails validation.
        /// </summary>
        [Display(Name = "ProcessedDocumentsExportCSFileName", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "ProcessedDocumentsNameRequired", ErrorMessageResourceType = typeof(Language))]
        public string FileName { get; set; }

        [Display(Name = "ProcessedDocumentsExportCSRequestName", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "ProcessedDocumentsNameRequired", ErrorMessageResourceType = typeof(Language))]
        public string RequestName { get; set; }
    }
}

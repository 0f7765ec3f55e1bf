/*
 * Holds the request to download invalid documents: chosen ids, file name, an integer selection,
 * the download type and a file path.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Models.InvalidEntries;
using JalvaTec.Validation;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace eMonitor.Models
{
    public class InvalidDocumentsDownloadModel
    {
        public long[] DocumentIds { get; set; }

        [Display(Name = "InvalidDocumentsDownloadModelFileName", ResourceType = typeof(Language))]
        public string FileName { get; set; }

        /// <summary>
        /// Selection is a plain int, so it reads 0 when nothing is posted.
        /// </summary>
        [Display(Name = "InvalidDocumentsDownloadModelSelection", ResourceType = typeof(Language))]
        public int Selection { get; set; }

        public FileDownloadType Type { get; set; }
        public string FilePath { get; set; }
    }
}

/*
 * Carries a download request for invalid entries: the ids of the chosen documents, a file name, a
 * selection number, the download type and a file path. The name and the selection take their
 * labels from resource keys.
 */
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class InvalidEntriesDownloadModel
    {
        public long[] DocumentIds { get; set; }

        [Display(Name = "InvalidEntriesDownloadModelFileName", ResourceType = typeof(App_GlobalResources.Language))]
        public string FileName { get; set; }

        [Display(Name = "InvalidEntriesDownloadModelSelection", ResourceType = typeof(App_GlobalResources.Language))]
        public int Selection { get; set; }

        public InvalidEntries.FileDownloadType Type { get; set; }

        public string FilePath { get; set; }
    }
}

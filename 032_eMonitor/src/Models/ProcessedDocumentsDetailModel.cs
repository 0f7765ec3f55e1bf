/*
 * Detail page model for a processed document. It adds to DocumentDetailModel the ShowLinks and
 * PendingConciliation flags and a list of related documents, each given by key, emission type and
 * id.
 */
using System.Collections.Generic;

namespace eMonitor.Models
{
    public class ProcessedDocumentsDetailModel : DocumentDetailModel
    {
        public List<ProcessedDocumentsDetailRelatedModel> RelatedDocuments { get; set; }

        public bool ShowLinks { get; set; }

        public bool PendingConciliation { get; set; }

        public ProcessedDocumentsDetailModel()
        {
            // Starts empty, so RelatedDocuments is not null unless a caller replaces it.
            RelatedDocuments = new List<ProcessedDocumentsDetailRelatedModel>();
        }
    }

    public class ProcessedDocumentsDetailRelatedModel
    {
        public string DocumentKey { get; set; }

        public string EmissionType { get; set; }

        public long DocumentId { get; set; }
    }
}

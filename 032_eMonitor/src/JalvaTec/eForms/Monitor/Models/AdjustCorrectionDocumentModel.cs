/*
 * Carries one document under adjustment: its process and document ids, its content as raw text and
 * as HTML, and its last rejection message.
 */
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;

namespace JalvaTec.eForms.Monitor.Models
{
    public class AdjustCorrectionDocumentModel
    {
        public long ProcessId { get; set; }

        public long DocumentId { get; set; }

        public string Document { get; set; }

        public string DocumentHtml { get; set; }

        public string LastRejection { get; set; }
    }
}

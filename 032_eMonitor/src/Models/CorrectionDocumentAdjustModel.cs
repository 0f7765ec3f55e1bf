/*
 * Plain data holder for a correction document adjustment: two ids, the document as text and HTML,
 * and the last rejection.
 */
using JalvaTec.eForms.VO;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class CorrectionDocumentAdjustModel
    {
        public long Id { get; set; }
        public long DocumentId { get; set; }
        public string Document { get; set; }
        public string DocumentHtml { get; set; }
        public string LastRejection { get; set; }
    }
}

/*
 * Identifies a document for financial events: job id, document id, key and CnpjDest.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsFinancialEventsModel
    {
        public int JobId { get; set; }
        public long DocumentId { get; set; }
        public string DocumentKey { get; set; }
        public string CnpjDest { get; set; }
    }
}

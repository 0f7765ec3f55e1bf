/*
 * Pairs a numeric status Id with its Description text.
 */
using System.Web;

namespace eMonitor.Models
{
    public class DocumentStatusModel
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}

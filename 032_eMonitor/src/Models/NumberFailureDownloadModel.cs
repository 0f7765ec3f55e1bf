/*
 * Wraps a single string property, FilterXml, holding filter XML.
 */
using System.Web;

namespace eMonitor.Models
{
    public class NumberFailureDownloadModel
    {
        public string FilterXml { get; set; }
    }
}

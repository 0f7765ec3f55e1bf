/*
 * Describes one data-analysis screen action: its CSS class, title, tooltip, image URL, action and
 * a type string.
 */
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models.DataAnalysis
{
    public class DataAnalysisActionModel
    {
        public string Class { get; set; }
        public string Title { get; set; }
        public string Tooltip { get; set; }
        public string ImageUrl { get; set; }
        public string Action { get; set; }
        public string Type { get; set; }
    }
}

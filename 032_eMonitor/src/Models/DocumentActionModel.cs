/*
 * Holds one document action shown on a page, as collected in the Actions lists of the entry,
 * invalid and number-failure models.
 */
using System;
using System.Web;

namespace eMonitor.Models
{
    public class DocumentActionModel
    {
        public string Class { get; set; }
        public string Title { get; set; }
        public string Tooltip { get; set; }
        public string ImageUrl { get; set; }
        public string Action { get; set; }
        public string Option { get; set; }
        public string Type { get; set; }

        public bool IsRequiredDocument { get; set; }

        /// <summary>
        /// Starts IsRequiredDocument at true, while every string stays null.
        /// </summary>
        public DocumentActionModel()
        {
            IsRequiredDocument = true;
        }
    }
}

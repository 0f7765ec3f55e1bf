using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using JalvaTec.eFormsMessages;

namespace eMonitor.Models
{
    /// <summary>
    /// One message line in a document's detail view, with an optional link attached to its code.
    /// </summary>
    public class DocumentsDetailMessageModel
    {
        [Display(Name = "DocumentsDetailMessageModelMessage", ResourceType = typeof(Language))]
        public string Message { get; set; }

        [Display(Name = "DocumentsDetailMessageModelDate", ResourceType = typeof(Language))]
        public String Date { get; set; }

        [Display(Name = "DocumentsDetailMessageCodeModelMessage", ResourceType = typeof(Language))]
        public string MessageCode { get; set; }
        public string CodeURL { get; set; }

        /// <summary>
        /// Same rule as the grid: the code link collapses when CodeURL is null, empty or
        /// whitespace.
        /// </summary>
        public string StatusLinkVisibility
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.CodeURL) ? "collapse" : "visible";
            }
        }
        public string Status { get; set; }

        public MessageType MessageType { get; set; }

        /// <summary>The message's own date, by which the detail orders its messages.</summary>
        public DateTime CreationDate { get; set; }

        /// <summary>A message of an EPEC document still waiting for conciliation (LogDocumentMessageVO carries no such flag yet, so it stays false).</summary>
        public bool PendingConciliation { get; set; }
    }
}

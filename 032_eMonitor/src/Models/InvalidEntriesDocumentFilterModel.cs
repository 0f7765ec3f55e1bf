/*
 * Filter for the invalid entries search, extending DocumentsFilterModel with paging, a sender
 * choice, CNPJEmit, CNPJDest and an XML-only flag. The constructor taking the user's jobs hands
 * them to the base and gives Senders a single all-senders entry. The parameterless one leaves
 * Senders null, and InvalidEntriesModel.Filter fills it when the filter is assigned there.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class InvalidEntriesDocumentFilterModel : DocumentsFilterModel
    {
        public InvalidEntriesDocumentFilterModel() { }

        public int Page { get; set; }
        public int PageSize { get; set; }

        [Display(Name = "InvalidEntriesDocumentFilterModelSender", ResourceType = typeof(App_GlobalResources.Language))]
        public string Sender { get; set; }
        public SelectList Senders { get; set; }

        [Display(Name = "InvalidEntriesModelCNPJEmit", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJEmit { get; set; }

        [Display(Name = "InvalidEntriesModelCNPJDest", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJDest { get; set; }

        [Display(Name = "InvalidEntriesFilterModelOnlyDocumentsXML", ResourceType = typeof(App_GlobalResources.Language))]
        public bool OnlyDocumentsXML { get; set; }

        public InvalidEntriesDocumentFilterModel(SelectList userJobs)
            : base(userJobs) 
        {
            var senders = new[]
            {
                new { Value = "Todos", Text = App_GlobalResources.Language.DocumentsFilterAll, Integer = 0 }
            }.ToList();

            Senders = new SelectList(senders, "Value", "Text", new { Value = "Todos", Text = App_GlobalResources.Language.DocumentsFilterAll, Integer = 0 });
        }
    }
}

/*
 * Represents one row of the entry-documents grid: issuer and recipient data, number, series, dates
 * kept as preformatted strings, values, status flags and row styling. Labels come partly from
 * Language resource keys and partly from literal Portuguese texts in Display attributes. A link to
 * the status is shown or collapsed depending on whether StatusURL is filled.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using Telerik.Web.Mvc;

namespace eMonitor.Models
{
    public class EntryDocumentsGridModel
    {
        /// <summary>
        /// Row key, with no Display label, unlike the columns below.
        /// </summary>
        public long DocumentId { get; set; }

        [Display(Name = "EntryDocumentsModelCNPJ", ResourceType = typeof(Language))]
        public string CnpjEmit { get; set; }

        [Display(Name = "EntryDocumentsModelCNPJDest", ResourceType = typeof(Language))]
        public string CnpjDest { get; set; }
        [Display(Name = "EntryDocumentsModelName", ResourceType = typeof(Language))]
        public string CorporateName { get; set; }

        [Display(Name = "EntryDocumentsModelSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "EntryDocumentsModelDocNumber", ResourceType = typeof(Language))]
        public string DocNumber { get; set; }

        [Display(Name = "EntryDocumentsModelEmissionDate", ResourceType = typeof(Language))]
        public string EmissionDate { get; set; }

        /// <summary>
        /// Value is a plain double and reads 0 when unset, while TotalValueDFe below is nullable,
        /// so a row may lack that total.
        /// </summary>
        [Display(Name = "EntryDocumentsModelValue", ResourceType = typeof(Language))]
        public double Value { get; set; }

        [Display(Name = "Total (IS/IBS/CBS)")]
        public double? TotalValueDFe { get; set; }

        [Display(Name = "ProcessedDocumentsModelSEFAZStatus", ResourceType = typeof(Language))]
        public string Status { get; set; }

        public string StatusURL { get; set; }

        /// <summary>
        /// Returns the visibility value "collapse" when StatusURL is null, empty or only whitespace
        /// (for example "  "), and "visible" otherwise. It has no setter and always follows
        /// StatusURL.
        /// </summary>
        public string StatusLinkVisibility
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.StatusURL) ? "collapse" : "visible";
            }
        }

        [Display(Name = "ProcessedDocumentsModelLastEventStatus", ResourceType = typeof(Language))]
        public string LastEventStatus { get; set; }

        [Display(Name = "ProcessedDocumentsModelCold", ResourceType = typeof(Language))]
        public bool Cold { get; set; }

        [Display(Name = "Aut")]
        public bool Authorized { get; set; }

        [Display(Name = "Can")]
        public bool Cancelled { get; set; }

        [Display(Name = "Manifestação")]
        public string Manifestation { get; set; }

        public string ManifestationTitle { get; set; }

        [Display(Name = "ProcessedDocumentsModelLastInteraction", ResourceType = typeof(Language))]
        public string LastInteraction { get; set; }

        /// <summary>
        /// RowColor and IsBold carry styling for the row rather than document data.
        /// </summary>
        public string RowColor { get; set; }

        public bool IsBold { get; set; }

        [Display(Name = "Chave do documento")]
        public string DocKey { get; set; }

        [Display(Name = "Pedido de Compra")]
        public string XPed { get; set; }

        [Display(Name = "Razão Social do Destinatário")]
        public string DestName { get; set; }

        [Display(Name = "Integração")]
        public string Integration { get; set; }

        [Display(Name = "Data de integração")]
        public string DhIntegration { get; set; }

        [Display(Name = "Origem")]
        public string Origin { get; set; }

        [Display(Name = "Data de recebimento")]
        public string DhProcess { get; set; }
    }
}

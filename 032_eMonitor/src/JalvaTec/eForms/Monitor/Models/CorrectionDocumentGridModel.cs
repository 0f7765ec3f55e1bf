/*
 * Describes one row of a grid listing documents under correction. It holds the serie, number,
 * emission, status, last interaction, correction type and last rejection as preformatted strings,
 * plus corrected and resent flags. Labels come from the Language resources or from fixed
 * Portuguese text.
 */
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using System.ComponentModel.DataAnnotations;

namespace JalvaTec.eForms.Monitor.Models
{
    public class CorrectionDocumentGridModel
    {
        /// <summary>
        /// Has no Display label, unlike the visible columns; DocKey and RowColor are likewise
        /// unlabelled.
        /// </summary>
        public long DocumentId { get; set; }

        [Display(Name = "ProcessedDocumentsModelSerie", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string Serie { get; set; }

        [Display(Name = "ProcessedDocumentsModelDocNumber", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string DocNumber { get; set; }

        [Display(Name = "ProcessedDocumentsModelEmission", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string TypeEmission { get; set; }

        [Display(Name = "ProcessedDocumentsModelEmissionDate", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string EmissionDate { get; set; }

        [Display(Name = "ProcessedDocumentsModelSEFAZStatus", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string Status { get; set; }

        [Display(Name = "ProcessedDocumentsModelLastInteraction", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string LastInteraction { get; set; }

        [Display(Name = "Tipo da Correção")]
        public string CorrectionType { get; set; }

        [Display(Name = "Últ. Rejeição")]
        public string LastRejection { get; set; }

        public string DocKey { get; set; }

        [Display(Name = "Corrigido")]
        public bool Corrected { get; set; }

        [Display(Name = "Reenviado")]
        public bool Resended { get; set; }

        /// <summary>
        /// Held as plain text with no label, so whatever sets it chooses the colour string.
        /// </summary>
        public string RowColor { get; set; }
    }
}

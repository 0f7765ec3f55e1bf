/*
 * One row of the process manager grid, holding the document id plus serie, number, emission type,
 * status text, a Cold flag and the time of the last interaction. Every field except the id takes
 * its label from a ProcessedDocumentsModel resource key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class ProcessManagerGridModel
    {
        /// <summary>
        /// Unlike the other fields, DocumentId has no Display attribute and so no resource label.
        /// </summary>
        public long DocumentId { get; set; }

        [Display(Name = "ProcessedDocumentsModelSerie", ResourceType = typeof(App_GlobalResources.Language))]
        public string Serie { get; set; }

        [Display(Name = "ProcessedDocumentsModelDocNumber", ResourceType = typeof(App_GlobalResources.Language))]
        public string DocNumber { get; set; }

        [Display(Name = "ProcessedDocumentsModelEmission", ResourceType = typeof(App_GlobalResources.Language))]
        public string TypeEmission { get; set; }

        [Display(Name = "ProcessedDocumentsModelSEFAZStatus", ResourceType = typeof(App_GlobalResources.Language))]
        public string Status { get; set; }

        [Display(Name = "ProcessedDocumentsModelCold", ResourceType = typeof(App_GlobalResources.Language))]
        public bool Cold { get; set; }

        /// <summary>
        /// LastInteraction is a DateTime, so a row built without it reads DateTime.MinValue.
        /// </summary>
        [Display(Name = "ProcessedDocumentsModelLastInteraction", ResourceType = typeof(App_GlobalResources.Language))]
        public DateTime LastInteraction { get; set; }

        public ProcessManagerGridModel()
        {
        }
    }
}

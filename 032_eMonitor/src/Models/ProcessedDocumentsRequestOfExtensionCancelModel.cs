/*
 * Backs a popup for cancelling an extension request. Hidden Protocol, DocumentId, DocumentKey,
 * DateRegister and JobId identify the document and event. RequestType holds the chosen option as a
 * string. EventList carries the related events as ExtensionListModel rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsRequestOfExtensionCancelModel
    {
        #region Ocultos
        [Display(Name = "Número do protocolo")]
        public string Protocol { get; set; }
        public long DocumentId { get; set; }
        public string DocumentKey { get; set; }

        [Display(Name = "Data e Hora do evento")]
        public DateTime DateRegister { get; set; }

        public long JobId { get; set; }
        #endregion

        #region Exibicao em PopUp
        public string RequestType { get; set; }
        public SelectList RequestTypeList { get; set; }

        public List<ExtensionListModel> EventList { get; set; }
        #endregion

        /// <summary>
        /// Builds two options: Primeiro prazo with value 0 and Segundo prazo with value 1. The
        /// SelectList binds the option value to the Value field and the label to the Text field.
        /// RequestTypeList stays null until this method runs, and nothing preselects either option.
        /// </summary>
        public void LoadRequestTypes()
        {
            var items = new[]
            {
                new SelectListItem { Text = "Primeiro prazo", Value = "0" },
                new SelectListItem { Text = "Segundo prazo", Value = "1" }
            };

            RequestTypeList = new SelectList(items, "Value", "Text");
        }
    }

    /// <summary>
    /// One event row. Only EventTypeDescription, EventDate, Sequential and NumberProtocol have
    /// captions. EventId, EventType, ProcessDataId, DocumentLegacy, Itens and listItens carry no
    /// label.
    /// </summary>
    public class ExtensionListModel
    {
        public long EventId { get; set; }
        public int EventType { get; set; }

        [Display(Name = "Tipo do evento")]
        public string EventTypeDescription { get; set; }

        [Display(Name = "Data e hora")]
        public string EventDate { get; set; }

        [Display(Name = "Sequencial")]
        public string Sequential { get; set; }

        [Display(Name = "Protocolo")]
        public string NumberProtocol { get; set; }

        public long ProcessDataId { get; set; }

        public string DocumentLegacy { get; set; }

        public string Itens { get; set; }

        public string listItens { get; set; }
    }
}

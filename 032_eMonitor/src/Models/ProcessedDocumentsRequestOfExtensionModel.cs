/*
 * Backs a popup for an extension request. Hidden JobId, DocumentId and DocumentKey identify the
 * document, along with the protocol number and event time. RequestItens is a single string,
 * RequestType holds the chosen option, and the product lines sit in Itens as
 * ProcessedDocumentsRequestOfExtensionItemModel rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsRequestOfExtensionModel
    {
        #region Ocultos
        public long JobId { get; set; }
        public long DocumentId { get; set; }
        public string DocumentKey { get; set; }

        [Display(Name = "Número do protocolo")]
        public string Protocol { get; set; }

        [Display(Name = "Data e Hora do evento")]
        public DateTime DateRegister { get; set; }

        /// <summary>
        /// The caption describes two parts separated by a semicolon, but the string is not split or
        /// checked anywhere in this model.
        /// </summary>
        [Display(Name="Item;Quantidade")]
        public string RequestItens { get; set; }
        #endregion

        #region Exibicao em PopUp
        public string RequestType { get; set; }
        public SelectList RequestTypeList { get; set; }

        public List<ProcessedDocumentsRequestOfExtensionItemModel> Itens { get; set; }
        #endregion

        /// <summary>
        /// Builds the same two options as the cancel model, values 0 and 1. RequestTypeList stays
        /// null until this runs, and Itens is never initialised here, so it stays null until a
        /// caller assigns it.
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
}

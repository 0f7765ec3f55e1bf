/*
 * Download options for a processed document, built on DocumentDescriptionModel. The constructor
 * fills two fixed option lists, one of file formats and one of document models. It wraps each list
 * in a SelectList that reads the Value and Text properties of the items.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsDownloadModel : DocumentDescriptionModel
    {
        public ProcessedDocumentsDownloadModel()
            : base()
        {
            ListFormat = new List<System.Web.Mvc.SelectListItem>();

            // The format codes ori, doc, proc and pdf, in this order, are the values that Formats
            // offers; their labels are fixed Portuguese text.
            ListFormat.AddRange(new []
            { 
                new SelectListItem(){Text="Documento Original", Value="ori"},
                new SelectListItem(){Text="Documento enviado para SEFAZ", Value="doc"},
                new SelectListItem(){Text="Documento processado (Proc/ProcEvento)", Value="proc"},
                new SelectListItem(){Text="Documento PDF", Value="pdf"}
            });

            // Wraps the ListFormat just filled, so both properties describe the same four options.
            Formats = new SelectList(ListFormat, "Value", "Text");

            ListModel = new List<System.Web.Mvc.SelectListItem>();

            // The model codes env, can, cce and inu, in this order, are the values that Models
            // offers.
            ListModel.AddRange(new[] 
            { 
                new SelectListItem(){Text="Envio", Value="env"},
                new SelectListItem(){Text="Cancelamento", Value="can"},
                new SelectListItem(){Text="Carta de Correção", Value="cce"},
                new SelectListItem(){Text="Inutilização", Value="inu"}
            });

            Models = new SelectList(ListModel, "Value", "Text");
        }

        [Display(Name = "ProcessedDocumentsDownloadFormatKey", ResourceType = typeof(App_GlobalResources.Language))]
        public string FormatKey { get; set; }

        public SelectList Formats { get; set; }

        public List<SelectListItem> ListFormat { get; set; }

        [Display(Name = "ProcessedDocumentsDownloadModel", ResourceType = typeof(App_GlobalResources.Language))]
        public string DocumentModel { get; set; }

        public SelectList Models { get; set; }

        public List<SelectListItem> ListModel { get; set; }
    }
}

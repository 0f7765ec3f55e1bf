/*
 * View models for the document detail, manifestation, cancel-in-disagreement, DF-e consult and
 * download screens. DocumentDescriptionModel holds the identifying fields that the detail, consult
 * and download models inherit. The detail model's constructor prepares its message and action
 * lists and two fixed filter drop-downs. The consult and download models start with an empty
 * ListFormat for callers to fill. Some labels come from Language resources and others are literal
 * Portuguese text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using System.Linq;

namespace eMonitor.Models
{

    /// <summary>
    /// Shared identity of a document across several screens. JobId is an int here, while the
    /// correction models store job ids as long.
    /// </summary>
    public class DocumentDescriptionModel
    {
        public long DocumentId { get; set; }
        public long ProcessId { get; set; }

        [Display(Name = "DocumentDescriptionModelDocumentNumber", ResourceType = typeof(Language))]
        public string DocumentNumber { get; set; }

        [Display(Name = "DocumentDescriptionModelJobName", ResourceType = typeof(Language))]
        public string JobName { get; set; }

        public int JobId { get; set; }

        [Display(Name = "DocumentDescriptionModelDocumentKey", ResourceType = typeof(Language))]
        public string DocumentKey { get; set; }

        public string Type { get; set; }
    }

    public class DocumentDetailModel : DocumentDescriptionModel
    {
        #region Public Properties

        public List<DocumentsDetailMessageModel> Messages { get; set; }

        public List<ProcessedDocumentsDetailActionModel> Actions { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates empty Messages and Actions lists and then builds both filter lists, so every new
        /// detail model offers the same fixed options.
        /// </summary>
        public DocumentDetailModel()
        {
            Actions = new List<ProcessedDocumentsDetailActionModel>();
            Messages = new List<DocumentsDetailMessageModel>();
            InitializeFilterList();
        }
        #endregion

        private void InitializeFilterList()
        {
            var myenumfilter = new[]
            {
                new {Text = "Todos", Order = -1, Value = 0},
                new {Text = "Documentos", Order = 0, Value = 1},
                new {Text = "Eventos", Order = 1, Value = 2},
            }.ToList();

            var mylist = from x in myenumfilter orderby x.Order, x.Text select x;
            FilterList = new SelectList(mylist, "Value", "Text");

            // Order equals Value in each entry, so sorting keeps the declared sequence from
            // Download(PDF) at 0 to Rejeição at 4. FilterListConnectID starts at 0, the Value of
            // the download entry.
            var myenumfilterConnect = new[]
            {
                new {Text = "Download(PDF)", Order = 0, Value = 0},
                new {Text = "Autorização (Proc Xml)", Order = 1, Value = 1},
                new {Text = "Cancelamento (Proc Xml)", Order = 2, Value = 2},
                new {Text = "Denegação (Proc Xml)", Order = 3, Value = 3},
                new {Text = "Rejeição (InfProt Xml)", Order = 4, Value = 4},
            }.ToList();

            var mylistConnect = from x in myenumfilterConnect orderby x.Order, x.Text select x;
            FilterListConnect = new SelectList(mylistConnect, "Value", "Text");
        }

        public SelectList FilterList { get; set; }

        public int FilterListID { get; set; }

        public SelectList FilterListConnect { get; set; }

        public int FilterListConnectID { get; set; }

    }

    /// <summary>
    /// Display names here are literal strings, not resource keys. The event date and sequence
    /// number are held as strings, and EventType identifies the event kind.
    /// </summary>
    public class EntryDocumentManifestationModel
    {
        [Display(Name = "Chave")]
        public string DocumentKey { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Número sequencial do evento")]
        public string SequenceNumber { get; set; }

        public string ConfirmationAction { get; set; }

        public string EventDescription { get; set; }
        public long DocumentId { get; set; }
        public JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum EventType { get; set; }
    }

    public class EntryDocumentsCancelServiceInDisagreementModel
    {
        [Display(Name = "Chave")]
        public string DocumentKey { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        public string Observation { get; set; }
        /// <summary>
        /// Nullable, so an absent Nprot stays distinct from 0.
        /// </summary>
        public Nullable<long> Nprot { get; set; }
        public bool IsOnlyOneDocument { get; set; }
        public string CNPJToma { get; set; }
    }

    public class EntryDocumentsConsultDFeModel : DocumentDescriptionModel
    {
        /// <summary>
        /// Only ListFormat is initialized; JobList stays null until assigned.
        /// </summary>
        public EntryDocumentsConsultDFeModel() : base()
        {
            ListFormat = new List<SelectListItem>();
        }

        [Display(Name = "EntryDocumentsConsultDFeJob", ResourceType = typeof(Language))]
        public string FormatKey { get; set; }

        [Display(Name = "EntryDocumentsConsultDFeKey", ResourceType = typeof(Language))]
        public string NFeDocumentKey { get; set; }

        [Display(Name = "EntryDocumentsConsultDFeTpAmb", ResourceType = typeof(Language))]
        public string TpAmb { get; set; }

        public SelectList JobList { get; set; }

        public List<SelectListItem> ListFormat { get; set; }

        public string DownloadType { get; set; }

        public string Cnpj { get; set; }
    }

    public class EntryDocumentsDownloadModel : DocumentDescriptionModel
    {
        /// <summary>
        /// ListFormat starts empty, while Formats stays null until a caller sets it.
        /// </summary>
        public EntryDocumentsDownloadModel() : base()
        {
            ListFormat = new List<SelectListItem>();
        }

        [Display(Name = "ProcessedDocumentsDownloadFormatKey", ResourceType = typeof(Language))]
        public string FormatKey { get; set; }

        public SelectList Formats { get; set; }

        public List<SelectListItem> ListFormat { get; set; }

        public string DownloadType { get; set; }
    }
}

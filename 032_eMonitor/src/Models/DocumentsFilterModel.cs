/*
 * Holds the processed-documents search form: job type and id, status, a date range, document
 * number, series, CNPJ, recipient, ERP control, keys, value range, purchase order and print
 * options. It also holds flags that show or hide parts of the form. Both constructors build the
 * job-type dropdown, so TypeJobs is always filled. UserJobs is only set when a list is passed.
 * Labels come mostly from Language resources. The later fields use fixed Portuguese text instead.
 */
using eMonitor.App_GlobalResources;
using Foolproof;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;


namespace eMonitor.Models
{
    public class DocumentsFilterModel
    {
        /// <summary>
        /// Leaves UserJobs null.
        /// </summary>
        public DocumentsFilterModel()
        {
            InicializeTypeJobs();
        }

        public DocumentsFilterModel(SelectList userJobs)
        {
            UserJobs = userJobs;
            InicializeTypeJobs();
        }

        /// <summary>
        /// This is an int, so it always has a value once bound. AllowEmptyStrings affects only
        /// string values and changes nothing here. The Required message applies when no value
        /// arrives.
        /// </summary>
        [Display(Name = "DocumentsFilterJobType", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobTypeRequired", ErrorMessageResourceType = typeof(Language))]
        public int JobType { get; set; }

        public SelectList TypeJobs { get; set; }

        /// <summary>
        /// The same Required rules as JobType apply to this int.
        /// </summary>
        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobIdRequired", ErrorMessageResourceType = typeof(Language))]
        public int JobId { get; set; }

        public SelectList UserJobs { get; set; }

        /// <summary>
        /// The same Required rules as JobType apply to this int.
        /// </summary>
        [Display(Name = "ComplexDocumentsFilterStatusId", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "StatusDocumentsFilterModelStatusIdRequired", ErrorMessageResourceType = typeof(Language))]
        public int StatusId { get; set; }

        [Display(Name = "ComplexDocumentsFilterOnlyCurrentStatus", ResourceType = typeof(Language))]
        public bool OnlyCurrentStatus { get; set; }

        /// <summary>
        /// Foolproof checks this value against EndDate. For example, a start of March 10 with an
        /// end of March 5 fails with the DocumentsFilterStartDateGreater message.
        /// </summary>
        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(Language))]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(Language))]
        public DateTime StartDate { get; set; }

        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(Language))]
        public DateTime EndDate { get; set; }

        [Display(Name = "ComplexDocumentsFilterUseEmissionDate", ResourceType = typeof(Language))]
        public bool UseEmissionDate { get; set; }

        [Display(Name = "ComplexDocumentsFilterDocumentNumber", ResourceType = typeof(Language))]
        public string DocumentNumber { get; set; }

        [Display(Name = "ComplexDocumentsFilterSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "ComplexDocumentsFilterCNPJ", ResourceType = typeof(Language))]
        public string CNPJ { get; set; }

        [Display(Name = "ComplexDocumentsFilterDest", ResourceType = typeof(Language))]
        public string Dest { get; set; }

        /// <summary>
        /// A flag bound from the form; this class does not apply it to StartDate or EndDate itself.
        /// </summary>
        [Display(Name = "ComplexDocumentsFilterUseDateFilter", ResourceType = typeof(Language))]
        public bool UseDateFilter { get; set; }

        public bool SearchButton { get; set; }

        [Display(Name = "ComplexDocumentsFilterERPControl", ResourceType = typeof(Language))]
        public string ERPControl { get; set; }

        /// <summary>
        /// Not a labelled form field; the controller sets it to decide whether the ERP control
        /// search is offered.
        /// </summary>
        public bool AllowSearchERPControl { get; set; }

        public bool AllowDisplayColumnFilterDest { get; set; }

        /// <summary>
        /// From here on, labels are literal Portuguese strings and do not follow the Language
        /// resource culture.
        /// </summary>
        [Display(Name= "Chave do documento")]
        public string DocKey { get; set; }

        [Display(Name = "Lista de Chaves")]
        public string ListKey { get; set; }

        [Display(Name = "Ordenar impressão por número do documento")]
        public bool OrderPrintByDocumentNumber { get; set; }

        public bool RequirePrinterSelection { get; set; }

        public bool AllowDisplayPrinterOnlyLinkedUser { get; set; }

        /// <summary>
        /// The value range is kept as text, so any parsing and number-format handling happens
        /// wherever the filter is used.
        /// </summary>
        [Display(Name = "Valor Inicial")]
        public string StartingValue { get; set; }

        [Display(Name = "Valor Final")]
        public string EndingValue { get; set; }

        [Display(Name = "Pedido de Compra")]
        public string XPed { get; set; }

        [Display(Name = "Razão Social do Destinatário")]
        public string DestName { get; set; }
        #region Métodos privados

        private void InicializeTypeJobs()
        {
            // Every entry except the "all" entry has Order 1. The "all" entry, which combines
            // AllDisplayName and JobsFormSat, has Order 0.
            var list = new[]
            {
                new { Text = Language.FormsDisplayName, Value = (int)TipoJob.Forms, Order = 1 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.NFe)), Value = (int)TipoJob.NFe, Order = 1 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.CTe)), Value = (int)TipoJob.CTe, Order = 1 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.DPS)), Value = (int)TipoJob.DPS, Order = 1 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.FPS)), Value = (int)TipoJob.FPS, Order = 1 },
                new { Text = Language.FilterEntryPageTitle, Value = (int)TipoJob.Filter, Order = 1 },
                new { Text = String.Format("{0} {1}", Language.AllDisplayName, Language.JobsFormSat), Value = (int)TipoJob.Todos, Order = 0 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.MDFe)), Value = (int)TipoJob.MDFe, Order = 1 }
             }.ToList();

            // Sorting by Order puts the "all" entry first. The rest are sorted by Text. CTe, DPS,
            // FPS, MDFe and NFe use their enum names, but the Forms and Filter entries use
            // resource text, so where those two land depends on the current language.
            TypeJobs = new SelectList(list.OrderBy(x => x.Order).ThenBy(x => x.Text), "Value", "Text", new { Text = Language.AllDisplayName, Value = (int)TipoJob.Todos, Order = 0 });
        }
        #endregion
    }
}

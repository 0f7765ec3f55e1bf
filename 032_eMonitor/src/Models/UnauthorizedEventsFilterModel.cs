/*
 * Holds the search form for unauthorized events: job type and id, event id, a date range, document
 * number, series, CNPJ, recipient, ERP control, document key and Cstat. It also holds flags that
 * enable ERP control search, the recipient column and reprocessing. Both constructors build the
 * job-type dropdown, so TypeJobs is always filled. UserJobs is set only by the constructor that
 * takes a list.
 */
using eMonitor.App_GlobalResources;
using Foolproof;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;


namespace eMonitor.Models
{
    public class UnauthorizedEventsFilterModel
    {
        /// <summary>
        /// Leaves UserJobs null.
        /// </summary>
        public UnauthorizedEventsFilterModel()
        {
            InicializeTypeJobs();
        }

        public UnauthorizedEventsFilterModel(SelectList userJobs)
        {
            UserJobs = userJobs;
            InicializeTypeJobs();
        }

        /// <summary>
        /// Being an int, it is never null after binding. AllowEmptyStrings only affects strings, so
        /// the Required message applies only when no value is posted.
        /// </summary>
        [Display(Name = "DocumentsFilterJobType", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobTypeRequired", ErrorMessageResourceType = typeof(Language))]
        public int JobType { get; set; }

        public SelectList TypeJobs { get; set; }

        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobIdRequired", ErrorMessageResourceType = typeof(Language))]
        public int JobId { get; set; }

        public SelectList UserJobs { get; set; }

        /// <summary>
        /// Despite its name, this field holds the selected event. Its label and required message
        /// both refer to the event id.
        /// </summary>
        [Display(Name = "ComplexDocumentsFilterEventId", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "EventsDocumentsFilterModelEventIdRequired", ErrorMessageResourceType = typeof(Language))]
        public int StatusId { get; set; }

        /// <summary>
        /// Foolproof validates this value against EndDate and uses the
        /// DocumentsFilterStartDateGreater message when the start date is later than the end date.
        /// </summary>
        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(Language))]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(Language))]
        public DateTime StartDate { get; set; }

        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(Language))]
        public DateTime EndDate { get; set; }

        [Display(Name = "ComplexDocumentsFilterDocumentNumber", ResourceType = typeof(Language))]
        public string DocumentNumber { get; set; }

        [Display(Name = "ComplexDocumentsFilterSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "ComplexDocumentsFilterCNPJ", ResourceType = typeof(Language))]
        public string CNPJ { get; set; }

        [Display(Name = "ComplexDocumentsFilterDest", ResourceType = typeof(Language))]
        public string Dest { get; set; }

        public bool SearchButton { get; set; }

        [Display(Name = "ComplexDocumentsFilterERPControl", ResourceType = typeof(Language))]
        public string ERPControl { get; set; }

        public bool AllowSearchERPControl { get; set; }

        public bool AllowDisplayColumnFilterDest { get; set; }

        /// <summary>
        /// These two flags are not form inputs. The caller sets them to control whether
        /// reprocessing is offered for outbound and entry documents.
        /// </summary>
        public bool AllowReprocess { get; set; }

        public bool AllowReprocessEntry { get; set; }

        /// <summary>
        /// This field and Cstat use fixed Portuguese or literal labels instead of Language
        /// resources.
        /// </summary>
        [Display(Name = "Chave do documento")]
        public string DocKey { get; set; }

        [Display(Name = "Cstat")]
        public string Cstat { get; set; }

        #region Métodos privados
        private void InicializeTypeJobs()
        {
            // Each of the nine entries has a distinct Order from 0 to 8, so the options appear
            // exactly as written: all outbound jobs, all entry jobs, CTe, Entry CTe, Entry CTeOS,
            // Entry NFe, Entry MDFe, MDFe, NFe. The ThenBy on Text never changes that order.
            var list = new[]
            {
                new { Text = String.Format("{0} {1}", Language.AllDisplayName, Language.JobsFormSat), Value = (int)TipoJob.Todos, Order = 0 },
                new { Text = String.Format("{0} {1}", Language.AllDisplayName, Language.EntryJobs), Value = (int)TipoJob.TodosEntradas, Order = 1 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.CTe)), Value = (int)TipoJob.CTe, Order = 2 },
                new { Text = "Entry CTe", Value = (int)TipoJob.ECTe, Order = 3 },
                new { Text = "Entry CTeOS", Value = (int)TipoJob.ECTeOS, Order = 4 },
                new { Text = "Entry NFe", Value = (int)TipoJob.ENFe, Order = 5 },
                new { Text = "Entry MDFe", Value = (int)TipoJob.EMDFe, Order = 6 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.MDFe)), Value = (int)TipoJob.MDFe, Order = 7 },
                new { Text = System.Convert.ToString(Enum.GetName(typeof(TipoJob), TipoJob.NFe)), Value = (int)TipoJob.NFe, Order = 8 }
             }.ToList();

            // The fourth argument is the selected-value object passed to SelectList.
            TypeJobs = new SelectList(list.OrderBy(x => x.Order).ThenBy(x => x.Text), "Value", "Text", new { Text = Language.AllDisplayName, Value = (int)TipoJob.Todos, Order = 0 });
        }
        #endregion
    }
}

/*
 * Search filter for corrections. Status, MKT and reason are required selections, and the date
 * range must satisfy StartDate ≤ EndDate ≤ StartDate plus 60 days. The three SelectLists are
 * filled only by the three-argument constructor. The parameterless one leaves them null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using eMonitor.App_GlobalResources;
using Foolproof;

namespace eMonitor.Models
{
    public class CorrectionsFilterModel
    {
        /// <summary>
        /// Nullable, so Required fails when no option is posted; a plain int would default to 0 and
        /// pass.
        /// </summary>
        [Display(ResourceType = typeof(Language), Name = "ComplexDocumentsFilterStatusId")]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName = "StatusDocumentsFilterModelStatusIdRequired")]
        public int? StatusId { get; set; }

        /// <summary>
        /// The private setter lets the lists be assigned only through the constructor.
        /// </summary>
        public SelectList DocumentStatus { get; private set; }

        [Display(ResourceType = typeof(Language), Name = "CorrectionsFilterMKTId")]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName = "CorrectionsFilterMKTIdRequired")]
        public int? MKTId { get; set; }

        public SelectList MKT { get; private set; }

        [Display(ResourceType = typeof(Language), Name = "CorrectionsFilterReasonId")]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName = "CorrectionsFilterReasonIdRequired")]
        public int? ReasonId { get; set; }

        public SelectList Reason { get; private set; }

        [Display(ResourceType = typeof(Language), Name = "DocumentsFilterStartDate")]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName = "DocumentsFilterStartDateGreater")]
        public DateTime StartDate { get; set; }

        [Display(ResourceType = typeof(Language), Name = "DocumentsFilterEndDate")]
        [LessThanOrEqualTo("Limit", ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName = "CorrectionsDocumentsFilterModelRange")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Recomputed from StartDate on each read; a StartDate on day 1 allows an EndDate up to day
        /// 61 at the same time of day.
        /// </summary>
        public DateTime Limit => this.StartDate.AddDays(60);

        [Display(ResourceType = typeof(Language), Name = "ComplexDocumentsFilterDocumentNumber")]
        public string DocumentNumber { get; set; }

        [Display(ResourceType = typeof(Language), Name = "CorrectionsFilterRegister")]
        public int? Register { get; set; }

        [Display(ResourceType = typeof(Language), Name = "ComplexDocumentsFilterSerie")]

        public string Serie { get; set; }
        
        /// <summary>
        /// Neither paging field is validated, and both stay 0 when not posted.
        /// </summary>
        public int Page { get; set; }

        public int PageSize { get; set; }

        public CorrectionsFilterModel() { }

        public CorrectionsFilterModel(SelectList status, SelectList mkt, SelectList reason)
        {
            DocumentStatus = status;
            MKT = mkt;
            Reason = reason;
        }
    }
}

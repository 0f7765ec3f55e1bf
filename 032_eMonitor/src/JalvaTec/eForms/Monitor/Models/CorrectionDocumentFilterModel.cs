/*
 * Holds the search criteria for listing documents under correction: job, status, correction status
 * and type, a date range, document number, serie, CNPJ and key. Labels and error messages come
 * from the Language resources, apart from a few fixed Portuguese labels. The constructor that
 * takes a job list also presets correction status and type to their All values, while the empty
 * constructor sets nothing.
 */
using Foolproof;
using JalvaTec.eForms.Monitor.Helpers;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace JalvaTec.eForms.Monitor.Models
{
    public class CorrectionDocumentFilterModel
    {
        /// <summary>
        /// Leaves every property at its default, so UserJobs stays null and both correction ids
        /// stay 0 unless set afterwards.
        /// </summary>
        public CorrectionDocumentFilterModel()
        {
        }

        public CorrectionDocumentFilterModel(SelectList userJobs)
        {
            UserJobs = userJobs;
            // GetHashCode on an enum hashes its underlying value, which for an int-based enum
            // equals that value, so the filter starts on the All entry of each enum.
            CorrectionStatusId = LogDocumentCorrectionStatusEnum.All.GetHashCode();
            CorrectionTypeId = LogDocumentCorrectionType.All.GetHashCode();
        }

        [Display(Name = "DocumentsFilterJobType", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobTypeRequired", ErrorMessageResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public int JobType { get; set; }

        /// <summary>
        /// Being nullable, an empty selection binds to null, and Required then reports
        /// DocumentsFilterModelJobIdRequired.
        /// </summary>
        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobIdRequired", ErrorMessageResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public int? JobId { get; set; }

        /// <summary>
        /// Options for choosing JobId, supplied through the second constructor.
        /// </summary>
        public SelectList UserJobs { get; set; }

        [Display(Name = "ComplexDocumentsFilterStatusId", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "StatusDocumentsFilterModelStatusIdRequired", ErrorMessageResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public int StatusId { get; set; }

        /// <summary>
        /// Shares the status-required message with StatusId and is preset to All by the second
        /// constructor.
        /// </summary>
        [Display(Name = "Situação da Correção")]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "StatusDocumentsFilterModelStatusIdRequired", ErrorMessageResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public int CorrectionStatusId { get; set; }

        [Display(Name = "ComplexDocumentsFilterOnlyCurrentStatus", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public bool OnlyCurrentStatus { get; set; }

        /// <summary>
        /// Foolproof compares this with EndDate: a start one day after the end fails with
        /// DocumentsFilterStartDateGreater, while equal dates pass.
        /// </summary>
        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public DateTime StartDate { get; set; }

        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public DateTime EndDate { get; set; }

        [Display(Name = "ComplexDocumentsFilterDocumentNumber", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string DocumentNumber { get; set; }

        [Display(Name = "ComplexDocumentsFilterSerie", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string Serie { get; set; }

        [Display(Name = "ComplexDocumentsFilterCNPJ", ResourceType = typeof(eMonitor.App_GlobalResources.Language))]
        public string CNPJ { get; set; }

        public bool SearchButton { get; set; }

        [Display(Name = "Chave do documento")]
        public string DocKey { get; set; }

        /// <summary>
        /// This Required gives no resource message, so the default Required text applies when it
        /// fails.
        /// </summary>
        [Display(Name = "Tipo da Correção")]
        [Required(AllowEmptyStrings = false)]
        public int CorrectionTypeId { get; set; }
    }
}

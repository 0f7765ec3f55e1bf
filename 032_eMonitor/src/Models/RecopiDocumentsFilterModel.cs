/*
 * Search filter for Recopi documents by job, status, date range, internal id, and source and
 * destiny CNPJ. The jobs come in through the constructor, while the status options are rebuilt
 * from RecopiStatusEnum on every read of StatusList. Validation attributes mark JobId and StatusId
 * as required and use Foolproof to check that StartDate is not after EndDate, with messages taken
 * from the Language resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class RecopiDocumentsFilterModel
    {
        /// <summary>
        /// Leaves UserJobs null; only the other constructor sets it.
        /// </summary>
        public RecopiDocumentsFilterModel()
        {
        }

        public RecopiDocumentsFilterModel(SelectList userJobs)
        {
            UserJobs = userJobs;
        }

        [Display(Name = "RecopiFilterJobId", ResourceType = typeof(App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "RecopiFilterModelJobIdRequired")]
        public int JobId { get; set; }

        public SelectList UserJobs { get; set; }

        [Display(Name = "RecopiFilterStatusId", ResourceType = typeof(App_GlobalResources.Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "RecopiFilterModelStatusIdRequired")]
        public int StatusId { get; set; }

        /// <summary>
        /// There is no backing field: each read calls GetDocumentStatus and returns a new
        /// SelectList.
        /// </summary>
        public SelectList StatusList
        {
            get { return GetDocumentStatus(); }
        }

        /// <summary>
        /// Foolproof compares this value with the EndDate property. For example, a StartDate on the
        /// 10th with an EndDate on the 5th fails with the RecopiFilterStartDateGreater message,
        /// while equal dates pass.
        /// </summary>
        [Display(Name = "RecopiFilterStartDate", ResourceType = typeof(App_GlobalResources.Language))]
        [Foolproof.LessThanOrEqualTo("EndDate",ErrorMessageResourceType = typeof(App_GlobalResources.Language), ErrorMessageResourceName = "RecopiFilterStartDateGreater")]
        public DateTime StartDate { get; set; }

        [Display(Name = "RecopiFilterEndDate", ResourceType = typeof(App_GlobalResources.Language))]
        public DateTime EndDate { get; set; }

        [Display(Name = "RecopiFilterInternalId", ResourceType = typeof(App_GlobalResources.Language))]
        public string InternalId { get; set; }

        [Display(Name = "RecopiFilterCNPJSource", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJSource { get; set; }

        [Display(Name = "RecopiFilterDestiny", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJDestiny { get; set; }

        public bool SearchButton { get; set; }

        /// <summary>
        /// Builds the status options in a fixed order with All first. Each RecopiStatusEnum
        /// member's number becomes the option value through the Id field, and a Portuguese
        /// description becomes its text.
        /// </summary>
        public SelectList GetDocumentStatus()
        {
          
            List<DocumentStatusModel> status = new List<DocumentStatusModel>();

            status.AddRange(new[]
            {
                new DocumentStatusModel() { Id = (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.All, Description = "Todos" },
                new DocumentStatusModel() { Id = (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.InProcess, Description = "Em processamento" },
                new DocumentStatusModel() { Id = (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.Error, Description = "Erro no processamento" },
                new DocumentStatusModel() { Id = (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.Rejected, Description = "Rejeitado" },
                new DocumentStatusModel() { Id = (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.NotProcessed, Description = "Não processado" },
                new DocumentStatusModel() { Id = (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.Processed, Description = "Processado" },
            });

            return new SelectList(status, "Id", "Description");
        }

    }
}

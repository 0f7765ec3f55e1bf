/*
 * View models for the correction screens: a correction row with its filters, a rejection code and
 * description pair, an export date range, mapped corrections (tag and value fields grouped under a
 * literal) and unmapped corrections (a field name with old and new values). Display labels are
 * resolved from the Language resources. Constructors fill some collections and defaults. Lookup
 * lists such as MKTList, Reason, Groups and Fields stay null until a caller assigns them.
 */
using JalvaTec.eForms.Services.Business.SELDERIX;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using eMonitor.App_GlobalResources;

namespace eMonitor.Models
{
    /// <summary>
    /// Inherits GridModel parameterized by its own type. Its instances hold one correction's
    /// identifiers, dates and status flags, and the Status, MKTList and Reason lists supply filter
    /// drop-downs.
    /// </summary>
    public class CorrectionsModel : GridModel<CorrectionsModel>
    {
        public long Id { get; set; }
        public int MKT { get; set; }

        [Display(Name = "CorrectionsModelRegister", ResourceType = typeof(Language))]
        public int Register { get; set; }

        [Display(Name = "CorrectionsModelSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "CorrectionsModelDocNumber", ResourceType = typeof(Language))]
        public string DocNumber { get; set; }

        [Display(Name = "CorrectionsModelEmissionDate", ResourceType = typeof(Language))]
        public DateTime EmissionDate { get; set; }

        [Display(Name = "CorrectionsModelReturnDate", ResourceType = typeof(Language))]
        public DateTime ReturnDate { get; set; }

        [Display(Name = "CorrectionsModelCStat", ResourceType = typeof(Language))]
        public int CStat { get; set; }

        [Display(Name = "CorrectionsModelResent", ResourceType = typeof(Language))]
        public bool Resent { get; set; }

        [Display(Name = "CorrectionsModelCorrected", ResourceType = typeof(Language))]
        public bool Corrected { get; set; }

        [Display(Name = "CorrectionsModelDescription", ResourceType = typeof(Language))]
        public string Description { get; set; }


        public long ProcessId { get; set; }
        public long OriginalProcessId { get; set; }
        public string DocumentKey { get; set; }
        public long JobId { get; set; }
        public long ThreadJobId { get; set; }

        public SELDERIXFrontEndStatusVO DocumentStatus { get; set; }

        public List<DocumentActionModel> Actions { get; set; }

        public SelectList Status { get; set; }
        public SelectList MKTList { get; set; }

        public SelectList Reason { get; set; }

        public CorrectionsModel()
            : base()
        {
            var results = new List<DocumentStatusModel>();

            results.AddRange(new[] {
                new DocumentStatusModel { Id = 0, Description = "Todos" },
                new DocumentStatusModel { Id = 2, Description = "Corrigidas" },
                new DocumentStatusModel { Id = 1, Description = "Não Corrigidas" },
                new DocumentStatusModel { Id = 5, Description = "Reenviadas" }

            });

            Status = new SelectList(results, "Id", "Description");
        }
    }

    public class CorrectionsRejectionModel
    {
        [Display(Name = "CorrectionsRejectionModelCStat", ResourceType = typeof(Language))]
        public int CStat { get; set; }

        [Display(Name = "CorrectionsRejectionModelDescription", ResourceType = typeof(Language))]
        public string Description { get; set; }
    }

    public class CorrectionsExportModel
    {
        public ExportKind Kind { get; set; }

        [Display(Name = "CorrectionsExportModelExportStartDate", ResourceType = typeof(Language))]
        public DateTime ExportStartDate { get; set; }

        [Display(Name = "CorrectionsExportModelExportEndDate", ResourceType = typeof(Language))]
        public DateTime ExportEndDate { get; set; }

        /// <summary>
        /// Defaults to a correction export covering the last day in local time. For example, a
        /// model built at 10:00 spans 10:00 yesterday to 10:00 today. Both ends come from a single
        /// DateTime.Now read, so the span is exactly one day.
        /// </summary>
        public CorrectionsExportModel()
        {
            this.Kind = ExportKind.Correction;
            var now = DateTime.Now;
            ExportStartDate = now.AddDays(-1);
            ExportEndDate = now;
        }
    }

    public class MappedCorrectionFieldModel
    {
        public string Tag { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// A missing Value fails validation with this fixed Portuguese message rather than a
        /// resource string. MaxLenght below is plain data that no attribute here enforces.
        /// </summary>
        [Required(ErrorMessage = "Valor(es) obrigatório(s)")]
        public string Value { get; set; }
        public int MaxLenght { get; set; }
    }

    public class MappedCorrectionModel
    {
        public long Id { get; set; }

        [Display(Name = "MappedCorrectionModelGroup", ResourceType = typeof(Language))]
        public string Group { get; set; }

        public string Literal { get; set; }

        public List<MappedCorrectionFieldModel> Fields { get; set; }

        /// <summary>
        /// Starts with an empty Fields list, so callers can add fields at once.
        /// </summary>
        public MappedCorrectionModel()
        {
            Fields = new List<MappedCorrectionFieldModel>();
        }
    }

    public class UnmappedCorrectionDetailModel
    {
        [Required]
        [Display(Name = "UnmappedCorrectionDetailModelFieldName", ResourceType = typeof(Language))]
        public string FieldName { get; set; }

        public string GroupName { get; set; }

        [Required]
        [Display(Name = "UnmappedCorrectionDetailModelOldValue", ResourceType = typeof(Language))]
        public string OldValue { get; set; }

        [Required]
        [Display(Name = "UnmappedCorrectionDetailModelNewValue", ResourceType = typeof(Language))]
        public string NewValue { get; set; }

        [Display(Name = "UnmappedCorrectionDetailModelNotes", ResourceType = typeof(Language))]
        public string Notes { get; set; }

        /// <summary>
        /// Nullable so an unselected drop-down binds as null, which Required then rejects; FieldId
        /// below follows the same pattern.
        /// </summary>
        [Required]
        [Display(Name = "UnmappedCorrectionDetailModelGroupId", ResourceType = typeof(Language))]
        public int? GroupId { get; set; }

        public SelectList Groups { get; set; }

        [Required]
        [Display(Name = "UnmappedCorrectionDetailModel", ResourceType = typeof(Language))]
        public int? FieldId { get; set; }

        public SelectList Fields { get; set; }
    }

    public class UnmappedCorrectionModel
    {
        public long Id { get; set; }

        public string FileContent { get; set; }

        public List<SchemaDocumentsDetailModel> Errors { get; set; }

        public List<UnmappedCorrectionDetailModel> Detail { get; set; }

        /// <summary>
        /// New models carry empty content and empty Errors and Detail lists rather than nulls.
        /// </summary>
        public UnmappedCorrectionModel()
        {
            FileContent = string.Empty;
            Errors = new List<SchemaDocumentsDetailModel>();
            Detail = new List<UnmappedCorrectionDetailModel>();
        }
    }
}

/*
 * Backs a reprocess choice for one DocumentId or a list in DocumentsIds. EmissionType holds the
 * chosen ReprocessEmissionType and uses a resource key as its caption. The Show flags are set by
 * the caller and mark which reprocess options apply.
 */
using JalvaTec.eForms.VO.Monitor;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class ProcessedDocumentsReprocessModel
    {
        public long DocumentId { get; set; }

        public List<long> DocumentsIds { get; set; }

        [Display(Name = "ProcessedDocumentsReprocessSelection", ResourceType = typeof(App_GlobalResources.Language))]
        public ReprocessEmissionType EmissionType { get; set; }

        public bool ShowNormal { get; set; }
        public bool ShowSVC { get; set; }
        public bool ShowEpec { get; set; }
        public bool ShowFsda { get; set; }
        public bool ShowCancel { get; set; }
        public bool ShowCC { get; set; }
        public bool ShowInut { get; set; }
        public bool ShowMdfeContingency { get; set; }
        public bool ShowCloses { get; set; }
        public bool ShowInclusions { get; set; }
        public bool ShowMultiModal { get; set; }
        public bool ShowDeliveryReceipt { get; set; }
        public bool ShowCancelDeliveryReceipt { get; set; }
        public bool ShowFs { get; set; }
        public bool ShowOffline { get; set; }
        public bool ShowPaymentAlteration { get; set; }
        public bool ShowInsucess { get; set; }
        public bool ShowCancelInsucess { get; set; }

        /// <summary>
        /// Sets nothing. DocumentsIds stays null, every Show flag stays false and EmissionType
        /// keeps its enum default, so any option that should appear must be switched on explicitly.
        /// </summary>
        public ProcessedDocumentsReprocessModel()
        {

        }
    }
}

/*
 * Holds one row of the processed-documents grid. Captions come from two sources. Display names
 * with a ResourceType are keys looked up in App_GlobalResources.Language, so those headers follow
 * the resource culture. The remaining captions are fixed Portuguese text. DocumentId, DocKey,
 * StatusURL, ManifestationTitle, RowColor and IsBold have no caption; they carry row identity and
 * extra display data rather than a labelled value.
 */
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class ProcessedDocumentsGridModel
    {
        public long DocumentId { get; set; }

        #region Lang
        [Display(Name = "ProcessedDocumentsModelSerie", ResourceType = typeof(App_GlobalResources.Language))]
        public string Serie { get; set; }

        [Display(Name = "ProcessedDocumentsModelDocNumber", ResourceType = typeof(App_GlobalResources.Language))]
        public string DocNumber { get; set; }

        [Display(Name = "ProcessedDocumentsModelEmitCNPJ", ResourceType = typeof(App_GlobalResources.Language))]
        public string EmitCNPJ { get; set; }

        [Display(Name = "ProcessedDocumentsModelEmission", ResourceType = typeof(App_GlobalResources.Language))]
        public string TypeEmission { get; set; }

        [Display(Name = "ProcessedDocumentsModelEmissionDate", ResourceType = typeof(App_GlobalResources.Language))]
        public string EmissionDate { get; set; }

        [Display(Name = "ProcessedDocumentsModelSEFAZStatus", ResourceType = typeof(App_GlobalResources.Language))]
        public string Status { get; set; }
        public string StatusURL { get; set; }
        /// <summary>
        /// Converts StatusURL into a CSS visibility word, which a view can bind directly to a
        /// style. Null, empty or whitespace-only gives collapse, and any other text gives visible.
        /// For example, an empty StatusURL yields collapse.
        /// </summary>
        public string StatusLinkVisibility
        {
            get
            {
                return string.IsNullOrWhiteSpace(StatusURL) ? "collapse" : "visible";
            }
        }

        [Display(Name = "ProcessedDocumentsModelLastEventStatus", ResourceType = typeof(App_GlobalResources.Language))]
        public string LastEventStatus { get; set; }

        /// <summary>
        /// Cold and Printed are plain bools, so every row carries a definite true or false and
        /// cannot be left unknown.
        /// </summary>
        [Display(Name = "ProcessedDocumentsModelCold", ResourceType = typeof(App_GlobalResources.Language))]
        public bool Cold { get; set; }

        [Display(Name = "ProcessedDocumentsModelForms", ResourceType = typeof(App_GlobalResources.Language))]
        public bool Printed { get; set; }

        [Display(Name = "ProcessedDocumentsModelDPECEPEC", ResourceType = typeof(App_GlobalResources.Language))]
        public string DPECEPEC { get; set; }

        [Display(Name = "Manifestação")]
        public string Manifestation { get; set; }
        public string ManifestationTitle { get; set; }

        [Display(Name = "ProcessedDocumentsModelLastInteraction", ResourceType = typeof(App_GlobalResources.Language))]
        public string LastInteraction { get; set; }

        public string RowColor { get; set; }

        public bool IsBold { get; set; }

        [Display(Name = "ProcessedDocumentsModelDest", ResourceType = typeof(App_GlobalResources.Language))]
        public string Dest { get; set; }

        [Display(Name = "Controle do ERP")]
        public string ErpControl { get; set; }

        [Display(Name = "Últ. Rejeição")]
        public string LastRejection { get; set; }
        #endregion

        public string DocKey { get; set; }

        [Display(Name = "Corrigido")]
        public bool Corrected { get; set; }

        [Display(Name = "Reenviado")]
        public bool Resended { get; set; }

        /// <summary>
        /// Nullable, so a row can have no total at all instead of showing zero. It is a double, so
        /// it holds a binary floating-point value rather than a decimal.
        /// </summary>
        [Display(Name = "Vlr. Total (R$)")]
        public double? TotalValue { get; set; }

        [Display(Name = "Total (IS/IBS/CBS)")]
        public double? TotalValueDFe { get; set; }

        [Display(Name = "Pedido de Compra")]
        public string XPed { get; set; }

		[Display(Name = "Razão Social do Destinatário")]
		public string DestName { get; set; }

        [Display(Name = "Tipo da Correção")]
        public string CorrectionType { get; set; }
	}
}

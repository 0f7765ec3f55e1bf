/*
 * Describes an NF-e entry job through the job fields inherited from TorrelioEntryJobVO, its NF-e
 * connections and integration and negative manifestation flags, and a nested XMLEntryNFeConfigVO
 * that holds the XML options. Creating the job builds its config, so the XMLEntryConfigVO
 * constructor runs first and the nested constructor then overrides or adds NF-e defaults. The
 * config can be copied with Clone, which copies fields only one level deep.
 */
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
	/// <summary>
	/// Settings for an NF-e entry job. Kind is fixed to the EntryNFe job type. EventConnections and
	/// XMLConfig start non-null. The SVCAN and SVCRS connections and PowerBIConfig stay null until
	/// assigned.
	/// </summary>
	public class TorrelioEntryNFeJobVO : TorrelioEntryJobVO
    {
        public TorrelioEntryNFeJobVO ()
        {
            // Starts as an empty list, so callers can add event connections without a null check.
            EventConnections = new List<NfeConnectionVO>();
            UFDestConsult = 0;
            // Kind is stored through the enum's GetHashCode, so renumbering TorrelioJobType
            // changes the value this job keeps.
            kind = TorrelioJobType.EntryNFe.GetHashCode();
            XMLConfig = new XMLEntryNFeConfigVO();
        }

        public XMLEntryNFeConfigVO XMLConfig { get; set; }

        public NfeConnectionVO SVCANNFeConnection { get; set; }

        public NfeConnectionVO SVCRSNFeConnection { get; set; }

		public List<NfeConnectionVO> EventConnections { get; set; }

        public bool AutomaticKnowledgeForNegatives { get; set; }

		public bool IntegrateWithTORRELIOConnect { get; set; }

        public bool IntegrateManifestResend { get; set; }

		public int UFDestConsult { get; set; }

        public bool UpdateDocumentsForNegativeManifestation { get; set; }

        public PowerBIConfig PowerBIConfig { get; set; }

		/// <summary>
		/// NF-e XML options built on XMLEntryConfigVO. Besides its own lists it inherits CnpjList,
		/// CnpjBlockList and EventsNotifications, all created by the base constructor.
		/// </summary>
		public class XMLEntryNFeConfigVO : XMLEntryConfigVO, System.ICloneable
		{
            /// <summary>
            /// Runs after the base constructor and after the CFOPCombinations initializer. The
            /// three DontIntegrate flags start true and NegativeManifestationDays starts at 30;
            /// WSAuditorReceipt starts with a fixed service address and RawData with an empty
            /// string, while AuditorUser, AuditorPassword, CCe and the formulary names stay null.
            /// The zero and false assignments restate the type defaults.
            /// </summary>
            public XMLEntryNFeConfigVO()
            {
                this.DontIntegrateNFCI = true;
                this.DontIntegrateIndIntermed = true;
                this.DontIntegrateNT2015003 = true;
                this.ReturnNItemOnTxtLayout = false;
                this.NFeColdConnectionID = 0;
                this.FormsConnectionId = 0;
                this.PrinterId = 0;
                this.QtyItemsFormulary2 = 0;
                this.QtyItemsFormulary1 = 0;
                this.WSAuditorReceipt = "http://dfe.systax.com.br/WCFSystax_valid_NFe_basic/Systax_valid_NFe_basic.svc?wsdl";
                this.IncentiveZoneCnpjList = new List<string>();
                this.NegativeManifestationDays = 30;
                this.ValidateCnpjTransporter = false;
                this.DFeConsultIntegrateDocumentsOnly = false;
                this.BlockOperationConfirmEvent = false;
                this.RawData = "";                
                this.ProcNFeDistDFeLayout = false;
            }
			
			public bool ValidateCnpjTransporter { get; set; }

			public bool DontIntegrateNFCI { get; set; }

            public bool DontIntegrateIndIntermed { get; set; }

            public bool DontIntegrateNT2015003 { get; set; }

			public bool UseAuditorNFe { get; set; }

			public bool IgnoreMedicalData { get; set; }

			public bool UseDocTransferAuditorNFe { get; set; }

			public string WSAuditorReceipt { get; set; }

			public string AuditorUser { get; set; }

			public string AuditorPassword { get; set; }

			public bool UseAutomaticNegativeManifestation { get; set; }

			public bool DoNotGenerateNegativeManifestationForRefundDocument { get; set; }

			public bool UseCFOPCombinationForNegativeManifestation { get; set; }

			/// <summary>
			/// Its initializer creates the list on every instance, so it is non-null even before
			/// the constructor body runs.
			/// </summary>
			public List<KeyValuePair<string, string>> CFOPCombinations { get; set; } = new List<KeyValuePair<string, string>>();

			public int NegativeManifestationInterval { get; set; }

			public int NegativeManifestationDays { get; set; }

			public int NegativeManifestationInternalInterval { get; set; }

			public int NegativeManifestationInterstateInterval { get; set; }

			public int NegativeManifestationZoneIncentiveInterval { get; set; }

			public bool TORRELIOSpaceDataAnalysis { get; set; }

			public bool TORRELIOSpaceFinancialReconciliation { get; set; }

			public List<string> IncentiveZoneCnpjList { get; set; }

			public string Formulary1 { get; set; }

			public string Formulary2 { get; set; }

			public string FormularyCCe { get; set; }

			public int QtyItemsFormulary1 { get; set; }

			public int QtyItemsFormulary2 { get; set; }

			public bool DFeConsultIntegrateDocumentsOnly { get; set; }

            public bool AutomaticXMLDownload { get; set; }

            public int NFeColdConnectionID { get; set; }

			public bool BlockOperationConfirmEvent { get; set; }

			public int PrinterId { get; set; }

			public int FormsConnectionId { get; set; }

			public string RawData { get; set; }
			
			public bool PrintEntryDocuments { get; set; }

			public bool ReturnNItemOnTxtLayout { get; set; }

			public int FormularyType { get; set; }

			public string CCe { get; set; }

			public string FormularyLandscape1 { get; set; }

			public int QtyItemsFormularyLandscape1 { get; set; }

			public string FormularyLandscape2 { get; set; }

			public int QtyItemsFormularyLandscape2 { get; set; }

			public string PortraitWithoutDeliveryOrWithdraw1 { get; set; }

			public string PortraitWithoutDeliveryOrWithdraw2 { get; set; }

			public string LandscapeWithoutDeliveryOrWithdraw1 { get; set; }

			public string LandscapeWithoutDeliveryOrWithdraw2 { get; set; }

			public int QtyItemsPortraitWithoutDeliveryOrWithdraw1 { get; set; }

			public int QtyItemsPortraitWithoutDeliveryOrWithdraw2 { get; set; }

			public int QtyItemsLandscapeWithoutDeliveryOrWithdraw1 { get; set; }

			public int QtyItemsLandscapeWithoutDeliveryOrWithdraw2 { get; set; }

			public bool ProcNFeDistDFeLayout { get; set; }

			public int DynamicFieldLandscapeId { get; set; }

			public int InfAdicPrintBreaker { get; set; }

			public int InfAdicPrintBreakerLandscape { get; set; }

			//Métodos
			public object Clone()
			{
				// MemberwiseClone copies one level only. Value and string properties act as
				// copies, but the copy shares the same CFOPCombinations, IncentiveZoneCnpjList,
				// CnpjList, CnpjBlockList and EventsNotifications objects. For example, after c =
				// (XMLEntryNFeConfigVO)cfg.Clone(), c.CnpjList.Add(x) also grows cfg.CnpjList.
				return MemberwiseClone();
			}
        }
    }
}

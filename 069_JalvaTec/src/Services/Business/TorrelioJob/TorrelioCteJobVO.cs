using System.Collections.Generic;
using log4net;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.ADe;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.VO.Printer;

namespace JalvaTec.Services.Business.TorrelioJob
{    
    /// <summary>
    /// Settings for a transport-document job: portrait and landscape layouts, EPEC, SVC, ADe and
    /// offline contingency, tax-authority events, B2B e-mail bodies and reporting.
    /// </summary>
    public class TorrelioCteJobVO : TORRELIOEletronicJobVO
    {
        /// <summary>
        /// This property forwards to the inherited DFeCNPJs, so code that holds the object as
        /// TORRELIOEletronicJobVO reads the same list.
        /// </summary>
        public new List<string> DFeCNPJs { get { return base.DFeCNPJs; } set { base.DFeCNPJs = value; } }
        public ADeQueues ADeQueues { get; set; }
        public bool UseADe { get; set; }
        public string EventsJobKey { get; set; }               
        public bool UseEPEC { get; set; }
        public bool UseOffline { get; set; }
        public bool AutomateNullifyEPEC { get; set; }
        public bool AutomateAlternativeContingencyDocumentsGeneration { get; set; }
        public bool ReuseSerieNDocEPEC { get; set; }
        public bool GenerateADeIntegration { get; set; }
        public string ADeToken { get;  set; }       
        public string ADeVersion { get; set; }
        public int ContingencyType { get; set; }
        public ADeContingencyOptionEnum ADeContingencyOption { get; set; }
        public bool HideRemDocuments { get; set; }
        public bool NotPrintDetVag { get; set; }
        public bool AddQRCodeValue { get; set; }
        /// <summary>
        /// This also forwards to an inherited property of the same name, so the value read is the
        /// same whether the object is used through this type or through the base type.
        /// </summary>
        public new bool ValidateUFBeforeSend { get { return base.ValidateUFBeforeSend; } set { base.ValidateUFBeforeSend = value; } }
        
        public FormularyCTe FormularyCTe { get; set; }
        public FormularyCTe ContingencyFormularyCTe { get; set; }
        public bool AddvICMSSTOnEPEC { get; set; }
        public int TotalPrint { get; set; }
        public string InitialTag { get; set; }
        public string FinalTag { get; set; }
        public string RawData { get; set; }
        public string RawDataContingency { get; set; }
        public string PjlHeaderCTe { get; set; }
        public string PjlFooterCTe { get; set; }
        public JalvaTec.eForms.VO.Printer.PrinterVO Printer { get; set; }
        public JalvaTec.eForms.VO.Printer.PrinterVO PrinterContingency { get; set; }

        public int B2BBodySubjectId { get; set; }
        public int B2BCancBodySubjectId { get; set; }

        public bool CalculateContingencyDate { get; set; }
        public CteConnectionVO SVCConnection { get; set; }
        public CteConnectionVO EPECConnection { get; set; }
        public bool UseSVC { get; set; }
        public SVCKindEnum SvcKind { get; set; }
        public bool AutomateContingencyDocumentsGenerationSendSVC { get; set; }
        public bool AutomateNullifySVC { get; set; }
        public bool ReuseSerieAndNDocSVC { get; set; }
        public int SVCReturnTimeOut { get; set; }
        public bool AutomateCanInuSVC { get; set; }
        public bool AutomateContingencyDocumentsGenerationReturnSVC { get; set; }
        public bool PrintCCe { get; set; }
        public bool SearchColdDoc { get; set; }
        public EventsExecutorVO EventsExecutor { get; set; }
        public bool IntegrateCancEventsAsCanc { get; set; }

        /// <summary>
        /// Tempo em minutos para ficar tentando reconectar o Pool de Conexão, apenas em caso de falha de comunicação
        /// </summary>
        public int ConnectionOfflineTime { get; set; }
        public int ReconsultInterval { get; set; }
        public int ResendInterval { get; set; }

        /// <summary>
        /// Read-only and always true, so no configuration can switch this control off.
        /// </summary>
        public bool EnableSefazUnstableControl
        {
            get
            {
                return true;
            }
        }

        public bool IntegrateCodeBarFsda { get; set; }

        public bool AutomateIfOnlySvcIsActive { get; set; }

        /// <summary>
        /// Faz a integracao com consultar cadastro de contribuintes para o remetente do documento.
        /// </summary>
        public bool CreateUserForRem { get; set; }        
        /// <summary>
        /// Faz a integracao com consultar cadastro de contribuintes para o expedidor do documento.
        /// </summary>
        public bool CreateUserForExped { get; set; }
        /// <summary>
        /// Faz a integracao com consultar cadastro de contribuintes para o recebedor do documento
        /// </summary>
        public bool CreateUserForReceb { get; set; }
        /// <summary>
        /// Faz a integracao com consultar cadastro de contribuintes para o destinatario do documento.
        /// </summary>
        public bool CreateUserForDest { get; set; }

        /// <summary>
        /// The constructor does not set this or the two print breakers below. It starts null and
        /// they start at 0 until configured.
        /// </summary>
        public string InfCteComplxObsLineBreakerCharacters { get; set; }

        /// <summary>
        /// Total de impressoes para impressao da via de contingencia EPEC
        /// </summary>
        public int ContingencyEPECTotalPrint { get; set; }

        public bool UseFSDA { get; set; }

        public bool SendDeliveryReceiptImageByB2B { get; set; }

        public PowerBIConfig PowerBIConfig { get; set; }
        public short FormularyType { get; set; }

        public FormularyCTe FormularyCTeLandscape { get; set; }
        public FormularyCTe ContingencyFormularyCTeLandscape { get; set; }
        public int InfCteComplxObsPrintBreaker { get; set; }
        public int InfCteComplxObsPrintBreakerLandscape { get; set; }

        public string EpecContingencySeries { get; set; }

        /// <summary>
        /// Defaults are FormularyType 1, ContingencyType 4, ADe contingency set to wait for ADe,
        /// ReconsultInterval 10, ResendInterval 20, FSDA integration off and sync parallelism 10.
        /// All four layouts start non-null. The SVC and EPEC connections, both printers,
        /// PowerBIConfig and ADeQueues stay null until set.
        /// </summary>
        public TorrelioCteJobVO()
        {
            B2BBodySubjectId = eForms.VO.Util.InitField.iNumberOpt;
            B2BCancBodySubjectId = eForms.VO.Util.InitField.iNumberOpt;
            PjlFooterCTe = eForms.VO.Util.InitField.iTextOpt;
            PjlHeaderCTe = eForms.VO.Util.InitField.iTextOpt;
            RawDataContingency = eForms.VO.Util.InitField.iTextOpt;
            RawData = eForms.VO.Util.InitField.iTextOpt;
            FinalTag = eForms.VO.Util.InitField.iTextOpt;
            InitialTag = eForms.VO.Util.InitField.iTextOpt;
            TotalPrint = eForms.VO.Util.InitField.iNumberOpt;
            this.ContingencyFormularyCTe = new FormularyCTe();
            this.FormularyCTe = new FormularyCTe();
            this.ContingencyFormularyCTeLandscape = new FormularyCTe();
            this.FormularyCTeLandscape = new FormularyCTe();
            this.FormularyType = 1;
            this.DFeCNPJs = new List<string>();
            this.ADeContingencyOption = ADeContingencyOptionEnum.WaitADe;
            this.ContingencyType = 4;
            this.EventsJobKey = eForms.VO.Util.InitField.iTextOpt;

            this.ReconsultInterval = 10;
            this.ResendInterval = 20;
            this.IntegrateCodeBarFsda = false;
            this.UseFSDA = false;
            this.SyncParalelism = 10;
        }

        static object _lockCTeThread = new object();        
    }
}

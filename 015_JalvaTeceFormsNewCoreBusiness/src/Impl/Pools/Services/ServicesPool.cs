/*
 * Collects the business services behind one object, one auto-property per service interface, so
 * code holding the pool can reach any of them by property name instead of receiving each service
 * separately. The class has no constructor and no logic: every property starts as null and stays
 * so until something assigns it, and reads return whatever was last set. Members with the same
 * names, such as ProcessService, LogDocumentService, LogDocumentMessageService, EventService and
 * ProcessDataService, are what the cold event processor below calls through its _servicesPool
 * member.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ContingencySeries;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Email;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogFilterDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Logo;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Messages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Printer;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.RelatedDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.User;
using JalvaTec.eForms.New.Core.Business.Impl.Pools.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Automate;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Formulary;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.FormularySettings;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.InputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ProcessData;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.TechnicalManager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazStatusConsult;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazServiceStatus;

namespace JalvaTec.eForms.New.Core.Business.Impl.Pools.Services
{
    /// <summary>
    /// Implements IServicesPool purely through public get/set auto-properties; nothing validates or
    /// lazily creates a service, so reading a property that was never assigned returns null and
    /// fails only when a method is invoked on it.
    /// </summary>
    public class ServicesPool : IServicesPool
    {
        /// <summary>
        /// Every setter is public, so any holder of the pool can replace a service after wiring,
        /// and all later readers see the replacement.
        /// </summary>
        public IAutomateService AutomateService { get; set; }
        public IBatchService BatchService { get; set; }
        public IContingencySeriesService ContingencySeriesService { get; set; }
        public IDynamicDatabaseInputService DynamicDatabaseInputService { get; set; }
        public IColdConnectionService ColdConnectionService { get; set; }
        public IEmailAccountService EmailAccountService { get; set; }
        public IEventBatchService EventBatchService { get; set; }
        public IEventService EventService { get; set; }
        public IFormsConnectionService FormsConnectionService { get; set; }
        public IFormularyService FormularyService { get; set; }
        public IFormularySettingsService FormularySettingsService { get; set; }
        public IInputConnectionService InputConnectionService { get; set; }
        public IInstanceService InstanceService { get; set; }
        public IIntegrationService IntegrationService { get; set; }
        public IJobService JobService { get; set; }
        /// <summary>
        /// The log-document services for actions, messages, prints, documents and statuses are held
        /// separately; the cold event processor's Recovery uses LogDocumentService to load a log
        /// document and LogDocumentMessageService to record an error message against it.
        /// </summary>
        public ILogDocumentActionService LogDocumentActionService { get; set; }
        public ILogDocumentMessageService LogDocumentMessageService { get; set; }
        public ILogDocumentPrintService LogDocumentPrintService { get; set; }
        public ILogDocumentService LogDocumentService { get; set; }
        public ILogDocumentStatusService LogDocumentStatusService { get; set; }
        public ILogFilterDocumentService LogFilterDocumentService { get; set; }
        public ILogoService LogoService { get; set; }
        public IMessagesService MessagesService { get; set; }
        public ITorrelioLinkComponentService TorrelioLinkComponentService { get; set; }
        /// <summary>
        /// The output connection services are generic interfaces closed over OutputConnectionVO and
        /// OutputConnectionStatusVO, so only implementations built for those value types fit these
        /// properties.
        /// </summary>
        public IOutputConnectionService<OutputConnectionVO> OutputConnectionService { get; set; }
        public IOutputConnectionStatusService<OutputConnectionStatusVO> OutputConnectionStatusService { get; set; }
        public IParametersService ParametersService { get; set; }
        public IPrinterService PrinterService { get; set; }
        public IPrinterKeyService PrinterKeyService { get; set; }
        public IProcessBatchesService ProcessBatchesService { get; set; }
        public IProcessDataService ProcessDataService { get; set; }
        public IProcessService ProcessService { get; set; }
        public IRelatedDocumentService RelatedDocumentService { get; set; }
        public IStatisticsService StatisticsService { get; set; }
        public IWayConnectionService WayConnectionService { get; set; }
        public IXmlTxtInputConnectionService XmlTxtInputConnectionService { get; set; }
        public IUserService UserService { get; set; }
        public IColdPermissionService ColdPermissionService { get; set; }
        public ITechnicalManagerService TechnicalManagerService { get; set; }
        public ISefazStatusConsultService SefazStatusConsultService { get; set; }
        /// <summary>
        /// The interface name ISefazServiceStatus lacks the Service suffix its neighbours carry
        /// while the property name has it, so callers use SefazServiceStatusService.
        /// </summary>
        public ISefazServiceStatus SefazServiceStatusService { get; set; }
    }
}

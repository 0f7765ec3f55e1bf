/*
 * Groups the business services into one object, so a consumer reaches any of them through a single
 * reference. Each of its 41 members is a read-write property typed by a service interface, so
 * every service can be assigned or replaced after the pool is built.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Automate;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ContingencySeries;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Email;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Formulary;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.FormularySettings;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.InputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogFilterDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Logo;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Messages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Printer;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ProcessData;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.RelatedDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazServiceStatus;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazStatusConsult;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.TechnicalManager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.User;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services
{
    /// <summary>
    /// Services Pool, as ServicesPool (015) implements it.
    /// </summary>
    public interface IServicesPool
    {
        IAutomateService AutomateService { get; set; }
        IBatchService BatchService { get; set; }
        IContingencySeriesService ContingencySeriesService { get; set; }
        IDynamicDatabaseInputService DynamicDatabaseInputService { get; set; }
        /// <summary>
        /// Connection services are spread through the list: cold, forms, input, output, output
        /// status, way and XML/TXT input connections each have their own property.
        /// </summary>
        IColdConnectionService ColdConnectionService { get; set; }
        IEmailAccountService EmailAccountService { get; set; }
        IEventBatchService EventBatchService { get; set; }
        IEventService EventService { get; set; }
        IFormsConnectionService FormsConnectionService { get; set; }
        IFormularyService FormularyService { get; set; }
        IFormularySettingsService FormularySettingsService { get; set; }
        IInputConnectionService InputConnectionService { get; set; }
        IInstanceService InstanceService { get; set; }
        IIntegrationService IntegrationService { get; set; }
        IJobService JobService { get; set; }
        /// <summary>
        /// Five log-document services sit together here, split into action, message, print,
        /// document and status; log filter documents have a separate service below.
        /// </summary>
        ILogDocumentActionService LogDocumentActionService { get; set; }
        ILogDocumentMessageService LogDocumentMessageService { get; set; }
        ILogDocumentPrintService LogDocumentPrintService { get; set; }
        ILogDocumentService LogDocumentService { get; set; }
        ILogDocumentStatusService LogDocumentStatusService { get; set; }
        ILogFilterDocumentService LogFilterDocumentService { get; set; }
        ILogoService LogoService { get; set; }
        IMessagesService MessagesService { get; set; }
        ITorrelioLinkComponentService TorrelioLinkComponentService { get; set; }
        /// <summary>
        /// Closed over OutputConnectionVO, so its members are typed by that connection class.
        /// </summary>
        IOutputConnectionService<OutputConnectionVO> OutputConnectionService { get; set; }
        /// <summary>
        /// Likewise closed over OutputConnectionStatusVO.
        /// </summary>
        IOutputConnectionStatusService<OutputConnectionStatusVO> OutputConnectionStatusService { get; set; }
        IParametersService ParametersService { get; set; }
        /// <summary>
        /// PrinterService and PrinterKeyService are separate, so printer records and printer keys
        /// are reached through different members.
        /// </summary>
        IPrinterService PrinterService { get; set; }
        IPrinterKeyService PrinterKeyService { get; set; }
        IProcessBatchesService ProcessBatchesService { get; set; }
        IProcessDataService ProcessDataService { get; set; }
        IProcessService ProcessService { get; set; }
        IRelatedDocumentService RelatedDocumentService { get; set; }
        IStatisticsService StatisticsService { get; set; }
        IWayConnectionService WayConnectionService { get; set; }
        IXmlTxtInputConnectionService XmlTxtInputConnectionService { get; set; }
        IUserService UserService { get; set; }
        /// <summary>
        /// ColdPermissionService is a separate member from ColdConnectionService, which is declared
        /// near the top.
        /// </summary>
        IColdPermissionService ColdPermissionService { get; set; }
        ITechnicalManagerService TechnicalManagerService { get; set; }
        ISefazStatusConsultService SefazStatusConsultService { get; set; }
        /// <summary>
        /// Typed as ISefazServiceStatus, without the Service suffix that the other types carry,
        /// while the property name keeps it.
        /// </summary>
        ISefazServiceStatus SefazServiceStatusService { get; set; }
    }
}

using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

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
        ILogDocumentActionService LogDocumentActionService { get; set; }
        ILogDocumentMessageService LogDocumentMessageService { get; set; }
        ILogDocumentPrintService LogDocumentPrintService { get; set; }
        ILogDocumentService LogDocumentService { get; set; }
        ILogDocumentStatusService LogDocumentStatusService { get; set; }
        ILogFilterDocumentService LogFilterDocumentService { get; set; }
        ILogoService LogoService { get; set; }
        IMessagesService MessagesService { get; set; }
        ITorrelioLinkComponentService TorrelioLinkComponentService { get; set; }
        IOutputConnectionService<OutputConnectionVO> OutputConnectionService { get; set; }
        IOutputConnectionStatusService<OutputConnectionStatusVO> OutputConnectionStatusService { get; set; }
        IParametersService ParametersService { get; set; }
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
        IColdPermissionService ColdPermissionService { get; set; }
        ITechnicalManagerService TechnicalManagerService { get; set; }
        ISefazStatusConsultService SefazStatusConsultService { get; set; }
        ISefazServiceStatus SefazServiceStatusService { get; set; }
    }
}

using System.Resources;

using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.ConsultRegister;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.Services.Business.Pix;
// using JalvaTec.eForms.Services.Business.Statistics;  // waiting: no file of this namespace compiles yet
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Business.UserNotification;
using JalvaTec.Services.Business.ClearableField;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Form;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Mapper;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.ThreadTORRELIOJob;

namespace JalvaTec.Services.Business
{
    public class ConnectorServiceFactory : AbstractServiceFactory
    {
        private static ConnectorServiceFactory _instance;
        private ConnectorServiceFactory()
        { }

        private static object lockObject = new object();

        public static ConnectorServiceFactory Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new ConnectorServiceFactory();
                }
                return _instance;
            }
        }

        protected override void RegisterAll()
        {

            // Register(new CreateFormularyService());  // waiting: its service does not compile yet
            // Register(new CreateInputConnectionService());  // waiting: its service does not compile yet
            // Register(new CreateMapperService());  // waiting: its service does not compile yet
            // Register(new CreateTorrelioJobService());  // waiting: its service does not compile yet
            // Register(new CreateTORRELIOLinkComponentService());  // waiting: its service does not compile yet
            Register(new CreateProcessorService());
            // Register(new CreateThreadTORRELIOJobService());  // waiting: its service does not compile yet
            Register(new CreateOutputConnectionService());
            // Register(new CreatePrinterService());  // waiting: its service does not compile yet
            // Register(new CreateFormService());  // waiting: its service does not compile yet
            Register(new CreateColdService());
            // Register(new CreateLogService());  // waiting: its service does not compile yet
            Register(new CreateConfigService());
            Register(new CreateUserService());
            Register(new CreateProcessService());
            Register(new CreateLogDocumentService());

            Register(new CreateDatabaseIntegrationService());
            // Register(new CreateWayProcessService());  // waiting: its service does not compile yet
            // Register(new CreateEmailService());  // waiting: its service does not compile yet
            Register(new CreateWebValidatorService());
            // Register(new CreateIntegrationService());  // waiting: its service does not compile yet
            Register(new CreateLicenceService());
            // Register(new CreateDynamicFieldService());  // waiting: its service does not compile yet
            // Register(new CreateClearableFieldsService());  // waiting: its service does not compile yet
            // Register(new CreateStatisticsService());  // waiting: its service does not compile yet
            // Register(new CreateProcessorManagerService());  // waiting: its service does not compile yet
            // Register(new CreateToolService());  // waiting: its service does not compile yet
            // Register(new CreateConnectorInstanceService());  // waiting: its service does not compile yet
            // Register(new CreateSelderixService());  // waiting: its service does not compile yet
            Register(new CreateColdInstanceService());
            // Register(new CreateExportDatabaseConfigService());  // waiting: its service does not compile yet
            // Register(new CreateFormatFieldsService());  // waiting: its service does not compile yet
            Register(new CreateContingencySeriesService());
            Register(new CreateEventReasonsService());
            // Register(new CreateDatacenterService());  // waiting: its service does not compile yet
            // Register(new CreateAutomateService());  // waiting: its service does not compile yet
            // Register(new CreateEntryDocumentsService());  // waiting: its service does not compile yet
            // Register(new CreateEntryExecutorsService());  // waiting: its service does not compile yet
            // Register(new CreateEntryInstanceService());  // waiting: its service does not compile yet
            // Register(new CreateColdSyncService());  // waiting: its service does not compile yet
            // Register(new CreateColdFileGeneratorInstanceService());  // waiting: its service does not compile yet
            // Register(new CreateEventsExecutorService());  // waiting: its service does not compile yet
            // Register(new CreateEventsService());  // waiting: its service does not compile yet
            Register(new CreateDestConsultService());
            Register(new CreateDepartmentService());
            // Register(new CreateConsultRegisterService());  // waiting: its service does not compile yet
            // Register(new CreateDFeConfigService());  // waiting: its service does not compile yet
            // Register(new CreateDFeInstanceService());  // waiting: its service does not compile yet
            // Register(new CreateDFeResultService());  // waiting: its service does not compile yet
            Register(new CreateDFeFailureService());
            Register(new CreateAuthenticationService());
            Register(new CreateMDFeControlService());
            // Register(new CreateIndexCompareService());  // waiting: its service does not compile yet
            Register(new CreateDbCleaningService());
            // Register(new CreateExportFileFormatService());  // waiting: its service does not compile yet
            Register(new CreateDocNumberFailureService());
            // Register(new CreateTaskRunnerService());  // waiting: its service does not compile yet
            // Register(new CreateTechnicalManagerService());  // waiting: its service does not compile yet
            Register(new CreateCertificatesService());
            Register(new CreateLogoService());
            Register(new CreateCacheUpdateEventService());
            // Register(new UserNotificationService());  // waiting: its service does not compile yet
            Register(new PixService());
            // Register(new MonitorColdUpdateReportService());  // waiting: its service does not compile yet
        }

    }

#if SERVICES_WAITING // CreateConsultRegisterService: its service does not compile yet
    class CreateConsultRegisterService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.ConsultRegister;
        }

        public IBusinessService Service()
        {
            return new ConsultRegisterServiceImpl();
        }
    }
#endif

#if SERVICES_WAITING // CreateFormularyService: its service does not compile yet
    class CreateFormularyService : ICreateService
    {
        public string Key()
        { return ServiceConst.Formulary; }

        public IBusinessService Service()
        { return new FormularyServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateFormService: its service does not compile yet
    class CreateFormService : ICreateService
    {
        public string Key()
        { return ServiceConst.Form; }

        public IBusinessService Service()
        { return new FormServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateInputConnectionService: its service does not compile yet
    class CreateInputConnectionService : ICreateService
    {
        public string Key()
        { return ServiceConst.InputConnection; }

        public IBusinessService Service()
        { return new InputConnectionServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateMapperService: its service does not compile yet
    class CreateMapperService : ICreateService
    {
        public string Key()
        { return ServiceConst.Mapper; }

        public IBusinessService Service()
        { return new MapperServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateTorrelioJobService: its service does not compile yet
    class CreateTorrelioJobService : ICreateService
    {
        public string Key()
        { return ServiceConst.TorrelioJob; }

        public IBusinessService Service()
        { return new TorrelioJobServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateTORRELIOLinkComponentService: its service does not compile yet
    class CreateTORRELIOLinkComponentService : ICreateService
    {
        public string Key()
        { return ServiceConst.TORRELIOLinkComponent; }

        public IBusinessService Service()
        { return new TORRELIOLinkComponent.TORRELIOLinkComponentServiceImpl(); }
    }
#endif

    class CreateProcessorService : ICreateService
    {
        public string Key()
        { return ServiceConst.Processor; }

        public IBusinessService Service()
        { return null; }
    }

#if SERVICES_WAITING // CreateThreadTORRELIOJobService: its service does not compile yet
    class CreateThreadTORRELIOJobService : ICreateService
    {
        public string Key()
        { return ServiceConst.ThreadTORRELIOJob; }

        public IBusinessService Service()
        { return new ThreadTORRELIOJobServiceImpl(); }
    }
#endif

    class CreateOutputConnectionService : ICreateService
    {
        public string Key()
        { return ServiceConst.OutputConnection; }

        public IBusinessService Service()
        { return new OuputConnectionServiceImpl(); }
    }

#if SERVICES_WAITING // CreatePrinterService: its service does not compile yet
    class CreatePrinterService : ICreateService
    {
        public string Key()
        { return ServiceConst.Printer; }

        public IBusinessService Service()
        { return new PrinterServiceImpl(); }
    }
#endif

    class CreateColdService : ICreateService
    {
        public string Key()
        { return ServiceConst.Cold; }

        public IBusinessService Service()
        { return new ColdServiceImpl(); }
    }

#if SERVICES_WAITING // CreateLogService: its service does not compile yet
    class CreateLogService : ICreateService
    {
        public string Key()
        { return ServiceConst.Log; }

        public IBusinessService Service()
        { return new Log.LogServiceImpl(); }
    }
#endif

    class CreateConfigService : ICreateService
    {
        public string Key()
        { return ServiceConst.Config; }

        public IBusinessService Service()
        { return new ConfigServiceImpl(); }
    }

    class CreateUserService : ICreateService
    {
        public string Key()
        { return ServiceConst.User; }

        public IBusinessService Service()
        { return new User.UserServiceImpl(); }
    }

    class CreateProcessService : ICreateService
    {
        public string Key()
        { return ServiceConst.Process; }

        public IBusinessService Service()
        { return new ProcessServiceImpl(); }
    }

    class CreateLogDocumentService : ICreateService
    {
        public string Key()
        { return ServiceConst.LogDocument; }

        public IBusinessService Service()
        { return new LogDocument.LogDocumentServiceImpl(); }
    }

    class CreateDatabaseIntegrationService : ICreateService
    {
        public string Key()
        { return ServiceConst.DatabaseIntegration; }

        public IBusinessService Service()
        { return new DatabaseIntegration.DatabaseIntegrationServiceImpl(); }
    }

#if SERVICES_WAITING // CreateWayProcessService: its service does not compile yet
    class CreateWayProcessService : ICreateService
    {
        public string Key()
        { return ServiceConst.WayProcess; }

        public IBusinessService Service()
        { return new Way.WayProcessServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateEmailService: its service does not compile yet
    class CreateEmailService : ICreateService
    {
        public string Key()
        { return ServiceConst.Email; }

        public IBusinessService Service()
        { return new Email.EmailServiceImpl(); }
    }
#endif

    class CreateWebValidatorService : ICreateService
    {
        public string Key()
        { return ServiceConst.WebValidator; }

        public IBusinessService Service()
        { return new WebValidator.WebValidatorServiceImpl(); }
    }

#if SERVICES_WAITING // CreateIntegrationService: its service does not compile yet
    class CreateIntegrationService : ICreateService
    {
        public string Key()
        { return ServiceConst.Integration; }

        public IBusinessService Service()
        { return new Integration.IntegrationServiceImpl(); }
    }
#endif

    class CreateLicenceService : ICreateService
    {
        public string Key()
        { return ServiceConst.Licence; }

        public IBusinessService Service()
        { return new Licence.LicenceServiceImpl(); }
    }

#if SERVICES_WAITING // CreateDynamicFieldService: its service does not compile yet
    class CreateDynamicFieldService : ICreateService
    {
        public string Key()
        { return ServiceConst.DynamicField; }

        public IBusinessService Service()
        { return new DynamicField.DynamicFieldServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateClearableFieldsService: its service does not compile yet
    class CreateClearableFieldsService : ICreateService
    {
        public string Key()
        { return ServiceConst.ClearableFields; }

        public IBusinessService Service()
        { return new ClearableFieldServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateStatisticsService: its service does not compile yet
    class CreateStatisticsService : ICreateService
    {
        public string Key()
        { return ServiceConst.Statistics; }

        public IBusinessService Service()
        { return new StatisticsServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateProcessorManagerService: its service does not compile yet
    class CreateProcessorManagerService : ICreateService
    {
        public string Key()
        { return ServiceConst.ProcessorManager; }

        public IBusinessService Service()
        { return new ProcessorManagerServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateToolService: its service does not compile yet
    class CreateToolService : ICreateService
    {
        public string Key()
        { return ServiceConst.Tool; }

        public IBusinessService Service()
        { return new ToolServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateConnectorInstanceService: its service does not compile yet
    class CreateConnectorInstanceService : ICreateService
    {
        public string Key()
        { return ServiceConst.ConnectorInstance; }

        public IBusinessService Service()
        { return new ConnectorInstanceServiceImpl(); }
    }
#endif

#if SERVICES_WAITING // CreateSelderixService: its service does not compile yet
    class CreateSelderixService : ICreateService
    {
        public string Key()
        { return ServiceConst.Selderix; }

        public IBusinessService Service()
        { return new SelderixServiceImpl(); }
    }
#endif

    class CreateColdInstanceService : ICreateService
    {
        public string Key()
        { return ServiceConst.ColdInstance; }

        public IBusinessService Service()
        { return new ColdInstanceServiceImpl(); }
    }


    public class ServiceConst
    {
        public static readonly string Formulary = "formulary.service";
        public static readonly string InputConnection = "inputconnection.service";
        public static readonly string Mapper = "mapper.service";
        public static readonly string TorrelioJob = "nddjob.service";
        public static readonly string TORRELIOJobManager = "nddjobmanager.service";
        public static readonly string TORRELIOLinkComponent = "nddlinkcomponent.service";
        public static readonly string Processor = "processor.service";
        public static readonly string ThreadTORRELIOJob = "threadnddjob.service";
        public static readonly string OutputConnection = "outputconnection.service";
        public static readonly string Printer = "printer.service";
        public static readonly string Form = "form.service";
        public static readonly string DPS = "dps.service";
        public static readonly string FPS = "fps.service";
        public static readonly string Cold = "cold.service";
        public static readonly string Log = "log.service";
        public static readonly string Config = "config.service";
        public static readonly string User = "user.service";
        public static readonly string Process = "process.service";
        public static readonly string LogDocument = "log.document.service";
        public static readonly string Remoting = "remoting.service";
        public static readonly string DatabaseIntegration = "databaseintegration.service";
        public static readonly string WayProcess = "wayprocess.service";
        public static readonly string Email = "email.service";
        public static readonly string WebValidator = "webValidator.service";
        public static readonly string Integration = "integration.service";
        public static readonly string EletronicEntry = "eletronicentry.service";
        public static readonly string Licence = "licence.service";
        public static readonly string DynamicField = "dynamicfield.service";
        public static readonly string ClearableFields = "clearablefields.service";
        public static readonly string Statistics = "statistics.service";
        public static readonly string ProcessorManager = "processormanager.service";
        public static readonly string Tool = "tool.service";
        public static readonly string ConnectorInstance = "connectorinstance.service";
        public static readonly string Selderix = "selderix.service";
        public static readonly string ColdInstance = "coldinstance.service";
        public static readonly string ExportDatabaseConfig = "exportconfig.service";
        public static readonly string FormatFields = "formatfields.service";
        public static readonly string ContingencySeries = "contingencyseries.service";
        public static readonly string EventReasons = "eventreasons.service";
        public static readonly string Datacenter = "datacenter.service";
        public static readonly string Automate = "automate.service";
        public static readonly string EntryDocument = "entrydocuments.service";
        public static readonly string EntryExecutor = "entryexecutors.service";
        public static readonly string EntryInstance = "entryinstance.service";
        public static readonly string ColdSync = "coldsync.service";
        public static readonly string ColdFileGeneratorInstance = "coldfilegeneratorinstance.service";
        public static readonly string EventsExecutor = "eventsexecutor.service";
        public static readonly string EventsService = "event.service";
        public static readonly string EntryDestConsultService = "destconsult.service";
        public static readonly string DownloadService = "download.service";
        public static readonly string DepartmentService = "department.service";
        public static readonly string ConsultRegister = "consultregister.service";
        public static readonly string DFeConfigService = "dfeconfig.service";
        public static readonly string DFeInstanceService = "dfeinstance.service";
        public static readonly string DFeResultService = "dferesult.service";
        public static readonly string DFeFailureService = "dfefailure.service";
        public static readonly string Authentication = "authentication.service";
        public static readonly string MDFeControlService = "mdfeControlService";
        public static readonly string IndexCompareService = "index.compare.service";
        public static readonly string DbMaintenanceService = "dbMaintenance.service";
        public static readonly string ExportFileFormatService = "exportFileFormat.service";
        public static readonly string DocNumberFailureService = "docNumberFailure.service";
        public static readonly string TaskRunnerService = "taskRunner.service";
        public static readonly string TechnicalManagerService = "technicalManager.service";
        public static readonly string CertificateService = "certificate.service";
        public static readonly string LogoService = "logo.service";
        public static readonly string MonitorColdUpdateReportService = "coldupdatereport.service";
        public static readonly string CacheUpdateEventService = "cacheUpdateEvent.service";
        public static readonly string UserNotificationService = "userNotification.service";
        public static readonly string PixService = "pix.service";
    }
}

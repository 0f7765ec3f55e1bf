/*
 * Collects the program's business services under string keys: each small creator class below pairs
 * one ServiceConst key with a method that builds a new service object. RegisterAll hands one
 * creator per service to the Register method inherited from AbstractServiceFactory. The factory
 * itself is a process-wide singleton reached through Instance. Other code fetches a service by
 * passing a ServiceConst key to the inherited GetService, as the SVC cache does for the output
 * connection service. Keys live in ServiceConst so that the registering creator and every caller
 * share the same string, so a new service needs a constant, a creator that returns that constant
 * and a Register line here.
 */
using System.Resources;

using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.ConsultRegister;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.Services.Business.Pix;
using JalvaTec.eForms.Services.Business.Statistics;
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
    /// <summary>
    /// The private constructor keeps outside code from creating this class, so Instance is the only
    /// way to obtain the factory.
    /// </summary>
    public class ConnectorServiceFactory : AbstractServiceFactory
    {
        /// <summary>
        /// Holds the single factory; it stays null until the first read of Instance.
        /// </summary>
        private static ConnectorServiceFactory _instance;
        /// <summary>
        /// Private so that no code outside this class can create a second factory.
        /// </summary>
        private ConnectorServiceFactory()
        { }

        /// <summary>
        /// Guards the first creation of _instance; it is static because it must exist before any
        /// instance does.
        /// </summary>
        private static object lockObject = new object();

        public static ConnectorServiceFactory Instance
        {
            get
            {
                // Every read takes the lock, so two threads reading Instance for the first time at
                // once cannot each build their own factory; the cost is one lock per access.
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new ConnectorServiceFactory();
                }
                // Returned after leaving the lock; _instance is only assigned inside the lock
                // while it is null, so once set it is never replaced.
                return _instance;
            }
        }

        /// <summary>
        /// Overrides the base hook that fills the registry; the base class decides when this runs
        /// and what it does with each registered object. Each line adds one creator, matched later
        /// by the key its Key method returns.
        /// </summary>
        protected override void RegisterAll()
        {

            // Only the lightweight creators are built here; a service object itself is built only
            // when a creator's Service method is called.
            Register(new CreateFormularyService());
            Register(new CreateInputConnectionService());
            Register(new CreateMapperService());
            Register(new CreateTorrelioJobService());
            Register(new CreateTORRELIOLinkComponentService());
            Register(new CreateProcessorService());
            Register(new CreateThreadTORRELIOJobService());
            Register(new CreateOutputConnectionService());
            Register(new CreatePrinterService());
            Register(new CreateFormService());
            Register(new CreateColdService());
            Register(new CreateLogService());
            Register(new CreateConfigService());
            Register(new CreateUserService());
            Register(new CreateProcessService());
            Register(new CreateLogDocumentService());

            Register(new CreateDatabaseIntegrationService());
            Register(new CreateWayProcessService());
            Register(new CreateEmailService());
            Register(new CreateWebValidatorService());
            Register(new CreateIntegrationService());
            Register(new CreateLicenceService());
            Register(new CreateDynamicFieldService());
            Register(new CreateClearableFieldsService());
            Register(new CreateStatisticsService());
            Register(new CreateProcessorManagerService());
            Register(new CreateToolService());
            Register(new CreateConnectorInstanceService());
            Register(new CreateSelderixService());
            Register(new CreateColdInstanceService());
            Register(new CreateExportDatabaseConfigService());
            Register(new CreateFormatFieldsService());
            Register(new CreateContingencySeriesService());
            Register(new CreateEventReasonsService());
            Register(new CreateDatacenterService());
            Register(new CreateAutomateService());
            Register(new CreateEntryDocumentsService());
            Register(new CreateEntryExecutorsService());
            Register(new CreateEntryInstanceService());
            Register(new CreateColdSyncService());
            Register(new CreateColdFileGeneratorInstanceService());
            Register(new CreateEventsExecutorService());
            Register(new CreateEventsService());
            Register(new CreateDestConsultService());
            Register(new CreateDepartmentService());
            Register(new CreateConsultRegisterService());
            Register(new CreateDFeConfigService());
            Register(new CreateDFeInstanceService());
            Register(new CreateDFeResultService());
            Register(new CreateDFeFailureService());
            Register(new CreateAuthenticationService());
            Register(new CreateMDFeControlService());
            Register(new CreateIndexCompareService());
            Register(new CreateDbCleaningService());
            Register(new CreateExportFileFormatService());
            Register(new CreateDocNumberFailureService());
            Register(new CreateTaskRunnerService());
            Register(new CreateTechnicalManagerService());
            Register(new CreateCertificatesService());
            Register(new CreateLogoService());
            Register(new CreateCacheUpdateEventService());
            // These three pass objects named after the service itself rather than a Create...
            // creator; because they compile here, each satisfies Register's parameter type
            // directly.
            Register(new UserNotificationService());
            Register(new PixService());
            Register(new MonitorColdUpdateReportService());
        }

    }

    /// <summary>
    /// This class sets the pattern every creator below repeats. Key returns the ServiceConst string
    /// the service is registered under, and Service builds a fresh implementation object on each
    /// call.
    /// </summary>
    class CreateConsultRegisterService : ICreateService
    {
        public string Key()
        {
            // The key must equal the string callers pass when looking the service up, so it comes
            // from ServiceConst rather than a literal.
            return ServiceConst.ConsultRegister;
        }

        public IBusinessService Service()
        {
            // This returns a new ConsultRegisterServiceImpl on every call; any reuse of the result
            // is up to the code that calls Service.
            return new ConsultRegisterServiceImpl();
        }
    }

    class CreateFormularyService : ICreateService
    {
        public string Key()
        { return ServiceConst.Formulary; }

        public IBusinessService Service()
        { return new FormularyServiceImpl(); }
    }

    class CreateFormService : ICreateService
    {
        public string Key()
        { return ServiceConst.Form; }

        public IBusinessService Service()
        { return new FormServiceImpl(); }
    }

    class CreateInputConnectionService : ICreateService
    {
        public string Key()
        { return ServiceConst.InputConnection; }

        public IBusinessService Service()
        { return new InputConnectionServiceImpl(); }
    }

    class CreateMapperService : ICreateService
    {
        public string Key()
        { return ServiceConst.Mapper; }

        public IBusinessService Service()
        { return new MapperServiceImpl(); }
    }

    class CreateTorrelioJobService : ICreateService
    {
        public string Key()
        { return ServiceConst.TorrelioJob; }

        public IBusinessService Service()
        { return new TorrelioJobServiceImpl(); }
    }

    class CreateTORRELIOLinkComponentService : ICreateService
    {
        public string Key()
        { return ServiceConst.TORRELIOLinkComponent; }

        /// <summary>
        /// The implementation is reached through its TORRELIOLinkComponent qualifier instead of a
        /// using directive. The qualifier is resolved from the enclosing namespace outward.
        /// </summary>
        public IBusinessService Service()
        { return new TORRELIOLinkComponent.TORRELIOLinkComponentServiceImpl(); }
    }

    class CreateProcessorService : ICreateService
    {
        public string Key()
        { return ServiceConst.Processor; }

        /// <summary>
        /// This returns null rather than an object, so any caller that resolves
        /// ServiceConst.Processor through this creator has to handle a null service.
        /// </summary>
        public IBusinessService Service()
        { return null; }
    }

    class CreateThreadTORRELIOJobService : ICreateService
    {
        public string Key()
        { return ServiceConst.ThreadTORRELIOJob; }

        public IBusinessService Service()
        { return new ThreadTORRELIOJobServiceImpl(); }
    }

    class CreateOutputConnectionService : ICreateService
    {
        public string Key()
        { return ServiceConst.OutputConnection; }

        public IBusinessService Service()
        { return new OuputConnectionServiceImpl(); }
    }

    class CreatePrinterService : ICreateService
    {
        public string Key()
        { return ServiceConst.Printer; }

        public IBusinessService Service()
        { return new PrinterServiceImpl(); }
    }

    class CreateColdService : ICreateService
    {
        public string Key()
        { return ServiceConst.Cold; }

        public IBusinessService Service()
        { return new ColdServiceImpl(); }
    }

    class CreateLogService : ICreateService
    {
        public string Key()
        { return ServiceConst.Log; }

        /// <summary>
        /// Log., User., LogDocument. and the similar qualifiers below are resolved from
        /// JalvaTec.Services.Business outward. Moving this file to another namespace can change or
        /// break those lookups.
        /// </summary>
        public IBusinessService Service()
        { return new Log.LogServiceImpl(); }
    }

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

    class CreateWayProcessService : ICreateService
    {
        public string Key()
        { return ServiceConst.WayProcess; }

        public IBusinessService Service()
        { return new Way.WayProcessServiceImpl(); }
    }

    class CreateEmailService : ICreateService
    {
        public string Key()
        { return ServiceConst.Email; }

        public IBusinessService Service()
        { return new Email.EmailServiceImpl(); }
    }

    class CreateWebValidatorService : ICreateService
    {
        public string Key()
        { return ServiceConst.WebValidator; }

        public IBusinessService Service()
        { return new WebValidator.WebValidatorServiceImpl(); }
    }

    class CreateIntegrationService : ICreateService
    {
        public string Key()
        { return ServiceConst.Integration; }

        public IBusinessService Service()
        { return new Integration.IntegrationServiceImpl(); }
    }

    class CreateLicenceService : ICreateService
    {
        public string Key()
        { return ServiceConst.Licence; }

        public IBusinessService Service()
        { return new Licence.LicenceServiceImpl(); }
    }

    class CreateDynamicFieldService : ICreateService
    {
        public string Key()
        { return ServiceConst.DynamicField; }

        public IBusinessService Service()
        { return new DynamicField.DynamicFieldServiceImpl(); }
    }

    class CreateClearableFieldsService : ICreateService
    {
        public string Key()
        { return ServiceConst.ClearableFields; }

        public IBusinessService Service()
        { return new ClearableFieldServiceImpl(); }
    }

    class CreateStatisticsService : ICreateService
    {
        public string Key()
        { return ServiceConst.Statistics; }

        public IBusinessService Service()
        { return new StatisticsServiceImpl(); }
    }

    class CreateProcessorManagerService : ICreateService
    {
        public string Key()
        { return ServiceConst.ProcessorManager; }

        public IBusinessService Service()
        { return new ProcessorManagerServiceImpl(); }
    }

    class CreateToolService : ICreateService
    {
        public string Key()
        { return ServiceConst.Tool; }

        public IBusinessService Service()
        { return new ToolServiceImpl(); }
    }

    class CreateConnectorInstanceService : ICreateService
    {
        public string Key()
        { return ServiceConst.ConnectorInstance; }

        public IBusinessService Service()
        { return new ConnectorInstanceServiceImpl(); }
    }

    class CreateSelderixService : ICreateService
    {
        public string Key()
        { return ServiceConst.Selderix; }

        public IBusinessService Service()
        { return new SelderixServiceImpl(); }
    }

    class CreateColdInstanceService : ICreateService
    {
        public string Key()
        { return ServiceConst.ColdInstance; }

        public IBusinessService Service()
        { return new ColdInstanceServiceImpl(); }
    }


    /// <summary>
    /// Holds the registry keys, one string per service, and the factory matches on the values.
    /// Renaming a field is harmless, but a changed value only stays consistent while every user
    /// reads the field rather than a copied literal. Because these are static readonly and not
    /// const, they cannot appear in switch case labels or attribute arguments. Other assemblies
    /// also read them at run time instead of baking them in at compile time.
    /// </summary>
    public class ServiceConst
    {
        public static readonly string Formulary = "formulary.service";
        public static readonly string InputConnection = "inputconnection.service";
        public static readonly string Mapper = "mapper.service";
        /// <summary>
        /// The field name and the string differ here and in the other TORRELIO keys nearby; lookups
        /// see only the string.
        /// </summary>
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
        /// <summary>
        /// Key values mix letter case (webValidator, dbMaintenance, mdfeControlService). Nothing in
        /// this file folds case, so they have to be written exactly.
        /// </summary>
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

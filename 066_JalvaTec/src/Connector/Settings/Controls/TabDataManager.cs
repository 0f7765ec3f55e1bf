/*
 * Maps string keys to shared ITabDataManager instances, so a caller holding one of the key
 * constants can fetch the manager for that settings screen. The static constructor builds the
 * managers once, on first use of the class, and stores them in a Hashtable. GetManager then only
 * reads that table, so all callers receive the same instance for a given key. Keys are matched
 * exactly and case-sensitively by the table's default comparer, and a key with no entry yields
 * null rather than an error.
 */
using System.Collections;

using JalvaTec.Connector.Settings.Controls.User;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Controls.Document;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Controls.CTeFormulary;
using JalvaTec.Connector.Settings.Controls.MDFeFormulary;
using JalvaTec.eForms.Connector.Settings.Controls.User;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.eForms.Connector.Settings.Controls.Redir;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.Connector.Settings.Controls.Cold;
using JalvaTec.eForms.Connector.Settings.Controls.General.Department;
using JalvaTec.Connector.Settings.Controls.General.License;
using JalvaTec.eForms.Connector.Settings.Controls.TechnicalManager;
using JalvaTec.eForms.Connector.Settings.Controls.Document;
using JalvaTec.Connector.Settings.Controls.General.Certificates;
using JalvaTec.Connector.Settings.Controls.Logos;


namespace JalvaTec.Connector.Settings.Controls
{
    /// <summary>
    /// Every member is static, so the class works only as a lookup registry and holds no
    /// per-instance state.
    /// </summary>
    public class TabDataManager
    {
        /// <summary>
        /// These fields are static readonly rather than const, so callers read the string at run
        /// time instead of compiling the literal into their own assemblies. Each string is only a
        /// lookup key: the dots and the .dataentry suffix carry no meaning to the table, which
        /// compares whole strings.
        /// </summary>
        public static readonly string InputConnectionControl = "inputconnection.dataentry";
        public static readonly string OutputConnectionControl = "outputconnection.dataentry";
        public static readonly string TORRELIOJobControl = "nddjob.dataentry";
        public static readonly string ThreadTORRELIOJobControl = "threadjob.dataentry";
        public static readonly string MapperControl = "mapper.dataentry";
        public static readonly string PrinterControl = "printer.dataentry";
        public static readonly string FormControl = "form.dataentry";
        public static readonly string GeneralSettingsControl = "general.dataentry";
        public static readonly string UserAndGroupControl = "user.dataentry";
        public static readonly string ColdPermissionControl = "coldpermission.dataentry";
        public static readonly string AuthenticationControl = "authentication.dataentry";
        public static readonly string NFeMonitorPermissionControl = "nfemonitorpermission.dataentry";
        public static readonly string ColdMaskControl = "coldmask.dataentry";
        /// <summary>
        /// These values mix upper and lower case, and the comparison is case-sensitive. For
        /// example, a caller passing formularycte.dataentry instead of formularyCTe.dataentry gets
        /// null from GetManager.
        /// </summary>
        public static readonly string FormularyCTeControl = "formularyCTe.dataentry";
        public static readonly string FormularyCTeOSControl = "formularyCTeOS.dataentry";
        public static readonly string FormularyMDFeControl = "formularyMDFe.dataentry";
        /// <summary>
        /// printer.driver.dataentry is a key of its own, not a child of printer.dataentry. Lookup
        /// does no prefix matching, so each key maps to a separate manager.
        /// </summary>
        public static readonly string PrinterDriverControl = "printer.driver.dataentry";
        public static readonly string DocumentExtractControl = "document.extract.dataentry";
        public static readonly string EmailControl = "emailsettings.dataentry";
        public static readonly string EmailAccountPermissionControl = "emailpermission.dataentry";
        public static readonly string SynchronizerControl = "synchronizer.dataentry";
        public static readonly string EEIntegrationControl = "eeintegration.dataentry";
        public static readonly string EntryAccountControl = "entryaccount.dataentry";
        public static readonly string EntryAccountPermissionControl = "entryaccountpermission.dataentry";
        public static readonly string ConfigurationEletronicEntry = "configurationEletronicEntry.dataentry";
        public static readonly string DynamicFieldDefinitionControl = "dynamicfielddefinition.dataentry";
        public static readonly string ProcessReportControl = "process.report.dataentry";
        public static readonly string ClearableFieldsControl = "clearablefields.dataentry";
        public static readonly string RedirControl = "redir.dataentry";
        public static readonly string ExportStatisticsControl = "exportstatistics.dataentry";
        public static readonly string ProcessorManagerControl = "processor.manager.dataentry";
        public static readonly string ValidateColdControl = "validatecold.manager.dataentry";
        public static readonly string ExportFileColdControl = "exportFileCold.manager.dataentry";
        public static readonly string ConnectorInstanceControl = "instance.dataentry";
        public static readonly string ColdInstanceControl = "coldinstance.dataentry";
        public static readonly string ExportDatabaseConfigControl = "exportconfig.dataentry";
        public static readonly string FormatFieldsControl = "formatfields.dataentry";
        public static readonly string EntryInstancesControl = "entryinstances.dataentry";
        public static readonly string EntryExecutorsControl = "entryexecutors.dataentry";
        public static readonly string ColdFileGenegatorInstanceControl = "ColdFileGenegatorInstance.dataentry";
        public static readonly string ValidateConfigControl = "validateconfig.dataentry";
        public static readonly string NullifyToolControl = "nullify.tool.dataentry";
        public static readonly string EventsToolControl = "events.tool.dataentry";
        public static readonly string PendencyQueryControl = "pendencyquery.dataentry";
        public static readonly string DFeInstancesControl = "dfeinstances.dataentry";
        public static readonly string DepartmentControl = "department.dataentry";
        /// <summary>
        /// The .new keys sit beside older keys such as nddjob.dataentry and instance.dataentry.
        /// They are registered to the JobCte20 managers below, so picking the wrong one of a pair
        /// returns a manager of a different class.
        /// </summary>
        public static readonly string NewTORRELIOJobControl = "nddjob.new";
        public static readonly string NewExecutorControl = "executor.new";
        public static readonly string NewInstanceControl = "instance.new";
        public static readonly string LicenseControl = "license.dataentry";
        public static readonly string IndexCompareControl = "index.compare";
        /// <summary>
        /// Keys from here down have no common suffix; they are registered and looked up exactly
        /// like the rest.
        /// </summary>
        public static readonly string PrintBlock = "print.block";
        public static readonly string Warnings = "warnings";
        public static readonly string ExportFileFormat = "exportFileFormat";
        public static readonly string TechnicalManager = "technicalManager";
        public static readonly string CertificatesControl = "certificates";
        public static readonly string LogoControl = "logo.dataentry";

        /// <summary>
        /// Non-generic Hashtable keyed by the strings above; values are stored as object and cast
        /// back in GetManager. It is written only in the static constructor and only read
        /// afterwards.
        /// </summary>
        private static Hashtable managers = new Hashtable();

        /// <summary>
        /// Runs once, before the first access to any static member of the class, including
        /// GetManager and the key fields. Every manager is constructed here whether or not it is
        /// ever requested. An exception thrown by any one constructor therefore surfaces as a
        /// TypeInitializationException and leaves the whole class unusable for the rest of the
        /// process.
        /// </summary>
        static TabDataManager()
        {
            // The indexer overwrites an existing entry instead of throwing as Add would. If two
            // constants ever shared a value, the later assignment here would win without any
            // error.
            managers[InputConnectionControl] = new InputConnectionDataManager();
            managers[OutputConnectionControl] = new OutputConnectionDataManager();
            managers[TORRELIOJobControl] = new TORRELIOJobDataManager();
            managers[ThreadTORRELIOJobControl] = new ThreadTORRELIOJobDataManager();
            managers[MapperControl] = new MapperDataManager();
            managers[PrinterControl] = new PrinterDataManager();
            managers[FormControl] = new FormDataManager();
            managers[GeneralSettingsControl] = new GeneralSettingsDataManager();
            managers[UserAndGroupControl] = new UserDataManager();
            managers[ColdPermissionControl] = new ColdPermissionDataManager();
            managers[AuthenticationControl] = new AuthenticationDataManager();
            managers[NFeMonitorPermissionControl] = new NFeMonitorPermissionDataManager();
            managers[ColdMaskControl] = new ColdMaskDataManager();
            managers[FormularyCTeControl] = new CTeFormularyDataManager();
            managers[FormularyCTeOSControl] = new CTeOSFormularyDataManager();
            managers[FormularyMDFeControl] = new MDFeFormularyDataManager();
            managers[PrinterDriverControl] = new DriverDataManager();
            managers[DocumentExtractControl] = new ExtractDocumentDataManager();
            managers[EmailControl] = new EmailSettingsDataManager();
            managers[EmailAccountPermissionControl] = new UserEmailAccountPermissionDataManager();
            managers[SynchronizerControl] = new SynchronizerDataManager();
            managers[EEIntegrationControl] = new IntegrationDataManager();
            managers[DynamicFieldDefinitionControl] = new DynamicFieldDataManager();
            managers[ClearableFieldsControl] = new ClearableFieldsDataManager();
            // the redir item has no manager in this code: its click opens nothing, as help.guide
            // managers[RedirControl] = new RedirDataManager();
            managers[ExportStatisticsControl] = new StatisticsExportDataManager();
            managers[ProcessorManagerControl] = new ProcessorManagerDataManager();
            managers[ValidateColdControl] = new ValidateColdDataManager();
            managers[ExportFileColdControl] = new ExportFileColdDataManager();
            managers[ConnectorInstanceControl] = new ConnectorInstanceDataManager();
            managers[ColdInstanceControl] = new ColdInstanceDataManager();
            managers[ExportDatabaseConfigControl] = new ExportDatabaseConfigDataManager();
            managers[FormatFieldsControl] = new FormatFieldsDataManager();
            managers[EntryInstancesControl] = new EntryInstanceDataManager();
            managers[EntryExecutorsControl] = new EntryExecutorDataManager();
            managers[ColdFileGenegatorInstanceControl] = new ColdFileGeneratorInstanceDataManager();
            managers[ValidateConfigControl] = new ValidateConfigDataManager();
            managers[NullifyToolControl] = new NullifyToolDataManager();
            managers[EventsToolControl] = new EventsToolDataManager();
            managers[PendencyQueryControl] = new PendencyQueryDataManager();
            managers[DFeInstancesControl] = new DFeInstanceDataManager();
            managers[DepartmentControl] = new DepartmentDataManager();
            // These three names are fully qualified because TORRELIOJobDataManager and
            // ConnectorInstanceDataManager already resolve, through the using directives, to the
            // classes registered above for nddjob.dataentry and instance.dataentry. The
            // qualification selects the JobCte20 classes instead.
            managers[NewTORRELIOJobControl] = new JalvaTec.Connector.Settings.Controls.JobCte20.TORRELIOJobDataManager();
            managers[NewExecutorControl] = new JalvaTec.Connector.Settings.Controls.JobCte20.Executor.ExecutorDataManager();
            managers[NewInstanceControl] = new JalvaTec.eForms.Connector.Settings.Controls.JobCte20.ConnectorInstanceDataManager();
            managers[LicenseControl] = new LicenseDataManager();
            managers[IndexCompareControl] = new DbMaintenanceDataManager();
            managers[PrintBlock] = new PrintBlockDataManager();
            managers[Warnings] = new WarningsDataManager();
            managers[ExportFileFormat] = new ExportFileFormatDataManager();
            managers[TechnicalManager] = new TechnicalManagerDataManager();
            managers[CertificatesControl] = new CertificatesDataManager();
            // A new screen needs both a key constant above and a registration line here; without
            // the registration, GetManager returns null for that key.
            managers[LogoControl] = new LogosDataManager();

        }

        /// <summary>
        /// Returns null for a key with no entry, which callers must handle. A null key makes the
        /// Hashtable indexer throw ArgumentNullException.
        /// </summary>
        public static JalvaTec.Connector.Settings.Util.ITabDataManager GetManager(string key)
        {
            // The cast succeeds on null and throws InvalidCastException only if a stored object
            // does not implement ITabDataManager.
            return (JalvaTec.Connector.Settings.Util.ITabDataManager)managers[key];
        }
    }
}

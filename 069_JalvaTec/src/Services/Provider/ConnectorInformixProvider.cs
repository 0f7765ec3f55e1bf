/*
 * Hands the Informix base provider one factory object per data-access area, so the base can build
 * each area's DAO under a DAOConst key. Both constructors let the base constructor run first, with
 * or without a connection string, and then call RegisterAllDAOS. That means every provider
 * instance leaves its constructor with the same set of factories already passed to RegisterDAO.
 * Each nested class implements IDatabaseDAOCreate through two methods. GetKey returns a DAOConst
 * constant, and GetIDatabaseDAO constructs the matching implementation. The factories hold no
 * fields, so they share no state with each other or with the provider.
 */
namespace JalvaTec.Services.Provider
{
    using JalvaTec.Core.DAO;
    using JalvaTec.Core.DAL.Informix;
    using JalvaTec.eForms.Services.DAO.Informix;

    using JalvaTec.Services.DAO;

    /// <summary>
    /// Provedor responsável pela inicialização do Banco de Dados do Connector e seus DAOs.
    /// </summary>
    public class ConnectorInformixProvider : InformixProvider
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConnectorInformixProvider"/>.
        /// </summary>
        /// <param name="connectionString">String de conexão com o datase.</param>
        public ConnectorInformixProvider(string connectionString)
            : base(connectionString)
        {
            // This runs only after the base constructor has received the connection string.
            // Registration therefore works on a base whose constructor has already completed. All
            // factories are registered before the new provider is handed back to the caller.
            this.RegisterAllDAOS();
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConnectorInformixProvider"/>.
        /// </summary>
        public ConnectorInformixProvider()
        {
            // No connection string is passed here, so the base's parameterless constructor runs
            // first and any connection setup is left to it. The registration step is the same as
            // in the other constructor, so both ways of building the provider end up with
            // identical factories.
            this.RegisterAllDAOS();
        }

        /// <summary>
        /// Registra todos os DAOs de informix.
        /// </summary>
        private void RegisterAllDAOS()
        {
            // RegisterAllDAOS is private and is called only from the two constructors, so it runs
            // once per provider instance. Each line passes a fresh factory to the base's
            // RegisterDAO. Every nested factory class below is registered exactly once. A new
            // data-access area needs both a nested class and a line here; a class without a line
            // is never handed to the base by this provider.
            this.RegisterDAO(new IfxCreateDBInputDAO());
            this.RegisterDAO(new IfxCreateColdDAO());
            this.RegisterDAO(new IfxCreateDBIntegrationDAO());
            this.RegisterDAO(new IfxCreateUserDAO());
            this.RegisterDAO(new IfxCreateConnectionDAO());
            this.RegisterDAO(new IfxCreateJobDAO());
            this.RegisterDAO(new IfxCreateLogDAO());
            this.RegisterDAO(new IfxCreateConfigDAO());
            this.RegisterDAO(new IfxCreateProcessDAO());
            this.RegisterDAO(new IfxCreateLogDocumentDAO());
            this.RegisterDAO(new IfxCreateClearableFieldDAO());
            this.RegisterDAO(new IfxCreateWayProcessDAO());
            this.RegisterDAO(new IfxCreateEmailDAO());
            this.RegisterDAO(new IfxCreateDynamicFieldDAO());
            this.RegisterDAO(new IfxCreateStatisticsDAO());
            this.RegisterDAO(new IfxCreateIntegrationDAO());
            this.RegisterDAO(new IfxCreateProcessorManagerDAO());
            this.RegisterDAO(new IfxCreateToolDAO());
            this.RegisterDAO(new IfxCreateConnectorInstanceDAO());
            this.RegisterDAO(new IfxCreateColdInstanceDAO());
            this.RegisterDAO(new IfxCreateExportDatabaseConfigDAO());
            this.RegisterDAO(new IfxCreateFormatFieldsDAO());
            this.RegisterDAO(new IfxCreateContingencySeriesDAO());
            this.RegisterDAO(new IfxCreateEventReasonsDAO());
            this.RegisterDAO(new IfxCreateDatacenterDAO());
            this.RegisterDAO(new IfxCreateAutomateDAO());
            this.RegisterDAO(new IfxCreateEntryInstanceDAO());
            this.RegisterDAO(new IfxCreateEntryDocumentDAO());
            this.RegisterDAO(new IfxCreateColdSyncDAO());
            this.RegisterDAO(new IfxCreateColdFileGeneratorInstanceDAO());
            this.RegisterDAO(new IfxCreateEventDAO());
            // The factories from here on drop the Create prefix from their class names. That is
            // only naming: they implement the same interface and are registered the same way as
            // the ones above.
            this.RegisterDAO(new IfxDestConsultDAO());
            this.RegisterDAO(new IfxDepartmenttDAO());
            this.RegisterDAO(new IfxConsultRegisterDAO());
            this.RegisterDAO(new IfxDFeConfigDAO());
            this.RegisterDAO(new IfxDFeInstanceDAO());
            this.RegisterDAO(new IfxDFeResultDAO());
            this.RegisterDAO(new IfxDFeFailureDAO());
            this.RegisterDAO(new IfxAuthenticationDAO());
            this.RegisterDAO(new IfxMDFEControlDAO());
            this.RegisterDAO(new IfxExportFileFormatlDAO());
            this.RegisterDAO(new IfxDocNumberFailureDAO());
            // The registration order differs from the order the classes are declared in. For
            // example, the technical manager factory is registered before the logo factory but
            // declared after the cache update event factory. Match entries by class name, not by
            // position.
            this.RegisterDAO(new IfxTaskRunnerDAO());
            this.RegisterDAO(new IfxTechnicalManagerDAO());
            this.RegisterDAO(new IfxLogoDAO());
            this.RegisterDAO(new IfxCacheUpdateEventDAO());
            this.RegisterDAO(new IfxUserNotificationDAO());
            // The last five registrations cover the Pix, Power BI, cstat URL, cold update report
            // and tax and financial reconciliation factories. The cstat URL and cold update report
            // factories build classes from the eForms.Services.DAO.Core namespace rather than
            // Ifx-prefixed ones.
            this.RegisterDAO(new IfxPixDAO());
            this.RegisterDAO(new IfxPowerBIDAO());
            this.RegisterDAO(new IfxCstatUrlDAO());
            this.RegisterDAO(new IfxColdUpdateReporDAO());
            this.RegisterDAO(new IfxTaxFinancialReconciliationDAO());
        }

        /// <summary>
        /// This first factory shows the pattern every nested class follows. It is internal and
        /// nested, so it is visible only within its assembly. It pairs one DAOConst key with one
        /// Informix implementation and keeps no fields of its own.
        /// </summary>
        internal class IfxCreateDBInputDAO : IDatabaseDAOCreate
        {
            /// <summary>
            /// The key returned here is the only thing tying this factory to a data-access area.
            /// Changing the constant changes the name the base associates with the implementation
            /// below.
            /// </summary>
            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }

            /// <summary>
            /// Each call constructs a new IfxDBInputDAOImpl with new, so two calls give two
            /// separate objects. Whether those objects are kept or reused depends on the caller,
            /// not on this factory.
            /// </summary>
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDBInputDAOImpl();
            }
        }

        internal class IfxCreateColdDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // This key pairs the ColdDAO constant with the plain cold implementation. Cold
                // instances, cold sync, cold file generator instances and the cold update report
                // each have their own factory and key further down.
                return DAOConst.ColdDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxColdDAOImpl();
            }
        }

        internal class IfxCreateDBIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The key constant spells out DatabaseIntegrationDAO, while the factory and
                // implementation class names abbreviate it to DBIntegration. Search for the
                // constant when tracing which implementation serves a lookup.
                return DAOConst.DatabaseIntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDBIntegrationDAOImpl();
            }
        }

        internal class IfxCreateUserDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.UserDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // A new IfxUserDAOImpl is built on every call. It is not related to the user
                // notification implementation, which has its own factory and key.
                return new IfxUserDAOImpl();
            }
        }

        internal class IfxCreateConnectionDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConnectionDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxConnectionDAOImpl();
            }
        }

        internal class IfxCreateJobDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.JobDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Like the other factories, this one builds a fresh IfxJobDAOImpl with no
                // arguments. Any connection the implementation needs must come from somewhere
                // other than this constructor call.
                return new IfxJobDAOImpl();
            }
        }

        internal class IfxCreateLogDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The LogDAO key is separate from LogDocumentDAO. The two log factories return
                // different implementation classes.
                return DAOConst.LogDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxLogDAOImpl();
            }
        }

        internal class IfxCreateConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxConfigDAOImpl();
            }
        }

        internal class IfxCreateProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // ProcessDAO is a different key from WayProcessDAO and ProcessorManagerDAO. Each
                // of the three has its own factory and implementation.
                return DAOConst.ProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxProcessDAOImpl();
            }
        }
        internal class IfxCreateLogDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxLogDocumentDAOImpl();
            }
        }
        internal class IfxCreateClearableFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ClearableFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Like every factory here, this one returns the implementation typed as
                // IDatabaseDAO. Code that needs its specific members must cast to
                // IfxClearableFieldDAOImpl.
                return new IfxClearableFieldDAOImpl();
            }
        }

        internal class IfxCreateWayProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.WayProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxWayProcessDAOImpl();
            }
        }

        internal class IfxCreateEmailDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EmailDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxEmailDAOImpl();
            }
        }
        internal class IfxCreateDynamicFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The DynamicFieldDAO key is unrelated to FormatFieldsDAO. Each maps to its own
                // Informix implementation.
                return DAOConst.DynamicFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDynamicFieldDAOImpl();
            }
        }

        internal class IfxCreateStatisticsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.StatisticsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxStatisticsDAOImpl();
            }
        }

        internal class IfxCreateIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // IntegrationDAO is a separate key from DatabaseIntegrationDAO. The two factories
                // construct different implementation classes, so one cannot stand in for the
                // other.
                return DAOConst.IntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxIntegrationDAOImpl();
            }
        }

        internal class IfxCreateProcessorManagerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessorManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxProcessorManagerDAOImpl();
            }
        }

        internal class IfxCreateToolDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ToolDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The tool factory follows the same pattern: a constant key and a new
                // IfxToolDAOImpl on each request.
                return new IfxToolDAOImpl();
            }
        }

        internal class IfxCreateConnectorInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // ConnectorInstanceDAO, ColdInstanceDAO, EntryInstanceDAO and DFeInstanceDAO are
                // four distinct keys. Each has its own factory class in this file.
                return DAOConst.ConnectorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxConnectorInstanceDAOImpl();
            }
        }
        internal class IfxCreateColdInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxColdInstanceDAOImpl();
            }
        }

        internal class IfxCreateExportDatabaseConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The ExportDatabaseConfigDAO key is distinct from ExportFileFormatDAO, which is
                // registered by a different factory further down.
                return DAOConst.ExportDatabaseConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxExportDatabaseConfigDAOImpl();
            }
        }

        internal class IfxCreateFormatFieldsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.FormatFieldsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxFormatFieldsDAOImpl();
            }
        }

        internal class IfxCreateContingencySeriesDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ContingencySeriesDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Each call returns a new IfxContingencySeriesDAOImpl. No instance is cached
                // inside the factory.
                return new IfxContingencySeriesDAOImpl();
            }
        }

        internal class IfxCreateEventReasonsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The key is EventReasonsDAO. The implementation class below is named
                // IfxEventReasonsDAODAOImpl, and its name must be written exactly as declared.
                return DAOConst.EventReasonsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxEventReasonsDAODAOImpl();
            }
        }

        internal class IfxCreateDatacenterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatacenterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // A new IfxDatacenterDAOImpl is built per call, typed as IDatabaseDAO.
                return new IfxDatacenterDAOImpl();
            }
        }

        internal class IfxCreateAutomateDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.AutomateDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxAutomateDAOImpl();
            }
        }

        internal class IfxCreateEntryInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EntryInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxEntryInstanceDAOImpl();
            }
        }

        internal class IfxCreateEntryDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // EntryDocumentDAO is separate from EntryInstanceDAO. Each entry factory builds
                // its own Informix implementation.
                return DAOConst.EntryDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxEntryDocumentDAOImpl();
            }
        }

        internal class IfxCreateColdSyncDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdSyncDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxColdSyncDAOImpl();
            }
        }

        internal class IfxCreateColdFileGeneratorInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The ColdFileGeneratorInstanceDAO key is separate from ColdInstanceDAO, even
                // though both names refer to cold instances.
                return DAOConst.ColdFileGeneratorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxColdFileGeneratorInstanceDAOImpl();
            }
        }

        internal class IfxCreateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // EventDAO is a different key from EventReasonsDAO and CacheUpdateEventDAO. All
                // three have separate factories.
                return DAOConst.EventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxEventDAOImpl();
            }
        }

        /// <summary>
        /// This factory's class name carries no Create prefix. It pairs the DestConsultDAO key with
        /// IfxEntryDestConsultDAOImpl, so the implementation name differs from both the key and the
        /// class name.
        /// </summary>
        internal class IfxDestConsultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DestConsultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxEntryDestConsultDAOImpl();
            }
        }

        internal class IfxDepartmenttDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The DepartmentDAO key is returned here. The factory class name adds an extra
                // letter, so search by the key constant when locating this registration.
                return DAOConst.DepartmentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDepartmentDAOImpl();
            }
        }

        internal class IfxConsultRegisterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The ConsultRegisterDAO key is distinct from DestConsultDAO. The two
                // consult-related factories build different classes.
                return DAOConst.ConsultRegisterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxConsultRegisterDAOImpl();
            }
        }

        internal class IfxDFeConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // This is the first of four DFe factories: config, instance, result and failure.
                // Each uses its own DAOConst key and its own Informix implementation.
                return DAOConst.DFeConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDFeConfigDAOImpl();
            }
        }

        internal class IfxDFeInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDFeInstanceDAOImpl();
            }
        }

        internal class IfxDFeResultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeResultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDFeResultDAOImpl();
            }
        }

        internal class IfxDFeFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // DFeFailureDAO is separate from DocNumberFailureDAO. The two failure-related keys
                // are served by different implementations.
                return DAOConst.DFeFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDFeFailureDAOImpl();
            }
        }

        internal class IfxAuthenticationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The AuthenticationDAO key is paired with a new IfxAuthenticationDAOImpl on each
                // call.
                return DAOConst.AuthenticationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxAuthenticationDAOImpl();
            }
        }

        internal class IfxMDFEControlDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The key constant is written MDFeControlDAO, while the factory class name uses
                // MDFE. Only the value returned here is tied to the constant, so the class name's
                // casing has no effect on the key.
                return DAOConst.MDFeControlDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxMDFeControlDAOImpl();
            }
        }

        internal class IfxExportFileFormatlDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The key is ExportFileFormatDAO and the implementation is
                // IfxExportFileFormatDAOImpl. The factory's own class name differs from both by
                // one letter.
                return DAOConst.ExportFileFormatDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxExportFileFormatDAOImpl();
            }
        }

        internal class IfxDocNumberFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DocNumberFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxDocNumberFailureDAOImpl();
            }
        }

        internal class IfxTaskRunnerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The TaskRunnerDAO key is paired with a fresh IfxTaskRunnerDAOImpl per call.
                return DAOConst.TaskRunnerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxTaskRunnerDAOImpl();
            }
        }

        internal class IfxLogoDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // Although this factory is declared before the technical manager factory,
                // RegisterAllDAOS registers it after that one.
                return DAOConst.LogoDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxLogoDAOImpl();
            }
        }

        internal class IfxCacheUpdateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // CacheUpdateEventDAO is its own key, separate from EventDAO.
                return DAOConst.CacheUpdateEventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxCacheUpdateEventDAOImpl();
            }
        }

        internal class IfxTechnicalManagerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The TechnicalManagerDAO key maps to IfxTechnicalManagerDAOImpl.
                return DAOConst.TechnicalManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxTechnicalManagerDAOImpl();
            }
        }

        internal class IfxUserNotificationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // UserNotificationDAO is independent of UserDAO. The two keys map to different
                // implementation classes.
                return DAOConst.UserNotificationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxUserNotificationDAOImpl();
            }
        }
        
        internal class IfxPixDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The Pix factory returns a new IfxPixDAOImpl for the PixDAO key.
                return DAOConst.PixDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxPixDAOImpl();
            }
        }

        /// <summary>
        /// In this factory GetIDatabaseDAO is declared before GetKey. Member order does not matter
        /// to the interface, so either order satisfies IDatabaseDAOCreate.
        /// </summary>
        internal class IfxPowerBIDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxPowerBIDAOImpl();
            }

            public string GetKey()
            {
                // The PowerBIDAO key is paired with the implementation constructed above.
                return DAOConst.PowerBIDAO;
            }
        }

        /// <summary>
        /// This factory is declared before the cstat URL and cold update report factories, but
        /// RegisterAllDAOS registers it last.
        /// </summary>
        internal class IfxTaxFinancialReconciliationDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new IfxTaxFinancialReconciliationDAOImpl();
            }

            public string GetKey()
            {
                // This key constant is TaxAndFinancialReconciliation, without the DAO suffix most
                // other keys carry. Any lookup must use this exact constant.
                return DAOConst.TaxAndFinancialReconciliation;
            }
        }

        /// <summary>
        /// This factory supplies the cstat URL DAO. It pairs the CstatUrlDAO key with a class from
        /// the eForms.Services.DAO.Core namespace.
        /// </summary>
        internal class IfxCstatUrlDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Unlike the factories above, this one returns a class from
                // eForms.Services.DAO.Core rather than an Ifx-prefixed class. The partial name
                // resolves through the enclosing JalvaTec namespace, so moving this file to a
                // namespace outside JalvaTec would stop it from compiling without a fuller
                // qualification or a using directive.
                return new eForms.Services.DAO.Core.AbstractCstatUrlDAOImpl();
            }

            public string GetKey()
            {
                // The CstatUrlDAO key is returned here, and the base registers it alongside the
                // Informix-specific implementations.
                return DAOConst.CstatUrlDAO;
            }
        }

        /// <summary>
        /// This factory is registered near the end of RegisterAllDAOS. Its class name shortens the
        /// word report, while the key and the implementation use the full word.
        /// </summary>
        internal class IfxColdUpdateReporDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Like the cstat URL factory, this returns a class from eForms.Services.DAO.Core
                // resolved through the enclosing JalvaTec namespace. Because it is created with
                // new, it is a concrete class despite its Abstract prefix.
                return new eForms.Services.DAO.Core.AbstractColdUpdateReportDAOImpl();
            }

            public string GetKey()
            {
                // The key constant is ColdUpdateReport, also without a DAO suffix. It is separate
                // from every other cold-related key in this file.
                return DAOConst.ColdUpdateReport;
            }
        }
    }
}

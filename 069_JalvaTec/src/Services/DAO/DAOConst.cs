/*
 * Holds the string keys that name each kind of data-access object, one public static readonly
 * field per key, with no methods or other logic. Every key ends in ".dao", and the text before it
 * is mostly lower case or camel case, sometimes with further dots inside.
 */
using JalvaTec.Core.DAO;
using System;

namespace JalvaTec.Services.DAO {
    /// <summary>
    /// The constructor is public and empty, so instances can be created, but every member is static
    /// and an instance holds no state.
    /// </summary>
    public class DAOConst {
        public DAOConst() {
        }

        /// <summary>
        /// Fields are static readonly rather than const, so their values are read at run time: they
        /// cannot serve as switch case labels or attribute arguments, and referencing assemblies
        /// see a changed value without recompiling.
        /// </summary>
        public static readonly String ConnectionDAO = "connection.dao";
        public static readonly String JobDAO = "job.dao";
        public static readonly String LogDAO = "log.dao";
        public static readonly String ColdDAO = "cold.dao";
        public static readonly String ConfigDAO = "config.dao";
        public static readonly String UserDAO = "user.dao";
        public static readonly String DBInputDAO = "dbInput.dao";
        /// <summary>
        /// This key starts with capitals, so an exact, case-sensitive match needs "CTe.dao" as
        /// written here.
        /// </summary>
        public static readonly String CTeDAO = "CTe.dao";
        public static readonly String ProcessDAO = "process.dao";
        /// <summary>
        /// Keys may hold more than one dot, as here and in "index.compare.dao", so splitting a key
        /// on its first dot does not isolate a single name.
        /// </summary>
        public static readonly String LogDocumentDAO = "log.document.dao";
        public static readonly String DatabaseIntegrationDAO = "databaseintegration.dao";
        public static readonly String WayProcessDAO = "wayprocess.dao";
        public static readonly String EmailDAO = "email.dao";
        public static readonly String EletronicEntryDAO = "eletronicentry.dao";
        public static readonly String WebValidatorDAO = "webValidator.dao";
        /// <summary>
        /// Differs from DatabaseIntegrationDAO only in letter case: the two keys are distinct under
        /// ordinal comparison but equal under a case-insensitive one.
        /// </summary>
        public static readonly String DataBaseIntegrationDAO = "dataBaseIntegration.dao";
        public static readonly String IntegrationDAO = "integration.dao";
        public static readonly String DynamicFieldDAO = "dynamicfield.dao";
        public static readonly String ClearableFieldDAO = "clearablefield.dao";
        public static readonly String StatisticsDAO = "statistics.dao";
        public static readonly String ProcessorManagerDAO = "processormanager.dao";
        public static readonly String ToolDAO = "tool.dao";
        public static readonly String ConnectorInstanceDAO = "connectorinstance.dao";
        public static readonly String SelderixDAO = "selderix.dao";
        public static readonly String ColdInstanceDAO = "coldinstance.dao";
        /// <summary>
        /// The key "exportconfig.dao" leaves out the "Database" part of the field name, so a key
        /// cannot be derived mechanically from its field name.
        /// </summary>
        public static readonly String ExportDatabaseConfigDAO = "exportconfig.dao";
        public static readonly String FormatFieldsDAO = "formatfields.dao";
        public static readonly String ContingencySeriesDAO = "contingencyseries.dao";
        public static readonly String EventReasonsDAO = "eventreasons.dao";
        public static readonly String DatacenterDAO = "datacenter.dao";
        public static readonly String AutomateDAO = "automate.dao";
        public static readonly String EntryInstanceDAO = "entryinstance.dao";
        public static readonly String EntryDocumentDAO = "entrydocument.dao";
        public static readonly String ColdSyncDAO = "coldsync.dao";
        public static readonly String ColdFileGeneratorInstanceDAO = "coldfilegeneratorinstance.dao";
        public static readonly String EventDAO = "event.dao";
        public static readonly String DestConsultDAO = "destconsult.dao";
        public static readonly String DepartmentDAO = "department.dao";
        public static readonly String ConsultRegisterDAO = "consultregister.dao";
        public static readonly String DFeConfigDAO = "dfeconfig.dao";
        public static readonly String DFeInstanceDAO = "dfeinstance.dao";
        public static readonly String DFeResultDAO = "dferesult.dao";
        public static readonly String DFeFailureDAO = "dfefailure.dao";
        public static readonly String AuthenticationDAO = "authentication.dao";
        public static readonly String MDFeControlDAO = "mdfeControl.dao";
        public static readonly String IndexCompareDAO = "index.compare.dao";
        public static readonly String DbCleaningDAO = "dbCleaning.dao";
        public static readonly String ExportFileFormatDAO = "exportFileFormat.dao";
        public static readonly String DocNumberFailureDAO = "docNumberFailure.dao";
        public static readonly String TaskRunnerDAO = "taskRunner.dao";
        public static readonly String TechnicalManagerDAO = "technicalManager.dao";
        public static readonly String LogoDAO = "logo.dao";
        /// <summary>
        /// The field name drops the DAO suffix, yet its key still ends in ".dao" like the rest;
        /// TaxAndFinancialReconciliation below follows the same pattern.
        /// </summary>
        public static readonly String ColdUpdateReport = "coldUpdateReport.dao";
        public static readonly String CacheUpdateEventDAO = "cacheUpdateEvent.dao";
        public static readonly String UserNotificationDAO = "userNotification.dao";
        public static readonly String PixDAO = "pix.dao";
        public static readonly String PowerBIDAO = "powerBI.dao";
        public static readonly String CstatUrlDAO = "cstatUrl.dao";
        public static readonly String TaxAndFinancialReconciliation = "taxAndFinancialReconciliation.dao";

    }
}

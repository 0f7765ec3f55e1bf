/*
 * Pairs each DAOConst key with a factory that builds the MySQL implementation for that key, and
 * passes every factory to RegisterDAO when RegisterDAOFactories runs. Each nested factory keeps no
 * state and has two methods: GetKey names the key it answers to, and GetIDatabaseDAO constructs a
 * DAO from the MySql namespace with no arguments. The list of RegisterDAO calls and the nested
 * classes match one to one, so adding a MySQL DAO takes both a new factory class and a new
 * RegisterDAO line here. A factory that is written but never registered is never used by this
 * method.
 */
using JalvaTec.Core.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.MySql;

namespace JalvaTec.Services.Provider
{
    /// <summary>
    /// MySQL factories of most DAO keys, and their registration; the other keys' factories stand in ConnectorMySqlProvider.cs.
    /// </summary>
    public partial class ConnectorMySqlProvider
    {
        /// <summary>
        /// This is the implementing part of a partial method, so every call to RegisterDAOFactories
        /// in the class runs these registrations. It registers 34 factories, one for each nested
        /// class below, in the same order as the classes are declared.
        /// </summary>
        partial void RegisterDAOFactories()
        {
            // Only factories are created here, each exactly once. No DAO object exists until
            // GetIDatabaseDAO is called on one of them, so registering the factories opens no
            // connection and touches no table.
            RegisterDAO(new MySqlCreateDBInputDAO());
            RegisterDAO(new MySqlCreateColdDAO());
            RegisterDAO(new MySqlCreateUserDAO());
            RegisterDAO(new MySqlCreateConnectionDAO());
            RegisterDAO(new MySqlCreateJobDAO());
            RegisterDAO(new MySqlCreateLogDAO());
            RegisterDAO(new MySqlCreateProcessDAO());
            RegisterDAO(new MySqlCreateLogDocumentDAO());
            // This factory supplies MySqlWayProcessDAOImpl. That class finds way tables through
            // INFORMATION_SCHEMA in the current schema, and it keys the master table with
            // AUTO_INCREMENT.
            RegisterDAO(new MySqlCreateWayProcessDAO());
            RegisterDAO(new MySqlCreateEmailDAO());
            RegisterDAO(new MySqlCreateStatisticsDAO());
            RegisterDAO(new MySqlCreateIntegrationDAO());
            // This factory supplies MySqlProcessorManagerDAOImpl. That class caps its lot and
            // status updates with LIMIT inside a derived table, and it takes the lowest ids first.
            RegisterDAO(new MySqlCreateProcessorManagerDAO());
            RegisterDAO(new MySqlCreateToolDAO());
            RegisterDAO(new MySqlCreateColdInstanceDAO());
            RegisterDAO(new MySqlCreateExportDatabaseConfigDAO());
            RegisterDAO(new MySqlCreateFormatFieldsDAO());
            RegisterDAO(new MySqlCreateContingencySeriesDAO());
            RegisterDAO(new MySqlCreateEventReasonsDAO());
            RegisterDAO(new MySqlCreateDatacenterDAO());
            RegisterDAO(new MySqlCreateEntryDocumentDAO());
            RegisterDAO(new MySqlCreateColdSyncDAO());
            RegisterDAO(new MySqlCreateEventDAO());
            // The DestConsult key is the one place where the implementation name differs from the
            // factory name. Its factory builds MySqlEntryDestConsultDAOImpl.
            RegisterDAO(new MySqlCreateDestConsultDAO());
            RegisterDAO(new MySqlCreateConsultRegisterDAO());
            RegisterDAO(new MySqlCreateDFeConfigDAO());
            RegisterDAO(new MySqlCreateDFeResultDAO());
            RegisterDAO(new MySqlCreateDFeFailureDAO());
            RegisterDAO(new MySqlCreateMDFeControlDAO());
            RegisterDAO(new MySqlCreateDocNumberFailureDAO());
            RegisterDAO(new MySqlCreateTaskRunnerDAO());
            RegisterDAO(new MySqlCreateLogoDAO());
            RegisterDAO(new MySqlCreatePixDAO());
            // ColdUpdateReport is the last registration. Its key constant has no DAO suffix,
            // unlike the other constants used here.
            RegisterDAO(new MySqlCreateColdUpdateReportDAO());
        }

        /// <summary>
        /// Same DAOConst keys as the DB2 provider, mapped to MySQL implementations; each call
        /// returns a new instance.
        /// </summary>
        internal class MySqlCreateDBInputDAO : IDatabaseDAOCreate
        {
            /// <summary>
            /// The returned constant is the only link between a caller's DAOConst request and this
            /// factory. Changing the constant changes which request this factory answers, even
            /// though the DAO it builds stays the same.
            /// </summary>
            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDBInputDAOImpl();
            }
        }

        /// <summary>
        /// Every factory from here to the end follows the DBInput pattern: a constant key and a
        /// new, parameterless DAO on each call. Only the key and the class built differ.
        /// </summary>
        internal class MySqlCreateColdDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdDAOImpl();
            }
        }

        /// <summary>
        /// The MySqlUserDAOImpl built here adds no members, so every query comes unchanged from
        /// AbstractUserDAOImpl.
        /// </summary>
        internal class MySqlCreateUserDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.UserDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // A new instance on every call means that two callers asking for the User DAO
                // never share one object. They also never share the connection or transaction
                // fields that the DAO base classes use.
                return new MySqlUserDAOImpl();
            }
        }

        internal class MySqlCreateConnectionDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConnectionDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlConnectionDAOImpl();
            }
        }

        internal class MySqlCreateJobDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.JobDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlJobDAOImpl();
            }
        }

        internal class MySqlCreateLogDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlLogDAOImpl();
            }
        }

        internal class MySqlCreateProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlProcessDAOImpl();
            }
        }

        internal class MySqlCreateLogDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlLogDocumentDAOImpl();
            }
        }

        internal class MySqlCreateWayProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.WayProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // CreateMasterWayTable on this DAO runs three statements: the table, a HASHCODE
                // index, and a group index over the non-sequence field columns plus CREATEDATE.
                // Callers get that behaviour only through this factory's key.
                return new MySqlWayProcessDAOImpl();
            }
        }

        internal class MySqlCreateEmailDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EmailDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEmailDAOImpl();
            }
        }

        /// <summary>
        /// MySqlStatisticsDAOImpl is empty, so the statistics SQL from AbstractStatisticsDAOImpl
        /// runs as written on MySQL.
        /// </summary>
        internal class MySqlCreateStatisticsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.StatisticsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlStatisticsDAOImpl();
            }
        }

        internal class MySqlCreateIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.IntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlIntegrationDAOImpl();
            }
        }

        internal class MySqlCreateProcessorManagerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessorManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Any change to the batch-size parameter NUMROWS in that DAO's SQL reaches callers
                // through this construction. No other factory here builds the processor manager.
                return new MySqlProcessorManagerDAOImpl();
            }
        }

        /// <summary>
        /// MySqlToolDAOImpl declares no members of its own, so everything it does comes from
        /// AbstractToolDAOImpl.
        /// </summary>
        internal class MySqlCreateToolDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ToolDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlToolDAOImpl();
            }
        }

        internal class MySqlCreateColdInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdInstanceDAOImpl();
            }
        }

        internal class MySqlCreateExportDatabaseConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ExportDatabaseConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlExportDatabaseConfigDAOImpl();
            }
        }

        internal class MySqlCreateFormatFieldsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.FormatFieldsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlFormatFieldsDAOImpl();
            }
        }

        internal class MySqlCreateContingencySeriesDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ContingencySeriesDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlContingencySeriesDAOImpl();
            }
        }

        internal class MySqlCreateEventReasonsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EventReasonsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEventReasonsDAOImpl();
            }
        }

        internal class MySqlCreateDatacenterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatacenterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDatacenterDAOImpl();
            }
        }

        internal class MySqlCreateEntryDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EntryDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEntryDocumentDAOImpl();
            }
        }

        internal class MySqlCreateColdSyncDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdSyncDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdSyncDAOImpl();
            }
        }

        internal class MySqlCreateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEventDAOImpl();
            }
        }

        internal class MySqlCreateDestConsultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DestConsultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The key is DAOConst.DestConsultDAO, but the object is the entry-side destination
                // consult implementation. A search by factory name alone would miss it.
                return new MySqlEntryDestConsultDAOImpl();
            }
        }

        internal class MySqlCreateConsultRegisterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConsultRegisterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlConsultRegisterDAOImpl();
            }
        }

        internal class MySqlCreateDFeConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeConfigDAOImpl();
            }
        }

        internal class MySqlCreateDFeResultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeResultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeResultDAOImpl();
            }
        }

        internal class MySqlCreateDFeFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeFailureDAOImpl();
            }
        }

        internal class MySqlCreateMDFeControlDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.MDFeControlDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlMDFeControlDAOImpl();
            }
        }

        internal class MySqlCreateDocNumberFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DocNumberFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDocNumberFailureDAOImpl();
            }
        }

        /// <summary>
        /// MySqlTaskRunnerDAOImpl is an empty subclass, so the task runner SQL is the shared one.
        /// </summary>
        internal class MySqlCreateTaskRunnerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.TaskRunnerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Like the other factories, this one returns the DAO typed as IDatabaseDAO. Code
                // that needs members of the abstract class has to convert the result to that type.
                return new MySqlTaskRunnerDAOImpl();
            }
        }

        internal class MySqlCreateLogoDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogoDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlLogoDAOImpl();
            }
        }

        internal class MySqlCreatePixDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.PixDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlPixDAOImpl();
            }
        }

        internal class MySqlCreateColdUpdateReportDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // This constant is spelled ColdUpdateReport rather than ColdUpdateReportDAO. A
                // search for the DAO-suffixed name will not find this mapping.
                return DAOConst.ColdUpdateReport;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // This is the last factory in the list. It builds MySqlColdUpdateReportDAOImpl,
                // whose name follows the same MySql…DAOImpl pattern as the rest.
                return new MySqlColdUpdateReportDAOImpl();
            }
        }
    }
}

/*
 * Runs index comparison, schedule reading, script execution, job scheduling and schedule
 * cancellation against the database described by a connection config. Each public method builds a
 * fresh provider from config.Provider, sets its connection string, opens a connection and begins a
 * transaction. It then does its work through the index-compare DAO or a direct command, and
 * commits before the using block disposes the connection. No state is shared between calls beyond
 * the fixed timeout field, so the methods can be called in any order. Only ExecuteScript catches
 * exceptions; in the others an exception skips the commit and propagates to the caller.
 */
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using TORRELIO = JalvaTec.Core.DAL;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public class IndexCompareServiceImpl : IIndexCompareService, JalvaTec.Core.Service.IBusinessService
    {
        /// <summary>
        /// Passed as a string to CreateConnection only by ExecuteScript; every other method passes
        /// null instead.
        /// </summary>
        private readonly int _executionTimeOut = 3000;

        public void Compare(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO config, List<DataTableVO> tables)
        {
            // The provider is cast to DataBaseProvider to set its connection string, so
            // config.Provider must yield that type or the cast throws InvalidCastException.
            TORRELIO::IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((JalvaTec.Core.DAL.DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);

                IIndexCompareDAO indexCompareDAO = (IIndexCompareDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.IndexCompareDAO, connection, transaction);
                indexCompareDAO.Compare(tables, provider);

                // Reached only when the DAO call returns normally; if it throws, the commit is
                // skipped and the using block still disposes the connection.
                provider.CommitTransaction(transaction);
            }
        }

        public List<IndexJobVO> GetSchedules(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO config, bool isCold)
        {
            TORRELIO::IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((JalvaTec.Core.DAL.DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);

                IIndexCompareDAO indexCompareDAO = (IIndexCompareDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.IndexCompareDAO, connection, transaction);

                List<IndexJobVO> jobs = null;
                // isCold chooses cold schedules over processing schedules; both lookups are
                // narrowed by config.Database.
                if (isCold)
                    jobs = indexCompareDAO.GetColdSchedules(config.Database, provider);
                else
                    jobs = indexCompareDAO.GetProcessingSchedules(config.Database, provider);

                // The config is serialized once and the same XML is stored on every returned job,
                // so each job carries the connection it came from.
                string connectionXml = config.Serialize();

                foreach (IndexJobVO job in jobs)
                {
                    job.ConnectionXml = connectionXml;
                }

                provider.CommitTransaction(transaction);

                return jobs;
            }
        }

        public bool ExecuteScript(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO config, string script)
        {
            // Every [DB_SCHEMA] placeholder becomes [DBO] before running, and a script without it
            // runs unchanged; a null script throws here, outside the try, so it is not caught.
            string commandex = script.Replace("[DB_SCHEMA]", "[DBO]");

            try
            {
                TORRELIO::IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(config.Provider);
                ((JalvaTec.Core.DAL.DataBaseProvider)provider).StringConnection = config.ConnectionString;
                using (IDbConnection connection = provider.CreateConnection(_executionTimeOut.ToString()))
                {
                    provider.OpenConnection(connection);
                    IDbTransaction transaction = provider.BeginTransaction(connection);

                    // The whole script is sent as one text command inside the transaction.
                    TORRELIO::DataBaseHelper.ExecuteNonQuery(connection, transaction, CommandType.Text, commandex);

                    provider.CommitTransaction(transaction);
                }
            }
            catch (Exception ex)
            {
                // Any failure while connecting or executing is written to the event viewer under a
                // fixed source name and reported as false instead of being thrown.
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                return false;
            }

            return true;
        }

        public void ScheduleJob(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO config, DateTime date, string script, bool isCold)
        {
            TORRELIO::IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((JalvaTec.Core.DAL.DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);

                IIndexCompareDAO indexCompareDAO = (IIndexCompareDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.IndexCompareDAO, connection, transaction);

                // The script is scheduled for the given date using the config's database and
                // server names, and isCold is passed through to the DAO unchanged.
                indexCompareDAO.ScheduleJob(script, date, config.Database, config.Server, isCold);

                provider.CommitTransaction(transaction);
            }
        }

        public void CancelSchedule(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO config, string scheduleName)
        {
            TORRELIO::IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((JalvaTec.Core.DAL.DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);

                IIndexCompareDAO indexCompareDAO = (IIndexCompareDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.IndexCompareDAO, connection, transaction);

                // Only the schedule name is passed here; the config decides which database
                // connection handles the cancellation.
                indexCompareDAO.CancelSchedule(scheduleName);

                provider.CommitTransaction(transaction);
            }
        }
    }
}

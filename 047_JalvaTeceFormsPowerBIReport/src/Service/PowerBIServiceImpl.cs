/*
 * Acts as a thin per-call gateway to the PowerBI DAO for NFe and CTe emission and reception rows,
 * NFe CFF rows and reprocess requests. Every method takes the provider from the DataBaseContext
 * singleton, creates and opens its own connection inside a using block, gets the DAO bound to that
 * connection and passes its arguments through unchanged. Reads and the Reprocess calls run without
 * a transaction. Deletes, the insert and the status update begin one, hand it to the DAO and
 * commit it before the connection is disposed.
 */
using JalvaTec.eForms.PowerBIReport.Context;
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.Core.DAL.Informix;
using JalvaTec.eForms.PowerBIReport.DAO;
using JalvaTec.eForms.PowerBIReport.Domain.CTe;
using JalvaTec.eForms.PowerBIReport.Domain.NFe;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using System.Collections.Generic;
using System.Data;


namespace JalvaTec.eForms.PowerBIReport.Service
{
    public class PowerBIServiceImpl : IPowerBIService
    {

        /// <summary>
        /// Fetches NFe emission rows. Quantity is passed straight through, so any limit or handling
        /// of zero or negative values is up to the DAO.
        /// </summary>
        public List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity)
        {
            // The provider is read from the singleton on each call, so each method uses whatever
            // provider DataBaseContext holds at that moment.
            IProvider provider = DataBaseContext.Instance.Provider;

            // The using block disposes the connection on normal return and on exception, so no
            // connection outlives the call.
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                // The connection is opened before the DAO is obtained, because the DAO receives
                // this same connection.
                provider.OpenConnection(connection);

                // The cast throws InvalidCastException if the object returned for
                // DAOConst.PowerBIDAO does not implement IPowerBIDAO. This two-argument overload
                // passes no transaction.
                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                // Returning from inside the using block disposes the connection right after the
                // DAO call completes and before the caller receives the list.
                return PowerBIDAO.GetAllNFeEmissionPowerBI(quantity);
            }
        }

        public List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetAllNFeReceptionPowerBI(quantity);
            }
        }

        /// <summary>
        /// Deletes the given NFe emission ids as one transactional unit. The commit runs only if
        /// the DAO delete returns without throwing.
        /// </summary>
        public void DeleteNFeEmissionPowerBI(List<long> ids)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                // The transaction is held only in this local, so it exists only for the duration
                // of this call.
                IDbTransaction transaction = provider.BeginTransaction(connection);

                // This three-argument overload hands the DAO both the connection and the
                // transaction.
                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.DeleteNFeEmissionPowerBI(ids);

                // If the DAO throws, this commit is skipped and the exception propagates; the
                // using block still disposes the connection, and no explicit rollback is issued
                // here.
                provider.CommitTransaction(transaction);
            }
        }

        public void DeleteNFeReceptionPowerBI(List<long> ids)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.DeleteNFeReceptionPowerBI(ids);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Inserts one reprocess record, following the same begin, DAO call and commit sequence as
        /// the delete methods.
        /// </summary>
        public void InsertReprocessPowerBI(ReprocessPowerBI reprocessPowerBI)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.InsertReprocessPowerBI(reprocessPowerBI);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Counts reprocess records for the job ids and filter without a transaction. Empty or null
        /// arguments are handled by the DAO, not here.
        /// </summary>
        public int CountAllReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.CountAllReprocessPowerBIByJobIdList(jobIds, filter);
            }
        }

        /// <summary>
        /// Returns the reprocess records that match the job ids and filter. This is the list
        /// counterpart of CountAllReprocessPowerBIByJobIdList and takes the same arguments.
        /// </summary>
        public List<ReprocessPowerBI> GetReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetReprocessPowerBIByJobIdList(jobIds, filter);
            }
        }

        /// <summary>
        /// Runs the NFe emission reprocess through a DAO obtained without a transaction. No commit
        /// follows, so this layer adds no transactional grouping.
        /// </summary>
        public void ReprocessNFeEmissionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);

                PowerBIDAO.ReprocessNFeEmissionPowerBI(requestReprocess);
            }
        }

        public void ReprocessCTeEmissionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);

                PowerBIDAO.ReprocessCTeEmissionPowerBI(requestReprocess);
            }
        }

        /// <summary>
        /// Sets the given status on the reprocess request inside a transaction, which is committed
        /// only when the DAO update returns normally.
        /// </summary>
        public void UpdateStatusReprocessPowerBI(RequestReprocessPowerBI reprocessPowerBI, StatusReprocessPowerBI status)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.UpdateStatusReprocessPowerBI(reprocessPowerBI, status);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Returns the pending reprocess request, or null when the provider is Informix.
        /// </summary>
        public RequestReprocessPowerBI GetPendingReprocessPowerBI()
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            // Under Informix no connection is opened and null is returned, so callers must treat
            // null as meaning there is no pending request.
            if (provider is InformixProvider)
                return null;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetPendingReprocessPowerBI();
            }
        }

        public void ReprocessNFeReceptionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);

                PowerBIDAO.ReprocessNFeReceptionPowerBI(requestReprocess);
            }
        }

        public void ReprocessCTeReceptionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);

                PowerBIDAO.ReprocessCTeReceptionPowerBI(requestReprocess);
            }
        }

        /// <summary>
        /// Reads CTe emission rows. Under Informix an empty list is returned before any connection
        /// is made.
        /// </summary>
        public List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            // Unlike GetPendingReprocessPowerBI, this Informix shortcut returns an empty list
            // rather than null, so callers can iterate the result without a null check.
            if (provider is InformixProvider)
                return new List<CTeEmissionPowerBI>();

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetAllCTeEmissionPowerBI(quantity);
            }
        }

        /// <summary>
        /// Deletes CTe emission rows by id in one committed transaction, using the same sequence as
        /// DeleteNFeEmissionPowerBI.
        /// </summary>
        public void DeleteCTeEmissionPowerBI(List<long> ids)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.DeleteCTeEmissionPowerBI(ids);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Reads CTe reception rows. Unlike GetAllCTeEmissionPowerBI there is no Informix check, so
        /// the DAO is called for every provider.
        /// </summary>
        public List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetAllCTeReceptionPowerBI(quantity);
            }
        }

        public void DeleteCTeReceptionPowerBI(List<long> ids)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.DeleteCTeReceptionPowerBI(ids);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Reads NFe emission CFF rows without a transaction, passing quantity through unchanged.
        /// </summary>
        public List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetAllNFeEmissionCFF(quantity);
            }
        }

        /// <summary>
        /// Deletes NFe emission CFF rows by id, committing only if the DAO call succeeds.
        /// </summary>
        public void DeleteNFeEmissionCFF(List<long> ids)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.DeleteNFeEmissionCFF(ids);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Reads NFe reception CFF rows without a transaction, passing quantity through unchanged.
        /// </summary>
        public List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection);
                return PowerBIDAO.GetAllNFeReceptionCFF(quantity);
            }
        }

        /// <summary>
        /// Deletes NFe reception CFF rows by id in a transaction that is committed after the DAO
        /// returns.
        /// </summary>
        public void DeleteNFeReceptionCFF(List<long> ids)
        {
            IProvider provider = DataBaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IPowerBIDAO PowerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                PowerBIDAO.DeleteNFeReceptionCFF(ids);

                provider.CommitTransaction(transaction);
            }
        }
    }
}

/*
 * Exposes the cold document store's operations as service methods that each run a short database
 * unit of work. Every method gets an IProvider, creates a connection, asks the provider for the
 * cold DAO bound to that connection, sets the DAO's DBProvider and delegates the actual query or
 * update. Most methods use the shared provider from GetProvider. Migration and file-generator
 * table creation build a fresh provider from a supplied connection configuration instead. Methods
 * that hand the DAO a transaction open the connection and begin the transaction first, then commit
 * after the DAO call, so an exception from the DAO skips the commit. Request objects have their
 * payload serialized to namespace-free XML before they are inserted, and request lists are
 * enriched with per-request instance progress after loading.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using System.Data;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Cold;
using System.Xml.Serialization;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Services.Business.Cold
{
    partial class ColdServiceImpl : IColdService, IBusinessService
    {
        /// <summary>
        /// Copies cold registers from one database to another and returns the DAO's report of
        /// whether every row ended up compressed. Both the cold rows (optionally restricted to
        /// lstNfeKeys) and the event rows are read fully into memory before the destination is
        /// touched. The whole insert then runs under a single destination transaction, so the
        /// inserted rows are committed together only after the DAO call returns.
        /// </summary>
        public bool MigrateColdRegisters(ConfigDatabaseConnectionVO sourceConnection, ConfigDatabaseConnectionVO destConnection, IProgressBarAndLogObserver observer, bool compact, List<string> lstNfeKeys)
        {
            //
            // Creates source provider
            //
            IProvider sourceProvider = DatabaseContext.Instance.GetNewProvider(sourceConnection.Provider);
            ((DataBaseProvider)sourceProvider).StringConnection = sourceConnection.ConnectionString;

            //
            // Gets cold table from source database
            //
            DataSet coldRegisters;
            // The source connection is disposed at the end of this block, so both datasets must be
            // complete before the destination side starts.
            DataSet eventsRegisters;
            using (IDbConnection sourceConn = sourceProvider.CreateConnection())
            {
                IColdDAO sourceDAO = (IColdDAO)sourceProvider.GetDAO(DAOConst.ColdDAO, sourceConn);
                sourceDAO.DBProvider = sourceProvider;

                // Both reads use the source table name; the events query receives no key filter,
                // so lstNfeKeys narrows only the cold rows.
                coldRegisters = sourceDAO.GetColdRegisters(sourceConnection.TableName, lstNfeKeys);
                eventsRegisters = sourceDAO.GetColdEventsRegisters(sourceConnection.TableName);
            }
            // Despite its name, this is the number of rows found in the first table of the source
            // result, and it is what both progress log messages report.
            int numRowsIgnored = coldRegisters.Tables[0].Rows.Count;
            observer.AppendLog(string.Format("{0} registros encontrados, iniciando inserção no Cold de destino...", numRowsIgnored));

            //
            // Creates destination provider
            //
            IProvider destProvider = DatabaseContext.Instance.GetNewProvider(destConnection.Provider);
            ((DataBaseProvider)destProvider).StringConnection = destConnection.ConnectionString;

            //
            // Insert registers in destination connection
            //
            bool allCompressed;
            using (IDbConnection destConn = destProvider.CreateConnection())
            {
                // The connection is opened explicitly before BeginTransaction, because the
                // transaction must exist before the DAO is created with it.
                destProvider.OpenConnection(destConn);
                IDbTransaction destTrans = destProvider.BeginTransaction(destConn);
                IColdDAO destDAO = (IColdDAO)destProvider.GetDAO(DAOConst.ColdDAO, destConn, destTrans);
                destDAO.DBProvider = destProvider;

                // The compact flag and the observer pass straight through, so the DAO does the
                // per-row work and the progress reporting during the copy.
                allCompressed = destDAO.MigrateColdRegisters(destConnection.TableName, coldRegisters, eventsRegisters, observer, compact);

                // Reached only when the migration call returns normally; if it throws, nothing is
                // committed on the destination.
                destProvider.CommitTransaction(destTrans);
            }
            // Forces a full garbage collection once the destination connection has been disposed.
            GC.Collect();

            // A true result returns at once without the completion log line. A false result writes
            // "Inserção de N registros finalizada" with the source row count and returns false.
            if (allCompressed)
                return true;

            observer.AppendLog(string.Format("Inserção de {0} registros finalizada", numRowsIgnored));
            return false;
        }

        /// <summary>
        /// Delegates trigger removal for the given table and metadata on a connection with no
        /// transaction passed to the DAO.
        /// </summary>
        public void RemoveOldTriggers(string tableName, ColdMetadataVO metadata)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                dao.RemoveOldTriggers(tableName, metadata);
            }
        }

        /// <summary>
        /// Fetches one document by oid from a single table; the connection is disposed once the DAO
        /// returns its DataTable.
        /// </summary>
        public DataTable GetDocument(string tableName, long oid)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.GetDocument(tableName, oid);
            }
        }

        /// <summary>
        /// Overload that also passes a linked table name to the DAO along with the main table and
        /// oid.
        /// </summary>
        public DataTable GetDocument(string tableName, string linkedTable, long oid)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.GetDocument(tableName, linkedTable, oid);
            }
        }

        /// <summary>
        /// The empty DataTable created here is always replaced by the DAO result on success. If the
        /// DAO throws, the exception propagates and the empty table is never returned.
        /// </summary>
        public DataTable GetCnpjs(string tableName)
        {
            IProvider provider = GetProvider();

            DataTable dt = new DataTable();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dt = dao.GetCnpjs(tableName);
                provider.CommitTransaction(trans);
            }

            return dt;
        }

        /// <summary>
        /// Passes lastId through to the DAO count query inside a transaction and returns the count
        /// only after the commit succeeds.
        /// </summary>
        public int GetTotalRows(string tableName, long lastId)
        {
            IProvider provider = GetProvider();

            int totalRows;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                totalRows = dao.GetTotalRows(tableName, lastId);
                provider.CommitTransaction(trans);
            }

            return totalRows;
        }

        /// <summary>
        /// Takes the same lastId as GetTotalRows, plus a querySize, and returns the DAO's DataTable
        /// after committing.
        /// </summary>
        public DataTable GetRows(string tableName, long lastId, int querySize)
        {
            IProvider provider = GetProvider();

            DataTable dt = new DataTable();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dt = dao.GetRows(tableName, lastId, querySize);
                provider.CommitTransaction(trans);
            }

            return dt;
        }

        /// <summary>
        /// Looks up a single row by nfeKey, using the same open-connection, transaction and commit
        /// pattern as the other row queries.
        /// </summary>
        public DataTable GetSpecificRow(string tableName, string nfeKey)
        {
            IProvider provider = GetProvider();

            DataTable dt = new DataTable();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dt = dao.GetSpecificRow(tableName, nfeKey);
                provider.CommitTransaction(trans);
            }

            return dt;
        }

        /// <summary>
        /// Runs a caller-supplied command text with parameter definitions and sets of values inside
        /// one transaction.
        /// </summary>
        public void ExecutePreparedCommand(string commandText, List<ParameterFieldVO> lstParameters, List<object[]> paramsValues)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                // The command is prepared by the DAO before DBProvider is assigned, so preparation
                // relies only on the connection and transaction the DAO was created with.
                IDbCommand cmd = dao.PrepareCommandText(commandText);

                try
                {
                    dao.DBProvider = provider;
                    dao.ExecutePreparedCommand(cmd, lstParameters, paramsValues);
                }
                finally
                {
                    // The finally block disposes the command even when execution throws; in that
                    // case the commit below is skipped.
                    cmd.Dispose();
                }
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Returns a name-to-count map from the DAO for the date range and the isNfe flag. The
        /// dictionary created first is replaced by the DAO's result.
        /// </summary>
        public IDictionary<string, int> GetColdRows(string documentTableName, DateTime dtFirstDate, DateTime dtLastDate, bool isNfe)
        {
            IDictionary<string, int> rows = new Dictionary<string, int>();
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                // This is the only transaction in these methods that requests ReadCommitted
                // explicitly; the others use the provider's default BeginTransaction overload.
                IDbTransaction trans = provider.BeginTransaction(conn, IsolationLevel.ReadCommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                rows = dao.GetColdRows(documentTableName, dtFirstDate, dtLastDate, isNfe);
                provider.CommitTransaction(trans);
            }

            return rows;
        }

        /// <summary>
        /// Fills RequestDataXML on the caller's object before inserting, so the caller's
        /// ColdRequestVO carries the serialized payload afterwards.
        /// </summary>
        public void InsertRequest(ColdRequestVO coldDRVO)
        {
            //serializa e limpa o xml
            string xmlToSerialize = CoreUtil.Serialize(coldDRVO.RequestData, null);
            // Namespace declarations are stripped from the serialized XML before it is stored.
            xmlToSerialize = uUtil.RemoveNamespaceFromXml(xmlToSerialize);
            coldDRVO.RequestDataXML = xmlToSerialize;

            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                // The insert runs on a connection with no transaction passed to the DAO.
                dao.InsertRequest(coldDRVO);
            }
        }

        /// <summary>
        /// Same serialize-then-insert sequence as InsertRequest, but it calls the DAO's
        /// report-request insert.
        /// </summary>
        public void InsertReportRequest(ColdRequestVO coldDRVO)
        {
            //serializa e limpa o xml
            string xmlToSerialize = CoreUtil.Serialize(coldDRVO.RequestData, null);
            xmlToSerialize = uUtil.RemoveNamespaceFromXml(xmlToSerialize);
            coldDRVO.RequestDataXML = xmlToSerialize;

            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                dao.InsertReportRequest(coldDRVO);
            }
        }

        /// <summary>
        /// Loads every download request and then fills in each one's instance list and Percentage.
        /// </summary>
        public List<ColdRequestVO> FindAllDownloadRequest()
        {
            List<ColdRequestVO> requestList;
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                //busca os requests
                requestList = dao.FindAllDownloadRequest();
                //carrega os status das intances do request
                LoadRequestInstanceStatus(requestList);
            }
            return requestList;
        }

        /// <summary>
        /// Filters requests by user and a CPF/CNPJ string, then computes progress the same way as
        /// the unfiltered search.
        /// </summary>
        public List<ColdRequestVO> FindAllDownloadRequestByUser(ColdUserEntityDTO user, string cpfCnpjUser)
        {
            List<ColdRequestVO> requestList = null;
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                //busca os requests
                requestList = dao.FindAllDownloadRequestByUser(user, cpfCnpjUser);
                //carrega os status das intances do request
                LoadRequestInstanceStatus(requestList);
            }
            return requestList;
        }

        /// <summary>
        /// Overload that filters by user only; a null result from the DAO is passed through
        /// unchanged, because the progress loader returns early on null.
        /// </summary>
        public List<ColdRequestVO> FindAllDownloadRequestByUser(ColdUserEntityDTO user)
        {
            List<ColdRequestVO> requestList = null;

            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                //busca os requests
                requestList = dao.FindAllDownloadRequestByUser(user);
                //carrega os status das intances do request
                LoadRequestInstanceStatus(requestList);
            }
            return requestList;
        }

        /// <summary>
        /// Sets Percentage on each request in place: 100 when its status is Finished, otherwise the
        /// share of loaded instances over the DAO's instance total, with a floor of 1.
        /// </summary>
        private void LoadRequestInstanceStatus(List<ColdRequestVO> list)
        {
            // A null list is accepted and left as is; an empty list opens a connection but makes
            // no DAO calls.
            if (list == null)
                return;

            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                foreach (ColdRequestVO item in list)
                {
                    // para cada requestId, carrega o array de todas as instâncias
                    dao.LoadRequestInstance(item);

                    if (item.RequestStatus != RequestStatus.Finished)
                    {
                        // Starts at 1 so that an unfinished request never shows 0 percent. This
                        // holds when InstanceList is null and when integer division rounds down to
                        // 0.
                        int percentageStay = 1;

                        if (item.InstanceList != null)
                        {
                            int instanceTotal = dao.GetRequestInstanceTotal(item.RequestId);
                            // Uses integer division, for example 3 instances of 8 gives 300 / 8 =
                            // 37, and 0 of 8 gives 0, which keeps the default of 1. A total of 0
                            // raises DivideByZeroException here.
                            int percentual = (item.InstanceList.Count * 100) / instanceTotal;
                            if (percentual > 0)
                                percentageStay = percentual;
                        }

                        item.Percentage = percentageStay;
                    }
                    else // caso já esteja finalizado, usa 100 porcento
                    {
                        item.Percentage = 100;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the DAO's instance count for one request id on a connection with no transaction.
        /// </summary>
        public int GetRequestInstanceTotal(long requestId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.GetRequestInstanceTotal(requestId);
            }
        }

        /// <summary>
        /// Public overload that returns the instance list for a request id, unlike the private
        /// overload, which updates VOs in place.
        /// </summary>
        public List<RequestInstance> LoadRequestInstanceStatus(long requesId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.LoadRequestInstance(requesId);
            }
        }

        /// <summary>
        /// Updates a request's status on a connection with no transaction passed to the DAO.
        /// </summary>
        public void UpdateRequestStatus(long requestId, RequestStatus status)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                dao.UpdateRequestStatus(requestId, status);
            }
        }

        /// <summary>
        /// Returns whatever the DAO yields for the id; the connection is disposed after the return
        /// value is obtained.
        /// </summary>
        public ColdRequestVO FindRequestById(long id)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.FindRequestById(id);
            }
        }

        /// <summary>
        /// Builds a separate provider from the given configuration, the same way
        /// MigrateColdRegisters does, so the tables are created in that database rather than in the
        /// one GetProvider uses.
        /// </summary>
        public void CreateFileGeneratorTables(ConfigDatabaseConnectionVO fileGeneratorConnection)
        {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(fileGeneratorConnection.Provider);
            ((DataBaseProvider)provider).StringConnection = fileGeneratorConnection.ConnectionString;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;
                dao.CreateFileGeneratorTables();
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Creates the cold update report tables through the shared provider inside one committed
        /// transaction.
        /// </summary>
        public void CreateColdUpdateReportTables()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;
                dao.CreateColdUpdateReportTables();
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Returns the DAO's answer for whether registers exist for the given file generator
        /// instance id.
        /// </summary>
        public bool ExistsRequestInstanceRegisters(long coldFileGeneratorInstanceId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.ExistsRequestInstanceRegisters(coldFileGeneratorInstanceId);
            }
        }

        /// <summary>
        /// Passes the list of registered file generator instance ids to the DAO and returns the
        /// request instances it reports.
        /// </summary>
        public List<RequestInstance> FindLostRequestInstances(List<long> registeredFileGeneratorInstances)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.FindLostRequestInstances(registeredFileGeneratorInstances);
            }
        }

        /// <summary>
        /// Deletes all the given request instance ids through one DAO call committed in a single
        /// transaction.
        /// </summary>
        public void DeleteRequestInstances(List<long> reqInstancesIds)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.DeleteRequestInstances(reqInstancesIds);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Reassigns the listed request instances to newInstanceId in one committed transaction.
        /// </summary>
        public void ChangeInstanceIdOfRequestInstances(long newInstanceId, List<long> reqInstancesIdsToChange)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.ChangeInstanceIdOfRequestInstances(newInstanceId, reqInstancesIdsToChange);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Runs three deletions for the same status and finish date, in the order documents,
        /// instances, then requests. Each deletion uses its own connection and transaction, so a
        /// failure in a later step leaves the earlier deletions committed.
        /// </summary>
        public void DeleteDownloadRequests(RequestStatus status, DateTime finishDate)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.DeleteDownloadRequestsDocuments(status, finishDate);
                provider.CommitTransaction(trans);
            }
            // The second step starts only after the document deletion has committed.
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.DeleteDownloadRequestsInstances(status, finishDate);
                provider.CommitTransaction(trans);
            }
            // The requests themselves are deleted last, after their documents and instances.
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.DeleteDownloadRequests(status, finishDate);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Takes no arguments, so which requests count as finished is decided entirely inside the
        /// DAO call, committed in one transaction.
        /// </summary>
        public void FinishDownloadRequests()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.FinishDownloadRequests();
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Cancels one request by id inside a committed transaction.
        /// </summary>
        public void CancelDownloadRequest(long requestId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.CancelDownloadRequest(requestId);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Returns the DAO's list of requests not yet distributed, using a connection with no
        /// transaction.
        /// </summary>
        public List<ColdRequestVO> FindAllNotDistributedDownloadRequests()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindAllNotDistributedDownloadRequests();
            }
        }

        /// <summary>
        /// Returns the instance ids the DAO reports as in processing.
        /// </summary>
        public List<long> FindAllInstanceInProcessing()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindAllInstanceInProcessing();
            }
        }

        /// <summary>
        /// Returns the requests the DAO reports as still waiting for their email.
        /// </summary>
        public List<ColdRequestVO> FindAllNotSendedEmailRequests()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindAllNotSendedEmailRequests();
            }
        }

        /// <summary>
        /// Serializes the instance payload into RequestDataXML on the caller's object, inserts it
        /// in a transaction and returns the id from the DAO. The initial 0 is returned only if the
        /// DAO itself returns 0.
        /// </summary>
        public long InsertRequestInstance(RequestInstance reqInstance)
        {
            string xmlToSerialize = CoreUtil.Serialize(reqInstance.RequestData, null);
            xmlToSerialize = uUtil.RemoveNamespaceFromXml(xmlToSerialize);
            reqInstance.RequestDataXML = xmlToSerialize;

            IProvider provider = GetProvider();
            long id = 0;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                id = dao.InsertRequestInstance(reqInstance);
                provider.CommitTransaction(trans);
            }
            return id;
        }

        /// <summary>
        /// Sets or clears the distributed flag for one request in a committed transaction.
        /// </summary>
        public void SetRequestDistributed(long requestId, bool requestDistributed)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.SetRequestDistributed(requestId, requestDistributed);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Filters the request instances of one instance id by status.
        /// </summary>
        public List<RequestInstance> FindRequestInstancesByStatus(long instanceId, RequestInstanceStatus status)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;

                return dao.FindRequestInstancesByStatus(instanceId, status);
            }
        }

        /// <summary>
        /// Changes one request instance's status in a committed transaction.
        /// </summary>
        public void UpdateRequestInstanceStatus(long requestInstanceId, RequestInstanceStatus newStatus)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.UpdateRequestInstanceStatus(requestInstanceId, newStatus);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Returns the OIDs of documents the DAO reports as generated for a request instance.
        /// </summary>
        public List<long> FindGeneratedRequestDocumentOIDs(long requestInstanceId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindGeneratedRequestDocumentOIDs(requestInstanceId);
            }
        }

        /// <summary>
        /// Lists the document VOs attached to a single request instance.
        /// </summary>
        public List<ColdRequestDocumentVO> FindDocumentsByRequestInstanceId(long requestInstanceId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindDocumentsByRequestInstanceId(requestInstanceId);
            }
        }

        /// <summary>
        /// Lists the document VOs for a whole request, as opposed to one of its instances.
        /// </summary>
        public List<ColdRequestDocumentVO> FindDocumentsByRequestId(long requestId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindDocumentsByRequestId(requestId);
            }
        }

        /// <summary>
        /// Returns the ids of the instances that belong to a request.
        /// </summary>
        public List<long> FindRequestInstanceIdByRequestId(long requestId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn);
                dao.DBProvider = provider;
                return dao.FindRequestInstanceIdByRequestId(requestId);
            }
        }

        /// <summary>
        /// Passes the status and file name to one DAO call under a single transaction, committed
        /// only if that call returns.
        /// </summary>
        public void UpdateRequestInstanceStatusAndFileName(long requestInstanceId, RequestInstanceStatus newStatus, string newFileName)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.UpdateRequestInstanceStatusAndFileName(requestInstanceId, newStatus, newFileName);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Removes the documents of one request instance in a committed transaction; unlike
        /// DeleteDownloadRequests, it leaves the instance and the request rows untouched.
        /// </summary>
        public void DeleteRequestDocuments(long requestInstanceId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, conn, trans);
                dao.DBProvider = provider;

                dao.DeleteRequestDocuments(requestInstanceId);
                provider.CommitTransaction(trans);
            }
        }
    }
}

/*
 * Exposes one configured database table through a DAO, opening a fresh connection for every call.
 * Each method gets a provider from GetProvider, creates a connection in a using block, fetches the
 * DBInput DAO and hands off the work. Calls that mark rows processed, set the insert date, read by
 * job key or check the processed state wrap the DAO call in a transaction that is committed
 * afterwards. FindExpiredRegister narrows an id range over five rounds to find where stored
 * documents pass the retention window. It links each probed row to its log document through the
 * owning job and the document key. Several methods read ConnectionData.TableName, so
 * ConnectionData must be set before they are used.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Job;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Services.Business.InputConnection
{
    /// <summary>
    /// Holds both input and output connection settings; GetProvider uses the input settings
    /// whenever they are present, and the output settings only when ConnectionData is null.
    /// </summary>
    public class DataBaseInputServiceImpl
        : IDataBaseService, IBusinessService
    {
        /// <summary>
        /// Input connection settings; also supplies the table name for the methods that take no
        /// table argument.
        /// </summary>
        private DataBaseInputConnectionVO  _currentDBInputConnection;
        /// <summary>
        /// Output connection settings, read by GetProvider only when _currentDBInputConnection is
        /// null.
        /// </summary>
        private OutputConnection.DataBaseOutputConnectionVO _currentDBOutputConnection;

        public DataBaseInputConnectionVO ConnectionData
        {
            get { return _currentDBInputConnection; }
            set { _currentDBInputConnection = value; }
        }

        public OutputConnection.DataBaseOutputConnectionVO ConnectionOutputData
        {
            get { return _currentDBOutputConnection; }
            set { _currentDBOutputConnection = value; }
        }


        /// <summary>
        /// Builds a provider for the active connection settings, or falls back to the shared
        /// provider when none can be built for the configured provider type.
        /// </summary>
        private IProvider GetProvider()
        {
            IProvider provider = null;

            // If ConnectionData is null, ConnectionOutputData is dereferenced here, so at least
            // one of the two must be set or this line throws a NullReferenceException.
            var buildProvider = 
                ConnectionData != null ?
                (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(ConnectionData.DataBaseProvider) :
                (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(ConnectionOutputData.DataBaseProvider);

            // With no provider built, the shared DatabaseContext provider is used as it stands,
            // and the configured connection string is not applied to it.
            if (buildProvider == null)
            {
                provider = DatabaseContext.Instance.Provider;
            }
            else
            {
                // A freshly built provider gets the connection string from the same settings
                // object that chose its type, so type and string always match.
                if (ConnectionData != null)
                    buildProvider.StringConnection = ConnectionData.ConnectionString;
                else
                    buildProvider.StringConnection = ConnectionOutputData.ConnectionString;

                provider = (IProvider)buildProvider;
            }

            return provider;
        }

        /// <summary>
        /// Realiza o retorno dos registros do banco de dados
        /// </summary>
        /// <param name="tableName">tableName</param>
        /// <returns>Dataset</returns>
        public DataSet RetrieveRows(string tableName, List<string> jobKeys)
        {
            // Reads the rows for the given job keys with no explicit transaction; the DAO gets the
            // provider so it can build provider-specific commands.
            IProvider provider = GetProvider();

            DataSet dataSet = new DataSet();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                dao.DBProvider = provider;
                dataSet = dao.RetrieveRows(tableName, jobKeys);
            }

            return dataSet;
        }

        /// <summary>
        /// Counts rows older than retentionDays in ConnectionData's table; the table name comes
        /// from ConnectionData, not from an argument.
        /// </summary>
        public long GetTotalToExclude(long retentionDays)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                return dao.GetTotalToExclude(ConnectionData.TableName, retentionDays);
            }
        }

        /// <summary>
        /// Reads one job's rows inside a transaction. If the DAO throws, the commit is skipped and
        /// the exception leaves the using block, which disposes the connection.
        /// </summary>
        public DataSet RetrieveRows(string tableName, string jobKey)
        {
            IProvider provider = GetProvider();

            DataSet dataSet = new DataSet();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection, transaction);
                dao.DBProvider = provider;
                dataSet = dao.RetrieveRows(tableName, jobKey);

                provider.CommitTransaction(transaction);
            }

            return dataSet;
        }

        /// <summary>
        /// Realiza o teste de consistencia dos dados para a assistente
        /// </summary>
        /// <returns>Resposta</returns>
        public bool TestConnection(string tableName)
        {
            // Returns true only when the DAO's test call returns normally; any exception is
            // written to the event viewer under "Connector Settings" and becomes false.
            try
            {
                IProvider provider = GetProvider();

                using (IDbConnection connection = provider.CreateConnection())
                {
                    IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                    dao.TestConnection(tableName);
                }
                return true;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "Connector Settings");
                return false;
            }
        }

        /// <summary>
        /// Marks a single row as processed, committing only after the DAO call succeeds.
        /// </summary>
        public void SetProcessed(int id, string tableName)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection, transaction);
                dao.DBProvider = provider;
                dao.SetProcessed(id, tableName);

                provider.CommitTransaction(transaction);
            }
        }


        /// <summary>
        /// Marks all listed ids processed within one transaction, so a failure anywhere skips the
        /// single commit for the whole batch.
        /// </summary>
        public void SetProcessed(List<long> idList, string tableName)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);

                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection, transaction);
                dao.DBProvider = provider;
                dao.SetProcessed(idList, tableName);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Inserts one document row with no transaction; the encoding is passed to the DAO along
        /// with the document text.
        /// </summary>
        public void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, Encoding encoding)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                dao.InsertDataRow(tableName, document, status, job, user, kind, encoding);
            }
        }

        /// <summary>
        /// Runs the given query text through the DAO and returns whatever DataSet it produces.
        /// </summary>
        public DataSet GetDocument(string query)
        {
            IProvider provider = GetProvider();

            DataSet dataSet = new DataSet();

            using (IDbConnection connection = provider.CreateConnection())
            {
                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                dataSet = dao.GetDocument(query);
            }

            return dataSet;
        }

        /// <summary>
        /// Returns false both when the column is missing and when any error occurs, so callers
        /// cannot tell the two cases apart.
        /// </summary>
        public bool HasInsertDateColumn(string tableName)
        {
            try
            {
                IProvider provider = GetProvider();

                DataSet dataSet = new DataSet();

                using (IDbConnection connection = provider.CreateConnection())
                {
                    provider.OpenConnection(connection);

                    IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                    dao.DBProvider = provider;

                    return dao.HasInsertDateColumn(tableName);
                }
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "Connector Settings");
                return false;
            }
        }

        /// <summary>
        /// Returns the DAO's result, or false after logging if the command throws.
        /// </summary>
        public bool ExecuteDDLCommand(string command)
        {
            try
            {
                IProvider provider = GetProvider();

                using (IDbConnection connection = provider.CreateConnection())
                {
                    IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                    return dao.ExecuteDDLCommand(command);
                }
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "Connector Settings");
                return false;
            }
        }

        /// <summary>
        /// Searches for an id boundary between documents older and newer than the retention window.
        /// The boundary is kept in startId/endId, starting as 0/0, and the DAO computes the
        /// midpoint of the range.
        /// </summary>
        public long FindExpiredRegister(long retentionDays)
        {
            // Caps the search at five midpoint probes, so the result is an approximation rather
            // than an exact boundary.
            const long maxTries = 5;
            IProvider provider = GetProvider();
            var currentTry = 1;
            long startId = 0;
            long endId = 0;
            long middleOfArray = 0;

            while (currentTry <= maxTries)
            {
                middleOfArray = GetMiddleValue(startId, endId);

                // A midpoint of 0, which GetMiddleValue also returns on any error, ends the search
                // with the current lower bound.
                if (middleOfArray == 0) return startId;

                LogDocumentVO document = null;
                long tries = 0;

                // Ids can be missing or have no linked log document, so up to 100 consecutive ids
                // are probed. middleOfArray ends one past the id that matched; for example, a
                // match at 500 leaves it at 501.
                while (document == null && tries < 100)
                {
                    document = GetDocumentFromDb(middleOfArray);
                    middleOfArray++;
                    tries++;
                }

                // If the document is newer than now minus retentionDays, the upper bound moves
                // down. If no document was found, the null comparison is false and the lower bound
                // moves up instead.
                if (document?.DocumentDate >  DateTime.Now.AddDays(-retentionDays))
                {
                    currentTry++;
                    endId = middleOfArray;
                    
                    continue;
                }
                currentTry++;
                startId = middleOfArray;
            }

            return startId;
        }

        /// <summary>
        /// Maps one stored row to its log document, returning null when the row, its job or a
        /// matching log entry is absent.
        /// </summary>
        private LogDocumentVO GetDocumentFromDb(long middleValue)
        {
            DataSet dataSet = GetById(middleValue);
            DataBaseInputConnectionKind kind;
            List<long> logDocIds = new List<long>();
            string documentKey = string.Empty;

            // An empty result, with no table or no row for the id, counts as not found so the
            // caller can try the next id.
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
                return null;

            // Only the first row is used; KIND is converted through its string form to a short and
            // then cast to the connection kind.
            string jobKey = dataSet.Tables[0].Rows[0]["JOB"].ToString();
            kind = (DataBaseInputConnectionKind)Convert.ToInt16(dataSet.Tables[0].Rows[0]["KIND"].ToString());

            var inputJob = GetInputJob(jobKey);
            
            if (inputJob != null)
            {
                // DOCUMENTDATA must hold a byte array. A job with a non-default encode type
                // decodes with that encoding, and any other job uses the utility's default
                // conversion.
                string conteudo = inputJob.EncodeType != JalvaTec.eForms.VO.Job.JobEncodeType.Default ?
                    FileManagement.getEncode(inputJob.EncodeType).GetString((byte[])dataSet.Tables[0].Rows[0]["DOCUMENTDATA"]) :
                    uUtil.ConvertByteArrayString((byte[])dataSet.Tables[0].Rows[0]["DOCUMENTDATA"]);

                if (kind == DataBaseInputConnectionKind.Texto)
                {
                    // Text content is parsed as CTe or NFe text for those job types, and as MDFe
                    // text for any other job type.
                    TxtFileType type = inputJob is TorrelioCteJobVO ? TxtFileType.CTeEnvTxt :
                        inputJob is TorrelioNfeJobVO ? TxtFileType.NFeEnvTxt : TxtFileType.MDFeEnvTxt;

                    List<string> txtDocumentKeys = HelperXml.GetKeysFromTxt(conteudo, type);

                    documentKey = txtDocumentKeys.Any() ? txtDocumentKeys[0] : string.Empty;
                }
                else
                {
                    // XML content is parsed as NFe for NFe jobs and as CTe for all other jobs.
                    var docType = inputJob is TorrelioNfeJobVO ? DocumentType.NFe : DocumentType.CTe;
                    List<string> xmlDocumentKeys = HelperXml.GetKeysFromXml(conteudo, docType);

                    documentKey = xmlDocumentKeys.Any() ? xmlDocumentKeys[0] : string.Empty;
                }

                // The key has its prefix removed and is left-padded with '0' to 44 characters, so
                // a 40-character key gets four leading zeros and an empty key becomes 44 zeros.
                // Longer keys are not truncated.
                logDocIds = _logDocumentService.FindAllLogDocIdByDocumentKey(documentKey.RemoveDocumentKeyPrefix().PadLeft(44, '0'));
            }
            
            // When several log documents share the key, only the first id returned is loaded.
            return logDocIds.Count != 0 ?  _logDocumentService.FindLogDocumentById(logDocIds[0]) : null;
        }

        /// <summary>
        /// Looks up the job in the database reached through GetProvider, returning the first match
        /// or null.
        /// </summary>
        private TorrelioJobVO GetInputJob(string jobKey)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                List<TorrelioJobVO> jobVoList = dao.FindTorrelioJobByJobKey(jobKey);

                return jobVoList.Any() ? jobVoList[0] : null;
            }
        }

        /// <summary>
        /// Any exception is swallowed and reported as 0, which FindExpiredRegister treats as the
        /// end of its search.
        /// </summary>
        private long GetMiddleValue(long startId, long endId)
        {
            try
            {
                IProvider provider = GetProvider();

                using (IDbConnection connection = provider.CreateConnection())
                {
                    IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                    return dao.GetMiddleValue(ConnectionData.TableName, startId, endId);
                }
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// Reads a single row by id from ConnectionData's table.
        /// </summary>
        public DataSet GetById(long id)
        {
            IProvider provider = GetProvider();

            DataSet dataSet = new DataSet();

            using (IDbConnection connection = provider.CreateConnection())
            {
                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                dataSet = dao.GetById(ConnectionData.TableName, id);
            }

            return dataSet;
        }

        /// <summary>
        /// Metodo que remove registros que são anteriores à quantidade de dias definida na rotina
        /// </summary>
        /// <param name="retentionDays">Dias para retenção dos registros</param>
        public long Delete(long retentionDays, long maxRegs)
        {
            // Passes the retention days and maxRegs limit to the DAO and returns its count, with
            // no explicit transaction.
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection);
                dao.DBProvider = provider;
                return dao.Delete(ConnectionData.TableName, retentionDays, maxRegs);
            }
        }

        /// <summary>
        /// Stamps the insert date on one row of ConnectionData's table inside a transaction.
        /// </summary>
        public void SetInsertDate(long id, DateTime dateTime)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                IDbTransaction transaction = provider.BeginTransaction(connection);

                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection, transaction);
                dao.DBProvider = provider;
                dao.SetInsertDate(ConnectionData.TableName, id, dateTime);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// The DAO result is stored before the commit, so it is returned only if the commit itself
        /// succeeds.
        /// </summary>
        public bool HasUpdatedToProcessed(List<long> idList, string tableName)
        {
            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);

                IDBInputDAO dao = (IDBInputDAO)provider.GetDAO(DAOConst.DBInputDAO, connection, transaction);
                dao.DBProvider = provider;
                bool updated = dao.HasUpdatedToProcessed(idList, tableName);

                provider.CommitTransaction(transaction);

                return updated;
            }
        }

        /// <summary>
        /// Runs as a field initializer when the instance is constructed, so the factory must
        /// already be able to supply the LogDocument service at that point.
        /// </summary>
        private ILogDocumentService _logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
    }
}

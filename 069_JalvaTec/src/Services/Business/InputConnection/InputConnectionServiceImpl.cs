/*
 * Business service for input connections, which the code models either as a folder path (the file
 * and spool kinds) or as a database table with a connection string and provider. Every database
 * call takes the provider from DatabaseContext, creates its own connection inside a using block
 * and gets the connection DAO from it. Writes open the connection, begin a transaction on it and
 * commit after the DAO call. Reads mostly return the DAO's DataSet or VO unchanged;
 * GetInputConnection is the exception and builds the subtype from the row's KIND.
 * CheckInputConnection and CheckForDelete report rule breaks by throwing BusinessException. The
 * Create*OnInputConnection methods put generated XML into a job's input connection, either as a
 * file in its folder or as a row written through DataBaseInputServiceImpl.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Util;
using JalvaTec.Core.Service;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System.Text.RegularExpressions;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Nullify;
using System.IO;
using JalvaTec.eForms.VO.Job;
namespace JalvaTec.Services.Business.InputConnection
{
    using JalvaTec.eForms.Services.Cache.OutDocuments;
    using JalvaTec.eForms.Services.Cache.EntryDocuments;
    public class InputConnectionServiceImpl : IInputConnectionService, IBusinessService
    {
        /// <summary>
        /// Loads one connection and returns the concrete subtype chosen by its KIND column. The
        /// result starts as a plain InputConnectionVO, so a KIND other than 0, 1 or 2 still comes
        /// back with the common fields filled in.
        /// </summary>
        public InputConnectionVO GetInputConnection(int id)
        {
            InputConnectionVO retorno = new InputConnectionVO();
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                // Only the first row of the first table is read. If the query returns no rows, the
                // Rows[0] indexer throws before any mapping happens.
                DataRow row = connectionDAO.GetInputConnection(id).Tables[0].Rows[0];
                // KIND "0" maps to a file connection and "1" to a spool connection, both of which
                // keep only the folder path. KIND "2" maps to a database connection; there the
                // provider column is converted to a short and cast to the DBProviders enum.
                switch (row["KIND"].ToString())
                {
                    case "0":
                        retorno = new FileInputConnectionVO()
                        {
                            inputFilePath = Convert.ToString(row["inputFilePath"])
                        };
                        break;
                    case "1":
                        retorno = new SpoolInputConnectionVO()
                        {
                            inputFilePath = Convert.ToString(row["inputFilePath"])
                        };
                        break;
                    case "2":
                        retorno = new DataBaseInputConnectionVO()
                        {
                            ConnectionString = row["DBCONNECTIONSTRING"].ToString(),
                            TableName = row["DBTABLENAME"].ToString(),
                            DataBaseProvider = (DBProviders)Convert.ToInt16(row["DBPROVIDERKIND"].ToString())
                        };
                        break;
                }
                // These common fields are set after the switch so they land on whichever object
                // was created.
                retorno.id = Convert.ToInt32(row["id"]);
                retorno.name = Convert.ToString(row["name"]);
                retorno.kind = int.Parse(row["kind"].ToString());
                retorno.numberOfLines = int.Parse(row["NUMBEROFLINES"].ToString());
            }
            return retorno;
        }
        public DataSet FindAll()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                // Reuses the single-connection DAO query, passing InitField.iNumberOpt in place of
                // a real id, and returns the whole DataSet without mapping it.
                return connectionDAO.GetInputConnection(JalvaTec.eForms.VO.Util.InitField.iNumberOpt);
            }
        }
        public NullifyDataVO FindDocumentsInfoForNullify(long[] documentIds)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindDocumentsInfoForNullify(documentIds);
            }
        }
        /// <summary>
        /// Inserts one connection inside its own transaction. If the DAO call throws, the commit
        /// below is skipped.
        /// </summary>
        public void InsertInputConnection(InputConnectionVO input)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IConnectionDAO outDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, transaction);
                outDAO.InsertInputConnection(input);
                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Returns the id of the connection that has input's folder path, inserting input first
        /// when no such connection exists. The lookup and the insert share one transaction.
        /// </summary>
        public int InsertOrGetInpuntConnection(InputConnectionVO input)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IConnectionDAO outDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, transaction);
                int inputConnectionId = outDAO.FindInputConnectiobByPath(input.inputFilePath);
                // A result of -1 from the path lookup means no match, so input is inserted. The id
                // returned below is whatever input.id holds after the DAO insert.
                if (inputConnectionId == -1)
                {
                    outDAO.InsertInputConnection(input);
                }
                else
                {
                    // Example: if the path already belongs to connection 7, input.id becomes 7,
                    // nothing is inserted and 7 is returned.
                    input.id = inputConnectionId;
                }
                provider.CommitTransaction(transaction);
                return input.id;
            }
        }

        /// <summary>
        /// The database row is committed first, and only then are the out-document and
        /// entry-document caches refreshed with the same object. If the update throws, the caches
        /// are never touched.
        /// </summary>
        public void UpdateInputConnection(InputConnectionVO input)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IConnectionDAO inDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, transaction);
                inDAO.UpdateInputConnection(input);
                provider.CommitTransaction(transaction);
            }

            OutCacheUpdater.UpdateInputConnection(input);
            EntryCacheUpdater.UpdateInputConnection(input);
        }

        public void RemoveInputConnections(int[] ids)
        {
            // A null or empty array returns at once, without opening a connection.
            if (ids == null || ids.Length == 0)
                return;

            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                // The link check runs before the transaction begins. A single connection tied to a
                // job throws here, and none of the ids are removed.
                CheckForDelete(ids, conn);                

                IDbTransaction transaction = provider.BeginTransaction(conn);
                IConnectionDAO inDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, transaction);
                inDAO.RemoveInputConnections(ids);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Throws BusinessException, naming the job, when any of the given connections is used by a
        /// job that FindSimpleJobById can still resolve. Job ids that resolve to null do not block
        /// the deletion, and the check stops at the first blocking job.
        /// </summary>
        public void CheckForDelete(int[] ids, IDbConnection conn)
        {
            ITorrelioJobService service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            foreach (int id in ids)
            {
                List<int> idJobs = service.FindTorrelioJobByInputConnectionId(id);
                foreach (int idJob in idJobs)
                {
                    JalvaTec.eForms.Services.Business.Tool.SimpleJobVO job = service.FindSimpleJobById(idJob);
                    if (job != null)
                        throw new BusinessException(string.Format("A conexão de entrada está vinculada ao TORRELIOJob: {0}. Para excluir é necessário desvincular a conexão de entrada primeiro.", job.JobName));
                }
                
            }
        }

        /// <summary>
        /// Validates a connection before saving and throws BusinessException at the first broken
        /// rule. The name rules apply to every kind; a plain InputConnectionVO that is neither
        /// subtype is checked only on its name.
        /// </summary>
        public void CheckInputConnection(InputConnectionVO input)
        {
            if (string.IsNullOrEmpty(input.name))
                throw new BusinessException("Nome da conexão de entrada não pode estar em branco");

            // The length is tested after the null or empty check, so input.name is known to be
            // non-null here.
            if (input.name.Length > 50)
                throw new BusinessException("Nome da conexão de entrada não pode ser maior do que 50 caracteres");

            // The name may contain only word characters, whitespace, underscores and hyphens. For
            // example, "Pedidos-01 Sul" passes, while "pedidos.xml" fails on the dot.
            if (!InputConnectionNameExpression.IsMatch(input.name))
                throw new BusinessException("Existe caractere(s) inválido(s) no nome da conexão de entrada");

            // File and spool connections both need a non-empty folder path of at most 255
            // characters.
            if (input is SpoolInputConnectionVO || input is FileInputConnectionVO)
            {
                if (string.IsNullOrEmpty(input.inputFilePath))
                    throw new BusinessException("Caminho de entrada da conexão não pode estar em branco");

                if (input.inputFilePath.Length > 255)
                    throw new BusinessException("Nome da conexão de entrada não pode ser maior do que 255 caracteres");
            }
            if (input is DataBaseInputConnectionVO)
            {
                // A provider value of -1 is rejected as "not selected". The connection string and
                // table name must then be non-empty, and the table name must also pass
                // uUtil.ValidateDatabaseTableName.
                if ((int)((DataBaseInputConnectionVO)input).DataBaseProvider == -1)
                    throw new BusinessException("O Sistema Gerenciador de Banco de Dados (SGBD) da conexão deve estar selecionado");

                if (string.IsNullOrEmpty(((DataBaseInputConnectionVO)input).ConnectionString))
                    throw new BusinessException("A conexão com o banco não pode estar em branco");

                if (string.IsNullOrEmpty(((DataBaseInputConnectionVO)input).TableName))
                    throw new BusinessException("O nome da tabela não pode estar em branco");

                if (!uUtil.ValidateDatabaseTableName(((DataBaseInputConnectionVO)input).TableName))
                    throw new BusinessException("O nome da tabela está inválido. Não pode iniciar com número nem conter caracteres especiais e espaços");
            }
        }
        /// <summary>
        /// This method and the finders below each forward to the matching DAO query on a fresh
        /// connection and return its result as is.
        /// </summary>
        public DataSet FindAllSpoolInputConnection()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllSpoolInputConnection();
            }
        }

        public DataSet FindAllNotUsedsSpoolInputConnection(int currentConnectionId) 
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllNotUsedsSpoolInputConnection(currentConnectionId);
            }
        }

        public DataSet FindAllFileInputConnection()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllFileInputConnection();
            }
        }

        public DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, bool isEvent = false, bool isEntry = false)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllNotUsedsFileInputConnection(excludeNFeJob, currentConnectionId, isEvent, isEntry);
            }
        }

        /// <summary>
        /// Same as the overload above, except that the entry job is also passed to the DAO query.
        /// </summary>
        public DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, bool isEvent = false, bool isEntry = false)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllNotUsedsFileInputConnection(excludeNFeJob, currentConnectionId,job, isEvent, isEntry);
            }
        }
        
        public DataSet FindAllDataBaseInputConnection()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllDataBaseInputConnection();
            }
        }

        public InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindDataBaseInputConnectionByJobKey(jobKey);
            }
        }

        public DataSet FindAllNotUsedsDataBaseInputConnection(int currentConnectionId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindAllNotUsedsDataBaseInputConnection(currentConnectionId);
            }
        }

        /// <summary>
        /// Writes an event document for a job, choosing the target by the type of the job's input
        /// connection.
        /// </summary>
        public void CreateEventOnInputConnection(TORRELIOEletronicJobVO job, string fileContent, string documentKey, int typeEvent)
        {
            // The text encoding follows the job's EncodeType: UTF8 and Unicode map to their
            // encodings, and any other value falls back to Encoding.Default. The same choice is
            // repeated in each Create method below.
            Encoding encoding = Encoding.Default;
            if (job.EncodeType == JobEncodeType.UTF8)
                encoding = Encoding.UTF8;
            else if (job.EncodeType == JobEncodeType.Unicode)
                encoding = Encoding.Unicode;

            if (job.InputConnection is FileInputConnectionVO)
            {

                // The file name joins the folder, document key and event type with a backslash.
                // For example, folder C:\in, key ABC and type 2 give C:\in\ABC-2-ped-evt.xml.
                File.WriteAllText(string.Format("{0}\\{1}-{2}-ped-evt.xml", job.InputConnection.inputFilePath, documentKey, typeEvent), fileContent, encoding);
            }
            else
            {
                // The key for the database row is the events job key of an Nfe, Cte or MDFe job.
                // Any other job type leaves it as the empty string.
                string jobKey = string.Empty;
                if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)
                    jobKey = ((TorrelioNfeJobVO)job).EventsJobKey;
                else if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                    jobKey = ((TorrelioCteJobVO)job).EventsJobKey;
                else if (job is TorrelioMDFeJobVO)
                    jobKey = ((TorrelioMDFeJobVO)job).EventsJobKey;
                DataBaseInputConnectionVO dataBaseInputConnection = job.InputConnection as DataBaseInputConnectionVO;
                DataBaseInputServiceImpl impl = new DataBaseInputServiceImpl();
                impl.ConnectionData = dataBaseInputConnection;
                // The content is inserted as one row in the connection's table, tagged with the
                // job key and the user name "Connector Service".
                impl.InsertDataRow(dataBaseInputConnection.TableName, fileContent, 0, jobKey, "Connector Service", 1, encoding);
            }
        }

        /// <summary>
        /// Entry-job version of the event writer. It targets InputConnectionToERPFiles, always uses
        /// the job's own JobKey, and records the given user instead of "Connector Service".
        /// </summary>
        public void CreateEventOnInputConnection(JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, string fileContent, string documentKey, int typeEvent, string user)
        {
            Encoding encoding = Encoding.Default;
            if (job.EncodeType == JobEncodeType.UTF8)
                encoding = Encoding.UTF8;
            else if (job.EncodeType == JobEncodeType.Unicode)
                encoding = Encoding.Unicode;

            if (job.InputConnectionToERPFiles is FileInputConnectionVO)
            {

                File.WriteAllText(string.Format("{0}\\{1}-{2}-ped-evt.xml", job.InputConnectionToERPFiles.inputFilePath, documentKey, typeEvent), fileContent, encoding);
            }
            else
            {
                string jobKey = job.JobKey;
                DataBaseInputConnectionVO dataBaseInputConnection = job.InputConnectionToERPFiles as DataBaseInputConnectionVO;
                DataBaseInputServiceImpl impl = new DataBaseInputServiceImpl();
                impl.ConnectionData = dataBaseInputConnection;
                impl.InsertDataRow(dataBaseInputConnection.TableName, fileContent, 0, jobKey, user, 1, encoding);
            }
        }

        /// <summary>
        /// Writes a "-ped-inu.xml" document, which carries no event type in its name. For the
        /// database target it uses JobKey rather than EventsJobKey and checks only Nfe and Cte
        /// jobs, so other job types insert with an empty key.
        /// </summary>
        public void CreatePedInuOnInputConnection(TORRELIOEletronicJobVO job, string fileContent, string documentKey)
        {
            Encoding encoding = Encoding.Default;
            if (job.EncodeType == JobEncodeType.UTF8)
                encoding = Encoding.UTF8;
            else if (job.EncodeType == JobEncodeType.Unicode)
                encoding = Encoding.Unicode;

            if (job.InputConnection is FileInputConnectionVO)
            {

                File.WriteAllText(string.Format("{0}\\{1}-ped-inu.xml", job.InputConnection.inputFilePath, documentKey), fileContent, encoding);
            }
            else
            {
                string jobKey = string.Empty;
                if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)
                    jobKey = ((TorrelioNfeJobVO)job).JobKey;
                else if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                    jobKey = ((TorrelioCteJobVO)job).JobKey;
                DataBaseInputConnectionVO dataBaseInputConnection = job.InputConnection as DataBaseInputConnectionVO;
                DataBaseInputServiceImpl impl = new DataBaseInputServiceImpl();
                impl.ConnectionData = dataBaseInputConnection;
                impl.InsertDataRow(dataBaseInputConnection.TableName, fileContent, 0, jobKey, "Connector Service", 1, encoding);
            }
        }
        public InputConnectionVO FindFileInputConnectionByPath(string path)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connectionDAO.FindFileInputConnectionByPath(path);
            }
        }

        /// <summary>
        /// Same flow as CreatePedInuOnInputConnection, except that the file name ends in
        /// "-ped-can-inu.xml".
        /// </summary>
        public void CreatePedCanInuOnInputConnection(TORRELIOEletronicJobVO job, string fileContent, string documentKey)
        {
            Encoding encoding = Encoding.Default;
            if (job.EncodeType == JobEncodeType.UTF8)
                encoding = Encoding.UTF8;
            else if (job.EncodeType == JobEncodeType.Unicode)
                encoding = Encoding.Unicode;

            if (job.InputConnection is FileInputConnectionVO)
            {
                File.WriteAllText(string.Format("{0}\\{1}-ped-can-inu.xml", job.InputConnection.inputFilePath, documentKey), fileContent, encoding);
            }
            else
            {
                string jobKey = string.Empty;
                if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)
                    jobKey = ((TorrelioNfeJobVO)job).JobKey;
                else if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                    jobKey = ((TorrelioCteJobVO)job).JobKey;
                DataBaseInputConnectionVO dataBaseInputConnection = job.InputConnection as DataBaseInputConnectionVO;
                DataBaseInputServiceImpl impl = new DataBaseInputServiceImpl();
                impl.ConnectionData = dataBaseInputConnection;
                impl.InsertDataRow(dataBaseInputConnection.TableName, fileContent, 0, jobKey, "Connector Service", 1, encoding);
            }
        }

        /// <summary>
        /// Writes a "-ped-dfe.xml" document for an entry job, always using the job's own JobKey for
        /// the database row.
        /// </summary>
        public void CreatePedDfeOnInputConnection(JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, string fileContent, string documentKey)
        {
            Encoding encoding = Encoding.Default;
            if (job.EncodeType == JobEncodeType.UTF8)
                encoding = Encoding.UTF8;
            else if (job.EncodeType == JobEncodeType.Unicode)
                encoding = Encoding.Unicode;

            // Unlike the other writers, this one picks the file branch whenever the connection has
            // a non-empty folder path, whatever its type. Only a connection with an empty path
            // goes to the database insert.
            if (!string.IsNullOrEmpty(job.InputConnectionToERPFiles.inputFilePath))
            {
                File.WriteAllText(string.Format("{0}\\{1}-ped-dfe.xml", job.InputConnectionToERPFiles.inputFilePath, documentKey), fileContent, encoding);
            }
            else
            {
                DataBaseInputConnectionVO dataBaseInputConnection = job.InputConnectionToERPFiles as DataBaseInputConnectionVO;
                DataBaseInputServiceImpl impl = new DataBaseInputServiceImpl();
                impl.ConnectionData = dataBaseInputConnection;
                impl.InsertDataRow(dataBaseInputConnection.TableName, fileContent, 0, job.JobKey, "Connector Service", 1, encoding);
            }
        }

        /// <summary>
        /// A single compiled pattern shared by all instances, used by CheckInputConnection. It
        /// requires at least one character, and every character must be a word character,
        /// whitespace, underscore or hyphen.
        /// </summary>
        static readonly Regex InputConnectionNameExpression = new Regex(@"^[\w\s_\-]+$");
    }
}

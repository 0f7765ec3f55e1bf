/*
 * Business layer for output connections (NF-e, NFS-e, CT-e, MDF-e, Forms, COLD, DPS, FPS, way,
 * file and database outputs). Each operation opens its own database connection and delegates to
 * the connection DAO that the provider returns for DAOConst.ConnectionDAO. Reads hand the
 * connection to the DAO and return its result. Writes open the connection, begin a transaction,
 * make one DAO call and commit, and most single-connection updates then refresh the output or
 * entry caches. The Check methods validate a VO before it is saved, throwing a BusinessException
 * for the first problem, using shared URL, header-version and offline-message helpers. Only
 * methods that call GetProvider honour ConnectionData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text.RegularExpressions;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;


namespace JalvaTec.Services.Business.OutputConnection
{
    /// <summary>
    /// The only state is ConnectionData. Every public method creates and disposes its own
    /// connection, so two calls never share a transaction, and a failure in one call leaves the
    /// commits of earlier calls in place.
    /// </summary>
    public class OuputConnectionServiceImpl : IOutputConnectionService, IBusinessService
    {
        /// <summary>
        /// Configurações da conexão com o banco de dados que o provider deverá usar. 
        /// Caso não seja preenchido, o Provider padrão será usado.
        /// </summary>
        public ConfigDatabaseConnectionVO ConnectionData { get; set; }

        /// <summary>
        /// Retorna o provider configurado em ConnectionData ou o provider padrão
        /// </summary>
        /// <returns>Provider do banco de dados</returns>
        private IProvider GetProvider()
        {
            // Stays null when ConnectionData is unset, or when GetNewProvider returns nothing for
            // its Provider; either way the default provider below is used. A provider that is not
            // a DataBaseProvider makes this cast throw InvalidCastException.
            DataBaseProvider customProvider = null;
            if (ConnectionData != null)
                customProvider = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(ConnectionData.Provider);

            // Falls back to the shared default provider and leaves its connection string
            // untouched.
            if (customProvider == null)
                return DatabaseContext.Instance.Provider;

            // Reached only when ConnectionData is non-null, because customProvider is assigned
            // only in that branch. The fresh provider gets the custom connection string before any
            // connection is created from it.
            customProvider.StringConnection = ConnectionData.ConnectionString;
            return (IProvider)customProvider;
        }

        #region Connections

        #region NFS-e
        /// <summary>
        /// Retorna todas as conexões NFe configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllNfeConnections()
        {
            // Goes through GetProvider, so when ConnectionData is set this list comes from that
            // database instead of the default one.
            IProvider provider = GetProvider();

            // The connection goes to the DAO without being opened here and is disposed when the
            // using block ends. A DataSet is a disconnected container, so the returned one stays
            // readable after disposal.
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindAllNfeConnections();

            }
        }
        #endregion

        #region NF-e
        /// <summary>
        /// Retorna todas as conexões NFe configuradas no sistema
        /// </summary>
        /// <returns></returns>
        public List<NfeConnectionVO> GetAllNfeConnection()
        {
            // Also routed through GetProvider, so the typed NF-e list follows ConnectionData just
            // like the DataSet list above.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.GetAllNfeConnection();
            }
        }

        /// <summary>
        /// Retorna todas as conexões NFe por UF
        /// configuradas no sistema
        /// </summary>
        /// <param name="UF"></param>
        /// <returns></returns>
        public List<NfeConnectionVO> FindAllNfeConnectionsByUF(string UF, string tpAmb)
        {
            // UF and tpAmb are passed to the DAO as raw strings, unconverted, so their format must
            // suit the DAO's query.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindAllNfeConnectionsByUF(UF, tpAmb);
            }
        }

        /// <summary>
        /// Insere uma nova conexao Nfe no sistema
        /// </summary>
        /// <param name="nfeConnection">Conexao Nfe</param>
        /// 
        public void InsertNfeConnection(NfeConnectionVO nfeConnection)
        {
            // Insert uses GetProvider, so with ConnectionData set the new row goes to the custom
            // database. UpdateNfeConnection and RemoveNfeConnections work on the default provider.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                // The connection is opened before BeginTransaction because a transaction can only
                // start on an open connection. Every write method below repeats this open, begin,
                // DAO call, commit order.
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                mySqlDAO.AddNfeConnection(nfeConnection);
                // Runs only if AddNfeConnection returns normally. When the DAO throws, the commit
                // is skipped and the using block disposes the connection with the transaction
                // uncommitted.
                provider.CommitTransaction(trans);
            }

        }

        /// <summary>
        /// Retorna uma conexao Nfe normal do sistema pelo id
        /// </summary>
        /// <param name="id">id da conexao</param>
        /// <returns>NfeConnectionVO o VO da NfeConnecao</returns>
        public NfeConnectionVO FindNfeByCode(int id)
        {
            // Lookup by id that follows ConnectionData. What comes back for an unknown id is
            // decided by the DAO.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindNfeByCode(id);
            }
        }

        /// <summary>
        /// Insere uma nova conexao no sistema a partir da tkeys
        /// </summary>
        /// <param name="connectionID">Conexao Destino</param>
        /// <param name="status">Codigo de Erro</param>
        public void InsertConnectionStatus(long connectionID, string certName, int status, string connectionName)
        {
            // Stores a status code for a connection id, together with the certificate name and
            // connection name, in its own committed transaction. It uses GetProvider like the
            // other ConnectionData-aware writes.
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                mySqlDAO.InsertConnectionStatus(connectionID, certName, status, connectionName);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Recupera a conexao NFE a partir do ID jobs log
        /// </summary>
        /// <param name="logDocId">Identificador do job</param>
        /// <returns>Id da conexao</returns>
        public int FindNfeConnectionByLogDocId(long logDocId)
        {
            // Returns the int the DAO finds for the given log-document id; the value for a missing
            // id is up to the DAO.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindNfeConnectionByLogDocId(logDocId);
            }
        }

        /// <summary>
        /// Retorna uma Conexao de Saída: parametros informados via API
        /// </summary>
        /// <param name="cabVersion">Versão da Conexao</param>
        /// <param name="ufCode">Código do Estado</param>
        /// <param name="ambType">Código do Ambiente</param>
        /// <returns>Retorna a conexao de output</returns>
        public NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, bool isCancel, params int[] contingencyConnectionsIds)
        {
            // The params array of contingency connection ids is forwarded unchanged. A call that
            // passes none sends an empty array, not null.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindNfeByCabUFAmbient(cabVersion, ufCode, ambType, isCancel, contingencyConnectionsIds);
            }
        }

        /// <summary>
        /// Retorna uma Conexao de Saída de SVRS
        /// </summary>
        /// <param name="ambType">tpAmb do XML</param>
        /// <returns></returns>
        public NfeConnectionVO FindNfeSVRSByAmbient(int ambType)
        {
            // Uses only the ambient code; no state or version is part of this lookup.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindNfeSVRSByAmbient(ambType);
            }
        }

        /// <summary>
        /// Atualiza uma Conexao conexao NF-e do sistema
        /// </summary>
        /// <param name="nfeConnection">Conexao</param>
        public void UpdateNfeConnection(NfeConnectionVO nfeConnection)
        {
            // Takes the default provider directly instead of GetProvider, so ConnectionData has no
            // effect on NF-e updates.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                mySqlDAO.SetNfeConnection(nfeConnection);
                provider.CommitTransaction(trans);
            }

            // The caches are refreshed only after the commit returns, so a failed save leaves both
            // untouched. NF-e connections are held in both the outgoing and the entry-document
            // caches, and both are updated.
            OutCacheUpdater.UpdateSefazOutputConnection(nfeConnection);
            EntryCacheUpdater.UpdateSefazNfeOutputConnection(nfeConnection);
        }

        /// <summary>
        /// Remove uma conexao NF-e do sistema
        /// </summary>
        /// <param name="id">Id da conexao nfe</param>
        public void RemoveNfeConnections(int id)
        {
            // Removal also uses the default provider and refreshes no cache.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                mySqlDAO.RemoveNfeConnection(id);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Verifica os campos obrigatorios da conexao destino NF-e
        /// </summary>
        /// <param name="nfeConnection">Conexao nfe VO</param>
        public void CheckNfeConnection(NfeConnectionVO nfeConnection, bool isNacionalAmbient, bool isSVRS)
        {
            // Checks run in a fixed order and the first failure throws, so one message comes back
            // per attempt. The common fields (name, ambient, state, offline timing, cStat count)
            // come before the branch on isNacionalAmbient and isSVRS that decides which service
            // URLs are mandatory.
            if (string.IsNullOrEmpty(nfeConnection.name))
                throw new BusinessException("O nome da conexão deve estar preenchido");

            // A negative ambientType or uf means nothing was selected; zero passes.
            if (nfeConnection.ambientType < 0)
                throw new BusinessException("O tipo de ambiente deve estar selecionado");

            if (nfeConnection.uf < 0)
                throw new BusinessException("O estado deve estar selecionado");

            // -1 switches the check off. Any other value must be 3 to 60 minutes inclusive, so 2
            // or 61 throws while 3 and 60 pass.
            if (nfeConnection.ConnectionOfflineTime != -1 && (nfeConnection.ConnectionOfflineTime < 3 || nfeConnection.ConnectionOfflineTime > 60))
                throw new BusinessException("O tempo para conexão offline ou instável deve ser de 3 à 60 minutos");

            // Same -1 sentinel. Otherwise the delay is in milliseconds from 0 to 60000, so 60001
            // or -5 throws.
            if (nfeConnection.ConnectionOfflineDelay != -1 && (nfeConnection.ConnectionOfflineDelay < 0 || nfeConnection.ConnectionOfflineDelay > 60000))
                throw new BusinessException("O tempo de delay para conexão offline ou instável deve ser de 0 à 60000 milisegundos");

            // The tolerated cStat count must be at least 1; 0 or a negative value throws.
            if(nfeConnection.NumberCstatTolerated < 1)
                throw new BusinessException("A quantidade limite de tentativas para cStat tolerado deve ser maior que 0");

            // Three cases. The national ambient needs events and DF-e consultation. SVRS needs
            // only events. Any other state connection needs receipt, return, consultation,
            // nullify, status and events, each with a URL and a header version.
            if (!isNacionalAmbient)
            {
                if (isSVRS)
                {
                    // For SVRS only presence is tested here; the events URL and header are
                    // validated by the shared block after the branch.
                    if (string.IsNullOrEmpty(nfeConnection.NFeEvents))
                        throw new BusinessException(WebServicePath.Replace("{0}", "recepção de eventos"));
                }
                else
                {
                    // Each mandatory service goes through the same three steps: non-empty, then an
                    // https URL via CheckURI, then a "d.dd" header version via CheckCabVersion.
                    if (string.IsNullOrEmpty(nfeConnection.nfeReceipt))
                        throw new BusinessException(WebServicePath.Replace("{0}", "recepção"));
                    CheckURI(nfeConnection.nfeReceipt, WebServiceSchema.Replace("{0}", "recepção"));
                    CheckCabVersion(nfeConnection.CabReceipt, "recepção");

                    if (string.IsNullOrEmpty(nfeConnection.nfeRegress))
                        throw new BusinessException(WebServicePath.Replace("{0}", "retorno"));
                    CheckURI(nfeConnection.nfeRegress, WebServiceSchema.Replace("{0}", "retorno"));
                    CheckCabVersion(nfeConnection.CabRegress, "retorno");

                    // The offline window is compared only when ChangeStatusToOffline is on. A
                    // start equal to the end throws, just as a later start does.
                    if (nfeConnection.ChangeStatusToOffline)
                    {
                        if (nfeConnection.ChangeStatusToOfflineStart >= nfeConnection.ChangeStatusToOfflineEnd)
                        {
                            throw new BusinessException("A data inicial para alterar o status para off-line não pode ser maior ou igual a data final.");
                        }
                    }

                    if (string.IsNullOrEmpty(nfeConnection.nfeConsultation))
                        throw new BusinessException(WebServicePath.Replace("{0}", "consulta"));
                    CheckURI(nfeConnection.nfeConsultation, WebServiceSchema.Replace("{0}", "consulta"));
                    CheckCabVersion(nfeConnection.CabConsultation, "consulta");

                    if (string.IsNullOrEmpty(nfeConnection.nfeNullify))
                        throw new BusinessException(WebServicePath.Replace("{0}", "inutilização"));
                    CheckURI(nfeConnection.nfeNullify, WebServiceSchema.Replace("{0}", "inutilização"));
                    CheckCabVersion(nfeConnection.CabNullify, "inutilização");

                    if (string.IsNullOrEmpty(nfeConnection.nfeStatus))
                        throw new BusinessException(WebServicePath.Replace("{0}", "status"));
                    CheckURI(nfeConnection.nfeStatus, WebServiceSchema.Replace("{0}", "status"));
                    CheckCabVersion(nfeConnection.CabStatus, "status");

                    // Checkout and cancel-checkout are optional: an empty URL skips both checks,
                    // but a filled URL also requires a valid header version.
                    if (!string.IsNullOrEmpty(nfeConnection.NFeCheckout))
                    {
                        // string.Format and Replace produce the same text here, because the
                        // template's only placeholder is {0}.
                        CheckURI(nfeConnection.NFeCheckout, string.Format(WebServiceSchema, "registro de saída"));
                        CheckCabVersion(nfeConnection.CabCheckout, "registro de saída");
                    }

                    if (!string.IsNullOrEmpty(nfeConnection.NFeCancelCheckout))
                    {
                        CheckURI(nfeConnection.NFeCancelCheckout, string.Format(WebServiceSchema, "cancelamento do registro de saída"));
                        CheckCabVersion(nfeConnection.CabCancelCheckout, "cancelamento do registro de saída");
                    }

                    // Events is mandatory in this branch as well. Only presence is tested here;
                    // its URL and header are checked after the branch.
                    if (string.IsNullOrEmpty(nfeConnection.NFeEvents))
                        throw new BusinessException(WebServicePath.Replace("{0}", "recepção de eventos"));
                }
            }
            else
            {
                // In the national ambient the consultation URL is optional and validated only when
                // filled.
                if (!string.IsNullOrEmpty(nfeConnection.nfeConsultation))
                {
                    CheckURI(nfeConnection.nfeConsultation, WebServiceSchema.Replace("{0}", "consulta"));
                    CheckCabVersion(nfeConnection.CabConsultation, "consulta");
                }

                // The national ambient requires events and DF-e consultation. Their URLs and
                // headers are validated in the shared block below.
                if (string.IsNullOrEmpty(nfeConnection.NFeEvents))
                    throw new BusinessException(WebServicePath.Replace("{0}", "recepção de eventos"));

                if (string.IsNullOrEmpty(nfeConnection.NFeDFeConsultation))
                {
                    throw new BusinessException(WebServicePath.Replace("{0}", "consulta de documentos fiscais eletrônicos (DF-e)"));
                }
            }

            // Events is required in all three branches, so by this point it is non-empty and its
            // https URL and header version are always validated here. Register consultation, DF-e
            // consultation and recopi are validated whenever they are filled.
            if (!string.IsNullOrEmpty(nfeConnection.NFeEvents))
            {
                CheckURI(nfeConnection.NFeEvents, string.Format(WebServiceSchema, "recepção de eventos"));
                CheckCabVersion(nfeConnection.CabEvents, "recepção de eventos");
            }

            if (!string.IsNullOrEmpty(nfeConnection.NfeRegisterConsult))
            {
                CheckURI(nfeConnection.NfeRegisterConsult, string.Format(WebServiceSchema, "consulta de cadastro"));
                CheckCabVersion(nfeConnection.CabRegisterConsult, "consulta de cadastro");
            }

            if (!string.IsNullOrEmpty(nfeConnection.NFeDFeConsultation))
            {
                CheckURI(nfeConnection.NFeDFeConsultation, string.Format(WebServiceSchema, "consulta de documentos fiscais eletrônicos"));
                CheckCabVersion(nfeConnection.CabDFeConsultation, "consulta de documentos fiscais eletrônicos");
            }

            if (!string.IsNullOrEmpty(nfeConnection.NfeRecopi))
            {
                // Recopi gets a URL check only; no header version is read for it.
                CheckURI(nfeConnection.NfeRecopi, string.Format(WebServiceSchema, "recopi"));
            }

            // Replace deletes every allowed character (word characters, colon, comma, hyphen,
            // whitespace), so whatever remains is invalid. "Fora do ar!" leaves "!" and throws;
            // "Fora do ar: tente mais tarde" leaves nothing and passes. A null OfflineMsg makes
            // Regex.Replace throw ArgumentNullException.
            string currValid = InputConnectionNameExpression.Replace(nfeConnection.OfflineMsg, "");
            // For an empty message the outer condition is true, but the inner test finds nothing
            // left, so an empty OfflineMsg passes.
            if (!InputConnectionNameExpression.IsMatch(nfeConnection.OfflineMsg) || currValid.Length > 0)
                if (!string.IsNullOrEmpty(currValid))
                    throw new BusinessException("Existe caractere(s) inválido(s) no campo Mensagem para WebService Offline(e-Integration)");
        }
        #endregion

        #region Formulário (Forms)
        /// <summary>
        /// Retorna todas as conexões Forms configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllActiveFormsConnections()
        {
            // Forms methods use the default provider through the fully qualified DatabaseContext,
            // so ConnectionData never applies to them.
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllActiveFormsConnections();
            }
        }

        /// <summary>
        /// Retorna todas as conexões Forms configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllFormsConnections()
        {
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllFormsConnections();
            }
        }

        /// <summary>
        /// Retorna todas as conexões Forms configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public List<FormConnectionVO> GetAllFormsConnections()
        {
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.GetAllFormsConnections();
            }
        }

        /// <summary>
        /// Insere uma nova conexao Forms no sistema
        /// </summary>
        /// <param name="formConnection">Conexao Forms</param>
        /// 
        public void InsertFormsConnection(FormConnectionVO formConnection)
        {
            // Standard single-call write: open, begin, add, commit. Nothing is cached for an
            // insert.
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.AddFormConnection(formConnection);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Retorna uma conexao Forms do sistema
        /// </summary>
        /// <param name="id">Id da conexao Forms</param>
        /// <returns>FormsConnectionVO o VO da _formsConnection</returns>
        public FormConnectionVO FindFormsByCode(int id)
        {
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindFormsConnection(id);
            }
        }

        /// <summary>
        /// Retorna a conexão pelo endereço da impressora
        /// </summary>
        /// <param name="address">Endereço da impressora</param>
        /// <returns>FormsConnectionVO</returns>
        public FormConnectionVO FindFormByAddress(string address)
        {
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindFormByAddress(address);
            }
        }

        /// <summary>
        /// Remove uma conexao Forms do sistema
        /// </summary>
        /// <param name="id">Id da conexao _formsConnection</param>
        public void RemoveFormsConnections(int id)
        {
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.RemoveFormConnection(id);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Atualiza uma conexao Forms do sistema
        /// </summary>
        /// <param name="form">Form</param>
        public void UpdateFormsConnection(FormConnectionVO form)
        {
            IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.SetFormConnection(form);
                provider.CommitTransaction(trans);
            }

            // Forms connections are refreshed only in the outgoing cache, not in the
            // entry-document cache.
            OutCacheUpdater.UpdateOutputConnection(form);
        }

        /// <summary>
        /// Verifica os campos obrigatorios da conexao Forms
        /// </summary>
        /// <param name="formConnection">Conexao Forms VO</param>
        public void CheckFormsConnections(FormConnectionVO formConnection)
        {
            if (string.IsNullOrEmpty(formConnection.name))
                throw new BusinessException("Nome da conexão deve estar preenchido");

            if (string.IsNullOrEmpty(formConnection.destAddress))
                throw new BusinessException("Endereço do servidor de impressão destino deve ser informado");

            // A lot must allow at least one document, so MaxDocumentsOnLot of 0 throws.
            if (formConnection.MaxDocumentsOnLot < 1)
                throw new BusinessException("O lote Forms não pode ser montado com menos de 1 documento");

            // LotTimeout is in seconds, 1 to 60 inclusive; 0 or 61 throws.
            if (formConnection.LotTimeout < 1 || formConnection.LotTimeout > 60)
                throw new BusinessException("O tempo máximo de espera para envio de lote deve estar entre 1 e 60 segundos");
        }
        #endregion

        #region COLD
        /// <summary>
        /// Retorna todas as conexões COLD configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllColdConnections()
        {
            // COLD methods use the default provider throughout.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindAllColdConnections();
            }
        }

        public List<DataBaseConnectionVO> FindAllColdDatabase()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindAllColdDatabase();
            }
        }

        /// <summary>
        /// Retorna todas as conexões COLD configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllColdConnectionsForProcessManager()
        {
            // Makes the same DAO call as FindAllColdConnections and returns that DataSet
            // unchanged.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                DataSet dataSet = mySqlDAO.FindAllColdConnections();
                return dataSet;
            }
        }

        /// <summary>
        /// Typed list of every COLD connection; the overload further down narrows it to a list of
        /// ids.
        /// </summary>
        public List<ColdConnectionVO> GetColdConnectionList()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.GetColdConnectionList();
            }
        }

        /// <summary>
        /// Verifica os campos obrigatorios da conexao destino COLD
        /// </summary>
        /// <param name="cold">Conexao COLD VO</param>
        public void CheckColdConnection(ColdConnectionVO cold, string Nometabelaatual)
        {
            // Validates in order: name, database connection, provider, table name, metadata,
            // web-service address, XML/PDF output settings and the optional web-service database.
            // The first failure throws.
            if (string.IsNullOrEmpty(cold.name))
                throw new BusinessException("Nome da conexão cold deve estar preenchido");

            if (string.IsNullOrEmpty(cold.databaseConnection))
                throw new BusinessException("Conexão com o banco de dados deve estar preenchido");

            // The DBProviders member with underlying value 0 counts as "not selected". CompareTo
            // returns 0 only for that member.
            if (cold.providerKind.CompareTo(Enum.ToObject(typeof(DBProviders), 0)) == 0)
                throw new BusinessException("O Sistema Gerenciador de Banco de Dados (SGBD) deve ser selecionado");

            if (string.IsNullOrEmpty(cold.tablename))
                throw new BusinessException("Nome da tabela deve estar preenchido");

            // The 12-character Oracle limit applies only to new connections (id <= 0); an existing
            // Oracle connection keeps a longer name. A new Oracle table "NFE_DOCUMENTOS_X" (16
            // characters) gets the length message and skips the character check. Every other case
            // reaches validateBDorTable, where true means the name is rejected.
            if (cold.providerKind == DBProviders.Oracle && cold.id <= 0 && cold.tablename.Length > 12)
            {
                throw new BusinessException("O nome da tabela não pode ter mais do que 12 caracteres para Oracle");
            }
            else if (uUtil.validateBDorTable(cold.tablename))
                throw new BusinessException("O nome da tabela está inválido, utilize letras, números e o símbolo \"_\", o 1º digito deve ser letra");


            if (string.IsNullOrEmpty(cold.metadataFile))
                throw new BusinessException("Metadados deve ser configurado");

            if (string.IsNullOrEmpty(cold.webServiceAddress))
                throw new BusinessException("Endereço do webservice de gravação deve estar preenchido");

            // The COLD web-service address may be http or https, unlike the NF-e, CT-e and MDF-e
            // service URLs, which CheckURI limits to https.
            CheckURIHttp(cold.webServiceAddress, "Endereço do webservice está incorreto");

            // coldConfigXml and its directoryDocsGeneratorConfig must be non-null, or this
            // dereference throws NullReferenceException. The check fails only when the generator
            // is on and no XML or PDF type is ticked.
            if (!CheckXmlPdfConfig(cold.coldConfigXml.directoryDocsGeneratorConfig))
                throw new BusinessException("Ao menos um tipo de documento XML/PDF deve ser selecionado");

            if (cold.coldConfigXml.directoryDocsGeneratorConfig.UseDirecotryDocsGenerator && string.IsNullOrWhiteSpace(cold.coldConfigXml.directoryDocsGeneratorConfig.DocsSaveDirectory))
                throw new BusinessException("O diretório de destino dos arquivos deve ser informado");

            // A WSProviderKind other than the value-0 member means a separate web-service database
            // is configured, and that database then needs a connection string.
            if (cold.WSProviderKind.CompareTo(Enum.ToObject(typeof(DBProviders), 0)) != 0 && string.IsNullOrEmpty(cold.WSDatabaseConnection))
                throw new BusinessException("Conexão com o banco de dados do Web Service deve estar preenchida");
        }

        /// <summary>
        /// When the directory generator is off, no document type is needed and the result is true.
        /// </summary>
        private bool CheckXmlPdfConfig(DirectoryDocsGeneratorConfig dirConfig)
        {
            if (!dirConfig.UseDirecotryDocsGenerator)
                return true;

            // Any one of the five XML kinds or the two PDF kinds is enough; for example, only Canc
            // ticked returns true.
            return (dirConfig.XmlConfig.Proc || dirConfig.XmlConfig.Forbidden || dirConfig.XmlConfig.Canc || dirConfig.XmlConfig.Event || dirConfig.XmlConfig.Nullify || dirConfig.PdfConfig.DanfeDacteDamdfe || dirConfig.PdfConfig.DocsAssociated);
        }

        /// <summary>
        /// Verifica se a conexão fria pode ser excluída
        /// </summary>
        /// <param name="id">Id da conexao cold</param>
        public void CheckConnectionForDelete(int id)
        {
            // The DAO's verdict is not returned. The caller sees only whether the call completes
            // or throws.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                mySqlDAO.CheckConnectionForDelete(id);
            }
        }

        public List<ColdDatabaseConnectionVO> GetCompiledColdConnections()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.GetCompiledColdConnections();
            }
        }

        /// <summary>
        /// Server may be empty only for Oracle and Informix. Database, user and password are
        /// required for every provider and are checked in that order.
        /// </summary>
        public void CheckColdDatabaseConnection(string server, string database, string user, string password, DBProviders provider)
        {
            if (provider != DBProviders.Oracle && String.IsNullOrEmpty(server) && provider != DBProviders.Informix)
            {
                throw new BusinessException("O campo Servidor deve estar preenchido ");
            }

			if (String.IsNullOrEmpty(database))
			{
				throw new BusinessException("O campo Banco de dados deve estar preenchido ");
			}

			if (String.IsNullOrEmpty(user))
			{
				throw new BusinessException("O campo Usuário deve estar preenchido ");
			}

			if (String.IsNullOrEmpty(password))
			{
				throw new BusinessException("O campo Senha deve estar preenchido ");
			}			
		}

        /// <summary>
        /// Requires an absolute https URI.
        /// </summary>
        private void CheckURI(string uri, string message)
        {
            try
            {
                Uri WSUri = new Uri(uri);
                if (WSUri.Scheme != Uri.UriSchemeHttps)
                    throw new BusinessException(message);
            }
            catch (UriFormatException)
            {
                // A string that is not an absolute URI, such as "host/ws", makes the Uri
                // constructor throw UriFormatException, which becomes the same BusinessException.
                // A null uri raises ArgumentNullException, which is not caught here, so callers
                // test for empty first.
                throw new BusinessException(message);
            }
        }
        private void CheckURIHttp(string uri, string message)
        {
            try
            {
                Uri WSUri = new Uri(uri);
                if (WSUri.Scheme != Uri.UriSchemeHttp && WSUri.Scheme != Uri.UriSchemeHttps)
                    throw new BusinessException(message);
            }
            catch (UriFormatException)
            {
                throw new BusinessException(message);
            }
        }
        #endregion

        #region Cold

        /// <summary>
        /// Insere uma nova conexao COLD no sistema
        /// </summary>
        /// <param name="cold">Conexao COLD</param>
        /// 
        public int InsertColdConnection(ColdConnectionVO cold)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            // This initial value never reaches the return: either AddColdConnection replaces it,
            // or an exception leaves the method.
            int id = InitField.iNumberOpt;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                // The id the DAO returns for the new row becomes the method's result once the
                // commit succeeds.
                id = mySqlDAO.AddColdConnection(cold);
                provider.CommitTransaction(trans);
            }

            return id;
        }

        /// <summary>
        /// Retorna uma conexao COLD do sistema pelo id
        /// </summary>
        /// <param name="id">id da conexao cold</param>
        /// <returns>ColdConnectionVO o VO da Coldcon</returns>
        public ColdConnectionVO FindColdByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                // Unlike most reads in this file, the connection is opened before the DAO is
                // created.
                provider.OpenConnection(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return mySqlDAO.FindColdConnection(id);
            }
        }

        /// <summary>
        /// Retorna as IDs de todas as conexões COLD de um user e senha específico
        /// (utilizado na consulta e impressão de documentos Forms)
        /// </summary>
        /// <param name="user">Usuario de acesso mantido na conexao COLD</param>
        /// <param name="password">Senha de acesso mantido na conexao COLD</param>
        /// <returns>Lista de IDs</returns>
        public List<Tuple<int, string>> FindColdByUserAndPassword(string user, string password)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                // Returns the DAO's int/string pairs for COLD connections stored with this user
                // and password.
                return mySqlDAO.FindColdConnectionIdsByUserAndPassword(user, password);
            }
        }

        /// <summary>
        /// Remove uma conexao Cold do sistema
        /// </summary>
        /// <param name="id">Id da conexao cold</param>
        public void RemoveColdConnections(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                mySqlDAO.RemoveColdConnection(id);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Atualiza uma conexao COLD do sistema
        /// </summary>
        /// <param name="cold">Conexao</param>
        public void UpdateColdConnection(ColdConnectionVO cold)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                mySqlDAO.SetColdConnection(cold);
                provider.CommitTransaction(trans);
            }

            // COLD connections are refreshed only in the outgoing cache.
            OutCacheUpdater.UpdateOutputConnection(cold);
        }

        /// <summary>
        /// Atribui as modificações das colds no banco de dados
        /// </summary>
        /// <param name="coldList">Lista de colds com as modificações</param>
        public void UpdateColdConnectionList(List<ColdConnectionVO> coldList)
        {
            // Every connection in the list is written inside one transaction with a single commit.
            // Either the whole loop finishes and everything is committed, or an exception skips
            // the commit. An empty list commits an empty transaction, and no cache is refreshed
            // here.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO mySqlDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);

                foreach (ColdConnectionVO cold in coldList)
                {
                    mySqlDAO.SetColdConnection(cold);
                }
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Builds a provider from the VO's web-service provider kind and connection string, then
        /// opens and closes one connection. Any failure, including an invalid cast or a bad
        /// connection string, is written to the event viewer under "Connector Settings" and
        /// reported as false.
        /// </summary>
        public bool TestWSConnection(ColdConnectionVO coldConnVO)
        {
            try
            {
                IProvider provider = DatabaseContext.Instance.GetNewProvider(coldConnVO.WSProviderKind);
                ((DataBaseProvider)provider).StringConnection = coldConnVO.WSDatabaseConnection;

                using (IDbConnection conn = provider.CreateConnection())
                {
                    provider.OpenConnection(conn);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers learn only the false result.
                uUtil.WriteExceptionOnEventViewer(ex, "Connector Settings");
                return false;
            }
        }

        /// <summary>
        /// Same connection test as TestWSConnection but without the catch: it either returns true
        /// or throws, and the caller gets the original exception.
        /// </summary>
        public bool TestToolConnection(ColdConnectionVO coldConnVO)
        {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(coldConnVO.WSProviderKind);
            ((DataBaseProvider)provider).StringConnection = coldConnVO.WSDatabaseConnection;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
            }

            return true;
        }

        /// <summary>
        /// Tests a ConfigDatabaseConnectionVO by opening one connection. It throws on failure,
        /// while TestConnectionBD logs and returns false.
        /// </summary>
        public bool TestDatabaseConnection(ConfigDatabaseConnectionVO config)
        {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
            }
            return true;
        }

        /// <summary>
        /// Logging twin of TestDatabaseConnection, writing to the same "Connector Settings" event
        /// source.
        /// </summary>
        public bool TestConnectionBD(ConfigDatabaseConnectionVO config)
        {
            try
            {
                IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
                ((DataBaseProvider)provider).StringConnection = config.ConnectionString;

                using (IDbConnection conn = provider.CreateConnection())
                {
                    provider.OpenConnection(conn);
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
        /// Builds one list holding the user id followed by each of the user's group ids and asks
        /// the DAO for COLD connection ids matching any of them. User 5 in groups 2 and 9 gives [5,
        /// 2, 9]. Both DAOs share one connection.
        /// </summary>
        public List<int> FindAllColdConnectionIds(int userID)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                IUserDAO userDAO = (IUserDAO)provider.GetDAO(DAOConst.UserDAO, conn);

                List<UserGroupVO> groups = userDAO.FindUserGroups(userID);
                List<int> groupIds = new List<int>();
                // The user's own id is listed first, so connections granted directly to the user
                // are matched alongside group grants.
                groupIds.Add(userID);
                foreach (UserGroupVO group in groups)
                {
                    groupIds.Add(group.ID);
                }

                return connDAO.FindAllColdConnectionIds(groupIds);
            }
        }
        /// <summary>
        /// Same id list as FindAllColdConnectionIds(int), but it calls the DAO's Allowed query.
        /// </summary>
        public List<int> FindAllColdConnectionIdsAllowed(int userID)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                IUserDAO userDAO = (IUserDAO)provider.GetDAO(DAOConst.UserDAO, conn);

                List<UserGroupVO> groups = userDAO.FindUserGroups(userID);
                List<int> groupIds = new List<int>();
                groupIds.Add(userID);
                foreach (UserGroupVO group in groups)
                {
                    groupIds.Add(group.ID);
                }

                return connDAO.FindAllColdConnectionIdsAllowed(groupIds);
            }
        }
        /// <summary>
        /// Overload for a prepared id list. It adds nothing, so a caller who wants the user's own
        /// id included must put it in the list.
        /// </summary>
        public List<int> FindAllColdConnectionIds(List<int> groupIds)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllColdConnectionIds(groupIds);
            }
        }

        /// <summary>
        /// Fetches only the COLD connections whose ids are in the given list.
        /// </summary>
        public List<ColdConnectionVO> GetColdConnectionList(List<int> ids)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.GetColdConnectionList(ids);
            }
        }


        /// <summary>
        /// Always returns a new ColdMetadataVO, filled by LoadFields from the metadata XML the DAO
        /// finds for the connection id. The connection is disposed before the VO is returned.
        /// </summary>
        public ColdMetadataVO FindMetadata(int connectionId)
        {
            ColdMetadataVO retorno = new ColdMetadataVO();

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                string metadataXml = connDAO.FindMetadataFile(connectionId);
                // LoadFields runs inside the using block, but it works on the XML string only, not
                // on the connection.
                retorno.LoadFields(metadataXml, false);
            }
            return retorno;
        }

        /// <summary>
        /// Passes both the changed metadata VO and the XML text to the DAO in one committed
        /// transaction; no cache is refreshed.
        /// </summary>
        public void UpdateMetadata(ColdMetadataVO alterMetadata, string metadataXml)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.UpdateMetadata(alterMetadata, metadataXml);
                provider.CommitTransaction(trans);
            }
        }
        #endregion

        #region DPS
        /// <summary>
        /// Retorna todas as conexões DPS configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllDPSConnections()
        {
            // DPS methods use the default provider and the same read/write pattern as the other
            // connection kinds.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllDPSConnections();
            }
        }
        /// <summary>
        /// Insere uma nova conexao DPS no sistema
        /// </summary>
        /// <param name="dpsConnection">Conexao DPS</param>
        public void InsertDPSConnection(DPSConnectionVO dpsConnection)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.AddDPSConnection(dpsConnection);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Retorna uma conexao DPS do sistema
        /// </summary>
        /// <param name="id">Id da conexao DPS</param>
        /// <returns>DPSConnectionVO o VO da _dpsConnection</returns>
        public DPSConnectionVO FindDPSByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindDPSConnection(id);
            }
        }

        /// <summary>
        /// Remove uma conexao DPS do sistema
        /// </summary>
        /// <param name="id">Id da conexao _dpsConnection</param>
        public void RemoveDPSConnections(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.RemoveDPSConnection(id);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Atualiza uma conexao DPS do sistema
        /// </summary>
        /// <param name="dps">DPS</param>
        public void UpdateDPSConnection(DPSConnectionVO dps)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.SetDPSConnection(dps);
                provider.CommitTransaction(trans);
            }

            OutCacheUpdater.UpdateOutputConnection(dps);
        }

        /// <summary>
        /// Verifica os campos obrigatorios da conexao DPS
        /// </summary>
        /// <param name="dpsConnection">Conexao DPS VO</param>
        public void CheckDPSConnections(DPSConnectionVO dpsConnection)
        {
            // A DPS connection needs a name, a destination address and a non-null Printer.
            if (string.IsNullOrEmpty(dpsConnection.name))
                throw new BusinessException("Nome da conexão deve estar preenchido");

            if (string.IsNullOrEmpty(dpsConnection.DestAddress))
                throw new BusinessException("Endereço do servidor de impressão destino deve ser informado");

            // Only the Printer's presence is tested; its contents are not checked.
            if (dpsConnection.Printer == null)
                throw new BusinessException("Impressora de destino deve ser informada");
        }
        #endregion

        #region FPS
        /// <summary>
        /// Retorna todas as conexões FPS configuradas no sistema
        /// </summary>
        /// <returns>Dataset com as conexões</returns>
        public DataSet FindAllFPSConnections()
        {
            // FPS mirrors DPS: default provider, same method set, same validation rules.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllFPSConnections();
            }
        }

        /// <summary>
        /// Insere uma nova conexao FPS no sistema
        /// </summary>
        /// <param name="fpsConnection">Conexao FPS</param>
        public void InsertFPSConnection(FPSConnectionVO fpsConnection)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.AddFPSConnection(fpsConnection);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Retorna uma conexao FPS do sistema
        /// </summary>
        /// <param name="id">Id da conexao FPS</param>
        /// <returns>FPSConnectionVO o VO da _fpsConnection</returns>
        public FPSConnectionVO FindFPSByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindFPSConnection(id);
            }
        }

        /// <summary>
        /// Remove uma conexao FPS do sistema
        /// </summary>
        /// <param name="id">Id da conexao _fpsConnection</param>
        public void RemoveFPSConnections(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.RemoveFPSConnection(id);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Atualiza uma conexao FPS do sistema
        /// </summary>
        /// <param name="fps">FPS</param>
        public void UpdateFPSConnection(FPSConnectionVO fps)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.SetFPSConnection(fps);
                provider.CommitTransaction(trans);
            }

            // FPS updates refresh only the outgoing cache.
            OutCacheUpdater.UpdateOutputConnection(fps);
        }

        /// <summary>
        /// Verifica os campos obrigatorios da conexao FPS
        /// </summary>
        /// <param name="fpsConnection">Conexao FPS VO</param>
        public void CheckFPSConnections(FPSConnectionVO fpsConnection)
        {
            // Same three requirements as DPS: name, destination address and a non-null Printer.
            if (string.IsNullOrEmpty(fpsConnection.name))
                throw new BusinessException("Nome da conexão deve estar preenchido");

            if (string.IsNullOrEmpty(fpsConnection.DestAddress))
                throw new BusinessException("Endereço do servidor de impressão destino deve ser informado");

            if (fpsConnection.Printer == null)
                throw new BusinessException("Impressora de destino deve ser informada");
        }
        #endregion

        #region CTe

        public DataSet FindAllCteConnections()
        {
            // CT-e reads and inserts go through GetProvider and follow ConnectionData. Updates and
            // removals below use the default provider.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllCteConnections();
            }
        }

        /// <summary>
        /// Insere uma nova conexão CTe no sistema
        /// </summary>
        /// <param name="cteConnection">Conexão CTe</param>
        /// 
        public void InsertCteConnection(CteConnectionVO cteConnection)
        {
            // Insert through GetProvider, so with ConnectionData set the CT-e row goes to the
            // custom database.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.AddCteConnection(cteConnection);
                provider.CommitTransaction(trans);
            }

        }


        /// <summary>
        /// Retorna uma conexão CTe do sistema pelo id
        /// </summary>
        /// <param name="id">id da conexão</param>
        /// <returns>CteConnectionVO o VO da conexão CTe</returns>
        public CteConnectionVO FindCteByCode(int id)
        {
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindCteByCode(id);
            }
        }

		/// <summary>
		/// Retorna uma conexão MDFe do sistema pelo id
		/// </summary>
		/// <param name="id">id da conexão</param>
		/// <returns>MdfeConnectionVO</returns>
		public MdfeConnectionVO FindMDFeByCode(int id)
        {
            // MDF-e lookup by id, placed in the CT-e region; it calls the DAO's FindMDFeByCode, a
            // different DAO method from the one FindMdfeByCode calls further down.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindMDFeByCode(id);
            }
        }

        /// <summary>
        /// Retorna uma Conexão de Saída de NF-e: parametros informados via API
        /// </summary>
        /// <param name="cabVersion">Versão da Conexao</param>
        /// <param name="ufCode">Código do Estado</param>
        /// <param name="ambType">Código do Ambiente</param>
        /// <param name="proc">Processor da conexão</param>
        /// <returns>Retorna a conexao de output</returns>
        public NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds)
        {
            // ProcessorEnum overload of the NF-e lookup. It forwards the contingency ids unchanged
            // through GetProvider.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindNfeByCabUFAmbient(cabVersion, ufCode, ambType, proc, contingencyConnectionsIds);
            }
        }

        /// <summary>
        /// Retorna uma Conexão de Saída de MD-F e: parametros informados via API
        /// </summary>
        /// <param name="cabVersion">Versão da Conexao</param>
        /// <param name="ufCode">Código do Estado</param>
        /// <param name="ambType">Código do Ambiente</param>
        /// <param name="proc">Processor da conexão</param>
        /// <returns>Retorna a conexao de output</returns>
        public MdfeConnectionVO FindMdfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds)
        {
			IProvider provider = GetProvider();

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindMdfeByCabUFAmbient(cabVersion, ufCode, ambType, proc, contingencyConnectionsIds);
			}
		}

		/// <summary>
		/// Retorna uma Conexão de Saída: parametros informados via API
		/// </summary>
		/// <param name="version">Versão da Conexao</param>
		/// <param name="ufCode">Código do Estado</param>
		/// <param name="ambType">Código do Ambiente</param>
		/// <returns>Retorna a conexao de output</returns>
		public CteConnectionVO FindCteByCabUFAmbient(string version, int ufCode, int ambType, params int[] contingencyConnectionsIds)
        {
            // Overload without ProcessorEnum. GetCteConnection and GetCteOSConnection call it when
            // proc has no value.
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindCteByCabUFAmbient(version, ufCode, ambType, contingencyConnectionsIds);
            }
        }

        /// <summary>
        /// Retorna uma Conexão de Saída de CT-e: parametros informados via API
        /// </summary>
        /// <param name="cabVersion">Versão da Conexao</param>
        /// <param name="ufCode">Código do Estado</param>
        /// <param name="ambType">Código do Ambiente</param>
        /// <param name="proc">Processor da conexão</param>
        /// <returns>Retorna a conexao de output</returns>
        public CteConnectionVO FindCteByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds)
        {
            IProvider provider = GetProvider();

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindCteByCabUFAmbient(cabVersion, ufCode, ambType, proc, contingencyConnectionsIds);
            }
        }
        
        /// <summary>
        /// Picks the CT-e connection by tpEmis. "7" and "8" return a contingency connection: the
        /// job's own if it has one, otherwise the one OutputConnectionManager holds for the id in
        /// ContingencyConfig. Any other value looks up a regular connection by version, state and
        /// ambient through FindCteByCabUFAmbient.
        /// </summary>
        public CteConnectionVO GetCteConnection(TorrelioEntryJobVO job, string tpEmis, string version, string ufCode, string ambType, bool isCancel, ProcessorEnum? proc = null)
        {
            CteConnectionVO conn = null;
            switch (tpEmis)
            {
                // The fallback runs only when EntryDocumentsConfig is non-null, and it reads the
                // id from ContingencyConfig. If neither source yields a connection, conn stays
                // null and null is returned.
                case "7":
                    // job must be an TorrelioEntryCTeJobVO; any other job type throws
                    // InvalidCastException.
                    if (((TorrelioEntryCTeJobVO)job).SVCRSConnection != null)
                    {
                        conn = (((TorrelioEntryCTeJobVO)job).SVCRSConnection);
                    }
                    else
                        if (GeneralSettings.Instance.EntryDocumentsConfig != null)
                            conn = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID);

                    break;
                case "8":
                    if (((TorrelioEntryCTeJobVO)job).SVCSPConnection != null)
                    {
                        conn = (((TorrelioEntryCTeJobVO)job).SVCSPConnection);
                    }
                    else
                        if (GeneralSettings.Instance.EntryDocumentsConfig != null)
                            conn = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID);
                    break;
                default:
                    // Both contingency ids are computed even for normal emission, preferring the
                    // job's connection id, then the configured id, then 0. A job with
                    // SVCRSConnection id 12 and no SVCSPConnection, with settings present, passes
                    // 12 and the configured SVCSP id.
                    int idSVRS = ((TorrelioEntryCTeJobVO)job).SVCRSConnection != null ? ((TorrelioEntryCTeJobVO)job).SVCRSConnection.id :
                                GeneralSettings.Instance.EntryDocumentsConfig != null ? GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID : 0;
                    int idSVSP = ((TorrelioEntryCTeJobVO)job).SVCSPConnection != null ? ((TorrelioEntryCTeJobVO)job).SVCSPConnection.id :
                                 GeneralSettings.Instance.EntryDocumentsConfig != null ? GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID : 0;
                    // proc chooses the overload: with a value the ProcessorEnum version runs,
                    // otherwise the one without it. ufCode and ambType go through Convert.ToInt32,
                    // so null becomes 0 and non-numeric text throws FormatException.
                    if (proc.HasValue)
                    {
                        conn = this.FindCteByCabUFAmbient(version, Convert.ToInt32(ufCode), Convert.ToInt32(ambType), proc.Value, idSVRS, idSVSP);
                    }
                    else
                    {
                        conn = this.FindCteByCabUFAmbient(version, Convert.ToInt32(ufCode), Convert.ToInt32(ambType), idSVRS, idSVSP);
                    }
                    break;
            }

            return conn;
        }

        /// <summary>
        /// Same selection as GetCteConnection, but the job must be a TorrelioEntryCTeOSJobVO, and
        /// in the contingency cases the returned connection's uf is overwritten with the document's
        /// state.
        /// </summary>
        public CteConnectionVO GetCteOSConnection(TorrelioEntryJobVO job, string tpEmis, string version, string ufCode, string ambType, bool isCancel, ProcessorEnum? proc = null)
        {
            CteConnectionVO conn = null;
            switch (tpEmis)
            {
                case "7":
                    if (((TorrelioEntryCTeOSJobVO)job).SVCRSConnection != null)
                    {
                        conn = (((TorrelioEntryCTeOSJobVO)job).SVCRSConnection);
                    }
                    else if (GeneralSettings.Instance.EntryDocumentsConfig != null)
                        conn = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID);
                    // uf is set on whichever object was found, the job's own connection or the one
                    // from OutputConnectionManager, so every later reader of that object sees this
                    // state code. A null or non-numeric ufCode follows the Convert.ToInt32 rules.
                    if (conn != null)
                        conn.uf = Convert.ToInt32(ufCode);
                    break;
                case "8":
                    if (((TorrelioEntryCTeOSJobVO)job).SVCSPConnection != null)
                    {
                        conn = (((TorrelioEntryCTeOSJobVO)job).SVCSPConnection);
                    }
                    else if (GeneralSettings.Instance.EntryDocumentsConfig != null)
                        conn = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID);
                    if (conn != null)
                        conn.uf = Convert.ToInt32(ufCode);
                    break;
                default:
                    int idSVRS = ((TorrelioEntryCTeOSJobVO)job).SVCRSConnection != null ? ((TorrelioEntryCTeOSJobVO)job).SVCRSConnection.id :
                                GeneralSettings.Instance.EntryDocumentsConfig != null ? GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID : 0;
                    int idSVSP = ((TorrelioEntryCTeOSJobVO)job).SVCSPConnection != null ? ((TorrelioEntryCTeOSJobVO)job).SVCSPConnection.id :
                                 GeneralSettings.Instance.EntryDocumentsConfig != null ? GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID : 0;
                    if (proc.HasValue)
                    {
                        conn = this.FindCteByCabUFAmbient(version, Convert.ToInt32(ufCode), Convert.ToInt32(ambType), proc.Value, idSVRS, idSVSP);
                    }
                    else
                    {
                        conn = this.FindCteByCabUFAmbient(version, Convert.ToInt32(ufCode), Convert.ToInt32(ambType), idSVRS, idSVSP);
                    }
                    break;
            }

            return conn;
        }

        /// <summary>
        /// Atualiza uma Conexao conexao CTe do sistema
        /// </summary>
        /// <param name="cteConnection">Conexao</param>
        public void UpdateCteConnection(CteConnectionVO cteConnection)
        {
            // CT-e updates use the default provider even when ConnectionData is set.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.SetCteConnection(cteConnection);
                provider.CommitTransaction(trans);
            }

            // Like NF-e, CT-e connections live in both the outgoing and entry-document caches, and
            // both are refreshed after the commit.
            OutCacheUpdater.UpdateSefazOutputConnection(cteConnection);
            EntryCacheUpdater.UpdateSefazCteOutputConnection(cteConnection);
        }

        /// <summary>
        /// Remove uma conexao CTe do sistema
        /// </summary>
        /// <param name="id">Id da conexao Cte</param>
        public void RemoveCteConnections(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
                connDAO.RemoveCteConnection(id);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Verifica os campos obrigatorios da conexao destino CTe
        /// </summary>
        /// <param name="cteConnection">Conexao cte VO</param>
        public void CheckCteConnection(CteConnectionVO cteConnection)
        {
            // Common fields are checked exactly as in CheckNfeConnection: name, ambient, state,
            // offline time and delay with the -1 sentinel, and the cStat count.
            if (string.IsNullOrEmpty(cteConnection.name))
                throw new BusinessException("O nome da conexão deve estar preenchido");

            if (cteConnection.ambientType < 0)
                throw new BusinessException("O tipo de ambiente deve estar selecionado");

            if (cteConnection.uf < 0)
                throw new BusinessException("O estado deve estar selecionado");

            if (cteConnection.ConnectionOfflineTime != -1 && (cteConnection.ConnectionOfflineTime < 3 || cteConnection.ConnectionOfflineTime > 60))
                throw new BusinessException("O tempo para conexão offline ou instável deve ser de 3 à 60 minutos");

            if (cteConnection.ConnectionOfflineDelay != -1 && (cteConnection.ConnectionOfflineDelay < 0 || cteConnection.ConnectionOfflineDelay > 60000))
                throw new BusinessException("O tempo de delay para a conexão offline ou instável deve ser de 0 à 60000 milisegundos");

            if (cteConnection.NumberCstatTolerated < 1)
                throw new BusinessException("A quantidade limite de tentativas para cStat tolerado deve ser maior que 0");

            // ConnectionCte400 decides the mandatory set. Without it: receipt, return and nullify.
            // With it: the synchronous and simplified-receipt services plus events.
            if (!cteConnection.ConnectionCte400)
            {
                if (string.IsNullOrEmpty(cteConnection.cteReceipt))
                    throw new BusinessException(WebServicePath.Replace("{0}", "recepção"));
                CheckURI(cteConnection.cteReceipt, WebServiceSchema.Replace("{0}", "recepção"));
                CheckCabVersion(cteConnection.CabReceipt, "recepção");

                if (string.IsNullOrEmpty(cteConnection.cteRegress))
                    throw new BusinessException(WebServicePath.Replace("{0}", "retorno"));
                CheckURI(cteConnection.cteRegress, WebServiceSchema.Replace("{0}", "retorno"));
                CheckCabVersion(cteConnection.CabRegress, "retorno");

                if (string.IsNullOrEmpty(cteConnection.cteNullify))
                    throw new BusinessException(WebServicePath.Replace("{0}", "inutilização"));
                CheckURI(cteConnection.cteNullify, WebServiceSchema.Replace("{0}", "inutilização"));
                CheckCabVersion(cteConnection.CabNullify, "inutilização");
            }
            else
            {
                // Both synchronous URLs report failures with the "síncrono" wording.
                if (string.IsNullOrEmpty(cteConnection.CteSynchronous))
                    throw new BusinessException("O caminho do webservice síncrono deve estar preenchido");
                CheckURI(cteConnection.CteSynchronous, WebServiceSchema.Replace("{0}", "síncrono"));

                if (string.IsNullOrEmpty(cteConnection.CteSimpReceipt))
                    throw new BusinessException("O caminho do webservice síncrono de CT-e simplificado deve estar preenchido");
                CheckURI(cteConnection.CteSimpReceipt, WebServiceSchema.Replace("{0}", "síncrono"));

                // CheckCabVersion leaves "síncrono" without the "de " prefix, so the message reads
                // "webservice síncrono".
                CheckCabVersion(cteConnection.CabSynchronous, "síncrono");
                CheckCabVersion(cteConnection.CabVersionReceiptCTeSimp, "síncrono");


                if (string.IsNullOrEmpty(cteConnection.cteReceiptEvents))
                    throw new BusinessException(WebServicePath.Replace("{0}", "recepção de eventos"));
                CheckURI(cteConnection.cteReceiptEvents, WebServiceSchema.Replace("{0}", "recepção de eventos"));
                CheckCabVersion(cteConnection.CabReceiptEvents, "recepção de eventos");
            }


            // A start time equal to the end time throws as well as a later one, and only while
            // ChangeStatusToOffline is on.
            if (cteConnection.ChangeStatusToOffline)
            {
                if (cteConnection.ChangeStatusToOfflineStart >= cteConnection.ChangeStatusToOfflineEnd)
                {
                    throw new BusinessException("A data inicial para alterar o status para off-line não pode ser maior ou igual a data final.");
                }
            }

            // Consultation is mandatory in both CT-e modes and must be an https URL with a valid
            // header.
            if (string.IsNullOrEmpty(cteConnection.cteConsultation))
                    throw new BusinessException(WebServicePath.Replace("{0}", "consulta"));
            CheckURI(cteConnection.cteConsultation, WebServiceSchema.Replace("{0}", "consulta"));
            CheckCabVersion(cteConnection.CabConsultation, "consulta");

            // The status URL is checked here, but its header version only after the QR code
            // checks.
            if (string.IsNullOrEmpty(cteConnection.cteStatus))
                throw new BusinessException(WebServicePath.Replace("{0}", "status"));
            CheckURI(cteConnection.cteStatus, WebServiceSchema.Replace("{0}", "status"));

            // The QR code URL is mandatory and may be http or https. Its header may be empty,
            // because CheckCabVersionQrCode skips empty values.
            if (string.IsNullOrEmpty(cteConnection.cteQrcode))
                throw new BusinessException("O qrcode  estar preenchido");
            CheckCabVersionQrCode(cteConnection.CabQrcode, "qrcode");
            CheckURIHttp(cteConnection.cteQrcode, WebServiceSchema.Replace("{0}", "QRCode"));



            CheckCabVersion(cteConnection.CabStatus, "status");

            // With CabReceipt filled, a major version of 2 or more makes events mandatory. With
            // CabReceipt empty, events and cancelling are validated only when their URLs are
            // filled.
            if (!string.IsNullOrWhiteSpace(cteConnection.CabReceipt))
            {
                // OnlyNumerics keeps the digits and [0] takes the first one as the major version:
                // "3.00" gives 3 and requires events, while "1.04" gives 1 and skips this block.
                if (Convert.ToInt32(Extension.OnlyNumerics(cteConnection.CabReceipt)[0].ToString()) >= 2)
                {
                    if (string.IsNullOrEmpty(cteConnection.cteReceiptEvents))
                        throw new BusinessException(WebServicePath.Replace("{0}", "recepção de eventos"));
                    CheckURI(cteConnection.cteReceiptEvents, WebServiceSchema.Replace("{0}", "recepção de eventos"));
                    CheckCabVersion(cteConnection.CabReceiptEvents, "recepção de eventos");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(cteConnection.cteReceiptEvents))
                {
                    CheckURI(cteConnection.cteReceiptEvents, WebServiceSchema.Replace("{0}", "recepção de eventos"));
                    CheckCabVersion(cteConnection.CabReceiptEvents, "recepção de eventos");
                }
                if (!string.IsNullOrEmpty(cteConnection.cteCanceling))
                {
                    CheckURI(cteConnection.cteCanceling, WebServiceSchema.Replace("{0}", "cancelamento"));
                    CheckCabVersion(cteConnection.CabCanceling, "cancelamento");
                }
            }
            // EPEC and DF-e consultation are optional and validated only when filled.
            if (!string.IsNullOrEmpty(cteConnection.CteReceiptEpec))
            {
                CheckURI(cteConnection.CteReceiptEpec, WebServiceSchema.Replace("{0}", "EPEC"));
                CheckCabVersion(cteConnection.CabReceiptEpec, "EPEC");
            }

            if (!string.IsNullOrEmpty(cteConnection.cteDFeConsultation))
            {
                CheckURI(cteConnection.cteDFeConsultation, WebServiceSchema.Replace("{0}", "consulta DFe"));
                CheckCabVersion(cteConnection.CabDFeConsultation, "consulta DFe");
            }

            // Same offline-message rule as the NF-e check: after removing word characters, colons,
            // commas, hyphens and whitespace, nothing may remain.
            string currValid = InputConnectionNameExpression.Replace(cteConnection.OfflineMsg, "");
            if (!InputConnectionNameExpression.IsMatch(cteConnection.OfflineMsg) || currValid.Length > 0)
                if (!string.IsNullOrEmpty(currValid))
                    throw new BusinessException("Existe caractere(s) inválido(s) no campo Mensagem para WebService Offline(e-Integration)");
        }

        /// <summary>
        /// Atualiza as colunas de QR Code do Banco
        /// </summary>
        public void UpdateQrcodeColumnsCTe()
        {
            // Runs the DAO's QR code column update with no transaction and without opening the
            // connection here.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                connDAO.UpdateQrcodeColumnsCTe();
            }
        }
		#endregion

		/// <summary>
		/// Verifica se a coluna existe na tabela
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public bool ExistColumn(string tableName, string columnName)
        {
            // Answers whether the named column exists in the named table, as the DAO determines
            // it, on the default database.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.ExistColumn(tableName, columnName);
            }
        }

        /// <summary>
        /// Retorna true se a tabela de saída existir para a UF e o ambiente informado
        /// </summary>
        /// <param name="uf"></param>
        /// <param name="tpAmb"></param>
        /// <returns></returns>
        public bool ExistOutput(string uf, string tpAmb)
        {
            // Answers, through the DAO, whether an output exists for the given state and ambient
            // strings.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.ExistOutput(uf, tpAmb);
            }
        }

        /// <summary>
        /// Cria as colunas de QR Code do Banco
        /// </summary>
        public void CreateQrCodeColumnsCTe()
        {
            // Schema helper that asks the DAO to create the CT-e QR code columns, with no
            // transaction here.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                connDAO.CreateQrCodeColumnsCTe();
            }
        }

        // Chamada de criacao de colunas de Conexão de Saída (OUTPUT CONNECTION)
        public void CreateOutputNFe(string tpAmb)
        {
            // Schema helper for NF-e output columns, parameterised only by the ambient string.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                connDAO.CreateOutputNFe(tpAmb);
            }
        }

        /// <summary>
        /// Cria as colunas de QR Code do Banco
        /// </summary>
        public void CreateQrCodeColumnsMDFe()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                connDAO.CreateQrCodeColumnsMDFe();
            }
        }

        /// <summary>
        /// Atualiza as colunas de QR Code do Banco
        /// </summary>
        public void UpdateQrcodeColumnsMDFe()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                connDAO.UpdateQrcodeColumnsMDFe();
            }
        }


		#region MDF-e
		/// <summary>
		/// Retorna todas as conexões Mdfe configuradas no sistema
		/// </summary>
		/// <returns>Dataset com as conexões</returns>
		public DataSet FindAllMdfeConnections()
		{
			// The MDF-e DataSet list uses the default provider, while the typed lists and the UF
			// and id lookups below go through GetProvider.
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindAllMdfeConnections();
			}
		}

		/// <summary>
		/// Retorna todas as conexões MDFe por UF
		/// configuradas no sistema
		/// </summary>
		/// <param name="UF"></param>
		/// <returns></returns>
		public List<MdfeConnectionVO> FindAllMdfeConnectionsByUF(string UF, string tpAmb)
		{
			// Mirrors FindAllNfeConnectionsByUF, with the state and ambient strings passed
			// unconverted.
			IProvider provider = GetProvider();

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindAllMdfeConnectionsByUF(UF, tpAmb);
			}
		}


		/// <summary>
		/// Retorna todas as conexões Mdfe configuradas no sistema
		/// </summary>
		/// <returns></returns>
		public List<MdfeConnectionVO> GetAllMdfeConnections()
		{
			IProvider provider = GetProvider();		

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.GetAllMdfeConnections();
			}
		}

		/// <summary>
		/// Retorna todas as conexões CTe configuradas no sistema
		/// </summary>
		/// <returns></returns>
		public List<CteConnectionVO> GetAllCteConnections()
		{
			IProvider provider = GetProvider();

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.GetAllCteConnections();
			}
		}

		/// <summary>
		/// Insere uma nova conexao MDF-e no sistema
		/// </summary>
		/// <param name="mdfeConnection">Conexao MDF-e</param>
		/// 
		public void InsertMdfeConnection(MdfeConnectionVO mdfeConnection)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.AddMdfeConnection(mdfeConnection);
				provider.CommitTransaction(trans);
			}

		}

		/// <summary>
		/// Retorna uma conexao MDFe do sistema pelo id
		/// </summary>
		/// <param name="id">id da conexao</param>
		/// <returns>MdfeConnectionVO</returns>
		public MdfeConnectionVO FindMdfeByCode(int id)
		{
			IProvider provider = GetProvider();

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindMdfeByCode(id);
			}
		}


		/// <summary>
		/// Retorna uma Conexao de Saída: parametros informados via API
		/// </summary>
		/// <param name="version">Versão da Conexao</param>
		/// <param name="ufCode">Código do Estado</param>
		/// <param name="ambType">Código do Ambiente</param>
		/// <returns>Retorna a conexao de output</returns>
		public MdfeConnectionVO FindMdfeByCabUFAmbient(string version, int ufCode, int ambType, bool isCancel)
        {
            // This four-argument overload ignores ConnectionData and uses the default provider,
            // unlike the ProcessorEnum overload in the CT-e region.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindMdfeByCabUFAmbient(version, ufCode, ambType, isCancel);
            }
        }

		/// <summary>
		/// Retorna a conexão MDF-e pela versão, UF e ambiente do documento
		/// </summary>
		/// <param name="job"></param>
		/// <param name="tpEmis"></param>
		/// <param name="version"></param>
		/// <param name="ufCode"></param>
		/// <param name="ambType"></param>
		/// <param name="isCancel"></param>
		/// <returns></returns>
		public MdfeConnectionVO GetMdfeConnection(TorrelioEntryJobVO job, string tpEmis, string version, string ufCode, string ambType, bool isCancel)
		{
			// The lookup uses only version, ufCode, ambType and isCancel. The two codes go through
			// Convert.ToInt32, so null becomes 0 and non-numeric text throws FormatException.
			return this.FindMdfeByCabUFAmbient(version, Convert.ToInt32(ufCode), Convert.ToInt32(ambType), isCancel);
		}

		/// <summary>
		/// Atualiza uma Conexao conexao MDF-e do sistema
		/// </summary>
		/// <param name="mdfeConnection">Conexao</param>
		public void UpdateMdfeConnection(MdfeConnectionVO mdfeConnection)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.SetMdfeConnection(mdfeConnection);
				provider.CommitTransaction(trans);
			}

			// MDF-e connections are refreshed only in the outgoing cache, unlike NF-e and CT-e.
			OutCacheUpdater.UpdateSefazOutputConnection(mdfeConnection);
		}

		/// <summary>
		/// Remove uma conexao MDF-e do sistema
		/// </summary>
		/// <param name="id">Id da conexao Mdfe</param>
		public void RemoveMdfeConnections(int id)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.RemoveMdfeConnection(id);
				provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Verifica os campos obrigatorios da conexao destino Mdfe
		/// </summary>
		/// <param name="mdfeConnection">Conexao Mdfe VO</param>
		public void CheckMdfeConnection(MdfeConnectionVO mdfeConnection)
        {
            // Checks name, ambient, state and offline time, then requires synchronous receipt,
            // consultation, status, events and QR code services. Unclosed-document consultation
            // and DF-e consultation are optional.
            if (string.IsNullOrEmpty(mdfeConnection.name))
                throw new BusinessException("O nome da conexão deve estar preenchido");

            if (mdfeConnection.AmbientType < 0)
                throw new BusinessException("O tipo de ambiente deve estar selecionado");

            if (mdfeConnection.Uf < 0)
                throw new BusinessException("O estado deve estar selecionado");

            // Offline time uses the same -1 sentinel and 3 to 60 minute range. No delay or cStat
            // count is checked for MDF-e.
            if (mdfeConnection.ConnectionOfflineTime != -1 && (mdfeConnection.ConnectionOfflineTime < 3 || mdfeConnection.ConnectionOfflineTime > 60))
                throw new BusinessException("O tempo para conexão offline ou instável deve ser de 3 à 60 minutos");

            if (string.IsNullOrEmpty(mdfeConnection.MdfeSynchronous))
                throw new BusinessException(WebServicePath.Replace("{0}", "recepção síncrona"));
            CheckURI(mdfeConnection.MdfeSynchronous, WebServiceSchema.Replace("{0}", "recepção síncrona"));
            CheckCabVersion(mdfeConnection.CabSynchronous, "recepção síncrona");

            if (string.IsNullOrEmpty(mdfeConnection.MdfeConsultation))
                throw new BusinessException(WebServicePath.Replace("{0}", "consulta"));
            CheckURI(mdfeConnection.MdfeConsultation, WebServiceSchema.Replace("{0}", "consulta"));
            CheckCabVersion(mdfeConnection.CabConsultation, "consulta");

            if (string.IsNullOrEmpty(mdfeConnection.MdfeStatus))
                throw new BusinessException(WebServicePath.Replace("{0}", "status"));
            CheckURI(mdfeConnection.MdfeStatus, WebServiceSchema.Replace("{0}", "status"));
            CheckCabVersion(mdfeConnection.CabStatus, "status");

            if (string.IsNullOrEmpty(mdfeConnection.MdfeEvent))
                throw new BusinessException(WebServicePath.Replace("{0}", "recepção de eventos"));
            // Only the events URL is checked here; its header is validated after the offline
            // message, so a bad message is reported before a bad events header.
            CheckURI(mdfeConnection.MdfeEvent, WebServiceSchema.Replace("{0}", "recepção de eventos"));

			string currValid = InputConnectionNameExpression.Replace(mdfeConnection.OfflineMsg,"");
			if (!InputConnectionNameExpression.IsMatch(mdfeConnection.OfflineMsg) || currValid.Length > 0)
				if (!string.IsNullOrEmpty(currValid))
					throw new BusinessException("Existe caractere(s) inválido(s) no campo Mensagem para WebService Offline(e-Integration)");


			// The events header is mandatory even though it is checked after the offline message.
			CheckCabVersion(mdfeConnection.CabEvents, "recepção de eventos");

            if (string.IsNullOrEmpty(mdfeConnection.MdfeQrcode))
                throw new BusinessException(WebServicePath.Replace("{0}", "Qrcode"));
            // The QR code URL may be http or https, and an empty header version passes.
            CheckURIHttp(mdfeConnection.MdfeQrcode, WebServiceSchema.Replace("{0}", "Qrcode"));
            CheckCabVersionQrCode(mdfeConnection.CabQrcode, "QrCode");

            // Optional services are validated only when their URLs are filled.
            if (!string.IsNullOrEmpty(mdfeConnection.MdfeConsultNotClosed))
            {
                CheckURI(mdfeConnection.MdfeConsultNotClosed, WebServiceSchema.Replace("{0}", "consulta de documentos não encerrados"));
                CheckCabVersion(mdfeConnection.CabConsultNotClosed, "consulta de documentos não encerrados");
            }

            if (!string.IsNullOrEmpty(mdfeConnection.MdfeConsultDFe))
            {
                CheckURI(mdfeConnection.MdfeConsultDFe, WebServiceSchema.Replace("{0}", "consulta DF-e"));
                CheckCabVersion(mdfeConnection.CabConsultDFe, "consulta DF-e");
            }

            if (!string.IsNullOrEmpty(mdfeConnection.MdfeSynchronous))
            {
                CheckURI(mdfeConnection.MdfeSynchronous, WebServiceSchema.Replace("{0}", "síncrono"));
                CheckCabVersion(mdfeConnection.CabSynchronous, "síncrono");
            }
        }

		#endregion

		/// <summary>
		/// Busca a conexão de lançamento
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public WayConnectionVO FindWayConnectionByCode(long id)
		{
			// Way-connection reads open the connection before creating the DAO.
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				WayConnectionVO retorno = connDAO.FindWayConnectionByCode(id);
				return retorno;
			}
		}

		/// <summary>
		/// Busca todas as conexões de lançamento
		/// </summary>
		/// <returns></returns>
		public List<WayConnectionVO> FindAllWayConnections()
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindAllWayConnections();
			}
		}

		/// <summary>
		/// Busca o DataSet com os campos de lançamento 
		/// </summary>
		/// <param name="masterTableName"></param>
		/// <param name="poolerDays"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		public DataSet FindFromMasterTable(string masterTableName, string poolerDays, TORRELIOWayFieldVO field)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				// An OracleConnection gets the provider's default transaction, since Oracle offers
				// no read-uncommitted level. Other databases read with ReadUncommitted and may see
				// uncommitted changes from other transactions.
				IDbTransaction trans = conn is OracleConnection ? provider.BeginTransaction(conn) :
                                                                  provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				// Only the field's ColumnName and Assertment reach the DAO, with poolerDays passed
				// as a string.
				DataSet retorno = connDAO.FindFromMasterTable(masterTableName, poolerDays, field.ColumnName, field.Assertment);
				// The commit closes the transaction before the result is returned; a DAO exception
				// skips it.
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Busca o DataSet a partir de uma conexão de lançamento 
		/// </summary>
		/// <param name="wayConnection"></param>
		/// <param name="filterValues"></param>
		/// <param name="creationDateFrom"></param>
		/// <param name="creationDateTo"></param>
		/// <param name="jobIdList"></param>
		/// <returns></returns>
		public DataSet FindFromMasterTable(WayConnectionVO wayConnection, IDictionary<string, object> filterValues, DateTime creationDateFrom,
											DateTime creationDateTo, long[] jobIdList)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans;
				// Same Oracle/ReadUncommitted split as the overload above, written as an if
				// statement.
				if (conn is OracleConnection)
					trans = provider.BeginTransaction(conn);
				else
					trans = provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				DataSet retorno = connDAO.FindFromMasterTable(wayConnection, filterValues, creationDateFrom, creationDateTo, jobIdList);
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Busca as chaves já preenchidas da tabela master, recupera status dos itens preenchidos
		/// </summary>
		/// <param name="logDocIds"></param>
		/// <param name="wayConnection"></param>
		/// <returns></returns>
		public Dictionary<long, string> GetDocumentKeys(List<long> logDocIds, WayConnectionVO wayConnection)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				// Every way-connection read from here on uses the same isolation choice and
				// commits before returning.
				IDbTransaction trans;
				if (conn is OracleConnection)
					trans = provider.BeginTransaction(conn);
				else
					trans = provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				Dictionary<long, string> retorno = connDAO.GetDocumentKeys(logDocIds, wayConnection);
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Busca a lista de status dos itens filhos de uma conexão de lançamento
		/// </summary>
		/// <param name="itemId"></param>
		/// <param name="wayConnection"></param>
		/// <returns></returns>
		public Dictionary<long, List<LogDocumentStatusEnum>> GetMasterTableItemStatus(long itemId, WayConnectionVO wayConnection)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans;
				if (conn is OracleConnection)
					trans = provider.BeginTransaction(conn);
				else
					trans = provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				Dictionary<long, List<LogDocumentStatusEnum>> retorno = connDAO.GetMasterTableItemStatus(itemId, wayConnection);
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Busca os ids dos documentos da conexão de lançamento
		/// </summary>
		/// <param name="wayConnection"></param>
		/// <returns></returns>
		public List<long> FindDocumentIdsFromChildTable(WayConnectionVO wayConnection, long masterId)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans;
				if (conn is OracleConnection)
					trans = provider.BeginTransaction(conn);
				else
					trans = provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				List<long> retorno = connDAO.FindDocumentIdsFromChildTable(wayConnection, masterId);
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Busca se o documento de lançamento tem parcela pendente
		/// </summary>
		/// <param name="logDocId"></param>
		/// <returns></returns>
		public bool GetWayDocumentParcelPending(long logDocId)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans;
				if (conn is OracleConnection)
					trans = provider.BeginTransaction(conn);
				else
					trans = provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				bool retorno = connDAO.GetWayDocumentParcelPending(logDocId);
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Busca o status da parcela pendente do documento de lançamento
		/// </summary>
		/// <param name="logDocId"></param>
		/// <returns></returns>
		public string GetWayDocumentParcelPendingStatus(long logDocId)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans;
				if (conn is OracleConnection)
					trans = provider.BeginTransaction(conn);
				else
					trans = provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				string retorno = connDAO.GetWayDocumentParcelPendingStatus(logDocId);
				provider.CommitTransaction(trans);
				return retorno;
			}
		}

		/// <summary>
		/// Insere a conexão de lançamento
		/// </summary>
		/// <param name="way"></param>
		public void InsertWayConnection(WayConnectionVO way)
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);

				// Way connections are written in a transaction at the provider's default
				// isolation, not ReadUncommitted.
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.InsertWayConnection(way);
				provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Atualiza a conexão de lançamento
		/// </summary>
		/// <param name="way"></param>
		public void UpdateWayConnection(WayConnectionVO way)
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);

				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.UpdateWayConnection(way);
				provider.CommitTransaction(trans);
			}

			// Way connections are refreshed only in the outgoing cache after the commit.
			OutCacheUpdater.UpdateOutputConnection(way);
		}

		/// <summary>
		/// Remove a conexão de lançamento
		/// </summary>
		/// <param name="way"></param>
		public void RemoveWayConnections(WayConnectionVO way)
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);

				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				// Deletion receives the whole WayConnectionVO, not an id.
				connDAO.DeleteWayConnection(way);
				provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Retorna se existe conexão de lançamento na listagem de JobIds
		/// </summary>
		/// <param name="jobIds"></param>
		/// <returns></returns>
		public bool HasWayConnectionByJobIds(int[] jobIds)
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				// True when the DAO counts at least one way connection for any of the job ids. The
				// result for an empty array depends on the DAO's count.
				long result = connDAO.CountWayConnectionsByJobIds(jobIds);
				return result > 0;
			}
		}
		#region File Output Connection
		/// <summary>
		/// File output connections use the default provider with the same read/write pattern.
		/// </summary>
		public DataSet FindAllFileOutputConnections()
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindAllFileOutputConnections();
			}
		}

		public void InsertFileOutputConnection(FileOutputConnectionVO fileConnection)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.InsertFileOutputConnection(fileConnection);
				provider.CommitTransaction(trans);
			}
		}

		public FileOutputConnectionVO FindFileOutputByCode(int id)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindFileOutputByCode(id);
			}
		}

		public void RemoveFileOutputConnection(int id)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.RemoveFileOutputConnection(id);
				provider.CommitTransaction(trans);
			}
		}

		public void UpdateFileOutputConnection(FileOutputConnectionVO fileOutput)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.UpdateFileOutputConnection(fileOutput);
				provider.CommitTransaction(trans);
			}

			// File outputs are refreshed only in the outgoing cache.
			OutCacheUpdater.UpdateOutputConnection(fileOutput);
		}

		public void CheckFileOutputConnection(FileOutputConnectionVO fileOutput)
		{
			// Only the name and the output directory path are required; the path is not checked
			// further.
			if (string.IsNullOrEmpty(fileOutput.name))
				throw new BusinessException("Nome da conexão deve estar preenchido");

			if (string.IsNullOrEmpty(fileOutput.OutputFilePath))
				throw new BusinessException("Endereço do diretório de destino deve ser informado");
		}
		#endregion

		#region Database Output Connection
		public DataSet FindAllDatabaseOutputConnections()
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindAllDatabaseOutputConnections();
			}
		}

		/// <summary>
		/// Single committed insert on the default provider; nothing is cached.
		/// </summary>
		public void InsertDatabaseOutputConnection(DataBaseOutputConnectionVO dbConnection)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.InsertDatabaseOutputConnection(dbConnection);
				provider.CommitTransaction(trans);
			}
		}

		public DataBaseOutputConnectionVO FindDatabaseOutputByCode(int id)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
				return connDAO.FindDatabaseOutputByCode(id);
			}
		}

		public void RemoveDatabaseOutputConnection(int id)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.RemoveDatabaseOutputConnection(id);
				provider.CommitTransaction(trans);
			}
		}

		public void UpdateDatabaseOutputConnection(DataBaseOutputConnectionVO dbOutput)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				provider.OpenConnection(conn);
				IDbTransaction trans = provider.BeginTransaction(conn);
				IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn, trans);
				connDAO.UpdateDatabaseOutputConnection(dbOutput);
				provider.CommitTransaction(trans);
			}

			OutCacheUpdater.UpdateOutputConnection(dbOutput);
		}

		public void CheckDatabaseOutputConnection(DataBaseOutputConnectionVO dbOutput)
		{
			if (string.IsNullOrEmpty(dbOutput.name))
				throw new BusinessException("Nome da conexão deve estar preenchido");

			// A result below 1 rejects the value-0 member and any member with a negative value, so
			// only providers with a positive underlying value pass.
			if (dbOutput.DataBaseProvider.CompareTo(Enum.ToObject(typeof(DBProviders), 0)) < 1)
				throw new BusinessException("O Sistema Gerenciador de Banco de Dados (SGBD) deve ser selecionado");

			if (string.IsNullOrEmpty(dbOutput.ConnectionString))
				throw new BusinessException("As informações de conexão com o banco devem ser configuradas");

			// Here ValidateDatabaseTableName returning false rejects the name, the opposite sense
			// from validateBDorTable in the COLD check, where true rejects.
			if (string.IsNullOrEmpty(dbOutput.TableName))
				throw new BusinessException("O nome da tabela de destino deve ser informado");
			else if (!uUtil.ValidateDatabaseTableName(dbOutput.TableName))
				throw new BusinessException("O nome da tabela está inválido. Não pode iniciar com número nem conter caracteres especiais e espaços");
		}
		#endregion
		
		#region common
		/// <summary>
		/// Message templates with one {0} slot for the service description. Filling "recepção"
		/// gives "O caminho do webservice de recepção deve estar preenchido".
		/// </summary>
		private static readonly string WebServicePath = "O caminho do webservice de {0} deve estar preenchido";
        private static readonly string WebServiceSchema = "O formato da url de {0} está incorreto";

        /// <summary>
        /// Requires exactly one digit, a dot and two digits. "4.00" passes; "4.0" and "10.00" fail
        /// the format check; "4,00" fails the character check first.
        /// </summary>
        private void CheckCabVersion(string cabVersion, string wsDescription)
        {
            if (!wsDescription.Equals("síncrono"))
            {
                wsDescription = "de " + wsDescription;
            }
            // The description already has its "de " prefix at this point, so an empty header for
            // "recepção" reads "webservice de recepção".
            if (string.IsNullOrEmpty(cabVersion))
                throw new BusinessException(string.Format("A versão do cabeçalho do webservice {0} deve estar preenchida", wsDescription));

            char[] charArray = cabVersion.ToCharArray();

            // Char.IsDigit also accepts non-ASCII digits. Those pass this loop and then fail the
            // [0-9] pattern, getting the format message.
            foreach (char i in charArray)
                if (!Char.IsDigit(i) && i != '.')
                    throw new BusinessException(string.Format("A versão do cabeçalho do webservice {0} contém caracteres não numéricos", wsDescription));

            string pattern = @"^[0-9]{1}\.[0-9]{2}$";

            // Because the pattern is anchored at both ends, a matching value is replaced by an
            // empty string, so only values that do not match throw.
            if (!Regex.IsMatch(cabVersion, pattern) || Regex.Replace(cabVersion, pattern, "").Length > 0)
                throw new BusinessException(string.Format("A versão do cabeçalho do webservice {0} deve estar no formado \"0.00\"", wsDescription));
        }

        /// <summary>
        /// Same rules as CheckCabVersion, except that an empty or null version passes and the
        /// message always reads "de" plus the description.
        /// </summary>
        private void CheckCabVersionQrCode(string cabVersion, string wsDescription)
        {
            if (!string.IsNullOrEmpty(cabVersion))
            {
                char[] charArray = cabVersion.ToCharArray();

                foreach (char i in charArray)
                    if (!Char.IsDigit(i) && i != '.')
                        throw new BusinessException(string.Format("A versão do cabeçalho do webservice de {0} contém caracteres não numéricos", wsDescription));

                string pattern = @"^[0-9]{1}\.[0-9]{2}$";

                if (!Regex.IsMatch(cabVersion, pattern) || Regex.Replace(cabVersion, pattern, "").Length > 0)
                    throw new BusinessException(string.Format("A versão do cabeçalho do webservice de {0} deve estar no formado \"0.00\"", wsDescription));
            }
        }
        #endregion

        /// <summary>
        /// Busca todos os ids de conexão por tabela de lançamento
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<long> FindAllConnectionIDsByTable(string tableName)
        {
            // Returns the connection ids the DAO finds for the given table name, on the default
            // database.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.FindAllConnectionIDsByTable(tableName);
            }
        }

        /// <summary>
        /// Busca a lista de XML de entrada
        /// </summary>
        /// <returns></returns>
        public List<string> GetEntryXML()
        {
            // Returns the entry XML strings from the DAO, without a transaction.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                return connDAO.GetEntryXML();
            }
        }


        #endregion

        /// <summary>
        /// Matches one allowed character at a time: a word character, colon, comma, hyphen or
        /// whitespace. The offline-message checks strip every match and treat any leftover as
        /// invalid. The single static instance is used by all three Check methods.
        /// </summary>
        private static readonly Regex InputConnectionNameExpression = new Regex("\\w|:|,|-|\\s");
    }
}

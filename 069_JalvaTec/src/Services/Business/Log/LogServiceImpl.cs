/*
 * Reads and writes the lot, event-lot, printed-document and document-action logs. Each public
 * method takes the shared provider from DatabaseContext.Instance, creates its own connection in a
 * using block, and binds an ILogDAO to that connection, optionally with a transaction, before
 * delegating the work to it. Some methods start and commit a transaction only when the connection
 * is an Informix IfxConnection; others always do; and the simple inserts and reads never do.
 * FindPrintedDocument carries the real logic: it matches pending print jobs against printed
 * documents, writes status and message rows, marks processes as processed, commits, and then calls
 * the print controller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using IBM.Data.Informix;

using log4net;

using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;

using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eFormsMessages;
using JalvaTec.Util.Log;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eForms.Services.Business.Log;

namespace JalvaTec.Services.Business.Log
{
    public class LogServiceImpl : ILogService, IBusinessService
    {
        /// <summary>
        /// These are static, so a single monitor object of each kind is shared by all instances and
        /// threads that use this service.
        /// </summary>
        public static object lockObjectProcess = new object();
        public static object lockObjectProcessChild = new object();

        #region 'LOG Lot'
        /// <summary>
        /// Retorna um lote pelo ID
        /// </summary>
        /// <param name="Lot">Objeto com dados do lote</param>
        /// <returns>Datatable com 1 linha e até 25 colunas</returns>
        public DataTable GetLot(LotVO Lot)
        {
            // Starts as an empty table, so the method returns an empty DataTable rather than null
            // if the assignment below is not reached.
            DataTable result = new DataTable();
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // For Informix, the read is wrapped in an explicit transaction on an opened
                // connection and committed afterward. For other providers, the connection is
                // passed to the DAO as created, with no explicit open and no transaction.
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction tran = provider.BeginTransaction(conn);

                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                    result = dao.GetLot(Lot);

                    provider.CommitTransaction(tran);
                }
                else
                {
                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                    result = dao.GetLot(Lot);
                }
            }

            return result;
        }

        /// <summary>
        /// Retorna os lotes de um determinado status
        /// </summary>
        /// <param name="status">Status do lote</param>
        public DataSet GetLots(LotStatus status, long connectionId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            // The DataSet is returned from inside the using block; it is a disconnected object, so
            // it stays readable after the connection is disposed.
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                return dao.GetLots(status, connectionId);
            }
        }

        /// <summary>
        /// Retorna o último lote que processou o processo informado
        /// </summary>
        /// <param name="status">Status do lote</param>
        /// <param name="processID">ID do processo buscado</param>
        public long GetLotByProcessID(LotStatus status, long processID)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                return dao.GetLotByProcessID(status, processID);
            }
        }

        /// <summary>
        /// ReadCommitted is used only by AddLot. The other methods call BeginTransaction without a
        /// level and get the provider's default.
        /// </summary>
        private IsolationLevel m_isoLevel = IsolationLevel.ReadCommitted;

        /// <summary>
        /// Insere um lote no Log.
        /// </summary>
        /// <param name="Lot">Lote a ser inserido</param>
        public void AddLot(LotVO Lot)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // Unlike the read and update methods, AddLot always opens the connection and runs
                // the insert in a transaction, whatever the provider.
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn, m_isoLevel);

                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                dao.AddLot(Lot);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Grava as alterações do Lote ao longo do processamento
        /// </summary>
        /// <param name="Lot">LotVO com os dados do lote em processamento</param>
        public void SetLot(LotVO Lot)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // Uses the same Informix-only transaction split as GetLot, so for other providers
                // the update runs without an explicit transaction.
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction tran = provider.BeginTransaction(conn);

                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                    dao.SetLot(Lot);

                    provider.CommitTransaction(tran);
                }
                else
                {
                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                    dao.SetLot(Lot);
                }
            }
        }

        /// <summary>
        /// Grava o status do lote
        /// </summary>
        /// <param name="lotId">ID do lote em processamento</param>
        /// <param name="newStatus">Novo status do lote</param>
        public void SetLotStatus(long lotId, LotStatus newStatus)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction tran = provider.BeginTransaction(conn);

                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                    dao.SetLotStatus(lotId, newStatus);

                    provider.CommitTransaction(tran);
                }
                else
                {
                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                    dao.SetLotStatus(lotId, newStatus);
                }
            }
        }
        #endregion

        #region 'LOG Events Lot'
        /// <summary>
        /// Retorna os lotes da tabela LotEvents
        /// </summary>
        /// <param name="jobIdList">Lista de JobIDs</param>
        public DataTable GetEventsLots(List<int> jobIdList)
        {
            // Starts as null, so the caller receives whatever the DAO returned, including null.
            DataTable result = null;
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction tran = provider.BeginTransaction(conn);

                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                    result = dao.GetEventsLots(jobIdList);

                    provider.CommitTransaction(tran);
                }
                else
                {
                    ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                    result = dao.GetEventsLots(jobIdList);
                }
            }

            return result;
        }

        /// <summary>
        /// Grava as alterações do Lote ao longo do processamento
        /// </summary>
        /// <param name="lot">Objeto com os dados do lote em processamento</param>
        public void SetEventsLot(EventLotVO lot)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // Always runs in a committed transaction, whatever the provider.
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                dao.SetEventsLot(lot);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Grava o status do lote
        /// </summary>
        /// <param name="lotId">ID do lote em processamento</param>
        /// <param name="newStatus">Novo status do lote</param>
        public void SetEventsLotStatus(long lotId, LotStatus newStatus)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                dao.SetEventsLotStatus(lotId, newStatus);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Desbloqueia eventos em processamento.
        /// </summary>
        /// <param name="executorId">ID do executor que será desbloqueado</param>
        public void ResetEventsLots(int executorId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // Resets only the event lots held by the given executor, inside one committed
                // transaction.
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                dao.ResetEventsLots(executorId);

                provider.CommitTransaction(tran);
            }
        }
        #endregion

        public void InsertPrintedDocument(LogDocPrintedVO objDocPrinted)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // The DAO receives an unopened connection and no transaction, as in AddAction and
                // the GetActions overloads.
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                dao.InsertPrintedDocument(objDocPrinted);
            }
        }

        public void FindPrintedDocument(List<PrintJobVO> jobs)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // A single transaction covers all three DAOs, so the removal of printed ids, the
                // log rows and the process status changes are committed together.
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                ILogDAO printedDAO = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn, tran);
                ILogDocumentDAO logDocdao = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, conn, tran);
                IProcessDAO processDAO = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, conn, tran);

                IDictionary<long, DateTime> datePrinted;
                // Passes the LogDocIDs of every pending job and gets back only those found
                // printed. datePrinted maps each returned id to its print time, so it must hold an
                // entry for every id in the result.
                long[] logDocIds = printedDAO.GetPrintedLogDocIds(GetLogDocIdsArray(jobs), out datePrinted);

                // When nothing has been printed, the method returns without committing, and the
                // caller's job list is left untouched.
                if (logDocIds.Length == 0) return;

                ILog log = LogFactory.Instance.GetLogger(LogFactory.PrintControl);

                // The printed ids are removed before the jobs are processed, inside the same
                // transaction.
                printedDAO.RemovePrintedLogDocIds(logDocIds);
                List<long> lst = new List<long>(logDocIds);

                List<KeyValuePair<PrintJobVO, NewProcessVO>> jobList = new List<KeyValuePair<PrintJobVO, NewProcessVO>>();

                // Removes from the caller's list each job whose LogDocID was found printed, so
                // only still-pending jobs remain. For example, with jobs 10, 11 and 12 and printed
                // ids {11}, jobs ends as 10 and 12 and jobList holds job 11.
                jobs.RemoveAll(delegate (PrintJobVO pj)
                {
                    if (lst.Contains(pj.LogDocID))
                    {
                        LogDocumentStatusVO lds = new LogDocumentStatusVO();
                        LogDocumentMessageVO ldm = new LogDocumentMessageVO();

                        // Both rows carry the same print time, taken from datePrinted. This lookup
                        // throws if the DAO returned an id without a date.
                        FillLogDocumentStatus(lds, pj, datePrinted[pj.LogDocID]);
                        FillLogDocumentMessage(ldm, pj, log, datePrinted[pj.LogDocID]);

                        logDocdao.InsertLogMessage(ldm);
                        logDocdao.InsertLogMessageStatus(lds);
                        // The process is read before SetProcessStatus, so the object passed on to
                        // CallPrint reflects the process state before it is marked Processed.
                        NewProcessVO process = processDAO.GetProcess(pj.ProcessID);

                        jobList.Add(new KeyValuePair<PrintJobVO, NewProcessVO>(pj, process));
                        processDAO.SetProcessStatus(pj.ProcessID, NewProcessStatus.Processed);
                        logDocdao.UpdateLastInteraction(lds.DocumentId, lds.StatusDate);

                        return true;
                    }
                    return false;
                });

                // The commit happens before any print call, so the log and status writes are
                // stored before printing starts, and an exception from CallPrint cannot undo them.
                provider.CommitTransaction(tran);

                foreach (var j in jobList)
                {
                    // Calls PrintControl for each job that was removed, passing the process read
                    // for that job inside the transaction.
                    PrintControl.Instance.CallPrint(j.Key, true, j.Value);
                }

                jobList = null;
            }
        }

        /// <summary>
        /// The numeric job Kind is cast straight to LogDocumentStatusEnum, so Kind must hold one of
        /// that enum's values.
        /// </summary>
        private void FillLogDocumentStatus(LogDocumentStatusVO lds, PrintJobVO pj, DateTime datePrinted)
        {
            lds.DocumentId = pj.LogDocID;
            lds.Kind = (LogDocumentStatusEnum)pj.Kind;
            lds.ProcessId = pj.ProcessID;
            lds.StatusDate = datePrinted;
        }

        private void FillLogDocumentMessage(LogDocumentMessageVO ldm, PrintJobVO pj, ILog log, DateTime datePrinted)
        {
            // DocumentoImpresso is also the fallback when Kind matches none of the cases below.
            Messages msg = Messages.DocumentoImpresso;
            // The timestamp is appended only to the debug log line; MessageDesc stores the message
            // without it.
            string dateStr = " às " + datePrinted.ToString("dd/MM/yyyy HH:mm:ss");
            // PrintedInFS, PrintedInMDFeContingency and PrintedInOffline all map to the same
            // contingency message.
            switch ((LogDocumentStatusEnum)pj.Kind)
            {
                case LogDocumentStatusEnum.Printed:
                    msg = Messages.DocumentoImpresso;    
                    break;
                case LogDocumentStatusEnum.Reprinted:
                    msg = Messages.DocumentoReImpresso;
                    break;
                case LogDocumentStatusEnum.PrintedInFS:
                    msg = Messages.DocumentoImpressoContingencia;
                    break;
                case LogDocumentStatusEnum.PrintedInDPEC:
                    msg = Messages.DocumentoImpressoContingenciaEletronica;
                    break;
                case LogDocumentStatusEnum.PrintedInFSDA:
                    msg = Messages.DocumentoImpressoContingenciaFSDA;
                    break;
                case LogDocumentStatusEnum.PrintedInSVC:
                    msg = Messages.DocumentoImpressoContingenciaSVC;
                    break;
                case LogDocumentStatusEnum.PrintedInMDFeContingency:
                    msg = Messages.DocumentoImpressoContingencia;
                    break;
                case LogDocumentStatusEnum.PrintedInOffline:
                    msg = Messages.DocumentoImpressoContingencia;
                    break;
            }

            // The same msg.GetHashCode() value is used for the text lookup and stored in
            // MessageCode, so the stored code matches the text in MessageDesc.
            string message = MessageFactory.Geral.GetMessage(msg.GetHashCode());
            log.DebugFormat("{0} - Documento: {1}", message + dateStr, pj.DocumentKey);

            ldm.DocumentId = pj.LogDocID;
            ldm.MessageDate = datePrinted;
            ldm.Kind = JalvaTec.eFormsMessages.MessageFactoryType.DFE;
            ldm.MessageCode = msg.GetHashCode();
            ldm.ProcessId = pj.ProcessID;
            ldm.Status = StatusMessages.Sucesso;
            ldm.MessageDesc = message;
        }

        /// <summary>
        /// Builds an array with the same length and order as jobs. The delegate advances the
        /// captured index i, so jobs with LogDocIDs 7 and 9 give [7, 9].
        /// </summary>
        private long[] GetLogDocIdsArray(List<PrintJobVO> jobs)
        {
            long[] arr = new long[jobs.Count];

            int i = 0;
            jobs.ForEach(delegate (PrintJobVO pj) { arr[i] = pj.LogDocID; i++; });

            return arr;
        }

        #region'LogDocAction'

        /// <summary>
        /// Método que adiciona um registro na tabela LogDocAction
        /// </summary>
        /// <param name="logDocId">LogDocID do documento</param>
        /// <param name="kind">Tipo da ação</param>
        /// <param name="login">Login do usuário</param>
        /// <param name="domain">Domínio do usuário</param>
        public void AddAction(long logDocId, ActionEnum kind, string login, string domain)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // A single insert through the DAO on an unopened connection, with no transaction.
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                dao.AddAction(logDocId, kind, login, domain);
            }
        }

        /// <summary>
        /// Método que adiciona um registro na tabela LogDocAction
        /// </summary>
        /// <param name="processId">ID do processo</param>
        /// <param name="kind">Tipo da ação</param>
        /// <param name="login">Login do usuário</param>
        /// <param name="domain">Domínio do usuário</param>
        public void AddActionByProcessId(long processId, ActionEnum kind, string login, string domain)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                dao.AddActionByProcessId(processId, kind, login, domain);
            }
        }

        /// <summary>
        /// Método que retorna os registros da tabela de LogDocAction de um determinado documento
        /// </summary>
        /// <param name="logDocId">LogDocID do documento</param>
        /// <returns>Dataset com os registros da tabela</returns>
        public DataSet GetActions(long logDocId)
        {
            // Starts as null, so the caller receives whatever the DAO returned.
            DataSet ds = null;

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                ds = dao.GetActions(logDocId);
            }

            return ds;
        }

        /// <summary>
        /// Método que retorna os eventos de um determinado job , periodo , tipo de ação
        /// </summary>
        /// <returns>Dataset com os registros da tabela</returns>
        public DataSet GetActions(long[] jobIds, DateTime startDate , DateTime endDate, ActionEnum kind)
        {
            // Filters by job ids, a date range and an action kind; as with the other overload, the
            // result is whatever the DAO returned.
            DataSet ds = null;

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                ILogDAO dao = (ILogDAO)provider.GetDAO(DAOConst.LogDAO, conn);
                ds = dao.GetActions(jobIds, startDate , endDate, kind);
            }

            return ds;
        }

        #endregion
    }
}

/*
 * Queries and resets process rows in TBPROCESS and lot rows in TBLOT, TBLOTS and TBPROCESSLOTS.
 * Every statement runs on the base DAO's shared dbConnection, dbTransaction and dbProvider, so it
 * joins the caller's transaction. SQL text is built with string.Format: the provider's parameter
 * prefix fills the {0}-style slots, and on SQL Server only, hints such as WITH(NOLOCK) or
 * WITH(ROWLOCK) are spliced in. Reset methods move rows from InProcessing back to NotProcessed for
 * a set of kinds, a job or a set of executors. Lookups return DataTables, parenthesized id lists
 * or VO lists, and kinds and statuses are written as the enums' numeric codes.
 */
using log4net;
using TORRELIO.Space.Base.Domain;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.Core
{
    ///<summary>
    /// Status CRUD no Banco de Dados para os Processamentos(agendamentos).
    ///</summary>
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO, IDatabaseDAO
    {
        #region Properties
        /// <summary>
        /// Returns the pending-entry SELECT template that GetPendingEntryProcess fills: {0} with
        /// the prefixed job id parameter names, {1} with the NotProcessed code and {2} with the
        /// entry kinds. The template may be repeated several times and joined by UNION ALL, so it
        /// is used as a whole SELECT that can be chained.
        /// </summary>
        public abstract string GetPendingEntryQuery();

        #endregion

        #region Methods
        /// <summary>
        /// Processos B2B e de alertas em Processamento que não foram ainda processados.
        /// Ao iniciar os serviços, este processo retorna os processos para serem
        /// processados na próxima rodada
        /// </summary>
        public void ReturnB2BProcessStatusToNotProcessed()
        {
            // Kinds are inlined as literal numbers, not as parameters; the six codes are joined as
            // "a,b,c,d,e,f" and placed inside KIND IN (...).
            string idsB2B = string.Format("{0},{1},{2},{3},{4},{5}", ProcessorEnum.B2B.GetHashCode(), ProcessorEnum.B2BEvent.GetHashCode(), ProcessorEnum.EmailEventNotify.GetHashCode(), ProcessorEnum.FSDAPrintBlockAlert.GetHashCode(), ProcessorEnum.FSDAPrintBlockComunicationOnlineAlert.GetHashCode(), ProcessorEnum.B2BTicket.GetHashCode());

            // Only rows still marked InProcessing are changed; rows in any other status keep it.
            string sql = string.Format("UPDATE TBPROCESS SET PROCESSSTATUS = " + dbProvider.DBParameterPrefix() + "PROCESSSTATUSNEW WHERE " +
                                       "KIND IN (" + idsB2B + ") AND PROCESSSTATUS = " + dbProvider.DBParameterPrefix() + "PROCESSSTATUS");

            DataBaseParameters commandParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            commandParameters.Add("PROCESSSTATUSNEW", NewProcessStatus.NotProcessed.GetHashCode());
            commandParameters.Add("PROCESSSTATUS", NewProcessStatus.InProcessing.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, commandParameters, false);
        }

        /// <summary>
        /// Retorna os não da Kinds. Todos processos, com exceção dos registros de lote, que é usado pelo reprocessador de lotes.
        /// </summary>
        protected string GetNoRecoveryIDs()
        {
            // Builds a parenthesized literal list ready for an IN clause, such as "(r,n,c,...)".
            // Each of the three helper results at the end is appended after a comma, so each is
            // expected to return a non-empty comma-separated list.
            string ds = "(" + ProcessorEnum.Registry.GetHashCode().ToString();
            ds += "," + ProcessorEnum.NFeReceive.GetHashCode().ToString();
            ds += "," + ProcessorEnum.CTeReceive.GetHashCode().ToString();
            ds += "," + ProcessorEnum.FormsReceive.GetHashCode().ToString();
            ds += "," + ProcessorEnum.EPECPrint.GetHashCode().ToString();
            ds += "," + ProcessorEnum.ColdUpdateVoided.GetHashCode().ToString();
            ds += "," + ProcessorEnum.ColdUpdateReplaced.GetHashCode().ToString();
            ds += "," + ProcessorEnum.B2B.GetHashCode().ToString();
            ds += "," + ProcessorEnum.B2BEvent.GetHashCode().ToString();
            ds += "," + ProcessorEnum.B2BDirectory.GetHashCode().ToString();
            ds += "," + ProcessorEnum.B2BEventDirectory.GetHashCode().ToString();
            ds += "," + ProcessorEnum.ColdUpdateRelated.GetHashCode().ToString();
            ds += "," + ProcessorEnum.NFeConsult.GetHashCode().ToString();
            ds += "," + ProcessorEnum.CTeConsult.GetHashCode().ToString();
            ds += "," + ProcessorEnum.NFeAbort.GetHashCode().ToString();
            ds += "," + ProcessorEnum.CTeAbort.GetHashCode().ToString();
            ds += "," + ProcessorEnum.NFeAdjust.GetHashCode().ToString();
            ds += "," + ProcessorEnum.MDFeAdjust.GetHashCode().ToString();
            ds += "," + ProcessorEnum.RegistryEvent.GetHashCode().ToString();  
            ds += "," + GetIntegrationProcessTypes();  
            ds += "," + GetEventIntegrationProcessTypes();
            ds += "," + GetEventsProcessTypes();           
            return ds + ")";
        }

        /// <summary>
        /// Retorna os processorType de eventos.
        /// </summary>
        protected string GetEventsProcessTypes()
        {
            // Returns the codes without parentheses so callers such as GetNoRecoveryIDs can splice
            // them into a larger list.
            string processTypes = ProcessorEnum.NFeCCe.GetHashCode().ToString() + "," +
                                  ProcessorEnum.NFeCancelEvent.GetHashCode().ToString() + "," +
                                  ProcessorEnum.NFeEPECEvent.GetHashCode().ToString() + "," +
                                  ProcessorEnum.ColdSendEvent.GetHashCode().ToString() + "," +
                                  ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent.GetHashCode().ToString() + "," +
                                  ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent.GetHashCode().ToString() + "," +
                                  ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent.GetHashCode().ToString() + "," +
                                  ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent.GetHashCode().ToString();
            return processTypes;
        }

        /// <summary>
        /// Encontra os registro processados de documento ou de evento de documento. Filtro por DataInicial, chave do Documento, JobId
        /// </summary>
        public virtual DataTable FindProcessed(DatabaseManagementFilterVO filter, bool isJobEntry)
        {
            // On SQL Server, slot {3} puts a NOLOCK hint on TBPROCESSDATA; other providers get
            // nothing there.
            string provider = dbProvider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;

            // SQL sem UNION
            string selectProcessed = @"SELECT P.PROCESSID, P.JOBID, R.JOBNAME, P.STARTDATE, PD.PROCESSFILENAME, PD.DOCUMENTLEGACY
                           FROM TBPROCESS P
                           INNER JOIN TBPROCESSDATA PD {3} ON PD.PROCESSDATAID = P.PROCESSDATAID
                           INNER JOIN
                                (SELECT DISTINCT P.REGISTRYPROCESSID, J.JOBNAME
                                FROM TBPROCESS P
                                INNER JOIN TBLOGDOCUMENT LD ON LD.LOGDOCID = P.LOGDOCID
                                INNER JOIN TBNDDJOB J ON J.ID = P.JOBID
                                WHERE
                                {1}
                                AND P.STARTDATE >= {0}DATE_MIN AND P.STARTDATE <= {0}DATE_MAX) R ON P.PROCESSID = R.REGISTRYPROCESSID                                 
                           WHERE
                           P.KIND IN ({2}) AND
                           (P.PROCESSSTATUS IN (0, 1))";

            // Template slots are {0} the parameter prefix, {1} the filter text built in temp, {2}
            // the outer KIND list and {3} the lock hint. The inner subquery collects the distinct
            // REGISTRYPROCESSID values of processes inside the date window and filter. The outer
            // query then returns those registry processes themselves.
            string pm;
            int i;

            // The two dates are bound as parameters; everything added to temp below is inlined as
            // literal numbers.
            DataBaseParameters commandParameters = new DataBaseParameters(dbProvider);
            commandParameters.Add("DATE_MIN", filter.ProcessStartDate);
            commandParameters.Add("DATE_MAX", filter.ProcessEndDate);

            string temp = string.Empty;
            string jobIds = string.Empty;

            // JobIds must hold at least one id. The loop leaves a trailing comma, so [3,7] gives
            // "3,7,", which Remove trims to "3,7"; with no ids, Remove gets index -1 and throws.
            for (i = 0; i < filter.JobIds.Count; i++)
            {
                jobIds = jobIds + filter.JobIds[i].ToString() + ",";
            }

            jobIds = jobIds.Remove(jobIds.Length - 1);
            temp += string.Format(" J.ID IN ({0})", jobIds);

            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                // After its prefix is removed, the key is sliced at fixed offsets. Fourteen
                // characters from index 6 go to GetParamsCNPJAlfa, then 2 from 20, 3 from 22, 9
                // from 25 and 1 from 34 give model, series, number and emission type. A key
                // shorter than 35 characters throws in Substring, and non-numeric slices throw in
                // Convert.
                string valueFilterDocoumentKey = Extension.RemoveDocumentKeyPrefix(filter.DocumentKey);
                CNPJCPFAlfanumerico xAlfa = HelperXml.GetParamsCNPJAlfa(valueFilterDocoumentKey.Substring(6, 14));

                int docModel = Convert.ToInt32(valueFilterDocoumentKey.Substring(20, 2));
                int docSerie = Convert.ToInt32(valueFilterDocoumentKey.Substring(22, 3));
                long docNumber = Convert.ToInt64(valueFilterDocoumentKey.Substring(25, 9));
                int docEmissionType = Convert.ToInt32(valueFilterDocoumentKey.Substring(34, 1));

                // When GetParamsCNPJAlfa returns null, each of the three parts falls back to its
                // type's default through GetValueOrDefault.
                temp += " AND LD.CNPJEMITBASE = " + (xAlfa?.CnpjBase).GetValueOrDefault();
                temp += " AND LD.CNPJEMITORDEM = " + (xAlfa?.CnpjOrdem).GetValueOrDefault();
                temp += " AND LD.CNPJEMITDV = " + (xAlfa?.CnpjDv).GetValueOrDefault(); 
                temp += " AND LD.DOCUMENTNUMBER = " + docNumber;
                temp += " AND LD.SERIE = " + docSerie;
                temp += " AND LD.EMISSIONTYPE = " + docEmissionType;
                temp += " AND LD.MODEL = " + docModel;
            }

            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                // Each range item becomes one OR branch inside a single parenthesized group. An
                // item whose ValueNumeric exceeds InitField.iNumberOpt becomes an equality; any
                // other item becomes a BETWEEN on its min and max. Two items give a shape like
                // "(LD.DOCUMENTNUMBER = 10 OR (LD.DOCUMENTNUMBER BETWEEN 20 AND 30))".
                temp += " AND (";

                List<JalvaTec.Services.Business.LogDocument.RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);

                int ii = 0;

                foreach (RangeFilterItem item in items)
                {
                    if (ii > 0) temp += " OR ";

                    if (item.ValueNumeric > InitField.iNumberOpt)
                    {
                        temp += "LD.DOCUMENTNUMBER = " + item.ValueNumeric;
                    }
                    else
                    {
                        temp += string.Format("(LD.DOCUMENTNUMBER BETWEEN {0} AND {1})", item.MinValueNumeric, item.MaxValueNumeric);
                    }

                    ii++;
                }

                temp += ") ";

                // A Serie of -1 or below adds no series test, and the series test is added only
                // together with a number range.
                if (filter.Serie > -1)
                    temp += "AND LD.SERIE = " + filter.Serie;


            }

            if (!string.IsNullOrEmpty(filter.FileName))
            {
                // The backslash is escaped first so that the escapes added next for % and _ are
                // not doubled. With ESCAPE '\' the name then matches literally; for example a_b
                // becomes a\_b. This rewrites the caller's filter.FileName in place.
                filter.FileName = filter.FileName.Replace("\\", "\\\\");
                filter.FileName = filter.FileName.Replace("%", "\\%");
                filter.FileName = filter.FileName.Replace("_", "\\_");

                // This condition is appended after the template's outer WHERE, so it filters the
                // outer query. The column is lower-cased and compared against a lower-cased
                // pattern, which makes the match case-insensitive.
                selectProcessed += " AND LOWER(PD.PROCESSFILENAME) LIKE {0}FILENAME";
                selectProcessed += " ESCAPE '\\'";
                commandParameters.Add("FILENAME", "%" + filter.FileName.ToLower() + "%");
            }

            // isJobEntry switches the job kinds tested in the subquery and, through slot {2}, the
            // outer process kinds: 99 alone or 99 and 199.
            temp += (isJobEntry) ? " AND (J.KIND = 9 OR J.KIND = 10 OR J.KIND = 11)" :
                    " AND (J.KIND = 0 OR J.KIND = 1 OR J.KIND = 2 OR J.KIND = 3 OR J.KIND = 4 OR J.KIND = 5 OR J.KIND = 7)";

            // ORDER BY is added last so it follows any file name condition.
            selectProcessed += " ORDER BY P.STARTDATE DESC";

            // selectProcessed already contains {0}FILENAME when a name was given, so this same
            // Format call resolves it along with the other slots.
            pm = string.Format(selectProcessed.ToString(), dbProvider.DBParameterPrefix(), temp, (isJobEntry) ? "99" : "99, 199", provider);
            DataSet detailsDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, pm, commandParameters);

            return detailsDataSet.Tables[0];
        }

        /// <summary>
        /// Encontra os lotes processados de documento ou de evento de documento. Filtro por DataInicial, chave do Documento, JobId
        /// </summary>
        public DataTable FindLots(DateTime startDate, int jobId, long lotId)
        {
            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);

            string selectText = "SELECT LOTID, RECEPTION, LOTDATE, JOBID FROM TBLOT WHERE ";

            // A lotId of -1 or below switches to searching by date and job. Only that branch
            // orders the rows, with the newest lot id first.
            if (lotId > -1)
            {
                selectText += "LOTID = {0}LOTID";
                databaseParameters.Add("LOTID", lotId);
            }
            else
            {
                selectText += "LOTDATE >= {0}DATE_MIN AND JOBID = {0}JOBID ORDER BY LOTID DESC";
                databaseParameters.Add("DATE_MIN", startDate);
                databaseParameters.Add("JOBID", jobId);
            }

            selectText = string.Format(selectText, dbProvider.DBParameterPrefix());
            DataSet detailsDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectText.ToString(), databaseParameters);

            return detailsDataSet.Tables[0];
        }

        /// <summary>
        /// Encontra os lotes processados de documento ou de evento de documento. Filtro por DataInicial, chave do Documento, JobId
        /// </summary>
        public DataTable FindLotsEvents(DateTime startDate, int jobId, long lotId)
        {
            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);

            // One lot can join many processes, events and documents. The GROUP BY over every
            // selected column below collapses repeated rows, working like a DISTINCT.
            string selectText = @"SELECT TBLOTS.LOTID, TBLOTS.CREATEDATE,
       TBEVENT.TPEVENTO, TBEVENT.NSEQ, TBPROCESS.PROCESSDATAID,
        TBLOGDOCUMENT.ACCESSKEY, TBLOTS.JOBID
  FROM TBLOTS
  INNER JOIN TBPROCESSLOTS ON TBLOTS.LOTID = TBPROCESSLOTS.LOTID
   INNER JOIN TBPROCESS
    ON TBPROCESSLOTS.PROCESSID = TBPROCESS.PROCESSID
  INNER JOIN TBEVENT
      ON TBPROCESS.PROCESSDATAID = TBEVENT.PROCESSDATAID
  INNER JOIN TBLOGDOCUMENT
	ON TBEVENT.LOGDOCID = TBLOGDOCUMENT.LOGDOCID
 WHERE ";

            // This is the same choice as in FindLots: a non-negative lotId looks up one lot, and
            // otherwise CREATEDATE and JOBID filter the lots.
            if (lotId > -1)
            {
                selectText += @" TBLOTS.LOTID = {0}LOTID ";
                databaseParameters.Add("LOTID", lotId);
            }
            else
            {
                selectText += @"TBLOTS.CREATEDATE >= {0}DATE_MIN AND TBLOTS.JOBID = {0}JOBID ";
                databaseParameters.Add("DATE_MIN", startDate);
                databaseParameters.Add("JOBID", jobId);
            }

            selectText += " GROUP BY TBLOTS.LOTID, TBLOTS.CREATEDATE, TBEVENT.TPEVENTO, TBEVENT.NSEQ, TBPROCESS.PROCESSDATAID, ";
            selectText += " TBLOGDOCUMENT.ACCESSKEY, TBLOTS.JOBID ";
            selectText += " ORDER BY TBLOTS.LOTID DESC";

            selectText = string.Format(selectText, dbProvider.DBParameterPrefix());
            DataSet detailsDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectText.ToString(), databaseParameters);

            return detailsDataSet.Tables[0];
        }

        /// <summary>
        /// Encontra os processos de um lote.
        /// </summary>
        public string GetLotsProcessID(long lotId)
        {
            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);

            string selectText = @"SELECT PROCESSID
                             FROM TBPROCESSLOTS
                            WHERE LOTID = {0}LOTID
                         ORDER BY PROCLOTID ASC";

            databaseParameters.Add("LOTID", lotId);

            selectText = string.Format(selectText, dbProvider.DBParameterPrefix());
            DataSet detailsDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectText.ToString(), databaseParameters);

            // Ids are joined in PROCLOTID order into a parenthesized list for an IN clause, so ids
            // 5, 8 and 9 give "(5,8,9)". A lot with no rows returns the empty string instead, so
            // callers must check the result before splicing it.
            if (detailsDataSet != null && detailsDataSet.Tables.Count > 0 && detailsDataSet.Tables[0].Rows.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(detailsDataSet.Tables[0].Rows[0]["PROCESSID"].ToString());

                for (int i = 1; i < detailsDataSet.Tables[0].Rows.Count; i++)
                {
                    sb.Append("," + detailsDataSet.Tables[0].Rows[i]["PROCESSID"].ToString());
                }

                return "(" + sb.ToString() + ")";
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Atualiza ou cria estatísticas de Informix.
        /// implementado no DAL do Informix para executar comandos no Informix
        /// </summary>
        public virtual void UpdateInformixStatistics() { }

        /// <summary>
        /// Verifica se já existe um processamento com o LogDocId, a Kind e o Status informados.
        /// </summary>
        /// <param name="logDocId">LogDocId</param>
        public virtual bool HasProcess(long logDocId, ProcessorEnum processorType, NewProcessStatus status)
        {
            // All three of LogDocId, kind and status must match, and any count above zero counts
            // as found.
            string sql = "SELECT COUNT(*) FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND AND PROCESSSTATUS = {0}PROCESSSTATUS";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters commandParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            commandParameters.Add("LOGDOCID", logDocId);
            commandParameters.Add("KIND", processorType.GetHashCode());
            commandParameters.Add("PROCESSSTATUS", status.GetHashCode());

            // The scalar is converted through its string form, so any numeric type the provider
            // returns for COUNT(*) works as long as its text parses as an int.
            int records = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, commandParameters).ToString());

            return (records > 0);
        }

        /// <summary>
        /// Verifica se já existe um processamento de cancelamento de NF-e ou CT-e com o LogDocId informado
        /// </summary>
        /// <param name="logDocId">LogDocId</param>
        public bool HasNullifyProcess(long logDocId)
        {
            // Unlike HasProcess, the status is not checked: any NFe or CTe nullify process for the
            // document counts. The two kind codes are inlined as literals.
            string sql = "SELECT COUNT(*) FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN ({1}, {2})";
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), ProcessorEnum.NFeNullify.GetHashCode(), ProcessorEnum.CTeNullify.GetHashCode());

            DataBaseParameters commandParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            commandParameters.Add("LOGDOCID", logDocId);

            int records = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, commandParameters).ToString());

            return (records > 0);
        }

        /// <summary>
        /// Resetar os processos do Job conforme filtro de EventExecutorIds
        /// </summary>
        public void ResetProcessByEventExecutorId(List<int> eventExecutorIdList)
        {
            // Matches the jobs whose EVENTEXECUTORID is in the list.
            ResetProcess(eventExecutorIdList, "EVENTEXECUTORID");
        }

        /// <summary>
        /// Resetar os processos do Job conforme filtro de EntryExecutorIds
        /// </summary>
        public void ResetProcessByEntryExecutorId(List<int> entryExecutorIdList)
        {
            // Matches the jobs whose ENTRYEXECUTORID is in the list.
            ResetProcess(entryExecutorIdList, "ENTRYEXECUTORID");
        }

        /// <summary>
        /// Resetar os processos do Job conforme filtro de ExecutorIds
        /// </summary>
        public void ResetProcessByExecutorId(List<int> executorIdList)
        {
            // These executor ids are compared against the THREADID column of TBNDDJOB.
            ResetProcess(executorIdList, "THREADID");
        }

        /// <summary>
        /// Resetar os processos do Job conforme filtro de executorsIds
        /// </summary>
        private void ResetProcess(List<int> executorsIds, string executorColumnName)
        {
            // Column names come from the public wrappers as constants and are concatenated into
            // the SQL; each id is bound as its own parameter.
            List<string> executorParams = new List<string>(executorsIds.Count);
            var prefix = dbProvider.DBParameterPrefix();
            string sql = "UPDATE TBPROCESS {0} SET PROCESSSTATUS = {1}PROCESSSTATUSNEW WHERE PROCESSSTATUS = {1}PROCESSSTATUS AND JOBID IN " +
                         "(SELECT ID FROM TBNDDJOB {2} WHERE " + executorColumnName + " IN ({3}))";
           
            var comandParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            comandParams.Add("PROCESSSTATUSNEW", NewProcessStatus.NotProcessed.GetHashCode());
            comandParams.Add("PROCESSSTATUS", NewProcessStatus.InProcessing.GetHashCode());

            // Parameters are named EXECUTORID0, EXECUTORID1 and so on, so ids [4, 9] give an IN
            // list of prefix+EXECUTORID0,prefix+EXECUTORID1. The list should hold at least one id,
            // because an empty list leaves IN ().
            for (int i = 0; i < executorsIds.Count; i++)
            {
                var paramName = $"EXECUTORID{i}";
                comandParams.Add(paramName, executorsIds[i]);
                executorParams.Add(paramName);
            }

            var arrayExecutorParamsWithPrefix = string.Join(",",  executorParams.Select(x => prefix + x));

            bool useSqlServer = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider;
            // Slot {0} puts ROWLOCK on the updated table and slot {2} puts NOLOCK on the job
            // subquery, both on SQL Server only. Slot {1} is the prefix and slot {3} is the
            // parameter list.
            sql = string.Format(sql, useSqlServer ? "WITH(ROWLOCK)" : string.Empty, dbProvider.DBParameterPrefix(), useSqlServer ? "WITH(NOLOCK)" : string.Empty, arrayExecutorParamsWithPrefix); 

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, comandParams, false);
        }

        /// <summary>
        ///  Resetar os processos do Job de status Em Processamento para Não Processado.
        /// </summary>
        /// <param name="jobId">Id do Job</param>
        public void ResetProcess(long jobId)
        {
            bool useSqlServer = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider;

            string sql = @"UPDATE TBPROCESS {1}
                              SET PROCESSSTATUS = {0}PROCESSSTATUSNEW
                            WHERE JOBID = {0}JOBID
                              AND PROCESSSTATUS = {0}PROCESSSTATUS {2}";

            // On SQL Server the update gets a ROWLOCK hint and OPTION(RECOMPILE), so the plan is
            // built for this job id; other providers get the plain statement.
            sql = string.Format(sql,
                                dbProvider.DBParameterPrefix(),
                                useSqlServer ? "WITH(ROWLOCK)" : string.Empty,
                                useSqlServer ? "OPTION(RECOMPILE)" : string.Empty);

            DataBaseParameters commandParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            commandParameters.Add("PROCESSSTATUSNEW", NewProcessStatus.NotProcessed.GetHashCode());
            commandParameters.Add("JOBID", jobId);
            commandParameters.Add("PROCESSSTATUS", NewProcessStatus.InProcessing.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, commandParameters, false);
        }

        /// <summary>
        /// Retorna uma lista de processamentos pendentes para as kinds de legado e Job informados.
        /// </summary>
        /// <param name="jobIds">Ids dos Job</param>
        /// <returns>Lista com os objetos de processamento</returns>
        public List<NewProcessVO> GetPendingEntryProcess(List<int> jobIds)
        {
            string query = string.Empty;
            DataBaseParameters commandParameters = new DataBaseParameters(dbProvider);
            List<NewProcessVO> returnData = new List<NewProcessVO>();
            // Job ids are bound as parameters in packs of at most 500 per IN list. For example,
            // 1200 ids produce three copies of the template with 500, 500 and 200 parameters,
            // joined by UNION ALL.
            const int selectInPackMax = 500;

            var prefix = dbProvider.DBParameterPrefix();

            List<string> jobIdslParamNames = new List<string>(jobIds.Count);

            for (int i = 0; i < jobIds.Count; i++)
            {
                string paramName = $"JOBID{i}";
                commandParameters.Add(paramName, jobIds[i]);
                jobIdslParamNames.Add(paramName);
            }

            var sqlTemplate = GetPendingEntryQuery();

            // Up to 500 ids use one copy of the template, and no ORDER BY is added here.
            if (jobIds.Count <= selectInPackMax)
            {
                var jobIdsWithPrefix = string.Join(",", jobIdslParamNames.Select(x => prefix + x));
                query = string.Format(sqlTemplate, jobIdsWithPrefix, NewProcessStatus.NotProcessed.GetHashCode(), GetEntryProcessTypes());
            }
            else
            {
                // addUnion is true only for the first pack, so UNION ALL goes between packs and
                // never before the first one.
                var addUnion = true;
                var skip = 0;
                var arrayJobIdsWithPrefix = string.Join(",", jobIdslParamNames.Skip(skip).Take(selectInPackMax).Select(x => prefix + x));

                // The loop ends when Skip passes the end of the list and the joined string comes
                // back empty.
                while (arrayJobIdsWithPrefix.Any())
                {
                    if (addUnion) 
                        addUnion = false;
                    else
                        query += Environment.NewLine + " UNION ALL " + Environment.NewLine;

                    query += string.Format(sqlTemplate, arrayJobIdsWithPrefix, NewProcessStatus.NotProcessed.GetHashCode(), GetEntryProcessTypes());

                    skip += selectInPackMax;
                    arrayJobIdsWithPrefix = string.Join(",", jobIdslParamNames.Skip(skip).Take(selectInPackMax).Select(x => prefix + x));
                }

                // The combined result is ordered once, by PROCESSID, after the last pack.
                query += dbProvider is ConnectorSqlServerProvider ? " ORDER BY PROCESSID ASC OPTION(RECOMPILE)" : " ORDER BY PROCESSID ASC";
            }

            DataSet query1DataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, commandParameters);

            foreach (DataRow row in query1DataSet.Tables[0].Rows)
            {
                var process = new NewProcessVO();

                // Each row fills a new VO through FillProcess. The whole list then goes through
                // DeCompressProcessList, and that result is returned rather than returnData.
                FillProcess(row, process, false);

                returnData.Add(process);

            }

            List<NewProcessVO> decompress = DeCompressProcessList(returnData);

            return decompress;
        }

        #endregion
    }
}

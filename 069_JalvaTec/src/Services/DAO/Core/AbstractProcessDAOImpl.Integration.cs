/*
 * Reads and updates process records (TBPROCESS) together with their log-document statuses and
 * events. It selects processes for automatic reprocessing of rejected entry events, for EPEC
 * pending-sync retries and for scheduled integration. Each method builds SQL text with "{0}" or
 * interpolated parameter placeholders and fills a DataBaseParameters set. It then runs the query
 * through DataBaseHelper on the instance's shared dbConnection and dbTransaction and maps rows
 * into NewProcessVO through FillProcess, sometimes followed by DeCompressProcess. Job filters come
 * from GetJobWhereFilter, whose output still holds "{0}" and so must be added before the
 * String.Format that inserts the provider's parameter prefix. SQL Server table hints are dropped
 * for other providers, and long id lists are queried in chunks of at most 1000.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Provider;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO
    {
        /// <summary>
        /// Builds a comma-separated list of parameter placeholders, one per job id, and registers
        /// each id as a parameter. For example, jobIds [7, 9] with count 0 yield "{0}JOBID0,
        /// {0}JOBID1", add JOBID0=7 and JOBID1=9, and leave count at 2. The ref counter lets
        /// repeated calls on one parameter set keep numbering without name clashes. The "{0}" in
        /// the result must still be replaced with the provider prefix by the caller.
        /// </summary>
        private void GetJobWhereFilter(List<Int32> jobIds, ref DataBaseParameters parameters, out String jobWhereClausule, ref Int32 count)
        {
            // Verificando se possui a lista de parametro
            if (parameters == null)
                parameters = new DataBaseParameters(this.dbProvider);

            // Contruindo a lita de parâmetros e os parâmetros para a clausula WHERE
            jobWhereClausule = String.Empty;
            // An empty jobIds list leaves the clause as String.Empty and adds no parameters.
            for (Int32 i = 0; i < jobIds.Count; i++)
            {
                // The first item has no leading comma, so the result can be placed directly inside
                // "IN ( ... )".
                jobWhereClausule += (i == 0)? "{0}JOBID" + count.ToString(): ", {0}JOBID" + count.ToString();
                parameters.Add("JOBID" + count.ToString(), jobIds[i]);
                count++;
            }
        }

        /// <summary>
        ///     Obtém todos os eventos que se enquadram na regra de reincidência de evento.
        /// </summary>
        /// <param name="jobIds">Identificador da transmissão do documento fiscal</param>
        /// <param name="timeBetweenAttempts">Tempo entre os eventos de reincidência.</param>
        /// <param name="numberOfAttempts">Número máximo de eventos de reincidências para um mesmo evento.</param>
        /// <param name="processList">Eventos que se enquadram neste cenário.</param>
        public virtual void GetRejectedEntryEventProcess(List<Int32> jobIds, Int32 timeBetweenAttempts, Int32 numberOfAttempts, List<NewProcessVO> processList)
        {
            // DATESEARCH looks back (numberOfAttempts + 1) × timeBetweenAttempts hours. For
            // example, 3 attempts every 2 hours search events from the last 8 hours, which leaves
            // room for every allowed retry plus one more interval.
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider)
            {
                //Colocando os parametros obrigatorios
                { "DATESEARCH", DateTime.Now.AddHours((-(numberOfAttempts + 1) * timeBetweenAttempts)) },
                { "ENTRYCONFIRMEVENT", ProcessorEnum.NFeOperationConfirmEvent.GetHashCode() },
                { "ENTRYKNOWLEDGEEVENT", ProcessorEnum.NFeOperationKnowledgeEvent.GetHashCode() },
                { "ENTRYUNKNOWNEVENT", ProcessorEnum.NFeOperationUnknownEvent.GetHashCode() },
                { "ENTRYNOTCONFIRMEVENT", ProcessorEnum.NFeOperationNotConfirmedEvent.GetHashCode() },
                { "ENTRYSERVICEINDISAGREEMENTEVT", ProcessorEnum.CTeServiceDeliveryInDisagreementEvent.GetHashCode() },
                { "REJECTEDEVENTKIND", LogDocumentStatusEnum.RejectedEvent.GetHashCode() },
                { "REJECTEDKIND", LogDocumentStatusEnum.Rejected.GetHashCode() },
                { "AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode() },
                { "AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode() },
                { "AUTOREPROCESSBLOCKEDKIND", LogDocumentStatusEnum.AutoReprocessBlockedForAutoReprocessByMethodOld.GetHashCode() }

            };

            // Innermost level: processes of the five entry event kinds whose process data had an
            // event since DATESEARCH. Middle level: those that carry a Rejected or RejectedEvent
            // status. Outer level: drops log documents that already have an auto-reprocess,
            // auto-cancel-reprocess or blocked status, so a document is not picked again once it
            // has been queued or blocked.
            String selectSQL = @"SELECT * 
                          FROM(
                                SELECT PRO.PROCESSID, PRO.PROCESSDATAID, PRO.JOBID, PRO.LOGDOCID, PRO.PROCESSSTATUS, PRO.PRINTERID, PRO.STARTDATE, PRO.ENDDATE, PRO.KIND, PRO.CONNECTIONID, PRO.REGISTRYPROCESSID, PRO.DOCSEARCHPROTOCOL 
                                FROM TBPROCESS PRO WITH(NOLOCK) WHERE PROCESSID IN 
                                (
                                   SELECT PROCESSID FROM TBLOGDOCUMENTSTATUS LDS WITH(NOLOCK) WHERE LDS.PROCESSID IN 
                                   (
                                       SELECT PROCESSID FROM TBPROCESS WITH(NOLOCK) 
                                       WHERE PROCESSDATAID IN 
                                       (
                                           SELECT DISTINCT PROCESSDATAID FROM TBEVENT WITH(NOLOCK) WHERE EVENTDATE >= {0}DATESEARCH
                                       )
                                       AND KIND IN ({0}ENTRYCONFIRMEVENT, {0}ENTRYKNOWLEDGEEVENT, {0}ENTRYUNKNOWNEVENT, {0}ENTRYNOTCONFIRMEVENT, {0}ENTRYSERVICEINDISAGREEMENTEVT) 
                                       ";
            // The job kinds and the non-null ENTRYEXECUTORID are fixed in the SQL text rather than
            // passed as parameters.
            selectSQL += " AND JOBID IN (SELECT ID FROM TBNDDJOB WHERE KIND IN (9, 10, 11) AND ENTRYEXECUTORID IS NOT NULL)";
            // Narrows the search further to the given jobs, when any are passed.
            if (jobIds != null && jobIds.Count > 0)
            {
                Int32 jobCount = 0;
                String jobWhereClausule;
                // parameters is already created, so GetJobWhereFilter adds the JOBID entries to
                // the same set that carries the fixed parameters.
                GetJobWhereFilter(jobIds, ref parameters, out jobWhereClausule, ref jobCount);
                selectSQL += " AND JOBID IN (" + jobWhereClausule + ")";
            }
            // This fragment closes the innermost subquery opened above, so the job filter must be
            // appended before it to stay inside that subquery.
            selectSQL += @" )
						  	     AND KIND in ({0}REJECTEDEVENTKIND, {0}REJECTEDKIND)
                                )) TEMP
                           WHERE TEMP.LOGDOCID NOT IN (SELECT LOGDOCID 
							                           FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) 
							                           WHERE KIND IN ({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND, {0}AUTOREPROCESSBLOCKEDKIND))";

            // The "{0}" placeholders, including those returned by GetJobWhereFilter, become the
            // provider's parameter prefix here. Any literal braces added to the SQL text would
            // break this Format call.
            selectSQL = String.Format(selectSQL, this.dbProvider.DBParameterPrefix());
            // WITH(NOLOCK) is a SQL Server hint, so it is removed for any other provider to keep
            // the statement portable.
            selectSQL = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? selectSQL : selectSQL.Replace("WITH(NOLOCK)", string.Empty);
            
            // Obtendo os eventos
            DataSet data =
                 DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);

            // Preenchendo os dados retornados no banco para os processos
            foreach (DataRow row in data.Tables[0].Rows)
            {
                // Rows are appended to the caller's list, so entries already in processList stay
                // in place. Rows are added without DeCompressProcess.
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Add(process);
            }
        }

        /// <summary>
        ///     Obtém todos os eventos que se enquadram na regra de reincidência de evento.
        /// </summary>
        /// <param name="jobIds">Identificador da transmissão do documento fiscal</param>
        /// <param name="processList">Eventos que se enquadram neste cenário.</param>
        private void GetRejectedEntryEventSearchProcess(List<Int32> jobIds, List<NewProcessVO> processList)
        {
            String selectSQL = String.Empty;

            // For each log document, only the newest process (MAX PROCESSID) is kept among
            // processes that have the hard-coded status, one of the three entry-search kinds and a
            // RejectedEvent status. Log documents already marked for auto-reprocess,
            // auto-cancel-reprocess or blocked are then excluded.
            selectSQL = @"SELECT *
                                FROM ( 
                                        SELECT PROCESSID, PROCESSDATAID, JOBID, LOGDOCID, PROCESSSTATUS, PRINTERID, STARTDATE, ENDDATE, KIND, CONNECTIONID, REGISTRYPROCESSID, DOCSEARCHPROTOCOL 
                                        FROM TBPROCESS  WITH(NOLOCK)
                                        WHERE PROCESSID IN(
                                            SELECT MAX(PROCESSID)
                                            FROM TBPROCESS TP WITH(NOLOCK)
                                            WHERE PROCESSSTATUS = 2
                                            ";
            // The job restriction inside the subquery uses fixed kinds, the same as in
            // GetRejectedEntryEventProcess.
            selectSQL += " AND JOBID in (SELECT ID FROM TBNDDJOB WHERE KIND IN (9, 10, 11) AND ENTRYEXECUTORID IS NOT NULL)";
            // Because of GROUP BY LOGDOCID, a log document with several rejected searches
            // contributes only one process.
            selectSQL += @" AND KIND IN({0}ENTRYSEARCHEVENTSCTE, {0}ENTRYSEARCHEVENTSCTEOS, {0}ENTRYSEARCHEVENTSNFE)
                                 AND EXISTS(SELECT 1 FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) WHERE PROCESSID = TP.PROCESSID  AND KIND = {0}REJECTEDEVENTKIND)
                                 GROUP BY LOGDOCID
                             )) TEMP
                                WHERE TEMP.LOGDOCID NOT IN (SELECT LOGDOCID 
							                                FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK)
							                                WHERE KIND IN ({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND, {0}AUTOREPROCESSBLOCKEDKIND))";


            // The parameter set is built after the SQL text, but it must exist before
            // GetJobWhereFilter runs so the JOBID entries join it.
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider)
            {
                //Colocando os parametros obrigatorios
                { "REJECTEDEVENTKIND", LogDocumentStatusEnum.RejectedEvent.GetHashCode() },
                { "ENTRYSEARCHEVENTSCTE", ProcessorEnum.EntrySearchEventsCTe.GetHashCode() },
                { "ENTRYSEARCHEVENTSCTEOS", ProcessorEnum.EntrySearchEventsCTeOS.GetHashCode() },
                { "ENTRYSEARCHEVENTSNFE", ProcessorEnum.EntrySearchEventsNFe.GetHashCode() },
                { "AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode() },
                { "AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode() },
                { "AUTOREPROCESSBLOCKEDKIND", LogDocumentStatusEnum.AutoReprocessBlockedForAutoReprocessByMethodOld.GetHashCode() }
            };

            // Narrows the search further to the given jobs, when any are passed.
            if (jobIds != null && jobIds.Count > 0)
            {
                Int32 jobCount = 0;
                String jobWhereClausule;
                GetJobWhereFilter(jobIds, ref parameters, out jobWhereClausule, ref jobCount);
                // Here the job filter is appended to the outer WHERE and applies to TEMP.JOBID,
                // that is, after the newest process per document has been chosen.
                selectSQL += " AND TEMP.JOBID IN (" + jobWhereClausule + ")";
            }

            // The Format call runs after the job filter is appended, so the filter's "{0}" tokens
            // also get the prefix.
            selectSQL = String.Format(selectSQL, this.dbProvider.DBParameterPrefix());
            selectSQL = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? selectSQL : selectSQL.Replace("WITH(NOLOCK)", string.Empty);

            // Obtendo os eventos
            DataSet data =
               DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);


            // Preenchendo os dados retornados no banco para os processos
            foreach (DataRow row in data.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Add(process);
            }
        }

        /// <summary>
        /// Recupera o processo ainda não enviado aguardando auditor
        /// </summary>
        /// <returns> Lista dos processos </returns>
        public NewProcessVO GetSendProcessWaitingAuditorNFe(long logDocId, long jobId)
        {
            // Montando a codição de inclussão na query (Parâmetros)
            String prefix = this.dbProvider.DBParameterPrefix();
            // Looks up a send process for one log document and job that is still in the
            // WaitingAuditorNFe status.
            String selectSQL =
                $@"SELECT * FROM TBPROCESS WHERE LOGDOCID = {prefix}LOGDOCID AND JOBID = {prefix}JOBID AND PROCESSSTATUS = {prefix}PROCESSSTATUS AND KIND = {prefix}KIND";


            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("JOBID", jobId);
            parameters.Add("PROCESSSTATUS", NewProcessStatus.WaitingAuditorNFe.GetHashCode());
            parameters.Add("KIND", ProcessorEnum.NFeSend.GetHashCode());


            // Obtendo o processo
            DataSet data = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text,
                                                         selectSQL, parameters);
            // No match returns null rather than an empty object.
            if (data.Tables[0].Rows.Count == 0)
                return null;

            // Representação de uma linha
            DataRow row = data.Tables[0].Rows[0];

            NewProcessVO process = new NewProcessVO();
            this.FillProcess(row, process, false);

            // Only the first row is used; with no ORDER BY, the row picked when several match
            // depends on the database. The process is decompressed before it is returned.
            return this.DeCompressProcess(process);
        }

        /// <summary>
        /// Returns NFe send processes of a job that have an EPECPendingSync status inside the retry
        /// window, keeping only those whose rejection history allows another attempt. The SQL
        /// narrows the candidates, and each row's statuses are then checked in memory through
        /// GetLogDocumentStatusList.
        /// </summary>
        public List<NewProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts)
        {
            // Montando a codição de inclussão na query (Parâmetros)
            String prefix = this.dbProvider.DBParameterPrefix();
            // The join on LOGDOCID matches any status row of the document, not only those of this
            // process; the PROCESSSTATUS value is a fixed literal.
            String selectSQL =
                $@"SELECT P.* FROM TBPROCESS P INNER JOIN TBLOGDOCUMENTSTATUS LDS ON P.LOGDOCID = LDS.LOGDOCID
                WHERE P.JOBID = {prefix}JOBID AND P.KIND = {prefix}PROCESSKIND AND P.PROCESSSTATUS = 1 AND LDS.KIND = {prefix}STATUSKIND AND LDS.DATESTATUS >= {prefix}DATESTATUS";


            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);
            parameters.Add("PROCESSKIND", ProcessorEnum.NFeSend.GetHashCode());
            parameters.Add("STATUSKIND", LogDocumentStatusEnum.EPECPendingSync.GetHashCode());            

            // The window is attempts × interval in minutes plus 10 minutes per attempt. For
            // example, 3 attempts every 2 hours give 3×2×60 + 3×10 = 390 minutes back from now.
            int totalMinutes = (numberOfAttempts * timeBetweenAttempts * 60) + (numberOfAttempts * 10);
            parameters.Add("DATESTATUS", DateTime.Now.AddMinutes(-totalMinutes));

            // Obtendo o processo
            DataSet data = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text,
                                                         selectSQL, parameters);

            List<NewProcessVO> processList = new List<NewProcessVO>();

            if (data.Tables[0].Rows.Count > 0)
            {
                
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    // This runs one extra query per candidate row, reading that process's statuses
                    // by PROCESSID.
                    List<LogDocumentStatusVO> statusList = this.GetLogDocumentStatusList(Convert.ToInt64(row["PROCESSID"]));
                    // LastOrDefault depends on the order returned by the status query, which has
                    // no ORDER BY.
                    LogDocumentStatusVO logAux =  statusList.LastOrDefault(x => x.Kind == LogDocumentStatusEnum.Rejected);

                    if (logAux != null)
                    {
                        // All three conditions must hold. The latest rejection has CStat 468, the
                        // count of 468 rejections does not exceed numberOfAttempts (equal still
                        // passes), and that rejection is at least timeBetweenAttempts hours old.
                        // For example, with 3 attempts and 2 hours, a third 468 rejection from 3
                        // hours ago qualifies, but a fourth does not.
                        if (logAux.CStat == 468
                            && statusList.Count(x => x.CStat == 468) <= numberOfAttempts
                            && logAux.StatusDate <= DateTime.Now.AddHours(-timeBetweenAttempts))                            
                        {

                            NewProcessVO process = new NewProcessVO();
                            this.FillProcess(row, process, false);                            
                            processList.Add(this.DeCompressProcess(process));
                        }
                    }                    
                }                
            }

            return processList;
        }

        /// <summary>
        /// Loads every status row of one process into LogDocumentStatusVO objects, with only the
        /// id, date, kind and CStat columns filled. It returns an empty list when there are no
        /// rows.
        /// </summary>
        private List<LogDocumentStatusVO> GetLogDocumentStatusList(long processId)
        {
            string selectSQL = $"SELECT LOGDOCSTATUSID, DATESTATUS, KIND, CSTAT FROM TBLOGDOCUMENTSTATUS WHERE PROCESSID = {this.dbProvider.DBParameterPrefix()}PROCESSID";
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("PROCESSID", processId);
            DataSet data = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);

            List<LogDocumentStatusVO> logList = new List<LogDocumentStatusVO>();

            if (data.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in data.Tables[0].Rows)
                {
                    LogDocumentStatusVO log = new LogDocumentStatusVO();
                    // The status row id is stored in DocumentId.
                    log.DocumentId = Convert.ToInt64(item["LOGDOCSTATUSID"]);
                    log.StatusDate = Convert.ToDateTime(item["DATESTATUS"]);
                    log.Kind = (LogDocumentStatusEnum)Convert.ToInt32(item["KIND"]);
                    
                    // A NULL CSTAT leaves CStat at its default, so such rows never match a CStat
                    // comparison against 468.
                    if(!(item["CSTAT"] is DBNull))
                        log.CStat = Convert.ToInt32(item["CSTAT"]);
                    
                    logList.Add(log);
                }
            }

            return logList;
        }

        /// <summary>
        /// Sets the given status on processes that are currently AwaitingAuthorizationOrForbidden
        /// and belong to any of the listed log documents. Processes in other statuses are left
        /// unchanged.
        /// </summary>
        public void UpdateAwaitingIntegration(NewProcessStatus newProcessStatus, List<long> logDocIdList)
        {
            var logDocIdFileParam = new List<String>(logDocIdList.Count);

            String prefix = this.dbProvider.DBParameterPrefix();
            // Format slots: {0} is the row-lock hint on the updated table, {1} is the parameter
            // prefix, {2} is the no-lock hint on the subquery and {3} is the placeholder list.
            String selectSQL = @"UPDATE TBPROCESS {0} SET PROCESSSTATUS = {1}OLDPROCESSSTATUS WHERE PROCESSID IN (SELECT PROCESSID FROM TBPROCESS {2} WHERE PROCESSSTATUS = {1}PROCESSSTATUS AND LOGDOCID IN ({3}))";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Despite its name, OLDPROCESSSTATUS holds the status being written, while
            // PROCESSSTATUS is the status the rows must currently have.
            parameters.Add("OLDPROCESSSTATUS", newProcessStatus.GetHashCode());
            parameters.Add("PROCESSSTATUS", NewProcessStatus.AwaitingAuthorizationOrForbidden.GetHashCode());

            for (Int32 i = 0; i < logDocIdList.Count; i++)
            {
                string paramNane = $"LOGDOCID{i}";
                parameters.Add(paramNane, logDocIdList[i]);
                logDocIdFileParam.Add(paramNane);
            }

            // Produces, for example, "@LOGDOCID0,@LOGDOCID1" when the prefix is "@". The list is
            // not split into chunks, so every id becomes its own parameter in one statement.
            var logDocIdsString = String.Join(",", logDocIdFileParam.Select(x => prefix + x));
            var isSqlServerProvider = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider;

            // Both hints are added only for SQL Server; other providers get empty strings in those
            // slots.
            selectSQL = String.Format(selectSQL, isSqlServerProvider? "WITH(ROWLOCK)": string.Empty, prefix, isSqlServerProvider ? "WITH(NOLOCK)" : string.Empty, logDocIdsString);

            DataBaseHelper.ExecuteNonQuery(dbConnection,dbTransaction,CommandType.Text, selectSQL, parameters, false);
        }

        /// <summary>
        /// Busca o evento de manifestação do destinatário ou retorno de evento em um determinado CPF
        /// </summary>
        public long GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq)
        {
            // Montando a codição de inclussão na query (Parâmetros)
            String prefix = this.dbProvider.DBParameterPrefix();
            // Finds the integration process that handled the return of a given event type and
            // sequence number for a log document, limited to events whose CSTAT is 135 or 136.
            String selectSQL =
                $@"SELECT P.* FROM TBPROCESS P INNER JOIN TBEVENT E ON P.PROCESSDATAID = E.PROCESSDATAID where P.KIND = {prefix}PROCESSKIND and E.LOGDOCID = {prefix}LOGDOCID and E.TPEVENTO = {prefix}TPEVENTO AND NSEQ = {prefix}NSEQ AND CSTAT IN (135, 136)";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSKIND", ProcessorEnum.IntegrationEventFromEventProcessRetXml.GetHashCode());
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("TPEVENTO", eventType.GetHashCode());
            parameters.Add("NSEQ", nSeq);

            // Obtendo o processo
            DataSet data = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);
            // -1 signals that no process was found, so callers must check for it rather than for
            // zero.
            if (data.Tables[0].Rows.Count == 0)
                return -1;

            // When several processes match, the first row returned is used; the query has no ORDER
            // BY.
            return Convert.ToInt64(data.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Recupera os processos ids que estão rejeitados para integração 
        /// via agendamento e que podem ser integrados, ou
        /// que estão a serem desconsiderados da integração por já 
        /// existir outra integração do mesmo documento sem retorno
        /// </summary>
        public long GetProcessRejectedForAutomaticIntegration(long jobId, bool integrateDocumentsAtTheEndOfTheMonth, short NumberOfDaysByIntegration, ref List<long> processIdsIntegration, ref List<long> processIdsRemove)
        {
            //Obtendo a quantidade de processos para integração            
            long totalCount = 0;
            string selectSQL = string.Empty;

            // Processes are looked up only for original process ids recorded for this job in
            // TBAVONFRONTEND. An empty list skips the loop and returns 0.
            List<long> originalProcessIds = GetOriginalProcessIds(jobId);

            // The loop consumes the list returned by GetOriginalProcessIds, removing each chunk as
            // it is queried until none remain.
            while (originalProcessIds.Count > 0)
            {
                //Ido buscar de 1000 em 1000, pois no Oracle não aceita um IN com mais de 1000 itens
                int count = originalProcessIds.Count > 1000 ? 1000 : originalProcessIds.Count;

                // For example, 2500 ids are queried as chunks of 1000, 1000 and 500.
                List<long> originalProcessIdsAux = originalProcessIds.GetRange(0, count);
                originalProcessIds.RemoveRange(0, count);

                // Placeholder names restart at PROCESSID0 for each chunk; this is valid because
                // every chunk gets a new parameter set.
                string strOriginalProcessIdsAux = string.Join(",", originalProcessIdsAux.Select((id, i) => "{0}PROCESSID" + i));

                DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);                

                for (int i = 0; i < originalProcessIdsAux.Count; i++)
                    parameters.Add("PROCESSID" + i, originalProcessIdsAux[i]);

                // In both branches, for each log document and registry process, the newest process
                // (MAX PROCESSID) in the hard-coded status and kinds is taken.
                if (integrateDocumentsAtTheEndOfTheMonth)
                {
                    //Caso a tela de parametrização esteja parametrizada para integrar no final do mês, irá integrar somente os de
                    // um mês diferente do mês atual
                    selectSQL = @"SELECT LOGDOCID, MAX (PROCESSID) PROCESSID, REGISTRYPROCESSID FROM TBPROCESS
                                 WHERE 
                                    PROCESSSTATUS = 4 AND KIND IN (63,64) AND REGISTRYPROCESSID IN (" + strOriginalProcessIdsAux +
                                  ") AND (YEAR(GETDATE()) * 12 + MONTH(GETDATE())) > (YEAR(STARTDATE) * 12 + MONTH(STARTDATE)) GROUP BY LOGDOCID, REGISTRYPROCESSID";
                }
                else
                {
                    //Caso contrário irá integrar de acordo com o total de dias informados na parametrização                  
                    selectSQL = @"SELECT LOGDOCID, MAX (PROCESSID) PROCESSID, REGISTRYPROCESSID FROM TBPROCESS
                                 WHERE 
                                    PROCESSSTATUS = 4 AND KIND IN (63,64) AND REGISTRYPROCESSID IN (" + strOriginalProcessIdsAux +
                                  ") AND GETDATE() > DATEADD(day,{0}DAYSFORINTEGRATION,STARTDATE) GROUP BY LOGDOCID, REGISTRYPROCESSID";

                    // DAYSFORINTEGRATION is added only in this branch, the only one whose SQL
                    // references it. The MySQL end-of-month text below uses no such parameter
                    // either.
                    parameters.Add("DAYSFORINTEGRATION", NumberOfDaysByIntegration);
                }

                // MySQL: the same selection with its own date arithmetic (and MAX( without a space).
                if (dbProvider is ConnectorMySqlProvider)
                    selectSQL = "SELECT LOGDOCID, MAX(PROCESSID) PROCESSID, REGISTRYPROCESSID FROM TBPROCESS WHERE PROCESSSTATUS = 4 AND KIND IN (63,64) AND REGISTRYPROCESSID IN (" + strOriginalProcessIdsAux +
                                ") AND " + (integrateDocumentsAtTheEndOfTheMonth ? "(YEAR(NOW()) * 12 + MONTH(NOW())) > (YEAR(STARTDATE) * 12 + MONTH(STARTDATE))" : "NOW() > STARTDATE + INTERVAL {0}DAYSFORINTEGRATION DAY") +
                                " GROUP BY LOGDOCID, REGISTRYPROCESSID";

                // The prefix is applied after the MySQL override, so both the PROCESSID
                // placeholders and the days placeholder are covered.
                selectSQL = String.Format(selectSQL, dbProvider.DBParameterPrefix());

                // Obtendo o processo
                DataSet data =
                    DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);

                // totalCount always equals the number of entries added to each output list, summed
                // over all chunks.
                totalCount += data.Tables[0].Rows.Count;             

                // Results are appended to the caller's lists and never cleared. Each row adds its
                // newest process id to processIdsIntegration and its registry process id to
                // processIdsRemove, at the same index.
                foreach (DataRow row in data.Tables[0].Rows)
                {                    
                    processIdsIntegration.Add(Convert.ToInt64(row["PROCESSID"]));
                    processIdsRemove.Add(Convert.ToInt64(row["REGISTRYPROCESSID"]));
                }
                
            }
            return totalCount;
        }

        /// <summary>
        /// Obtém as chaves LogDocId dos processos passados por paramatro.
        /// </summary>
        private List<long> GetOriginalProcessIds(long jobId)
        {
            // Returns a new list that GetProcessRejectedForAutomaticIntegration then empties chunk
            // by chunk.
            List<long> lstProcessIdsNotIntegration = new List<long>();

            // The STATUS values are fixed in the SQL text, and only the job id is a parameter.
            string selectSQL = "SELECT ORIGINALPROCESSID FROM TBAVONFRONTEND WHERE STATUS IN (1,2,5) AND JOBID = {0}JOBID";            
            selectSQL = String.Format(selectSQL, this.dbProvider.DBParameterPrefix());
                        
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", jobId);

            DataSet data = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);

            foreach (DataRow row in data.Tables[0].Rows)
                lstProcessIdsNotIntegration.Add(Convert.ToInt64(row["ORIGINALPROCESSID"]));

            return lstProcessIdsNotIntegration;
        }

        /// <summary>
        /// Recupera os ProcessIds que serão anulados da integração existindo outro igual em uma versão posterior
        /// </summary>
        public List<long> GetProcessIdsDiscardForIntegration(List<long> processIds)
        {
            string selectSQL = string.Empty;

            List<long> processIdsDiscard = new List<long>();
            
            // This is the caller's own list, not a copy, so the RemoveRange below leaves the
            // caller's processIds empty when the method returns.
            List<long> processIdsAux = processIds;

            // Chunks of up to 1000 ids are queried in turn, each with its own parameter set.
            while (processIdsAux.Count > 0)
            {
                //Ido buscar de 1000 em 1000, pois no Oracle não aceita um IN com mais de 1000 itens
                int count = processIdsAux.Count > 1000 ? 1000 : processIdsAux.Count;

                List<long> processIdAux = processIdsAux.GetRange(0, count);
                processIdsAux.RemoveRange(0, count);

                // Placeholders are numbered from 0 within each chunk, matching the names added to
                // that chunk's parameters.
                string strProcessIdAux = string.Join(",", processIdAux.Select((id, i) => "{0}PROCESSID" + i));

                DataBaseParameters parameters = new DataBaseParameters(dbProvider);                

                for (int i = 0; i < processIdAux.Count; i++)
                    parameters.Add("PROCESSID" + i, processIdAux[i]);

                // For each log document, the newest process (MAX PROCESSID) in the hard-coded
                // status and kinds whose REGISTRYPROCESSID is in the chunk is taken. The grouping
                // is by LOGDOCID only.
                selectSQL = @"SELECT LOGDOCID, MAX (PROCESSID) PROCESSID FROM TBPROCESS 
                                 WHERE 
                                     PROCESSSTATUS = 4 AND KIND IN (63,64) AND REGISTRYPROCESSID IN (" + strProcessIdAux +
                              ") GROUP BY LOGDOCID ";

                selectSQL = String.Format(selectSQL, dbProvider.DBParameterPrefix());

                // Obtendo o processo
                DataSet data =
                    DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, selectSQL, parameters);       

                // Ids from all chunks are collected into one list in query order. The same log
                // document found in two chunks can add two ids.
                foreach (DataRow row in data.Tables[0].Rows)                
                    processIdsDiscard.Add(Convert.ToInt64(row["PROCESSID"]));
                
            }

            return processIdsDiscard;
        }
     }
}

/*
 * Reads and updates the processing service's database tables: processes (TBPROCESS), lots (TBLOT,
 * TBLOTS), jobs (TBNDDJOB), log documents and their related tables. It does this by building SQL
 * text and running it on the inherited dbConnection, in most calls together with dbTransaction.
 * The search methods summarise pending or deferred work per job into JobPendingOrDeferredProcess
 * entries. Each job's basic fields are loaded through GetSimpleJob the first time its id shows up.
 * MountTbProcessSelect and its siblings build subquery text that the count, list and reprocess
 * methods wrap, and the reprocess methods turn that text into UPDATEs that reset PROCESSSTATUS to
 * NotProcessed. The panel methods count and list problem documents, and RemoveLogDocument deletes
 * a whole related-document family, clearing dependent tables before TBLOGDOCUMENT.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.SqlServer;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Relies on members inherited from AbstractDAOImpl: dbConnection, dbTransaction, dbProvider,
    /// uIO, GetInt and GetLong. The four virtual methods in the Search region have empty bodies
    /// here and do nothing unless a subclass overrides them.
    /// </summary>
    public class AbstractProcessorManagerDAOImpl : AbstractDAOImpl, IProcessorManagerDAO, IDatabaseDAO
    {
        /// <summary>
        /// Being static, this value is shared by every instance and subclass, so changing it
        /// affects all of them at once.
        /// </summary>
        protected static int _commandTimeout = 500;
        #region Common

        #region Search

        /// <summary>
        /// Builds a job-id-keyed summary of TBPROCESS rows in the given status. For each distinct
        /// (job, processor kind) pair it records the row count and the earliest start date. isEntry
        /// picks which list of processor kinds is searched; other kinds never show up in the
        /// result.
        /// </summary>
        private IDictionary<int, JobPendingOrDeferredProcess> GetJobPendingOrDeferredProcessByStatus(NewProcessStatus status, bool isEntry)
        {
            IDictionary<int, JobPendingOrDeferredProcess> jobDictionary =
                new Dictionary<int, JobPendingOrDeferredProcess>();

            string strProcKind = null;
            // Each GetHashCode call on these enum members yields the member's integer value, so
            // the result is a comma-separated list of kind numbers for the SQL IN clause. A new
            // entry processor kind has to be added here, or its rows will not be counted.
            if (isEntry)
            {
                strProcKind =
                    ProcessorEnum.EntryProcNFe.GetHashCode() + "," +
                    ProcessorEnum.EntryProcCancNFe.GetHashCode() + "," +
                    ProcessorEnum.EntryProcCTe.GetHashCode() + "," +
                    ProcessorEnum.EntryProcCTeSimp.GetHashCode() + "," +
                    ProcessorEnum.EntryProcCTeOS.GetHashCode() + "," +
                    ProcessorEnum.EntryProcCancCTe.GetHashCode() + "," +
                    ProcessorEnum.EntryColdNFeCteAuthSend.GetHashCode() + "," +
                    ProcessorEnum.EntryColdMDFeAuthSend.GetHashCode() + "," +
                    ProcessorEnum.EntryColdCancSend.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationProc.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationProcCanc.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationReject.GetHashCode() + "," +
                    ProcessorEnum.EntryColdSendEvent.GetHashCode() + "," +
                    ProcessorEnum.EntryIntegrationEvent.GetHashCode() + "," +
                    ProcessorEnum.EntryIntegrationEventAsProcCanc.GetHashCode() + "," +
                    ProcessorEnum.EntryCTeIntegrationEvent.GetHashCode() + "," +
                    ProcessorEnum.EntryCTeIntegrationEventAsProcCanc.GetHashCode() + "," +
                    ProcessorEnum.EntrySearchEventsNFe.GetHashCode() + "," +
                    ProcessorEnum.EntrySearchEventsCTe.GetHashCode() + "," +
                    ProcessorEnum.EntrySearchEventsCTeOS.GetHashCode() + "," +
                    ProcessorEnum.EntrySendAuditorNFeProcNFe.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationRejectRule22.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationRejectRule24.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationRejectRule27.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationRejectRule37.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationRejectRule38.GetHashCode() + "," +
                    ProcessorEnum.EntryERPIntegrationRejectRule39.GetHashCode();
            }
            else
            {
                // Outgoing kinds, built the same way. The text returned by
                // GetIntegrationProcessTypes is appended after the final comma, so it must supply
                // at least one value in the same comma-separated form for the IN list to stay
                // valid.
                strProcKind =
                    ProcessorEnum.NFeSend.GetHashCode().ToString() + ',' +
                    ProcessorEnum.CTeSend.GetHashCode().ToString() + ',' +
                    ProcessorEnum.NFeCancel.GetHashCode().ToString() + ',' +
                    ProcessorEnum.CTeCancel.GetHashCode().ToString() + ',' +
                    ProcessorEnum.NFeNullify.GetHashCode().ToString() + ',' +
                    ProcessorEnum.MDFeSend.GetHashCode().ToString() + ',' +
                    ProcessorEnum.CTeNullify.GetHashCode().ToString() + ',' +
                    ProcessorEnum.ColdSend.GetHashCode().ToString() + ',' +
                    ProcessorEnum.ColdSendCanc.GetHashCode().ToString() + ',' +
                    ProcessorEnum.FormsSend.GetHashCode().ToString() + ',' +
                    ProcessorEnum.FormsReceive.GetHashCode().ToString() + ',' +
                    ProcessorEnum.NFeCancelOrInut.GetHashCode().ToString() + ',' +
                    ProcessorEnum.ColdUpdateVoided.GetHashCode().ToString() + ',' +
                    ProcessorEnum.ColdUpdateReplaced.GetHashCode().ToString() + ',' +
                    ProcessorEnum.CTeCancelOrInut.GetHashCode().ToString() + ',' +
                    ProcessorEnum.B2B.GetHashCode().ToString() + ',' +
                    ProcessorEnum.B2BEvent.GetHashCode().ToString() + "," +
                    ProcessorEnum.B2BDirectory.GetHashCode().ToString() + "," +
                    ProcessorEnum.B2BEventDirectory.GetHashCode().ToString() + "," +
                    ProcessorEnum.ColdUpdateRelated.GetHashCode().ToString() + ',' +
                    ProcessorEnum.Registry.GetHashCode().ToString() + ',' +
                    ProcessorEnum.NFeAdjust.GetHashCode().ToString() + ',' +
                    ProcessorEnum.CTeAdjust.GetHashCode().ToString() + ',' +
                    ProcessorEnum.MDFeAdjust.GetHashCode().ToString() + ',' +
                    ProcessorEnum.RegistryEvent.GetHashCode().ToString() + ',' +
                    ProcessorEnum.NFeCCe.GetHashCode().ToString() + ',' +
                    ProcessorEnum.ColdSendEvent.GetHashCode().ToString() + ',' +
                    ProcessorEnum.EventLot.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventFromEventProcessRetXml.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventFromEventProcessProcXml.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule15.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule18.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule22.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule24.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule27.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule28.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule29.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule30.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule31.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule32.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule34.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventRule35.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventSpecificCStat.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationEventSpecificCStatForCanInu.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationConsultEvent.GetHashCode().ToString() + "," +
                    ProcessorEnum.IntegrationConsultEventFromProcess.GetHashCode().ToString() + "," +
                    ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent.GetHashCode() + "," +
                    ProcessorEnum.IntegrationBol.GetHashCode() + "," +
                    ProcessorEnum.NFeDeliveryReceiptEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeCancelOfDeliveryReceiptEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeInsuccessEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeCancelInsuccessEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeFinancialConciliationEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeCancelFinancialConciliationEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeEffectivePaymentEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeCBSTransferEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeIBSTransferEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeGenericCancellationEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeImportALCZFMEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeLossOrTheftBySupplierEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent.GetHashCode() + "," +
                    ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent.GetHashCode() + "," +
                    new SQLProcessDAOImpl().GetIntegrationProcessTypes();
            }

            // Starts the status list with the requested status alone; Deferred, for example, stays
            // a single value.
            string strInAux = status.GetHashCode().ToString();
            // Pending is widened to the in-flight states, so a NotProcessed query also counts rows
            // in InProcessing and in the three WaitingADe states, which gives five status values
            // in the IN list.
            if (status == NewProcessStatus.NotProcessed)
            {
                strInAux +=
                    ", " + NewProcessStatus.InProcessing.GetHashCode().ToString() +
                    ", " + NewProcessStatus.WaitingADeSend.GetHashCode().ToString() +
                    ", " + NewProcessStatus.WaitingADeConsult.GetHashCode().ToString() +
                    ", " + NewProcessStatus.WaitingADeReturn.GetHashCode().ToString();
            }

            // Placeholder {0} takes the status list, {1} the kind list and {2} an optional table
            // hint. Ordering by jobid and KIND does not matter to the loop below, because that
            // loop aggregates with Compute.
            string strSql = @"select jobid, kind, startdate
                           from tbprocess {2}
                           where processstatus IN ({0}) AND KIND IN ({1})
                           order by jobid, KIND";

            // The lock hint is added only when the provider is ConnectorSqlServerProvider. Other
            // providers get an empty string, which leaves the FROM clause bare.
            strSql = string.Format(strSql, strInAux, strProcKind, dbProvider is ConnectorSqlServerProvider ? "with(nolock,readuncommitted)" : "");

            // Runs inside the current transaction. The per-job GetSimpleJob lookups made further
            // down do not.
            DataSet dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            // Works as a set of (jobId, kind) pairs that have already been aggregated. The byte
            // value is only a placeholder so the Dictionary can be used for membership tests.
            Dictionary<KeyValuePair<int, int>, byte> dicAux = new Dictionary<KeyValuePair<int, int>, byte>();

            foreach (DataRow item in dsAux.Tables[0].Rows)
            {
                int jobId = GetInt(item["jobid"]);
                int procKind = GetInt(item["KIND"]);

                // The first row for a job creates its entry and costs one extra TBNDDJOB query.
                // Later rows for the same job reuse that entry.
                if (!(jobDictionary.ContainsKey(jobId)))
                {
                    JobPendingOrDeferredProcess jobItem = new JobPendingOrDeferredProcess();
                    // GetSimpleJob reads Rows[0] directly, so a process row whose jobid has no
                    // TBNDDJOB row makes this call throw.
                    jobItem.Job = GetSimpleJob(jobId);
                    jobDictionary[jobId] = jobItem;
                }

                KeyValuePair<int, int> keyValuePair = new KeyValuePair<int, int>(jobId, procKind);
                // The query returns one row per process, so the same pair repeats. Skipping pairs
                // already seen makes sure each pair's Compute aggregation runs and is stored only
                // once.
                if (dicAux.ContainsKey(keyValuePair))
                    continue;
                else
                {
                    dicAux.Add(keyValuePair, 1);

                    // Count and min are computed over the in-memory table, filtered by job and
                    // kind. Example: with rows (7,3,10:00), (7,3,09:00) and (7,5,11:00), pair
                    // (7,3) gets qtde 2 and minDate 09:00, and pair (7,5) gets qtde 1 and minDate
                    // 11:00.
                    int qtde = (int)dsAux.Tables[0].Compute("count(jobid)", string.Format("jobid = {0} AND kind = {1}", jobId, procKind));
                    // If every matching startdate were null, Compute would return DBNull and this
                    // cast to DateTime would throw.
                    DateTime minDate = (DateTime)dsAux.Tables[0].Compute("min(startdate)", string.Format("jobid = {0} AND kind = {1}", jobId, procKind));

                    // The stored KIND is cast straight to ProcessorEnum with no check that the
                    // value is a defined member.
                    ProcessorEnum procType = (ProcessorEnum)procKind;

                    jobDictionary[jobId].SetValues(procType, qtde, minDate);
                }
            }

            return jobDictionary;
        }

        /// <summary>
        /// Obtém o job, mas traz apenas as informações necessárias.
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public SimpleJobVO GetSimpleJob(int jobId)
        {
            // Reads only the columns that FillSimpleJob needs, including both executor columns, so
            // the executor id can be resolved for either kind of job.
            string strSql = "SELECT JOBNAME, FILEINTEGRATION, INTEGRATIONID, KIND, THREADID, ENTRYEXECUTORID FROM TBNDDJOB WHERE ID = " + jobId;
            // This overload takes no transaction, so the read happens outside dbTransaction and
            // cannot see uncommitted job changes made through it.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, strSql);

            SimpleJobVO jobVo = new SimpleJobVO();
            jobVo.Id = jobId;
            // Rows[0] throws IndexOutOfRangeException when no job has this id.
            FillSimpleJob(ds.Tables[0].Rows[0], jobVo);

            return jobVo;
        }

        /// <summary>
        /// Resets to status 0 the TBPROCESS rows matching (kind, processDataId, logDocId), once for
        /// each processor kind given in oldStatus. Kinds with no matching row are skipped. An
        /// exception is thrown when a matching row already has status 0, or when none of the kinds
        /// matched anything.
        /// </summary>
        public void ChangeProcessStatus(long processDataId, long logDocId, params ProcessorEnum[] oldStatus)
        {
            int count = 0;
            foreach (ProcessorEnum item in oldStatus)
            {
                int procKind = item.GetHashCode();

                // A COUNT is run first so that kinds without rows are skipped without touching
                // Rows[0] on an empty result.
                string strSql = string.Format("SELECT COUNT(PROCESSSTATUS) FROM TBPROCESS WHERE KIND = {0} AND PROCESSDATAID = {1} AND LOGDOCID = {2}", procKind, processDataId, logDocId);
                if (Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql)) == 0)
                    continue;

                strSql = "SELECT PROCESSSTATUS FROM TBPROCESS WHERE KIND = {0} AND PROCESSDATAID = {1} AND LOGDOCID = {2}";
                strSql = string.Format(strSql, procKind, processDataId, logDocId);
                DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

                // Only the first returned row's status is checked. The UPDATE below still changes
                // every row that matches the three keys.
                if (Convert.ToInt32(ds.Tables[0].Rows[0]["PROCESSSTATUS"]) == 0)
                    throw new Exception("O processo já está Pendente. Assim que reiniciar o serviço ele será processado.");

                strSql = "UPDATE TBPROCESS SET PROCESSSTATUS = 0 WHERE KIND = {0} AND PROCESSDATAID = {1} AND LOGDOCID = {2}";
                strSql = string.Format(strSql, procKind, processDataId, logDocId);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                count++;
            }

            // Reached when every kind was skipped by the COUNT check. It is also reached when
            // oldStatus is empty.
            if (count == 0)
                throw new Exception("Não foi encontrado nenhum processo deste tipo para o evento selecionado.");
        }

        //Recebe uma datarow de um job e preenche a vo desejada.
        private void FillSimpleJob(DataRow dr, SimpleJobVO sj)
        {
            // The DataRow must contain JOBNAME, FILEINTEGRATION, INTEGRATIONID and KIND. The
            // executor columns are optional and are checked with Columns.Contains before use.
            sj.JobName = Convert.ToString(dr["JOBNAME"]);
            sj.FileIntegration = Convert.ToString(dr["FILEINTEGRATION"]);

            // A null INTEGRATIONID leaves IntegrationId at its default value.
            if (!dr.IsNull("INTEGRATIONID"))
                sj.IntegrationId = Convert.ToInt64(dr["INTEGRATIONID"]);

            sj.Kind = (TorrelioJobType)Convert.ToInt32(dr["KIND"]);

            // Entry integration jobs (XML or DB) take their executor id from ENTRYEXECUTORID, and
            // every other job kind takes it from THREADID. GetAllSimpleJobsWithInstanceAndExecutor
            // selects neither column, so ExecutorId stays unset for the rows it loads.
            if (sj.Kind == TorrelioJobType.EntryIntegrationXML || sj.Kind == TorrelioJobType.EntryIntegrationDB)
            {
                if (dr.Table.Columns.Contains("ENTRYEXECUTORID") && !dr.IsNull("ENTRYEXECUTORID"))
                    sj.ExecutorId = Convert.ToInt64(dr["ENTRYEXECUTORID"]);
            }
            else
            {
                if (dr.Table.Columns.Contains("THREADID") && !dr.IsNull("THREADID"))
                    sj.ExecutorId = Convert.ToInt64(dr["THREADID"]);
            }
        }

        /// <summary>
        /// Obtém todos os jobs com as informações mínimas dos jobs necessárias.
        /// </summary>
        public List<SimpleJobVO> GetAllSimpleJobs(StatisticsDocumentType kind)
        {
            // Starts with the four entry job kinds. Saida replaces that list with CTe, NFe and
            // MDFe, All appends those three to make seven kinds, and any other kind value keeps
            // the entry list.
            string strIn =
                TorrelioJobType.EntryIntegrationXML.GetHashCode().ToString() + ',' +
                    TorrelioJobType.EntryIntegrationDB.GetHashCode() + ',' +
                    TorrelioJobType.ReceiveEmail.GetHashCode() + ',' +
                    TorrelioJobType.EntryConfigurationIntegration.GetHashCode().ToString();

            if(kind == StatisticsDocumentType.Saida)
                strIn =
                    TorrelioJobType.CTe.GetHashCode().ToString() + ',' +
                    TorrelioJobType.NFe.GetHashCode().ToString() + ',' +
                    TorrelioJobType.MDFe.GetHashCode().ToString();
            else if (kind == StatisticsDocumentType.All)
                strIn += 
                    ',' +
                    TorrelioJobType.CTe.GetHashCode().ToString() + "," +
                    TorrelioJobType.NFe.GetHashCode().ToString() + "," +
                    TorrelioJobType.MDFe.GetHashCode().ToString();
            

            // Unlike GetSimpleJob, this query also selects ID, because the id comes from the row
            // here rather than from a parameter.
            string strSql =
            "SELECT ID, JOBNAME, FILEINTEGRATION, INTEGRATIONID, KIND, THREADID, ENTRYEXECUTORID FROM TBNDDJOB WHERE KIND IN (" + strIn + ")";

            // Runs without dbTransaction, like GetSimpleJob.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, strSql);

            List<SimpleJobVO> lstJobVOs = new List<SimpleJobVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                SimpleJobVO sj = new SimpleJobVO();
                sj.Id = Convert.ToInt32(dr["ID"]);
                FillSimpleJob(dr, sj);

                lstJobVOs.Add(sj);
            }

            return lstJobVOs;
        }

      

        /// <summary>
        /// Obtém todos os simpleJobs com as instâncias e executores em que estão configurados os jobs
        /// </summary>
        /// <param name="kind">Se saída deve retornar os jobs de saída na busca, caso contrário, retorna os de entrada</param>
        /// <param name="showDPSFormsJob">Se saída, deve trazer os jobs de Forms e DPS</param>
        /// <returns></returns>
        public List<SimpleJobVO> GetAllSimpleJobsWithInstanceAndExecutor(StatisticsDocumentType kind, bool showDPSFormsJob)
        {
            
            // The default entry list has three kinds; EntryConfigurationIntegration, which
            // GetAllSimpleJobs includes, is not among them. Because of the INNER JOINs below, jobs
            // with no matching executor or instance row are left out.
            string strIn = string.Format("{0},{1},{2}", TorrelioJobType.ReceiveEmail.GetHashCode(), TorrelioJobType.EntryIntegrationXML.GetHashCode(), TorrelioJobType.EntryIntegrationDB.GetHashCode());

            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(" SELECT JOB.ID, JOB.JOBNAME, JOB.FILEINTEGRATION, JOB.INTEGRATIONID, JOB.KIND FROM TBNDDJOB JOB ");

            // Only Saida uses the thread-executor joins. Every other kind, All included, takes the
            // entry-executor joins and keeps the entry job list.
            if (kind == StatisticsDocumentType.Saida)
            {
                sbSql.Append(" INNER JOIN TBTHREADJOB EXECUTOR ON JOB.THREADID = EXECUTOR.ID ");
                sbSql.Append(" INNER JOIN TBINSTANCE INSTANCE ON INSTANCE.ID = EXECUTOR.INSTANCEID ");

                // With showDPSFormsJob, the outgoing list grows from three kinds to seven by
                // adding DPS, FPS, Forms and Filter.
                if (showDPSFormsJob)
                    strIn = TorrelioJobType.CTe.GetHashCode().ToString() + "," + TorrelioJobType.NFe.GetHashCode().ToString() + "," + TorrelioJobType.MDFe.GetHashCode().ToString()
                    + "," + TorrelioJobType.DPS.GetHashCode().ToString() + "," + TorrelioJobType.FPS.GetHashCode().ToString() + "," + TorrelioJobType.Forms.GetHashCode().ToString() + "," + TorrelioJobType.Filter.GetHashCode().ToString();
                else
                    strIn = TorrelioJobType.CTe.GetHashCode().ToString() + "," + TorrelioJobType.NFe.GetHashCode().ToString() + "," + TorrelioJobType.MDFe.GetHashCode().ToString();
            }
            else
            {
                sbSql.Append(" INNER JOIN TBENTRYEXECUTOR EXECUTOR ON JOB.ENTRYEXECUTORID = EXECUTOR.ID ");
                sbSql.Append(" INNER JOIN TBENTRYINSTANCE INSTANCE ON INSTANCE.ID = EXECUTOR.ENTRYINSTANCEID ");
            }

            // The kind filter is appended after the JOIN clauses, so it applies to whichever
            // executor and instance tables were joined.
            sbSql.AppendFormat(" WHERE KIND IN ({0})", strIn);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sbSql.ToString());

            List<SimpleJobVO> lstJobVOs = new List<SimpleJobVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                SimpleJobVO sj = new SimpleJobVO();
                sj.Id = Convert.ToInt32(dr["ID"]);
                // The select list has no THREADID or ENTRYEXECUTORID, so the Columns.Contains
                // guards in FillSimpleJob leave ExecutorId untouched.
                FillSimpleJob(dr, sj);

                lstJobVOs.Add(sj);
            }

            return lstJobVOs;
        }

        /// <summary>
        /// Pending work is first read from TBPROCESS. For outgoing jobs, lots are then merged into
        /// the same dictionary: TBLOT lots map to Reception or RetReception, and TBLOTS event lots
        /// map to EventLot.
        /// </summary>
        public IDictionary<int, JobPendingOrDeferredProcess> GetJobPendingProcess(bool isEntry)
        {
            //Obtém todos os processos com status Pendente
            IDictionary<int, JobPendingOrDeferredProcess> jobDictionary =
                GetJobPendingOrDeferredProcessByStatus(NewProcessStatus.NotProcessed, isEntry);

            //Carrega processos de lote pendentes
            if (!isEntry)
            {
                //Processos de lote pendentes de Envio
                string strSql = @"select jobid, lotstatus, count(*) cont, min(lotdate) mindate
                    from tblot {1}
                    where lotstatus in ({0}CREATED, {0}SENT)
                    group by jobid, lotstatus
                    order by jobid, lotstatus";

                // {0} becomes the provider's parameter prefix in front of CREATED and SENT, and
                // {1} becomes the SQL Server lock hint or nothing.
                strSql = string.Format(strSql, dbProvider.DBParameterPrefix(), 
                    dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "");
                // The parameter set is built from DatabaseContext.Instance.Provider, while the
                // prefix above comes from dbProvider. Both must describe the same database for the
                // parameter names to bind.
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                parameters.Add("CREATED", LotStatus.Created.GetHashCode());
                parameters.Add("SENT", LotStatus.Sent.GetHashCode());
                    
                DataSet dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql,
                                                              parameters);

                // GROUP BY already yields one row per (job, lot status), so no duplicate tracking
                // like the one in the process summary is needed here.
                foreach (DataRow item in dsAux.Tables[0].Rows)
                {
                    int jobId = GetInt(item["jobid"]);

                    // A job with lots but no pending process rows gets its entry here, loaded with
                    // one GetSimpleJob query.
                    if (!jobDictionary.ContainsKey(jobId))
                    {
                        JobPendingOrDeferredProcess jobItem = new JobPendingOrDeferredProcess();
                        jobItem.Job = GetSimpleJob(jobId);
                        jobDictionary[jobId] = jobItem;
                    }

                    int qtde = GetInt(item["cont"]);
                    DateTime date = Convert.ToDateTime(item["mindate"]);
                    LotStatus lotStatus = ((LotStatus)GetInt(item["lotstatus"]));

                    // The query admits only Created and Sent, so other statuses cannot appear.
                    // Created lots are reported as Reception work and Sent lots as RetReception
                    // work.
                    switch (lotStatus)
                    {
                        case LotStatus.Created:
                            jobDictionary[jobId].SetValues(ProcessorEnum.Reception, qtde, date);
                            break;
                        case LotStatus.Sent:
                            jobDictionary[jobId].SetValues(ProcessorEnum.RetReception, qtde, date);
                            break;
                    }
                }

                //Processos de lote de eventos pendentes de Envio
                strSql =
                    @"SELECT JOBID, LOTSTATUS, COUNT(*) CONT, MIN(CREATEDATE) MINDATE
                                FROM TBLOTS {1} WHERE LOTSTATUS = {0}CREATED
                                GROUP BY JOBID, LOTSTATUS
                                ORDER BY JOBID, LOTSTATUS";

                // The same prefix and hint substitution as for TBLOT. This query groups by
                // CREATEDATE instead of LOTDATE.
                strSql = string.Format(strSql, dbProvider.DBParameterPrefix(), 
                    dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "");
                parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                parameters.Add("CREATED", LotStatus.Created.GetHashCode());

                dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);

                // Event lots go through the same job-entry creation as TBLOT lots.
                foreach (DataRow item in dsAux.Tables[0].Rows)
                {
                    int jobId = GetInt(item["jobid"]);

                    if (!jobDictionary.ContainsKey(jobId))
                    {
                        JobPendingOrDeferredProcess jobItem = new JobPendingOrDeferredProcess();
                        jobItem.Job = GetSimpleJob(jobId);

                        jobDictionary[jobId] = jobItem;
                    }

                    int qtde = GetInt(item["cont"]);
                    DateTime date = Convert.ToDateTime(item["mindate"]);
                    LotStatus lotStatus = (LotStatus)GetInt(item["lotstatus"]);

                    // The query already filters on Created, so this check only guards against a
                    // lot status the cast does not expect.
                    if (lotStatus == LotStatus.Created)
                        jobDictionary[jobId].SetValues(ProcessorEnum.EventLot, qtde, date);
                }
            }

            return jobDictionary;
        }

        /// <summary>
        /// Mirrors GetJobPendingProcess for the Deferred status. NotProcessed is the only status
        /// that gets widened to other states, so Deferred matches that single status value.
        /// </summary>
        public IDictionary<int, JobPendingOrDeferredProcess> GetJobDeferredProcess(bool isEntry)
        {
            //Obtém todos os processos com status Adiado
            IDictionary<int, JobPendingOrDeferredProcess> jobDictionary =
                GetJobPendingOrDeferredProcessByStatus(NewProcessStatus.Deferred, isEntry);

            //Carrega processos de lote adiados
            if (!isEntry)
            {
                //Processos de lote adiados
                string strSql =
                    @"select jobid, lotstatus, count(*) cont, min(lotdate) mindate
                    from tblot {1}
                    where lotstatus in ({0}RECDEFERRED, {0}RETRECDEFERRED)
                    group by jobid, lotstatus
                    order by jobid, lotstatus";

                // {0} prefixes the RECDEFERRED and RETRECDEFERRED parameter names, and {1} is the
                // lock hint.
                strSql = string.Format(strSql, dbProvider.DBParameterPrefix(), 
                    dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "");
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                parameters.Add("RECDEFERRED", LotStatus.ReceptionDeferred.GetHashCode());
                parameters.Add("RETRECDEFERRED", LotStatus.RetReceptionDeferred.GetHashCode());

                DataSet dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql,
                                                              parameters);

                // Rows are grouped per (job, lot status), and each row is mapped through the
                // switch below.
                foreach (DataRow item in dsAux.Tables[0].Rows)
                {
                    int jobId = GetInt(item["jobid"]);

                    if (!jobDictionary.ContainsKey(jobId))
                    {
                        JobPendingOrDeferredProcess jobItem = new JobPendingOrDeferredProcess();
                        jobItem.Job = GetSimpleJob(jobId);

                        jobDictionary[jobId] = jobItem;
                    }


                    int qtde = GetInt(item["cont"]);
                    DateTime date = Convert.ToDateTime(item["mindate"]);
                    LotStatus lotStatus = ((LotStatus)GetInt(item["lotstatus"]));

                    // ReceptionDeferred lots are reported as Reception work and
                    // RetReceptionDeferred lots as RetReception work, the same mapping the pending
                    // method uses for Created and Sent.
                    switch (lotStatus)
                    {
                        case LotStatus.ReceptionDeferred:
                            jobDictionary[jobId].SetValues(ProcessorEnum.Reception, qtde, date);
                            break;
                        case LotStatus.RetReceptionDeferred:
                            jobDictionary[jobId].SetValues(ProcessorEnum.RetReception, qtde, date);
                            break;
                    }
                }

                //Processos de lote de eventos adiados
                strSql =
                    @"SELECT JOBID, LOTSTATUS, COUNT(*) CONT, MIN(CREATEDATE) MINDATE
                                FROM TBLOTS {1} WHERE LOTSTATUS = {0}DEFERRED
                                GROUP BY JOBID, LOTSTATUS
                                ORDER BY JOBID, LOTSTATUS";

                // Event-lot query for deferred work, with the same substitutions as above.
                strSql = string.Format(strSql, dbProvider.DBParameterPrefix(),
                    dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "");
                parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                // The DEFERRED parameter for TBLOTS is bound to LotStatus.ReceptionDeferred, and
                // the check below tests the same value.
                parameters.Add("DEFERRED", LotStatus.ReceptionDeferred.GetHashCode());

                dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);

                foreach (DataRow item in dsAux.Tables[0].Rows)
                {
                    int jobId = GetInt(item["jobid"]);

                    if (!jobDictionary.ContainsKey(jobId))
                    {
                        JobPendingOrDeferredProcess jobItem = new JobPendingOrDeferredProcess();
                        jobItem.Job = GetSimpleJob(jobId);

                        jobDictionary[jobId] = jobItem;
                    }

                    int qtde = GetInt(item["cont"]);
                    DateTime date = Convert.ToDateTime(item["mindate"]);
                    LotStatus lotStatus = ((LotStatus)GetInt(item["lotstatus"]));

                    // Matching rows are reported under EventLot, as in the pending variant.
                    if (lotStatus == LotStatus.ReceptionDeferred)
                        jobDictionary[jobId].SetValues(ProcessorEnum.EventLot, qtde, date);
                }
            }

            return jobDictionary;
        }

        /// <summary>
        /// Empty in this class; calls have no effect unless a subclass overrides the method.
        /// </summary>
        public virtual void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst,
                                                               NewProcessStatus newStatus, int jobId,
                                                               List<ProcessorEnum> processorTypes, int numRowsToChange)
        {
        }

        /// <summary>
        /// Empty in this class; lot statuses are not changed unless a subclass overrides the
        /// method.
        /// </summary>
        public virtual void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent)
        {
        }

        /// <summary>
        /// Empty in this class; no event cstat is written unless a subclass overrides the method.
        /// </summary>
        public virtual void SetEventCstatByLotEventStatus(LotStatus status, int cstat, int jobId, int numLogDocIds)
        {
        }

        /// <summary>
        /// Empty in this class; no document status is written unless a subclass overrides the
        /// method.
        /// </summary>
        public virtual void SetDocumentStatusByLotEventStatus(LotStatus status, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLogDocIds)
        {
        }

        #endregion
        #region Database

        /// <summary>
        /// Shorthand for the full builder: no access key, any status outside the excluded set,
        /// finalized documents only, no event-error filter, and a single processor kind.
        /// </summary>
        public string MountTbProcessSelect(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
        {
            return MountTbProcessSelect(filter, false, false, true, false, processorType);
        }

        /// <summary>
        /// Returns SELECT text for use as a subquery. The result holds one row per log document,
        /// with MAX(PROCESSID) and LOGDOCID, plus ACCESSKEY when getDocKey is set. The
        /// IntegrationSubstitution path instead returns DISTINCT process ids. processorType must
        /// not be empty, because element 0 is read.
        /// </summary>
        public virtual string MountTbProcessSelect(DatabaseManagementFilterVO filter, bool getDocKey, bool onlyProcessed, bool onlyFinalizedDocuments, bool onlyEventError, params ProcessorEnum[] processorType)
        {
            // Produces the job-id list that goes inside the IN (...) conditions below.
            string strJobIn = uIO.ConcatJobIdIn(filter.JobIds, "P.JOBID");

            //caso seja processo de retorno, entrada não processa documentos não finalizados
            string procStatus = onlyProcessed ? "= 1" : (filter.IsEntryJobs ? "in (1, 2)" : "not in (0,4,5)");
            // The access key is added to the select list here and also to the GROUP BY at the end,
            // because it is not aggregated.
            string getDocKeyStr = getDocKey ? ", L.ACCESSKEY" : "";

            string finalizedDocumentStr = onlyFinalizedDocuments ? " AND L.DOCUMENTSTATUS = 2" : "";

            //Caso seja envio ou evento, não buscar documentos não finalizados (cancelados inutilizados, etc...)
            StringBuilder strSql = new StringBuilder();
            // When IntegrationSubstitution is among the kinds, processes are found through
            // TBRELATEDDOCUMENT, covering both the parent document (R) and its children (RC). Only
            // processorType[0] goes into the KIND filter, and no status filter is applied.
            if (processorType.Contains(ProcessorEnum.IntegrationSubstitution))
            {
                strSql.Append(string.Format(@"SELECT DISTINCT P.PROCESSID FROM TBLOGDOCUMENT L
                                            JOIN TBRELATEDDOCUMENT R ON L.LOGDOCID = R.LOGDOCID
                                            JOIN TBRELATEDDOCUMENT RC ON R.ID = RC.PARENTID
                                            JOIN TBPROCESS P ON R.LOGDOCID = P.LOGDOCID OR RC.LOGDOCID = P.LOGDOCID
                                            WHERE (P.JOBID IN ({0})) AND P.KIND = {1} ", strJobIn, processorType[0].GetHashCode()));
            }
            else
            {
                // Keeps processes of documents that have at least one event of a type for which
                // some event of the same document and type has a cstat other than 135. The IN
                // filter on E.EVENTID drops the rows left unmatched by the LEFT JOIN.
                if (onlyEventError)
                {
                    strSql.Append(
                        string.Format(
                            @"SELECT 
	                        MAX(P.PROCESSID) PROCESSID, 
	                        L.LOGDOCID {0}
                        FROM TBPROCESS P
	                        JOIN TBLOGDOCUMENT L on P.LOGDOCID = L.LOGDOCID
	                        LEFT JOIN TBEVENT E on P.LOGDOCID = E.LOGDOCID
                        WHERE 
	                        E.EVENTID in (select EVENTID from (select EVENTID, TPEVENTO, LOGDOCID from TBEVENT e
                                where (select COUNT(EV.CSTAT) from TBEVENT EV where EV.TPEVENTO = E.TPEVENTO and EV.LOGDOCID = E.LOGDOCID and EV.cstat <> 135) > 0
		                        group by EVENTID, TPEVENTO, LOGDOCID) x ) AND
	                        P.PROCESSSTATUS {1} AND 
	                        P.KIND IN ({2}) AND 
	                        (P.JOBID IN ({3})) {4} ",
                            getDocKeyStr, procStatus, string.Join(",", processorType.Select(x => x.GetHashCode())),
                            strJobIn, finalizedDocumentStr));

                }
                else
                {
                    // Default form: an implicit join of process and document, aggregated per
                    // document by the GROUP BY added at the end.
                    strSql.Append(
                        string.Format(
                            "SELECT MAX(P.PROCESSID) PROCESSID, L.LOGDOCID {0} FROM TBPROCESS P, TBLOGDOCUMENT L WHERE P.LOGDOCID = L.LOGDOCID AND P.PROCESSSTATUS {1} AND P.KIND IN ({2}) AND P.JOBID IN ({3}) {4} ",
                            getDocKeyStr, procStatus, string.Join(",", processorType.Select(x => x.GetHashCode())),
                            strJobIn, finalizedDocumentStr));
                }
            }


            // Each parsed range item becomes either an equality, when ValueNumeric is above
            // InitField.iNumberOpt, or an inclusive range, and the items are joined with OR.
            // Example: a single number 10 and a range 20..30 with Serie 1 give "AND
            // (L.DOCUMENTNUMBER  = 10 OR (L.DOCUMENTNUMBER >= 20 AND L.DOCUMENTNUMBER <= 30)) AND
            // L.SERIE = 1".
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                // No leading space is added here, because each base query above ends with a space.
                strSql.Append("AND (");
                List<RangeFilterItem> lstNrDoc = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                foreach (RangeFilterItem itemNumber in lstNrDoc)
                {
                    if (i > 0)
                        strSql.Append(" OR ");

                    if (itemNumber.ValueNumeric > InitField.iNumberOpt)
                    {
                        strSql.Append("L.DOCUMENTNUMBER  = ").Append(itemNumber.ValueNumeric);
                    }
                    else
                    {
                        strSql.Append("(L.DOCUMENTNUMBER >= ").Append(itemNumber.MinValueNumeric);
                        strSql.Append(" AND L.DOCUMENTNUMBER <= ").Append(itemNumber.MaxValueNumeric);
                        strSql.Append(")");
                    }
                    i++;
                }
                // The series condition is added only together with a number range; a key filter or
                // no filter leaves SERIE unconstrained.
                strSql.Append(") AND L.SERIE = ").Append(filter.Serie);

            }

            //Monta a condição de busca por chave da NF
            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                // Adds nothing when the key is not 44 characters long once its prefix is removed.
                strSql.Append(GetFilterByDocumentKey(filter.DocumentKey, "L"));
            }

            // Send kinds always restrict the result to document status 2. When
            // onlyFinalizedDocuments is also set, the condition appears twice, which does not
            // change the result.
            if (processorType.Contains(ProcessorEnum.NFeSend)
                  || processorType.Contains(ProcessorEnum.CTeSend)
                  || processorType.Contains(ProcessorEnum.MDFeSend))
                strSql.Append(" AND L.DOCUMENTSTATUS = 2");

            // GROUP BY is needed because of the MAX(P.PROCESSID) aggregate. It is left out for
            // IntegrationSubstitution, whose query selects DISTINCT PROCESSID with no aggregate.
            if (processorType[0] != ProcessorEnum.IntegrationSubstitution)
            {
                strSql.Append(" GROUP BY L.LOGDOCID");
                if (getDocKey)
                    strSql.Append(", L.ACCESSKEY");
            }

            return strSql.ToString();
        }

        /// <summary>
        /// Turns an electronic document key into equality conditions on the issuer CNPJ parts,
        /// number, series, emission type and model of the aliased table. Each condition starts with
        /// " AND " so it can be appended after an existing WHERE.
        /// </summary>
        protected string GetFilterByDocumentKey(string documentKey, string tableAlias)
        {
            if (string.IsNullOrEmpty(documentKey))
                return string.Empty;

            // Strips the prefix with the RemoveDocumentKeyPrefix extension before the length
            // check, so a prefixed key still passes the 44-character test.
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            if (documentKey.Length != 44)
                return string.Empty;

            //Fazendo o filtro da chave eletrônica
            CNPJCPFAlfanumerico cnpj = documentKey.Substring(6, 14).GetParamsCNPJAlfa();
            int model = Convert.ToInt32(documentKey.Substring(20, 2));
            int serie = Convert.ToInt32(documentKey.Substring(22, 3));
            long documentNumber = Convert.ToInt64(documentKey.Substring(25, 9));
            int emissionType = Convert.ToInt32(documentKey.Substring(34, 1));

            string strAux = string.Empty;
            
            // If GetParamsCNPJAlfa returns null, the null-conditional access together with
            // GetValueOrDefault writes the underlying type's default for each of the three CNPJ
            // parts instead of throwing.
            strAux += " AND " + 
                tableAlias + ".CNPJEMITBASE = " + (cnpj?.CnpjBase).GetValueOrDefault().ToString();

            strAux += " AND " + 
                tableAlias + ".CNPJEMITORDEM = " + (cnpj?.CnpjOrdem).GetValueOrDefault().ToString();

            strAux += " AND " + 
                tableAlias + ".CNPJEMITDV = " + (cnpj?.CnpjDv).GetValueOrDefault().ToString();

            strAux +=
                " AND " + tableAlias + ".DOCUMENTNUMBER = " + documentNumber.ToString() +
                " AND " + tableAlias + ".SERIE = " + serie.ToString() +
                " AND " + tableAlias + ".EMISSIONTYPE = " + emissionType +
                " AND " + tableAlias + ".MODEL = " + model;

            return strAux;
        }

        /// <summary>
        /// Counts the grouped rows by wrapping the builder's text as a derived table. Both the
        /// count and the process-id list use the default flags of the short overload.
        /// </summary>
        public virtual long GetCountFromTbProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
        {
            string strSql = "SELECT COUNT(*) FROM (" + MountTbProcessSelect(filter, processorType) + ") TBTEMP";
            // The scalar is converted to text before GetLong parses it. This call runs without
            // dbTransaction.
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, strSql).ToString());
        }

        /// <summary>
        /// Returns the MAX process id of each matching document. The flags are the same as the
        /// short overload, but several kinds can be passed.
        /// </summary>
        public virtual List<long> GetProcessIdFromTbProcess(DatabaseManagementFilterVO filter, params ProcessorEnum[] processorType)
        {
            string strSql = string.Empty;

            // Selecting only PROCESSID from the derived table drops the LOGDOCID column that the
            // builder also returns.
            strSql = "SELECT PROCESSID FROM (" + MountTbProcessSelect(filter, false, false, true, false, processorType) + ") TBTEMP";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            List<long> processIds = new List<long>();
            foreach (DataRow dr in ds.Tables[0].Rows)
                processIds.Add(GetLong(dr["PROCESSID"]));

            return processIds;
        }

        /// <summary>
        /// Counts through the event-error variant; with onlyEventError false it counts the same
        /// rows as the plain builder.
        /// </summary>
        public virtual long GetCountFromTbProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError, ProcessorEnum[] processorType)
        {
            string strSql = "SELECT COUNT(*) FROM (" + MountTbProcessSelectEventError(filter, onlyEventError, processorType) + ") TBTEMP";
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, strSql).ToString());
        }

        /// <summary>
        /// Same defaults as the short overload, except that onlyEventError is passed through.
        /// </summary>
        public string MountTbProcessSelectEventError(DatabaseManagementFilterVO filter, bool onlyEventError, params ProcessorEnum[] processorType)
        {
            return MountTbProcessSelect(filter, false, false, true, onlyEventError, processorType);
        }

        /// <summary>
        /// Sets PROCESSSTATUS to NotProcessed for every process id the builder picks for the filter
        /// and kind.
        /// </summary>
        public virtual void ReprocessProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
        {

            // The derived table t lets the IN subquery return only PROCESSID, although the builder
            // returns two columns. The builder's text is concatenated before string.Format runs,
            // so a brace inside it would break the Format call.
            string strSql = "UPDATE TBPROCESS SET PROCESSSTATUS = {0} WHERE PROCESSID IN( SELECT t.PROCESSID FROM( " + MountTbProcessSelect(filter, processorType) + ") t )";
            
            strSql = string.Format(strSql, NewProcessStatus.NotProcessed.GetHashCode());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
        }
        /// <summary>
        /// Reprocesses forms documents: for each matching document, the lowest FormsSend process id
        /// whose status is outside 0, 4 and 5 and whose document status is 2 is set back to
        /// NotProcessed. Job ids come straight from filter.JobIds rather than from
        /// uIO.ConcatJobIdIn.
        /// </summary>
        public virtual void ReprocessFormProcess(DatabaseManagementFilterVO filter)
        {
            string m_ChildStrSql = string.Format(
                "SELECT MIN(P.PROCESSID) PROCESSID, P.LOGDOCID FROM TBPROCESS P, TBLOGDOCUMENT L WHERE P.LOGDOCID = L.LOGDOCID AND P.PROCESSSTATUS not in (0,4,5) AND P.KIND = {0} AND P.JOBID IN ({1}) AND L.DOCUMENTSTATUS = 2",
                ProcessorEnum.FormsSend.GetHashCode(),
                string.Join(",", filter.JobIds)
                );

            // The number-range and series conditions use unqualified column names, which resolve
            // against TBLOGDOCUMENT in this join.
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                m_ChildStrSql += " AND (";
                List<RangeFilterItem> lstNrDoc = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                foreach (RangeFilterItem itemNumber in lstNrDoc)
                {
                    if (i > 0)
                        m_ChildStrSql += " OR ";

                    if (itemNumber.ValueNumeric > InitField.iNumberOpt)
                    {
                        m_ChildStrSql += string.Format(" DOCUMENTNUMBER = {0}", itemNumber.ValueNumeric);
                    }
                    else
                    {
                        m_ChildStrSql += string.Format(" DOCUMENTNUMBER >= {0}", itemNumber.MinValueNumeric);
                        m_ChildStrSql += string.Format(" AND DOCUMENTNUMBER <= {0}", itemNumber.MaxValueNumeric);
                    }
                    i++;
                }
                m_ChildStrSql += string.Format(") AND SERIE = {0}", filter.Serie);

            }

            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                m_ChildStrSql += GetFilterByDocumentKey(filter.DocumentKey, "L");
            }

            // Grouping by document is what makes MIN(P.PROCESSID) choose one process per document.
            m_ChildStrSql += " GROUP BY P.LOGDOCID";

            string strSql = string.Format(
                "UPDATE TBPROCESS SET PROCESSSTATUS = {0} WHERE PROCESSID IN( SELECT t.PROCESSID FROM( " + m_ChildStrSql + ") t )",
                NewProcessStatus.NotProcessed.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        /// <summary>
        /// Same as ReprocessProcess, but the process ids come from the event-error builder variant.
        /// </summary>
        public virtual void ReprocessProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError, ProcessorEnum[] processorType)
        {

            string strSql = "UPDATE TBPROCESS SET PROCESSSTATUS = {0} WHERE PROCESSID IN( SELECT t.PROCESSID FROM( " + MountTbProcessSelectEventError(filter, onlyEventError, processorType) + ") t )";
            
            strSql = string.Format(strSql, NewProcessStatus.NotProcessed.GetHashCode());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        /// <summary>
        /// Resets exactly the listed process ids, limited to the given kind. processIdList must not
        /// be empty; an empty list produces an empty IN list.
        /// </summary>
        public void ReprocessProcess(List<long> processIdList, ProcessorEnum processorType)
        {
            string processIdStr = String.Join(", ", processIdList);
            string strSql = string.Format("UPDATE TBPROCESS SET PROCESSSTATUS = 0 WHERE PROCESSID IN({0}) AND KIND = {1}", processIdStr, processorType.GetHashCode());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        /// <summary>
        /// Checks whether TBNDDJOB has an INTEGRATIONID column by running a SELECT on it. Any
        /// exception, from whatever cause, is read as false. The call fetches every job row just to
        /// make this check.
        /// </summary>
        public bool UseNewIntegration()
        {
            try
            {
                string strSql = "SELECT INTEGRATIONID FROM TBNDDJOB";
                DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// B2B deve trazer apenas os processos de eventos de eventos de documentos em eventos (Cancelamento, Inutilização e CC-e)
        /// ou os processos de registros de documentos e eventos para documentos emitidos.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public virtual string MountTbProcessSelectForB2B(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status)
        {
            // Uses the ids from SimpleJobs when that list has entries and falls back to JobIds
            // otherwise. SimpleJobs must not be null, because Count is read on it.
            string jobIds = string.Join(",", (filter.SimpleJobs.Count>0?filter.SimpleJobs.Select(x => x.Id):filter.JobIds));
            StringBuilder strSql = new StringBuilder();

            // Keeps only processes that have a stored RETXML and are neither InProcessing nor
            // NotProcessed.
            strSql.AppendFormat(@"SELECT TP.PROCESSID FROM TBPROCESS TP, TBPROCESSDATA TPD, TBLOGDOCUMENT TL WHERE TP.PROCESSDATAID = TPD.PROCESSDATAID AND TP.LOGDOCID = TL.LOGDOCID AND TP.JOBID IN ({0}) 
                              AND TPD.RETXML is not null AND TP.PROCESSSTATUS NOT IN ({1}, {2}) ", jobIds, NewProcessStatus.InProcessing.GetHashCode(), NewProcessStatus.NotProcessed.GetHashCode());
            
            // Authorized picks the B2B and B2BDirectory kinds; every other status picks the two
            // event kinds.
            strSql.AppendFormat(" AND TP.KIND IN ({0}) ", 
                                status == LogDocumentStatusEnum.Authorized ? 
                                    string.Join(",", ProcessorEnum.B2B.GetHashCode(), ProcessorEnum.B2BDirectory.GetHashCode()) : 
                                    string.Join(",", ProcessorEnum.B2BEvent.GetHashCode(),  ProcessorEnum.B2BEventDirectory.GetHashCode())
                                );

            // Same range pattern as MountTbProcessSelect, here applied to alias TL. The base text
            // ends with a space before "AND (".
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                strSql.Append("AND (");
                List<RangeFilterItem> lstNrDoc = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                foreach (RangeFilterItem itemNumber in lstNrDoc)
                {
                    if (i > 0)
                        strSql.Append(" OR ");

                    if (itemNumber.ValueNumeric > InitField.iNumberOpt)
                    {
                        strSql.Append("TL.DOCUMENTNUMBER = ").Append(itemNumber.ValueNumeric);
                    }
                    else
                    {
                        strSql.Append("(TL.DOCUMENTNUMBER >= ").Append(itemNumber.MinValueNumeric);
                        strSql.Append(" AND TL.DOCUMENTNUMBER <= ").Append(itemNumber.MaxValueNumeric);
                        strSql.Append(")");
                    }
                    i++;
                }
                strSql.Append(") AND TL.SERIE = ").Append(filter.Serie);

            }

            //Monta a condição de busca por chave da NF
            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                strSql.Append(GetFilterByDocumentKey(filter.DocumentKey, "TL"));
            }

            return strSql.ToString();

        }

        /// <summary>
        /// Lists documents in status 2 for the given jobs that have a CTe, NFe or MDFe send
        /// process. The INNER JOIN can return a document once for each matching process.
        /// </summary>
        public string MountTbLogDocumentSelectForPedAdjust(DatabaseManagementFilterVO filter)
        {
            
            StringBuilder strSql = new StringBuilder();
            
            strSql.Append(string.Format(@"SELECT TL.LOGDOCID, TL.JOBID, TL.ACCESSKEY
                                      FROM TBLOGDOCUMENT TL
                                      INNER JOIN TBPROCESS TP ON TL.LOGDOCID = TP.LOGDOCID AND TP.KIND in ({0})
                                      WHERE TL.JOBID IN ({1}) AND TL.DOCUMENTSTATUS = 2 ",
                                string.Join(
                                            ",",
                                            ProcessorEnum.CTeSend.GetHashCode(),
                                            ProcessorEnum.NFeSend.GetHashCode(),
                                            ProcessorEnum.MDFeSend.GetHashCode()),
                                string.Join(",", filter.JobIds)
                                )
                        );

            // The range conditions use unqualified DOCUMENTNUMBER and SERIE, which resolve against
            // TBLOGDOCUMENT TL, the only table in this join that the code shows with those
            // columns.
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                strSql.Append("AND (");
                List<RangeFilterItem> lstNrDoc = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                foreach (RangeFilterItem itemNumber in lstNrDoc)
                {
                    if (i > 0)
                        strSql.Append(" OR ");

                    if (itemNumber.ValueNumeric > InitField.iNumberOpt)
                    {
                        strSql.Append(" DOCUMENTNUMBER = ").Append(itemNumber.ValueNumeric);
                    }
                    else
                    {
                        strSql.Append(" DOCUMENTNUMBER >= ").Append(itemNumber.MinValueNumeric);
                        strSql.Append(" AND DOCUMENTNUMBER <= ").Append(itemNumber.MaxValueNumeric);
                    }
                    i++;
                }
                strSql.Append(") AND SERIE = ").Append(filter.Serie);

            }

            //Monta a condição de busca por chave da NF
            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                strSql.Append(GetFilterByDocumentKey(filter.DocumentKey, "TL"));
            }

            return strSql.ToString();

        }

        /// <summary>
        /// Maps LOGDOCID to JOBID. The indexer assignment collapses the repeated rows that the join
        /// can produce into one entry per document.
        /// </summary>
        public IDictionary<long, long> GetDocumentsForPedAdjustProcess(DatabaseManagementFilterVO filter)
        {
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, MountTbLogDocumentSelectForPedAdjust(filter));

            IDictionary<long, long> dic = new Dictionary<long, long>();
            foreach (DataRow dr in ds.Tables[0].Rows)
                dic[Convert.ToInt64(dr["LOGDOCID"])] = Convert.ToInt64(dr["JOBID"]);
            return dic;
        }

        /// <summary>
        /// Groups process ids by event type. Example: rows (10, 110), (11, 110) and (12, 210)
        /// become {110: [10, 11], 210: [12]}.
        /// </summary>
        public IDictionary<short, List<long>> GetEventIntegrationProcessByFilter(DatabaseManagementFilterVO filter)
        {
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, MountSelectForEventIntegrationProcess(filter));

            IDictionary<short, List<long>> dic = new Dictionary<short, List<long>>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                short tipoEvento = Convert.ToInt16(dr["TPEVENTO"]);
                long processId = Convert.ToInt64(dr["PROCESSID"]);

                if (!dic.ContainsKey(tipoEvento))
                    dic.Add(tipoEvento, new List<long>());
                dic[tipoEvento].Add(processId);
            }
            return dic;
        }

        /// <summary>
        /// Selects the process id and event type of integration processes whose event cstat is 135,
        /// 136 or 113 and whose document, in status 2, belongs to the given jobs.
        /// </summary>
        public string MountSelectForEventIntegrationProcess(DatabaseManagementFilterVO filter)
        {
            string jobIds = string.Join(", ", filter.JobIds);

            // Integer kind values for the IN list. A value that appears twice does not change the
            // result.
            int[] intsAux =
                {
                    ProcessorEnum.EntryCTeIntegrationEvent.GetHashCode(),
                    ProcessorEnum.EntryIntegrationEvent.GetHashCode(),
                    ProcessorEnum.IntegrationCancelFromEventProcessRetXml.GetHashCode(),
                    ProcessorEnum.IntegrationEventFromEventProcessRetXml.GetHashCode(),
                    ProcessorEnum.IntegrationEventFromEventProcessProcXml.GetHashCode(),
                    ProcessorEnum.IntegrationProcEventFromEventProcess.GetHashCode(),
                    ProcessorEnum.IntegrationCancelFromEventProcessRetXml.GetHashCode(),
                    ProcessorEnum.IntegrationEPECAuthorized.GetHashCode(),
                    ProcessorEnum.IntegrationEventCheckout.GetHashCode(),
                    ProcessorEnum.IntegrationCancCheckout.GetHashCode()
                };
            string procKind = string.Join(", ", intsAux);
            var sb = new StringBuilder();

            sb.Append(String.Format(@"SELECT P.PROCESSID, E.TPEVENTO FROM TBPROCESS P
                                      JOIN TBEVENT E ON P.PROCESSDATAID = E.PROCESSDATAID
                                      JOIN TBLOGDOCUMENT LD ON E.LOGDOCID = LD.LOGDOCID
                                      WHERE P.KIND IN ({0}) AND E.CSTAT IN (135, 136, 113) AND LD.JOBID IN ({1}) AND LD.DOCUMENTSTATUS = 2 ",
                                      procKind, jobIds));

            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                var lstNrDoc = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                sb.Append("AND (");
                foreach (var itemNumber in lstNrDoc)
                {
                    if (i > 0)
                        sb.Append(" OR ");

                    // Unlike the other builders, this one compares ValueNumeric with -1 instead of
                    // InitField.iNumberOpt.
                    if (itemNumber.ValueNumeric > -1)
                    {
                        sb.Append(" LD.DOCUMENTNUMBER = ").Append(itemNumber.ValueNumeric);
                    }
                    else
                    {
                        sb.Append(" LD.DOCUMENTNUMBER >= ").Append(itemNumber.MinValueNumeric);
                        sb.Append(" AND LD.DOCUMENTNUMBER <= ").Append(itemNumber.MaxValueNumeric);
                    }
                    i++;
                }
                sb.Append(") AND LD.SERIE = ").Append(filter.Serie);
            }

            //Monta a condição de busca por chave da NF
            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                sb.Append(GetFilterByDocumentKey(filter.DocumentKey, "LD"));
            }

            return sb.ToString();
        }
        /// <summary>
        /// Builds the TBLOT select for lots in Received or Error. When the target status is
        /// Created, Sent is added too. Example: target Created gives "LOTSTATUS IN (r,e,s)", and
        /// any other target gives "LOTSTATUS IN (r,e)". Lots come newest first, ordered by LOTID
        /// DESC.
        /// </summary>
        public string MountTbLotSelect(DatabaseManagementFilterVO filter, LotStatus lotStatus, bool getProcessIdList)
        {
            string jobIds = string.Join(", ", filter.JobIds);

            string strAux = "SELECT LOTID {0} from tblot where LOTSTATUS {1} AND JOBID IN ({2}) ORDER BY LOTID DESC";
            // PROCESSIDLIST is selected only when the caller parses it, as GetLotsToChangeStatus
            // does.
            string getLotProcessIdListStr = getProcessIdList ? ", PROCESSIDLIST" : "";
            string strLotStatusIn = "IN (" + LotStatus.Received.GetHashCode().ToString() + "," + LotStatus.Error.GetHashCode().ToString();

            //Caso altere para o status de criado, atualizar também os status de envio apenas se não existir enviado
            //Essa validação deve ser feita apenas para lote de notas.
            if (lotStatus == LotStatus.Created)
                strLotStatusIn += "," + LotStatus.Sent.GetHashCode().ToString();
            strLotStatusIn += ")";

            return string.Format(strAux, getLotProcessIdListStr, strLotStatusIn, jobIds);
        }

        /// <summary>
        /// Finds lots to re-status that contain a processed send process for the filter. It first
        /// collects one MAX send process id per distinct access key across the NFe, CTe and MDFe
        /// kinds. It then scans the lots newest first, and each process id claims only the first
        /// lot that lists it. Example: if process 5 is in lots 9 and 4, only lot 9 is returned.
        /// </summary>
        public List<long> GetLotsToChangeStatus(DatabaseManagementFilterVO filter, LotStatus lotStatus)
        {
            List<long> lotIds = new List<long>();
            List<long> pedProcIds = new List<long>();
            List<long> processedPedProcIds = new List<long>();
            List<string> accessKeysAlreadyConsidered = new List<string>();

            // busca logDocumentId para Nfe
            string strSql = MountTbProcessSelect(filter, true, true, false, false, ProcessorEnum.NFeSend);
            // getDocKey and onlyProcessed are set and onlyFinalizedDocuments is not, so the query
            // returns ACCESSKEY, filters on status "= 1", and then, as a send kind, is still
            // limited to document status 2.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            foreach (DataRow logDocumentId in ds.Tables[0].Rows)
            {
                var key = logDocumentId["ACCESSKEY"].ToString();
                // Access keys are shared across the three kinds, so a key already taken from NFe
                // rows is skipped for CTe and MDFe. List.Contains makes each check linear in the
                // number of keys.
                if (accessKeysAlreadyConsidered.Contains(key))
                    continue;
                accessKeysAlreadyConsidered.Add(key);

                pedProcIds.Add(Convert.ToInt64(logDocumentId["PROCESSID"]));
            }

            // busca logDocumentId para Cte
            strSql = MountTbProcessSelect(filter, true, true, false, false, ProcessorEnum.CTeSend);
            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            foreach (DataRow logDocumentId in ds.Tables[0].Rows)
            {
                var key = logDocumentId["ACCESSKEY"].ToString();
                if (accessKeysAlreadyConsidered.Contains(key))
                    continue;
                accessKeysAlreadyConsidered.Add(key);

                pedProcIds.Add(Convert.ToInt64(logDocumentId["PROCESSID"]));
            }

            strSql = MountTbProcessSelect(filter, true, true, false, false, ProcessorEnum.MDFeSend);
            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            foreach (DataRow logDocumentId in ds.Tables[0].Rows)
            {
                var key = logDocumentId["ACCESSKEY"].ToString();
                if (accessKeysAlreadyConsidered.Contains(key))
                    continue;
                accessKeysAlreadyConsidered.Add(key);

                pedProcIds.Add(Convert.ToInt64(logDocumentId["PROCESSID"]));
            }

            // Returns the empty list without querying lots when no send process matched.
            if (pedProcIds.Count == 0)
                return lotIds;

            // Obtém os lotes de recepção em Erro
            strSql = MountTbLotSelect(filter, lotStatus, true);

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                long lotId = Convert.ToInt64(dr["LOTID"]);
                // Stored lists look like "(1, 2, 3)". Parentheses and spaces are removed so Split
                // yields "1", "2" and "3".
                string processIdLotStr = Convert.ToString(dr["PROCESSIDLIST"]).Replace("(", "").Replace(")", "").Replace(" ", "");

                string[] processIdLotArr = processIdLotStr.Split(',');

                foreach (string id in processIdLotArr)
                {
                    // An empty or malformed piece, such as one from an empty PROCESSIDLIST, makes
                    // Convert.ToInt64 throw.
                    long processIdLot = Convert.ToInt64(id);
                    if (!(pedProcIds.Contains(processIdLot)))
                        continue;

                    // A process already claimed by a newer lot is skipped, so older lots that also
                    // list it are not returned for it.
                    if (processedPedProcIds.Contains(processIdLot))
                        continue;

                    processedPedProcIds.Add(processIdLot);
                    // A lot holding several matching processes is added only once.
                    if(!lotIds.Contains(lotId))
                        lotIds.Add(lotId);
                }
            }

            return lotIds;

        }


        /// <summary>
        /// Updates lot statuses in pages of at most 300 ids per statement. The caller's list is
        /// consumed: it is empty when the method returns. Example: 650 ids give pages of 300, 300
        /// and 50.
        /// </summary>
        public void ChangeStatusFromTbLot(List<long> lotIds, LotStatus lotStatus)
        {
            while (lotIds.Count > 0)
            {
                List<long> partOfLotIds = new List<long>();

                int currentPageSize = (lotIds.Count > 300 ? 300 : lotIds.Count);

                // GetRange copies the first page, and RemoveRange then drops it from the list, so
                // the while condition ends when the list is empty.
                partOfLotIds = lotIds.GetRange(0, currentPageSize);
                lotIds.RemoveRange(0, currentPageSize);

                string strSql = "UPDATE TBLOT SET LOTSTATUS = {0} WHERE LOTID IN(" + string.Join(",", partOfLotIds) + ")";
                strSql = string.Format(strSql, lotStatus.GetHashCode());

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
            }
        }
        #endregion

        #region Panel

        /// <summary>
        /// Counts documents whose ALLOWDELETE is not 1. A NULL ALLOWDELETE makes the comparison
        /// unknown in SQL, so such rows are not counted.
        /// </summary>
        public long GetTotalNotSync()
        {
            string strSql =
                "SELECT COUNT(*) FROM TBLOGDOCUMENT WHERE ALLOWDELETE <> 1";

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql));
        }

        /// <summary>
        /// Counts documents with a Rejected, Duplicated or SchemaFail status, no Authorized,
        /// Cancelled, Forbidden or Nullify status, and at least one status showing printing in FS,
        /// DPEC, FSDA or EPEC.
        /// </summary>
        public long GetTotalRejectedContingency()
        {
            string strSql =
                @"SELECT COUNT(DISTINCT LOGDOCID) FROM TBLOGDOCUMENTSTATUS
                           WHERE KIND IN ({0}, {1}, {2}) AND
                                 LOGDOCID NOT IN (SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND IN ({3},{4},{5},{6})) AND
                                 LOGDOCID IN (SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND IN ({7},{8},{9},{10}))";

            strSql = string.Format(strSql, LogDocumentStatusEnum.Rejected.GetHashCode(), LogDocumentStatusEnum.Duplicated.GetHashCode(), LogDocumentStatusEnum.SchemaFail.GetHashCode(),
                                                LogDocumentStatusEnum.Authorized.GetHashCode(), LogDocumentStatusEnum.Cancelled.GetHashCode(), LogDocumentStatusEnum.Forbidden.GetHashCode(),
                                                LogDocumentStatusEnum.Nullify.GetHashCode(), LogDocumentStatusEnum.PrintedInFS.GetHashCode(), LogDocumentStatusEnum.PrintedInDPEC.GetHashCode(),
                                                LogDocumentStatusEnum.PrintedInFSDA.GetHashCode(), LogDocumentStatusEnum.PrintedInEPEC.GetHashCode());

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql));
        }

        /// <summary>
        /// Counts Forbidden documents that also have any of the four printed-in-contingency
        /// statuses.
        /// </summary>
        public long GetTotalForbiddenContingency()
        {
            string strSql =
                @"SELECT COUNT(DISTINCT LOGDOCID) FROM TBLOGDOCUMENTSTATUS
                           WHERE KIND = {0} AND
                                 LOGDOCID IN (SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND IN ({1},{2},{3},{4}))";

            strSql = string.Format(strSql, LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.PrintedInFS.GetHashCode(), LogDocumentStatusEnum.PrintedInDPEC.GetHashCode(), LogDocumentStatusEnum.PrintedInEPEC.GetHashCode(), LogDocumentStatusEnum.PrintedInFSDA.GetHashCode());

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql));
        }

        /// <summary>
        /// Counts the process ids listed in Created or Sent lots whose LOTDATE is more than six
        /// hours older than the local DateTime.Now.
        /// </summary>
        public long GetTotalPending6Hours()
        {
            string strSql =
                @"SELECT PROCESSIDLIST FROM TBLOT
                           WHERE LOTSTATUS IN ({0}, {1}) AND
                                 LOTDATE < {2}LOTDATE";

            strSql = string.Format(strSql, LotStatus.Created.GetHashCode(), LotStatus.Sent.GetHashCode(), dbProvider.DBParameterPrefix());

            // We consider events and documents with status Created and Sent
            // Ignore other status as well as events and documents that are not contained in a batch
            // Status created means that the batch was created but not sent
            // Status sent means that the batch was sent and not received or rejected

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The cutoff is computed in local time. Example: at 14:00 it is 08:00, so lots from
            // 07:59 count and lots from 08:01 do not.
            parameters.Add("LOTDATE", DateTime.Now.AddHours(-6));

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);

            long qtd = 0;
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                string processIdLotStr = Convert.ToString(dr["PROCESSIDLIST"]).Replace("(", "").Replace(")", "").Replace(" ", "");

                // Counts entries by splitting the cleaned list. Example: "(1, 2, 3)" becomes
                // "1,2,3", which gives 3. An empty list still gives 1, because Split returns one
                // empty piece.
                qtd += processIdLotStr.Split(',').Length;
            }
            return qtd;
        }

        /// <summary>
        /// Adds deferred process rows to deferred lot rows. Each lot counts as one, however many
        /// processes its PROCESSIDLIST names.
        /// </summary>
        public long GetTotalDeferred()
        {
            string strSql =
                @"SELECT COUNT(*) FROM TBPROCESS WHERE PROCESSSTATUS = " + NewProcessStatus.Deferred.GetHashCode().ToString();
            long qtd = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql));

            strSql =
                @"SELECT COUNT(*) FROM TBLOT WHERE LOTSTATUS IN(" + LotStatus.ReceptionDeferred.GetHashCode().ToString() + "," + LotStatus.RetReceptionDeferred.GetHashCode().ToString() + ")";
            long qtd1 = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql));

            return qtd + qtd1;
        }

        /// <summary>
        /// Builds the panel's problem list in a fixed order: unsynchronized documents, then
        /// rejected and then forbidden documents for each contingency print type, then documents in
        /// lots older than six hours, deferred processes, and finally reception-deferred and
        /// return-deferred lots. A document can appear several times with different messages.
        /// </summary>
        public List<PendingItemVO> GetAllPendingItens()
        {
            List<PendingItemVO> pendings = new List<PendingItemVO>();
            // Uses the same ALLOWDELETE <> 1 condition as GetTotalNotSync, so the number of items
            // added here matches that count.
            string strSql = "SELECT ACCESSKEY, JOBID FROM TBLOGDOCUMENT WHERE ALLOWDELETE <> 1";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento não sincronizado";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            // Reusable template: {0} to {2} are the negative statuses, {3} to {6} the statuses
            // that exclude a document, and {7} one printed-in-contingency status. It is filled
            // four times, once per contingency type, so each message names a single type.
            string strSqlTemplate =
                @"SELECT ACCESSKEY, JOBID FROM TBLOGDOCUMENT WHERE LOGDOCID IN(
                        SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS
                        WHERE KIND IN ({0}, {1}, {2}) AND
                              LOGDOCID NOT IN (SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND IN ({3},{4},{5},{6})) AND
                              LOGDOCID IN (SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND = {7})
                    )";

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Rejected.GetHashCode(), LogDocumentStatusEnum.Duplicated.GetHashCode(),
                                               LogDocumentStatusEnum.SchemaFail.GetHashCode(), LogDocumentStatusEnum.Authorized.GetHashCode(), LogDocumentStatusEnum.Cancelled.GetHashCode(),
                                               LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.Nullify.GetHashCode(), LogDocumentStatusEnum.PrintedInFS.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento rejeitado, porém impresso em contingência FS";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Rejected.GetHashCode(), LogDocumentStatusEnum.Duplicated.GetHashCode(),
                                               LogDocumentStatusEnum.SchemaFail.GetHashCode(), LogDocumentStatusEnum.Authorized.GetHashCode(), LogDocumentStatusEnum.Cancelled.GetHashCode(),
                                               LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.Nullify.GetHashCode(), LogDocumentStatusEnum.PrintedInDPEC.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento rejeitado, porém impresso em contingência DPEC";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Rejected.GetHashCode(), LogDocumentStatusEnum.Duplicated.GetHashCode(),
                                               LogDocumentStatusEnum.SchemaFail.GetHashCode(), LogDocumentStatusEnum.Authorized.GetHashCode(), LogDocumentStatusEnum.Cancelled.GetHashCode(),
                                               LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.Nullify.GetHashCode(), LogDocumentStatusEnum.PrintedInEPEC.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento rejeitado, porém impresso em contingência EPEC";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Rejected.GetHashCode(), LogDocumentStatusEnum.Duplicated.GetHashCode(),
                                               LogDocumentStatusEnum.SchemaFail.GetHashCode(), LogDocumentStatusEnum.Authorized.GetHashCode(), LogDocumentStatusEnum.Cancelled.GetHashCode(),
                                               LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.Nullify.GetHashCode(), LogDocumentStatusEnum.PrintedInFSDA.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento rejeitado, porém impresso em contingência FS-DA";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            // Second template, for Forbidden documents: {0} is the status that must be present and
            // {1} a single printed status.
            strSqlTemplate =
                @"SELECT ACCESSKEY, JOBID FROM TBLOGDOCUMENT WHERE LOGDOCID IN(
                        SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS
                        WHERE KIND = {0} AND
                              LOGDOCID IN (SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND = {1})
                    )";

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.PrintedInFS.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento denegado, porém impresso em contingência FS";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.PrintedInDPEC.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento denegado, porém impresso em contingência DPEC";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.PrintedInEPEC.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento denegado, porém impresso em contingência EPEC";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql = string.Format(strSqlTemplate, LogDocumentStatusEnum.Forbidden.GetHashCode(), LogDocumentStatusEnum.PrintedInFSDA.GetHashCode());

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                pending.Message = "Documento denegado, porém impresso em contingência FS-DA";
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            strSql =
                @"SELECT PROCESSIDLIST, JOBID FROM TBLOT
                    WHERE LOTSTATUS IN ({0}, {1}) AND
                          LOTDATE < {2}LOTDATE";

            strSql = string.Format(strSql, LotStatus.Created.GetHashCode(), LotStatus.Sent.GetHashCode(), dbProvider.DBParameterPrefix());

            // We consider events and documents with status Created and Sent
            // Ignore other status as well as events and documents that are not contained in a batch
            // Status created means that the batch was created but not sent
            // Status sent means that the batch was sent and not received or rejected

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Same six-hour local-time cutoff as GetTotalPending6Hours, so both report the same
            // lots.
            parameters.Add("LOTDATE", DateTime.Now.AddHours(-6));

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
            // This prefix ends with "IN ", and the stored PROCESSIDLIST text is appended straight
            // after it. That works only because the list is stored with its own parentheses, such
            // as "(1, 2)".
            strSql =
                @"SELECT L.ACCESSKEY
                    FROM TBLOGDOCUMENT L, TBPROCESS P
                    WHERE L.LOGDOCID = P.LOGDOCID AND P.PROCESSID IN ";

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string strSqlLot = strSql + Convert.ToString(dr["PROCESSIDLIST"]);
                long jobId = Convert.ToInt64(dr["JOBID"]);

                // One query per lot, each returning the access keys of the processes that lot
                // lists.
                DataSet ds2 = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSqlLot);

                foreach (DataRow dr2 in ds2.Tables[0].Rows)
                {
                    PendingItemVO pending = new PendingItemVO();
                    pending.Message = "Documento pendente a mais de 6 horas";
                    pending.JobID = jobId;
                    pending.DocumentKey = dr2["ACCESSKEY"].ToString();

                    pendings.Add(pending);
                }
            }

            // Deferred process rows are joined with their document so each item carries its access
            // key. The kind goes into the message.
            strSql =
                @"SELECT ACCESSKEY, L.JOBID, P.KIND
                    FROM TBLOGDOCUMENT L, TBPROCESS P
                    WHERE L.LOGDOCID = P.LOGDOCID AND P.PROCESSSTATUS = " + NewProcessStatus.Deferred.GetHashCode().ToString();

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                PendingItemVO pending = new PendingItemVO();
                ProcessorEnum processorEnum = (ProcessorEnum)Convert.ToInt32(dr["KIND"]);
                // GetDescription supplies the kind's display text for the message.
                pending.Message = string.Format("Processo de {0} adiado", processorEnum.GetDescription());
                pending.JobID = Convert.ToInt64(dr["JOBID"]);
                pending.DocumentKey = dr["ACCESSKEY"].ToString();

                pendings.Add(pending);
            }

            // Reception-deferred lots are expanded to document keys through their PROCESSIDLIST,
            // with the same per-lot query as above.
            strSql =
                @"SELECT PROCESSIDLIST, JOBID FROM TBLOT WHERE LOTSTATUS = " + LotStatus.ReceptionDeferred.GetHashCode().ToString();

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            strSql =
                @"SELECT L.ACCESSKEY
                    FROM TBLOGDOCUMENT L, TBPROCESS P
                    WHERE L.LOGDOCID = P.LOGDOCID AND P.PROCESSID IN ";

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string strSqlLot = strSql + Convert.ToString(dr["PROCESSIDLIST"]);
                long jobId = Convert.ToInt64(dr["JOBID"]);

                DataSet ds2 = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSqlLot);

                foreach (DataRow dr2 in ds2.Tables[0].Rows)
                {
                    PendingItemVO pending = new PendingItemVO();
                    pending.Message = "Processo de Recepção adiado";
                    pending.JobID = jobId;
                    pending.DocumentKey = dr2["ACCESSKEY"].ToString();

                    pendings.Add(pending);
                }
            }

            // Return-deferred lots are expanded the same way, with their own message.
            strSql =
                @"SELECT PROCESSIDLIST, JOBID FROM TBLOT WHERE LOTSTATUS = " + LotStatus.RetReceptionDeferred.GetHashCode().ToString();

            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            strSql =
                @"SELECT L.ACCESSKEY
                    FROM TBLOGDOCUMENT L, TBPROCESS P
                    WHERE L.LOGDOCID = P.LOGDOCID AND P.PROCESSID IN ";

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string strSqlLot = strSql + Convert.ToString(dr["PROCESSIDLIST"]);
                long jobId = Convert.ToInt64(dr["JOBID"]);

                DataSet ds2 = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSqlLot);

                foreach (DataRow dr2 in ds2.Tables[0].Rows)
                {
                    PendingItemVO pending = new PendingItemVO();
                    pending.Message = "Processo de Retorno da recepção adiado";
                    pending.JobID = jobId;
                    pending.DocumentKey = dr2["ACCESSKEY"].ToString();

                    pendings.Add(pending);
                }
            }

            return pendings;
        }

        /// DataSet - Colunas serão: LOGDOCID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, JOBID, ALLOWDELETE
        public DataSet FindLogDocumentItens(DatabaseManagementFilterVO filter)
        {
            // Dates are bound as parameters; the job ids, number ranges and key values go straight
            // into the SQL text.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Leaves out hidden documents (HIDDEN = 0). {1} adds WITH (NOLOCK) only for SQL
            // Server.
            StringBuilder strSql = new StringBuilder(string.Format(@"SELECT LOGDOCID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, JOBID, ALLOWDELETE FROM TBLOGDOCUMENT LD {1}
                                WHERE HIDDEN = 0 AND JOBID IN ({0}) ", string.Join(",", filter.JobIds),
                dbProvider is ConnectorSqlServerProvider ? "WITH (NOLOCK)" : ""));

            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                strSql.Append("AND (");
                List<RangeFilterItem> lstNrDoc = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                foreach (RangeFilterItem itemNumber in lstNrDoc)
                {
                    if (i > 0)
                        strSql.Append(" OR ");

                    if (itemNumber.ValueNumeric > InitField.iNumberOpt)
                    {
                        strSql.Append(" DOCUMENTNUMBER = ").Append(itemNumber.ValueNumeric);
                    }
                    else
                    {
                        strSql.Append(" DOCUMENTNUMBER >= ").Append(itemNumber.MinValueNumeric);
                        strSql.Append(" AND DOCUMENTNUMBER <= ").Append(itemNumber.MaxValueNumeric);
                    }
                    i++;
                }
                // Unlike the process builders, this range filter adds no series condition.
                strSql.Append(")");

            }

            //Monta a condição de busca por chave da NF
            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                strSql.Append(GetFilterByDocumentKey(filter.DocumentKey, "LD"));
            }

            // BETWEEN includes both ends, so documents dated exactly at the start or end date are
            // kept.
            if (filter.UseEmissionDate)
            {
                strSql.Append(string.Format(" AND EMISSIONDATE BETWEEN {0}EMISSIONSTARTDATE AND {0}EMISSIONENDDATE", dbProvider.DBParameterPrefix()));
                parameters.Add("EMISSIONSTARTDATE", filter.EmissionStartDate);
                parameters.Add("EMISSIONENDDATE", filter.EmissionEndDate);
            }

            // The process-date filter reads the DOCUMENTDATE column. It can be combined with the
            // emission-date filter, and then both ranges must hold.
            if (filter.UseProcessDate)
            {
                strSql.Append(string.Format(" AND DOCUMENTDATE BETWEEN {0}DOCUMENTSTARTDATE AND {0}DOCUMENTENDDATE", dbProvider.DBParameterPrefix()));
                parameters.Add("DOCUMENTSTARTDATE", filter.ProcessStartDate);
                parameters.Add("DOCUMENTENDDATE", filter.ProcessEndDate);
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Loads the status history, messages, processes and events of one log document into four
        /// separate DataSets through the out parameters, in that order.
        /// </summary>
        public void FindLogAndProcessItensByLogDocId(long logDocId, out DataSet dsStatus, out DataSet dsMessages,
                                                     out DataSet dsProcess, out DataSet dsEvent)
        {

            string prefix = dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "";

            string strSql = string.Format("SELECT LOGDOCSTATUSID, KIND, DATESTATUS, PROCESSID FROM TBLOGDOCUMENTSTATUS {0} WHERE LOGDOCID = {1}", prefix, logDocId);
            dsStatus = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            strSql = string.Format("SELECT MSGID, MSGCODE, KIND, MSGDATE FROM TBLOGDOCMESSAGE {0} WHERE LOGDOCID = {1}", prefix, logDocId);
            dsMessages = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            strSql = string.Format("SELECT PROCESSID, KIND, PROCESSSTATUS, STARTDATE, ENDDATE FROM TBPROCESS {0} WHERE LOGDOCID = {1}", prefix, logDocId);
            dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            strSql = string.Format("SELECT EVENTID, LOGDOCID, TPEVENTO, NSEQ, EVENTDATE, CSTAT, PROCESSDATAID FROM TBEVENT {0} WHERE LOGDOCID = {1}", prefix, logDocId);
            dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        /// <summary>
        /// Finds the document's job through a scalar subquery and returns that job's KIND. Rows[0]
        /// throws when the document or its job does not exist.
        /// </summary>
        public int GetJobKindByLogDocId(long logDocId)
        {
            string prefix = dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "";

            string strSql = string.Format("SELECT KIND FROM TBNDDJOB {0} WHERE ID = (SELECT JOBID FROM TBLOGDOCUMENT {0} WHERE LOGDOCID = {1})", prefix, logDocId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            return Convert.ToInt32(ds.Tables[0].Rows[0]["KIND"]);
        }

        /// <summary>
        /// Rows[0] throws when no document has this id.
        /// </summary>
        public int GetJobIdByLogDocId(long logDocId)
        {
            string prefix = dbProvider is ConnectorSqlServerProvider ? "(nolock)" : "";

            string strSql = string.Format("SELECT JOBID FROM TBLOGDOCUMENT {0} WHERE LOGDOCID = {1}", prefix, logDocId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            return Convert.ToInt32(ds.Tables[0].Rows[0]["JOBID"]);
        }

        /// <summary>
        /// Finds lots by a text LIKE match of the process id's digits against the stored
        /// PROCESSIDLIST string.
        /// </summary>
        public DataSet FindLotsByProcessID(long sendProcessId)
        {
            string strSql = string.Format("SELECT LOTID, LOTSTATUS, LOTDATE, PROCESSIDLIST FROM TBLOT {0} WHERE PROCESSIDLIST LIKE '%{1}%'",
                                                (dbProvider is ConnectorSqlServerProvider ? "(nolock)" : ""), sendProcessId);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        /// <summary>
        /// Deletes a document together with its related family. If its TBRELATEDDOCUMENT row has no
        /// PARENTID, it is the parent, and its children are deleted with it. If it has a parent,
        /// the parent and all of that parent's children, itself included, are deleted. A document
        /// with no related row is deleted alone. Example: deleting child 12 of a parent that has
        /// children 12 and 13 removes the parent, 12 and 13.
        /// </summary>
        public void RemoveLogDocument(Int64 logDocId, string sequenceTableName)
        {
            List<long> lstDocumentos = new List<long>();

            string strSql = "SELECT ID, PARENTID FROM TBRELATEDDOCUMENT WHERE LOGDOCID = " + logDocId.ToString();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            // Only the first related row is examined, so a document with more than one
            // TBRELATEDDOCUMENT row is resolved through that first row alone.
            if (ds.Tables[0].Rows.Count > 0)
            {
                //Se for pai
                if (ds.Tables[0].Rows[0].IsNull("PARENTID"))
                {
                    lstDocumentos.Add(logDocId);

                    strSql = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = " +
                             ds.Tables[0].Rows[0]["ID"].ToString();
                    ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

                    foreach (DataRow dr in ds.Tables[0].Rows)
                        lstDocumentos.Add(Convert.ToInt64(dr["LOGDOCID"]));
                }
                else
                {
                    strSql = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE ID = " +
                             ds.Tables[0].Rows[0]["PARENTID"].ToString();
                    DataSet dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

                    // Rows[0] throws if the PARENTID points to no existing related row.
                    lstDocumentos.Add(Convert.ToInt64(dsAux.Tables[0].Rows[0]["LOGDOCID"]));

                    // This query also returns the starting document, because its own row carries
                    // the same PARENTID.
                    strSql = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = " +
                             ds.Tables[0].Rows[0]["PARENTID"].ToString();
                    dsAux = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
                    foreach (DataRow dr in dsAux.Tables[0].Rows)
                        lstDocumentos.Add(Convert.ToInt64(dr["LOGDOCID"]));
                }
            }
            else
            {
                lstDocumentos.Add(logDocId);
            }

            // For each document, dependent tables are cleared before TBLOGDOCUMENT is deleted at
            // the end, and process data after the processes that reference it.
            foreach (long doc in lstDocumentos)
            {

                strSql = "DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                strSql = "DELETE FROM TBLOGDOCMESSAGE WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                strSql = "DELETE FROM TBLOGDOCUMENTPRINTED WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                // Must run before TBPROCESS is deleted, because the subquery finds the
                // PROCESSDATAIDs through this document's process rows.
                strSql = string.Format("DELETE FROM TBAUTOMATE WHERE PROCESSDATAID IN (SELECT PROCESSDATAID FROM TBPROCESS WHERE LOGDOCID = {0})", doc);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                strSql = "SELECT PROCESSDATAID, PROCESSID FROM TBPROCESS WHERE LOGDOCID = " + doc.ToString();
                ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

                List<long> lstProcessDataIds = new List<long>();
                List<long> lstProcessIds = new List<long>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // A null PROCESSDATAID gives an empty string from ToString, so the row adds
                    // only its process id.
                    if (!string.IsNullOrEmpty(dr["PROCESSDATAID"].ToString()))
                        lstProcessDataIds.Add(Convert.ToInt64(dr["PROCESSDATAID"]));
                    lstProcessIds.Add(Convert.ToInt64(dr["PROCESSID"]));
                }
                string strDataIds = string.Join(",", lstProcessDataIds);
                string strProcessIds = string.Join(",", lstProcessIds);

                if (!string.IsNullOrEmpty(strProcessIds))
                {
                    strSql = string.Format("DELETE FROM TBPROCESSLOTS WHERE PROCESSID IN ({0})", strProcessIds);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                    //Removendo lotes que não estão sendo mais utilizados.
                    strSql = "DELETE FROM TBLOTS WHERE LOTID NOT IN (SELECT DISTINCT LOTID FROM TBPROCESSLOTS)";
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
                }

                strSql = "DELETE FROM TBEVENT WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                // Also deletes any other process rows that share this document's process data, so
                // none still reference the TBPROCESSDATA rows deleted next.
                strSql = (!string.IsNullOrEmpty(strDataIds))
                         ? string.Format("DELETE FROM TBPROCESS WHERE LOGDOCID = {0} OR PROCESSDATAID IN ({1})", doc,
                                         strDataIds)
                         : string.Format("DELETE FROM TBPROCESS WHERE LOGDOCID = {0}", doc);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                if (!string.IsNullOrEmpty(strDataIds))
                {
                    strSql = string.Format("DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID IN ({0})", strDataIds);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
                }

                strSql = "DELETE FROM TBENTRYDOCUMENT WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                strSql = "DELETE FROM TBLOGDOCUMENTACTION WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                strSql = "DELETE FROM TBRELATEDDOCUMENT WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);

                // The caller-supplied table name is placed into the SQL as given. An empty or null
                // name skips this step.
                if (!string.IsNullOrEmpty(sequenceTableName))
                {
                    strSql = "DELETE FROM " + sequenceTableName + " WHERE LOGDOCID = " + doc.ToString();
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
                }

                // Runs last, after every table that references this LOGDOCID has been cleared.
                strSql = "DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = " + doc.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
            }

        }

        /// <summary>
        /// Sets ALLOWDELETE to 0 through a bound parameter. Because GetTotalNotSync counts
        /// ALLOWDELETE &lt;&gt; 1, this document is then counted and listed as not synchronized.
        /// </summary>
        public void NotSyncronizeLogDocument(Int64 logDocId)
        {
            string strSql = string.Format("UPDATE TBLOGDOCUMENT SET ALLOWDELETE = 0 WHERE LOGDOCID = {0}LOGDOCID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql, parameters, false);
        }

        /// <summary>
        /// Runs the B2B builder and returns the PROCESSID of each row, in query order.
        /// </summary>
        public virtual List<long> GetB2BProcessIds(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status)
        {
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, MountTbProcessSelectForB2B(filter, status));

            List<long> lstAux = new List<long>();
            foreach (DataRow dr in ds.Tables[0].Rows)
                lstAux.Add(Convert.ToInt64(dr["PROCESSID"]));
            return lstAux;
        }

        #endregion

        #endregion
    }
}

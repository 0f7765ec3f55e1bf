/*
 * Reads and updates job rows in TBNDDJOB and related tables, using the connection and transaction
 * held by the class. Most queries follow one pattern: the provider's parameter prefix is put into
 * the {0} placeholders with string.Format, the statement is run through DataBaseHelper, and the
 * rows are mapped to value objects. Many lookups first select only job ids and then load each job
 * through FindTorrelioJobById. Job kinds are compared as the numeric values of TorrelioJobType.
 * The block-print methods read and write the print status and alert columns, and the Exist methods
 * back duplicate checks on names, keys, paths and e-mail accounts.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.Services.DAO.Core
{

    /// <summary>
    /// Abstract class that holds the TORRELIO Job connectivity with the Database
    /// </summary>
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {
        /// <summary>
        /// Lists CTe jobs from the rows FindAllCteJobs returns for the "2.00" argument. Each row
        /// becomes a TorrelioJobVO through FillTORRELIOJob with false as the flag that
        /// GetJobByDocumentId passes as loadExecutor, so executors are not loaded. An empty table
        /// gives an empty list.
        /// </summary>
        public List<TorrelioJobVO> GetAllCteJobs()
        {
            DataSet result = FindAllCteJobs("2.00");
            List<TorrelioJobVO> jobList = new List<TorrelioJobVO>();

            foreach (DataRow dr in result.Tables[0].Rows)
            {
                TorrelioJobVO job = this.FillTORRELIOJob(dr, null, false);
                jobList.Add(job);
            }

            return jobList;
        }

        /// <summary>
        /// Uses the same row-to-object loop as GetAllCteJobs over the rows from FindAllMDFeJobs,
        /// again without loading executors.
        /// </summary>
        public List<TorrelioJobVO> GetAllMdfeJobs()
        {
            DataSet result = FindAllMDFeJobs();
            List<TorrelioJobVO> jobList = new List<TorrelioJobVO>();

            foreach (DataRow dr in result.Tables[0].Rows)
            {
                TorrelioJobVO job = this.FillTORRELIOJob(dr, null, false);
                jobList.Add(job);
            }

            return jobList;
        }

        /// <summary>
        /// Returns only the ids of jobs bound to the input connection, not loaded jobs. The integer
        /// id is concatenated into the SQL text, and no match yields an empty list.
        /// </summary>
        public List<int> FindTorrelioJobByInputConnectionId(int inputConnectionId)
        {
            string query = "SELECT ID FROM TBNDDJOB WHERE INPUTCONNECTIONID = " + inputConnectionId;

            DataSet result = DataBaseHelper.ExecuteDataSet(this.dbConnection, CommandType.Text, query);
            List<int> jobList = new List<int>();
            if (result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    jobList.Add(Convert.ToInt32(dr["ID"]));
                }
            }

            return jobList;
        }

        public List<TorrelioJobVO> FindAllNFeCTeAndMDFeJobByInputConnectionId(int inputConnectionId)
        {
            List<TorrelioJobVO> jobList = new List<TorrelioJobVO>();
            // The kinds go into the IN list as the numeric values of TorrelioJobType, because
            // GetHashCode of an int-backed enum returns its value.
            string query = $"SELECT ID FROM TBNDDJOB WHERE INPUTCONNECTIONID = {inputConnectionId} AND KIND IN ({TorrelioJobType.NFe.GetHashCode()}, {TorrelioJobType.CTe.GetHashCode()}, {TorrelioJobType.MDFe.GetHashCode()})";

            // ExecuteScalar yields the first column of the first row, so the list holds at most
            // one job. A null result, meaning no row, leaves it empty.
            var jobId = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query);
            if (jobId != null)
                jobList.Add(FindTorrelioJobById(int.Parse(jobId.ToString())));

            return jobList;
        }

        public List<TorrelioJobVO> FindAllNFeCTeJobsForPrintBlockAlerts()
        {
            List<TorrelioJobVO> jobList = new List<TorrelioJobVO>();

            // Collects NFe and CTe jobs whose BLOCKPRINTFSDA flag is 1. Each matching id triggers
            // its own FindTorrelioJobById load, so the cost grows with the number of matches.
            string query = $"SELECT ID FROM TBNDDJOB WHERE BLOCKPRINTFSDA = 1 AND KIND IN ({TorrelioJobType.NFe.GetHashCode()}, {TorrelioJobType.CTe.GetHashCode()})";
            DataSet result = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query);
            if (result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    jobList.Add(FindTorrelioJobById(Convert.ToInt32(dr["ID"])));
                }
            }

            return jobList;
        }

        public List<TorrelioJobVO> FindTorrelioJobByJobKey(string jobKey)
        {
            // One key is compared against both the document key and the events key, so a job is
            // found through either column. Each matching id is then fully loaded by
            // FindTorrelioJobById.
            string query = @"SELECT ID FROM TBNDDJOB WHERE JOBKEY = {0}JOBKEY OR JOBKEYEVENTS = {0}JOBKEYEVENTS";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("JOBKEY", jobKey);
            dbParams.Add("JOBKEYEVENTS", jobKey);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            List<TorrelioJobVO> vos = new List<TorrelioJobVO>();
            // A row that matches on both key columns is still a single row, so each job is added
            // once.
            if (dsResult.Tables[0] != null)
            {
                foreach (DataRow dr in dsResult.Tables[0].Rows)
                    vos.Add(FindTorrelioJobById(int.Parse(dr["ID"].ToString())));
            }

            return vos;
        }

        public TorrelioJobVO FindTorrelioJobByCnpjAndKind(string cnpj, TorrelioJobType kind)
        {
            // Finds a job of the given kind whose JOBNAME contains the CNPJ. In LIKE, '_' matches
            // exactly one character, so at least one character is needed on each side: for cnpj
            // "123", "nfe_123_x" matches but a name of just "123" does not.
            string query = @"SELECT ID FROM TBNDDJOB WHERE KIND = {0}KIND AND JOBNAME LIKE '%_' + {0}CNPJ + '_%'";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("KIND", kind.GetHashCode());
            dbParams.Add("CNPJ", cnpj);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            // Only the first row's id is loaded into a full job. No row returns null.
            if (dsResult.Tables[0] != null && dsResult.Tables[0].Rows.Count > 0)
            {
                return FindTorrelioJobById(int.Parse(dsResult.Tables[0].Rows[0]["ID"].ToString()));
            }

            return null;
        }

        /// <summary>
        /// Verifica se o job que está sendo excluído possui algum processamento associado
        /// </summary>
        /// <param name="id"></param>
        public void CheckJobForDelete(int id)
        {
            string query = "SELECT COUNT(*) FROM TBPROCESS WHERE JOBID = " + id;

            // Counts the process rows that reference the job. A count above zero blocks deletion
            // with a BusinessException; otherwise the method returns normally and the caller can
            // go on with the delete.
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query));

            if (count > 0)
                throw new BusinessException("Não é possível excluir o Job selecionado pois o mesmo possui registros de processamento. Realize a limpeza de base para eliminar estes registros.");
        }

        /// <summary>
        /// Returns true when any NFe, CTe or MDFe job has automatic contingency document generation
        /// on. The dedicated columns are checked first, and the job XML is read only when they give
        /// a count of zero.
        /// </summary>
        public bool ExistsNFeOrCTeJobWithAutomaticContingencyDocGen()
        {
            //primeiro consulta na coluna AUTOMATECONTINGDOCGEN e AUTOMATECONTINGDOCGENRET
            string query = "SELECT COUNT(*) FROM TBNDDJOB WHERE KIND IN ({0}, {1}, {2}) AND (AUTOMATECONTINGDOCGEN = 1 OR AUTOMATECONTINGDOCGENRET = 1)";
            query = string.Format(query, TorrelioJobType.NFe.GetHashCode(), TorrelioJobType.CTe.GetHashCode(), TorrelioJobType.MDFe.GetHashCode());
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query));

            if (count == 0)
            {
                //muitas bases não rodaram o release 23.8.1, deixando a coluna com null. Portanto, o select acima retornara 0 registros.
                //se retornar 0 registro, o código abaixo verifica no configXML se existe o NFe/CTeAutomateContingencyDocumentsGenerationSendSVC ou
                //o NFe/CTeAutomateContingencyDocumentsGenerationReturnSVC definido como true.

                query = string.Format("SELECT CONFIGXML FROM TBNDDJOB WHERE KIND in ({0}, {1})", TorrelioJobType.CTe.GetHashCode(), TorrelioJobType.NFe.GetHashCode());
                // The fallback reads CONFIGXML for CTe and NFe jobs and does plain substring
                // matches. The match is case-sensitive and needs "True" right after the opening
                // tag. The first hit raises count to 1 and stops the loop.
                DataSet dataSetJob = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query);
                foreach (DataRow row in dataSetJob.Tables[0].Rows)
                {
                    string configXML = row["CONFIGXML"].ToString();
                    if (configXML.Contains("<AutomateContingencyDocumentsGenerationSendSVC>True") ||
                        configXML.Contains("<AutomateContingencyDocumentsGenerationReturnSVC>True") ||
                        configXML.Contains("<automateContingDocGenEpec>True"))
                    {
                        count++;
                        break;
                    }
                }
                dataSetJob = null;
            }
            return count > 0;
        }

        public List<string> FindAllCertificates()
        {
            //Consulta TODOS os certificados distintos cadastrados nos jobs.
            //Foi feito desta forma pois o nome dos certificados podem variar a nomenclatura das configurações de certificados dos jobs (por exemplo, em cada job pode ter o nome do
            //certificado que foi colocado pelo usuário, tipo nfe_minhaempresa_certificado, nfe_minhaempresa_sefaz, contingencia_nfe_minhaempresa, nfce_minhaempresa_final, etc)
            string query = "SELECT DISTINCT CERTNAME FROM TBNDDJOB";
            // DISTINCT removes repeated certificate names on the database side, so each name shows
            // up once however many jobs use it.
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, CommandType.Text, query);

            List<string> listCerts = new List<string>();
            foreach (DataRow dr in dsResult.Tables[0].Rows)
            {
                // Convert.ToString turns a DBNull CERTNAME into an empty string, so both null and
                // empty names are dropped by the check that follows.
                string cert = Convert.ToString(dr["CERTNAME"]);
                if (!String.IsNullOrEmpty(cert)) listCerts.Add(cert);
            }

            return listCerts;
        }

        /// <summary>
        /// Retorna todos os JobsID, nomes dos certificados e configurações dos jobs ativos
        /// (inclui os jobs com executor de entrada mesmo que o job não esteja ativo)
        /// </summary>
        public DataSet FindJobIdsAndCertificates()
        {
            // AND binds tighter than OR. A row therefore matches when it is one of the six listed
            // kinds and has a THREADID, or when it has an ENTRYEXECUTORID, whatever its kind or
            // thread.
            string query = "SELECT ID, CERTNAME, CONFIGXML FROM TBNDDJOB WHERE KIND IN ({0}, {1}, {2}, {3}, {4}, {5}) AND THREADID IS NOT NULL OR ENTRYEXECUTORID IS NOT NULL";
            query = string.Format(query, TorrelioJobType.NFe.GetHashCode(), TorrelioJobType.CTe.GetHashCode(), TorrelioJobType.MDFe.GetHashCode(), TorrelioJobType.POST_EVENT.GetHashCode(), TorrelioJobType.PRE_EVENT.GetHashCode(), TorrelioJobType.PULL_EVENT.GetHashCode());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, CommandType.Text, query);

            // The raw data set is not returned as is. It goes through CleanConfigXmlFromDataSet
            // first, and callers get what that method returns.
            return CleanConfigXmlFromDataSet(dataSet);
        }

        public List<TorrelioJobVO> FindTorrelioJobByCteFormularyId(long formularyCteId)
        {
            List<TorrelioJobVO> jobList = new List<TorrelioJobVO>();
            // A CTe job matches when the form id is its main form in FORMULARYSETTINGSID, or when
            // it appears as the contingencyFormularyId element inside CTEFORMULARYXML. The long id
            // is concatenated into both the comparison and the LIKE pattern.
            string query = $"SELECT ID FROM TBNDDJOB WHERE (FORMULARYSETTINGSID = {formularyCteId} OR CTEFORMULARYXML LIKE '%<contingencyFormularyId>{formularyCteId}</contingencyFormularyId>%') AND KIND = {TorrelioJobType.CTe.GetHashCode()} ";

            // As in the other ExecuteScalar lookups, only the first matching id is loaded, so the
            // list holds zero or one job.
            var jobId = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query);
            if (jobId != null)
                jobList.Add(FindTorrelioJobById(int.Parse(jobId.ToString())));

            return jobList;
        }

        public List<TorrelioJobVO> FindTorrelioJobByMdfeFormularyId(long formularyMdfeId)
        {
            List<TorrelioJobVO> jobList = new List<TorrelioJobVO>();
            // MDFe jobs keep their form in MDFEFORMULARYSETTINGSID and the contingency form id in
            // the MDFEFORMULARYXML column, searched as the CTe one is, with the MDFe kind.
            string query = $"SELECT ID FROM TBNDDJOB WHERE (MDFEFORMULARYSETTINGSID = {formularyMdfeId} OR MDFEFORMULARYXML LIKE '%<contingencyFormularyId>{formularyMdfeId}</contingencyFormularyId>%') AND KIND = {TorrelioJobType.MDFe.GetHashCode()}";

            // Zero or one MDFe job is returned, taken from the first matching id.
            var jobId = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query);
            if (jobId != null)
                jobList.Add(FindTorrelioJobById(int.Parse(jobId.ToString())));

            return jobList;
        }

        public bool HasSVCConnectionSetOnJobNFe()
        {
            // Returns false as soon as one job of kind 1 has usesvc set to true in its config XML
            // but no SVCCONNECTIONID. The XML is lowercased first, so "<UseSVC>True</UseSVC>" also
            // counts. With no such job, or no rows at all, it returns true.
            var query = "SELECT SVCCONNECTIONID, CONFIGXML FROM TBNDDJOB WHERE KIND = 1";

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query);
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                if (Convert.ToString(row["CONFIGXML"]).ToLower().Contains("<usesvc>true</usesvc>") && row["SVCCONNECTIONID"] == DBNull.Value)
                    return false;
            }

            return true;
        }

        public bool HasSVCConnectionSetOnJobCTe()
        {
            // Runs the same check as HasSVCConnectionSetOnJobNFe, limited to rows of kind 4 whose
            // VERSIONDLL is exactly '2.0'.
            var query = "SELECT SVCCONNECTIONID, CONFIGXML FROM TBNDDJOB WHERE KIND = 4 AND VERSIONDLL = '2.0'";

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query);
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                if (Convert.ToString(row["CONFIGXML"]).ToLower().Contains("<usesvc>true</usesvc>") && row["SVCCONNECTIONID"] == DBNull.Value)
                    return false;
            }

            return true;
        }

        public List<SimpleJobVO> GetAllJobsOfAllEventsExecutor()
        {
            // Lists jobs attached to event executors. The join goes from each TBTHREADJOB row with
            // EVENT = 1 and a positive INSTANCEID to the jobs whose EVENTEXECUTORID points at it.
            // Only id, name and kind are read, so no full job load happens.
            String query = @" SELECT 
                            	JOB.ID, JOB.JOBNAME, JOB.KIND
                            FROM 
	                            TBTHREADJOB EXE INNER JOIN TBNDDJOB JOB 
                            ON 
	                            EXE.ID = JOB.EVENTEXECUTORID
                            WHERE 
	                            EXE.EVENT = 1 AND EXE.INSTANCEID > 0";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query);

            List<SimpleJobVO> simpleList = new List<SimpleJobVO>();

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                SimpleJobVO job = new SimpleJobVO();
                // Lowercase names such as "id" still resolve, because DataRow lookup by column
                // name falls back to a case-insensitive match.
                job.Id = Convert.ToInt32(dr["id"]);
                job.JobName = Convert.ToString(dr["jobname"]);
                job.Kind = (TorrelioJobType)Convert.ToInt32(dr["kind"]);

                simpleList.Add(job);
            }
            return simpleList;
        }

        public TorrelioJobVO GetJobByDocumentId(long documentId)
        {
            // Shortcut that loads the job without its executor.
            return GetJobByDocumentId(documentId, false);
        }

        public TorrelioJobVO GetJobByDocumentId(long documentId, bool loadExecutor)
        {
            // Resolves a logged document to its job by joining TBLOGDOCUMENT.JOBID to TBNDDJOB.
            // All job columns are selected so FillTORRELIOJob gets a complete row.
            string query = @"SELECT JOB.* FROM TBLOGDOCUMENT DOC JOIN TBNDDJOB JOB ON JOB.ID = DOC.JOBID WHERE DOC.LOGDOCID = {0}DOCUMENTID";

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("DOCUMENTID", documentId);

            // The placeholder becomes the provider's parameter prefix, so the same text fits each
            // database's parameter syntax. The name after it must match the "DOCUMENTID" parameter
            // added above.
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            // An unknown document id returns no rows and gives null; otherwise the first row is
            // mapped.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            TorrelioJobVO job = this.FillTORRELIOJob(dataSet.Tables[0].Rows[0], null, loadExecutor);

            return job;
        }

        public List<BlockPrintJobVO> FindAllNFeBlockPrintJobs()
        {
            // The link component service is fetched once and passed to FillPrintBlockJob for every
            // row, together with the row's print, block, thread and link component columns.
            INDDLinkComponentService torrelioLink = (INDDLinkComponentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TORRELIOLinkComponent);
            // Limited to NFe jobs that have a THREADID set.
            string query = "SELECT ID, JOBNAME, KIND, PRINTSTATUS, BLOCKPRINTFSDAALERT, BLOCKPRINTFSDA, THREADID, NDDLINKCOMPONENTID FROM TBNDDJOB WHERE THREADID IS NOT NULL AND KIND = {0}KIND";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("KIND", TorrelioJobType.NFe.GetHashCode());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            List<BlockPrintJobVO> listJob = new List<BlockPrintJobVO>();

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                BlockPrintJobVO printBlockJob = FillPrintBlockJob(torrelioLink, dr);
                listJob.Add(printBlockJob);
            }

            return listJob;
        }

        public List<BlockPrintJobVO> FindAllBlockPrintJobs()
        {
            INDDLinkComponentService torrelioLink = (INDDLinkComponentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TORRELIOLinkComponent);
            // Works like FindAllNFeBlockPrintJobs, but for jobs of kinds 1 and 4, written as
            // literals in the SQL.
            string query = "SELECT ID, JOBNAME, KIND, PRINTSTATUS, BLOCKPRINTFSDAALERT, BLOCKPRINTFSDA, THREADID, NDDLINKCOMPONENTID FROM TBNDDJOB WHERE THREADID IS NOT NULL AND KIND IN(1,4)";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            List<BlockPrintJobVO> listJob = new List<BlockPrintJobVO>();

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                BlockPrintJobVO printBlockJob = FillPrintBlockJob(torrelioLink, dr);
                listJob.Add(printBlockJob);
            }

            return listJob;
        }

        public void UpdateBlockPrintJob(BlockPrintJobVO job)
        {
            // Writes back only PRINTSTATUS and BLOCKPRINTFSDAALERT for job.JobId, leaving the
            // other columns unchanged. The enum values go in through GetHashCode, which gives the
            // numeric value of an int-backed enum.
            string query = "UPDATE TBNDDJOB SET PRINTSTATUS = {0}PRINTSTATUS, BLOCKPRINTFSDAALERT = {0}BLOCKPRINTFSDAALERT WHERE ID = {0}ID";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("PRINTSTATUS", job.PrintStatus.GetHashCode());
            dbParams.Add("BLOCKPRINTFSDAALERT", job.BlockPrintFSDAAlert.GetHashCode());
            dbParams.Add("ID", job.JobId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        public void SetActivePrintBlock(List<int> jobIdList, bool active)
        {
            //Necessario realizar este script no dia pois esta sendo feito uso do remoting e o jobs possuem a propriedade blocprint = 1
            //que nao eh refletida dentro das instancias. Necessario reiniciar a instancia para manipulacao.
            string query = "UPDATE TBNDDJOB SET BLOCKPRINTFSDA = {0}BLOCKPRINTFSDA WHERE ID IN({1})";

            // The ids are joined straight into the IN list, so [3, 7] gives "ID IN(3,7)", while
            // the flag stays a parameter. bool.GetHashCode returns 1 for true and 0 for false, and
            // that is the value stored.
            query = string.Format(query, dbProvider.DBParameterPrefix(), string.Join(",", jobIdList));

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("BLOCKPRINTFSDA", active.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        public void SetPrintStatus(List<int> jobIdList, bool active)
        {
            //Necessario realizar este script no dia pois esta sendo feito uso do remoting e o jobs possuem a propriedade blocprint = 1
            //que nao eh refletida dentro das instancias. Necessario reiniciar a instancia para manipulacao.
            string query = "UPDATE TBNDDJOB SET PRINTSTATUS = {0}PRINTSTATUS WHERE ID IN({1})";

            // Same shape as SetActivePrintBlock, but sets PRINTSTATUS to 1 or 0 for the listed
            // ids.
            query = string.Format(query, dbProvider.DBParameterPrefix(), string.Join(",", jobIdList));

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("PRINTSTATUS", active.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        public void UpdateBlockPrintJobAlertStatus(int id, BlockPrintAlertStatusEnum printBlockAlertSent)
        {
            // Changes only the alert column of one job and leaves PRINTSTATUS as it is, unlike
            // UpdateBlockPrintJob, which writes both.
            string query = "UPDATE TBNDDJOB SET BLOCKPRINTFSDAALERT = {0}BLOCKPRINTFSDAALERT WHERE ID = {0}ID";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("BLOCKPRINTFSDAALERT", printBlockAlertSent.GetHashCode());
            dbParams.Add("ID", id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        #region ExistJob...
        public bool ExistJobByName(long jobId, string jobName)
        {
            // Checks whether another job already uses the name, ignoring case: the column is
            // lowered in SQL and the argument with ToLower. The row with jobId is excluded so a
            // job being saved does not clash with itself. For job 5 named "NFe", a job 8 named
            // "nfe" gives true, while job 5 alone gives false.
            String query = $"SELECT COUNT(ID) FROM TBNDDJOB WHERE LOWER(JOBNAME) = {dbProvider.DBParameterPrefix()}JOBNAME AND ID <> {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("JOBNAME", jobName.ToLower());
            dbParams.Add("ID", jobId);

            var result = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            return Convert.ToInt32(result) > 0 ? true : false;
        }

        public int GetJobEventInstancePort(long jobId)
        {
            // Finds the remoting port of the instance that runs the job's event executor, going
            // through TBTHREADJOB to TBINSTANCE.
            String query = $"SELECT REMOTINGPORT FROM TBNDDJOB TJ " +
                                    $"INNER JOIN TBTHREADJOB TT ON TT.ID = TJ.EVENTEXECUTORID " +
                                    $"INNER JOIN TBINSTANCE TI ON TI.ID = TT.INSTANCEID " +
                                    $"WHERE TJ.ID = {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("ID", jobId);

            //If no instance executor is associated for this job, the default port 999 is used
            var result = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            // A missing row (null) and a stored 0 both fall back to 999. A stored 8085 is returned
            // unchanged.
            var port = result == null ? 999 : Convert.ToInt32(result);
            return port == 0 ? 999 : port;
        }

        public bool ExistJobByKey(string jobKey)
        {
            // Case-insensitive existence check on JOBKEY. Unlike ExistJobByName, no id is
            // excluded, so the job's own row also counts.
            String query = $"SELECT COUNT(ID) FROM TBNDDJOB WHERE LOWER(JOBKEY) = {dbProvider.DBParameterPrefix()}JOBKEY";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("JOBKEY", jobKey.ToLower());

            var result = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            return Convert.ToInt32(result) > 0 ? true : false;
        }

        public bool ExistJobByEventKey(string jobEventKey)
        {
            // Same check against JOBKEYEVENTS, the second key column that FindTorrelioJobByJobKey
            // also searches.
            String query = $"SELECT COUNT(ID) FROM TBNDDJOB WHERE LOWER(JOBKEYEVENTS) = {dbProvider.DBParameterPrefix()}JOBKEYEVENTS";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("JOBKEYEVENTS", jobEventKey.ToLower());

            var result = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            return Convert.ToInt32(result) > 0 ? true : false;
        }

        public bool ExistJobByInputFilePath(string inputFilePath)
        {
            // Counts jobs whose input connection has the given path, compared in lowercase. The
            // inner join leaves out jobs whose INPUTCONNECTIONID has no matching connection.
            String query = $@"SELECT COUNT(JOB.ID) FROM TBNDDJOB JOB
                           INNER JOIN TBINPUTCONNECTION INP ON INP.ID = job.INPUTCONNECTIONID
                           WHERE LOWER(INP.INPUTFILEPATH) = {dbProvider.DBParameterPrefix()}INPUTFILEPATH";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("INPUTFILEPATH", inputFilePath.ToLower());

            var result = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);

            return Convert.ToInt32(result) > 0 ? true : false;
        }

        public virtual bool ExistJobByEventInputFilePath(string inputFilePath)
        {
            //Is necessary to validate 2 types of InputConnection (common input connection and emailAccount entry event) - INPUTFILEPATH insse this scenario is a CNPJ.
            String query = $@"SELECT ID FROM TBINPUTCONNECTION INP 
                           WHERE LOWER(INP.INPUTFILEPATH) = {dbProvider.DBParameterPrefix()}INPUTFILEPATH";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("INPUTFILEPATH", inputFilePath.ToLower());

            // First finds input connections with that path. Then it searches job ENTRYXML for an
            // EventInputConnectionId element holding the connection's id, because event entries
            // refer to the connection inside the XML rather than through INPUTCONNECTIONID. If no
            // connection is found, the result is false.
            var result = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            if (result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    //Entry event that use email configuration
                    var inputId = Convert.ToInt32(dr[0]);
                    String queryInput = $@"SELECT COUNT(JOB.ID) FROM TBNDDJOB JOB
                                        WHERE JOB.ENTRYXML LIKE '%<EventInputConnectionId>{inputId}</EventInputConnectionId>%'";

                    var jobCount = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, queryInput);
                    return Convert.ToInt32(jobCount) > 0 ? true : false;
                }
            }

            return false;
        }

        public bool ExistJobByEntryEmail(string email)
        {
            // Looks up the address in TBEMAILACCOUNT in lowercase. Then it counts jobs whose
            // ENTRYXML names the account id either as EmailAccount or as SharedEmailAccountID. An
            // unknown address returns false without querying jobs.
            String query = $@"SELECT ID from TBEMAILACCOUNT
                           WHERE LOWER(EMAIL) = {dbProvider.DBParameterPrefix()}EMAIL";
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("EMAIL", email.ToLower());

            var result = DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            if (result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    var idEmail = Convert.ToInt32(dr[0]);
                    // The numeric account id is written into both LIKE patterns, so a job that
                    // uses the account in either role is counted.
                    String queryXmlEntry = $@"SELECT COUNT(JOB.ID) FROM TBNDDJOB JOB
                                        WHERE JOB.ENTRYXML LIKE '%<EmailAccount>{idEmail}</EmailAccount>%' OR 
                                              JOB.ENTRYXML LIKE '%<SharedEmailAccountID>{idEmail}</SharedEmailAccountID>%'";

                    var jobCount = DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, queryXmlEntry);
                    return Convert.ToInt32(jobCount) > 0 ? true : false;
                }
            }
            return false;
        }
        #endregion
    }
}

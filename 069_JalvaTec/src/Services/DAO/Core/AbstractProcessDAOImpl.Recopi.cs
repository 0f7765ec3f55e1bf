/*
 * Data access for the TBRECOPI request table and a few related lookups, all run on the shared
 * dbConnection and dbTransaction. A worker fetches not-processed rows for its jobs, sets single
 * rows' status, and writes results back by ID; a reset returns rows stuck in process to
 * not-processed. A manager screen shares one filter builder between a count query and a paged
 * list, so the count and the pages cover the same rows. Other methods read processes by document
 * key, the DFe store-returns flag, pending SEFAZ status consults and MDF-e not-closed consults.
 * Each SQL text carries {0} placeholders that String.Format fills with the provider's parameter
 * prefix, so the same text serves every provider.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.XPath;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO, IDatabaseDAO
    {      
        /// <summary>
        /// Whether B2B processes in error may be queued again; engines that lack what the reprocess needs override it.
        /// </summary>
        public virtual bool AllowReprocessB2BErrorStatus()
        {
            return true;
        }

        /// <summary>
        /// Returns up to documentQuantity not-processed requests belonging to the given jobs,
        /// oldest ID first; a null or empty job list returns an empty list without touching the
        /// database.
        /// </summary>
        public virtual List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<Int32> jobIdList)
        {
            // Returning early also keeps the query from ending up with an empty IN () list.
            if (jobIdList == null || jobIdList.Count == 0)
                return new List<RecopiVO>();

            DataBaseParameters parametros = new DataBaseParameters();

            // GetHashCode on an enum yields its underlying integer value, which is what the STATUS
            // column stores.
            parametros.Add("STATUS", NewProcessStatus.NotProcessed.GetHashCode());

            string parms = String.Empty;
            int i = 1;
            // Builds one named parameter per job; for jobs [7, 9] this gives "{0}JOBID1,{0}JOBID2"
            // with JOBID1=7 and JOBID2=9, and the comma is only added while i is below the count,
            // so there is no trailing comma.
            foreach (var jobIdListString in jobIdList)
            {
                parms += "{0}JOBID" + i;
                if (i < jobIdList.Count)
                    parms += ",";
                parametros.Add("JOBID" + i, jobIdListString);
                i++;
            }
            // Only now is {0} replaced by the provider prefix, turning each entry into a real
            // parameter name that matches the ones added above.
            parms = String.Format(parms, dbProvider.DBParameterPrefix());

            // documentQuantity is written straight into TOP(), while the status and job IDs travel
            // as parameters; ORDER BY ID ASC hands out the oldest requests first.
            string query = String.Format("SELECT TOP({0}) ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION \r\n                                FROM TBRECOPI WHERE STATUS = {1}STATUS AND JOBID IN({2}) ORDER BY ID ASC", documentQuantity, dbProvider.DBParameterPrefix(), parms);

            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parametros);

            List<RecopiVO> registers = new List<RecopiVO>();

            // Each row becomes a RecopiVO through BuildRecopiRegister, which is shared with the
            // manager and by-ID queries so all of them map columns the same way.
            foreach (DataRow row in dataset.Tables[0].Rows)
            {
                registers.Add(BuildRecopiRegister(row));
            }

            return registers;
        }

        /// <summary>
        /// Writes a request's outcome (returned XML, status, protocol number, error code and
        /// message) back to its row, matched by ID.
        /// </summary>
        public virtual void UpdateRecopiRequest(RecopiVO request)
        {
            var query = "UPDATE TBRECOPI SET RETXML = {0}RETXML, STATUS = {0}STATUS, NPROT = {0}NPROT, CSTAT = {0}CSTAT, MSGDESCRIPTION = {0}MSGDESCRIPTION WHERE ID = {0}ID";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("RETXML", request.RetXml);
            parameters.Add("STATUS", request.Status.GetHashCode());
            parameters.Add("NPROT", request.Nprot);
            parameters.Add("CSTAT", request.CstatError);
            parameters.Add("MSGDESCRIPTION", request.ErrorDescription);
            parameters.Add("ID", request.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Moves every row in InProcess back to NotProcessed, for all jobs at once, so nothing left
        /// half-done stays out of the queue.
        /// </summary>
        public void ResetRecopiInProcessRegisters()
        {
            var query = "UPDATE TBRECOPI SET STATUS = {0}STATUS WHERE STATUS = {0}OLDSTATUS";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("STATUS", RecopiStatusEnum.NotProcessed.GetHashCode());
            parameters.Add("OLDSTATUS", RecopiStatusEnum.InProcess.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Changes only the status of one row, leaving the result fields as they are.
        /// </summary>
        public void UpdateRecopiStatus(long id, RecopiStatusEnum status)
        {
            var query = "UPDATE TBRECOPI SET STATUS = {0}STATUS WHERE ID = {0}ID";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("STATUS", status.GetHashCode());
            parameters.Add("ID", id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Maps one TBRECOPI row to a RecopiVO; the row must contain every column in the shared
        /// SELECT list, including CSTAT and MSGDESCRIPTION.
        /// </summary>
        protected RecopiVO BuildRecopiRegister(DataRow row)
        {
            var register = new RecopiVO();
            register.Id = Convert.ToInt64(row["ID"]);            
            register.JobId = Convert.ToInt64(row["JOBID"]);
            register.InternalId = Convert.ToString(row["INTERNALID"]);
            register.RequestXml = Convert.ToString(row["REQUESTXML"]);
            register.RetXml = Convert.ToString(row["RETXML"]);
            register.Status = (RecopiStatusEnum)Convert.ToInt16(row["STATUS"]);
            register.ProcessDate = Convert.ToDateTime(row["PROCESSDATE"]);
            register.TpOp = Convert.ToString(row["TPOP"]);
            register.Nprot = Convert.ToString(row["NPROT"]);
            register.CnpjOrig = Convert.ToString(row["CNPJORIGSTR"]);
            register.CnpjOrigUF = Convert.ToString(row["ORIGUF"]);
            register.CnpjDest = Convert.ToString(row["CNPJDESTSTR"]);
            register.CnpjDestUF = Convert.ToString(row["DESTUF"]);

            // A DBNull CSTAT turns into an empty string here, so a missing error code becomes a
            // null CstatError instead of failing in Convert.ToInt32.
            var codeError = row["CSTAT"]?.ToString();
            var msgDescription = Convert.ToString(row["MSGDESCRIPTION"]);
            register.CstatError = !string.IsNullOrWhiteSpace(codeError) ? Convert.ToInt32(row["CSTAT"]) : default(int?);
            // A blank message is stored as null, so callers can tell "no error" by checking for
            // null alone.
            register.ErrorDescription = !String.IsNullOrWhiteSpace(msgDescription) ? msgDescription : null;

            return register;
        }              

        /// <summary>
        /// Counts the rows the manager filter matches, using the same where clause as
        /// FindAllRecopiDocumentsManager so the total agrees with the pages.
        /// </summary>
        public int CountAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData)
        {
            DataBaseParameters parametros = new DataBaseParameters(DatabaseContext.Instance.Provider);

            var permissionedJobsId = filterData.User.JobIdList;

            var where = MountWhereClause(filterData, parametros, permissionedJobsId);

            string query = "SELECT COUNT(ID) FROM TBRECOPI WHERE (1=1) {0}";            
            // The outer Format runs after the where clause is inserted, so the {0} markers inside
            // it are filled with the prefix in the same pass as the outer text.
            query = String.Format(String.Format(query, where), dbProvider.DBParameterPrefix());

            object countObj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parametros);
            // A null scalar is reported as zero rows.
            return countObj != null ? Convert.ToInt32(countObj) : 0;
        }

        /// <summary>
        /// Returns one page of manager results, sorted by the requested columns, using
        /// provider-specific paging.
        /// </summary>
        public List<RecopiVO> FindAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData)
        {
            DataBaseParameters parametros = new DataBaseParameters(DatabaseContext.Instance.Provider); 

            var sortingQuery = SortingCommand(filterData.ListSorting);
            var currentPagePos = String.Empty;
            var permissionedJobsId = filterData.User.JobIdList;

            var where = MountWhereClause(filterData, parametros, permissionedJobsId);
            var query = String.Empty;
            var fullQuery = String.Empty;

            // Informix pages with SKIP/FIRST; other providers number rows with ROW_NUMBER and
            // filter on that number.
            if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
            {
                // For CurrentPage 3 and PageSize 20 this gives " SKIP 40 FIRST 20"; page numbers
                // are taken to start at 1.
                var skipTo = ((filterData.CurrentPage - 1) * filterData.PageSize).ToString();
                currentPagePos = " SKIP " + skipTo + " FIRST " + filterData.PageSize.ToString();

                query = "SELECT * FROM ( SELECT {0} TABLERESULT.* \r\n                                        FROM ( SELECT ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION \r\n                                               FROM TBRECOPI WHERE (1=1) {1}\r\n                                              ) TABLERESULT\r\n                                      ) ORDER BY {2}";
                fullQuery = String.Format(String.Format(query, currentPagePos, where, sortingQuery), dbProvider.DBParameterPrefix());
            } 
            else
            {
                parametros.Add(dbProvider.CreateParameter("CURRENTPAGE", filterData.CurrentPage, ParameterDirection.Input, DbType.Int32));
                parametros.Add(dbProvider.CreateParameter("PAGESIZE", filterData.PageSize, ParameterDirection.Input, DbType.Int32));

                // With CurrentPage 3 and PageSize 20 the bounds are LINHA > 40 and LINHA < 61,
                // which keeps rows 41 to 60.
                currentPagePos = " WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

                // The sort order is used inside ROW_NUMBER() here, so the numbering, and therefore
                // which rows land on each page, follows the chosen sort.
                query = "SELECT * FROM ( SELECT ROW_NUMBER() OVER ( ORDER BY {0} ) LINHA, ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION \r\n                                        FROM TBRECOPI WHERE (1=1) {1}\r\n                                      ) TABLERESULT {2}";
                fullQuery = String.Format(String.Format(query, sortingQuery, where, currentPagePos), dbProvider.DBParameterPrefix());
            }

                DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, fullQuery, parametros);           

            List<RecopiVO> registers = new List<RecopiVO>();

            foreach (DataRow row in dataset.Tables[0].Rows)
            {
                registers.Add(BuildRecopiRegister(row));
            }

            return registers;
        }

        /// <summary>
        /// Builds the shared filter text and adds its parameters to the caller's collection; the
        /// returned text still holds {0} placeholders that the caller fills, and every condition
        /// begins with AND to follow "WHERE (1=1)".
        /// </summary>
        private string MountWhereClause(RecopiDocumentsManagerFilterVO filter, DataBaseParameters parameters, List<int> jobsPermissioneds)
        {
            string where = String.Empty;

            // A JobId of zero or less means no single-job filter.
            if (filter.JobId > 0)
            {
                parameters.Add(dbProvider.CreateParameter("JOBID", filter.JobId, ParameterDirection.Input, DbType.Int64));
                where += " AND JOBID = {0}JOBID ";
            }

            // Permissão obtida
            if (jobsPermissioneds.Count > 0)
            {
                var jobsIn = JalvaTec.Util.uIO.ConcatJobIdIn(jobsPermissioneds, "JOBID");
                where += String.Format(" and (JOBID IN (" + jobsIn + ")) ");
            }

            // The All status value turns the status filter off.
            if (filter.StatusId != (int)JalvaTec.eForms.Services.Business.Recopi.RecopiStatusEnum.All)
            {
                parameters.Add(dbProvider.CreateParameter("STATUS", filter.StatusId, ParameterDirection.Input, DbType.Int32));
                where += " AND STATUS = {0}STATUS ";
            }

            // The date range is always applied, so both dates must be set to values the database
            // accepts.
            parameters.Add(dbProvider.CreateParameter("STARTDATE", filter.StartDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", filter.EndDate, ParameterDirection.Input, DbType.DateTime));
            where += " AND PROCESSDATE >= {0}STARTDATE AND PROCESSDATE <= {0}ENDDATE ";

            // A blank internal ID adds no condition.
            if (!string.IsNullOrWhiteSpace(filter.InternalId))
            {
                parameters.Add(dbProvider.CreateParameter("INTERNALID", (object)filter.InternalId, ParameterDirection.Input, DbType.String));
                where += " AND INTERNALID = {0}INTERNALID ";
            }

            // Source and destination CNPJs use different column prefixes, so their parameter names
            // differ and both filters can be used together.
            if(!String.IsNullOrEmpty(filter.CNPJSource))
                where += " AND " + CreateCNPJFilterWhere(filter.CNPJSource, "CNPJORIG", parameters);

            if (!String.IsNullOrEmpty(filter.CNPJDestiny))
                where += " AND " + CreateCNPJFilterWhere(filter.CNPJDestiny, "CNPJDEST", parameters);

            return where;
        }

        /// <summary>
        /// Splits a CNPJ into base, order and check digit through HelperXml.GetParamsCNPJAlfa and
        /// returns three equality conditions, each with a matching parameter named after the column
        /// prefix.
        /// </summary>
        protected string CreateCNPJFilterWhere(string cnpj, string columnPrefix, DataBaseParameters parameters)
        {
            if (string.IsNullOrWhiteSpace(cnpj))
                return string.Empty;

            var fiscalNumber = HelperXml.GetParamsCNPJAlfa(cnpj);
            // A part that cannot be parsed is sent as DBNull; in SQL an equality against NULL is
            // never true, so such a filter matches no rows.
            parameters.Add(dbProvider.CreateParameter(columnPrefix + "BASE", fiscalNumber.CnpjBase.HasValue ? (object)fiscalNumber.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter(columnPrefix + "ORDEM", fiscalNumber.CnpjOrdem.HasValue ? (object)fiscalNumber.CnpjOrdem.Value : DBNull.Value, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(columnPrefix + "DV", fiscalNumber.CnpjDv.HasValue ? (object)(int)fiscalNumber.CnpjDv.Value : DBNull.Value, ParameterDirection.Input, DbType.Int16));

            // For prefix CNPJORIG this returns "CNPJORIGBASE = {0}CNPJORIGBASE AND CNPJORIGORDEM =
            // {0}CNPJORIGORDEM AND CNPJORIGDV = {0}CNPJORIGDV", with the prefix filled in later by
            // the caller's Format.
            return columnPrefix + "BASE = {0}" + columnPrefix + "BASE " +
                  "AND " + columnPrefix + "ORDEM = {0}" + columnPrefix + "ORDEM " +
                  "AND " + columnPrefix + "DV = {0}" + columnPrefix + "DV";
        }

        /// <summary>
        /// Turns screen sort keys into an ORDER BY list; the match is case-insensitive, and keys
        /// other than the five listed are skipped.
        /// </summary>
        private string SortingCommand(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                var sortQuery = new List<string>();

                foreach (var sort in listSorting)
                {
                    var sortPart = string.Empty;

                    switch (sort.Key.ToLower())
                    {
                        case "jobname": sortPart = " JOBID "; break;
                        case "status": sortPart = " STATUS "; break;
                        case "typeoperation": sortPart = " TPOP "; break;
                        case "processdate": sortPart = " PROCESSDATE "; break;
                        case "registrynumber": sortPart = " NPROT "; break;
                    }

                    // Only a value of "DESC" (any case, spaces trimmed) sorts descending; any
                    // other value, including null, sorts ascending.
                    if (!string.IsNullOrEmpty(sortPart))
                        sortQuery.Add(sortPart + (string.Equals(sort.Value?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC"));
                }

                return string.Join(",", sortQuery);
            }
            else
                return " PROCESSDATE DESC ";
        }        

        /// <summary>
        /// Returns the request with the given ID, or null when no row matches.
        /// </summary>
        public RecopiVO FindRecopiDocumentById(long id)
        {
            string query = "SELECT ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION FROM TBRECOPI WHERE ID = {0}ID";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parametros = new DataBaseParameters();
            parametros.Add("ID", id);

            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parametros);

            RecopiVO register = null;
            if (dataset.Tables[0].Rows.Count > 0)
            {
                register = BuildRecopiRegister(dataset.Tables[0].Rows[0]);
            }

            return register;
        }
        
        /// <summary>
        /// Finds processes of one processor kind whose logged document has the same issuer CNPJ,
        /// number, series, model and emission type as the given access key, newest process first.
        /// </summary>
        public List<NewProcessVO> GetProcessList(string documentKey, ProcessorEnum processorType)
        {
            // The key is split into its fields here; serie, model, documentNumber and emissionType
            // must hold numeric text for the conversions further down to succeed.
            HelperXml.GetDocumentNumberFields(documentKey, out string cnpj, out string model, out string serie, out string documentNumber, out string emissionType);
            CNPJCPFAlfanumerico c = HelperXml.GetParamsCNPJAlfa(cnpj);

            var query = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN  TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  WHERE 
                                    TP.KIND = {0}KIND 
                                    AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND TL.CNPJEMITDV = {0}CNPJEMITDV
                                    AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND TL.SERIE = {0}SERIE
                                    AND TL.MODEL = {0}MODEL 
                                    AND TL.EMISSIONTYPE = {0}EMISSIONTYPE 
                                    ORDER BY TP.PROCESSID DESC";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters p = new DataBaseParameters(DatabaseContext.Instance.Provider);
                        
            p.Add("KIND", processorType.GetHashCode());
            // CNPJ parts that cannot be parsed are sent as DBNull, which matches no row in an
            // equality test.
            p.Add("CNPJEMITBASE", c == null || !c.CnpjBase.HasValue ? DBNull.Value : (object)c.CnpjBase.Value);
            p.Add("CNPJEMITORDEM", c == null || !c.CnpjOrdem.HasValue ? DBNull.Value : (object)c.CnpjOrdem.Value);
            p.Add("CNPJEMITDV", c == null || !c.CnpjDv.HasValue ? DBNull.Value : (object)Convert.ToInt32(c.CnpjDv.Value));
            p.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));            
            p.Add("SERIE", Convert.ToInt16(serie));
            p.Add("MODEL", Convert.ToInt16(model));
            p.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, p);
            
            List<NewProcessVO> processes = new List<NewProcessVO>();
            
            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // Rows whose stored access key differs from the requested one are skipped,
                    // while rows with no stored key are kept, since the field match alone is
                    // trusted for them.
                    if (row["ACCESSKEY"] != DBNull.Value && row["ACCESSKEY"].ToString() != documentKey) 
                        continue;
                    
                    NewProcessVO processVo = new NewProcessVO();

                    // The false argument is passed through to FillProcess unchanged.
                    this.FillProcess(row, processVo, false);
                    
                    processes.Add(processVo);
                }
            }
            
            // The collected processes go through DeCompressProcessList before they are returned.
            return this.DeCompressProcessList(processes);
        }
        /// <summary>
        /// Reads the STORERETURNS flag of the DFe configuration for a CNPJ and document kind; when
        /// no configuration row exists the answer is false.
        /// </summary>
        public bool FindConfigDFeByCnpj(string cnpj, DFeDocumentKindEnum documentKind)
        {
            var cnpjParams = HelperXml.GetParamsCNPJAlfa(cnpj);

            var query = "SELECT STORERETURNS FROM TBDFECONFIG WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND KIND = {0}KIND";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parametros = new DataBaseParameters();
            parametros.Add("CNPJBASE", cnpjParams.CnpjBase.HasValue ? (object)cnpjParams.CnpjBase.Value : DBNull.Value);
            parametros.Add("CNPJORDEM", cnpjParams.CnpjOrdem.HasValue ? (object)cnpjParams.CnpjOrdem.Value : DBNull.Value);
            parametros.Add("CNPJDV", cnpjParams.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjParams.CnpjDv.Value) : DBNull.Value);
            parametros.Add("KIND", documentKind);

            var dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parametros);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is read.
                return Convert.ToBoolean(dataset.Tables[0].Rows[0]["STORERETURNS"]);
            }

            return false;
        }

        /// <summary>
        /// Looks up the pending SEFAZ status consult for a document key.
        /// </summary>
        public SefazStatusConsultVO FindRegisterPendingConsultByKey(string documentKey)
        {
            var query = "SELECT * FROM TBSEFAZSTATUSCONSULT WHERE DOCUMENTKEY = {0}DOCUMENTKEY AND STATUS = {0}STATUS";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("DOCUMENTKEY", documentKey);
            parameters.Add("STATUS", SefazStatusConsultEnum.Pending);

            var dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // The object is created before the loop, so with no match it comes back with its
            // default values, and with several matches the last row's values overwrite the earlier
            // ones.
            var register = new SefazStatusConsultVO();
            foreach (DataRow row in dataset.Tables[0].Rows)
            {
                register.Id = Convert.ToInt64(row["ID"]);
                register.Cnpj = Convert.ToString(row["CNPJSTR"]);
                register.KindFilial = Convert.ToInt16(row["KINDFILIAL"]);
                register.DocumentKey = row["DOCUMENTKEY"].ToString();
                register.RetXml = row["RETXML"].ToString();
                register.FileName = row["FILENAME_NG"].ToString();
                register.Tracking = row["TRACKING_NG"].ToString();
                register.Status = (SefazStatusConsultEnum)Convert.ToInt16(row["STATUS"]);
            }

            return register;
        }

        /// <summary>
        /// Inserts a not-closed MDF-e consult, storing the CNPJ both as text and split into base,
        /// order and check digit.
        /// </summary>
        public void InsertMdfeConsultNotClosed(MdfeConsultNotClosedVO consultMdfeNotClosed)
        {
            var cnpj = consultMdfeNotClosed.Cnpj;
            CNPJCPFAlfanumerico cnpjNumbers = HelperXml.GetParamsCNPJAlfa(cnpj);

            var query = @"INSERT INTO TBMDFECONSULTNOTCLOSED (RETXML, KINDFILIAL, CONSULTDATE, FILENAME_NG, TRACKING_NG, PROCESSID, STATUS, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                                    VALUES({0}RETXML, {0}KINDFILIAL, {0}CONSULTDATE, {0}FILENAME_NG, {0}TRACKING_NG, {0}PROCESSID, {0}STATUS, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parametros = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parametros.Add("KINDFILIAL", consultMdfeNotClosed.KindFilial);
            parametros.Add("RETXML", consultMdfeNotClosed.RetXml);
            parametros.Add("CONSULTDATE", consultMdfeNotClosed.ConsultDate);
            parametros.Add("FILENAME_NG", consultMdfeNotClosed.FileName);
            parametros.Add("TRACKING_NG", consultMdfeNotClosed.Tracking);
            parametros.Add("PROCESSID", consultMdfeNotClosed.ProcessId);
            parametros.Add("STATUS", consultMdfeNotClosed.Status);
            // A blank CNPJ text is written as DBNull.
            parametros.Add("CNPJSTR", (!string.IsNullOrWhiteSpace(cnpjNumbers?.CnpjStr) ? (object)cnpjNumbers.CnpjStr : DBNull.Value));
            parametros.Add("CNPJBASE", cnpjNumbers.CnpjBase.HasValue ? (object)cnpjNumbers.CnpjBase.Value : DBNull.Value);
            parametros.Add("CNPJORDEM", cnpjNumbers.CnpjOrdem.HasValue ? (object)cnpjNumbers.CnpjOrdem.Value : DBNull.Value);
            parametros.Add("CNPJDV", cnpjNumbers.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjNumbers.CnpjDv.Value) : DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parametros, false);
        }

        /// <summary>
        /// Returns the pending not-closed MDF-e consult for a process ID; as with the SEFAZ lookup,
        /// no match gives a new object with default values, and several matches leave the last
        /// row's values.
        /// </summary>
        public MdfeConsultNotClosedVO FindRegisterPendingConsultByRegistryProcessId(long processId)
        {
            var query = "SELECT * FROM TBMDFECONSULTNOTCLOSED WHERE PROCESSID = {0}PROCESSID AND STATUS = {0}STATUS";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("PROCESSID", processId);
            parameters.Add("STATUS", SefazStatusConsultEnum.Pending);

            var dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            var register = new MdfeConsultNotClosedVO();
            foreach (DataRow row in dataset.Tables[0].Rows)
            {
                register.Id = Convert.ToInt64(row["ID"]);
                register.ProcessId = Convert.ToInt64(row["PROCESSID"]);
                register.Cnpj = row["CNPJSTR"].ToString();
                register.KindFilial = Convert.ToInt16(row["KINDFILIAL"]);
                register.ConsultDate = Convert.ToDateTime(row["CONSULTDATE"]);
                register.RetXml = row["RETXML"].ToString();
                register.FileName = row["FILENAME_NG"].ToString();
                register.Tracking = row["TRACKING_NG"].ToString();
                register.Status = (MdfeConsultNotClosedEnum)Convert.ToInt16(row["STATUS"]);
            }

            return register;
        }

        /// <summary>
        /// Updates a consult's returned XML, status, date and error description, matched by ID; the
        /// CNPJ and process columns are not changed.
        /// </summary>
        public void UpdateMdfeConsultNotClosed(MdfeConsultNotClosedVO consult)
        {
            var query = @"UPDATE TBMDFECONSULTNOTCLOSED SET RETXML = {0}RETXML, STATUS = {0}STATUS, CONSULTDATE = {0}CONSULTDATE, 
                                DESCRIPTIONERROR = {0}DESCRIPTIONERROR WHERE ID = {0}ID";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("RETXML", consult.RetXml);
            parameters.Add("STATUS", consult.Status);
            parameters.Add("CONSULTDATE", consult.ConsultDate);
            parameters.Add("ID", consult.Id);
            parameters.Add("DESCRIPTIONERROR", consult.DescriptionError);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }
    }
}

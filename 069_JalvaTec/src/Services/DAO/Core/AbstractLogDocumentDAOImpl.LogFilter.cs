/*
 * Builds SQL for the document log monitor, maps the returned DataSet rows into value objects, and
 * writes and reads filter-log entries in TBLOGFILTERDOCUMENT. The Mount methods assemble a WHERE
 * clause from fragments built by the caller plus fields of the filter. They add typed parameters
 * to the shared DataBaseParameters collection as they go, then replace every {0} with the
 * provider's parameter prefix. The Fill methods read the first table of a DataSet row by row and
 * append one VO per row to a list the caller supplies, so anything already in that list stays. The
 * FindAllLogFilter overloads run their own queries on the instance connection and transaction,
 * using CreateWhereJob for the job condition where needed, and map rows through
 * FillLogFilterDocumentVO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
        /// <summary>
        /// Maps each row of the first table into a LogDocumentMonitorVO and appends it to docs;
        /// other tables are ignored, and an empty table leaves docs unchanged. Mandatory columns
        /// are read directly, optional ones only when their text is non-empty.
        /// </summary>
        private void FillLogDocumentList(DataSet ds, List<LogDocumentMonitorVO> docs)
        {
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                var vo = new LogDocumentMonitorVO
                {
                    DocumentId = GetLong(r["LOGDOCID"]),
                    JobId = GetLong(r["JOBID"]),
                    DocumentStatus = GetInt(r["DOCUMENTSTATUS"]),
                    DocNumber = Convert.ToString(r["DOCUMENTNUMBER"]),
                    Dest = Convert.ToString(r["DEST"]),
                    DocKey = HelperXml.GetCompleteDocumentKey(r)
                };

                // DBNull.ToString() returns an empty string, so this test skips both a null
                // reference and a database null; the same guard is used for each optional column
                // below.
                if (r["EMISSIONDATE"] != null && !string.IsNullOrEmpty(r["EMISSIONDATE"].ToString()))
                    vo.EmissionDate = Convert.ToDateTime(r["EMISSIONDATE"].ToString());

                if (r["LASTINTERACTION"] != null && !string.IsNullOrEmpty(r["LASTINTERACTION"].ToString()))
                    vo.ShowDate = Convert.ToDateTime(r["LASTINTERACTION"].ToString());

                if (r["CORRECTIONSTATUS"] != null && !string.IsNullOrEmpty(r["CORRECTIONSTATUS"].ToString()))
                    vo.LogDocumentAdjustStatus =
                        (LogDocumentCorrectionStatusEnum)Convert.ToInt16(r["CORRECTIONSTATUS"].ToString());

                // A missing LASTREJECTION gives no description. Otherwise the code, the document
                // id and REJECTIONKIND cast to MessageFactoryType go to FindMsgDescriptionByCode,
                // so REJECTIONKIND must be numeric whenever LASTREJECTION is set.
                vo.LastRejection =
                    r["LASTREJECTION"] == null || r["LASTREJECTION"] is DBNull
                        ? null
                        : FindMsgDescriptionByCode(vo.DocumentId, GetInt(r["LASTREJECTION"]),
                            (MessageFactoryType)Convert.ToInt32(r["REJECTIONKIND"]));

                // Repeats the test above, so a missing rejection yields code 0 alongside a null
                // description.
                vo.LastRejectionCode =
                    r["LASTREJECTION"] == null || r["LASTREJECTION"] is DBNull ? 0 : GetInt(r["LASTREJECTION"]);

                if (r["ERPCONTROL"] != null && !string.IsNullOrEmpty(r["ERPCONTROL"].ToString()))
                    vo.ErpControl = r["ERPCONTROL"].ToString();

                if (r["CNPJEMITSTR"] != null && !string.IsNullOrEmpty(r["CNPJEMITSTR"].ToString()))
                    vo.EmitCNPJ = r["CNPJEMITSTR"].ToString();

                if (r["TOTALVALUE"] != null && !string.IsNullOrEmpty(r["TOTALVALUE"].ToString()))
                    vo.TotalValue = r["TOTALVALUE"].ToString();

                if (r["TOTALVALUEDFE"] != null && !string.IsNullOrEmpty(r["TOTALVALUEDFE"].ToString()))
                    vo.TotalValueDFe = r["TOTALVALUEDFE"].ToString();

                if (r["XPED"] != null && !string.IsNullOrEmpty(r["XPED"].ToString()))
                    vo.XPed = r["XPED"].ToString();

                if (r["DESTNAME"] != null && !string.IsNullOrEmpty(r["DESTNAME"].ToString()))
                    vo.DestName = r["DESTNAME"].ToString();

                // Takes three characters starting at index 22 of the key once its prefix is
                // removed, that is the 23rd through 25th characters. A key shorter than 25
                // characters after prefix removal makes Substring throw
                // ArgumentOutOfRangeException, which stops the whole fill.
                vo.DocSeries = vo.DocKey.RemoveDocumentKeyPrefix().Substring(22, 3);

                docs.Add(vo);
            }
        }

        /// <summary>
        /// Maps status rows (document id, kind, status date, optional process id and CSTAT) into
        /// LogDocumentSelectedVO entries appended to docs.
        /// </summary>
        private void FillLogStatusList(DataSet ds, List<LogDocumentSelectedVO> docs)
        {
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                var vo = new LogDocumentSelectedVO();
                vo.DocumentId = GetLong(r["LOGDOCID"]);
                vo.Kind = (LogDocumentStatusEnum)GetInt(r["KIND"]);
                // A direct cast, so DATESTATUS must hold a date in every row; DBNull here throws
                // InvalidCastException.
                vo.StatusDate = (DateTime)r["DATESTATUS"];
                if (r["PROCESSID"] != DBNull.Value)
                    vo.ProcessId = GetLong(r["PROCESSID"]);

                // CSTAT is read only when the query selected that column and the row has a value,
                // so one method serves result sets with and without it.
                if (r.Table.Columns.Contains("CSTAT") && !r.IsNull("CSTAT"))
                {
                    vo.CStat = Convert.ToInt32(r["CSTAT"]);
                }

                docs.Add(vo);
            }
        }

        /// <summary>
        /// Maps combined document and status rows. Besides the status fields, it fills number, key,
        /// creation date, hidden flag, an optional sequence number and the emission date.
        /// </summary>
        private void FillLogDocumentStatusList(DataSet ds, List<LogDocumentSelectedVO> docs, string sequenceFieldName)
        {
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                var vo = new LogDocumentSelectedVO();
                vo.DocumentId = GetLong(r["LOGDOCID"]);
                vo.JobId = GetLong(r["JOBID"]);

                // A row with no KIND is reported as SendPendency, dated by its DOCUMENTDATE and
                // given ProcessId 0, so every entry still carries a kind and a status date.
                if (r.IsNull("KIND"))
                {
                    vo.Kind = LogDocumentStatusEnum.SendPendency;
                    vo.StatusDate = (DateTime)r["DOCUMENTDATE"];
                    vo.ProcessId = 0;
                }
                else
                {
                    vo.Kind = (LogDocumentStatusEnum)GetInt(r["KIND"]);
                    vo.StatusDate = (DateTime)r["DATESTATUS"];
                    // Tests the text form so that both null and DBNull leave ProcessId unset.
                    if (!string.IsNullOrWhiteSpace(r["PROCESSID"].ToString()))
                        vo.ProcessId = GetLong(r["PROCESSID"]);
                }
                if (r.Table.Columns.Contains("CSTAT") && !r.IsNull("CSTAT"))
                {
                    vo.CStat = Convert.ToInt32(r["CSTAT"]);
                }


                vo.DocNumber = Convert.ToString(r["DOCUMENTNUMBER"]);
                vo.DocKey = HelperXml.GetCompleteDocumentKey(r);
                vo.CreatedDate = (DateTime)r["DOCUMENTDATE"];
                // A null HIDDEN counts as false; && short-circuits, so Convert.ToBoolean never
                // receives DBNull.
                vo.Hidden = !r.IsNull("HIDDEN") && Convert.ToBoolean(r["HIDDEN"]);

                // sequenceFieldName names a column chosen by the caller. An empty name, or a
                // column absent from the result, skips the sequence number; a present column must
                // be non-null, since Convert.ToInt32 on DBNull throws.
                if (sequenceFieldName != string.Empty && r.Table.Columns.Contains(sequenceFieldName))
                    vo.SequenceNumber = Convert.ToInt32(r[sequenceFieldName]);

                vo.DocumentStatus = GetInt(r["DOCUMENTSTATUS"]);

                if (r.Table.Columns.Contains("EMISSIONDATE") && !r.IsNull("EMISSIONDATE"))
                    vo.Emissiondate = Convert.ToDateTime(r["EMISSIONDATE"]);

                docs.Add(vo);
            }
        }

        /// <summary>
        /// Builds the pending-status query: the command, then a WHERE made of each non-blank
        /// fragment in parentheses joined by AND, then the job condition and fixed DOCUMENTSTATUS
        /// and HIDDEN tests. Optional ERP control, XPED and key filters follow. The command must
        /// define alias DOC, and STA too when ordered is set.
        /// </summary>
        private string MountSelectSendReturnPendencyMessage(string command, string whereJobs, string docNumberWhere,
            string cnpjWhere, string seriesWhere, string totalValueWhere, string destNameWhere,
            LogDocumentMonitorFilterVO filter, DataBaseParameters parameters, bool ordered, string totalValueDFeWhere)
        {
            // SendPendency selects DOCUMENTSTATUS 0; any other StatusKind selects 1.
            int documentStatus = filter.StatusKind == LogDocumentStatusEnum.SendPendency ? 0 : 1;

            StringBuilder sql = new StringBuilder(command);
            sql.AppendFormat("{0} WHERE", Environment.NewLine);

            parameters.Add(dbProvider.CreateParameter("DOCUMENTSTATUS", documentStatus, ParameterDirection.Input,
                DbType.Int32));

            // Each fragment ends with AND, which the job condition and DOCUMENTSTATUS test after
            // it close, so the chain stays valid even when every fragment is blank.
            if (!string.IsNullOrWhiteSpace(docNumberWhere)) sql.AppendFormat(" ({0}) AND ", docNumberWhere);
            if (!string.IsNullOrWhiteSpace(cnpjWhere)) sql.AppendFormat(" ({0}) AND ", cnpjWhere);
            if (!string.IsNullOrWhiteSpace(seriesWhere)) sql.AppendFormat(" ({0}) AND ", seriesWhere);
            if (!string.IsNullOrWhiteSpace(totalValueWhere)) sql.AppendFormat(" ({0}) AND ", totalValueWhere);
            if (!string.IsNullOrWhiteSpace(totalValueDFeWhere)) sql.AppendFormat(" ({0}) AND ", totalValueDFeWhere);
            if (!string.IsNullOrWhiteSpace(destNameWhere)) sql.AppendFormat(" ({0}) AND ", destNameWhere);
            if (!string.IsNullOrWhiteSpace(docNumberWhere)) sql.AppendFormat(" ({0}) AND ", docNumberWhere);
            // whereJobs is inserted as a full condition followed by AND, so it must be non-empty
            // and carry no leading AND of its own.
            sql.AppendFormat(" {0} AND", whereJobs);
            // The {0} here, and any in the fragments, is left for the final string.Format, which
            // replaces it with the provider's parameter prefix.
            sql.AppendLine(" DOC.DOCUMENTSTATUS = {0}DOCUMENTSTATUS AND DOC.HIDDEN = 0");

            if (!string.IsNullOrWhiteSpace(filter.ERPControl))
            {
                // The ERP control value is upper-cased before binding and then compared exactly
                // with DOC.ERPCONTROL.
                parameters.Add(dbProvider.CreateParameter("ERPCONTROL", filter.ERPControl.ToUpper(),
                    ParameterDirection.Input, DbType.String));

                sql.Append(" AND (DOC.ERPCONTROL = {0}ERPCONTROL) ");
            }

            if (!string.IsNullOrWhiteSpace(filter.XPed))
            {
                parameters.Add(dbProvider.CreateParameter("XPED", filter.XPed, ParameterDirection.Input, DbType.String));

                sql.Append(" AND (DOC.XPED = {0}XPED) ");
            }

            if (!string.IsNullOrEmpty(filter.DocKey) && !string.IsNullOrWhiteSpace(filter.DocKey))
            {
                sql.Append(GetFilterByDocumentKey(filter.DocKey, "DOC"));
            }

            if (ordered) sql.Append(" ORDER BY STA.LOGDOCID");

            // Replaces every {0} in the assembled text, including those inside the caller's
            // fragments, with the provider's parameter prefix.
            return string.Format(sql.ToString(), dbProvider.DBParameterPrefix());
        }

        /// <summary>
        /// Builds the monitor query for a status kind: optional date range, non-blank fragments,
        /// job condition, a kind-specific clause, then ERP control, XPED, hidden and key filters.
        /// It adds parameters for the clauses it writes, except STARTDATE and ENDDATE, which the
        /// caller must supply whenever IgnoreDateRange is false.
        /// </summary>
        private string MountSelectKindMessage(string command, LogDocumentMonitorFilterVO filter, string whereJobs,
            string docNumberWhere, string cnpjWhere, string destWhere, string seriesWhere, string totalValueWhere,
            string destNameWhere, DataBaseParameters parameters, bool ordered, bool relatedDocsPage,
            string totalValueDFeWhere)
        {
            string command4Return = null;

            var sql = new StringBuilder(command);
            sql.AppendFormat("{0} WHERE ", Environment.NewLine);

            if (!filter.IgnoreDateRange)
            {
                // UseEmissionDate picks the column for the inclusive range: EMISSIONDATE when set,
                // LASTINTERACTION otherwise.
                sql.Append(filter.UseEmissionDate
                    ? "DOC.EMISSIONDATE >= {0}STARTDATE AND DOC.EMISSIONDATE <= {0}ENDDATE "
                    : "DOC.LASTINTERACTION >= {0}STARTDATE AND DOC.LASTINTERACTION <= {0}ENDDATE ");

                sql.Append("AND ");
            }

            if (!string.IsNullOrWhiteSpace(docNumberWhere)) sql.AppendFormat(" ({0}) AND ", docNumberWhere);
            if (!string.IsNullOrWhiteSpace(cnpjWhere)) sql.AppendFormat(" ({0}) AND ", cnpjWhere);
            if (!string.IsNullOrWhiteSpace(destWhere)) sql.AppendFormat(" ({0}) AND ", destWhere);
            if (!string.IsNullOrWhiteSpace(seriesWhere)) sql.AppendFormat(" ({0}) AND ", seriesWhere);
            if (!string.IsNullOrWhiteSpace(totalValueWhere)) sql.AppendFormat(" ({0}) AND ", totalValueWhere);
            if (!string.IsNullOrWhiteSpace(totalValueDFeWhere)) sql.AppendFormat(" ({0}) AND ", totalValueDFeWhere);
            if (!string.IsNullOrWhiteSpace(destNameWhere)) sql.AppendFormat(" ({0}) AND ", destNameWhere);
            // Unlike the pending query, whereJobs ends the chain here with no trailing AND, so
            // each clause appended later starts with AND; whereJobs must be a complete, non-empty
            // condition.
            sql.AppendFormat("{0}", whereJobs);

            // All, NotPrinted, WithoutEvents and WithoutDestinationEvents add no status clause
            // here, so they return every status the other filters allow.
            if (!filter.StatusKind.IsEqualsAny(LogDocumentStatusEnum.All, LogDocumentStatusEnum.NotPrinted,
                LogDocumentStatusEnum.WithoutEvents, LogDocumentStatusEnum.WithoutDestinationEvents))
            {
                // Any of Rejected, Duplicated or SchemaFail matches all three kinds at once; for
                // example, a Duplicated filter also returns Rejected and SchemaFail rows.
                if (filter.StatusKind.IsEqualsAny(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.Duplicated,
                    LogDocumentStatusEnum.SchemaFail))
                {
                    sql.Append(" AND STA.KIND IN ({0}REJECTED, {0}SCHEMAFAIL, {0}DUPLICATED)");
                    parameters.Add(dbProvider.CreateParameter("REJECTED", LogDocumentStatusEnum.Rejected.GetHashCode(),
                        ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter("SCHEMAFAIL",
                        LogDocumentStatusEnum.SchemaFail.GetHashCode(), ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter("DUPLICATED",
                        LogDocumentStatusEnum.Duplicated.GetHashCode(), ParameterDirection.Input, DbType.Int32));
                }
                else if (filter.StatusKind == LogDocumentStatusEnum.Rejected999)
                {
                    // Rejected999 is filtered as kind Rejected together with a CSTAT of 999
                    // written directly into the SQL.
                    sql.Append(" AND STA.KIND = {0}KIND AND STA.CSTAT = 999");
                    parameters.Add(dbProvider.CreateParameter("KIND", LogDocumentStatusEnum.Rejected.GetHashCode(),
                        ParameterDirection.Input, DbType.Int32));
                }
                else if (filter.StatusKind == LogDocumentStatusEnum.AuthorizedOutOfDate)
                {
                    // AuthorizedOutOfDate and CancelledOutOfDate bind CSTAT 150 and 151
                    // respectively and test only STA.CSTAT, not STA.KIND.
                    sql.Append(" AND STA.CSTAT = {0}CSTAT");
                    parameters.Add(dbProvider.CreateParameter("CSTAT", 150, ParameterDirection.Input, DbType.Int32));
                }
                else if (filter.StatusKind == LogDocumentStatusEnum.CancelledOutOfDate)
                {
                    sql.Append(" AND STA.CSTAT = {0}CSTAT");
                    parameters.Add(dbProvider.CreateParameter("CSTAT", 151, ParameterDirection.Input, DbType.Int32));
                }
                else if (filter.StatusKind == LogDocumentStatusEnum.CCe)
                {
                    // The CCe case checks whether 0 appears among the TPEVENTO values of this
                    // document's TBEVENT rows with CSTAT 135, instead of testing the STA row.
                    sql.Append(" AND 0 IN (SELECT TPEVENTO FROM TBEVENT WHERE LOGDOCID = DOC.LOGDOCID AND CSTAT = {0}CSTAT)");
                    parameters.Add(dbProvider.CreateParameter("CSTAT", 135, ParameterDirection.Input, DbType.Int32));
                }
                else
                {
                    // Every other kind is compared directly with STA.KIND using its integer value.
                    sql.Append(" AND STA.KIND = {0}KIND");
                    parameters.Add(dbProvider.CreateParameter("KIND", (int)filter.StatusKind, ParameterDirection.Input,
                        DbType.Int32));
                }
            }

            if (!string.IsNullOrWhiteSpace(filter.ERPControl))
            {
                parameters.Add(dbProvider.CreateParameter("ERPCONTROL", filter.ERPControl.ToUpper(),
                    ParameterDirection.Input, DbType.String));

                sql.Append(" AND (DOC.ERPCONTROL = {0}ERPCONTROL) ");
            }

            if (!string.IsNullOrWhiteSpace(filter.XPed))
            {
                parameters.Add(dbProvider.CreateParameter("XPED", filter.XPed, ParameterDirection.Input, DbType.String));

                sql.Append(" AND (DOC.XPED = {0}XPED) ");
            }

            // The HIDDEN test is unqualified, so that name must resolve to a single column in the
            // command's tables. When relatedDocsPage is true, hidden documents are included.
            if (!relatedDocsPage) sql.Append(" AND HIDDEN = 0");

            if (!string.IsNullOrEmpty(filter.DocKey) && !string.IsNullOrWhiteSpace(filter.DocKey))
            {
                sql.Append(GetFilterByDocumentKey(filter.DocKey, "DOC"));
            }

            // Ordering by STA.LOGDOCID requires the command to define the STA alias.
            if (ordered) sql.AppendLine(" ORDER BY STA.LOGDOCID");

            command4Return = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());
            return command4Return;
        }

        /// <summary>
        /// Returns an equality test for a single job, or an IN list otherwise, with one Int64
        /// parameter per job named JOBID_0, JOBID_1 and so on; andSeq prefixes the condition with
        /// AND. For alias A, jobs {5, 9} and andSeq true, the text is " AND A.JOBID IN (pJOBID_0,
        /// pJOBID_1)", where p is the prefix, with 5 and 9 bound to those names.
        /// </summary>
        public string CreateWhereJob(string alias, long[] jobs, bool andSeq, DataBaseParameters parameters)
        {
            // The prefix is concatenated here instead of being left as {0}, so the returned text
            // is already complete.
            var paramPrefix = dbProvider.DBParameterPrefix();
            var sb = new StringBuilder();

            // A null array throws at Length; an empty array takes the else branch and yields an IN
            // list with no entries.
            if (jobs.Length == 1)
            {
                sb.Append(andSeq ? " AND " : " ");
                sb.Append(alias).Append(".JOBID = ").Append(paramPrefix + "JOBID_0");

                parameters.Add(dbProvider.CreateParameter("JOBID_0", jobs[0],
                                                          ParameterDirection.Input,
                                                          DbType.Int64));
            }
            else
            {
                sb.Append(andSeq ? " AND " : " ");
                sb.Append(alias).Append(".JOBID IN (");

                for (var i = 0; i < jobs.Length; i++)
                {
                    if (i > 0) sb.Append(", ");

                    sb.Append(paramPrefix + "JOBID_" + i);

                    parameters.Add(dbProvider.CreateParameter("JOBID_" + i,
                                                              jobs[i],
                                                              ParameterDirection.Input,
                                                              DbType.Int64));
                }

                sb.Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one TBLOGFILTERDOCUMENT row from the VO within the instance transaction. In a
        /// central environment the row also gets a KIND translated from the kind argument: 1
        /// becomes 2, 4 stays 4, 7 becomes 6, and any other value becomes 1.
        /// </summary>
        public void InsertLogFilterMessage(LogFilterDocumentVO filter, int kind)
        {
            var command4Return = string.Empty;

            // The column list here and the KIND parameter below are both keyed on
            // IsCentralAmbient, so the two checks must stay in agreement or the statement and its
            // parameters will not match.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                command4Return = "INSERT INTO TBLOGFILTERDOCUMENT (PROCESSID, FILTERMESSAGE, FILTERDATE, JOBID, DOCUMENTNUMBER, SERIE)" +
                                 Environment.NewLine +
                                 "\t\t\t\t\t\t   VALUES ({0}PROCESSID, {0}FILTERMESSAGE, {0}FILTERDATE, {0}JOBID, {0}DOCUMENTNUMBER, {0}SERIE)";
            }
            else
            {
                command4Return = "INSERT INTO TBLOGFILTERDOCUMENT (PROCESSID, FILTERMESSAGE, FILTERDATE, JOBID, DOCUMENTNUMBER, SERIE, KIND)" +
                                 Environment.NewLine +
                                 "\t\t\t\t\t\t   VALUES ({0}PROCESSID, {0}FILTERMESSAGE, {0}FILTERDATE, {0}JOBID, {0}DOCUMENTNUMBER, {0}SERIE, {0}KIND)";
            }

            command4Return = string.Format(command4Return, dbProvider.DBParameterPrefix());

            // Parameters are added by name and value only, so their database types are left to
            // DataBaseParameters.
            var dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("PROCESSID", filter.ProcessId);
            dbParams.Add("FILTERMESSAGE", filter.Message);
            dbParams.Add("FILTERDATE", filter.FilterDate);
            dbParams.Add("JOBID", filter.Jobid);
            dbParams.Add("DOCUMENTNUMBER", filter.DocumentNumber);
            dbParams.Add("SERIE", filter.Serie);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                switch (kind)
                {
                    case 1:
                        dbParams.Add("KIND", 2);
                        break;
                    case 4:
                        dbParams.Add("KIND", 4);
                        break;
                    case 7:
                        dbParams.Add("KIND", 6);
                        break;
                    default:
                        dbParams.Add("KIND", 1);
                        break;
                }
            }

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command4Return, dbParams, false);
        }
        /// <summary>
        /// Loads filter-log entries of the given jobs whose FILTERDATE lies in the inclusive range,
        /// ordered by job and then newest first, and appends them to filters.
        /// </summary>
        public void FindAllLogFilter(List<LogFilterDocumentVO> filters, long[] jobs, DateTime startDate, DateTime endDate)
        {
            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("STARTDATE", startDate);
            parameters.Add("ENDDATE", endDate);

            // The inner joins drop entries that have no matching process and process data, so
            // PROCESSID is never null in this result.
            var sql = new StringBuilder(@"SELECT AFILTER.FILTERID, AFILTER.PROCESSID, PD.PROCESSFILENAME, AFILTER.DOCUMENTNUMBER, AFILTER.SERIE, AFILTER.FILTERMESSAGE, AFILTER.FILTERDATE, AFILTER.JOBID
					FROM TBLOGFILTERDOCUMENT AFILTER
                                    INNER JOIN TBPROCESS P ON AFILTER.PROCESSID = P.PROCESSID
                                    INNER JOIN TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
					WHERE AFILTER.FILTERDATE >= {0}STARTDATE AND AFILTER.FILTERDATE <= {0}ENDDATE ");

            // andSeq is true because the job test follows the date conditions; its JOBID_n
            // parameters go into the same collection as the dates.
            sql.Append(CreateWhereJob("AFILTER", jobs, true, parameters));

            sql.Append(" ORDER BY AFILTER.JOBID, AFILTER.FILTERDATE DESC");

            var command4Return = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command4Return, parameters);

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                var lfdvo = new LogFilterDocumentVO();
                FillLogFilterDocumentVO(dr, lfdvo);
                filters.Add(lfdvo);
            }
        }

        /// <summary>
        /// Copies one filter-log row into the VO. FILTERDATE and FILTERMESSAGE are cast directly
        /// and must be non-null, while DOCUMENTNUMBER and SERIE become null for DBNull.
        /// </summary>
        private void FillLogFilterDocumentVO(DataRow dr, LogFilterDocumentVO lfdvo)
        {
            lfdvo.FilterId = GetLong(dr["FILTERID"]);
            lfdvo.FilterDate = (DateTime)dr["FILTERDATE"];
            lfdvo.FileName = Convert.ToString(dr["PROCESSFILENAME"]);
            lfdvo.Jobid = GetLong(dr["JOBID"]);
            lfdvo.Message = (string)dr["FILTERMESSAGE"];

            lfdvo.DocumentNumber = dr["DOCUMENTNUMBER"] is DBNull
                                        ? (int?)null
                                        : GetInt(dr["DOCUMENTNUMBER"]);

            lfdvo.Serie = dr["SERIE"] is DBNull
                                                    ? (short?)null
                                                    : Convert.ToInt16(dr["SERIE"]);

            // ProcessId keeps its default when the column is null or blank.
            if (!string.IsNullOrWhiteSpace(dr["PROCESSID"].ToString()))
                lfdvo.ProcessId = GetLong(dr["PROCESSID"]);
        }

        /// <summary>
        /// Loads entries for every job whose KIND is 1, 4 or 7 within the inclusive date range,
        /// newest first, pairing each entry with its job name.
        /// </summary>
        public void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, DateTime startDate, DateTime endDate)
        {
            StringBuilder sql = new StringBuilder(@"SELECT AFILTER.FILTERID, AFILTER.PROCESSID, PD.PROCESSFILENAME, AFILTER.DOCUMENTNUMBER, AFILTER.SERIE, AFILTER.FILTERMESSAGE, AFILTER.FILTERDATE, AFILTER.JOBID, AJOB.JOBNAME
					FROM TBLOGFILTERDOCUMENT AFILTER
                                    INNER JOIN TBNDDJOB AJOB ON AFILTER.JOBID = AJOB.ID 
                                    INNER JOIN TBPROCESS P ON AFILTER.PROCESSID = P.PROCESSID 
                                    INNER JOIN TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
					WHERE AFILTER.FILTERDATE >= {0}STARTDATE AND AFILTER.FILTERDATE <= {0}ENDDATE
						  AND (AJOB.KIND = 1 OR AJOB.KIND = 4 OR AJOB.KIND = 7)
					ORDER BY AFILTER.FILTERDATE DESC, AFILTER.JOBID");

            string command4Return = string.Format(sql.ToString(),
                                                  dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("STARTDATE", startDate);
            parameters.Add("ENDDATE", endDate);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command4Return, parameters);

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                LogFilterDocumentJobVO lfdvo = new LogFilterDocumentJobVO();
                // JOBNAME is cast directly, so a job with a null name throws InvalidCastException.
                lfdvo.JobName = (string)dr["JOBNAME"];
                lfdvo.Filter = new LogFilterDocumentVO();
                FillLogFilterDocumentVO(dr, lfdvo.Filter);
                filters.Add(lfdvo);
            }
        }

        /// <summary>
        /// Works like the overload above, but for one jobId and without the job-kind restriction.
        /// Rows that tie on FILTERDATE have no defined order.
        /// </summary>
        public void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, int jobId, DateTime startDate, DateTime endDate)
        {
            StringBuilder sql = new StringBuilder(@"SELECT AFILTER.FILTERID, AFILTER.PROCESSID, PD.PROCESSFILENAME, AFILTER.DOCUMENTNUMBER, AFILTER.SERIE, AFILTER.FILTERMESSAGE, AFILTER.FILTERDATE, AFILTER.JOBID, AJOB.JOBNAME
					FROM TBLOGFILTERDOCUMENT AFILTER
                                    INNER JOIN TBNDDJOB AJOB ON AFILTER.JOBID = AJOB.ID 
                                    INNER JOIN TBPROCESS P ON AFILTER.PROCESSID = P.PROCESSID 
                                    INNER JOIN TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
					WHERE AFILTER.JOBID = {0}JOBID 
                                    AND AFILTER.FILTERDATE >= {0}STARTDATE AND AFILTER.FILTERDATE <= {0}ENDDATE
					ORDER BY AFILTER.FILTERDATE DESC");

            string command4Return = string.Format(sql.ToString(),
                                                  dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);
            parameters.Add("STARTDATE", startDate);
            parameters.Add("ENDDATE", endDate);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command4Return, parameters);

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                LogFilterDocumentJobVO lfdvo = new LogFilterDocumentJobVO();
                lfdvo.JobName = (string)dr["JOBNAME"];
                lfdvo.Filter = new LogFilterDocumentVO();
                FillLogFilterDocumentVO(dr, lfdvo.Filter);
                filters.Add(lfdvo);
            }
        }
    }
}

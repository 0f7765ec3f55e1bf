/*
 * Builds the SQL WHERE fragment for the document-manager search from a filter object. It appends
 * one condition per filled-in field and registers each bound value in the shared parameters
 * collection. Access keys in KeyList are read first and overwrite StartDate/EndDate on the filter
 * itself, so the later date condition uses dates taken from the keys. A document key turns off the
 * number and series filters. Status comes last, either as the document's top-ranked current status
 * or as any status in its history; Oracle gets inline FIRST_VALUE and rownum subqueries, while
 * other providers go through two virtual helpers written with TOP 1.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Provider;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe de implementação de <c>ILogDocumentDAO</c>
    /// </summary>
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO, IDatabaseDAO
    {
        /// <summary>
        /// Returns the fragment and, as side effects, fills parameters and may overwrite
        /// filter.StartDate and filter.EndDate. A null or empty jobsPermissioneds adds no job
        /// restriction. With isCorrection set, current-status mode adds no status condition except
        /// for ReturnPendency, and history-mode Rejected matches a wider set of kinds.
        /// </summary>
        protected string MountWhereClause(ProcessManagerFilterVO filter, DataBaseParameters parameters, List<int> jobsPermissioneds, bool isCorrection = false)
        {
            // Ranks each status row; the lowest rank is taken as the document's current status.
            // CASE stops at the first matching WHEN, so order matters: KIND 39 with DOCUMENTSTATUS
            // 1 gets 11 before the general rule that gives 12. Some kinds rank differently
            // depending on DOC.DOCUMENTSTATUS, KIND 71 ranks 99, and unlisted kinds fall to 100.
            // For a document with rows of KIND 1 (rank 1) and KIND 0 (rank 8), the current status
            // is 1.
            const string caseWhenExpression = "  (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end)  ";

            // Apart from GetFilterByDocumentKey's output, each fragment appended below starts with
            // AND.
            string whereClause = string.Empty;
            // Cast once because the status drives both the date-filter exemption and the whole
            // status section at the end.
            LogDocumentStatusEnum status = (LogDocumentStatusEnum)filter.Status;
            

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // Keys are taken one per line, and CR and LF both count as separators. Empty
                // entries are dropped, so CRLF endings and blank lines add no keys.
                var accessKeys = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                // These sentinels let the first usable key set both bounds; if minYear is still
                // int.MaxValue afterwards, no key qualified.
                var minYear = int.MaxValue;
                var minMonth = int.MaxValue;
                var maxYear = int.MinValue;
                var maxMonth = int.MinValue;

                foreach (string accessKey in accessKeys)
                {
                    // Keys shorter than 44 characters are skipped without error and do not affect
                    // the date range.
                    if (accessKey.Length < 44) continue;

                    // If characters 2–5 of a key read 2403, the year becomes 24, later 2024, and
                    // the month becomes 3.
                    var monthStr = accessKey.Substring(4, 2);
                    var yearStr = accessKey.Substring(2, 2);

                    // A non-numeric year or month aborts the whole clause. A numeric month outside
                    // 1–12 gets past this check but fails later in the DateTime constructor.
                    if (!int.TryParse(yearStr, out int year) || !int.TryParse(monthStr, out int month))
                    {
                        throw new FormatException("Os valores de ano ou mês são inválidos.");
                    }

                    year += 2000;

                    // Compares (year, month) pairs in order, so 2024-11 is earlier than 2025-01
                    // even though 11 is greater than 1.
                    if (year < minYear || (year == minYear && month < minMonth))
                    {
                        minYear = year;
                        minMonth = month;
                    }

                    if (year > maxYear || (year == maxYear && month > maxMonth))
                    {
                        maxYear = year;
                        maxMonth = month;
                    }
                }

                // Overwrites any dates the caller set. For keys spanning 2024-03 to 2025-01,
                // StartDate becomes 2024-03-01 00:00:00 and EndDate becomes 2025-01-31 23:59:59.
                // These dates only take effect if UseFilterDate is set and the status is not one
                // of the two pendency statuses.
                if (minYear != int.MaxValue)
                {
                    filter.StartDate = new DateTime(minYear, minMonth, 1);
                    filter.EndDate = new DateTime(maxYear, maxMonth, 1).AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
                }
            }

            // When the cleaned document key is non-empty, it takes precedence: the number and
            // series filters below are skipped.
            string docKeyValue = filter.DocKey.RemoveDocumentKeyPrefix();

            if (!string.IsNullOrWhiteSpace(docKeyValue))
            {
                whereClause += GetFilterByDocumentKey(docKeyValue, "DOC");
            }

            // Document numbers are ignored when a document key is given.
            if (!string.IsNullOrWhiteSpace(filter.DocNumber) && string.IsNullOrWhiteSpace(docKeyValue))
            {
                string prefixDB = dbProvider.DBParameterPrefix();
                StringBuilder builder = new StringBuilder();
                List<RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(filter.DocNumber);

                // cont is both the OR separator flag and the parameter-name suffix, keeping names
                // such as DOCUMENTNUMBER_0 and DOCUMENTNUMBER_MIN_1 unique per item.
                int cont = 0;
                foreach (RangeFilterItem item in items)
                {
                    if (cont > 0)
                        builder.Append(" OR ");

                    // An item whose ValueNumeric is above InitField.iNumberOpt is matched exactly;
                    // otherwise the item's min and max bounds form an inclusive range.
                    if (item.ValueNumeric > InitField.iNumberOpt)
                    {
                        // This block writes the provider prefix directly, while the later
                        // fragments carry a literal {0} before each parameter name.
                        builder.Append("DOC.DOCUMENTNUMBER = ").Append(prefixDB + "DOCUMENTNUMBER_" + cont);
                        parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_" + cont, item.ValueNumeric, ParameterDirection.Input, DbType.Int32));
                    }
                    else
                    {
                        builder.Append("(DOC.DOCUMENTNUMBER >= ").Append(prefixDB + "DOCUMENTNUMBER_MIN_" + cont);
                        builder.Append(" AND DOC.DOCUMENTNUMBER <= ").Append(prefixDB + "DOCUMENTNUMBER_MAX_" + cont);
                        builder.Append(")");
                        parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MIN_" + cont, item.MinValueNumeric, ParameterDirection.Input, DbType.Int32));
                        parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MAX_" + cont, item.MaxValueNumeric, ParameterDirection.Input, DbType.Int32));
                    }
                    cont++;
                }

                // The ORed items are wrapped in parentheses so they stay separate from the
                // surrounding AND conditions.
                whereClause = whereClause + " AND ( " + builder.ToString() + " ) ";
            }

            if (!string.IsNullOrEmpty(filter.Dest))
            {
                // Wildcards on both sides make this a substring match; the value is not
                // uppercased, unlike DestName.
                parameters.Add(dbProvider.CreateParameter("DEST", "%" + filter.Dest + "%", ParameterDirection.Input, DbType.AnsiString));
                whereClause += " AND DEST LIKE {0}DEST ";
            }

            // A series of "-1" means no series filter, and a document key also turns it off.
            if (!string.IsNullOrWhiteSpace(filter.Serie) && filter.Serie != "-1" && string.IsNullOrWhiteSpace(docKeyValue))
            {
                // Convert.ToInt16 throws on non-numeric text, and negative series values add no
                // condition.
                if (Convert.ToInt16(filter.Serie) >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("SERIE", filter.Serie, ParameterDirection.Input, DbType.Int16));
                    whereClause += " and DOC.SERIE = {0}SERIE ";
                }
            }

            if (!string.IsNullOrWhiteSpace(filter.ERPControl))
            {
                // Only the value is uppercased; the column is compared as stored.
                parameters.Add(dbProvider.CreateParameter("ERPCONTROL", filter.ERPControl.ToUpper(), ParameterDirection.Input, DbType.AnsiString));
                whereClause += " and DOC.ERPCONTROL = {0}ERPCONTROL ";
            }

            // A specific job id takes precedence, and the job type is then ignored.
            if (filter.JobId > 0)
            {
                parameters.Add(dbProvider.CreateParameter("JOBID", filter.JobId, ParameterDirection.Input, DbType.Int64));
                whereClause += " and DOC.JOBID = {0}JOBID ";
            }
            else
            {
                if (filter.JobType == -1)
                {
                    // A JobType of -1 means every type except the four entry kinds, whose enum
                    // values are written into the SQL.
                    whereClause += $" and JOB.KIND not in ({((int)TorrelioJobType.EntryMDFe)},{((int)TorrelioJobType.EntryNFe)},{((int)TorrelioJobType.EntryCTe)},{((int)TorrelioJobType.EntryCTeOS)}) ";
                }
                else if (!string.IsNullOrWhiteSpace(filter.KeyList))
                {
                    parameters.Add(dbProvider.CreateParameter("JOBTYPE", filter.JobType, ParameterDirection.Input, DbType.Int64));
                    whereClause += " and JOB.KIND = {0}JOBTYPE ";
                }
                else
                {
                    parameters.Add(dbProvider.CreateParameter("JOBTYPE", filter.JobType, ParameterDirection.Input, DbType.Int64));
                    whereClause += " and JOB.KIND = {0}JOBTYPE ";
                }
            }

            // The null-conditional makes a null list and an empty list behave the same: no
            // restriction by job.
            if (jobsPermissioneds?.Count > 0)
            {
                var jobIdsIn = uIO.ConcatJobIdIn(jobsPermissioneds, "JOB.ID");
                whereClause += string.Format(" and (JOB.ID IN (" + jobIdsIn + ")) ");
            }

            // Send and return pendencies are listed regardless of the date range, even one derived
            // from access keys.
            if (filter.UseFilterDate && status != LogDocumentStatusEnum.SendPendency && status != LogDocumentStatusEnum.ReturnPendency)
            {
                parameters.Add(dbProvider.CreateParameter("STARTDATE", filter.StartDate, ParameterDirection.Input, DbType.DateTime));
                parameters.Add(dbProvider.CreateParameter("ENDDATE", filter.EndDate, ParameterDirection.Input, DbType.DateTime));

                // UseEmissionDate chooses whether the bounds apply to the emission date or the
                // last interaction; both bounds are inclusive.
                if (filter.UseEmissionDate)
                    whereClause += " and DOC.EMISSIONDATE >= {0}STARTDATE AND DOC.EMISSIONDATE <= {0}ENDDATE ";
                else
                    whereClause += " and DOC.LASTINTERACTION >= {0}STARTDATE AND DOC.LASTINTERACTION <= {0}ENDDATE ";
            }

            // A value range is applied only when both bounds are present; one bound alone is
            // ignored.
            if (filter.StartingValue.HasValue && filter.EndingValue.HasValue)
            {
                whereClause += " AND (TOTALVALUE >= {0}STARTINGVALUE AND TOTALVALUE <= {0}ENDINGVALUE) ";

                parameters.Add(dbProvider.CreateParameter("STARTINGVALUE", filter.StartingValue.Value, ParameterDirection.Input, DbType.Decimal));
                parameters.Add(dbProvider.CreateParameter("ENDINGVALUE", filter.EndingValue.Value, ParameterDirection.Input, DbType.Decimal));
            }

            if (filter.StartingValue.HasValue && filter.EndingValue.HasValue)
            {
                whereClause += " AND (TOTALVALUEDFE >= {0}STARTINGVALUE AND TOTALVALUEDFE <= {0}ENDINGVALUE) ";

                parameters.Add(dbProvider.CreateParameter("STARTINGVALUE", filter.StartingValue.Value, ParameterDirection.Input, DbType.Decimal));
                parameters.Add(dbProvider.CreateParameter("ENDINGVALUE", filter.EndingValue.Value, ParameterDirection.Input, DbType.Decimal));
            }

            if (!string.IsNullOrWhiteSpace(filter.XPed))
            {
                parameters.Add(dbProvider.CreateParameter("XPED", filter.XPed, ParameterDirection.Input, DbType.AnsiString));
                whereClause += " and DOC.XPED = {0}XPED ";
            }

            if (!string.IsNullOrWhiteSpace(filter.DestName))
            {
                // Uppercasing both the pattern and the column makes this substring match
                // case-insensitive.
                parameters.Add(dbProvider.CreateParameter("DESTNAME", "%" + filter.DestName.ToUpper() + "%", ParameterDirection.Input, DbType.AnsiString));

                whereClause += " and UPPER(DOC.DESTNAME) LIKE({0}DESTNAME) ";
            }

            if (!string.IsNullOrEmpty(filter.CNPJ))
            {
                whereClause += " AND " + CreateCNPJFilterWhere(filter.CNPJ, parameters, "DOC");
            }

            // Added on every call, whatever the filter holds.
            whereClause += " AND HIDDEN = 0 ";

            // LogDocumentStatusEnum.All adds no status condition at all.
            if (status != LogDocumentStatusEnum.All)
            {
                // Current-status mode compares the top-ranked kind from caseWhenExpression; the
                // other mode checks the document's whole status history.
                if (filter.OnlyCurrentStatus)
                {
                    // On Oracle, FIRST_VALUE over the ranking with DISTINCT reduces the subquery
                    // to a single kind. ReturnPendency requires DOCUMENTSTATUS 1 and a current
                    // kind of 39 or one outside the listed set. Rejected accepts current kinds 2
                    // or 71. EntryAuthorized only checks that kind 42 appears anywhere in the
                    // history. With isCorrection set, only ReturnPendency adds a condition.
                    if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                    {

                        if (status == LogDocumentStatusEnum.ReturnPendency)
                            whereClause += @" and DOC.DOCUMENTSTATUS = 1 and ((SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (" + caseWhenExpression + @")) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) = 39
	                                        or ((SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (" + caseWhenExpression + @")) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) not in (0,1,3,7,38)))";
                        else if (!isCorrection && status == LogDocumentStatusEnum.Rejected)
                            whereClause += @" and (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (" + caseWhenExpression + ")) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) in (2, 71)";
                        else if (!isCorrection && status == LogDocumentStatusEnum.EntryAuthorized)
                            whereClause += @" and 42 in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID)";
                        else if (!isCorrection && status != LogDocumentStatusEnum.EntryAuthorized)
                            whereClause += " and (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (" + caseWhenExpression + ")) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) = " + filter.Status.ToString() + "";
                    }
                    else
                    {
                        // Other providers get the same ranking through the virtual helper, so a
                        // derived DAO can change the SQL form.
                        whereClause += MountCurrentStatusWhere(filter, parameters, status, isCorrection, caseWhenExpression);
                    }
                }
                else
                {
                    // These statuses are defined by the presence or absence of specific events or
                    // status rows, not by their own number. CCe is handled next, and any other
                    // status falls to the last else, which matches its number anywhere in the
                    // document's history.
                    if (status == LogDocumentStatusEnum.WithoutDestinationEvents
                        || status == LogDocumentStatusEnum.Rejected999
                        || status == LogDocumentStatusEnum.WithoutEvents
                        || status == LogDocumentStatusEnum.NotPrinted
                        || status == LogDocumentStatusEnum.ReturnPendency
                        || status == LogDocumentStatusEnum.Rejected
                        || status == LogDocumentStatusEnum.AuthorizedOutOfDate
                        )
                    {
                        // rownum = 1 keeps each subquery to one row so it can be compared as a
                        // scalar. IS NULL then means no such row exists, and IS NOT NULL means at
                        // least one exists.
                        if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                        {
                            if (status == LogDocumentStatusEnum.WithoutDestinationEvents)
                                whereClause += " and (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT = 135 and TPEVENTO in (2, 3, 4, 5) and rownum = 1) is null ";
                            else if (status == LogDocumentStatusEnum.WithoutEvents)
                                whereClause += " and (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID and rownum = 1) is null ";
                            else if (status == LogDocumentStatusEnum.NotPrinted)
                                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) and rownum = 1) is null ";
                            else if (status == LogDocumentStatusEnum.ReturnPendency)
                                whereClause += " and (" + filter.Status.ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) or DOC.DOCUMENTSTATUS = 1)";
                            else if (isCorrection && status == LogDocumentStatusEnum.Rejected)
                                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (0, 71, 2, 9, 108) and rownum = 1) is not null ";
                            else if (status == LogDocumentStatusEnum.Rejected)
                                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (71, 2) and rownum = 1) is not null ";
                            else if (status == LogDocumentStatusEnum.Rejected999)
                                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (2) and CSTAT = 999 and rownum = 1) is not null ";
                            else if (status == LogDocumentStatusEnum.AuthorizedOutOfDate)
                                whereClause += " and 150 in (select CSTAT from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (0) and CSTAT is not null) ";
                        }
                        else
                        {
                            // Non-Oracle providers use the overridable helper, which follows the
                            // same branch order with TOP 1.
                            whereClause += MountSpecialStatusWhere(filter, parameters, status, isCorrection);
                        }
                    }
                    else if (status == LogDocumentStatusEnum.CCe)
                    {
                        // Matches documents that have an event of TPEVENTO 0 with CSTAT 135.
                        whereClause += "and 0 in (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT = 135)";
                    }
                    else
                        whereClause += " and " + filter.Status.ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) ";
                }
            }

            // The fragment may be empty of status conditions but always contains the HIDDEN check.
            return whereClause;
        }

        /// <summary>
        /// The condition on the current (top-ranked) status, on every provider but Oracle; the MySQL DAO has its own
        /// form (LIMIT where TOP stands).
        /// </summary>
        protected virtual string MountCurrentStatusWhere(ProcessManagerFilterVO filter, DataBaseParameters parameters, LogDocumentStatusEnum status, bool isCorrection, string caseWhenExpression)
        {
            // parameters is not used here; every value is written into the SQL as a literal.
            string whereClause = string.Empty;
            // ReturnPendency is checked first because it applies even when isCorrection is set.
            if (status == LogDocumentStatusEnum.ReturnPendency)
                whereClause += @" and DOC.DOCUMENTSTATUS = 1 and ((SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + @")) = 39
                                or ((SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + @")) not in (0, 1, 3, 7, 38)))";
            else if (!isCorrection && status == LogDocumentStatusEnum.Rejected)
                whereClause += @" and (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + ")) in (71, 2)";
            else if (!isCorrection)
                whereClause += " and (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + ")) = " + filter.Status.ToString();
            // When isCorrection is set and the status is not ReturnPendency, this returns an empty
            // string, so no current-status condition is added.
            return whereClause;
        }

        /// <summary>
        /// The conditions of the statuses that need their own subqueries, on every provider but Oracle; the MySQL
        /// DAO has its own form (LIMIT where TOP stands).
        /// </summary>
        protected virtual string MountSpecialStatusWhere(ProcessManagerFilterVO filter, DataBaseParameters parameters, LogDocumentStatusEnum status, bool isCorrection)
        {
            // The correction check on Rejected must come before the plain Rejected check,
            // otherwise the wider kind set would never be used.
            string whereClause = string.Empty;
            if (status == LogDocumentStatusEnum.WithoutDestinationEvents)
                whereClause += " and (select TOP 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT = 135 and TPEVENTO in (2, 3, 4, 5)) is null ";
            else if (status == LogDocumentStatusEnum.WithoutEvents)
                whereClause += " and (select top 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID) is null";
            else if (status == LogDocumentStatusEnum.NotPrinted)
                whereClause += " and (select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233)) is null ";
            else if (status == LogDocumentStatusEnum.ReturnPendency)
                whereClause += " and (" + filter.Status.ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) or DOC.DOCUMENTSTATUS = 1) ";
            else if (isCorrection && status == LogDocumentStatusEnum.Rejected)
                whereClause += " and (select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (0, 71, 2, 9, 108)) is not null ";
            else if (status == LogDocumentStatusEnum.Rejected)
                whereClause += " and (select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (71, 2)) is not null ";
            else if (status == LogDocumentStatusEnum.Rejected999)
                whereClause += " and (select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (2) and CSTAT = 999) is not null ";
            else if (status == LogDocumentStatusEnum.AuthorizedOutOfDate)
                whereClause += " and 150 in (select CSTAT from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (0) and CSTAT is not null) ";
            // A status outside the handled ones yields an empty string and adds no condition.
            return whereClause;
        }
    }
}

/*
 * Informix data access for logged documents: it reads sequence values, finds documents by relation
 * or by key fields, sets the delete flag, fills a temporary key table and runs the
 * correction-monitor search. For corrections, MountWhereClauseCorrections adds filter conditions
 * and registers their parameters, leaving {0} placeholders in the text. The caller joins that text
 * to _sqlCorrections, wraps it in an outer filter on KIND and the event columns, and replaces {0}
 * with the provider's parameter prefix through String.Format. MountResultForSqlDataSet then turns
 * each row into a LogDocumentMonitorVO with a correction type. Every query runs on the inherited
 * dbConnection and dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    /// <summary>
    /// Representa a implementaçăo DAO de <seealso cref="LogDocumentVO"/> no Informix
    /// </summary>
    public class IfxLogDocumentDAOImpl : AbstractLogDocumentDAOImpl
    {
        /// <summary>
        /// Base query for the correction monitor, one row per document. KIND is the status kind
        /// that ranks first under the CASE in ORDER BY; for example, a document with status rows of
        /// kinds 0 and 62 gets 62, because 62 ranks 2 and 0 ranks 8. HAVENULLIFY, HAVENFESEND and
        /// HAVENFECCE are counts. COLDED and PRINTED are non-null only when a matching status row
        /// exists. The LASTEVENT columns hold the cStat of the newest event of that type. The inner
        /// join keeps only documents with a status row of kind 2 or 9. The WHERE clause is appended
        /// after the JOB join, so it filters the outer query.
        /// </summary>
        private String _sqlCorrections = @"SELECT * FROM (SELECT
                                            DOC.LOGDOCID, DOC.SERIE, 
                                            DOC.DOCUMENTSTATUS, DOC.DOCUMENTNUMBER, 
                                            DOC.ACCESSKEY, DOC.JOBID, 
                                            DOC.DEST, DOC.LASTREJECTION, 
                                            DOC.REJECTIONKIND, DOC.EMISSIONDATE, 
                                            DOC.CORRECTIONSTATUS, DOC.TOTALVALUE, 
                                            DOC.XPED, DOC.DESTNAME, DOC.TOTALVALUEDFE,
                                            DOC.LASTINTERACTION, DOC.JOBID,
                                            DOC.HIDDEN, DOC.CNPJEMITBASE, DOC.CNPJEMITORDEM, DOC.CNPJEMITDV, DOC.ERPCONTROL,
                                            (select kind from ((SELECT FIRST 1 (KIND) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY ( (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end) )))) KIND,
                                            (SELECT COUNT(LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS LS INNER JOIN TBPROCESS P ON LS.PROCESSID = P.PROCESSID WHERE LS.LOGDOCID = DOc.LOGDOCID AND P.KIND = 6) HAVENULLIFY,
                                            (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 2) HAVENFESEND,
                                            (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 111) HAVENFECCE,
                                            (SELECT LOGDOCID FROM(select FIRST 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 6)) COLDED,
                                            (SELECT CSTAT FROM (select FIRST 1 CSTAT from TBEVENT where TPEVENTO = 1 AND LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC)) LASTEVENTSTATUS,
                                            (SELECT CSTAT FROM (select FIRST 1 CSTAT from TBEVENT where TPEVENTO = 0 AND LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC)) LASTEVENTSTATUSCCE,
                                            (SELECT LOGDOCID FROM (select FIRST 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233))) PRINTED,
                                            (SELECT KIND FROM (select FIRST 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID ORDER BY (case when KIND = 27 then 1	when KIND = 31 then 2	when KIND = 28 then 3	when KIND = 24 then 4	when KIND = 94 then 5	when KIND = 96 then 6	when KIND = 95 then 7	when KIND = 98 then 8 else 100 end))) DPECEPEC,
                                            (SELECT TPEVENTO FROM (select FIRST 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in (2, 3, 4, 5) ORDER BY EVENTID DESC)) LASTMANIFESTATION
                                          FROM TBLOGDOCUMENT DOC
                                            join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (SELECT LOGDOCSTATUSID FROM (select FIRST 1 LS.LOGDOCSTATUSID from TBLOGDOCUMENTSTATUS LS where LS.LOGDOCID = DOC.LOGDOCID and LS.KIND IN (2,9) order by LS.LOGDOCSTATUSID DESC))
                                          ORDER BY LOGDOCID ASC) DOC
                           JOIN TBNDDJOB JOB on JOB.ID = JOBID ";

        /// <summary>
        /// <see cref="AbstractLogDocumentDAOImpl.GetNewLogDocID()"/>
        /// </summary>
        /// <returns>The generated new id.</returns>
        public override long GetNewLogDocID()
        {
            // Reads the sequence's next value. FIRST 1 on SYSSEQUENCES makes the SELECT return a
            // single row, so ExecuteScalar gets one value.
            return base.GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                "SELECT FIRST 1 TBLOGDOCUMENT_SEQ.NEXTVAL FROM SYSSEQUENCES"));
        }

        /// <summary>
        /// <see cref="AbstractLogDocumentDAOImpl.GetNewRelatedDocumentID()"/>
        /// </summary>
        /// <returns></returns>
        public override long GetNewRelatedDocumentID()
        {
            // Same pattern as GetNewLogDocID, but for the related-document sequence.
            return base.GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                "SELECT FIRST 1 TBRELATEDDOCUMENT_SEQ.NEXTVAL FROM SYSSEQUENCES"));
        }

        /// <summary>
        /// <see cref="AbstractLogDocumentDAOImpl.InsertorUpdateLogDocument(LogDocumentVO)"/>
        /// </summary>
        /// <param name="document">The document.</param>
        public override void InsertorUpdateLogDocument(LogDocumentVO document)
        {
            // The Informix version always takes the sequence-id path of the base class.
            InsertOrUpdateLogDocumentWithSequenceId(document);
        }

        /// <summary>
        /// <see cref="AbstractLogDocumentDAOImpl.FindDocumentKeysByParentRelatedId(long)"/>
        /// </summary>
        /// <param name="parentRelatedId"></param>
        /// <returns></returns>
        public override DataSet FindDocumentKeysByParentRelatedId(long parentRelatedId)
        {
            // Returns the keys of documents whose TBRELATEDDOCUMENT row has the given id as
            // PARENTID or as its own ID, so both the parent and its children are included.
            string sql = @"SELECT ACCESSKEY, LOGDOCID, JOBID FROM TBLOGDOCUMENT WHERE LOGDOCID IN (
                                SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = {0}DOCID1 OR ID = {0}DOCID2)";
            DataBaseParameters parameters = new DataBaseParameters();
            // The same id is bound twice because each named placeholder in the text needs its own
            // parameter.
            parameters.Add(dbProvider.CreateParameter("DOCID1", parentRelatedId, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("DOCID2", parentRelatedId, ParameterDirection.Input, DbType.Int64));

            // Replaces {0} with the provider's prefix, so the placeholders become real parameter
            // markers that match the names added above.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // Callers get null, not an empty DataSet, when no document matches.
            if (ds.Tables[0].Rows.Count == 0) return null;

            return ds;
        }

        // Marcar doc(s) para permitir deletar
        /// <summary>
        /// Metodo que realiza a alteraçăo da coluna ALLOWDELETE com o valor "1" para liberar
        /// a possibilidade de executar uma NEW. Esse metodo pode receber o valor "1" ou "0"
        /// </summary>
        /// <param name="logdocIds">Lista com os identificadores dos documentos</param>
        /// <param name="allowDelete">Flag para indicar o permitir excluir</param>
        public override void SetAllowDelete(List<Int64> logDocIds, Boolean allowDelete)
        {
            // The ids are numbers, so joining them gives SQL text directly, for example [5, 7]
            // becomes "5,7".
            string idsSeparados = String.Join(",", logDocIds);
            string command = String.Empty;

            // Several ids produce an IN list; a single id produces an equality, for example
            // "LOGDOCID = 5".
            if (logDocIds.Count() > 1)
            {
                // The boolean is written as the literal 1 or 0 in the SET clause.
                command = String.Format("UPDATE TBLOGDOCUMENT SET ALLOWDELETE = {0} WHERE LOGDOCID IN ({1})", allowDelete ? "1" : "0", idsSeparados);
            }
            else
            {
                command = String.Format("UPDATE TBLOGDOCUMENT SET ALLOWDELETE = {0} WHERE LOGDOCID = {1}", allowDelete ? "1" : "0", idsSeparados);
            }

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        /// <summary>
        /// Inclusăo do método de busca de correcao de documentos.
        /// </summary>
        /// <param name="filter">parametros da pesquisa</param>
        /// <returns>Lista de LogDocumentMonitorVO</returns>
        public override List<LogDocumentMonitorVO> FindAllLogDocumentCorrections(LogDocumentMonitorFilterVO filter)
        {
            // The parameter collection is filled by MountWhereClauseCorrections and then passed to
            // the query, so every placeholder in the WHERE text has a matching parameter.
            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string where = MountWhereClauseCorrections(filter, param);
            string DocSql = String.Concat(_sqlCorrections, " ", where);
            // The outer filter keeps rows by their KIND or by the nullify, CC-e and event-status
            // columns. The {0} placeholders left in the WHERE clause are resolved only on the next
            // line, so the whole text must be assembled before formatting.
            string clauseCorrections = "SELECT * FROM (" + DocSql + ") X WHERE KIND IN (0, 2, 71, 108, 9) OR (HAVENULLIFY > 0 AND KIND <> 0) OR (HAVENFECCE > 0 AND KIND <> 0) OR (KIND = 2 AND LASTEVENTSTATUS <> 0 AND HAVENFESEND <> 1) OR (KIND = 0 AND LASTEVENTSTATUS <> 0) OR (KIND = 0 AND LASTEVENTSTATUSCCE Not in (135,136))";
            string sql = String.Format(clauseCorrections, dbProvider.DBParameterPrefix());

            // Rows come back with the columns MountResultForSqlDataSet reads, including
            // HAVENULLIFY, so each row gets a correction type there.
            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param);
            var result_ = MountResultForSqlDataSet(result);

            //Verifica a lista que foi retornada e verifica se o evento foi registrado (cStat 135 ou 136)
            //E caso positivo, remove elemento
            result_ = result_.FindAll(x => !(Convert.ToInt32(x.LastEventStatus) == 135)
            && !(Convert.ToInt32(x.LastEventStatus) == 136));

            // filter.CorrectionType is an integer and is compared with the enum values cast to
            // Int32. Any other value, including one that matches no case, returns the whole list.
            switch (filter.CorrectionType)
            {
                case (Int32)LogDocumentCorrectionType.NFe:
                    return result_.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.NFe).ToList();
                case (Int32)LogDocumentCorrectionType.Cancel:
                    return result_.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.Cancel).ToList();
                case (Int32)LogDocumentCorrectionType.Nullify:
                    return result_.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.Nullify).ToList();
                case (Int32)LogDocumentCorrectionType.NFeCCe:
                    return result_.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.NFeCCe).ToList();
                default: return result_;
            }
        }

        /// <summary>
        /// Counts rows with SQL only. The 135/136 removal and the correction-type filtering done in
        /// FindAllLogDocumentCorrections are not applied, and the outer WHERE here has its own set
        /// of conditions.
        /// </summary>
        public override Int64 CountAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter)
        {
            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);

            string where = MountWhereClauseCorrections(filter, param);

            string DocSql = String.Concat(_sqlCorrections, " ", where);

            // Same base query and WHERE clause as the search, wrapped in COUNT(*).
            string clauseCorrections = "SELECT COUNT(*) FROM (" + DocSql + ") X WHERE KIND IN (2, 71, 108, 9) OR (HAVENULLIFY > 0 AND KIND <> 0) OR (KIND = 2 AND LASTEVENTSTATUS <> 0 AND HAVENFESEND <> 1) OR (KIND = 0 AND LASTEVENTSTATUS <> 0)";
            string sql = String.Format(clauseCorrections, dbProvider.DBParameterPrefix());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param);

            // COUNT(*) always returns one row, so reading Rows[0][0] is enough.
            return Convert.ToInt64(result.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Returns a WHERE clause for the outer query of _sqlCorrections and adds each needed
        /// parameter to the given collection. Placeholders are written as {0}NAME and are replaced
        /// by the caller.
        /// </summary>
        private String MountWhereClauseCorrections(LogDocumentMonitorFilterVO filter, DataBaseParameters parameters)
        {
            // The job kind is written into the text as a literal number; GetHashCode on an
            // int-based enum returns its underlying value.
            string where = string.Format("WHERE HIDDEN = 0 AND JOB.KIND = {0}", TorrelioJobType.EntryNFe.GetHashCode());  //14-11-2013: Sempre chumbado para trazer automaticamente apenas documentos fiscais

            if (!string.IsNullOrWhiteSpace(filter.DocNumberRange))
            {
                // Document numbers are put into the text with the real prefix already applied, not
                // as {0}; this text contains no braces, so the caller's String.Format leaves it
                // unchanged.
                string wDocNumber = CreateDocNumberFilterWhere(filter.DocNumberRange, parameters);
                where += " AND " + wDocNumber;
            }

            if (!string.IsNullOrWhiteSpace(filter.SeriesRange))
            {
                // Convert.ToInt16 throws on text that isn't a number in Int16 range. A negative
                // series adds no condition.
                Int16 series = Convert.ToInt16(filter.SeriesRange);

                if (series >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("SERIE", series, ParameterDirection.Input, DbType.Int16));

                    string wSeries = "DOC.SERIE = {0}SERIE";
                    where += @" and " + wSeries;
                }
            }
            // Job ids are joined straight into an IN list, for example {3, 8} gives "DOC.JOBID IN
            // (3, 8)".
            if (filter.Jobs.Length > 0)
            {
                where += @" AND DOC.JOBID IN (" + String.Join(", ", filter.Jobs) + ")";
            }

            // The date range is always applied, with both ends inclusive, against LASTINTERACTION
            // and not against the emission date.
            parameters.Add(dbProvider.CreateParameter("STARTDATE", filter.BeginDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", filter.EndDate, ParameterDirection.Input, DbType.DateTime));
            string wDate = "DOC.LASTINTERACTION >= {0}STARTDATE AND DOC.LASTINTERACTION <= {0}ENDDATE";
            where += @" AND " + wDate;

            // CreateCNPJFilterWhere comes from the base class and is given the alias DOC for the
            // columns.
            if (!string.IsNullOrEmpty(filter.CNPJRange))
            {
                where += @" AND " + CreateCNPJFilterWhere(filter.CNPJRange, parameters, "DOC");
            }

            if (filter.CorrectionStatusKind != LogDocumentCorrectionStatusEnum.All)
            {
                // NotCorrected matches rows with no correction status stored; any other value
                // besides All is compared as its numeric enum value.
                if (filter.CorrectionStatusKind == LogDocumentCorrectionStatusEnum.NotCorrected)
                {
                    where += " AND DOC.CORRECTIONSTATUS IS NULL";
                }
                else
                {
                    where += string.Format(" AND DOC.CORRECTIONSTATUS = {0}", filter.CorrectionStatusKind.GetHashCode());
                }
            }

            return where;
        }

        private string CreateDocNumberFilterWhere(string docRange, DataBaseParameters parameters)
        {
            string dbParamPrefix = dbProvider.DBParameterPrefix();
            StringBuilder cmdWhere = new StringBuilder();
            List<RangeFilterItem> docRangeItems = RangeFilterItem.CreateItemsFromString(docRange);
            // idx makes each parameter name unique and decides whether an OR goes before the
            // condition.
            Int32 idx = 0;
            foreach (RangeFilterItem docRangeItem in docRangeItems)
            {
                if (idx > 0) cmdWhere.Append(" OR ");

                // Items whose ValueNumeric is greater than InitField.iNumberOpt are matched
                // exactly. The others use their Min and Max values as an inclusive range.
                if (docRangeItem.ValueNumeric > InitField.iNumberOpt)
                {
                    cmdWhere.Append("DOCUMENTNUMBER = ").Append(dbParamPrefix + "DOCUMENTNUMBER_" + idx.ToString());
                    parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_" + idx.ToString(), docRangeItem.ValueNumeric, ParameterDirection.Input, DbType.Int32));
                }
                else
                {
                    cmdWhere.Append("(DOCUMENTNUMBER >= ").Append(dbParamPrefix + "DOCUMENTNUMBER_MIN_" + idx.ToString());
                    cmdWhere.Append(" AND DOCUMENTNUMBER <= ").Append(dbParamPrefix + "DOCUMENTNUMBER_MAX_" + idx.ToString());
                    // The parentheses keep each range's AND apart from the ORs between items and
                    // from the ANDs the caller adds around the whole text.
                    cmdWhere.Append(")");
                    parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MIN_" + idx.ToString(), docRangeItem.MinValueNumeric, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MAX_" + idx.ToString(), docRangeItem.MaxValueNumeric, ParameterDirection.Input, DbType.Int32));
                }

                idx++;
            }

            return cmdWhere.ToString();
        }

        /// <summary>
        /// Monta os resultados da pesquisa.
        /// </summary>
        /// <param name="ds">DataSet com os resultados da consulta SQL.</param>
        /// <returns>Coleçăo de <seealso cref="LogDocumentMonitorVO"/></returns>
        private List<LogDocumentMonitorVO> MountResultForSqlDataSet(DataSet ds)
        {
            // Rows are turned into items one by one. A row is kept only if its correction type
            // ends up other than All.
            List<LogDocumentMonitorVO> result = new List<LogDocumentMonitorVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                LogDocumentMonitorVO item = new LogDocumentMonitorVO();

                item.DocumentId = GetLong(row["LOGDOCID"]);
                item.JobId = GetLong(row["JOBID"]);
                item.DocSeries = Convert.ToString(row["SERIE"]);
                item.DocumentStatus = GetInt(row["DOCUMENTSTATUS"]);
                item.DocNumber = Convert.ToString(row["DOCUMENTNUMBER"]);
                item.Dest = Convert.ToString(row["DEST"]);
                // The access key is built from the row's key columns by HelperXml, not read from
                // ACCESSKEY alone.
                item.DocKey = HelperXml.GetCompleteDocumentKey(row);

                #region Authorized, Rejected, Colded, Printed
                // A NULL KIND, meaning the document has no status rows, is treated as InvalidDocument.
                LogDocumentStatusEnum logDocKind = (LogDocumentStatusEnum)((!string.IsNullOrEmpty(Convert.ToString(row["KIND"]))) ? Convert.ToInt32(row["KIND"]) : (Int32)LogDocumentStatusEnum.InvalidDocument);
                // Only Authorized sets Authorized, and the four listed kinds set Rejected. For any
                // other kind both stay at their defaults.
                switch (logDocKind)
                {
                    case LogDocumentStatusEnum.Authorized:
                        item.Authorized = (CStatStatus?)true;
                        break;

                    case LogDocumentStatusEnum.Rejected:
                    case LogDocumentStatusEnum.SchemaFail:
                    case LogDocumentStatusEnum.SpecificCStatForIntegration:
                    case LogDocumentStatusEnum.EPECPendingSync:
                        item.Rejected = (CStatStatus?)true;
                        break;
                    default: break;
                }

                // COLDED holds a LOGDOCID only when a status row of kind 6 exists, so non-null
                // means true.
                item.Colded = (CStatStatus?)(row["COLDED"] != null && row["COLDED"] != DBNull.Value);
                #endregion

                // Missing dates become DateTime.MinValue instead of null.
                item.EmissionDate = (row["EMISSIONDATE"] == null || row["EMISSIONDATE"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(row["EMISSIONDATE"]);
                item.ShowDate = (row["LASTINTERACTION"] == null || row["LASTINTERACTION"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(row["LASTINTERACTION"]);
                // The rejection text is looked up by code, with REJECTIONKIND chosen as the
                // message source.
                item.LastRejection = (row["LASTREJECTION"] == null || row["LASTREJECTION"] == DBNull.Value) ?
                    null :
                    FindMsgDescriptionByCode(item.DocumentId, GetInt(row["LASTREJECTION"]), (MessageFactoryType)(Convert.ToInt32(row["REJECTIONKIND"])));
                item.LastRejectionCode = (row["LASTREJECTION"] == null || row["LASTREJECTION"] == DBNull.Value) ? 0 : GetInt(row["LASTREJECTION"]);
                // PRINTED is non-null when any status row of the listed print kinds exists.
                item.Printed = (CStatStatus?)(row["PRINTED"] != null && row["PRINTED"] != DBNull.Value);
                item.LogDocumentAdjustStatus = (row["CORRECTIONSTATUS"] != null && row["CORRECTIONSTATUS"] != DBNull.Value) ? (LogDocumentCorrectionStatusEnum?)Convert.ToInt32(row["CORRECTIONSTATUS"]) : null;
                item.TotalValue = (row["TOTALVALUE"] == null || row["TOTALVALUE"] == DBNull.Value) ? null : Convert.ToString(row["TOTALVALUE"]);
                item.TotalValueDFe = (row["TOTALVALUEDFE"] == null || row["TOTALVALUEDFE"] == DBNull.Value) ? null : Convert.ToString(row["TOTALVALUEDFE"]);
                item.XPed = Convert.ToString(row["XPED"]);
                item.DestName = Convert.ToString(row["DESTNAME"]);
                item.ErpControl = (row["ERPCONTROL"] == null || row["ERPCONTROL"] == DBNull.Value) ? null : Convert.ToString(row["ERPCONTROL"]);
                // Takes the newest event cStat of TPEVENTO 1 first. If there is none, it takes the
                // cStat of TPEVENTO 0, and if that is also missing the value is null.
                item.LastEventStatus = (row["LASTEVENTSTATUS"] == null || row["LASTEVENTSTATUS"] == DBNull.Value) ?
                    (row["LASTEVENTSTATUSCCE"] == null || row["LASTEVENTSTATUSCCE"] == DBNull.Value) ?
                    null
                    : row["LASTEVENTSTATUSCCE"].ToString()
                    : row["LASTEVENTSTATUS"].ToString();

                // The correction type is set only when the count columns are present. Rows whose
                // type stays All are dropped below.
                if (ds.Tables[0].Columns.Contains("HAVENULLIFY"))
                {
                    // Each flag is true only when its count column is a number greater than zero.
                    bool haveNullify = row["HAVENULLIFY"] != null && row["HAVENULLIFY"] != DBNull.Value && Convert.ToInt32(row["HAVENULLIFY"]) > 0;
                    bool haveNFESend = row["HAVENFESEND"] != null && row["HAVENFESEND"] != DBNull.Value && Convert.ToInt32(row["HAVENFESEND"]) > 0;
                    bool haveNFECCE = row["HAVENFECCE"] != null && row["HAVENFECCE"] != DBNull.Value && Convert.ToInt32(row["HAVENFECCE"]) > 0;

                    // Order matters: the first match wins. Example: an Authorized document with an
                    // event status and no CC-e process becomes Cancel even if HAVENULLIFY is above
                    // zero.
                    if (logDocKind == LogDocumentStatusEnum.Authorized && !string.IsNullOrWhiteSpace(item.LastEventStatus) && !haveNFECCE)
                    {
                        item.LogDocumentCorrectionType = LogDocumentCorrectionType.Cancel;
                    }
                    else if (logDocKind == LogDocumentStatusEnum.Rejected && !string.IsNullOrWhiteSpace(item.LastEventStatus) && !haveNFESend && !haveNFECCE)
                    {
                        item.LogDocumentCorrectionType = LogDocumentCorrectionType.Cancel;
                    }
                    else if (haveNullify)
                    {
                        item.LogDocumentCorrectionType = LogDocumentCorrectionType.Nullify;
                    }
                    else if (haveNFECCE)
                    {
                        item.LogDocumentCorrectionType = LogDocumentCorrectionType.NFeCCe;
                    }
                    else if (logDocKind.IsIn(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.SpecificCStatForIntegration, LogDocumentStatusEnum.EPECPendingSync))
                    {
                        item.LogDocumentCorrectionType = LogDocumentCorrectionType.NFe;
                    }
                }

                // Items whose type still equals All after these checks are not added.
                if (item.LogDocumentCorrectionType != LogDocumentCorrectionType.All) result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Busca o EXTRADOC do documento pelos campos da chave e pelo job
        /// </summary>
        /// <param name="docNumberCutParams"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public override String FindExtraDocByDocumentNumberCutAndJobID(DocNumberFields docNumberCutParams, Int64 jobId)
        {
            // A null set of key fields returns null without touching the database.
            if (docNumberCutParams == null) return null;
            // Finds, among the processes of documents that match the key fields and job, the
            // process data with the lowest PROCESSDATAID whose EXTRADOC is longer than one
            // character.
            string sql = @"
SELECT FIRST 1 DT.EXTRADOC
FROM TBPROCESSDATA DT
INNER JOIN TBPROCESS PR
    ON DT.PROCESSDATAID = PR.PROCESSDATAID
WHERE PR.LOGDOCID IN
(
    SELECT TL.LOGDOCID
    FROM TBLOGDOCUMENT TL
    WHERE TL.MODEL = {0}MODEL
        AND TL.SERIE = {0}SERIE
        AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
        AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
        AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
        AND TL.CNPJEMITDV = {0}CNPJEMITDV
        AND TL.JOBID = {0}JOBID
)
AND LENGTH(DT.EXTRADOC) > 1
ORDER BY DT.PROCESSDATAID ASC";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters p = new DataBaseParameters(DatabaseContext.Instance.Provider);
            p.Add("MODEL", Convert.ToInt16(docNumberCutParams.Model));
            p.Add("SERIE", Convert.ToInt16(docNumberCutParams.Serie));
            p.Add("DOCUMENTNUMBER", Convert.ToInt32(docNumberCutParams.DocumentNumber));
            // Missing CNPJ parts are bound as DBNull; under SQL comparison rules an equality with
            // NULL matches no row.
            p.Add("CNPJEMITBASE", docNumberCutParams.CnpjBase ?? (object)DBNull.Value);
            p.Add("CNPJEMITORDEM", docNumberCutParams.CnpjOrdem ?? (object)DBNull.Value);
            // The check-digit part is converted to its integer value before binding.
            p.Add("CNPJEMITDV", (docNumberCutParams.CnpjDv != null) ? (object)(int)docNumberCutParams.CnpjDv.Value : DBNull.Value);
            p.Add("JOBID", jobId);

            DataSet dsTBTEMPKEY = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, p);

            // Returns null both when no table comes back and when the table has no rows.
            if ((dsTBTEMPKEY.Tables.Count == 0) || (dsTBTEMPKEY.Tables[0].Rows.Count == 0)) return null;

            var value = dsTBTEMPKEY.Tables[0].Rows[0][0];
            // A stored NULL EXTRADOC is also returned as null.
            return value == DBNull.Value ? null : Convert.ToString(value);
        }

        /// <summary>
        /// Busca os dados da instância Job passando as informaçőes da chave.
        /// </summary>
        /// <param name="documentKey"></param>
        /// <returns></returns>
        public override Int64 GetInstanceId(String documentKey)
        {
            List<Int64> list = new List<long>();

            string cnpj, modeloStr, serieStr, documentNumberStr, emissionTypeStr;
            // Splits the access key into CNPJ, model, series, number and emission type text
            // fields.
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out modeloStr, out serieStr, out documentNumberStr, out emissionTypeStr);

            // The CNPJ is split into base, order and check-digit parts that match the CNPJEMIT
            // columns.
            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            // The split fields are strings bound with Int16/Int64 types; converting them is left
            // to the provider.
            DataBaseParameters dbParameters = new DataBaseParameters()
            {
                dbProvider.CreateParameter("JOBKIND", TorrelioJobType.EntryNFe.GetHashCode(), ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("EMISSIONTYPE", emissionTypeStr, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("MODEL", modeloStr, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("SERIE", serieStr, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("DOCUMENTNUMBER", documentNumberStr, ParameterDirection.Input, DbType.Int64),
            };

            // A missing split result or part becomes DBNull, which makes the equality in the query
            // match nothing.
            dbParameters.Add(dbProvider.CreateParameter("CNPJEMITBASE", (cnpjAlfa == null || !cnpjAlfa.CnpjBase.HasValue) ? (Object)DBNull.Value : cnpjAlfa.CnpjBase.Value, ParameterDirection.Input, DbType.Int64));
            dbParameters.Add(dbProvider.CreateParameter("CNPJEMITORDEM", (cnpjAlfa == null || !cnpjAlfa.CnpjOrdem.HasValue) ? (Object)DBNull.Value : cnpjAlfa.CnpjOrdem.Value, ParameterDirection.Input, DbType.Int32));
            dbParameters.Add(dbProvider.CreateParameter("CNPJEMITDV", (cnpjAlfa == null || !cnpjAlfa.CnpjDv.HasValue) ? (Object)DBNull.Value : (int)cnpjAlfa.CnpjDv.Value, ParameterDirection.Input, DbType.Int16));


            // Goes from the document, to its job of the EntryNFe kind, to that job's thread, and
            // returns the thread's instance id.
            string sql = @"SELECT INSTANCEID AS INSTANCE FROM TBTHREADJOB WHERE ID IN 
                                (SELECT THREADID FROM TBNDDJOB WHERE KIND IN ( {0}JOBKIND ) AND ID IN
                                    (SELECT JOBID FROM TBLOGDOCUMENT WHERE EMISSIONTYPE = {0}EMISSIONTYPE
                                                                       AND MODEL = {0}MODEL
                                                                       AND SERIE = {0}SERIE
                                                                       AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                                                       AND CNPJEMITBASE = {0}CNPJEMITBASE
                                                                       AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                                                       AND CNPJEMITDV = {0}CNPJEMITDV))";

            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbParameters);

            // No match gives 0.
            if (ds.Tables[0].Rows.Count == 0) return 0;

            // A NULL INSTANCE is read as 0.
            foreach (DataRow row in ds.Tables[0].Rows)
                list.Add(GetLong(row.IsNull("INSTANCE") ? 0 : row["INSTANCE"]));
                
            // With several matches, the last row read is returned; the query has no ORDER BY, so
            // which row is last depends on the database.
            return list.LastOrDefault();
        }

        /// <summary>
        /// Builds one INSERT per line into TempKeys and sends them all as a single batch. Nothing
        /// runs when lines is empty.
        /// </summary>
        public override void InsertDataTemporayTable(string[] lines)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            foreach (string line in lines)
            {
                // Fixed positions in each line: CNPJ at 6–19, model at 20–21, series at 22–24,
                // number at 25–33 and emission type at 34. A line shorter than 35 characters makes
                // Substring throw.
                int modelo = Convert.ToInt32(line.Substring(20, 2));
                int serie = Convert.ToInt32(line.Substring(22, 3));
                long documentNumber = Convert.ToInt64(line.Substring(25, 9));
                int emissionType = Convert.ToInt32(line.Substring(34, 1));
                // The 14-character CNPJ is split into base, order and check digit. A missing part
                // is written as the SQL literal NULL.
                var cnpjDivide = HelperXml.GetParamsCNPJAlfa(line.Substring(6, 14));
                string cnpjBase = cnpjDivide?.CnpjBase == null ? "NULL" : cnpjDivide.CnpjBase.Value.ToString();
                string cnpjOrdem = cnpjDivide?.CnpjOrdem == null ? "NULL" : cnpjDivide.CnpjOrdem.Value.ToString();
                // The check digit is written as its integer value.
                string cnpjDv = cnpjDivide?.CnpjDv == null ? "NULL" : Convert.ToInt32(cnpjDivide.CnpjDv.Value).ToString();

                // Values are written directly into the text. Each is a number parsed above or the
                // literal NULL, and every statement ends with a semicolon so the batch can hold
                // several.
                sqlBuilder.AppendLine("INSERT INTO TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) " +
                    $"VALUES ({documentNumber}, {serie}, {emissionType}, {modelo}, {cnpjBase}, {cnpjOrdem}, {cnpjDv});");
            }

            if (sqlBuilder.Length > 0)
            {
                string sql = sqlBuilder.ToString();
                // ExecuteDataSet is used to run the INSERT batch; its result is not read.
                DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }
    }
}

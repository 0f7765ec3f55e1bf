/*
 * Builds and runs the monitor searches over logged documents: filter builders turn each optional
 * user criterion into a SQL fragment and add its bind parameters to a shared DataBaseParameters,
 * and the search and count methods combine those fragments. The combining itself is done by
 * MountSelectKindMessage or MountSelectSendReturnPendencyMessage, depending on the status kind.
 * Job ids are handled in slices of 100, and document ids in slices of 100 or 500, so each
 * statement stays bounded and results are added up across slices. Row mapping helpers then turn
 * the returned DataSets into monitor or selection objects. The last-event pass is run separately
 * on a list that has already been loaded.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using LogDocumentAdjustments = JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe abstrata que contém métodos comuns ao banco ORACLE e DB2
    /// </summary>
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO, IDatabaseDAO
    {
        /// <summary>
        /// Returns an empty string for a null or empty CNPJ, so no parameters are added and the
        /// caller gets no fragment. Otherwise the value is split by HelperXml.GetParamsCNPJAlfa
        /// into base, order and check-digit parts, each bound as its own typed parameter. A part
        /// with no value is bound as DBNull.
        /// </summary>
        protected string CreateCNPJFilterWhere(string cnpj, DataBaseParameters parameters, string alias = null)
        {
            if (string.IsNullOrEmpty(cnpj)) return string.Empty;

            var cnpjAlfa = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpj);

            // An optional table alias is prefixed to every column, for example "DOC." when alias
            // is "DOC". With no alias the bare column names are used.
            var aliasField = string.IsNullOrEmpty(alias) ? string.Empty : alias + ".";

            parameters.Add(dbProvider.CreateParameter("CNPJEMITBASE", cnpjAlfa.CnpjBase.HasValue ? (object)cnpjAlfa.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("CNPJEMITORDEM", cnpjAlfa.CnpjOrdem.HasValue ? (object)cnpjAlfa.CnpjOrdem.Value : DBNull.Value, ParameterDirection.Input, DbType.Int32));
            // The check digit is converted to int before boxing, but it is bound as DbType.Int16.
            parameters.Add(dbProvider.CreateParameter("CNPJEMITDV", cnpjAlfa.CnpjDv.HasValue ? (object)(int)cnpjAlfa.CnpjDv.Value : DBNull.Value, ParameterDirection.Input, DbType.Int16));


            // Unlike the other builders, this one does not insert the provider's parameter prefix.
            // The returned text keeps a {0} placeholder wherever the prefix belongs.
            string filter = aliasField + @"CNPJEMITBASE  = {0}CNPJEMITBASE 
                            AND " + aliasField + @"CNPJEMITORDEM = {0}CNPJEMITORDEM 
                            AND " + aliasField + @"CNPJEMITDV = {0}CNPJEMITDV";

            return filter;
        }

        /// <summary>
        /// A blank or whitespace-only value yields no fragment and no parameter. Otherwise the
        /// value is wrapped in % on both sides, so "ABC" matches any DEST containing ABC.
        /// </summary>
        protected string CreateDestFilterWhere(string destRange, DataBaseParameters parameters)
        {
            if (string.IsNullOrWhiteSpace(destRange)) return string.Empty;
            parameters.Add("DESTRANGE", "%" + destRange + "%");
            return "DEST LIKE " + dbProvider.DBParameterPrefix() + "DESTRANGE";
        }
        /// <summary>
        /// The match is case-insensitive because both the column (through UPPER) and the bound
        /// value (through ToUpper) are upper-cased. For example, "silva" becomes the pattern
        /// %SILVA%. An empty name leaves the parameters untouched and returns an empty string.
        /// </summary>
        protected string CreateDestNameFilterWhere(string destName, DataBaseParameters parameters)
        {
            string parameter = dbProvider.DBParameterPrefix();
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(destName))
            {
                filter = "UPPER(DOC.DESTNAME) LIKE " + parameter + "DESTNAME";
                parameters.Add("DESTNAME", "%" + destName.ToUpper() + "%");
            }
            return filter;
        }

        /// <summary>
        /// The range text is parsed into items by RangeFilterItem.CreateItemsFromString, and each
        /// item becomes one alternative joined with OR. The fragment is returned without outer
        /// parentheses. If no items are parsed, the result is an empty string.
        /// </summary>
        protected string CreateSeriesFilterWhere(string seriesRange, DataBaseParameters parameters)
        {
            string parameter = dbProvider.DBParameterPrefix();
            StringBuilder builder = new StringBuilder();
            List<RangeFilterItem> itens = RangeFilterItem.CreateItemsFromString(seriesRange);
            int count = 0;
            
            foreach (RangeFilterItem item in itens)
            {
                // The counter numbers the parameters per item. Two items therefore produce
                // SERIES_0 or SERIES_MIN_1/SERIES_MAX_1, which keeps the parameter names unique
                // inside one statement.
                if (count > 0) builder.Append(" OR ");
                // An item whose ValueNumeric is above InitField.iNumberOpt is compared as a single
                // equality. Any other item is compared as an inclusive MIN..MAX range built from
                // MinValueNumeric and MaxValueNumeric.
                if (item.ValueNumeric > InitField.iNumberOpt)
                {
                    builder.Append("SERIE = ").Append(string.Format(parameter + "SERIES_{0}", count));
                    parameters.Add(dbProvider.CreateParameter("SERIES_" + count, item.ValueNumeric, ParameterDirection.Input, DbType.Int16));
                }
                else
                {
                    builder.Append("(SERIE >= ").Append(
                        string.Format(parameter + "SERIES_MIN_{0}", count));
                    builder.Append(" AND SERIE <= ").Append(
                        string.Format(parameter + "SERIES_MAX_{0}", count));
                    builder.Append(")");
                    parameters.Add(dbProvider.CreateParameter("SERIES_MIN_" + count, item.MinValueNumeric, ParameterDirection.Input, DbType.Int16));
                    parameters.Add(dbProvider.CreateParameter("SERIES_MAX_" + count, item.MaxValueNumeric, ParameterDirection.Input, DbType.Int16));
                }

                count++;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Produces an inclusive TOTALVALUE range only when both bounds are supplied. If either
        /// bound is null, the result is an empty string and nothing is added to the parameters.
        /// </summary>
        protected string CreateValuesFilterWhere(double? startingValue, double? endingValue, DataBaseParameters parameters)
        {
            string parameter = dbProvider.DBParameterPrefix();
            StringBuilder builder = new StringBuilder();
            if (startingValue.HasValue && endingValue.HasValue)
            {
                builder.Append(" (TOTALVALUE >= " + parameter + "STARTINGVALUE AND TOTALVALUE <= " + parameter + "ENDINGVALUE) ");
                parameters.Add(dbProvider.CreateParameter("STARTINGVALUE", startingValue.Value, ParameterDirection.Input, DbType.Double));
                parameters.Add(dbProvider.CreateParameter("ENDINGVALUE", endingValue.Value, ParameterDirection.Input, DbType.Double));
            }

            return builder.ToString();
        }


        /// <summary>
        /// Works the same way as CreateValuesFilterWhere, but against TOTALVALUEDFE, and it uses
        /// the same STARTINGVALUE and ENDINGVALUE parameter names.
        /// </summary>
        protected string CreateValuesDFeFilterWhere(double? startingValue, double? endingValue, DataBaseParameters parameters)
        {
            string parameter = dbProvider.DBParameterPrefix();
            StringBuilder builder = new StringBuilder();
            if (startingValue.HasValue && endingValue.HasValue)
            {
                builder.Append(" (TOTALVALUEDFE >= " + parameter + "STARTINGVALUE AND TOTALVALUEDFE <= " + parameter + "ENDINGVALUE) ");
                parameters.Add(dbProvider.CreateParameter("STARTINGVALUE", startingValue.Value, ParameterDirection.Input, DbType.Double));
                parameters.Add(dbProvider.CreateParameter("ENDINGVALUE", endingValue.Value, ParameterDirection.Input, DbType.Double));
            }

            return builder.ToString();
        }

        /// <summary>
        ///   Conta quantidade de logs encontrados a partir dos filtros preenchidos
        /// </summary>
        /// <param name="filter">valores dos filtros preenchidos pelo usuário</param>
        /// <returns>quantidade de logs encontrados a partir dos filtros preenchidos</returns>
        public long CountAllLogDocumentStatus(LogDocumentMonitorFilterVO filter)
        {
            string sqlCommand = null;
            string jobsWhere = null;
            string[] keys = { };
            DataBaseParameters parameters = null;
            long totalRows = 0;

            // Filter.Jobs is copied so that removing the slices taken below does not change the
            // caller's filter.
            List<long> jobs = new List<long>(filter.Jobs);
            // Runs one count query per slice of at most 100 jobs and adds each scalar to the
            // total. For example, 250 jobs give slices of 100, 100 and 50, so three queries run.
            // With no jobs the loop does not run and 0 is returned.
            while (jobs.Count > 0)
            {
                // A fresh parameter set is created for each slice, so parameter names such as
                // STARTDATE or SERIES_0 can be added again without clashing with the previous
                // slice.
                parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                
                List<long> filterJobs = new List<long>();
                var jobCount = jobs.Count > 100 ? 100 : jobs.Count;
                filterJobs = jobs.GetRange(0, jobCount);
                jobs.RemoveRange(0, jobCount);
                

                // Dates are bound only when the range is not ignored and the status is not one of
                // the two pendency kinds. Those kinds are counted without a date window.
                if (!filter.IgnoreDateRange && (filter.StatusKind != LogDocumentStatusEnum.SendPendency
                    && filter.StatusKind != LogDocumentStatusEnum.ReturnPendency))
                {
                    parameters.Add("STARTDATE", filter.BeginDate);
                    parameters.Add("ENDDATE", filter.EndDate);
                }
                // Every builder appends to the same parameter set, so the set ends up with exactly
                // the parameters for the fragments that came back non-empty.
                string docNumberFilterWhere = CreateDocNumberFilterWhere(filter.DocNumberRange, parameters);
                string CNPJFilterWhere = CreateCNPJFilterWhere(filter.CNPJRange, parameters);
                string DestFilterWhere = CreateDestFilterWhere(filter.Dest, parameters);
                string SeriesFilterWhere = CreateSeriesFilterWhere(filter.SeriesRange, parameters);
                string ValuesFilterWhere = CreateValuesFilterWhere(filter.StartingValue, filter.EndingValue, parameters);
                string ValuesDfeFilterWhere = CreateValuesDFeFilterWhere(filter.StartingValue, filter.EndingValue, parameters);
                string DestNameFilterWhere = CreateDestNameFilterWhere(filter.DestName, parameters);

                // DISTINCT on LOGDOCID makes the count one per document rather than one per status
                // row, because the join with the status table can repeat a document.
                string countStatement = @"SELECT COUNT(DISTINCT STA.LOGDOCID)
									FROM TBLOGDOCUMENTSTATUS STA INNER JOIN TBLOGDOCUMENT DOC ON (STA.LOGDOCID = DOC.LOGDOCID)";

                // Both pendency kinds go through the pendency statement builder. Every other kind
                // goes through MountSelectKindMessage, which also receives the DEST filter.
                if (filter.StatusKind == LogDocumentStatusEnum.SendPendency
                    || filter.StatusKind == LogDocumentStatusEnum.ReturnPendency)
                {
                    
                    jobsWhere = CreateWhereJob("DOC", filterJobs.ToArray(), false, parameters);

                    sqlCommand = MountSelectSendReturnPendencyMessage(countStatement, jobsWhere,
                        docNumberFilterWhere, CNPJFilterWhere, SeriesFilterWhere, ValuesFilterWhere, DestNameFilterWhere, filter, parameters, false, ValuesDfeFilterWhere);
                }
                else
                {
                    jobsWhere = CreateWhereJob("DOC", filterJobs.ToArray(), false, parameters);
                    sqlCommand = MountSelectKindMessage(countStatement, filter, jobsWhere, docNumberFilterWhere,
                                                        CNPJFilterWhere, DestFilterWhere, SeriesFilterWhere, ValuesFilterWhere,
                                                        DestNameFilterWhere, parameters, false, false, ValuesDfeFilterWhere);
                }

                // The key list is split on CR and LF with empty entries dropped. For example,
                // "k1\r\n\r\nk2" gives two keys. The keys are loaded into the TempKeys table by
                // CreateTemporaryTable and then InsertDataTemporayTable, in that order.
                if (!string.IsNullOrWhiteSpace(filter.KeyList))
                {
                    keys = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    #region Cria Tabela temporária
                    CreateTemporaryTable();
                    #endregion

                    #region Inserta os dados na Tabela temporária
                    InsertDataTemporayTable(keys);
                    #endregion

                    countStatement += @"  INNER JOIN TempKeys TK ON
                                    DOC.CNPJEMITBASE       = TK.CNPJEMITBASE
                                    AND DOC.CNPJEMITORDEM  = TK.CNPJEMITORDEM
                                    AND DOC.CNPJEMITDV     = TK.CNPJEMITDV
                                    AND DOC.DOCUMENTNUMBER = TK.DOCUMENTNUMBER
                                    AND DOC.SERIE          = TK.SERIE
                                    AND DOC.EMISSIONTYPE   = TK.EMISSIONTYPE
                                    AND DOC.MODEL          = TK.MODEL ";
                }

                object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                    sqlCommand, parameters);
                // A null scalar adds 0. Any other value is converted with Convert.ToInt64, so a
                // provider that returns a decimal or an int still adds correctly.
                totalRows += result != null ? Convert.ToInt64(result) : 0;
            }
            return totalRows;
        }

        /// <summary>
        /// This base implementation always throws NotImplementedException. Only an overriding class
        /// can provide a count for corrections.
        /// </summary>
        public virtual long CountAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter)
        {
            throw new NotImplementedException("Consulta não implementada!");
        }


        /// <summary>
        ///     Busca logs do banco a partir dos filtros preenchidos
        /// </summary>
        /// <param name="filter">valores dos filtros preenchidos pelo usuário</param>
        /// <param name="relatedDocuments">boleano para indicar se deseja trazer consultar para documentos relacionados. </param>
        /// <returns>Lista de logs encontrados a partir dos filtros preenchidos</returns>
        public List<LogDocumentMonitorVO> FindAllLogDocumentStatus(LogDocumentMonitorFilterVO filter, bool relatedDocuments = false)
        {
            // The result list is shared across the slice loop, and each ProcessSearch call appends
            // to it. Rows found in different slices are therefore concatenated in slice order.
            var docs = new List<LogDocumentMonitorVO>();
            var jobs = new List<long>(filter.Jobs);
            while (jobs.Count > 0)
            {
                var jobsRange = new List<long>();
                var total = jobs.Count > 100 ? 100 : jobs.Count;
                jobsRange = jobs.GetRange(0, total);
                jobs.RemoveRange(0, total);

                // The relatedDocuments flag picks the query that inner-joins TBRELATEDDOCUMENT and
                // applies the in-memory DocKey filter. The default picks the regular monitor
                // search.
                if (!relatedDocuments)
                    ProcessSearchForJobRange(filter, docs, jobsRange);
                else
                    ProcessSearchForJobRangeRelatedDocuments(filter, docs, jobsRange);
            }

            return docs;
        }


        /// <summary>
        /// Runs the regular monitor search in slices of 100 jobs, the same way as
        /// FindAllLogDocumentStatus without related documents. The filter's CorrectionStatusKind is
        /// applied inside ProcessSearchForJobRange.
        /// </summary>
        public List<LogDocumentMonitorVO> FindAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter)
        {
            var docs = new List<LogDocumentMonitorVO>();
            var jobs = new List<long>(filter.Jobs);
            while (jobs.Count > 0)
            {
                var jobsRange = new List<long>();
                var total = jobs.Count > 100 ? 100 : jobs.Count;
                jobsRange = jobs.GetRange(0, total);
                jobs.RemoveRange(0, total);
                ProcessSearchForJobRange(filter, docs, jobsRange);
            }

            return docs;
        }

        /// <summary>
        ///     Busca logs do banco a partir de um valor determinado
        /// </summary>
        /// <param name="logDocIds">Ids dos logs utilizados para buscar logs</param>
        /// <returns>Lista de logs encontrados</returns>
        public List<LogDocumentSelectedVO> FindAllLogDocumentStatus(List<long> logDocIds)
        {
            string command = @"SELECT STA.LOGDOCID, STA.KIND, STA.DATESTATUS, STA.PROCESSID, DOC.DOCUMENTNUMBER,
						   DOC.ACCESSKEY, DOC.DOCUMENTDATE, DOC.JOBID, DOC.HIDDEN, DOC.DOCUMENTSTATUS, STA.CSTAT
						   FROM TBLOGDOCUMENTSTATUS STA INNER JOIN TBLOGDOCUMENT DOC ON (STA.LOGDOCID = DOC.LOGDOCID)
						   WHERE HIDDEN = 0 AND ";

            var list = new List<LogDocumentSelectedVO>();

            while (logDocIds.Count > 0)
            {
                // This parameter set is created without a provider argument, and a new one is made
                // for each slice because the names LOGDOCID_0 and the following ones restart every
                // time.
                DataBaseParameters parameters = new DataBaseParameters();
                var itc = logDocIds.Count > 100 ? 100 : logDocIds.Count;
                var logDocIdRange = logDocIds.GetRange(0, itc);
                logDocIds.RemoveRange(0, itc);
                StringBuilder sqlWhere = new StringBuilder();
                sqlWhere.Append("(");
                // Builds a parenthesized OR chain with one bound parameter per id. For example,
                // ids 7 and 9 give "( STA.LOGDOCID = ?LOGDOCID_0 OR STA.LOGDOCID = ?LOGDOCID_1)",
                // where ? stands for the provider prefix.
                for (int i = 0; i < logDocIdRange.Count; i++)
                {
                    if (i > 0) sqlWhere.Append(" OR");
                    sqlWhere.AppendFormat(" STA.LOGDOCID = {0}LOGDOCID_{1}", dbProvider.DBParameterPrefix(), i);
                    parameters.Add(string.Format("LOGDOCID_{0}", i), logDocIdRange[i]);
                }
                sqlWhere.Append(")");
                string sqlCommand = command + sqlWhere.ToString();
                var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                                   sqlCommand, parameters);

                // FillLogDocumentStatusList appends each slice's rows to the same list, so results
                // accumulate across all slices.
                FillLogDocumentStatusList(ds, list, "");
            }



            return list;
        }


        /// <summary>
        /// Searches one job slice for documents that have a related-document row. The inner join
        /// with TBRELATEDDOCUMENT leaves out documents without one, and each result carries its
        /// PARENTID.
        /// </summary>
        private void ProcessSearchForJobRangeRelatedDocuments(LogDocumentMonitorFilterVO filter, List<LogDocumentMonitorVO> docs, List<long> jobs)
        {
            string sqlCommand = null;
            string jobsWhere = null;
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string[] keys = { };

            // This uses the same date rule as the count and the regular search: no STARTDATE or
            // ENDDATE is bound for pendency kinds or when the date range is ignored.
            if (!filter.IgnoreDateRange && (filter.StatusKind != LogDocumentStatusEnum.SendPendency &&
                                            filter.StatusKind != LogDocumentStatusEnum.ReturnPendency))
            {
                parameters.Add("STARTDATE", filter.BeginDate);
                parameters.Add("ENDDATE", filter.EndDate);
            }

            string docNumberFilterWhere = CreateDocNumberFilterWhere(filter.DocNumberRange, parameters);
            string cnpjFilterWhere = CreateCNPJFilterWhere(filter.CNPJRange, parameters);
            string destFilterWhere = CreateDestFilterWhere(filter.Dest, parameters);
            string seriesFilterWhere = CreateSeriesFilterWhere(filter.SeriesRange, parameters);
            string destNameFilterWhere = CreateDestNameFilterWhere(filter.DestName, parameters);
            string valueDFeFilterWhere = CreateValuesDFeFilterWhere(filter.StartingValue, filter.EndingValue, parameters);


            // The select list here has no value columns. Null is passed where the other searches
            // pass the TOTALVALUE fragment, while the DFe value fragment is still passed in.
            string strSelectDist = string.Format(@"SELECT DISTINCT STA.LOGDOCID, DOC.DOCUMENTNUMBER, DOC.EMISSIONDATE, DOC.LASTINTERACTION,
									DOC.ACCESSKEY, DOC.DOCUMENTDATE, DOC.JOBID, DOC.DOCUMENTSTATUS, RDOC.PARENTID, DOC.DESTNAME
									FROM TBLOGDOCUMENTSTATUS STA INNER JOIN TBLOGDOCUMENT DOC ON (STA.LOGDOCID = DOC.LOGDOCID)
                                    INNER JOIN TBRELATEDDOCUMENT RDOC ON STA.LOGDOCID = RDOC.LOGDOCID");

            if (filter.StatusKind == LogDocumentStatusEnum.SendPendency ||
                filter.StatusKind == LogDocumentStatusEnum.ReturnPendency)
            {
                jobsWhere = CreateWhereJob("DOC", jobs.ToArray(), false, parameters);
                sqlCommand = MountSelectSendReturnPendencyMessage(strSelectDist, jobsWhere, docNumberFilterWhere,
                    cnpjFilterWhere, seriesFilterWhere, destNameFilterWhere, null, filter, parameters, true, valueDFeFilterWhere);
            }
            else
            {
                jobsWhere = CreateWhereJob("DOC", jobs.ToArray(), false, parameters);
                sqlCommand = MountSelectKindMessage(strSelectDist, filter, jobsWhere, docNumberFilterWhere,
                                                    cnpjFilterWhere, destFilterWhere, seriesFilterWhere, null,
                                                    destNameFilterWhere, parameters, true, true, valueDFeFilterWhere);
            }

            // The key list is split the same way as in the count. CreateTemporaryTable must run
            // before InsertDataTemporayTable, because the insert fills the TempKeys table that the
            // create step sets up.
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                keys = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                #region Cria Tabela temporária
                CreateTemporaryTable();
                #endregion

                #region Inserta os dados na Tabela temporária
                InsertDataTemporayTable(keys);
                #endregion

                strSelectDist += @" INNER JOIN TempKeys TK ON
                                    DOC.CNPJEMITBASE       = TK.CNPJEMITBASE
                                    AND DOC.CNPJEMITORDEM  = TK.CNPJEMITORDEM
                                    AND DOC.CNPJEMITDV     = TK.CNPJEMITDV
                                    AND DOC.DOCUMENTNUMBER = TK.DOCUMENTNUMBER
                                    AND DOC.SERIE          = TK.SERIE
                                    AND DOC.EMISSIONTYPE   = TK.EMISSIONTYPE
                                    AND DOC.MODEL          = TK.MODEL ";
            }

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                                   sqlCommand, parameters);
            // The DocKey filter is not part of the SQL. It is applied row by row while the DataSet
            // is mapped.
            FillLogDocumentListRelatedDocuments(ds, docs, filter);
        }

        /// <summary>
        /// Runs the regular monitor search for one job slice and appends the mapped rows to docs.
        /// It is shared by the plain search and the corrections search.
        /// </summary>
        private void ProcessSearchForJobRange(LogDocumentMonitorFilterVO filter, List<LogDocumentMonitorVO> docs, List<long> jobs)
        {
            string sqlCommand = null;
            string jobsWhere = null;
            string[] keys = { };
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            if (!filter.IgnoreDateRange && (filter.StatusKind != LogDocumentStatusEnum.SendPendency
                && filter.StatusKind != LogDocumentStatusEnum.ReturnPendency))
            {
                parameters.Add("STARTDATE", filter.BeginDate);
                parameters.Add("ENDDATE", filter.EndDate);
            }

            string docNumberFilterWhere = CreateDocNumberFilterWhere(filter.DocNumberRange, parameters);
            string cnpjFilterWhere = CreateCNPJFilterWhere(filter.CNPJRange, parameters);
            string destFilterWhere = CreateDestFilterWhere(filter.Dest, parameters);
            string seriesFilterWhere = CreateSeriesFilterWhere(filter.SeriesRange, parameters);
            string valuesFilterWhere = CreateValuesFilterWhere(filter.StartingValue, filter.EndingValue, parameters);
            string valuesDFeFilterWhere = CreateValuesDFeFilterWhere(filter.StartingValue, filter.EndingValue, parameters);
            string destNameFilterWhere = CreateDestNameFilterWhere(filter.DestName, parameters);
            
            // The correction-status condition is attached to the series fragment. It is joined
            // with AND when a series fragment already exists and used alone when it does not. All
            // adds no condition, NotCorrected becomes IS NULL, and any other kind is embedded as
            // the number from GetHashCode, for example "DOC.CORRECTIONSTATUS = 2".
            if (filter.CorrectionStatusKind != LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.All &&
                filter.CorrectionStatusKind != LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.NotCorrected)
                seriesFilterWhere += !string.IsNullOrWhiteSpace(seriesFilterWhere) ? string.Format(" AND DOC.CORRECTIONSTATUS = {0} ", filter.CorrectionStatusKind.GetHashCode()) : string.Format("DOC.CORRECTIONSTATUS = {0} ", filter.CorrectionStatusKind.GetHashCode());
            else if (filter.CorrectionStatusKind == LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.NotCorrected)
                seriesFilterWhere += !string.IsNullOrWhiteSpace(seriesFilterWhere) ? " AND DOC.CORRECTIONSTATUS IS NULL " : "DOC.CORRECTIONSTATUS IS NULL ";

            // The selected columns include value, rejection, correction and ERP fields, which
            // FillLogDocumentList reads. Adding a column read there also needs a matching column
            // here.
            string strSelectDist =
                @"SELECT DISTINCT STA.LOGDOCID, DOC.DOCUMENTNUMBER, DOC.DEST, DOC.EMISSIONDATE, DOC.LASTINTERACTION, DOC.LASTREJECTION, DOC.REJECTIONKIND, DOC.TOTALVALUE, DOC.TOTALVALUEDFE, DOC.XPED, DOC.DESTNAME,
									DOC.ACCESSKEY, DOC.DOCUMENTDATE, DOC.JOBID, DOC.DOCUMENTSTATUS, DOC.CORRECTIONSTATUS, DOC.ERPCONTROL, DOC.CNPJEMITSTR
									FROM TBLOGDOCUMENTSTATUS STA INNER JOIN TBLOGDOCUMENT DOC ON (STA.LOGDOCID = DOC.LOGDOCID)";


            // Here the TempKeys join is appended to the select text before the statement builders
            // get it, so the keys take part in the statement built below. Each key must match all
            // seven columns to return a document.
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                keys = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                #region Cria Tabela temporária
                CreateTemporaryTable();
                #endregion

                #region Inserta os dados na Tabela temporária
                InsertDataTemporayTable(keys);
                #endregion

                strSelectDist += @" INNER JOIN TempKeys TK ON
                                    DOC.CNPJEMITBASE       = TK.CNPJEMITBASE
                                    AND DOC.CNPJEMITORDEM  = TK.CNPJEMITORDEM
                                    AND DOC.CNPJEMITDV     = TK.CNPJEMITDV
                                    AND DOC.DOCUMENTNUMBER = TK.DOCUMENTNUMBER
                                    AND DOC.SERIE          = TK.SERIE
                                    AND DOC.EMISSIONTYPE   = TK.EMISSIONTYPE
                                    AND DOC.MODEL          = TK.MODEL ";
            }


            // The pendency branch receives no DEST fragment, while the other branch receives both
            // the DEST and the DestName fragments.
            if (filter.StatusKind == LogDocumentStatusEnum.SendPendency ||
                filter.StatusKind == LogDocumentStatusEnum.ReturnPendency)
            {
                jobsWhere = CreateWhereJob("DOC", jobs.ToArray(), false, parameters);
                sqlCommand = MountSelectSendReturnPendencyMessage(strSelectDist, jobsWhere, docNumberFilterWhere,
                                                                  cnpjFilterWhere, seriesFilterWhere, valuesFilterWhere,
                                                                  destNameFilterWhere, filter, parameters, true, valuesDFeFilterWhere);
            }
            else
            {
                jobsWhere = CreateWhereJob("DOC", jobs.ToArray(), false, parameters);
                sqlCommand = MountSelectKindMessage(strSelectDist, filter, jobsWhere, docNumberFilterWhere,
                                                    cnpjFilterWhere, destFilterWhere, seriesFilterWhere,
                                                    valuesFilterWhere, destNameFilterWhere, parameters, true, false, valuesDFeFilterWhere);
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                                       sqlCommand, parameters);
            // The single result set of this slice is mapped and appended to the shared docs list.
            FillLogDocumentList(ds, docs);
        }


        /// <summary>
        /// Esse método é usado para preencher a propriedade LastEventStatus de cada item da coleção passada como parametro.
        /// Essa propriedade informa se o último evento do documento foi enviado com sucesso.
        /// O dataset é filtrado para so trazer apenas as informaçãoes que sejam pertinentes à coleção passada como parametro.
        /// FillLastEventList é o método responsável por gravar uma propriedade de uma determinada mensagem.
        /// </summary>
        public void FillLastEventStatus(List<LogDocumentMonitorVO> docs)
        {

            // Returns early for a null or empty list, so no query runs.
            if (docs == null || docs.Count == 0) return;
            // Grouping by LOGDOCID and CSTAT gives one row per document and status code, carrying
            // that pair's highest EVENTID. Ordering by LOGDOCID and then MAXEVTID descending puts
            // each document's most recent status code first.
            var command = @"SELECT MAX(EVENTID) AS MAXEVTID, LOGDOCID, CSTAT 
                            FROM TBEVENT
                            WHERE TBEVENT.LOGDOCID IN {0}
                            GROUP BY LOGDOCID, CSTAT
                            ORDER BY LOGDOCID, MAXEVTID DESC";

            // Ids are taken in slices of at most 500. For example, 1200 documents give IN lists of
            // 500, 500 and 200.
            List<long> logDocIds = docs.Select(x => x.DocumentId).ToList();

            while (logDocIds.Count > 0)
            {
                var itc = logDocIds.Count > 500 ? 500 : logDocIds.Count;
                var logDocIdRange = logDocIds.GetRange(0, itc);
                logDocIds.RemoveRange(0, itc);
                StringBuilder sqlWhere = new StringBuilder();
                sqlWhere.Append("(");
                // The ids are written into the IN list as numeric literals, not as bound
                // parameters. The comma is added only once the builder holds more than the opening
                // "(".
                foreach (long filterId in logDocIdRange)
                {
                    if (sqlWhere.Length > 1) sqlWhere.Append(",");
                    sqlWhere.Append(filterId);
                }
                sqlWhere.Append(")");

                string sqlCommand = string.Format(command, sqlWhere.ToString());
                

                var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

                // Every slice is matched against the full docs list. A document that has already
                // received a status keeps it, because FillLastEventList only sets null values.
                FillLastEventList(ds, docs);
            }
        }

        /// <summary>
        ///     Carrega o restante dos logs que ainda não foram carregados
        /// </summary>
        /// <param name="logDocIds">Ids dos logs que serão carregados</param>
        /// <returns>Logs carregados</returns>
        public List<LogDocumentSelectedVO> CompleteLoadLogDocumentStatus(List<long> logDocIds)
        {
            if (logDocIds.Count == 0) return null;
            // Rows come back in LOGDOCSTATUSID order within each slice, so FillLogStatusList sees
            // each document's statuses in that order.
            string command = @"SELECT STA.LOGDOCID, STA.KIND, STA.DATESTATUS, STA.PROCESSID, STA.CSTAT
						   FROM TBLOGDOCUMENTSTATUS STA
						   WHERE STA.LOGDOCID IN {0}
						   ORDER BY LOGDOCSTATUSID";

            var list = new List<LogDocumentSelectedVO>();

            while (logDocIds.Count > 0)
            {
                var itc = logDocIds.Count > 500 ? 500 : logDocIds.Count;
                var logDocIdRange = logDocIds.GetRange(0, itc);
                logDocIds.RemoveRange(0, itc);
                StringBuilder sqlWhere = new StringBuilder();
                sqlWhere.Append("(");
                foreach (long filterId in logDocIdRange)
                {
                    if (sqlWhere.Length > 1) sqlWhere.Append(",");
                    sqlWhere.Append(filterId);
                }
                sqlWhere.Append(")");

                string sqlCommand = string.Format(command, sqlWhere.ToString());
                var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                                       sqlCommand);

                // Each slice's rows are appended to the same list, so the result holds the
                // statuses of all slices in slice order.
                FillLogStatusList(ds, list);
            }
            return list;
        }
        /// <summary>
        /// Because of the query's ordering, the first row seen for a document is the one with its
        /// highest event id. Only that first row sets LastEventStatus, because later rows find the
        /// value already set. A missing or null CSTAT counts as 0.
        /// </summary>
        private void FillLastEventList(DataSet dtEvt, List<LogDocumentMonitorVO> docs)
        {
            foreach (DataRow dtRow in dtEvt.Tables[0].Rows)
            {
                var docid = GetLong(dtRow["LOGDOCID"]);
                int cstat = 0;
                if (dtRow.Table.Columns.Contains("CSTAT") && !dtRow.IsNull("CSTAT"))
                {
                    cstat = Convert.ToInt32(dtRow["CSTAT"]);
                }
                // The lookup is a linear scan of docs for each row, and only the first document
                // with a matching id is updated.
                var doc = docs.Where(x => x.DocumentId == docid).FirstOrDefault();
                if (doc?.LastEventStatus == null)
                {
                    // The code is compared as text against EventSuccessCode. A match gives
                    // "success" and anything else gives "error", so a CSTAT of 0 counts as "error"
                    // unless "0" is in that list.
                    if (doc != null) doc.LastEventStatus = cstat.ToString().IsIn(EventSuccessCode) ? "success" : "error";
                    else doc.LastEventStatus = string.Empty;
                }
            }
        }
        /// <summary>
        /// Maps each row to a monitor object with its id, job, status, number, key, date, series,
        /// parent and recipient name. When the filter has a DocKey, only rows whose key matches it
        /// are added.
        /// </summary>
        private void FillLogDocumentListRelatedDocuments(DataSet ds, List<LogDocumentMonitorVO> docs, LogDocumentMonitorFilterVO filter)
        {
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var logdoc = new LogDocumentMonitorVO();
                logdoc.DocumentId = GetLong(row["LOGDOCID"]);
                logdoc.JobId = GetLong(row["JOBID"]);
                logdoc.DocumentStatus = GetInt(row["DOCUMENTSTATUS"]);
                logdoc.DocNumber = Convert.ToString(row["DOCUMENTNUMBER"]);
                // HelperXml.GetCompleteDocumentKey builds the key from the row, and the series
                // below is read from this key rather than from a column.
                logdoc.DocKey = HelperXml.GetCompleteDocumentKey(row);
                // ShowDate is set only when LASTINTERACTION converts to non-empty text. A DBNull
                // gives an empty string, so it is skipped and ShowDate keeps its default.
                if (row["LASTINTERACTION"] != null && !string.IsNullOrEmpty(row["LASTINTERACTION"].ToString()))
                    logdoc.ShowDate = Convert.ToDateTime(row["LASTINTERACTION"].ToString());
                // The series is the three characters starting at offset 22 of the key once its
                // prefix is removed. The stripped key must therefore be at least 25 characters
                // long, or Substring throws.
                logdoc.DocSeries = logdoc.DocKey.RemoveDocumentKeyPrefix().Substring(22, 3);
                // PARENTID and DESTNAME are copied only when their text is not blank. Otherwise
                // ParentId and DestName keep their defaults.
                if (row["PARENTID"] != null && !string.IsNullOrWhiteSpace(row["PARENTID"].ToString()))
                    logdoc.ParentId = GetLong(row["PARENTID"]);
                if (row["DESTNAME"] != null && !string.IsNullOrWhiteSpace(row["DESTNAME"].ToString()))
                    logdoc.DestName = row["DESTNAME"].ToString();

                // Both keys are stripped of their prefix and compared ignoring case, so a filter
                // key with or without the prefix matches the same document. An empty filter key
                // adds every row.
                if (!string.IsNullOrEmpty(filter.DocKey))
                {
                    if (string.Equals(logdoc.DocKey.RemoveDocumentKeyPrefix(), filter.DocKey.RemoveDocumentKeyPrefix(), StringComparison.OrdinalIgnoreCase))
                        docs.Add(logdoc);
                }
                else
                    docs.Add(logdoc);
            }
        }
    }
}

/*
 * Builds SQL text and bound parameters for exporting stored documents, either as a serializable
 * query object for reports and CSV output or as search calls that return data sets and id lists.
 * Each public method creates one DataBaseParameters collection and hands it to the where-clause
 * builders, whose field helpers add parameters with index or _MIN/_MAX suffixes so names stay
 * unique within one query. The permission filter is built first and then passed into the
 * where-clause builder, which puts it in front of the field conditions. The report path formats
 * its SQL twice: the first pass fills table, filter and columns and keeps a {0} slot, and the
 * second pass fills that slot with the optional ordering and offset text.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.CData;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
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
    /// <summary>
	/// AbstractColdDAOImpl
	/// </summary>
	public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO
	{
        #region Interface Methods

        /// <summary>
        /// GetQueryToGenerateReportCSV
        /// </summary>
        /// <param name="reportType"></param>
        /// <param name="queryParameters"></param>
        /// <param name="permissionList"></param>
        /// <param name="metadata"></param>
        /// <param name="fieldSort"></param>
        /// <returns></returns>
        public ReportQueryVO GetQueryToGenerateReportCSV(bool needOffSet, string reportType, List<QueryItemVO> queryParameters, List<ColdPermission> permissionList, ColdConnectionVO con, ColdMetadataVO metadata, string fieldSort, ManifestationDocumentFilter manifestationDocumentFilter, bool includeExtraColumns)
        {
            // A count above zero means the metadata restricts fields by permission, so a caller
            // with no permission entries gets null instead of a query. The count is cast to short,
            // the type the where-clause builder takes.
            short allowableFieldCount = (short)metadata.GetAllowebleFieldList().Count;
            if (allowableFieldCount > 0 && permissionList.Count == 0)
                return null;

            // When no direction is given, OID defaults to descending and any other field to
            // ascending. For example "OID" becomes "OID DESC" and "IDE_NNF" becomes "IDE_NNF ASC".
            // A value already holding " ASC" or " DESC" is left as it is.
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
                fieldSort = fieldSort == "OID" ? fieldSort + " DESC" : fieldSort + " ASC";

            // This one collection collects every parameter added by the permission filter and the
            // where-clause helpers, and it is turned into the parameter list at the end.
            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);
            string filterString = BuildUserPermissionFilter(permissionList, metadata, databaseParameters, AccessTypeEnum.None);
            // The builder gets the permission filter text and prepends it to the field conditions
            // when the field count is above zero and the filter is neither empty nor "*".
            string whereClause = BuildColdQueryWhereClause(queryParameters, databaseParameters, filterString, metadata, allowableFieldCount);
            // With no filters and no permission restriction the builder returns an empty string,
            // and "1 = 1" keeps the WHERE keyword valid.
            if (string.IsNullOrEmpty(whereClause))
                whereClause = "1 = 1";
            string noLock = dbProvider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;
            
            //Obtem string do select principal
            string selectColumns = string.Empty;
            string extraColumns = string.Empty;

            // The extra columns go into the {3} slot, which only the Cover, DetailedItems,
            // Referenced and CTe templates contain.
            if (includeExtraColumns)
                extraColumns = AddExtraColumns(includeExtraColumns, con);

            switch (reportType)
            {
                // Joins each document to its newest event with TPEVENTO 2 to 5, chosen by highest
                // EVENTID, and maps that code to a label. A second subquery takes the registration
                // time of the newest event with TPEVENTO 1 as dhCancelamento. Passing "{0}" as
                // argument 2 keeps a {0} placeholder in the output for the second format pass.
                case "Cover":
                    selectColumns = string.Format(@"SELECT 
                            CNE.XML_NFE,
                            CNE.XML_AUT,
                            CNE.STATUSNFE,
                            CNEV.DHREGEVENTO, 
                            CASE 
                                WHEN CNEV.TPEVENTO = 2 THEN 'Confirmação da operação NFe' 
                                WHEN CNEV.TPEVENTO = 3 THEN 'Ciência da operação NFe' 
                                WHEN CNEV.TPEVENTO = 4 THEN 'Desconhecimento da operação NFe' 
                                WHEN CNEV.TPEVENTO = 5 THEN 'Operação não realizada NFe' 
                                ELSE NULL 
                            END AS TPEVENTO,
                            (SELECT TOP 1 DHREGEVENTO 
                                     FROM {0}_EVT CNEV_CANCEL 
                                     WHERE CNEV_CANCEL.OID = CNE.OID 
                                        AND CNEV_CANCEL.TPEVENTO = 1 
                                     ORDER BY EVENTID DESC) AS dhCancelamento
                              {3}
                        FROM {0} CNE 
                        LEFT JOIN {0}_EVT CNEV 
                            ON CNE.OID = CNEV.OID 
                            AND CNEV.EVENTID = (
                                SELECT TOP 1 EVENTID 
                                FROM {0}_EVT 
                                WHERE OID = CNE.OID 
                                  AND TPEVENTO IN (2, 3, 4, 5) 
                                ORDER BY EVENTID DESC
                            ) 
                        WHERE {1} {2}", con.tablename, whereClause, "{0}", extraColumns);
                    break;
                case "DetailedItems":
                    // Returns only the document XML, authorization XML and status columns, plus
                    // any extra columns, with no event join.
                    selectColumns = string.Format(@"SELECT 
                            CNE.XML_NFE, 
                            CNE.XML_AUT, 
                            CNE.STATUSNFE 
                            {3}
                        FROM {0} CNE 
                        WHERE {1} {2}", con.tablename, whereClause, "{0}", extraColumns);
                    break;
                case "CCe":
                    // Selects event XML with TPEVENTO 0 from the _EVT table for documents that
                    // pass the filter. Here the {2} slot, and so the ordering text, sits inside
                    // the IN subquery.
                    selectColumns = string.Format(@"SELECT 
                            XML_PROCEVENTO                            
                        FROM {0}_EVT 
                        WHERE TPEVENTO = 0 
                            AND OID IN (
                                SELECT CNE.OID 
                                FROM {0} CNE 
                                WHERE {1} {2}
                            )"
                     , con.tablename, whereClause, "{0}");
                    break;

                case "Manifestation":
                    // The CTE numbers each document's events of type 2 to 5 by registration time,
                    // newest first, and the outer query keeps only row 1, which is each document's
                    // latest such event. The filter is applied inside the CTE through the join to
                    // the document table. The outer alias CNE refers to the CTE, so the later
                    // ORDER BY CNE.OID resolves against its OID column.
                    selectColumns = string.Format(@"WITH RankedEvents AS (
                            SELECT 
                                EVT.XML_PROCEVENTO, 
                                EVT.OID,
                                ROW_NUMBER() OVER (PARTITION BY EVT.OID ORDER BY EVT.DHREGEVENTO DESC) AS RowNum                                
                            FROM {0}_EVT EVT 
                            INNER JOIN {0} NFE 
                                ON EVT.OID = NFE.OID 
                            WHERE EVT.TPEVENTO IN (2, 3, 4, 5) 
                                AND {1}
                        ) 
                        SELECT 
                            CNE.XML_PROCEVENTO 
                        FROM RankedEvents CNE 
                        WHERE RowNum = 1 
                        {2}", con.tablename, whereClause, "{0}");
                    break;
                case "Referenced":
                    selectColumns = string.Format(@"SELECT 
                            CNE.XML_NFE, 
                            CNE.XML_AUT 
                            {3}
                        FROM {0} CNE 
                        WHERE {1} {2}", con.tablename, whereClause, "{0}", extraColumns);
                    break;
                case "CTe":
                    // Left-joins the newest event of type 23 and reports 'Sim' when one exists and
                    // 'Não' otherwise, so documents without such an event still appear.
                    selectColumns = string.Format(@"SELECT 
                            CNE.XML_CTE,
                            CNE.XML_AUT,
                            CNE.STATUS_CTE, 
                            CASE 
                                WHEN CNEV.TPEVENTO = 23 THEN 'Sim' 
                                ELSE 'Não' 
                            END AS TPEVENTO 
                             {3}
                        FROM {0} CNE 
                        LEFT JOIN {0}_EVT CNEV 
                            ON CNE.OID = CNEV.OID 
                            AND CNEV.EVENTID = (
                                SELECT TOP 1 EVENTID 
                                FROM {0}_EVT 
                                WHERE OID = CNE.OID 
                                AND TPEVENTO IN (23) 
                                ORDER BY EVENTID DESC
                            ) 
                        WHERE {1} {2}"
                        , con.tablename, whereClause, "{0}", extraColumns);
                    break;
                default:
                    // Any report type outside the five handled cases stops here before any SQL is
                    // built.
                    throw new InvalidOperationException("Tipo de relatório inválido.");
            }

            //Obtém offset
            string offset = string.Empty;
            if (needOffSet)
            {
                // @@OFFSETQUERY@@ stays in the text as a literal token, and this method does not
                // replace it. Without needOffSet the {0} slot is filled with an empty string, so
                // the query has no ORDER BY.
                offset = "ORDER BY CNE.OID DESC @@OFFSETQUERY@@";
            }

            //Obtém SELECT final
            selectColumns = string.Format(selectColumns, offset);

            //Monta entidade
            ReportQueryVO rqvo = new ReportQueryVO();
            rqvo.Query = new CDATA(selectColumns);
            rqvo.ParametersList = new List<Parameter>();

            // Each database parameter is copied into a Parameter with its name, its value as CDATA
            // text and its DbType as a number, so the query can be carried and run away from this
            // provider.
            foreach (System.Data.IDataParameter p in databaseParameters)
            {
                Parameter pav = new Parameter();
                pav.Name = p.ParameterName;
                // DateTime values are written in the fixed "yyyy-MM-dd HH:mm:ss" pattern rather
                // than with the current culture's format. Every other type uses its own ToString.
                if (p.DbType == DbType.DateTime)
                    pav.Value = new CDATA(Convert.ToDateTime(p.Value).ToString("yyyy-MM-dd HH:mm:ss"));
                else
                    pav.Value = new CDATA(p.Value.ToString());
                // The DbType enum's hash code is stored as Kind. For an int-backed enum such as
                // DbType this equals its numeric value.
                pav.Kind = p.DbType.GetHashCode();
                rqvo.ParametersList.Add(pav);
            }

            return rqvo;
        }         

        /// <summary>
        /// GetQueryToExecuteExportCSVNullify
        /// </summary>
        /// <param name="queryParameters"></param>
        /// <param name="permissionList"></param>
        /// <param name="tableName"></param>
        /// <param name="metadata"></param>
        /// <param name="fieldSort"></param>
        /// <returns></returns>
        public CSVQueryVO GetQueryToExecuteExportCSVNullify(List<QueryItemVO> queryParameters, List<ColdPermission> permissionList, string tableName, ColdMetadataVO metadata, string fieldSort)
        {
            // Uses the same permission gate as the report query: restricted metadata with no
            // permission entries returns null.
            short allowableFieldCount = (short)metadata.GetAllowebleFieldList().Count;
            if (allowableFieldCount > 0 && permissionList.Count == 0)
                return null;

            // Here the descending default applies to ID, the key column of the _INUT table, and
            // any other field defaults to ascending.
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
                fieldSort = fieldSort == "ID" ? fieldSort + " DESC" : fieldSort + " ASC";

            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);
            // Uses the nullify variant of the permission filter, which takes no access type.
            string filterString = BuildUserPermissionFilterNullify(permissionList, metadata, databaseParameters);

            string whereClause = BuildColdQueryWhereClauseNullify(queryParameters, databaseParameters, filterString, metadata, allowableFieldCount);
            if (string.IsNullOrEmpty(whereClause))
                whereClause = "1 = 1";
            // This fixed column list is also the allow-list that CheckSortExpression checks the
            // sort field against.
            string selectColumns = "ID, CUF, YEAR, CNPJ_STR, MODEL, SERIE, NNFINI, NNFFIN, XJUST, DHRECEIVE, NPROT, XML_INUT";
            // The query reads from the table named tableName plus "_INUT". The ORDER BY text is
            // used only after CheckSortExpression confirms it is one listed column followed by ASC
            // or DESC, and it throws otherwise.
            string selectClause = string.Format("SELECT {0} FROM {1} WHERE {2} ORDER BY {3}", selectColumns, tableName + "_INUT", whereClause, CheckSortExpression(fieldSort, selectColumns));

            // Monta entidade
            CSVQueryVO csvqvo = new CSVQueryVO();
            csvqvo.Query = new CDATA(selectClause);
            csvqvo.ParametersList = new List<Parameter>();

            // Converts the collected parameters the same way as the report query, including the
            // fixed DateTime text pattern and the numeric DbType code.
            foreach (System.Data.IDataParameter p in databaseParameters)
            {
                Parameter pav = new Parameter();
                pav.Name = p.ParameterName;
                if (p.DbType == DbType.DateTime)
                    pav.Value = new CDATA(Convert.ToDateTime(p.Value).ToString("yyyy-MM-dd HH:mm:ss"));
                else
                    pav.Value = new CDATA(p.Value.ToString());
                pav.Kind = p.DbType.GetHashCode();
                csvqvo.ParametersList.Add(pav);
            }

            return csvqvo;
        }

        /// <summary>
        /// Retrieves document list with page control based on the query parameters.
        /// </summary>
        /// <param name="parameters">List of query parameters.</param>
        /// <param name="documentTableName">The document table name.</param>
        /// <param name="metadata">The application metadata. Necessary to validate query parameters.</param>
        /// <param name="fieldPrimaryKey">The field to be used as primary key.</param>
        /// <param name="fieldSort">The field used to sort the result list.</param>
        /// <param name="actualPag">The actual page of resulting dataset.</param>
        /// <param name="sizePag">The number of items on each page of resulting dataset.</param>
        /// <returns>Result set to user query.</returns>
        public DataSet RetrieveToExport(List<QueryItemVO> parameters, string documentTableName, ColdMetadataVO metadata,
            string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag)
        {
            // This overload has no permission check. It passes an empty filter string to the
            // builder, so no permission condition is prepended.
            short allowableFieldCount = (short)metadata.GetAllowebleFieldList().Count;

            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);
            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, "", metadata, allowableFieldCount);
            

            // An empty where clause is passed on as it is, with no "1 = 1" substitution, together
            // with the paging values and ManifestationDocumentFilter.None.
            return ExecuteColdSearchQuery(documentTableName, whereClause, string.Empty, databaseParameters, fieldPrimaryKey, fieldSort, actualPag, sizePag, ManifestationDocumentFilter.None);
        }

        /// <summary>
        /// Retrieves the documents whose ids are given.
        /// </summary>
        /// <param name="documentTableName">The document table name.</param>
        /// <param name="fieldPrimaryKey">The field to be used as primary key.</param>
        /// <param name="fieldSort">The field used to sort the result list.</param>
        /// <param name="idsToExport">Id's where to filter to retrieve the records.</param>
        /// <returns>Result set to user query.</returns>
        public DataSet RetrieveToExport(string documentTableName, string fieldPrimaryKey, string fieldSort, List<long> idsToExport)
        {
            // The parameter collection stays empty, and the id list together with the empty filter
            // string select the rows.
            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);
            return ExecuteColdSearchQuery(documentTableName, String.Empty, databaseParameters, fieldPrimaryKey, fieldSort, idsToExport);
        }

        /// <summary>
        /// Retrieves all document ids based on the query parameters.
        /// </summary>
        /// <param name="parameters">List of query parameters.</param>
        /// <param name="documentTableName">The document table name.</param>
        /// <param name="metadata">The application metadata. Necessary to validate query parameters.</param>
        /// <param name="fieldPrimaryKey">The field to be used as primary key.</param>
        /// <param name="fieldSort">The field used to sort the result list.</param>
        /// <returns>Result set to user query.</returns>
        public List<long> RetrieveAllIdsToExport(List<QueryItemVO> parameters, string documentTableName, ColdMetadataVO metadata,
            string fieldPrimaryKey, string fieldSort)
        {

            short allowableFieldCount = (short)metadata.GetAllowebleFieldList().Count;

            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);
            // Builds the same filter as the paged export, with no permission filter, so the id
            // list covers the same rows the paged overload would page through.
            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, "", metadata, allowableFieldCount);

            DataSet ids = ExecuteColdSearchQueryGetAllIds(documentTableName, whereClause, databaseParameters, fieldPrimaryKey, fieldSort);
            List<long> idsList = new List<long>();
            // Only the first table of the result is read, and every row's OID column is converted
            // to long whatever fieldPrimaryKey names.
            foreach (DataRow r in ids.Tables[0].Rows)
            {
                idsList.Add(Convert.ToInt64(r["OID"]));
            }

            return idsList;

        }

        #endregion

        #region Query Builder

        //Build the filter query
        protected string BuildColdQueryWhereClause(List<QueryItemVO> queryParameters, DataBaseParameters databaseParameters, string filterString, ColdMetadataVO metadata, short allowableFieldCount)
        {
            // Conditions are joined with " AND ", and the counter p marks whether one has already
            // been written.
            StringBuilder query = new StringBuilder();

            if (queryParameters.Count > 0)
            {
                int p = 0;
                foreach (QueryItemVO item in queryParameters)
                {
                    if (p > 0)
                        query.Append(" AND ");

                    // Document number, package, CNPJ, key and status fields are checked first and
                    // handled by their own helpers. Each appends a parenthesized condition and
                    // skips the metadata lookup below.
                    if (item.FieldName.ToUpper().IsIn("IDE_NNF", "IDE_NCT", "IDE_NMDF", "PACKAGE"))
                    {
                        string docRangeFilter = CreateDocNumberFilterWhere(item.FieldName, item.QueryValue, databaseParameters);
                        query.AppendFormat("({0})", docRangeFilter);
                        p++;
                        continue;
                    }
                    else if (item.FieldName.ToUpper().IsIn("IDE_SERIE", "IDE_NNF"))
                    {
                        // A value that does not parse as an integer binds as 0, because TryParse
                        // leaves the out value at zero on failure.
                        int serieValue;
                        int.TryParse(item.QueryValue, out serieValue);
                        query.Append(item.FieldName + " = " + dbProvider.DBParameterPrefix() + item.FieldName);
                        databaseParameters.Add(dbProvider.CreateParameter(item.FieldName, serieValue, ParameterDirection.Input, DbType.Int32));
                        p++;
                        continue;
                    }
                    else if (item.FieldName.ToUpper().IsIn("STATUSNFE") && item.QueryValue.IsIn("100", "101"))
                    {
                        // Only the literal values "100" and "101" reach this branch, so the
                        // inlined numbers cannot be arbitrary text. 100 matches 100 or 150, and
                        // 101 matches 101 or 151. Other STATUSNFE values fall through to the
                        // generic path below.
                        query.AppendFormat("(STATUSNFE = {0} OR STATUSNFE = {1})", item.QueryValue, (item.QueryValue == "100" ? "150" : "151"));
                        p++;
                        continue;
                    }
                    else if (item.FieldName.ToUpper().IsIn("EMIT_CNPJ", "DEST_CNPJ", "REM_CNPJ", "EXPED_CNPJ", "RECEB_CNPJ", "TOMADOR_CNPJ", "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ"))
                    {
                        string docRangeFilter = CreateCnpjFilterWhere(item.FieldName, item.QueryValue, databaseParameters);
                        query.AppendFormat("({0})", docRangeFilter);
                        p++;
                        continue;
                    }
                    else if (item.FieldName.ToUpper().IsIn("IDE_ID"))
                    {
                        string docRangeFilter = CreateKeyFilterWhere(item.FieldName, item.QueryValue, databaseParameters);
                        query.AppendFormat("({0})", docRangeFilter);
                        p++;
                        continue;
                    }

                    // An empty operator or "==" becomes "=". This writes back into the caller's
                    // QueryItemVO, because items are objects changed in place.
                    if (string.IsNullOrEmpty(item.OperationString) || item.OperationString == "==")
                        item.OperationString = "=";

                    // The field's metadata decides how it is matched and typed. A field name not
                    // found by this lookup leaves coldField null for the lines below.
                    ColdFieldVO coldField = metadata.FindFieldByDatabaseName(item.FieldName);

                    if (coldField.SearchType == FieldSearchType.StartingWith)
                    {
                        // Starting-with search binds the value with a trailing "%", so "ABC"
                        // becomes "ABC%". Contains search wraps it, so "ABC" becomes "%ABC%". Both
                        // change item.QueryValue itself, so building twice from the same list adds
                        // the wildcards again.
                        query.Append(item.FieldName + " LIKE " + dbProvider.DBParameterPrefix() + item.FieldName);
                        item.QueryValue += "%";
                    }
                    else if (coldField.SearchType == FieldSearchType.Contains)
                    {
                        query.Append(item.FieldName + " LIKE " + dbProvider.DBParameterPrefix() + item.FieldName);
                        item.QueryValue = string.Format("%{0}%", item.QueryValue);
                    }
                    else
                        query.Append(item.FieldName + CheckComparisonOperator(item.OperationString) + dbProvider.DBParameterPrefix() + item.FieldName);

                    IDataParameter param = CreateParameterColdFieldBased(coldField, null);

                    // For range-template fields the operator picks the bound. Any operator
                    // containing "<" is the upper end and gets _MAX, and any other operator gets
                    // _MIN. The same suffix goes on the parameter name and on the placeholder in
                    // the SQL so the two stay paired, and both ends of one field can appear in one
                    // query.
                    if (coldField is SearchFieldVO && ((SearchFieldVO)coldField).template is RangeTemplateVO)
                        if (item.OperationString.Contains("<"))
                        {
                            // This condition reduces to: the value has no colon and the field's
                            // database format contains an "h", or the value is exactly ten
                            // characters long. In either case " 23:59:59" is appended so the upper
                            // bound covers the whole final day. A ten-character value with no time
                            // part is one example.
                            if (((item.QueryValue.Contains(':') || coldField.DatabaseFormat.IndexOf("h", StringComparison.InvariantCultureIgnoreCase) > -1) && !(item.QueryValue.Contains(':'))) || item.QueryValue.Length == 10) item.QueryValue = item.QueryValue + " 23:59:59";
                            param.ParameterName += "_MAX";
                            query.Append("_MAX");
                        }
                        else
                        {
                            // For the lower bound, a value with no colon on a format that contains
                            // an "h" is extended with " 00:00:00" so it starts at the beginning of
                            // the day.
                            if (!item.QueryValue.Contains(':') && coldField.DatabaseFormat.IndexOf("h", StringComparison.InvariantCultureIgnoreCase) > -1) item.QueryValue = item.QueryValue + " 00:00:00";
                            param.ParameterName += "_MIN";
                            query.Append("_MIN");
                        }

                    // The value is converted and assigned according to the field metadata and the
                    // item's own DateTime and DbType values, and only then is the parameter added
                    // to the shared collection.
                    SetColdSearchParameterValue(param, item.QueryValue, coldField, item.DateTimeValue, item.DbTypeValue);
                    databaseParameters.Add(param);
                    p++;
                }

                // Multi-page metadata limits results to the first page row of each document. The
                // same condition is added as "DocSequence = 1" when there are no filters.
                if (metadata.AllowMultiplePages)
                    query.Append(" AND DocSequence = 1");

                // The permission filter is placed in front with " AND ", so the result reads
                // "filter AND cond1 AND cond2". Empty text and "*" both mean no restriction and
                // add nothing.
                if (allowableFieldCount > 0)
                    if (filterString != string.Empty && filterString != "*")
                    {
                        if (query.Length > 0)
                        {
                            query.Insert(0, filterString + " AND ");
                        }
                        else
                        {
                            query.Append(filterString);
                        }
                    }
            }
            else
            {
                // With no query items the result is only the page condition and the permission
                // filter, and it can be empty, which callers such as the report query replace with
                // "1 = 1".
                if (metadata.AllowMultiplePages)
                {
                    query.Append("DocSequence = 1");

                    if (allowableFieldCount > 0)
                        if (filterString != string.Empty && filterString != "*")
                        {
                            if (query.Length > 0)
                            {
                                query.Insert(0, filterString + " AND ");
                            }
                            else
                            {
                                query.Append(filterString);
                            }
                        }
                }
                else
                {
                    if (allowableFieldCount > 0)
                        if (filterString != string.Empty && filterString != "*")
                        {
                            if (query.Length > 0)
                            {
                                query.Insert(0, filterString + " AND ");
                            }
                            else
                            {
                                query.Append(filterString);
                            }
                        }
                }
            }

            return query.ToString();
        }

        //Build the nullify filter query
        protected string BuildColdQueryWhereClauseNullify(List<QueryItemVO> queryParameters, DataBaseParameters databaseParameters, string filterString, ColdMetadataVO metadata, short allowableFieldCount)
        {
            // Same joining scheme as the main builder, but only a fixed set of _INUT columns is
            // accepted.
            StringBuilder query = new StringBuilder();

            if (queryParameters.Count > 0)
            {
                int p = 0;
                foreach (QueryItemVO item in queryParameters)
                {
                    if (p > 0)
                        query.Append(" AND ");

                    // A number filter on NNFINI is matched against the stored start and end
                    // numbers by its own helper rather than by a single comparison.
                    if (item.FieldName.ToUpper() == "NNFINI")
                    {
                        string docRangeFilter = CreateDocNumberFilterWhereNullify(item.FieldName, item.QueryValue, databaseParameters);
                        query.AppendFormat("({0})", docRangeFilter);
                        p++;
                        continue;
                    }
                    else if (item.FieldName.ToUpper().IsIn("CNPJ", "CNPJ_STR"))
                    {
                        string docRangeFilter = CreateCnpjFilterWhereNullify(item.FieldName, item.QueryValue, databaseParameters);
                        query.AppendFormat("({0})", docRangeFilter);
                        p++;
                        continue;
                    }

                    if (string.IsNullOrEmpty(item.OperationString) || item.OperationString == "==")
                        item.OperationString = "=";

                    // The condition text is appended before the field name is checked. An unknown
                    // name throws in the switch below, so the returned text never holds it.
                    query.Append(item.FieldName + CheckComparisonOperator(item.OperationString) + dbProvider.DBParameterPrefix() + item.FieldName);

                    IDataParameter param = null;

                    // Each accepted field is given a fixed DbType and a minimal ColdFieldVO with
                    // the matching FieldType, because these columns are not looked up in the
                    // metadata.
                    switch (item.FieldName)
                    {
                        case "CNPJ":
                            param = dbProvider.CreateParameter(item.FieldName, null, ParameterDirection.Input, DbType.String);
                            SetColdSearchParameterValue(param, item.QueryValue, new ColdFieldVO { type = FieldType.STRING }, item.DateTimeValue, item.DbTypeValue);
                            break;
                        case "SERIE":
                        case "NNFINI":
                            param = dbProvider.CreateParameter(item.FieldName, null, ParameterDirection.Input, DbType.Int64);
                            SetColdSearchParameterValue(param, item.QueryValue, new ColdFieldVO { type = FieldType.INTEGER }, item.DateTimeValue, item.DbTypeValue);
                            break;
                        case "DHRECEIVE":
                            param = dbProvider.CreateParameter(item.FieldName, null, ParameterDirection.Input, DbType.DateTime);
                            // As in the main builder, an operator containing "<" makes the upper
                            // bound and any other operator the lower one. A ten-character value
                            // with no colon is widened to end of day or start of day.
                            if (item.OperationString.Contains("<"))
                            {
                                if (!item.QueryValue.Contains(':') && item.QueryValue.Length == 10) item.QueryValue += " 23:59:59";
                                param.ParameterName += "_MAX";
                                query.Append("_MAX");
                            }
                            else
                            {
                                if (!item.QueryValue.Contains(':') && item.QueryValue.Length == 10) item.QueryValue += " 00:00:00";
                                param.ParameterName += "_MIN";
                                query.Append("_MIN");
                            }
                            SetColdSearchParameterValue(param, item.QueryValue, new ColdFieldVO { type = FieldType.DATETIME }, item.DateTimeValue, item.DbTypeValue);
                            break;
                        default:
                            // Any field outside CNPJ, SERIE, NNFINI and DHRECEIVE throws, which
                            // keeps the field name used in the SQL text to this list.
                            throw new ArgumentException("Campo de filtro inválido.", nameof(queryParameters));
                    }
                    databaseParameters.Add(param);
                    p++;
                }

                // The permission filter is prepended with the same rules as in the main builder,
                // so empty text or "*" adds nothing.
                if (allowableFieldCount > 0)
                {
                    if (filterString != string.Empty && filterString != "*")
                    {
                        if (query.Length > 0)
                        {
                            query.Insert(0, filterString + " AND ");
                        }
                        else
                        {
                            query.Append(filterString);
                        }
                    }
                }
            }
            else
            {
                if (allowableFieldCount > 0)
                {
                    if (filterString != string.Empty && filterString != "*")
                    {
                        if (query.Length > 0)
                        {
                            query.Insert(0, filterString + " AND ");
                        }
                        else
                        {
                            query.Append(filterString);
                        }
                    }
                }
            }

            return query.ToString();
        }

        //Check a comparison operator
        private static string CheckComparisonOperator(string operation)
        {
            // Only these seven operators pass, and anything else, including "==" left
            // unnormalized, throws ArgumentException.
            if (!operation.IsIn("=", "<", ">", "<=", ">=", "<>", "!="))
                throw new ArgumentException("Operador de comparação inválido.", nameof(operation));
            return operation;
        }

        //Check a sort expression against the selected columns
        private static string CheckSortExpression(string fieldSort, string selectColumns)
        {
            // Needs exactly two space-separated tokens: a column from the select list, compared
            // without regard to case, and ASC or DESC in any case. "ID DESC" and "dhreceive asc"
            // pass, while "ID" alone or "ID DESC, YEAR" throw.
            string[] parts = fieldSort.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] columns = selectColumns.Split(',').Select(c => c.Trim()).ToArray();
            if (parts.Length != 2 || !columns.Contains(parts[0], StringComparer.OrdinalIgnoreCase) || !parts[1].ToUpper().IsIn("ASC", "DESC"))
                throw new ArgumentException("Campo de ordenação inválido.", nameof(fieldSort));
            return fieldSort;
        }

        //Create docnumber where clause
        private string CreateDocNumberFilterWhere(string fieldName, string docRange, DataBaseParameters parameters)
        {
            string lcPrefix = dbProvider.DBParameterPrefix();
            StringBuilder sqlTemp = new StringBuilder();

            // Each parsed item is either a single Value or a MinValue/MaxValue pair, and the items
            // are joined with OR.
            List<RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(docRange);
            int p = 0;
            foreach (RangeFilterItem item in items)
            {
                if (p > 0)
                    sqlTemp.Append(" OR ");

                // A single value becomes an equality on parameter fieldName_p. Text that does not
                // parse as an integer binds as 0.
                if (item.Value != string.Empty)
                {
                    int itemValue;
                    int.TryParse(item.Value, out itemValue);

                    sqlTemp.Append(fieldName + " = ").Append(lcPrefix + fieldName + "_" + p);
                    parameters.Add(dbProvider.CreateParameter(fieldName + "_" + p, itemValue, ParameterDirection.Input, DbType.Int32));
                }
                else
                {

                    int minValue, maxValue;
                    int.TryParse(item.MinValue, out minValue);
                    int.TryParse(item.MaxValue, out maxValue);

                    // For a range, the index p goes into the parameter names so several ranges in
                    // one filter don't collide. For example, a value 5 as item 0 and a range 10 to
                    // 20 as item 1 give "IDE_NNF = prefix IDE_NNF_0 OR (IDE_NNF >= prefix
                    // IDE_NNF_MIN_1 AND IDE_NNF <= prefix IDE_NNF_MAX_1)".
                    sqlTemp.Append("(" + fieldName + " >= ").Append(lcPrefix + fieldName + "_MIN_" + p);
                    sqlTemp.Append(" AND " + fieldName + " <= ").Append(lcPrefix + fieldName + "_MAX_" + p);
                    sqlTemp.Append(")");

                    parameters.Add(dbProvider.CreateParameter(fieldName + "_MIN_" + p, minValue, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter(fieldName + "_MAX_" + p, maxValue, ParameterDirection.Input, DbType.Int32));

                }

                p++;
            }

            return sqlTemp.ToString();
        }

        //Create nullify docnumber where clause
        private string CreateDocNumberFilterWhereNullify(string fieldName, string docRange, DataBaseParameters parameters)
        {
            string lcPrefix = dbProvider.DBParameterPrefix();
            StringBuilder sqlTemp = new StringBuilder();

            List<RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(docRange);
            int p = 0;
            foreach (RangeFilterItem item in items)
            {
                if (p > 0)
                    sqlTemp.Append(" OR ");

                // Stored rows hold a span from NNFINI to NNFFIN. A single number matches every row
                // whose span contains it, so both parameters get the same value: a search for 7
                // matches a row spanning 5 to 10.
                if (item.Value != string.Empty)
                {
                    int itemValue;
                    int.TryParse(item.Value, out itemValue);

                    sqlTemp.Append(string.Format("(NNFINI <= {0}NNFINI_{1} AND NNFFIN >= {2}NNFFIN_{3})", lcPrefix, p, lcPrefix, p));
                    parameters.Add(dbProvider.CreateParameter(string.Format("NNFINI_{0}", p), itemValue, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter(string.Format("NNFFIN_{0}", p), itemValue, ParameterDirection.Input, DbType.Int32));
                }
                else
                {

                    int minValue, maxValue;
                    int.TryParse(item.MinValue, out minValue);
                    int.TryParse(item.MaxValue, out maxValue);

                    // A range matches rows whose start or end number falls inside it. Min and max
                    // are each bound twice, once for each column, and the names carry the index p.
                    sqlTemp.Append(string.Format("((NNFINI >= {0}INI_MIN_{1} AND NNFINI <= {2}INI_MAX_{3}) OR (NNFFIN >= {4}FIN_MIN_{5} AND NNFFIN <= {6}FIN_MAX_{7}))",
                        lcPrefix, p, lcPrefix, p, lcPrefix, p, lcPrefix, p));

                    parameters.Add(dbProvider.CreateParameter(string.Format("INI_MIN_{0}", p), minValue, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter(string.Format("INI_MAX_{0}", p), maxValue, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter(string.Format("FIN_MIN_{0}", p), minValue, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter(string.Format("FIN_MAX_{0}", p), maxValue, ParameterDirection.Input, DbType.Int32));
                }

                p++;
            }

            return sqlTemp.ToString();
        }

        //Create cnpj where clause
        private string CreateCnpjFilterWhere(string fieldName, string value, DataBaseParameters parameters)
        {
            // monta os campos do filtro com a numeracao para ficar único nas queries
            string lcPrefix = dbProvider.DBParameterPrefix();
            StringBuilder sqlTemp = new StringBuilder();

            // realiza a validação se o números são pertencentes a uma raiz de cnpj ou a um cnpj...
            string whereClauseFilter = "1 = 0";
            // Eight alphanumerics are treated as a CNPJ root and matched by prefix with LIKE.
            // Fourteen are treated as a full CNPJ and matched by equality. Any other length
            // returns a condition that matches no row and adds no parameter.
            if (value.OnlyAlphanumerics().Length == 8) //raiz do cnpj
            {
                whereClauseFilter = fieldName + " LIKE " + dbProvider.DBParameterPrefix() + fieldName;
                // For a root, at most the first ten characters of the raw input are kept,
                // separators included, followed by "%". An input of "12.345.678" has eight
                // alphanumerics and binds "12.345.678%".
                string valueTemp = $"{value.Substring(0, Math.Min(10, value.Length))}%";

                parameters.Add(dbProvider.CreateParameter(fieldName, valueTemp, ParameterDirection.Input, DbType.AnsiString));
            }
            else if (value.OnlyAlphanumerics().Length == 14) //cnpj
            {
                // A full CNPJ is bound as given, with any separators kept.
                whereClauseFilter = fieldName + " = " + dbProvider.DBParameterPrefix() + fieldName;
                parameters.Add(dbProvider.CreateParameter(fieldName, value, ParameterDirection.Input, DbType.AnsiString));
            }

            return whereClauseFilter;
        }

        //Create nullify cnpj where clause
        private string CreateCnpjFilterWhereNullify(string fieldName, string value, JalvaTec.Core.DAL.DataBaseParameters parameters)
        {
            // monta os campos doFiltro com a numeracao para ficar único nas queries
            string lcPrefix = dbProvider.DBParameterPrefix();
            StringBuilder sqlTemp = new StringBuilder();

            // realiza a validação se o números são pertencentes a um cnpj...
            string whereClauseFilter = "1 = 0";
            // Only a full 14-character CNPJ is accepted here, and it is bound with separators
            // removed; any other length matches no row.
            if (value.OnlyAlphanumerics().Length == 14) //cnpj
            {
                whereClauseFilter = fieldName + " = " + dbProvider.DBParameterPrefix() + fieldName;
                parameters.Add(dbProvider.CreateParameter(fieldName, value.OnlyAlphanumerics(), ParameterDirection.Input, DbType.String));
            }

            return whereClauseFilter;
        }

        //Create key where clause
        private string CreateKeyFilterWhere(string fieldName, string value, JalvaTec.Core.DAL.DataBaseParameters parameters)
        {
            //monta os campos do filtro com a numeracao para ficar único nas queries
            string lcPrefix = dbProvider.DBParameterPrefix();
            StringBuilder sqlTemp = new StringBuilder();

            // realiza a validação se o valor é uma chave de acesso
            string whereClauseFilter = string.Empty;

            // Keys may be separated by newlines or semicolons. Each is trimmed and blank entries
            // are dropped, so an empty input gives no keys and the method returns an empty string.
            string[] keyValues = value.Replace('\n', ';').Split(';').Select(k => k.Trim()).Where(k => !string.IsNullOrWhiteSpace(k)).ToArray();
            int count = 0;

            foreach (string keyValue in keyValues)
            {

                if (string.IsNullOrWhiteSpace(keyValue)) continue;

                string _, modelo, serie, numero, _2;
                // HelperXml splits each access key into model, series and number. The model
                // chooses, through GetColumnName, the column that is compared with the number.
                HelperXml.GetDocumentNumberFields(keyValue, out _, out modelo, out serie, out numero, out _2);
                string manifestationDateFieldName = HelperXml.GetColumnName(modelo);
                string idValueNoPrefix = HelperXml.MountDocumentKeyWithPrefix(keyValue);

                if (count > 0)
                    sqlTemp.Append(" OR ");

                // Each key adds one parenthesized group matching series, number column and IDE_ID
                // together. Groups are joined with OR and their parameters carry the running
                // count, so several keys in one filter don't collide.
                sqlTemp.Append("(IDE_SERIE = ").Append(lcPrefix).Append("IDE_SERIE_").Append(count).Append(" AND ");
                sqlTemp.Append(manifestationDateFieldName + " = ").Append(lcPrefix).Append(manifestationDateFieldName + "_").Append(count).Append(" AND ");
                sqlTemp.Append("IDE_ID = ").Append(lcPrefix).Append("IDE_ID_").Append(count).Append(")");
                parameters.Add(dbProvider.CreateParameter("IDE_SERIE_" + count, serie, ParameterDirection.Input, DbType.Int32));
                parameters.Add(dbProvider.CreateParameter(manifestationDateFieldName + "_" + count, numero, ParameterDirection.Input, DbType.Int32));
                // IDE_ID is compared with the value from MountDocumentKeyWithPrefix, not with the
                // raw key text.
                parameters.Add(dbProvider.CreateParameter("IDE_ID_" + count, idValueNoPrefix, ParameterDirection.Input, DbType.AnsiString));

                count += 1;
            }

            whereClauseFilter = sqlTemp.ToString();

            return whereClauseFilter;
        }

        #endregion
    }
}

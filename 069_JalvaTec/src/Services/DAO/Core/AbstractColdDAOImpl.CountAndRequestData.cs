/*
 * Counts and lists document records by building SQL text against a caller-named document table,
 * combining search items, the caller's permission list and metadata rules into one WHERE clause.
 * Most public methods follow the same order: return early when the metadata allows fields but the
 * permission list is empty; create one parameter collection; pass it to the permission-filter
 * builder and then to the WHERE-clause builder; and run the finished text with that collection on
 * the instance's connection and transaction. The export-filter overload of
 * BuildColdQueryWhereClause, defined below, turns typed filter objects into ANDed conditions with
 * numbered parameters. RetrieveAllId calls that overload to collect record ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ExportCold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO
    {
        #region IColdDAO 成员

        /// <summary>
        /// Counts records in documentTableName, optionally limited by their manifestation events. A
        /// null permissionFilter skips permission filtering entirely; an empty one with allowed
        /// fields yields 0 without querying.
        /// </summary>
        public virtual int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, AccessTypeEnum accessType, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            // The count of allowed fields decides whether an empty permission list means "no
            // access at all" and is also handed to the WHERE builder.
            short allowedFields = (short)metadata.GetAllowebleFieldList().Count;
            // Only when permissions are supplied: metadata that allows fields combined with a user
            // holding no permissions short-circuits to 0. If the metadata allows no fields, an
            // empty list still reaches the query.
            if (permissionFilter != null) if (allowedFields > 0 && permissionFilter.Count == 0) return 0;

            // Table name is concatenated into the SQL text, not bound as a parameter, so it must
            // already be a valid identifier.
            StringBuilder sql = new StringBuilder("SELECT COUNT(OID) FROM " + documentTableName);
            DataBaseParameters databaseParameters = new DataBaseParameters(this.dbProvider);
            string userPermissionFilter = string.Empty;

            // The permission filter is built into the same parameter collection the WHERE clause
            // uses, so both sets of placeholders resolve in the single command run below.
            if (permissionFilter != null) userPermissionFilter = this.BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, accessType);

            // Search items on STATUSNFE whose query value is exactly "1" are dropped before the
            // WHERE clause is built; the field-name test is case-insensitive through ToUpper, and
            // every other item passes through unchanged.
            string whereClause = this.BuildColdQueryWhereClause(parameters.Where(x => !(x.FieldName.ToUpper().IsIn(new[] { "STATUSNFE" }) && x.QueryValue == "1")).ToList(), databaseParameters, userPermissionFilter, metadata, allowedFields);

            // For the With filter an INNER JOIN is added before WHERE, as SQL requires. For each
            // OID the subquery keeps the event with the highest EVENTID among event types 2, 3, 4
            // and 5, so only documents having such an event are counted.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With) sql.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");

            // An empty WHERE clause leaves the statement unfiltered apart from any join.
            if (!string.IsNullOrEmpty(whereClause)) sql.Append(" WHERE " + whereClause);

            // The Without filter is appended after the WHERE clause and must open with WHERE or
            // AND depending on whether a clause already exists. It excludes every OID that has any
            // event of types 2 to 5.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without) sql.Append((string.IsNullOrEmpty(whereClause) ? " WHERE " : "  AND ") + " OID NOT IN(SELECT OID FROM  " + documentTableName + "_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ");

            // The scalar COUNT result is converted to int; the parameter collection filled above
            // supplies every placeholder used in the text.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(
                this.dbConnection,
                this.dbTransaction,
                CommandType.Text,
                sql.ToString(),
                databaseParameters));
        }

        /// <summary>
        /// Returns the OIDs of all records matching the export filters, built through the
        /// export-filter overload of BuildColdQueryWhereClause below.
        /// </summary>
        public virtual List<long> RetrieveAllId(List<ExportFilterVO> parameters, string documentTableName)
        {
            DataBaseParameters databaseParameters = new DataBaseParameters(this.dbProvider);
            StringBuilder sql = new StringBuilder("SELECT OID FROM " + documentTableName);
            // This overload takes export filter objects, not search items, and applies no
            // permission rules.
            string whereClause = this.BuildColdQueryWhereClause(parameters, databaseParameters);

            // ORDER BY is appended only together with a WHERE clause; with no filters the query
            // has no ordering and rows come in the database's order.
            if (!string.IsNullOrEmpty(whereClause)) sql.Append(" WHERE ").Append(whereClause).Append(" ORDER BY OID ASC");

            // The first table of the returned DataSet holds the selected OID column.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql.ToString(), databaseParameters, dbProvider);

            List<long> retOids = new List<long>();

            // Each OID is converted to long; an empty table gives an empty list, not null.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows) retOids.Add(Convert.ToInt64(dataRow["OID"]));

            return retOids;
        }

        /// <summary>
        /// Builds one condition per export filter and joins them with AND, adding each bound value
        /// to databaseParameters as it goes. The placeholder text in the SQL carries the provider
        /// prefix, while the parameter names passed to CreateParameter do not.
        /// </summary>
        protected string BuildColdQueryWhereClause(List<ExportFilterVO> queryParameters, DataBaseParameters databaseParameters)
        {
            // The provider supplies the placeholder prefix; with a prefix of @, a column DTX
            // becomes the placeholder @DTX.
            string parameterPrefix = this.dbProvider.DBParameterPrefix();
            var sqlWhere = new List<string>();

            // Filter types are tested in sequence; an object matching none of the five checked
            // types adds no condition and no parameter.
            foreach (ExportFilterVO item in queryParameters)
            {
                if (item is ExportSimpleFilterVO)
                {
                    var innerExportSimpleFilterVO = (ExportSimpleFilterVO)item;

                    // A simple filter is an equality test whose parameter is named after the
                    // column itself.
                    sqlWhere.Add(item.ColumnName + " = " + parameterPrefix + item.ColumnName);

                    // The value is bound with the filter's own DbType as an input parameter.
                    databaseParameters.Add(
                                        dbProvider.CreateParameter(item.ColumnName,
                                                                innerExportSimpleFilterVO.Value,
                                                                ParameterDirection.Input,
                                                                item.DbType));
                }
                else if (item is ExportListFilterVO)
                {
                    var innerExportListFilterVO = (ExportListFilterVO)item;

                    var sqlListParamList = new List<string>();

                    // The counter makes each list value its own parameter, numbered from 1.
                    int i = 1;

                    foreach (string itemParameter in innerExportListFilterVO.Values)
                    {
                        // With column UF and two values, the placeholders are UF1 and UF2 (plus
                        // the prefix), bound to the first and second value.
                        sqlListParamList.Add(string.Format("{0}{1}{2}", parameterPrefix, innerExportListFilterVO.ColumnName, i));

                        databaseParameters.Add(
                                            dbProvider.CreateParameter(
                                                string.Format("{0}{1}", innerExportListFilterVO.ColumnName, i),
                                                itemParameter, ParameterDirection.Input,
                                                innerExportListFilterVO.DbType));

                        i++;
                    }

                    // The numbered placeholders are joined with commas inside IN(...).
                    sqlWhere.Add(innerExportListFilterVO.ColumnName + " IN(" + string.Join(",", sqlListParamList) + ")");
                }
                else if (item is ExportRangeFilterVO)
                {
                    var innerExportRangeFilterVO = (ExportRangeFilterVO)item;

                    // BETWEEN includes both ends. For column VAL the condition is (VAL BETWEEN
                    // <prefix>VAL_MIN AND <prefix>VAL_MAX).
                    sqlWhere.Add("(" + item.ColumnName + " BETWEEN " + parameterPrefix + innerExportRangeFilterVO.ColumnName + "_MIN AND " + parameterPrefix + innerExportRangeFilterVO.ColumnName + "_MAX)");

                    // The _MIN and _MAX suffixes here must match the placeholder text built just
                    // above, or the command will lack a value.
                    databaseParameters.Add(
                                dbProvider.CreateParameter(
                                                        innerExportRangeFilterVO.ColumnName + "_MIN",
                                                        innerExportRangeFilterVO.MinValue,
                                                        ParameterDirection.Input,
                                                        innerExportRangeFilterVO.DbType));

                    databaseParameters.Add(
                                    dbProvider.CreateParameter(
                                                            innerExportRangeFilterVO.ColumnName + "_MAX",
                                                            innerExportRangeFilterVO.MaxValue,
                                                            ParameterDirection.Input,
                                                            innerExportRangeFilterVO.DbType));
                }
                else if (item is ExportCnpjCpfFilterVO)
                {
                    var innerExportCnpjCpfFilterVO = (ExportCnpjCpfFilterVO)item;

                    var listSqlCnpjParamList = new List<string>();
                    var listSqlCnpjRaizParamList = new List<string>();
                    var listSqlCpfParamList = new List<string>();

                    // One counter runs through all three loops, so the full CNPJs, the CPFs and
                    // the CNPJ roots never reuse a number. With two CNPJs, one CPF and one root on
                    // columns CNPJ and CPF, the names are CNPJ1, CNPJ2, CPF3 and CNPJ4.
                    int i = 1;

                    #region Cnpjs

                    // Full CNPJ values are bound as given and later matched with IN.
                    foreach (string itemParameter in innerExportCnpjCpfFilterVO.Cnpjs)
                    {
                        listSqlCnpjParamList.Add(string.Format("{0}{1}{2}", parameterPrefix,
                                                                            innerExportCnpjCpfFilterVO.ColumnName,
                                                                            i));

                        databaseParameters.Add(
                            dbProvider.CreateParameter(string.Format("{0}{1}",
                                                                    innerExportCnpjCpfFilterVO.ColumnName,
                                                                    i),
                                                    itemParameter,
                                                    ParameterDirection.Input,
                                                    innerExportCnpjCpfFilterVO.DbType));

                        i++;
                    }

                    #endregion

                    #region Cpfs

                    // CPFs use CpfColumnName for both the placeholder and the condition, so they
                    // filter a different column from the CNPJ values.
                    foreach (string itemParameter in innerExportCnpjCpfFilterVO.Cpfs)
                    {
                        listSqlCpfParamList.Add(string.Format("{0}{1}{2}", parameterPrefix,
                                                                           innerExportCnpjCpfFilterVO.CpfColumnName,
                                                                           i));

                        databaseParameters.Add(
                            dbProvider.CreateParameter(string.Format("{0}{1}",
                                                                    innerExportCnpjCpfFilterVO.CpfColumnName,
                                                                    i),
                                                    itemParameter,
                                                    ParameterDirection.Input,
                                                    innerExportCnpjCpfFilterVO.DbType));

                        i++;
                    }

                    #endregion

                    #region CnpjsRaiz

                    // Root values share ColumnName with the full CNPJs; the continuing counter
                    // keeps their parameter names distinct from the CNPJ ones.
                    foreach (string itemParameter in innerExportCnpjCpfFilterVO.CnpjsRaiz)
                    {
                        listSqlCnpjRaizParamList.Add(string.Format("{0}{1}{2}", parameterPrefix,
                                                                                innerExportCnpjCpfFilterVO.ColumnName,
                                                                                i));

                        // Each root is wrapped in % on both sides, so the LIKE below matches any
                        // value containing it.
                        databaseParameters.Add(
                            dbProvider.CreateParameter(string.Format("{0}{1}",
                                                                    innerExportCnpjCpfFilterVO.ColumnName,
                                                                    i),
                                                    "%" + itemParameter + "%",
                                                    ParameterDirection.Input,
                                                    innerExportCnpjCpfFilterVO.DbType));

                        i++;
                    }

                    #endregion

                    // The non-empty groups are combined with OR, so a record passes if it matches
                    // any full CNPJ, any root or any CPF.
                    var resultSql = new List<string>();

                    if (listSqlCnpjParamList.Count > 0)
                        resultSql.Add(innerExportCnpjCpfFilterVO.ColumnName + " IN (" + string.Join(",",
                                                                                                  listSqlCnpjParamList) + ")");
                    // Several roots give a chain such as CNPJ LIKE p4 OR CNPJ LIKE p5; the outer
                    // parentheses added below keep this OR chain from mixing with the surrounding
                    // AND.
                    if (listSqlCnpjRaizParamList.Count > 0)
                        resultSql.Add(innerExportCnpjCpfFilterVO.ColumnName + " LIKE " + string.Join(
                            " OR " + innerExportCnpjCpfFilterVO.ColumnName + " LIKE ", listSqlCnpjRaizParamList));
                    if (listSqlCpfParamList.Count > 0)
                        resultSql.Add(innerExportCnpjCpfFilterVO.CpfColumnName + " IN (" + string.Join(",",
                                                                                                  listSqlCpfParamList) + ")");

                    // The whole group is parenthesised before being ANDed with the other filters.
                    sqlWhere.Add("(" + string.Join(" OR ", resultSql) + ")");
                }
                else if (item is ExportCnpjFilterVO)
                {
                    // Same handling as the CNPJ/CPF filter but without a CPF group: full CNPJs by
                    // IN and roots by LIKE on the same column.
                    var innerExportCnpjCpfFilterVO = (ExportCnpjFilterVO)item;

                    var listSqlCnpjParamList = new List<string>();
                    var listSqlCnpjRaizParamList = new List<string>();

                    // The counter is shared by both loops, so root parameters continue numbering
                    // after the full CNPJs.
                    int i = 1;

                    #region Cnpjs
                    foreach (string itemParameter in innerExportCnpjCpfFilterVO.Cnpjs)
                    {
                        listSqlCnpjParamList.Add(string.Format("{0}{1}{2}", parameterPrefix,
                                                                            innerExportCnpjCpfFilterVO.ColumnName,
                                                                            i));

                        databaseParameters.Add(
                            dbProvider.CreateParameter(string.Format("{0}{1}",
                                                                     innerExportCnpjCpfFilterVO.ColumnName,
                                                                     i),
                                                       itemParameter,
                                                       ParameterDirection.Input,
                                                       innerExportCnpjCpfFilterVO.DbType));

                        i++;
                    }
                    #endregion

                    #region CnpjsRaiz

                    // Roots are wrapped in % and matched with LIKE, as in the combined filter
                    // above.
                    foreach (string itemParameter in innerExportCnpjCpfFilterVO.CnpjsRaiz)
                    {
                        listSqlCnpjRaizParamList.Add(string.Format("{0}{1}{2}", parameterPrefix,
                                                                                innerExportCnpjCpfFilterVO.ColumnName,
                                                                                i));

                        databaseParameters.Add(
                            dbProvider.CreateParameter(string.Format("{0}{1}",
                                                                     innerExportCnpjCpfFilterVO.ColumnName,
                                                                     i),
                                                       "%" + itemParameter + "%",
                                                       ParameterDirection.Input,
                                                       innerExportCnpjCpfFilterVO.DbType));

                        i++;
                    }

                    #endregion

                    var resultSql = new List<string>();

                    if (listSqlCnpjParamList.Count > 0)
                        resultSql.Add(innerExportCnpjCpfFilterVO.ColumnName + " IN (" + string.Join(",",
                                                                                                 listSqlCnpjParamList) + ")");
                    // Root conditions are chained with OR on the same column.
                    if (listSqlCnpjRaizParamList.Count > 0)
                        resultSql.Add(innerExportCnpjCpfFilterVO.ColumnName + " LIKE " + string.Join(
                            " OR " + innerExportCnpjCpfFilterVO.ColumnName + " LIKE ", listSqlCnpjRaizParamList));

                    // Full and root matches are ORed together inside one parenthesised condition.
                    sqlWhere.Add("(" + string.Join(" OR ", resultSql) + ")");
                }
            }

            // No filters produce an empty string, which callers treat as "no WHERE clause".
            return string.Join(" AND ", sqlWhere);
        }

        /// <summary>
        /// [API] Obtém a quantidade de registros cold conforme as regras de pesquisa, direitos de ler no ACL e regras do metadata.
        /// </summary>
        /// <param name="parameters">Lista de parâmetros da pesquisa.</param>
        /// <param name="permissionFilter">Lista de ACLs para leitura.</param>
        /// <param name="documentTableName">Tabela de documentos a ser pesquisada.</param>
        /// <param name="metadata">Classe que gera as regras de pesquisa.</param>
        /// <returns>Quantidade de registros que obtiveram retorno.</returns>
        public virtual int RetrieveNullifyCount(List<QueryItemVO> parameters,
                                            List<ColdPermission> permissionFilter,
                                            string documentTableName,
                                            ColdMetadataVO metadata)
        {
            // Same early exit as the other counts: allowed fields with an empty permission list
            // return 0 without a query.
            var allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null)
                if (allowedFields > 0 && permissionFilter.Count == 0) return 0;

            // Counts the ID column of the table formed by appending _INUT to the document table
            // name.
            var sql =
                new StringBuilder("SELECT COUNT(ID) FROM " + documentTableName + "_INUT");
            // Unlike RetrieveCount above, this collection is created without the provider
            // argument.
            var databaseParameters = new DataBaseParameters();
            string userPermissionFilter = string.Empty;

            // Permission and WHERE clauses come from the Nullify builders, which share this
            // parameter collection.
            if (permissionFilter != null)
                userPermissionFilter = BuildUserPermissionFilterNullify(permissionFilter, metadata, databaseParameters);

            // The WHERE builder receives the permission filter text and the allowed-field count.
            string whereClause = BuildColdQueryWhereClauseNullify(parameters, databaseParameters, userPermissionFilter, metadata,
                                                          allowedFields);
            if (!string.IsNullOrEmpty(whereClause))
                sql.Append(" WHERE ").Append(whereClause);

            // The query has no join or event filter; only the WHERE clause limits it.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                sql.ToString(),
                databaseParameters));
        }


        /// <summary>
        /// [API] Obtém a quantidade de registros cold conforme as regras de pesquisa, direitos de ler no ACL e regras do metadata.
        /// </summary>
        /// <param name="parameters">Lista de parâmetros da pesquisa.</param>
        /// <param name="permissionFilter">Lista de ACLs para leitura.</param>
        /// <param name="documentTableName">Tabela de documentos a ser pesquisada.</param>
        /// <param name="metadata">Classe que gera as regras de pesquisa.</param>
        /// <returns>Quantidade de registros que obtiveram retorno.</returns>
        public int RetrieveCount(List<QueryItemVO> parameters,
                                 List<ColdPermission> permissionFilter,
                                 string documentTableName,
                                 ColdMetadataVO metadata,
                                 AccessTypeEnum accessType,
                                 string secondTableFullName)
        {
            // Allowed fields with an empty permission list return 0 before any SQL is built.
            short allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null)
                if (allowedFields > 0 && permissionFilter.Count == 0) return 0;

            // One parameter collection gathers the values for both the permission filter and the
            // WHERE clause.
            var databaseParameters = new DataBaseParameters();
            string userPermissionFilter = string.Empty;

            if (permissionFilter != null)
                userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, accessType);

            // Search items are passed unchanged here; the STATUSNFE exclusion in the first
            // RetrieveCount is not applied.
            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, userPermissionFilter, metadata,
                                                          allowedFields);
            // The template SqlRetrieveCountMultipleTables is filled with {0} the document table,
            // {1} the word WHERE or nothing, {2} the clause and {3} secondTableFullName. Its
            // placeholders must keep this order.
            var sql = string.Format(SqlRetrieveCountMultipleTables, documentTableName, string.IsNullOrEmpty(whereClause) ? string.Empty : "WHERE", whereClause, secondTableFullName);

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                sql,
                databaseParameters));
        }

        /// <summary>
        /// [API] Obtém quais são os documentos que precisam ter os dados do WS consultado novamente.
        /// </summary>
        /// <param name="documentTableName">Tabela de documentos a ser pesquisada.</param>
        /// <returns>Lista de documentos que serão pesquisados novamente.</returns>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters,
                                                              List<ColdPermission> permissionFilter,
                                                              string documentTableName,
                                                              ColdMetadataVO metadata,
                                                              ManifestationDocumentFilter manifestationDocumentFilter)
        {
            // Allowed fields with an empty permission list return null here, not an empty list.
            var allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null)
                if (allowedFields > 0 && permissionFilter.Count == 0) return null;

            string sqlStatusFieldName = string.Empty;

            // The status column depends on the metadata's special kind; the three CTe kinds share
            // STATUS_CTE, and any other kind selects no status column.
            switch (metadata.SpecialKind)
            {
                case SpecialMetadataKind.NFe:
                    sqlStatusFieldName = "STATUSNFE";
                    break;
                case SpecialMetadataKind.MDFe:
                    sqlStatusFieldName = "STATUS_MDFE";
                    break;
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.CTeEntrada:
                case SpecialMetadataKind.CTeOS:
                    sqlStatusFieldName = "STATUS_CTE";
                    break;
            }

            // With a status column the statement reads SELECT OID, STATUS_MDFE FROM T; without one
            // it reads SELECT OID FROM T.
            StringBuilder sql =
                new StringBuilder(string.Format("SELECT OID{0} FROM {1}", string.IsNullOrEmpty(sqlStatusFieldName) ? string.Empty : string.Format(", {0}", sqlStatusFieldName), documentTableName));
            DataBaseParameters databaseParameters = new DataBaseParameters(dbProvider);
            string userPermissionFilter = string.Empty;

            // Permissions are checked with AccessTypeEnum.None in this overload.
            if (permissionFilter != null) userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, AccessTypeEnum.None);

            // The same STATUSNFE "1" exclusion as in RetrieveCount applies before the WHERE clause
            // is built.
            string whereClause = BuildColdQueryWhereClause(parameters.Where(x => !(x.FieldName.ToUpper().IsIn(new[] { "STATUSNFE" }) && x.QueryValue == "1")).ToList(), databaseParameters, userPermissionFilter, metadata, allowedFields);

            // The manifestation join and NOT IN filter repeat the logic of RetrieveCount, so both
            // methods select the same set of records for a given filter.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With) sql.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");

            if (!string.IsNullOrEmpty(whereClause)) sql.Append(" WHERE ").Append(whereClause);

            // AND or WHERE is chosen by whether a clause was appended just above.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without) sql.Append((string.IsNullOrEmpty(whereClause) ? " WHERE " : "  AND ") + " OID NOT IN(SELECT OID FROM  " + documentTableName + "_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ");

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                sql.ToString(),
                databaseParameters, dbProvider);

            // An empty result returns null; callers must check for null rather than for an empty
            // list.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                var listOfColdRequestDocumentVO = new List<ColdRequestDocumentVO>();

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    var coldRequestDocumentVO = new ColdRequestDocumentVO();

                    // Columns are read by name here, unlike the positional reads in the other
                    // overloads.
                    coldRequestDocumentVO.OID = Convert.ToInt64(dr["OID"]);

                    // Status is set only when a status column was selected; otherwise it keeps its
                    // default value. A database NULL in that column makes Convert.ToInt32 throw.
                    if (!string.IsNullOrEmpty(sqlStatusFieldName))
                    {
                        coldRequestDocumentVO.Status =
                            Convert.ToInt32(dr[sqlStatusFieldName]);
                    }

                    listOfColdRequestDocumentVO.Add(coldRequestDocumentVO);
                }

                return listOfColdRequestDocumentVO;
            }
        }

        /// <summary>
        /// [API] Obtém quais são os documentos que precisam ter os dados do WS consultado novamente.
        /// </summary>
        /// <param name="documentTableName">Tabela de documentos a ser pesquisada.</param>
        /// <returns>Lista de documentos que serão pesquisados novamente.</returns>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters,
                                                              List<ColdPermission> permissionFilter,
                                                              string documentTableName,
                                                              ColdMetadataVO metadata,
                                                              AccessTypeEnum type)
        {
            var allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null)
                if (allowedFields > 0 && permissionFilter.Count == 0) return null;

            // The status column is found by probing the metadata: STATUSNFE if that field exists,
            // else STATUS_CTE, else STATUS_MDFE, which is chosen even when the metadata lacks it.
            string sqlStatusFieldName = metadata.FindFieldByDatabaseName("STATUSNFE") != null
                                            ? "STATUSNFE"
                                            : metadata.FindFieldByDatabaseName("STATUS_CTE") != null
                                                  ? "STATUS_CTE"
                                                  : "STATUS_MDFE";
            // OID must stay the first selected column and the status the second, because rows are
            // read by position below.
            var sql =
                new StringBuilder(string.Format("SELECT OID, {0} FROM {1}",
                                                 sqlStatusFieldName,
                                                 documentTableName));
            var databaseParameters = new DataBaseParameters();
            string userPermissionFilter = string.Empty;

            if (permissionFilter != null)
                userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, type);

            // Search items go to the builder unfiltered; this overload has no STATUSNFE exclusion
            // and no manifestation filter.
            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, userPermissionFilter, metadata,
                                                          allowedFields);
            if (!string.IsNullOrEmpty(whereClause))
                sql.Append(" WHERE ").Append(whereClause);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                sql.ToString(),
                databaseParameters, dbProvider);

            // No rows gives null rather than an empty list.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                var listOfColdRequestDocumentVO = new List<ColdRequestDocumentVO>();

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    var coldRequestDocumentVO = new ColdRequestDocumentVO();

                    // Index 0 is OID and index 1 is the status column, matching the select order
                    // above.
                    coldRequestDocumentVO.OID = Convert.ToInt64(dr[0]);
                    coldRequestDocumentVO.Status =
                        Convert.ToInt32(dr[1]);

                    listOfColdRequestDocumentVO.Add(coldRequestDocumentVO);
                }

                return listOfColdRequestDocumentVO;
            }
        }

        /// <summary>
        /// [API] Obtém quais são os documentos que precisam ter os dados do WS consultado novamente.
        /// </summary>
        /// <param name="documentTableName">Tabela de documentos a ser pesquisada.</param>
        /// <returns>Lista de documentos que serão pesquisados novamente.</returns>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters,
                                                              List<ColdPermission> permissionFilter,
                                                              string documentTableName,
                                                              ColdMetadataVO metadata,
                                                              bool isFromLinkedServer)
        {
            var allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null)
                if (allowedFields > 0 && permissionFilter.Count == 0) return null;

            string sqlStatusFieldName = metadata.FindFieldByDatabaseName("STATUSNFE") != null
                                            ? "STATUSNFE"
                                            : metadata.FindFieldByDatabaseName("STATUS_CTE") != null
                                                  ? "STATUS_CTE"
                                                  : "STATUS_MDFE";

            // The flag becomes a string literal column, "true" or empty, so every returned row
            // carries the same marker.
            string fromLinkedServerValue = isFromLinkedServer ? "true" : string.Empty;

            // The marker is written into the SQL text inside quotes; only the two fixed values
            // produced above are ever placed there.
            var sql =
                new StringBuilder(string.Format("SELECT OID, {0}, '{1}' AS FROMLINKEDSERVER FROM {2}", sqlStatusFieldName, fromLinkedServerValue, documentTableName));

            var databaseParameters = new DataBaseParameters();
            string userPermissionFilter = string.Empty;

            // This overload filters permissions with AccessTypeEnum.None; the overload below takes
            // the access type from the caller.
            if (permissionFilter != null) userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, AccessTypeEnum.None);

            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, userPermissionFilter, metadata,
                                                          allowedFields);
            if (!string.IsNullOrEmpty(whereClause))
                sql.Append(" WHERE ").Append(whereClause);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                sql.ToString(),
                databaseParameters, dbProvider);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                var listOfColdRequestDocumentVO = new List<ColdRequestDocumentVO>();

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    var coldRequestDocumentVO = new ColdRequestDocumentVO();

                    coldRequestDocumentVO.OID = Convert.ToInt64(dr[0]);
                    // Status is read positionally; a database NULL at index 1 makes
                    // Convert.ToInt32 throw.
                    coldRequestDocumentVO.Status = Convert.ToInt32(dr[1]);

                    // Index 2 is the literal FROMLINKEDSERVER column, so the value is "true" or an
                    // empty string.
                    coldRequestDocumentVO.FromLinkedServer =
                        Convert.ToString(dr[2]);

                    listOfColdRequestDocumentVO.Add(coldRequestDocumentVO);
                }

                return listOfColdRequestDocumentVO;
            }
        }

        /// <summary>
        /// [API] Obtém quais são os documentos que precisam ter os dados do WS consultado novamente.
        /// </summary>
        /// <param name="documentTableName">Tabela de documentos a ser pesquisada.</param>
        /// <returns>Lista de documentos que serão pesquisados novamente.</returns>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters,
                                                           List<ColdPermission> permissionFilter,
                                                           string documentTableName,
                                                           ColdMetadataVO metadata,
                                                           bool isFromLinkedServer,
                                                            AccessTypeEnum type)
        {
            var allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null)
                if (allowedFields > 0 && permissionFilter.Count == 0) return null;

            // The same metadata probe as above chooses the status column, with STATUS_MDFE as the
            // fallback.
            string sqlStatusFieldName = metadata.FindFieldByDatabaseName("STATUSNFE") != null
                                           ? "STATUSNFE"
                                           : metadata.FindFieldByDatabaseName("STATUS_CTE") != null
                                                 ? "STATUS_CTE"
                                                 : "STATUS_MDFE";

            // The caller's access type, not None, is used for the permission filter below.
            string fromLinkedServerValue = isFromLinkedServer ? "true" : string.Empty;

            var sql =
                new StringBuilder(string.Format("SELECT OID, {0}, '{1}' AS FROMLINKEDSERVER FROM {2}",
                                                 sqlStatusFieldName, fromLinkedServerValue,  documentTableName));
            var databaseParameters = new DataBaseParameters();
            string userPermissionFilter = string.Empty;

            // The permission text is built before the WHERE clause, whose builder receives it.
            if (permissionFilter != null)
                userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, type);

            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, userPermissionFilter, metadata,
                                                          allowedFields);
            if (!string.IsNullOrEmpty(whereClause))
                sql.Append(" WHERE ").Append(whereClause);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                sql.ToString(),
                databaseParameters, dbProvider);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                var listOfColdRequestDocumentVO = new List<ColdRequestDocumentVO>();

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    var coldRequestDocumentVO = new ColdRequestDocumentVO();

                    coldRequestDocumentVO.OID = Convert.ToInt64(dr[0]);
                    coldRequestDocumentVO.Status = Convert.ToInt32(dr[1]);

                    coldRequestDocumentVO.FromLinkedServer =
                        Convert.ToString(dr[2]);

                    listOfColdRequestDocumentVO.Add(coldRequestDocumentVO);
                }

                return listOfColdRequestDocumentVO;
            }
        }

        /// <summary>
        /// Lists document OIDs, statuses and a third value through the
        /// SqlRetrieveDataToRequestMultipleDatabase template, which also takes a second table name.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string secondTableFullName)
        {
            var allowedFields = (short)metadata.GetAllowebleFieldList().Count;

            if (permissionFilter != null) 
                if (allowedFields > 0 && permissionFilter.Count == 0) return null;

            // The status column is chosen by the same STATUSNFE, STATUS_CTE, STATUS_MDFE probe as
            // the overloads above.
            string sqlStatusFieldName = metadata.FindFieldByDatabaseName("STATUSNFE") != null ? "STATUSNFE" : metadata.FindFieldByDatabaseName("STATUS_CTE") != null ? "STATUS_CTE" : "STATUS_MDFE";

            DataBaseParameters databaseParameters = new DataBaseParameters();
            string userPermissionFilter = string.Empty;

            // Permissions are checked with AccessTypeEnum.None.
            if (permissionFilter != null) userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, AccessTypeEnum.None);

            string whereClause = BuildColdQueryWhereClause(parameters, databaseParameters, userPermissionFilter, metadata, allowedFields);

            // Template slots: {0} status column, {1} document table, {2} WHERE or nothing, {3}
            // clause, {4} secondTableFullName. The template must select three columns in the order
            // read below.
            var sql = string.Format(SqlRetrieveDataToRequestMultipleDatabase, sqlStatusFieldName, documentTableName, string.IsNullOrEmpty(whereClause) ? string.Empty : "WHERE", whereClause, secondTableFullName);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, databaseParameters, dbProvider);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                var listOfColdRequestDocumentVO = new List<ColdRequestDocumentVO>();

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    var coldRequestDocumentVO = new ColdRequestDocumentVO();

                    // Columns are read by position: OID, status, then the third column stored as
                    // FromLinkedServer.
                    coldRequestDocumentVO.OID = Convert.ToInt64(dr[0]);
                    coldRequestDocumentVO.Status = Convert.ToInt32(dr[1]);
                    coldRequestDocumentVO.FromLinkedServer = Convert.ToString(dr[2]);

                    listOfColdRequestDocumentVO.Add(coldRequestDocumentVO);
                }

                return listOfColdRequestDocumentVO;
            }
        }

        #endregion
    }
}

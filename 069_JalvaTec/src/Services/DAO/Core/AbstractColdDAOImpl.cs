/*
 * Builds and runs parameterized SQL against document tables and their "_INUT" and "_EVT" companion
 * tables, using the connection, transaction and provider held in inherited fields. The
 * key-checking methods turn a list of document keys into OR-joined groups that match series,
 * number column and IDE_ID, restricted to DOCSEQUENCE=1 rows, and read back keys or status codes.
 * The Retrieve overloads combine permission and query filters into a where clause and pass it,
 * with the same parameter collection, to the abstract search methods that subclasses implement, so
 * placeholder text and parameters must be built together. The CSV method does not execute its SQL;
 * it returns the text and the serialized parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Provider;
using JalvaTec.Util;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO, IDatabaseDAO
    {
        protected IProvider _defaultProvider;

        public IProvider DefaultProvider
        {
            get { return _defaultProvider; }
            set { _defaultProvider = value; }
        }

        /// <summary>
        /// Implemented by concrete subclasses. Callers below pass a where clause whose placeholders
        /// were created in the same DataBaseParameters collection they pass along, so the clause
        /// text and the collection must stay in step.
        /// </summary>
        protected abstract DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort);
        protected abstract DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, JalvaTec.Services.Business.Cold.ManifestationDocumentFilter manifestationDocumentFilter);
        protected abstract DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, List<long> idsToExport);

        public virtual long GetJustInsertedEventId(string tableName, long oid)
        {
            // @@identity yields the last identity value produced in the current session, repeated
            // once for each row of tableName; ExecuteScalar keeps the first column of the first
            // row, and that value is parsed as a long.
            string strSql = "select @@identity from " + tableName;

            return long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql).ToString());
        }
        
        public virtual string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata) {
            throw new Exception("The method or operation is not implemented.");
        }

        public abstract IDataParameter CreateInsertLogTextParameter(string fieldName);

        public DataTable VerifyStatusDocument(List<EntryItemVO> parameters, string documentTableName)
        {
            string paramPrefix = this.dbProvider.DBParameterPrefix();
            StringBuilder sqlStr = new StringBuilder();

            // The first entry's FieldName alone picks the status column, so parameters must be
            // non-empty and all entries are expected to be the same document type. "CTe" is tested
            // before "NFe", and any other name falls back to the MDFe column. Each branch aliases
            // its column as STATUSNFE so callers read one column name.
            if (parameters[0].FieldName.IndexOf("CTe") > -1)
                sqlStr.Append("Select IDE_ID, STATUS_CTE AS STATUSNFE FROM " + documentTableName);
            else if (parameters[0].FieldName.IndexOf("NFe") > -1)
                sqlStr.Append("Select IDE_ID, STATUSNFE FROM " + documentTableName);
            else
                sqlStr.Append("Select IDE_ID, STATUS_MDFE AS STATUSNFE FROM " + documentTableName);


            sqlStr.Append(" Where ( ");

            DataBaseParameters dbParameters = new DataBaseParameters();
            int i = 0;

            // Each entry adds one parenthesised group, and the loop index suffixes every
            // placeholder name so the groups stay distinct. With two entries the text reads
            // "(IDE_SERIE = {prefix}IDE_SERIE_0 AND col = {prefix}col_0 AND IDE_ID =
            // {prefix}IDE_ID_0) OR (... _1 ...)".
            foreach (EntryItemVO documentIndentify in parameters)
            {
                string fieldName = documentIndentify.FieldName;

                string fieldNameSerie;
                string fieldNameNumber;
                string serieValue;
                string numberValue;
                string key;

                // The identifier yields the series value, the number value and the number field
                // name; GetColumnName maps that field name to the column that the group compares.
                HelperXml.GetDocumentNumberFields(fieldName, out fieldNameSerie, out fieldNameNumber, out serieValue, out numberValue, out key);
                string columnName = HelperXml.GetColumnName(fieldNameNumber);

                if (i > 0)
                    sqlStr.Append(" OR ");

                sqlStr.Append("(IDE_SERIE = ").Append(paramPrefix).Append("IDE_SERIE_").Append(i).Append(" AND ");
                sqlStr.Append(columnName + " = ").Append(paramPrefix).Append(columnName + "_").Append(i).Append(" AND ");
                sqlStr.Append("IDE_ID = ").Append(paramPrefix).Append("IDE_ID_").Append(i).Append(")");


                dbParameters.Add(this.dbProvider.CreateParameter("IDE_SERIE_" + i.ToString(), serieValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter(columnName + "_" + i.ToString(), numberValue, ParameterDirection.Input, DbType.Int32));
                // Here IDE_ID is bound to the raw FieldName as DbType.String. The other key
                // methods bind the prefixed key from MountDocumentKeyWithPrefix as AnsiString.
                dbParameters.Add(this.dbProvider.CreateParameter("IDE_ID_" + i.ToString(), fieldName, ParameterDirection.Input, DbType.String));

                i++;
            }

            //Documentos que entraram como sequence=1(não cancelados)
            sqlStr.Append(" ) AND DOCSEQUENCE=1");

            // The OR chain was closed in parentheses before DOCSEQUENCE=1 so that condition
            // applies to every group. Only the first result table is returned.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr.ToString(), dbParameters, this.dbProvider).Tables[0];
        }

        /// <summary>
        /// Writes a status into documentsInCold for each key found, overwriting any existing entry
        /// for that key; keys with no matching row are left as they were. docKeys must be non-empty
        /// because docKeys[0] is read.
        /// </summary>
        public void VerifyStatusDocument(List<string> docKeys, string documentTableName, IDictionary<string, int> documentsInCold, DateTime startEmissionDate, DateTime endEmissionDate)
        {
            string paramPrefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            StringBuilder sqlStr = new StringBuilder();

            // The first key picks both the column and its alias, and the alias differs by type.
            // The read loop below picks the alias from each row's IDE_ID, so a single-type batch
            // keeps the column it reads present in the result.
            if (docKeys[0].Contains("CTe"))
            {
                sqlStr.Append("Select IDE_ID, STATUS_CTE AS STATUSCTE FROM " + documentTableName);
            }
            else if (docKeys[0].Contains("MDFe"))
            {
                sqlStr.Append("Select IDE_ID, STATUS_MDFE AS STATUSMDFE FROM " + documentTableName);
            }
            else
            {
                sqlStr.Append("Select IDE_ID, STATUSNFE FROM " + documentTableName);
            }

            sqlStr.Append(" Where ( ");

            int i = 0;

            foreach (string key in docKeys)
            {
                string fieldNameSerie;
                string fieldNameNumber;
                string serieValue;
                string numberValue;
                string documentKey;

                HelperXml.GetDocumentNumberFields(key, out fieldNameSerie, out fieldNameNumber, out serieValue, out numberValue, out documentKey);
                string columnName = HelperXml.GetColumnName(fieldNameNumber);

                if (i > 0)
                    sqlStr.Append(" OR ");

                sqlStr.Append("(IDE_SERIE = ").Append(paramPrefix).Append("IDE_SERIE_").Append(i).Append(" AND ");
                sqlStr.Append(columnName + " = ").Append(paramPrefix).Append(columnName + "_").Append(i).Append(" AND ");
                sqlStr.Append("IDE_ID = ").Append(paramPrefix).Append("IDE_ID_").Append(i.ToString() + ")");

                // IDE_ID is matched against the key with the prefix added by
                // MountDocumentKeyWithPrefix, while the series and number values come from the
                // unprefixed key.
                string keyWithPrefix = HelperXml.MountDocumentKeyWithPrefix(key);

                dbParameters.Add(this.dbProvider.CreateParameter("IDE_SERIE_" + i.ToString(), serieValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter(columnName + "_" + i.ToString(), numberValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter("IDE_ID_" + i.ToString(), keyWithPrefix, ParameterDirection.Input, DbType.AnsiString));


                i++;
            }

            //Documentos que entraram como sequence=1(não cancelados)
            sqlStr.Append(" ) AND DOCSEQUENCE=1");

            // The date range applies only when both bounds are set; DateTime.MinValue in either
            // one skips it. CTe and MDFe keys filter on IDE_DHEMI, others on IDE_DEMI, and BETWEEN
            // includes both ends.
            if ((startEmissionDate != DateTime.MinValue) && (endEmissionDate != DateTime.MinValue))
            {
                if (docKeys[0].Contains("CTe") || docKeys[0].Contains("MDFe"))
                    sqlStr.Append(" AND IDE_DHEMI BETWEEN " + paramPrefix + "MINDATE AND " + paramPrefix + "MAXDATE");
                else
                    sqlStr.Append(" AND IDE_DEMI BETWEEN " + paramPrefix + "MINDATE AND " + paramPrefix + "MAXDATE");

                dbParameters.Add("MINDATE", startEmissionDate);
                dbParameters.Add("MAXDATE", endEmissionDate);
            }

            DataSet documentsStatus = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr.ToString(), dbParameters, this.dbProvider);

            // For each returned row, the IDE_ID text chooses which alias to read. A row whose key
            // contains none of "MDFe", "NFe" or "CTe" is skipped.
            foreach (DataRow documentStatus in documentsStatus.Tables[0].Rows)
            {
                var documentKey = Convert.ToString(documentStatus["IDE_ID"]);

                if (documentKey.Contains("MDFe"))
                    documentsInCold[documentKey] = Convert.ToInt32(documentStatus["STATUSMDFE"]);
                else if (documentKey.Contains("NFe"))
                    documentsInCold[documentKey] = Convert.ToInt32(documentStatus["STATUSNFE"]);
                else if (documentKey.Contains("CTe"))
                    documentsInCold[documentKey] = Convert.ToInt32(documentStatus["STATUSCTE"]);
            }
        }

        /// <summary>
        /// Returns the IDE_ID of each DOCSEQUENCE=1 document among docKeys whose IDE_ID_RELATED is
        /// not null. An empty list means none matched.
        /// </summary>
        public List<string> VerifyDocumentsWithRelatedDocument(List<string> docKeys, string documentTableName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            StringBuilder sqlStr = new StringBuilder();

            sqlStr.Append("Select IDE_ID FROM " + documentTableName);

            sqlStr.Append(" Where ( ");

            int i = 0;

            foreach (string key in docKeys)
            {
                string fieldNameSerie;
                string fieldNameNumber;
                string serieValue;
                string numberValue;
                string documentKey;
                
                HelperXml.GetDocumentNumberFields(key, out fieldNameSerie, out fieldNameNumber, out serieValue, out numberValue, out documentKey);
                string columnName = HelperXml.GetColumnName(fieldNameNumber);
                
                string keyWithPrefix = HelperXml.MountDocumentKeyWithPrefix(key);

                if (i > 0)
                    sqlStr.Append(" OR ");

                // The parameter prefix is written as the {0} placeholder and filled by
                // string.Format after the loop. The result is the same text that the other methods
                // build with paramPrefix directly.
                sqlStr.Append("(IDE_SERIE = {0}IDE_SERIE_").Append(i).Append(" AND ");
                sqlStr.Append(columnName + " = {0}" + columnName + "_").Append(i).Append(" AND ");
                sqlStr.Append("IDE_ID = {0}IDE_ID_").Append(i).Append(")");


                dbParameters.Add(this.dbProvider.CreateParameter("IDE_SERIE_" + i.ToString(), serieValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter(columnName + "_" + i.ToString(), numberValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter("IDE_ID_" + i.ToString(), keyWithPrefix, ParameterDirection.Input, DbType.AnsiString));

                i++;
            }

            //Documentos que entraram como sequence=1(não cancelados)
            sqlStr.Append(" ) AND DOCSEQUENCE=1 AND IDE_ID_RELATED IS NOT NULL");

            string sqlString = string.Format(sqlStr.ToString(), this.dbProvider.DBParameterPrefix());

            DataSet documents = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, dbParameters, this.dbProvider);

            List<string> index = new List<string>();

            foreach (DataRow documentKey in documents.Tables[0].Rows)
                index.Add(Convert.ToString(documentKey["IDE_ID"]));

            return index;
        }

        /// <summary>
        /// Returns the IDE_ID of every key that exists as a DOCSEQUENCE=1 row. Keys absent from the
        /// table are simply missing from the list, so callers can compare it with docKeys.
        /// </summary>
        public List<string> VerifyColdDocuments(List<string> docKeys, string documentTableName)
        {
            List<string> index = new List<string>();
            string paramPrefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();

            StringBuilder sqlStr = new StringBuilder();

            sqlStr.Append("Select IDE_ID FROM " + documentTableName);

            sqlStr.Append(" Where ( ");

            int i = 0;

            foreach (string key in docKeys)
            {
                string fieldNameSerie;
                string fieldNameNumber;
                string serieValue;
                string numberValue;
                string documentKey;

                HelperXml.GetDocumentNumberFields(key, out fieldNameSerie, out fieldNameNumber, out serieValue, out numberValue, out documentKey);
                string columnName = HelperXml.GetColumnName(fieldNameNumber);

                string keyWithPrefix = HelperXml.MountDocumentKeyWithPrefix(key);

                if (i > 0)
                    sqlStr.Append(" OR ");

                sqlStr.Append("(IDE_SERIE = ").Append(paramPrefix).Append("IDE_SERIE_").Append(i).Append(" AND ");
                sqlStr.Append(columnName + " = ").Append(paramPrefix).Append(columnName + "_").Append(i).Append(" AND ");
                sqlStr.Append("IDE_ID = ").Append(paramPrefix).Append("IDE_ID_").Append(i).Append(")");


                dbParameters.Add(this.dbProvider.CreateParameter("IDE_SERIE_" + i.ToString(), serieValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter(columnName + "_" + i.ToString(), numberValue, ParameterDirection.Input, DbType.Int32));
                dbParameters.Add(this.dbProvider.CreateParameter("IDE_ID_" + i.ToString(), keyWithPrefix, ParameterDirection.Input, DbType.AnsiString));

                i++;
            }

            //Documentos que entraram como sequence=1(não cancelados)
            sqlStr.Append(" ) AND DOCSEQUENCE=1");

            DataSet documents = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr.ToString(), dbParameters, this.dbProvider);

            foreach (DataRow documentKey in documents.Tables[0].Rows)
                index.Add(Convert.ToString(documentKey["IDE_ID"]));

            return index;
        }




        public virtual  bool ValidateDocumentHashCode(int hashCode, List<ColdFieldVO> identifierFields, IDictionary<string, object> identifierValues, string tableName)
        {            
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        
        /// <summary>
        /// "1 = 2" is never true, so the search returns no rows. The call only runs a statement
        /// against documentTableName, so a connection or table error surfaces as an exception. It
        /// uses page 0, page size 1 and sorts by "OID".
        /// </summary>
        public void CheckDatabaseConnection(string documentTableName, string fieldPrimaryKey)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            ExecuteColdSearchQuery(documentTableName, "1 = 2", string.Empty, dbParameters, "", "OID", 0, 1, ManifestationDocumentFilter.None);
        }

        /// <summary>
        /// OIDs must hold at least one id because the trailing " OR " is always cut. For ids [10,
        /// 11] the filter becomes "OID = {prefix}PARAM_0 OR OID = {prefix}PARAM_1", with each id
        /// bound as Int64.
        /// </summary>
        public DataSet Retrieve(string documentTableName, string fieldPrimaryKey, List<long> OIDs, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            string paramPrefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            StringBuilder filter = new StringBuilder();

            for (int i = 0; i < OIDs.Count; i++)
            {
                filter.AppendFormat("OID = {0}PARAM_{1} OR ", paramPrefix, i);
                dbParameters.Add(this.dbProvider.CreateParameter(string.Format("PARAM_{0}", i), OIDs[i], ParameterDirection.Input, DbType.Int64));                        
            }

            // Drops the four characters of the final " OR ".
            filter.Remove(filter.Length - 4, 4);

            return ExecuteColdSearchQuery(documentTableName, filter.ToString(), string.Empty, dbParameters, fieldPrimaryKey, fieldSort, actualPag, sizePag, manifestationDocumentFilter);
        }
        
        /// <summary>
        /// Uses the same id filter as Retrieve, but on the ID column of the table named
        /// documentTableName plus "_INUT", with no manifestation filter.
        /// </summary>
        public DataSet RetrieveNullify(string documentTableName, string fieldPrimaryKey, List<long> OIDs, string fieldSort, int actualPag, int sizePag)
        {
            string paramPrefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            StringBuilder filter = new StringBuilder();

            for (int i = 0; i < OIDs.Count; i++)
            {
                filter.AppendFormat("ID = {0}PARAM_{1} OR ", paramPrefix, i);
                dbParameters.Add(this.dbProvider.CreateParameter(string.Format("PARAM_{0}", i), OIDs[i], ParameterDirection.Input, DbType.Int64));
            }

            filter.Remove(filter.Length - 4, 4);

            return ExecuteColdSearchQuery(documentTableName + "_INUT", filter.ToString(), string.Empty, dbParameters, fieldPrimaryKey, fieldSort, actualPag, sizePag, ManifestationDocumentFilter.None);
        }

        public DataSet Retrieve(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters,
                                List<ColdPermission> permissionFilter,
                                string documentTableName,
                                ColdMetadataVO metadata,
                                string fieldPrimaryKey,
                                string fieldSort,
                                int actualPag,
                                int sizePag,
                                AccessTypeEnum accessType, 
                                ManifestationDocumentFilter manifestationDocumentFilter)
        {
            // A non-empty allowed-field list with no permissions returns null instead of a
            // DataSet, so callers must check for null. The count is cast to short and also passed
            // to the where-clause builder.
            short fieldListCount = (short)metadata.GetAllowebleFieldList().Count;
            if ((fieldListCount > 0) && (permissionFilter.Count == 0))
                return null;

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            string userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, dbParameters, accessType);

            // Query items whose upper-cased field name IsIn "STATUSNFE" and whose QueryValue is
            // "1" are dropped before the where clause is built. A STATUSNFE item with any other
            // value is kept.
            string whereClause = BuildColdQueryWhereClause(parameters.Where(x => !x.FieldName.ToUpper().IsIn("STATUSNFE") || x.QueryValue != "1").ToList(), dbParameters, userPermissionFilter, metadata, fieldListCount);

            return ExecuteColdSearchQuery(documentTableName, whereClause, metadata.GetVisibleFields(manifestationDocumentFilter), dbParameters, fieldPrimaryKey, fieldSort, actualPag, sizePag, manifestationDocumentFilter);
        }

        public DataSet RetrieveNullify(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag)
        {
            short fieldListCount = (short)metadata.GetAllowebleFieldList().Count;
            if ((fieldListCount > 0) && (permissionFilter.Count == 0))
                return null;

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            string userPermissionFilter = BuildUserPermissionFilterNullify(permissionFilter, metadata, dbParameters);

            string whereClause = BuildColdQueryWhereClauseNullify(parameters, dbParameters, userPermissionFilter, metadata, fieldListCount);

            // A fixed column list is used for the nullification table in place of the metadata's
            // visible fields.
            var fieldsToShow = "ID, CUF, YEAR, CNPJ_STR, MODEL, SERIE, NNFINI, NNFFIN, XJUST, DHRECEIVE, NPROT, XML_INUT";

            return ExecuteColdSearchQuery(documentTableName + "_INUT", whereClause, fieldsToShow, dbParameters, fieldPrimaryKey, fieldSort, actualPag, sizePag, ManifestationDocumentFilter.None);
        }

        /// <summary>
        /// Unlike RetrieveNullify, this runs SELECT * on the "_INUT" table directly, without
        /// paging. WHERE is added only when the builders produced a clause.
        /// </summary>
        public DataSet RetrieveAllNullify(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata)
        {
            short fieldListCount = (short)metadata.GetAllowebleFieldList().Count;
            if ((fieldListCount > 0) && (permissionFilter.Count == 0))
                return null;

            StringBuilder sqlStr = new StringBuilder("SELECT * FROM " + documentTableName + "_INUT");

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            string userPermissionFilter = BuildUserPermissionFilterNullify(permissionFilter, metadata, dbParameters);

            string whereClause = BuildColdQueryWhereClauseNullify(parameters, dbParameters, userPermissionFilter, metadata, fieldListCount);

            if (!string.IsNullOrEmpty(whereClause))
                sqlStr.Append(" WHERE ").Append(whereClause);

            DataSet documentsInColdDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr.ToString(), dbParameters, this.dbProvider);

            return documentsInColdDataSet;
        }        

        /// <summary>
        /// Builds two filters for the query template. The first uses the caller's access type, and
        /// its parameters are bound to the command. The second is rebuilt with Conventional access
        /// and is paired with secondTableFullName.
        /// </summary>
        public DataSet Retrieve(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, AccessTypeEnum accessType, string secondTableFullName)
        {
            short fieldListCount = (short)metadata.GetAllowebleFieldList().Count;
            if ((fieldListCount > 0) && (permissionFilter.Count == 0))
                return null;

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            string userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, dbParameters, accessType);

            string whereClause = BuildColdQueryWhereClause(parameters, dbParameters, userPermissionFilter, metadata, fieldListCount);

            // The second permission filter and where clause write their parameters into fresh
            // collections that are not sent. Only dbParameters reaches the command.
            userPermissionFilter = BuildUserPermissionFilter(permissionFilter, metadata, new JalvaTec.Core.DAL.DataBaseParameters(this.dbProvider), AccessTypeEnum.Conventional);

            string whereClauseSecond = BuildColdQueryWhereClause(parameters, new DataBaseParameters(dbProvider), userPermissionFilter, metadata, fieldListCount);

            // A sort without ASC or DESC gets one: the primary key sorts descending and any other
            // field ascending. For example, "OID" with key "OID" becomes "OID DESC", and
            // "IDE_DEMI" becomes "IDE_DEMI ASC".
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                if (fieldPrimaryKey == fieldSort)
                    fieldSort = fieldSort + " DESC";
                else
                    fieldSort = fieldSort + " ASC";
            }

            // Page 0 is treated as page 1. start and finish are inclusive 1-based row numbers:
            // page 3 of size 20 gives start = 20 * 2 + 1 = 41 and finish = 3 * 20 = 60.
            if (actualPag == 0)
                actualPag = 1;

            int start = sizePag * (actualPag - 1) + 1;
            int finish = actualPag * sizePag;

            // The template arguments, in order, are: sort, table, "WHERE" or empty, first where
            // clause, second where clause, second table name, start row and finish row.
            string sqlString = string.Format(SqlRetrieveMultipleDatabase, fieldSort, documentTableName, string.IsNullOrEmpty(whereClause) ? string.Empty : "WHERE", whereClause, whereClauseSecond, secondTableFullName, start, finish);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, dbParameters, this.dbProvider);
        }

        /// <summary>
        /// Método que retira a query a ser executada no banco de dados passando os parâmetros da pesquisa
        /// </summary>
        /// <param name="queryParameters">Parâmetros de pesquisa</param>
        /// <param name="permissionList">Parâmetros de permissão do usuário</param>
        /// <param name="tableName">Tabela da pesquisa</param>
        /// <param name="metadata">Metadados para a pesquisa</param>
        /// <param name="fieldSort">Campo que deve ser ordenado</param>
        /// <returns>Query a ser executada na base de dados de pesquisa</returns>
        public JalvaTec.eForms.VO.Cold.CSVQueryVO GetQueryToExecuteExportCSV(List<QueryItemVO> queryParameters, List<ColdPermission> permissionList, string tableName, ColdMetadataVO metadata, string fieldSort, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            // Returns null under the same permission rule as Retrieve. Here the literal "OID", not
            // a key parameter, decides which sort defaults to DESC.
            short fieldListCount = (short)metadata.GetAllowebleFieldList().Count;

            if ((fieldListCount > 0) && (permissionList.Count == 0))
                return null;

            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
                fieldSort = "OID" == fieldSort ? fieldSort + " DESC" : fieldSort + " ASC";

            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);

            string userPermissionFilter = BuildUserPermissionFilter(permissionList, metadata, dbParameters, AccessTypeEnum.None);

            string whereClause = BuildColdQueryWhereClause(queryParameters, dbParameters, userPermissionFilter, metadata, fieldListCount);
            // "1 = 1" keeps the fixed "WHERE {3}" in the final statement valid, and keeps the
            // Without wrapping valid, when no filter was built.
            if (string.IsNullOrEmpty(whereClause))
                whereClause = "1 = 1";

            // The WITH(NOLOCK) hint is added only when dbProvider is a ConnectorSqlServerProvider;
            // other providers get an empty string after the table names.
            var hint = dbProvider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;

            var innerJoinQuery = string.Empty;

            // With the With filter, each OID joins to its highest EVENTID among "_EVT" rows whose
            // TPEVENTO is 2, 3, 4 or 5, and that event's type is exposed as MANIFESTACAO.
            // Documents without such an event drop out of the result.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With)
                innerJoinQuery = $"INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM {tableName}_EVT {hint} WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM {tableName}_EVT {hint} WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = {tableName}.OID";

            // With the Without filter, the existing clause is parenthesised so its ORs stay
            // grouped, and then any OID that has one of those events is excluded.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without)
                whereClause = $"({whereClause})  AND  OID NOT IN(SELECT OID FROM  {tableName}_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ";


            string sql = string.Format("SELECT {0} FROM {1} {2} WHERE {3} ORDER BY {4}", metadata.GetVisibleFields(manifestationDocumentFilter), tableName, innerJoinQuery, whereClause, fieldSort);

            JalvaTec.eForms.VO.Cold.CSVQueryVO query = new JalvaTec.eForms.VO.Cold.CSVQueryVO();
            query.Query = new JalvaTec.eForms.VO.CData.CDATA(sql);
            query.ParametersList = new List<JalvaTec.eForms.VO.Cold.Parameter>();

            // Each bound parameter is copied into a serializable entry with its name, its value as
            // text, and its DbType as a number.
            foreach (IDataParameter item in dbParameters)
            {
                JalvaTec.eForms.VO.Cold.Parameter param = new JalvaTec.eForms.VO.Cold.Parameter();
                param.Name = item.ParameterName;

                // DateTime values are written with the fixed "yyyy-MM-dd HH:mm:ss" pattern; all
                // other values use ToString.
                if (item.DbType == DbType.DateTime)
                    param.Value = new JalvaTec.eForms.VO.CData.CDATA(Convert.ToDateTime(item.Value).ToString("yyyy-MM-dd HH:mm:ss"));
                else
                    param.Value = new JalvaTec.eForms.VO.CData.CDATA(item.Value.ToString());
                // GetHashCode on an int-backed enum returns its numeric value, so Kind holds the
                // DbType number; for example, DbType.Int64 gives 12 and DbType.DateTime gives 6.
                param.Kind = item.DbType.GetHashCode();
                query.ParametersList.Add(param);
            }

            return query;
        }

        /// <summary>
        /// Checks four candidate column names with ColumnExistsCold against con and returns those
        /// found, each prefixed with the CNE alias, as a leading-comma list ready to append to a
        /// select list. If only TypeEntry and DhProcess exist, it returns ", CNE.TypeEntry,
        /// CNE.DhProcess"; if none exist, it returns an empty string.
        /// </summary>
        private string AddExtraColumns(bool includeExtraColumns, ColdConnectionVO con) 
        {
            try
            {
                var extraColumns = new List<string>() { "TypeEntry", "DhProcess", "ErpIntegration", "DhIntegration" }
                .Where(columnName => ColumnExistsCold(columnName, con))
                .Select(columnName => "CNE." + columnName).ToList();

                return extraColumns.Any() ? ", " + string.Join(", ", extraColumns) : string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception is logged through uUtil.WriteExceptionOnEventViewer, and the
                // method returns an empty string, so the select list gets no extra columns.
                uUtil.WriteExceptionOnEventViewer(ex);
                return string.Empty;
            }
        }

    }
}

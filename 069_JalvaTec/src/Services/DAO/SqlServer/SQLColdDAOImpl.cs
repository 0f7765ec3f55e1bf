/*
 * Builds and runs SQL Server statements for cold document storage: it creates per-metadata
 * document tables with their _EVT, _INUT and _COMP companions and indexes, inserts, updates,
 * counts, pages and looks up document rows, keeps layout files in Mascaras, and copies rows plus
 * their events from a source DataSet. All methods share the inherited dbConnection, dbProvider and
 * dbTransaction; most pass the transaction, while several calls do not. Values mostly travel as
 * parameters, but table and column names, OID lists and TOP sizes are concatenated into the text.
 * Schema creation needs Mascaras before a document table, that table before _EVT, and _EVT before
 * _COMP.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Linq;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using IBM.Data.DB2;
using Oblato.Parser;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices.XmlData.Masks;
using JalvaTec.eForms.VO.ExportCold;

namespace JalvaTec.Services.DAO.SqlServer
{
    /// <summary>
    /// Holds no state of its own beyond three SQL script templates; connection, transaction and
    /// provider come from AbstractColdDAOImpl, so whoever set them decides which database and
    /// transaction each method touches. Table and column names passed in are placed into the SQL
    /// text as given, so they must already be valid identifiers.
    /// </summary>
    class SQLColdDAOImpl : AbstractColdDAOImpl
    {
        /// <summary>
        /// Template for the nullification table of a document table: String.Format puts the
        /// document table name in place of {0}, so a table called NFE yields [NFE_INUT]. Every
        /// column except CNPJ_STR is NOT NULL, and ID is an identity primary key. The template must
        /// hold no other braces, since String.Format would read them as placeholders.
        /// RetrieveNullifyCount counts its ID column.
        /// </summary>
        private string _createTableNullifyScript = @"CREATE TABLE [{0}_INUT]
                                                    (
                                                        [ID] [bigint] NOT NULL IDENTITY(1,1) PRIMARY KEY, 
                                                        [CUF] [SMALLINT] NOT NULL, 
                                                        [YEAR] [SMALLINT] NOT NULL, 
                                                        [CNPJ] [BIGINT] NOT NULL, 
                                                        [MODEL] [SMALLINT] NOT NULL, 
                                                        [SERIE] [INT] NOT NULL, 
                                                        [NNFINI] [INT] NOT NULL, 
                                                        [NNFFIN] [INT] NOT NULL, 
                                                        [XJUST] VARCHAR(255) NOT NULL, 
                                                        [DHRECEIVE] [DATETIME] NOT NULL, 
                                                        [NPROT] [BIGINT] NOT NULL, 
                                                        [XML_INUT] VARCHAR(MAX) NOT NULL,

                                                        -- Novos campos para suporte ao CNPJ alfanumérico
                                                        [CNPJ_STR] VARCHAR(14)
                                                    );";

        /// <summary>
        /// Template for the delivery-receipt table [{0}_COMP]; COMP holds binary content and
        /// EVENTID may be NULL, so a receipt row can exist without a linked event.
        /// CreateDeliveryReceiptTable runs it before the foreign-key script below, which needs the
        /// table to exist.
        /// </summary>
        private string _createTableDeliveryReceiptScript = @"CREATE TABLE [{0}_COMP]
                                                            (
                                                               [ID] [bigint] NOT NULL IDENTITY(1,1) PRIMARY KEY, 
                                                               [EVENTID] [bigint] NULL,
                                                               [COMP] VARBINARY(MAX) NOT NULL
                                                            );";

        /// <summary>
        /// Links [{0}_COMP].EVENTID to [{0}_EVT].EVENTID, so the event table from CreateEventTable
        /// must exist first, and WITH CHECK makes SQL Server validate any rows already present. For
        /// a table named NFE the constraint is called FK_NFE_TBNFE.
        /// </summary>
        private string _createFKDeliveryReceiptScript = @"ALTER TABLE [{0}_COMP]  WITH CHECK ADD  CONSTRAINT [FK_{0}_TB{0}] FOREIGN KEY([EVENTID]) REFERENCES [{0}_EVT] ([EVENTID])";

        public SQLColdDAOImpl()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public override long GetJustInsertedEventId(string tableName, long oid)
        {
            string query = "select @@identity from " + tableName;
            return long.Parse(DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, query).ToString());
        }

        public override string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata)
        {
            // Collects an entry such as "XML_NFE: 5120 caracteres. >> " for each large XML or
            // document field; stays empty when none of those fields is in the list.
            string parameterSize = "";
            string queryAnalytic = "INSERT INTO " + documentTableName;
            StringBuilder fieldsAnalytic = new StringBuilder("(");
            StringBuilder valueListAnalytic = new StringBuilder("VALUES(");

            // Documentos importados por XML e preenchidos na tela possuem o mesmo método para inserção
            IProvider prov = this.dbProvider;
            DataBaseParameters dbParameters = new DataBaseParameters();

            // i drives the separator, the parameter suffix and the parameter order together, so
            // the nth field name, @PARAM_n and the nth parameter always belong to the same item.
            int i = 0;
            foreach (EntryItemVO item in parameters)
            {
                // Rewrites item.QueryValue in place by the metadata type of the matching column:
                // strings, long texts and dates gain surrounding quotes with inner quotes doubled,
                // decimals get a dot separator and integers lose dots, dashes and slashes. The
                // returned operator is ignored here. A name found in no metadata field keeps its
                // value unchanged, except MASCARAID, which is quoted.
                this.FormatValueToQuerySintax(item, null, documentTableName, metadata);
                // A comma goes before every entry but the first, keeping the column list and the
                // value list in step.
                if (i > 0)
                {
                    fieldsAnalytic.Append(",");
                    valueListAnalytic.Append(",");
                }

                // Removes the quotes the formatter put around strings and dates, since the value
                // travels as a parameter and not as inline text. Doubled quotes inside the value
                // become single quotes again.
                string rawValue = (item.QueryValue.Length >= 2 && item.QueryValue.StartsWith("'") && item.QueryValue.EndsWith("'")) ? item.QueryValue.Substring(1, item.QueryValue.Length - 2).Replace("''", "'") : item.QueryValue;
                // The parameter gets rawValue, so for a STRING value O'Neil the formatter's
                // 'O''Neil' becomes O'Neil again; values under two characters, or not wrapped in
                // quotes such as numbers, pass through as formatted.
                IDataParameter currentParameter = prov.CreateParameter("@PARAM_" + i.ToString(), rawValue, ParameterDirection.Input, DbType.String);

                fieldsAnalytic.Append(item.FieldName);
                valueListAnalytic.Append("@PARAM_" + i.ToString());
                dbParameters.Add(currentParameter);

                // The reported length is taken from QueryValue after formatting, so for fields the
                // formatter quoted it includes the two wrapping quotes and any doubled inner
                // quotes: ab'c is reported as 7 characters although 4 are stored.
                if (item.FieldName == "XML_AUT" || item.FieldName == "XML_NFE" ||
                    item.FieldName == "XML_CTE" || item.FieldName == "DOC_NFE" || item.FieldName == "DOC_CTE")
                {
                    parameterSize += item.FieldName + ": " + item.QueryValue.Length.ToString() + " caracteres. >> ";
                }

                i++;
            }

            fieldsAnalytic.Append(") ");
            valueListAnalytic.Append(")");
            queryAnalytic = queryAnalytic + fieldsAnalytic.ToString() + valueListAnalytic.ToString();

            // Faz a chamada do banco de dados, passando a transação.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, queryAnalytic, dbParameters, false);
            // Returns the size report; the number of inserted rows is not passed back.
            return parameterSize;
        }

        public override void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add("Nome", documentLayout.Name);
            dbParameters.Add("Data", documentLayout.Date);
            dbParameters.Add("Arquivo", documentLayout.FileBuffer);
            dbParameters.Add("Descricao", documentLayout.Description);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, "proc_Mascaras_Insert", dbParameters);
        }

        public override void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {
            // Opens the connection itself when it is closed, and closes it again afterwards. A
            // name that does not exist changes no row and raises no error.
            bool openedHere = this.dbConnection.State != ConnectionState.Open;
            // Remembers whether this call opened the connection, so the finally block closes only
            // a connection it opened and leaves a caller's open connection, and its transaction,
            // untouched.
            if (openedHere)
                this.dbConnection.Open();
            // Uses SqlParameter and SqlDbType directly instead of the provider, so the connection
            // must be a SqlClient one.
            IDbCommand command = this.dbConnection.CreateCommand();
            try
            {
            // dbTransaction, when set, must belong to this same connection; SqlClient rejects a
            // command whose transaction comes from another connection.
            command.Transaction = this.dbTransaction;
            command.CommandType = CommandType.Text;
            SqlParameter name = new SqlParameter("@Name", SqlDbType.VarChar);
            SqlParameter date = new SqlParameter("@Date", SqlDbType.DateTime);
            SqlParameter file = new SqlParameter("@File", SqlDbType.Binary);
            SqlParameter description = new SqlParameter("@Description", SqlDbType.VarChar);
            name.Value = documentLayout.Name;
            command.Parameters.Add(name);
            date.Value = documentLayout.Date;
            command.Parameters.Add(date);
            file.Value = documentLayout.FileBuffer;
            command.Parameters.Add(file);
            description.Value = documentLayout.Description;
            command.Parameters.Add(description);
            // Only DATA, ARQUIVO and DESCRICAO change; NOME is the lookup key, so a layout cannot
            // be renamed through this method.
            command.CommandText = "UPDATE MASCARAS SET DATA = @Date, ARQUIVO = @File, DESCRICAO = @Description WHERE NOME = @Name";
            command.ExecuteNonQuery();
            }
            finally
            {
                // Runs on success and on failure, so the command is released and a self-opened
                // connection closed even when the UPDATE throws.
                command.Dispose();
                if (openedHere)
                    this.dbConnection.Close();
            }
        }

        /// <summary>
        /// Returns the OID of every row matching whereClause, or of all rows when it is empty, read
        /// with NOLOCK so rows of uncommitted transactions can appear. The statement has no ORDER
        /// BY, so the OIDs come in whatever order the server returns. whereClause is inserted
        /// verbatim and its placeholders must already be in dbParameters.
        /// </summary>
        protected override DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters, string fieldPrimaryKey, string  fieldSort)
        {
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                fieldSort = fieldPrimaryKey == fieldSort ? fieldSort + " DESC" : fieldSort + " ASC";
            }

            StringBuilder query = new StringBuilder("SELECT OID FROM " + documentTableName + " (NOLOCK) ");
            if (!String.IsNullOrEmpty(whereClause)) query.Append(" WHERE " + whereClause);

            return JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query.ToString(), dbParameters, this.dbProvider);
        }
        /// <summary>
        /// Loads the visible columns, or all columns when visiblefields is empty, for the given
        /// OIDs. The ids are written into the SQL as numeric literals: ids 5 and 9 give WHERE OID
        /// IN (5,9). The list must hold at least one id: with none, the Remove below deletes the
        /// opening parenthesis instead of a trailing comma.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, List<Int64> idsToExport)
        {
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                fieldSort = fieldPrimaryKey == fieldSort ? fieldSort + " DESC" : fieldSort + " ASC";
            }


            StringBuilder query = new StringBuilder(string.Format("SELECT {0} ",
                string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields));

            query.Append(" FROM " + documentTableName + " (NOLOCK) ");

            var whereClause = " WHERE OID IN (";
            foreach (var id in idsToExport)
            {
                whereClause += id.ToString();
                whereClause += ",";
            }
            // Drops the comma that follows the last id.
            whereClause = whereClause.Remove(whereClause.Length - 1, 1);
            query.Append(whereClause+")");

            // Makes SQL Server compile a fresh plan on each execution instead of reusing a cached
            // one; each call carries its own literal id list.
            query.Append(" OPTION(RECOMPILE)");

            return JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query.ToString(), dbParameters, this.dbProvider);
        }

        /// <summary>
        /// Returns one page of search results. The version check picks the paging form: servers
        /// below major version 11 get a ROW_NUMBER wrapper filtered on Row, newer ones get ORDER BY
        /// with OFFSET and FETCH. Both order by the same fieldSort, so a page holds the same rows
        /// either way. The caller's dbParameters gains min and max, with a different meaning per
        /// branch, so reusing that collection for another call would add them a second time.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            long dbVersion = this.dbProvider.GetDatabaseVersion(this.dbConnection);
            bool isSqlServer2012 = dbVersion >= 11; // 2012
            bool hintForceseek = false; // usar o Forceseek quando da pau em produção de 0 registros - Não USA COM TABELAS PARTICIONADAS.

            // When fieldSort carries no direction, the primary key sorts descending and any other
            // column ascending: OID with key OID becomes OID DESC, IDE_DEMI becomes IDE_DEMI ASC.
            // The test is case-sensitive and needs the leading space, so only upper-case ASC or
            // DESC after a space count as a direction.
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                fieldSort = fieldPrimaryKey == fieldSort ? fieldSort + " DESC" : fieldSort + " ASC";
            }

            // Pages count from 1; page 0 is read as the first page.
            if (actualPag == 0)
                actualPag = 1;

            // Calcula os valores para pegar a página
            int rowNumberMin = sizePag * (actualPag - 1) + 1;
            int rowNumberMax = actualPag * sizePag;

            StringBuilder query = new StringBuilder(string.Format("SELECT {0}",
                string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields));

            // A partir do sql 2005 função OVER aceita cláusula ORDER BY
            query.Append(",ROW_NUMBER() OVER (ORDER BY " + fieldSort + ") AS Row");

            query.Append(" FROM " + documentTableName + " WITH(NOLOCK" + (hintForceseek ? ", FORCESEEK" : String.Empty) +") ");
            // With the With filter, each document joins to its highest EVENTID among events whose
            // TPEVENTO is 2, 3, 4 or 5, adding EVENTID, EVENTOID and MANIFESTACAO to the row;
            // documents without such an event drop out of the result.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With) query.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");

            // whereClause is inserted as given and comes after the join, so it may refer to the
            // joined columns.
            if (!String.IsNullOrEmpty(whereClause)) query.Append(" WHERE " + whereClause);

            // This is appended with AND after a where clause, else it opens the WHERE itself.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without) query.Append((String.IsNullOrEmpty(whereClause) ? " WHERE " : "  AND ") + " OID NOT IN(SELECT OID FROM  " + documentTableName + "_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ");

            string completeQuery;
            if (!isSqlServer2012)
            {
                // Old servers: the whole query becomes a derived table and, in the example, rows
                // 41 to 60 are kept through the min and max parameters, both bounds inclusive.
                completeQuery = String.Format("{0}{1}{2}", "SELECT * FROM(", query.ToString(), String.Format(") AS TableWithRowNumbers WHERE  Row >= {0}min AND Row <= {0}max", this.dbProvider.DBParameterPrefix()));
                dbParameters.Add("min", rowNumberMin);
                dbParameters.Add("max", rowNumberMax);
            }
            else
            {
                // Newer servers: OFFSET skips rowNumberMin minus 1 rows and FETCH takes sizePag
                // rows; for the example that is skip 40, take 20, the same rows 41 to 60. The
                // names min and max are kept, but here they hold a skip count and a page size.
                completeQuery = String.Format("{0}{1}", 
                    query.ToString(), 
                    String.Format(" ORDER BY {1} OFFSET({0}min) ROWS FETCH NEXT {0}max ROWS ONLY", this.dbProvider.DBParameterPrefix(), fieldSort));
                dbParameters.Add("min", (rowNumberMin - 1));
                dbParameters.Add("max", sizePag);
                
            }

            return JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, completeQuery, dbParameters, this.dbProvider);
        }

        /// <summary>
        /// Fetches a layout file by its name through proc_Mascaras_RetrieveLayoutFile, without a
        /// transaction. When the procedure returns no row, or a value that is not a byte array such
        /// as DBNull, the cast yields null or throws and is caught, and the method returns null, so
        /// callers must handle a null buffer.
        /// </summary>
        public override byte[] RetrieveLayoutFile(object layoutID)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add("ID", layoutID);
            Byte[] fileLayout = null;
            object returnTemp = DataBaseHelper.ExecuteScalar(dbConnection, "proc_Mascaras_RetrieveLayoutFile", dbParameters);
            try
            {
                fileLayout = (Byte[])returnTemp;

            }
            catch
            {
            }

            return fileLayout;
        }

        /// <summary>
        /// Lists all layouts with name, date and description, reading Mascaras with NOLOCK and an
        /// explicit null transaction. With retrieveMask each layout costs one more procedure call
        /// for its file, so ten layouts take eleven round trips, and a layout whose file cannot be
        /// read gets a null FileBuffer.
        /// </summary>
        public override List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
        {
            List<DocumentLayoutVO> layoutList = new List<DocumentLayoutVO>();
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, null, CommandType.Text, "SELECT Nome,Data,Descricao FROM Mascaras WITH (NOLOCK)", dbProvider);
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                DocumentLayoutVO documentLayout = new DocumentLayoutVO();
                documentLayout.Name = Convert.ToString(row["Nome"]);
                documentLayout.Date = Convert.ToDateTime(row["Data"]);
                documentLayout.Description = Convert.ToString(row["Descricao"]);
                if (retrieveMask)
                    documentLayout.FileBuffer = RetrieveLayoutFile(documentLayout.Name);
                layoutList.Add(documentLayout);
            }
            return layoutList;
        }

        /// <summary>
        /// Counts the rows of a table; with useDocSequenceFilter only rows whose DOCSEQUENCE is 1
        /// are counted, so a document stored as several page rows counts once. The filtered form
        /// needs a DOCSEQUENCE column, which CreateMetadataTable adds only for multi-page tables.
        /// </summary>
        public override int RetrieveCount(string tableName, bool useDocSequenceFilter)
        {
            var selectStmt = String.Format("SELECT COUNT(OID) FROM {0} (NOLOCK)", tableName);
            if (useDocSequenceFilter) selectStmt += " WHERE DOCSEQUENCE = 1";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, selectStmt));
        }

        /// <summary>
        /// Counts search hits with the same join, permission and Without logic as the paged search,
        /// so the count matches its pages. When GetAllowebleFieldList is not empty and the
        /// permission list is given but empty, the result is 0 without touching the database; a
        /// null list skips permission filtering entirely.
        /// </summary>
        public override int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, AccessTypeEnum accessType, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            short allowedFieldsCount = (short)metadata.GetAllowebleFieldList().Count;
            if (permissionFilter != null)
                if (allowedFieldsCount > 0 && permissionFilter.Count == 0)
                    return 0;


            StringBuilder query = new StringBuilder(String.Format("SELECT COUNT(OID) FROM {0} (NOLOCK)", documentTableName));

            // With joins each document to its latest event of types 2, 3, 4 or 5, as in
            // ExecuteColdSearchQuery, so documents without one are not counted.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With)
            {
                var negacaoJoinSql = manifestationDocumentFilter == ManifestationDocumentFilter.Without ? "NOT" : "";
                query.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID " + negacaoJoinSql + " IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");
            }

            // One parameter collection takes the permission parameters first and the where-clause
            // parameters after them. BuildColdQueryWhereClause receives the permission SQL as
            // userFilter, and apart from the Without condition its result is the only WHERE
            // content appended, so any permission restriction has to come back inside it.
            var dbParameters = new DataBaseParameters();
            var userFilter = string.Empty;
            if (permissionFilter != null)
                userFilter = base.BuildUserPermissionFilter(permissionFilter, metadata, dbParameters, accessType);

            string where = base.BuildColdQueryWhereClause(parameters, dbParameters, userFilter, metadata, allowedFieldsCount);

            if (!String.IsNullOrEmpty(where)) query.Append(" WHERE ").Append(where);
            // This is appended with AND after a where, else it opens the WHERE itself.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without) query.Append((String.IsNullOrEmpty(where) ? " WHERE " : "  AND ") + " OID NOT IN(SELECT OID FROM  " + documentTableName + "_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ");
            // RECOMPILE is added on every count, with or without a where clause.
            query.Append(" OPTION(RECOMPILE)");

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters));
        }
        
        /// <summary>
        /// Returns the OIDs matching the export filters, inside dbTransaction. ORDER BY OID and
        /// RECOMPILE are appended only together with a where clause, so with no filter every OID
        /// comes back in server order.
        /// </summary>
        public override List<long> RetrieveAllId(List<ExportFilterVO> parameters, string documentTableName)
        {
            var dbParameters = new DataBaseParameters();
            
            StringBuilder query = new StringBuilder(String.Format("SELECT OID FROM {0} (NOLOCK)", documentTableName));

            string where = base.BuildColdQueryWhereClause(parameters, dbParameters);

            if (!String.IsNullOrEmpty(where)) query.Append(" WHERE ").Append(where).Append(" ORDER BY OID ASC").Append(" OPTION(RECOMPILE)");

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query.ToString(), dbParameters);

            List<long> oids = new List<long>();

            foreach (DataRow row in ds.Tables[0].Rows)
                oids.Add(Convert.ToInt64(row["OID"]));

            return oids;
        }

        /// <summary>
        /// Counts rows of the _INUT table belonging to documentTableName, with the same
        /// empty-permission shortcut as RetrieveCount and the nullify variants of the permission
        /// and where builders. RECOMPILE is added only when there is a where clause.
        /// </summary>
        public override int RetrieveNullifyCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata)
        {
            short allowedFieldsCount = (short)metadata.GetAllowebleFieldList().Count;
            if (permissionFilter != null)
                if (allowedFieldsCount > 0 && permissionFilter.Count == 0)
                    return 0;

            StringBuilder query = new StringBuilder(String.Format("SELECT COUNT(ID) FROM {0}_INUT (NOLOCK)", documentTableName));

            var dbParameters = new DataBaseParameters();
            var userFilter = string.Empty;
            if (permissionFilter != null)
                userFilter = base.BuildUserPermissionFilterNullify(permissionFilter, metadata, dbParameters);

            string where = base.BuildColdQueryWhereClauseNullify(parameters, dbParameters, userFilter, metadata, allowedFieldsCount);

            if (!String.IsNullOrEmpty(where)) query.Append(" WHERE ").Append(where).Append(" OPTION(RECOMPILE)");

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query.ToString(), dbParameters));

        }

        /// <summary>
        /// Returns true when no Mascaras row has this name, meaning InsertDocumentLayout can add it
        /// without a primary-key clash. The (int) cast unboxes COUNT(*), which SQL Server returns
        /// as int.
        /// </summary>
        public override bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
        {
            IProvider prov = this.dbProvider;
            IDataParameter LAYOUTNAME = prov.CreateParameter("@LAYOUTNAME", documentLayout.Name, ParameterDirection.InputOutput, DbType.String);
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(LAYOUTNAME);

            int rowCount = (int)DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT COUNT(*) FROM Mascaras WITH (NOLOCK) WHERE Nome = @LAYOUTNAME", dbParameters);
            return rowCount <= 0;
        }

        public override bool ValidateDocumentHashCode(
            int hashCode,
            List<ColdFieldVO> identifierFields,
            IDictionary<string, object> identifierValues,
            string tableName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);

            StringBuilder strBuilder = new StringBuilder("SELECT COUNT(*) FROM " + tableName + " WITH (NOLOCK) where HashCode = @HASHCODE");

            dbParameters.Add(this.dbProvider.CreateParameter("@HASHCODE", hashCode, ParameterDirection.Input, System.Data.DbType.Int32));

            foreach (ColdFieldVO field in identifierFields)
            {
                dbParameters.Add(this.CreateParameterColdFieldBased(field, identifierValues[field.name]));
                // The text names the parameter as prefix plus databaseName, so the parameter built
                // by CreateParameterColdFieldBased has to carry that same name.
                strBuilder.Append(" AND ").Append(field.databaseName).Append(" = ").Append(this.dbProvider.DBParameterPrefix()).Append(field.databaseName);
            }

            int rowCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, strBuilder.ToString(), dbParameters));
            return rowCount <= 0;
        }

        /// <summary>
        /// Checks whether a document with this access key is stored. HelperXml splits the key into
        /// series and number and names the number column; the query matches series, number and the
        /// full key in IDE_ID. Series and number are sent as Int32 here, while the docSequence
        /// overload sends them as Int64.
        /// </summary>
        public override bool AccessKeyExists(string accessKey, string tableName)
        {
            string finalColumnName, sectionName, idSerie, idNumber, type;
            HelperXml.GetDocumentNumberFields(accessKey, out sectionName, out finalColumnName, out idSerie, out idNumber, out type);
            // The number column name comes from the key itself and is placed both into the SQL
            // text and into the parameter name, so text and parameter agree.
            string idColumnName = HelperXml.GetColumnName(finalColumnName);

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add(this.dbProvider.CreateParameter("@IDE_SERIE", idSerie, ParameterDirection.Input, System.Data.DbType.Int32));
            dbParameters.Add(this.dbProvider.CreateParameter("@" + idColumnName, idNumber, ParameterDirection.Input, System.Data.DbType.Int32));
            dbParameters.Add(this.dbProvider.CreateParameter("@IDE_ID", accessKey, ParameterDirection.Input, System.Data.DbType.AnsiString));

            string query = String.Format("SELECT COUNT(*) FROM {0} WITH (NOLOCK) where IDE_SERIE=@IDE_SERIE AND " + idColumnName + "=@" + idColumnName + " AND IDE_ID=@IDE_ID", tableName);
            int rowCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters));

            return rowCount > 0;
        }
        /// <summary>
        /// Same check limited to one page; MigrateColdRegisters uses it to skip a source row whose
        /// page already exists in the target.
        /// </summary>
        public override bool AccessKeyExists(string accessKey, string tableName, int docSequence)
        {
            string finalColumnName, sectionName, idSerie, idNumber, type;
            HelperXml.GetDocumentNumberFields(accessKey, out sectionName, out finalColumnName, out idSerie, out idNumber, out type);
            string idColumnName = HelperXml.GetColumnName(finalColumnName);

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add(this.dbProvider.CreateParameter("@IDE_SERIE", idSerie, ParameterDirection.Input, System.Data.DbType.Int64));
            dbParameters.Add(this.dbProvider.CreateParameter("@" + idColumnName, idNumber, ParameterDirection.Input, System.Data.DbType.Int64));
            dbParameters.Add(this.dbProvider.CreateParameter("@IDE_ID", accessKey, ParameterDirection.Input, System.Data.DbType.AnsiString));
            dbParameters.Add(this.dbProvider.CreateParameter("@DOCSEQUENCE", docSequence, ParameterDirection.Input, System.Data.DbType.Int32));

            string query = String.Format("SELECT COUNT(*) FROM {0} WITH (NOLOCK) where IDE_SERIE=@IDE_SERIE AND " + idColumnName + "=@" + idColumnName + " AND IDE_ID=@IDE_ID AND DOCSEQUENCE = @DOCSEQUENCE", tableName);
            int rowCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters));

            return rowCount > 0;
        }

        /// <summary>
        /// Creates the document table for a metadata XML. Each child of &lt;fields&gt; needs
        /// databasename, fieldkind, size, required and isidentifier attributes, plus decimal for
        /// doubles, and becomes a column after the OID identity key. Then come DocSequence for
        /// multi-page tables, EXTRADOCS and IDE_ID_RELATED for any special kind, annulment and
        /// substitute keys for CTe, and HashCode plus a MascaraID foreign key except for
        /// CTeEntrada. The identifier index for plain metadata and CreateIndexes follow.
        /// </summary>
        public override void CreateMetadataTable(
            string metadataFile,
            string tableName,
            bool allowMultiplePages)
        {
            string file = metadataFile;

            string size;
            string type = "";
            string decimalPlaces = "";
            StringReader stringReader = new StringReader(file);
            XmlDocument docV = new XmlDocument();
            docV.Load(stringReader);
            XmlElement elemento = docV.DocumentElement;
            StringBuilder queryWithDefinition = new StringBuilder();
            List<string> fieldsWithSize = new List<string>();

            StringBuilder fields = new StringBuilder();
            StringBuilder identifierFields = new StringBuilder();
            StringBuilder identifierFieldOrder = new StringBuilder();
            IDictionary<string, object> dictVerifyDupFields = new Dictionary<string, object>();

            string nameTable = tableName;

            queryWithDefinition.AppendLine("CREATE TABLE " + nameTable + "(OID bigint IDENTITY(1,1) PRIMARY KEY NOT NULL,");

            // numFields counts every child node of <fields>, and each one is read with the
            // attribute lookups below.
            int numFields = elemento["fields"].ChildNodes.Count;

            for (int i = 0; i < numFields; i++)
            {
                string elementDbName = elemento["fields"].ChildNodes[i].Attributes["databasename"].Value.ToString();

                // A databasename seen before is skipped, so the first definition wins; the skip
                // happens before the separator, so no empty entry is written.
                if (dictVerifyDupFields.ContainsKey(elementDbName))
                    continue;
                else
                    dictVerifyDupFields.Add(elementDbName, null);

                // The first column line follows the OID definition, which already ends in a comma;
                // each later column gets its own comma.
                if (i > 0)
                {
                    queryWithDefinition.AppendLine(",");
                }

                string fieldKind = elemento["fields"].ChildNodes[i].Attributes["fieldkind"].Value.ToString();
                size = elemento["fields"].ChildNodes[i].Attributes["size"].Value.ToString();
                string required = elemento["fields"].ChildNodes[i].Attributes["required"].Value.ToString();

                if (fieldKind == "double")
                {
                    decimalPlaces = elemento["fields"].ChildNodes[i].Attributes["decimal"].Value.ToString();
                }

                // Maps fieldkind to a SQL type: integer to int, string to varchar, blob and
                // longtext to varchar(max), datetime to datetime, double to decimal. The
                // comparisons are case-sensitive.
                if (fieldKind == "integer")
                {
                    type = "int";
                }
                if (fieldKind == "string")
                {
                    type = "varchar";
                }

                if (fieldKind == "blob" || fieldKind == "longtext")
                {
                    type = "varchar(max)";
                }

                if (fieldKind == "datetime")
                {
                    type = "datetime";
                }

                if (fieldKind == "double")
                {
                    type = "decimal";
                }

                // Only the exact lowercase text true makes a column NOT NULL, while isidentifier
                // below is compared case-insensitively.
                if (required == "true")
                {
                    required = "NOT NULL";
                }
                else
                {
                    required = "NULL";
                }

                var isIdentifier = elemento["fields"].ChildNodes[i].Attributes["isidentifier"].Value.ToString().ToUpper() == "TRUE";

                // Example: IDE_NNF as a required string of size 9 becomes IDE_NNF varchar (9) NOT
                // NULL.
                if (fieldKind == "string")
                {
                    if (isIdentifier)
                        fieldsWithSize.Add("@" + elementDbName + " " + type + " (" + size + ")");

                    queryWithDefinition.AppendLine(elementDbName + " " + type + " (" + size + ") " + required);
                }

                // Example: VNF as an optional double of size 15 with 2 decimals becomes VNF
                // decimal (15,2) NULL.
                if (fieldKind == "double")
                {
                    if (isIdentifier)
                        fieldsWithSize.Add("@" + elementDbName + " " + type + " (" + size + "," + decimalPlaces + ")");

                    queryWithDefinition.AppendLine(elementDbName + " " + type + " (" + size + "," + decimalPlaces + ") " + required);
                }

                if (fieldKind == "integer" || fieldKind == "blob" || fieldKind == "longtext" || fieldKind == "datetime")
                {
                    if (isIdentifier)
                        fieldsWithSize.Add("@" + elementDbName + " " + type);

                    queryWithDefinition.AppendLine(elementDbName + " " + type + " " + required);
                }

                // Identifier columns are gathered as A ASC,B ASC for the index created after the
                // table.
                if (isIdentifier)
                {
                    if (identifierFields.Length > 0)
                        identifierFields.Append(",");

                    if (identifierFieldOrder.Length > 0)
                        identifierFieldOrder.Append(",");

                    identifierFields.Append("@" + elementDbName + " = " + elementDbName);
                    identifierFieldOrder.Append(elementDbName + " ASC");
                }
            }

            dictVerifyDupFields.Clear();
            dictVerifyDupFields = null;

            // The default 1 lets single-page inserts leave DocSequence out.
            if (allowMultiplePages)
            {
                queryWithDefinition.AppendLine(",DocSequence smallint not null DEFAULT 1");
            }

            // The same XML is loaded into a ColdMetadataVO to learn its SpecialKind, which decides
            // the extra columns and the indexes.
            var metadataObj = new ColdMetadataVO();
            metadataObj.LoadFields(metadataFile, false);
            if (metadataObj.SpecialKind != SpecialMetadataKind.None) queryWithDefinition.Append(",EXTRADOCS VARCHAR(MAX), IDE_ID_RELATED VARCHAR(48)");
            if (metadataObj.SpecialKind == SpecialMetadataKind.CTe) queryWithDefinition.Append(",IDE_ID_ANNULMENT VARCHAR(48), IDE_ID_SUBSTITUTE VARCHAR(48)");
            if (metadataObj.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                queryWithDefinition.Append(",HashCode INTEGER NOT NULL");

                // The foreign key means every row's MascaraID must name an existing Mascaras row,
                // and Mascaras must already exist when this runs.
                queryWithDefinition.Append(",MascaraID VARCHAR(50) NOT NULL, FOREIGN KEY(MascaraID) REFERENCES Mascaras(Nome)");
            }


            queryWithDefinition.AppendLine(")");

            // The CREATE TABLE runs inside dbTransaction, as do the index statements after it.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, dbTransaction, CommandType.Text, queryWithDefinition.ToString());

            // Only plain metadata gets the identifier index here; special kinds receive their
            // indexes from CreateIndexes. Without identifier fields no such index is made.
            if (metadataObj.SpecialKind == SpecialMetadataKind.None)
            {
                if (!String.IsNullOrEmpty(identifierFieldOrder.ToString()))
                    this.CreateUniqueIndex(tableName, identifierFieldOrder.ToString());
            }

            CreateIndexes(metadataObj, tableName);
        }

        /// <summary>
        /// Creates a NONCLUSTERED index named tableName_IX over a column list such as IDE_SERIE
        /// ASC,IDE_NNF ASC; the statement has no UNIQUE keyword, so duplicate values stay allowed.
        /// RemoveOldIdeIdIndexes drops an index by this name.
        /// </summary>
        void CreateUniqueIndex(string tableName, string fields)
        {
            string createTableQuery = "CREATE NONCLUSTERED INDEX " + tableName + "_IX ON " + tableName;
            createTableQuery += " (" + fields + ")";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, dbTransaction, CommandType.Text, createTableQuery);
        }

        /// <summary>
        /// Adds the fields of alterMetadata to its table in one ALTER TABLE ... ADD statement,
        /// without a transaction. Type mapping follows CreateMetadataTable, but no NULL or NOT NULL
        /// is written, so new columns are nullable and existing rows get NULL. Fields A string 10
        /// and B integer give ALTER TABLE T ADD A varchar (10) , B int. Kind names come from the
        /// field type enum in lower case.
        /// </summary>
        public override void AlterMetadataTable(
            string metadataFile,
            ColdMetadataVO alterMetadata)
        {
            string type = "";
            string decimalPlaces = "";
            StringBuilder alterQuery = new StringBuilder();

            string nameTable = alterMetadata.tablename;

            alterQuery.AppendLine("ALTER TABLE " + nameTable + " ADD ");

            for (int i = 0; i < alterMetadata.fields.Count; i++)
            {
                string name = alterMetadata.fields[i].databaseName;
                string fieldKind = alterMetadata.fields[i].type.ToString().ToLowerInvariant();
                string size = alterMetadata.fields[i].size.ToString();

                if (fieldKind == "double")
                {
                    decimalPlaces = alterMetadata.fields[i].Decimal.ToString();
                }

                if (fieldKind == "integer")
                {
                    type = "int";
                }
                if (fieldKind == "string")
                {
                    type = "varchar";
                }

                if (fieldKind == "blob" || fieldKind == "longtext")
                {
                    type = "VARCHAR(MAX)";
                }

                if (fieldKind == "datetime")
                {
                    type = "datetime";
                }

                if (fieldKind == "double")
                {
                    type = "decimal";
                }

                if (fieldKind == "string")
                {
                    alterQuery.AppendLine(name + " " + type + " (" + size + ") ");
                }

                if (fieldKind == "double")
                {
                    alterQuery.AppendLine(name + " " + type + " (" + size + "," + decimalPlaces + ") ");
                }

                if (fieldKind == "integer" || fieldKind == "blob" || fieldKind == "longtext" || fieldKind == "datetime")
                {
                    alterQuery.AppendLine(name + " " + type + " ");
                }

                // A comma separates fields but does not follow the last one.
                if (i != (alterMetadata.fields.Count - 1))
                {
                    alterQuery.AppendLine(",");
                }
            }

            // Adding DocSequence as NOT NULL with default 1 makes SQL Server write 1 into every
            // existing row.
            if (alterMetadata.AllowMultiplePages)
            {
                alterQuery.AppendLine(",").Append("DocSequence smallint not null DEFAULT ((1))");
            }
            // Adiciona a coluna DOCSEQUENCE para controlar se o documento tem Múltiplas Páginas
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, alterQuery.ToString());
        }

        /// <summary>
        /// Counts rows with NOLOCK and no transaction; the (int) cast unboxes COUNT(*), an int in
        /// SQL Server.
        /// </summary>
        public override int CountMetadataRows(string tablename)
        {
            string select = "SELECT COUNT(*) FROM " + tablename + " WITH (NOLOCK)";
            return (int)DataBaseHelper.ExecuteScalar(this.dbConnection, System.Data.CommandType.Text, select);
        }

        /// <summary>
        /// Creates the Mascaras table and its insert and lookup procedures, each guarded by an
        /// existence check in sys.objects, so repeated calls leave existing objects alone. The
        /// procedures go through exec because CREATE PROCEDURE must be the first statement of its
        /// batch, which the IF in front would otherwise break. Quotes inside the exec string are
        /// doubled to survive that inner literal.
        /// </summary>
        public override void CreateBasicDBStructure()
        {
            string createTableMasks = "IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[Mascaras]') AND type in (N'U')) "
                                      + "CREATE TABLE Mascaras("
                                      + "Nome varchar(50) NOT NULL PRIMARY KEY,"
                                      + "Arquivo varbinary(max) NOT NULL,"
                                      + "Data datetime NOT NULL,"
                                      + "Descricao varchar(255))";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createTableMasks);

            string createInsertMasks = "IF NOT  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[proc_Mascaras_Insert]') AND type in (N'P', N'PC')) "
                                        + "exec('CREATE PROCEDURE proc_Mascaras_Insert @Nome VARCHAR(50),"
                                        + "@Arquivo varbinary(max),"
                                        + "@Data DATETIME,"
                                        + "@Descricao VARCHAR(255) = '''' AS BEGIN "
                                        + "INSERT INTO Mascaras (Nome,Arquivo,Data,Descricao)"
                                        + "\tVALUES(@Nome,@Arquivo,@Data,@Descricao) END')";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createInsertMasks);
            // The lookup procedure returns the Arquivo of the layout named @ID; RetrieveLayoutFile
            // and RetrieveAllDocumentPages read through it.
            string createGetMasks = "IF NOT  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[proc_Mascaras_RetrieveLayoutFile]') AND type in (N'P', N'PC')) "
                                    + "exec('CREATE PROCEDURE proc_Mascaras_RetrieveLayoutFile @ID VARCHAR(50) AS BEGIN"
                                    + "\tSELECT Arquivo FROM Mascaras WHERE Nome = @ID END')";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createGetMasks);
        }

        /// <summary>
        /// Creates the _EVT table of a document table: EVENTID is an identity clustered key and OID
        /// refers to the document's OID, so the document table must already exist. One index covers
        /// OID and the other TPEVENTO with EVENTID and OID included, the columns the event
        /// subqueries of the search and count methods read.
        /// </summary>
        public override void CreateEventTable(string coldTableName)
        {
            string createTable = "CREATE TABLE [" + coldTableName + "_EVT]("
                                + "[EVENTID] [bigint] IDENTITY(1,1)  NOT NULL,"
                                + "[OID] [bigint] NOT NULL,"
                                + "[XML_PROCEVENTO] [varchar](max) NOT NULL,"
                                + "[TPEVENTO] [tinyint] NOT NULL,"
                                + "\t[NSEQ] [tinyint] NOT NULL,"
                                + "[NPROT] [bigint] NOT NULL,"
                                + "[DHREGEVENTO] [datetime] NOT NULL,"
                                + "CONSTRAINT [PK_" + coldTableName + "_EVT] PRIMARY KEY CLUSTERED ("
                                + "[EVENTID] ASC)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]);";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createTable);

            // WITH CHECK makes SQL Server validate existing rows when adding the key; the next
            // statement marks the constraint as enabled.
            string createFk1 = "ALTER TABLE [" + coldTableName + "_EVT]  WITH CHECK ADD  CONSTRAINT [FK_" + coldTableName + "_EVT_1] FOREIGN KEY([OID])"
                               + "REFERENCES [" + coldTableName + "] ([OID]);";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createFk1);

            string createFk2 = "ALTER TABLE [" + coldTableName + "_EVT] CHECK CONSTRAINT [FK_" + coldTableName + "_EVT_1];";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createFk2);

            // FILLFACTOR 90 leaves a tenth of each index leaf page free when the index is built.
            string createIdx1 = "CREATE INDEX IX_" + coldTableName + "_EVT_1 ON " + coldTableName + "_EVT (OID) WITH FILLFACTOR = 90;";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createIdx1);

            string createIdx2 = "CREATE INDEX IX_" + coldTableName + "_EVT_2 ON " + coldTableName + "_EVT (TPEVENTO) INCLUDE (EVENTID,OID) WITH FILLFACTOR = 90;";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createIdx2);
        }

        /// <summary>
        /// Returns the _INUT creation script without running it; CreateNullifyTable runs the same
        /// text.
        /// </summary>
        public override string CreateNullifyTableScript(string coldTableName)
        {
            return String.Format(_createTableNullifyScript, coldTableName);
        }

        public override void CreateNullifyTable(string coldTableName)
        {
            var createTableNullifyScript = String.Format(_createTableNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createTableNullifyScript);
        }

        /// <summary>
        /// Returns the _COMP table script and its foreign-key script separated by a blank line, in
        /// the order they must run, without running them.
        /// </summary>
        public override string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            return String.Format(_createTableDeliveryReceiptScript, coldTableName) + "\n\n" + String.Format(_createFKDeliveryReceiptScript, coldTableName); ;
        }

        /// <summary>
        /// Runs the table script and then the foreign key, which needs the _EVT table; no
        /// transaction is passed.
        /// </summary>
        public override void CreateDeliveryReceiptTable(string coldTableName)
        {
            var createTableReceiptScript = String.Format(_createTableDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createTableReceiptScript);

            var createFkReceiptScript = String.Format(_createFKDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, System.Data.CommandType.Text, createFkReceiptScript);
        }

        /// <summary>
        /// Looks the name up in INFORMATION_SCHEMA.TABLES in any schema, upper-casing both sides,
        /// so NFE and nfe match and views count as well. Returns false when the dataset is null,
        /// has no table, or the count does not parse or is 0.
        /// </summary>
        public override bool FindTable(string tableName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            var sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)";

            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));

            var dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection,
                                                            this.dbTransaction,
                                                            CommandType.Text,
                                                            sql, dbParameters, this.dbProvider);

            int saída;
            if (dataSet != null && dataSet.Tables.Count > 0 && Int32.TryParse(dataSet.Tables[0].Rows[0][0].ToString(), out saída) && saída > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks for a column by upper-cased table and column name, inside dbTransaction. Every
        /// call also writes four warnings to the event viewer with database, provider, field and
        /// table, whatever the result.
        /// </summary>
        public override bool ColumnExists(string tableName, string fieldName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            var sql = "SELECT COUNT(COLUMN_NAME) FROM INFORMATION_SCHEMA.COLUMNS"
                       + " WHERE UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)"
                       + " AND UPPER(COLUMN_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "FIELDNAME)";

            // Cria os parametros
            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("FIELDNAME", fieldName, ParameterDirection.Input, DbType.String));

            var dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection,
                                                            this.dbTransaction,
                                                            CommandType.Text,
                                                            sql, dbParameters, dbProvider);

            uUtil.WriteWarningOnEventViewer($"01 - Database {this.dbConnection.Database}");
            uUtil.WriteWarningOnEventViewer($"02 - dbProvider{dbProvider.ToString()}");
            uUtil.WriteWarningOnEventViewer($"03 - fieldName {fieldName}");
            uUtil.WriteWarningOnEventViewer($"03 - tableName {tableName}");


            return Convert.ToInt16(dataSet.Tables[0].Rows[0][0]) > 0 ?
                true : false;
        }

        /// <summary>
        /// Checks for a column in a separate cold database: a provider of
        /// coldConnection.providerKind gets that connection string, a connection is created from it
        /// and disposed by the using block, and the table looked at is coldConnection.tablename.
        /// The SQL prefix and the parameters still come from this DAO's own provider.
        /// </summary>
        public override bool ColumnExistsCold(string fieldName, ColdConnectionVO coldConnection)
        {
            var coldProvider = (DataBaseProvider)JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(coldConnection.providerKind);
            coldProvider.StringConnection = coldConnection.databaseConnection;

            var connection = ((IProvider)coldProvider).CreateConnection(null);

            var coldExists = false;

            using (connection)
            {
                DataBaseParameters dbParameters = new DataBaseParameters();
                var sql = "SELECT COUNT(COLUMN_NAME) FROM INFORMATION_SCHEMA.COLUMNS"
                           + " WHERE UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)"
                           + " AND UPPER(COLUMN_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "FIELDNAME)";

                // Cria os parametros
                dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", coldConnection.tablename, ParameterDirection.Input, DbType.String));
                dbParameters.Add(this.dbProvider.CreateParameter("FIELDNAME", fieldName, ParameterDirection.Input, DbType.String));


                var dataSet = DataBaseHelper.ExecuteDataSet(connection,
                                                                this.dbTransaction,
                                                                CommandType.Text,
                                                                sql, dbParameters);

                coldExists = Convert.ToInt16(dataSet.Tables[0].Rows[0][0]) > 0 ? true : false;
            }

            return Convert.ToInt16(coldExists) > 0 ? true : false;
        }

        /// <summary>
        /// Updates one column of the first-page row whose key column equals keyValue. Value and key
        /// go through the formatter for their field types, then every single quote is removed and
        /// the key also loses double quotes, so a STRING value ABC formatted as 'ABC' is sent as
        /// ABC and a DOUBLE 1.234,5 as 1234.5. value and keyValue must not be null, since ToString
        /// is called on them.
        /// </summary>
        public override void UpdateField(ColdFieldVO field, object value, string tableName, ColdFieldVO keyField, object keyValue)
        {
            EntryItemVO itemValue = new EntryItemVO();
            itemValue.FieldName = field.databaseName;
            itemValue.QueryValue = value.ToString();
            this.FormatValueToQuerySintax(itemValue, field);

            EntryItemVO itemKey = new EntryItemVO();
            itemKey.FieldName = keyField.databaseName;
            itemKey.QueryValue = keyValue.ToString();
            this.FormatValueToQuerySintax(itemKey, keyField);

            IProvider prov = this.dbProvider;
            IDataParameter paramValue = prov.CreateParameter("@ITEMVALUE", itemValue.QueryValue.Replace("'", ""), ParameterDirection.InputOutput, DbType.String);
            IDataParameter paramKey = prov.CreateParameter("@KEYVALUE", itemKey.QueryValue.Replace("'", "").Replace("\"", ""), ParameterDirection.InputOutput, DbType.String);
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(paramValue);
            dbParameters.Add(paramKey);

            // Only rows with DOCSEQUENCE 1 change, so other pages of a multi-page document keep
            // their old value.
            string sql = "UPDATE " + tableName + " SET " + itemValue.FieldName
                        + " = @ITEMVALUE WHERE " + itemKey.FieldName + " = @KEYVALUE AND DOCSEQUENCE = 1";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters, false);
        }

        /// <summary>
        /// Formata a string para o formato de sintaxe para queries SQL
        /// </summary>
        /// <param name="item"></param>
        /// <param name="operation"></param>
        private String FormatValueToQuerySintax(EntryItemVO item, String operation, string documentTableName, ColdMetadataVO metadata)
        {
            // MASCARAID is matched with exact case here and quoted without doubling inner quotes.
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = "'" + item.QueryValue + "'";
            }
            else
            {
                foreach (ColdFieldVO field in metadata.fields)
                {
                    // After a STRING, BLOB or LONGTEXT match, break leaves only the switch and the
                    // loop goes on over the remaining fields; a second field with the same name
                    // would format the value again.
                    if (item.FieldName.ToUpper() == field.databaseName.ToUpper())
                    {
                        switch (field.type)
                        {
                            case FieldType.STRING:
                            case FieldType.DATETIME:
                                if (field.type == FieldType.DATETIME)
                                {
                                    var fDate = "";
                                    // Search items (QueryItemVO) come in the fixed
                                    // DefaultDateTimeFormat, other entries in the field's
                                    // InputFormat; both are parsed with the pt-BR culture and
                                    // rewritten in DatabaseFormat. A text that does not fit the
                                    // format throws FormatException.
                                    if (item is QueryItemVO)
                                        fDate = DateTime.ParseExact(item.QueryValue, ColdMetadataConstants.DefaultDateTimeFormat, MaskManager.pt_BR).ToString(field.DatabaseFormat);
                                    else
                                        fDate = DateTime.ParseExact(item.QueryValue, field.InputFormat, MaskManager.pt_BR).ToString(field.DatabaseFormat);


                                    item.QueryValue = "'" + fDate + "'";
                                    // Example: operation null returns null, >= returns >=, and =
                                    // returns <=.
                                    return (operation == null || operation.Equals(">=")) ? operation : "<=";
                                }

                                else
                                    item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                                break;
                            case FieldType.DOUBLE:
                                // Whichever of dot and comma comes last is taken as the decimal
                                // separator. In 1.234,56 the last comma follows the last dot, so
                                // dots go and the comma becomes a dot: 1234.56. 1,234.56 just
                                // loses its comma: 1234.56. A value with neither, such as 42,
                                // takes the else branch and stays 42.
                                int lastIndexOfDot = item.QueryValue.LastIndexOf(".");
                                int lastIndexOfComma = item.QueryValue.LastIndexOf(",");
                                if (lastIndexOfDot > lastIndexOfComma)
                                {
                                    item.QueryValue = item.QueryValue.Replace(",", "");
                                }
                                else
                                {
                                    item.QueryValue = item.QueryValue.Replace(".", "");
                                    item.QueryValue = item.QueryValue.Replace(",", ".");
                                }

                                return (operation == null || operation.Equals(">=")) ? operation : "<=";
                            case FieldType.BLOB:
                            case FieldType.LONGTEXT:
                                // Blobs and long texts are quoted with inner quotes doubled, like
                                // strings.
                                item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                                break;
                            case FieldType.INTEGER:
                                // Integers lose dots, dashes and slashes, so a formatted value
                                // such as 1.234-5/6 becomes 123456.
                                item.QueryValue = item.QueryValue.Replace(".", "");
                                item.QueryValue = item.QueryValue.Replace("-", "");
                                item.QueryValue = item.QueryValue.Replace("/", "");
                                return "=";
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the same type rules as the four-argument overload to a field passed in directly,
        /// with no metadata search and no operator returned. field must be non-null unless the name
        /// is MASCARAID. UpdateField uses it for both the new value and the key.
        /// </summary>
        private void FormatValueToQuerySintax(EntryItemVO item, ColdFieldVO field)
        {
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = "'" + item.QueryValue + "'";
            }
            else
            {

                if (field.type == FieldType.DATETIME || field.type == FieldType.STRING)
                {
                    if (field.type == FieldType.DATETIME)
                    {
                        var fDate = "";
                        if (item is QueryItemVO)
                            fDate = DateTime.ParseExact(item.QueryValue, ColdMetadataConstants.DefaultDateTimeFormat, MaskManager.pt_BR).ToString(field.DatabaseFormat);
                        else
                            fDate = DateTime.ParseExact(item.QueryValue, field.InputFormat, MaskManager.pt_BR).ToString(field.DatabaseFormat);

                        item.QueryValue = "'" + fDate + "'";
                    }
                    else
                        item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                }
                else if (field.type == FieldType.DOUBLE)
                {
                    int lastIndexOfDot = item.QueryValue.LastIndexOf(".");
                    int lastIndexOfComma = item.QueryValue.LastIndexOf(",");
                    if (lastIndexOfDot > lastIndexOfComma)
                    {
                        item.QueryValue = item.QueryValue.Replace(",", "");
                    }
                    else
                    {
                        item.QueryValue = item.QueryValue.Replace(".", "");
                        item.QueryValue = item.QueryValue.Replace(",", ".");
                    }
                }
                else if (field.type == FieldType.LONGTEXT || field.type == FieldType.BLOB)
                {
                    item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                }
                else if (field.type == FieldType.INTEGER)
                {
                    item.QueryValue = item.QueryValue.Replace(".", "");
                    item.QueryValue = item.QueryValue.Replace("-", "");
                    item.QueryValue = item.QueryValue.Replace("/", "");
                }
            }
        }

        /// <summary>
        /// Pesquisa o aXML de um CTe no banco de dados pelos seus campos identificadores.
        /// </summary>
        /// <param name="accessKey"></param>
        public override string FindCTeXml(string accessKey)
        {
            // Splits the key into characters 0 to 16, 17 to 33 and 34 to the end, parses each as
            // Int64 and matches them against three columns of the CTE table. A 44-character key
            // gives parts of 17, 17 and 10 digits; 17 digits fit in Int64. The key needs at least
            // 35 characters, all digits, or parsing throws. With no matching row, Convert.ToString
            // turns the null scalar into an empty string.
            Int64 refParam1 = Convert.ToInt64(accessKey.Substring(0, 17)),
                 refParam2 = Convert.ToInt64(accessKey.Substring(17, 17)),
                 refParam3 = Convert.ToInt64(accessKey.Substring(34));

            IProvider prov = this.dbProvider;
            IDataParameter pRefParam1 = prov.CreateParameter("@NREFCT1", refParam1, ParameterDirection.InputOutput, DbType.Int64);
            IDataParameter pRefParam2 = prov.CreateParameter("@NREFCT2", refParam2, ParameterDirection.InputOutput, DbType.Int64);
            IDataParameter pRefParam3 = prov.CreateParameter("@NREFCT3", refParam3, ParameterDirection.InputOutput, DbType.Int64);

            DataBaseParameters dbParameters = new DataBaseParameters();

            dbParameters.Add(pRefParam1);
            dbParameters.Add(pRefParam2);
            dbParameters.Add(pRefParam3);

            string sql = "SELECT XML_Cte FROM CTE WHERE Ide_NrefCT1 = @NREFCT1 AND Ide_NrefCT2 = @NREFCT2 AND ide_NrefCT3 = @NREFCT3";

            return Convert.ToString(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters));
        }

        /// <summary>
        /// Returns up to 5000 rows with OID above initialIndex whose XML_NFE does not start with
        /// the fixed prefix of the LIKE pattern, carrying the XML and document columns that
        /// PrepareAdjustChange rewrites. The OID filter lets a caller continue after a given OID.
        /// </summary>
        public override DataTable FindProcessToAdjust(string tableName, int initialIndex)
        {
            IProvider prov = this.dbProvider;
            IDataParameter pDateStart = prov.CreateParameter("@INDEX", initialIndex, ParameterDirection.InputOutput, DbType.Int32);

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(pDateStart);

            string sql = "SELECT TOP 5000 OID,IDE_ID, XML_NFE, XML_CANC, DOC_NFE, XML_DADOSADIC, XML_AUT FROM " + tableName + " WHERE OID > @INDEX AND XML_NFE not like 'Qlpo%'";

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters, dbProvider).Tables[0];
        }

        public override IDbCommand PrepareAdjustChange(string tableName)
        {
            string query = "UPDATE " + tableName + " SET XML_NFE = @XML_NFE, XML_CANC = @XML_CANC, DOC_NFE = @DOC_NFE, XML_DADOSADIC = @XML_DADOSADIC, XML_AUT = @XML_AUT WHERE OID = @OID";
            return DataBaseHelper.PrepareCommand(this.dbConnection, this.dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Counts the rows sharing an IDE_ID, one per stored page. Convert.ToInt16 throws
        /// OverflowException for counts above 32767.
        /// </summary>
        public override int GetTotalPages(string tableName, string nfe)
        {
            IProvider prov = this.dbProvider;
            IDataParameter pKeyNfe = prov.CreateParameter("@KEYNFE", nfe, ParameterDirection.InputOutput, DbType.String);

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(pKeyNfe);

            string sql = "SELECT Count(OID) FROM " + tableName + " WHERE IDE_ID = @KEYNFE";

            return Convert.ToInt16(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters));
        }

        /// <summary>
        /// Deletes every row with that IDE_ID, all pages together, inside dbTransaction. While the
        /// _EVT table still refers to one of these OIDs through its foreign key, SQL Server rejects
        /// the delete.
        /// </summary>
        public override void Remove(string tableName, string nfe)
        {
            IProvider prov = this.dbProvider;
            IDataParameter pKeyNfe = prov.CreateParameter("@KEYNFE", nfe, ParameterDirection.InputOutput, DbType.String);

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(pKeyNfe);

            string sql = "DELETE FROM " + tableName + " WHERE IDE_ID = @KEYNFE";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, sql, dbParameters, false);
        }

        public override void ExecutePreparedCommand(IDbCommand command, DataBaseParameters parameters)
        {
            // Runs a command from PrepareAdjustChange or PrepareCommandText with the given
            // parameters.
            DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        public override System.Data.IDataParameter CreateInsertLogTextParameter(string fieldName)
        {
            // Creates an input string parameter with a null value, to be filled before a log
            // insert runs.
            return this.dbProvider.CreateParameter(fieldName, null, ParameterDirection.Input, DbType.String);
        }

        public override List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName)
        {
            // Compares metadata fields with the table's columns in both directions,
            // case-insensitively, and returns one message per difference. Columns that
            // CreateMetadataTable adds on its own, such as OID, DOCSEQUENCE, HASHCODE and
            // MASCARAID, are not expected in the metadata. Only names are compared. For a table
            // that does not exist, every metadata field is reported missing.
            List<string> errors = new List<string>();

            DataBaseParameters dbParameters = new DataBaseParameters();
            string sql = "SELECT COLUMN_NAME, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_SCALE FROM INFORMATION_SCHEMA.COLUMNS "
                            + "WHERE UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)";

            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));

            var dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection,
                                                        null,
                                                        CommandType.Text,
                                                        sql, dbParameters, dbProvider);

            // First pass: metadata fields with no column in the table.
            foreach (ColdFieldVO metaField in metaFields)
            {
                bool found = false;
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    string dbColumn = Convert.ToString(row["COLUMN_NAME"]).ToUpper();
                    if (dbColumn == metaField.databaseName.ToUpper())
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    string error = "O campo " + metaField.databaseName + " não está na tabela";
                    errors.Add(error);
                }
            }

            // Second pass: table columns with no metadata field, skipping the generated ones.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                string dbColumn = Convert.ToString(row["COLUMN_NAME"]).ToUpper();
                if (dbColumn == "OID" || dbColumn == "DOCSEQUENCE" || dbColumn == "HASHCODE" || dbColumn == "MASCARAID" || dbColumn == "EXTRADOCS" || dbColumn == "IDE_ID_RELATED"
                    || dbColumn == "IDE_ID_ANNULMENT" || dbColumn == "IDE_ID_SUBSTITUTE")
                    continue;
                bool found = false;
                foreach (ColdFieldVO metaField in metaFields)
                {
                    if (dbColumn == metaField.databaseName.ToUpper())
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    string error = "O campo " + dbColumn + " não está na lista de campos dos metadados";
                    errors.Add(error);
                }
            }

            return errors;
        }

        public override System.Data.DataTable FindIdeIdValues(string tableName, int blockSize, int currBlockPosition, bool useDocSequenceFilter)
        {
            // Returns OID and IDE_ID for one block of rows numbered by OID, blocks counting from
            // 1. With blockSize 1000 and currBlockPosition 2 the rows numbered 1001 to 2000 come
            // back; position 0 gives the range -999 to 0 and no rows. The ROW_NUMBER form is used
            // whatever the server version.
            int rowNumberMin = (blockSize * (currBlockPosition - 1)) + 1;
            int rowNumberMax = currBlockPosition * blockSize;

            StringBuilder query = new StringBuilder("SELECT  * FROM (SELECT OID, IDE_ID,ROW_NUMBER() OVER ");

            // A partir do sql2005 função OVER aceita cláusula ORDER BY
            query.Append("(ORDER BY OID) AS Row");

            query.Append(" FROM " + tableName + " (NOLOCK)");
            if (useDocSequenceFilter) query.Append(" WHERE DOCSEQUENCE = 1");
            query.Append(String.Format(") AS TableWithRowNumbers WHERE  Row >= {0}MIN AND Row <= {0}MAX", this.dbProvider.DBParameterPrefix()));

            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add("MIN", rowNumberMin);
            dbParameters.Add("MAX", rowNumberMax);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters, this.dbProvider).Tables[0];
        }

        public override void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType)
        {
            // Adds one column inside dbTransaction using sqlDataType: AddColumn(T, X, "int", ...)
            // runs ALTER TABLE T ADD X int;.
            string query = "ALTER TABLE " + tableName + " ADD " + columnName + " " + sqlDataType + ";";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query);
        }

        public override void DropColumn(string tableName, string columnName)
        {
            // Drops one column inside dbTransaction; SQL Server refuses while an index or
            // constraint still uses it.
            string query = "ALTER TABLE " + tableName + " DROP COLUMN " + columnName + ";";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query);
        }

        public override void RemoveOldIdeIdIndexes(string tableName, ColdMetadataVO metadata)
        {
            // Drops the tableName_IX index and, for NFe tables, the _nfe_cold_idx03 index that
            // CreateIndexes builds. DROP INDEX fails for an index that does not exist, so both
            // must be present.
            string query = "DROP INDEX " + tableName + "_IX ON " + tableName;
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query);

            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                query = "DROP INDEX " + tableName + "_nfe_cold_idx03 ON " + tableName;
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query);
            }
        }

        public override System.Data.DataTable GetRows(string tableName, long lastId, int querySize)
        {
            // Keyset paging: returns up to querySize rows with OID above lastId in ascending OID
            // order. A caller starting with lastId 0 and querySize 500 gets the first 500 rows,
            // then passes the largest OID it received to get the next batch. querySize is written
            // into the TOP clause as a number.
            string query = String.Format("SELECT TOP {0} OID, IDE_ID, IDE_DEMI, XML_NFE, DOC_NFE, XML_AUT, XML_CANC, DOCSEQUENCE, STATUSNFE FROM {1} WHERE OID > {2}OID ORDER BY OID ASC", querySize, tableName, this.dbProvider.DBParameterPrefix());

            var dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add("OID", lastId);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters, this.dbProvider).Tables[0];
        }
        public override System.Data.DataTable GetSpecificRow(string tableName, string nfeKey)
        {
            // Returns selected columns of the DOCSEQUENCE 1 row for one IDE_ID; the table is empty
            // when there is no such row.
            string query = String.Format("SELECT XML_AUT, XML_CANC, XML_NFE, XML_DADOSADIC, EMIT_CNPJ, IDE_CUF FROM {0} WHERE IDE_ID = {1}NFEKEY AND DOCSEQUENCE = 1", tableName, this.dbProvider.DBParameterPrefix());

            var dbParameters = new DataBaseParameters(this.dbProvider);
            dbParameters.Add("NFEKEY", nfeKey);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters, this.dbProvider).Tables[0];

        }
        public override IDbCommand PrepareCommandText(string commandText)
        {
            // Turns provider-neutral text into SQL Server form by replacing each (paramSintax)
            // token with @: WHERE OID = (paramSintax)OID becomes WHERE OID = @OID. The command is
            // prepared, not run.
            commandText = commandText.Replace("(paramSintax)", "@");
            return DataBaseHelper.PrepareCommand(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, commandText);
        }

        public override void ExecutePreparedCommand(
            IDbCommand command,
            List<JalvaTec.eForms.Services.Business.Cold.ParameterFieldVO> lstParameters, List<object[]> paramsValues)
        {
            // Runs a prepared command once per value array. One parameter per ParameterFieldVO is
            // created first, named @ plus ParameterName, and values are then assigned by position,
            // converted for date and integer types and passed unchanged otherwise. Each array must
            // follow the order of lstParameters and be no longer than it. String dates are read
            // under the thread culture, pt-BR after this class's constructor.
            var dbParameters = new DataBaseParameters(this.dbProvider);

            foreach (var parameter in lstParameters)
            {
                dbParameters.Add(this.dbProvider.CreateParameter("@" + parameter.ParameterName, "", ParameterDirection.Input, parameter.ParamaterType));
            }

            JalvaTec.eForms.Services.Business.Cold.ParameterFieldVO parameterFieldVO;
            foreach (Object[] paramValues in paramsValues)
            {
                int i = 0;
                foreach (Object paramVlaue in paramValues)
                {
                    parameterFieldVO = lstParameters[i];
                    switch (parameterFieldVO.ParamaterType)
                    {
                        case DbType.Date:
                            dbParameters[i].Value = Convert.ToDateTime(paramVlaue);
                            break;
                        case DbType.DateTime:
                            dbParameters[i].Value = Convert.ToDateTime(paramVlaue);
                            break;
                        case DbType.Int16:
                            dbParameters[i].Value = Convert.ToInt16(paramVlaue);
                            break;
                        case DbType.Int32:
                            dbParameters[i].Value = Convert.ToInt32(paramVlaue);
                            break;
                        case DbType.Int64:
                            dbParameters[i].Value = Convert.ToInt64(paramVlaue);
                            break;
                        default:
                            dbParameters[i].Value = paramVlaue;
                            break;
                    }

                    i++;
                }

                // The same parameter objects serve every execution, each time holding the values
                // of the current array.
                DataBaseHelper.ExecutePreparedCommand(command, dbParameters);
            }

        }

        public override IDictionary<string, int> GetColdRows(string documentTableName, DateTime dtFirstDate, DateTime dtLastDate, bool isNfe)
        {
            // Maps document keys to status for first-page rows issued between the two dates, both
            // bounds inclusive. NFe tables use IDE_DEMI and STATUSNFE, others IDE_DHEMI and
            // STATUS_CTE under the STATUSNFE alias so the loop reads one name. Keys are cut to
            // their first 46 characters; a shorter IDE_ID makes Substring throw, and when two rows
            // share those 46 characters the first one read is kept.
            IDictionary<string, int> foundRows = new Dictionary<string, int>();

            StringBuilder sql = new StringBuilder();

            if (isNfe)
            {
                sql.Append("Select IDE_ID, STATUSNFE FROM " + documentTableName);
                sql.Append(" Where IDE_DEMI >= " + this.dbProvider.DBParameterPrefix() + "DATAINI AND IDE_DEMI <= " + this.dbProvider.DBParameterPrefix() + "DATAFIM AND DOCSEQUENCE = 1");
            }
            else
            {
                sql.Append("Select IDE_ID, STATUS_CTE AS STATUSNFE FROM " + documentTableName);
                sql.Append(" Where IDE_DHEMI >= " + this.dbProvider.DBParameterPrefix() + "DATAINI AND IDE_DHEMI <= " + this.dbProvider.DBParameterPrefix() + "DATAFIM AND DOCSEQUENCE = 1");
            }

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("DATAINI", dtFirstDate, ParameterDirection.Input, DbType.DateTime));
            dbParameters.Add(this.dbProvider.CreateParameter("DATAFIM", dtLastDate, ParameterDirection.Input, DbType.DateTime));

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql.ToString(), dbParameters, this.dbProvider);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                if (!foundRows.ContainsKey(Convert.ToString(row["IDE_ID"]).Substring(0, 46)))
                    foundRows.Add(Convert.ToString(row["IDE_ID"]).Substring(0, 46), Convert.ToInt32(row["STATUSNFE"]));
            }

            return foundRows;
        }

        public override List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, List<QueryItemVO> parameters)
        {
            // Loads every page of one document: each parameter adds an equality test on its
            // column, joined with AND, and pages come back ordered by DocSequence. At least one
            // parameter is needed, since the text ends in where before the loop. Every FieldName
            // must be found by FindFieldByDatabaseName. Each distinct mask file is fetched once
            // per call and shared by its pages.
            List<DocumentPage> docs = new List<DocumentPage>();

            StringBuilder query = new StringBuilder("SELECT " + documentFieldName + ", MascaraID FROM " + tableName + " (NOLOCK) where ");
            DataBaseParameters dbParameters = new DataBaseParameters();

            int i = 0;
            foreach (QueryItemVO param in parameters)
            {

                dbParameters.Add(CreateParameterColdFieldBased(metadata.FindFieldByDatabaseName(param.FieldName), param.QueryValue));

                if (i > 0)
                {
                    query.Append(" AND ");
                }
                query.Append(param.FieldName + "=" + this.dbProvider.DBParameterPrefix() + param.FieldName);

                i++;
            }
            query.Append(" ORDER BY DocSequence ASC");

            // Faz a chamada do banco de dados, passando a transação.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters, this.dbProvider);


            IDictionary<string, byte[]> maskFiles = new Dictionary<string, byte[]>();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                DocumentPage page = new DocumentPage();
                page.MaskId = row["MascaraID"].ToString();

                // A mask whose file could not be read is cached as null too, so it is not
                // requested again in this call.
                if (!maskFiles.Keys.Contains(page.MaskId))
                    maskFiles[page.MaskId] = this.RetrieveLayoutFile(page.MaskId);

                page.MaskFileBuffer = maskFiles[page.MaskId];

                page.Content = row[documentFieldName].ToString();
                page.IsFiscalDocument = true;
                docs.Add(page);


            }
            return docs;
        }

        public override bool MigrateColdRegisters(string tableName, DataSet sourceRegisters, DataSet sourceRegistersEvents, IProgressBarAndLogObserver observer, bool compact)
        {
            // Copies source document rows into tableName and, for each, its events. The target
            // column list is the source columns minus OID and IMPORTED, adjusted by document kind
            // and by which optional columns the target has. Per row it decompresses the document
            // XML on first pages, skips pages already present, fills parameters, inserts, and
            // copies events under the new OID. Returns true when the observer asks to stop, false
            // after all rows.
            List<string> listFieldNamesCap = new List<string>();
            foreach (DataColumn column in sourceRegisters.Tables[0].Columns)
            {
                // Column names are upper-cased, and every later comparison uses upper-case names.
                if (column.ColumnName.ToUpper() != "OID" && column.ColumnName.ToUpper() != "IMPORTED")
                    listFieldNamesCap.Add(column.ColumnName.ToUpper());
            }

            bool addTranspIE = false,
                generateMdfe = false,
                fillTranspIE = false,
                addCpf = false,
                addEmitXNome = false,
                addIdeNatop = false,
                addDestXNome = false,
                addDestCnpj = false,
                addIcmsTotalIPI = false,
                addIcmsTotalPIS = false,
                addIcmsTotalCOFINS = false,
                addIcmsTotalVNF = false,
                addIssqnTotalVBC = false,
                addPedidoCompra = false;

            // A STATUSNFE column selects the path that reads XML_NFE and fills optional columns
            // from it; a STATUS_MDFE column selects the XML_MDFE path; otherwise first pages are
            // read from XML_CTE.
            if (listFieldNamesCap.Contains("STATUSNFE"))
            {
                addTranspIE = true;


                // TRANSP_IE missing from the source is added and filled from the IE tag inside
                // transporta.
                if (!listFieldNamesCap.Contains("TRANSP_IE"))
                {
                    listFieldNamesCap.Add("TRANSP_IE");
                    fillTranspIE = true;
                }
            }
            else if (listFieldNamesCap.Contains("STATUS_MDFE"))
            {
                generateMdfe = true;
            }

            // DEST_CPF is added for every kind except MDFe when the source lacks it, and filled
            // from the CPF tag inside dest.
            if (!listFieldNamesCap.Contains("DEST_CPF") && !generateMdfe)
            {
                listFieldNamesCap.Add("DEST_CPF");
                addCpf = true;
            }

            // LEGADO is always in the list and always written as 1.
            if (!listFieldNamesCap.Contains("LEGADO"))
                listFieldNamesCap.Add("LEGADO");

            // Counts columns of the given name on the given table through sys.columns; both names
            // are formatted into the literal. The two templates are identical.
            string checkFieldInTable = "SELECT count(1) FROM sys.columns WHERE Object_ID = Object_ID(N'{0}') AND Name = N'{1}'";
            int fieldInTable = 0;

            string checkDOCFieldInTable = "SELECT count(1) FROM sys.columns WHERE Object_ID = Object_ID(N'{0}') AND Name = N'{1}'";

            fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkDOCFieldInTable, tableName, "VPREST_VTPREST")));
            // VPREST_VTPREST is added only on the CTe path when the target has it and the source
            // lacks it, and dropped when the target lacks it. When it stays in the list its value
            // is always parsed from DOC_CTE, never copied.
            if (fieldInTable > 0 && !listFieldNamesCap.Contains("VPREST_VTPREST") && !addTranspIE && !generateMdfe)
                listFieldNamesCap.Add("VPREST_VTPREST");
            else if (fieldInTable == 0 && listFieldNamesCap.Contains("VPREST_VTPREST"))
                listFieldNamesCap.Remove("VPREST_VTPREST");

            // NFe path: for each optional column, a target column the source lacks is added and
            // filled from the XML, a source column the target lacks is dropped, and one present in
            // both is copied from the row.
            if (addTranspIE)
            {
                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "EMIT_XNOME")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("EMIT_XNOME"))
                {
                    listFieldNamesCap.Add("EMIT_XNOME");
                    addEmitXNome = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("EMIT_XNOME"))
                    listFieldNamesCap.Remove("EMIT_XNOME");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "IDE_NATOP")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("IDE_NATOP"))
                {
                    listFieldNamesCap.Add("IDE_NATOP");
                    addIdeNatop = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("IDE_NATOP"))
                    listFieldNamesCap.Remove("IDE_NATOP");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "DEST_XNOME")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("DEST_XNOME"))
                {
                    listFieldNamesCap.Add("DEST_XNOME");
                    addDestXNome = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("DEST_XNOME"))
                    listFieldNamesCap.Remove("DEST_XNOME");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "DEST_CNPJ")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("DEST_CNPJ"))
                {
                    listFieldNamesCap.Add("DEST_CNPJ");
                    addDestCnpj = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("DEST_CNPJ"))
                    listFieldNamesCap.Remove("DEST_CNPJ");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "TOTAL_ICMSTOT_IPI")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("TOTAL_ICMSTOT_IPI"))
                {
                    listFieldNamesCap.Add("TOTAL_ICMSTOT_IPI");
                    addIcmsTotalIPI = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("TOTAL_ICMSTOT_IPI"))
                    listFieldNamesCap.Remove("TOTAL_ICMSTOT_IPI");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "TOTAL_ICMSTOT_PIS")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("TOTAL_ICMSTOT_PIS"))
                {
                    listFieldNamesCap.Add("TOTAL_ICMSTOT_PIS");
                    addIcmsTotalPIS = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("TOTAL_ICMSTOT_PIS"))
                    listFieldNamesCap.Remove("TOTAL_ICMSTOT_PIS");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "TOTAL_ICMSTOT_COFINS")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("TOTAL_ICMSTOT_COFINS"))
                {
                    listFieldNamesCap.Add("TOTAL_ICMSTOT_COFINS");
                    addIcmsTotalCOFINS = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("TOTAL_ICMSTOT_COFINS"))
                    listFieldNamesCap.Remove("TOTAL_ICMSTOT_COFINS");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "TOTAL_ICMSTOT_VNF")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("TOTAL_ICMSTOT_VNF"))
                {
                    listFieldNamesCap.Add("TOTAL_ICMSTOT_VNF");
                    addIcmsTotalVNF = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("TOTAL_ICMSTOT_VNF"))
                    listFieldNamesCap.Remove("TOTAL_ICMSTOT_VNF");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "TOTAL_ISSQNTOT_VBC")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("TOTAL_ISSQNTOT_VBC"))
                {
                    listFieldNamesCap.Add("TOTAL_ISSQNTOT_VBC");
                    addIssqnTotalVBC = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("TOTAL_ISSQNTOT_VBC"))
                    listFieldNamesCap.Remove("TOTAL_ISSQNTOT_VBC");

                fieldInTable = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldInTable, tableName, "COMPRA_XPED")));
                if (fieldInTable > 0 && !listFieldNamesCap.Contains("COMPRA_XPED"))
                {
                    listFieldNamesCap.Add("COMPRA_XPED");
                    addPedidoCompra = true;
                }
                else if (fieldInTable == 0 && listFieldNamesCap.Contains("COMPRA_XPED"))
                    listFieldNamesCap.Remove("COMPRA_XPED");
            }

            // xml is refreshed only on rows with DOCSEQUENCE 1, so later pages reuse the XML of
            // the last first page read; the source must list each document's first page before its
            // other pages.
            XmlManipulation xmlObject = new XmlManipulation();
            string xml = null;

            foreach (DataRow row in sourceRegisters.Tables[0].Rows)
            {

                Int16 docSeq = Convert.ToInt16(row["DOCSEQUENCE"].ToString());
                if (docSeq == 1)
                {
                    // The stored XML is decompressed and stripped of namespaces; TagSeek then
                    // searches this text by tag names.
                    if (addTranspIE)
                        xml = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(row["XML_NFE"].ToString()));
                    else if (generateMdfe)
                        xml = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(row["XML_MDFE"].ToString()));
                    else
                        xml = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(row["XML_CTE"].ToString()));
                }

                DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
                // The loop below relies on parameters[j] belonging to listFieldNamesCap[j], so
                // CreateInsertSql must add parameters in list order.
                string insertQuery = DataBaseHelper.CreateInsertSql(tableName, listFieldNamesCap, parameters, this.dbProvider.DBParameterPrefix());

                using (IDbCommand command2 = DataBaseHelper.PreparaCommand(this.dbConnection, this.dbTransaction, insertQuery))
                {
                    // Verifica se o usuário cancelou
                    if (observer.Stop)
                        return true; // return true to break

                    string currentDocumentId = row["IDE_ID"].ToString();
                    // A page already stored under the same key and DOCSEQUENCE is skipped;
                    // continue disposes the command and skips the progress increment.
                    if (AccessKeyExists(currentDocumentId, tableName, Convert.ToInt32(row["DOCSEQUENCE"].ToString())))
                    {
                        // Não insere, pois a NFe já existe no Tesseract-Cold
                        continue;
                    }

                    Int64 lastId;
                    for (int j = 0; j < listFieldNamesCap.Count; j++)
                    {
                        string currItem = listFieldNamesCap[j];
                        if (currItem == "TRANSP_IE" & fillTranspIE)
                        {

                            string innerTranspIe = xmlObject.TagSeek(xml, "IE", "transporta");
                            parameters[j].Value = (!String.IsNullOrEmpty(innerTranspIe) ? innerTranspIe : (object)System.DBNull.Value);
                        }
                        else if (currItem == "DEST_CPF" & addCpf)
                        {

                            string tmpCpf = uUtil.FormatCPF(xmlObject.TagSeek(xml, "CPF", "dest"));
                            parameters[j].Value = (!String.IsNullOrEmpty(tmpCpf) ? tmpCpf : (object)System.DBNull.Value);
                        }
                        else if (currItem == "IDE_SERIE" || currItem == "IDE_NNF" || currItem == "IDE_ID")
                        {

                            // IDE_SERIE, IDE_NNF and IDE_ID are not copied but parsed from the
                            // source IDE_ID with its prefix removed: characters 0 to 14, 15 to 29
                            // and 30 to 43, each as Int64. This branch comes before the
                            // compression branch, so these three are never compressed.
                            string noPrefix = row["IDE_ID"].ToString().RemoveDocumentKeyPrefix();
                            switch (currItem)
                            {
                                case "IDE_SERIE":
                                    parameters[j].Value = Convert.ToInt64(noPrefix.Substring(0, 15));
                                    break;
                                case "IDE_NNF":
                                    parameters[j].Value = Convert.ToInt64(noPrefix.Substring(15, 15));
                                    break;
                                case "IDE_ID":
                                    parameters[j].Value = Convert.ToInt64(noPrefix.Substring(30, 14));
                                    break;
                            }
                        }
                        else if (currItem == "LEGADO")
                        {
                            parameters[j].Value = 1;
                        }
                        else if (compact &&
                                    (currItem == "XML_AUT" ||
                                    currItem == "XML_CANC" ||
                                    currItem == "XML_NFE" ||
                                    currItem == "XML_CTE" ||
                                    currItem == "XML_MDFE" ||
                                    currItem == "XML_DADOSADIC" ||
                                    currItem == "DOC_NFE" ||
                                    currItem == "DOC_CTE" ||
                                    currItem == "DOC_MDFE" ||
                                    currItem == "EXTRADOCS") && !row.IsNull(currItem))
                        {
                            parameters[j].Value = JalvaTec.Util.Compression.Compress(row[currItem].ToString(), Encoding.UTF8);
                        }
                        else if (currItem == "TOTAL_ICMSTOT_VNF" & addIcmsTotalVNF)
                        {

                            string icmsTotalVNF = xmlObject.TagSeek(xml, "vNF", "ICMSTot");
                            parameters[j].Value = (!String.IsNullOrEmpty(icmsTotalVNF) ? icmsTotalVNF : (object)System.DBNull.Value);
                        }
                        else if (currItem == "TOTAL_ISSQNTOT_VBC" & addIssqnTotalVBC)
                        {

                            string issqnTotalVBC = xmlObject.TagSeek(xml, "vBC", "ISSQNtot");
                            parameters[j].Value = (!String.IsNullOrEmpty(issqnTotalVBC) ? issqnTotalVBC : (object)System.DBNull.Value);
                        }
                        else if (currItem == "VPREST_VTPREST")
                        {
                            // Takes the text after VPREST_VTPREST) /V( up to the next closing
                            // parenthesis in DOC_CTE; the last match wins. The value is parsed
                            // under the thread culture, pt-BR after the constructor, so 1234,56
                            // becomes 1234.56; with no match the column gets 0.
                            string sRegexp = "(VPREST_VTPREST\\)\\s/V\\()(?<VALOR>[^\\)]*)";
                            Regex regEx = new Regex(sRegexp);
                            MatchCollection mc = regEx.Matches(row["DOC_CTE"].ToString());

                            double result = 0.0;
                            foreach (Match ma in mc)
                            {
                                result = Convert.ToDouble(ma.Groups["VALOR"].ToString());
                            }
                            parameters[j].Value = result;
                        }
                        else if (currItem == "EMIT_XNOME" & addEmitXNome)
                        {

                            string emitXNome = xmlObject.TagSeek(xml, "xNome", "emit");
                            parameters[j].Value = (!String.IsNullOrEmpty(emitXNome) ? emitXNome : (object)System.DBNull.Value);
                        }
                        else if (currItem == "IDE_NATOP" & addIdeNatop)
                        {

                            string ideNatop = xmlObject.TagSeek(xml, "natOp", "ide");
                            parameters[j].Value = (!String.IsNullOrEmpty(ideNatop) ? ideNatop : (object)System.DBNull.Value);
                        }
                        else if (currItem == "DEST_XNOME" & addDestXNome)
                        {

                            string destXNome = xmlObject.TagSeek(xml, "xNome", "dest");
                            parameters[j].Value = (!String.IsNullOrEmpty(destXNome) ? destXNome : (object)System.DBNull.Value);
                        }
                        else if (currItem == "DEST_CNPJ" & addDestCnpj || (currItem == "DEST_CNPJ" && String.IsNullOrWhiteSpace(row[currItem].ToString())))
                        {

                            string destCnpj = uUtil.FormatCNPJ(xmlObject.TagSeek(xml, "CNPJ", "dest"));
                            parameters[j].Value = String.IsNullOrEmpty(destCnpj) ? "0" : destCnpj;
                        }
                        else if (currItem == "TOTAL_ICMSTOT_IPI" & addIcmsTotalIPI)
                        {

                            string icmsTotalIpi = xmlObject.TagSeek(xml, "vIPI", "ICMSTot");
                            parameters[j].Value = (!String.IsNullOrEmpty(icmsTotalIpi) ? icmsTotalIpi : (object)System.DBNull.Value);
                        }
                        else if (currItem == "TOTAL_ICMSTOT_PIS" & addIcmsTotalPIS)
                        {

                            string icmsTotalPis = xmlObject.TagSeek(xml, "vPIS", "ICMSTot");
                            parameters[j].Value = (!String.IsNullOrEmpty(icmsTotalPis) ? icmsTotalPis : (object)System.DBNull.Value);
                        }
                        else if (currItem == "TOTAL_ICMSTOT_COFINS" & addIcmsTotalCOFINS)
                        {

                            string icmsTotalCofins = xmlObject.TagSeek(xml, "vCOFINS", "ICMSTot");
                            parameters[j].Value = (!String.IsNullOrEmpty(icmsTotalCofins) ? icmsTotalCofins : (object)System.DBNull.Value);
                        }
                        else if (currItem == "COMPRA_XPED" & addPedidoCompra)
                        {

                            string compraPed = xmlObject.TagSeek(xml, "xPed", "compra");
                            parameters[j].Value = (!String.IsNullOrEmpty(compraPed) ? compraPed : (object)System.DBNull.Value);
                        }
                        else if (currItem == "MASCARAID")
                        {
                            // MASCARAID is stored upper-cased.
                            parameters[j].Value = row[currItem].ToString().ToUpper();
                        }
                        else
                            parameters[j].Value = row[currItem];
                    } // end for

                    // ExecutePreparedReturnId returns the new row's id, which becomes the OID of
                    // the copied events.
                    lastId = DataBaseHelper.ExecutePreparedReturnId(command2, parameters);

                    // Events of the source OID are copied under the new id; a true result stops
                    // the whole migration.
                    if (MigrateColdEventRegisters(sourceRegistersEvents, tableName, Convert.ToInt64(row["OID"]), lastId, compact, observer))
                        return true;
                } // end using
                observer.IncrementProgressBarValue();
            } // end foreach

            // After a full run the source table's rows are cleared, so the caller's DataSet ends
            // up empty; an early return leaves it as it was.
            sourceRegisters.Tables[0].Rows.Clear();
            // Anula a variável para coletar o Garbage
            sourceRegisters = null;

            return false; // continue, don't break
        }

        public override bool MigrateColdEventRegisters(DataSet sourceRegistersEvents, string tableName, long sourceId, long destId, bool compact, IProgressBarAndLogObserver observer)
        {
            // Copies the events of one source document into tableName_EVT under destId. The column
            // list is the event columns minus EVENTID, IMPORTED, IDE_SERIE, IDE_NNF and IDE_ID,
            // plus LEGADO, which is set to 1. OID is replaced by destId, and with compact
            // XML_PROCEVENTO is compressed as UTF-8. Returns true when the observer asks to stop.
            List<string> listFieldNamesCap = new List<string>();
            foreach (DataColumn column in sourceRegistersEvents.Tables[0].Columns)
            {
                if (column.ColumnName.ToUpper() != "EVENTID" && column.ColumnName.ToUpper() != "IMPORTED" && column.ColumnName.ToUpper() != "IDE_SERIE" && column.ColumnName.ToUpper() != "IDE_NNF" && column.ColumnName.ToUpper() != "IDE_ID")
                {
                    listFieldNamesCap.Add(column.ColumnName.ToUpper());
                }
            }

            if (!listFieldNamesCap.Contains("LEGADO"))
                listFieldNamesCap.Add("LEGADO");

            DataBaseParameters parameters;
            string insertQueryTempTable;

            // DataTable.Select with the filter OID = 42, for source id 42, picks this document's
            // events from the in-memory table.
            DataRow[] rows = sourceRegistersEvents.Tables[0].Select(string.Format("OID = {0}", sourceId));
            foreach (DataRow row in rows)
            {
                parameters = new DataBaseParameters(this.dbProvider);
                insertQueryTempTable = DataBaseHelper.CreateInsertSql(tableName + "_EVT", listFieldNamesCap, parameters, this.dbProvider.DBParameterPrefix());

                // Verifica se o usuário cancelou
                if (observer.Stop)
                    return true; // return true to break

                using (IDbCommand command1 = DataBaseHelper.PreparaCommand(this.dbConnection, this.dbTransaction, insertQueryTempTable))
                {
                    command1.CommandText = insertQueryTempTable;
                    for (int j = 0; j < listFieldNamesCap.Count; j++)
                    {
                        string currItem = listFieldNamesCap[j];

                        if (currItem == "OID")
                            parameters[j].Value = destId;
                        else if (currItem == "LEGADO")
                            parameters[j].Value = 1;
                        else if (compact && currItem == "XML_PROCEVENTO")
                            parameters[j].Value = JalvaTec.Util.Compression.Compress(row[currItem].ToString(), Encoding.UTF8);
                        else
                            parameters[j].Value = row[currItem];
                    } // end for

                    int returnValueTempTable = DataBaseHelper.ExecutePrepared(command1, parameters);
                } // end using
            }

            return false; // continue, don't break
        }

        public override void CreateFileGeneratorTables()
        {
            // Creates the request tables in dependency order: tbRequest, then tbRequestInstance
            // with a foreign key to it, then tbRequestDocument with a foreign key to the instance
            // table, and an index on each foreign-key column. No statement checks for existing
            // objects, so a second call fails at the first CREATE TABLE.
            string createTable = @"CREATE TABLE [tbRequest](
                      [requestId] [bigint] IDENTITY(1,1) NOT NULL,
                      [requestname] [varchar](100) NULL,
                      [coldConnectionId] [bigint] NULL,
                      [requestDate] [datetime] NULL,
                      [finishDate] [datetime] NULL,
                      [username] [varchar](50) NULL,
                      [domain] [varchar](255) NULL,
                      [requestStatus] [tinyint] NULL,
                      [requestData] [varbinary](max) NULL,
                      [requestDistributed] [bit] NULL,
                CONSTRAINT [PK_tbRequest] PRIMARY KEY CLUSTERED
                (
                      [requestId] ASC
                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                ) ON [PRIMARY]";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = @"CREATE TABLE [tbRequestInstance](
                      [requestinstanceid] [bigint] IDENTITY(1,1) NOT NULL,
                      [requestid] [bigint] NULL,
                      [instanceid] [bigint] NULL,
                      [filename] [varchar](255) NULL,
                      [requestInstanceStatus] [tinyint] NOT NULL,
                      [requestData] [varbinary](max) NULL,
                CONSTRAINT [PK_tbRequestInstance] PRIMARY KEY CLUSTERED
                (
                      [requestinstanceid] ASC
                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                ) ON [PRIMARY]";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            // Each foreign key is added WITH CHECK and then enabled by the CHECK CONSTRAINT
            // statement that follows.
            createTable = @"ALTER TABLE [tbRequestInstance]  WITH CHECK ADD  CONSTRAINT [FK_tbRequestInstance_tbRequest] FOREIGN KEY([requestid])
                REFERENCES [tbRequest] ([requestId])";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = @"ALTER TABLE [tbRequestInstance] CHECK CONSTRAINT [FK_tbRequestInstance_tbRequest]";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = @"CREATE TABLE [tbRequestDocument](
                      [requestDocumentId] [bigint] IDENTITY(1,1) NOT NULL,
                      [requestInstanceId] [bigint] NOT NULL,
                      [documentData] [varbinary](max) NOT NULL,
                      [documentId] [bigint] NOT NULL,
                      [fileName] [varchar](255) NOT NULL,
                CONSTRAINT [PK_tbRequestDocument] PRIMARY KEY CLUSTERED
                (
	                [requestDocumentId] ASC
                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                ) ON [PRIMARY]";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = @"ALTER TABLE [tbRequestDocument]  WITH CHECK ADD  CONSTRAINT [FK_tbRequestDocument_tbRequestInstance] FOREIGN KEY([requestInstanceId])
                REFERENCES [tbRequestInstance] ([requestinstanceid])";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = @"ALTER TABLE [tbRequestDocument] CHECK CONSTRAINT [FK_tbRequestDocument_tbRequestInstance]";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            // The index names start with FK_, but they are plain nonclustered indexes on the
            // referencing columns.
            createTable = "CREATE NONCLUSTERED INDEX[FK_TBREQUESTINSTANCE_1] ON [TBREQUESTINSTANCE]([REQUESTID] ASC) WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = "CREATE NONCLUSTERED INDEX [FK_TBREQUESTDOCUMENT_1] ON [TBREQUESTDOCUMENT]([REQUESTINSTANCEID] ASC) WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);
        }

        public override void CreateColdUpdateReportTables()
        {
            // cria a tabela TBCOLDUPDATEREPORT
            string createTable = "CREATE TABLE TBCOLDUPDATEREPORT " +
                          "(ID BIGINT IDENTITY(1,1) NOT NULL," +
                           "TYPEENTRY VARCHAR(20) NOT NULL," +
                           "ERPINTEGRATION VARCHAR(20) NULL," +
                           "DHINTEGRATION DATETIME NULL," +
                           "DHPROCESS DATETIME NULL," +
                           "COLDID BIGINT NOT NULL," +
                           "PROCESSID BIGINT NOT NULL," +
                           "DOCUMENTKEY VARCHAR(44) NOT NULL," +
                           "STATUS SMALLINT NOT NULL," +
                           "KIND SMALLINT NOT NULL," +
                           "STARTDATE DATETIME DEFAULT GETDATE()," +
                           "PRIMARY KEY (ID))";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);

            createTable = "CREATE INDEX IDX_TBCOLDUPDATEREPORT_STATUS ON TBCOLDUPDATEREPORT (Status)";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createTable);
        }

        protected override void CreateIndexes(ColdMetadataVO metadata, string coldTableName)
        {
            // Creates the search indexes for special kinds. NFe and CTe first get a HashCode
            // index, the column ValidateDocumentHashCode filters on; then NFe, CTe, CTeOS and MDFe
            // get their own composite indexes, mostly issue date plus one party column plus
            // LASTINTERACTION. Last, any special kind gets an index on IDE_SERIE, its number
            // column and IDE_ID, the columns AccessKeyExists matches. Plain metadata gets none
            // here, and every named column must exist in the table.
            string createIndex;
            // Number column for the final index; kinds without a branch of their own, such as
            // CTeEntrada, keep IDE_NNF.
            string idenIndex = "IDE_NNF";
            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                createIndex = "create index " + coldTableName + "_nfe_cold_idx01 on " + coldTableName + "(HashCode) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }
            else if(metadata.SpecialKind == SpecialMetadataKind.CTe)
            {
                createIndex = "create index " + coldTableName + "_cte_cold_idx01 on " + coldTableName + "(HashCode) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }

            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                idenIndex = "IDE_NNF";
                // DOCSEQUENCE is in the index only when multiple pages are allowed, the only case
                // in which CreateMetadataTable adds that column.
                if (metadata.AllowMultiplePages)
                    createIndex = "create index " + coldTableName + "_nfe_cold_idx02 on " + coldTableName + "(IDE_NNF, DOCSEQUENCE, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                else
                    createIndex = "create index " + coldTableName + "_nfe_cold_idx02 on " + coldTableName + "(IDE_NNF, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);

                // RemoveOldIdeIdIndexes drops this idx03 index by name.
                createIndex = "create index " + coldTableName + "_nfe_cold_idx03 on " + coldTableName + "(IDE_DEMI, DEST_XNOME, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);

                createIndex = "create index " + coldTableName + "_nfe_cold_idx04 on " + coldTableName + "(IDE_DEMI, IDE_NNF, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);

                createIndex = "create index " + coldTableName + "_nfe_cold_idx05 on " + coldTableName + "(IDE_DEMI, EMIT_CNPJ, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "create index " + coldTableName + "_nfe_cold_idx06 on " + coldTableName + "(IDE_DEMI, DEST_CNPJ, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "create index " + coldTableName + "_nfe_cold_idx07 on " + coldTableName + "(IDE_DEMI, DEST_CPF, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "create index " + coldTableName + "_nfe_cold_idx08 on " + coldTableName + "(IDE_DEMI, IDE_FINNFE, LASTINTERACTION) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.CTe)
            {
                idenIndex = "IDE_NCT";
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx02 on " + coldTableName + " (IDE_NCT ASC,DocSequence ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx03 ON " + coldTableName + " (IDE_DHEMI ASC,DEST_XNOME ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx04 ON " + coldTableName + " (IDE_DHEMI ASC,IDE_NCT ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx05 ON " + coldTableName + " (IDE_DHEMI ASC,EMIT_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx06 ON " + coldTableName + " ( IDE_DHEMI ASC,DEST_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx07 ON " + coldTableName + " (IDE_DHEMI ASC, DEST_CPF ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx08 ON " + coldTableName + " (IDE_DHEMI ASC,EXPED_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx09 ON " + coldTableName + " (IDE_DHEMI ASC,RECEB_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx10 ON " + coldTableName + " (IDE_DHEMI ASC,TOMADOR_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.CTeOS)
            {
                idenIndex = "IDE_NCT";
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx02 on " + coldTableName + " (IDE_NCT ASC,DocSequence ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx03 ON " + coldTableName + " (IDE_DHEMI ASC,IDE_NCT ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx04 ON " + coldTableName + " (IDE_DHEMI ASC,EMIT_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx05 ON " + coldTableName + " (IDE_DHEMI ASC,TOMADOR_CNPJ ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_cte_cold_idx06 ON " + coldTableName + " (IDE_DHEMI ASC, EMIT_IE ASC,LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
            {
                idenIndex = "IDE_NMDF";
                // MDFe builds its HashCode index inside its own branch.
                createIndex = "create index " + coldTableName + "_mdfe_cold_idx01 on " + coldTableName + "(HashCode) WITH (FILLFACTOR = 90)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_mdfe_cold_idx02 on " + coldTableName + " (IDE_NMDF ASC, DocSequence ASC, LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_mdfe_cold_idx03 ON " + coldTableName + " (IDE_DHEMI ASC, IDE_NMDF ASC, LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_mdfe_cold_idx04 ON " + coldTableName + " (IDE_DHEMI ASC, EMIT_CNPJ ASC, LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
                createIndex = "CREATE NONCLUSTERED INDEX " + coldTableName + "_mdfe_cold_idx05 ON " + coldTableName + " (IDE_DHEMI ASC, EMIT_IE ASC, LASTINTERACTION ASC)" +
                                "WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF," +
                                "IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON," +
                                "ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON [PRIMARY]";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }

            if (metadata.SpecialKind != SpecialMetadataKind.None)
            {
                // FILLFACTOR 95 leaves less free space than the 90 of the other indexes. For an
                // NFe table named NFE this creates IDX_NFE_ideid on IDE_SERIE, IDE_NNF and IDE_ID.
                createIndex = "create index IDX_" + coldTableName + "_ideid on " + coldTableName + "(IDE_SERIE, " + idenIndex + ", IDE_ID) WITH (FILLFACTOR = 95)";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, createIndex);
            }
        }

        private bool IndexExists(string columnName, string tableName)
        {
            // Returns true when some index other than a heap has columnName as its first key
            // column; included columns do not count. The query counts key columns per index and
            // keeps the narrowest such index. A table without such an index, or any error, yields
            // false.
            try
            {
                var query = @"SELECT  TOP 1 ColumnsCount = COUNT(*)
                FROM sys.index_columns AS ic
                     INNER JOIN sys.indexes AS i
                         ON ic.[object_id] = i.[object_id]
                            AND ic.index_id = i.index_id
                        INNER JOIN sys.columns AS c
                            ON ic.[object_id] = c.[object_id]
                            AND ic.column_id = c.column_id
                WHERE ic.[object_id] = OBJECT_ID(@TABLENAME)
                AND i.[type] != 0
                AND ic.is_included_column = 0
                GROUP BY i.index_id
                HAVING  COUNT(CASE WHEN c.Name = @COLUMNNAME AND ic.key_ordinal = 1 THEN 1 END) > 0
                ORDER BY ColumnsCount;";

                DataBaseParameters dbParameters = new DataBaseParameters();
                dbParameters.Add(dbProvider.CreateParameter("@TABLENAME", tableName, ParameterDirection.Input, DbType.String));
                dbParameters.Add(dbProvider.CreateParameter("@COLUMNNAME", columnName, ParameterDirection.Input, DbType.String));

                var colunas = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParameters, dbProvider);

                if (colunas.Tables[0].Rows.Count > 0)
                    return Convert.ToInt16(colunas.Tables[0].Rows[0][0]) > 0;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }       
    }
}

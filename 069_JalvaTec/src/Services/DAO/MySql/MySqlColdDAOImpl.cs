/*
 * MySQL (MariaDB) form of the Cold DAO. It reads reports, requests and search pages, inserts
 * documents, checks the schema catalogue and builds the cold tables with their companion tables
 * and the Mascaras layout store. Every statement runs on the base DAO's dbConnection and
 * dbTransaction, and dbProvider supplies the parameter prefix. Creation has an order: Mascaras
 * (CreateBasicDBStructure) comes before any cold table that references it, a cold table comes
 * before its _EVT table, and _EVT comes before _COMP. Incoming values pass through
 * FormatValueToQuerySintax, which rewrites them in place into quoted query syntax. Insert then
 * unquotes them again so it can bind them as parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.Masks;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Cold DAO: the shared SQL of AbstractColdDAOImpl, with MySQL forms of
    /// the provider-specific reads and writes (pages by LIMIT/OFFSET, ids by LAST_INSERT_ID, the
    /// catalogue of the current schema).
    /// </summary>
    public class MySqlColdDAOImpl : AbstractColdDAOImpl, IColdDAO
    {
        /// <summary>
        /// The report query of a Cold request (its paging added by the request distributor), with the newest-event
        /// subqueries of the cover and CT-e reports closed by LIMIT 1 where the shared text uses TOP 1.
        /// </summary>
        public new ReportQueryVO GetQueryToGenerateReportCSV(bool needOffSet, string reportType, List<QueryItemVO> queryParameters, List<ColdPermission> permissionList,
            ColdConnectionVO con, ColdMetadataVO metadata, string fieldSort, ManifestationDocumentFilter manifestationDocumentFilter, bool includeExtraColumns)
        {
            // The shared builder does all the work; this form only changes the text of the query
            // it returns.
            ReportQueryVO query = base.GetQueryToGenerateReportCSV(needOffSet, reportType, queryParameters, permissionList, con, metadata, fieldSort, manifestationDocumentFilter, includeExtraColumns);
            // The check covers the case where the shared builder returns no query for the request.
            // In that case null goes back to the caller unchanged.
            if (query != null)
                query.Query.Text = MySqlSqlForms.LimitForTop(query.Query.Text);
            return query;
        }

        /// <summary>
        /// A user's requests whose names begin and end with the CPF/CNPJ, returned without it: the shared
        /// query with its LIKE pattern built by CONCAT where the shared text uses T-SQL's '+' (the
        /// interface is implemented again so IColdDAO callers reach this form).
        /// </summary>
        public new List<ColdRequestVO> FindAllDownloadRequestByUser(JalvaTec.eForms.Services.Business.User.ColdUserEntityDTO user, string cpfCnpjUser)
        {
            // The replace removes every occurrence of the CPF/CNPJ from the returned name. For
            // example, with cpfCnpjUser "123", a stored name "123report123" matches
            // CONCAT('123','%','123') and comes back as "report".
            string sql = @"SELECT REQUESTID, replace(REQUESTNAME, {0}CPFCNPJUSER, '') REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED
                           FROM TBREQUEST WHERE (USERNAME = {0}USERNAME OR USERNAME = {0}IDASUSERNAME) AND DOMAIN = {0}DOMAIN AND REQUESTNAME LIKE CONCAT({0}CPFCNPJUSER, '%', {0}CPFCNPJUSER) ORDER BY REQUESTID";
            // Fills each {0} with the provider's prefix, so the same placeholder names work with
            // any prefix.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("USERNAME", user.UserName);
            // A request counts as the user's when it was stored under either the user name or the
            // user's id in text form.
            param.Add("IDASUSERNAME", user.Id.ToString());
            param.Add("DOMAIN", user.Domain);
            param.Add("CPFCNPJUSER", cpfCnpjUser);

            // The whole result is loaded into a DataSet. The first table holds the rows, ordered
            // by REQUESTID.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param, dbProvider);
            List<ColdRequestVO> coldDRVOList = new List<ColdRequestVO>();
            // The shared FillColdRequestVO maps each row, so the column list above must keep the
            // names it reads.
            foreach (DataRow row in ds.Tables[0].Rows)
                coldDRVOList.Add(FillColdRequestVO(row));
            return coldDRVOList;
        }

        /// <summary>
        /// The id the last insert on this connection generated, so it must run right after that insert.
        /// </summary>
        public override long GetJustInsertedEventId(string tableName, long oid)
        {
            // LAST_INSERT_ID is kept per connection in MySQL. It therefore has to run on the same
            // dbConnection as the insert, and before any other auto-increment insert on that
            // connection.
            return GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT LAST_INSERT_ID()"));
        }

        /// <summary>
        /// Inserts the formatted values as parameters; returns the sizes of the XML and document fields.
        /// </summary>
        public override string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata)
        {
            // Collects a readable note of the sizes of the large XML and document fields. The note
            // is returned to the caller; it is not stored.
            string parameterSize = "";
            string prefix = this.dbProvider.DBParameterPrefix();
            StringBuilder fields = new StringBuilder("(");
            StringBuilder values = new StringBuilder("VALUES(");
            DataBaseParameters dbParameters = new DataBaseParameters();

            int i = 0;
            foreach (EntryItemVO item in parameters)
            {
                // This call rewrites item.QueryValue in place. After Insert, the caller's items
                // hold the quoted, database-format value.
                FormatValueToQuerySintax(item, metadata);
                // Commas go before every item except the first, so the field list and the
                // placeholder list stay aligned.
                if (i > 0)
                {
                    fields.Append(",");
                    values.Append(",");
                }

                fields.Append(item.FieldName);
                // Placeholders are numbered by position (PARAM_0, PARAM_1, ...). The n-th field
                // always pairs with the n-th parameter.
                values.Append(prefix + "PARAM_" + i);
                // The quotes the formatter put around the value go; doubled quotes inside it become single again.
                string rawValue = (item.QueryValue.Length >= 2 && item.QueryValue.StartsWith("'") && item.QueryValue.EndsWith("'")) ? item.QueryValue.Substring(1, item.QueryValue.Length - 2).Replace("''", "'") : item.QueryValue;
                // Every value is bound as a string, whatever the column type. The server converts
                // the text to the column's type.
                dbParameters.Add(this.dbProvider.CreateParameter("PARAM_" + i, rawValue, ParameterDirection.Input, DbType.String));

                if (item.FieldName == "XML_AUT" || item.FieldName == "XML_NFE" ||
                    item.FieldName == "XML_CTE" || item.FieldName == "DOC_NFE" || item.FieldName == "DOC_CTE")
                {
                    // The length is that of the formatted value, quotes included. A string field
                    // holding "abc" is reported as 5 characters, because it was formatted to
                    // "'abc'".
                    parameterSize += item.FieldName + ": " + item.QueryValue.Length + " caracteres. >> ";
                }
                i++;
            }

            // With fields F1 and F2, this yields "INSERT INTO T(F1,F2) VALUES(pPARAM_0,pPARAM_1)",
            // where p is the provider prefix. StringBuilder concatenation calls ToString on both
            // builders.
            string query = "INSERT INTO " + documentTableName + fields.Append(") ") + values.Append(")");
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters, false);
            return parameterSize;
        }

        protected override DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort)
        {
            // Only OID is selected. These ids are what the paged or full export later passes back
            // to the IN-list query.
            StringBuilder query = new StringBuilder("SELECT OID FROM " + documentTableName);
            // No ORDER BY is added, so the ids come back in whatever order the server gives.
            if (!String.IsNullOrEmpty(whereClause)) query.Append(" WHERE " + whereClause);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters, this.dbProvider);
        }

        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, List<long> idsToExport)
        {
            // The ids are joined into the statement as literals: [5, 9, 12] gives "OID IN
            // (5,9,12)". The list needs at least one id, because "IN ()" is not valid SQL.
            string query = string.Format("SELECT {0} FROM {1} WHERE OID IN ({2})",
                string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName, string.Join(",", idsToExport));

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters, this.dbProvider);
        }

        /// <summary>
        /// One page of a search; actualPag is 1-based and 0 is taken as 1. A sort without a direction
        /// gets one: the primary key descending, any other column ascending.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            // For example, with primary key OID, a sort of "OID" becomes "OID DESC", "NOME"
            // becomes "NOME ASC", and "NOME DESC" is left as it is.
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
                fieldSort = fieldPrimaryKey == fieldSort ? fieldSort + " DESC" : fieldSort + " ASC";

            // Page 0 is read as page 1, so the OFFSET computed below is never negative for that
            // input.
            if (actualPag == 0)
                actualPag = 1;

            // When the manifestation join is added, "*" also returns the joined columns EVENTID,
            // EVENTOID and MANIFESTACAO.
            StringBuilder query = new StringBuilder(string.Format("SELECT {0} FROM {1}",
                string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName));

            // The document's latest manifestation event (TPEVENTO 2 to 5), as on the other engines.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With)
                query.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");

            // The caller's where clause comes after any join and before the "without
            // manifestation" condition.
            if (!String.IsNullOrEmpty(whereClause)) query.Append(" WHERE " + whereClause);

            // The word chosen depends on whether a WHERE was already written: " WHERE" if none, "
            // AND" otherwise.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without)
                query.Append((String.IsNullOrEmpty(whereClause) ? " WHERE" : " AND") + " OID NOT IN (SELECT OID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)");

            // LIMIT and OFFSET are bound as parameters named max and min, not written into the
            // text.
            query.AppendFormat(" ORDER BY {0} LIMIT {1}max OFFSET {1}min", fieldSort, this.dbProvider.DBParameterPrefix());
            // Worked example: sizePag 50 and actualPag 3 give OFFSET 100 and LIMIT 50, which are
            // rows 101 to 150.
            dbParameters.Add("min", sizePag * (actualPag - 1));
            dbParameters.Add("max", sizePag);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters, this.dbProvider);
        }

        public override IDataParameter CreateInsertLogTextParameter(string fieldName)
        {
            return this.dbProvider.CreateParameter(fieldName, null, ParameterDirection.Input, DbType.String);
        }

        /// <summary>
        /// Tables of the current schema only, case-insensitively.
        /// </summary>
        public override bool FindTable(string tableName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));
            string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters)) > 0;
        }

        public override bool ColumnExists(string tableName, string fieldName)
        {
            string prefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("FIELDNAME", fieldName, ParameterDirection.Input, DbType.String));
            string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE()" +
                         " AND UPPER(TABLE_NAME) = UPPER(" + prefix + "TABLENAME) AND UPPER(COLUMN_NAME) = UPPER(" + prefix + "FIELDNAME)";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters)) > 0;
        }

        /// <summary>
        /// Takes the SQL Server type, which MariaDB reads for the types the callers pass (VARCHAR(n), INT...).
        /// </summary>
        public override void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType)
        {
            // For example, "VARCHAR(50)" gives "ALTER TABLE T ADD COL VARCHAR(50)". Only the SQL
            // Server type reaches this statement.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, "ALTER TABLE " + tableName + " ADD " + columnName + " " + sqlDataType);
        }

        public override int CountMetadataRows(string tablename)
        {
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT COUNT(*) FROM " + tablename));
        }

        /// <summary>
        /// The layouts (masks) table the cold tables refer to; created only if missing.
        /// </summary>
        public override void CreateBasicDBStructure()
        {
            // Nome is both the key that cold tables' MascaraID references and the key
            // RetrieveLayoutFile looks up. LONGBLOB holds the layout file itself.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE TABLE IF NOT EXISTS Mascaras (Nome VARCHAR(50) NOT NULL PRIMARY KEY, Arquivo LONGBLOB NOT NULL, Data DATETIME NOT NULL, Descricao VARCHAR(255))");
        }

        public override void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            string prefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("Nome", documentLayout.Name, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("Arquivo", documentLayout.FileBuffer, ParameterDirection.Input, DbType.Binary));
            dbParameters.Add(this.dbProvider.CreateParameter("Data", documentLayout.Date, ParameterDirection.Input, DbType.DateTime));
            // A null description is stored as an empty string, so layouts saved here read back
            // with Descricao "" rather than null.
            dbParameters.Add(this.dbProvider.CreateParameter("Descricao", documentLayout.Description ?? string.Empty, ParameterDirection.Input, DbType.String));
            // A second layout with an existing Nome fails on the primary key.
            // ValidateDocumentLayoutInsert tells whether the name is still free.
            string sql = string.Format("INSERT INTO Mascaras (Nome, Arquivo, Data, Descricao) VALUES ({0}Nome, {0}Arquivo, {0}Data, {0}Descricao)", prefix);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters, false);
        }

        /// <summary>
        /// layoutID is the layout name (Nome); null when no layout has that name.
        /// </summary>
        public override byte[] RetrieveLayoutFile(object layoutID)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("ID", layoutID, ParameterDirection.Input, DbType.String));
            string sql = "SELECT Arquivo FROM Mascaras WHERE Nome = " + this.dbProvider.DBParameterPrefix() + "ID";
            return DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters) as byte[];
        }

        /// <summary>
        /// The table of a metadata XML, as the SQL Server form builds it: an OID key, one column per
        /// distinct databasename, the extra columns of the special kinds, HashCode and MascaraID, then
        /// the indexes. blob and longtext fields become LONGTEXT.
        /// </summary>
        public override void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages)
        {
            XmlDocument doc = new XmlDocument();
            // metadataFile is the XML text itself, not a path, so it is read through a
            // StringReader.
            doc.Load(new StringReader(metadataFile));
            XmlElement element = doc.DocumentElement;

            StringBuilder query = new StringBuilder();
            StringBuilder identifierFieldOrder = new StringBuilder();
            // Remembers the column names already written. A later field with the same databasename
            // is skipped whole, including its identifier flag.
            HashSet<string> dbNames = new HashSet<string>();

            // OID is the auto-increment key that the _EVT table's foreign key and the OID searches
            // rely on.
            query.AppendLine("CREATE TABLE " + tableName + "(OID BIGINT AUTO_INCREMENT PRIMARY KEY NOT NULL");

            // Every field node must have databasename, fieldkind, size, required and isidentifier
            // attributes. size is read even for kinds that do not use it.
            foreach (XmlNode field in element["fields"].ChildNodes)
            {
                string dbName = field.Attributes["databasename"].Value;
                if (!dbNames.Add(dbName))
                    continue;

                string fieldKind = field.Attributes["fieldkind"].Value;
                string size = field.Attributes["size"].Value;
                // NOT NULL is used only for the exact lowercase text "true". isidentifier, by
                // contrast, is compared without regard to case.
                string required = field.Attributes["required"].Value == "true" ? "NOT NULL" : "NULL";

                string type = null;
                if (fieldKind == "integer") type = "INT";
                if (fieldKind == "string") type = "VARCHAR(" + size + ")";
                if (fieldKind == "blob" || fieldKind == "longtext") type = "LONGTEXT";
                if (fieldKind == "datetime") type = "DATETIME";
                // For example, a double field with size 15 and decimal 2 becomes DECIMAL(15,2).
                if (fieldKind == "double") type = "DECIMAL(" + size + "," + field.Attributes["decimal"].Value + ")";

                // Each column line starts with a comma, because OID is already the first column.
                // Example: ",VALOR DECIMAL(15,2) NOT NULL".
                query.AppendLine("," + dbName + " " + type + " " + required);

                // Identifier fields, in XML order, make up one composite index. CHAVE then SERIE
                // gives "CHAVE ASC,SERIE ASC".
                if (field.Attributes["isidentifier"].Value.ToUpper() == "TRUE")
                {
                    if (identifierFieldOrder.Length > 0)
                        identifierFieldOrder.Append(",");
                    identifierFieldOrder.Append(dbName + " ASC");
                }
            }

            // Existing and single-page inserts get 1, which is the page UpdateField targets.
            if (allowMultiplePages)
                query.AppendLine(",DocSequence SMALLINT NOT NULL DEFAULT 1");

            // The XML is parsed a second time as metadata, because the loop above reads only raw
            // attributes and not the special kind.
            var metadataObj = new ColdMetadataVO();
            metadataObj.LoadFields(metadataFile, false);
            // Special kinds also keep their related documents and related ids; CTe adds annulment
            // and substitute ids as well.
            if (metadataObj.SpecialKind != SpecialMetadataKind.None) query.Append(",EXTRADOCS LONGTEXT, IDE_ID_RELATED VARCHAR(48)");
            if (metadataObj.SpecialKind == SpecialMetadataKind.CTe) query.Append(",IDE_ID_ANNULMENT VARCHAR(48), IDE_ID_SUBSTITUTE VARCHAR(48)");
            // The foreign key to Mascaras(Nome) means Mascaras must exist first, and each row's
            // MascaraID must name a stored layout.
            if (metadataObj.SpecialKind != SpecialMetadataKind.CTeEntrada)
                query.Append(",HashCode INTEGER NOT NULL, MascaraID VARCHAR(50) NOT NULL, FOREIGN KEY(MascaraID) REFERENCES Mascaras(Nome)");
            query.AppendLine(")");

            // In MySQL and MariaDB, CREATE TABLE commits implicitly. If a later index or step
            // fails, this table is left in place.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString());

            // Only tables with no special kind get the identifier index (tableName_IX, which
            // RemoveOldIdeIdIndexes drops); the special kinds get theirs from CreateIndexes.
            if (metadataObj.SpecialKind == SpecialMetadataKind.None && identifierFieldOrder.Length > 0)
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                    "CREATE INDEX " + tableName + "_IX ON " + tableName + " (" + identifierFieldOrder + ")");

            // The shared CreateIndexes runs for every kind, after the table and any identifier
            // index exist.
            CreateIndexes(metadataObj, tableName);
        }

        /// <summary>
        /// Adds the fields of the altered metadata to its table in MariaDB's form (one ADD of a column list; the
        /// types as CreateMetadataTable gives them), with DocSequence (1 for the rows already there) when the
        /// metadata allows several pages.
        /// </summary>
        public override void AlterMetadataTable(string metadataFile, ColdMetadataVO alterMetadata)
        {
            var columns = new List<string>();
            foreach (ColdFieldVO field in alterMetadata.fields)
            {
                // The enum name is lowercased to match the XML kind names: FieldType.DATETIME
                // becomes "datetime".
                string fieldKind = field.type.ToString().ToLowerInvariant();
                string type = null;
                if (fieldKind == "integer") type = "INT";
                if (fieldKind == "string") type = "VARCHAR(" + field.size + ")";
                if (fieldKind == "blob" || fieldKind == "longtext") type = "LONGTEXT";
                if (fieldKind == "datetime") type = "DATETIME";
                if (fieldKind == "double") type = "DECIMAL(" + field.size + "," + field.Decimal + ")";
                // No NULL or NOT NULL is given, so the new columns accept NULL. Rows already in
                // the table get NULL in them.
                columns.Add(field.databaseName + " " + type);
            }

            if (alterMetadata.AllowMultiplePages)
                columns.Add("DocSequence SMALLINT NOT NULL DEFAULT 1");

            // All additions go in one statement. Example: "ALTER TABLE T ADD (A INT, B
            // VARCHAR(20))".
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "ALTER TABLE " + alterMetadata.tablename + " ADD (" + string.Join(", ", columns) + ")");
        }

        /// <summary>
        /// The differences between the metadata's fields and the table's columns in the current database, in the
        /// SQL Server form's messages: each field the table lacks, each column (but the table's own) no field names.
        /// </summary>
        public override List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));
            string sql = "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)";
            // Only the current schema is read, matching the table name without regard to case.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters);

            var columns = new List<string>();
            // Names are upper-cased, so the comparisons below ignore case on both sides.
            foreach (DataRow row in dataSet.Tables[0].Rows)
                columns.Add(Convert.ToString(row["COLUMN_NAME"]).ToUpper());

            var errors = new List<string>();
            // First direction: metadata fields that have no column in the table.
            foreach (ColdFieldVO metaField in metaFields)
                if (!columns.Contains(metaField.databaseName.ToUpper()))
                    errors.Add("O campo " + metaField.databaseName + " não está na tabela");

            // Columns the table builder adds on its own. They are exempt from the second check,
            // and they are upper-case because the column list was upper-cased.
            var ownColumns = new[] { "OID", "DOCSEQUENCE", "HASHCODE", "MASCARAID", "EXTRADOCS", "IDE_ID_RELATED", "IDE_ID_ANNULMENT", "IDE_ID_SUBSTITUTE" };
            // Second direction: table columns that no metadata field names.
            foreach (string column in columns)
                if (Array.IndexOf(ownColumns, column) < 0 && !metaFields.Exists(x => x.databaseName.ToUpper() == column))
                    errors.Add("O campo " + column + " não está na lista de campos dos metadados");

            // An empty list means the metadata and the table agree.
            return errors;
        }

        /// <summary>
        /// tableName_EVT, with a foreign key to the cold table's OID, so the cold table must exist first.
        /// </summary>
        public override void CreateEventTable(string coldTableName)
        {
            // EVENTID auto-increments, so GetJustInsertedEventId returns it right after an event
            // insert. The foreign key requires the cold table to exist already.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE TABLE " + coldTableName + "_EVT (EVENTID BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, OID BIGINT NOT NULL, XML_PROCEVENTO LONGTEXT NOT NULL, " +
                "TPEVENTO TINYINT NOT NULL, NSEQ TINYINT NOT NULL, NPROT BIGINT NOT NULL, DHREGEVENTO DATETIME NOT NULL, " +
                "CONSTRAINT FK_" + coldTableName + "_EVT_1 FOREIGN KEY (OID) REFERENCES " + coldTableName + " (OID))");
            // Index for reading a document's events by OID.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE INDEX IX_" + coldTableName + "_EVT_1 ON " + coldTableName + "_EVT (OID)");
            // This index holds the three columns that the manifestation subqueries of
            // ExecuteColdSearchQuery read: TPEVENTO, EVENTID and OID.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE INDEX IX_" + coldTableName + "_EVT_2 ON " + coldTableName + "_EVT (TPEVENTO, EVENTID, OID)");
        }

        public override string CreateNullifyTableScript(string coldTableName)
        {
            // The script is returned as text so it can be shown or run elsewhere;
            // CreateNullifyTable runs it here. The CNPJ is kept both as a number and as text.
            return "CREATE TABLE " + coldTableName + "_INUT (ID BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, CUF SMALLINT NOT NULL, YEAR SMALLINT NOT NULL, " +
                   "CNPJ BIGINT NOT NULL, MODEL SMALLINT NOT NULL, SERIE INT NOT NULL, NNFINI INT NOT NULL, NNFFIN INT NOT NULL, XJUST VARCHAR(255) NOT NULL, " +
                   "DHRECEIVE DATETIME NOT NULL, NPROT BIGINT NOT NULL, XML_INUT LONGTEXT NOT NULL, CNPJ_STR VARCHAR(14))";
        }

        public override void CreateNullifyTable(string coldTableName)
        {
            // Runs the same script that CreateNullifyTableScript returns, so the two never differ.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, CreateNullifyTableScript(coldTableName));
        }

        /// <summary>
        /// tableName_COMP and its foreign key to the _EVT table (EVENTID may stay null).
        /// </summary>
        public override string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            // For table NFE, this builds NFE_COMP with the constraint FK_NFE_TBNFE. NFE_EVT must
            // already exist.
            return "CREATE TABLE " + coldTableName + "_COMP (ID BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, EVENTID BIGINT NULL, COMP LONGBLOB NOT NULL, " +
                   "CONSTRAINT FK_" + coldTableName + "_TB" + coldTableName + " FOREIGN KEY (EVENTID) REFERENCES " + coldTableName + "_EVT (EVENTID))";
        }

        public override void CreateDeliveryReceiptTable(string coldTableName)
        {
            // Runs the script from CreateDeliveryReceiptTableScript, after CreateEventTable.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, CreateDeliveryReceiptTableScript(coldTableName));
        }
        /// <summary>
        /// The file generator's request tables (tbRequest, tbRequestInstance, tbRequestDocument) with
        /// their keys; no existence checks, so a second run fails.
        /// </summary>
        public override void CreateFileGeneratorTables()
        {
            // The order matters: tbRequestInstance references tbRequest, and tbRequestDocument
            // references tbRequestInstance.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE TABLE tbRequest (requestId BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, requestname VARCHAR(100) NULL, coldConnectionId BIGINT NULL, " +
                "requestDate DATETIME NULL, finishDate DATETIME NULL, username VARCHAR(50) NULL, domain VARCHAR(255) NULL, requestStatus TINYINT NULL, " +
                "requestData LONGBLOB NULL, requestDistributed BIT NULL)");
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE TABLE tbRequestInstance (requestinstanceid BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, requestid BIGINT NULL, instanceid BIGINT NULL, " +
                "filename VARCHAR(255) NULL, requestInstanceStatus TINYINT NOT NULL, requestData LONGBLOB NULL, " +
                "CONSTRAINT FK_tbRequestInstance_tbRequest FOREIGN KEY (requestid) REFERENCES tbRequest (requestId))");
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE TABLE tbRequestDocument (requestDocumentId BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, requestInstanceId BIGINT NOT NULL, " +
                "documentData LONGBLOB NOT NULL, documentId BIGINT NOT NULL, fileName VARCHAR(255) NOT NULL, " +
                "CONSTRAINT FK_tbRequestDocument_tbRequestInstance FOREIGN KEY (requestInstanceId) REFERENCES tbRequestInstance (requestinstanceid))");
        }

        /// <summary>
        /// TBCOLDUPDATEREPORT; STARTDATE defaults to the insert time.
        /// </summary>
        public override void CreateColdUpdateReportTables()
        {
            // DOCUMENTKEY holds up to 44 characters. The STATUS index below serves lookups by
            // status.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE TABLE TBCOLDUPDATEREPORT (ID BIGINT AUTO_INCREMENT NOT NULL, TYPEENTRY VARCHAR(20) NOT NULL, ERPINTEGRATION VARCHAR(20) NULL, " +
                "DHINTEGRATION DATETIME NULL, DHPROCESS DATETIME NULL, COLDID BIGINT NOT NULL, PROCESSID BIGINT NOT NULL, DOCUMENTKEY VARCHAR(44) NOT NULL, " +
                "STATUS SMALLINT NOT NULL, KIND SMALLINT NOT NULL, STARTDATE DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (ID))");
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text,
                "CREATE INDEX IDX_TBCOLDUPDATEREPORT_STATUS ON TBCOLDUPDATEREPORT (STATUS)");
        }
        public override bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("LAYOUTNAME", documentLayout.Name, ParameterDirection.Input, DbType.String));
            string sql = "SELECT COUNT(*) FROM Mascaras WHERE Nome = " + this.dbProvider.DBParameterPrefix() + "LAYOUTNAME";
            // True means the name is free, meaning no stored layout has it.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters)) <= 0;
        }

        public override void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {
            string prefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("Nome", documentLayout.Name, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("Arquivo", documentLayout.FileBuffer, ParameterDirection.Input, DbType.Binary));
            dbParameters.Add(this.dbProvider.CreateParameter("Data", documentLayout.Date, ParameterDirection.Input, DbType.DateTime));
            dbParameters.Add(this.dbProvider.CreateParameter("Descricao", documentLayout.Description ?? string.Empty, ParameterDirection.Input, DbType.String));
            string sql = string.Format("UPDATE Mascaras SET Data = {0}Data, Arquivo = {0}Arquivo, Descricao = {0}Descricao WHERE Nome = {0}Nome", prefix);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters, false);
        }

        public override List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
        {
            List<DocumentLayoutVO> layoutList = new List<DocumentLayoutVO>();
            // Arquivo is left out here. When retrieveMask is set, each layout's file is fetched
            // with a separate query per row.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT Nome, Data, Descricao FROM Mascaras");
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
        /// True when no stored row has the same HashCode and the same value in every identifier field.
        /// </summary>
        public override bool ValidateDocumentHashCode(int hashCode, List<ColdFieldVO> identifierFields, IDictionary<string, object> identifierValues, string tableName)
        {
            string prefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            // With identifier field CHAVE, this yields "SELECT COUNT(*) FROM T WHERE HashCode =
            // pHASHCODE AND CHAVE = pCHAVE", where p is the prefix.
            StringBuilder sql = new StringBuilder("SELECT COUNT(*) FROM " + tableName + " WHERE HashCode = " + prefix + "HASHCODE");
            dbParameters.Add(this.dbProvider.CreateParameter("HASHCODE", hashCode, ParameterDirection.Input, DbType.Int32));

            foreach (ColdFieldVO field in identifierFields)
            {
                // identifierValues is keyed by field.name, not by databaseName. Every identifier
                // field needs an entry, or the indexer throws KeyNotFoundException.
                dbParameters.Add(this.CreateParameterColdFieldBased(field, identifierValues[field.name]));
                // The placeholder is named after the column, so the parameter built from the field
                // must carry that same name.
                sql.Append(" AND ").Append(field.databaseName).Append(" = ").Append(prefix).Append(field.databaseName);
            }

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql.ToString(), dbParameters)) <= 0;
        }

        /// <summary>
        /// Updates only the first page (DOCSEQUENCE = 1) of the row whose key matches.
        /// </summary>
        public override void UpdateField(ColdFieldVO field, object value, string tableName, ColdFieldVO keyField, object keyValue)
        {
            // value and keyValue must not be null, because ToString is called on both.
            EntryItemVO itemValue = new EntryItemVO { FieldName = field.databaseName, QueryValue = value.ToString() };
            FormatValueToQuerySintax(itemValue, field);
            EntryItemVO itemKey = new EntryItemVO { FieldName = keyField.databaseName, QueryValue = keyValue.ToString() };
            FormatValueToQuerySintax(itemKey, keyField);

            string prefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();
            // Formatting wraps values in quotes; the quotes are stripped again here before
            // binding.
            dbParameters.Add(this.dbProvider.CreateParameter("ITEMVALUE", itemValue.QueryValue.Replace("'", ""), ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("KEYVALUE", itemKey.QueryValue.Replace("'", "").Replace("\"", ""), ParameterDirection.Input, DbType.String));

            string sql = "UPDATE " + tableName + " SET " + itemValue.FieldName + " = " + prefix + "ITEMVALUE WHERE " + itemKey.FieldName + " = " + prefix + "KEYVALUE AND DOCSEQUENCE = 1";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters, false);
        }

        /// <summary>
        /// Rewrites the value of the metadata field the item names into query syntax, as the other
        /// engines do: dates from the input format to the database format, decimals with a dot.
        /// </summary>
        private void FormatValueToQuerySintax(EntryItemVO item, ColdMetadataVO metadata)
        {
            // Layout ids are quoted and returned before the field loop, so no metadata field
            // formats them a second time.
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = "'" + item.QueryValue + "'";
                return;
            }

            // Matching ignores case. An item whose name matches no field keeps its value
            // unchanged, with no quotes added.
            foreach (ColdFieldVO field in metadata.fields)
            {
                if (item.FieldName.ToUpper() == field.databaseName.ToUpper())
                    FormatValueToQuerySintax(item, field);
            }
        }

        private void FormatValueToQuerySintax(EntryItemVO item, ColdFieldVO field)
        {
            // The same MASCARAID rule, for callers that pass a single field, as UpdateField does.
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = "'" + item.QueryValue + "'";
            }
            else if (field.type == FieldType.DATETIME)
            {
                // Search items (QueryItemVO) carry dates in the fixed default format; entries
                // carry them in the field's input format. In both cases, parsing uses pt_BR, and
                // ParseExact throws FormatException if the text does not match.
                string format = item is QueryItemVO ? ColdMetadataConstants.DefaultDateTimeFormat : field.InputFormat;
                item.QueryValue = "'" + DateTime.ParseExact(item.QueryValue, format, MaskManager.pt_BR).ToString(field.DatabaseFormat) + "'";
            }
            else if (field.type == FieldType.STRING || field.type == FieldType.LONGTEXT || field.type == FieldType.BLOB)
            {
                // Doubling quotes keeps the value a single literal. Insert turns "''" back into
                // "'" when it unquotes.
                item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
            }
            else if (field.type == FieldType.DOUBLE)
            {
                // Whichever separator comes last is the decimal one: "1.234,56" and "1,234.56" give "1234.56".
                if (item.QueryValue.LastIndexOf(".") > item.QueryValue.LastIndexOf(","))
                    item.QueryValue = item.QueryValue.Replace(",", "");
                else
                    item.QueryValue = item.QueryValue.Replace(".", "").Replace(",", ".");
            }
            else if (field.type == FieldType.INTEGER)
            {
                // Removes dot, dash and slash characters, so "1.234.567" becomes "1234567".
                item.QueryValue = item.QueryValue.Replace(".", "").Replace("-", "").Replace("/", "");
            }
        }
    }
}

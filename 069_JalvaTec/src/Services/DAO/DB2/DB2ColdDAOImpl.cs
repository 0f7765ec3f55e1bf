/*
 * Builds and runs DB2 SQL for document tables that are described by metadata. It covers creating
 * each table and its companion tables (_EVT, _INUT, _COMP), the Mascaras layout table with its
 * insert procedure, and the file-generator request tables. It also inserts documents, pages
 * through search results, stores and reads layout files, and copies rows with their events from
 * one table set into another. Every command goes through DataBaseHelper with the dbConnection,
 * dbTransaction and dbProvider inherited from AbstractColdDAOImpl, so callers open and own the
 * connection and any transaction. Tables must be created in foreign-key order: the main table,
 * then _EVT, then _COMP. Values are normalised by the FormatValueToQuerySintax overloads before
 * they are bound or inlined into SQL.
 */
namespace JalvaTec.Services.DAO.DB2
{
    #region " Usings ... "

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Xml;
    using System.IO;

    using IBM.Data.DB2;


    using JalvaTec.Core.DAL;
    using JalvaTec.Services.Business.Cold;
    using JalvaTec.Services.DAO.Core;

    #endregion

    #region " public class DB2ColdDAOImpl "

    /// <summary>
    /// DB2 implementation of the abstract archive DAO. Statement text uses "@" parameter names or
    /// dbProvider.DBParameterPrefix(), and many identifiers (table and column names) are
    /// concatenated straight into the SQL, so callers must pass plain table and column names.
    /// </summary>
    public class DB2ColdDAOImpl : AbstractColdDAOImpl
    {
        /// <summary>
        /// DDL template for the per-table nullification table; {0} is the document table name,
        /// giving e.g. NFE_INUT. ID is an identity column that starts at 0 and grows by 1 with no
        /// cycling. The same text is returned by CreateNullifyTableScript and executed by
        /// CreateNullifyTable.
        /// </summary>
        private string _createTableNullifyScript = @"CREATE TABLE {0}_INUT
                                                     (
                                                            ID BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY (START WITH +0 INCREMENT BY +1 MINVALUE +0 MAXVALUE +9223372036854775807 NO CYCLE NO CACHE NO ORDER ) PRIMARY KEY, 
                                                            CUF smallint NOT NULL, 
                                                            YEAR smallint NOT NULL, 
                                                            CNPJ BIGINT NOT NULL, 
                                                            MODEL smallint NOT NULL, 
                                                            SERIE INTEGER NOT NULL, 
                                                            NNFINI INTEGER NOT NULL, 
                                                            NNFFIN INTEGER NOT NULL, 
                                                            XJUST VARCHAR(255) NOT NULL, 
                                                            DHRECEIVE TIMESTAMP NOT NULL, 
                                                            NPROT BIGINT NOT NULL, 
                                                            XML_INUT CLOB NOT NULL
                                                     );";

        /// <summary>
        /// DDL template for the per-table delivery receipt table, {0} being the document table
        /// name. Its EVENTID foreign key references {0}_EVT, so CreateEventTable must already have
        /// run for the same name or the CREATE fails.
        /// </summary>
        private string _createTableDeliveryReceiptScript = @"CREATE TABLE {0}_COMP
                                             (
                                                    ID BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY (START WITH +0 INCREMENT BY +1 MINVALUE +0 MAXVALUE +9223372036854775807 NO CYCLE NO CACHE NO ORDER ) PRIMARY KEY, 
                                                    EVENTID BIGINT,
                                                    COMP BLOB NOT NULL,
                                            FOREIGN KEY (EVENTID) REFERENCES {0}_EVT (EVENTID)
                                             );";

        #region Ctor/Dtor ...

        /// <summary>
        /// Constructing this DAO changes the culture of the calling thread, not just of this
        /// object.
        /// </summary>
        public DB2ColdDAOImpl()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
        }

        #endregion

        #region " Public Methods ... "

        /// <summary>
        /// Reads the current value of the sequence named &lt;tableName&gt;_ID_SEQ through a query
        /// on the table itself and parses the scalar as Int64. The oid argument does not take part
        /// in the query.
        /// </summary>
        public override long GetJustInsertedEventId(string tableName, long oid)
        {
            // The sequence name is built by suffixing the table name, e.g. "NFE_EVT" gives
            // NFE_EVT_ID_SEQ.CURRVAL.
            string sql = "SELECT " + tableName + "_ID_SEQ.CURRVAL FROM " + tableName;

            // ToString then Int64.Parse means a null scalar raises an exception instead of
            // returning a value.
            return Int64.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        /// <summary>
        /// Builds one INSERT for documentTableName from the entry items and binds most values as
        /// parameters. It appends a DocSequence one higher than the current maximum for the same
        /// IDE_ID and returns a log text listing each bound field with its formatted length. It
        /// requires at least one identifier field among the items, because the identifier text is
        /// trimmed by fixed amounts below.
        /// </summary>
        public override string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata)
        {
            string queryWhere = string.Empty;

            List<ColdFieldVO> blobFields = new List<ColdFieldVO>();
            List<ColdFieldVO> nonBlobFields = new List<ColdFieldVO>();
            DataBaseParameters parameters_ = new DataBaseParameters(dbProvider);

            // Splits the metadata fields into two lists: LONGTEXT fields and DocumentFieldVO
            // instances become CLOB parameters, and all other fields go through the typed
            // parameter path. Matching against the items is done later by databaseName.
            foreach (ColdFieldVO field in metadata.fields)
            {
                if (field.type == FieldType.LONGTEXT || field is DocumentFieldVO)
                {
                    blobFields.Add(field);
                }
                else
                    nonBlobFields.Add(field);
            }

            string queryString = "INSERT INTO " + documentTableName;
            StringBuilder queryValues1 = new StringBuilder("(");
            StringBuilder queryValues2 = new StringBuilder("VALUES(");

            // Identifier fields are matched by name (not databaseName) against item.FieldName to
            // build PKWhere.
            List<ColdFieldVO> identifierFields = metadata.GetIdentifierFieldList();
            List<string> identifierNames = new List<string>();
            string PKWhere = "";

            foreach (ColdFieldVO identifier in identifierFields)
            {
                identifierNames.Add(identifier.name);
            }

            int i = 0;

            // Column list and value list are built in step, one entry per item and in item order,
            // so the Nth column always lines up with the Nth value or parameter.
            foreach (EntryItemVO item in parameters)
            {
                // Normalises item.QueryValue in place (quotes, dates, number separators) before it
                // is measured, matched or bound; the code below depends on that formatted form.
                this.FormatValueToQuerySintax(item, metadata);

                // i counts items already written, so the comma goes before every entry except the
                // first.
                if (i > 0)
                {
                    queryValues1.Append(",");
                    queryValues2.Append(",");
                }

                // Accumulates "NAME = value AND " for each identifier item. For example, IDE_ID
                // with formatted value 'NFe1' adds "IDE_ID = 'NFe1' AND ".
                foreach (string s in identifierNames)
                {
                    if (item.FieldName == s)
                        PKWhere = PKWhere + item.FieldName + " = " + item.QueryValue + " AND ";
                }

                queryValues1.Append(item.FieldName);

                // The first blob field whose databaseName equals the item name wins; the item is
                // bound as a CLOB parameter named "@" plus the field name.
                bool foundBlob = false;
                foreach (ColdFieldVO blobfield in blobFields)
                {
                    if (item.FieldName == blobfield.databaseName)
                    {
                        queryValues2.Append("@" + item.FieldName);
                        // The log entry uses the formatted length, quotes included. A
                        // five-character text formatted to '12345' logs "XML: 7 caracteres. >> ".
                        queryWhere = queryWhere + item.FieldName + ": " + item.QueryValue.Length.ToString() + " caracteres. >> ";
                        parameters_.Add(CreateParameter(item));
                        foundBlob = true;
                        break;
                    }
                }

                // foundNonBlob starts true and is set false only when a non-blob field matches, so
                // true afterwards means neither list knew this item.
                bool foundNonBlob = true;
                if (!foundBlob)
                {
                    foreach (ColdFieldVO field in nonBlobFields)
                    {
                        if (item.FieldName == field.databaseName)
                        {
                            queryValues2.Append("@" + item.FieldName); 
                            queryWhere = queryWhere + item.FieldName + ": " + item.QueryValue.Length.ToString() + " caracteres. >> ";

                            // The parameter built from the field holds the item itself as its
                            // Value. It is read back and replaced by the formatted text with every
                            // single and double quote removed, because a bound value needs no SQL
                            // quoting.
                            IDataParameter dbParameter = CreateParameterColdFieldBased(field, item);
                            EntryItemVO parameterValue = (EntryItemVO)dbParameter.Value;
                            dbParameter.Value = parameterValue.QueryValue.Replace("'", "").Replace("\"", "");

                            //Garante que DATETIME vai ser enviado como Date ao Database para evitar erros de conversão.
                            switch (field.type)
                            {
                                // DATETIME values are sent as DateTime when possible. An empty
                                // value becomes 01/01/1900. Parsing uses the thread culture set in
                                // the constructor, and if TryParse fails the quote-stripped string
                                // stays as the value.
                                case FieldType.DATETIME:
                                    string dbvalue = item.QueryValue.Replace("'", "").Replace("\"", "");

                                    if (String.IsNullOrEmpty(dbvalue))
                                        dbvalue = "01/01/1900";

                                    DateTime datetime;
                                    if (DateTime.TryParse(dbvalue, out datetime))
                                        dbParameter.Value = datetime;

                                    parameters_.Add(dbParameter);
                                    break;
                                // TIMESTAMP gets its own DB2 Timestamp parameter, replacing
                                // dbParameter, with the quote-stripped text as its value.
                                case FieldType.TIMESTAMP:

                                    DB2Parameter paramTimestamp = new DB2Parameter("@" + item.FieldName, DB2Type.Timestamp);
                                    paramTimestamp.Value = item.QueryValue.Replace("'", "").Replace("\"", "");
                                    paramTimestamp.Direction = ParameterDirection.Input;
                                    parameters_.Add(paramTimestamp);
                                    break;
                                default:
                                    parameters_.Add(dbParameter);
                                    break;
                            }

                            foundNonBlob = false;
                            break;
                        }
                    }

                    // Items not described by metadata: HASHCODE and EXTRADOCS are bound with fixed
                    // DB2 types, and anything else is written into the VALUES list as its
                    // formatted text.
                    if (foundNonBlob)
                    {
                        if (item.FieldName.Equals("HASHCODE"))
                        {
                            queryValues2.Append("@" + item.FieldName);
                            // HASHCODE is bound as a DB2 Integer from the raw QueryValue text,
                            // matching the HashCode INTEGER column created in CreateMetadataTable.
                            DB2Parameter paramHashCode = new DB2Parameter("@" + item.FieldName, DB2Type.Integer);
                            paramHashCode.Value = item.QueryValue;
                            paramHashCode.Direction = ParameterDirection.Input;
                            parameters_.Add(paramHashCode);
                        }
                        else if (item.FieldName.Equals("EXTRADOCS", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // EXTRADOCS is matched ignoring case and bound as a CLOB, matching the
                            // EXTRADOCS CLOB column added for special metadata kinds.
                            queryValues2.Append("@" + item.FieldName);
                            DB2Parameter paramClob = new DB2Parameter("@" + item.FieldName, DB2Type.Clob);
                            paramClob.Value = item.QueryValue;
                            paramClob.Direction = ParameterDirection.Input;
                            parameters_.Add(paramClob);
                        }
                        else
                        {
                            // Inlined as formatted: text fields keep the quotes added by
                            // FormatValueToQuerySintax, and numbers stay bare.
                            queryValues2.Append(item.QueryValue);
                        }
                    }
                }

                i++;
            }

            // Remove o ultimo AND
            int ultimoRegistro = PKWhere.Length - 5;
            // Drops the trailing " AND " (5 characters). Substring(9) then removes the first nine
            // characters, which is the length of "IDE_ID = ", and the quotes are stripped. "IDE_ID
            // = 'NFe1' AND " thus becomes NFe1. With no identifier items PKWhere is empty, and
            // Substring throws on the negative length.
            PKWhere = PKWhere.Substring(0, ultimoRegistro);
            PKWhere = PKWhere.Substring(9).Replace("'", "");

            IProvider provider = dbProvider;
            IDataParameter pkWhereParam = provider.CreateParameter("@QUERY", PKWhere, ParameterDirection.Input, DbType.String);

            DataBaseParameters parameters2 = new DataBaseParameters();
            parameters2.Add(pkWhereParam);

            // Finds the highest DocSequence already stored for this IDE_ID, so several pages of
            // one document get consecutive numbers.
            string queryMax = "SELECT MAX(DocSequence) FROM " + documentTableName + " WHERE IDE_ID = @QUERY";

            object docSeq = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, queryMax, parameters2);

            // When no row exists, MAX returns NULL, which ToString turns into an empty string, so
            // the first page gets 1; existing pages 1 and 2 make the new one 3.
            int seqValue = 1;
            if (!String.IsNullOrEmpty(docSeq.ToString()))
            {
                seqValue = Convert.ToInt32(docSeq);
                seqValue++;
            }

            IDataParameter docSequenceParam = provider.CreateParameter("@DOCSEQ", seqValue, ParameterDirection.Input, DbType.Int32);

            // DocSequence is always appended last, after every item column, so the table must have
            // that column (added when allowMultiplePages was set).
            queryValues1.Append(", DocSequence ) ");
            queryValues2.Append(",  @DOCSEQ )");
            parameters_.Add(docSequenceParam);


            queryString += queryValues1.ToString() + queryValues2.ToString();

            // Runs inside the caller's transaction; the returned queryWhere is only the
            // descriptive length log built above.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryString, parameters_, false);

            return queryWhere;
        }

        /// <summary>
        /// Wraps an item in an input CLOB parameter named "@" plus the field name, with the
        /// formatted QueryValue as its value.
        /// </summary>
        private DB2Parameter CreateParameter(EntryItemVO item)
        {
            DB2Command cmdRuntimeParSearch = (DB2Command)dbConnection.CreateCommand();
            cmdRuntimeParSearch.Transaction = (DB2Transaction)dbTransaction;

            DB2Parameter param = new DB2Parameter("@" + item.FieldName, DB2Type.Clob);
            param.Value = item.QueryValue;
            param.Direction = ParameterDirection.Input;

            return param;
        }

        /// <summary>
        /// Inserts a layout row through the proc_Mascaras_Insert procedure created by
        /// CreateBasicDBStructure, so that method must have run on this database first.
        /// </summary>
        public override void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            DataBaseParameters dbParametesrs = new DataBaseParameters(dbProvider);

            dbParametesrs.Add("Nome", documentLayout.Name);
            dbParametesrs.Add("Arquivo", documentLayout.FileBuffer, ParameterDirection.Input, 1);
            dbParametesrs.Add("Data", documentLayout.Date);
            dbParametesrs.Add("Descricao", documentLayout.Description);

            DataBaseHelper.ExecuteNonQuery(dbConnection, "proc_Mascaras_Insert", dbParametesrs);
        }

        /// <summary>
        /// Updates date, file and description of the Mascaras row whose NOME equals the layout
        /// name, using typed DB2 parameters (VarChar, Date, Blob). A name with no row updates
        /// nothing.
        /// </summary>
        public override void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {
            dbConnection.Open();
            DB2Command cmdRuntimeParSearch = (DB2Command)dbConnection.CreateCommand();
            cmdRuntimeParSearch.Transaction = (DB2Transaction)dbTransaction;
            cmdRuntimeParSearch.CommandType = CommandType.Text;

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            DB2Parameter v_nameParam = new DB2Parameter("@Name", DB2Type.VarChar);
            DB2Parameter v_dateParam = new DB2Parameter("@Date", DB2Type.Date);
            DB2Parameter v_arquivoParam = new DB2Parameter("@File", DB2Type.Blob);
            DB2Parameter v_descriptionParam = new DB2Parameter("@Description", DB2Type.VarChar);

            v_nameParam.Value = documentLayout.Name;
            parameters.Add(v_nameParam);
            v_dateParam.Value = documentLayout.Date;
            parameters.Add(v_dateParam);
            v_arquivoParam.Value = documentLayout.FileBuffer;
            parameters.Add(v_arquivoParam);
            v_descriptionParam.Value = documentLayout.Description;
            parameters.Add(v_descriptionParam);

            string queryString = "UPDATE MASCARAS SET DATA = @Date, ARQUIVO = @File, DESCRICAO = @Description WHERE NOME = @Name";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryString, parameters, false);

        }

        /// <summary>
        /// Builds a paged search over documentTableName, optionally joined to the event table to
        /// filter on manifestation events. It sorts the result and keeps only the rows of the
        /// requested page. whereClause is inserted verbatim and its parameters come from
        /// dbParameters.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause, string visiblefields, DataBaseParameters dbParameters,
            string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            StringBuilder query = new StringBuilder(string.Format("SELECT {0} FROM {1}", (string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields), documentTableName));

            if (manifestationDocumentFilter != ManifestationDocumentFilter.None)
            {
                // The join keeps event rows whose EVENTID is (or, with Without, is not) the latest
                // event of type 2 to 5 for their OID. Because it is an INNER JOIN, documents with
                // no event rows drop out under both filters.
                string not = manifestationDocumentFilter == ManifestationDocumentFilter.Without ? "NOT" : "";
                
                query.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID " + not + " IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");
            }

            if (!string.IsNullOrEmpty(whereClause))
            {
                query.Append(" WHERE " + whereClause);
            }

            // Sort defaults to the primary key descending. A bare field gets ASC, unless it is the
            // primary key itself, which gets DESC. For example "NAME" becomes "NAME ASC" and "OID"
            // becomes "OID DESC".
            string fieldSortek = string.IsNullOrEmpty(fieldSort) ? fieldPrimaryKey + " DESC" : fieldSort;
            if (fieldSortek.IndexOf(" ASC") == -1 && fieldSortek.IndexOf(" DESC") == -1)
            {
                fieldSortek += (fieldPrimaryKey == fieldSortek) ? " DESC" : " ASC";
            }

            // Page numbers are 1-based; 0 is treated as page 1.
            if (actualPag == 0) actualPag = 1;

            // Inclusive row range of the page. Page 3 with size 20 gives rows 41 to 60.
            int indexInicial = (sizePag * (actualPag - 1)) + 1;
            int indexFinal = actualPag * sizePag;

            query.Append(" ORDER BY ");
            query.Append(fieldSortek);

            // ROWNUMBER() numbers the ordered inner query and the outer WHERE keeps the page's
            // range; the bounds are inlined as integers.
            string queryOrdered = "SELECT * FROM (SELECT Q.*, (ROWNUMBER() OVER ()) AS RNUM FROM (" + query.ToString() + ") Q) TB WHERE TB.RNUM BETWEEN " + indexInicial + " AND " + indexFinal;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryOrdered, dbParameters, dbProvider);
        }


        /// <summary>
        /// Returns the stored layout file for the Mascaras row named layoutID.
        /// </summary>
        public override byte[] RetrieveLayoutFile(object layoutID)
        {
            IProvider provider = dbProvider;

            DataBaseParameters dbParameters = new DataBaseParameters();
            IDataParameter nomeparam = provider.CreateParameter("@PARAM", (object)layoutID, ParameterDirection.InputOutput, DbType.String);
            dbParameters.Add(nomeparam);

            string queryString = "SELECT ARQUIVO FROM MASCARAS WHERE NOME = @PARAM";
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryString, dbParameters, dbProvider);

            // Reads the first row directly, so an unknown name raises an exception on the empty
            // result instead of returning null.
            if (dataSet.Tables[0].Rows[0][0] != null)
                return (byte[])dataSet.Tables[0].Rows[0][0];
            else
                return null;
        }

        /// <summary>
        /// Lists all layouts with name, date and description. When retrieveMask is true, each file
        /// is loaded by a separate RetrieveLayoutFile query, one extra round trip per layout.
        /// </summary>
        public override List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
        {
            List<DocumentLayoutVO> list = new List<DocumentLayoutVO>();
            // Passes a null transaction, so this read runs outside any transaction held in
            // dbTransaction.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, null, CommandType.Text, "SELECT Nome,Data,Descricao FROM Mascaras", null, dbProvider);
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                DocumentLayoutVO layout = new DocumentLayoutVO();
                layout.Name = Convert.ToString(row["Nome"]);
                layout.Date = Convert.ToDateTime(row["Data"]);
                layout.Description = Convert.ToString(row["Descricao"]);
                if (retrieveMask)
                    layout.FileBuffer = RetrieveLayoutFile(layout.Name);
                list.Add(layout);
            }
            return list;
        }

        /// <summary>
        /// Returns true when no Mascaras row has the layout's name, i.e. the name is still free for
        /// InsertDocumentLayout.
        /// </summary>
        public override bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
        {
            StringBuilder queryString = new StringBuilder();
            queryString.Append("SELECT COUNT(*) FROM Mascaras WHERE Nome = @LAYOUTNAME");

            IProvider provider = dbProvider;

            IDataParameter param = provider.CreateParameter("@LAYOUTNAME", (object)documentLayout.Name, ParameterDirection.InputOutput, DbType.String);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(param);

            int count = (int)DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, queryString.ToString(), parameters);

            return (count <= 0);
        }

        /// <summary>
        /// Returns true when no row in tableName has both this hash code and the same values for
        /// every identifier field, so the document is not yet stored. Values are looked up in
        /// identifierValues by field.name, while the SQL compares against field.databaseName.
        /// </summary>
        public override bool ValidateDocumentHashCode(int hashCode, List<ColdFieldVO> identifierFields, IDictionary<string, object> identifierValues, string tableName)
        {
            DataBaseParameters dbParamsLst = new DataBaseParameters(dbProvider);
            StringBuilder query = new StringBuilder("SELECT COUNT(*) FROM " + tableName + " where HashCode = @HASHCODE");
            dbParamsLst.Add(this.dbProvider.CreateParameter("@HASHCODE", hashCode, ParameterDirection.Input, DbType.Int32));

            foreach (ColdFieldVO field in identifierFields)
            {
                dbParamsLst.Add(CreateParameterColdFieldBased(field, identifierValues[field.name]));
                // Each identifier adds " AND COL = <prefix>COL", e.g. " AND IDE_ID = @IDE_ID" when
                // the prefix is "@".
                query.Append(" AND ").Append(field.databaseName).Append(" = ").Append(dbProvider.DBParameterPrefix()).Append(field.databaseName);
            }

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query.ToString(), dbParamsLst));
            return (count <= 0);
        }

        /// <summary>
        /// Creates the document table from the metadata XML. It adds an OID identity column, one
        /// column per distinct databasename, optional DocSequence and special-kind columns, then
        /// the OID primary key and the indexes. A duplicate databasename is skipped, keeping the
        /// first definition.
        /// </summary>
        public override void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages)
        {
            string metadata = metadataFile;
            string sqlVarchar = "";
            string isRequired = "";
            string decimalCount = "";

            StringReader sReader = new StringReader(metadata);

            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(sReader);
            XmlElement root = xdoc.DocumentElement;

            StringBuilder createTable = new StringBuilder();
            List<string> identifierSet = new List<string>();
            StringBuilder pkFieldsSet = new StringBuilder();
            StringBuilder pkSortFieldsSet = new StringBuilder();

            IDictionary<string, object> includedColumns = new Dictionary<string, object>();

            // OID is an identity column starting at 0 and counting by 1; it becomes the primary
            // key through the ALTER TABLE below.
            string createTableString = @"CREATE TABLE " + tableName + @"(OID BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY (
                                                                    START WITH +0
                                                                    INCREMENT BY +1
                                                                    MINVALUE +0
                                                                    MAXVALUE +9223372036854775807
                                                                    NO CYCLE
                                                                    NO CACHE
                                                                    NO ORDER ),";

            createTable.AppendLine(createTableString);

            // Every child of the fields element must carry databasename, fieldkind, size, required
            // and isidentifier attributes, and double fields also need decimal; a missing
            // attribute throws a NullReferenceException.
            int fieldCount = root["fields"].ChildNodes.Count;
            for (int i = 0; i < fieldCount; ++i)
            {
                string databaseFieldName = root["fields"].ChildNodes[i].Attributes["databasename"].Value.ToString();
                // Duplicates are filtered before the comma is written, so a skipped field leaves
                // no empty entry.
                if (includedColumns.ContainsKey(databaseFieldName))
                    continue;
                else
                    includedColumns.Add(databaseFieldName, null);

                if (i > 0)
                    createTable.AppendLine(",");

                string fieldKind = root["fields"].ChildNodes[i].Attributes["fieldkind"].Value.ToString();
                string size = root["fields"].ChildNodes[i].Attributes["size"].Value.ToString();
                string required = root["fields"].ChildNodes[i].Attributes["required"].Value.ToString();

                // Maps fieldkind to a DB2 type: integer to integer, string to varchar, blob and
                // longtext to clob, timestamp and datetime to timestamp, double to decimal.
                if (fieldKind == "double")
                {
                    decimalCount = root["fields"].ChildNodes[i].Attributes["decimal"].Value.ToString();
                }
                if (fieldKind == "integer")
                {
                    sqlVarchar = "integer";
                }
                if (fieldKind == "string")
                {
                    sqlVarchar = "varchar";
                }
                if (fieldKind == "blob" || fieldKind == "longtext")
                {
                    sqlVarchar = "clob";
                }
                if (fieldKind == "timestamp" || fieldKind == "datetime")
                {
                    sqlVarchar = "timesTamp";
                }
                if (fieldKind == "double")
                {
                    sqlVarchar = "decimal";
                }
                // Only the exact text "true" makes the column NOT NULL, while isidentifier is
                // compared case-insensitively.
                isRequired = (required == "true" ? "NOT NULL" : "");

                bool isIdentifier = root["fields"].ChildNodes[i].Attributes["isidentifier"].Value.ToString().ToUpper() == "TRUE";

                // A string of size 44 required gives "IDE_ID varchar (44) NOT NULL"; a double of
                // size 15 with 2 decimals gives "VALOR decimal (15,2) ".
                if (fieldKind == "string")
                {
                    if (isIdentifier)
                        identifierSet.Add("@" + databaseFieldName + " " + sqlVarchar + " (" + size + ")");
                    createTable.AppendLine(databaseFieldName + " " + sqlVarchar + " (" + size + ") " + isRequired);
                }
                if (fieldKind == "double")
                {
                    if (isIdentifier)
                        identifierSet.Add("@" + databaseFieldName + " " + sqlVarchar + " (" + size + "," + decimalCount + ")");
                    createTable.AppendLine(databaseFieldName + " " + sqlVarchar + " (" + size + "," + decimalCount + ") " + isRequired);
                }
                if (fieldKind == "integer" || fieldKind == "blob" || fieldKind == "longtext" || fieldKind == "datetime" || fieldKind == "timestamp")
                {
                    if (isIdentifier)
                        identifierSet.Add("@" + databaseFieldName + " " + sqlVarchar);
                    createTable.AppendLine(databaseFieldName + " " + sqlVarchar + " " + isRequired);
                }

                // Identifier columns are collected as "COL ASC" entries for the composite index
                // created after the table.
                if (isIdentifier)
                {
                    if (pkFieldsSet.Length > 0)
                        pkFieldsSet.Append(",");
                    if (pkSortFieldsSet.Length > 0)
                        pkSortFieldsSet.Append(",");
                    pkFieldsSet.Append("@" + databaseFieldName + " = " + databaseFieldName);
                    pkSortFieldsSet.Append(databaseFieldName + " ASC");
                }
            }

            includedColumns.Clear();
            includedColumns = null;

            // DocSequence starts at 1 by default; Insert later computes it as the highest stored
            // value plus one.
            if (allowMultiplePages)
            {
                createTable.AppendLine(",DocSequence smallint not null DEFAULT 1");
            }

            // The same metadata is parsed again into a ColdMetadataVO to read SpecialKind, which
            // decides the extra columns.
            ColdMetadataVO metadataVo = new ColdMetadataVO();
            metadataVo.LoadFields(metadataFile, false);

            // Any special kind adds EXTRADOCS, the split key columns IDEID1 to IDEID3 and
            // IDE_ID_RELATED, and CTe also adds annulment and substitute keys. These are the
            // columns CheckMetadataCompatibility ignores.
            if (metadataVo.SpecialKind != SpecialMetadataKind.None)
                createTable.Append(",EXTRADOCS CLOB, IDEID1 BIGINT, IDEID2 BIGINT, IDEID3 BIGINT, IDE_ID_RELATED VARCHAR(48)");

            if (metadataVo.SpecialKind == SpecialMetadataKind.CTe)
                createTable.Append(",IDE_ID_ANNULMENT VARCHAR(48), IDE_ID_SUBSTITUTE VARCHAR(48)");

            // Every kind except CTeEntrada gets HashCode and a MascaraID that references
            // Mascaras(Nome). The Mascaras table therefore has to exist first
            // (CreateBasicDBStructure).
            if (metadataVo.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                createTable.Append(",HashCode INTEGER NOT NULL");
                createTable.Append(",MascaraID VARCHAR(50) NOT NULL, FOREIGN KEY(MascaraID) REFERENCES Mascaras(Nome)");
            }

            createTable.AppendLine(")");

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTable.ToString());
            // The primary key is added as a separate statement after the CREATE TABLE succeeds.
            string pk = "ALTER TABLE " + tableName + " ADD PRIMARY KEY (OID)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, pk);

            // Cria o Índice

            if (metadataVo.SpecialKind == SpecialMetadataKind.None)
            {
                // The identifier index is built only for plain metadata (SpecialKind None) that
                // has at least one identifier column; CreateIndexes runs in every case.
                if (!String.IsNullOrEmpty(pkSortFieldsSet.ToString()))
                    CreateIndex(tableName, pkSortFieldsSet.ToString());
            }

            CreateIndexes(metadataVo, tableName);
        }

        /// <summary>
        /// Creates index &lt;table&gt;_IX over the given column list, e.g. "IDE_ID ASC,CNPJ ASC".
        /// </summary>
        private void CreateIndex(string tableName, string fields)
        {
            string queryStr = "CREATE INDEX " + tableName + "_IX ON " + tableName;
            queryStr += " (" + fields + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryStr);
        }

        /// <summary>
        /// Adds every field of alterMetadata to its table in one ALTER TABLE ... ADD statement,
        /// with the type mapped as in CreateMetadataTable. DocSequence is appended when
        /// AllowMultiplePages is set.
        /// </summary>
        public override void AlterMetadataTable(string metadataFile, ColdMetadataVO alterMetadata)
        {

            StringBuilder alterTable = new StringBuilder();

            string tablename = alterMetadata.tablename;

            alterTable.AppendLine("ALTER TABLE " + tablename + " ADD ");

            for (int i = 0; i < alterMetadata.fields.Count; i++)
            {
                string sqlVarchar = "";
                string decimalCount = "";

                int contaAlterMetadata = alterMetadata.fields.Count - 1;

                string nameField = alterMetadata.fields[i].databaseName;
                // The FieldType name lower-cased must read "double", "integer", "string", "blob",
                // "longtext", "timestamp" or "datetime" to produce a column definition.
                string fieldKind = alterMetadata.fields[i].type.ToString().ToLowerInvariant();
                string size = alterMetadata.fields[i].size.ToString();

                if (fieldKind == "double")
                {
                    decimalCount = alterMetadata.fields[i].Decimal.ToString();
                }
                if (fieldKind == "integer")
                {
                    sqlVarchar = "integer";
                }
                if (fieldKind == "string")
                {
                    sqlVarchar = "varchar";
                }
                if (fieldKind == "blob" || fieldKind == "longtext")
                {
                    sqlVarchar = "clob";
                }
                if (fieldKind == "timestamp" || fieldKind == "datetime")
                {
                    sqlVarchar = "timestamp";
                }
                if (fieldKind == "double")
                {
                    sqlVarchar = "decimal";
                }


                if (fieldKind == "string")
                {
                    alterTable.AppendLine(nameField + " " + sqlVarchar + " (" + size + ") ");
                }
                if (fieldKind == "double")
                {
                    alterTable.AppendLine(nameField + " " + sqlVarchar + " (" + size + "," + decimalCount + ") ");
                }
                if (fieldKind == "integer" || fieldKind == "blob" || fieldKind == "longtext" || fieldKind == "datetime" || fieldKind == "timestamp")
                {
                    alterTable.AppendLine(nameField + " " + sqlVarchar + " ");
                }

                // The comma goes after every field except the last; three fields give "A ..., B
                // ..., C ...".
                if (i != contaAlterMetadata)
                {
                    alterTable.AppendLine(",");
                }

            }

            if (alterMetadata.AllowMultiplePages)
            {
                alterTable.AppendLine(",").Append("DocSequence smallint not null DEFAULT ((1))");
            }

            // This overload takes no transaction argument, unlike most calls in this class.
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, alterTable.ToString());
        }

        /// <summary>
        /// Makes sure the Mascaras table and the proc_Mascaras_Insert procedure exist, creating
        /// each only when the system catalog lacks it, so repeated calls leave an existing
        /// structure alone.
        /// </summary>
        public override void CreateBasicDBStructure()
        {
            // The catalog stores unquoted names in upper case, so the comparison is with
            // 'MASCARAS' even though the table is created as Mascaras.
            string queryString = "SELECT COUNT(*)FROM SYSCAT.TABLES WHERE SYSCAT.TABLES.TABNAME = 'MASCARAS'";
            int b = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, queryString));
            if (b == 0)
            {
                queryString = "CREATE TABLE Mascaras(Nome varchar(50) NOT NULL PRIMARY KEY," +
                                          "Arquivo BLOB(52428800) NOT NULL," +
                                          "Data date NOT NULL," +
                                          "Descricao varchar(255))";
                DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);
            }

            // The procedure has to exist before InsertDocumentLayout is called, since that method
            // invokes it by name.
            queryString = @"SELECT COUNT(*)FROM SYSCAT.PROCEDURES
                                    WHERE SYSCAT.PROCEDURES.PROCNAME = 'PROC_MASCARAS_INSERT'";
            b = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, queryString));
            if (b == 0)
            {
                queryString = @"CREATE PROCEDURE proc_Mascaras_Insert
                                (IN @Nome VARCHAR(80), IN @Arquivo BLOB(52428800), IN @Data DATE, IN @Descricao VARCHAR(255))
                                LANGUAGE SQL
                                INSERT INTO Mascaras (Nome,Arquivo,Data,Descricao)  VALUES(@Nome,@Arquivo,@Data,@Descricao)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);
            }
        }

        /// <summary>
        /// Creates &lt;table&gt;_EVT for the events of each document, with an EVENTID identity
        /// primary key and an OID foreign key to the document table. It then indexes OID and
        /// TPEVENTO, which the manifestation join in ExecuteColdSearchQuery filters and groups on.
        /// The document table must already exist.
        /// </summary>
        public override void CreateEventTable(string coldTableName)
        {
            string nomeTabela = coldTableName;

            string queryString = "CREATE TABLE " + nomeTabela + "_EVT(" +
                "EVENTID BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY (START WITH +0 INCREMENT BY +1 MINVALUE +0 MAXVALUE +9223372036854775807 NO CYCLE NO CACHE NO ORDER ) PRIMARY KEY," +
                "OID BIGINT NOT NULL," +
                "XML_PROCEVENTO CLOB NOT NULL," +
                "TPEVENTO smallint NOT NULL," +
                "NSEQ smallint NOT NULL," +
                "NPROT BIGINT NOT NULL," +
                "DHREGEVENTO TIMESTAMP NOT NULL," +
                "FOREIGN KEY (OID) REFERENCES " + coldTableName + " (OID));";

            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);

            queryString = "CREATE INDEX IX_" + nomeTabela + "_EVT_1 ON " + nomeTabela + "_EVT (OID);";
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);

            queryString = "CREATE INDEX IX_" + nomeTabela + "_EVT_2 ON " + nomeTabela + "_EVT (TPEVENTO);";
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);
        }

        /// <summary>
        /// Returns the _INUT DDL text for coldTableName without running it.
        /// </summary>
        public override string CreateNullifyTableScript(string coldTableName)
        {
            return string.Format(_createTableNullifyScript, coldTableName);
        }

        /// <summary>
        /// Runs the same _INUT DDL that CreateNullifyTableScript returns.
        /// </summary>
        public override void CreateNullifyTable(string coldTableName)
        {
            string queryString = string.Format(_createTableNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);
        }

        /// <summary>
        /// Returns the _COMP DDL text without running it.
        /// </summary>
        public override string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            return string.Format(_createTableDeliveryReceiptScript, coldTableName);
        }

        /// <summary>
        /// Runs the _COMP DDL; the matching _EVT table must exist because of its foreign key.
        /// </summary>
        public override void CreateDeliveryReceiptTable(string coldTableName)
        {
            string queryString = string.Format(_createTableDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, queryString);
        }

        /// <summary>
        /// Checks the catalog for a table name, comparing both sides upper-cased so the caller's
        /// casing does not matter.
        /// </summary>
        public override bool FindTable(string tableName)
        {
            string queryStr = "SELECT COUNT(*) FROM SYSCAT.TABLES WHERE UPPER(SYSCAT.TABLES.TABNAME) = " + dbProvider.DBParameterPrefix() + "TABLENAME";
            DataBaseParameters tableParameters = new DataBaseParameters();
            tableParameters.Add(dbProvider.CreateParameter("TABLENAME", tableName.ToUpper(), ParameterDirection.Input, DbType.String));
            DataSet objectFoundCount = DataBaseHelper.ExecuteDataSet(dbConnection, null, CommandType.Text, queryStr, tableParameters, dbProvider);

            int count;
            // Returns true only when a count greater than zero could be read; a null result or a
            // result without tables gives false.
            if (objectFoundCount != null && objectFoundCount.Tables.Count > 0 && Int32.TryParse(objectFoundCount.Tables[0].Rows[0][0].ToString(), out count) && count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the catalog lists the column for the table, matching both names without regard
        /// to case.
        /// </summary>
        public override bool ColumnExists(string tableName, string fieldName)
        {
            DataBaseParameters parameterArrayLst = new DataBaseParameters();
            String query = "SELECT COUNT(COLNAME) FROM SYSCAT.COLUMNS WHERE UPPER(SYSCAT.COLUMNS.TABNAME) = " + dbProvider.DBParameterPrefix() + "TABLENAME AND UPPER(COLNAME) = " + dbProvider.DBParameterPrefix() + "FIELDNAME";
            parameterArrayLst.Add(dbProvider.CreateParameter("TABLENAME", tableName.ToUpper(), ParameterDirection.Input, DbType.String));
            parameterArrayLst.Add(dbProvider.CreateParameter("FIELDNAME", fieldName.ToUpper(), ParameterDirection.Input, DbType.String));
            DataSet objectFoundCount = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameterArrayLst, dbProvider);

            return Convert.ToInt16(objectFoundCount.Tables[0].Rows[0][0]) > 0;
        }

        /// <summary>
        /// Updates one column of the rows whose key column equals keyValue and whose DOCSEQUENCE is
        /// 1, so later pages of a multi-page document are left unchanged. Both values are formatted
        /// by field type and then bound as strings.
        /// </summary>
        public override void UpdateField(ColdFieldVO field, object value, string tableName, ColdFieldVO keyField, object keyValue)
        {
            EntryItemVO item = new EntryItemVO();
            item.FieldName = field.databaseName;
            item.QueryValue = value.ToString();

            FormatValueToQuerySintax(item, field);

            EntryItemVO keyItem = new EntryItemVO();
            keyItem.FieldName = keyField.databaseName;
            keyItem.QueryValue = keyValue.ToString();

            FormatValueToQuerySintax(keyItem, keyField);

            IProvider provider = dbProvider;
            // The quotes added by formatting are stripped again, e.g. text ABC becomes 'ABC' and
            // then ABC. The key value also loses double quotes.
            IDataParameter itemParam = provider.CreateParameter("@ITEMVALUE", item.QueryValue.Replace("'", ""), ParameterDirection.InputOutput, DbType.String);
            IDataParameter keyParam = provider.CreateParameter("@KEYVALUE", keyItem.QueryValue.Replace("'", "").Replace("\"", ""), ParameterDirection.InputOutput, DbType.String);

            DataBaseParameters parameters = new DataBaseParameters(provider);
            parameters.Add(itemParam);
            parameters.Add(keyParam);

            string queryString = "UPDATE " + tableName + " SET " + item.FieldName + " = @ITEMVALUE WHERE " + keyItem.FieldName + " = @KEYVALUE AND DOCSEQUENCE = 1";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryString, parameters, false);
        }

        /// <summary>
        /// Normalises an item's QueryValue in place according to one field's type. MASCARAID and
        /// strings are quoted with doubled inner single quotes. Dates are reformatted, doubles get
        /// a dot decimal separator, and integers lose dots, dashes and slashes. Search items
        /// (QueryItemVO) on strings become LIKE prefix patterns.
        /// </summary>
        private void FormatValueToQuerySintax(EntryItemVO item, ColdFieldVO field)
        {
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = ("'" + item.QueryValue.Replace("'", "''") + "'");
            }
            else
            {
                if (field.type == FieldType.DATETIME || field.type == FieldType.STRING)
                {
                    if (field.type == FieldType.DATETIME)
                    {
                        string date;

                        if (item is QueryItemVO)
                        {
                            // Search items arrive in DefaultDateTimeFormat, while entry items use
                            // the field's InputFormat. Both are written out in the field's
                            // DatabaseFormat and then quoted.
                            date = DateTime.ParseExact(item.QueryValue, ColdMetadataConstants.DefaultDateTimeFormat, new System.Globalization.DateTimeFormatInfo()).ToString(field.DatabaseFormat);
                        }
                        else
                        {
                            date = DateTime.ParseExact(item.QueryValue, field.InputFormat, new System.Globalization.DateTimeFormatInfo()).ToString(field.DatabaseFormat);
                        }
                        
                        item.QueryValue = "'" + date + "'";
                    }
                    else
                    {
                        // For a search item the operator becomes " LIKE '%" and the value is
                        // completed with "%'". Searching for AB therefore produces LIKE '%AB%'.
                        if (item is QueryItemVO)
                        {
                            QueryItemVO queryitem = (QueryItemVO)item;
                            queryitem.OperationString = " LIKE '%";
                            queryitem.QueryValue = item.QueryValue.Replace("'", "''") + "%'";
                        }
                        else
                            item.QueryValue = ("'" + item.QueryValue.Replace("'", "''") + "'");
                    }
                }
                else if (field.type == FieldType.TIMESTAMP)
                {
                    // TIMESTAMP values pass through unchanged.
                    string date = item.QueryValue;
                    item.QueryValue = date;
                }
                else if (field.type == FieldType.DOUBLE)
                {
                    // The later of '.' and ',' is taken as the decimal separator. "1.234,56"
                    // becomes 1234.56, and "1,234.56" also becomes 1234.56. A value with neither
                    // separator is left as it is.
                    int position1 = item.QueryValue.LastIndexOf(".");
                    int position2 = item.QueryValue.LastIndexOf(",");

                    if (position1 > position2)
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
                    item.QueryValue = ("'" + item.QueryValue.Replace("'", "''") + "'");
                }
                else if (field.type == FieldType.INTEGER)
                {
                    // Integer values keep only what remains after removing '.', '-' and '/';
                    // "1.234-5/6" becomes 123456, and a leading minus sign is removed too.
                    item.QueryValue = item.QueryValue.Replace(".", "");
                    item.QueryValue = item.QueryValue.Replace("-", "");
                    item.QueryValue = item.QueryValue.Replace("/", "");
                }
            }
        }

        /// <summary>
        /// Looks up the XML_Cte text in the CTE table by an access key split into three numeric
        /// parts. A key that matches no row gives the text of a null scalar.
        /// </summary>
        public override string FindCTeXml(string accessKey)
        {
            // The split keeps each part within Int64. A 44-digit key gives parts of 17, 17 and 10
            // digits, while 44 digits as one number would not fit.
            Int64 nRefCT1 = Convert.ToInt64(accessKey.Substring(0, 17));
            Int64 nRefCT2 = Convert.ToInt64(accessKey.Substring(17, 17));
            Int64 nRefCT3 = Convert.ToInt64(accessKey.Substring(34));

            IProvider provider = dbProvider;

            IDataParameter nRefCT1Param = provider.CreateParameter("@NREFCT1", nRefCT1, ParameterDirection.InputOutput, DbType.Int64);
            IDataParameter nRefCT2Param = provider.CreateParameter("@NREFCT2", nRefCT2, ParameterDirection.InputOutput, DbType.Int64);
            IDataParameter nRefCT3Param = provider.CreateParameter("@NREFCT3", nRefCT3, ParameterDirection.InputOutput, DbType.Int64);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(nRefCT1Param);
            parameters.Add(nRefCT2Param);
            parameters.Add(nRefCT3Param);

            string queryString = "SELECT XML_Cte FROM CTE WHERE Ide_NrefCT1 = @NREFCT1 AND Ide_NrefCT2 = @NREFCT2 AND ide_NrefCT3 = @NREFCT3";
            return Convert.ToString(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, queryString, parameters));
        }
        #endregion

        /// <summary>
        /// Variant used by Insert that finds the field by databaseName, ignoring case, in the full
        /// metadata. Items with no matching field are left unchanged, and TIMESTAMP, LONGTEXT and
        /// BLOB fields have no branch here.
        /// </summary>
        private void FormatValueToQuerySintax(EntryItemVO item, ColdMetadataVO metadata)
        {
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = ("'" + item.QueryValue.Replace("'", "''") + "'");
            }
            else
            {
                // The loop does not stop at the first match, so each field with the same
                // databaseName formats the value again.
                foreach (ColdFieldVO meta in metadata.fields)
                {
                    if (item.FieldName.ToUpper() == meta.databaseName.ToUpper())
                    {
                        if (meta.type == FieldType.DATETIME || meta.type == FieldType.STRING)
                        {
                            if (meta.type == FieldType.DATETIME)
                            {
                                string date;

                                if (item is QueryItemVO)
                                {
                                    date = DateTime.ParseExact(item.QueryValue, ColdMetadataConstants.DefaultDateTimeFormat, new System.Globalization.DateTimeFormatInfo()).ToString(meta.DatabaseFormat);
                                }
                                else
                                {
                                    // Entry-item dates are parsed and written back in InputFormat
                                    // here, so the text keeps its input layout before Insert
                                    // converts it to DateTime.
                                    date = DateTime.ParseExact(item.QueryValue, meta.InputFormat, new System.Globalization.DateTimeFormatInfo()).ToString(meta.InputFormat);
                                }

                                item.QueryValue = "'" + date + "'";
                            }
                            else
                            {
                                if (item is QueryItemVO)
                                {
                                    QueryItemVO queryitem = (QueryItemVO)item;
                                    queryitem.OperationString = " LIKE '%";
                                    queryitem.QueryValue = item.QueryValue.Replace("'", "''") + "%'";
                                }
                                else
                                    item.QueryValue = ("'" + item.QueryValue.Replace("'", "''") + "'");
                            }
                        }
                        else if (meta.type == FieldType.DOUBLE)
                        {
                            int position1 = item.QueryValue.LastIndexOf(".");
                            int position2 = item.QueryValue.LastIndexOf(",");

                            if (position1 > position2)
                            {
                                item.QueryValue = item.QueryValue.Replace(",", "");
                            }
                            else
                            {
                                item.QueryValue = item.QueryValue.Replace(".", "");
                                item.QueryValue = item.QueryValue.Replace(",", ".");
                            }
                        }
                        else if (meta.type == FieldType.INTEGER)
                        {
                            item.QueryValue = item.QueryValue.Replace(".", "");
                            item.QueryValue = item.QueryValue.Replace("-", "");
                            item.QueryValue = item.QueryValue.Replace("/", "");
                        }
                    }
                }
            }
        }

        #region " Protected Methods ... "

        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields, DataBaseParameters dbParameters,
            string fieldPrimaryKey, string fieldSort, List<long> idsToExport)
        {
            // Returns no DataSet for this overload; callers receive null.
            return null;
        }

        protected override DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters,
            string fieldPrimaryKey, string fieldSort)
        {
            // Returns no DataSet; callers receive null.
            return null;
        }

        /// <summary>
        /// Create XML Logs parameter
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public override IDataParameter CreateInsertLogTextParameter(string fieldName)
        {
            // The parameter starts with a null value and String type; the caller sets the text
            // later.
            return dbProvider.CreateParameter(fieldName, (object)null, ParameterDirection.Input, DbType.String);
        }

        /// <summary>
        /// Compares metadata fields with the table's catalog columns in both directions and returns
        /// one message per mismatch. An empty list means they agree.
        /// </summary>
        public override List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName)
        {
            const string QUERY_FORMAT = "SELECT COLNAME, TYPENAME, LENGTH, SCALE, NULLS FROM SYSCAT.COLUMNS WHERE UPPER(SYSCAT.COLUMNS.TABNAME) = {0}TABLENAME";
            
            List<string> result = new List<string>();
            string QueryString = string.Format(QUERY_FORMAT, dbProvider.DBParameterPrefix());
            DataBaseParameters tableParameters = new DataBaseParameters();
            tableParameters.Add(dbProvider.CreateParameter("TABLENAME", tableName.ToUpper(), ParameterDirection.Input, DbType.String));
            DataSet dSet = DataBaseHelper.ExecuteDataSet(dbConnection, null, CommandType.Text, QueryString, tableParameters, dbProvider);
            
            // First pass: each metadata field whose databaseName is missing from the table adds a
            // message naming that field.
            foreach(ColdFieldVO meta in metaFields)
            {
                bool hasMetaField = false;
                foreach(DataRow row in dSet.Tables[0].Rows)
                {
                    string databaseName = Convert.ToString(row["COLNAME"]).ToUpper();
                    if (databaseName == meta.databaseName.ToUpper())
                    {
                        hasMetaField = true;
                        break;
                    }
                }
            
                if (!hasMetaField)
                {
                    const string FIELD_NOT_EXIST = "O campo {0} não está na tabela";
                    string message = string.Format(FIELD_NOT_EXIST, meta.databaseName);
                    result.Add(message);
                }
            }
            
            // Second pass: each table column that no metadata field describes adds a message. It
            // skips the columns added by CreateMetadataTable itself (OID, DocSequence, HashCode,
            // MascaraID and the special-kind columns).
            foreach(DataRow row in dSet.Tables[0].Rows)
            {
                string databaseName = Convert.ToString(row["COLNAME"]).ToUpper();
                if (databaseName == "OID" || databaseName == "DOCSEQUENCE" || databaseName == "HASHCODE" 
                    || databaseName == "MASCARAID" || databaseName == "EXTRADOCS" || databaseName == "IDEID1" 
                    || databaseName == "IDEID2" || databaseName == "IDEID3" || databaseName == "IDE_ID_RELATED" 
                    || databaseName == "IDE_ID_ANNULMENT" || databaseName == "IDE_ID_SUBSTITUTE")
                    continue; // OK

                bool hasCampoTabela = false;
                    
                foreach(ColdFieldVO meta in metaFields)
                {
                    if (databaseName == meta.databaseName.ToUpper())
                    {
                        hasCampoTabela = true;
                        break;
                    }
                }

                if (!hasCampoTabela)
                {
                    const string CAMPO_NAO_EXISTE = "O campo {0} não está na lista de campos dos metadados";
                    string message = string.Format(CAMPO_NAO_EXISTE, databaseName);
                    result.Add(message);
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Returns OID and IDE_ID for one block of rows, optionally only first pages (DOCSEQUENCE =
        /// 1).
        /// </summary>
        public override DataTable FindIdeIdValues(string tableName, int blockSize, int currBlockPosition, bool useDocSequenceFilter)
        {
             StringBuilder queryString = new StringBuilder($"SELECT OID, IDE_ID FROM {tableName}");

            if (useDocSequenceFilter)
                queryString.Append(" WHERE DOCSEQUENCE = 1");
            
            // Blocks are 1-based and the range is inclusive; blockSize 1000 at block 3 reads rows
            // 2001 to 3000.
            int startRecord = (blockSize * (currBlockPosition - 1)) + 1;
            int endRecord = currBlockPosition * blockSize;
            
            // Unlike ExecuteColdSearchQuery, the bounds are bound as MIN and MAX parameters.
            var queryOrdered = string.Format("SELECT * FROM (SELECT Q.*, (ROWNUMBER() OVER ()) AS RNUM FROM (" + queryString + ") Q) TB WHERE TB.RNUM BETWEEN {0}MIN AND {0}MAX", dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("MIN", startRecord);
            param.Add("MAX", endRecord);
            
            DataTable dTable = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryOrdered, param, dbProvider).Tables[0];

            return dTable;
        }

        /// <summary>
        /// Drops trigger BI_&lt;table&gt;; the metadata argument is not used.
        /// </summary>
        public override void RemoveOldTriggers(string tableName, ColdMetadataVO metadata)
        {
            string queryString = $"DROP TRIGGER BI_{tableName}";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryString);
        }

        public override DataTable GetCnpjs(string tableName)
        {
            // Returns the UF and issuer CNPJ pairs of the table, one row per pair, ordered by
            // CNPJ.
            string query = string.Format("select distinct(ide_cuf), emit_cnpj from {0} group by emit_cnpj, ide_cuf order by emit_cnpj", tableName);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbProvider).Tables[0];
        }

        /// <summary>
        /// Reads the next batch of rows with OID greater than lastId in ascending OID order.
        /// Callers pass the last OID they received to continue from there.
        /// </summary>
        public override DataTable GetRows(string tableName, long lastId, int querySize)
        {
            string queryString = string.Format("SELECT OID, IDE_ID, IDE_DEMI, XML_NFE, DOC_NFE, XML_AUT, XML_CANC, DOCSEQUENCE, STATUSNFE FROM {0} WHERE OID > {1}OID ORDER BY OID ASC", tableName, dbProvider.DBParameterPrefix());
            // The strict "<" keeps row numbers below SIZE, so querySize 500 returns at most 499
            // rows.
            string queryOrdered = string.Format("SELECT * FROM (SELECT Q.*, (ROWNUMBER() OVER ()) AS RNUM FROM (" + queryString + ") Q) TB WHERE TB.RNUM < {0}SIZE", dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("OID", lastId);
            param.Add("SIZE", querySize);

            DataTable dTable = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryOrdered, param, dbProvider).Tables[0];

            return dTable;
        }

        /// <summary>
        /// Reads the XML columns, CNPJ and UF of the first page (DOCSEQUENCE = 1) of the document
        /// whose IDE_ID equals nfeKey.
        /// </summary>
        public override DataTable GetSpecificRow(string tableName, string nfeKey)
        {
            string queryString = string.Format("SELECT XML_AUT, XML_CANC, XML_NFE, XML_DADOSADIC, EMIT_CNPJ, IDE_CUF FROM {0} WHERE IDE_ID = {1}NFEKEY AND DOCSEQUENCE = 1", tableName, dbProvider.DBParameterPrefix());
            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("NFEKEY", nfeKey);

            DataTable dTable = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryString, param, dbProvider).Tables[0];

            return dTable;
        }

        public override IDbCommand PrepareCommandText(string commandText)
        {
            // Command text written with the "(paramSintax)" placeholder gets DB2's "@" prefix,
            // e.g. "(paramSintax)ID" becomes "@ID".
            commandText = commandText.Replace("(paramSintax)", "@");
            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, commandText);
        }

        /// <summary>
        /// Runs one prepared command once per value array. Parameters are created once, in
        /// lstParameters order, and refilled by position for each array. Each array may hold at
        /// most as many values as there are parameters.
        /// </summary>
        public override void ExecutePreparedCommand(IDbCommand command, List<eForms.Services.Business.Cold.ParameterFieldVO> lstParameters, List<object[]> paramsValues)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();

            foreach (eForms.Services.Business.Cold.ParameterFieldVO paramField in lstParameters)
            {
                // Parameters start as empty strings with the declared DbType and get their real
                // values per row below.
                dbParameters.Add(dbProvider.CreateParameter("@" + paramField.ParameterName, "", ParameterDirection.Input, paramField.ParamaterType));
            }

            foreach (object[] values in paramsValues)
            {
                int i = 0;
                foreach (object value in values)
                {
                    // The Nth value goes into the Nth parameter and is converted according to that
                    // parameter's DbType; Date and DateTime go through Convert.ToDateTime under
                    // the thread culture.
                    eForms.Services.Business.Cold.ParameterFieldVO param = lstParameters[i];

                    switch (param.ParamaterType)
                    {
                        case DbType.Date:
                            dbParameters[i].Value = Convert.ToDateTime(value);
                            break;
                        case DbType.DateTime:
                            dbParameters[i].Value = Convert.ToDateTime(value);
                            break;
                        case DbType.Int16:
                            dbParameters[i].Value = Convert.ToInt16(value);
                            break;
                        case DbType.Int32:
                            dbParameters[i].Value = Convert.ToInt32(value);
                            break;
                        case DbType.Int64:
                            dbParameters[i].Value = Convert.ToInt64(value);
                            break;
                        default:
                            dbParameters[i].Value = value;
                            break;
                    }

                    i++; //incrementa a quantidade de parâmetros inclusos no statement                  
                }

                // Executes once per array with the same parameter objects, so values left over
                // from a longer earlier array stay set.
                DataBaseHelper.ExecutePreparedCommand(command, dbParameters);
            }            
        }

        /// <summary>
        /// Copies rows from sourceRegisters into tableName with one prepared INSERT and copies each
        /// row's events into &lt;table&gt;_EVT. Source OID and IMPORTED are dropped, and some
        /// columns are computed or compressed on the way. Returns true when the observer asked to
        /// stop and false when all rows were copied.
        /// </summary>
        public override bool MigrateColdRegisters(string tableName, DataSet sourceRegisters, DataSet sourceRegistersEvents, JalvaTec.Util.IProgressBarAndLogObserver observer, bool compact)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);

            #region Identify colunms for insert with flags from current cold database

            List<string> lstColumn = new List<string>();

            // Column names are upper-cased here and looked up in each DataRow by that name, which
            // works because DataRow lookup ignores case when no exact match exists.
            foreach (DataColumn column in sourceRegisters.Tables[0].Columns)
                if (column.ColumnName.ToUpper() != "OID" && column.ColumnName.ToUpper() != "IMPORTED")
                    lstColumn.Add(column.ColumnName.ToUpper());

            bool containsStatusNfe = false;
            bool containsEmitCnpj = false;
            bool containsDestCpj = false;
            bool containsStatusMdfe = false;

            // A STATUSNFE column marks NF-e data. TRANSP_IE is then read from the XML when the
            // source lacks it, and containsEmitCnpj records that addition. STATUS_MDFE marks MDF-e
            // data.
            if (lstColumn.Contains("STATUSNFE"))
            {
                containsStatusNfe = true;

                if (!lstColumn.Contains("TRANSP_IE"))
                {
                    lstColumn.Add("TRANSP_IE");
                    containsEmitCnpj = true;
                }
            }
            else if (lstColumn.Contains("STATUS_MDFE"))
                containsStatusMdfe = true;

            // DEST_CPF is likewise computed from the XML when the source lacks it, and LEGADO is
            // always written as 1 so migrated rows can be told apart.
            if (!lstColumn.Contains("DEST_CPF"))
            {
                lstColumn.Add("DEST_CPF");
                containsDestCpj = true;
            }

            if (!lstColumn.Contains("LEGADO"))
                lstColumn.Add("LEGADO");

            //Adiciona os campos virtuals para coldnfe ou coldcte
            StringBuilder sqlTotalMetaValue = new StringBuilder();
            // The catalog check decides whether the target table has the computed total column. It
            // is added only for NF-e data when absent from the source, and removed when the target
            // lacks it.
            sqlTotalMetaValue.AppendFormat("SELECT count(1) FROM SYSCAT.COLUMNS ");
            sqlTotalMetaValue.AppendFormat("WHERE TABNAME = {0}TABLENAME AND COLNAME = '{1}'", dbProvider.DBParameterPrefix(), "TOTAL_ICMSTOT_VNF");

            DataBaseParameters totalTableParameters = new DataBaseParameters();
            totalTableParameters.Add(dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));

            int countByColumnTotalValue = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlTotalMetaValue.ToString(), totalTableParameters));
            if (countByColumnTotalValue > 0 && !lstColumn.Contains("TOTAL_ICMSTOT_VNF") && containsStatusNfe)
                lstColumn.Add("TOTAL_ICMSTOT_VNF");
            else if (countByColumnTotalValue == 0 && lstColumn.Contains("TOTAL_ICMSTOT_VNF"))
                lstColumn.Remove("TOTAL_ICMSTOT_VNF");

            StringBuilder sqlCteTotalMetaValue = new StringBuilder();
            sqlCteTotalMetaValue.AppendFormat("SELECT count(1) FROM SYSCAT.COLUMNS ");
            sqlCteTotalMetaValue.AppendFormat("WHERE TABNAME = {0}TABLENAME AND COLNAME = '{1}'", dbProvider.DBParameterPrefix(), "VPREST_VTPREST");

            DataBaseParameters cteTableParameters = new DataBaseParameters();
            cteTableParameters.Add(dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));

            int countByColumnCteTotalValue = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCteTotalMetaValue.ToString(), cteTableParameters));
            // The CT-e total column is added only when the data is neither NF-e nor MDF-e and the
            // target has it, and removed when the target lacks it.
            if (countByColumnCteTotalValue > 0 && !lstColumn.Contains("VPREST_VTPREST") && !containsStatusNfe && !containsStatusMdfe)
                lstColumn.Add("VPREST_VTPREST");
            else if (countByColumnCteTotalValue == 0 && lstColumn.Contains("VPREST_VTPREST"))
                lstColumn.Remove("VPREST_VTPREST");

            #endregion

            // CreateInsertSql also fills dbParameters, one per entry of lstColumn in the same
            // order, which the index i below relies on.
            string sqlInsert = DataBaseHelper.CreateInsertSql(tableName, lstColumn, dbParameters, dbProvider.DBParameterPrefix());
            Oblato.Parser.XmlManipulation xmlManip = new Oblato.Parser.XmlManipulation();
            // The same prepared command serves both the document insert and the event inserts, so
            // its CommandText is switched back after each row.
            using (IDbCommand commandRowData = DataBaseHelper.PreparaCommand(dbConnection, dbTransaction, sqlInsert))
            {
                foreach (DataRow row in sourceRegisters.Tables[0].Rows)
                {
                    // A stop request returns at once. Rows already inserted stay within the
                    // caller's transaction.
                    if (observer.Stop)
                        return true;

                    #region Set values of parameters before insert in current cold database

                    for (int i = 0; i < lstColumn.Count; i++)
                    {
                        string collumn = lstColumn[i];

                        if (collumn == "TRANSP_IE" && containsEmitCnpj)
                        {
                            // Decompresses the stored NF-e XML and takes the IE tag under
                            // transporta. A missing or empty value is written as DBNull.
                            string valueTagTraspIE = xmlManip.TagSeek(JalvaTec.Util.Compression.DeCompress(row["XML_NFE"].ToString()), "IE", "transporta");

                            if (string.IsNullOrEmpty(valueTagTraspIE))
                                dbParameters[i].Value = DBNull.Value;
                            else
                                dbParameters[i].Value = valueTagTraspIE;
                        }
                        else if (collumn == "DEST_CPF" && containsDestCpj)
                        {
                            // CPF under dest comes from XML_NFE for NF-e data and from XML_CTE
                            // otherwise; it is stored as DBNull when absent.
                            string valueTagDestCPF = xmlManip.TagSeek(JalvaTec.Util.Compression.DeCompress(row[containsStatusNfe ? "XML_NFE" : "XML_CTE"].ToString()), "CPF", "dest");

                            if (string.IsNullOrEmpty(valueTagDestCPF))
                                dbParameters[i].Value = DBNull.Value;
                            else
                                dbParameters[i].Value = valueTagDestCPF;
                        }
                        else if (collumn == "IDEID1" || collumn == "IDEID2" || collumn == "IDEID3")
                        {
                            // The key without its prefix is split into three numbers of 15, 15 and
                            // 14 digits, which fills a 44-character key exactly.
                            string cleanDocKey = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(row["IDE_ID"].ToString());

                            if (collumn == "IDEID1")
                                dbParameters[i].Value = Convert.ToInt64(cleanDocKey.Substring(0, 15));
                            else if (collumn == "IDEID2")
                                dbParameters[i].Value = Convert.ToInt64(cleanDocKey.Substring(15, 15));
                            else if (collumn == "IDEID3")
                                dbParameters[i].Value = Convert.ToInt64(cleanDocKey.Substring(30, 14));
                        }
                        else if (collumn == "LEGADO")
                        {
                            dbParameters[i].Value = 1;
                        }
                        else if (compact && (collumn == "XML_AUT" || collumn == "XML_CANC" || collumn == "XML_NFE" || collumn == "XML_CTE" || collumn == "XML_DADOSADIC" || collumn == "DOC_NFE" || collumn == "DOC_CTE" || collumn == "EXTRADOCS") && !row.IsNull(collumn))
                        {
                            // With compact set, non-null XML and document columns are compressed
                            // as UTF-8 text before insertion.
                            dbParameters[i].Value = JalvaTec.Util.Compression.Compress(row[collumn].ToString(), Encoding.UTF8);
                        }
                        else if (collumn == "TOTAL_ICMSTOT_VNF")
                        {
                            var regex = new System.Text.RegularExpressions.Regex(@"(TOTAL_ICMSTOT_VNF\)\s/V\()(?<VALOR>[^\)]*)");
                            var matches = regex.Matches(row["DOC_NFE"].ToString());
                            double icmsTotValue = 0;

                            foreach (System.Text.RegularExpressions.Match match in matches)
                            {
                                icmsTotValue = Convert.ToDouble(match.Groups["VALOR"].ToString());
                            }

                            dbParameters[i].Value = icmsTotValue;
                        }
                        else if (collumn == "VPREST_VTPREST")
                        {
                            // Same extraction for the CT-e total from DOC_CTE, defaulting to 0.
                            var regex = new System.Text.RegularExpressions.Regex(@"(VPREST_VTPREST\)\s/V\()(?<VALOR>[^\)]*)");
                            var matches = regex.Matches(row["DOC_CTE"].ToString());
                            double totalVprest = 0;

                            foreach (System.Text.RegularExpressions.Match match in matches)
                            {
                                totalVprest = Convert.ToDouble(match.Groups["VALOR"].ToString());
                            }

                            dbParameters[i].Value = totalVprest;
                        }
                        else if (collumn == "MASCARAID")
                        {
                            // MASCARAID is upper-cased before insertion.
                            dbParameters[i].Value = row[collumn].ToString().ToUpper();
                        }
                        else
                            dbParameters[i].Value = row[collumn];
                    }

                    #endregion

                    #region Local util for insert and bring id event

                    // Inserts the row and returns the identity value generated for it, which
                    // becomes the OID of the copied events.
                    long idColded = DataBaseHelper.ExecutePreparedReturnId(commandRowData, dbParameters);

                    #endregion

                    //Migrate event rows
                    MigrateColdEventRegisters(commandRowData, sourceRegistersEvents, tableName, Convert.ToInt64(row["OID"]), idColded);

                    // Reports one more row to the observer after the row and its events are
                    // stored.
                    observer.IncrementProgressBarValue();
                    // MigrateColdEventRegisters replaced the command text with the event INSERT,
                    // so it is restored before the next document row.
                    commandRowData.CommandText = sqlInsert;
                }
            }

            // Clears the rows of the caller's source table to free memory. Setting the argument to
            // null affects only this method.
            sourceRegisters.Tables[0].Rows.Clear();
            sourceRegisters = null;

            return false;
        }

        /// <summary>
        /// Copies the events whose OID equals sourceId into &lt;table&gt;_EVT through the shared
        /// command, replacing OID with destId. EVENTID and IMPORTED are left out so the target
        /// generates its own event ids.
        /// </summary>
        private void MigrateColdEventRegisters(IDbCommand command, DataSet sourceRegistersEvents, string tableName, long sourceId, long destId)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);

            #region Identify colunms for insert with flags from events current cold database

            List<string> lstColumn = new List<string>();

            foreach (DataColumn column in sourceRegistersEvents.Tables[0].Columns)
                if (column.ColumnName.ToUpper() != "EVENTID" && column.ColumnName.ToUpper() != "IMPORTED")
                    lstColumn.Add(column.ColumnName.ToUpper());

            #endregion

            string sqlInsert = DataBaseHelper.CreateInsertSql(string.Format("{0}{1}", tableName, "_EVT"), lstColumn, dbParameters, dbProvider.DBParameterPrefix());
            // The command text is changed even when no event rows match, which is why the caller
            // restores it.
            command.CommandText = sqlInsert;

            //obtem somente linhas do evento correspondente
            DataRow[] rows_ = sourceRegistersEvents.Tables[0].Select(string.Format("OID = {0}", sourceId));

            #region Set values in event parameters

            foreach (DataRow row in rows_)
            {
                for (int i = 0; i < lstColumn.Count; i++)
                {
                    string collumn = lstColumn[i];
                    // Values are assigned by position, matching the parameter order produced by
                    // CreateInsertSql for lstColumn.
                    dbParameters[i].Value = (collumn == "OID") ? destId : row[collumn];
                }

                DataBaseHelper.ExecutePrepared(command, dbParameters);
            }
            #endregion
        }


        #region File Generator 

        /// <summary>
        /// Creates the three file-generator tables in foreign-key order: tbRequest, then
        /// tbRequestInstance referencing it, then tbRequestDocument referencing the instance. Each
        /// has an identity primary key.
        /// </summary>
        public override void CreateFileGeneratorTables()
        {
            string query = @"CREATE TABLE tbRequest(
                      requestId BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY,
                      requestname varchar(100),
                      coldConnectionId BIGINT,
                      requestDate TIMESTAMP,
                      finishDate TIMESTAMP,
                      username varchar(50),
                      domain varchar(255),
                      requestStatus SMALLINT,
                      requestData BLOB,
                      requestDistributed SMALLINT,
                      PRIMARY KEY (requestId)
                )";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

            // Each instance row belongs to one request through requestid.
            query = @"CREATE TABLE tbRequestInstance(
                      requestinstanceid BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY,
                      requestid BIGINT,
                      instanceid BIGINT,
                      filename varchar(255),
                      requestInstanceStatus SMALLINT NOT NULL,
                      requestData BLOB,
                      PRIMARY KEY (requestinstanceid),
                      FOREIGN KEY (requestid) REFERENCES tbRequest (requestid)
                )";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

            // The foreign key names no column, so it refers to the primary key of
            // tbRequestInstance, requestinstanceid.
            query = @"CREATE TABLE tbRequestDocument(
                      requestDocumentId BIGINT NOT NULL GENERATED ALWAYS AS IDENTITY,
                      requestInstanceId BIGINT NOT NULL,
                      documentData BLOB,
                      documentId BIGINT NOT NULL,
                      fileName varchar(255) NOT NULL,
                      PRIMARY KEY (requestDocumentId),
                      FOREIGN KEY (requestInstanceId) REFERENCES tbRequestInstance
                )";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }
        #endregion
    }
    #endregion
}

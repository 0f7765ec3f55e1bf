/*
 * Reads and writes document tables in Oracle through the connection, transaction and provider held
 * by the base class, casting them to System.Data.OracleClient types wherever large text or binary
 * values must be bound. Inserts turn entry items into an INSERT whose text columns are passed as
 * temporary server LOBs, and the migration path copies source rows and their event rows into a
 * target table, reading each new OID back from the sequence that the table's trigger advances.
 * Layout files live as BLOBs in the Mascaras table, which CreateBasicDBStructure sets up with the
 * two procedures that the layout methods call. The DDL methods build each document table with a
 * SEQ_ sequence and a BI_ trigger, plus companion _EVT, _INUT and _COMP tables. Those companion
 * tables have foreign keys to the document table and to _EVT, so they must be created in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using Oblato.Parser;
using JalvaTec.License.Util;
using System.Text.RegularExpressions;
using System.Globalization;

namespace JalvaTec.Services.DAO.Oracle
{
    /// <summary>
    /// Every override runs against the connection and transaction kept by AbstractColdDAOImpl, and
    /// several of them cast these to OracleCommand, OracleTransaction or OracleConnection, so the
    /// class only works when the base holds an Oracle provider.
    /// </summary>
    public class OracleColdDAOImpl : AbstractColdDAOImpl
    {
        #region Metodos
        /// <summary>
        /// Reads the current value of the sequence named tableName plus "_SEQ", so passing
        /// "NFE_EVT" reads NFE_EVT_SEQ, the sequence that CreateEventTable creates. In Oracle,
        /// CURRVAL is only defined after the same session has taken NEXTVAL, which the _EVT_BI
        /// trigger does on insert, so call this right after the event insert and on the same
        /// connection.
        /// </summary>
        public override long GetJustInsertedEventId(string tableName, long oid)
        {

            // The query reads the sequence FROM the table itself, so it returns one row per table
            // row and ExecuteScalar keeps only the first. At least one row must exist, or there is
            // no scalar to parse.
            string sqlTemp = "SELECT " + tableName + "_SEQ.CURRVAL FROM " + tableName;

            return long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlTemp).ToString());


        }

        #region Métodos protegidos da classe pai

        /// <summary>
        /// Executa o insert de uma EDL, fazendo o tratamento especial que o Oracle exige para os campos LongText.
        /// A solução é bem estranha, requer vários métodos. Chamar o método pai provavelmente não servirá para o
        /// Oracle, mas funciona para outros SGBD.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="documentTableName"></param>
        /// <param name="metadata"></param>
        /// <returns></returns>
        public override string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata)
        {
            // The pt-BR culture parses DATETIME text with the day first, so "05/03/2020" becomes 5
            // March 2020 when the formatted value is turned back into a DateTime below.
            IFormatProvider culture = new System.Globalization.CultureInfo("pt-BR");

            // For each bound field this collects "FIELD: N caracteres. >> ", where N is the length
            // of the value after formatting. The collected text is the return value, so the caller
            // can report the size of every value sent in one insert.
            string itensSize = "";

            // Metadata fields are split once. LONGTEXT fields and DocumentFieldVO fields are sent
            // as temporary CLOB parameters, and every other metadata field is bound by its type.
            // Items that match no metadata field are handled by name further down.
            List<ColdFieldVO> clobFields = new List<ColdFieldVO>();
            List<ColdFieldVO> others = new List<ColdFieldVO>();
            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
            foreach (ColdFieldVO field in metadata.fields)
            {
                if (field.type == FieldType.LONGTEXT || field is DocumentFieldVO)
                {
                    clobFields.Add(field);
                }
                else
                    others.Add(field);
            }

            string sqlTemp = "INSERT INTO " + documentTableName;

            // The column list and the VALUES list grow in step, one entry per item, so the n-th
            // column name always pairs with the n-th value or placeholder.
            StringBuilder fields = new StringBuilder("(");
            StringBuilder values = new StringBuilder("VALUES(");

            int contAux = 0;
            foreach (EntryItemVO item in parameters)
            {
                // Formats QueryValue in place before anything reads it: strings are quoted,
                // numbers normalised and dates reformatted. The lengths written to itensSize and
                // the values bound below are therefore the formatted ones.
                FormatValueToQuerySintax(item, metadata);

                // A comma goes in front of every item except the first, in both lists. With items
                // A, B the result is "(A,B" and "VALUES(x,y".
                if (contAux > 0)
                {
                    fields.Append(",");
                    values.Append(",");
                }

                fields.Append(item.FieldName);
                bool fieldEmpty = false;
                // A CLOB item gets a named placeholder ":FIELD" and a temporary LOB from
                // CreateParameter. fieldEmpty is set to mark the item as handled, so the other two
                // branches are skipped. The metadata-based formatter has no LONGTEXT case, so a
                // LONGTEXT value reaches the LOB as unquoted text.
                foreach (ColdFieldVO clobField in clobFields)
                {
                    if (item.FieldName == clobField.databaseName)
                    {

                        //Device que indentifica que fatura é que deu erro insert transmissao
                        values.Append(":" + item.FieldName);
                        itensSize += item.FieldName + ": " + item.QueryValue.Length.ToString() + " caracteres. >> ";
                        dbParameters.Add(CreateParameter(item));

                        fieldEmpty = true;
                        break;
                    }

                }
                // fieldAdd stays true only when the item matched neither a CLOB field nor any
                // other metadata field, and that leads to the by-name handling further down.
                bool fieldAdd = true;
                if (!fieldEmpty)
                {

                    //Trata campos diferentes de LongText
                    foreach (ColdFieldVO field in others)
                    {
                        // The cast requires the parameter built by CreateParameterColdFieldBased
                        // to carry the EntryItemVO as its value. That value is then replaced by
                        // the formatted text with every single and double quote removed, which
                        // drops the quotes the formatter wrapped around strings, since a bound
                        // value needs none.
                        if (item.FieldName == field.databaseName)
                        {
                            values.Append(":" + item.FieldName);
                            itensSize += item.FieldName + ": " + item.QueryValue.Length.ToString() + " caracteres. >> ";
                            IDataParameter newParam = CreateParameterColdFieldBased(field, item);
                            EntryItemVO entryItemVO = (EntryItemVO)newParam.Value;
                            newParam.Value = entryItemVO.QueryValue.Replace("'", "").Replace("\"", "");

                            // For DATETIME the formatter has already produced text such as
                            // "25/12/2019". This text is parsed back with pt-BR into a real
                            // DateTime for the parameter. An empty value becomes 01/01/1900, and
                            // text that does not parse stays on the parameter as a string.
                            if (field.type == FieldType.DATETIME)
                            {
                                string value = item.QueryValue;
                                if (string.IsNullOrEmpty(value))
                                    value = "01/01/1900";

                                DateTime convertedValue;
                                if (DateTime.TryParse(value, culture, System.Globalization.DateTimeStyles.None, out convertedValue))
                                    newParam.Value = convertedValue;

                                dbParameters.Add(newParam);
                            }
                            else
                                dbParameters.Add(newParam);

                            fieldAdd = false;
                            break;
                        }
                    }

                    // Columns outside the metadata are handled by name. HASHCODE, compared
                    // case-sensitively, is bound as Int32. EXTRADOCS, compared ignoring case, gets
                    // a Clob parameter holding the text directly. Any other name has its value
                    // written straight into the SQL.
                    if (fieldAdd)
                    {
                        if (item.FieldName.Equals("HASHCODE"))
                        {
                            values.Append(":" + item.FieldName);
                            var param = new OracleParameter(":" + item.FieldName, OracleType.Int32);
                            param.Value = item.QueryValue;
                            param.Direction = ParameterDirection.Input;
                            dbParameters.Add(param);
                        }
                        else if (item.FieldName.Equals("EXTRADOCS", StringComparison.InvariantCultureIgnoreCase))
                        {
                            values.Append(":" + item.FieldName);
                            var param = new OracleParameter(":" + item.FieldName, OracleType.Clob);
                            param.Value = item.QueryValue;
                            param.Direction = ParameterDirection.Input;
                            dbParameters.Add(param);
                        }
                        else
                        {
                            // A value inlined here must already be valid SQL text. For example,
                            // MASCARAID "L1" was turned into 'L1' by the formatter, while an
                            // unformatted string would break the statement.
                            values.Append(item.QueryValue);
                        }
                    }
                }
                contAux++;
            }
            fields.Append(") ");
            values.Append(")");

            sqlTemp = sqlTemp + fields.ToString() + values.ToString();

            // One statement inserts the whole entry, with the CLOB, typed and by-name parameters
            // collected in the same DataBaseParameters. It runs inside dbTransaction, the same
            // transaction that the temporary LOBs were created in.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlTemp, dbParameters, false);
            return itensSize;
        }

        /// <summary>
        /// Builds a Clob input parameter for one item. A PL/SQL block creates a temporary CLOB on
        /// the server inside the current transaction, the item's text is written into it, and the
        /// LOB object becomes the value of a parameter named ":" plus the field name. That name
        /// matches the placeholders that Insert and UpdateField put in their SQL.
        /// </summary>
        private OracleParameter CreateParameter(EntryItemVO item)
        {
            OracleCommand cmd = (OracleCommand)dbConnection.CreateCommand();
            cmd.Transaction = (OracleTransaction)dbTransaction;
            // The anonymous block allocates the temporary LOB and hands its locator back through
            // the output bind :tempclob, which is the only parameter on this command.
            cmd.CommandText = "declare xx clob; begin dbms_lob.createtemporary(xx, false, 0); :tempclob := xx; end;";

            OracleParameter tmpClob = new OracleParameter("tempclob", OracleType.Clob);
            tmpClob.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(tmpClob);
            cmd.ExecuteNonQuery();

            // Parameters[0] is tmpClob, and once the block has run its value is an OracleLob
            // locator that can be written from the client.
            OracleLob lob = (OracleLob)cmd.Parameters[0].Value;
            lob.BeginBatch(OracleLobOpenMode.ReadWrite);
            // Encoding.Unicode yields two bytes per UTF-16 code unit, so a 10-character value
            // writes 20 bytes. BeginBatch and EndBatch wrap the single write in one read-write
            // batch.
            lob.Write(Encoding.Unicode.GetBytes(item.QueryValue), 0, Encoding.Unicode.GetBytes(item.QueryValue).Length);
            lob.EndBatch();

            OracleParameter newParam = new OracleParameter(":" + item.FieldName, OracleType.Clob);
            newParam.Value = lob;
            newParam.Direction = ParameterDirection.Input;

            return newParam;
        }


        /// <summary>
        /// Copies every row of the first table in sourceRegisters into tableName and then migrates
        /// that row's events. It returns true as soon as the observer asks to stop, or when event
        /// migration returns true. It returns false after all rows are done.
        /// </summary>
        public override bool MigrateColdRegisters(string tableName, DataSet sourceRegisters, DataSet sourceRegistersEvents, JalvaTec.Util.IProgressBarAndLogObserver observer, bool compact)
        {
            // The column list comes from the source, upper-cased, without OID and IMPORTED. OID is
            // left out because the target's BI_ trigger assigns a new one from SEQ_, and that
            // value is read back after each insert.
            List<string> fields = new List<string>();
            foreach (DataColumn column in sourceRegisters.Tables[0].Columns)
                if (column.ColumnName.ToUpper() != "OID" && column.ColumnName.ToUpper() != "IMPORTED") fields.Add(column.ColumnName.ToUpper());

            // Each include flag marks a column that this method adds to the list because the
            // source lacks it. Its value is read from the document XML rather than copied from the
            // source row.
            XmlManipulation xml = new XmlManipulation();
            string documentXml = null;
            bool includeTRANSP_IE = false;
            bool includeDEST_CPF = false;
            bool includeEMIT_XNOME = false;
            bool includeIDE_NATOP = false;
            bool includeDEST_XNOME = false;
            bool includeDEST_CNPJ = false;
            bool includeTOTAL_ICMSTOT_IPI = false;
            bool includeTOTAL_ICMSTOT_PIS = false;
            bool includeTOTAL_ICMSTOT_COFINS = false;
            bool includeTOTAL_ICMSTOT_VNF = false;
            bool includeTOTAL_ISSQNTOT_VBC = false;
            bool includeCOMPRA_XPED = false;

            //Verifica se é NF-e ou CT-e
            bool isNF = false;
            bool isMDF = false;

            
            // The document kind is inferred from the source columns. STATUSNFE means NF and
            // STATUS_MDFE means MDF; anything else is read as CT, using XML_CTE. Only NF sources
            // get the TRANSP_IE column added.
            if (fields.Contains("STATUSNFE"))
            {
                isNF = true;
                if (!fields.Contains("TRANSP_IE"))
                {
                    fields.Add("TRANSP_IE");
                    includeTRANSP_IE = true;
                }
            }
            else if (fields.Contains("STATUS_MDFE"))
            {
                isMDF = true;
            }

            // DEST_CPF is added for NF and CT sources when missing, but never for MDF.
            if (!fields.Contains("DEST_CPF") && !isMDF)
            {
                fields.Add("DEST_CPF");
                includeDEST_CPF = true;
            }

            // LEGADO is always in the list, and every migrated row gets the value 1 there, whether
            // or not the source had the column.
            if (!fields.Contains("LEGADO"))
                fields.Add("LEGADO");
            

            // Counts rows in user_tab_cols for the target table and column, with both names
            // upper-cased, so a count above zero means the current schema's table has that column.
            string cmdSql = "select count(1) from user_tab_cols where UPPER(table_name) = UPPER('{0}') and UPPER(column_name) = UPPER('{1}')";
            int columnCount = 0;

            //VPREST_VTPREST
            string cmdSqlCTe = "select count(1) from user_tab_cols where UPPER(table_name) = UPPER('{0}') and UPPER(column_name) = UPPER('{1}')";
            // VPREST_VTPREST is added only for CT sources when the target has it and the source
            // lacks it. It is removed whenever the target lacks it, so the INSERT never names a
            // column that does not exist there.
            columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSqlCTe, tableName, "VPREST_VTPREST")));
            if (columnCount > 0 && !fields.Contains("VPREST_VTPREST") && !isNF && !isMDF)
                fields.Add("VPREST_VTPREST");
            else if (columnCount == 0 && fields.Contains("VPREST_VTPREST"))
                fields.Remove("VPREST_VTPREST");

            // For NF sources, each of the nine XML-derived columns follows one rule. If the target
            // has it and the source lacks it, the column is added and flagged. If the target lacks
            // it, the column is dropped. If both have it, the source value is copied as is.
            if (isNF)
            {
                //EMIT_XNOME
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "EMIT_XNOME")));
                if (columnCount > 0 && !fields.Contains("EMIT_XNOME"))
                {
                    fields.Add("EMIT_XNOME");
                    includeEMIT_XNOME = true;
                }
                else if (columnCount == 0 && fields.Contains("EMIT_XNOME"))
                    fields.Remove("EMIT_XNOME");

                //IDE_NATOP
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "IDE_NATOP")));
                if (columnCount > 0 && !fields.Contains("IDE_NATOP"))
                {
                    fields.Add("IDE_NATOP");
                    includeIDE_NATOP = true;
                }
                else if (columnCount == 0 && fields.Contains("IDE_NATOP"))
                    fields.Remove("IDE_NATOP");

                //DEST_XNOME
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "DEST_XNOME")));
                if (columnCount > 0 && !fields.Contains("DEST_XNOME"))
                {
                    fields.Add("DEST_XNOME");
                    includeDEST_XNOME = true;
                }
                else if (columnCount == 0 && fields.Contains("DEST_XNOME"))
                    fields.Remove("DEST_XNOME");

                //DEST_CNPJ
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "DEST_CNPJ")));
                if (columnCount > 0 && !fields.Contains("DEST_CNPJ"))
                {
                    fields.Add("DEST_CNPJ");
                    includeDEST_CNPJ = true;
                }
                else if (columnCount == 0 && fields.Contains("DEST_CNPJ"))
                    fields.Remove("DEST_CNPJ");

                //TOTAL_ICMSTOT_IPI
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "TOTAL_ICMSTOT_IPI")));
                if (columnCount > 0 && !fields.Contains("TOTAL_ICMSTOT_IPI"))
                {
                    fields.Add("TOTAL_ICMSTOT_IPI");
                    includeTOTAL_ICMSTOT_IPI = true;
                }
                else if (columnCount == 0 && fields.Contains("TOTAL_ICMSTOT_IPI"))
                    fields.Remove("TOTAL_ICMSTOT_IPI");

                //TOTAL_ICMSTOT_PIS
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "TOTAL_ICMSTOT_PIS")));
                if (columnCount > 0 && !fields.Contains("TOTAL_ICMSTOT_PIS"))
                {
                    fields.Add("TOTAL_ICMSTOT_PIS");
                    includeTOTAL_ICMSTOT_PIS = true;
                }
                else if (columnCount == 0 && fields.Contains("TOTAL_ICMSTOT_PIS"))
                    fields.Remove("TOTAL_ICMSTOT_PIS");

                //TOTAL_ICMSTOT_COFINS
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "TOTAL_ICMSTOT_COFINS")));
                if (columnCount > 0 && !fields.Contains("TOTAL_ICMSTOT_COFINS"))
                {
                    fields.Add("TOTAL_ICMSTOT_COFINS");
                    includeTOTAL_ICMSTOT_COFINS = true;
                }
                else if (columnCount == 0 && fields.Contains("TOTAL_ICMSTOT_COFINS"))
                    fields.Remove("TOTAL_ICMSTOT_COFINS");

                //TOTAL_ICMSTOT_VNF
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "TOTAL_ICMSTOT_VNF")));
                if (columnCount > 0 && !fields.Contains("TOTAL_ICMSTOT_VNF"))
                {
                    fields.Add("TOTAL_ICMSTOT_VNF");
                    includeTOTAL_ICMSTOT_VNF = true;
                }
                else if (columnCount == 0 && fields.Contains("TOTAL_ICMSTOT_VNF"))
                    fields.Remove("TOTAL_ICMSTOT_VNF");

                //TOTAL_ISSQNTOT_VBC
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "TOTAL_ISSQNTOT_VBC")));
                if (columnCount > 0 && !fields.Contains("TOTAL_ISSQNTOT_VBC"))
                {
                    fields.Add("TOTAL_ISSQNTOT_VBC");
                    includeTOTAL_ISSQNTOT_VBC = true;
                }
                else if (columnCount == 0 && fields.Contains("TOTAL_ISSQNTOT_VBC"))
                    fields.Remove("TOTAL_ISSQNTOT_VBC");

                //COMPRA_XPED
                columnCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format(cmdSql, tableName, "COMPRA_XPED")));
                if (columnCount > 0 && !fields.Contains("COMPRA_XPED"))
                {
                    fields.Add("COMPRA_XPED");
                    includeCOMPRA_XPED = true;
                }
                else if (columnCount == 0 && fields.Contains("COMPRA_XPED"))
                    fields.Remove("COMPRA_XPED");
                
            }

            foreach (DataRow registerRow in sourceRegisters.Tables[0].Rows)
            {
                // The stop request is checked before each row. Returning true leaves the remaining
                // rows unmigrated and skips the final Rows.Clear.
                if (observer.Stop)
                    return true;

                // The document XML is decompressed only for rows with DOCSEQUENCE 1. Rows for
                // later pages reuse the XML of the most recent page-1 row, so a document's pages
                // must come after its first page in the source table.
                short docSequence = Convert.ToInt16(registerRow["DOCSEQUENCE"].ToString());
                if (docSequence == 1)
                {
                    // The XML column is chosen by the detected kind, and namespaces are removed
                    // from the XML before the tag lookups below.
                    documentXml = uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(isNF ? registerRow["XML_NFE"].ToString() : isMDF ? registerRow["XML_MDFE"].ToString() : registerRow["XML_CTE"].ToString()));
                }

                // Each row gets a fresh parameter set and INSERT text. The loop below indexes
                // parameters by each name's position in fields, so CreateInsertSql must add them
                // in that same order.
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                string sqlCommand = DataBaseHelper.CreateInsertSql(tableName, fields, parameters, dbProvider.DBParameterPrefix());

                using (IDbCommand cmd = DataBaseHelper.PreparaCommand(dbConnection, dbTransaction, sqlCommand))
                {
                    #region Verify if exist AccessKey
                    // A row whose access key, with its prefix removed, and page number already
                    // exist in the target is skipped. Because continue jumps to the next row, the
                    // progress bar is not advanced for skipped rows.
                    var accessKey = registerRow["IDE_ID"].ToString().RemoveDocumentKeyPrefix();
                    if (AccessKeyExists(accessKey, tableName, Convert.ToInt32(registerRow["DOCSEQUENCE"].ToString())))
                    {
                        continue;
                    }
                    #endregion

                    for (int i = 0; i < fields.Count; i++)
                    {
                        string columnName = fields[i];
                        // TRANSP_IE comes from the IE tag inside transporta. An empty result is
                        // stored as DBNull rather than an empty string, and the same rule applies
                        // to the other XML-derived columns below.
                        if (columnName == "TRANSP_IE" && includeTRANSP_IE)
                        {
                            string col = xml.TagSeek(documentXml, "IE", "transporta");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "DEST_CPF" && includeDEST_CPF)
                        {
                            string col = uUtil.FormatCPF(xml.TagSeek(documentXml, "CPF", "dest"));
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "LEGADO")
                        {
                            parameters[i].Value = 1;
                        }
                        else if ((columnName == "XML_AUT" || columnName == "XML_CANC" || columnName == "XML_NFE" || columnName == "XML_CTE" || columnName == "XML_MDFE" || columnName == "XML_DADOSADIC" || columnName == "DOC_NFE" || columnName == "DOC_CTE" || columnName == "DOC_MDFE" || columnName == "EXTRADOCS") && !registerRow.IsNull(columnName))
                        {
                            // Non-null document text columns are compressed first when compact is
                            // set. They are then written into a temporary CLOB, the same way
                            // CreateParameter does it. A null value falls through to the last
                            // branch and is copied as DBNull.
                            string value = compact ? JalvaTec.Util.Compression.Compress(registerRow[columnName].ToString(), Encoding.UTF8) : registerRow[columnName].ToString();
                            OracleCommand cmdTemp = (OracleCommand)dbConnection.CreateCommand();
                            cmdTemp.Transaction = (OracleTransaction)dbTransaction;
                            cmdTemp.CommandText = "declare xx clob; begin dbms_lob.createtemporary(xx, false, 0); :tempclob := xx; end;";

                            OracleParameter tmpClob = new OracleParameter("tempclob", OracleType.Clob);
                            tmpClob.Direction = ParameterDirection.Output;
                            cmdTemp.Parameters.Add(tmpClob);
                            cmdTemp.ExecuteNonQuery();

                            OracleLob lob = (OracleLob)cmdTemp.Parameters[0].Value;
                            lob.BeginBatch(OracleLobOpenMode.ReadWrite);
                            lob.Write(Encoding.Unicode.GetBytes(value), 0, Encoding.Unicode.GetBytes(value).Length);
                            lob.EndBatch();

                            OracleParameter newParam = new OracleParameter(":" + columnName, OracleType.Clob);
                            newParam.Value = lob;
                            newParam.Direction = ParameterDirection.Input;

                            // The provider-created parameter at this position is replaced by an
                            // OracleParameter of type Clob named ":COLUMN", so ExecutePrepared
                            // binds the LOB locator instead of a plain string.
                            parameters[i] = newParam;
                        }
                        else if (columnName == "TOTAL_ICMSTOT_VNF" && includeTOTAL_ICMSTOT_VNF)
                        {
                            string col = xml.TagSeek(documentXml, "vNF", "ICMSTot");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "VPREST_VTPREST")
                        {
                            Regex regexVService = new Regex(@"(VPREST_VTPREST\)\s\/V\()(?<VALOR>[^\)]*)", RegexOptions.None);
                            MatchCollection matchedAuthors = regexVService.Matches(registerRow["DOC_CTE"].ToString());

                            double sumValues = 0;
                            foreach (Match vService in matchedAuthors)
                            {
                                sumValues = Convert.ToDouble(vService.Groups["VALOR"].ToString());
                            }
                            parameters[i].Value = sumValues;
                        }
                        else if (columnName == "EMIT_XNOME" && includeEMIT_XNOME)
                        {
                            string col = xml.TagSeek(documentXml, "xNome", "emit");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "IDE_NATOP" && includeIDE_NATOP)
                        {
                            string col = xml.TagSeek(documentXml, "natOp", "ide");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "DEST_XNOME" && includeDEST_XNOME)
                        {
                            string col = xml.TagSeek(documentXml, "xNome", "dest");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if ((columnName == "DEST_CNPJ" && includeDEST_CNPJ) || (columnName == "DEST_CNPJ" && string.IsNullOrWhiteSpace(registerRow[columnName].ToString())))
                        {
                            // DEST_CNPJ is taken from the CNPJ tag inside dest when the column was
                            // added here or when the source value is blank. Unlike the other XML
                            // columns, a missing tag stores "0" instead of DBNull.
                            string col = uUtil.FormatCNPJ(xml.TagSeek(documentXml, "CNPJ", "dest"));
                            parameters[i].Value = string.IsNullOrEmpty(col) ? "0" : col;
                        }
                        else if (columnName == "TOTAL_ICMSTOT_IPI" && includeTOTAL_ICMSTOT_IPI)
                        {
                            string col = xml.TagSeek(documentXml, "vIPI", "ICMSTot");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "TOTAL_ICMSTOT_PIS" && includeTOTAL_ICMSTOT_PIS)
                        {
                            string col = xml.TagSeek(documentXml, "vPIS", "ICMSTot");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "TOTAL_ICMSTOT_COFINS" && includeTOTAL_ICMSTOT_COFINS)
                        {
                            string col = xml.TagSeek(documentXml, "vCOFINS", "ICMSTot");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "TOTAL_ISSQNTOT_VBC" && includeTOTAL_ISSQNTOT_VBC)
                        {
                            string col = xml.TagSeek(documentXml, "vBC", "ISSQNtot");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "COMPRA_XPED" && includeCOMPRA_XPED)
                        {
                            string col = xml.TagSeek(documentXml, "xPed", "compra");
                            parameters[i].Value = string.IsNullOrEmpty(col) ? (object)DBNull.Value : col;
                        }
                        else if (columnName == "MASCARAID")
                        {
                            // MASCARAID is upper-cased before insert; the other copied columns
                            // keep the source value unchanged.
                            parameters[i].Value = registerRow[columnName].ToString().ToUpper();
                        }
                        else
                            parameters[i].Value = registerRow[columnName];
                    }
                    // After the insert, CURRVAL of SEQ_{table} is the value the BI_ trigger just
                    // gave this row in this session. For example, if the trigger assigned 1042,
                    // newOid is 1042, and the events are relinked to that OID.
                    DataBaseHelper.ExecutePrepared(cmd, parameters);

                    long newOid = GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, string.Format("SELECT SEQ_{0}.CURRVAL FROM DUAL", tableName)));
                    // Events are looked up by the source OID and inserted under the new one. A
                    // true result from the event copy means a stop was requested and is passed
                    // straight up.
                    if (MigrateColdEventRegisters(sourceRegistersEvents, tableName, Convert.ToInt64(registerRow["OID"]), newOid, compact, observer))
                        return true;
                }

                observer.IncrementProgressBarValue();

            }

            // Only a full run empties the caller's source rows; an early stop leaves them in
            // place.
            sourceRegisters.Tables[0].Rows.Clear();
            sourceRegisters = null;

            return false;
        }

        /// <summary>
        /// Copies the event rows that belong to sourceId into tableName + "_EVT", pointing them at
        /// destId. EVENTID is left out so that the _EVT_BI trigger, which fires only when EVENTID
        /// is null, draws a new one from the event sequence.
        /// </summary>
        public override bool MigrateColdEventRegisters(DataSet sourceRegistersEvents, string tableName, long sourceId, long destId, bool compact, JalvaTec.Util.IProgressBarAndLogObserver observer)
        {
            List<string> fields = new List<string>();
            foreach (DataColumn column in sourceRegistersEvents.Tables[0].Columns)
            {
                if (column.ColumnName.ToUpper() != "EVENTID" && column.ColumnName.ToUpper() != "IMPORTED")
                {
                    fields.Add(column.ColumnName.ToUpper());
                }
            }

            if (!fields.Contains("LEGADO"))
                fields.Add("LEGADO");

            //Busca os registros de evento que são pertencentes ao registro no oid passado
            DataRow[] eventRegister = sourceRegistersEvents.Tables[0].Select(string.Format("OID = {0}", sourceId));
            foreach (DataRow row in eventRegister)
            {
                if (observer.Stop)
                    return true;

                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                string sqlCommand = DataBaseHelper.CreateInsertSql(tableName + "_EVT", fields, parameters, dbProvider.DBParameterPrefix());

                using (IDbCommand cmd = DataBaseHelper.PreparaCommand(dbConnection, dbTransaction, sqlCommand))
                {
                    for (int i = 0; i < fields.Count; i++)
                    {
                        string columnName = fields[i];
                        // Per column, OID is replaced by the target document's new OID and LEGADO
                        // is set to 1. XML_PROCEVENTO is compressed only when compact is set, and
                        // every other column is copied as read.
                        if (columnName == "OID")
                            parameters[i].Value = destId;
                        else if (columnName == "LEGADO")
                            parameters[i].Value = 1;
                        else if (compact && columnName == "XML_PROCEVENTO")
                            parameters[i].Value = JalvaTec.Util.Compression.Compress(row[columnName].ToString(), Encoding.UTF8);
                        else
                            parameters[i].Value = row[columnName];
                    }
                    DataBaseHelper.ExecutePrepared(cmd, parameters);
                }
            }

            // False means every event of this document was copied with no stop request.
            return false;
        }

        #region Insert antigo
        /// <summary>
        /// Executa o insert de uma EDL, fazendo o tratamento especial que o Oracle exige para os campos LongText.
        /// A solução é bem estranha, requer vários métodos. Chamar o método pai provavelmente não servirá para o
        /// Oracle, mas funciona para outros SGBD.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="documentTableName"></param>
        /// <param name="metadata"></param>
        /// <returns></returns>
        public void InsertOLD(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata)
        {
            // Inserts in two steps. First the row goes in with EMPTY_CLOB() in each CLOB column
            // and inline literals elsewhere. Then those CLOB columns are selected FOR UPDATE and
            // the text is written into their locators. Nothing is returned and no parameters are
            // bound.
            List<ColdFieldVO> clobFields = new List<ColdFieldVO>();
            foreach (ColdFieldVO field in metadata.fields)
            {
                if (field.type == FieldType.LONGTEXT || field is DocumentFieldVO)
                {
                    clobFields.Add(field);
                }
            }

            ///Primeiro: Fazer o insert com os campos que não são longText
            string sqlTemp = "INSERT INTO " + documentTableName;
            // updateItens keeps the CLOB items in insert order. The later SELECT lists them in the
            // same order, so reader column i is the LOB for updateItens[i].
            List<EntryItemVO> updateItens = new List<EntryItemVO>();

            StringBuilder fields = new StringBuilder("(");
            StringBuilder values = new StringBuilder("VALUES(");

            int contAux = 0;
            foreach (EntryItemVO item in parameters)
            {
                FormatValueToQuerySintax(item, metadata);

                if (contAux > 0)
                {
                    fields.Append(",");
                    values.Append(",");
                }

                fields.Append(item.FieldName);
                bool fieldFound = false;

                foreach (ColdFieldVO clobField in clobFields)
                {
                    if (item.FieldName == clobField.databaseName)
                    {
                        // EMPTY_CLOB() gives the column an empty but writable LOB locator, which
                        // is what lets the second step write into it.
                        values.Append("EMPTY_CLOB()");
                        updateItens.Add(item);
                        fieldFound = true;
                        break;
                    }

                }

                if (!fieldFound)
                {
                    // Every non-CLOB value is inlined, so it relies on the formatter having
                    // already quoted strings and normalised numbers and dates.
                    values.Append(item.QueryValue);
                }

                contAux++;
            }

            fields.Append(") ");
            values.Append(")");
            sqlTemp = sqlTemp + fields.ToString() + values.ToString();

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlTemp);

            //Agora monta a lista com as colunas EDB que devem ser atualizadas
            StringBuilder fieldsNames = new StringBuilder();
            fieldsNames.Append("SELECT ");
            int contaux2 = 0;
            foreach (EntryItemVO item in updateItens)
            {
                if (contaux2 > 0)
                    fieldsNames.Append(",");
                fieldsNames.Append(item.FieldName);
                contaux2++;
            }

            fieldsNames.Append(" FROM ");
            fieldsNames.Append(documentTableName);
            // FOR UPDATE locks the selected row within dbTransaction, which Oracle requires before
            // a LOB obtained through a SELECT can be written.
            fieldsNames.Append(" WHERE ROWNUM <= 1 ORDER BY OID DESC FOR UPDATE");

            IDbCommand cmd = dbConnection.CreateCommand();
            cmd.Transaction = dbTransaction;
            cmd.CommandText = fieldsNames.ToString();


            // A single Read positions the reader on the one row selected, so GetOracleLob(i) can
            // return each writable locator.
            OracleDataReader reader = (OracleDataReader)cmd.ExecuteReader();
            reader.Read();

            for (int i = 0; i < updateItens.Count; i++)
            {
                byte[] bytes = Encoding.Unicode.GetBytes(updateItens[i].QueryValue);  //Deve usar o Unicode por que o UTF8 gera um erro ao converter o valor de volta para string
                OracleLob clob = reader.GetOracleLob(i);
                clob.Write(bytes, 0, bytes.Length);
            }

            reader.Close();

        }
        #endregion

        #endregion
        #region documentlayout

        /// <summary>
        /// Opens the connection itself and uses its own transaction instead of dbTransaction. Step
        /// 1 writes the file into a temporary BLOB, and step 2 passes it to proc_Mascaras_Insert,
        /// which CreateBasicDBStructure creates. The connection must be closed on entry, because
        /// ADO.NET throws when Open is called on an open connection.
        /// </summary>
        public override void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            dbConnection.Open();

            OracleTransaction trans = (OracleTransaction)dbConnection.BeginTransaction();

            ///Passo 1 - Grava o documento
            OracleCommand cmd = (OracleCommand)dbConnection.CreateCommand();
            cmd.Transaction = trans;
            // Same temporary-LOB block as CreateParameter, but for a BLOB, since the layout file
            // is binary and is written as raw bytes without any encoding.
            cmd.CommandText = "declare xx blob; begin dbms_lob.createtemporary(xx, false, 0); :tempblob := xx; end;";

            OracleParameter tmpBlok = new OracleParameter("tempblob", OracleType.Blob);
            tmpBlok.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(tmpBlok);

            cmd.ExecuteNonQuery();
            OracleLob lob = (OracleLob)cmd.Parameters[0].Value;
            lob.BeginBatch(OracleLobOpenMode.ReadWrite);
            lob.Write(documentLayout.FileBuffer, 0, documentLayout.FileBuffer.Length);
            lob.EndBatch();

            //// Passo 2 - Agora grava as propriedades no banco	    	
            cmd.Parameters.Clear();
            // The same command object is reused. Clearing its parameters and switching to
            // StoredProcedure turns it into the call to proc_Mascaras_Insert, whose four arguments
            // are bound by name.
            cmd.CommandText = "proc_Mascaras_Insert";
            cmd.CommandType = CommandType.StoredProcedure;

            OracleParameter param1 = new OracleParameter("IN_Nome", OracleType.VarChar);
            param1.Value = documentLayout.Name;
            cmd.Parameters.Add(param1);

            OracleParameter param2 = new OracleParameter("IN_Arquivo", OracleType.Blob);
            param2.Value = lob;
            cmd.Parameters.Add(param2);

            OracleParameter param3 = new OracleParameter("IN_Data", OracleType.DateTime);
            param3.Value = documentLayout.Date;
            cmd.Parameters.Add(param3);

            OracleParameter param4 = new OracleParameter("IN_Descricao", OracleType.VarChar);
            param4.Value = documentLayout.Description;
            cmd.Parameters.Add(param4);

            // A failure in the procedure call rolls back the transaction and rethrows with the
            // same message, wrapping the original exception as the inner one. On success the
            // insert is committed. The connection stays open either way.
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw new Exception(ex.Message, ex);
            }

            trans.Commit();
        }

        /// <summary>
        /// Writes the new file into a temporary BLOB and then updates the Mascaras row found by
        /// Nome, all in a transaction opened here. If no row has that name the UPDATE changes
        /// nothing and no error is raised. As in the insert, the connection must be closed on
        /// entry.
        /// </summary>
        public override void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {

            dbConnection.Open();

            OracleTransaction trans = (OracleTransaction)dbConnection.BeginTransaction();

            //// Passo 1 - Grava o documento
            OracleCommand cmd = (OracleCommand)dbConnection.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandText = "declare xx blob; begin dbms_lob.createtemporary(xx, false, 0); :tempblob := xx; end;";

            OracleParameter tmpBlok = new OracleParameter("tempblob", OracleType.Blob);
            tmpBlok.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(tmpBlok);

            cmd.ExecuteNonQuery();
            OracleLob lob = (OracleLob)cmd.Parameters[0].Value;
            lob.BeginBatch(OracleLobOpenMode.ReadWrite);
            lob.Write(documentLayout.FileBuffer, 0, documentLayout.FileBuffer.Length);
            lob.EndBatch();

            //// Passo 2 - Agora insere na tabela os dados binários
            string sqlUpdate = "UPDATE Mascaras SET Data = :in_data, Descricao = :in_descricao, Arquivo = :in_arquivo WHERE Nome = :in_nome";

            cmd.Parameters.Clear();
            cmd.CommandText = sqlUpdate;
            cmd.CommandType = CommandType.Text;

            // System.Data.OracleClient binds parameters by name, so adding them in an order
            // different from the placeholders in the UPDATE text is fine.
            OracleParameter param1 = new OracleParameter("in_arquivo", OracleType.Blob);
            param1.Direction = ParameterDirection.Input;
            param1.Value = lob;
            cmd.Parameters.Add(param1);

            OracleParameter param2 = new OracleParameter("in_data", OracleType.DateTime);
            param2.Direction = ParameterDirection.Input;
            // .Date drops the time of day, so a layout saved at 14:30 on 3 May is stored as
            // midnight on 3 May.
            param2.Value = documentLayout.Date.Date;
            cmd.Parameters.Add(param2);

            OracleParameter param3 = new OracleParameter("in_descricao", OracleType.VarChar);
            param3.Direction = ParameterDirection.Input;
            // A null description or name becomes DBNull, so a null name matches no row, because
            // Nome = NULL is never true in SQL.
            param3.Value = (object)documentLayout.Description ?? DBNull.Value;
            cmd.Parameters.Add(param3);

            OracleParameter param4 = new OracleParameter("in_nome", OracleType.VarChar);
            param4.Direction = ParameterDirection.Input;
            param4.Value = (object)documentLayout.Name ?? DBNull.Value;
            cmd.Parameters.Add(param4);

            cmd.ExecuteNonQuery();

            cmd.Transaction.Commit();
        }

        #endregion

        #region Métodos abastrados da classe pai

        /// <summary>
        /// Executa uma busca principal no banco. Método protegido.
        /// </summary>
        /// <param name="fieldList"></param>
        /// <param name="fieldValues"></param>
        /// <param name="documentTableName"></param>
        /// <param name="dbParameters"></param>
        /// <returns></returns>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, List<long> idsToExport)
        {
            // Loads the chosen columns, or all of them when none are given, for an explicit list
            // of OIDs.
            StringBuilder sqlSelectCold = new StringBuilder(string.Format("SELECT {0} FROM {1}", string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName));

            string whereCold = " WHERE OID IN (";

            foreach (long id in idsToExport)
            {
                whereCold += id.ToString();
                whereCold += ",";

            }

            // Each id is followed by a comma, and the last one is removed here. For ids 5 and 9
            // the text " WHERE OID IN (5,9," becomes " WHERE OID IN (5,9" before the closing
            // parenthesis is appended.
            whereCold = whereCold.Remove(whereCold.Length - 1, 1);

            sqlSelectCold.Append(whereCold + ")");

            // With no sort field, the order is the key descending. A sort clause that does not
            // contain " ASC" or " DESC" gets " DESC" when it is the key itself and " ASC"
            // otherwise. With key OID, an empty sort gives "OID DESC", "OID" gives "OID DESC" and
            // "IDE_DEMI" gives "IDE_DEMI ASC".
            string orderCold = string.IsNullOrEmpty(fieldSort) ? fieldPrimaryKey + " DESC" : fieldSort;
            if (orderCold.IndexOf(" ASC") == -1 && orderCold.IndexOf(" DESC") == -1)
            {
                orderCold += (fieldPrimaryKey == orderCold ? " DESC" : " ASC");
            }

            sqlSelectCold.Append(" ORDER BY ");
            sqlSelectCold.Append(orderCold);


            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelectCold.ToString(), dbParameters, dbProvider);
        }

        /// <summary>
        /// Returns only the OIDs that match the raw whereClause, ordered by the same rule as the
        /// searches. An empty clause selects every row of the table.
        /// </summary>
        protected override DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort)
        {
            StringBuilder sqlSelectCold = new StringBuilder(string.Format("SELECT OID FROM {0}", documentTableName));

            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSelectCold.Append(" WHERE " + whereClause);
            }

            string orderCold = string.IsNullOrEmpty(fieldSort) ? fieldPrimaryKey + " DESC" : fieldSort;
            if (orderCold.IndexOf(" ASC") == -1 && orderCold.IndexOf(" DESC") == -1)
            {
                orderCold += (fieldPrimaryKey == orderCold ? " DESC" : " ASC");
            }

            sqlSelectCold.Append(" ORDER BY ");
            sqlSelectCold.Append(orderCold);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelectCold.ToString(), dbParameters, dbProvider);
        }

        /// <summary>
        /// Executa uma busca principal no banco com uma paginação. Método protegido.
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="documentTableName"></param>
        /// <param name="dbParameters"></param>
        /// <param name="actualPag"></param>
        /// <param name="sizePag"></param>
        /// <returns></returns>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilterOnly)
        {
            // Builds the filtered and sorted search, then wraps it so Oracle's rownum numbers the
            // rows after ORDER BY, and returns only the rows of the requested page.
            StringBuilder sqlSelectCold = new StringBuilder(string.Format("SELECT {0} FROM {1}", string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName));

            // With, inner-joins each document to its newest event whose TPEVENTO is 2, 3, 4 or 5,
            // chosen by the highest EVENTID per OID. That event's type shows up as MANIFESTACAO,
            // and documents without such an event drop out.
            if (manifestationDocumentFilterOnly == ManifestationDocumentFilter.With)
                sqlSelectCold.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");

            if (!string.IsNullOrEmpty(whereClause))
                sqlSelectCold.Append(" WHERE " + whereClause);

            // Without keeps only documents that have no event of types 2 to 5. It is joined with
            // AND when whereClause exists and with WHERE otherwise.
            if (manifestationDocumentFilterOnly == ManifestationDocumentFilter.Without)
                sqlSelectCold.Append((string.IsNullOrEmpty(whereClause) ? " WHERE " : "  AND ") + " OID NOT IN(SELECT OID FROM  " + documentTableName + "_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ");

            string orderCold = string.IsNullOrEmpty(fieldSort) ? fieldPrimaryKey + " DESC" : fieldSort;
            if (orderCold.IndexOf(" ASC") == -1 && orderCold.IndexOf(" DESC") == -1)
            {
                orderCold += (fieldPrimaryKey == orderCold ? " DESC" : " ASC");
            }


            // Pages count from 1, and page 0 is treated as 1. With sizePag 20, page 3 covers rnum
            // 41 through 60, since oneRow is 20*2+1 and lastRow is 3*20.
            if (actualPag == 0)
                actualPag = 1;

            int oneRow = sizePag * (actualPag - 1) + 1;
            int lastRow = actualPag * sizePag;

            sqlSelectCold.Append(" ORDER BY ");
            sqlSelectCold.Append(orderCold);

            // {0} becomes the provider's parameter prefix, so the bounds are bound as min and max.
            // The result carries an extra rnum column next to the selected ones.
            string sqlSelectColdNew = "SELECT * FROM (SELECT Q.*, rownum AS rnum FROM (" + sqlSelectCold.ToString() + ") Q)WHERE rnum BETWEEN {0}min AND {0}max";
            sqlSelectColdNew = string.Format(sqlSelectColdNew, dbProvider.DBParameterPrefix());
            dbParameters.Add("min", oneRow);
            dbParameters.Add("max", lastRow);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelectColdNew, dbParameters, dbProvider);
        }

        /// <summary>
        /// Recupera um layout. Método protegido.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public override byte[] RetrieveLayoutFile(object layoutID)
        {

            // Calls proc_MASCARAS_RETRIEVEFILE, which CreateBasicDBStructure creates (Oracle names
            // without quotes ignore case), and reads the OUT_File BLOB into a byte array. The
            // connection is opened when needed and is closed before returning, even if it was open
            // on entry.
            DataBaseParameters inputParameters = new DataBaseParameters();

            OracleParameter param1 = new OracleParameter("IN_ID", OracleType.VarChar);
            param1.Value = layoutID;
            param1.Direction = ParameterDirection.Input;
            inputParameters.Add(param1);

            OracleParameter param2 = new OracleParameter("OUT_File", OracleType.Blob);
            param2.Value = DBNull.Value;
            param2.Direction = ParameterDirection.Output;
            inputParameters.Add(param2);

            if (dbConnection.State != ConnectionState.Open)
                dbConnection.Open();

            //Cria um comando
            OracleCommand command = new OracleCommand("proc_MASCARAS_RETRIEVEFILE", dbConnection as OracleConnection);

            //Adiciona os parametros do procedimento
            command.Parameters.Add(param1);
            command.Parameters.Add(param2);
            command.CommandType = CommandType.StoredProcedure;

            //Executa o procedimento
            command.ExecuteNonQuery();

            byte[] fileArray = null;
            try
            {
                // If the output is not a readable LOB, the exception is swallowed and null is
                // returned. If no layout has the id, the procedure's SELECT INTO raises
                // NO_DATA_FOUND, and ExecuteNonQuery throws before this point.
                using (OracleLob image = (OracleLob)command.Parameters["OUT_File"].Value)
                {
                    fileArray = new byte[image.Length];
                    image.Read(fileArray, 0, fileArray.Length);
                }
            }
            catch
            {

            }

            dbConnection.Close();

            return fileArray;
        }

        public override List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
        {
            // Lists every layout from Mascaras. A null Descricao becomes an empty string through
            // Convert.ToString. When retrieveMask is set, each file is fetched with its own
            // procedure call, and that call closes dbConnection after every layout.
            List<DocumentLayoutVO> list = new List<DocumentLayoutVO>();
            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, "SELECT Nome,Data,Descricao FROM Mascaras", dbProvider);
            foreach (DataRow linha in dataset.Tables[0].Rows)
            {
                DocumentLayoutVO layout = new DocumentLayoutVO();
                layout.Name = Convert.ToString(linha["Nome"]);
                layout.Date = Convert.ToDateTime(linha["Data"]);
                layout.Description = Convert.ToString(linha["Descricao"]);
                if (retrieveMask)
                    layout.FileBuffer = RetrieveLayoutFile(layout.Name);

                list.Add(layout);
            }

            return list;
        }

        /// <summary>
        /// Verifica se as propriedades do documento serão válidas para inserir no banco. Método protegido.
        /// </summary>
        /// <param name="documentLayout"></param>
        /// <returns></returns>
        public override bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
        {
            // Returns true when no Mascaras row has this exact name, meaning the layout can be
            // inserted. The name parameter is declared InputOutput, but only its input value is
            // used.
            IProvider provider = dbProvider;
            IDataParameter dataParameter1 = provider.CreateParameter(":LAYOUTNAME", documentLayout.Name, ParameterDirection.InputOutput, DbType.String);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dataParameter1);

            string sqlQuery = "SELECT COUNT(*) FROM Mascaras where Nome = :LAYOUTNAME";

            int qtdRows = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, parameters));

            return qtdRows <= 0;
        }

        public override bool ValidateDocumentHashCode(int hashCode, List<ColdFieldVO> identifierFields, IDictionary<string, object> identifierValues, string tableName)
        {
            // Returns true when no row has this hash code and also the same value in every
            // identifier field. For fields CNPJ and NUM the text becomes "... where HashCode =
            // :HASHCODE AND CNPJ = :CNPJ AND NUM = :NUM".
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            StringBuilder sqlQuery = new StringBuilder("SELECT COUNT(*) FROM " + tableName + " where HashCode = :HASHCODE");

            parameters.Add(dbProvider.CreateParameter(":HASHCODE", hashCode, ParameterDirection.Input, DbType.Int32));

            foreach (ColdFieldVO field in identifierFields)
            {
                // Values are looked up in identifierValues by field.name, while the SQL uses
                // databaseName. Every identifier field needs an entry under its name, and the
                // parameters from CreateParameterColdFieldBased must be named after databaseName
                // to match the placeholders.
                parameters.Add(CreateParameterColdFieldBased(field, identifierValues[field.name]));
                sqlQuery.Append(" AND ").Append(field.databaseName).Append(" = ").Append(dbProvider.DBParameterPrefix()).Append(field.databaseName);
            }


            int qtdRows = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery.ToString(), parameters));

            return qtdRows <= 0;
        }

        /// <summary>
        /// Cria a uma tabela física no banco de dados para representar a metadado. Método protegido.
        /// </summary>
        /// <param name="filesize"></param>
        /// <param name="filetext"></param>
        /// <param name="tableName"></param>
        public override void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages)
        {
            // Builds the DDL for a document table from the metadata XML and runs it in this order:
            // the sequence, the table, the identifier index, the BI_ trigger, its enable, and then
            // CreateIndexes. The table has an OID key filled by the trigger, one column per
            // distinct databasename, and extra columns that depend on the metadata kind.
            string sqlCommandSeq = "SEQ_" + tableName;
            string sqlCommandTrigger = "BI_" + tableName;

            // NOCACHE makes every OID come straight from the sequence with no preallocated block.
            string sqlSequence = "CREATE SEQUENCE " + sqlCommandSeq + " MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 NOCACHE  NOORDER  NOCYCLE";

            string xmlMetadata = metadataFile;

            string fieldTypeText = "";
            string fieldNullText = "";
            string decimalQuantityString = "";

            // The XML needs a fields element whose child nodes all carry the databasename,
            // fieldkind, size, required and isidentifier attributes. Double fields also need
            // decimal. A missing attribute fails on .Value.
            StringReader sr = new StringReader(xmlMetadata);
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.Load(sr);
            System.Xml.XmlElement xmlElement = xmlDocument.DocumentElement;

            StringBuilder sqlCommandCreateTable = new StringBuilder();

            // Campos que deverão ser utilizados como primary key, uma vez criado o script de CREATE TABLE, é necessário montar 
            // a ALTER TABLE ao final, sendo necessário salvar as colunas em primary key
            List<string> primaryKeys = new List<string>();
            // The dictionary is used only as a set of names already emitted. A repeated
            // databasename is skipped, so the first definition of a column wins.
            IDictionary<string, object> dicColumnNames = new Dictionary<string, object>();

            string talbleColdName = tableName;
            sqlCommandCreateTable.AppendLine("CREATE TABLE " + talbleColdName + "(OID NUMBER(*,0) NOT NULL ENABLE,");

            for (int i = 0; i < xmlElement["fields"].ChildNodes.Count; i++)
            {
                string nameField = xmlElement["fields"].ChildNodes[i].Attributes["databasename"].Value.ToString();
                //Verifica se o nome do campo não existe, para que seja criado apenas uma vez
                if (dicColumnNames.ContainsKey(nameField))
                    continue;
                dicColumnNames.Add(nameField, null);

                string fieldType = xmlElement["fields"].ChildNodes[i].Attributes["fieldkind"].Value.ToString();
                string typeSize = xmlElement["fields"].ChildNodes[i].Attributes["size"].Value.ToString();
                string fieldNull = xmlElement["fields"].ChildNodes[i].Attributes["required"].Value.ToString();
                bool isIdentifier = xmlElement["fields"].ChildNodes[i].Attributes["isidentifier"].Value.ToString().ToUpper() == "TRUE";

                if (fieldType == "double")
                {
                    decimalQuantityString = xmlElement["fields"].ChildNodes[i].Attributes["decimal"].Value.ToString();

                }

                // Kind mapping: integer becomes NUMBER(*,0), string becomes VARCHAR2(size), blob
                // and longtext become CLOB, datetime becomes DATE, and double becomes
                // NUMBER(size,decimal). A string of size 60 gives "NOME VARCHAR2 (60)", and a
                // double of size 15 with 2 decimals gives "VALOR NUMBER (15,2)".
                if (fieldType == "integer") { fieldTypeText = "NUMBER(*,0)"; }


                if (fieldType == "string") { fieldTypeText = "VARCHAR2"; }

                if (fieldType == "blob" || fieldType == "longtext") { fieldTypeText = "CLOB"; }

                if (fieldType == "datetime") { fieldTypeText = "DATE"; }

                if (fieldType == "double") { fieldTypeText = "NUMBER"; }

                // Only the exact lower-case text "true" adds NOT NULL ENABLE. "True" or "TRUE"
                // leave the column nullable.
                fieldNullText = (fieldNull == "true") ? "NOT NULL ENABLE" : "";

                if (fieldType == "string")
                {
                    sqlCommandCreateTable.AppendLine(nameField + " " + fieldTypeText + " (" + typeSize + ") " + fieldNullText);
                }

                if (fieldType == "double")
                {
                    sqlCommandCreateTable.AppendLine(nameField + " " + fieldTypeText + " (" + typeSize + "," + decimalQuantityString + ") " + fieldNullText);
                }

                if (fieldType == "integer" || fieldType == "blob" || fieldType == "longtext" || fieldType == "datetime")
                {
                    sqlCommandCreateTable.AppendLine(nameField + " " + fieldTypeText + " " + fieldNullText);
                }

                // Every column is followed by a comma because at least the PRIMARY KEY clause
                // always comes after the field list.
                sqlCommandCreateTable.AppendLine(",");

                // Caso seja identificador, já deve ser criada a primary key no momento de criação da tabela
                if (isIdentifier)
                {
                    primaryKeys.Add(nameField);
                }

            }
            // Limpa os nomes dos campos. No final do percorrer, eles não são mais necessários, por isso, limpa
            // para evitar problemas de firstChance-memory ao executar o método.
            dicColumnNames.Clear();
            dicColumnNames = null;

            if (allowMultiplePages)
                sqlCommandCreateTable.Append("DocSequence NUMBER DEFAULT 1 NOT NULL,");

            // The same XML is loaded into a ColdMetadataVO only to learn SpecialKind, which
            // decides the extra columns, the HashCode and MascaraID columns, and whether the
            // identifier index is created.
            ColdMetadataVO coldMetadataVO = new ColdMetadataVO();
            coldMetadataVO.LoadFields(metadataFile, false);

            // Any special kind gets EXTRADOCS as CLOB and IDE_ID_RELATED as VARCHAR2(48), and CTe
            // also gets the annulment and substitute key columns. These names are skipped by
            // CheckMetadataCompatibility.
            if (coldMetadataVO.SpecialKind != SpecialMetadataKind.None)
                sqlCommandCreateTable.AppendLine("EXTRADOCS CLOB, IDE_ID_RELATED VARCHAR2(48),");

            if (coldMetadataVO.SpecialKind == SpecialMetadataKind.CTe)
                sqlCommandCreateTable.Append("IDE_ID_ANNULMENT VARCHAR2(48), IDE_ID_SUBSTITUTE VARCHAR2(48),");

            sqlCommandCreateTable.Append("PRIMARY KEY (OID) ENABLE");

            // Every kind except CTeEntrada gets HashCode and MascaraID, with a foreign key to
            // Mascaras(Nome), so CreateBasicDBStructure must have created Mascaras before this
            // runs.
            if (coldMetadataVO.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                sqlCommandCreateTable.Append(",HashCode NUMBER NOT NULL");
                sqlCommandCreateTable.Append(",MascaraID VARCHAR2(50) NOT NULL ENABLE, FOREIGN KEY(MascaraID) REFERENCES Mascaras(Nome) ENABLE");
            }

            sqlCommandCreateTable.AppendLine(")");

            // The trigger overwrites :NEW.oid from SEQ_ on every insert, so any OID sent by the
            // caller is replaced. MigrateColdRegisters reads SEQ_ CURRVAL back to learn the value
            // used.
            StringBuilder sqlSequenceTrigger = new StringBuilder("CREATE OR REPLACE TRIGGER " + sqlCommandTrigger
            + " before insert on " + talbleColdName + " for each row begin select " + sqlCommandSeq + ".nextval into :NEW.oid from dual; end;");

            string sqlSequenceTriggerEnable = "ALTER TRIGGER " + sqlCommandTrigger + " ENABLE";

            // Oracle commits each DDL statement on its own, so dbTransaction cannot undo the
            // sequence. If CREATE TABLE fails, the sequence is dropped explicitly before the error
            // is rethrown.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlSequence);
            try
            {
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommandCreateTable.ToString());
            }
            catch (Exception ex)
            {
                string sqlDropSequence = "DROP SEQUENCE " + sqlCommandSeq;
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlDropSequence);

                // Faz o re-throw pois até o momento é precisa tratar essa exceção no local onde ocorreu o erro
                throw ex;
            }

            // Se for alguma estrutura especial de metadado, não cria o índice, e os campos passados aqui foram definidos com base no campo
            // First Identifier que foi colocado como PK. Ele realiza o comportamento FirstCheck, mas caso exista o campo IDE_ID as coisas
            // ficam complicadas, pois essa coluna existe apenas para fazer esse primeiro check.

            // Cria o índice apenas se for uma EDL comum
            if (coldMetadataVO.SpecialKind == SpecialMetadataKind.None)
            {
                // Identifier fields get one combined index named TABLE_IX, and only ordinary
                // tables get it. Special kinds skip it even when identifiers exist.
                if (primaryKeys.Count > 0)
                    CreateIndex(tableName, primaryKeys);
            }


            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlSequenceTrigger.ToString());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlSequenceTriggerEnable);

            CreateIndexes(coldMetadataVO, tableName);
        }

        public override void AlterMetadataTable(string metadataFile, ColdMetadataVO alterMetadata)
        {
            // Adds the metadata's fields to an existing table in one ALTER TABLE ... ADD (...)
            // statement, outside dbTransaction. The kind names come from the enum, lower-cased,
            // and map to the same types as in CreateMetadataTable, but no NOT NULL is added. A
            // STRING OBS of size 30 plus a DOUBLE VAL of size 10 with 2 decimals gives "ADD (OBS
            // VARCHAR2 (30) , VAL NUMBER (10,2) )".
            StringBuilder sqlCommandAlter = new StringBuilder();

            string tableColdName = alterMetadata.tablename;

            sqlCommandAlter.AppendLine("ALTER TABLE " + tableColdName + " ADD (");


            for (int i = 0; i < alterMetadata.fields.Count; i++)
            {
                string fieldTypeText = "";
                string fieldNullText = "";
                //Conta um indice a menos, pois sai do foreach
                int countFields = alterMetadata.fields.Count - 1;
                string nameField = alterMetadata.fields[i].databaseName;
                string fieldType = alterMetadata.fields[i].type.ToString().ToLowerInvariant();

                string typeSize = alterMetadata.fields[i].size.ToString();

                if (fieldType == "double")
                {
                    // For double fields fieldNullText holds the number of decimals, not a null
                    // rule, and it fills the scale in NUMBER(size,scale).
                    fieldNullText = alterMetadata.fields[i].Decimal.ToString();

                }
                if (fieldType == "integer") { fieldTypeText = "NUMBER(*,0)"; }
                if (fieldType == "string") { fieldTypeText = "VARCHAR2"; }
                if (fieldType == "blob" || fieldType == "longtext") { fieldTypeText = "CLOB"; }
                if (fieldType == "datetime") { fieldTypeText = "DATE"; }
                if (fieldType == "double") { fieldTypeText = "NUMBER"; }

                if (fieldType == "string")
                {
                    sqlCommandAlter.AppendLine(nameField + " " + fieldTypeText + " (" + typeSize + ") ");
                }

                if (fieldType == "double")
                {
                    sqlCommandAlter.AppendLine(nameField + " " + fieldTypeText + " (" + typeSize + "," + fieldNullText + ") ");
                }

                if (fieldType == "integer" || fieldType == "blob" || fieldType == "longtext" || fieldType == "datetime")
                {
                    sqlCommandAlter.AppendLine(nameField + " " + fieldTypeText + " ");
                }

                //So coloca a virgula se não for a ultima linha
                if (i != countFields)
                {
                    sqlCommandAlter.AppendLine(",");
                }
            }

            // DocSequence carries its own leading comma because the loop puts no comma after the
            // last field.
            if (alterMetadata.AllowMultiplePages)
                sqlCommandAlter.Append(",DocSequence NUMBER DEFAULT 1 NOT NULL");

            sqlCommandAlter.AppendLine(")");

            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, sqlCommandAlter.ToString());

        }

        /// <summary>
        /// Creates one index over the given columns in order. Table T with columns A and B gives
        /// "CREATE INDEX T_IX ON T(A,B)", so each table can have only one index from this method.
        /// </summary>
        private void CreateIndex(string tableName, List<string> fields)
        {
            StringBuilder script = new StringBuilder("CREATE INDEX " + tableName + "_IX ON " + tableName + "(");
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                    script.Append(",");

                script.Append(fields[i]);
            }

            script.Append(")");

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, script.ToString());
        }

        /// <summary>
        /// Drop na tabela no banco de dados. Método protegido.
        /// </summary>
        /// <param name="tableName"></param>
        public override void DropMetadataTable(string tableName)
        {
            // Drops the SEQ_ sequence and then the table, outside dbTransaction. Oracle drops a
            // table's triggers with it, so BI_ goes too, while the _EVT, _INUT and _COMP tables
            // are left in place.
            string sqlCommandSeq = "SEQ_" + tableName;
            //Comando que deleta a Sequence
            string sqlQueryDeleteSequence = "DROP SEQUENCE " + sqlCommandSeq;
            //Executa o comando que deleta a Sequence
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, sqlQueryDeleteSequence);

            string sqlQueryDeleteTabela = "DROP TABLE " + tableName;
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, sqlQueryDeleteTabela);
        }

        /// <summary>
        /// Cria estruturas iniciais no banco de dados. Método protegido.
        /// </summary>
        public override void CreateBasicDBStructure()
        {
            ///verifica se a tabela de máscara existe
            if (!FindTable("Mascaras") && !FindTable("MASCARAS"))
            {
                // Mascaras stores one layout per Nome, the primary key, with the file as a
                // required BLOB. MascaraID columns in document tables reference this key.
                string sqlMascaras = "CREATE TABLE  Mascaras(Nome VARCHAR2(50) NOT NULL ENABLE, Arquivo BLOB NOT NULL ENABLE, Data DATE NOT NULL ENABLE,Descricao VARCHAR2(255), PRIMARY KEY(Nome) ENABLE)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, sqlMascaras);
            }

            //verifica se a procedure da máscara existe
            if (!ProcedureExists("proc_Mascaras_Insert"))
            {
                // The insert procedure takes its arguments by position in the SQL but is called by
                // name from InsertDocumentLayout, and Oracle matches the IN_ names there without
                // regard to case.
                string sqlProcedureMascarasInsert = "CREATE OR REPLACE PROCEDURE proc_Mascaras_Insert (in_nome IN VARCHAR2,in_arquivo IN BLOB,in_data IN DATE,in_descricao IN VARCHAR2) is begin INSERT INTO Mascaras(Nome,Arquivo,Data,Descricao) VALUES(IN_Nome,IN_Arquivo,IN_Data,IN_Descricao);end;";
                DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, sqlProcedureMascarasInsert);
            }

            //verifica se a procedure da máscara existe
            if (!ProcedureExists("proc_Mascaras_RetrieveFile"))
            {
                // SELECT INTO returns the BLOB for one name. It raises NO_DATA_FOUND when the name
                // is absent, and RetrieveLayoutFile does not catch that error.
                string sqlProcedureRetrieveFile = "CREATE OR REPLACE PROCEDURE  proc_Mascaras_RetrieveFile (in_id IN VARCHAR2,out_file OUT BLOB) is begin SELECT ARQUIVO INTO OUT_File FROM Mascaras WHERE NOME = IN_ID; end;";
                DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, sqlProcedureRetrieveFile);
            }
        }

        /// <summary>
        /// Cria a tabela de eventos de acordo com o nome da tabela cold passada
        /// </summary>
        /// <param name="coldTableName">Nome da tabela cold</param>
        public override void CreateEventTable(string coldTableName)
        {
            // The event table's OID has a foreign key to the document table, so the document table
            // must exist first. The statements then run one by one outside dbTransaction. For
            // "NFE" they create NFE_EVT, NFE_EVT_SEQ, NFE_EVT_BI and the indexes IX_NFE_EVT_1 and
            // IX_NFE_EVT_2.
            string createEventTableSql = "CREATE TABLE " + coldTableName + "_EVT"
                + "(EVENTID number(20,0) NOT NULL ENABLE,"
                + "OID number(20,0) NOT NULL ENABLE,"
                + "XML_PROCEVENTO CLOB NOT NULL ENABLE,"
                + "TPEVENTO number(3,0) NOT NULL ENABLE,"
                + "NSEQ number(2,0) NOT NULL ENABLE,"
                + "NPROT number(20,0) NOT NULL ENABLE,"
                + "DHREGEVENTO TIMESTAMP (6) NOT NULL ENABLE,"
                + "CONSTRAINT PK_" + coldTableName + "_EVT PRIMARY KEY (EVENTID) ENABLE,"
                + "CONSTRAINT FK_" + coldTableName + "_EVT_1 FOREIGN KEY (OID)"
                + "REFERENCES " + coldTableName + " (OID) ENABLE)";

            //Comando que cria a tabela do evento - primeiro passo
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createEventTableSql);


            // CACHE 20 preallocates event ids in memory, so ids can skip values after a restart.
            // Nothing here depends on them being consecutive.
            string createEventSeqSql = "CREATE SEQUENCE " + coldTableName + "_EVT_SEQ MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 CACHE 20 NOORDER  NOCYCLE";

            //Comando que cria a Sequence - segundo passo
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createEventSeqSql);

            // The WHEN clause fills EVENTID only when the insert leaves it null, which is why
            // MigrateColdEventRegisters leaves EVENTID out of its column list.
            string createEventTrigerSql = "CREATE OR REPLACE TRIGGER " + coldTableName + "_EVT_BI BEFORE INSERT ON " + coldTableName + "_EVT FOR EACH ROW WHEN (new.EVENTID IS NULL) BEGIN SELECT " + coldTableName + "_EVT_SEQ.NEXTVAL INTO :new.EVENTID FROM dual;END;";

            //Comando que cria o TRIGGER - terceiro passo
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createEventTrigerSql);

            string enableEventTrigerSql = "ALTER TRIGGER " + coldTableName + "_EVT_BI ENABLE";

            //Comando para habilitar o trigger - quarto passo
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, enableEventTrigerSql);

            // The index on OID backs the per-document event lookups and the GROUP BY OID
            // subqueries in the paged search. The index on TPEVENTO backs the filter on event
            // types.
            string createIndex1Sql = "CREATE INDEX IX_" + coldTableName + "_EVT_1 ON " + coldTableName + "_EVT (OID)";

            //Comando que cria index da tabela event
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createIndex1Sql);

            string createIndex2Sql = "CREATE INDEX IX_" + coldTableName + "_EVT_2 ON " + coldTableName + "_EVT (TPEVENTO)";

            //Comando que cria index da tabela event
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createIndex2Sql);

        }

        /// <summary>
        /// Cria os comandos de criação da estrutura da tabela de nulidades, sem executar
        /// </summary>
        /// <param name="coldTableName"></param>
        /// <returns></returns>
        public override string CreateNullifyTableScript(string coldTableName)
        {
            // Returns the four nullify statements as text, separated by blank lines, without
            // running them. It uses the same templates as CreateNullifyTable, so the script
            // matches what that method executes.
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine(string.Format(_createTableNullifyScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createSequenceNullifyScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createTriggerNullifyScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createTriggerEnableNullifyScript, coldTableName));

            return strBuilder.ToString();
        }

        public override void CreateNullifyTable(string coldTableName)
        {
            // Criar a tabela com suas estruturas
            string createTableScript = string.Format(_createTableNullifyScript, coldTableName);
            // Runs the nullify statements in dependency order outside dbTransaction: table,
            // sequence, trigger, enable. For "NFE" they create NFE_INUT, NFE_INUT_SEQ and
            // NFE_INUT_BI.
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createTableScript);


            string createSequenceScript = string.Format(_createSequenceNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createSequenceScript);

            string createTriggerScript = string.Format(_createTriggerNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createTriggerScript);

            string enableTriggerScript = string.Format(_createTriggerEnableNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, enableTriggerScript);
        }

        /// <summary>
        /// Cria os comandos de criação da estrutura da tabela de comprovantes de vendas, sem executar
        /// </summary>
        /// <param name="coldTableName"></param>
        /// <returns></returns>
        public override string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            // Returns the receipt DDL as text in the order it must run. The table comes first
            // because the index and trigger refer to it, and the sequence comes before the trigger
            // that reads it.
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine(string.Format(_createTableDeliveryReceiptScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createIndexDeliveryReceiptScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createSequenceDeliveryReceiptScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createTriggerDeliveryReceiptScript, coldTableName));
            strBuilder.AppendLine();
            strBuilder.AppendLine(string.Format(_createTriggerEnableDeliveryReceiptScript, coldTableName));

            return strBuilder.ToString();
        }

        public override void CreateDeliveryReceiptTable(string coldTableName)
        {
            // Criar a tabela com suas estruturas
            string createTableScript = string.Format(_createTableDeliveryReceiptScript, coldTableName);
            // The _COMP table has a foreign key to {0}_EVT, so CreateEventTable must already have
            // run for this cold table.
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createTableScript);

            // Criar index
            string createIndexScript = string.Format(_createIndexDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createIndexScript);

            string createSequenceScript = string.Format(_createSequenceDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createSequenceScript);

            string createTriggerScript = string.Format(_createTriggerDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, createTriggerScript);

            string enableTriggerScript = string.Format(_createTriggerEnableDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, CommandType.Text, enableTriggerScript);
        }

        private bool ProcedureExists(string procedureName)
        {
            // user_source holds one row per line of stored source, so any row means the procedure
            // exists in the current schema. The name is upper-cased because Oracle stores names
            // given without quotes in upper case.
            IProvider provider = dbProvider;
            //Cria as parametro para cada SGBD
            IDataParameter dataParameter1 = provider.CreateParameter(":PROCEDURENAME", procedureName.ToUpper(), ParameterDirection.Input, DbType.String);

            //Cria a coleção de parametros
            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dataParameter1);

            //Verifica se a procedure existe
            string sqlQuery = "select * from user_source where TYPE='PROCEDURE' and NAME = :PROCEDURENAME";


            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, parameters, dbProvider);

            return dataSet.Tables[0].Rows.Count > 0;

        }
        /// <summary>
        /// Verifica se a tabela já existe no banco de dados.Método Protegido.
        /// </summary>
        /// <param name="tableName"></param>
        public override bool FindTable(string tableName)
        {

            // Looks in USER_TABLES, so only the current schema counts. The name is upper-cased
            // into the literal, and any error returns false.
            string sqlCommand = string.Format("SELECT COUNT(*) FROM USER_TABLES WHERE TABLE_NAME = '{0}'", tableName.ToUpper());

            try
            {
                int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, sqlCommand));

                return count > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  Verifica se o campo que está sendo criado já existe no banco, se existir
        /// não deve criar novamente, pois criar a mais de uma vez o mesmo campo, irá 
        /// ocorrer uma exception de campo já existente.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public override bool ColumnExists(string tableName, string fieldName)
        {

            // Unlike the user_tab_cols checks in MigrateColdRegisters, ALL_TAB_COLS covers every
            // schema the user can see, so a table of the same name elsewhere can make this true.
            // The field name is bound, and the table name is written into the SQL.
            DataBaseParameters dbParameters = new DataBaseParameters();
            string sqlExists = "SELECT COUNT(COLUMN_NAME) FROM ALL_TAB_COLS WHERE UPPER(TABLE_NAME) = UPPER('" + tableName + "') AND UPPER(COLUMN_NAME) = UPPER(" + dbProvider.DBParameterPrefix() + "FIELDNAME)";
            dbParameters.Add(dbProvider.CreateParameter("FIELDNAME", fieldName, ParameterDirection.Input, DbType.String));
            DataSet dsFieldCount = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlExists, dbParameters, dbProvider);

            return (Convert.ToInt16(dsFieldCount.Tables[0].Rows[0][0]) > 0);
        }


        /// <summary>
        /// Atualiza um campo do documento. Método protegido.
        /// </summary>
        /// <param name="colsSizeText"></param>
        /// <param name="tableName"></param>
        /// <param name="oid"></param>
        public override void UpdateField(ColdFieldVO field, object value, string tableName, ColdFieldVO keyField, object keyValue)
        {
            // Updates one column of the page-1 row whose key field equals keyValue, so the table
            // needs a DocSequence column. Both values go through the field-based formatter and
            // then lose every quote, leaving plain text for binding.
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            EntryItemVO item = new EntryItemVO();
            item.FieldName = field.databaseName;
            item.QueryValue = value.ToString();

            // metadata is null here, so a DATETIME value is reformatted as date only,
            // "dd/MM/yyyy", even on CTe tables.
            FormatValueToQuerySintax(item, field, null);

            item.QueryValue = item.QueryValue.Replace("'", "").Replace("\"", "");

            EntryItemVO key = new EntryItemVO();
            key.FieldName = keyField.databaseName;
            key.QueryValue = keyValue.ToString();
            FormatValueToQuerySintax(key, keyField, null);

            key.QueryValue = key.QueryValue.Replace("'", "").Replace("\"", "");

            string sqlTemp;
            IDataParameter paramId = dbProvider.CreateParameter(":KEYVALUE", key.QueryValue, ParameterDirection.InputOutput, DbType.String);
            // BLOB, LONGTEXT and STRING values go through a temporary CLOB from CreateParameter,
            // named ":" plus the field. Other types are bound as strings and left to Oracle's
            // implicit conversion. For example, DOUBLE "1.234,56" is formatted to "1234.56" and
            // bound as text.
            if (field.type == FieldType.BLOB || field.type == FieldType.LONGTEXT || field.type == FieldType.STRING)
            {
                parameters.Add(paramId);
                parameters.Add(CreateParameter(item));

                sqlTemp = "UPDATE " + tableName + " SET " + item.FieldName + " = :" + item.FieldName + " WHERE " + key.FieldName + " = :KEYVALUE AND DocSequence = 1";

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlTemp, parameters, false);
            }
            else
            {
                IDataParameter paramValue = dbProvider.CreateParameter(":ITEMVVALUE", item.QueryValue, ParameterDirection.InputOutput, DbType.String);
                DataBaseParameters parameters1 = new DataBaseParameters();
                parameters1.Add(paramValue);
                parameters1.Add(paramId);

                sqlTemp = "UPDATE " + tableName + " SET " + item.FieldName + " = :ITEMVVALUE WHERE " + key.FieldName + " = :KEYVALUE AND DOCSEQUENCE = 1";

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlTemp, parameters1, false);
            }
        }

        public override string FindCTeXml(string accessKey)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override DataTable FindProcessToAdjust(string tableName, int initialIndex)
        {
            // Returns up to 4999 rows, because rownum < 5000, with OID above initialIndex whose
            // XML_NFE does not start with the literal prefix in the filter. Callers move forward
            // by passing the highest OID they have processed.
            string sql = "SELECT OID,IDE_ID, XML_NFE, XML_CANC, DOC_NFE, XML_DADOSADIC, XML_AUT FROM " + tableName + " WHERE OID > " + initialIndex + " AND XML_NFE not like 'Qlpo%' AND rownum < 5000";
            return DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sql).Tables[0];
        }

        public override IDbCommand PrepareAdjustChange(string tableName)
        {
            // Prepares an UPDATE of the five XML and document columns by OID. The caller must fill
            // parameters with these placeholder names before each ExecutePreparedCommand.
            string sqlAdjust = "UPDATE " + tableName + " SET XML_NFE = :XML_NFE, XML_CANC = :XML_CANC, DOC_NFE = :DOC_NFE, XML_DADOSADIC = :XML_DADOSADIC, XML_AUT = :XML_AUT WHERE OID = :OID";
            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, sqlAdjust);
        }

        public override void ExecutePreparedCommand(IDbCommand command, DataBaseParameters parameters)
        {
            DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        #endregion

        /// <summary>
        /// Rewrites QueryValue in place into the text SQL expects for the field's type, using the
        /// metadata to find the field without regard to case. MASCARAID is always quoted with its
        /// quotes doubled, so "A'B" becomes "'A''B'". A name that matches no field is left
        /// unchanged.
        /// </summary>
        private void FormatValueToQuerySintax(EntryItemVO item, ColdMetadataVO metadata)
        {
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                return;
            }

            foreach (ColdFieldVO field in metadata.fields)
            {
                if (item.FieldName.ToUpper() == field.databaseName.ToUpper())
                {
                    switch (field.type)
                    {
                        case FieldType.STRING:
                        case FieldType.DATETIME:
                            if (field.type == FieldType.DATETIME)
                            {
                                // A value that already contains TO_DATE( is left untouched. Any
                                // other value is parsed as pt-BR and rewritten: CTe tables get
                                // "dd/MM/yyyy hh:mm:ss tt", a 12-hour clock with its designator,
                                // and other tables get only "dd/MM/yyyy". For example, "05/03/2019
                                // 14:30" becomes "05/03/2019". Dates are not quoted.
                                if (item.QueryValue.IndexOf("TO_DATE(") == -1)
                                {
                                    string dateValue = metadata.SpecialKind == SpecialMetadataKind.CTe ? DateTime.Parse(item.QueryValue, JalvaTec.eForms.DataServices.XmlData.Masks.MaskManager.pt_BR).ToString("dd/MM/yyyy hh:mm:ss tt") : DateTime.Parse(item.QueryValue, JalvaTec.eForms.DataServices.XmlData.Masks.MaskManager.pt_BR).ToString("dd/MM/yyyy");

                                    item.QueryValue = dateValue;
                                }
                            }
                            else
                            {
                                //Se e item for do tipo QueryItemVO tem que colocar %
                                if (item is QueryItemVO && item.FieldName != "IDE_ID")
                                {
                                    // For search items other than IDE_ID, the opening quote and
                                    // wildcard go into OperationString as " LIKE '%", and the
                                    // closing wildcard and quote go onto the value. "abc" becomes
                                    // "abc%'", giving a contains-match. IDE_ID and plain entries
                                    // become quoted literals instead.
                                    QueryItemVO queryItem = (QueryItemVO)item;
                                    queryItem.OperationString = " LIKE '%";
                                    queryItem.QueryValue = item.QueryValue.Replace("'", "''") + "%'";

                                }
                                else
                                    item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                            }
                            break;
                        case FieldType.DOUBLE:
                            // Whichever of '.' or ',' appears last is taken as the decimal
                            // separator. "1.234,56" has its last comma after its last dot,
                            // becoming "1234.56". "1,234.56" has its dot last and also becomes
                            // "1234.56". "42" has neither, so both indexes are -1 and the else
                            // branch leaves it as "42".
                            int lastPointIndex = item.QueryValue.LastIndexOf(".");
                            int lastCommaIndex = item.QueryValue.LastIndexOf(",");
                            if (lastPointIndex > lastCommaIndex)
                            {
                                item.QueryValue = item.QueryValue.Replace(",", "");
                            }
                            else
                            {
                                item.QueryValue = item.QueryValue.Replace(".", "");
                                item.QueryValue = item.QueryValue.Replace(",", ".");
                            }

                            break;
                        case FieldType.INTEGER:
                            // Integers lose every '.', '-' and '/', so "1.000" becomes "1000" and
                            // formatted digit groups become plain digits.
                            item.QueryValue = item.QueryValue.Replace(".", "");
                            item.QueryValue = item.QueryValue.Replace("-", "");
                            item.QueryValue = item.QueryValue.Replace("/", "");

                            break;
                    }

                }
            }
        }
        /// <summary>
        /// Same rules as the metadata overload, but applied to one given field. It also quotes BLOB
        /// and LONGTEXT, has no IDE_ID exception for searches, and gives CTe date-time text only
        /// when metadata is passed and is CTe.
        /// </summary>
        private void FormatValueToQuerySintax(EntryItemVO item, ColdFieldVO field, ColdMetadataVO metadata)
        {
            if (item.FieldName == "MASCARAID")
            {
                item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                return;
            }
            switch (field.type)
            {
                case FieldType.STRING:
                case FieldType.DATETIME:
                    if (field.type == FieldType.DATETIME)
                    {
                        if (item.QueryValue.IndexOf("TO_DATE(") == -1)
                        {
                            string dateValue = (metadata != null && metadata.SpecialKind == SpecialMetadataKind.CTe) ? DateTime.Parse(item.QueryValue, JalvaTec.eForms.DataServices.XmlData.Masks.MaskManager.pt_BR).ToString("dd/MM/yyyy hh:mm:ss tt") : DateTime.Parse(item.QueryValue, JalvaTec.eForms.DataServices.XmlData.Masks.MaskManager.pt_BR).ToString("dd/MM/yyyy");
                            item.QueryValue = dateValue;
                        }
                    }
                    else
                    {
                        //Se e item for do tipo QueryItemVO tem que colocar %
                        if (item is QueryItemVO)
                        {
                            QueryItemVO queryItem = (QueryItemVO)item;
                            queryItem.OperationString = " LIKE '%";
                            queryItem.QueryValue = item.QueryValue.Replace("'", "''") + "%'";
                        }
                        else
                            item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                    }
                    break;
                case FieldType.DOUBLE:
                    int lastPointIndex = item.QueryValue.LastIndexOf(".");
                    int lastCommaIndex = item.QueryValue.LastIndexOf(",");
                    if (lastPointIndex > lastCommaIndex)
                    {
                        item.QueryValue = item.QueryValue.Replace(",", "");
                    }
                    else
                    {
                        item.QueryValue = item.QueryValue.Replace(".", "");
                        item.QueryValue = item.QueryValue.Replace(",", ".");
                    }
                    break;
                case FieldType.BLOB:
                case FieldType.LONGTEXT:
                    item.QueryValue = "'" + item.QueryValue.Replace("'", "''") + "'";
                    break;
                case FieldType.INTEGER:
                    item.QueryValue = item.QueryValue.Replace(".", "");
                    item.QueryValue = item.QueryValue.Replace("-", "");
                    item.QueryValue = item.QueryValue.Replace("/", "");

                    break;
            }
        }
        #region Métodos sobre script de inserção

        public override IDataParameter CreateInsertLogTextParameter(string parameterName)
        {
            // Creates an empty Clob input parameter whose name always starts with ":". "LOG"
            // becomes ":LOG", ":LOG" stays as it is, and an empty name becomes ":".
            OracleParameter param = new OracleParameter();

            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == ":")
                param.ParameterName = parameterName;
            else
                param.ParameterName = ":" + parameterName;
            param.Value = DBNull.Value;
            param.Direction = ParameterDirection.Input;
            param.OracleType = OracleType.Clob;

            return param;
        }

        #endregion

        public override List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName)
        {
            // Compares column names in both directions, ignoring case. Each metadata field missing
            // from the table and each table column missing from the metadata adds a Portuguese
            // message, and an empty list means they match. Types, lengths and nullability are read
            // but not compared.
            List<string> returnMessages = new List<string>();
            string sqlQuery = "SELECT COLUMN_NAME, DATA_TYPE, DATA_LENGTH, NULLABLE FROM ALL_TAB_COLS WHERE UPPER(TABLE_NAME) = UPPER('" + tableName + "')";

            DataSet dsQtdColumns = DataBaseHelper.ExecuteDataSet(dbConnection, null, CommandType.Text, sqlQuery, null, dbProvider);

            foreach (ColdFieldVO field in metaFields)
            {
                bool achou = false;
                foreach (DataRow columnRow in dsQtdColumns.Tables[0].Rows)
                {
                    string columnName = Convert.ToString(columnRow["COLUMN_NAME"]).ToUpper();
                    if (columnName == field.databaseName.ToUpper())
                    {
                        achou = true;
                        break;
                    }
                }

                if (!achou)
                {
                    string message = "O campo " + field.databaseName + " não está na tabela";
                    returnMessages.Add(message);
                }
            }

            foreach (DataRow row in dsQtdColumns.Tables[0].Rows)
            {
                string name = Convert.ToString(row["COLUMN_NAME"]).ToUpper();
                // These columns are added by CreateMetadataTable rather than declared in the
                // metadata, so their absence from metaFields is expected.
                if (name == "OID" || name == "DOCSEQUENCE" || name == "HASHCODE" || name == "MASCARAID" || name == "EXTRADOCS" || name == "IDE_ID_RELATED" || name == "IDE_ID_ANNULMENT" || name == "IDE_ID_SUBSTITUTE")
                    continue;

                bool achou = false;
                foreach (ColdFieldVO field in metaFields)
                {
                    if (name == field.databaseName.ToUpper())
                    {
                        achou = true;
                        break;
                    }
                }

                if (!achou)
                {
                    string message = "O campo " + name + " não está na lista de campos dos metadados";
                    returnMessages.Add(message);
                }
            }

            return returnMessages;
        }

        public override DataTable FindIdeIdValues(string tableName, int blockSize, int currBlockPosition, bool useDocSequenceFilter)
        {
            // Pages through OID and IDE_ID in blocks numbered from 1, optionally keeping only
            // page-1 rows. Block 2 of size 500 covers rnum 501 to 1000. The bounds are written
            // into the SQL as numbers.
            StringBuilder sqlSelect = new StringBuilder("SELECT OID, IDE_ID FROM " + tableName);

            if (useDocSequenceFilter)
                sqlSelect.Append(" WHERE DOCSEQUENCE = 1");

            int oneRow = blockSize * (currBlockPosition - 1) + 1;
            int lastRow = currBlockPosition * blockSize;

            string sqlQuery = "SELECT * FROM (SELECT Q.*, rownum AS rnum FROM (" + sqlSelect.ToString() + ") Q)WHERE rnum BETWEEN " + oneRow + " AND " + lastRow;

            sqlSelect = null;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, dbProvider).Tables[0];
        }

        public override void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType)
        {
            // Only the Oracle type is used; the other two type names are for other databases.
            string sqlCommand = "ALTER TABLE " + tableName + " ADD " + columnName + " " + oraDataType;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        public override void DropColumn(string tableName, string columnName)
        {
            string sqlCommand = "ALTER TABLE " + tableName + " DROP COLUMN " + columnName;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        public override void AddLegadoColumn(string tableName)
        {
            // Adds LEGADO as NUMBER(5,0), the column that the migration methods set to 1 for every
            // copied row.
            string sqlCommand = "ALTER TABLE " + tableName + " ADD LEGADO NUMBER(5,0)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Adiciona a coluna IDE_ID_RELATED com tipo VARCHAR ao tamanho de 48 ao SQL.
        /// </summary>
        /// <param name="tableName"></param>
        public override void AddIDE_ID_RELATEDColumn(string tableName)
        {
            string sqlCommand = "ALTER TABLE " + tableName + " ADD IDE_ID_RELATED VARCHAR2(48)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        public override void AddTOMADOR_CNPJColumn(string tableName)
        {
            string sqlCommand = "ALTER TABLE " + tableName + " ADD TOMADOR_CNPJ VARCHAR2(20)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        public override void AddTOMADOR_CPFColumn(string tableName)
        {
            string sqlCommand = "ALTER TABLE " + tableName + " ADD TOMADOR_CPF VARCHAR2(15)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        public override void RemoveOldTriggers(string tableName, ColdMetadataVO metadata)
        {
            // Drops BI_ and creates it again with the same definition as CreateMetadataTable, then
            // enables it. The drop throws when no such trigger exists, so the table must have been
            // built with one.
            string sqlCommandSeq = "SEQ_" + tableName;
            string sqlCommandTrigger = "BI_" + tableName;

            string sqlQueryDeleteTrigger = "DROP TRIGGER " + sqlCommandTrigger;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlQueryDeleteTrigger);

            StringBuilder sqlCreateTrigger = new StringBuilder("CREATE OR REPLACE TRIGGER " + sqlCommandTrigger
            + " before insert on " + tableName + " for each row begin select " + sqlCommandSeq + ".nextval into :NEW.oid from dual; end;");
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCreateTrigger.ToString());

            string sqlEnableTrigger = "ALTER TRIGGER " + sqlCommandTrigger + " ENABLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlEnableTrigger);
        }

        #region Métodos de consulta de Cnpj

        /// <summary>
        /// Retorna os Cnpj existentes na tabela
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <returns></returns>
        public override DataTable GetCnpjs(string tableName)
        {
            // GROUP BY already makes each pair of ide_cuf and emit_cnpj unique, so each state and
            // issuer combination appears once, ordered by emit_cnpj.
            string sqlQuery = string.Format("select distinct(ide_cuf), emit_cnpj from {0} group by emit_cnpj, ide_cuf order by emit_cnpj", tableName);
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, dbProvider).Tables[0];
        }

        /// <summary>
        /// Retorna um bloco de registros a partir do último OID informado
        /// </summary>
        /// <returns></returns>
        public override DataTable GetRows(string tableName, long lastId, int querySize)
        {
            // Keyset paging returns rows with OID above lastId in ascending order, with ROWNUM
            // applied after the inner ORDER BY. Since ROWNUM < ROW, querySize 1000 returns at most
            // 999 rows, and the caller passes the last OID it received to get the next block.
            string sqlQuery = string.Format("SELECT * FROM (SELECT OID, IDE_ID, IDE_DEMI, XML_NFE, DOC_NFE, XML_AUT, XML_CANC, DOCSEQUENCE, STATUSNFE FROM {1} WHERE OID > {0}OID ORDER BY OID ASC) WHERE ROWNUM < {0}ROW", dbProvider.DBParameterPrefix(), tableName);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("OID", lastId);
            parameters.Add("ROW", querySize);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, parameters, dbProvider).Tables[0];
        }

        public override DataTable GetSpecificRow(string tableName, string nfeKey)
        {
            // Returns the page-1 row for one access key, bound as NFEKEY, with the XML columns
            // needed to rebuild that document.
            string sqlQuery = string.Format("SELECT XML_AUT, XML_CANC, XML_NFE, XML_DADOSADIC, EMIT_CNPJ, IDE_CUF FROM {0} WHERE IDE_ID = {1}NFEKEY AND DOCSEQUENCE = 1",
                tableName,
                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NFEKEY", nfeKey);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, parameters, dbProvider).Tables[0];
        } 
	

        #endregion

        public override IDbCommand PrepareCommandText(string commandText)
        {
            // Swaps the neutral placeholder marker for Oracle's prefix, so "A = (paramSintax)X"
            // becomes "A = :X".
            commandText = commandText.Replace("(paramSintax)", ":"); //Garante que o sintax seja diferente do fixo!

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, commandText);
        }

        public override void ExecutePreparedCommand(IDbCommand command, List<eForms.Services.Business.Cold.ParameterFieldVO> lstParameters, List<object[]> paramsValues)
        {
            // The parameter set is built once from lstParameters, with ":" plus the name, the
            // declared DbType and an empty initial value. Each array in paramsValues then fills it
            // by position and runs the command once. Values must be in parameter order, and no
            // array may be longer than lstParameters.
            DataBaseParameters parameters = new DataBaseParameters();

            foreach (eForms.Services.Business.Cold.ParameterFieldVO paramVO in lstParameters)
            {
                parameters.Add(dbProvider.CreateParameter(":" + paramVO.ParameterName, "", ParameterDirection.Input, paramVO.ParamaterType));
            }

            foreach (object[] paramValues in paramsValues)
            {
                int paramIndex = 0;
                foreach (object paramValue in paramValues)
                {
                    eForms.Services.Business.Cold.ParameterFieldVO outVO = lstParameters[paramIndex];
                    // Date, DateTime and the integer types are converted before binding, so a
                    // value "7" for an Int32 parameter is bound as 7. Other types are passed
                    // through as given.
                    switch (outVO.ParamaterType)
                    {
                        case DbType.Date:
                            parameters[paramIndex].Value = Convert.ToDateTime(paramValue);
                            break;
                        case DbType.DateTime:
                            parameters[paramIndex].Value = Convert.ToDateTime(paramValue);
                            break;
                        case DbType.Int16:
                            parameters[paramIndex].Value = Convert.ToInt16(paramValue);
                            break;
                        case DbType.Int32:
                            parameters[paramIndex].Value = Convert.ToInt32(paramValue);
                            break;
                        case DbType.Int64:
                            parameters[paramIndex].Value = Convert.ToInt64(paramValue);
                            break;
                        default:
                            parameters[paramIndex].Value = paramValue;
                            break;
                    }

                    paramIndex++;
                }

                DataBaseHelper.ExecutePreparedCommand(command, parameters);
            }
        }

        /// <summary>
        /// Obtem de registros do coldTable entre n data e n data.
        /// </summary>
        /// <param name="documentTableName">Nome da tabela</param>
        /// <param name="dtFirstDate">Primeira data</param>
        /// <param name="dtLastDate">Ültima data</param>
        /// <param name="isNfe">Indica se é nfe ou cte para realizar a conversão da coluna do select correto para cada</param>
        /// <returns></returns>
        public override IDictionary<string, int> GetColdRows(string documentTableName, DateTime dtFirstDate, DateTime dtLastDate, bool isNfe)
        {
            // Maps the first 46 characters of each page-1 IDE_ID to its status for the inclusive
            // date range, keeping the first row seen per key. Every IDE_ID must be at least 46
            // characters long.
            IDictionary<string, int> idsCJWSCNPJCodeUFs = new Dictionary<string, int>();
            StringBuilder sbSql = new StringBuilder();

            if (isNfe)
            {
                sbSql.Append("Select IDE_ID, STATUSNFE FROM " + documentTableName);
                sbSql.Append(" Where IDE_DEMI >= " + dbProvider.DBParameterPrefix() + "DATAINI AND IDE_DEMI <= " + dbProvider.DBParameterPrefix() + "DATAFIM AND DOCSEQUENCE = 1");
            }
            else
            {
                // CT tables use IDE_DHEMI for the date and alias STATUS_CTE as STATUSNFE, so the
                // loop below reads both kinds the same way.
                sbSql.Append("Select IDE_ID, STATUS_CTE AS STATUSNFE FROM " + documentTableName);
                sbSql.Append(" Where IDE_DHEMI >= " + dbProvider.DBParameterPrefix() + "DATAINI AND IDE_DHEMI <= " + dbProvider.DBParameterPrefix() + "DATAFIM AND DOCSEQUENCE = 1");
            }
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("DATAINI", dtFirstDate, ParameterDirection.Input, DbType.DateTime));
            dbParameters.Add(dbProvider.CreateParameter("DATAFIM", dtLastDate, ParameterDirection.Input, DbType.DateTime));

            DataSet dsColds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sbSql.ToString(), dbParameters, dbProvider);
            foreach (DataRow row in dsColds.Tables[0].Rows)
            {
                if (!idsCJWSCNPJCodeUFs.ContainsKey(Convert.ToString(row["IDE_ID"]).Substring(0, 46)))
                    idsCJWSCNPJCodeUFs.Add(Convert.ToString(row["IDE_ID"]).Substring(0, 46), Convert.ToInt32(row["STATUSNFE"]));
            }

            return idsCJWSCNPJCodeUFs;
        }

        /// <summary>
        /// Cria as tabelas necessárias para o funcionamento do gerador de arquivo
        /// </summary>
        public override void CreateFileGeneratorTables()
        {
            // Creates three chained tables: each request has instances, and each instance has
            // documents. The foreign keys need this order. Each table gets a CACHE 20 sequence and
            // a trigger that fills its id only when the insert leaves it null. Oracle commits each
            // statement on its own, despite the transaction argument.
            string createTableSQL = @"CREATE TABLE tbRequest(
                      requestId number(20,0) NOT NULL ENABLE,
                      requestname varchar2(100),
                      coldConnectionId number(20,0),
                      requestDate TIMESTAMP (6),
                      finishDate TIMESTAMP (6),
                      username varchar2(50),
                      domain varchar2(255),
                      requestStatus number(5,0),
                      requestData blob,
                      requestDistributed number(1,0),
                      CONSTRAINT PK_tbRequest PRIMARY KEY (requestId) ENABLE
                )";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "CREATE SEQUENCE tbRequest_SEQ  MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 CACHE 20 NOORDER  NOCYCLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = @"CREATE OR REPLACE TRIGGER  tbRequest_BI BEFORE INSERT ON tbRequest
                FOR EACH ROW
                  WHEN (new.requestId IS NULL) BEGIN
                  SELECT tbRequest_SEQ.NEXTVAL INTO :new.requestId FROM dual;
                END;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "ALTER TRIGGER  tbRequest_BI ENABLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = @"CREATE TABLE tbRequestInstance(
                      requestinstanceid number(20,0) NOT NULL ENABLE,
                      requestid number(20,0),
                      instanceid number(20,0),
                      filename varchar2(255),
                      requestInstanceStatus number(5,0) NOT NULL ENABLE,
                      requestData blob,
                      CONSTRAINT PK_tbRequestInstance PRIMARY KEY (requestinstanceid) ENABLE,
                      CONSTRAINT FK_tbRequestInstance_tbRequest FOREIGN KEY(requestid)
                       REFERENCES tbRequest (requestId) ENABLE
                )";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            // The index covers the foreign key column, so lookups of a request's instances do not
            // scan the whole table.
            createTableSQL = "create index FK_TBREQUESTINSTANCE_1 on TBREQUESTINSTANCE (requestid)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "CREATE SEQUENCE tbRequestInstance_SEQ  MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 CACHE 20 NOORDER  NOCYCLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = @"CREATE OR REPLACE TRIGGER  tbRequestInstance_BI BEFORE INSERT ON tbRequestInstance
                FOR EACH ROW
                  WHEN (new.requestInstanceId IS NULL) BEGIN
                  SELECT tbRequestInstance_SEQ.NEXTVAL INTO :new.requestInstanceId FROM dual;
                END;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "ALTER TRIGGER  tbRequestInstance_BI ENABLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = @"CREATE TABLE tbRequestDocument(
                      requestDocumentId number(20,0) NOT NULL ENABLE,
                      requestInstanceId number(20,0) NOT NULL ENABLE,
                      documentData blob NOT NULL ENABLE,
                      documentId number(20,0) NOT NULL ENABLE,
                      fileName varchar2(255) NOT NULL ENABLE,
                      CONSTRAINT PK_tbRequestDocument PRIMARY KEY (requestDocumentId) ENABLE,
                      CONSTRAINT FK_tbRequestDoc_tbReqInstance FOREIGN KEY(requestInstanceId)
                       REFERENCES tbRequestInstance (requestinstanceid) ENABLE
                )";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "create index FK_TBREQUESTDOCUMENT_1 on TBREQUESTDOCUMENT (requestinstanceid)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "CREATE SEQUENCE tbRequestDocument_SEQ  MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 CACHE 20 NOORDER  NOCYCLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = @"CREATE OR REPLACE TRIGGER tbRequestDocument_BI BEFORE INSERT ON tbRequestDocument
                FOR EACH ROW
                  WHEN (new.requestDocumentId IS NULL) BEGIN
                  SELECT tbRequestDocument_SEQ.NEXTVAL INTO :new.requestDocumentId FROM dual;
                END;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);

            createTableSQL = "ALTER TRIGGER tbRequestDocument_BI ENABLE";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, createTableSQL);
        }

        public override bool CheckIfExistMetadaName(string metadataName, int coldId)
        {
            // Counts other connections whose METADATAFILE text contains name="<name>", with the
            // name lower-cased before binding. "NFe" becomes the pattern %name="nfe"%, and LIKE is
            // case-sensitive, so only lower-case names stored in the file can match. The doubled
            // quotes in the verbatim string are literal double quotes.
            string sqlCommand = @"SELECT COUNT(*) FROM TBCOLDCONNECTION WHERE METADATAFILE LIKE '%name=""' || {0}METADATANAME || '""%' AND ID <> {0}COLDID";
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("METADATANAME", metadataName.ToLower());
            parameters.Add("COLDID", coldId);

            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());
            int qtdRows = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters));

            return qtdRows > 0;
        }

        #region Comandos da tabela de nulidades

        /// <summary>
        /// {0} is the cold table name, so "NFE" produces NFE_INUT. ID is left for the _INUT_BI
        /// trigger to fill when an insert gives none.
        /// </summary>
        private string _createTableNullifyScript = @"CREATE TABLE {0}_INUT
                                                    (
                                                        ID NUMBER(19) PRIMARY KEY,
                                                        CUF NUMBER(5) NOT NULL,
                                                        YEAR NUMBER(5) NOT NULL,
                                                        CNPJ NUMBER(19) NOT NULL,
                                                        MODEL NUMBER(5) NOT NULL,
                                                        SERIE NUMBER(10) NOT NULL,
                                                        NNFINI NUMBER(10) NOT NULL,
                                                        NNFFIN NUMBER(10) NOT NULL,
                                                        XJUST VARCHAR2(255) NOT NULL,
                                                        DHRECEIVE TIMESTAMP NOT NULL,
                                                        NPROT NUMBER(19) NOT NULL,
                                                        XML_INUT CLOB NOT NULL,
                                                        CNPJ_STR VARCHAR2(14)
                                                    )";

        /// <summary>
        /// Sequence read by the _INUT_BI trigger. It must exist before that trigger fires, which
        /// CreateNullifyTable ensures by creating it before the trigger.
        /// </summary>
        private string _createSequenceNullifyScript = @"CREATE SEQUENCE {0}_INUT_SEQ 
                                                            MINVALUE 1 
                                                            MAXVALUE 999999999999999999999999999 
                                                            INCREMENT BY 1 
                                                            START WITH 1 
                                                            CACHE 20 
                                                            NOORDER  
                                                            NOCYCLE";

        /// <summary>
        /// Fills ID from {0}_INUT_SEQ only when the insert leaves it null, so an explicit ID is
        /// kept.
        /// </summary>
        private string _createTriggerNullifyScript = @"CREATE OR REPLACE TRIGGER {0}_INUT_BI 
                                                        BEFORE INSERT ON {0}_INUT 
                                                        FOR EACH ROW WHEN (new.ID IS NULL) 
                                                        BEGIN SELECT {0}_INUT_SEQ.NEXTVAL 
                                                        INTO :new.ID FROM dual;END;";

        private string _createTriggerEnableNullifyScript = "ALTER TRIGGER {0}_INUT_BI ENABLE";

        #endregion

        #region Comandos da tabela de comprovantes

        /// <summary>
        /// Each receipt is a required BLOB that may be tied to an event in {0}_EVT through EVENTID.
        /// The constraint names embed the cold table name, so each cold table has its own names.
        /// </summary>
        private string _createTableDeliveryReceiptScript = @"CREATE TABLE {0}_COMP
                                                     (
                                                            ID NUMBER(20, 0) NOT NULL ENABLE, 
                                                            EVENTID number(20,0),
                                                            COMP BLOB NOT NULL ENABLE,
															CONSTRAINT PK_{0}_COMP PRIMARY KEY (ID) ENABLE,
															CONSTRAINT FK_COMP_{0}_EVT FOREIGN KEY(EVENTID)
															REFERENCES {0}_EVT (EVENTID) ENABLE
                                                      )";

        /// <summary>
        /// Indexes the EVENTID foreign key so the receipts of an event can be found without
        /// scanning the table.
        /// </summary>
        private string _createIndexDeliveryReceiptScript = @"CREATE INDEX FK_{0}_COMP_1 ON {0}_COMP (EVENTID)";

        private string _createSequenceDeliveryReceiptScript = @"CREATE SEQUENCE {0}_COMP_SEQ 
                                                            MINVALUE 1 
                                                            MAXVALUE 999999999999999999999999999 
                                                            INCREMENT BY 1 
                                                            START WITH 1 
                                                            CACHE 20 
                                                            NOORDER  
                                                            NOCYCLE";

        /// <summary>
        /// Same pattern as the nullify trigger: ID comes from {0}_COMP_SEQ only when the insert
        /// leaves it null.
        /// </summary>
        private string _createTriggerDeliveryReceiptScript = @"CREATE OR REPLACE TRIGGER {0}_COMP_BI 
                                                        BEFORE INSERT ON {0}_COMP 
                                                        FOR EACH ROW WHEN (new.ID IS NULL) 
                                                        BEGIN SELECT {0}_COMP_SEQ.NEXTVAL 
                                                        INTO :new.ID FROM dual;END;";

        private string _createTriggerEnableDeliveryReceiptScript = @"ALTER TRIGGER {0}_COMP_BI ENABLE";

        #endregion

        #endregion
    }
}

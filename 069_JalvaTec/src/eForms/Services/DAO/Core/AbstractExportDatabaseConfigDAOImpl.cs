using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using IBM.Data.Informix;
using JalvaTec.Core.DAL;

using JalvaTec.eForms.Services.Business.ExportDatabaseConfig;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Provider;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Every statement runs on the inherited dbConnection and dbTransaction, so all reads, deletes,
    /// inserts and schema changes made here commit or roll back together with whatever the caller
    /// does on that transaction.
    /// </summary>
    public class AbstractExportDatabaseConfigDAOImpl : JalvaTec.Services.DAO.AbstractDAOImpl, IExportDatabaseConfigDAO, JalvaTec.Core.DAO.IDatabaseDAO
    {

        #region MÉTODOS PUBLICOS

        /// <summary>
        /// Replaces exportTable.Ds with a fresh DataSet of the whole table, except TBSTATISTICS,
        /// which is limited to rows whose PROCESSED column is 0. The table name is formatted
        /// straight into the SQL text, so it must be an identifier the connected database accepts
        /// as written.
        /// </summary>
        public void ReadData(ExportTableVO exportTable)
        {
            // The comparison is exact and case-sensitive, so any other spelling of the name reads
            // every row.
            if (exportTable.TableName == "TBSTATISTICS")
            {
                string sqlSelect = string.Format("SELECT * FROM {0} WHERE PROCESSED = 0", exportTable.TableName);
                exportTable.Ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect);
            }
            else
            {
                string sqlSelect = string.Format("SELECT * FROM {0}", exportTable.TableName);
                exportTable.Ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect);
            }
        }

        /// <summary>
        /// Variant for a query built by the caller; the caller's parameters are bound by the
        /// helper, and the result replaces whatever DataSet the table held before.
        /// </summary>
        public void ReadData(ExportTableVO exportTable, string sql, DataBaseParameters parameters)
        {
            exportTable.Ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);
        }

        /// <summary>
        /// Expects a query whose first row holds the minimum in column 0 and the maximum in column
        /// 1, such as a MIN/MAX aggregate; for example MIN and MAX over ids 10 to 250 give min = 10
        /// and max = 250.
        /// </summary>
        public void GetMinAndMaxRegisters(string sql, DataBaseParameters parameters, out long min, out long max)
        {
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);
            // Both outputs keep -1 when the query returns no rows or a NULL minimum, which is what
            // an aggregate over zero matching rows yields, so callers can treat -1 as an empty
            // range.
            min = -1;
            max = -1;
            // Only the first column is tested for NULL; the second is read whenever the first
            // holds a value.
            if (ds.Tables[0].Rows.Count > 0 && !ds.Tables[0].Rows[0].IsNull(0))
            {
                min = Convert.ToInt64(ds.Tables[0].Rows[0][0]);
                max = Convert.ToInt64(ds.Tables[0].Rows[0][1]);
            }
        }

        /// <summary>
        /// Deletes every row of the table with no WHERE clause, inside the current transaction;
        /// identity counters and sequences are not touched.
        /// </summary>
        public void ClearData(ExportTableVO exportTable)
        {
            string sqlDeleteImport = string.Empty;
            sqlDeleteImport = string.Format("DELETE FROM {0}"
                                                , exportTable.TableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlDeleteImport);
        }

        /// <summary>
        /// Only Oracle has a sequence to drop; for every other provider the call does nothing. The
        /// name is SequenceName with "_SEQ" appended, the same suffix InsertSequence uses.
        /// </summary>
        public void RemoveSequence(ExportTableVO exportTable)
        {
            string sql = string.Empty;
            if (dbProvider is ConnectorOracleProvider)
            {
                sql = string.Format("DROP SEQUENCE {0}_SEQ", exportTable.SequenceName);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }

        /// <summary>
        /// Makes the destination key generator continue after the rows already present: on SQL
        /// Server it reseeds the table's identity, and on Oracle it creates a new sequence, so an
        /// existing sequence of that name must first be dropped with RemoveSequence.
        /// </summary>
        public void InsertSequence(ExportTableVO exportTable)
        {
            string sql = string.Empty;
            // The next key is the current maximum plus one. Example: MAX returns 41, so 42 is used
            // as the SQL Server reseed value or the Oracle START WITH. An empty table gives NULL,
            // so 1 is used. The value is converted with Convert.ToInt32, so a maximum above
            // Int32.MaxValue throws OverflowException.
            object maxResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT MAX(" + exportTable.PrimaryKeyColumn + ") FROM " + exportTable.TableName, null, 500);
            int maxValue = ((maxResult == null || maxResult is DBNull) ? 0 : Convert.ToInt32(maxResult)) + 1;
            if (dbProvider is ConnectorSqlServerProvider)
            {
                // The table name goes into DBCC CHECKIDENT unquoted and the seed is the computed
                // maximum plus one.
                sql = string.Format("DBCC CHECKIDENT ({0}, RESEED, {1})", exportTable.TableName, Convert.ToString(maxValue));
            }
            else if (dbProvider is ConnectorOracleProvider)
            {
                // The sequence starts at the computed value and steps by 1; ORDER hands numbers
                // out in request order, CACHE 20 preallocates twenty, and NOCYCLE stops at
                // MAXVALUE instead of wrapping. The double quotes make Oracle keep the exact case
                // of the name.
                sql = "CREATE SEQUENCE \"" + exportTable.SequenceName
                    + "_SEQ\" MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH "
                    + Convert.ToString(maxValue) + " CACHE 20 ORDER NOCYCLE";
            }
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Turns constraint checking off for the table so inserts are not rejected by references to
        /// rows that are not yet present. Nothing is dropped: SQL Server marks the constraints
        /// NOCHECK and Oracle disables the foreign keys. InsertConstraints turns them back on.
        /// </summary>
        public void RemoveConstraints(ExportTableVO exportTable)
        {
            string sql = string.Empty;
            if (dbProvider is ConnectorSqlServerProvider)
            {
                // NOCHECK CONSTRAINT all affects the table's foreign key and check constraints;
                // primary key and unique constraints stay enforced.
                sql = String.Format("EXEC sp_MSforeachtable 'ALTER TABLE {0} NOCHECK CONSTRAINT all'", exportTable.TableName);
            }
            else if (dbProvider is ConnectorOracleProvider)
            {
                // The PL/SQL block loops over ALL_CONSTRAINTS rows of type 'R', the foreign keys,
                // for every visible owner's table with exactly this name, and disables each one
                // with dynamic SQL. TABLE_NAME is compared as stored, so a table created without
                // quotes must be passed in upper case.
                sql = string.Format("begin for cur in (select owner, constraint_name , table_name from all_constraints where TABLE_NAME = '{0}' AND CONSTRAINT_TYPE = 'R') loop execute immediate 'ALTER TABLE '||cur.owner||'.'||cur.table_name||' MODIFY CONSTRAINT \"'||cur.constraint_name||'\" DISABLE '; end loop; end;", exportTable.TableName);
            }
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Counterpart of RemoveConstraints; it re-enables the same set of constraints on each
        /// provider.
        /// </summary>
        public void InsertConstraints(ExportTableVO exportTable)
        {
            string sql = string.Empty;
            if (dbProvider is ConnectorSqlServerProvider)
            {
                // WITH NOCHECK CHECK re-enables the constraints for later inserts and updates
                // without validating rows already in the table, so data written while checking was
                // off is not re-examined on SQL Server.
                sql = String.Format("exec sp_MSforeachtable 'ALTER TABLE {0} WITH NOCHECK CHECK CONSTRAINT all'", exportTable.TableName);
            }
            else if (dbProvider is ConnectorOracleProvider)
            {
                // On Oracle, ENABLE defaults to VALIDATE, so each foreign key is checked against
                // existing rows and the block fails if any row references a missing parent.
                sql = string.Format("begin for cur in (select owner, constraint_name , table_name from all_constraints where TABLE_NAME = '{0}' AND CONSTRAINT_TYPE = 'R') loop execute immediate 'ALTER TABLE '||cur.owner||'.'||cur.table_name||' MODIFY CONSTRAINT \"'||cur.constraint_name||'\" ENABLE '; end loop; end; ", exportTable.TableName);
            }
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Runs a query that must return a NAME column and joins its values with ", " in row order:
        /// rows ID, NAME and UF give "ID, NAME, UF". No rows give an empty string, and a NULL name
        /// adds an empty entry because Convert.ToString turns DBNull into "".
        /// </summary>
        public string GetColumns(string sql, DataBaseParameters parameters)
        {
            bool first = true;
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);

            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The separator goes before every name except the first, so the result has no
                // trailing comma.
                if (!first)
                { sb.Append(", "); }
                sb.Append(Convert.ToString(row["NAME"]));
                first = false;
            }
            return sb.ToString();
        }

        public int GetCountFrom(string sql, DataBaseParameters parameters)
        {
            // Convert.ToInt32 turns a null reference into 0 and throws OverflowException for a
            // count outside the Int32 range.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500));
        }

        /// <summary>
        /// Inserts every row of table.Ds into the destination with every column and its source
        /// value. No key is remapped and table.Ids is not filled, so tables written this way cannot
        /// supply translations to later tables. The DataSet is left in place afterwards.
        /// </summary>
        public void SimpleWriteData(ExportTableVO table, IDictionary<string, ExportTableVO> exportTables, IProgressBarObserver prgBar)
        {
            JalvaTec.Services.DAO.IProcessDAO processDAO = (JalvaTec.Services.DAO.IProcessDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ProcessDAO, dbConnection, dbTransaction);
            JalvaTec.Services.DAO.ILogDocumentDAO logDAO = (JalvaTec.Services.DAO.ILogDocumentDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.LogDocumentDAO, dbConnection, dbTransaction);
            IEntryDestConsultDAO destDAO = (IEntryDestConsultDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.DestConsultDAO, dbConnection, dbTransaction);
            // GENERATE INSERT SQL AND PREPARE
            List<string> columns = new List<string>();
            // Column names are upper-cased because the INSERT text and the parameter positions
            // come from this list; row[column] still finds the column, since DataTable name lookup
            // falls back to a case-insensitive match.
            foreach (DataColumn column in table.Ds.Tables[0].Columns)
            {
                columns.Add(column.ColumnName.ToUpper());
            }

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // CreateInsertSql receives the empty parameters collection and the provider's
            // parameter prefix; the loop below relies on it adding one parameter per column in
            // list order, so parameters[i] belongs to columns[i].
            String sqlInsertStatement = DataBaseHelper.CreateInsertSql(table.TableName, columns, parameters, dbProvider.DBParameterPrefix());

            // The command is prepared once and executed once per row; only the parameter values
            // change between executions.
            using (IDbCommand cmd = DataBaseHelper.PreparaCommand(dbConnection, dbTransaction, sqlInsertStatement))
            {
                foreach (DataRow row in table.Ds.Tables[0].Rows)
                {
                    for (int i = 0; i < columns.Count; i++)
                    {
                        var column = columns[i];
                        // Guid values are sent as their ToString text, the hyphenated 36-character
                        // form, instead of as a Guid parameter.
                        if (row[column] is Guid)
                        {
                            parameters[i].Value = row[column].ToString();
                        }
                        else
                        {
                            // Every other value, DBNull included, is passed through unchanged.
                            parameters[i].Value = row[column];
                        }
                    }
                    // DIRECT QUERY TO DATABASE, BYPASSING DAOs
                    try
                    {
                        // An exception from any row propagates as is; rows already inserted remain
                        // in the open transaction and the remaining rows are not attempted.
                        DataBaseHelper.ExecutePrepared(cmd, parameters);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    // prgBar is optional; when given, it advances by one for each inserted row.
                    if (prgBar != null)
                    {
                        prgBar.IncrementProgressBarValue();
                    }
                }
            }
        }

        /// <summary>
        /// For each source row, translates old keys into destination keys before inserting: foreign
        /// key columns through the Ids map of the referenced table, ids embedded in several XML
        /// columns by tag replacement, and some primary keys through DAO generators. After each
        /// insert it can record the row's new key in table.Ids, which is what later tables use to
        /// translate their references.
        /// </summary>
        public void WriteData(ExportTableVO table, IDictionary<string, ExportTableVO> exportTables, IProgressBarObserver prgBar)
        {
            // The three DAOs share this connection and transaction and are used only by the
            // generated-key branches for TBPROCESS, TBPROCESSDATA, TBDESTCONSULTATION and
            // TBLOGDOCUMENT.
            JalvaTec.Services.DAO.IProcessDAO processDAO = (JalvaTec.Services.DAO.IProcessDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ProcessDAO, dbConnection, dbTransaction);
            JalvaTec.Services.DAO.ILogDocumentDAO logDAO = (JalvaTec.Services.DAO.ILogDocumentDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.LogDocumentDAO, dbConnection, dbTransaction);
            IEntryDestConsultDAO destDAO = (IEntryDestConsultDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.DestConsultDAO, dbConnection, dbTransaction);
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            // GENERATE INSERT SQL AND PREPARE
            List<string> columns = new List<string>();
            // Builds the column list that fixes both the INSERT text and the parameter positions
            // for every row.
            foreach (DataColumn column in table.Ds.Tables[0].Columns)
            {
                //PRIMARY KEY MUST BE IGNORED BECAUSE IT IS AUTOINCREMENT IN THE INSERTION
                if (table.AutoIncrementPK && column.ColumnName.ToUpper() == table.PrimaryKeyColumn)
                {
                    // An auto-increment primary key is normally left out so the destination
                    // generates it. TBPROCESS, TBPROCESSDATA and TBDESTCONSULTATION keep it on
                    // Oracle and Informix, and TBLOGDOCUMENT keeps it on Informix only; the loop
                    // below then fills it from a DAO generator. Example: TBPROCESS on SQL Server
                    // omits PROCESSID, while on Oracle it inserts GetNewProcessID(). Only the
                    // column name is upper-cased, so PrimaryKeyColumn must already be upper case
                    // to match.
                    if ((table.TableName == "TBPROCESS" || table.TableName == "TBPROCESSDATA" || table.TableName == "TBDESTCONSULTATION") &&
                       (column.ColumnName.ToUpper() == table.PrimaryKeyColumn && (dbProvider is ConnectorOracleProvider || dbProvider is ConnectorInformixProvider)))
                    {
                        columns.Add(column.ColumnName.ToUpper());
                    }
                    else if (table.TableName == "TBLOGDOCUMENT" && column.ColumnName.ToUpper() == table.PrimaryKeyColumn && dbProvider is ConnectorInformixProvider)
                    {
                        columns.Add(column.ColumnName.ToUpper());
                    }
                }
                else
                {
                    // Every other column, foreign keys included, is inserted.
                    columns.Add(column.ColumnName.ToUpper());
                }
            }

            // Same positional rule as in SimpleWriteData: parameters[i] is bound to columns[i].
            String sqlInsertStatement = DataBaseHelper.CreateInsertSql(table.TableName, columns, parameters, dbProvider.DBParameterPrefix());

            // id holds the destination key of the last inserted row; isFirst makes only the first
            // row ask the provider for it, and later rows count on from there.
            long id = 0;
            bool isFirst = true;

            using (IDbCommand cmd = DataBaseHelper.PreparaCommand(dbConnection, dbTransaction, sqlInsertStatement))
            {
                // CLEAR THE TBPARAMETERS TABLE WHICH IS POPULATED BY DEFAULT
                if (table.TableName == "TBPARAMETERS")
                {
                    // Runs before any source row of this table is inserted, in the same
                    // transaction, so the copied rows take the place of the destination's existing
                    // rows instead of being added next to them.
                    string sqlDeleteImport = string.Format("DELETE FROM TBPARAMETERS");
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlDeleteImport);
                }

                // FOR EACH DATA ROW, ENSURE REFERENTIAL INTEGRITY WHEN NEEDED
                foreach (DataRow row in table.Ds.Tables[0].Rows)
                {
                    //envia o valor para os parametros Prepared na ordem na qual deles sao feitos insert, para que os valores correspondam aos nomes
                    for (int i = 0; i < columns.Count; i++)
                    {
                        var column = columns[i];
                        // A foreign key column with a value is remapped through the Ids map of the
                        // referenced table, which must be in exportTables and already written with
                        // SelectNewId. Example: ForeignKeys["PRINTERID"] names TBPRINTER, whose
                        // Ids holds 7 → 103, so a row with PRINTERID 7 is inserted with 103. A
                        // NULL value skips this and is passed through by the branches below.
                        if (table.ForeignKeys.Keys.Contains(column) && !row.IsNull(column))
                        {
                            // Convert.ToInt64 requires foreign key values to be numeric.
                            long foreignId = Convert.ToInt64(row[column]);
                            if (exportTables[table.ForeignKeys[column].PrimaryKeyTable].Ids.ContainsKey(foreignId))
                            {
                                parameters[i].Value = exportTables[table.ForeignKeys[column].PrimaryKeyTable].Ids[foreignId];
                            }
                            else
                            {
                                // An old id missing from the map becomes NULL when the key allows
                                // it; otherwise the source value is inserted unchanged.
                                if (table.ForeignKeys[column].AllowNull)
                                {
                                    parameters[i].Value = DBNull.Value;
                                }
                                else
                                {
                                    parameters[i].Value = row[column];
                                }
                            }

                        }
                        else
                        {
                            // Ids inside the XML text are found by an exact tag-and-value match,
                            // so "<printerid>7</printerid>" becomes "<printerid>103</printerid>",
                            // while whitespace inside the element or other tag casing is not
                            // matched. TBPRINTER and TBFORMULARYSETTINGS must both be in
                            // exportTables whenever this column is non-empty.
                            if (table.TableName == "TBNDDJOB" && column == "CTEFORMULARYXML")
                            {
                                string formulary = Convert.ToString(row[column]);
                                // Convert.ToString turns DBNull into an empty string, so NULL also
                                // takes the else branch and is inserted as the original value.
                                if (!string.IsNullOrEmpty(formulary))
                                {
                                    // String.Replace rewrites every occurrence of the matched
                                    // element, so an old printer id used several times in the XML
                                    // is changed in one pass.
                                    foreach (long printerId in exportTables["TBPRINTER"].Ids.Keys)
                                    {
                                        string searchString = "<printerid>" + printerId.ToString() + "</printerid>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<printerid>" + exportTables["TBPRINTER"].Ids[printerId].ToString() + "</printerid>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                        }

                                        searchString = "<printercontingencyid>" + printerId.ToString() + "</printercontingencyid>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<printercontingencyid>" + exportTables["TBPRINTER"].Ids[printerId].ToString() + "</printercontingencyid>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                        }
                                    }
                                    // This loop stops at the first formulary id it finds, so at
                                    // most one distinct contingencyFormularyId value is rewritten.
                                    foreach (long formularyId in exportTables["TBFORMULARYSETTINGS"].Ids.Keys)
                                    {
                                        string searchString = "<contingencyFormularyId>" + formularyId.ToString() + "</contingencyFormularyId>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<contingencyFormularyId>" + exportTables["TBFORMULARYSETTINGS"].Ids[formularyId].ToString() + "</contingencyFormularyId>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                            break;
                                        }
                                    }
                                    parameters[i].Value = formulary;
                                }
                                else
                                {
                                    parameters[i].Value = row[column];
                                }
                            }
                            else if (table.TableName == "TBNDDJOB" && column == "MDFEFORMULARYXML")
                            {
                                // Same printer rewrite as CTEFORMULARYXML; the formulary ids then
                                // go through TBMDFEFORMULARYSETTINGS, for both formularyId and
                                // contingencyFormularyId, without stopping at the first hit.
                                string formulary = Convert.ToString(row[column]);
                                if (!string.IsNullOrEmpty(formulary))
                                {
                                    foreach (long printerId in exportTables["TBPRINTER"].Ids.Keys)
                                    {
                                        string searchString = "<printerid>" + printerId.ToString() + "</printerid>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<printerid>" + exportTables["TBPRINTER"].Ids[printerId].ToString() + "</printerid>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                        }

                                        searchString = "<printercontingencyid>" + printerId.ToString() + "</printercontingencyid>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<printercontingencyid>" + exportTables["TBPRINTER"].Ids[printerId].ToString() + "</printercontingencyid>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                        }
                                    }
                                    foreach (long formularyId in exportTables["TBMDFEFORMULARYSETTINGS"].Ids.Keys)
                                    {
                                        string searchString = "<formularyId>" + formularyId.ToString() + "</formularyId>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<formularyId>" + exportTables["TBMDFEFORMULARYSETTINGS"].Ids[formularyId].ToString() + "</formularyId>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                        }
                                        searchString = "<contingencyFormularyId>" + formularyId.ToString() + "</contingencyFormularyId>";
                                        if (formulary.Contains(searchString))
                                        {
                                            string replaceString = "<contingencyFormularyId>" + exportTables["TBMDFEFORMULARYSETTINGS"].Ids[formularyId].ToString() + "</contingencyFormularyId>";
                                            formulary = formulary.Replace(searchString, replaceString);
                                        }
                                    }
                                    parameters[i].Value = formulary;
                                }
                                else
                                {
                                    parameters[i].Value = row[column];
                                }
                            }
                            else if (table.TableName == "TBNDDJOB" && column == "ENTRYXML")
                            {
                                // Connection-id tags are mapped through TBCONNECTION, email
                                // account tags through TBEMAILACCOUNT, and BodySubjectID through
                                // TBBODYSUBJECT. All three tables must be in exportTables whenever
                                // a TBNDDJOB row has non-empty ENTRYXML, even if their maps are
                                // empty.
                                string entryXML = Convert.ToString(row[column]);
                                if (!string.IsNullOrEmpty(entryXML))
                                {
                                    // Each old connection id is tried against every tag in turn; a
                                    // tag that is absent only costs one Contains call.
                                    foreach (long connectionId in exportTables["TBCONNECTION"].Ids.Keys)
                                    {
                                        string searchString = "<NFeColdConnectionID>" + connectionId.ToString() + "</NFeColdConnectionID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<NFeColdConnectionID>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</NFeColdConnectionID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<CTeColdConnectionID>" + connectionId.ToString() + "</CTeColdConnectionID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<CTeColdConnectionID>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</CTeColdConnectionID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<MDFeColdConnectionID>" + connectionId.ToString() + "</MDFeColdConnectionID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<MDFeColdConnectionID>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</MDFeColdConnectionID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<MDFeConnectionDFeID>" + connectionId.ToString() + "</MDFeConnectionDFeID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<MDFeConnectionDFeID>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</MDFeConnectionDFeID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCRSConnectionId>" + connectionId.ToString() + "</SVCRSConnectionId>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCRSConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCRSConnectionId>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCSPConnectionId>" + connectionId.ToString() + "</SVCSPConnectionId>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCSPConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCSPConnectionId>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCANNFeConnectionId>" + connectionId.ToString() + "</SVCANNFeConnectionId>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCANNFeConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCANNFeConnectionId>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCRSNFeConnectionId>" + connectionId.ToString() + "</SVCRSNFeConnectionId>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCRSNFeConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCRSNFeConnectionId>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<EventInputConnectionId>" + connectionId.ToString() + "</EventInputConnectionId>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<EventInputConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</EventInputConnectionId>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        // The search text starts with "<ConnectionID>", which none
                                        // of the longer tags above contain, so this replacement
                                        // never touches them.
                                        searchString = "<ConnectionID>" + connectionId.ToString() + "</ConnectionID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<ConnectionID>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</ConnectionID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                    }

                                    foreach (long emailAccountId in exportTables["TBEMAILACCOUNT"].Ids.Keys)
                                    {
                                        /// SVC metodo antigo de configuração do email
                                        string searchString = "<EmailAccount>" + emailAccountId.ToString() + "</EmailAccount>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<EmailAccount>" + exportTables["TBEMAILACCOUNT"].Ids[emailAccountId].ToString() + "</EmailAccount>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        /// SVE SCHEMA
                                        searchString = "<EventsNotificationsEmailAccountID>" + emailAccountId.ToString() + "</EventsNotificationsEmailAccountID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<EventsNotificationsEmailAccountID>" + exportTables["TBEMAILACCOUNT"].Ids[emailAccountId].ToString() + "</EventsNotificationsEmailAccountID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                        /// SVC SCHEMA
                                        searchString = "<SharedEmailAccountID>" + emailAccountId.ToString() + "</SharedEmailAccountID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<SharedEmailAccountID>" + exportTables["TBEMAILACCOUNT"].Ids[emailAccountId].ToString() + "</SharedEmailAccountID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                    }
                                    // Body subject ids are matched only through the BodySubjectID
                                    // tag.
                                    foreach (long bodySubjectId in exportTables["TBBODYSUBJECT"].Ids.Keys)
                                    {
                                        string searchString = "<BodySubjectID>" + bodySubjectId.ToString() + "</BodySubjectID>";
                                        if (entryXML.Contains(searchString))
                                        {
                                            string replaceString = "<BodySubjectID>" + exportTables["TBBODYSUBJECT"].Ids[bodySubjectId].ToString() + "</BodySubjectID>";
                                            entryXML = entryXML.Replace(searchString, replaceString);
                                        }
                                    }
                                    parameters[i].Value = entryXML;
                                }
                                else
                                {
                                    parameters[i].Value = row[column];
                                }
                            }
                            else if (table.TableName == "TBPARAMETERS" && column == "PARAMETERSXML")
                            {
                                // Each group below runs only when its tag name appears somewhere
                                // in the text. These Contains checks are case-sensitive, which is
                                // why emailAccountId and EmailAccountId are two separate groups.
                                // The referenced tables are needed in exportTables only when their
                                // group runs, except TBCONNECTION, which the last loop always
                                // reads.
                                string parametersXML = Convert.ToString(row[column]);
                                if (!string.IsNullOrEmpty(parametersXML))
                                {
                                    if (parametersXML.Contains("emailAccountId"))
                                    {
                                        foreach (long emailAccountId in exportTables["TBEMAILACCOUNT"].Ids.Keys)
                                        {
                                            string searchString = "<emailAccountId>" + emailAccountId.ToString() + "</emailAccountId>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<emailAccountId>" + exportTables["TBEMAILACCOUNT"].Ids[emailAccountId].ToString() + "</emailAccountId>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                        }
                                    }
                                    if (parametersXML.Contains("EmailAccountId"))
                                    {
                                        foreach (long emailAccountId in exportTables["TBEMAILACCOUNT"].Ids.Keys)
                                        {
                                            string searchString = "<EmailAccountId>" + emailAccountId.ToString() + "</EmailAccountId>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<EmailAccountId>" + exportTables["TBEMAILACCOUNT"].Ids[emailAccountId].ToString() + "</EmailAccountId>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                        }
                                    }

                                    // The three BodySubjectId…Days elements are separate tags,
                                    // each mapped through TBBODYSUBJECT.
                                    if (parametersXML.Contains("BodySubjectId30Days"))
                                    {
                                        foreach (long BodySubjectId in exportTables["TBBODYSUBJECT"].Ids.Keys)
                                        {
                                            string searchString = "<BodySubjectId30Days>" + BodySubjectId.ToString() + "</BodySubjectId30Days>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<BodySubjectId30Days>" + exportTables["TBBODYSUBJECT"].Ids[BodySubjectId].ToString() + "</BodySubjectId30Days>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                        }
                                    }
                                    if (parametersXML.Contains("BodySubjectId20Days"))
                                    {
                                        foreach (long BodySubjectId in exportTables["TBBODYSUBJECT"].Ids.Keys)
                                        {
                                            string searchString = "<BodySubjectId20Days>" + BodySubjectId.ToString() + "</BodySubjectId20Days>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<BodySubjectId20Days>" + exportTables["TBBODYSUBJECT"].Ids[BodySubjectId].ToString() + "</BodySubjectId20Days>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                        }
                                    }
                                    if (parametersXML.Contains("BodySubjectId10Days"))
                                    {
                                        foreach (long BodySubjectId in exportTables["TBBODYSUBJECT"].Ids.Keys)
                                        {
                                            string searchString = "<BodySubjectId10Days>" + BodySubjectId.ToString() + "</BodySubjectId10Days>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<BodySubjectId10Days>" + exportTables["TBBODYSUBJECT"].Ids[BodySubjectId].ToString() + "</BodySubjectId10Days>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                        }
                                    }
                                    if (parametersXML.Contains("dynamicFieldID"))
                                    {
                                        foreach (long dynamicFieldID in exportTables["TBDYNAMICFIELD"].Ids.Keys)
                                        {
                                            string searchString = "<dynamicFieldID>" + dynamicFieldID.ToString() + "</dynamicFieldID>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<dynamicFieldID>" + exportTables["TBDYNAMICFIELD"].Ids[dynamicFieldID].ToString() + "</dynamicFieldID>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                        }
                                    }
                                    // The guard is the plain substring "print" anywhere in the
                                    // text; only when it is present are FormatFieldsIdNFe and
                                    // FormatFieldsIdCTe mapped through TBFORMATFIELDS.
                                    if (parametersXML.Contains("print"))
                                    {
                                        foreach (long idImport in exportTables["TBFORMATFIELDS"].Ids.Keys)
                                        {
                                            string searchString = "<FormatFieldsIdNFe>" + idImport.ToString() + "</FormatFieldsIdNFe>";
                                            if (parametersXML.Contains(searchString))
                                            {
                                                string replaceString = "<FormatFieldsIdNFe>" + exportTables["TBFORMATFIELDS"].Ids[idImport].ToString() + "</FormatFieldsIdNFe>";
                                                parametersXML = parametersXML.Replace(searchString, replaceString);
                                            }
                                            string searchString2 = "<FormatFieldsIdCTe>" + idImport.ToString() + "</FormatFieldsIdCTe>";
                                            if (parametersXML.Contains(searchString2))
                                            {
                                                string replaceString = "<FormatFieldsIdCTe>" + exportTables["TBFORMATFIELDS"].Ids[idImport].ToString() + "</FormatFieldsIdCTe>";
                                                parametersXML = parametersXML.Replace(searchString2, replaceString);
                                            }
                                        }
                                    }
                                    // For a ConfigDFeVO document without the exact text
                                    // "<DFeServiceTablesInOtherDatabase>true</DFeServiceTablesInOtherDatabase>",
                                    // the XML is parsed and the NFe and MDFe output connection ids
                                    // are replaced element by element instead of by string search.
                                    // long.Parse throws on a non-numeric value, and the Ids
                                    // indexer is used without a ContainsKey check.
                                    if (parametersXML.Contains("ConfigDFeVO"))
                                    {
                                        if (!parametersXML.Contains("<DFeServiceTablesInOtherDatabase>true</DFeServiceTablesInOtherDatabase>"))
                                        {
                                            XDocument doc = XDocument.Parse(parametersXML);
                                            var elem = doc.FindElement(@"NFeOutputConnectionID");
                                            if (elem != null && !string.IsNullOrWhiteSpace(elem.ValueOrDefault()))
                                            {
                                                elem.Value = exportTables["TBCONNECTION"].Ids[long.Parse(elem.ValueOrDefault())].ToString();
                                            }
                                            elem = doc.FindElement(@"MDFeOutputConnectionID");
                                            if (elem != null && !string.IsNullOrWhiteSpace(elem.ValueOrDefault()))
                                            {
                                                elem.Value = exportTables["TBCONNECTION"].Ids[long.Parse(elem.ValueOrDefault())].ToString();
                                            }
                                            // XDocument.ToString leaves out any XML declaration
                                            // and re-indents the text, and the replacements after
                                            // this point work on that new text.
                                            parametersXML = doc.ToString();
                                        }
                                    }
                                    /// SVC
                                    foreach (long connectionId in exportTables["TBCONNECTION"].Ids.Keys)
                                    {
                                        // This loop has no guard, so every non-empty PARAMETERSXML
                                        // needs TBCONNECTION in exportTables.
                                        string searchString = "<SVCRSConnectionId>" + connectionId.ToString() + "</SVCRSConnectionId>";
                                        if (parametersXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCRSConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCRSConnectionId>";
                                            parametersXML = parametersXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCSPConnectionId>" + connectionId.ToString() + "</SVCSPConnectionId>";
                                        if (parametersXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCSPConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCSPConnectionId>";
                                            parametersXML = parametersXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCANNFeConnectionId>" + connectionId.ToString() + "</SVCANNFeConnectionId>";
                                        if (parametersXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCANNFeConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCANNFeConnectionId>";
                                            parametersXML = parametersXML.Replace(searchString, replaceString);
                                        }
                                        searchString = "<SVCRSNFeConnectionId>" + connectionId.ToString() + "</SVCRSNFeConnectionId>";
                                        if (parametersXML.Contains(searchString))
                                        {
                                            string replaceString = "<SVCRSNFeConnectionId>" + exportTables["TBCONNECTION"].Ids[connectionId].ToString() + "</SVCRSNFeConnectionId>";
                                            parametersXML = parametersXML.Replace(searchString, replaceString);
                                        }
                                    }

                                    parameters[i].Value = parametersXML;
                                }
                                else
                                {
                                    parameters[i].Value = row[column];
                                }
                            }
                            else if (table.TableName == "TBPROCESS" && column == "PROCESSID")
                            {
                                // Reached whenever PROCESSID is in the column list, which with
                                // AutoIncrementPK set happens only on Oracle or Informix. The
                                // source key is discarded and the process DAO supplies a new one;
                                // the three branches below follow the same rule for their tables.
                                parameters[i].Value = processDAO.GetNewProcessID();
                            }
                            else if (table.TableName == "TBPROCESSDATA" && column == "PROCESSDATAID")
                            {
                                parameters[i].Value = processDAO.GetNewProcessDataID();
                            }
                            else if (table.TableName == "TBDESTCONSULTATION" && column == "ID")
                            {
                                // The consultation id generator takes the table name as its
                                // argument.
                                parameters[i].Value = destDAO.GetNewConsultId("TBDESTCONSULTATION");
                            }
                            else if (table.TableName == "TBLOGDOCUMENT" && column == "LOGDOCID")
                            {
                                parameters[i].Value = logDAO.GetNewLogDocID();
                            }
                            else if (table.TableName == "TBLOGDOCUMENT" && column == "DOCUMENTNUMBERCUT")
                            {
                                // The value goes through its string form into the provider's own
                                // decimal type: SqlDecimal, OracleNumber or IfxDecimal. With any
                                // other provider it stays null and is inserted as such.
                                object documentnumbercut = null;
                                if (dbProvider is ConnectorSqlServerProvider)
                                {
                                    documentnumbercut = System.Data.SqlTypes.SqlDecimal.Parse(Convert.ToString(row[column]));
                                }
                                else if (dbProvider is ConnectorOracleProvider)
                                {
                                    documentnumbercut = OracleNumber.Parse(Convert.ToString(row[column]));
                                }
                                else if (dbProvider is ConnectorInformixProvider)
                                {
                                    documentnumbercut = IfxDecimal.Parse(Convert.ToString(row[column]));
                                }
                                parameters[i].Value = documentnumbercut;
                            }
                            else
                            {
                                parameters[i].Value = row[column];
                            }
                        }
                    }
                    // DIRECT QUERY TO DATABASE, BYPASSING DAOs
                    try
                    {
                        DataBaseHelper.ExecutePrepared(cmd, parameters);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    // Only the first row calls GetIdentity; each later row is taken to have
                    // received the next consecutive key. Example: after the first row, whose old
                    // key is 12, GetIdentity returns 500, so Ids[12] = 500, and the next row with
                    // old key 15 gets Ids[15] = 501. This holds only if the key steps by 1 and
                    // nothing else takes key values between the inserts.
                    if (table.PrimaryKeyColumn != null && table.SelectNewId)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                            id = dbProvider.GetIdentity(table.TableName, dbConnection, dbTransaction);
                        }
                        else
                        {
                            id++;
                        }
                        // The source primary key is read with Convert.ToInt64, so it must be
                        // numeric and non-null in every row.
                        table.Ids[Convert.ToInt64(row[table.PrimaryKeyColumn])] = id;
                    }
                    // For each inserted TBWAYCONNECTION row, the connection DAO fills a
                    // WayConnectionVO from the source row; when Compiled is set, the way-process
                    // DAO creates the master table and then the child table for it. The cast needs
                    // the provider to return an AbstractConnectionDAOImpl, and the VO holds the
                    // source row's values, not translated keys.
                    if (table.TableName == "TBWAYCONNECTION")
                    {
                        WayConnectionVO vo = new WayConnectionVO();
                        JalvaTec.Services.DAO.IConnectionDAO dao = (JalvaTec.Services.DAO.IConnectionDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectionDAO, dbConnection, dbTransaction);
                        ((JalvaTec.Services.DAO.Core.AbstractConnectionDAOImpl)dao).FillWayConnection(row, vo);
                        if (vo.Compiled)
                        {
                            JalvaTec.Services.DAO.IWayProcessDAO daoatv = (JalvaTec.Services.DAO.IWayProcessDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.WayProcessDAO, dbConnection, dbTransaction);
                            daoatv.CreateMasterWayTable(vo);
                            daoatv.CreateChildWayTable(vo);
                        }
                    }
                    // Progress advances once per row, after that row's insert and any way tables
                    // it creates.
                    if (prgBar != null)
                        prgBar.IncrementProgressBarValue();
                }
            }
            // RELEASE DATASET AND MEMORY
            table.Ds.Tables[0].Rows.Clear();
            // With Ds set to null, ReadData must run again before this table can be written again;
            // SimpleWriteData, by contrast, leaves Ds in place.
            table.Ds = null;
        }

        /// <summary>
        /// SQL Server only: sets IDENTITY_INSERT ON so explicit values can go into the identity
        /// column. SQL Server allows only one table per session to have it ON, so
        /// InsertIdentityInsert must turn it OFF before the next table is switched on. Other
        /// providers ignore the call.
        /// </summary>
        public void RemoveIdentityInsert(ExportTableVO exportTable)
        {
            if (dbProvider is ConnectorSqlServerProvider)
            {
                string sql = string.Format("SET IDENTITY_INSERT {0} ON", exportTable.TableName);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }

        /// <summary>
        /// SQL Server only: sets IDENTITY_INSERT back OFF, the counterpart of RemoveIdentityInsert.
        /// </summary>
        public void InsertIdentityInsert(ExportTableVO exportTable)
        {
            if (dbProvider is ConnectorSqlServerProvider)
            {
                string sql = string.Format("SET IDENTITY_INSERT {0} OFF", exportTable.TableName);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }

        /// <summary>
        /// Maps a link component id to a connection with the same UF and CABVERSIONRECEIPT. It
        /// returns null when id is not a number or the link has no qualifying connection, the
        /// link's own connection id when UF is not numeric or nothing matches, and otherwise the
        /// first matching connection id.
        /// </summary>
        public string getMatchingConnection(string id)
        {
            long linkId;
            if (!long.TryParse(id, out linkId))
            {
                return null;
            }

            // The three unioned selects look up the link's OUTPUTID in the CTE, NFe and MDFe
            // connection tables. The WHERE conditions on CABVERSIONRECEIPT and UF drop rows the
            // LEFT JOIN left unmatched, so only connections with a detail row count. linkId is a
            // parsed long, so only a formatted number reaches the SQL text.
            string reverseTranslate =
                string.Format(
                                    @"SELECT CON.ID ID, CTE.CABVERSIONRECEIPT CABVERSIONRECEIPT, CTE.UF UF
                                                            FROM TBNDDLINKCOMPONENT LINK 
                                                            JOIN TBCONNECTION CON ON LINK.OUTPUTID = CON.ID
                                                            LEFT JOIN TBCTECONNECTION CTE ON CON.ID = CTE.ID
                                                            WHERE LINK.ID = {0} AND CABVERSIONRECEIPT IS NOT NULL AND UF IS NOT NULL

                                                            UNION 

                                                            SELECT CON.ID, NFE.CABVERSIONRECEIPT CABVERSIONRECEIPT, NFE.UF UF
                                                            FROM TBNDDLINKCOMPONENT LINK 
                                                            JOIN TBCONNECTION CON ON LINK.OUTPUTID = CON.ID
                                                            LEFT JOIN TBNFECONNECTION NFE ON CON.ID = NFE.ID
                                                            WHERE LINK.ID = {0} AND CABVERSIONRECEIPT IS NOT NULL AND UF IS NOT NULL

                                                            UNION

                                                            SELECT CON.ID, MDFE.CABVERSIONRECEIPT CABVERSIONRECEIPT, MDFE.UF UF
                                                            FROM TBNDDLINKCOMPONENT LINK 
                                                            JOIN TBCONNECTION CON ON LINK.OUTPUTID = CON.ID
                                                            LEFT JOIN TBMDFECONNECTION MDFE ON CON.ID = MDFE.ID
                                                            WHERE LINK.ID = {0} AND CABVERSIONRECEIPT IS NOT NULL AND UF IS NOT NULL", linkId);

            DataSet reverseTranslates = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, reverseTranslate);
            DataRow row = null;
            try
            {
                // Rows[0] throws when the query returns nothing, and the catch turns that into
                // null. With several rows the first is used, and UNION gives them no particular
                // order.
                row = reverseTranslates.Tables[0].Rows[0];
            }
            catch
            {
                return null;
            }

            string idOld = Convert.ToString(row["ID"]);
            string cabVersionOld = Convert.ToString(row["CABVERSIONRECEIPT"]);
            string ufOld = Convert.ToString(row["UF"]);

            long uf;
            // UF must parse as a whole number because it is written into the next query without
            // quotes.
            if (!long.TryParse(ufOld, out uf))
            {
                return idOld;
            }

            // Looks for a connection with AMBIENTTYPE = 1 and the same UF and CABVERSIONRECEIPT in
            // any of the three tables; single quotes in the version are doubled so it stays one
            // SQL string literal. Example: UF 35 and version 3.00 with a matching row whose ID is
            // 14 gives "14".
            string search = string.Format(
                    @" SELECT CON.ID 
                                                         FROM TBCTECONNECTION CON WHERE UF = {0} AND CABVERSIONRECEIPT = '{1}' AND AMBIENTTYPE = 1

                                                         UNION

                                                         SELECT CON.ID 
                                                         FROM TBNFECONNECTION CON WHERE UF = {0} AND CABVERSIONRECEIPT = '{1}' AND AMBIENTTYPE = 1

                                                         UNION

                                                         SELECT CON.ID 
                                                         FROM TBMDFECONNECTION CON WHERE UF = {0} AND CABVERSIONRECEIPT = '{1}' AND AMBIENTTYPE = 1", uf, cabVersionOld.Replace("'", "''"));



            // ExecuteScalar yields the first column of the first row; Convert.ToString gives an
            // empty string for null or DBNull, which the return treats as no match and answers
            // with the old id.
            string idConnection = Convert.ToString(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, search));

            return string.IsNullOrEmpty(idConnection) ? idOld : idConnection;
        }

        /// <summary>
        /// Same matching as getMatchingConnection, but it starts from a connection id and never
        /// returns null: a non-numeric id, or one found in none of the three tables, comes back
        /// unchanged.
        /// </summary>
        public string getMatchingSVCConnection(string id)
        {
            long connectionId;
            if (!long.TryParse(id, out connectionId))
            {
                return id;
            }

            // Reads UF and CABVERSIONRECEIPT of the given connection from whichever of the three
            // tables holds it.
            string reverseTranslate =
                string.Format(
                                    @"SELECT CON.ID, CON.UF, CON.CABVERSIONRECEIPT
                                                        FROM TBCTECONNECTION CON WHERE ID = {0}
                                                        UNION
                                                        SELECT CON.ID, CON.UF, CON.CABVERSIONRECEIPT
                                                        FROM TBNFECONNECTION CON WHERE ID = {0}
                                                        UNION
                                                        SELECT CON.ID, CON.UF, CON.CABVERSIONRECEIPT
                                                        FROM TBMDFECONNECTION CON WHERE ID = {0}", connectionId);

            DataSet reverseTranslates = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, reverseTranslate);
            DataRow row = null;
            try
            {
                row = reverseTranslates.Tables[0].Rows[0];
            }
            catch
            {
                // The catch covers an empty result, so an unknown id is returned as given.
                return id;
            }

            string idOld = Convert.ToString(row["ID"]);
            string cabVersionOld = Convert.ToString(row["CABVERSIONRECEIPT"]);
            string ufOld = Convert.ToString(row["UF"]);

            long uf;
            // A non-numeric UF cannot be used in the search, so the connection's own id is
            // returned.
            if (!long.TryParse(ufOld, out uf))
            {
                return idOld;
            }

            string search = string.Format(
                    @" SELECT CON.ID 
                                                         FROM TBCTECONNECTION CON WHERE UF = {0} AND CABVERSIONRECEIPT = '{1}' AND AMBIENTTYPE = 1

                                                         UNION

                                                         SELECT CON.ID 
                                                         FROM TBNFECONNECTION CON WHERE UF = {0} AND CABVERSIONRECEIPT = '{1}' AND AMBIENTTYPE = 1

                                                         UNION

                                                         SELECT CON.ID 
                                                         FROM TBMDFECONNECTION CON WHERE UF = {0} AND CABVERSIONRECEIPT = '{1}' AND AMBIENTTYPE = 1", uf, cabVersionOld.Replace("'", "''"));

            // An empty or NULL scalar means no match, and the connection's own id is kept.
            string idConnection = Convert.ToString(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, search));

            return string.IsNullOrEmpty(idConnection) ? idOld : idConnection;
        }

        /// <summary>
        /// True only when id is numeric and the connection also has a TBCOLDCONNECTION row. Without
        /// that row the join returns nothing, which Convert.ToString turns into an empty string and
        /// hence false.
        /// </summary>
        public bool isColdConnection(string id)
        {
            long connectionId;
            if (!long.TryParse(id, out connectionId))
            {
                return false;
            }

            string reverseTranslate =
                string.Format(
                                    @"SELECT CON.ID FROM TBCONNECTION CON
                                                JOIN TBCOLDCONNECTION COLD ON CON.ID = COLD.ID WHERE CON.ID = {0}", connectionId);

            bool isColdConnection = !string.IsNullOrEmpty(Convert.ToString(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, reverseTranslate)));

            return isColdConnection;
        }
        #endregion
    }
}

/*
 * Runs the data-access queries for cold-storage document tables. They find OID ranges, read rows
 * whose IMPORTED flag is still unset, read matching events from the companion "_EVT" table, mark
 * ranges as imported, look up single documents by access key, and store download requests in
 * TBREQUEST. In a migration run, a min/max OID range is found first, GetColdRegisters reads the
 * rows in that range, and SetColdImportedFlag then marks the same range. Every query runs on the
 * shared dbConnection and dbTransaction fields, with dbProvider giving the parameter prefix, so
 * each one joins whatever transaction the caller has open. Lookups by document key split the key
 * with HelperXml.GetDocumentNumberFields, map its number part to a column with
 * HelperXml.GetColumnName, and match only the row with DOCSEQUENCE = 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Cold.MigrateColdData;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Implementação da classe abstrata
    /// </summary>
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO, IDatabaseDAO
    {
        /// <summary>
        /// Obtem o OID mínimo e máximo que serão migrados.
        /// </summary>
        /// <param name="tableName">tabela.</param>
        /// <param name="lastMigratedIdeId">último ide_id migrado.</param>
        /// <param name="min">out min OID.</param>
        /// <param name="max">out max OID.</param>
        public void GetMinAndMaxOIDsToMigrate(string tableName, string lastMigratedIdeId, out  long min, out  long max, string cnpj)
        {
          // When cnpj is empty the query has no WHERE clause yet, so the resume bound added
          // further down has to start with WHERE; with a CNPJ filter it has to start with AND
          // instead.
          string sql = String.IsNullOrEmpty(cnpj) ? String.Format("SELECT MIN(OID), MAX(OID)FROM {0}", tableName) :
                                                    String.Format("SELECT MIN(OID), MAX(OID) FROM {0} WHERE EMIT_CNPJ = {1}EMIT_CNPJ", tableName, dbProvider.DBParameterPrefix());
          // This parameter set is used only by the final MIN/MAX query; the IDE_ID lookup below
          // builds and binds its own set.
          DataBaseParameters parameters = new DataBaseParameters(dbProvider);
          if (!String.IsNullOrEmpty(cnpj))
            parameters.Add("EMIT_CNPJ", cnpj);

          // Resuming from a key limits the range to rows older than the last migrated one.
          // Example: if IDE_ID maps to OID 500, the range query gains "OID < 500", so MAX can be
          // at most 499 and migration carries on downward from there.
          if (!string.IsNullOrEmpty(lastMigratedIdeId))
          {
            // Localiza o ID a partir do IDE_ID
            string sqlOid = String.Format("select OID from {0} where IDE_ID = {1}IDE_ID", tableName, dbProvider.DBParameterPrefix());
            DataBaseParameters oidParameters = new DataBaseParameters(dbProvider);
            oidParameters.Add("IDE_ID", lastMigratedIdeId);
            DataSet dsOid = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlOid, oidParameters, dbProvider);

            long lastMigratedOid = -1;
            // If the IDE_ID is not found, no bound is added and the whole table (or the whole
            // CNPJ) range comes back. If several rows share the IDE_ID, only the first returned
            // row is used.
            if (dsOid.Tables[0].Rows.Count > 0)
            {
              // The OID is concatenated into the SQL as text; it comes from Convert.ToInt64, so it
              // can only be a signed integer literal.
              lastMigratedOid = Convert.ToInt64(dsOid.Tables[0].Rows[0]["OID"]);
              //se nao for por cnpjs
              if (String.IsNullOrEmpty(cnpj))
                sql += " WHERE OID < " + lastMigratedOid.ToString();
              else
                sql += " AND OID < " + lastMigratedOid.ToString();
            }
          }
          DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

          min = -1;
          max = -1;
          // MIN/MAX over an empty set still returns one row holding NULLs, so the DBNull test is
          // what actually detects "nothing to migrate", not the row count.
          if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0] != DBNull.Value)
          {
            // -1 in both outputs means no row qualified.
            min = Convert.ToInt64(ds.Tables[0].Rows[0][0]);
            max = Convert.ToInt64(ds.Tables[0].Rows[0][1]);
          }

        }
        /// <summary>
        /// Obtem o OID mínimo e máximo que serão migrados.
        /// </summary>
        /// <param name="tableName">tabela.</param>
        public MigrateFilterVO GetMinAndMaxOIDsToMigrate(string tableName, string cnpj)
        {
            // Unlike the overload above, this one uses no resume key; it limits the range to rows
            // whose IMPORTED flag is NULL or 0, treating both the same.
            string sql = String.IsNullOrEmpty(cnpj) ? String.Format("SELECT MIN(OID), MAX(OID)FROM {0}", tableName) :
                                                    String.Format("SELECT MIN(OID), MAX(OID) FROM {0} WHERE EMIT_CNPJ = {1}EMIT_CNPJ", tableName, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            if (String.IsNullOrEmpty(cnpj))
                sql += " WHERE (IMPORTED IS NULL OR IMPORTED = 0)";
            else
            {
                sql += " AND (IMPORTED IS NULL OR IMPORTED = 0)";
                parameters.Add("EMIT_CNPJ", cnpj);
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            MigrateFilterVO migrateFilterVO = new MigrateFilterVO();
            // With no qualifying row, the returned VO keeps its defaults and Cnpj stays unset.
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0] != DBNull.Value)
            {
                migrateFilterVO.MinOID = Convert.ToInt64(ds.Tables[0].Rows[0][0]);
                migrateFilterVO.MaxOID = Convert.ToInt64(ds.Tables[0].Rows[0][1]);
                // Cnpj is copied only when a range was found, so a set Cnpj means MinOID and
                // MaxOID are valid.
                migrateFilterVO.Cnpj   = cnpj;
            }
            return migrateFilterVO;

        }
        /// <summary>
        /// Retorna o docSequence.
        /// </summary>
        /// <param name="tableName">Nome da tabela.</param>
        /// <param name="OID">OID.</param>
        /// <returns>DocSequence do registro, ou -1 se não encontrado.</returns>
        public short GetDocSequence(string tableName, Int64 OID)
        {
            // Reads DocSequence for a single OID from the given table.
            string sql = string.Format("select DocSequence from {0} where OID = {1}OID", tableName, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("OID", OID);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            // Convert.ToInt16 throws if the column holds DBNull, or a value outside the short
            // range, instead of returning -1.
            if (ds.Tables[0].Rows.Count > 0)
                return Convert.ToInt16(ds.Tables[0].Rows[0][0]);
            return -1;
        }

        /// <summary>
        /// Obtem os registros a serem extraidos.
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <returns>Todos os campos</returns>
        public DataTable GetFields(string tableName)
        {
            // Binds OID 0, so the returned table carries the full column layout of tableName and
            // holds rows only if a record with OID 0 exists.
            string sql = string.Format("select * from {0} where OID = {1}OID", tableName, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("OID", 0);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            return ds.Tables[0];

        }

        /// <summary>
        /// Obtem os registros a serem extraidos.
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <param name="minOID">Num minOID</param>
        /// <param name="maxOID">Num maxOID</param>
        /// <returns>Todos os campos</returns>
        public DataSet GetColdRegisters(string tableName, Int64 minOID, Int64 maxOID, string cnpj, string orientation)
        {
            // orientation is placed into the SQL text right after ORDER BY, so it has to be a sort
            // keyword such as ASC or DESC. BETWEEN includes both ends: minOID 100 and maxOID 199
            // cover up to 100 OIDs. Rows already flagged IMPORTED are skipped even when they fall
            // inside the range.
            string sql = String.IsNullOrEmpty(cnpj) ? sql = string.Format("select * from {0} where (IMPORTED IS NULL OR IMPORTED = 0) and OID between {1}MINREG and {1}MAXREG ORDER BY OID {2}", tableName, dbProvider.DBParameterPrefix(), orientation) :
                                                      sql = string.Format("select * from {0} where (IMPORTED IS NULL OR IMPORTED = 0) and EMIT_CNPJ = {1}EMIT_CNPJ and OID between {1}MINREG and {1}MAXREG ORDER BY OID {2}", tableName, dbProvider.DBParameterPrefix(), orientation);
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            if (!String.IsNullOrEmpty(cnpj))
                parameters.Add("EMIT_CNPJ", cnpj);
            // MINREG and MAXREG are bound after the optional EMIT_CNPJ parameter; parameters are
            // matched by name in the SQL text, not by the order they are added.
            parameters.Add("MINREG", minOID);
            parameters.Add("MAXREG", maxOID);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
        }

        /// <summary>
        /// Obtem os registros a serem extraidos.
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <param name="minOID">Num minOID</param>
        /// <param name="maxOID">Num maxOID</param>
        /// <returns>Todos os campos</returns>
        public DataSet GetColdEventsRegisters(string tableName, Int64 minOID, Int64 maxOID)
        {

            // The events table name is the parent name plus "_EVT" (for example "X" becomes
            // "X_EVT"). Event rows are selected by the same OID values as the parent table's rows,
            // so a parent range can be reused here directly.
            string sql = String.Format("select * from {0} where (IMPORTED IS NULL OR IMPORTED = 0) and OID between {1}MINREG and {1}MAXREG",
                                       String.Format("{0}{1}", tableName, "_EVT"), dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("MINREG", minOID);
            parameters.Add("MAXREG", maxOID);
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
        }


        /// <summary>
        /// Obtem os registros a serem extraidos.
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <returns>Todos os campos</returns>
        public DataSet GetColdEventsRegisters(string tableName)
        {
            // Returns every event row in the table, whatever its IMPORTED flag holds, with no OID
            // filter.
            string sql = string.Format("select * from {0}_EVT", tableName);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);
        }
        public DataSet GetColdEventsRegistersNotImported(string tableName)
        {
            string tableEvents = tableName + "_EVT";
            // Joins each event to its parent row on OID, so every event row also carries the
            // parent's IDE_SERIE, IDE_NNF and IDE_ID columns.
            string sql = "select " + tableEvents + ".*, " + tableName + ".IDE_SERIE, " + tableName + ".IDE_NNF, " + tableName + ".IDE_ID from " + tableEvents +
                         " inner join " + tableName + " on (" + tableName + ".oid = " + tableEvents + ".oid) \r\n" +
                         @" where " + tableEvents + ".imported is null or " + tableEvents + ".imported = 0";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);
        }
        /// <summary>
        /// Busca os registros na tabela do armazenamento a quente por chave de acesso
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <param name="lstNfeKey">Chaves de acesso das NF-e</param>
        /// <returns>DataSet com os registros</returns>
        public DataSet GetColdRegisters(string tableName, List<string> lstNfeKeys)
        {
            // Builds a parameterized IN list with one parameter per key.
            StringBuilder sbLstKeysToInClause = new StringBuilder();
            DataSet ds = new DataSet();
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            int keyIndex = 0;
            // The loop empties the caller's list: after the call lstNfeKeys has no items. Each key
            // gets its own numbered parameter. With prefix p and three keys the clause becomes
            // IN(pIDE_ID0,pIDE_ID1,pIDE_ID2).
            while (lstNfeKeys.Count > 0)
            {
                string paramName = "IDE_ID" + keyIndex++;
                sbLstKeysToInClause.Append(dbProvider.DBParameterPrefix() + paramName + ",");
                parameters.Add(paramName, UnquoteKey(lstNfeKeys[0]));
                lstNfeKeys.RemoveAt(0);
            }
            // An empty key list runs no query and returns a new DataSet with no tables, so callers
            // must check Tables.Count before reading Tables[0].
            if (!string.IsNullOrEmpty(sbLstKeysToInClause.ToString()))
            {
                string sql = string.Format("select * from {0} where IDE_ID IN({1}) ORDER BY OID ASC",
                                         tableName, sbLstKeysToInClause.ToString().Substring(0, sbLstKeysToInClause.Length - 1));
                ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
                sbLstKeysToInClause.Length = 0;
            }
            return ds;
        }

        /// <summary>
        /// Strips one pair of surrounding single quotes and turns doubled quotes back into single
        /// ones, so a key written as an SQL literal binds as its plain value. Example: 'O''X'
        /// becomes O'X. A key without surrounding quotes is returned as given, untrimmed; null
        /// stays null.
        /// </summary>
        private static string UnquoteKey(string key)
        {
            if (key == null)
                return null;
            string trimmed = key.Trim();
            if (trimmed.Length >= 2 && trimmed[0] == '\'' && trimmed[trimmed.Length - 1] == '\'')
                return trimmed.Substring(1, trimmed.Length - 2).Replace("''", "'");
            return key;
        }
        /// <summary>
        /// Migra os eventios.
        /// </summary>
        /// <param name="sourceRegistersEvents">Conjunto de eventos a serem migrados</param>
        /// <param name="tableName">Nome da tabela</param>
        /// <param name="sourceId">OID origem</param>
        /// <param name="destId">OID destino</param>
        /// <param name="observer">Observador do processamento</param>
        /// <returns>True/False</returns>
        public virtual bool MigrateColdEventRegisters(DataSet sourceRegistersEvents, string tableName, Int64 sourceId, Int64 destId, bool compact, JalvaTec.Util.IProgressBarAndLogObserver observer)
        {
            // Throws in this class; a call only does work when a derived class overrides it.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Migra os registros selecionados.
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <param name="sourceRegisters">Registro de origem</param>
        /// <param name="sourceRegistersEvents">Registro de eventos</param>
        /// <param name="observer">Observador do processamento</param>
        /// <returns>True/False</returns>
        public virtual bool MigrateColdRegisters(string tableName, DataSet sourceRegisters, DataSet sourceRegistersEvents, JalvaTec.Util.IProgressBarAndLogObserver observer, bool compact)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual DataTable GetRows(string tableName, Int64 lastId, int querySize)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual IDictionary<string, int> GetColdRows(string documentTableName, DateTime dtFirstDate, DateTime dtLastDate, bool isNfe)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual DataTable GetSpecificRow(string tableName, string nfeKey)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual System.Data.IDbCommand PrepareCommandText(string commandText)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Creates one parameter per ParameterFieldVO, named with a fixed "@" prefix instead of
        /// dbProvider's prefix. It then reuses that same set for every value row: it assigns the
        /// values by position and runs the prepared command once per row.
        /// </summary>
        public virtual void ExecutePreparedCommand(IDbCommand command, List<ParameterFieldVO> lstParameters, List<object[]> paramsValues)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            // Inclui os parametros
            foreach (ParameterFieldVO field in lstParameters)
            {
                parameters.Add(dbProvider.CreateParameter("@" + field.ParameterName, "", ParameterDirection.Input, field.ParamaterType));
            }

            foreach (object[] row in paramsValues)
            {
                // Values are matched to lstParameters by index, so every row array has to follow
                // the order of lstParameters. A row longer than that list throws on
                // lstParameters[i]. A row shorter than it leaves the extra parameters holding the
                // previous row's values.
                int i = 0;
                foreach (object param in row)
                {
                    ParameterFieldVO field = lstParameters[i];
                    // Date and DateTime values go through Convert.ToDateTime, and integer types
                    // are narrowed to the declared width, which throws OverflowException when a
                    // value does not fit (for example 40000 into Int16). Every other DbType is
                    // passed on unchanged.
                    switch (field.ParamaterType)
                    {
                        case DbType.Date:
                            parameters[i].Value = Convert.ToDateTime(param);
                            break;

                        case DbType.DateTime:
                            parameters[i].Value = Convert.ToDateTime(param);
                            break;

                        case DbType.Int16:
                            parameters[i].Value = Convert.ToInt16(param);
                            break;

                        case DbType.Int32:
                            parameters[i].Value = Convert.ToInt32(param);
                            break;

                        case DbType.Int64:
                            parameters[i].Value = Convert.ToInt64(param);
                            break;

                        default:
                            parameters[i].Value = param;
                            break;
                    }
                    i++;
                }
                DataBaseHelper.ExecutePreparedCommand(command, parameters);
            }
        }

        /// <summary>
        /// Picks the status column from the key's leading text: "NFe" gives STATUSNFE, "CTe" gives
        /// STATUS_CTE, and any other key gives STATUS_MDFE. IDE_ID is bound to documentKey exactly
        /// as passed, while GetDocumentOID and GetDocument first run it through
        /// MountDocumentKeyWithPrefix.
        /// </summary>
        public int GetDocumentStatus(string documentKey, string tableName)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            string cnpj, radicalCnpj, serie, numEvento, docKey;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out docKey, out serie, out numEvento, out radicalCnpj);

            string docNumberField = JalvaTec.Services.Util.HelperXml.GetColumnName(docKey);
            string columnStatus = documentKey.StartsWith("NFe") ? "STATUSNFE" : documentKey.StartsWith("CTe") ? "STATUS_CTE" : "STATUS_MDFE";
            // docNumberField serves as both the column name and the parameter name. Format
            // argument {2} inserts the column, and the concatenation adds the same name after the
            // prefix. If GetColumnName returned IDE_NNF, the clause would read IDE_NNF = pIDE_NNF.
            string sql = string.Format("SELECT " + columnStatus + " FROM {0} WHERE IDE_SERIE = {1}IDE_SERIE AND {2} = {1}" + docNumberField + " AND IDE_ID = {1}IDE_ID AND DOCSEQUENCE = 1", tableName, dbProvider.DBParameterPrefix(), docNumberField);

            // Series and number are parsed from the key as strings but declared as Int32, so the
            // provider has to convert them when the command runs.
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(docNumberField ?? "", numEvento, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", documentKey, ParameterDirection.Input, DbType.AnsiString));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            // Returns -1 when no row matches. A matching row with a NULL status makes int.Parse
            // throw, because DBNull turns into an empty string.
            if (ds.Tables[0].Rows.Count == 0)
                return -1;

            return int.Parse(ds.Tables[0].Rows[0][columnStatus].ToString());
        }

        /// <summary>
        /// Finds an event by its parent OID, event type and sequence number; returns -1 when no
        /// such event exists.
        /// </summary>
        public long GetEventID(long OID, int tpEvento, short nSeq, string tableName)
        {
            string sql = string.Format("SELECT EVENTID FROM {0} WHERE OID = {1}OID AND TPEVENTO = {1}TPEVENTO AND NSEQ = {1}NSEQ", tableName, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("OID", OID);
            parameters.Add("TPEVENTO", tpEvento);
            parameters.Add("NSEQ", nSeq);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            if (ds.Tables[0].Rows.Count == 0)
                return -1;

            return Convert.ToInt32(ds.Tables[0].Rows[0]["EVENTID"]);
        }

        public long GetDocumentOID(string documentKey, string tableName)
        {
            string cnpj, radicalCnpj, serie, numEvento, docKey;
            // The key fields are parsed from the raw key before MountDocumentKeyWithPrefix changes
            // it; only the value bound to IDE_ID is the prefixed form.
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out docKey, out serie, out numEvento, out radicalCnpj);

            string docNumberField = JalvaTec.Services.Util.HelperXml.GetColumnName(docKey);

            // This overload of Format takes an object array; {0} puts the OID column into the
            // SELECT list and {3} puts the number column into the WHERE clause.
            string sql = string.Format("SELECT {0} FROM {1} WHERE IDE_SERIE = {2}IDE_SERIE AND {3} = {2}" + docNumberField + " AND IDE_ID = {2}IDE_ID AND DOCSEQUENCE = 1", new object[] {"OID", tableName, dbProvider.DBParameterPrefix(), docNumberField});
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            documentKey = JalvaTec.Services.Util.HelperXml.MountDocumentKeyWithPrefix(documentKey);
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(docNumberField ?? "", numEvento, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", documentKey, ParameterDirection.Input, DbType.AnsiString));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            if (ds.Tables[0].Rows.Count == 0)
                return -1;

            // Returns -1 when the document is missing. The OID goes through int.Parse, so values
            // outside the Int32 range throw even though the return type is long.
            return int.Parse(ds.Tables[0].Rows[0]["OID"].ToString());
        }

        /// <summary>
        /// Uses the same four-field match as GetDocumentOID but returns the whole row. It returns
        /// null, not an empty DataSet, when nothing matches, so callers test for null.
        /// </summary>
        public DataSet GetDocument(string documentKey, string tableName)
        {
            string cnpj, radicalCnpj, serie, numEvento, docKey;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out docKey, out serie, out numEvento, out radicalCnpj);

            string docNumberField = HelperXml.GetColumnName(docKey);

            string sql = string.Format("SELECT * FROM {0} WHERE IDE_SERIE = {1}IDE_SERIE AND {2} = {1}" + docNumberField + " AND IDE_ID = {1}IDE_ID AND DOCSEQUENCE = 1", tableName, dbProvider.DBParameterPrefix(), docNumberField);
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            documentKey = HelperXml.MountDocumentKeyWithPrefix(documentKey);
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(docNumberField ?? "", numEvento, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", documentKey, ParameterDirection.Input, DbType.AnsiString));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
            if (ds?.Tables == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;

            return ds;
        }

        /// <summary>
        /// Links two documents in both directions with the same UPDATE text. The first run writes
        /// ide_id_related into ide_id's row; the second writes ide_id into ide_id_related's row.
        /// Both run on dbTransaction, so if the second fails, the first stays applied unless the
        /// caller rolls back.
        /// </summary>
        public void UpdateRelatedDocument(string ide_id, string ide_id_related, string tableName)
        {
            string documentKey = ide_id;

            string cnpj, radicalCnpj, serie, numEvento, docKey;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out docKey, out serie, out numEvento, out radicalCnpj);
            string docNumberField = JalvaTec.Services.Util.HelperXml.GetColumnName(docKey);
            documentKey = JalvaTec.Services.Util.HelperXml.MountDocumentKeyWithPrefix(documentKey);

            string sql = @"UPDATE {0} SET IDE_ID_RELATED = {1}IDE_ID_RELATED
                           WHERE IDE_SERIE = {1}IDE_SERIE AND
                                 {2} = {1}" + docNumberField + @" AND
                                 IDE_ID = {1}IDE_ID AND
                                 DOCSEQUENCE = 1";
            sql = string.Format(sql, tableName, dbProvider.DBParameterPrefix(), docNumberField);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add(dbProvider.CreateParameter("IDE_ID_RELATED", ide_id_related, ParameterDirection.Input, DbType.AnsiString));
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(docNumberField ?? "", numEvento, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", documentKey, ParameterDirection.Input, DbType.AnsiString));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            // Clearing lets the second run rebind all four parameters by the same names; the SQL
            // text is reused unchanged.
            parameters.Clear();

            parameters.Add(dbProvider.CreateParameter("IDE_ID_RELATED", ide_id, ParameterDirection.Input, DbType.AnsiString));
            string ide_id_relatedKey = ide_id_related;
            // For the related document the key is prefixed first and its fields are then parsed
            // from the prefixed form.
            ide_id_relatedKey = JalvaTec.Services.Util.HelperXml.MountDocumentKeyWithPrefix(ide_id_relatedKey);

            string cnpjRet, radicalCnpjRet, serieRet, numEventoRet, docKeyRet;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(ide_id_relatedKey, out cnpjRet, out docKeyRet, out serieRet, out numEventoRet, out radicalCnpjRet);
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serieRet, ParameterDirection.Input, DbType.Int32));
            // The number parameter keeps the name docNumberField, worked out from the first key,
            // because the reused SQL refers to that name.
            parameters.Add(dbProvider.CreateParameter(docNumberField ?? "", numEventoRet, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", ide_id_relatedKey, ParameterDirection.Input, DbType.AnsiString));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// UNION ALL returns the OID's row from tableName followed by its row from linkedTable, so
        /// both tables need the same column count and compatible column types. The result can hold
        /// zero, one or two rows.
        /// </summary>
        public DataTable GetDocument(string tableName, string linkedTable, long oid)
        {
            string sql = string.Format("SELECT * FROM {0} WHERE OID = {2}OID UNION ALL " +
                                       "SELECT * FROM {1} WHERE OID = {2}OID", tableName, linkedTable, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("OID", oid);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns every row with that OID; the table is empty when there is none.
        /// </summary>
        public DataTable GetDocument(string tableName, long oid)
        {
            string sql = string.Format("SELECT * FROM {0} WHERE OID = {1}OID", tableName, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("OID", oid);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
            return ds.Tables[0];
        }

        /// <summary>
        /// The mode depends on whether the name ends in "_evt", checked without regard to case.
        /// Event tables take the OID range from the parent and, when a CNPJ is given, first collect
        /// the parent OIDs that belong to that CNPJ. Other tables are flagged directly by range,
        /// with an optional EMIT_CNPJ filter. Both OID bounds are included and are written into the
        /// SQL as numeric literals.
        /// </summary>
        public void SetColdImportedFlag(string tableName, Int64 oidInicial, Int64 oidFinal, string cnpj)
        {
            if (tableName.ToLower().EndsWith("_evt"))
            {
                string sql = null;
                if (!string.IsNullOrWhiteSpace(cnpj))
                {
                    sql = string.Format("SELECT OID FROM {0} WHERE EMIT_CNPJ = {1}EMIT_CNPJ AND OID BETWEEN {2} AND {3} ",
                        tableName.ToLower().Replace("_evt", string.Empty), dbProvider.DBParameterPrefix(), oidInicial, oidFinal);

                    DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                    parameters.Add("EMIT_CNPJ", cnpj);
                    DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
                    List<string> evtOids = new List<string>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        evtOids.Add(row["OID"].ToString());
                    }
                    // Returns without updating when no parent row in the range has that CNPJ, so
                    // no UPDATE is built with an empty IN list.
                    if (evtOids.Count == 0)
                        return;
                    // The IN list is made of the parent OIDs as text; event rows that share these
                    // OIDs are the ones flagged.
                    sql = string.Format("UPDATE {0} SET IMPORTED = 1 WHERE OID IN ({1})", tableName, String.Join(",", evtOids));
                }
                else
                {   //Nao tem cnpj presente, ou seja seta imported em todos os eventos entre os OIDs lidos da tabela principal
                    sql = string.Format("UPDATE {0} SET IMPORTED = 1 WHERE OID BETWEEN {1} AND {2}",
                        tableName, oidInicial, oidFinal);
                }
                // This overload takes no parameters; every value in this branch is already part of
                // the SQL text.
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);
            }
            else
            {
                string sql = string.Empty;
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                if (!string.IsNullOrWhiteSpace(cnpj))
                {
                    sql = string.Format("UPDATE {0} SET IMPORTED = 1 WHERE OID BETWEEN {1} AND {2} AND EMIT_CNPJ = {3}EMIT_CNPJ",
                        tableName, oidInicial, oidFinal, dbProvider.DBParameterPrefix());
                    parameters.Add("EMIT_CNPJ", cnpj);
                }
                else
                {   //Nao tem cnpj presente
                    sql = string.Format("UPDATE {0} SET IMPORTED = 1 WHERE OID BETWEEN {1} AND {2}",
                        tableName, oidInicial, oidFinal);
                }
                // The parameter set is passed even when it is empty (no CNPJ).
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        public void SetColdImportedFlagToAllEvents(string tableName)
        {
            // Flags every row in the table, with no filter.
            string sql = "UPDATE " + tableName + " SET IMPORTED=1";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);
        }

        public virtual bool CheckIfExistMetadaName(string metadataName, int coldId)
        {
            // Counts other cold connections whose METADATAFILE text already contains the same name
            // attribute.
            string sql = "SELECT COUNT(*) FROM TBCOLDCONNECTION WHERE METADATAFILE LIKE {0}METADATANAME AND ID <> {0}COLDID";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // The pattern wraps the lowercased name as name="..." between wildcards. Example:
            // "Invoice" gives %name="invoice"%. Whether the match ignores case depends on the
            // database collation, because only the argument is lowercased.
            parameters.Add("METADATANAME", "%name=\"" + metadataName.ToLower() + "\"%");
            // Excluding coldId keeps a connection from clashing with its own stored metadata when
            // it is saved again.
            parameters.Add("COLDID", coldId);
            string sqlFinal = string.Format(sql, dbProvider.DBParameterPrefix());
            int qt = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlFinal, parameters));

            return (qt > 0);
        }

        public void InsertRequest(ColdRequestVO coldDRVO)
        {
            // REQUESTID and FINISHDATE are not inserted; their values come from the table
            // definition.
            string sql = @"INSERT INTO TBREQUEST (REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED)
                            VALUES ({0}REQUESTNAME, {0}COLDCONNECTIONID, {0}REQUESTDATE, {0}USERNAME, {0}DOMAIN, {0}REQUESTSTATUS, {0}REQUESTDATA, {0}REQUESTDISTRIBUTED)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("REQUESTNAME",        coldDRVO.RequestName);
            param.Add("COLDCONNECTIONID",   coldDRVO.ColdConnectionId);
            param.Add("REQUESTDATE",        coldDRVO.RequestDate);
            param.Add("USERNAME",           coldDRVO.UserName);
            param.Add("DOMAIN",             coldDRVO.Domain);
            // RequestStatus is stored as Int16 and RequestDistributed as 1 or 0.
            param.Add("REQUESTSTATUS",      Convert.ToInt16(coldDRVO.RequestStatus));
            // The request XML is stored as bytes in Encoding.Default, so readers must decode with
            // the same encoding. A null RequestDataXML makes GetBytes throw.
            param.Add("REQUESTDATA",        Encoding.Default.GetBytes(coldDRVO.RequestDataXML));
            param.Add("REQUESTDISTRIBUTED", coldDRVO.RequestDistributed ? 1:0);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Inserts the same columns and values as InsertRequest, using the same encoding and
        /// conversions.
        /// </summary>
        public void InsertReportRequest(ColdRequestVO coldDRVO)
        {
            string sql = @"INSERT INTO TBREQUEST (REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED)
                            VALUES ({0}REQUESTNAME, {0}COLDCONNECTIONID, {0}REQUESTDATE, {0}USERNAME, {0}DOMAIN, {0}REQUESTSTATUS, {0}REQUESTDATA, {0}REQUESTDISTRIBUTED)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("REQUESTNAME", coldDRVO.RequestName);
            param.Add("COLDCONNECTIONID", coldDRVO.ColdConnectionId);
            param.Add("REQUESTDATE", coldDRVO.RequestDate);
            param.Add("USERNAME", coldDRVO.UserName);
            param.Add("DOMAIN", coldDRVO.Domain);
            param.Add("REQUESTSTATUS", Convert.ToInt16(coldDRVO.RequestStatus));
            param.Add("REQUESTDATA", Encoding.Default.GetBytes(coldDRVO.RequestDataXML));
            param.Add("REQUESTDISTRIBUTED", coldDRVO.RequestDistributed ? 1 : 0);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        public List<ColdRequestVO> FindAllDownloadRequest()
        {
            // Returns every request in TBREQUEST ordered by REQUESTID, each row mapped through
            // FillColdRequestVO.
            string sql = @"SELECT REQUESTID, REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED

                           FROM TBREQUEST ORDER BY REQUESTID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);
            List<ColdRequestVO> coldDRVOList = new List<ColdRequestVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                coldDRVOList.Add(FillColdRequestVO(row));
            }
            return coldDRVOList;
        }

        public List<ColdRequestVO> FindAllDownloadRequestByUser(JalvaTec.eForms.Services.Business.User.ColdUserEntityDTO user, string cpfCnpjUser)
        {
            // Matches requests stored under either the user's name or the user's Id, within the
            // user's domain. REQUESTNAME is filtered with a LIKE pattern that puts cpfCnpjUser on
            // both sides of '%'. The replace removes every occurrence of cpfCnpjUser from the name
            // that is returned.
            string sql = @"SELECT REQUESTID, replace(REQUESTNAME, {0}CPFCNPJUSER, '') REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED
                           FROM TBREQUEST WHERE (USERNAME = {0}USERNAME OR USERNAME = {0}IDASUSERNAME) AND DOMAIN = {0}DOMAIN AND REQUESTNAME LIKE {0}CPFCNPJUSER + '%' + {0}CPFCNPJUSER ORDER BY REQUESTID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("USERNAME", user.UserName);
            // The Id is bound as text because USERNAME can hold either the login name or this
            // identifier.
            param.Add("IDASUSERNAME", user.Id.ToString());
            param.Add("DOMAIN", user.Domain);
            param.Add("CPFCNPJUSER", cpfCnpjUser);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param, dbProvider);
            List<ColdRequestVO> coldDRVOList = new List<ColdRequestVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                coldDRVOList.Add(FillColdRequestVO(row));
            }
            return coldDRVOList;
        }


    }
}

/*
 * Builds and runs the SQL that a Cold document table needs, over the dbConnection, dbTransaction
 * and dbProvider the class holds. It works on the table itself and on companions named by suffix:
 * _INUT for the rows CreateNullifyParameters inserts, _COMP for delivery receipts and _EVT for
 * events. The Create*Parameters methods empty a caller's parameter collection, refill it by name
 * and type, and return a prepared command. The caller then runs that command through the matching
 * Execute* method with the same collection. Other methods check whether an access key is stored,
 * create or drop indexes and triggers, add or drop columns, list rows for export and count rows
 * still to migrate. Table and column names are concatenated into the SQL text as given.
 */
namespace JalvaTec.Services.DAO.Core
{
	using JalvaTec.Core.DAL;
	using JalvaTec.Services.Business.OutputConnection;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using JalvaTec.Core.DAO;
	using System.Data.OracleClient;
	using JalvaTec.Services.Business.Cold;
	using JalvaTec.Services.Util;
	using System.Text;

    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO, IDatabaseDAO
	{
        #region Métodos

		#region CreateInsertLogParameters
		/// <summary>
        /// Prepara e cria os parametros de insert.
        /// </summary>
        public IDbCommand CreateNullifyParameters(DataBaseParameters parameters, ColdConnectionVO coldConnection)
        {
            // The collection is cleared first so it can be reused between calls; afterwards it
            // holds exactly the names the insert text below refers to.
            if (parameters.Count > 0) parameters.Clear();

            #region Parâmetros

            // The prefix is written before every parameter name in the text, e.g. ":" on Oracle
            // turns {1}CUF into :CUF.
            String prefix = GetDatabaseVariablePrefix(coldConnection.providerKind);

            // Each parameter is declared with value 0 (null for CNPJ_STR) and a fixed DbType.
            // Their names match the column list of the insert.
            parameters.Add(dbProvider.CreateParameter("CUF", 0, ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("YEAR", 0, ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("CNPJ", 0, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("MODEL", 0, ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("SERIE", 0, ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("NNFINI", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("NNFFIN", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("XJUST", 0, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("DHRECEIVE", 0, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("NPROT", 0, ParameterDirection.Input, DbType.Int64));
            parameters.Add(CreateInsertLogTextParameter("XML_INUT"));
            parameters.Add(dbProvider.CreateParameter("CNPJ_STR", null, ParameterDirection.Input, DbType.String));

            #endregion

            #region Texto comando

            String createLogCommand;

            // These four providers get the insert with the CNPJ_STR column. Any other kind,
            // Informix among them, gets the same insert without that column, while the CNPJ_STR
            // parameter stays in the collection.
            switch (coldConnection.providerKind)
            {
                case DBProviders.Oracle:
                case DBProviders.SQLServer:
                case DBProviders.DB2:
                case DBProviders.MySql:
                    createLogCommand = "INSERT INTO {0} (CUF, YEAR, CNPJ, MODEL, SERIE, NNFINI, NNFFIN, XJUST, DHRECEIVE, NPROT, XML_INUT, CNPJ_STR) VALUES ({1}CUF, {1}YEAR, {1}CNPJ, {1}MODEL, {1}SERIE, {1}NNFINI, {1}NNFFIN, {1}XJUST, {1}DHRECEIVE, {1}NPROT, {1}XML_INUT, {1}CNPJ_STR)";
                    break;
                default:
                    createLogCommand = "INSERT INTO {0} (CUF, YEAR, CNPJ, MODEL, SERIE, NNFINI, NNFFIN, XJUST, DHRECEIVE, NPROT, XML_INUT) VALUES ({1}CUF, {1}YEAR, {1}CNPJ, {1}MODEL, {1}SERIE, {1}NNFINI, {1}NNFFIN, {1}XJUST, {1}DHRECEIVE, {1}NPROT, {1}XML_INUT)";
                    break;
            }

            // {0} is the Cold table name plus "_INUT" and {1} the provider's prefix. For a table
            // NFE on SQL Server the text starts "INSERT INTO NFE_INUT (...)", with values @CUF,
            // @YEAR and so on.
            String command = String.Format(createLogCommand,
                coldConnection.tablename + "_INUT",
                prefix);

            #endregion

            // The command is bound to the DAO's current connection and transaction, so it runs
            // inside whatever transaction is open on this DAO.
            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public IDbCommand CreateDeliveryReceiptParameters(DataBaseParameters parameters, ColdConnectionVO coldConnection)
        {
            if (parameters.Count > 0) parameters.Clear();

            #region Parâmetros

            String prefix = GetDatabaseVariablePrefix(coldConnection.providerKind);

            parameters.Add(dbProvider.CreateParameter("EVENTID", 0, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("COMP", null, ParameterDirection.Input, DbType.Binary));

            #endregion

            #region Texto comando
            // Example: table NFE on Oracle gives "INSERT INTO NFE_COMP (EVENTID, COMP) values
            // (:EVENTID, :COMP)"; COMP is declared binary.
            String createDeliveryReceipt = "INSERT INTO {0} (EVENTID, COMP) values ({1}EVENTID, {1}COMP)";
            String command = String.Format(createDeliveryReceipt,
                coldConnection.tablename + "_COMP",
                prefix);

            #endregion

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, command);
        }
        #endregion

        #endregion

        #region Métodos auxiliares

        public String GetDatabaseVariablePrefix(DBProviders kind)
        {
            String prefix = String.Empty;
            switch (kind)
            {
                case DBProviders.SQLServer:
                case DBProviders.DB2:
                case DBProviders.Informix:
                    prefix = "@";
                    break;
                case DBProviders.Oracle:
                    prefix = ":";
                    break;
                case DBProviders.MySql:
                    prefix = "?";
                    break;
            }
            return prefix;
        }

        /// <summary>
        /// Runs the prepared command with the collection filled for it. The result the helper
        /// returns is discarded here and in the delivery-receipt variant.
        /// </summary>
        public void ExecuteEventInsertCommand(IDbCommand command, DataBaseParameters parameters, String tableName, Int64 oid)
        {
            DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        public void ExecuteDeliveryReceiptInsertCommand(IDbCommand command, DataBaseParameters parameters, String tableName, Int64 oid)
        {
            DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        /// <summary>
        /// Returns ExecutePreparedCommand's result directly; the relate and nullify variants do the
        /// same.
        /// </summary>
        public Int32 ExecuteCancelCommand(IDbCommand command, DataBaseParameters parameters)
        {
            return DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        public Int32 ExecuteRelateCommand(IDbCommand command, DataBaseParameters parameters)
        {
            return DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        public Int32 ExecuteNullifyInsertCommand(IDbCommand command, DataBaseParameters parameters, String tableName)
        {
            return DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }
        #endregion

        public virtual List<String> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, String tableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Splits the access key through HelperXml into series, number and the name of the number
        /// field, and maps that field to its column. The key is then rewritten with its prefix
        /// before it is compared with IDE_ID. Any matching row, one or many, gives true.
        /// </summary>
        public virtual Boolean AccessKeyExists(String accessKey, String tableName)
        {
            string model, idField, serie, numero, cuf;

            HelperXml.GetDocumentNumberFields(accessKey, out model, out idField, out serie, out numero, out cuf);
            String databaseIdeField = HelperXml.GetColumnName(idField);

            accessKey = HelperXml.MountDocumentKeyWithPrefix(accessKey);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            // The number's parameter is named after its column, so the same name fits the
            // {2}={1}{2} comparison in the query. A null column name becomes an empty parameter
            // name.
            parameters.Add(dbProvider.CreateParameter(databaseIdeField ?? String.Empty, numero, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.AnsiString));

            // The marker comes from dbProvider.DBParameterPrefix rather than
            // GetDatabaseVariablePrefix, so it follows the DAO's own provider.
            String command = String.Format("SELECT COUNT(*) FROM {0} where IDE_SERIE={1}IDE_SERIE AND {2}={1}{2} AND IDE_ID={1}IDE_ID", tableName, dbProvider.DBParameterPrefix(), databaseIdeField);
            Int32 count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command, parameters));

            return (count > 0);
        }

        /// <summary>
        /// Same lookup as the two-argument overload, narrowed to one page by DOCSEQUENCE. A key
        /// stored only with sequence 1 gives false when asked for sequence 2.
        /// </summary>
        public virtual Boolean AccessKeyExists(String accessKey, String tableName, Int32 docSequence)
        {
            string model, idField, serie, numero, cuf;

            HelperXml.GetDocumentNumberFields(accessKey, out model, out idField, out serie, out numero, out cuf);
            String databaseIdeField = HelperXml.GetColumnName(idField);

            accessKey = HelperXml.MountDocumentKeyWithPrefix(accessKey);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(databaseIdeField ?? String.Empty, numero, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.AnsiString));
            parameters.Add(dbProvider.CreateParameter("DOCSEQUENCE", docSequence, ParameterDirection.Input, DbType.Int32));

            String command = String.Format("SELECT COUNT(*) FROM {0} where IDE_SERIE={1}IDE_SERIE AND {2}={1}{2} AND IDE_ID={1}IDE_ID AND DOCSEQUENCE = {1}DOCSEQUENCE", tableName, dbProvider.DBParameterPrefix(), databaseIdeField);
            Int32 count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command, parameters));

            return (count > 0);
        }

        /// <summary>
        /// Same key lookup, but true only if a row with DOCSEQUENCE above 1 has XML_NFE filled,
        /// that is, a later page that also holds the document XML.
        /// </summary>
        public Boolean HasDuplicatedRegister(String accessKey, String tableName)
        {
            string model, idField, serie, numero, cuf;

            HelperXml.GetDocumentNumberFields(accessKey, out model, out idField, out serie, out numero, out cuf);
            String databaseIdeField = HelperXml.GetColumnName(idField);

            accessKey = HelperXml.MountDocumentKeyWithPrefix(accessKey);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(databaseIdeField ?? String.Empty, numero, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.AnsiString));

            String command = String.Format("SELECT COUNT(*) FROM {0} where IDE_SERIE={1}IDE_SERIE AND {2}={1}{2} AND IDE_ID={1}IDE_ID AND DOCSEQUENCE > 1 AND XML_NFE IS NOT NULL", tableName, dbProvider.DBParameterPrefix(), databaseIdeField);
            Int32 count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command, parameters));

            return (count > 0);
        }

        /// <summary>
        /// Creates the indexes of a Cold table according to its special kind; None creates none.
        /// Every statement runs on the current connection and transaction.
        /// </summary>
        protected virtual void CreateIndexes(ColdMetadataVO metadata, String coldTableName)
        {
            String indexCommand;
            // serieNumber is the document-number column that each kind's branch sets for the final
            // series/number/key index. A kind that reaches the end without setting it keeps
            // IDE_NNF.
            String serieNumber = "IDE_NNF";

            // indexes para pesquisar por hash code
            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                indexCommand = "create index " + coldTableName + "_nfe_cold_idx01 on " + coldTableName + "(HashCode)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.CTe)
            {
                indexCommand = "create index " + coldTableName + "_cte_cold_idx01 on " + coldTableName + "(HashCode)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }

            // indexes para pesquisar pelas datas de interação
            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                serieNumber = "IDE_NNF";
                // With multiple pages, DOCSEQUENCE is placed between the number and the
                // interaction date in idx02.
                if (metadata.AllowMultiplePages)
                    indexCommand = "create index " + coldTableName + "_nfe_cold_idx02 on " + coldTableName + "(IDE_NNF, DOCSEQUENCE, LASTINTERACTION)";
                else
                    indexCommand = "create index " + coldTableName + "_nfe_cold_idx02 on " + coldTableName + "(IDE_NNF, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_nfe_cold_idx03 on " + coldTableName + "(IDE_DEMI, DEST_XNOME, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_nfe_cold_idx04 on " + coldTableName + "(IDE_DEMI, IDE_NNF, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_nfe_cold_idx05 on " + coldTableName + "(IDE_DEMI, EMIT_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_nfe_cold_idx06 on " + coldTableName + "(IDE_DEMI, DEST_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_nfe_cold_idx07 on " + coldTableName + "(IDE_DEMI, DEST_CPF, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_nfe_cold_idx08 on " + coldTableName + "(IDE_DEMI, IDE_FINNFE, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.CTe)
            {
                serieNumber = "IDE_NCT";
                indexCommand = "create index " + coldTableName + "_cte_cold_idx02 on " + coldTableName + "(IDE_NCT, DocSequence, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx03 on " + coldTableName + "(IDE_DHEMI , DEST_XNOME, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx04 on " + coldTableName + "(IDE_DHEMI , IDE_NCT, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx05 on " + coldTableName + "(IDE_DHEMI , EMIT_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx06 on " + coldTableName + "(IDE_DHEMI, DEST_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx07 on " + coldTableName + "(IDE_DHEMI , DEST_CPF, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx08 on " + coldTableName + "(IDE_DHEMI ,EXPED_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx09 on " + coldTableName + "(IDE_DHEMI , RECEB_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx10 on " + coldTableName + "(IDE_DHEMI , TOMADOR_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.CTeOS)
            {
                // CTeOS reuses the CTe index names (_cte_cold_idxNN) with its own column sets, and
                // gets no HashCode index.
                serieNumber = "IDE_NCT";
                indexCommand = "create index " + coldTableName + "_cte_cold_idx02 on " + coldTableName + "(IDE_NCT, DocSequence, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx03 on " + coldTableName + "(IDE_DHEMI , IDE_NCT, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx04 on " + coldTableName + "(IDE_DHEMI , EMIT_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx05 on " + coldTableName + "(IDE_DHEMI , TOMADOR_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "create index " + coldTableName + "_cte_cold_idx06 on " + coldTableName + "(IDE_DHEMI , EMIT_IE, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
            {
                serieNumber = "IDE_NMDF";
                indexCommand = "create index " + coldTableName + "_mdfe_cold_idx01 on " + coldTableName + "(HashCode)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "CREATE INDEX " + coldTableName + "_mdfe_cold_idx02 on " + coldTableName + " (IDE_NMDF ASC, DocSequence, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "CREATE INDEX " + coldTableName + "_mdfe_cold_idx03 ON " + coldTableName + " (IDE_DHEMI ASC, IDE_NMDF, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "CREATE INDEX " + coldTableName + "_mdfe_cold_idx04 ON " + coldTableName + " (IDE_DHEMI ASC, EMIT_CNPJ, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);

                indexCommand = "CREATE INDEX " + coldTableName + "_mdfe_cold_idx05 ON " + coldTableName + " (IDE_DHEMI ASC, EMIT_IE, LASTINTERACTION)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }

            // Example: a CTe table CT1 gets "create index IDX_CT1_ideid on CT1(IDE_SERIE, IDE_NCT,
            // IDE_ID)", the same columns the AccessKeyExists queries filter on.
            if (metadata.SpecialKind != SpecialMetadataKind.None)
            {
                indexCommand = "create index IDX_" + coldTableName + "_ideid on " + coldTableName + "(IDE_SERIE, " + serieNumber + ", IDE_ID)";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexCommand);
            }
        }

        #region IDatabaseDAO

        /// <summary>
        /// Selects only the key and document columns. Rows can be filtered by the caller's SQL
        /// condition and limited to first pages.
        /// </summary>
        public DataTable FindDocumentsForExport(String tableName, String keyField, String documentField, String whereClause, bool onlyFirstPage)
        {
            StringBuilder command = new StringBuilder("SELECT ");
            command.Append(keyField).Append(",").Append(documentField);
            command.Append(" FROM ").Append(tableName);

            if (!String.IsNullOrEmpty(whereClause) || onlyFirstPage)
            {
                command.Append(" WHERE ");

                if (!String.IsNullOrEmpty(whereClause))
                {
                    // A leading "WHERE" in the condition, in any case, is cut off so it is not
                    // written twice; a condition without it is appended untrimmed. Example: "
                    // where A=1" with onlyFirstPage gives "... FROM T WHERE  A=1 AND DOCSEQUENCE =
                    // 1". With no condition and onlyFirstPage the text ends "WHERE  DOCSEQUENCE =
                    // 1".
                    command.Append(whereClause.Trim().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase) ? whereClause.Trim().Substring(5) : whereClause);
                    if (onlyFirstPage)
                        command.Append(" AND DOCSEQUENCE = 1");
                }
                else if (onlyFirstPage)
                    command.Append(" DOCSEQUENCE = 1");
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command.ToString(), dbProvider).Tables[0];
        }

        public virtual DataTable FindIdeIdValues(String tableName, Int32 blockSize, Int32 currBlockPosition, bool useDocSequenceFilter)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DataTable FindIdeIdValues(String tableName, bool useDocSequenceFilter)
        {
            // Returns OID and IDE_ID of every row, or of first pages only when the DOCSEQUENCE = 1
            // filter is on.
            StringBuilder command = new StringBuilder("SELECT OID, IDE_ID FROM " + tableName);
            if (useDocSequenceFilter)
                command.Append(" WHERE DOCSEQUENCE = 1");
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command.ToString(), dbProvider).Tables[0];
        }
        #endregion

        #region Métodos Cold responsáveis pelo sistema de validação

        public virtual Int32 RetrieveCount(String tableName, Boolean useDocSequenceFilter)
        {
            // Without the filter a document of three pages counts three times; with it, it counts
            // once.
            String command = "SELECT COUNT(OID) FROM " + tableName;
            if (useDocSequenceFilter)
                command += " WHERE DOCSEQUENCE = 1";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command));
        }

        public virtual void AddLegadoColumn(String tableName)
        {
            // Adds a SMALLINT flag column. GetLastLegadoIdeId reads LEGADO = 1, and the migration
            // counts below read IMPORTED.
            String command = "ALTER TABLE " + tableName + " ADD LEGADO SMALLINT";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public virtual void AddImportedColumn(String tableName)
        {
            String command = "ALTER TABLE " + tableName + " ADD IMPORTED SMALLINT";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public virtual void AddIDE_ID_RELATEDColumn(String tableName)
        {
            // The column types are written in one generic SQL form for every provider; as virtual
            // methods they can be overridden per provider.
            String command = "ALTER TABLE " + tableName + " ADD IDE_ID_RELATED VARCHAR(48)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public virtual void AddTOMADOR_CNPJColumn(String tableName)
        {
            String command = "ALTER TABLE " + tableName + " ADD TOMADOR_CNPJ VARCHAR(20)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public virtual void AddTOMADOR_CPFColumn(String tableName)
        {
            String command = "ALTER TABLE " + tableName + " ADD TOMADOR_CPF VARCHAR(15)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public virtual void AddColumn(String tableName, String columnName, String sqlDataType, String oraDataType, String ifxDataType)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void DropColumn(String tableName, String columnName)
        {
            String command = "ALTER TABLE " + tableName + " DROP COLUMN " + columnName;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
        }

        public void AddIdeIdIndexes(String tableName)
        {
            // Uses the same index name CreateIndexes gives its final index, but always with
            // IDE_NNF as the number column.
            String indexIdeId = "create index IDX_" + tableName + "_ideid on " + tableName + "(IDE_SERIE, IDE_NNF, IDE_ID)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexIdeId);
        }

        public virtual void RemoveOldIdeIdIndexes(String tableName, ColdMetadataVO metadata)
        {
            // Drops the table's "_IX" index; for NFe tables it also drops idx03, which
            // CreateIndexes creates.
            String indexIdeId = "DROP INDEX " + tableName + "_IX";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexIdeId);

            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                indexIdeId = "DROP INDEX " + tableName + "_nfe_cold_idx03";
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, indexIdeId);
            }
        }

        public virtual void RemoveOldTriggers(String tableName, ColdMetadataVO metadata)
        {
            String triggerCommand = "DROP TRIGGER " + tableName + "_AI";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, triggerCommand);
        }

        public virtual DataTable GetCnpjs(String tableName)
        {
            // The GROUP BY already makes each (ide_cuf, emit_cnpj) pair unique, and the rows come
            // out ordered by CNPJ.
            String command = String.Format("select distinct(ide_cuf), emit_cnpj from {0} group by emit_cnpj, ide_cuf order by emit_cnpj", tableName);
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command, dbProvider).Tables[0];
        }

        #endregion Métodos Cold responsáveis pelo sistema de validação

        #region Métodos responsáveis pela migração
        public virtual Int32 GetTotalRows(String tableName, Int64 lastId)
        {
            // Counts rows whose OID is above lastId, so lastId 0 counts every row with a positive
            // OID. The parameter collection is built on the shared DatabaseContext provider, while
            // the marker comes from dbProvider.
            String command = String.Format("SELECT COUNT(*) FROM {0} WHERE OID > {1}OID", tableName, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("OID", lastId);
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command, parameters));
        }

        public String GetLastLegadoIdeId(String tableName, String cnpj)
        {
            String command;
            // Without a CNPJ the subquery takes the highest OID among LEGADO = 1 rows; with one,
            // it looks only at that emitter's rows. Single quotes in the CNPJ are doubled so the
            // value stays inside its string literal.
            if (string.IsNullOrEmpty(cnpj))
                command = String.Format("select IDE_ID from {0} where oid = (select max(oid) from {0} where legado = 1)", tableName);
            else
                command = String.Format("select IDE_ID from {0} where oid = (select max(oid) from {0} where legado = 1 and emit_cnpj = '{1}')", tableName, cnpj.Replace("'", "''"));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command, dbProvider);

            // Null means no row qualifies, either no legacy row at all or none for that emitter.
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0]["IDE_ID"].ToString();
            else
                return null;
        }

        public Int64 GetTotalRegistersToMigrate(String tableName, String lastMigratedIdeId, String cnpj)
        {
            /* Obtém o total de registros que ainda não foram exportados */
            String command;
            // The CNPJ branch already opens a WHERE, which is why the OID condition below is added
            // with "WHERE" or with "and".
            if (string.IsNullOrEmpty(cnpj))
                command = String.Format("SELECT COUNT(*) FROM {0}", tableName);
            else
                command = String.Format("SELECT COUNT(*) FROM {0} WHERE EMIT_CNPJ = '{1}'", tableName, cnpj.Replace("'", "''"));

            if (!String.IsNullOrEmpty(lastMigratedIdeId))
            {
                // Looks up the OID of the last migrated key across the whole table, not per
                // emitter. If the key is not found, the count stays unfiltered.
                String getMaxIdeIdOid = String.Format("select OID from {0} where IDE_ID = '{1}'", tableName, lastMigratedIdeId.Replace("'", "''"));

                DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, getMaxIdeIdOid, dbProvider);
                Int64 lastOid = -1;
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    // The first row returned supplies the OID. Example: CNPJ "123" and OID 900
                    // give "SELECT COUNT(*) FROM T WHERE EMIT_CNPJ = '123' and OID < 900".
                    lastOid = Convert.ToInt64(dataSet.Tables[0].Rows[0]["OID"]);
                    //Vai criar uma clausula extra do tipo do "WHERE OID < XXX", que faz com que só sejam migrados os registros posteriores ao último registro importado
                    if (string.IsNullOrEmpty(cnpj))
                        command = command + " WHERE OID < " + lastOid;
                    else
                        command = command + " and OID < " + lastOid;
                }
            }

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, command, 500));
        }

        public Int64 GetTotalRegistersToMigrate(String tableName, String cnpj)
        {
            String command;
            if (string.IsNullOrEmpty(cnpj))
                command = String.Format("SELECT COUNT(*) FROM {0}", tableName);
            else
                command = String.Format("SELECT COUNT(*) FROM {0} WHERE EMIT_CNPJ = '{1}'", tableName, cnpj.Replace("'", "''"));

            // Counts rows not yet marked imported; a null IMPORTED counts the same as 0.
            if (string.IsNullOrEmpty(cnpj))
                command += " WHERE (IMPORTED is null or IMPORTED = 0) ";
            else
                command += " and (IMPORTED is null or IMPORTED = 0)";

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, command, 500));
        }

        public Int64 GetTotalRegistersEventsToMigrate(String tableName, String cnpj)
        {
            /* Obtém o total de registros de eventos que ainda não foram exportados */
            String command;
            // With a CNPJ the events table is joined to the main table on OID to filter by
            // emitter. IMPORTED is then read from the event row (CEV), not from the document row.
            if (string.IsNullOrEmpty(cnpj))
                command = String.Format("SELECT COUNT(*) FROM {0}_EVT", tableName);
            else
                command = String.Format("SELECT COUNT(*) FROM {0}_EVT CEV INNER JOIN {0} C ON CEV.OID = C.OID WHERE C.EMIT_CNPJ = '{1}'", tableName, cnpj.Replace("'", "''"));

            if (string.IsNullOrEmpty(cnpj))
                command += " WHERE (IMPORTED is null or IMPORTED = 0) ";
            else
                command += " AND (CEV.IMPORTED is null or CEV.IMPORTED = 0)";

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, command, 500));
        }
        #endregion
    }
}

/*
 * Builds and runs the SQL for the cold document tables: status updates keyed either by OID or by
 * series, document number and access key, a status lookup, and prepared INSERT and UPDATE commands
 * whose parameter lists are built first and filled later. The key-based methods read the series
 * and document number from the access key through HelperXml, and most of them compare IDE_ID with
 * the prefixed form of the key. Inserting takes two calls sharing one DataBaseParameters
 * collection: CreateInsertColdParameters adds empty parameters and prepares the command, then
 * ExecuteInsertPreparedCommand writes each value by parameter name, assigns DOCSEQUENCE as the
 * current maximum plus one, and runs it. Statements are run or prepared on the inherited
 * dbConnection and dbTransaction, and parameter markers use either dbProvider's prefix or the one
 * chosen for a connection's provider kind.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO
    {
        /// <summary>
        /// Runs two UPDATEs on the rows matching the series, document number and prefixed access
        /// key. The first stores refAccessKey in IDE_ID_ANNULMENT for Voided or in
        /// IDE_ID_SUBSTITUTE for Replaced; the second writes status into STATUS_CTE. Only the first
        /// statement's row count is returned, and the second's count is discarded.
        /// </summary>
        public int UpdateStatusCTe(string accessKey, string tableName, string refAccessKey, int status)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            StringBuilder builder = new StringBuilder("UPDATE ");
            builder.Append(tableName);
            builder.Append(" SET ");

            // The status chooses which reference column receives refAccessKey, and each parameter
            // is named after its column.
            if (status == ((int)ColdDocumentStatus.Voided))
            {
                builder.Append("IDE_ID_ANNULMENT = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_ID_ANNULMENT");
                parameters.Add(dbProvider.CreateParameter("IDE_ID_ANNULMENT", refAccessKey, ParameterDirection.Input, DbType.AnsiString));
            }
            else if (status == ((int)ColdDocumentStatus.Replaced))
            {
                builder.Append("IDE_ID_SUBSTITUTE = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_ID_SUBSTITUTE");
                parameters.Add(dbProvider.CreateParameter("IDE_ID_SUBSTITUTE", refAccessKey, ParameterDirection.Input, DbType.AnsiString));
            }

            // Series and number are read from the raw key, before the prefix is added below. Of
            // the outputs, only the document-number field name, the series and the number are
            // used.
            HelperXml.GetDocumentNumberFields(accessKey, out _, out var fieldDocumentNumber, out var docSerie, out var docNumber, out _);
            var columnDocumentNumber = HelperXml.GetColumnName(fieldDocumentNumber);

            // IDE_ID is compared with the prefixed key, while the series and number above came
            // from the unprefixed one. Swapping these two steps would change what
            // GetDocumentNumberFields receives.
            accessKey = HelperXml.MountDocumentKeyWithPrefix(accessKey);

            builder.Append(" WHERE IDE_SERIE = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_SERIE");
            // The document-number column depends on the kind of document, so the same name serves
            // as the column and as its parameter name.
            builder.Append(" AND " + columnDocumentNumber + " = ").Append(dbProvider.DBParameterPrefix()).Append(columnDocumentNumber);
            builder.Append(" AND IDE_ID = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_ID");


            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", docSerie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(columnDocumentNumber, docNumber, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.AnsiString));
                        
            int total = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), parameters, false);

            // The second statement gets its own builder and a new parameter collection that holds
            // the same three key values.
            builder = new StringBuilder("UPDATE ");
            DataBaseParameters statusParameters = new DataBaseParameters();


            builder.Append(tableName);
            // The status is written into the SQL as an integer literal, not as a parameter.
            builder.Append(" SET STATUS_CTE = ").Append(status);

            if (status == ((int)ColdDocumentStatus.Voided))
            {
                builder.Append(" WHERE IDE_SERIE = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_SERIE");
                builder.Append(" AND " + columnDocumentNumber + " = ").Append(dbProvider.DBParameterPrefix()).Append(columnDocumentNumber);
                builder.Append(" AND IDE_ID = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_ID");
                // When voiding, rows already marked Replaced keep that status, although the first
                // statement has still stored the annulment reference on them.
                builder.Append(" AND STATUS_CTE <> " + ((int)ColdDocumentStatus.Replaced));
            }
            else if (status == ((int)ColdDocumentStatus.Replaced))
            {
                builder.Append(" WHERE IDE_SERIE = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_SERIE");
                builder.Append(" AND " + columnDocumentNumber + " = ").Append(dbProvider.DBParameterPrefix()).Append(columnDocumentNumber);
                builder.Append(" AND IDE_ID = ").Append(dbProvider.DBParameterPrefix()).Append("IDE_ID");
            }

            statusParameters.Add(dbProvider.CreateParameter("IDE_SERIE", docSerie, ParameterDirection.Input, DbType.Int32));
            statusParameters.Add(dbProvider.CreateParameter(columnDocumentNumber, docNumber, ParameterDirection.Input, DbType.Int32));
            statusParameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.String));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), statusParameters, false);

            return total;
        }

        /// <summary>
        /// UpdateStatusNFe, UpdateStatusMDFe and the OID overload of UpdateStatusCTe differ only in
        /// the status column. Each sets that column to status on the row whose OID equals
        /// documentOid, with both numbers written into the SQL as literals.
        /// </summary>
        public void UpdateStatusNFe(long documentOid, string tableName, int status)
        {
            StringBuilder builder = new StringBuilder("UPDATE ");
            builder.Append(tableName);
            builder.Append(" SET STATUSNFE = ").Append(status);
            builder.Append(" WHERE OID = ").Append(documentOid);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), false);
        }

        public void UpdateStatusMDFe(long documentOid, string tableName, int status)
        {
            StringBuilder builder = new StringBuilder("UPDATE ");
            builder.Append(tableName);
            builder.Append(" SET STATUS_MDFE = ").Append(status);
            builder.Append(" WHERE OID = ").Append(documentOid);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), false);
        }

        public void UpdateStatusCTe(long documentOid, string tableName, int status)
        {
            StringBuilder builder = new StringBuilder("UPDATE ");
            builder.Append(tableName);
            builder.Append(" SET STATUS_CTE = ").Append(status);
            builder.Append(" WHERE OID = ").Append(documentOid);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), false);
        }

        public virtual string FindCTeXml(string accessKey)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Looks up the stored status of the document's first page (DOCSEQUENCE=1), returns it
        /// through status, and returns true only when it equals 101.
        /// </summary>
        public bool isCancell(string tablename, string accessKey, ColdMetadataVO metadata, out int status)
        {
            HelperXml.GetDocumentNumberFields(accessKey, out _, out var fieldDocumentNumber, out var docSerie, out var docNumber, out _);
            var columnDocumentNumber = HelperXml.GetColumnName(fieldDocumentNumber);

            accessKey = HelperXml.MountDocumentKeyWithPrefix(accessKey);

            StringBuilder builder = new StringBuilder("SELECT ");
            // CTe and CTeOS read STATUS_CTE, NFe reads STATUSNFE, and every other kind, None
            // included, reads STATUS_MDFE.
            builder.Append(metadata.SpecialKind.IsIn(SpecialMetadataKind.CTe, SpecialMetadataKind.CTeOS) ? "STATUS_CTE" : metadata.SpecialKind == SpecialMetadataKind.NFe ? "STATUSNFE" : "STATUS_MDFE");
            builder.Append(" FROM " + tablename + " WHERE IDE_SERIE=" + dbProvider.DBParameterPrefix() + "IDE_SERIE AND " + columnDocumentNumber + "=" + dbProvider.DBParameterPrefix() + columnDocumentNumber + " AND IDE_ID=" + dbProvider.DBParameterPrefix() + "IDE_ID AND DOCSEQUENCE=1");

            var parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", docSerie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(columnDocumentNumber, docNumber, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.AnsiString));

            // If the helper returns null, Convert.ToInt32 gives 0, so status is 0 and the result
            // is false.
            var statusValue = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), parameters));

            status = statusValue;

            return statusValue == 101;
        }

        /// <summary>
        /// Virtual hook that hands the command and its parameters straight to
        /// DataBaseHelper.ExecutePreparedCommand.
        /// </summary>
        public virtual void ExecutePreparedCommand(IDbCommand command, JalvaTec.Core.DAL.DataBaseParameters parameters)
        {
            DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        public virtual void CreateEventTable(string coldTableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual string CreateNullifyTableScript(string coldTableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void CreateNullifyTable(string coldTableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void CreateDeliveryReceiptTable(string coldTableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual DataTable FindProcessToAdjust(string tableName, int initialIndex)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual IDbCommand PrepareAdjustChange(string tableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual IDbCommand PrepareCompressChange(string tableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual int GetTotalPages(string tableName, string nfe)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void Remove(string tableName, string nfe)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Builds the parameter list that ExecuteInsertPreparedCommand fills later. It adds one
        /// empty parameter per metadata field of a mapped type, then EXTRADOCS, DOCSEQUENCE,
        /// MASCARAID and HASHCODE according to the metadata. The caller's collection is appended
        /// to, not cleared. The command is prepared from coldInsertQuery alone, so the parameters
        /// reach it only through the same collection passed to ExecuteInsertPreparedCommand.
        /// </summary>
        public IDbCommand CreateInsertColdParameters(ColdMetadataVO metadata, DataBaseParameters parameters, string coldInsertQuery)
        {

            foreach (ColdFieldVO cfvo in metadata.fields)
            {
                IDataParameter param = CreateParameterColdFieldBased(cfvo, null);
                // A null value is passed, so every parameter starts empty. Fields whose type maps
                // to no parameter are dropped, and IDEID1, IDEID2 and IDEID3 are left out by an
                // exact, case-sensitive name check.
                if (param != null && param.ParameterName != "IDEID1" && param.ParameterName != "IDEID2" && param.ParameterName != "IDEID3") parameters.Add(param);
            }

            // Every kind except None gets an EXTRADOCS text parameter, which the insert later
            // fills from the entry of the same name.
            if (metadata.SpecialKind != SpecialMetadataKind.None)
            {
                IDataParameter extraDocsTextParameter = CreateInsertLogTextParameter("EXTRADOCS");
                parameters.Add(extraDocsTextParameter);
            }
            // DOCSEQUENCE starts at 1 here; ExecuteInsertPreparedCommand replaces it with the next
            // free value at insert time.
            if (metadata.AllowMultiplePages)
            {
                IDataParameter docSequenceParameter = dbProvider.CreateParameter("DOCSEQUENCE", 1, ParameterDirection.Input, DbType.Int16);
                parameters.Add(docSequenceParameter);
            }

            // Every kind except CTeEntrada gets MASCARAID and HASHCODE placeholders, which are
            // later filled from the entries of the same names.
            if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                IDataParameter mascaraIdParameter = dbProvider.CreateParameter("MASCARAID", string.Empty, ParameterDirection.Input, DbType.String);
                parameters.Add(mascaraIdParameter);

                IDataParameter hashcodeParameter = dbProvider.CreateParameter("HASHCODE", 0, ParameterDirection.Input, DbType.Int32);
                parameters.Add(hashcodeParameter);
            }

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, coldInsertQuery);
        }

        /// <summary>
        /// Maps a field type to a DbType: INTEGER to Int64, DOUBLE to Double, DATETIME and
        /// TIMESTAMP to DateTime, and STRING to String, with databaseName as the parameter name.
        /// BLOB and LONGTEXT go through CreateInsertLogTextParameter, which receives only the name,
        /// so value is not used for those types. Any other type returns null, which
        /// CreateInsertColdParameters uses to skip the field.
        /// </summary>
        protected virtual IDataParameter CreateParameterColdFieldBased(ColdFieldVO cfvo, object value)
        {
            IDataParameter returnParameter;

            switch (cfvo.type)
            {
                case FieldType.INTEGER:
                    returnParameter = dbProvider.CreateParameter(cfvo.databaseName, value, ParameterDirection.Input, DbType.Int64);
                    break;

                case FieldType.DOUBLE:
                    returnParameter = dbProvider.CreateParameter(cfvo.databaseName, value, ParameterDirection.Input, DbType.Double);
                    break;

                case FieldType.DATETIME:
                case FieldType.TIMESTAMP:
                    returnParameter = dbProvider.CreateParameter(cfvo.databaseName, value, ParameterDirection.Input, DbType.DateTime);
                    break;

                case FieldType.BLOB:
                case FieldType.LONGTEXT:
                    returnParameter = CreateInsertLogTextParameter(cfvo.databaseName);
                    break;

                case FieldType.STRING:
                    returnParameter = dbProvider.CreateParameter(cfvo.databaseName, value, ParameterDirection.Input, DbType.String);
                    break;

                default:
                    returnParameter = null;
                    break;
            }

            return returnParameter;
        }

        /// <summary>
        /// Fills a command prepared by CreateInsertColdParameters and runs it. Field values are
        /// matched to parameters by name, and fields with no parameter are skipped; the extra
        /// columns are also looked up by name. If two
        /// entries share a FieldName, the later one wins.
        /// </summary>
        public long ExecuteInsertPreparedCommand(IDbCommand command, DataBaseParameters parameters, List<EntryItemVO> data, ColdMetadataVO metadata, string tableName)
        {
            var dict = new Dictionary<string, EntryItemVO>();
            // Entries are keyed by FieldName but looked up below by each column's databaseName and
            // by the fixed names HASHCODE, MASCARAID, EXTRADOCS and IDE_ID.
            data.ForEach(eivo => { dict[eivo.FieldName] = eivo; });

            const string ERROR_MSG_CONVERT_INFORMATION = "Não foi possível converter informação. Campo: {0} - Tipo {1} - Valor {2}";
            // ConvertToDouble first normalizes doubles to a dot decimal and they are then parsed
            // in en-US. Dates are parsed in pt-BR, so the day comes before the month.
            IFormatProvider enUs = new CultureInfo("en-US");
            IFormatProvider ptBr = new CultureInfo("pt-BR");

            IDataParameter dataParam;
            EntryItemVO retValue;
            foreach (ColdFieldVO col in metadata.fields)
            {
                dataParam = FindParameter(parameters, col.databaseName);
                if (dataParam == null) continue;
                // Each parameter found is reset to DBNull first, so nothing from an earlier fill
                // of the same collection survives. A text field with an empty value therefore
                // stays DBNull.
                dataParam.Value = DBNull.Value;
                
                // A column with no matching entry is treated as an empty string.
                var strValue = dict.TryGetValue(col.databaseName, out retValue) ? retValue.QueryValue : string.Empty;

                switch (col.type)
                {
                    case FieldType.INTEGER:

                        // An optional empty integer becomes 0; any other value goes through
                        // OnlyNumerics. A required empty value, or any value that still fails
                        // long.TryParse, raises a BusinessException naming the column, its type
                        // and the value.
                        if (!col.required && string.IsNullOrEmpty(strValue)) strValue = "0";
                        else strValue = strValue.OnlyNumerics();
                        long lng;
                        if (long.TryParse(strValue, out lng)) dataParam.Value = lng;
                        else throw (new BusinessException(string.Format(ERROR_MSG_CONVERT_INFORMATION, col.databaseName, col.type, strValue)));
                        break;

                    case FieldType.DOUBLE:


                        // An optional empty double becomes 0.0. Otherwise ConvertToDouble turns,
                        // for example, "1.234,56" into "1234.56", which parses as 1234.56. A
                        // required empty value becomes an empty string, fails parsing and throws.
                        if (!col.required && string.IsNullOrEmpty(strValue)) strValue = "0.0";
                        else strValue = ConvertToDouble(strValue);

                        double dbl;
                        if (double.TryParse(strValue, System.Globalization.NumberStyles.Any, enUs, out dbl)) dataParam.Value = dbl;
                        else throw (new BusinessException(string.Format(ERROR_MSG_CONVERT_INFORMATION, col.databaseName, col.type, strValue)));
                        break;

                    case FieldType.DATETIME:
                    case FieldType.TIMESTAMP:
                        // The column is matched by name, not by databaseName, and is stamped with
                        // the current local time whatever its entry holds. For Informix the time
                        // is formatted as dd/MM/yyyy HH:mm:ss and reparsed in pt-BR below. For any
                        // other provider the DateTime is assigned directly and the case ends.
                        if ("LASTINTERACTION".Equals(col.name))
                        {
                            if (dbProvider is ConnectorInformixProvider)
                            {
                                strValue = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                            }
                            else
                            {
                                dataParam.Value = DateTime.Now;
                                break;
                            }
                        }
                        else if (!col.required && string.IsNullOrEmpty(strValue))
                        {
                            // An optional empty date becomes 1 January 1900, while a required
                            // empty date fails parsing and throws.
                            strValue = "01/01/1900";
                        }
                        DateTime dt;
                        if (DateTime.TryParse(strValue, ptBr, System.Globalization.DateTimeStyles.None, out dt)) dataParam.Value = dt;
                        else throw (new BusinessException(string.Format(ERROR_MSG_CONVERT_INFORMATION, col.databaseName, col.type, strValue)));
                        break;

                    case FieldType.STRING:
                    case FieldType.BLOB:
                    case FieldType.LONGTEXT:
                        // Text types are assigned only when non-empty; values for EMIT_XNOME and
                        // DEST_XNOME are first passed through uUtil.DecodeHTML.
                        if (!string.IsNullOrEmpty(strValue))
                            dataParam.Value = col.name.IsIn("EMIT_XNOME", "DEST_XNOME") ? uUtil.DecodeHTML(strValue) : strValue;
                        break;
                    default:
                        // A type not handled here leaves its parameter with the DBNull set
                        // above.
                        dataParam = null;
                        break;
                }
            }

            if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                // For kinds other than CTeEntrada, data must contain HASHCODE and MASCARAID
                // entries. Otherwise the dictionary indexer throws KeyNotFoundException, and
                // int.Parse throws when the hash code is not an integer.
                var hashcodeEISearch = dict["HASHCODE"];
                var mascaraEISearch = dict["MASCARAID"];

                var hashcodeParam = FindParameter(parameters, "HASHCODE");
                hashcodeParam.Value = int.Parse(hashcodeEISearch.QueryValue);
                var mascaraParam = FindParameter(parameters, "MASCARAID");
                mascaraParam.Value = mascaraEISearch.QueryValue;
            }
            int extraDocumentsIndex = metadata.SpecialKind.IsIn(SpecialMetadataKind.CTeEntrada) ? 2 : 0;

            // Special kinds need EXTRADOCS and IDE_ID entries, and their DOCSEQUENCE comes from
            // the series, number and IDE_ID read from that access key. Plain multi-page metadata
            // uses the identifier fields instead.
            if (metadata.SpecialKind != SpecialMetadataKind.None)
            {
                var extraDocsEIVO = dict["EXTRADOCS"];
                var accessKeyEIVO = dict["IDE_ID"];

                var accessKeyValue = accessKeyEIVO.QueryValue.ToString();

                var docSequenceParam = FindParameter(parameters, "DOCSEQUENCE");
                docSequenceParam.Value = FindNextDocSequenceValue(tableName, accessKeyValue);

                var extraDocsParam = FindParameter(parameters, "EXTRADOCS");

                // An empty EXTRADOCS entry is stored as DBNull.
                if (!string.IsNullOrEmpty(extraDocsEIVO.QueryValue)) extraDocsParam.Value = extraDocsEIVO.QueryValue;
                else extraDocsParam.Value = DBNull.Value;
            }
            else if (metadata.AllowMultiplePages)
            {
                var docSequenceParam = FindParameter(parameters, "DOCSEQUENCE");
                // This must come after the field loop, because the identifier filter reuses the
                // values the loop has just bound to those parameters.
                docSequenceParam.Value = FindNextDocSequenceValue(tableName, metadata, parameters);
            }

            dict.Clear();
            dict = null;
            long inserted = DataBaseHelper.ExecutePreparedCommand(command, parameters);
            return inserted;
        }

        /// <summary>
        /// Matches names case-insensitively after stripping a leading '@', ':' or '?' (the MySQL prefix). Returns null when
        /// no parameter has that name.
        /// </summary>
        private IDataParameter FindParameter(DataBaseParameters parameters, string parameterName)
        {
            foreach (IDataParameter parameter in parameters)
            {
                string name = parameter.ParameterName.TrimStart('@', ':', '?');
                if (String.Equals(name, parameterName, StringComparison.OrdinalIgnoreCase))
                    return parameter;
            }
            return null;
        }

        /// <summary>
        /// Builds SELECT MAX(DocSequence) with one equality per identifier field that has a
        /// matching parameter, joined by AND. Each condition gets a fresh typed parameter that
        /// carries the bound value over. Matching removes every occurrence of the provider prefix
        /// from the parameter name and ignores case.
        /// </summary>
        private short FindNextDocSequenceValue(string tableName, ColdMetadataVO metadata, DataBaseParameters parameters)
        {
            string dbParameterPrefix = dbProvider.DBParameterPrefix();

            StringBuilder builder = new StringBuilder("SELECT MAX(DocSequence) FROM ").Append(tableName).Append(" WHERE ");

            DataBaseParameters filterParameters = new DataBaseParameters();

            foreach (ColdFieldVO field in metadata.GetIdentifierFieldList())
            {
                foreach (IDataParameter param in parameters)
                {
                    if (param.ParameterName.Replace(dbParameterPrefix, "").Equals(field.databaseName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (filterParameters.Count > 0) builder.Append(" AND ");
                        builder.Append(field.databaseName).Append("=").Append(dbParameterPrefix).Append(field.databaseName);
                        filterParameters.Add(CreateParameterColdFieldBased(field, param.Value));
                    }
                }
            }

            object scalar = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), filterParameters);

            // A null scalar, or a value that will not parse such as DBNull's empty text, gives 1.
            // Otherwise the result is the maximum plus one, so a stored maximum of 3 yields 4.
            short docSequenceValue = 1;
            if (scalar != null)
            {
                if (!short.TryParse(scalar.ToString(), out docSequenceValue)) docSequenceValue = 1;
                else docSequenceValue++;
            }

            return docSequenceValue;
        }

        /// <summary>
        /// Uses the same result rule as the overload above, but filters on the series and number
        /// parsed from accessKey and on IDE_ID equal to accessKey exactly as given, with no prefix
        /// added.
        /// </summary>
        private short FindNextDocSequenceValue(string tableName, string accessKey)
        {
            HelperXml.GetDocumentNumberFields(accessKey, out var tagSerie, out var tagDocumentNumber, out var docSerie, out var docNumber, out var model);
            string columnDocumentNumber = HelperXml.GetColumnName(tagDocumentNumber);

            string dbParameterPrefix = dbProvider.DBParameterPrefix();

            StringBuilder builder = new StringBuilder("SELECT MAX(DocSequence) FROM ").Append(tableName).Append(" WHERE ");
            builder.Append("IDE_SERIE = ").Append(dbParameterPrefix).Append("IDE_SERIE AND ");
            builder.Append(columnDocumentNumber + " = ").Append(dbParameterPrefix).Append(columnDocumentNumber + " AND ");
            builder.Append("IDE_ID = ").Append(dbParameterPrefix).Append("IDE_ID");

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", docSerie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(columnDocumentNumber, docNumber, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.AnsiString));

            object scalar = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, builder.ToString(), parameters);

            short docSequenceValue = 1;
            if (scalar != null)
            {
                if (!short.TryParse(scalar.ToString(), out docSequenceValue)) docSequenceValue = 1;
                else docSequenceValue++;
            }

            return docSequenceValue;
        }

        /// <summary>
        /// Passes no object value and no DbType, so dates are always parsed from strValue.
        /// </summary>
        public void SetColdSearchParameterValue(IDataParameter param, string strValue, ColdFieldVO cfvo)
        {
            SetColdSearchParameterValue(param, strValue, cfvo, null, null);
        }

        /// <summary>
        /// Unlike the insert path, an empty value or one that fails to parse leaves param.Value
        /// untouched instead of throwing or defaulting, and integers are parsed without stripping
        /// characters. A date objValue is cast to DateTime and takes precedence over strValue, and
        /// a non-null dbType overrides the parameter's DbType. Only a field type not handled here
        /// resets the value to DBNull.
        /// </summary>
        public void SetColdSearchParameterValue(IDataParameter param, string strValue, ColdFieldVO cfvo, object objValue, object dbType)
        {
            // Culture names are case-insensitive, so these are the same cultures the insert path
            // uses.
            IFormatProvider enUs = new System.Globalization.CultureInfo("en-us");
            IFormatProvider ptBr = new System.Globalization.CultureInfo("pt-br");

            switch (cfvo.type)
            {
                case FieldType.INTEGER:
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        long lng;
                        if (long.TryParse(strValue, out lng)) param.Value = lng;
                    }
                    break;

                case FieldType.DOUBLE:
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        strValue = ConvertToDouble(strValue);

                        double dbl;
                        if (double.TryParse(strValue, System.Globalization.NumberStyles.Any, enUs, out dbl)) param.Value = dbl;
                    }
                    break;

                case FieldType.DATETIME:
                case FieldType.TIMESTAMP:
                    if (objValue != null)
                    {
                        param.Value = (DateTime)objValue;
                        if (dbType != null) param.DbType = (DbType)dbType;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            DateTime dt;
                            if (DateTime.TryParse(strValue, ptBr, System.Globalization.DateTimeStyles.None, out dt)) param.Value = dt;
                        }
                    }
                    break;

                case FieldType.STRING:
                case FieldType.BLOB:
                case FieldType.LONGTEXT:
                    if (!string.IsNullOrEmpty(strValue))
                        param.Value = strValue;
                    break;
                default:
                    param.Value = DBNull.Value;
                    break;
            }
        }

        /// <summary>
        /// Treats whichever of '.' or ',' appears last as the decimal separator, removes the other
        /// as a thousands separator, and returns a dot-decimal string. For example, "1,234.5"
        /// becomes "1234.5", and "1.234,5" also becomes "1234.5". With neither character both
        /// indexes are -1, the else branch runs and the text comes back unchanged. value must not
        /// be null.
        /// </summary>
        public string ConvertToDouble(string value)
        {
            string retValue;
            int dotIndex = value.LastIndexOf(".");
            int commaIndex = value.LastIndexOf(",");

            if (dotIndex > commaIndex)
            {
                retValue = value.Replace(",", "");
            }
            else
            {
                value = value.Replace(".", "");
                retValue = value.Replace(",", ".");
            }

            return retValue;
        }

        /// <summary>
        /// Clears the collection, then adds the six parameters for an insert into the table named
        /// tablename plus "_EVT". All values are placeholders that the caller sets before running
        /// the command. The marker prefix comes from the connection's provider kind rather than
        /// from dbProvider.
        /// </summary>
        public IDbCommand CreateEventParameters(DataBaseParameters parameters, ColdConnectionVO coldConnection)
        {
            if (parameters.Count > 0) parameters.Clear();

            string dbParameterPrefix = GetDatabaseVariablePrefix(coldConnection.providerKind);

            parameters.Add(dbProvider.CreateParameter("OID", 0, ParameterDirection.Input, DbType.Int64));
            parameters.Add(CreateInsertLogTextParameter("XML_PROCEVENTO"));
            parameters.Add(dbProvider.CreateParameter("TPEVENTO", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("NSEQ", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("NPROT", 0, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("DHREGEVENTO", 0, ParameterDirection.Input, DbType.DateTime));

            string query = "INSERT INTO {0} (OID, XML_PROCEVENTO, TPEVENTO, NSEQ, NPROT, DHREGEVENTO) values ({1}OID, {1}XML_PROCEVENTO, {1}TPEVENTO, {1}NSEQ, {1}NPROT, {1}DHREGEVENTO)";
            string insertStatement = string.Format(query, coldConnection.tablename + "_EVT", dbParameterPrefix);

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, insertStatement);
        }

        /// <summary>
        /// Appends to the given collection without clearing it: first the status and cancel-date
        /// field parameters, then IDE_SERIE, the document-number column for the connection's kind
        /// and IDE_ID, all holding placeholder values. The prepared UPDATE changes those two
        /// columns only on the first page (DocSequence = 1) of the matching document.
        /// </summary>
        public IDbCommand CreateCancelParameters(ColdFieldVO cancelField, ColdFieldVO statusField, DataBaseParameters parameters, ColdConnectionVO coldConnection)
        {
            string documentNumberDatabaseFieldName = HelperXml.GetColumnName(coldConnection.SpecialKind);

            string dbParameterPrefix = GetDatabaseVariablePrefix(coldConnection.providerKind);

            IDataParameter dtCancelCompParameter = CreateParameterColdFieldBased(cancelField, null);
            IDataParameter statusCompParameter = CreateParameterColdFieldBased(statusField, null);
            parameters.Add(statusCompParameter);
            parameters.Add(dtCancelCompParameter);

            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(documentNumberDatabaseFieldName, 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", 0, ParameterDirection.Input, DbType.AnsiString));

            // The placeholders are {0} for the table, {1} for the marker prefix, {2} for the
            // status column, {3} for the cancel column and {4} for the document-number column.
            // Each column's parameter shares its name.
            string query = "UPDATE {0} SET {2} = {1}{2}, {3} = {1}{3} WHERE IDE_SERIE={1}IDE_SERIE AND {4}={1}{4} AND IDE_ID={1}IDE_ID AND DocSequence = 1";
            string updateStatement = string.Format(query, coldConnection.tablename, dbParameterPrefix, statusField.databaseName, cancelField.databaseName, documentNumberDatabaseFieldName);

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, updateStatement);
        }

        /// <summary>
        /// Follows the same pattern as CreateCancelParameters but sets only EXTRADOCS on page 1 of
        /// the matching document. The caller supplies the values, and the collection is not
        /// cleared.
        /// </summary>
        public IDbCommand CreateInsertExtraDocumentParameters(DataBaseParameters parameters, ColdConnectionVO coldConnection)
        {
            string documentNumberDatabaseFieldName = HelperXml.GetColumnName(coldConnection.SpecialKind);

            string dbParameterPrefix = GetDatabaseVariablePrefix(coldConnection.providerKind);

            parameters.Add(CreateInsertLogTextParameter("EXTRADOCS"));
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(documentNumberDatabaseFieldName, 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", 0, ParameterDirection.Input, DbType.AnsiString));

            string query = "UPDATE {0} SET EXTRADOCS = {1}EXTRADOCS WHERE IDE_SERIE={1}IDE_SERIE AND {2}={1}{2} AND IDE_ID={1}IDE_ID AND DocSequence = 1";
            string updateStatement = string.Format(query, coldConnection.tablename, dbParameterPrefix, documentNumberDatabaseFieldName);

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, updateStatement);
        }

        /// <summary>
        /// Follows the same pattern for IDE_ID_RELATED, whose placeholder starts as an empty string
        /// rather than 0.
        /// </summary>
        public IDbCommand CreateRelateParameters(DataBaseParameters parameters, ColdConnectionVO coldConnection)
        {
            string dbParameterPrefix = GetDatabaseVariablePrefix(coldConnection.providerKind);
            string documentNumberDatabaseFieldName = HelperXml.GetColumnName(coldConnection.SpecialKind);

            parameters.Add(dbProvider.CreateParameter("IDE_ID_RELATED", "", ParameterDirection.Input, DbType.AnsiString));
            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(documentNumberDatabaseFieldName, 0, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", 0, ParameterDirection.Input, DbType.AnsiString));

            string query = "UPDATE {0} SET IDE_ID_RELATED = {1}IDE_ID_RELATED WHERE IDE_SERIE = {1}IDE_SERIE AND {2} = {1}{2} AND IDE_ID = {1}IDE_ID AND DocSequence = 1";
            string updateStatement = string.Format(query, coldConnection.tablename, dbParameterPrefix, documentNumberDatabaseFieldName);

            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, updateStatement);
        }
    }
}

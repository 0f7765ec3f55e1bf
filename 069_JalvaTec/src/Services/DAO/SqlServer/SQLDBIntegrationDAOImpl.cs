/*
 * Writes integration documents into SQL Server tables named by the DatabaseIntegrationVO
 * configuration. The three AddDatabaseIntegration overloads and AddDatabaseIntegrationWS follow
 * the same steps: output documents are stored as binary in the configured EncodingType, and other
 * directions are stored as text after a round trip through the configured encoding. They differ
 * only in the extra key column they fill. AddDatabaseIntegrationADM writes a fixed column layout
 * with truncated text and a computed sequence, and AddDatabaseIntegrationCentral always stores
 * binary along with the input id. Each returns what ExecuteNonQuery reports, on the inherited
 * connection and transaction.
 */
using System;
using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLDBIntegrationDAOImpl : AbstractDBIntegrationDAOImpl
    {

        /// <summary>
        /// Fills DOCUMENTDATA, STATUS and KIND only.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            StringBuilder strSQL = new StringBuilder();
            // The configured table name is spliced into the text, and the @ names match the new
            // SQL Server provider created below.
            strSQL.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND) VALUES (@DOCUMENTDATA, @STATUS, @KIND)", configDatabaseIntegration.TableName);
            int intAdd;
            IProvider objProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            IDataParameter prmDocumentdata;
            // Output documents become a byte array in configDatabaseIntegration.EncodingType and
            // are bound as Binary.
            if (type == DBIntegrationType.OutPut)
            {
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData.ConvertStringByteArray(configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            }
            else
            {
                // Encoding and decoding again replaces characters the encoding cannot hold: ASCII
                // turns "ação" into "a??o". Encoding.Default is the system ANSI code page on .NET
                // Framework and UTF-8 on .NET Core, so the WIN_1252 case depends on the runtime.
                // Any other Encoding value leaves the text as it is.
                switch (configDatabaseIntegration.Encoding)
                {
                    case (int)EncodingDBType.UTF8:
                        byte[] bytesUTF8 = Encoding.UTF8.GetBytes(databaseIntegration.DocumentData);
                        // The result is written back to databaseIntegration.DocumentData, so the
                        // caller's object carries the converted text afterwards.
                        databaseIntegration.DocumentData = Encoding.UTF8.GetString(bytesUTF8);
                        break;
                    case (int)EncodingDBType.WIN_1252:
                        byte[] bytesWin1252 = Encoding.Default.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.Default.GetString(bytesWin1252);
                        break;
                    case (int)EncodingDBType.ASCII:
                        byte[] bytesASCII = Encoding.ASCII.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.ASCII.GetString(bytesASCII);
                        break;
                }
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData, ParameterDirection.Input, DbType.String);
            }
            // Status and kind are bound as Int16.
            IDataParameter prmStatus = objProvider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKind = objProvider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            // The collection initializer calls DataBaseParameters.Add for each parameter, in the
            // same order as the explicit Add calls in the other overloads.
            DataBaseParameters prmsInsertDatabaseIntegrationOutPut = new DataBaseParameters
            {
                prmDocumentdata,
                prmStatus,
                prmKind
            };


            intAdd = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL.ToString(), prmsInsertDatabaseIntegrationOutPut);
            return intAdd;
        }
        /// <summary>
        /// Same steps as the first overload, plus documentKey bound as a string into DOCUMENTKEY.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY) VALUES (@DOCUMENTDATA, @STATUS, @KIND, @DOCUMENTKEY)", configDatabaseIntegration.TableName);
            int intAdd = 0;
            IProvider objProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            IDataParameter prmDocumentdata;
            if (type == DBIntegrationType.OutPut)
            {
                // As in the first overload, an output document goes in as binary in the configured
                // EncodingType, with no text round trip.
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData.ConvertStringByteArray(configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            }
            else
            {
                // The same round trip as in the first overload, again overwriting
                // databaseIntegration.DocumentData.
                switch (configDatabaseIntegration.Encoding)
                {
                    case (int)EncodingDBType.UTF8:
                        byte[] bytesUTF8 = Encoding.UTF8.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.UTF8.GetString(bytesUTF8);
                        break;
                    case (int)EncodingDBType.WIN_1252:
                        byte[] bytesWin1252 = Encoding.Default.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.Default.GetString(bytesWin1252);
                        break;
                    case (int)EncodingDBType.ASCII:
                        byte[] bytesASCII = Encoding.ASCII.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.ASCII.GetString(bytesASCII);
                        break;
                }
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData, ParameterDirection.Input, DbType.String);
            }
            IDataParameter prmStatus = objProvider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKind = objProvider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKey = objProvider.CreateParameter("@DOCUMENTKEY", documentKey, ParameterDirection.Input, DbType.String);
            DataBaseParameters prmsInsertDatabaseIntegrationOutPut = new DataBaseParameters();
            prmsInsertDatabaseIntegrationOutPut.Add(prmDocumentdata);
            prmsInsertDatabaseIntegrationOutPut.Add(prmStatus);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKind);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKey);

            intAdd = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL.ToString(), prmsInsertDatabaseIntegrationOutPut);
            return intAdd;
        }
        /// <summary>
        /// Same steps again, adding both DOCUMENTKEY and CONTROLID as string parameters.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey, string controlId)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY, CONTROLID) VALUES (@DOCUMENTDATA, @STATUS, @KIND, @DOCUMENTKEY, @CONTROLID)", configDatabaseIntegration.TableName);
            int intAdd = 0;
            IProvider objProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            IDataParameter prmDocumentdata;
            if (type == DBIntegrationType.OutPut)
            {
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData.ConvertStringByteArray(configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            }
            else
            {
                // The round trip is repeated here, so its effect on DocumentData is the same as in
                // the other overloads.
                switch (configDatabaseIntegration.Encoding)
                {
                    case (int)EncodingDBType.UTF8:
                        byte[] bytesUTF8 = Encoding.UTF8.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.UTF8.GetString(bytesUTF8);
                        break;
                    case (int)EncodingDBType.WIN_1252:
                        byte[] bytesWin1252 = Encoding.Default.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.Default.GetString(bytesWin1252);
                        break;
                    case (int)EncodingDBType.ASCII:
                        byte[] bytesASCII = Encoding.ASCII.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.ASCII.GetString(bytesASCII);
                        break;
                }
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData, ParameterDirection.Input, DbType.String);
            }
            IDataParameter prmStatus = objProvider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKind = objProvider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKey = objProvider.CreateParameter("@DOCUMENTKEY", documentKey, ParameterDirection.Input, DbType.String);
            IDataParameter prmControlId = objProvider.CreateParameter("@CONTROLID", controlId, ParameterDirection.Input, DbType.String);
            DataBaseParameters prmsInsertDatabaseIntegrationOutPut = new DataBaseParameters();
            prmsInsertDatabaseIntegrationOutPut.Add(prmDocumentdata);
            prmsInsertDatabaseIntegrationOutPut.Add(prmStatus);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKind);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKey);
            prmsInsertDatabaseIntegrationOutPut.Add(prmControlId);

            intAdd = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL.ToString(), prmsInsertDatabaseIntegrationOutPut);
            return intAdd;
        }
        /// <summary>
        /// Maps DocumentData, Status, Kind and DocumentKey onto the RTGPTX, RTCDCSTAT, RTPBCT and
        /// RTBBRCD columns, and stores the text as a string with no encoding step.
        /// </summary>
        public override int AddDatabaseIntegrationADM(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder strSQL = new StringBuilder();
            // RTSEQ is computed inside the same INSERT as the table's highest RTSEQ plus one: 41
            // becomes 42, and an empty table gives COALESCE(NULL, 1) = 1.
            strSQL.AppendFormat("INSERT INTO {0} (RTGPTX, RTCDCSTAT, RTPBCT, RTBBRCD, RTSEQ) VALUES (@DOCUMENTDATA, @STATUS, @KIND, @KEY, (SELECT COALESCE(MAX(RTSEQ) + 1,1) FROM {0}))", configDatabaseIntegration.TableName);
            int intAdd = 0;
            IProvider objProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            string documentDataTruncated = databaseIntegration.DocumentData;
            // Text longer than 1500 characters is cut to its first 1500 (2000 characters keep 0 to
            // 1499); null passes through, and whitespace-only text is never cut, whatever its
            // length.
            if (!string.IsNullOrWhiteSpace(documentDataTruncated) && documentDataTruncated.Length > 1500)
                documentDataTruncated = documentDataTruncated.Substring(0, 1500);
            IDataParameter prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", documentDataTruncated, ParameterDirection.Input, DbType.String);
            IDataParameter prmStatus = objProvider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKind = objProvider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKey = objProvider.CreateParameter("@KEY", databaseIntegration.DocumentKey, ParameterDirection.Input, DbType.String);
            DataBaseParameters prmsInsertDatabaseIntegrationOutPut = new DataBaseParameters();
            prmsInsertDatabaseIntegrationOutPut.Add(prmDocumentdata);
            prmsInsertDatabaseIntegrationOutPut.Add(prmStatus);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKind);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKey);

            intAdd = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL.ToString(), prmsInsertDatabaseIntegrationOutPut);
            return intAdd;
        }
        /// <summary>
        /// Always stores binary, whatever the direction, and adds the input id; it uses the shared
        /// DatabaseContext provider instead of creating a new SQL Server one.
        /// </summary>
        public override int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder strSQL = new StringBuilder();
            int intAdd = 0;
            strSQL.Append("INSERT INTO ");
            strSQL.Append(configDatabaseIntegration.TableName);
            // {0} marks where the parameter prefix goes; the table name is appended before
            // formatting, so a brace in it would make string.Format throw FormatException.
            strSQL.Append(" (DOCUMENTDATA, STATUS, KIND, INPUTID) VALUES({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}INPUTID )");
            IProvider provider = DatabaseContext.Instance.Provider;
            // If the prefix is @, the placeholders become @DOCUMENTDATA, @STATUS, @KIND and
            // @INPUTID, matching the names given to the parameters below.
            string strSQLSecure = string.Format(strSQL.ToString(), dbProvider.DBParameterPrefix());
            IDataParameter prmDocumentdata = provider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData.ConvertStringByteArray(configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter prmStatus = provider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKind = provider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            // idInput is bound as Int64 into INPUTID.
            IDataParameter prmInputId = provider.CreateParameter("@INPUTID", databaseIntegration.idInput, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters prmsInsertDatabaseIntegrationOutPut = new DataBaseParameters
            {
                prmDocumentdata,
                prmStatus,
                prmKind,
                prmInputId
            };

            intAdd = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQLSecure, prmsInsertDatabaseIntegrationOutPut, false);
            return intAdd;
        }

        /// <summary>
        /// Same steps as the first AddDatabaseIntegration overload, with jobKey bound as a string
        /// into JOBKEY.
        /// </summary>
        public override int AddDatabaseIntegrationWS(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string jobKey)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, JOBKEY) VALUES (@DOCUMENTDATA, @STATUS, @KIND, @JOBKEY)", configDatabaseIntegration.TableName);
            int intAdd = 0;
            IProvider objProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            IDataParameter prmDocumentdata;
            if (type == DBIntegrationType.OutPut)
            {
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData.ConvertStringByteArray(configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            }
            else
            {
                // The same round trip as in the other overloads, again overwriting
                // databaseIntegration.DocumentData before it is bound as text.
                switch (configDatabaseIntegration.Encoding)
                {
                    case (int)EncodingDBType.UTF8:
                        byte[] bytesUTF8 = Encoding.UTF8.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.UTF8.GetString(bytesUTF8);
                        break;
                    case (int)EncodingDBType.WIN_1252:
                        byte[] bytesWin1252 = Encoding.Default.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.Default.GetString(bytesWin1252);
                        break;
                    case (int)EncodingDBType.ASCII:
                        byte[] bytesASCII = Encoding.ASCII.GetBytes(databaseIntegration.DocumentData);
                        databaseIntegration.DocumentData = Encoding.ASCII.GetString(bytesASCII);
                        break;
                }
                prmDocumentdata = objProvider.CreateParameter("@DOCUMENTDATA", databaseIntegration.DocumentData, ParameterDirection.Input, DbType.String);
            }
            IDataParameter prmStatus = objProvider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKind = objProvider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmKey = objProvider.CreateParameter("@JOBKEY", jobKey, ParameterDirection.Input, DbType.String);
            DataBaseParameters prmsInsertDatabaseIntegrationOutPut = new DataBaseParameters();
            prmsInsertDatabaseIntegrationOutPut.Add(prmDocumentdata);
            prmsInsertDatabaseIntegrationOutPut.Add(prmStatus);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKind);
            prmsInsertDatabaseIntegrationOutPut.Add(prmKey);

            // Returns the value ExecuteNonQuery reports for the single INSERT.
            intAdd = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL.ToString(), prmsInsertDatabaseIntegrationOutPut);
            return intAdd;
        }
    }
}

/*
 * Inserts an integration document into the table named by the configuration, using one of three
 * column sets. The first is DOCUMENTDATA, STATUS and KIND. The second adds INPUTID. The third adds
 * document key, protocol, return code and message, contingency flag, file name and IDINPUT. Each
 * method turns the document text into bytes with the configured encoding, adds parameters in
 * column order and runs one ExecuteNonQuery on the inherited connection and transaction, returning
 * its int result.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.MySql
{
    public class MySqlDBIntegrationDAOImpl : AbstractDBIntegrationDAOImpl
    {
        /// <summary>
        /// Parameters come from a new MySQL provider with ?-prefixed names that match the fixed
        /// placeholders in the INSERT. Status and kind are sent as Int16.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            string sqlInsert = string.Format("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND) VALUES (?DOCUMENTDATA, ?STATUS, ?KIND)", configDatabaseIntegration.TableName);

            var SQLProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.MySql);

            IDataParameter paramDocumentData = SQLProvider.CreateParameter("?DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter paramStatus = SQLProvider.CreateParameter("?STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramKind = SQLProvider.CreateParameter("?KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters sqlParams = new DataBaseParameters();
            sqlParams.Add(paramDocumentData);
            sqlParams.Add(paramStatus);
            sqlParams.Add(paramKind);

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsert, sqlParams, false);
        }

        /// <summary>
        /// The placeholders are written as {0}NAME and filled with dbProvider's prefix by
        /// string.Format. The parameters themselves are created through the shared DatabaseContext
        /// provider with ?-prefixed names, and idInput is bound as Int64.
        /// </summary>
        public override int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder sqlInsert = new StringBuilder();
            int result = 0;
            sqlInsert.Append("INSERT INTO ");
            sqlInsert.Append(configDatabaseIntegration.TableName);
            sqlInsert.Append(" (DOCUMENTDATA, STATUS, KIND, INPUTID) VALUES({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}INPUTID )");

            var provider = DatabaseContext.Instance.Provider;
            string sqlText = string.Format(sqlInsert.ToString(), dbProvider.DBParameterPrefix());

            IDataParameter paramDocumentData = provider.CreateParameter("?DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter paramStatus = provider.CreateParameter("?STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramKind = provider.CreateParameter("?KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramInputId = provider.CreateParameter("?INPUTID", databaseIntegration.idInput, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters sqlParams = new DataBaseParameters
            {
                paramDocumentData,
                paramStatus,
                paramKind,
                paramInputId
            };

            result = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlText, sqlParams, false);

            return result;
        }

        /// <summary>
        /// Maps the VO to ten columns: NProt to PROTOCOL, CStat to CODRETURN as Int16,
        /// MsgDescripton to MSGRETURN, IsContingency to CONTINGENCY as Boolean, and idInput to
        /// IDINPUT as Int64. DOCUMENTDATA is Binary, STATUS and KIND are Int16, and the rest are
        /// strings.
        /// </summary>
        public override int AddDatabaseIntegrationEAC(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            string sqlInsert = string.Format("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY, PROTOCOL, CODRETURN, MSGRETURN, CONTINGENCY, FILENAME, IDINPUT) VALUES (?DOCUMENTDATA, ?STATUS, ?KIND, ?DOCUMENTKEY, ?PROTOCOL, ?CODRETURN, ?MSGRETURN, ?CONTINGENCY, ?FILENAME, ?IDINPUT)", configDatabaseIntegration.TableName);

            var SQLProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.MySql);

            IDataParameter paramDocumentData = SQLProvider.CreateParameter("?DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter paramStatus = SQLProvider.CreateParameter("?STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramKind = SQLProvider.CreateParameter("?KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramDocumentKey = SQLProvider.CreateParameter("?DOCUMENTKEY", databaseIntegration.DocumentKey, ParameterDirection.Input, DbType.String);
            IDataParameter paramProtocol = SQLProvider.CreateParameter("?PROTOCOL", databaseIntegration.NProt, ParameterDirection.Input, DbType.String);
            IDataParameter paramCodReturn = SQLProvider.CreateParameter("?CODRETURN", databaseIntegration.CStat, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramMsgReturn = SQLProvider.CreateParameter("?MSGRETURN", databaseIntegration.MsgDescripton, ParameterDirection.Input, DbType.String);
            IDataParameter paramContingency = SQLProvider.CreateParameter("?CONTINGENCY", databaseIntegration.IsContingency, ParameterDirection.Input, DbType.Boolean);
            IDataParameter paramFileName = SQLProvider.CreateParameter("?FILENAME", databaseIntegration.FileName, ParameterDirection.Input, DbType.String);
            IDataParameter paramInputId = SQLProvider.CreateParameter("?IDINPUT", databaseIntegration.idInput, ParameterDirection.Input, DbType.Int64);

            // Parameters are added in the same order as the column list.
            DataBaseParameters sqlParams = new DataBaseParameters();
            sqlParams.Add(paramDocumentData);
            sqlParams.Add(paramStatus);
            sqlParams.Add(paramKind);
            sqlParams.Add(paramDocumentKey);
            sqlParams.Add(paramProtocol);
            sqlParams.Add(paramCodReturn);
            sqlParams.Add(paramMsgReturn);
            sqlParams.Add(paramContingency);
            sqlParams.Add(paramFileName);
            sqlParams.Add(paramInputId);

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsert, sqlParams, false);
        }
    }
}

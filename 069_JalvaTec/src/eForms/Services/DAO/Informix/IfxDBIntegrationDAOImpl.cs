/*
 * Writes rows into a configured integration table on Informix. Each method builds an INSERT whose
 * table name comes from the DatabaseIntegrationVO configuration and whose placeholders use the
 * provider's parameter prefix. It converts the document text to bytes with the configured encoding
 * and runs the statement on the base class's dbConnection and dbTransaction, so the insert joins
 * whatever transaction the caller opened. The overloads differ in which extra columns they fill:
 * none, DOCUMENTKEY, or DOCUMENTKEY plus CONTROLID. The central variant adds INPUTID instead. Each
 * method returns the count reported by ExecuteNonQuery.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System.Data;
using System.Text;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDBIntegrationDAOImpl : AbstractDBIntegrationDAOImpl
    {
        /// <summary>
        /// Inserts DOCUMENTDATA, STATUS and KIND. The parameter objects come from a fresh Informix
        /// provider, but execution uses the inherited connection and transaction, so the insert
        /// commits or rolls back with them.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            StringBuilder sb = new StringBuilder();
            // {0} is the table name and {1} is the parameter prefix, repeated before each column
            // name so that every value is bound rather than written into the SQL.
            sb.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND) VALUES ({1}DOCUMENTDATA, {1}STATUS, {1}KIND)", configDatabaseIntegration.TableName, dbProvider.DBParameterPrefix());
            string strSql = sb.ToString();
            int iResult = 0;
            IProvider db = DatabaseContext.Instance.GetNewProvider(DBProviders.Informix);
            // DocumentData is stored as bytes encoded with the configured Encoding, so reading it
            // back needs the same encoding.
            IDataParameter param1 = db.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter param2 = db.CreateParameter("STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int32);
            IDataParameter param3 = db.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int32);
            DataBaseParameters array = new DataBaseParameters();
            // Parameters are added in the same order as the VALUES list; keep the two aligned when
            // adding a column.
            array.Add(param1);
            array.Add(param2);
            array.Add(param3);
            iResult = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql, array, false);
            return iResult;
        }

        /// <summary>
        /// Inserts into the central table with an extra INPUTID taken from idInput. Unlike the
        /// other methods, it takes parameters from the shared DatabaseContext provider and encodes
        /// with EncodingType through ConvertStringByteArray.
        /// </summary>
        public override int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder sb = new StringBuilder();
            int iResult = 0;
            sb.Append("INSERT INTO ");
            sb.Append(configDatabaseIntegration.TableName);
            sb.Append(" (DOCUMENTDATA, STATUS, KIND, INPUTID) VALUES({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}INPUTID )");

            IProvider db = DatabaseContext.Instance.Provider;
            // The table name is appended before string.Format runs, and only the {0} placeholders
            // are replaced, each with the parameter prefix.
            string sql = string.Format(sb.ToString(), dbProvider.DBParameterPrefix());
            IDataParameter param1 = db.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            // STATUS and KIND are bound as Int16 here, while the other insert methods bind them as
            // Int32.
            IDataParameter param2 = db.CreateParameter("STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter param3 = db.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter param4 = db.CreateParameter("INPUTID", databaseIntegration.idInput, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters array = new DataBaseParameters
            {
                param1,
                param2,
                param3,
                param4
            };

            iResult = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, array, false);

            return iResult;
        }

        /// <summary>
        /// Same insert as the three-column overload plus DOCUMENTKEY, which is bound as a string
        /// from the documentKey argument.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY) VALUES ({1}DOCUMENTDATA, {1}STATUS, {1}KIND, {1}DOCUMENTKEY)", configDatabaseIntegration.TableName, dbProvider.DBParameterPrefix());
            string strSql = sb.ToString();
            int iResult = 0;
            IProvider db = DatabaseContext.Instance.GetNewProvider(DBProviders.Informix);
            IDataParameter param1 = db.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter param2 = db.CreateParameter("STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int32);
            IDataParameter param3 = db.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int32);
            IDataParameter param4 = db.CreateParameter("DOCUMENTKEY", documentKey, ParameterDirection.Input, DbType.String);
            DataBaseParameters array = new DataBaseParameters();
            array.Add(param1);
            array.Add(param2);
            array.Add(param3);
            array.Add(param4);
            iResult = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql, array, false);
            return iResult;
        }

        /// <summary>
        /// Extends the DOCUMENTKEY overload with CONTROLID, also bound as a string, giving five
        /// parameters in VALUES order.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey, string controlId)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY, CONTROLID) VALUES ({1}DOCUMENTDATA, {1}STATUS, {1}KIND, {1}DOCUMENTKEY, {1}CONTROLID)", configDatabaseIntegration.TableName, dbProvider.DBParameterPrefix());
            string strSql = sb.ToString();
            int iResult = 0;
            IProvider db = DatabaseContext.Instance.GetNewProvider(DBProviders.Informix);
            IDataParameter param1 = db.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter param2 = db.CreateParameter("STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int32);
            IDataParameter param3 = db.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int32);
            IDataParameter param4 = db.CreateParameter("DOCUMENTKEY", documentKey, ParameterDirection.Input, DbType.String);
            IDataParameter param5 = db.CreateParameter("CONTROLID", controlId, ParameterDirection.Input, DbType.String);
            DataBaseParameters array = new DataBaseParameters();
            array.Add(param1);
            array.Add(param2);
            array.Add(param3);
            array.Add(param4);
            array.Add(param5);
            iResult = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql, array, false);
            return iResult;
        }
    }
}

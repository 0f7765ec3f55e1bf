/*
 * Inserts documents into a DB2 integration table named by the DatabaseIntegrationVO configuration.
 * The document text is turned into bytes with the configured encoding and stored as binary,
 * together with its status and kind. AddDatabaseIntegration writes those three columns, and
 * AddDatabaseIntegrationCentral also writes INPUTID from the data object's idInput. Both run on
 * the inherited connection and transaction and return the row count from ExecuteNonQuery.
 */
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System.Data;

namespace JalvaTec.Services.DAO.DB2
{
    public class DB2DBIntegrationDAOImpl : AbstractDBIntegrationDAOImpl
    {
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            // The table name comes from configuration text, and the VALUES use fixed @ markers
            // that match the parameter names created below.
            var sql = $"INSERT INTO {configDatabaseIntegration.TableName} (DOCUMENTDATA, STATUS, KIND) VALUES (@DOCUMENTDATA, @STATUS, @KIND)";
            // The parameters are made by a separately obtained provider and added to a collection
            // built without one.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);

            IDataParameter documentDataParameter = provider.CreateParameter("@DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = provider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = provider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(documentDataParameter);
            parameters.Add(statusParameter);
            parameters.Add(kindParameter);

            int result = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            return result;
        }

        public override int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder sql = new StringBuilder();
            int result = 0;
            sql.Append("INSERT INTO ");
            sql.Append(configDatabaseIntegration.TableName);
            // The {0} markers are filled with dbProvider's prefix in sql2, while the parameter
            // objects below keep their @ names.
            sql.Append(" (DOCUMENTDATA, STATUS, KIND, INPUTID) VALUES({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}INPUTID )");
            IProvider provider = DatabaseContext.Instance.Provider;
            var sql2 = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            IDataParameter documentDataParameter = provider.CreateParameter("@DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = provider.CreateParameter("@STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = provider.CreateParameter("@KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            // idInput is sent into INPUTID as a 64-bit integer.
            IDataParameter idInput = provider.CreateParameter("@INPUTID", databaseIntegration.idInput, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(documentDataParameter);
            parameters.Add(statusParameter);
            parameters.Add(kindParameter);
            parameters.Add(idInput);

            // Returns the affected row count, which is 1 for a single successful insert.
            result = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql2, parameters, false);
            return result;
        }
    }
}

/*
 * Inserts one document row into an Oracle integration table whose name comes from the
 * configuration object, using the connection and transaction held by the base class. Each method
 * builds an INSERT with named bind parameters, converts the document text to bytes with the
 * configured encoding, and binds those bytes as binary. Each returns the affected row count
 * reported by ExecuteNonQuery. The methods differ in the extra columns they fill: fiscal document
 * fields, an input ID, a document key, a job key, or a document key together with a control ID.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System.Data;
using System.Text;

namespace JalvaTec.Services.DAO.Oracle
{
    public class OracleDBIntegrationDAOImpl : AbstractDBIntegrationDAOImpl
    {
        /// <summary>
        /// Writes eight columns: the document bytes; status and kind as Int16; the document number
        /// as Int32; the series as Int16; the emission date as DateTime; and both CNPJ values as
        /// Int64. The issuer CNPJ comes from CNPJNullable and the recipient CNPJ from CNPJDest.
        /// </summary>
        public override int AddDatabaseIntegrationVelretia(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder stringSql = new StringBuilder();
            // AppendFormat fills in only the table name; the ':' placeholders are literal text
            // that the parameter names below must match exactly.
            stringSql.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTNUMBER, SERIE, EMISSIONDATE, CNPJEMIT, CNPJDEST) VALUES (:DOCUMENTDATA, :STATUS, :KIND, :DOCUMENTNUMBER, :SERIE, :EMISSIONDATE, :CNPJEMIT, :CNPJDEST)", configDatabaseIntegration.TableName);

            string sql = stringSql.ToString();
            int retorno = 0;

            // A new Oracle provider is requested on each call just to build the parameters, and
            // every name keeps the ':' prefix used in the SQL.
            IProvider ProviderNew = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);
            // The text is turned into bytes by uUtil using configDatabaseIntegration.Encoding
            // before it is bound as Binary.
            IDataParameter documentData = ProviderNew.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = ProviderNew.CreateParameter(":STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = ProviderNew.CreateParameter(":KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter documentNumberparameter = ProviderNew.CreateParameter(":DOCUMENTNUMBER", databaseIntegration.documentNumber, ParameterDirection.Input, DbType.Int32);
            IDataParameter serieParameter = ProviderNew.CreateParameter(":SERIE", databaseIntegration.serie, ParameterDirection.Input, DbType.Int16);
            IDataParameter emissionDateParameter = ProviderNew.CreateParameter(":EMISSIONDATE", databaseIntegration.EmissionDate, ParameterDirection.Input, DbType.DateTime);
            IDataParameter cnpjEmitParameter = ProviderNew.CreateParameter(":CNPJEMIT", databaseIntegration.CNPJNullable, ParameterDirection.Input, DbType.Int64);
            IDataParameter cnpjDestParameter = ProviderNew.CreateParameter(":CNPJDEST", databaseIntegration.CNPJDest, ParameterDirection.Input, DbType.Int64);

            // Parameters are added in the same order as the VALUES list; keep the two aligned when
            // adding a column.
            DataBaseParameters param = new DataBaseParameters();
            param.Add(documentData);
            param.Add(statusParameter);
            param.Add(kindParameter);
            param.Add(documentNumberparameter);
            param.Add(serieParameter);
            param.Add(emissionDateParameter);
            param.Add(cnpjEmitParameter);
            param.Add(cnpjDestParameter);

            // Runs with dbTransaction, so the insert belongs to whatever transaction the base
            // class currently holds.
            retorno = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
            return retorno;
        }

        /// <summary>
        /// Writes the document with status, kind and the source input ID, bound as Int64. Unlike
        /// the other inserts, the SQL takes its parameter prefix from dbProvider through
        /// string.Format. The parameters come from the shared DatabaseContext provider rather than
        /// a new one. The bytes come from ConvertStringByteArray using EncodingType.
        /// </summary>
        public override int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder stringSql = new StringBuilder();
            int retorno = 0;

            stringSql.Append("INSERT INTO ");
            stringSql.Append(configDatabaseIntegration.TableName);
            // Each {0} marks where string.Format below inserts the provider's parameter prefix; a
            // literal brace added to this text would have to be doubled.
            stringSql.Append(" (DOCUMENTDATA, STATUS, KIND, INPUTID) VALUES({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}INPUTID )");

            IProvider provider = DatabaseContext.Instance.Provider;
            // After formatting, each placeholder reads prefix plus name, such as the prefix
            // followed by DOCUMENTDATA, matching the ':'-named parameters only when the prefix is
            // ':'.
            string sql = string.Format(stringSql.ToString(), dbProvider.DBParameterPrefix());
            IDataParameter documentData = provider.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData, configDatabaseIntegration.EncodingType), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = provider.CreateParameter(":STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = provider.CreateParameter(":KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter inputIDParameter = provider.CreateParameter(":INPUTID", databaseIntegration.idInput, ParameterDirection.Input, DbType.Int64);

            // The collection initializer calls Add for each parameter in VALUES-list order.
            DataBaseParameters param = new DataBaseParameters(){documentData, statusParameter, kindParameter,inputIDParameter};

            retorno = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
            return retorno;
        }
        /// <summary>
        /// The base form: writes only the document bytes, status and kind. The overloads below
        /// extend it with one or two extra string columns.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            StringBuilder stringSql = new StringBuilder();
            stringSql.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND) VALUES (:DOCUMENTDATA, :STATUS, :KIND)", configDatabaseIntegration.TableName);

            string sql = stringSql.ToString();
            int retorno = 0;

            // Same parameter setup as the other inserts: a fresh Oracle provider, ':'-prefixed
            // names, and Encoding-based byte conversion.
            IProvider ProviderNew = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);
            IDataParameter documentData = ProviderNew.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = ProviderNew.CreateParameter(":STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = ProviderNew.CreateParameter(":KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters param = new DataBaseParameters();
            param.Add(documentData);
            param.Add(statusParameter);
            param.Add(kindParameter);

            retorno = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
            return retorno;
        }

        /// <summary>
        /// Adds a DOCUMENTKEY column to the three-column insert, bound as a string exactly as
        /// passed.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey)
        {
            StringBuilder stringSql = new StringBuilder();
            stringSql.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY) VALUES (:DOCUMENTDATA, :STATUS, :KIND, :DOCUMENTKEY)", configDatabaseIntegration.TableName);

            string sql = stringSql.ToString();
            int retorno = 0;

            IProvider ProviderNew = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);
            IDataParameter documentData = ProviderNew.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = ProviderNew.CreateParameter(":STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = ProviderNew.CreateParameter(":KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter documentKeyParameter = ProviderNew.CreateParameter(":DOCUMENTKEY", documentKey, ParameterDirection.Input, DbType.String);

            DataBaseParameters param = new DataBaseParameters();
            param.Add(documentData);
            param.Add(statusParameter);
            param.Add(kindParameter);
            param.Add(documentKeyParameter);

            retorno = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
            return retorno;
        }

        /// <summary>
        /// Adds a JOBKEY column to the three-column insert. The key is bound as a string as passed,
        /// with no case change applied here.
        /// </summary>
        public override int AddDatabaseIntegrationWS(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string jobKey)
        {
            StringBuilder stringSql = new StringBuilder();
            stringSql.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, JOBKEY) VALUES (:DOCUMENTDATA, :STATUS, :KIND, :JOBKEY)", configDatabaseIntegration.TableName);

            string sql = stringSql.ToString();
            int retorno = 0;

            IProvider ProviderNew = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);
            IDataParameter documentData = ProviderNew.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = ProviderNew.CreateParameter(":STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = ProviderNew.CreateParameter(":KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter jobKeyParameter = ProviderNew.CreateParameter(":JOBKEY", jobKey, ParameterDirection.Input, DbType.String);

            DataBaseParameters param = new DataBaseParameters();
            param.Add(documentData);
            param.Add(statusParameter);
            param.Add(kindParameter);
            param.Add(jobKeyParameter);

            retorno = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
            return retorno;
        }
        /// <summary>
        /// Adds both DOCUMENTKEY and CONTROLID, each bound as a string, to the three-column insert;
        /// it is the widest of the keyed variants.
        /// </summary>
        public override int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey, string controlId)
        {
            StringBuilder stringSql = new StringBuilder();
            stringSql.AppendFormat("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTKEY, CONTROLID) VALUES (:DOCUMENTDATA, :STATUS, :KIND, :DOCUMENTKEY, :CONTROLID)", configDatabaseIntegration.TableName);

            string sql = stringSql.ToString();
            int retorno = 0;

            IProvider ProviderNew = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);
            IDataParameter documentData = ProviderNew.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = ProviderNew.CreateParameter(":STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter kindParameter = ProviderNew.CreateParameter(":KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter documentKeyParameter = ProviderNew.CreateParameter(":DOCUMENTKEY", documentKey, ParameterDirection.Input, DbType.String);
            IDataParameter controlIdParameter = ProviderNew.CreateParameter(":CONTROLID", controlId, ParameterDirection.Input, DbType.String);

            // Order follows the VALUES list: data, status, kind, document key, control ID.
            DataBaseParameters param = new DataBaseParameters();
            param.Add( documentData);
            param.Add( statusParameter);
            param.Add( kindParameter);
            param.Add( documentKeyParameter);
            param.Add(controlIdParameter);

            retorno = DataBaseHelper.ExecuteNonQuery( dbConnection, dbTransaction, CommandType.Text, sql, param, false);
            return retorno;
        }

    }

}

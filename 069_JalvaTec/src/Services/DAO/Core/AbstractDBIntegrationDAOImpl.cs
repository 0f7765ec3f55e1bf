using System;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using System.Data;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using System.Text;
using JalvaTec.Util;
using System.Linq;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Base for the integration table layouts. Writes use the inherited dbProvider, dbConnection
    /// and dbTransaction. The virtual insert overloads throw here, so only a derived class that
    /// overrides them can perform those inserts.
    /// </summary>
    public abstract class AbstractDBIntegrationDAOImpl : AbstractDAOImpl, IDatabaseIntegrationDAO
    {

        /// <summary>
        /// Default database provider to be used
        /// </summary>
        protected IProvider _defaultProvider;

        /// <summary>
        /// Default database provider to be used
        /// </summary>
        public IProvider DefaultProvider
        {
            get { return _defaultProvider; }
            set { _defaultProvider = value; }
        }

        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <param name="type">Tipo do documento que se prentede inserir</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            throw new Exception("Method or operation is not implemented");
        }

        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <param name="type">Tipo do documento que se prentede inserir</param>
        /// <param name="documentKey">Id a ser inserido na tabale de retorno, quando a mesma existir</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey)
        {
            throw new Exception("Method or operation is not implemented");
        }

        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <param name="type">Tipo do documento que se prentede inserir</param>
        /// <param name="documentKey">Id a ser inserido na tabale de retorno, quando a mesma existir</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey,string controlId)
        {
            throw new Exception("Method or operation is not implemented");
        }

        /// <summary>
        /// O método efetua inserção da assinatura Digital utilizada para assinar um documento;
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <param name="type">Tipo do documento que se prentede inserir</param>
        /// <returns></returns>
        public int AddDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            StringBuilder query;

            query = new StringBuilder();
            query.Append("INSERT INTO ");
            query.Append(configDatabaseIntegration.TableName);
            query.Append(" (DOCUMENTDATA, STATUS, KIND, CNPJ) VALUES({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}CNPJ )");

            // {0} becomes the provider's parameter prefix, so the same text works across
            // providers. The table name is appended as text because a table name cannot be bound
            // as a parameter.
            string finalQuery = string.Format(query.ToString(), dbProvider.DBParameterPrefix());

            IDataParameter paramData;
            switch (type)
            {
                case DBIntegrationType.OutPut:
                    // OutPut documents are stored as bytes converted from the string. Other types
                    // bind the string itself.
                    paramData = dbProvider.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData), ParameterDirection.Input, DbType.Binary);
                    break;
                default:
                    paramData = dbProvider.CreateParameter("DOCUMENTDATA", databaseIntegration.DocumentData, ParameterDirection.Input, DbType.String);
                    break;
            }

            IDataParameter paramStatus = dbProvider.CreateParameter("STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramKind = dbProvider.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            // CNPJ is bound as a number, so any formatting characters must already be removed.
            IDataParameter paramCnpj = dbProvider.CreateParameter("CNPJ", databaseIntegration.CNPJ, ParameterDirection.Input, DbType.Int64);
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(paramData);
            dbParameters.Add(paramStatus);
            dbParameters.Add(paramKind);
            dbParameters.Add(paramCnpj);

            // Runs on the inherited connection inside dbTransaction and returns the rows inserted.
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, finalQuery, dbParameters, false);
        }

        /// <summary>
        /// O método efetua atualização da assinatura Digital utilizada para assinar um documento;
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <param name="type">Tipo do documento que se prentede inserir</param>
        /// <returns></returns>
        public int UpdateDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            StringBuilder query;

            query = new StringBuilder();
            query.Append("UPDATE ");
            query.Append(configDatabaseIntegration.TableName);

            // Each signed kind replaces a row waiting in a paired kind. Kind 3 matches rows with
            // KIND 5, kinds 1 and 2 match KIND 4, and every other kind matches KIND 0. The matched
            // row gets status 1 and takes the new KIND, so repeating the call for the same key
            // finds no row.
            if (databaseIntegration.Kind == 3)
                query.Append(" SET status = 1, DOCUMENTDATA = {0}DOCUMENTDATA, KIND = {0}KIND WHERE P1 = {0}P1 AND P2 = {0}P2 AND P3 = {0}P3 AND KIND = 5"); // Voucher Assinado 
            else if (databaseIntegration.Kind == 1 || databaseIntegration.Kind == 2)
                query.Append(" SET status = 1, DOCUMENTDATA = {0}DOCUMENTDATA, KIND = {0}KIND WHERE P1 = {0}P1 AND P2 = {0}P2 AND P3 = {0}P3 AND KIND = 4"); //DPEC Assinado
            else
                query.Append(" SET status = 1, DOCUMENTDATA = {0}DOCUMENTDATA, KIND = {0}KIND WHERE P1 = {0}P1 AND P2 = {0}P2 AND P3 = {0}P3 AND KIND = 0"); // Documento Normal

            // The prefix comes from dbProvider, while the parameters below are created by the
            // DatabaseContext provider.
            string finalQuery = string.Format(query.ToString(), dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;

            IDataParameter paramData;
            switch (type)
            {
                case DBIntegrationType.OutPut:
                    paramData = provider.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData), ParameterDirection.Input, DbType.Binary);
                    break;
                default:
                    paramData = provider.CreateParameter("DOCUMENTDATA", databaseIntegration.DocumentData, ParameterDirection.Input, DbType.String);
                    break;
            }

            long p1 = 0, p2 = 0, p3 = 0;
            // The key is split into three numbers for the P1, P2 and P3 columns. A 44-character
            // key splits 17 + 17 + 10, at offsets 0, 17 and 34, and 17 digits fit in an Int64. Any
            // other length splits 9 + 9 + 17 and needs at least 35 characters. A null key throws
            // on Length, and non-digit characters make Convert.ToInt64 throw FormatException.
            if (databaseIntegration.DocumentKey.Length == 44)
            {
                p1 = Convert.ToInt64(databaseIntegration.DocumentKey.Substring(0, 17));
                p2 = Convert.ToInt64(databaseIntegration.DocumentKey.Substring(17, 17));
                p3 = Convert.ToInt64(databaseIntegration.DocumentKey.Substring(34, 10));
            }
            else
            {
                p1 = Convert.ToInt64(databaseIntegration.DocumentKey.Substring(0, 9));
                p2 = Convert.ToInt64(databaseIntegration.DocumentKey.Substring(9, 9));
                p3 = Convert.ToInt64(databaseIntegration.DocumentKey.Substring(18, 17));
            }

            IDataParameter paramKind = provider.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramP1 = provider.CreateParameter("P1", p1, ParameterDirection.Input, DbType.Int64);
            IDataParameter paramP2 = provider.CreateParameter("P2", p2, ParameterDirection.Input, DbType.Int64);
            IDataParameter paramP3 = provider.CreateParameter("P3", p3, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(paramData);
            dbParameters.Add(paramKind);
            dbParameters.Add(paramP1);
            dbParameters.Add(paramP2);
            dbParameters.Add(paramP3);

            // Returns the number of rows matched by key and waiting kind. The result is 0 when no
            // such row exists.
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, finalQuery, dbParameters, false);
        }

        /// <summary>
        /// Método responsável por efetuar uma busca na tabela passada para validação 
        /// de acesso.
        /// </summary>
        /// <param name="configDatabaseIntegration">
        /// Objeto de configuração da integração 
        /// com o Database, contendo as informações a respeito da tabela de saida
        /// </param>
        /// <returns></returns>
        public virtual bool CheckConnection(DatabaseIntegrationVO configDatabaseIntegration)
        {
            StringBuilder sqlQuery = new StringBuilder("SELECT COUNT(*) FROM ");
            sqlQuery.Append(configDatabaseIntegration.TableName);

            bool retorno = true;

            try
            {
                // Only reachability matters, so the count is discarded. Any failure reaches the
                // caller, and reaching the return means the table answered. This query runs
                // without dbTransaction.
                DataBaseHelper.ExecuteScalar(this.dbConnection, CommandType.Text, sqlQuery.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return retorno;

        }


        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegrationADM(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            throw new Exception("Method or operation is not implemented");
        }

        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            throw new Exception("Method or operation is not implemented");
        }


        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public int AddDatabaseIntegrationDiplomata(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            string insertSQL =
                @"INSERT INTO {1} 
                               (DOCUMENTDATA, STATUS , KIND, ID, CHAVE_NFE, COD_RETORNO_NFE, NUM_PROTOCOLO)
                           VALUES
                               ({0}DOCUMENTDATA, {0}STATUS , {0}KIND, {0}ID, {0}CHAVE_NFE, {0}COD_RETORNO_NFE, {0}NUM_PROTOCOLO)";

            // {0} is the parameter prefix and {1} is the configured table name.
            insertSQL = string.Format(insertSQL, dbProvider.DBParameterPrefix(), configDatabaseIntegration.TableName);

            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
            // The document is always stored in binary form in this layout.
            dbParameters.Add("DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData));
            dbParameters.Add("STATUS", databaseIntegration.Status);
            dbParameters.Add("KIND", databaseIntegration.Kind);

            // GetHashCode on these enum values gives their underlying integer, which is compared
            // with Kind. Only Send, DPEC, Related, Event, ProcEvent and EPEC carry the record id.
            // All other kinds store NULL in ID.
            if (databaseIntegration.Kind == OutputKind.Send.GetHashCode() || databaseIntegration.Kind == OutputKind.DPEC.GetHashCode()
                || databaseIntegration.Kind == OutputKind.Related.GetHashCode() || databaseIntegration.Kind == OutputKind.Event.GetHashCode() || databaseIntegration.Kind == OutputKind.ProcEvent.GetHashCode() || databaseIntegration.Kind == OutputKind.EPEC.GetHashCode())
            {
                dbParameters.Add("ID", databaseIntegration.DiplomataRecordId);
            }
            else
            {
                // DBNull.Value is passed so that the column gets SQL NULL.
                dbParameters.Add("ID", DBNull.Value);
            }

            dbParameters.Add("CHAVE_NFE", databaseIntegration.DocumentKey);

            // Print and Related rows carry no return code or protocol, so both columns are NULL.
            if (databaseIntegration.Kind != OutputKind.Print.GetHashCode() && databaseIntegration.Kind != OutputKind.Related.GetHashCode())
            {
                dbParameters.Add("COD_RETORNO_NFE", databaseIntegration.CStat);
                // An event without a protocol stores NULL rather than an empty string. Other kinds
                // pass NProt through unchanged.
                if ((databaseIntegration.Kind == OutputKind.Event.GetHashCode() || databaseIntegration.Kind == OutputKind.ProcEvent.GetHashCode())
                    && String.IsNullOrEmpty(databaseIntegration.NProt))
                {
                    dbParameters.Add("NUM_PROTOCOLO", DBNull.Value);
                }
                else
                {
                    dbParameters.Add("NUM_PROTOCOLO", databaseIntegration.NProt);
                }
            }
            else
            {
                dbParameters.Add("COD_RETORNO_NFE", DBNull.Value);
                dbParameters.Add("NUM_PROTOCOLO", DBNull.Value);
            }

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertSQL, dbParameters, false);
        }


        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegrationEAC(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            // Always routes through the OutPut insert, so the document is stored as bytes. In this
            // class that call throws unless a derived class overrides it.
            return AddDatabaseIntegration(databaseIntegration, configDatabaseIntegration, DBIntegrationType.OutPut);
        }

        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegrationNissei(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            throw new Exception("Method or operation is not implemented");
        }

        /// <summary>
        /// Routes through the OutPut insert, as AddDatabaseIntegrationEAC does.
        /// </summary>
        public virtual int AddDatabaseIntegrationZalsavik(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            return AddDatabaseIntegration(databaseIntegration, configDatabaseIntegration, DBIntegrationType.OutPut);
        }

        /// <summary>
        /// Also stores document number, series, emission date and both CNPJ values (bound as Int64).
        /// </summary>
        public virtual int AddDatabaseIntegrationVelretia(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            string sql = string.Format("INSERT INTO {0} (DOCUMENTDATA, STATUS, KIND, DOCUMENTNUMBER, SERIE, EMISSIONDATE, CNPJEMIT, CNPJDEST) VALUES ({1}DOCUMENTDATA, {1}STATUS, {1}KIND, {1}DOCUMENTNUMBER, {1}SERIE, {1}EMISSIONDATE, {1}CNPJEMIT, {1}CNPJDEST)",
                configDatabaseIntegration.TableName, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters();
            param.Add(dbProvider.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringToByteArrayByEncoding(databaseIntegration.DocumentData, configDatabaseIntegration.Encoding), ParameterDirection.Input, DbType.Binary));
            param.Add(dbProvider.CreateParameter("STATUS", databaseIntegration.Status, ParameterDirection.Input, DbType.Int16));
            param.Add(dbProvider.CreateParameter("KIND", databaseIntegration.Kind, ParameterDirection.Input, DbType.Int16));
            param.Add(dbProvider.CreateParameter("DOCUMENTNUMBER", databaseIntegration.documentNumber, ParameterDirection.Input, DbType.Int32));
            param.Add(dbProvider.CreateParameter("SERIE", databaseIntegration.serie, ParameterDirection.Input, DbType.Int16));
            param.Add(dbProvider.CreateParameter("EMISSIONDATE", databaseIntegration.EmissionDate, ParameterDirection.Input, DbType.DateTime));
            param.Add(dbProvider.CreateParameter("CNPJEMIT", databaseIntegration.CNPJNullable, ParameterDirection.Input, DbType.Int64));
            param.Add(dbProvider.CreateParameter("CNPJDEST", databaseIntegration.CNPJDest, ParameterDirection.Input, DbType.Int64));

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// O método efetua a inserção do Documento Enviado para a Tabela TDOCDATAOUT
        /// </summary>
        /// <param name="databaseIntegration">Objeto contendo os dados da integração com database para envio</param>
        /// <param name="type">Tipo do documento que se prentede inserir</param>
        /// <param name="jobKey">Parâmetro que terá o valor referente ao Job para envio do documento ao banco</param>
        /// <returns>Número de Linhas Afetadas</returns>
        public virtual int AddDatabaseIntegrationWS(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string jobKey)
        {
            throw new Exception("Method or operation is not implemented");
        }

        public int AddDatabaseIntegrationNfeBrasil(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            // {0} is the parameter prefix and {1} is the configured table name.
            string insertSQL = string.Format(
                "INSERT INTO {1} (DOCUMENTDATA, STATUS, KIND, CSTAT, NREC, TPEVENT, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3) VALUES ({0}DOCUMENTDATA, {0}STATUS, {0}KIND, {0}CSTAT, {0}NREC, {0}TPEVENT, {0}DOCUMENTKEY1, {0}DOCUMENTKEY2, {0}DOCUMENTKEY3)",
                dbProvider.DBParameterPrefix(), configDatabaseIntegration.TableName);

            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
            // The document is always stored in binary form in this layout.
            dbParameters.Add("DOCUMENTDATA", uUtil.ConvertStringByteArray(databaseIntegration.DocumentData));
            dbParameters.Add("STATUS", databaseIntegration.Status);
            dbParameters.Add("KIND", databaseIntegration.Kind);
            // A receipt number of 0 or less is stored as NULL.
            if (databaseIntegration.nRec > 0) dbParameters.Add("NREC", databaseIntegration.nRec);
            else dbParameters.Add("NREC", DBNull.Value);

            // A null, empty or whitespace-only event type is stored as NULL.
            if (!string.IsNullOrWhiteSpace(databaseIntegration.EventType)) dbParameters.Add("TPEVENT", databaseIntegration.EventType);
            else dbParameters.Add("TPEVENT", DBNull.Value);

            // A status code of 0 or less is stored as NULL.
            if (databaseIntegration.CStat > 0) dbParameters.Add("CSTAT", databaseIntegration.CStat);
            else dbParameters.Add("CSTAT", DBNull.Value);


            // The length is tested after RemoveDocumentKeyPrefix. A 44-character key splits 18 +
            // 18 + 8 and a 41-character key splits 18 + 18 + 5. The third part is bound as Int32,
            // which holds up to 8 digits because 99,999,999 is below Int32.MaxValue. A null key or
            // any other length stores NULL in all three columns.
            string documentKey = databaseIntegration.DocumentKey?.RemoveDocumentKeyPrefix();
            if (documentKey != null && documentKey.Length == 44)
            {
                dbParameters.Add("DOCUMENTKEY1", Convert.ToInt64(documentKey.Substring(0, 18)));
                dbParameters.Add("DOCUMENTKEY2", Convert.ToInt64(documentKey.Substring(18, 18)));
                dbParameters.Add("DOCUMENTKEY3", Convert.ToInt32(documentKey.Substring(36, 8)));
            }
            else if (documentKey != null && documentKey.Length == 41)
            {
                dbParameters.Add("DOCUMENTKEY1", Convert.ToInt64(documentKey.Substring(0, 18)));
                dbParameters.Add("DOCUMENTKEY2", Convert.ToInt64(documentKey.Substring(18, 18)));
                dbParameters.Add("DOCUMENTKEY3", Convert.ToInt32(documentKey.Substring(36, 5)));
            }
            else
            {
                dbParameters.Add("DOCUMENTKEY1", DBNull.Value);
                dbParameters.Add("DOCUMENTKEY2", DBNull.Value);
                dbParameters.Add("DOCUMENTKEY3", DBNull.Value);
            }

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertSQL, dbParameters, false);
        }

        /// <summary>
        /// Método responsável por retornar a JobKey de uma integração de um billing job (envio de documentos para central).
        /// </summary>
        /// <param name="jobId">Id do Job</param>
        /// <returns>JobKey correspondente ao Id informado</returns>
        public string GetJobKey(int jobId)
        {
            // The job table name is fixed, unlike the integration tables, which come from the
            // configuration.
            string selectQuery = string.Format("SELECT JOBKEY FROM TBNDDJOB WHERE ID = {0}JOBID", dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
            dbParameters.Add("JOBID", jobId);

            // A null or DBNull scalar becomes an empty string through Convert.ToString, so this
            // method does not return null when no job has the id.
            string jobKey = Convert.ToString(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, selectQuery, dbParameters));

            return jobKey;
        }

    }
}

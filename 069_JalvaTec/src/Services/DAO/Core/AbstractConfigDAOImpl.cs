using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using System;
using System.Data;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe de Conexão com a Base de Dados
    /// </summary>
    public abstract class AbstractConfigDAOImpl : AbstractDAOImpl, IConfigDAO, IDatabaseDAO
    {
        /// <summary>
        /// Função que busca a atualização do Configuração.
        /// </summary>
        /// <typeparam name="T">VO de Configuração</typeparam>
        /// <param name="type">Tipo de Configuração</param>
        /// <returns>VO de Configuração</returns>
        public T GetConfig<T>(ParametersType type)
        {
            // {0} becomes the provider's parameter prefix, so the statement binds TYPE as a
            // parameter on any provider.
            string sql = @"SELECT * FROM TBPARAMETERS WHERE TYPE = {0}TYPE";

            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // GetHashCode on an enum yields its underlying integer value, so TYPE stores the
            // enum's number. Renumbering ParametersType would detach stored rows.
            parameters.Add("TYPE", type.GetHashCode());

            DataTable dataTable = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters).Tables[0];

            // Only the first row is read. With no row the result is default(T), which is null for
            // reference types.
            return (dataTable.Rows.Count > 0) ? CoreUtil.Deserialize<T>(dataTable.Rows[0]["parametersxml"].ToString()) : default(T);
        }

        /// <summary>
        /// Função que atualiza a Configuração.
        /// </summary>
        /// <param name="type">Tipo de Configuração</param>
        /// <param name="config">VO de Configuração</param>
        public void UpdateConfig(ParametersType type, object config)
        {
            // A prior count decides between INSERT and UPDATE. Both statements use the same
            // connection and transaction.
            string sql = (!HasData(type)) ? @"INSERT INTO TBPARAMETERS (PARAMETERSXML, TYPE) VALUES ({0}PARAMETERSXML, {0}TYPE)" :
                @"UPDATE TBPARAMETERS SET parametersxml = {0}PARAMETERSXML WHERE TYPE = {0}TYPE";

            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PARAMETERSXML", CoreUtil.SerializeWithoutXmlReader(config));
            parameters.Add("TYPE", type.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Função que remove a Configuração.
        /// </summary>
        /// <param name="type">Tipo de Configuração</param>
        public void RemoveSettings(ParametersType type)
        {
            // The enum value is appended as an integer literal rather than bound as a parameter.
            string sql = "DELETE FROM TBPARAMETERS WHERE TYPE = " + type.GetHashCode();

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Testa a conexão com a base de dados.
        /// </summary>
        public void TestDatabaseConnection()
        {
            // The count is discarded. Success only shows that TBPARAMETERS can be queried, and any
            // failure surfaces from the helper.
            string sql = @"SELECT count(*) FROM TBPARAMETERS";

            DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Testa a conexão com a base de dados consultando a tabela informada.
        /// </summary>
        public void TestDatabaseConnectionIndex(string tableName)
        {
            // The result is discarded. The call only proves the named table can be read.
            string sql = @"SELECT count(*) FROM " + tableName;

            DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Busca os CNPJ que estã no Banco de Dados nos últimos 60 dias.
        /// </summary>
        /// <returns>Lista de CNPJ's no Banco de último 60 dias.</returns>
        public virtual System.Data.DataSet GetCNPJsLast60Days()
        {
            // GETDATE()-60 subtracts 60 days from the server's current date and time, keeping the
            // time of day. Only job kinds 1, 4 and 7 are returned.
            string select = @"SELECT DISTINCT LD.CNPJEMIT AS CNPJ, JOB.KIND AS PRODUTO FROM TBLOGDOCUMENT LD " +
                          @"LEFT OUTER JOIN TBNDDJOB JOB ON LD.JOBID = JOB.ID WHERE LD.DOCUMENTDATE > (GETDATE()-60) " +
                          @"AND JOB.KIND IN (1,4,7) GROUP BY LD.CNPJEMIT, JOB.KIND";

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, dbTransaction, CommandType.Text, select);
        }

        /// <summary>
        /// Busca a quantidade de registros do CNPJ e tipo de job nos últimos 60 dias.
        /// </summary>
        /// <returns>Quantidade de registros.</returns>
        public virtual int GetRegisterCountByCNPJandJob(string cnpj, TorrelioJobType jobType)
        {
            // The job type is inlined as its integer value, while the CNPJ is bound as a
            // parameter.
            string query = string.Format(@"SELECT COUNT(*) as counter FROM TBLOGDOCUMENT LD INNER JOIN TBNDDJOB JOB ON LD.JOBID=JOB.ID
                                         WHERE LD.DOCUMENTDATE > (GETDATE()-60) AND JOB.KIND = {0} AND LD.CNPJEMIT = {1}CNPJ", jobType.GetHashCode(), this.dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CNPJ", cnpj);
            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, parameters);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // SQL Server's COUNT(*) returns int, which is what the unboxing cast expects.
                return (int)ds.Tables[0].Rows[0]["counter"];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Função que busca a versão da base de dados
        /// </summary>
        /// <returns>Retorna versão da base de dados</returns>
        public int GetDataBaseVersionParameters()
        {
            string sql = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = " + ParametersType.DataBaseVersion.GetHashCode();

            // The stored text must parse as a 16-bit integer: "12" gives 12, and anything above
            // 32767 throws OverflowException.
            return Convert.ToInt16(DataBaseHelper.ExecuteScalar(this.dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        /// <summary>
        /// Verifica se já existe registro de um tipo especûfico de configuração cadastrada
        /// </summary>
        /// <param name="type">Tipo de Configuração</param>
        /// <returns>TRUE = possui registro, FALSE = nãp possui registro</returns>
        private bool HasData(ParametersType type)
        {
            string sql = string.Format("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE = " + type.GetHashCode());

            int numRows = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql));

            // True for one or more rows.
            return (numRows > 0);
        }

        #region Métodos Adicionados para o Front End

        /// <summary>
        /// Busca as configuraçõe de front end.
        /// </summary>
        /// <returns>Retorna as configurações do front end.</returns>
        public ConfigFrontEndVO GetConfigFrontEnd()
        {
            string sql = "SELECT * FROM TBPARAMETERS WHERE TYPE = " + ParametersType.ParametersFrontEnd.GetHashCode();

            DataTable dataTable = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql).Tables[0];

            if (dataTable.Rows.Count > 0)
            {
                // Uses the non-generic Deserialize with an explicit type, unlike GetConfig<T>.
                return (ConfigFrontEndVO)CoreUtil.Deserialize(dataTable.Rows[0]["parametersxml"].ToString(), typeof(ConfigFrontEndVO));
            }
            else
            {
                // Without a stored row, callers get a default-constructed VO, never null.
                return new ConfigFrontEndVO();
            }
        }

        /// <summary>
        /// Atualiza as configuraçõesdo front end.
        /// </summary>
        /// <param name="config">Configurações do front end.</param>
        public void UpdateConfigFrontEnd(ConfigFrontEndVO config)
        {
            string sql = string.Empty;

            if (!HasData(ParametersType.ParametersFrontEnd))
                sql = @"INSERT INTO TBPARAMETERS (parametersxml, type) VALUES ({0}PARAMETERSXML, {0}TYPE)";
            else
                sql = @"UPDATE TBPARAMETERS SET parametersxml = {0}PARAMETERSXML WHERE TYPE = {0}TYPE";

            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("PARAMETERSXML", CoreUtil.Serialize(config));
            parameters.Add("TYPE", ParametersType.ParametersFrontEnd.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public string GetRedisServerIdentifier()
        {
            string sql = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = " + ParametersType.ParametersRedisServerIdentifier.GetHashCode();

            object queryResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            // A null result and a blank value are both treated as having no identifier.
            string result = queryResult == null ? null : queryResult.ToString();

            if (string.IsNullOrWhiteSpace(result))
            {
                // The first call generates a GUID and persists it, so later calls return the same
                // identifier.
                result = Guid.NewGuid().ToString();

                sql = "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES({0}TYPE, {0}PARAMETERSXML)";

                sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                parameters.Add("TYPE", ParametersType.ParametersRedisServerIdentifier.GetHashCode());
                parameters.Add("PARAMETERSXML", result);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }

            return result;
        }
        #endregion
    }
}

/*
 * Stores an integration record in the SQL Server table TBINTEGRATION and returns its new identity.
 * The INSERT and a SELECT of SCOPE_IDENTITY() converted to bigint run as one batch through
 * ExecuteScalar, and the returned value is parsed into a long.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO.Core;
using System.Data;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLIntegrationDAOImpl : AbstractIntegrationDAOImpl
    {
        /// <summary>
        /// XMLDATA holds the output of the inherited encoder that matches the runtime type, either
        /// default or database integration. Any other subtype is stored with an empty string. The
        /// type enum is sent as its integer value in text form.
        /// </summary>
        public override long InsertIntegration(AbstractIntegrationVO integration)
        {
            string encoded = string.Empty;

            // {0} is replaced by dbProvider's parameter prefix before the parameters are bound.
            string sqlText = "INSERT INTO TBINTEGRATION (NAME,INTEGRATIONTYPE,XMLDATA, TOKEN) VALUES ({0}NAME, {0}INTEGRATIONTYPE, {0}XMLDATA, {0}TOKEN)  SELECT CONVERT(bigint,SCOPE_IDENTITY())";
            sqlText = string.Format(sqlText, dbProvider.DBParameterPrefix());

            var provider = DatabaseContext.Instance.Provider;

            IDataParameter paramName = provider.CreateParameter("NAME", integration.Name, ParameterDirection.InputOutput, DbType.String);
            IDataParameter paramIntegrationType = provider.CreateParameter("INTEGRATIONTYPE", ((int)integration.Type).ToString(), ParameterDirection.Input, DbType.Int32);

            if (integration is DefaultIntegrationVO)
                encoded = EncodeDefaultIntegrationFields((DefaultIntegrationVO)integration);
            else if (integration is DatabaseIntegrationVO)
                encoded = EncodeDatabaseIntegrationFields((DatabaseIntegrationVO)integration);

            IDataParameter paramXMLData = provider.CreateParameter("XMLDATA", encoded, ParameterDirection.InputOutput, DbType.String);
            IDataParameter paramToken = provider.CreateParameter("TOKEN", integration.Token, ParameterDirection.InputOutput, DbType.Int64);

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add(paramName);
            dbParams.Add(paramIntegrationType);
            dbParams.Add(paramXMLData);
            dbParams.Add(paramToken);

            long integrationID = long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlText, dbParams).ToString());

            return integrationID;
        }
    }
}

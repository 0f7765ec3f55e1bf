using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the document-number failure DAO: the statistics IDs that bound a
    /// numbering gap, in the pattern of the Informix queries with LIMIT in place of FIRST.
    /// </summary>
    public class MySqlDocNumberFailureDAOImpl : AbstractDocNumberFailureDAOImpl
    {
        /// <summary>
        /// First statistics ID after startDate for this company and series (NFe, production).
        /// </summary>
        public override long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cnpjConvertido = HelperXml.GetParamsCNPJAlfa(cnpj);
            string sqlQuery = "SELECT STATISTICSID FROM TBSTATISTICS WHERE EMISSIONDATE > {0}EMISSIONDATE AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID ASC LIMIT 1";
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters(dbProvider);
            paramsQuery.Add("EMISSIONDATE", startDate);
            paramsQuery.Add("CNPJBASE", cnpjConvertido.CnpjBase != null ? cnpjConvertido.CnpjBase.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJORDEM", cnpjConvertido.CnpjOrdem != null ? cnpjConvertido.CnpjOrdem.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJDV", cnpjConvertido.CnpjDv != null ? Convert.ToInt32(cnpjConvertido.CnpjDv.Value) : (object)DBNull.Value);
            paramsQuery.Add("SERIE", serie);

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery));
        }

        /// <summary>
        /// Highest statistics ID for the company and series (NFe, production).
        /// </summary>
        public override long GetLastStatisticIdForCnpjSerie(string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cnpjConvertido = HelperXml.GetParamsCNPJAlfa(cnpj);
            string sqlQuery = "SELECT STATISTICSID FROM TBSTATISTICS WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID DESC LIMIT 1";
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters(dbProvider);
            paramsQuery.Add("CNPJBASE", cnpjConvertido.CnpjBase != null ? cnpjConvertido.CnpjBase.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJORDEM", cnpjConvertido.CnpjOrdem != null ? cnpjConvertido.CnpjOrdem.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJDV", cnpjConvertido.CnpjDv != null ? Convert.ToInt32(cnpjConvertido.CnpjDv.Value) : (object)DBNull.Value);
            paramsQuery.Add(dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16));

            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery));
        }
    }
}

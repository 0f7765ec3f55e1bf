/*
 * Reads rows from TBDOCNUMBERFAILURE one page at a time and looks up statistics ids in
 * TBSTATISTICS for a CNPJ and series. Each method writes SQL with {0} placeholders and replaces
 * them with the provider's parameter prefix through string.Format. It binds values through
 * DataBaseParameters and runs the query on the inherited dbConnection and dbTransaction through
 * DataBaseHelper. CNPJ strings are split by HelperXml.GetParamsCNPJAlfa into base, order and
 * check-digit parts. Any part that comes back null is bound as DBNull.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDocNumberFailureDAOImpl : AbstractDocNumberFailureDAOImpl
    {
        public override List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            List<DocNumberFailureVO> listDocNumberFailure = new List<DocNumberFailureVO>();
            DataBaseParameters paramsQuery = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string sqlSort = SortingCommand(filter.ListSorting);
            // paramsQuery is passed in so the filter's values can be bound alongside the WHERE
            // text they belong to.
            string sqlWhere = MountWhereClause(filter, paramsQuery);
            // Pages are 1-based: with CurrentPage 3 and PageSize 20 the query skips 40 rows and
            // returns rows 41 to 60, while page 1 skips 0. The sort text comes after the WHERE
            // clause.
            string sqlQuery = $"SELECT SKIP {(filter.CurrentPage - 1) * filter.PageSize} FIRST {filter.PageSize} ID, CNPJSTR, SERIE, VERIFYDATE, DOCUMENTNUMBER, DOCUMENTKEY, EMISSIONDATE, EMISSIONTYPE, CSTAT, REJECTIONREASON, STATISTICSID, MODEL, STATUS FROM TBDOCNUMBERFAILURE " + sqlWhere + " " + sqlSort;
            // Format runs on the whole concatenated text, so any {0} placeholders inside sqlWhere
            // also get the prefix.
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery);

            // Each row is mapped through FillFailureVO, and a page with no rows gives an empty
            // list rather than null.
            foreach (DataRow dr in result.Tables[0].Rows)
            {
                listDocNumberFailure.Add(this.FillFailureVO(dr));
            }

            return listDocNumberFailure;
        }

        public override long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cnpjConvertido = HelperXml.GetParamsCNPJAlfa(cnpj);
            // Picks the lowest statistics id whose emission date is strictly after startDate.
            // MODEL and TPAMB are fixed in the SQL text rather than bound.
            string sqlQuery = "SELECT FIRST 1 STATISTICSID FROM TBSTATISTICS WHERE EMISSIONDATE > {0}EMISSIONDATE AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID ASC";
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters(DatabaseContext.Instance.Provider);
            paramsQuery.Add("EMISSIONDATE", startDate);
            paramsQuery.Add("CNPJBASE", cnpjConvertido.CnpjBase != null ? cnpjConvertido.CnpjBase.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJORDEM", cnpjConvertido.CnpjOrdem != null ? cnpjConvertido.CnpjOrdem.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJDV", cnpjConvertido.CnpjDv != null ? Convert.ToInt32(cnpjConvertido.CnpjDv.Value) : (object)DBNull.Value);
            paramsQuery.Add("SERIE", serie);

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery));
        }

        public override long GetLastStatisticIdForCnpjSerie(string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cnpjConvertido = HelperXml.GetParamsCNPJAlfa(cnpj);
            string sqlQuery = "SELECT FIRST 1 STATISTICSID FROM TBSTATISTICS WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID DESC";

            // Unlike the previous method, this collection is created without a provider, and SERIE
            // is added as an explicit Int16 parameter.
            DataBaseParameters paramsQuery = new DataBaseParameters();
            paramsQuery.Add("CNPJBASE", cnpjConvertido.CnpjBase != null ? cnpjConvertido.CnpjBase.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJORDEM", cnpjConvertido.CnpjOrdem != null ? cnpjConvertido.CnpjOrdem.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJDV", (cnpjConvertido.CnpjDv != null ? Convert.ToInt32(cnpjConvertido.CnpjDv.Value) : (object)DBNull.Value));
            paramsQuery.Add(dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, System.Data.DbType.Int16));

            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            // The DESC order with FIRST 1 yields the highest statistics id for the CNPJ and
            // series. The inherited GetLong converts the scalar.
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery));
        }
    }
}

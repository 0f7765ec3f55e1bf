/*
 * Reads document-number failure data on MariaDB. Two single-value lookups over TBSTATISTICS find
 * the first statistics ID after a date and the highest ID for a company and series. One paged read
 * covers TBDOCNUMBERFAILURE. Each lookup splits the CNPJ into its base, order and check-digit
 * parts through HelperXml and binds them. The paged read lets the base build the filter and the
 * sort, then adds LIMIT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.DocNumberFailure;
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
            // Missing CNPJ parts are bound as DBNull; since "= NULL" never matches, such a CNPJ
            // finds no statistics row.
            CNPJCPFAlfanumerico cnpjConvertido = HelperXml.GetParamsCNPJAlfa(cnpj);
            // EMISSIONDATE is compared strictly, so a row emitted exactly at startDate is skipped;
            // ascending order with LIMIT 1 keeps the lowest ID of the rest.
            string sqlQuery = "SELECT STATISTICSID FROM TBSTATISTICS WHERE EMISSIONDATE > {0}EMISSIONDATE AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID ASC LIMIT 1";
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters(dbProvider);
            paramsQuery.Add("EMISSIONDATE", startDate);
            paramsQuery.Add("CNPJBASE", cnpjConvertido.CnpjBase != null ? cnpjConvertido.CnpjBase.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJORDEM", cnpjConvertido.CnpjOrdem != null ? cnpjConvertido.CnpjOrdem.Value : (object)DBNull.Value);
            paramsQuery.Add("CNPJDV", cnpjConvertido.CnpjDv != null ? Convert.ToInt32(cnpjConvertido.CnpjDv.Value) : (object)DBNull.Value);
            paramsQuery.Add("SERIE", serie);

            // The value is converted with Convert.ToInt64, whereas the last-ID read below goes
            // through the base's GetLong.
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
            // SERIE is bound here with an explicit Int16 type, where the first lookup lets the
            // helper choose it.
            paramsQuery.Add(dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16));

            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery));
        }

        /// <summary>
        /// One page of the number failures the filter finds, in its order (CurrentPage counts from 1): the SQL Server and
        /// Oracle query, paged with LIMIT.
        /// </summary>
        public override List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            DataBaseParameters paramsQuery = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // This is the page offset: CurrentPage 3 with PageSize 20 gives 40, so LIMIT 40, 20
            // returns rows 41 to 60. Page 1 gives offset 0, and a page below 1 would make the
            // offset negative.
            paramsQuery.Add(dbProvider.CreateParameter("FIRSTROW", (filter.CurrentPage - 1) * filter.PageSize, ParameterDirection.Input, DbType.Int32));
            paramsQuery.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));
            string sqlSort = SortingCommand(filter.ListSorting);
            // The filter's values go into the same parameter set that already holds the paging
            // values.
            string sqlWhere = MountWhereClause(filter, paramsQuery);
            // MySQL's two-argument LIMIT takes the offset first, then the row count; it comes
            // after the filter's ORDER BY, so pages follow that sort.
            string sqlQuery = "SELECT ID, CNPJSTR, SERIE, VERIFYDATE, DOCUMENTNUMBER, DOCUMENTKEY, EMISSIONDATE, EMISSIONTYPE, CSTAT, REJECTIONREASON, STATISTICSID, MODEL, STATUS FROM TBDOCNUMBERFAILURE " +
                sqlWhere + " " + sqlSort + " LIMIT {0}FIRSTROW, {0}PAGESIZE";
            // The whole text goes through string.Format, so the where and sort text must hold no
            // stray braces; any {0} markers they carry also take the parameter prefix.
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery);
            List<DocNumberFailureVO> listDocNumberFailure = new List<DocNumberFailureVO>();
            // Only the first table is read, and the page keeps the row order the query returned.
            foreach (DataRow dr in result.Tables[0].Rows)
            {
                listDocNumberFailure.Add(FillFailureVO(dr));
            }
            return listDocNumberFailure;
        }
    }
}

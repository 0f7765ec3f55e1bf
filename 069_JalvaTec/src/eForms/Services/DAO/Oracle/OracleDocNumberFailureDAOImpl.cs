/*
 * Reads document-number failure records and statistics IDs from Oracle tables through the
 * inherited connection, transaction and provider. Each query writes {0} in front of its parameter
 * names, and string.Format swaps in the provider's parameter prefix just before execution. The
 * failure listing is paged in SQL with row_number. The two statistics lookups split the CNPJ into
 * base, order and check-digit parts, and ROWNUM keeps the first row of an ordered subquery.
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

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDocNumberFailureDAOImpl : AbstractDocNumberFailureDAOImpl
    {
        /// <summary>
        /// Returns one page of TBDOCNUMBERFAILURE rows as VOs, with CurrentPage counted from 1. The
        /// paging parameters are added first, and MountWhereClause then appends its filter
        /// parameters to the same collection.
        /// </summary>
        public override List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            string sql = string.Empty;
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));

            // The sort text sits inside the OVER clause, so it decides the LINHA numbering and
            // therefore which rows land on each page.
            string sortingCommand = this.SortingCommand(filter.ListSorting);
            string whereClause = MountWhereClause(filter, parameters);
            // The outer filter keeps LINHA from (page-1)*size+1 to page*size. For page 3 and size
            // 10 that is LINHA > 20 and LINHA < 31, so rows 21 to 30. Page 0 gives LINHA > -10 and
            // LINHA < 1, which no row meets.
            sql = @"SELECT * FROM(
                                    SELECT
                                        row_number() over (" + sortingCommand + @") AS LINHA, 
                                        ID,
                                        CNPJSTR,
                                        SERIE,
                                        VERIFYDATE,
                                        DOCUMENTNUMBER,
                                        DOCUMENTKEY,
                                        EMISSIONDATE,
                                        EMISSIONTYPE,
                                        CSTAT,
                                        REJECTIONREASON,
                                        STATISTICSID,
                                        MODEL,
                                        STATUS
                                    FROM TBDOCNUMBERFAILURE
                                    " + whereClause +
                        @") 
                        WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1)"; ;
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            System.Data.DataSet retSql = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<DocNumberFailureVO> lRetorno = new List<DocNumberFailureVO>();

            // A page with no rows yields an empty list, not null.
            foreach (DataRow dr in retSql.Tables[0].Rows)
            {
                lRetorno.Add(FillFailureVO(dr));
            }
            return lRetorno;
        }

        /// <summary>
        /// Finds the lowest STATISTICSID whose EMISSIONDATE is strictly after startDate for the
        /// given CNPJ and series, limited to MODEL 55 and TPAMB 1.
        /// </summary>
        public override long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cpf = HelperXml.GetParamsCNPJAlfa(cnpj);

            // Oracle assigns ROWNUM before ORDER BY, so the sort is done in a subquery and ROWNUM
            // <= 1 outside it keeps the first sorted row.
            string sql = @"SELECT STATISTICSID FROM (
                            SELECT STATISTICSID 
                            FROM TBSTATISTICS 
                            WHERE EMISSIONDATE > {0}EMISSIONDATE AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1 
                            ORDER BY STATISTICSID ASC) 
                          WHERE ROWNUM <= 1";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("EMISSIONDATE", startDate);
            // A missing CNPJ part is bound as DBNull, and since an SQL comparison with NULL is
            // never true, such a call matches no row.
            parameters.Add("CNPJBASE", cpf.CnpjBase.HasValue ? cpf.CnpjBase.Value : (object)System.DBNull.Value);
            parameters.Add("CNPJORDEM", cpf.CnpjOrdem.HasValue ? cpf.CnpjOrdem.Value : (object)System.DBNull.Value);
            parameters.Add("CNPJDV", cpf.CnpjDv.HasValue ? System.Convert.ToInt32(cpf.CnpjDv.Value) : (object)System.DBNull.Value);
            parameters.Add("SERIE", serie);

            return System.Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters));
        }

        /// <summary>
        /// Same lookup without the date condition and sorted descending, so it yields the highest
        /// STATISTICSID for the CNPJ and series; the scalar goes through GetLong instead of
        /// Convert.ToInt64.
        /// </summary>
        public override long GetLastStatisticIdForCnpjSerie(string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cpf = HelperXml.GetParamsCNPJAlfa(cnpj);

            string sql = @"SELECT STATISTICSID FROM (
                            SELECT STATISTICSID
						    FROM TBSTATISTICS
						    WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND MODEL = 55 AND TPAMB = 1
                            ORDER BY STATISTICSID DESC)
                           WHERE ROWNUM <= 1";

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("CNPJBASE", cpf.CnpjBase.HasValue ? cpf.CnpjBase.Value : (object)System.DBNull.Value);
            parameters.Add("CNPJORDEM", cpf.CnpjOrdem.HasValue ? cpf.CnpjOrdem.Value : (object)System.DBNull.Value);
            parameters.Add("CNPJDV", cpf.CnpjDv.HasValue ? System.Convert.ToInt32(cpf.CnpjDv.Value) : (object)System.DBNull.Value);
            parameters.Add(dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16));
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters));
        }
    }
}

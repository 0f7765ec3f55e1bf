/*
 * Reads document-number failure records and statistics ids from SQL Server.
 * FindAllDocNumberFailure pages TBDOCNUMBERFAILURE with ROW_NUMBER, taking its ORDER BY and WHERE
 * text from the inherited SortingCommand and MountWhereClause, and turns each row into a VO
 * through FillFailureVO. The two statistics lookups split a CNPJ string into CnpjBase, CnpjOrdem
 * and CnpjDv through HelperXml.GetParamsCNPJAlfa. They then query TBSTATISTICS for MODEL 55, TPAMB
 * 1 rows of one series.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.eForms.Services.DAO.Core;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLDocNumberFailureDAOImpl : AbstractDocNumberFailureDAOImpl
    {
        public override List<DocNumberFailureVO> FindAllDocNumberFailure(Business.DocNumberFailure.DocNumberFailureFilterVO filter)
        {
            string query = string.Empty;
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // CURRENTPAGE is 1-based. For example, page 3 with PAGESIZE 20 keeps ROWNUM 41 through
            // 60, since ROWNUM must be above 40 and below 61.
            dbParams.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage, ParameterDirection.Input, DbType.Int32));
            dbParams.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));

            // The sort text is placed inside OVER(), so it must be a full ORDER BY clause, which
            // ROW_NUMBER requires. MountWhereClause receives dbParams so that any parameters its
            // clause uses travel with the query.
            string sortClause = SortingCommand(filter.ListSorting);
            string whereClause = MountWhereClause(filter, dbParams);

            query = @"SELECT * FROM ( 
                                SELECT 
                                    ROW_NUMBER() OVER (" + sortClause + @") AS ROWNUM,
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
                                FROM TBDOCNUMBERFAILURE " + whereClause + ") AS TABLERESULT " +
                    "WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) " +
                    "AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            // Format runs over the whole text, so the prefix fills every {0}. Any brace inside the
            // sort or where clause would also be read as a format item.
            query = string.Format(query, dbProvider.DBParameterPrefix());
            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            List<DocNumberFailureVO> docNumberFailureList = new List<DocNumberFailureVO>();
            // Only the first result table is read.
            foreach (DataRow row in result.Tables[0].Rows)
            {
                docNumberFailureList.Add(FillFailureVO(row));
            }
            return docNumberFailureList;
        }

        public override long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
            // Picks the lowest STATISTICSID whose EMISSIONDATE is strictly after startDate for the
            // given CNPJ parts and series.
            string command = "SELECT TOP 1 STATISTICSID FROM TBSTATISTICS WHERE EMISSIONDATE > {0}EMISSIONDATE " +
                "AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE " +
                "AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID";
            command = string.Format(command, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("EMISSIONDATE", startDate);
            // CNPJ parts the helper leaves without a value are sent as DBNull. CnpjDv is converted
            // to Int32 first.
            dbParams.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (object)DBNull.Value);
            dbParams.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (object)DBNull.Value);
            dbParams.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (object)DBNull.Value);
            dbParams.Add("SERIE", serie);
            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command, dbParams));
        }

        public override long GetLastStatisticIdForCnpjSerie(string cnpj, short serie)
        {
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
            // Descending order makes TOP 1 return the highest id for this CNPJ and series, with no
            // date bound.
            string command = "SELECT TOP 1 STATISTICSID FROM TBSTATISTICS WHERE CNPJBASE = {0}CNPJBASE " +
                "AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE " +
                "AND MODEL = 55 AND TPAMB = 1 ORDER BY STATISTICSID DESC";
            command = string.Format(command, dbProvider.DBParameterPrefix());
            // Unlike the other queries, this DataBaseParameters is built without the provider, and
            // SERIE is typed explicitly as Int16.
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (object)DBNull.Value);
            dbParams.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (object)DBNull.Value);
            dbParams.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (object)DBNull.Value);
            dbParams.Add(dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16));
            // The scalar goes through the inherited GetLong instead of Convert.ToInt64.
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command, dbParams));
        }
    }
}

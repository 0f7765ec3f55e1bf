using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.ColdUpdateManager;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Cold update report DAO: the shared class, with the reads of the
    /// reports to update capped by LIMIT where its (non-virtual) GetColdToUpdate uses TOP; the interface
    /// is implemented again so IColdUpdateReportDAO callers reach this form.
    /// </summary>
    public class MySqlColdUpdateReportDAOImpl : AbstractColdUpdateReportDAOImpl, IColdUpdateReportDAO
    {
        /// <summary>
        /// At most 1000 reports of the status, oldest STARTDATE first; for Processed, the status-0 ones
        /// whose document key has no status-1 report.
        /// </summary>
        public new IEnumerable<ColdUpdateManagerReportVO> GetColdToUpdate(ColdUpdateReportStatusEnum status)
        {
            string sql;
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            if (status == ColdUpdateReportStatusEnum.Processed)
                sql = @"SELECT T1.* FROM TBCOLDUPDATEREPORT T1
                        WHERE T1.STATUS = 0 AND NOT EXISTS (SELECT 1 FROM TBCOLDUPDATEREPORT T2 WHERE T2.DOCUMENTKEY = T1.DOCUMENTKEY AND T2.STATUS = 1)
                        ORDER BY T1.STARTDATE ASC LIMIT 1000";
            else
            {
                sql = string.Format("SELECT * FROM TBCOLDUPDATEREPORT WHERE STATUS = {0}STATUS ORDER BY STARTDATE ASC LIMIT 1000", dbProvider.DBParameterPrefix());
                parameters.Add("STATUS", status.GetHashCode());
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            return ds.Tables[0].Rows.Cast<DataRow>().Select(BuildColdUpdateReportsVO).ToList();
        }
    }
}

using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the index comparison: the non-unique indexes of the current schema read
    /// from INFORMATION_SCHEMA.STATISTICS and compared by the shared rule. MariaDB has no job agent the
    /// scheduling members could use, so those stay as the base class has them.
    /// </summary>
    public class MySqlIndexCompareDAOImpl : AbstractIndexCompareDAOImpl
    {
        public override void Compare(List<DataTableVO> tables, IProvider provider)
        {
            string sql = @"SELECT TABLE_NAME AS TABLENAME, INDEX_NAME AS INDEXNAME, COLUMN_NAME AS COLUMNNAME, 0 AS ISINCLUDED
                           FROM INFORMATION_SCHEMA.STATISTICS
                           WHERE TABLE_SCHEMA = DATABASE() AND NON_UNIQUE = 1 AND UPPER(TABLE_NAME) IN ({0})
                           ORDER BY TABLE_NAME, INDEX_NAME, SEQ_IN_INDEX";

            // Names go in as quoted literals with their quotes doubled.
            sql = string.Format(sql, string.Join(",", tables.Select(x => "'" + x.Name.Replace("'", "''") + "'")));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, provider);

            Compare(tables, ds, new List<IndexJobVO>());
        }
    }
}

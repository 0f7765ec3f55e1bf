using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the index comparison: the non-unique indexes of the current schema read
    /// from INFORMATION_SCHEMA.STATISTICS and compared by the shared rule. The index schedules are
    /// MariaDB events of the current schema (its event scheduler, where SQL Server uses an agent job and
    /// Oracle a scheduler job), named as the other engines name their jobs.
    /// </summary>
    public class MySqlIndexCompareDAOImpl : AbstractIndexCompareDAOImpl
    {
        private const string ScheduleName = "TORRELIO_SCHEDULE_INDEXES";

        public override void Compare(List<DataTableVO> tables, IProvider provider)
        {
            string sql = @"SELECT TABLE_NAME AS TABLENAME, INDEX_NAME AS INDEXNAME, COLUMN_NAME AS COLUMNNAME, 0 AS ISINCLUDED
                           FROM INFORMATION_SCHEMA.STATISTICS
                           WHERE TABLE_SCHEMA = DATABASE() AND NON_UNIQUE = 1 AND UPPER(TABLE_NAME) IN ({0})
                           ORDER BY TABLE_NAME, INDEX_NAME, SEQ_IN_INDEX";

            // Names go in as quoted literals with their quotes doubled.
            sql = string.Format(sql, string.Join(",", tables.Select(x => "'" + x.Name.Replace("'", "''") + "'")));

            // The schedules already made, as SQL Server's form reads them, so a scheduled index says so.
            List<IndexJobVO> jobs = GetSchedules("", provider);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, provider);

            Compare(tables, ds, jobs);
        }

        public override List<IndexJobVO> GetColdSchedules(string dataBase, IProvider provider)
        {
            return GetSchedules("_C", provider);
        }

        public override List<IndexJobVO> GetProcessingSchedules(string dataBase, IProvider provider)
        {
            return GetSchedules("_P", provider);
        }

        /// <summary>
        /// The events of the current schema whose names begin with the schedule name and prefix: their
        /// time (EXECUTE_AT) and body.
        /// </summary>
        private List<IndexJobVO> GetSchedules(string prefix, IProvider provider)
        {
            string sql = string.Format(@"SELECT EVENT_NAME, EVENT_DEFINITION, EXECUTE_AT FROM INFORMATION_SCHEMA.EVENTS
                                         WHERE EVENT_SCHEMA = DATABASE() AND EVENT_NAME LIKE {0}NAME", provider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(provider);
            parameters.Add("NAME", ScheduleName + prefix + "%");

            var jobs = new List<IndexJobVO>();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, provider);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                jobs.Add(new IndexJobVO
                {
                    Name = row["EVENT_NAME"].ToString(),
                    ExecuteDate = Convert.ToDateTime(row["EXECUTE_AT"]),
                    IndexCommand = row["EVENT_DEFINITION"].ToString()
                });
            }
            return jobs;
        }

        /// <summary>
        /// A one-time event at the date, dropped once run: the script's commands (the screen puts a "/"
        /// line between them off SQL Server and Oracle) in one BEGIN ... END body.
        /// </summary>
        public override void ScheduleJob(string script, DateTime date, string dataBase, string server, bool isCold)
        {
            string eventName = ScheduleName + "_" + (isCold ? "C" : "P") + "_" + Guid.NewGuid().ToString().Substring(1, 4);
            var commands = Regex.Split(script, @"^\s*/\s*$", RegexOptions.Multiline).Select(x => x.Trim()).Where(x => x.Length > 0);

            string sql = string.Format("CREATE EVENT {0} ON SCHEDULE AT {1}EXECUTEAT ON COMPLETION NOT PRESERVE COMMENT 'Job para a criação de indices pendentes.' DO BEGIN {2}; END",
                eventName, dbProvider.DBParameterPrefix(), string.Join("; ", commands));
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("EXECUTEAT", new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public override void CancelSchedule(string scheduleName)
        {
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, "DROP EVENT `" + scheduleName.Replace("`", "``") + "`");
        }
    }
}

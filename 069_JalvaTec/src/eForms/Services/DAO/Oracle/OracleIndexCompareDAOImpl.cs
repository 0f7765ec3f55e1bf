/*
 * Compares the non-unique indexes in the Oracle schema against expected tables, indexes and
 * columns. It marks what exists and gathers what the list does not control. It also manages the
 * scheduler jobs that create pending indexes. The provider overload of Compare loads index columns
 * and current index jobs, then passes both to the DataSet overload. That overload updates the
 * given DataTableVO objects in place and ends with VerifyJobCreated. Jobs are marked cold or
 * processing by a _C or _P in their name, which ScheduleJob sets and GetSchedules filters on.
 */
#region DEPENDENCIES
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.DAL;
using System.Data;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.IndexTool;
#endregion

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleIndexCompareDAOImpl : AbstractIndexCompareDAOImpl
    {
        #region PUBLIC
        public override void Compare(List<DataTableVO> tables, IProvider provider)
        {
            // The LEFT JOIN fills COLUMNEXPRESSION only for expression index positions, and
            // ISINCLUDED is always 0. {0} receives the quoted table list.
            string script = @"SELECT
                                A.TABLE_NAME AS TABLENAME,
                                A.INDEX_NAME AS INDEXNAME,
                                A.COLUMN_NAME AS COLUMNNAME,
                                T.COLUMN_EXPRESSION AS COLUMNEXPRESSION,
                                0 AS ISINCLUDED
                           FROM USER_IND_COLUMNS A
                           JOIN USER_INDEXES B ON A.INDEX_NAME = B.INDEX_NAME
                           LEFT JOIN
                           USER_IND_EXPRESSIONS T ON A.INDEX_NAME = T.INDEX_NAME AND A.COLUMN_POSITION = T.COLUMN_POSITION
                           WHERE 
                                 B.UNIQUENESS = 'NONUNIQUE'
                                 AND UPPER(A.TABLE_NAME) IN ({0}) 
                            ORDER BY A.TABLE_NAME, A.INDEX_NAME, A.COLUMN_NAME";
            // Tables A and B give 'A','B'; these are compared with UPPER(TABLE_NAME), so names
            // must be upper case to match.
            string tableListNames = string.Join(",", tables.Select(x => "'" + x.Name + "'"));

            script = string.Format(script, tableListNames);

            // Empty arguments return every index job, cold and processing.
            List<IndexJobVO> jobs = GetSchedules(string.Empty, string.Empty, provider);
            DataSet dsIndex = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, script, provider);

            Compare(tables, dsIndex, jobs);
        }

        /// <summary>
        /// For each index row: a found table gets TableExists and a known index gets IndexExists.
        /// Known columns get ColumnExists, and unknown ones go to that index's ColumnsNotControled.
        /// An index the list does not know is gathered with its columns into IndexsNotControled.
        /// </summary>
        public override void Compare(List<DataTableVO> tables, DataSet data, List<IndexJobVO> jobs)
        {
            foreach (DataRow row in data.Tables[0].Rows)
            {
                string tableName = row["TABLENAME"].ToString();
                string indexName = row["INDEXNAME"].ToString();
                // An expression replaces the generated column name, with double quotes removed, so
                // UPPER("NAME") compares as UPPER(NAME).
                string columnName = row["COLUMNEXPRESSION"] != DBNull.Value ? row["COLUMNEXPRESSION"].ToString().Replace("\"", "") : row["COLUMNNAME"].ToString();
                bool isIncluded = Convert.ToBoolean(row["ISINCLUDED"]);

                // Lookups use upper-cased names, so VO names must be stored in upper case to
                // match.
                var table = tables.Find(x => x.Name == tableName.ToUpper());
                table.TableExists = true;

                var index = table.Indexs.Find(x => x.Name == indexName.ToUpper());
                if (index != null)
                {
                    index.IndexExists = true;
                    var column = index.Columns.Find(x => x.Name == columnName.ToUpper());
                    if (column != null)
                    {
                        column.ColumnExists = true;
                    }
                    else
                    {
                        var newColumn = new DataTableColumnVO(columnName.ToUpper());
                        index.ColumnsNotControled.Add(newColumn);
                    }
                }
                else
                {
                    var notControledDataIndex = table.IndexsNotControled.Find(x => x.Name == indexName.ToUpper());
                    if (notControledDataIndex != null)
                    {
                        // Rows are sorted by table and index, so an uncontrolled index gains its
                        // columns across consecutive rows. These keep the catalog casing, unlike
                        // ColumnsNotControled.
                        notControledDataIndex.Columns.Add(new DataTableColumnVO(columnName));
                    }
                    else
                    {
                        var notControledDataIndexNew = new DataTableIndexVO(indexName);
                        notControledDataIndexNew.Columns.Add(new DataTableColumnVO(columnName));
                        table.IndexsNotControled.Add(notControledDataIndexNew);
                    }
                }
            }
            VerifyJobCreated(jobs, tables);
        }

        public override List<IndexJobVO> GetColdSchedules(string dataBase, IProvider provider)
        {
            return GetSchedules(dataBase, "_C", provider);
        }

        public override List<IndexJobVO> GetProcessingSchedules(string dataBase, IProvider provider)
        {
            return GetSchedules(dataBase, "_P", provider);
        }
        #endregion

        #region PRIVATE
        /// <summary>
        /// Lists USER_SCHEDULER_JOBS whose name starts with the index job prefix plus the given
        /// marker; an empty marker matches every index job.
        /// </summary>
        private List<IndexJobVO> GetSchedules(string dataBase, string prefix, IProvider provider)
        {
            var jobs = new List<IndexJobVO>();

            string strJobs = @"SELECT   
                               JOB_NAME,                             
                               JOB_ACTION, 
                               START_DATE 
                           FROM USER_SCHEDULER_JOBS
                           WHERE 
                               JOB_NAME LIKE 'TORRELIO_SCHEDULE_INDEXES" + prefix + "%'";

            var dsJobs = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strJobs, provider);

            if (dsJobs != null && dsJobs.Tables.Count > 0)
            {
                foreach (DataRow row in dsJobs.Tables[0].Rows)
                {
                    var job = new IndexJobVO();
                    job.Name = row["JOB_NAME"].ToString();
                    job.ExecuteDate = Convert.ToDateTime(row["START_DATE"]);
                    job.IndexCommand = row["JOB_ACTION"].ToString();
                    jobs.Add(job);
                }

            }
            return jobs;
        }

        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public override void ScheduleJob(string script, DateTime date, string dataBase, string server, bool isCold)
        {
            // The name adds C or P and four characters of a new GUID, taken from index 1.
            string jobName = "TORRELIO_SCHEDULE_INDEXES_" + (isCold ? "C" : "P") + "_" + Guid.NewGuid().ToString().Substring(1, 4);
            // Creates a one-off PLSQL_BLOCK job that wraps script in BEGIN and END and starts at
            // date with seconds set to zero. It is enabled at once and has auto_drop set.
            string strJob = "BEGIN Dbms_Scheduler.Create_Job(job_name => '" + jobName + "', job_type => 'PLSQL_BLOCK', job_action => 'BEGIN " + script + " END;', start_Date => To_Timestamp('" + date.ToString("dd-MM-yyyy HH:mm:") + "00" + "', 'DD-MM-YYYY HH24:MI:SS'), enabled => TRUE, auto_drop => TRUE, comments => 'Job para a criação de indices pendentes.'); End;";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, strJob);
        }

        public override void CancelSchedule(string scheduleName)
        {
            // Drops the job named by scheduleName, with single quotes doubled.
            string strCancel = "BEGIN DBMS_SCHEDULER.DROP_JOB('" + EscapeSqlLiteral(scheduleName) + "'); END;";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, strCancel);
        }
        #endregion
    }
}

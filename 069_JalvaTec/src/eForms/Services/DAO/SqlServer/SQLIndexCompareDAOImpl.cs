/*
 * Reads SQL Server catalog data about non-unique secondary indexes and SQL Server Agent jobs, and
 * creates or deletes Agent jobs that run index scripts at a set time. Compare lists the index
 * columns of the given tables, loads the jobs already scheduled for the connection's database, and
 * hands both to an inherited Compare overload. Job lookups match msdb job names against a fixed
 * prefix plus a _C or _P marker, and ScheduleJob builds that marker from its isCold flag, so the
 * jobs it creates are the ones the lookups find. All SQL here is built as text, with single quotes
 * doubled by EscapeSql, and runs on the inherited connection and transaction.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLIndexCompareDAOImpl : AbstractIndexCompareDAOImpl
    {
        #region Public Methods

        /// <summary>
        /// Faz a comparação dos indices do banco SQL Server 
        /// </summary>
        /// <param name="tables"></param>
        public override void Compare(List<DataTableVO> tables, IProvider provider)
        {
            // Lists only indexes that are not primary keys, not unique and not unique constraints,
            // on user tables. Each row is one index column, with a flag for included columns, and
            // {0} receives the quoted table-name list.
            string sql = @"SELECT 
                               T.NAME AS TABLENAME, 
                               IND.NAME AS INDEXNAME, 
                               COL.NAME AS COLUMNNAME, 
                               IC.IS_INCLUDED_COLUMN AS ISINCLUDED
                           FROM SYS.INDEXES IND
                           INNER JOIN SYS.INDEX_COLUMNS IC 
                                            ON IND.OBJECT_ID = IC.OBJECT_ID AND IND.INDEX_ID = IC.INDEX_ID
                           INNER JOIN SYS.COLUMNS COL 
                                            ON IC.OBJECT_ID = COL.OBJECT_ID AND IC.COLUMN_ID = COL.COLUMN_ID
                           INNER JOIN SYS.TABLES T 
                                            ON IND.OBJECT_ID = T.OBJECT_ID
                           WHERE
                                IND.IS_PRIMARY_KEY = 0
                                AND IND.IS_UNIQUE = 0
                                AND IND.IS_UNIQUE_CONSTRAINT = 0
                                AND T.IS_MS_SHIPPED = 0
                                AND UPPER(T.NAME) IN ({0})
                            ORDER BY
                                T.NAME, IND.NAME, COL.NAME";

            // Each name is quoted after its quotes are doubled, so names ORDERS and O'X give
            // 'ORDERS','O''X'. An empty table list yields IN (), which SQL Server rejects as a
            // syntax error.
            string tablesNames = string.Join(",", tables.Select(x => "'" + EscapeSql(x.Name) + "'"));

            sql = string.Format(sql, tablesNames);

            //busca os jobs já criados
            List<IndexJobVO> jobs = GetSchedules(dbConnection.Database, "", provider);
            
            // This query runs with the caller's provider. Its rows, together with the jobs just
            // loaded using an empty marker (so both cold and processing jobs are included), go to
            // the inherited Compare(tables, ds, jobs).
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, provider);

            Compare(tables, ds, jobs);
        }

        /// <summary>
        /// Busca os jobs de criação agendados no SQL Server para processamento a frio
        /// </summary>
        /// <returns></returns>
        public override List<IndexJobVO> GetColdSchedules(string dataBase, IProvider provider)
        {
            // The _C marker restricts the pattern to names that ScheduleJob builds when isCold is
            // true.
            return GetSchedules(dataBase, "_C", provider);
        }

        /// <summary>
        /// Busca os jobs de criação agendados no SQL Server para processamento online
        /// </summary>
        /// <returns></returns>
        public override List<IndexJobVO> GetProcessingSchedules(string dataBase, IProvider provider)
        {
            // The _P marker matches the names that ScheduleJob builds when isCold is false.
            return GetSchedules(dataBase, "_P", provider);
        }
        
        /// <summary>
        /// Busca os jobs agendados
        /// </summary>
        /// <param name="prefix">Indica se deve ser agendado para processamento a frio</param>
        /// <returns></returns>
        private List<IndexJobVO> GetSchedules(string dataBase, string prefix, IProvider provider)
        {
            List<IndexJobVO> indexes = new List<IndexJobVO>();
            // Joins each job to its steps and schedules, so a job with several steps or schedules
            // produces several rows and therefore several IndexJobVO entries. Jobs from
            // ScheduleJob have one of each. prefix and dataBase have their quotes doubled before
            // being spliced in.
            string sql = @"SELECT 
                               JOB.NAME,
                               JOB.DATE_CREATED, 
                               STEP.COMMAND,  
							   ACTIVE_START_DATE,
							   ACTIVE_START_TIME
                           FROM MSDB..SYSJOBS JOB
                           INNER JOIN MSDB..SYSJOBSTEPS STEP 
                                               ON JOB.JOB_ID = STEP.JOB_ID
                           INNER JOIN MSDB..SYSJOBSCHEDULES JOBSCH 
                                               ON JOB.JOB_ID = JOBSCH.JOB_ID
						   INNER JOIN MSDB..SYSSCHEDULES SCHEDULE 
                                               ON JOBSCH.SCHEDULE_ID = SCHEDULE.SCHEDULE_ID
                           WHERE 
                                JOB.NAME LIKE 'TORRELIO_SCHEDULE_INDEXES" + EscapeSql(prefix) + "%' AND UPPER(STEP.DATABASE_NAME) = '"+ EscapeSql(dataBase) + "'";

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, provider);
            // A null result, or one without tables, yields an empty list.
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var index = new IndexJobVO();
                    index.Name = row["NAME"].ToString();
                    // msdb stores the start date as an integer in yyyyMMdd form and the time as
                    // HHmmss without leading zeros. The format strings insert separators, for
                    // example 93000 becomes 09:30:00, before the combined text is parsed as a
                    // DateTime.
                    index.ExecuteDate = Convert.ToDateTime(Convert.ToInt64(row["ACTIVE_START_DATE"]).ToString("0000/00/00") + " " + Convert.ToInt64(row["ACTIVE_START_TIME"]).ToString("00:00:00"));
                    // Holds the step's command text, which for jobs from ScheduleJob is the script
                    // after the [DB_SCHEMA] substitution.
                    index.IndexCommand = row["COMMAND"].ToString();
                    indexes.Add(index);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Escapa aspas simples para uso em literais SQL
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null input returns null. Every single quote is doubled so the value can sit inside a
            // '...' literal; O'X becomes O''X.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Agenda a criação de indices no SQL Server
        /// </summary>
        /// <param name="script">Script para criação de indices</param>
        /// <param name="date">Data de processamento do script</param>
        /// <param name="isCold">Identifica se o processamento deve ser feito a frio</param>
        /// <seealso cref="http://www.sqlshack.com/sql-server-scheduler-understand-sql-server-agent-jobs/"/>
        public override void ScheduleJob(string script, DateTime date, string dataBase, string server, bool isCold)
        {
            // The suffix is four hex characters of a new GUID, skipping its first character, e.g.
            // TORRELIO_SCHEDULE_INDEXES_C_3f9a.
            string scheduleName = $"TORRELIO_SCHEDULE_INDEXES_{(isCold ? "C" : "P")}_{Guid.NewGuid().ToString().Substring(1, 4)}";
            //verifica se é para criar no banco local, caso contrário apenas passa o nome do servidor
            string serverName = server.ToLower() == "localhost" ? "(local)" : server;
            // Creates the job. delete_level 1 makes the Agent delete the job after a successful
            // run, so completed jobs drop out of later GetSchedules results.
            string jobScript = $@"EXEC msdb.dbo.sp_add_job 
                                @job_name = N'{scheduleName}', 
		                        @enabled = 1, 
		                        @notify_level_eventlog = 0, 
		                        @notify_level_email = 2, 
		                        @notify_level_netsend = 2, 
		                        @notify_level_page = 2, 
		                        @delete_level = 1, 
		                        @description = N'Job para a criação de indices pendentes.', 
		                        @category_name = N'[Uncategorized (Local)]'";

            // Adds one TSQL step that runs the script in the given database, with [DB_SCHEMA]
            // replaced by [DBO] and quotes doubled. on_success_action 1 ends the job reporting
            // success, and on_fail_action 2 ends it reporting failure.
            string jobStepScript = $@"EXEC msdb.dbo.sp_add_jobstep 
                                @job_name = N'{scheduleName}', 
                                @step_name = N'Step1', 
		                        @step_id = 1, 
		                        @cmdexec_success_code = 0, 
		                        @on_success_action = 1, 
		                        @on_fail_action = 2, 
		                        @retry_attempts = 0, 
		                        @retry_interval = 0, 
		                        @os_run_priority = 0, @subsystem = N'TSQL', 
		                        @command = N'{EscapeSql(script.Replace("[DB_SCHEMA]", "[DBO]"))}', 		                        
		                        @flags = 0,
                                @database_name = N'{EscapeSql(dataBase)}'";

            // Assigns the job to the server name computed above, where localhost was turned into
            // (local).
            string jobServerScript = $@"EXEC msdb.dbo.sp_add_jobserver  
                                    @job_name = N'{scheduleName}', 
                                    @server_name = N'{EscapeSql(serverName)}'";

            // freq_type 1 runs the schedule once, at active_start_date in yyyyMMdd form and
            // active_start_time as HHmm plus 00. For example, 14:35:50 becomes 143500, so the
            // seconds of date are dropped.
            string jobScheduleScript = $@"EXEC msdb.dbo.sp_add_jobschedule 
                                @job_name = N'{scheduleName}', 
                                @name = N'Schedule1', 
		                        @enabled = 1, 
		                        @freq_type = 1, 
		                        @freq_interval = 1, 
		                        @freq_subday_type = 0, 
		                        @freq_subday_interval = 0, 
		                        @freq_relative_interval = 0, 
		                        @freq_recurrence_factor = 1, 
		                        @active_start_date ={date.ToString("yyyyMMdd")}, 
		                        @active_end_date = 99991231, 
		                        @active_start_time = {date.ToString("HHmm") + "00"}";          
            
            // Order matters: the job must exist before its step, server and schedule can be
            // attached to it by name. The four calls run one after another on the inherited
            // connection and transaction.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, jobScript);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, jobStepScript);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, jobServerScript);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, jobScheduleScript);
        }

        /// <summary>
        /// Cancela o job informado
        /// </summary>
        /// <param name="scheduleName">Nome do job</param>
        public override void CancelSchedule(string scheduleName)
        {
            // Deletes an Agent job by name, such as one read through GetColdSchedules or
            // GetProcessingSchedules, after doubling any quotes in the name.
            string sql = $@"EXEC msdb.dbo.sp_delete_job @job_name = N'{EscapeSql(scheduleName)}';";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        #endregion
    }
}

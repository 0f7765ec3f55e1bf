/*
 * Builds and runs the SQL Server maintenance objects for the cleaning and adjust routines: SQL
 * Agent jobs in msdb plus the procedures and tables those jobs call. GetCommands picks the command
 * set that matches the server's major version and filters it by object type, and every other
 * method takes its SQL from it. The Get...Script(s) methods join those commands into one text with
 * GO lines between them, to be run as a script. SchedulleNewJob and the Create... and Update...
 * methods instead execute each command on its own through the inherited dbConnection and
 * dbTransaction. GetJobList reads jobs back from msdb and reverses the encoding that
 * MountAddJobScript applies to duration, weekdays and start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.Util;
using System.Data.SqlClient;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLDbMaintenanceDAOImpl : AbstractDbMaintenanceDAOImpl
    {
        /// <summary>
        /// Obtém a lista de scripts que devem ser executados, de acordo com o tipo de objeto passado por parâmetro
        /// </summary>
        /// <param name="dbObj">O tipo de objeto que determina qual conjunto de instruções será utilizado</param>
        /// <returns>Lista com os scripts a serem executados corrigidos para se adaptar a base de dados desejada</returns>
        private List<string> GetCommands(DbObjectType dbObj)
        {
            List<string> lstCommands;
            long dbVersion = dbProvider.GetDatabaseVersion(dbConnection);

            SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder(dbConnection.ConnectionString);

            connStrBuilder.ConnectionString = dbConnection.ConnectionString;
            // A DataSource containing a backslash names an instance and is passed through as the
            // host. Any other value, such as a plain server name or a host with a comma port, is
            // replaced by "(local)".
            string stringHost = connStrBuilder.DataSource.Contains("\\") ? connStrBuilder.DataSource : "(local)";
            // The version selects the config class: 8 and 9 share the 2005 set and 10 uses the
            // 2008 set. Any other value, newer ones included, falls to the 2014 set.
            switch (dbVersion)
            {
                case 8:
                case 9:
                    lstCommands = (from x in (new SQL2005DbMaintenanceConfig(stringHost, dbConnection.Database)).DatabaseCommands
                                   where x.ObjectType == dbObj
                                   select x.StrCommand).ToList();
                    break;
                case 10: //SQL Server 2008 ou 2008R2 (10.0.x)
                    lstCommands = (from x in (new SQL2008DbMaintenanceConfig(stringHost, dbConnection.Database)).DatabaseCommands
                                   where x.ObjectType == dbObj
                                   select x.StrCommand).ToList();
                    break;
                default:
                    lstCommands = (from x in (new SQL2014DbMaintenanceConfig(stringHost, dbConnection.Database)).DatabaseCommands
                                   where x.ObjectType == dbObj
                                   select x.StrCommand).ToList();
                    break;
            }

            List<string> resultCommands = new List<string>();
            // Commands may carry the <BANCO_DE_DADOS> token, which is replaced here with the
            // connection's database name. The config classes also receive that name in their
            // constructors.
            lstCommands.ForEach((x) => resultCommands.Add(x.Replace("<BANCO_DE_DADOS>", dbConnection.Database)));
            return resultCommands;
        }

        /// <summary>
        /// Determina qual será o valor de intervalo de execução de uma rotina com base em uma lista de dias da semana passados por parâmetro
        /// </summary>
        /// <param name="days">A lista de dias no formato do enum</param>
        /// <returns>Inteiro dizendo se o job deve ser executado ou não nos dias solicitados</returns>
        private int GetIntervalFromWeekDaysList(List<WeekDaysEnum> days)
        {
            // Builds a seven-bit mask from Sunday = 1, doubling each day up to Saturday = 64. For
            // MON, WED and FRI the result is 2 + 8 + 32 = 42. An empty list gives 0, and a
            // repeated day counts once because only Contains is tested.
            int interval = 0;
            interval = interval + (days.Contains(WeekDaysEnum.SUN) ? 1 : 0);
            interval = interval + (days.Contains(WeekDaysEnum.MON) ? 2 : 0);
            interval = interval + (days.Contains(WeekDaysEnum.TUE) ? 4 : 0);
            interval = interval + (days.Contains(WeekDaysEnum.WED) ? 8 : 0);
            interval = interval + (days.Contains(WeekDaysEnum.THU) ? 16 : 0);
            interval = interval + (days.Contains(WeekDaysEnum.FRI) ? 32 : 0);
            interval = interval + (days.Contains(WeekDaysEnum.SAT) ? 64 : 0);
            return interval;
        }

        /// <summary>
        /// Duplica os apóstrofos de um valor para uso dentro de um literal de texto T-SQL
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // A null value stays null, and it's becomes it''s. This is used wherever a value must
            // be written into returned script text instead of being passed as a parameter.
            return value == null ? null : value.Replace("'", "''");
        }

        public override void SchedulleNewJob(DbMaintenanceJobVO job, string connectorUserName, JobTypeEnum jobType)
        {
            // MountAddJobScript may write a default Duration back onto the caller's job before the
            // commands run.
            List<string> strCommands = MountAddJobScript(job, jobType);
            // Each command runs as its own statement, in list order, inside the current
            // transaction, and the scalar results are discarded.
            strCommands.ForEach((x) => DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, x));
        }

        public override void DeleteJob(string jobName, string connectorUser)
        {
            // The job name goes in as a parameter here, while GetDeleteJobScript has to inline it.
            // A null name becomes an empty string.
            string query = string.Format("EXEC msdb.dbo.sp_delete_job @job_name = {0}JOBNAME", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("JOBNAME", jobName ?? string.Empty);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        public override string GetUpdateJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType)
        {
            // The delete comes first so the add can reuse the same job name. Each half ends with a
            // GO line so a script runner executes them as separate batches.
            return GetDeleteJobScript(job.JobName, connectorUser) + Environment.NewLine + "GO" + Environment.NewLine +
                    GetAddJobScript(job, connectorUser, jobType) + Environment.NewLine + "GO";
        }
        
        public override bool JobNameExists(string jobName, string connectorUser)
        {
            // The name is matched with LIKE, and the method returns true when the count is above
            // zero.
            string query = string.Format("SELECT COUNT(*) FROM MSDB..SYSJOBS JOB WHERE JOB.NAME LIKE {0}JOBNAME", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("JOBNAME", jobName ?? string.Empty);
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, dbParams));
            return count > 0;
        }

        public override string GetDeleteJobScript(string jobName, string connectorUser)
        {
            // Returned script text cannot carry parameters, so the name is inlined as an N''
            // literal with its apostrophes doubled.
            return "EXEC msdb.dbo.sp_delete_job @job_name = N'" + EscapeSqlLiteral(jobName) + "'";
        }

        public override string GetAddJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType)
        {
            List<string> strCommands = MountAddJobScript(job, jobType);
            // Commands are joined with GO lines between them. Unlike GetUpdateJobScript, no GO
            // follows the last command.
            return string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands);
        }

        private List<string> MountAddJobScript(DbMaintenanceJobVO job, JobTypeEnum jobType)
        {
            // Cleaning jobs use the TLogJob commands; every other jobType, Adjust included, uses
            // the StatsJob commands.
            List<string> commands = GetCommands(jobType == JobTypeEnum.Cleaning ? DbObjectType.TLogJob : DbObjectType.StatsJob);
            List<string> strCommands = new List<string>();
            foreach (string command in commands)
            {
                string sql = command;
                // A Duration of zero or less means no limit was given. Adjust jobs then default to
                // 168 hours, written onto the caller's job object, so later commands in this loop
                // see a positive value. Other job types have the "@TempoLimite = #tempoLimite"
                // text removed from each command instead.
                if (job.Duration <= 0)
                {
                    if (jobType == JobTypeEnum.Adjust)
                        job.Duration = 168;
                    else
                        sql = sql.Replace("@TempoLimite = #tempoLimite", string.Empty);
                }

                // #tempoLimite gets minutes for Adjust (hours * 60, so 168 becomes 10080) and the
                // raw Duration otherwise. #freq_interval gets the weekday mask. The start date is
                // written as yyyyMMdd and the time as HHmm plus "00" seconds, so 14:35 becomes
                // 143500.
                sql = sql.Replace("#jobName", EscapeSqlLiteral(job.JobName.ToString()))
                    .Replace("#tempoLimite", jobType == JobTypeEnum.Adjust ? (job.Duration * 60).ToString() : job.Duration.ToString())
                    .Replace("#freq_interval", GetIntervalFromWeekDaysList(job.WeekDays).ToString())
                    .Replace("#active_start_date", job.StartDateTime.ToString("yyyyMMdd"))
                    .Replace("#active_start_time", job.StartDateTime.ToString("HHmm") + "00");
                strCommands.Add(sql);
            }
            return strCommands;
        }

        public override List<DbMaintenanceJobVO> GetJobList(string connectorUser, JobTypeEnum jobType)
        {
            // Jobs are told apart by the start of their step command text. The pattern is a fixed
            // string, while the database name is passed as a parameter.
            string filter = jobType == JobTypeEnum.Cleaning ? "EXEC LIMPA_REGISTROS_EXPIRADOS%" : "exec TK_MAN_STATS%";
            List<DbMaintenanceJobVO> jobList = new List<DbMaintenanceJobVO>();
            // The four-table join returns one row for each matching step and schedule pair, so a
            // job with several schedules appears more than once.
            string sql = @"SELECT JOB.NAME, JOB.DATE_CREATED, STEP.COMMAND, ACTIVE_START_DATE, ACTIVE_START_TIME, SCHEDULE.freq_interval
                               FROM MSDB..SYSJOBS JOB
                               INNER JOIN MSDB..SYSJOBSTEPS STEP ON JOB.JOB_ID = STEP.JOB_ID
                               INNER JOIN MSDB..SYSJOBSCHEDULES JOBSCH ON JOB.JOB_ID = JOBSCH.JOB_ID
             INNER JOIN MSDB..SYSSCHEDULES SCHEDULE ON JOBSCH.SCHEDULE_ID = SCHEDULE.SCHEDULE_ID
                               WHERE STEP.COMMAND LIKE '" + filter + "' AND UPPER(STEP.DATABASE_NAME) = " + dbProvider.DBParameterPrefix() + "DBNAME";

            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("DBNAME", dbConnection.Database ?? string.Empty);
            DataSet rs = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbParams);
            // A null DataSet, or one without tables, returns an empty list.
            if (rs != null && rs.Tables.Count > 0)
            {
                foreach (DataRow row in rs.Tables[0].Rows)
                {
                    DbMaintenanceJobVO job = new DbMaintenanceJobVO();
                    job.JobName = row["NAME"].ToString();
                    // ACTIVE_START_DATE is a yyyyMMdd integer. The custom format "0000/00/00"
                    // inserts slashes so Convert.ToDateTime can parse it as year/month/day.
                    job.StartDateTime = Convert.ToDateTime(Convert.ToInt64(row["ACTIVE_START_DATE"]).ToString("0000/00/00"));
                    // ACTIVE_START_TIME is an HHmmss integer that drops leading zeros, so it is
                    // padded to six digits first. For example, 93000 becomes 093000, which adds 9
                    // hours and 30 minutes; seconds are dropped.
                    job.StartDateTime = job.StartDateTime.AddHours(Convert.ToInt32(row["ACTIVE_START_TIME"].ToString().PadLeft(6, '0').Substring(0, 2)));
                    job.StartDateTime = job.StartDateTime.AddMinutes(Convert.ToInt32(row["ACTIVE_START_TIME"].ToString().PadLeft(6, '0').Substring(2, 2)));

                    string durationString = row["COMMAND"].ToString();
                    if (jobType == JobTypeEnum.Adjust)
                    {
                        // For adjust jobs the duration is the text after @DIF_MIN, cut at the next
                        // comma. A command lacking either marker makes Substring throw.
                        durationString = durationString.Substring(durationString.IndexOf("@DIF_MIN"));
                        durationString = durationString.Substring(0, durationString.IndexOf(","));
                    }

                    // Other job types keep whatever OnlyNumerics returns for the whole command
                    // text.
                    durationString = durationString.OnlyNumerics();
                    if (!string.IsNullOrWhiteSpace(durationString))
                    {
                        if (jobType == JobTypeEnum.Adjust)
                        {
                            int minutes = Convert.ToInt32(durationString);
                            // Stored minutes convert back to whole hours, so 1440 gives 24 and 90
                            // gives 1. The value 10080, which MountAddJobScript writes for the
                            // 168-hour default, maps to -1.
                            job.Duration = (minutes == 10080) ? -1 : minutes / 60;
                        }
                        else
                        {
                            job.Duration = Convert.ToInt32(durationString);
                        }
                    }
                    else
                    {
                        // -1 marks a job whose command text yielded no digits.
                        job.Duration = -1;
                    }

                    // For jobs created here, freq_interval holds the mask built by
                    // GetIntervalFromWeekDaysList.
                    int intervalo = Convert.ToInt32(row["freq_interval"].ToString());
                    string intervalo_bin = uUtil.DecimalParaBinario(intervalo);
                    // Each position of the string returned by uUtil.DecimalParaBinario is read as
                    // one day, from position 0 for Sunday to position 6 for Saturday. The length
                    // checks skip positions past the end of the string.
                    if (intervalo_bin.Substring(0, 1) == "1") job.WeekDays.Add(WeekDaysEnum.SUN);
                    if (intervalo_bin.Length > 1 && intervalo_bin.Substring(1, 1) == "1") job.WeekDays.Add(WeekDaysEnum.MON);
                    if (intervalo_bin.Length > 2 && intervalo_bin.Substring(2, 1) == "1") job.WeekDays.Add(WeekDaysEnum.TUE);
                    if (intervalo_bin.Length > 3 && intervalo_bin.Substring(3, 1) == "1") job.WeekDays.Add(WeekDaysEnum.WED);
                    if (intervalo_bin.Length > 4 && intervalo_bin.Substring(4, 1) == "1") job.WeekDays.Add(WeekDaysEnum.THU);
                    if (intervalo_bin.Length > 5 && intervalo_bin.Substring(5, 1) == "1") job.WeekDays.Add(WeekDaysEnum.FRI);
                    if (intervalo_bin.Length > 6 && intervalo_bin.Substring(6, 1) == "1") job.WeekDays.Add(WeekDaysEnum.SAT);

                    jobList.Add(job);
                }
            }
            return jobList;
        }

        public override bool CleaningProceduresExist()
        {
            // Type P is a T-SQL procedure and PC is a CLR procedure, so either kind of
            // LIMPA_REGISTROS_EXPIRADOS counts. OBJECT_ID resolves the name in the connection's
            // current database.
            string sql = "SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(N'LIMPA_REGISTROS_EXPIRADOS') AND type IN ( N'P', N'PC' )";
            string resultString = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString();
            // A blank scalar reads as false instead of reaching Convert.ToInt32.
            return (!string.IsNullOrWhiteSpace(resultString) && Convert.ToInt32(resultString) > 0) ? true : false;
        }

        public override string GetCleaningProceduresScripts()
        {
            // The TLogProcedure commands come before the CleaningProcedure ones, and
            // CreateCleaningProcedures runs the same list in the same order.
            List<string> strCommands = GetCommands(DbObjectType.TLogProcedure);
            strCommands.AddRange(GetCommands(DbObjectType.CleaningProcedure));

            return string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands);
        }

        public override void CreateCleaningProcedures()
        {
            List<string> strCommands = GetCommands(DbObjectType.TLogProcedure);
            strCommands.AddRange(GetCommands(DbObjectType.CleaningProcedure));

            // Each command is sent on its own inside the current transaction, with no GO
            // separators.
            foreach (string strCommand in strCommands)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);
        }

        public override string GetCleaningUpdateScripts(DbCleaningParamsVO cleaningParams, string newVersion)
        {
            string strCommand = string.Empty;
            List<string> strCommands = GetCommands(DbObjectType.CleaningDrop);
            // The script has four sections in order: drops, tables, procedures, then the parameter
            // INSERT, each closed by GO. UpdateCleaningVersion executes the first three in the
            // same order.
            strCommand = string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands) + Environment.NewLine + "GO";

            strCommands = GetCommands(DbObjectType.CleaningTable);
            strCommand += Environment.NewLine + string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands) + Environment.NewLine + "GO";

            strCommands = GetCommands(DbObjectType.TLogProcedure);
            strCommands.AddRange(GetCommands(DbObjectType.CleaningProcedure));
            strCommand += Environment.NewLine + string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands) + Environment.NewLine + "GO";

            // A true TipLimTLog writes an empty string into the column, and false writes PROC.
            string tipLimTLog = cleaningParams.TipLimTLog ? string.Empty : "PROC";

            // Values are inlined because the result is script text. Booleans become 1 or 0,
            // numbers go in as string.Format renders them, and strings are escaped. MsgLog is
            // fixed at 1 and TemAtrLoo at '00:00:01'.
            string insertScript = string.Format(@"INSERT INTO TBPARLIMDOCS (BulkLogged, DiaVidDoc, DirBkpTLog, LimTLog, NomJobTLog, PreserveRejecteds, QtdRegLimLoo, TipLimTLog, TotDiaExc, MsgLog, TemAtrLoo, Version) 
                                 VALUES ({0}, {1}, '{2}', {3}, '{4}', {5}, {6}, '{7}', {8}, {9}, '00:00:01', '{10}')",
                   cleaningParams.BulkLogged ? 1 : 0, cleaningParams.DiaVidDoc, EscapeSqlLiteral(cleaningParams.DirBkpTLog), cleaningParams.LimTLog ? 1 : 0, EscapeSqlLiteral(cleaningParams.NomJobTLog),
                   cleaningParams.PreserveRejecteds ? 1 : 0, cleaningParams.QtdRegLimLoo, tipLimTLog, cleaningParams.TotDiaExc, 1, EscapeSqlLiteral(newVersion));

            strCommand += Environment.NewLine + insertScript + Environment.NewLine + "GO";

            return strCommand;
        }

        public override void UpdateCleaningVersion()
        {
            // All four command lists are fetched before anything runs. Execution then follows the
            // drop, table, procedure order, without the INSERT that GetCleaningUpdateScripts adds.
            List<string> strCommands = GetCommands(DbObjectType.CleaningDrop);
            List<string> strCommands2 = GetCommands(DbObjectType.CleaningTable);
            List<string> strCommands3 = GetCommands(DbObjectType.TLogProcedure);
            strCommands3.AddRange(GetCommands(DbObjectType.CleaningProcedure));

            foreach (string strCommand in strCommands)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);

            foreach (string strCommand in strCommands2)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);

            foreach (string strCommand in strCommands3)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);
        }

        /// <summary>
        /// Verifica na base de dados se existe alguma rotina de ajuste
        /// </summary>
        /// <returns>True caso exista pelo menos uma rotina de ajuste, False caso contrário</returns>
        public override bool AdjustProceduresExist()
        {
            // Only TK_MAN_IDX is checked, of either procedure type, and a blank result reads as
            // false.
            string sql = "SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(N'TK_MAN_IDX') AND type IN ( N'P', N'PC' )";
            string resultString = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString();
            return (!string.IsNullOrWhiteSpace(resultString) && Convert.ToInt32(resultString) > 0) ? true : false;
        }

        /// <summary>
        /// Cria as rotinas de ajuste na base caso ela ainda não exista
        /// </summary>
        public override void CreateAdjustProcedures()
        {
            // TLogProcedure is shared with the cleaning routines, so creating the adjust
            // procedures also issues those commands again.
            List<string> strCommands = GetCommands(DbObjectType.TLogProcedure);
            strCommands.AddRange(GetCommands(DbObjectType.AdjustProcedure));

            foreach (string strCommand in strCommands)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);
        }

        /// <summary>
        /// Obtém os scripts que cria a(s) procedure(s) de ajuste
        /// </summary>
        /// <returns>String com os scripts</returns>
        public override string GetAdjustProceduresScripts()
        {
            List<string> strCommands = GetCommands(DbObjectType.TLogProcedure);
            strCommands.AddRange(GetCommands(DbObjectType.AdjustProcedure));

            return string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands);
        }

        /// <summary>
        /// Atualiza o a(s) procedure(s) de ajuste
        /// </summary>
        public override void UpdateAjustVersion()
        {
            // Mirrors UpdateCleaningVersion, using the Adjust drop, table and procedure sets.
            List<string> strCommands = GetCommands(DbObjectType.AdjustDrop);
            List<string> strCommands2 = GetCommands(DbObjectType.AdjustTable);
            List<string> strCommands3 = GetCommands(DbObjectType.TLogProcedure);
            strCommands3.AddRange(GetCommands(DbObjectType.AdjustProcedure));

            foreach (string strCommand in strCommands)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);

            foreach (string strCommand in strCommands2)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);

            foreach (string strCommand in strCommands3)
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strCommand);
        }

        /// <summary>
        /// Obtém os scripts que atualiza os parâmetros do SPACE
        /// </summary>
        /// <param name="parameters">Os parâmetros atuais do SPACE</param>
        /// <param name="newVersion">A versão do sistema</param>
        public override string GetUpdateAdjustScripts(DbAdjustParamsVO parameters, string newVersion)
        {
            string strCommand = string.Empty;

            // Uses the same section layout as GetCleaningUpdateScripts, built from the Adjust
            // command sets.
            List<string> strCommands = GetCommands(DbObjectType.AdjustDrop);
            strCommand = string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands) + Environment.NewLine + "GO";

            strCommands = GetCommands(DbObjectType.AdjustTable);
            strCommand += Environment.NewLine + string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands) + Environment.NewLine + "GO";

            strCommands = GetCommands(DbObjectType.TLogProcedure);
            strCommands.AddRange(GetCommands(DbObjectType.AdjustProcedure));
            strCommand += Environment.NewLine + string.Join(Environment.NewLine + " GO " + Environment.NewLine, strCommands) + Environment.NewLine + "GO";

            // Same mapping as for cleaning: true gives an empty string, false gives PROC.
            string tipLimTLog = parameters.TipLimTLog ? string.Empty : "PROC";

            // This INSERT fills only these five columns of TBPARMANDB, with the string values
            // escaped for the literal.
            string insertScript = string.Format(
                        @"INSERT INTO TBPARMANDB (DirBkpTLog, LimTLog, NomJobTLog, TipLimTLog, Version) 
                                 VALUES ('{0}', {1}, '{2}', '{3}', '{4}')",
                EscapeSqlLiteral(parameters.DirBkpTLog), parameters.LimTLog ? 1 : 0, EscapeSqlLiteral(parameters.NomJobTLog),
                tipLimTLog, EscapeSqlLiteral(newVersion) );

            strCommand += Environment.NewLine + insertScript + Environment.NewLine + "GO";

            return strCommand;
        }
    }
}

/*
 * Oracle data access for database maintenance: it reads and inserts the TBPARLIMDOCS parameters
 * row, checks for and creates the LIMPA_REGISTROS_EXPIRADOS procedure, and schedules, lists and
 * drops the DBMS_SCHEDULER jobs that call it. Every DDL and job statement comes from GetCommands,
 * which takes the command templates from OracleDbMaintenanceConfig and puts in the current
 * database name. Callers pick templates by DbObjectType. Each method either runs the statements
 * over the shared dbConnection and dbTransaction, or joins them with slash lines into a script for
 * running by hand. Job names are qualified with the connector user as user.job.
 */
#region DEPENDENCIES
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.DAO.Core;
using System.Data;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.Core.DAL;
using System.Linq;
using JalvaTec.Util;
using System.Globalization;
#endregion

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDbMaintenanceDAOImpl : AbstractDbMaintenanceDAOImpl
    {
        #region CONFIGS
        /// <summary>
        /// Builds a new list on every call, replacing each &lt;BANCO_DE_DADOS&gt; marker in the
        /// configured templates with the connection's database name. It keeps each template's
        /// ObjectType so callers can filter by kind of object.
        /// </summary>
        private List<Command> GetCommands()
        {
            List<Command> commands = new List<Command>();
            OracleDbMaintenanceConfig config = new OracleDbMaintenanceConfig(this.dbConnection.Database);
            config.DatabaseCommands.ForEach(x => commands.Add(new Command { StrCommand = x.StrCommand.Replace("<BANCO_DE_DADOS>", this.dbConnection.Database), ObjectType = x.ObjectType, }));
            return commands;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Produces one statement per CleaningJob template by swapping the # placeholders for the
        /// job's values. For a start at 14:05, #startHour becomes 14, #startMinute becomes 05 and
        /// #start_Date ends in 14:05:00, with seconds always forced to zero.
        /// </summary>
        private List<string> MountAddJobScript(DbMaintenanceJobVO job, string connectorUser)
        {
            List<string> result = new List<string>();
            List<string> dayOfWeekList = new List<string>();
            job.WeekDays.ForEach(x => dayOfWeekList.Add(x.ToString()));

            foreach (var command in GetCommands().Where(x => x.ObjectType == DbObjectType.CleaningJob).Select(x => x.StrCommand))
            {
                // When Duration is -1, the whole "(#tempoLimite)" text is removed first. This must
                // happen before the general #tempoLimite replacement below, which would otherwise
                // leave "(-1)" in the statement.
                string str = job.Duration == -1 ? command.Replace("(#tempoLimite)", string.Empty) : command;

                // Qualifies the job name with the connector user, doubling single quotes in both
                // parts so they stay inside SQL string literals.
                str = str.Replace("#jobName", string.Format("{0}.{1}", EscapeSqlLiteral(connectorUser), EscapeSqlLiteral(job.JobName)));
                str = str.Replace("#tempoLimite", job.Duration.ToString());
                str = str.Replace("#start_Date", job.StartDateTime.ToString("dd-MM-yyyy HH:mm:") + "00");
                // Week days are written by their WeekDaysEnum names, comma separated; GetJobList
                // later reads them back by matching the same names.
                str = str.Replace("#daysOfWeek", string.Join(",", dayOfWeekList));
                str = str.Replace("#startHour", job.StartDateTime.ToString("HH"));
                str = str.Replace("#startMinute", job.StartDateTime.ToString("mm"));
                str = str.Replace("#connectorUser", EscapeSqlLiteral(connectorUser));
                result.Add(str);
            }

            return result;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a single-quoted SQL literal; null
        /// passes through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region ADJUST
        public override bool AdjustProceduresExist()
        {
            return false;
        }

        public override void CreateAdjustProcedures()
        {
            throw new NotImplementedException();
        }

        public override string GetAdjustProceduresScripts()
        {
            throw new NotImplementedException();
        }

        public override void UpdateAjustVersion()
        {
            throw new NotImplementedException();
        }

        public override string GetUpdateAdjustScripts(DbAdjustParamsVO parameters, string newVersion)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region CLEANING

        /// <summary>
        /// Reads only the first row (ROWNUM &lt; 2) and returns null when the table is empty;
        /// FillDbCleaningParameters maps the row to the VO.
        /// </summary>
        public override DbCleaningParamsVO GetDbCleaningParams()
        {
            string cmdGetParameters = "SELECT * FROM TBPARLIMDOCS WHERE ROWNUM < 2";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, cmdGetParameters);
            if (dsResult.Tables[0].Rows.Count == 0)
                return null;

            return FillDbCleaningParameters(dsResult.Tables[0].Rows[0]);
        }

        public override void AddDbCleaningParams(DbCleaningParamsVO cleaningParams)
        {
            // The provider's parameter prefix makes every value a bound parameter instead of text
            // inside the statement.
            string cmdInsertParams = string.Format(@"INSERT INTO TBPARLIMDOCS (DiaVidDoc, PreserveRejecteds, QtdRegLimLoo, TotDiaExc, MsgLog, TemAtrLoo, Version) VALUES ({0}DiaVidDoc, {0}PreserveRejecteds, {0}QtdRegLimLoo, {0}TotDiaExc, {0}MsgLog, {0}TemAtrLoo, {0}Version)", this.dbProvider.DBParameterPrefix());

            var paramsDB = new DataBaseParameters(DatabaseContext.Instance.Provider);
            paramsDB.Add("DiaVidDoc", cleaningParams.DiaVidDoc);
            paramsDB.Add("QtdRegLimLoo", cleaningParams.QtdRegLimLoo);
            // TemAtrLoo is set to one second past today's midnight and MsgLog is fixed at 1,
            // whatever the VO holds.
            paramsDB.Add("TemAtrLoo", DateTime.Now.Date.AddSeconds(1));
            paramsDB.Add("TotDiaExc", cleaningParams.TotDiaExc);
            paramsDB.Add("MsgLog", 1);
            paramsDB.Add("PreserveRejecteds", cleaningParams.PreserveRejecteds);
            // A blank or whitespace Version is stored as "0.00".
            paramsDB.Add("Version", String.IsNullOrWhiteSpace(cleaningParams.Version) ? "0.00" : cleaningParams.Version);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, cmdInsertParams, paramsDB, false);
        }

        public override bool CleaningProceduresExist()
        {
            // USER_OBJECTS holds only the current schema, so a procedure with this name under
            // another owner is not counted.
            string cmdCheckExist = @"SELECT COUNT(*) FROM USER_OBJECTS WHERE UPPER(OBJECT_NAME) = 'LIMPA_REGISTROS_EXPIRADOS' AND OBJECT_TYPE = 'PROCEDURE'";
            string result = DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, cmdCheckExist).ToString();
            if (String.IsNullOrWhiteSpace(result))
                return false;
            return Convert.ToInt32(result) > 0;
        }

        /// <summary>
        /// Separates the procedure templates with a line holding only a slash, which Oracle script
        /// runners use to end each PL/SQL block.
        /// </summary>
        public override string GetCleaningProceduresScripts()
        {
            return string.Join(Environment.NewLine + "/" + Environment.NewLine, GetCommands().Where(x => x.ObjectType == DbObjectType.CleaningProcedure).Select(x => x.StrCommand));
        }

        public override void CreateCleaningProcedures()
        {
            // Runs each procedure template as its own statement, in configured order, inside the
            // current transaction.
            foreach (var command in GetCommands().Where(x => x.ObjectType == DbObjectType.CleaningProcedure).Select(x => x.StrCommand))
            {
                DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, command);
            }
        }

        /// <summary>
        /// Builds a full upgrade script in the order UpdateCleaningVersion runs it: drops, then
        /// tables, then procedures, each group ended by a slash line. It finishes with an INSERT of
        /// the parameters row that carries newVersion.
        /// </summary>
        public override string GetCleaningUpdateScripts(DbCleaningParamsVO cleaningParams, string newVersion)
        {
            string result = string.Empty;
            List<Command> commands = GetCommands();

            result = string.Join(Environment.NewLine + "/" + Environment.NewLine, commands.Where(x => x.ObjectType == DbObjectType.CleaningDrop).Select(x => x.StrCommand)) + Environment.NewLine + "/";
            result += Environment.NewLine + string.Join(Environment.NewLine + "/" + Environment.NewLine, commands.Where(x => x.ObjectType == DbObjectType.CleaningTable).Select(x => x.StrCommand)) + Environment.NewLine + "/";
            result += Environment.NewLine + string.Join(Environment.NewLine + "/" + Environment.NewLine, commands.Where(x => x.ObjectType == DbObjectType.CleaningProcedure).Select(x => x.StrCommand)) + Environment.NewLine + "/";

            // Unlike AddDbCleaningParams, values are written straight into the text. For example,
            // DiaVidDoc 30, PreserveRejecteds true, QtdRegLimLoo 500, TotDiaExc 10 and newVersion
            // 1.02 give VALUES (30, 1, 500, 10, 1, fixed timestamp, '1.02').
            string insert = string.Format(@"INSERT INTO TBPARLIMDOCS (DiaVidDoc, PreserveRejecteds, QtdRegLimLoo, TotDiaExc, MsgLog, TemAtrLoo, Version) 
                                 VALUES ({0}, {1}, {2}, {3}, {4}, to_timestamp('01-01-18 00:00:01','DD-MM-YY HH24:MI:SS'), '{5}');",
                                cleaningParams.DiaVidDoc, cleaningParams.PreserveRejecteds ? 1 : 0, cleaningParams.QtdRegLimLoo, cleaningParams.TotDiaExc, 1, newVersion);

            result += Environment.NewLine + insert;
            return result;
        }

        /// <summary>
        /// Runs the same three groups as GetCleaningUpdateScripts in the same order, drops first,
        /// then tables, then procedures, all inside the current transaction.
        /// </summary>
        public override void UpdateCleaningVersion()
        {
            List<Command> commands = GetCommands();
            foreach (var s in commands.Where(x => x.ObjectType == DbObjectType.CleaningDrop).Select(x => x.StrCommand))
            {
                DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, s);
            }
            foreach (var s in commands.Where(x => x.ObjectType == DbObjectType.CleaningTable).Select(x => x.StrCommand))
            {
                DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, s);
            }
            foreach (var s in commands.Where(x => x.ObjectType == DbObjectType.CleaningProcedure).Select(x => x.StrCommand))
            {
                DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, s);
            }
        }
        #endregion

        #region JOBS
        /// <summary>
        /// Runs the statements from MountAddJobScript one by one in the current transaction.
        /// </summary>
        public override void SchedulleNewJob(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType)
        {
            List<string> jobCommands = MountAddJobScript(job, connectorUser);
            jobCommands.ForEach(x => DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, x));
        }

        /// <summary>
        /// Drops the job by the same user.job name that MountAddJobScript gives it at creation.
        /// </summary>
        public override void DeleteJob(string jobName, string connectorUser)
        {
            string cmd = "BEGIN DBMS_SCHEDULER.DROP_JOB('" + EscapeSqlLiteral(connectorUser) + "." + EscapeSqlLiteral(jobName) + "'); END;";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, cmd);
        }

        /// <summary>
        /// Lists the caller's scheduler jobs whose action mentions LIMPA_REGISTROS_EXPIRADOS and
        /// rebuilds each VO. The date comes from START_DATE, the duration from the numeric text in
        /// JOB_ACTION, and the days, hour and minute from REPEAT_INTERVAL.
        /// </summary>
        public override List<DbMaintenanceJobVO> GetJobList(string connectorUser, JobTypeEnum jobType)
        {
            List<DbMaintenanceJobVO> result = new List<DbMaintenanceJobVO>();

            string cmdGetSchedules = "SELECT JOB_NAME, JOB_ACTION, TO_CHAR(START_DATE, 'yyyy/mm/dd') START_DATE, REPEAT_INTERVAL FROM ALL_SCHEDULER_JOBS WHERE JOB_ACTION LIKE '%LIMPA_REGISTROS_EXPIRADOS%' AND UPPER(OWNER) = UPPER('" + EscapeSqlLiteral(connectorUser) + "')";
            DataSet dsSchedules = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, cmdGetSchedules, dbProvider);

            if (dsSchedules != null && dsSchedules.Tables.Count > 0)
            {
                foreach (DataRow drSchedule in dsSchedules.Tables[0].Rows)
                {
                    DbMaintenanceJobVO job = new DbMaintenanceJobVO();
                    job.JobName = drSchedule["JOB_NAME"].ToString();
                    // The query formats START_DATE as yyyy/mm/dd, so only the date part survives
                    // here; hour and minute are added back from REPEAT_INTERVAL below.
                    job.StartDateTime = DateTime.ParseExact(drSchedule["START_DATE"].ToString(), "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None).Date;

                    string tempoLimite = drSchedule["JOB_ACTION"].ToString().OnlyNumerics();

                    // No numeric text in the action maps back to -1, the value MountAddJobScript
                    // treats as no time limit.
                    job.Duration = String.IsNullOrWhiteSpace(tempoLimite) ? -1 : Convert.ToInt32(tempoLimite);

                    // REPEAT_INTERVAL is split on semicolons and read by position: part 1 holds
                    // the days, part 2 the hour and part 3 the minute.
                    string[] dayOfWeek = drSchedule["REPEAT_INTERVAL"].ToString().Split(';');
                    if (dayOfWeek != null && dayOfWeek.Count() > 0)
                    {
                        string days = dayOfWeek[1];
                        var diasDaSemana = Enum.GetValues(typeof(WeekDaysEnum)).Cast<WeekDaysEnum>();
                        foreach (var item in diasDaSemana)
                        {
                            // A substring match: each WeekDaysEnum name that appears anywhere in
                            // the day part is added.
                            if (days.Contains(item.ToString()))
                            {
                                job.WeekDays.Add(item);
                            }
                        }

                        // A part 2 whose digits are 14 and a part 3 whose digits are 5 move the
                        // midnight start to 14:05.
                        job.StartDateTime = job.StartDateTime.AddHours(Convert.ToInt32(dayOfWeek[2].OnlyNumerics()));
                        job.StartDateTime = job.StartDateTime.AddMinutes(Convert.ToInt32(dayOfWeek[3].OnlyNumerics()));
                    }

                    result.Add(job);
                }
            }

            return result;
        }

        public override string GetAddJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType)
        {
            List<string> jobCommands = MountAddJobScript(job, connectorUser);
            // Gives the same statements SchedulleNewJob runs, separated by slash lines for a
            // script.
            return string.Join(Environment.NewLine + "/" + Environment.NewLine, jobCommands);
        }

        public override string GetDeleteJobScript(string jobName, string connectorUser)
        {
            // Gives the same text that DeleteJob runs.
            return "BEGIN DBMS_SCHEDULER.DROP_JOB('" + EscapeSqlLiteral(connectorUser) + "." + EscapeSqlLiteral(jobName) + "'); END;";
        }

        public override string GetUpdateJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType)
        {
            // An update is written as a drop followed by a create, each ended by a slash line, so
            // running it replaces the job under its name.
            return GetDeleteJobScript(job.JobName, connectorUser) + Environment.NewLine + "/" + Environment.NewLine + GetAddJobScript(job, connectorUser, jobType) + Environment.NewLine + "/";
        }

        public override bool JobNameExists(string jobName, string connectorUser)
        {
            // Counts jobs of that owner whose name matches jobName, ignoring case on both sides.
            string cmd = "SELECT COUNT(*) FROM ALL_SCHEDULER_JOBS WHERE UPPER(JOB_NAME) LIKE UPPER('" + EscapeSqlLiteral(jobName) + "') AND UPPER(OWNER) = UPPER('" + EscapeSqlLiteral(connectorUser) + "')";
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, cmd));
            return count > 0;
        }
        #endregion
    }
}

/*
 * Data-access contract for database maintenance. It reads the SQL Server edition, then schedules,
 * lists and deletes maintenance jobs per connector user and job type, and can return the matching
 * scripts as text instead of running them. It also stores and removes cleaning and adjust
 * parameters, checks for, creates, scripts and versions their procedures, and reports cleaning,
 * index and statistics history. It inspects indexes, statistics and user tables, and runs
 * caller-supplied correction scripts.
 */
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.VO.DbMaintenance;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDBMaintenanceDAO: IDatabaseDAO
    {
        string GetSqlServerEdition();

        void SchedulleNewJob(DbMaintenanceJobVO sched, string connectorUserName, JobTypeEnum jobType);

        void DeleteJob(string scheduleName, string connectorUser);

        List<DbMaintenanceJobVO> GetJobList(string connectorUser, JobTypeEnum jobType);

        /// <summary>
        /// The Get*Script members return the text of an add, delete or update job script, in
        /// parallel with SchedulleNewJob and DeleteJob, which act directly.
        /// </summary>
        string GetAddJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType);

        string GetDeleteJobScript(string jobName, string connectorUser);

        string GetUpdateJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType);

        bool JobNameExists(string jobName, string connectorUser);

        List<DbHistoryCleaningVO> GetCleaningExecutionHistory();

        List<DbCleaningDetailVO> GetLastCleaningDetail();

        DbCleaningParamsVO GetDbCleaningParams();

        void AddDbCleaningParams(DbCleaningParamsVO parameteres);

        void RemoveDbCleaningParams();

        /// <summary>
        /// Cleaning procedures follow a check, script, create and update-version sequence; the
        /// adjust members follow the same pattern.
        /// </summary>
        bool CleaningProceduresExist();

        string GetCleaningProceduresScripts();

        void CreateCleaningProcedures();

        /// <summary>
        /// Takes the parameters and a new version string and returns update script text instead of
        /// applying it.
        /// </summary>
        string GetCleaningUpdateScripts(DbCleaningParamsVO parameteres, string newVersion);

        void UpdateCleaningVersion();

        void AddDbAdjustParams(DbAdjustParamsVO obj);

        DbAdjustParamsVO GetDbAdjustParams();

        bool AdjustProceduresExist();

        void CreateAdjustProcedures();

        string GetAdjustProceduresScripts();

        void UpdateAjustVersion();

        string GetUpdateAdjustScripts(DbAdjustParamsVO parameters, string newVersion);

        /// <summary>
        /// Metodo para recuperar o historico de execucao dos job de manutencao de indices
        /// </summary>
        /// <returns>Lista com informacoes da execucao.</returns>
        List<DbIndexHistoryVO> GetIndexHistory();

        List<DbStatisticsHistoryVO> GetStatsHistory();


        void RemoveDAdjustParams();

        /// <summary>
        /// Indexes can be fetched all at once, only those with fragmentation data, or by table
        /// name; statistics can be fetched all at once or by table name.
        /// </summary>
        List<IndexVO> GetAllIndexesWithFragmentation();

        List<IndexVO> GetAllIndexes();

        List<IndexVO> GetIndexesByTable(string tableName);

        List<StatisticVO> GetAllStatistics();

        List<StatisticVO> GetStatisticsByTable(string tableName);

        List<TableVO> GetAllDatabaseUserTables();

        List<string> GetAllDatabaseUserTableNames();

        List<string> GetColdTableNames();

        /// <summary>
        /// Executes whatever script text the caller passes.
        /// </summary>
        void ExecuteCorrectionCommands(string script);
    }
}

/*
 * Declares the database maintenance contract in four regions: scheduled jobs, cleaning, adjustment
 * and database metadata. Job scheduling, deletion and listing take a connection config and a
 * connector user, beside Get…Script methods for add, update and delete that return script text.
 * Cleaning and adjustment follow one pattern: get, add, validate and remove params, test whether
 * their procedures exist, create them or get their scripts, and update the version or build update
 * scripts for a new version string. Metadata reads list indexes, statistics and user tables, and
 * ExecuteCorrectionCommands takes a script string.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.VO.DbMaintenance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.DbMaintenance
{
    public interface IDbMaintenanceService : IBusinessService
    {
        #region Jobs

        string GetSqlServerEdition();

        void SchedulleNewJob(DbMaintenanceJobVO sched, ConfigDatabaseConnectionVO config, string connectorUser, JobTypeEnum jobType);

        void DeleteJob(string scheduleName, ConfigDatabaseConnectionVO config, string connectorUser);

        List<DbMaintenanceJobVO> GetJobList(ConfigDatabaseConnectionVO config, string connectorUser, JobTypeEnum jobType);

        /// <summary>
        /// The three script getters take no connection config, unlike SchedulleNewJob, DeleteJob
        /// and GetJobList.
        /// </summary>
        string GetAddJobScript(DbMaintenanceJobVO sched, string connectorUser, JobTypeEnum jobType);

        string GetDeleteJobScript(string jobName, string connectorUser);

        string GetUpdateJobScript(DbMaintenanceJobVO sched, string connectorUser, JobTypeEnum jobType);

        void ValidateJobValues(DbMaintenanceJobVO job, bool ValidateJobNameDuplicity, ConfigDatabaseConnectionVO config, string connectorUser);

        bool JobNameExists(string jobName, ConfigDatabaseConnectionVO config, string connectorUser);

        #endregion Jobs

        #region Cleaning

        /// <summary>
        /// Cleaning and adjustment methods take no connection config, unlike the job and metadata
        /// ones.
        /// </summary>
        List<DbHistoryCleaningVO> GetExecutionHistory();

        List<DbCleaningDetailVO> GetLastCleaningDetail();

        DbCleaningParamsVO GetDbCleaningParams();

        void AddDbCleaningParams(DbCleaningParamsVO parameteres);

        void RemoveDbCleaningParams();

        void ValidateCleaningParams(DbCleaningParamsVO parameteres);

        bool CleaningProceduresExist();

        void CreateCleaningProcedures();

        string GetCleaningProceduresScripts();

        void UpdateCleaningVersion();

        /// <summary>
        /// newVersion is a string, so any version ordering is up to the implementation.
        /// </summary>
        string GetUpdateCleaningScripts(DbCleaningParamsVO parameteres, string newVersion);

        #endregion  Cleaning

        #region Adjustment

        List<DbIndexHistoryVO> GetIndexHistory();

        List<DbStatisticsHistoryVO> GetStatsHistory();

        DbAdjustParamsVO GetDbAdjustParams();

        void AddDbAdjustParams(DbAdjustParamsVO parameteres);

        void ValidateAdjustParams(DbAdjustParamsVO parameteres);

        bool AdjustProceduresExist();

        void CreateAdjustProcedures();

        string GetAdjustProceduresScripts();

        void UpdateAjustVersion();

        string GetUpdateAdjustScripts(DbAdjustParamsVO parameteres, string newVersion);

        void RemoveDAdjustParams();

        #endregion

        #region Access Database Metadata

        /// <summary>
        /// Every metadata method takes the connection config explicitly.
        /// </summary>
        List<IndexVO> GetAllIndexesWithFragmentation(ConfigDatabaseConnectionVO config);

        List<IndexVO> GetAllIndexes(ConfigDatabaseConnectionVO config);

        List<IndexVO> GetIndexesByTable(string tableName, ConfigDatabaseConnectionVO config);

        List<StatisticVO> GetAllStatistics(ConfigDatabaseConnectionVO config);

        List<StatisticVO> GetStatisticsByTable(string tableName, ConfigDatabaseConnectionVO config);

        List<TableVO> GetAllDatabaseUserTables(ConfigDatabaseConnectionVO config);

        List<string> GetAllDatabaseUserTableNames(ConfigDatabaseConnectionVO config);

        /// <summary>
        /// Takes a whole script as one string with the connection config and returns void.
        /// </summary>
        void ExecuteCorrectionCommands(ConfigDatabaseConnectionVO config, string script);
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.VO.DbMaintenance;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the maintenance DAO (DAOConst.DbCleaningDAO): the cleaning parameters and the
    /// execution history read and write as on the other engines (LIMIT where the shared form uses TOP).
    /// What it can't do: MariaDB has no job agent like SQL Server's or Oracle's scheduler, and the cleaning and
    /// adjust procedures exist only for those engines, so scheduling a job, creating or updating the
    /// procedures and their scripts raise NotSupportedException; no job is listed and none exists.
    /// </summary>
    public class MySqlDbMaintenanceDAOImpl : AbstractDbMaintenanceDAOImpl, IDBMaintenanceDAO
    {
        private const string NoJobAgent = "MariaDB has no job agent: database maintenance jobs and their procedures exist only for SQL Server and Oracle.";

        public override DbCleaningParamsVO GetDbCleaningParams()
        {
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, "SELECT * FROM TBPARLIMDOCS LIMIT 1");
            if (dsResult.Tables[0].Rows.Count == 0)
                return null;

            return FillDbCleaningParameters(dsResult.Tables[0].Rows[0]);
        }

        /// <summary>
        /// The adjust settings row, null when none (LIMIT 1 where the shared, non-virtual form uses TOP 1; the
        /// interface is implemented again so IDBMaintenanceDAO callers reach this form).
        /// </summary>
        public new DbAdjustParamsVO GetDbAdjustParams()
        {
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, "SELECT * FROM TBPARMANDB LIMIT 1");
            if (dsResult.Tables[0].Rows.Count == 0)
                return null;

            return FillDbAdjustParameters(dsResult.Tables[0].Rows[0]);
        }

        public override bool CleaningProceduresExist() { return false; }

        public override string GetCleaningProceduresScripts() { throw new NotSupportedException(NoJobAgent); }

        public override void CreateCleaningProcedures() { throw new NotSupportedException(NoJobAgent); }

        public override string GetCleaningUpdateScripts(DbCleaningParamsVO cleaningParams, string newVersion) { throw new NotSupportedException(NoJobAgent); }

        public override void UpdateCleaningVersion() { throw new NotSupportedException(NoJobAgent); }

        public override bool AdjustProceduresExist() { return false; }

        public override void CreateAdjustProcedures() { throw new NotSupportedException(NoJobAgent); }

        public override string GetAdjustProceduresScripts() { throw new NotSupportedException(NoJobAgent); }

        public override void UpdateAjustVersion() { throw new NotSupportedException(NoJobAgent); }

        public override string GetUpdateAdjustScripts(DbAdjustParamsVO parameters, string newVersion) { throw new NotSupportedException(NoJobAgent); }

        public override void SchedulleNewJob(DbMaintenanceJobVO sched, string connectorUserName, JobTypeEnum jobType) { throw new NotSupportedException(NoJobAgent); }

        public override void DeleteJob(string scheduleName, string connectorUser) { throw new NotSupportedException(NoJobAgent); }

        public override List<DbMaintenanceJobVO> GetJobList(string connectorUser, JobTypeEnum jobType) { return new List<DbMaintenanceJobVO>(); }

        public override string GetAddJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType) { throw new NotSupportedException(NoJobAgent); }

        public override string GetDeleteJobScript(string jobName, string connectorUser) { throw new NotSupportedException(NoJobAgent); }

        public override string GetUpdateJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType) { throw new NotSupportedException(NoJobAgent); }

        public override bool JobNameExists(string jobName, string connectorUser) { return false; }
    }
}

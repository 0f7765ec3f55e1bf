/*
 * Declares the contract for comparing database indexes against table descriptions, and for
 * running, scheduling, listing and cancelling index scripts on a connection.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public interface IIndexCompareService : IBusinessService
    {
        void Compare(ConfigDatabaseConnectionVO config, List<DataTableVO> tables);

        bool ExecuteScript(ConfigDatabaseConnectionVO config, String script);

        /// <summary>
        /// isCold is passed both when scheduling and when listing schedules, while cancelling
        /// identifies a job by its schedule name alone.
        /// </summary>
        void ScheduleJob(ConfigDatabaseConnectionVO config, DateTime date, String script, Boolean isCold);

        List<IndexJobVO> GetSchedules(ConfigDatabaseConnectionVO config, Boolean isCold);

        void CancelSchedule(ConfigDatabaseConnectionVO config, String scheduleName);
    }
}

/*
 * Declares index tooling on IDatabaseDAO: comparing DataTableVO tables through an IProvider,
 * scheduling a script for a date on a database and server, listing cold or processing schedules,
 * and cancelling one by name.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.Core.DAL;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IIndexCompareDAO : IDatabaseDAO
    {
        void Compare(List<DataTableVO> tables, IProvider provider);
    
        void ScheduleJob(string script, DateTime date, string dataBase, string server, Boolean isCold);

        List<IndexJobVO> GetColdSchedules(string dataBase, IProvider provider);

        List<IndexJobVO> GetProcessingSchedules(string dataBase, IProvider provider);

        void CancelSchedule(string scheduleName);
    }
}

/*
 * Declares the business-service contract for events executors. It lists all executors, new ones,
 * or those of an instance or cold instance, as typed lists or DataSets. It also reads one by id
 * together with its jobs, maintains executors, and lists the jobs of every executor as
 * SimpleJobVO.
 */
using System;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.EventsExecutor
{
    public interface IEventsExecutorService : IBusinessService
    {
        List<EventsExecutorVO> FindAllEventsExecutorsList();

        List<EventsExecutorVO> FindAllNewEventsExecutorsList();

        List<EventsExecutorVO> FindEventsExecutorsByInstanceId(long instanceId);
        List<EventsExecutorVO> FindEventsExecutorsByColdInstanceId(long instanceId);

        /// <summary>
        /// Takes a dll version string, as RemoveEventsExecutor also does, so results depend on the
        /// version the caller passes.
        /// </summary>
        DataSet FindAllEventsExecutors(string _dllVersion);

        DataSet FindAllNewEventsExecutors();

        EventsExecutorVO FindEventsExecutorById(int id);

        DataSet FindTORRELIOJobsFromEventsExecutor(int eventsExecutorId);

        List<TorrelioJobVO> GetEventsExecutorJobList(int eventsExecutorId);

        void InsertEventsExecutor(EventsExecutorVO executor);

        void UpdateEventsExecutor(EventsExecutorVO executor);

        void RemoveEventsExecutor(int executorId, Int64 instanceId, string versionDll);

        void CheckEventsExecutor(EventsExecutorVO executor);

        List<SimpleJobVO> GetAllJobsOfAllEventsExecutor();
    }
}

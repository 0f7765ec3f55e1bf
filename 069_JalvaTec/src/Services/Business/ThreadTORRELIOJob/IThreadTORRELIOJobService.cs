/*
 * Declares the business-service contract for thread TORRELIO jobs as an IBusinessService
 * extension. Queries come back in two shapes: typed lists of ThreadTORRELIOJobVO or TorrelioJobVO,
 * or untyped DataSets. Several lookups come in pairs, one keyed by instance id and one by cold
 * instance id. Insert, update and check take a whole ThreadTORRELIOJobVO, while removal is keyed
 * by ids.
 */
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;

using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;

using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.Util;

using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Business.ThreadTORRELIOJob
{
    public interface IThreadTORRELIOJobService : IBusinessService
    {
        List<ThreadTORRELIOJobVO> GetThreadTORRELIOJob();
        List<ThreadTORRELIOJobVO> GetNewThreadTORRELIOJob();

        List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByInstanceId(long instanceId);
        List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByColdInstanceId(long instanceId);

        bool HasThreadTORRELIOJobsByInstanceId(long instanceId);
        bool HasThreadTORRELIOJobsByColdInstanceId(long instanceId);

        /// <summary>
        /// This listing takes a DLL version string; the variant on the next line takes no
        /// arguments.
        /// </summary>
        DataSet FindAllThreadTORRELIOJobs(string dllVersion);
        DataSet FindAllNewThreadTORRELIOJobs();

        ThreadTORRELIOJobVO FindThreadTORRELIOJobById(int id);

        DataSet FindTORRELIOJobsFromThread(int threadId);

        //retona uma lista de jobs que pertencem a um thread. 
        List<TorrelioJobVO> GetThreadTORRELIOJobList(int threadId);

        void InsertThreadTORRELIOJob(ThreadTORRELIOJobVO thread);
        void UpdateThreadTORRELIOJob(ThreadTORRELIOJobVO thread);
        /// <summary>
        /// Removal needs the thread id, the instance id and the DLL version together, not a
        /// ThreadTORRELIOJobVO.
        /// </summary>
        void RemoveThreadTORRELIOJob(int threadId, long instanceId, string versionDll);

        void CheckThreadTORRELIOJob(ThreadTORRELIOJobVO thread);
    }
}

/*
 * Declares the job lookups and updates on top of IDaoBase's operations for TorrelioJobVO: finders
 * by id, key, input connection and job kind, existence checks, certificate lists and an update of
 * block-print jobs. Most finders return TorrelioJobVO, but the CTe, simple and block-print finders
 * return their own value-object types, and FindJobIdsAndCertificates returns a raw DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Job
{
    /// <summary>
    /// Data access of TorrelioJobVO, as JobDAOImpl (022) implements it.
    /// </summary>
    public interface IJobDAO : IDaoBase<TorrelioJobVO>
    {
        /// <summary>
        /// Takes a long id and an Int32 thread id, while FindTorrelioJobById and FindSimpleJobById
        /// take int ids, so a caller holding a long id must cast it down for those two.
        /// </summary>
        List<TorrelioJobVO> GetTorrelioJob(long id, Int32 threadid, bool events);
        List<TorrelioJobVO> GetTorrelioJobList(long executorId, bool events);
        List<TorrelioJobVO> FindAllNfeJobs();
        List<TorrelioCteJobVO> FindAllCteJobs();
        List<TorrelioJobVO> FindAllMDFeJobs();
        List<TorrelioJobVO> FindAllFormsJobs();
        List<TorrelioJobVO> FindAllDPSJobs();
        List<TorrelioJobVO> FindAllFPSJobs();
        List<TorrelioJobVO> FindAllFilterJobs();
        List<TorrelioJobVO> FindAllEntryJobs();
        List<SimpleJobVO> FindAllSimpleJobs();
        TorrelioJobVO FindTorrelioJobByInputConnectionId(long inputConnectionId);
        TorrelioJobVO FindTorrelioJobByJobKey(string jobKey);
        bool ExistsNFeOrCTeJobWithAutomaticContingencyDocGen();
        List<TorrelioJobVO> FindAllNFeCTeAndMDFeJobByInputConnectionId(int inputConnectionId);
        List<string> FindAllCertificates();
        DataSet FindJobIdsAndCertificates();
        SimpleJobVO FindSimpleJobById(int id);
        TorrelioJobVO FindTorrelioJobById(int id);
        bool JobHasEventExecutor(long jobId);
        List<BlockPrintJobVO> FindAllCTeBlockPrintJobs();
        void UpdateBlockPrintJob(BlockPrintJobVO job);
    }
}

/*
 * Hands out one batch queue manager per job id, creating it through the Spring context on first
 * request and reusing it afterwards. Lookup and creation share one lock, so concurrent callers
 * asking for a new id get the same manager. Each call, for a new or cached entry, stamps the given
 * job onto the manager's processor data before returning it, so the most recent caller's job
 * object is the one the manager holds.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Pools.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.Services;
using JalvaTec.eForms.DataServices.Export.Default;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Log;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.ADe;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ADE;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.DFe;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Internationalization;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Layout;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ProcessServ;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Schema;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Things;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Transmission;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Job
{
public class JobThreadManager : JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job.IJobThreadManager
{
    private object _lock = new object();

    /// <summary>
    /// Keyed by job id; this class only adds entries, so a manager lives as long as this object
    /// does.
    /// </summary>
    private Dictionary<long , JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch.IBatchQueueManager> _batchQueues = new Dictionary<long, IBatchQueueManager>();
public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch.IBatchQueueManager GetBatchQueue(JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO job , JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO.IProcessorDTO processorDTO)
		{
		// The lock spans check, create and stamp, so a second thread can neither create a
		// duplicate nor see an entry before its ADe queue manager is set.
		lock(_lock)
			{
			// Only CTe jobs can create an entry: the first request for an id must be a
			// TorrelioCteJobVO, or the dictionary lookup that follows throws KeyNotFoundException.
			if(!_batchQueues.ContainsKey(job.Id))
				if(job is TorrelioCteJobVO) {
					// The CTe manager is built from the processor DTO, and its ADe queue manager
					// from the DTO's own job rather than the job argument.
					_batchQueues[job.Id] = ((JalvaTec.eForms.New.ICTeServices.Interfaces.Batch.ICTeBatchQueueManager) SpringContextManager.Instance.GetObject("CTeBatchQueueManager", new object[] { processorDTO }));
					((JalvaTec.eForms.New.ICTeServices.Interfaces.Batch.ICTeBatchQueueManager) _batchQueues[job.Id]).ADeQueueManager = ((IADeQueueManager) SpringContextManager.Instance.GetObject("ADeQueueManager", new object[] { processorDTO.TorrelioJob }));
				}

			((AbstractBatchQueueManager) _batchQueues[job.Id])._processorVO.TorrelioJob = job;
			// Callers on the same id share this instance, and the stamp above requires it to
			// derive from AbstractBatchQueueManager.
			return _batchQueues[job.Id];
			}
		}
}
}

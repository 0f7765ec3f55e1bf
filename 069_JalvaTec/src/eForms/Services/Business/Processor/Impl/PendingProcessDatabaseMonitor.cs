/*
 * Polls the database on a background thread for pending integration processes that belong to the
 * cached output and event jobs, and hands each one to its job's executor thread. Start creates the
 * thread that runs ProcessDatabase, which loops while the manager instance is alive. While the
 * database is flagged offline it waits 10 seconds; otherwise it splits each job list into batches
 * of 300. The first batch is queried on the loop thread and the rest in parallel, two at most. A
 * query with results pulses the integration interval, then CreateAndEnqueuePendingProcessors marks
 * those processes as in processing and queues them. Exceptions are logged, and each pass ends by
 * sleeping for the integration wait time.
 */
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business;
using System;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System.Threading;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Business.Processor.Core;
using log4net;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	public class PendingProcessDatabaseMonitor
	{
		private IProcessService _processService;
		private Thread _databaseThread;
		private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

		public PendingProcessDatabaseMonitor()
		{
			_processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
		}

		public void Start()
		{
			// A background thread does not keep the process alive once the foreground threads have
			// ended.
			_databaseThread = new Thread(new ThreadStart(ProcessDatabase))
			{
				IsBackground = true,
				Name = "TLPI",
				Priority = ThreadPriority.Highest
			};

			_databaseThread.Start();
		}

		public void ProcessDatabase()
		{
			while (Manager.InstanceIsAlive)
			{
				if (!DataBaseFailManager.DataBaseIsOnline)
				{
					_log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
					Thread.Sleep(10000);
					// Skipping the rest of the loop also skips the integration wait, so the
					// offline flag is checked again every 10 seconds.
					continue;
				}

				try
				{
					var sources = new[]
					{
						(Jobs: OutCacheManager.Instance.GetAllOutJobs(), IsEvent: false),
                        (Jobs: OutCacheManager.Instance.GetAllEventJobs(), IsEvent: true)
                    };

					foreach (var source in sources)
					{
						// A null or empty job list for either source is skipped without querying.
						if (source.Jobs == null || source.Jobs.Count == 0) continue;

						List<List<TorrelioJobVO>> batches = SplitList(source.Jobs, 300);
						if (batches.Count == 0) continue;

						//PRIMEIRO BATCH
						List<TorrelioJobVO> firstBatch = batches[0];
						List<NewProcessVO> firstPending = _processService.GetPendingProcess(firstBatch, source.IsEvent);
						if (firstPending.Any()) ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);
						CreateAndEnqueuePendingProcessors(firstPending, firstBatch, source.IsEvent);

						//DEMAIS BATCHES
						if (batches.Count > 1)
						{
							// Parallel.ForEach returns only after every remaining batch is done,
							// so the next source and the final sleep wait for all of them.
							Parallel.ForEach(batches.Skip(1), new ParallelOptions { MaxDegreeOfParallelism = 2 }, (batch) =>
							{
								List<NewProcessVO> pending = _processService.GetPendingProcess(batch, source.IsEvent);
								if (pending.Any()) ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);
								CreateAndEnqueuePendingProcessors(pending, batch, source.IsEvent);
							});
						}
					}
				}
				catch (DataBaseException e)
				{
					_log.ErrorFormat("Erro de banco de dados buscando processos de integração - Detalhes: {0}", HelperXml.FormatExceptionMsg(e));
					DataBaseFailManager.Instance.AddNewException("Busca de processos de integração", e);
					uUtil.WriteExceptionOnEventViewer(e, "Connector Service");
				}
				catch (Exception e)
				{
					_log.FatalFormat("Erro fatal buscando processos de integração - Detalhes: {0}", HelperXml.FormatExceptionMsg(e));
					uUtil.WriteExceptionOnEventViewer(e, "Connector Service");
				}

				Thread.Sleep(ThreadIntervalManager.Instance.IntegrationWaitTime);
			}
		}

		/// <summary>
		/// Works on a copy, so the caller's list is left intact; for example 650 jobs with size 300
		/// give batches of 300, 300 and 50, and an empty list gives no batches.
		/// </summary>
		private List<List<TorrelioJobVO>> SplitList(List<TorrelioJobVO> list, int listSize)
		{
			var copyList = new List<TorrelioJobVO>(list);
			var result = new List<List<TorrelioJobVO>>();

			while (copyList.Count > 0)
			{
				int size = copyList.Count > listSize ? listSize : copyList.Count;
				result.Add(copyList.GetRange(0, size));
				copyList.RemoveRange(0, size);
			}

			return result;
		}
		private void CreateAndEnqueuePendingProcessors(List<NewProcessVO> pendingProcess, List<TorrelioJobVO> lstJobs, bool events)
		{
			// While the cache is being updated, nothing from this batch is queued and no status is
			// changed here.
			if (OutCacheManager.Instance.CacheUpdateInProcess) return;

			// The indexer is used instead of Add, so a repeated job id keeps the last job rather
			// than throwing.
			var jobDict = new Dictionary<long, TorrelioJobVO>(lstJobs.Count);
			foreach (var job in lstJobs)
				jobDict[job.id] = job;

			foreach (var nextProcess in pendingProcess)
			{
				// A process whose JobID is not in this batch is skipped and its status is left
				// unchanged.
				if (!jobDict.TryGetValue(nextProcess.JobID, out var job))
				{
					continue;
				}

				IntegrationProcessorVO processor = new IntegrationProcessorVO
				{
					eAutXml = nextProcess.AutXml,
					eXml = nextProcess.Document,
					ExtraDoc = nextProcess.ExtraDoc,
					InputFileName = nextProcess.InputFileName,
					LogDocID = nextProcess.LogDocId,
					TorrelioJob = job,
					ProcessDataID = nextProcess.ProcessDataID,
					ProcessID = nextProcess.ProcessID,
					RegistryProcessID = nextProcess.RegistryProcessID,
					ProcessType = nextProcess.ProcessorType,
					DocSearchProtocol = nextProcess.DocSearchProtocol
				};

				IntegrationProcessor newProcess = new IntegrationProcessor(processor);
				// The status is set to in processing before the processor is handed to the job
				// thread.
				_processService.SetProcessStatus(newProcess.ProcessorData.ProcessID, NewProcessStatus.InProcessing);

				ThreadTORRELIOJobVO threadTORRELIOJob = null;

				// For event sources, NFe, CTe and MDFe jobs use their EventsExecutor; any other
				// job type falls back to its regular ThreadTORRELIOJob.
				if (events)
				{
					if (job is TorrelioNfeJobVO nfe)
						threadTORRELIOJob = nfe.EventsExecutor;
					else if (job is TorrelioCteJobVO cte)
						threadTORRELIOJob = cte.EventsExecutor;
					else if (job is TorrelioMDFeJobVO mdfe)
						threadTORRELIOJob = mdfe.EventsExecutor;
					else
						threadTORRELIOJob = job.ThreadTORRELIOJob;
				}
				else
				{
					threadTORRELIOJob = job.ThreadTORRELIOJob;
				}

                Manager.AddProcess(threadTORRELIOJob, newProcess);
				_log.DebugFormat("Colocando em processamento o processo de {0} ID {1} do documento {2}",
								 uUtil.GetEnumDescription(nextProcess.ProcessorType), newProcess.ProcessorData.ProcessID, nextProcess.DocumentKey);
			}
		}
	}
}

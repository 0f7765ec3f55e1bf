/*
 * Runs the send threads of one batch queue manager, whose pending lists, current batch lists,
 * locks and last-sent times are all reached through _caller. Each Start loop moves one processor
 * per pass from a pending list into the current batch under the matching lock. It sends the batch
 * once it reaches the job's BatchSize, or once ETimeOut seconds have passed since the last send.
 * The loop ends when its named thread is no longer alive, when the instance stops, or after ten
 * minutes with nothing pending and no batch sent. ProcessNormalBatchQueue instead removes normal
 * processors whose abort succeeds.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.VO.UnstableConection;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.ProcessBatchQueues
{
	[ExcludeFromCodeCoverage]
	public abstract class AbstractProcessBatchQueue : IThreadManager
	{
		/// <summary>
		/// Shared by every queue thread of the same manager; the lists and locks they use live on
		/// it.
		/// </summary>
		protected AbstractBatchQueueManager _caller;

		public abstract void Start();

		public AbstractProcessBatchQueue(AbstractBatchQueueManager caller)
		{
			this._caller = caller;
		}
	}

	[ExcludeFromCodeCoverage]
	public class ProcessContingencyBatchQueue : AbstractProcessBatchQueue
	{
		public ProcessContingencyBatchQueue(AbstractBatchQueueManager batchQueueManager): base(batchQueueManager)
		{
		}

		public override void Start()
		{
			var job = (JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO)_caller._processorVO.TorrelioJob;
			var outputConnection = (JalvaTec.eForms.New.Core.Business.Model.VO.Connection.EletronicOutputConnectionVO)_caller._processorVO.TorrelioJob.TorrelioLinkComponent.OutputConnection;

			_caller.Log.Debug("Iniciando a thread de envio de documentos com tipo de emissão FS, FS-DA e EPEC...");

			// Loops while the thread registry still lists this job's contingency thread and the
			// instance is alive; RemoveThread below takes the thread out of that registry.
			while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(Constants.ThreadNamesConstants.ContingencyJobQueue(_caller._processorVO.TorrelioJob.Id)) && InstanceManager.InstanceIsAlive)
			{
				try
				{
					lock (_caller.LockContingency)
					{
						// The thread removes itself once nothing is pending and no contingency
						// batch has gone out for 10 minutes, and break leaves the loop at once: a
						// batch added meanwhile may already have started a new thread of this name.
						if (!_caller.HasPendingProcess(SendProcessKindEnum.Contingency))
						{
							if (DateTime.Now.Subtract(_caller.LastBatchSentContingency).TotalMinutes >= 10)
							{
								_caller.Log.Debug("A thread de envio de documentos com tipo de emissão FS, FS-DA e EPEC está ociosa a mais de 10 minutos e será finalizada...");
								ConnectorServiceThreadManager.Instance.RemoveThread();
								break;
							}
						}
					}

					_caller.VerifyAbortToContingencyTypes(job);

					// One processor moves per pass, so with BatchSize 50 a full batch takes about
					// 50 passes of at least 100 ms each.
					if (_caller.ContingencyProcessorsList.Count > 0)
					{
						if (_caller.ContingencyCurrentProcessorList.Count < job.BatchSize && _caller.ContingencyProcessorsList.Count > 0)
						{
							lock (_caller.LockContingency)
							{
								_caller.ContingencyCurrentProcessorList.Add(_caller.ContingencyProcessorsList[0]);
								_caller.ContingencyProcessorsList.RemoveAt(0);
							}
						}
					    
						// ref lets CreateAndSendBatch replace the manager's current list field
						// itself rather than a copy of the reference.
						if (_caller.ContingencyCurrentProcessorList.Count == job.BatchSize)
							_caller.CreateAndSendBatch(job, outputConnection, SendProcessKindEnum.Contingency,
								ref _caller.ContingencyCurrentProcessorList);
					}

					TimeSpan TimeoutLastInsertBatchContingency = DateTime.Now.Subtract(_caller.LastBatchSentContingency);

					//Timeout de último insert
					if (TimeoutLastInsertBatchContingency.TotalSeconds >= job.ETimeOut && _caller.ContingencyCurrentProcessorList.Count > 0)
						_caller.CreateAndSendBatch(job, outputConnection, SendProcessKindEnum.Contingency, ref _caller.ContingencyCurrentProcessorList);

					// The longer pause happens only when no batch is being filled, so filling
					// stays quick.
					if (_caller.ContingencyCurrentProcessorList.Count == 0)
					{
						Thread.Sleep(1000);
					}
				}
				catch (Exception ex)
				{
					_caller.Log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", job.JobName, ExceptionHelper.FormatExceptionMsg(ex));
					EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Service");
				}
				
				Thread.Sleep(100);
			}
		}
	}

	[ExcludeFromCodeCoverage]
	public abstract class ProcessNormalBatchQueue : AbstractProcessBatchQueue
	{
		protected IAbortRequestsManager _abortRequestManager;

		public ProcessNormalBatchQueue(AbstractBatchQueueManager batchQueueManager)
			: base(batchQueueManager)
		{
		}

		/// <summary>
		/// Removes, under LockNormal, every normal processor whose abort succeeds; a processor
		/// whose Abort returns false stays in the list for a later pass.
		/// </summary>
		public void AbortNormalProcessors(JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO job, UnstableConnectionVO unstableConnection, bool isConnectionOffline, bool isOnlySVC, bool isOnSVC, bool needToWait, bool forceAutomation = false)
		{
			bool isUnstableConnection = unstableConnection != null;

			lock (_caller.LockNormal)
			{
				_caller.NormalProcessorsList.RemoveAll(proc =>
				{
					var torrelioJobEletronicVO = (TorrelioEletronicJobVO)proc.ProcessorData.TorrelioJob;

					bool existsTimeOutSend = false;

					// Offline and timeout aborts apply only when the passed job allows EPEC, SVC,
					// FSDA or offline sending and the processor's own job sets a positive
					// SendTimeOut.
					bool condition = (job.JobConfigXmlObject.Fields.UseEPEC || job.JobConfigXmlObject.Fields.UseSVC || job.JobConfigXmlObject.Fields.UseFSDA || job.JobConfigXmlObject.Fields.UseOffline) &&
							   torrelioJobEletronicVO.SendTimeOut > 0;
					TimeSpan receptionTimeSpan;
					// Without AlwaysWaitReceptionTime, the wait is counted from when the
					// connection was marked unstable, or is zero when there is no unstable
					// connection. With it, the wait is counted from when the processor entered the
					// send queue. With SendTimeOut 5 and AddingDate seven minutes ago, 7 > 5 gives
					// a timeout.
					if (!torrelioJobEletronicVO.JobConfigXmlObject.Fields.AlwaysWaitReceptionTime)
					{
						var date = unstableConnection == null ? DateTime.Now : unstableConnection.AddingDate;
						receptionTimeSpan = DateTime.Now.Subtract(date);
					}
					else
					{
						receptionTimeSpan = DateTime.Now.Subtract(proc.ProcessorData.StartDateInSendQueue);
					}

					existsTimeOutSend = condition && receptionTimeSpan.TotalMinutes > torrelioJobEletronicVO.SendTimeOut;

					JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort.IAbortManager abortManager = null;

					// Since && binds tighter than ||, a processor is aborted on an explicit abort
					// request, on an offline connection when condition holds, or on a timeout
					// while the connection is unstable, needToWait is false and condition holds.
					if ((_abortRequestManager.ContainsDocument(proc.ProcessorData.LogDocID) || isConnectionOffline && condition) || (((existsTimeOutSend && isUnstableConnection) && !needToWait) && condition))
					{
						// A TpEmis "1" document while only SVC is in use is aborted only when
						// isOnSVC, even if an abort was requested for it. Every other matching
						// document is aborted through CTeAbortManager as CTE_PROCESSOR_01.
						if (proc.ProcessorData.TpEmis.Equals("1") && isOnlySVC)
						{
							if (isOnSVC)
							{
								abortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
								return abortManager.Abort(proc, ProcessorEnum.CTE_PROCESSOR_01);
							}
						}
						else
						{
							abortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
							return abortManager.Abort(proc, ProcessorEnum.CTE_PROCESSOR_01);
						}
					}

					return false;
				});
			}
		}
	}
	
	[ExcludeFromCodeCoverage]
	public class ProcessNormalInsertedInBatchQueue : AbstractProcessBatchQueue
	{
		public ProcessNormalInsertedInBatchQueue(AbstractBatchQueueManager batchQueueManager): base(batchQueueManager)
		{
		}

		public override void Start()
		{
			var job = (JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO)_caller._processorVO.TorrelioJob;
			var outputConnection = (JalvaTec.eForms.New.Core.Business.Model.VO.Connection.EletronicOutputConnectionVO)_caller._processorVO.TorrelioJob.TorrelioLinkComponent.OutputConnection;

			DateTime LastBacklogWarning = DateTime.MinValue;

			_caller.Log.Debug("Iniciando a thread de envio de documentos com tipo de emissão normal que já foram inseridos em um lote...");

			while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(Constants.ThreadNamesConstants.NormalJobQueueInsertedInBatch(_caller._processorVO.TorrelioJob.Id)) && InstanceManager.InstanceIsAlive)
			{
				try
				{
					lock (_caller.LockNormalInsertedInBatch)
					{
						if (!_caller.HasPendingProcess(SendProcessKindEnum.NormalInsertedInALot))
						{
							if (DateTime.Now.Subtract(_caller.LastBatchSentNormalInsertedInBatch).TotalMinutes >= 10)
							{
								_caller.Log.Debug("A thread de envio de documentos com tipo de emissão normal que já foram inseridos em um lote está ociosa a mais de 10 minutos e será finalizada...");
								ConnectorServiceThreadManager.Instance.RemoveThread();
								break;
							}
						}
					}

					// When ConnectionIsOffline is true, continue skips batching and the closing
					// sleep, so any pause while offline depends on that method.
					if (_caller.ConnectionIsOffline(LastBacklogWarning, outputConnection))
					{
						continue;
					}

					// Same filling and flushing rules as the contingency thread, applied to the
					// lists for documents already placed in a batch.
					if (_caller.NormalInsertedInBatchProcessorsList.Count > 0)
					{
						if (_caller.NormalInsertedInBatchCurrentProcessorList.Count < job.BatchSize && _caller.NormalInsertedInBatchProcessorsList.Count > 0)
						{
							lock (_caller.LockNormalInsertedInBatch)
							{
								_caller.NormalInsertedInBatchCurrentProcessorList.Add(_caller.NormalInsertedInBatchProcessorsList[0]);
								_caller.NormalInsertedInBatchProcessorsList.RemoveAt(0);
							}
						}

						if (_caller.NormalInsertedInBatchCurrentProcessorList.Count == job.BatchSize)
							_caller.CreateAndSendBatch(job, outputConnection, SendProcessKindEnum.NormalInsertedInALot, ref _caller.NormalInsertedInBatchCurrentProcessorList);

					}

					TimeSpan TimeoutLastInsertBatchNormalInsertedInBatch = DateTime.Now.Subtract(_caller.LastBatchSentNormalInsertedInBatch);

					//Timeout de último insert
					if (TimeoutLastInsertBatchNormalInsertedInBatch.TotalSeconds >= job.ETimeOut && _caller.NormalInsertedInBatchCurrentProcessorList.Count > 0)
						_caller.CreateAndSendBatch(job, outputConnection, SendProcessKindEnum.NormalInsertedInALot, ref _caller.NormalInsertedInBatchCurrentProcessorList);

					if (_caller.NormalInsertedInBatchCurrentProcessorList.Count == 0)
					{
						Thread.Sleep(1000);
					}
				}
				catch (Exception ex)
				{
					_caller.Log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", job.JobName, ExceptionHelper.FormatExceptionMsg(ex));
					EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Service");
				}

				// The per-pass pause here is 10 ms, against 100 ms in the contingency thread.
				Thread.Sleep(10);
			}
		}
	}
}

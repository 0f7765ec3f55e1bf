/*
 * Receives remote requests to print or reprint documents, to requeue or reprocess stored
 * processes, to abort documents and to switch output connections online or offline, and turns each
 * request into processor objects that are queued for execution. Print requests are grouped by job
 * into `_batchToProcess`. A batch then runs either as one Forms lot or one document at a time.
 * Each document's Forms connection comes from `GetFormsConnection`, and `GetFormsProcessor` saves
 * a new Forms process record for it. The enqueue and reprocess methods read saved process records
 * back and rebuild a processor for each record's type. Jobs are cached in `_jobsProcessedDic`
 * across calls.
 */
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static System.String;
using static System.IO.Path;
using static JalvaTec.Services.Business.Processor.Core.ProcessorEnum;
using static JalvaTec.Services.Util.ERPManager;
using static JalvaTec.Services.Util.HelperXml;
using static JalvaTec.Services.Util.MessagesManager;
using EventProcessorVO = JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO;

namespace JalvaTec.Services.Remoting
{
	/// <summary>
	/// Deriving from `MarshalByRefObject` lets remoting clients call the server-side instance by
	/// reference, so every call reaches the same object and shares its instance fields.
	/// </summary>
	public class RemotingImpl : MarshalByRefObject, IRemoting
	{
		/// <summary>
		/// Each service is resolved once, when the instance is constructed, through the service
		/// factory. The cast throws `InvalidCastException` if the factory returns some other type.
		/// </summary>
		private ITorrelioJobService _torrelioJobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
		private ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
		private IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
		private IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
		private IPrinterService _printerService = (IPrinterService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Printer);
		private ILog _log = LogFactory.Instance.GetLogger(LogFactory.Remoting);
		/// <summary>
		/// Holds print batches keyed by job id, each a list of documents to print. The list
		/// overload of `CreatePrintProcess` clears and rebuilds it under a lock. The
		/// single-document overload reads it to reuse a job that is already loaded.
		/// </summary>
		private Dictionary<int, List<LogDocumentProcessVO>> _batchToProcess = new Dictionary<int, List<LogDocumentProcessVO>>();
		/// <summary>
		/// Caches jobs by job code. The batch, thread and single-document print paths add an entry
		/// only when the key is absent. Nothing in this class removes entries, so a job loaded once
		/// is served for all later calls.
		/// </summary>
		private Dictionary<int, TorrelioJobVO> _jobsProcessedDic = new Dictionary<int, TorrelioJobVO>();

		/// <summary>
		/// Has no body; the fields are already set when the instance is constructed.
		/// </summary>
		public void Start()
		{
		}

		#region Métodos que o Connector interage com a remoting
		///<summary>
		///Método para criação do processo remoto para envio assincrono para impressão do documento pelo Forms
		///</summary>        
		public void CreatePrintProcess(List<Object> documentList, string userLogon, string userDomain, bool useFormsLotManager, string fileName, bool controlledPrinting = false)
		{
			// These dictionaries live for one call only. Each distinct printer key or job id
			// reaches its service once per call; for example, ten documents sharing one
			// `PrinterKey` cause a single `GetPrinterByPrinterKey` call.
			Dictionary<string, JalvaTec.eForms.VO.Printer.PrinterVO> printerDictionary = new Dictionary<string, JalvaTec.eForms.VO.Printer.PrinterVO>();
			Dictionary<int, JalvaTec.eForms.VO.Job.TorrelioJobVO> jobsDictionary = new Dictionary<int, TorrelioJobVO>();
			_log.DebugFormat("Iniciando remoting");
			_log.DebugFormat("# INICIANDO PROCESSAMENTO DE {0} DOCUMENTOS DO ARQUIVO {1} #", documentList.Count, fileName);
			// `_batchToProcess` is shared by every caller of this instance. The lock covers
			// clearing it, filling it and dispatching it, so one caller's batch is fully processed
			// before another caller can clear it.
			lock (_batchToProcess)
			{
			_batchToProcess.Clear();
			// In controlled printing, every document goes into one batch keyed by the first
			// document's `JobId`. Printer keys are not resolved and `Job` is left as the caller
			// set it. An empty list throws `ArgumentOutOfRangeException` at index 0.
			if (controlledPrinting)
			{
				_batchToProcess[((LogDocumentProcessVO)documentList[0]).JobId] = new List<LogDocumentProcessVO>();
				_batchToProcess[((LogDocumentProcessVO)documentList[0]).JobId].AddRange(documentList.Select(x => (LogDocumentProcessVO)x));
			}
			else
			{
				// The `foreach` casts every element to `LogDocumentProcessVO`; an element of
				// another type throws `InvalidCastException` and stops the batch.
				foreach (LogDocumentProcessVO doc in documentList)
				{
					if (!IsNullOrEmpty(doc.PrinterKey))
					{
						JalvaTec.eForms.VO.Printer.PrinterVO printerVO = null;
						if (printerDictionary.ContainsKey(doc.PrinterKey))
						{
							printerVO = printerDictionary[doc.PrinterKey];
						}
						else
						{
							// The result is cached even when it is null, so an unknown key is
							// looked up once per call. In that case the document keeps whatever
							// `PrinterId` it already had.
							printerVO = _printerService.GetPrinterByPrinterKey(doc.PrinterKey);
							printerDictionary.Add(doc.PrinterKey, printerVO);
						}
						if (printerVO != null)
						{
							doc.PrinterId = printerVO.id;
						}
					}
					if (jobsDictionary.ContainsKey(doc.JobId))
					{
						doc.Job = jobsDictionary[doc.JobId];
					}
					else
					{
						// If the service returns null, the `doc.Job.id` access that follows throws
						// `NullReferenceException`, which leaves this method.
						doc.Job = _torrelioJobService.FindTorrelioJobByCode(doc.JobId);
						jobsDictionary.Add(doc.JobId, doc.Job);
					}
					// Batches are keyed by the loaded job's `id`, not by `doc.JobId`. This test
					// has the same effect as `ContainsKey`: it creates the list the first time a
					// job is seen.
					if (_batchToProcess.All(x => x.Key != doc.Job.id))
					{
						_batchToProcess[doc.Job.id] = new List<LogDocumentProcessVO>();
					}
					_log.DebugFormat(String.Format("Adicionando document {0} job {1} ao lote", doc.DocumentNumber, doc.Job.id));
					_batchToProcess[doc.Job.id].Add(doc);
				}
			}
			_batchToProcess.Keys.ToList().ForEach(x => _log.DebugFormat(String.Format("Criando lote de processamento com {0} para o job {1}", _batchToProcess[x].Count, x)));
			// Dispatch happens while the lock is still held, so the batch dictionary cannot change
			// during processing.
			CreatePrintBatchProcess(_batchToProcess, userLogon, userDomain, useFormsLotManager, controlledPrinting);
			}
			_log.DebugFormat("# FINAL DO PROCESSAMENTO DOS {0} DOCUMENTOS DO ARQUIVO {1} #", documentList.Count, fileName);
		}

		/// <summary>
		/// For each job's batch, the job is taken from the batch's first item and decides the
		/// route: all documents as one Forms lot, or each document through the single-document
		/// `CreatePrintProcess`.
		/// </summary>
		private void CreatePrintBatchProcess(Dictionary<int, List<LogDocumentProcessVO>> batchProcess, string userLogon, string userDomain, bool useFormsLotManager, bool controlledPrinting = false)
		{
			foreach (KeyValuePair<int, List<LogDocumentProcessVO>> batch in batchProcess)
			{
				TorrelioJobVO torrelioJob = batch.Value[0].Job;
				// The lot route is taken for an NFe job with `FileEnvAsPrintBatch` set, or
				// whenever printing is controlled. A null first-item job outside controlled
				// printing fails the type test and takes the per-document route.
				if ((torrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)torrelioJob).FileEnvAsPrintBatch) || controlledPrinting)
				{
					List<FormsProcessorVO> formsProcessorList = new List<FormsProcessorVO>();
					foreach (LogDocumentProcessVO batchItem in batch.Value)
					{
						XmlManipulation xMan = new XmlManipulation();
						// This fills the shared job cache. In controlled printing, documents in
						// one batch may carry different `JobId`s, so each item uses its own cached
						// job. Otherwise the batch job from the first item is kept.
						if (!_jobsProcessedDic.ContainsKey(batchItem.JobId))
						{
							torrelioJob = _torrelioJobService.FindTorrelioJobByCode(batchItem.JobId);
							_jobsProcessedDic.Add(batchItem.JobId, torrelioJob);
						}
						torrelioJob = (controlledPrinting) ? _jobsProcessedDic[batchItem.JobId] : torrelioJob;
						// The send process is always looked up as `NFeSend` here, because the lot
						// route is entered for NFe jobs or for controlled printing.
						List<NewProcessVO> sendProcessList = _processService.GetProcessList(batchItem.LogDocId, NFeSend);
						if (sendProcessList.Count == 0)
						{
							_log.ErrorFormat("Não será criado o processo de impressão para o LOGDOCID {0}, pois não foi encontrado processo de envio na base de processamento.", batchItem.LogDocId);
							continue;
						}
						// Takes the first send process whose status is not `Error`, in the order
						// `GetProcessList` returns them. Items with no usable send document are
						// skipped, not failed.
						NewProcessVO sendProcess = sendProcessList.FirstOrDefault(x => x.Status != NewProcessStatus.Error);
						if ((sendProcess == null) || IsNullOrEmpty(sendProcess.Document))
						{
							_log.ErrorFormat("Não será criado o processo de impressão, pois não foi encontrado um processo de envio válido.");
							continue;
						}
						JalvaTec.Services.Business.OutputConnection.FormConnectionVO formConnection = GetFormsConnection(torrelioJob, batchItem.EPrintServerAddress, sendProcess);
						if (formConnection == null)
						{
							_log.ErrorFormat("Reimpressão não realizada, não existe saída Forms configurada.");
							continue;
						}
						// `GetFormsProcessor` saves a new Forms process record. It returns false
						// when the print rules refuse the document, and that item is skipped. Its
						// other out values are not used on this route.
						if (!GetFormsProcessor(batchItem.LogDocId, batchItem.DocumentKey, batchItem.DocumentNumber, batchItem.PrinterId, torrelioJob, formConnection, sendProcess, xMan, out var formsProcessorvo, out var process, out var stat, out var documentStatusList, out var message, userLogon))
						{
							continue;
						}
						_log.Debug("Adicionando processo forms referente ao documento " + batchItem.DocumentKey + " Job " + batchItem.JobId + " ao Forms Lote");
						formsProcessorList.Add(formsProcessorvo);
						// The print action is recorded for each accepted item before the lot runs.
						// A later failure inside the lot does not remove it.
						formsProcessorvo.LogService.AddAction(batchItem.LogDocId, ActionEnum.Print, userLogon, userDomain);
					}
					// If every item was skipped, no lot processor is created.
					if (formsProcessorList.Count > 0)
					{
						// The lot runs through a synchronous call to `Process` on the calling
						// thread, still inside the caller's lock. The per-document route only
						// enqueues work.
						FormsLotSendProcessor formsLotProcessor = new FormsLotSendProcessor();
						formsLotProcessor.ProcessorsList = new List<ProcessorVO>(formsProcessorList);
						formsLotProcessor.Process();
					}
				}
				else
				{
					foreach (LogDocumentProcessVO batchItem in batch.Value)
					{
						// The user passed is the item's login joined to `userLogon` with "-". For
						// example, "ana" and "Impressão Comandada" give "ana-Impressão Comandada".
						// The single-document overload later recognises this with `Contains` and
						// keeps only the part before the "-" for the action log.
						if (!CreatePrintProcess(batchItem.LogDocId, batchItem.JobId, batchItem.ThreadId, batchItem.UserLogin + "-" + userLogon, userDomain, batchItem.DocumentKey, batchItem.DocumentNumber, useFormsLotManager, batchItem.PrinterId, batchItem.EPrintServerAddress))
						{
							string message = $"O documento: {batchItem.DocumentKey}, não foi impresso pelo connector";
							_log.Debug(message);
							// A refused document is reported both in the debug log and as an error
							// entry in the Windows event log under the source "ERPPrintProcess".
							EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
						}
					}
				}
			}
		}

		/// <summary>
		/// Picks the Forms output connection in priority order: the connection matched by the
		/// e-print server address, then the one matched by the send process's `ExtraDoc`, then the
		/// job's own link component if it is a Form. Returns null when none applies.
		/// </summary>
		private JalvaTec.Services.Business.OutputConnection.FormConnectionVO GetFormsConnection(TorrelioJobVO torrelioJob, string ePrintServerAddress, NewProcessVO sendProcess)
		{
			JalvaTec.Services.Business.OutputConnection.FormConnectionVO localFormConnection = null;
			if (!IsNullOrWhiteSpace(ePrintServerAddress))
			{
				// The address is wrapped as an XML element so the same extra-document lookup can
				// be reused; for example, "srv1" becomes
				// "<ePrintServerAddress>srv1</ePrintServerAddress>".
				string epassDoc = $"<ePrintServerAddress>{ePrintServerAddress}</ePrintServerAddress>";
				localFormConnection = (JalvaTec.Services.Business.OutputConnection.FormConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(epassDoc);
			}
			if (localFormConnection == null && sendProcess != null)
			{
				localFormConnection = (JalvaTec.Services.Business.OutputConnection.FormConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(sendProcess.ExtraDoc);
			}
			if (localFormConnection == null)
			{
				// Reached only when neither lookup matched. The job's link component and its
				// output connection are dereferenced without null checks.
				if (torrelioJob.TORRELIOLinkComponent.OutputConnection.ConnectionType == JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.Form)
				{
					localFormConnection = (JalvaTec.Services.Business.OutputConnection.FormConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
				}
				// For a link group, the loop does not stop at a match. The last Form-type member
				// wins and replaces any connection taken from the group itself.
				if (torrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
				{
					foreach (TORRELIOLinkComponentVO component in ((TORRELIOLinkGroupVO)torrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
					{
						if (component.OutputConnection.ConnectionType != JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.Form)
						{
							continue;
						}
						localFormConnection = (JalvaTec.Services.Business.OutputConnection.FormConnectionVO)component.OutputConnection;
					}
				}
			}

			return localFormConnection;
		}

		///<summary>
		///Método para criação do processo remoto de impressão do documento pelo Forms
		///</summary>        
		public void CreatePrintProcess(List<Object> documentList, Int32 threadID, string userLogon, string userDomain, Int64 printerID, string ePrintServerAddress, ref int countError, ref int countSucceeded)
		{
			// Prints only the documents whose job belongs to the given thread. Documents of other
			// jobs are skipped and counted neither as errors nor as successes.
			IThreadTORRELIOJobService threadTORRELIOJobService = (IThreadTORRELIOJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
			List<TorrelioJobVO> torrelioJobList = threadTORRELIOJobService.GetThreadTORRELIOJobList(threadID);
			// Every element is cast to `LogDocumentForActionVO`, and `JobId` is narrowed to `int`
			// for the comparison with the thread's job ids.
			IEnumerable<LogDocumentForActionVO> documentListByThreadID = documentList.Cast<LogDocumentForActionVO>().ToList().Where(x => torrelioJobList.Select(job => job.id).Contains((int)x.JobId));
			foreach (LogDocumentForActionVO doc in documentListByThreadID)
			{
				TorrelioJobVO job = null;
				// Loading the job into `_jobsProcessedDic` here lets the single-document call
				// below find it in the cache instead of going to the service.
				if (!_jobsProcessedDic.ContainsKey((int)doc.JobId))
				{
					job = _torrelioJobService.FindTorrelioJobByCode((int)doc.JobId);
					_jobsProcessedDic.Add((int)doc.JobId, job);
				}
				// `useFormsLotManager` is always true on this route, so each processor goes to the
				// Forms lot queue.
				if (!CreatePrintProcess(doc.DocumentId, (int)doc.JobId, threadID, userLogon, userDomain, doc.DocKey, doc.DocNumber, true, printerID, ePrintServerAddress))
				{
					// The counters are `ref` and only incremented, so a caller can accumulate
					// totals over several calls.
					countError += 1;
				}
				else
				{
					countSucceeded += 1;
				}
			}
		}

		/// <summary>
		/// Builds and queues one Forms print for a document. Returns true once the processor is
		/// queued and the print action is logged, and false on any refusal. Any exception is logged
		/// and also gives false.
		/// </summary>
		public bool CreatePrintProcess(Int64 logDocID, Int32 jobID, Int32 threadID, string userLogon, string userDomain, string documentKey, string documentNumber, bool useFormsLotManager, Int64 printerID, string ePrintServerAddress)
		{
			try
			{
				_log.DebugFormat("Criando processo remoto de impressão para JobID: {0} - ThreadID: {1} - usuario: {2} - docKey: {3} - docNumber: {4} - LOGDOCID: {5}", jobID, threadID, userLogon, documentKey, documentNumber, logDocID);
				Oblato.Parser.XmlManipulation xMan = new Oblato.Parser.XmlManipulation();
				// The job is looked up in order: the last batch for this job id (if its first
				// document carries a job), then `_jobsProcessedDic`, then the service. A job
				// fetched from the service here is not stored in the cache.
				TorrelioJobVO torrelioJob = _batchToProcess.Any(x => x.Key == jobID && x.Value[0].Job != null) ? _batchToProcess.FirstOrDefault(x => x.Key == jobID).Value[0].Job : (_jobsProcessedDic.ContainsKey(jobID) ? _jobsProcessedDic[jobID] : _torrelioJobService.FindTorrelioJobByCode(jobID));
				// -1 means no thread was given; the job's own thread id is used instead.
				if (threadID == -1)
				{
					threadID = torrelioJob.ThreadTORRELIOJob.id;
				}
				// `WayPrintControl` is set on the job object itself, which may be the shared
				// instance held in the batch or the cache.
				torrelioJob.WayPrintControl = SendManager.HasPrintControl(torrelioJob.TORRELIOLinkComponent);
				// The send process type follows the job's subclass. Any job that is not NFe, MDFe
				// or Form is treated as CTe.
				ProcessorEnum processSendType = NFeSend;
				if (torrelioJob is TorrelioNfeJobVO)
				{
					processSendType = NFeSend;
				}
				else if (torrelioJob is TorrelioMDFeJobVO)
				{
					processSendType = MDFeSend;
				}
				else if (torrelioJob is TorrelioFormJobVO)
				{
					processSendType = FormsSend;
				}
				else
				{
					processSendType = CTeSend;
				}
				List<NewProcessVO> sendProcessList = _processService.GetProcessList(logDocID, processSendType);
				if (sendProcessList.Count == 0)
				{
					_log.ErrorFormat("Reimpressão não realizada, não foi encontrado processo de envio na base para o LOGDOCID {0}", logDocID);
					return false;
				}
				// A send process whose status is `Error` still qualifies when the document has the
				// `EPECAuthorized` status. `HasStatus` may be called once for each element
				// scanned.
				NewProcessVO sendProcess = sendProcessList.FirstOrDefault(x => x.Status != NewProcessStatus.Error || _logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EPECAuthorized));
				if ((sendProcess == null) || IsNullOrEmpty(sendProcess.Document))
				{
					_log.ErrorFormat("Reimpressão não realizada. Processo de envio válido não localizado");
					return false;
				}
				JalvaTec.Services.Business.OutputConnection.FormConnectionVO formConnection = GetFormsConnection(torrelioJob, ePrintServerAddress, sendProcess);
				if (formConnection == null)
				{
					_log.Error("Reimpressão não realizada, não existe saída Forms configurada.");
					// A missing Forms output is written both to the log and as a warning in the
					// event viewer, so it is visible outside the debug log.
					uUtil.WriteWarningOnEventViewer("Reimpressão não realizada para o documento: " + documentKey + " pois não existe saída Forms configurada.", "Connector Service");
					return false;
				}
				if (!GetFormsProcessor(logDocID, documentKey, documentNumber, printerID, torrelioJob, formConnection, sendProcess, xMan, out FormsProcessorVO formsProcessorvo, out NewProcessVO process, out LogDocumentStatusEnum stat, out List<LogDocumentStatusEnum> documentStatusList, out Messages message, userLogon))
				{
					return false;
				}
				// The processor is created now so the status inserts below can write through it
				// before it is queued.
				IProcessor currentFormsProcessor = ProcessorFactory.Instance.CreateProcessor(FormsSend, formsProcessorvo);
				// This is an exact comparison, so only a bare "Impressão Comandada" user clears
				// the `PrintBlockedByERP` statuses. A joined "name-Impressão Comandada" does not
				// clear them.
				if (userLogon == "Impressão Comandada")
				{
					//Removendo qualquer LogDocStatus "PrintBlockedByERP"
					_logDocumentService.RemoveAllLogStatusByLogDocId(logDocID, LogDocumentStatusEnum.PrintBlockedByERP);
				}
				//Marcar como reimpressão, caso seja o caso
				if ((documentStatusList.Contains(LogDocumentStatusEnum.Printed) || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInDPEC) || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInEPEC) || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInFSDA) || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInFS) || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInSVC) || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInMDFeContingency)) && !documentStatusList.Contains(LogDocumentStatusEnum.Reprinted))
				{
					// `Reprinted` is added only once: when some printed status already exists and
					// `Reprinted` does not. The status chosen by `GetFormsProcessor` is then
					// inserted as well.
					InsertLogMessageAndStatus(currentFormsProcessor, LogDocumentStatusEnum.Reprinted, Messages.DocumentoSaindoContingencia, StatusMessages.Informativo);
				}
				InsertLogMessageAndStatus(currentFormsProcessor, stat, message, StatusMessages.Informativo);
				_log.DebugFormat("Adicionando o processo remoto de ID: {0} - para execução", formsProcessorvo.ProcessID);
				// The Forms lot queue or the job's thread queue; the processor goes into exactly
				// one of them.
				if (useFormsLotManager)
				{
					JalvaTec.eForms.Services.Util.FormsLotManager.Instance.EnqueueProcessor(currentFormsProcessor);
				}
				else
				{
					Manager.Manager.AddProcess(torrelioJob.ThreadTORRELIOJob, currentFormsProcessor);
				}
				_log.DebugFormat("Adicionando a solicitação de reimpressão");
				// For example, "ana-Impressão Comandada" splits into "ana" and "Impressão
				// Comandada", and "ana" is logged as the user. A bare "Impressão Comandada" stays
				// unchanged.
				if (userLogon.Contains("Impressão Comandada"))
				{
					string[] auxList = userLogon.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
					userLogon = auxList[0].Trim();
				}
				formsProcessorvo.LogService.AddAction(logDocID, ActionEnum.Print, userLogon, userDomain);
				// Forms jobs get no integration process. Every other job is cast to
				// TORRELIOEletronicJobVO, and a job that is not one throws InvalidCastException,
				// caught below.
				if (!(torrelioJob is TorrelioFormJobVO))
				{
					CreatePrintIntegrationProcess(((TORRELIOEletronicJobVO)torrelioJob).FileIntegration, true, 1, process);				
				}
				
				return true;
			}
			catch (Exception e)
			{
				// Any exception in the steps above ends here with false. This includes a null job,
				// a missing thread or the cast below.
				_log.ErrorFormat("Erro adicionando a solicitação de reimpressão. Detalhes: {0}", HelperXml.FormatExceptionMsg(e));
				return false;
			}
		}

		/// <summary>
		/// Clones the send process into a new Forms process record, chooses the output file name,
		/// status and message from `tpEmis`, saves the record and resolves a printer. Returns false
		/// only when the print rules give a refusal message; in that case `formsProcessorvo` is
		/// null.
		/// </summary>
		private bool GetFormsProcessor(Int64 logDocID, string documentKey, string documentNumber, Int64 printerID, TorrelioJobVO torrelioJob, FormConnectionVO formConnection, NewProcessVO sendProcess, XmlManipulation xMan, out FormsProcessorVO formsProcessorvo, out NewProcessVO process, out LogDocumentStatusEnum stat, out List<LogDocumentStatusEnum> documentStatusList, out Messages message, string userLogon)
		{
			process = new NewProcessVO()
			{
				ConnectionID = formConnection.id,
				Document = sendProcess.Document,
				ExtraDoc = sendProcess.ExtraDoc,
				AutXml = sendProcess.AutXml
			};
			documentStatusList = _logDocumentService.FindAllLogDocumentStatusEnum(logDocID);
			// `tpEmis` comes from the stored send document. An absent tag yields whatever
			// `TagSeek` returns, and such a value falls to the default branch below.
			string tpEmis = xMan.TagSeek(sendProcess.Document, "tpEmis");
			// These defaults are what the caller receives when the print rules refuse the
			// document, and what `tpEmis` "1" keeps.
			stat = LogDocumentStatusEnum.Printed;
			message = Messages.EnvioAbortado;
			formsProcessorvo = null;

			// The rules see the current statuses, the emission type and the job. Any non-empty
			// string is a refusal reason, which is only written to the debug log.
			string ruleMessage = JalvaTec.eForms.Services.Util.PrintRules.ValidatePrintRules(documentStatusList, tpEmis, documentKey, documentNumber, logDocID, torrelioJob, sendProcess.ProcessID, sendProcess.Document);
			if (!IsNullOrEmpty(ruleMessage))
			{
				_log.Debug(ruleMessage);
				return false;
			}
			// The name joins the time of day, down to milliseconds, with the document key. For
			// example, 14:03:07.123 with key K gives "140307123_K", and a suffix is added below.
			string printName = DateTime.Now.ToString("HHmmssfff") + "_" + documentKey;
			// This flag decides which printer key tag is read when no printer was given. "4" is
			// not in the set, so EPEC and DPEC prints use the normal `PrinterKey`.
			var isContingencyReprint = (tpEmis == "5") || (tpEmis == "2") || (tpEmis == "3");
			switch (tpEmis)
			{
				// "1" appends "-reimp.xml" directly and keeps the default `Printed` status and
				// message.
				case "1":
					printName += "-reimp.xml";
					break;
				// For "2", the suffix and status depend on the job type: MDFe contingency, CTe
				// offline, or NFe FS.
				case "2":
					if (torrelioJob is TorrelioMDFeJobVO)
					{
						printName = GetFileNameWithoutExtension(printName) + "-imp.xml";
						stat = LogDocumentStatusEnum.PrintedInMDFeContingency;
						message = Messages.DocumentoEnviadoImpressaoContingenciaFSDA;
					}
					else if (torrelioJob is TorrelioCteJobVO)
					{
						printName = GetFileNameWithoutExtension(printName) + "-offline-imp.xml";
						stat = LogDocumentStatusEnum.PrintedInOffline;
						message = Messages.Msg0565;
					}
					else
					{
						printName = GetFileNameWithoutExtension(printName) + "-imp.xml";
						stat = LogDocumentStatusEnum.PrintedInFS;
						message = Messages.DocumentoEnviadoImpressaoContingenciaFSDA;
					}
					break;
				// CTe jobs always get EPEC naming. Any other job is read as an NFe job, and its
				// `UseEPEC` flag chooses between EPEC and DPEC naming and status.
				case "4":
					if (torrelioJob is TorrelioCteJobVO)
					{
						printName = GetFileNameWithoutExtension(printName) + "-epec-imp.xml";
						stat = LogDocumentStatusEnum.PrintedInEPEC;
					}
					else
					{
						TorrelioNfeJobVO torrelioNfeJob = torrelioJob as TorrelioNfeJobVO;
						if (torrelioNfeJob.UseEPEC)
						{
							printName = GetFileNameWithoutExtension(printName) + "-epec-imp.xml";
							stat = LogDocumentStatusEnum.PrintedInEPEC;
						}
						else
						{
							printName = GetFileNameWithoutExtension(printName) + "-dpec-imp.xml";
							stat = LogDocumentStatusEnum.PrintedInDPEC;
						}
					}
					message = Messages.DocumentoReImpresso;
					break;
				// "5" gives the "-fsda-imp.xml" name and the `PrintedInFSDA` status.
				case "5":
					printName = GetFileNameWithoutExtension(printName) + "-fsda-imp.xml";
					stat = LogDocumentStatusEnum.PrintedInFSDA;
					message = Messages.DocumentoCancelado;
					break;
				// "6", "7" and "8" share the SVC naming and status.
				case "6":
				case "7":
				case "8":
					printName = GetFileNameWithoutExtension(printName) + "-svc-imp.xml";
					stat = LogDocumentStatusEnum.PrintedInSVC;
					message = Messages.CadastroDeConexaoDeSaidaInexistente;
					break;
				// Any other value, including "3", gets "-imp.xml" and `PrintedInFS`; "3" is still
				// counted as a contingency reprint.
				default:
					printName = GetFileNameWithoutExtension(printName) + "-imp.xml";
					stat = LogDocumentStatusEnum.PrintedInFS;
					message = Messages.DocumentoEnviadoImpressaoContingenciaFSDA;
					break;
			}
			// The record points back to the send process's registry and process data, so the print
			// is linked to the same stored document.
			process.InputFileName = printName;
			process.DocumentKey = documentKey;
			process.JobID = torrelioJob.id;
			process.ProcessorType = FormsSend;
			process.Status = NewProcessStatus.NotProcessed;
			process.RegistryProcessID = sendProcess.RegistryProcessID;
			process.ProcessDataID = sendProcess.ProcessDataID;
			process.LogDocId = logDocID;
			// A printer is set only when a positive id was passed; zero or a negative id means
			// none was chosen.
			if (printerID > 0)
			{
				process.PrinterID = printerID;
			}
			formsProcessorvo = new FormsProcessorVO();
			// `AddProcess` saves the record and returns its new id. That id is the `ProcessID` the
			// caller logs and the processor runs under.
			formsProcessorvo.ProcessID = formsProcessorvo.ProcessService.AddProcess(process);
			formsProcessorvo.ProcessDataID = process.ProcessDataID;
			formsProcessorvo.LogDocID = logDocID;
			formsProcessorvo.OutputConnection = formConnection;
			// The document XML passes through `ReplaceCharactersInXML`. The authorization XML and
			// the extra document are copied only when non-empty.
			formsProcessorvo.eXml = HelperXml.ReplaceCharactersInXML(sendProcess.Document);
			if (!IsNullOrEmpty(sendProcess.AutXml))
			{
				formsProcessorvo.eAutXml = sendProcess.AutXml;
			}

			if (!IsNullOrEmpty(sendProcess.ExtraDoc))
			{
				formsProcessorvo.ExtraDoc = sendProcess.ExtraDoc;
			}

			formsProcessorvo.DocumentKey = documentKey;
			formsProcessorvo.DocumentNumber = documentNumber;
			formsProcessorvo.InputFileName = printName;
			formsProcessorvo.TorrelioJob = torrelioJob;
			formsProcessorvo.RegistryProcessID = sendProcess.RegistryProcessID;
			if (printerID > 0)
			{
				formsProcessorvo.PrinterId = printerID;
			}
			// A commanded print with an explicit printer needs no printer key lookup.
			if (userLogon.Contains("Impressão Comandada") && printerID > 0)
			{
				return true;
			}
			else
			{
				// With no printer given, the key is read from `AddDataXml` under `dadosAdic`:
				// `ContingencyPrinterKey` for contingency reprints, `PrinterKey` otherwise. It is
				// resolved through `PrinterCacheManager`, and an unknown key leaves no printer
				// set.
				if (printerID <= 0)
				{
					string printerKey = string.Empty;
					if (isContingencyReprint)
					{
						if (formsProcessorvo.AddDataXml.Contains("<ContingencyPrinterKey>"))
							printerKey = xMan.TagSeek(formsProcessorvo.AddDataXml, "ContingencyPrinterKey", "dadosAdic");
					}
					else
					{
						if (formsProcessorvo.AddDataXml.Contains("<PrinterKey>"))
							printerKey = xMan.TagSeek(formsProcessorvo.AddDataXml, "PrinterKey", "dadosAdic");
					}
					if (!IsNullOrEmpty(printerKey))
					{
						JalvaTec.eForms.VO.Printer.PrinterVO printerVO = JalvaTec.Services.Business.Printer.PrinterCacheManager.Instance.GetPrinter(printerKey);
						if (printerVO != null)
							formsProcessorvo.PrinterId = printerVO.id;
					}
				}
				// A resolved printer is copied back onto the process object, so the returned
				// process carries the same printer as the processor.
				if (formsProcessorvo.PrinterId > 0)
				{
					process.PrinterID = formsProcessorvo.PrinterId;
				}
				return true;
			}
		}

		/// <summary>
		/// Rebuilds a processor from a stored process record and queues it. Depending on the
		/// processor type, it first marks the document as send-pending and/or resets the process to
		/// `NotProcessed`. It then attaches the last event of the matching kind.
		/// </summary>
		public void AddProcessToQueue(NewProcessVO processToReprocessvo, long logDocId)
		{
			// For these types, the stored process status is reset to `NotProcessed` before the
			// processor is queued.
			ProcessorEnum[] requestedConnectorProcess = { NFeCancelOrInut, CTeCancelOrInut, NFeCancel, CTeCancel };
			// For these types, the document's pending status is set to `SendPending` before the
			// processor is queued.
			ProcessorEnum[] eventProcess = { NFeCCe, NFeSend, NFeCCeLot, NFeCancel, NFeNullify, NFeCancelEvent, NFeCancelOrInut, NFeCancelEventLot, NFeCancelOfRequestOfExtensionFirstTimeEvent, NFeCancelOfRequestOfExtensionSecondTimeEvent, NFeCancelOfRequestOfExtensionFirstTimeEventLot, NFeCancelOfRequestOfExtensionSecondTimeEventLot, NFePaymentLinkEvent, CTeSend, CTeCancel, CTeNullify, CTeCCeEvent, CTeCancEvent,
																	CTeCancelOrInut, CTeMultimodalEvent, CTeDeliveryReceiptEvent, CTeCancDeliveryReceiptEvent, CTeInsuccessEvent, CTeCancelInsuccessEvent, CTePaymentLinkEvent, CTeCancelPaymentLinkEvent, MDFeCloseEvent, MDFeCancelEvent, MDFeCloseEventLot, MDFeCancelEventLot,
																	MDFeDFeInclusionEvent, MDFeDFeInclusionEventLot, MDFeConductorInclusionEvent, MDFeConductorInclusionEventLot, MDFeTransportPaymentEvent, MDFeTransportPaymentEventLot };
			// This dictionary starts empty on every call, so the job is always read through
			// `FindTorrelioJobByCode`.
			IDictionary<int, TorrelioJobVO> jobCacheDict = new Dictionary<int, TorrelioJobVO>();
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			logger.DebugFormat("Iniciando pedido de reprocessamento de {0} para o documento {1}.", processToReprocessvo.ProcessorType, processToReprocessvo.DocumentKey.RemoveDocumentKeyPrefix());
			TorrelioJobVO torrelioJob;
			if (!jobCacheDict.TryGetValue(processToReprocessvo.JobID, out torrelioJob))
			{
				torrelioJob = _torrelioJobService.FindTorrelioJobByCode(processToReprocessvo.JobID);
				jobCacheDict.Add(torrelioJob.id, torrelioJob);
			}

			// The output connection comes from the job's link component, not from the connection
			// id stored on the process.
			ProcessorVO processVo = new ProcessorVO
			{
				RegistryProcessID = processToReprocessvo.RegistryProcessID,
				OutputConnection = torrelioJob.TORRELIOLinkComponent.OutputConnection,
				ProcessDataID = processToReprocessvo.ProcessDataID,
				InputFileName = processToReprocessvo.InputFileName,
				DocumentKey = processToReprocessvo.DocumentKey,
				ProcessID = processToReprocessvo.ProcessID,
				PrinterId = processToReprocessvo.PrinterID,
				LogDocID = logDocId,
				TorrelioJob = torrelioJob
			};
			if (!IsNullOrEmpty(processToReprocessvo.AutXml))
			{
				processVo.eAutXml = processToReprocessvo.AutXml;
			}

			if (!IsNullOrEmpty(processToReprocessvo.Document))
			{
				processVo.eXml = processToReprocessvo.Document;
			}

			if (!IsNullOrEmpty(processToReprocessvo.ExtraDoc))
			{
				processVo.ExtraDoc = processToReprocessvo.ExtraDoc;
			}
			// The character replacement runs after the optional copy, so it applies to whatever
			// `eXml` holds at this point.
			processVo.eXml = HelperXml.ReplaceCharactersInXML(processVo.eXml);
			processVo.DocumentNumber = GetIdentifyRegister(processVo.eXml, true, JalvaTec.eForms.VO.Job.TorrelioJobType.NFe).Value;

			// `GetSpecificProcessor` turns the generic VO into the VO the given processor type
			// expects, and the factory builds the processor from it.
			ProcessorVO newProcessorvo = ProcessManager.GetSpecificProcessor(processToReprocessvo.ProcessorType, processVo);
			IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processToReprocessvo.ProcessorType, newProcessorvo);

			if (processToReprocessvo.ProcessorType.IsEqualsAny(eventProcess))
			{
				_logDocumentService.SetDocumentStatus(logDocId, LogDocumentPendingStatusEnum.SendPending);
			}

			if (processToReprocessvo.ProcessorType.IsEqualsAny(requestedConnectorProcess))
			{
				_processService.SetProcessStatus(processToReprocessvo.ProcessID, NewProcessStatus.NotProcessed);
			}

			// Copying the last event's id and type makes the requeued processor work on the same
			// event record. Types with no case in `GetLastEvent` leave the event unset.
			EventsVO lastEvent = null;
			GetLastEvent(processToReprocessvo, logDocId, out lastEvent);
			if (lastEvent != null)
			{
				processor.ProcessorData.EventID = lastEvent.EventID;
				processor.ProcessorData.EventType = (EventEnum)lastEvent.TpEvento;
			}

			// These seven types go to the job's `EventsExecutor` through `dynamic`, which is
			// resolved at run time. A job type without that member throws
			// `RuntimeBinderException`.
			if (processToReprocessvo.ProcessorType.IsIn(NFeCancelEvent, NFeCCe, MDFeCancelEvent, MDFeCloseEvent, MDFeConductorInclusionEvent, MDFeTransportPaymentEvent, MDFeDFeInclusionEvent))
			{
				Manager.Manager.AddProcess(((dynamic)torrelioJob).EventsExecutor, processor);
			}
			else
			{
				Manager.Manager.AddProcess(torrelioJob.ThreadTORRELIOJob, processor);
			}

			logger.DebugFormat("Pedido de reprocessamento para o documento {0} realizado", processToReprocessvo.DocumentKey);
		}

		/// <summary>
		/// Maps a processor type to its `EventEnum` and returns the document's last event of that
		/// kind. Types with no case here return null.
		/// </summary>
		private void GetLastEvent(NewProcessVO processToReprocessvo, long logDocId, out EventsVO eventVo)
		{
			eventVo = null;

			switch (processToReprocessvo.ProcessorType)
			{
				case NFeCancelEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.NFeCanc);
					break;
				case NFeCCe:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.NFeCCe);
					break;
				case NFePaymentLinkEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.NFePaymentLink);
					break;
				case MDFeCancelEvent:
					eventVo =
						_eventService.GetLastEventByEventType(logDocId, EventEnum.MDFeCancel);
					break;
				case MDFeCloseEvent:
					eventVo =
						_eventService.GetLastEventByEventType(logDocId, EventEnum.MDFeClosing);
					break;
				case MDFeConductorInclusionEvent:
					eventVo =
						_eventService.GetLastEventByEventType(logDocId,
							EventEnum.MDFeConductorInclusion);
					break;
				case MDFeTransportPaymentEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.MDFeTransportPayment);
					break;
				case CTeCancEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.CTeCanc);
					break;
				case CTeMultimodalEvent:
					eventVo =
						_eventService.GetLastEventByEventType(logDocId, EventEnum.CTeMultimodal);
					break;
				case CTeCCeEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.CTeCCe);
					break;
				case CTeDeliveryReceiptEvent:
					eventVo =
						_eventService.GetLastEventByEventType(logDocId, EventEnum.CTeDeliveryReceipt);
					break;
				case CTeCancDeliveryReceiptEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId,
						EventEnum.CTeCancDeliveryReceipt);
					break;
				case CTeInsuccessEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.CTeInsuccess);
					break;
				case CTeCancelInsuccessEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId,
						EventEnum.CTeCancelInsuccess);
					break;
				case CTePaymentLinkEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId, EventEnum.CTePaymentLink);
					break;
				case CTeCancelPaymentLinkEvent:
					eventVo = _eventService.GetLastEventByEventType(logDocId,
						EventEnum.CTeCancelPaymentLink);
					break;
			}
		}

		/// <summary>
		/// Valida se pode enviar pelo connector
		/// </summary>
		/// <param name="logDocIDList">Lista de Id's de documento para imprimir na consulta pessoa/chave</param>
		public void ValidProcess(List<long> logDocIDList, ProcessRemotingType processRemotingType)
		{
			// Filters the passed list in place. It removes each id that has no process for the
			// wanted status, or whose process has an empty document. Exceptions are logged and
			// leave the list partly filtered.
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			try
			{
				logger.DebugFormat("Iniciando remoting");
				// Print requests look for `Authorized` processes; every other request type looks
				// for `EPECAuthorized` ones.
				LogDocumentStatusEnum filterLogDocumentStatus = processRemotingType == ProcessRemotingType.Print ? LogDocumentStatusEnum.Authorized : LogDocumentStatusEnum.EPECAuthorized;
				int countInitialLogDocId = logDocIDList.Count;
				logger.DebugFormat("Iniciando validação de impressão/reimpressão para {0} documentos ", countInitialLogDocId);
				for (int currentPosition = 0; currentPosition < logDocIDList.Count; currentPosition++)
				{
					long currentLogDocId = logDocIDList[currentPosition];
					long processId = _processService.GetProcessId(currentLogDocId, filterLogDocumentStatus);
					// Only the `Authorized` search falls back to a `Duplicated` process when none
					// is found.
					if ((processId == -1) && (filterLogDocumentStatus == LogDocumentStatusEnum.Authorized))
					{
						processId = _processService.GetProcessId(currentLogDocId, LogDocumentStatusEnum.Duplicated);
					}
					if (processId == -1)
					{
						// Moving the index back after `RemoveAt` makes the loop check the element
						// that shifted into this slot. For example, in [10, 20, 30], removing 20
						// at position 1 sets the position to 0, the loop advances to 1, and 30 is
						// checked.
						logDocIDList.RemoveAt(currentPosition);
						currentPosition--;
					}
					else
					{
						//verifica se a consulta retornou o dacumento;
						NewProcessVO processVo = _processService.GetProcess(processId);
						if (String.IsNullOrEmpty(processVo.Document))
						{
							logDocIDList.RemoveAt(currentPosition);
							currentPosition--;
						}

					}
				}
				// For example, 5 ids in and 3 left are reported as "3 válido(s) e 2 inválido(s)".
				logger.DebugFormat("Finalizada validação de impressão/reimpressão para {0} documentos: {1} válido(s) e {2} inválido(s)", countInitialLogDocId, logDocIDList.Count, countInitialLogDocId - logDocIDList.Count);

			}
			catch (Exception e)
			{
				logger.ErrorFormat("Erro validando a solicitação de impressão/reimpressão. Mensagem: {0}", HelperXml.FormatExceptionMsg(e));
			}
		}

		/// <summary>
		/// A single id is wrapped in a list and enqueued as a non-correction document.
		/// </summary>
		public bool EnqueueProcess(Int64 processId)
		{
			List<long> processIds = new List<long>() { processId };
			return this.EnqueueProcess(processIds, false);
		}

		/// <summary>
		/// Looks in `OutCacheManager` first, then in the per-call dictionary, then in the service.
		/// A service result is stored under the returned job's own id.
		/// </summary>
		private TorrelioJobVO GetJob(IDictionary<int, TorrelioJobVO> jobDict, int jobId)
		{
			TorrelioJobVO torrelioJob = eForms.Services.Cache.OutDocuments.OutCacheManager.Instance.GetJobById(jobId);
			if (torrelioJob == null && !jobDict.TryGetValue(jobId, out torrelioJob))
			{
				torrelioJob = _torrelioJobService.FindTorrelioJobByCode(jobId);
				jobDict[torrelioJob.id] = torrelioJob;
			}
			return torrelioJob;
		}

		/// <summary>
		/// Each id is read, matched on its stored processor type, rebuilt as a processor and
		/// queued. Each id has its own try, so one failure sets the result to false while the
		/// remaining ids still run. Unknown types are only logged and leave the result true.
		/// </summary>
		public bool EnqueueProcess(List<long> processIds, bool isCorrectionDocument = false)
		{
			bool result = true;
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			IDictionary<int, TorrelioJobVO> torrelioJobCacheDict = new Dictionary<int, TorrelioJobVO>();

			foreach (long processId in processIds)
			{
				try
				{
					ProcessorEnum processorType = _processService.GetProcessType(processId);
					logger.DebugFormat("Adicionando processo ID {0}", processId);
					switch (processorType)
					{
						// The B2B types are only reset to `NotProcessed`; no processor is queued
						// for them here.
						case B2B:
						case B2BEvent:
						case B2BTicket:
						case ProcessorEnum.B2BDirectory:
						case B2BEventDirectory:
							NewProcessVO currentProcess = _processService.GetProcess(processId);
							logger.DebugFormat("Reprocessando {0} para o documento {1}", processorType, currentProcess.DocumentKey);
							_processService.SetProcessStatus(processId, NewProcessStatus.NotProcessed);
							break;
						// Registry processes run again through a `Filter` processor built from the
						// original document, with `FromDBInput` set. `RegistryProcessID` is set to
						// the process's own id.
						case ProcessorEnum.Registry:
						case ProcessorEnum.RegistryEvent:
							NewProcessVO processWithoutLogDocument = _processService.GetProcessWithoutLogDocument(processId);
							TorrelioJobVO job = GetJob(torrelioJobCacheDict, processWithoutLogDocument.JobID);
							processWithoutLogDocument.Status = NewProcessStatus.NotProcessed;
							_processService.SetProcessStatus(processWithoutLogDocument.ProcessID, processWithoutLogDocument.Status);
							FilterProcessorVO filterProcessorvo = new FilterProcessorVO()
							{
								OriginalDocument = processWithoutLogDocument.OriginalDocument,
								OutputConnection = job.TORRELIOLinkComponent.OutputConnection,
								ProcessID = processWithoutLogDocument.ProcessID,
								ProcessDataID = processWithoutLogDocument.ProcessDataID,
								TorrelioJob = job,
								InputFileName = processWithoutLogDocument.InputFileName,
								RegistryProcessID = processWithoutLogDocument.ProcessID,
								FromDBInput = true
							};
							IProcessor filterProcessor = ProcessorFactory.Instance.CreateProcessor(Filter, filterProcessorvo);
							Manager.Manager.AddProcess(job.ThreadTORRELIOJob, filterProcessor);
							break;
						case ProcessorEnum.NFeSend:
						case ProcessorEnum.NFeNullify:
						case ProcessorEnum.NFeCancelOrInut:
						case ProcessorEnum.NFeAdjust:
							NewProcessVO nfeProcessVo = _processService.GetProcess(processId);
							TorrelioJobVO jobNfe = GetJob(torrelioJobCacheDict, nfeProcessVo.JobID);
							// A correction runs again through `Filter` from the original document.
							// The input name changes ".txt" to ".xml", so "a.txt" becomes "a.xml".
							// An empty original document is replaced by the legacy copy from the
							// process data.
							if (!isCorrectionDocument)
							{
								NFeProcessorVO nfeProcessorVo = new NFeProcessorVO();
								nfeProcessorVo.DocumentKey = nfeProcessVo.DocumentKey;
								nfeProcessorVo.eXml = nfeProcessVo.Document;
								nfeProcessorVo.InputFileName = nfeProcessVo.InputFileName;
								nfeProcessorVo.LogDocID = nfeProcessVo.LogDocId;
								nfeProcessorVo.TorrelioJob = jobNfe;
								nfeProcessorVo.OutputConnection = jobNfe.TORRELIOLinkComponent.OutputConnection;
								nfeProcessorVo.ProcessDataID = nfeProcessVo.ProcessDataID;
								nfeProcessorVo.ProcessID = nfeProcessVo.ProcessID;
								nfeProcessorVo.RegistryProcessID = nfeProcessVo.RegistryProcessID;
								nfeProcessorVo.ExtraDoc = nfeProcessVo.ExtraDoc;
								nfeProcessorVo.DadosAdicionais = new List<JalvaTec.eForms.VO.Job.DadosAdicionaisVO>();
								// Passing the stored type lets the factory build the processor
								// that matches it: send, nullify, cancel-or-inut or adjust.
								IProcessor nfeSendProcessor = ProcessorFactory.Instance.CreateProcessor(processorType, nfeProcessorVo);
								Manager.Manager.AddProcess(jobNfe.ThreadTORRELIOJob, nfeSendProcessor);
							}
							else
							{
								FilterProcessorVO filterProcessorVo = new FilterProcessorVO()
								{
									ProcessType = Filter,
									LogDocID = nfeProcessVo.LogDocId,
									TorrelioJob = jobNfe,
									InputFileName = nfeProcessVo.InputFileName.Replace(".txt", ".xml"),
									ProcessID = nfeProcessVo.ProcessID,
									ProcessDataID = nfeProcessVo.ProcessDataID,
									OriginalDocument = nfeProcessVo.OriginalDocument,
									ExtraDoc = nfeProcessVo.ExtraDoc,
									DadosAdicionais = new List<JalvaTec.eForms.VO.Job.DadosAdicionaisVO>()
								};
								if (string.IsNullOrWhiteSpace(filterProcessorVo.OriginalDocument))
									filterProcessorVo.OriginalDocument = _processService.GetDocumentLegacyFromProcessData(nfeProcessVo.ProcessDataID);
								IProcessor correctionFilterProcessor = ProcessorFactory.Instance.CreateProcessor(Filter, filterProcessorVo);

								Manager.Manager.AddProcess(jobNfe.ThreadTORRELIOJob, correctionFilterProcessor);
							}
							break;
						// MDFe adjustments are rebuilt from the stored process and queued on the
						// job's thread.
						case ProcessorEnum.MDFeAdjust:
							NewProcessVO mdfeProcessVo = _processService.GetProcess(processId);
							TorrelioJobVO jobMDFe = GetJob(torrelioJobCacheDict, mdfeProcessVo.JobID);
							MDFeProcessorVO mdfeProcessorVo = new MDFeProcessorVO();
							mdfeProcessorVo.DocumentKey = mdfeProcessVo.DocumentKey;
							mdfeProcessorVo.eXml = mdfeProcessVo.Document;
							mdfeProcessorVo.InputFileName = mdfeProcessVo.InputFileName;
							mdfeProcessorVo.LogDocID = mdfeProcessVo.LogDocId;
							mdfeProcessorVo.TorrelioJob = jobMDFe;
							mdfeProcessorVo.OutputConnection = jobMDFe.TORRELIOLinkComponent.OutputConnection;
							mdfeProcessorVo.ProcessDataID = mdfeProcessVo.ProcessDataID;
							mdfeProcessorVo.ProcessID = mdfeProcessVo.ProcessID;
							mdfeProcessorVo.RegistryProcessID = mdfeProcessVo.RegistryProcessID;
							IProcessor mdfeSendProcessor = ProcessorFactory.Instance.CreateProcessor(processorType, mdfeProcessorVo);
							Manager.Manager.AddProcess(jobMDFe.ThreadTORRELIOJob, mdfeSendProcessor);
							break;
						case ProcessorEnum.NFeCCe:
						case ProcessorEnum.CTeCCeEvent:
						case ProcessorEnum.CTeCancEvent:
						case ProcessorEnum.CTeMultimodalEvent:
						case ProcessorEnum.MDFeConductorInclusionEvent:
						case ProcessorEnum.MDFeDFeInclusionEvent:
						case ProcessorEnum.NFeEPECEvent:
						case ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent:
						case ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent:
						case ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent:
						case ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent:
						case ProcessorEnum.NFeCancelEvent:
						case ProcessorEnum.MDFeCancelEvent:
						case ProcessorEnum.MDFeCloseEvent:
						case ProcessorEnum.MDFeTransportPaymentEvent:
						case ProcessorEnum.NFeInterestedPlayer:
						case ProcessorEnum.NFeDeliveryReceiptEvent:
						case ProcessorEnum.NFeCancelOfDeliveryReceiptEvent:
						case ProcessorEnum.MDFePaymentAlterationEvent:
						case ProcessorEnum.NFeFinancialConciliationEvent:
						case ProcessorEnum.NFeCancelFinancialConciliationEvent:
						case ProcessorEnum.NFeInsuccessEvent:
						case ProcessorEnum.NFeCancelInsuccessEvent:
						case ProcessorEnum.NFeGenericCancellationEvent:
						case ProcessorEnum.NFeEffectivePaymentEvent:
						case ProcessorEnum.NFeImportALCZFMEvent:
						case ProcessorEnum.NFeLossOrTheftBySupplierEvent:
						case ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent:
						case ProcessorEnum.NFePresumedCreditAppropriationEvent:
						case ProcessorEnum.NFeLossOrTheftByAcquirerEvent:
						case ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent:
						case ProcessorEnum.NFeItemImmobilizationEvent:
						case ProcessorEnum.NFeFuelCreditAppropriationEvent:
						case ProcessorEnum.NFeDependentActivityCreditAppropriationEvent:
						case ProcessorEnum.NFeIBSTransferEvent:
						case ProcessorEnum.NFeCBSTransferEvent:
						case ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent:
						case ProcessorEnum.NFePaymentLinkEvent:
							// Event processes are filled by `CreateNewEventProcessor` and reset to
							// `NotProcessed` before queueing. They go to the `EventsExecutor` of
							// an NFe, CTe or MDFe job. Jobs of any other type get no `AddProcess`
							// call here.
							EventProcessorVO eventNewProcessorvo = new EventProcessorVO();
							NewProcessVO nfeCCeProcessVo = _processService.GetProcess(processId);
							TorrelioJobVO jobNfeCCe = GetJob(torrelioJobCacheDict, nfeCCeProcessVo.JobID);
							CreateNewEventProcessor(jobNfeCCe, nfeCCeProcessVo, eventNewProcessorvo, processorType);
							_processService.SetProcessStatus(processId, NewProcessStatus.NotProcessed);
							IProcessor nfeCCeProcessor = ProcessorFactory.Instance.CreateProcessor(processorType, eventNewProcessorvo);
							if (jobNfeCCe is TorrelioNfeJobVO)
								Manager.Manager.AddProcess(((TorrelioNfeJobVO)jobNfeCCe).EventsExecutor, nfeCCeProcessor);
							else if (jobNfeCCe is TorrelioCteJobVO)
								Manager.Manager.AddProcess(((TorrelioCteJobVO)jobNfeCCe).EventsExecutor, nfeCCeProcessor);
							else if (jobNfeCCe is TorrelioMDFeJobVO)
								Manager.Manager.AddProcess(((TorrelioMDFeJobVO)jobNfeCCe).EventsExecutor, nfeCCeProcessor);
							break;
						// The output connection for cold-send nullify comes from the connection id
						// stored on the process, not from the job's link component.
						case ProcessorEnum.ColdSendNullify:
							NewProcessVO nfeNullifyProcessVo = _processService.GetProcess(processId);
							TorrelioJobVO jobNfeNullify = GetJob(torrelioJobCacheDict, nfeNullifyProcessVo.JobID);
							ColdProcessorVO coldProcessorVo = new ColdProcessorVO();
							coldProcessorVo.DocumentKey = nfeNullifyProcessVo.DocumentKey;
							coldProcessorVo.eXml = nfeNullifyProcessVo.Document;
							coldProcessorVo.InputFileName = nfeNullifyProcessVo.InputFileName;
							coldProcessorVo.LogDocID = nfeNullifyProcessVo.LogDocId;
							coldProcessorVo.TorrelioJob = jobNfeNullify;
							coldProcessorVo.OutputConnection = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(nfeNullifyProcessVo.ConnectionID);
							coldProcessorVo.ProcessDataID = nfeNullifyProcessVo.ProcessDataID;
							coldProcessorVo.ProcessID = nfeNullifyProcessVo.ProcessID;
							coldProcessorVo.RegistryProcessID = nfeNullifyProcessVo.RegistryProcessID;
							coldProcessorVo.ExtraDoc = nfeNullifyProcessVo.ExtraDoc;
							IProcessor nfeSendNullifyProcessor = ProcessorFactory.Instance.CreateProcessor(processorType, coldProcessorVo);
							Manager.Manager.AddProcess(jobNfeNullify.ThreadTORRELIOJob, nfeSendNullifyProcessor);
							break;
						// Like the nullify branch, but it also copies the event type stored on the
						// process.
						case ProcessorEnum.ColdSendEvent:
							NewProcessVO nfeCCeEventProcessVo = _processService.GetProcess(processId);
							TorrelioJobVO jobNfeCCeEvent = GetJob(torrelioJobCacheDict, nfeCCeEventProcessVo.JobID);
							EventProcessorVO eventColdSendProcessorvo = new EventProcessorVO();
							eventColdSendProcessorvo.DocumentKey = nfeCCeEventProcessVo.DocumentKey;
							eventColdSendProcessorvo.eXml = nfeCCeEventProcessVo.Document;
							eventColdSendProcessorvo.InputFileName = nfeCCeEventProcessVo.InputFileName;
							eventColdSendProcessorvo.LogDocID = nfeCCeEventProcessVo.LogDocId;
							eventColdSendProcessorvo.TorrelioJob = jobNfeCCeEvent;
							eventColdSendProcessorvo.OutputConnection = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(nfeCCeEventProcessVo.ConnectionID);
							eventColdSendProcessorvo.ProcessDataID = nfeCCeEventProcessVo.ProcessDataID;
							eventColdSendProcessorvo.ProcessID = nfeCCeEventProcessVo.ProcessID;
							eventColdSendProcessorvo.RegistryProcessID = nfeCCeEventProcessVo.RegistryProcessID;
							eventColdSendProcessorvo.ExtraDoc = nfeCCeEventProcessVo.ExtraDoc;
							eventColdSendProcessorvo.EventType = nfeCCeEventProcessVo.EventType;
							IProcessor nfeSendEventProcessor = ProcessorFactory.Instance.CreateProcessor(processorType, eventColdSendProcessorvo);
							Manager.Manager.AddProcess(jobNfeCCeEvent.ThreadTORRELIOJob, nfeSendEventProcessor);
							break;
						default:
							logger.Debug($"Erro ao adicionar processo ID {processId} ");
							break;
					}

					logger.DebugFormat("Processo ID {0} adicionado", processId);
				}
				catch (Exception e)
				{
					result = false;
					logger.ErrorFormat("Erro adicionando processo ID {0}. Mensagem: {1}", processId, HelperXml.FormatExceptionMsg(e));
				}
			}

			return result;
		}

		/// <summary>
		/// Queues one cold-send event process with the event kind, sequence number and event id
		/// supplied by the caller. The processor type still comes from the stored process.
		/// `eventKind` is cast to `EventEnum` without a range check, and the job is read directly
		/// from the service.
		/// </summary>
		public bool EnqueueColdSendEventProcess(long processId, int eventKind, Int16 nseq, long eventId)
		{
			bool result = true;
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			EventEnum eventType = (EventEnum)eventKind;
			try
			{
				ProcessorEnum processorType = _processService.GetProcessType(processId);
				logger.DebugFormat("Adicionando processo ID {0}", processId);
				NewProcessVO nfeCCeEventProcessVo = _processService.GetProcess(processId);
				TorrelioJobVO jobNfeCCeEvent = _torrelioJobService.FindTorrelioJobByCode(nfeCCeEventProcessVo.JobID);
				EventProcessorVO eventColdSendProcessorvo = new EventProcessorVO();
				eventColdSendProcessorvo.DocumentKey = nfeCCeEventProcessVo.DocumentKey;
				eventColdSendProcessorvo.eXml = nfeCCeEventProcessVo.Document;
				eventColdSendProcessorvo.InputFileName = nfeCCeEventProcessVo.InputFileName;
				eventColdSendProcessorvo.LogDocID = nfeCCeEventProcessVo.LogDocId;
				eventColdSendProcessorvo.TorrelioJob = jobNfeCCeEvent;
				eventColdSendProcessorvo.OutputConnection = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(nfeCCeEventProcessVo.ConnectionID);
				eventColdSendProcessorvo.ProcessDataID = nfeCCeEventProcessVo.ProcessDataID;
				eventColdSendProcessorvo.ProcessID = nfeCCeEventProcessVo.ProcessID;
				eventColdSendProcessorvo.RegistryProcessID = nfeCCeEventProcessVo.RegistryProcessID;
				eventColdSendProcessorvo.ExtraDoc = nfeCCeEventProcessVo.ExtraDoc;
				eventColdSendProcessorvo.EventType = eventType;
				eventColdSendProcessorvo.EventSequentialNumber = nseq;
				eventColdSendProcessorvo.EventID = eventId;
				IProcessor nfeSendEventProcessor = ProcessorFactory.Instance.CreateProcessor(processorType, eventColdSendProcessorvo);
				Manager.Manager.AddProcess(jobNfeCCeEvent.ThreadTORRELIOJob, nfeSendEventProcessor);
				logger.DebugFormat("Processo ID {0} adicionado", processId);
			}
			catch (Exception e)
			{
				result = false;
				logger.ErrorFormat("Erro adicionando processo ID {0}. Mensagem: {1}", processId, HelperXml.FormatExceptionMsg(e));
			}
			return result;
		}


		/// <summary>
		/// Fills an event VO from a stored process and its job: the document, the connection from
		/// the job's link component, the document number, the event type derived from the stored
		/// processor type, and the event id found by log document and process data.
		/// </summary>
		private void CreateNewEventProcessor(TorrelioJobVO job, NewProcessVO processvo, EventProcessorVO newProcessorvo, ProcessorEnum processKind)
		{
			newProcessorvo.eXml = processvo.Document;
			newProcessorvo.ExtraDoc = processvo.ExtraDoc;
			newProcessorvo.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
			newProcessorvo.ProcessID = processvo.ProcessID;
			newProcessorvo.RegistryProcessID = processvo.RegistryProcessID;
			newProcessorvo.ProcessDataID = processvo.ProcessDataID;
			newProcessorvo.DocumentKey = processvo.DocumentKey;
			// After the key prefix is removed, the document number is the 9 characters from index
			// 25. A shorter key throws `ArgumentOutOfRangeException`.
			newProcessorvo.DocumentNumber = processvo.DocumentKey.RemoveDocumentKeyPrefix().Substring(25, 9);
			newProcessorvo.LogDocID = processvo.LogDocId;
			newProcessorvo.InputFileName = processvo.InputFileName;
			newProcessorvo.TorrelioJob = job;
			newProcessorvo.ProcessType = processKind;
			newProcessorvo.EventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventTypeByProcessType(processvo.ProcessorType);
			newProcessorvo.EventID = _eventService.GetEventByLogDocIdAndProcessDataId(processvo.LogDocId, processvo.ProcessDataID);
		}

		/// <summary>
		/// Accepts an abort only after checks in this order: the document exists, it is not already
		/// aborted, it is not finalized, it has a send process, its emission type allows aborting,
		/// and it is not send-pending while already in a lot. On success it writes `AbortRequested`
		/// and registers the request.
		/// </summary>
		public bool Abort(Int64 logDocID)
		{
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			try
			{
				logger.DebugFormat("Processando solicitação remota de Abort para o documento LOGDOCID {0}", logDocID);
				var logDocumentVo = _logDocumentService.FindLogDocumentById(logDocID);
				if (logDocumentVo == null)
				{
					logger.DebugFormat("Não encontrado documento na base para o LOGDOCID {0}", logDocID);
					return false;
				}
				var docStatusEnums = _logDocumentService.FindAllLogDocumentStatusEnum(logDocID);
				if (docStatusEnums.Contains(LogDocumentStatusEnum.ReturnAborted) || docStatusEnums.Contains(LogDocumentStatusEnum.SendAborted))
				{
					logger.DebugFormat("Documento já abortado: {0}", logDocumentVo.DocumentKey);
					return false;
				}
				else if (logDocumentVo.PendingStatus == LogDocumentPendingStatusEnum.Finalized)
				{
					logger.DebugFormat("Documento LOGDOCID {0} está com status finalizado, não pode ser abortado", logDocID);
					return false;
				}
				// The send process type follows the key prefix: "CTe", "MDFe", and anything else
				// is NFe.
				var processorEnum = logDocumentVo.DocumentKey.StartsWith("CTe") ? CTeSend : (logDocumentVo.DocumentKey.StartsWith("MDFe") ? MDFeSend : NFeSend);
				var process = _processService.GetProcess(logDocID, processorEnum);
				// This overload returns a process id, with -1 meaning no send process was found.
				if (process == -1)
				{
					logger.DebugFormat("Não encontrado processo de envio na base para o LOGDOCID {0}", logDocID);
					return false;
				}
				var tpEmis = "1";
				if (logDocumentVo.DocumentKey.StartsWith("NFe"))
				{
					// For NFe, the emission type is the single character at index 37 of the
					// prefixed key. CTe and MDFe read it from the stored send document instead.
					tpEmis = logDocumentVo.DocumentKey.Substring(37, 1);
				}
				else if (logDocumentVo.DocumentKey.StartsWith("CTe") || logDocumentVo.DocumentKey.StartsWith("MDFe"))
				{
					var processVo = _processService.GetProcess(process);
					var doc = processVo.Document;
					var xMan = new Oblato.Parser.XmlManipulation();
					tpEmis = xMan.TagSeek(doc, "tpEmis");
				}
				// Only "1", "4", "6", "7" and "8" may be aborted; for example, "5" is refused.
				if (tpEmis != "1"
					&& tpEmis != "4"
				 && tpEmis != "6"
				 && tpEmis != "7"
				 && tpEmis != "8")
				{
					logger.DebugFormat("Documento {0} LOGDOCID {1} tem tipo de emissão {2}, não pode ser abortado", logDocumentVo.DocumentKey, logDocID, tpEmis);
					return false;
				}
				//será abortado, inseri na tb de msg e altera o status(registra o log)
				if (logDocumentVo.PendingStatus == LogDocumentPendingStatusEnum.SendPending && _logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.InsertedInALot))
				{
					logger.DebugFormat("Documento {0} LOGDOCID {1} não pode ser abortado, pois está pendente de envio mas já foi adicionado a um lote anteriormente", logDocumentVo.DocumentKey, logDocID);
					return false;
				}
				// The status is written before the request is handed to `AbortRequestsManager`, so
				// the document is already marked when the abort runs.
				InsertLogMessageAndStatus(process, logDocID, LogDocumentStatusEnum.AbortRequested, Messages.RealacionamentoAtualizadoCold, StatusMessages.Informativo);
				JalvaTec.eForms.Services.Business.Abort.AbortRequestsManager.Instance.AddAbortRequest(logDocID);
				return true;
			}
			catch (Exception e)
			{
				logger.ErrorFormat("Erro processando solicitação remota de Abort para o documento LOGDOCID {0} - Detalhes: {1}", logDocID, HelperXml.FormatExceptionMsg(e));
				return false;
			}
		}

		/// <summary>
		/// The monitor's reprocess of a failed document: the latest process that wrote one of the
		/// document's statuses goes back to its queue as AddProcessToQueue requeues it.
		/// </summary>
		public bool Reprocess(Int64 logDocID)
		{
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			try
			{
				// For each distinct status, the process that wrote it is fetched, missing ones are
				// dropped, and the highest `ProcessID` is taken as the latest. For example,
				// statuses mapped to processes 120 and 135 requeue 135.
				NewProcessVO process = _logDocumentService.FindAllLogDocumentStatusEnum(logDocID).Distinct().Select(status => _processService.GetProcess(logDocID, status)).Where(p => p != null).OrderByDescending(p => p.ProcessID).FirstOrDefault();
				if (process == null)
				{
					logger.DebugFormat("Não encontrado processo para reprocessar o LOGDOCID {0}", logDocID);
					return false;
				}
				AddProcessToQueue(process, logDocID);
				return true;
			}
			catch (Exception e)
			{
				logger.ErrorFormat("Erro reprocessando o documento LOGDOCID {0} - Detalhes: {1}", logDocID, HelperXml.FormatExceptionMsg(e));
				return false;
			}
		}

		/// <summary>
		/// Reprocess in the document's own emission type (Original, Current); the engine holds no path that
		/// rewrites a stored document into another emission type, so those requests are refused.
		/// </summary>
		public bool Reprocess(Int64 logDocID, JalvaTec.eForms.VO.Monitor.ReprocessEmissionType emissionType)
		{
			// Any emission type other than `Original` or `Current` is refused with false and a
			// debug log entry.
			if (emissionType != JalvaTec.eForms.VO.Monitor.ReprocessEmissionType.Original && emissionType != JalvaTec.eForms.VO.Monitor.ReprocessEmissionType.Current)
			{
				_log.DebugFormat("Reprocessamento do LOGDOCID {0} com forma de emissão {1} não realizado", logDocID, emissionType);
				return false;
			}
			return Reprocess(logDocID);
		}
		#endregion

		#region Conexão de Saída Remoting

		/// <summary>
		/// Sets an output connection's current status through the manager for its type, always with
		/// "*" as the first argument. In the log, a status of 0 reads as offline and any other
		/// value as online. Types other than NFe, CTe and MDFe are ignored.
		/// </summary>
		public void SetCurrentConnectionStatus(int connectionID, int status, int outputType, bool scheduled)
		{
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Remoting);
			// The integer is cast to the enum without a range check; a value matching no case does
			// nothing.
			JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType outputConnType = (JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType)outputType;
			switch (outputConnType)
			{
				case JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.NFe:
					logger.DebugFormat("Configurando conexão de saída {0} ID {1} como {2}{3}", "NFe", connectionID, (status == 0) ? "offline" : "online", scheduled ? " pelo agendador" : String.Empty);
					JalvaTec.eForms.Services.Business.OutputConnection.SettingsNFeOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connectionID, status);
					break;
				case JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.CTe:
					logger.DebugFormat("Configurando conexão de saída {0} ID {1} como {2}{3}", "CTe", connectionID, (status == 0) ? "offline" : "online", scheduled ? " pelo agendador" : String.Empty);
					JalvaTec.eForms.Services.Business.OutputConnection.SettingsCTeOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connectionID, status);
					break;
				case JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.MDFe:
					logger.DebugFormat("Configurando conexão de saída {0} ID {1} como {2}{3}", "MDFe", connectionID, (status == 0) ? "offline" : "online", scheduled ? " pelo agendador" : String.Empty);
					JalvaTec.eForms.Services.Business.OutputConnection.MDFeConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connectionID, status);
					break;
			}
		}

		#endregion

	}
}

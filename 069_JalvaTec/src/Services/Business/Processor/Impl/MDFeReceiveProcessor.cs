/*
 * Polls the SEFAZ MDF-e ret-recepção web service for the receipt of a lot that was already sent,
 * and turns the lot-level cStat into database updates for every document in the lot. Process gates
 * each poll through Abort and AllowProcess and then calls VerifyReturn. VerifyReturn sends the
 * request and chooses one of four paths: requeue, reject the whole lot (RejectProcessors),
 * revalidate and resend (ValidSchemaXML), or handle each document's protocol (ProcessReturn). The
 * same instance goes back onto a queue between polls, so its fields and the shared MDFeProcessorVO
 * carry counters, flags and timestamps from one attempt to the next. Most database changes are
 * gathered as DAOMethodInvocationItem lists and run together through InvokeDAOMethods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.Services.Business.User;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.Services.Business.Abort;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.MDFeSend;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeRetRecepcao;
using JalvaTec.Services.Business.Processor.Impl;

namespace JalvaTec.Services.Business.Processor.Impl
{
	/// <summary>
	/// Queued processor for one MDF-e lot. Its data is the MDFeProcessorVO held by the base class.
	/// DicProcessors maps each document key to that document's own processor, and IdentifyList
	/// holds the keys that are still active.
	/// </summary>
	public class MDFeReceiveProcessor : AbstractProcessor, IProcessor
	{
		/// <summary>
		/// Typed view of the base _processorVO. Process refreshes it on every run, and every other
		/// member reads it, so Abort and the private methods depend on Process having run first.
		/// </summary>
		private MDFeProcessorVO processor;
		/// <summary>
		/// Output connection of the job, cast to the MDF-e connection type. It is resolved once and
		/// then reused on every later poll of this instance.
		/// </summary>
		private MdfeConnectionVO connection;
		/// <summary>
		/// Once true, Enqueue sends this instance to RetRecQueue instead of ReceiveQueue. It is set
		/// when a lot stays in processing for 3 minutes or is not found, and it is never reset
		/// here.
		/// </summary>
		private bool _enqueueInRet;
		/// <summary>
		/// Counts requeues after a tolerated cStat. AllowProcess multiplies the 30 second wait by
		/// it once it passes 1.
		/// </summary>
		private byte _countReSend;
		/// <summary>
		/// Limits the "connection offline" debug line to once per 60 seconds per instance.
		/// DateTime.MinValue makes the first offline poll log right away.
		/// </summary>
		private DateTime _lastOfflineLog = DateTime.MinValue;

		private log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.ReceiveLog);
		private IUserService _userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);

		public MDFeReceiveProcessor(ProcessorVO processorVO)
			: base(processorVO)
		{
			 
		}

		/// <summary>
		/// Entry point called by the queue. The order is fixed: set up state, possibly abort
		/// documents, possibly defer, stamp LastExecution, then query SEFAZ.
		/// </summary>
		public void Process()
		{
			try
			{
				processor = (MDFeProcessorVO)_processorVO;

				// The connection is cached only when it is still null, so a change to the job's
				// output connection after the first run is not picked up by this instance.
				if (connection == null)
					connection = (MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

				// Year 1 means FirstTimeExecution still holds DateTime.MinValue. The first run
				// stamps it, and both the 20 minute tolerated-cStat limit and Abort's timeout are
				// measured from this moment.
				if(processor.FirstTimeExecution.Year == 1)
					processor.FirstTimeExecution = DateTime.Now;

				// When Abort returns true, every document has been aborted and the lot has been
				// marked Aborted, so nothing is requeued.
				if (Abort())
					return;

				if (!AllowProcess())
				{
					// The short sleep keeps a deferred lot from spinning straight back through the
					// queue before it is re-added.
					Thread.Sleep(10);
					Enqueue();
					return;
				}

				// LastExecution is written only for polls that are really sent. AllowProcess
				// measures its waits from this value.
				processor.LastExecution = DateTime.Now;

				VerifyReturn();	
			}
			catch (SEFAZConsultException ex)
			{
				log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);
			}
			catch (DataBaseException dex)
			{
				// The database error is stored on the shared ProcessorData and the instance goes
				// to the head of the queue, so the same poll is retried first. VerifyReturn and
				// ValidSchemaXML rethrow DataBaseException so that it arrives here.
				ProcessorData.DBException = dex;
				ProcessorData.QueueManager.EnqueueOnTop(this);
			}
		}

		/// <summary>
		/// Decides whether enough time has passed since LastExecution to poll again. A lot that was
		/// not found waits 5 minutes, an offline connection always waits, a lot in processing waits
		/// 10 seconds, and any other lot waits 30 seconds scaled by _countReSend.
		/// </summary>
		private bool AllowProcess()
		{
			TimeSpan timeDiff = DateTime.Now.Subtract(processor.LastExecution);

			if (processor.LotNotFound && timeDiff.TotalMinutes < 5)
				return false;

			// Offline status is kept per certificate name and connection id by
			// MDFeConnectionStatusManager. While offline the lot is deferred without limit, and
			// the log line appears at most once a minute.
			if (!MDFeConnectionStatusManager.Instance.IsOnline(processor.TorrelioJob.CertName, connection.id))
			{
				if (DateTime.Now.Subtract(_lastOfflineLog).TotalSeconds >= 60)
				{
					log.DebugFormat("Conexão {0} está configurada como offline, o processo de RETORNO da RECEPÇÃO do lote {1} será reenfileirado", connection.name, processor.LotID);
					_lastOfflineLog = DateTime.Now;
				}

				return false;
			}

			if (processor.LotInProcessing)
				return timeDiff.TotalSeconds >= 10;

			// Worked example: with _countReSend at 0 or 1 the wait is 30 s. At 3 it becomes 3 × 30
			// = 90 s, so the wait grows in steps of 30 s for each tolerated requeue.
			int intervalo = 30;
			if (_countReSend > 1)
				intervalo = _countReSend * intervalo;
						
			return !(timeDiff.TotalSeconds < intervalo);
		}

		/// <summary>
		/// Puts this instance back on one of the two receive queues kept by QueueManager. The
		/// RetRec branch also flags the lot and each of its documents as being in that queue.
		/// </summary>
		private void Enqueue()
		{
			if (_enqueueInRet)
			{
				processor.InRetRecQueue = true;
				// Every document key still in IdentifyList must exist in DicProcessors, otherwise
				// the dictionary lookup throws.
				processor.IdentifyList.ForEach(key => processor.DicProcessors[key].ProcessorData.InRetRecQueue = true);
				processor.QueueManager.RetRecQueue.Enqueue(this);
			}
			else
			{
				processor.QueueManager.ReceiveQueue.Enqueue(this);
			}
		}

		/// <summary>
		/// Builds a consReciMDFe request from the nRec and tpAmb of the stored reception XML, calls
		/// mdfeRetRecepcao, and then branches on the lot-level cStat. Web service or parse failures
		/// become cStat 999. DataBaseException goes up to Process, and any other error ends the lot
		/// with an automatic adjust process for each document.
		/// </summary>
		private void VerifyReturn()
		{
			try
			{
				log.DebugFormat("Verificando retorno do processamento do lote: {0} - Processo: {1}", processor.LotID, processor.ProcessID);

				XmlManipulation xmlManip = new XmlManipulation();
				// nRec and tpAmb come from the reception answer saved when the lot was sent
				// (eReceptionXml). If that XML lacks them, the request is built from whatever
				// TagSeek returns.
				string nRec = xmlManip.TagSeek(processor.eReceptionXml, "nRec");
				string tpAmb = xmlManip.TagSeek(processor.eReceptionXml, "tpAmb");

				int cstat = 0;
				string strRec = string.Empty;

				// CabRegress is the connection's version setting for the ret-recepção request. The
				// same connection also supplies the proxy and the URL that is logged on error.
				string consRecNfe = WSMDFeManager.GetConsReciMDFeXml(nRec, tpAmb, connection.CabRegress);

				try
				{
					var wsParamsLog = LogFactory.Instance.GetLogger(LogFactory.WSParams);
					wsParamsLog.DebugFormat("Disparando consulta para o lote: {0}", processor.LotID);
					wsParamsLog.DebugFormat("Parâmetros passado ao WS RetRecepcao - DADOS: {0} - LOTEID: {1}", consRecNfe, processor.LotID);
					using (MDFeRetRecepcao retRecepcao = WSMDFeManager.GetRetRecepcao(connection, processor.TorrelioJob.CertName))
					{
						// The web service proxy is disposed right after the call. Only the outer
						// XML of the returned node is kept, as a string, for tag searches and
						// later string replacements.
						strRec = retRecepcao.mdfeRetRecepcao(HelperXml.GetXmlNode(consRecNfe, "consReciMDFe")).OuterXml;
					}

					wsParamsLog.DebugFormat("Retorno SEFAZ para o lote {0} - RETORNO: {1}",processor.LotID, strRec);

					// Int32.Parse throws if cStat is missing or not numeric. The catch below then
					// treats that answer the same way as a failed call.
					cstat = Int32.Parse(xmlManip.TagSeek(strRec, "cStat"));
				}
				catch (Exception ex)
				{
					// Each document gets an error log message here, outside any transaction, and
					// the poll goes on with cstat 999 so that the branches below decide what
					// happens next.
					processor.IdentifyList.ForEach(key => {
						MessagesManager.InsertLogMessage(processor.DicProcessors[key], JalvaTec.eFormsMessages.Messages.ERROR_IN_PROCESSING, StatusMessages.Erro);
					});
					processor.LastLogEntry = DateTime.Now;
					log.ErrorFormat("Erro consultando resultado de processamento do lote {0} na URL {1}. Detalhes: {2}",
						processor.LotID, connection.MdfeRegress, ex.FormatExceptionMsg());
					cstat = 999;
				}

				log.DebugFormat("Recebeu retorno do web service CSTAT: {0}", cstat);

				
				// cStatsMDFe is the shared list of cStat values treated as passing problems. Such
				// a value never ends the lot at once: it is requeued with a longer wait until the
				// overall time limit is reached.
				if (SendManager.cStatsMDFe.Contains(cstat))
				{
					log.DebugFormat("CSTAT tolerado");
					string xMotivo = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cstat, string.Empty, strRec);
					processor.IdentifyList.ForEach(key => MessagesManager.InsertLogMessage(processor.DicProcessors[key], JalvaTec.eFormsMessages.MessageFactoryType.MDFe, StatusMessages.Erro, cstat, xMotivo));
					// Document XML held in memory by the processors is released here, while the
					// processors stay in DicProcessors for the next poll.
					HelperXml.FreeMemory(new List<IProcessor>(processor.DicProcessors.Values));

					// Worked example: with ReturnReceiptTimeout 10 the limit is 11 minutes, and
					// with ReturnReceiptTimeout 0 it is 20. The extra minute lets Abort, which
					// uses the bare ReturnReceiptTimeout for tpEmis 1, act first.
					int timeOut = ((TorrelioMDFeJobVO)processor.TorrelioJob).ReturnReceiptTimeout > 0 ? ((TorrelioMDFeJobVO)processor.TorrelioJob).ReturnReceiptTimeout + 1 : 20;
					if (DateTime.Now.Subtract(processor.FirstTimeExecution).TotalMinutes >= timeOut)
					{
						// When time runs out, the SEFAZ answer is rewritten in place to cStat 37
						// with a time-limit reason, so the rejection records store that reason.
						// The xMotivo replacement only matches when the stored text equals the
						// dynamic message exactly.
						strRec = strRec.Replace("<cStat>" + cstat + "</cStat>", "<cStat>37</cStat>").Replace("<xMotivo>" + xMotivo + "</xMotivo>", "<xMotivo>Tempo limite de " + timeOut + " minutos para espera do retorno atingido</xMotivo>");
						cstat = 37;
						RejectProcessors(cstat, strRec);
					}
					else
					{
						// Each tolerated requeue raises the wait that AllowProcess applies to the
						// next poll.
						_countReSend++;
						Enqueue();
					}
				}
				else
				{
					#region Operações de acordo com o cstat

					// 215, 225 and 580 trigger a schema check for each document only once per lot.
					// After ValidSchemaXML sets SchemaValidated, the same codes fall through to
					// the cstat > 200 rejection.
					if ((cstat == 215 || cstat == 225 || cstat == 580) && !processor.SchemaValidated)
					{
						ValidSchemaXML(processor.eLotXml, cstat, strRec); 
					}
					else if(cstat > 200 || cstat == 108 || cstat == 109)
					{
						// Any code above 200, plus 108 and 109, rejects every document still in
						// the lot with that cStat, and the lot is marked Received.
						RejectProcessors(cstat, strRec);
					}
					else
					{
						switch (cstat)
						{
							// 104 means SEFAZ has a result for each document, so the lot moves to
							// per-document handling.
							case 104: // 104 - Lote processado

							log.DebugFormat("Lote: {0} processado com sucesso", processor.LotID);

								ProcessReturn(strRec);
								break;

							case 105: // 105 - Lote em processamento	

								// StartDateReQueue is stamped only on the first 105, so the 3 and
								// 20 minute limits below count from when processing was first
								// reported.
								if (!processor.LotInProcessing)
								{
									processor.StartDateReQueue = DateTime.Now;
									processor.LotInProcessing = true;
								}

								log.DebugFormat("Lote: {0} em processamento", processor.LotID);

								TimeSpan timeSpan = DateTime.Now.Subtract(processor.StartDateReQueue);

								// After 3 minutes in processing the lot moves to RetRecQueue. From
								// then on AllowProcess lets it poll every 10 seconds because
								// LotInProcessing is true.
								if (processor.LotInProcessing && timeSpan.TotalMinutes >= 3)
									_enqueueInRet = true;
								
								int timeOut = 20;

								// Worked example: a lot first reported as 105 at 10:00 is requeued
								// on each poll until 10:20. The first poll at or after 10:20
								// rewrites the answer to cStat 37 and rejects the lot.
								if (timeSpan.TotalMinutes < timeOut)
									Enqueue();
								else
								{
									cstat = 37;
									// The xMotivo replacement only takes effect when SEFAZ sent
									// exactly "Lote em processamento". Otherwise the original
									// reason stays next to cStat 37.
									strRec = strRec.Replace("<cStat>105</cStat>", "<cStat>37</cStat>").Replace("<xMotivo>Lote em processamento</xMotivo>", "<xMotivo>Tempo limite de " + timeOut + " minutos para espera do retorno atingido</xMotivo>");
									RejectProcessors(cstat, strRec);
								}
								break;
							case 106: // 106 - Lote não localizado

								// LotNotFound makes AllowProcess wait 5 minutes between polls from
								// now on.
								processor.LotNotFound = true;

								log.DebugFormat("Lote: {0} não localizado", processor.LotID);
																
								// AttemptConsultingCount goes up by one on each 106. On the poll
								// where it is already 3, the lot is closed: attempt and
								// cancel-send statuses, lot status Error and a rejected-send
								// integration for each document are all written in one call.
								if (processor.AttemptConsultingCount == 3)
								{
									log.DebugFormat("Lote: {0} - tempo limite de consultas expirado", processor.LotID);

									List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
									ReceiveManager.AddAttemptStatus(processor, sameTransactionMethods);
									ReceiveManager.AddCancelSendStatus(processor, cstat, sameTransactionMethods, JalvaTec.eFormsMessages.MessageFactoryType.MDFe);
									sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Error));

									processor.IdentifyList.ForEach(documentKey =>
									{
										ERPManager.CreateIntegrationProcess(processor.DicProcessors[documentKey].ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
									});

									processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
								}
								else
								{
									// Otherwise the attempt is counted, the lot moves to
									// RetRecQueue, the attempt status is stored right away, and
									// the lot is polled again later.
									processor.AttemptConsultingCount += 1;
									log.DebugFormat("Reconsultando o lote: {0} pela {1} vez", processor.LotID, processor.AttemptConsultingCount);
									_enqueueInRet = true;
									ReceiveManager.SetAttemptStatus(processor);
									Enqueue();
								}
								break;
							default:
								// Codes at or below 200 that are not handled above, such as 103,
								// are only logged, and the lot is polled again.
								log.ErrorFormat("Retorno invalido para o lote: {0} - cStat retornado {1}", processor.LotID, cstat);
								Enqueue();
								break;
						}
					}

					#endregion
				}
			}
			catch (DataBaseException)
			{
				// Rethrown unchanged so that Process can store the error and put the lot at the
				// head of the queue.
				throw;
			}
			catch (Exception ex)
			{
				// Any other failure while handling the answer ends the lot: the lot is marked
				// Error, each document is Finalized, and an automatic adjust request is queued for
				// each document's key.
				log.ErrorFormat("Erro durante a recepção do lote: {0} - Mensagem: {1}", processor.LotID, ex.ToString());
				
				List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Error));

				processor.IdentifyList.ForEach(key =>
				{
					IProcessor p = processor.DicProcessors[key];
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, p.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));
					log.DebugFormat("Criando ped-ajuste automático para o documento: Chave = {0} - Job: {1}", p.ProcessorData.DocumentKey, p.ProcessorData.TorrelioJob.jobName);
					// AddProcess receives a Registry process that is already Processed and holds
					// the ajustar request, together with an MDFeAdjust process that is
					// NotProcessed and linked to the document's LogDocID. The key is reduced to
					// its digits by OnlyNumerics. This call runs on its own and is not part of the
					// transaction list.
					p.ProcessorData.ProcessService.AddProcess(CreateAdjustOriginalProcess(p.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id, p.ProcessorData.TorrelioJob.id, key.OnlyNumerics()), new List<NewProcessVO>() { CreateAdjustProcess(p.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id, p.ProcessorData.TorrelioJob.id, key.OnlyNumerics(), p.ProcessorData.LogDocID) });
				});

				processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
				
			}

		}

		/// <summary>
		/// Rejects every document still in IdentifyList with one cStat. All statistics, messages,
		/// statuses, ERP integrations and control-table removals, plus the lot status Received, go
		/// into one InvokeDAOMethods call.
		/// </summary>
		private void RejectProcessors(int cstat, string strRecRecepcao)
		{
			// Fills each document processor's XML before use, so the statistics item below gets
			// each document's eXml even after FreeMemory has run.
			HelperXml.FillXmlDocuments(processor, processor.DicProcessors.Values.ToList());

			List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

			// The description is built once from the lot answer and reused for every document,
			// because the cStat is the same for the whole lot.
			var msgDescription = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cstat, string.Empty, strRecRecepcao);

			processor.IdentifyList.ForEach(key =>
			{
				IProcessor recProcessor = processor.DicProcessors[key];

				StatisticsItemVO statItem = new StatisticsItemVO(recProcessor.ProcessorData.eXml, recProcessor.ProcessorData.DocumentKey, StatisticsStatus.Rejected, false,
					JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida, processor.TorrelioJob, connection.AmbientType, -1);
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));

				MessagesManager.AddLogMessage(recProcessor, JalvaTec.eFormsMessages.Messages.SUCESS, StatusMessages.Sucesso, sameTransactionMethods);
				MessagesManager.AddLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.Rejected, MessageFactoryType.MDFe, StatusMessages.Erro, cstat, sameTransactionMethods, msgDescription);

				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, recProcessor.ProcessorData.LogDocID,
						JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));

				ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);

				// Removal from the MDF-e control table is considered only when
				// VerifyProcessForAutoReprocess returns false for this document.
				if (!HelperXml.VerifyProcessForAutoReprocess(recProcessor.ProcessorData.ProcessID, cstat, recProcessor.ProcessorData.LogDocID, false, log, ((IProcessor)recProcessor).ProcessorData.TorrelioJob.kind))
					CheckToRemoveMdfeControlRegister(cstat, recProcessor, (TorrelioMDFeJobVO)processor.TorrelioJob, sameTransactionMethods);
	
			});

			// The lot is closed as Received and not as Error, since SEFAZ did answer. Only its
			// documents are marked rejected.
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Received));						
			processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
			log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}. XmlRetornado {2}", processor.DicProcessors.Count, processor.LotID, strRecRecepcao);
		}

		/// <summary>
		/// Rebuilds each document of the sent lot as a standalone MDFe element and checks it
		/// against the main XSD and then against its modal XSD. Failing documents are rejected and
		/// cut out of the lot text. Passing documents are resent as the same lot ID, and if none
		/// pass the lot is closed as Received.
		/// </summary>
		private void ValidSchemaXML(string lotXml, int cStat, string strRecRecepcao)
		{
			try
			{
				// The caller passes eLotXml, which may have been freed. In that case the lot XML
				// is read back from the database using its Sent status.
				if (string.IsNullOrEmpty(lotXml))
					lotXml = HelperXml.GetLotXml(Int64.Parse(processor.LotID), LotStatus.Sent, processor.TorrelioJob);

				HelperXml.FillXmlDocuments(processor, processor.DicProcessors.Values.ToList());

				log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", processor.LotID, processor.IdentifyList.Count);

				List<IProcessor> listaOK = new List<IProcessor>();

				String strLoteTmp = lotXml;
				string schemaFail = MessageFactory.MDFe.GetMessage(cStat);
				// The main schema folder is the last subfolder, in descending string order, under
				// schemas\mdfe\ followed by CabReceipt. The file mdfe_v plus CabReceipt plus .xsd
				// is taken from that folder. The modal schemas below are read from the CabReceipt
				// folder itself.
				string path = Directory.GetDirectories(RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabReceipt).OrderByDescending(x => x).FirstOrDefault() + @"\mdfe_v" + connection.CabReceipt + ".xsd";
				string targetName = @"http://www.portalfiscal.inf.br/mdfe";

				XmlManipulation xmlManip = new XmlManipulation();

				XmlManipulation xmlTempManip = new XmlManipulation(); //validação do schema enviado
				xmlTempManip.XmlTargetName = targetName;
				xmlTempManip.UrlPath = path;

				List<int> listPosition = new List<int>();
				// Records the offset of every "<MDFe " start tag, so that each document key can be
				// traced back to the MDFe element that contains it.
				for (int idx = lotXml.IndexOf("<MDFe "); idx > -1; idx = lotXml.IndexOf("<MDFe ", idx + 1))
				{
					listPosition.Add(idx);
				}

				List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
				foreach (string key in processor.IdentifyList)
				{
					IProcessor p = processor.DicProcessors[key];

					// indexNF becomes the last MDFe start tag found before the key. If the key
					// comes before every start tag or is not found, indexNF stays 0.
					int indexKey = lotXml.IndexOf(key);
					int indexNF = 0;
					foreach (int position in listPosition)
					{
						if (position >= indexKey)
						{
							break;
						}

						indexNF = position;
					}
					// Worked example: if an MDFe tag starts at 100 and its first ">" is at 160,
					// index2 is 61 and strXML is the opening tag with its attributes and
					// namespace, from 100 to 160.
					int index2 = lotXml.IndexOf(">", indexNF) - indexNF + 1;
					string strXML = lotXml.Substring(indexNF, index2);
					// The infMDFe element whose Id equals the key is appended. The key therefore
					// has to be the full Id value used in the lot, not just the digits.
					strXML = strXML + xmlManip.SelectTag(lotXml, "infMDFe", "Id", key);

					int indexSigStart = lotXml.IndexOf("<Signature", indexKey);
					int indexSigEnd = lotXml.IndexOf("</Signature>", indexKey);
					// The Signature is the first one after the key, and 12 is the length of
					// "</Signature>", so the slice ends with the closing tag included.
					string strInfoSignature = lotXml.Substring(indexSigStart, (indexSigEnd + 12) - indexSigStart);

					strXML = strXML + strInfoSignature + "</MDFe>";



					// The rebuilt document is checked against the main MDF-e schema first. Only
					// when it passes is the modal part checked on its own.
					if (xmlTempManip.IsValidSchema(strXML))
					{
						XmlManipulation xmlquest = new XmlManipulation();

						// infModal is taken with its attributes, and the value of the modal tag
						// chooses which modal schema to apply: 01, 02, 03 or 04.
						string xml = xmlquest.TagSeekWithAttribute(strXML, "infModal");

						xml = xml.Trim();
						string versao = xmlquest.TagSeek(strXML, "modal");

						XmlManipulation xml2 = new XmlManipulation();
						xml2.XmlTargetName = "http://www.portalfiscal.inf.br/mdfe";

						// A namespace is added to the root element of each modal so that the
						// fragment can be checked against its schema outside the MDF-e envelope. A
						// modal value other than 01 to 04 gets no schema path here.
						switch (versao)
						{
							case "01":
								{
									string fileName = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabReceipt + @"\mdfeModalRodoviario_v" + connection.CabReceipt + ".xsd";
									xml2.UrlPath = fileName;
									xml = xml.Replace("<rodo", "<rodo xmlns=\"" + xml2.XmlTargetName + "\"");
									break;
								}
							case "02":
								{
									string fileName = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabReceipt + @"\mdfeModalAereo_v" + connection.CabReceipt + ".xsd";
									xml2.UrlPath = fileName;
									xml = xml.Replace("<aereo", "<aereo xmlns=\"" + xml2.XmlTargetName + "\"");
									break;
								}
							case "03":
								{
									string fileName = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabReceipt + @"\mdfeModalAquaviario_v" + connection.CabReceipt + ".xsd";
									xml2.UrlPath = fileName;
									xml = xml.Replace("<aquav", "<aquav xmlns=\"" + xml2.XmlTargetName + "\"");
									break;
								}
							case "04":
								{
									string filename = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabReceipt + @"\mdfeModalFerroviario_v" + connection.CabReceipt + ".xsd";
									xml2.UrlPath = filename;
									xml = xml.Replace("<ferrov", "<ferrov xmlns=\"" + xml2.XmlTargetName + "\"");
									break;
								}
						}

						if (xml2.IsValidSchema(xml))
						{
							log.DebugFormat("Lote ID {0} documento {1} com schema válido", processor.LotID, key);
							listaOK.Add(p);
						}
						else
						{
							log.DebugFormat("Lote ID {0} documento {1} schema inválido", processor.LotID, key);

							log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", key, schemaFail);
                            
                            // The failing document is cut from the text to be resent by removing
                            // the rebuilt fragment from strLoteTmp. This only works where the
                            // rebuilt text matches the lot text exactly.
                            strLoteTmp = strLoteTmp.Replace(strXML, string.Empty);

							MessagesManager.AddLogMessageAndStatus(p, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.SchemaFail, JalvaTec.eFormsMessages.MessageFactoryType.MDFe,
								JalvaTec.eFormsMessages.Messages.ERROR_IN_SCHEMA_XML, StatusMessages.Erro, cStat, sameTransactionMethods);
							MessagesManager.AddLogMessage(p, MessageFactoryType.MDFe, StatusMessages.Erro, cStat, sameTransactionMethods);
							CreateERPIntegrationProcessForSchemaFail(key, p, sameTransactionMethods);
							sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, p.ProcessorData.LogDocID,
								JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));

							StatisticsItemVO statItem = new StatisticsItemVO(strXML, key, StatisticsStatus.Rejected, false, JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida,
								processor.TorrelioJob, connection.AmbientType, -1);
							sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));

					

							if (!HelperXml.VerifyProcessForAutoReprocess(p.ProcessorData.ProcessID, cStat, p.ProcessorData.LogDocID, false, log, processor.TorrelioJob.kind))
								CheckToRemoveMdfeControlRegister(cStat, p, (TorrelioMDFeJobVO)processor.TorrelioJob, sameTransactionMethods);
						}

					}
					else
					{
						log.DebugFormat("Lote ID {0} documento {1} schema inválido", processor.LotID, key);

						log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", key, schemaFail);

						strLoteTmp = strLoteTmp.Replace(strXML, string.Empty);

						MessagesManager.AddLogMessageAndStatus(p, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.SchemaFail, MessageFactoryType.MDFe,
							JalvaTec.eFormsMessages.Messages.ERROR_IN_SCHEMA_XML, StatusMessages.Erro, cStat, sameTransactionMethods);
						MessagesManager.AddLogMessage(p, MessageFactoryType.MDFe, StatusMessages.Erro, cStat, sameTransactionMethods);
						CreateERPIntegrationProcessForSchemaFail(key, p, sameTransactionMethods);
						sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, p.ProcessorData.LogDocID,
								JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));
	
						if (!HelperXml.VerifyProcessForAutoReprocess(p.ProcessorData.ProcessID, cStat, p.ProcessorData.LogDocID, false, log, processor.TorrelioJob.kind))
							CheckToRemoveMdfeControlRegister(cStat, p, (TorrelioMDFeJobVO)processor.TorrelioJob, sameTransactionMethods);

						StatisticsItemVO statItem = new StatisticsItemVO(strXML, key, StatisticsStatus.Rejected, false, JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida,
							processor.TorrelioJob, connection.AmbientType, -1);
						sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));
					}
				}

				// At least one document passed: the lot row is reset to Created with only the
				// passing process IDs, and the pending rejection items are committed in the same
				// call.
				if (listaOK.Count > 0)
				{
					List<long> processIDList = new List<long>();
					listaOK.ForEach(pro => processIDList.Add(pro.ProcessorData.ProcessID));


					LotVO lotvo = new LotVO();
					lotvo.Status = LotStatus.Created;
					lotvo.Lotid = Convert.ToInt32(processor.LotID);
					lotvo.ListProcessID = processIDList;
					
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLot, lotvo));

					// Set before the database call, so that a later 215, 225 or 580 on this
					// processor data goes to the whole-lot rejection instead of another schema
					// pass.
					processor.SchemaValidated = true;

					processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

					// The send path needs each document's XML, so a document whose eXml was freed
					// reloads it, and its ExtraDoc, from its process record.
					foreach(IProcessor pro in listaOK)
					{
						if(String.IsNullOrEmpty(pro.ProcessorData.eXml))
						{
							NewProcessVO proc = pro.ProcessorData.ProcessService.GetProcess(pro.ProcessorData.ProcessID);
							pro.ProcessorData.eXml = proc.Document;
							if (!string.IsNullOrEmpty(proc.ExtraDoc))
								pro.ProcessorData.ExtraDoc = proc.ExtraDoc;
						}
					}
					
					log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", processor.LotID, listaOK.Count);
					MDFeSendManager sendManager = new MDFeSendManager();

					// The reduced lot text is sent again under the same LotID, dated now, for only
					// the documents that passed.
					sendManager.SendLot(strLoteTmp, listaOK, connection, false, processor.LotID, DateTime.Now);
				}
				else
				{
                    // Every document failed: their rejection items are committed together with the
                    // lot status Received, and nothing is resent.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Received));
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
					log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", processor.LotID);
				}

			}
			catch (DataBaseException ex)
			{
				log.DebugFormat("Erro de banco de dados validando schema do lote ID {0} Detalhes: {1}", processor.LotID, ex.FormatExceptionMsg());
				throw ex;
			}
			catch (Exception ex)
			{
				log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", processor.LotID, ex.FormatExceptionMsg());
				// Any error other than a database error during validation falls back to rejecting
				// every document in the lot with the original cStat.
				RejectProcessors(cStat, strRecRecepcao);
			}
		}

		/// <summary>
		/// Handles cStat 104. It reads each infProt block of the answer, matches it to a document
		/// by chMDFe, and records it as authorized, duplicated or rejected. All database changes,
		/// including rejections for documents missing from the answer, run in one InvokeDAOMethods
		/// call. Files are written and new Forms or Cold processors are started only after that
		/// call.
		/// </summary>
		private void ProcessReturn(string strRec)
		{
			int num = 0;

			XmlManipulation xmlManip = new XmlManipulation();
			// The lot XML supplies each document's signed MDFe element for the files and for the
			// digest check. It is read from the database when it is no longer held in memory.
			string loteXml = processor.eLotXml;
			if(String.IsNullOrEmpty(loteXml))
				loteXml = HelperXml.GetLotXml(Int64.Parse(processor.LotID), LotStatus.Sent, processor.TorrelioJob);

			HelperXml.FillXmlDocuments(processor, processor.DicProcessors.Values.ToList());

			// Sets up the reader over the protMDFe/infProt elements of the answer. Each Read step
			// then exposes one infProt fragment in XMLResult.
			xmlManip.ExecuteXMLReader(strRec, "protMDFe", "infProt", true);

			log.DebugFormat("Varrendo as {0} notas do lote: {1}", processor.IdentifyList.Count, processor.LotID);

			List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
			IDictionary<ProcessorVO, NewProcessVO> dictAddedProcesses = new Dictionary<ProcessorVO, NewProcessVO>();
			List<MethodInvocationItem> filesToWrite = new List<MethodInvocationItem>();
			List<string> returnedDocKeys = new List<string>();

			while (xmlManip.Read())
			{
				string chNFe = xmlManip.TagSeek(xmlManip.XMLResult, "chMDFe");
				// Document keys in DicProcessors use the "MDFe" + access key form of the infMDFe
				// Id, so the prefix is added before the lookup.
				string nfeKey = "MDFe" + chNFe;
				int cStat = int.Parse(xmlManip.TagSeek(xmlManip.XMLResult, "cStat"));
				// A cStat 100 without nProt is treated as a failure: cStat becomes 999 with a
				// fixed reason. xMotivoTratado was already built from the original values.
				bool semProtNasNotasOK = string.IsNullOrWhiteSpace(xmlManip.TagSeek(xmlManip.XMLResult, "nProt")) && cStat == 100;
				string xMotivo = xmlManip.TagSeek(xmlManip.XMLResult, "xMotivo");
				var xMotivoTratado = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cStat, xMotivo);

				if (semProtNasNotasOK)
				{
					xMotivo = "Protocolo não retornado pela SEFAZ";
					cStat = 999;
				}

				log.DebugFormat("Documento: {0} - lote: {1} - Motivo: {2}", chNFe, processor.LotID, xMotivo);

				string xml = xmlManip.SelectTag(loteXml, "MDFe", "Id", nfeKey);
				IProcessor recProcessor;

				// Protocols for keys that are not in this lot are logged with the list of known
				// keys and skipped. They do not count toward num or returnedDocKeys.
				if (processor.DicProcessors.ContainsKey(nfeKey))
				{
					recProcessor = processor.DicProcessors[nfeKey];
					returnedDocKeys.Add(nfeKey);
				}
				else
				{
					log.DebugFormat("Documento: {0} - lote: {1} - não consta na lista de processos.", nfeKey, processor.LotID);
					log.DebugFormat("A lista de processos possui as seguintes chaves:");

					foreach (String key in processor.DicProcessors.Keys)
					{
						log.DebugFormat(key);
					}			

					continue;
				}	

				num++;
				
				// The document's status history is read once here. It drives the duplicate check
				// and the choice to skip printing for contingency-printed documents.
				List<LogDocumentStatusEnum> ldseList = processor.LogDocumentService.FindAllLogDocumentStatusEnum(recProcessor.ProcessorData.LogDocID);

				string pXml = xmlManip.XMLResult;

				// A 204 (duplicate) on a document never marked Authorized triggers a search for
				// its existing authorization. If a matching authorization is found, cStat becomes
				// 100 and the document goes through the authorized branch below.
				if (cStat.Equals(204) && !ldseList.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Authorized))
				{
					MessagesManager.AddLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.Duplicated, MessageFactoryType.MDFe, StatusMessages.Sucesso, cStat, sameTransactionMethods, xMotivoTratado);
					string dadosConsulta = string.Empty;
                    if (JalvaTec.Services.Util.GeneralSettings.Instance.GeneralSettingsConfig != null && JalvaTec.Services.Util.GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
					    processor.DocumentKey = chNFe;
						// The document search is retried every 500 ms until it returns content. A
						// reply holding cStat 000 ends the loop with no data, so that case is
						// handled as an empty result.
						while (string.IsNullOrEmpty(dadosConsulta))
						{
							dadosConsulta = WSMDFeManager.GetAutXmlFromDocSearch(recProcessor.ProcessorData, false, true, true);
							if (dadosConsulta != null && dadosConsulta.Contains("<cStat>000</cStat>"))
							{
								dadosConsulta = "";
								break;
							}
							Thread.Sleep(500);
						}
                    }
                    else
                    {
                        try
                        {
                            // A SEFAZ consult failure is ignored here. dadosConsulta stays empty,
                            // and that leads to the INVALID_SERVER_RETURN message below.
                            dadosConsulta = WSMDFeManager.GetAutXml(chNFe, this, connection);
                        }
                        catch (SEFAZConsultException)
                        {

                        }
                    }

                    // IndexOf must be above 0, so a cStat 100 tag at the very start of the text
                    // does not count as a match.
                    if (!string.IsNullOrEmpty(dadosConsulta) && dadosConsulta.IndexOf("<cStat>100</cStat>") > 0)
					{
						XmlManipulation XmlManip = new XmlManipulation();
						string infProtDigestValue = XmlManip.TagSeek(xml, "DigestValue");
						string digValue = XmlManip.TagSeek(dadosConsulta, "digVal");

						// The consulted authorization is accepted only if its digVal equals the
						// DigestValue signed in the lot's copy of the document. This ensures the
						// protocol belongs to this exact XML.
						if (infProtDigestValue == digValue)
						{
							cStat = 100;
							pXml = HelperXml.GetRetReceptionPatternMDFe(dadosConsulta);
						}
						else
						{
							log.DebugFormat("Rejeição: {0}", MessageFactory.Geral.GetMessage(JalvaTec.eFormsMessages.Messages.INVALID_SERVER_RETURN.GetHashCode()));
						}
					}
					else
					{
						if (!string.IsNullOrEmpty(dadosConsulta))
							MessagesManager.AddLogMessage(recProcessor, MessageFactoryType.MDFe, StatusMessages.Sucesso, int.Parse(xmlManip.TagSeek(dadosConsulta, "cStat")), sameTransactionMethods);

						else
							MessagesManager.AddLogMessage(recProcessor, JalvaTec.eFormsMessages.Messages.INVALID_SERVER_RETURN, StatusMessages.Erro, sameTransactionMethods);
					}

					Thread.Sleep(10);
				}

				if (cStat.Equals(100))
				{
					log.DebugFormat("Documento: {0} - lote: {1} - AUTORIZADO", chNFe, processor.LotID);
					NewProcessVO process = processor.ProcessService.GetProcess(recProcessor.ProcessorData.ProcessID);
					// Three files can be queued per authorized document: the signed MDFe as
					// -mdfe.xml, the protocol as -aut.xml and, when present, the ExtraDoc as
					// -extradoc.xml. They are written only after the database call succeeds.
					string fileName = nfeKey + "-mdfe.xml";

					JalvaTec.Services.Util.Repository.AddWriteFileMethod(xml, fileName, processor.TorrelioJob.id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID, filesToWrite);

					fileName = nfeKey + "-aut.xml";

					recProcessor.ProcessorData.eAutXml = pXml;

					process.AutXml = recProcessor.ProcessorData.eAutXml;
					process.Status = NewProcessStatus.Processed;
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, process));

					JalvaTec.Services.Util.Repository.AddWriteFileMethod(pXml, fileName, processor.TorrelioJob.id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID, filesToWrite);

					if (!string.IsNullOrEmpty(recProcessor.ProcessorData.ExtraDoc))
					{
						fileName = nfeKey + "-extradoc.xml";

						JalvaTec.Services.Util.Repository.AddWriteFileMethod(recProcessor.ProcessorData.ExtraDoc, fileName, processor.TorrelioJob.id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID, filesToWrite);
					}



					MessagesManager.AddLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.Authorized, MessageFactoryType.MDFe, StatusMessages.Sucesso, cStat, sameTransactionMethods, xMotivoTratado);
					ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendFromSendProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

					StatisticsItemVO statItem = new StatisticsItemVO(recProcessor.ProcessorData.eXml, recProcessor.ProcessorData.DocumentKey, StatisticsStatus.Authorized, false, 
						JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida, processor.TorrelioJob, connection.AmbientType, -1);
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));

					processor.eXml = xml;
					processor.eAutXml = pXml;
					recProcessor.ProcessorData.eAutXml = pXml;

					// processor.eXml was just set to this document's signed XML, so the B2B
					// process is created from the lot's copy of the document.
					JalvaTec.eForms.Services.Business.B2BService.B2BHelper.CreateB2BProcess(processor.eXml, recProcessor.ProcessorData.AddDataXml, process, false, sameTransactionMethods, log);
					bool naoImprimir = false;
					// An ExtraDoc containing BloquearImpressao logs PrintBlockedByERP right away,
					// outside the transaction. NaoImprimirDocumento in AddDataXml is checked only
					// when an ExtraDoc is present. Either one sets naoImprimir.
					if (!string.IsNullOrEmpty(process.ExtraDoc))
					{
						if (process.ExtraDoc.Contains("<BloquearImpressao"))
						{
							MessagesManager.InsertLogMessageAndStatus(process.ProcessID, process.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP, Messages.BLOCK_PRINT_BY_ERP, StatusMessages.Sucesso);
							naoImprimir = true;
							log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", process.DocumentKey);
						}
                        
                        if(recProcessor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                        {
                            naoImprimir = true;
                        }
					}
					
					// Output processes are created only when the job's link component is a group
					// with children. A Form child can print and a Cold child always stores, and
					// other connection types are ignored.
					if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
					{
						string resultImpressao = string.Empty;
						string resultCold = string.Empty;

						foreach (TORRELIOLinkComponentVO torrelioLinkComponent in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
						{
							switch (torrelioLinkComponent.OutputConnection.ConnectionType)
							{
								case OutputConnectionType.Form:
									// Printing is skipped for documents already printed in
									// contingency and for documents that are blocked from
									// printing.
									if (!ldseList.Contains(LogDocumentStatusEnum.PrintedInMDFeContingency) && !naoImprimir)
									{
										// A Forms connection named through the document's
										// additional data takes precedence over the group's own
										// connection.
										var connection = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(recProcessor.ProcessorData.AddDataXml) ?? (FormConnectionVO)torrelioLinkComponent.OutputConnection;
										if (connection.Print)
										{
											// The last argument is true when the document's TpEmis
											// is "2".
											FormsProcessorVO formsProcessorVO = ReceiveManager.GetFormsProcessorVO(recProcessor, connection, ref resultImpressao, true, recProcessor.ProcessorData.TpEmis.Equals("2"));
											if (formsProcessorVO != null)
											{
												NewProcessVO processFormsVO = ReceiveManager.GetNewProcessVO(connection, ProcessorEnum.FormsSend, recProcessor);
												sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processFormsVO));
												// The processor VO is paired with its new process so
												// that the process IDs can be copied onto it after
												// the transaction has run.
												dictAddedProcesses[formsProcessorVO] = processFormsVO;
											}
										}
									}
									break;
								case OutputConnectionType.Cold:
									ColdProcessorVO coldProcessorVO = ReceiveManager.GetColdProcessorVO(recProcessor, torrelioLinkComponent.OutputConnection, ref resultCold, false);
									NewProcessVO processColdVO = ReceiveManager.GetNewProcessVO(torrelioLinkComponent.OutputConnection, ProcessorEnum.ColdSend, recProcessor);
									sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processColdVO));
									dictAddedProcesses[coldProcessorVO] = processColdVO;
									break;
							}
						}
					}

					// FDF storage failures are only logged and do not affect the authorization of
					// the document.
					if (GeneralSettings.Instance.CentralConfig.StoreFDFAfterAut)
					{
						try
						{
							log.Debug("Iniciando criação do processo de Armazenamento de FDF do documento '" + process.DocumentKey + "'.");

							NewProcessVO fdfProcess = ReceiveManager.CreateFdfProcess(recProcessor.ProcessorData);
							if (fdfProcess == null)
							{
								log.Error("O processo de Armazenamento de FDF do documento '" + process.DocumentKey + "' não foi criado corretamente.");
							}
							else
							{
								// An existing StoreFDFAfterAut process for the same LogDocId is
								// updated in place, keeping its IDs. Otherwise a new process is
								// added. Both documents are compressed first.
								NewProcessVO fdfTest = recProcessor.ProcessorData.ProcessService.GetProcessList(fdfProcess.LogDocId, ProcessorEnum.StoreFDFAfterAut).FirstOrDefault();
								CompressXmls(fdfProcess);

								if (fdfTest != null)
								{
									fdfProcess.ProcessDataID = fdfTest.ProcessDataID;
									fdfProcess.ProcessID = fdfTest.ProcessID;

									sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateProcessData, fdfProcess));
								}
								else
								{
									sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, fdfProcess));
								}

								MessagesManager.InsertLogStatus(recProcessor.ProcessorData.ProcessID, fdfProcess.LogDocId, LogDocumentStatusEnum.FdfDocument);

								log.Debug("Processo de Armazenamento de FDF do documento '" + process.DocumentKey + "' criado e inserido com sucesso.");
							}
						}
						catch (Exception ex)
						{
							log.Error("Erro ao criar o processo de Armazenamento de FDF do documento " + process.DocumentKey + ". Detalhes: " + ex.Message);
						}
					}
			
				}
				else
				{
					log.DebugFormat("Documento: {0} - lote: {1} - REJEITADO", chNFe, processor.LotID);

					// When 204 was not turned into 100, the document is recorded as Duplicated
					// with its own integration type. Every other code is recorded as Rejected.
					if (cStat == 204)
					{
						MessagesManager.AddLogStatus(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Duplicated, cStat, sameTransactionMethods);
						ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendDuplicated, sameTransactionMethods, NewProcessStatus.NotProcessed);
					}
					else
					{
						MessagesManager.AddLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.Rejected, MessageFactoryType.MDFe, StatusMessages.Sucesso,
							cStat, sameTransactionMethods, xMotivoTratado);
						ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
					}

					StatisticsItemVO statItem = new StatisticsItemVO(xml, nfeKey, StatisticsStatus.Rejected, false, JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida,
						processor.TorrelioJob, connection.AmbientType, -1);
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));

				}

				// When the job is set to do so, the owner of the traction vehicle in the signed
				// XML gets a user account and Cold access, whatever the result of the document.
				if (((TorrelioMDFeJobVO)processor.TorrelioJob).CreateUserForVeicProp)
				{
					CreateColdUserAutomatic(xml);
				}


				// The control-table check runs for every returned document.
				// CheckToRemoveMdfeControlRegister itself skips codes 100, 204 and 999.
				if (!HelperXml.VerifyProcessForAutoReprocess(recProcessor.ProcessorData.ProcessID, cStat, recProcessor.ProcessorData.LogDocID, false, log, processor.TorrelioJob.kind))
					CheckToRemoveMdfeControlRegister(cStat, recProcessor, (TorrelioMDFeJobVO)processor.TorrelioJob, sameTransactionMethods);

				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, recProcessor.ProcessorData.LogDocID,
						JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));
			}

			log.DebugFormat("Terminou de varrer as {0} notas do lote: {1}", processor.IdentifyList.Count, processor.LotID);

			// The lot row is set to Received inside the same transaction as every document update.
			SendManager.AddUpdateLotMethod(string.Empty, processor.LotID, LotStatus.Received, sameTransactionMethods, processor.TorrelioJob.GetEncodingCompressType);

			// Documents sent in the lot but missing from the answer are rejected inside the same
			// transaction, so no document stays pending.
			ProcessNotReturnedDocuments(returnedDocKeys, sameTransactionMethods);
			processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

			// num counts only the protocols matched to this lot. When it is 0, the database
			// changes above are still committed, but no files are written and no processors are
			// started.
			if (num > 0)
			{
				// Files are written only after the commit, so a failed transaction leaves no
				// authorized files on disk.
				JalvaTec.Services.Util.Repository.WriteFiles(filesToWrite);
				// Inicia um novo Job
				foreach (ProcessorVO processorVO in dictAddedProcesses.Keys)
				{
					// The IDs are read from the NewProcessVO objects after InvokeDAOMethods has
					// run, and only then is each processor created.
					processorVO.ProcessID = dictAddedProcesses[processorVO].ProcessID;
					processorVO.ProcessDataID = dictAddedProcesses[processorVO].ProcessDataID;
					ProcessorEnum processorEnum = dictAddedProcesses[processorVO].ProcessorType;

					// This local variable hides the processor field, which is why the queue below
					// is reached through this.processor.
					IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processorEnum, processorVO);

					// Forms processors go to the shared Forms lot manager. All other processors,
					// which are the Cold ones here, go to the Cold queue.
					if (processorVO is FormsProcessorVO)
						JalvaTec.eForms.Services.Util.FormsLotManager.Instance.EnqueueProcessor(processor);
					else
						this.processor.QueueManager.ColdQueue.Enqueue(processor);
				}

				log.DebugFormat("Lote: {0} atualizado no banco de dados", processor.LotID);
			}
			else
			{
				log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}. XmlRetornado {2}", processor.DicProcessors.Count, processor.LotID, strRec);
				HelperXml.FreeMemory(new List<IProcessor>(processor.DicProcessors.Values));
				return;
			}

			HelperXml.FreeMemory(new List<IProcessor>(processor.DicProcessors.Values));
		}

		/// <summary>
		/// Compresses the FDF process documents with the encoding configured for the job. Empty or
		/// null documents are stored as null instead of being compressed.
		/// </summary>
		private void CompressXmls(NewProcessVO process)
		{
			Encoding encoding = EncodingManager.GetEncodingToCompress(process.JobID);

			process.Document = string.IsNullOrEmpty(process.Document) ? null : process.Document.Compress(encoding);
			process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : process.ExtraDoc.Compress(encoding);
		}


		/// <summary>
		/// Removes a finished document from the MDF-e control table, queued into the transaction
		/// when a list is given and run at once when the list is null. It applies only to codes
		/// other than 100, 204 and 999, on jobs that wait for pending cancel or close events.
		/// </summary>
		private void CheckToRemoveMdfeControlRegister(int cStat, IProcessor recProcessor, TorrelioMDFeJobVO job, List<DAOMethodInvocationItem> sameTransactionMethods)
		{
			// Remove o documento da TB_MDFE_CONTROL:
			if (!cStat.IsEqualsAny(100, 204, 999) && job.WaitPendingCancOrCloseEvents)
			{
				// The document is kept while it has an auto-reprocess, auto-cancel-reprocess or
				// waiting-in-filter status, or while a cancel or closing event for it is pending
				// or received.
				bool hasReprocess = processor.LogDocumentService
					.HasStatus(recProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.AutoReprocess, LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.MDFeEventWaitingInFilter);
				bool hasPendingOrReceivedPrePrintEvent =
					processor.EventService.HasPendingOrReceivedEvent(recProcessor.ProcessorData.LogDocID, EventEnum.MDFeCancel, 1)
					|| processor.EventService.HasPendingOrReceivedEvent(recProcessor.ProcessorData.LogDocID, EventEnum.MDFeClosing, 1);

				if (!hasReprocess && !hasPendingOrReceivedPrePrintEvent)
				{
					if (sameTransactionMethods != null)
						sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveFromTBMdfeControl, recProcessor.ProcessorData.LogDocID));
					else
						processor.MdfeControlService.Remove(recProcessor.ProcessorData.LogDocID);
				}
			}
		}


		/// <summary>
		/// Rejects every key in IdentifyList that no infProt in the answer matched. Each one is
		/// logged, set to Rejected with code 999 and TORRELIO_NOT_PRESENT_ON_LOT, Finalized, and
		/// given a rejected-send integration, all inside the caller's transaction.
		/// </summary>
		private void ProcessNotReturnedDocuments(List<string> returnedDocKeys, List<DAOMethodInvocationItem> sameTransactionMethods)
		{
			processor.IdentifyList.ForEach(key =>
			{
				if (!returnedDocKeys.Contains(key))
				{
					log.DebugFormat("Documento {0} não estava presente no retorno da recepção", key);
					IProcessor recProcessor = processor.DicProcessors[key];

					MessagesManager.AddLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.Rejected, MessageFactoryType.MDFe, Messages.TORRELIO_NOT_PRESENT_ON_LOT, StatusMessages.Erro, 999, sameTransactionMethods);
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, recProcessor.ProcessorData.LogDocID,
						JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));

					ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
				}
			});
		}

		/// <summary>
		/// Builds the Registry-side record of an automatic adjust request. It holds the ajustar
		/// XML, with the key and integrarStatusFinal 1, as OriginalDocument, and is created already
		/// Processed with no Document.
		/// </summary>
		private NewProcessVO CreateAdjustOriginalProcess(int connectionID, int jobID, string key)
		{
			return new NewProcessVO()
			{
				ConnectionID = connectionID,
				Document = null,
				OriginalDocument = string.Format("<ajustar><chave>{0}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>", key),
				InputFileName = "Automatic-ped-ajuste.xml",
				DocumentKey = key,
				JobID = jobID,
				ProcessorType = ProcessorEnum.Registry,
				Status = NewProcessStatus.Processed
			};
		}

		/// <summary>
		/// Builds the MDFeAdjust process that carries out the same ajustar request. It is linked to
		/// the document's LogDocId and left NotProcessed so that it gets picked up for execution.
		/// </summary>
		private NewProcessVO CreateAdjustProcess(int connectionID, int jobID, string key, long logdocid)
		{
			NewProcessVO processVO = new NewProcessVO();
			processVO.ConnectionID = connectionID;
			processVO.Document = null;
			processVO.Document = string.Format("<ajustar><chave>{0}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>", key);
			processVO.InputFileName = "Automatic-ped-ajuste.xml";
			processVO.DocumentKey = key;
			processVO.JobID = jobID;
			processVO.LogDocId = logdocid;
			processVO.ProcessorType = ProcessorEnum.MDFeAdjust;
			processVO.Status = NewProcessStatus.NotProcessed;

			return processVO;
		}

		/// <summary>
		/// Always queues the schema-fail ERP integration. When the job integrates by file and asks
		/// for error integration on schema failure, it also re-parses the original registry
		/// document with validation, and adds a conversion-errors integration if parsing produces
		/// no XML data.
		/// </summary>
		private void CreateERPIntegrationProcessForSchemaFail(string documentKey, IProcessor sendProcessor, List<DAOMethodInvocationItem> sameTransactionMethods)
		{
			ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationSendSchemaFail, sameTransactionMethods, NewProcessStatus.NotProcessed);

			// The job is cast to TORRELIOEletronicJobVO, so a job of another type throws here,
			// before the try block.
			if (!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration)
				&& ((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).GenerateErrorIntegrationOnSchemaFail)
			{
				try
				{
					NewProcessVO process = sendProcessor.ProcessorData.ProcessService.GetProcessWithoutLogDocument(sendProcessor.ProcessorData.RegistryProcessID);
					TXTParser txtParser = new TXTParser();
					txtParser.TorrelioJob = processor.TorrelioJob;
					txtParser.Document = process.OriginalDocument;
					txtParser.DocumentPath = process.InputFileName.ToLower();
					txtParser.ValidateSendDocuments = true;

					// A file-final tag at the end of the document is cut off before parsing, from
					// its last occurrence onward. The check ignores trailing whitespace.
					if (!string.IsNullOrEmpty(processor.TorrelioJob.FileFinalTag))
					{
						if (process.OriginalDocument.TrimEnd().EndsWith(processor.TorrelioJob.FileFinalTag))
							txtParser.Document = process.OriginalDocument.Remove(process.OriginalDocument.LastIndexOf(processor.TorrelioJob.FileFinalTag));
					}

					txtParser.Parser();

					// Zero parsed documents means the validation errors stopped every conversion,
					// so an error integration is created. Parser exceptions are only logged.
					if (txtParser.xmlData.Count == 0)
					{
						log.DebugFormat("Criando processo de integração de erros do documento: {0}", documentKey);
						ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema, sameTransactionMethods, NewProcessStatus.NotProcessed);
					}
				}
				catch (Exception ex)
				{
					log.ErrorFormat("Erro criando processo de integração de erros do documento: {0} - Detalhes: {1}", documentKey, ex.FormatExceptionMsg());
				}
			}
		}

		/// <summary>
		/// Ensures that the CNPJ of the traction vehicle's owner has a user, creating one with
		/// limited rights if needed. It then grants that user Cold access filtered to this CNPJ on
		/// every Cold connection whose metadata allows searching by that field.
		/// </summary>
		private void CreateColdUserAutomatic(string xmlMdfe)
		{
			// The null-conditional chain leaves cnpjTracao empty or null when veicTracao or its
			// prop element is absent, and then nothing is done.
			string cnpjTracao = XDocument.Parse(xmlMdfe).FindElement("veicTracao")?.FindChild("prop")?.FindChild("CNPJ").ValueOrDefault();
			if (!string.IsNullOrEmpty(cnpjTracao))
			{
				var userComponent = _userService.FindByName(cnpjTracao);
				if (userComponent == null)
				{
					// The new user's name and first password are both the CNPJ, and ChangePwd is
					// set so that the password has to be changed. Only Cold download and requests
					// are enabled.
					EndUserVO userVO = new EndUserVO();
					userVO.ChangePwd = true;
					userVO.IsAdmin = false;
					userVO.IsMaster = false;
					userVO.Name = cnpjTracao;
					userVO.Password = cnpjTracao;
					userVO.TabMonitor = JalvaTec.eForms.Services.Business.User.TabMonitor.ProcessedDocuments;
					userVO.Config.Fields.AllowDownloadCold = true;
					userVO.Config.Fields.AllowRequests = true;
					//Permissões gerais 
					userVO.Config.Fields.AllowDisplayScreenForProcessedDocuments = false;
					userVO.Config.Fields.AllowDisplayScreenForInvalidDocuments = false;
					userVO.Config.Fields.AllowDisplayScreenForRelatedDocuments = false;
					userVO.Config.Fields.AllowDisplayScreenForControlledPrint = false;
					userVO.Config.Fields.AllowDisplayScreenForEntryDocuments = false;
					userVO.Config.Fields.AllowDisplayScreenForInvalidEntryDocuments = false;
					userVO.Config.Fields.AllowDisplayScreenForProcessManager = false;
					userVO.Config.Fields.AllowDisplayScreenForUnauthorizedEvents = false;
					userVO.Config.Fields.Processes.ReprocessLastRejectedEvent = false;
					userVO.Config.Fields.Processes.ReprocessB2B = false;
					userVO.Config.Fields.Processes.CreateAdjustProcess = false;
					userVO.Config.Fields.AllowMail = false;
					userVO.Config.Fields.AllowCSV = false;
					userVO.Config.Fields.AllowCCe = false;
					userVO.Config.Fields.AllowMailEdition = false;

					_userService.InsertUser(userVO);

					userComponent = userVO;
				}

				// Cold connections come from the job's direct output connection and from the Cold
				// children of a link group.
				var coldConnections = GetColdConnections((TorrelioMDFeJobVO)processor.TorrelioJob);
				foreach (var coldConnection in coldConnections)
				{
					// A connection qualifies only when its metadata has a search element named
					// INFMODAL_RODO_VEICTRACAO_PROP_CNPJ with allowable="True".
					bool hasPropForCurrentConnection = XDocument.Parse(coldConnection.metadataFile).FindElements("search").Any(x =>
						x.Attribute("name").ValueOrDefault() == "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ" &&
						x.Attribute("allowable").ValueOrDefault() == "True");

					if (hasPropForCurrentConnection)
					{
						var userColdPermissions = _userService.FindUserColdPermissions(userComponent.ID, coldConnection.id);
						// Worked example: "12345678000199" becomes "12.345.678/0001-99", and "123"
						// is first padded to "00000000000123" and becomes "00.000.000/0001-23".
						// Padding to 14 digits keeps every Insert position within the string.
						var cnpjDestMask = cnpjTracao.PadLeft(14, '0').Insert(2, ".").Insert(6, ".").Insert(10, "/").Insert(15, "-");
						// A permission is added only when no permission on this field already
						// lists the masked CNPJ, so repeated documents for the same owner add
						// nothing new.
						if (!userColdPermissions.Any(x => x.FieldName == "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ" &&
							(x.AllowedValues != null && x.AllowedValues.Any(y => y == cnpjDestMask))))
						{
							ColdPermission userColdPermission = new ColdPermission();
							userColdPermission.ConnectionID = coldConnection.id;
							userColdPermission.UserComponent = userComponent;
							userColdPermission.AllowedValues = new List<string>() { cnpjDestMask };
							userColdPermission.FieldName = "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ";

							_userService.InsertColdPermission(userColdPermission);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the job has no link component. Otherwise it returns a list that may be
		/// empty.
		/// </summary>
		private List<ColdConnectionVO> GetColdConnections(TorrelioMDFeJobVO job)
		{
			if (job.TORRELIOLinkComponent == null)
				return null;

			List<ColdConnectionVO> coldConnections = new List<ColdConnectionVO>();
			if (job.TORRELIOLinkComponent.OutputConnection is ColdConnectionVO)
			{
				coldConnections.Add((ColdConnectionVO)job.TORRELIOLinkComponent.OutputConnection);
			}

			// Group children are read from processor.TorrelioJob, not from the job parameter.
			if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
			{
				foreach (TORRELIOLinkComponentVO torrelioLinkComponent in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
				{
					if (torrelioLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold)
					{

						coldConnections.Add(torrelioLinkComponent.OutputConnection as ColdConnectionVO);
					}
				}
			}

			return coldConnections;
		}

		/// <summary>
		/// Removes documents from the lot that have an abort request, or whose lot has waited
		/// longer than ReturnReceiptTimeout minutes. It returns true only when no document is left.
		/// It needs a non-empty IdentifyList and works only when the first document's tpEmis is
		/// "1".
		/// </summary>
		public bool Abort()
		{
			// The first document's tpEmis stands for the whole lot. Its XML is read from the
			// process record when it is no longer in memory.
			string nfeXml = processor.DicProcessors[processor.IdentifyList[0]].ProcessorData.eXml;
			if (string.IsNullOrEmpty(nfeXml))
				nfeXml = processor.ProcessService.GetProcess(processor.DicProcessors[processor.IdentifyList[0]].ProcessorData.ProcessID).Document;

			string tpEmis = new XmlManipulation().TagSeek(nfeXml, "tpEmis");

			if (tpEmis == "1")
			{
				int intial = processor.DicProcessors.Count;
				TimeSpan timeInReception = DateTime.Now.Subtract(processor.FirstTimeExecution);

				// RemoveAll drops a key only after AbortDocument.Abort succeeds, and it also
				// removes that key from DicProcessors, so the list and the dictionary stay in
				// step.
				processor.IdentifyList.RemoveAll(documentKey =>
				{
					IProcessor documentProcessor = processor.DicProcessors[documentKey];

					// Worked example: with ReturnReceiptTimeout 10, every document is aborted on
					// the first poll after 10 minutes from FirstTimeExecution. A timeout of 0
					// turns this check off.
					if (AbortRequestsManager.Instance.ContainsDocument(documentProcessor.ProcessorData.LogDocID) ||
						(tpEmis == "1" && ((TORRELIOEletronicJobVO)processor.TorrelioJob).ReturnReceiptTimeout > 0 && timeInReception.TotalMinutes > ((TORRELIOEletronicJobVO)processor.TorrelioJob).ReturnReceiptTimeout))
					{
						if (AbortDocument.Abort(documentProcessor, ProcessorEnum.MDFeReceive))
						{
							processor.DicProcessors.Remove(documentKey);
							return true;
						}
					}

					return false;
				});

				// With no documents left, the lot is marked Aborted directly, outside any
				// transaction, and Process stops.
				if (processor.DicProcessors.Count == 0)
				{
					log.DebugFormat("Todos os documentos do lote {0} foram abortados. Finalizando lote no banco de dados", processor.LotID);
					processor.LogService.SetLotStatus(System.Convert.ToInt64(processor.LotID), LotStatus.Aborted);
					return true;
				}
				else if (processor.DicProcessors.Count != intial)
				{
					// When only some documents were aborted, the lot row is saved again as Sent
					// with the remaining process IDs, so it matches the documents that are still
					// polled.
					List<long> listProcessID = new List<long>();

					foreach (IProcessor pro in processor.DicProcessors.Values)
						listProcessID.Add(pro.ProcessorData.ProcessID);

					LotVO lotvo = new LotVO();
					lotvo.Status = LotStatus.Sent;
					lotvo.Lotid = Convert.ToInt64(Convert.ToInt64(processor.LotID));
					lotvo.ListProcessID = listProcessID;

					processor.LogService.SetLot(lotvo);
				}
			}

			return false;
		}

		/// <summary>
		/// Empty: this processor does nothing extra on recovery.
		/// </summary>
		public void Recovery(Exception ex)
		{
		}

		/// <summary>
		/// Fixed processor name, "MDFeReceive".
		/// </summary>
		public string Name
		{
			get
			{
				return "MDFeReceive";
			}
		}
	}
}

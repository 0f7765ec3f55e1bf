/*
 * Searches SEFAZ for the CT-e events of one entry document, as a processor that puts itself back
 * on the job's queue. Process checks the wait window, runs SearchEvent and re-enqueues itself when
 * it is too early or when a DataBaseException escapes. SearchEvent picks a connection and gets a
 * real or fake consult return. It then re-enqueues, finalizes with error, or passes each
 * procEventoCTe in the return through EventAuthorized. Most writes are queued in the
 * sameTransactionMethods list and run together by InvokeDAOMethods. The fields processor, _job,
 * _connection and _retConsult are set during Process and SearchEvent, and the helper methods read
 * them, so the helpers depend on that order.
 */
using log4net;

using Microsoft.Win32;

using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Validation;

using Oblato.Parser;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;

using Extension = JalvaTec.Util.Extension;
using SEFAZConsultException = JalvaTec.eForms.VO.SEFAZConsultException;

namespace JalvaTec.Services.Business.Processor.Impl
{
	public partial class EntryCTeEventSearchProcessor : AbstractProcessor, IProcessor
	{
		#region Private Fields

		/// <summary>
		/// Cast from _processorVO at the start of each Process call; the helper methods read it, so
		/// they rely on Process having run first.
		/// </summary>
		private EntryProcessorVO processor;
		private TorrelioEntryCTeJobVO _job;
		/// <summary>
		/// Reset to false at the start of each SearchEvent and set to true when VerifyTagsXml finds
		/// an AutoRecebimento tag.
		/// </summary>
		private bool _autoRecebimento;
		private IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
		private ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryEventsSearch);
		/// <summary>
		/// Holds the consult return of the current pass; FinalizeProcessWithError and
		/// VerifyAndInsertSEFAZConsultAlert read its cStat, so it must be set before they run.
		/// </summary>
		private RetConsult _retConsult = new RetConsult();
		/// <summary>
		/// Replaced in each SearchEvent, either by a connection resolved from the stored cteProc or
		/// by the output connection with the processor's ConnectionID.
		/// </summary>
		private CteConnectionVO _connection = new CteConnectionVO();
		protected IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);

		#endregion

		#region Constructor

		public EntryCTeEventSearchProcessor(ProcessorVO processorVO) : base(processorVO) { }

		#endregion

		#region IProcessor Members
		/// <summary>
		/// Runs one pass for the queued process. If the wait has not passed, the processor goes to
		/// the end of the queue after a 10 ms sleep. If a DataBaseException escapes, it is stored
		/// on ProcessorData and the processor goes to the top of the queue.
		/// </summary>
		public void Process()
		{
			try
			{
				processor = (EntryProcessorVO)_processorVO;
				_job = (TorrelioEntryCTeJobVO)processor.TorrelioJob;
				if (this.AllowProcess())
				{
					// Stamped before the search, so the next AllowProcess measures its wait from
					// this attempt, also when the search re-enqueues the processor.
					processor.LastExecution = DateTime.Now;
					try
					{
						SearchEvent();
					}
					catch (DataBaseException)
					{
						// Rethrown unwrapped, so the outer handler can put the processor on top of
						// the queue instead of it becoming an EntryException.
						throw;
					}
					catch (Exception ex)
					{
						// Every other exception from SearchEvent is wrapped here, so Recovery sees
						// an EntryException. A DataBaseException goes on to the outer handler.
						string message = string.Format("Erro confirmando autorização para o documento {0}", processor.DocumentKey);
						throw new EntryException(message, ex);
					}
				}
				else
				{
					Thread.Sleep(10);
					_job.ProcessManager.Enqueue(this);
				}
			}
			catch (DataBaseException ex)
			{
				ProcessorData.DBException = ex;
				_job.ProcessManager.EnqueueOnTop(this);
			}
		}
		/// <summary>
		/// Gets the consult return, then takes one of these paths: re-enqueue while the connection
		/// is in alert, the return is null or the cStat is an alert cStat; count a tolerated
		/// return; or read the events and record them. Each path that does not return early ends by
		/// running the queued DAO items in one call.
		/// </summary>
		private void SearchEvent()
		{
			_autoRecebimento = false;
			List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

			log.DebugFormat("Iniciando o processo de busca de evento para o documento {0} processID {1}", processor.DocumentKey, processor.ProcessID);
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
				VerifyTagsXml();

			// The searching message is written only on the first attempt; any retry counted by
			// either counter skips it.
			if (processor.CountReprocessConsultInAlert == 0 && processor.CountReprocessTolerated == 0)
				MessagesManager.InsertLogMessage(this, Messages.BuscandoEventosDoDocumento, StatusMessages.Informativo);

			// With a stored cteProc, version and environment come from the XML, and the connection
			// is resolved from the two characters at index 3 and 4 of the document key.
			if (!string.IsNullOrEmpty(processor.eXml) && processor.eXml.Contains("<cteProc"))
			{
				var doc = XDocument.Parse(processor.eXml);
				processor.versao = doc.FindElement("infCte").Attribute("versao").Value;
				processor.tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
				string cUF = processor.DocumentKey.Substring(3, 2);
				_connection = WSEntryHelper.GetCTeConnection(processor, cUF, false, processor.DocumentKey, log);
			}
			else
			{
				_connection = (CteConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(processor.ConnectionID);
			}
			// When the job skips SEFAZ validation and an XML is stored, a fake return built from
			// the processor takes the place of the web service call.
			if (_job.XMLConfig.DontValidateDocumentOnSefaz && !string.IsNullOrEmpty(processor.eXml))
			{
				log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
				_retConsult = WSEntryHelper.GetRetConsultFake(processor, _connection);
			}
			else
			{
				try
				{
					// While this connection and certificate are in alert, each pass counts one
					// retry. On the tenth, the process ends with error and its items are committed
					// here; before that, it goes back to the queue.
					if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(_connection, processor.TorrelioJob.CertName))
					{
						log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
						processor.CountReprocessConsultInAlert++;
						if (processor.CountReprocessConsultInAlert >= 10)
						{
							if (_retConsult == null)
							{
								_retConsult = new RetConsult();
								_retConsult.cStat = 999;
							}
							log.DebugFormat("Processo {0} atingiu o limite de 10 tentativa para saída indisponível", processor.ProcessID);
							FinalizeProcessWithError(sameTransactionMethods);
							processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
						}
						else
							_job.ProcessManager.Enqueue(this);
						return;
					}
					// A null return is handled after the catch blocks. A non-empty RetXml has its
					// namespaces removed and fixed before it is parsed below.
					_retConsult = WSEntryHelper.GetRetConsultCTe(processor, log, false, _connection);
					if (_retConsult != null && !string.IsNullOrEmpty(_retConsult.RetXml))
						_retConsult.RetXml = HelperXml.FixProcXmlNamespaceError(uUtil.RemoveTagNamespace(_retConsult.RetXml));
				}
				catch (ConnectionNotFoundException)
				{
					_retConsult = new RetConsult();
					_retConsult.cStat = 999;
					FinalizeProcessWithError(sameTransactionMethods);
					processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

					return;
				}
				catch (SEFAZConsultException ex)
				{
					log.DebugFormat("Webservice indisponível. Motivo: {0} ", ex.Message);
					_retConsult = new RetConsult();
					_retConsult.cStat = 999;
				}

				if (_retConsult == null)
				{
					log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
					_job.ProcessManager.Enqueue(this);
					return;
				}

				// True means the cStat is an alert cStat; the alert method has already put the
				// processor back on the queue.
				if (VerifyAndInsertSEFAZConsultAlert())
					return;
			}

			// HasToleratedReturn makes AllowProcess wait 60 minutes instead of 2. With
			// NumberCstatTolerated 3, the first two tolerated returns re-enqueue and the third
			// ends the process with error.
			if (WSEntryHelper.ToleratedError(_retConsult.cStat, processor.DocumentKey.Contains("CTe")))
			{
				processor.HasToleratedReturn = true;
				processor.CountReprocessTolerated++;
				if (processor.CountReprocessTolerated == _connection.NumberCstatTolerated)
				{
					log.DebugFormat("Processo {0} atingiu o limite de {1} tentativa para erro tolerado", processor.ProcessID, _connection.NumberCstatTolerated);
					FinalizeProcessWithError(sameTransactionMethods);
				}
				else
				{
					log.DebugFormat("Retorno tolerado, reenfileirando processo {0} para tentativa posterior", processor.ProcessID);
					MessagesManager.InsertLogMessage(this, Messages.NovaTentativaEmUmaHora, StatusMessages.Sucesso);
					_job.ProcessManager.Enqueue(this);
				}
			}
			else
			{
				bool eventAuthorized = false;
				bool finalizedWithError = false;
				XmlManipulation xmlManipulation = new XmlManipulation();
				// Walks each procEventoCTe element of the return; eventAuthorized turns true if
				// EventAuthorized records at least one received or canceled-out-of-date event.
				xmlManipulation.ExecuteXMLReader(_retConsult.RetXml, "procEventoCTe", "procEventoCTe", true);
				while (xmlManipulation.Read())
				{
					// Convert.ToInt16 throws on text that is not a number, and Process then wraps
					// the failure as an EntryException.
					int cStat = Convert.ToInt16(xmlManipulation.TagSeek(xmlManipulation.XMLResult, "cStat"));

					#region ProcEventoCTe.Canceled
					if (cStat == cStats.EventReceived.GetHashCode() || cStat == cStats.EventCanceledOutOfDate.GetHashCode())
					{
						if (this.EventAuthorized(xmlManipulation.XMLResult, sameTransactionMethods, cStat))
							eventAuthorized = true;
					}
					#endregion
				}
				// When no event was recorded, the cStat read from the whole return replaces
				// _retConsult.cStat, or 999 when the tag is empty.
				if (!eventAuthorized)
				{
					var cStatText = xmlManipulation.TagSeek(_retConsult.RetXml, "cStat");
					_retConsult.cStat = string.IsNullOrEmpty(cStatText) ? 999 : int.Parse(cStatText);

					// With IgnoreCstat217 set, a 217 or 731 return and a stored XML, the stored
					// XML itself is recorded through EventAuthorized, using the cStat inside that
					// XML.
					if (_job.XMLConfig.IgnoreCstat217 && cStatText.IsEqualsAny(new string[] { "217", "731" })
						&& !string.IsNullOrEmpty(processor.eXml))
					{
						MessagesManager.AddLogMessage(this, Messages.EntryIgnorarSEFAZ, StatusMessages.Informativo, sameTransactionMethods);

						log.DebugFormat("Não foi possível encontrar eventos na SEFAZ para o documento {0}. Motivo: {1}. Será adicionado o procEvento sem as verificações.",
							processor.DocumentKey, MessageFactory.CTe200.GetMessage(_retConsult.cStat));

						var eventStat = Convert.ToInt32(xmlManipulation.TagSeek(processor.eXml, "cStat"));
						EventAuthorized(processor.eXml, sameTransactionMethods, eventStat);
					}
					else
					{
						// Any cStat other than 100 ends the process with error; with 100 the
						// result is only logged, and the process is later set to Processed.
						if (!cStatText.IsEqualsAny(new string[] { "100" }))
						{
							FinalizeProcessWithError(sameTransactionMethods);
							finalizedWithError = true;
						}
						log.DebugFormat("Não foram encontrados novos eventos válidos para o documento {0} ProcessID {1}", processor.DocumentKey, processor.ProcessID);
						MessagesManager.AddLogMessage(this, Messages.NaoForamEncontradosEventosNovos, StatusMessages.Informativo, sameTransactionMethods);
					}
				}
				else
				{
					// The ProcessedEvent status is added only if the log document does not have it
					// yet, so repeated searches do not add it twice.
					if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent))
						MessagesManager.AddLogStatus(_processorVO.ProcessID, _processorVO.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
				}
				// Skipped after FinalizeProcessWithError, which has already queued the Error
				// status, so the process gets a single final status.
				if (!finalizedWithError)
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
			}
			// Commits every queued item. The tolerated path that re-enqueues reaches this line
			// with an empty list.
			processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
			log.DebugFormat("Finalizado o processo de busca de evento para o documento {0} ProcessID {1}", processor.DocumentKey, processor.ProcessID);
		}
		/// <summary>
		/// Called only in the central environment. It removes an AutoRecebimento element found
		/// directly under the root of the stored XML, and logs an imported-document status when the
		/// text &lt;origem&gt;10 appears in the XML.
		/// </summary>
		private void VerifyTagsXml()
		{
			if (string.IsNullOrEmpty(ProcessorData.eXml))
				return;
			if (ProcessorData.eXml.IndexOf("<AutoRecebimento") != -1)
			{
				_autoRecebimento = true;
				var doc = XDocument.Parse(ProcessorData.eXml);
				doc.Root.Element("AutoRecebimento")?.Remove();
				// XDocument.ToString drops any XML declaration and reindents, so the stored text
				// may change even where no element was removed.
				ProcessorData.eXml = doc.ToString();
			}
			if (ProcessorData.eXml.IndexOf("<origem>10") != -1)
			{
				MessagesManager.InsertLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, LogDocumentStatusEnum.ImportedDocument, MessageFactoryType.CTe, StatusMessages.Informativo, 0, 147, "Evento Importado");
			}
		}
		/// <summary>
		/// Returns true when the return is null or its cStat is in the alert manager's list. It
		/// then clears RetConsultXml, registers the consult in alert, so that later
		/// HaveConsultInAlert checks see it, and re-enqueues the processor. Otherwise it removes
		/// any alert entry for this processor and connection and returns false.
		/// </summary>
		public bool VerifyAndInsertSEFAZConsultAlert()
		{
			if (_retConsult == null || _retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
			{
				log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");

				processor.RetConsultXml = string.Empty;
				CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, _connection);
				_job?.ProcessManager?.Enqueue(this);
				return true;
			}
			else
			{
				CTeEntryConsultAlertManager.Instance.RemoveConsultToAlert(processor, _connection);
			}
			return false;
		}

		/// <summary>
		/// Records one authorized event of the document, as the CT-e OS search does, through this processor's helpers: the
		/// registry process, the event row, the cold send and integration processes, the messages and the status. False
		/// when the event is for another key or is already stored.
		/// </summary>
		private bool EventAuthorized(string xmlEvent, List<DAOMethodInvocationItem> sameTransactionMethods, int cStat)
		{
			// The XML with its namespaces is stored; the stripped copy is read.
			var xmlAutorizado = xmlEvent;
			xmlEvent = xmlEvent.RemoveNamespaceFromXml();
			var xmlManipulation = new XmlManipulation();
			string eventId = xmlManipulation.TagSeekAttribute(xmlEvent, "infEvento", "Id");
			string chCTe = xmlManipulation.TagSeek(xmlEvent, "chCTe");
			// Events of other documents in the same return are skipped; the comparison uses the
			// key without its prefix.
			if (chCTe != processor.DocKeyWithoutPrefix)
			{
				log.DebugFormat("O evento {0} não será processado pois a chave do evento difere da chave da nota. Chave do evento: {1} - Chave da nota {2}. ProcessID {3}", eventId, chCTe, processor.DocKeyWithoutPrefix, processor.ProcessID);
				return false;
			}

			string tpEvento = xmlManipulation.TagSeek(xmlEvent, "tpEvento");
			EventEnum eventType = EventsHelper.GetCTeEventTypeByTpEventoCode(tpEvento);
			short nSeqEvento = Convert.ToInt16(xmlManipulation.TagSeek(xmlEvent, "nSeqEvento"));
			// For the tpEvento the code treats as a cancellation, the stored document becomes the
			// event XML with namespaces, and tpAmb is taken from it; InsertCancelStatistics later
			// reads both.
			bool isCancel = tpEvento == "110111";
			if (isCancel)
			{
				processor.tpAmb = xmlManipulation.TagSeek(xmlEvent, "tpAmb");
				processor.eXml = xmlAutorizado;
			}

			// Runs before the duplicate check, so it is also called for an event that is already
			// stored.
			HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, _retConsult.cStat, processor.LogDocID, isCancel, log, processor.TorrelioJob.kind);

			// Duplicates are matched by log document, event type and sequence number.
			if (_eventService.HasPendingOrReceivedEvent(_processorVO.LogDocID, eventType, nSeqEvento))
			{
				log.DebugFormat("O evento {0} não será processado pois já existe um evento com as mesmas caracteristicas na base de dados. ProcessID {1}", eventId, processor.ProcessID);
				return false;
			}

			// Added at once, so the event row and the processes below carry its ProcessDataID.
			NewProcessVO processEvent = CreateRegistryProcessVO(xmlAutorizado, tpEvento, nSeqEvento);
			processor.ProcessService.AddProcess(processEvent);

			EventsVO ev = CreateEventVO(xmlEvent, xmlManipulation, eventType, nSeqEvento, processEvent);
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertEvent, ev));

			Messages message = Messages.ProcessandoEvento;
			ProcessorEnum integrationProcessType = ProcessorEnum.EntryCTeIntegrationEvent;
			GetEventMessageAndIntegrationProcessType(eventType, ref message, ref integrationProcessType);

			if (isCancel)
				InsertCancelStatistics(sameTransactionMethods);

			// The cold send process is queued only when the job has a positive cold connection ID.
			if (_job.XMLConfig.CTeColdConnectionID > 0)
			{
				log.DebugFormat("Inserindo processo de envio de evento para o Cold para o documento {0}", processor.DocumentKey);
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, CreateProcessVO(processEvent, ev, ProcessorEnum.EntryColdSendEvent)));
			}

			if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
			{
				log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, CreateProcessVO(processEvent, ev, integrationProcessType)));
			}

			MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, message.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
			MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);

			// A cancellation with the out-of-date cStat gets EntryCancelledOutOfDate, any other
			// cancellation gets EntryCancelled, and every recorded event also gets
			// EventAuthorized.
			if (isCancel)
				MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, cStat == (int)cStats.EventCanceledOutOfDate ? LogDocumentStatusEnum.EntryCancelledOutOfDate : LogDocumentStatusEnum.EntryCancelled, sameTransactionMethods);
			MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
			return true;
		}

		/// <summary>
		/// Sets the log message for the event type. Only CTeCanc and the default case change
		/// integrationProcessType; CTeCanc picks the ProcCanc variant when the job's config asks
		/// for it, and the default case resets it to EntryCTeIntegrationEvent.
		/// </summary>
		private void GetEventMessageAndIntegrationProcessType(EventEnum eventEnum, ref Messages message, ref ProcessorEnum integrationProcessType)
		{
			switch (eventEnum)
			{
				case EventEnum.CTeCCe:
					message = Messages.ProcessandoEventoMultimodal;
					break;
				case EventEnum.EmissaoEPEC:
					message = Messages.ProcessandoEventoCCe;
					break;
				case EventEnum.CTeCanc:
					integrationProcessType = _job.XMLConfig.IntegrateCancelEventAsProcCanc ? ProcessorEnum.EntryCTeIntegrationEventAsProcCanc : ProcessorEnum.EntryCTeIntegrationEvent;
					message = Messages.ProcessandoEventoCancel;
					break;
				case EventEnum.CTeDeliveryReceipt:
					message = Messages.ProcessandoEventoComprovanteEntrega;
					break;
				case EventEnum.MDFeClosing:
					message = Messages.ProcessandoEventoCancComprovanteEntrega;
					break;
				case EventEnum.CTeServiceDeliveryInDisagreement:
					message = Messages.ProcessandoRetornoDePrestacaoDeServicoEmDesacordo;
					break;
				case EventEnum.CTeCancelServiceDeliveryInDisagreement:
					message = Messages.ProcessandoRetornoDeCancelamentoDePrestacaoDeServicoEmDesacordo;
					break;
				case EventEnum.CTeEPEC:
					message = Messages.ProcessandoRetornoDeEpecCTe;
					break;
				case EventEnum.CTeInsuccess:
					message = Messages.ProcessandoRetornoDeInsucesso;
					break;
				case EventEnum.CTeCancelInsuccess:
					message = Messages.ProcessandoRetornoDeCancelamentoDeInsucesso;
					break;
				case EventEnum.NFeOperationKnowledge:
					message = Messages.ProcessandoEventoVinculacaoPagamento;
					break;
				case EventEnum.CTeCancelPaymentLink:
					message = Messages.ProcessandoEventoCancelamentoVinculacaoPagamento;
					break;
				default:
					integrationProcessType = ProcessorEnum.EntryCTeIntegrationEvent;
					message = Messages.ProcessandoEvento;
					break;
			}
		}
		/// <summary>
		/// TpEvento stores the numeric value of the enum. Tags whose text does not parse make
		/// Convert throw, which ends the search through Process's wrapper.
		/// </summary>
		private EventsVO CreateEventVO(string xmlEvent, XmlManipulation xman, EventEnum eventEnum, Int16 nSeq, NewProcessVO processVO)
		{
			EventsVO eventVO = new EventsVO();
			eventVO.TpEvento = Convert.ToInt16(eventEnum.GetHashCode());
			eventVO.NSeq = nSeq;
			eventVO.NProt = Convert.ToInt64(xman.TagSeek(xmlEvent, "nProt"));
			eventVO.EventDate = Convert.ToDateTime(xman.TagSeek(xmlEvent, "dhEvento"));
			eventVO.LogDocid = _processorVO.LogDocID;
			eventVO.ProcessDataID = processVO.ProcessDataID;
			eventVO.CStat = Convert.ToInt16(xman.TagSeek(xmlEvent, "cStat"));
			eventVO.DHRegEvento = Convert.ToDateTime(xman.TagSeek(xmlEvent, "dhRegEvento"));
			return eventVO;

		}

		/// <summary>
		/// The registry process is created already Processed and holds the authorized XML. For
		/// example, key K, tpEvento T and sequence 1 give the file name CTeK_T_1_procEventoCTe.xml.
		/// </summary>
		private NewProcessVO CreateRegistryProcessVO(string xmlEventOriginal, string tpEvent, Int16 nSeq)
		{
			NewProcessVO processVO = new NewProcessVO();
			processVO.JobID = _job.id;
			processVO.LogDocId = processor.LogDocID;
			processVO.DocumentKey = processor.DocumentKey;
			processVO.EventID = processVO.EventID;
			processVO.OriginalDocument = xmlEventOriginal;
			processVO.ProcessorType = ProcessorEnum.RegistryEvent;
			processVO.Status = NewProcessStatus.Processed;
			processVO.InputFileName = string.Format("CTe{0}_{1}_{2}_procEventoCTe.xml", processor.DocumentKey.RemoveDocumentKeyPrefix(), tpEvent, nSeq);
			return processVO;
		}
		/// <summary>
		/// Follow-up processes start as NotProcessed and point to the registry process's
		/// ProcessDataID; the cold send uses the job's cold connection, and every other type uses
		/// the processor's connection.
		/// </summary>
		private NewProcessVO CreateProcessVO(NewProcessVO processVO, EventsVO events, ProcessorEnum processorType)
		{
			NewProcessVO _processVO = new NewProcessVO();
			_processVO.JobID = _job.id;
			_processVO.LogDocId = processor.LogDocID;
			_processVO.ProcessDataID = processVO.ProcessDataID;
			_processVO.DocumentKey = processor.DocumentKey;
			_processVO.EventID = events.EventID;
			_processVO.ProcessorType = processorType;
			_processVO.Status = NewProcessStatus.NotProcessed;
			_processVO.ConnectionID = processorType == ProcessorEnum.EntryColdSendEvent ? _job.XMLConfig.CTeColdConnectionID : processor.ConnectionID;
			return _processVO;
		}
		/// <summary>
		/// Loads the document from the stored process when eXml is empty. tpAmb must hold integer
		/// text, because int.Parse throws otherwise.
		/// </summary>
		private void InsertCancelStatistics(List<DAOMethodInvocationItem> sameTransactionMethods)
		{
			if (string.IsNullOrEmpty(processor.eXml))
				processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;
			log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus,
				   processor.eXml,
				   processor.DocumentKey,
				   false,
				   StatisticsDocumentType.Entrada,
				   _job, processor.LogDocID, int.Parse(processor.tpAmb)));
		}

		/// <summary>
		/// Queues the rejected-event message and status, optional error integration, a rejected
		/// statistics item and the Error status, so callers must not also queue Processed.
		/// </summary>
		private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods)
		{
			// cStat 90 is rewritten to 999 before any message or rejection XML uses it.
			if (_retConsult.cStat == 90)
				_retConsult.cStat = 999;

			// 217 and 731 skip the aborted message but still get the rejection status below.
			if (!_retConsult.cStat.IsEqualsAny(new int[] { 217, 731 }))
				MessagesManager.InsertLogMessage(this, Messages.ProcessoEventoAbortado, StatusMessages.Erro);

			MessagesManager.AddLogMessageAndStatus(this,
				LogDocumentStatusEnum.RejectedEvent,
				MessageFactoryType.CTe,
				StatusMessages.Erro,
				_retConsult.cStat,
				sameTransactionMethods);

			// The same rejection XML feeds the optional ERP rejection process and the rejected
			// statistics item.
			string rejectionXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, _retConsult.cStat, MessageFactory.CTe.GetMessage(_retConsult.cStat));
			if (((TorrelioEntryJobVO)processor.TorrelioJob).UseErrorIntegration)
			{
				CreateIntegrationRejectProcess(rejectionXML, sameTransactionMethods);
			}
			StatisticsItemVO statisticsItem = new StatisticsItemVO(rejectionXML, processor.DocumentKey, StatisticsStatus.Rejected, false,
				StatisticsDocumentType.Entrada, processor.TorrelioJob, Convert.ToInt32(processor.tpAmb));

			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticsItem));
			log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
			XmlManipulation xmlManipulation = new XmlManipulation();
			// The tpEvento in the stored XML decides the cancellation flag passed to the
			// auto-reprocess check.
			var tpEvent = xmlManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(processor.eXml), "tpEvento");
			bool isTEFEvent = false;
			if (tpEvent == "110111")
				isTEFEvent = true;

			HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, _retConsult.cStat, processor.LogDocID, isTEFEvent, log, processor.TorrelioJob.kind);
		}

		private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
		{
			NewProcessVO integrationProcess = new NewProcessVO();
			integrationProcess.Document = rejectXML;
			integrationProcess.InputFileName = processor.InputFileName;
			integrationProcess.JobID = processor.TorrelioJob.id;
			integrationProcess.LogDocId = processor.LogDocID;
			integrationProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
			integrationProcess.Status = NewProcessStatus.NotProcessed;
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrationProcess));
		}
		/// <summary>
		/// Allows a pass 60 minutes after LastExecution following a tolerated return, otherwise
		/// after 2 minutes. For example, a last run 30 minutes ago gives true with no tolerated
		/// return and false with one.
		/// </summary>
		private bool AllowProcess()
		{
			TimeSpan span = DateTime.Now.Subtract(processor.LastExecution);
			if (processor.HasToleratedReturn)
			{
				if (span.TotalMinutes >= 60)
					return true;
			}
			else
			{
				if (span.TotalMinutes >= 2)
					return true;
			}
			return false;
		}

		#region IProcessorRecovery Members

		/// <summary>
		/// Only an EntryException, which Process throws for non-database failures, marks the
		/// process as Error. If that update fails, the failure is logged to the integration logger
		/// and not rethrown.
		/// </summary>
		public void Recovery(Exception ex)
		{
			if (ex is EntryException)
			{
				EntryProcessorVO entryProcessorVO = (EntryProcessorVO)_processorVO;
				try
				{
					processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
				}
				catch (Exception e)
				{
					ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
					string msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", entryProcessorVO.ProcessID, entryProcessorVO.InputFileName);
					log.Error(msg, e);
				}
			}
		}

		#endregion

		#region IProcessor Members

		public string Name
		{
			get { return "EntryEventSearch"; }
		}

		#endregion

		#endregion
	}

}

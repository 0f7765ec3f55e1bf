/*
 * Processes one queued CTe consult request and turns it into follow-up integration processes.
 * Process throttles each processor DTO to one consult run per 30 seconds and re-queues it
 * otherwise. Consult loads the request XML, reads the document key and an optional tpConsulta
 * route tag, then dispatches. Most routes only pick a ProcessorEnum and hand it to
 * CreateIntegrationProcessAndFinalizeProcess; the base routes choose that kind from the document's
 * stored statuses and events. Only the ConsultAndSaveResultDocumentStatusAndEvents route calls the
 * state web service directly and stores the corrected response on the pending SefazStatusConsult
 * record. All routes share the processor field, which Process sets, so Process must run before
 * Consult.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.ConsultCte;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Pool;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Services;
using JalvaTec.eForms.New.Core.Business.Impl.Services.Consult;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.Business.TransactionScopeHandle;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.ICTeServices.Business;
using JalvaTec.eForms.New.ICTeServices.Exceptions;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.CTeServices.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using JalvaTec.eForms.New.Core.Manager.Frame;
using JalvaTec.eForms.New.Core.Util;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
	/*
		Consultas disponíveis na implementação:
			Por padrão, se o tipo de consulta não está marcada na mensagem a consulta será na SEFAZ. Porém, ao definir os tipo pela TAG tpConsulta,
			podem ser usada as consultas:
				0	tpConsulta_Sefaz - Somente consulta na Sefaz
				1	tpConsulta_Interna - Somente consulta pela base do Connector
				2	tpConsulta_Sefaz_Apenas_Eventos - Somente gera processo de consulta de eventos pelo WS da SEFAZ
				3	tpConsulta_Interna_Apenas_Cancelados - Somente gera processo de para consulta de somente documentos canceslamento na base de processamento
				4	tpConsulta_Sefaz_E_Sefaz_Apenas_Eventos - Gera processo de consulta pelo WS da SEFAZ e gera processo de consulta de eventos pelo WS da SEFAZ
				5	tpConsulta_Interna_E_Interna_Apenas_Cancelados - Gera processo de para consulta na base do Connector e gera processo de consulta de somente documentos canceslamento na base do Connector
				11	tpConsulta_Sefaz_Em_Ambiente_Su_Somente_Processo - Somente Gera processo de consulta pelo WS da SEFAZ pelo Ambiente Su.
	 */
	public class CTeConsultProcessor : AbstractConsultProcessor
	{
		/// <summary>
		/// Cast from the base _processorDTO at the start of Process; every other method reads it,
		/// so none of them can run before Process has assigned it.
		/// </summary>
		private CTeProcessorDTO processor;
		private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.Consult);
        /// <summary>
        /// Helper through which every route creates the follow-up integration process and finalizes
        /// the current one.
        /// </summary>
        private IProcessorHelperCTe _processorHelperCTe = null;

		public CTeConsultProcessor(ProcessorDTO processorVO)
			: base(processorVO) { }

		/// <summary>
		/// Runs the consult only if more than 30 seconds have passed since LastExecution; otherwise
		/// the processor goes back to the end of the queue. For example, a stamp 10 seconds old
		/// gives TotalSeconds 10 and a re-enqueue, while one 31 seconds old stamps the current time
		/// and consults. Only DatabaseException is caught; other exceptions leave this method.
		/// </summary>
		public override void Process()
        {

			try
			{

				processor = (CTeProcessorDTO)_processorDTO;

				// Consult works on eConsultXml so that stripping the tpConsulta tag later does not
				// alter eXml.
				processor.eConsultXml = processor.eXml;

				TimeSpan difference = DateTime.Now.Subtract(processor.LastExecution);

				if (difference.TotalSeconds > 30)
				{
					// The stamp is set before Consult runs, so a consult that throws still counts
					// toward the 30-second window.
					processor.LastExecution = DateTime.Now;
					Consult();
				}
				else
				{
					processor.QueueManager.Enqueue(this);
				}
			}
			catch (DatabaseException ex)
			{
				// The database error is kept on ProcessorData, and the processor is put at the top
				// of the queue so it is retried before newer work.
				ProcessorData.DBException = ex;
				ProcessorData.QueueManager.EnqueueOnTop(this);
			}
		}

		public override void Consult()
		{
			// With an empty request text, the legacy document is reloaded from the stored process
			// data, and both XML fields are kept in sync.
			if (string.IsNullOrEmpty(processor.eConsultXml))
			{
				processor.eXml = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessID).ProcessData.DocumentLegacy);
				processor.eConsultXml = processor.eXml;
			}

			// Parsing throws on malformed XML; Consult has no catch, so the exception goes back to
			// Process.
			XDocument cteDoc = XDocument.Parse(processor.eConsultXml);

			// The key is read from the chCTe element only when the DTO carries none, so a key
			// already on the DTO takes precedence over the message.
			if (string.IsNullOrEmpty(processor.DocumentKey))
				processor.DocumentKey = cteDoc.FindElement("chCTe").ValueOrDefault();

			//Se o XML possuir uma TAG de tipo de consulta, busco
			CTeConsultTypeEnum tpConsulta = CTeConsultTypeEnum.WebService;
			// A plain substring test decides whether the tag is looked up at all; without it the
			// route stays WebService.
			if (processor.eConsultXml.Contains("tpConsulta"))
			{
				int consultType = 0;
				// Six route values are always accepted.
				// ConsultAndSaveResultDocumentStatusAndEvents is accepted only in a central
				// ambient. Any other value, including non-numeric text, marks the process as Error
				// and returns without creating an integration process.
				if (int.TryParse(cteDoc.FindElement("tpConsulta").ValueOrDefault(), out consultType)
					&& (consultType.IsIn((int)CTeConsultTypeEnum.WebService, (int)CTeConsultTypeEnum.ProcessBase, (int)CTeConsultTypeEnum.WebServiceOnlyEvents, (int)CTeConsultTypeEnum.ProcessBaseOnlyEvents, (int)CTeConsultTypeEnum.WebServiceIntegrateStatus, (int)CTeConsultTypeEnum.ProcessBaseIntegrateStatus) ||
					 (consultType == (int)CTeConsultTypeEnum.ConsultAndSaveResultDocumentStatusAndEvents && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)))
				{
					tpConsulta = (CTeConsultTypeEnum)consultType;
				}
				else
				{
					_log.DebugFormat($"Tipo de consulta inválido para consultas de CTe.");
					_databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum.Error));
					return;
				}

				// The tag is removed by exact text match on the parsed number. For example,
				// "<tpConsulta>4</tpConsulta>" is removed, but "<tpConsulta>04</tpConsulta>"
				// parses to 4 and is left in place. The document is then re-parsed from the edited
				// text.
				processor.eConsultXml = processor.eConsultXml.Replace($"<tpConsulta>{consultType}</tpConsulta>", "");
				cteDoc = XDocument.Parse(processor.eConsultXml);
			}

			// The log document is looked up by job Id and the raw DTO key, not the "CTe"-prefixed
			// key built below. The lookup is skipped when an Id is already known.
			if (processor.LogDocID < 1)
			{
				LogDocumentVO log2 = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(processor.TorrelioJob.Id, processor.DocumentKey));
				if (log2 != null)
					processor.LogDocID = log2.Id;
			}

			// Whatever RemoveDocumentKeyPrefix strips is replaced by "CTe". This prefixed form is
			// what the route methods log and what the web-service call slices for the state code.
			string documentKey = "CTe" + processor.DocumentKey.RemoveDocumentKeyPrefix();

			// Combined routes run their two steps in order: web service then web-service events,
			// or base then base events. Each step creates its own integration process.
			switch (tpConsulta)
			{
				case CTeConsultTypeEnum.WebService:
					ConsultWebService(documentKey);
					break;
				case CTeConsultTypeEnum.ProcessBase:
					ConsultProcessBase(documentKey);
					break;
				case CTeConsultTypeEnum.WebServiceOnlyEvents:
					ConsultWebServiceOnlyEvents(documentKey);
					break;
				case CTeConsultTypeEnum.ProcessBaseOnlyEvents:
					ConsultProcessBaseOnlyEvents(documentKey, true);
					break;
				case CTeConsultTypeEnum.WebServiceIntegrateStatus:
					ConsultWebService(documentKey);
					ConsultWebServiceOnlyEvents(documentKey);
					break;
				case CTeConsultTypeEnum.ProcessBaseIntegrateStatus:
					ConsultProcessBase(documentKey);
					ConsultProcessBaseOnlyEvents(documentKey, true);
					break;
				case CTeConsultTypeEnum.ConsultAndSaveResultDocumentStatusAndEvents:
					ConsultWebServiceAndSaveResult(tpConsulta, documentKey);
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// Finds the pending SefazStatusConsult record by raw key and queries the web service. It
		/// rewrites the event Ids, stores the response with Finished status and marks the process
		/// Processed. On any exception it logs the error; in a central ambient with a log document
		/// it also adds a waiting/retry message. The catch leaves the process status untouched.
		/// </summary>
		private void ConsultWebServiceAndSaveResult(CTeConsultTypeEnum consultType, string documentKey)
		{
			LogDocumentVO logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(processor.TorrelioJob.Id, documentKey));
			ProcessVO process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessID));

			try
			{
				var consultProcessor = _servicesPool.SefazStatusConsultService.FindRegisterPendingConsultByKey(processor.DocumentKey);
				string retConsult = Consult(documentKey, consultProcessor);

				XDocument retEventoDoc = XDocument.Parse(retConsult);
				var retEventos = retEventoDoc.FindElements("retEvento").ToList();

				foreach (var retEvento in retEventos)
				{
					var infEventoXmlItem = retEvento.FindChild("infEvento");
					// An infEvento whose Id is not exactly 17 characters gets "ID" plus the
					// protocol number. For example, nProt "123456789012345" gives
					// "ID123456789012345". A missing Id attribute throws and lands in the catch
					// below.
					if (infEventoXmlItem.Attribute("Id").Value.Length != 17)
					{
						string nProt = retEvento.FindChild("nProt").Value;
						infEventoXmlItem.SetAttributeValue("Id", "ID" + nProt);
					}
				}

				// The corrected document is serialized again so the stored RetXml carries the
				// rewritten Ids.
				var retEventoCorrig = retEventoDoc.ToString();

				consultProcessor.RetXml = retEventoCorrig;
				consultProcessor.Status = (short)JalvaTec.eForms.Services.Business.SefazStatusConsult.SefazStatusConsultEnum.Finished;
				_databaseFacade.InvokeSingleMethod(() => _servicesPool.SefazStatusConsultService.Update(consultProcessor));

				if (logDocument != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
					_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Core.Business.Model.Enum.MessageKindEnum.Geral, StatusMessages.Erro, JalvaTec.eFormsMessages.Messages.ErroComunicacaoWebServiceConsulta.GetHashCode()));

				// Processed is set only after the consult record is saved.
				_databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
			}
			catch (Exception ex)
			{
				_log.Error(string.Format("Erro ao processar o pedido de consulta do tipo {0} ID {1} para o documento {2}. Ex: {3}.", consultType.GetHashCode(), processor.ProcessID, documentKey, ex.Message));

				if (logDocument != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
					_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Core.Business.Model.Enum.MessageKindEnum.Geral, StatusMessages.Aguardando,JalvaTec.eFormsMessages.Messages.TentandoComunicarNovamente.GetHashCode()));
			}
		}

		/// <summary>
		/// Casts the job and output connection to their CTe types, which throws if they are of
		/// another kind. It takes the state code from the two characters after the "CTe" prefix, so
		/// "CTe35…" gives "35". It then builds the request with ChangeXmlNodeConsult, opens a
		/// synchronous state client with the job's certificate, sends the request, and logs and
		/// returns the raw response.
		/// </summary>
		private string Consult(string key, SefazStatusConsultVO consult)
		{
			IXmlHelperCTe xmlHelper = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
			TorrelioCteJobVO _job = (TorrelioCteJobVO)processor.TorrelioJob;
			CteConnectionVO _conn = (CteConnectionVO)processor.OutputConnection;

			string retorno = string.Empty;
			string uf = key.Substring(3, 2);
			var consultaResult = WSCTeManager.ChangeXmlNodeConsult(key, _conn);

			var wsClientS = WSCTeManager.GetStateWsConsultaSynchronous(_conn, _job.CertficateName, uf);
			retorno = WSCTeManager.getRecepcaoConsultWSV4(wsClientS, _conn, consultaResult);

			_log.Debug("Retorno da consulta da chave " + key + ": " + retorno + ".");

			return retorno;
		}

		/// <summary>
		/// With no log document, a fixed processor kind is used. Otherwise it fetches the
		/// document's events filtered by the single type code 135. An empty list uses another fixed
		/// kind; otherwise one integration process is created per event, passing that event's
		/// ProcessDataId. Both callers pass true, so cancellation events are never skipped.
		/// </summary>
		private void ConsultProcessBaseOnlyEvents(string documentKey, bool integrateEventCanc)
		{

			_log.DebugFormat("Consultando eventos do documento {0} na base do Connector", documentKey);

			if (processor.LogDocID < 1)
			{
				_log.DebugFormat("Documento {0} não consta na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageCommunicationAutorizadaHavEvento, processor); //123
				return;
			}

			IList<EventVO> eventList = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.FindEventByLog(processor.LogDocID, new int[] { 135 } ));
			
			if (eventList.Count == 0)
			{
				_log.DebugFormat("Documento {0} sem eventos vinculados", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageCommunicationAutorizadaSemEvento, processor);//126
			}
			else
			{

				for (int i = 0; i < eventList.Count; i++)
				{
					EventEnum eventType = eventList[i].TpEvento;

					//Se desabilitada a integração do evento de cancelamento, ignora o evento
					if (!integrateEventCanc && eventType == EventEnum.CTeCanc)
						continue;

					_log.DebugFormat("Criando processo de integração para o evento de {0} do documento {1}", eventType, documentKey);
					// Cancellation events use kind 81 when the job setting
					// IntegrateCancEventsAsCanc is on; all other cases use 125.
					ProcessorEnum procType = (ProcessorEnum)(processor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc && eventType == EventEnum.CTeCanc ? 81 : 125);//81
					_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(procType, null, processor, eventList[i].ProcessDataId);
				}
			}
		}

		/// <summary>
		/// No web service is called here; only the integration process of kind 124 is created.
		/// </summary>
		private void ConsultWebServiceOnlyEvents(string documentKey)
		{
			_log.DebugFormat("Criando processo de integração para consulta no WS da SEFAZ para documento {0}", documentKey);
			_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageComSuEvento, processor); //124
		}

		/// <summary>
		/// Checks the stored statuses in priority order: cancelled, authorized, nullified,
		/// forbidden. The first status that also has a matching process decides the kind and
		/// returns. A status without a process falls through to the next check. After that come the
		/// pending states from the log document, then the numeric status codes.
		/// </summary>
		private void ConsultProcessBase(string documentKey)
		{
			_log.DebugFormat("Consultando documento {0} na base do Connector", documentKey);

			if (processor.LogDocID < 1)
			{
				_log.DebugFormat("Documento {0} não consta na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultaDocumentMessageNaoEncontrado, processor);
				return;
			}

			bool hasCanceled = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Cancelled));

			if (hasCanceled)
			{
				ProcessVO cancelProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(processor.LogDocID, LogDocumentStatusEnum.Cancelled));

				if (cancelProcess != null)
				{
					// The process data is loaded separately when the process was fetched without
					// it but has a positive Id.
					if (cancelProcess.ProcessData == null && cancelProcess.Id > 0)
					{
						cancelProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(cancelProcess.ProcessDataId));
					}

					_log.DebugFormat("Documento {0} cancelado na base de processamento", documentKey);
					ProcessorEnum procType = (ProcessorEnum)(processor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? 81 : 133);

					// An inutilization process overrides the kind picked from the job setting.
					if (cancelProcess.Kind == Core.Business.Model.Enum.ProcessorEnum.CTeInutilizacao)
						procType = ProcessorEnum.ConsultaDocumentMessageCancelamentoInut;

					_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(procType, cancelProcess, processor);//81 133

					return;
				}
			}

			if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized)))
			{
				ProcessVO authProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(processor.LogDocID, LogDocumentStatusEnum.Authorized));

				if (authProcess != null)
				{
					_log.DebugFormat("Documento {0} autorizado na base de processamento", documentKey);
					_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageAutorizado, authProcess, processor);//62
					return;
				}
			}

			if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Nullify)))
			{
				ProcessVO utilizedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(processor.LogDocID, LogDocumentStatusEnum.Nullify));

				if (utilizedProcess != null)
				{
					_log.DebugFormat("Documento {0} inutilizado na base de processamento", documentKey);
					// The kind follows the stored process Kind: 97 for CTeInutilizacao, otherwise
					// 96.
					ProcessorEnum procType = (utilizedProcess.Kind == Core.Business.Model.Enum.ProcessorEnum.CTeInutilizacao ? ProcessorEnum.ConsultaDocumentMessageInutilizado : ProcessorEnum.ConsultaDocumentMessageInutilizadoNFe);//97 96

					_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(procType, utilizedProcess, processor);
					return;
				}
			}

			if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Forbidden)))
			{
				ProcessVO deniedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(processor.LogDocID, LogDocumentStatusEnum.Forbidden));

				if (deniedProcess != null)
				{
					_log.DebugFormat("Documento {0} denegado na base de processamento", documentKey);
					_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageDenegada, deniedProcess, processor);//66
					return;
				}
			}

			LogDocumentVO logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(processor.LogDocID));

			// The stored DocumentStatus is read through the pending-status enum; only SendPending
			// and ReceivePending are handled directly.
			LogDocumentPendingStatusEnum logDocumentStatus = (LogDocumentPendingStatusEnum)logDocument.DocumentStatus;

			if (logDocumentStatus == LogDocumentPendingStatusEnum.SendPending)
			{
				_log.DebugFormat("Documento {0} pendente de envio na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessagePendenteEnvio, processor);//77
			}
			else if (logDocumentStatus == LogDocumentPendingStatusEnum.ReceivePending)
			{
				_log.DebugFormat("Documento {0} pendente de retorno na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessagePendenteRetorno, processor); //78
			}
			else if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, (LogDocumentStatusEnum)37)))
			{
				_log.DebugFormat("Documento {0} com envio abortado na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageEnvioAbortado, processor);//72
			}
			else if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, (LogDocumentStatusEnum)36)))
			{
				_log.DebugFormat("Documento {0} com retorno abortado na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageRetornoCEnvioAbortadoDB, processor);//73
			}
			else if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, (LogDocumentStatusEnum)2)))
			{
				_log.DebugFormat("Documento {0} rejeitado na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageRejeitada, processor);//63
			}
			else if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, (LogDocumentStatusEnum)26)))
			{
				_log.DebugFormat("Documento {0} rejeitado por duplicidade na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageRetornoDuplicidadeDB, processor);//65
			}
			else if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, (LogDocumentStatusEnum)9)))
			{
				_log.DebugFormat("Documento {0} rejeitado por falha de schema na base de processamento", documentKey);
				_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageRetornoFalhaSchemaDB, processor);//64
			}
			else
				_log.DebugFormat("Não foi possível gerar integração para o documento {0} pois seu status não foi identificado.", documentKey);
		}

		/// <summary>
		/// No web service is called here; only the integration process of kind 95 is created.
		/// </summary>
		private void ConsultWebService(string documentKey)
		{
			_log.DebugFormat("Criando processo de integração para consulta no WS da SEFAZ para documento {0}", documentKey);
			_processorHelperCTe.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.ConsultDocumentMessageNoVersao400, processor); //95
		}

		/// <summary>
		/// Fixed identifier of this processor kind.
		/// </summary>
		public override string Name
		{
			get { return "CTeConsult"; }
		}
	}
}

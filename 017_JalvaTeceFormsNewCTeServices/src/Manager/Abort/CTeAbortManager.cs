/*
 * Aborts the send or return processing of one CT-e document and decides what happens next. Abort
 * builds an in-memory ProcessVO with FillProcessVo and loads the log document. It then takes one
 * of three paths: reject the abort under the EPEC or SVC rules, run a forced automation stored
 * with an earlier CteAbort process, or apply the job's configured nullify, cancel/nullify and
 * contingency automation. The helpers write log messages, statuses and AutomateVO rows through
 * _databaseAccessFacade and _pool, and may start new processors. When no exception escapes, the
 * log document status becomes 2 and any pending abort request for it is removed.
 */
using System;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abort;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;

namespace JalvaTec.eForms.New.CTeServices.Manager.Abort
{
	/// <summary>
	/// CT-e version of AbortManager.Abort. The members not declared here (_databaseAccessFacade,
	/// _pool, _integrationHelper, CreateNewProcessors, CreateERPIntegrationProcess) are used
	/// unqualified, so they come from the base class.
	/// </summary>
	public class CTeAbortManager : AbortManager
	{
		/// <summary>
		/// Only RejectDocument reads this field, to build the statistics item for a rejected
		/// document; nothing in this class assigns it.
		/// </summary>
		private IStatisticsHelperCTe _statisticsHelperCTe = null;

		/// <summary>
		/// Builds a nullify request for the document's own number, signs it with the job
		/// certificate and hands the signed XML to the base class as a new CteNullify processor.
		/// </summary>
		private void CreateNullifyProcess(IProcessor baseProcessor)
		{
			var xmlHelperCTe = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");

			// Takes nine characters from index 25 of the access key, which in the 44-digit CT-e
			// key layout is the document number. A key shorter than 34 characters makes Substring
			// throw, and Abort's general catch turns that into a false result.
			var number = baseProcessor.ProcessorData.DocumentKey.Substring(25, 9);
			var id = string.Empty;
			var id2 = xmlHelperCTe.GetInutIDCTe(baseProcessor.ProcessorData.DocumentKey, number, number);

			// The output connection is cast to CteConnectionVO and the job to
			// TorrelioEletronicJobVO; an InvalidCastException surfaces through Abort's catch.
			// Signing must come after creation because SignXML receives the created XML string.
			id = xmlHelperCTe.CreateXmlInutCTe((CteConnectionVO)baseProcessor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection, baseProcessor.ProcessorData.DocumentKey, id2, "Inutilizar numeracao");
			id = xmlHelperCTe.SignXML(id, ((TorrelioEletronicJobVO)baseProcessor.ProcessorData.TorrelioJob).CertficateName, false, xmlHelperCTe.SignXmlNullifyCTe);
			base.CreateNewProcessors(baseProcessor, id, ProcessorEnum.CteNullify);
		}

		/// <summary>
		/// Unlike the nullify path, the cancel/nullify XML is passed to the new CteCanInu processor
		/// without being signed here.
		/// </summary>
		private void CreateCanInuProcess(IProcessor baseProcessor)
		{
			var xmlHelperCTe = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");

			var id = xmlHelperCTe.CreateXmlCanInuCTe(baseProcessor.ProcessorData.DocumentKey, "Cancelar numeracao", "Inutilizar numeracao");
			base.CreateNewProcessors(baseProcessor, id, ProcessorEnum.CteCanInu);
		}

		/// <summary>
		/// Returns true when the abort path finished, including when the abort was turned into a
		/// rejection. Returns false when an exception was caught inside the try block.
		/// </summary>
		public override bool Abort(IProcessor processor, ProcessorEnum processorType)
		{
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.Abort);
			logger.DebugFormat("Iniciando o procedimento de Abort do processo de {0} do documento {1}", (object)processorType.ToString(), (object)processor.ProcessorData.DocumentKey);
			// Built from the processor data alone, with no database read; FillProcessVo shows
			// which fields are filled.
			ProcessVO process = FillProcessVo(processor);
			TorrelioCteJobVO torrelioCteJobVO = (TorrelioCteJobVO)processor.ProcessorData.TorrelioJob;
			// Clears UseFSDA on the job's shared config object when the output connection's Uf is
			// not 31, so every later UseFSDA check in this call reads false. This runs before the
			// try block, so an exception here propagates to the caller instead of returning false.
			if (torrelioCteJobVO.JobConfigXmlObject.Fields.UseFSDA && (((EletronicOutputConnectionVO)(torrelioCteJobVO.TorrelioLinkComponent.OutputConnection as CteConnectionVO)).Uf != 31))
			{
				torrelioCteJobVO.JobConfigXmlObject.Fields.UseFSDA = false;
			}
			try
			{
				LogDocumentVO logDocument = _databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => _pool.LogDocumentService.FindLogDocumentByLogDocId(processor.ProcessorData.LogDocID));
				// A non-numeric tpCTe makes int.Parse throw, and the general catch returns false
				// before any status is written.
				CTeTypeEnum cTeTypeEnum = (CTeTypeEnum)int.Parse(XDocument.Parse(processor.ProcessorData.eXml).FindElement("tpCTe").ValueOrDefault());
				// Only NORMAL and SUBSTITUTO count as eligible here; every other tpCTe value
				// leaves normalOrSubstitute false and can lead to rejection in the two branches below.
				bool normalOrSubstitute = cTeTypeEnum.IsEqualsAny(CTeTypeEnum.Normal, CTeTypeEnum.Substituto);
				// First rejection rule, only for send aborts. Example: TpEmis "1", tpCTe neither
				// Normal nor Substituto, UseEPEC and AutomateContingencyDocumentsGenerationSend
				// true, and UseSVC, AutomateNullify and AutomateContingDocGenEpec all false gives
				// a rejection with cstat 720.
				if ((processor.ProcessorData.TpEmis == "1" && !normalOrSubstitute) && torrelioCteJobVO.JobConfigXmlObject.Fields.UseEPEC && torrelioCteJobVO.AutomateContingencyDocumentsGenerationSend
					&& !torrelioCteJobVO.JobConfigXmlObject.Fields.UseSVC && !torrelioCteJobVO.AutomateNullify && !torrelioCteJobVO.JobConfigXmlObject.Fields.AutomateContingDocGenEpec
					&& (processorType == ProcessorEnum.CteSend))
				{
					logger.DebugFormat("O documento {0} não pode ser automatizado para EPEC porque o tpCTe é diferente de 0. O documento receberá status de rejeitado.", processor.ProcessorData.DocumentKey);
					// Both rejection branches run the same order: mark the process as Error, send
					// an ERP integration with false, then record the rejection.
					process.ProcessStatus = ProcessStatusEnum.Error;
					_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
					base.CreateERPIntegrationProcess(processor.ProcessorData, processorType, false);
					RejectDocument(process, logDocument, processor, processorType, 720, Messages.DocNaoAutomatizadoParaEpecPorTpCTeDiferenteDeZero);
				}
				else
				if ((processor.ProcessorData.TpEmis.IsEqualsAny(new string[] { "1", "4" }) && !normalOrSubstitute)
					&& torrelioCteJobVO.AutomateContingencyDocumentsGenerationSend && torrelioCteJobVO.JobConfigXmlObject.Fields.UseSVC
					&& (!torrelioCteJobVO.AutomateNullify || !processor.ProcessorData.TpEmis.Equals("1"))
					&& (!torrelioCteJobVO.JobConfigXmlObject.Fields.AutomateNullifyEPEC || !processor.ProcessorData.TpEmis.Equals("4"))
					&& !torrelioCteJobVO.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC
					&& (processorType == ProcessorEnum.CteSend))
				{
					// Reached through the second rejection rule: a send abort, TpEmis "1" or "4",
					// a type other than Normal or Substituto, SVC contingency automation on, and
					// neither nullify automation for that TpEmis nor
					// AutomateContingencyDocumentsGenerationSendSVC on. When EPEC is also enabled
					// for TpEmis "1", an extra EPEC error message is logged first.
					if (torrelioCteJobVO.JobConfigXmlObject.Fields.UseEPEC && processor.ProcessorData.TpEmis.Equals("1") && !normalOrSubstitute)
					{
						logger.DebugFormat("O documento {0} não pode ser automatizado para EPEC porque o tpCTe é diferente de 0.", processor.ProcessorData.DocumentKey);
						// For an enum, GetHashCode gives its underlying integer value, which is
						// passed here as the message code; the same pattern is used throughout.
						_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, Messages.DocNaoAutomatizadoParaEpecPorTpCTeDiferenteDeZero.GetHashCode(), null));
					}
					logger.DebugFormat("O documento {0} não pode ser automatizado para SVC porque o tpCTe é diferente de 0. O documento receberá status de rejeitado.", processor.ProcessorData.DocumentKey);
					process.ProcessStatus = ProcessStatusEnum.Error;
					_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
					base.CreateERPIntegrationProcess(processor.ProcessorData, processorType, false);
					// Same rejection sequence as the EPEC branch, but with cstat 517 and the SVC
					// message.
					RejectDocument(process, logDocument, processor, processorType, 517, Messages.DocNaoAutomatizadoParaSvcPorTpCTeDiferenteDeZero);
				}
				else
				{
					// ERP integration is sent with true here, unlike the false sent by the two
					// rejection branches.
					base.CreateERPIntegrationProcess(processor.ProcessorData, processorType, true);
					string xml = string.Empty;
					string text = string.Empty;
					short num = 0;
					// An earlier CteAbort process for the same log document can carry a forced
					// automation request in its stored DocumentLegacy XML.
					ProcessVO processVO = _databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => _pool.ProcessService.GetProcess(process.LogDocId, ProcessorEnum.CteAbort));
					if (processVO != null)
					{
						// This lookup calls the service directly instead of going through
						// _databaseAccessFacade like the other reads.
						processVO.ProcessData = _pool.ProcessDataService.GetById(processVO.ProcessDataId);
						xml = processVO.ProcessData.DocumentLegacy;
						// When forceAutomateType is missing, the null-conditional gives null and
						// Convert.ToInt16 returns 0, which selects the configured path below. A
						// non-numeric value throws FormatException and Abort returns false.
						num = Convert.ToInt16(XDocument.Parse(xml).FindElement("forceAutomateType")?.ValueOrDefault());
						text = XDocument.Parse(xml).FindElement("xJust")?.ValueOrDefault();
					}
					// No stored request or a type of 0 uses the job's configured automation.
					// Return aborts are skipped when the environment is central, yet the document
					// still gets status 2 below.
					if (string.IsNullOrEmpty(xml) || num == 0)
					{
						if (processorType == ProcessorEnum.CteSend)
						{
							AbortCTeSendDocuments(processor, logger, process, torrelioCteJobVO, logDocument);
						}
						else
						if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
							AbortCTeReturnDocuments(processor, logger, process, torrelioCteJobVO, logDocument);
					}
					else
					{
						// Errors in the forced path are logged and swallowed, so Abort still
						// updates the log document and returns true.
						try
						{
							logger.Debug(string.Format("Criando contingência do tipo {0} com base no pedido de aborte do documento {1}", num, processor.ProcessorData.DocumentKey));
							if (processorType == ProcessorEnum.CteSend)
							{
								ForceAbortCTeSendDocument(processor, process, logDocument, num, text);
							}
							else
							{
								ForceAbortCTeReturnDocument(processor, process, logDocument, num, text);
							}
						}
						catch (Exception e)
						{
							logger.Error("Erro ao criar contingência forçada do pedido de aborte do documento " + processor.ProcessorData.DocumentKey + ". Detalhes: " + e.Message);
						}
					}
				}
				// Written on every path that reaches this point, whether the abort was rejected,
				// forced or configured.
				logDocument.DocumentStatus = 2;
				_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));
				// The request is removed only if the manager still holds one for this log document
				// id.
				IAbortRequestsManager abortRequestsManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
				if (abortRequestsManager.ContainsDocument(logDocument.Id))
				{
					abortRequestsManager.RemoveAbortRequest(logDocument.Id);
				}
				logger.DebugFormat("Abort do processo de {0} do documento {1} finalizado",  (object)processorType.ToString(), (object)processor.ProcessorData.DocumentKey);
				return true;
			}
			catch (OperationCanceledException)
			{
				// Signing in CreateNullifyProcess is one source of this cancellation. An
				// integration process of type Unknown with status NotProcessed is created, and the
				// log document status and the abort request are left unchanged.
				logger.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processor.ProcessorData.ProcessID);
				_integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.Unknown, null, ProcessStatusEnum.NotProcessed);

				return false;
			}
			catch (Exception exception)
			{
				// Any other failure is only logged, and the document status and the abort request
				// are again left unchanged.
				logger.ErrorFormat("Erro ao executar o procedimento de Abort do processo de {0} do documento {1} - Detalhes: {2}", processorType.ToString(), processor.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(exception));
				return false;
			}
		}

		/// <summary>
		/// Records the automatic contingency message and the ForceAbortAutomate status, then
		/// creates one AutomateVO with the forced type and justification. KeepNumericValues is
		/// false in both branches, so TpEmis "7"/"8" and other values produce the same record. The
		/// process status is not changed here.
		/// </summary>
		private void ForceAbortCTeReturnDocument(IProcessor processor, ProcessVO process, LogDocumentVO logDocument, short automateType, string xJust)
		{
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.AutomaticContingency.GetHashCode(), null));
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, new int?(LogDocumentStatusEnum.ForceAbortAutomate.GetHashCode()), LogDocumentStatusEnum.ForceAbortAutomate));
			if (processor.ProcessorData.TpEmis.IsIn("7", "8"))
			{
				AutomateVO automate = new AutomateVO()
				{
					Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
					ProcessData = process.ProcessData,
					KeepNumericValues = false,
					Type = automateType,
					xJust = xJust
				};
				_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
			}
			else
			{
				AutomateVO automate = new AutomateVO()
				{
					Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
					ProcessData = process.ProcessData,
					KeepNumericValues = false,
					Type = automateType,
					xJust = xJust
				};
				_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
			}
		}

		/// <summary>
		/// Records the send-aborted message and the ForceAbortAbortError status, then creates one
		/// AutomateVO with the forced type and justification and with KeepNumericValues true in all
		/// cases. Only TpEmis "4" adds the EPEC check afterwards.
		/// </summary>
		private void ForceAbortCTeSendDocument(IProcessor processor, ProcessVO process, LogDocumentVO logDocument, short automateType, string xJust)
		{
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.ProcessoDeEnvioAbortado.GetHashCode(), null));
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, new int?(LogDocumentStatusEnum.ForceAbortAbortError.GetHashCode()), LogDocumentStatusEnum.ForceAbortAbortError));
			switch (processor.ProcessorData.TpEmis)
			{
				case "4":
					{
						AutomateVO automate = new AutomateVO()
						{
							Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
							ProcessData = process.ProcessData,
							KeepNumericValues = true,
							Type = automateType,
							xJust = xJust
						};
						_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
						// If EPEC was never authorized for this log document, the EPEC-aborted
						// message and the rejected, original-situation-maintained status are
						// added.
						if (!_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized)))
						{
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.EPECAborted.GetHashCode(), null));
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, new int?(LogDocumentStatusEnum.DocumentRejectedOriginalSituationMaintained.GetHashCode()), LogDocumentStatusEnum.DocumentRejectedOriginalSituationMaintained));
						}
						break;
					}
				case "7":
				case "8":
					{
						AutomateVO automate = new AutomateVO()
						{
							Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
							ProcessData = process.ProcessData,
							KeepNumericValues = true,
							Type = automateType,
							xJust = xJust
						};
						_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
						break;
					}
				default:
					{
						AutomateVO automate = new AutomateVO()
						{
							Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
							ProcessData = process.ProcessData,
							KeepNumericValues = true,
							Type = automateType,
							xJust = xJust
						};
						_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
						break;
					}
			}
			// Marked Processed only after the automation rows exist; an exception from an earlier
			// step leaves the status unchanged.
			process.ProcessStatus = ProcessStatusEnum.Processed;
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
		}

		/// <summary>
		/// Configured return-abort path. SVC emissions (TpEmis "7"/"8") read the SVC-specific
		/// config flags, and all other values read the job-level flags. The AutomateVO gets no Type
		/// or xJust, and the process status is not updated here.
		/// </summary>
		private void AbortCTeReturnDocuments(
			IProcessor processor,
			ILog log,
			ProcessVO process,
			TorrelioCteJobVO job,
			LogDocumentVO logDocument)
		{
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.AutomaticContingency.GetHashCode(), null));
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, new int?(LogDocumentStatusEnum.ForceAbortAutomate.GetHashCode()), LogDocumentStatusEnum.ForceAbortAutomate));
			if (processor.ProcessorData.TpEmis.IsIn("7", "8"))
			{
				if (job.JobConfigXmlObject.Fields.AutomateCanInuSVC)
				{
					log.DebugFormat("Criando processo de cancelamento/inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
					CreateCanInuProcess(processor);
				}
				// Automation is created only when UseOffline is on, or when both
				// AutomateContingencyDocumentsGenerationReturnSVC and UseFSDA are on. Example: the
				// SVC return flag on with UseFSDA and UseOffline off returns without automation;
				// the cancel/nullify process may already have been created.
				if ((!job.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC || !job.JobConfigXmlObject.Fields.UseFSDA) && !job.JobConfigXmlObject.Fields.UseOffline)
					return;

				AutomateVO automate = new AutomateVO()
				{
					Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
					ProcessData = process.ProcessData,
					KeepNumericValues = false
				};
				_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
			}
			else
			{
				if (job.AutomateCanInu)
				{
					log.DebugFormat("Criando processo de cancelamento/inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
					CreateCanInuProcess(processor);
				}
				// Automation needs AutomateContingencyDocumentsGenerationReturn plus at least one
				// of UseEPEC, UseSVC, UseFSDA or UseOffline; otherwise the method returns after
				// the optional cancel/nullify step.
				if (!job.AutomateContingencyDocumentsGenerationReturn || ((!job.JobConfigXmlObject.Fields.UseEPEC && !job.JobConfigXmlObject.Fields.UseSVC && !job.JobConfigXmlObject.Fields.UseFSDA) && !job.JobConfigXmlObject.Fields.UseOffline))
					return;

				AutomateVO automate = new AutomateVO()
				{
					Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
					ProcessData = process.ProcessData,
					KeepNumericValues = false
				};
				_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
			}
		}

		/// <summary>
		/// Configured send-abort path, with one case per emission group: "4" (EPEC), "7"/"8" (SVC)
		/// and all other values. Each case may create a nullify process and an AutomateVO whose
		/// KeepNumericValues comes from that group's reuse flag. The process is then marked
		/// Processed.
		/// </summary>
		private void AbortCTeSendDocuments(
			IProcessor processor,
			ILog log,
			ProcessVO process,
			TorrelioCteJobVO job,
			LogDocumentVO logDocument)
		{
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.ProcessoDeEnvioAbortado.GetHashCode(), null));
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, new int?(LogDocumentStatusEnum.ForceAbortAbortError.GetHashCode()), LogDocumentStatusEnum.ForceAbortAbortError));
			// When the relevant connection's ConnectionCte400 flag is set, nullify creation is
			// skipped and only logged. A missing SVC connection counts as false, so for TpEmis
			// "7"/"8" nullify is then allowed.
			bool connectionCte400 = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
			bool svcConnectionCte400 = job.SVCConnection != null && job.SVCConnection.ConnectionCte400;
			switch (processor.ProcessorData.TpEmis)
			{
				// EPEC emission: nullify depends on AutomateNullifyEPEC and the main connection's
				// flag.
				case "4":
					{
						if (job.JobConfigXmlObject.Fields.AutomateNullifyEPEC)
						{
							if (!connectionCte400)
							{
								log.DebugFormat("Criando processo de Inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
								CreateNullifyProcess(processor);
							}
							else
							{
								log.DebugFormat("Não sera criado processo de Inutilização para o documento {0}, envio foi desativado para o cabeçalho {1}", processor.ProcessorData.DocumentKey, connectionCte400);
							}
						}
						// Needs AutomateContingDocGenEpec and at least one other mode (SVC, FSDA
						// or offline) to fall back to.
						if (job.JobConfigXmlObject.Fields.AutomateContingDocGenEpec && ((job.JobConfigXmlObject.Fields.UseSVC || job.JobConfigXmlObject.Fields.UseFSDA) || job.JobConfigXmlObject.Fields.UseOffline))
						{
							AutomateVO automate = new AutomateVO()
							{
								Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
								ProcessData = process.ProcessData,
								KeepNumericValues = job.JobConfigXmlObject.Fields.ReuseSerieNdocEPEC
							};
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
						}
						// Same EPEC-not-authorized marking as in the forced send path.
						if (!_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized)))
						{
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.EPECAborted.GetHashCode(), null));
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, new int?(LogDocumentStatusEnum.DocumentRejectedOriginalSituationMaintained.GetHashCode()), LogDocumentStatusEnum.DocumentRejectedOriginalSituationMaintained));
						}
						break;
					}
				case "7":
				case "8":
					{
						// SVC emission: the nullify check uses AutomateNullifySVC and the SVC
						// connection's flag, not the main one.
						if (job.JobConfigXmlObject.Fields.AutomateNullifySVC)
						{
							if (!svcConnectionCte400)
							{
								log.DebugFormat("Criando processo de Inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
								CreateNullifyProcess(processor);
							}
							else
							{
								log.DebugFormat("Não sera criado processo de Inutilização para o documento {0}, envio foi desativado para o cabeçalho {1}", processor.ProcessorData.DocumentKey, svcConnectionCte400);
							}
						}
						// Needs AutomateContingencyDocumentsGenerationSendSVC and at least one of
						// FSDA, EPEC or offline.
						if (job.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC && ((job.JobConfigXmlObject.Fields.UseFSDA || job.JobConfigXmlObject.Fields.UseEPEC) || job.JobConfigXmlObject.Fields.UseOffline))
						{
							AutomateVO automate = new AutomateVO()
							{
								Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
								ProcessData = process.ProcessData,
								KeepNumericValues = job.JobConfigXmlObject.Fields.ReuseSerieAndNDocSVC
							};
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
							break;
						}
						break;
					}
				default:
					{
						// Normal emission and any other TpEmis: job-level AutomateNullify and the
						// main connection's flag decide nullify creation.
						if (job.AutomateNullify)
						{
							if (!connectionCte400)
							{
								log.DebugFormat("Criando processo de Inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
								CreateNullifyProcess(processor);
							}
							else
							{
								log.DebugFormat("Não sera criado processo de Inutilização para o documento {0}, envio foi desativado para o cabeçalho {1}", processor.ProcessorData.DocumentKey, connectionCte400);
							}
						}
						// Needs AutomateContingencyDocumentsGenerationSend and any one of the four
						// contingency modes; KeepNumericValues follows ReuseSerieAndDocNumber.
						if (job.AutomateContingencyDocumentsGenerationSend && ((job.JobConfigXmlObject.Fields.UseEPEC || job.JobConfigXmlObject.Fields.UseSVC) || job.JobConfigXmlObject.Fields.UseFSDA || job.JobConfigXmlObject.Fields.UseOffline))
						{
							AutomateVO automate = new AutomateVO()
							{
								Instance = processor.ProcessorData.TorrelioJob.Executor.ConnectorInstance,
								ProcessData = process.ProcessData,
								KeepNumericValues = job.ReuseSerieAndDocNumber
							};
							_databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Create(automate));
						}
						break;
					}
			}
			// Reached after every case, so a configured send abort always ends with the process
			// marked Processed unless a step threw.
			process.ProcessStatus = ProcessStatusEnum.Processed;
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
		}

		/// <summary>
		/// The nested LogDocument and RegistryProcess objects carry only their ids. ProcessData
		/// holds DocumentsXml as DocumentLegacy, and that is the object later attached to
		/// AutomateVO records.
		/// </summary>
		private ProcessVO FillProcessVo(IProcessor processor)
		{
			ProcessVO processVO = new ProcessVO
			{
				Id = processor.ProcessorData.ProcessID,
				ProcessDataId = processor.ProcessorData.ProcessDataID,
				LogDocId = processor.ProcessorData.LogDocID,
				Job = processor.ProcessorData.TorrelioJob,
				LogDocument = new LogDocumentVO
				{
					Id = processor.ProcessorData.LogDocID
				},
				RegistryProcess = new ProcessVO
				{
					Id = processor.ProcessorData.RegistryProcessID
				},
				ProcessData = new ProcessDataVO()
				{
					Id = processor.ProcessorData.ProcessDataID,
					DocumentLegacy = processor.ProcessorData.DocumentsXml
				}
			};
			return processVO;
		}

		/// <summary>
		/// Realiza a rejeição do aborte por regra de automação
		/// </summary>
		private void RejectDocument(ProcessVO process, LogDocumentVO logdoc, IProcessor processor, ProcessorEnum processorType, int cstat, Messages message)
		{
			// Both calls from Abort require processorType to be CteSend, so from there the code is
			// always EnvioAbortado.
			int msgCode = processorType == ProcessorEnum.CteSend ? Messages.EnvioAbortado.GetHashCode() : Messages.ContingenciaNaoPermitida.GetHashCode();

			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logdoc, MessageKindEnum.Geral, StatusMessages.Erro, msgCode));
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logdoc, MessageKindEnum.Geral, StatusMessages.Erro, message.GetHashCode()));
			// The cstat passed by the caller (720 or 517) is stored as the status code alongside
			// the Rejected status.
			_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logdoc, cstat, LogDocumentStatusEnum.Rejected));

			// The statistics item is an outgoing (Saida) rejection, using the output connection's
			// ambient type, and is written only when the helper returns an item.
			StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(processor.ProcessorData.eXml, logdoc.DocumentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, logdoc.Job, ((EletronicOutputConnectionVO)((CteConnectionVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection)).AmbientType, 0);

			if (statisticItem != null) _databaseAccessFacade.InvokeSingleMethod(() => _pool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
		}
	}
}

/*
 * Runs one distributed-DFe consult for a CNPJ and turns the reply into stored state and follow-up
 * queue work, with NFe, CTe, CTeOS and MDFe subclasses supplying the kind-specific hooks. Process
 * builds or takes the request, checks certificate, license and consult limit, picks a source (web
 * service, DFe service tables or a manual path) and passes the reply to VerifyReturn. VerifyReturn
 * advances the item's NSU and either calls the subclass's ProcessReturn or records a not-found
 * result, after which UpdateAndEnqueueConsultItem persists the item and decides whether this
 * processor or the consult manager runs next. The other protected helpers, for subclasses to call,
 * write log documents, entry rows, events and registry/specific process pairs, sharing LogDocID
 * and DocumentKey through ProcessorData.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	/// <summary>
	/// Instances are reused across runs: Enqueue and EnqueueOnTop put this same object back on a
	/// queue, so DFeConsultItem, ProcessorData and _countReSend carry over between calls to
	/// Process.
	/// </summary>
	public abstract class AbstractDFeConsultProcessor : IProcessor
	{
		/// <summary>
		/// Counts re-enqueues of a manual consult in EnqueueProcessorAutomatic; re-enqueueing stops
		/// after three, and AddInvalidCertificateOnReturn acts only when it equals 3. It is not
		/// reset anywhere in this class.
		/// </summary>
		private byte _countReSend = 0;
		/// <summary>
		/// The consult row: its Nsu is the cursor that VerifyReturn advances and
		/// UpdateDFeConsultItem writes back, and automatic requests are built from its CnpjDest and
		/// Nsu.
		/// </summary>
		public DFeConsultVO DFeConsultItem { get; set; }

		/// <summary>
		/// Request sent as given by a manual consult; automatic runs build their own from
		/// DFeConsultItem instead.
		/// </summary>
		public ConsDistDFeVO ConsultItem { get; set; }

		public EntryExecutorJob EntryExecutor { get; set; }

		public bool IsManualConsult { get; set; }

		/// <summary>
		/// File name placed in the rejection XML that manual consults send back through
		/// GenerateIntegration.
		/// </summary>
		public string InputFileName { get; set; }

		/// <summary>
		/// Per-instance state shared with subclasses: LogDocID set by InsertLogDocument,
		/// DocumentKey used in file and event names, and the process and log-document services.
		/// </summary>
		private ProcessorVO _processorData = new ProcessorVO();

		/// <summary>
		/// These service fields are resolved from the factories once, when the object is
		/// constructed, not on each call.
		/// </summary>
		protected ILogDocumentService _logService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);

		protected IEntryDestConsultService _consultService = (IEntryDestConsultService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);

		protected IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

		protected IDFeConfigService _dfeConfigService = (IDFeConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeConfigService);

		protected IEntryDocumentsService _docEntryService = (IEntryDocumentsService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDocument);

		protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.ConsultaDFe);

		protected ILog _logWS = LogFactory.Instance.GetLogger(LogFactory.WSParams);

		/// <summary>
		/// Used only by InsertTbEntryDocument, when cold report updates are enabled.
		/// </summary>
		private IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);

		/// <summary>
		/// Kind-specific hooks supplied by each subclass; Process calls the request-building ones
		/// (version, environment, cUF, xmlns) and one of the consult sources, and VerifyReturn
		/// hands cStat 138 replies to ProcessReturn.
		/// </summary>
		protected abstract string GetDFeCabVersion();

		protected abstract int GetAmbientKind();

		/// <summary>
		/// Not called for the MDFe processor, whose request keeps cUFAutor null.
		/// </summary>
		protected abstract int GetcUF();

		protected abstract string InsertXmlnsAttributes(string xml);

		/// <summary>
		/// Checked before an automatic run is chained; false ends the chain without any re-enqueue.
		/// </summary>
		protected abstract bool KeepProcess();

		/// <summary>
		/// Returning true ends Process at once, with no VerifyReturn, item update or re-enqueue.
		/// </summary>
		protected abstract bool ConsultByChNFe(string xmlSend);

		protected abstract RetDistDFeVO CallDFeWebService(string sendXml);

		protected abstract RetDistDFeVO DoManualConsult(string sendXml, string cacheConsultKey);

		protected abstract RetDistDFeVO DoManualConsultByDockey(string sendXml);

		/// <summary>
		/// Called only in the central environment, for a key consult whose limit has been reached,
		/// with the serialized request.
		/// </summary>
		protected abstract void LimitRequest(string sendXml);

		protected abstract RetDistDFeVO GetDFeDocumentsFromDFeService(DFeConsultTypeEnum consultType);

		protected abstract RetDistDFeVO GetDFeDocumentsFromDFeServiceByDockey();

		protected abstract void ProcessReturn(RetDistDFeVO objectReturned, ConsDistDFeVO consult, bool automaticDownload = false);

		protected abstract void GenerateIntegration(string content, ERPSituationNote erpSituation);

		protected abstract bool IsLicenseValid(string cnpj);

		public ProcessorVO ProcessorData
		{
			get
			{
				return _processorData;
			}
		}

		/// <summary>
		/// Subclasses override this; GetDFeKind maps their names to the kind used in the cache key,
		/// and this default maps to an empty kind.
		/// </summary>
		public virtual string Name
		{
			get
			{
				return "EntryDFeConsult";
			}
		}

		/// <summary>
		/// Runs one consult: wait, build or take the request, check certificate, license and limit,
		/// call one consult source, then hand the reply to VerifyReturn.
		/// </summary>
		public void Process()
		{
			bool isCentralAmbient = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
			int consultInterval = EntryExecutor.Executor.ExecutorConfigXml.DFeConsultInterval;
			// The pause depends on the source: with the DFe service, 1000 ms for manual and 0x64
			// (100 ms) for automatic runs; otherwise the job's DFeConsultInterval taken as
			// seconds, e.g. 30 gives 30 × 0x3e8 = 30000 ms.
			if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe)
			{
				if (IsManualConsult)
				{
					Thread.Sleep(1000);
				}
				else
				{
					Thread.Sleep(0x64);
				}
			}
			else
			{
				Thread.Sleep(consultInterval * 0x3e8);
			}
			// Declared outside the try so the BusinessException handler can log the certificate
			// name.
			string certificateName = String.Empty;
			try
			{
				ConsDistDFeVO consDistDFeVO = new ConsDistDFeVO();
				// Manual consults send ConsultItem as given; automatic ones build a distNSU
				// request from DFeConsultItem.
				if (IsManualConsult)
				{
					consDistDFeVO = ConsultItem;
				}
				else
				{
					consDistDFeVO.versao = GetDFeCabVersion();
					consDistDFeVO.tpAmb = GetAmbientKind().ToString();
					consDistDFeVO.cUFAutor = ((!(this is EntryMDFeDFeConsultProcessor)) ? GetcUF().ToString() : null);
					consDistDFeVO.CNPJ = DFeConsultItem.CnpjDest;
					// ultNSU is left-padded to 15 digits (0xf), e.g. Nsu 42 becomes
					// 000000000000042.
					consDistDFeVO.distNSU = new distNSUVO
					{
						ultNSU = Convert.ToString(DFeConsultItem.Nsu).PadLeft(0xf, '0')
					};
				}
				// The certificate comes from the job's configured name; when it is missing or
				// fails SecurityHelper.IsValid, isInvalidCertificate stays true and Process ends
				// with no update or re-enqueue.
				certificateName = _docEntryService.GetCertificateNameByJobID(DFeConsultItem.JobId);
				X509Certificate2 certificate = null;
				bool isInvalidCertificate = true;
				certificate = HelperXml.GetCertificate(certificateName, false);
				if (certificate != null)
				{
					isInvalidCertificate = !SecurityHelper.IsValid(certificate);
				}
				if (!isInvalidCertificate)
				{
					// The central environment skips the license check.
					bool isLicenseValid = isCentralAmbient || IsLicenseValid(DFeConsultItem.CnpjDest);
					string dFeKind = GetDFeKind();
					// The key is CNPJ plus kind with leading zeros trimmed from the whole string,
					// e.g. 00123 and NFe give 123_NFe; CTe and CTeOS share a key because both map
					// to CTe.
					string dFeCacheKey = (DFeConsultItem.CnpjDest + "_" + dFeKind).TrimStart(new char[]
					{
						'0'
					});
					bool hasReachedLimit = DFeConsultCacheManager.HasReachedConsultLimit(dFeCacheKey);
					// License failure: manual consults get a rejection integration (and in
					// central, a return record once three re-sends are used up); the item is
					// stamped and handed back either way.
					if (!isLicenseValid)
					{
						_log.DebugFormat("Não será criado consulta de DF-e para o CNPJ {0}, pois o certificado {1} está expirado", DFeConsultItem.CnpjDest, certificateName);
						if (IsManualConsult)
						{
							if (isCentralAmbient)
							{
								AddInvalidCertificateOnReturn();
							}
							GenerateIntegration(HelperXml.GetEntryDocumentRejectionXml(InputFileName, string.Empty, RejectMessages.ProducKeyExpired), ERPSituationNote.Reject);
						}
						UpdateDFeConsultItem();
						EnqueueProcessorAutomatic();
						return;
					}
					// The request XML is built in this order: serialize without namespaces, let
					// the subclass add xmlns attributes, then patch a zero ultNSU for central
					// manual consults.
					string sendXml = CoreUtil.SerializeWithoutNamespace(consDistDFeVO);
					sendXml = InsertXmlnsAttributes(sendXml);
					sendXml = UpdateUltNsu(sendXml);
					// The limit applies only to manual non-MDFe consults; automatic runs and MDFe
					// never stop here.
					if (!IsManualConsult || dFeKind == "MDFe")
					{
						hasReachedLimit = false;
					}
					if (hasReachedLimit)
					{
						_log.DebugFormat("Não será criada consulta de DF-e para o CNPJ {0}, pois o número máximo de consultas por hora já foi atingido.", DFeConsultItem.CnpjDest);
						// In central only a key consult is acted on: a log document is written for
						// the key, a Rejected status with the limit-reached message is attached
						// when that document is found, and LimitRequest gets the request. The item
						// is not stamped or re-enqueued in this branch.
						if (isCentralAmbient)
						{
							if (DFeConsultItem.ConsultItem != null && DFeConsultItem.ConsultItem.consChNFe != null)
							{
								string chNFe = DFeConsultItem.ConsultItem.consChNFe.chNFe;
								string fileName = string.Format("{0}_{1}_dfe-man.xml", ProcessorData.DocumentKey, DateTime.Now.Ticks);
								string tracking = Convert.ToString(Guid.NewGuid());
								InsertLogDocument(chNFe, DateTime.MinValue, Convert.ToInt32(DFeConsultItem.JobId), null, null, DFeConsultItem.CnpjDest, 0.0, 0.0, null, null, null);
								if (!string.IsNullOrWhiteSpace(chNFe))
								{
									LogDocumentVO logDocumentVO = _logService.FindLogDocumentByKey(DFeConsultItem.JobId, chNFe);
									long documentId = (logDocumentVO != null) ? logDocumentVO.DocumentId : 0L;
									if (documentId > 0L)
									{
										MessagesManager.InsertLogMessageAndStatus(logDocumentVO.ProcessID, logDocumentVO.DocumentId, LogDocumentStatusEnum.Rejected, MessageFactoryType.Service, StatusMessages.DFeServiceDocumentNotFound, JalvaTec.eFormsMessages.Messages.DFeConsultLimitReached.GetHashCode());
									}
								}
								LimitRequest(sendXml);
							}
						}
						else
						{
							if (IsManualConsult)
							{
								GenerateIntegration(HelperXml.GetEntryDocumentRejectionXml(InputFileName, string.Empty, RejectMessages.ProducKeyExpired), ERPSituationNote.Reject);
							}
							UpdateDFeConsultItem();
							EnqueueProcessorAutomatic();
						}
						return;
					}
					RetDistDFeVO retDistDFeVO;
					try
					{
						// Source selection: a manual key consult (consChNFe in the request) goes
						// to the dockey path or the web service; automatic runs with the DFe
						// service read the service tables; manual runs with the DFe service use
						// DoManualConsult; the rest call the web service. AddConsultCache counts a
						// consult toward the key's limit after each key-consult web service call,
						// and after the last branch's call only outside central.
						if (IsManualConsult && sendXml.Contains("consChNFe"))
						{
							if (isCentralAmbient)
							{
								// Central key consults marked UtilizeManualDfe and not coming from
								// the ERP go to DoManualConsultByDockey, and Process stops there
								// without VerifyReturn.
								if (DFeConsultItem.UtilizeManualDfe && !DFeConsultItem.ERPConsult)
								{
									retDistDFeVO = DoManualConsultByDockey(sendXml);
									return;
								}
								retDistDFeVO = CallDFeWebService(sendXml);
								DFeConsultCacheManager.AddConsultCache(dFeCacheKey);
							}
							else
							{
								// Outside central the subclass may settle the key consult itself;
								// true means no web service call and no further handling.
								if (ConsultByChNFe(sendXml))
								{
									return;
								}
								retDistDFeVO = CallDFeWebService(sendXml);
								DFeConsultCacheManager.AddConsultCache(dFeCacheKey);
							}
						}
						else if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe && !IsManualConsult)
						{
							_log.DebugFormat("NSU {0} encontrada na tabela TBDESTCONSULTATION para CNPJ {1}", DFeConsultItem.Nsu, DFeConsultItem.CnpjDest);
							retDistDFeVO = GetDFeDocumentsFromDFeService(DFeConsultTypeEnum.ultNSU);
							_log.DebugFormat("Total de NSU retornadas {0} pela tabela TBDFERESULT para CNPJ {1} com o último NSU {2},", retDistDFeVO.loteDistDFeInt.docZip.Count, DFeConsultItem.CnpjDest, retDistDFeVO.ultNSU);
						}
						else
						{
							if (IsManualConsult && GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe)
							{
								retDistDFeVO = DoManualConsult(sendXml, dFeCacheKey);
								// In central with UtilizeManualDfe the manual DFe-service result
								// only moves the cursor forward: Nsu 80 with ultNSU 95 becomes 95,
								// while 95 against 80 stays. The item is saved and Process returns
								// without VerifyReturn.
								if (isCentralAmbient && DFeConsultItem.UtilizeManualDfe)
								{
									if (Convert.ToInt64(retDistDFeVO.ultNSU) > DFeConsultItem.Nsu)
									{
										DFeConsultItem.Nsu = Convert.ToInt64(retDistDFeVO.ultNSU);
									}
									else
									{
										_log.DebugFormat("A NSU {0} da tabela TBDESTCONSULTATION é maior ou iguala NSU {1} que se encontra na TBDFERESULT", DFeConsultItem.Nsu, retDistDFeVO.ultNSU);
									}
									UpdateDFeConsultItem();
									return;
								}
							}
							else
							{
								retDistDFeVO = CallDFeWebService(sendXml);
								if (!isCentralAmbient)
								{
									DFeConsultCacheManager.AddConsultCache(dFeCacheKey);
								}
							}
						}
					}
					catch (Exception ex)
					{
						// SEFAZConsultException messages are logged as they are, other exceptions
						// through FormatExceptionMsg; the item is then stamped and handed back
						// through EnqueueProcessorAutomatic for another try.
						string errorDetails;
						if (ex is SEFAZConsultException)
						{
							errorDetails = ex.Message;
						}
						else
						{
							errorDetails = ex.FormatExceptionMsg();
						}
						_log.ErrorFormat("Erro consultando item na SEFAZ. Job: {0}, CNPJ: {1}, Conexão: {2} - DETALHES: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, errorDetails);
						UpdateDFeConsultItem();
						EnqueueProcessorAutomatic();
						return;
					}
					_log.DebugFormat("Retorno da SEFAZ. cStat: {0}, xMotivo: {1}\nCNPJDest: {2}, ultNSU: {3}, maxNSU: {4}", retDistDFeVO.cStat, retDistDFeVO.xMotivo, consDistDFeVO.CNPJ, retDistDFeVO.ultNSU, retDistDFeVO.maxNSU);
					VerifyReturn(retDistDFeVO, consDistDFeVO);
				}
			}
			catch (BusinessException)
			{
				// A BusinessException anywhere in the run is handled like the license failure,
				// with the same log line and rejection integration.
				_log.DebugFormat("Não será criado consulta de DF-e para o CNPJ {0}, pois o certificado {1} está expirado", DFeConsultItem.CnpjDest, certificateName);
				if (IsManualConsult)
				{
					if (isCentralAmbient)
					{
						AddInvalidCertificateOnReturn();
					}
					GenerateIntegration(HelperXml.GetEntryDocumentRejectionXml(InputFileName, string.Empty, RejectMessages.ProducKeyExpired), ERPSituationNote.Reject);
				}
				UpdateDFeConsultItem();
				EnqueueProcessorAutomatic();
			}
			catch (DataBaseException dbException)
			{
				// Database errors put this same processor at the front of its kind's queue (CTeOS
				// shares the CTe queue) and keep the exception in ProcessorData.DBException; the
				// item is not stamped and _countReSend is not touched.
				_log.DebugFormat("Erro com banco de dados ao processar consulta de documentos fiscais eletrônicos. Detalhes: {0}", dbException);
				ProcessorData.DBException = dbException;
				if (this is EntryNFeDFeConsultProcessor)
				{
					EntryExecutor.QueueManagerNFeConsult.EnqueueOnTop(this);
				}
				else if (this is EntryCTeDFeConsultProcessor || this is EntryCTeOSDFeConsultProcessor)
				{
					EntryExecutor.QueueManagerCTeConsult.EnqueueOnTop(this);
				}
				else if (this is EntryMDFeDFeConsultProcessor)
				{
					EntryExecutor.QueueManagerMDFeConsult.EnqueueOnTop(this);
				}
			}
			catch (Exception exception)
			{
				// Any other failure stamps the item and hands it back through
				// EnqueueProcessorAutomatic.
				_log.DebugFormat("Erro ao processar consulta de documentos fiscais eletrônicos. Detalhes: {0}", exception);
				UpdateDFeConsultItem();
				EnqueueProcessorAutomatic();
			}
		}

		/// <summary>
		/// Changes only central manual requests whose ultNSU is 0: it becomes the item's Nsu as 15
		/// digits, or 1 when the item has none, e.g. Nsu 37 gives 000000000000037 and Nsu 0 gives
		/// 000000000000001. Any other request comes back unchanged.
		/// </summary>
		private string UpdateUltNsu(string xml)
		{
			if (!IsManualConsult)
			{
				return xml;
			}
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && xml.Contains("<ultNSU"))
			{
				XDocument xDocument = XDocument.Parse(xml);
				XElement xElement = xDocument.FindElement("ultNSU");
				if (Convert.ToInt64(xElement.Value) == 0L)
				{
					if (DFeConsultItem.Nsu > 0L)
					{
						xElement.SetValue(DFeConsultItem.Nsu.ToString("D15"));
						_log.Debug(string.Format("O valor do NSU da consulta foi atualizado para {0}.", DFeConsultItem.Nsu));
					}
					else
					{
						xElement.SetValue("000000000000001");
						_log.Debug("O valor do NSU da consulta foi atualizado para 1.");
					}
					// The XML is re-serialized only when a value was set; otherwise the incoming
					// string is returned as it was.
					xml = xDocument.ToString();
				}
			}
			return xml;
		}

		/// <summary>
		/// Maps Name to the kind used in the cache key and in the MDFe limit exemption; an unlisted
		/// name gives an empty string.
		/// </summary>
		private string GetDFeKind()
		{
			string result = "";
			switch (Name)
			{
			case "EntryNFeDFeConsult":
				result = "NFe";
				break;
			case "EntryCTeDFeConsult":
				result = "CTe";
				break;
			case "EntryCTeOSDFeConsult":
				result = "CTe";
				break;
			case "EntryMDFeDFeConsult":
				result = "MDFe";
				break;
			}
			return result;
		}

		private void AddInvalidCertificateOnReturn()
		{
			// Writes a DFe return row with the message Certificado Expirado for a central manual
			// consult, but only when _countReSend is 3, i.e. on the run after
			// EnqueueProcessorAutomatic has re-enqueued the consult three times.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && _countReSend == 3)
			{
				// consultType follows the request shape: 0 for a key consult, 1 for consNSU, 2 for
				// distNSU; a request with none of these stays 0.
				short consultType = 0;
				long nsu = 0L;
				if (ConsultItem.consChNFe != null)
				{
					consultType = 0;
				}
				else if (ConsultItem.consNSU != null)
				{
					consultType = 1;
				}
				else if (ConsultItem.distNSU != null)
				{
					consultType = 2;
				}
				DFeDocumentKindEnum dFeDocKind = (this is EntryNFeDFeConsultProcessor) ? DFeDocumentKindEnum.NFe : ((this is EntryMDFeDFeConsultProcessor) ? DFeDocumentKindEnum.MDFe : DFeDocumentKindEnum.CTe);
				// tpEnvio is true for distNSU requests, otherwise whatever FindConfigDFeByCnpj
				// returns for this CNPJ and kind.
				bool tpEnvio = consultType == 2 || ProcessorData.ProcessService.FindConfigDFeByCnpj(ConsultItem.CNPJ, dFeDocKind);
				string documentLegacyFromProcessData = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
				// The stored legacy document supplies the file name and tracking code; those and
				// the ERP element are removed before the XML is stored with the return.
				XDocument xDocument = XDocument.Parse(documentLegacyFromProcessData);
				string nomeArquivo = xDocument.FindElement("nomeArquivo")?.Value;
				string codigoRastreamento = xDocument.FindElement("codigoRastreamento")?.Value;
				xDocument.FindElement("nomeArquivo")?.Remove();
				xDocument.FindElement("codigoRastreamento")?.Remove();
				xDocument.FindElement("ERP")?.Remove();
				string xml = xDocument.ToString();
				// Key consults keep NSU 0; others take it from ultNSU or, when that element is
				// absent, from NSU.
				bool isKeyConsult = xml.Contains("<consChNFe>");
				if (!isKeyConsult)
				{
					if (xml.Contains("<ultNSU>"))
					{
						nsu = Convert.ToInt64(xDocument.FindElement("ultNSU").ValueOrDefault());
					}
					else
					{
						nsu = Convert.ToInt64(xDocument.FindElement("NSU").ValueOrDefault());
					}
				}
				string erpMesagem = "Certificado Expirado";
				ProcessorData.ProcessService.InsertDFeReturns(ConsultItem.CNPJ, nsu, dFeDocKind.GetHashCode(), 0, tpEnvio, erpMesagem, consultType, xml, nomeArquivo, codigoRastreamento, false);
			}
		}

		/// <summary>
		/// Interprets a reply: drops automatic replies that did not move the cursor unless they
		/// carry documents to reprocess, advances DFeConsultItem.Nsu, then routes by cStat.
		/// </summary>
		private void VerifyReturn(RetDistDFeVO objectReturned, ConsDistDFeVO consult)
		{
			// An automatic reply whose ultNSU equals the request's brings nothing new. If some
			// docZip has Reprocess 1, only those are kept and processing goes on; otherwise the
			// item is stamped and handed back, with the log telling apart ultNSU differing from
			// maxNSU and the two being equal.
			if (!IsManualConsult && long.Parse(consult.distNSU.ultNSU) == long.Parse(objectReturned.ultNSU))
			{
				if (objectReturned.loteDistDFeInt.docZip.Exists((DocZip x) => x.Reprocess == 1))
				{
					objectReturned.loteDistDFeInt.docZip.RemoveAll((DocZip x) => x.Reprocess == 0);
				}
				else
				{
					if (objectReturned.ultNSU != objectReturned.maxNSU)
					{
						_log.DebugFormat("Documento localizado, porém não será dado continuidade ao processo, pois o(s) último(s) NSU(s) era(m) resumo de evento");
					}
					else
					{
						_log.DebugFormat("Não será dado continuidade ao processo, pois o NSU {0} já foi processado anteriormente", DFeConsultItem.Nsu);
					}
					UpdateDFeConsultItem();
					EnqueueProcessorAutomatic();
					return;
				}
			}
			// The cursor only moves forward: Nsu 100 with ultNSU 150 becomes 150, while ultNSU 90
			// leaves 100 and is only logged. The value is written back when UpdateDFeConsultItem
			// runs.
			if (Convert.ToInt64(objectReturned.ultNSU) > DFeConsultItem.Nsu)
			{
				DFeConsultItem.Nsu = Convert.ToInt64(objectReturned.ultNSU);
			}
			else
			{
				_log.DebugFormat("A NSU {0} da tabela TBDESTCONSULTATION é maior ou igual ao NSU {1} que se encontra na TBDFERESULT", DFeConsultItem.Nsu, objectReturned.ultNSU);
			}
			// cStat 138 goes to the subclass's ProcessReturn; this method does not stamp or
			// re-enqueue on that path.
			if (objectReturned.cStat.Equals("138"))
			{
				ProcessReturn(objectReturned, consult);
			}
			else if (objectReturned.cStat == "137" && IsManualConsult)
			{
				if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
				{
					if (DFeConsultItem.ConsultItem != null && DFeConsultItem.ConsultItem.consChNFe != null)
					{
						string chNFe = DFeConsultItem.ConsultItem.consChNFe.chNFe;
						_log.DebugFormat("Documento não encontrado para a chave {0} o CNPJ {1} processo {2}", chNFe, consult.CNPJ, ProcessorData.ProcessID);
						string suffix = "_dfe-man.xml";
						string fileName = string.Format("{0}_{1}{2}", ProcessorData.DocumentKey, DateTime.Now.Ticks, suffix);
						string tracking = Convert.ToString(Guid.NewGuid());
						InsertLogDocument(chNFe, DateTime.MinValue, Convert.ToInt32(DFeConsultItem.JobId), null, null, DFeConsultItem.CnpjDest, 0.0, 0.0, null, null, null);
						if (!string.IsNullOrWhiteSpace(chNFe))
						{
							LogDocumentVO logDocumentVO = _logService.FindLogDocumentByKey(DFeConsultItem.JobId, chNFe);
							long documentId = (logDocumentVO != null) ? logDocumentVO.DocumentId : 0L;
							if (documentId > 0L)
							{
								MessagesManager.InsertLogMessageAndStatus(logDocumentVO.ProcessID, logDocumentVO.DocumentId, LogDocumentStatusEnum.Rejected, MessageFactoryType.ERP, StatusMessages.DFeServiceDocumentNotFound, Convert.ToInt32(objectReturned.cStat));
							}
						}
					}
				}
				else
				{
					_log.Debug(string.Format("Documento não localizado na consulta manual de DFe para o CNPJ {0} processo {1}", consult.CNPJ, ProcessorData.ProcessID));
				}
			}
			else
			{
				// Any other reply: a key consult with an existing log document gets an informative
				// not-found message carrying cStat, manual consults get an integration (a
				// rejection outside central, the serialized reply in central), and the item is
				// stamped and possibly re-enqueued.
				if (DFeConsultItem.ConsultItem != null && DFeConsultItem.ConsultItem.consChNFe != null)
				{
					string chNFe = DFeConsultItem.ConsultItem.consChNFe.chNFe;
					if (!string.IsNullOrWhiteSpace(chNFe))
					{
						LogDocumentVO logDocumentVO = _logService.FindLogDocumentByKey(DFeConsultItem.JobId, chNFe);
						long documentId = (logDocumentVO != null) ? logDocumentVO.DocumentId : 0L;
						if (documentId > 0L)
						{
							MessagesManager.InsertLogMessage(logDocumentVO.ProcessID, logDocumentVO.DocumentId, MessageFactoryType.ERP, StatusMessages.DFeServiceDocumentNotFound, Convert.ToInt32(objectReturned.cStat), null, MessageType.Informative);
						}
					}
				}
				if (IsManualConsult)
				{
					if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
					{
						GenerateIntegration(HelperXml.GetEntryDocumentRejectionXml(InputFileName, DFeConsultItem.ConsultItem?.consChNFe?.chNFe ?? string.Empty, RejectMessages.DocumentNotFound), ERPSituationNote.Reject);
					}
					else
					{
						GenerateIntegration(CoreUtil.Serialize(objectReturned), ERPSituationNote.DFe);
					}
				}
				UpdateAndEnqueueConsultItem(objectReturned, consult.CNPJ);
			}
		}

		/// <summary>
		/// Writes a rejected DFe as UTF-8 under the invalid-entry folder; without that setting it
		/// only logs, and write errors are logged rather than thrown.
		/// </summary>
		protected void SaveInvalidFile(string xml, string key, string jobName)
		{
			try
			{
				if (GeneralSettings.Instance.EntryDocumentsConfig != null && !string.IsNullOrEmpty(GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry))
				{
					string invalidPath = GetInvalidPath(key, jobName);
					_log.DebugFormat("Salvando arquivo inválido: {0}", invalidPath);
					File.WriteAllText(invalidPath, xml, Encoding.UTF8);
				}
				else
				{
					_log.Error("As Configurações Gerais de Documentos de Entrada não foram preenchidas. A Entrada Inválida não pode ser gravada.");
				}
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Erro gravando entrada inválida. Detalhes: {0}", ex.FormatExceptionMsg());
			}
		}

		/// <summary>
		/// The folder is PathInvalidEntry, job, DFE inválidos, year, month, day, with month and day
		/// unpadded (month 3 gives folder 3), and is created when absent. The file name is CNPJ,
		/// ##, kind and key, e.g. CNPJ 123 and key 456 for NFe give 123##NFe456.xml.
		/// </summary>
		private string GetInvalidPath(string key, string jobName)
		{
			string folderName = "DFE inválidos";
			string directory = GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry + "\\" + jobName + "\\" + folderName + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + DateTime.Now.Day.ToString();
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
			string fileName = string.Empty;
			if (this is EntryNFeDFeConsultProcessor)
			{
				fileName = string.Format("{0}##NFe{1}.xml", DFeConsultItem.CnpjDest, key);
			}
			else if (this is EntryCTeDFeConsultProcessor)
			{
				fileName = string.Format("{0}##CTe{1}.xml", DFeConsultItem.CnpjDest, key);
			}
			else if (this is EntryMDFeDFeConsultProcessor)
			{
				fileName = string.Format("{0}##MDFe{1}.xml", DFeConsultItem.CnpjDest, key);
			}
			// FileInfo splits off the extension so RemoveIllegalCharactersFromFileName cleans only
			// the name part and the .xml extension is kept.
			FileInfo fileInfo = new FileInfo(fileName);
			string name = fileInfo.Name;
			string extension = fileInfo.Extension;
			name = name.Trim().Replace(extension, "");
			return directory + $"\\{HelperXml.RemoveIllegalCharactersFromFileName(name)}{extension}";
		}

		/// <summary>
		/// Uses dhEmi, falling back to dEmi. In central the text is read as a DateTimeOffset and
		/// its clock time kept with the offset dropped, e.g. 10:00-03:00 stays 10:00; otherwise
		/// Convert.ToDateTime turns a time with an offset into local time.
		/// </summary>
		protected DateTime GetEmissionDate(XDocument xDoc)
		{
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
			{
				return DateTimeOffset.Parse(xDoc.FindElement("dhEmi").ValueOrNull() ?? xDoc.FindElement("dEmi").ValueOrDefault()).DateTime;
			}
			return Convert.ToDateTime(xDoc.FindElement("dhEmi").ValueOrNull() ?? xDoc.FindElement("dEmi").ValueOrDefault());
		}

		/// <summary>
		/// Escapes bare ampersands only in content that starts with &lt;res and contains &amp;; any
		/// other content is returned unchanged.
		/// </summary>
		public static string FixCommercialECharacterReturn(string docZip)
		{
			if (!docZip.StartsWith("<res") || !docZip.Contains("&"))
			{
				return docZip;
			}
			int index = 0;
			// Every bare '&' becomes "&amp;", and the five listed entities are left as they are.
			// For example, "a&b" becomes "a&amp;b". Stepping past the replaced '&' keeps the
			// inserted entity from being scanned again.
			while (index != -1)
			{
				index = docZip.IndexOf("&", index, StringComparison.Ordinal);
				if (index == -1)
				{
					break;
				}
				if (!CanReplace(docZip, index))
				{
					index++;
				}
				else
				{
					docZip = docZip.ReplaceAt(index, "&amp;");
					index++;
				}
			}
			return docZip;
		}

		/// <summary>
		/// Looks at 4, 5 and 6 characters starting at the ampersand and returns false when they
		/// spell one of the listed entities.
		/// </summary>
		private static bool CanReplace(string docZipContent, int lastIndex)
		{
			string fourChars = docZipContent.Substring(lastIndex, 4);
			if (fourChars == "&lt;" || fourChars == "&gt;")
			{
				return false;
			}
			string fiveChars = docZipContent.Substring(lastIndex, 5);
			if (fiveChars == "&amp;" || fiveChars == "&#39;")
			{
				return false;
			}
			string sixChars = docZipContent.Substring(lastIndex, 6);
			if (sixChars == "&quot;")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when the CNPJ children of the first emit and dest elements give the same
		/// GetRootCnpj value.
		/// </summary>
		public bool VerifyTransferDocument(XDocument xDoc)
		{
			string emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
			string destCnpj = xDoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
			if (emitCnpj.GetRootCnpj() == destCnpj.GetRootCnpj())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Automatic consults hand DFeConsultItem back to the kind's consult manager (CTeOS has its
		/// own manager) instead of requeueing this instance; manual consults requeue this processor
		/// itself, with CTeOS on the CTe queue.
		/// </summary>
		protected void EnqueueProcessorAutomatic()
		{
			if (!IsManualConsult)
			{
				if (this is EntryNFeDFeConsultProcessor)
				{
					JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager.NFeDFeConsultManager.Instance.EnqueueItemToConsult(DFeConsultItem);
				}
				else if (this is EntryCTeDFeConsultProcessor)
				{
					JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager.CTeDFeConsultManager.Instance.EnqueueItemToConsult(DFeConsultItem);
				}
				else if (this is EntryCTeOSDFeConsultProcessor)
				{
					JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager.CTeOSDFeConsultManager.Instance.EnqueueItemToConsult(DFeConsultItem);
				}
				else if (this is EntryMDFeDFeConsultProcessor)
				{
					JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager.MDFeDFeConsultManager.Instance.EnqueueItemToConsult(DFeConsultItem);
				}
				_log.DebugFormat("Adicionando item de consulta na lista de CNPJs à serem consultados. Job: {0}, CNPJ: {1}, Conexão: {2}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId);
			}
			else
			{
				// Post-increment: runs with _countReSend 0, 1 and 2 re-enqueue and leave it at 1,
				// 2 and 3; from 3 on it keeps rising and nothing is queued.
				byte countReSend = _countReSend;
				_countReSend = (byte)(countReSend + 1);
				if (countReSend < 3)
				{
					if (this is EntryNFeDFeConsultProcessor)
					{
						EntryExecutor.QueueManagerNFeConsult.Enqueue(this);
					}
					else if (this is EntryCTeDFeConsultProcessor || this is EntryCTeOSDFeConsultProcessor)
					{
						EntryExecutor.QueueManagerCTeConsult.Enqueue(this);
					}
					else if (this is EntryMDFeDFeConsultProcessor)
					{
						EntryExecutor.QueueManagerMDFeConsult.Enqueue(this);
					}
					_log.DebugFormat("Enfileirando o processo novamente, pois o mesmo está na tentativa {0} de 3.", _countReSend);
				}
			}
		}

		protected void UpdateReprocessNSU(long nsu)
		{
			_consultService.UpdateReprocessNSU(nsu);
		}

		/// <summary>
		/// Stamps the item first, then decides what runs next based on the reply and the consult
		/// mode.
		/// </summary>
		protected void UpdateAndEnqueueConsultItem(RetDistDFeVO objectReturned, string cnpj)
		{
			UpdateDFeConsultItem();
			if (!IsManualConsult)
			{
				// KeepProcess false stops an automatic chain here with only a log line, so neither
				// the queue nor the consult manager gets the item.
				if (!KeepProcess())
				{
					_log.DebugFormat("Interrompendo processamento... O ítem de consulta foi desvinculado do job");
				}
				else
				{
					// While the cursor is below the reply's maxNSU the same processor is queued
					// again for the next batch, e.g. Nsu 50 with maxNSU 120; once caught up the
					// item returns to its consult manager.
					if (DFeConsultItem.Nsu < Convert.ToInt64(objectReturned.maxNSU))
					{
						if (this is EntryNFeDFeConsultProcessor)
						{
							EntryExecutor.QueueManagerNFeConsult.Enqueue(this);
						}
						else if (this is EntryCTeDFeConsultProcessor || this is EntryCTeOSDFeConsultProcessor)
						{
							EntryExecutor.QueueManagerCTeConsult.Enqueue(this);
						}
						else if (this is EntryMDFeDFeConsultProcessor)
						{
							EntryExecutor.QueueManagerMDFeConsult.Enqueue(this);
						}
						_log.DebugFormat("Enfileirando o processo, pois o item possui mais documentos à serem consultados.");
					}
					else
					{
						EnqueueProcessorAutomatic();
					}
					// In central, or when the DFe instance has DFeUseRecap on (a missing config
					// counts as off), the NSUs of the returned docZips go to UpdateDFeResultItem
					// with the CNPJ stripped of leading zeros.
					if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient || (DFeCacheManager.Instance.DFeInstance?.InstanceConfigXml?.DFeUseRecap).GetValueOrDefault())
					{
						if (objectReturned.loteDistDFeInt.docZip.Count > 0)
						{
							List<long> nsuList = new List<long>();
							objectReturned.loteDistDFeInt.docZip.ForEach(delegate(DocZip item)
							{
								nsuList.Add(item.NSU);
							});
							_consultService.UpdateDFeResultItem(nsuList, cnpj.TrimStart(new char[]
							{
								'0'
							}));
						}
					}
				}
			}
			else if (!objectReturned.cStat.IsIn("656"))
			{
				if (!objectReturned.cStat.IsIn("138"))
				{
					EnqueueProcessorAutomatic();
				}
			}
		}

		/// <summary>
		/// Sets LastConsultation to now and persists the item: automatic ones through
		/// UpdateDestConsultItem, manual ones only when the request is a distNSU one; other manual
		/// consults are stamped in memory only.
		/// </summary>
		protected void UpdateDFeConsultItem()
		{
			DFeConsultItem.LastConsultation = DateTime.Now;
			if (IsManualConsult)
			{
				if (DFeConsultItem.ConsultItem.distNSU != null)
				{
					_consultService.UpdateDestManualConsultItem(DFeConsultItem);
				}
			}
			else
			{
				_consultService.UpdateDestConsultItem(DFeConsultItem);
			}
			_log.DebugFormat("Atualizando a data da última consulta para o item ID: {0}", DFeConsultItem.Id);
		}

		/// <summary>
		/// Moves this log document's Waiting EntryColdSendEvent processes to NotProcessed.
		/// </summary>
		protected void ChangePendingProcess()
		{
			List<long> processIdList = ProcessorData.ProcessService.GetProcessIdList(ProcessorData.LogDocID, NewProcessStatus.Waiting, new ProcessorEnum[]
			{
				ProcessorEnum.EntryColdSendEvent
			});
			foreach (long item in processIdList)
			{
				ProcessorData.ProcessService.SetProcessStatus(item, NewProcessStatus.NotProcessed);
			}
		}

		/// <summary>
		/// Reads the emitter name and total from the processed document and inserts an
		/// automatic-download entry row; with cold report updates on, it also records a cold update
		/// for the job's cold connection.
		/// </summary>
		protected void InsertTbEntryDocument(long logDocId, string cnpj, string proc, string cnpjToma = null, int? operationType = default(int?))
		{
			proc = uUtil.RemoveNamespaceFromXml(proc);
			// Namespaces are removed first and the root's namespace is then used for every lookup;
			// First() throws if emit/xNome or the required total element is missing.
			XDocument xDocument = XDocument.Parse(proc);
			XNamespace ns = xDocument.Root.Name.Namespace;
			string emitName = xDocument.Descendants(ns + "emit").Descendants(ns + "xNome").First().Value;
			double totalValue;
			double? totalValueDFe = null;
			if (this is EntryNFeDFeConsultProcessor)
			{
				// Totals are parsed with en-US culture so 1234.56 reads with a decimal point
				// whatever the machine culture. NFe uses total/vNF with optional vNFTot;
				// simplified CTe (cteSimpProc) total/vTPrest; other CTe and CTeOS vPrest/vTPrest
				// with optional imp/vTotDFe; anything else, MDFe included, tot/vCarga.
				totalValue = Convert.ToDouble(xDocument.Descendants(ns + "total").Descendants(ns + "vNF").First().Value, new CultureInfo("en-US"));
				totalValueDFe = TryParseDoubleFromElement(xDocument, ns, "total", "vNFTot");
			}
			else if (this is EntryCTeDFeConsultProcessor || this is EntryCTeOSDFeConsultProcessor)
			{
				if (proc.Contains("cteSimpProc"))
				{
					totalValue = Convert.ToDouble(xDocument.Descendants(ns + "total").Descendants(ns + "vTPrest").First().Value, new CultureInfo("en-US"));
				}
				else
				{
					totalValue = Convert.ToDouble(xDocument.Descendants(ns + "vPrest").Descendants(ns + "vTPrest").First().Value, new CultureInfo("en-US"));
					totalValueDFe = TryParseDoubleFromElement(xDocument, ns, "imp", "vTotDFe");
				}
			}
			else
			{
				totalValue = Convert.ToDouble(xDocument.Descendants(ns + "tot").Descendants(ns + "vCarga").First().Value, new CultureInfo("en-US"));
			}
			_log.Debug(string.Format("Inserido documento na TBENTRYDOCUMENT para o LogDocId: {0}, CNPJToma : {1}", logDocId, cnpjToma));
			_docEntryService.InsertDocumentEntry(logDocId, emitName, totalValue, cnpj, cnpjToma, EntryDocumentsEntryTypeEnum.AutomaticDownload, operationType, totalValueDFe);
			if (GeneralSettings.Instance.ColdConfig.UpdateReport)
			{
				// The cold connection comes from the subclass's job config, CTeOS using
				// CTeColdConnectionID; a value of 0 means no cold update is recorded.
				long coldConnectionId = 0L;
				EntryNFeDFeConsultProcessor entryNFeDFeConsultProcessor = this as EntryNFeDFeConsultProcessor;
				if (entryNFeDFeConsultProcessor != null)
				{
					coldConnectionId = entryNFeDFeConsultProcessor.EntryJob.XMLConfig.NFeColdConnectionID;
				}
				else
				{
					EntryCTeDFeConsultProcessor entryCTeDFeConsultProcessor = this as EntryCTeDFeConsultProcessor;
					if (entryCTeDFeConsultProcessor != null)
					{
						coldConnectionId = entryCTeDFeConsultProcessor.EntryCTeJob.XMLConfig.CTeColdConnectionID;
					}
					else
					{
						EntryCTeOSDFeConsultProcessor entryCTeOSDFeConsultProcessor = this as EntryCTeOSDFeConsultProcessor;
						if (entryCTeOSDFeConsultProcessor != null)
						{
							coldConnectionId = entryCTeOSDFeConsultProcessor.EntryCTeOSJob.XMLConfig.CTeColdConnectionID;
						}
						else
						{
							EntryMDFeDFeConsultProcessor entryMDFeDFeConsultProcessor = this as EntryMDFeDFeConsultProcessor;
							if (entryMDFeDFeConsultProcessor != null)
							{
								coldConnectionId = entryMDFeDFeConsultProcessor.EntryMDFeJob.XMLConfig.MDFeColdConnectionID;
							}
						}
					}
				}
				if (coldConnectionId > 0)
				{
					Tuple<TorrelioEntryJobVO, string, long?> paramsTuple = new Tuple<TorrelioEntryJobVO, string, long?>(null, ProcessorData.DocumentKey, coldConnectionId);
					_coldUpdateManagerService.InsertColdUpdate(_coldUpdateManagerService.CreateColdUpdateManagerReport(null, EntryDocumentsEntryTypeEnum.AutomaticDownload.GetDescription(), false, ColdUpdateReport.ColdUpdateReportKindEnum.TypeEntry, paramsTuple));
				}
			}
		}

		/// <summary>
		/// Returns null when the element is absent, blank or not an en-US number, so the optional
		/// totals never throw.
		/// </summary>
		private double? TryParseDoubleFromElement(XDocument xDoc, XNamespace ns, string parentTag, string childTag)
		{
			string value = xDoc.Descendants(ns + parentTag).Descendants(ns + childTag).FirstOrDefault()?.Value;
			if (string.IsNullOrWhiteSpace(value))
			{
				return null;
			}
			double result;
			if (double.TryParse(value, NumberStyles.Any, new CultureInfo("en-US"), out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// The first call (LogDocID 0) creates the log document and stores the returned id; later
		/// calls pass the existing id and also set emission date and CNPJ explicitly. The second
		/// argument is the nine characters at index 25 of documentKey, so the key needs at least 34
		/// characters.
		/// </summary>
		protected void InsertLogDocument(string documentKey, DateTime emissionDate, int jobId, string xPed = null, string xDestName = null, string destCnpj = null, double totalValue = 0.0, double totalValueDFe = 0.0, string EmitCNPJ = null, string fileName = null, string tracking = null)
		{
			if (ProcessorData.LogDocID == 0L)
			{
				ProcessorData.LogDocID = MessagesManager.InsertLogDocument(documentKey, documentKey.Substring(25, 9), jobId, emissionDate, LogDocumentPendingStatusEnum.Finalized, xPed, 0L, false, xDestName, destCnpj, totalValue, totalValueDFe, EmitCNPJ);
				_log.DebugFormat("Inserido LogDocument na base para o Job: {0}, CNPJ: {1}, Conexão: {2}, LogDocId: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, ProcessorData.LogDocID);
			}
			else
			{
				ProcessorData.LogDocID = MessagesManager.InsertLogDocument(documentKey, documentKey.Substring(25, 9), jobId, emissionDate, LogDocumentPendingStatusEnum.Finalized, xPed, ProcessorData.LogDocID, false, xDestName, destCnpj, totalValue, totalValueDFe, EmitCNPJ);
				ProcessorData.LogDocumentService.SetEmissionDate(ProcessorData.LogDocID, emissionDate);
				ProcessorData.LogDocumentService.SetCnpjDocument(ProcessorData.LogDocID, destCnpj);
				_log.DebugFormat("Atualizando LogDocument na base para o Job: {0}, CNPJ: {1}, Conexão: {2}, LogDocId: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, ProcessorData.LogDocID);
			}
		}

		/// <summary>
		/// Builds an event row from the evento's dhEvento and the reply's infEvento (nProt, cStat,
		/// dhRegEvento), linked to the specific process's log document and process data; central
		/// also gets a file name from DocumentKey and ticks plus a new tracking GUID.
		/// </summary>
		protected void CreateEvent(EventEnum eventEnum, short nSeq, XElement evento, XElement retEvento, NewProcessVO specificProcess)
		{
			XElement infEvento = retEvento.FindChild("infEvento");
			EventsVO eventsVO = new EventsVO();
			eventsVO.TpEvento = Convert.ToInt16(eventEnum.GetHashCode());
			eventsVO.NSeq = nSeq;
			eventsVO.NProt = Convert.ToInt64(infEvento.FindChild("nProt").ValueOrDefault());
			eventsVO.EventDate = Convert.ToDateTime(evento.FindChild("dhEvento").ValueOrDefault());
			eventsVO.LogDocid = specificProcess.LogDocId;
			eventsVO.ProcessDataID = specificProcess.ProcessDataID;
			eventsVO.CStat = Convert.ToInt16(infEvento.FindChild("cStat").ValueOrDefault());
			eventsVO.DHRegEvento = Convert.ToDateTime(infEvento.FindChild("dhRegEvento").ValueOrDefault());
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
			{
				eventsVO.FileName = $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}_evt_dfe-aut.xml";
				eventsVO.Tracking = Convert.ToString(Guid.NewGuid());
			}
			_eventService.InsertEvent(eventsVO);
		}

		/// <summary>
		/// An authorized event of a document the distribution returned (procEventoNFe/CTe/MDFe), recorded as
		/// HandleResEventoNFe records a summary: a registry process and the EntryProcEvento* process carry it, the event
		/// row is inserted (CreateEvent), a cancellation marks the document EntryCancelled, and the job's cold
		/// connection and integration get their event processes. While the document's authorization is not in the base
		/// the event is kept in DFe\UnprocessedEvents\&lt;cnpj&gt; (job id as the fourth part of the file name), where
		/// DFeUnprocessEventManager takes it up again, and false is returned; true when recorded or already there.
		/// </summary>
		protected bool HandleProcEvento(XDocument procEvento, string document, string cnpj, string prefix, string eventTag, EventEnum eventType,
			TorrelioEntryJobVO job, ProcessorEnum procEventoKind, long connectionId, long coldConnectionId, ProcessorEnum integrationKind)
		{
			XElement evento = procEvento.FindElement(eventTag);
			// The reply tag is eventTag with its first letter capitalised and ret in front, e.g.
			// eventoCTe gives retEventoCTe.
			XElement retEvento = procEvento.FindElement("ret" + char.ToUpper(eventTag[0]) + eventTag.Substring(1));
			XElement infEvento = evento.FindChild("infEvento");
			string tpEvento = infEvento.FindChild("tpEvento").ValueOrDefault();
			short nSeq = Convert.ToInt16(infEvento.FindChild("nSeqEvento").ValueOrZero());
			string key = ProcessorData.DocumentKey.RemoveDocumentKeyPrefix();
			// Name used only in logs: prefix CTe, key K, tpEvento 123456 and nSeq 2 give
			// CTeK1234562.
			string evName = prefix + key + tpEvento + nSeq;

			// Only EntryAuthorized or EntryAuthorizedOutOfDate count, and a LogDocID of 0 is
			// treated as not authorized.
			bool authorized = ProcessorData.LogDocID > 0 && ProcessorData.LogDocumentService.HasStatus(ProcessorData.LogDocID,
				LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryAuthorizedOutOfDate);
			if (!authorized)
			{
				_log.DebugFormat("O evento {0} não será processado, pois a autorização do documento não está inserida na base de processamento.", evName);
				if (!string.IsNullOrWhiteSpace(cnpj))
				{
					string unprocessedEvents = Path.Combine(RegConfig.Instance.PathWorkFolder, "DFe", "UnprocessedEvents", cnpj);
					Directory.CreateDirectory(unprocessedEvents);
					string unprocessedFile = Path.Combine(unprocessedEvents, string.Format("{0}{1}_{2}_{3}_{4}_procEvento{0}.xml", prefix, key, tpEvento, nSeq, job.id));
					// An existing file is left alone, so a repeated event keeps the first copy;
					// with a blank CNPJ nothing is saved yet false is still returned.
					if (!File.Exists(unprocessedFile))
						File.WriteAllText(unprocessedFile, document);
				}
				return false;
			}

			// Duplicates are matched on log document, event type and sequence number.
			if (_eventService.HasPendingOrReceivedEvent(ProcessorData.LogDocID, eventType, nSeq))
			{
				_log.DebugFormat("O evento {0} não será processado, pois já existe um evento com as mesmas caracteristicas na base de dados.", evName);
				return true;
			}

			// Unlike the unprocessed-event file, this registry file name carries no job id.
			string fileName = string.Format("{0}{1}_{2}_{3}_procEvento{0}.xml", prefix, key, tpEvento, nSeq);
			_log.DebugFormat("Criando processo de registro para o evento {0}", evName);
			// Order matters: the specific process copies JobID, LogDocId, ProcessDataID and
			// ProcessID from the registry process, and CreateEvent takes LogDocid and
			// ProcessDataID from the specific one.
			NewProcessVO registryProc = CreateRegistryProcess(ProcessorEnum.RegistryEvent, job.id, ProcessorData.LogDocID, document, fileName);
			NewProcessVO specificProc = CreateSpecificProcess(procEventoKind, registryProc, connectionId, NewProcessStatus.Processed, 0);
			CreateEvent(eventType, nSeq, evento, retEvento, specificProc);

			if (tpEvento == "110111")
				MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, LogDocumentStatusEnum.EntryCancelled);

			if (coldConnectionId > 0)
				CreateSpecificProcess(ProcessorEnum.EntryColdSendEvent, registryProc, coldConnectionId, NewProcessStatus.NotProcessed, 0);

			// An integration process is added only when the job has an Integration and a non-empty
			// FileIntegration.
			if (job.Integration != null && !string.IsNullOrEmpty(job.FileIntegration))
				CreateSpecificProcess(integrationKind, registryProc, connectionId, NewProcessStatus.NotProcessed, 0);

			MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, LogDocumentStatusEnum.ProcessedEvent);
			return true;
		}

		/// <summary>
		/// Records an event from a summary document: sequence, protocol and dhRecbto come from the
		/// document, dhRecbto serving as both event and registration time, and CStat is fixed at
		/// 135.
		/// </summary>
		protected void CreateResEvent(EventEnum eventEnum, XDocument xdoc, NewProcessVO specificProcess)
		{
			EventsVO eventsVO = new EventsVO();
			eventsVO.TpEvento = Convert.ToInt16(eventEnum.GetHashCode());
			eventsVO.NSeq = Convert.ToInt16(xdoc.FindElement("nSeqEvento").ValueOrZero());
			eventsVO.NProt = Convert.ToInt64(xdoc.FindElement("nProt").ValueOrDefault());
			eventsVO.EventDate = Convert.ToDateTime(xdoc.FindElement("dhRecbto").ValueOrDefault());
			eventsVO.LogDocid = specificProcess.LogDocId;
			eventsVO.ProcessDataID = specificProcess.ProcessDataID;
			eventsVO.CStat = 135;
			eventsVO.DHRegEvento = Convert.ToDateTime(xdoc.FindElement("dhRecbto").ValueOrDefault());
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
			{
				eventsVO.FileName = $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}_evt_dfe-aut.xml";
				eventsVO.Tracking = Convert.ToString(Guid.NewGuid());
			}
			_eventService.InsertEvent(eventsVO);
		}

		/// <summary>
		/// Adds a process already marked Processed that holds the original document and file name;
		/// specific processes point to it as their registry process.
		/// </summary>
		protected NewProcessVO CreateRegistryProcess(ProcessorEnum kind, int jobId, long logDocId, string documentLegacy, string fileName)
		{
			NewProcessVO newProcessVO = new NewProcessVO();
			newProcessVO.JobID = jobId;
			newProcessVO.LogDocId = logDocId;
			newProcessVO.OriginalDocument = documentLegacy;
			newProcessVO.ProcessorType = kind;
			newProcessVO.InputFileName = fileName;
			newProcessVO.Status = NewProcessStatus.Processed;
			ProcessorData.ProcessService.AddProcess(newProcessVO);
			return newProcessVO;
		}

		/// <summary>
		/// Adds a child process that copies JobID, LogDocId and ProcessDataID from the registry
		/// process and sets RegistryProcessID to its ProcessID, so the registry process must be
		/// added first. connectionId and printId are cast to int.
		/// </summary>
		protected NewProcessVO CreateSpecificProcess(ProcessorEnum kind, NewProcessVO registryProcess, long connectionId, NewProcessStatus processStatus, long printId = 0L)
		{
			NewProcessVO newProcessVO = new NewProcessVO();
			newProcessVO.JobID = registryProcess.JobID;
			newProcessVO.LogDocId = registryProcess.LogDocId;
			newProcessVO.ProcessDataID = registryProcess.ProcessDataID;
			newProcessVO.RegistryProcessID = registryProcess.ProcessID;
			newProcessVO.ProcessorType = kind;
			newProcessVO.Status = processStatus;
			newProcessVO.ConnectionID = (int)connectionId;
			newProcessVO.PrinterID = (int)printId;
			ProcessorData.ProcessService.AddProcess(newProcessVO);
			return newProcessVO;
		}

		/// <summary>
		/// Does nothing; Process handles its own failures in its catch blocks.
		/// </summary>
		public void Recovery(Exception ex)
		{
		}
	}
}

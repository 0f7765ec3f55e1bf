/*
 * Serves a processed-documents screen: it downloads a stored process as its original text, its
 * processed document, an assembled proc XML or a PDF, and it also serves cold-file PDFs, builds a
 * semicolon-separated reprint log, opens the CSV export dialogs and creates interested-actor
 * events. GetFile turns the posted model into processor kinds through GetProcessorEnum, picks one
 * process from the process service, produces content according to FormatKey, and names the file
 * through GetDownloadFileName. The session slot SessionKeys.TempBuffer is shared state: the GET
 * ReprintLog and ExportCSV clear it, the POST ReprintLog fills it with CSV text, GetReprintLogFile
 * reads it and GetPDF reads and then removes it. The reprint log therefore needs the order GET
 * ReprintLog, POST ReprintLog, then GetReprintLogFile.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.B2BService;

namespace eMonitor.Controllers
{
	public partial class ProcessedDocumentsController : AbstractController
	{
		public ActionResult GenerateInterestedActor(int jobId, long documentId, string documentKey, string nSeq, string CNPJ, bool tpAut)
		{
			IInputConnectionService inputService = (IInputConnectionService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);
			IProcessService processService = (IProcessService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.Process);
			ITorrelioJobService jobService = (ITorrelioJobService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);
			JalvaTec.eForms.Services.Business.User.UserEntityDTO usuariologonado = Helper.GetCurrentUser();
			ILogService logService = (ILogService)((AbstractServiceFactory)ServiceFactory.Instance.Factory).GetService(ServiceConst.Log);
			// The action is logged before the try block, so it is recorded even when building or
			// queuing the event fails afterwards.
			logService.AddAction(documentId, ActionEnum.CreateInterestedActor, usuariologonado.UserName, usuariologonado.Domain);
			try
			{
				TorrelioJobVO torrelioJob = jobService.FindTorrelioJobByCode(jobId);

				// The job found by its code goes into the event conversion along with the key,
				// sequence, CNPJ and tpAut flag, and the result is the event document text.
				string eventDocument = JalvaTec.eForms.Services.Business.Events.EventsHelper.ConvertInterestedActorToEvt(documentKey, "", "", torrelioJob, nSeq, CNPJ, tpAut);

				// The job is cast to TORRELIOEletronicJobVO here; if the job is of another type,
				// the cast throws and the general catch below handles it.
				inputService.CreateEventOnInputConnection((TORRELIOEletronicJobVO)torrelioJob, eventDocument, documentKey, 110150);
				return JsonValidationSucess(string.Empty, "Evento de ator interessado criado com sucesso.");
			}
			catch (FormatException fex)
			{
				// A FormatException gets a short message, while every other exception gets a
				// message that points the user to the event log where it was written.
				uUtil.WriteExceptionOnEventViewer(fex, "JalvaTec e-Monitor");
				return JsonValidationError("Erro ao gerar o evento de ator interessado.");
			}
			catch (Exception ex)
			{
				uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
				return JsonValidationError("Erro ao gerar o evento de ator interessado. Verifique os logs de eventos para maiores detalhes.");
			}
		}

		/// <summary>
		/// Returns whatever bytes sit in SessionKeys.TempBuffer, so something must have stored a
		/// PDF there before the call; with a blank name the result carries no download file name,
		/// otherwise the name gets a ".pdf" suffix.
		/// </summary>
		public FileContentResult GetPDF(int index, string name = null)
		{
			FileContentResult pdf;
			if (string.IsNullOrWhiteSpace(name))
				pdf = new FileContentResult((byte[])Session[SessionKeys.TempBuffer], "application/pdf");
			else
				pdf = File((byte[])Session[SessionKeys.TempBuffer], "application/pdf", String.Format("{0}.pdf", name));

			// The buffer is removed after it is read, so each stored PDF can be fetched only once.
			Session.Remove(SessionKeys.TempBuffer);

			return pdf;
		}

		/// <summary>
		/// Serves the CSV text that the POST ReprintLog stored in the session; unlike GetPDF, it
		/// leaves the buffer in place, so repeated downloads return the same log.
		/// </summary>
		public FileContentResult GetReprintLogFile()
		{
			string log = Session[SessionKeys.TempBuffer].ToString();
			// UnicodeEncoding writes UTF-16 little-endian, its byte order mark first.
			var encoding = new UnicodeEncoding();
			return File(encoding.GetPreamble().Concat(encoding.GetBytes(log)).ToArray(), "text/csv", "Log_de_reimpressoes.csv");
		}

		[HttpPost]
		public FileContentResult GetFile(ProcessedDocumentsDownloadModel document)
		{
			IProcessService processService = (IProcessService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.Process);

			// An unrecognised DocumentModel yields an empty list.
			List<ProcessorEnum> enums = this.GetProcessorEnum(document);

			NewProcessVO process = new NewProcessVO();
			// When there are several processor kinds and the format is not "proc", the first
			// process returned for them is used.
			if(enums.Count > 1 && document.FormatKey != "proc")
				process = processService.GetProcessList(document.DocumentId, enums.ToArray()).First();
			else
				if(document.FormatKey == "proc" && enums.Count > 1)
					process = processService.GetProcessList(document.DocumentId, enums.ToArray()).First(x => !string.IsNullOrEmpty(x.AutXml));
				else
				{
					if(document.FormatKey == "proc")
					{
						// With a single kind and the "proc" format, the list is searched in two
						// passes: first for a process with authorization XML, then for one whose
						// document already contains a "<proc" element; if neither pass matches,
						// process stays null.
						List<NewProcessVO> processList = processService.GetProcessList(document.DocumentId, enums[0]);
						NewProcessVO auxProcess = processList.FirstOrDefault(x => !string.IsNullOrEmpty(x.AutXml));
						if(auxProcess == null)
						{
							auxProcess = processList.FirstOrDefault(x => x.Document.Contains("<proc"));
						}
						process = auxProcess;
					}
					else
						process = processService.GetProcessList(document.DocumentId, enums.ToArray()).First();
				}

			string fileContent = string.Empty;
			bool simpleFileName = false;
			switch(document.FormatKey)
			{
				case "ori":
					// The original document is read from a second lookup by RegistryProcessID that
					// leaves out the log document, and it is the only format that uses the plain
					// document key as its file name.
					NewProcessVO originalProcess = processService.GetProcessWithoutLogDocument(process.RegistryProcessID);
					fileContent = originalProcess.OriginalDocument;
					simpleFileName = true;
					break;
				case "doc":
					fileContent = process.Document;
					break;
				case "proc":
					fileContent = GetProcXml(document, process);
					break;
				case "pdf":
					ILogDocumentService service = (ILogDocumentService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.LogDocument);
					// The PDF model gets its status flags from the log-document service: Canceled
					// is true for either cancellation status, and Closed and Forbidden each check
					// a single status.
					LogDocumentForActionVO pdfModel = new LogDocumentForActionVO()
					{
						DocKey = process.DocumentKey,
						JobId = process.JobID,
						DocumentId = process.LogDocId,
						Canceled = service.HasStatus(process.LogDocId, new LogDocumentStatusEnum[] { LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.CanceledAsyncronously }),
						Closed = service.HasStatus(process.LogDocId, LogDocumentStatusEnum.Closed),
						Forbidden = service.HasStatus(process.LogDocId, LogDocumentStatusEnum.Forbidden)
					};

					GetPdfDocument(pdfModel);
					// Returns early, so this path skips the extension check and the Download
					// action log below; GetPDF takes its bytes from the session buffer, not from
					// fileContent, which is still empty here.
					return GetPDF(0, GetDownloadFileName(process, fileContent, false));
			}

			byte[] bytes = null;

			// Empty content leaves bytes null, so the download has no content.
			if(!string.IsNullOrEmpty(fileContent) )
				bytes = Encoding.UTF8.GetBytes(fileContent);

			// Any FormatKey outside the four cases leaves fileContent empty.
			FileContentResult result = new FileContentResult(bytes, "application/download");
			string filename = GetDownloadFileName(process, fileContent, simpleFileName);
			// The extension depends on the content: text that is well-formed XML is saved as .xml
			// and anything else as .txt.
			string type = JalvaTec.Services.Util.HelperXml.CheckWellFormedness(fileContent) ? "xml" : "txt";

			result.FileDownloadName = $"{filename}.{type}";

			Helper.LogAction(document.DocumentId, ActionEnum.Download);

			return result;
		}

		/// <summary>
		/// The switch compares the raw DocumentModel, not the stripped name, so only exact "env"
		/// and "inu" take the first two branches. Any other model is treated as an event, and its
		/// builder is chosen by whether the key contains "NFe", then "CTe", falling back to MDFe.
		/// Every builder receives the process document together with its authorization XML.
		/// </summary>
		private static string GetProcXml(ProcessedDocumentsDownloadModel document, NewProcessVO process)
		{
			string xmlResult = "";

			switch(document.DocumentModel)
			{
				case "env":
					xmlResult = B2BHelper.GetXmlB2B(process.Document, process.AutXml, process.JobID, false);
					break;

				case "inu":
					xmlResult = B2BHelper.GetXmlProcNullify(process.Document, process.AutXml, "");
					break;

				default:
					if(document.DocumentKey.Contains("NFe"))
					{
						xmlResult = B2BHelper.GetXmlEventB2BNFe(process.Document, process.AutXml, "");
					}
					else if(document.DocumentKey.Contains("CTe"))
					{
						xmlResult = B2BHelper.GetXmlEventB2BCTe(process.Document, process.AutXml, "");
					}
					else
					{
						xmlResult = B2BHelper.GetXmlEventB2BMDFe(process.Document, process.AutXml, "");
					}

					break;
			}
			return xmlResult;
		}

		/// <summary>
		/// Strips "_reject", "_adjust" and "evt_" wherever they appear in the model name, then maps
		/// the rest to processor kinds. For example, "evt_canc_reject" becomes "evt_canc" and then
		/// "canc", and with a key containing "CTe" it yields CTeCancel. Case labels are
		/// case-sensitive, so "deliveryreceipt" (CTe) and "deliveryReceipt" (NFe) are different
		/// models.
		/// </summary>
		private List<ProcessorEnum> GetProcessorEnum(ProcessedDocumentsDownloadModel document)
		{
			List<ProcessorEnum> enums = new List<ProcessorEnum>();

			string modelFileName = document.DocumentModel.Replace("_reject", "");
			modelFileName = modelFileName.Replace("_adjust", "");
			modelFileName = modelFileName.Replace("evt_", "");

			switch(modelFileName)
			{
				case "env":
					// The key test runs in order: "NFe" first, then "CTe"; any other key falls to
					// the MDFe kind.
					if(document.DocumentKey.Contains("NFe"))
					{
						enums.Add(ProcessorEnum.NFeSend);
					}
					else if(document.DocumentKey.Contains("CTe"))
					{
						enums.Add(ProcessorEnum.CTeSend);
					}
					else
					{
						enums.Add(ProcessorEnum.MDFeSend);
					}
					break;
				case "canc":
					if(document.DocumentKey.Contains("NFe"))
					{
						enums.Add(ProcessorEnum.NFeCancel);
					}
					else if(document.DocumentKey.Contains("CTe"))
					{
						enums.Add(ProcessorEnum.CTeCancel);
					}
					else
					{
						enums.Add(ProcessorEnum.MDFeCancelEvent);
					}
					break;
				// Only two families exist here, so a key without "NFe" always maps to the CTe
				// kind.
				case "cce":
					if(document.DocumentKey.Contains("NFe"))
					{
						enums.Add(ProcessorEnum.NFeCCe);
					}
					else
					{
						enums.Add(ProcessorEnum.CTeCCeEvent);
					}
					break;
				case "inu":
				// "inu" and "peds" share one mapping, and each adds two kinds, so GetFile takes
				// its several-kinds branches for them.
				case "peds":
					if(document.DocumentKey.Contains("NFe"))
					{
						enums.Add(ProcessorEnum.NFeNullify);
						enums.Add(ProcessorEnum.NFeCancelOrInut);
					}
					else
					{
						enums.Add(ProcessorEnum.CTeNullify);
						enums.Add(ProcessorEnum.CTeCancelOrInut);
					}
					break;
				// "block" covers six B2B and blocking kinds regardless of the key; GetFile then
				// uses the first process returned for any of them.
				case "block":
					enums.Add(ProcessorEnum.SendManifestationDestinationB2B);
					enums.Add(ProcessorEnum.SendDiscardReceiveB2B);
					enums.Add(ProcessorEnum.SendOperacaoNaoRealizadaB2B);
					enums.Add(ProcessorEnum.SendTicketRefundCteRegistry);
					enums.Add(ProcessorEnum.SendEntryDocumentsBlocked);
					enums.Add(ProcessorEnum.SendCTeDesblock);
					break;
				case "firstTimeEvent":
					enums.Add(ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent);
					break;
				case "secondTimeEvent":
					enums.Add(ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent);
					break;
				case "firstCancelTimeEvent":
					enums.Add(ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent);
					break;
				case "secondCancelTimeEvent":
					enums.Add(ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent);
					break;
				case "operationConfirm":
					enums.Add(ProcessorEnum.NFeOperationConfirmEvent);
					break;
				case "operationKnowledge":
					enums.Add(ProcessorEnum.NFeOperationKnowledgeEvent);
					break;
				case "operationNotConfirmed":
					enums.Add(ProcessorEnum.NFeOperationNotConfirmedEvent);
					break;
				case "operationUnknown":
					enums.Add(ProcessorEnum.NFeOperationUnknownEvent);
					break;
				case "multimodal":
					enums.Add(ProcessorEnum.CTeMultimodalEvent);
					break;
				// Adds both the single and the lot variants of the disagreement event, so a
				// process of either kind matches.
				case "disagreement":
					enums.Add(ProcessorEnum.CTeServiceDeliveryInDisagreementEvent);
					enums.Add(ProcessorEnum.CTeServiceDeliveryInDisagreementEventLot);
					break;
				case "disagreementcanc":
					enums.Add(ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent);
					break;
				case "deliveryreceipt":
					enums.Add(ProcessorEnum.CTeDeliveryReceiptEvent);
					break;
				case "deliverycanc":
					enums.Add(ProcessorEnum.CTeCancDeliveryReceiptEvent);
					break;
				case "insucess":
					enums.Add(ProcessorEnum.CTeInsuccessEvent);
					break;
				case "cancelinsucess":
					enums.Add(ProcessorEnum.CTeCancelInsuccessEvent);
					break;
				case "closing":
					enums.Add(ProcessorEnum.MDFeCloseEvent);
					break;
				case "conductorInclusion":
					enums.Add(ProcessorEnum.MDFeConductorInclusionEvent);
					break;
				case "dFeInclusion":
					enums.Add(ProcessorEnum.MDFeDFeInclusionEvent);
					break;
				case "transportPayment":
					enums.Add(ProcessorEnum.MDFeTransportPaymentEvent);
					break;
				case "checkout":
					enums.Add(ProcessorEnum.NFeCheckout);
					break;
				case "cancCheckout":
					enums.Add(ProcessorEnum.NFeCancCheckout);
					break;
				case "deliveryReceipt":
					enums.Add(ProcessorEnum.NFeDeliveryReceiptEvent);
					break;
				case "cancDeliveryReceipt":
					enums.Add(ProcessorEnum.NFeCancelOfDeliveryReceiptEvent);
					break;
				case "interestedPlayer":
					enums.Add(ProcessorEnum.NFeInterestedPlayer);
					break;
				case "financialconciliation":
					enums.Add(ProcessorEnum.NFeFinancialConciliationEvent);
					break;
				case "cancelfinancialconciliation":
					enums.Add(ProcessorEnum.NFeCancelFinancialConciliationEvent);
					break;
				case "insucessnfe":
					enums.Add(ProcessorEnum.NFeInsuccessEvent);
					break;
				case "cancelinsucessnfe":
					enums.Add(ProcessorEnum.NFeCancelInsuccessEvent);
					break;
				case "transportPaymentAlteration":
					enums.Add(ProcessorEnum.MDFePaymentAlterationEvent);
					break;
				case "NFeGenericCancellationEvent":
					enums.Add(ProcessorEnum.NFeGenericCancellationEvent);
					break;
		   		case "NFeImportALCZFM":
		   			enums.Add(ProcessorEnum.NFeImportALCZFMEvent);
		   			break;
		   		case "NFeEffectivePayment":
		   			enums.Add(ProcessorEnum.NFeEffectivePaymentEvent);
		   			break;
		   		case "NFeCBSTransfer":
		   			enums.Add(ProcessorEnum.NFeCBSTransferEvent);
		   			break;
		   		case "NFeIBSTransfer":
		   			enums.Add(ProcessorEnum.NFeIBSTransferEvent);
		   			break;
		   		case "NFeNoSupplyWithAdvancePayment":
		   			enums.Add(ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent);
		   			break;
		   		case "NFeLossOrTheftEventBySupplier":
		   			enums.Add(ProcessorEnum.NFeLossOrTheftBySupplierEvent);
		   			break;
		   		case "NFeUpdateEstimatedDeliveryDate":
		   			enums.Add(ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent);
		   			break;
		   		case "NFePresumedCreditAppropriation":
		   			enums.Add(ProcessorEnum.NFePresumedCreditAppropriationEvent);
		   			break;
				case "CTePaymentLink":
					enums.Add(ProcessorEnum.CTePaymentLinkEvent);
					break;
				case "CTeCancelPaymentLink":
					enums.Add(ProcessorEnum.CTeCancelPaymentLinkEvent);
					break;
				case "NFePaymentLink":
					enums.Add(ProcessorEnum.NFePaymentLinkEvent);
					break;
			}

			return enums;
		}

		/// <summary>
		/// Falls back to the bare document key when the job has no export format configuration.
		/// When it has one, it builds the B2B XML and passes it to the custom file name builder,
		/// which receives B2BEvent for an event process (EventID above zero, for example 5) and B2B
		/// otherwise.
		/// </summary>
		private string GetDownloadFileName(NewProcessVO process, string fileContent, bool simpleFileName)
		{
			// The service is looked up before the simpleFileName check, so the lookup happens even
			// when the plain key is returned.
			IExportFileFormatService exprotConfigService = (IExportFileFormatService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.ExportFileFormatService);

			string result = process.DocumentKey;

			if(simpleFileName)
			{
				//Retorno original deve ser simples.
				return result;
			}

			ExportFileFormatVO exportFileFormatVO = exprotConfigService.GetByJobId(process.JobID);
			if(exportFileFormatVO != null)
			{
				bool eventDocument = process.EventID > 0;
			   
				string xml = B2BHelper.GetXmlB2B(process.Document, process.AutXml, process.JobID, false);

				result = B2BHelper.GetJobFileNameCustom(eventDocument ? ProcessorEnum.B2BEvent : ProcessorEnum.B2B, xml, process.DocumentKey, exportFileFormatVO);
			}
			return result;
		}

		/// <summary>
		/// index selects an item from the print list that an earlier request stored under
		/// SessionKeys.HelperData.
		/// </summary>
		public ActionResult GetFileCold(int index)
		{
			List<PDFPrintingItemVO> printList = Session[SessionKeys.HelperData] as List<PDFPrintingItemVO>;
			PDFPrintingItemVO printItemVO = printList[index];

			ActionResult result = DocumentsHelper.CreatePDFFile(this, printItemVO, false, false, false);

			// A non-null result from CreatePDFFile is returned as is; on null, the item's access
			// key is returned as JSON instead.
			if(result != null)
				return result;

			return Json(printItemVO.AccessKey, JsonRequestBehavior.AllowGet);
		}

		public ActionResult ReprintLog()
		{
			JsonResult result = new JsonResult();
			result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
			// Clearing the buffer when the dialog opens keeps an earlier CSV from being served
			// before a new query runs.
			Session[SessionKeys.TempBuffer] = null;

			try
			{
				// The dialog model is built from the jobs that LoadJobs returns, and the POST
				// handler uses the same jobs to resolve the selected one.
				ProcessedDocumentsReprintLog model = new ProcessedDocumentsReprintLog(LoadJobs());
				return PartialView("_ReprintLog", model);
			}
			catch(Exception ex)
			{
				uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
				return JsonValidationError(string.Empty, Language.ProcessedDocumentsDownloadActionMsg_006);
			}
		}

		public ActionResult ExportCSV(long[] documentIds, bool allSearch)
		{
			JsonResult result = new JsonResult();
			result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
			Session[SessionKeys.TempBuffer] = null;

			try
			{
				// Stops first when the cold configuration, its file generator database connection,
				// or its connection string is missing or blank.
				if(GeneralSettings.Instance.ColdConfig == null || GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection == null || string.IsNullOrWhiteSpace(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString))
				{
					return JsonValidationError(string.Empty, "Não será possível solicitar o relatório pois o Cold Export não foi configurado");
				}
				JalvaTec.eForms.Services.Business.ColdInstance.IColdFileGeneratorInstanceService coldFileGeneratorInstanceService = (JalvaTec.eForms.Services.Business.ColdInstance.IColdFileGeneratorInstanceService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.ColdFileGeneratorInstance);

				//Verifica se existe uma instancia do colder para o modelo de documento.
				bool hasFileGenerator = coldFileGeneratorInstanceService.FindAllColdFileGeneratorInstances().Where(x => x.Registered == true && x.Kind == ColdFileGeneratorFileType.Report).Any();
				if(!hasFileGenerator)
				{
					return JsonValidationError(string.Empty, "Não será possível solicitar o relatório pois não existe uma instância do Cold File Generator para este tipo de documento");
				}

				ProcessedDocumentsExportCSVModel model = new ProcessedDocumentsExportCSVModel() { DocumentIds = documentIds, IsAllSearch = allSearch };

				// A full-search request opens the "_RequestCSV" view only on providers that are
				// neither Informix nor Oracle; on those two, or when specific documents are
				// selected, "_ExportCSV" opens. For example, allSearch on Informix gives
				// "_ExportCSV".
				if(allSearch && !(DatabaseContext.Instance.Provider is ConnectorInformixProvider) && !(DatabaseContext.Instance.Provider is ConnectorOracleProvider))
					return PartialView("_RequestCSV", model);

				return PartialView("_ExportCSV", model);
			}
			catch(Exception ex)
			{
				uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
				return JsonValidationError(string.Empty, Language.ProcessedDocumentsDownloadActionMsg_006);
			}
		}

		[HttpPost]
		public JsonResult ReprintLog(ProcessedDocumentsReprintLog model)
		{
			try
			{
				// The end date is stretched to the last second of its day, so an end date at
				// midnight becomes 23:59:59 of that day, and equal start and end dates cover the
				// whole day.
				DateTime finalDate = model.ReprintEndDate.AddDays(1).AddSeconds(-1);
				if(model.ReprintStartDate > finalDate)
					return new JsonResult() { Data = new { Error = "A data inicial não pode ser maior que a data final para a consulta dos documentos." } };

				ILogService logService = (ILogService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(ServiceConst.Log);
				// The selected job is resolved against the same job list that the dialog was built
				// from.
				long[] jobs = Helper.GetSelectedJob(model.ReprintJobId, LoadJobs());
				string csvResult = String.Empty;

				// Only Print actions within the job set and time range are read.
				DataSet dataSet = logService.GetActions(jobs, model.ReprintStartDate, finalDate, ActionEnum.Print);

				// A result with no table, or an empty first table, returns an error before the CSV
				// is written, so WriteCSV is reached only when there is at least one row.
				if(dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
					return new JsonResult() { Data = new { Error = "Nenhum registro encontrado." } };

				csvResult = WriteCSV(dataSet);
				// The CSV is kept in the session for GetReprintLogFile; the JSON keys Error,
				// Success and ValidationError let the client tell the three outcomes apart.
				Session[SessionKeys.TempBuffer] = csvResult;

				return new JsonResult() { Data = new { Success = "Arquivo disponivel para download." } };
			}
			catch(Exception ex)
			{
				uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
				return new JsonResult() { Data = new { ValidationError = Language.ProcessedDocumentsDownloadActionMsg_006 } };
			}
		}
		/// <summary>
		/// On Informix, documents come from a list stored by Helper under the name
		/// "DocumentsListInformix" instead of a new query; all other providers use
		/// FindAllLogDocumentsForActions.
		/// </summary>
		private List<LogDocumentForActionVO> GetDocumentsFromAction(long[] documentIds, bool allSearch, DocumentsFilterModel form)
		{
			if(DatabaseContext.Instance.Provider as ConnectorInformixProvider != null)
			{
				var docs = (List<LogDocumentMonitorVO>)Helper.GetListDocumentsInformix("DocumentsListInformix");

				var docsFiltered = allSearch ? docs
					: docs.Where(x => documentIds.Contains(x.DocumentId));

				// Filter status 108 or 109 narrows the list to documents whose status is Blocked.
				if(form.StatusId == 108 || form.StatusId == 109)
					docsFiltered = docsFiltered.Where(x => x.DocumentStatus == (int)LogDocumentStatusEnum.Blocked);

				return docsFiltered.Select(x => new LogDocumentForActionVO()
				{
					Cold = x.Colded,
					Printed = x.Printed || x.Reprinted || x.PrintedInFS || x.PrintedInFSDA || x.PrintedInDPEC || x.PrintedInSVC || x.PrintedInEPEC,
					DocKey = x.DocKey,
					DocNumber = x.DocNumber,
					Serie = x.DocSeries,
					DocumentId = x.DocumentId,
					JobId = x.JobId,
					Kind = x.GetStatusKind(),
					LastInteraction = x.ShowDate,
					EmissionDate = x.EmissionDate
				}).ToList();
			}
			else
			{
				return FindAllLogDocumentsForActions(documentIds, allSearch, form);
			}
		}

		/// <summary>
		/// Returns true only when all three event checks succeed with the same argument 1; the
		/// &amp;&amp; stops at the first check that returns false.
		/// </summary>
		private bool HasFinalEventStatus(long docId, IEventService eventService)
		{
			return eventService.HasPendingOrReceivedEvent(docId, EventEnum.NFeLossOrTheftEventBySupplier, 1) &&
			 eventService.HasPendingOrReceivedEvent(docId, EventEnum.Unknown, 1) &&
			 eventService.HasPendingOrReceivedEvent(docId, EventEnum.NFeLossOrTheftEventByAcquirer, 1);
		}

		#region [METODOS RELACIONADOS AO CSV]
		/// <summary>
		/// Writes the header line, a line break and then one line per row, all in one builder, and
		/// returns the resulting text.
		/// </summary>
		private string WriteCSV(DataSet dataSet)
		{
			StringBuilder str = new StringBuilder();

			WriteFileColumns(str);
			str.Append(Environment.NewLine);

			WriteFileContent(str, dataSet);

			return str.ToString();
		}

		/// <summary>
		/// The five header names are separated by semicolons with no trailing separator, in the
		/// same order as the row values written by WriteFileContent.
		/// </summary>
		private void WriteFileColumns(StringBuilder str)
		{
			str.Append("Série do documento;");
			str.Append("Número do documento;");
			str.Append("Data de emissão;");
			str.Append("Data de reimpressão;");
			str.Append("Usuário");
		}

		/// <summary>
		/// Reads only the first table; each value is turned into text and then parsed back by
		/// Convert.ToDateTime under the current culture before being written as day/month/year with
		/// seconds.
		/// </summary>
		private void WriteFileContent(StringBuilder str, DataSet dataSet)
		{
			foreach(DataRow row in dataSet.Tables[0].Rows)
			{
				string series = row["SERIE"].ToString();
				string number = row["DOCUMENTNUMBER"].ToString();
				string emissionDate = row["EMISSIONDATE"].ToString();
				string actionDate = row["ACTIONDATE"].ToString();
				string user = row["USERNAME"].ToString();

				str.AppendFormat("{0};{1};{2};{3};{4}", series, number, Convert.ToDateTime(emissionDate).ToString("dd/MM/yyyy HH:mm:ss"), Convert.ToDateTime(actionDate).ToString("dd/MM/yyyy HH:mm:ss"), user);
				str.Append(Environment.NewLine);
			}
			
			// Removes the last character of the text built so far, which falls inside the line
			// break appended after the final row.
			str.Remove(str.Length - 1, 1);
		}
		#endregion
	}
}

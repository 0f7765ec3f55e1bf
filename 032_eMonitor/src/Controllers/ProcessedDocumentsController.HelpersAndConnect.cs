/*
 * Supports the processed-documents screen: it finds which job threads and remoting endpoints a
 * document action needs and checks they respond, loads a document's messages and user actions for
 * detail views, serves a token-guarded external detail view, and exports document lists as CSV.
 * Much shared state lives in Session: job-to-thread and thread-to-port maps, the current document
 * list, the document and status kept for a later download, and a prepared CSV file. Validators
 * write failures into ModelState and return false, so callers read the errors after a false
 * result. CSV export runs in two steps, PrepareCSV then GetCSVFile, while CreateCSVRequest queues
 * a cold request instead.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using TORRELIO.eForms.CstatHelper.URLs.Abstract;
using TORRELIO.eForms.CstatHelper.URLs.CTe;
using TORRELIO.eForms.CstatHelper.URLs.MDFe;
using TORRELIO.eForms.CstatHelper.URLs.NFe;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.CData;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Security;
using JalvaTec.Util.Manager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region [ Private methods ]

        /// <summary>
        /// Maps jobs to the executor threads that must receive an action, using the JobThreads map
        /// in Session; a job id missing from that map throws KeyNotFoundException.
        /// </summary>
        private List<int> GetExecutorsFromDocuments(List<LogDocumentForActionVO> documents, int jobId)
        {
            var executors = new List<int>();

            var jobThreads = (Dictionary<int, int>)Session[SessionKeys.JobThreads];
            // A positive jobId means one job was selected, so only that job's thread is returned
            // and the documents list is ignored.
            if (jobId > 0)
            {
                executors.Add(jobThreads[jobId]);
            }
            else
            {
                // With no selected job, threads are collected from every document's job without
                // duplicates, in first-seen order; for example, documents from jobs 3, 3 and 7
                // mapped to threads 1, 1 and 2 give [1, 2].
                foreach (var d in documents)
                {
                    var exec = jobThreads[(int)d.JobId];
                    if (!executors.Contains(exec))
                        executors.Add(exec);
                }
            }

            return executors;
        }
        private List<LogDocumentForActionVO> FindAllLogDocumentsForActions(long[] documentIds, bool allSearch, DocumentsFilterModel form)
        {
            // The filter is rebuilt from the posted form, with no command, so an "all search"
            // action covers the same rows as the current grid.
            var filter = TransformFilterToData(null, form);
            var service = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var documents = service.FindAllLogDocumentForActions(documentIds, allSearch, filter);
            return documents;
        }
        /// <summary>
        /// Builds one remoting client per thread and starts each distinct client once. Returns
        /// false on the first problem, with the reason in ModelState, so clients may be only partly
        /// filled when false is returned.
        /// </summary>
        private bool ValidateRemoting(List<int> threadIds, string msgError, out IDictionary<int, IRemoting> clients)
        {
            clients = new Dictionary<int, IRemoting>();

            //Utilizado para não realizar mais de uma chamada remoting no mesmo Thread
            IDictionary<int, IRemoting> tempClients = new Dictionary<int, IRemoting>();
            foreach (var thread in threadIds)
            {
                // Thread-to-port map kept in Session; a port of -1 marks a thread with no remoting
                // endpoint.
                var portas = (Dictionary<int, int>)Session[SessionKeys.RemotingPorts];
                // A thread id of -1 means the job has no running thread; a second message is added
                // when several threads were requested, so the user knows the whole batch was
                // refused.
                if (thread == -1)
                {
                    ModelState.AddModelError(string.Empty, string.Format(eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_001, msgError));
                    if (threadIds.Count > 1)
                        ModelState.AddModelError(string.Empty, string.Format(eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_002, msgError));
                    return false;
                }
                var porta = portas[thread];
                if (porta == -1)
                    return AddModelStateError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessedDocumentsReprocessActionMsg_006);

                // Threads that share a port share one proxy, keyed by port in tempClients, so each
                // endpoint is started only once in the loop below.
                if (!tempClients.ContainsKey(porta))
                {
                    // The connector host is resolved per port through the instance control id
                    // stored for that port in Session.
                    var instancesControlIds = (Dictionary<int, long>)Session[SessionKeys.InstancesControlIdsByPort];
                    long instanceControlId = instancesControlIds[porta];
                    // Activator.GetObject only creates a .NET Remoting proxy and does not contact
                    // the server, so the Start call below is the first real check that the
                    // endpoint answers.
                    tempClients[porta] = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + RegConfig.Instance.GetConnectorAddress(instanceControlId) + ":" + porta + "/RemotingImpl");
                }
                // Each requested thread is mapped to the proxy of its port; the caller looks
                // clients up by thread id.
                clients[thread] = tempClients[porta];
            }
            foreach (var r in tempClients.Values)
            {
                if (r == null)
                    return AddModelStateError(string.Empty, string.Format(eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_005, msgError));
                // Any exception from Start is turned into the same error message as a missing
                // proxy, and no later proxy is started.
                try { r.Start(); }
                catch { return AddModelStateError(string.Empty, string.Format(eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_005, msgError)); }
            }
            return true;
        }
        /// <summary>
        /// Runs the remoting checks for the given threads, then checks the selected job's thread
        /// and port, and finally allows Abort only for documents in a pending state. Any failure
        /// leaves its message in ModelState.
        /// </summary>
        private bool ValidateAction(ProcessRemotingType processType, List<int> threadIds, bool useAllDocuments, int docStatus, int selectedJobID, out IDictionary<int, IRemoting> clients)
        {
            // Only Print and Abort have a specific action name for the messages; any other process
            // type formats them with an empty string.
            string msgError = string.Empty;
            if (processType == ProcessRemotingType.Print)
                msgError = eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionErrorRePrint;
            if (processType == ProcessRemotingType.Abort)
                msgError = eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionErrorAbort;
            clients = new Dictionary<int, IRemoting>();
            if (!ValidateRemoting(threadIds, msgError, out clients))
                return false;

            else
            {
                // The selected job's thread is looked up again here, since the threads checked
                // above may come from the documents rather than from this job.
                if (((Dictionary<int, int>)Session[SessionKeys.JobThreads])[selectedJobID] == -1)
                    return AddModelStateError(string.Empty, string.Format(eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_001, msgError));
                var thread = -1;
                if (selectedJobID != 0)
                {
                    thread = ((Dictionary<int, int>)Session[SessionKeys.JobThreads])[selectedJobID];
                    var porta = ((Dictionary<int, int>)Session[SessionKeys.RemotingPorts])[thread];
                    if (porta == -1)
                        return AddModelStateError(string.Empty, string.Format(eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_004, msgError));
                }
                // docStatus goes through Int16 before the enum cast, so a value outside the Int16
                // range throws OverflowException.
                var status = (LogDocumentStatusEnum)Convert.ToInt16(docStatus);
                // Abort is allowed only when the status is SendPendency or ReturnPendency; any
                // other process type passes this step whatever the status is.
                if (processType == ProcessRemotingType.Abort && !(status == LogDocumentStatusEnum.SendPendency || status == LogDocumentStatusEnum.ReturnPendency))
                    return AddModelStateError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessedDocumentsValidateActionError_006);
                else
                    return true;
            }
        }
        /// <summary>
        /// Reads the first table returned by the log service and builds one row per action: the
        /// KIND column cast to ActionEnum gives the shown name, and USERNAME and ACTIONDATE are
        /// copied as they are.
        /// </summary>
        private List<ProcessedDocumentsDetailActionModel> LoadDocumentMessageActions(long documentId)
        {
            var service = (ILogService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Log);
            var actions = service.GetActions(documentId);
            var model = new List<ProcessedDocumentsDetailActionModel>();
            foreach (DataRow action in actions.Tables[0].Rows)
            {
                model.Add(new ProcessedDocumentsDetailActionModel
                {
                    ActionName = ((JalvaTec.eForms.VO.Log.ActionEnum)(Convert.ToInt32(action["KIND"])))
                                                                                                                       .GetDescription(),
                    UserName = action["USERNAME"].ToString(),
                    ActionDate = Convert.ToDateTime(action["ACTIONDATE"])
                });
            }
            return model;
        }
        /// <summary>
        /// Picks the status-code URL factory from the document model code: "55" uses NFe, "57" CTe
        /// and "58" MDFe. Any other model, including null, returns null.
        /// </summary>
        private string FindCstatUrl(int code, string model)
        {
            string url = null;
            switch (model)
            {
                case "55":
                    url = NFeUrlFactory.Instance.GetUrl(code);
                    break;

                case "57":
                    url = CTeUrlFactory.Instance.GetUrl(code);
                    break;

                case "58":
                    url = MDFeUrlFactory.Instance.GetUrl(code);
                    break;
            }
            return url;
        }
        /// <summary>
        /// Projects each stored message of the document into a detail row. The display date is
        /// shifted to the time zone of the given uf before it is turned into a string, while
        /// CreationDate keeps the raw MessageDate.
        /// </summary>
        private List<DocumentsDetailMessageModel> LoadDocumentMessage(ILogDocumentService service, long documentId, string model, int uf)
        {
            var messages = service.FindAllMessagesByDocumentId(documentId);
            // The model code passed in is used only for the URL lookup, and only for messages
            // whose Kind is not MessageFactoryType.Cstat; the other messages get a null CodeURL.
            var model1 = messages.Select<LogDocumentMessageVO, DocumentsDetailMessageModel>(message =>
                new DocumentsDetailMessageModel
                {
                    Message = message.MessageDesc,
                    Status = message.Status.ToString(),
                    Date = DataServiceHelper.ChangeDateToSpecificTimeZone(message.MessageDate, uf).ToString(),
                    CreationDate = message.MessageDate,
                    MessageCode = message.MessageCode.ToString(),
                    MessageType = message.MessageType,
                    CodeURL = message.Kind != MessageFactoryType.Cstat ? FindCstatUrl(message.MessageCode, model) : null
                }).ToList();
            return model1;
        }
        /// <summary>
        /// Returns false so that validators can add the error and end in one statement, as in
        /// "return AddModelStateError(...)".
        /// </summary>
        private bool AddModelStateError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return false;
        }
        /// <summary>
        /// Returns the key and message as anonymous JSON data, with GET allowed, and leaves
        /// ModelState unchanged.
        /// </summary>
        private JsonResult JsonValidationSucess(string key, string message)
        {
            return new JsonResult
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { key, message }
            };
        }
        /// <summary>
        /// This overload records the error in ModelState first and then returns whatever the
        /// JsonValidation extension builds from it.
        /// </summary>
        private JsonResult JsonValidationError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return ModelState.JsonValidation();
        }
        /// <summary>
        /// This overload does not touch ModelState; it always sends key "error" with the message.
        /// </summary>
        private JsonResult JsonValidationError(string message)
        {
            return new JsonResult
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { key = "error", message }
            };
        }
        /// <summary>
        /// Breaks text into lines of at most 55 characters, each ending in "\n". For 120 characters
        /// this gives lines of 55, 55 and 10 characters, with a trailing newline. Text of 55
        /// characters or fewer is returned unchanged, with no newline added.
        /// </summary>
        private string GetJustificationCCe(string content)
        {
            string result = string.Empty;
            if (content.Length > 55)
            {
                while (content.Length > 0)
                {
                    int witdh = content.Length >= 55 ? 55 : content.Length;
                    result += string.Format("{0}\n", content.Substring(0, witdh));
                    content = content.Remove(0, witdh);
                }
            }

            else
                return content;

            return result;
        }
        /// <summary>
        /// Reads the PrintERPDirectory value under HKLM\{VirtualPath}\Connector. A missing value
        /// gives an empty string, but a missing subkey makes OpenSubKey return null, so the
        /// GetValue call throws.
        /// </summary>
        private string GetPathErpPrintService()
        {
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false);
            var path = key.GetValue("PrintERPDirectory", "").ToString();
            return path;
        }

        #endregion

        #region [ Publics Methods ]

        /// <summary>
        /// Issues a one-time token for the external detail view; the creation time is stored with
        /// it so that TORRELIOConnectDetail can refuse tokens older than five minutes.
        /// </summary>
        public string TORRELIOConnectToken()
        {
            Guid token = Guid.NewGuid();

            _guidsForConnect.Add(token, DateTime.Now);

            return token.ToString();
        }

        /// <summary>
        /// Decrypts a semicolon-separated string holding two document lookup values and a token,
        /// checks the token, loads the document, and renders its detail with messages sorted by
        /// date. Every failure, including one thrown by the code, is shown as a _ValidationError
        /// partial view rather than an HTTP error.
        /// </summary>
        public ActionResult TORRELIOConnectDetail(string connectInformations)
        {
            try
            {
                connectInformations = Cryptography.Decrypt(Cryptography.TORRELIOConnectKey, connectInformations);

                // Fewer than three parts makes the indexing below throw, and that lands in the
                // catch block's generic message.
                var parameters = connectInformations.Split(';');

                if (string.IsNullOrWhiteSpace(parameters[0]) || string.IsNullOrWhiteSpace(parameters[1]) || string.IsNullOrWhiteSpace(parameters[2]))
                    return PartialView("_ValidationError", new ValidationError
                    {
                        Title = "Erro",
                        Error = "Todos os parâmetros devem ser informados."
                    });

                // An unknown token gives the default pair, whose time is DateTime.MinValue, so the
                // age test below rejects it. A token that is not a valid Guid makes Guid.Parse
                // throw into the catch block.
                var token = _guidsForConnect.FirstOrDefault(x => x.Key == Guid.Parse(parameters[2]));
                // The token is removed before its age is checked, so any presented token is used
                // up, even an expired one.
                _guidsForConnect.Remove(token.Key);

                if (DateTime.Now.Subtract(token.Value).TotalMinutes > 5)
                {
                    return PartialView("_ValidationError", new ValidationError
                    {
                        Title = "Erro",
                        Error = "Tempo limite para utilização do token excedido."
                    });
                }

                var service = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

                var document = service.FindLogDocumentForConnect(parameters[0], parameters[1]);

                if (document == null)
                {
                    return PartialView("_ValidationError", new ValidationError
                    {
                        Title = "Erro",
                        Error = "Documento não foi encontrado."
                    });
                }

                // The found document is kept in Session for later PDF or file downloads made from
                // this detail view.
                Session[SessionKeys.DocumentPDFConnect] = document;

                var model = new ProcessedDocumentsDetailModel
                {
                    DocumentId = document.DocumentId,
                    DocumentNumber = document.DocNumber,
                    JobName = $"{document.JobName} ({document.JobKind.GetDescription()})",
                    DocumentKey = document.DocKey,
                    Type = document.EmissionType
                };

                // After the key prefix is removed, characters 20–21 of the access key hold the
                // document model and characters 0–1 the state code, under the layout of the fiscal
                // access key; the model picks the URL factory and the state code picks the time
                // zone.
                var model2 = document?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(20, 2);
                var uf = Convert.ToInt32(document?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(0, 2));
                var messages = LoadDocumentMessage(service, document.DocumentId, model2, uf);

                // ordena pela data
                model.Messages = messages.OrderBy(x => DateTime.Parse(x.Date)).ToList();

                model.Actions.AddRange(LoadDocumentMessageActions(document.DocumentId));

                // Session.Add is used here rather than the indexer; the stored messages are the
                // ones sorted by date above.
                Session.Add(SessionKeys.DetailMessages, model.Messages);

                return PartialView("_DetailConnect", model);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return PartialView("_ValidationError", new ValidationError
                {
                    Title = "Erro",
                    Error = "Erro na obtenção dos detalhes do documento."
                });
            }
        }

        #endregion

        #region [ TORRELIOConnect - TORRELIOConnectDownload/GetPdfDocument ]

        /// <summary>
        /// Builds a print item for the document and asks DocumentsHelper for a PDF response,
        /// passing the canceled, closed and forbidden flags. When the helper returns null, the
        /// access key is sent as JSON instead.
        /// </summary>
        private ActionResult GetPdfDocument(LogDocumentForActionVO documentAction)
        {
            PDFPrintingItemVO pdfItem = DocumentsHelper.CreatePDFPrintingItem(documentAction);
            ActionResult documentActionResult = DocumentsHelper.CreatePDFFile((Controller)this,
                                                                                                    pdfItem,
                                                                                                    documentAction.Canceled,
                                                                                                    documentAction.Closed,
                                                                                                    documentAction.Forbidden);
            if (documentActionResult != null)
                return documentActionResult;

            return Json(pdfItem.AccessKey, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Checks that a stored process exists for the document in the requested status, then
        /// records that status in Session for the later download and returns the document id and
        /// key as JSON.
        /// </summary>
        private ActionResult GetFileDocument(LogDocumentForActionVO documentAction, LogDocumentStatusEnum status)
        {
            try
            {
                var procService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                var process = procService.GetProcess(documentAction.DocumentId, status);

                if (process == null)
                    return JsonValidationError(string.Empty, "Não consta na base o XML com filtro selecionado.");

                // For CancelationInProgress, the file is produced only when the first status
                // record has a CStat above 200; for example, 200 is refused and 217 is accepted.
                // If no record exists, the null access throws into the catch block.
                if (status.IsIn(LogDocumentStatusEnum.CancelationInProgress))
                {
                    var service = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
                    var statusVO = service.FindAllLogDocumentStatusByKind(process.LogDocId, process.ProcessID, status).FirstOrDefault();

                    if (!(statusVO.CStat > 200))
                        return JsonValidationError(string.Empty, "Arquivo não será gerado, pois a rejeição encontrada não pertence para SEFAZ.");
                }

                var document = new ProcessedDocumentsDetailModel
                {
                    DocumentId = documentAction.DocumentId,
                    DocumentKey = documentAction.DocKey
                };

                // The status's hash code is stored, not the enum itself, so the download step must
                // read the value back in the same form.
                Session[SessionKeys.StatusDownloadConnect] = status.GetHashCode();
                // Json is called without AllowGet, so ASP.NET MVC refuses to send this result in
                // answer to a GET request.
                return Json(document);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessedDocumentsDownloadActionMsg_006);
            }
        }

        /// <summary>
        /// Runs the same checks and stores the same session state as GetFileDocument; only the name
        /// of the caught exception differs.
        /// </summary>
        private ActionResult GetCSVDocument(LogDocumentForActionVO documentAction, LogDocumentStatusEnum status)
        {
            try
            {
                var procService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                var process = procService.GetProcess(documentAction.DocumentId, status);

                if (process == null)
                    return JsonValidationError(string.Empty, "Não consta na base o XML com filtro selecionado.");

                if (status.IsIn(LogDocumentStatusEnum.CancelationInProgress))
                {
                    var service = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
                    var statusVO = service.FindAllLogDocumentStatusByKind(process.LogDocId, process.ProcessID, status).FirstOrDefault();

                    if (!(statusVO.CStat > 200))
                        return JsonValidationError(string.Empty, "Arquivo não será gerado, pois a rejeição encontrada não pertence para SEFAZ.");
                }

                var document = new ProcessedDocumentsDetailModel
                {
                    DocumentId = documentAction.DocumentId,
                    DocumentKey = documentAction.DocKey
                };

                Session[SessionKeys.StatusDownloadConnect] = status.GetHashCode();
                return Json(document);
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessedDocumentsDownloadActionMsg_006);
            }
        }
        #endregion

        #region [ CSV ]
        /// <summary>
        /// Builds a CSV of the selected documents (or of the whole result list when IsAllSearch is
        /// set) and keeps it in Session, replying with an empty key and message on success. The
        /// file itself is then fetched through GetCSVFile.
        /// </summary>
        public ActionResult PrepareCSV(ProcessedDocumentsExportCSVModel exportData)
        {

            try
            {
                var service = (ILogDocumentService)ConnectorServiceFactory
                   .Instance.GetService(ServiceConst.LogDocument);
                ActionResult result = null;
                var msgError = string.Empty;
                List<LogDocumentManagerVO> documents = new List<LogDocumentManagerVO>();

                // For Informix and Oracle the grid's list is kept as LogDocumentMonitorVO under
                // its own session key, so each item is converted to LogDocumentManagerVO here;
                // other providers already keep that type under SessionKeys.Data.
                if (DatabaseContext.Instance.Provider is ConnectorInformixProvider ||
                    DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                {
                    var listDocuments = Session["DocumentsListInformix"] as
                        List<LogDocumentMonitorVO>;
                    foreach (var doc in listDocuments)
                    {
                        // The last manifestation is the TpEvento of the last history entry, or
                        // EventEnum.Unknown when the history is empty.
                        var statusEvent = doc.ManifestationHistory.LastOrDefault() != null
                            ? doc.ManifestationHistory.LastOrDefault().TpEvento
                            : (int)EventEnum.Unknown;
                        var newDoc = new LogDocumentManagerVO
                        {
                            DocumentId = doc.DocumentId,
                            Serie = doc.DocSeries,
                            DocNumber = doc.DocNumber,
                            EmitCNPJ = doc.EmitCNPJ,
                            Dest = doc.Dest,
                            DocKey = doc.DocKey,
                            EmissionDate = doc.EmissionDate,
                            DocumentStatus = doc.DocumentStatus,
                            Kind = doc.GetStatusKind(),
                            LastEventStatus = string.IsNullOrWhiteSpace(doc.LastEventStatus)
                          ? string.Empty
                          : doc.LastEventStatus.Equals("success")
                          ? "135"
                          : "999",
                            Cold = (bool)doc.Colded,
                            Printed = (bool)doc.Printed,
                            DPECEPEC = doc.GetDPEC_EPECStatus(),
                            LastManifestation = (EventEnum)statusEvent,
                            TotalValue = doc.TotalValue,
                            TotalValueDFe = doc.TotalValueDFe,
                            LastInteraction = doc.ShowDate,
                            XPed = doc.XPed,
                            DestName = doc.DestName,
                            LastRejection = doc.LastRejection
                        };

                        documents.Add(newDoc);
                    }
                }
                else
                {
                    documents = Session[eMonitor.Helpers.SessionKeys.Data] as List<LogDocumentManagerVO>;
                }

                // Without IsAllSearch, only documents whose ids were posted are kept; for example,
                // ids [5, 9] against a list of 1, 5 and 7 leave only document 5.
                if (!exportData.IsAllSearch)
                    documents = documents.Where(x =>
                        x.DocumentId.IsIn(exportData.DocumentIds)).ToList();

                if (documents == null || !documents.Any())
                    return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language
                        ._ActionSelectADocument);


                // The check is case-sensitive, so "report.CSV" becomes "report.CSV.csv".
                if (!exportData.FileName.EndsWith(".csv"))
                {
                    exportData.FileName += ".csv";
                }

                var user = Helper.GetCurrentUser();

                // The user's column settings decide which optional columns the report contains;
                // the fourth argument is always true.
                var bytes = JalvaTec.eForms.Services.Util.ReportsHelper.GetMonitorCSVReport
                    (documents, user.Config.Fields.AllowDisplayColumnFilterDest,
                        user.Config.Fields.AllowDisplayColumnLastRejectionOfTheDocument,true , user.Config.Fields.AllowDisplayEmitCNPJColumn, user.Config.Fields.AllowColumnISIBSCBSEmission).ToArray();
                result = new FileContentResult(bytes, "application/download")
                {
                    FileDownloadName = exportData.FileName
                };
                // The whole file is kept in Session until GetCSVFile reads it; a later PrepareCSV
                // call replaces it.
                Session[SessionKeys.TempBuffer] = result;

                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new { key = string.Empty, message = string.Empty }
                };
            }
            catch
            {
                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new { key = "Error", message = "Não foi possivel localizar o arquivo" }
                };
            }
        }

        /// <summary>
        /// Returns the file buffered by PrepareCSV, or null if nothing has been stored under
        /// TempBuffer in this session.
        /// </summary>
        [HttpPost]
        public FileContentResult GetCSVFile()
        {
            return (FileContentResult)Session[eMonitor.Helpers.SessionKeys.TempBuffer];
        }

        /// <summary>
        /// Instead of building the file now, stores a cold request that carries the previous
        /// monitor filter, serialized as CDATA, with CSV output and the user's column choices.
        /// </summary>
        public ActionResult CreateCSVRequest(ProcessedDocumentsExportCSVModel exportData)
        {
            try
            {
                // The BusinessException thrown here is caught by this method's own catch block, so
                // the client receives the generic "request could not be created" text, not this
                // message.
                if (string.IsNullOrWhiteSpace(exportData.RequestName))
                    throw new JalvaTec.eForms.VO.BusinessException("Informe a identificação para esta solicitação.");

                DocumentsFilterModel previousFilter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

                // The filter comes from the last filter saved under "DocumentsFilterModel",
                // combined with the current _command, rather than from posted data.
                var filter = TransformFilterToData(_command, previousFilter);
                var cData = new CDATA(filter.Serialize());

                var service = GetRequestColdService();

                var user = eMonitor.Helpers.Helper.GetCurrentUser();
                var request = new JalvaTec.eForms.VO.Cold.ColdRequestVO
                {
                    UserName = user.UserName,
                    Domain = user.Domain,
                    RequestDate = DateTime.Now,
                    RequestName = exportData.RequestName
                };
                request.RequestData.RequestSource = JalvaTec.eForms.VO.Cold.RequestSource.Monitor;
                request.RequestData.MonitorFilter = cData;
                request.RequestData.Options.IsCSV = true;
                request.RequestData.ShowDestColumn = user.Config.Fields.AllowDisplayColumnFilterDest;
                request.RequestData.ShowEmitCnpjColumn = user.Config.Fields.AllowDisplayEmitCNPJColumn;
                request.RequestData.ShowLastRejectionColumn = user.Config.Fields.AllowDisplayColumnLastRejectionOfTheDocument;

                // A successful insert replies with an empty key and message, the same shape
                // PrepareCSV uses for success.
                service.InsertRequest(request);

                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new { key = string.Empty, message = string.Empty }
                };
            }
            catch
            {
                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new { key = "Error", message = "A requisição não pode ser criada" }
                };
            }
        }
        #endregion
    }
}

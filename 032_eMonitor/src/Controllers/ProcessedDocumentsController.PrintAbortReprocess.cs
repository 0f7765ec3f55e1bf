/*
 * Prints, cold-prints, aborts and reprocesses documents selected on the processed-documents
 * screen. Each action loads the last DocumentsFilterModel through Helper, or builds one from
 * LoadJobs with StatusId 21 when none is stored. It resolves the documents with
 * GetDocumentsFromAction, checks their status kinds, and then renders a partial view or sends the
 * work to IRemoting executors found through the job-to-thread map kept in session. Print stores
 * the prepared document list in Session[SessionKeys.HelperData] and PrintDocuments reads it back,
 * so PrintDocuments expects Print to have run first in the same session. Outcomes are JSON:
 * localized valid/invalid counts, or ModelState errors turned into a validation payload, with
 * exceptions written to the event viewer.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using TORRELIO.eForms.CstatHelper;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using static eMonitor.Helpers.Helper;
using static JalvaTec.Util.Extension;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region Public Methods
        /// <summary>
        /// Chama a action que executa a impressão dos documentos de acordo com o filtro de pesquisa selecionados ou com os documentos selecionados
        /// </summary>
        /// <param name="documentIds">Ids dos documentos selecionados. Caso não tenha nenhum selecionado então passar nulo</param>
        /// <param name="allSearch">Indica se a seleção foi feita com todos os documentos daquela pesquisa</param>
        public ActionResult Print(long[] documentIds, bool allSearch)
        {
            // Any failure inside the action is logged and becomes the default print error, so the
            // view always receives JSON or the dialog.
            try
            {
                //Verificando se o array veio nulo da view
                if (documentIds == null || documentIds.Length == 0)
                    return JsonValidationError(string.Empty, Language._ActionSelectADocument);

                // The stored search filter lets an allSearch selection resolve against the same
                // query the user ran. The cast throws if a different type is stored under that
                // key, but a null passes through to the fallback below.
                DocumentsFilterModel filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

                if (filter == null)
                {
                    // This fallback filter uses StatusId 21, the same default that every action in
                    // this class uses.
                    filter = new DocumentsFilterModel(LoadJobs());
                    filter.StatusId = 21;
                }

                // Every resolved document must pass the status check below before the dialog can
                // open.
                List<LogDocumentForActionVO> documents = this.GetDocumentsFromAction(documentIds, allSearch, filter);

                foreach (var document in documents)
                {
                    // The emission type comes from the document key and can exempt a document
                    // whatever its kind.
                    string emissionType = DocKeyHelper.GetEmissionTypeFromDocumentKey(document.DocKey);
                    // A document enters this block only when its kind matches none of the listed
                    // kinds and its emission type is neither "2" nor "5". For example, a Cancelled
                    // document with emission type "1" enters the block.
                    if (
                        document.Kind != LogDocumentStatusEnum.Authorized &&
                        document.Kind != LogDocumentStatusEnum.Contingency &&
                        document.Kind != LogDocumentStatusEnum.SignatureFail &&
                        document.Kind != LogDocumentStatusEnum.Integrated &&
                        document.Kind != LogDocumentStatusEnum.ERPFail &&
                        document.Kind != LogDocumentStatusEnum.PrintServerIdentified &&
                        document.Kind != LogDocumentStatusEnum.PrintServerNotIdentified &&
                        !emissionType.IsEqualsAny("2", "5") &&
                        document.Kind != LogDocumentStatusEnum.CSTATReportDocSend &&
                        (int)document.Kind != 233 &&
                        document.Kind != LogDocumentStatusEnum.BatchFileGeneration
                     )
                    {
                        // An already printed document that is with the print server (sent or
                        // awaiting return) is let through rather than rejected.
                        if (document.Printed && (document.Kind == LogDocumentStatusEnum.PrintServerSended || document.Kind == LogDocumentStatusEnum.PrintServerGettingReturn))
                        {
                            continue;
                        }
                        // The first document that fails rejects the whole request, so none of the
                        // selection is printed.
                        return JsonValidationError(string.Empty, Language.ProcessedDocumentsPrintColdMsg_001);
                    }
                }

                // These settings are copied onto the filter so the _Print view can decide whether
                // a printer must be chosen and which printers to list.
                filter.RequirePrinterSelection = GeneralSettings.Instance.GeneralSettingsConfig.RequirePrinterSelection;

                filter.AllowDisplayPrinterOnlyLinkedUser = Helper.GetCurrentUser().Config.Fields.AllowDisplayPrinterOnlyLinkedUser;

                // The view receives numeric ordering by document number as its default.
                // PrintDocuments gets the user's choice back through orderByDocumentNumber.
                filter.OrderPrintByDocumentNumber = true;

                //Todos os documentos serão armazenados na sessão contendo todas as informações necessárias para realizar a impressão deles
                Session[SessionKeys.HelperData] = GetDocumentsFromAction(documentIds, allSearch, filter);

                // The filter is the dialog's model. The documents themselves travel through
                // session, not the view.
                return PartialView("_Print", filter);
            }
            catch (Exception e)
            {
                // The exception detail goes only to the event viewer. The client gets the generic
                // localized message.
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsPrintDefaultError);
            }
        }

        /// <summary>
        /// Executa a impressão dos documentos através dos remotings
        /// </summary>
        public ActionResult PrintDocuments(long printerId, long printServerId, bool orderByDocumentNumber)
        {
            // This service is used below to drop documents that already have a CSTAT report event
            // generation status.
            ILogDocumentService logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // The result stays empty unless everything succeeds, or it is replaced by the
            // validation JSON at the end.
            JsonResult result = new JsonResult();

            try
            {
                // The list stored by Print is read back and passed through GetSortDocuments before
                // any optional reordering.
                var documents = GetSortDocuments(Session[SessionKeys.HelperData] as List<LogDocumentForActionVO>);

                // Convert.ToInt64 gives numeric order, so "9" sorts before "10". A DocNumber that
                // is not numeric throws and ends in the outer catch.
                if (orderByDocumentNumber) documents = documents.OrderBy(x => Convert.ToInt64(x.DocNumber)).ToList();

                DocumentsFilterModel filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

                if (filter == null)
                {
                    filter = new DocumentsFilterModel(LoadJobs());
                    filter.StatusId = 21;
                }

                // These printers are the ones cached in session for the dialog, and they drive the
                // two checks below.
                List<PrinterVO> printers = Session[SessionKeys.Printers] as List<PrinterVO>;

                // A negative printerId means no printer was picked. This is an error only when
                // selection is required and printers exist, e.g. -1, required, 3 printers.
                if (printerId < 0 && filter.RequirePrinterSelection && (printers != null && printers.Count > 0))
                {
                    return JsonValidationError(string.Empty, "A impressora deve ser selecionada.");
                }
                // When selection is required but no printers are available, the request fails,
                // even if a printerId was sent.
                if (filter.RequirePrinterSelection && (printers == null || printers.Count == 0))
                {
                    return JsonValidationError(string.Empty, "Não existe(m) impressora(s) para ser(em) selecionada(s).");
                }

                var executors = GetExecutorsFromDocuments(documents, filter.JobId);
                IDictionary<int, IRemoting> remotings;

                // Nothing is sent when validation fails. The response is then the validation JSON
                // if ModelState has errors, or the empty result otherwise.
                if (ValidateAction(ProcessRemotingType.Print, executors, true, filter.StatusId, filter.JobId, out remotings))
                {
                    // With printServerId of 0 or less the destination is null. Otherwise the
                    // server's destAddress comes from the session connection list.
                    string destinationPath = printServerId > 0 ? (Session[SessionKeys.PrintServer] as List<FormConnectionVO>).FirstOrDefault(x => x.id == printServerId).destAddress : null;

                    string localDirectory = printServerId > 0 ? (Session[SessionKeys.PrintServer] as List<FormConnectionVO>).FirstOrDefault(x => x.id == printServerId).LocalDirectory : null;

                    // A configured local directory of that print server takes precedence over its
                    // destAddress.
                    if (!string.IsNullOrEmpty(localDirectory)) destinationPath = localDirectory;
                    
                    int valid = 0;

                    int invalid = 0;

                    // invalid starts at the full count and has the remaining count subtracted
                    // after RemoveAll, so it equals the number removed. For example, 10 documents
                    // with 2 removed gives invalid = 2.
                    invalid = documents.Count;

                    // HasStatus is queried once per document. The removed documents are neither
                    // printed nor written to the ERP file.
                    documents.RemoveAll(x => logDocService.HasStatus(x.DocumentId, LogDocumentStatusEnum.CSTATReportEventGeneration));

                    invalid -= documents.Count;

                    // The user's name goes into every ERP line and the file name, and the user's
                    // domain is passed to the remotings.
                    UserEntityDTO userLogon = Helper.GetCurrentUser();

                    // When an ERP print service path is configured, documents are written to a
                    // file in that folder instead of being sent through the remotings.
                    string pathErpPrintingService = GetPathErpPrintService();

                    if (!String.IsNullOrWhiteSpace(pathErpPrintingService))
                    {

                        // One line per eligible document is collected here, and the whole text is
                        // written as a single file.
                        StringBuilder str = new StringBuilder();

                        var userPrinter = string.Empty;

                        List<PrinterKeyVO> printerKeys = new List<PrinterKeyVO>();

                        
                        // Printer keys are resolved only for a positive printerId, so without a
                        // printer the printer field of each line stays empty.
                        if (printerId > 0)
                        {
                            printerKeys = (Session[SessionKeys.Printers] as List<PrinterVO>).FirstOrDefault(x => x.id == Convert.ToInt32(printerId)).PrinterKeys;

                            if (printerKeys.Count > 0)
                            {
                                if (userLogon.Id > 0)
                                {
                                    // If the logged user is linked to one of the printer's keys,
                                    // the user name is used as the printer field. Otherwise the
                                    // first key's printerKey is used.
                                    var printerRegistered = printerKeys.Find(p => p.userId == Convert.ToInt64(userLogon.Id));
                                    userPrinter = printerRegistered != null ? userLogon.UserName : printerKeys.Count > 0 ? printerKeys[0].printerKey : string.Empty;
                                }
                                else
                                {
                                    // Without a positive user id, the first printer key is always
                                    // used.
                                    userPrinter = printerKeys.Count > 0 ? printerKeys[0].printerKey : string.Empty;
                                }
                            }
                        }

                        // Only documents with one of the three kinds, already printed, or with
                        // emission type "2" or "5" are written. The rest are skipped and count
                        // neither as valid nor invalid.
                        foreach (var content in documents)
                        {
                            string emissionType = DocKeyHelper.GetEmissionTypeFromDocumentKey(content.DocKey);
                            
                            if (
                                content.Kind.IsIn(
                                    LogDocumentStatusEnum.Authorized,
                                    LogDocumentStatusEnum.BatchFileGeneration,
                                    LogDocumentStatusEnum.PrintServerIdentified
                                )
                                || content.Printed
                                || emissionType.IsEqualsAny("2", "5")
                                )
                            {
                                try
                                {
                                    // Each line has the format
                                    // keyWithoutPrefix;printer;destination;userName. A failure
                                    // while building one line counts that document as invalid and
                                    // the loop goes on.
                                    str.AppendLine($"{content.DocKey.RemoveDocumentKeyPrefix()};{userPrinter};{destinationPath};{userLogon.UserName}");
                                    valid++;
                                }
                                catch
                                {
                                    invalid++;
                                }
                            }
                        }

                        // One timestamp is taken so the main file and its backup get the same
                        // name.
                        DateTime dateLoaded = DateTime.Now;

                        // The name is HHmmssfff_user.env, e.g. 14:05:09.123 gives
                        // "140509123_<user>.env". The file is written even when no line qualified.
                        System.IO.File.WriteAllText($"{pathErpPrintingService}\\{dateLoaded.ToString("HHmmssfff")}_{userLogon.UserName}.env", str.ToString());

                        // The Connector key under HKLM at the domain's VirtualPath is opened
                        // read-only to read the backup switch.
                        RegistryKey keyConnector = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + $"\\{"Connector"}", false);

                        // A missing CopyERPPrintFile value reads as empty, which turns the backup
                        // off.
                        string copyPrintFile = keyConnector.GetValue("CopyERPPrintFile", "").ToString();

                        // Convert.ToBoolean accepts "True"/"False" in any case. Other text throws
                        // into the outer catch after the main file is already written.
                        if (!String.IsNullOrWhiteSpace(copyPrintFile) && Convert.ToBoolean(copyPrintFile))
                        {
                            // The Backup subfolder is created on demand the first time a backup is
                            // written.
                            string pathBackup = pathErpPrintingService + "\\Backup";

                            if (!Directory.Exists(pathBackup))
                                Directory.CreateDirectory(pathBackup);

                            // The backup holds exactly the same content under the same name as the
                            // main file.
                            System.IO.File.WriteAllText($"{pathBackup}\\{dateLoaded.ToString("HHmmssfff")}_{userLogon.UserName}.env", str.ToString());
                        }
                    }
                    else
                    {
                        // Both 0 and negative printer ids are sent to the remotings as -1.
                        long currentPrinterId = printerId > 0 ? printerId : -1;

                        // Each executor gets the full document list. valid and invalid are passed
                        // by ref, so every remoting adds to the same counters.
                        foreach (var id in executors)
                        {
                            try
                            {
                                remotings[id].CreatePrintProcess
                                (
                                    documents.Cast<object>().ToList(),
                                    id,
                                    userLogon.UserName,
                                    userLogon.Domain,
                                    currentPrinterId,
                                    destinationPath,
                                    ref invalid,
                                    ref valid
                                );
                            }
                            catch
                            {
                                // If one executor fails, a model error is added and the loop moves
                                // on to the other executors.
                                ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsPrintActionMsg_001);
                            }
                        }
                    }

                    if (ModelState.IsValid)
                    {
                        // Full success reports the valid count. Otherwise an error reports both
                        // counts, e.g. 8 printed and 2 invalid.
                        if (invalid == 0) result.Data = new { Information = string.Format(Language.ProcessedDocumentsPrintActionMsg_002, valid) };
                        else
                        {
                            ModelState.AddModelError(string.Empty, string.Format(Language.ProcessedDocumentsPrintActionMsg_003, valid, invalid));
                        }
                    }
                }

                // Any collected model error replaces the result with the validation JSON.
                if (!ModelState.IsValid) result = ModelStateDictionaryExtension.JsonValidation(this.ModelState);

                return result;
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsPrintDefaultError);
            }
        }

        /// <summary>
        /// Mostra a tela que executará a impressão dos documentos a frio
        /// </summary>
        /// <param name="documentIds">Ids dos documentos selecionados. Caso não tenha nenhum selecionado então passar nulo</param>
        /// <param name="allSearch">Indica se a seleção foi feita com todos os documentos daquela pesquisa</param>
        public ActionResult PrintCold(long[] documentIds, bool allSearch)
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            try
            {
                // An empty selection is rejected before the filter or the documents are loaded.
                if (documentIds == null || documentIds.Length == 0)
                {
                    return JsonValidationError(string.Empty, Language._ActionSelectADocument);
                }

                DocumentsFilterModel filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

                if (filter == null)
                {
                    filter = new DocumentsFilterModel(LoadJobs());
                    filter.StatusId = 21;
                }

                var documents = this.GetDocumentsFromAction(documentIds, allSearch, filter);

                //Verificando se em algum documento está sendo cancelado. Documentos que estão com status cancelados não podem ser impressos
                int cancelledDocuments = documents.Count(x => x.Kind == LogDocumentStatusEnum.Cancelled);
                // A single cancelled document rejects the whole cold print.
                if (cancelledDocuments > 0) return JsonValidationError(string.Empty, Language.ProcessedDocumentsCannotPrintCancelled);

                List<PDFPrintingItemVO> items = new List<PDFPrintingItemVO>();
                // This checks the filter's StatusId, not each document's kind, or requires every
                // document to have emission type "2" or "5". The Count > 0 guard matters because
                // All is true on an empty list.
                Boolean printColdCondition = ((LogDocumentStatusEnum)filter.StatusId).IsIn(LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Contingency, LogDocumentStatusEnum.SignatureFail, LogDocumentStatusEnum.Integrated, LogDocumentStatusEnum.ERPFail, LogDocumentStatusEnum.PrintServerNotIdentified, LogDocumentStatusEnum.CSTATReportDocSend, (LogDocumentStatusEnum)233, LogDocumentStatusEnum.PrintServerIdentified)
                                            || documents.Count > 0 && documents.All(d => DocKeyHelper.GetEmissionTypeFromDocumentKey(d.DocKey).IsEqualsAny("2", "5"));

                if (!printColdCondition)
                {
                    // Leaving items empty makes the following check return the validation JSON.
                    ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsPrintColdMsg_001);
                }
                else
                {
                    // The helper turns the documents into the PDF printing items that the
                    // _PrintCold dialog works from.
                    items = DocumentsHelper.GetPDFPrintingItems(documents);
                }

                // When there are no items, validation JSON is returned, even when ModelState holds
                // no error.
                if (items.Count > 0 && ModelState.IsValid)
                {

                    UserEntityDTO userLogon = GetCurrentUser();
                    // This log service comes from ServiceFactory, not from the
                    // ConnectorServiceFactory used by the print actions.
                    ILogService logServ = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);

                    var jobFields = FieldsByJobId(filter.JobId);

                    // A Print action is logged per item only when the job's fields enable
                    // AllowReprintLog. This happens while the dialog is prepared, before any page
                    // is printed.
                    if (jobFields.AllowReprintLog)
                    {
                        foreach (var i in items)
                        {
                            logServ.AddAction(i.LogDocID, ActionEnum.Print, userLogon.UserName, userLogon.Domain);
                        }
                    }

                    //Todos os documentos que foram adicionados na PDFPrintingItemVO guardados na sessão
                    Session[SessionKeys.HelperData] = items;
                }
                else return ModelStateDictionaryExtension.JsonValidation(this.ModelState);

                // The dialog gets the number of prepared items through ViewBag.Total.
                ViewBag.Total = items.Count;
                return PartialView("_PrintCold");

            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsPrintDefaultError);
            }
        }
        #endregion

        #region Abort

        /// <summary>
        /// Caso exista documentos a serem abortados, é validado se os documentos ainda estão sendo processados. 
        /// Uma vez que um processamento já foi finalizado, isso implica que ele não pode ser interrompido. 
        /// O processo de abortagem e suas regras pertencem ao core do sistema e não são gerenciados especificamente pelo monitor
        /// </summary>
        /// <param name="documentIds">Ids dos documentos selecionados. Caso não tenha nenhum selecionado então passar nulo</param>
        /// <param name="allSearch">Indica se a seleção foi feita com todos os documentos daquela pesquisa</param>
        public JsonResult Abort(long[] documentIds, bool allSearch)
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            try
            {
                DocumentsFilterModel filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

                if (filter == null)
                {
                    filter = new DocumentsFilterModel(LoadJobs());
                    filter.StatusId = 21;
                }

                // Unlike Print, a missing selection is not rejected up front. It fails here only
                // if no documents are resolved.
                var documents = this.GetDocumentsFromAction(documentIds, allSearch, filter);

                if (documents.Count == 0) return JsonValidationError(string.Empty, Language.ProcessedDocumentsValidateActionError_003);

                List<int> executors = this.GetExecutorsFromDocuments(documents, filter.JobId);
                IDictionary<int, IRemoting> remotings;

                // allSearch is passed through here, while PrintDocuments always passes true.
                if (this.ValidateAction(ProcessRemotingType.Abort, executors, allSearch, filter.StatusId, filter.JobId, out remotings))
                {
                    int valid = 0;
                    int invalid = 0;

                    // Each document is aborted separately, on the executor mapped from its own
                    // job.
                    foreach (var d in documents)
                    {
                        try
                        {
                            int jobId = (int)d.JobId;
                            // JobThreads maps a job id to an executor key. A job missing from it
                            // throws and is recorded as a model error for that document.
                            int id = ((Dictionary<int, int>)Session[SessionKeys.JobThreads])[jobId];
                            // A false return counts the document as invalid. A true return counts
                            // it as valid and logs an Abort action.
                            if (!remotings[id].Abort(d.DocumentId)) invalid++;
                            else
                            {
                                valid++;
                                Helper.LogAction(d.DocumentId, ActionEnum.Abort);
                            }
                        }
                        catch
                        {
                            // One message is added per failing document, and the remaining
                            // documents are still tried.
                            ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsAbortActionMsg_001);
                        }
                    }

                    if (ModelState.IsValid)
                    {
                        // Full success reports the valid count. Otherwise an error carries both
                        // the valid and the invalid counts.
                        if (invalid == 0) result.Data = new { Information = string.Format(Language.ProcessedDocumentsAbortActionMsg_002, valid) };
                        else ModelState.AddModelError(string.Empty, string.Format(Language.ProcessedDocumentsAbortActionMsg_003, valid, invalid));
                    }
                }

                if (!ModelState.IsValid) result = ModelStateDictionaryExtension.JsonValidation(this.ModelState);
                return result;
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsAbortDefaultError);
            }
        }
        #endregion

        #region Reprocess

        /// <summary>
        /// Caso exista documentos a serem reprocessados, é validado se os documentos ainda estão sendo processados. 
        /// Uma vez que um processamento já foi finalizado, isso implica que ele não pode ser reprocessado. 
        /// O processo de reprocessamento e suas regras pertencem ao core do sistema e não são gerenciados especificamente pelo monitor
        /// </summary>
        /// <param name="service">Serviço de log dos documentos</param>
        /// <param name="documents">Documentos a serem reprocessados</param>
        /// <param name="jobId">Id do job usado para buscar os executores</param>
        public JsonResult Reprocess(ILogDocumentService service, List<LogDocumentForActionVO> documents, int jobId)
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            try
            {

                // The caller supplies the documents. A null list throws into the catch and yields
                // the default reprocess error.
                if (documents.Count == 0) return JsonValidationError(string.Empty, Language.ProcessedDocumentsValidateActionError_003);

                foreach (var document in documents)
                {
                    // A null status of the last CSTAT event becomes empty so the "error"
                    // comparison below cannot throw.
                    string status = service.CheckStatusOfLastCSTATEventByDocumentID(document.DocumentId) ?? String.Empty;

                    // A document passes if its kind is in the list, its last CSTAT event status is
                    // "error", or it is BatchFileRemotingResponse. Any other document rejects the
                    // whole request before anything is reprocessed.
                    if (document.Kind != LogDocumentStatusEnum.PrintServerFail &&
                        document.Kind != LogDocumentStatusEnum.ERPFail &&
                        document.Kind != LogDocumentStatusEnum.Contingency &&
                        document.Kind != LogDocumentStatusEnum.RecoveryToBackup &&
                        document.Kind != LogDocumentStatusEnum.BatchFileGeneration &&
                        document.Kind != LogDocumentStatusEnum.Contingency &&
                        !status.Equals("error") &&
                        !(document.Kind == LogDocumentStatusEnum.BatchFileRemotingResponse))
                    {
                        return JsonValidationError(string.Empty, Language.ProcessedDocumentsReprocessActionMsg_001);
                    }
                }

                List<int> executors = this.GetExecutorsFromDocuments(documents, jobId);
                IDictionary<int, IRemoting> remotings;

                // When ValidateRemoting fails, nothing is reprocessed and the result depends only
                // on ModelState.
                if (this.ValidateRemoting(executors, String.Empty, out remotings))
                {

                    int invalid = 0;

                    foreach (var d in documents)
                    {
                        try
                        {
                            // A hidden document throws and is reported as out of date. It is not
                            // counted as invalid.
                            if (service.IsHidden(d.DocumentId)) throw new Exception();
                            int documentJobId = (int)d.JobId;
                            // The executor is chosen through the session job-to-thread map, keyed
                            // by the document's own job.
                            int id = ((Dictionary<int, int>)Session[SessionKeys.JobThreads])[documentJobId];

                            // A false return counts the document as invalid. A true return logs a
                            // Reprocess action.
                            if (!remotings[id].Reprocess(d.DocumentId)) invalid++;
                            else Helper.LogAction(d.DocumentId, ActionEnum.Reprocess);
                        }
                        catch
                        {
                            ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsReprocessOutOfDate);
                        }
                    }

                    if (ModelState.IsValid)
                    {
                        // Unlike Abort, these messages carry no counts.
                        if (invalid == 0) result.Data = new { Information = Language.ProcessedDocumentsReprocessActionMsg_002 };
                        else ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsReprocessActionMsg_003);
                    }
                }

                if (!ModelState.IsValid) result = ModelStateDictionaryExtension.JsonValidation(this.ModelState);
                return result;
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsReprocessDefaultError);
            }
        }

        public JsonResult ReprocessByEmissionType(ProcessedDocumentsReprocessModel reprocessModel)
        {
            ILogDocumentService logDocumentService = (ILogDocumentService)((ConnectorServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.LogDocument);

            // The filter and document lookup run before the try, so exceptions there are not
            // turned into the JSON error.
            DocumentsFilterModel filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

            if (filter == null)
            {
                filter = new DocumentsFilterModel(LoadJobs());
                filter.StatusId = 21;
            }

            // allSearch is false, so only the ids listed in the model are resolved.
            var documents = this.GetDocumentsFromAction(reprocessModel.DocumentsIds.ToArray(), false, filter);

            JsonResult result = new JsonResult();

            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            try
            {
                List<int> executors = this.GetExecutorsFromDocuments(documents, filter.JobId);

                IDictionary<int, IRemoting> remotings;

                if (this.ValidateRemoting(executors, String.Empty, out remotings))
                {
                    // totalDocuments counts the documents whose Reprocess call returned false.
                    int totalDocuments = 0;

                    foreach (var d in documents)
                    {
                        string emissionTypeOfDocument = d.DocKey.RemoveDocumentKeyPrefix().Substring(34, 1);

                        // A hidden document ends the whole loop through the catch. Documents
                        // already reprocessed before it stay reprocessed.
                        if (logDocumentService.IsHidden(d.DocumentId)) throw new Exception();

                        int jobId = (int)d.JobId;

                        // A job missing from JobThreads throws and also ends the loop.
                        int id = ((Dictionary<int, int>)Session[SessionKeys.JobThreads])[jobId];
                        long documentId = d.DocumentId;

                        // The emission type chosen in the dialog is passed to the executor for
                        // every document.
                        if (!remotings[id].Reprocess(documentId, reprocessModel.EmissionType))
                        {
                            totalDocuments++;
                        }
                        else
                        {
                            Helper.LogAction(d.DocumentId, ActionEnum.Reprocess);
                        }
                    }

                    if (ModelState.IsValid)
                    {
                        if (totalDocuments == 0)
                            result.Data = new { Information = Language.ProcessedDocumentsReprocessActionMsg_002 };
                        else
                            result.Data = new { Error = String.Format(Language.ProcessedDocumentsReprocessActionMsg_008, documents.Count() - totalDocuments, totalDocuments) };
                    }

                    if (!ModelState.IsValid) result = ModelStateDictionaryExtension.JsonValidation(this.ModelState);
                }
                else
                {
                    // A failed validation is thrown so the catch returns this text as the Error
                    // message.
                    throw new Exception("Erro. O reprocessamento não pode ser relizado. Verifique os serviços do Connector Service");
                }
                return result;
            }
            catch (Exception exception)
            {
                uUtil.WriteExceptionOnEventViewer(exception, "JalvaTec e-Monitor");
                // Errors here are returned as an Error property, not in the validation format the
                // other actions use.
                return new JsonResult { Data = new { Error = exception.Message }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
        }
        /// <summary>
        /// This renders the _Reprocess dialog with the model unchanged, so the user can pick the
        /// emission type for ReprocessByEmissionType.
        /// </summary>
        public ActionResult ReprocessOptionDialog(ProcessedDocumentsReprocessModel model)
        {
            return PartialView("_Reprocess", model);
        }     
    }
    #endregion
}

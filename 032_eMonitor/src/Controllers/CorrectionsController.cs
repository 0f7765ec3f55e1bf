/*
 * Serves the corrections screen for rejected NF-e documents tracked by the Selderix service. From
 * it a user can search them, fix the stored text or XML of one document, mark documents corrected,
 * resend or discard them, export CSV reports and edit the list of fixable rejection codes. Actions
 * share state through the ASP.NET session rather than controller fields. Index stores the
 * front-end model flag and the per-status reason code arrays, and Load stores the search result
 * under SessionKeys.Data; Resent, Corretion, CorretionAdjust, Corrected and Discard then pick rows
 * from that list by Id. A correction rewrites the compressed original document of a process, and
 * then either adds a new process or updates the existing one, before the front-end document is
 * marked Corrected.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.Monitor.Helpers;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Linq;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public class CorrectionsController : AbstractController
    {
        /// <summary>
        /// Chooses between the two front-end models. Index sets it from Helper.GetViewTypeAdjust
        /// and saves it to the session; GetCstatsAllowUserGroup and GetSelderixFrontEndStatus read
        /// it back from the session. When true, searches and reason lists are narrowed to the
        /// cstats allowed for the user, the Correct action opens the XML editor (CorretionAdjust)
        /// instead of the text form (Corretion), and discards skip the configured-code check.
        /// </summary>
        private bool _useSecondModelFrontEnd = false;

        // GET: /Corrections/

        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

            // Drops the previous search result, so grid binding returns an empty list and the
            // document actions find no rows until Load runs again.
            Session.Remove(SessionKeys.Data);

            // The flag is computed once here and saved to the session; later requests read it from
            // there rather than from this field.
            _useSecondModelFrontEnd = Helper.GetViewTypeAdjust();
            Session[SessionKeys.UseSecondModelFrontEnd] = _useSecondModelFrontEnd;

            // Must run before LoadReason in the model below: it fills the four per-status reason
            // code arrays in the session that LoadReason reads, and it re-reads the flag just
            // stored.
            GetSelderixFrontEndStatus();

            // LoadActions reads _useSecondModelFrontEnd, which was set two lines up, to decide
            // which correction action and which extra buttons appear.
            return View(new CorrectionsModel
            {
                Actions = LoadActions(),
                MKTList = LoadMKT(),
                Reason = LoadReason(),
            });
        }

        public ActionResult Help()
        {
            // The system version is shown inside the help partial view.
            ViewBag.Version = RegConfig.Instance.SystemVersion;

            return PartialView("_Help");
        }

        public JsonResult GetReasons(int status)
        {
            // The int from the client is cast straight to the status enum. LoadReason serves the
            // Corrected, Uncorrected and Resent values from their own session arrays, and any
            // other value gets the combined array.
            return new JsonResult() { Data = LoadReason((SELDERIXFrontEndStatusVO)status), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [HttpPost]
        public ActionResult Load(CorrectionsFilterModel filter)
        {
            // Validation errors come back as JSON only for Ajax requests; for other requests the
            // search goes on with whatever values were bound.
            if (!ModelState.IsValid && Request.IsAjaxRequest())
                return ModelState.JsonValidation();

            try
            {
                var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

                var selderixFilter = new SELDERIXFrontEndDocumentFilterVO
                {
                    MKT = filter.MKTId ?? InitField.iNumberOpt,
                    RejectionCause = filter.ReasonId ?? InitField.iNumberOpt,
                    Registro = filter.Register ?? InitField.iNumberOpt,
                    DocNumberRange = filter.DocumentNumber,
                    SeriesRange = filter.Serie,
                    Status = (SELDERIXFrontEndStatusVO)filter.StatusId.Value,
                    BeginDate = filter.StartDate,
                    EndDate = filter.EndDate.AddDays(1).AddSeconds(-1),
                    User = Helper.GetCurrentUser()
                };

                string message = string.Empty;
                // Besides building the cstat list, this call reloads _useSecondModelFrontEnd from
                // the session, so it must come before the service query below that passes the
                // flag. A non-empty message means the user has no group or no fixable cstats.
                List<int> cstatForUser = GetCstatsAllowUserGroup(ref message);

                if (!string.IsNullOrEmpty(message))
                {
                    ModelState.AddModelError("", message);
                    return ModelState.JsonValidation();
                }

                // Only the Values of the returned dictionary are used; each becomes one grid row.
                var documents = selderixService.FindFrontEndDocumentsDictionary(selderixFilter, _useSecondModelFrontEnd, cstatForUser);

                var data = new List<CorrectionsModel>();

                foreach (var document in documents.Values)
                {
                    // Resent and Corrected are derived from Status so the grid can show them as
                    // booleans. ProcessId, OriginalProcessId, JobId and ThreadJobId are kept for
                    // the later resend and correction actions.
                    data.Add(new CorrectionsModel
                    {
                        Id = document.Id,
                        MKT = document.MKT,
                        Register = document.Registro,
                        Serie = document.Serie,
                        DocNumber = document.DocumentNumber,
                        EmissionDate = document.EmissionDate,
                        ReturnDate = document.ReturnDate,
                        CStat = document.CStat,
                        DocumentStatus = document.Status,
                        Resent = document.Status == SELDERIXFrontEndStatusVO.Resent,
                        Corrected = document.Status == SELDERIXFrontEndStatusVO.Corrected,
                        Description = document.Description,
                        ProcessId = document.ProcessId,
                        OriginalProcessId = document.OriginalProcessId,
                        DocumentKey = document.DocumentKey,
                        JobId = document.JobId,
                        ThreadJobId = document.ThreadJobId
                    });
                }

                // The whole result is kept in the session. HttpSessionState.Add overwrites an
                // existing key, so each search replaces the last one. Paging, resend, correction,
                // mark-as-corrected and discard all work on this list.
                Session.Add(SessionKeys.Data, data);

                // Only the first page is returned here, while Total carries the full count so the
                // grid can page through GridAjaxBind. For example, 120 documents with PageSize 20
                // yield 20 rows and Total 120.
                return Json(new GridModel<CorrectionsModel>
                {
                    Data = data.Skip(0).Take(filter.PageSize),
                    Total = data.Count
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, Language._FilterDefaultErrorMessage);
                // Exception details go to the event log; the user sees only the generic filter
                // message.
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Grid callback for paging and sorting; it hands the whole session list to GridModel and
        /// lets the grid action attribute apply the requested page.
        /// </summary>
        [GridAction]
        public ActionResult GridAjaxBind()
        {
            var result = new JsonResult();

            // Falls back to an empty list when no search has been stored, such as right after
            // Index.
            result.Data = new GridModel<CorrectionsModel>(Session[SessionKeys.Data] as List<CorrectionsModel> ?? new List<CorrectionsModel>());

            return result;
        }
        /// <summary>
        /// Puts corrected documents back on the processing queue of the Connector instances that
        /// own them. Documents are grouped by remoting port, each instance gets one enqueue call
        /// with its process ids, and the processes are set to NotProcessed only when every enqueue
        /// succeeds.
        /// </summary>
        public ActionResult Resent(long[] correctionIds, int docStatus, bool allSearch)
        {
            try
            {
                var correctionsToResend = new List<CorrectionsModel>();

                // With allSearch the whole session result is used and correctionIds is ignored;
                // otherwise only the selected ids are kept, in session order.
                if (allSearch)
                    correctionsToResend = (Session[SessionKeys.Data] as List<CorrectionsModel>);
                else
                    correctionsToResend = (Session[SessionKeys.Data] as List<CorrectionsModel>).Where(m => correctionIds.Contains(m.Id)).ToList();

                // Distinct job ids, distinct thread job ids and distinct remoting ports of the
                // selected documents; ValidateResendFrontEndAction checks all three.
                List<int> jobIds = new List<int>();
                List<int> threadsByAllDocs = new List<int>();
                List<int> threadIdsByJob = new List<int>();

                // Maps a thread job id to the remoting port of the Connector instance that runs
                // it.
                IDictionary<int, int> ports = (IDictionary<int, int>)Session[SessionKeys.RemotingPorts];

                // Port to list of process ids to enqueue on that port.
                var threadsAndDocs = new Dictionary<int, List<long>>();

                var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

                foreach (var document in correctionsToResend)
                {
                    // A single document that is not Corrected aborts the whole request before
                    // anything is written.
                    if (document.DocumentStatus != SELDERIXFrontEndStatusVO.Corrected)
                    {
                        ModelState.AddModelError("", "Há documentos não corrigidos selecionados para reenvio. Faça uma nova busca com status Corrigidas");
                        return ModelState.JsonValidation();
                    }

                    if (!jobIds.Contains((int)document.JobId))
                        jobIds.Add((int)document.JobId);

                    if (!threadsByAllDocs.Contains((int)document.ThreadJobId))
                        threadsByAllDocs.Add((int)document.ThreadJobId);

                    // Throws if the thread id has no port entry; the outer catch then reports the
                    // resend failure.
                    int port = ports[(int)document.ThreadJobId];

                    // The first document seen on a port creates its list. For example, documents
                    // on threads 5, 5 and 7 mapped to ports 9001, 9001 and 9002 produce two lists,
                    // one with two process ids and one with one.
                    if (!threadIdsByJob.Contains(port))
                    {
                        threadIdsByJob.Add(port);
                        threadsAndDocs[port] = new List<long>();
                    }

                    threadsAndDocs[port].Add(document.ProcessId);
                }

                IDictionary<int, IRemoting> clientsByAllThreads;

                // On success the out dictionary holds one started remoting client per port. On
                // failure the errors are already in ModelState, and the return at the end sends
                // them.
                if (ValidateResendFrontEndAction(docStatus, jobIds, threadsByAllDocs, threadIdsByJob, out clientsByAllThreads))
                {
                    // Each document is marked Resent and a reprocess record with date and user is
                    // written before any enqueue call is made.
                    foreach (var correctDoc in correctionsToResend)
                    {
                        // The front-end document is reloaded from the service by Id, so the update
                        // is applied to the stored record rather than to the session copy.
                        var frontEndDocument = selderixService.FindFrontEndDocuments(correctDoc.Id).First();

                        frontEndDocument.Status = SELDERIXFrontEndStatusVO.Resent;
                        selderixService.UpdateFrontEndDocument(frontEndDocument);

                        var reprocessModel = new SELDERIXFrontEndReprocessVO();
                        reprocessModel.ReprocessDate = DateTime.Now;
                        reprocessModel.FrontEndDocument = frontEndDocument;
                        reprocessModel.UserName = Helper.GetCurrentUser().UserName;

                        selderixService.InsertFrontEndReprocess(reprocessModel);
                    }

                    //lançar processo
                    bool result = true;
                    foreach (var port in threadIdsByJob)
                    {
                        // EnqueueProcess is called before && is evaluated, so every port is
                        // enqueued even after an earlier one failed, and result ends false if any
                        // call returned false.
                        result = clientsByAllThreads[port].EnqueueProcess(threadsAndDocs[port], false) && result;
                    }

                    if (result)
                    {
                        var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);

                        // The document is read again to get its current ProcessId, and that
                        // process is set to NotProcessed.
                        foreach (var doc in correctionsToResend)
                        {
                            var frontEndDocument = selderixService.FindFrontEndDocuments(doc.Id).First();

                            processService.SetProcessStatus(frontEndDocument.ProcessId, NewProcessStatus.NotProcessed);
                        }

                        return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Information = "Documento(s) adicionados(s) à fila de processamento com sucesso" } };
                    }
                    else
                    {
                        ModelState.AddModelError("", "Um ou mais documentos não puderam ser adicionados para reenvio.");
                        return ModelState.JsonValidation();
                    }
                }

                // Reached only when validation failed; ValidateResendFrontEndAction has already
                // added the error.
                return ModelState.JsonValidation();
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, "Não foi possivel reenviar o(s) documento(s). Verifique seu EventView para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Opens the text-based correction form for one document. When the rejection code has a
        /// mapped rejection entry it offers a form with only the mapped fields, and otherwise the
        /// full text file plus a grid of change notes.
        /// </summary>
        public ActionResult Corretion(long[] correctionIds, bool allSearch)
        {
            try
            {
                // allSearch replaces the selection with every row of the session result, so the
                // single-document check below passes only when that result has exactly one row.
                if (allSearch)
                {
                    correctionIds = (Session[SessionKeys.Data] as List<CorrectionsModel>).Select(m => m.Id).ToArray();
                }

                if (correctionIds == null)
                {
                    ModelState.AddModelError("", "Nenhum documento identificado para correção.");
                    return ModelState.JsonValidation();
                }

                if (correctionIds.Count() > 1)
                {
                    ModelState.AddModelError("", "Selecione somente um documento para correção.");
                    return ModelState.JsonValidation();
                }
                // First throws if the id is not in the session result; the catch reports that the
                // correction screen could not be shown.
                CorrectionsModel correction = (Session[SessionKeys.Data] as List<CorrectionsModel>).First(correction => correction.Id == correctionIds.First());
                IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
                // A ProcessId other than iNumberOpt means a corrected process already exists. If
                // that process is still NotProcessed, a resent run is pending and correcting again
                // is refused.
                if (correction.ProcessId != InitField.iNumberOpt)
                {
                    var processNormal = processService.GetProcessWithoutLogDocument(correction.ProcessId);
                    if (processNormal.Status == NewProcessStatus.NotProcessed)
                    {
                        ModelState.AddModelError("", "Não é possível corrigir o documento selecionado. Já há um processo reenviado em execução para o mesmo.");
                        return ModelState.JsonValidation();
                    }
                }

                // Uses the corrected process when there is one and the original process otherwise.
                // The NFeSend process found by document key supplies the XML used by the mapped
                // form.
                var sendProcess = processService.GetProcessWithoutLogDocument(correction.ProcessId != InitField.iNumberOpt ? correction.ProcessId : correction.OriginalProcessId);
                var correctionProcess = processService.GetProcess(correction.DocumentKey, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend);

                if (sendProcess == null)
                {
                    ModelState.AddModelError("", "Não é possível corrigir o documento selecionado. O processo do documento original não pode ser encontrado na base.");
                    return ModelState.JsonValidation();
                }

                if (correctionProcess == null)
                {
                    ModelState.AddModelError("", "Não é possível corrigir o documento selecionado. O processo de envio do documento não pode ser encontrado na base.");
                    return ModelState.JsonValidation();
                }

                // When the chosen process has no original document stored, the original process is
                // read instead.
                if (String.IsNullOrWhiteSpace(sendProcess.OriginalDocument))
                    sendProcess = processService.GetProcessWithoutLogDocument(correction.OriginalProcessId);

                // Process documents are stored compressed; the text form edits the decompressed
                // text.
                var originalText = JalvaTec.Util.Compression.DeCompress(sendProcess.OriginalDocument);

                // The version is the second semicolon-separated field of the text. For example,
                // "A;3.10;B" selects the 3.10 rejection map, and any other value selects the
                // default map.
                var is310 = originalText.Split(';')[1] == "3.10";

                // A mapped rejection means the code knows which lines and positions hold the
                // fields to fix.
                var hasRejection = is310
                    ? MappedRejectionsManager310.GetMappedRejections().Keys.Contains(correction.CStat)
                    : MappedRejectionsManager.GetMappedRejections().Keys.Contains(correction.CStat);

                var content = String.Empty;
                if (hasRejection)
                {
                    // BuildMappedCorrectionModel also stores the chosen rejection in the session;
                    // SaveMappedCorrection reads it back to match the posted fields.
                    content = Helper.RenderPartialView(this, "_MappedRejection", this.BuildMappedCorrectionModel(correction.Id, correctionProcess, correction.CStat, originalText, is310));
                }
                else
                {
                    // Starts an empty change-notes list that the unmapped detail grid actions edit
                    // and SaveUnmappedCorrections reads.
                    Session[SessionKeys.CorrectionsDetail] = new List<UnmappedCorrectionDetailModel>();
                    content = Helper.RenderPartialView(this, "_UnmappedRejection", new UnmappedCorrectionModel { Id = correction.Id, FileContent = originalText });
                }

                // The partial view is rendered to a string and sent inside JSON for the client to
                // insert.
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Content = content } };
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, "Não foi possivel exibir a tela para correção do documento. Verifique seu EventView para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }


        /// <summary>
        /// Opens the XML field editor for one document in the second front-end model. It loads the
        /// NFeSend process by document key, turns its XML into editable HTML and returns the
        /// rendered _Adjust partial.
        /// </summary>
        public ActionResult CorretionAdjust(long[] correctionIds, bool allSearch)
        {
            CorrectionsModel correction = (Session[SessionKeys.Data] as List<CorrectionsModel>).First(correction => correction.Id == correctionIds.First());
            IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
            NewProcessVO processNormal = null;

            if (correctionIds.Count() > 1)
            {
                ModelState.AddModelError("", "Selecione somente um documento para correção.");
                return ModelState.JsonValidation();
            }
            // Same pending-resend guard as in Corretion: a corrected process that is still
            // NotProcessed blocks a new correction.
            if (correction.ProcessId != InitField.iNumberOpt)
            {
                processNormal = processService.GetProcessWithoutLogDocument(correction.ProcessId);
                if (processNormal.Status == NewProcessStatus.NotProcessed)
                {
                    ModelState.AddModelError("", "Não é possível corrigir o documento selecionado. Já há um processo reenviado em execução para o mesmo.");
                    return ModelState.JsonValidation();
                }
            }

            // The process that feeds the editor is found by document key and NFeSend type, not
            // through ProcessId.
            var process = processService.GetProcess(correction.DocumentKey, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend);

            try
            {
                if (correctionIds == null || correctionIds.Length == 0)
                {
                    return Helper.JsonValidationError(Language.ProcessDocumentSelectLeastOneDocument, "");
                }

                if (correctionIds.Length > 1)
                {
                    return Helper.JsonValidationError(Language.ProcessDocumentOnlyOneDocument, "");
                }

                // The log document id goes into the view model and comes back to SaveAdjust as
                // logDocId.
                var documentId = process.LogDocId;
                var xmlStr = string.Empty;
                // Prefers the process Document and falls back to OriginalDocument when Document is
                // blank.
                var xml = !string.IsNullOrWhiteSpace(process.Document) ? process.Document : process.OriginalDocument;

                try
                {
                    // Parsing and printing again indents the XML for display. Text that does not
                    // parse is shown as it is instead of failing the request.
                    xmlStr = XDocument.Parse(xml).ToString();
                }
                catch
                {
                    xmlStr = xml;
                }

                JalvaTec.eForms.Services.Business.User.UserEntityDTO user = (UserEntityDTO)Session[SessionKeys.CurrentUser];
                // The HTML form is built with the user's
                // AllowEditAllFieldsForCorrectionsOfDocument setting passed in.
                var xmlTag = HtmlGeneratorHelper.GetHtmlFromXml(xmlStr, user.Config.Fields.AllowEditAllFieldsForCorrectionsOfDocument);

                // The rejection description from the search row is shown with the editor.
                var lastRejection = correction.Description;

                var correctionsDocAd = new CorrectionDocumentAdjustModel()
                {
                    Id = correction.Id,
                    DocumentId = documentId,
                    DocumentHtml = xmlTag,
                    LastRejection = lastRejection
                };

                

                // The rendered partial is returned under ContentAdjust, a different key from the
                // Content key that Corretion uses.
                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new
                    {
                        ContentAdjust = Helper.RenderPartialView(this, "_Adjust", correctionsDocAd)
                    }
                };
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, Language.JalvaTecEMonitor);

                return Helper.JsonValidationError(Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Returns the XML that HtmlGeneratorHelper builds for the current editor, indented by
        /// parsing. A parse failure is logged and answered with the generic correction error.
        /// </summary>
        public ActionResult LoadXmlEditor()
        {
            try
            {
                string xml = HtmlGeneratorHelper.GetXmlFromGenerator();
                xml = XDocument.Parse(xml).ToString();

                return Helper.JsonValidationSucess(xml, "");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, Language.JalvaTecEMonitor);

                return Helper.JsonValidationError(Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Turns URL-encoded XML typed in the raw editor back into the HTML field form.
        /// </summary>
        public ActionResult LoadFieldEditor(string xml)
        {
            try
            {
                // The XML arrives URL-encoded and is decoded before being parsed into fields.
                xml = HttpUtility.UrlDecode(xml);
                UserEntityDTO user = (UserEntityDTO)Session[SessionKeys.CurrentUser];
                string tag = HtmlGeneratorHelper.GetHtmlFromXml(xml, user.Config.Fields.AllowEditAllFieldsForCorrectionsOfDocument);

                return Helper.JsonValidationSucess(tag, "");
            }
            catch (XmlException e)
            {
                uUtil.WriteExceptionOnEventViewer(e, Language.JalvaTecEMonitor);

                return Helper.JsonValidationError(Language.XMLBadFormat, "");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, Language.JalvaTecEMonitor);

                return Helper.JsonValidationError(Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Returns the HTML of one group, identified by its guid, as plain text.
        /// </summary>
        public string LoadMaximizedGroup(string groupGuid)
        {
            string html = HtmlGeneratorHelper.LoadMaximizedGroup(groupGuid);
            return html;
        }

        /// <summary>
        /// Builds the HTML of several groups in one call and returns a JSON array of Guid and Html
        /// pairs.
        /// </summary>
        public ActionResult LoadAllMaximizedGroup(string[] guidList)
        {
            List<object> mappedGroups = new List<object>();
            foreach (string guid in guidList)
            {
                mappedGroups.Add(new
                {
                    Guid = guid,
                    Html = HtmlGeneratorHelper.LoadMaximizedGroup(guid)
                });
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // JavaScriptSerializer has a default MaxJsonLength of 2097152 characters. Raising it
            // and returning a ContentResult lets large group HTML through where the default JSON
            // serialization would throw.
            serializer.MaxJsonLength = Int32.MaxValue;
            ContentResult result = new ContentResult
            {
                Content = serializer.Serialize(mappedGroups),
                ContentType = "application/json"
            };

            return result;
        }

        /// <summary>
        /// Passes a single field edit (path, group guid and new value) to HtmlGeneratorHelper and
        /// returns an empty JSON result.
        /// </summary>
        public ActionResult ChangeValueXml(string newValue, string guid, string path)
        {
            HtmlGeneratorHelper.ChangeValueInXml(path, guid, newValue);

            return new JsonResult();
        }

        /// <summary>
        /// Saves the XML edited in CorretionAdjust. It signs the XML with the job's certificate,
        /// stores it compressed as the process original document and switches the process to the
        /// HTML processor. On the first save it also queues the process and marks the document
        /// Corrected, and it updates the recipient name in the log document.
        /// </summary>
        public ActionResult SaveAdjust(long Id, long logDocId, string xml, bool isFormEdit)
        {
            try
            {
                // isFormEdit selects where the XML comes from: the field editor via
                // HtmlGeneratorHelper, or the posted raw text.
                xml = GetCorrectXml(xml, isFormEdit);

                IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
                ISelderixService selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);
                var frontEndDocument = selderixService.FindFrontEndDocuments(Id).First();
                // The inner call finds the NFeSend process of the log document, and its result is
                // passed to GetProcess again to load the process that is saved.
                var process = processService.GetProcess(processService.GetProcess(logDocId, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend));
                ITorrelioJobService torrelioJobService = (ITorrelioJobService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
                // The job supplies the certificate name and the compression encoding used below.
                var job = torrelioJobService.FindTorrelioJobByCode(process.JobID);

                // The XML is signed before it is compressed, so the stored original document is
                // the signed text.
                process.OriginalDocument = JalvaTec.Util.Compression.Compress(HelperXml.SignNFe(xml, job.CertName, false), job.GetEncodingCompressType);
                process.ProcessorType = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ProcessorHtml;

                // Only the first save of a document that is not yet Corrected sets the process to
                // NotProcessed, links it to the front-end document and marks the document
                // Corrected. Later saves only replace the process data, and the existing process
                // record is reused in both cases.
                if (frontEndDocument.Status != SELDERIXFrontEndStatusVO.Corrected)
                {
                    process.Status = NewProcessStatus.NotProcessed;
                    frontEndDocument.ProcessId = process.ProcessID;
                    frontEndDocument.Status = SELDERIXFrontEndStatusVO.Corrected;
                    selderixService.UpdateFrontEndDocument(frontEndDocument);
                }

                processService.SetProcessData(process);

                var logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);
                // The recipient name is read again from the saved XML so the log document shows
                // any edit to dest/xNome.
                var newDestName = GetDestNameFromXml(xml);
                logDocumentService.UpdateDestName(logDocId, newDestName);


                return Helper.JsonValidationSucess(Language.CorrectionDocumentMessageSaveAdjust, "");
            }
            catch (XmlException xmlEx)
            {
                uUtil.WriteExceptionOnEventViewer(xmlEx, Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(Language.XMLBadFormat, "");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Reads the recipient name from the first dest element found in the XML. The result is
        /// null when there is no dest element.
        /// </summary>
        private string GetDestNameFromXml(string xml)
        {
            var doc = XDocument.Parse(xml);
            var destNode = doc.FindElement("dest");
            var newDestName = destNode?.FindChild("xNome").ValueOrDefault();
            return newDestName;
        }

        /// <summary>
        /// Produces the XML to save and restores the namespaces that the editors drop.
        /// </summary>
        private string GetCorrectXml(string xml, bool isFormEdit)
        {
            // Raw-text edits arrive URL-encoded; form edits are read back from
            // HtmlGeneratorHelper.
            xml = (!isFormEdit ? HttpUtility.UrlDecode(xml) : HtmlGeneratorHelper.GetXmlFromGenerator());
            // Only bare opening tags are rewritten. "<NFe>" gains the NF-e namespace and
            // "<Signature>" gains the XML-DSig namespace, while tags that already carry attributes
            // are left as they are.
            xml = xml.Replace("<NFe>", "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\">");
            xml = xml.Replace("<Signature>", "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\">");

            return xml;
        }

        /// <summary>
        /// Marks documents as corrected without editing them, linking each one to a send process.
        /// </summary>
        public ActionResult Corrected(long[] correctionIds, bool allSearch)
        {
            try
            {
                if (allSearch)
                {
                    correctionIds = (Session[SessionKeys.Data] as List<CorrectionsModel>).Select(m => m.Id).ToArray();
                }

                var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

                // The documents are loaded from the service by id, so the status change goes to
                // the stored records.
                foreach (var frontEndDocument in selderixService.FindFrontEndDocuments(correctionIds))
                {
                    // A positive ProcessId means a process is already linked, so only the status
                    // changes. Otherwise the NFeSend process found by document key is linked
                    // together with the new status.
                    if (frontEndDocument.ProcessId > 0)
                    {
                        selderixService.SetFrontEndDocumentStatus(frontEndDocument.JobId, frontEndDocument.DocumentKey, SELDERIXFrontEndStatusVO.Corrected);
                    }
                    else
                    {
                        IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
                        var process = processService.GetProcess(frontEndDocument.DocumentKey, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend);

                        selderixService.SetFrontEndDocumentStatus(frontEndDocument.JobId, frontEndDocument.DocumentKey, SELDERIXFrontEndStatusVO.Corrected, process.ProcessID);
                    }
                }

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Information = "Documento(s) marcado(s) como corrigido com sucesso." } };
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, "Não foi possivel marcar como corrigido o(s) documento(s). Verifique seu EventView para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Shows the export dialog with an empty model.
        /// </summary>
        public ActionResult Export()
        {
            return PartialView("_Export", new CorrectionsExportModel());
        }

        [HttpPost]
        public ActionResult Export(CorrectionsExportModel model)
        {
            var kind = model.Kind == ExportKind.Correction ? "a(s) correção(ões)" : model.Kind == ExportKind.Discard ? "o(s) descarte(s)" : "Todos";
            try
            {
                // The export filter uses only the date range and the user; no MKT, reason or
                // status filter is set here.
                var selderixFilter = new SELDERIXFrontEndDocumentFilterVO
                {
                    BeginDate = model.ExportStartDate,
                    EndDate = model.ExportEndDate.ToEndOfDay(),
                    User = Helper.GetCurrentUser()
                };

                // TimeSpan.Days counts whole days. A range from the first day of a month at
                // midnight to the end of the 31st day spans 30 days and some hours, so Days is 30
                // and it passes. One more day gives 31, and the export is rejected.
                if (selderixFilter.EndDate.Subtract(selderixFilter.BeginDate).Days > 30)
                {
                    ModelState.AddModelError(string.Empty, "O intervalo de datas é superior ao máximo permitido. Configure um intervalo de datas menor ou igual a 30 dias.");
                    return ModelState.JsonValidation();
                }

                var sb = new StringBuilder();

                // Each export writes CSV lines into sb and returns false with a ModelState error
                // when nothing matches. Only a successful export stores the buffer in the session
                // for DoExport.
                switch (model.Kind)
                {
                    case ExportKind.Correction:
                        if (ExportCorrections(sb, selderixFilter))
                            Session[SessionKeys.TempBuffer] = sb;
                        break;
                    case ExportKind.Discard:
                        if (ExportDiscards(sb, selderixFilter))
                            Session[SessionKeys.TempBuffer] = sb;
                        break;
                    case ExportKind.All:
                        if (ExportAll(sb, selderixFilter))
                            Session[SessionKeys.TempBuffer] = sb;
                        break;
                }

                // Catches the "nothing found" errors added by the export helpers.
                if (!ModelState.IsValid)
                    return ModelState.JsonValidation();

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Information = "Arquivo gerado com sucesso." } };
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", string.Format("Erro ao exportar {0}. Verifique seu EventViewer para mais detalhes.", kind));
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Second step of the export: downloads the CSV built by the POST Export and then removes
        /// it, so each buffer can be downloaded once.
        /// </summary>
        public FileContentResult DoExport()
        {
            var buffer = (StringBuilder)Session[SessionKeys.TempBuffer];

            // Encoding.Default is the system code page on .NET Framework, so accented column
            // headers are written in that encoding and not in UTF-8.
            var fileResult = new FileContentResult(System.Text.Encoding.Default.GetBytes(buffer.ToString()), "application/csv")
            {
                FileDownloadName = "emonitor_exportar.csv"
            };

            Session.Remove(SessionKeys.TempBuffer);

            return fileResult;
        }

        /// <summary>
        /// First step of a discard: keeps the chosen ids in the session and shows the confirmation
        /// dialog. With allSearch the whole search result is kept.
        /// </summary>
        public ActionResult Discard(long[] correctionIds, bool allSearch)
        {
            if (allSearch)
            {
                correctionIds = (Session[SessionKeys.Data] as List<CorrectionsModel>).Select(m => m.Id).ToArray();
            }

            Session[SessionKeys.HelperData] = correctionIds;

            return PartialView("_Discard");
        }

        [HttpPost]
        public ActionResult Discard()
        {
            // The ids come from the GET step. They are removed at once so a confirmation is used
            // only once, even if the work below fails.
            var correctionIds = ((long[])Session[SessionKeys.HelperData]);

            Session.Remove(SessionKeys.HelperData);

            try
            {
                var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

                List<SELDERIXFrontEndDocumentVO> selderixFrontEndDocuments = selderixService.FindFrontEndDocuments(correctionIds);

                // In the first front-end model every selected document must have a rejection code
                // listed in the configuration; one code missing blocks the whole discard.
                if (!Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]))
                {
                    if (!CheckCStatCodeToDiscard(selderixFrontEndDocuments))
                    {
                        ModelState.AddModelError("", "O motivo de rejeição de pelo menos uma das correções selecionadas, não está cadastrada como descartável.");
                        return ModelState.JsonValidation();
                    }
                }

                var discardsForNotify = new List<long>();

                // Each document is marked Discarded, and a discard record with date and user is
                // written. Its original process id is collected for the second-model step below.
                foreach (var frontEndDocument in selderixFrontEndDocuments)
                {
                    frontEndDocument.Status = SELDERIXFrontEndStatusVO.Discarded;
                    selderixService.UpdateFrontEndDocument(frontEndDocument);

                    var discartModel = new SELDERIXFrontEndDiscardVO();
                    discartModel.DiscardDate = DateTime.Now;
                    discartModel.FrontEndDocument = frontEndDocument;
                    discartModel.Username = Helper.GetCurrentUser().UserName;

                    selderixService.InsertFrontEndDiscard(discartModel);

                    discardsForNotify.Add(frontEndDocument.OriginalProcessId);
                }

                // In the second model the service picks which of the original processes must
                // report the discard to integration, and those processes are set to NotProcessed.
                if (Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]) && discardsForNotify.Count > 0)
                {
                    var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
                    var processIdsForDiscard = processService.GetProcessIdsDiscardForIntegration(discardsForNotify);

                    if (processIdsForDiscard.Count > 0)
                        processService.SetProcessStatus(processIdsForDiscard, NewProcessStatus.NotProcessed);
                }

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Information = "Documento(s) descartado(s) com sucesso." } };
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, "Não foi possivel descartar o(s) documento(s). Verifique seu EventView para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Loads the editable list of fixable rejection codes into the session for the rejections
        /// dialog and its grid actions.
        /// </summary>
        public ActionResult Rejetions()
        {
            var rejections = new List<CorrectionsRejectionModel>();
            if(!Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd])){
                // The message table maps cstat codes to descriptions; the indexer throws for a
                // configured code that has no message.
                NFeSendFactory nsf = new NFeSendFactory();
                nsf.RegisterMessages();
                var configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Config);
                var configRejeitionCodeSELDERIX = configService.GetConfig<ConfigRejectionCodeSELDERIX>(JalvaTec.Services.DAO.Core.ParametersType.ParametersRejectionCodeSELDERIX);

                if (configRejeitionCodeSELDERIX != null)
                {
                    configRejeitionCodeSELDERIX.Rejections.ForEach(cstat => rejections.Add(new CorrectionsRejectionModel { CStat = cstat, Description = nsf.messages[cstat] }));
                }
            }
            else if (Convert.ToBoolean(((JalvaTec.Services.Business.User.UserComponent)((UserEntityDTO)Session[SessionKeys.CurrentUser]).ConnectorUser).IsMaster))
            {
                var selderixServive = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);
                List<FixableCstatVO> fixableCstatFixed = new List<FixableCstatVO>();
                fixableCstatFixed = selderixServive.FindAllFixableCstats();


                foreach (var fixableCstat in fixableCstatFixed)
                {
                    int cstat = Convert.ToInt32(fixableCstat.FixableCstat);
                    rejections.Add(new CorrectionsRejectionModel { CStat = cstat, Description = fixableCstat.Description });
                }
               
            }

            // The grid, delete, available-codes, add and save actions all work on this session
            // list.
            Session[SessionKeys.Rejections] = rejections;

            return PartialView("_Rejections");
        }

        /// <summary>
        /// Saves a correction made on the mapped form. It replaces the mapped positions in the
        /// decompressed text with the posted values, records the change and stores the new text
        /// compressed. It then adds a new process, or updates the existing one when the document is
        /// already Corrected.
        /// </summary>
        public ActionResult SaveMappedCorrection(MappedCorrectionModel model)
        {
            if (!ModelState.IsValid)
                return ModelState.JsonValidation();

            try
            {
                var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
                var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);
                var frontEndDocument = selderixService.FindFrontEndDocuments(model.Id).First();
                // Same process choice as in Corretion: the corrected process if there is one, else
                // the original, with a fallback to the original when the chosen process has no
                // original document.
                var process = processService.GetProcessWithoutLogDocument(frontEndDocument.ProcessId != InitField.iNumberOpt ? frontEndDocument.ProcessId : frontEndDocument.OriginalProcessId);

                if (String.IsNullOrWhiteSpace(process.OriginalDocument))
                    process = processService.GetProcessWithoutLogDocument(frontEndDocument.OriginalProcessId);

                // Resetting both ids before AddProcess below makes the process get inserted as a
                // new record instead of overwriting the one it was read from.
                if (frontEndDocument.Status != SELDERIXFrontEndStatusVO.Corrected)
                {
                    process.ProcessID = -1;
                    process.ProcessDataID = -1;
                }

                var correctionModel = new SELDERIXFrontEndCorrectionVO();
                correctionModel.FrontEndDocument = frontEndDocument;
                correctionModel.UserName = Helper.GetCurrentUser().UserName;
                correctionModel.CStat = frontEndDocument.CStat;
                correctionModel.Description = frontEndDocument.Description;

                // The rejection stored by BuildMappedCorrectionModel. Posted model.Fields are
                // matched to rejection.Fields by position, so both lists keep the order in which
                // the form was built.
                var rejection = (MappedRejectionVO)Session[SessionKeys.CurrentRejection];
                var originalText = JalvaTec.Util.Compression.DeCompress(process.OriginalDocument);

                var processedText = new StringBuilder();
                var line = string.Empty;
                var index = 0;

                // Rebuilds the text line by line. A newline is added before every line except the
                // first, so the result has no trailing newline and uses Environment.NewLine
                // between lines.
                using (var reader = new StringReader(originalText))
                {
                    line = reader.ReadLine();
                    while (line != null)
                    {
                        if (index > 0)
                            processedText.AppendLine();

                        for (var i = 0; i < rejection.Fields.Count; i++)
                        {
                            // A line matches when it starts with the field's line id followed by
                            // the separator, so one id that is a prefix of another does not match
                            // it.
                            if (line.StartsWith(rejection.Fields[i].LineId + AbstractTransformToXml.Separator))
                            {
                                var field = model.Fields[i];
                                var lineParts = line.Split(AbstractTransformToXml.Separator);

                                // One correction record is filled per save. A later matching field
                                // overwrites the old value, new value and field name set by an
                                // earlier one.
                                correctionModel.OldValue = lineParts[rejection.Fields[i].IndexInLine];
                                correctionModel.NewValue = field.Value;
                                correctionModel.FieldName = rejection.Fields[i].Tag;

                                lineParts[rejection.Fields[i].IndexInLine] = field.Value;
                                line = string.Empty;

                                // The parts are joined with a separator after each, and the last
                                // separator is then removed. For example, parts C, x, y with
                                // IndexInLine 1 and new value z give C, z, y joined by separators.
                                foreach (var linePart in lineParts)
                                    line = line + linePart + AbstractTransformToXml.Separator;

                                line = line.Remove(line.Length - 1);
                            }
                        }

                        processedText.Append(line);
                        index++;

                        line = reader.ReadLine();
                    }
                }

                // The correction is recorded before the new text is stored in the process.
                selderixService.InsertFrontEndCorrection(correctionModel);

                ITorrelioJobService torrelioJobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
                var job = torrelioJobService.FindTorrelioJobByCode(process.JobID);

                // The edited text is compressed with the job's encoding, like the original.
                process.OriginalDocument = JalvaTec.Util.Compression.Compress(processedText.ToString(), job.GetEncodingCompressType);

                // First correction: the process is switched to the HTML processor and added as a
                // new NotProcessed process, which is linked to the document before it is marked
                // Corrected. For a document already Corrected, the existing process data is
                // replaced.
                if (frontEndDocument.Status != SELDERIXFrontEndStatusVO.Corrected)
                {
                    process.ProcessorType = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ProcessorHtml;
                    process.Status = NewProcessStatus.NotProcessed;

                    var newProcessId = processService.AddProcess(process);

                    frontEndDocument.ProcessId = newProcessId;
                    frontEndDocument.Status = SELDERIXFrontEndStatusVO.Corrected;
                    selderixService.UpdateFrontEndDocument(frontEndDocument);
                }
                else
                {
                    processService.SetProcessData(process);
                }


                return Json(new { Information = "Correção salva com sucesso." });
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, "Não foi possível salvar a(s) correção(ões) mapeada(s). Verifique seu EventView para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Request validation is turned off so that the posted text, which can contain angle
        /// brackets, reaches the action.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult ValidateFile(string content)
        {
            try
            {
                AbstractTransformToXmlEngine engine = null;

                // The engine is chosen from the second semicolon-separated field of the text, as
                // Corretion does for its version check.
                if (content.Split(';')[1] == "4.00")
                    engine = new TransformToXmlEngineNFe400();

                var listOfProblems = new List<SchemaDocumentsDetailModel>();

                // The parameters mark a send process with no particular job or file type and pass
                // the text to verify.
                engine.Parans = new TransformTxtToXmlParam
                {
                    JobType = JobType.JobTypeNone,
                    ProcessType = ProcessType.ProcessTypeSend,
                    FileType = FileType.FileTypeNone,
                    StringTxt = content
                };

                // VerifyText fills engine.ListError with the problems found; the file is checked
                // only and not converted here.
                engine.VerifyText(TransformEngineEnum.TransformToXml);

                foreach (var problem in engine.ListError)
                {
                    string groupName = null;

                    // Angle brackets are stripped from group names before they are shown in the
                    // grid.
                    if (!String.IsNullOrEmpty(problem.GroupName))
                        groupName = problem.GroupName.Replace("<", "").Replace(">", "");

                    listOfProblems.Add(new SchemaDocumentsDetailModel
                    {
                        Line = problem.NumberLine,
                        GroupId = problem.IdGroup,
                        GroupName = groupName,
                        Tag = problem.Tag,
                        Exception = problem.Exc,
                        Description = problem.Description
                    });
                }

                return Json(new GridModel<SchemaDocumentsDetailModel>
                {
                    Data = listOfProblems,
                    Total = listOfProblems.Count
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", "Erro ao validar o arquivo. Verifique seu EventViewer para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Binds the change-notes grid to the list that Corretion reset for the current unmapped
        /// correction.
        /// </summary>
        [GridAction]
        public ActionResult _UnmappedRejectionDetailAjaxSelect()
        {
            var result = new JsonResult();

            result.Data = new GridModel<UnmappedCorrectionDetailModel>(Session[SessionKeys.CorrectionsDetail] as List<UnmappedCorrectionDetailModel>);

            return result;
        }

        [HttpPost]
        [GridAction]
        public ActionResult _UnmappedRejectionDetailAjaxInsert(UnmappedCorrectionDetailModel model)
        {
            // Appends the row as posted. A repeated FieldName is not rejected, and update and
            // delete then act on the first row with that name.
            var detailFields = (List<UnmappedCorrectionDetailModel>)Session[SessionKeys.CorrectionsDetail];

            detailFields.Add(model);

            return new JsonResult
            {
                Data = new GridModel<UnmappedCorrectionDetailModel>(detailFields)
            };
        }

        [HttpPost]
        [GridAction]
        public ActionResult _UnmappedRejectionDetailAjaxUpdate(UnmappedCorrectionDetailModel model)
        {
            var detailFields = (List<UnmappedCorrectionDetailModel>)Session[SessionKeys.CorrectionsDetail];

            // FieldName is the row key. The first row with the same name is replaced at the same
            // index, so the grid order is kept; a missing name makes First throw.
            var index = detailFields.IndexOf(detailFields.First(detail => detail.FieldName == model.FieldName));

            detailFields.RemoveAt(index);
            detailFields.Insert(index, model);

            return new JsonResult
            {
                Data = new GridModel<UnmappedCorrectionDetailModel>(detailFields)
            };
        }

        [HttpPost]
        [GridAction]
        public ActionResult _UnmappedRejectionDetailAjaxDelete(string id)
        {
            var detailFields = (List<UnmappedCorrectionDetailModel>)Session[SessionKeys.CorrectionsDetail];

            // The posted id is compared with FieldName, and the first matching row is removed.
            detailFields.Remove(detailFields.First(detail => detail.FieldName == id));

            return new JsonResult
            {
                Data = new GridModel<UnmappedCorrectionDetailModel>(detailFields)
            };
        }

        /// <summary>
        /// Saves an unmapped correction: the whole edited text replaces the process original
        /// document, and each change-notes row becomes one correction record.
        /// </summary>
        [HttpPost]
        public ActionResult SaveUnmappedCorrections(UnmappedCorrectionModel model)
        {
            try
            {
                // Text whose line breaks are all "\n" is converted to "\r\n". For example, "a\nb"
                // becomes "a\r\nb". Text that already contains any "\r" is left unchanged.
                if (!model.FileContent.Contains("\r"))
                    model.FileContent = model.FileContent.Replace("\n", "\r\n");

                var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
                var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);
                var frontEndDocument = selderixService.FindFrontEndDocuments(model.Id).First();
                var process = processService.GetProcessWithoutLogDocument(frontEndDocument.ProcessId != InitField.iNumberOpt ? frontEndDocument.ProcessId : frontEndDocument.OriginalProcessId);

                // As in SaveMappedCorrection, the ids are cleared so that AddProcess below inserts
                // a new process for a document not yet Corrected.
                if (frontEndDocument.Status != SELDERIXFrontEndStatusVO.Corrected)
                {
                    process.ProcessID = -1;
                    process.ProcessDataID = -1;
                }

                ITorrelioJobService torrelioJobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
                var job = torrelioJobService.FindTorrelioJobByCode(process.JobID);

                // The posted text, not the stored one, becomes the new original document.
                process.OriginalDocument = JalvaTec.Util.Compression.Compress(model.FileContent, job.GetEncodingCompressType);

                var details = (List<UnmappedCorrectionDetailModel>)Session[SessionKeys.CorrectionsDetail];

                // Each change-notes row becomes one correction record; with no rows, no record is
                // written but the text is still saved.
                foreach (var detail in details)
                {
                    var correctionModel = new SELDERIXFrontEndCorrectionVO();
                    correctionModel.FrontEndDocument = frontEndDocument;
                    correctionModel.UserName = Helper.GetCurrentUser().UserName;
                    correctionModel.CStat = frontEndDocument.CStat;
                    correctionModel.Description = frontEndDocument.Description;
                    correctionModel.FieldName = detail.FieldName;
                    correctionModel.GroupName = detail.GroupName;
                    correctionModel.NewValue = detail.NewValue;
                    correctionModel.OldValue = detail.OldValue;
                    correctionModel.Observation = detail.Notes;

                    selderixService.InsertFrontEndCorrection(correctionModel);
                }

                // Same follow-up as in SaveMappedCorrection: add and link a new process and mark
                // the document Corrected on the first save, or update the process data afterwards.
                if (frontEndDocument.Status != SELDERIXFrontEndStatusVO.Corrected)
                {
                    process.ProcessorType = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ProcessorHtml;
                    process.Status = NewProcessStatus.NotProcessed;

                    var newProcessId = processService.AddProcess(process);

                    frontEndDocument.ProcessId = newProcessId;
                    frontEndDocument.Status = SELDERIXFrontEndStatusVO.Corrected;
                    selderixService.UpdateFrontEndDocument(frontEndDocument);
                }
                else
                {
                    processService.SetProcessData(process);
                }

                return Json(new { Information = "Correção salva com sucesso." });
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", "Erro ao salvar a(s) correção(ões). Verifique seu EventViewer para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        [HttpPost]
        public ActionResult _cmbGroupsAjaxLoading()
        {
            // Group options come from the shared correction manager's dictionary, keyed by group
            // id.
            var groups = SELDERIXFrontEndCorrectionManager.Instance.Groups;
            var rejections = from @group in groups.Values.ToList<SELDERIXFrontEndCorrectionGroupVO>()
                select new { GroupId = @group.GroupId, GroupName = @group.GroupName };

            return new JsonResult { Data = new SelectList(rejections, "GroupId", "GroupName") };
        }

        [HttpPost]
        public ActionResult _cmbFieldsAjaxLoading(int groupId)
        {
            // The indexer throws for an unknown group id.
            var group = SELDERIXFrontEndCorrectionManager.Instance.Groups[groupId];
            var fields = from field in @group.Fields.Values.ToList<SELDERIXFrontEndCorrectionFieldVO>()
                         select new { FieldId = field.FieldId, FieldName = field.FieldName };

            return new JsonResult { Data = new SelectList(fields, "FieldId", "FieldName") };
        }

        /// <summary>
        /// Binds the rejections dialog grid to the list loaded by Rejetions.
        /// </summary>
        [GridAction]
        public ActionResult _RejectionAjaxSelect()
        {
            var result = new JsonResult();

            result.Data = new GridModel<CorrectionsRejectionModel>(Session[SessionKeys.Rejections] as List<CorrectionsRejectionModel>);

            return result;
        }

        [HttpPost]
        [GridAction]
        public ActionResult _RejectionAjaxDelete(int id)
        {
            var rejections = (List<CorrectionsRejectionModel>)Session[SessionKeys.Rejections];

            // Removes the code from the displayed list and records it in the pending removals that
            // SaveRejections applies to the fixable cstat table.
            rejections.Remove(rejections.First(rejection => rejection.CStat == id));

            
            List<int> removeList = Session[SessionKeys.RemoveCstatRejection] != null ? Session[SessionKeys.RemoveCstatRejection] as List<int> : new List<int>(); ;
            removeList.Add(id);
            Session[SessionKeys.RemoveCstatRejection] = removeList;

            return new JsonResult
            {
                Data = new GridModel<CorrectionsRejectionModel>(rejections)
            };
        }

        /// <summary>
        /// Offers the codes from the message table that are above 200 and not already in the list,
        /// labelled as code followed by description.
        /// </summary>
        [HttpPost]
        public ActionResult _cmbRejectionsAjaxLoading()
        {
            NFeSendFactory nf = new NFeSendFactory();
            nf.RegisterMessages();

            var availableRejections = new List<CorrectionsRejectionModel>();
            var currentRejections = (List<CorrectionsRejectionModel>)Session[SessionKeys.Rejections];

            foreach (var cstat in nf.messages.Keys.Where(cstat => cstat > 200 && !currentRejections.Any(rejection => rejection.CStat == cstat)))
            {
                availableRejections.Add(new CorrectionsRejectionModel
                {
                    CStat = cstat,
                    Description = string.Format("{0} - {1}", cstat, nf.messages[cstat])
                });
            }

            return new JsonResult { Data = new SelectList(availableRejections, "CStat", "Description") };
        }

        [HttpPost]
        public ActionResult AddRejection(int code)
        {
            NFeSendFactory nf = new NFeSendFactory();
            nf.RegisterMessages();
            var currentRejections = Session[SessionKeys.Rejections] as List<CorrectionsRejectionModel>;

            // A code already in the list is refused with a validation error.
            if (currentRejections.Any(rejection => rejection.CStat == code))
            {
                ModelState.AddModelError("", "Esse motivo já foi adicionado anteriormente.");
                return ModelState.JsonValidation();
            }

            // Pending additions are kept apart from the displayed list; SaveRejections applies
            // them in the second front-end model.
            List<int> addList = Session[SessionKeys.AddCstatRejection] != null ? Session[SessionKeys.AddCstatRejection] as List<int> : new List<int>();
            addList.Add(code);
            Session[SessionKeys.AddCstatRejection] = addList;

            currentRejections.Add(new CorrectionsRejectionModel
            {
                CStat = code,
                Description = nf.messages[code]
            });

            // The client refreshes the grid itself; nothing is returned.
            return new EmptyResult();
        }

        /// <summary>
        /// Saves the edited rejection list. In the first front-end model the sorted list replaces
        /// the configuration as a whole. In the second model only master users apply the pending
        /// adds and removes to the fixable cstat table, and other users save nothing.
        /// </summary>
        public ActionResult SaveRejections()
        {
            try
            {
                var rejectionCodeSelderix = new ConfigRejectionCodeSELDERIX();
                var rejections = Session[SessionKeys.Rejections] as List<CorrectionsRejectionModel>;

                rejectionCodeSelderix.Rejections.AddRange(rejections.Select(rejection => rejection.CStat));
                rejectionCodeSelderix.Rejections.Sort();

                if (!Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]))
                {
                    var configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Config);
                    configService.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ParametersRejectionCodeSELDERIX, rejectionCodeSelderix);
                }
                else if (Convert.ToBoolean(((JalvaTec.Services.Business.User.UserComponent)((UserEntityDTO)Session[SessionKeys.CurrentUser]).ConnectorUser).IsMaster))
                {
                    //inserir na tabela de config selderix
                    var selderixServive = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

                    List<int> addList = Session[SessionKeys.AddCstatRejection] != null ? Session[SessionKeys.AddCstatRejection] as List<int> : new List<int>();
                    List<int> removeList = Session[SessionKeys.RemoveCstatRejection] != null ? Session[SessionKeys.RemoveCstatRejection] as List<int> : new List<int>();

                    // A code both added and removed in the same session is dropped from the
                    // additions. For example, adding and then removing 301 leaves addList empty,
                    // while 301 stays in removeList and is sent for removal.
                    addList = addList.Except(removeList).ToList();

                    if (removeList.Count > 0)
                    {
                        UserEntityDTO loggedUser = Helper.GetCurrentUser();
                        selderixServive.RemoveFixableCstats(removeList, loggedUser);
                        // The pending lists are cleared after use and written back to the session,
                        // so the next save starts with no changes.
                        removeList.Clear();
                    }

                    if (addList.Count > 0)
                    {
                        selderixServive.InsertFixableCstats(addList);
                        addList.Clear();
                    }
                        

                    Session[SessionKeys.RemoveCstatRejection] = removeList;
                    Session[SessionKeys.AddCstatRejection] = addList;
                }


                return new EmptyResult();
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", "Não foi possivel salvar as rejeições. Verifique seu EventViewer para mais detalhes.");
                uUtil.WriteExceptionOnEventViewer(ex);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Fills the session with the distinct rejection codes for the Corrected, Uncorrected and
        /// Resent statuses, and with all three combined, for LoadReason. It also reloads
        /// _useSecondModelFrontEnd from the session.
        /// </summary>
        private void GetSelderixFrontEndStatus()
        {

            _useSecondModelFrontEnd = Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]);

            var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

            string message = string.Empty;

            List<int> correctedArray;
            List<int> uncorrectedArray;
            List<int> resentArray;

            if (_useSecondModelFrontEnd)
            {
                // In the second model the codes are narrowed to those allowed for the user. The
                // error message is ignored here, so a user without a group gets empty arrays.
                List<int> cstatForUser = GetCstatsAllowUserGroup(ref message);

                // Intersect also removes repeated codes within each status.
                correctedArray = selderixService.FindReasonDistinc(SELDERIXFrontEndStatusVO.Corrected).Intersect(cstatForUser).ToList();
                uncorrectedArray = selderixService.FindReasonDistinc(SELDERIXFrontEndStatusVO.Uncorrected).Intersect(cstatForUser).ToList();
                resentArray = selderixService.FindReasonDistinc(SELDERIXFrontEndStatusVO.Resent).Intersect(cstatForUser).ToList();
            }
            else
            {
                correctedArray = selderixService.FindReasonDistinc(SELDERIXFrontEndStatusVO.Corrected).ToList();
                uncorrectedArray = selderixService.FindReasonDistinc(SELDERIXFrontEndStatusVO.Uncorrected).ToList();
                resentArray = selderixService.FindReasonDistinc(SELDERIXFrontEndStatusVO.Resent).ToList();
            }

            // The combined array is the three lists one after another, so a code found under two
            // statuses appears twice; LoadReason applies Distinct when it reads it.
            var resentAndCorrectedArray = new int[correctedArray.Count + uncorrectedArray.Count + resentArray.Count];

            var count = 0;
            foreach (var item in correctedArray)
            {
                resentAndCorrectedArray[count] = item;
                count++;
            }
            foreach (var item in uncorrectedArray)
            {
                resentAndCorrectedArray[count] = item;
                count++;
            }
            foreach (var item in resentArray)
            {
                resentAndCorrectedArray[count] = item;
                count++;
            }

            Session[SessionKeys.SELDERIXFrontEndStatusCorrected] = correctedArray.ToArray();
            Session[SessionKeys.SELDERIXFrontEndStatusUncorrected] = uncorrectedArray.ToArray();
            Session[SessionKeys.SELDERIXFrontEndStatusResent] = resentArray.ToArray();
            Session[SessionKeys.SELDERIXFrontEndStatusAll] = resentAndCorrectedArray.ToArray();
        }

        /// <summary>
        /// Builds the toolbar for the view. Resend, Correct, Mark corrected and Discard are always
        /// present, and Export and Rejections depend on the front-end model and the user.
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            JalvaTec.eForms.Services.Business.User.UserEntityDTO user = Helper.GetCurrentUser();

            List<DocumentActionModel> actions = new List<DocumentActionModel>();
            actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsResent, Tooltip = Language.CorrectionActionsResentTT, ImageUrl = Url.Content("icon-svg-file-refresh"), Action = Url.Content("~/Corrections/Resent"), Type = "action", IsRequiredDocument = true });
            // The Correct button posts to CorretionAdjust in the second model and to Corretion in
            // the first, using the field value that Index set just before.
            actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsCorrect, Tooltip = Language.CorrectionActionsCorrectTT, ImageUrl = Url.Content("icon-svg-file-corrected"), Action = _useSecondModelFrontEnd ? Url.Content("~/Corrections/CorretionAdjust") : Url.Content("~/Corrections/Corretion"), Type = _useSecondModelFrontEnd ? "actionAdjust" : "action", IsRequiredDocument = true });
            actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsCorrected, Tooltip = Language.CorrectionActionsCorrectedTT, ImageUrl = Url.Content("icon-svg-file-check"), Action = Url.Content("~/Corrections/Corrected"), Type = "action", IsRequiredDocument = true });

            // Export is offered only in the first front-end model.
            if (!Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]))
            {
                actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsExport, Tooltip = Language.CorrectionActionsExportTT, ImageUrl = Url.Content("icon-svg-file-upload"), Action = Url.Content("~/Corrections/Export"), Type = "content", IsRequiredDocument = false });
            }

            actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsDiscard, Tooltip = Language.CorrectionActionsDiscardTT, ImageUrl = Url.Content("icon-svg-file-cancel"), Action = Url.Content("~/Corrections/Discard"), Type = "content", IsRequiredDocument = true });

            // Rejections editing needs a master user in the second model. In the first model it
            // needs a master user whose configuration also allows rejections.
            if (Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]) && Convert.ToBoolean(((JalvaTec.Services.Business.User.UserComponent)Helper.GetCurrentUser().ConnectorUser).IsMaster))
            {
                actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsRejetions, Tooltip = Language.CorrectionActionsRejetionsTT, ImageUrl = Url.Content("icon-svg-file-edit"), Action = Url.Content("~/Corrections/Rejetions"), Type = "content", IsRequiredDocument = false });
            }
            else if (user.Config.Fields.AllowRejections && ((JalvaTec.Services.Business.User.UserComponent)Helper.GetCurrentUser().ConnectorUser).IsMaster)
            {
                actions.Add(new DocumentActionModel { Title = Language.CorrectionActionsRejetions, Tooltip = Language.CorrectionActionsRejetionsTT, ImageUrl = Url.Content("icon-svg-file-edit"), Action = Url.Content("~/Corrections/Rejetions"), Type = "content", IsRequiredDocument = false });
            }

            return actions;
        }
        private SelectList LoadMKT()
        {
            var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

            List<object> result = new List<object>();

            result.Add(new { Id = InitField.iNumberOpt, Description = "Todos" });

            string errorMessage = string.Empty;
            // The error message is not used here; a user without allowed cstats gets only the
            // service result for an empty cstat list.
            List<int> cstatForUser = GetCstatsAllowUserGroup(ref errorMessage);

            Array.ForEach<int>(selderixService.FindMKTDistinc(_useSecondModelFrontEnd, cstatForUser), mkt => result.Add(new { Id = mkt, Description = Convert.ToString(mkt) }));

            return new SelectList(result, "Id", "Description");
        }

        /// <summary>
        /// Returns the cstats the current user may correct, as ints. It also reloads
        /// _useSecondModelFrontEnd from the session, and callers depend on that side effect.
        /// </summary>
        private List<int> GetCstatsAllowUserGroup(ref string errorMessage)
        {
            var cstats = new List<int>();
            _useSecondModelFrontEnd = Convert.ToBoolean(Session[SessionKeys.UseSecondModelFrontEnd]);

            // In the first front-end model no restriction applies, and the list is returned empty
            // with no message.
            if (_useSecondModelFrontEnd)
            {
                UserEntityDTO currentUser = Helper.GetCurrentUser();

                // A user with no group gets an error and an empty list.
                if (!currentUser.GroupIdList.Any())
                {
                    errorMessage = "Usuário sem grupo vinculado.";
                    return cstats;
                }

                // No fixable cstats sets an error, but the empty list is still built and returned.
                if (currentUser.Config.Fields.AllowedFrontEndCstats.FixableCstat.Count == 0)
                {
                    errorMessage = "Usuário não possui cstats passíves de correção.";
                }

                cstats.AddRange(currentUser.Config.Fields.AllowedFrontEndCstats.FixableCstat.Select(x => Convert.ToInt32(x)));

            }

            return cstats;
        }

        private SelectList LoadReason()
        {
            return LoadReason(SELDERIXFrontEndStatusVO.All);
        }

        private SelectList LoadReason(SELDERIXFrontEndStatusVO status)
        {
            NFeSendFactory nf = new NFeSendFactory();
            nf.RegisterMessages();

            var rejections = new List<CorrectionsRejectionModel>();
            rejections.Add(new CorrectionsRejectionModel { CStat = InitField.iNumberOpt, Description = "Todos" });

            int[] correctedAndUnCorrected = null;

            // Corrected, Uncorrected and Resent each read their own array, and every other status
            // reads the combined one.
            if (status.Equals(SELDERIXFrontEndStatusVO.Corrected))
                correctedAndUnCorrected = (int[])Session[SessionKeys.SELDERIXFrontEndStatusCorrected];
            else if (status.Equals(SELDERIXFrontEndStatusVO.Uncorrected))
                correctedAndUnCorrected = (int[])Session[SessionKeys.SELDERIXFrontEndStatusUncorrected];
            else if (status.Equals(SELDERIXFrontEndStatusVO.Resent))
                correctedAndUnCorrected = (int[])Session[SessionKeys.SELDERIXFrontEndStatusResent];
            else
                correctedAndUnCorrected = (int[])Session[SessionKeys.SELDERIXFrontEndStatusAll];

            // Distinct removes the repeats in the combined array. Codes below 100 are left out of
            // the list.
            var codes = correctedAndUnCorrected.Where(code => code >= 100).Distinct();

            foreach (var code in codes)
            {
                var rejection = new CorrectionsRejectionModel
                {
                    CStat = code,
                    Description = string.Format("{0} - {1}", code, nf.messages[code])
                };

                if (!rejections.Contains(rejection))
                    rejections.Add(rejection);
            }

            return new SelectList(rejections, "CStat", "Description");
        }

        /// <summary>
        /// Fills the mapped correction form from the rejection map of the right version. Each
        /// mapped field gets its label, its maximum length and the value currently at its position
        /// in the text, and the rejection is stored in the session for SaveMappedCorrection.
        /// </summary>
        private MappedCorrectionModel BuildMappedCorrectionModel(long id, NewProcessVO sendProcess, int cStat, string originalTxt, bool is310)
        {
            var mapped = new MappedCorrectionModel() { Id = id };
            var rejection = is310 ? MappedRejectionsManager310.GetMappedRejections()[cStat] : MappedRejectionsManager.GetMappedRejections()[cStat];

            mapped.Group = rejection.Group;
            // The read-only literal is taken from the XML Document of the NFeSend process, not
            // from the text.
            mapped.Literal = this.LiteralFieldText(rejection, sendProcess.Document);

            // Empty lines are dropped; this affects only the field lookup, since the text itself
            // is not rebuilt here.
            var lines = originalTxt.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var field in rejection.Fields)
            {
                var value = string.Empty;
                // Here the line is matched on the LineId prefix alone, while SaveMappedCorrection
                // also requires the separator after it. A field with no matching line gets an
                // empty value.
                var line = lines.FirstOrDefault(l => l.StartsWith(field.LineId));
                if (line != null)
                    value = line.Split(AbstractTransformToXml.Separator)[field.IndexInLine];

                mapped.Fields.Add(new MappedCorrectionFieldModel()
                {
                    Tag = field.Tag,
                    Text = field.Description + ":",
                    Value = value,
                    MaxLenght = field.MaxLength
                });
            }

            // SaveMappedCorrection reads this entry and pairs its Fields with the posted fields by
            // index.
            Session[SessionKeys.CurrentRejection] = rejection;

            return mapped;
        }

        /// <summary>
        /// For a few rejection codes, shows the current city or country name from the XML next to
        /// the form. Any other code gets an empty string.
        /// </summary>
        private string LiteralFieldText(MappedRejectionVO rejection, string xmlStr)
        {
            var text = string.Empty;
            var municipioEmitList = new List<int> { 272, 273 };
            var municipioDestList = new List<int> { 274, 275 };
            var localRetiradaList = new List<int> { 276, 277 };
            var localEntregaList = new List<int> { 278, 279 };
            var paisEmitente = 405;
            var paisDestinatario = 406;
            var man = new XmlManipulation();

            // Codes 272 and 273 read xMun under enderEmit, 274 and 275 under enderDest, 276 and
            // 277 under retirada, and 278 and 279 under entrega. Codes 405 and 406 read xPais
            // under enderEmit and enderDest.
            if (municipioEmitList.Contains(rejection.CStat))
                text = "Nome do município do emitente: " + man.TagSeek(xmlStr, "xMun", "enderEmit");
            else if (municipioDestList.Contains(rejection.CStat))
                text = "Nome do município do destinatário: " + man.TagSeek(xmlStr, "xMun", "enderDest");
            else if (localRetiradaList.Contains(rejection.CStat))
                text = "Nome do município do local de retirada: " + man.TagSeek(xmlStr, "xMun", "retirada");
            else if (localEntregaList.Contains(rejection.CStat))
                text = "Nome do município do local de entrega: " + man.TagSeek(xmlStr, "xMun", "entrega");
            else if (rejection.CStat == paisEmitente)
                text = "Nome do país do emitente: " + man.TagSeek(xmlStr, "xPais", "enderEmit");
            else if (rejection.CStat == paisDestinatario)
                text = "Nome do país do destinatário: " + man.TagSeek(xmlStr, "xPais", "enderDest");

            return text;
        }

        /// <summary>
        /// Writes one semicolon-separated line per discard after a header. It returns false and
        /// adds a ModelState error when the filter matches nothing.
        /// </summary>
        private bool ExportDiscards(StringBuilder sb, SELDERIXFrontEndDocumentFilterVO filter)
        {
            var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);
            var discards = selderixService.FindFrontEndDiscards(filter);

            if (discards.Count == 0)
            {
                ModelState.AddModelError("", "Não foram encontrados descartes com o filtro configurado.");
                return false;
            }

            sb.AppendLine("MKT;Registro;Nº da NF-e;Série;Data de emissão;Data de retorno;Usuário;Data/hora de descarte;Código da rejeição;Descrição da rejeição;Corrigido");

            foreach (var discard in discards)
            {
                // Dates are written as day/month/year; the last column is "Sim" when the document
                // is Corrected and "Não" otherwise.
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}",
                    discard.FrontEndDocument.MKT,
                    discard.FrontEndDocument.Registro,
                    discard.FrontEndDocument.DocumentNumber,
                    discard.FrontEndDocument.Serie,
                    discard.FrontEndDocument.EmissionDate.ToString("dd/MM/yyyy"),
                    discard.FrontEndDocument.ReturnDate.ToString("dd/MM/yyyy"),
                    discard.Username,
                    discard.DiscardDate.ToString("dd/MM/yyyy HH:mm:ss"),
                    discard.FrontEndDocument.CStat,
                    discard.FrontEndDocument.Description,
                    discard.FrontEndDocument.Status == SELDERIXFrontEndStatusVO.Corrected ? "Sim" : "Não")
                );
            }

            return true;
        }

        /// <summary>
        /// Writes one semicolon-separated line per correction after a header, or returns false with
        /// a ModelState error when nothing matches.
        /// </summary>
        private bool ExportCorrections(StringBuilder sb, SELDERIXFrontEndDocumentFilterVO filter)
        {
            var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);
            var corrections = selderixService.FindFrontEndCorrections(filter);

            if (corrections.Count == 0)
            {
                ModelState.AddModelError("", "Não foram encontradas correções com o filtro configurado.");
                return false;
            }

            sb.AppendLine("MKT;Registro;Nº da NF-e;Série;Data de emissão;Usuário;Data/hora de correção;Código da rejeição;Descrição da rejeição;Nome do(s) grupo(s) corrigido(s);Nome do(s) campo(s) corrigidos;Valor original do(s) campo(s);Valor alterado do(s) campo(s); Observação");

            foreach (var correction in corrections)
            {
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13}",
                  correction.FrontEndDocument.MKT,
                  correction.FrontEndDocument.Registro,
                  correction.FrontEndDocument.DocumentNumber,
                  correction.FrontEndDocument.Serie,
                  correction.FrontEndDocument.EmissionDate.ToString("dd/MM/yyyy"),
                  correction.UserName,
                  correction.CorrectionDate.ToString("dd/MM/yyyy HH:mm:ss"),
                  correction.CStat,
                  correction.Description,
                  correction.GroupName,
                  correction.FieldName,
                  correction.OldValue,
                  correction.NewValue.Replace("\r\n", " ").Replace("\n", " "),
                  correction.Observation)
              );
            }

            return true;
        }

        /// <summary>
        /// Writes one CSV that merges rejections, discards, corrections and resends, each row
        /// tagged with its kind and sorted by document number. It returns false with an error when
        /// all four are empty.
        /// </summary>
        private bool ExportAll(StringBuilder sb, SELDERIXFrontEndDocumentFilterVO filter)
        {
            SELDERIXFrontEndStatusVO status = filter.Status;
            // The queries below run with status All, and the caller's status is put back once they
            // are done.
            filter.Status = SELDERIXFrontEndStatusVO.All;

            var selderixService = (ISelderixService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

            // Each query is projected to its own DataTable with only the columns that kind has;
            // the Kind column tags the source.
            var documents = selderixService.FindFrontEndDocuments(filter, false).ToDataTable(d => new
            {
                Kind = "Rejeição",
                d.MKT,
                d.Registro,
                d.DocumentNumber,
                d.Serie,
                d.EmissionDate,
                d.ReturnDate,
                RejectionCode = d.CStat,
                RejectionDescription = d.Description,
                d.Status
            });

            var discards = selderixService.FindFrontEndDiscards(filter).ToDataTable(d => new
            {
                Kind = "Descarte",
                MKT = d.FrontEndDocument.MKT,
                Registro = d.FrontEndDocument.Registro,
                DocumentNumber = d.FrontEndDocument.DocumentNumber,
                Serie = d.FrontEndDocument.Serie,
                EmissionDate = d.FrontEndDocument.EmissionDate,
                Status = d.FrontEndDocument.Status,
                RejectionCode = d.FrontEndDocument.CStat,
                RejectionDescription = d.FrontEndDocument.Description,
                UserName = d.Username,
                d.DiscardDate
            });

            var corrections = selderixService.FindFrontEndCorrections(filter).ToDataTable(d => new
            {
                Kind = "Correção",
                MKT = d.FrontEndDocument.MKT,
                Registro = d.FrontEndDocument.Registro,
                DocumentNumber = d.FrontEndDocument.DocumentNumber,
                Serie = d.FrontEndDocument.Serie,
                EmissionDate = d.FrontEndDocument.EmissionDate,
                Status = d.FrontEndDocument.Status,
                RejectionCode = d.FrontEndDocument.CStat,
                RejectionDescription = d.FrontEndDocument.Description,
                d.UserName,
                d.CorrectionDate,
                d.GroupName,
                d.FieldName,
                d.OldValue,
                d.NewValue,
                d.Observation
            });

            var reprocesses = selderixService.FindFrontEndReprocessed(filter).ToDataTable(d => new
            {
                Kind = "Reenvio",
                MKT = d.FrontEndDocument.MKT,
                Registro = d.FrontEndDocument.Registro,
                DocumentNumber = d.FrontEndDocument.DocumentNumber,
                Serie = d.FrontEndDocument.Serie,
                EmissionDate = d.FrontEndDocument.EmissionDate,
                Status = d.FrontEndDocument.Status,
                RejectionCode = d.FrontEndDocument.CStat,
                RejectionDescription = d.FrontEndDocument.Description,
                d.UserName,
                d.ReprocessDate
            });

            filter.Status = status;

            // DataTable.Merge adds missing columns by default, so the merged table holds every
            // column of the four sources. Cells that a kind does not have stay DBNull.
            var allData = new DataTable();
            allData.Merge(documents);
            allData.Merge(discards);
            allData.Merge(corrections);
            allData.Merge(reprocesses);

            // An empty merge means none of the four queries found anything.
            if (allData.DefaultView.ToTable().Rows.Count == 0)
            {
                ModelState.AddModelError("", "Não foram encontrados dados com o filtro configurado.");
                return false;
            }

            // Sorting the default view affects only the tables built from DefaultView.ToTable,
            // which the loop below reads.
            allData.DefaultView.Sort = "DocumentNumber ASC";

            sb.AppendLine("Tipo;MKT;Registro;Nº da NF-e;Série;Data de emissão;Usuário;Data/hora de correção;Código da rejeição;Descrição da rejeição;Nome do(s) grupo(s) corrigido(s);Nome do(s) campo(s) corrigidos;Valor original do(s) campo(s);Valor alterado do(s) campo(s);Observação;Data de retorno;Data/hora de descarte;Data/hora de reenvio;Corrigido;");

            foreach (DataRow row in allData.DefaultView.ToTable().Rows)
            {
                // Status is a column of every source, so it can be read for every row.
                var rowStatus = (SELDERIXFrontEndStatusVO)Convert.ToInt32(row["Status"]);
                var isCorrected = false;

                // Correction rows always count as corrected, and resend rows do when their
                // document is Resent or AuthorizedOrForbidden. Rejection and discard rows never
                // count as corrected.
                switch (row["Kind"].ToString())
                {
                    case "Correção":
                        isCorrected = true;
                        break;
                    case "Reenvio":
                        isCorrected = rowStatus.IsEqualsAny(SELDERIXFrontEndStatusVO.Resent, SELDERIXFrontEndStatusVO.AuthorizedOrForbidden);
                        break;
                }

                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14};{15};{16};{17};{18};",
                    Convert.ToString(row["Kind"]),
                    Convert.ToInt32(row["MKT"]),
                    Convert.ToInt32(row["Registro"]),
                    Convert.ToString(row["DocumentNumber"]),
                    Convert.ToString(row["Serie"]),
                    row["EmissionDate"].ToSafeDateTime().ToEmptyIfMinDate("dd/MM/yyyy"),
                    Convert.ToString(row["UserName"]),
                    row["CorrectionDate"].ToSafeDateTime().ToEmptyIfMinDate("dd/MM/yyyy HH:mm:ss"),
                    Convert.ToString(row["RejectionCode"]),
                    Convert.ToString(row["RejectionDescription"]),
                    Convert.ToString(row["GroupName"]),
                    Convert.ToString(row["FieldName"]),
                    Convert.ToString(row["OldValue"]),
                    Convert.ToString(row["NewValue"]).Replace("\r\n", " ").Replace("\n", " "),
                    Convert.ToString(row["Observation"]),
                    row["ReturnDate"].ToSafeDateTime().ToEmptyIfMinDate("dd/MM/yyyy"),
                    row["DiscardDate"].ToSafeDateTime().ToEmptyIfMinDate("dd/MM/yyyy HH:mm:ss"),
                    row["ReprocessDate"].ToSafeDateTime().ToEmptyIfMinDate("dd/MM/yyyy HH:mm:ss"),
                    isCorrected ? "Sim" : "Não")
                );
            }

            return true;
        }

        /// <summary>
        /// Checks that a resend can run and builds the remoting clients. The search status must be
        /// Corrected, every job must have an executor, and every thread must have a Connector port.
        /// It then creates one client per port and calls Start on each, and any failure adds a
        /// ModelState error and returns false.
        /// </summary>
        private bool ValidateResendFrontEndAction(int status, List<int> jobIds, List<int> threadIds, List<int> ports, out IDictionary<int, IRemoting> clientsByPort)
        {
            clientsByPort = new Dictionary<int, IRemoting>();

            SELDERIXFrontEndStatusVO statusNow = (SELDERIXFrontEndStatusVO)status;

            // The status comes from the client and is the status of the search, not of each
            // document; a search not made with Corrected is refused.
            if (statusNow != SELDERIXFrontEndStatusVO.Corrected)
            {
                ModelState.AddModelError("", "Não foi possível reenviar os documentos, faça uma nova busca com status Corrigidas.");
                return false;
            }

            foreach (var job in jobIds)
            {
                // A value of -1 in the session's job-to-thread map means no executor is attached
                // to that job. A job missing from the map throws, and the caller's catch reports
                // it.
                if (((Dictionary<int, int>)Session[SessionKeys.JobThreads])[job] == -1)
                {
                    ModelState.AddModelError("", "Não foi possível reenviar. Não há executor ligado a um ou mais jobs.");
                    return false;
                }
            }

            foreach (var processId in threadIds)
            {
                // A value of -1 in the port map means no Connector instance runs that thread.
                if (((Dictionary<int, int>)Session[SessionKeys.RemotingPorts])[processId] == -1)
                {
                    ModelState.AddModelError("", "Não foi possível reenviar. Não há instância do Connector ligada a um ou mais jobs.");
                    return false;
                }
            }

            foreach (var port in ports)
            {
                // The instance control id of each port selects the Connector host address from
                // RegConfig.
                long processId = ((Dictionary<int, long>)Session[SessionKeys.InstancesControlIdsByPort])[port];

                // Activator.GetObject returns a .NET Remoting proxy for the TCP URL without
                // contacting the server. The Start call below is the first remote call, so an
                // unreachable Connector shows up there.
                clientsByPort[port] = (IRemoting)Activator.GetObject(typeof(JalvaTec.eForms.Remoting.IRemoting), $"tcp://{RegConfig.Instance.GetConnectorAddress(processId)}:{port}/RemotingImpl");
            }

            var errorMessage = "Não foi possível reenviar os documentos, verifique o(s) status do serviço(s) do Connector.";

            foreach (var client in clientsByPort.Values)
            {
                if (client == null)
                {
                    ModelState.AddModelError("", errorMessage);
                    return false;
                }

                // Any exception from Start fails the whole resend with the same message, before
                // any document is changed.
                try
                {
                    client.Start();
                }
                catch
                {
                    ModelState.AddModelError("", errorMessage);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the discard configuration exists and contains the rejection code
        /// of every given document. With no configuration it returns false, and an empty list
        /// returns true.
        /// </summary>
        private bool CheckCStatCodeToDiscard(List<SELDERIXFrontEndDocumentVO> docs)
        {
            var configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Config);
            var configRejeitionCodeSELDERIX = configService.GetConfig<ConfigRejectionCodeSELDERIX>(JalvaTec.Services.DAO.Core.ParametersType.ParametersRejectionCodeSELDERIX);

            if (configRejeitionCodeSELDERIX == null)
                return false;

            foreach (var document in docs)
            {
                if (!configRejeitionCodeSELDERIX.Rejections.Contains(document.CStat))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

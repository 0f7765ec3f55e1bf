/*
 * Serves the monitor page for processed documents: the full page, the Telerik grid refreshes, the
 * detail panel and the JSON lookups that the page's job and status dropdowns call. Most actions
 * read per-job settings (job rows from Helper.GetJobs, FieldsVO from FieldsByJobId) and shape the
 * UI from them by filling view models, ViewBag flags or dictionaries. Grid refreshes go through
 * the log-document service, and the results are kept in Session for later calls. The count, the
 * previous filter and the detail messages are also kept in Session. The CCe and extension-request
 * grids do not query the service; they only read lists that are already in Session.
 */
using eMonitor.Helpers;
using eMonitor.Helpers.Actions;
using eMonitor.Models;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Provider;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business.Config;
using System;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Static, so it is shared by every request and user; each RefreshGrid call overwrites it
        /// with that request's grid command.
        /// </summary>
        private static GridCommand _command { get; set; }

        [Authorize]
        public ActionResult Index()
        {
            // Fills ViewBag.EnviromentName before the view renders; the job list is loaded first
            // because the filter is built from it.
            LoadTitle();

            var jobList = LoadJobs();
            var filter = LoadFilter(jobList);

            var model = new ProcessedDocumentsModel(jobList)
            {
                Actions = LoadActions(),
                Filter = filter
            };

            return View(model);
        }

        /// <summary>
        /// Builds the page title only once per session and caches it. For example, an environment
        /// name "QA" gives "e-Forms | e-Monitor - QA", while a blank or missing setting gives
        /// "e-Forms | e-Monitor".
        /// </summary>
        private void LoadTitle()
        {
            if (Session[SessionKeys.EnviromentName] == null)
            {
                var configImpl = NDeForms.Config();
                var generalSettings = configImpl.GetConfig<ConfigGeneralSettingsVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersGeneralSettings);
                var enviromentName = string.IsNullOrWhiteSpace(generalSettings?.EnviromentName) ? "e-Forms | e-Monitor" : "e-Forms | e-Monitor - " + generalSettings.EnviromentName;
                Session[SessionKeys.EnviromentName] = enviromentName;
            }

            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
        }

        /// <summary>
        /// Copies the job's column-visibility settings into ViewBag so the _Grid partial can show
        /// or hide the last rejection, destination, ERP control and issuer CNPJ columns for that
        /// job.
        /// </summary>
        public ActionResult ReloadGridAction(long jobId)
        {
            FieldsVO fields = FieldsByJobId(jobId);

            ViewBag.LastRejection = fields.AllowDisplayColumnLastRejectionOfTheDocument;
            ViewBag.Dest = fields.AllowDisplayColumnFilterDest;
            ViewBag.ErpControl = fields.AllowDisplayErpControlColumn;
            ViewBag.EmitCNPJ = fields.AllowDisplayEmitCNPJColumn;

            return PartialView("_Grid");
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, DocumentsFilterModel form)
        {
            try
            {
                _command = command;
                var logDocumentService = NDeForms.LogDocument();

                // Informix and Oracle providers take a separate query path, which builds its own
                // filter and count.
                if (NDeForms.Provider is ConnectorInformixProvider || NDeForms.Provider is ConnectorOracleProvider)
                    return RefreshGridForInformix(form, logDocumentService, command);

                var filter = TransformFilterToData(command, form);
                // The total is only recounted when the search button was pressed. Paging and
                // sorting reuse the count stored in Session, and the count is 0 if none has been
                // stored yet.
                var counter = form.SearchButton ? logDocumentService.CountAllLogDocumentManager(filter) : Helper.GetSessionCountGrid("CountFromGrid") == null ? 0 : (int)Helper.GetSessionCountGrid("CountFromGrid");

                // The count and the filter are saved on every call so that the next page or sort
                // request can reuse them.
                Helper.SetSessionCountGrid("CountFromGrid", counter);
                Helper.SetPreviousFilter("DocumentsFilterModel", form);

                if (counter > 0)
                {
                    var result = logDocumentService.FindAllLogDocumentManager(filter);
                    var datasource = TransformVOToModel(result);
                    // The raw service result, not the grid models, is kept in Session for other
                    // actions that work on the current page.
                    Session.Add(SessionKeys.Data, result);

                    return View(new GridModel<ProcessedDocumentsGridModel> { Data = datasource, Total = counter });
                }
                else
                {
                    return View(new GridModel<ProcessedDocumentsGridModel> { Data = new List<ProcessedDocumentsGridModel>(), Total = counter });
                }
            }
            catch
            {
                // Any exception yields an empty grid with total 0, so the client sees no rows
                // rather than an error.
                return View(new GridModel<ProcessedDocumentsGridModel> { Data = new List<ProcessedDocumentsGridModel>(), Total = 0 });
            }
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult CCeRefreshGrid(GridCommand command)
        {
            try
            {
                // Uses the event list that another action has placed in Session. If no list is
                // stored, the cast gives null and .Count throws; the catch then returns an empty
                // grid.
                var eventList = (List<ProcessedDocumentsCCeModel>)Session[SessionKeys.EventList];
                return View(new GridModel<ProcessedDocumentsCCeModel> { Data = eventList, Total = eventList.Count });
            }
            catch
            {
                return View(new GridModel<ProcessedDocumentsCCeModel> { Data = new List<ProcessedDocumentsCCeModel>(), Total = 0 });
            }
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult AllowRequestItensRefreshGrid()
        {
            try
            {
                // Same pattern as the CCe grid: if the request-of-extension list is missing from
                // Session, it falls through to the empty grid in the catch.
                var requestOfExtensionList = (List<ProcessedDocumentsRequestOfExtensionItemModel>)Session[SessionKeys.RequestOfExtensionList];
                return View(new GridModel<ProcessedDocumentsRequestOfExtensionItemModel> { Data = requestOfExtensionList, Total = requestOfExtensionList.Count });
            }
            catch
            {
                return View(new GridModel<ProcessedDocumentsRequestOfExtensionItemModel> { Data = new List<ProcessedDocumentsRequestOfExtensionItemModel>(), Total = 0 });
            }
        }

        public JsonResult GetStatus(int jobId)
        {
            var service = NDeForms.TorrelioJob();

            var statusList = new List<DocumentStatusModel>();

            if (jobId > 0)
            {
                SimpleJobVO nddjob = service.FindSimpleJobById(jobId);

                // Invoice and Product jobs get the job-specific status list. Every other kind, and
                // any jobId of 0 or less, gets the default list.
                if (nddjob.Kind == TorrelioJobType.Invoice)
                    statusList.AddRange(LoadStatusFilterJob());
                else if (nddjob.Kind == TorrelioJobType.Product)
                    statusList.AddRange(LoadStatusFilterJob());
                else
                    statusList.AddRange(LoadStatusDefault());
            }
            else
            {
                statusList.AddRange(LoadStatusDefault());
            }

            return new JsonResult { Data = new SelectList(statusList, "Id", "Description"), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Returns the CNPJ from the certificate configured on an NFe or CTe job. It returns an
        /// empty string when the job is another kind, the certificate is not found, or no CNPJ can
        /// be read from it.
        /// </summary>
        public JsonResult GetJobCNPJ(int jobId)
        {
            var service = NDeForms.TorrelioJob();

            string result = string.Empty;

            if (jobId > 0)
            {
                X509Certificate2 certificate = null;
                TorrelioJobVO nddjob = service.FindTorrelioJobByCode(jobId);

                if (nddjob != null && nddjob is TorrelioNfeJobVO)
                {
                    certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(((TorrelioNfeJobVO)nddjob).CertName, true);
                }
                else if (nddjob != null && nddjob is TorrelioCteJobVO)
                {
                    certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(((TorrelioCteJobVO)nddjob).CertName, true);
                }

                if (certificate != null)
                {
                    string cnpj = SecurityHelper.GetCnpjCertificate(certificate);
                    result = cnpj ?? string.Empty;
                }
            }

            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// The result is true only for an NFe job whose output connection is an NfeConnectionVO
        /// with SVRS enabled. It is sent under the JSON key return_.
        /// </summary>
        public JsonResult GetNullifyJobSettings(int jobId)
        {
            bool result = false;

            if (jobId > 0)
            {
                var jobService = NDeForms.TorrelioJob();
                var job = jobService.FindTorrelioJobByCode(jobId);

                if (job is TorrelioNfeJobVO nfejob)
                {
                    if (nfejob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO outputConnection)
                        result = outputConnection.IsSVRSEnabled;
                }
            }

            return new JsonResult { Data = new { return_ = result }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult GetActions(int jobId)
        {            
            var result = new Dictionary<string, string>();
            
            // Helper.SetActions fills the baseline show/hide state for the output tab; the switch
            // below then overrides entries by job kind. Kinds not listed keep the baseline.
            var tab = Helper.AbaMonitorEnum.Saida;
            FieldsVO fields = FieldsByJobId(jobId);

            Helper.SetActions(fields, result, tab);

            var data = Helper.GetJobs(true);
            // The kind comes from the KIND column of the job row whose ID matches. If no row
            // matches, FirstOrDefault gives null and the indexer throws.
            var jobKind = (TorrelioJobType)Convert.ToInt32(data.Select(string.Format("ID = {0}", jobId)).FirstOrDefault()["KIND"]);

            //3-Product/Cte/Mde, 0-Product/Nfe, 2-Service, 4-Contingency, 5-Invoice/CTE Url
            switch (jobKind)
            {
                case TorrelioJobType.OCR: //Capture
                    result[MonitorActionConstants.ProcessedDocumentsNullify] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsRequestOfExtension] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsRequestOfExtensionCancel] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsInsuccess] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsCancelInsuccess] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsFinancialEvents] = "hide";
                    break;
                case TorrelioJobType.Product:
                case TorrelioJobType.Service:
                case TorrelioJobType.CTe:
                case TorrelioJobType.Invoice:
                    result[MonitorActionConstants.ProcessedDocumentsNullify] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsRequestOfExtension] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsRequestOfExtensionCancel] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsCCeAction] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsCancelAction] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsInterestedActorAction] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsInsuccess] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsCancelInsuccess] = "hide";
                    result[MonitorActionConstants.ProcessedDocumentsFinancialEvents] = "hide";
                    break;
                // Contingency jobs are the only case that forces the insuccess and
                // cancel-insuccess actions to be shown.
                case TorrelioJobType.Contingency:
                    result[MonitorActionConstants.ProcessedDocumentsInsuccess] = "show";
                    result[MonitorActionConstants.ProcessedDocumentsCancelInsuccess] = "show";
                    result[MonitorActionConstants.ProcessedDocumentsFinancialEvents] = "hide";
                    break;
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

#pragma warning disable CA1822 // Mark members as static
        public JsonResult GetJobsByJobType(int jobType)
        {
            DataTable data = Helper.GetJobs(true);
            // With jobType -1, all jobs are listed except the four branch kinds. Otherwise only
            // jobs of that kind are listed. Either way, rows with KIND -1 or SORTER 0 are always
            // kept. Rows are sorted by SORTER and then NAME. The first column is the option value
            // and the second is the text.
            SelectList selectList = new SelectList(data.Select(jobType == -1 ? $"(KIND <> {(int)TorrelioJobType.ProductBranch} AND KIND <> {(int)TorrelioJobType.ServiceBranch} AND KIND <> {(int)TorrelioJobType.CteBranch} AND KIND <> {(int)TorrelioJobType.NfseBranch}) OR KIND = -1 OR SORTER = 0" : $"KIND = {(int)jobType} OR KIND = -1 OR SORTER = 0",
                                                   "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");

            return new JsonResult { Data = selectList, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
#pragma warning restore CA1822 // Mark members as static

        public ActionResult Detail(long documentId, bool showLinks)
        {
            var logDocumentService = NDeForms.LogDocument();
            var user = Helper.GetCurrentUser();
            var userJobs = user.JobIdList.Select(x => (long)x).ToList();
            // The lookup is limited to the current user's jobs; the user's int job ids are widened
            // to long to match the service signature.
            LogDocumentMonitorVO logDocument = logDocumentService.FindLogDocumentStatus(documentId, userJobs);

            var model = new ProcessedDocumentsDetailModel
            {
                DocumentId = documentId,
                DocumentNumber = logDocument.DocNumber,
                JobName = Helper.GetJobs(true).Select(string.Format("ID = {0}", logDocument.JobId))[0]["NAME"].ToString(),
                DocumentKey = logDocument.DocKey,
                Type = logDocument.EmissionType,
                ShowLinks = showLinks,
                FilterListID = -1
            };

            // The prefix is removed from the document key first. The two characters at offset 20
            // are the modality and the first two characters, parsed as an int, are the server.
            // Both are passed to the message lookup.
            var modality = logDocument?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(20, 2);
            var server = Convert.ToInt32(logDocument?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(0, 2));
            var messages = LoadDocumentMessage(logDocumentService, logDocument.DocumentId, modality, server);

            // Messages are sorted by creation date before being shown. They are also stored in
            // Session so that follow-up actions on the detail panel can reuse them.
            model.Messages = messages.OrderBy(x => x.CreationDate).ToList();
            model.PendingConciliation = model.Messages.Any(x => x.PendingConciliation);

            model.Actions.AddRange(LoadDocumentMessageActions(logDocument.DocumentId));
            Session.Add(SessionKeys.DetailMessages, model.Messages);

            if (showLinks)
            {
                var relatedList = logDocumentService.FindDocumentsRelated(logDocument);
                if (relatedList?.Any() ?? false)
                {
                    foreach (var related in relatedList)
                    {
                        string emissionTypeRelated;

                        // For NFe, MDFe, or a CTe that is neither normal nor FS, each related
                        // document's emission type is read from its own key. Otherwise the related
                        // document is taken to be the opposite type: a normal CTe's related
                        // document is "FS" and an FS one is "Normal".
                        if (logDocument.IsNFe() || logDocument.IsMDFe() || (!logDocument.CTeEmissionTypeNormal && !logDocument.CTeEmissionTypeFS))
                            emissionTypeRelated = Helper.GetEmissionTypeFromDocKey(related.DocumentKey);
                        else
                            emissionTypeRelated = logDocument.CTeEmissionTypeNormal ? "FS" : "Normal";

                        model.RelatedDocuments.Add(new ProcessedDocumentsDetailRelatedModel()
                        {
                            DocumentKey = related.DocumentKey,
                            DocumentId = related.DocumentId,
                            EmissionType = emissionTypeRelated
                        });
                    }
                }
            }

            List<EventsVO> eventos = logDocumentService.FindAllLogEventStatus(documentId);
            // The view uses this flag to offer the request-of-extension items when either the
            // first or the second extension request event exists.
            ViewBag.HasRequestOfExtension = eventos.Any(x => (EventEnum)x.TpEvento == EventEnum.NFeRequestOfExtensionFirstTime || (EventEnum)x.TpEvento == EventEnum.NFeRequestOfExtensionSecondTime);

            // HasError reflects only the latest status entry of the document, not earlier
            // failures.
            ViewBag.HasError = (logDocumentService.FindLatestLogDocumentStatus(documentId) == LogDocumentStatusEnum.Failed);
            return PartialView("_Detail", model);
        }

        /// <summary>
        /// Returns the EPEC records for the document that are still waiting for conciliation,
        /// rendered in the alert partial.
        /// </summary>
        public ActionResult GetEpecPendingConciliation(long documentId)
        {
            var processService = NDeForms.Process();
            var resultList = processService.FindEpecPendingConciliation(documentId);

            return PartialView("_PendingConciliationAlert", resultList);
        }
    }
}

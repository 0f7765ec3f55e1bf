/*
 * Runs the correction screen for authorized NF-e documents. It lists the documents with their
 * correction status, opens one in a field or XML editor, saves the edited XML re-signed and
 * compressed into its process, and resends processes by enqueuing them on remote Connector
 * instances. RefreshGrid, or the Informix path, stores the rows it returns in the session under
 * CorrectionDocumentSearchResult, and Resent and CorretionAdjust look documents up in that list,
 * so a grid refresh must come before them. The editor actions share the XML that
 * HtmlGeneratorHelper holds between requests. Both resend paths rely on the session dictionaries
 * JobThreads, RemotingPorts and InstancesControlIdsByPort.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Monitor.Helpers;
using JalvaTec.eForms.Monitor.Models;
using JalvaTec.eForms.Remoting;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Web.Mvc;
using System.Xml.Linq;
using eMonitor.Controllers;
using eMonitor.Helpers;
using eMonitor.Models;
using Telerik.Web.Mvc;

namespace JalvaTec.eForms.Monitor.Controllers
{
    /// <summary>
    /// A controller to handle controller xml
    /// </summary>
    public class CorrectionDocumentController : AbstractController
    {
        /// <summary>
        /// Overwritten with the GridCommand of each RefreshGrid call. Because it is static, one
        /// value is shared by every instance of this controller and every user session.
        /// </summary>
        private static GridCommand _command { get; set; }

        #region Public Methods

        /// <summary>
        /// Removes the cached search result first, so Resent and CorretionAdjust have no rows to
        /// work on until the grid is refreshed. It then builds the job list, the previous or
        /// default filter, and the two toolbar actions into the model.
        /// </summary>
        [Authorize]
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            // Without this removal, rows from an earlier visit could still be resent or corrected
            // before any new search ran.
            Session.Remove(SessionKeys.CorrectionDocumentSearchResult);
            var jobs = LoadJobs();
            // LoadFilter may return the filter saved by the last grid refresh, so the screen
            // reopens with the user's previous criteria.
            var filter = LoadFilter(jobs);
            var model = new CorrectionDocumentModel(jobs);
            model.Actions = LoadActions();
            model.Filter = filter;
            return View(model);
        }

        /// <summary>
        /// Puts the configured system version in the ViewBag for the _Help partial.
        /// </summary>
        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }
        
        /// <summary>
        /// Uses custom binding, so paging and sorting come in the GridCommand and are applied by
        /// the service. The job type, Authorized status and current-status-only flag are forced
        /// here, whatever the client posted. On any exception the grid gets an empty list and a
        /// total of 0, and no error message is shown.
        /// </summary>
        [GridAction(EnableCustomBinding=true)]
        public ActionResult RefreshGrid(GridCommand command,CorrectionDocumentFilterModel form)
        {

            var documentsGridModel = new List<CorrectionDocumentGridModel>();
            int count = 0;

            try
            {
                _command = command;
                // GetHashCode on an int-backed enum yields its underlying integer value, which is
                // what the filter fields hold.
                form.JobType = JalvaTec.eForms.VO.Job.TorrelioJobType.NFe.GetHashCode();
                form.StatusId = LogDocumentStatusEnum.Authorized.GetHashCode();
                form.OnlyCurrentStatus = true;
                var service = ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as ILogDocumentService;

                #region INFORMIX
                // Informix has its own path. It filters, sorts and pages in memory and writes the
                // session entries itself.
                if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorInformixProvider)
                    return RefreshGridForInformix(form, service, command);
                #endregion

                var filterData = this.TransformFilterToData(command, form);

                // The count query runs only when the search button was pressed. Paging and sorting
                // requests reuse the total cached under "CountFromGrid", or 0 if none is cached.
                // For example, a search finds 150 rows, and the request for page 2 reuses 150
                // without counting again.
                int countAllLogDocumentCorrections = form.SearchButton ? service.CountAllLogDocumentCorrections(filterData) : (Helper.GetSessionCountGrid("CountFromGrid") == null ? 0 : (int)Helper.GetSessionCountGrid("CountFromGrid"));
                Helper.SetSessionCountGrid("CountFromGrid", countAllLogDocumentCorrections);

                // LoadFilter restores this filter on the next Index visit.
                Helper.SetPreviousFilter("CorrectionDocumentFilterModel", form);

                // The page query is skipped when nothing matches.
                if(countAllLogDocumentCorrections > 0)
                {
                    List<JalvaTec.Services.Business.LogDocument.LogDocumentManagerVO> documentsVO = service.FindAllLogDocumentCorrections(filterData);

                    var list = TransformVOToModel(documentsVO);

                    documentsGridModel = list;
                }
                else
                {
                    documentsGridModel = new List<CorrectionDocumentGridModel>();
                }

                count = countAllLogDocumentCorrections;
            }
            catch
            {
                documentsGridModel = new List<CorrectionDocumentGridModel>();
                count = 0;
            }
            // Only the rows of the current page are stored, so Resent and CorretionAdjust can act
            // only on documents from the last page loaded.
            Session.Add(SessionKeys.CorrectionDocumentSearchResult, documentsGridModel);

            return View(new GridModel<CorrectionDocumentGridModel> { Data = documentsGridModel, Total = count });
        }

        /// <summary>
        /// Maps the grid filter to the service filter. A null JobId becomes 0. StartDate is cut to
        /// midnight and EndDate is moved to 23:59:59 of its own day; for example, an EndDate with
        /// time 10:30 becomes 23:59:59 of that day. UseFilterDate is always true.
        /// </summary>
        private ProcessManagerFilterVO TransformFilterToData(GridCommand command, CorrectionDocumentFilterModel filter)
        {
            var dataModel = new ProcessManagerFilterVO
            {
                DocNumber = filter.DocumentNumber,
                JobId = filter.JobId ?? 0,
                Serie = filter.Serie,
                User = Helper.GetCurrentUser(),
                Status = filter.StatusId,
                StartDate = filter.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                CNPJ = filter.CNPJ,
                OnlyCurrentStatus = filter.OnlyCurrentStatus,
                JobType = filter.JobType,
                DocKey = filter.DocKey,
                CorrectionStatus = filter.CorrectionStatusId,
                UseFilterDate = true,
                CorrectionType = filter.CorrectionTypeId
            };
            // With no command, paging and sorting stay at the VO's defaults.
            if (command != null)
            {
                dataModel.PageSize = command.PageSize;
                dataModel.CurrentPage = command.Page;
                // Each sort member maps to "ASC" or "DESC". ToDictionary throws if the same member
                // appears twice.
                dataModel.ListSorting = command.SortDescriptors.ToDictionary(
                    x => x.Member,
                    x => x.SortDirection == ListSortDirection.Ascending ? "ASC" : "DESC"
                    );
            }
            return dataModel;
        }

        /// <summary>
        /// Resends corrected documents taken from the cached search rows: every row not yet resent
        /// when allSearch is true, otherwise only the selected ids that are not resent. Every row
        /// is checked before anything is enqueued, and the first problem aborts the whole request.
        /// Process ids are then grouped by Connector port, the Connectors are validated and
        /// started, and one enqueue call goes to each port. Status changes are written only if
        /// every port accepted its list.
        /// </summary>
        public ActionResult Resent(long[] correctionIds, int docStatus, bool allSearch)
        {
            var processService = ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as JalvaTec.Services.Business.Process.IProcessService;
            var torrelioJobService = ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob) as JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService;
            var logDocumentService = ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as JalvaTec.Services.Business.LogDocument.ILogDocumentService;

            var logService = ServiceFactory.Instance.Factory.GetService(ServiceConst.Log) as JalvaTec.Services.Business.Log.ILogService;

            List<CorrectionDocumentGridModel> documentsGridModel = new List<CorrectionDocumentGridModel>();

            // Rows already marked Resended are dropped in both modes, so selecting only resent
            // rows leaves nothing to process.
            if (allSearch)
                documentsGridModel = (Session[SessionKeys.CorrectionDocumentSearchResult] as List<CorrectionDocumentGridModel>).Where(x => !x.Resended).ToList();
            else
                documentsGridModel = (Session[SessionKeys.CorrectionDocumentSearchResult] as List<CorrectionDocumentGridModel>).Where(m => correctionIds.Contains(m.DocumentId) && !m.Resended).ToList();

            // These lists act as ordered sets of distinct job ids, thread ids and ports for
            // ValidateResendFrontEndAction.
            List<int> jobIds = new List<int>();
            List<int> threadIds = new List<int>();
            List<int> ports = new List<int>();
            IDictionary<long, long> processIdByLogDocId = new Dictionary<long, long>();
            // Maps a job thread id to its remoting port. ValidateResendFrontEndAction treats a
            // port of -1 as no Connector instance.
            IDictionary<int, int> portByThreadId = (IDictionary<int, int>)Session[SessionKeys.RemotingPorts];
            IDictionary<int, List<long>> processListByPort = new Dictionary<int, List<long>>();

            foreach (var item in documentsGridModel)
            {
                // One uncorrected row rejects the whole batch, including rows that passed earlier
                // in the loop.
                if (!item.Corrected)
                {
                    ModelState.AddModelError("", "Há documentos não corrigidos selecionados para reenvio. Faça uma nova busca com status Corrigidas");
                    return ModelStateDictionaryExtension.JsonValidation(ModelState);
                }

                var job = torrelioJobService.GetJobByDocumentId(item.DocumentId, true);
                if (job == null)
                {
                    ModelState.AddModelError("", "Não foi possível encontrar o job para o documento ID " + item.DocumentId);
                    return ModelStateDictionaryExtension.JsonValidation(ModelState);
                }

                // A document with the EXPORT_NOT_ALLOWED status is treated as a forced send. For
                // an inutilização this makes GetProcessorType return NFeSend instead of
                // NFeNullify.
                var isForceSend = logDocumentService.HasStatus(item.DocumentId, LogDocumentStatusEnum.EXPORT_NOT_ALLOWED);
                var processorType = GetProcessorType(item.CorrectionType,isForceSend);
                // The result of the inner lookup by document id and processor type is passed to
                // the outer GetProcess overload. The outer call returns the process object, or
                // null when none matches.
                var process = processService.GetProcess(processService.GetProcess(item.DocumentId, processorType));
                var logDocument = process != null ? logDocumentService.FindLogDocumentById(process.LogDocId) : null;

                // When the Id of infNFe in the stored document differs from the log document's
                // key, a new send process is built from that stored document and replaces the one
                // found. The document is wrapped by MountFileContent and turned into a process by
                // CreateRegistryProcess.
                if (process != null && IsNewDocumentkey(process.Document, logDocument))
                {
                    try
                    {
                        string fileContent = MountFileContent(process.Document, process.ExtraDoc, (JalvaTec.eForms.VO.Job.TorrelioJobType)job.kind);
                        var _PROCESSO = CreateRegistryProcess(fileContent, process.InputFileName, process.JobID, process.ConnectionID);
                        processService.AddProcess(_PROCESSO);
                        process = _PROCESSO;
                    }
                    catch (Exception e)
                    {
                        ModelState.AddModelError("", "Não foi criar um novo processo original para o documento ID " + item.DocumentId);
                        uUtil.WriteExceptionOnEventViewer(e, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                        return ModelStateDictionaryExtension.JsonValidation(ModelState);
                    }
                }

                if (process == null)
                {
                    ModelState.AddModelError("", "Não foi encontrado na base o processo de envio do documento ID " + item.DocumentId);
                    return ModelStateDictionaryExtension.JsonValidation(ModelState);
                }

                // The id that goes into the final status updates is the new process's id when one
                // was just created.
                processIdByLogDocId[item.DocumentId] = process.ProcessID;

                if (!jobIds.Contains(job.id))
                    jobIds.Add(job.id);
                if (!threadIds.Contains(job.ThreadTORRELIOJob.id))
                    threadIds.Add(job.ThreadTORRELIOJob.id);

                // The indexer throws if the session map has no entry for this thread.
                var port = portByThreadId[job.ThreadTORRELIOJob.id];

                // The first time a port is seen, its process list is created.
                if (!ports.Contains(port))
                {
                    ports.Add(port);
                    processListByPort[port] = new List<long>();
                }
                processListByPort[port].Add(process.ProcessID);
            }

            string errorMessage = string.Empty;
            IDictionary<int, IRemoting> clientsByPort;
            // On failure ModelState already holds the reason, and the else branch returns it.
            if (ValidateResendFrontEndAction(jobIds, threadIds, ports, out clientsByPort, ref errorMessage))
            {
                var resuted = true;
                foreach (var port in ports)
                {
                    // A refused enqueue marks the batch as failed, but the remaining ports are
                    // still called. Ports that accepted keep their processes queued even though no
                    // status is changed.
                    if (!clientsByPort[port].EnqueueProcess(processListByPort[port], true))
                        resuted = false;
                }

                if (resuted)
                {
                    var currentLocalUser = Helper.GetCurrentUser();
                    // For each document, the correction status becomes Resent, its process goes
                    // back to NotProcessed, and the resend is logged for the current user.
                    // CorretionAdjust refuses to edit a document whose process is NotProcessed, so
                    // this also blocks editing until the process runs.
                    foreach (var correctionId in processIdByLogDocId.Keys)
                    {
                        var processId = processIdByLogDocId[correctionId];
                        logDocumentService.ChangeCorrectionStatus(correctionId, Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Resent);
                        processService.SetProcessStatus(processId, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                        logService.AddAction(correctionId, JalvaTec.eForms.VO.Log.ActionEnum.ResendDocumentCorrected, currentLocalUser.UserName, currentLocalUser.Domain);
                    }

                    // Before returning success, the cached rows that were resent are flagged
                    // Resended, so a later allSearch skips them.
                    var resuteMessage = new JsonResult();
                    resuteMessage.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
                    resuteMessage.Data = new { Information = "Documento(s) adicionados(s) à fila de processamento com sucesso" };

                    (Session[SessionKeys.CorrectionDocumentSearchResult] as List<CorrectionDocumentGridModel>)
                        .Where(m => processIdByLogDocId.ContainsKey(m.DocumentId))
                        .ForEach(x => x.Resended = true);
                    return resuteMessage;
                }
                else
                {
                    // Shown when at least one port refused its enqueue.
                    ModelState.AddModelError("", "Um ou mais documentos não puderam ser adicionados para reenvio.");
                    return ModelStateDictionaryExtension.JsonValidation(ModelState);
                }
            }
            else
            {
                (Session[SessionKeys.CorrectionDocumentSearchResult] as List<CorrectionDocumentGridModel>)
                        .Where(m => processIdByLogDocId.ContainsKey(m.DocumentId))
                        .ForEach(x => x.Resended = false);
                // The cached rows gathered in this call are first reset to Resended = false. The
                // validation error added by ValidateResendFrontEndAction is then returned.
                return ModelStateDictionaryExtension.JsonValidation(ModelState);
            }
        }

        /// <summary>
        /// Wraps a stored document in the request envelope that a send process expects. The
        /// dadosAdic element of extraDoc, if any, is inserted before the closing infEvento or
        /// infNFe tag. An event goes into envEvento with the version copied from its evento
        /// element. An inutilização is returned unchanged. Anything else goes into enviNFe with the
        /// version from infNFe and an indSinc of 0. The tests are substring checks applied in this
        /// order, and the first match wins.
        /// </summary>
        private string MountFileContent(string document, string extraDoc, JalvaTec.eForms.VO.Job.TorrelioJobType jobKind)
        {
            // An empty extraDoc adds nothing. Otherwise extraDoc must parse as XML, and only the
            // text of its dadosAdic element is kept.
            var extraDocText = string.IsNullOrWhiteSpace(extraDoc) ? string.Empty : XDocument.Parse(extraDoc).FindElement("dadosAdic").ToString();

            if (document.IndexOf("<evento") > -1)
            {
                // The extra data is spliced in as text before the version is read, so the combined
                // string must still parse.
                document = document.Replace("</infEvento>", extraDocText + "</infEvento>");
                string versao = XDocument.Parse(document).FindElement("evento")?.FindAttribute("versao").ValueOrDefault();
                // The envelope declares the NF-e namespace and uses a fixed idLote.
                string xml = "<envEvento xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + versao + "\"><idLote>0000000000000</idLote>" + document + "</envEvento>";
                return xml;
            }
            else if (document.IndexOf("infInu") > -1)
            {
                return document;
            }
            else
            {
                // Text containing neither "<evento" nor "infInu" is treated as an NF-e.
                document = document.Replace("</infNFe>", extraDocText + "</infNFe>");
                string versao = XDocument.Parse(document).FindElement("infNFe")?.FindAttribute("versao").ValueOrDefault();
                string xml = "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + versao + "\"><idLote>0000000000000</idLote><indSinc>0</indSinc>" + document + "</enviNFe>";
                return xml;
            }
        }

        /// <summary>
        /// Builds an unsaved send process from envelope content. The file name is lowercased and
        /// ".txt" becomes ".xml", so "NOTA.TXT" becomes "nota.xml". Content starting with either of
        /// the two checked prefixes is stored as given; any other content is compressed with the
        /// job's encoding. DocumentKey is the file name's hash code as text, not the NF-e key. The
        /// processor is NFeEvent when the name contains "-ped-evt." and NFeSend otherwise. The
        /// status starts at NotProcessed and Document is left null.
        /// </summary>
        protected JalvaTec.Services.Business.Process.NewProcessVO CreateRegistryProcess(string fileContent, string inputFileName, int jobID, int outputConnectionID)
        {
            var fileName = inputFileName.ToLower().Replace(".txt", ".xml");
            var vo = new JalvaTec.Services.Business.Process.NewProcessVO()
            {
                ConnectionID = outputConnectionID,
                Document = null,
                InputFileName = fileName,
                OriginalDocument = fileContent.StartsWith("Qlpo") || fileContent.StartsWith("{0}Qlpo") ? fileContent : Compression.Compress(fileContent, Services.Util.EncodingManager.GetEncodingToCompress(jobID)),
                DocumentKey = fileName.GetHashCode().ToString(),
                JobID = jobID,
                ProcessorType = fileName.Contains("-ped-evt.") ? JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeEvent : JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend,
                Status = JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed
            };

            return vo;
        }

        /// <summary>
        /// Returns true when the Id attribute of infNFe in the process document differs from the
        /// key stored on the log document. It returns false for an empty document or a null log
        /// document. The document must be well-formed XML, because XDocument.Parse throws
        /// otherwise.
        /// </summary>
        private bool IsNewDocumentkey(string document, JalvaTec.Services.Business.LogDocument.LogDocumentVO logdocument)
        {
            if (string.IsNullOrWhiteSpace(document) || logdocument == null)
                return false;

            var xml = XDocument.Parse(document);
            var authorizedKey = xml.FindElement("infNFe")?.FindAttribute("Id").ValueOrDefault();

            if (authorizedKey != logdocument.DocumentKey)
                return true;
            else
                return false;

        }

        /// <summary>
        /// An action to get correction status
        /// </summary>
        public JsonResult GetStatus()
        {
            var statusList = new List<DocumentStatusModel>
            {
                new DocumentStatusModel(){Id = 99, Description = "Todos"},
                new DocumentStatusModel(){Id = 0, Description = "Corrigidos"},
                new DocumentStatusModel(){Id = 2, Description = "Não Corrigidos"},
                new DocumentStatusModel(){Id = 1, Description = "Reenviados"}
            };

            return new JsonResult
            {
                Data = new SelectList(statusList, "Id", "Description"),
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// An action to get correction type
        /// </summary>
        public JsonResult GetCorrectionType()
        {
            // Options for the correction type filter, sent back as CorrectionTypeId. The labels
            // for Ids 2, 3 and 4 are the exact strings that GetCorrectionType produces and
            // GetProcessorType matches on.
            var statusList = new List<DocumentStatusModel>
            {
                new DocumentStatusModel(){Id = 0, Description = "Todos"},
                new DocumentStatusModel(){Id = 2, Description = "Cancelamento NF-e"},
                new DocumentStatusModel(){Id = 3, Description = "Inutilização NF-e"},
                new DocumentStatusModel(){Id = 4, Description = "Carta de Correção NF-e"},
                 new DocumentStatusModel(){Id = 1, Description = "NF-e"}
            };

            return new JsonResult
            {
                Data = new SelectList(statusList, "Id", "Description"),
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// An action to correct documents
        /// </summary>
        public ActionResult CorretionAdjust(long[] correctionIds, bool allSearch)
        {
            // Opens the editor for exactly one document. It finds the document's process, falls
            // back to the process for the last log status, and refuses if a resent process is
            // still pending. It then decompresses the process XML and renders it as the _Adjust
            // partial inside JSON. Any exception, including a selected id missing from the cached
            // rows, is logged and returns the generic correction error.
            try
            {
                // Zero ids and more than one id are rejected with separate messages.
                if (correctionIds == null || correctionIds.Length == 0)
                    return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessDocumentSelectLeastOneDocument);
                if (correctionIds.Length > 1)
                    return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessDocumentOnlyOneDocument);

                // Throws if the cached search result is missing or lacks this id; the outer catch
                // handles it.
                var document = (Session[SessionKeys.CorrectionDocumentSearchResult] as List<CorrectionDocumentGridModel>).First(correction => correction.DocumentId == correctionIds.First());
                var processService =
                    ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as JalvaTec.Services.Business.Process.IProcessService;
                var logDocumentService =
                    ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as JalvaTec.Services.Business.LogDocument.ILogDocumentService;

                var isForceSend = logDocumentService.HasStatus(document.DocumentId, LogDocumentStatusEnum.EXPORT_NOT_ALLOWED);
                var processorType = GetProcessorType(document.CorrectionType, isForceSend);
                var process = processService.GetProcess(processService.GetProcess(correctionIds[0], processorType));

                // When no process matches the id and processor type, the process linked to the
                // document's last log status is used instead.
                if (process == null)
                {
                    process = processService.GetProcessForLastLogStatus(correctionIds[0], processorType);
                }

                if (process != null)
                {
                    // NotProcessed is the status that Resent and SaveAndResend leave behind, so a
                    // queued resend blocks further edits.
                    if (process.Status == JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed)
                    {
                        ModelState.AddModelError("", "Não é possível corrigir o documento selecionado. Já há um processo reenviado em execução para o mesmo.");
                        return ModelStateDictionaryExtension.JsonValidation(ModelState);
                    }

                    var logDocId = process.LogDocId;
                    // The current Document is preferred, and the OriginalDocument is used only
                    // when Document is blank. Either one is expected to be compressed.
                    var xmlProcess = !string.IsNullOrWhiteSpace(process.Document) ? process.Document : process.OriginalDocument;
                    xmlProcess = Compression.DeCompress(xmlProcess);

                    var user = (Services.Business.User.UserEntityDTO)Session[SessionKeys.CurrentUser];

                    // The user's AllowEditAllFieldsForCorrectionsOfDocument setting decides how
                    // many fields the generated form lets the user edit. Later editor actions read
                    // the XML back through GetXmlFromGenerator, which takes no arguments, so they
                    // rely on state that the helper kept from this call.
                    var htmlDocument = HtmlGeneratorHelper.GetHtmlFromXml(xmlProcess, user.Config.Fields.AllowEditAllFieldsForCorrectionsOfDocument);
                    var lastRejection = document.LastRejection;
                    // For send processes, the newest rejection stored for the process replaces the
                    // grid's rejection text, unless that rejection is empty.
                    if (processorType == JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend)
                    {
                        var mostRecenteRrejection = logDocumentService.GetLastRejectionForProcess(process.ProcessID);
                        if (!string.IsNullOrEmpty(mostRecenteRrejection))
                            lastRejection = mostRecenteRrejection;
                    }
                    var model = new AdjustCorrectionDocumentModel
                    {
                        ProcessId = process.ProcessID,
                        DocumentId = logDocId,
                        DocumentHtml = htmlDocument,
                        LastRejection = lastRejection,
                    };

                    var resuteMessage = new JsonResult();
                    resuteMessage.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
                    resuteMessage.Data = new { ContentAdjust = Helper.RenderPartialView(this, "_Adjust", model)
                    };

                    return resuteMessage;
                }

                ModelState.AddModelError("", "Não foi encontrado na base o processo de envio do documento selecionado.");
                return ModelStateDictionaryExtension.JsonValidation(ModelState);
            }
            catch (Exception exc)
            {

                // Logged to the event viewer, while the user gets only the generic correction
                // error.
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// An action to load all maximized group
        /// </summary>
        public ActionResult LoadAllMaximizedGroup(string[] guidList)
        {
            // Returns the HTML of each requested group keyed by its guid. MaxJsonLength is raised
            // to Int32.MaxValue so large HTML payloads are not rejected by the serializer's
            // default limit. The JSON is written by hand as a ContentResult.
            List<object> list = new List<object>();
            foreach (var guid in guidList)
            {
                list.Add(new { guid = guid, content = HtmlGeneratorHelper.LoadMaximizedGroup(guid) });
            }

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
            var content = new ContentResult
            {
                Content = serializer.Serialize(list),
                ContentType = "application/json"
            };

            return content;
        }

        /// <summary>
        /// Returns the editor's current XML, reformatted. Parsing and calling ToString on the
        /// XDocument indents the markup, and XML that does not parse ends in the catch.
        /// </summary>
        public ActionResult LoadXmlEditor()
        {
            try
            {
                var xml = HtmlGeneratorHelper.GetXmlFromGenerator();
                xml = XDocument.Parse(xml).ToString();
                return Helper.JsonValidationSucess(xml, "");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Returns "Outro" when the editor XML contains "&lt;inutNFe" or "&lt;evento versao", and
        /// "NFe" otherwise. The event test matches only when versao is the first attribute after
        /// the tag name. The JsonResult keeps MVC's default DenyGet, so this must be called with
        /// POST.
        /// </summary>
        public ActionResult GetCorrectionXmlType()
        {
            var xml = HtmlGeneratorHelper.GetXmlFromGenerator();
            var model = "NFe";
            if (xml.IndexOf("<inutNFe") > -1 || xml.IndexOf("<evento versao") > -1)
                model = "Outro";

            return new JsonResult { Data = model };
        }

        /// <summary>
        /// The client sends URL-encoded XML, which is decoded and rendered as the field editor.
        /// Malformed XML returns the bad-format message, and any other error returns the generic
        /// correction error.
        /// </summary>
        public ActionResult LoadFieldEditor(string xml)
        {
            try
            {
                xml = System.Web.HttpUtility.UrlDecode(xml);
                var user = (Services.Business.User.UserEntityDTO)Session[SessionKeys.CurrentUser];
                var htmlDocument = HtmlGeneratorHelper.GetHtmlFromXml(xml, user.Config.Fields.AllowEditAllFieldsForCorrectionsOfDocument);
                return Helper.JsonValidationSucess(htmlDocument, "");
            }
            catch (System.Xml.XmlException exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.XMLBadFormat, "");
            }
            catch (Exception exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Returns the group's HTML as a plain string, unlike LoadAllMaximizedGroup, which returns
        /// JSON.
        /// </summary>
        public string LoadMaximizedGroup(string groupGuid)
        {
            string group = HtmlGeneratorHelper.LoadMaximizedGroup(groupGuid);
            return group;
        }

        /// <summary>
        /// Writes the new value at the given path into the XML held by HtmlGeneratorHelper for the
        /// group guid. The empty JsonResult uses DenyGet, so the call must be a POST.
        /// </summary>
        public ActionResult ChangeValueXml(string newValue, string guid, string path)
        {
            HtmlGeneratorHelper.ChangeValueInXml(path, guid, newValue);
            return new JsonResult();
        }

        /// <summary>
        /// An action to save the adjustment
        /// </summary>
        public ActionResult SaveAdjust(long logDocId, string xml, bool isFormEdit)
        {
            // SaveCorrection logs and rethrows. Here XmlException becomes the bad-format message
            // and anything else becomes the generic correction error.
            try
            {
                SaveCorrection(logDocId, xml, isFormEdit);
                return Helper.JsonValidationSucess(eMonitor.App_GlobalResources.Language.CorrectionDocumentMessageSaveAdjust, "");
            }
            catch (System.Xml.XmlException exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.XMLBadFormat, "");
            }
            catch (Exception exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.CorrectionDocumentProcessError, "");
            }
        }

        public ActionResult SaveAndResend(long logDocId, string xml, bool isFormEdit)
        {
            // The XML returned by SaveCorrection, with namespaces and key already adjusted, is
            // passed on. ResendCorrection uses it only to work out the processor type.
            try
            {
                xml = SaveCorrection(logDocId, xml, isFormEdit);
                return ResendCorrection(logDocId, xml);
            }
            catch (System.Xml.XmlException exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.XMLBadFormat, "");
            }
            catch (Exception exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(eMonitor.App_GlobalResources.Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Maps the grid's correction type labels to processor types. Any other label, or
        /// "Inutilização NF-e" when isForceSend is true, gives NFeSend. The strings must stay
        /// identical to the ones GetCorrectionType returns.
        /// </summary>
        private JalvaTec.Services.Business.Processor.Core.ProcessorEnum GetProcessorType(string correctionType, bool isForceSend)
        {
            if (correctionType == "Cancelamento NF-e")
                return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCancel;
            else if (correctionType == "Carta de Correção NF-e")
                return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCCe;
            else if (correctionType == "Inutilização NF-e" && !isForceSend)
                return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeNullify;
            else
                return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend;
        }

        /// <summary>
        /// Works out the processor type by substring tests, with events checked first. An infEvento
        /// whose descEvento is exactly "Carta de Correcao" is a CC-e. Every other event is treated
        /// as a cancellation. "inutNFe" means an inutilização, and anything else is a send.
        /// </summary>
        private JalvaTec.Services.Business.Processor.Core.ProcessorEnum GetProcessorTypeFromXml(string xml)
        {
            if (xml.IndexOf("infEvento") > -1)
            {
                if (xml.IndexOf("<descEvento>Carta de Correcao</descEvento>") > -1)
                    return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCCe;
                else
                    return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCancel;
            }
            else if (xml.IndexOf("inutNFe") > -1)
                return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeNullify;
            else
                return JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend;
        }

        /// <summary>
        /// Adds namespace declarations to bare start tags by text replacement. A plain
        /// &lt;Signature&gt; gets the XML digital signature namespace. A send has its key rebuilt,
        /// and then &lt;NFe&gt; gets the NF-e namespace. An inutilização or an event gets the NF-e
        /// namespace on a tag that must begin exactly with "&lt;inutNFe versao" or "&lt;evento
        /// versao". Tags written any other way are left as they are.
        /// </summary>
        private string GetCorrectXml(string xml, JalvaTec.Services.Business.Processor.Core.ProcessorEnum processorEnum)
        {
            xml = xml.Replace("<Signature>", "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\">");
            if (processorEnum == JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend)
            {
                xml = UpdateDocumentKey(xml);
                xml = xml.Replace("<NFe>", "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\">");
            }
            else if (processorEnum == JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeNullify)
            {
                xml = xml.Replace("<inutNFe versao", "<inutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao");
            }
            else if (processorEnum == JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCancel ||
                     processorEnum == JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCCe)
            {
                xml = xml.Replace("<evento versao", "<evento xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao");
            }

            return xml;
        }
             
        /// <summary>
        /// Rebuilds the access key from the document's own fields and writes it into the Id of
        /// infNFe and into cDV. The key is cUF padded to 2, the two-digit year and month of dhEmi,
        /// the CNPJ or CPF padded to 14, the literal "55", serie padded to 3, nNF padded to 9,
        /// tpEmis padded to 1 and cNF padded to 8. That makes 43 digits, plus the check digit, with
        /// "NFe" in front.
        /// </summary>
        private string UpdateDocumentKey(string xml)
        {
            var docXml = XDocument.Parse(xml);

            string newKey = string.Empty;
            var infNFe = docXml.FindElement("infNFe");
            var ide = infNFe.FindChild("ide");
            var strDate = ide != null ? ide.FindChild("dhEmi").ValueOrDefault() : null;
            // A missing or blank dhEmi falls back to the current server time for the year and
            // month.
            var date = string.IsNullOrWhiteSpace(strDate) ? DateTime.Now : Convert.ToDateTime(strDate);
            // Takes the last two digits of a four-digit year. A month of 3 becomes "03" through
            // the D2 format.
            var year = date.Year.ToString().Substring(2, 2);
            var month = date.Month.ToString("D2");
            // PadLeft only pads, so a value longer than its width stays whole and makes the key
            // longer.
            var cUF = ide != null ? ide.FindChild("cUF").ValueOrDefault().PadLeft(2, '0') : null;
            var cNF = ide != null ? ide.FindChild("cNF").ValueOrDefault().PadLeft(8, '0') : null;
            var serie = ide != null ? ide.FindChild("serie").ValueOrDefault().PadLeft(3, '0') : null;
            var nNF = ide != null ? ide.FindChild("nNF").ValueOrDefault().PadLeft(9, '0') : null;
            var tpEmis = ide != null ? ide.FindChild("tpEmis").ValueOrDefault().PadLeft(1, '0') : null;
            var cDVElement = ide != null ? ide.FindChild("cDV") : null;
            var emit = infNFe.FindChild("emit");
            var newCompleteKey = emit != null ? emit.FindChild("CNPJ").ValueOrDefault() : null;
            var cpf = infNFe.FindChild("emit");
            var newCPFKey = cpf != null ? cpf.FindChild("CPF").ValueOrDefault() : null;
            // The emitter's CNPJ is used when present, and the CPF otherwise. An 11-digit CPF gets
            // three leading zeros to fill 14.
            var text = (string.IsNullOrWhiteSpace(newCompleteKey) ? newCPFKey : newCompleteKey).PadLeft(14, '0');
            var baseKey = cUF + year + month + text + "55" + serie + nNF + tpEmis + cNF;
            var cDV = baseKey.CheckVerifierDigit();
            // Without a cDV element the check digit is placed only in the Id.
            if (cDVElement != null)
                cDVElement.Value = cDV;
            newKey = "NFe" + baseKey + cDV;

            infNFe.FindAttribute("Id").Value = newKey;

            // The whole document is serialized again, so the text the caller gets back is
            // re-formatted.
            return docXml.Document.ToString();
        }

        /// <summary>
        /// Takes the job rows whose KIND is the NFe value or -1, ordered by SORTER and then NAME.
        /// The first column of each row becomes the option value and the second becomes the text.
        /// </summary>
        private SelectList LoadJobs()
        {
            var dtResult = Helper.GetJobs(true);

            var jobList = dtResult.Select(string.Format("KIND = {0} OR KIND = -1",
                JalvaTec.eForms.VO.Job.TorrelioJobType.NFe.GetHashCode()), "SORTER ASC, NAME ASC").ToList();
            var jobs = new SelectList(jobList, "ItemArray[0]", "ItemArray[1]");
            return jobs;
        }

        private CorrectionDocumentFilterModel LoadFilter(SelectList jobs)
        {
            var filter = (CorrectionDocumentFilterModel)Helper.GetPreviousFilter("CorrectionDocumentFilterModel");
            if (filter == null)
            {
                filter = new CorrectionDocumentFilterModel(jobs);
                filter.CorrectionStatusId = 99;
            }
            filter.JobType = -1; //All Types

            // A restored filter keeps its job list. Only a filter without one gets the list just
            // loaded.
            if (filter.UserJobs == null)
                filter.UserJobs = jobs;

            ViewBag.LastRejection = true;

            return filter;
        }

        /// <summary>
        /// Builds the two toolbar actions. The resend action posts to Resent and the adjust action
        /// to CorretionAdjust; both require a selected document. The image values are icon names
        /// with no "~", so Url.Content returns them unchanged.
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            var actions = new List<DocumentActionModel>();
            actions.Add(new DocumentActionModel
            {
                Title = eMonitor.App_GlobalResources.Language.CorrectionActionsResent,
                Tooltip = eMonitor.App_GlobalResources.Language.CorrectionActionsResentTT,
                ImageUrl = Url.Content("icon-svg-file-refresh"),
                Action = Url.Content("~/CorrectionDocument/Resent"),
                Type = "action",
                IsRequiredDocument = true
            });
            actions.Add(new DocumentActionModel
            {
                Title = eMonitor.App_GlobalResources.Language.CorrectionActionsCorrect,
                Tooltip = eMonitor.App_GlobalResources.Language.CorrectionActionsCorrectTT,
                ImageUrl = Url.Content("icon-svg-file-corrected"),
                Action = Url.Content("~/CorrectionDocument/CorretionAdjust"),
                Type = "actionAdjust",
                IsRequiredDocument = true
            });
            return actions;
        }

        /// <summary>
        /// Turns service rows into grid rows. Serie is padded to 3 and number to 9, so "1" becomes
        /// "001" and "123" becomes "000000123". Both dates are converted using the first two digits
        /// of the key without its prefix, which are the cUF position in the layout that
        /// UpdateDocumentKey builds. The Corrected and Resended flags come from the adjust status.
        /// </summary>
        private List<CorrectionDocumentGridModel> TransformVOToModel(List<JalvaTec.Services.Business.LogDocument.LogDocumentManagerVO> documentsVO)
        {
            var documentsGridModel = documentsVO.Select(x =>
            {
                var vo = new CorrectionDocumentGridModel
                {
                    DocumentId = x.DocumentId,
                    Serie = x.Serie.PadLeft(3, '0'),
                    DocNumber = x.DocNumber.PadLeft(9, '0'),
                    TypeEmission = x.TypeEmission,
                    EmissionDate = eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.EmissionDate, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    Status = x.Status,
                    LastInteraction = eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.LastInteraction, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    LastRejection = x.LastRejection,
                    Corrected = x.LogDocumentAdjustStatus == Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Corrected,
                    Resended = x.LogDocumentAdjustStatus == Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Resent,
                    RowColor = Color.Red.Name,
                    CorrectionType = GetCorrectionType(x.LogDocumentCorrectionType)
                };
                return vo;
            }).ToList();
            return documentsGridModel;
        }

        /// <summary>
        /// Any type other than Cancel, Nullify or NFeCCe is shown as "NF-e". These labels feed
        /// GetProcessorType, so editing them changes which process is looked up.
        /// </summary>
        private string GetCorrectionType (Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionType type )
        {
            switch (type)
            {
                case Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionType.Cancel:
                    return "Cancelamento NF-e";
                case Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionType.Nullify:
                    return "Inutilização NF-e";
                 case Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionType.NFeCCe:
                    return "Carta de Correção NF-e";
                default:
                    return "NF-e";
            }
        }

        /// <summary>
        /// Converts the Informix grid rows into the row type that the rest of the controller reads
        /// from the session. The date strings are parsed back with Convert.ToDateTime before the
        /// time zone conversion is applied again.
        /// </summary>
        private List<JalvaTec.eForms.Monitor.Models.CorrectionDocumentGridModel> TransformGridModelToModelCorrection(List<eMonitor.Models.ProcessedDocumentsGridModel> documentsGridModel)
        {
            return documentsGridModel.Select(x => {
                var vo = new CorrectionDocumentGridModel
                {
                    DocumentId = x.DocumentId,
                    Serie = x.Serie.PadLeft(3, '0'),
                    DocNumber = x.DocNumber.PadLeft(9, '0'),
                    TypeEmission = x.TypeEmission,
                    EmissionDate = eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(Convert.ToDateTime(x.EmissionDate), Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    Status = x.Status,
                    LastInteraction = eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(Convert.ToDateTime(x.LastInteraction), Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    LastRejection = x.LastRejection,
                    Corrected = x.Corrected,
                    Resended = x.Resended,
                    RowColor = x.RowColor,
                    CorrectionType = x.CorrectionType
                };
                return vo;
            }).ToList();
        }

        #region INFORMIX

        /// <summary>
        /// Searches only when the search button was pressed; otherwise it reuses the list cached by
        /// the last search, or an empty list. Sorting and paging are done in memory. Each row on
        /// the page gets a manifestation icon from the job's output connection and its last
        /// manifestation event. Total is the size of the whole list.
        /// </summary>
        private ActionResult RefreshGridForInformix(CorrectionDocumentFilterModel form, JalvaTec.Services.Business.LogDocument.ILogDocumentService service, GridCommand command)
        {
            List<JalvaTec.Services.Business.LogDocument.LogDocumentMonitorVO> documents = new List<JalvaTec.Services.Business.LogDocument.LogDocumentMonitorVO>();
            if (form.SearchButton)
            {
                var filterModel = new JalvaTec.Services.Business.LogDocument.LogDocumentMonitorFilterVO();
                filterModel.Jobs = Helper.GetSelectedJob(form.JobId.HasValue ? form.JobId.Value : 0, LoadJobs());
                filterModel.BeginDate = form.StartDate;
                filterModel.EndDate = form.EndDate;
                filterModel.CNPJRange = form.CNPJ;
                // Dots are stripped from the serie and number ranges, so "1.000" becomes "1000".
                filterModel.SeriesRange = form.Serie != null ? form.Serie.Replace(".", string.Empty) : string.Empty;
                filterModel.DocNumberRange = form.DocumentNumber != null ? form.DocumentNumber.Replace(".", string.Empty) : string.Empty;
                filterModel.StatusKind = LogDocumentStatusEnum.Authorized;
                // CorrectionStatusId, such as 99 for all, is cast straight to the correction
                // status enum through Int16.
                filterModel.CorrectionStatusKind = (eForms.Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum)Convert.ToInt16(form.CorrectionStatusId);
                filterModel.CurrentStatus = form.OnlyCurrentStatus;
                filterModel.DocKey = form.DocKey;
                filterModel.CorrectionType = form.CorrectionTypeId;

                // Days is the whole-day part of the span. A range from the 1st to the 25th gives
                // 24, which is over 20, so the rows are counted first, and more than 200000
                // rejects the search.
                if (form.EndDate.Subtract(form.StartDate).Days > 20)
                {
                    var countDocs = service.CountAllLogDocumentStatusCorrections(filterModel);
                    if (countDocs > 200000)
                    {
                        return Helper.JsonValidationError(string.Empty, "A quantidade de documentos encontrados é superior ao máximo permitido. Configure um filtro mais específico ou um intervalo de datas menos ou igual a 20 dias.");
                    }
                    else
                    {
                        documents = service.FindAllLogDocumentStatusCorrections(filterModel);
                    }
                }
                else
                {
                    documents = service.FindAllLogDocumentStatusCorrections(filterModel);
                }

                // The full result is cached so later paging and sorting requests skip the query.
                Helper.SetListDocumentsInformix("CorrectionDocumentsListInformix", documents);
            }
            else
            {
                documents = (Helper.GetListDocumentsInformix("CorrectionDocumentsListInformix") as List<JalvaTec.Services.Business.LogDocument.LogDocumentMonitorVO>) ?? new List<JalvaTec.Services.Business.LogDocument.LogDocumentMonitorVO>();
            }

            // Each descriptor re-sorts the whole list. OrderBy is stable, so the last descriptor
            // sets the final order and earlier ones only break ties. Unrecognized members are
            // ignored. Serie and number are parsed as Int64 so that "10" sorts after "9"; a
            // non-numeric value throws.
            if (command.SortDescriptors.Count > 0)
            {
                foreach (var sd in command.SortDescriptors)
                {
                    switch (sd.Member.ToLower())
                    {
                        case "serie":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => Convert.ToInt64(x.DocSeries)).ToList()
                                : documents.OrderByDescending(x => Convert.ToInt64(x.DocSeries)).ToList();
                            break;
                        case "docnumber":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => Convert.ToInt64(x.DocNumber)).ToList()
                                : documents.OrderByDescending(x => Convert.ToInt64(x.DocNumber)).ToList();
                            break;
                        case "dest":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => x.Dest).ToList()
                                : documents.OrderByDescending(x => x.Dest).ToList();
                            break;
                        case "cold":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => x.Colded.Active).ToList()
                                : documents.OrderByDescending(x => x.Colded.Active).ToList();
                            break;
                        case "printed":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => x.Printed.Active).ToList()
                                : documents.OrderByDescending(x => x.Printed.Active).ToList();
                            break;
                        case "lastinteraction":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => x.ShowDate).ThenBy(x => x.DocumentId).ToList()
                                : documents.OrderByDescending(x => x.ShowDate).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "emissiondate":
                            documents = (sd.SortDirection == ListSortDirection.Ascending)
                                ? documents.OrderBy(x => x.EmissionDate).ThenBy(x => x.DocumentId).ToList()
                                : documents.OrderByDescending(x => x.EmissionDate).ThenBy(x => x.DocumentId).ToList();
                            break;
                    }
                }
            }
            else
            {
                // With no sort requested, the newest ShowDate comes first and ties go by ascending
                // DocumentId.
                documents = documents.OrderByDescending(x => x.ShowDate).ThenBy(n => n.DocumentId).ToList();
            }

            #region
            // Page is 1-based. Page 3 with a size of 20 skips 40 rows and takes 20.
            var data = documents.Skip((command.Page - 1) * command.PageSize).Take(command.PageSize);

            var documentsGridModel = new List<ProcessedDocumentsGridModel>();

            var jobs = Helper.GetJobs(true);

            // Caches the output id of each job so the job table is queried once per job. Jobs with
            // no matching row are not cached and are looked up again for every row.
            var listCNPJs = new Dictionary<long, long>();

            // Cleared before the GetConnection lookups for this page.
            Helper.ClearConnections();

            foreach (var doc in data)
            {
                var vo = new ProcessedDocumentsGridModel
                {
                    DocumentId = doc.DocumentId,
                    Serie = doc.DocSeries.PadLeft(3, '0'),
                    DocNumber = doc.DocNumber.PadLeft(9, '0'),
                    TypeEmission = doc.EmissionType,
                    EmissionDate = eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(doc.EmissionDate, Convert.ToInt32(doc.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    Status = doc.Status,
                    LastInteraction = eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(doc.ShowDate, Convert.ToInt32(doc.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    LastRejection = doc.LastRejection,
                    Corrected = doc.LogDocumentAdjustStatus == Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Corrected,
                    Resended = doc.LogDocumentAdjustStatus == Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Resent,
                    RowColor = Color.Red.Name,
                    IsBold = false,
                    DocKey = doc.DocKey,
                    CorrectionType = GetCorrectionType(doc.LogDocumentCorrectionType)
                };

                long cnpjId = 0;
                if (!listCNPJs.TryGetValue(doc.JobId, out cnpjId))
                {
                    // Only a job row with KIND = 1 supplies an OUTPUTID. Otherwise cnpjId stays 0
                    // and the row is marked as not supported.
                    var jobRow = jobs.Select("ID = " + doc.JobId + " AND KIND = 1").FirstOrDefault();
                    if (jobRow != null)
                    {
                        cnpjId = Convert.ToInt64(jobRow["OUTPUTID"]);
                        listCNPJs.Add(doc.JobId, cnpjId);
                    }
                }

                if (cnpjId != 0)
                {
                    var connection = Helper.GetConnection(cnpjId);
                    // A job whose output id has no connection is shown as blocked and "Não
                    // suportado".
                    if (connection == null)
                    {
                        vo.Manifestation = "status_blocked";
                        vo.ManifestationTitle = "Não suportado";
                    }
                    else
                    {
                        vo.Manifestation = "status_gray";
                        vo.ManifestationTitle = "Nenhum";
                        // Only the last manifestation event is used. Its four known statuses get
                        // their own color and description. Any other status, or no history, keeps
                        // gray and "Nenhum".
                        if (doc.ManifestationHistory.Count > 0)
                        {
                            var status = Services.Business.Events.EventsHelper.ChooseLogDocumentStatusEnumByTpEvento((eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)doc.ManifestationHistory.Last().TpEvento);
                            switch (status)
                            {
                                case LogDocumentStatusEnum.OperationConfirm:
                                    vo.Manifestation = "status_green";
                                    vo.ManifestationTitle = LogDocumentStatusEnum.OperationConfirm.GetDescription();
                                    break;
                                case LogDocumentStatusEnum.OperationNotConfirmed:
                                    vo.Manifestation = "status_red";
                                    vo.ManifestationTitle = LogDocumentStatusEnum.OperationNotConfirmed.GetDescription();
                                    break;
                                case LogDocumentStatusEnum.OperationUnknown:
                                    vo.Manifestation = "status_orange";
                                    vo.ManifestationTitle = LogDocumentStatusEnum.OperationUnknown.GetDescription();
                                    break;
                                case LogDocumentStatusEnum.OperationKnowledge:
                                    vo.Manifestation = "status_yellow";
                                    vo.ManifestationTitle = LogDocumentStatusEnum.OperationKnowledge.GetDescription();
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    vo.Manifestation = "status_blocked";
                    vo.ManifestationTitle = "Não suportado";
                }
                documentsGridModel.Add(vo);
            }
            // Stores the page in the same row type RefreshGrid uses, so Resent and CorretionAdjust
            // behave the same on Informix.
            Session.Add(SessionKeys.CorrectionDocumentSearchResult, TransformGridModelToModelCorrection(documentsGridModel));
            Helper.SetPreviousFilter("CorrectionDocumentFilterModel", form);

            // Total counts the whole filtered list, not just the page, so the grid can show the
            // page count.
            return Json(new GridModel<ProcessedDocumentsGridModel>
            {
                Data = documentsGridModel,
                Total = documents.Count()
            }, JsonRequestBehavior.AllowGet);
            #endregion
        }

        #endregion
        /// <summary>
        /// Validar se pode executar a reenvio através de front eend
        /// </summary>
        private bool ValidateResendFrontEndAction(List<int> jobIds, List<int> threadIds, List<int> ports, out IDictionary<int, IRemoting> clientsByPort, ref string errorMessage)
        {
            // Checks that every job has an executor thread and every thread has a Connector port.
            // It then creates a remoting proxy for each port and calls Start on each one. The
            // first failure adds a ModelState error and returns false. Missing dictionary keys
            // throw instead of returning false. On success clientsByPort holds one started client
            // per port and errorMessage is emptied.
            clientsByPort = new Dictionary<int, IRemoting>();

            foreach (var job in jobIds)
            {
                // A thread value of -1 in JobThreads means no executor is attached to the job.
                if (((Dictionary<int, int>)Session[SessionKeys.JobThreads])[job] == -1)
                {
                    ModelState.AddModelError("", "Não foi possível reenviar. Não há executor ligado a um ou mais jobs.");
                    errorMessage = "Não foi possível reenviar. Não há executor ligado a um ou mais jobs.";
                    return false;
                }
            }

            foreach (var thread in threadIds)
            {
                // A port value of -1 in RemotingPorts means no Connector instance serves the
                // thread.
                if (((Dictionary<int, int>)Session[SessionKeys.RemotingPorts])[thread] == -1)
                {
                    ModelState.AddModelError("", "Não foi possível reenviar. Não há instância do Connector ligada a um ou mais jobs.");
                    errorMessage = "Não foi possível reenviar. Não há instância do Connector ligada a um ou mais jobs.";
                    return false;
                }
            }

            foreach (var port in ports)
            {
                var connectorId = ((Dictionary<int, long>)Session[SessionKeys.InstancesControlIdsByPort])[port];
                // The proxy URL is built from the Connector address registered for the instance
                // id, the port, and the RemotingImpl endpoint. Activator.GetObject only creates a
                // proxy, so an unreachable Connector shows up first when Start is called.
                clientsByPort[port] = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + RegConfig.Instance.GetConnectorAddress(connectorId) + ":" + port + "/RemotingImpl");
            }

            var message = "Não foi possível reenviar os documentos, verifique o(s) status do serviço(s) do Connector.";
            // errorMessage holds the Connector message while the clients are checked and is
            // cleared only after every Start succeeds.
            errorMessage = message;
            foreach (var client in clientsByPort.Values)
            {
                if (client == null)
                {
                    ModelState.AddModelError("", message);
                    return false;
                }

                try
                {
                    // Start is the first real remote call. Any exception from it counts as an
                    // unavailable Connector.
                    client.Start();
                }
                catch
                {
                    ModelState.AddModelError("", message);
                    return false;
                }
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Gets the edited XML from the form editor's state or from the URL-encoded xml parameter.
        /// It fixes namespaces and, for sends, the key, then signs the XML with the job's
        /// certificate by type, compresses it with the job's encoding, and stores it as the
        /// process's OriginalDocument. The document is then marked Corrected, the recipient name is
        /// updated for sends, and the correction is logged. It returns the adjusted XML before
        /// signing. Every exception is logged and rethrown.
        /// </summary>
        private string SaveCorrection(long logDocId, string xml, bool isFormEdit)
        {
            try
            {
                var currentLocalUser = eMonitor.Helpers.Helper.GetCurrentUser();
                var processService = ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as JalvaTec.Services.Business.Process.IProcessService;
                var torrelioJobService = ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob) as JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService;
                var logService = ServiceFactory.Instance.Factory.GetService(ServiceConst.Log) as JalvaTec.Services.Business.Log.ILogService;
                var logDocumentService =
                    ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument) as JalvaTec.Services.Business.LogDocument.ILogDocumentService;

                xml = isFormEdit ? HtmlGeneratorHelper.GetXmlFromGenerator() : System.Web.HttpUtility.UrlDecode(xml);
                // The processor type comes from the XML itself, not from the grid row, so an
                // edited event still finds its event process.
                var processorType = GetProcessorTypeFromXml(xml);
                xml = GetCorrectXml(xml, processorType);

                var processVO = processService.GetProcess(processService.GetProcess(logDocId, processorType));
                if (processVO == null)
                    processVO = processService.GetProcessForLastLogStatus(logDocId, processorType);
                var job = torrelioJobService.FindTorrelioJobByCode(processVO.JobID);

                // Cancellation and CC-e share the event signer. A type outside these cases leaves
                // OriginalDocument unchanged.
                switch (processorType)
                {
                    case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend:
                        processVO.OriginalDocument = Compression.Compress(JalvaTec.Services.Util.HelperXml.SignNFe(xml, job.CertName, false),
                        job.GetEncodingCompressType);
                        break;
                    case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeNullify:
                        processVO.OriginalDocument = Compression.Compress(JalvaTec.Services.Util.HelperXml.SignXmlNullifyNFe(xml, job.CertName, false),
                        job.GetEncodingCompressType);
                        break;
                    case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCancel:
                        processVO.OriginalDocument = Compression.Compress(JalvaTec.Services.Util.HelperXml.SignXmlEventNFe(xml, job.CertName, false),
                        job.GetEncodingCompressType);
                        break;
                    case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeCCe:
                        processVO.OriginalDocument = Compression.Compress(JalvaTec.Services.Util.HelperXml.SignXmlEventNFe(xml, job.CertName, false),
                        job.GetEncodingCompressType);
                        break;
                }


                // The stored processor type becomes NFeSend for every kind, including events and
                // inutilização, before the process data is saved.
                processVO.ProcessorType = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend;
                processService.SetProcessData(processVO);

                logDocumentService.ChangeCorrectionStatus(logDocId, Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Corrected);

                if (processorType == JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend)
                {
                    // The recipient name is read from dest/xNome and can be null when the XML has
                    // no dest.
                    var destName = GetDestNameFromXml(xml);
                    logDocumentService.UpdateDestName(logDocId, destName);
                }
             
                logService.AddAction(logDocId, JalvaTec.eForms.VO.Log.ActionEnum.DocumentCorrection, currentLocalUser.UserName, currentLocalUser.Domain);
            }
            catch (System.Xml.XmlException exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                // Rethrown so that SaveAdjust and SaveAndResend can turn XmlException into the
                // bad-format message.
                throw exc;
            }
            catch (Exception exc)
            {
                uUtil.WriteExceptionOnEventViewer(exc, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                throw exc;
            }

            return xml;
        }

        /// <summary>
        /// Returns the xNome of the first dest element, or null when there is no dest.
        /// </summary>
        private string GetDestNameFromXml(string xml)
        {
            var doc = XDocument.Parse(xml);
            var destName = doc.FindElement("dest")?.FindChild("xNome").ValueOrDefault();
            return destName;
        }

        /// <summary>
        /// Resends one document right after it is saved, with the same steps as Resent for a single
        /// document. It finds the job and process, builds a new send process when the stored key
        /// differs from the log document's key, validates and starts the Connector, and enqueues.
        /// On success the document becomes Resent and the action is logged. Errors come back as
        /// JSON messages.
        /// </summary>
        private ActionResult ResendCorrection(long logDocId, string xml)
        {
            var processService =
                ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as JalvaTec.Services.Business.Process.IProcessService;
            var torrelioJobService =
                ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob) as JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService;
            var logDocumentService =
                ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as JalvaTec.Services.Business.LogDocument.ILogDocumentService;
            var logService = ServiceFactory.Instance.Factory.GetService(ServiceConst.Log) as JalvaTec.Services.Business.Log.ILogService;

            List<int> jobIds = new List<int>();
            List<int> threadIds = new List<int>();
            List<int> ports = new List<int>();
            IDictionary<int, int> portByThreadId = (IDictionary<int, int>)Session[SessionKeys.RemotingPorts];
            IDictionary<int, List<long>> processListByPort = new Dictionary<int, List<long>>();

            // The job is looked up by document id before anything is enqueued, and a missing job
            // ends the call.
            var job = torrelioJobService.GetJobByDocumentId(logDocId, true);
            if (job == null)
                return Helper.JsonValidationError("Não foi possível encontrar o job para o documento ID " + logDocId, "");

            var processorTypeFromXml = GetProcessorTypeFromXml(xml);
            // The processor type is taken from the saved XML, so cancellations, CC-e and
            // inutilizações find their own process.
            JalvaTec.Services.Business.Process.NewProcessVO process = processService.GetProcess(processService.GetProcess(logDocId, processorTypeFromXml));
            var logDocument = process != null ? logDocumentService.FindLogDocumentById(process.LogDocId) : null;

            if (process != null && IsNewDocumentkey(process.Document, logDocument))
            {
                try
                {
                    string fileContent = MountFileContent(process.Document, process.ExtraDoc, (JalvaTec.eForms.VO.Job.TorrelioJobType)job.kind);
                    var _PROCESSO = CreateRegistryProcess(fileContent, process.InputFileName, process.JobID, process.ConnectionID);
                    processService.AddProcess(_PROCESSO);
                    process = _PROCESSO;
                }
                catch (Exception e)
                {
                    ModelState.AddModelError("", "Não foi possível criar um novo processo original para o documento ID " + logDocId);
                    uUtil.WriteExceptionOnEventViewer(e, eMonitor.App_GlobalResources.Language.JalvaTecEMonitor);
                    return ModelStateDictionaryExtension.JsonValidation(ModelState);
                }
            }

            if (process == null)
                return Helper.JsonValidationError("Não foi encontrado na base o processo de envio do documento ID " + logDocId, "");

            // The single-entry lists have the same shape that ValidateResendFrontEndAction
            // receives from Resent.
            if (!jobIds.Contains(job.id))
                jobIds.Add(job.id);
            if (!threadIds.Contains(job.ThreadTORRELIOJob.id))
                threadIds.Add(job.ThreadTORRELIOJob.id);

            // Throws if the session has no port for the job's thread; SaveAndResend's catch
            // handles it.
            var port = portByThreadId[job.ThreadTORRELIOJob.id];

            if (!ports.Contains(port))
            {
                ports.Add(port);
                processListByPort[port] = new List<long>();
            }
            processListByPort[port].Add(process.ProcessID);

            string errorMessage = string.Empty;
            IDictionary<int, IRemoting> clientsByPort;
            if (ValidateResendFrontEndAction(jobIds, threadIds, ports, out clientsByPort, ref errorMessage))
            {
                var resuted = true;
                foreach (var prt in ports)
                {
                    // The single port's enqueue result decides between success and the "could not
                    // be added" message.
                    if (!clientsByPort[prt].EnqueueProcess(processListByPort[prt], true))
                        resuted = false;
                }

                if (resuted)
                {
                    var currentLocalUser = Helper.GetCurrentUser();
                    logDocumentService.ChangeCorrectionStatus(logDocId, Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum.Resent);
                    logService.AddAction(logDocId, JalvaTec.eForms.VO.Log.ActionEnum.ResendDocumentCorrected, currentLocalUser.UserName, currentLocalUser.Domain);
                    return Helper.JsonValidationSucess("Documento adicionados à fila de processamento com sucesso", "");
                }
                else
                {
                    return Helper.JsonValidationError("O documento não pode ser adicionados para reenvio.", "");
                }
            }
            else
            {
                // Returns the message that ValidateResendFrontEndAction set, as a plain error
                // rather than the ModelState dump.
                return Helper.JsonValidationError(errorMessage, "");
            }
        }

        #region Private Methods

        /// <summary>
        /// Adds the message under the given key and returns all ModelState errors as JSON, so any
        /// error added earlier is returned along with it.
        /// </summary>
        private JsonResult JsonValidationError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return ModelStateDictionaryExtension.JsonValidation(ModelState);
        }

        #endregion

        #endregion Public Methods
    }
}

/*
 * Serves the screen for documents with numbering failures. Index builds the page from a CNPJ list
 * taken from job certificates and from the filter saved in session. RefreshGrid pages results from
 * the doc-number-failure service and saves the filter and count in session. The CSV export and the
 * nullify, can-inu and adjustment actions read that saved filter back when the user picks the
 * whole search instead of selected ids. Session also carries the cached CNPJ table, the page title
 * and the flag that hides the rejected-document actions, which Index stores and
 * TransformFilterToData copies into every query.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using System.Security.Cryptography.X509Certificates;

namespace eMonitor.Controllers
{
    public class NumberFailureController : AbstractController
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this controller and every request;
        /// RefreshGrid overwrites it with the latest grid command on each call.
        /// </summary>
        private static GridCommand _command { get; set; }              

        [Authorize]
        public ActionResult Index()
        {
            // The title is built once and cached in session, then copied to ViewBag on every call.
            LoadTitle();

            // The CNPJ list is built before the filter because LoadFilter maps a saved CNPJ text
            // back to its list item ID and uses the list as default job options.
            SelectList _cnpjs = LoadCnpjList();

            NumberFailureFilterModel filter = LoadFilter(_cnpjs);
            
            IConfigService configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var configNumberFailureVO = configService.GetConfig<ConfigNumberFailureVO>(ParametersType.ParametersNumberFailure);
            // A missing number-failure configuration counts as rejected documents being enabled,
            // so the flag is false.
            var DisableRejectedDocuments = configNumberFailureVO != null && configNumberFailureVO.DisableRejectedDocuments;
            // Stored in session so that TransformFilterToData, which runs later for the grid, the
            // export and the bulk actions, passes the same flag to every query.
            Session[SessionKeys.DisableRejectedDocuments] = DisableRejectedDocuments;

            NumberFailureModel model = new NumberFailureModel(_cnpjs) { Actions = LoadActions(DisableRejectedDocuments), Filter = filter };

            return View(model);
        }

        private List<DocumentActionModel> LoadActions(bool DisableRejectedDocuments)
        {
            // An offline session gets no actions at all; Convert.ToBoolean turns a missing session
            // value into false, so a session without the key counts as online.
            if (Convert.ToBoolean(Session[SessionKeys.IsWorkingOffline])) return new List<DocumentActionModel>();

            var actions = new List<DocumentActionModel>();
            // CSV export and nullify are always offered when online, whatever the
            // rejected-documents flag says.
            actions.Add(new DocumentActionModel() { Title = "Exportar CSV", Tooltip = "Exporta os registros resultantes da pesquisa no formato CSV.", ImageUrl = "icon-svg-file-upload", Action = Url.Content("~/NumberFailure/Export"), Type = "content" });
            actions.Add(new DocumentActionModel() { Title = Language.ProcessedDocumentsActionsNullify, Tooltip = Language.ProcessedDocumentsActionsNullifyTT, ImageUrl = "icon-svg-file-cancel", Action = Url.Content("~/NumberFailure/CreateNullify"), Type = "content", IsRequiredDocument = false });
            
            // Can-inu and adjustment act on the rejected-status search, so they are left out when
            // the configuration disables rejected documents.
            if (!DisableRejectedDocuments)
            {
                actions.Add(new DocumentActionModel() { Title = "Criar can-inu", Tooltip = "Cria uma solicitação de can-inu", ImageUrl = "icon-svg-file-caninu", Action = Url.Content("~/NumberFailure/CreateCanInu"), Type = "content", IsRequiredDocument = true });
                actions.Add(new DocumentActionModel() { Title = "Criar processo de ajuste", Tooltip = "Gera um pedido de ajuste para o documento selecionado.", ImageUrl = "icon-svg-file-cloud-download", Type = "content", Action = Url.Content("~/NumberFailure/ActionCreatePedAjust") });
            }
            return actions;
        }

        public ActionResult Export(Int64[] documentIds, bool allSearch)
        {
            // Keep all parameters to filter
            NumberFailureFilterModel previousFilter = (NumberFailureFilterModel)Helper.GetPreviousFilter("NumberFailureFilterModel");

            // Relies on the filter RefreshGrid saved in session. With allSearch the id restriction
            // is cleared, so the export covers every row of the last search; otherwise only the
            // ticked ids are kept.
            if (!allSearch)
                previousFilter.DocumentIds = documentIds;
            else
                previousFilter.DocumentIds = null;

            // The filter is serialized and compressed into the download model, and GetFile
            // reverses both steps to run the same query again.
            var filterSerialized = Compression.Compress(previousFilter.Serialize(), Encoding.UTF8);

            return PartialView("_Download", new NumberFailureDownloadModel { FilterXml = filterSerialized });
        }

        public JsonResult ActionCreatePedAjust(long[] documentIds, bool allSearch)
        {
            // Counts the adjustment processes actually created, which the final message compares
            // with the number of requested ids.
            long qtdDocs = 0;
            // Caches each job by JobID, so documents that share a job trigger only one job lookup.
            Dictionary<long, TORRELIOEletronicJobVO> jobs = new Dictionary<long, TORRELIOEletronicJobVO>();

            ILogDocumentService _LogDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            IProcessService _ProcessService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            ITorrelioJobService _JobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

            IDocNumberFailureService service = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);

            ILogDocumentService serviceLog = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            NumberFailureFilterModel previousFilter = (NumberFailureFilterModel)Helper.GetPreviousFilter("NumberFailureFilterModel");

            // Only a last search with the rejected status may create adjustment requests; any
            // other status is refused before the ids are used.
            if (previousFilter.DocumentStatus != DocNumberFailureStatusEnum.Rejected)
                return JsonValidationError(string.Empty, "Realize a pesquisa com o status de rejeitado para ter acesso a esta ação.");


            // For the whole search the ids are replaced with every id matched by the saved filter;
            // a null grid command makes TransformFilterToData return all matches in one page.
            if(allSearch)
            {
                // Search all
                DocNumberFailureFilterVO data = TransformFilterToData(null, previousFilter);

                documentIds = service.FindAllDocNumberFailure(data).Select(x => x.Id).ToArray();
            }

            // Without allSearch, a request with no selection arrives as null and is refused here.
            if (documentIds == null) return JsonValidationError(string.Empty, Language._ActionSelectADocument);

            // Each id is turned into its document key. Ids with no record or with a blank key are
            // dropped on the next line, so later steps see only usable keys.
            List<string> docIDsChave = documentIds.ToList().Select(x => service.GetById(x)?.DocumentKey).ToList();

            docIDsChave.RemoveAll(x => string.IsNullOrWhiteSpace(x));

            // For each key only the first log document id found in output jobs is used; a zero
            // means none was found and is removed.
            List<long> logDocIds = docIDsChave.Select(x => serviceLog.FindAllLogDocIdByDocumentKeyInOutJobs(x).FirstOrDefault()).ToList();
            logDocIds.RemoveAll(x => (x == 0));

            // Each log document is matched to its first NFeSend process, and documents without one
            // are removed as null. Each removal along this chain is why the final count can be
            // lower than the selection.
            List<NewProcessVO> processList = logDocIds.Select(x => _ProcessService.GetProcessList(x, new ProcessorEnum[] { ProcessorEnum.NFeSend }).FirstOrDefault()).ToList();
            processList.RemoveAll(x => x == null);

            try
            {
                foreach (NewProcessVO process in processList)
                {
                    // Looks the job up only on the first process of that JobID, then reuses the
                    // cached entry.
                    if (!jobs.ContainsKey(process.JobID))
                        jobs.Add(process.JobID, (TORRELIOEletronicJobVO)_JobService.FindTorrelioJobByCode(process.JobID));

                    // Each found send process yields a new process record with the same job, log
                    // document and key. The connection comes from the job's output connection and
                    // the processor type from the job kind.
                    NewProcessVO processSalve = new NewProcessVO();
                    processSalve.ConnectionID = jobs[process.JobID].TORRELIOLinkComponent.OutputConnection.id;
                    // The body is a small adjustment XML carrying the document key; the input file
                    // name also embeds the key.
                    processSalve.Document = $"<ajustar><chave>{process.DocumentKey}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>";
                    processSalve.InputFileName = $"Sincronizacao_de_documentos_{process.DocumentKey}-ped-ajuste.xml";
                    processSalve.JobID = process.JobID;
                    processSalve.LogDocId = process.LogDocId;
                    processSalve.ProcessorType = Helper.GetProcessorKindByJobKind((TorrelioJobType)jobs[process.JobID].kind);
                    // The new record is saved already marked Processed.
                    processSalve.Status = NewProcessStatus.Processed;

                    _ProcessService.AddProcess(processSalve);

                    qtdDocs++;
                }

                // Example: 3 ids selected and 2 send processes found gives the message 2/3 plus
                // the note about missing send processes; 0 found gives the error instead.
                if (qtdDocs == 0)
                    return JsonValidationError("Error", "Ocorreu um erro ao gerar o(s) pedido(s) de ajuste! Processo(s) de envio não localizado(s).");
                else
                    return JsonValidationSucess("Information", $"Pedido(s) de ajuste gerado(s) com sucesso: {qtdDocs}/{documentIds.Count()}. {(qtdDocs < documentIds.Count() ? "Para um ou mais documentos o processo de envio não foi localizado." : string.Empty)}");
            }
            catch
            {
                // Any exception from the job lookup or AddProcess ends the loop and returns a
                // generic error; nothing here removes processes added before the failure.
                return JsonValidationError("Error", "Ocorreu um erro ao realizar esta ação!");
            }
        }

        public ActionResult CreateCanInu(Int64[] documentIds, bool allSearch)
        {
            // Only checks the request and opens the _CanInu dialog with the ids and the all-search
            // flag; GenerateCanInu creates the requests. At least one ticked id is required even
            // when allSearch is set.
            if (documentIds == null || documentIds.Count() == 0) return JsonValidationError(string.Empty, Language._ActionSelectADocument);

            NumberFailureFilterModel previousFilter = (NumberFailureFilterModel)Helper.GetPreviousFilter("NumberFailureFilterModel");

            // Same rule as the adjustment action: the last search must have used the rejected
            // status.
            if (previousFilter.DocumentStatus != DocNumberFailureStatusEnum.Rejected)
                return JsonValidationError(string.Empty, "Realize a pesquisa com o status de rejeitado para ter acesso a esta ação.");

            var model = new NumberFailureCanInuModel();
            model.SelectedIds = documentIds;
            model.IsAllSearch = allSearch;

            return PartialView("_CanInu", model);
        }

        public ActionResult CreateNullify(Int64[] documentIds, bool allSearch)
        {
            // Requires at least one ticked id even when allSearch is set; no status check is made
            // for this dialog.
            if (documentIds == null || documentIds.Count() == 0) return JsonValidationError(string.Empty, Language._ActionSelectADocument);

            NumberFailureNullifyModel model = new NumberFailureNullifyModel();

            // Only NFe jobs are offered, ordered by SORTER then NAME; the first and second columns
            // of each row become the option value and text.
            DataTable dtJobs = Helper.GetJobs(true);

            //jobs
            var jobsOut = new SelectList(dtJobs.Select($"KIND = {(int)TorrelioJobType.NFe}", "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");

            model.LoadJobs(jobsOut);
            model.SelectedIds = documentIds;
            model.IsAllSearch = allSearch;

            return PartialView("_Nullify", model);
        }

        /// <summary>
        /// Gera a inutilizacao para documentos.
        /// </summary>
        /// <param name="jobId">Identificador do job de saida.</param>
        /// <param name="justify">Justificativa da inutilizacao.</param>
        /// <param name="ids">Identificadores de documentos.</param>
        public ActionResult GenerateNullify(int jobId, string justify, Int64[] ids, bool isAllSearch)
        {
            // Any exception, including a null ids array when isAllSearch is false, is written to
            // the event log and falls through to the error JSON after the catch.
            try
            {
                IInputConnectionService service = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
                
                ITorrelioJobService _torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                
                IDocNumberFailureService _SvDocNumberFailure = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);
                
                // For the whole search the posted ids are replaced by every id the saved filter
                // matches.
                if (isAllSearch)
                {
                    // Search all
                    var previousFilter = (NumberFailureFilterModel)Helper.GetPreviousFilter("NumberFailureFilterModel");
                    DocNumberFailureFilterVO data = TransformFilterToData(null, previousFilter);
                    ids = _SvDocNumberFailure.FindAllDocNumberFailure(data).Select(x => x.Id).ToArray();
                }

                foreach (long id in ids)
                {
                    // Ids whose record no longer exists are skipped, yet they still count when the
                    // success message picks singular or plural.
                    var dadosDocument = _SvDocNumberFailure.GetById(id);

                    if (dadosDocument == null)
                    {
                        continue;
                    }

                    // The chosen output job is fetched again for every id.
                    var job = _torrelioJobService.FindTorrelioJobByCode(jobId);

                    string inutilizationXml = null, pathfile = null;

                    // The XML and file path are produced only when the job is an NFe job.
                    if (job is TorrelioNfeJobVO)
                    {
                        NfeConnectionVO conn = (NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection;

                        // The "yy" format gives the last two digits of the current year.
                        short ano = Convert.ToInt16(DateTime.Now.ToString("yy"));
                        // Pads the CNPJ to 14 characters with leading zeros, e.g. 123 becomes
                        // 00000000000123.
                        string cnpjInu = dadosDocument.CNPJ.ToString().PadLeft(14, '0');

                        // The state code is the first two characters of the key after its prefix
                        // is removed; an empty key falls back to the connection's uf. The document
                        // number is passed as both start and end, so each request covers one
                        // number, and the file path comes back through the out parameter.
                        inutilizationXml = InutilizationHelper.GenerateInuXmlNFe(conn.ambientType, string.IsNullOrEmpty(dadosDocument.DocumentKey) ? conn.uf : Int32.Parse(dadosDocument.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2)), ano, cnpjInu, dadosDocument.Serie, dadosDocument.DocumentNumber, dadosDocument.DocumentNumber, justify, conn.CabReceipt, out pathfile);
                    }

                    // Creates the request on the job's input connection with the generated XML and
                    // path.
                    service.CreatePedInuOnInputConnection((TORRELIOEletronicJobVO)(object)job, inutilizationXml, pathfile);
                }

                // The plural message is used when more than one id was processed, skipped ids
                // included.
                return JsonValidationSucess("Information", ids.Count() > 1 ? "Inutilizações geradas com sucesso." : "Inutilização gerada com sucesso.");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
            }

            // Reached only after an exception was caught and logged.
            return JsonValidationError("Erro ao gerar a inutilização. Verifique os logs de eventos para maiores detalhes.");

        }

        public ActionResult GenerateCanInu(string cancelJustify, string nullifyJustify, Int64[] ids, bool isAllSearch)
        {
            try
            {
                IInputConnectionService service = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
                
                IDocNumberFailureService _SvDocNumberFailure = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);
                
                ILogDocumentService _SvLogDocument = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                
                ITorrelioJobService _torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                
                // Caches output jobs by id, so documents last handled by the same job share one
                // lookup.
                Dictionary<long, TORRELIOEletronicJobVO> jobs = new Dictionary<long, TORRELIOEletronicJobVO>();

                // Counts only documents for which a can-inu request was created.
                long countDocs = 0;

                // For the whole search the ids become every id the saved filter matches.
                if (isAllSearch)
                {
                    // Search all
                    eMonitor.Models.NumberFailureFilterModel previousFilter = (NumberFailureFilterModel)Helper.GetPreviousFilter("NumberFailureFilterModel");

                    DocNumberFailureFilterVO data = TransformFilterToData(null, previousFilter);

                    ids = _SvDocNumberFailure.FindAllDocNumberFailure(data).Select(x => x.Id).ToArray();
                }

                foreach (long id in ids)
                {
                    var docNumberFailure = _SvDocNumberFailure.GetById(id);

                    if (docNumberFailure == null) continue;

                    // The last output job that handled the key decides where the request goes. A
                    // value of zero or less means the key was never processed there, so the id is
                    // not counted.
                    long jobOutId = _SvLogDocument.FindLastOutJobIdByDocumentKey(docNumberFailure.DocumentKey);

                    // The job id is cast to int for the lookup, and the job is cached under the
                    // long id.
                    if (jobOutId > 0)
                    {
                        // Seta o job
                        if (!jobs.ContainsKey(jobOutId)) jobs.Add(jobOutId, (TORRELIOEletronicJobVO)_torrelioJobService.FindTorrelioJobByCode((int)jobOutId));
                        // Builds the can-inu XML from the document key and both justifications.
                        string changeFiscalStateXML = HelperXml.CreateXmlCanInuNFe(docNumberFailure.DocumentKey, cancelJustify, nullifyJustify);
                        NfeConnectionVO conn = (NfeConnectionVO)jobs[jobOutId].TORRELIOLinkComponent.OutputConnection;

                        //Cria o pedido de mudança de estado fiscal(can-inu-request)
                        service.CreatePedCanInuOnInputConnection(jobs[jobOutId], changeFiscalStateXML, docNumberFailure.DocumentKey);

                        // Counted only after the request was created, so a failure in
                        // CreatePedCanInuOnInputConnection ends in the catch without a message
                        // about partial success.
                        countDocs++;
                    }
                }

                // Example: 5 ids of which 4 keys were processed gives 4/5 plus the note; none
                // found gives the one-argument error, which sets the key error without touching
                // ModelState.
                if (countDocs == 0)
                    return JsonValidationError($"Ocorreu um erro ao gerar o(s) pedido(s) de can-inu! Documento(s) não localizado(s) na base de processamento.");
                else
                    return JsonValidationSucess("Information", $"Pedido(s) de can-inu gerado(s) com sucesso: {countDocs}/{ids.Count()}. {(countDocs < ids.Count() ? "Um ou mais documentos não foram localizados na base de processamento." : string.Empty)}");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
            }

            // Reached only after an exception was caught and logged.
            return JsonValidationError("Erro ao gerar o can-inu. Verifique os logs de eventos para maiores detalhes.");
        }
                    
        [HttpPost]
        public FileContentResult GetFile(NumberFailureDownloadModel document)
        {
            // Rebuilds the filter that Export compressed; the saved DocumentIds either limit the
            // rows to the ticked ids or, when null, leave the whole search.
            NumberFailureFilterModel filter = Compression.DeCompress(document.FilterXml).Deserialize<NumberFailureFilterModel>();

            // A null grid command returns every match in a single page, so the file is not cut to
            // the grid's page size.
            DocNumberFailureFilterVO _filter = TransformFilterToData(null, filter);

            IDocNumberFailureService _service = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);
            List<DocNumberFailureVO> data = _service.FindAllDocNumberFailure(_filter);

            byte[] result = GenerateCSV(data);

            // The name carries a timestamp down to the second.
            string fileName = $"NumberFailure_{DateTime.Now.ToString("yyyyMMddHHmmss")}.csv";

            // Setting FileDownloadName makes MVC send the bytes as an attachment with that name.
            FileContentResult content = new FileContentResult(result, "application/download") { FileDownloadName = fileName };

            return content;
        }

        private byte[] GenerateCSV(List<DocNumberFailureVO> docs)
        {
            StringBuilder sbDoc = new StringBuilder();
            // Semicolon-separated, with the columns in the same order as the fields appended per
            // document below.
            sbDoc.Append("CNPJ;Série;Número;Chave;Data de Emissão;Data de Verificação;Situação;CSTAT;Rejeição");

            // With null docs the output is only the header, with no trailing newline.
            if (docs != null)
            {
                sbDoc.Append(Environment.NewLine);

                foreach (DocNumberFailureVO doc in docs)
                {

                    sbDoc.Append(doc.CNPJ.ApplyCnpjMask() + ";");
                    sbDoc.Append($"{doc.Serie};");
                    sbDoc.Append($"{doc.DocumentNumber};");
                    sbDoc.Append(doc.DocumentKey + ";");
                    // A missing emission date leaves the field empty; both dates use
                    // day/month/year with 24-hour time.
                    sbDoc.Append((doc.EmissionDate?.ToString("dd/MM/yyyy HH:mm:ss")) + ";");
                    sbDoc.Append(doc.VerifyDate.ToString("dd/MM/yyyy HH:mm:ss") + ";");
                    sbDoc.Append(doc.Status.GetDescription() + ";");
                    sbDoc.Append($"{doc.cStat};");
                    // The last column has no trailing semicolon, and a null rejection reason
                    // becomes an empty field.
                    sbDoc.Append((doc.RejectionReason ?? ""));
                    sbDoc.Append(Environment.NewLine);
                }
            }

            // The default constructor gives little-endian UTF-16. GetBytes emits no byte order
            // mark, so GetPreamble's mark is prepended to let readers detect the encoding.
            UnicodeEncoding uniencoding = new UnicodeEncoding();

            return uniencoding.GetPreamble().Concat(uniencoding.GetBytes(sbDoc.ToString())).ToArray();
        }

        private void LoadTitle()
        {
            // Built only when the session has no title yet. A missing configuration or a blank
            // environment name gives the base title; otherwise the name is appended after a dash.
            if (Session[SessionKeys.EnviromentName] == null)
            {
                IConfigService _ConfigService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
                var generalSettingsConfig = _ConfigService.GetConfig<ConfigGeneralSettingsVO>(ParametersType.ParametersGeneralSettings);
                var title = string.IsNullOrWhiteSpace(generalSettingsConfig?.EnviromentName) ? "e-Forms | e-Monitor" : "e-Forms | e-Monitor - " + generalSettingsConfig.EnviromentName;
                Session[SessionKeys.EnviromentName] = title;
            }

            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, NumberFailureFilterModel form)
        {            
            try
            {
                _command = command;

                IDocNumberFailureService _numberFailureService = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);
                  
                DocNumberFailureFilterVO filter = TransformFilterToData(command, form);

                // The count query runs only for a search-button request. Paging and sorting reuse
                // the count stored in session, or 0 when there is none, so the total stays fixed
                // while paging.
                int qtde = form.SearchButton ? _numberFailureService.CountAllDocNumberFailure(filter) : (Helper.GetSessionCountGrid("CountFromGridNumberFailure") == null) ? 0 : (int)Helper.GetSessionCountGrid("CountFromGridNumberFailure");

                Helper.SetSessionCountGrid("CountFromGridNumberFailure", qtde);
                // The saved form is what Export, the bulk actions and LoadFilter later read back
                // as the previous filter.
                Helper.SetPreviousFilter("NumberFailureFilterModel", form);

                // A count of zero skips the find query and returns an empty page.
                if (qtde > 0)
                {
                    List<DocNumberFailureVO> data = _numberFailureService.FindAllDocNumberFailure(filter);
                    List<NumberFailureGridModel> model = TransformVOToModel(data);

                    return View(new GridModel<NumberFailureGridModel> { Data = model, Total = qtde });
                }

                return View(new GridModel<NumberFailureGridModel> { Data = new List<NumberFailureGridModel>(), Total = qtde });
            }
            catch
            {
                // Any failure shows an empty grid with a total of 0 instead of an error.
                return View(new GridModel<NumberFailureGridModel> { Data = new List<NumberFailureGridModel>(), Total = 0 });
            }
        }

        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;

            return PartialView("_Help");
        }

        public EmptyResult Clear()
        {
            // Removes only the session entry under the Data key; the saved filter and grid count
            // remain.
            Session.Remove(SessionKeys.Data);

            return new EmptyResult();
        }

        private List<NumberFailureGridModel> TransformVOToModel(List<DocNumberFailureVO> documentsVO)
        {
            DataTable jobs = Helper.GetJobs(true);

            // For display the CNPJ is masked, the key gets a prefix chosen by its model and the
            // status becomes its description text.
            return documentsVO.Select(x => new NumberFailureGridModel
                                        {                                                                                        
                                                Id = x.Id,
                                                CNPJ = x.CNPJ.ApplyCnpjMask(),
                                                Serie = x.Serie,
                                                VerifyDate = x.VerifyDate,
                                                DocumentNumber = x.DocumentNumber,
                                                DocumentKey = DocKeyHelper.PutPrefixDocumentKeyByModel(x.DocumentKey),
                                                EmissionDate = x.EmissionDate,
                                                Cstat = x.cStat,                                                
                                                RejectionReason = x.RejectionReason,
                                                Status = x.Status.GetDescription()
                                        }).ToList();
        }

        private DocNumberFailureFilterVO TransformFilterToData(GridCommand command, NumberFailureFilterModel filter)
        {
            // Blank number and series fields are sent as -1; text that is not numeric makes
            // Convert.ToInt32 throw.
            DocNumberFailureFilterVO value = new DocNumberFailureFilterVO
                                                    {
                                                        DocumentNumberStart = Convert.ToInt32(string.IsNullOrWhiteSpace(filter.DocumentNumberStart) ? "-1" : filter.DocumentNumberStart),
                                                        DocumentNumberEnd = Convert.ToInt32(string.IsNullOrWhiteSpace(filter.DocumentNumberEnd) ? "-1" : filter.DocumentNumberEnd),
                                                        CNPJ = filter.CNPJ,
                                                        Serie = Convert.ToInt32(string.IsNullOrWhiteSpace(filter.Serie) ? "-1" : filter.Serie),
                                                    };

            // Widens the range to whole days, e.g. an end date at 10:30 becomes 23:59:59 of that
            // same day, so the last day is fully included.
            value.StartDate = filter.StartDate.Date.AddHours(00).AddMinutes(00).AddSeconds(00);
            value.EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

            value.DocumentIds = filter.DocumentIds;

            // Read from the session value Index stored; a missing value reads as false.
            value.DisableRejectedDocuments = Convert.ToBoolean(Session[SessionKeys.DisableRejectedDocuments]);
            value.DocumentStatus = filter.DocumentStatus;
            var result = value;

            // A grid command supplies the page size, the page and the sort order.
            if (command != null)
            {
                result.PageSize = (int)command.PageSize;
                result.CurrentPage = command.Page;

                // Each sort column maps to ASC or DESC; two sort descriptors on the same member
                // would make ToDictionary throw.
                result.ListSorting = command.SortDescriptors.ToDictionary(x => x.Member, x => x.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC");
            }
            else
            {
                // Without a grid command, a very large page size on page 1 brings every match in
                // one page; exports and bulk actions use this path.
                result.PageSize = 999999999;
                result.CurrentPage = 1;
            }

            return result;
        }

        private List<string> GetCertificatesNames(DataTable set)
        {
            List<string> result = new List<string>();

            if (set.Rows.Count > 0)
            {
                for (int i = 0; i < set.Rows.Count; i++)
                {
                    // Only rows whose KIND equals the NFe job type are read, and blank certificate
                    // names are skipped.
                    if (Convert.ToInt32(set.Rows[i]["KIND"]).IsIn((int)JalvaTec.eForms.VO.Job.TorrelioJobType.NFe))
                    {
                        string certName = set.Rows[i]["CERTNAME"].ToString();

                        if (!string.IsNullOrWhiteSpace(certName))
                            result.Add(certName);
                    }
                }
            }
            // Several jobs may share a certificate, so the names are deduplicated.
            result = result.Distinct().ToList();

            return result;
        }
        
        private List<string> GetCnpjListFromCertificates(List<string> certNames)
        {
            List<string> result = new List<string>();

            foreach (string name in certNames)
            {
                try
                {
                    // A certificate that cannot be loaded or read is skipped by the empty catch,
                    // so one bad certificate does not stop the rest.
                    X509Certificate2 cert = HelperXml.GetCertificate(name, true);
                    string cnpj = SecurityHelper.GetCnpjCertificate(cert);
                    
                    if (!string.IsNullOrEmpty(cnpj))
                        result.Add(cnpj);                    
                }
                catch
                {

                }
            }            
            // Certificates with the same CNPJ collapse to one entry.
            result = result.Distinct().ToList();

            return result;
        }
        
        private SelectList LoadCnpjList()
        {
            try
            {
                // The CNPJ table is cached in session after the first successful build.
                if (Session[SessionKeys.FilterCNPJ] == null)
                {
                    /**********************************
                     * Carrega os CNPJs dos certificados dos jobs
                    ***********************************/
                    DataTable jobs = Helper.GetJobs(true);

                    List<string> certNames = GetCertificatesNames(jobs);

                    List<string> certCnpjsList = GetCnpjListFromCertificates(certNames);

                    // When no certificate yields a CNPJ, nothing is cached and the empty list at
                    // the end is returned, so the next request tries again.
                    if (certCnpjsList.Count > 0)
                    {
                        /**********************************
                        * Carrega os CNPJs de acordo com os certificados dos jobs
                        ***********************************/
                        string wf = BuildQueryCnpjList(certCnpjsList);

                        // This service comes from ServiceFactory rather than the
                        // ConnectorServiceFactory used elsewhere in the controller.
                        IDocNumberFailureService service = (IDocNumberFailureService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(ServiceConst.DocNumberFailureService);
                        
                        // Receives the OR clause built from the base parts of the certificate
                        // CNPJs.
                        List<string> cnpjAllowed = service.GetCnpjList(wf);

                        // The service's CNPJs and the certificate CNPJs are merged into one
                        // masked, deduplicated table.
                        DataTable cnpjs = MountCnpjsAlloweds(cnpjAllowed, certCnpjsList);
                        
                        Session[SessionKeys.FilterCNPJ] = cnpjs;

                        // Options sort by masked CNPJ text and use each row's ID as value.
                        return new SelectList(cnpjs.Select("ID <> '0'", "NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
                    }
                }
                else
                {
                    DataTable cnpjs = (DataTable)Session[SessionKeys.FilterCNPJ];

                    return new SelectList(cnpjs.Select("ID <> '0'", "NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
                }
            }
            catch
            {
                // Manter carregando o filtro em branco
            }

            // Any failure, or a lack of certificate CNPJs, ends here with an empty list of the
            // same ID and NAME shape.
            DataTable emptyTable = new DataTable();
            emptyTable.Columns.Add("ID");
            emptyTable.Columns.Add("NAME");

            return new SelectList(emptyTable.Select("ID <> '0'", "NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
        }

        private DataTable MountCnpjsAlloweds(List<string> cnpjAllowed, List<string> cnpjList)
        {
            DataTable result = new DataTable();
            result.Columns.Add("ID");
            result.Columns.Add("NAME");

            List<string> cnpjs = new List<string>();
            
            if (cnpjAllowed.Count > 0)
                cnpjs.AddRange(cnpjAllowed);            

            if (cnpjList.Count > 0)
                cnpjs.AddRange(cnpjList);

            List<string> temp = new List<string>();

            // Masks every CNPJ before deduplication, so the same CNPJ from both lists, masked or
            // not, yields one row.
            foreach (string cnpj in cnpjs)
            {
                string formated = JalvaTec.Util.Extension.ApplyCnpjMask(cnpj);

                temp.Add(formated);
            }
            temp = temp.Distinct().ToList();
            
            // IDs run codCnpj1, codCnpj2 and so on in merged order, service CNPJs first; e.g. two
            // distinct values give codCnpj1 and codCnpj2.
            int i = 1;
            foreach (string cnpj in temp)
            {
                result.Rows.Add($"codCnpj{i}", cnpj);
                i++;
            }

            return result;
        }

        private string BuildQueryCnpjList(List<string> cnpjList)
        {
            List<string> FilterEquals = new List<string>();

            foreach (var cnpj in cnpjList)
            {
                // Each CNPJ contributes an equality on its base part, e.g. CNPJs A and B give
                // ((CNPJBASE = baseA) OR (CNPJBASE = baseB)), with the value inserted without
                // quotes.
                CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
                FilterEquals.Add($"(CNPJBASE = {cnpjAlfa.CnpjBase.Value})");
            }

            // Only called with a non-empty list, so the clause always has at least one term.
            return $"({string.Join(" OR ", FilterEquals)})";
        }

        private NumberFailureFilterModel LoadFilter(SelectList cnpjs)
        {
            NumberFailureFilterModel result = (NumberFailureFilterModel)Helper.GetPreviousFilter("NumberFailureFilterModel");

            // A first visit creates a fresh filter. A returning visit reuses the saved one with
            // SearchButton cleared, so the first grid load takes the count from session instead of
            // counting again.
            if (result == null)
            {
                result = new NumberFailureFilterModel(cnpjs);
            }
            else
            {
                result.SearchButton = false;
            }

            // The list items are DataRows; when the saved CNPJ equals a row's text in column 1, it
            // is replaced by that row's ID in column 0 so the dropdown selects it.
            if (!string.IsNullOrWhiteSpace(result.CNPJ))
            {
                foreach (DataRow row in ((MultiSelectList)cnpjs).Items)
                {
                    if (row[1].ToString() == result.CNPJ)
                        result.CNPJ = row[0].ToString();
                }
            }

            // A -1 in these fields is shown as a blank field.
            if (result.DocumentNumberStart == "-1") result.DocumentNumberStart = "";
            if (result.DocumentNumberEnd == "-1") result.DocumentNumberEnd = "";
            if (result.Serie == "-1") result.Serie = "";

            // Falls back to the CNPJ list when the saved filter has no job options.
            if (result.UserJobs == null)
                result.UserJobs = cnpjs;

            return result;
        }

        public ActionResult Download(Int64[] documentIds, bool allSearch)
        {
            // Always answers with a validation error carrying a resource message; nothing is
            // downloaded here.
            return JsonValidationError(string.Empty, Language.ProcessedDocumentsDownloadActionMsg_006); 
        }
        
        private bool AddModelStateError(string key, string message)
        {
            // Always returns false, so a validation check can add the error and fail in one
            // statement.
            ModelState.AddModelError(key, message);

            return false;
        }

        private JsonResult JsonValidationSucess(string key, string message)
        {
            string error = message;

            // AllowGet lets the JSON be returned to GET requests too; the key and the message go
            // to the client as given.
            return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { key = key, message = error } };
        }

        private JsonResult JsonValidationError(string key, string message)
        {
            // The message is added to ModelState under the key, and JsonValidation builds the
            // response from ModelState.
            ModelState.AddModelError(key, message);

            return ModelState.JsonValidation();
        }
        private JsonResult JsonValidationError(string message)
        {
            string error = message;

            // Unlike the two-argument overload, builds the JSON directly without ModelState and
            // always uses the key error.
            return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { key = "error", message = error } };
        }

    }
}

using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class ProcessManagerController : AbstractController
    {
        /// <summary>
        /// Services are looked up from the connector service factory by their service constants
        /// when the controller is constructed, and cast to each field's interface; MVC builds a
        /// controller per request, so each request makes its own lookups.
        /// </summary>
        ILogDocumentService _logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
        IProcessService _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
        ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
        IEntryDocumentsService _entryService = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);

        /// <summary>
        /// Builds the page model: the filter form, restored from session when a search was saved,
        /// and the action buttons.
        /// </summary>
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

            // Read only to decide SearchButton below; GetFilterSession reads the same key again to
            // rebuild the form values.
            ProcessManagerFilterModel savedFilter = (ProcessManagerFilterModel)Helper.GetObjectInSession("ProcessManagerFilter");
            var filter = GetFilterSession();

            // Whether the ERP-control search field is offered comes from the logged-in user's
            // config, not from the saved filter.
            filter.AllowSearchERPControl = Helper.GetCurrentUser().Config.Fields.AllowSearchThroughERPIdentifierField;
            // True only when an earlier search stored a filter, so the restored form is flagged as
            // already searched.
            filter.SearchButton = savedFilter != null;

            // Resets the stored count to 0. A grid refresh that arrives without SearchButton then
            // reads 0, skips the page query and shows an empty grid until a search is run.
            Helper.SetObjectInSession("ProcessManagerCountGrid", 0);
            ProcessManagerModel model = new ProcessManagerModel
            {
                Actions = LoadEnabledActions(),
                Filter = filter
            };
            return View(model);
        }

        /// <summary>
        /// With custom binding the grid's page, page size and sort descriptors arrive in
        /// GridCommand and the server applies them, either in the query filter or in
        /// SortAndPageData.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, ProcessManagerFilterModel form)
        {
            try
            {
                // Informix is handled wholly by the in-memory path, before the job default below,
                // so a JobId of 0 reaches IsEntryJob unchanged there.
                if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
                    return RefreshGridForInformix(form, _logDocumentService, command);


                // With no job picked, the first entry of GetJobs (sorted by decorated name,
                // POSIntegrador excluded) is used. If the user has no jobs, FirstOrDefault yields
                // null, the Value access throws and the catch below returns an empty grid.
                if (form.JobId == 0) form.JobId = long.Parse(GetJobs().FirstOrDefault().Value);


                if (IsEntryJob((int)form.JobId))
                {
                    // The entry filter carries the grid's page, page size and sorting, so the
                    // service returns only the requested page.
                    EntryDocumentFilterVO filter = TransformFilterEntryToData(command, form);

                    // The count query runs only on a real search; paging and sorting requests
                    // reuse the count stored by that search. If the key holds nothing, casting
                    // null to int throws and the catch returns an empty grid.
                    var documentsCount = form.SearchButton ? _entryService.CountAllEntryDocumentManager(filter) : (int)Helper.GetObjectInSession("ProcessManagerCountGrid");
                    Helper.SetObjectInSession("ProcessManagerCountGrid", documentsCount);

                    // Saving the form lets Index restore it and lets the action methods rebuild
                    // the same query later.
                    if (form.SearchButton)
                        Helper.SetObjectInSession("ProcessManagerFilter", form);

                    // With a zero count the page query is skipped and the empty grid at the end is
                    // returned.
                    if (documentsCount > 0)
                    {
                        List<EntryDocumentManagerVO> documentsVO = _entryService.FindAllEntryDocumentManager(filter);
                        List<ProcessManagerGridModel> documents = TransformVOToModel(documentsVO);

                        return View(new GridModel<ProcessManagerGridModel>
                        {
                            Data = documents,
                            Total = documentsCount,
                        });
                    }
                }
                else
                {
                    // Non-entry jobs follow the same count, store and page sequence, but through
                    // the log-document service and its filter type.
                    ProcessManagerFilterVO filter = TransformFilterToData(command, form);

                    var documentsCount = form.SearchButton ? _logDocumentService.CountAllLogDocumentManager(filter) : (int)Helper.GetObjectInSession("ProcessManagerCountGrid");
                    Helper.SetObjectInSession("ProcessManagerCountGrid", documentsCount);

                    if (form.SearchButton)
                        Helper.SetObjectInSession("ProcessManagerFilter", form);

                    if (documentsCount > 0)
                    {
                        List<LogDocumentManagerVO> documentsVO = _logDocumentService.FindAllLogDocumentManager(filter);
                        List<ProcessManagerGridModel> documents = TransformVOToModel(documentsVO);

                        return View(new GridModel<ProcessManagerGridModel>
                        {
                            Data = documents,
                            Total = documentsCount,
                        });
                    }
                }

                // Reached when the count is zero or negative.
                return View(new GridModel<ProcessManagerGridModel>
                {
                    Data = new List<ProcessManagerGridModel>(),
                    Total = 0
                });

            }
            catch
            {
                // Any failure, including session casts and service errors, shows as an empty grid
                // rather than as an error.
                return View(new GridModel<ProcessManagerGridModel>
                {
                    Data = new List<ProcessManagerGridModel>(),
                    Total = 0
                });
            }
        }

        /// <summary>
        /// Puts the system version from the registry config into ViewBag for the help partial.
        /// </summary>
        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;

            return PartialView("_Help");
        }

        #region Informix

        /// <summary>
        /// Same entry/normal split as RefreshGrid, but both branches load the whole result list
        /// once and page it in memory.
        /// </summary>
        private ActionResult RefreshGridForInformix(ProcessManagerFilterModel form, ILogDocumentService service, GridCommand command)
        {
            return IsEntryJob((int)form.JobId) ? LoadDataFromEntryJob(form, command) : LoadDataFromNormalJob(form, service, command);

        }

        /// <summary>
        /// Informix path for entry jobs: searches through the entry-document service, caches the
        /// full list and returns one sorted page as JSON.
        /// </summary>
        private ActionResult LoadDataFromEntryJob(ProcessManagerFilterModel form, GridCommand command)
        {
            List<LogDocumentMonitorEntryVO> listDocumentVO;
            // Only a search queries the database; later calls page the list cached in session by
            // that search.
            if (form.SearchButton)
            {
                // Dots are stripped from the document number and series ranges, so a typed 1.234
                // is sent as 1234; a null field becomes an empty string. The status id is
                // converted to LogDocumentStatusEnum as given.
                LogDocumentMonitorEntryFilterVO filter = new LogDocumentMonitorEntryFilterVO
                {
                    Jobs = new long[] { form.JobId },
                    StatusKind = (LogDocumentStatusEnum)Convert.ToInt32(form.Status),
                    DocNumberRange = form.DocNumber != null ? form.DocNumber.Replace(".", string.Empty) : string.Empty,
                    SeriesRange = form.Serie != null ? form.Serie.Replace(".", string.Empty) : string.Empty,
                    Documentkey = form.DocKey,
                    BeginDate = form.StartDate,
                    EndDate = form.EndDate,
                    UseEmissionDate = form.UseEmissionDate,
                    CurrentStatus = form.OnlyCurrentStatus,
                    CNPJDestRange = form.Cnpj,
                    DocumentReceivedId = -1,
                    OperationType = -1,
                    DocKey = form.DocKey,
                };

                // The full, unpaged result; its Count becomes the grid total below.
                listDocumentVO = _entryService.FindAllLogDocumentStatusDocEntry(filter);

                // Cached under the same key as the normal-job path. ActionCreatePedAjust and
                // ActionEvents read it as a sequence of LogDocumentMonitorVO, and the constraint
                // on SortAndPageData shows the entry type derives from that base.
                Helper.SetObjectInSession("ProcessManagerListInformix", listDocumentVO);
                Helper.SetObjectInSession("ProcessManagerFilter", form);
            }
            else
                listDocumentVO = (List<LogDocumentMonitorEntryVO>)Helper.GetObjectInSession("ProcessManagerListInformix");

            // If no search has cached a list, this list is null and paging throws; the exception
            // surfaces in RefreshGrid's catch as an empty grid.
            IEnumerable<LogDocumentMonitorEntryVO> pagedDataList = SortAndPageData<LogDocumentMonitorEntryVO, LogDocumentMonitorEntryVO>(command, listDocumentVO);

            List<ProcessManagerGridModel> documents = new List<ProcessManagerGridModel>();

            foreach (LogDocumentMonitorEntryVO item in pagedDataList)
            {
                // Series is padded to 3 characters and number to 9, e.g. series "1" shows as "001"
                // and number "4521" as "000004521"; Colded is converted to bool through its
                // explicit cast.
                ProcessManagerGridModel processManagerGridModel = new ProcessManagerGridModel
                {
                    DocumentId = item.DocumentId,
                    Serie = item.DocSeries.PadLeft(3, '0'),
                    DocNumber = item.DocNumber.PadLeft(9, '0'),
                    TypeEmission = item.EmissionType,
                    Status = item.Status,
                    Cold = (bool)item.Colded,
                    LastInteraction = item.ShowDate
                };

                documents.Add(processManagerGridModel);
            }

            // Total is the size of the whole cached list, not of the page, so the grid can page
            // across it.
            return Json(new GridModel<ProcessManagerGridModel>
            {
                Data = documents,
                Total = listDocumentVO.Count,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Informix path for normal jobs, with the same search, cache and page steps as
        /// LoadDataFromEntryJob.
        /// </summary>
        private ActionResult LoadDataFromNormalJob(ProcessManagerFilterModel form, ILogDocumentService service, GridCommand command)
        {
            List<LogDocumentMonitorVO> listDocumentVO = new List<LogDocumentMonitorVO>();
            // Unlike the entry path, a missing cache falls back to an empty list, which gives an
            // empty grid with Total 0.
            if (form.SearchButton)
            {
                // Same filter shape as the entry path, with CNPJRange and ERPControl in place of
                // CNPJDestRange and the -1 fields.
                LogDocumentMonitorFilterVO filter = new LogDocumentMonitorFilterVO
                {
                    Jobs = new long[] { form.JobId },
                    StatusKind = (LogDocumentStatusEnum)Convert.ToInt32(form.Status),
                    DocNumberRange = form.DocNumber != null ? form.DocNumber.Replace(".", string.Empty) : string.Empty,
                    SeriesRange = form.Serie != null ? form.Serie.Replace(".", string.Empty) : string.Empty,
                    Documentkey = form.DocKey,
                    BeginDate = form.StartDate,
                    EndDate = form.EndDate,
                    UseEmissionDate = form.UseEmissionDate,
                    CurrentStatus = form.OnlyCurrentStatus,
                    CNPJRange = form.Cnpj,
                    ERPControl = form.ERPControl,
                    DocKey = form.DocKey,
                };

                // Queried through the service passed in, which RefreshGrid supplies as its
                // log-document field.
                listDocumentVO = service.FindAllLogDocumentStatus(filter);

                Helper.SetObjectInSession("ProcessManagerListInformix", listDocumentVO);
                Helper.SetObjectInSession("ProcessManagerFilter", form);
            }
            else
                listDocumentVO = (List<LogDocumentMonitorVO>)Helper.GetObjectInSession("ProcessManagerListInformix") ?? new List<LogDocumentMonitorVO>();

            IEnumerable<LogDocumentMonitorVO> pagedDataList = SortAndPageData<LogDocumentMonitorVO, LogDocumentMonitorVO>(command, listDocumentVO);

            List<ProcessManagerGridModel> documents = new List<ProcessManagerGridModel>();

            foreach (LogDocumentMonitorVO item in pagedDataList)
            {
                var process = new ProcessManagerGridModel
                {
                    DocumentId = item.DocumentId,
                    Serie = item.DocSeries.PadLeft(3, '0'),
                    DocNumber = item.DocNumber.PadLeft(9, '0'),
                    TypeEmission = item.EmissionType,
                    Status = item.Status,
                    Cold = (bool)item.Colded,
                    LastInteraction = item.ShowDate
                };

                documents.Add(process);
            }

            return Json(new GridModel<ProcessManagerGridModel>
            {
                Data = documents,
                Total = listDocumentVO.Count,
            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Sorts the whole list by the grid's sort descriptors and returns only the requested page.
        /// </summary>
        private static IEnumerable<TT> SortAndPageData<T, TT>(GridCommand command, List<T> listDocumentVO)
            where T : LogDocumentMonitorVO
        {
            // Each descriptor re-sorts the whole list with a stable OrderBy, so the last
            // descriptor becomes the primary key and earlier ones break its ties; e.g. descriptors
            // Serie then DocNumber give rows ordered by number, and equal numbers keep their
            // series order.
            foreach (SortDescriptor sortDescriptor in command.SortDescriptors)
            {
                // Members are matched case-insensitively by lower-casing; any other member name
                // leaves the order unchanged.
                switch (sortDescriptor.Member.ToLower())
                {
                    case "serie":
                        // Series and number are compared as the raw strings, before the callers
                        // pad them.
                        listDocumentVO = sortDescriptor.SortDirection == ListSortDirection.Ascending ? listDocumentVO.OrderBy(x => x.DocSeries).ToList()
                            : listDocumentVO.OrderByDescending(x => x.DocSeries).ToList();
                        break;
                    case "docnumber":
                        listDocumentVO = sortDescriptor.SortDirection == ListSortDirection.Ascending ? listDocumentVO.OrderBy(x => x.DocNumber).ToList()
                            : listDocumentVO.OrderByDescending(x => x.DocNumber).ToList();
                        break;
                    case "cold":
                        // Cold sorts on Colded.Active, so rows with false come first when
                        // ascending.
                        listDocumentVO = sortDescriptor.SortDirection == ListSortDirection.Ascending ? listDocumentVO.OrderBy(x => x.Colded.Active).ToList()
                            : listDocumentVO.OrderByDescending(x => x.Colded.Active).ToList();
                        break;
                    case "lastinteraction":
                        listDocumentVO = sortDescriptor.SortDirection == ListSortDirection.Ascending ? listDocumentVO.OrderBy(x => x.ShowDate).ToList()
                            : listDocumentVO.OrderByDescending(x => x.ShowDate).ToList();
                        break;
                }
            }

            // Pages are 1-based: page 3 with size 20 skips 40 rows and takes up to 20. The cast to
            // IEnumerable<TT> only succeeds when T is TT or derives from it; both callers pass the
            // same type.
            IEnumerable<TT> pagedData = (IEnumerable<TT>)listDocumentVO.Skip((command.Page - 1) * command.PageSize).Take(command.PageSize);

            return pagedData;
        }
        #endregion

        /// <summary>
        /// Builds the job dropdown for the current user.
        /// </summary>
        private SelectList GetJobs()
        {
            // Only jobs in the current user's JobIdList are loaded.
            List<SimpleJobVO> jobsVO = _jobService.FindSimpleJobByJobIdList(Helper.GetCurrentUser().JobIdList).ToList();

            foreach (var item in jobsVO)
            {
                // The kind is appended to each name as "JobName (Kind)", and the ordering below
                // uses this decorated name.
                item.JobName = string.Format("{0} ({1})", item.JobName, item.Kind);
            }

            // POSIntegrador jobs are left out of the dropdown; Id becomes the option value and the
            // decorated name its text.
            var jobList = new SelectList(jobsVO.Where(x => x.Kind != TorrelioJobType.POSIntegrador).OrderBy(x => x.JobName), "Id", "JobName");

            return jobList;
        }

        public JsonResult GetStatus(int jobId)
        {
            DocumentStatusModel[] documentStatus;
            if (IsEntryJob(jobId))
            {
                documentStatus = new[] {
                new DocumentStatusModel {Id = 21, Description = "Todos" },
                new DocumentStatusModel {Id = 48, Description = "Aguardando Cancelamento" },
                new DocumentStatusModel {Id = 46, Description = "Aguardando Confirmação" },
                new DocumentStatusModel {Id = 133, Description = "APP - Sucesso" },
                new DocumentStatusModel {Id = 134, Description = "APP - Falha" },
                new DocumentStatusModel {Id = 135, Description = "APP - Pendente" },
                new DocumentStatusModel {Id = 42, Description = "Autorizado" },
                new DocumentStatusModel {Id = 92, Description = "Autorizado fora do prazo" },
                new DocumentStatusModel {Id = 131, Description = "Averbação para Exportação" },
                new DocumentStatusModel {Id = 43, Description = "Cancelado" },
                new DocumentStatusModel {Id = 93, Description = "Cancelado fora do prazo" },
                new DocumentStatusModel {Id = 203, Description = "Cancelado Serviço em Desacordo" },
                new DocumentStatusModel {Id = 80, Description = "Ciência da operação" },
                new DocumentStatusModel {Id = 79, Description = "Confirmação da operação" },
                new DocumentStatusModel {Id = 171, Description = "Confirmação do Serviço de Transporte" },
                new DocumentStatusModel {Id = 61, Description = "Confirmação em andamento" },
                new DocumentStatusModel {Id = 47, Description = "Confirmação Rejeitada" },
                new DocumentStatusModel {Id = 3, Description = "Denegado" },
                new DocumentStatusModel {Id = 82, Description = "Desconhecimento da operação" },
                new DocumentStatusModel {Id = 51, Description = "Em Processamento" },
                new DocumentStatusModel {Id = 99, Description = "Encerrado" },
                new DocumentStatusModel {Id = 74, Description = "Evento processado" },
                new DocumentStatusModel {Id = 44, Description = "Falha" },
                new DocumentStatusModel {Id = 45, Description = "Ignorado" },
                new DocumentStatusModel {Id = 52, Description = "Inserido no Cold" },
                new DocumentStatusModel {Id = 81, Description = "Operação não realizada" },
                new DocumentStatusModel {Id = 50, Description = "Sefaz Ignorada" },
                new DocumentStatusModel {Id = 83, Description = "Sem eventos" },
                new DocumentStatusModel {Id = 84, Description = "Sem eventos de manifestação do destinatário" },
                new DocumentStatusModel {Id = 122, Description = "Prestação de Serviço em Desacordo" },

            };
            }
            else
            {
                documentStatus = new[] {
                new DocumentStatusModel {Id = 21, Description = "Todos" },
                new DocumentStatusModel {Id = 172, Description = "Alteração do Pagamento da Operação de Transporte" },
                new DocumentStatusModel {Id = 32, Description = "Anulado" },
                new DocumentStatusModel {Id = 34, Description = "Anulador" },
                new DocumentStatusModel {Id = 133, Description = "APP - Sucesso" },
                new DocumentStatusModel {Id = 134, Description = "APP - Falha" },
                new DocumentStatusModel {Id = 135, Description = "APP - Pendente" },
                new DocumentStatusModel {Id = 53, Description = "Ator Interessado NF-e" },
                new DocumentStatusModel {Id = 0, Description = "Autorizado" },
                new DocumentStatusModel {Id = 90, Description = "Autorizado fora do prazo" },
                new DocumentStatusModel {Id = 40, Description = "Bloqueado" },
                new DocumentStatusModel {Id = 1, Description = "Cancelado" },
                new DocumentStatusModel {Id = 62, Description = "Cancelamento abortado" },
                new DocumentStatusModel {Id = 91, Description = "Cancelado fora do prazo" },
                new DocumentStatusModel {Id = 205, Description = "Cancelamento do Insucesso" },
                new DocumentStatusModel {Id = 208, Description = "Canc. de Conciliação financeira NF-e" },
                new DocumentStatusModel {Id = 80, Description = "Ciência da operação" },
                new DocumentStatusModel {Id = 79, Description = "Confirmação da operação" },
                new DocumentStatusModel {Id = 54, Description = "Comprovante de Entrega NF-e" },
                new DocumentStatusModel {Id = 207, Description = "Conciliação financeira NF-e" },
                new DocumentStatusModel {Id = 55, Description = "Cancelamento do Comprovante de Entrega NF-e" },
                new DocumentStatusModel {Id = 82, Description = "Desconhecimento da operação" },
                new DocumentStatusModel {Id = 31, Description = "DPEC Abortado" },
                new DocumentStatusModel {Id = 27, Description = "DPEC Autorizado" },
                new DocumentStatusModel {Id = 24, Description = "DPEC em Andamento" },
                new DocumentStatusModel {Id = 28, Description = "DPEC Rejeitado" },
                new DocumentStatusModel {Id = 26, Description = "Duplicidade" },
                new DocumentStatusModel {Id = 99, Description = "Encerrado" },
                new DocumentStatusModel {Id = 85, Description = "Enviado para o auditor" },
                new DocumentStatusModel {Id = 37, Description = "Envio abortado" },
                new DocumentStatusModel {Id = 96, Description = "EPEC Abortado" },
                new DocumentStatusModel {Id = 94, Description = "EPEC Autorizado" },
                new DocumentStatusModel {Id = 98, Description = "EPEC em Andamento" },
                new DocumentStatusModel {Id = 95, Description = "EPEC Rejeitado" },
                new DocumentStatusModel {Id = 72, Description = "Erro não catalogado" },
                new DocumentStatusModel {Id = 74, Description = "Evento processado" },
                new DocumentStatusModel {Id = 9, Description = "Falha de Schema" },
                new DocumentStatusModel {Id = 4, Description = "Impresso" },
                new DocumentStatusModel {Id = 30, Description = "Impresso em Contingência DPEC" },
                new DocumentStatusModel {Id = 97, Description = "Impresso em Contingência EPEC" },
                new DocumentStatusModel {Id = 19, Description = "Impresso em Contingência FS" },
                new DocumentStatusModel {Id = 29, Description = "Impresso em Contingência FSDA" },
                new DocumentStatusModel {Id = 101, Description = "Impresso em contingência MDFe" },
                new DocumentStatusModel {Id = 233, Description = "Impresso em Contingência OFFLINE" },
                new DocumentStatusModel {Id = 78, Description = "Impresso em contingência SVC" },
                new DocumentStatusModel {Id = 6, Description = "Inserido no Cold" },
                new DocumentStatusModel {Id = 204, Description = "Insucesso" },
                new DocumentStatusModel {Id = 7, Description = "Inutilizado" },
                new DocumentStatusModel {Id = 25, Description = "Não Impresso" },
                new DocumentStatusModel {Id = 81, Description = "Operação não realizada" },
                new DocumentStatusModel {Id = 175, Description = "Pagamento da operação de transporte" },
                new DocumentStatusModel {Id = 38, Description = "Pendente de envio" },
                new DocumentStatusModel {Id = 39, Description = "Pendente de retorno" },
                new DocumentStatusModel {Id = 5, Description = "Reimpresso" },
                new DocumentStatusModel {Id = 2, Description = "Rejeitado" },
                new DocumentStatusModel {Id = 36, Description = "Retorno abortado" },
                new DocumentStatusModel {Id = 83, Description = "Sem eventos" },
                new DocumentStatusModel {Id = 84, Description = "Sem eventos de manifestação do destinatário" },
                new DocumentStatusModel {Id = 33, Description = "Substituído" },
                new DocumentStatusModel {Id = 35, Description = "Substituidor" },

            };
            }

            // Ids become option values and descriptions their text; AllowGet lets the dropdown
            // fetch it with a GET request.
            return new JsonResult() { Data = new SelectList(documentStatus, "Id", "Description"), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Lets the page ask whether a job is an entry job, using the same check as the grid and
        /// the actions.
        /// </summary>
        public JsonResult GetIsEntryJob(int jobId)
        {
            return new JsonResult() { Data = IsEntryJob(jobId), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Builds the action buttons shown on the page from the allowed integration actions.
        /// </summary>
        private List<ProcessManagerActionModel> LoadEnabledActions()
        {
            List<ProcessManagerActionModel> actions = new List<ProcessManagerActionModel>();

            UserEntityDTO user = Helper.GetCurrentUser();
            var actionList = ActionsAllowedIntegration.GetAll();

            // Each key must exist in ActionsAllowedIntegration.GetAll(): a missing one gives null,
            // and TransformActionToModel reads its members without a check, so it throws. The
            // order of the adds is the order of the returned list.
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("Authorization"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("Cancel"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("Events"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("Nullify"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("Rejections"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("ReprocessEventRejected"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("CreatePedAjust"))));
            actions.Add(TransformActionToModel(actionList.FirstOrDefault(x => x.Key.Equals("ReprocessB2B"))));


            return actions;
        }

        /// <summary>
        /// Retorna o filtro colocado na sessão, caso exista.
        /// Após buscar o filtro, faz a conversão da Model para Filter Page Format, que contem a lista de jobs na propriedade, 
        /// diferente do filter model, onde não existe essa lista
        /// </summary>
        /// <returns>Filtro com os jobs</returns>
        private ProcessManagerFilterFormatPage GetFilterSession()
        {
            // The job list is always rebuilt from the service, since it is not part of the saved
            // filter model.
            SelectList jobs = GetJobs();

            ProcessManagerFilterModel savedFilter = (ProcessManagerFilterModel)Helper.GetObjectInSession("ProcessManagerFilter");

            ProcessManagerFilterFormatPage filter = null;
            if (savedFilter == null)
                filter = new ProcessManagerFilterFormatPage(jobs) { Status = 21 };
            else
                filter = new ProcessManagerFilterFormatPage(jobs)
                {
                    DocKey = savedFilter.DocKey,
                    KeyList = savedFilter.KeyList,
                    DocNumber = savedFilter.DocNumber,
                    EndDate = savedFilter.EndDate,
                    JobId = savedFilter.JobId,
                    Serie = savedFilter.Serie,
                    StartDate = savedFilter.StartDate,
                    Status = savedFilter.Status,
                    UseEmissionDate = savedFilter.UseEmissionDate,
                    OnlyCurrentStatus = savedFilter.OnlyCurrentStatus,
                    Cnpj = savedFilter.Cnpj,
                    ERPControl = savedFilter.ERPControl,
                };

            return filter;
        }

        /// <summary>
        /// Maps entry-document rows to grid rows with the same padding as the Informix paths:
        /// series to 3 characters and number to 9, with longer values left as they are.
        /// </summary>
        private List<ProcessManagerGridModel> TransformVOToModel(List<EntryDocumentManagerVO> documentsVO)
        {
            return documentsVO.Select(x => new ProcessManagerGridModel
            {
                Cold = x.Cold,
                DocNumber = x.DocNumber.PadLeft(9, '0'),
                DocumentId = x.DocumentId,
                LastInteraction = x.LastInteraction,
                Serie = x.Serie.PadLeft(3, '0'),
                Status = x.Status,
                TypeEmission = x.TypeEmission,
            }).ToList();
        }

        /// <summary>
        /// Same mapping for log-document rows; a null Serie or DocNumber would throw at PadLeft.
        /// </summary>
        private List<ProcessManagerGridModel> TransformVOToModel(List<LogDocumentManagerVO> documentsVO)
        {
            return documentsVO.Select(x => new ProcessManagerGridModel
            {
                Cold = x.Cold,
                DocNumber = x.DocNumber.PadLeft(9, '0'),
                DocumentId = x.DocumentId,
                LastInteraction = x.LastInteraction,
                Serie = x.Serie.PadLeft(3, '0'),
                Status = x.Status,
                TypeEmission = x.TypeEmission,
            }).ToList();
        }

        /// <summary>
        /// Turns the form into the log-document query filter used by RefreshGrid and, with a null
        /// command, by the action methods.
        /// </summary>
        private ProcessManagerFilterVO TransformFilterToData(GridCommand command, ProcessManagerFilterModel filter)
        {
            // StartDate is moved to 00:00:00 and EndDate to 23:59:59 of their own days, so a
            // search with the same start and end day covers that whole day. UseFilterDate is
            // always set, and the current user travels with the filter.
            ProcessManagerFilterVO filterVO = new ProcessManagerFilterVO
            {
                DocKey = filter.DocKey,
                KeyList = filter.KeyList,
                DocNumber = filter.DocNumber,
                JobId = filter.JobId,
                Serie = filter.Serie,
                User = Helper.GetCurrentUser(),

                StartDate = filter.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                UseEmissionDate = filter.UseEmissionDate,
                OnlyCurrentStatus = filter.OnlyCurrentStatus,
                UseFilterDate = true,
                Status = filter.Status,
                CNPJ = filter.Cnpj,
                ERPControl = filter.ERPControl
            };

            // A null command, as the action methods pass, leaves paging and sorting unset, so the
            // query covers all matching documents.
            if (command != null)
            {
                filterVO.PageSize = command.PageSize;
                filterVO.CurrentPage = command.Page;

                // Sort members become keys with ASC or DESC; two descriptors for the same member
                // would make ToDictionary throw.
                filterVO.ListSorting = command.SortDescriptors.ToDictionary(x => x.Member, x => (x.SortDirection == ListSortDirection.Ascending) ? "ASC" : "DESC");
            }

            return filterVO;
        }

        /// <summary>
        /// Same date widening and paging as TransformFilterToData; the CNPJ goes to CNPJDest,
        /// ERPControl is not passed, and DocumentReceivedId and OperationType are set to -1 as in
        /// the Informix entry filter.
        /// </summary>
        private EntryDocumentFilterVO TransformFilterEntryToData(GridCommand command, ProcessManagerFilterModel filter)
        {
            EntryDocumentFilterVO filterVO = new EntryDocumentFilterVO
            {
                DocKey = filter.DocKey,
                KeyList = filter.KeyList,
                DocNumber = filter.DocNumber,
                JobId = filter.JobId,
                Serie = filter.Serie,
                User = Helper.GetCurrentUser(),

                StartDate = filter.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                UseEmissionDate = filter.UseEmissionDate,
                OnlyCurrentStatus = filter.OnlyCurrentStatus,
                UseFilterDate = true,
                Status = filter.Status,
                CNPJDest = filter.Cnpj,
                DocumentReceivedId = -1,
                OperationType = -1,
            };

            if (command != null)
            {
                filterVO.PageSize = command.PageSize;
                filterVO.CurrentPage = command.Page;

                filterVO.ListSorting = command.SortDescriptors.ToDictionary(x => x.Member, x => (x.SortDirection == ListSortDirection.Ascending) ? "ASC" : "DESC");
            }

            return filterVO;
        }

        /// <summary>
        /// Copies the display and routing members of an allowed action into the button model; a
        /// null action throws here.
        /// </summary>
        private ProcessManagerActionModel TransformActionToModel(ActionsAllowedIntegration action)
        {
            return new ProcessManagerActionModel
            {
                Class = action.Class,
                Name = action.Name,
                ImagesClass = action.ImagesClass,
                Controller = action.Controller,
                Action = action.Action,
            };
        }

        #region Actions

        /// <summary>
        /// Counts the NFeAdjust and NFeSend processes of the chosen documents, or of the whole
        /// saved search when allSearch is true, and returns a confirmation whose button posts to
        /// ExecuteActionReprocess.
        /// </summary>
        public ActionResult ActionAuthorization(long[] documentIds, bool allSearch)
        {
            // The action code is passed as the enum's GetHashCode; ExecuteActionReprocess casts
            // the number back to ActionEnum for the log, so the two must agree.
            return ExecuteActionCount(documentIds, allSearch, "ProcessManager/ExecuteActionReprocess", ActionEnum.IntegrationAuthorization.GetHashCode(), "_ActionConfirmation", false,
                new ProcessorEnum[] { ProcessorEnum.NFeAdjust, ProcessorEnum.NFeSend });
        }

        /// <summary>
        /// Same flow as ActionAuthorization, counting NFeNullify and ColdSendNullify processes
        /// under the IntegrationNullify code.
        /// </summary>
        public ActionResult ActionNullify(long[] documentIds, bool allSearch)
        {
            return ExecuteActionCount(documentIds, allSearch, "ProcessManager/ExecuteActionReprocess", ActionEnum.IntegrationNullify.GetHashCode(), "_ActionConfirmation", false,
                new ProcessorEnum[] { ProcessorEnum.NFeNullify, ProcessorEnum.ColdSendNullify });
        }

        /// <summary>
        /// First step of ped-ajuste creation: collects the documents that can get one and returns a
        /// confirmation posting to ExecuteActionCreatePedAjust.
        /// </summary>
        public ActionResult ActionCreatePedAjust(long[] documentIds, bool allSearch)
        {
            var model = new ProcessManagerActionConfirmationModel()
            {
                ConfirmationAction = "ProcessManager/ExecuteActionCreatePedAjust",
                LogActionEnum = ActionEnum.CreatePedAjust.GetHashCode()
            };


            // Falls back to an empty filter model when no search was saved; its JobId then decides
            // the entry-job check.
            ProcessManagerFilterModel savedFilter = (ProcessManagerFilterModel)Helper.GetObjectInSession("ProcessManagerFilter") ?? new ProcessManagerFilterModel();

            // Entry jobs get a confirmation with nothing to process and a message that ped-ajuste
            // is unavailable for entry documents.
            if (IsEntryJob(Convert.ToInt32(savedFilter.JobId)))
            {
                model.ProcessIds = new long[0];
                model.CountProcess = 0;
                model.CustomMessage = "Ped-ajuste indisponível para documentos de entrada.";
                return PartialView("_ActionConfirmation", model);
            }


            // For the whole search, Informix reads the document ids from the cached list (entry or
            // normal, read through the shared base type); other providers ask the service for
            // every log document id matching the saved filter, unpaged.
            if (allSearch)
            {
                if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
                    documentIds = ((IEnumerable<LogDocumentMonitorVO>)Helper.GetObjectInSession("ProcessManagerListInformix")).Select(x => x.DocumentId).ToArray();
                else
                    documentIds = _logDocumentService.FindOnlyLogDocIds(TransformFilterToData(null, savedFilter));
            }

            // Keeps only ids accepted by LogDocHasNoKeyEx, one document lookup per id. E.g. 10 ids
            // of which 3 have no key give CountTotal 10 and CountProcess 7. These are log document
            // ids, which ExecuteActionCreatePedAjust loads one by one.
            long[] processIds = documentIds.Where(LogDocHasNoKeyEx).ToArray();

            model.ProcessIds = processIds;
            model.CountTotal = documentIds.Length;
            model.CountProcess = processIds.Length;

            return PartialView("_ActionConfirmation", model);
        }

        /// <summary>
        /// First step of event reprocessing: groups the integration processes of the documents in
        /// scope by event type and offers one choice per type.
        /// </summary>
        public ActionResult ActionEvents(long[] documentIds, bool allSearch)
        {
            ProcessManagerFilterModel savedFilter = (ProcessManagerFilterModel)Helper.GetObjectInSession("ProcessManagerFilter") ?? new ProcessManagerFilterModel();
            // An unpaged filter rebuilt from the saved search.
            ProcessManagerFilterVO filter = TransformFilterToData(null, savedFilter);

            // With allSearch the ids are cleared so the service selects by the filter; otherwise
            // the selected ids are sent along.
            filter.DocumentIds = allSearch ? null : documentIds;
            int totalDocuments = 0;
            // The total is the document count of the whole search (cached list size for Informix,
            // stored grid count otherwise) or the number selected.
            if (allSearch)
            {
                if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
                    totalDocuments = ((IEnumerable<LogDocumentMonitorVO>)Helper.GetObjectInSession("ProcessManagerListInformix")).Count();
                else
                    totalDocuments = (int)Helper.GetObjectInSession("ProcessManagerCountGrid");
            }
            else
                totalDocuments = documentIds.Length;

            // Maps each event type to the ids of its integration processes; each key becomes one
            // choice in the confirmation.
            Dictionary<int, List<long>> processByEventType = _logDocumentService.GetEventIntegrationProcessByFilter(filter);
            List<ProcessManagerEventConfirmationModel> eventsName = new List<ProcessManagerEventConfirmationModel>();
            foreach (var processByEventTypeItem in processByEventType)
            {
                ProcessManagerEventConfirmationModel eventConfirmationModel = new ProcessManagerEventConfirmationModel();

                EventEnum eventEnum = (EventEnum)processByEventTypeItem.Key;

                // The two CCe events share the label "Carta de correção" and the three Canc events
                // share "Cancelamento"; other events use their enum description. EventValue is the
                // event's numeric code in every branch.
                switch (eventEnum)
                {
                    case EventEnum.NFeCCe:
                    case EventEnum.CTeCCe:
                        eventConfirmationModel.EventName = "Carta de correção";
                        eventConfirmationModel.EventValue = eventEnum.GetHashCode();
                        break;
                    case EventEnum.CTeCanc:
                    case EventEnum.NFeCanc:
                    case EventEnum.NFCeCanc:
                        eventConfirmationModel.EventName = "Cancelamento";
                        eventConfirmationModel.EventValue = eventEnum.GetHashCode();
                        break;
                    default:
                        eventConfirmationModel.EventName = eventEnum.GetDescription();
                        eventConfirmationModel.EventValue = eventEnum.GetHashCode();
                        break;
                }

                eventConfirmationModel.ProcessIds = processByEventTypeItem.Value.ToArray();
                // Every choice carries the same total, so each compares its process count against
                // all documents in scope.
                eventConfirmationModel.TotalDocuments = totalDocuments;
                eventsName.Add(eventConfirmationModel);

            }

            return PartialView("_ActionEventConfirmation", eventsName);
        }

        /// <summary>
        /// Takes process ids and a total, as produced per event type by ActionEvents, and returns
        /// the standard confirmation posting to ExecuteActionEventReprocess.
        /// </summary>
        public ActionResult ActionEventsSelected(long[] processIds, int totalDocuments)
        {
            ProcessManagerActionConfirmationModel model = new ProcessManagerActionConfirmationModel
            {
                ProcessIds = processIds,
                CountProcess = processIds.Length,
                CountTotal = totalDocuments,
                ConfirmationAction = "ProcessManager/ExecuteActionEventReprocess"
            };

            return PartialView("_ActionConfirmation", model);
        }

        /// <summary>
        /// Enqueues the given processes on the connector that serves the job's event thread, then
        /// logs the action.
        /// </summary>
        public JsonResult ExecuteActionReprocessB2B(long[] processIds, int logActionEnum, int jobId)
        {

            try
            {
                // Entry jobs are turned away with an information message, returned through the
                // success shape rather than as a validation error.
                if (IsEntryJob(jobId))
                    return JsonValidationSucess("Information", "É possível reprocessar somente B2B de Saída!");


                // Three session maps lead from the job to the remoting endpoint: job id to event
                // thread, thread to port, and port to instance control id. A missing key throws
                // and ends in the outer catch's generic error.
                int eventThread = ((Dictionary<int, int>)Session[SessionKeys.JobEventThreads])[jobId];
                int port = ((Dictionary<int, int>)Session[SessionKeys.RemotingPorts])[eventThread];
                long instanceControlId = ((Dictionary<int, long>)Session[SessionKeys.InstancesControlIdsByPort])[port];

                try
                {
                    IRemoting obj = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + RegConfig.Instance.GetConnectorAddress(instanceControlId) + ":" + port + "/RemotingImpl");

                    obj.EnqueueProcess(processIds.ToList(), false);

                }
                catch
                {
                    return JsonValidationError("Error", "Ocorreu um erro ao realizar a instancia do remoting!");
                }


                // ReprocessB2B is logged once per log document: each process id is mapped to its
                // document, so processes 5 and 6 of document 9 give one log entry for 9. Any other
                // action code is logged per process.
                if (logActionEnum == ActionEnum.ReprocessB2B.GetHashCode())
                {
                    List<long> journalIds = new List<long>();
                    foreach (var processId in processIds)
                        journalIds.Add(_logDocumentService.FindLogDocIDByProcessId(processId));

                    foreach (var logDocumentId in journalIds.Select(x => x).Distinct())
                        Helper.LogAction(logDocumentId, (ActionEnum)logActionEnum);
                }
                else
                {
                    foreach (var processId in processIds)
                        Helper.LogActionByProcessId(processId, (ActionEnum)logActionEnum);
                }


                return JsonValidationSucess("Information", "Ação realizada com sucesso!");
            }
            catch
            {
                return JsonValidationError("Error", "Ocorreu um erro ao realizar esta ação!");
            }
        }

        /// <summary>
        /// Confirmation endpoint of Authorization and Nullify. Reprocessing runs first; if it
        /// throws, nothing is logged and the generic error is returned.
        /// </summary>
        public JsonResult ExecuteActionReprocess(long[] processIds, int logActionEnum)
        {
            try
            {

                _logDocumentService.ReprocessProcess(processIds);


                // One log entry per process id, with the code received from the confirmation.
                foreach (var processId in processIds)
                    Helper.LogActionByProcessId(processId, (ActionEnum)logActionEnum);

                return JsonValidationSucess("Information", "Ação realizada com sucesso!");
            }
            catch
            {
                return JsonValidationError("Error", "Ocorreu um erro ao realizar esta ação!");
            }
        }

        /// <summary>
        /// Entry jobs reprocess through the log-document service directly; other jobs enqueue on
        /// the connector found through the same session maps as ExecuteActionReprocessB2B.
        /// </summary>
        public JsonResult ExecuteActionReprocessEventRejected(long[] processIds, int logActionEnum, int jobId)
        {
            try
            {
                if (IsEntryJob(jobId))
                {
                    _logDocumentService.ReprocessProcess(processIds);
                }
                else
                {
                    int eventThread = ((Dictionary<int, int>)Session[SessionKeys.JobEventThreads])[jobId];
                    int port = ((Dictionary<int, int>)Session[SessionKeys.RemotingPorts])[eventThread];
                    long instanceControlId = ((Dictionary<int, long>)Session[SessionKeys.InstancesControlIdsByPort])[port];

                    try
                    {
                        IRemoting obj = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + RegConfig.Instance.GetConnectorAddress(instanceControlId) + ":" + port + "/RemotingImpl");

                        obj.EnqueueProcess(processIds.ToList(), false);


                    }
                    catch
                    {
                        return JsonValidationError("Error", "Ocorreu um erro ao realizar a instancia do remoting!");
                    }
                }

                // Logged per process after either branch succeeds; a remoting failure returns
                // early without logging.
                foreach (var processId in processIds)
                    Helper.LogActionByProcessId(processId, (ActionEnum)logActionEnum);

                return JsonValidationSucess("Information", "Ação realizada com sucesso!");
            }
            catch
            {
                return JsonValidationError("Error", "Ocorreu um erro ao realizar esta ação!");
            }
        }

        /// <summary>
        /// Here processIds are log document ids, as collected by ActionCreatePedAjust. For each
        /// one, a ped-ajuste XML holding the document key is queued as a new Waiting process on the
        /// job's output connection, with the processor kind derived from the job's kind.
        /// </summary>
        public JsonResult ExecuteActionCreatePedAjust(long[] processIds, int logActionEnum, int jobId)
        {
            try
            {
                // The job is loaded once for all documents.
                TorrelioJobVO torrelioJob = _jobService.FindTorrelioJobByCode(jobId);

                foreach (long logDoc in processIds)
                {
                    LogDocumentVO logDocumentVO = _logDocumentService.FindLogDocumentById(logDoc);

                    // The key prefix is stripped, and the result is used both in the XML body and
                    // in the input file name.
                    string chaveAcesso = logDocumentVO.DocumentKey.RemoveDocumentKeyPrefix();
                    string xml = string.Format("<ajustar><chave>{0}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>", chaveAcesso);

                    var proc = new NewProcessVO()
                    {
                        ConnectionID = torrelioJob.TORRELIOLinkComponent.OutputConnection.id,
                        Document = xml,
                        InputFileName = string.Format("Sincronizacao_de_documentos_{0}-ped-ajuste.xml", chaveAcesso),
                        JobID = jobId,
                        LogDocId = logDoc,
                        ProcessorType = Helper.GetProcessorKindByJobKind((TorrelioJobType)torrelioJob.kind),
                        Status = NewProcessStatus.Waiting
                    };

                    // Processes are added one at a time; if a later document fails, those already
                    // added remain and no action is logged.
                    _processService.AddProcess(proc);
                }

                // Logged with LogAction, which takes log document ids as in
                // ExecuteActionReprocessB2B, matching what processIds holds here.
                foreach (var processId in processIds)
                    Helper.LogAction(processId, (ActionEnum)logActionEnum);

                return JsonValidationSucess("Information", "Ação realizada com sucesso!");
            }
            catch
            {
                return JsonValidationError("Error", "Ocorreu um erro ao realizar esta ação!");
            }
        }

        #endregion

        /// <summary>
        /// Returns the actions allowed for a job on the Processos tab, as a name dictionary for the
        /// page.
        /// </summary>
        public JsonResult GetActions(int jobId)
        {
            Dictionary<String, String> actions = new Dictionary<string, string>();

            UserEntityDTO user = Helper.GetCurrentUser();
            // Jobs come back as rows queried with a filter expression on ID; the first match
            // supplies PROFILEID, and the method expects at least one match.
            var jobs = Helper.GetJobs(true);
            var job = jobs.Select(String.Format("ID = {0}", jobId));
            // An empty or blank PROFILEID counts as 0.
            var profileId = !string.IsNullOrWhiteSpace(Convert.ToString(job[0]["PROFILEID"])) ? Convert.ToInt32(job[0]["PROFILEID"]) : 0;
            FieldsVO field = null;

            // A job with a profile takes its field permissions from that profile; otherwise the
            // current user's own config is used.
            if (profileId > 0)
            {
                UserComponent profile = Helper.GetProFile(profileId);
                field = profile.Config.Fields;
            }
            else
            {
                field = user.Config.Fields;
            }

            // Fills the dictionary with the actions those fields allow on the Processos tab.
            Helper.SetActions(field, actions, Helper.AbaMonitorEnum.Processos);

            return Json(actions, JsonRequestBehavior.AllowGet);
        }

        #region Supports

        /// <summary>
        /// Shared counting step of ActionAuthorization and ActionNullify: resolves process ids and
        /// builds the confirmation model for the given endpoint and action code.
        /// </summary>
        private ActionResult ExecuteActionCount(long[] documentIds, bool allSearch, string confirmationAction, int logActionEnum, string partialView, bool onlyEventError, params ProcessorEnum[] processType)
        {
            ProcessManagerFilterModel savedFilter = (ProcessManagerFilterModel)Helper.GetObjectInSession("ProcessManagerFilter") ?? new ProcessManagerFilterModel();

            // allSearch asks the service for all process ids matching the unpaged saved filter;
            // otherwise the ids come from the selected documents. Both filter by onlyEventError
            // and the processor kinds given.
            long[] processIds = allSearch
                ? _logDocumentService.FindAllProcessIdByFilter(TransformFilterToData(null, savedFilter), onlyEventError, processType)
                : _logDocumentService.FindAllProcessIdByDocumentId(documentIds, onlyEventError, processType);

            // For allSearch the total is the count stored by the last RefreshGrid search. E.g. 3
            // selected documents with 5 matching processes give CountTotal 3 and CountProcess 5.
            int documentsCount = allSearch ? (int)Helper.GetObjectInSession("ProcessManagerCountGrid") : documentIds.Count();

            ProcessManagerActionConfirmationModel model = new ProcessManagerActionConfirmationModel
            {
                ProcessIds = processIds,
                CountProcess = processIds.Length,
                CountTotal = documentsCount,
                ConfirmationAction = confirmationAction,
                LogActionEnum = logActionEnum
            };

            return PartialView(partialView, model);
        }

        /// <summary>
        /// Like ExecuteActionCount, but selected documents are resolved with
        /// FindAllProcessByDocumentId, which takes no onlyEventError, and an empty result adds a
        /// message that no B2B processes were found or an entry job was filtered.
        /// </summary>
        private ActionResult CountB2BProcesses(long[] documentIds, bool allSearch, string confirmationAction, int logActionEnum, string partialView, bool onlyEventError, params ProcessorEnum[] processType)
        {
            ProcessManagerFilterModel savedFilter = (ProcessManagerFilterModel)Helper.GetObjectInSession("ProcessManagerFilter") ?? new ProcessManagerFilterModel();

            long[] processIds = allSearch
                ? _logDocumentService.FindAllProcessIdByFilter(TransformFilterToData(null, savedFilter), onlyEventError, processType)
                : _logDocumentService.FindAllProcessByDocumentId(documentIds, processType);

            int documentsCount = allSearch ? (int)Helper.GetObjectInSession("ProcessManagerCountGrid") : documentIds.Count();

            var customMessage = string.Empty;
            if (processIds.Length == 0)
            {
                customMessage = "Não foram encontrados processos de B2B para os documentos selecionados ou foi selecionado um Job de Entrada no filtro.";
            }

            ProcessManagerActionConfirmationModel model = new ProcessManagerActionConfirmationModel
            {
                ProcessIds = processIds,
                CountProcess = processIds.Length,
                CountTotal = documentsCount,
                ConfirmationAction = confirmationAction,
                LogActionEnum = logActionEnum,
                CustomMessage = customMessage
            };

            return PartialView(partialView, model);
        }

      
        #endregion
        /// <summary>
        /// An entry job is one whose settings load as an entry job (TorrelioEntryJobVO).
        /// </summary>
        private bool IsEntryJob(int jobId)
        {
            // A null result or any other job type gives false.
            return Helper.GetJob(jobId) is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO;
        }

        /// <summary>
        /// A ped-ajuste is built from the document key (ExecuteActionCreatePedAjust), so only log documents
        /// that are found and carry a key are counted for it.
        /// </summary>
        private bool LogDocHasNoKeyEx(long logDocId)
        {
            LogDocumentVO logDocumentVO = _logDocumentService.FindLogDocumentById(logDocId);
            // A document not found is rejected by the null check before its key is read.
            return logDocumentVO != null && !string.IsNullOrWhiteSpace(logDocumentVO.DocumentKey.RemoveDocumentKeyPrefix());
        }

        /// <summary>
        /// Success and information replies share this shape: a key/message model serialized as JSON
        /// and allowed for GET.
        /// </summary>
        private JsonResult JsonValidationSucess(string key, string message)
        {
            return new JsonResult()
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new ProcessManagerJsonValidationModel<string, string>(key, message)
            };
        }

        /// <summary>
        /// Errors go through ModelState instead, and the reply is built from the model state by
        /// NewJsonValidation.
        /// </summary>
        private JsonResult JsonValidationError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return ModelState.NewJsonValidation();
        }
    }
}

/*
 * Serves a web page that lists events returned by the events service's manager queries in a
 * Telerik grid and lets the user reprocess selected ones. Index builds the page from the job list,
 * the remembered filter and the single Reprocess action, while GetJobsByJobType and GetStatus feed
 * the job and status combos as the job type changes. RefreshGrid turns the posted filter and grid
 * command into a service filter, keeps the total count and the filter in session, and fetches a
 * page only when the count is positive. Reprocess reads that stored filter, loads the chosen
 * events and splits them by job kind: outgoing ones are enqueued on remote executors reached
 * through .NET Remoting, and entry ones have their process reset to NotProcessed. The remoting
 * path relies on the session maps JobThreads, RemotingPorts and InstancesControlIdsByPort already
 * being filled, and the per-document success and error counts come back as one message.
 */
namespace eMonitor.Controllers
{
    #region References
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using System.Web.Mvc;
    using App_GlobalResources;
    using eMonitor.Helpers;
    using eMonitor.Models;
    using log4net;
    using JalvaTec.eForms.Remoting;
    using JalvaTec.eForms.Services.Business.Events;
    using JalvaTec.Services.Business.TorrelioJob;
    using JalvaTec.eForms.VO.Config;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.eForms.VO.Log;
    using JalvaTec.Services.Business;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Manager;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using JalvaTec.Util.Log;
    using Telerik.Web.Mvc;

    #endregion

    /// <summary>
    /// MVC controller whose actions share state only through the session (filter, grid count,
    /// thread and port maps) and through the static _command.
    /// </summary>
    public class UnauthorizedEventsController : AbstractController
    {
        #region Properties

        /// <summary>
        /// Being static, this value belongs to the controller type, not to a request, so every
        /// request and user overwrites the same slot each time RefreshGrid runs.
        /// </summary>
        private static GridCommand _command { get; set; }

        #endregion

        #region GridActions

        #region Index
        /// <summary>
        /// Builds the initial page model from the job list, the filter remembered by an earlier
        /// RefreshGrid, and the available grid actions.
        /// </summary>
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            // The same SelectList feeds both the model constructor and LoadFilter, so the filter's
            // UserJobs and the page's job list hold the same jobs.
            SelectList jobs = LoadJobs();
            UnauthorizedEventsFilterModel filter = LoadFilter(jobs);

            UnauthorizedEventsModel model = new UnauthorizedEventsModel(jobs)
            {
                Actions = LoadActions(),
                Filter = filter
            };
            return View(model);
        }
        #endregion

        #region GetJobsByJobType
        /// <summary>
        /// Returns the job combo items for a job type as JSON, using DataTable.Select filter
        /// expressions on the cached job table.
        /// </summary>
        public JsonResult GetJobsByJobType(int jobType)
        {
            DataTable jobs = Helper.GetJobs(true);
            // For -1 the expression drops the literal kinds 0, 2, 3 and 5 plus the four entry
            // kinds and keeps KIND = -1; for 6 it keeps only the four entry kinds; any other value
            // matches KIND exactly. Rows with SORTER = 0 pass every branch, and all results are
            // ordered by SORTER then NAME, so those rows come first. Column 0 becomes each item's
            // value and column 1 its text.
            SelectList lstJobs = new SelectList(jobs.Select(
            jobType == -1 ? string.Format("(KIND NOT IN ({0},{1},{2},{3},{4},{5},{6},{7})) OR KIND = -1 OR SORTER = 0", 0, 2, 3, 5, (int)TorrelioJobType.EntryNFe, (int)TorrelioJobType.EntryCTe, (int)TorrelioJobType.EntryMDFe, (int)TorrelioJobType.EntryCTeOS) : jobType == 6 ? string.Format("KIND IN ({0},{1},{2},{3}) OR SORTER = 0", (int)TorrelioJobType.EntryNFe, (int)TorrelioJobType.EntryCTe, (int)TorrelioJobType.EntryMDFe, (int)TorrelioJobType.EntryCTeOS) : string.Format("KIND = {0} OR SORTER = 0", jobType), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
            // AllowGet is required because the combo asks for this data with an HTTP GET, which
            // MVC refuses to answer with JSON otherwise.
            return new JsonResult { Data = lstJobs, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        #endregion

        #region GetStatus
        /// <summary>
        /// Returns the status combo items for the selected job type, or for the type of a specific
        /// job when one is chosen.
        /// </summary>
        public JsonResult GetStatus(int jobTypeId, int jobId)
        {
            // A chosen job overrides whatever job type the client sent, so the status list always
            // matches that job's own kind.
            if (jobId > 0)
            {
                ITorrelioJobService torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                var resultJob = torrelioJobService.FindSimpleJobById(jobId);
                // The hash code of the job's Kind is used as the numeric job type, which the
                // switch below casts back to TorrelioJobType.
                jobTypeId = resultJob.Kind.GetHashCode();
            }

            var statusJobGrid = new List<DocumentStatusModel>();

            // -1 and 6 are sentinels sent by the job type combo for "all outgoing" and "all
            // entry". They are checked before the enum cast because they may not be
            // TorrelioJobType members.
            if (jobTypeId == -1)
                statusJobGrid.AddRange(LoadAllStatusJobsOut());
            else if (jobTypeId == 6)
                statusJobGrid.AddRange(LoadAllStatusJobsEntry());
            else
            {
                // Each case returns a fixed list that begins with the All entry.
                switch ((TorrelioJobType)jobTypeId)
                {
                    case TorrelioJobType.NFe:
                        statusJobGrid.AddRange(LoadStatusNFeJob());
                        break;

                    case TorrelioJobType.CTe:
                        statusJobGrid.AddRange(LoadStatusCTeJob());
                        break;

                    case TorrelioJobType.MDFe:
                        statusJobGrid.AddRange(LoadStatusMDFeJob());
                        break;

                    case TorrelioJobType.EntryNFe:
                        statusJobGrid.AddRange(LoadStatusEntryNFeJob());
                        break;

                    case TorrelioJobType.EntryCTe:
                        statusJobGrid.AddRange(LoadStatusEntryCTeJob());
                        break;

                    // The EntryCTeOS kind is served by LoadStatusCTeOSJob, the only caller of that
                    // list.
                    case TorrelioJobType.EntryCTeOS:
                        statusJobGrid.AddRange(LoadStatusCTeOSJob());
                        break;

                    case TorrelioJobType.EntryMDFe:
                        statusJobGrid.AddRange(LoadStatusEntryMDFeJob());
                        break;

                    // Any kind without its own case, including values outside the enum, falls back
                    // to the full outgoing list.
                    default:
                        statusJobGrid.AddRange(LoadAllStatusJobsOut());
                        break;
                }
            }

            // Id becomes the option value the client posts back as StatusId, and Description
            // becomes the visible text.
            var statusList = new SelectList(statusJobGrid, "Id", "Description");
            return new JsonResult { Data = statusList, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        #endregion

        #region RefreshGrid
        /// <summary>
        /// Custom binding makes Telerik pass paging and sorting in the GridCommand and leave paging
        /// to this code, so Total must be the full count rather than the page size.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, UnauthorizedEventsFilterModel form)
        {
            try
            {
                _command = command;
                var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
                UnauthorizedEventsManagerFilterVO filter = TransformFilterToData(command, form);

                // A new count query runs only when the search button was pressed; paging or
                // sorting reuse the count cached in session, and 0 when nothing has been cached
                // yet. For example, a search that counts 250 rows stores 250, and a later move to
                // page 3 shows Total 250 without counting again.
                int totalCount = form.SearchButton ? eventService.CountAllEventsManager(filter) : Helper.GetSessionCountGrid("CountFromGrid") == null ? 0 : (int)Helper.GetSessionCountGrid("CountFromGrid");
                // The count is stored back on every call so the next paging request finds it.
                Helper.SetSessionCountGrid("CountFromGrid", totalCount);
                // This stored filter is what LoadFilter shows when Index is opened again and what
                // Reprocess uses to pick executor threads.
                Helper.SetPreviousFilter("UnauthorizedEventsFilterModel", form);

                // With a zero count the page query is skipped and an empty grid is returned.
                if (totalCount > 0)
                {
                    var eventsVO = eventService.FindAllEventsManager(filter);
                    var eventsModel = TransformVOToModel(eventsVO);

                    return View(new GridModel<UnauthorizedEventsGridModel>
                    {
                        Data = eventsModel,
                        Total = totalCount
                    });
                }
                else
                {
                    // The empty list still carries totalCount, which is zero on this branch.
                    return View(new GridModel<UnauthorizedEventsGridModel>
                    {
                        Data = new List<UnauthorizedEventsGridModel>(),
                        Total = totalCount
                    });
                }
            }
            catch
            {
                // Any failure in counting, fetching or converting shows as an empty grid with
                // Total 0; the exception is neither logged nor shown to the user.
                return View(new GridModel<UnauthorizedEventsGridModel>
                {
                    Data = new List<UnauthorizedEventsGridModel>(),
                    Total = 0
                });
            }
        }
        #endregion

        #endregion

        #region Actions

        #region Help
        /// <summary>
        /// Returns the help partial view with the system version read from RegConfig.
        /// </summary>
        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }
        #endregion

        #region Reprocess
        /// <summary>
        /// Reprocesses the events whose ids the grid sent and returns JSON with the success and
        /// error counts, or with ModelState errors.
        /// </summary>
        public JsonResult Reprocess(long[] documentIds, bool allSearch)
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            // The filter saved by RefreshGrid supplies the JobId that decides which executor
            // threads are validated; without one, a fresh filter with status All and JobId at its
            // default is used.
            UnauthorizedEventsFilterModel filterModel = (UnauthorizedEventsFilterModel)Helper.GetPreviousFilter("UnauthorizedEventsFilterModel");
            if (filterModel == null)
            {
                filterModel = new UnauthorizedEventsFilterModel(LoadJobs());
                filterModel.StatusId = (int)UnauthorizedEventsFilterStatus.All;
            }

            // Both counters are passed by ref to the two reprocess helpers, so the final message
            // sums outgoing and entry results.
            int succeeded = 0;
            int error = 0;

            try
            {
                List<UnauthorizedEventsForActionVO> events = FindAllEventsForActions(documentIds);
                // Events whose kind is not EntryNFe, EntryCTe or EntryMDFe go to the outgoing
                // path, so EntryCTeOS events land in this list.
                List<UnauthorizedEventsForActionVO> eventsOut = events.FindAll(x => x.JobKind != TorrelioJobType.EntryNFe
                                                                                    && x.JobKind != TorrelioJobType.EntryCTe
                                                                                    && x.JobKind != TorrelioJobType.EntryMDFe);

                // This condition is the exact negation of the one above, so each event falls into
                // one list and only one.
                List<UnauthorizedEventsForActionVO> eventsEntry = events.FindAll(x => x.JobKind == TorrelioJobType.EntryNFe
                                                                                    || x.JobKind == TorrelioJobType.EntryCTe
                                                                                    || x.JobKind == TorrelioJobType.EntryMDFe);

                // Each path runs only when its list has events, which keeps the remoting
                // validation from running when there are no outgoing events.
                if (eventsOut.Count > 0)
                    ReprocessOutJobs(eventsOut, filterModel, allSearch, ref succeeded, ref error);

                if (eventsEntry.Count > 0)
                    ReprocessEntryJobs(eventsEntry, filterModel, allSearch, ref succeeded, ref error);
            }
            catch (Exception ex)
            {
                // Exceptions that reach here, including ones rethrown by ReprocessOutJobs, are
                // written to the Windows event log under this source name before the default error
                // is returned.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsReprocessDefaultError);
            }

            // ModelState is invalid when ValidateRemoting rejected the executors; the counters
            // then stay untouched by the outgoing path and only the validation errors are
            // returned.
            if (!ModelState.IsValid)
                result = ModelState.JsonValidation();
            else
                result.Data = new { Information = string.Format("Documento(s) reprocessado(s) com sucesso: {0}. Documento(s) com erro: {1}", succeeded, error) };

            return result;
        }
        #endregion

        #endregion

        #region Methods

        #region LoadActions
        /// <summary>
        /// Builds the grid toolbar actions; Reprocess is the only one.
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            List<DocumentActionModel> actions = new List<DocumentActionModel>();
            // The true flag sets IsRequiredDocument, marking the action as needing selected rows,
            // and Url.Content resolves the app-relative path to the Reprocess action.
            actions.Add(GetAction("Reprocess", Language.UnauthorizedEventsActionsReprocess, Language.UnauthorizedEventsActionsReprocessTT, "icon-svg-file-reprocess", Url.Content("~/UnauthorizedEvents/Reprocess"), "action", true));

            return actions;
        }

        /// <summary>
        /// Copies its arguments one by one into a DocumentActionModel.
        /// </summary>
        private DocumentActionModel GetAction(string classAction, string title, string tooltip, string imageURL, string action, string type, bool requiredDocument)
        {
            return new DocumentActionModel
            {
                Class = classAction,
                Title = title,
                Tooltip = tooltip,
                ImageUrl = imageURL,
                Action = action,
                Type = type,
                IsRequiredDocument = requiredDocument
            };
        }
        #endregion

        #region LoadJobs
        /// <summary>
        /// Lists the jobs of the seven document kinds the page handles, as SelectList items with
        /// column 0 as value and column 1 as text.
        /// </summary>
        private SelectList LoadJobs()
        {
            DataTable jobs = Helper.GetJobs(true);
            // Unlike GetJobsByJobType, this expression has no SORTER = 0 clause and no sort
            // argument.
            return new SelectList(jobs.Select(string.Format("KIND IN ({0},{1},{2},{3},{4},{5},{6})",
                (int)TorrelioJobType.CTe, (int)TorrelioJobType.MDFe, (int)TorrelioJobType.NFe, (int)TorrelioJobType.EntryNFe, (int)TorrelioJobType.EntryCTe, (int)TorrelioJobType.EntryMDFe, (int)TorrelioJobType.EntryCTeOS)).ToList(), "ItemArray[0]", "ItemArray[1]");
        }
        #endregion

        #region LoadFilter
        /// <summary>
        /// Prepares the filter shown by Index: the one from the last RefreshGrid, or a fresh one
        /// set to status All.
        /// </summary>
        private UnauthorizedEventsFilterModel LoadFilter(SelectList jobs)
        {
            UnauthorizedEventsFilterModel filter = (UnauthorizedEventsFilterModel)Helper.GetPreviousFilter("UnauthorizedEventsFilterModel");

            if (filter == null)
            {
                filter = new UnauthorizedEventsFilterModel(jobs);
                filter.StatusId = (int)UnauthorizedEventsFilterStatus.All;
            }

            // The job type is reset on every load, so the page always opens on the -1 "all
            // outgoing" choice even when the stored filter held another type.
            filter.JobType = -1;

            // The current user's configuration supplies the permission flags applied below.
            FieldsVO fields = Helper.GetCurrentUser().Config.Fields;

            // A stored filter keeps the UserJobs it already had; only a filter without one gets
            // the freshly loaded jobs.
            if (filter.UserJobs == null)
                filter.UserJobs = jobs;

            // The four flags are overwritten on every load, so a change to the user's
            // configuration shows up on the next visit even with a stored filter.
            filter.AllowDisplayColumnFilterDest = fields.AllowDisplayColumnFilterDest;
            filter.AllowSearchERPControl = fields.AllowSearchThroughERPIdentifierField;
            filter.AllowReprocess = fields.AllowReprocess;
            filter.AllowReprocessEntry = fields.AllowReprocessEntry;

            return filter;
        }
        #endregion

        #region LoadAllStatusJobs
        /// <summary>
        /// Status list for the "all outgoing" choice and the fallback for unknown kinds; it merges
        /// the outgoing NF-e, CT-e and MDF-e statuses with some entry statuses.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadAllStatusJobsOut()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.DebitAcceptance, Description = "Aceite de débito" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.TransportChange, Description = "Alteração do Pagamento da Operação de Transporte" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.FuelCreditAppropriation, Description = "Apropriação de Crédito de Combustível" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CreditApropriationActivity, Description = "Apropriação de crédito atividade do adquirente" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.InterestedActorsForNfe, Description = "Ator Interessado NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.SchedulingActualizationDelivery, Description = "Atualização da Data de Previsão de Entrega" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CteCancellation, Description = "Cancelamento CTe/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancellationBindingCte, Description = "Cancelamento da Vinculação do Pagamento CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.EventCancel, Description = "Cancelamento de Evento" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NFeDeliveryReceiptCancellation, Description = "Cancelamento do Comprovante de Entrega NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CTEDeliveryReceiptCancellation, Description = "Cancelamento do Comprovante de Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancellationOfNfeDeliveryFailure, Description = "Cancelamento do Insucesso de Entrega da NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancellationOfTheCTEDeliveryFailureInsuccess, Description = "Cancelamento do Insucesso de Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NfeCancellationFromCancellationOfTypeOutNfe, Description = "Cancelamento NFe do Registro de Saída NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NfeCancellationFromCancellationOfTypeOutNfe, Description = "Cancelamento do Registro de Saída NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NfeCancellation, Description = "Cancelamento NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancelingTheProvisionOfTheServiceAtDisagreement, Description = "Cancelamento Prestação do Serviço em Desacordo CT-e/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.RequestFirstDeadlineExtensionNfeCancellation, Description = "Canc. de Ped. de Prorrogação Primeiro Prazo NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.RequestForPostponementOfTheSecondDeadlineNFeCancellation, Description = "Canc. de Ped. de Prorrogação Segundo Prazo NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.EventCancellationOfFinancialReconciliationNFe, Description = "Canc. do Evento de Conciliação Financeira NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CteCorrectionLetter, Description = "Carta de Correção CTe/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NfeCorrectionLetter, Description = "Carta de Correção NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NfeDeliveryReceipt, Description = "Comprovante de Entrega NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CTEDeliveryReceipt, Description = "Comprovante de Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.FinancialReconciliationNfe, Description = "Conciliação Financeira NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.TransportServiceConfirmation, Description = "Confirmação do Serviço de Transporte" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.EffectivePayment, Description = "Efetivo Pagamento" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MdfeClosure, Description = "Encerramento MDFe" },
                new DocumentStatusModel { Id = 69, Description = "Fornecimento Não Realizado com Pagamento Antecipado" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.ImportOnALCOrZFM, Description = "Importação em ALC/ZFM" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.DriverInclusionMDFe, Description = "Inclusão de Condutor MDFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MDFeInsertionsDFe, Description = "Inclusão de DFe MDFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.GtvInformation, Description = "Informações da GTV" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.NFeDeliveryFailureInsuccess, Description = "Insucesso na Entrega da NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CTeDeliveryFailureInsuccess, Description = "Insucesso na Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.TransportOperationPayment, Description = "Pagamento da Operação de Transporte" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.RequestFirstDeadlineExtensionNfe, Description = "Ped. de Prorrogação Primeiro Prazo NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.RequestForPostponementOfTheSecondDeadlineNFe, Description = "Ped. de Prorrogação Segundo Prazo NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.Perishability, Description = "Perecimento/Perda/Roubo/Furto Durante Transporte" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.DisagreementProvisionOfTheServiceCTeCTeOS, Description = "Prestação do Serviço em Desacordo CTe/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MultimodalRegisterCTe, Description = "Registros do Multimodal CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.OutgoingNfeRegistration, Description = "Registro de Saída NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.PresumedCreditRequest, Description = "Solicitação de Crédito Presumido" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.IbsCreditNfe, Description = "Transferência de Crédito CBS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.IbsCreditTransferNfe, Description = "Transferência de Crédito IBS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.BindingPaymentCTe, Description = "Vinculação do Pagamento CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.PaymentBindingNfe, Description = "Vinculação do Pagamento NFe-e" }
            };
        }

        /// <summary>
        /// Status list for the "all entry" choice (job type 6).
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadAllStatusJobsEntry()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancelingTheProvisionOfTheServiceAtDisagreement, Description = "Cancelamento Prestação do Serviço em Desacordo CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.AwarenessOfOperation, Description = "Ciência da Operação NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.ConfirmationOfOperationNfe, Description = "Confirmação da Operação NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.TransportServiceConfirmation, Description = "Confirmação do Serviço de Transporte" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.OperationDivestitureNfe, Description = "Desconhecimento da Operação NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.OperationNotPerformedNfe, Description = "Operação Não Realizada NFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.DisagreementProvisionOfTheServiceCTeCTeOS, Description = "Prestação do Serviço em Desacordo CTe/CTeOS" }
            };
        }

        /// <summary>
        /// Status list for CT-e jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusCTeJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CteCancellation, Description = "Cancelamento CTe/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancellationBindingCte, Description = "Cancelamento da Vinculação do Pagamento CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CteCorrectionLetter, Description = "Carta de Correção CTe/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CTEDeliveryReceiptCancellation, Description = "Cancelamento do Comprovante de Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancellationOfTheCTEDeliveryFailureInsuccess, Description = "Cancelamento do Insucesso de Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CancelingTheProvisionOfTheServiceAtDisagreement, Description = "Cancelamento Prestação do Serviço em Desacordo CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CTEDeliveryReceipt, Description = "Comprovante de Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.CTeDeliveryFailureInsuccess, Description = "Insucesso na Entrega do CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.DisagreementProvisionOfTheServiceCTeCTeOS, Description = "Prestação do Serviço em Desacordo CTe/CTeOS" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MultimodalRegisterCTe, Description = "Registros do Multimodal CT-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.BindingPaymentCTe, Description = "Vinculação do Pagamento CT-e" }
            };
        }

        /// <summary>
        /// Status list for MDF-e jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusMDFeJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.TransportChange, Description = "Alteração do Pagamento da Operação de Transporte" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MdfeCancellation, Description = "Cancelamento MDFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MdfeClosure, Description = "Encerramento MDFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.DriverInclusionMDFe, Description = "Inclusão de Condutor MDFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.MDFeInsertionsDFe, Description = "Inclusão de DFe MDFe" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.TransportOperationPayment, Description = "Pagamento da Operação de Transporte" }
            };
        }

        /// <summary>
        /// Status list for NF-e jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusNFeJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.InterestedActorsForNfe, Description = "Ator Interessado NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.SchedulingActualizationDelivery, Description =  "Atualização da Data de Previsão de Entrega" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.NfeCorrectionLetter, Description =  "Carta de Correção NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CancellationOfNfeDeliveryFailure, Description =  "Cancelamento do Insucesso de Entrega da NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.NFeDeliveryReceiptCancellation, Description =  "Cancelamento do Comprovante de Entrega NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.EventCancel, Description = "Cancelamento de Evento" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.NfeCancellation, Description =  "Cancelamento NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.NfeCancellationFromCancellationOfTypeOutNfe, Description = "Cancelamento NFe do Registro de Saída NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.RequestFirstDeadlineExtensionNfeCancellation, Description = "Canc. de Ped. de Prorrogação Primeiro Prazo NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.RequestForPostponementOfTheSecondDeadlineNFeCancellation, Description = "Canc. de Ped. de Prorrogação Segundo Prazo NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.EventCancellationOfFinancialReconciliationNFe, Description =  "Canc. do Evento de Conciliação Financeira NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.NfeDeliveryReceipt, Description =  "Comprovante de Entrega NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.TransportServiceConfirmation, Description = "Confirmação do Serviço de Transporte" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.FinancialReconciliationNfe, Description =  "Conciliação Financeira NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.EffectivePayment, Description = "Efetivo Pagamento" },
                new DocumentStatusModel { Id = 69, Description = "Fornecimento Não Realizado com Pagamento Antecipado" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.ImportOnALCOrZFM, Description = "Importação em ALC/ZFM" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.NFeDeliveryFailureInsuccess, Description = "Insucesso na Entrega da NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.RequestFirstDeadlineExtensionNfe, Description =  "Ped. de Prorrogação Primeiro Prazo NF-e" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.RequestForPostponementOfTheSecondDeadlineNFe, Description =  "Ped. de Prorrogação Segundo Prazo NF-e" },
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.Perishability, Description = "Perecimento/Perda/Roubo/Furto Durante Transporte" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.OutgoingNfeRegistration, Description = "Registro de Saída NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.PresumedCreditRequest, Description = "Solicitação de Crédito Presumido" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.IbsCreditNfe, Description = "Transferência de Crédito CBS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.IbsCreditTransferNfe, Description = "Transferência de Crédito IBS" }
            };
        }

        /// <summary>
        /// Status list for entry NF-e jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusEntryNFeJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.DebitAcceptance, Description = "Aceite de Débito" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.FuelCreditAppropriation, Description = "Apropriação de Crédito de Combustível" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CreditApropriationActivity, Description = "Apropriação de Crédito Atividade do Adquirente" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.EventCancel, Description = "Cancelamento de Evento" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.AwarenessOfOperation, Description = "Ciência da Operação NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.ConfirmationOfOperationNfe, Description = "Confirmação da Operação NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.OperationDivestitureNfe, Description = "Desconhecimento da Operação NFe" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.ItemImmobilization, Description = "Imobilização de Item" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.OperationNotPerformedNfe, Description = "Operação não Realizada NFe" },
                new DocumentStatusModel { Id = 72, Description = "Perecimento/Perda/Roubo/Furto Durante Transporte" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.PresumedCreditRequest, Description = "Solicitação de Crédito Presumido" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.IbsCreditNfe, Description = "Transferência de Crédito CBS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.IbsCreditTransferNfe, Description = "Transferência de Crédito IBS" }
            };
        }

        /// <summary>
        /// Status list for entry CT-e jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusEntryCTeJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.DisagreementProvisionOfTheServiceCTeCTeOS, Description = "Prestação do Serviço em Desacordo CTe/CTeOS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CancelingTheProvisionOfTheServiceAtDisagreement, Description = "Cancelamento Prestação do Serviço em Desacordo CT-e/CTeOS" }
            };
        }

        /// <summary>
        /// Status list for entry MDF-e jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusEntryMDFeJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.TransportServiceConfirmation, Description = "Confirmação do Serviço de Transporte" }
            };
        }

        /// <summary>
        /// Status list used for entry CT-e OS jobs.
        /// </summary>
        private IEnumerable<DocumentStatusModel> LoadStatusCTeOSJob()
        {
            return new[] {
                new DocumentStatusModel { Id = (int)UnauthorizedEventsFilterStatus.All, Description = "Todos" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CteCancellation, Description = "Cancelamento CTe/CTeOS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CancellationOfTheCTEDeliveryFailureInsuccess, Description = "Cancelamento do Insucesso de Entrega do CT-e/CTeOS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CancelingTheProvisionOfTheServiceAtDisagreement, Description = "Cancelamento Prestação do Serviço em Desacordo CT-e/CTeOS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CteCorrectionLetter, Description = "Carta de Correção CTe/CTeOS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.GtvInformation, Description = "Informações da GTV" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.CTeDeliveryFailureInsuccess, Description = "Insucesso na Entrega do CT-e/CTeOS" },
                new DocumentStatusModel { Id = (int) UnauthorizedEventsFilterStatus.DisagreementProvisionOfTheServiceCTeCTeOS, Description = "Prestação do Serviço em Desacordo CTe/CTeOS" }
            };
        }
        #endregion

        #region TransformFilterToData
        /// <summary>
        /// Maps the posted filter and the grid command into the service filter used by both the
        /// count query and the page query.
        /// </summary>
        private UnauthorizedEventsManagerFilterVO TransformFilterToData(GridCommand command, UnauthorizedEventsFilterModel filter)
        {
            // The start date is cut to midnight and the end date moved to 23:59:59 of its day, so
            // a one-day range covers that day's events from the first to the last second; the
            // AddHours(00) style calls add nothing.
            JalvaTec.eForms.Services.Business.Events.UnauthorizedEventsManagerFilterVO data = new JalvaTec.eForms.Services.Business.Events.UnauthorizedEventsManagerFilterVO
            {
                DocNumber = filter.DocumentNumber,
                Dest = filter.Dest,
                StartDate = filter.StartDate.Date.AddHours(00).AddMinutes(00).AddSeconds(00),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                JobId = filter.JobId,
                CNPJ = filter.CNPJ,
                Serie = filter.Serie,
                User = Helper.GetCurrentUser(),
                JobType = filter.JobType,
                ERPControl = filter.ERPControl,
                DocKey = filter.DocKey,
                Cstat = filter.Cstat,
                Status = filter.StatusId
            };

            // A null command leaves paging and sorting at the VO's defaults, so callers without a
            // grid command still get a filter.
            if (command != null)
            {
                data.PageSize = command.PageSize;
                data.CurrentPage = command.Page;
                // Each sorted column becomes a Member to "ASC" or "DESC" entry, for example a
                // descending sort on EventDate gives EventDate mapped to "DESC"; ToDictionary
                // throws if the same member appears twice.
                data.ListSorting = command.SortDescriptors.ToDictionary(
                    x => x.Member,
                    x => x.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC");
            }

            return data;
        }
        #endregion

        #region TransformVOToModel
        /// <summary>
        /// Converts service VOs into grid rows, zero-padding series to three digits and number to
        /// nine, so series "1" shows as "001" and number "4521" as "000004521".
        /// </summary>
        private List<UnauthorizedEventsGridModel> TransformVOToModel(List<UnauthorizedEventsManagerVO> eventsVO)
        {
            DataTable jobDT = Helper.GetJobs(true);
            // A null Serie or DocNumber makes PadLeft throw here, and RefreshGrid's catch then
            // shows an empty grid.
            return eventsVO.Select(x => new UnauthorizedEventsGridModel
            {
                EventId = x.EventId,
                LogDocId = x.LogDocId,
                Serie = x.Serie.PadLeft(3, '0'),
                DocNumber = x.DocNumber.PadLeft(9, '0'),
                DocumentStatus = x.DocumentStatus,
                EventDate = x.EventDate.ToString(),
                Sequence = x.Sequence,
                TypeEvent = x.TypeEvent,
                Rejection = x.Rejection
            }).ToList();
        }
        #endregion

        #region ReprocessOutJobs
        /// <summary>
        /// Enqueues outgoing events again on their remote executors, adding to the shared counters;
        /// nothing is counted when validation of the executors fails.
        /// </summary>
        private void ReprocessOutJobs(List<UnauthorizedEventsForActionVO> documents, UnauthorizedEventsFilterModel filter, bool allSearch, ref int succeeded, ref int error)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.eMonitor);

            try
            {
                // With a job chosen in the filter only that job's thread is checked; otherwise
                // every distinct thread of the documents is.
                var threadIds = GetExecutorsFromDocuments(documents, filter.JobId);

                IDictionary<int, IRemoting> clients;
                // The msgError passed is empty, so the formatted validation messages get an empty
                // fill-in.
                if (ValidateRemoting(threadIds, string.Empty, out clients))
                {
                    foreach (UnauthorizedEventsForActionVO document in documents)
                    {
                        logger.DebugFormat("Reprocessando documento (LogDocId: {0}). Usuário: {1}", document.LogodocID, HttpContext.User.Identity.Name);
                        // Each document has its own try block, so one failure is counted and the
                        // loop goes on with the rest.
                        try
                        {
                            int jobId = (int)document.JobId;
                            // The job-to-thread map comes from the session; a job missing from it
                            // throws KeyNotFoundException, which counts as an error.
                            int threadId = ((Dictionary<int, int>)Session[SessionKeys.JobThreads])[jobId];

                            // clients holds only the threads validated above, so a document whose
                            // thread was not validated throws here and is counted as an error.
                            // EnqueueProcess returning false counts as an error with no exception.
                            if (!clients[threadId].EnqueueProcess(document.ProcessId))
                            {
                                error++;
                                logger.DebugFormat("Não foi possivel reprocessado o documento (LogDocId: {0}).", document.LogodocID);
                            }
                            else
                            {
                                succeeded++;
                                logger.DebugFormat("Documento (LogDocId: {0}) reprocessado com sucesso.", document.LogodocID);
                                // The action is logged only after a successful enqueue.
                                Helper.LogAction(document.LogodocID, ActionEnum.Reprocess);
                            }
                        }
                        catch (Exception ex)
                        {
                            error++;
                            logger.ErrorFormat("Erro ao reprocessar o documento (LogDocId: {0}). Detalhes: {1}", document.LogodocID, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region ReprocessEntryJobs
        /// <summary>
        /// Resets entry events for processing by setting their process status to NotProcessed
        /// through the process service, with no remote executors involved.
        /// </summary>
        private void ReprocessEntryJobs(List<UnauthorizedEventsForActionVO> documents, UnauthorizedEventsFilterModel filter, bool allSearch, ref int succeeded, ref int error)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
            IProcessService processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

            foreach (UnauthorizedEventsForActionVO document in documents)
            {
                // This line logs the EventId although its text labels the value as LogDocId.
                logger.DebugFormat("Reprocessando documento (LogDocId: {0}). Usuário: {1}", document.EventId, HttpContext.User.Identity.Name);
                try
                {
                    // The event's ProcessId is passed as the lookup key; a null result makes the
                    // next line throw, which counts as an error for this document.
                    var process = GetProcessToReprocess(document.ProcessId);
                    // Success here means only that the status was updated; the actual processing
                    // happens later, outside this request.
                    processService.SetProcessStatus(process.ProcessID, NewProcessStatus.NotProcessed);

                    // The counter is incremented only after SetProcessStatus returns without
                    // throwing.
                    succeeded = succeeded + 1;
                    logger.DebugFormat("Documento (EventId: {0}) reprocessado com sucesso.", document.EventId);
                    Helper.LogAction(document.LogodocID, ActionEnum.Reprocess);
                }
                catch (Exception ex)
                {
                    error++;
                    logger.ErrorFormat("Erro ao reprocessar o documento (EventId: {0}). Detalhes: {1}", document.EventId, ex);
                }
            }
        }
        #endregion

        #region GetExecutorsFromDocuments
        /// <summary>
        /// Resolves the distinct executor thread ids to validate, using the session map from job id
        /// to thread id.
        /// </summary>
        private List<int> GetExecutorsFromDocuments(List<UnauthorizedEventsForActionVO> documents, int jobId)
        {
            List<int> threadIds = new List<int>();
            // When the filter names a job, only that job's thread is returned, whatever jobs the
            // documents belong to.
            if (jobId > 0)
            {
                threadIds.Add(((Dictionary<int, int>)Session[SessionKeys.JobThreads])[jobId]);
            }
            else
            {
                // Threads keep the order in which they first appear: documents of jobs 4, 7 and 4
                // mapped to threads 1, 2 and 1 give the list [1, 2].
                foreach (UnauthorizedEventsForActionVO document in documents)
                {
                    int threadId = ((Dictionary<int, int>)Session[SessionKeys.JobThreads])[(int)document.JobId];
                    if (!threadIds.Contains(threadId))
                        threadIds.Add(threadId);
                }
            }

            return threadIds;
        }
        #endregion

        #region FindAllEventsForActions
        /// <summary>
        /// Loads from the events service the events behind the selected document ids, with the job
        /// kind, job id and process id that reprocessing needs.
        /// </summary>
        private List<UnauthorizedEventsForActionVO> FindAllEventsForActions(long[] documentIds)
        {
            var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            var events = eventService.FindAllEventsForActions(documentIds);

            return events;
        }
        #endregion

        #region Validate, ValidateRemoting, BuildJson Methods

        /// <summary>
        /// Adds the error and returns false so callers can reject and leave with a single return
        /// statement.
        /// </summary>
        private bool AddModelStateError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return false;
        }

        /// <summary>
        /// Builds a Key/Msg JSON reply for a GET request.
        /// </summary>
        private JsonResult JsonValidationSucess(string key, string message)
        {
            return new JsonResult()
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { Key = key, Msg = message }
            };
        }

        /// <summary>
        /// Records the message in ModelState and returns every ModelState error as JSON through the
        /// JsonValidation extension.
        /// </summary>
        private JsonResult JsonValidationError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return ModelState.JsonValidation();
        }
        /// <summary>
        /// Builds a Key/Msg JSON reply whose key is always "error", without touching ModelState.
        /// </summary>
        private JsonResult JsonValidationError(string message)
        {
            return new JsonResult()
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { Key = "error", Msg = message }
            };
        }

        /// <summary>
        /// Checks that every thread has a reachable executor and returns, through clients, one
        /// remoting proxy per thread id. It returns false after adding ModelState errors on the
        /// first thread id of -1, the first port of -1, or the first proxy that is null or fails
        /// Start.
        /// </summary>
        private bool ValidateRemoting(List<int> threadIds, string msgError, out IDictionary<int, IRemoting> clients)
        {
            clients = new Dictionary<int, IRemoting>();
            // Proxies are cached by port, so threads that share a port share one proxy and each
            // server is started only once.
            IDictionary<int, IRemoting> serversTCP = new Dictionary<int, IRemoting>();

            foreach (int id in threadIds)
            {
                // A thread id of -1 means no executor, and validation stops at the first one; the
                // second message is added only when more than one thread was being checked.
                if (id == -1)
                {
                    ModelState.AddModelError(string.Empty, string.Format(Language.ProcessedDocumentsValidateActionError_001, msgError));
                    if (threadIds.Count > 1)
                        ModelState.AddModelError(string.Empty, string.Format(Language.ProcessedDocumentsValidateActionError_002, msgError));

                    return false;
                }
                else
                {
                    // The port map comes from the session; a thread missing from it throws
                    // KeyNotFoundException, which ends up in the caller's exception handling.
                    int port = ((Dictionary<int, int>)Session[SessionKeys.RemotingPorts])[id];

                    // A port of -1 fails validation just as an unassigned thread does.
                    if (port == -1)
                        return AddModelStateError(string.Empty, Language.ProcessedDocumentsReprocessActionMsg_006);

                    if (!serversTCP.ContainsKey(port))
                    {
                        // The port leads to the instance control id, and that id leads to the
                        // connector host address in RegConfig.
                        long instanceControlId = ((Dictionary<int, long>)Session[SessionKeys.InstancesControlIdsByPort])[port];
                        serversTCP[port] = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + RegConfig.Instance.GetConnectorAddress(instanceControlId) + ":" + port + "/RemotingImpl");
                    }

                    clients[id] = serversTCP[port];
                }
            }

            // Servers are contacted only after every thread has been mapped, so a bad thread id
            // fails before any remote call is made.
            foreach (IRemoting remoting in serversTCP.Values)
            {
                if (remoting == null)
                    return AddModelStateError(string.Empty, string.Format(Language.ProcessedDocumentsValidateActionError_005, msgError));

                try
                {
                    // Start is the first remote call on each proxy; any exception from it is
                    // turned into validation error 005.
                    remoting.Start();
                }
                catch
                {
                    return AddModelStateError(string.Empty, string.Format(Language.ProcessedDocumentsValidateActionError_005, msgError));
                }
            }

            // Reached only when every thread has a port and every distinct server accepted Start.
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Fetches from the process service the process to reset, using the id the caller passes,
        /// which is an event's ProcessId.
        /// </summary>
        private NewProcessVO GetProcessToReprocess(long logDocId)
        {
            IProcessService processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var process = processService.GetProcess(logDocId);
            return process;
        }
    }
}

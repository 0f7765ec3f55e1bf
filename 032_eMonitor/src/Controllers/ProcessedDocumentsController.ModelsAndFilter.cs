/*
 * Turns data-layer document records into grid rows, and the user's filter plus grid command into a
 * query object. It also builds the document action menu, fills the job dropdowns and restores the
 * saved filter. TransformVOToModel reads the job table once and passes it to GetLastManifestation
 * for every row; that method finds the row's job and its output connection to pick a manifestation
 * badge. TransformFilterToData widens the filter dates to whole days and copies paging and sorting
 * from the grid command when there is one. LoadFilter resets the job type to -1, which
 * LoadJobs(long) answers with the full job list.
 */
namespace eMonitor.Controllers
{
    using eMonitor.App_GlobalResources;
    using eMonitor.Helpers;
    using eMonitor.Helpers.Actions;
    using eMonitor.Models;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Web.Mvc;
    using System.Web.UI.WebControls;
    using System.Xml.Schema;
    using JalvaTec.eForms.DataServices.Extensions.Helper;
    using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
    using JalvaTec.eForms.VO.Connection.OutputConnection;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using TORRELIO.eForms.CstatHelper;
    using Telerik.Web.Mvc;
    using Telerik.Web.Mvc.UI;

    public partial class ProcessedDocumentsController : AbstractController
    {
        #region TransformVOToModel
        

        /// <summary>
        /// Transforma a List<ProcessedDocumentsVO> para List<ProcessedDocumentsGridModel>
        /// </summary>
        /// <param name="documentsVO"></param>
        /// <returns></returns>
        private List<ProcessedDocumentsGridModel> TransformVOToModel(List<LogDocumentManagerVO> documentsVO)
        {
            // The job table is read once here and shared by every row's GetLastManifestation call,
            // so the jobs are not fetched again for each document.
            var dtJobs = Helper.GetJobs(true);

            // Rows keep the input order, and an empty input gives an empty list; each row is built
            // independently from one record.
            var lista = documentsVO.Select(x =>
            {
                var documentGrid = new ProcessedDocumentsGridModel()
                {
                    DocumentId = x.DocumentId,
                    Serie = x.Serie.PadLeft(3, '0'), 
                    DocNumber = x.DocNumber.PadLeft(9, '0'), 
                    DocKey = x.DocKey.EnsureDocumentKeyPrefix(),
                    Dest = x.Dest,
                    TypeEmission = x.TypeEmission,
                    EmissionDate = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.EmissionDate, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    Status = x.Status,
                    Cold = x.Cold,
                    LastEventStatus = x.LastEventStatus,
                    Printed = x.Printed,
                    RowColor = x.GetRowColor().IsKnownColor ? x.GetRowColor().ToKnownColor().ToString() : x.GetRowColor().Name,
                    IsBold = false,
                    TotalValue = !string.IsNullOrWhiteSpace(x.TotalValue) ? (double?)Convert.ToDouble(x.TotalValue) : null,
                    TotalValueDFe = !string.IsNullOrWhiteSpace(x.TotalValueDFe) ? (double?)Convert.ToDouble(x.TotalValueDFe) : null,
                    DPECEPEC = this.GetDepecStatus(x.DPECEPEC),
                    LastInteraction = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.LastInteraction, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    LastRejection = x.LastRejection,
                    ErpControl = x.ErpControl,
                    XPed = x.XPed,
                    EmitCNPJ = x.EmitCNPJ,
                    DestName = x.DestName,
                    StatusURL = !IsFinalStatus(x.Kind) ? FindCstatUrl(x.LastRejectionCode, x.DocModel) : null
                };

                // The row is filled in first so this call can add Manifestation and
                // ManifestationTitle to the object it has just built.
                GetLastManifestation(documentGrid, x, dtJobs);

                return documentGrid;
            }).ToList();

            return lista;
        }

        /// <summary>
        /// Sets the row's manifestation CSS class and title. "status_blocked" is used when no
        /// output connection is found for the document's job. Otherwise the class follows the
        /// document's last manifestation event.
        /// </summary>
        private void GetLastManifestation(ProcessedDocumentsGridModel documentGrid, LogDocumentManagerVO document, DataTable jobs)
        {
            // Zero means no connection was found; it stays zero when no job row matches.
            var connId = 0L;
            // Filters the shared job table to the row whose ID is the document's JobId and whose
            // KIND is 1, then takes that row's OUTPUTID.
            var drJob = jobs.Select("ID = " + document.JobId.ToString() + " AND KIND = 1").FirstOrDefault();
            if (drJob != null)
                connId = Convert.ToInt64(drJob["OUTPUTID"]);

            // The method does not return here. If GetConnection(0) below gives back a connection,
            // the switch replaces these values.
            if (connId == 0)
            {
                documentGrid.Manifestation = "status_blocked";
                documentGrid.ManifestationTitle = "Não suportado";
            }

            // The result is cast straight to NfeConnectionVO, so a connection of another runtime
            // type makes the cast throw.
            var conn = (NfeConnectionVO)Helper.GetConnection(connId);

            // With no connection the row shows the blocked badge, whatever its last manifestation
            // is.
            if (conn == null)
            {
                documentGrid.Manifestation = "status_blocked";
                documentGrid.ManifestationTitle = "Não suportado";
            }
            else
            {
                // Four manifestation events map to green, red, orange and yellow, each titled with
                // the description of the matching LogDocumentStatusEnum value. EventEnum.Unknown
                // and every other event fall to gray with the title "Nenhum".
                switch (document.LastManifestation)
                {
                    case EventEnum.NFeOperationConfirm:
                        documentGrid.Manifestation = "status_green";
                        documentGrid.ManifestationTitle = LogDocumentStatusEnum.OperationConfirm.GetDescription();
                        break;
                    case EventEnum.NFeOperationNotConfirmed:
                        documentGrid.Manifestation = "status_red";
                        documentGrid.ManifestationTitle = LogDocumentStatusEnum.OperationNotConfirmed.GetDescription();
                        break;
                    case EventEnum.NFeOperationKnowledge:
                        documentGrid.Manifestation = "status_orange";
                        documentGrid.ManifestationTitle = LogDocumentStatusEnum.OperationKnowledge.GetDescription();
                        break;
                    case EventEnum.NFeOperationUnknown:
                        documentGrid.Manifestation = "status_yellow";
                        documentGrid.ManifestationTitle = LogDocumentStatusEnum.OperationUnknown.GetDescription();
                        break;
                    case EventEnum.Unknown:
                    default:
                        documentGrid.Manifestation = "status_gray";
                        documentGrid.ManifestationTitle = "Nenhum";
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a contingency status to the icon key shown in the DPECEPEC column. DPECCreated and
        /// EPECCreated give "stop". EPECPendingSync and EPECAuthorized give "true".
        /// ContingencyInProcess and DPECAuthorized give "warningsymbol". Both rejections give
        /// "errorsymbol". All other statuses give "false".
        /// </summary>
        private string GetDepecStatus(LogDocumentStatusEnum logDocumentStatusEnum) 
        {
            switch (logDocumentStatusEnum)
            {
                case LogDocumentStatusEnum.DPECCreated:
                    return "stop";
                case LogDocumentStatusEnum.EPECPendingSync:
                    return "true";
                case LogDocumentStatusEnum.ContingencyInProcess:
                    return "warningsymbol";
                case LogDocumentStatusEnum.DPECRejected:
                    return "errorsymbol";
                case LogDocumentStatusEnum.EPECCreated:
                    return "stop";
                case LogDocumentStatusEnum.EPECAuthorized:
                    return "true";
                case LogDocumentStatusEnum.DPECAuthorized:
                    return "warningsymbol";
                case LogDocumentStatusEnum.EPECRejected:
                    return "errorsymbol";
                case LogDocumentStatusEnum.PrintedInDPEC:
                case LogDocumentStatusEnum.DPECAborted:
                case LogDocumentStatusEnum.PrintedInEPEC:
                // The three printed or aborted statuses are listed only for clarity; they share
                // the default result "false".
                default:
                    return "false";
            }
        }
        #endregion

        #region TransformFilterToData

        /// <summary>
        /// Transforma o FilterModel para um VO de Acesso a Dados
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private ProcessManagerFilterVO TransformFilterToData(GridCommand command, DocumentsFilterModel filter)
        {
            var data = new ProcessManagerFilterVO()
            {
                DocNumber = filter.DocumentNumber,
                Dest = filter.Dest,
                JobId = filter.JobId,
                Serie = filter.Serie,
                User = Helper.GetCurrentUser(),
                Status = filter.StatusId,
                StartDate = filter.StartDate.Date.AddHours(00).AddMinutes(00).AddSeconds(00),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                UseEmissionDate = filter.UseEmissionDate,
                CNPJ = filter.CNPJ,
                UseFilterDate = (string.IsNullOrEmpty(filter.DocumentNumber + filter.Serie + filter.CNPJ) || filter.UseDateFilter),
                OnlyCurrentStatus = filter.OnlyCurrentStatus,
                JobType = filter.JobType,
                ERPControl = filter.ERPControl,
                StartingValue = !string.IsNullOrWhiteSpace(filter.StartingValue) ? (double?)Convert.ToDouble(filter.StartingValue) : null,
                EndingValue = !string.IsNullOrWhiteSpace(filter.EndingValue) ? (double?)Convert.ToDouble(filter.EndingValue) : null,
                DocKey = filter.DocKey,
                XPed = filter.XPed,
                KeyList = filter.ListKey,
                DestName = filter.DestName
            };

            // With no grid command, PageSize, CurrentPage and ListSorting keep whatever defaults
            // ProcessManagerFilterVO gives them.
            if (command != null)
            {
                data.PageSize = command.PageSize;
                data.CurrentPage = command.Page;
                // Builds a map from each sorted column to "ASC" or "DESC". ToDictionary throws if
                // the same column appears in two sort descriptors.
                data.ListSorting = command.SortDescriptors.ToDictionary(x => x.Member, x => (x.SortDirection == System.ComponentModel.ListSortDirection.Ascending) ? "ASC" : "DESC");
            }

            return data;
        }

        /// <summary>
        /// Derives a period from a list of document keys, one key per line. Characters 2–3 are read
        /// as a two-digit year counted from 2000, and characters 4–5 as the month. For example, a
        /// key with "2403" at those positions gives March 2024, so minDate is 2024-03-01 00:00:00
        /// and maxDate is 2024-03-31 23:59:59. Lines shorter than 44 characters are skipped; when
        /// no line is left, the given period (startDate to endDate) is kept.
        /// </summary>
        private (DateTime minDate, DateTime maxDate) CalculateDateRange(string keyList, DateTime startDate, DateTime endDate)
        {
            // These sentinels guarantee that the first valid key replaces both the minimum and the
            // maximum; the check below relies on minYear still being int.MaxValue when no key was
            // read.
            int minYear = int.MaxValue, minMonth = int.MaxValue, maxYear = int.MinValue, maxMonth = int.MinValue;

            if (!string.IsNullOrWhiteSpace(keyList))
            {
                // Splitting on both '\r' and '\n' with empty entries removed means CRLF line ends
                // add no blank lines.
                var keys = keyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var key in keys)
                {
                    // Lines under 44 characters are skipped without error. Longer lines are still
                    // read, using only characters 2–5.
                    if (key.Length >= 44)
                    {
                        var yearText = key.Substring(2, 2);
                        var monthText = key.Substring(4, 2);

                        // A single key with non-digit year or month characters aborts the whole
                        // calculation, even if the other keys are valid. The month is not
                        // range-checked here; a value outside 1–12 makes the DateTime constructors
                        // below throw.
                        if (!int.TryParse(yearText, out int year) || !int.TryParse(monthText, out int month))
                            throw new FormatException("Os valores de ano ou mês são inválidos.");

                        year += 2000;

                        // Order is by year first, then month, so 2312 (December 2023) counts as
                        // earlier than 2401 (January 2024). The minimum and maximum are tracked
                        // separately, and one key can set both.
                        if (year < minYear || (year == minYear && month < minMonth))
                        {
                            minYear = year;
                            minMonth = month;
                        }
                        if (year > maxYear || (year == maxYear && month > maxMonth))
                        {
                            maxYear = year;
                            maxMonth = month;
                        }
                    }
                }
            }

            // No key of 44 characters was read, so the keys give no period.
            if (minYear == int.MaxValue)
                return (startDate, endDate);

            // The lower bound is midnight on the first day of the earliest month.
            var minDate = new DateTime(minYear, minMonth, 1);

            // Calcula o último dia do mês máximo
            var maxDate = new DateTime(maxYear, maxMonth, 1)
                .AddMonths(1)
                .AddDays(-1)
                .AddHours(23)
                .AddMinutes(59)
                .AddSeconds(59);

            // Both bounds come only from the keys; startDate and endDate are ignored as soon as
            // one key was read.
            return (minDate, maxDate);
        }

        #endregion

        #region LoadActions

    



        /// <summary>
        /// Carrega o menu de ações
        /// </summary>
        /// <returns></returns>
        private List<DocumentActionModel> LoadActions()
        {
            // Convert.ToBoolean turns a missing session value into false, so offline mode is off
            // unless the flag was set; in offline mode the menu is empty.
            if (Convert.ToBoolean(Session[SessionKeys.IsWorkingOffline]))
            {
                return new List<DocumentActionModel>();
            }

            // The order of the Add calls is the order the actions appear in the menu.
            var actions = new List<DocumentActionModel>();
            // The last argument sets IsRequiredDocument. It is false for ReprintLog, CCe, Nullify,
            // Requests, Insuccess and CancelInsuccess, and true for the other eleven actions.
            var printAction = this.GetAction(MonitorActionConstants.ProcessedDocumentsPrint, Language.ProcessedDocumentsActionsPrint,
                                        Language.ProcessedDocumentsActionsPrintTT, "icon-svg-print", Url.Content("~/ProcessedDocuments/Print"),
                                        "content", true);

            // When this session flag is set, Print is sent to PrintCold instead. Type is set to
            // "content" again, the value it already had.
            if (Convert.ToBoolean(Session[SessionKeys.ColdWebServicePrint]))
            {
                printAction.Action = Url.Content("~/ProcessedDocuments/PrintCold");
                printAction.Type = "content";
            }

            actions.Add(printAction);

            // Abort and SearchDestEvents are the only actions given the type "action"; all others
            // use "content".
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsAbort, Language.ProcessedDocumentsActionsAbort,
                                        Language.ProcessedDocumentsActionsAbortTT, "icon-svg-file-cancel",
                                        Url.Content("~/ProcessedDocuments/Abort"), "action", true));
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsReprocess, Language.ProcessedDocumentsActionsReprocess,
                                        Language.ProcessedDocumentsActionsReprocessTT, "icon-svg-file-reprocess",
                                        Url.Content("~/ProcessedDocuments/ReprocessOptionDialog"), "content", true));
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsDownload, Language.ProcessedDocumentsActionsDownload,
                                        Language.ProcessedDocumentsActionsDownloadTT, "icon-svg-file-download",
                                        Url.Content("~/ProcessedDocuments/GetFile"), "content", true));
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsReprintLog, Language.ProcessedDocumentsActionsReprintLog,
                                        Language.ProcessedDocumentsActionsReprintLogTT, "icon-svg-file-csv", Url.Content("~/ProcessedDocuments/ReprintLog"),
                                        "content", false));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsSearchDestEvents,
                                                    Language.ProcessedDocumentsActionsSearchDestEvents,
                                                    Language.ProcessedDocumentsActionsSearchDestEventsTT,
                                                    "icon-svg-file-cloud-download",
                                                    Url.Content("~/ProcessedDocuments/SearchDestEvents"),
                                                    "action", true));
            // The creation actions here reuse one localized string for both title and tooltip, and
            // most of them share the "icon-svg-file-add" icon.
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsCCeAction,
                                                    Language.CreateCCe,
                                                    Language.CreateCCe,
                                                    "icon-svg-file-add",
                                                    Url.Content("~/ProcessedDocuments/CreateCCe"),
                                                    "content", false));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsInterestedActorAction,
                                                    Language.CreateInterestedActor,
                                                    Language.CreateInterestedActor,
                                                    "icon-svg-file-add",
                                                    Url.Content("~/ProcessedDocuments/CreateInterestedActor"),
                                                    "content", true));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsRequestOfExtension,
                                                    Language.CreateRequestOfExtension,
                                                    Language.CreateRequestOfExtension,
                                                    "icon-svg-file-add",
                                                    Url.Content("~/ProcessedDocuments/CreateRequestOfExtension"),
                                                    "content", true));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsRequestOfExtensionCancel,
                                                    Language.CreateRequestOfExtensionCancel,
                                                    Language.CreateRequestOfExtensionCancel,
                                                    "icon-svg-file-add",
                                                    Url.Content("~/ProcessedDocuments/CreateRequestOfExtensionCancel"),
                                                    "content", true));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsCancelAction,
                                                    Language.CreateCancel,
                                                    Language.CreateCancel,
                                                    "icon-svg-file-add",
                                                    Url.Content("~/ProcessedDocuments/CreateCancel"),
                                                    "content", true));
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsNullify, Language.ProcessedDocumentsActionsNullify,
                                        Language.ProcessedDocumentsActionsNullifyTT, "icon-svg-file-cancel",
                                        Url.Content("~/ProcessedDocuments/CreateNullify"), "content", false));
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsExport, Language.ProcessedDocumentsActionsExport,
                                        Language.ProcessedDocumentsActionsExportTT, "icon-svg-file-upload",
                                        Url.Content("~/ProcessedDocuments/ExportCSV"), "content", true));
            actions.Add(this.GetAction(MonitorActionConstants.ProcessedDocumentsRequests, Language.ProcessedDocumentsActionRequests,
                                        Language.ProcessedDocumentsActionRequestsTT, "icon-svg-file-upload",
                                        Url.Content("~/ProcessedDocuments/Requests"), "content", false));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsInsuccess,
                                                   Language.CreateInsuccess,
                                                   Language.CreateInsuccess,
                                                   "icon-svg-file-add",
                                                   Url.Content("~/ProcessedDocuments/CreateInsuccess"),
                                                   "content", false));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsCancelInsuccess,
                                                   Language.CreateCancelInsuccess,
                                                   Language.CreateCancelInsuccess,
                                                   "icon-svg-file-add",
                                                   Url.Content("~/ProcessedDocuments/CreateCancelInsuccess"),
                                                   "content", false));
            actions.Add(GetAction(MonitorActionConstants.ProcessedDocumentsFinancialEvents,
                                                   Language.CreateFinancialEvents,
                                                   Language.CreateFinancialEvents,
                                                   "icon-svg-file-add",
                                                   Url.Content("~/ProcessedDocuments/CreateFinancialEvents"),
                                                   "content", true));
            // The list holds 17 actions whenever the session is not offline.
            return actions;
        }

   

        /// <summary>
        /// Obtém uma ação do grid
        /// </summary>
        /// <param name="classAction"></param>
        /// <param name="title"></param>
        /// <param name="tooltip"></param>
        /// <param name="imageURL"></param>
        /// <param name="action"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DocumentActionModel GetAction(string classAction, string title, string tooltip, string imageURL, string action, string type, bool requiredDocument)
        {
            // Each argument is copied to one property with no checks.
            return new DocumentActionModel()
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

        #region LoadCombos
        
        /// <summary>
        /// Carrega a lista de tipos de jobs
        /// </summary>
        /// <returns></returns>
        private SelectList LoadJobs()
        {
            // Job rows come from Helper.GetJobs(true); the filters and sort below use its ID,
            // KIND, SORTER and NAME columns.
            var jobs = Helper.GetJobs(true);

            try
            {
                // Keeps every job kind except the four importer types and sorts by SORTER, then
                // NAME. "ItemArray[0]" and "ItemArray[1]" tell SelectList to use each row's first
                // column as the value and its second as the text.
                return new SelectList(jobs.Select(string.Format("KIND <> {0} AND KIND <> {1} AND KIND <> {2} AND KIND <> {3}",
                    (int)JalvaTec.eForms.VO.Job.TorrelioJobType.ImportadorSAT, (int)JalvaTec.eForms.VO.Job.TorrelioJobType.ImportadorSPED,
                    (int)JalvaTec.eForms.VO.Job.TorrelioJobType.ImportadorNFCOM, (int)JalvaTec.eForms.VO.Job.TorrelioJobType.ImportadorBPETSS), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
            }
            catch
            {
                // Any failure while filtering or building the list gives null instead of an
                // exception, so callers must handle a null SelectList.
                return null;
            }
        }

        private SelectList LoadNFeJobs()
        {
            var jobs = Helper.GetJobs(true);

            try
            {
                // Same as LoadJobs but keeps only NFe jobs; a failure likewise gives null.
                return new SelectList(jobs.Select(string.Format("KIND = {0}", (int)JalvaTec.eForms.VO.Job.TorrelioJobType.NFe), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Carrega a lista de tipos de jobs baseado no tipo de job
        /// </summary>
        /// <returns></returns>
        private SelectList LoadJobs(long selectedJobType)
        {
            // A negative job type means no type was chosen, and the unfiltered list is returned.
            // LoadFilter's -1 follows this path.
            if (selectedJobType < 0)
                return LoadJobs();

            var jobs = Helper.GetJobs(true);

            // Unlike the parameterless overload, this has no try/catch, so a failed select reaches
            // the caller. An unknown kind gives an empty list, not null.
            return new SelectList(jobs.Select(string.Format("KIND = {0}",
                selectedJobType), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
        }
        #endregion

        #region LoadFilter



        /// <summary>
        /// Carrega o filtro previamente preenchido e o armazena novamente na sessão
        /// </summary>
        /// <returns></returns>
        private DocumentsFilterModel LoadFilter(SelectList jobs)
        {
            // A filter saved earlier is reused. Only when none exists is a new one built, with the
            // status preset to Printed (sent to print).
            var filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel");

            // The Printed preset applies only to a newly built filter; a saved filter keeps its
            // own status.
            if (filter == null)
            {
                filter = new DocumentsFilterModel(jobs);
                filter.StatusId = (int)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Printed;
            }

            // Job type is reset on every load, saved filter or not, so the dropdown starts with
            // all job kinds.
            filter.JobType = -1;

            // A saved filter that already has a job list keeps it; the jobs passed in fill it only
            // when it is empty.
            if (filter.UserJobs == null)
                filter.UserJobs = jobs;

            // The chained assignment gives the same user setting to ViewBag.Dest and to the
            // filter.
            ViewBag.Dest = filter.AllowDisplayColumnFilterDest = Helper.GetCurrentUser().Config.Fields.AllowDisplayColumnFilterDest;
            // These three column flags go only to ViewBag, not to the filter.
            ViewBag.LastRejection = Helper.GetCurrentUser().Config.Fields.AllowDisplayColumnLastRejectionOfTheDocument;
            ViewBag.ErpControl = Helper.GetCurrentUser().Config.Fields.AllowDisplayErpControlColumn;
            ViewBag.EmitCNPJ = Helper.GetCurrentUser().Config.Fields.AllowDisplayEmitCNPJColumn;
            filter.AllowSearchERPControl = Helper.GetCurrentUser().Config.Fields.AllowSearchThroughERPIdentifierField;
            // The printer requirement comes from the global settings, not from the current user's
            // configuration.
            filter.RequirePrinterSelection = JalvaTec.Services.Util.GeneralSettings.Instance.GeneralSettingsConfig.RequirePrinterSelection;

            filter.AllowDisplayPrinterOnlyLinkedUser = Helper.GetCurrentUser().Config.Fields.AllowDisplayPrinterOnlyLinkedUser;

            return filter;
        }
        #endregion
    }
}

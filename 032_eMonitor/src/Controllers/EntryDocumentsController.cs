/*
 * Serves the monitor screen for entry documents: the page, its Telerik grid, a per-document detail
 * view with its message and action history, and JSON that tells the client which columns and
 * actions to show for a job. The page reuses the last filter saved in session, and each grid
 * refresh reads a count and a page of documents from the entry-documents service. The grid total,
 * the filter, the last query and the detail messages are kept in session between requests. Detail
 * and FilterEvents write the message list that the messages grid later reads through
 * GridDetailMessageAjaxBind. Column and action visibility come from the job's profile settings, or
 * from the current user's settings when the job has no profile.
 */
using eMonitor.Helpers;
using eMonitor.Helpers.Actions;
using eMonitor.Models;
using Microsoft.IdentityModel.Tokens;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.eForms.CstatHelper;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {

        /// <summary>
        /// Static, so one value is shared by every request and user of this controller; RefreshGrid
        /// overwrites it with the latest grid command on each call.
        /// </summary>
        private static GridCommand _command { get; set; }
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            // The same job list feeds the page model and LoadFilter, which uses it for a new
            // filter or for a saved filter that has no job list.
            SelectList _jobs = LoadJobs();
            var _filter = LoadFilter(_jobs);
            return View(new EntryDocumentsModel(_jobs) { Actions = LoadActions(), Filter = _filter });
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, EntryDocumentsFilterModel form)
        {
            try
            {
                // Kept before the provider check, so the Informix path also updates the shared
                // command.
                _command = command;
                var entryDocumentsService = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);

                // Informix connections take their own refresh path, and none of the count, session
                // or query steps below run for them.
                if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorInformixProvider)
                {
                    return RefreshGridForInformix(form, entryDocumentsService, command);
                }

                EntryDocumentFilterVO _filterVO = TransformFilterToData(command, form);

                // The count is queried only when the search button sent the form. Paging or
                // sorting reuses the total saved in session, and falls back to 0 when none is
                // saved yet, which also means no rows are fetched below.
                int _countAll = (form.SearchButton ? entryDocumentsService.CountAllEntryDocumentManager(_filterVO) : (Helper.GetSessionCountGrid("CountEntryFromGrid") == null ? 0 : (int)Helper.GetSessionCountGrid("CountEntryFromGrid")));

                // Saving the count and the form keeps them for the next page request, and lets
                // LoadFilter restore the filter when the page is opened again.
                Helper.SetSessionCountGrid("CountEntryFromGrid", _countAll);
                Helper.SetObjectInSession("EntryDocumentsFilterModel", form);

                var _data = new List<EntryDocumentsGridModel>();
                // With a total of 0 the query is skipped and the grid gets an empty list.
                // Otherwise the raw result is also stored in session until Clear removes it.
                if (_countAll > 0)
                {
                    var _query = entryDocumentsService.FindAllEntryDocumentManager(_filterVO);
                    _data = TransformVOToModel(_query);
                    Session.Add(SessionKeys.Data, _query);
                }

                return View(new GridModel<EntryDocumentsGridModel>
                {
                    Data = _data,
                    Total = _countAll
                });
            }
            catch
            {
                // Any exception in the steps above ends here, so the grid shows no rows and a
                // total of 0 instead of an error.
                return View(new GridModel<EntryDocumentsGridModel>
                {
                    Data = new List<EntryDocumentsGridModel>(),
                    Total = 0
                });
            }

        }

        /// <summary>
        /// Builds the detail partial for one document, limited to the jobs in the current user's
        /// job list, with its messages and the actions logged against it.
        /// </summary>
        public ActionResult Detail(long documentId)
        {
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            var _user = Helper.GetCurrentUser();
            // The user's job ids are converted to long because FindLogDocumentStatus takes them as
            // a list of long.
            var jobsId = _user.JobIdList.Select(x => Convert.ToInt64(x)).ToList();
            LogDocumentMonitorVO _detail = logDocumentService.FindLogDocumentStatus(documentId, jobsId);

            List<DocumentsDetailMessageModel> _messages = new List<DocumentsDetailMessageModel>();
            // FilterListID starts at -1, the value that FilterEvents treats as "all messages".
            ProcessedDocumentsDetailModel _model = new ProcessedDocumentsDetailModel()
            {
                DocumentId = documentId,
                DocumentNumber = _detail.DocNumber,
                JobName = Helper.GetJobs(true).Select($"ID = {_detail.JobId}")[0]["NAME"].ToString(),
                DocumentKey = _detail.DocKey,
                Type = _detail.EmissionType,
                FilterListID = -1
            };

            // The document key, with its prefix removed, gives two characters at offset 20 as the
            // model code and its first two characters as a number. With no detail or no key the
            // model is null and, because Convert.ToInt32 of a null string is 0, the number is 0.
            string _keyModel = _detail?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(20, 2);
            int _keySiglaUF = Convert.ToInt32(_detail?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(0, 2));

            _model.Messages = LoadMessagesDocument(documentId, _keyModel, _keySiglaUF);

            // Saved so the messages grid reads this full list until FilterEvents replaces it.
            Session.Add(SessionKeys.DetailMessages, _model.Messages);

            var _query = ((ILogService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Log)).GetActions(_detail.DocumentId);
            // Each log row becomes one action, where the numeric KIND column is cast to the action
            // enum and shown by its description.
            foreach (DataRow row in _query.Tables[0].Rows)
            {
                _model.Actions.Add(new ProcessedDocumentsDetailActionModel
                {
                    ActionName = ((JalvaTec.eForms.VO.Log.ActionEnum)Convert.ToInt32(row["KIND"])).GetDescription(),
                    UserName = row["USERNAME"].ToString(),
                    ActionDate = Convert.ToDateTime(row["ACTIONDATE"])
                });
            }

            return PartialView("_Detail", _model);
        }

        /// <summary>
        /// Reads all messages of a document and maps them to grid rows, where uf picks the time
        /// zone for each message date and model is passed to FindCstatUrl.
        /// </summary>
        private List<DocumentsDetailMessageModel> LoadMessagesDocument(long documentId, string model, int uf)
        {
            //mensagens
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var _query = logDocumentService.FindAllMessagesByDocumentId(documentId);

            // CodeURL is looked up only for messages whose Kind isn't Cstat; Cstat messages get a
            // null URL.
            var _messages = _query.Select(message => new DocumentsDetailMessageModel
            {
                Message = message.MessageDesc,
                Status = message.Status.ToString(),
                Date = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(message.MessageDate, uf).ToString(),
                MessageCode = message.MessageCode.ToString(),
                MessageType = message.MessageType,
                CodeURL = message.Kind != MessageFactoryType.Cstat ? FindCstatUrl(message.MessageCode, model) : null

            }).ToList();

            // Dates are stored as text, so sorting parses them back. Parse and the earlier
            // ToString both use the current culture, so a date written as "05/03/2024 10:00:00"
            // reads back as the same instant and the order is chronological.
            return _messages.OrderBy(x => DateTime.Parse(x.Date)).ToList();

        }

        /// <summary>
        /// Returns, as JSON, which optional grid columns the client may show for a job. A job with
        /// no matching row is treated as having no profile and, when jobType is -1, kind 0.
        /// </summary>
        public JsonResult GetGridHiddenColumns(int jobId, int jobType)
        {
            var output = new Dictionary<string, string>();

            ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var _user = Helper.GetCurrentUser();

            var jobs = Helper.GetJobs(true);
            var _job = jobs.Select($"ID = {jobId}").FirstOrDefault();

            // An empty PROFILEID and a missing job both give 0, which selects the user's own
            // settings below.
            var _jobProfileId = _job != null && !string.IsNullOrWhiteSpace(Convert.ToString(_job["PROFILEID"])) ? Convert.ToInt32(_job["PROFILEID"]) : 0;

            FieldsVO fields = null;
            if (_jobProfileId > 0)
            {
                var _profile = Helper.GetProFile(_jobProfileId);
                fields = _profile.Config.Fields;
            }
            else
            {
                fields = _user.Config.Fields;
            }

            // An explicit jobType wins. With -1 the job's own KIND is used, so jobType -1 on a job
            // with KIND 10 gives kind 10.
            var _kind = jobType != -1 ? jobType : _job != null && !string.IsNullOrWhiteSpace(Convert.ToString(_job["KIND"])) ? Convert.ToInt32(_job["KIND"]) : 0;

            // Only kinds 10 and 11 expose these four columns from the settings, as "True" or
            // "False" from bool.ToString. Every other kind gets the lowercase string "false" for
            // all four.
            if (_kind.IsIn(10, 11))
            {
                output.Add("Integration", fields.AllowIntegration.ToString());
                output.Add("DhIntegration", fields.AllowIntegrationDate.ToString());
                output.Add("Origin", fields.AllowOrigin.ToString());
                output.Add("DhProcess", fields.AllowReceiptDate.ToString());
            }
            else {
                output.Add("Integration", "false");
                output.Add("DhIntegration", "false");
                output.Add("Origin", "false");
                output.Add("DhProcess", "false");
            }

            // Unlike the four columns above, this one follows the settings for every kind.
            output.Add("TotalValueDFe", fields.AllowColumnISIBSCBSReception.ToString());

            return Json(output, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Reloads a document's messages and keeps in session only the subset chosen by filterID,
        /// for the messages grid to read on its next bind.
        /// </summary>
        public ActionResult FilterEvents(int filterID, long documentId)
        {
            //mensagens
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            var _user = Helper.GetCurrentUser();
            var jobsId = _user.JobIdList.Select(x => Convert.ToInt64(x)).ToList();
            LogDocumentMonitorVO _detail = logDocumentService.FindLogDocumentStatus(documentId, jobsId);
            string _keyModel = _detail?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(20, 2);
            int _keySiglaUF = Convert.ToInt32(_detail?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(0, 2));

            var _messages = LoadMessagesDocument(documentId, _keyModel, _keySiglaUF);

            // -1 keeps all messages, 0 only informative and 1 only error messages. Any other value
            // stores nothing, so the grid keeps showing the list saved before.
            switch (filterID)
            {
                case -1:
                    Session.Add(SessionKeys.DetailMessages, _messages.ToList());
                    break;
                case 0:
                    Session.Add(SessionKeys.DetailMessages, _messages.Where(x => x.MessageType == MessageType.Informative).ToList());
                    break;
                case 1:
                    Session.Add(SessionKeys.DetailMessages, _messages.Where(x => x.MessageType == MessageType.Error).ToList());
                    break;
            }

            // Nothing is rendered here; the client rebinds the grid, which calls
            // GridDetailMessageAjaxBind.
            return new EmptyResult();

        }

        [GridAction]
        public ActionResult GridDetailMessageAjaxBind()
        {
            // If Detail or FilterEvents hasn't saved a list in this session, the grid gets an
            // empty one instead of null.
            JsonResult _dataSource = new JsonResult
            {
                Data = new GridModel<DocumentsDetailMessageModel>((Session[SessionKeys.DetailMessages] as List<DocumentsDetailMessageModel> ?? new List<DocumentsDetailMessageModel>()))
            };

            return _dataSource;
        }

        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help", LoadActions());
        }

        /// <summary>
        /// Drops the stored grid query; the saved count and filter stay in session.
        /// </summary>
        public EmptyResult Clear()
        {
            Session.Remove(SessionKeys.Data);
            return new EmptyResult();
        }

        public JsonResult GetJobsByJobType(int jobType)
        {
            DataTable _jobs = Helper.GetJobs(true);
            // jobType -1 selects kinds 9, 10, 11 and 12; any other value selects only that kind.
            // Both also keep rows with KIND -1 or SORTER 0, sorted by SORTER and then NAME. For
            // jobType 11 the expression is "KIND = 11 OR KIND = -1 OR SORTER = 0". The select list
            // takes each DataRow's first column as the value and its second as the text.
            var selectJobs = new SelectList(_jobs.Select(jobType == -1 ? "(KIND = 10 OR KIND = 11 OR KIND = 9 OR KIND = 12) OR KIND = -1 OR SORTER = 0" : $"KIND = {jobType} OR KIND = -1 OR SORTER = 0", "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
            var result = new JsonResult() { Data = selectJobs, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            return result;
        }

        /// <summary>
        /// Returns a "show" or "hide" flag for each toolbar action of a job. The same sixteen keys
        /// are added on every path, since Dictionary.Add throws on a duplicate key.
        /// </summary>
        public JsonResult GetActions(int jobId, int jobType)
        {
            var output = new Dictionary<string, string>();
            var _user = Helper.GetCurrentUser();

            var jobs = Helper.GetJobs(true);
            // jobId must match a job row: with no match the Select result is empty and indexing
            // [0] throws.
            var _job = jobs.Select($"ID = {jobId}")[0];

            var _jobProfileId = !string.IsNullOrWhiteSpace(Convert.ToString(_job["PROFILEID"])) ? Convert.ToInt32(_job["PROFILEID"]) : 0;
            // Chosen as in GetGridHiddenColumns: an explicit jobType wins, otherwise the job's
            // KIND, and 0 when that is empty.
            var _kind = jobType != -1 ? jobType : !string.IsNullOrWhiteSpace(Convert.ToString(_job["KIND"])) ? Convert.ToInt32(_job["KIND"]) : 0;

            FieldsVO fields = null;
            if (_jobProfileId > 0)
            {
                var _profile = Helper.GetProFile(_jobProfileId);
                fields = _profile.Config.Fields;
            }
            else
            {
                fields = _user.Config.Fields;
            }

            // These six actions follow the user or profile settings for every kind.
            output.Add(MonitorActionConstants.EntryDocumentsReprocessEntry, fields.AllowReprocessEntry ? "show" : "hide");
            output.Add(MonitorActionConstants.EntryDocumentsSearchEvent, fields.AllowSearchEvent ? "show" : "hide");
            output.Add(MonitorActionConstants.EntryDocumentsDownloadEntry, fields.AllowDownloadEntry ? "show" : "hide");
            output.Add(MonitorActionConstants.EntryDocumentsVisualizeEntry, fields.AllowVisualizeEntry ? "show" : "hide");
            output.Add(MonitorActionConstants.EntryDocumentsExport, fields.AllowExportCSVEntry ? "show" : "hide");
            output.Add(MonitorActionConstants.EntryDocumentsRequests, fields.AllowMonitorRequestsEntry ? "show" : "hide");



            // Each kind shows only its own subset of the ten kind-specific actions, and each of
            // those still needs its setting. For example, kind 11 may show confirm, waiting
            // canceling and both disagreement actions, and hides the rest. WaitingCanceling
            // follows its setting for every kind except 12, where it is always hidden.
            switch (_kind)
            {
                case 9:
                    output.Add(MonitorActionConstants.EntryDocumentsOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationUnknown, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationNotConfirmed, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationKnowledge, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsWaitingCanceling, fields.AllowWaitingCanceling ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsServiceInDisagreement, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsTransportOperationConfirm, fields.AllowTransportOperationConfirm ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsDFeConsult, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsFinancialEvents, "hide");
                    break;

                case 10:
                    output.Add(MonitorActionConstants.EntryDocumentsOperationConfirm, fields.AllowOperationConfirm ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationUnknown, fields.AllowOperationUnknown ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationNotConfirmed, fields.AllowOperationNotConfirmed ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationKnowledge, fields.AllowOperationKnowledge ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsWaitingCanceling, fields.AllowWaitingCanceling ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsServiceInDisagreement, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsTransportOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsDFeConsult, fields.AllowConsultDFeEntry ? "show" : "hide");

                    output.Add(MonitorActionConstants.EntryDocumentsFinancialEvents, fields.AllowFinancialEvtReception ? "show" : "hide");
                    break;

                case 11:
                    output.Add(MonitorActionConstants.EntryDocumentsOperationConfirm, fields.AllowOperationConfirm ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationUnknown, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationNotConfirmed, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationKnowledge, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsWaitingCanceling, fields.AllowWaitingCanceling ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsServiceInDisagreement, fields.AllowServiceInDisagreement ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, fields.AllowCancelServiceInDisagreement ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsTransportOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsDFeConsult, "hide");

                    output.Add(MonitorActionConstants.EntryDocumentsFinancialEvents, "hide");
                    break;

                case 12:
                    output.Add(MonitorActionConstants.EntryDocumentsOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationUnknown, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationNotConfirmed, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationKnowledge, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsWaitingCanceling, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsServiceInDisagreement, fields.AllowServiceInDisagreement ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, fields.AllowCancelServiceInDisagreement ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsTransportOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsDFeConsult, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsFinancialEvents, "hide");
                    break;

                default:
                    output.Add(MonitorActionConstants.EntryDocumentsOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationUnknown, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationNotConfirmed, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsOperationKnowledge, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsServiceInDisagreement, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsWaitingCanceling, fields.AllowWaitingCanceling ? "show" : "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsTransportOperationConfirm, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsDFeConsult, "hide");
                    output.Add(MonitorActionConstants.EntryDocumentsFinancialEvents, "hide");
                    break;
            }

            return Json(output, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Restores the filter saved by RefreshGrid, or builds a new one with -1 defaults for
        /// received document and operation type when the session has none.
        /// </summary>
        private EntryDocumentsFilterModel LoadFilter(SelectList jobs)
        {
            EntryDocumentsFilterModel _loadedfilter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (_loadedfilter == null)
            {
                _loadedfilter = new EntryDocumentsFilterModel(jobs);
                _loadedfilter.DocumentReceivedId = -1;
                _loadedfilter.OperationType = -1;
            }

            EntryDocumentsFilterModel _filter = _loadedfilter;

            // The job type is reset to -1 even on a restored filter, so the page opens with the
            // "all kinds" selection.
            _filter.JobType = -1;

            // A restored filter can lack its job list, and the fresh list fills it in that case.
            if (_filter.JobList == null)
                _filter.JobList = jobs;


            return _filter;
        }

    }
}

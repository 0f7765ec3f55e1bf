/*
 * Runs a page that lists documents in a server-paged grid and lets the user download one
 * document's stored XML. Index builds the page from the user's jobs, a saved or default filter and
 * a single download action. The grid then calls RefreshGrid, which turns the form into a service
 * filter and saves the row count and the filter in session. Download depends on that saved filter:
 * it checks the filtered status, loads one document within the user's jobs and stages its XML and
 * internal id in session. GenerateFile must follow to send the staged content as a file and clear
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Util;
using Telerik.Web.Mvc;
using JalvaTec.Services.Util;

namespace eMonitor.Controllers {
    public class RecopiDocumentsController : AbstractController {

        private static GridCommand _command { get; set; }

        /// <summary>
        /// Builds the page model from the job list, the filter and the action list; the environment
        /// name goes to the view through ViewBag.
        /// </summary>
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            SelectList userJobs = LoadJobs();
            // The job list is passed in so that a default filter, or a saved one without jobs,
            // still fills its job dropdown.
            RecopiDocumentsFilterModel filter = LoadFilter(userJobs);

            RecopiDocumentsModel model = new RecopiDocumentsModel(userJobs);
            model.Actions = LoadActions();
            model.Filter = filter;

            return View(model);
        }

        /// <summary>
        /// With custom binding the grid sends paging and sorting in GridCommand and expects this
        /// method to return only the current page, with Total set to the full row count.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, RecopiDocumentsFilterModel form)
        {
            try
            {
                _command = command;

                IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                RecopiDocumentsManagerFilterVO filter = TransformFilterToData(command, form);
                // Only a search click queries the count; paging or sorting reuses "CountFromGrid"
                // from session, or 0 if none is stored. For example, after a search finds 120
                // rows, moving to page 2 reports 120 without recounting.
                int registerCount = form.SearchButton ? processService.CountAllRecopiDocumentsManager(filter) : Helper.GetSessionCountGrid("CountFromGrid") == null ? 0 : (int)Helper.GetSessionCountGrid("CountFromGrid");

                // Saving the count and the form lets later page requests reuse the count and lets
                // Download read the status filter.
                Helper.SetSessionCountGrid("CountFromGrid", registerCount);
                Helper.SetPreviousFilter("RecopiDocumentsFilterModel", form);

                // With a zero count the document query is skipped and an empty page is returned.
                if (registerCount > 0)
                {
                    var recopiDocumentsVO = processService.FindAllRecopiDocumentsManager(filter);
                    var recopiDocumentsModel = TransformVOToModel(recopiDocumentsVO);

                    return View(new GridModel<RecopiDocumentsGridModel>
                    {
                        Data = recopiDocumentsModel,
                        Total = registerCount
                    });
                }

                return View(new GridModel<RecopiDocumentsGridModel>
                {
                    Data = new List<RecopiDocumentsGridModel>(),
                    Total = registerCount
                });
            }
            catch
            {
                // Any failure in the refresh shows an empty grid with a zero total and no message.
                return View(new GridModel<RecopiDocumentsGridModel>
                {
                    Data = new List<RecopiDocumentsGridModel>(),
                    Total = 0
                });
            }
        }


        /// <summary>
        /// First step of the download: it validates the selection and stages content in session,
        /// then returns only a JSON reply, so the client must request GenerateFile next.
        /// </summary>
        public ActionResult Download(long[] documentIds, bool allSearch)
        {
            JsonResult json = new JsonResult();
            json.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            // Exactly one id is accepted: null or empty gives message 001 and more than one gives
            // message 002.
            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(string.Empty, Language.RecopidDocumentsDownloadActionMsg_001);

            else if (documentIds.Length > 1)
                return JsonValidationError(string.Empty, Language.RecopiDocumentsDownloadActionMsg_002);

            else
            {
                try
                {
                    // The status check uses the filter of the last grid refresh, not the
                    // document's own status; with no saved filter it falls back to
                    // NotProcessed, which the next check refuses.
                    RecopiDocumentsFilterModel filter = (RecopiDocumentsFilterModel)Helper.GetPreviousFilter("RecopiDocumentsFilterModel") ?? new RecopiDocumentsFilterModel(LoadJobs()) { StatusId = (int)RecopiStatusEnum.NotProcessed };
                    RecopiStatusEnum status = (RecopiStatusEnum)filter.StatusId;

                    // Only Processed and Rejected pass; any other saved status gives message 003.
                    if (status != RecopiStatusEnum.Processed && status != RecopiStatusEnum.Rejected)
                        return JsonValidationError(string.Empty, Language.RecopiDocumentsDownloadActionMsg_003);

                    IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                    UserEntityDTO user = Helper.GetCurrentUser();
                    // The user's job ids are cast to long so the lookup only finds documents in
                    // those jobs.
                    var jobList = user.JobIdList.Select(x => (long)x).ToList();
                    // The checks above guarantee a single id, so FirstOrDefault returns that id.
                    var recopiDoc = processService.FindRecopiDocumentById(documentIds.FirstOrDefault(), jobList);

                    // A missing document or blank RetXml gives message 004, and nothing is stored
                    // in session.
                    if (recopiDoc == null || string.IsNullOrWhiteSpace(recopiDoc.RetXml))
                        return JsonValidationError(string.Empty, Language.RecopiDocumentsDownloadActionMsg_004);

                    // GenerateFile reads these two keys.
                    Session[SessionKeys.RecopiDownloadFile] = recopiDoc.RetXml;
                    Session[SessionKeys.RecopiInternalIdFile] = recopiDoc.InternalId;

                    json.Data = new { message = "Success" };
                }
                catch (Exception e)
                {
                    // Any exception is logged to the event viewer and reported as message 005.
                    uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                    return JsonValidationError(string.Empty, Language.RecopiDocumentsDownloadActionMsg_005);
                }

                return json;
            }
        }

        /// <summary>
        /// Encodes the staged text as UTF-8 and names the file after the internal id. A well-formed
        /// XML check picks the extension, so id 12345 gives "12345.xml" and anything else gives
        /// "12345.txt".
        /// </summary>
        public FileContentResult GenerateFile()
        {
            string content = Helper.GetObjectInSession(SessionKeys.RecopiDownloadFile).ToString();
            string internalId = Helper.GetObjectInSession(SessionKeys.RecopiInternalIdFile).ToString();
            byte[] file = null;

            if (!string.IsNullOrEmpty(content))
                file = Encoding.UTF8.GetBytes(content);
            FileContentResult result = new FileContentResult(file, "application/download") { FileDownloadName = string.Format("{0}.{1}", internalId, HelperXml.CheckWellFormedness(content) ? "xml" : "txt") };

            // Clearing both keys means each Download stages content for a single file response.
            Session[SessionKeys.RecopiDownloadFile] = null;
            Session[SessionKeys.RecopiInternalIdFile] = null;

            return result;
        }

        /// <summary>
        /// Returns the help partial with the system version in ViewBag.
        /// </summary>
        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }

        #region Utils

        private RecopiDocumentsManagerFilterVO TransformFilterToData(GridCommand command, RecopiDocumentsFilterModel filter)
        {
            // StartDate is set to midnight and EndDate to 23:59:59 of its day, so a range that
            // starts and ends on the same date covers that whole day.
            RecopiDocumentsManagerFilterVO result = new RecopiDocumentsManagerFilterVO()
            {
                JobId = filter.JobId,
                StatusId = filter.StatusId,
                StartDate = filter.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                InternalId = filter.InternalId,
                CNPJSource = filter.CNPJSource,
                CNPJDestiny = filter.CNPJDestiny,
                User = Helper.GetCurrentUser()
            };

            // With no command, paging and sorting stay at the filter object's defaults.
            if (command != null)
            {
                result.PageSize = command.PageSize;
                result.CurrentPage = command.Page;
                // Each sort column maps to "ASC" or "DESC"; two descriptors on the same column
                // would make ToDictionary throw.
                result.ListSorting = command.SortDescriptors.ToDictionary(
                    key => key.Member,
                    value => value.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC");
            }

            return result;
        }

        private List<RecopiDocumentsGridModel> TransformVOToModel(List<RecopiVO> recopiDocumentsVO)
        {
            DataTable userjobs = Helper.GetJobs();

            // GetJobName is called once per row, so each row costs one job-service lookup.
            return recopiDocumentsVO.Select(x => new RecopiDocumentsGridModel
            {
                DocumentId = x.Id,
                JobName = GetJobName(x.JobId),
                Status = x.Status.GetDescription(),
                InternalId = x.InternalId,
                TypeOperation = x.TpOp,
                RegistryNumber = x.Nprot,
                ProcessDate = x.ProcessDate,
                CNPJSource = x.CnpjOrig,
                UFSource = x.CnpjOrigUF,
                CNPJDestiny = x.CnpjDest,
                UFDestiny = x.CnpjDestUF,
                CStat = x.CstatError.ToString(),
                Description = x.ErrorDescription
            }).ToList();
        }

        /// <summary>
        /// Looks up the job by code through the job service; Convert.ToInt32 throws
        /// OverflowException for ids beyond the int range.
        /// </summary>
        private string GetJobName(long jobId)
        {
            ITorrelioJobService torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            TorrelioJobVO job = torrelioJobService.FindTorrelioJobByCode(Convert.ToInt32(jobId));

            return job.jobName;
        }

        private SelectList LoadJobs()
        {
            DataTable userjobs = Helper.GetJobs();
            // The format string gives the row filter "KIND = 1 OR KIND = -1", sorted by SORTER and
            // then NAME; the ItemArray paths take column 0 as the value and column 1 as the text.
            return new SelectList(userjobs.Select(string.Format("KIND = {0} OR KIND = -1", 1), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
        }

        private RecopiDocumentsFilterModel LoadFilter(SelectList jobs)
        {
            // A filter saved in session is used again; otherwise the default opens on
            // NotProcessed.
            RecopiDocumentsFilterModel filter = (RecopiDocumentsFilterModel)Helper.GetObjectInSession("RecopiDocumentsFilterModel") ?? new RecopiDocumentsFilterModel(jobs) { StatusId = (int)RecopiStatusEnum.NotProcessed };
            // A saved filter may come back without its job list, so the current one is attached.
            if (filter.UserJobs == null) filter.UserJobs = jobs;

            return filter;
        }

        private List<DocumentActionModel> LoadActions()
        {
            List<DocumentActionModel> actions = new List<DocumentActionModel>();
            // The single action posts to Download, and its last argument marks it as needing a
            // selected document.
            actions.Add(GetAction(string.Empty, Language.RecopiActionsDownload, Language.RecopiActionsDownloadTT, "icon-svg-file-download", Url.Content("~/RecopiDocuments/Download"), "download", true));

            return actions;
        }

        private DocumentActionModel GetAction(string classAction, string title, string tooltip, string imageURL, string action, string type, bool requiredDocument)
        {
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

        private bool AddModelStateError(string key, string message)
        {
            // The method always returns false, so a caller can record an error and fail a check in
            // one expression.
            ModelState.AddModelError(key, message);
            return false;
        }

        private JsonResult JsonValidationSucess(string key, string message)
        {
            // Wraps the key and message as a key/value pair in a JSON result that allows GET.
            return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { key = key, value = message } };
        }

        /// <summary>
        /// Records the error in ModelState and passes ModelState to JsonValidation for the reply;
        /// Download passes an empty key, so the error is not tied to a field.
        /// </summary>
        private JsonResult JsonValidationError(string key, string message)
        {
            ModelState.AddModelError(key, message);

            return ModelState.JsonValidation();
        }

        private JsonResult JsonValidationError(string message)
        {
            // This overload skips ModelState and always sends the key "error".
            return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { key = "error", value = message } };
        }

        #endregion
    }
}

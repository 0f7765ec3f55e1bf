/*
 * Lists the documents logged as invalid for the user's jobs and date range, and lets the user
 * download them singly or as a zip archive. Load queries the log document service, keeps the whole
 * result list in Session[SessionKeys.Data] and returns one page of it; GridAjaxBind, Download and
 * PrepareFile all read that cached list, so Load must run first. PrepareFile builds the file and
 * parks it in Session[SessionKeys.TempBuffer], and GetFile later returns it. The last filter is
 * saved under the "InvalidDocuments" key, so the page and the paging state survive across
 * requests.
 */
namespace eMonitor.Controllers
{
    using eMonitor.App_GlobalResources;
    using eMonitor.Helpers;
    using eMonitor.Models;
    using ICSharpCode.SharpZipLib.Zip;
    using JalvaTec.Services.Business;
    using JalvaTec.Services.Business.Log;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Web.Mvc;
    using Telerik.Web.Mvc;
    public class InvalidDocumentsController : AbstractController
    {
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

            // Job list is built first because a fresh filter needs it when no filter has been
            // saved yet.
            var jobs = LoadJobs();

            var previousFilter = Helper.GetPreviousFilter("InvalidDocuments") as InvalidDocumentsFilterModel;
            if (previousFilter == null)
            {
                // With no saved filter, JobType -1 makes the view start with the full job list
                // that LoadJobs returns, not one narrowed to a single kind.
                previousFilter = new InvalidDocumentsFilterModel(jobs);
                previousFilter.JobType = -1;
            }

            InvalidDocumentsFilterModel filter = previousFilter;

            InvalidDocumentsModel model = new InvalidDocumentsModel
            {
                Actions = LoadActions(),
                UserJobs = jobs,
                Filter = filter
            };
            return View(model);
        }
        public JsonResult SaveCurrentPage(int currentPage)
        {
            // Rebuilds the same default filter as Index, so a page change made before any search
            // is still stored and picked up by the next Index call.
            SelectList jobs = LoadJobs();

            var previousFilter = Helper.GetPreviousFilter("InvalidDocuments") as InvalidDocumentsFilterModel;
            if (previousFilter == null)
            {
                previousFilter = new InvalidDocumentsFilterModel(jobs);
                previousFilter.JobType = -1;
            }

            var filter = previousFilter;

            if (filter != null)
            {
                filter.Page = currentPage;
                Helper.SetPreviousFilter("InvalidDocuments", filter);
            }
            return null;
        }
        [HttpPost]
        public JsonResult Load(InvalidDocumentsFilterModel filter)
        {
            // The query runs when the model is valid or the call is not an AJAX request; an
            // invalid AJAX post skips to the validation JSON at the end.
            if (ModelState.IsValid || !Request.IsAjaxRequest())
                try
                {
                    // Saved before querying, so Index restores this filter even if the query below
                    // fails.
                    Helper.SetPreviousFilter("InvalidDocuments", filter);

                    var listfilterDocument = new List<LogFilterDocumentVO>();
                    ILogDocumentService _logDocumentService = (ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as ILogDocumentService);
                    long[] jobid = Helper.GetSelectedJob(filter.JobId, filter.JobType);
                    DateTime startDateFilter = filter.StartDate;
                    DateTime endDateFilter = filter.EndDate;

                    // The service fills listfilterDocument in place rather than returning a list.
                    _logDocumentService.FindAllLogFilter(listfilterDocument, jobid, startDateFilter, endDateFilter);

                    if (!String.IsNullOrEmpty(filter.FileName))
                    {
                        filter.FileName = filter.FileName.ToLower();
                        // Case-insensitive substring match done in memory after the query: a
                        // search for "NF" keeps "nf_001.xml" and drops every row whose name lacks
                        // "nf".
                        listfilterDocument.RemoveAll(filterVO => filterVO.FileName.ToLower().Contains(filter.FileName) == false);
                    }

                    var listModel = new List<InvalidDocumentsModel>();
                    listfilterDocument.ForEach(vo =>
                        listModel.Add(
                            new InvalidDocumentsModel
                            {
                                DocumentId = vo.FilterId,
                                ProcessId = vo.ProcessId,
                                JobId = vo.Jobid,
                                FileName = vo.FileName,
                                Message = vo.Message,
                                DocNumber = (vo.DocumentNumber ?? 0) > 0 ? vo.DocumentNumber.ToString() : string.Empty,
                                Serie = (vo.Serie ?? 0) > 0 ? vo.Serie.ToString() : string.Empty,
                                Date = vo.FilterDate.ToString()
                            }));

                    // The full unpaged list is cached, because the grid rebind, Download and
                    // PrepareFile all look documents up in it by DocumentId.
                    Session.Add(SessionKeys.Data, listModel);

                    // Paging is done here in memory: Page 2 with PageSize 10 skips 10 rows and
                    // returns rows 11 to 20, while Total is the count of the whole list so the
                    // grid can show every page.
                    return Json(new GridModel<InvalidDocumentsModel> { Data = listModel.Skip((filter.Page - 1) * filter.PageSize).Take(filter.PageSize), Total = listModel.Count }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", Language._FilterDefaultErrorMessage);
                    // The detail goes to the event log and the client gets only the generic filter
                    // error via JsonValidation.
                    uUtil.WriteExceptionOnEventViewer(ex, "e-Monitor");
                }
            return ModelState.JsonValidation();
        }
        [GridAction]
        public ActionResult GridAjaxBind()
        {
            // Returns the whole cached list with no paging; an empty list stands in when Load has
            // not run or Clear has removed it.
            return new JsonResult
            {
                Data = new GridModel<InvalidDocumentsModel>
                {
                    Data = Session[SessionKeys.Data] as List<InvalidDocumentsModel> ?? new List<InvalidDocumentsModel>()
                }
            };
        }
        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }
        public EmptyResult Clear()
        {
            // Drops the cached search results, so later grid binds return an empty list until Load
            // runs again.
            Session.Remove(SessionKeys.Data);

            return new EmptyResult();
        }
        private List<DocumentActionModel> LoadActions()
        {
            var menu = new List<DocumentActionModel>();
            menu.Add(
                new DocumentActionModel()
                {
                    Title = Language.InvalidEntriesActionsDownload,
                    Tooltip = Language.InvalidEntriesActionsDownloadTT,
                    ImageUrl = "icon-svg-file-download",
                    Action = Url.Content("~/InvalidDocuments/Download"),
                    Type = "content"
                });

            return menu;
        }
        private SelectList LoadJobs()
        {
            var jobs = Helper.GetJobs(true);
            // Keeps only job rows whose KIND is -1, 1, 4 or 7, sorted by SORTER then NAME; each
            // row's first column becomes the option value and its second column the text.
            return new SelectList(jobs.Select(string.Format("KIND = {0} or KIND = {1} or KIND = {2} or KIND = {3}", -1, 1, 4, 7), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
        }
        public JsonResult GetJobsByJobType(int jobType)
        {
            SelectList jobs = null;
            // A non-negative type narrows the list to that KIND plus the KIND -1 rows, e.g.
            // jobType 4 gives "KIND = -1 or KIND = 4"; a negative type falls back to the LoadJobs
            // list.
            if (jobType >= 0)
            {
                DataTable jobsFinal = Helper.GetJobs(true);
                jobs = new SelectList(jobsFinal.Select(string.Format("KIND = {0} or KIND = {1}", (int)-1, jobType), "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
            }
            else
            {
                jobs = LoadJobs();
            }

            return new JsonResult { Data = jobs, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        public ActionResult Download(long[] documentIds, bool allSearch)
        {
            if (documentIds == null)
                documentIds = new long[] { };

            // An empty list is stored so the count check below can read the cached list even when
            // no search has run.
            if (Session[SessionKeys.Data] == null)
                Session[SessionKeys.Data] = new List<InvalidDocumentsModel>();

            // More than 31 selected ids, or a whole-search download of a cached list above 31
            // rows, is refused with a validation message instead of opening the download dialog.
            if (documentIds.Length > 31 || (allSearch && (Session[SessionKeys.Data] as List<InvalidDocumentsModel>).Count > 31))
            {
                ModelState.AddModelError("", Language.InvalidEntriesDownloadActionMsg_002);

                return ModelState.JsonValidation();
            }

            var model = new InvalidDocumentsDownloadModel
            {
                FileName = "DownloadPackage",
                FilePath = string.Empty,
                Type = Models.InvalidEntries.FileDownloadType.Download
            };

            // For one document the suggested name is taken from the cached row, e.g. "nota.xml" is
            // split into "nota" and ".xml" and joined back; for several, the name stays
            // "DownloadPackage".
            if (documentIds.Length == 1)
            {
                var selected = (Session[SessionKeys.Data] as List<InvalidDocumentsModel>).FirstOrDefault(x => x.DocumentId == documentIds[0]);

                var documentDownload = Path.GetExtension(selected.FileName);

                var name = Path.GetFileNameWithoutExtension(selected.FileName);

                model.DocumentIds = new long[] { documentIds[0] };
                model.FileName = string.Format("{0}{1}", name, documentDownload);
            }
            else
                model.DocumentIds = documentIds;

            return PartialView("_Download", model);
        }
        /// <summary>
        /// Builds the file the user chose and keeps it in session; the JSON reply has an empty Data
        /// on success and "Error" with a message otherwise, and the client then calls GetFile.
        /// </summary>
        public ActionResult PrepareFile(InvalidDocumentsDownloadModel document)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(document.FileName))
                    return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Data = "Error", Message = "Informe o nome do arquivo para download" } };

                var allDocuments = Session[SessionKeys.Data] as List<InvalidDocumentsModel>;

                ActionResult actionResult = null;

                // A single positive id is sent as the raw stored document; every other case goes
                // through the zip branch.
                if (document.DocumentIds != null && document.DocumentIds.Length == 1 && document.DocumentIds[0] > 0)
                {
                    IProcessService _process = ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as IProcessService;
                    var selectedDocument = allDocuments.Where(x => document.DocumentIds.Contains(x.DocumentId)).FirstOrDefault();
                    // Document content comes from the process record, looked up via the ProcessId
                    // held in the cached row.
                    NewProcessVO process = _process.GetProcessWithoutLogDocument(selectedDocument.ProcessId);

                    byte[] fileContent = uUtil.ConvertStringByteArray(process.OriginalDocument);

                    var file = new FileContentResult(fileContent, "application/download")
                    {
                        FileDownloadName = document.FileName
                    };

                    actionResult = file;
                }
                else
                {
                    // Null DocumentIds keeps every cached document in the archive; otherwise only
                    // rows whose DocumentId was selected remain.
                    if (document.DocumentIds != null)
                        allDocuments = allDocuments.Where(x => document.DocumentIds.Contains(x.DocumentId)).ToList();

                    int count = 0;

                    var works = GetZipBytesFromDocuments(allDocuments, out count);

                    if (count == 0)
                        return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Data = "Error", Message = "Não foi possivel localizar nenhum dos arquivos selecionados" } };

                    // The ".zip" suffix is appended here, so the name typed in the dialog is given
                    // without an extension.
                    var file = new FileContentResult(works, "application/download")
                    {
                        FileDownloadName = string.Format("{0}.zip", document.FileName)
                    };

                    actionResult = file;
                }
                // The prepared result waits in session until GetFile, so the file bytes stay in
                // memory until this key is overwritten.
                Session[SessionKeys.TempBuffer] = actionResult;

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Data = string.Empty, Message = string.Empty } };

            }
            catch (Exception)
            {
                // Any failure while fetching or packing the documents gives the same error JSON.
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Data = "Error", Message = "Não foi possivel localizar o arquivo" } };
            }
        }

        [HttpPost]
        public ActionResult GetFile()
        {
            // Returns whatever PrepareFile last stored; the caller must run PrepareFile first in
            // the same session.
            return Session[SessionKeys.TempBuffer] as ActionResult;
        }
        /// <summary>
        /// Fetches each document's original content from the process service and writes one zip
        /// entry per document, named after its FileName and stamped with the current time; count
        /// returns the number of entries written.
        /// </summary>
        private byte[] GetZipBytesFromDocuments(List<InvalidDocumentsModel> documents, out int count)
        {
            IProcessService _process = ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as IProcessService;
            Stream zipStream = new MemoryStream();

            count = 0;
            using (var zip = new ZipOutputStream(zipStream))
            {
                // Level 9 is the strongest compression SharpZipLib offers.
                zip.SetLevel(9);

                foreach (var document in documents)
                {
                    NewProcessVO process = _process.GetProcessWithoutLogDocument(document.ProcessId);

                    byte[] fileContent = uUtil.ConvertStringByteArray(process.OriginalDocument);

                    if (document.FileName.ToLower().EndsWith(".xml"))
                    {
                        int dataLen = fileContent.Length;
                        // The buffer has exactly dataLen bytes and is publicly visible, so
                        // GetBuffer returns an array whose length equals the content written.
                        MemoryStream memStream = new MemoryStream(new byte[dataLen], 0, dataLen, true, true);

                        memStream.Write(fileContent, 0, fileContent.Length);
                        byte[] buffer = memStream.GetBuffer();
                        var emp = new ZipEntry(document.FileName);
                        emp.DateTime = System.DateTime.Now;
                        zip.PutNextEntry(emp);

                        zip.Write(buffer, 0, buffer.Length);
                    }
                    else
                    {
                        var emp = new ZipEntry(document.FileName);
                        emp.DateTime = System.DateTime.Now;
                        zip.PutNextEntry(emp);

                        zip.Write(fileContent, 0, fileContent.Length);
                    }
                    count++;
                }
            }

            // Disposing the zip stream writes the archive's central directory first;
            // MemoryStream.ToArray still works after the stream has been closed.
            return (zipStream as MemoryStream).ToArray();
        }
    }
}

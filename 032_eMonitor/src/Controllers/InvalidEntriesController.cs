/*
 * Serves a monitor page for invalid entry documents. Index resets the session result list and
 * builds the page model, and Load queries the entry documents service with the posted filter,
 * keeps the whole result list in session and returns one grid page. Download and Export return a
 * dialog partial, and PrepareFile builds a single file, a zip or a CSV from that stored list and
 * parks it in session for GetFile to return. Load must run before the download and export actions
 * have rows to use, and PrepareFile must run before GetFile.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Linq;
using System.Data;
using System.Collections.Generic;

using Telerik.Web.Mvc;

using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Services.Util;
using Language = eMonitor.App_GlobalResources.Language;

namespace eMonitor.Controllers
{
    public class InvalidEntriesController : AbstractController
    {        
        #region Controller Methods
        /// <summary>
        /// The stored result list is reset, and the filter saved by earlier Load or SaveCurrentPage
        /// calls under the "InvalidEntries" key is restored, or a new one is built from the job
        /// list when none was saved.
        /// </summary>
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            var jobs = LoadJobs();
            var senders = CreateEmptySenderList();

            // Replacing the list with an empty one means grid binding, Download and Export see no
            // rows until Load runs again.
            Session.Remove(SessionKeys.Data);
            Session.Add(SessionKeys.Data, new List<InvalidEntriesModel>());

            var filter = (InvalidEntriesDocumentFilterModel)Helper.GetPreviousFilter("InvalidEntries") ?? new InvalidEntriesDocumentFilterModel(jobs);
            
            var config = new InvalidEntriesModel()
            {
                Actions = LoadActions(),
                UserJobs = jobs,
                Filter = filter,
                Senders = senders
            };
            return View(config);
        }

        /// <summary>
        /// Writes the grid page into the saved filter so that Index can reopen on it; when no
        /// filter was saved yet, nothing is stored. The response carries no JSON data.
        /// </summary>
        public JsonResult SaveCurrentPage(int currentPage)
        {
            var filter = (InvalidEntriesDocumentFilterModel)Helper.GetPreviousFilter("InvalidEntries");

            if (filter != null)
            {
                filter.Page = currentPage;
                Helper.SetPreviousFilter("InvalidEntries", filter);
            }

            return null;
        }

        [HttpPost]
        public JsonResult Load(InvalidEntriesDocumentFilterModel filter)
        {
            // Validation errors are returned only for AJAX requests; an invalid non-AJAX post
            // still runs the query.
            if (!ModelState.IsValid && Request.IsAjaxRequest())
            {
                return ModelState.JsonValidation();
            }

            try
            {
                // The filter is saved before querying, so it is restored on the next Index even if
                // the query below fails.
                Helper.SetPreviousFilter("InvalidEntries", filter);

                var vo = new InvalidEntryDocumentFilterVO()
                {
                    JobIds = Helper.GetSelectedJob(filter.JobId, LoadJobs()),
                    StartDate = filter.StartDate,
                    EndDate = filter.EndDate,
                    CNPJEmit = filter.CNPJEmit,
                    CNPJDest = filter.CNPJDest,
                    OnlyDocumentsXML = filter.OnlyDocumentsXML,
                    ResubmitProcessingStatus = Convert.ToString((int)DocumentProcessStatusVO.PENDING)
                };
                                
                // DataTable.Select returns the matching rows; when no job has this ID, indexing
                // [0] throws and the catch below returns the generic filter error.
                var job = Helper.GetJobs().Select(string.Format("ID = {0}", filter.JobId))[0];
                
                // The localized "all" label from LoadSenders acts as a marker; any other value
                // restricts results to that sender.
                if (filter.Sender != Language.DocumentsFilterAll)
                {
                    vo.EmailSender = filter.Sender;
                }

                var service = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);
                var itens = service.FindAllInvalidEntryDocuments(vo);
                service.SetEnableCheckInMonitor(itens);
                // Each item is cast to InvalidEntryDocumentMonitorVO for its display fields, so an
                // item of another type throws into the catch. Date is stored as text in the
                // current culture and is parsed back by PrepareFile.
                var results = itens.Select(x => new InvalidEntriesModel
                {
                    DocumentId = x.Id,
                    Origin = ((InvalidEntryDocumentMonitorVO)x).KindDisplay,
                    Sender = x.EmailSender,
                    Title = x.EntryTitle,
                    File = x.FileName,
                    Reason = ((InvalidEntryDocumentMonitorVO)x).MessageDisplay,
                    Date = x.EntryDate.ToString(),
                    FilePath = x.FilePath,
                    JobId = x.JobId,
                    CNPJDest = x.CNPJDest,
                    CNPJEmit = x.CNPJEmit,
                    Idu =  x.PackageIdentifier
                }).ToList();

                // The full, unpaged list stays in session; GridAjaxBind, Download, Export and
                // PrepareFile all read it from here.
                Session.Add(SessionKeys.Data, results);

                // Page is 1-based: with Page 3 and PageSize 20, rows 41 to 60 are sent, while
                // Total reports the full count so the grid can show its page count.
                return Json(new GridModel<InvalidEntriesModel>
                {
                    Data = results.Skip((filter.Page - 1) * filter.PageSize).Take(filter.PageSize),
                    Total = results.Count
                },
                JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                // Any failure, including a missing job or bad cast, gives the same generic
                // message; the exception is written to the event log.
                ModelState.AddModelError("", Language._FilterDefaultErrorMessage);
                uUtil.WriteExceptionOnEventViewer(e);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Rebinds the grid from the stored list, or from an empty list when nothing is stored.
        /// </summary>
        [GridAction]
        public ActionResult GridAjaxBind()
        {
            var ret = new JsonResult();
            ret.Data = new GridModel<InvalidEntriesModel>(
            (Session[SessionKeys.Data] as List<InvalidEntriesModel>) ?? new List<InvalidEntriesModel>());
            return ret;

        }

        /// <summary>
        /// Returns the senders of one job, with the "all" label inserted first; text and value are
        /// the same string, which is what Load compares against.
        /// </summary>
        public ActionResult LoadSenders(int jobId)
        {
            var service = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);

            var senders = service.FindAllEmailSender(jobId);
            senders.Insert(0, Language.DocumentsFilterAll);

            return new JsonResult
            {
                Data = senders.Select(s => new
                {
                    text = s,
                    value = s
                }),
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }

        /// <summary>
        /// Drops the stored list, so the next GridAjaxBind shows no rows.
        /// </summary>
        public EmptyResult Clear()
        {
            Session.Remove(SessionKeys.Data);
            return new EmptyResult();
        }

        public ActionResult Download(long[] documentIds, bool allSearch)
        {
            // A null array becomes empty, and a missing list becomes empty, so the count check
            // below cannot hit a null.
            if (documentIds == null) documentIds = new long[0];
            if (Session[SessionKeys.Data] == null) Session[SessionKeys.Data] = new List<InvalidEntriesModel>();

            // At most 31 files per request: 32 selected ids are refused, and so is an all-search
            // whose stored list holds more than 31 rows.
            if (documentIds.Length > 31 ||
                (allSearch &&
                (Session[SessionKeys.Data] as List<InvalidEntriesModel>).Count > 31))
            {
                ModelState.AddModelError("", Language.InvalidEntriesDownloadActionMsg_002);
                return ModelState.JsonValidation();
            }

            // The default name is for several files; PrepareFile appends ".zip" to it.
            var model = new InvalidEntriesDownloadModel()
            {
                FileName = "DownloadPackage",
                FilePath = string.Empty,
                Type = Models.InvalidEntries.FileDownloadType.Download
            };

            InvalidEntriesModel document = null;

            // For one id the row must be in the stored list. The suggested name is the base of the
            // display name plus the extension of the stored path, e.g. File "report.txt" with
            // FilePath "c:\x\a.xml" gives "report.xml".
            if (documentIds.Length == 1)
            {
                document = (Session[SessionKeys.Data] as List<InvalidEntriesModel>).FirstOrDefault(x => x.DocumentId == documentIds[0]);

                if (document == null)
                {
                    ModelState.AddModelError("", "Nenhum registro encontrado.");
                    return ModelState.JsonValidation();
                }

                var ext = Path.GetExtension(document.FilePath);
                var fileName = Path.GetFileNameWithoutExtension(document.File);

                model.DocumentIds = new long[1] { documentIds[0] };
                model.FileName = string.Format("{0}{1}", fileName, ext);
                model.FilePath = document.FilePath;
            }
            else model.DocumentIds = documentIds;

            return PartialView("_Download", model);
        }

        public ActionResult Export(long[] documentIds)
        {
            // Refused when an explicit empty id array is sent or no rows are stored; a null array
            // is allowed and means the whole list.
            if ((documentIds != null && documentIds.Any() == false) ||
            (Session[SessionKeys.Data] as List<InvalidEntriesModel>) == null ||
            (Session[SessionKeys.Data] as List<InvalidEntriesModel>).Any() == false)
            {
                ModelState.AddModelError("", "Nenhum registro encontrado.");
                return ModelState.JsonValidation();
            }

            var model = new InvalidEntriesDownloadModel()
            {
                DocumentIds = documentIds,
                Type = Models.InvalidEntries.FileDownloadType.Export,
                Selection = (documentIds != null && documentIds.Length > 0) ? 0 : 1
            };

            return PartialView("_Download", model);
        }

        /// <summary>
        /// Builds the file result and keeps it in session, answering with a JSON status; an empty
        /// ResultStatus tells the client to fetch it through GetFile.
        /// </summary>
        public ActionResult PrepareFile(InvalidEntriesDownloadModel document)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(document.FileName))
                {
                    return new JsonResult
                    {
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                        Data = new { ResultStatus = "Error", Message = "Informe o nome do arquivo para download" }
                    };
                }

                ActionResult actionResult = null;
                // The session rows are turned back into VOs lazily, so date parsing happens only
                // when data is enumerated; a parse error or a missing list ends in the catch.
                IEnumerable<InvalidEntryDocumentMonitorVO> data = (Session[SessionKeys.Data] as List<InvalidEntriesModel>)
                    .Select(doc => new InvalidEntryDocumentMonitorVO
                    {
                        Id = doc.DocumentId,
                        KindDisplay = doc.Origin.ToString(),
                        EmailSender = doc.Sender,
                        EntryTitle = doc.Title,
                        FileName = doc.File,
                        MessageDisplay = doc.Reason,
                        EntryDate = Convert.ToDateTime(doc.Date),
                        FilePath = doc.FilePath
                    });

                if (document.Type == Models.InvalidEntries.FileDownloadType.Download)
                {
                    // A single positive id streams that file directly; every other case builds a
                    // zip.
                    if (document.DocumentIds != null && document.DocumentIds.Length == 1 && document.DocumentIds[0] > 0)
                    {
                        var selected = data.FirstOrDefault(x => x.Id == document.DocumentIds[0]);

                        // The file must exist on the server disk now, not only when it was listed.
                        if (selected == null || string.IsNullOrWhiteSpace(selected.FilePath) || !System.IO.File.Exists(selected.FilePath))
                        {
                            return new JsonResult
                            {
                                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                                Data = new { ResultStatus = "Error", Message = "Não foi possivel localizar o arquivo" }
                            };
                        }

                        document.FilePath = selected.FilePath;

                        // A name typed without an extension gets the extension of the stored path,
                        // e.g. "nota" with "a.xml" becomes "nota.xml".
                        if (string.IsNullOrWhiteSpace(Path.GetExtension(document.FileName)))
                            document.FileName = document.FileName + Path.GetExtension(document.FilePath);

                        actionResult = new FilePathResult(document.FilePath, "application/download")
                        {
                            FileDownloadName = document.FileName
                        };
                    }
                    else
                    {
                        // A null id array keeps the whole stored list in the zip.
                        if (document.DocumentIds != null) data = data.Where(x => document.DocumentIds.Contains(x.Id));
                        int count = 0;

                        // count is the number of files found on disk; missing files are skipped,
                        // so an error is sent only when none of them exist.
                        var content = GetZipBytesFromDocuments(data.ToList(), out count);

                        if (count == 0)
                        {
                            return new JsonResult
                            {
                                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                                Data = new { ResultStatus = "Error", Message = "Não foi possivel localizar nenhum dos arquivos selecionados" }
                            };
                        }

                        actionResult = new FileContentResult(content, "application/download")
                        {
                            FileDownloadName = string.Format("{0}.zip", document.FileName)
                        };
                    }
                }
                else
                {
                    if (document.Selection == 0) data = data.Where(x => document.DocumentIds.Contains(x.Id));

                    if (!(data.Count() > 0))
                    {
                        return new JsonResult
                        {
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                            Data = new { ResultStatus = "Error", Message = "Nenhum documento encontrado" }
                        };
                    }

                    StringBuilder sb = new StringBuilder();
                    // The header names the columns in the order each row is written below,
                    // separated by semicolons.
                    sb.AppendLine("Origem;Remetente;Título;Arquivo;Motivo;Data e Hora");

                    // The file column joins the display name base with the stored path extension,
                    // as Download does, and the date uses a fixed dd/MM/yyyy HH:mm:ss pattern
                    // whatever the server culture.
                    data.ForEach(item => sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5}", item.KindDisplay, item.EmailSender, item.EntryTitle, String.Concat(Path.GetFileNameWithoutExtension(item.FileName), Path.GetExtension(item.FilePath)), item.MessageDisplay, item.EntryDate.ToString("dd/MM/yyyy HH:mm:ss"))));
                    var msg = uUtil.ConvertStringByteArray(sb.ToString());
                    actionResult = new FileContentResult(msg, "application/download")
                    {
                        FileDownloadName = string.Format("{0}.csv", document.FileName)
                    };
                }

                // The result waits in session until GetFile; a later PrepareFile call replaces it.
                Session[SessionKeys.TempBuffer] = actionResult;

                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new { ResultStatus = string.Empty, Message = string.Empty }
                };
            }
            catch (Exception)
            {
                return new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new { ResultStatus = "Error", Message = "Não foi possivel localizar o arquivo" }
                };
            }
        }

        /// <summary>
        /// Returns whatever PrepareFile last stored, or null when nothing was stored.
        /// </summary>
        [HttpPost]
        public ActionResult GetFile()
        {
            return (ActionResult)Session[SessionKeys.TempBuffer];
        }

        #endregion Controller Methods

        #region Auxiliary Methods

        /// <summary>
        /// Writes each existing file as one zip entry named by its display file name and stamped
        /// with the current time, at the highest compression level, and counts the entries written.
        /// </summary>
        private byte[] GetZipBytesFromDocuments(List<InvalidEntryDocumentMonitorVO> documents, out int count)
        {
            MemoryStream outputStream = new MemoryStream();
            count = 0;

            using (ZipOutputStream _stream = new ZipOutputStream(outputStream))
            {
                _stream.SetLevel(9); // 0-9, 9 being the highest compression

                foreach (var doc in documents)
                {
                    // Paths that no longer exist are skipped without an entry and without raising
                    // the count.
                    if (System.IO.File.Exists(doc.FilePath))
                    {
                        var rawData = System.IO.File.ReadAllBytes(doc.FilePath);

                        // For ".xml" names, in any case, the bytes are copied into a buffer of
                        // exactly their length, so GetBuffer yields the same bytes as rawData;
                        // other files are written straight from rawData.
                        if (doc.FileName.ToLower().EndsWith(".xml"))
                        {
                            int bufferLength = rawData.Length;
                            var memoryStream = new MemoryStream(new byte[bufferLength], 0, bufferLength, true, true);

                            memoryStream.Write(rawData, 0, rawData.Length);
                            var byteInfo = memoryStream.GetBuffer();

                            ZipEntry zEntry = new ZipEntry(doc.FileName);
                            zEntry.DateTime = DateTime.Now;

                            _stream.PutNextEntry(zEntry);
                            _stream.Write(byteInfo, 0, byteInfo.Length);
                        }
                        else
                        {
                            ZipEntry zEntry = new ZipEntry(doc.FileName);
                            zEntry.DateTime = DateTime.Now;

                            _stream.PutNextEntry(zEntry);
                            _stream.Write(rawData, 0, rawData.Length);
                        }

                        count++;
                    }
                }
            }

            // The array is read after the zip stream is disposed, so the zip's closing records are
            // already written; MemoryStream.ToArray still works on a closed stream.
            return outputStream.ToArray();
        }

        /// <summary>
        /// Builds the page's two toolbar actions, Export first and Download second, each pointing
        /// to this controller's action of that name.
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            var ret = new List<DocumentActionModel>();

            ret.Add(new DocumentActionModel
            {
                Title = Language.InvalidEntriesActionsExport,
                Tooltip = Language.InvalidEntriesActionsExportTT,
                ImageUrl = "icon-svg-file-upload",
                Action = Url.Content("~/InvalidEntries/Export"),
                Type = "content"
            });

            ret.Add(new DocumentActionModel
            {
                Title = Language.InvalidEntriesActionsDownload,
                Tooltip = Language.InvalidEntriesActionsDownloadTT,
                ImageUrl = "icon-svg-file-download",
                Action = Url.Content("~/InvalidEntries/Download"),
                Type = "content"
            });

            return ret;
        }

        /// <summary>
        /// Keeps only job rows whose KIND is 10, 11, 12 or -1, sorted by SORTER and then NAME; each
        /// row's first column becomes the option value and its second the option text.
        /// </summary>
        private SelectList LoadJobs()
        {
            var jobs = Helper.GetJobs(true);
            var selectList = new SelectList(
                jobs
                .Select("KIND = 10 OR KIND = 11 OR KIND = 12 OR KIND = -1", "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
            return selectList;
        }

        /// <summary>
        /// Starts the sender drop-down with only the "all" label until LoadSenders fills it for a
        /// chosen job.
        /// </summary>
        private SelectList CreateEmptySenderList()
        {
            var senders = new List<string>();
            senders.Insert(0, Language.DocumentsFilterAll);

            return new SelectList(
                senders.Select(x => new { text = x, value = x }));
        }
        #endregion Auxiliary Methods
    }
}

/*
 * Lets users of the entry-document monitor ask for a CSV export, create an asynchronous export
 * request, list their requests, cancel them and download the files produced. ExportCSV checks that
 * the Cold file-generator database and a registered entry-type generator instance exist, then
 * chooses which dialog to show. CreateCSVRequest serializes the search filter kept in session into
 * a ColdRequestVO and stores it through the Cold service. LoadRequests fills the
 * "gridRequestsEntry" session list that Requests, CancelRequest and AjaxRequests rely on, so it
 * must run before the grid is read. GetRequestColdService supplies every request-related call with
 * a Cold service bound to the file-generator connection.
 */
namespace eMonitor.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.Mvc;
    using eMonitor.App_GlobalResources;
    using Helpers;
    using Models;
    using JalvaTec.Core.DAL;
    using JalvaTec.eForms.Services.Business.ColdInstance;
    using JalvaTec.eForms.Services.Business.EntryDocuments;
    using JalvaTec.eForms.Services.Business.Events;
    using JalvaTec.eForms.Services.Business.User;
    using JalvaTec.eForms.VO;
    using JalvaTec.eForms.VO.CData;
    using JalvaTec.eForms.VO.Cold;
    using JalvaTec.eForms.VO.ColdInstance;
    using JalvaTec.eForms.VO.Monitor;
    using JalvaTec.eForms.VO.Util;
    using JalvaTec.Services.Business;
    using JalvaTec.Services.Business.Cold;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Business.OutputConnection;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Manager;
    using JalvaTec.Services.Provider;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using Telerik.Web.Mvc;

    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        /// Exports to CSV.
        /// </summary>
        /// <param name="documentIds">The document ids.</param>
        /// <param name="allSearch">if set to <c>true</c> [all search].</param>
        /// <returns></returns>
        public ActionResult ExportCSV(long[] documentIds, bool allSearch)
        {
            // A missing or empty selection is rejected before any configuration or service is
            // touched.
            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(string.Empty, Language.ProcessDocumentSelectLeastOneDocument);
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            // Clears any buffered temporary data left in the session by an earlier action.
            Session[SessionKeys.TempBuffer] = null;

            try
            {
                // Without a file-generator connection string no request could be stored, so the
                // dialog is refused with a validation message instead of failing later in
                // GetRequestColdService.
                if (GeneralSettings.Instance.ColdConfig?.FileGeneratorDabaseConnection == null ||
                     string.IsNullOrWhiteSpace(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString))
                {
                    return JsonValidationError(string.Empty, "Não será possível solicitar o relatório pois o Cold Export não foi configurado");
                }

                var coldInstanceService = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
                // Only instances that are registered and whose kind is Entry count; generator
                // instances for other document kinds do not satisfy this check.
                bool existsColdFileGeneratorEntryInstanceRegistered = coldInstanceService.FindAllColdFileGeneratorInstances().Where(x => x.Registered && x.Kind == ColdFileGeneratorFileType.Entry).Any();

                if (!existsColdFileGeneratorEntryInstanceRegistered)
                {
                    return JsonValidationError(string.Empty, "Não será possível solicitar o relatório pois não existe uma instância do Cold File Generator para este tipo de documento");
                }

                var model = new EntryDocumentsExportCSVModel()
                {
                    DocumentIds = documentIds,
                    IsAllSearch = allSearch
                };

                // The "_RequestCSV" dialog is chosen only when every search result is wanted and
                // the database provider is not Informix; a plain selection, or any Informix
                // provider, gets the "_ExportCSV" dialog.
                return allSearch && !(DatabaseContext.Instance.Provider is ConnectorInformixProvider) ?
                    PartialView("_RequestCSV", model) :
                    PartialView("_ExportCSV", model);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                // Any failure is written to the event viewer and the user gets a generic download
                // error message.
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsDownloadActionMsg_006);
            }
        }

        public ActionResult CreateCSVRequest(EntryDocumentsExportCSVModel exportData)
        {
            try
            {
                // A blank request name raises a BusinessException, but the catch below turns it
                // into the same generic error result as every other failure.
                if (string.IsNullOrWhiteSpace(exportData.RequestName))
                    throw new BusinessException("Informe a identificação para esta solicitação.");

                // The filter comes from the session under "EntryDocumentsFilterModel" rather than
                // from the posted model, so the request repeats the user's last search.
                var filterModel = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

                var filter = TransformFilterToData(_command, filterModel);
                // The converted filter is serialized and wrapped in a CDATA value so it can be
                // stored inside the request's data and replayed by the file generator.
                var monitorData = new CDATA(CoreUtil.Serialize(filter, null));

                var coldService = GetRequestColdService();
                var currentUser = Helper.GetCurrentUser();

                var request = new ColdRequestVO
                {
                    UserName = currentUser.UserName,
                    Domain = currentUser.Domain,
                    RequestDate = DateTime.Now,
                    RequestName = exportData.RequestName
                };

                // RequestSource.MonitorEntry marks the request as an entry-document export, and
                // LoadRequests lists only requests with this source.
                request.RequestData.RequestSource = RequestSource.MonitorEntry;
                request.RequestData.MonitorFilter = monitorData;
                request.RequestData.Options.IsCSV = true;
                // These three column flags copy the current user's display settings, so the CSV
                // shows the same optional columns the user can see in the grid.
                request.RequestData.ShowDestColumn = currentUser.Config.Fields.AllowDisplayColumnFilterDest;
                request.RequestData.ShowEmitCnpjColumn = currentUser.Config.Fields.AllowDisplayEmitCNPJColumn;
                request.RequestData.ShowLastRejectionColumn = currentUser.Config.Fields.AllowDisplayColumnLastRejectionOfTheDocument;

                coldService.InsertRequest(request);

                // An empty Result and Message signal success to the caller; the catch below sets
                // Result to "Error".
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Result = string.Empty, Message = string.Empty } };
            }
            catch
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Result = "Error", Message = "A requisição não pode ser criada" } };
            }
        }

        private IColdService GetRequestColdService()
        {
            // Each call creates a new ConnectionData pointing at the file-generator database, so
            // these methods always use that database, not the application's default connection.
            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = new ColdConnectionVO();
            coldService.ConnectionData.databaseConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            coldService.ConnectionData.providerKind = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;

            return coldService;
        }

        private string _alerts
        {
            get
            {
                return (string)ViewData["alerts"];
            }
            set
            {
                ViewData["alerts"] = value;
            }
        }

        #region Download Request

        public ActionResult Requests()
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            Session[SessionKeys.TempBuffer] = null;

            try
            {
                // Rebuilds the session grid from the Cold service before the partial view reads
                // it.
                LoadRequests();

                return this.PartialView("_Requests", _gridRequests);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsDownloadActionMsg_006);
            }
        }

        /// <summary>
        /// Holds the request list in the session between LoadRequests and the later grid calls; it
        /// is null until LoadRequests has run in the session.
        /// </summary>
        private List<EntryDocumentsRequestModel> _gridRequests
        {
            get
            {
                return (List<EntryDocumentsRequestModel>)Session["gridRequestsEntry"];
            }
            set
            {
                Session.Add("gridRequestsEntry", value);
            }
        }

        [Authorize]
        public ActionResult LoadRequests()
        {
            // Load Configuration
            GeneralSettings.Instance.Load();

            IColdService coldService = GetRequestColdService();

            var currentUser = Helper.GetCurrentUser();
            var gridRequests = new List<EntryDocumentsRequestModel>();
            var requests = coldService.FindAllDownloadRequestByUser(new ColdUserEntityDTO() { Id = currentUser.Id, Domain = currentUser.Domain, UserName = currentUser.UserName });

            foreach (var request in requests)
            {
                // Each request's XML data must be deserialized before RequestData can be read for
                // its source.
                request.DeserializeXmlData();

                // Requests from other sources are skipped, so the grid shows only this user's
                // entry-document exports.
                if (request.RequestData.RequestSource == RequestSource.MonitorEntry)
                {

                    var model = new EntryDocumentsRequestModel();
                    model.RequestId = request.RequestId;
                    model.RequestName = request.RequestName;
                    model.RequestDate = request.RequestDate;
                    model.FinishDate = request.FinishDate;
                    model.RequestStatus = request.RequestStatus;
                    model.Percentage = request.Percentage;
                    model.RequestType = request.RequestType;

                    gridRequests.Add(model);
                }
            }

            _gridRequests = gridRequests;

            ViewData["lblInformation1"] = _informationMessage;

            return this.View(_gridRequests);
        }

        [Authorize]
        public JsonResult CancelRequest(int id)
        {
            IColdService coldService = GetRequestColdService();
            var request = coldService.FindRequestById(id);

            var resultado = new Dictionary<string, string>();

            // A cancel takes effect only if the request is still Processing and belongs to the
            // current user; any other case returns the error entry and leaves the status
            // unchanged.
            if (request.RequestStatus == RequestStatus.Processing && Helper.RequestBelongsToCurrentUser(coldService, id))
            {
                coldService.UpdateRequestStatus(id, RequestStatus.Canceled);
                resultado.Add("success", string.Empty);
            }
            else
            {
                resultado.Add("error", "Apenas solicitações em processamento podem ser canceladas.");
            }

            // Refreshes the session grid so the next grid call shows the new status.
            LoadRequests();

            return Json(resultado);
        }

        [Authorize]
        public ActionResult RequestsAvailable(int id)
        {
            IColdService coldService = GetRequestColdService();
            // Ownership is checked before any request data is read, and a request owned by someone
            // else returns HTTP 403.
            if (!Helper.RequestBelongsToCurrentUser(coldService, id))
                return new HttpStatusCodeResult(403);

            var request = coldService.FindRequestById(id);

            var instances = coldService.LoadRequestInstanceStatus(id);
            var listResultItems = new List<SelectListItem>();

            bool hasLinkDownloadsAddress = !string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.DownloadsAddress);

            // Adds a trailing slash to the shared download address so the instance folder can be
            // appended directly.
            if (hasLinkDownloadsAddress && !GeneralSettings.Instance.ColdConfig.DownloadsAddress.EndsWith(@"/"))
                GeneralSettings.Instance.ColdConfig.DownloadsAddress += @"/";

            if (instances != null)
            {
                foreach (var instance in instances)
                {
                    string filename = Path.GetFileName(instance.FileName);

                    if (hasLinkDownloadsAddress)
                    {
                        var filenameArray = filename.Split('_');

                        // With a download address set, a file name that splits into exactly four
                        // parts on '_' is shown with the last part replaced by ".ZIP"; for example
                        // "A_B_C_D.txt" becomes "A_B_C.ZIP". Other names are shown unchanged.
                        if (filenameArray.Length == 4)
                            filename = filenameArray[0] + "_" + filenameArray[1] + "_" + filenameArray[2] + ".ZIP";

                        // The link value becomes the download address plus an "Instancia <id>/"
                        // folder and the original file name, so the link keeps the original file
                        // name while the shown text may be shortened.
                        instance.FileName = GeneralSettings.Instance.ColdConfig.DownloadsAddress + @"Instancia " + instance.InstanceId.ToString() + @"/" + Path.GetFileName(instance.FileName);
                    }

                    // Text is the name shown to the user and Value is the path or link used for
                    // the download.
                    listResultItems.Add(new SelectListItem { Text = filename, Value = instance.FileName });

                }
            }

            ViewData["lblID"] = string.Format(" (ID {0})", id.ToString());
            // Lets the view tell whether the request has finished, for example to decide how to
            // present the files.
            ViewData["requestFinished"] = request.RequestStatus == RequestStatus.Finished;

            return this.View(listResultItems);
        }

        [GridAction]
        public ActionResult AjaxRequests()
        {
            // Reads the list cached by LoadRequests rather than querying the Cold service again.
            return View(new GridModel(_gridRequests));
        }

        [Authorize, HttpPost]
        public void DoDownload(string filename)
        {
            if (!String.IsNullOrEmpty(filename))
            {
                IColdService coldService = GetRequestColdService();
                // A file that does not belong to one of the current user's requests is silently
                // ignored.
                if (!Helper.RequestFileBelongsToCurrentUser(coldService, filename))
                    return;
                // The name is the text after the last backslash and the extension drops its dot;
                // for example "C:\out\a_b.zip" gives "a_b.zip" and "zip".
                int pos = filename.LastIndexOf('\\');
                string nomeArquivo = filename.Substring(pos + 1);
                string extArquivo = Path.GetExtension(filename).Replace(".", "");

                PDFXMLGenerator.SaveOpenDocument(filename, nomeArquivo, extArquivo, this);

                // The file is deleted after it has been sent, so each generated file can be
                // downloaded through this action only once.
                PDFXMLGenerator.DeleteFile(filename);
            }
        }

        #endregion

        #region Consult DFe

        private void GetConsultDFeFormat(EntryDocumentsConsultDFeModel downloadDocument)
        {
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var eventsService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

            // The MDe reception XML format is offered only when the document's log shows a
            // successful MDe reception status.
            if (logDocumentService.HasStatus(downloadDocument.DocumentId, LogDocumentStatusEnum.CstatMDeRecepcaoComSucesso))
            {
                downloadDocument.ListFormat.Add(new SelectListItem()
                {
                    Text = EntryDownloadKindEnum.CstatMDeRecepcaoXml.GetDescription(),
                    Value = EntryDownloadKindEnum.CstatMDeRecepcaoXml.ToString()
                });
            }
        }

        #endregion
    }
}

/*
 * Serves the current user's download requests from the Cold service: it lists them, cancels one,
 * lists the files one produced, and sends a file. GetRequestColdService builds each service handle
 * with the connection taken from general settings. LoadRequests keeps only the requests whose
 * source is Monitor and stores them in the session under "gridRequests". Requests and AjaxRequests
 * render that stored list, so LoadRequests has to run first in a session. Before a request or file
 * is changed, listed or sent, the code checks that it belongs to the current user.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using eMonitor.Helpers;
using eMonitor.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Xml.XPath;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// ConnectionData is overwritten on each call with the ColdConfig file generator connection
        /// string and provider, so every caller gets a handle that points at that database.
        /// </summary>
        private IColdService GetRequestColdService()
        {
            var coldService =
                (IColdService)
                    ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);

            coldService.ConnectionData = new JalvaTec.Services.Business.OutputConnection.ColdConnectionVO
            {
                databaseConnection =
                    GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection
                                   .ConnectionString,
                providerKind =
                    GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider
            };
            return coldService;
        }

        /// <summary>
        /// Shown on the request grid through ViewData "lblInformation1" each time LoadRequests
        /// runs.
        /// </summary>
        private readonly string _informationMessage = "As solicitações finalizadas há mais de 48h serão excluídas.";

        private string _alerts
        {
            get { return (string)ViewData["alerts"]; }
            set { ViewData["alerts"] = value; }
        }

        public ActionResult Requests()
        {
            var result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            // The temporary buffer held in the session is cleared on every refresh of the request
            // list.
            Session[SessionKeys.TempBuffer] = null;
            try
            {
                LoadRequests();
                // LoadRequests fills the session list and its own View result is discarded, so the
                // partial view is rendered from the session copy.
                return PartialView("_Requests", _gridRequests);
            }
            catch (Exception ex)
            {
                // On any failure the exception goes to the event viewer and the caller gets a JSON
                // validation error instead of the partial HTML.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, App_GlobalResources.Language.ProcessedDocumentsDownloadActionMsg_006);
            }
        }
        /// <summary>
        /// Backed by the session and null until LoadRequests has run once. Session.Add replaces an
        /// existing entry with the same key.
        /// </summary>
        private List<ProcessedDocumentsRequestModel> _gridRequests
        {
            get { return (List<ProcessedDocumentsRequestModel>)Session["gridRequests"]; }
            set { Session.Add("gridRequests", value); }
        }

        [AuthorizeAttribute]
        public ActionResult LoadRequests()
        {
            // Settings are reloaded before the service is built, so GetRequestColdService reads
            // the connection from the fresh values.
            GeneralSettings.Instance.Load();

            IColdService outputService = GetRequestColdService();
            var currentUser = Helper.GetCurrentUser();
            var requests = new List<ProcessedDocumentsRequestModel>();
            List<ColdRequestVO> listRequests;
            listRequests = outputService.FindAllDownloadRequestByUser(new ColdUserEntityDTO()
            {
                Id = currentUser.Id,
                Domain = currentUser.Domain,
                UserName = currentUser.UserName
            });

            foreach (var requestVO in listRequests)
            {
                // The request's XML is deserialized before RequestData is read for the source
                // check below.
                requestVO.DeserializeXmlData();
                // Requests from any other source are dropped. For example, three requests of which
                // one came from Monitor give a grid with one row.
                if (requestVO.RequestData.RequestSource == RequestSource.Monitor)
                {
                    var request = new ProcessedDocumentsRequestModel();
                    request.RequestId = requestVO.RequestId;
                    request.RequestName = requestVO.RequestName;
                    request.RequestDate = requestVO.RequestDate;
                    request.FinishDate = requestVO.FinishDate;
                    request.RequestStatus = requestVO.RequestStatus;
                    request.Percentage = requestVO.Percentage;
                    request.RequestType = requestVO.RequestType;

                    requests.Add(request);
                }
            }

            // This replaces the session snapshot that AjaxRequests later pages and sorts over.
            _gridRequests = requests;
            ViewData["lblInformation1"] = _informationMessage;

            return View(_gridRequests);
        }

        [AuthorizeAttribute]
        public JsonResult CancelRequest(int id)
        {
            IColdService outputService = GetRequestColdService();
            // The request is loaded before the ownership check, but its status is only read on the
            // branch where the user owns it.
            var request = outputService.FindRequestById(id);

            var response = new Dictionary<string, string>();
            if (!Helper.RequestBelongsToCurrentUser(outputService, id))
            {
                response.Add("error", "Solicitação não encontrada.");
            }
            else if (request.RequestStatus == RequestStatus.Processing)
            {
                // Only a request in Processing can be cancelled. A finished or already cancelled
                // request gets the error message.
                outputService.UpdateRequestStatus(id, RequestStatus.Canceled);
                response.Add("success", string.Empty);
            }
            else
            {
                response.Add("error", "Apenas solicitações em processamento podem ser canceladas.");
            }

            // Refreshes the session list so that the next grid call shows the new status. The
            // returned view is ignored.
            LoadRequests();
            return Json(response);
        }

        [AuthorizeAttribute]
        public ActionResult RequestsAvailable(int id)
        {
            IColdService outputService = GetRequestColdService();
            // A request owned by someone else gets 403 before any of its data is loaded.
            if (!Helper.RequestBelongsToCurrentUser(outputService, id))
                return new HttpStatusCodeResult(403);

            ColdRequestVO request = outputService.FindRequestById(id);
            List<RequestInstance> requestInstaces = outputService.LoadRequestInstanceStatus(id);

            var files = new List<SelectListItem>();
            var downloadsAddressIsValid = !String.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.DownloadsAddress);

            // The trailing slash is appended to the shared settings object itself, so it persists
            // for later calls. For example, "dl" becomes "dl/".
            if (downloadsAddressIsValid && !GeneralSettings.Instance.ColdConfig.DownloadsAddress.EndsWith("/"))
                GeneralSettings.Instance.ColdConfig.DownloadsAddress += "/";

            if (requestInstaces != null)
            {
                foreach (RequestInstance instance in requestInstaces)
                {
                    var filename = Path.GetFileName(instance.FileName);
                    if (downloadsAddressIsValid)
                    {
                        // Only the display text is shortened: "A_B_C_D.zip" is shown as
                        // "A_B_C.ZIP", and names with a different number of parts are shown
                        // unchanged. The value becomes the address, then "Instancia " and the
                        // instance id, then "/" and the original file name. Without an address,
                        // the value stays the instance's stored path.
                        string[] splitedFileName = filename.Split('_');
                        if (splitedFileName.Length == 4)
                            filename = splitedFileName[0] + "_" + splitedFileName[1] + "_" +
                                       splitedFileName[2] + ".ZIP";
                        instance.FileName =
                            GeneralSettings.Instance.ColdConfig.DownloadsAddress + "Instancia " +
                            instance.InstanceId.ToString() + "/" + Path.GetFileName(instance.FileName);
                    }
                    files.Add(new SelectListItem { Text = filename, Value = instance.FileName });
                }
            }

            ViewData["lblID"] = string.Format(" (ID {0})", id.ToString());
            // Tells the view whether the request is Finished.
            ViewData["requestFinished"] = (request.RequestStatus == RequestStatus.Finished);
            return View(files);
        }

        [Telerik.Web.Mvc.GridActionAttribute]
        public ActionResult AjaxRequests()
        {
            // Pages over the list stored by LoadRequests. It is null if LoadRequests has not run
            // in this session.
            return View(new Telerik.Web.Mvc.GridModel(_gridRequests));
        }

        [AuthorizeAttribute, HttpPost]
        public void DoDownload(string filename)
        {
            if (!String.IsNullOrEmpty(filename))
            {
                IColdService outputService = GetRequestColdService();
                if (!Helper.RequestFileBelongsToCurrentUser(outputService, filename))
                    return;
                // The name is the text after the last backslash. With no backslash, i is -1 and
                // the whole string is used. For example, "x\y\r.zip" gives the name "r.zip" and
                // the extension "zip".
                int i = filename.LastIndexOf('\\');
                string name = filename.Substring(i + 1);
                string extension = Path.GetExtension(filename).Replace(".", "");
                PDFXMLGenerator.SaveOpenDocument(filename, name, extension, this);
                // The file is deleted after SaveOpenDocument returns, so a second download of the
                // same path finds nothing to send.
                PDFXMLGenerator.DeleteFile(filename);
            }
        }

        private static Dictionary<Guid, DateTime> _guidsForConnect = new Dictionary<Guid, DateTime>();

        /// <summary>
        /// DHRegEvento.Value throws when the date is null. The date is written day first, Itens is
        /// always "...", and listItens comes from getItens on DocumentLegacy.
        /// </summary>
        private ExtensionListModel CreateExtensionListModel(EventsVO x) => new ExtensionListModel
        {
            EventId = x.EventID,
            EventDate = x.DHRegEvento.Value.ToString("dd/MM/yyyy HH:mm:ss"),
            EventType = x.TpEvento,
            EventTypeDescription = ((JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)x.TpEvento).GetDescription(),
            NumberProtocol = x.NProt.ToString(),
            Sequential = x.NSeq.ToString(),
            ProcessDataId = x.ProcessDataID,
            Itens = "...",
            DocumentLegacy = x.DocumentLegacy,
            listItens = getItens(x.DocumentLegacy)
        };

        /// <summary>
        /// Builds exactly the same fields from the event as CreateExtensionListModel.
        /// </summary>
        private ExtensionListModel CreateEventExtensionListModel(EventsVO x) => new ExtensionListModel
        {
            EventId = x.EventID,
            EventDate = x.DHRegEvento.Value.ToString("dd/MM/yyyy HH:mm:ss"),
            EventType = x.TpEvento,
            EventTypeDescription = ((JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)x.TpEvento).GetDescription(),
            NumberProtocol = x.NProt.ToString(),
            Sequential = x.NSeq.ToString(),
            ProcessDataId = x.ProcessDataID,
            Itens = "...",
            DocumentLegacy = x.DocumentLegacy,
            listItens = getItens(x.DocumentLegacy)
        };
    }
}

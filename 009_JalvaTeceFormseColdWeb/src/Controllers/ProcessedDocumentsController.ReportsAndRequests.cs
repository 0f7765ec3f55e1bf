/*
 * Turns the user's current search, which is kept in session, into queued work for the request
 * service: report requests, CSV export requests and BI download requests. It also lists the
 * signed-in user's requests, shows the files a request has produced, and cancels requests that are
 * still processing. The search filters come from the session's QueryArguments list, and the sort
 * comes from the controller's _sortSearch field. Both are turned into a query before the request
 * is stored. ExportCSV must run before DoExportCSV, because the second reads the row ids the first
 * saves in session. AllowViewActions tells the client which of these actions to offer.
 */
using Microsoft.IdentityModel.Tokens;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.Extensions;

/* CRIAÇÃO E GESTÃO DE TELAS - DOCUMENTOS COLD */

namespace JalvaTec.eForms.eColdWeb.Controllers
{  
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region Relatório
        /// <summary>
        /// Builds a fixed list of six report choices whose Value strings run from "0" to "5";
        /// GenerateReport maps a ReportEnum to ReportType by its integer value, so a choice's value
        /// lines up with the enum member of that number.
        /// </summary>
        public JsonResult GetReportOptions()
        {

            List<System.Web.Mvc.SelectListItem> fItems = new List<System.Web.Mvc.SelectListItem>
            {
                new System.Web.Mvc.SelectListItem() { Value = "0", Text = "Capa das Notas Fiscais"},
                new System.Web.Mvc.SelectListItem() { Value = "1", Text = "Detalhes das Notas Fiscais" },
                new System.Web.Mvc.SelectListItem() { Value = "2", Text = "Carta de Correção" },
                new System.Web.Mvc.SelectListItem() { Value = "3", Text = "Manifestação do Destinatário" },
                new System.Web.Mvc.SelectListItem() { Value = "4", Text = "Notas Referenciadas" },
                new System.Web.Mvc.SelectListItem() { Value = "5", Text = "CTe x NFe" }

		};

            // AllowGet is required because MVC's Json otherwise rejects GET requests with an
            // error.
            return Json(fItems, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Checks that the last search found rows, builds the report query from the stored search,
        /// and queues a report request. Every outcome, including a failure, comes back as a JSON
        /// string, and failures start with "[Error]", so a caller must test the text rather than
        /// the HTTP status.
        /// </summary>
        [Authorize]
        [HttpPost]
        public ActionResult GenerateReport(ReportModel report)
        {
            //nenhum record retornado
            report.CountDocs = _recordsCount;
            // The controller's _recordsCount is copied into the model first; zero or a negative
            // count stops here and no request is stored.
            if (report.CountDocs <= 0)
                return Json("Nenhum registro encontrado com os filtros que foram aplicados, revise os filtros e realize uma nova busca.");

            try
            {
                // For example, ReportName "Capa" and RequestName "Jan" give the request name "Capa
                // - Jan".
                var requestName = report.ReportName + " - " + report.RequestName;

                // The metadata selected in the session decides the connection and the permission
                // filter used for every later step.
                var this_Metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
                var fIColdFileGeneratorInstanceService = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
                var fConnectionVO = StoreContext.GetColdConnection(this, this_Metadata.name);
                var fPermissionFilter = StoreContext.GetPermissionFilter(this, this_Metadata.oid);

                //Se possui campos Allowables List porém não possui permissionamento, não executa a busca.
                if (this_Metadata.GetAllowebleFieldList().Count > 0 && fPermissionFilter.Count == 0)
                    throw new BusinessException("Sem permissão.");


                // This is the search arguments list saved in session; it may be null, and both
                // helpers then treat it as having no filters.
                var rangeValues = (List<QueryItemVO>)StoreContext.GetFromSession(this, SessionKeys.QueryArguments);
                // Any STATUSNFE argument is pulled out as a separate manifestation filter, and
                // CreateQueryItems drops the values "1" and "2" from the ordinary query items.
                var manifestationDocumentFilter = DetermineDocumentFilter(rangeValues);
                var fQueryItem = CreateQueryItems(rangeValues);

                var sortField = String.IsNullOrEmpty(_sortSearch) ? "OID" : _sortSearch;
                var reportType = report.ReportType.ToString();
                var isReport = true;
                // UpdateReport counts as false when ColdConfig is null or its setting has no
                // value.
                var updated = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig?.UpdateReport ?? false;

                // The report query is built here, with isReport set to true, the integer report
                // type as text, and the manifestation filter.
                var reportQuery = fIColdFileGeneratorInstanceService.GetQueryToGenerateReportCSV(isReport, reportType, fQueryItem, fPermissionFilter, fConnectionVO, this_Metadata, sortField, manifestationDocumentFilter, updated);

                var userDTO = StoreContext.GetCurrentUser(this);
                var requestVO = new ColdRequestVO
                {
                    ColdConnectionId = fConnectionVO.id,
                    UserName = userDTO.UserName,
                    Domain = userDTO.Domain,
                    RequestDate = DateTime.Now,
                    RequestName = requestName,
                    RequestData = new ColdRequestDataVO
                    {
                        reportQuery = reportQuery,
                        Options = new TPRequestDataOptions { IsReport = true, ReportType = ConvertEnumReport(report.ReportType) }
                    }
                };
                var reportTypeEnum = ConvertEnumReport(report.ReportType);
                requestVO.RequestData.Options.ReportType = reportTypeEnum;
                // The stored request carries the search's row count alongside the query.
                requestVO.RequestData.DocumentsCount = report.CountDocs;

                // The request is only stored here; the success message below sends the user to the
                // Requests screen to follow its progress.
                GetRequestColdService().InsertReportRequest(requestVO);
            }
            catch (BusinessException bex)
            {
                // A business exception's message goes back as JSON with the "[Error]" prefix, not
                // as an HTTP error.
                return Json("[Error]" + bex.Message);
            }
            catch (Exception ex)
            {
                // Any other exception is turned into the same "[Error]" text, so the action never
                // surfaces an unhandled error for these steps.
                return Json("[Error]" + ex.Message);
            }

            return Json("Solicitação de relatório gerada com sucesso, acompanhe o processamento através do botão SOLICITAÇÕES no menu à esquerda.");
        }

        /// <summary>
        /// Scans the arguments for a field named STATUSNFE in any letter case. A value of "1" gives
        /// With and any other value gives Without. If several such items exist, the last one wins.
        /// With a null list or no such item, the enum's default value comes back; for example,
        /// [STATUSNFE="2"] gives Without.
        /// </summary>
        private ManifestationDocumentFilter DetermineDocumentFilter(List<QueryItemVO> args)
        {
            ManifestationDocumentFilter manifestationDocumentFilter = default(ManifestationDocumentFilter);
            if (args != null)
            {
                foreach (var item in args)
                {
                    if (item.FieldName.ToUpper().IsIn(new String[] { "STATUSNFE" }))
                    {
                        manifestationDocumentFilter = item.QueryValue == "1" ? ManifestationDocumentFilter.With : ManifestationDocumentFilter.Without;
                    }
                }
            }

            return manifestationDocumentFilter;
        }


        /// <summary>
        /// Copies every argument into a new QueryItemVO, so the session list itself is never handed
        /// to the query builder. STATUSNFE items with value "1" or "2" are skipped, but another
        /// STATUSNFE value such as "3" is kept as an ordinary query item.
        /// </summary>
        private List<QueryItemVO> CreateQueryItems(List<QueryItemVO> args)
        {
            List<QueryItemVO> fQueryItem = new List<QueryItemVO>();
            if (args != null)
            {
                foreach (var item in args)
                {
                    if (item.FieldName.ToUpper().IsIn(new String[] { "STATUSNFE" }) && item.QueryValue == "1")
                        continue;
                    else if (item.FieldName.ToUpper().IsIn(new String[] { "STATUSNFE" }) && item.QueryValue == "2")
                        continue;
                    else
                        fQueryItem.Add(new QueryItemVO(item.FieldName, item.OperationString, item.QueryValue));
                }
            }

            return fQueryItem;
        }

        /// <summary>
        /// Maps by the underlying integer, not by name, so a ReportEnum member with value 2 becomes
        /// the ReportType member with value 2. Enum.ToObject does not check that the number is
        /// defined, so a value with no matching member becomes an undefined ReportType value.
        /// </summary>
        public static eForms.VO.Cold.ReportType ConvertEnumReport(ReportEnum reportType)
        {
            return (eForms.VO.Cold.ReportType)Enum.ToObject(typeof(eForms.VO.Cold.ReportType), (int)reportType);
        }
        #endregion

        /// <summary>
        /// Queues a BI download request, either for the whole current search or for the ids posted
        /// by the client. The action returns no body.
        /// </summary>
        [Authorize]
        [HttpPost]
        public void DownloadBi(DownloadModel download)
        {
            var fIColdService = GetRequestColdService();
            var reqVO = GetColdDownloadBIRequestVO();

            if (download.hfIsAllSearch)
            {
                var docs = GetAllSearchData();
                int q = 0;
                foreach (var doc in docs)
                {
                    reqVO.RequestData.Documents.Add(doc);
                    if (q == 5000)
                    {
                        q = 0;
                        reqVO = GetColdDownloadBIRequestVO();
                    }
                }
            }
            else
            {
                // Each id has the form "OID_status"; for example, "123_4" gives OID 123 and Status
                // 4, after OnlyNumerics is applied to the second part. A malformed id makes
                // long.Parse or int.Parse throw.
                foreach (var id in download.id)
                {
                    var docVO = new ColdRequestDocumentVO();
                    var parts = id.Split('_');
                    docVO.OID = long.Parse(parts[0]);
                    docVO.Status = int.Parse(parts[1].OnlyNumerics());
                    reqVO.RequestData.Documents.Add(docVO);
                }
            }

            // The request is stored through the same request service that the report and CSV paths
            // use.
            fIColdService.InsertRequest(reqVO);
        }

        /// <summary>
        /// Result is true when the selected connection's BiDestinationFiles is null, empty or only
        /// whitespace.
        /// </summary>
        public JsonResult HasBIDestinationFiles()
        {
            var cn = StoreContext.GetColdConnection(this, StoreContext.GetSelectedMetadataName(this));
            return new JsonResult
            {
                Data = new { Result = string.IsNullOrWhiteSpace(cn.BiDestinationFiles) },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Metadata whose SpecialKind is None gets every action flag set to false. Otherwise the
        /// user's own configuration is used unless a cold permission replaces it.
        /// </summary>
        public JsonResult AllowViewActions(string connId, string metadataName)
        {
            var metadata = StoreContext.GetMetadataByName(this, metadataName);
            if (metadata.SpecialKind == SpecialMetadataKind.None)
            {
                return new JsonResult
                {
                    Data = new { brv = false, email = false, csv = false, download = false, request = false, report = false },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
            }

            var fUser = StoreContext.GetCurrentUser(this);
            UserConfigVO fUserConfig = fUser.Config;

            // When the session holds cold permissions and no HaveGroup entry, the permission for
            // this connection replaces the user's configuration. Its profile's configuration is
            // preferred over the user component's. connId must parse as an integer once the list
            // has entries.
            if (Session[SessionKeys.ColdPermissions] != null && Session[SessionKeys.HaveGroup] == null)
            {
                List<ColdPermission> coldPermissions = ((List<ColdPermission>)Session[SessionKeys.ColdPermissions]);
                ColdPermission findedPermission = coldPermissions.Find(x => x.ConnectionID == Convert.ToInt32(connId));
                if (findedPermission != null)
                {
                    fUserConfig = ((findedPermission.Profile != null) ? findedPermission.Profile.Config : findedPermission.UserComponent.Config);
                }
            }

            // email also needs CheckUserEmailAccountPermissions to pass, and report is always
            // false for ApacheLog metadata, whatever the configuration says.
            return new JsonResult
            {
                Data = new
                {
                    brv = fUserConfig.Fields.AllowBiDestinationFiles,
                    email = CheckUserEmailAccountPermissions() && fUserConfig.Fields.AllowMail,
                    csv = fUserConfig.Fields.AllowCSV,
                    download = fUserConfig.Fields.AllowDownloadCold,
                    request = fUserConfig.Fields.AllowRequests,
                    report = metadata.SpecialKind != SpecialMetadataKind.ApacheLog && fUserConfig.Fields.AllowReports
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Queues a CSV export request for the current search. It returns an empty string on
        /// success or text beginning with "[Error]" on failure.
        /// </summary>
        [Authorize]
        [HttpPost]
        public String RequestCSV(String requestName)
        {
            try
            {
                ManifestationDocumentFilter manifestationDocumentFilter = default(ManifestationDocumentFilter);
                // A blank request name is rejected before any lookup is done.
                if (String.IsNullOrWhiteSpace(requestName)) throw new BusinessException("Informe a identificação para esta solicitação.");
                var this_Metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
                var fConnectionVO = StoreContext.GetColdConnection(this, this_Metadata.name);
                var fPermissionFilter = StoreContext.GetPermissionFilter(this, this_Metadata.oid);

                //Se possui campos Allowables List porém não possui permissionamento, não executa a busca.
                if (this_Metadata.GetAllowebleFieldList().Count > 0 && fPermissionFilter.Count == 0)
                    throw new BusinessException("Sem permissão.");

                var fIColdService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                // The connection must be set on the service before GetQueryToExecuteExportCSV
                // builds the query.
                fIColdService.ConnectionData = fConnectionVO;

                List<QueryItemVO> fQueryItem = new List<QueryItemVO>();

                var rangeValues = (List<QueryItemVO>)StoreContext.GetFromSession(this, SessionKeys.QueryArguments);

                // The STATUSNFE handling here differs from CreateQueryItems. Value "1" sets With
                // and leaves out the item, while value "2" sets Without but still adds the item as
                // an ordinary query item.
                if (rangeValues != null)
                {
                    foreach (var item in rangeValues)
                    {
                        if (item.FieldName.ToUpper().IsIn(new String[] { "STATUSNFE" }) && item.QueryValue == "1")
                            manifestationDocumentFilter = ManifestationDocumentFilter.With;
                        else
                        {
                            if (item.FieldName.ToUpper().IsIn(new String[] { "STATUSNFE" }) && item.QueryValue == "2")
                                manifestationDocumentFilter = ManifestationDocumentFilter.Without;

                            fQueryItem.Add(new QueryItemVO(item.FieldName, item.OperationString, item.QueryValue));
                        }
                    }
                }
                // The sort falls back to OID when no sort field has been chosen.
                var sortField = "OID";
                if (!String.IsNullOrEmpty(_sortSearch))
                    sortField = _sortSearch;
                var csvQueryVO = fIColdService.GetQueryToExecuteExportCSV(fQueryItem, fPermissionFilter, fConnectionVO.Tablename, this_Metadata, sortField, manifestationDocumentFilter);
                var fIColdService2 = GetRequestColdService();


                var userDTO = StoreContext.GetCurrentUser(this);
                var reqVO = new ColdRequestVO
                {
                    ColdConnectionId = fConnectionVO.id,
                    UserName = userDTO.UserName,
                    Domain = userDTO.Domain,
                    RequestDate = DateTime.Now,
                    RequestName = requestName
                };
                // The query and the IsCSV option are filled in after the request is constructed,
                // which marks the stored request as a CSV export.
                reqVO.RequestData.CSVQuery = csvQueryVO;

                reqVO.RequestData.Options.IsCSV = true;
                fIColdService2.InsertRequest(reqVO);
            }
            catch (BusinessException bex)
            {
                return "[Error]" + bex.Message;
            }
            catch (Exception ex)
            {
                return "[Error]" + ex.Message;
            }
            return String.Empty;
        }

        /// <summary>
        /// Saves the OIDs of the chosen rows in session for DoExportCSV, replacing any earlier
        /// selection; for example, "57_2" becomes 57.
        /// </summary>
        [Authorize]
        [HttpPost]
        public void ExportCSV(String[] selectedIds)
        {
            List<long> allselecteds = new List<long>();
            allselecteds = selectedIds.Select(id => Convert.ToInt64(id.Split('_')[0])).ToList<long>();
            StoreContext.SetInSession(this, SessionKeys.AllSelectedRows, allselecteds);
        }

        /// <summary>
        /// WriteFileContent fills the builder from the saved row ids and returns the part of the
        /// file name taken from the metadata. UnicodeEncoding writes UTF-16 little-endian, and
        /// GetBytes adds no byte-order mark. The file is named after the current time as
        /// yyyyMMddHHmmss, an underscore, and that name part.
        /// </summary>
        [Authorize]
        public FileContentResult DoExportCSV()
        {
            var sb = new StringBuilder();
            var selectedRows = ((List<long>)StoreContext.GetFromSession(this, SessionKeys.AllSelectedRows));

            var metaDataNameSegment = WriteFileContent(sb, selectedRows);

            UnicodeEncoding uni = new UnicodeEncoding();
            byte[] csvEncode = uni.GetBytes(sb.ToString());

            return File(csvEncode, "text/csv", string.Format("{0}_{1}.csv", DateTime.Now.ToString("yyyyMMddHHmmss"), metaDataNameSegment));
        }

        /// <summary>
        /// Reloads the general settings, fetches the user's requests and deserializes each one's
        /// XML data. Only requests whose source is Cold are copied into grid rows, and the result
        /// is stored in _gridRequests for AjaxRequests.
        /// </summary>
        [Authorize]
        public ActionResult Requests()
        {
            JalvaTec.Services.Util.GeneralSettings.Instance.Load();
            var requestService = GetRequestColdService();
            var userDTO = StoreContext.GetCurrentUser(this);
            var prepositoryGridResult = new List<RequestModel>();
            var reqs = requestService.FindAllDownloadRequestByUser(userDTO);
            foreach (var req in reqs)
            {
                req.DeserializeXmlData();

                if (req.RequestData.RequestSource == eForms.VO.Cold.RequestSource.Cold)
                {
                    RequestModel model = new RequestModel();
                    model.RequestId = req.RequestId;
                    model.RequestName = req.RequestName;
                    model.RequestDate = req.RequestDate;
                    model.FinishDate = req.FinishDate;
                    model.RequestStatus = req.RequestStatus;
                    model.Percentage = req.Percentage;
                    model.RequestType = req.RequestType;
                    prepositoryGridResult.Add(model);
                }
            }

            _gridRequests = prepositoryGridResult;
            ViewData["lblInformation1"] = _informationMessage;
            return View(_gridRequests);
        }

        /// <summary>
        /// Wraps whatever list Requests last assigned to _gridRequests in a Telerik GridModel.
        /// </summary>
        [GridAction]
        public ActionResult AjaxRequests()
        {
            return View(new GridModel(_gridRequests));
        }

        /// <summary>
        /// A request that is not among the user's own gets a 403 response. Otherwise the action
        /// lists its output files that exist on disk, with the short name as the text and the full
        /// path as the value.
        /// </summary>
        [Authorize]
        public ActionResult RequestsAvailable(int id)
        {
            var requestService = GetRequestColdService();     
            if (!RequestBelongsToCurrentUser(requestService, id))
                return new HttpStatusCodeResult(403);
            var documents = requestService.FindRequestById(id);
            var availableRequest = requestService.LoadRequestInstanceStatus(id);
            var returnListItem = new List<System.Web.Mvc.SelectListItem>();
            // When a downloads address is configured, a trailing "/" is appended to the shared
            // setting itself, so later calls see the changed value.
            var isUsingExternalSource = !string.IsNullOrEmpty(JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.DownloadsAddress);
            if (isUsingExternalSource && !JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.DownloadsAddress.EndsWith("/"))
                JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.DownloadsAddress = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.DownloadsAddress + "/";
            if (availableRequest != null)
            {
                foreach (var item in availableRequest)
                {
                    var fileName = Path.GetFileName(item.FileName);
                    if (isUsingExternalSource)
                    {
                        // A short name with four underscore parts is shown as its first three
                        // parts plus ".ZIP"; for example, "a_b_c_d.txt" is shown as "a_b_c.ZIP".
                        // The path becomes the address, then "Instancia ", the instance id, "/",
                        // and the original file name.
                        var fileName2 = fileName.Split('_');
                        if (fileName2.Length == 4)
                            fileName = fileName2[0] + "_" + fileName2[1] + "_" + fileName2[2] + ".ZIP";
                        item.FileName = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.DownloadsAddress + "Instancia " + item.InstanceId.ToString() + "/" + Path.GetFileName(item.FileName);
                    }
                    // An entry is listed only when File.Exists finds its path; an entry that fails
                    // the check is silently left out.
                    if (System.IO.File.Exists(item.FileName))
                    {                   
                        returnListItem.Add(new System.Web.Mvc.SelectListItem() { Text = fileName, Value = item.FileName });
                    }
                }
            }
            ViewData["lblID"] = String.Format(" (ID {0})", id.ToString());
            // These flags tell the view whether the request has finished or ended with ErrorExcel.
            ViewData["requestFinished"] = (documents.RequestStatus == eForms.VO.Cold.RequestStatus.Finished);
            ViewData["errorExcel"] = (documents.RequestStatus == eForms.VO.Cold.RequestStatus.ErrorExcel);
            return View(returnListItem);
        }

        /// <summary>
        /// Deserializes the request's XML data. The sender is looked up from its email options'
        /// account id, and the recipient list is split on ';'.
        /// </summary>
        [Authorize]
        public ActionResult EmailRequestsAvailable(int id)
        {
            var requestService = GetRequestColdService();
            var emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
            var documents = requestService.FindRequestById(id);
            documents.DeserializeXmlData();
            ViewBag.Sender = emailService.FindEmailAccountById(documents.RequestData.Options.EmailOptions.EmailAccountId).Email;
            ViewBag.To = documents.RequestData.Options.EmailOptions.DestinationAddress.Split(';');
            ViewBag.lblID = String.Format(" (ID {0})", id.ToString());
            return View();
        }

        /// <summary>
        /// Answers with a dictionary holding one key, "error" or "success". Only a request of the
        /// user's own that is still Processing is switched to Canceled.
        /// </summary>
        [Authorize]
        public JsonResult CancelRequest(int id)
        {
            var fService = GetRequestColdService();
            var fReq = fService.FindRequestById(id);
            Dictionary<string, string> fDict = new Dictionary<string, string>();
            if (!RequestBelongsToCurrentUser(fService, id))
            {
                fDict.Add("error", "Solicitação não encontrada.");
            }
            else if (fReq.RequestStatus == eForms.VO.Cold.RequestStatus.Processing)
            {
                fService.UpdateRequestStatus(id, eForms.VO.Cold.RequestStatus.Canceled);
                fDict.Add("success", String.Empty);
            }
            else
            {
                fDict.Add("error", "Apenas solicitações em processamento podem ser canceladas.");
            }
            return Json(fDict);
        }

        // Whether the request is one of the signed-in user's own, as the Requests screen lists them.
        private bool RequestBelongsToCurrentUser(IColdService requestService, int requestId)
        {
            // Fetches the user's request list again on each call and matches on RequestId. Unlike
            // the Requests screen, it does not filter by RequestSource.
            return requestService.FindAllDownloadRequestByUser(StoreContext.GetCurrentUser(this)).Any(request => request.RequestId == requestId);
        }
    }
}

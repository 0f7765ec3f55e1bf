/*
 * Serves the pages for finding, viewing and exporting nullification (inut) XML records kept by
 * output connections flagged with StoreNullifyDocs. Index fills the connection combo, selects the
 * first such connection and caches the user's per-connection permissions in Session.
 * MetadataFilters switches the selection and builds four fixed search fields. Search parses and
 * validates the posted filters and stores them in Session, and the Telerik grid then fetches pages
 * through AjaxSearch. Display, the download actions and the CSV actions all read this shared
 * session state back: selected metadata, cold connection, permission filter, query arguments, last
 * grid page, record count and sort. Single documents are written to a registry-configured work
 * folder and streamed by DoDownload, while multi-document downloads and CSV requests are queued as
 * request records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Framework;
using JalvaTec.Framework.Win32;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Telerik.Web.Mvc;
using JalvaTec.eForms.Services.Business.B2BService;
using System.Data;
using System.Xml;
using System.Xml.Linq;
using System.Text;
using JalvaTec.eForms.Core;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public class NullifyDocumentsController : AbstractController
    {
        /// <summary>
        /// Alert text for the view, held in ViewData, so it lasts only for the view rendered by the
        /// current request.
        /// </summary>
        private string _alerts
        {
            get { return (string)ViewData["alerts"]; }
            set { ViewData["alerts"] = value; }
        }

        /// <summary>
        /// Options for the connection drop-down. AddColdComboBox fills it only with connections
        /// whose StoreNullifyDocs flag is set.
        /// </summary>
        private List<SelectListItem> _coldComboBox
        {
            get { return (List<SelectListItem>)ViewData["ddlApplicationList"]; }
            set { ViewData["ddlApplicationList"] = value; }
        }

        /// <summary>
        /// Search fields the view renders. LoadFieldsFromXML rebuilds the list on each request from
        /// the fixed definitions in GetSearchFields.
        /// </summary>
        private List<SearchFieldVO> _searchFields
        {
            get { return (List<SearchFieldVO>)ViewData["searchFields"]; }
            set { ViewData["searchFields"] = value; }
        }

        /// <summary>
        /// The getter unboxes the ViewData value, so it throws if nothing set it in this request.
        /// SetSelectedMetadataXml sets it on both of its branches.
        /// </summary>
        private bool _searchButtonEnabled
        {
            get { return (bool)ViewData["searchButtonEnabled"]; }
            set { ViewData["searchButtonEnabled"] = value; }
        }

        /// <summary>
        /// Column definitions are kept in Session so a later request, such as the CSV export, can
        /// reuse them. The setter also places the same list in ViewData for the current view.
        /// </summary>
        private List<ColdFieldVO> _gridColumns
        {
            get { return (List<ColdFieldVO>)Session["gridColumns"]; }
            set { Session.Add("gridColumns", ViewData["gridColumns"] = value); }
        }

        /// <summary>
        /// Last page of grid results, kept in Session so Display can look up a row by its primary
        /// key in a later request.
        /// </summary>
        private DataTable _gridTable
        {
            get { return (DataTable)Session["gridTable"]; }
            set { Session.Add("gridTable", value); }
        }

        /// <summary>
        /// Total of the last query. Convert.ToInt32 turns a missing session value into 0.
        /// </summary>
        private int _recordsCount
        {
            get { return Convert.ToInt32(Session["recordsCount"]); }
            set { Session.Add("recordsCount", value); }
        }

        /// <summary>
        /// Sort clause sent by the grid, for example "SERIE DESC". Convert.ToString gives an empty
        /// string when nothing is stored, and RequestCSV then falls back to "ID".
        /// </summary>
        private string _sortSearch
        {
            get { return Convert.ToString(Session["sortSearch"]); }
            set { Session.Add("sortSearch", value); }
        }

        /// <summary>
        /// Tells the display view whether document data is available. Display sets it on the paths
        /// that render a document.
        /// </summary>
        private bool _showData
        {
            get { return (bool)ViewData["showData"]; }
            set { ViewData["showData"] = value; }
        }

        /// <summary>
        /// Created on first read; the null-coalescing assignment stores the new instance, so later
        /// reads in the same request return that same object.
        /// </summary>
        private XmlDocument _xmlDocument
        {
            get { return (XmlDocument)(ViewData["xmlDocument"] ?? (ViewData["xmlDocument"] = new XmlDocument())); }
            set { ViewData["xmlDocument"] = value; }
        }

        /// <summary>
        /// Path of the XSLT that the display view applies to the document XML.
        /// </summary>
        private string _xslUrl
        {
            get { return (string)ViewData["XslUrl"]; }
            set { ViewData["XslUrl"] = value; }
        }

        /// <summary>
        /// Navigation flag for the display view, cleared whenever there is no cached page or
        /// loading fails.
        /// </summary>
        private bool _showNavigation
        {
            get { return (bool)ViewData["showNavigation"]; }
            set { ViewData["showNavigation"] = value; }
        }

        /// <summary>
        /// Fixed texts handed to the Download view through ViewData by OpenDownload. The second one
        /// holds a {0} placeholder for a document count.
        /// </summary>
        private readonly string _downloadRequestMessage = "- Clique em \"Concluir\" e verifique o andamento da sua solicitação no menu \"Solicitações\"";
        private readonly string _moreThanOneDocumentMessage = "- {0} documentos selecionados";
        private readonly string _simpleDownloadRequestMessage = "- Clique em \"Concluir\" para salvar seu documento";
        private readonly string _oneDocumentMessage = "- 1 Documento Selecionado";
        private readonly string _informationMessage = "As solicitações finalizadas há mais de 48h serão excluídas.";

        /// <summary>
        /// Loads general settings, fills the connection combo and caches the user's action
        /// permissions in Session, in that order, before rendering.
        /// </summary>
        [AuthorizeAttribute]
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            GeneralSettings.Instance.Load();
            // Besides building the list, this selects the first qualifying connection, stores its
            // permission filter and sets the search button state and the showNullify flag.
            AddColdComboBox();
            LoadColdPermissions();
            return View();
        }

        /// <summary>
        /// Handles a change of connection. connId is parsed with Convert.ToInt32, so a value that
        /// is not numeric throws.
        /// </summary>
        [AuthorizeAttribute]
        public ActionResult MetadataFilters(string connId, string metadataName)
        {
            // The metadata must be selected and its permissions computed first, because the field
            // layout and the action flags below depend on that selection.
            SetSelectedMetadataXml(Convert.ToInt32(connId), metadataName);
            LoadFieldsFromXML();

            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);
            // A cached permission matching this connection decides the action flags, and a
            // profile's config wins over the user component's. Without a cache or without a match,
            // the user's own config is used.
            if (Session[SessionKeys.ColdPermissions] != null)
            {
                List<ColdPermission> listPermissions = (List<ColdPermission>)Session[SessionKeys.ColdPermissions];
                ColdPermission metadataPermission = listPermissions.Find(x => x.ConnectionID == Convert.ToInt32(connId));
                if (metadataPermission != null)
                {
                    SetActionsConfig(metadataPermission.Profile != null ? metadataPermission.Profile.Config : metadataPermission.UserComponent.Config);
                }
                else
                {
                    SetActionsConfig(user.Config);
                }
            }
            else
            {
                SetActionsConfig(user.Config);
            }

            return View("MetadataFilters");
        }

        /// <summary>
        /// Parses and validates the posted filters, then stores them in Session. The view always
        /// receives an empty table, because rows arrive later through AjaxSearch.
        /// </summary>
        [AuthorizeAttribute, HttpPost]
        public ActionResult Search()
        {
            try
            {
                // The metadata id is stored before parsing, so it stays in Session even when
                // validation fails.
                StoreContext.SetInSession(this, SessionKeys.ColdIdKey, Request.Params["coldMetadataId"]);
                List<QueryItemVO> searchArgs = GetSearchArguments();
                ValidateSearchArguments(searchArgs);
                // Arguments are stored only after validation passes. If validation throws, the
                // previous search's arguments remain in Session.
                StoreContext.SetInSession(this, SessionKeys.QueryArguments, searchArgs);

                // Grid columns are set on this path only, so WriteFileColumns needs a successful
                // Search first.
                LoadGridColumns();
            }
            catch (BusinessException ex)
            {
                // Business errors become an alert. Any other exception is swallowed, and the same
                // empty view is returned without a message.
                _alerts = ex.Message;
                return View(new DataTable());
            }
            catch (Exception)
            {
                return View(new DataTable());
            }

            return View(new DataTable());
        }

        /// <summary>
        /// Custom-bound grid callback. Only the first sort descriptor is used, and it becomes a
        /// suffix with a leading space, so member plus direction gives a clause such as "SERIE
        /// DESC".
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult AjaxSearch(GridCommand command)
        {
            string sortDescriptor = string.Empty;
            string sortDirection = string.Empty;
            if (command.SortDescriptors != null && command.SortDescriptors.Count > 0)
            {
                sortDescriptor = command.SortDescriptors[0].Member;
                sortDirection = command.SortDescriptors[0].SortDirection == System.ComponentModel.ListSortDirection.Ascending ? " ASC" : " DESC";
            }

            // Saved so that a queued CSV request follows the grid's current ordering.
            _sortSearch = sortDescriptor + sortDirection;

            // Each page request replaces the cached table, so Display can only find rows from the
            // page last fetched.
            _gridTable = GetSearchResults(command.Page, sortDescriptor, sortDirection);

            // Date, CNPJ and UF formatting is applied to a copy. The cached table keeps its
            // original column types and raw values for Display and the downloads.
            DataTable newTable = _gridTable.Copy();
            ChangeColumnDataType(newTable);
            var gridData = new GridModel(newTable);
            // Total comes from the separate count query, not from the ten rows of the page, so the
            // grid can compute its page count.
            gridData.Total = _recordsCount;
            return View(gridData);
        }

        /// <summary>
        /// Action responsavel por display do xml inut do nullify docs 
        /// </summary>
        /// <param name="id">id do xml inut do nullify docs</param>
        /// <returns></returns>
        [AuthorizeAttribute]
        public ActionResult Display(int id)
        {
            try
            {
                if (_gridTable != null)
                {
                    // Rows.Find uses the primary key that GetSearchResults put on the first
                    // column. An id that is not on the cached page gives an empty view with no
                    // alert.
                    var row = _gridTable.Rows.Find(id);

                    if (row == null)
                    {
                        _showData = false;
                        return View();
                    }
                    // The XML_INUT column holds compressed text. Namespaces and prefixes are
                    // stripped so that the plain element names searched below can match.
                    string xml = Compression.DeCompress(row["XML_INUT"].ToString());
                    xml = uUtil.RemoveNamespaceFromXml(JalvaTec.Services.Util.HelperXml.RemovePrefixesFromXml(xml));

                    XDocument document = XDocument.Parse(xml);
                    var elements = document.FindElements("infInut");
                    // The second infInut element found (index 1) becomes the document shown. With
                    // fewer than two matches, indexing throws and the catch sets the alert.
                    string procInut = elements?.ToList()[1].ToString();

                    document = XDocument.Parse(procInut);
                    // Raw values are kept alongside their formatted forms, because AdjustXmlInut
                    // replaces the exact element text.
                    string cnpj = document.FindElement("CNPJ").ValueOrDefault();
                    string cnpjFormated = ColdHelper.FormatCNPJ(cnpj);

                    string amb = document.FindElement("tpAmb").ValueOrDefault();
                    // tpAmb "1" gives the production label; any other value, including empty,
                    // gives the other label.
                    string ambFormated = FormatEmission(amb);

                    string uf = document.FindElement("cUF").ValueOrDefault();
                    string ufFormated = ColdHelper.FormatUF(uf);

                    procInut = AdjustXmlInut(procInut, cnpj, cnpjFormated, amb, ambFormated, uf, ufFormated);

                    _xslUrl = "~/Content/Xslts/c_inut.xslt";
                    SetXmlContent(procInut);
                    _showData = true;
                    _showNavigation = true;
                }
                else
                {
                    _showNavigation = false;
                }
            }
            catch (Exception ex)
            {
                // XML parse errors are recognised by the framework's message text and mapped to
                // shorter alerts. Every failure is still logged to the event viewer.
                _showNavigation = false;
                string msg = ex.Message;
                if (msg.Contains("root level is invalid")) msg = "XML mal formado";
                else if (msg.Contains("Root element is missing")) msg = "Registro sem XML.";
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                _alerts = "Um erro ocorreu ao carregar a visualização do documento: " + msg;
            }

            return View();
        }

        /// <summary>
        /// Counts the documents to download and passes the fixed texts and the configured XML
        /// package setting from GeneralSettings to the Download dialog.
        /// </summary>
        [AuthorizeAttribute, HttpPost]
        public ActionResult OpenDownload(DownloadModel download)
        {
            // With hfIsAllSearch, the count is the total of the last search, for example 2500,
            // rather than the number of ids posted.
            download.hfCountDocs = download.hfIsAllSearch ? _recordsCount : download.id.Count();

            ViewData["DownloadRequestMessage"] = _downloadRequestMessage;
            ViewData["MoreThanOneDocumentMessage"] = _moreThanOneDocumentMessage;
            ViewData["SimpleDownloadRequestMessage"] = _simpleDownloadRequestMessage;
            ViewData["OneDocumentMessage"] = _oneDocumentMessage;
            ViewData["XMLPackage"] = GeneralSettings.Instance.ColdConfig.nXMLPackage;

            return View("Download", download);
        }

        /// <summary>
        /// Returns a plain string: the full path of the written file for a single document, an
        /// empty string once a background request is queued, or "[Error]" followed by the message.
        /// </summary>
        [AuthorizeAttribute, HttpPost]
        public string Download(DownloadModel download)
        {
            download.hfCountDocs = download.hfIsAllSearch ? _recordsCount : download.id.Count();

            try
            {
                // More than one document means a background request, which needs a name of 1 to
                // 100 characters. A single document is written at once and needs no name.
                if (IsBackGroundRequestDownload(download) && (string.IsNullOrEmpty(download.txtRequestName) || download.txtRequestName.Length > 100))
                    throw new BusinessException("Informe a identificação para esta solicitação.");

                if (IsBackGroundRequestDownload(download))
                {
                    InsertRequestDownload(download);
                }
                else
                {
                    CreateSimpleRequestDownload(download);
                    // This is the path set by CreateSimpleRequestDownload. DoDownload later
                    // accepts such a path only inside the work folder.
                    return download.filename;
                }
            }
            catch (BusinessException ex)
            {
                return "[Error]" + ex.Message;
            }
            catch (Exception ex)
            {
                return "[Error]" + ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Answers five action flags as JSON. The metadata is the one currently selected in the
        /// store, not looked up by connId. connId only picks the cached permission.
        /// </summary>
        public JsonResult AllowViewActions(string connId)
        {
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));

            // Metadata whose SpecialKind is None gets every flag false, whatever the user's
            // permissions are.
            if (metadataVO.SpecialKind == SpecialMetadataKind.None)
            {
                //não é cold autorizado, então não há permissão
                return new JsonResult() { Data = new { AllowedShowDoc = false, AllowedMail = false, AllowedDownloadCSV = false, AllowedDownloadCold = false, AllowedRequest = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }

            // Starts from the user's own config and swaps in the matching cached profile or
            // user-component config, the same precedence MetadataFilters uses.
            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);
            UserConfigVO userConfigVO = user.Config;
            if (Session[SessionKeys.ColdPermissions] != null)
            {
                List<ColdPermission> listUserConfigVO = (List<ColdPermission>)Session[SessionKeys.ColdPermissions];
                ColdPermission userConfigFind = listUserConfigVO.Find(x => x.ConnectionID == Convert.ToInt32(connId));
                if (userConfigFind != null)
                {
                    userConfigVO = userConfigFind.Profile != null ? userConfigFind.Profile.Config : userConfigFind.UserComponent.Config;
                }
            }

            // Mail also requires at least one email account for the user or their groups, checked
            // through the user service on every call.
            return new JsonResult()
            {
                Data = new
                {
                    AllowedShowDoc = userConfigVO.Fields.AllowBiDestinationFiles,
                    AllowedMail = CheckUserEmailAccountPermissions() && userConfigVO.Fields.AllowMail,
                    AllowedDownloadCSV = userConfigVO.Fields.AllowCSV,
                    AllowedDownloadCold = userConfigVO.Fields.AllowDownloadCold,
                    AllowedRequest = userConfigVO.Fields.AllowRequests,
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Keeps the part of each posted id before its first underscore, so "1532_7" gives 1532.
        /// The list is stored in Session for DoExportCSV to read. A prefix that is not numeric
        /// makes Convert.ToInt64 throw.
        /// </summary>
        [AuthorizeAttribute, HttpPost]
        public void ExportCSV(string[] selectedIds)
        {
            List<long> idsList = new List<long>();
            idsList = selectedIds.Select(id => Convert.ToInt64(id.Split('_')[0])).ToList();
            StoreContext.SetInSession(this, SessionKeys.AllSelectedRows, idsList);
        }

        /// <summary>
        /// Builds a semicolon-separated file from the visible grid columns and the ids stored by
        /// ExportCSV. It is returned as UTF-16 little-endian bytes with no byte order mark, because
        /// GetBytes omits the preamble.
        /// </summary>
        [AuthorizeAttribute]
        public FileContentResult DoExportCSV()
        {
            StringBuilder str = new StringBuilder();

            WriteFileColumns(str);
            // Header and data are separated by the server's Environment.NewLine.
            str.Append(Environment.NewLine);

            List<long> documentsIds = (List<long>)StoreContext.GetFromSession(this, SessionKeys.AllSelectedRows);

            WriteFileContent(str, documentsIds);

            // The name carries a yyyyMMddHHmmss stamp taken from the server's local clock.
            return File(new System.Text.UnicodeEncoding().GetBytes(str.ToString()), "text/csv", string.Format("ExportNullifyDocs_{0}.csv", DateTime.Now.ToString("yyyyMMddHHmmss")));
        }

        /// <summary>
        /// Queues CSV generation instead of building the file now. The stored filter, the
        /// permission filter and the current sort go into a CSVQueryVO built by the cold service,
        /// and the request record is inserted through the file-generator connection.
        /// </summary>
        [AuthorizeAttribute, HttpPost]
        public string RequestCSV(string requestName)
        {
            try
            {
                // The request name must contain something other than whitespace. Unlike Download,
                // no length limit is checked here.
                if (string.IsNullOrWhiteSpace(requestName))
                    throw new BusinessException("Informe a identificação para esta solicitação.");

                ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
                ColdConnectionVO coldConnection = StoreContext.GetColdConnection(this, metadataVO.name);
                List<ColdPermission> permissions = StoreContext.GetPermissionFilter(this, metadataVO.oid);
                // Metadata with restricted fields requires at least one permission for this user.
                // SetSelectedMetadataXml and GetSearchResults apply the same rule.
                if (metadataVO.GetAllowebleFieldList().Count > 0 && permissions.Count == 0)
                    throw new BusinessException("Sem permissão.");

                IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                coldService.ConnectionData = coldConnection;

                // New QueryItemVO objects are built from the stored ones, so the service receives
                // its own instances rather than those held in Session.
                List<QueryItemVO> args = new List<QueryItemVO>();
                {
                    List<QueryItemVO> searchArgs = (List<QueryItemVO>)StoreContext.GetFromSession(this, SessionKeys.QueryArguments);
                    if (searchArgs != null)
                    {
                        foreach (QueryItemVO queryItemVO in searchArgs)
                            args.Add(new QueryItemVO(queryItemVO.FieldName, queryItemVO.OperationString, queryItemVO.QueryValue));
                    }
                }
                // Falls back to ordering by ID when the grid has not sent a sort.
                string sortExpression = "ID";
                if (!string.IsNullOrEmpty(_sortSearch)) sortExpression = _sortSearch;

                CSVQueryVO csvQuery = coldService.GetQueryToExecuteExportCSVNullify(args, permissions, coldConnection.Tablename, metadataVO, sortExpression);

                // The request is inserted through a service pointed at the file-generator
                // database, not at the cold connection's own database.
                IColdService requestColdService = GetRequestColdService();

                ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);

                ColdRequestVO requestVo = new ColdRequestVO()
                {
                    ColdConnectionId = coldConnection.id,
                    UserName = user.UserName,
                    Domain = user.Domain,
                    RequestDate = DateTime.Now,
                    RequestName = requestName,
                };
                // The request carries the prepared query and is flagged as a CSV request with
                // ProcInutXml set.
                requestVo.RequestData.CSVQuery = csvQuery;
                requestVo.RequestData.Options.IsCSV = true;
                requestVo.RequestData.Options.ProcInutXml = true;

                requestColdService.InsertRequest(requestVo);
            }
            catch (BusinessException ex)
            {
                return "[Error]" + ex.Message;
            }
            catch (Exception ex)
            {
                return "[Error]" + ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Streams a file previously written to the work folder, then deletes it unless its
        /// extension is zip. Empty names and paths outside the folder are ignored without a
        /// response body.
        /// </summary>
        [AuthorizeAttribute, HttpPost]
        public void DoDownload(string filename)
        {
            if (!string.IsNullOrEmpty(filename) && IsInDownloadPath(filename))
            {
                // The download name is the part after the last backslash, so "...\\a-procInut.xml"
                // gives "a-procInut.xml". The extension is passed on without its dot, as "xml".
                int last = filename.LastIndexOf('\\');
                string downloadFilename = filename.Substring(last + 1);
                string extension = System.IO.Path.GetExtension(filename).Replace(".", "");
                PDFXMLGenerator.SaveOpenDocument(filename, downloadFilename, extension, this);
                if (extension.ToLower() != "zip")
                    Utils.DeleteFile(filename);
            }
        }

        [AuthorizeAttribute]
        public ActionResult Help()
        {
            return View();
        }


        #region privates

        /// <summary>
        /// True when the user service counts at least one email account for the user's id or any of
        /// their group ids.
        /// </summary>
        private bool CheckUserEmailAccountPermissions()
        {
            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            int total = userService.CountUserEmailAccounts(user.Id, user.GroupIdList);
            return total > 0;
        }

        /// <summary>
        /// Copies three of the config's action flags into Session. The mail and document-view flags
        /// are answered per call by AllowViewActions instead.
        /// </summary>
        private void SetActionsConfig(UserConfigVO config)
        {
            Session[SessionKeys.AllowCSV] = config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = config.Fields.AllowRequests;
        }

        /// <summary>
        /// Loads the permissions of the connections the user may use and caches them in Session.
        /// MetadataFilters and AllowViewActions search this list by ConnectionID.
        /// </summary>
        private void LoadColdPermissions()
        {
            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            List<ColdPermission> coldPermissions = userService.FindColdPermissionsForActions(user.Id, user.ColdConnPermissionedIds);
            Session[SessionKeys.ColdPermissions] = coldPermissions;
        }

        /// <summary>
        /// Lists the user's permitted connections sorted by metadata name, skipping those without
        /// StoreNullifyDocs. The first one kept becomes the selected metadata. With no permitted
        /// ids, it returns before setting the combo or the showNullify flag.
        /// </summary>
        private void AddColdComboBox()
        {
            IOutputConnectionService ocService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);
            var permissionedIds = user.ColdConnPermissionedIds;
            if (permissionedIds == null) return;
            var auxList = ocService.GetColdConnectionList(permissionedIds).OrderBy(x => x.MetadataName).ToList();
            _coldComboBox = new List<SelectListItem>();

            bool firstTime = true;
            bool existColdInut = false;
            foreach (var connVo in auxList)
            {
                if (!connVo.StoreNullifyDocs) continue;
                existColdInut = true;
                _coldComboBox.Add(new SelectListItem() { Value = connVo.id.ToString(), Text = connVo.MetadataName });
                if (firstTime)
                {
                    // The first connection's metadata is loaded from its metadataFile here,
                    // whereas MetadataFilters fetches metadata by connection id.
                    ColdMetadataVO metadata = new ColdMetadataVO();
                    metadata.LoadFields(connVo.metadataFile, false);

                    // Because the name is set here first, the cleanup inside
                    // SetSelectedMetadataXml removes references stored under this same name before
                    // they are added again.
                    StoreContext.SetSelectedMetadataName(this, connVo.MetadataName);
                    SetSelectedMetadataXml(connVo.MetadataName, metadata, connVo);

                    firstTime = false;
                }
            }
            ShowNullify(user, existColdInut);
        }

        /// <summary>
        /// The nullify entry is shown only when the user's config does not hide it and at least one
        /// listed connection stores nullification records.
        /// </summary>
        private void ShowNullify(ColdUserEntityDTO user, bool existColdInut)
        {
            if (!user.Config.Fields.HiddenNullifyCold && existColdInut)
                ViewData["showNullify"] = true;
            else
                ViewData["showNullify"] = false;
        }

        /// <summary>
        /// Resolves metadata and connection by id and then applies the same selection steps as the
        /// first-connection path in AddColdComboBox.
        /// </summary>
        private void SetSelectedMetadataXml(int connId, string metadataName)
        {
            ColdMetadataVO metadata = GetMetadataFile(connId);
            ColdConnectionVO coldConn = GetColdConnection(connId);

            SetSelectedMetadataXml(metadataName, metadata, coldConn);
        }

        /// <summary>
        /// Order matters. References under the previous name are removed before the new name,
        /// metadata and connection are registered. The permission filter is stored under the
        /// metadata oid, where GetSearchResults, RequestCSV and GetAllSearchData look it up.
        /// </summary>
        private void SetSelectedMetadataXml(string metadataName, ColdMetadataVO metadata, ColdConnectionVO coldConn)
        {
            string previousMetadataName = StoreContext.GetSelectedMetadataName(this);
            StoreContext.RemoveAndDestroyMetadataFileReferences(this, previousMetadataName);

            StoreContext.SetSelectedMetadataName(this, metadataName);
            StoreContext.AddColdMetadata(this, metadata);
            StoreContext.SetColdConnection(this, coldConn, metadata.name);

            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            List<ColdPermission> filterdPermissions = userService.FindUserColdPermissions(user.Id, user.GroupIdList, coldConn.id);
            StoreContext.SetPermissionFilter(this, filterdPermissions, metadata.oid);

            List<ColdFieldVO> allowedDatabaseFields = metadata.GetAllowebleFieldList();

            // Restricted fields with no matching permission disable search and set an alert. Every
            // other case enables search, so the flag is always set for the view.
            if (allowedDatabaseFields.Count > 0 && filterdPermissions.Count == 0)
            {
                _alerts = "Você não possui nenhuma permissão configurada para os campos restritivos\\nneste metadado, não sendo possível localizar documentos.";
                _searchButtonEnabled = false;
            }
            else
            {
                _searchButtonEnabled = true;
            }
        }

        /// <summary>
        /// Fetches the metadata definition of a connection by id through the output-connection
        /// service.
        /// </summary>
        private ColdMetadataVO GetMetadataFile(int connectionId)
        {
            IOutputConnectionService ocService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            return ocService.FindMetadata(connectionId);
        }

        /// <summary>
        /// Fetches the cold connection record by its code through the output-connection service.
        /// </summary>
        private ColdConnectionVO GetColdConnection(int connectionId)
        {
            IOutputConnectionService ocService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            return ocService.FindColdByCode(connectionId);
        }


        /// <summary>
        /// Rewrites the display copy in place. DateTime columns become dd/MM/yyyy strings, and CUF
        /// and CNPJ_STR become formatted strings. A DataColumn's DataType cannot change once the
        /// column holds data, so each one is replaced by a new string column that takes over the
        /// old name.
        /// </summary>
        private void ChangeColumnDataType(DataTable table)
        {
            List<string> columnsDateTimeDataType = new List<string>();
            foreach (DataColumn column in table.Columns)
            {
                // Screens are only showing date format
                if (column.DataType == typeof(DateTime))
                    columnsDateTimeDataType.Add(column.ColumnName);
            }

            foreach (string columnName in columnsDateTimeDataType)
            {
                DataColumn currentColumn = table.Columns[columnName];

                try
                {
                    // A temporary string column is filled, the original column is removed and the
                    // new one is renamed, so the column ends up last. For example, [ID, DHRECEIVE,
                    // SERIE] becomes [ID, SERIE, DHRECEIVE].
                    DataColumn temporaryColumn = new DataColumn("temperary", typeof(string));
                    table.Columns.Add(temporaryColumn);
                    foreach (DataRow row in table.Rows)
                    {
                        try
                        {
                            // The time of day is dropped. A DBNull formats as an empty string, and
                            // the slash follows the current culture's date separator.
                            row["temperary"] = string.Format("{0:dd/MM/yyyy}", row[columnName]);
                        }
                        catch { }
                    }
                    table.Columns.Remove(columnName);

                    temporaryColumn.ColumnName = columnName;
                }
                catch (Exception)
                {
                }
            }

            // These two columns get their display formatting through the same add, fill, remove
            // and rename steps.
            List<string> columnsCHREGInfo = new List<string>() { "CUF", "CNPJ_STR" };
            foreach (string columnName in columnsCHREGInfo)
            {
                DataColumn currentColumn = table.Columns[columnName];

                try
                {
                    DataColumn temporaryColumn = new DataColumn("temperary", typeof(string));
                    table.Columns.Add(temporaryColumn);
                    foreach (DataRow row in table.Rows)
                    {
                        try
                        {
                            if (columnName == "CNPJ_STR")
                                row["temperary"] = ColdHelper.FormatCNPJ(row[columnName].ToString());
                            if (columnName == "CUF")
                                row["temperary"] = ColdHelper.FormatUF(row[columnName].ToString());
                        }
                        catch { }
                    }
                    table.Columns.Remove(columnName);

                    temporaryColumn.ColumnName = columnName;
                }
                catch (Exception)
                {
                }
            }
        }



        /// <summary>
        /// Only "1" maps to the production label. Null, empty and every other value give the
        /// homologation label.
        /// </summary>
        private string FormatEmission(string amb)
        {
            if (amb == "1")
                return "Produção";
            else
                return "Homologação";
        }

        #endregion

        /// <summary>
        /// Builds the view's field list from the fixed definitions, keeping only visible fields
        /// with a string, range or combo template. All four fixed fields pass.
        /// </summary>
        private void LoadFieldsFromXML()
        {
            _searchFields = new List<SearchFieldVO>();

            List<SearchFieldVO> fields = GetSearchFields();
            foreach (SearchFieldVO field in fields)
            {
                AddSearchFieldToLayout(field);
            }
        }

        private List<SearchFieldVO> GetSearchFields()
        {
            // Resets the ViewData field list on every call, and GetSearchArguments also calls this
            // method, so the list is empty again after a Search.
            _searchFields = new List<SearchFieldVO>();

            //---------------nfStartDateCreate--------------------
            SearchFieldVO nfStartDateCreate = new SearchFieldVO()
            {
                Allowable = false,
                DatabaseFormat = "yyyy-MM-dd",
                databaseName = "DHRECEIVE",
                Decimal = -1,
                description = "Data",
                InputFormat = "dd/MM/yyyy",
                IsIdentifier = false,
                name = "DHRECEIVE",
                Order = 2,
                required = true,
                SearchType = FieldSearchType.Exact,
                size = 10,
                type = FieldType.DATETIME,
                visible = true,
                template = new RangeTemplateVO()
                {
                    primaryLabel = "Data Inicial",
                    middleLabel = "até",
                    size = 10,
                    operationField = false
                }
            };
            //---------------CNPJ--------------------
            SearchFieldVO cnpjFieldVo = new SearchFieldVO()
            {
                Allowable = true,
                DatabaseFormat = "",
                databaseName = "CNPJ_STR",
                Decimal = 0,
                description = "CNPJ do Emitente",
                InputFormat = "",
                IsIdentifier = false,
                name = "CNPJ_STR",
                Order = 3,
                required = true,
                SearchType = FieldSearchType.Exact,
                size = 20,
                type = FieldType.STRING,
                visible = true,
                template = new StringTemplateVO()
                {
                    primaryLabel = "CNPJ do Emitente",
                    size = 20
                }
            };
            //---------------Serie------------
            SearchFieldVO serieFieldVo = new SearchFieldVO()
            {
                Allowable = false,
                DatabaseFormat = "",
                databaseName = "SERIE",
                Decimal = -1,
                description = "Série",
                InputFormat = "",
                IsIdentifier = false,
                name = "SERIE",
                Order = 4,
                required = true,
                SearchType = FieldSearchType.Exact,
                size = 8,
                type = FieldType.INTEGER,
                visible = true,
                template = new StringTemplateVO()
                {
                    primaryLabel = "Série",
                    size = 8
                }
            };
            //------------nInut-----------------------
            SearchFieldVO nInutFieldVo = new SearchFieldVO()
            {
                Allowable = false,
                DatabaseFormat = "",
                databaseName = "NNFINI",
                Decimal = -1,
                description = "Número da Nota",
                InputFormat = "",
                IsIdentifier = false,
                name = "NNFINI",
                Order = 0,
                required = true,
                SearchType = FieldSearchType.Exact,
                size = 8,
                SubstrRegex = "",
                type = FieldType.STRING,
                visible = true,
                template = new StringTemplateVO()
                {
                    primaryLabel = "Número da Nota",
                    size = 300
                }
            };

            // List order is the order in which GetSearchArguments builds arguments: the DHRECEIVE
            // range first, then CNPJ, series and starting number.
            return new List<SearchFieldVO> { nfStartDateCreate, cnpjFieldVo, serieFieldVo, nInutFieldVo };
        }

        /// <summary>
        /// The grid columns depend only on the database provider kind of the selected connection.
        /// </summary>
        private void LoadGridColumns()
        {
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO coldConnection = StoreContext.GetColdConnection(this, metadataVO.name);
            _gridColumns = ColdHelper.LoadNullifyGridColumns(coldConnection.providerKind);
        }

        /// <summary>
        /// Turns the posted form into query items. Each string-template field gives one "=" item
        /// when its value is not blank, and the date range gives none or two items (&gt;= and
        /// &lt;=). A filled date range plus a CNPJ therefore gives three items.
        /// </summary>
        private List<QueryItemVO> GetSearchArguments()
        {
            List<QueryItemVO> args = new List<QueryItemVO>();

            List<SearchFieldVO> fields = GetSearchFields();
            foreach (SearchFieldVO field in fields)
            {
                QueryItemVO tmpArg = new QueryItemVO();

                if (field.template is StringTemplateVO)
                {
                    tmpArg = CreateQueryItemForStringTemplate(field);
                    // Blank values are dropped, so only filled fields restrict the search.
                    if (tmpArg.QueryValue.Trim() != string.Empty)
                        args.Add(tmpArg);
                }
                else if (field.template is RangeTemplateVO)
                {
                    List<QueryItemVO> tempArgList = CreateQueryItemsForRangeTemplate(field);
                    if (tempArgList.Count > 0)
                        args.AddRange(tempArgList);
                }
            }

            return args;
        }

        /// <summary>
        /// Builds an equality item from the posted value. Integers lose dots, commas and spaces, so
        /// "1.234" becomes "1234". For dates, a blank value leaves QueryValue unset.
        /// </summary>
        private QueryItemVO CreateQueryItemForStringTemplate(SearchFieldVO field)
        {
            string queryValue = Request.Params[field.name];
            QueryItemVO qItem = new QueryItemVO();
            qItem.FieldName = field.databaseName;
            qItem.OperationString = "=";
            if (field.type == FieldType.DATETIME || field.type == FieldType.DATE)
            {
                DateTime value = string.IsNullOrWhiteSpace(queryValue) ? DateTime.MinValue : Convert.ToDateTime(queryValue);
                if (value > DateTime.MinValue)
                    qItem.QueryValue = value.Date.ToString(ColdMetadataConstants.DefaultDateTimeFormat);
            }
            else
            {
                if (field.type == FieldType.INTEGER)
                    qItem.QueryValue = queryValue.Replace(".", "").Replace(",", "").Replace(" ", "");
                else
                {
                    // Other strings are kept exactly as typed unless removing dots, commas,
                    // backslashes and spaces leaves nothing. For example, "12.345" stays "12.345",
                    // while ". ," becomes empty.
                    qItem.QueryValue = string.IsNullOrEmpty(queryValue.Replace(".", "").Replace(",", "").Replace("\\", "").Replace(" ", ""))
                        ? string.Empty
                        : queryValue;
                }
            }

            return qItem;
        }

        /// <summary>
        /// Reads name_FROM and name_TO. For dates, both ends must be filled or the field gives no
        /// items. A date that cannot be parsed becomes a BusinessException, while business errors
        /// pass through unchanged.
        /// </summary>
        private List<QueryItemVO> CreateQueryItemsForRangeTemplate(SearchFieldVO field)
        {
            RangeTemplateVO template = (RangeTemplateVO)field.template;

            List<QueryItemVO> args = new List<QueryItemVO>();

            QueryItemVO beginQueryItemVO = new QueryItemVO();
            QueryItemVO endQueryItemVO = new QueryItemVO();

            if (field.type == FieldType.DATETIME || field.type == FieldType.DATE)
            {
                DateTime begin, end;
                try
                {
                    string searchRangeBegin = Request.Params[field.name + "_FROM"];
                    string searchRangeEnd = Request.Params[field.name + "_TO"];

                    bool beginEmpty = string.IsNullOrWhiteSpace(searchRangeBegin);
                    bool endEmpty = string.IsNullOrWhiteSpace(searchRangeEnd);

                    // For fields the helper reports as nullable dates, filling only one end is an
                    // error, instead of silently ignoring the range.
                    if (Helper.IsDateTimeNullable(field.name))
                    {
                        if ((!beginEmpty && endEmpty) || (beginEmpty && !endEmpty))
                        {
                            throw new BusinessException("Intervalo das datas do campo " + field.description + " devem ser informadas em conjunto ou não serem informadas");
                        }
                    }

                    // Both ends are parsed with Convert.ToDateTime, which follows the server's
                    // current culture.
                    if (!beginEmpty && !endEmpty)
                    {
                        begin = Convert.ToDateTime(Request.Params[field.name + "_FROM"]);
                        end = Convert.ToDateTime(Request.Params[field.name + "_TO"]);
                    }
                    else
                        return new List<QueryItemVO>();
                }
                catch (BusinessException)
                {
                    throw;
                }
                catch
                {
                    throw new BusinessException("Data com formato inválido");
                }
                beginQueryItemVO.FieldName = field.databaseName;
                beginQueryItemVO.OperationString = ">=";
                DateTime saneBegin = begin;
                // Values older than fifty years before now are raised to now minus fifty years. A
                // begin sixty years back is moved up, while recent or future dates pass unchanged.
                // Both use DefaultDateTimeFormat.
                beginQueryItemVO.QueryValue = saneBegin < DateTime.Now.AddYears(-50) ? DateTime.Now.AddYears(-50).ToString(ColdMetadataConstants.DefaultDateTimeFormat) : saneBegin.ToString(ColdMetadataConstants.DefaultDateTimeFormat);

                endQueryItemVO.FieldName = field.databaseName;
                endQueryItemVO.OperationString = "<=";
                DateTime saneEnd = end;
                endQueryItemVO.QueryValue = saneEnd < DateTime.Now.AddYears(-50) ? DateTime.Now.AddYears(-50).ToString(ColdMetadataConstants.DefaultDateTimeFormat) : saneEnd.ToString(ColdMetadataConstants.DefaultDateTimeFormat);
            }
            else
            {
                beginQueryItemVO.FieldName = field.databaseName;
                beginQueryItemVO.OperationString = ">=";
                beginQueryItemVO.QueryValue = Request.Params[field.name + "_FROM"];

                endQueryItemVO.FieldName = field.databaseName;
                endQueryItemVO.OperationString = "<=";
                endQueryItemVO.QueryValue = Request.Params[field.name + "_TO"];
            }

            // When the template has an operation field, the posted operators replace >= and <=.
            // The fixed DHRECEIVE template has this set to false.
            if (template.operationField)
            {
                beginQueryItemVO.OperationString = Request.Params[field.name + "_FROM_OP"];
                endQueryItemVO.OperationString = Request.Params[field.name + "_TO_OP"];
            }

            // An empty end is skipped. Integer ends lose dots and commas, as in the
            // string-template case.
            if (beginQueryItemVO.QueryValue.Trim() != "")
            {
                if (field.type == FieldType.INTEGER)
                    beginQueryItemVO.QueryValue = beginQueryItemVO.QueryValue.Replace(".", "").Replace(",", "");
                args.Add(beginQueryItemVO);
            }


            if (endQueryItemVO.QueryValue.Trim() != "")
            {
                if (field.type == FieldType.INTEGER)
                    endQueryItemVO.QueryValue = endQueryItemVO.QueryValue.Replace(".", "").Replace(",", "");
                args.Add(endQueryItemVO);
            }

            return args;
        }

        /// <summary>
        /// Throws BusinessException for an empty filter set, a CNPJ whose OnlyAlphanumerics form is
        /// not 14 characters long, an invalid DHRECEIVE range, or a search filtered by series
        /// alone. Otherwise it returns true.
        /// </summary>
        private bool ValidateSearchArguments(List<QueryItemVO> arguments)
        {
            if (arguments.Count == 0)
                throw new BusinessException("Atenção: Não é possível pesquisar sem informar algum valor para o filtro.");

            bool serieExists = false;

            foreach (QueryItemVO argument in arguments)
            {
                if (argument.FieldName.ToUpper() == "SERIE")
                    serieExists = true;

                if (argument.FieldName.ToUpper() == "CNPJ_STR"
                    && argument.QueryValue.OnlyAlphanumerics().Length != 14)
                {
                    throw new BusinessException("Atenção: O campo CNPJ deve possuir 14 dígitos.");
                }

                // This runs once for each DHRECEIVE item, so twice for a complete range, and both
                // passes make the same check.
                if (argument.FieldName.ToUpper() == "DHRECEIVE")
                {
                    ValidateDateRange(arguments, argument.FieldName.ToUpper());
                }
            }

            // If the series is the only filled field, there is one argument and the search is
            // rejected. Series plus CNPJ passes.
            if (serieExists && arguments.Count == 1)
                throw new BusinessException("Atenção: O campo Série não pode ser o único filtro da pesquisa. Informe o valor para mais um campo");

            return true;
        }

        /// <summary>
        /// Finds the field's &gt;= and &lt;= items, ignoring case, and parses their values back
        /// with Convert.ToDateTime. A missing end, or a begin later than the end, throws.
        /// </summary>
        private void ValidateDateRange(List<QueryItemVO> arguments, string itemName)
        {
            QueryItemVO primaryValue = arguments.FirstOrDefault(x => x.FieldName.ToUpper().Equals(itemName.ToUpper()) && x.OperationString.Equals(">="));
            QueryItemVO finalValue = arguments.FirstOrDefault(x => x.FieldName.ToUpper().Equals(itemName.ToUpper()) && x.OperationString.Equals("<="));

            if (primaryValue == null || finalValue == null)
                throw new BusinessException("Atenção: Intervalo inválido para a busca pelo campo Data");

            DateTime primaryDate = Convert.ToDateTime(primaryValue.QueryValue);
            DateTime finalDate = Convert.ToDateTime(finalValue.QueryValue);

            if (primaryDate > finalDate)
                throw new BusinessException("Atenção: O valor final do campo Data deve ser maior ou igual ao seu valor inicial");
        }

        /// <summary>
        /// Grid pages hold 10 rows. The empty id list selects the filtered-query path.
        /// </summary>
        private DataTable GetSearchResults(int page, string sortDescriptor, string sortDirection)
        {
            return GetSearchResults(page, 10, new List<long>(), sortDescriptor, sortDirection);
        }

        /// <summary>
        /// Two modes. With no ids, it runs the stored filter for one page and counts every match.
        /// With ids, it fetches those documents directly and the count is the number of ids. It
        /// returns null when restricted fields lack permissions, an empty table when nothing
        /// matches, or otherwise the first table keyed on its first column.
        /// </summary>
        private DataTable GetSearchResults(int page, int count, List<long> Ids, string sortDescriptor, string sortDirection)
        {
            List<QueryItemVO> qvos = (List<QueryItemVO>)StoreContext.GetFromSession(this, SessionKeys.QueryArguments);
            List<QueryItemVO> sqvos = new List<QueryItemVO>();
            List<QueryItemVO> csvQueryVOfVOs = new List<QueryItemVO>();
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO coldConnectionVO = StoreContext.GetColdConnection(this, metadataVO.name);
            List<ColdPermission> filterdPermissions = StoreContext.GetPermissionFilter(this, metadataVO.oid);

            if (metadataVO.GetAllowebleFieldList().Count > 0 && filterdPermissions.Count == 0) return null;

            if (qvos != null)
            {
                foreach (QueryItemVO queryItemVO in qvos)
                {
                    //Remove a máscara do CNPJ para realizar a pesquisa no banco de dados.
                    if (queryItemVO.QueryValue != "___.___.___-__" && queryItemVO.QueryValue != "__.___.___/____-__")
                    {
                        // Separate copies go to the page query and to the count query, so neither
                        // shares objects with the other or with Session.
                        sqvos.Add(new QueryItemVO(queryItemVO.FieldName, queryItemVO.OperationString, queryItemVO.QueryValue));
                        csvQueryVOfVOs.Add(new QueryItemVO(queryItemVO.FieldName, queryItemVO.OperationString, queryItemVO.QueryValue));
                    }
                }
            }

            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = coldConnectionVO;

            // ID is always the base ordering. A grid sort such as "SERIE DESC" replaces it only in
            // the sort clause passed alongside.
            string sortExpression = string.Empty;
            sortExpression = "ID";

            string sortClause = sortExpression;
            if (!string.IsNullOrEmpty(sortDescriptor)) sortClause = sortDescriptor + sortDirection;

            DataSet queryResultSet = new DataSet();
            try
            {
                if (Ids.Count == 0)
                {
                    queryResultSet = coldService.RetrieveNullify(sqvos, filterdPermissions, coldConnectionVO.Tablename, metadataVO, sortExpression, sortClause, page, count);
                    Helper.AdjustXmlNullify(queryResultSet.Tables[0]);
                    _recordsCount = coldService.RetrieveNullifyCount(csvQueryVOfVOs, filterdPermissions, coldService.ConnectionData.Tablename, metadataVO);
                }
                else
                {
                    queryResultSet = coldService.RetrieveNullify(coldConnectionVO.Tablename, sortExpression, Ids, sortClause, page, count);
                    _recordsCount = Ids.Count;
                }
            }
            catch (JalvaTec.Core.DataBaseConnectionCoreException ex)
            {
                // Every failure from the queries, whatever its type, is logged to the event viewer
                // and replaced by the same BusinessException about the database server being
                // unavailable.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                throw new BusinessException("Não foi possível realizar a pesquisa.\\nO servidor de banco de dados encontra-se indisponível.");
            }
            catch (ExecuteCommandException ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                throw new BusinessException("Não foi possível realizar a pesquisa.\\nO servidor de banco de dados encontra-se indisponível.");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                throw new BusinessException("Não foi possível realizar a pesquisa.\\nO servidor de banco de dados encontra-se indisponível.");
            }

            // No table, or no rows, gives a fresh empty table without a primary key. A later
            // Display on it ends in its catch, because Rows.Find needs a key.
            if (queryResultSet.Tables.Count <= 0 || !(queryResultSet.Tables[0].Rows.Count > 0))
                return new DataTable();

            // The first column becomes the key that Display searches with Rows.Find.
            queryResultSet.Tables[0].PrimaryKey = new DataColumn[] { queryResultSet.Tables[0].Columns[0] };
            return queryResultSet.Tables[0];
        }

        /// <summary>
        /// Adds only visible fields with a string, range or combo template to the ViewData list.
        /// </summary>
        private void AddSearchFieldToLayout(SearchFieldVO field)
        {
            if (field.visible && (field.template is StringTemplateVO || field.template is RangeTemplateVO ||
                                  field.template is ComboTemplateVO))
            {
                _searchFields.Add(field);
            }
        }

        /// <summary>
        /// Swaps the raw CNPJ, tpAmb and cUF element texts for their formatted forms by plain
        /// string replacement, so "&lt;tpAmb&gt;1&lt;/tpAmb&gt;" gets the production label. Every
        /// occurrence of nCTIni and nCTFin, closing tags included, is renamed to nNFIni and nNFFin.
        /// </summary>
        private string AdjustXmlInut(string xml, string cnpj, string cnpjFormated, string amb, string ambFormated, string uf, string ufFormated)
        {
            return xml.Replace($"<CNPJ>{cnpj}</CNPJ>", $"<CNPJ>{cnpjFormated}</CNPJ>")
                      .Replace($"<tpAmb>{amb}</tpAmb>", $"<tpAmb>{ambFormated}</tpAmb>")
                      .Replace($"<cUF>{uf}</cUF>", $"<cUF>{ufFormated}</cUF>")
                      .Replace("nCTIni", "nNFIni")
                      .Replace("nCTFin", "nNFFin");
        }


        /// <summary>
        /// Loads the namespace-free XML into the view's document, then keeps the full XML in
        /// Session. If loading fails, the session value is left unchanged and an alert is set.
        /// </summary>
        private void SetXmlContent(string eXml)
        {
            try
            {
                _xmlDocument.LoadXml(uUtil.RemoveNamespaceFromXml(eXml));
                StoreContext.SetInSession(this, SessionKeys.XmlDisplayComplete, eXml);
            }
            catch (Exception)
            {
                _alerts = "O formato do documento é inválido! O documento não pode ser exibido.";
            }
        }

        /// <summary>
        /// More than one document, for example hfCountDocs 2, becomes a background request. Zero or
        /// one is handled at once.
        /// </summary>
        private bool IsBackGroundRequestDownload(DownloadModel download)
        {
            if (download.hfCountDocs > 1) return true;
            return false;
        }

        /// <summary>
        /// Takes a Clone of the stored connection and points its database connection and provider
        /// at the file-generator settings from GeneralSettings. The returned service is used to
        /// insert requests.
        /// </summary>
        private IColdService GetRequestColdService()
        {
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO coldConnection = StoreContext.GetColdConnection(this, metadataVO.name);

            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = (ColdConnectionVO)coldConnection.Clone();
            coldService.ConnectionData.DatabaseConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            coldService.ConnectionData.providerKind = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;

            return coldService;
        }

        /// <summary>
        /// Fills a request for the selected connection and current user. All listed output options
        /// are off except ProcInutXml.
        /// </summary>
        private ColdRequestVO GetColdDownloadRequestVO(DownloadModel download)
        {
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO coldConnection = StoreContext.GetColdConnection(this, metadataVO.name);
            ColdUserEntityDTO user = StoreContext.GetCurrentUser(this);

            ColdRequestVO requestVo = new ColdRequestVO();
            requestVo.ColdConnectionId = coldConnection.id;
            requestVo.RequestName = download.txtRequestName;
            requestVo.UserName = user.UserName;
            requestVo.Domain = user.Domain;
            requestVo.RequestDate = DateTime.Now;
            requestVo.RequestData.Options.FiscalDocuments = false;
            requestVo.RequestData.Options.AssociatedDocs = false;
            requestVo.RequestData.Options.ProcXml = false;
            requestVo.RequestData.Options.ProcCancXml = false;
            requestVo.RequestData.Options.ProcEventoXml = false;
            requestVo.RequestData.Options.AllEvents = false;
            requestVo.RequestData.Options.GroupPDFs = false;
            requestVo.RequestData.Options.SimplifiedHeader = false;
            requestVo.RequestData.Options.ProcInutXml = true;

            return requestVo;
        }

        /// <summary>
        /// Each posted id contributes the number before its first underscore, so "1532_7" gives OID
        /// 1532.
        /// </summary>
        private void InsertRequestDownload(DownloadModel download)
        {
            IColdService requestColdService = GetRequestColdService();
            ColdRequestVO requestVo = GetColdDownloadRequestVO(download);

            //Caso o usuário escolha download de toda consulta, será preenchida a lista de Documents com todos os ids da consulta
            //Caso contrário, será preenchido a lista Documents com os valores da lista de Ids de Documents
            if (download.hfIsAllSearch)
            {
                requestVo.RequestData.Documents.AddRange(GetAllSearchData());
            }
            else
            {
                foreach (string id in download.id)
                {
                    ColdRequestDocumentVO document = new ColdRequestDocumentVO();
                    string[] items = id.Split('_');
                    document.OID = long.Parse(items[0]);
                    requestVo.RequestData.Documents.Add(document);
                }
            }

            requestColdService.InsertRequest(requestVo);
        }

        /// <summary>
        /// Writes the first selected document's XML to the work folder and stores its full path in
        /// download.filename. When the id returns no row, nothing is written and filename keeps its
        /// posted value.
        /// </summary>
        private void CreateSimpleRequestDownload(DownloadModel download)
        {
            long documentId = Convert.ToInt64(download.id[0].Split('_')[0]);
            // Fetches by id (page 1, up to 1000 rows) instead of by filter. This also overwrites
            // the stored record count with 1.
            DataTable queryResultSet = GetSearchResults(1, 1000, new List<long> { documentId }, string.Empty, string.Empty);

            if (queryResultSet.Rows.Count > 0)
            {
                string xml = Compression.DeCompress(queryResultSet.Rows[0]["XML_INUT"].ToString());
                xml = HelperXml.MakeCanonical(xml);
                string fileName = GetFileName(queryResultSet.Rows[0], xml);

                string outputPath = GetDowloadPath();
                if (!System.IO.Directory.Exists(outputPath))
                    System.IO.Directory.CreateDirectory(outputPath);

                string fileFullName = outputPath + "\\" + fileName;

                // Up to three delete attempts, with a 500 ms pause after each of the first two
                // failures. The third failure is rethrown, and Download reports it as "[Error]".
                int attempts = 0;
                bool success = false;
                while (!success)
                {
                    try
                    {
                        if (System.IO.File.Exists(fileFullName))
                            System.IO.File.Delete(fileFullName);
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        attempts++;
                        if (attempts < 3)
                            System.Threading.Thread.Sleep(500);
                        else
                            throw ex;
                    }
                }
                // Encoding.UTF8 makes WriteAllText put a byte order mark at the start of the file.
                System.IO.File.WriteAllText(fileFullName, xml, System.Text.Encoding.UTF8);
                download.filename = fileFullName;
            }
        }

        /// <summary>
        /// With an export file format set (Id above 0), the name comes from its NullifyName
        /// template filled from the XML, plus ".xml". Otherwise NNFINI 10, NNFFIN 20 and SERIE 1
        /// give "&lt;ticks&gt;_&lt;cnpj&gt;_10_20_1-procInut.xml".
        /// </summary>
        private string GetFileName(DataRow row, string procInut)
        {
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO coldConnection = StoreContext.GetColdConnection(this, metadataVO.name);

            string cnpj = row["CNPJ_STR"].ToString();
            string serie = row["SERIE"].ToString();
            string inicialNNF = row["NNFINI"].ToString();
            string finalNNF = row["NNFFIN"].ToString();

            if (coldConnection.ExportFileFormat != null && coldConnection.ExportFileFormat.Id > 0)
            {
                var exportFileFormatService = (JalvaTec.eForms.Services.Business.ExportFileFormat.IExportFileFormatService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ExportFileFormatService);
                // The format is reloaded by id on every call, replacing the connection's
                // ExportFileFormat with the full record before its config is read.
                coldConnection.ExportFileFormat = exportFileFormatService.GetById(coldConnection.ExportFileFormat.Id);

                var fileName = coldConnection.ExportFileFormat.Config.NullifyName;
                fileName = B2BHelper.ReplaceDynamicDataForNullify(fileName, procInut);

                return fileName + ".xml";
            }
            else
                return DateTime.Now.Ticks + "_" + cnpj + "_" + inicialNNF + "_" + finalNNF + "_" + serie + "-procInut.xml";
        }

        /// <summary>
        /// Both paths are made absolute with GetFullPath, so ".." segments are resolved before
        /// comparing. The base ends with a separator, so "C:\\work2\\f" does not match a base of
        /// "C:\\work". Case is ignored.
        /// </summary>
        private bool IsInDownloadPath(string filename)
        {
            string basePath = System.IO.Path.GetFullPath(GetDowloadPath() + "\\");
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                basePath += System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(filename);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the work folder from the PDFFormWorkFolder value in the current user's registry
        /// hive, passing null as the default.
        /// </summary>
        private string GetDowloadPath()
        {
            string m_sPath = @"Software\JalvaTec\eForms\Cold";
            string m_sFilename = "PDFFormWorkFolder";
            return Registry.Read(RegistryRoot.CurrentUser, m_sPath, m_sFilename, null).ToString();
        }

        /// <summary>
        /// Reruns the stored filter without paging and turns every row's ID into a request
        /// document. Returns null when restricted fields have no permissions.
        /// </summary>
        private List<ColdRequestDocumentVO> GetAllSearchData()
        {
            List<QueryItemVO> args = new List<QueryItemVO>();
            List<QueryItemVO> csvQueryVOfVOs = new List<QueryItemVO>();
            ColdMetadataVO metadataVO = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO coldConnectionVO = StoreContext.GetColdConnection(this, metadataVO.name);
            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);

            coldService.ConnectionData = coldConnectionVO;
            List<ColdPermission> filterdPermissions = StoreContext.GetPermissionFilter(this, metadataVO.oid);

            if (metadataVO.GetAllowebleFieldList().Count > 0 && filterdPermissions.Count == 0) return null;
            List<QueryItemVO> searchArgs = StoreContext.GetFromSession(this, SessionKeys.QueryArguments) as List<QueryItemVO>;
            if (searchArgs != null)
            {
                foreach (QueryItemVO queryItemVO in searchArgs)
                {
                    args.Add(new QueryItemVO(queryItemVO.FieldName, queryItemVO.OperationString, queryItemVO.QueryValue));
                    csvQueryVOfVOs.Add(new QueryItemVO(queryItemVO.FieldName, queryItemVO.OperationString, queryItemVO.QueryValue));
                }
            }

            DataSet queryResultSet = coldService.RetrieveAllNullify(args, filterdPermissions, coldConnectionVO.Tablename, metadataVO);

            var ids = new List<ColdRequestDocumentVO>();
            foreach (DataRow row in queryResultSet.Tables[0].Rows)
            {
                ColdRequestDocumentVO document = new ColdRequestDocumentVO();
                document.OID = long.Parse(row["ID"].ToString());
                ids.Add(document);
            }

            return ids;
        }

        /// <summary>
        /// Writes the visible column descriptions separated by semicolons, then removes the final
        /// semicolon, so "Série;CNPJ;" becomes "Série;CNPJ". The columns come from Session, set by
        /// Search.
        /// </summary>
        private void WriteFileColumns(StringBuilder str)
        {
            foreach (ColdFieldVO field in _gridColumns.Where(column => column.visible))
            {
                str.AppendFormat("{0};", field.description);
            }
            str.Remove(str.Length - 1, 1);
        }

        /// <summary>
        /// Pages through the ids in blocks of 1000, so 2500 ids give Math.Ceiling(2.5) = 3 pages.
        /// Below 3 pages, rows are fetched by id. At 3 or more, the stored filter query is paged
        /// instead and the id list is not passed. Each data row keeps its trailing semicolon.
        /// </summary>
        private void WriteFileContent(StringBuilder str, List<long> documentsIds)
        {
            int totalPages = (int)Math.Ceiling(documentsIds.Count / 1000.0);
            for (int i = 1; i <= totalPages; i++)
            {
                DataTable newPageData = GetSearchResults(i, 1000, totalPages < 3 ? documentsIds : new List<long>(), string.Empty, string.Empty);
                if (newPageData.Rows.Count > 0)
                {
                    foreach (DataRow row in newPageData.Rows)
                    {
                        foreach (ColdFieldVO field in _gridColumns.Where(column => column.visible))
                        {
                            // CNPJ and UF values get the same formatting as the grid display.
                            // Other values are written as they are, without quoting.
                            if (field.databaseName.ToLower().IsIn(new[] { "cnpj", "cnpj_str" }))
                            {
                                string cnpj = ColdHelper.FormatCNPJ(row[field.databaseName].ToString());
                                str.AppendFormat("{0};", cnpj);
                            }
                            else if (field.databaseName.ToLower() == "cuf")
                            {
                                string cuf = ColdHelper.FormatUF(row[field.databaseName].ToString());
                                str.AppendFormat("{0};", cuf);
                            }
                            else
                            {
                                str.AppendFormat("{0};", row[field.databaseName]);
                            }
                        }
                        str.Append(Environment.NewLine);
                    }
                }
                // Each page's table is disposed once its rows are written.
                newPageData.Dispose();
            }
        }
    }
}

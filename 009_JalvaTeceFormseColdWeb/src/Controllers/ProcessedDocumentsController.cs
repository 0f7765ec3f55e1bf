/*
 * Backs the processed-documents search screen: Index prepares the page, MetadataFilters builds the
 * filter form for one selected metadata and picks which action settings apply, Search validates
 * the posted filters and decides the grid columns, and AjaxSearch serves each grid page.
 * Per-request view state goes through ViewData-backed properties, while columns, the result table,
 * counts, sort text and requests are kept in Session so they outlive the request that set them.
 * Search must run before AjaxSearch, since the grid's columns and the query arguments it relies on
 * are stored by Search. GetImage, CleanSession and GetAllDocumentsPDF all work on the download
 * list held in Session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using JalvaTec.Core.Service;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Util;
using Telerik.Web.Mvc;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Security;
using JalvaTec.eForms.Services.Business.User;
using Newtonsoft.Json;
using JalvaTec.eForms.Services.Business.Cold;
using ICSharpCode.SharpZipLib.Zip;
using JalvaTec.eForms.Utilities;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
	{
		#region Properties

		/// <summary>
		/// Message shown to the user; Search fills it with the text of a BusinessException.
		/// </summary>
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

        private List<SelectListItem> _coldComboBox
        {
            get
            {
                return (List<SelectListItem>)ViewData["ddlApplicationList"];
            }
            set
            {
                ViewData["ddlApplicationList"] = value;
            }
        }
        private List<SelectListItem> _reportComboBox
        {
            get
            {
                return (List<SelectListItem>)ViewData["ddlReportList"];
            }
            set
            {
                ViewData["ddlReportList"] = value;
            }
        }

        private List<SelectListItem> _coldAssociateComboBox
        {
            get
            {
                return (List<SelectListItem>)ViewData["ddlAssociateApplicationList"];
            }
            set
            {
                ViewData["ddlAssociateApplicationList"] = value;
            }
        }

        private List<SelectListItem> _statusComboBox
        {
            get
            {
                return (List<SelectListItem>)ViewData["ddlStatusDocList"];
            }
            set
            {
                ViewData["ddlStatusDocList"] = value;
            }
        }

        private bool _statusComboBoxVisible
        {
            get
            {
                return (bool)ViewData["ddlStatusDocVisible"];
            }
            set
            {
                // The stored value is forced to false when ColdConfig.FilterStatusDoc is off, so
                // MetadataFilters setting true only shows the status filter when configuration
                // allows it.
                ViewData["ddlStatusDocVisible"] = GeneralSettings.Instance.ColdConfig.FilterStatusDoc ? value : false;
            }
        }

        private List<SearchFieldVO> _searchFields
		{
            get
            {
                return (List<SearchFieldVO>)ViewData["searchFields"];
            }
            set
            {
                ViewData["searchFields"] = value;
            }
        }

		private bool _searchButtonEnabled
		{
            get
            {
                return (bool)ViewData["searchButtonEnabled"];
            }
            set
            {
                ViewData["searchButtonEnabled"] = value;
            }
        }

		/// <summary>
		/// Unlike the ViewData properties above, this and the next four properties live in Session,
		/// so values set during Search stay readable in later AjaxSearch requests.
		/// </summary>
		private List<ColdFieldVO> _gridColumns
		{
            get
            {
                return (List<ColdFieldVO>)Session["gridColumns"];
            }
            set
            {
                // The assignment expression stores the same list in ViewData for the current view
                // and in Session for later requests; the getter reads only from Session.
                Session.Add("gridColumns", ViewData["gridColumns"] = value);
            }
        }

        private DataTable _gridTable
        {
            get
            {
                return (DataTable)Session["gridTable"];
            }
            set
            {
                // Session.Add replaces any earlier value under the same key, so each search page
                // overwrites the previous table.
                Session.Add("gridTable", value);
            }
        }

        private int _recordsCount
        {
            get
            {
                // Convert.ToInt32 turns a missing key into 0, so the count reads 0 before anything
                // stores it.
                return Convert.ToInt32(Session["recordsCount"]);
            }
            set
            {
                Session.Add("recordsCount", value);
            }
        }

        private string _sortSearch
        {
            get
            {
                // Convert.ToString turns a missing key into an empty string, meaning no sort.
                return Convert.ToString(Session["sortSearch"]);

            }
            set
            {
                Session.Add("sortSearch", value);
            }
        }

        private bool _showData
        {
            get
            {
                return (bool)ViewData["showData"];
            }
            set
            {
                ViewData["showData"] = value;
            }
        }

        private XmlDocument _xmlDocument
        {
            get
            {
                object xmlDoc = ViewData["xmlDocument"];
                // On first read an empty XmlDocument is created and stored in ViewData, so later
                // reads in the same request share that instance instead of getting a new one.
                return xmlDoc == null ? (XmlDocument)(ViewData["xmlDocument"] = new XmlDocument()) : (XmlDocument)xmlDoc;
            }
            set
            {
                ViewData["xmlDocument"] = value;
            }
        }

        private XmlDocument _xmlDocumentItem
        {
            get
            {
                object xmlDocItem = ViewData["xmlDocumentItem"];
                // Same lazy creation as _xmlDocument, kept under its own ViewData key.
                return xmlDocItem == null ? (XmlDocument)(ViewData["xmlDocumentItem"] = new XmlDocument()) : (XmlDocument)xmlDocItem;
            }
            set
            {
                ViewData["xmlDocumentItem"] = value;
            }
        }

        private string _xslUrlItem
        {
            get
            {
                return (string)ViewData["XslUrlItem"];
            }
            set
            {
                ViewData["XslUrlItem"] = value;
            }
        }
        private string _xslUrl
        {
            get
            {
                return (string)ViewData["XslUrl"];
            }
            set
            {
                ViewData["XslUrl"] = value;
            }
        }
        private bool _showNavigation
        {
            get
            {
                return (bool)ViewData["showNavigation"];
            }
            set
            {
                ViewData["showNavigation"] = value;
            }
        }

        private object _FDF
        {
            get
            {
                return ViewData["FDF"];
            }
            set
            {
                ViewData["FDF"] = value;
            }
        }

        private List<RequestModel> _gridRequests
        {
            get
            {
                return (List<RequestModel>)Session["gridRequests"];
            }
            set
            {
                Session.Add("gridRequests", value);
            }
        }

        private ColdMetadataVO _metadata
        {
            get
            {
                return (ColdMetadataVO)ViewData["metadata"];
            }
            set
            {
                ViewData["metadata"] = value;
            }
        }

        private List<SelectListItem> _ddlEmailAccount
        {
            get
            {
                return (List<SelectListItem>)ViewData["ddlEmailAccount"];
            }
            set
            {
                ViewData["ddlEmailAccount"] = value;
            }
        }

		#endregion
		#region Actions

		[Authorize]
		public ActionResult Index()
		{
            // Title and general settings are loaded before the combo box and permissions are
            // built.
            LoadTitle();
			GeneralSettings.Instance.Load();

            AddColdComboBox();
            LoadColdPermissions();

			return View();
		}
		private void LoadTitle()
		{
			// The title is computed once per session; the config service is only queried while the
			// session key is empty.
			if (Session[SessionKeys.EnviromentName] == null)
			{
				IConfigService svc = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
				ConfigGeneralSettingsVO generalSettings = svc.GetConfig<ConfigGeneralSettingsVO>(ParametersType.ParametersGeneralSettings);
				// With EnviromentName "Prod" the title becomes "e-Forms | e-ColdWeb - Prod"; null
				// settings or a blank name give the base title.
				string title = (string.IsNullOrWhiteSpace(generalSettings?.EnviromentName)) ? "e-Forms | e-ColdWeb" : ("e-Forms | e-ColdWeb - " + generalSettings.EnviromentName);
				Session[SessionKeys.EnviromentName] = title;
			}

			ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
		}

		[Authorize]
		public ActionResult MetadataFilters(string connId, string metadataName)
		{
            // Convert.ToInt32 turns a null connId into 0 and throws on non-numeric text.
            SetSelectedMetadataXml(Convert.ToInt32(connId), metadataName);
			_statusComboBoxVisible = true;
            _statusComboBox = new List<SelectListItem>() { new SelectListItem() { Value = "0", Text = "Todos", Selected = true }, new SelectListItem() { Value = "100", Text = "Autorizados" }, new SelectListItem() { Value = "101", Text = "Cancelados" }, new SelectListItem() { Value = "132", Text = "Encerrados" } };

			LoadFieldsFromXML();

			ColdUserEntityDTO userInfo = StoreContext.GetCurrentUser(this);

			// Config precedence: a permission profile for this connection wins; without a profile,
			// the user config is used when the session has the group flag, otherwise the component
			// config; with no matching permission, or no permissions in session, the user's own
			// config applies.
			if (Session[SessionKeys.ColdPermissions] != null)
			{
				List<ColdPermission> coldPermissions = (List<ColdPermission>)Session[SessionKeys.ColdPermissions];
				ColdPermission coldPermission = coldPermissions.Find(x => x.ConnectionID == Convert.ToInt32(connId));
				if (coldPermission != null)
				{
					if (coldPermission.Profile != null)
					{
						SetActionsConfig(coldPermission.Profile.Config);

						// Only the profile branch copies the download limit flag and quantity onto
						// the user object returned by GetCurrentUser.
						userInfo.Config.Fields.AllowDownloadLimit = coldPermission.Profile.Config.Fields.AllowDownloadLimit;
						userInfo.Config.Fields.QntDownload = coldPermission.Profile.Config.Fields.QntDownload;
					}
					else
					{
						if (Session[SessionKeys.HaveGroup] != null)
						{
							SetActionsConfig(userInfo.Config);
						}
						else
						{
							SetActionsConfig(coldPermission.UserComponent.Config);
						}
					}
				}
				else
				{
					SetActionsConfig(userInfo.Config);
				}
			}
			else
			{
				SetActionsConfig(userInfo.Config);
			}
			return View("MetadataFilters");
		}

		[Authorize]
		[HttpPost]
		public ActionResult Search()
		{

			try
			{
				// The selected metadata id is stored before parsing, so it is kept even when
				// validation later fails.
				StoreContext.SetInSession(this, SessionKeys.ColdIdKey, Request.Params["coldMetadataId"]);
				List<QueryItemVO> queryList = GetSearchArguments();
				ValidateSearchArguments(queryList);
				// Query arguments reach the session only after validation passes; if validation
				// throws, the earlier arguments stay and the catch blocks return the empty grid.
				StoreContext.SetInSession(this, SessionKeys.QueryArguments, queryList);

				IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
                var coldConnection = StoreContext.GetColdConnection(this, metadata.name);
                // Columns are stored in Session here so AjaxSearch and later requests see the same
                // set.
                this._gridColumns = coldService.LoadVisibleColumns(metadata, coldConnection);

                // Adiciona coluna "última manifestação"?
                if (queryList.Any(x => x.QueryValue == "1" && x.FieldName == "STATUSNFE"))
                {
                    // Appended after the visible columns, and only when a STATUSNFE query item has
                    // the value "1".
                    this._gridColumns.Add(new ColdFieldVO() { visible = true, description = "Última Manifestação", databaseName = "MANIFESTACAO" });
                }
			}
			catch (BusinessException BE)
			{
				// Business errors reach the user through _alerts; any other exception returns the
				// same view with no message.
				_alerts = BE.Message;
				return View(new DataTable()); //returns to grid view so user can see the previous selected search criteria
			}
			catch (Exception)
			{
				return View(new DataTable()); //returns to grid view so user can see the previous selected search criteria
			}

			// Only columns are rendered here; the grid then calls AjaxSearch to fetch rows.
			return View(new DataTable());//empty data, so only columns are rendered
		}

		// DATA GRID AJAX EVENTS
		[GridAction(EnableCustomBinding = true)]
		public ActionResult AjaxSearch(GridCommand command)
		{
			string sortColumn = string.Empty;
			string sortOrder = string.Empty;

			// Only the first sort descriptor is used; a "DATA" column sorted descending gives
			// sortColumn "DATA", sortOrder " DESC" and _sortSearch "DATA DESC", while no sorting
			// leaves all three empty.
			if ((command.SortDescriptors != null) && (command.SortDescriptors.Count > 0))
			{
				sortColumn = command.SortDescriptors[0].Member;
				// The leading space lets the order be appended straight after the column name.
				sortOrder = (command.SortDescriptors[0].SortDirection == System.ComponentModel.ListSortDirection.Ascending) ? " ASC" : " DESC";
			}

			_sortSearch = sortColumn + sortOrder;

			// The full page, XML columns included, is kept in Session; only the copy below is
			// stripped.
			_gridTable = GetSearchResults(command.Page, sortColumn, sortOrder);
			var table = _gridTable.Copy();
            // The XML columns are dropped from the copy so they are not bound to the grid, while
            // the session table keeps them.
            if (table.Columns.Contains("XML_AUT")) table.Columns.Remove("XML_AUT");
            if (table.Columns.Contains("XML_CANC")) table.Columns.Remove("XML_CANC");
            if (table.Columns.Contains("XML_NFE")) table.Columns.Remove("XML_NFE");
            if (table.Columns.Contains("XML_CTE")) table.Columns.Remove("XML_CTE");
            if (table.Columns.Contains("XML_DADOSADIC")) table.Columns.Remove("XML_DADOSADIC");

            GridModel model = new GridModel(table);
			// Total is the session record count rather than the rows on this page, which lets the
			// custom-bound grid page through the full result.
			model.Total = _recordsCount;

            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            // Column types are adjusted on the stripped copy only; the session table is left as it
            // was.
            ColdHelper.ChangeColumnDataType(table, true, metadata, false);

			return View(model);//binding resultset to grid
        }

        [Authorize]
		public string GetImage(string id)
		{
            var session = Session[SessionKeys.DownloadItems] as List<DownloadDocumentGridModel>;
            
            // itemId_documentId_imageId
            var ids = id.Split('_');
            var documentId = Convert.ToInt32(ids[1]);
            var imageId = Convert.ToInt32(ids[2]);

            // Looks up the document in the session download list, then the image inside that
            // document, to get the file path on disk.
            var path = session.Find(x => x.Id == documentId).Images.Find(y => y.Id == imageId).ImageFilePath;
            var imageBytes = System.IO.File.ReadAllBytes(path);

            // The file bytes are returned as a base64 data URI labelled image/jpg, whatever the
            // file's actual format.
            return "data:image/jpg;base64," + Convert.ToBase64String(imageBytes);
        }

        [Authorize]
        public void CleanSession()
        {
            var session = Session[SessionKeys.DownloadItems] as List<DownloadDocumentGridModel>;

            // Each image file of a document is deleted before its PDF; an exception ends the loop
            // and is swallowed, so later files remain on disk.
            try
            {
                foreach (var doc in session)
                {
                    foreach (var image in doc.Images)
                    {
                        System.IO.File.Delete(image.ImageFilePath);
                    }
                    System.IO.File.Delete(doc.PdfFilePath);
                }
            }
            catch { }
            finally
            {
                // Runs even when a deletion throws, so the download list is always dropped from
                // the session.
                Session[SessionKeys.DownloadItems] = null;
            }
        }

        [Authorize]
        public JsonResult GetAllDocumentsPDF()
        {
            var session = Session[SessionKeys.DownloadItems] as List<DownloadDocumentGridModel>;
            // Serializes the session download list; the result is null when no list is stored.
            return Json(session);
        }

        #endregion
    }
}

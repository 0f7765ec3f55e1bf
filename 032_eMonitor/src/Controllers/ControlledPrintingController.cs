/*
 * Drives a controlled-printing screen: the user picks a way connection, filters its master table,
 * and gets one grid row per master record, plus a grid of child documents when the connection has
 * Group fields; selected records are then sent to a printer through remoting clients. Nearly all
 * state lives in Session: LoadFilter stores the current WayConnectionVO, and Load stores the
 * filter model and the master and document DataTables (Data, Data2), which the grid-binding
 * actions page through. Print and Reprint (GET) store the chosen rows in HelperData and the
 * IsGroup flag, and the POST Print reads both, so the GET step must run first. The child-document
 * dialog runs its own chain: LoadChildDocuments fills the child lists and the job map,
 * LoadChildOpenDocuments narrows the open list, and ChildDocumentsPrint sends documents to the
 * printer. ProcessRow and GetEnabledDocuments apply the same status and print-rule checks to set
 * each master row's counts, visibility and printability.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using eMonitor.Models;
using LogDocumentStatusEnum = JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eForms.VO.Printer;

namespace eMonitor.Controllers
{
    public class ControlledPrintingController : AbstractController
    {
        /// <summary>
        /// Typed view of ViewData["SelectLists"]. LoadFilter fills it with one option list per
        /// non-date Filter field, keyed by column name, before rendering the _LoadFilter partial,
        /// so that view can read the lists under the same key. The getter returns null until
        /// something sets it.
        /// </summary>
        private Dictionary<string, List<SelectListItem>> _selectLists
        {
            get { return (Dictionary<string, List<SelectListItem>>)ViewData["SelectLists"]; }
            set { ViewData["SelectLists"] = value; }
        }

        /// <summary>
        /// Entry page. Removing SessionKeys.Data means a grid bound right after a fresh visit
        /// (GridAjaxBind) comes back empty instead of showing the previous search. The model
        /// carries the two toolbar actions and the list of compiled way connections.
        /// </summary>
        [Authorize]
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            Session.Remove(SessionKeys.Data);

            return View(new ControlledPrintingModel()
            {
                Actions = LoadActions(),
                WayConnectionList = LoadWayConnectionList()
            });
        }

        /// <summary>
        /// Renders the help partial with the system version from RegConfig in ViewBag.
        /// </summary>
        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }

        /// <summary>
        /// Drops both grid tables from the session, so GridAjaxBind and GridDocumentsAjaxBind fall
        /// back to empty tables until the next Load.
        /// </summary>
        public EmptyResult Clear()
        {
            Session.Remove(SessionKeys.Data);
            Session.Remove(SessionKeys.Data2);
            return new EmptyResult();
        }

        /// <summary>
        /// Builds column definitions for the master grid from the way connection stored by
        /// LoadFilter; a null session entry makes the loop throw. The grid is rendered with an
        /// empty DataTable, and its rows arrive from Load and GridAjaxBind. Columns whose Member is
        /// listed in excludeColumns are dropped. The checkbox column and the Id column share Member
        /// "ID", so excluding "ID" removes both.
        /// </summary>
        public ActionResult GetGrid(string[] excludeColumns)
        {
            // A missing parameter is treated as excluding nothing.
            excludeColumns = excludeColumns ?? new string[] { };
            List<Telerik.Web.Mvc.UI.GridColumnSettings> columns = new List<Telerik.Web.Mvc.UI.GridColumnSettings>();
            var wayConnectionVO = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];

            // Holds the Counter field's name, used later to add the "Contador" column. If several
            // Counter fields exist the last one wins; with none the column is skipped.
            string masterIdColumn = String.Empty;

            // Selection column. The client template renders one checkbox per row carrying the row
            // ID. The header is a raw checkbox with id menuChecker for selecting all rows, and
            // Encoded = false keeps that HTML unescaped.
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings()
            {
                Member = "ID",
                Sortable = false,
                Filterable = false,
                Width = "40px",
                ClientTemplate = "<input type='checkbox' name='checkedRecords' value='<#= ID #>' />",
                HeaderHtmlAttributes = { { "style", @"text-overflow: clip !important; min-width: 45px;" } },
                HtmlAttributes = { { "style", "text-align:center;" } },
                Encoded = false,
                Title = "<input type=\"checkbox\" id=\"menuChecker\" value=\"false\" title=\"" + Language.IndexChecker + "\" />",
            });

            // Visible id column, separate from the checkbox column even though both use Member
            // "ID".
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "ID", Width = "35px", Title = "Id", });
            // Only Filter fields become visible columns here. Member is upper-cased because Load
            // upper-cases every column name of the master table, and date fields get the
            // short-date format {0:d}.
            foreach (var field in wayConnectionVO.WayFields)
            {
                if (field.FieldType == WayFieldType.Filter)
                {
                    columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings()
                    {
                        Member = field.ColumnName.ToUpper(),
                        Title = field.DisplayName,
                        Format = field.DataType == DataTypeEnum.Date ? "{0:d}" : string.Empty,
                        Width = "100px"
                    });
                }
                else if (field.FieldType == WayFieldType.Counter)
                {
                    // Uses FieldName, not ColumnName as the Filter columns do; the name is
                    // upper-cased when the column is added, to match the master table's upper-case
                    // columns.
                    masterIdColumn = field.FieldName;
                }
            }

            // These four columns are created and filled by Load and ProcessRow, not taken from the
            // way connection's master table.
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "CREATEDATE", Title = "Data de Criação", Format = "{0:d}", Width = "130px" });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "PRINTEDTOTAL", Title = "Impresso", Width = "85px", HtmlAttributes = { { "style", "text-align:center;" } }, });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "BOLETOS", Title = "Boletos", Width = "85px", HtmlAttributes = { { "style", "text-align:center;" } }, });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "STATUS", Title = "Situação", HtmlAttributes = { { "style", "text-align:center;" } }, });

            if (!string.IsNullOrEmpty(masterIdColumn))
            {
                columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings()
                {
                    Member = masterIdColumn.ToUpper(),
                    Title = "Contador",
                    HtmlAttributes = { { "style", "text-align:center;" } },
                });


            }

            // Deferred LINQ query; it is enumerated when the view renders the columns.
            ViewBag.Columns = columns.Where(c => !excludeColumns.Contains(c.Member));

            return PartialView("_Data", new DataTable());
        }

        /// <summary>
        /// Column definitions for the child-document grid shown when the way connection has Group
        /// fields. The fixed sys_ columns match the ones Load puts in the documents table (Data2),
        /// followed by each Group or Filter field upper-cased. Exclusions work as in GetGrid.
        /// </summary>
        public ActionResult GetGridDocuments(string[] excludeColumns)
        {
            excludeColumns = excludeColumns ?? new string[] { };
            List<Telerik.Web.Mvc.UI.GridColumnSettings> columns = new List<Telerik.Web.Mvc.UI.GridColumnSettings>();
            var wayConnectionVO = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];

            // Same selection column as the master grid, but the header checkbox id is
            // menuCheckerDocuments so the two grids' select-all boxes stay apart.
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings()
            {
                Member = "ID",
                Sortable = false,
                Filterable = false,
                Width = "40px",
                ClientTemplate = "<input type='checkbox' name='checkedRecords' value='<#= ID #>' />",
                HeaderHtmlAttributes = { { "style", @"text-overflow: clip !important; min-width: 45px;" } },
                HtmlAttributes = { { "style", "text-align:center;" } },
                Encoded = false,
                Title = "<input type=\"checkbox\" id=\"menuCheckerDocuments\" value=\"false\" title=\"" + Language.IndexChecker + "\" />",
            });

            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "ID", Width = "35px", Title = "Id", });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "sys_Serie", Width = "6%", Title = Language.ProcessedDocumentsModelSerie, });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "sys_DocNumber", Title = Language.ProcessedDocumentsModelDocNumber, Width = "14%" });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "sys_SEFAZStatus", Title = "Status SEFAZ", Width = "20%" });
            columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings() { Member = "sys_CREATEDATE", Title = "Data", Format = "{0:d}", Width = "13%" });
            foreach (var field in wayConnectionVO.WayFields)
            {
                if (field.FieldType == WayFieldType.Group
                    || field.FieldType == WayFieldType.Filter)
                    columns.Add(new Telerik.Web.Mvc.UI.GridColumnSettings()
                    {
                        Member = field.ColumnName.ToUpper(),
                        Title = field.DisplayName,
                        Format = field.DataType == DataTypeEnum.Date ? "{0:d}" : string.Empty
                    });
            }

            ViewBag.DocumentColumns = columns.Where(c => !excludeColumns.Contains(c.Member));

            return PartialView("_DataDocuments", new DataTable());
        }

        /// <summary>
        /// Called when a way connection is chosen. Clears both grid tables, loads the connection,
        /// builds the option lists for the filter form, and stores the connection in the session
        /// for every later action. Returns JSON holding the rendered filter HTML and a flag telling
        /// whether the connection has any Group field.
        /// </summary>
        [Authorize]
        public ActionResult LoadFilter(int id)
        {
            Session[SessionKeys.Data] = null;
            Session[SessionKeys.Data2] = null;
            var wayService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

            var model = wayService.FindWayConnectionByCode(id);
            _selectLists = new Dictionary<string, List<SelectListItem>>();

            bool hasSummaryField = false; // Varável que vai informar se na Conexão de Saída existe algum campo tipo Sumário
            foreach (var field in model.WayFields)
            {
                // Date filters get no list. Every other Filter field gets a list whose first
                // entry, value "-1", stands for all items; GetSelectedValue turns that entry into
                // no filter.
                if (field.FieldType == WayFieldType.Filter && field.DataType != DataTypeEnum.Date)
                {
                    List<SelectListItem> selectList = new List<SelectListItem>();
                    selectList.Add(new SelectListItem
                    {
                        Text = "Todos os Itens",
                        Value = "-1",
                        Selected = true
                    });

                    // Option values come from the first table returned for this field, limited by
                    // the connection's MasterTableName and eMonitorPoolerDays. Each row's value in
                    // the field's column becomes both the text and the value.
                    var masterTableItems = wayService.FindFromMasterTable(model.MasterTableName, model.eMonitorPoolerDays, field).Tables[0];
                    
                    foreach (DataRow row in masterTableItems.Rows)
                    {
                        selectList.Add(new SelectListItem
                        {
                            Text = row[field.ColumnName].ToString(),
                            Value = row[field.ColumnName].ToString()
                        });
                    }
                    // Keyed by ColumnName, so two Filter fields with the same column name would
                    // make Add throw.
                    _selectLists.Add(field.ColumnName, selectList);
                }
                
                // Any Group field means Load will also build the child-document grid.
                if (field.FieldType == WayFieldType.Group)
                    hasSummaryField = true;
            }

            // Must be stored before returning, because GetGrid, GetGridDocuments, Load and the
            // print actions all read the connection from this session key.
            Session[SessionKeys.CurrentWayConnection] = model;
            // The rendered HTML can be large, so the serializer's length limit is raised to the
            // maximum.
            var serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };

            // JavaScriptSerializer writes the tuple as an object with Item1 (the filter HTML) and
            // Item2 (the Group-field flag).
            var result = new ContentResult
            {
                Content = serializer.Serialize(new Tuple<string, bool>(this.RenderPartialView("_LoadFilter", model), hasSummaryField)),
                ContentType = "application/json",
            };

            return result;
        }

        /// <summary>
        /// Runs the search. It reads custom filter values from the posted form, queries the master
        /// table, keeps one row per master record, and computes status columns through ProcessRow,
        /// removing rows ProcessRow rejects. When Group fields exist it also builds the
        /// child-document table. Both tables go to the session for paging, and the first 20 rows of
        /// each are returned. Any exception ends in a generic validation error and an event-log
        /// entry.
        /// </summary>
        [HttpPost]
        [Authorize]
        public JsonResult Load(ControlledPrintingFilterModel model, FormCollection filter)
        {
            // Invalid input is answered early only for ajax requests; a non-ajax request with an
            // invalid model continues into the search.
            if (!ModelState.IsValid && Request.IsAjaxRequest())
                return ModelState.JsonValidation();

            var currentWay = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];

            try
            {
                var wayService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

                // Fallback when LoadFilter was not called in this session. The connection is
                // loaded from the posted WayConnectionId, which must then have a value.
                if (currentWay == null)
                {
                    currentWay = (WayConnectionVO)wayService.FindWayConnectionByCode(model.WayConnectionId.Value);
                    Session[SessionKeys.CurrentWayConnection] = currentWay;
                }

                Type modelType = typeof(ControlledPrintingFilterModel);
                IDictionary<string, object> values = new Dictionary<string, object>();
                // Every form key that neither ends in "-input" nor names a property bound into
                // ControlledPrintingFilterModel is taken as a way-field filter.
                foreach (string field in filter)
                {
                    if (!field.EndsWith("-input") && modelType.GetProperty(field) == null)
                    {
                        // An exact column-name match means a single-value filter, read under the
                        // field's own name.
                        TORRELIOWayFieldVO customFilter = currentWay.WayFields.FirstOrDefault(f => f.ColumnName == field);
                        object fieldValue;

                        // No field matches the key exactly, so it is taken as one bound of a
                        // range. Removing "_FROM" and "_TO" gives the field's column name (a key
                        // X_FROM maps to field X), while the value is read and stored under the
                        // full key. First throws if no field matches even then, which lands in the
                        // catch block.
                        if (customFilter == null)
                        {
                            customFilter = currentWay.WayFields.First(f => f.ColumnName == field.Replace("_FROM", String.Empty).Replace("_TO", String.Empty));
                            fieldValue = GetSelectedValue(filter, customFilter, field);
                        }
                        else
                            fieldValue = GetSelectedValue(filter, customFilter, String.Empty);

                        // Null means no filter for this key (empty input or the "-1" all-items
                        // choice), so the key is left out of the query.
                        if (fieldValue != null)
                            values.Add(field, fieldValue);
                    }
                }

                // The printer settings travel with the model stored below, which Print and Reprint
                // reuse.
                var userEntity = Helper.GetCurrentUser();
                model.RequirePrinterSelection = GeneralSettings.Instance.GeneralSettingsConfig.RequirePrinterSelection;
                model.AllowDisplayPrinterOnlyLinkedUser = userEntity.Config.Fields.AllowDisplayPrinterOnlyLinkedUser;

                // Stored before the rows are processed, because ProcessRow reads ConsiderPrinted
                // from this session entry. Print and Reprint also reopen it.
                Session[SessionKeys.ControlledPrintingFilterModel] = model;

                // hasSummary decides whether child documents are loaded and whether the answer
                // carries one or two grid models.
                var masterData = wayService.FindFromMasterTable(currentWay, values, model.StartDate, model.EndDate, Helper.GetSelectedJob(0, LoadJobs()));
                // True when any field is a Group field, matching the flag LoadFilter returned.
                bool hasSummary = currentWay.WayFields.Any(field => field.FieldType == WayFieldType.Group);
                if (masterData.Tables.Count > 0)
                {
                    // The view keeps the full query result; its RowFilter is later narrowed to
                    // hide the children of removed master rows.
                    var view = new DataView(masterData.Tables[0]);

                    // TThe columns desired to remove duplicate elements, This columns are the same shown in DataTable
                    var columns = new List<string> { "ID", "HASHCODE", "JOBID", "CREATEDATE" };
                    // Filter and Counter field columns join the fixed ones. Rows that repeat the
                    // same master data, such as one row per child document, then collapse into a
                    // single row in the distinct copy made next.
                    columns.AddRange(currentWay.WayFields.Where(field => field.FieldType == WayFieldType.Filter || field.FieldType == WayFieldType.Counter).Select(field => field.ColumnName.ToUpper()));
                    // ToTable(true, ...) keeps only distinct rows over the listed columns.
                    var dtMaster = view.ToTable(true, columns.ToArray());
                    // Upper-casing every column name lets later lookups use the same upper-case
                    // names as the grid column Members.
                    ChangeAllColumnNameToUpper(dtMaster);
                    // ID becomes the primary key. Setting it throws if two distinct rows still
                    // share an ID, which ends in the generic error.
                    dtMaster.PrimaryKey = new DataColumn[] { dtMaster.Columns["ID"] };
                    // Empty columns that ProcessRow fills per row: STATUS, BOLETOS, PRINTEDTOTAL,
                    // the row color name and the editing flag.
                    dtMaster.Columns.Add("STATUS");
                    dtMaster.Columns.Add("BOLETOS");
                    dtMaster.Columns.Add("PRINTEDTOTAL");
                    dtMaster.Columns.Add("RowColor");
                    dtMaster.Columns.Add("AllowEditing");

                    // ProcessRow fills the extra columns and returns false for a row that must not
                    // be shown.
                    for (int i = 0; i < dtMaster.Rows.Count; i++)
                    {
                        if (!ProcessRow(dtMaster.Rows[i]))
                        {
                            long masterId = Convert.ToInt64(dtMaster.Rows[i]["ID"]);
                            // The row's ID is kept so that, when Group fields exist, its child
                            // rows can be excluded. Each removal appends a condition: after
                            // removing masters 7 and 9, the filter reads "MASTERID <> 7 AND
                            // MASTERID <> 9".
                            dtMaster.Rows.Remove(dtMaster.Rows[i]);

                            // When we have child data, we need remove the child elements also, because they shouldn't be shown as well
                            // The MASTERID column is only used when we have a summary field in the Way
                            if (hasSummary)
                                view.RowFilter = (string.IsNullOrEmpty(view.RowFilter) ? string.Empty : view.RowFilter + " AND ") + "MASTERID <> " + masterId.ToString();
                            // Removing shifted the later rows down by one, so the index steps back
                            // to examine the row now at this position.
                            i--;
                        }
                    }

                    // The whole processed table is kept for GridAjaxBind paging and for row
                    // selection in Print and Reprint.
                    Session[SessionKeys.Data] = dtMaster;

                    /*
                     When we have a "sumary" field, we load all the child data of the master IDs that are being shown in the Grid.
                     There is a filter used for the MASTERID equals to "-1", in the Stored Procedure used, so the data with ID's not loaded here don't get shown.
                     If there is not a "sumary" field, we don't load the child data.
                     */
                    if (hasSummary)
                    {
                        // view.ToTable() applies the accumulated RowFilter, so only LOGDOCIDs of
                        // child rows whose master survived are looked up.
                        var statusList = logDocService.FindAllLogDocumentStatus(view.ToTable().AsEnumerable().Select(row => Convert.ToInt64(row["LOGDOCID"])).ToList());

                        // Column names match the Members defined by GetGridDocuments. ID is the
                        // primary key, so a document id listed twice would make Rows.Add throw.
                        DataTable dtDocuments = new DataTable("TableDocuments");
                        dtDocuments.Columns.Add("ID");
                        dtDocuments.Columns.Add("sys_Serie");
                        dtDocuments.Columns.Add("sys_DocNumber");
                        dtDocuments.Columns.Add("sys_SEFAZStatus");
                        dtDocuments.Columns.Add("sys_CREATEDATE");
                        dtDocuments.Columns.Add("RowColor");
                        dtDocuments.Columns.Add("IsBold");
                        dtDocuments.PrimaryKey = new DataColumn[] { dtDocuments.Columns["ID"] };

                        // Only Filter and Group field values are copied into each document row.
                        var fields = currentWay.WayFields.Where(field => field.FieldType == WayFieldType.Filter || field.FieldType == WayFieldType.Group);

                        statusList.ForEach(doc =>
                        {
                            DataRow newRow = dtDocuments.NewRow();
                            newRow["ID"] = doc.DocumentId;
                            newRow["sys_Serie"] = doc.DocSeries;
                            newRow["sys_DocNumber"] = doc.DocNumber;
                            newRow["sys_SEFAZStatus"] = doc.Status;
                            newRow["sys_CREATEDATE"] = doc.ShowDate;

                            // Looked up in view.Table, the unfiltered source, to copy the Filter
                            // and Group field values; [0] throws if no row has this LOGDOCID.
                            DataRow row = view.Table.Select("LOGDOCID = " + doc.DocumentId.ToString())[0];
                            foreach (var field in fields)
                            {
                                // Field columns are added while the first document is processed,
                                // then reused for the rest.
                                if (dtDocuments.Columns[field.ColumnName.ToUpper()] == null)
                                    dtDocuments.Columns.Add(field.ColumnName.ToUpper());

                                newRow[field.ColumnName.ToUpper()] = row[field.ColumnName];
                            }

                            // The color is stored by its known-color name. IsBold is the text
                            // "true" or "false", true for any color other than black.
                            newRow["RowColor"] = doc.GetMonitorRowColor().ToKnownColor().ToString();
                            newRow["IsBold"] = (doc.GetMonitorRowColor() != Color.Black).ToString().ToLower(); // Variável para convertê-la em um boolean no JS

                            dtDocuments.Rows.Add(newRow);
                        });

                        // Kept for GridDocumentsAjaxBind and for Print and Reprint when isGroup is
                        // false.
                        Session[SessionKeys.Data2] = dtDocuments;

                        // The first 20 rows of each table seed the two grids. Total reports the
                        // full counts so the grids can page through the rest from the session
                        // tables.
                        return Json(new object[] { 
                            new Telerik.Web.Mvc.GridModel()
                            {
                                Data = JsonMethods.ToJson(dtMaster.Select().Take(20)),
                                Total = dtMaster.Rows.Count
                            },
                            new Telerik.Web.Mvc.GridModel()
                            {
                                Data = JsonMethods.ToJson(dtDocuments.Select().Take(20)),
                                Total = dtDocuments.Rows.Count,
                            }, }, JsonRequestBehavior.AllowGet);
                    }

                    // Without Group fields only the master grid model is returned.
                    return Json(new object[] { new Telerik.Web.Mvc.GridModel()
                    {
                        Data = JsonMethods.ToJson(dtMaster.Select().Take(20)),
                        Total = dtMaster.Rows.Count
                    } }, JsonRequestBehavior.AllowGet);
                }

                // This part of code works just when there is not any file in the Grid
                if (hasSummary)
                {
                    // No master table came back. Empty models are still returned, two or one to
                    // match the number of grids the client shows.
                    return Json(new object[] { 
                            new Telerik.Web.Mvc.GridModel()
                            {
                                Data = JsonMethods.ToJson(new DataTable().Select()),
                                Total = 0
                            },
                            new Telerik.Web.Mvc.GridModel()
                            {
                                Data = JsonMethods.ToJson(new DataTable().Select()),
                                Total = 0,
                            }, }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(new object[] { 
                            new Telerik.Web.Mvc.GridModel()
                            {
                                Data = JsonMethods.ToJson(new DataTable().Select()),
                                Total = 0
                            }
                        }, JsonRequestBehavior.AllowGet);
                }
            }
            catch(Exception ex)
            {
                // Any failure, including a missing field or session entry, is reported as the
                // generic filter error and written to the event log.
                ModelState.AddModelError(string.Empty, Language._FilterDefaultErrorMessage);
                uUtil.WriteExceptionOnEventViewer(ex, "e-Monitor");
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Ajax binding for the master grid. The GridAction attribute lets the grid's paging and
        /// sorting apply to the session table from Load; with no table stored, an empty one is
        /// bound.
        /// </summary>
        [Telerik.Web.Mvc.GridAction]
        public ActionResult GridAjaxBind()
        {
            return new JsonResult { Data = new Telerik.Web.Mvc.GridModel(Session[SessionKeys.Data] as DataTable ?? new DataTable()) };
        }

        /// <summary>
        /// Same binding for the child-document table (Data2).
        /// </summary>
        [Telerik.Web.Mvc.GridAction]
        public ActionResult GridDocumentsAjaxBind()
        {
            return new JsonResult { Data = new Telerik.Web.Mvc.GridModel(Session[SessionKeys.Data2] as DataTable ?? new DataTable()) };
        }
        /// <summary>
        /// Builds the child-document dialog for one master record, with the same printer settings
        /// Load puts on the filter model.
        /// </summary>
        public ActionResult ChildDocuments(long masterId)
        {
            ControlledPrintingChildDocumentsModel model = new ControlledPrintingChildDocumentsModel();
            model.MasterId = masterId;
            model.RequirePrinterSelection = GeneralSettings.Instance.GeneralSettingsConfig.RequirePrinterSelection;
            model.AllowDisplayPrinterOnlyLinkedUser = Helper.GetCurrentUser().Config.Fields.AllowDisplayPrinterOnlyLinkedUser;

            return PartialView("_ChildDocuments", model);
        }

        /// <summary>
        /// Loads every document of a master record, splits them into printed and open lists, and
        /// caches four entries in the session. These are the full list ordered by SequenceNumber
        /// (the source for LoadChildOpenDocuments), the open list, the printed list, and a
        /// document-to-job map for ChildDocumentsPrint. Returns only the count of printed
        /// documents.
        /// </summary>
        [HttpPost]
        public JsonResult LoadChildDocuments(ControlledPrintingChildDocumentsModel model)
        {
            //Verificamos se os dados informados são válidos.
            if (!ModelState.IsValid && Request.IsAjaxRequest())
                return ModelState.JsonValidation();

            try
            {
                var wayConnectionVO = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];
                var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                // Maps each document id to its job id for ChildDocumentsPrint.
                IDictionary<long, int> jobsByLogDocId = new Dictionary<long, int>();
                //Faz a busca dos documentos atraves do log de documento.
                List<LogDocumentMonitorVO> logDocVoList = logDocumentService.FindAllLogDocumentStatus(wayConnectionVO, model.MasterId);
                var openDocuments = new List<ControlledPrintingChildDocumentsDocumentModel>();
                var printedDocuments = new List<ControlledPrintingChildDocumentsDocumentModel>();


                foreach (var logDocVo in logDocVoList)
                {
                    // Parcel status defaults to "Completo"; only when a parcel is pending does the
                    // service supply a status text.
                    string bolParcStatus = "Completo";
                    if (outputConnectionService.GetWayDocumentParcelPending(logDocVo.DocumentId))
                    {
                        bolParcStatus = outputConnectionService.GetWayDocumentParcelPendingStatus(logDocVo.DocumentId);
                    }

                    // Any of these printed flags places the document in the printed list; the
                    // model built is otherwise the same in both branches.
                    if (logDocVo.Printed || logDocVo.PrintedInFS || logDocVo.Reprinted || logDocVo.PrintedInDPEC || logDocVo.PrintedInFSDA || logDocVo.PrintedInSVC || logDocVo.PrintedInMDFeContingency)
                    {
                        // StatusKind is the enum's hash code. LoadChildOpenDocuments compares it
                        // with (Int32) casts of LogDocumentStatusEnum values, so both must yield
                        // the same number.
                        var newVO = new ControlledPrintingChildDocumentsDocumentModel
                        {
                            SequenceNumber = logDocVo.SequenceNumber,
                            DocSerie = logDocVo.DocSeries,
                            DocNumber = logDocVo.DocNumber,
                            Status = logDocVo.GetStatus(),
                            Date = logDocVo.ShowDate.ToString("dd/MM/yyyy HH:mm:ss"),
                            StatusKind = logDocVo.GetStatusKind().GetHashCode(),
                            Printed = true,
                            DocumentId = logDocVo.DocumentId,
                            BolParc = bolParcStatus
                        };
                        // Applies color and bold from the document's flags.
                        this.ConfigChildDocumentRowStyle(logDocVo, newVO);
                        printedDocuments.Add(newVO);
                    }
                    else
                    {
                        var newVO = new ControlledPrintingChildDocumentsDocumentModel
                        {
                            SequenceNumber = logDocVo.SequenceNumber,
                            DocSerie = logDocVo.DocSeries,
                            DocNumber = logDocVo.DocNumber,
                            Status = logDocVo.GetStatus(),
                            Date = logDocVo.ShowDate.ToString("dd/MM/yyyy HH:mm:ss"),
                            StatusKind = logDocVo.GetStatusKind().GetHashCode(),
                            Printed = false,
                            DocumentId = logDocVo.DocumentId,
                            BolParc = bolParcStatus
                        };
                        this.ConfigChildDocumentRowStyle(logDocVo, newVO);
                        openDocuments.Add(newVO);
                    }
                    // Indexer assignment, so a repeated DocumentId keeps the last job instead of
                    // throwing.
                    jobsByLogDocId[logDocVo.DocumentId] = (int)logDocVo.JobId;
                }

                Session[SessionKeys.JobsByLogDocId] = jobsByLogDocId;
                // Union of two lists of distinct objects keeps every entry. The result is
                // re-sorted because open and printed documents were collected separately.
                Session[SessionKeys.ChildDocuments] = openDocuments.Union(printedDocuments).OrderBy(m => m.SequenceNumber).ToList();
                // The open list stays in service order, unlike the printed list.
                Session[SessionKeys.ChildOpenDocuments] = openDocuments;
                Session[SessionKeys.ChildPrintedDocuments] = printedDocuments.OrderBy(m => m.SequenceNumber).ToList();
                return Json(new { Count = printedDocuments.Count });
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, Language._FilterDefaultErrorMessage);
                uUtil.WriteExceptionOnEventViewer(ex, "e-Monitor");
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Binds the open-documents grid to the session list, which LoadChildOpenDocuments may have
        /// narrowed.
        /// </summary>
        [Telerik.Web.Mvc.GridAction]
        public ActionResult GridOpenDocumentsAjaxBind()
        {
            return new JsonResult { Data = new Telerik.Web.Mvc.GridModel<ControlledPrintingChildDocumentsDocumentModel>((Session[SessionKeys.ChildOpenDocuments] as List<ControlledPrintingChildDocumentsDocumentModel>) ?? new List<ControlledPrintingChildDocumentsDocumentModel>()) };
        }

        /// <summary>
        /// Binds the printed-documents grid; ChildDocumentsPrint also uses this list when allSearch
        /// is set.
        /// </summary>
        [Telerik.Web.Mvc.GridAction]
        public ActionResult GridPrintedDocumentsAjaxBind()
        {
            return new JsonResult { Data = new Telerik.Web.Mvc.GridModel<ControlledPrintingChildDocumentsDocumentModel>((Session[SessionKeys.ChildPrintedDocuments] as List<ControlledPrintingChildDocumentsDocumentModel>) ?? new List<ControlledPrintingChildDocumentsDocumentModel>()) };
        }

        /// <summary>
        /// Filters the unprinted documents by the statuses ticked in the dialog. The source is
        /// always the full cached list, so each call starts over rather than narrowing the previous
        /// result. With SelectAll every unprinted document is kept; with no box ticked, none is.
        /// Returns the count, and the grid reads the result through GridOpenDocumentsAjaxBind.
        /// </summary>
        [HttpPost]
        public JsonResult LoadChildOpenDocuments(ControlledPrintingChildDocumentsFilterModel model)
        {
            //Buscamos a lista de documentos existentes no cache.
            var documentList = Session[SessionKeys.ChildDocuments] as List<ControlledPrintingChildDocumentsDocumentModel>;

            // Without a cached list, as before LoadChildDocuments runs, the count is zero and the
            // session is left untouched.
            if (documentList != null)
            {
                //Atribuímos todos os documentos não impressos para uma IQueryable.
                var documents = documentList.AsQueryable().Where(d => d.Printed == false);
                //Criamos uma lista para popular os status selecionados pelo usuário que será utilizado futuramente na filtragem.
                var docStatus = new List<Int32>();
                //Se o usuário nao marcou todos os campos de uma vez.
                if (!model.SelectAll)
                {
                    //Verificamos os status das mensagens selecionados pelo usuário no filtro.
                    if (model.Authorized)
                        docStatus.Add((Int32)LogDocumentStatusEnum.Authorized);
                    if (model.Forbidden)
                        docStatus.Add((Int32)LogDocumentStatusEnum.Forbidden);
                    if (model.Rejected)
                        docStatus.Add((Int32)LogDocumentStatusEnum.Rejected);
                    if (model.SendPendency)
                        docStatus.Add((Int32)LogDocumentStatusEnum.SendPendency);
                    if (model.ReturnPendency)
                        docStatus.Add((Int32)LogDocumentStatusEnum.ReturnPendency);
                    //Tivemos que utilizar a clausula "where" pois como os status selecionados foram adicionados a uma lista deferida, não pudemos utilizar os operadores
                    //IQueryable.
                    documents = documents.Where(doc => docStatus.Contains(doc.StatusKind));

                }
                //Atribuímos os documentos filtrados para a variável de cache (Session) e para uma lista de saída que será convertida para JSON.
                var docList = documents.ToList();
                // Replaces the open list in the session, so the grid now shows only the filtered
                // documents.
                Session[SessionKeys.ChildOpenDocuments] = docList;
                //Retornamos a contagem de documentos filtrados.                
                return Json(new { Count = docList.Count });
            }
            else
            {
                return Json(new { Count = 0 });
            }
        }

        /// <summary>
        /// Printer list for the combo box, taken from the session when present and otherwise from
        /// the printer service, without storing it back. For users restricted to linked printers,
        /// only printers whose id passes IsIn against the user's printer keys and -1 are kept.
        /// </summary>
        public JsonResult ComboBoxPrinterAjaxBind()
        {
            var userEntity = Helper.GetCurrentUser();
            // A list cached under SessionKeys.Printers is used as is.
            var lista = Session[SessionKeys.Printers] as List<PrinterVO>;
            var printerService = (IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);

            if (lista == null)
            {
                lista = printerService.GetPrinters(GeneralSettings.Instance.GeneralSettingsConfig.RequirePrinterSelection, false, userEntity.Config.Fields.AllowDisplayPrinterOnlyLinkedUser, false);
            }

            if (userEntity.Config.Fields.AllowDisplayPrinterOnlyLinkedUser)
            {
                var printerKey = printerService.GetPrinterKeyByUserId(userEntity.Id);
                // FindAll returns a new list, so a cached session list is not altered.
                lista = lista.FindAll(x => x.id.IsIn(printerKey, -1));
            }

            // SelectList maps id to value and name to text; GET is allowed for the combo's ajax
            // call.
            return new JsonResult { Data = new SelectList(lista, "id", "name"), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Detail dialog for one document: its messages, job name, related documents when showLinks
        /// is set, action history and an error flag.
        /// </summary>
        public ActionResult Detail(long documentId, bool showLinks)
        {
            var logDocumentServie = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var messages = logDocumentServie.FindAllMessagesByDocumentId(documentId);
            var userEntity = Helper.GetCurrentUser();
            // The document lookup is limited to the current user's jobs, widened from int to long.
            List<long> selectedJobs = userEntity.JobIdList.Select(x => (long)x).ToList();

            LogDocumentMonitorVO selectedDocument = logDocumentServie.FindLogDocumentStatus(documentId, selectedJobs);

            // JobName comes from the first job row whose ID equals the document's JobId; indexing
            // [0] throws if that job is not among the rows returned by Helper.GetJobs(true).
            var model = new ProcessedDocumentsDetailModel
            {
                DocumentId = documentId,
                DocumentNumber = selectedDocument.DocNumber,
                JobName = Helper.GetJobs(true).Select(string.Format("ID = {0}", selectedDocument.JobId))[0]["NAME"].ToString(),
                DocumentKey = selectedDocument.DocKey,
                Type = selectedDocument.EmissionType,
                ShowLinks = showLinks
            };

            // Each message's fields become strings for display, and the list is also kept in the
            // session for export.
            messages.ForEach(message =>
                model.Messages.Add(new DocumentsDetailMessageModel
                {
                    Message = message.MessageDesc,
                    Status = message.Status.ToString(),
                    Date = message.MessageDate.ToString(),
                    MessageCode = message.MessageCode.ToString(),
                }));

            //Manter os mesmos mesmos dados para serem exportados
            Session.Add(SessionKeys.DetailMessages, model.Messages);
            var logService = (ILogService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Log);
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            if (showLinks)
            {
                var relatedDocuments = logDocService.FindDocumentsRelated(selectedDocument);
                if (relatedDocuments != null && relatedDocuments.Count > 0)
                {
                    var newModel = new ProcessedDocumentsDetailRelatedModel();
                    newModel.DocumentKey = relatedDocuments[0].DocumentKey;
                    newModel.DocumentId = relatedDocuments[0].DocumentId;
                    string emissionType = string.Empty;
                    // Emission type of the first related document. When IsNFe() holds, or
                    // CTeEmissionTypeNormal and CTeEmissionTypeFS are both false, it is read from
                    // the related document key. Otherwise it is the opposite of the selected
                    // document's type: "FS" when that one is normal, "Normal" otherwise.
                    if (selectedDocument.IsNFe() || (!selectedDocument.CTeEmissionTypeNormal && !selectedDocument.CTeEmissionTypeFS))
                        emissionType = Helper.GetEmissionTypeFromDocKey(relatedDocuments[0].DocumentKey);
                    else
                        emissionType = (selectedDocument.CTeEmissionTypeNormal) ? "FS" : "Normal";

                    newModel.EmissionType = emissionType;
                    model.RelatedDocuments.Add(newModel);
                    // A second related document, if present, always takes its emission type from
                    // its key; entries beyond two are not shown.
                    if (relatedDocuments.Count > 1)
                        model.RelatedDocuments.Add(new ProcessedDocumentsDetailRelatedModel
                        {
                            DocumentKey = relatedDocuments[1].DocumentKey,
                            DocumentId = relatedDocuments[1].DocumentId,
                            EmissionType = Helper.GetEmissionTypeFromDocKey(relatedDocuments[1].DocumentKey),
                        });
                }
            }


            // KIND holds an ActionEnum value, and its description becomes the action name.
            DataSet actions = logService.GetActions(selectedDocument.DocumentId);
            foreach (DataRow row in actions.Tables[0].Rows)
            {
                model.Actions.Add(new ProcessedDocumentsDetailActionModel
                {
                    ActionName = ((ActionEnum)Convert.ToInt32(row["KIND"])).GetDescription(),
                    UserName = row["USERNAME"].ToString(),
                    ActionDate = Convert.ToDateTime(row["ACTIONDATE"]),
                });
            }

            var logDocumentStatusEnum = logDocumentServie.FindLatestLogDocumentStatus(documentId);
            // The view is told whether the latest status is Failed.
            ViewBag.HasError = logDocumentStatusEnum == LogDocumentStatusEnum.Failed;
            return PartialView("_Detail", model);
        }

        /// <summary>
        /// First step of printing from a grid. It picks the rows to print and stores them in
        /// HelperData, with IsGroup telling the POST Print whether they are master rows (Data) or
        /// document rows (Data2). allSearch takes every row of that table, and for master rows
        /// keeps only those GetEnabledDocuments accepts.
        /// </summary>
        public ActionResult Print(long[] documentIds, bool allSearch, bool isGroup)
        {
            DataRow[] selectedRows = null;
            if (allSearch)
            {
                selectedRows = (Session[isGroup ? SessionKeys.Data : SessionKeys.Data2] as DataTable).Select();
                if (isGroup)
                    selectedRows = this.GetEnabledDocuments(selectedRows);
            }
            else
            {
                // Builds an ID IN list for DataTable.Select: ids 4 and 9 give "4, 9, ", and
                // removing the last two characters leaves "4, 9".
                var sb = new StringBuilder();
                foreach (long item in documentIds) sb.AppendFormat("{0}, ", item);
                sb.Remove(sb.Length - 2, 2);
                selectedRows = (Session[isGroup ? SessionKeys.Data : SessionKeys.Data2] as DataTable).Select(string.Format("ID IN ({0})", sb));
            }

            // Reuses the filter model stored by Load; TitleAction tells the shared _Print view
            // which action it serves.
            var model = (ControlledPrintingFilterModel)Session[SessionKeys.ControlledPrintingFilterModel];
            model.TitleAction = "Print";
            // The POST Print reads these two session entries next.
            Session[SessionKeys.HelperData] = selectedRows;
            Session["IsGroup"] = isGroup;
            return PartialView("_Print", model);
        }

        /// <summary>
        /// Verifica se um documento pode ser impresso pelo usuário logado
        /// </summary>
        /// <param name="documents">Linhas selecionadas pelo usuário logado</param>
        /// <returns></returns>
        private DataRow[] GetEnabledDocuments(DataRow[] documents)
        {
            // Keeps a master row only when its number of authorized documents that pass the print
            // rules equals the row's Counter column. For example, Counter 3 with three such
            // documents keeps the row, and two drops it. With no Counter field every row is kept.
            // Unlike ProcessRow, documents pending job processing are skipped even when
            // authorized.
            var availableDocs = new List<DataRow>();
            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            var wayConnectionVO = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];

            string selectColQuantity = String.Empty;
            foreach (var field in wayConnectionVO.WayFields)
            {
                if (field.FieldType == WayFieldType.Counter)
                {
                    // The last Counter field wins; its upper-cased name is read from each row.
                    selectColQuantity = field.FieldName.ToUpper();
                }
            }

            // Each row is checked on its own, with its own status map and counter.
            for (int i = 0; i < documents.Count(); i++)
            {
                var documentStatusList = new Dictionary<long, List<LogDocumentStatusEnum>>();
                int selectQuantity = 0;
                DataRow dr = documents[i];
                // Status lists for each child document of this master row.
                var dict = outputConnectionService.GetMasterTableItemStatus(Convert.ToInt64(dr["ID"]), wayConnectionVO);
                foreach (var item in dict)
                {
                    // Cancelled, in-processing, waiting-provider and pending-job documents are
                    // left out of the count.
                    if (!item.Value.Contains(LogDocumentStatusEnum.Cancelled) &&
                        !item.Value.Contains(LogDocumentStatusEnum.DocumentInProcessing) &&
                        !item.Value.Contains(LogDocumentStatusEnum.WAITING_PROVIDER_RESPONSE) &&
                        !item.Value.Contains(LogDocumentStatusEnum.PENDING_JOB_PROCESSING))
                    {
                        documentStatusList.Add(item.Key, item.Value);
                    }
                }

                var reprintRuleModel = new Dictionary<long, string>();

                // The keys are fetched only when some document remains, which spares a service
                // call.
                if (documentStatusList.Keys.Count > 0)
                    reprintRuleModel = outputConnectionService.GetDocumentKeys(new List<long>(documentStatusList.Keys), wayConnectionVO);

                foreach (var item in documentStatusList)
                {
                    // One character at index 37 of the document key is passed as the emission
                    // type. The service must return a key for every document id requested, or the
                    // dictionary lookup throws.
                    string emissionType = reprintRuleModel[item.Key].Substring(37, 1);
                    // An empty error string means the document passes the print rules.
                    var error = PrintRules.ValidatePrintRules(item.Value, emissionType, String.Empty, string.Empty, item.Key, null, 0, string.Empty);

                    if (String.IsNullOrEmpty(error))
                    {
                        if (item.Value.Contains(LogDocumentStatusEnum.Authorized))
                            selectQuantity++;
                    }
                }

                bool hasAvailableDocs = true;
                if (!String.IsNullOrEmpty(selectColQuantity))
                {
                    var printQuantity = Convert.ToInt64(dr[selectColQuantity]);
                    // Needs an exact match: Counter 3 with 3 passing authorized documents keeps
                    // the row.
                    hasAvailableDocs = selectQuantity == printQuantity;
                }

                if (hasAvailableDocs)
                    availableDocs.Add(dr);
            }

            return availableDocs.ToArray();
        }

        /// <summary>
        /// Reprint counterpart of Print (GET), with the same row selection and session entries and
        /// TitleAction "Reprint"; a null id list is treated as empty.
        /// </summary>
        public ActionResult Reprint(long[] documentIds, bool allSearch, bool isGroup)
        {
            documentIds = documentIds ?? new long[] { };
            DataRow[] selectedRows = null;
            if (allSearch)
            {
                selectedRows = (Session[isGroup ? SessionKeys.Data : SessionKeys.Data2] as DataTable).Select();
                if (isGroup)
                    selectedRows = this.GetEnabledDocuments(selectedRows);
            }
            else
            {
                var sb = new StringBuilder();
                foreach (long item in documentIds) sb.AppendFormat("{0}, ", item);
                sb.Remove(sb.Length - 2, 2);
                selectedRows = (Session[isGroup ? SessionKeys.Data : SessionKeys.Data2] as DataTable).Select(string.Format("ID IN ({0})", sb));
            }

            var model = (ControlledPrintingFilterModel)Session[SessionKeys.ControlledPrintingFilterModel];
            model.TitleAction = "Reprint";
            Session[SessionKeys.HelperData] = selectedRows;
            Session["IsGroup"] = isGroup;
            return PartialView("_Print", model);
        }

        /// <summary>
        /// Second step of printing. It reads the rows stored in HelperData by the GET step, expands
        /// master rows into their child documents when IsGroup is set, and sends print requests
        /// through remoting clients. A first pass maps each document to its remoting port and
        /// checks for pending parcels. If any parcel is pending and confirmPrint is false, only a
        /// warning is returned, and the client must post again with confirmPrint true.
        /// </summary>
        [HttpPost]
        public JsonResult Print(long printerId, int statusId, string action, bool confirmPrint = false)
        {
            JsonResult result = new JsonResult();
            try
            {
                DataRow[] rows = (this.Session[SessionKeys.HelperData] as DataRow[]);
                // Throws when HelperData is missing, which ends in the catch block's generic print
                // error.
                long[] documentIds = (from d in rows select Convert.ToInt64(d["ID"])).ToArray();

                var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                var wayConnectionVO = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];
                IDictionary<long, int> jobsByLogDocId = new Dictionary<long, int>();
                var ports = new List<int>();
                bool hasParcDocs = false;
                foreach (var documentId in documentIds)
                {

                    var documents = new List<long>();
                    // IsGroup, set by the GET step, decides whether an id is a master row to
                    // expand into child document ids or a document id itself.
                    if (Convert.ToBoolean(Session["IsGroup"]))
                    {
                        documents = outputConnectionService.FindDocumentIdsFromChildTable(wayConnectionVO, documentId);
                    }
                    else
                        documents.Add(documentId);

                    foreach (var chDocumentId in documents)
                    {
                        // The value is used as a port: it later keys clientsByPort through
                        // jobsByLogDocId.
                        int logJobId = logDocumentService.FindRemotingPortByLogDocId(chDocumentId);
                        jobsByLogDocId[chDocumentId] = logJobId;
                        if (!ports.Contains(logJobId))
                            ports.Add(logJobId);

                        //checa se tem boleto parcelado em algum item do pacote
                        if (outputConnectionService.GetWayDocumentParcelPending(chDocumentId))
                        {
                            hasParcDocs = true;
                        }
                    }

                }

                // Nothing has been printed yet; the warning asks the user to confirm printing a
                // package whose parcels have not all arrived.
                if (hasParcDocs && confirmPrint == false)
                {
                    result.Data = new { typeMessage = "Warning", message = "Pacote incompleto: Nem todos os boletos foram recebidos para o pacote selecionado. Deseja continuar assim mesmo?" };
                    return result;
                }

                IDictionary<int, IRemoting> clientsByPort;
                // Opens one client per distinct port. On failure the method has already added a
                // model error, and the response becomes that validation error.
                if (this.ValidateControlledPrintAction(ports, out clientsByPort))
                {
                    var totalSuccess = 0;
                    var totalNotSuccess = 0;
                    var userEntity = Helper.GetCurrentUser();
                    var logDocumentServie = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);


                    // The second pass repeats the child-table lookup for each selected id and
                    // builds one process list per selected row.
                    foreach (var documentId in documentIds)
                    {
                        var documents = new List<long>();
                        if (Convert.ToBoolean(Session["IsGroup"]))
                        {
                            documents = outputConnectionService.FindDocumentIdsFromChildTable(wayConnectionVO, documentId);
                        }
                        else
                            documents.Add(documentId);
                        List<object> processList = new List<object>();
                        foreach (var chDocumentId in documents)
                        {
                            // The user's job list is read for each document and bounds the
                            // document lookup.
                            var userEntityAux = Helper.GetCurrentUser();
                            List<long> selectedJobs = userEntityAux.JobIdList.Select(x => (long)x).ToList();

                            LogDocumentMonitorVO document = logDocumentServie.FindLogDocumentStatus(chDocumentId, selectedJobs);
                            // Documents with a parcel number conversion error are counted as
                            // failures and not sent.
                            if (logDocumentServie.HasStatus(document.DocumentId, LogDocumentStatusEnum.PARC_NUMBER_CONVERSION_ERROR))
                            {
                                totalNotSuccess += 1;
                                continue;
                            }
                            // Documents rejected by the action or status filter are skipped
                            // without being counted either way.
                            if (!ValidateDocumentPrinting(document, action, statusId))
                            {
                                continue;
                            }

                            // Each request names the chosen printer, and the documents of one
                            // selected row go out together.
                            LogDocumentProcessVO newCreatePrintProcessVO = new LogDocumentProcessVO()
                            {
                                DocumentKey = document.DocKey,
                                DocumentNumber = document.DocNumber,
                                JobId = (int)document.JobId,
                                LogDocId = document.DocumentId,
                                PrinterId = printerId
                            };

                            processList.Add(newCreatePrintProcessVO);
                        }

                        // The whole list goes in one call to the client for the first document's
                        // port.
                        if (processList.Count > 0)
                            clientsByPort[jobsByLogDocId[((LogDocumentProcessVO)processList[0]).LogDocId]].CreatePrintProcess(processList, userEntity.ConnectorUser.Name, userEntity.Domain, true, string.Empty, true);

                        // Success counts every document submitted, whatever the call's outcome.
                        totalSuccess += processList.Count;
                    }


                    if (ModelState.IsValid)
                    {
                        // Any failure turns the summary into a model error, so the response
                        // carries both counts as a validation message.
                        if (totalNotSuccess == 0)
                            result.Data = new { typeMessage = "Information", message = String.Format("Solicitação de impressão realizada com sucesso para {0} documento(s).", totalSuccess) };
                        else
                            ModelState.AddModelError(string.Empty, String.Format("Solicitação de impressão realizada. Sucesso: {0} document(s). Falha: {1} documento(s).", totalSuccess, totalNotSuccess));
                    }
                }

                // Covers both a failed client check and a partial failure.
                if (!ModelState.IsValid)
                    result = ModelState.JsonValidation();
                return result;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsPrintDefaultError);
                return ModelState.JsonValidation();
            }
        }

        /// <summary>
        /// Reprints documents from the child-document dialog, one remoting call per document. With
        /// allSearch the ids come from the printed list cached by LoadChildDocuments. Each
        /// document's port is found through three session maps: document to job (JobsByLogDocId),
        /// job to thread (JobThreads), and thread to port (RemotingPorts). A missing key throws and
        /// ends in the generic print error.
        /// </summary>
        [HttpPost]
        public JsonResult ChildDocumentsPrint(long printerId, long[] documentIds, bool allSearch)
        {
            try
            {
                JsonResult result = new JsonResult();
                // Only printed documents are reprinted in bulk.
                if (allSearch)
                    documentIds = (Session[SessionKeys.ChildPrintedDocuments] as List<ControlledPrintingChildDocumentsDocumentModel>).Select(doc => doc.DocumentId).ToArray();

                IDictionary<long, int> jobsByLogDocId = new Dictionary<long, int>();
                var ports = new List<int>();
                IDictionary<long, int> jobsByDocId = (IDictionary<long, int>)Session[SessionKeys.JobsByLogDocId];
                foreach (var documentId in documentIds)
                {
                    var jobId = jobsByDocId[documentId];
                    var threadId = ((Dictionary<int, int>)this.Session[SessionKeys.JobThreads])[jobId];
                    var port = ((Dictionary<int, int>)this.Session[SessionKeys.RemotingPorts])[threadId];
                    if (!ports.Contains(port))
                        ports.Add(port);
                    // Despite its name, this map holds each document id's port here.
                    jobsByLogDocId[documentId] = port;
                }
                IDictionary<int, IRemoting> clientsByPort;
                if (this.ValidateControlledPrintAction(ports, out clientsByPort))
                {
                    var total = 0;
                    var totalFail = 0;
                    var userEntity = Helper.GetCurrentUser();

                    var logDocumentServie = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                    foreach (var documentId in documentIds)
                    {
                        var userEntityAux = Helper.GetCurrentUser();
                        List<long> selectedJobs = userEntityAux.JobIdList.Select(x => (long)x).ToList();

                        LogDocumentMonitorVO document = logDocumentServie.FindLogDocumentStatus(documentId, selectedJobs);
                        // A false return from CreatePrintProcess counts as a failure; the -1 and
                        // null arguments are passed as they stand.
                        if (!clientsByPort[jobsByLogDocId[documentId]].CreatePrintProcess(document.DocumentId, (int)document.JobId, -1, userEntity.UserName, userEntity.Domain, document.DocKey, document.DocNumber, true, printerId, (string)null))
                            totalFail++;
                        else total++;
                    }

                    // Any failure turns the summary into a model error carrying both counts.
                    if (totalFail == 0)
                        result.Data = new { typeMessage = "Information", message = total.ToString() + " documento(s) reimpressos com sucesso" };
                    else
                        ModelState.AddModelError(String.Empty, total.ToString() + " documento(s) reimpressos com sucesso; " + totalFail.ToString() + " documento(s) com erro");
                }

                if (!ModelState.IsValid)
                    result = ModelState.JsonValidation();
                return result;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                ModelState.AddModelError(string.Empty, Language.ProcessedDocumentsPrintDefaultError);
                return ModelState.JsonValidation();
            }


        }

        /// <summary>
        /// Job list for the search, without the three excluded kinds. Each job row's first and
        /// second values become the option value and text.
        /// </summary>
        private SelectList LoadJobs()
        {
            var dt = Helper.GetJobs(true);
            return new SelectList(dt.Select(string.Format("KIND <> {0} AND KIND <> {1} AND KIND <> {2}", (int)TorrelioJobType.NF5_SERVICES_LOW_VOLUME, (int)TorrelioJobType.NF8_STATEMENT_ACCOUNT_NEGOT, (int)TorrelioJobType.NF6_SERVICES_HIGH_VOLUME)).ToList(), "ItemArray[0]", "ItemArray[1]");
        }

        /// <summary>
        /// The two toolbar actions; both point at the GET Print and Reprint actions, which open the
        /// _Print dialog.
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            List<DocumentActionModel> actions = new List<DocumentActionModel>();
            actions.Add(new DocumentActionModel
            {
                Title = Language.ControlledPrintingActionsPrint,
                Tooltip = Language.ControlledPrintingActionsPrintTT,
                ImageUrl = this.Url.Content("icon-svg-print"),
                Action = this.Url.Content("~/ControlledPrinting/Print"),
                Type = "content"
            });
            actions.Add(new DocumentActionModel
            {
                Title = Language.ControlledPrintingActionsReprint,
                Tooltip = Language.ControlledPrintingActionsReprintTT,
                ImageUrl = this.Url.Content("icon-svg-print"),
                Action = this.Url.Content("~/ControlledPrinting/Reprint"),
                Type = "content"
            });
            return actions;
        }

        /// <summary>
        /// Only compiled way connections are offered, sorted by name, with id as value and name as
        /// text.
        /// </summary>
        private SelectList LoadWayConnectionList()
        {
            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

            var list = outputConnectionService.FindAllWayConnections();
            var listWayConnections = new List<WayConnectionVO>();
            foreach (var item in list)
            {
                if (item.Compiled)
                {
                    listWayConnections.Add(item);
                }
            }

            var selectlist = new SelectList(listWayConnections.OrderBy(x => x.name), "id", "name");

            return selectlist;
        }

        /// <summary>
        /// Turns one posted form value into a typed filter value for a way field, or null when it
        /// should not filter. customFieldName names a range key such as X_FROM; empty means the
        /// field's own column name. Filter dates and all Group fields give null when empty; their
        /// dates convert with Convert.ToDateTime and other Group values stay text. Filter
        /// selections give null when empty, Number becomes Int64, String stays text, and other
        /// types give null. Other Filter inputs give null for "-1", the all-items option, and
        /// otherwise the raw text.
        /// </summary>
        private object GetSelectedValue(FormCollection values, TORRELIOWayFieldVO field, string customFieldName)
        {
            string fieldName = String.IsNullOrEmpty(customFieldName) ? field.ColumnName : customFieldName;

            if (field.FieldType == WayFieldType.Filter)
            {
                if (field.DataType == DataTypeEnum.Date)
                {
                    if (string.IsNullOrEmpty(values[fieldName]))
                        return null;
                    return Convert.ToDateTime(values[fieldName]);
                }
                else
                {
                    if (field.FilterType == FilterTypeEnum.Selection)
                    {
                        if (string.IsNullOrEmpty(values[fieldName]))
                            return null;

                        switch (field.DataType)
                        {
                            case DataTypeEnum.Number: return Convert.ToInt64(values[fieldName]);
                            case DataTypeEnum.String: return Convert.ToString(values[fieldName]);
                        }
                    }
                    else
                    {
                        string result = values[fieldName];
                        // A key missing from the form also returns null here, since the
                        // collection's indexer yields null.
                        return result == "-1" ? null : result;
                    }
                }
            }
            else if (field.FieldType == WayFieldType.Group)
            {
                if (string.IsNullOrEmpty(values[fieldName]))
                    return null;

                if (field.DataType == DataTypeEnum.Date)
                {
                    return Convert.ToDateTime(values[fieldName]);
                }
                else
                {
                    var result = Convert.ToString(values[fieldName]);
                    return result;
                }
            }

            // Reached for field types other than Filter and Group, and for Selection fields of
            // other data types.
            return null;
        }

        /// <summary>
        /// Computes the status columns of one master row from its child documents and says whether
        /// the row stays in the grid. Cancelled, in-processing and waiting-provider documents are
        /// ignored, as are pending-job ones unless authorized. Each remaining document either
        /// passes the print rules or counts as failed, and rowQuantity is passing plus failed.
        /// </summary>
        private bool ProcessRow(DataRow row)
        {
            long totalDocuments = 0;
            long authorized = 0;
            long printed = 0;
            long failed = 0;
            long rowQuantity = 0;

            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            var wayConnectionVO = (WayConnectionVO)Session[SessionKeys.CurrentWayConnection];
            var dict = outputConnectionService.GetMasterTableItemStatus(Convert.ToInt64(row["ID"]), wayConnectionVO);
            var documentStatusList = new Dictionary<long, List<LogDocumentStatusEnum>>();
            string selectColQuantity = String.Empty;

            foreach (var field in wayConnectionVO.WayFields)
            {
                if (field.FieldType == WayFieldType.Counter)
                {
                    selectColQuantity = field.FieldName.ToUpper();
                }
            }

            //Esse foreach retira da contagem os documentos que não devem ser considerados
            foreach (var item in dict)
            {
                if (!item.Value.Contains(LogDocumentStatusEnum.Cancelled) &&
                    !item.Value.Contains(LogDocumentStatusEnum.DocumentInProcessing) &&
                    !item.Value.Contains(LogDocumentStatusEnum.WAITING_PROVIDER_RESPONSE) &&
                    (!item.Value.Contains(LogDocumentStatusEnum.PENDING_JOB_PROCESSING) || item.Value.Contains(LogDocumentStatusEnum.Authorized)))
                {
                    documentStatusList.Add(item.Key, item.Value);
                }
            }

            var reprintRuleModel = new Dictionary<long, string>();

            if (documentStatusList.Keys.Count > 0)
                reprintRuleModel = outputConnectionService.GetDocumentKeys(new List<long>(documentStatusList.Keys), wayConnectionVO);

            // dict is reused to hold only the documents that pass the print rules, so its count
            // feeds rowQuantity.
            dict.Clear();
            var parcStatus = new List<Boolean>();
            foreach (var item in documentStatusList)
            {
                // Same one-character read from the document key as in GetEnabledDocuments.
                string emissionType = reprintRuleModel[item.Key].Substring(37, 1);
                // Parcel status is checked for every counted document, passing or not.
                parcStatus.Add(outputConnectionService.GetWayDocumentParcelPending(item.Key));
                var error = PrintRules.ValidatePrintRules(item.Value, emissionType, String.Empty, string.Empty, item.Key, null, 0, string.Empty);

                if (String.IsNullOrEmpty(error))
                {
                    // totalDocuments counts passing documents that are authorized.
                    if (item.Value.Contains(LogDocumentStatusEnum.Authorized))
                        totalDocuments++;

                    // printed counts passing documents with any of these printed or corrected
                    // statuses.
                    if (item.Value.Contains(LogDocumentStatusEnum.Printed) ||
                        item.Value.Contains(LogDocumentStatusEnum.PrintedInFS) ||
                        item.Value.Contains(LogDocumentStatusEnum.PrintedInFSDA) ||
                        item.Value.Contains(LogDocumentStatusEnum.PrintedInDPEC) ||
                        item.Value.Contains(LogDocumentStatusEnum.PrintedInSVC) ||
                        item.Value.Contains(LogDocumentStatusEnum.CORRECTED_BY_AUTHORIZED) ||
                        item.Value.Contains(LogDocumentStatusEnum.PrintedInMDFeContingency) ||
                        item.Value.Contains(LogDocumentStatusEnum.Reprinted))
                        printed++;

                    dict.Add(item.Key, item.Value);
                }
                else
                {
                    // Failed documents still count toward rowQuantity, so they make the row
                    // incomplete.
                    failed++;
                }
            }

            var hasDocumentParcPending = false;

            foreach (var parc in parcStatus)
            {
                if (parc)
                {
                    hasDocumentParcPending = true;
                    break;
                }
            }

            // Worked example: 4 counted documents, 3 of which pass the rules and are authorized, 2
            // of them printed, and 1 fails. Then totalDocuments = 3 and rowQuantity = 3 + 1 = 4,
            // giving STATUS "Incompleto (3/4)" in red and PRINTEDTOTAL "2/4".
            rowQuantity = dict.Count + failed;
            documentStatusList = null;

            // A row with no counted documents has 0 = 0 and is marked complete "(0/0)".
            if (totalDocuments != rowQuantity)
            {
                row["STATUS"] = "Incompleto (" + totalDocuments.ToString() + "/" + rowQuantity.ToString() + ")";
                row["RowColor"] = "Red";
            }
            else
            {
                row["STATUS"] = "Completo (" + totalDocuments.ToString() + "/" + rowQuantity.ToString() + ")";
                row["RowColor"] = "ForestGreen";
            }

            // Any pending parcel among the counted documents marks BOLETOS "Pendente".
            if (hasDocumentParcPending)
            {
                row["BOLETOS"] = "Pendente";
            }
            else
            {
                row["BOLETOS"] = "Completo";
            }

            if (!String.IsNullOrEmpty(selectColQuantity))
            {
                // The Counter column's value is compared with the number of authorized passing
                // documents: Counter 3 with totalDocuments 3 allows editing, while 2 does not.
                // Without a Counter field editing is allowed.
                authorized = Convert.ToInt64(row[selectColQuantity]);

                // A linha só permite edição quando a quantidade de documentos autorizados é a mesma da quantidade de notas incluídas no quadro
                row["AllowEditing"] = (totalDocuments == authorized);
            }
            else row["AllowEditing"] = true;

            // Needs the filter model that Load stores before calling this method.
            var filter = (ControlledPrintingFilterModel)Session[SessionKeys.ControlledPrintingFilterModel];
            if (filter.ConsiderPrinted)
            {
                row["PRINTEDTOTAL"] = printed.ToString() + "/" + rowQuantity.ToString();
            }
            else
            {
                // When printed rows are hidden, a row whose counted documents are all printed is
                // dropped; this includes a row with no counted documents (0 = 0).
                if (printed == rowQuantity)
                    return false;
                row["PRINTEDTOTAL"] = printed.ToString() + "/" + rowQuantity.ToString();
            }

            return true;
        }

        /// <summary>
        /// Sets color and bold for a child document from its flags. The checks run in order and a
        /// later match overrides the color: an unauthorized rejected document with a send pendency
        /// ends orange, and with a return pendency as well, red. A document matching none keeps its
        /// default style.
        /// </summary>
        public void ConfigChildDocumentRowStyle(LogDocumentMonitorVO rvo, ControlledPrintingChildDocumentsDocumentModel doc)
        {
            if (rvo.Authorized == false && (rvo.Rejected == true || rvo.Forbidden == true || rvo.Cancelled == true))
            {
                doc.ForeColor = "Red";
                doc.Bold = true;
            }

            if (rvo.Nullify == true)
            {
                doc.ForeColor = "Red";
                doc.Bold = true;
            }

            if (rvo.SendPendency == true)
            {
                doc.ForeColor = "Orange";
                doc.Bold = true;
            }

            if (rvo.ReturnPendency == true)
            {
                doc.ForeColor = "Red";
                doc.Bold = true;
            }

            if (rvo.SendAborted == true)
            {
                doc.ForeColor = "Red";
                doc.Bold = true;
            }

            if (rvo.ReturnAborted == true && rvo.Authorized == false)
            {
                doc.ForeColor = "Red";
                doc.Bold = true;
            }
        }

        /// <summary>
        /// Creates one remoting proxy per port at the address configured for that port's instance
        /// control id, then calls Start on each to check that the service answers. The first null
        /// proxy or failing Start adds a model error and returns false. A port missing from
        /// InstancesControlIdsByPort throws to the caller.
        /// </summary>
        private bool ValidateControlledPrintAction(List<int> ports, out IDictionary<int, IRemoting> clientsByPort)
        {
            // A fresh dictionary on each call; the caller looks up its clients by port afterwards.
            clientsByPort = new Dictionary<int, IRemoting>();
            foreach (var port in ports)
            {
                var instanceControlId = ((Dictionary<int, long>)this.Session[SessionKeys.InstancesControlIdsByPort])[port];
                // Activator.GetObject builds a proxy for the tcp URL made of the connector
                // address, the port and the RemotingImpl endpoint; no connection is made until a
                // method is called.
                clientsByPort[port] = (IRemoting)Activator.GetObject(
                    typeof(IRemoting),
                    "tcp://" + RegConfig.Instance.GetConnectorAddress(instanceControlId) + ":" + port.ToString() + "/RemotingImpl");
            }

            string errorMessage = "Não foi possível imprimir o(s) documento(s) solicitado(s), verifique se o(s) serviço(s) do Connector está em execução";

            foreach (var clientValue in clientsByPort.Values)
            {
                if (clientValue == null)
                {
                    ModelState.AddModelError(String.Empty, errorMessage);
                    return false;
                }
                try
                {
                    // Start serves as a probe, and any exception it throws is reported with the
                    // message asking to check the connector service.
                    clientValue.Start();
                }
                catch
                {
                    ModelState.AddModelError(String.Empty, errorMessage);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// "Print" rejects a document already printed in any mode, while other actions such as
        /// "Reprint" skip that check. statusId is cast to LogDocumentStatusEnum: All accepts any
        /// document, and any other value accepts only documents whose status kind equals it.
        /// </summary>
        private bool ValidateDocumentPrinting(LogDocumentMonitorVO document, string optionKey, int statusId)
        {

            if (optionKey == "Print")
            {
                if (document.Printed || document.Reprinted || document.PrintedInFS || document.PrintedInFSDA || document.PrintedInDPEC || document.PrintedInEPEC || document.PrintedInSVC || document.PrintedInMDFeContingency)
                    return false;
            }

            LogDocumentStatusEnum logDocumentStatusEnum = LogDocumentStatusEnum.All;

            logDocumentStatusEnum = (LogDocumentStatusEnum)statusId;

            if ((logDocumentStatusEnum != LogDocumentStatusEnum.All) && (document.GetStatusKind() != logDocumentStatusEnum))
                return false;

            return true;
        }

        /// <summary>
        /// Renames in place, so upper-case lookups match whatever casing the source used.
        /// </summary>
        private void ChangeAllColumnNameToUpper(DataTable dt)
        {
            foreach (DataColumn column in dt.Columns)
                column.ColumnName = column.ColumnName.ToUpper();
        }

        /// <summary>
        /// Returns thread ids from the JobThreads session map. When jobId is positive this is the
        /// single thread mapped to it; otherwise it is the distinct threads of the documents' jobs,
        /// in first-seen order. A job missing from the map throws.
        /// </summary>
        private List<int> GetExecutorsFromDocuments(List<LogDocumentForActionVO> documents, int jobId)
        {
            var executors = new List<int>();
            if (jobId > 0)
            {
                executors.Add(((Dictionary<int, int>)this.Session[SessionKeys.JobThreads])[jobId]);

            }
            else
            {
                foreach (var document in documents)
                {
                    var threadId = ((Dictionary<int, int>)this.Session[SessionKeys.JobThreads])[(int)document.JobId];

                    if (!executors.Contains(threadId))
                        executors.Add(threadId);
                }
            }
            return executors;
        }
    }
}

/*
 * A Windows Forms user control that lists the available output connections in grids, with one
 * group per kind in an explorer bar. On construction it gets an IOutputConnectionService from the
 * factory and loads the NF-e and MDF-e connection lists, and presumably the CT-e list through
 * CreateCteDataset, keeping each as a cache. For NF-e and MDF-e it then builds a two-table
 * parent/child DataSet from the cache, filtered by the matching filter text box and, for NF-e, by
 * the uf flags. The typed constructor and RefreshDatasets(type) choose which explorer groups are
 * shown. Select writes an edited connection back into the selected row of the matching grid, and
 * Delete removes the selected row and selects a neighbouring one. SetConnectionData points the
 * service at another database and reloads those three lists.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Security;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.eForms.Services.Business;
using Telerik.WinControls.UI;
using Infragistics.Win.UltraWinExplorerBar;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class OutputConnectionControl : UserControl
    {
        //Conexão com o Banco de Dados
        private IOutputConnectionService _service;

        //DataSet para grid NFe
        private DataSet nfeDataset;

        //DataSet para grid Form/Eventos
        private DataSet formsDataset;
        /// <summary>
        /// Set only by the constructor that takes an OutputConnectionEnum; when the other
        /// constructor is used directly, it keeps the enum's default value.
        /// </summary>
        private OutputConnectionEnum _type;
        //DataSet para grid CTe
        private DataSet cteDataset;

        //DataSet para grid MDFe
        private DataSet mdfeDataset;
        /// <summary>
        /// Passed to CreateNfeDataset on every refresh. When true, NF-e entries with an empty
        /// events address are left out unless their uf is 91.
        /// </summary>
        private bool _OnlyNFeWithEventsConnection;
        private bool _OnlyColdCompiledConnection;
        /// <summary>
        /// Read by CreateNfeDataset, but the constructor already builds the NF-e data while both
        /// flags are false. A value set after construction therefore shows only after the next
        /// RefreshDatasets or SetConnectionData call.
        /// </summary>
        public bool HideNationalAmbient { get; set; }
        public bool OnlyNationalAmbient { get; set; }

        //Cache de Conexões No Banco de Dados
        private List<NfeConnectionVO> _nfeConnections;
        /// <summary>
        /// Like _nfeConnections, these lists are filled from the service only while they are empty,
        /// so later refreshes filter the cached copy instead of querying again.
        /// </summary>
        private List<CteConnectionVO> _cteConnections;
        private List<MdfeConnectionVO> _mdfeConnections;
        private DataSet _formsConnections;
        private DataSet _coldConnections;
        private DataSet _dpsConnection;
        private DataSet _fpsConnection;
        private List<WayConnectionVO> _wayConnection;
        private DataSet _fileConnection;
        private DataSet _databaseConnection;

        private IContainer components;


        public OutputConnectionControl(bool OnlyNFeWithEventsConnection = false, bool OnlyColdCompiledConnection = false)
        {
            HideNationalAmbient = false;
            OnlyNationalAmbient = false;
            InitializeComponent();
            _OnlyNFeWithEventsConnection = OnlyNFeWithEventsConnection;
            _OnlyColdCompiledConnection = OnlyColdCompiledConnection;
            // _service has no initializer, so in a new instance it is null here and the factory is
            // always asked. The cast throws if the returned object does not implement
            // IOutputConnectionService.
            _service = _service ?? (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.OutputConnection);
            _nfeConnections = new List<NfeConnectionVO>();
            _cteConnections = new List<CteConnectionVO>();
            _mdfeConnections = new List<MdfeConnectionVO>();
            _formsConnections = new DataSet();
            _coldConnections = new DataSet();
            _formsConnections = new DataSet();
            _coldConnections = new DataSet();
            _dpsConnection = new DataSet();
            _fpsConnection = new DataSet();
            _wayConnection = new List<WayConnectionVO>();
            _fileConnection = new DataSet();
            _databaseConnection = new DataSet();

            // Must come after InitializeComponent, because it reads the filter text boxes and the
            // explorer bar groups. It must also come after the service and the empty lists are
            // set, because an empty list is what makes the dataset builders call the service.
            RefreshDatasets();

            RemoveSplitters();
        }
        /// <summary>
        /// After the connection data changes, the NF-e, CT-e and MDF-e lists are emptied so that
        /// RefreshDatasets loads them again from the new connection.
        /// </summary>
        public void SetConnectionData(ConfigDatabaseConnectionVO connectionData)
        {
            // The service gets the new connection before the lists are emptied, so the reload
            // queries the new database. The other caches, such as _wayConnection and the DataSet
            // fields, keep their contents.
            _service.ConnectionData = connectionData;
            _nfeConnections = new List<NfeConnectionVO>();
            _cteConnections = new List<CteConnectionVO>();
            _mdfeConnections = new List<MdfeConnectionVO>();
            RefreshDatasets();
            RemoveSplitters();
        }
        /// <summary>
        /// Setting MaxRowScrollRegions to 1 keeps each grid to a single row scroll region, so the
        /// user cannot split a grid's rows into separately scrolling panes. The constructor and
        /// SetConnectionData call this again after each reload.
        /// </summary>
        private void RemoveSplitters()
        {
            nfeGrid.DisplayLayout.MaxRowScrollRegions = 1;
            cteGrid.DisplayLayout.MaxRowScrollRegions = 1;
            mdfeGrid.DisplayLayout.MaxRowScrollRegions = 1;
            dpsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            cteGrid.DisplayLayout.MaxRowScrollRegions = 1;
            formsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            fpsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            coldGrid.DisplayLayout.MaxRowScrollRegions = 1;
            wayGrid.DisplayLayout.MaxRowScrollRegions = 1;
            databaseGrid.DisplayLayout.MaxRowScrollRegions = 1;
            fileGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        public void RefreshDatasets()
        {
            // The current text of each filter box acts as a case-insensitive name filter; an empty
            // box lets every cached entry through.
            CreateNfeDataset(txtFilterRegistersNFe.Text, _OnlyNFeWithEventsConnection);
            CreateCteDataset(txtFilterRegistersCTe.Text);
            CreateMdfeDataset(txtFilterRegistersMDFe.Text);

            // Every group except "waycontrol" is made visible. "waycontrol" keeps whatever
            // visibility it already had, for example the value set earlier by the typed overload.
            this.expOutput.Groups["nfe"].Visible = true;
            this.expOutput.Groups["forms"].Visible = true;
            this.expOutput.Groups["cold"].Visible = true;
            this.expOutput.Groups["dps"].Visible = true;
            this.expOutput.Groups["fps"].Visible = true;
            this.expOutput.Groups["cte"].Visible = true;
            this.expOutput.Groups["file"].Visible = true;
            this.expOutput.Groups["database"].Visible = true;
            this.expOutput.Groups["mdfe"].Visible = true;

            RefreshAll();
        }

        /// <summary>
        /// Chains to the first constructor, which already builds the datasets and shows all groups.
        /// RefreshDatasets(type) then rebuilds them from the caches filled by that first pass and
        /// narrows the visible groups. Only OnlyNFeWithEventsWS turns on the NF-e events filter;
        /// OnlyNFeWithSupportedEvents and OnlyNFe do not.
        /// </summary>
        public OutputConnectionControl(OutputConnectionEnum type, bool OnlyColdCompiledConnection) : this(type == OutputConnectionEnum.OnlyNFeWithEventsWS, OnlyColdCompiledConnection)
        {
            _type = type;
            RefreshDatasets(type);
        }
        /// <summary>
        /// Does the same rebuild as RefreshDatasets(), but the groups shown depend on type. Each
        /// case sets all ten group keys, including "waycontrol", so a type with no case leaves the
        /// visibility exactly as it was.
        /// </summary>
        public void RefreshDatasets(OutputConnectionEnum type)
        {
            CreateNfeDataset(txtFilterRegistersNFe.Text, _OnlyNFeWithEventsConnection);
            CreateCteDataset(txtFilterRegistersCTe.Text);
            CreateMdfeDataset(txtFilterRegistersMDFe.Text);

            // Worked example: CTe shows cte, forms and cold and hides the other seven groups. NFe
            // is the only value that shows "waycontrol". File and Database produce the same
            // layout: cold, file and database.
            switch (type)
            {
                case OutputConnectionEnum.NFe:
                    this.expOutput.Groups["nfe"].Visible = true;
                    this.expOutput.Groups["forms"].Visible = true;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = true;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = true;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.CTe:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = true;
                    this.expOutput.Groups["forms"].Visible = true;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = true;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.Form:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = true;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = true;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.DPS:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = true;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.FPS:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = true;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.File:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = true;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = true;
                    this.expOutput.Groups["database"].Visible = true;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.Database:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = true;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = true;
                    this.expOutput.Groups["database"].Visible = true;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                // These three values share one layout with only the NF-e group visible. Between
                // them they differ only through _OnlyNFeWithEventsConnection, which is fixed when
                // the control is constructed.
                case OutputConnectionEnum.OnlyNFe:
                case OutputConnectionEnum.OnlyNFeWithEventsWS:
                case OutputConnectionEnum.OnlyNFeWithSupportedEvents:
                    this.expOutput.Groups["nfe"].Visible = true;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.OnlyCTe:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = true;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.OnlyFileAndDB:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = true;
                    this.expOutput.Groups["database"].Visible = true;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
                case OutputConnectionEnum.OnlyMDFe:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = false;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = true;
                    break;
                case OutputConnectionEnum.MDFe:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = true;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = true;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = true;
                    break;
                case OutputConnectionEnum.OnlyForm:
                    this.expOutput.Groups["nfe"].Visible = false;
                    this.expOutput.Groups["cte"].Visible = false;
                    this.expOutput.Groups["forms"].Visible = true;
                    this.expOutput.Groups["dps"].Visible = false;
                    this.expOutput.Groups["fps"].Visible = false;
                    this.expOutput.Groups["cold"].Visible = false;
                    this.expOutput.Groups["waycontrol"].Visible = false;
                    this.expOutput.Groups["file"].Visible = false;
                    this.expOutput.Groups["database"].Visible = false;
                    this.expOutput.Groups["mdfe"].Visible = false;
                    break;
            }

            // OnlyForm selects the forms group by its key. Every other type selects whatever group
            // sits at index 1 of the Groups collection, without checking whether the switch above
            // just hid it.
            expOutput.SelectedGroup = type == OutputConnectionEnum.OnlyForm ? this.expOutput.Groups["forms"] : expOutput.Groups[1];
            RefreshAll();
        }

        /// <summary>
        /// Writes the values of output into the first selected row of the grid that matches its
        /// runtime type. For NF-e, CT-e and MDF-e connections only the grid is chosen and no cell
        /// is written.
        /// </summary>
        internal void Select(OutputConnectionVO output)
        {
            // The new UltraGrid is only a placeholder. If output matches no branch, BeginUpdate
            // and EndUpdate run on this unattached grid.
            UltraGrid grid = new UltraGrid();
            grid.BeginUpdate();
            try
            {
                // The type checks run in this order and the first match decides the grid. A
                // connection type derived from one tested earlier would be handled by that earlier
                // branch.
                if (output is NfeConnectionVO)
                {
                    grid = nfeGrid;
                }
                else if (output is CteConnectionVO)
                {
                    grid = cteGrid;
                }
                else if (output is MdfeConnectionVO)
                {
                    grid = mdfeGrid;
                }
                else if (output is FormConnectionVO)
                {
                    grid = formsGrid;

                    // Selected.Rows[0] throws when no row is selected. That exception, like a
                    // missing cell key or a failed cast, is swallowed by the empty catch below,
                    // and the method returns without reporting it.
                    UltraGridRow row = grid.Selected.Rows[0];
                    row.Cells["name"].Value = output.name;
                    row.Cells["DESTADDRESS"].Value = ((FormConnectionVO)output).destAddress;
                    row.Cells["MAXDOCUMENTSONLOT"].Value = ((FormConnectionVO)output).MaxDocumentsOnLot;
                    row.Cells["LOTTIMEOUT"].Value = ((FormConnectionVO)output).LotTimeout;
                }
                else if (output is DPSConnectionVO)
                {
                    grid = dpsGrid;

                    UltraGridRow row = grid.Selected.Rows[0];
                    row.Cells["name"].Value = output.name;
                    row.Cells["DESTADDRESS"].Value = ((DPSConnectionVO)output).DestAddress;
                    // If Printer is null, this line throws into the empty catch. The name and
                    // address cells written just above keep their new values, so the row is left
                    // partly updated.
                    row.Cells["PRINTERNAME"].Value = ((DPSConnectionVO)output).Printer.name;
                }
                else if (output is FPSConnectionVO)
                {
                    grid = fpsGrid;

                    UltraGridRow row = grid.Selected.Rows[0];
                    row.Cells["name"].Value = output.name;
                    row.Cells["DESTADDRESS"].Value = ((FPSConnectionVO)output).DestAddress;
                    row.Cells["PRINTERNAME"].Value = ((FPSConnectionVO)output).Printer.name;
                }
                else if (output is ColdConnectionVO)
                {
                    grid = coldGrid;

                    UltraGridRow row = grid.Selected.Rows[0];
                    row.Cells["name"].Value = output.name;
                    // The stored database connection string is shown in the grid only after
                    // passing through MaskPassword, not as it is held in the VO.
                    row.Cells["databaseconnection"].Value = MaskPassword(((ColdConnectionVO)output).databaseConnection);
                    row.Cells["webserviceaddress"].Value = ((ColdConnectionVO)output).webServiceAddress;
                    row.Cells["metadatafield"].Value = ((ColdConnectionVO)output).metadataFile;
                }
                else if (output is WayConnectionVO)
                {
                    grid = wayGrid;
                    UltraGridRow row = grid.Selected.Rows[0];
                    // Only the way grid has its id cell rewritten; the other branches change the
                    // displayed values but leave the row's id alone.
                    row.Cells["id"].Value = output.id;
                    row.Cells["name"].Value = output.name;
                }
            }
            catch { }
            finally
            {
                // EndUpdate is called on whichever grid the variable holds by now, which after a
                // match is the chosen grid and not the placeholder that BeginUpdate was called on.
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the first selected row of the grid chosen by type and moves the selection to a
        /// neighbouring row. There is no catch here, so with no selected row the Rows[0] access
        /// throws to the caller; the finally block still calls EndUpdate.
        /// </summary>
        internal void Delete(OutputConnectionType type)
        {
            // If type matches no case, this unattached grid stays in use, and its empty selection
            // makes Rows[0] throw.
            UltraGrid grid = new UltraGrid();

            switch (type)
            {
                case OutputConnectionType.NFe:
                    grid = nfeGrid;
                    break;
                case OutputConnectionType.CTe:
                    grid = cteGrid;
                    break;
                case OutputConnectionType.MDFe:
                    grid = mdfeGrid;
                    break;
                case OutputConnectionType.Form:
                    grid = formsGrid;
                    break;
                case OutputConnectionType.DPS:
                    grid = dpsGrid;
                    break;
                case OutputConnectionType.FPS:
                    grid = fpsGrid;
                    break;
                case OutputConnectionType.Cold:
                    grid = coldGrid;
                    break;
                case OutputConnectionType.Way:
                    grid = wayGrid;
                    break;
                case OutputConnectionType.File:
                    grid = fileGrid;
                    break;
                case OutputConnectionType.DataBase:
                    grid = databaseGrid;
                    break;
            }

            grid.BeginUpdate();
            try
            {
                UltraGridRow previousRow = null;

                UltraGridRow currentRow = grid.Selected.Rows[0];
                // The neighbour is found before the row is deleted, preferring the previous
                // sibling. Example with rows A, B and C: deleting B activates A, and deleting A
                // activates B because A has no previous sibling. Deleting the only row leaves both
                // siblings null, so no row is activated.
                UltraGridRow previousSibling = currentRow.GetSibling(SiblingRow.Previous);
                UltraGridRow nextSibling = currentRow.GetSibling(SiblingRow.Next);
                previousRow = previousSibling ?? nextSibling;
                // Passing false deletes the row without the grid's confirmation prompt.
                currentRow.Delete(false);

                if (previousRow != null)
                {
                    grid.ActiveRow = previousRow;
                    grid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Builds nfeDataset from the cached NF-e connections. It applies the ambient flags, the
        /// name filter and the optional events filter, then adds one parent row and its web service
        /// child rows for each entry that passes.
        /// </summary>
        private void CreateNfeDataset(string filterName, bool onlyNFeWithEventsConnection = false)
        {
            // Fetches only while the cache is empty. If the service returns an empty list, the
            // fetch is repeated on every refresh.
            if (_nfeConnections.Count <= 0)
            {
                _nfeConnections = _service.GetAllNfeConnection();
            }

            // A new DataSet is created on each call, so the grid data is rebuilt from scratch. The
            // column layout of both tables comes from CreateNfeColumns, which CreateMdfeDataset
            // uses as well.
            nfeDataset = new DataSet();
            DataTable forms = nfeDataset.Tables.Add("forms");
            DataTable ws = nfeDataset.Tables.Add("webservices");

            CreateNfeColumns(forms, ws);

            // Links each parent row to its child rows through the id column. Passing false for
            // createConstraints adds no unique or foreign key constraint, so duplicate ids do not
            // throw when rows are added.
            DataRelation relation = new DataRelation("nferelation", forms.Columns["id"], ws.Columns["id"], false);
            nfeDataset.Relations.Add(relation);

            foreach (NfeConnectionVO item in _nfeConnections)
            {
                // With both flags true, no entry passes: uf 91 and 92 are skipped here, and every
                // other uf is skipped by the next check.
                if ((HideNationalAmbient) && (item.uf == 91 || item.uf == 92))
                {
                    continue;
                }

                if (OnlyNationalAmbient && item.uf != 91)
                {
                    continue;
                }

                // The match is a case-insensitive substring test. Example: the filter "ab" keeps
                // an entry named "TAB 1" and drops one named "T 1". ToLower uses the current
                // culture.
                if (!string.IsNullOrEmpty(filterName))
                {
                    if (!item.name.ToLower().Contains(filterName.ToLower()))
                        continue;
                }

                // An entry with uf 91 passes even when NFeEvents is empty; any other uf needs a
                // non-empty events address to be listed.
                if (onlyNFeWithEventsConnection) 
                {
                    if (string.IsNullOrEmpty(item.NFeEvents) && item.uf != 91)
                        continue;
                }

                // Each entry that passes gets one parent row, then child rows in a fixed order.
                // Every child row holds the entry's id, a fixed label, the service address and the
                // matching Cab value.
                forms.Rows.Add(new object[] {
                            item.id,
                            item.name
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Recepção",
                            item.nfeReceipt,
                            item.CabReceipt
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Retorno",
                            item.nfeRegress,
                            item.CabRegress
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Consulta",
                            item.nfeConsultation,
                            item.CabConsultation
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Inutilização",
                            item.nfeNullify,
                            item.CabNullify
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Status",
                            item.nfeStatus,
                            item.CabStatus
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Recepção de Eventos",
                            item.NFeEvents,
                            item.CabEvents
                        });

                ws.Rows.Add(new object[] {
                            item.id,
                            "Consulta Cadastro",
                            item.NfeRegisterConsult,
                            item.CabRegisterConsult
                        });

                ws.Rows.Add(new object[] {
                            item.id,
                            "Consulta DF-e",
                            item.NFeDFeConsultation,
                            item.CabDFeConsultation
                        });

                // Entries with uf 31 get two extra child rows, so they have ten web service rows
                // instead of eight.
                if (item.uf == 31)
                
                {
                    ws.Rows.Add(new object[] {
                            item.id,
                            "Registro de saída",
                            item.NFeCheckout,
                            item.CabCheckout
                        });

                    ws.Rows.Add(new object[] {
                            item.id,
                            "Cancelamento do Registro de saída",
                            item.NFeCancelCheckout,
                            item.CabCancelCheckout
                        });
                }
            }
        }

        /// <summary>
        /// The MDF-e counterpart of CreateNfeDataset. It uses the same load-once cache, the same
        /// column layout through CreateNfeColumns and its own "mdferelation" relation. Only the
        /// name filter applies here; there are no uf or events filters.
        /// </summary>
        private void CreateMdfeDataset(string filterName)
        {
            if (_mdfeConnections.Count <= 0)
            {
                _mdfeConnections = _service.GetAllMdfeConnections();
            }

            mdfeDataset = new DataSet();
            DataTable forms = mdfeDataset.Tables.Add("forms");
            DataTable ws = mdfeDataset.Tables.Add("webservices");

            CreateNfeColumns(forms, ws);

            // Like the NF-e relation, createConstraints is false, so repeated ids in either table
            // are accepted.
            DataRelation relation = new DataRelation("mdferelation", forms.Columns["id"], ws.Columns["id"], false);
            mdfeDataset.Relations.Add(relation);

            foreach (MdfeConnectionVO item in _mdfeConnections)
            {
                // Uses the same case-insensitive substring match as the NF-e filter.
                if (!string.IsNullOrEmpty(filterName))
                {
                    if (!item.name.ToLower().Contains(filterName.ToLower()))
                        continue;
                }

                // Every MDF-e entry that passes gets eight child rows whatever its uf. Among them
                // are a QRCode row and a row for documents not yet closed, which the NF-e layout
                // does not have.
                forms.Rows.Add(new object[] {
                            item.id,
                            item.name
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Recepção",
                            item.MdfeReceipt,
                            item.CabReceipt
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Retorno",
                            item.MdfeRegress,
                            item.CabRegress
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Consulta",
                            item.MdfeConsultation,
                            item.CabConsultation
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Status",
                            item.MdfeStatus,
                            item.CabStatus
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "QRCode",
                            item.MdfeQrcode,
                            item.CabQrcode
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Recepção de Eventos",
                            item.MdfeEvent,
                            item.CabEvents
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Consulta de Docs. não Encerrados",
                            item.MdfeConsultNotClosed,
                            item.CabConsultNotClosed
                        });
                ws.Rows.Add(new object[] {
                            item.id,
                            "Consulta DF-e",
                            item.MdfeConsultDFe,
                            item.CabConsultDFe
                        });
            }
        }
    }
}

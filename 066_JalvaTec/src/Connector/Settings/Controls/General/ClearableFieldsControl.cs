/*
 * A WinForms user control that shows clearable fields in two read-only, single-row-select grids,
 * NFe and CTe, each inside its own explorer-bar group. The constructor stores the type filter,
 * builds the designer layout, gets the service from the connector factory and fills both grids
 * through RefreshGrids. The type filter decides which groups are shown and which group is selected
 * when visibility changes. Double-clicking a row while hosted in a MainForm reloads that record by
 * ID, opens an edit dialog, and on OK saves through the service and refills the grids.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.Services.Business;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.Services.Business.ClearableField;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public class ClearableFieldsControl : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Set once in the constructor and used for every load, lookup and update, so RefreshGrids
        /// must not run before it is assigned.
        /// </summary>
        private IClearableFieldService _service;

        /// <summary>
        /// Filter that decides which explorer-bar groups RefreshGrids makes visible and which group
        /// the VisibleChanged handler selects.
        /// </summary>
        private ClearableFielsTypeEnum _type = ClearableFielsTypeEnum.All;

        private System.ComponentModel.IContainer components;
        private DataSet dsClearableFieldsNFe;
        private DataTable dataTable1;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expClearableFields;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private UltraGrid gridClearableFieldsNFe;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private UltraGrid gridClearableFieldsCTe;
        private DataSet dsClearableFieldsCTe;
        private DataTable dataTable2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Chains with All, so both the NFe and CTe groups are shown.
        /// </summary>
        public ClearableFieldsControl()
            : this(ClearableFielsTypeEnum.All)
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClearableFieldsControl"/> class.
        /// </summary>
        public ClearableFieldsControl(ClearableFielsTypeEnum type)
        {
            this._type = type;
            // Must run before anything below, because the grids, datasets and groups used by the
            // later calls are created here.
            InitializeComponent();
            this._service = (IClearableFieldService)ConnectorMain.Instance.Factory.
                                GetService(ServiceConst.ClearableFields);

            Utility.SetGlobalGridProperties(this.gridClearableFieldsNFe);
            Utility.SetGlobalGridProperties(this.gridClearableFieldsCTe);

            // The first fill needs _service, so it comes after the factory call.
            this.RefreshGrids();

            this.gridClearableFieldsCTe.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridClearableFieldsNFe.DisplayLayout.MaxRowScrollRegions = 1;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the grid.
        /// </summary>
        public void RefreshGrids()
        {
            var clearableFields = this._service.FindAllClearableFields();
            // Both tables are emptied before refilling, so calling this again replaces rows
            // instead of duplicating them.
            this.dsClearableFieldsNFe.Tables[0].Clear();
            this.dsClearableFieldsCTe.Tables[0].Clear();

            foreach (var clearableField in clearableFields)
            {
                // Each record goes to the table matching its Type as an (ID, Name) row; records of
                // any other type are skipped.
                switch (clearableField.Type)
                {
                    case ClearableFielsTypeEnum.NFe:
                        this.dsClearableFieldsNFe.Tables[0].Rows.Add(new object[]
                                                           {
                                                           clearableField.Id,
                                                           clearableField.Name
                                                           });
                        break;
                    case ClearableFielsTypeEnum.CTe:
                        this.dsClearableFieldsCTe.Tables[0].Rows.Add(new object[]
                                                           {
                                                           clearableField.Id,
                                                           clearableField.Name
                                                           });
                        break;
                    default:
                        break;
                }
            }
            // Groups start hidden in the designer, and this switch only turns groups on. With NFe,
            // the CTe group stays hidden, and a group already shown is never hidden again.
            switch (_type)
            {
                case ClearableFielsTypeEnum.All:
                    expClearableFields.Groups["NFe"].Visible = true;
                    expClearableFields.Groups["CTe"].Visible = true;
                    break;
                case ClearableFielsTypeEnum.NFe:
                    expClearableFields.Groups["NFe"].Visible = true;
                    break;
                case ClearableFielsTypeEnum.CTe:
                    expClearableFields.Groups["CTe"].Visible = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Adds the selection event.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // The same handler is attached to both grids, so it must use the sender to tell them
            // apart.
            this.gridClearableFieldsNFe.AfterSelectChange += handler;
            this.gridClearableFieldsCTe.AfterSelectChange += handler;
        }

        /// <summary>
        /// Adds the mouse double click event.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.gridClearableFieldsNFe.MouseDoubleClick += handler;
            this.gridClearableFieldsCTe.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Selected the ClearableFields collection.
        /// </summary>
        /// <returns></returns>
        public ClearableFields SelectedClearableFieldsCollection()
        {
            // A selection in the NFe grid wins; the CTe grid is checked only when NFe has none.
            // The group-click handler clears the other grid's selection so a stale row does not
            // take precedence.
            ArrayList rows = Utility.RowsSelecteds(this.gridClearableFieldsNFe);

            if (rows == null || rows.Count == 0)
            {
                rows = Utility.RowsSelecteds(this.gridClearableFieldsCTe);
            }

            if (rows == null || rows.Count == 0)
            {
                return null;
            }
            // Only the first selected row is used. The record is reloaded from the service by the
            // int ID column rather than built from the grid cells.
            int id = Convert.ToInt32(((UltraGridRow)rows[0]).Cells["ID"].Value);
            return this._service.FindClearableFieldsById(id);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the MouseDoubleClick event of the grid.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void gridClearableFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Editing is only offered when the control's parent form is a MainForm; otherwise a
            // double-click does nothing.
            if (this.ParentForm is MainForm)
            {
                var preguisaColleita = this.SelectedClearableFieldsCollection();
                if (preguisaColleita != null)
                {
                    var dialog = new ClearableFieldsDialog
                    {
                        ClearableFieldsCollection = preguisaColleita
                    };

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The instance given to the dialog is the one passed to the update, and
                        // the grids are reloaded only when the dialog returns OK.
                        this._service.UpdateClearableFields(preguisaColleita);
                        this.RefreshGrids();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the gridClearableFieldsCTe control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void gridClearableFieldsCTe_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same flow as the NFe handler, but it opens the CTe dialog type.
            if (this.ParentForm is MainForm)
            {
                var preguisaColleita = this.SelectedClearableFieldsCollection();
                if (preguisaColleita != null)
                {
                    var dialog = new ClearableFieldsDialogCTe
                    {
                        ClearableFieldsCollection = preguisaColleita
                    };

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this._service.UpdateClearableFields(preguisaColleita);
                        this.RefreshGrids();
                    }
                }
            }
        }

        /// <summary>
        /// The group Tag is turned into text and parsed. The NFe tag is the short 0, giving "0" and
        /// then 0; the CTe tag is the string "1", giving 1. Each value is cast to the enum.
        /// </summary>
        public ClearableFielsTypeEnum TypeSelected()
        {
            return
                (ClearableFielsTypeEnum)int.Parse(this.expClearableFields.SelectedGroup.Tag.ToString());
        }

        #endregion

        private void ClearableFieldsControl_VisibleChanged(object sender, EventArgs e)
        {
            // For All or any other value, the selected group is left as it is.
            switch (_type)
            {
                case ClearableFielsTypeEnum.NFe:
                    this.expClearableFields.SelectedGroup = this.expClearableFields.Groups["NFe"];
                    break;
                case ClearableFielsTypeEnum.CTe:
                    this.expClearableFields.SelectedGroup = this.expClearableFields.Groups["CTe"];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears the selection in the grid that is not active, so
        /// SelectedClearableFieldsCollection does not read a row left over from the other group.
        /// </summary>
        private void expClearableFields_GroupClick(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
        {
            // Matches on the group's display Text set in the designer, so changing that text
            // changes which grid is cleared.
            if (expClearableFields.ActiveGroup.Text.Equals("NFe"))
            {
                this.gridClearableFieldsCTe.Selected.Rows.Clear();
            }
            else
            {
                this.gridClearableFieldsNFe.Selected.Rows.Clear();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then lets the base class release the control and
            // its children.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both tables are named dtClearableFields to match the grid band key, and the ID columns
        /// are typed int. Both groups start hidden and the CTe container starts off-screen, so only
        /// RefreshGrids and the explorer bar make them visible. The double-click, group-click and
        /// VisibleChanged handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtClearableFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtClearableFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClearableFieldsControl));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.gridClearableFieldsNFe = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsClearableFieldsNFe = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.gridClearableFieldsCTe = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsClearableFieldsCTe = new System.Data.DataSet();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.expClearableFields = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridClearableFieldsNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsClearableFieldsNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridClearableFieldsCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsClearableFieldsCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expClearableFields)).BeginInit();
            this.expClearableFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.gridClearableFieldsNFe);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(556, 287);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            // 
            // gridClearableFieldsNFe
            // 
            this.gridClearableFieldsNFe.DataSource = this.dsClearableFieldsNFe;
            this.gridClearableFieldsNFe.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 80;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 455;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.gridClearableFieldsNFe.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridClearableFieldsNFe.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsNFe.DisplayLayout.GroupByBox.Hidden = true;
            this.gridClearableFieldsNFe.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridClearableFieldsNFe.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsNFe.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridClearableFieldsNFe.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridClearableFieldsNFe.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridClearableFieldsNFe.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridClearableFieldsNFe.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridClearableFieldsNFe.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridClearableFieldsNFe.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridClearableFieldsNFe.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridClearableFieldsNFe.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridClearableFieldsNFe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridClearableFieldsNFe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridClearableFieldsNFe.Location = new System.Drawing.Point(0, 0);
            this.gridClearableFieldsNFe.Name = "gridClearableFieldsNFe";
            this.gridClearableFieldsNFe.Size = new System.Drawing.Size(556, 287);
            this.gridClearableFieldsNFe.TabIndex = 0;
            this.gridClearableFieldsNFe.Text = "ultraGrid1";
            this.gridClearableFieldsNFe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridClearableFields_MouseDoubleClick);
            // 
            // dsClearableFieldsNFe
            // 
            this.dsClearableFieldsNFe.DataSetName = "NewDataSet";
            this.dsClearableFieldsNFe.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dataTable1.TableName = "dtClearableFields";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "ID";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "Name";
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.gridClearableFieldsCTe);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(556, 287);
            this.ultraExplorerBarContainerControl5.TabIndex = 4;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // gridClearableFieldsCTe
            // 
            this.gridClearableFieldsCTe.DataSource = this.dsClearableFieldsCTe;
            this.gridClearableFieldsCTe.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Width = 88;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Width = 447;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.gridClearableFieldsCTe.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridClearableFieldsCTe.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsCTe.DisplayLayout.GroupByBox.Hidden = true;
            this.gridClearableFieldsCTe.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridClearableFieldsCTe.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridClearableFieldsCTe.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridClearableFieldsCTe.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridClearableFieldsCTe.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridClearableFieldsCTe.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridClearableFieldsCTe.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridClearableFieldsCTe.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridClearableFieldsCTe.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridClearableFieldsCTe.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridClearableFieldsCTe.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridClearableFieldsCTe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridClearableFieldsCTe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridClearableFieldsCTe.Location = new System.Drawing.Point(0, 0);
            this.gridClearableFieldsCTe.Name = "gridClearableFieldsCTe";
            this.gridClearableFieldsCTe.Size = new System.Drawing.Size(556, 287);
            this.gridClearableFieldsCTe.TabIndex = 1;
            this.gridClearableFieldsCTe.Text = "ultraGrid1";
            this.gridClearableFieldsCTe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridClearableFieldsCTe_MouseDoubleClick);
            // 
            // dsClearableFieldsCTe
            // 
            this.dsClearableFieldsCTe.DataSetName = "NewDataSet";
            this.dsClearableFieldsCTe.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable2});
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dataTable2.TableName = "dtClearableFields";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "ID";
            this.dataColumn3.DataType = typeof(int);
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Nome";
            this.dataColumn4.ColumnName = "Name";
            // 
            // expClearableFields
            // 
            this.expClearableFields.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.expClearableFields.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.expClearableFields.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Key = "NFe";
            appearance1.Image = resources.GetObject("appearance1.Image");
            ultraExplorerBarGroup1.Settings.AppearancesSmall.Appearance = appearance1;
            ultraExplorerBarGroup1.Tag = ((short)(0));
            ultraExplorerBarGroup1.Text = "NFe";
            ultraExplorerBarGroup1.Visible = false;
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup2.Key = "CTe";
            ultraExplorerBarGroup2.Tag = "1";
            ultraExplorerBarGroup2.Text = "CTe";
            ultraExplorerBarGroup2.Visible = false;
            this.expClearableFields.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2});
            appearance2.Image = resources.GetObject("appearance2.Image");
            this.expClearableFields.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance2;
            this.expClearableFields.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.expClearableFields.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expClearableFields.Location = new System.Drawing.Point(0, 0);
            this.expClearableFields.Name = "expClearableFields";
            this.expClearableFields.NavigationOverflowButtonAreaVisible = false;
            this.expClearableFields.ShowDefaultContextMenu = false;
            this.expClearableFields.Size = new System.Drawing.Size(558, 376);
            this.expClearableFields.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expClearableFields.TabIndex = 1;
            this.expClearableFields.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.expClearableFields.GroupClick += new Infragistics.Win.UltraWinExplorerBar.GroupClickEventHandler(this.expClearableFields_GroupClick);
            // 
            // ClearableFieldsControl
            // 
            this.Controls.Add(this.expClearableFields);
            this.Name = "ClearableFieldsControl";
            this.Size = new System.Drawing.Size(558, 376);
            this.VisibleChanged += new System.EventHandler(this.ClearableFieldsControl_VisibleChanged);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridClearableFieldsNFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsClearableFieldsNFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridClearableFieldsCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsClearableFieldsCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expClearableFields)).EndInit();
            this.expClearableFields.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Shows the stored forms in a read-only grid and turns the user's row selection into form objects
 * loaded through the form service. RefreshAll fills the grid from a dataset that the service
 * returns, and SelectedForm maps the selected row's id back to a full form through the same
 * service. Select and Delete change only the grid rows, so callers must persist changes through
 * the service themselves. Double-clicking a row opens the edit dialog, saves the result through
 * the service and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connector;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Form;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public class FormDataControl : UserControl
    {
        private DataSet _formDataset;
        private IFormService _service;
        private IContainer components;
        private UltraGrid formGrid;

        public FormDataControl()
        {
            InitializeComponent();
            // The service must be resolved before RefreshAll runs, because RefreshAll reads
            // _service to fill the grid.
            _service = (IFormService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Form);

            RefreshAll();
            formGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Atualiza os forms carregados na grid
        /// </summary>		
        internal void RefreshAll()
        {
            // The whole dataset is replaced on every call, so any rows changed locally by Select
            // or Delete are overwritten by what the service returns.
            _formDataset = _service.GetFormsForDatagrid(-1);

            formGrid.DataSource = _formDataset;
            formGrid.DataBind();

            // Grid-wide settings are applied again after each rebind.
            Utility.SetGlobalGridProperties(formGrid);
        }

        internal JalvaTec.eForms.VO.Formulary.FormVO SelectedForm()
        {
            var selectedRows = Utility.RowsSelecteds(formGrid);
            // With no selection the method returns null, which callers treat as the signal to warn
            // the user and stop.
            if (selectedRows.Count == 0)
            {
                return null;
            }

            var selectedRow = (UltraGridRow)selectedRows[0];
            if (selectedRow.Cells == null)
            {
                return null;
            }

            // Reads the "id" key column defined in InitializeComponent and loads the form by that
            // id, so the result comes from the service rather than from the grid cells.
            var formId = Convert.ToInt32(selectedRow.Cells["id"].Value);

            return this._service.GetForm(formId);      
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.formGrid.AfterSelectChange += handler;
        }

        internal void Select(JalvaTec.eForms.VO.Formulary.FormVO frm)
        {
            this.formGrid.BeginUpdate();
            try
            {

                var row = this.formGrid.Selected.Rows[0];

                row.Cells["name"].Value = frm.name;
                row.Cells["FormData"].Value = frm.FormData;
            }
            finally
            {
                this.formGrid.EndUpdate();
            }
        }

        internal void Delete()
        {
            this.formGrid.BeginUpdate();
            try
            {

                var selectedRow = this.formGrid.Selected.Rows[0];

                // The neighbour is found before deleting, taking the next row first and otherwise
                // the previous one. With rows A, B, C and B selected, C becomes active; with C
                // selected, B does; when the only row is deleted, nothing is selected.
                var nextRow = selectedRow.GetSibling(SiblingRow.Next) ?? selectedRow.GetSibling(SiblingRow.Previous);
                
                selectedRow.Delete(false); // false == do not show dialog

                if (nextRow != null)
                {            
                    this.formGrid.ActiveRow = nextRow;
                    this.formGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                this.formGrid.EndUpdate();
            }
        }

        private void formGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // SelectedForm runs here and again below, so each double-click loads the form through
            // the service twice.
            if (SelectedForm() == null)
            {
                Utility.ShowMessageBox("Nenhum form selecionado. Selecionar um form antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            var frm = new FormDataDialog();

            frm.Form = SelectedForm();

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // Saves the edited form, then rebinds the grid so it shows the stored values.
                _service.UpdateForm(frm.Form);
                this.RefreshAll();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("formdata");
            this.formGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.formGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // formGrid
            // 
            this.formGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn1.CellAppearance = appearance10;
            appearance13.TextHAlignAsString = "Right";
            ultraGridColumn1.Header.Appearance = appearance13;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 63;
            appearance8.TextHAlignAsString = "Left";
            ultraGridColumn2.CellAppearance = appearance8;
            appearance11.TextHAlignAsString = "Left";
            ultraGridColumn2.Header.Appearance = appearance11;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 238;
            ultraGridColumn3.Header.Caption = "Dados do form";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 258;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.formGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.formGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.formGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.formGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.formGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.formGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.formGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.formGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.formGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.formGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.formGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.formGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.formGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.formGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.formGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.formGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.formGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.formGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.formGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.formGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.formGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.formGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.formGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.formGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.formGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.formGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.formGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.formGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.formGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.formGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.formGrid.Location = new System.Drawing.Point(0, 0);
            this.formGrid.Name = "formGrid";
            this.formGrid.Size = new System.Drawing.Size(580, 299);
            this.formGrid.TabIndex = 2;
            this.formGrid.Text = "ultraGrid1";
            this.formGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.formGrid_DoubleClickRow);
            // 
            // FormDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.formGrid);
            this.Name = "FormDataControl";
            this.Size = new System.Drawing.Size(580, 299);
            ((System.ComponentModel.ISupportInitialize)(this.formGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * A WinForms control that lists export file format records from a service in a grid, keeps only
 * those whose name matches the text typed in a filter box, and lets the user edit the selected
 * record in a dialog. The constructor gets the service from the connector's factory and fills the
 * grid. Every change to the filter text reloads the whole list from the service. Editing reads the
 * id of the selected row, fetches that record again, saves it if the dialog returns OK, and writes
 * only the new name back into the grid row.
 */
namespace JalvaTec.Connector.Settings.Controls.General
{
    using JalvaTec.eForms.VO.ExportFileFormat;
    using JalvaTec.eForms.Services.Business.ExportFileFormat;
    using JalvaTec.Connector.Settings.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinGrid;
    using JalvaTec.Services.Business;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Core.Service;
    using JalvaTec.eForms.Core.Exception;
    
    public class ExportFileFormatControl : UserControl
    {
        IExportFileFormatService _exportFileFormatService;

        public ExportFileFormatControl()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, which creates the table and grid, and
            // before RefreshAll, which calls GetAll on this service.
            _exportFileFormatService = (IExportFileFormatService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.ExportFileFormatService);

            this.exportFileFormatGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.RefreshAll();
        }

        private System.ComponentModel.IContainer components;

        private System.Data.DataSet dsExportFileFormat;
        private System.Data.DataTable dtExportFileFormat;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private Infragistics.Win.UltraWinGrid.UltraGrid exportFileFormatGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;

        internal ExportFileFormatVO Selected()
        {
            // Only the first row is used, since the grid allows selecting a single row; the record
            // is fetched by id, so the caller gets the service's copy and not grid values.
            ArrayList linhas = Utility.RowsSelecteds(this.exportFileFormatGrid);
            if (linhas == null || linhas.Count == 0)
                return null;

            UltraGridRow row = (UltraGridRow)linhas[0];
            if (row.Cells == null) return null;
            Int64 id = Convert.ToInt64(row.Cells["id"].Value);
            return this._exportFileFormatService.GetById(id);
        }

        internal void Select(ExportFileFormatVO export)
        {
            // This needs a selected row and changes only its name cell; any other edited field
            // shows only after RefreshAll.
            this.exportFileFormatGrid.BeginUpdate();;
            this.exportFileFormatGrid.Selected.Rows[0].Cells["name"].Value = export.Name;
            this.exportFileFormatGrid.EndUpdate();;
        }

        internal void RefreshAll()
        {
            // The rows are cleared first, so each reload replaces the list instead of appending to
            // it.
            this.dtExportFileFormat.Rows.Clear();
            IEnumerable<ExportFileFormatVO> exports = this._exportFileFormatService.GetAll();
            foreach (ExportFileFormatVO export in exports)
            {
                // The match ignores case and finds the text anywhere in the name: the filter "csv"
                // keeps "Export CSV" and drops "XML". An empty filter keeps every record.
                if (!string.IsNullOrEmpty(this.txtFilterRegisters.Text) && !export.Name.ToLower().Contains(this.txtFilterRegisters.Text.ToLower()))
                {
                    continue;
                }
                this.dtExportFileFormat.Rows.Add(new object[] { export.Id, export.Name });
            }
            Utility.SetGlobalGridProperties(this.exportFileFormatGrid);
        }

        internal void Edit()
        {
            ExportFileFormatVO selected = Selected();
            if (selected == null)
            {
                Utility.ShowMessageBox("Nenhuma configuração de nomenclatura selecionada. Selecione uma configuração de nomenclatura antes de solicitar a edição", MessageEnum.Warning);
                return;
            }
            if (selected != null)
            {
                ExportFileFormatDialog exportFileFormatDialog = new ExportFileFormatDialog();
                exportFileFormatDialog.ExportFileFormat = selected;
                // The record is saved and the grid changed only on OK; Cancel leaves both as they
                // were.
                if (exportFileFormatDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._exportFileFormatService.Update(exportFileFormatDialog.ExportFileFormat);
                    this.Select(exportFileFormatDialog.ExportFileFormat);
                }
            }
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // Each keystroke calls the service again for the full list.
            this.RefreshAll();
        }

        private void exportFileFormatGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // A double-click opens the editor only when the control is hosted in MainForm.
            if (this.ParentForm is MainForm)
            {
                this.Edit();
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtExportFileFormat", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.dsExportFileFormat = new System.Data.DataSet();
            this.dtExportFileFormat = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.exportFileFormatGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dsExportFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtExportFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFileFormatGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // dsExportFileFormat
            // 
            this.dsExportFileFormat.DataSetName = "NewDataSet";
            this.dsExportFileFormat.Tables.AddRange(new System.Data.DataTable[] {
            this.dtExportFileFormat});
            // 
            // dtExportFileFormat
            // 
            this.dtExportFileFormat.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtExportFileFormat.TableName = "dtExportFileFormat";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "name";
            // 
            // exportFileFormatGrid
            // 
            this.exportFileFormatGrid.DataMember = "dtExportFileFormat";
            this.exportFileFormatGrid.DataSource = this.dsExportFileFormat;
            this.exportFileFormatGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.exportFileFormatGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.exportFileFormatGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.exportFileFormatGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.exportFileFormatGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.exportFileFormatGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.exportFileFormatGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.exportFileFormatGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.exportFileFormatGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.exportFileFormatGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.exportFileFormatGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.exportFileFormatGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.exportFileFormatGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.exportFileFormatGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.exportFileFormatGrid.Dock = DockStyle.Fill;
            this.exportFileFormatGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportFileFormatGrid.Location = new System.Drawing.Point(0, 0);
            this.exportFileFormatGrid.Name = "exportFileFormatGrid";
            this.exportFileFormatGrid.Size = new System.Drawing.Size(587, 354);
            this.exportFileFormatGrid.TabIndex = 1;
            this.exportFileFormatGrid.Text = "ultraGrid1";
            this.exportFileFormatGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.exportFileFormatGrid_DoubleClickRow);
            // 
            // txtFilterRegisters
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance1;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance2.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance2;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 14;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // ExportFileFormatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.exportFileFormatGrid);
            this.Name = "ExportFileFormatControl";
            this.Size = new System.Drawing.Size(587, 354);
            ((System.ComponentModel.ISupportInitialize)(this.dsExportFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtExportFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFileFormatGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * A user control that lists printers in a grid, with a text box that filters them by name. Its
 * data comes from the printer service obtained from ConnectorMain's factory. RefreshAll fetches
 * every printer, passes them through FilterPrinters and rebinds the grid, and it runs on
 * construction and on every edit of the filter box. Other classes read or change the grid through
 * SelectedPrinter, Select and Delete, which act on the first selected row. When the control is
 * hosted in MainForm, double-clicking a row opens an edit dialog and saves the result through the
 * service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Ctrls = JalvaTec.Connector.Settings.Controls;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    public class PrinterControl : System.Windows.Forms.UserControl
    {
        #region Services
        private IPrinterService _service;
        #endregion

        #region Windows Designer
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinGrid.UltraGrid printerGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
               
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
		#endregion

        #region Constructor
        public PrinterControl()
        {
            InitializeComponent();
            _service = (IPrinterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Printer);
            RefreshAll();
            this.printerGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }
        #endregion

        #region Methods
        internal void RefreshAll()
        {
            DataSet dsPrinters = _service.GetPrinters(JalvaTec.eForms.VO.Util.InitField.iNumberOpt, JalvaTec.eForms.VO.Util.InitField.iTextOpt);
            DataSet filterPrinters = FilterPrinters(dsPrinters);
            this.printerGrid.DataSource = filterPrinters;
            this.printerGrid.DataBind();
            Util.Utility.SetGlobalGridProperties(printerGrid);
        }

        /// <summary>
        /// Builds a new table with only id and name. It keeps the first row for each id and drops
        /// rows whose name does not contain the filter text, ignoring case. For example, rows
        /// (1,"HP Lab"), (1,"HP Lab"), (2,"Epson") with filter "hp" give just (1,"HP Lab"); with an
        /// empty filter they give both ids once.
        /// </summary>
        internal DataSet FilterPrinters(DataSet allPrinters)
        {
            List<long> ids = new List<long>();
            DataSet filterPrinters = new DataSet();
            DataTable tab = new DataTable();
            // Columns added by name alone are string-typed, so id is held as text in the bound
            // table and SelectedPrinter converts it back.
            tab.Columns.Add("id");
            tab.Columns.Add("name");
            filterPrinters.Tables.Add(tab);

            foreach(DataRow row in allPrinters.Tables[0].Rows)
            {
                long id = Convert.ToInt64(row["id"]);
                string name = row["name"].ToString();

                // ids records only rows that passed the filter, so a later duplicate of a
                // filtered-out id can still be added if its name matches.
                if (ids.Exists(x => x == id))
                    continue;

                if (string.IsNullOrEmpty(txtFilterRegisters.Text) || name.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                {
                    filterPrinters.Tables[0].Rows.Add(new object[] { id, name });
                    ids.Add(id);
                }
            }

            return filterPrinters;
        }

        /// <summary>
        /// Returns null when no row is selected. Otherwise it reloads the full PrinterVO from the
        /// service by the first selected row's id, since the grid holds only id and name.
        /// </summary>
        internal PrinterVO SelectedPrinter()
        {
            ArrayList list = Util.Utility.RowsSelecteds(printerGrid);

            if (list.Count == 0)
                return null;

            var x = (UltraGridRow)list[0];

            if (x.Cells == null) 
                return null;

            var id = Convert.ToInt32(x.Cells["id"].Value);
            var print = _service.GetPrinter(id, JalvaTec.eForms.VO.Util.InitField.iTextOpt);

            return print;
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.printerGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.printerGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Changes only the name shown in the first selected row, without reloading, and expects a
        /// row to be selected. BeginUpdate and EndUpdate suspend grid painting around the change.
        /// </summary>
        internal void Select(PrinterVO print)
        {
            this.printerGrid.BeginUpdate();
            try
            {
                this.printerGrid.Selected.Rows[0].Cells["name"].Value = print.name;
            }
            finally
            {
                this.printerGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the first selected row from the grid only, not from the service. It picks the
        /// next row, or the previous one if the deleted row was last, so the selection moves to a
        /// neighbour; if only one row was present, nothing is selected afterward.
        /// </summary>
        internal void Delete()
        {
            this.printerGrid.BeginUpdate();
            try
            {
                UltraGridRow nextRow = this.printerGrid.Selected.Rows[0];
                UltraGridRow nextRowSel = nextRow.GetSibling(SiblingRow.Next) ?? nextRow.GetSibling(SiblingRow.Previous);

                nextRow.Delete(false); // false prevents the dialog from showing

                if (nextRowSel != null)
                {
                    this.printerGrid.ActiveRow = nextRowSel;
                    this.printerGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                this.printerGrid.EndUpdate();
            }
        }
        #endregion

        #region Events
        private void printerGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
            {
                var printerSelected = SelectedPrinter();
                if (printerSelected == null)
                    return;

                PrinterDialog dialog = new PrinterDialog();
                dialog.Printer = printerSelected;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _service.SetPrinter(printerSelected);
                    Select(printerSelected);
                    RefreshAll();
                }
            }
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }
        #endregion

        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("driverid", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("printerkey", 1);
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            this.printerGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.printerGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // printerGrid
            // 
            this.printerGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance9.TextHAlignAsString = "Left";
            ultraGridColumn1.Header.Appearance = appearance9;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 243;
            appearance24.TextHAlignAsString = "Left";
            ultraGridColumn2.CellAppearance = appearance24;
            appearance21.TextHAlignAsString = "Left";
            ultraGridColumn2.Header.Appearance = appearance21;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Width = 348;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.Width = 102;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn4.Width = 102;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.printerGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.printerGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.printerGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.printerGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.printerGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.printerGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.printerGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.printerGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.printerGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.printerGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.printerGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.printerGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.printerGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.printerGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.printerGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.printerGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.printerGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.printerGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.printerGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.printerGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.printerGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.printerGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.printerGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.printerGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.printerGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.printerGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.printerGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.printerGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.printerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printerGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printerGrid.Location = new System.Drawing.Point(0, 0);
            this.printerGrid.Name = "printerGrid";
            this.printerGrid.Size = new System.Drawing.Size(612, 285);
            this.printerGrid.TabIndex = 2;
            this.printerGrid.Text = "ultraGrid1";
            this.printerGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.printerGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            // 
            appearance7.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance7;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance31.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance31;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 12;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // PrinterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.printerGrid);
            this.Name = "PrinterControl";
            this.Size = new System.Drawing.Size(612, 285);
            ((System.ComponentModel.ISupportInitialize)(this.printerGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

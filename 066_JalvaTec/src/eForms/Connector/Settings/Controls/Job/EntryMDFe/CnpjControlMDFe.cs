/*
 * Keeps an in-memory list of CNPJ strings and shows it in a read-only, single-column grid. Callers
 * change the list through the internal add, update and remove methods, and each of these ends by
 * calling RefreshAll, which rebuilds the backing table from the list, rebinds the grid, reapplies
 * the column layout and clears the selection. The list is the source of truth, and the table is
 * only a copy of it that is rebuilt on every refresh.
 */
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryMDFe
{
    public class CnpjControlMDFe : UserControl
    {
        private DataSet _cnpjDataSet;
        private IContainer components;
        private UltraGrid cnpjGrid;
        /// <summary>
        /// Entries are kept in display order, and duplicates are allowed.
        /// </summary>
        private List<string> _cnpjs = new List<string>();

        public CnpjControlMDFe()
        {
            InitializeComponent();
            // RefreshAll reads the "cnpjtable" table, so this must run before any add, update or
            // remove.
            CreateCnpjDataset();
        }

        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            cnpjGrid.DoubleClickRow += handler;
        }

        /// <summary>
        /// Returns the live list, so a caller that changes it directly won't see the grid update
        /// until RefreshAll runs.
        /// </summary>
        internal List<string> GetAllCnpj() { return _cnpjs; }

        internal void AddCnpj(string cnpj)
        {
            
            // No format or duplicate check is made here.
            _cnpjs.Add(cnpj);
            RefreshAll();
        }

        private void LayoutGrid()
        {
            foreach (UltraGridColumn column in cnpjGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect; // do not allow editing and cell selection by clicks
                column.Band.ColHeadersVisible = false;
                column.Band.HeaderVisible = false;
                column.Header.Band.ColHeadersVisible = false;
                column.CellActivation = Activation.NoEdit; // again, do not allow editing

                // With the designer width of 522, each column is set to 517 wide.
                column.Width = this.cnpjGrid.Width - 5;


                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            }
        }

        internal string SelectedCnpj()
        {
            // Only the first selected row is read. The method returns null when no row is selected
            // or when the row has no "cnpj" cell.
            ArrayList rows = Utility.RowsSelecteds(this.cnpjGrid);
            if (rows.Count == 0) { return null; }

            UltraGridRow row = (UltraGridRow)rows[0];
            if (!row.Cells.Exists("cnpj")) { return null; }

            return row.Cells["cnpj"].Value.ToString();
        }

        internal void UpdateCnpj(string newCnpj, string oldCnpj)
        {
            // For [A,B] with oldCnpj B, index goes to 0 at A and to 1 at B, then the loop breaks.
            // If nothing matches, index ends at the last position, so the check below prevents the
            // last entry from being overwritten. Only the first match is replaced.
            int index = -1;
            foreach (string cnpj in _cnpjs)
            {
                if (cnpj == oldCnpj)
                {
                    index++;
                    break;
                }
                index++;
            }
            if (index > -1 && _cnpjs[index] == oldCnpj) { _cnpjs[index] = newCnpj; }

            RefreshAll();
        }

        internal void RemoveCnpj(string cnpj)
        {
            // Same search as UpdateCnpj. On an empty list, index stays -1 and nothing is removed.
            int index = -1;
            foreach (string c in _cnpjs)
            {
                index++;
                if (c == cnpj) { break; }
            }
            if (index > -1 && _cnpjs[index] == cnpj) { _cnpjs.RemoveAt(index); }
            RefreshAll();
        }

        internal void RefreshAll()
        {
            DataTable cnpjTable = _cnpjDataSet.Tables["cnpjtable"];
            // Clearing and refilling the table keeps it exactly in step with _cnpjs.
            cnpjTable.Rows.Clear();
            foreach (string cnpj in _cnpjs)
            {
                cnpjTable.Rows.Add(cnpj);
            }
            
            cnpjGrid.DataSource = _cnpjDataSet;
            cnpjGrid.DataBind();
            LayoutGrid();
            // After a refresh, SelectedCnpj returns null until the user selects a row.
            cnpjGrid.Selected.Rows.Clear();
        }

        private void CreateCnpjDataset()
        {
            _cnpjDataSet = new DataSet();
            DataTable cnpjTable = _cnpjDataSet.Tables.Add("cnpjtable");

            DataColumn column = new DataColumn("cnpj");
            column.ColumnName = "cnpj";
            column.Caption = "CNPJ";
            column.DataType = typeof(string);
            cnpjTable.Columns.Add(column);
        }


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJ");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.cnpjGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cnpjGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cnpjGrid.DisplayLayout.Appearance = appearance1;
            appearance2.TextHAlignAsString = "Center";
            ultraGridColumn1.Header.Appearance = appearance2;
            ultraGridColumn1.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Never;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 520;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.cnpjGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cnpjGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.cnpjGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.cnpjGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.cnpjGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cnpjGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.cnpjGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cnpjGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cnpjGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cnpjGrid.DisplayLayout.Override.CellAppearance = appearance7;
            this.cnpjGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.cnpjGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.cnpjGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.cnpjGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cnpjGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.cnpjGrid.DisplayLayout.Override.RowAppearance = appearance10;
            this.cnpjGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cnpjGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.cnpjGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.cnpjGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cnpjGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cnpjGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cnpjGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cnpjGrid.Location = new System.Drawing.Point(0, 0);
            this.cnpjGrid.Name = "cnpjGrid";
            this.cnpjGrid.Size = new System.Drawing.Size(522, 103);
            this.cnpjGrid.TabIndex = 1;
            this.cnpjGrid.Text = "ultraGrid1";
            // 
            // CnpjControlMDFe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.cnpjGrid);
            this.Name = "CnpjControlMDFe";
            this.Size = new System.Drawing.Size(525, 106);
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * A WinForms user control keeps a list of blocked CNPJ strings for an NFe entry job. It shows the
 * list in a one-column grid, next to a checkbox that turns on blocking by the issuer's CNPJ.
 * SetJob loads the list and the checkbox from the job's XMLConfig. AddCnpj, UpdateCnpj and
 * RemoveCnpj edit the in-memory list and then call RefreshAll. RefreshAll rebuilds the grid from
 * that list and writes the list and checkbox state back into the job, so the list, not the grid,
 * holds the data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.New.Core;
namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public class CnpjBlockedControlNFe : UserControl
    {
        DataSet _cnpjDataSet;
        /// <summary>
        /// Duplicates are allowed; RefreshAll copies this list into both the grid table and the
        /// job.
        /// </summary>
        List<string> _cnpjs = new List<string>();
        TorrelioEntryNFeJobVO _job;

        private IContainer components;
        public CheckBox chkBlockEmitCNPJ;
        private UltraGrid cnpjBlockGrid;

        public bool _setting { get; set; }
        
        public CnpjBlockedControlNFe()
        {
            InitializeComponent();
            CreateCnpjDataset();

            _setting = false;
        }

        internal void SetJob(TorrelioEntryNFeJobVO job)
        {
            this._job = job;

            this._cnpjs.AddRange(_job.XMLConfig.CnpjBlockList);
            // Set before RefreshAll, which unchecks it again if the loaded list is empty.
            this.chkBlockEmitCNPJ.Checked = _job.XMLConfig.BlockByEmitCNPJ;
            RefreshAll();
        }

        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {           
            this.cnpjBlockGrid.DoubleClickRow += handler;
        }

        internal List<string> GetAllCnpj()
        {
            // Returns the live list rather than a copy, so caller edits appear at the next
            // RefreshAll.
            return _cnpjs;
        }
        internal bool FilterDocumentsByCNPJ()
        {
            return this.chkBlockEmitCNPJ.Checked;
        }
        internal void AddCnpj(string cnpj)
        {
          
            _cnpjs.Add(cnpj);
            RefreshAll();
        }

        private void CreateCnpjDataset()
        {
            this._cnpjDataSet = new DataSet();
            // The name "cnpjtable" must match the lookup in RefreshAll.
            DataTable myDataTable = this._cnpjDataSet.Tables.Add("cnpjtable");

            DataColumn myDataColumn = new DataColumn("cnpj");
            myDataColumn.ColumnName = "cnpj";
            myDataColumn.Caption = "CNPJ";
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataTable.Columns.Add(myDataColumn);
        }

        internal void RefreshAll()
        {

            DataTable myDataTable = this._cnpjDataSet.Tables["cnpjtable"];
            // Rows are rebuilt from scratch on every refresh, so the table mirrors _cnpjs exactly.
            myDataTable.Rows.Clear();

            foreach (string cnpj in _cnpjs)
            {

                myDataTable.Rows.Add(new object[] { cnpj});
            }


            this.cnpjBlockGrid.DataSource = _cnpjDataSet;
            this.cnpjBlockGrid.DataBind();
            // Runs after DataBind so the column settings apply to the freshly bound band.
            LayoutGrid();
            // Clearing the selection makes SelectedCnpj return null until the user picks a row
            // again.
            this.cnpjBlockGrid.Selected.Rows.Clear();
                       
            if (cnpjBlockGrid.Rows.Count > 0)
            {
                chkBlockEmitCNPJ.Enabled = true;
            }

            else
            {
                // With no CNPJs the flag is forced off and locked, so blocking by issuer cannot
                // stay enabled over an empty list.
                chkBlockEmitCNPJ.Checked = false;
                chkBlockEmitCNPJ.Enabled = false;
                
            }

            if(_job != null)
            {
                // The job's list is replaced wholesale instead of patched, keeping it identical to
                // _cnpjs.
                _job.XMLConfig.CnpjBlockList.Clear();
                _job.XMLConfig.CnpjBlockList.AddRange(this._cnpjs);
                _job.XMLConfig.BlockByEmitCNPJ = this.chkBlockEmitCNPJ.Checked;
            }
       
        }


        private void LayoutGrid()
        {

            //Oculta os cabeçalhos do grid
            foreach (UltraGridColumn column in cnpjBlockGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.Band.ColHeadersVisible = false;
                column.Band.HeaderVisible = false;
                column.Header.Band.ColHeadersVisible = false;
                column.CellActivation = Activation.NoEdit;
                // Fills the grid's width; a 522-wide grid gives a 517-wide column.
                column.Width = this.cnpjBlockGrid.Width - 5;
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            }
        }

        internal string SelectedCnpj()
        {
            // Only the first selected row is read; the grid allows single row selection.
            ArrayList rowsSelecteds = Utility.RowsSelecteds(this.cnpjBlockGrid);

            if (rowsSelecteds.Count == 0)
                return null;


            UltraGridRow row = (UltraGridRow)rowsSelecteds[0];

            if (!row.Cells.Exists("cnpj"))
                return null;

            return row.Cells["cnpj"].Value.ToString();

        }


        internal void UpdateCnpj(String newCnpj, string oldCnpj)
        {
            // Only the first equal entry is replaced.
            int index = _cnpjs.IndexOf(oldCnpj);
            if (index > -1)
            {
                // Replacing in place keeps the entry's position in the list and grid.
                _cnpjs[index] = newCnpj;
            }

            RefreshAll();

        }

        internal void RemoveCnpj(string cnpj)
        {
            // Only the first equal entry is removed.
            _cnpjs.Remove(cnpj);

            RefreshAll();
        }

        private void ChkBlockEmitCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the flag straight into the job without waiting for RefreshAll.
            this._job.XMLConfig.BlockByEmitCNPJ = this.chkBlockEmitCNPJ.Checked;
        }

        private void ClickEventCheckBox(object sender, MouseEventArgs e)
        {            
            // Records that the user clicked the checkbox with the mouse; nothing in this control
            // resets it.
            this._setting = true;
            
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraGridBand ultraGridBand1 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("CNPJ");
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
            this.chkBlockEmitCNPJ = new CheckBox();
            this.cnpjBlockGrid = new UltraGrid();
            ((ISupportInitialize)(this.cnpjBlockGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // chkBlockEmitCNPJ
            // 
            this.chkBlockEmitCNPJ.AutoSize = true;
            this.chkBlockEmitCNPJ.Location = new Point(3, 177);
            this.chkBlockEmitCNPJ.Name = "chkBlockEmitCNPJ";
            this.chkBlockEmitCNPJ.Size = new Size(240, 17);
            this.chkBlockEmitCNPJ.TabIndex = 10;
            this.chkBlockEmitCNPJ.Text = "Bloquear documentos pelo CNPJ do emitente";
            this.chkBlockEmitCNPJ.UseVisualStyleBackColor = true;
            this.chkBlockEmitCNPJ.CheckedChanged += new EventHandler(this.ChkBlockEmitCNPJ_CheckedChanged);
            this.chkBlockEmitCNPJ.MouseClick += new MouseEventHandler(this.ClickEventCheckBox);
            // 
            // cnpjBlockGrid
            // 
            this.cnpjBlockGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            this.cnpjBlockGrid.DisplayLayout.Appearance = appearance1;
            appearance2.TextHAlignAsString = "Center";
            ultraGridColumn1.Header.Appearance = appearance2;
            ultraGridColumn1.Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Never;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 520;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.cnpjBlockGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cnpjBlockGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjBlockGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = SystemColors.ActiveBorder;
            appearance3.BackColor2 = SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = SystemColors.Window;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = SystemColors.GrayText;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = SystemColors.ControlLightLight;
            appearance5.BackColor2 = SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance5.ForeColor = SystemColors.GrayText;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.cnpjBlockGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.cnpjBlockGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.True;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cnpjBlockGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = SystemColors.Window;
            this.cnpjBlockGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cnpjBlockGrid.DisplayLayout.Override.CellAppearance = appearance7;
            this.cnpjBlockGrid.DisplayLayout.Override.CellClickAction = CellClickAction.CellSelect;
            this.cnpjBlockGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = SystemColors.Control;
            appearance8.BackColor2 = SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance8.BorderColor = SystemColors.Window;
            this.cnpjBlockGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.cnpjBlockGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.cnpjBlockGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.cnpjBlockGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = SystemColors.Window;
            appearance10.BorderColor = Color.Silver;
            this.cnpjBlockGrid.DisplayLayout.Override.RowAppearance = appearance10;
            this.cnpjBlockGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
            this.cnpjBlockGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            appearance11.BackColor = SystemColors.ControlLight;
            this.cnpjBlockGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.cnpjBlockGrid.DisplayLayout.Scrollbars = Scrollbars.Horizontal;
            this.cnpjBlockGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.cnpjBlockGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.cnpjBlockGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            this.cnpjBlockGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.cnpjBlockGrid.Location = new Point(0, -1);
            this.cnpjBlockGrid.Name = "cnpjBlockGrid";
            this.cnpjBlockGrid.Size = new Size(522, 172);
            this.cnpjBlockGrid.TabIndex = 9;
            this.cnpjBlockGrid.Text = "ultraGrid1";
            // 
            // CnpjBlockedControlNFe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkBlockEmitCNPJ);
            this.Controls.Add(this.cnpjBlockGrid);
            this.Name = "CnpjBlockedControlNFe";
            this.Size = new Size(525, 273);
            ((ISupportInitialize)(this.cnpjBlockGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

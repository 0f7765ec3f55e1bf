/*
 * A WinForms user control that edits a job's list of CNPJ strings and three checkbox options,
 * keeping them in step with the job's XML entry configuration. SetJob loads the configured list
 * and checkbox states. AddCnpj, UpdateCnpj and RemoveCnpj change the private list, then call
 * RefreshAll. RefreshAll rebinds the grid, enables or clears the checkboxes by row count, and
 * writes the list back to the configuration. The checkbox handlers write straight to the job, so
 * SetJob must run before any checkbox is toggled.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

using JalvaTec.eForms.Services.Business.TorrelioJob;

using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS {
    public class CnpjControlCTeOS : UserControl {
        /// <summary>
        /// Set to true only by a mouse click on one of the checkboxes; the constructor starts it as
        /// false.
        /// </summary>
        public bool _setting { get; set; }
        private DataSet _cnpjDataSet;
        private TorrelioEntryCTeOSJobVO _job;
        /// <summary>
        /// Working copy of the CNPJs. GetAllCnpj returns this same instance, so a caller's direct
        /// edits skip RefreshAll.
        /// </summary>
        private List<string> _cnpjs = new List<string>();

        private IContainer components = null;
        private UltraGrid cnpjGrid;
        public CheckBox chkProcessOnlyIfCnpjIsTaker;
        public CheckBox chkValidateEmitCNPJ;
        public CheckBox chkValidateOutsource;


        public CnpjControlCTeOS() {
            this.InitializeComponent();
            this.CreateCnpjDataset();
            _setting = false;
        }

        internal void SetJob(TorrelioEntryCTeOSJobVO job) {
            _job = job;

            // Entries are appended to whatever the list already holds rather than replacing it.
            _cnpjs.AddRange(((XMLEntryConfigVO)_job.XMLConfig).CnpjList);
            // Setting Checked can fire the CheckedChanged handlers, which write the value back to
            // the job; _job is assigned first so they have a target.
            this.chkProcessOnlyIfCnpjIsTaker.Checked = this._job.XMLConfig.ProcessOnlyIfCnpjIsTaker;
            this.chkValidateEmitCNPJ.Checked = ((XMLEntryConfigVO)this._job.XMLConfig).ValidateByEmitCNPJ;
            this.chkValidateOutsource.Checked = ((XMLEntryConfigVO)this._job.XMLConfig).ValidateCnpjOutsource;
            this.RefreshAll();
        }


        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler) {
            cnpjGrid.DoubleClickRow += handler;
        }


        internal List<string> GetAllCnpj() {
            return _cnpjs;
        }

        internal void AddCnpj(string cnpj) {
            _cnpjs.Add(cnpj);
            this.RefreshAll();
        }

        /// <summary>
        /// Builds the table "cnpjtable" with the single string column "cnpj", which RefreshAll and
        /// SelectedCnpj look up by name.
        /// </summary>
        private void CreateCnpjDataset() {
            this._cnpjDataSet = new DataSet();
            DataTable table = this._cnpjDataSet.Tables.Add("cnpjtable");
            DataColumn column = new DataColumn("cnpj");
            column.ColumnName = "cnpj";
            column.Caption = "CNPJ";
            column.DataType = System.Type.GetType("System.String");
            table.Columns.Add(column);
        }

        internal void RefreshAll() {
            DataTable cnpjTable = this._cnpjDataSet.Tables["cnpjtable"];


            // The rows are rebuilt from _cnpjs on every call, so the grid mirrors the list. For
            // example, removing A from [A, B] leaves one row, B.
            cnpjTable.Rows.Clear();
            foreach (string cnpj in _cnpjs) {
                cnpjTable.Rows.Add(new Object[] { cnpj });
            }
            cnpjGrid.DataSource = this._cnpjDataSet;
            cnpjGrid.DataBind();
            this.LayoutGrid();
            cnpjGrid.Selected.Rows.Clear();

            // With no rows, the checkboxes are unchecked and disabled. Unchecking fires their
            // handlers, which store false in the job.
            if (cnpjGrid.Rows.Count > 0) {
                chkValidateEmitCNPJ.Enabled = true;
                chkValidateOutsource.Enabled = true;
                chkProcessOnlyIfCnpjIsTaker.Enabled = true;
            } else {
                chkProcessOnlyIfCnpjIsTaker.Checked = false;
                chkProcessOnlyIfCnpjIsTaker.Enabled = false;
                chkValidateEmitCNPJ.Checked = false;
                chkValidateEmitCNPJ.Enabled = false;
                chkValidateOutsource.Checked = false;
                chkValidateOutsource.Enabled = false;
            }

            // _job stays null until SetJob runs. The configuration's list is cleared and refilled,
            // so it ends up equal to _cnpjs.
            if (this._job != null) {
                 ((XMLEntryConfigVO)this._job.XMLConfig).CnpjList.Clear();
                 ((XMLEntryConfigVO)this._job.XMLConfig).CnpjList.AddRange(this._cnpjs);
                 this._job.XMLConfig.ProcessOnlyIfCnpjIsTaker = this.chkProcessOnlyIfCnpjIsTaker.Checked;
                 ((XMLEntryConfigVO)this._job.XMLConfig).ValidateCnpjOutsource = this.chkValidateOutsource.Checked;
             }

        }

        /// <summary>
        /// Runs after each DataBind in RefreshAll. Each column fills the grid width less 5 pixels,
        /// so 522 gives 517.
        /// </summary>
        private void LayoutGrid() {
            //seta o evento click
            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in cnpjGrid.DisplayLayout.Bands[0].Columns) {
                column.CellClickAction = CellClickAction.RowSelect;
                column.Band.ColHeadersVisible = false;
                column.Band.HeaderVisible = false;
                column.Header.Band.ColHeadersVisible = false;
                column.CellActivation = Activation.Disabled;
                column.Width = cnpjGrid.Width - 5;
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            }
        }

        /// <summary>
        /// Returns the value of the first row from Utility.RowsSelecteds. It returns null when
        /// nothing is selected or the row has no "cnpj" cell.
        /// </summary>
        internal string SelectedCnpj() {
            ArrayList rowsSelected = Utility.RowsSelecteds(this.cnpjGrid);
            if (rowsSelected.Count == 0) {
                return null;
            }
            UltraGridRow row = (UltraGridRow)rowsSelected[0];
            if (!row.Cells.Exists("cnpj")) {
                return null;
            }
            return row.Cells["cnpj"].Value.ToString();
        }

        internal void UpdateCnpj(string newCnpj, string oldCnpj) {
            // Only the first occurrence of oldCnpj is replaced. If it is absent, the list is
            // unchanged but the grid is still refreshed.
            int indx = _cnpjs.IndexOf(oldCnpj);
            if (indx > -1) {
                _cnpjs[indx] = newCnpj;
            }
            this.RefreshAll();
        }

        internal void RemoveCnpj(string cnpj) {
            // List.Remove drops only the first matching entry, and does nothing if none matches.
            _cnpjs.Remove(cnpj);
            this.RefreshAll();
        }

        private void chkProcessOnlyIfCnpjIsTaker_CheckedChanged(object sender, EventArgs e) {
            this._job.XMLConfig.ProcessOnlyIfCnpjIsTaker = this.chkProcessOnlyIfCnpjIsTaker.Checked;
        }

        private void chkValidateEmitCNPJ_CheckedChanged(object sender, EventArgs e) {
            ((XMLEntryConfigVO)this._job.XMLConfig).ValidateByEmitCNPJ = this.chkValidateEmitCNPJ.Checked;
        }

       

        private void chkValidateOutsource_CheckedChanged(object sender, EventArgs e) {
            ((XMLEntryConfigVO)this._job.XMLConfig).ValidateCnpjOutsource = this.chkValidateOutsource.Checked;
        }

        /// <summary>
        /// Wired to MouseClick, so keyboard toggles and programmatic changes leave _setting
        /// unchanged.
        /// </summary>
        private void ClickEventCheckBox(object sender, MouseEventArgs e) {
            this._setting = true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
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
            this.chkProcessOnlyIfCnpjIsTaker = new System.Windows.Forms.CheckBox();
            this.chkValidateEmitCNPJ = new System.Windows.Forms.CheckBox();
            this.chkValidateOutsource = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cnpjGrid
            // 
            this.cnpjGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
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
            this.cnpjGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cnpjGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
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
            this.cnpjGrid.Location = new System.Drawing.Point(0, -1);
            this.cnpjGrid.Name = "cnpjGrid";
            this.cnpjGrid.Size = new System.Drawing.Size(522, 208);
            this.cnpjGrid.TabIndex = 0;
            this.cnpjGrid.Text = "ultraGrid1";
            // 
            // chkProcessOnlyIfCnpjIsTaker
            // 
            this.chkProcessOnlyIfCnpjIsTaker.AutoSize = true;
            this.chkProcessOnlyIfCnpjIsTaker.Location = new System.Drawing.Point(3, 237);
            this.chkProcessOnlyIfCnpjIsTaker.Name = "chkProcessOnlyIfCnpjIsTaker";
            this.chkProcessOnlyIfCnpjIsTaker.Size = new System.Drawing.Size(228, 17);
            this.chkProcessOnlyIfCnpjIsTaker.TabIndex = 2;
            this.chkProcessOnlyIfCnpjIsTaker.Text = "Validar documentos pelo CNPJ do tomador";
            this.chkProcessOnlyIfCnpjIsTaker.UseVisualStyleBackColor = true;
            this.chkProcessOnlyIfCnpjIsTaker.CheckedChanged += new System.EventHandler(this.chkProcessOnlyIfCnpjIsTaker_CheckedChanged);
            this.chkProcessOnlyIfCnpjIsTaker.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ClickEventCheckBox);
            // 
            // chkValidateEmitCNPJ
            // 
            this.chkValidateEmitCNPJ.AutoSize = true;
            this.chkValidateEmitCNPJ.Enabled = false;
            this.chkValidateEmitCNPJ.Location = new System.Drawing.Point(269, 214);
            this.chkValidateEmitCNPJ.Name = "chkValidateEmitCNPJ";
            this.chkValidateEmitCNPJ.Size = new System.Drawing.Size(230, 17);
            this.chkValidateEmitCNPJ.TabIndex = 3;
            this.chkValidateEmitCNPJ.Text = "Validar documentos pelo CNPJ do emitente";
            this.chkValidateEmitCNPJ.UseVisualStyleBackColor = true;
            this.chkValidateEmitCNPJ.CheckedChanged += new System.EventHandler(this.chkValidateEmitCNPJ_CheckedChanged);
            this.chkValidateEmitCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ClickEventCheckBox);
            // 
            // chkValidateOutsource
            // 
            this.chkValidateOutsource.AutoSize = true;
            this.chkValidateOutsource.Enabled = false;
            this.chkValidateOutsource.Location = new System.Drawing.Point(3, 214);
            this.chkValidateOutsource.Name = "chkValidateOutsource";
            this.chkValidateOutsource.Size = new System.Drawing.Size(230, 17);
            this.chkValidateOutsource.TabIndex = 7;
            this.chkValidateOutsource.Text = "Validar documentos pelo CNPJ de terceiros";
            this.chkValidateOutsource.UseVisualStyleBackColor = true;
            this.chkValidateOutsource.CheckedChanged += new System.EventHandler(this.chkValidateOutsource_CheckedChanged);
            this.chkValidateOutsource.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ClickEventCheckBox);
            // 
            // CnpjControlCTeOS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.chkValidateOutsource);
            this.Controls.Add(this.chkValidateEmitCNPJ);
            this.Controls.Add(this.chkProcessOnlyIfCnpjIsTaker);
            this.Controls.Add(this.cnpjGrid);
            this.Name = "CnpjControlCTeOS";
            this.Size = new System.Drawing.Size(525, 263);
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

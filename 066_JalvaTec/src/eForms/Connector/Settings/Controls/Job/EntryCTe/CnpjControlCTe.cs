/*
 * A WinForms user control that edits the CNPJ list and the CNPJ validation flags of a CTe entry
 * job. SetJob copies the job's XMLConfig list and flags into a private list and the checkboxes.
 * RefreshAll rebuilds the one-column grid, sets which checkboxes are enabled and writes the state
 * back to the job. Add, Update and Remove change the list and then call RefreshAll, while each
 * checkbox handler writes its own flag straight to the job. The taker box and the destinatário,
 * remetente, expedidor and recebedor boxes lock each other out, and the handlers read _job
 * directly, so SetJob must run before any box changes.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public class CnpjControlCTe : UserControl
    {
        #region PROPERTIES

        /// <summary>
        /// Holds one table, "cnpjtable", with one string column, "cnpj". The constructor creates it
        /// once and RefreshAll refills it.
        /// </summary>
        private DataSet _cnpjDataSet;

        /// <summary>
        /// The list the grid shows and the list RefreshAll copies into the job's CnpjList. Nothing
        /// prevents duplicates, and Update and Remove act only on the first match.
        /// </summary>
        private List<String> _cnpjs = new List<String>();

        private TorrelioEntryCTeJobVO _job;

        private IContainer components;
        private UltraGrid cnpjGrid;
        public CheckBox chkFilterDocumentsByCNPJ;

        /// <summary>
        /// Starts false and turns true on the first mouse click on any checkbox. Nothing in this
        /// class resets it, and changes to Checked made in code leave it untouched.
        /// </summary>
        public bool _setting { set; get; }

        public CheckBox chkProcessOnlyIfCnpjIsTaker;
        public CheckBox chkValidateEmitCNPJ;
        public CheckBox chkNotProcessDocumentsTransference;
        public CheckBox chkValidateOutsource;
        public CheckBox chkValidateRecebCNPJ;
        public CheckBox chkValidateExpedCNPJ;
        public CheckBox chkValidateRemCNPJ;

        #endregion PROPERTIES

        #region WINDOWS FORMS

        public CnpjControlCTe()
        {
            InitializeComponent();

            // The dataset must exist before RefreshAll, which looks up its table by name.
            CreateCnpjDataset();

            _setting = false;
        }

        #endregion WINDOWS FORMS

        #region PUBLIC METHODS

        internal void SetJob(TorrelioEntryCTeJobVO job)
        {
            _job = job;
            // AddRange appends, so any CNPJs added before SetJob stay ahead of the job's entries.
            _cnpjs.AddRange(_job.XMLConfig.CnpjList);
            // Each assignment that changes a box fires that box's CheckedChanged handler, which
            // writes the value back to _job. _job is already assigned above, so this works. If
            // ProcessOnlyIfCnpjIsTaker is true, its handler on the next line unchecks the
            // destinatário box set here and writes false to the job.
            this.chkFilterDocumentsByCNPJ.Checked = _job.XMLConfig.FilterDocumentsByCnpj;
            this.chkProcessOnlyIfCnpjIsTaker.Checked = _job.XMLConfig.ProcessOnlyIfCnpjIsTaker;
            this.chkValidateEmitCNPJ.Checked = _job.XMLConfig.ValidateByEmitCNPJ;
            this.chkNotProcessDocumentsTransference.Checked = _job.XMLConfig.NotProcessDocumentsTransference;
            this.chkValidateOutsource.Checked = _job.XMLConfig.ValidateCnpjOutsource;
            this.chkValidateRemCNPJ.Checked = _job.XMLConfig.ValidateRemCNPJ;
            this.chkValidateRecebCNPJ.Checked = _job.XMLConfig.ValidateRecebCNPJ;
            this.chkValidateExpedCNPJ.Checked = _job.XMLConfig.ValidateExpedCNPJ;

            // Fills the grid and settles the enabled states from the list count and the flags just
            // loaded.
            RefreshAll();
        }

        /// <summary>
        /// Lets the owner subscribe to row double-clicks without reaching the private grid.
        /// </summary>
        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            this.cnpjGrid.DoubleClickRow += handler;
        }

        internal List<String> GetAllCnpj()
        {
            // Returns the live list, not a copy. Edits made through it reach the grid and the job
            // only on the next RefreshAll.
            return _cnpjs;
        }

        internal Boolean FilterDocumentsByCNPJ()
        {
            return chkFilterDocumentsByCNPJ.Checked;
        }

        internal void AddCnpj(String cnpj)
        {
            // No format or duplicate check is made before adding.
            _cnpjs.Add(cnpj);
            RefreshAll();
        }

        #endregion PUBLIC METHODS

        #region PRIVATE METHODS

        private void CreateCnpjDataset()
        {
            _cnpjDataSet = new DataSet();
            DataTable cnpjTable = _cnpjDataSet.Tables.Add("cnpjtable");
            DataColumn cnpjColumn = new DataColumn("cnpj");
            cnpjColumn.ColumnName = "cnpj";
            cnpjColumn.Caption = "CNPJ";
            cnpjColumn.DataType = System.Type.GetType("System.String");
            cnpjTable.Columns.Add(cnpjColumn);
        }

        /// <summary>
        /// Rows are rebuilt from _cnpjs on every call, so the grid order always matches the list
        /// order.
        /// </summary>
        internal void RefreshAll()
        {
            DataTable cnpjTable = _cnpjDataSet.Tables["cnpjtable"];

            cnpjTable.Rows.Clear();
            foreach (String cnpj in _cnpjs)
            {
                cnpjTable.Rows.Add(new Object[] { cnpj });
            }

            // LayoutGrid runs after DataBind so its settings apply to the columns bound from the
            // dataset.
            cnpjGrid.DataSource = _cnpjDataSet;
            cnpjGrid.DataBind();
            LayoutGrid();

            // With the selection cleared, SelectedCnpj returns null until the user picks a row.
            cnpjGrid.Selected.Rows.Clear();

            // With at least one CNPJ, the emitter, transference and terceiros boxes are enabled.
            // The taker box is enabled only if none of destinatário, remetente, expedidor or
            // recebedor is checked, and those four are enabled only while the taker box is
            // unchecked. For example, a list of one entry with remetente checked leaves the taker
            // box disabled.
            if (cnpjGrid.Rows.Count > 0)
            {
                chkProcessOnlyIfCnpjIsTaker.Enabled = ValidateChkCNPJ();
                chkValidateEmitCNPJ.Enabled = true;
                chkNotProcessDocumentsTransference.Enabled = true;
                chkValidateOutsource.Enabled = true;
                chkValidateRemCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
                chkValidateExpedCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
                chkValidateRecebCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
                chkFilterDocumentsByCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
            }
            else
            {
                // An empty list clears and disables every box. Each change to Checked fires its
                // handler, which needs _job to be set.
                chkFilterDocumentsByCNPJ.Checked = false;
                chkFilterDocumentsByCNPJ.Enabled = false;
                chkProcessOnlyIfCnpjIsTaker.Checked = false;
                chkProcessOnlyIfCnpjIsTaker.Enabled = false;
                chkValidateEmitCNPJ.Checked = false;
                chkValidateEmitCNPJ.Enabled = false;
                chkNotProcessDocumentsTransference.Checked = false;
                chkNotProcessDocumentsTransference.Enabled = false;
                chkValidateOutsource.Checked = false;
                chkValidateOutsource.Enabled = false;
                chkValidateRemCNPJ.Checked = false;
                chkValidateRemCNPJ.Enabled = false;
                chkValidateRecebCNPJ.Checked = false;
                chkValidateRecebCNPJ.Enabled = false;
                chkValidateExpedCNPJ.Checked = false;
                chkValidateExpedCNPJ.Enabled = false;
            }

            // Before SetJob, _job is null and only the grid and the boxes update.
            // ValidateByEmitCNPJ is kept in step by its own handler rather than here.
            if (_job != null)
            {
                _job.XMLConfig.CnpjList.Clear();
                _job.XMLConfig.CnpjList.AddRange(_cnpjs);
                _job.XMLConfig.FilterDocumentsByCnpj = chkFilterDocumentsByCNPJ.Checked;
                _job.XMLConfig.ProcessOnlyIfCnpjIsTaker = chkProcessOnlyIfCnpjIsTaker.Checked;
                _job.XMLConfig.NotProcessDocumentsTransference = chkNotProcessDocumentsTransference.Checked;
                _job.XMLConfig.ValidateCnpjOutsource = chkValidateOutsource.Checked;
                _job.XMLConfig.ValidateRemCNPJ = chkValidateRemCNPJ.Checked;
                _job.XMLConfig.ValidateExpedCNPJ = chkValidateExpedCNPJ.Checked;
                _job.XMLConfig.ValidateRecebCNPJ = chkValidateRecebCNPJ.Checked;
            }
        }

        private void LayoutGrid()
        {
            // The grid binds a single band, so band 0 holds the only column.
            foreach (UltraGridColumn column in this.cnpjGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.Band.ColHeadersVisible = false;
                column.Band.HeaderVisible = false;
                column.Header.Band.ColHeadersVisible = false;
                column.CellActivation = Activation.NoEdit;
                // The width is taken from the grid's width at bind time. Resizing the grid changes
                // nothing until the next RefreshAll.
                column.Width = this.cnpjGrid.Width - 5;
                column.Header.Appearance.TextHAlign = HAlign.Center;
            }
        }

        internal String SelectedCnpj()
        {
            // Only the first selected row is read.
            var rows = JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(cnpjGrid);
            if (rows.Count == 0)
            {
                return null;
            }

            UltraGridRow row = (UltraGridRow)rows[0];
            // Returns null when no row is selected or the row has no "cnpj" cell.
            if (row.Cells.Exists("cnpj"))
            {
                return row.Cells["cnpj"].Value.ToString();
            }
            return null;
        }

        internal void UpdateCnpj(String newCnpj, String oldCnpj)
        {
            // IndexOf finds the first match. If oldCnpj is absent, the list is unchanged but
            // RefreshAll still runs.
            int pos = _cnpjs.IndexOf(oldCnpj);
            if (pos > -1)
            {
                _cnpjs[pos] = newCnpj;
            }

            RefreshAll();
        }

        internal void RemoveCnpj(String cnpj)
        {
            // Removes only the first match, so ["A","A"] becomes ["A"].
            _cnpjs.Remove(cnpj);

            RefreshAll();
        }

        /// <summary>
        /// Returns false when any of the four boxes that lock out the taker box is checked. The
        /// result drives whether the taker box is enabled.
        /// </summary>
        private Boolean ValidateChkCNPJ()
        {
            if (chkFilterDocumentsByCNPJ.Checked
                || chkValidateExpedCNPJ.Checked
                || chkValidateRemCNPJ.Checked
                || chkValidateRecebCNPJ.Checked
                )
                return (false);

            return true;
        }

        #endregion PRIVATE METHODS

        #region EVENT HANDLING

        private void chkFilterDocumentsByCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.FilterDocumentsByCnpj = chkFilterDocumentsByCNPJ.Checked;
            // Rechecks the lockout after this box changes.
            chkProcessOnlyIfCnpjIsTaker.Enabled = ValidateChkCNPJ();
        }

        private void chkProcessOnlyIfCnpjIsTaker_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, unchecking the four boxes below fires each of their handlers. Each
            // writes false to the job and recomputes the taker's enabled state, which ends true
            // once all four are clear.
            _job.XMLConfig.ProcessOnlyIfCnpjIsTaker = chkProcessOnlyIfCnpjIsTaker.Checked;
            chkValidateRemCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
            chkValidateExpedCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
            chkValidateRecebCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;
            chkFilterDocumentsByCNPJ.Enabled = !chkProcessOnlyIfCnpjIsTaker.Checked;

            if (chkProcessOnlyIfCnpjIsTaker.Checked)
            {
                chkValidateRemCNPJ.Checked = false;
                chkValidateExpedCNPJ.Checked = false;
                chkValidateRecebCNPJ.Checked = false;
                chkFilterDocumentsByCNPJ.Checked = false;
            }
        }

        private void chkValidateEmitCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            // The emitter flag plays no part in the lockout between boxes.
            _job.XMLConfig.ValidateByEmitCNPJ = chkValidateEmitCNPJ.Checked;
        }

        private void chkNotProcessDocumentsTransference_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.NotProcessDocumentsTransference = chkNotProcessDocumentsTransference.Checked;
        }

        private void chkValidateOutsource_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateCnpjOutsource = chkValidateOutsource.Checked;
        }

        private void chkValidateRemCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateRemCNPJ = chkValidateRemCNPJ.Checked;
            chkProcessOnlyIfCnpjIsTaker.Enabled = ValidateChkCNPJ();
        }

        private void chkValidateExpedCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateExpedCNPJ = chkValidateExpedCNPJ.Checked;
            chkProcessOnlyIfCnpjIsTaker.Enabled = ValidateChkCNPJ();
        }

        private void chkValidateRecebCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateRecebCNPJ = chkValidateRecebCNPJ.Checked;
            chkProcessOnlyIfCnpjIsTaker.Enabled = ValidateChkCNPJ();
        }

        #region EVENT SETTINGS CHECKBOXS

        /// <summary>
        /// Wired to the MouseClick event of all eight checkboxes, so only user clicks set the flag.
        /// </summary>
        private void ClickEventCheckBox(object sender, MouseEventArgs e)
        {
            _setting = true;
        }

        #endregion EVENT SETTINGS CHECKBOXS

        #endregion EVENT HANDLING

        /// <summary>
        /// Disposes the designer container, then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a read-only grid, with AllowUpdate and AllowDelete off, and the eight checkboxes.
        /// The transference box is hidden, and the other boxes except destinatário and taker start
        /// disabled until RefreshAll runs.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJ");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            this.cnpjGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.chkFilterDocumentsByCNPJ = new System.Windows.Forms.CheckBox();
            this.chkProcessOnlyIfCnpjIsTaker = new System.Windows.Forms.CheckBox();
            this.chkValidateEmitCNPJ = new System.Windows.Forms.CheckBox();
            this.chkNotProcessDocumentsTransference = new System.Windows.Forms.CheckBox();
            this.chkValidateOutsource = new System.Windows.Forms.CheckBox();
            this.chkValidateRecebCNPJ = new System.Windows.Forms.CheckBox();
            this.chkValidateExpedCNPJ = new System.Windows.Forms.CheckBox();
            this.chkValidateRemCNPJ = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cnpjGrid
            // 
            this.cnpjGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance40.BackColor = System.Drawing.SystemColors.Window;
            appearance40.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cnpjGrid.DisplayLayout.Appearance = appearance40;
            appearance41.TextHAlignAsString = "Center";
            ultraGridColumn2.Header.Appearance = appearance41;
            ultraGridColumn2.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Never;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Width = 520;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2});
            this.cnpjGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cnpjGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance42.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance42.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance42.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.GroupByBox.Appearance = appearance42;
            appearance43.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance43;
            this.cnpjGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance44.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance44.BackColor2 = System.Drawing.SystemColors.Control;
            appearance44.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance44.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance44;
            this.cnpjGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.cnpjGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cnpjGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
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
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.Override.CardAreaAppearance = appearance45;
            appearance46.BorderColor = System.Drawing.Color.Silver;
            appearance46.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cnpjGrid.DisplayLayout.Override.CellAppearance = appearance46;
            this.cnpjGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.cnpjGrid.DisplayLayout.Override.CellPadding = 0;
            appearance47.BackColor = System.Drawing.SystemColors.Control;
            appearance47.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance47.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance47.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.Override.GroupByRowAppearance = appearance47;
            appearance48.TextHAlignAsString = "Left";
            this.cnpjGrid.DisplayLayout.Override.HeaderAppearance = appearance48;
            this.cnpjGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cnpjGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            appearance49.BorderColor = System.Drawing.Color.Silver;
            this.cnpjGrid.DisplayLayout.Override.RowAppearance = appearance49;
            this.cnpjGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance50.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cnpjGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance50;
            this.cnpjGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.cnpjGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.cnpjGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cnpjGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cnpjGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cnpjGrid.Location = new System.Drawing.Point(0, -1);
            this.cnpjGrid.Name = "cnpjGrid";
            this.cnpjGrid.Size = new System.Drawing.Size(522, 172);
            this.cnpjGrid.TabIndex = 0;
            this.cnpjGrid.Text = "ultraGrid1";
            // 
            // chkFilterDocumentsByCNPJ
            // 
            this.chkFilterDocumentsByCNPJ.AutoSize = true;
            this.chkFilterDocumentsByCNPJ.Location = new System.Drawing.Point(3, 177);
            this.chkFilterDocumentsByCNPJ.Name = "chkFilterDocumentsByCNPJ";
            this.chkFilterDocumentsByCNPJ.Size = new System.Drawing.Size(244, 17);
            this.chkFilterDocumentsByCNPJ.TabIndex = 1;
            this.chkFilterDocumentsByCNPJ.Text = "Validar documentos pelo CNPJ do destinatário";
            this.chkFilterDocumentsByCNPJ.UseVisualStyleBackColor = true;
            this.chkFilterDocumentsByCNPJ.CheckedChanged += new System.EventHandler(this.chkFilterDocumentsByCNPJ_CheckedChanged);
            this.chkFilterDocumentsByCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkProcessOnlyIfCnpjIsTaker
            // 
            this.chkProcessOnlyIfCnpjIsTaker.AutoSize = true;
            this.chkProcessOnlyIfCnpjIsTaker.Location = new System.Drawing.Point(3, 200);
            this.chkProcessOnlyIfCnpjIsTaker.Name = "chkProcessOnlyIfCnpjIsTaker";
            this.chkProcessOnlyIfCnpjIsTaker.Size = new System.Drawing.Size(228, 17);
            this.chkProcessOnlyIfCnpjIsTaker.TabIndex = 2;
            this.chkProcessOnlyIfCnpjIsTaker.Text = "Validar documentos pelo CNPJ do tomador";
            this.chkProcessOnlyIfCnpjIsTaker.UseVisualStyleBackColor = true;
            this.chkProcessOnlyIfCnpjIsTaker.CheckedChanged += new System.EventHandler(this.chkProcessOnlyIfCnpjIsTaker_CheckedChanged);
            this.chkProcessOnlyIfCnpjIsTaker.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkValidateEmitCNPJ
            // 
            this.chkValidateEmitCNPJ.AutoSize = true;
            this.chkValidateEmitCNPJ.Enabled = false;
            this.chkValidateEmitCNPJ.Location = new System.Drawing.Point(3, 223);
            this.chkValidateEmitCNPJ.Name = "chkValidateEmitCNPJ";
            this.chkValidateEmitCNPJ.Size = new System.Drawing.Size(230, 17);
            this.chkValidateEmitCNPJ.TabIndex = 3;
            this.chkValidateEmitCNPJ.Text = "Validar documentos pelo CNPJ do emitente";
            this.chkValidateEmitCNPJ.UseVisualStyleBackColor = true;
            this.chkValidateEmitCNPJ.CheckedChanged += new System.EventHandler(this.chkValidateEmitCNPJ_CheckedChanged);
            this.chkValidateEmitCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkNotProcessDocumentsTransference
            // 
            this.chkNotProcessDocumentsTransference.AutoSize = true;
            this.chkNotProcessDocumentsTransference.Enabled = false;
            this.chkNotProcessDocumentsTransference.Location = new System.Drawing.Point(3, 269);
            this.chkNotProcessDocumentsTransference.Name = "chkNotProcessDocumentsTransference";
            this.chkNotProcessDocumentsTransference.Size = new System.Drawing.Size(235, 17);
            this.chkNotProcessDocumentsTransference.TabIndex = 4;
            this.chkNotProcessDocumentsTransference.Text = "Não processar documentos de transferência";
            this.chkNotProcessDocumentsTransference.UseVisualStyleBackColor = true;
            this.chkNotProcessDocumentsTransference.Visible = false;
            this.chkNotProcessDocumentsTransference.CheckedChanged += new System.EventHandler(this.chkNotProcessDocumentsTransference_CheckedChanged);
            this.chkNotProcessDocumentsTransference.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkValidateOutsource
            // 
            this.chkValidateOutsource.AutoSize = true;
            this.chkValidateOutsource.Enabled = false;
            this.chkValidateOutsource.Location = new System.Drawing.Point(3, 246);
            this.chkValidateOutsource.Name = "chkValidateOutsource";
            this.chkValidateOutsource.Size = new System.Drawing.Size(230, 17);
            this.chkValidateOutsource.TabIndex = 7;
            this.chkValidateOutsource.Text = "Validar documentos pelo CNPJ de terceiros";
            this.chkValidateOutsource.UseVisualStyleBackColor = true;
            this.chkValidateOutsource.CheckedChanged += new System.EventHandler(this.chkValidateOutsource_CheckedChanged);
            this.chkValidateOutsource.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkValidateRecebCNPJ
            // 
            this.chkValidateRecebCNPJ.AutoSize = true;
            this.chkValidateRecebCNPJ.Enabled = false;
            this.chkValidateRecebCNPJ.Location = new System.Drawing.Point(252, 223);
            this.chkValidateRecebCNPJ.Name = "chkValidateRecebCNPJ";
            this.chkValidateRecebCNPJ.Size = new System.Drawing.Size(238, 17);
            this.chkValidateRecebCNPJ.TabIndex = 13;
            this.chkValidateRecebCNPJ.Text = "Validar documentos pelo CNPJ do recebedor";
            this.chkValidateRecebCNPJ.UseVisualStyleBackColor = true;
            this.chkValidateRecebCNPJ.CheckedChanged += new System.EventHandler(this.chkValidateRecebCNPJ_CheckedChanged);
            this.chkValidateRecebCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkValidateExpedCNPJ
            // 
            this.chkValidateExpedCNPJ.AutoSize = true;
            this.chkValidateExpedCNPJ.Enabled = false;
            this.chkValidateExpedCNPJ.Location = new System.Drawing.Point(252, 200);
            this.chkValidateExpedCNPJ.Name = "chkValidateExpedCNPJ";
            this.chkValidateExpedCNPJ.Size = new System.Drawing.Size(236, 17);
            this.chkValidateExpedCNPJ.TabIndex = 12;
            this.chkValidateExpedCNPJ.Text = "Validar documentos pelo CNPJ do expedidor";
            this.chkValidateExpedCNPJ.UseVisualStyleBackColor = true;
            this.chkValidateExpedCNPJ.CheckedChanged += new System.EventHandler(this.chkValidateExpedCNPJ_CheckedChanged);
            this.chkValidateExpedCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // chkValidateRemCNPJ
            // 
            this.chkValidateRemCNPJ.AutoSize = true;
            this.chkValidateRemCNPJ.Enabled = false;
            this.chkValidateRemCNPJ.Location = new System.Drawing.Point(252, 177);
            this.chkValidateRemCNPJ.Name = "chkValidateRemCNPJ";
            this.chkValidateRemCNPJ.Size = new System.Drawing.Size(237, 17);
            this.chkValidateRemCNPJ.TabIndex = 11;
            this.chkValidateRemCNPJ.Text = "Validar documentos pelo CNPJ do remetente";
            this.chkValidateRemCNPJ.UseVisualStyleBackColor = true;
            this.chkValidateRemCNPJ.CheckedChanged += new System.EventHandler(this.chkValidateRemCNPJ_CheckedChanged);
            this.chkValidateRemCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(ClickEventCheckBox);
            // 
            // CnpjControlCTe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.chkValidateRecebCNPJ);
            this.Controls.Add(this.chkValidateExpedCNPJ);
            this.Controls.Add(this.chkValidateRemCNPJ);
            this.Controls.Add(this.chkValidateOutsource);
            this.Controls.Add(this.chkNotProcessDocumentsTransference);
            this.Controls.Add(this.chkValidateEmitCNPJ);
            this.Controls.Add(this.chkProcessOnlyIfCnpjIsTaker);
            this.Controls.Add(this.chkFilterDocumentsByCNPJ);
            this.Controls.Add(this.cnpjGrid);
            this.Name = "CnpjControlCTe";
            this.Size = new System.Drawing.Size(525, 289);
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

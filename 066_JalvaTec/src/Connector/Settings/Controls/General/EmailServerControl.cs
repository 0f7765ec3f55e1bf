/*
 * Lists the e-mail servers from IEmailService in a read-only grid that allows single-row
 * selection, with a text box that hides rows not matching the typed text. RefreshAll rebinds the
 * grid from the service; it runs at construction and after each saved edit. Host forms subscribe
 * to the grid's selection and double-click events through the Add…Event methods, then read the
 * choice with GetSelectedEmailServer, which reloads the record by id. When the control sits on
 * MainForm, a double-click also opens EmailServerDialog and saves the edited server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.General {
    public class EmailServerControl : UserControl {
        #region | Internal field |
        private IEmailService _service;
        #endregion
        #region | Designer field |        
        private Infragistics.Win.UltraWinGrid.UltraGrid emailServerGrid;
        private IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
        #endregion

        #region | Constructor |
        public EmailServerControl() {
            InitializeComponent();
            // The cast throws InvalidCastException if the factory returns something other than an
            // IEmailService for this key.
            _service = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            RefreshAll();
        }
        #endregion

        #region | Load on startup |
        internal void RefreshAll() {            
            emailServerGrid.DataSource = _service.FindAllEmailServers();
            emailServerGrid.DataBind();
            Utility.SetGlobalGridProperties(emailServerGrid);
            emailServerGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }
        #endregion
        
        #region | Actions |
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler) {
            emailServerGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler) {
            emailServerGrid.MouseDoubleClick += handler;
        }

        internal EmailServerVO GetSelectedEmailServer() {
            // Only the first row returned is read. The record is then fetched again from the
            // service by its id cell, so the caller gets a service object rather than grid cell
            // values.
            System.Collections.ArrayList selected = Utility.RowsSelecteds(emailServerGrid);
            if (selected.Count == 0) {
                return null;
            }            
            int id = Convert.ToInt32((((UltraGridRow)selected[0]).Cells["id"].Value));            
            return _service.FindEmailServerById(id);
        }        
        #endregion

        #region | Events |
        private void emailServerGrid_MouseDoubleClick(Object sender, MouseEventArgs e) {
            // Editing happens only on MainForm; elsewhere the double-click reaches just the
            // handlers added through AddMouseDoubleClickEvent.
            if (ParentForm is MainForm) {
                EmailServerVO server = GetSelectedEmailServer();
                if (server != null) {
                    EmailServerDialog dialog = new EmailServerDialog {
                        EmailServer = server
                    };
                    if (dialog.ShowDialog(this) == DialogResult.OK) {
                        // The server instance handed to the dialog is what gets saved, and only on
                        // OK; the grid is then rebound so the change shows.
                        _service.UpdateEmailServer(server);
                        RefreshAll();
                    }
                }
            }
        }        

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e) {
            // Batches all the Hidden changes so the grid redraws once, at EndUpdate.
            emailServerGrid.BeginUpdate();
            string textFilter = txtFilterRegisters.Text;
            // Blank or whitespace-only text unhides every row, which undoes any earlier filter.
            if (string.IsNullOrWhiteSpace(textFilter)) {
                emailServerGrid.Rows.ForEach(x => x.Hidden = false);
            } else {
                foreach (UltraGridRow row in emailServerGrid.Rows) {
                    // Case-insensitive substring test on the first, second and fifth cells: the
                    // row stays visible if any one of them contains the text. For example, the
                    // filter "Mail" keeps a row whose name is "mail01".
                    if ((!row.Cells[0].Text.ToLowerInvariant().Contains(textFilter.ToLowerInvariant())) &&
                    (!row.Cells[1].Text.ToLowerInvariant().Contains(textFilter.ToLowerInvariant())) &&
                    (!row.Cells[4].Text.ToLowerInvariant().Contains(textFilter.ToLowerInvariant()))) {
                        row.Hidden = true;
                    } else {
                        row.Hidden = false;
                    }
                }
            }
            emailServerGrid.EndUpdate();
        }
        #endregion

        #region | Windows Form Designer generated code |
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            Infragistics.Win.UltraWinGrid.UltraGridBand band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("address", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("coldbodysubjectid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("b2bbodysubjectid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PORT", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ENABLESSL", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PROTOCOL", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AUTHENTICATION", 3);
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            this.emailServerGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.emailServerGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            
            // 
            // emailServerGrid
            // 
            this.emailServerGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;            
            ultraGridColumn1.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            appearance1.TextHAlignAsString = "Right";
            ultraGridColumn1.Header.Appearance = appearance1;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 108;
            ultraGridColumn2.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            appearance2.TextHAlignAsString = "Left";
            ultraGridColumn2.Header.Appearance = appearance2;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 160;
            ultraGridColumn3.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn3.Header.Caption = "Endereço";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 182;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn6.Header.Caption = "Porta";
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.MaxWidth = 80;
            ultraGridColumn6.Width = 57;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn8.Width = 94;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 94;
            band0.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            this.emailServerGrid.DisplayLayout.BandsSerializer.Add(band0);
            this.emailServerGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.emailServerGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.emailServerGrid.DisplayLayout.NewColumnLoadStyle = Infragistics.Win.UltraWinGrid.NewColumnLoadStyle.Hide;
            this.emailServerGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.emailServerGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.emailServerGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.emailServerGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.emailServerGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.emailServerGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.emailServerGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.emailServerGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.emailServerGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.emailServerGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.emailServerGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.emailServerGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.emailServerGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.emailServerGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.emailServerGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.emailServerGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.emailServerGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.emailServerGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.emailServerGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.emailServerGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.emailServerGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.emailServerGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.emailServerGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.emailServerGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.emailServerGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.emailServerGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.emailServerGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.emailServerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailServerGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emailServerGrid.Location = new System.Drawing.Point(0, 0);
            this.emailServerGrid.Name = "emailServerGrid";
            this.emailServerGrid.Size = new System.Drawing.Size(509, 285);
            this.emailServerGrid.TabIndex = 4;
            this.emailServerGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.emailServerGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            //             
            appearance34.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance34;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtFilterRegisters.Location = new System.Drawing.Point(252, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome do servidor para filtrar os registros...";
            appearance32.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance32;
            this.txtFilterRegisters.Size = new System.Drawing.Size(254, 21);
            this.txtFilterRegisters.TabIndex = 15;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // EmailServerControl
            //             
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.emailServerGrid);
            this.Name = "EmailServerControl";
            this.Size = new System.Drawing.Size(509, 285);
            ((System.ComponentModel.ISupportInitialize)(this.emailServerGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

/*
 * User control that lists authentication records in a grid, filtered by a name typed in the text
 * box above it. The grid is bound to an in-memory DataTable that RefreshAll clears and refills
 * from the authentication service, on construction and on each filter change. Selected re-reads
 * the chosen record from the service by its id. Select and Delete patch or drop the selected grid
 * row in place, so outer code need not reload the list. Double-clicking a row on the main form
 * opens the edit dialog unless Okta authentication is enabled in the configuration.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.User
{
    public class AuthenticationControl : System.Windows.Forms.UserControl
    {
        private IAuthenticationService _service;
        private IConfigService _configService;

        private System.ComponentModel.IContainer components;
        private UltraGrid authenticationGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
        private System.Data.DataSet authenticationDataSet;
        /// <summary>
        /// Backing table for the grid's tbAuthentication band. RefreshAll fills its Id, Name and
        /// Kind columns, and Select overwrites them.
        /// </summary>
        private System.Data.DataTable dtAuthentication;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;

        public AuthenticationControl()
        {
            // Builds the grid and table first, since RefreshAll writes into them.
            InitializeComponent();

            _service = (IAuthenticationService) ConnectorMain.Instance.Factory.GetService(ServiceConst.Authentication);
            _configService = (IConfigService) ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);

            RefreshAll();
        }
        internal void RefreshAll()
        {
            dtAuthentication.Rows.Clear();

            var users = _service.FindAllAuthentication();

            if (users != null)
            {
                foreach (var authentication in users)
                {
                    // Case-insensitive substring match on Name, and an empty filter keeps every
                    // record. Example: filter "adm" keeps a record named "Admin Local".
                    if (string.IsNullOrEmpty(txtFilterRegisters.Text) ||
                        (authentication.Name).ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                        dtAuthentication.Rows.Add(new object[]
                        {
                            authentication.Id, authentication.Name, authentication.Kind.GetDescription()
                        });
                }
            }

            Utility.SetGlobalGridProperties(authenticationGrid);
            ConnectorMain.Instance.ShowMessage();
        }

        internal AuthenticationVO Selected()
        {
            var selectedRows = Utility.RowsSelecteds(authenticationGrid);

            if (selectedRows.Count == 0)
                return null;

            // Only the first selected row is used. The id cell is converted to int, and the record
            // is fetched fresh from the service rather than rebuilt from the grid cells.
            var id = Convert.ToInt32(((UltraGridRow) selectedRows[0]).Cells["id"].Value);

            return _service.FindAuthenticationById(id);
        }
        internal void Select(AuthenticationVO authentication)
        {
            authenticationGrid.BeginUpdate();
            try
            {
                // Assumes a row is selected. Its cells are updated directly, so the list is not
                // queried again.
                var row = authenticationGrid.Selected.Rows[0];

                row.Cells["Id"].Value = authentication.Id;
                row.Cells["Name"].Value = authentication.Name;
                row.Cells["Kind"].Value = authentication.Kind.GetDescription();
            }
            finally
            {
                // EndUpdate sits in finally so grid painting resumes even if a cell assignment
                // throws.
                authenticationGrid.EndUpdate();
            }
        }
        internal void Delete()
        {
            authenticationGrid.BeginUpdate();
            try
            {
                var row = authenticationGrid.Selected.Rows[0];

                // The neighbour is taken before the delete, preferring the next row and falling
                // back to the previous one. It becomes the active, selected row, so a following
                // command still has a target.
                var next = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);

                // Removes only the grid row, without the grid's confirmation prompt. Deleting the
                // stored record is left to the caller.
                row.Delete(false);

                if (next != null)
                {
                    authenticationGrid.ActiveRow = next;
                    authenticationGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                authenticationGrid.EndUpdate();
            }
        }

        #region Events
        private void authenticationGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // Double-click editing only applies when the control is hosted in MainForm, and
            // elsewhere the event is ignored.
            if (ParentForm is MainForm)
            {
                var authentication = Selected();

                if (authentication == null)
                {
                    Utility.ShowMessageBox("Nenhuma Autenticação selecionada. Selecione uma Autenticação antes de solicitar a edição", MessageEnum.Warning);
                    return;
                }

                if (!VerifyOkta())
                {
                    return;
                }

                var frmAuthentication = new AuthenticationDialog
                {
                    AuthenticationVO = authentication,
                };

                if (frmAuthentication.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // The same object handed to the dialog is saved, then written back into the
                    // selected row.
                    _service.UpdateAuthentication(authentication);
                    Select(authentication);
                    ConnectorMain.Instance.ShowMessage();
                }
            }
        }


        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // Each change queries the service again rather than filtering the rows already loaded.
            RefreshAll();
        }
        #endregion

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            authenticationGrid.AfterSelectChange += handler;
        }

        private bool VerifyOkta()
        {
            // A missing Okta config counts as disabled, so the action is allowed.
            var okta = _configService.GetConfig<ConfigOktaVO>(ParametersType.ParametersOkta);
            if (okta != null && okta.UseOkta)
            {
                Utility.ShowMessageBox("Não é possível realizar a ação pois a autenticação com OKTA está habilitada", MessageEnum.Warning);
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid edits, adds and deletes are switched off here, so records only change through the
        /// dialogs and the service. The Id column starts sorted ascending.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbAuthentication", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kind");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.authenticationGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.authenticationDataSet = new System.Data.DataSet();
            this.dtAuthentication = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.authenticationGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.authenticationDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAuthentication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // authenticationGrid
            // 
            this.authenticationGrid.DataMember = "tbAuthentication";
            this.authenticationGrid.DataSource = this.authenticationDataSet;
            this.authenticationGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 81;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 424;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 187;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.authenticationGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.authenticationGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.authenticationGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.authenticationGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.authenticationGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.authenticationGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.authenticationGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.authenticationGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.authenticationGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.authenticationGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.authenticationGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.authenticationGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.authenticationGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.authenticationGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.authenticationGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.authenticationGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.authenticationGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.authenticationGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.authenticationGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.authenticationGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.authenticationGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.authenticationGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.authenticationGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.authenticationGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.authenticationGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.authenticationGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.authenticationGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.authenticationGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.authenticationGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.authenticationGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.authenticationGrid.Location = new System.Drawing.Point(0, 0);
            this.authenticationGrid.Name = "authenticationGrid";
            this.authenticationGrid.Size = new System.Drawing.Size(713, 360);
            this.authenticationGrid.TabIndex = 3;
            this.authenticationGrid.Text = "ultraGrid1";
            this.authenticationGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.authenticationGrid_DoubleClickRow);
            // 
            // authenticationDataSet
            // 
            this.authenticationDataSet.DataSetName = "NewDataSet";
            this.authenticationDataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.dtAuthentication});
            // 
            // dtAuthentication
            // 
            this.dtAuthentication.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3});
            this.dtAuthentication.TableName = "tbAuthentication";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "Id";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "Name";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Tipo";
            this.dataColumn3.ColumnName = "Kind";
            // 
            // txtFilterRegisters
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance1;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegisters.Location = new System.Drawing.Point(255, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance2.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance2;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 13;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // AuthenticationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.authenticationGrid);
            this.Name = "AuthenticationControl";
            this.Size = new System.Drawing.Size(713, 360);
            ((System.ComponentModel.ISupportInitialize)(this.authenticationGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.authenticationDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAuthentication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}

/*
 * Shows a modal dialog that lists the database connections stored in configuration and lets the
 * user pick one. The constructor gets the config service and fills the grid through RefreshAll,
 * which reloads every stored connection whose name contains the filter text, ignoring case. Typing
 * in the filter box runs RefreshAll again. Clicking Select, or double-clicking the grid, rebuilds
 * a DataBaseConnectionVO from the chosen row's cells, stores it in Connection and closes the
 * dialog with OK. Connections created through ConnectionStringDialog are appended to the same
 * table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    public class SelectConnectionStringDialog : Form
    {
        /// <summary>
        /// RefreshAll reads the stored connections through this service, which the constructor
        /// assigns.
        /// </summary>
        private IConfigService _service;
        /// <summary>
        /// Written on each Select click, and null when no row was selected.
        /// </summary>
        private JalvaTec.eForms.VO.Connection.DataBaseConnectionVO _connection;

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton btnSelect;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnNewConnection;
        private System.Data.DataSet dsConfig;
        private System.Data.DataTable dtConnections;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private Infragistics.Win.UltraWinGrid.UltraGrid connectionsGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;

        /// <summary>
        /// Conexão selecionada pelo usuário (no formato DataBaseConnectionVO)
        /// </summary>
        public JalvaTec.eForms.VO.Connection.DataBaseConnectionVO Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public SelectConnectionStringDialog()
        {
            // This must run before RefreshAll, which uses the table, grid and filter box that it
            // creates.
            InitializeComponent();

            // The service must be assigned before RefreshAll reads through it.
            _service = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            RefreshAll();
            connectionsGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Atualiza grid de conexões
        /// </summary>
        internal void RefreshAll()
        {
            // Clearing first makes each refresh rebuild the list, so rows are not appended twice.
            dtConnections.Clear();

            // A null result leaves the grid empty.
            ConfigDataBaseConnectionsVO configConnections =
                this._service.GetConfig<ConfigDataBaseConnectionsVO>(ParametersType.ParametersConnectionString);

            if (configConnections != null)
            {
                foreach (DataBaseConnectionVO connection in configConnections.Connections)
                {
                    // This is a case-insensitive substring match. For example, the filter "prod"
                    // keeps "ERP-PROD" and "producao", and an empty filter keeps every connection.
                    if (string.IsNullOrEmpty(txtFilterRegisters.Text) || connection.Name.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                    {
                        // Values follow the table's column order: name, provider description,
                        // display string, extra info, then the full connection string in the
                        // hidden fifth column, which SelectedConnection reads back by index.
                        dtConnections.Rows.Add(
                            connection.Name,
                            connection.Provider.GetDescription(),
                            connection.ConnectionStringForVisualize,
                            connection.ExtraInformation,
                            connection.ConnectionString);
                    }
                }
            }

            Utility.SetGlobalGridProperties(connectionsGrid);
        }

        /// <summary>
        /// Pega a conexão selecionada na grid
        /// </summary>
        internal DataBaseConnectionVO SelectedConnection()
        {
            // Only the first selected row is used, and the grid allows a single row selection.
            System.Collections.ArrayList selecteds = Utility.RowsSelecteds(connectionsGrid);
            if (selecteds.Count == 0) return null;

            Infragistics.Win.UltraWinGrid.UltraGridRow row = (Infragistics.Win.UltraWinGrid.UltraGridRow)selecteds[0];
            if (row.Cells == null) return null;

            // Cells are read by position: 0 for the name, 1 for the provider text, 3 for the extra
            // info and 4 for the hidden full string. The display string in cell 2 is not read.
            DataBaseConnectionVO connection = new DataBaseConnectionVO
            {
                Name = row.Cells[0].Text,
                Provider = GetProvider(row.Cells[1].Text),
                ConnectionString = row.Cells[4].Text,
                ExtraInformation = row.Cells[3].Text
            };

            return connection;
        }

        /// <summary>
        /// Pega o provider a partir de uma string
        /// </summary>
        private DBProviders GetProvider(string provider)
        {
            // Maps the provider text shown in the grid back to the enum. Any text not listed here
            // falls back to SQLServer.
            switch (provider)
            {
                case "Sql Server": return DBProviders.SQLServer;
                case "Oracle": return DBProviders.Oracle;
                case "Informix": return DBProviders.Informix;
                case "DB2": return DBProviders.DB2;
                case "MySql": return DBProviders.MySql;
                case "Firebird": return DBProviders.Firebird;
            }
            return DBProviders.SQLServer;
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }

        /// <summary>
        /// Metodo para abrir a tela de nova conexão
        /// </summary>
        private void btnNewConnection_Click(object sender, EventArgs e)
        {
            // The table holds only rows that pass the current filter, so only those names are
            // collected, lowercased.
            List<string> connectionNames = new List<string>();

            foreach (System.Data.DataRow row in this.dtConnections.Rows)
            {
                connectionNames.Add(row[0].ToString().ToLower());
            }

            ConnectionStringDialog connectionDialog = new ConnectionStringDialog(true, connectionNames);
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                // A new connection whose name fails the active filter is not added, which keeps
                // the grid consistent with RefreshAll's filtering.
                if (!string.IsNullOrEmpty(txtFilterRegisters.Text) 
                    && !connectionDialog.Connection.Name.ToLower().Contains(txtFilterRegisters.Text.ToLower())) return;

                // Uses the same column order as RefreshAll, so that SelectedConnection's cell
                // indexes still apply.
                dtConnections.Rows.Add(
                    connectionDialog.Connection.Name,
                    connectionDialog.Connection.Provider.GetDescription(),
                    connectionDialog.Connection.ConnectionStringForVisualize,
                    connectionDialog.Connection.ExtraInformation,
                    connectionDialog.Connection.ConnectionString);
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Connection is overwritten even when nothing is selected, so it becomes null before
            // the message is shown.
            this._connection = this.SelectedConnection();
            if (this._connection == null)
            {
                Utility.ShowInformation("Por favor, selecione uma conexão.");
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void connectionsGrid_DoubleClick(object sender, EventArgs e)
        {
            // Routing through the Select button gives double-click the same empty-selection check
            // and dialog result.
            this.btnSelect.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five-column table that is bound to the grid through dsConfig. The grid column
        /// keys match the DataColumn names, and the fifth column is hidden so the full connection
        /// string stays with each row without being displayed.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtConnections", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sgbd");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("connectionString");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("extraInfo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("connectionStringOriginal");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectConnectionStringDialog));
            this.btnSelect = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnNewConnection = new Infragistics.Win.Misc.UltraButton();
            this.dsConfig = new System.Data.DataSet();
            this.dtConnections = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.connectionsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.Location = new System.Drawing.Point(734, 315);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "Selecionar";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(653, 315);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            // 
            // btnNewConnection
            // 
            this.btnNewConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewConnection.Location = new System.Drawing.Point(547, 315);
            this.btnNewConnection.Name = "btnNewConnection";
            this.btnNewConnection.Size = new System.Drawing.Size(100, 23);
            this.btnNewConnection.TabIndex = 3;
            this.btnNewConnection.Text = "Nova Conexão";
            this.btnNewConnection.Click += new System.EventHandler(this.btnNewConnection_Click);
            // 
            // dsConfig
            // 
            this.dsConfig.DataSetName = "dsConfig";
            this.dsConfig.Tables.AddRange(new System.Data.DataTable[] {
            this.dtConnections});
            // 
            // dtConnections
            // 
            this.dtConnections.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5});
            this.dtConnections.TableName = "dtConnections";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Nome";
            this.dataColumn1.ColumnName = "name";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "SGBD";
            this.dataColumn2.ColumnName = "sgbd";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Conexão";
            this.dataColumn3.ColumnName = "connectionString";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Outros Dados";
            this.dataColumn4.ColumnName = "extraInfo";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "connectionStringOriginal";
            // 
            // connectionsGrid
            // 
            this.connectionsGrid.DataMember = "dtConnections";
            this.connectionsGrid.DataSource = this.dsConfig;
            this.connectionsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance1.TextHAlignAsString = "Left";
            ultraGridColumn1.CellAppearance = appearance1;
            appearance2.TextHAlignAsString = "Left";
            ultraGridColumn1.Header.Appearance = appearance2;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 276;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 108;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 232;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 184;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn5.Width = 110;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            this.connectionsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.connectionsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.connectionsGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.connectionsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.connectionsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.connectionsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.connectionsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.connectionsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.connectionsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.connectionsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.connectionsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.connectionsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.connectionsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.connectionsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.connectionsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.connectionsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.connectionsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.connectionsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.connectionsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.connectionsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.connectionsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.connectionsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.connectionsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.connectionsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.connectionsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.connectionsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.connectionsGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.connectionsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.connectionsGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.connectionsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connectionsGrid.Location = new System.Drawing.Point(0, 0);
            this.connectionsGrid.Name = "connectionsGrid";
            this.connectionsGrid.Size = new System.Drawing.Size(821, 305);
            this.connectionsGrid.TabIndex = 14;
            this.connectionsGrid.Text = "ultraGrid1";
            this.connectionsGrid.DoubleClick += new System.EventHandler(this.connectionsGrid_DoubleClick);
            // 
            // txtFilterRegisters
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance3;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegisters.Location = new System.Drawing.Point(488, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da conexão para filtrar os registros...";
            appearance4.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance4;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 0;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // SelectConnectionStringDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 347);
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.connectionsGrid);
            this.Controls.Add(this.btnNewConnection);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectConnectionStringDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Selecione uma conexão com o banco de dados";
            ((System.ComponentModel.ISupportInitialize)(this.dsConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtConnections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

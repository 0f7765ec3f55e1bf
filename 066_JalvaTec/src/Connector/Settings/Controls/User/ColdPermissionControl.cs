/*
 * Lists cold output connections in a grid and lets the user double-click one to edit its
 * permission settings. RefreshAll rebuilds a private DataTable from the output connection service,
 * filtered by the text box, and binds it to the grid. Each row keeps the raw metadata XML in a
 * hidden column. The double-click handler reads that XML for the first selected row, opens
 * ColdPermissionDialog and writes the dialog's operator flag into the XML. It then saves the XML
 * through the service and puts it back into the grid cell. The selection methods are internal so a
 * data manager can run the same edit flow.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.Email.Controls.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.FormProvider;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Server;
using JalvaTec.Services.Business.User;
using JalvaTec.Util;
using JalvaTec.VO.Business.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public class ColdPermissionControl : System.Windows.Forms.UserControl
    {
        private JalvaTec.Services.Business.User.IUserService _userService;
        private JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outputConnService;
        private JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outConnService;
        /// <summary>
        /// Grid data source; its four column names must match the band columns declared in
        /// InitializeComponent so the designer captions, widths and hidden flag apply to them.
        /// </summary>
        private System.Data.DataTable _dataTable;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinGrid.UltraGrid permissionGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;

        public ColdPermissionControl()
        {
            // InitializeComponent must run first: RefreshAll reads txtFilterRegisters.Text and
            // binds permissionGrid, and both are null before it.
            InitializeComponent();
            _userService = (JalvaTec.Services.Business.User.IUserService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.User);
            _outputConnService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            _outConnService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            // The table must exist before RefreshAll, which clears and fills it.
            CreateDataTable();
            RefreshAll();
            permissionGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        private void CreateDataTable()
        {
            _dataTable = new DataTable();
            _dataTable.Columns.Add("ConnectionID", typeof(int));
            _dataTable.Columns.Add("ConnectionName", typeof(string));
            _dataTable.Columns.Add("MetadataName", typeof(string));
            _dataTable.Columns.Add("MetadataString", typeof(string));
        }

        internal void RefreshAll()
        {
            // Clear drops only the rows and keeps the column schema, so the same table and binding
            // are reused on every refresh.
            _dataTable.Clear();
            foreach (DataRow row in _outputConnService.FindAllColdConnections().Tables[0].Rows)
            {
                string connName = row["NAME"].ToString();
                // Case-insensitive substring match on the connection name, and an empty filter
                // keeps every row; for example, filter text "Nota" keeps a connection named "NF
                // NOTAS" because both sides lowercase to contain "nota".
                if (string.IsNullOrEmpty(txtFilterRegisters.Text) || connName.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                {
                    string metadataString = row["METADATAFILE"].ToString();

                    ColdMetadataVO metadata = new ColdMetadataVO();
                    // The metadata is parsed only to get its display name, while the raw string is
                    // stored as well so later edits start from the exact stored XML.
                    metadata.LoadFields(metadataString, false);


                    _dataTable.Rows.Add(Convert.ToInt32(row["ID"]), connName, metadata.name, metadataString);
                }
            }

            permissionGrid.DataSource = _dataTable;
        }

        /// <summary>
        /// Returns the ID of the first selected row, or 0 when no row is selected, and callers
        /// treat 0 as no selection; extended row selection allows several rows, but only the first
        /// one counts.
        /// </summary>
        internal int SelectedConnectionID()
        {
            SelectedRowsCollection selectedRows = this.permissionGrid.Selected.Rows;

            if (selectedRows == null || selectedRows.Count == 0)
            {
                return 0;
            }

            if (selectedRows[0].Cells == null)
            {
                return 0;
            }

            return Convert.ToInt32(selectedRows[0].Cells["ConnectionID"].Value);
        }

        /// <summary>
        /// Returns the hidden XML of the first selected row, or null when nothing is selected.
        /// </summary>
        internal string SelectedMetadataString()
        {
            SelectedRowsCollection selectedRows = this.permissionGrid.Selected.Rows;

            if (selectedRows == null || selectedRows.Count == 0)
            {
                return null;
            }

            return selectedRows[0].Cells["MetadataString"].Value.ToString();
        }

        /// <summary>
        /// Keeps the grid in step with what was saved without a full RefreshAll; with no selection
        /// it does nothing.
        /// </summary>
        internal void UpdateSelectedMetadataString(string xml)
        {
            SelectedRowsCollection selectedRows = this.permissionGrid.Selected.Rows;

            if (selectedRows == null || selectedRows.Count == 0)
            {
                return;
            }

            selectedRows[0].Cells["MetadataString"].Value = xml;
        }

        private void permissionGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int connectionID = SelectedConnectionID();
            // A result of 0 means no row is selected, and then the double-click does nothing.
            if (connectionID != 0)
            {
                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(this.SelectedMetadataString(), false);

                // The dialog is offered only when at least one field is marked Allowable;
                // otherwise a warning is shown and nothing is saved.
                if(metadata.fields.Any(x => x.Allowable == true))
                {
                    ColdPermissionDialog dialog = new ColdPermissionDialog(connectionID, metadata);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The XML is read again from the grid cell so the attribute is set on the
                        // stored document text.
                        string xmlDocument = SelectedMetadataString();
                        // The string is encoded to UTF-8 bytes and parsed from a memory stream.
                        XDocument doc = XDocument.Load(new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument)));

                        XElement metadataElement = doc.FindElement("metadata");
                        string parsbool2string = dialog.InvertUserPermissionLogicalOperator ? "True" : "False";
                        
                        // Overwrites the flag attribute of the metadata element, or adds it when absent.
                        metadataElement.SetAttributeValue("invertuserpermissionlogicaloperator", parsbool2string);
                        xmlDocument = doc.ToString();

                        // Persisting before updating the cell means that if the service call
                        // throws, the grid keeps the previous XML.
                        _outConnService.UpdateMetadata(metadata, xmlDocument);
                        UpdateSelectedMetadataString(xmlDocument);

                    }
                } else
                {
                    MessageBox.Show("Não será possível conceder permissão para essa Conexão Cold, pois não possui nenhum campo restritivo.", "Atenção!");
                }


            }
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // Each change of filter text reruns the full service query and rebuilds the table.
            RefreshAll();
        }

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.permissionGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ConnectionID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ConnectionName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MetadataName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MetadataString");
            Infragistics.Win.Appearance textBoxAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            ((System.ComponentModel.ISupportInitialize)(this.permissionGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // permissionGrid
            // 
            this.permissionGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.Caption = "ID Conexão Cold";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 140;
            ultraGridColumn2.Header.Caption = "Nome Conexão Cold";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 281;
            ultraGridColumn3.Header.Caption = "Nome Metadado";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.Always;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.permissionGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.permissionGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.permissionGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.permissionGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.permissionGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.permissionGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.permissionGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.permissionGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.permissionGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.permissionGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.permissionGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.permissionGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.permissionGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.permissionGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.permissionGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.permissionGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.permissionGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.permissionGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.permissionGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.permissionGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.permissionGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.permissionGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.permissionGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.permissionGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Free;
            this.permissionGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.permissionGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.permissionGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.permissionGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.permissionGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.permissionGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.permissionGrid.Location = new System.Drawing.Point(0, 0);
            this.permissionGrid.Name = "permissionGrid";
            this.permissionGrid.Size = new System.Drawing.Size(735, 408);
            this.permissionGrid.TabIndex = 4;
            this.permissionGrid.Text = "ultraGrid1";
            this.permissionGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.permissionGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            // 
            textBoxAppearance.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = textBoxAppearance;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatWithThickRoundedFocusBorders;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da conexão cold para filtrar os registros...";
            appearance8.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance8;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 19;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // ColdPermissionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.permissionGrid);
            this.Name = "ColdPermissionControl";
            this.Size = new System.Drawing.Size(735, 408);
            ((System.ComponentModel.ISupportInitialize)(this.permissionGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

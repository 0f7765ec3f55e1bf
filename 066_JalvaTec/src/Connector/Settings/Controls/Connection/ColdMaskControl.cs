/*
 * Lists the cold database connections returned by the output-connection service in a read-only
 * grid, sorted by name, and opens ColdMaskDialog for the row the user double-clicks. Each table
 * row carries the connection object itself in the hidden "item" column, which
 * GetSelectedConnection reads back, so no lookup by name is needed. RefreshAll rebuilds the table
 * after construction and again whenever the dialog closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main.Controls.Cte;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Configuration;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public class ColdMaskControl : UserControl
    {

        private IContainer components;
        private DataSet dsConnections;
        private DataTable dtConnections;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private UltraGrid coldGrid;
        private DataColumn dataColumn4;

        /// <summary>
        /// Resolved from the connector's service factory as the field initializers run, which is
        /// before the constructor body, so RefreshAll can already use it.
        /// </summary>
        IOutputConnectionService _service = ((IOutputConnectionService)((AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection));
        public ColdMaskControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because dtConnections is only created there.
            RefreshAll();
            coldGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Takes the first selected row and returns the object in its "item" cell, or null when no
        /// row is selected. Row selection is set to Single, so there is at most one row.
        /// </summary>
        internal DataBaseConnectionVO GetSelectedConnection()
        {
            ArrayList lstRowsSelected = new ArrayList(JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(coldGrid));

            if (lstRowsSelected.Count == 0)
                return null;

            UltraGridRow row = (UltraGridRow)lstRowsSelected[0];

            if (row.Cells == null)
                return null;

            return (DataBaseConnectionVO)row.Cells["item"].Value;
        }
        internal void RefreshAll()
        {
            // Sorting here fixes the display order: connections named "B" and "A" are added as A,
            // then B.
            var results = from connections in _service.FindAllColdDatabase()
                          orderby connections.Name
                          select connections;

            // Clearing first keeps a repeated refresh from doubling the rows.
            dtConnections.Rows.Clear();

            foreach (JalvaTec.eForms.VO.Connection.DataBaseConnectionVO connection in results)
            {
                // The values must follow the column order name, provider, connection, item; the
                // last one stores the connection object for GetSelectedConnection.
                dtConnections.Rows.Add(new object[]{connection.Name,
                                                                    connection.Provider.ToString(),
                                                                    connection.ConnectionStringForVisualize,                                                               
                                                                    connection
                                                        });
            }
        }

        private void coldGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            DataBaseConnectionVO mainColdDatabase =  GetSelectedConnection();

            if (mainColdDatabase != null)
            {
                ColdMaskDialog connectionColdDialog = new ColdMaskDialog();
                connectionColdDialog.Connection = mainColdDatabase;
             
                // Only an OK result reloads the list.
                if (connectionColdDialog.ShowDialog(this) == DialogResult.OK)
                {
                    RefreshAll();
                }
            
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtConnections", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("provider");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("connection");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("item");
            this.dsConnections = new System.Data.DataSet();
            this.dtConnections = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.coldGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dataColumn4 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dsConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coldGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dsConnections
            // 
            this.dsConnections.DataSetName = "dsConnections";
            this.dsConnections.Tables.AddRange(new System.Data.DataTable[] {
            this.dtConnections});
            // 
            // dtConnections
            // 
            this.dtConnections.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4});
            this.dtConnections.TableName = "dtConnections";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Banco de dados";
            this.dataColumn1.ColumnName = "name";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "SGBD";
            this.dataColumn2.ColumnName = "provider";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Conexão";
            this.dataColumn3.ColumnName = "connection";
            // 
            // coldGrid
            // 
            this.coldGrid.DataMember = "dtConnections";
            this.coldGrid.DataSource = this.dsConnections;
            this.coldGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 192;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 133;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 214;
            ultraGridColumn5.Header.VisiblePosition = 3;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn5.Width = 97;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn5});
            this.coldGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.coldGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.coldGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.coldGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.coldGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.coldGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.coldGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.coldGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.coldGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.coldGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.coldGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.coldGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.coldGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.coldGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.coldGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.coldGrid.Location = new System.Drawing.Point(0, 0);
            this.coldGrid.Name = "coldGrid";
            this.coldGrid.Size = new System.Drawing.Size(560, 376);
            this.coldGrid.TabIndex = 3;
            this.coldGrid.Text = "ultraGrid1";
            this.coldGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.coldGrid_MouseDoubleClick);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "item";
            this.dataColumn4.DataType = typeof(object);
            // 
            // ColdMaskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.coldGrid);
            this.Name = "ColdMaskControl";
            this.Size = new System.Drawing.Size(560, 376);
            ((System.ComponentModel.ISupportInitialize)(this.dsConnections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtConnections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coldGrid)).EndInit();
            this.ResumeLayout(false);

        }

    }

}

namespace JalvaTec.Connector.Settings.Controls.EEIntegration
{
    partial class IntegrationControl
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtDefault", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtDatabase", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegrationControl));
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.defaultEEGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsEEIntegration = new System.Data.DataSet();
            this.dtDefault = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dtDatabase = new System.Data.DataTable();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.databaseEEGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.expEEIntegration = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultEEGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEEIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDatabase)).BeginInit();
            this.ultraExplorerBarContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseEEGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expEEIntegration)).BeginInit();
            this.expEEIntegration.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.defaultEEGrid);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(506, 278);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            this.ultraExplorerBarContainerControl1.Visible = false;
            // 
            // defaultEEGrid
            // 
            this.defaultEEGrid.DataMember = "dtDefault";
            this.defaultEEGrid.DataSource = this.dsEEIntegration;
            this.defaultEEGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.defaultEEGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.defaultEEGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.defaultEEGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.defaultEEGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.defaultEEGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.defaultEEGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.defaultEEGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.defaultEEGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.defaultEEGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.defaultEEGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.defaultEEGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.defaultEEGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.defaultEEGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.defaultEEGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.defaultEEGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.defaultEEGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.defaultEEGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.defaultEEGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.defaultEEGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.defaultEEGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.defaultEEGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defaultEEGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultEEGrid.Location = new System.Drawing.Point(0, 0);
            this.defaultEEGrid.Name = "defaultEEGrid";
            this.defaultEEGrid.Size = new System.Drawing.Size(506, 278);
            this.defaultEEGrid.TabIndex = 1;
            this.defaultEEGrid.Text = "ultraGrid1";
            this.defaultEEGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.defaultEEGrid_MouseDoubleClick);
            // 
            // dsEEIntegration
            // 
            this.dsEEIntegration.DataSetName = "NewDataSet";
            this.dsEEIntegration.Tables.AddRange(new System.Data.DataTable[] {
            this.dtDefault,
            this.dtDatabase});
            // 
            // dtDefault
            // 
            this.dtDefault.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3});
            this.dtDefault.TableName = "dtDefault";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "name";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Tipo";
            this.dataColumn3.ColumnName = "type";
            // 
            // dtDatabase
            // 
            this.dtDatabase.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6});
            this.dtDatabase.TableName = "dtDatabase";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Id";
            this.dataColumn4.ColumnName = "id";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Nome";
            this.dataColumn5.ColumnName = "name";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Tipo";
            this.dataColumn6.ColumnName = "type";
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.databaseEEGrid);
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(506, 278);
            this.ultraExplorerBarContainerControl4.TabIndex = 3;
            // 
            // databaseEEGrid
            // 
            this.databaseEEGrid.DataMember = "dtDatabase";
            this.databaseEEGrid.DataSource = this.dsEEIntegration;
            this.databaseEEGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn4.Header.VisiblePosition = 0;
            ultraGridColumn5.Header.VisiblePosition = 1;
            ultraGridColumn6.Header.VisiblePosition = 2;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
            this.databaseEEGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.databaseEEGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.databaseEEGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.databaseEEGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.databaseEEGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.databaseEEGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.databaseEEGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.databaseEEGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.databaseEEGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.databaseEEGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.databaseEEGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.databaseEEGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.databaseEEGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.databaseEEGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.databaseEEGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.databaseEEGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.databaseEEGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.databaseEEGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.databaseEEGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.databaseEEGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseEEGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseEEGrid.Location = new System.Drawing.Point(0, 0);
            this.databaseEEGrid.Name = "databaseEEGrid";
            this.databaseEEGrid.Size = new System.Drawing.Size(506, 278);
            this.databaseEEGrid.TabIndex = 2;
            this.databaseEEGrid.Text = "ultraGrid1";
            this.databaseEEGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.databaseEEGrid_MouseDoubleClick);
            // 
            // expEEIntegration
            // 
            this.expEEIntegration.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.expEEIntegration.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.expEEIntegration.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Key = "default";
            ultraExplorerBarGroup1.Tag = "0";
            ultraExplorerBarGroup1.Text = "Integração baseada em arquivo";
            ultraExplorerBarGroup1.Visible = false;
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroup2.Key = "database";
            ultraExplorerBarGroup2.Tag = "1";
            ultraExplorerBarGroup2.Text = "Integração baseada em base de dados";
            ultraExplorerBarGroup2.Visible = false;
            this.expEEIntegration.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2});
            this.expEEIntegration.GroupSettings.AllowItemUncheck = Infragistics.Win.DefaultableBoolean.False;
            appearance1.Image = resources.GetObject("appearance1.Image");
            this.expEEIntegration.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance1;
            this.expEEIntegration.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.expEEIntegration.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expEEIntegration.Location = new System.Drawing.Point(0, 0);
            this.expEEIntegration.Name = "expEEIntegration";
            this.expEEIntegration.NavigationOverflowButtonAreaVisible = false;
            this.expEEIntegration.ShowDefaultContextMenu = false;
            this.expEEIntegration.Size = new System.Drawing.Size(508, 367);
            this.expEEIntegration.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expEEIntegration.TabIndex = 1;
            // 
            // IntegrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expEEIntegration);
            this.Name = "IntegrationControl";
            this.Size = new System.Drawing.Size(508, 367);
            this.VisibleChanged += new System.EventHandler(this.IntegrationControl_VisibleChanged);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.defaultEEGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEEIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDatabase)).EndInit();
            this.ultraExplorerBarContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.databaseEEGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expEEIntegration)).EndInit();
            this.expEEIntegration.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expEEIntegration;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinGrid.UltraGrid defaultEEGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private Infragistics.Win.UltraWinGrid.UltraGrid databaseEEGrid;
        private System.Data.DataSet dsEEIntegration;
        private System.Data.DataTable dtDefault;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataTable dtDatabase;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
    }
}

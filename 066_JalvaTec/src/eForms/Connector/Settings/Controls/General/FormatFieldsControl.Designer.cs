namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    partial class FormatFieldsControl
    {
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormatFieldsNFe", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormatFieldsCTe", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormatFieldsCTeOS", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormatFieldsMDFe", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatFieldsControl));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.gridFormatFieldsNFe = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsFormatFields = new System.Data.DataSet();
            this.dtFormatFieldsNFe = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dtFormatFieldsCTe = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dtFormatFieldsMDFe = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dtFormatFieldsCTeOS = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.gridFormatFieldsCTe = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.gridFormatFieldsCTeOS = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.gridFormatFieldsMDFe = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.expFormatFields = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFormatFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsCTeOS)).BeginInit();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsCTe)).BeginInit();
            this.ultraExplorerBarContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsCTeOS)).BeginInit();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expFormatFields)).BeginInit();
            this.expFormatFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.gridFormatFieldsNFe);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(634, 271);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            // 
            // gridFormatFieldsNFe
            // 
            this.gridFormatFieldsNFe.DataMember = "dtFormatFieldsNFe";
            this.gridFormatFieldsNFe.DataSource = this.dsFormatFields;
            this.gridFormatFieldsNFe.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 80;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 455;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.gridFormatFieldsNFe.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridFormatFieldsNFe.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsNFe.DisplayLayout.GroupByBox.Hidden = true;
            this.gridFormatFieldsNFe.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Default;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridFormatFieldsNFe.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsNFe.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridFormatFieldsNFe.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridFormatFieldsNFe.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridFormatFieldsNFe.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridFormatFieldsNFe.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridFormatFieldsNFe.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsNFe.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridFormatFieldsNFe.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsNFe.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridFormatFieldsNFe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormatFieldsNFe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridFormatFieldsNFe.Location = new System.Drawing.Point(0, 0);
            this.gridFormatFieldsNFe.Name = "gridFormatFieldsNFe";
            this.gridFormatFieldsNFe.Size = new System.Drawing.Size(634, 271);
            this.gridFormatFieldsNFe.TabIndex = 0;
            this.gridFormatFieldsNFe.Text = "ultraGrid1";
            this.gridFormatFieldsNFe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridFormatFieldsNFe_MouseDoubleClick);
            // 
            // dsFormatFields
            // 
            this.dsFormatFields.DataSetName = "NewDataSet";
            this.dsFormatFields.Tables.AddRange(new System.Data.DataTable[] {
            this.dtFormatFieldsNFe,
            this.dtFormatFieldsCTe,
            this.dtFormatFieldsMDFe,
            this.dtFormatFieldsCTeOS});
            // 
            // dtFormatFieldsNFe
            // 
            this.dtFormatFieldsNFe.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtFormatFieldsNFe.TableName = "dtFormatFieldsNFe";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "ID";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "Name";
            // 
            // dtFormatFieldsCTe
            // 
            this.dtFormatFieldsCTe.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtFormatFieldsCTe.TableName = "dtFormatFieldsCTe";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "ID";
            this.dataColumn3.DataType = typeof(long);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Nome";
            // 
            // dtFormatFieldsMDFe
            // 
            this.dtFormatFieldsMDFe.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6});
            this.dtFormatFieldsMDFe.TableName = "dtFormatFieldsMDFe";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "ID";
            this.dataColumn5.ColumnName = "ID";
            this.dataColumn5.DataType = typeof(long);
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Nome";
            this.dataColumn6.ColumnName = "Name";
            // 
            // dtFormatFieldsCTeOS
            // 
            this.dtFormatFieldsCTeOS.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8});
            this.dtFormatFieldsCTeOS.TableName = "dtFormatFieldsCTeOS";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "ID";
            this.dataColumn7.DataType = typeof(long);
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Nome";
            this.dataColumn8.ColumnName = "Nome";
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.gridFormatFieldsCTe);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(634, 271);
            this.ultraExplorerBarContainerControl5.TabIndex = 4;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // gridFormatFieldsCTe
            // 
            this.gridFormatFieldsCTe.DataMember = "dtFormatFieldsCTe";
            this.gridFormatFieldsCTe.DataSource = this.dsFormatFields;
            this.gridFormatFieldsCTe.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Width = 88;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.gridFormatFieldsCTe.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridFormatFieldsCTe.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTe.DisplayLayout.GroupByBox.Hidden = true;
            this.gridFormatFieldsCTe.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Default;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridFormatFieldsCTe.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTe.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridFormatFieldsCTe.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridFormatFieldsCTe.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridFormatFieldsCTe.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridFormatFieldsCTe.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridFormatFieldsCTe.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsCTe.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridFormatFieldsCTe.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsCTe.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridFormatFieldsCTe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormatFieldsCTe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridFormatFieldsCTe.Location = new System.Drawing.Point(0, 0);
            this.gridFormatFieldsCTe.Name = "gridFormatFieldsCTe";
            this.gridFormatFieldsCTe.Size = new System.Drawing.Size(634, 271);
            this.gridFormatFieldsCTe.TabIndex = 1;
            this.gridFormatFieldsCTe.Text = "ultraGrid1";
            this.gridFormatFieldsCTe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridFormatFieldsCTe_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Controls.Add(this.gridFormatFieldsCTeOS);
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(634, 271);
            this.ultraExplorerBarContainerControl3.TabIndex = 6;
            this.ultraExplorerBarContainerControl3.Visible = false;
            // 
            // gridFormatFieldsCTeOS
            // 
            this.gridFormatFieldsCTeOS.DataMember = "dtFormatFieldsCTeOS";
            this.gridFormatFieldsCTeOS.DataSource = this.dsFormatFields;
            this.gridFormatFieldsCTeOS.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Width = 88;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6});
            this.gridFormatFieldsCTeOS.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.gridFormatFieldsCTeOS.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTeOS.DisplayLayout.GroupByBox.Hidden = true;
            this.gridFormatFieldsCTeOS.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Default;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridFormatFieldsCTeOS.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsCTeOS.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridFormatFieldsCTeOS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormatFieldsCTeOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridFormatFieldsCTeOS.Location = new System.Drawing.Point(0, 0);
            this.gridFormatFieldsCTeOS.Name = "gridFormatFieldsCTeOS";
            this.gridFormatFieldsCTeOS.Size = new System.Drawing.Size(634, 271);
            this.gridFormatFieldsCTeOS.TabIndex = 2;
            this.gridFormatFieldsCTeOS.Text = "ultraGrid1";
            this.gridFormatFieldsCTeOS.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridFormatFieldsCTeOS_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.gridFormatFieldsMDFe);
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(634, 271);
            this.ultraExplorerBarContainerControl2.TabIndex = 5;
            this.ultraExplorerBarContainerControl2.Visible = false;
            // 
            // gridFormatFieldsMDFe
            // 
            this.gridFormatFieldsMDFe.DataMember = "dtFormatFieldsMDFe";
            this.gridFormatFieldsMDFe.DataSource = this.dsFormatFields;
            this.gridFormatFieldsMDFe.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.Width = 88;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn7,
            ultraGridColumn8});
            this.gridFormatFieldsMDFe.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.gridFormatFieldsMDFe.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsMDFe.DisplayLayout.GroupByBox.Hidden = true;
            this.gridFormatFieldsMDFe.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Default;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridFormatFieldsMDFe.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridFormatFieldsMDFe.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridFormatFieldsMDFe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormatFieldsMDFe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridFormatFieldsMDFe.Location = new System.Drawing.Point(0, 0);
            this.gridFormatFieldsMDFe.Name = "gridFormatFieldsMDFe";
            this.gridFormatFieldsMDFe.Size = new System.Drawing.Size(634, 271);
            this.gridFormatFieldsMDFe.TabIndex = 2;
            this.gridFormatFieldsMDFe.Text = "ultraGrid1";
            this.gridFormatFieldsMDFe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridFormatFieldsMDFe_MouseDoubleClick);
            // 
            // expFormatFields
            // 
            this.expFormatFields.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.expFormatFields.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.expFormatFields.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.expFormatFields.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.expFormatFields.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Key = "NFe";
            appearance1.Image = resources.GetObject("appearance1.Image");
            ultraExplorerBarGroup1.Settings.AppearancesSmall.Appearance = appearance1;
            ultraExplorerBarGroup1.Tag = ((short)(0));
            ultraExplorerBarGroup1.Text = "NFe";
            ultraExplorerBarGroup1.Visible = false;
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup2.Key = "CTe";
            ultraExplorerBarGroup2.Tag = "1";
            ultraExplorerBarGroup2.Text = "CTe";
            ultraExplorerBarGroup2.Visible = false;
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup3.Key = "CTeOS";
            ultraExplorerBarGroup3.Tag = "4";
            ultraExplorerBarGroup3.Text = "CTe OS";
            ultraExplorerBarGroup3.Visible = false;
            ultraExplorerBarGroup4.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroup4.Key = "MDFe";
            ultraExplorerBarGroup4.Tag = "3";
            ultraExplorerBarGroup4.Text = "MDFe";
            ultraExplorerBarGroup4.Visible = false;
            this.expFormatFields.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4});
            appearance2.Image = resources.GetObject("appearance2.Image");
            this.expFormatFields.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance2;
            this.expFormatFields.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.expFormatFields.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expFormatFields.Location = new System.Drawing.Point(0, 0);
            this.expFormatFields.Name = "expFormatFields";
            this.expFormatFields.NavigationOverflowButtonAreaVisible = false;
            this.expFormatFields.ShowDefaultContextMenu = false;
            this.expFormatFields.Size = new System.Drawing.Size(636, 412);
            this.expFormatFields.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expFormatFields.TabIndex = 2;
            this.expFormatFields.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // FormatFieldsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expFormatFields);
            this.Name = "FormatFieldsControl";
            this.Size = new System.Drawing.Size(636, 412);
            this.VisibleChanged += new System.EventHandler(this.FormatFieldsControl_VisibleChanged);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsNFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFormatFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsNFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsMDFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatFieldsCTeOS)).EndInit();
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsCTe)).EndInit();
            this.ultraExplorerBarContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsCTeOS)).EndInit();
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormatFieldsMDFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expFormatFields)).EndInit();
            this.expFormatFields.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expFormatFields;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridFormatFieldsNFe;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridFormatFieldsCTe;
        private System.Data.DataSet dsFormatFields;
        private System.Data.DataTable dtFormatFieldsNFe;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataTable dtFormatFieldsCTe;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridFormatFieldsMDFe;
        private System.Data.DataTable dtFormatFieldsMDFe;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataTable dtFormatFieldsCTeOS;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridFormatFieldsCTeOS;
    }
}

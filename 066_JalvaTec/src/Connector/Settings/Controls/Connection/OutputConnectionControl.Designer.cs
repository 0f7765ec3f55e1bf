using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle;
using JalvaTec.Mapper;
using System.ComponentModel;
using System.Data;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class OutputConnectionControl{

        #region Component Designer generated code

        private void InitializeComponent(){
            Appearance appearance1 = new Appearance();
            Appearance appearance22 = new Appearance();
            UltraGridBand ultraGridBand3 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("id");
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("name");
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn("webservicedll");
            UltraGridColumn ultraGridColumn4 = new UltraGridColumn("Band 4");
            UltraGridBand ultraGridBand4 = new UltraGridBand("Band 4", -1);
            UltraGridColumn ultraGridColumn5 = new UltraGridColumn("description");
            UltraGridColumn ultraGridColumn10 = new UltraGridColumn("webservice", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn ultraGridColumn6 = new UltraGridColumn("version");
            UltraGridColumn ultraGridColumn11 = new UltraGridColumn("id", 0);
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            UltraGridBand ultraGridBand5 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn12 = new UltraGridColumn("id");
            UltraGridColumn ultraGridColumn13 = new UltraGridColumn("name");
            UltraGridColumn ultraGridColumn14 = new UltraGridColumn("webservicedll");
            UltraGridColumn ultraGridColumn15 = new UltraGridColumn("Band 4");
            UltraGridBand ultraGridBand6 = new UltraGridBand("Band 4", -1);
            UltraGridColumn ultraGridColumn16 = new UltraGridColumn("description");
            UltraGridColumn ultraGridColumn17 = new UltraGridColumn("webservice");
            UltraGridColumn ultraGridColumn7 = new UltraGridColumn("version");
            UltraGridColumn ultraGridColumn18 = new UltraGridColumn("id", 0);
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance29 = new Appearance();
            Appearance appearance30 = new Appearance();
            UltraGridBand ultraGridBand7 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn19 = new UltraGridColumn("id");
            UltraGridColumn ultraGridColumn20 = new UltraGridColumn("name");
            UltraGridColumn ultraGridColumn21 = new UltraGridColumn("webservicedll");
            UltraGridColumn ultraGridColumn22 = new UltraGridColumn("Band 4");
            UltraGridBand ultraGridBand8 = new UltraGridBand("Band 4", -1);
            UltraGridColumn ultraGridColumn23 = new UltraGridColumn("description");
            UltraGridColumn ultraGridColumn24 = new UltraGridColumn("webservice");
            UltraGridColumn ultraGridColumn25 = new UltraGridColumn("version");
            UltraGridColumn ultraGridColumn19001 = new UltraGridColumn("id", 0);
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance31 = new Appearance();
            Appearance appearance32 = new Appearance();
            UltraGridBand ultraGridBand9 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn26 = new UltraGridColumn("id");
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            UltraGridColumn ultraGridColumn27 = new UltraGridColumn("name");
            Appearance appearance10 = new Appearance();
            UltraGridColumn ultraGridColumn28 = new UltraGridColumn("destaddress");
            Appearance appearance11 = new Appearance();
            UltraGridColumn ultraGridColumn29 = new UltraGridColumn("printdirect", 0);
            UltraGridColumn ultraGridColumn30 = new UltraGridColumn("localdirectory", 1);
            UltraGridColumn ultraGridColumn31 = new UltraGridColumn("MAXDOCUMENTSONLOT", 2);
            UltraGridColumn ultraGridColumn32 = new UltraGridColumn("LOTTIMEOUT", 3);
            UltraGridColumn ultraGridColumn33 = new UltraGridColumn("SORTDOCUMENTS", 4);
            UltraGridColumn ultraGridColumn34 = new UltraGridColumn("SORTKIND", 5);
            UltraGridBand ultraGridBand10 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn35 = new UltraGridColumn("id", -1, null, 0, SortIndicator.Ascending, false);
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            UltraGridColumn ultraGridColumn36 = new UltraGridColumn("name");
            Appearance appearance14 = new Appearance();
            UltraGridColumn ultraGridColumn37 = new UltraGridColumn("destaddress");
            Appearance appearance15 = new Appearance();
            UltraGridColumn ultraGridColumn38 = new UltraGridColumn("printername", 0);
            Appearance appearance16 = new Appearance();
            UltraGridBand ultraGridBand11 = new UltraGridBand("Band 0", -1);
            UltraGridColumn ultraGridColumn39 = new UltraGridColumn("id", -1, null, 0, SortIndicator.Ascending, false);
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            UltraGridColumn ultraGridColumn40 = new UltraGridColumn("name");
            Appearance appearance19 = new Appearance();
            UltraGridColumn ultraGridColumn41 = new UltraGridColumn("destaddress");
            Appearance appearance20 = new Appearance();
            UltraGridColumn ultraGridColumn42 = new UltraGridColumn("printername", 0);
            Appearance appearance21 = new Appearance();
            Appearance appearance19001 = new Appearance();
            Appearance appearance19002 = new Appearance();
            UltraGridBand ultraGridBand12 = new UltraGridBand("tbColdConnection", -1);
            UltraGridColumn ultraGridColumn43 = new UltraGridColumn("Id", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn ultraGridColumn44 = new UltraGridColumn("databaseconnection");
            Appearance appearance19003 = new Appearance();
            Appearance appearance19004 = new Appearance();
            UltraGridColumn ultraGridColumn45 = new UltraGridColumn("webserviceaddress");
            Appearance appearance19005 = new Appearance();
            Appearance appearance19006 = new Appearance();
            UltraGridColumn ultraGridColumn46 = new UltraGridColumn("formid");
            UltraGridColumn ultraGridColumn47 = new UltraGridColumn("tablename");
            UltraGridColumn ultraGridColumn48 = new UltraGridColumn("compiled");
            UltraGridColumn ultraGridColumn49 = new UltraGridColumn("metadatafield");
            UltraGridColumn ultraGridColumn50 = new UltraGridColumn("providerkind");
            UltraGridColumn ultraGridColumn51 = new UltraGridColumn("name");
            UltraGridBand ultraGridBand13 = new UltraGridBand("tbWayConnection", -1);
            UltraGridColumn ultraGridColumn52 = new UltraGridColumn("id");
            UltraGridColumn ultraGridColumn53 = new UltraGridColumn("name");
            UltraGridBand ultraGridBand14 = new UltraGridBand("tbFileConnection", -1);
            UltraGridColumn ultraGridColumn54 = new UltraGridColumn("ID");
            UltraGridColumn ultraGridColumn55 = new UltraGridColumn("NAME");
            UltraGridBand ultraGridBand15 = new UltraGridBand("tbDatabaseConnection", -1);
            UltraGridColumn ultraGridColumn56 = new UltraGridColumn("ID");
            UltraGridColumn ultraGridColumn57 = new UltraGridColumn("NAME");
            UltraGridColumn ultraGridColumn58 = new UltraGridColumn("TABLENAME");
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupNfe = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupCte = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupMdfe = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupForms = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupDps = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupFps = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupCold = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupWay = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupFile = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroupDatabase = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersNFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.nfeGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersCTe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cteGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.mdfeGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersForms = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.formsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.dpsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.fpsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersCold = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.coldGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsConnections = new DataSet();
            this.tbColdConnection = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.dataColumn3 = new DataColumn();
            this.dataColumn4 = new DataColumn();
            this.dataColumn5 = new DataColumn();
            this.dataColumn6 = new DataColumn();
            this.dataColumn7 = new DataColumn();
            this.dataColumn8 = new DataColumn();
            this.dataColumn9 = new DataColumn();
            this.tbWayConnection = new DataTable();
            this.dtWayId = new DataColumn();
            this.dtWayName = new DataColumn();
            this.dataTable1 = new DataTable();
            this.dataColumn10 = new DataColumn();
            this.dataColumn11 = new DataColumn();
            this.dataTable2 = new DataTable();
            this.dataColumn12 = new DataColumn();
            this.dataColumn13 = new DataColumn();
            this.dataColumn15 = new DataColumn();
            this.ultraExplorerBarContainerControl6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.wayGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.fileGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.databaseGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.expOutput = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.grid1 = new Grid();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            ((ISupportInitialize)(this.txtFilterRegistersNFe)).BeginInit();
            ((ISupportInitialize)(this.nfeGrid)).BeginInit();
            this.ultraExplorerBarContainerControl7.SuspendLayout();
            ((ISupportInitialize)(this.txtFilterRegistersCTe)).BeginInit();
            ((ISupportInitialize)(this.cteGrid)).BeginInit();
            this.ultraExplorerBarContainerControl10.SuspendLayout();
            ((ISupportInitialize)(this.txtFilterRegistersMDFe)).BeginInit();
            ((ISupportInitialize)(this.mdfeGrid)).BeginInit();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            ((ISupportInitialize)(this.txtFilterRegistersForms)).BeginInit();
            ((ISupportInitialize)(this.formsGrid)).BeginInit();
            this.ultraExplorerBarContainerControl4.SuspendLayout();
            ((ISupportInitialize)(this.dpsGrid)).BeginInit();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            ((ISupportInitialize)(this.fpsGrid)).BeginInit();
            this.ultraExplorerBarContainerControl3.SuspendLayout();
            ((ISupportInitialize)(this.txtFilterRegistersCold)).BeginInit();
            ((ISupportInitialize)(this.coldGrid)).BeginInit();
            ((ISupportInitialize)(this.dsConnections)).BeginInit();
            ((ISupportInitialize)(this.tbColdConnection)).BeginInit();
            ((ISupportInitialize)(this.tbWayConnection)).BeginInit();
            ((ISupportInitialize)(this.dataTable1)).BeginInit();
            ((ISupportInitialize)(this.dataTable2)).BeginInit();
            this.ultraExplorerBarContainerControl6.SuspendLayout();
            ((ISupportInitialize)(this.wayGrid)).BeginInit();
            this.ultraExplorerBarContainerControl8.SuspendLayout();
            ((ISupportInitialize)(this.fileGrid)).BeginInit();
            this.ultraExplorerBarContainerControl9.SuspendLayout();
            ((ISupportInitialize)(this.databaseGrid)).BeginInit();
            ((ISupportInitialize)(this.expOutput)).BeginInit();
            this.expOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.txtFilterRegistersNFe);
            this.ultraExplorerBarContainerControl1.Controls.Add(this.nfeGrid);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            this.ultraExplorerBarContainerControl1.Visible = false;
            // 
            // txtFilterRegistersNFe
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersNFe.Appearance = appearance1;
            this.txtFilterRegistersNFe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersNFe.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersNFe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersNFe.Name = "txtFilterRegistersNFe";
            this.txtFilterRegistersNFe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance22.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersNFe.NullTextAppearance = appearance22;
            this.txtFilterRegistersNFe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersNFe.TabIndex = 8;
            this.txtFilterRegistersNFe.ValueChanged += new System.EventHandler(this.txtFilterRegistersNFe_ValueChanged);
            // 
            // nfeGrid
            // 
            this.nfeGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.CellActivation = Activation.NoEdit;
            ultraGridColumn1.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.CellActivation = Activation.NoEdit;
            ultraGridColumn2.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 389;
            ultraGridColumn3.CellActivation = Activation.NoEdit;
            ultraGridColumn3.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn3.Header.Caption = "Dll WebService";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridColumn5.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn5.CellActivation = Activation.NoEdit;
            ultraGridColumn5.ColSpan = ((short)(2));
            ultraGridColumn5.Header.Caption = "Descrição";
            ultraGridColumn5.Header.VisiblePosition = 1;
            ultraGridColumn5.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(100, 18);
            ultraGridColumn5.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(99, 24);
            ultraGridColumn10.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn10.CellActivation = Activation.NoEdit;
            ultraGridColumn10.Header.Caption = "WebService";
            ultraGridColumn10.Header.VisiblePosition = 2;
            ultraGridColumn10.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(390, 18);
            ultraGridColumn10.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(389, 24);
            ultraGridColumn10.Width = 413;
            ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn6.CellActivation = Activation.NoEdit;
            ultraGridColumn6.Header.Caption = "Versão cabeçalho";
            ultraGridColumn6.Header.VisiblePosition = 3;
            ultraGridColumn6.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(115, 18);
            ultraGridColumn6.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(114, 24);
            ultraGridColumn11.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn11.CellActivation = Activation.NoEdit;
            appearance2.TextHAlignAsString = "Right";
            ultraGridColumn11.CellAppearance = appearance2;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn11.Header.Appearance = appearance3;
            ultraGridColumn11.Header.Caption = "Id";
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn11.Hidden = true;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn10,
            ultraGridColumn6,
            ultraGridColumn11});
            this.nfeGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.nfeGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);


            this.nfeGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.nfeGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.nfeGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.nfeGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.nfeGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.nfeGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.nfeGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.nfeGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.nfeGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.nfeGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.nfeGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.nfeGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.nfeGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.nfeGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.nfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.nfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.nfeGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.nfeGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.nfeGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.nfeGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.nfeGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.nfeGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.nfeGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.nfeGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.nfeGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.nfeGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.nfeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfeGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nfeGrid.Location = new System.Drawing.Point(0, 0);
            this.nfeGrid.Name = "nfeGrid";
            this.nfeGrid.Size = new System.Drawing.Size(616, 183);
            this.nfeGrid.TabIndex = 3;
            this.nfeGrid.Text = "ultraGrid1";
            this.nfeGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.nfeGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl7
            // 
            this.ultraExplorerBarContainerControl7.Controls.Add(this.txtFilterRegistersCTe);
            this.ultraExplorerBarContainerControl7.Controls.Add(this.cteGrid);
            this.ultraExplorerBarContainerControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl7.Name = "ultraExplorerBarContainerControl7";
            this.ultraExplorerBarContainerControl7.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl7.TabIndex = 6;
            this.ultraExplorerBarContainerControl7.Visible = false;
            // 
            // txtFilterRegistersCTe
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCTe.Appearance = appearance4;
            this.txtFilterRegistersCTe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCTe.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersCTe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersCTe.Name = "txtFilterRegistersCTe";
            this.txtFilterRegistersCTe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance29.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersCTe.NullTextAppearance = appearance29;
            this.txtFilterRegistersCTe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersCTe.TabIndex = 9;
            this.txtFilterRegistersCTe.ValueChanged += new System.EventHandler(this.txtFilterRegistersCTe_ValueChanged);
            // 
            // cteGrid
            // 
            this.cteGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn12.CellActivation = Activation.NoEdit;
            ultraGridColumn12.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn12.Header.Caption = "Id";
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn13.CellActivation = Activation.NoEdit;
            ultraGridColumn13.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn13.Header.Caption = "Nome";
            ultraGridColumn13.Header.VisiblePosition = 1;
            ultraGridColumn13.Width = 389;
            ultraGridColumn14.CellActivation = Activation.NoEdit;
            ultraGridColumn14.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn14.Header.Caption = "Dll WebService";
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn15.Header.VisiblePosition = 3;
            ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15});
            ultraGridColumn16.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn16.CellActivation = Activation.NoEdit;
            ultraGridColumn16.ColSpan = ((short)(2));
            ultraGridColumn16.Header.Caption = "Descrição";
            ultraGridColumn16.Header.VisiblePosition = 1;
            ultraGridColumn16.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(100, 18);
            ultraGridColumn16.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(99, 24);
            ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn17.CellActivation = Activation.NoEdit;
            ultraGridColumn17.Header.Caption = "WebService";
            ultraGridColumn17.Header.VisiblePosition = 2;
            ultraGridColumn17.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(390, 18);
            ultraGridColumn17.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(389, 24);
            ultraGridColumn17.Width = 389;
            ultraGridColumn7.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn7.CellActivation = Activation.NoEdit;
            ultraGridColumn7.Header.Caption = "Versão cabeçalho";
            ultraGridColumn7.Header.VisiblePosition = 3;
            ultraGridColumn7.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(115, 18);
            ultraGridColumn7.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(114, 24);
            ultraGridColumn18.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn18.CellActivation = Activation.NoEdit;
            appearance5.TextHAlignAsString = "Right";
            ultraGridColumn18.CellAppearance = appearance5;
            appearance30.TextHAlignAsString = "Right";
            ultraGridColumn18.Header.Appearance = appearance30;
            ultraGridColumn18.Header.Caption = "Id";
            ultraGridColumn18.Header.VisiblePosition = 0;
            ultraGridColumn18.Hidden = true;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn7,
            ultraGridColumn18});
            this.cteGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
            this.cteGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.cteGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.cteGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.cteGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.cteGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.cteGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.cteGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.cteGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.cteGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.cteGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.cteGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.cteGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.cteGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cteGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cteGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cteGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cteGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cteGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cteGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.cteGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cteGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.cteGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.cteGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.cteGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.cteGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cteGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cteGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cteGrid.Location = new System.Drawing.Point(0, 0);
            this.cteGrid.Name = "cteGrid";
            this.cteGrid.Size = new System.Drawing.Size(616, 183);
            this.cteGrid.TabIndex = 4;
            this.cteGrid.Text = "ultraGrid1";
            this.cteGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cteGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl10
            // 
            this.ultraExplorerBarContainerControl10.Controls.Add(this.txtFilterRegistersMDFe);
            this.ultraExplorerBarContainerControl10.Controls.Add(this.mdfeGrid);
            this.ultraExplorerBarContainerControl10.Controls.Add(this.grid1);
            this.ultraExplorerBarContainerControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl10.Name = "ultraExplorerBarContainerControl10";
            this.ultraExplorerBarContainerControl10.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl10.TabIndex = 9;
            this.ultraExplorerBarContainerControl10.Visible = false;
            // 
            // txtFilterRegistersMDFe
            // 
            appearance6.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersMDFe.Appearance = appearance6;
            this.txtFilterRegistersMDFe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersMDFe.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersMDFe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersMDFe.Name = "txtFilterRegistersMDFe";
            this.txtFilterRegistersMDFe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance31.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersMDFe.NullTextAppearance = appearance31;
            this.txtFilterRegistersMDFe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersMDFe.TabIndex = 11;
            this.txtFilterRegistersMDFe.ValueChanged += new System.EventHandler(this.txtFilterRegistersMDFe_ValueChanged);
            // 
            // mdfeGrid
            // 
            this.mdfeGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn19.CellActivation = Activation.NoEdit;
            ultraGridColumn19.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn19.Header.Caption = "Id";
            ultraGridColumn19.Header.VisiblePosition = 0;
            ultraGridColumn20.CellActivation = Activation.NoEdit;
            ultraGridColumn20.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn20.Header.Caption = "Nome";
            ultraGridColumn20.Header.VisiblePosition = 1;
            ultraGridColumn20.Width = 389;
            ultraGridColumn21.CellActivation = Activation.NoEdit;
            ultraGridColumn21.CellClickAction = CellClickAction.RowSelect;
            ultraGridColumn21.Header.Caption = "Dll WebService";
            ultraGridColumn21.Header.VisiblePosition = 2;
            ultraGridColumn22.Header.VisiblePosition = 3;
            ultraGridBand7.Columns.AddRange(new object[] {
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22});
            ultraGridColumn23.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn23.CellActivation = Activation.NoEdit;
            ultraGridColumn23.ColSpan = ((short)(2));
            ultraGridColumn23.Header.Caption = "Descrição";
            ultraGridColumn23.Header.VisiblePosition = 1;
            ultraGridColumn23.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(100, 18);
            ultraGridColumn23.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(99, 24);
            ultraGridColumn24.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn24.CellActivation = Activation.NoEdit;
            ultraGridColumn24.Header.Caption = "WebService";
            ultraGridColumn24.Header.VisiblePosition = 2;
            ultraGridColumn24.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(390, 18);
            ultraGridColumn24.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(389, 24);
            ultraGridColumn24.Width = 389;
            ultraGridColumn25.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn25.CellActivation = Activation.NoEdit;
            ultraGridColumn25.Header.Caption = "Versão cabeçalho";
            ultraGridColumn25.Header.VisiblePosition = 3;
            ultraGridColumn25.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(115, 18);
            ultraGridColumn25.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(114, 24);
            ultraGridColumn19001.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn19001.CellActivation = Activation.NoEdit;
            appearance7.TextHAlignAsString = "Right";
            ultraGridColumn19001.CellAppearance = appearance7;
            appearance32.TextHAlignAsString = "Right";
            ultraGridColumn19001.Header.Appearance = appearance32;
            ultraGridColumn19001.Header.Caption = "Id";
            ultraGridColumn19001.Header.VisiblePosition = 0;
            ultraGridColumn19001.Hidden = true;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn19001});
            this.mdfeGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand7);
            this.mdfeGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.mdfeGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.mdfeGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.mdfeGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mdfeGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mdfeGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.mdfeGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.mdfeGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.mdfeGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.mdfeGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.mdfeGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.mdfeGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.mdfeGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.mdfeGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.mdfeGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.mdfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.mdfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.mdfeGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.mdfeGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.mdfeGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mdfeGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.mdfeGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.mdfeGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.mdfeGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.mdfeGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.mdfeGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.mdfeGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.mdfeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mdfeGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mdfeGrid.Location = new System.Drawing.Point(0, 0);
            this.mdfeGrid.Name = "mdfeGrid";
            this.mdfeGrid.Size = new System.Drawing.Size(616, 183);
            this.mdfeGrid.TabIndex = 10;
            this.mdfeGrid.Text = "c";
            this.mdfeGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mdfeGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.txtFilterRegistersForms);
            this.ultraExplorerBarContainerControl2.Controls.Add(this.formsGrid);
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl2.TabIndex = 1;
            this.ultraExplorerBarContainerControl2.Visible = false;
            // 
            // txtFilterRegistersForms
            // 
            appearance8.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersForms.Appearance = appearance8;
            this.txtFilterRegistersForms.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersForms.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersForms.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersForms.Name = "txtFilterRegistersForms";
            this.txtFilterRegistersForms.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance9.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersForms.NullTextAppearance = appearance9;
            this.txtFilterRegistersForms.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersForms.TabIndex = 10;
            this.txtFilterRegistersForms.ValueChanged += new System.EventHandler(this.txtFilterRegistersForms_ValueChanged);
            // 
            // formsGrid
            // 
            this.formsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn26.CellActivation = Activation.NoEdit;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn26.CellAppearance = appearance10;
            appearance11.TextHAlignAsString = "Right";
            ultraGridColumn26.Header.Appearance = appearance11;
            ultraGridColumn26.Header.Caption = "Id";
            ultraGridColumn26.Header.VisiblePosition = 0;
            ultraGridColumn27.CellActivation = Activation.NoEdit;
            appearance12.TextHAlignAsString = "Left";
            ultraGridColumn27.Header.Appearance = appearance12;
            ultraGridColumn27.Header.Caption = "Nome";
            ultraGridColumn27.Header.VisiblePosition = 1;
            ultraGridColumn28.CellActivation = Activation.NoEdit;
            appearance13.TextHAlignAsString = "Left";
            ultraGridColumn28.Header.Appearance = appearance13;
            ultraGridColumn28.Header.Caption = "Endereço destino";
            ultraGridColumn28.Header.VisiblePosition = 2;
            ultraGridColumn29.Header.VisiblePosition = 3;
            ultraGridColumn29.Hidden = true;
            ultraGridColumn30.Header.VisiblePosition = 4;
            ultraGridColumn30.Hidden = true;
            ultraGridColumn31.Header.VisiblePosition = 5;
            ultraGridColumn31.Hidden = true;
            ultraGridColumn32.Header.VisiblePosition = 6;
            ultraGridColumn32.Hidden = true;
            ultraGridColumn33.Header.VisiblePosition = 7;
            ultraGridColumn33.Hidden = true;
            ultraGridColumn34.Header.VisiblePosition = 8;
            ultraGridColumn34.Hidden = true;
            ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34});
            this.formsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
            this.formsGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.formsGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.formsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.formsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.formsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.formsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.formsGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.formsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.formsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.formsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.formsGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.formsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.formsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.formsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.formsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.formsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.formsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.formsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.formsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.formsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.formsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.formsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.formsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.formsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.formsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.formsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.formsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.formsGrid.Location = new System.Drawing.Point(0, 0);
            this.formsGrid.Name = "formsGrid";
            this.formsGrid.Size = new System.Drawing.Size(616, 183);
            this.formsGrid.TabIndex = 0;
            this.formsGrid.Text = "ultraGrid1";
            this.formsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.formsGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.dpsGrid);
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl4.TabIndex = 3;
            this.ultraExplorerBarContainerControl4.Visible = false;
            // 
            // dpsGrid
            // 
            this.dpsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn35.CellActivation = Activation.NoEdit;
            appearance25.TextHAlignAsString = "Right";
            ultraGridColumn35.CellAppearance = appearance25;
            appearance14.TextHAlignAsString = "Right";
            ultraGridColumn35.Header.Appearance = appearance14;
            ultraGridColumn35.Header.Caption = "Id";
            ultraGridColumn35.Header.VisiblePosition = 0;
            ultraGridColumn36.CellActivation = Activation.NoEdit;
            appearance15.TextHAlignAsString = "Left";
            ultraGridColumn36.Header.Appearance = appearance15;
            ultraGridColumn36.Header.Caption = "Nome";
            ultraGridColumn36.Header.VisiblePosition = 1;
            ultraGridColumn37.CellActivation = Activation.NoEdit;
            appearance16.TextHAlignAsString = "Left";
            ultraGridColumn37.Header.Appearance = appearance16;
            ultraGridColumn37.Header.Caption = "Endereço destino";
            ultraGridColumn37.Header.VisiblePosition = 2;
            appearance26.TextHAlignAsString = "Left";
            ultraGridColumn38.Header.Appearance = appearance26;
            ultraGridColumn38.Header.Caption = "Nome da Impressora";
            ultraGridColumn38.Header.VisiblePosition = 3;
            ultraGridBand10.Columns.AddRange(new object[] {
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38});
            this.dpsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand10);
            this.dpsGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.dpsGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.dpsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dpsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dpsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dpsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.dpsGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.dpsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.dpsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.dpsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.dpsGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.dpsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dpsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dpsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.dpsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dpsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dpsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.dpsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.dpsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.dpsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.dpsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.dpsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dpsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dpsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dpsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dpsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dpsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dpsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpsGrid.Location = new System.Drawing.Point(0, 0);
            this.dpsGrid.Name = "dpsGrid";
            this.dpsGrid.Size = new System.Drawing.Size(616, 183);
            this.dpsGrid.TabIndex = 1;
            this.dpsGrid.Text = "ultraGrid1";
            this.dpsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dpsGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.fpsGrid);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl5.TabIndex = 4;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // fpsGrid
            // 
            this.fpsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn39.CellActivation = Activation.NoEdit;
            appearance17.TextHAlignAsString = "Right";
            ultraGridColumn39.CellAppearance = appearance17;
            appearance18.TextHAlignAsString = "Right";
            ultraGridColumn39.Header.Appearance = appearance18;
            ultraGridColumn39.Header.Caption = "Id";
            ultraGridColumn39.Header.VisiblePosition = 0;
            ultraGridColumn40.CellActivation = Activation.NoEdit;
            appearance19.TextHAlignAsString = "Left";
            ultraGridColumn40.Header.Appearance = appearance19;
            ultraGridColumn40.Header.Caption = "Nome";
            ultraGridColumn40.Header.VisiblePosition = 1;
            ultraGridColumn41.CellActivation = Activation.NoEdit;
            appearance20.TextHAlignAsString = "Left";
            ultraGridColumn41.Header.Appearance = appearance20;
            ultraGridColumn41.Header.Caption = "Endereço destino";
            ultraGridColumn41.Header.VisiblePosition = 2;
            appearance21.TextHAlignAsString = "Left";
            ultraGridColumn42.Header.Appearance = appearance21;
            ultraGridColumn42.Header.Caption = "Nome da Impressora";
            ultraGridColumn42.Header.VisiblePosition = 3;
            ultraGridBand11.Columns.AddRange(new object[] {
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42});
            this.fpsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand11);
            this.fpsGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.fpsGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.fpsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.fpsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.fpsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.fpsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.fpsGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.fpsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.fpsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.fpsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.fpsGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.fpsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.fpsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.fpsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.fpsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.fpsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.fpsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.fpsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.fpsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.fpsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.fpsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.fpsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.fpsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fpsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.fpsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fpsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.fpsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fpsGrid.Location = new System.Drawing.Point(0, 0);
            this.fpsGrid.Name = "fpsGrid";
            this.fpsGrid.Size = new System.Drawing.Size(616, 183);
            this.fpsGrid.TabIndex = 2;
            this.fpsGrid.Text = "ultraGrid1";
            this.fpsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.fpsGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Controls.Add(this.txtFilterRegistersCold);
            this.ultraExplorerBarContainerControl3.Controls.Add(this.coldGrid);
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl3.TabIndex = 2;
            this.ultraExplorerBarContainerControl3.Visible = false;
            // 
            // txtFilterRegistersCold
            // 
            appearance19001.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCold.Appearance = appearance19001;
            this.txtFilterRegistersCold.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCold.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersCold.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersCold.Name = "txtFilterRegistersCold";
            this.txtFilterRegistersCold.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance19002.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersCold.NullTextAppearance = appearance19002;
            this.txtFilterRegistersCold.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersCold.TabIndex = 11;
            this.txtFilterRegistersCold.ValueChanged += new System.EventHandler(this.txtFilterRegistersCold_ValueChanged);
            // 
            // coldGrid
            // 
            this.coldGrid.DataMember = "tbColdConnection";
            this.coldGrid.DataSource = this.dsConnections;
            this.coldGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn43.Header.VisiblePosition = 0;
            ultraGridColumn44.CellActivation = Activation.NoEdit;
            appearance19003.TextHAlignAsString = "Left";
            ultraGridColumn44.CellAppearance = appearance19003;
            appearance19004.TextHAlignAsString = "Left";
            ultraGridColumn44.Header.Appearance = appearance19004;
            ultraGridColumn44.Header.VisiblePosition = 3;
            ultraGridColumn44.PadChar = '*';
            ultraGridColumn45.CellActivation = Activation.NoEdit;
            appearance19005.TextHAlignAsString = "Left";
            ultraGridColumn45.CellAppearance = appearance19005;
            appearance19006.TextHAlignAsString = "Left";
            ultraGridColumn45.Header.Appearance = appearance19006;
            ultraGridColumn45.Header.Caption = "Endereço do Web Service";
            ultraGridColumn45.Header.VisiblePosition = 4;
            ultraGridColumn46.Header.Caption = "FormID";
            ultraGridColumn46.Header.VisiblePosition = 5;
            ultraGridColumn46.Hidden = true;
            ultraGridColumn47.Header.VisiblePosition = 1;
            ultraGridColumn47.Hidden = true;
            ultraGridColumn48.Header.VisiblePosition = 7;
            ultraGridColumn48.Hidden = true;
            ultraGridColumn49.ButtonDisplayStyle = ButtonDisplayStyle.OnCellActivate;
            ultraGridColumn49.Header.VisiblePosition = 6;
            ultraGridColumn50.Header.VisiblePosition = 8;
            ultraGridColumn50.Hidden = true;
            ultraGridColumn51.Header.VisiblePosition = 2;
            ultraGridBand12.Columns.AddRange(new object[] {
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51});
            this.coldGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand12);
            this.coldGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.coldGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.coldGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.coldGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.coldGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.coldGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.coldGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.coldGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.coldGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.coldGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.coldGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.coldGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.coldGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.coldGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.coldGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.coldGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.coldGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.coldGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.coldGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.coldGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.coldGrid.Location = new System.Drawing.Point(0, 0);
            this.coldGrid.Name = "coldGrid";
            this.coldGrid.Size = new System.Drawing.Size(616, 183);
            this.coldGrid.TabIndex = 0;
            this.coldGrid.Text = "ultraGrid1";
            this.coldGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.coldGrid_MouseDoubleClick);
            // 
            // dsConnections
            // 
            this.dsConnections.DataSetName = "dsConnections";
            this.dsConnections.Tables.AddRange(new DataTable[] {
            this.tbColdConnection,
            this.tbWayConnection,
            this.dataTable1,
            this.dataTable2});
            // 
            // tbColdConnection
            // 
            this.tbColdConnection.Columns.AddRange(new DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9});
            this.tbColdConnection.TableName = "tbColdConnection";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Id";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Conexão c/ banco";
            this.dataColumn2.ColumnName = "databaseconnection";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Endereço Web Service";
            this.dataColumn3.ColumnName = "webserviceaddress";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "formid";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Nome da tabela";
            this.dataColumn5.ColumnName = "tablename";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Compilado ?";
            this.dataColumn6.ColumnName = "compiled";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Metadata";
            this.dataColumn7.ColumnName = "metadatafield";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Kind";
            this.dataColumn8.ColumnName = "providerkind";
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Nome";
            this.dataColumn9.ColumnName = "name";
            // 
            // tbWayConnection
            // 
            this.tbWayConnection.Columns.AddRange(new DataColumn[] {
            this.dtWayId,
            this.dtWayName});
            this.tbWayConnection.TableName = "tbWayConnection";
            // 
            // dtWayId
            // 
            this.dtWayId.Caption = "Id";
            this.dtWayId.ColumnName = "id";
            this.dtWayId.DataType = typeof(long);
            // 
            // dtWayName
            // 
            this.dtWayName.Caption = "Nome";
            this.dtWayName.ColumnName = "name";
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new DataColumn[] {
            this.dataColumn10,
            this.dataColumn11});
            this.dataTable1.TableName = "tbFileConnection";
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Id";
            this.dataColumn10.ColumnName = "ID";
            this.dataColumn10.DataType = typeof(long);
            // 
            // dataColumn11
            // 
            this.dataColumn11.Caption = "NOME";
            this.dataColumn11.ColumnName = "NAME";
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new DataColumn[] {
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn15});
            this.dataTable2.TableName = "tbDatabaseConnection";
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Id";
            this.dataColumn12.ColumnName = "ID";
            this.dataColumn12.DataType = typeof(long);
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Nome";
            this.dataColumn13.ColumnName = "NAME";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "Tabela";
            this.dataColumn15.ColumnName = "TABLENAME";
            // 
            // ultraExplorerBarContainerControl6
            // 
            this.ultraExplorerBarContainerControl6.Controls.Add(this.wayGrid);
            this.ultraExplorerBarContainerControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl6.Name = "ultraExplorerBarContainerControl6";
            this.ultraExplorerBarContainerControl6.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl6.TabIndex = 5;
            this.ultraExplorerBarContainerControl6.Visible = false;
            // 
            // wayGrid
            // 
            this.wayGrid.DataMember = "tbWayConnection";
            this.wayGrid.DataSource = this.dsConnections;
            this.wayGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn52.Header.VisiblePosition = 0;
            ultraGridColumn53.Header.VisiblePosition = 1;
            ultraGridBand13.Columns.AddRange(new object[] {
            ultraGridColumn52,
            ultraGridColumn53});
            this.wayGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand13);
            this.wayGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.wayGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.wayGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.wayGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.wayGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.wayGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.wayGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.wayGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.wayGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.wayGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.wayGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.wayGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.wayGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.wayGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.wayGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.wayGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.wayGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.wayGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.wayGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.wayGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.wayGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.wayGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.wayGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.wayGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.wayGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.wayGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.wayGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wayGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wayGrid.Location = new System.Drawing.Point(0, 0);
            this.wayGrid.Name = "wayGrid";
            this.wayGrid.Size = new System.Drawing.Size(616, 183);
            this.wayGrid.TabIndex = 3;
            this.wayGrid.Text = "ultraGrid1";
            this.wayGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.wayGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl8
            // 
            this.ultraExplorerBarContainerControl8.Controls.Add(this.fileGrid);
            this.ultraExplorerBarContainerControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl8.Name = "ultraExplorerBarContainerControl8";
            this.ultraExplorerBarContainerControl8.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl8.TabIndex = 7;
            this.ultraExplorerBarContainerControl8.Visible = false;
            // 
            // fileGrid
            // 
            this.fileGrid.DataMember = "tbFileConnection";
            this.fileGrid.DataSource = this.dsConnections;
            this.fileGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn54.Header.VisiblePosition = 0;
            ultraGridColumn55.Header.VisiblePosition = 1;
            ultraGridBand14.Columns.AddRange(new object[] {
            ultraGridColumn54,
            ultraGridColumn55});
            this.fileGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand14);
            this.fileGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.fileGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.fileGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.fileGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.fileGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.fileGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.fileGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.fileGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.fileGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.fileGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.fileGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.fileGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.fileGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.fileGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.fileGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.fileGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.fileGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.fileGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.fileGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.fileGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.fileGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.fileGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.fileGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fileGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.fileGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fileGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.fileGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileGrid.Location = new System.Drawing.Point(0, 0);
            this.fileGrid.Name = "fileGrid";
            this.fileGrid.Size = new System.Drawing.Size(616, 183);
            this.fileGrid.TabIndex = 4;
            this.fileGrid.Text = "ultraGrid1";
            this.fileGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.fileGrid_MouseDoubleClick);
            // 
            // ultraExplorerBarContainerControl9
            // 
            this.ultraExplorerBarContainerControl9.Controls.Add(this.databaseGrid);
            this.ultraExplorerBarContainerControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl9.Name = "ultraExplorerBarContainerControl9";
            this.ultraExplorerBarContainerControl9.Size = new System.Drawing.Size(616, 183);
            this.ultraExplorerBarContainerControl9.TabIndex = 8;
            this.ultraExplorerBarContainerControl9.Visible = false;
            // 
            // databaseGrid
            // 
            this.databaseGrid.DataMember = "tbDatabaseConnection";
            this.databaseGrid.DataSource = this.dsConnections;
            this.databaseGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn56.Header.VisiblePosition = 0;
            ultraGridColumn57.Header.VisiblePosition = 1;
            ultraGridColumn58.Header.VisiblePosition = 2;
            ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58});
            this.databaseGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
            this.databaseGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.databaseGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.databaseGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.databaseGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.databaseGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.databaseGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.databaseGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.True;
            this.databaseGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.databaseGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.databaseGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.databaseGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.databaseGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.databaseGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.databaseGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.databaseGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.databaseGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.databaseGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.databaseGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.databaseGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.databaseGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.databaseGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.databaseGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.databaseGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.databaseGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.databaseGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.databaseGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.databaseGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseGrid.Location = new System.Drawing.Point(0, 0);
            this.databaseGrid.Name = "databaseGrid";
            this.databaseGrid.Size = new System.Drawing.Size(616, 183);
            this.databaseGrid.TabIndex = 4;
            this.databaseGrid.Text = "ultraGrid1";
            this.databaseGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.databaseGrid_MouseDoubleClick);
            // 
            // expOutput
            // 
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl6);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl7);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl8);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl9);
            this.expOutput.Controls.Add(this.ultraExplorerBarContainerControl10);
            this.expOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroupNfe.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroupNfe.Key = "nfe";
            ultraExplorerBarGroupNfe.Tag = ((short)(1));
            ultraExplorerBarGroupNfe.Text = "Conexões da NFe";
            ultraExplorerBarGroupNfe.Visible = false;
            ultraExplorerBarGroupCte.Container = this.ultraExplorerBarContainerControl7;
            ultraExplorerBarGroupCte.Key = "cte";
            ultraExplorerBarGroupCte.Tag = "5";
            ultraExplorerBarGroupCte.Text = "Conexões do CTe";
            ultraExplorerBarGroupCte.Visible = false;
            ultraExplorerBarGroupMdfe.Container = this.ultraExplorerBarContainerControl10;
            ultraExplorerBarGroupMdfe.Key = "mdfe";
            ultraExplorerBarGroupMdfe.Tag = "14";
            ultraExplorerBarGroupMdfe.Text = "Conexões de MDFe";
            ultraExplorerBarGroupMdfe.Visible = false;
            ultraExplorerBarGroupForms.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroupForms.Key = "forms";
            ultraExplorerBarGroupForms.Tag = ((short)(0));
            ultraExplorerBarGroupForms.Text = "Conexões do Forms";
            ultraExplorerBarGroupForms.Visible = false;
            ultraExplorerBarGroupDps.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroupDps.Key = "dps";
            ultraExplorerBarGroupDps.Tag = "2";
            ultraExplorerBarGroupDps.Text = "Conexões do DPS";
            ultraExplorerBarGroupDps.Visible = false;
            ultraExplorerBarGroupFps.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroupFps.Key = "fps";
            ultraExplorerBarGroupFps.Tag = "3";
            ultraExplorerBarGroupFps.Text = "Conexões do FPS";
            ultraExplorerBarGroupFps.Visible = false;
            ultraExplorerBarGroupCold.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroupCold.Key = "cold";
            ultraExplorerBarGroupCold.Tag = ((short)(4));
            ultraExplorerBarGroupCold.Text = "Conexões do Cold";
            ultraExplorerBarGroupCold.Visible = false;
            ultraExplorerBarGroupWay.Container = this.ultraExplorerBarContainerControl6;
            ultraExplorerBarGroupWay.Key = "waycontrol";
            ultraExplorerBarGroupWay.Tag = ((short)(6));
            ultraExplorerBarGroupWay.Text = "Conexões de Impressão Controlada";
            ultraExplorerBarGroupFile.Container = this.ultraExplorerBarContainerControl8;
            ultraExplorerBarGroupFile.Key = "file";
            ultraExplorerBarGroupFile.Tag = ((short)(7));
            ultraExplorerBarGroupFile.Text = "Conexões baseadas em arquivos";
            ultraExplorerBarGroupFile.Visible = false;
            ultraExplorerBarGroupDatabase.Container = this.ultraExplorerBarContainerControl9;
            ultraExplorerBarGroupDatabase.Key = "database";
            ultraExplorerBarGroupDatabase.Tag = ((short)(8));
            ultraExplorerBarGroupDatabase.Text = "Conexões baseadas em banco de dados";
            this.expOutput.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroupNfe,
            ultraExplorerBarGroupCte,
            ultraExplorerBarGroupMdfe,
            ultraExplorerBarGroupForms,
            ultraExplorerBarGroupDps,
            ultraExplorerBarGroupFps,
            ultraExplorerBarGroupCold,
            ultraExplorerBarGroupWay,
            ultraExplorerBarGroupFile,
            ultraExplorerBarGroupDatabase});
            this.expOutput.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.expOutput.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expOutput.Location = new System.Drawing.Point(0, 0);
            this.expOutput.Name = "expOutput";
            this.expOutput.NavigationOverflowButtonAreaVisible = false;
            this.expOutput.ShowDefaultContextMenu = false;
            this.expOutput.Size = new System.Drawing.Size(618, 478);
            this.expOutput.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expOutput.TabIndex = 0;
            this.expOutput.Tag = "";
            this.expOutput.UseOsThemes = DefaultableBoolean.False;
            this.expOutput.ActiveGroupChanged += new Infragistics.Win.UltraWinExplorerBar.ActiveGroupChangedEventHandler(this.expOutput_ActiveGroupChanged);
            // 
            // grid1
            // 
            this.grid1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid1.Location = new System.Drawing.Point(0, 0);
            this.grid1.Name = "grid1";
            this.grid1.Size = new System.Drawing.Size(0, 0);
            this.grid1.TabIndex = 0;
            // 
            // OutputConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expOutput);
            this.Name = "OutputConnectionControl";
            this.Size = new System.Drawing.Size(618, 478);
            this.VisibleChanged += new System.EventHandler(this.OutputConnectionControl_VisibleChanged);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            this.ultraExplorerBarContainerControl1.PerformLayout();
            ((ISupportInitialize)(this.txtFilterRegistersNFe)).EndInit();
            ((ISupportInitialize)(this.nfeGrid)).EndInit();
            this.ultraExplorerBarContainerControl7.ResumeLayout(false);
            this.ultraExplorerBarContainerControl7.PerformLayout();
            ((ISupportInitialize)(this.txtFilterRegistersCTe)).EndInit();
            ((ISupportInitialize)(this.cteGrid)).EndInit();
            this.ultraExplorerBarContainerControl10.ResumeLayout(false);
            this.ultraExplorerBarContainerControl10.PerformLayout();
            ((ISupportInitialize)(this.txtFilterRegistersMDFe)).EndInit();
            ((ISupportInitialize)(this.mdfeGrid)).EndInit();
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            this.ultraExplorerBarContainerControl2.PerformLayout();
            ((ISupportInitialize)(this.txtFilterRegistersForms)).EndInit();
            ((ISupportInitialize)(this.formsGrid)).EndInit();
            this.ultraExplorerBarContainerControl4.ResumeLayout(false);
            ((ISupportInitialize)(this.dpsGrid)).EndInit();
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            ((ISupportInitialize)(this.fpsGrid)).EndInit();
            this.ultraExplorerBarContainerControl3.ResumeLayout(false);
            this.ultraExplorerBarContainerControl3.PerformLayout();
            ((ISupportInitialize)(this.txtFilterRegistersCold)).EndInit();
            ((ISupportInitialize)(this.coldGrid)).EndInit();
            ((ISupportInitialize)(this.dsConnections)).EndInit();
            ((ISupportInitialize)(this.tbColdConnection)).EndInit();
            ((ISupportInitialize)(this.tbWayConnection)).EndInit();
            ((ISupportInitialize)(this.dataTable1)).EndInit();
            ((ISupportInitialize)(this.dataTable2)).EndInit();
            this.ultraExplorerBarContainerControl6.ResumeLayout(false);
            ((ISupportInitialize)(this.wayGrid)).EndInit();
            this.ultraExplorerBarContainerControl8.ResumeLayout(false);
            ((ISupportInitialize)(this.fileGrid)).EndInit();
            this.ultraExplorerBarContainerControl9.ResumeLayout(false);
            ((ISupportInitialize)(this.databaseGrid)).EndInit();
            ((ISupportInitialize)(this.expOutput)).EndInit();
            this.expOutput.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Variables

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinGrid.UltraGrid nfeGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid formsGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private Infragistics.Win.UltraWinGrid.UltraGrid dpsGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid fpsGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid coldGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
        private Infragistics.Win.UltraWinGrid.UltraGrid wayGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl7;
        private Infragistics.Win.UltraWinGrid.UltraGrid cteGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl8;
        private Infragistics.Win.UltraWinGrid.UltraGrid fileGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl9;
        private Infragistics.Win.UltraWinGrid.UltraGrid databaseGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl10;
        private Infragistics.Win.UltraWinGrid.UltraGrid mdfeGrid;
        private Grid grid1;

        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersForms;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersCold;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersNFe;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersCTe;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersMDFe;

        private System.Data.DataSet dsConnections;
        private System.Data.DataTable tbColdConnection;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataTable tbWayConnection;
        private System.Data.DataColumn dtWayId;
        private System.Data.DataColumn dtWayName;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataTable dataTable2;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn15;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expOutput;

        #endregion
    }
}

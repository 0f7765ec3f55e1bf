namespace JalvaTec.Connector.Settings.Controls.Document
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinGrid;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using Appearance = Infragistics.Win.Appearance;

    public partial class ExtractDocumentControl : UserControl
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            Appearance appearance = new Appearance();
            UltraGridBand band = new UltraGridBand("tbInvalidDocument", -1);
            UltraGridColumn column = new UltraGridColumn("FILTERID");
            UltraGridColumn column2 = new UltraGridColumn("PROCESSID");
            UltraGridColumn column3 = new UltraGridColumn("FILENAME");
            UltraGridColumn column4 = new UltraGridColumn("FILTERMESSAGE");
            UltraGridColumn column5 = new UltraGridColumn("FILTERDATE");
            UltraGridColumn column6 = new UltraGridColumn("JOBID");
            UltraGridColumn column7 = new UltraGridColumn("JOBNAME", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn column8 = new UltraGridColumn("Select");
            UltraGridColumn column9 = new UltraGridColumn("Série");
            UltraGridColumn column10 = new UltraGridColumn("Nº Documento");
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractDocumentControl));
            Appearance appearance13 = new Appearance();
            UltraGridBand band2 = new UltraGridBand("tbProcessedDocs", -1);
            UltraGridColumn column11 = new UltraGridColumn("processid");
            UltraGridColumn column12 = new UltraGridColumn("jobid");
            UltraGridColumn column13 = new UltraGridColumn("jobname");
            UltraGridColumn column14 = new UltraGridColumn("processfilename");
            UltraGridColumn column15 = new UltraGridColumn("startdate", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn column16 = new UltraGridColumn("documentlegacy");
            UltraGridColumn column17 = new UltraGridColumn("Select", 0);
            Appearance appearance14 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();
            Appearance appearance22 = new Appearance();
            Appearance appearance23 = new Appearance();
            Appearance appearance24 = new Appearance();
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            Appearance appearance27 = new Appearance();
            Appearance appearance28 = new Appearance();
            Infragistics.Win.ValueListItem valueListItem = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Appearance appearance29 = new Appearance();
            Appearance appearance30 = new Appearance();
            UltraGridBand band3 = new UltraGridBand("Table1", -1);
            UltraGridColumn column18 = new UltraGridColumn("Select");
            UltraGridColumn column19 = new UltraGridColumn("LOTID");
            UltraGridColumn column20 = new UltraGridColumn("CREATEDATE", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn column21 = new UltraGridColumn("reception");
            UltraGridColumn column22 = new UltraGridColumn("jobid");
            Appearance appearance31 = new Appearance();
            Appearance appearance32 = new Appearance();
            Appearance appearance33 = new Appearance();
            Appearance appearance34 = new Appearance();
            Appearance appearance35 = new Appearance();
            Appearance appearance36 = new Appearance();
            Appearance appearance37 = new Appearance();
            Appearance appearance38 = new Appearance();
            Appearance appearance39 = new Appearance();
            Appearance appearance40 = new Appearance();
            Appearance appearance41 = new Appearance();
            System.Windows.Forms.ListViewGroup listViewGroup = new System.Windows.Forms.ListViewGroup("Documentos neste lote", System.Windows.Forms.HorizontalAlignment.Left);
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridInvalidDocuments = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsDocument = new DataSet();
            this.tbInvalidDocument = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.dataColumn3 = new DataColumn();
            this.dataColumn4 = new DataColumn();
            this.dataColumn5 = new DataColumn();
            this.dataColumn6 = new DataColumn();
            this.dataColumn7 = new DataColumn();
            this.dataColumn8 = new DataColumn();
            this.dataColumn32 = new DataColumn();
            this.dataColumn33 = new DataColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStripInv = new System.Windows.Forms.ToolStrip();
            this.btnCheckAllInv = new System.Windows.Forms.ToolStripButton();
            this.btnUnCheckAllInv = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteInv = new System.Windows.Forms.ToolStripButton();
            this.btnExtractInv = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbDateEndDocInv = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmbDateStartDocInv = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmbInvalidJob = new System.Windows.Forms.ComboBox();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSearchInv = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.processedGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsProcessed = new DataSet();
            this.tbProcessedDocs = new DataTable();
            this.processid = new DataColumn();
            this.jobid = new DataColumn();
            this.jobname = new DataColumn();
            this.filename = new DataColumn();
            this.startdate = new DataColumn();
            this.document = new DataColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.toolStripProc = new System.Windows.Forms.ToolStrip();
            this.btnCheckAllProc = new System.Windows.Forms.ToolStripButton();
            this.btnUnCheckAllProc = new System.Windows.Forms.ToolStripButton();
            this.btnExtractProc = new System.Windows.Forms.ToolStripButton();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbDateEndProc = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmbDateStartProc = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
            this.txtJobs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectJobs = new Infragistics.Win.Misc.UltraButton();
            this.txtSerie = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtDocumentKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNrDoc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.label2 = new Label();
            this.label1 = new Label();
            this.osCompression = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.txtFileName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSearchProc = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lotGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCreatedLots = new DataSet();
            this.dataTable4 = new DataTable();
            this.dataColumn27 = new DataColumn();
            this.dataColumn28 = new DataColumn();
            this.dataColumn29 = new DataColumn();
            this.dataColumn30 = new DataColumn();
            this.dataColumn31 = new DataColumn();
            this.detailsList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label5 = new Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.toolStripLot = new System.Windows.Forms.ToolStrip();
            this.btnCheckAllLot = new System.Windows.Forms.ToolStripButton();
            this.btnUnCheckAllLot = new System.Windows.Forms.ToolStripButton();
            this.btnExtractLot = new System.Windows.Forms.ToolStripButton();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbDateStartLot = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtLotID = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbJob = new System.Windows.Forms.ComboBox();
            this.label6 = new Label();
            this.label4 = new Label();
            this.txtLotContent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSearchLot = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.gridEntryDocuments = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsEntryDocuments = new DataSet();
            this.tbEntryDocuments = new DataTable();
            this.dataColumn9 = new DataColumn();
            this.dataColumn10 = new DataColumn();
            this.dataColumn11 = new DataColumn();
            this.dataColumn12 = new DataColumn();
            this.dataColumn17 = new DataColumn();
            this.dataColumn18 = new DataColumn();
            this.panel8 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnCheckAllEntry = new System.Windows.Forms.ToolStripButton();
            this.btnUncheckAllEntry = new System.Windows.Forms.ToolStripButton();
            this.btnExtractEntry = new System.Windows.Forms.ToolStripButton();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbDateEndEntry = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmbDateStartEntry = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.txtEntryJobs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectEntryJobs = new Infragistics.Win.Misc.UltraButton();
            this.txtSerieEntry = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtDocumentKeyEntry = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNrDocEntry = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.label11 = new Label();
            this.txtFileNameEntry = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSearchEntry = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.gridInvalidEntry = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsInvalidEntry = new DataSet();
            this.dataTable1 = new DataTable();
            this.dataColumn13 = new DataColumn();
            this.dataColumn14 = new DataColumn();
            this.dataColumn15 = new DataColumn();
            this.dataColumn16 = new DataColumn();
            this.dataColumn19 = new DataColumn();
            this.panel12 = new System.Windows.Forms.Panel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnCheckAllInvEntry = new System.Windows.Forms.ToolStripButton();
            this.btnUncheckAllInvEntry = new System.Windows.Forms.ToolStripButton();
            this.btnExtractInvEntry = new System.Windows.Forms.ToolStripButton();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbDateEndEntryInv = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmbDateStartEntryInv = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmbInvEntryJobs = new System.Windows.Forms.ComboBox();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSearchInvEntry = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox11 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.eventGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsEventGrid = new DataSet();
            this.dataTable3 = new DataTable();
            this.dataColumn24 = new DataColumn();
            this.dataColumn25 = new DataColumn();
            this.dataColumn26 = new DataColumn();
            this.lotEventGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsLotEventGrid = new DataSet();
            this.dataTable2 = new DataTable();
            this.dataColumn20 = new DataColumn();
            this.dataColumn21 = new DataColumn();
            this.dataColumn22 = new DataColumn();
            this.dataColumn23 = new DataColumn();
            this.label10 = new Label();
            this.panel14 = new System.Windows.Forms.Panel();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.btnCheckAllLotEvent = new System.Windows.Forms.ToolStripButton();
            this.btnUnCheckAllLotEvent = new System.Windows.Forms.ToolStripButton();
            this.btnExtractLotEvent = new System.Windows.Forms.ToolStripButton();
            this.ultraGroupBox12 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbDateStartLotEvent = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtLotEventID = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbJobEvent = new System.Windows.Forms.ComboBox();
            this.label12 = new Label();
            this.label13 = new Label();
            this.txtLotEventContent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSearchLotEvent = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.directoryDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.bgWorker = new BackgroundWorker();
            this.label3 = new Label();
            this.label7 = new Label();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraCalendarCombo1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraCalendarCombo2 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.label8 = new Label();
            this.label9 = new Label();
            this.ultraOptionSet2 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraCalendarCombo3 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraCalendarCombo4 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panel10 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.bgWorkerEvent = new BackgroundWorker();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInvalidDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInvalidDocument)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStripInv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateEndDocInv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStartDocInv)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.processedGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProcessed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProcessedDocs)).BeginInit();
            this.panel4.SuspendLayout();
            this.toolStripProc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateEndProc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStartProc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocumentKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNrDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osCompression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCreatedLots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).BeginInit();
            this.panel6.SuspendLayout();
            this.toolStripLot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStartLot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotContent)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
            this.ultraGroupBox8.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEntryDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntryDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEntryDocuments)).BeginInit();
            this.panel8.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateEndEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStartEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEntryJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerieEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocumentKeyEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNrDocEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileNameEntry)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).BeginInit();
            this.ultraGroupBox10.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInvalidEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsInvalidEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.panel12.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateEndEntryInv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStartEntryInv)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).BeginInit();
            this.ultraGroupBox11.SuspendLayout();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEventGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lotEventGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLotEventGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            this.panel14.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).BeginInit();
            this.ultraGroupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStartLotEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotEventID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotEventContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCalendarCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCalendarCombo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCalendarCombo3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCalendarCombo4)).BeginInit();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.panel10.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox2);
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(2, 21);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(841, 647);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox2.Controls.Add(this.panel2);
            this.ultraGroupBox2.Controls.Add(this.panel1);
            this.ultraGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 63);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(841, 584);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Documentos";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridInvalidDocuments);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 47);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(839, 536);
            this.panel2.TabIndex = 2;
            // 
            // gridInvalidDocuments
            // 
            this.gridInvalidDocuments.DataMember = "tbInvalidDocument";
            this.gridInvalidDocuments.DataSource = this.dsDocument;
            appearance.BackColor = System.Drawing.SystemColors.Window;
            appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridInvalidDocuments.DisplayLayout.Appearance = appearance;
            this.gridInvalidDocuments.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            column.Header.VisiblePosition = 0;
            column.Hidden = true;
            column2.Header.VisiblePosition = 1;
            column2.Hidden = true;
            column3.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            column3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column3.Header.VisiblePosition = 3;
            column3.Width = 260;
            column4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column4.Header.VisiblePosition = 4;
            column4.Width = 205;
            column5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column5.Format = "dd/MM/yyyy";
            column5.Header.VisiblePosition = 5;
            column5.MaskInput = "";
            column5.Width = 74;
            column6.Header.VisiblePosition = 6;
            column6.Hidden = true;
            column7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column7.Header.Caption = "Nome do job";
            column7.Header.VisiblePosition = 7;
            column7.Width = 120;
            column8.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            column8.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            column8.Header.VisiblePosition = 2;
            column8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            column8.Width = 34;
            column9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column9.Header.VisiblePosition = 8;
            column9.Width = 52;
            column10.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column10.Header.VisiblePosition = 9;
            column10.Width = 92;
            band.Columns.AddRange(new object[] {
            column,
            column2,
            column3,
            column4,
            column5,
            column6,
            column7,
            column8,
            column9,
            column10});
            this.gridInvalidDocuments.DisplayLayout.BandsSerializer.Add(band);
            this.gridInvalidDocuments.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridInvalidDocuments.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridInvalidDocuments.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridInvalidDocuments.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridInvalidDocuments.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridInvalidDocuments.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridInvalidDocuments.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridInvalidDocuments.DisplayLayout.MaxColScrollRegions = 1;
            this.gridInvalidDocuments.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridInvalidDocuments.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridInvalidDocuments.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridInvalidDocuments.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridInvalidDocuments.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridInvalidDocuments.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridInvalidDocuments.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridInvalidDocuments.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridInvalidDocuments.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridInvalidDocuments.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridInvalidDocuments.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridInvalidDocuments.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridInvalidDocuments.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridInvalidDocuments.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridInvalidDocuments.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridInvalidDocuments.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridInvalidDocuments.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridInvalidDocuments.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridInvalidDocuments.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridInvalidDocuments.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridInvalidDocuments.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridInvalidDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInvalidDocuments.Location = new System.Drawing.Point(0, 0);
            this.gridInvalidDocuments.Name = "gridInvalidDocuments";
            this.gridInvalidDocuments.Size = new System.Drawing.Size(839, 536);
            this.gridInvalidDocuments.TabIndex = 0;
            this.gridInvalidDocuments.Text = "ultraGrid1";
            // 
            // dsDocument
            // 
            this.dsDocument.DataSetName = "dsDocument";
            this.dsDocument.Tables.AddRange(new DataTable[] {
            this.tbInvalidDocument});
            // 
            // tbInvalidDocument
            // 
            this.tbInvalidDocument.Columns.AddRange(new DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn32,
            this.dataColumn33});
            this.tbInvalidDocument.TableName = "tbInvalidDocument";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "FILTERID";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "PROCESSID";
            this.dataColumn2.ColumnName = "PROCESSID";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Arquivo";
            this.dataColumn3.ColumnName = "FILENAME";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Mensagem";
            this.dataColumn4.ColumnName = "FILTERMESSAGE";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Data";
            this.dataColumn5.ColumnName = "FILTERDATE";
            this.dataColumn5.DataType = typeof(System.DateTime);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "JOBID";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "JOB";
            this.dataColumn7.ColumnName = "JOBNAME";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Marcar";
            this.dataColumn8.ColumnName = "Select";
            // 
            // dataColumn32
            // 
            this.dataColumn32.ColumnName = "Série";
            this.dataColumn32.DataType = typeof(short);
            // 
            // dataColumn33
            // 
            this.dataColumn33.ColumnName = "Nº Documento";
            this.dataColumn33.DataType = typeof(uint);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStripInv);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(1, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(839, 31);
            this.panel1.TabIndex = 1;
            // 
            // toolStripInv
            // 
            this.toolStripInv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckAllInv,
            this.btnUnCheckAllInv,
            this.btnDeleteInv,
            this.btnExtractInv,
            this.btnExport});
            this.toolStripInv.Location = new System.Drawing.Point(0, 0);
            this.toolStripInv.Name = "toolStripInv";
            this.toolStripInv.Size = new System.Drawing.Size(839, 25);
            this.toolStripInv.TabIndex = 0;
            this.toolStripInv.TabStop = true;
            this.toolStripInv.Text = "toolStrip1";
            // 
            // btnCheckAllInv
            // 
            this.btnCheckAllInv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckAllInv.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllInv.Image")));
            this.btnCheckAllInv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllInv.Name = "btnCheckAllInv";
            this.btnCheckAllInv.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllInv.Text = "Marcar todos";
            this.btnCheckAllInv.Click += new System.EventHandler(this.btnCheckAllInv_Click);
            // 
            // btnUnCheckAllInv
            // 
            this.btnUnCheckAllInv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUnCheckAllInv.Image = ((System.Drawing.Image)(resources.GetObject("btnUnCheckAllInv.Image")));
            this.btnUnCheckAllInv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnCheckAllInv.Name = "btnUnCheckAllInv";
            this.btnUnCheckAllInv.Size = new System.Drawing.Size(100, 22);
            this.btnUnCheckAllInv.Text = "Desmarcar todos";
            this.btnUnCheckAllInv.Click += new System.EventHandler(this.btnUnCheckAllInv_Click);
            // 
            // btnDeleteInv
            // 
            this.btnDeleteInv.Enabled = false;
            this.btnDeleteInv.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteInv.Image")));
            this.btnDeleteInv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteInv.Name = "btnDeleteInv";
            this.btnDeleteInv.Size = new System.Drawing.Size(61, 22);
            this.btnDeleteInv.Text = "Excluir";
            this.btnDeleteInv.ToolTipText = "Excluir documento(s) marcado(s)";
            this.btnDeleteInv.Click += new System.EventHandler(this.btnDeleteInv_Click);
            // 
            // btnExtractInv
            // 
            this.btnExtractInv.Enabled = false;
            this.btnExtractInv.Image = ((System.Drawing.Image)(resources.GetObject("btnExtractInv.Image")));
            this.btnExtractInv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExtractInv.Name = "btnExtractInv";
            this.btnExtractInv.Size = new System.Drawing.Size(59, 22);
            this.btnExtractInv.Text = "Extrair";
            this.btnExtractInv.ToolTipText = "Extrair documento(s) marcado(s)";
            this.btnExtractInv.Click += new System.EventHandler(this.btnExtractInv_Click);
            // 
            // btnExport
            // 
            this.btnExport.Enabled = false;
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(120, 22);
            this.btnExport.Text = "Exportar Relatório";
            this.btnExport.ToolTipText = "Exporta CSV do resultado da pesquisa";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox1.Controls.Add(this.cmbDateEndDocInv);
            this.ultraGroupBox1.Controls.Add(this.cmbDateStartDocInv);
            this.ultraGroupBox1.Controls.Add(this.cmbInvalidJob);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel18);
            this.ultraGroupBox1.Controls.Add(this.btnSearchInv);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(841, 63);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Filtros";
            // 
            // cmbDateEndDocInv
            // 
            this.cmbDateEndDocInv.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndDocInv.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateEndDocInv.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateEndDocInv.FormatString = "";
            this.cmbDateEndDocInv.Location = new System.Drawing.Point(105, 37);
            this.cmbDateEndDocInv.Name = "cmbDateEndDocInv";
            this.cmbDateEndDocInv.Size = new System.Drawing.Size(83, 21);
            this.cmbDateEndDocInv.TabIndex = 15;
            this.cmbDateEndDocInv.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndDocInv.ValueChanged += new System.EventHandler(this.ValideFilterInv);
            // 
            // cmbDateStartDocInv
            // 
            this.cmbDateStartDocInv.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartDocInv.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateStartDocInv.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateStartDocInv.Location = new System.Drawing.Point(4, 37);
            this.cmbDateStartDocInv.Name = "cmbDateStartDocInv";
            this.cmbDateStartDocInv.Size = new System.Drawing.Size(87, 21);
            this.cmbDateStartDocInv.TabIndex = 14;
            this.cmbDateStartDocInv.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartDocInv.ValueChanged += new System.EventHandler(this.ValideFilterInv);
            // 
            // cmbInvalidJob
            // 
            this.cmbInvalidJob.DisplayMember = "jobname";
            this.cmbInvalidJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInvalidJob.FormattingEnabled = true;
            this.cmbInvalidJob.Location = new System.Drawing.Point(218, 38);
            this.cmbInvalidJob.Name = "cmbInvalidJob";
            this.cmbInvalidJob.Size = new System.Drawing.Size(198, 21);
            this.cmbInvalidJob.TabIndex = 12;
            this.cmbInvalidJob.ValueMember = "id";
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.Location = new System.Drawing.Point(218, 19);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(29, 23);
            this.ultraLabel18.TabIndex = 11;
            this.ultraLabel18.Text = "Job:";
            // 
            // btnSearchInv
            // 
            this.btnSearchInv.Location = new System.Drawing.Point(446, 37);
            this.btnSearchInv.Name = "btnSearchInv";
            this.btnSearchInv.Size = new System.Drawing.Size(75, 23);
            this.btnSearchInv.TabIndex = 4;
            this.btnSearchInv.Text = "Pesquisar";
            this.btnSearchInv.Click += new System.EventHandler(this.btnSearchInv_Click);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(106, 19);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(60, 23);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Data final:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(4, 19);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(66, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Data inicial:";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ultraGroupBox3);
            this.ultraTabPageControl2.Controls.Add(this.ultraGroupBox4);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(841, 647);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox3.Controls.Add(this.panel3);
            this.ultraGroupBox3.Controls.Add(this.panel4);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 132);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(841, 515);
            this.ultraGroupBox3.TabIndex = 1;
            this.ultraGroupBox3.Text = "Documentos";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.processedGrid);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(1, 47);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(839, 467);
            this.panel3.TabIndex = 2;
            // 
            // processedGrid
            // 
            this.processedGrid.DataSource = this.dsProcessed;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.processedGrid.DisplayLayout.Appearance = appearance13;
            this.processedGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            column11.Header.VisiblePosition = 0;
            column11.Hidden = true;
            column11.Width = 115;
            column12.Header.VisiblePosition = 2;
            column12.Hidden = true;
            column12.Width = 128;
            column13.Header.VisiblePosition = 6;
            column13.Width = 381;
            column14.Header.VisiblePosition = 3;
            column14.Width = 163;
            column15.Format = "dd/MM/yyyy";
            column15.Header.VisiblePosition = 4;
            column15.MaskInput = "";
            column15.Width = 239;
            column16.Header.VisiblePosition = 5;
            column16.Hidden = true;
            column16.Width = 142;
            column17.DataType = typeof(bool);
            column17.DefaultCellValue = false;
            column17.Header.Caption = "Marcar";
            column17.Header.VisiblePosition = 1;
            column17.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            column17.Tag = "allowedit";
            column17.Width = 54;
            band2.Columns.AddRange(new object[] {
            column11,
            column12,
            column13,
            column14,
            column15,
            column16,
            column17});
            this.processedGrid.DisplayLayout.BandsSerializer.Add(band2);
            this.processedGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.processedGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.processedGrid.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.processedGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.processedGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.processedGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.ForeColor = System.Drawing.SystemColors.Highlight;
            this.processedGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.processedGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.processedGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.processedGrid.DisplayLayout.Override.ActiveCellAppearance = appearance17;
            appearance18.BackColor = System.Drawing.SystemColors.Highlight;
            appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.processedGrid.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            this.processedGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.processedGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.processedGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.processedGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.processedGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.processedGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.processedGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.processedGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.processedGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.processedGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.processedGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.processedGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.processedGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.processedGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.processedGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.processedGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            this.processedGrid.DisplayLayout.Override.CardAreaAppearance = appearance19;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.processedGrid.DisplayLayout.Override.CellAppearance = appearance20;
            this.processedGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.processedGrid.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.processedGrid.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            appearance22.TextHAlignAsString = "Left";
            this.processedGrid.DisplayLayout.Override.HeaderAppearance = appearance22;
            this.processedGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.processedGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this.processedGrid.DisplayLayout.Override.RowAppearance = appearance23;
            this.processedGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.processedGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.processedGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.processedGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.processedGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.processedGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.processedGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.processedGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.processedGrid.Location = new System.Drawing.Point(0, 0);
            this.processedGrid.Name = "processedGrid";
            this.processedGrid.Size = new System.Drawing.Size(839, 467);
            this.processedGrid.TabIndex = 0;
            this.processedGrid.Text = "ultraGrid1";
            // 
            // dsProcessed
            // 
            this.dsProcessed.DataSetName = "dsProcessed";
            this.dsProcessed.Tables.AddRange(new DataTable[] {
            this.tbProcessedDocs});
            // 
            // tbProcessedDocs
            // 
            this.tbProcessedDocs.Columns.AddRange(new DataColumn[] {
            this.processid,
            this.jobid,
            this.jobname,
            this.filename,
            this.startdate,
            this.document});
            this.tbProcessedDocs.TableName = "tbProcessedDocs";
            // 
            // processid
            // 
            this.processid.ColumnName = "processid";
            this.processid.DataType = typeof(long);
            // 
            // jobid
            // 
            this.jobid.ColumnName = "jobid";
            this.jobid.DataType = typeof(long);
            // 
            // jobname
            // 
            this.jobname.Caption = "Nome do Job";
            this.jobname.ColumnName = "jobname";
            this.jobname.ReadOnly = true;
            // 
            // filename
            // 
            this.filename.Caption = "Arquivo";
            this.filename.ColumnName = "processfilename";
            this.filename.ReadOnly = true;
            // 
            // startdate
            // 
            this.startdate.Caption = "Data";
            this.startdate.ColumnName = "startdate";
            this.startdate.DataType = typeof(System.DateTime);
            this.startdate.ReadOnly = true;
            // 
            // document
            // 
            this.document.ColumnName = "documentlegacy";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.toolStripProc);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(1, 16);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(839, 31);
            this.panel4.TabIndex = 1;
            // 
            // toolStripProc
            // 
            this.toolStripProc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckAllProc,
            this.btnUnCheckAllProc,
            this.btnExtractProc});
            this.toolStripProc.Location = new System.Drawing.Point(0, 0);
            this.toolStripProc.Name = "toolStripProc";
            this.toolStripProc.Size = new System.Drawing.Size(839, 25);
            this.toolStripProc.TabIndex = 0;
            this.toolStripProc.TabStop = true;
            this.toolStripProc.Text = "toolStrip2";
            // 
            // btnCheckAllProc
            // 
            this.btnCheckAllProc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckAllProc.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllProc.Image")));
            this.btnCheckAllProc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllProc.Name = "btnCheckAllProc";
            this.btnCheckAllProc.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllProc.Text = "Marcar todos";
            this.btnCheckAllProc.Click += new System.EventHandler(this.btnCheckAllProc_Click);
            // 
            // btnUnCheckAllProc
            // 
            this.btnUnCheckAllProc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUnCheckAllProc.Image = ((System.Drawing.Image)(resources.GetObject("btnUnCheckAllProc.Image")));
            this.btnUnCheckAllProc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnCheckAllProc.Name = "btnUnCheckAllProc";
            this.btnUnCheckAllProc.Size = new System.Drawing.Size(100, 22);
            this.btnUnCheckAllProc.Text = "Desmarcar todos";
            this.btnUnCheckAllProc.Click += new System.EventHandler(this.btnUnCheckAllProc_Click);
            // 
            // btnExtractProc
            // 
            this.btnExtractProc.Enabled = false;
            this.btnExtractProc.Image = ((System.Drawing.Image)(resources.GetObject("btnExtractProc.Image")));
            this.btnExtractProc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExtractProc.Name = "btnExtractProc";
            this.btnExtractProc.Size = new System.Drawing.Size(59, 22);
            this.btnExtractProc.Text = "Extrair";
            this.btnExtractProc.ToolTipText = "Extrair documento(s) marcado(s)";
            this.btnExtractProc.Click += new System.EventHandler(this.btnExtractProc_Click);
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox4.Controls.Add(this.cmbDateEndProc);
            this.ultraGroupBox4.Controls.Add(this.cmbDateStartProc);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel23);
            this.ultraGroupBox4.Controls.Add(this.txtJobs);
            this.ultraGroupBox4.Controls.Add(this.btnSelectJobs);
            this.ultraGroupBox4.Controls.Add(this.txtSerie);
            this.ultraGroupBox4.Controls.Add(this.txtDocumentKey);
            this.ultraGroupBox4.Controls.Add(this.txtNrDoc);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel21);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel22);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel17);
            this.ultraGroupBox4.Controls.Add(this.label2);
            this.ultraGroupBox4.Controls.Add(this.label1);
            this.ultraGroupBox4.Controls.Add(this.osCompression);
            this.ultraGroupBox4.Controls.Add(this.txtFileName);
            this.ultraGroupBox4.Controls.Add(this.btnSearchProc);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox4.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(841, 132);
            this.ultraGroupBox4.TabIndex = 0;
            this.ultraGroupBox4.Text = "Filtros";
            // 
            // cmbDateEndProc
            // 
            this.cmbDateEndProc.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndProc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateEndProc.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateEndProc.Location = new System.Drawing.Point(569, 43);
            this.cmbDateEndProc.Name = "cmbDateEndProc";
            this.cmbDateEndProc.Size = new System.Drawing.Size(87, 21);
            this.cmbDateEndProc.TabIndex = 22;
            this.cmbDateEndProc.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndProc.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // cmbDateStartProc
            // 
            this.cmbDateStartProc.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartProc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateStartProc.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateStartProc.Location = new System.Drawing.Point(569, 16);
            this.cmbDateStartProc.Name = "cmbDateStartProc";
            this.cmbDateStartProc.Size = new System.Drawing.Size(87, 21);
            this.cmbDateStartProc.TabIndex = 21;
            this.cmbDateStartProc.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartProc.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(329, 50);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel23.TabIndex = 19;
            this.ultraLabel23.Text = "Série:";
            // 
            // txtJobs
            // 
            appearance25.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance25.ForeColor = System.Drawing.Color.White;
            this.txtJobs.Appearance = appearance25;
            this.txtJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobs.Location = new System.Drawing.Point(108, 20);
            this.txtJobs.Name = "txtJobs";
            this.txtJobs.ReadOnly = true;
            this.txtJobs.Size = new System.Drawing.Size(272, 21);
            this.txtJobs.TabIndex = 0;
            // 
            // btnSelectJobs
            // 
            this.btnSelectJobs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnSelectJobs.Location = new System.Drawing.Point(386, 20);
            this.btnSelectJobs.Name = "btnSelectJobs";
            this.btnSelectJobs.Size = new System.Drawing.Size(31, 21);
            this.btnSelectJobs.TabIndex = 1;
            this.btnSelectJobs.Text = "...";
            this.btnSelectJobs.Click += new System.EventHandler(this.btnSelectJobs_Click);
            // 
            // txtSerie
            // 
            this.txtSerie.AlwaysInEditMode = true;
            appearance26.BackColor = System.Drawing.Color.White;
            this.txtSerie.Appearance = appearance26;
            this.txtSerie.BackColor = System.Drawing.Color.White;
            this.txtSerie.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSerie.Location = new System.Drawing.Point(369, 47);
            this.txtSerie.MaskInput = "nnn";
            this.txtSerie.MaxValue = 999;
            this.txtSerie.MinValue = 0;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Nullable = true;
            this.txtSerie.PromptChar = ' ';
            this.txtSerie.Size = new System.Drawing.Size(48, 21);
            this.txtSerie.TabIndex = 3;
            this.txtSerie.Value = null;
            this.txtSerie.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            this.txtSerie.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // txtDocumentKey
            // 
            appearance27.BackColor = System.Drawing.Color.White;
            this.txtDocumentKey.Appearance = appearance27;
            this.txtDocumentKey.BackColor = System.Drawing.Color.White;
            this.txtDocumentKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocumentKey.Location = new System.Drawing.Point(108, 72);
            this.txtDocumentKey.MaxLength = 48;
            this.txtDocumentKey.Name = "txtDocumentKey";
            this.txtDocumentKey.Size = new System.Drawing.Size(309, 21);
            this.txtDocumentKey.TabIndex = 4;
            this.txtDocumentKey.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            this.txtDocumentKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DocumentKey_KeyPress);
            // 
            // txtNrDoc
            // 
            appearance28.BackColor = System.Drawing.Color.White;
            this.txtNrDoc.Appearance = appearance28;
            this.txtNrDoc.BackColor = System.Drawing.Color.White;
            this.txtNrDoc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNrDoc.Location = new System.Drawing.Point(108, 47);
            this.txtNrDoc.Name = "txtNrDoc";
            this.txtNrDoc.Size = new System.Drawing.Size(199, 21);
            this.txtNrDoc.TabIndex = 2;
            this.txtNrDoc.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(7, 77);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel21.TabIndex = 15;
            this.ultraLabel21.Text = "Chave de acesso:";
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(7, 50);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(79, 14);
            this.ultraLabel22.TabIndex = 12;
            this.ultraLabel22.Text = "Nº documento:";
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(7, 23);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel17.TabIndex = 11;
            this.ultraLabel17.Text = "Jobs:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(497, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Descompactar:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(189, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Nome completo ou parcial do arquivo: ";
            // 
            // osCompression
            // 
            this.osCompression.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.osCompression.CheckedIndex = 0;
            valueListItem.DataValue = "Default Item";
            valueListItem.DisplayText = "Sim";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Não";
            this.osCompression.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem,
            valueListItem2});
            this.osCompression.Location = new System.Drawing.Point(582, 77);
            this.osCompression.Name = "osCompression";
            this.osCompression.Size = new System.Drawing.Size(92, 16);
            this.osCompression.TabIndex = 8;
            this.osCompression.Text = "Sim";
            // 
            // txtFileName
            // 
            appearance29.BackColor = System.Drawing.Color.White;
            this.txtFileName.Appearance = appearance29;
            this.txtFileName.BackColor = System.Drawing.Color.White;
            this.txtFileName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFileName.Location = new System.Drawing.Point(199, 99);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(376, 21);
            this.txtFileName.TabIndex = 5;
            this.txtFileName.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // btnSearchProc
            // 
            this.btnSearchProc.Location = new System.Drawing.Point(581, 97);
            this.btnSearchProc.Name = "btnSearchProc";
            this.btnSearchProc.Size = new System.Drawing.Size(93, 23);
            this.btnSearchProc.TabIndex = 9;
            this.btnSearchProc.Text = "Pesquisar";
            this.btnSearchProc.Click += new System.EventHandler(this.btnSearchProc_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(500, 50);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel3.TabIndex = 1;
            this.ultraLabel3.Text = "Data final:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(500, 23);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(63, 14);
            this.ultraLabel4.TabIndex = 0;
            this.ultraLabel4.Text = "Data inicial:";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraGroupBox5);
            this.ultraTabPageControl3.Controls.Add(this.ultraGroupBox6);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(841, 647);
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox5.Controls.Add(this.panel5);
            this.ultraGroupBox5.Controls.Add(this.panel6);
            this.ultraGroupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 128);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(841, 519);
            this.ultraGroupBox5.TabIndex = 1;
            this.ultraGroupBox5.Text = "Lotes";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lotGrid);
            this.panel5.Controls.Add(this.detailsList);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(1, 47);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(839, 471);
            this.panel5.TabIndex = 2;
            // 
            // lotGrid
            // 
            this.lotGrid.DataMember = "Table1";
            this.lotGrid.DataSource = this.dsCreatedLots;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            appearance30.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.lotGrid.DisplayLayout.Appearance = appearance30;
            this.lotGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            column18.Header.VisiblePosition = 0;
            column18.LockedWidth = true;
            column18.MaxWidth = 67;
            column18.MinWidth = 67;
            column18.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            column18.Width = 67;
            column19.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            column19.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column19.Header.VisiblePosition = 1;
            column19.LockedWidth = true;
            column19.MaxWidth = 134;
            column19.MinLength = 134;
            column19.Width = 108;
            column20.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column20.Format = "dd/MM/yyyy";
            column20.Header.VisiblePosition = 2;
            column20.Width = 160;
            column21.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            column21.Header.VisiblePosition = 3;
            column21.Hidden = true;
            column21.Width = 74;
            column22.Header.VisiblePosition = 4;
            column22.Hidden = true;
            column22.Width = 70;
            band3.Columns.AddRange(new object[] {
            column18,
            column19,
            column20,
            column21,
            column22});
            band3.GroupHeadersVisible = false;
            this.lotGrid.DisplayLayout.BandsSerializer.Add(band3);
            this.lotGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lotGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance31.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance31.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance31.BorderColor = System.Drawing.SystemColors.Window;
            this.lotGrid.DisplayLayout.GroupByBox.Appearance = appearance31;
            appearance32.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lotGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance32;
            this.lotGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lotGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.lotGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance33.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance33.BackColor2 = System.Drawing.SystemColors.Control;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance33.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lotGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance33;
            this.lotGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.lotGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            appearance34.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lotGrid.DisplayLayout.Override.ActiveCellAppearance = appearance34;
            appearance35.BackColor = System.Drawing.SystemColors.Highlight;
            appearance35.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lotGrid.DisplayLayout.Override.ActiveRowAppearance = appearance35;
            this.lotGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.lotGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.lotGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.lotGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.lotGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.lotGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.lotGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.lotGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.lotGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.lotGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.lotGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.lotGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.lotGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.lotGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.lotGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.lotGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.lotGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lotGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            this.lotGrid.DisplayLayout.Override.CardAreaAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Silver;
            appearance37.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.lotGrid.DisplayLayout.Override.CellAppearance = appearance37;
            this.lotGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.lotGrid.DisplayLayout.Override.CellPadding = 0;
            appearance38.BackColor = System.Drawing.SystemColors.Control;
            appearance38.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance38.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance38.BorderColor = System.Drawing.SystemColors.Window;
            this.lotGrid.DisplayLayout.Override.GroupByRowAppearance = appearance38;
            appearance39.TextHAlignAsString = "Left";
            this.lotGrid.DisplayLayout.Override.HeaderAppearance = appearance39;
            this.lotGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.lotGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance40.BackColor = System.Drawing.SystemColors.Window;
            appearance40.BorderColor = System.Drawing.Color.Silver;
            this.lotGrid.DisplayLayout.Override.RowAppearance = appearance40;
            this.lotGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.lotGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance41.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lotGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance41;
            this.lotGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.lotGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.lotGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.lotGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.lotGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lotGrid.Location = new System.Drawing.Point(0, 0);
            this.lotGrid.Name = "lotGrid";
            this.lotGrid.Size = new System.Drawing.Size(337, 471);
            this.lotGrid.TabIndex = 7;
            this.lotGrid.Text = "ultraGrid1";
            this.lotGrid.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.lotGrid_AfterRowInsert);
            this.lotGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.lotGrid_AfterSelectChange);
            // 
            // dsCreatedLots
            // 
            this.dsCreatedLots.DataSetName = "NewDataSet";
            this.dsCreatedLots.Tables.AddRange(new DataTable[] {
            this.dataTable4});
            // 
            // dataTable4
            // 
            this.dataTable4.Columns.AddRange(new DataColumn[] {
            this.dataColumn27,
            this.dataColumn28,
            this.dataColumn29,
            this.dataColumn30,
            this.dataColumn31});
            this.dataTable4.TableName = "Table1";
            // 
            // dataColumn27
            // 
            this.dataColumn27.Caption = "Marcar";
            this.dataColumn27.ColumnName = "Select";
            // 
            // dataColumn28
            // 
            this.dataColumn28.Caption = "Id do lote";
            this.dataColumn28.ColumnName = "LOTID";
            // 
            // dataColumn29
            // 
            this.dataColumn29.Caption = "Data de criação";
            this.dataColumn29.ColumnName = "CREATEDATE";
            // 
            // dataColumn30
            // 
            this.dataColumn30.ColumnName = "reception";
            // 
            // dataColumn31
            // 
            this.dataColumn31.ColumnName = "jobid";
            // 
            // detailsList
            // 
            this.detailsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detailsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            listViewGroup.Header = "Documentos neste lote";
            listViewGroup.Name = "documents";
            listViewGroup.Tag = "";
            this.detailsList.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup});
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}

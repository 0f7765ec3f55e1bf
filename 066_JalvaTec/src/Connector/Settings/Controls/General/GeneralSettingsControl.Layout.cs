/*
 * Builds the settings screen in code and connects it to the section change handlers.
 * InitializeComponent creates every control, sets names and captions, adds the tab pages to the
 * tab control, attaches the per-control handlers and places all controls in one scrolling flow
 * panel. It then calls BindLists and WireSections, in that order, before ResumeLayout. BindLists
 * gives the list tables their columns, adds them to dsGeneralSettings and binds combos, grids and
 * option sets. WireSections then attaches each section handler to that section's editors through
 * WhenChanged. Because binding runs before wiring, any value change raised while data sources are
 * set reaches no section handler.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolTip;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.EventReasons;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl
    {
        /// <summary>
        /// The designer layout of this screen is not in the sources: this creates each control the
        /// class declares, lists them in declaration order, puts the tab pages on the tab control
        /// and wires the handlers named control_Event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.tabB2B = new UltraTabPageControl();
            this.ultraLabel3 = new UltraLabel();
            this.btnSave = new UltraButton();
            this.pictureBox1 = new PictureBox();
            this.ultraGroupBox2 = new UltraGroupBox();
            this.tabCold = new UltraTabPageControl();
            this.ultraGroupBox3 = new UltraGroupBox();
            this.ultraLabel7 = new UltraLabel();
            this.ultraLabel14 = new UltraLabel();
            this.ultraGroupBox4 = new UltraGroupBox();
            this.pictureBox2 = new PictureBox();
            this.directoryDialog = new FolderBrowserDialog();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.dsGeneralSettings = new DataSet();
            this.dtTypeFile = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.tabConversionParameters = new UltraTabPageControl();
            this.ultraGroupBox13 = new UltraGroupBox();
            this.chkDigitVerifierTXT = new UltraCheckEditor();
            this.ultraGroupBox12 = new UltraGroupBox();
            this.ultraLabel26 = new UltraLabel();
            this.pictureBox6 = new PictureBox();
            this.ultraCheckEditor1 = new UltraCheckEditor();
            this.chkRemoveEmptySpaces = new UltraCheckEditor();
            this.ultraGroupBox15 = new UltraGroupBox();
            this.ultraTextEditor1 = new UltraTextEditor();
            this.ultraLabel28 = new UltraLabel();
            this.ultraLabel29 = new UltraLabel();
            this.ultraTextEditor2 = new UltraTextEditor();
            this.ultraLabel30 = new UltraLabel();
            this.ultraTextEditor3 = new UltraTextEditor();
            this.ultraCombo1 = new UltraCombo();
            this.ultraLabel31 = new UltraLabel();
            this.ultraCheckEditor2 = new UltraCheckEditor();
            this.ultraButton3 = new UltraButton();
            this.ultraTextEditor4 = new UltraTextEditor();
            this.ultraLabel32 = new UltraLabel();
            this.dtDatabase = new DataTable();
            this.dataColumn3 = new DataColumn();
            this.dataColumn4 = new DataColumn();
            this.tabProxy = new UltraTabPageControl();
            this.ultraGroupBox16 = new UltraGroupBox();
            this.ultraLabel42 = new UltraLabel();
            this.txtProxyDomain = new UltraTextEditor();
            this.ultraLabel46 = new UltraLabel();
            this.ultraLabel45 = new UltraLabel();
            this.chkAutentication = new UltraCheckEditor();
            this.ultraLabel44 = new UltraLabel();
            this.ultraLabel43 = new UltraLabel();
            this.txtProxyAddress = new UltraTextEditor();
            this.chkProxyServer = new UltraCheckEditor();
            this.ultraGroupBox18 = new UltraGroupBox();
            this.ultraLabel47 = new UltraLabel();
            this.pictureBox8 = new PictureBox();
            this.dtFormatType = new DataTable();
            this.dataColumn5 = new DataColumn();
            this.dataColumn6 = new DataColumn();
            this.txtProxyUser = new UltraTextEditor();
            this.txtProxyPassword = new UltraTextEditor();
            this.dtDatabase2 = new DataTable();
            this.dataColumn7 = new DataColumn();
            this.dataColumn8 = new DataColumn();
            this.dtFormatType2 = new DataTable();
            this.dataColumn9 = new DataColumn();
            this.dataColumn10 = new DataColumn();
            this.dtEspecificationDestFile = new DataTable();
            this.dataColumn11 = new DataColumn();
            this.dataColumn12 = new DataColumn();
            this.dataColumn13 = new DataColumn();
            this.chkRemoveSpecialAndAccentedCharactersTXT = new UltraCheckEditor();
            this.chkInsertAutomaticFields = new UltraCheckEditor();
            this.ultraToolTipManager1 = new UltraToolTipManager(this.components);
            this.tabGeneralSettings = new UltraTabPageControl();
            this.ultraGroupBox23 = new UltraGroupBox();
            this.chkVerifyImpression = new UltraCheckEditor();
            this.ultraLabel56 = new UltraLabel();
            this.ultraGroupBox21 = new UltraGroupBox();
            this.pictureBox10 = new PictureBox();
            this.dataColumn14 = new DataColumn();
            this.txtTimeOoutAbortConfirmImpression = new UltraNumericEditor();
            this.ultraLabel57 = new UltraLabel();
            this.dtCleanDatabase = new DataTable();
            this.dataColumn15 = new DataColumn();
            this.dataColumn16 = new DataColumn();
            this.dataColumn17 = new DataColumn();
            this.dataColumn18 = new DataColumn();
            this.dataColumn19 = new DataColumn();
            this.btnFindB2BEmail = new UltraButton();
            this.txtEmailB2B = new UltraTextEditor();
            this.btnFindColdEmail = new UltraButton();
            this.txtColdEmail = new UltraTextEditor();
            this.btnRemove = new UltraButton();
            this.ultraLabel1 = new UltraLabel();
            this.txtPortImpressionControl = new UltraNumericEditor();
            this.ultraGroupBox14 = new UltraGroupBox();
            this.btnFindERPPath = new UltraButton();
            this.txtERPPrintServicePath = new UltraTextEditor();
            this.ultraLabel5 = new UltraLabel();
            this.ultraGroupBox17 = new UltraGroupBox();
            this.folderBrowserDialog2 = new FolderBrowserDialog();
            this.cbReenvMonitor = new CheckBox();
            this.cbCompactCold = new CheckBox();
            this.chkPrintDocWithContingencyEmissionType = new UltraCheckEditor();
            this.chkKeepRepository = new UltraCheckEditor();
            this.txtServerName = new UltraTextEditor();
            this.ultraLabel6 = new UltraLabel();
            this.tabDatabaseConnection = new UltraTabPageControl();
            this.dtDatabase3 = new DataTable();
            this.dataColumn20 = new DataColumn();
            this.dataColumn21 = new DataColumn();
            this.btnTestDatabaseConnection = new UltraButton();
            this.txtExtraInfo = new UltraTextEditor();
            this.lblExtra = new UltraLabel();
            this.txtPassword = new UltraTextEditor();
            this.ultraLabel9 = new UltraLabel();
            this.ultraLabel10 = new UltraLabel();
            this.ultraLabel11 = new UltraLabel();
            this.ultraLabel12 = new UltraLabel();
            this.txtServer = new UltraTextEditor();
            this.txtUser = new UltraTextEditor();
            this.txtDatabase = new UltraTextEditor();
            this.ultraLabel13 = new UltraLabel();
            this.ultraGroupBox22 = new UltraGroupBox();
            this.ultraLabel8 = new UltraLabel();
            this.pictureBox11 = new PictureBox();
            this.cmbSGBD3 = new UltraCombo();
            this.ultraGroupBox5 = new UltraGroupBox();
            this.lbB2bServiceTimeStart = new UltraLabel();
            this.chkAlwaysExecute = new UltraCheckEditor();
            this.lbB2bServiceExecutionTime = new UltraLabel();
            this.txtB2BServiceTimeStart = new UltraMaskedEdit();
            this.txtB2BServiceExecutionTime = new UltraNumericEditor();
            this.tabColdImport = new UltraTabPageControl();
            this.ultraLabel16 = new UltraLabel();
            this.ultraGroupBox6 = new UltraGroupBox();
            this.pictureBox3 = new PictureBox();
            this.ColdImportGrid = new UltraGrid();
            this.toolStrip1 = new ToolStrip();
            this.btnAddField = new ToolStripButton();
            this.btnEditField = new ToolStripButton();
            this.btnRemoveField = new ToolStripButton();
            this.dataTable1 = new DataTable();
            this.dataColumn22 = new DataColumn();
            this.dataColumn23 = new DataColumn();
            this.dataColumn24 = new DataColumn();
            this.dataColumn25 = new DataColumn();
            this.dataColumn26 = new DataColumn();
            this.dataColumn27 = new DataColumn();
            this.dataColumn28 = new DataColumn();
            this.groupColdProcessor = new UltraGroupBox();
            this.txtColdServiceExecutionTime = new UltraNumericEditor();
            this.txtColdServiceTimeStart = new UltraMaskedEdit();
            this.lbColdServiceExecutionTime = new UltraLabel();
            this.chkAlwaysExecuteCold = new UltraCheckEditor();
            this.lbColdServiceTimeStart = new UltraLabel();
            this.cbFilterStatusDoc = new CheckBox();
            this.tabPrint = new UltraTabPageControl();
            this.ultraGroupBox19 = new UltraGroupBox();
            this.btnFindFormatFieldsNFe = new UltraButton();
            this.txtFormatFieldsNFe = new UltraTextEditor();
            this.ultraLabel20 = new UltraLabel();
            this.ultraLabel22 = new UltraLabel();
            this.ultraGroupBox20 = new UltraGroupBox();
            this.pictureBox9 = new PictureBox();
            this.ultraTabControl2 = new UltraTabControl();
            this.ultraTabPageControl11 = new UltraTabPageControl();
            this.checkBox1 = new CheckBox();
            this.ultraGroupBox9 = new UltraGroupBox();
            this.ultraNumericEditor1 = new UltraNumericEditor();
            this.ultraMaskedEdit1 = new UltraMaskedEdit();
            this.ultraLabel2 = new UltraLabel();
            this.ultraCheckEditor3 = new UltraCheckEditor();
            this.ultraLabel17 = new UltraLabel();
            this.ultraGroupBox10 = new UltraGroupBox();
            this.checkBox2 = new CheckBox();
            this.checkBox3 = new CheckBox();
            this.ultraButton1 = new UltraButton();
            this.ultraLabel18 = new UltraLabel();
            this.ultraTextEditor5 = new UltraTextEditor();
            this.ultraLabel19 = new UltraLabel();
            this.ultraGroupBox11 = new UltraGroupBox();
            this.pictureBox5 = new PictureBox();
            this.ultraTabSharedControlsPage2 = new UltraTabSharedControlsPage();
            this.btnFindFormatFieldsCTe = new UltraButton();
            this.txtFormatFieldsCTe = new UltraTextEditor();
            this.ultraLabel23 = new UltraLabel();
            this.tabContingencySeries = new UltraTabPageControl();
            this.toolStrip2 = new ToolStrip();
            this.btnAddSerie = new ToolStripButton();
            this.btnEditSerie = new ToolStripButton();
            this.btnRemoveSerie = new ToolStripButton();
            this.gridContingencySeries = new UltraGrid();
            this.dtContingencySeries = new DataTable();
            this.dataColumn29 = new DataColumn();
            this.dataColumn30 = new DataColumn();
            this.dataColumn31 = new DataColumn();
            this.dataColumn32 = new DataColumn();
            this.dataColumn33 = new DataColumn();
            this.dataColumn34 = new DataColumn();
            this.dataColumn35 = new DataColumn();
            this.btnStartService = new UltraButton();
            this.btnStopService = new UltraButton();
            this.tabDatacenter = new UltraTabPageControl();
            this.cmbSGBDDC = new UltraCombo();
            this.btnTestDCConnection = new UltraButton();
            this.txtExtraInfoDC = new UltraTextEditor();
            this.ultraLabel37 = new UltraLabel();
            this.txtPasswordDC = new UltraTextEditor();
            this.ultraLabel39 = new UltraLabel();
            this.ultraLabel40 = new UltraLabel();
            this.ultraLabel41 = new UltraLabel();
            this.ultraLabel48 = new UltraLabel();
            this.txtServerDC = new UltraTextEditor();
            this.txtUserDC = new UltraTextEditor();
            this.txtDatabaseDC = new UltraTextEditor();
            this.ultraLabel49 = new UltraLabel();
            this.ultraLabel50 = new UltraLabel();
            this.pictureBox13 = new PictureBox();
            this.ultraCombo2 = new UltraCombo();
            this.ultraButton2 = new UltraButton();
            this.ultraTextEditor6 = new UltraTextEditor();
            this.ultraLabel24 = new UltraLabel();
            this.ultraTextEditor7 = new UltraTextEditor();
            this.ultraLabel25 = new UltraLabel();
            this.ultraLabel27 = new UltraLabel();
            this.ultraLabel33 = new UltraLabel();
            this.ultraLabel34 = new UltraLabel();
            this.ultraTextEditor8 = new UltraTextEditor();
            this.ultraTextEditor9 = new UltraTextEditor();
            this.ultraTextEditor10 = new UltraTextEditor();
            this.ultraLabel35 = new UltraLabel();
            this.ultraGroupBox24 = new UltraGroupBox();
            this.ultraLabel36 = new UltraLabel();
            this.pictureBox12 = new PictureBox();
            this.ultraGroupBox25 = new UltraGroupBox();
            this.btnPublishConfigsDC = new UltraButton();
            this.btnPublishFormsDC = new UltraButton();
            this.prgBarDC = new UltraProgressBar();
            this.dtDatabaseDC = new DataTable();
            this.dataColumn36 = new DataColumn();
            this.dataColumn37 = new DataColumn();
            this.groupDC = new UltraGroupBox();
            this.dataColumn38 = new DataColumn();
            this.txtProxyPort = new UltraNumericEditor();
            this.tabEntryDocuments = new UltraTabPageControl();
            this.ultraGroupBox26 = new UltraGroupBox();
            this.btnFindInvalidEntryDirectory = new UltraButton();
            this.txtInvalidEntryDirectory = new UltraTextEditor();
            this.ultraLabel52 = new UltraLabel();
            this.ultraGroupBox27 = new UltraGroupBox();
            this.ultraLabel51 = new UltraLabel();
            this.pictureBox14 = new PictureBox();
            this.dataColumn39 = new DataColumn();
            this.dataColumn40 = new DataColumn();
            this.dataColumn41 = new DataColumn();
            this.tabCertificates = new UltraTabPageControl();
            this.pictureBox15 = new PictureBox();
            this.ultraLabel54 = new UltraLabel();
            this.ultraGroupBox29 = new UltraGroupBox();
            this.txtCertificatesDests = new UltraTextEditor();
            this.ultraLabel61 = new UltraLabel();
            this.btnFindBodySubject10Days = new UltraButton();
            this.txtCertificatesBodySubject10Days = new UltraTextEditor();
            this.ultraLabel60 = new UltraLabel();
            this.btnFindBodySubject20Days = new UltraButton();
            this.txtCertificatesBodySubject20Days = new UltraTextEditor();
            this.ultraLabel59 = new UltraLabel();
            this.btnFindBodySubject30Days = new UltraButton();
            this.txtCertificatesBodySubject30Days = new UltraTextEditor();
            this.ultraLabel58 = new UltraLabel();
            this.ultraGroupBox30 = new UltraGroupBox();
            this.btnFindCertificatesEmail = new UltraButton();
            this.ultraLabel55 = new UltraLabel();
            this.txtCertificatesEmail = new UltraTextEditor();
            this.ultraGroupBox31 = new UltraGroupBox();
            this.dtCertificates = new DataTable();
            this.dataColumn42 = new DataColumn();
            this.dataColumn43 = new DataColumn();
            this.dataColumn44 = new DataColumn();
            this.gridCertificates = new UltraGrid();
            this.saveFileDialog = new SaveFileDialog();
            this.ultraGroupBox32 = new UltraGroupBox();
            this.ultraLabel66 = new UltraLabel();
            this.txtColdServerIdentification = new UltraTextEditor();
            this.ultraGroupBox33 = new UltraGroupBox();
            this.cmbColdSGBD = new UltraCombo();
            this.btnTestColdConnection = new UltraButton();
            this.ultraLabel72 = new UltraLabel();
            this.txtColdExtraInfo = new UltraTextEditor();
            this.txtColdServer = new UltraTextEditor();
            this.ultraLabel67 = new UltraLabel();
            this.txtColdDatabase = new UltraTextEditor();
            this.txtColdPassword = new UltraTextEditor();
            this.txtColdUser = new UltraTextEditor();
            this.ultraLabel68 = new UltraLabel();
            this.ultraLabel71 = new UltraLabel();
            this.ultraLabel69 = new UltraLabel();
            this.ultraLabel70 = new UltraLabel();
            this.dtDatabaseCold = new DataTable();
            this.dataColumn45 = new DataColumn();
            this.dataColumn46 = new DataColumn();
            this.btnGenerateColdFileGenTables = new UltraButton();
            this.txtColdQtdeDocXML = new UltraNumericEditor();
            this.txtColdEndDownload = new UltraTextEditor();
            this.txtColdQtdeDocPDF = new UltraNumericEditor();
            this.lblColdEndDownload = new UltraLabel();
            this.ultraLabel73 = new UltraLabel();
            this.ultraLabel65 = new UltraLabel();
            this.optSeparatorChar = new UltraOptionSet();
            this.ultraLabel74 = new UltraLabel();
            this.txtMsgReimpresso = new UltraTextEditor();
            this.ultraLabel75 = new UltraLabel();
            this.ultraGroupBox34 = new UltraGroupBox();
            this.chkRemoveSpecialAndAccentedCharactersXML = new UltraCheckEditor();
            this.ultraGroupBox35 = new UltraGroupBox();
            this.toolStrip3 = new ToolStrip();
            this.btnAddError = new ToolStripButton();
            this.btnEditError = new ToolStripButton();
            this.btnRemoveError = new ToolStripButton();
            this.EmailErrorsGrid = new UltraGrid();
            this.dtEmailErrors = new DataTable();
            this.dataColumn50 = new DataColumn();
            this.txtEmailAttempt = new UltraNumericEditor();
            this.ultraLabel76 = new UltraLabel();
            this.tabADe = new UltraTabPageControl();
            this.ultraGroupBox41 = new UltraGroupBox();
            this.txtVersionADeReturnProd = new UltraTextEditor();
            this.txtVersionADeConsultProd = new UltraTextEditor();
            this.txtVersionADeSendProd = new UltraTextEditor();
            this.txtVersionADeStatusProd = new UltraTextEditor();
            this.txtWSADeReturnProd = new UltraTextEditor();
            this.txtWSADeConsultProd = new UltraTextEditor();
            this.txtWSADeSendProd = new UltraTextEditor();
            this.txtWSADeStatusProd = new UltraTextEditor();
            this.ultraLabel86 = new UltraLabel();
            this.ultraLabel87 = new UltraLabel();
            this.ultraLabel88 = new UltraLabel();
            this.ultraLabel89 = new UltraLabel();
            this.ultraLabel90 = new UltraLabel();
            this.ultraLabel91 = new UltraLabel();
            this.ultraGroupBox40 = new UltraGroupBox();
            this.txtVersionADeReturnHomolog = new UltraTextEditor();
            this.txtVersionADeConsultHomolog = new UltraTextEditor();
            this.txtVersionADeSendHomolog = new UltraTextEditor();
            this.txtVersionADeStatusHomolog = new UltraTextEditor();
            this.txtWSADeReturnHomolog = new UltraTextEditor();
            this.txtWSADeConsultHomolog = new UltraTextEditor();
            this.txtWSADeSendHomolog = new UltraTextEditor();
            this.txtWSADeStatusHomolog = new UltraTextEditor();
            this.ultraLabel85 = new UltraLabel();
            this.ultraLabel84 = new UltraLabel();
            this.ultraLabel83 = new UltraLabel();
            this.ultraLabel82 = new UltraLabel();
            this.ultraLabel81 = new UltraLabel();
            this.ultraLabel80 = new UltraLabel();
            this.pictureBox16 = new PictureBox();
            this.ultraLabel79 = new UltraLabel();
            this.ultraGroupBox39 = new UltraGroupBox();
            this.chkUseDocSearch = new UltraCheckEditor();
            this.ultraButton4 = new UltraButton();
            this.txtFormatFieldsMDFe = new UltraTextEditor();
            this.ultraLabel93 = new UltraLabel();
            this.dtProductKeyProd = new DataTable();
            this.dataColumn47 = new DataColumn();
            this.dataColumn48 = new DataColumn();
            this.dataColumn49 = new DataColumn();
            this.dataColumn51 = new DataColumn();
            this.tabRemotePrint = new UltraTabPageControl();
            this.ultraGroupBox37 = new UltraGroupBox();
            this.btnPackageGenPath = new UltraButton();
            this.txtPackageGenPath = new UltraTextEditor();
            this.ultraLabel102 = new UltraLabel();
            this.txtRemotePrintServerSecondUrl = new UltraTextEditor();
            this.btnPackageBasePath = new UltraButton();
            this.txtPackageBasePath = new UltraTextEditor();
            this.ultraLabel104 = new UltraLabel();
            this.btnWorkingPath = new UltraButton();
            this.txtWorkingPath = new UltraTextEditor();
            this.ultraLabel105 = new UltraLabel();
            this.ultraLabel106 = new UltraLabel();
            this.ultraGroupBox45 = new UltraGroupBox();
            this.pictureBox19 = new PictureBox();
            this.txtRemotePrintServerUrl = new UltraTextEditor();
            this.ultraLabel107 = new UltraLabel();
            this.ultraLabel108 = new UltraLabel();
            this.chkUseRemotePrint = new UltraCheckEditor();
            this.tabAutomaticReprocessing = new UltraTabPageControl();
            this.groupBox1 = new GroupBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.chkSyncPendingEPEC = new CheckBox();
            this.txtNumberOfAttempts = new UltraNumericEditor();
            this.txtTimeBetweenAttempts = new UltraNumericEditor();
            this.ultraGroupBox46 = new UltraGroupBox();
            this.ultraLabel103 = new UltraLabel();
            this.pictureBox20 = new PictureBox();
            this.chkColdImportOnlyDefaultInst = new UltraCheckEditor();
            this.tabDFe = new UltraTabPageControl();
            this.ultraLabel109 = new UltraLabel();
            this.ultraGroupBox50 = new UltraGroupBox();
            this.pictureBox21 = new PictureBox();
            this.cmbDFeSGBD = new UltraCombo();
            this.ultraLabel118 = new UltraLabel();
            this.txtDFeOtherData = new UltraTextEditor();
            this.txtDFeServer = new UltraTextEditor();
            this.ultraLabel119 = new UltraLabel();
            this.txtDFeDatabase = new UltraTextEditor();
            this.txtDFePassword = new UltraTextEditor();
            this.txtDFeUser = new UltraTextEditor();
            this.ultraLabel120 = new UltraLabel();
            this.ultraLabel121 = new UltraLabel();
            this.ultraLabel122 = new UltraLabel();
            this.ultraLabel123 = new UltraLabel();
            this.ultraLabel111 = new UltraLabel();
            this.ultraLabel110 = new UltraLabel();
            this.cbDFeServiceTablesInOtherDatabase = new CheckBox();
            this.cbUseDFeServiceToConsultDFe = new CheckBox();
            this.btnSelectDFeNFeOutputConnection = new UltraButton();
            this.btnTestDFeConnection = new UltraButton();
            this.txtDFeNSUStoreDays = new UltraNumericEditor();
            this.btnSelectDFeMDFeOutputConnection = new UltraButton();
            this.ultraLabel112 = new UltraLabel();
            this.txtDFeNFeOutputConnectionName = new UltraTextEditor();
            this.txtDFeMDFeOutputConnectionName = new UltraTextEditor();
            this.gbAutReprocessRejectedDoc = new GroupBox();
            this.label11 = new Label();
            this.label10 = new Label();
            this.label9 = new Label();
            this.label5 = new Label();
            this.tbRejectTimeBetweenAttempts = new UltraNumericEditor();
            this.tbRejectNumberOfAttempts = new UltraNumericEditor();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.cbAutReprocessRejectedDoc = new CheckBox();
            this.tbEntryCStatReject = new TextBox();
            this.tbOutputCStatReject = new TextBox();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.tabContingency = new UltraTabPageControl();
            this.ultraLabel21 = new UltraLabel();
            this.ultraGroupBox51 = new UltraGroupBox();
            this.pictureBox22 = new PictureBox();
            this.ultraGroupBox36 = new UltraGroupBox();
            this.btnFindSVCSPCTeOutputConnection = new UltraButton();
            this.btnFindSVCRSCTeOutputConnection = new UltraButton();
            this.txtSVCSPCTeOutputConnection = new UltraTextEditor();
            this.ultraLabel78 = new UltraLabel();
            this.txtSVCRSCTeOutputConnection = new UltraTextEditor();
            this.ultraLabel77 = new UltraLabel();
            this.ultraGroupBox28 = new UltraGroupBox();
            this.btnFindSVCRSNFeOutputConnection = new UltraButton();
            this.txtSVCRSNFeOutputConnection = new UltraTextEditor();
            this.ultraLabel98 = new UltraLabel();
            this.btnFindSVCANNFeOutputConnection = new UltraButton();
            this.txtSVCANNFeOutputConnection = new UltraTextEditor();
            this.ultraLabel97 = new UltraLabel();
            this.ultraLabel4 = new UltraLabel();
            this.chkDigitVerifierXML = new UltraCheckEditor();
            this.chkInsertStatusPrintedDocument = new UltraCheckEditor();
            this.ultraTabPageControlFrontEnd = new UltraTabPageControl();
            this.uNumberIntegrationDays = new UltraNumericEditor();
            this.rbCustomIntegrationConfig = new RadioButton();
            this.rbMonthIntegrationConfig = new RadioButton();
            this.labelFrontEndIntegrationDays = new UltraLabel();
            this.chkUseSecondFrontEnd = new UltraCheckEditor();
            this.ultraLabel15 = new UltraLabel();
            this.ultraGroupBox7 = new UltraGroupBox();
            this.pictureBox4 = new PictureBox();
            this.gpbReprocessB2BError = new UltraGroupBox();
            this.cbAutReprocessB2BError = new CheckBox();
            this.ultraLabel94 = new UltraLabel();
            this.ultraLabel53 = new UltraLabel();
            this.ultraLabel38 = new UltraLabel();
            this.txtB2BErrorMaxAttempt = new UltraNumericEditor();
            this.txtB2BErrorIntervalAttempt = new UltraNumericEditor();
            this.chkRequirePrinterSelection = new UltraCheckEditor();
            this.txtDFeCTeOutputConnectionName = new UltraTextEditor();
            this.btnSelectDFeCTeOutputConnection = new UltraButton();
            this.ultraLabel95 = new UltraLabel();
            this.ultraGroupBox8 = new UltraGroupBox();
            this.cbConvertFilePedDownToPedDFe = new UltraCheckEditor();
            this.tabADFS = new UltraTabPageControl();
            this.ultraLabel96 = new UltraLabel();
            this.ultraGroupBox38 = new UltraGroupBox();
            this.pictureBox7 = new PictureBox();
            this.chkEnableFederation = new UltraCheckEditor();
            this.txtIdpLogout = new UltraTextEditor();
            this.txtIdpMetadata = new UltraTextEditor();
            this.txtIdpEntityId = new UltraTextEditor();
            this.ultraGroupBox44 = new UltraGroupBox();
            this.chkSignRequests = new UltraCheckEditor();
            this.ultraLabel117 = new UltraLabel();
            this.ultraLabel124 = new UltraLabel();
            this.ultraLabel116 = new UltraLabel();
            this.dtSamlBindings = new DataTable();
            this.dataColumn52 = new DataColumn();
            this.dataColumn53 = new DataColumn();
            this.ultraLabel125 = new UltraLabel();
            this.ultraGroupBox43 = new UltraGroupBox();
            this.txtSpdCertificateName = new UltraTextEditor();
            this.ultraLabel127 = new UltraLabel();
            this.ultraLabel126 = new UltraLabel();
            this.ultraLabel115 = new UltraLabel();
            this.ultraLabel114 = new UltraLabel();
            this.ultraLabel101 = new UltraLabel();
            this.txtSpdOrganizationUrl = new UltraTextEditor();
            this.txtSpdOrganizationName = new UltraTextEditor();
            this.ultraLabel100 = new UltraLabel();
            this.txtSpdMonitorEntityId = new UltraTextEditor();
            this.txtSpdMonitorUrl = new UltraTextEditor();
            this.ultraLabel99 = new UltraLabel();
            this.optSamlBinding = new UltraOptionSet();
            this.txtSpdColdEntityId = new UltraTextEditor();
            this.txtSpdColdUrl = new UltraTextEditor();
            this.btnFindFormatFieldsCTeOS = new UltraButton();
            this.txtFormatFieldsCTeOS = new UltraTextEditor();
            this.ultraLabel113 = new UltraLabel();
            this.tabEventReason = new UltraTabPageControl();
            this.chkUseEventReason = new UltraCheckEditor();
            this.toolStrip4 = new ToolStrip();
            this.btnAddReason = new ToolStripButton();
            this.btnEditReason = new ToolStripButton();
            this.btnRemoveReason = new ToolStripButton();
            this.gridEventReasons = new UltraGrid();
            this.dtEventReasons = new DataTable();
            this.dataColumn54 = new DataColumn();
            this.dataColumn55 = new DataColumn();
            this.dataColumn56 = new DataColumn();
            this.ultraLabel128 = new UltraLabel();
            this.ultraGroupBox47 = new UltraGroupBox();
            this.pictureBox17 = new PictureBox();
            this.chkRemoveCDATAInfAdProd = new UltraCheckEditor();
            this.chkDisableSchemaValidation = new UltraCheckEditor();
            this.groupBox3 = new GroupBox();
            this.ultraLabel129 = new UltraLabel();
            this.ultraLabel130 = new UltraLabel();
            this.ultraLabel131 = new UltraLabel();
            this.cmbSGBDDC_Config = new UltraCombo();
            this.ultraLabel132 = new UltraLabel();
            this.txtPasswordDC_Config = new UltraTextEditor();
            this.ultraLabel133 = new UltraLabel();
            this.ultraLabel134 = new UltraLabel();
            this.txtServerDC_Config = new UltraTextEditor();
            this.txtDatabaseDC_Config = new UltraTextEditor();
            this.txtExtraInfoDC_Config = new UltraTextEditor();
            this.btnTestDCConnection_Config = new UltraButton();
            this.txtUserDC_Config = new UltraTextEditor();
            this.groupBox2 = new GroupBox();
            this.txtEnviroment = new UltraTextEditor();
            this.ultraLabel135 = new UltraLabel();
            this.tabNumberFailure = new UltraTabPageControl();
            this.cmbInstance = new UltraCombo();
            this.ultraLabel136 = new UltraLabel();
            this.chkActiveNumberFailure = new CheckBox();
            this.ultraLabel137 = new UltraLabel();
            this.ultraGroupBox48 = new UltraGroupBox();
            this.pictureBox18 = new PictureBox();
            this.txtHourBegin = new UltraMaskedEdit();
            this.ultraLabel138 = new UltraLabel();
            this.ultraLabel139 = new UltraLabel();
            this.cmbDateBegin = new UltraDateTimeEditor();
            this.dtInstances = new DataTable();
            this.dataColumn57 = new DataColumn();
            this.dataColumn58 = new DataColumn();
            this.chkDisableRejections = new CheckBox();
            this.tabConnectionsString = new UltraTabPageControl();
            this.ultraLabel140 = new UltraLabel();
            this.ultraGroupBox42 = new UltraGroupBox();
            this.pictureBox23 = new PictureBox();
            this.toolStrip5 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.dtConnections = new DataTable();
            this.dataColumn59 = new DataColumn();
            this.dataColumn60 = new DataColumn();
            this.dataColumn61 = new DataColumn();
            this.dataColumn62 = new DataColumn();
            this.gridConnections = new UltraGrid();
            this.dataColumn63 = new DataColumn();
            this.txtLinkColdWeb = new UltraTextEditor();
            this.ultraLabel142 = new UltraLabel();
            this.ultraLabel141 = new UltraLabel();
            this.txtLinkeMonitor = new UltraTextEditor();
            this.chkUseValidateSchemasBeforeSend = new UltraCheckEditor();
            this.ultraLabel143 = new UltraLabel();
            this.ultraGroupBox49 = new UltraGroupBox();
            this.ultraLabel144 = new UltraLabel();
            this.txtCertificatesUrlWebApi = new UltraTextEditor();
            this.ultraLabel62 = new UltraLabel();
            this.rbSeparator = new UltraOptionSet();
            this.btnExportCertificates = new UltraButton();
            this.ultraLabel145 = new UltraLabel();
            this.ultraLabel146 = new UltraLabel();
            this.txtExpirationTime = new UltraNumericEditor();
            this.txtRedisAddress = new UltraTextEditor();
            this.ultraButton5 = new UltraButton();
            this.btnValidateCertUrl = new UltraButton();
            this.txtCacheUpdateInterval = new UltraNumericEditor();
            this.ultraLabel147 = new UltraLabel();
            this.btValidateConnectionBD = new UltraButton();
            this.chkReturnStatusCompletedEPECSyncAttemptsWSCS = new CheckBox();
            this.txtContingencyEPECTotalPrintCTe = new UltraNumericEditor();
            this.ultraLabel63 = new UltraLabel();
            this.txtContingencyOffLineTotalPrintCTe = new UltraNumericEditor();
            this.ultraLabelContingencyOffLineCTe = new UltraLabel();
            this.txtContingencyEPECTotalPrintNFe = new UltraNumericEditor();
            this.ultraLabel64 = new UltraLabel();
            this.txtContingencyTotalPrintMDFe = new UltraNumericEditor();
            this.ultraLabel92 = new UltraLabel();
            this.txtContingencyTotalPrintCTe = new UltraNumericEditor();
            this.ultraLabel148 = new UltraLabel();
            this.txtContingencyTotalPrintNFe = new UltraNumericEditor();
            this.ultraLabel149 = new UltraLabel();
            this.tabCentral = new UltraTabPageControl();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.ultraNumericEditor2 = new UltraNumericEditor();
            this.ultraTextEditor11 = new UltraTextEditor();
            this.ultraNumericEditor3 = new UltraNumericEditor();
            this.ultraLabel150 = new UltraLabel();
            this.ultraLabel151 = new UltraLabel();
            this.ultraLabel152 = new UltraLabel();
            this.checkBox4 = new CheckBox();
            this.ultraGroupBox52 = new UltraGroupBox();
            this.ultraGroupBox53 = new UltraGroupBox();
            this.ultraButton6 = new UltraButton();
            this.ultraCombo3 = new UltraCombo();
            this.ultraButton7 = new UltraButton();
            this.ultraLabel153 = new UltraLabel();
            this.ultraTextEditor12 = new UltraTextEditor();
            this.ultraTextEditor13 = new UltraTextEditor();
            this.ultraLabel154 = new UltraLabel();
            this.ultraTextEditor14 = new UltraTextEditor();
            this.ultraTextEditor15 = new UltraTextEditor();
            this.ultraTextEditor16 = new UltraTextEditor();
            this.ultraLabel155 = new UltraLabel();
            this.ultraLabel156 = new UltraLabel();
            this.ultraLabel157 = new UltraLabel();
            this.ultraLabel158 = new UltraLabel();
            this.ultraTextEditor17 = new UltraTextEditor();
            this.ultraLabel159 = new UltraLabel();
            this.ultraGroupBox54 = new UltraGroupBox();
            this.ultraNumericEditor4 = new UltraNumericEditor();
            this.ultraMaskedEdit2 = new UltraMaskedEdit();
            this.ultraLabel160 = new UltraLabel();
            this.ultraCheckEditor4 = new UltraCheckEditor();
            this.ultraLabel161 = new UltraLabel();
            this.ultraGroupBox55 = new UltraGroupBox();
            this.ultraButton8 = new UltraButton();
            this.ultraLabel162 = new UltraLabel();
            this.ultraTextEditor18 = new UltraTextEditor();
            this.ultraLabel163 = new UltraLabel();
            this.checkBox5 = new CheckBox();
            this.ultraGroupBox56 = new UltraGroupBox();
            this.checkBox6 = new CheckBox();
            this.pictureBox24 = new PictureBox();
            this.ultraTabSharedControlsPage3 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.ultraGroupBox57 = new UltraGroupBox();
            this.ultraNumericEditor5 = new UltraNumericEditor();
            this.ultraNumericEditor6 = new UltraNumericEditor();
            this.checkBox7 = new CheckBox();
            this.ultraLabel164 = new UltraLabel();
            this.ultraLabel165 = new UltraLabel();
            this.ultraLabel166 = new UltraLabel();
            this.ultraLabel167 = new UltraLabel();
            this.ultraGroupBox58 = new UltraGroupBox();
            this.ultraNumericEditor7 = new UltraNumericEditor();
            this.ultraLabel168 = new UltraLabel();
            this.toolStrip6 = new ToolStrip();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripButton();
            this.ultraGrid1 = new UltraGrid();
            this.ultraGroupBox59 = new UltraGroupBox();
            this.ultraNumericEditor8 = new UltraNumericEditor();
            this.ultraMaskedEdit3 = new UltraMaskedEdit();
            this.ultraLabel169 = new UltraLabel();
            this.ultraCheckEditor5 = new UltraCheckEditor();
            this.ultraLabel170 = new UltraLabel();
            this.ultraGroupBox60 = new UltraGroupBox();
            this.ultraButton9 = new UltraButton();
            this.ultraTextEditor19 = new UltraTextEditor();
            this.ultraLabel171 = new UltraLabel();
            this.ultraGroupBox61 = new UltraGroupBox();
            this.pictureBox25 = new PictureBox();
            this.ultraTabPageControl3 = new UltraTabPageControl();
            this.ultraGroupBox62 = new UltraGroupBox();
            this.ultraCheckEditor6 = new UltraCheckEditor();
            this.ultraCheckEditor7 = new UltraCheckEditor();
            this.ultraGroupBox63 = new UltraGroupBox();
            this.ultraOptionSet1 = new UltraOptionSet();
            this.ultraLabel172 = new UltraLabel();
            this.ultraCheckEditor8 = new UltraCheckEditor();
            this.ultraCheckEditor9 = new UltraCheckEditor();
            this.ultraCheckEditor10 = new UltraCheckEditor();
            this.ultraCheckEditor11 = new UltraCheckEditor();
            this.ultraGroupBox64 = new UltraGroupBox();
            this.ultraLabel173 = new UltraLabel();
            this.pictureBox26 = new PictureBox();
            this.ultraTabPageControl4 = new UltraTabPageControl();
            this.ultraGroupBox65 = new UltraGroupBox();
            this.ultraNumericEditor9 = new UltraNumericEditor();
            this.ultraTextEditor20 = new UltraTextEditor();
            this.ultraTextEditor21 = new UltraTextEditor();
            this.ultraLabel174 = new UltraLabel();
            this.ultraTextEditor22 = new UltraTextEditor();
            this.ultraLabel175 = new UltraLabel();
            this.ultraLabel176 = new UltraLabel();
            this.ultraCheckEditor12 = new UltraCheckEditor();
            this.ultraLabel177 = new UltraLabel();
            this.ultraLabel178 = new UltraLabel();
            this.ultraTextEditor23 = new UltraTextEditor();
            this.ultraCheckEditor13 = new UltraCheckEditor();
            this.ultraGroupBox66 = new UltraGroupBox();
            this.ultraLabel179 = new UltraLabel();
            this.pictureBox27 = new PictureBox();
            this.ultraTabPageControl5 = new UltraTabPageControl();
            this.ultraGroupBox67 = new UltraGroupBox();
            this.ultraNumericEditor10 = new UltraNumericEditor();
            this.ultraLabel180 = new UltraLabel();
            this.ultraButton10 = new UltraButton();
            this.ultraTextEditor24 = new UltraTextEditor();
            this.ultraLabel181 = new UltraLabel();
            this.ultraTextEditor25 = new UltraTextEditor();
            this.ultraLabel182 = new UltraLabel();
            this.ultraTextEditor26 = new UltraTextEditor();
            this.ultraLabel183 = new UltraLabel();
            this.ultraTextEditor27 = new UltraTextEditor();
            this.ultraLabel184 = new UltraLabel();
            this.ultraCheckEditor14 = new UltraCheckEditor();
            this.ultraCheckEditor15 = new UltraCheckEditor();
            this.ultraTextEditor28 = new UltraTextEditor();
            this.ultraLabel185 = new UltraLabel();
            this.ultraTextEditor29 = new UltraTextEditor();
            this.ultraLabel186 = new UltraLabel();
            this.ultraButton11 = new UltraButton();
            this.ultraGroupBox68 = new UltraGroupBox();
            this.ultraCheckEditor16 = new UltraCheckEditor();
            this.ultraCheckEditor17 = new UltraCheckEditor();
            this.ultraCheckEditor18 = new UltraCheckEditor();
            this.ultraCheckEditor19 = new UltraCheckEditor();
            this.ultraCheckEditor20 = new UltraCheckEditor();
            this.ultraGroupBox69 = new UltraGroupBox();
            this.ultraNumericEditor11 = new UltraNumericEditor();
            this.ultraLabel187 = new UltraLabel();
            this.ultraNumericEditor12 = new UltraNumericEditor();
            this.ultraLabel188 = new UltraLabel();
            this.ultraNumericEditor13 = new UltraNumericEditor();
            this.ultraLabel189 = new UltraLabel();
            this.ultraNumericEditor14 = new UltraNumericEditor();
            this.ultraLabel190 = new UltraLabel();
            this.ultraNumericEditor15 = new UltraNumericEditor();
            this.ultraLabel191 = new UltraLabel();
            this.ultraCheckEditor21 = new UltraCheckEditor();
            this.ultraNumericEditor16 = new UltraNumericEditor();
            this.ultraLabel192 = new UltraLabel();
            this.ultraNumericEditor17 = new UltraNumericEditor();
            this.ultraLabel193 = new UltraLabel();
            this.ultraCheckEditor22 = new UltraCheckEditor();
            this.ultraLabel194 = new UltraLabel();
            this.ultraGroupBox70 = new UltraGroupBox();
            this.pictureBox28 = new PictureBox();
            this.ultraTabPageControl6 = new UltraTabPageControl();
            this.ultraCombo4 = new UltraCombo();
            this.ultraButton12 = new UltraButton();
            this.ultraTextEditor30 = new UltraTextEditor();
            this.ultraLabel195 = new UltraLabel();
            this.ultraTextEditor31 = new UltraTextEditor();
            this.ultraLabel196 = new UltraLabel();
            this.ultraLabel197 = new UltraLabel();
            this.ultraLabel198 = new UltraLabel();
            this.ultraLabel199 = new UltraLabel();
            this.ultraTextEditor32 = new UltraTextEditor();
            this.ultraTextEditor33 = new UltraTextEditor();
            this.ultraTextEditor34 = new UltraTextEditor();
            this.ultraLabel200 = new UltraLabel();
            this.ultraGroupBox71 = new UltraGroupBox();
            this.ultraLabel201 = new UltraLabel();
            this.pictureBox29 = new PictureBox();
            this.ultraTabPageControl7 = new UltraTabPageControl();
            this.ultraCheckEditor23 = new UltraCheckEditor();
            this.ultraCheckEditor24 = new UltraCheckEditor();
            this.toolStrip7 = new ToolStrip();
            this.toolStripButton6 = new ToolStripButton();
            this.toolStripButton7 = new ToolStripButton();
            this.toolStripButton8 = new ToolStripButton();
            this.ultraGrid2 = new UltraGrid();
            this.ultraLabel202 = new UltraLabel();
            this.ultraGroupBox72 = new UltraGroupBox();
            this.pictureBox30 = new PictureBox();
            this.ultraTabPageControl8 = new UltraTabPageControl();
            this.ultraCheckEditor25 = new UltraCheckEditor();
            this.ultraGroupBox73 = new UltraGroupBox();
            this.ultraButton13 = new UltraButton();
            this.ultraTextEditor35 = new UltraTextEditor();
            this.ultraLabel203 = new UltraLabel();
            this.ultraButton14 = new UltraButton();
            this.ultraTextEditor36 = new UltraTextEditor();
            this.ultraLabel204 = new UltraLabel();
            this.ultraTextEditor37 = new UltraTextEditor();
            this.ultraLabel205 = new UltraLabel();
            this.ultraButton15 = new UltraButton();
            this.ultraTextEditor38 = new UltraTextEditor();
            this.ultraLabel206 = new UltraLabel();
            this.ultraButton16 = new UltraButton();
            this.ultraTextEditor39 = new UltraTextEditor();
            this.ultraLabel207 = new UltraLabel();
            this.ultraLabel208 = new UltraLabel();
            this.ultraGroupBox74 = new UltraGroupBox();
            this.pictureBox31 = new PictureBox();
            this.ultraTabPageControl9 = new UltraTabPageControl();
            this.ultraButton17 = new UltraButton();
            this.ultraButton18 = new UltraButton();
            this.toolStrip8 = new ToolStrip();
            this.toolStripButton9 = new ToolStripButton();
            this.toolStripButton10 = new ToolStripButton();
            this.toolStripButton11 = new ToolStripButton();
            this.ultraGrid3 = new UltraGrid();
            this.ultraTabPageControl10 = new UltraTabPageControl();
            this.ultraGroupBox75 = new UltraGroupBox();
            this.ultraButton19 = new UltraButton();
            this.ultraButton20 = new UltraButton();
            this.ultraTextEditor40 = new UltraTextEditor();
            this.ultraLabel209 = new UltraLabel();
            this.ultraTextEditor41 = new UltraTextEditor();
            this.ultraLabel210 = new UltraLabel();
            this.ultraGroupBox76 = new UltraGroupBox();
            this.ultraButton21 = new UltraButton();
            this.ultraTextEditor42 = new UltraTextEditor();
            this.ultraLabel211 = new UltraLabel();
            this.ultraButton22 = new UltraButton();
            this.ultraTextEditor43 = new UltraTextEditor();
            this.ultraLabel212 = new UltraLabel();
            this.ultraLabel213 = new UltraLabel();
            this.ultraGroupBox77 = new UltraGroupBox();
            this.pictureBox32 = new PictureBox();
            this.ultraTabPageControl12 = new UltraTabPageControl();
            this.ultraGroupBox78 = new UltraGroupBox();
            this.ultraCheckEditor26 = new UltraCheckEditor();
            this.ultraTextEditor44 = new UltraTextEditor();
            this.ultraButton23 = new UltraButton();
            this.ultraLabel214 = new UltraLabel();
            this.ultraTextEditor45 = new UltraTextEditor();
            this.ultraTextEditor46 = new UltraTextEditor();
            this.ultraButton24 = new UltraButton();
            this.ultraLabel215 = new UltraLabel();
            this.ultraNumericEditor18 = new UltraNumericEditor();
            this.ultraButton25 = new UltraButton();
            this.ultraButton26 = new UltraButton();
            this.ultraCombo5 = new UltraCombo();
            this.ultraLabel216 = new UltraLabel();
            this.ultraTextEditor47 = new UltraTextEditor();
            this.ultraTextEditor48 = new UltraTextEditor();
            this.ultraLabel217 = new UltraLabel();
            this.ultraTextEditor49 = new UltraTextEditor();
            this.ultraTextEditor50 = new UltraTextEditor();
            this.ultraTextEditor51 = new UltraTextEditor();
            this.ultraLabel218 = new UltraLabel();
            this.ultraLabel219 = new UltraLabel();
            this.ultraLabel220 = new UltraLabel();
            this.ultraLabel221 = new UltraLabel();
            this.ultraLabel222 = new UltraLabel();
            this.ultraLabel223 = new UltraLabel();
            this.checkBox8 = new CheckBox();
            this.checkBox9 = new CheckBox();
            this.ultraLabel224 = new UltraLabel();
            this.ultraGroupBox79 = new UltraGroupBox();
            this.pictureBox33 = new PictureBox();
            this.ultraTabPageControl13 = new UltraTabPageControl();
            this.ultraProgressBar1 = new UltraProgressBar();
            this.ultraGroupBox80 = new UltraGroupBox();
            this.ultraGroupBox81 = new UltraGroupBox();
            this.groupBox4 = new GroupBox();
            this.ultraLabel225 = new UltraLabel();
            this.ultraLabel226 = new UltraLabel();
            this.ultraLabel227 = new UltraLabel();
            this.ultraCombo6 = new UltraCombo();
            this.ultraLabel228 = new UltraLabel();
            this.ultraTextEditor52 = new UltraTextEditor();
            this.ultraLabel229 = new UltraLabel();
            this.ultraLabel230 = new UltraLabel();
            this.ultraTextEditor53 = new UltraTextEditor();
            this.ultraTextEditor54 = new UltraTextEditor();
            this.ultraTextEditor55 = new UltraTextEditor();
            this.ultraButton27 = new UltraButton();
            this.ultraTextEditor56 = new UltraTextEditor();
            this.groupBox5 = new GroupBox();
            this.ultraLabel231 = new UltraLabel();
            this.ultraLabel232 = new UltraLabel();
            this.ultraLabel233 = new UltraLabel();
            this.ultraCombo7 = new UltraCombo();
            this.ultraLabel234 = new UltraLabel();
            this.ultraTextEditor57 = new UltraTextEditor();
            this.ultraLabel235 = new UltraLabel();
            this.ultraLabel236 = new UltraLabel();
            this.ultraTextEditor58 = new UltraTextEditor();
            this.ultraTextEditor59 = new UltraTextEditor();
            this.ultraTextEditor60 = new UltraTextEditor();
            this.ultraButton28 = new UltraButton();
            this.ultraTextEditor61 = new UltraTextEditor();
            this.ultraButton29 = new UltraButton();
            this.ultraButton30 = new UltraButton();
            this.pictureBox34 = new PictureBox();
            this.ultraLabel237 = new UltraLabel();
            this.ultraTabPageControl14 = new UltraTabPageControl();
            this.ultraGroupBox82 = new UltraGroupBox();
            this.ultraButton31 = new UltraButton();
            this.ultraTextEditor62 = new UltraTextEditor();
            this.ultraLabel238 = new UltraLabel();
            this.ultraGroupBox83 = new UltraGroupBox();
            this.ultraLabel239 = new UltraLabel();
            this.pictureBox35 = new PictureBox();
            this.ultraTabPageControl15 = new UltraTabPageControl();
            this.ultraGroupBox84 = new UltraGroupBox();
            this.ultraButton32 = new UltraButton();
            this.ultraLabel240 = new UltraLabel();
            this.ultraNumericEditor19 = new UltraNumericEditor();
            this.ultraLabel241 = new UltraLabel();
            this.ultraLabel242 = new UltraLabel();
            this.ultraTextEditor63 = new UltraTextEditor();
            this.ultraGroupBox85 = new UltraGroupBox();
            this.ultraLabel243 = new UltraLabel();
            this.ultraOptionSet2 = new UltraOptionSet();
            this.ultraGrid4 = new UltraGrid();
            this.ultraButton33 = new UltraButton();
            this.ultraGroupBox86 = new UltraGroupBox();
            this.ultraButton34 = new UltraButton();
            this.ultraTextEditor64 = new UltraTextEditor();
            this.ultraLabel244 = new UltraLabel();
            this.ultraLabel245 = new UltraLabel();
            this.ultraTextEditor65 = new UltraTextEditor();
            this.ultraButton35 = new UltraButton();
            this.ultraLabel246 = new UltraLabel();
            this.ultraTextEditor66 = new UltraTextEditor();
            this.ultraTextEditor67 = new UltraTextEditor();
            this.ultraLabel247 = new UltraLabel();
            this.ultraButton36 = new UltraButton();
            this.ultraButton37 = new UltraButton();
            this.ultraLabel248 = new UltraLabel();
            this.ultraTextEditor68 = new UltraTextEditor();
            this.pictureBox36 = new PictureBox();
            this.ultraLabel249 = new UltraLabel();
            this.ultraGroupBox87 = new UltraGroupBox();
            this.ultraTabPageControl16 = new UltraTabPageControl();
            this.ultraGroupBox88 = new UltraGroupBox();
            this.ultraTextEditor69 = new UltraTextEditor();
            this.ultraTextEditor70 = new UltraTextEditor();
            this.ultraTextEditor71 = new UltraTextEditor();
            this.ultraTextEditor72 = new UltraTextEditor();
            this.ultraTextEditor73 = new UltraTextEditor();
            this.ultraTextEditor74 = new UltraTextEditor();
            this.ultraTextEditor75 = new UltraTextEditor();
            this.ultraTextEditor76 = new UltraTextEditor();
            this.ultraLabel250 = new UltraLabel();
            this.ultraLabel251 = new UltraLabel();
            this.ultraLabel252 = new UltraLabel();
            this.ultraLabel253 = new UltraLabel();
            this.ultraLabel254 = new UltraLabel();
            this.ultraLabel255 = new UltraLabel();
            this.ultraGroupBox89 = new UltraGroupBox();
            this.ultraTextEditor77 = new UltraTextEditor();
            this.ultraTextEditor78 = new UltraTextEditor();
            this.ultraTextEditor79 = new UltraTextEditor();
            this.ultraTextEditor80 = new UltraTextEditor();
            this.ultraTextEditor81 = new UltraTextEditor();
            this.ultraTextEditor82 = new UltraTextEditor();
            this.ultraTextEditor83 = new UltraTextEditor();
            this.ultraTextEditor84 = new UltraTextEditor();
            this.ultraLabel256 = new UltraLabel();
            this.ultraLabel257 = new UltraLabel();
            this.ultraLabel258 = new UltraLabel();
            this.ultraLabel259 = new UltraLabel();
            this.ultraLabel260 = new UltraLabel();
            this.ultraLabel261 = new UltraLabel();
            this.pictureBox37 = new PictureBox();
            this.ultraLabel262 = new UltraLabel();
            this.ultraGroupBox90 = new UltraGroupBox();
            this.ultraTabPageControl17 = new UltraTabPageControl();
            this.ultraGroupBox91 = new UltraGroupBox();
            this.ultraCheckEditor27 = new UltraCheckEditor();
            this.ultraTextEditor85 = new UltraTextEditor();
            this.ultraLabel263 = new UltraLabel();
            this.ultraLabel264 = new UltraLabel();
            this.ultraButton38 = new UltraButton();
            this.ultraTextEditor86 = new UltraTextEditor();
            this.ultraLabel265 = new UltraLabel();
            this.ultraTextEditor87 = new UltraTextEditor();
            this.ultraButton39 = new UltraButton();
            this.ultraTextEditor88 = new UltraTextEditor();
            this.ultraLabel266 = new UltraLabel();
            this.ultraButton40 = new UltraButton();
            this.ultraTextEditor89 = new UltraTextEditor();
            this.ultraLabel267 = new UltraLabel();
            this.ultraLabel268 = new UltraLabel();
            this.ultraGroupBox92 = new UltraGroupBox();
            this.pictureBox38 = new PictureBox();
            this.ultraTabPageControl18 = new UltraTabPageControl();
            this.groupBox6 = new GroupBox();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.ultraNumericEditor20 = new UltraNumericEditor();
            this.ultraNumericEditor21 = new UltraNumericEditor();
            this.label16 = new Label();
            this.label17 = new Label();
            this.label18 = new Label();
            this.checkBox10 = new CheckBox();
            this.ultraGroupBox93 = new UltraGroupBox();
            this.ultraLabel269 = new UltraLabel();
            this.pictureBox39 = new PictureBox();
            this.groupBox7 = new GroupBox();
            this.checkBox11 = new CheckBox();
            this.ultraNumericEditor22 = new UltraNumericEditor();
            this.ultraNumericEditor23 = new UltraNumericEditor();
            this.label19 = new Label();
            this.label20 = new Label();
            this.label21 = new Label();
            this.label22 = new Label();
            this.checkBox12 = new CheckBox();
            this.ultraTabPageControl19 = new UltraTabPageControl();
            this.ultraNumericEditor24 = new UltraNumericEditor();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.ultraLabel270 = new UltraLabel();
            this.ultraCheckEditor28 = new UltraCheckEditor();
            this.ultraLabel271 = new UltraLabel();
            this.ultraGroupBox94 = new UltraGroupBox();
            this.pictureBox40 = new PictureBox();
            this.ultraTabPageControl20 = new UltraTabPageControl();
            this.ultraGroupBox95 = new UltraGroupBox();
            this.ultraTextEditor90 = new UltraTextEditor();
            this.ultraTextEditor91 = new UltraTextEditor();
            this.ultraLabel272 = new UltraLabel();
            this.ultraTextEditor92 = new UltraTextEditor();
            this.ultraLabel273 = new UltraLabel();
            this.ultraLabel274 = new UltraLabel();
            this.ultraLabel275 = new UltraLabel();
            this.ultraLabel276 = new UltraLabel();
            this.ultraTextEditor93 = new UltraTextEditor();
            this.ultraTextEditor94 = new UltraTextEditor();
            this.ultraLabel277 = new UltraLabel();
            this.ultraTextEditor95 = new UltraTextEditor();
            this.ultraTextEditor96 = new UltraTextEditor();
            this.ultraLabel278 = new UltraLabel();
            this.ultraGroupBox96 = new UltraGroupBox();
            this.ultraOptionSet3 = new UltraOptionSet();
            this.ultraLabel279 = new UltraLabel();
            this.ultraLabel280 = new UltraLabel();
            this.ultraCheckEditor29 = new UltraCheckEditor();
            this.ultraLabel281 = new UltraLabel();
            this.ultraLabel282 = new UltraLabel();
            this.ultraTextEditor97 = new UltraTextEditor();
            this.ultraTextEditor98 = new UltraTextEditor();
            this.ultraTextEditor99 = new UltraTextEditor();
            this.ultraLabel283 = new UltraLabel();
            this.ultraGroupBox97 = new UltraGroupBox();
            this.pictureBox41 = new PictureBox();
            this.ultraCheckEditor30 = new UltraCheckEditor();
            this.ultraTabPageControl21 = new UltraTabPageControl();
            this.ultraLabel284 = new UltraLabel();
            this.ultraGroupBox98 = new UltraGroupBox();
            this.pictureBox42 = new PictureBox();
            this.ultraGrid5 = new UltraGrid();
            this.toolStrip9 = new ToolStrip();
            this.toolStripButton12 = new ToolStripButton();
            this.toolStripButton13 = new ToolStripButton();
            this.toolStripButton14 = new ToolStripButton();
            this.ultraTabPageControl22 = new UltraTabPageControl();
            this.checkBox13 = new CheckBox();
            this.ultraLabel285 = new UltraLabel();
            this.ultraDateTimeEditor1 = new UltraDateTimeEditor();
            this.ultraMaskedEdit4 = new UltraMaskedEdit();
            this.ultraLabel286 = new UltraLabel();
            this.ultraCombo8 = new UltraCombo();
            this.ultraLabel287 = new UltraLabel();
            this.checkBox14 = new CheckBox();
            this.ultraLabel288 = new UltraLabel();
            this.ultraGroupBox99 = new UltraGroupBox();
            this.pictureBox43 = new PictureBox();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraLabel289 = new UltraLabel();
            this.ultraGroupBox100 = new UltraGroupBox();
            this.pictureBox44 = new PictureBox();
            this.tabMonitor = new UltraTabPageControl();
            this.ultraLabel292 = new UltraLabel();
            this.ultraGroupBox103 = new UltraGroupBox();
            this.ultraLabel291 = new UltraLabel();
            this.ultraLabel290 = new UltraLabel();
            this.txtToolTipNewseMonitor = new UltraTextEditor();
            this.txtLinkNewseMonitor = new UltraTextEditor();
            this.chkUseLinkNews = new UltraCheckEditor();
            this.ultraGroupBox104 = new UltraGroupBox();
            this.pictureBox45 = new PictureBox();
            this.txtDFeCleanResultsQuantity = new UltraNumericEditor();
            this.ultraLabel293 = new UltraLabel();
            this.txtDFeCleanResultsInterval = new UltraNumericEditor();
            this.lbTxtIntervalCleaner = new UltraLabel();
            this.chkStoreSefazServiceStatus = new UltraCheckEditor();
            this.tabPix = new UltraTabPageControl();
            this.ultraGroupBox105 = new UltraGroupBox();
            this.ultraLabel308 = new UltraLabel();
            this.txtUrlApiConfig = new UltraTextEditor();
            this.ultraLabel305 = new UltraLabel();
            this.txtTimeBetweenAttemptsPix = new UltraNumericEditor();
            this.txtUrlIdentity = new UltraTextEditor();
            this.txtNumberOfAttemptsPix = new UltraNumericEditor();
            this.ultraLabel304 = new UltraLabel();
            this.ultraLabel306 = new UltraLabel();
            this.label23 = new Label();
            this.ultraLabel307 = new UltraLabel();
            this.txtUrlApi = new UltraTextEditor();
            this.chkUsePix = new CheckBox();
            this.ultraLabel303 = new UltraLabel();
            this.ultraGroupBox106 = new UltraGroupBox();
            this.pictureBox46 = new PictureBox();
            this.tabOkta = new UltraTabPageControl();
            this.ultraLabel299 = new UltraLabel();
            this.ultraGroupBox108 = new UltraGroupBox();
            this.pictureBox47 = new PictureBox();
            this.chkUseOkta = new UltraCheckEditor();
            this.ultraGroupBox107 = new UltraGroupBox();
            this.txtUrlColdWebLogin = new UltraTextEditor();
            this.txtUrlLogout = new UltraTextEditor();
            this.txtUrleMonitorLogin = new UltraTextEditor();
            this.txtUrl = new UltraTextEditor();
            this.txtClientId = new UltraTextEditor();
            this.txtClientSecret = new UltraTextEditor();
            this.ultraLabel301 = new UltraLabel();
            this.ultraLabel300 = new UltraLabel();
            this.ultraLabel296 = new UltraLabel();
            this.ultraLabel295 = new UltraLabel();
            this.ultraLabel297 = new UltraLabel();
            this.ultraLabel298 = new UltraLabel();
            this.ultraGroupBox109 = new UltraGroupBox();
            this.btnExportar = new Button();
            this.txtCaminhoArquivoConfig = new UltraTextEditor();
            this.ultraLabel302 = new UltraLabel();
            this.btnFindConfigFile = new UltraButton();
            this.cbUpdateReport = new CheckBox();
            this.ultraGroupBox110 = new UltraGroupBox();
            this.chkIsCentralAmbient = new UltraCheckEditor();
            this.groupLogo = new UltraGroupBox();
            this.btnClearLogoEntryMDFe = new UltraButton();
            this.btnClearLogoMDFe = new UltraButton();
            this.btnClearLogoEntryCTeOS = new UltraButton();
            this.btnClearLogoEntryCTe = new UltraButton();
            this.btnClearLogoCTe = new UltraButton();
            this.btnClearLogoEntryNFe = new UltraButton();
            this.btnClearLogoNFe = new UltraButton();
            this.btnFindLogoEntryCTeOS = new UltraButton();
            this.txtLogoEntryCTeOS = new UltraTextEditor();
            this.ultraLabel309 = new UltraLabel();
            this.btnFindLogoMDFe = new UltraButton();
            this.txtLogoMDFe = new UltraTextEditor();
            this.ultraLabel310 = new UltraLabel();
            this.btnFindLogoEntryMDFe = new UltraButton();
            this.txtLogoEntryMDFe = new UltraTextEditor();
            this.ultraLabel311 = new UltraLabel();
            this.btnFindLogoCTe = new UltraButton();
            this.txtLogoCTe = new UltraTextEditor();
            this.ultraLabel312 = new UltraLabel();
            this.btnFindLogoEntryCTe = new UltraButton();
            this.txtLogoEntryCTe = new UltraTextEditor();
            this.ultraLabel313 = new UltraLabel();
            this.btnFindLogoEntryNFe = new UltraButton();
            this.txtLogoEntryNFe = new UltraTextEditor();
            this.ultraLabel314 = new UltraLabel();
            this.btnFindLogoNFe = new UltraButton();
            this.txtLogoNFe = new UltraTextEditor();
            this.ultraLabel315 = new UltraLabel();
            this.SuspendLayout();
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Text = "ultraLabel3";
            this.ultraLabel3.AutoSize = true;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "btnSave";
            this.btnSave.AutoSize = true;
            this.pictureBox1.Name = "pictureBox1";
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Text = "ultraGroupBox2";
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Text = "ultraGroupBox3";
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Text = "ultraLabel7";
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Text = "ultraLabel14";
            this.ultraLabel14.AutoSize = true;
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Text = "ultraGroupBox4";
            this.pictureBox2.Name = "pictureBox2";
            this.ultraGroupBox13.Name = "ultraGroupBox13";
            this.ultraGroupBox13.Text = "ultraGroupBox13";
            this.chkDigitVerifierTXT.Name = "chkDigitVerifierTXT";
            this.chkDigitVerifierTXT.Text = "chkDigitVerifierTXT";
            this.chkDigitVerifierTXT.AutoSize = true;
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Text = "ultraGroupBox12";
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Text = "ultraLabel26";
            this.ultraLabel26.AutoSize = true;
            this.pictureBox6.Name = "pictureBox6";
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Text = "ultraCheckEditor1";
            this.ultraCheckEditor1.AutoSize = true;
            this.chkRemoveEmptySpaces.Name = "chkRemoveEmptySpaces";
            this.chkRemoveEmptySpaces.Text = "chkRemoveEmptySpaces";
            this.chkRemoveEmptySpaces.AutoSize = true;
            this.ultraGroupBox15.Name = "ultraGroupBox15";
            this.ultraGroupBox15.Text = "ultraGroupBox15";
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraLabel28.Name = "ultraLabel28";
            this.ultraLabel28.Text = "ultraLabel28";
            this.ultraLabel28.AutoSize = true;
            this.ultraLabel29.Name = "ultraLabel29";
            this.ultraLabel29.Text = "ultraLabel29";
            this.ultraLabel29.AutoSize = true;
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraLabel30.Name = "ultraLabel30";
            this.ultraLabel30.Text = "ultraLabel30";
            this.ultraLabel30.AutoSize = true;
            this.ultraTextEditor3.Name = "ultraTextEditor3";
            this.ultraCombo1.Name = "ultraCombo1";
            this.ultraLabel31.Name = "ultraLabel31";
            this.ultraLabel31.Text = "ultraLabel31";
            this.ultraLabel31.AutoSize = true;
            this.ultraCheckEditor2.Name = "ultraCheckEditor2";
            this.ultraCheckEditor2.Text = "ultraCheckEditor2";
            this.ultraCheckEditor2.AutoSize = true;
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Text = "ultraButton3";
            this.ultraButton3.AutoSize = true;
            this.ultraTextEditor4.Name = "ultraTextEditor4";
            this.ultraLabel32.Name = "ultraLabel32";
            this.ultraLabel32.Text = "ultraLabel32";
            this.ultraLabel32.AutoSize = true;
            this.ultraGroupBox16.Name = "ultraGroupBox16";
            this.ultraGroupBox16.Text = "ultraGroupBox16";
            this.ultraLabel42.Name = "ultraLabel42";
            this.ultraLabel42.Text = "ultraLabel42";
            this.ultraLabel42.AutoSize = true;
            this.txtProxyDomain.Name = "txtProxyDomain";
            this.ultraLabel46.Name = "ultraLabel46";
            this.ultraLabel46.Text = "ultraLabel46";
            this.ultraLabel46.AutoSize = true;
            this.ultraLabel45.Name = "ultraLabel45";
            this.ultraLabel45.Text = "ultraLabel45";
            this.ultraLabel45.AutoSize = true;
            this.chkAutentication.Name = "chkAutentication";
            this.chkAutentication.Text = "chkAutentication";
            this.chkAutentication.AutoSize = true;
            this.ultraLabel44.Name = "ultraLabel44";
            this.ultraLabel44.Text = "ultraLabel44";
            this.ultraLabel44.AutoSize = true;
            this.ultraLabel43.Name = "ultraLabel43";
            this.ultraLabel43.Text = "ultraLabel43";
            this.ultraLabel43.AutoSize = true;
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.chkProxyServer.Name = "chkProxyServer";
            this.chkProxyServer.Text = "chkProxyServer";
            this.chkProxyServer.AutoSize = true;
            this.ultraGroupBox18.Name = "ultraGroupBox18";
            this.ultraGroupBox18.Text = "ultraGroupBox18";
            this.ultraLabel47.Name = "ultraLabel47";
            this.ultraLabel47.Text = "ultraLabel47";
            this.ultraLabel47.AutoSize = true;
            this.pictureBox8.Name = "pictureBox8";
            this.txtProxyUser.Name = "txtProxyUser";
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.chkRemoveSpecialAndAccentedCharactersTXT.Name = "chkRemoveSpecialAndAccentedCharactersTXT";
            this.chkRemoveSpecialAndAccentedCharactersTXT.Text = "chkRemoveSpecialAndAccentedCharactersTXT";
            this.chkRemoveSpecialAndAccentedCharactersTXT.AutoSize = true;
            this.chkInsertAutomaticFields.Name = "chkInsertAutomaticFields";
            this.chkInsertAutomaticFields.Text = "chkInsertAutomaticFields";
            this.chkInsertAutomaticFields.AutoSize = true;
            this.ultraGroupBox23.Name = "ultraGroupBox23";
            this.ultraGroupBox23.Text = "ultraGroupBox23";
            this.chkVerifyImpression.Name = "chkVerifyImpression";
            this.chkVerifyImpression.Text = "chkVerifyImpression";
            this.chkVerifyImpression.AutoSize = true;
            this.ultraLabel56.Name = "ultraLabel56";
            this.ultraLabel56.Text = "ultraLabel56";
            this.ultraLabel56.AutoSize = true;
            this.ultraGroupBox21.Name = "ultraGroupBox21";
            this.ultraGroupBox21.Text = "ultraGroupBox21";
            this.pictureBox10.Name = "pictureBox10";
            this.txtTimeOoutAbortConfirmImpression.Name = "txtTimeOoutAbortConfirmImpression";
            this.ultraLabel57.Name = "ultraLabel57";
            this.ultraLabel57.Text = "ultraLabel57";
            this.ultraLabel57.AutoSize = true;
            this.btnFindB2BEmail.Name = "btnFindB2BEmail";
            this.btnFindB2BEmail.Text = "btnFindB2BEmail";
            this.btnFindB2BEmail.AutoSize = true;
            this.txtEmailB2B.Name = "txtEmailB2B";
            this.btnFindColdEmail.Name = "btnFindColdEmail";
            this.btnFindColdEmail.Text = "btnFindColdEmail";
            this.btnFindColdEmail.AutoSize = true;
            this.txtColdEmail.Name = "txtColdEmail";
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Text = "btnRemove";
            this.btnRemove.AutoSize = true;
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Text = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.txtPortImpressionControl.Name = "txtPortImpressionControl";
            this.ultraGroupBox14.Name = "ultraGroupBox14";
            this.ultraGroupBox14.Text = "ultraGroupBox14";
            this.btnFindERPPath.Name = "btnFindERPPath";
            this.btnFindERPPath.Text = "btnFindERPPath";
            this.btnFindERPPath.AutoSize = true;
            this.txtERPPrintServicePath.Name = "txtERPPrintServicePath";
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Text = "ultraLabel5";
            this.ultraLabel5.AutoSize = true;
            this.ultraGroupBox17.Name = "ultraGroupBox17";
            this.ultraGroupBox17.Text = "ultraGroupBox17";
            this.cbReenvMonitor.Name = "cbReenvMonitor";
            this.cbReenvMonitor.Text = "cbReenvMonitor";
            this.cbReenvMonitor.AutoSize = true;
            this.cbCompactCold.Name = "cbCompactCold";
            this.cbCompactCold.Text = "cbCompactCold";
            this.cbCompactCold.AutoSize = true;
            this.chkPrintDocWithContingencyEmissionType.Name = "chkPrintDocWithContingencyEmissionType";
            this.chkPrintDocWithContingencyEmissionType.Text = "chkPrintDocWithContingencyEmissionType";
            this.chkPrintDocWithContingencyEmissionType.AutoSize = true;
            this.chkKeepRepository.Name = "chkKeepRepository";
            this.chkKeepRepository.Text = "chkKeepRepository";
            this.chkKeepRepository.AutoSize = true;
            this.txtServerName.Name = "txtServerName";
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Text = "ultraLabel6";
            this.ultraLabel6.AutoSize = true;
            this.btnTestDatabaseConnection.Name = "btnTestDatabaseConnection";
            this.btnTestDatabaseConnection.Text = "btnTestDatabaseConnection";
            this.btnTestDatabaseConnection.AutoSize = true;
            this.txtExtraInfo.Name = "txtExtraInfo";
            this.lblExtra.Name = "lblExtra";
            this.lblExtra.Text = "lblExtra";
            this.lblExtra.AutoSize = true;
            this.txtPassword.Name = "txtPassword";
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Text = "ultraLabel9";
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Text = "ultraLabel10";
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Text = "ultraLabel11";
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Text = "ultraLabel12";
            this.ultraLabel12.AutoSize = true;
            this.txtServer.Name = "txtServer";
            this.txtUser.Name = "txtUser";
            this.txtDatabase.Name = "txtDatabase";
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Text = "ultraLabel13";
            this.ultraLabel13.AutoSize = true;
            this.ultraGroupBox22.Name = "ultraGroupBox22";
            this.ultraGroupBox22.Text = "ultraGroupBox22";
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Text = "ultraLabel8";
            this.ultraLabel8.AutoSize = true;
            this.pictureBox11.Name = "pictureBox11";
            this.cmbSGBD3.Name = "cmbSGBD3";
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Text = "ultraGroupBox5";
            this.lbB2bServiceTimeStart.Name = "lbB2bServiceTimeStart";
            this.lbB2bServiceTimeStart.Text = "lbB2bServiceTimeStart";
            this.lbB2bServiceTimeStart.AutoSize = true;
            this.chkAlwaysExecute.Name = "chkAlwaysExecute";
            this.chkAlwaysExecute.Text = "chkAlwaysExecute";
            this.chkAlwaysExecute.AutoSize = true;
            this.lbB2bServiceExecutionTime.Name = "lbB2bServiceExecutionTime";
            this.lbB2bServiceExecutionTime.Text = "lbB2bServiceExecutionTime";
            this.lbB2bServiceExecutionTime.AutoSize = true;
            this.txtB2BServiceTimeStart.Name = "txtB2BServiceTimeStart";
            this.txtB2BServiceExecutionTime.Name = "txtB2BServiceExecutionTime";
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Text = "ultraLabel16";
            this.ultraLabel16.AutoSize = true;
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Text = "ultraGroupBox6";
            this.pictureBox3.Name = "pictureBox3";
            this.ColdImportGrid.Name = "ColdImportGrid";
            this.toolStrip1.Name = "toolStrip1";
            this.groupColdProcessor.Name = "groupColdProcessor";
            this.groupColdProcessor.Text = "groupColdProcessor";
            this.txtColdServiceExecutionTime.Name = "txtColdServiceExecutionTime";
            this.txtColdServiceTimeStart.Name = "txtColdServiceTimeStart";
            this.lbColdServiceExecutionTime.Name = "lbColdServiceExecutionTime";
            this.lbColdServiceExecutionTime.Text = "lbColdServiceExecutionTime";
            this.lbColdServiceExecutionTime.AutoSize = true;
            this.chkAlwaysExecuteCold.Name = "chkAlwaysExecuteCold";
            this.chkAlwaysExecuteCold.Text = "chkAlwaysExecuteCold";
            this.chkAlwaysExecuteCold.AutoSize = true;
            this.lbColdServiceTimeStart.Name = "lbColdServiceTimeStart";
            this.lbColdServiceTimeStart.Text = "lbColdServiceTimeStart";
            this.lbColdServiceTimeStart.AutoSize = true;
            this.cbFilterStatusDoc.Name = "cbFilterStatusDoc";
            this.cbFilterStatusDoc.Text = "cbFilterStatusDoc";
            this.cbFilterStatusDoc.AutoSize = true;
            this.ultraGroupBox19.Name = "ultraGroupBox19";
            this.ultraGroupBox19.Text = "ultraGroupBox19";
            this.btnFindFormatFieldsNFe.Name = "btnFindFormatFieldsNFe";
            this.btnFindFormatFieldsNFe.Text = "btnFindFormatFieldsNFe";
            this.btnFindFormatFieldsNFe.AutoSize = true;
            this.txtFormatFieldsNFe.Name = "txtFormatFieldsNFe";
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Text = "ultraLabel20";
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Text = "ultraLabel22";
            this.ultraLabel22.AutoSize = true;
            this.ultraGroupBox20.Name = "ultraGroupBox20";
            this.ultraGroupBox20.Text = "ultraGroupBox20";
            this.pictureBox9.Name = "pictureBox9";
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.AutoSize = true;
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Text = "ultraGroupBox9";
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraMaskedEdit1.Name = "ultraMaskedEdit1";
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Text = "ultraLabel2";
            this.ultraLabel2.AutoSize = true;
            this.ultraCheckEditor3.Name = "ultraCheckEditor3";
            this.ultraCheckEditor3.Text = "ultraCheckEditor3";
            this.ultraCheckEditor3.AutoSize = true;
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Text = "ultraLabel17";
            this.ultraLabel17.AutoSize = true;
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Text = "ultraGroupBox10";
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "checkBox2";
            this.checkBox2.AutoSize = true;
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Text = "checkBox3";
            this.checkBox3.AutoSize = true;
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Text = "ultraButton1";
            this.ultraButton1.AutoSize = true;
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Text = "ultraLabel18";
            this.ultraLabel18.AutoSize = true;
            this.ultraTextEditor5.Name = "ultraTextEditor5";
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Text = "ultraLabel19";
            this.ultraLabel19.AutoSize = true;
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Text = "ultraGroupBox11";
            this.pictureBox5.Name = "pictureBox5";
            this.btnFindFormatFieldsCTe.Name = "btnFindFormatFieldsCTe";
            this.btnFindFormatFieldsCTe.Text = "btnFindFormatFieldsCTe";
            this.btnFindFormatFieldsCTe.AutoSize = true;
            this.txtFormatFieldsCTe.Name = "txtFormatFieldsCTe";
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Text = "ultraLabel23";
            this.ultraLabel23.AutoSize = true;
            this.toolStrip2.Name = "toolStrip2";
            this.gridContingencySeries.Name = "gridContingencySeries";
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Text = "btnStartService";
            this.btnStartService.AutoSize = true;
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Text = "btnStopService";
            this.btnStopService.AutoSize = true;
            this.cmbSGBDDC.Name = "cmbSGBDDC";
            this.btnTestDCConnection.Name = "btnTestDCConnection";
            this.btnTestDCConnection.Text = "btnTestDCConnection";
            this.btnTestDCConnection.AutoSize = true;
            this.txtExtraInfoDC.Name = "txtExtraInfoDC";
            this.ultraLabel37.Name = "ultraLabel37";
            this.ultraLabel37.Text = "ultraLabel37";
            this.ultraLabel37.AutoSize = true;
            this.txtPasswordDC.Name = "txtPasswordDC";
            this.ultraLabel39.Name = "ultraLabel39";
            this.ultraLabel39.Text = "ultraLabel39";
            this.ultraLabel39.AutoSize = true;
            this.ultraLabel40.Name = "ultraLabel40";
            this.ultraLabel40.Text = "ultraLabel40";
            this.ultraLabel40.AutoSize = true;
            this.ultraLabel41.Name = "ultraLabel41";
            this.ultraLabel41.Text = "ultraLabel41";
            this.ultraLabel41.AutoSize = true;
            this.ultraLabel48.Name = "ultraLabel48";
            this.ultraLabel48.Text = "ultraLabel48";
            this.ultraLabel48.AutoSize = true;
            this.txtServerDC.Name = "txtServerDC";
            this.txtUserDC.Name = "txtUserDC";
            this.txtDatabaseDC.Name = "txtDatabaseDC";
            this.ultraLabel49.Name = "ultraLabel49";
            this.ultraLabel49.Text = "ultraLabel49";
            this.ultraLabel49.AutoSize = true;
            this.ultraLabel50.Name = "ultraLabel50";
            this.ultraLabel50.Text = "ultraLabel50";
            this.ultraLabel50.AutoSize = true;
            this.pictureBox13.Name = "pictureBox13";
            this.ultraCombo2.Name = "ultraCombo2";
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Text = "ultraButton2";
            this.ultraButton2.AutoSize = true;
            this.ultraTextEditor6.Name = "ultraTextEditor6";
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Text = "ultraLabel24";
            this.ultraLabel24.AutoSize = true;
            this.ultraTextEditor7.Name = "ultraTextEditor7";
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Text = "ultraLabel25";
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Text = "ultraLabel27";
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel33.Name = "ultraLabel33";
            this.ultraLabel33.Text = "ultraLabel33";
            this.ultraLabel33.AutoSize = true;
            this.ultraLabel34.Name = "ultraLabel34";
            this.ultraLabel34.Text = "ultraLabel34";
            this.ultraLabel34.AutoSize = true;
            this.ultraTextEditor8.Name = "ultraTextEditor8";
            this.ultraTextEditor9.Name = "ultraTextEditor9";
            this.ultraTextEditor10.Name = "ultraTextEditor10";
            this.ultraLabel35.Name = "ultraLabel35";
            this.ultraLabel35.Text = "ultraLabel35";
            this.ultraLabel35.AutoSize = true;
            this.ultraGroupBox24.Name = "ultraGroupBox24";
            this.ultraGroupBox24.Text = "ultraGroupBox24";
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Text = "ultraLabel36";
            this.ultraLabel36.AutoSize = true;
            this.pictureBox12.Name = "pictureBox12";
            this.ultraGroupBox25.Name = "ultraGroupBox25";
            this.ultraGroupBox25.Text = "ultraGroupBox25";
            this.btnPublishConfigsDC.Name = "btnPublishConfigsDC";
            this.btnPublishConfigsDC.Text = "btnPublishConfigsDC";
            this.btnPublishConfigsDC.AutoSize = true;
            this.btnPublishFormsDC.Name = "btnPublishFormsDC";
            this.btnPublishFormsDC.Text = "btnPublishFormsDC";
            this.btnPublishFormsDC.AutoSize = true;
            this.prgBarDC.Name = "prgBarDC";
            this.groupDC.Name = "groupDC";
            this.groupDC.Text = "groupDC";
            this.txtProxyPort.Name = "txtProxyPort";
            this.ultraGroupBox26.Name = "ultraGroupBox26";
            this.ultraGroupBox26.Text = "ultraGroupBox26";
            this.btnFindInvalidEntryDirectory.Name = "btnFindInvalidEntryDirectory";
            this.btnFindInvalidEntryDirectory.Text = "btnFindInvalidEntryDirectory";
            this.btnFindInvalidEntryDirectory.AutoSize = true;
            this.txtInvalidEntryDirectory.Name = "txtInvalidEntryDirectory";
            this.ultraLabel52.Name = "ultraLabel52";
            this.ultraLabel52.Text = "ultraLabel52";
            this.ultraLabel52.AutoSize = true;
            this.ultraGroupBox27.Name = "ultraGroupBox27";
            this.ultraGroupBox27.Text = "ultraGroupBox27";
            this.ultraLabel51.Name = "ultraLabel51";
            this.ultraLabel51.Text = "ultraLabel51";
            this.ultraLabel51.AutoSize = true;
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox15.Name = "pictureBox15";
            this.ultraLabel54.Name = "ultraLabel54";
            this.ultraLabel54.Text = "ultraLabel54";
            this.ultraLabel54.AutoSize = true;
            this.ultraGroupBox29.Name = "ultraGroupBox29";
            this.ultraGroupBox29.Text = "ultraGroupBox29";
            this.txtCertificatesDests.Name = "txtCertificatesDests";
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Text = "ultraLabel61";
            this.ultraLabel61.AutoSize = true;
            this.btnFindBodySubject10Days.Name = "btnFindBodySubject10Days";
            this.btnFindBodySubject10Days.Text = "btnFindBodySubject10Days";
            this.btnFindBodySubject10Days.AutoSize = true;
            this.txtCertificatesBodySubject10Days.Name = "txtCertificatesBodySubject10Days";
            this.ultraLabel60.Name = "ultraLabel60";
            this.ultraLabel60.Text = "ultraLabel60";
            this.ultraLabel60.AutoSize = true;
            this.btnFindBodySubject20Days.Name = "btnFindBodySubject20Days";
            this.btnFindBodySubject20Days.Text = "btnFindBodySubject20Days";
            this.btnFindBodySubject20Days.AutoSize = true;
            this.txtCertificatesBodySubject20Days.Name = "txtCertificatesBodySubject20Days";
            this.ultraLabel59.Name = "ultraLabel59";
            this.ultraLabel59.Text = "ultraLabel59";
            this.ultraLabel59.AutoSize = true;
            this.btnFindBodySubject30Days.Name = "btnFindBodySubject30Days";
            this.btnFindBodySubject30Days.Text = "btnFindBodySubject30Days";
            this.btnFindBodySubject30Days.AutoSize = true;
            this.txtCertificatesBodySubject30Days.Name = "txtCertificatesBodySubject30Days";
            this.ultraLabel58.Name = "ultraLabel58";
            this.ultraLabel58.Text = "ultraLabel58";
            this.ultraLabel58.AutoSize = true;
            this.ultraGroupBox30.Name = "ultraGroupBox30";
            this.ultraGroupBox30.Text = "ultraGroupBox30";
            this.btnFindCertificatesEmail.Name = "btnFindCertificatesEmail";
            this.btnFindCertificatesEmail.Text = "btnFindCertificatesEmail";
            this.btnFindCertificatesEmail.AutoSize = true;
            this.ultraLabel55.Name = "ultraLabel55";
            this.ultraLabel55.Text = "ultraLabel55";
            this.ultraLabel55.AutoSize = true;
            this.txtCertificatesEmail.Name = "txtCertificatesEmail";
            this.ultraGroupBox31.Name = "ultraGroupBox31";
            this.ultraGroupBox31.Text = "ultraGroupBox31";
            this.gridCertificates.Name = "gridCertificates";
            this.ultraGroupBox32.Name = "ultraGroupBox32";
            this.ultraGroupBox32.Text = "ultraGroupBox32";
            this.ultraLabel66.Name = "ultraLabel66";
            this.ultraLabel66.Text = "ultraLabel66";
            this.ultraLabel66.AutoSize = true;
            this.txtColdServerIdentification.Name = "txtColdServerIdentification";
            this.ultraGroupBox33.Name = "ultraGroupBox33";
            this.ultraGroupBox33.Text = "ultraGroupBox33";
            this.cmbColdSGBD.Name = "cmbColdSGBD";
            this.btnTestColdConnection.Name = "btnTestColdConnection";
            this.btnTestColdConnection.Text = "btnTestColdConnection";
            this.btnTestColdConnection.AutoSize = true;
            this.ultraLabel72.Name = "ultraLabel72";
            this.ultraLabel72.Text = "ultraLabel72";
            this.ultraLabel72.AutoSize = true;
            this.txtColdExtraInfo.Name = "txtColdExtraInfo";
            this.txtColdServer.Name = "txtColdServer";
            this.ultraLabel67.Name = "ultraLabel67";
            this.ultraLabel67.Text = "ultraLabel67";
            this.ultraLabel67.AutoSize = true;
            this.txtColdDatabase.Name = "txtColdDatabase";
            this.txtColdPassword.Name = "txtColdPassword";
            this.txtColdUser.Name = "txtColdUser";
            this.ultraLabel68.Name = "ultraLabel68";
            this.ultraLabel68.Text = "ultraLabel68";
            this.ultraLabel68.AutoSize = true;
            this.ultraLabel71.Name = "ultraLabel71";
            this.ultraLabel71.Text = "ultraLabel71";
            this.ultraLabel71.AutoSize = true;
            this.ultraLabel69.Name = "ultraLabel69";
            this.ultraLabel69.Text = "ultraLabel69";
            this.ultraLabel69.AutoSize = true;
            this.ultraLabel70.Name = "ultraLabel70";
            this.ultraLabel70.Text = "ultraLabel70";
            this.ultraLabel70.AutoSize = true;
            this.btnGenerateColdFileGenTables.Name = "btnGenerateColdFileGenTables";
            this.btnGenerateColdFileGenTables.Text = "btnGenerateColdFileGenTables";
            this.btnGenerateColdFileGenTables.AutoSize = true;
            this.txtColdQtdeDocXML.Name = "txtColdQtdeDocXML";
            this.txtColdEndDownload.Name = "txtColdEndDownload";
            this.txtColdQtdeDocPDF.Name = "txtColdQtdeDocPDF";
            this.lblColdEndDownload.Name = "lblColdEndDownload";
            this.lblColdEndDownload.Text = "lblColdEndDownload";
            this.lblColdEndDownload.AutoSize = true;
            this.ultraLabel73.Name = "ultraLabel73";
            this.ultraLabel73.Text = "ultraLabel73";
            this.ultraLabel73.AutoSize = true;
            this.ultraLabel65.Name = "ultraLabel65";
            this.ultraLabel65.Text = "ultraLabel65";
            this.ultraLabel65.AutoSize = true;
            this.optSeparatorChar.Name = "optSeparatorChar";
            this.ultraLabel74.Name = "ultraLabel74";
            this.ultraLabel74.Text = "ultraLabel74";
            this.ultraLabel74.AutoSize = true;
            this.txtMsgReimpresso.Name = "txtMsgReimpresso";
            this.ultraLabel75.Name = "ultraLabel75";
            this.ultraLabel75.Text = "ultraLabel75";
            this.ultraLabel75.AutoSize = true;
            this.ultraGroupBox34.Name = "ultraGroupBox34";
            this.ultraGroupBox34.Text = "ultraGroupBox34";
            this.chkRemoveSpecialAndAccentedCharactersXML.Name = "chkRemoveSpecialAndAccentedCharactersXML";
            this.chkRemoveSpecialAndAccentedCharactersXML.Text = "chkRemoveSpecialAndAccentedCharactersXML";
            this.chkRemoveSpecialAndAccentedCharactersXML.AutoSize = true;
            this.ultraGroupBox35.Name = "ultraGroupBox35";
            this.ultraGroupBox35.Text = "ultraGroupBox35";
            this.toolStrip3.Name = "toolStrip3";
            this.EmailErrorsGrid.Name = "EmailErrorsGrid";
            this.txtEmailAttempt.Name = "txtEmailAttempt";
            this.ultraLabel76.Name = "ultraLabel76";
            this.ultraLabel76.Text = "ultraLabel76";
            this.ultraLabel76.AutoSize = true;
            this.ultraGroupBox41.Name = "ultraGroupBox41";
            this.ultraGroupBox41.Text = "ultraGroupBox41";
            this.txtVersionADeReturnProd.Name = "txtVersionADeReturnProd";
            this.txtVersionADeConsultProd.Name = "txtVersionADeConsultProd";
            this.txtVersionADeSendProd.Name = "txtVersionADeSendProd";
            this.txtVersionADeStatusProd.Name = "txtVersionADeStatusProd";
            this.txtWSADeReturnProd.Name = "txtWSADeReturnProd";
            this.txtWSADeConsultProd.Name = "txtWSADeConsultProd";
            this.txtWSADeSendProd.Name = "txtWSADeSendProd";
            this.txtWSADeStatusProd.Name = "txtWSADeStatusProd";
            this.ultraLabel86.Name = "ultraLabel86";
            this.ultraLabel86.Text = "ultraLabel86";
            this.ultraLabel86.AutoSize = true;
            this.ultraLabel87.Name = "ultraLabel87";
            this.ultraLabel87.Text = "ultraLabel87";
            this.ultraLabel87.AutoSize = true;
            this.ultraLabel88.Name = "ultraLabel88";
            this.ultraLabel88.Text = "ultraLabel88";
            this.ultraLabel88.AutoSize = true;
            this.ultraLabel89.Name = "ultraLabel89";
            this.ultraLabel89.Text = "ultraLabel89";
            this.ultraLabel89.AutoSize = true;
            this.ultraLabel90.Name = "ultraLabel90";
            this.ultraLabel90.Text = "ultraLabel90";
            this.ultraLabel90.AutoSize = true;
            this.ultraLabel91.Name = "ultraLabel91";
            this.ultraLabel91.Text = "ultraLabel91";
            this.ultraLabel91.AutoSize = true;
            this.ultraGroupBox40.Name = "ultraGroupBox40";
            this.ultraGroupBox40.Text = "ultraGroupBox40";
            this.txtVersionADeReturnHomolog.Name = "txtVersionADeReturnHomolog";
            this.txtVersionADeConsultHomolog.Name = "txtVersionADeConsultHomolog";
            this.txtVersionADeSendHomolog.Name = "txtVersionADeSendHomolog";
            this.txtVersionADeStatusHomolog.Name = "txtVersionADeStatusHomolog";
            this.txtWSADeReturnHomolog.Name = "txtWSADeReturnHomolog";
            this.txtWSADeConsultHomolog.Name = "txtWSADeConsultHomolog";
            this.txtWSADeSendHomolog.Name = "txtWSADeSendHomolog";
            this.txtWSADeStatusHomolog.Name = "txtWSADeStatusHomolog";
            this.ultraLabel85.Name = "ultraLabel85";
            this.ultraLabel85.Text = "ultraLabel85";
            this.ultraLabel85.AutoSize = true;
            this.ultraLabel84.Name = "ultraLabel84";
            this.ultraLabel84.Text = "ultraLabel84";
            this.ultraLabel84.AutoSize = true;
            this.ultraLabel83.Name = "ultraLabel83";
            this.ultraLabel83.Text = "ultraLabel83";
            this.ultraLabel83.AutoSize = true;
            this.ultraLabel82.Name = "ultraLabel82";
            this.ultraLabel82.Text = "ultraLabel82";
            this.ultraLabel82.AutoSize = true;
            this.ultraLabel81.Name = "ultraLabel81";
            this.ultraLabel81.Text = "ultraLabel81";
            this.ultraLabel81.AutoSize = true;
            this.ultraLabel80.Name = "ultraLabel80";
            this.ultraLabel80.Text = "ultraLabel80";
            this.ultraLabel80.AutoSize = true;
            this.pictureBox16.Name = "pictureBox16";
            this.ultraLabel79.Name = "ultraLabel79";
            this.ultraLabel79.Text = "ultraLabel79";
            this.ultraLabel79.AutoSize = true;
            this.ultraGroupBox39.Name = "ultraGroupBox39";
            this.ultraGroupBox39.Text = "ultraGroupBox39";
            this.chkUseDocSearch.Name = "chkUseDocSearch";
            this.chkUseDocSearch.Text = "chkUseDocSearch";
            this.chkUseDocSearch.AutoSize = true;
            this.ultraButton4.Name = "ultraButton4";
            this.ultraButton4.Text = "ultraButton4";
            this.ultraButton4.AutoSize = true;
            this.txtFormatFieldsMDFe.Name = "txtFormatFieldsMDFe";
            this.ultraLabel93.Name = "ultraLabel93";
            this.ultraLabel93.Text = "ultraLabel93";
            this.ultraLabel93.AutoSize = true;
            this.ultraGroupBox37.Name = "ultraGroupBox37";
            this.ultraGroupBox37.Text = "ultraGroupBox37";
            this.btnPackageGenPath.Name = "btnPackageGenPath";
            this.btnPackageGenPath.Text = "btnPackageGenPath";
            this.btnPackageGenPath.AutoSize = true;
            this.txtPackageGenPath.Name = "txtPackageGenPath";
            this.ultraLabel102.Name = "ultraLabel102";
            this.ultraLabel102.Text = "ultraLabel102";
            this.ultraLabel102.AutoSize = true;
            this.txtRemotePrintServerSecondUrl.Name = "txtRemotePrintServerSecondUrl";
            this.btnPackageBasePath.Name = "btnPackageBasePath";
            this.btnPackageBasePath.Text = "btnPackageBasePath";
            this.btnPackageBasePath.AutoSize = true;
            this.txtPackageBasePath.Name = "txtPackageBasePath";
            this.ultraLabel104.Name = "ultraLabel104";
            this.ultraLabel104.Text = "ultraLabel104";
            this.ultraLabel104.AutoSize = true;
            this.btnWorkingPath.Name = "btnWorkingPath";
            this.btnWorkingPath.Text = "btnWorkingPath";
            this.btnWorkingPath.AutoSize = true;
            this.txtWorkingPath.Name = "txtWorkingPath";
            this.ultraLabel105.Name = "ultraLabel105";
            this.ultraLabel105.Text = "ultraLabel105";
            this.ultraLabel105.AutoSize = true;
            this.ultraLabel106.Name = "ultraLabel106";
            this.ultraLabel106.Text = "ultraLabel106";
            this.ultraLabel106.AutoSize = true;
            this.ultraGroupBox45.Name = "ultraGroupBox45";
            this.ultraGroupBox45.Text = "ultraGroupBox45";
            this.pictureBox19.Name = "pictureBox19";
            this.txtRemotePrintServerUrl.Name = "txtRemotePrintServerUrl";
            this.ultraLabel107.Name = "ultraLabel107";
            this.ultraLabel107.Text = "ultraLabel107";
            this.ultraLabel107.AutoSize = true;
            this.ultraLabel108.Name = "ultraLabel108";
            this.ultraLabel108.Text = "ultraLabel108";
            this.ultraLabel108.AutoSize = true;
            this.chkUseRemotePrint.Name = "chkUseRemotePrint";
            this.chkUseRemotePrint.Text = "chkUseRemotePrint";
            this.chkUseRemotePrint.AutoSize = true;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "groupBox1";
            this.label4.Name = "label4";
            this.label4.Text = "label4";
            this.label4.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "label3";
            this.label3.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "label2";
            this.label2.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "label1";
            this.label1.AutoSize = true;
            this.chkSyncPendingEPEC.Name = "chkSyncPendingEPEC";
            this.chkSyncPendingEPEC.Text = "chkSyncPendingEPEC";
            this.chkSyncPendingEPEC.AutoSize = true;
            this.txtNumberOfAttempts.Name = "txtNumberOfAttempts";
            this.txtTimeBetweenAttempts.Name = "txtTimeBetweenAttempts";
            this.ultraGroupBox46.Name = "ultraGroupBox46";
            this.ultraGroupBox46.Text = "ultraGroupBox46";
            this.ultraLabel103.Name = "ultraLabel103";
            this.ultraLabel103.Text = "ultraLabel103";
            this.ultraLabel103.AutoSize = true;
            this.pictureBox20.Name = "pictureBox20";
            this.chkColdImportOnlyDefaultInst.Name = "chkColdImportOnlyDefaultInst";
            this.chkColdImportOnlyDefaultInst.Text = "chkColdImportOnlyDefaultInst";
            this.chkColdImportOnlyDefaultInst.AutoSize = true;
            this.ultraLabel109.Name = "ultraLabel109";
            this.ultraLabel109.Text = "ultraLabel109";
            this.ultraLabel109.AutoSize = true;
            this.ultraGroupBox50.Name = "ultraGroupBox50";
            this.ultraGroupBox50.Text = "ultraGroupBox50";
            this.pictureBox21.Name = "pictureBox21";
            this.cmbDFeSGBD.Name = "cmbDFeSGBD";
            this.ultraLabel118.Name = "ultraLabel118";
            this.ultraLabel118.Text = "ultraLabel118";
            this.ultraLabel118.AutoSize = true;
            this.txtDFeOtherData.Name = "txtDFeOtherData";
            this.txtDFeServer.Name = "txtDFeServer";
            this.ultraLabel119.Name = "ultraLabel119";
            this.ultraLabel119.Text = "ultraLabel119";
            this.ultraLabel119.AutoSize = true;
            this.txtDFeDatabase.Name = "txtDFeDatabase";
            this.txtDFePassword.Name = "txtDFePassword";
            this.txtDFeUser.Name = "txtDFeUser";
            this.ultraLabel120.Name = "ultraLabel120";
            this.ultraLabel120.Text = "ultraLabel120";
            this.ultraLabel120.AutoSize = true;
            this.ultraLabel121.Name = "ultraLabel121";
            this.ultraLabel121.Text = "ultraLabel121";
            this.ultraLabel121.AutoSize = true;
            this.ultraLabel122.Name = "ultraLabel122";
            this.ultraLabel122.Text = "ultraLabel122";
            this.ultraLabel122.AutoSize = true;
            this.ultraLabel123.Name = "ultraLabel123";
            this.ultraLabel123.Text = "ultraLabel123";
            this.ultraLabel123.AutoSize = true;
            this.ultraLabel111.Name = "ultraLabel111";
            this.ultraLabel111.Text = "ultraLabel111";
            this.ultraLabel111.AutoSize = true;
            this.ultraLabel110.Name = "ultraLabel110";
            this.ultraLabel110.Text = "ultraLabel110";
            this.ultraLabel110.AutoSize = true;
            this.cbDFeServiceTablesInOtherDatabase.Name = "cbDFeServiceTablesInOtherDatabase";
            this.cbDFeServiceTablesInOtherDatabase.Text = "cbDFeServiceTablesInOtherDatabase";
            this.cbDFeServiceTablesInOtherDatabase.AutoSize = true;
            this.cbUseDFeServiceToConsultDFe.Name = "cbUseDFeServiceToConsultDFe";
            this.cbUseDFeServiceToConsultDFe.Text = "cbUseDFeServiceToConsultDFe";
            this.cbUseDFeServiceToConsultDFe.AutoSize = true;
            this.btnSelectDFeNFeOutputConnection.Name = "btnSelectDFeNFeOutputConnection";
            this.btnSelectDFeNFeOutputConnection.Text = "btnSelectDFeNFeOutputConnection";
            this.btnSelectDFeNFeOutputConnection.AutoSize = true;
            this.btnTestDFeConnection.Name = "btnTestDFeConnection";
            this.btnTestDFeConnection.Text = "btnTestDFeConnection";
            this.btnTestDFeConnection.AutoSize = true;
            this.txtDFeNSUStoreDays.Name = "txtDFeNSUStoreDays";
            this.btnSelectDFeMDFeOutputConnection.Name = "btnSelectDFeMDFeOutputConnection";
            this.btnSelectDFeMDFeOutputConnection.Text = "btnSelectDFeMDFeOutputConnection";
            this.btnSelectDFeMDFeOutputConnection.AutoSize = true;
            this.ultraLabel112.Name = "ultraLabel112";
            this.ultraLabel112.Text = "ultraLabel112";
            this.ultraLabel112.AutoSize = true;
            this.txtDFeNFeOutputConnectionName.Name = "txtDFeNFeOutputConnectionName";
            this.txtDFeMDFeOutputConnectionName.Name = "txtDFeMDFeOutputConnectionName";
            this.gbAutReprocessRejectedDoc.Name = "gbAutReprocessRejectedDoc";
            this.gbAutReprocessRejectedDoc.Text = "gbAutReprocessRejectedDoc";
            this.label11.Name = "label11";
            this.label11.Text = "label11";
            this.label11.AutoSize = true;
            this.label10.Name = "label10";
            this.label10.Text = "label10";
            this.label10.AutoSize = true;
            this.label9.Name = "label9";
            this.label9.Text = "label9";
            this.label9.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.Text = "label5";
            this.label5.AutoSize = true;
            this.tbRejectTimeBetweenAttempts.Name = "tbRejectTimeBetweenAttempts";
            this.tbRejectNumberOfAttempts.Name = "tbRejectNumberOfAttempts";
            this.label6.Name = "label6";
            this.label6.Text = "label6";
            this.label6.AutoSize = true;
            this.label7.Name = "label7";
            this.label7.Text = "label7";
            this.label7.AutoSize = true;
            this.label8.Name = "label8";
            this.label8.Text = "label8";
            this.label8.AutoSize = true;
            this.cbAutReprocessRejectedDoc.Name = "cbAutReprocessRejectedDoc";
            this.cbAutReprocessRejectedDoc.Text = "cbAutReprocessRejectedDoc";
            this.cbAutReprocessRejectedDoc.AutoSize = true;
            this.tbEntryCStatReject.Name = "tbEntryCStatReject";
            this.tbOutputCStatReject.Name = "tbOutputCStatReject";
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Text = "ultraGroupBox1";
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Text = "ultraLabel21";
            this.ultraLabel21.AutoSize = true;
            this.ultraGroupBox51.Name = "ultraGroupBox51";
            this.ultraGroupBox51.Text = "ultraGroupBox51";
            this.pictureBox22.Name = "pictureBox22";
            this.ultraGroupBox36.Name = "ultraGroupBox36";
            this.ultraGroupBox36.Text = "ultraGroupBox36";
            this.btnFindSVCSPCTeOutputConnection.Name = "btnFindSVCSPCTeOutputConnection";
            this.btnFindSVCSPCTeOutputConnection.Text = "btnFindSVCSPCTeOutputConnection";
            this.btnFindSVCSPCTeOutputConnection.AutoSize = true;
            this.btnFindSVCRSCTeOutputConnection.Name = "btnFindSVCRSCTeOutputConnection";
            this.btnFindSVCRSCTeOutputConnection.Text = "btnFindSVCRSCTeOutputConnection";
            this.btnFindSVCRSCTeOutputConnection.AutoSize = true;
            this.txtSVCSPCTeOutputConnection.Name = "txtSVCSPCTeOutputConnection";
            this.ultraLabel78.Name = "ultraLabel78";
            this.ultraLabel78.Text = "ultraLabel78";
            this.ultraLabel78.AutoSize = true;
            this.txtSVCRSCTeOutputConnection.Name = "txtSVCRSCTeOutputConnection";
            this.ultraLabel77.Name = "ultraLabel77";
            this.ultraLabel77.Text = "ultraLabel77";
            this.ultraLabel77.AutoSize = true;
            this.ultraGroupBox28.Name = "ultraGroupBox28";
            this.ultraGroupBox28.Text = "ultraGroupBox28";
            this.btnFindSVCRSNFeOutputConnection.Name = "btnFindSVCRSNFeOutputConnection";
            this.btnFindSVCRSNFeOutputConnection.Text = "btnFindSVCRSNFeOutputConnection";
            this.btnFindSVCRSNFeOutputConnection.AutoSize = true;
            this.txtSVCRSNFeOutputConnection.Name = "txtSVCRSNFeOutputConnection";
            this.ultraLabel98.Name = "ultraLabel98";
            this.ultraLabel98.Text = "ultraLabel98";
            this.ultraLabel98.AutoSize = true;
            this.btnFindSVCANNFeOutputConnection.Name = "btnFindSVCANNFeOutputConnection";
            this.btnFindSVCANNFeOutputConnection.Text = "btnFindSVCANNFeOutputConnection";
            this.btnFindSVCANNFeOutputConnection.AutoSize = true;
            this.txtSVCANNFeOutputConnection.Name = "txtSVCANNFeOutputConnection";
            this.ultraLabel97.Name = "ultraLabel97";
            this.ultraLabel97.Text = "ultraLabel97";
            this.ultraLabel97.AutoSize = true;
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Text = "ultraLabel4";
            this.ultraLabel4.AutoSize = true;
            this.chkDigitVerifierXML.Name = "chkDigitVerifierXML";
            this.chkDigitVerifierXML.Text = "chkDigitVerifierXML";
            this.chkDigitVerifierXML.AutoSize = true;
            this.chkInsertStatusPrintedDocument.Name = "chkInsertStatusPrintedDocument";
            this.chkInsertStatusPrintedDocument.Text = "chkInsertStatusPrintedDocument";
            this.chkInsertStatusPrintedDocument.AutoSize = true;
            this.uNumberIntegrationDays.Name = "uNumberIntegrationDays";
            this.rbCustomIntegrationConfig.Name = "rbCustomIntegrationConfig";
            this.rbCustomIntegrationConfig.Text = "rbCustomIntegrationConfig";
            this.rbCustomIntegrationConfig.AutoSize = true;
            this.rbMonthIntegrationConfig.Name = "rbMonthIntegrationConfig";
            this.rbMonthIntegrationConfig.Text = "rbMonthIntegrationConfig";
            this.rbMonthIntegrationConfig.AutoSize = true;
            this.labelFrontEndIntegrationDays.Name = "labelFrontEndIntegrationDays";
            this.labelFrontEndIntegrationDays.Text = "labelFrontEndIntegrationDays";
            this.labelFrontEndIntegrationDays.AutoSize = true;
            this.chkUseSecondFrontEnd.Name = "chkUseSecondFrontEnd";
            this.chkUseSecondFrontEnd.Text = "chkUseSecondFrontEnd";
            this.chkUseSecondFrontEnd.AutoSize = true;
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Text = "ultraLabel15";
            this.ultraLabel15.AutoSize = true;
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Text = "ultraGroupBox7";
            this.pictureBox4.Name = "pictureBox4";
            this.gpbReprocessB2BError.Name = "gpbReprocessB2BError";
            this.gpbReprocessB2BError.Text = "gpbReprocessB2BError";
            this.cbAutReprocessB2BError.Name = "cbAutReprocessB2BError";
            this.cbAutReprocessB2BError.Text = "cbAutReprocessB2BError";
            this.cbAutReprocessB2BError.AutoSize = true;
            this.ultraLabel94.Name = "ultraLabel94";
            this.ultraLabel94.Text = "ultraLabel94";
            this.ultraLabel94.AutoSize = true;
            this.ultraLabel53.Name = "ultraLabel53";
            this.ultraLabel53.Text = "ultraLabel53";
            this.ultraLabel53.AutoSize = true;
            this.ultraLabel38.Name = "ultraLabel38";
            this.ultraLabel38.Text = "ultraLabel38";
            this.ultraLabel38.AutoSize = true;
            this.txtB2BErrorMaxAttempt.Name = "txtB2BErrorMaxAttempt";
            this.txtB2BErrorIntervalAttempt.Name = "txtB2BErrorIntervalAttempt";
            this.chkRequirePrinterSelection.Name = "chkRequirePrinterSelection";
            this.chkRequirePrinterSelection.Text = "chkRequirePrinterSelection";
            this.chkRequirePrinterSelection.AutoSize = true;
            this.txtDFeCTeOutputConnectionName.Name = "txtDFeCTeOutputConnectionName";
            this.btnSelectDFeCTeOutputConnection.Name = "btnSelectDFeCTeOutputConnection";
            this.btnSelectDFeCTeOutputConnection.Text = "btnSelectDFeCTeOutputConnection";
            this.btnSelectDFeCTeOutputConnection.AutoSize = true;
            this.ultraLabel95.Name = "ultraLabel95";
            this.ultraLabel95.Text = "ultraLabel95";
            this.ultraLabel95.AutoSize = true;
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Text = "ultraGroupBox8";
            this.cbConvertFilePedDownToPedDFe.Name = "cbConvertFilePedDownToPedDFe";
            this.cbConvertFilePedDownToPedDFe.Text = "cbConvertFilePedDownToPedDFe";
            this.cbConvertFilePedDownToPedDFe.AutoSize = true;
            this.ultraLabel96.Name = "ultraLabel96";
            this.ultraLabel96.Text = "ultraLabel96";
            this.ultraLabel96.AutoSize = true;
            this.ultraGroupBox38.Name = "ultraGroupBox38";
            this.ultraGroupBox38.Text = "ultraGroupBox38";
            this.pictureBox7.Name = "pictureBox7";
            this.chkEnableFederation.Name = "chkEnableFederation";
            this.chkEnableFederation.Text = "chkEnableFederation";
            this.chkEnableFederation.AutoSize = true;
            this.txtIdpLogout.Name = "txtIdpLogout";
            this.txtIdpMetadata.Name = "txtIdpMetadata";
            this.txtIdpEntityId.Name = "txtIdpEntityId";
            this.ultraGroupBox44.Name = "ultraGroupBox44";
            this.ultraGroupBox44.Text = "ultraGroupBox44";
            this.chkSignRequests.Name = "chkSignRequests";
            this.chkSignRequests.Text = "chkSignRequests";
            this.chkSignRequests.AutoSize = true;
            this.ultraLabel117.Name = "ultraLabel117";
            this.ultraLabel117.Text = "ultraLabel117";
            this.ultraLabel117.AutoSize = true;
            this.ultraLabel124.Name = "ultraLabel124";
            this.ultraLabel124.Text = "ultraLabel124";
            this.ultraLabel124.AutoSize = true;
            this.ultraLabel116.Name = "ultraLabel116";
            this.ultraLabel116.Text = "ultraLabel116";
            this.ultraLabel116.AutoSize = true;
            this.ultraLabel125.Name = "ultraLabel125";
            this.ultraLabel125.Text = "ultraLabel125";
            this.ultraLabel125.AutoSize = true;
            this.ultraGroupBox43.Name = "ultraGroupBox43";
            this.ultraGroupBox43.Text = "ultraGroupBox43";
            this.txtSpdCertificateName.Name = "txtSpdCertificateName";
            this.ultraLabel127.Name = "ultraLabel127";
            this.ultraLabel127.Text = "ultraLabel127";
            this.ultraLabel127.AutoSize = true;
            this.ultraLabel126.Name = "ultraLabel126";
            this.ultraLabel126.Text = "ultraLabel126";
            this.ultraLabel126.AutoSize = true;
            this.ultraLabel115.Name = "ultraLabel115";
            this.ultraLabel115.Text = "ultraLabel115";
            this.ultraLabel115.AutoSize = true;
            this.ultraLabel114.Name = "ultraLabel114";
            this.ultraLabel114.Text = "ultraLabel114";
            this.ultraLabel114.AutoSize = true;
            this.ultraLabel101.Name = "ultraLabel101";
            this.ultraLabel101.Text = "ultraLabel101";
            this.ultraLabel101.AutoSize = true;
            this.txtSpdOrganizationUrl.Name = "txtSpdOrganizationUrl";
            this.txtSpdOrganizationName.Name = "txtSpdOrganizationName";
            this.ultraLabel100.Name = "ultraLabel100";
            this.ultraLabel100.Text = "ultraLabel100";
            this.ultraLabel100.AutoSize = true;
            this.txtSpdMonitorEntityId.Name = "txtSpdMonitorEntityId";
            this.txtSpdMonitorUrl.Name = "txtSpdMonitorUrl";
            this.ultraLabel99.Name = "ultraLabel99";
            this.ultraLabel99.Text = "ultraLabel99";
            this.ultraLabel99.AutoSize = true;
            this.optSamlBinding.Name = "optSamlBinding";
            this.txtSpdColdEntityId.Name = "txtSpdColdEntityId";
            this.txtSpdColdUrl.Name = "txtSpdColdUrl";
            this.btnFindFormatFieldsCTeOS.Name = "btnFindFormatFieldsCTeOS";
            this.btnFindFormatFieldsCTeOS.Text = "btnFindFormatFieldsCTeOS";
            this.btnFindFormatFieldsCTeOS.AutoSize = true;
            this.txtFormatFieldsCTeOS.Name = "txtFormatFieldsCTeOS";
            this.ultraLabel113.Name = "ultraLabel113";
            this.ultraLabel113.Text = "ultraLabel113";
            this.ultraLabel113.AutoSize = true;
            this.chkUseEventReason.Name = "chkUseEventReason";
            this.chkUseEventReason.Text = "chkUseEventReason";
            this.chkUseEventReason.AutoSize = true;
            this.toolStrip4.Name = "toolStrip4";
            this.gridEventReasons.Name = "gridEventReasons";
            this.ultraLabel128.Name = "ultraLabel128";
            this.ultraLabel128.Text = "ultraLabel128";
            this.ultraLabel128.AutoSize = true;
            this.ultraGroupBox47.Name = "ultraGroupBox47";
            this.ultraGroupBox47.Text = "ultraGroupBox47";
            this.pictureBox17.Name = "pictureBox17";
            this.chkRemoveCDATAInfAdProd.Name = "chkRemoveCDATAInfAdProd";
            this.chkRemoveCDATAInfAdProd.Text = "chkRemoveCDATAInfAdProd";
            this.chkRemoveCDATAInfAdProd.AutoSize = true;
            this.chkDisableSchemaValidation.Name = "chkDisableSchemaValidation";
            this.chkDisableSchemaValidation.Text = "chkDisableSchemaValidation";
            this.chkDisableSchemaValidation.AutoSize = true;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "groupBox3";
            this.ultraLabel129.Name = "ultraLabel129";
            this.ultraLabel129.Text = "ultraLabel129";
            this.ultraLabel129.AutoSize = true;
            this.ultraLabel130.Name = "ultraLabel130";
            this.ultraLabel130.Text = "ultraLabel130";
            this.ultraLabel130.AutoSize = true;
            this.ultraLabel131.Name = "ultraLabel131";
            this.ultraLabel131.Text = "ultraLabel131";
            this.ultraLabel131.AutoSize = true;
            this.cmbSGBDDC_Config.Name = "cmbSGBDDC_Config";
            this.ultraLabel132.Name = "ultraLabel132";
            this.ultraLabel132.Text = "ultraLabel132";
            this.ultraLabel132.AutoSize = true;
            this.txtPasswordDC_Config.Name = "txtPasswordDC_Config";
            this.ultraLabel133.Name = "ultraLabel133";
            this.ultraLabel133.Text = "ultraLabel133";
            this.ultraLabel133.AutoSize = true;
            this.ultraLabel134.Name = "ultraLabel134";
            this.ultraLabel134.Text = "ultraLabel134";
            this.ultraLabel134.AutoSize = true;
            this.txtServerDC_Config.Name = "txtServerDC_Config";
            this.txtDatabaseDC_Config.Name = "txtDatabaseDC_Config";
            this.txtExtraInfoDC_Config.Name = "txtExtraInfoDC_Config";
            this.btnTestDCConnection_Config.Name = "btnTestDCConnection_Config";
            this.btnTestDCConnection_Config.Text = "btnTestDCConnection_Config";
            this.btnTestDCConnection_Config.AutoSize = true;
            this.txtUserDC_Config.Name = "txtUserDC_Config";
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "groupBox2";
            this.txtEnviroment.Name = "txtEnviroment";
            this.ultraLabel135.Name = "ultraLabel135";
            this.ultraLabel135.Text = "ultraLabel135";
            this.ultraLabel135.AutoSize = true;
            this.cmbInstance.Name = "cmbInstance";
            this.ultraLabel136.Name = "ultraLabel136";
            this.ultraLabel136.Text = "ultraLabel136";
            this.ultraLabel136.AutoSize = true;
            this.chkActiveNumberFailure.Name = "chkActiveNumberFailure";
            this.chkActiveNumberFailure.Text = "chkActiveNumberFailure";
            this.chkActiveNumberFailure.AutoSize = true;
            this.ultraLabel137.Name = "ultraLabel137";
            this.ultraLabel137.Text = "ultraLabel137";
            this.ultraLabel137.AutoSize = true;
            this.ultraGroupBox48.Name = "ultraGroupBox48";
            this.ultraGroupBox48.Text = "ultraGroupBox48";
            this.pictureBox18.Name = "pictureBox18";
            this.txtHourBegin.Name = "txtHourBegin";
            this.ultraLabel138.Name = "ultraLabel138";
            this.ultraLabel138.Text = "ultraLabel138";
            this.ultraLabel138.AutoSize = true;
            this.ultraLabel139.Name = "ultraLabel139";
            this.ultraLabel139.Text = "ultraLabel139";
            this.ultraLabel139.AutoSize = true;
            this.cmbDateBegin.Name = "cmbDateBegin";
            this.chkDisableRejections.Name = "chkDisableRejections";
            this.chkDisableRejections.Text = "chkDisableRejections";
            this.chkDisableRejections.AutoSize = true;
            this.ultraLabel140.Name = "ultraLabel140";
            this.ultraLabel140.Text = "ultraLabel140";
            this.ultraLabel140.AutoSize = true;
            this.ultraGroupBox42.Name = "ultraGroupBox42";
            this.ultraGroupBox42.Text = "ultraGroupBox42";
            this.pictureBox23.Name = "pictureBox23";
            this.toolStrip5.Name = "toolStrip5";
            this.gridConnections.Name = "gridConnections";
            this.txtLinkColdWeb.Name = "txtLinkColdWeb";
            this.ultraLabel142.Name = "ultraLabel142";
            this.ultraLabel142.Text = "ultraLabel142";
            this.ultraLabel142.AutoSize = true;
            this.ultraLabel141.Name = "ultraLabel141";
            this.ultraLabel141.Text = "ultraLabel141";
            this.ultraLabel141.AutoSize = true;
            this.txtLinkeMonitor.Name = "txtLinkeMonitor";
            this.chkUseValidateSchemasBeforeSend.Name = "chkUseValidateSchemasBeforeSend";
            this.chkUseValidateSchemasBeforeSend.Text = "chkUseValidateSchemasBeforeSend";
            this.chkUseValidateSchemasBeforeSend.AutoSize = true;
            this.ultraLabel143.Name = "ultraLabel143";
            this.ultraLabel143.Text = "ultraLabel143";
            this.ultraLabel143.AutoSize = true;
            this.ultraGroupBox49.Name = "ultraGroupBox49";
            this.ultraGroupBox49.Text = "ultraGroupBox49";
            this.ultraLabel144.Name = "ultraLabel144";
            this.ultraLabel144.Text = "ultraLabel144";
            this.ultraLabel144.AutoSize = true;
            this.txtCertificatesUrlWebApi.Name = "txtCertificatesUrlWebApi";
            this.ultraLabel62.Name = "ultraLabel62";
            this.ultraLabel62.Text = "ultraLabel62";
            this.ultraLabel62.AutoSize = true;
            this.rbSeparator.Name = "rbSeparator";
            this.btnExportCertificates.Name = "btnExportCertificates";
            this.btnExportCertificates.Text = "btnExportCertificates";
            this.btnExportCertificates.AutoSize = true;
            this.ultraLabel145.Name = "ultraLabel145";
            this.ultraLabel145.Text = "ultraLabel145";
            this.ultraLabel145.AutoSize = true;
            this.ultraLabel146.Name = "ultraLabel146";
            this.ultraLabel146.Text = "ultraLabel146";
            this.ultraLabel146.AutoSize = true;
            this.txtExpirationTime.Name = "txtExpirationTime";
            this.txtRedisAddress.Name = "txtRedisAddress";
            this.ultraButton5.Name = "ultraButton5";
            this.ultraButton5.Text = "ultraButton5";
            this.ultraButton5.AutoSize = true;
            this.btnValidateCertUrl.Name = "btnValidateCertUrl";
            this.btnValidateCertUrl.Text = "btnValidateCertUrl";
            this.btnValidateCertUrl.AutoSize = true;
            this.txtCacheUpdateInterval.Name = "txtCacheUpdateInterval";
            this.ultraLabel147.Name = "ultraLabel147";
            this.ultraLabel147.Text = "ultraLabel147";
            this.ultraLabel147.AutoSize = true;
            this.btValidateConnectionBD.Name = "btValidateConnectionBD";
            this.btValidateConnectionBD.Text = "btValidateConnectionBD";
            this.btValidateConnectionBD.AutoSize = true;
            this.chkReturnStatusCompletedEPECSyncAttemptsWSCS.Name = "chkReturnStatusCompletedEPECSyncAttemptsWSCS";
            this.chkReturnStatusCompletedEPECSyncAttemptsWSCS.Text = "chkReturnStatusCompletedEPECSyncAttemptsWSCS";
            this.chkReturnStatusCompletedEPECSyncAttemptsWSCS.AutoSize = true;
            this.txtContingencyEPECTotalPrintCTe.Name = "txtContingencyEPECTotalPrintCTe";
            this.ultraLabel63.Name = "ultraLabel63";
            this.ultraLabel63.Text = "ultraLabel63";
            this.ultraLabel63.AutoSize = true;
            this.txtContingencyOffLineTotalPrintCTe.Name = "txtContingencyOffLineTotalPrintCTe";
            this.ultraLabelContingencyOffLineCTe.Name = "ultraLabelContingencyOffLineCTe";
            this.ultraLabelContingencyOffLineCTe.Text = "ultraLabelContingencyOffLineCTe";
            this.ultraLabelContingencyOffLineCTe.AutoSize = true;
            this.txtContingencyEPECTotalPrintNFe.Name = "txtContingencyEPECTotalPrintNFe";
            this.ultraLabel64.Name = "ultraLabel64";
            this.ultraLabel64.Text = "ultraLabel64";
            this.ultraLabel64.AutoSize = true;
            this.txtContingencyTotalPrintMDFe.Name = "txtContingencyTotalPrintMDFe";
            this.ultraLabel92.Name = "ultraLabel92";
            this.ultraLabel92.Text = "ultraLabel92";
            this.ultraLabel92.AutoSize = true;
            this.txtContingencyTotalPrintCTe.Name = "txtContingencyTotalPrintCTe";
            this.ultraLabel148.Name = "ultraLabel148";
            this.ultraLabel148.Text = "ultraLabel148";
            this.ultraLabel148.AutoSize = true;
            this.txtContingencyTotalPrintNFe.Name = "txtContingencyTotalPrintNFe";
            this.ultraLabel149.Name = "ultraLabel149";
            this.ultraLabel149.Text = "ultraLabel149";
            this.ultraLabel149.AutoSize = true;
            this.ultraNumericEditor2.Name = "ultraNumericEditor2";
            this.ultraTextEditor11.Name = "ultraTextEditor11";
            this.ultraNumericEditor3.Name = "ultraNumericEditor3";
            this.ultraLabel150.Name = "ultraLabel150";
            this.ultraLabel150.Text = "ultraLabel150";
            this.ultraLabel150.AutoSize = true;
            this.ultraLabel151.Name = "ultraLabel151";
            this.ultraLabel151.Text = "ultraLabel151";
            this.ultraLabel151.AutoSize = true;
            this.ultraLabel152.Name = "ultraLabel152";
            this.ultraLabel152.Text = "ultraLabel152";
            this.ultraLabel152.AutoSize = true;
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Text = "checkBox4";
            this.checkBox4.AutoSize = true;
            this.ultraGroupBox52.Name = "ultraGroupBox52";
            this.ultraGroupBox52.Text = "ultraGroupBox52";
            this.ultraGroupBox53.Name = "ultraGroupBox53";
            this.ultraGroupBox53.Text = "ultraGroupBox53";
            this.ultraButton6.Name = "ultraButton6";
            this.ultraButton6.Text = "ultraButton6";
            this.ultraButton6.AutoSize = true;
            this.ultraCombo3.Name = "ultraCombo3";
            this.ultraButton7.Name = "ultraButton7";
            this.ultraButton7.Text = "ultraButton7";
            this.ultraButton7.AutoSize = true;
            this.ultraLabel153.Name = "ultraLabel153";
            this.ultraLabel153.Text = "ultraLabel153";
            this.ultraLabel153.AutoSize = true;
            this.ultraTextEditor12.Name = "ultraTextEditor12";
            this.ultraTextEditor13.Name = "ultraTextEditor13";
            this.ultraLabel154.Name = "ultraLabel154";
            this.ultraLabel154.Text = "ultraLabel154";
            this.ultraLabel154.AutoSize = true;
            this.ultraTextEditor14.Name = "ultraTextEditor14";
            this.ultraTextEditor15.Name = "ultraTextEditor15";
            this.ultraTextEditor16.Name = "ultraTextEditor16";
            this.ultraLabel155.Name = "ultraLabel155";
            this.ultraLabel155.Text = "ultraLabel155";
            this.ultraLabel155.AutoSize = true;
            this.ultraLabel156.Name = "ultraLabel156";
            this.ultraLabel156.Text = "ultraLabel156";
            this.ultraLabel156.AutoSize = true;
            this.ultraLabel157.Name = "ultraLabel157";
            this.ultraLabel157.Text = "ultraLabel157";
            this.ultraLabel157.AutoSize = true;
            this.ultraLabel158.Name = "ultraLabel158";
            this.ultraLabel158.Text = "ultraLabel158";
            this.ultraLabel158.AutoSize = true;
            this.ultraTextEditor17.Name = "ultraTextEditor17";
            this.ultraLabel159.Name = "ultraLabel159";
            this.ultraLabel159.Text = "ultraLabel159";
            this.ultraLabel159.AutoSize = true;
            this.ultraGroupBox54.Name = "ultraGroupBox54";
            this.ultraGroupBox54.Text = "ultraGroupBox54";
            this.ultraNumericEditor4.Name = "ultraNumericEditor4";
            this.ultraMaskedEdit2.Name = "ultraMaskedEdit2";
            this.ultraLabel160.Name = "ultraLabel160";
            this.ultraLabel160.Text = "ultraLabel160";
            this.ultraLabel160.AutoSize = true;
            this.ultraCheckEditor4.Name = "ultraCheckEditor4";
            this.ultraCheckEditor4.Text = "ultraCheckEditor4";
            this.ultraCheckEditor4.AutoSize = true;
            this.ultraLabel161.Name = "ultraLabel161";
            this.ultraLabel161.Text = "ultraLabel161";
            this.ultraLabel161.AutoSize = true;
            this.ultraGroupBox55.Name = "ultraGroupBox55";
            this.ultraGroupBox55.Text = "ultraGroupBox55";
            this.ultraButton8.Name = "ultraButton8";
            this.ultraButton8.Text = "ultraButton8";
            this.ultraButton8.AutoSize = true;
            this.ultraLabel162.Name = "ultraLabel162";
            this.ultraLabel162.Text = "ultraLabel162";
            this.ultraLabel162.AutoSize = true;
            this.ultraTextEditor18.Name = "ultraTextEditor18";
            this.ultraLabel163.Name = "ultraLabel163";
            this.ultraLabel163.Text = "ultraLabel163";
            this.ultraLabel163.AutoSize = true;
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Text = "checkBox5";
            this.checkBox5.AutoSize = true;
            this.ultraGroupBox56.Name = "ultraGroupBox56";
            this.ultraGroupBox56.Text = "ultraGroupBox56";
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Text = "checkBox6";
            this.checkBox6.AutoSize = true;
            this.pictureBox24.Name = "pictureBox24";
            this.ultraGroupBox57.Name = "ultraGroupBox57";
            this.ultraGroupBox57.Text = "ultraGroupBox57";
            this.ultraNumericEditor5.Name = "ultraNumericEditor5";
            this.ultraNumericEditor6.Name = "ultraNumericEditor6";
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Text = "checkBox7";
            this.checkBox7.AutoSize = true;
            this.ultraLabel164.Name = "ultraLabel164";
            this.ultraLabel164.Text = "ultraLabel164";
            this.ultraLabel164.AutoSize = true;
            this.ultraLabel165.Name = "ultraLabel165";
            this.ultraLabel165.Text = "ultraLabel165";
            this.ultraLabel165.AutoSize = true;
            this.ultraLabel166.Name = "ultraLabel166";
            this.ultraLabel166.Text = "ultraLabel166";
            this.ultraLabel166.AutoSize = true;
            this.ultraLabel167.Name = "ultraLabel167";
            this.ultraLabel167.Text = "ultraLabel167";
            this.ultraLabel167.AutoSize = true;
            this.ultraGroupBox58.Name = "ultraGroupBox58";
            this.ultraGroupBox58.Text = "ultraGroupBox58";
            this.ultraNumericEditor7.Name = "ultraNumericEditor7";
            this.ultraLabel168.Name = "ultraLabel168";
            this.ultraLabel168.Text = "ultraLabel168";
            this.ultraLabel168.AutoSize = true;
            this.toolStrip6.Name = "toolStrip6";
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGroupBox59.Name = "ultraGroupBox59";
            this.ultraGroupBox59.Text = "ultraGroupBox59";
            this.ultraNumericEditor8.Name = "ultraNumericEditor8";
            this.ultraMaskedEdit3.Name = "ultraMaskedEdit3";
            this.ultraLabel169.Name = "ultraLabel169";
            this.ultraLabel169.Text = "ultraLabel169";
            this.ultraLabel169.AutoSize = true;
            this.ultraCheckEditor5.Name = "ultraCheckEditor5";
            this.ultraCheckEditor5.Text = "ultraCheckEditor5";
            this.ultraCheckEditor5.AutoSize = true;
            this.ultraLabel170.Name = "ultraLabel170";
            this.ultraLabel170.Text = "ultraLabel170";
            this.ultraLabel170.AutoSize = true;
            this.ultraGroupBox60.Name = "ultraGroupBox60";
            this.ultraGroupBox60.Text = "ultraGroupBox60";
            this.ultraButton9.Name = "ultraButton9";
            this.ultraButton9.Text = "ultraButton9";
            this.ultraButton9.AutoSize = true;
            this.ultraTextEditor19.Name = "ultraTextEditor19";
            this.ultraLabel171.Name = "ultraLabel171";
            this.ultraLabel171.Text = "ultraLabel171";
            this.ultraLabel171.AutoSize = true;
            this.ultraGroupBox61.Name = "ultraGroupBox61";
            this.ultraGroupBox61.Text = "ultraGroupBox61";
            this.pictureBox25.Name = "pictureBox25";
            this.ultraGroupBox62.Name = "ultraGroupBox62";
            this.ultraGroupBox62.Text = "ultraGroupBox62";
            this.ultraCheckEditor6.Name = "ultraCheckEditor6";
            this.ultraCheckEditor6.Text = "ultraCheckEditor6";
            this.ultraCheckEditor6.AutoSize = true;
            this.ultraCheckEditor7.Name = "ultraCheckEditor7";
            this.ultraCheckEditor7.Text = "ultraCheckEditor7";
            this.ultraCheckEditor7.AutoSize = true;
            this.ultraGroupBox63.Name = "ultraGroupBox63";
            this.ultraGroupBox63.Text = "ultraGroupBox63";
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraLabel172.Name = "ultraLabel172";
            this.ultraLabel172.Text = "ultraLabel172";
            this.ultraLabel172.AutoSize = true;
            this.ultraCheckEditor8.Name = "ultraCheckEditor8";
            this.ultraCheckEditor8.Text = "ultraCheckEditor8";
            this.ultraCheckEditor8.AutoSize = true;
            this.ultraCheckEditor9.Name = "ultraCheckEditor9";
            this.ultraCheckEditor9.Text = "ultraCheckEditor9";
            this.ultraCheckEditor9.AutoSize = true;
            this.ultraCheckEditor10.Name = "ultraCheckEditor10";
            this.ultraCheckEditor10.Text = "ultraCheckEditor10";
            this.ultraCheckEditor10.AutoSize = true;
            this.ultraCheckEditor11.Name = "ultraCheckEditor11";
            this.ultraCheckEditor11.Text = "ultraCheckEditor11";
            this.ultraCheckEditor11.AutoSize = true;
            this.ultraGroupBox64.Name = "ultraGroupBox64";
            this.ultraGroupBox64.Text = "ultraGroupBox64";
            this.ultraLabel173.Name = "ultraLabel173";
            this.ultraLabel173.Text = "ultraLabel173";
            this.ultraLabel173.AutoSize = true;
            this.pictureBox26.Name = "pictureBox26";
            this.ultraGroupBox65.Name = "ultraGroupBox65";
            this.ultraGroupBox65.Text = "ultraGroupBox65";
            this.ultraNumericEditor9.Name = "ultraNumericEditor9";
            this.ultraTextEditor20.Name = "ultraTextEditor20";
            this.ultraTextEditor21.Name = "ultraTextEditor21";
            this.ultraLabel174.Name = "ultraLabel174";
            this.ultraLabel174.Text = "ultraLabel174";
            this.ultraLabel174.AutoSize = true;
            this.ultraTextEditor22.Name = "ultraTextEditor22";
            this.ultraLabel175.Name = "ultraLabel175";
            this.ultraLabel175.Text = "ultraLabel175";
            this.ultraLabel175.AutoSize = true;
            this.ultraLabel176.Name = "ultraLabel176";
            this.ultraLabel176.Text = "ultraLabel176";
            this.ultraLabel176.AutoSize = true;
            this.ultraCheckEditor12.Name = "ultraCheckEditor12";
            this.ultraCheckEditor12.Text = "ultraCheckEditor12";
            this.ultraCheckEditor12.AutoSize = true;
            this.ultraLabel177.Name = "ultraLabel177";
            this.ultraLabel177.Text = "ultraLabel177";
            this.ultraLabel177.AutoSize = true;
            this.ultraLabel178.Name = "ultraLabel178";
            this.ultraLabel178.Text = "ultraLabel178";
            this.ultraLabel178.AutoSize = true;
            this.ultraTextEditor23.Name = "ultraTextEditor23";
            this.ultraCheckEditor13.Name = "ultraCheckEditor13";
            this.ultraCheckEditor13.Text = "ultraCheckEditor13";
            this.ultraCheckEditor13.AutoSize = true;
            this.ultraGroupBox66.Name = "ultraGroupBox66";
            this.ultraGroupBox66.Text = "ultraGroupBox66";
            this.ultraLabel179.Name = "ultraLabel179";
            this.ultraLabel179.Text = "ultraLabel179";
            this.ultraLabel179.AutoSize = true;
            this.pictureBox27.Name = "pictureBox27";
            this.ultraGroupBox67.Name = "ultraGroupBox67";
            this.ultraGroupBox67.Text = "ultraGroupBox67";
            this.ultraNumericEditor10.Name = "ultraNumericEditor10";
            this.ultraLabel180.Name = "ultraLabel180";
            this.ultraLabel180.Text = "ultraLabel180";
            this.ultraLabel180.AutoSize = true;
            this.ultraButton10.Name = "ultraButton10";
            this.ultraButton10.Text = "ultraButton10";
            this.ultraButton10.AutoSize = true;
            this.ultraTextEditor24.Name = "ultraTextEditor24";
            this.ultraLabel181.Name = "ultraLabel181";
            this.ultraLabel181.Text = "ultraLabel181";
            this.ultraLabel181.AutoSize = true;
            this.ultraTextEditor25.Name = "ultraTextEditor25";
            this.ultraLabel182.Name = "ultraLabel182";
            this.ultraLabel182.Text = "ultraLabel182";
            this.ultraLabel182.AutoSize = true;
            this.ultraTextEditor26.Name = "ultraTextEditor26";
            this.ultraLabel183.Name = "ultraLabel183";
            this.ultraLabel183.Text = "ultraLabel183";
            this.ultraLabel183.AutoSize = true;
            this.ultraTextEditor27.Name = "ultraTextEditor27";
            this.ultraLabel184.Name = "ultraLabel184";
            this.ultraLabel184.Text = "ultraLabel184";
            this.ultraLabel184.AutoSize = true;
            this.ultraCheckEditor14.Name = "ultraCheckEditor14";
            this.ultraCheckEditor14.Text = "ultraCheckEditor14";
            this.ultraCheckEditor14.AutoSize = true;
            this.ultraCheckEditor15.Name = "ultraCheckEditor15";
            this.ultraCheckEditor15.Text = "ultraCheckEditor15";
            this.ultraCheckEditor15.AutoSize = true;
            this.ultraTextEditor28.Name = "ultraTextEditor28";
            this.ultraLabel185.Name = "ultraLabel185";
            this.ultraLabel185.Text = "ultraLabel185";
            this.ultraLabel185.AutoSize = true;
            this.ultraTextEditor29.Name = "ultraTextEditor29";
            this.ultraLabel186.Name = "ultraLabel186";
            this.ultraLabel186.Text = "ultraLabel186";
            this.ultraLabel186.AutoSize = true;
            this.ultraButton11.Name = "ultraButton11";
            this.ultraButton11.Text = "ultraButton11";
            this.ultraButton11.AutoSize = true;
            this.ultraGroupBox68.Name = "ultraGroupBox68";
            this.ultraGroupBox68.Text = "ultraGroupBox68";
            this.ultraCheckEditor16.Name = "ultraCheckEditor16";
            this.ultraCheckEditor16.Text = "ultraCheckEditor16";
            this.ultraCheckEditor16.AutoSize = true;
            this.ultraCheckEditor17.Name = "ultraCheckEditor17";
            this.ultraCheckEditor17.Text = "ultraCheckEditor17";
            this.ultraCheckEditor17.AutoSize = true;
            this.ultraCheckEditor18.Name = "ultraCheckEditor18";
            this.ultraCheckEditor18.Text = "ultraCheckEditor18";
            this.ultraCheckEditor18.AutoSize = true;
            this.ultraCheckEditor19.Name = "ultraCheckEditor19";
            this.ultraCheckEditor19.Text = "ultraCheckEditor19";
            this.ultraCheckEditor19.AutoSize = true;
            this.ultraCheckEditor20.Name = "ultraCheckEditor20";
            this.ultraCheckEditor20.Text = "ultraCheckEditor20";
            this.ultraCheckEditor20.AutoSize = true;
            this.ultraGroupBox69.Name = "ultraGroupBox69";
            this.ultraGroupBox69.Text = "ultraGroupBox69";
            this.ultraNumericEditor11.Name = "ultraNumericEditor11";
            this.ultraLabel187.Name = "ultraLabel187";
            this.ultraLabel187.Text = "ultraLabel187";
            this.ultraLabel187.AutoSize = true;
            this.ultraNumericEditor12.Name = "ultraNumericEditor12";
            this.ultraLabel188.Name = "ultraLabel188";
            this.ultraLabel188.Text = "ultraLabel188";
            this.ultraLabel188.AutoSize = true;
            this.ultraNumericEditor13.Name = "ultraNumericEditor13";
            this.ultraLabel189.Name = "ultraLabel189";
            this.ultraLabel189.Text = "ultraLabel189";
            this.ultraLabel189.AutoSize = true;
            this.ultraNumericEditor14.Name = "ultraNumericEditor14";
            this.ultraLabel190.Name = "ultraLabel190";
            this.ultraLabel190.Text = "ultraLabel190";
            this.ultraLabel190.AutoSize = true;
            this.ultraNumericEditor15.Name = "ultraNumericEditor15";
            this.ultraLabel191.Name = "ultraLabel191";
            this.ultraLabel191.Text = "ultraLabel191";
            this.ultraLabel191.AutoSize = true;
            this.ultraCheckEditor21.Name = "ultraCheckEditor21";
            this.ultraCheckEditor21.Text = "ultraCheckEditor21";
            this.ultraCheckEditor21.AutoSize = true;
            this.ultraNumericEditor16.Name = "ultraNumericEditor16";
            this.ultraLabel192.Name = "ultraLabel192";
            this.ultraLabel192.Text = "ultraLabel192";
            this.ultraLabel192.AutoSize = true;
            this.ultraNumericEditor17.Name = "ultraNumericEditor17";
            this.ultraLabel193.Name = "ultraLabel193";
            this.ultraLabel193.Text = "ultraLabel193";
            this.ultraLabel193.AutoSize = true;
            this.ultraCheckEditor22.Name = "ultraCheckEditor22";
            this.ultraCheckEditor22.Text = "ultraCheckEditor22";
            this.ultraCheckEditor22.AutoSize = true;
            this.ultraLabel194.Name = "ultraLabel194";
            this.ultraLabel194.Text = "ultraLabel194";
            this.ultraLabel194.AutoSize = true;
            this.ultraGroupBox70.Name = "ultraGroupBox70";
            this.ultraGroupBox70.Text = "ultraGroupBox70";
            this.pictureBox28.Name = "pictureBox28";
            this.ultraCombo4.Name = "ultraCombo4";
            this.ultraButton12.Name = "ultraButton12";
            this.ultraButton12.Text = "ultraButton12";
            this.ultraButton12.AutoSize = true;
            this.ultraTextEditor30.Name = "ultraTextEditor30";
            this.ultraLabel195.Name = "ultraLabel195";
            this.ultraLabel195.Text = "ultraLabel195";
            this.ultraLabel195.AutoSize = true;
            this.ultraTextEditor31.Name = "ultraTextEditor31";
            this.ultraLabel196.Name = "ultraLabel196";
            this.ultraLabel196.Text = "ultraLabel196";
            this.ultraLabel196.AutoSize = true;
            this.ultraLabel197.Name = "ultraLabel197";
            this.ultraLabel197.Text = "ultraLabel197";
            this.ultraLabel197.AutoSize = true;
            this.ultraLabel198.Name = "ultraLabel198";
            this.ultraLabel198.Text = "ultraLabel198";
            this.ultraLabel198.AutoSize = true;
            this.ultraLabel199.Name = "ultraLabel199";
            this.ultraLabel199.Text = "ultraLabel199";
            this.ultraLabel199.AutoSize = true;
            this.ultraTextEditor32.Name = "ultraTextEditor32";
            this.ultraTextEditor33.Name = "ultraTextEditor33";
            this.ultraTextEditor34.Name = "ultraTextEditor34";
            this.ultraLabel200.Name = "ultraLabel200";
            this.ultraLabel200.Text = "ultraLabel200";
            this.ultraLabel200.AutoSize = true;
            this.ultraGroupBox71.Name = "ultraGroupBox71";
            this.ultraGroupBox71.Text = "ultraGroupBox71";
            this.ultraLabel201.Name = "ultraLabel201";
            this.ultraLabel201.Text = "ultraLabel201";
            this.ultraLabel201.AutoSize = true;
            this.pictureBox29.Name = "pictureBox29";
            this.ultraCheckEditor23.Name = "ultraCheckEditor23";
            this.ultraCheckEditor23.Text = "ultraCheckEditor23";
            this.ultraCheckEditor23.AutoSize = true;
            this.ultraCheckEditor24.Name = "ultraCheckEditor24";
            this.ultraCheckEditor24.Text = "ultraCheckEditor24";
            this.ultraCheckEditor24.AutoSize = true;
            this.toolStrip7.Name = "toolStrip7";
            this.ultraGrid2.Name = "ultraGrid2";
            this.ultraLabel202.Name = "ultraLabel202";
            this.ultraLabel202.Text = "ultraLabel202";
            this.ultraLabel202.AutoSize = true;
            this.ultraGroupBox72.Name = "ultraGroupBox72";
            this.ultraGroupBox72.Text = "ultraGroupBox72";
            this.pictureBox30.Name = "pictureBox30";
            this.ultraCheckEditor25.Name = "ultraCheckEditor25";
            this.ultraCheckEditor25.Text = "ultraCheckEditor25";
            this.ultraCheckEditor25.AutoSize = true;
            this.ultraGroupBox73.Name = "ultraGroupBox73";
            this.ultraGroupBox73.Text = "ultraGroupBox73";
            this.ultraButton13.Name = "ultraButton13";
            this.ultraButton13.Text = "ultraButton13";
            this.ultraButton13.AutoSize = true;
            this.ultraTextEditor35.Name = "ultraTextEditor35";
            this.ultraLabel203.Name = "ultraLabel203";
            this.ultraLabel203.Text = "ultraLabel203";
            this.ultraLabel203.AutoSize = true;
            this.ultraButton14.Name = "ultraButton14";
            this.ultraButton14.Text = "ultraButton14";
            this.ultraButton14.AutoSize = true;
            this.ultraTextEditor36.Name = "ultraTextEditor36";
            this.ultraLabel204.Name = "ultraLabel204";
            this.ultraLabel204.Text = "ultraLabel204";
            this.ultraLabel204.AutoSize = true;
            this.ultraTextEditor37.Name = "ultraTextEditor37";
            this.ultraLabel205.Name = "ultraLabel205";
            this.ultraLabel205.Text = "ultraLabel205";
            this.ultraLabel205.AutoSize = true;
            this.ultraButton15.Name = "ultraButton15";
            this.ultraButton15.Text = "ultraButton15";
            this.ultraButton15.AutoSize = true;
            this.ultraTextEditor38.Name = "ultraTextEditor38";
            this.ultraLabel206.Name = "ultraLabel206";
            this.ultraLabel206.Text = "ultraLabel206";
            this.ultraLabel206.AutoSize = true;
            this.ultraButton16.Name = "ultraButton16";
            this.ultraButton16.Text = "ultraButton16";
            this.ultraButton16.AutoSize = true;
            this.ultraTextEditor39.Name = "ultraTextEditor39";
            this.ultraLabel207.Name = "ultraLabel207";
            this.ultraLabel207.Text = "ultraLabel207";
            this.ultraLabel207.AutoSize = true;
            this.ultraLabel208.Name = "ultraLabel208";
            this.ultraLabel208.Text = "ultraLabel208";
            this.ultraLabel208.AutoSize = true;
            this.ultraGroupBox74.Name = "ultraGroupBox74";
            this.ultraGroupBox74.Text = "ultraGroupBox74";
            this.pictureBox31.Name = "pictureBox31";
            this.ultraButton17.Name = "ultraButton17";
            this.ultraButton17.Text = "ultraButton17";
            this.ultraButton17.AutoSize = true;
            this.ultraButton18.Name = "ultraButton18";
            this.ultraButton18.Text = "ultraButton18";
            this.ultraButton18.AutoSize = true;
            this.toolStrip8.Name = "toolStrip8";
            this.ultraGrid3.Name = "ultraGrid3";
            this.ultraGroupBox75.Name = "ultraGroupBox75";
            this.ultraGroupBox75.Text = "ultraGroupBox75";
            this.ultraButton19.Name = "ultraButton19";
            this.ultraButton19.Text = "ultraButton19";
            this.ultraButton19.AutoSize = true;
            this.ultraButton20.Name = "ultraButton20";
            this.ultraButton20.Text = "ultraButton20";
            this.ultraButton20.AutoSize = true;
            this.ultraTextEditor40.Name = "ultraTextEditor40";
            this.ultraLabel209.Name = "ultraLabel209";
            this.ultraLabel209.Text = "ultraLabel209";
            this.ultraLabel209.AutoSize = true;
            this.ultraTextEditor41.Name = "ultraTextEditor41";
            this.ultraLabel210.Name = "ultraLabel210";
            this.ultraLabel210.Text = "ultraLabel210";
            this.ultraLabel210.AutoSize = true;
            this.ultraGroupBox76.Name = "ultraGroupBox76";
            this.ultraGroupBox76.Text = "ultraGroupBox76";
            this.ultraButton21.Name = "ultraButton21";
            this.ultraButton21.Text = "ultraButton21";
            this.ultraButton21.AutoSize = true;
            this.ultraTextEditor42.Name = "ultraTextEditor42";
            this.ultraLabel211.Name = "ultraLabel211";
            this.ultraLabel211.Text = "ultraLabel211";
            this.ultraLabel211.AutoSize = true;
            this.ultraButton22.Name = "ultraButton22";
            this.ultraButton22.Text = "ultraButton22";
            this.ultraButton22.AutoSize = true;
            this.ultraTextEditor43.Name = "ultraTextEditor43";
            this.ultraLabel212.Name = "ultraLabel212";
            this.ultraLabel212.Text = "ultraLabel212";
            this.ultraLabel212.AutoSize = true;
            this.ultraLabel213.Name = "ultraLabel213";
            this.ultraLabel213.Text = "ultraLabel213";
            this.ultraLabel213.AutoSize = true;
            this.ultraGroupBox77.Name = "ultraGroupBox77";
            this.ultraGroupBox77.Text = "ultraGroupBox77";
            this.pictureBox32.Name = "pictureBox32";
            this.ultraGroupBox78.Name = "ultraGroupBox78";
            this.ultraGroupBox78.Text = "ultraGroupBox78";
            this.ultraCheckEditor26.Name = "ultraCheckEditor26";
            this.ultraCheckEditor26.Text = "ultraCheckEditor26";
            this.ultraCheckEditor26.AutoSize = true;
            this.ultraTextEditor44.Name = "ultraTextEditor44";
            this.ultraButton23.Name = "ultraButton23";
            this.ultraButton23.Text = "ultraButton23";
            this.ultraButton23.AutoSize = true;
            this.ultraLabel214.Name = "ultraLabel214";
            this.ultraLabel214.Text = "ultraLabel214";
            this.ultraLabel214.AutoSize = true;
            this.ultraTextEditor45.Name = "ultraTextEditor45";
            this.ultraTextEditor46.Name = "ultraTextEditor46";
            this.ultraButton24.Name = "ultraButton24";
            this.ultraButton24.Text = "ultraButton24";
            this.ultraButton24.AutoSize = true;
            this.ultraLabel215.Name = "ultraLabel215";
            this.ultraLabel215.Text = "ultraLabel215";
            this.ultraLabel215.AutoSize = true;
            this.ultraNumericEditor18.Name = "ultraNumericEditor18";
            this.ultraButton25.Name = "ultraButton25";
            this.ultraButton25.Text = "ultraButton25";
            this.ultraButton25.AutoSize = true;
            this.ultraButton26.Name = "ultraButton26";
            this.ultraButton26.Text = "ultraButton26";
            this.ultraButton26.AutoSize = true;
            this.ultraCombo5.Name = "ultraCombo5";
            this.ultraLabel216.Name = "ultraLabel216";
            this.ultraLabel216.Text = "ultraLabel216";
            this.ultraLabel216.AutoSize = true;
            this.ultraTextEditor47.Name = "ultraTextEditor47";
            this.ultraTextEditor48.Name = "ultraTextEditor48";
            this.ultraLabel217.Name = "ultraLabel217";
            this.ultraLabel217.Text = "ultraLabel217";
            this.ultraLabel217.AutoSize = true;
            this.ultraTextEditor49.Name = "ultraTextEditor49";
            this.ultraTextEditor50.Name = "ultraTextEditor50";
            this.ultraTextEditor51.Name = "ultraTextEditor51";
            this.ultraLabel218.Name = "ultraLabel218";
            this.ultraLabel218.Text = "ultraLabel218";
            this.ultraLabel218.AutoSize = true;
            this.ultraLabel219.Name = "ultraLabel219";
            this.ultraLabel219.Text = "ultraLabel219";
            this.ultraLabel219.AutoSize = true;
            this.ultraLabel220.Name = "ultraLabel220";
            this.ultraLabel220.Text = "ultraLabel220";
            this.ultraLabel220.AutoSize = true;
            this.ultraLabel221.Name = "ultraLabel221";
            this.ultraLabel221.Text = "ultraLabel221";
            this.ultraLabel221.AutoSize = true;
            this.ultraLabel222.Name = "ultraLabel222";
            this.ultraLabel222.Text = "ultraLabel222";
            this.ultraLabel222.AutoSize = true;
            this.ultraLabel223.Name = "ultraLabel223";
            this.ultraLabel223.Text = "ultraLabel223";
            this.ultraLabel223.AutoSize = true;
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Text = "checkBox8";
            this.checkBox8.AutoSize = true;
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Text = "checkBox9";
            this.checkBox9.AutoSize = true;
            this.ultraLabel224.Name = "ultraLabel224";
            this.ultraLabel224.Text = "ultraLabel224";
            this.ultraLabel224.AutoSize = true;
            this.ultraGroupBox79.Name = "ultraGroupBox79";
            this.ultraGroupBox79.Text = "ultraGroupBox79";
            this.pictureBox33.Name = "pictureBox33";
            this.ultraProgressBar1.Name = "ultraProgressBar1";
            this.ultraGroupBox80.Name = "ultraGroupBox80";
            this.ultraGroupBox80.Text = "ultraGroupBox80";
            this.ultraGroupBox81.Name = "ultraGroupBox81";
            this.ultraGroupBox81.Text = "ultraGroupBox81";
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "groupBox4";
            this.ultraLabel225.Name = "ultraLabel225";
            this.ultraLabel225.Text = "ultraLabel225";
            this.ultraLabel225.AutoSize = true;
            this.ultraLabel226.Name = "ultraLabel226";
            this.ultraLabel226.Text = "ultraLabel226";
            this.ultraLabel226.AutoSize = true;
            this.ultraLabel227.Name = "ultraLabel227";
            this.ultraLabel227.Text = "ultraLabel227";
            this.ultraLabel227.AutoSize = true;
            this.ultraCombo6.Name = "ultraCombo6";
            this.ultraLabel228.Name = "ultraLabel228";
            this.ultraLabel228.Text = "ultraLabel228";
            this.ultraLabel228.AutoSize = true;
            this.ultraTextEditor52.Name = "ultraTextEditor52";
            this.ultraLabel229.Name = "ultraLabel229";
            this.ultraLabel229.Text = "ultraLabel229";
            this.ultraLabel229.AutoSize = true;
            this.ultraLabel230.Name = "ultraLabel230";
            this.ultraLabel230.Text = "ultraLabel230";
            this.ultraLabel230.AutoSize = true;
            this.ultraTextEditor53.Name = "ultraTextEditor53";
            this.ultraTextEditor54.Name = "ultraTextEditor54";
            this.ultraTextEditor55.Name = "ultraTextEditor55";
            this.ultraButton27.Name = "ultraButton27";
            this.ultraButton27.Text = "ultraButton27";
            this.ultraButton27.AutoSize = true;
            this.ultraTextEditor56.Name = "ultraTextEditor56";
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Text = "groupBox5";
            this.ultraLabel231.Name = "ultraLabel231";
            this.ultraLabel231.Text = "ultraLabel231";
            this.ultraLabel231.AutoSize = true;
            this.ultraLabel232.Name = "ultraLabel232";
            this.ultraLabel232.Text = "ultraLabel232";
            this.ultraLabel232.AutoSize = true;
            this.ultraLabel233.Name = "ultraLabel233";
            this.ultraLabel233.Text = "ultraLabel233";
            this.ultraLabel233.AutoSize = true;
            this.ultraCombo7.Name = "ultraCombo7";
            this.ultraLabel234.Name = "ultraLabel234";
            this.ultraLabel234.Text = "ultraLabel234";
            this.ultraLabel234.AutoSize = true;
            this.ultraTextEditor57.Name = "ultraTextEditor57";
            this.ultraLabel235.Name = "ultraLabel235";
            this.ultraLabel235.Text = "ultraLabel235";
            this.ultraLabel235.AutoSize = true;
            this.ultraLabel236.Name = "ultraLabel236";
            this.ultraLabel236.Text = "ultraLabel236";
            this.ultraLabel236.AutoSize = true;
            this.ultraTextEditor58.Name = "ultraTextEditor58";
            this.ultraTextEditor59.Name = "ultraTextEditor59";
            this.ultraTextEditor60.Name = "ultraTextEditor60";
            this.ultraButton28.Name = "ultraButton28";
            this.ultraButton28.Text = "ultraButton28";
            this.ultraButton28.AutoSize = true;
            this.ultraTextEditor61.Name = "ultraTextEditor61";
            this.ultraButton29.Name = "ultraButton29";
            this.ultraButton29.Text = "ultraButton29";
            this.ultraButton29.AutoSize = true;
            this.ultraButton30.Name = "ultraButton30";
            this.ultraButton30.Text = "ultraButton30";
            this.ultraButton30.AutoSize = true;
            this.pictureBox34.Name = "pictureBox34";
            this.ultraLabel237.Name = "ultraLabel237";
            this.ultraLabel237.Text = "ultraLabel237";
            this.ultraLabel237.AutoSize = true;
            this.ultraGroupBox82.Name = "ultraGroupBox82";
            this.ultraGroupBox82.Text = "ultraGroupBox82";
            this.ultraButton31.Name = "ultraButton31";
            this.ultraButton31.Text = "ultraButton31";
            this.ultraButton31.AutoSize = true;
            this.ultraTextEditor62.Name = "ultraTextEditor62";
            this.ultraLabel238.Name = "ultraLabel238";
            this.ultraLabel238.Text = "ultraLabel238";
            this.ultraLabel238.AutoSize = true;
            this.ultraGroupBox83.Name = "ultraGroupBox83";
            this.ultraGroupBox83.Text = "ultraGroupBox83";
            this.ultraLabel239.Name = "ultraLabel239";
            this.ultraLabel239.Text = "ultraLabel239";
            this.ultraLabel239.AutoSize = true;
            this.pictureBox35.Name = "pictureBox35";
            this.ultraGroupBox84.Name = "ultraGroupBox84";
            this.ultraGroupBox84.Text = "ultraGroupBox84";
            this.ultraButton32.Name = "ultraButton32";
            this.ultraButton32.Text = "ultraButton32";
            this.ultraButton32.AutoSize = true;
            this.ultraLabel240.Name = "ultraLabel240";
            this.ultraLabel240.Text = "ultraLabel240";
            this.ultraLabel240.AutoSize = true;
            this.ultraNumericEditor19.Name = "ultraNumericEditor19";
            this.ultraLabel241.Name = "ultraLabel241";
            this.ultraLabel241.Text = "ultraLabel241";
            this.ultraLabel241.AutoSize = true;
            this.ultraLabel242.Name = "ultraLabel242";
            this.ultraLabel242.Text = "ultraLabel242";
            this.ultraLabel242.AutoSize = true;
            this.ultraTextEditor63.Name = "ultraTextEditor63";
            this.ultraGroupBox85.Name = "ultraGroupBox85";
            this.ultraGroupBox85.Text = "ultraGroupBox85";
            this.ultraLabel243.Name = "ultraLabel243";
            this.ultraLabel243.Text = "ultraLabel243";
            this.ultraLabel243.AutoSize = true;
            this.ultraOptionSet2.Name = "ultraOptionSet2";
            this.ultraGrid4.Name = "ultraGrid4";
            this.ultraButton33.Name = "ultraButton33";
            this.ultraButton33.Text = "ultraButton33";
            this.ultraButton33.AutoSize = true;
            this.ultraGroupBox86.Name = "ultraGroupBox86";
            this.ultraGroupBox86.Text = "ultraGroupBox86";
            this.ultraButton34.Name = "ultraButton34";
            this.ultraButton34.Text = "ultraButton34";
            this.ultraButton34.AutoSize = true;
            this.ultraTextEditor64.Name = "ultraTextEditor64";
            this.ultraLabel244.Name = "ultraLabel244";
            this.ultraLabel244.Text = "ultraLabel244";
            this.ultraLabel244.AutoSize = true;
            this.ultraLabel245.Name = "ultraLabel245";
            this.ultraLabel245.Text = "ultraLabel245";
            this.ultraLabel245.AutoSize = true;
            this.ultraTextEditor65.Name = "ultraTextEditor65";
            this.ultraButton35.Name = "ultraButton35";
            this.ultraButton35.Text = "ultraButton35";
            this.ultraButton35.AutoSize = true;
            this.ultraLabel246.Name = "ultraLabel246";
            this.ultraLabel246.Text = "ultraLabel246";
            this.ultraLabel246.AutoSize = true;
            this.ultraTextEditor66.Name = "ultraTextEditor66";
            this.ultraTextEditor67.Name = "ultraTextEditor67";
            this.ultraLabel247.Name = "ultraLabel247";
            this.ultraLabel247.Text = "ultraLabel247";
            this.ultraLabel247.AutoSize = true;
            this.ultraButton36.Name = "ultraButton36";
            this.ultraButton36.Text = "ultraButton36";
            this.ultraButton36.AutoSize = true;
            this.ultraButton37.Name = "ultraButton37";
            this.ultraButton37.Text = "ultraButton37";
            this.ultraButton37.AutoSize = true;
            this.ultraLabel248.Name = "ultraLabel248";
            this.ultraLabel248.Text = "ultraLabel248";
            this.ultraLabel248.AutoSize = true;
            this.ultraTextEditor68.Name = "ultraTextEditor68";
            this.pictureBox36.Name = "pictureBox36";
            this.ultraLabel249.Name = "ultraLabel249";
            this.ultraLabel249.Text = "ultraLabel249";
            this.ultraLabel249.AutoSize = true;
            this.ultraGroupBox87.Name = "ultraGroupBox87";
            this.ultraGroupBox87.Text = "ultraGroupBox87";
            this.ultraGroupBox88.Name = "ultraGroupBox88";
            this.ultraGroupBox88.Text = "ultraGroupBox88";
            this.ultraTextEditor69.Name = "ultraTextEditor69";
            this.ultraTextEditor70.Name = "ultraTextEditor70";
            this.ultraTextEditor71.Name = "ultraTextEditor71";
            this.ultraTextEditor72.Name = "ultraTextEditor72";
            this.ultraTextEditor73.Name = "ultraTextEditor73";
            this.ultraTextEditor74.Name = "ultraTextEditor74";
            this.ultraTextEditor75.Name = "ultraTextEditor75";
            this.ultraTextEditor76.Name = "ultraTextEditor76";
            this.ultraLabel250.Name = "ultraLabel250";
            this.ultraLabel250.Text = "ultraLabel250";
            this.ultraLabel250.AutoSize = true;
            this.ultraLabel251.Name = "ultraLabel251";
            this.ultraLabel251.Text = "ultraLabel251";
            this.ultraLabel251.AutoSize = true;
            this.ultraLabel252.Name = "ultraLabel252";
            this.ultraLabel252.Text = "ultraLabel252";
            this.ultraLabel252.AutoSize = true;
            this.ultraLabel253.Name = "ultraLabel253";
            this.ultraLabel253.Text = "ultraLabel253";
            this.ultraLabel253.AutoSize = true;
            this.ultraLabel254.Name = "ultraLabel254";
            this.ultraLabel254.Text = "ultraLabel254";
            this.ultraLabel254.AutoSize = true;
            this.ultraLabel255.Name = "ultraLabel255";
            this.ultraLabel255.Text = "ultraLabel255";
            this.ultraLabel255.AutoSize = true;
            this.ultraGroupBox89.Name = "ultraGroupBox89";
            this.ultraGroupBox89.Text = "ultraGroupBox89";
            this.ultraTextEditor77.Name = "ultraTextEditor77";
            this.ultraTextEditor78.Name = "ultraTextEditor78";
            this.ultraTextEditor79.Name = "ultraTextEditor79";
            this.ultraTextEditor80.Name = "ultraTextEditor80";
            this.ultraTextEditor81.Name = "ultraTextEditor81";
            this.ultraTextEditor82.Name = "ultraTextEditor82";
            this.ultraTextEditor83.Name = "ultraTextEditor83";
            this.ultraTextEditor84.Name = "ultraTextEditor84";
            this.ultraLabel256.Name = "ultraLabel256";
            this.ultraLabel256.Text = "ultraLabel256";
            this.ultraLabel256.AutoSize = true;
            this.ultraLabel257.Name = "ultraLabel257";
            this.ultraLabel257.Text = "ultraLabel257";
            this.ultraLabel257.AutoSize = true;
            this.ultraLabel258.Name = "ultraLabel258";
            this.ultraLabel258.Text = "ultraLabel258";
            this.ultraLabel258.AutoSize = true;
            this.ultraLabel259.Name = "ultraLabel259";
            this.ultraLabel259.Text = "ultraLabel259";
            this.ultraLabel259.AutoSize = true;
            this.ultraLabel260.Name = "ultraLabel260";
            this.ultraLabel260.Text = "ultraLabel260";
            this.ultraLabel260.AutoSize = true;
            this.ultraLabel261.Name = "ultraLabel261";
            this.ultraLabel261.Text = "ultraLabel261";
            this.ultraLabel261.AutoSize = true;
            this.pictureBox37.Name = "pictureBox37";
            this.ultraLabel262.Name = "ultraLabel262";
            this.ultraLabel262.Text = "ultraLabel262";
            this.ultraLabel262.AutoSize = true;
            this.ultraGroupBox90.Name = "ultraGroupBox90";
            this.ultraGroupBox90.Text = "ultraGroupBox90";
            this.ultraGroupBox91.Name = "ultraGroupBox91";
            this.ultraGroupBox91.Text = "ultraGroupBox91";
            this.ultraCheckEditor27.Name = "ultraCheckEditor27";
            this.ultraCheckEditor27.Text = "ultraCheckEditor27";
            this.ultraCheckEditor27.AutoSize = true;
            this.ultraTextEditor85.Name = "ultraTextEditor85";
            this.ultraLabel263.Name = "ultraLabel263";
            this.ultraLabel263.Text = "ultraLabel263";
            this.ultraLabel263.AutoSize = true;
            this.ultraLabel264.Name = "ultraLabel264";
            this.ultraLabel264.Text = "ultraLabel264";
            this.ultraLabel264.AutoSize = true;
            this.ultraButton38.Name = "ultraButton38";
            this.ultraButton38.Text = "ultraButton38";
            this.ultraButton38.AutoSize = true;
            this.ultraTextEditor86.Name = "ultraTextEditor86";
            this.ultraLabel265.Name = "ultraLabel265";
            this.ultraLabel265.Text = "ultraLabel265";
            this.ultraLabel265.AutoSize = true;
            this.ultraTextEditor87.Name = "ultraTextEditor87";
            this.ultraButton39.Name = "ultraButton39";
            this.ultraButton39.Text = "ultraButton39";
            this.ultraButton39.AutoSize = true;
            this.ultraTextEditor88.Name = "ultraTextEditor88";
            this.ultraLabel266.Name = "ultraLabel266";
            this.ultraLabel266.Text = "ultraLabel266";
            this.ultraLabel266.AutoSize = true;
            this.ultraButton40.Name = "ultraButton40";
            this.ultraButton40.Text = "ultraButton40";
            this.ultraButton40.AutoSize = true;
            this.ultraTextEditor89.Name = "ultraTextEditor89";
            this.ultraLabel267.Name = "ultraLabel267";
            this.ultraLabel267.Text = "ultraLabel267";
            this.ultraLabel267.AutoSize = true;
            this.ultraLabel268.Name = "ultraLabel268";
            this.ultraLabel268.Text = "ultraLabel268";
            this.ultraLabel268.AutoSize = true;
            this.ultraGroupBox92.Name = "ultraGroupBox92";
            this.ultraGroupBox92.Text = "ultraGroupBox92";
            this.pictureBox38.Name = "pictureBox38";
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Text = "groupBox6";
            this.textBox1.Name = "textBox1";
            this.textBox2.Name = "textBox2";
            this.label12.Name = "label12";
            this.label12.Text = "label12";
            this.label12.AutoSize = true;
            this.label13.Name = "label13";
            this.label13.Text = "label13";
            this.label13.AutoSize = true;
            this.label14.Name = "label14";
            this.label14.Text = "label14";
            this.label14.AutoSize = true;
            this.label15.Name = "label15";
            this.label15.Text = "label15";
            this.label15.AutoSize = true;
            this.ultraNumericEditor20.Name = "ultraNumericEditor20";
            this.ultraNumericEditor21.Name = "ultraNumericEditor21";
            this.label16.Name = "label16";
            this.label16.Text = "label16";
            this.label16.AutoSize = true;
            this.label17.Name = "label17";
            this.label17.Text = "label17";
            this.label17.AutoSize = true;
            this.label18.Name = "label18";
            this.label18.Text = "label18";
            this.label18.AutoSize = true;
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Text = "checkBox10";
            this.checkBox10.AutoSize = true;
            this.ultraGroupBox93.Name = "ultraGroupBox93";
            this.ultraGroupBox93.Text = "ultraGroupBox93";
            this.ultraLabel269.Name = "ultraLabel269";
            this.ultraLabel269.Text = "ultraLabel269";
            this.ultraLabel269.AutoSize = true;
            this.pictureBox39.Name = "pictureBox39";
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Text = "groupBox7";
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Text = "checkBox11";
            this.checkBox11.AutoSize = true;
            this.ultraNumericEditor22.Name = "ultraNumericEditor22";
            this.ultraNumericEditor23.Name = "ultraNumericEditor23";
            this.label19.Name = "label19";
            this.label19.Text = "label19";
            this.label19.AutoSize = true;
            this.label20.Name = "label20";
            this.label20.Text = "label20";
            this.label20.AutoSize = true;
            this.label21.Name = "label21";
            this.label21.Text = "label21";
            this.label21.AutoSize = true;
            this.label22.Name = "label22";
            this.label22.Text = "label22";
            this.label22.AutoSize = true;
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Text = "checkBox12";
            this.checkBox12.AutoSize = true;
            this.ultraNumericEditor24.Name = "ultraNumericEditor24";
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "radioButton1";
            this.radioButton1.AutoSize = true;
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "radioButton2";
            this.radioButton2.AutoSize = true;
            this.ultraLabel270.Name = "ultraLabel270";
            this.ultraLabel270.Text = "ultraLabel270";
            this.ultraLabel270.AutoSize = true;
            this.ultraCheckEditor28.Name = "ultraCheckEditor28";
            this.ultraCheckEditor28.Text = "ultraCheckEditor28";
            this.ultraCheckEditor28.AutoSize = true;
            this.ultraLabel271.Name = "ultraLabel271";
            this.ultraLabel271.Text = "ultraLabel271";
            this.ultraLabel271.AutoSize = true;
            this.ultraGroupBox94.Name = "ultraGroupBox94";
            this.ultraGroupBox94.Text = "ultraGroupBox94";
            this.pictureBox40.Name = "pictureBox40";
            this.ultraGroupBox95.Name = "ultraGroupBox95";
            this.ultraGroupBox95.Text = "ultraGroupBox95";
            this.ultraTextEditor90.Name = "ultraTextEditor90";
            this.ultraTextEditor91.Name = "ultraTextEditor91";
            this.ultraLabel272.Name = "ultraLabel272";
            this.ultraLabel272.Text = "ultraLabel272";
            this.ultraLabel272.AutoSize = true;
            this.ultraTextEditor92.Name = "ultraTextEditor92";
            this.ultraLabel273.Name = "ultraLabel273";
            this.ultraLabel273.Text = "ultraLabel273";
            this.ultraLabel273.AutoSize = true;
            this.ultraLabel274.Name = "ultraLabel274";
            this.ultraLabel274.Text = "ultraLabel274";
            this.ultraLabel274.AutoSize = true;
            this.ultraLabel275.Name = "ultraLabel275";
            this.ultraLabel275.Text = "ultraLabel275";
            this.ultraLabel275.AutoSize = true;
            this.ultraLabel276.Name = "ultraLabel276";
            this.ultraLabel276.Text = "ultraLabel276";
            this.ultraLabel276.AutoSize = true;
            this.ultraTextEditor93.Name = "ultraTextEditor93";
            this.ultraTextEditor94.Name = "ultraTextEditor94";
            this.ultraLabel277.Name = "ultraLabel277";
            this.ultraLabel277.Text = "ultraLabel277";
            this.ultraLabel277.AutoSize = true;
            this.ultraTextEditor95.Name = "ultraTextEditor95";
            this.ultraTextEditor96.Name = "ultraTextEditor96";
            this.ultraLabel278.Name = "ultraLabel278";
            this.ultraLabel278.Text = "ultraLabel278";
            this.ultraLabel278.AutoSize = true;
            this.ultraGroupBox96.Name = "ultraGroupBox96";
            this.ultraGroupBox96.Text = "ultraGroupBox96";
            this.ultraOptionSet3.Name = "ultraOptionSet3";
            this.ultraLabel279.Name = "ultraLabel279";
            this.ultraLabel279.Text = "ultraLabel279";
            this.ultraLabel279.AutoSize = true;
            this.ultraLabel280.Name = "ultraLabel280";
            this.ultraLabel280.Text = "ultraLabel280";
            this.ultraLabel280.AutoSize = true;
            this.ultraCheckEditor29.Name = "ultraCheckEditor29";
            this.ultraCheckEditor29.Text = "ultraCheckEditor29";
            this.ultraCheckEditor29.AutoSize = true;
            this.ultraLabel281.Name = "ultraLabel281";
            this.ultraLabel281.Text = "ultraLabel281";
            this.ultraLabel281.AutoSize = true;
            this.ultraLabel282.Name = "ultraLabel282";
            this.ultraLabel282.Text = "ultraLabel282";
            this.ultraLabel282.AutoSize = true;
            this.ultraTextEditor97.Name = "ultraTextEditor97";
            this.ultraTextEditor98.Name = "ultraTextEditor98";
            this.ultraTextEditor99.Name = "ultraTextEditor99";
            this.ultraLabel283.Name = "ultraLabel283";
            this.ultraLabel283.Text = "ultraLabel283";
            this.ultraLabel283.AutoSize = true;
            this.ultraGroupBox97.Name = "ultraGroupBox97";
            this.ultraGroupBox97.Text = "ultraGroupBox97";
            this.pictureBox41.Name = "pictureBox41";
            this.ultraCheckEditor30.Name = "ultraCheckEditor30";
            this.ultraCheckEditor30.Text = "ultraCheckEditor30";
            this.ultraCheckEditor30.AutoSize = true;
            this.ultraLabel284.Name = "ultraLabel284";
            this.ultraLabel284.Text = "ultraLabel284";
            this.ultraLabel284.AutoSize = true;
            this.ultraGroupBox98.Name = "ultraGroupBox98";
            this.ultraGroupBox98.Text = "ultraGroupBox98";
            this.pictureBox42.Name = "pictureBox42";
            this.ultraGrid5.Name = "ultraGrid5";
            this.toolStrip9.Name = "toolStrip9";
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Text = "checkBox13";
            this.checkBox13.AutoSize = true;
            this.ultraLabel285.Name = "ultraLabel285";
            this.ultraLabel285.Text = "ultraLabel285";
            this.ultraLabel285.AutoSize = true;
            this.ultraDateTimeEditor1.Name = "ultraDateTimeEditor1";
            this.ultraMaskedEdit4.Name = "ultraMaskedEdit4";
            this.ultraLabel286.Name = "ultraLabel286";
            this.ultraLabel286.Text = "ultraLabel286";
            this.ultraLabel286.AutoSize = true;
            this.ultraCombo8.Name = "ultraCombo8";
            this.ultraLabel287.Name = "ultraLabel287";
            this.ultraLabel287.Text = "ultraLabel287";
            this.ultraLabel287.AutoSize = true;
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Text = "checkBox14";
            this.checkBox14.AutoSize = true;
            this.ultraLabel288.Name = "ultraLabel288";
            this.ultraLabel288.Text = "ultraLabel288";
            this.ultraLabel288.AutoSize = true;
            this.ultraGroupBox99.Name = "ultraGroupBox99";
            this.ultraGroupBox99.Text = "ultraGroupBox99";
            this.pictureBox43.Name = "pictureBox43";
            this.ultraLabel289.Name = "ultraLabel289";
            this.ultraLabel289.Text = "ultraLabel289";
            this.ultraLabel289.AutoSize = true;
            this.ultraGroupBox100.Name = "ultraGroupBox100";
            this.ultraGroupBox100.Text = "ultraGroupBox100";
            this.pictureBox44.Name = "pictureBox44";
            this.ultraLabel292.Name = "ultraLabel292";
            this.ultraLabel292.Text = "ultraLabel292";
            this.ultraLabel292.AutoSize = true;
            this.ultraGroupBox103.Name = "ultraGroupBox103";
            this.ultraGroupBox103.Text = "ultraGroupBox103";
            this.ultraLabel291.Name = "ultraLabel291";
            this.ultraLabel291.Text = "ultraLabel291";
            this.ultraLabel291.AutoSize = true;
            this.ultraLabel290.Name = "ultraLabel290";
            this.ultraLabel290.Text = "ultraLabel290";
            this.ultraLabel290.AutoSize = true;
            this.txtToolTipNewseMonitor.Name = "txtToolTipNewseMonitor";
            this.txtLinkNewseMonitor.Name = "txtLinkNewseMonitor";
            this.chkUseLinkNews.Name = "chkUseLinkNews";
            this.chkUseLinkNews.Text = "chkUseLinkNews";
            this.chkUseLinkNews.AutoSize = true;
            this.ultraGroupBox104.Name = "ultraGroupBox104";
            this.ultraGroupBox104.Text = "ultraGroupBox104";
            this.pictureBox45.Name = "pictureBox45";
            this.txtDFeCleanResultsQuantity.Name = "txtDFeCleanResultsQuantity";
            this.ultraLabel293.Name = "ultraLabel293";
            this.ultraLabel293.Text = "ultraLabel293";
            this.ultraLabel293.AutoSize = true;
            this.txtDFeCleanResultsInterval.Name = "txtDFeCleanResultsInterval";
            this.lbTxtIntervalCleaner.Name = "lbTxtIntervalCleaner";
            this.lbTxtIntervalCleaner.Text = "lbTxtIntervalCleaner";
            this.lbTxtIntervalCleaner.AutoSize = true;
            this.chkStoreSefazServiceStatus.Name = "chkStoreSefazServiceStatus";
            this.chkStoreSefazServiceStatus.Text = "chkStoreSefazServiceStatus";
            this.chkStoreSefazServiceStatus.AutoSize = true;
            this.ultraGroupBox105.Name = "ultraGroupBox105";
            this.ultraGroupBox105.Text = "ultraGroupBox105";
            this.ultraLabel308.Name = "ultraLabel308";
            this.ultraLabel308.Text = "ultraLabel308";
            this.ultraLabel308.AutoSize = true;
            this.txtUrlApiConfig.Name = "txtUrlApiConfig";
            this.ultraLabel305.Name = "ultraLabel305";
            this.ultraLabel305.Text = "ultraLabel305";
            this.ultraLabel305.AutoSize = true;
            this.txtTimeBetweenAttemptsPix.Name = "txtTimeBetweenAttemptsPix";
            this.txtUrlIdentity.Name = "txtUrlIdentity";
            this.txtNumberOfAttemptsPix.Name = "txtNumberOfAttemptsPix";
            this.ultraLabel304.Name = "ultraLabel304";
            this.ultraLabel304.Text = "ultraLabel304";
            this.ultraLabel304.AutoSize = true;
            this.ultraLabel306.Name = "ultraLabel306";
            this.ultraLabel306.Text = "ultraLabel306";
            this.ultraLabel306.AutoSize = true;
            this.label23.Name = "label23";
            this.label23.Text = "label23";
            this.label23.AutoSize = true;
            this.ultraLabel307.Name = "ultraLabel307";
            this.ultraLabel307.Text = "ultraLabel307";
            this.ultraLabel307.AutoSize = true;
            this.txtUrlApi.Name = "txtUrlApi";
            this.chkUsePix.Name = "chkUsePix";
            this.chkUsePix.Text = "chkUsePix";
            this.chkUsePix.AutoSize = true;
            this.ultraLabel303.Name = "ultraLabel303";
            this.ultraLabel303.Text = "ultraLabel303";
            this.ultraLabel303.AutoSize = true;
            this.ultraGroupBox106.Name = "ultraGroupBox106";
            this.ultraGroupBox106.Text = "ultraGroupBox106";
            this.pictureBox46.Name = "pictureBox46";
            this.ultraLabel299.Name = "ultraLabel299";
            this.ultraLabel299.Text = "ultraLabel299";
            this.ultraLabel299.AutoSize = true;
            this.ultraGroupBox108.Name = "ultraGroupBox108";
            this.ultraGroupBox108.Text = "ultraGroupBox108";
            this.pictureBox47.Name = "pictureBox47";
            this.chkUseOkta.Name = "chkUseOkta";
            this.chkUseOkta.Text = "chkUseOkta";
            this.chkUseOkta.AutoSize = true;
            this.ultraGroupBox107.Name = "ultraGroupBox107";
            this.ultraGroupBox107.Text = "ultraGroupBox107";
            this.txtUrlColdWebLogin.Name = "txtUrlColdWebLogin";
            this.txtUrlLogout.Name = "txtUrlLogout";
            this.txtUrleMonitorLogin.Name = "txtUrleMonitorLogin";
            this.txtUrl.Name = "txtUrl";
            this.txtClientId.Name = "txtClientId";
            this.txtClientSecret.Name = "txtClientSecret";
            this.ultraLabel301.Name = "ultraLabel301";
            this.ultraLabel301.Text = "ultraLabel301";
            this.ultraLabel301.AutoSize = true;
            this.ultraLabel300.Name = "ultraLabel300";
            this.ultraLabel300.Text = "ultraLabel300";
            this.ultraLabel300.AutoSize = true;
            this.ultraLabel296.Name = "ultraLabel296";
            this.ultraLabel296.Text = "ultraLabel296";
            this.ultraLabel296.AutoSize = true;
            this.ultraLabel295.Name = "ultraLabel295";
            this.ultraLabel295.Text = "ultraLabel295";
            this.ultraLabel295.AutoSize = true;
            this.ultraLabel297.Name = "ultraLabel297";
            this.ultraLabel297.Text = "ultraLabel297";
            this.ultraLabel297.AutoSize = true;
            this.ultraLabel298.Name = "ultraLabel298";
            this.ultraLabel298.Text = "ultraLabel298";
            this.ultraLabel298.AutoSize = true;
            this.ultraGroupBox109.Name = "ultraGroupBox109";
            this.ultraGroupBox109.Text = "ultraGroupBox109";
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Text = "btnExportar";
            this.btnExportar.AutoSize = true;
            this.txtCaminhoArquivoConfig.Name = "txtCaminhoArquivoConfig";
            this.ultraLabel302.Name = "ultraLabel302";
            this.ultraLabel302.Text = "ultraLabel302";
            this.ultraLabel302.AutoSize = true;
            this.btnFindConfigFile.Name = "btnFindConfigFile";
            this.btnFindConfigFile.Text = "btnFindConfigFile";
            this.btnFindConfigFile.AutoSize = true;
            this.cbUpdateReport.Name = "cbUpdateReport";
            this.cbUpdateReport.Text = "cbUpdateReport";
            this.cbUpdateReport.AutoSize = true;
            this.ultraGroupBox110.Name = "ultraGroupBox110";
            this.ultraGroupBox110.Text = "ultraGroupBox110";
            this.chkIsCentralAmbient.Name = "chkIsCentralAmbient";
            this.chkIsCentralAmbient.Text = "chkIsCentralAmbient";
            this.chkIsCentralAmbient.AutoSize = true;
            this.groupLogo.Name = "groupLogo";
            this.groupLogo.Text = "groupLogo";
            this.btnClearLogoEntryMDFe.Name = "btnClearLogoEntryMDFe";
            this.btnClearLogoEntryMDFe.Text = "btnClearLogoEntryMDFe";
            this.btnClearLogoEntryMDFe.AutoSize = true;
            this.btnClearLogoMDFe.Name = "btnClearLogoMDFe";
            this.btnClearLogoMDFe.Text = "btnClearLogoMDFe";
            this.btnClearLogoMDFe.AutoSize = true;
            this.btnClearLogoEntryCTeOS.Name = "btnClearLogoEntryCTeOS";
            this.btnClearLogoEntryCTeOS.Text = "btnClearLogoEntryCTeOS";
            this.btnClearLogoEntryCTeOS.AutoSize = true;
            this.btnClearLogoEntryCTe.Name = "btnClearLogoEntryCTe";
            this.btnClearLogoEntryCTe.Text = "btnClearLogoEntryCTe";
            this.btnClearLogoEntryCTe.AutoSize = true;
            this.btnClearLogoCTe.Name = "btnClearLogoCTe";
            this.btnClearLogoCTe.Text = "btnClearLogoCTe";
            this.btnClearLogoCTe.AutoSize = true;
            this.btnClearLogoEntryNFe.Name = "btnClearLogoEntryNFe";
            this.btnClearLogoEntryNFe.Text = "btnClearLogoEntryNFe";
            this.btnClearLogoEntryNFe.AutoSize = true;
            this.btnClearLogoNFe.Name = "btnClearLogoNFe";
            this.btnClearLogoNFe.Text = "btnClearLogoNFe";
            this.btnClearLogoNFe.AutoSize = true;
            this.btnFindLogoEntryCTeOS.Name = "btnFindLogoEntryCTeOS";
            this.btnFindLogoEntryCTeOS.Text = "btnFindLogoEntryCTeOS";
            this.btnFindLogoEntryCTeOS.AutoSize = true;
            this.txtLogoEntryCTeOS.Name = "txtLogoEntryCTeOS";
            this.ultraLabel309.Name = "ultraLabel309";
            this.ultraLabel309.Text = "ultraLabel309";
            this.ultraLabel309.AutoSize = true;
            this.btnFindLogoMDFe.Name = "btnFindLogoMDFe";
            this.btnFindLogoMDFe.Text = "btnFindLogoMDFe";
            this.btnFindLogoMDFe.AutoSize = true;
            this.txtLogoMDFe.Name = "txtLogoMDFe";
            this.ultraLabel310.Name = "ultraLabel310";
            this.ultraLabel310.Text = "ultraLabel310";
            this.ultraLabel310.AutoSize = true;
            this.btnFindLogoEntryMDFe.Name = "btnFindLogoEntryMDFe";
            this.btnFindLogoEntryMDFe.Text = "btnFindLogoEntryMDFe";
            this.btnFindLogoEntryMDFe.AutoSize = true;
            this.txtLogoEntryMDFe.Name = "txtLogoEntryMDFe";
            this.ultraLabel311.Name = "ultraLabel311";
            this.ultraLabel311.Text = "ultraLabel311";
            this.ultraLabel311.AutoSize = true;
            this.btnFindLogoCTe.Name = "btnFindLogoCTe";
            this.btnFindLogoCTe.Text = "btnFindLogoCTe";
            this.btnFindLogoCTe.AutoSize = true;
            this.txtLogoCTe.Name = "txtLogoCTe";
            this.ultraLabel312.Name = "ultraLabel312";
            this.ultraLabel312.Text = "ultraLabel312";
            this.ultraLabel312.AutoSize = true;
            this.btnFindLogoEntryCTe.Name = "btnFindLogoEntryCTe";
            this.btnFindLogoEntryCTe.Text = "btnFindLogoEntryCTe";
            this.btnFindLogoEntryCTe.AutoSize = true;
            this.txtLogoEntryCTe.Name = "txtLogoEntryCTe";
            this.ultraLabel313.Name = "ultraLabel313";
            this.ultraLabel313.Text = "ultraLabel313";
            this.ultraLabel313.AutoSize = true;
            this.btnFindLogoEntryNFe.Name = "btnFindLogoEntryNFe";
            this.btnFindLogoEntryNFe.Text = "btnFindLogoEntryNFe";
            this.btnFindLogoEntryNFe.AutoSize = true;
            this.txtLogoEntryNFe.Name = "txtLogoEntryNFe";
            this.ultraLabel314.Name = "ultraLabel314";
            this.ultraLabel314.Text = "ultraLabel314";
            this.ultraLabel314.AutoSize = true;
            this.btnFindLogoNFe.Name = "btnFindLogoNFe";
            this.btnFindLogoNFe.Text = "btnFindLogoNFe";
            this.btnFindLogoNFe.AutoSize = true;
            this.txtLogoNFe.Name = "txtLogoNFe";
            this.ultraLabel315.Name = "ultraLabel315";
            this.ultraLabel315.Text = "ultraLabel315";
            this.ultraLabel315.AutoSize = true;
            this.tabControl.Controls.Add(this.tabB2B);
            this.tabControl.Controls.Add(this.tabCold);
            this.tabControl.Controls.Add(this.tabConversionParameters);
            this.tabControl.Controls.Add(this.tabProxy);
            this.tabControl.Controls.Add(this.tabGeneralSettings);
            this.tabControl.Controls.Add(this.tabDatabaseConnection);
            this.tabControl.Controls.Add(this.tabColdImport);
            this.tabControl.Controls.Add(this.tabPrint);
            this.tabControl.Controls.Add(this.ultraTabPageControl11);
            this.tabControl.Controls.Add(this.tabContingencySeries);
            this.tabControl.Controls.Add(this.tabDatacenter);
            this.tabControl.Controls.Add(this.tabEntryDocuments);
            this.tabControl.Controls.Add(this.tabCertificates);
            this.tabControl.Controls.Add(this.tabADe);
            this.tabControl.Controls.Add(this.tabRemotePrint);
            this.tabControl.Controls.Add(this.tabAutomaticReprocessing);
            this.tabControl.Controls.Add(this.tabDFe);
            this.tabControl.Controls.Add(this.tabContingency);
            this.tabControl.Controls.Add(this.ultraTabPageControlFrontEnd);
            this.tabControl.Controls.Add(this.tabADFS);
            this.tabControl.Controls.Add(this.tabEventReason);
            this.tabControl.Controls.Add(this.tabNumberFailure);
            this.tabControl.Controls.Add(this.tabConnectionsString);
            this.tabControl.Controls.Add(this.tabCentral);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.ultraTabPageControl3);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl5);
            this.tabControl.Controls.Add(this.ultraTabPageControl6);
            this.tabControl.Controls.Add(this.ultraTabPageControl7);
            this.tabControl.Controls.Add(this.ultraTabPageControl8);
            this.tabControl.Controls.Add(this.ultraTabPageControl9);
            this.tabControl.Controls.Add(this.ultraTabPageControl10);
            this.tabControl.Controls.Add(this.ultraTabPageControl12);
            this.tabControl.Controls.Add(this.ultraTabPageControl13);
            this.tabControl.Controls.Add(this.ultraTabPageControl14);
            this.tabControl.Controls.Add(this.ultraTabPageControl15);
            this.tabControl.Controls.Add(this.ultraTabPageControl16);
            this.tabControl.Controls.Add(this.ultraTabPageControl17);
            this.tabControl.Controls.Add(this.ultraTabPageControl18);
            this.tabControl.Controls.Add(this.ultraTabPageControl19);
            this.tabControl.Controls.Add(this.ultraTabPageControl20);
            this.tabControl.Controls.Add(this.ultraTabPageControl21);
            this.tabControl.Controls.Add(this.ultraTabPageControl22);
            this.tabControl.Controls.Add(this.tabMonitor);
            this.tabControl.Controls.Add(this.tabPix);
            this.tabControl.Controls.Add(this.tabOkta);
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabB2B", Text = "tabB2B", TabPage = this.tabB2B },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabCold", Text = "Cold", TabPage = this.tabCold },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabConversionParameters", Text = "tabConversionParameters", TabPage = this.tabConversionParameters },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabProxy", Text = "tabProxy", TabPage = this.tabProxy },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabGeneralSettings", Text = "tabGeneralSettings", TabPage = this.tabGeneralSettings },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabDatabaseConnection", Text = "tabDatabaseConnection", TabPage = this.tabDatabaseConnection },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabColdImport", Text = "tabColdImport", TabPage = this.tabColdImport },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabPrint", Text = "tabPrint", TabPage = this.tabPrint },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl11", Text = "ultraTabPageControl11", TabPage = this.ultraTabPageControl11 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabContingencySeries", Text = "tabContingencySeries", TabPage = this.tabContingencySeries },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabDatacenter", Text = "tabDatacenter", TabPage = this.tabDatacenter },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabEntryDocuments", Text = "tabEntryDocuments", TabPage = this.tabEntryDocuments },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabCertificates", Text = "tabCertificates", TabPage = this.tabCertificates },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabADe", Text = "tabADe", TabPage = this.tabADe },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabRemotePrint", Text = "tabRemotePrint", TabPage = this.tabRemotePrint },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabAutomaticReprocessing", Text = "tabAutomaticReprocessing", TabPage = this.tabAutomaticReprocessing },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabDFe", Text = "tabDFe", TabPage = this.tabDFe },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabContingency", Text = "tabContingency", TabPage = this.tabContingency },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControlFrontEnd", Text = "ultraTabPageControlFrontEnd", TabPage = this.ultraTabPageControlFrontEnd },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabADFS", Text = "tabADFS", TabPage = this.tabADFS },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabEventReason", Text = "tabEventReason", TabPage = this.tabEventReason },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabNumberFailure", Text = "tabNumberFailure", TabPage = this.tabNumberFailure },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabConnectionsString", Text = "tabConnectionsString", TabPage = this.tabConnectionsString },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabCentral", Text = "tabCentral", TabPage = this.tabCentral },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl1", Text = "ultraTabPageControl1", TabPage = this.ultraTabPageControl1 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl2", Text = "ultraTabPageControl2", TabPage = this.ultraTabPageControl2 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl3", Text = "ultraTabPageControl3", TabPage = this.ultraTabPageControl3 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl4", Text = "ultraTabPageControl4", TabPage = this.ultraTabPageControl4 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl5", Text = "ultraTabPageControl5", TabPage = this.ultraTabPageControl5 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl6", Text = "ultraTabPageControl6", TabPage = this.ultraTabPageControl6 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl7", Text = "ultraTabPageControl7", TabPage = this.ultraTabPageControl7 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl8", Text = "ultraTabPageControl8", TabPage = this.ultraTabPageControl8 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl9", Text = "ultraTabPageControl9", TabPage = this.ultraTabPageControl9 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl10", Text = "ultraTabPageControl10", TabPage = this.ultraTabPageControl10 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl12", Text = "ultraTabPageControl12", TabPage = this.ultraTabPageControl12 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl13", Text = "ultraTabPageControl13", TabPage = this.ultraTabPageControl13 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl14", Text = "ultraTabPageControl14", TabPage = this.ultraTabPageControl14 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl15", Text = "ultraTabPageControl15", TabPage = this.ultraTabPageControl15 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl16", Text = "ultraTabPageControl16", TabPage = this.ultraTabPageControl16 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl17", Text = "ultraTabPageControl17", TabPage = this.ultraTabPageControl17 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl18", Text = "ultraTabPageControl18", TabPage = this.ultraTabPageControl18 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl19", Text = "ultraTabPageControl19", TabPage = this.ultraTabPageControl19 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl20", Text = "ultraTabPageControl20", TabPage = this.ultraTabPageControl20 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl21", Text = "ultraTabPageControl21", TabPage = this.ultraTabPageControl21 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl22", Text = "ultraTabPageControl22", TabPage = this.ultraTabPageControl22 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabMonitor", Text = "tabMonitor", TabPage = this.tabMonitor },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabPix", Text = "tabPix", TabPage = this.tabPix },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "tabOkta", Text = "tabOkta", TabPage = this.tabOkta } });
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Height = 30;
            this.ultraTabPageControl1.Leave += this.ultraTabPageControl1_Leave;
            this.chkProxyServer.CheckedChanged += this.chkProxyServer_CheckedChanged;
            this.chkAutentication.CheckedChanged += this.chkAutentication_CheckedChanged;
            this.btnFindB2BEmail.Click += this.btnFindB2BEmail_Click;
            this.btnFindColdEmail.Click += this.btnFindColdEmail_Click;
            this.btnRemove.Click += this.btnRemove_Click;
            this.ultraButton5.Click += this.ultraButton5_Click;
            this.cbCompactCold.CheckedChanged += this.cbCompactCold_CheckedChanged;
            this.cbReenvMonitor.CheckedChanged += this.cbReenvMonitor_CheckedChanged;
            this.btnTestDatabaseConnection.Click += this.btnTestDatabaseConnection_Click;
            this.chkAlwaysExecute.CheckedChanged += this.chkAlwaysExecute_CheckedChanged;
            this.btnAddField.Click += this.btnAddField_Click;
            this.btnEditField.Click += this.btnEditField_Click;
            this.ColdImportGrid.DoubleClickRow += this.ColdImportGrid_DoubleClickRow;
            this.btnRemoveField.Click += this.btnRemoveField_Click;
            this.chkAlwaysExecuteCold.CheckedChanged += this.chkAlwaysExecuteCold_CheckedChanged;
            this.cbFilterStatusDoc.CheckedChanged += this.cbFilterStatusDoc_CheckedChanged;
            this.cbUpdateReport.CheckedChanged += this.cbUpdateReport_CheckedChanged;
            this.btnFindFormatFieldsNFe.Click += this.btnFindFormatFieldsNFe_Click;
            this.btnFindFormatFieldsCTe.Click += this.btnFindFormatFieldsCTe_Click;
            this.btnFindFormatFieldsCTeOS.Click += this.btnFindFormatFieldsCTeOS_Click;
            this.btnAddSerie.Click += this.btnAddSerie_Click;
            this.btnEditSerie.Click += this.btnEditSerie_Click;
            this.btnRemoveSerie.Click += this.btnRemoveSerie_Click;
            this.gridContingencySeries.MouseDoubleClick += this.gridContingencySeries_MouseDoubleClick;
            this.btnStopService.Click += this.btnStopService_Click;
            this.btnStartService.Click += this.btnStartService_Click;
            this.btnTestDCConnection.Click += this.btnTestDCConnection_Click;
            this.btnPublishFormsDC.Click += this.btnPublishFormsDC_Click;
            this.btnPublishConfigsDC.Click += this.btnPublishConfigsDC_Click;
            this.btnFindInvalidEntryDirectory.Click += this.btnFindInvalidEntryDirectory_Click;
            this.btnExportCertificates.Click += this.btnExportCertificates_Click;
            this.btnFindCertificatesEmail.Click += this.btnFindCertificatesEmail_Click;
            this.btnFindBodySubject30Days.Click += this.btnFindBodySubject30Days_Click;
            this.btnFindBodySubject20Days.Click += this.btnFindBodySubject20Days_Click;
            this.btnFindBodySubject10Days.Click += this.btnFindBodySubject10Days_Click;
            this.btnTestColdConnection.Click += this.btnTestColdConnection_Click;
            this.btnGenerateColdFileGenTables.Click += this.btnGenerateColdFileGenTables_Click;
            this.btnAddError.Click += this.btnAddError_Click;
            this.btnRemoveError.Click += this.btnRemoveError_Click;
            this.btnEditError.Click += this.btnEditError_Click;
            this.btnFindSVCRSCTeOutputConnection.Click += this.btnFindSVCRSCTeOutputConnection_Click;
            this.btnFindSVCSPCTeOutputConnection.Click += this.btnFindSVCSPCTeOutputConnection_Click;
            this.btnFindSVCANNFeOutputConnection.Click += this.btnFindSVCANNFeOutputConnection_Click;
            this.btnFindSVCRSNFeOutputConnection.Click += this.btnFindSVCRSNFeOutputConnection_Click;
            this.ultraButton7.Click += this.ultraButton7_Click;
            this.ultraButton6.Click += this.ultraButton6_Click;
            this.chkUseRemotePrint.CheckedChanged += this.chkUseRemotePrint_CheckedChanged;
            this.btnTestDFeConnection.Click += this.btnTestDFeConnection_Click;
            this.btnSelectDFeNFeOutputConnection.Click += this.btnSelectDFeNFeOutputConnection_Click;
            this.btnSelectDFeMDFeOutputConnection.Click += this.btnSelectDFeMDFeOutputConnection_Click;
            this.cbDFeServiceTablesInOtherDatabase.CheckedChanged += this.cbDFeServiceTablesInOtherDatabase_CheckedChanged;
            this.cbUseDFeServiceToConsultDFe.CheckedChanged += this.cbUseDFeServiceToConsultDFe_CheckedChanged;
            this.tbOutputCStatReject.KeyPress += this.tbOutputCStatReject_KeyPress;
            this.btnSelectDFeCTeOutputConnection.Click += this.btnSelectDFeCTeOutputConnection_Click;
            this.cbConvertFilePedDownToPedDFe.CheckedChanged += this.cbConvertFilePedDownToPedDFe_CheckedChanged;
            this.btnAddReason.Click += this.btnAddReason_Click;
            this.btnEditReason.Click += this.btnEditReason_Click;
            this.btnRemoveReason.Click += this.btnRemoveReason_Click;
            this.gridEventReasons.DoubleClickRow += this.gridEventReasons_DoubleClickRow;
            this.tabControl.SelectedTabChanging += this.tabControl_SelectedTabChanging;
            this.tabControl.SelectedTabChanged += this.tabControl_SelectedTabChanged;
            this.chkDisableSchemaValidation.CheckedChanged += this.chkDisableSchemaValidation_CheckedChanged;
            this.toolStripButton1.Click += this.toolStripButton1_Click;
            this.toolStripButton3.Click += this.toolStripButton3_Click;
            this.btnValidateCertUrl.Click += this.btnValidateCertUrl_Click;
            this.btValidateConnectionBD.Click += this.btValidateConnectionBD_Click;
            this.btnFindLogoNFe.Click += this.btnFindLogoNFe_Click;
            this.btnFindLogoEntryNFe.Click += this.btnFindLogoEntryNFe_Click;
            this.btnFindLogoCTe.Click += this.btnFindLogoCTe_Click;
            this.btnFindLogoEntryCTe.Click += this.btnFindLogoEntryCTe_Click;
            this.btnFindLogoEntryCTeOS.Click += this.btnFindLogoEntryCTeOS_Click;
            this.btnFindLogoMDFe.Click += this.btnFindLogoMDFe_Click;
            this.btnFindLogoEntryMDFe.Click += this.btnFindLogoEntryMDFe_Click;
            this.btnClearLogoNFe.Click += this.btnClearLogoNFe_Click;
            this.btnClearLogoEntryNFe.Click += this.btnClearLogoEntryNFe_Click;
            this.btnClearLogoCTe.Click += this.btnClearLogoCTe_Click;
            this.btnClearLogoEntryCTe.Click += this.btnClearLogoEntryCTe_Click;
            this.btnClearLogoEntryCTeOS.Click += this.btnClearLogoEntryCTeOS_Click;
            this.btnClearLogoMDFe.Click += this.btnClearLogoMDFe_Click;
            this.btnClearLogoEntryMDFe.Click += this.btnClearLogoEntryMDFe_Click;
            this.btnFindConfigFile.Click += this.btnFindConfigFile_Click;
            this.btnExportar.Click += this.btnExportar_Click;
            this.btnSave.Click += this.btnSave_Click;
            var layout = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Fill, AutoScroll = true };
            layout.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.ultraLabel3,
                this.btnSave,
                this.pictureBox1,
                this.ultraGroupBox2,
                this.ultraGroupBox3,
                this.ultraLabel7,
                this.ultraLabel14,
                this.ultraGroupBox4,
                this.pictureBox2,
                this.ultraGroupBox13,
                this.chkDigitVerifierTXT,
                this.ultraGroupBox12,
                this.ultraLabel26,
                this.pictureBox6,
                this.ultraCheckEditor1,
                this.chkRemoveEmptySpaces,
                this.ultraGroupBox15,
                this.ultraTextEditor1,
                this.ultraLabel28,
                this.ultraLabel29,
                this.ultraTextEditor2,
                this.ultraLabel30,
                this.ultraTextEditor3,
                this.ultraCombo1,
                this.ultraLabel31,
                this.ultraCheckEditor2,
                this.ultraButton3,
                this.ultraTextEditor4,
                this.ultraLabel32,
                this.ultraGroupBox16,
                this.ultraLabel42,
                this.txtProxyDomain,
                this.ultraLabel46,
                this.ultraLabel45,
                this.chkAutentication,
                this.ultraLabel44,
                this.ultraLabel43,
                this.txtProxyAddress,
                this.chkProxyServer,
                this.ultraGroupBox18,
                this.ultraLabel47,
                this.pictureBox8,
                this.txtProxyUser,
                this.txtProxyPassword,
                this.chkRemoveSpecialAndAccentedCharactersTXT,
                this.chkInsertAutomaticFields,
                this.ultraGroupBox23,
                this.chkVerifyImpression,
                this.ultraLabel56,
                this.ultraGroupBox21,
                this.pictureBox10,
                this.txtTimeOoutAbortConfirmImpression,
                this.ultraLabel57,
                this.btnFindB2BEmail,
                this.txtEmailB2B,
                this.btnFindColdEmail,
                this.txtColdEmail,
                this.btnRemove,
                this.ultraLabel1,
                this.txtPortImpressionControl,
                this.ultraGroupBox14,
                this.btnFindERPPath,
                this.txtERPPrintServicePath,
                this.ultraLabel5,
                this.ultraGroupBox17,
                this.cbReenvMonitor,
                this.cbCompactCold,
                this.chkPrintDocWithContingencyEmissionType,
                this.chkKeepRepository,
                this.txtServerName,
                this.ultraLabel6,
                this.btnTestDatabaseConnection,
                this.txtExtraInfo,
                this.lblExtra,
                this.txtPassword,
                this.ultraLabel9,
                this.ultraLabel10,
                this.ultraLabel11,
                this.ultraLabel12,
                this.txtServer,
                this.txtUser,
                this.txtDatabase,
                this.ultraLabel13,
                this.ultraGroupBox22,
                this.ultraLabel8,
                this.pictureBox11,
                this.cmbSGBD3,
                this.ultraGroupBox5,
                this.lbB2bServiceTimeStart,
                this.chkAlwaysExecute,
                this.lbB2bServiceExecutionTime,
                this.txtB2BServiceTimeStart,
                this.txtB2BServiceExecutionTime,
                this.ultraLabel16,
                this.ultraGroupBox6,
                this.pictureBox3,
                this.ColdImportGrid,
                this.toolStrip1,
                this.groupColdProcessor,
                this.txtColdServiceExecutionTime,
                this.txtColdServiceTimeStart,
                this.lbColdServiceExecutionTime,
                this.chkAlwaysExecuteCold,
                this.lbColdServiceTimeStart,
                this.cbFilterStatusDoc,
                this.ultraGroupBox19,
                this.btnFindFormatFieldsNFe,
                this.txtFormatFieldsNFe,
                this.ultraLabel20,
                this.ultraLabel22,
                this.ultraGroupBox20,
                this.pictureBox9,
                this.checkBox1,
                this.ultraGroupBox9,
                this.ultraNumericEditor1,
                this.ultraMaskedEdit1,
                this.ultraLabel2,
                this.ultraCheckEditor3,
                this.ultraLabel17,
                this.ultraGroupBox10,
                this.checkBox2,
                this.checkBox3,
                this.ultraButton1,
                this.ultraLabel18,
                this.ultraTextEditor5,
                this.ultraLabel19,
                this.ultraGroupBox11,
                this.pictureBox5,
                this.btnFindFormatFieldsCTe,
                this.txtFormatFieldsCTe,
                this.ultraLabel23,
                this.toolStrip2,
                this.gridContingencySeries,
                this.btnStartService,
                this.btnStopService,
                this.cmbSGBDDC,
                this.btnTestDCConnection,
                this.txtExtraInfoDC,
                this.ultraLabel37,
                this.txtPasswordDC,
                this.ultraLabel39,
                this.ultraLabel40,
                this.ultraLabel41,
                this.ultraLabel48,
                this.txtServerDC,
                this.txtUserDC,
                this.txtDatabaseDC,
                this.ultraLabel49,
                this.ultraLabel50,
                this.pictureBox13,
                this.ultraCombo2,
                this.ultraButton2,
                this.ultraTextEditor6,
                this.ultraLabel24,
                this.ultraTextEditor7,
                this.ultraLabel25,
                this.ultraLabel27,
                this.ultraLabel33,
                this.ultraLabel34,
                this.ultraTextEditor8,
                this.ultraTextEditor9,
                this.ultraTextEditor10,
                this.ultraLabel35,
                this.ultraGroupBox24,
                this.ultraLabel36,
                this.pictureBox12,
                this.ultraGroupBox25,
                this.btnPublishConfigsDC,
                this.btnPublishFormsDC,
                this.prgBarDC,
                this.groupDC,
                this.txtProxyPort,
                this.ultraGroupBox26,
                this.btnFindInvalidEntryDirectory,
                this.txtInvalidEntryDirectory,
                this.ultraLabel52,
                this.ultraGroupBox27,
                this.ultraLabel51,
                this.pictureBox14,
                this.pictureBox15,
                this.ultraLabel54,
                this.ultraGroupBox29,
                this.txtCertificatesDests,
                this.ultraLabel61,
                this.btnFindBodySubject10Days,
                this.txtCertificatesBodySubject10Days,
                this.ultraLabel60,
                this.btnFindBodySubject20Days,
                this.txtCertificatesBodySubject20Days,
                this.ultraLabel59,
                this.btnFindBodySubject30Days,
                this.txtCertificatesBodySubject30Days,
                this.ultraLabel58,
                this.ultraGroupBox30,
                this.btnFindCertificatesEmail,
                this.ultraLabel55,
                this.txtCertificatesEmail,
                this.ultraGroupBox31,
                this.gridCertificates,
                this.ultraGroupBox32,
                this.ultraLabel66,
                this.txtColdServerIdentification,
                this.ultraGroupBox33,
                this.cmbColdSGBD,
                this.btnTestColdConnection,
                this.ultraLabel72,
                this.txtColdExtraInfo,
                this.txtColdServer,
                this.ultraLabel67,
                this.txtColdDatabase,
                this.txtColdPassword,
                this.txtColdUser,
                this.ultraLabel68,
                this.ultraLabel71,
                this.ultraLabel69,
                this.ultraLabel70,
                this.btnGenerateColdFileGenTables,
                this.txtColdQtdeDocXML,
                this.txtColdEndDownload,
                this.txtColdQtdeDocPDF,
                this.lblColdEndDownload,
                this.ultraLabel73,
                this.ultraLabel65,
                this.optSeparatorChar,
                this.ultraLabel74,
                this.txtMsgReimpresso,
                this.ultraLabel75,
                this.ultraGroupBox34,
                this.chkRemoveSpecialAndAccentedCharactersXML,
                this.ultraGroupBox35,
                this.toolStrip3,
                this.EmailErrorsGrid,
                this.txtEmailAttempt,
                this.ultraLabel76,
                this.ultraGroupBox41,
                this.txtVersionADeReturnProd,
                this.txtVersionADeConsultProd,
                this.txtVersionADeSendProd,
                this.txtVersionADeStatusProd,
                this.txtWSADeReturnProd,
                this.txtWSADeConsultProd,
                this.txtWSADeSendProd,
                this.txtWSADeStatusProd,
                this.ultraLabel86,
                this.ultraLabel87,
                this.ultraLabel88,
                this.ultraLabel89,
                this.ultraLabel90,
                this.ultraLabel91,
                this.ultraGroupBox40,
                this.txtVersionADeReturnHomolog,
                this.txtVersionADeConsultHomolog,
                this.txtVersionADeSendHomolog,
                this.txtVersionADeStatusHomolog,
                this.txtWSADeReturnHomolog,
                this.txtWSADeConsultHomolog,
                this.txtWSADeSendHomolog,
                this.txtWSADeStatusHomolog,
                this.ultraLabel85,
                this.ultraLabel84,
                this.ultraLabel83,
                this.ultraLabel82,
                this.ultraLabel81,
                this.ultraLabel80,
                this.pictureBox16,
                this.ultraLabel79,
                this.ultraGroupBox39,
                this.chkUseDocSearch,
                this.ultraButton4,
                this.txtFormatFieldsMDFe,
                this.ultraLabel93,
                this.ultraGroupBox37,
                this.btnPackageGenPath,
                this.txtPackageGenPath,
                this.ultraLabel102,
                this.txtRemotePrintServerSecondUrl,
                this.btnPackageBasePath,
                this.txtPackageBasePath,
                this.ultraLabel104,
                this.btnWorkingPath,
                this.txtWorkingPath,
                this.ultraLabel105,
                this.ultraLabel106,
                this.ultraGroupBox45,
                this.pictureBox19,
                this.txtRemotePrintServerUrl,
                this.ultraLabel107,
                this.ultraLabel108,
                this.chkUseRemotePrint,
                this.groupBox1,
                this.label4,
                this.label3,
                this.label2,
                this.label1,
                this.chkSyncPendingEPEC,
                this.txtNumberOfAttempts,
                this.txtTimeBetweenAttempts,
                this.ultraGroupBox46,
                this.ultraLabel103,
                this.pictureBox20,
                this.chkColdImportOnlyDefaultInst,
                this.ultraLabel109,
                this.ultraGroupBox50,
                this.pictureBox21,
                this.cmbDFeSGBD,
                this.ultraLabel118,
                this.txtDFeOtherData,
                this.txtDFeServer,
                this.ultraLabel119,
                this.txtDFeDatabase,
                this.txtDFePassword,
                this.txtDFeUser,
                this.ultraLabel120,
                this.ultraLabel121,
                this.ultraLabel122,
                this.ultraLabel123,
                this.ultraLabel111,
                this.ultraLabel110,
                this.cbDFeServiceTablesInOtherDatabase,
                this.cbUseDFeServiceToConsultDFe,
                this.btnSelectDFeNFeOutputConnection,
                this.btnTestDFeConnection,
                this.txtDFeNSUStoreDays,
                this.btnSelectDFeMDFeOutputConnection,
                this.ultraLabel112,
                this.txtDFeNFeOutputConnectionName,
                this.txtDFeMDFeOutputConnectionName,
                this.gbAutReprocessRejectedDoc,
                this.label11,
                this.label10,
                this.label9,
                this.label5,
                this.tbRejectTimeBetweenAttempts,
                this.tbRejectNumberOfAttempts,
                this.label6,
                this.label7,
                this.label8,
                this.cbAutReprocessRejectedDoc,
                this.tbEntryCStatReject,
                this.tbOutputCStatReject,
                this.ultraGroupBox1,
                this.ultraLabel21,
                this.ultraGroupBox51,
                this.pictureBox22,
                this.ultraGroupBox36,
                this.btnFindSVCSPCTeOutputConnection,
                this.btnFindSVCRSCTeOutputConnection,
                this.txtSVCSPCTeOutputConnection,
                this.ultraLabel78,
                this.txtSVCRSCTeOutputConnection,
                this.ultraLabel77,
                this.ultraGroupBox28,
                this.btnFindSVCRSNFeOutputConnection,
                this.txtSVCRSNFeOutputConnection,
                this.ultraLabel98,
                this.btnFindSVCANNFeOutputConnection,
                this.txtSVCANNFeOutputConnection,
                this.ultraLabel97,
                this.ultraLabel4,
                this.chkDigitVerifierXML,
                this.chkInsertStatusPrintedDocument,
                this.uNumberIntegrationDays,
                this.rbCustomIntegrationConfig,
                this.rbMonthIntegrationConfig,
                this.labelFrontEndIntegrationDays,
                this.chkUseSecondFrontEnd,
                this.ultraLabel15,
                this.ultraGroupBox7,
                this.pictureBox4,
                this.gpbReprocessB2BError,
                this.cbAutReprocessB2BError,
                this.ultraLabel94,
                this.ultraLabel53,
                this.ultraLabel38,
                this.txtB2BErrorMaxAttempt,
                this.txtB2BErrorIntervalAttempt,
                this.chkRequirePrinterSelection,
                this.txtDFeCTeOutputConnectionName,
                this.btnSelectDFeCTeOutputConnection,
                this.ultraLabel95,
                this.ultraGroupBox8,
                this.cbConvertFilePedDownToPedDFe,
                this.ultraLabel96,
                this.ultraGroupBox38,
                this.pictureBox7,
                this.chkEnableFederation,
                this.txtIdpLogout,
                this.txtIdpMetadata,
                this.txtIdpEntityId,
                this.ultraGroupBox44,
                this.chkSignRequests,
                this.ultraLabel117,
                this.ultraLabel124,
                this.ultraLabel116,
                this.ultraLabel125,
                this.ultraGroupBox43,
                this.txtSpdCertificateName,
                this.ultraLabel127,
                this.ultraLabel126,
                this.ultraLabel115,
                this.ultraLabel114,
                this.ultraLabel101,
                this.txtSpdOrganizationUrl,
                this.txtSpdOrganizationName,
                this.ultraLabel100,
                this.txtSpdMonitorEntityId,
                this.txtSpdMonitorUrl,
                this.ultraLabel99,
                this.optSamlBinding,
                this.txtSpdColdEntityId,
                this.txtSpdColdUrl,
                this.btnFindFormatFieldsCTeOS,
                this.txtFormatFieldsCTeOS,
                this.ultraLabel113,
                this.chkUseEventReason,
                this.toolStrip4,
                this.gridEventReasons,
                this.ultraLabel128,
                this.ultraGroupBox47,
                this.pictureBox17,
                this.chkRemoveCDATAInfAdProd,
                this.chkDisableSchemaValidation,
                this.groupBox3,
                this.ultraLabel129,
                this.ultraLabel130,
                this.ultraLabel131,
                this.cmbSGBDDC_Config,
                this.ultraLabel132,
                this.txtPasswordDC_Config,
                this.ultraLabel133,
                this.ultraLabel134,
                this.txtServerDC_Config,
                this.txtDatabaseDC_Config,
                this.txtExtraInfoDC_Config,
                this.btnTestDCConnection_Config,
                this.txtUserDC_Config,
                this.groupBox2,
                this.txtEnviroment,
                this.ultraLabel135,
                this.cmbInstance,
                this.ultraLabel136,
                this.chkActiveNumberFailure,
                this.ultraLabel137,
                this.ultraGroupBox48,
                this.pictureBox18,
                this.txtHourBegin,
                this.ultraLabel138,
                this.ultraLabel139,
                this.cmbDateBegin,
                this.chkDisableRejections,
                this.ultraLabel140,
                this.ultraGroupBox42,
                this.pictureBox23,
                this.toolStrip5,
                this.gridConnections,
                this.txtLinkColdWeb,
                this.ultraLabel142,
                this.ultraLabel141,
                this.txtLinkeMonitor,
                this.chkUseValidateSchemasBeforeSend,
                this.ultraLabel143,
                this.ultraGroupBox49,
                this.ultraLabel144,
                this.txtCertificatesUrlWebApi,
                this.ultraLabel62,
                this.rbSeparator,
                this.btnExportCertificates,
                this.ultraLabel145,
                this.ultraLabel146,
                this.txtExpirationTime,
                this.txtRedisAddress,
                this.ultraButton5,
                this.btnValidateCertUrl,
                this.txtCacheUpdateInterval,
                this.ultraLabel147,
                this.btValidateConnectionBD,
                this.chkReturnStatusCompletedEPECSyncAttemptsWSCS,
                this.txtContingencyEPECTotalPrintCTe,
                this.ultraLabel63,
                this.txtContingencyOffLineTotalPrintCTe,
                this.ultraLabelContingencyOffLineCTe,
                this.txtContingencyEPECTotalPrintNFe,
                this.ultraLabel64,
                this.txtContingencyTotalPrintMDFe,
                this.ultraLabel92,
                this.txtContingencyTotalPrintCTe,
                this.ultraLabel148,
                this.txtContingencyTotalPrintNFe,
                this.ultraLabel149,
                this.ultraNumericEditor2,
                this.ultraTextEditor11,
                this.ultraNumericEditor3,
                this.ultraLabel150,
                this.ultraLabel151,
                this.ultraLabel152,
                this.checkBox4,
                this.ultraGroupBox52,
                this.ultraGroupBox53,
                this.ultraButton6,
                this.ultraCombo3,
                this.ultraButton7,
                this.ultraLabel153,
                this.ultraTextEditor12,
                this.ultraTextEditor13,
                this.ultraLabel154,
                this.ultraTextEditor14,
                this.ultraTextEditor15,
                this.ultraTextEditor16,
                this.ultraLabel155,
                this.ultraLabel156,
                this.ultraLabel157,
                this.ultraLabel158,
                this.ultraTextEditor17,
                this.ultraLabel159,
                this.ultraGroupBox54,
                this.ultraNumericEditor4,
                this.ultraMaskedEdit2,
                this.ultraLabel160,
                this.ultraCheckEditor4,
                this.ultraLabel161,
                this.ultraGroupBox55,
                this.ultraButton8,
                this.ultraLabel162,
                this.ultraTextEditor18,
                this.ultraLabel163,
                this.checkBox5,
                this.ultraGroupBox56,
                this.checkBox6,
                this.pictureBox24,
                this.ultraGroupBox57,
                this.ultraNumericEditor5,
                this.ultraNumericEditor6,
                this.checkBox7,
                this.ultraLabel164,
                this.ultraLabel165,
                this.ultraLabel166,
                this.ultraLabel167,
                this.ultraGroupBox58,
                this.ultraNumericEditor7,
                this.ultraLabel168,
                this.toolStrip6,
                this.ultraGrid1,
                this.ultraGroupBox59,
                this.ultraNumericEditor8,
                this.ultraMaskedEdit3,
                this.ultraLabel169,
                this.ultraCheckEditor5,
                this.ultraLabel170,
                this.ultraGroupBox60,
                this.ultraButton9,
                this.ultraTextEditor19,
                this.ultraLabel171,
                this.ultraGroupBox61,
                this.pictureBox25,
                this.ultraGroupBox62,
                this.ultraCheckEditor6,
                this.ultraCheckEditor7,
                this.ultraGroupBox63,
                this.ultraOptionSet1,
                this.ultraLabel172,
                this.ultraCheckEditor8,
                this.ultraCheckEditor9,
                this.ultraCheckEditor10,
                this.ultraCheckEditor11,
                this.ultraGroupBox64,
                this.ultraLabel173,
                this.pictureBox26,
                this.ultraGroupBox65,
                this.ultraNumericEditor9,
                this.ultraTextEditor20,
                this.ultraTextEditor21,
                this.ultraLabel174,
                this.ultraTextEditor22,
                this.ultraLabel175,
                this.ultraLabel176,
                this.ultraCheckEditor12,
                this.ultraLabel177,
                this.ultraLabel178,
                this.ultraTextEditor23,
                this.ultraCheckEditor13,
                this.ultraGroupBox66,
                this.ultraLabel179,
                this.pictureBox27,
                this.ultraGroupBox67,
                this.ultraNumericEditor10,
                this.ultraLabel180,
                this.ultraButton10,
                this.ultraTextEditor24,
                this.ultraLabel181,
                this.ultraTextEditor25,
                this.ultraLabel182,
                this.ultraTextEditor26,
                this.ultraLabel183,
                this.ultraTextEditor27,
                this.ultraLabel184,
                this.ultraCheckEditor14,
                this.ultraCheckEditor15,
                this.ultraTextEditor28,
                this.ultraLabel185,
                this.ultraTextEditor29,
                this.ultraLabel186,
                this.ultraButton11,
                this.ultraGroupBox68,
                this.ultraCheckEditor16,
                this.ultraCheckEditor17,
                this.ultraCheckEditor18,
                this.ultraCheckEditor19,
                this.ultraCheckEditor20,
                this.ultraGroupBox69,
                this.ultraNumericEditor11,
                this.ultraLabel187,
                this.ultraNumericEditor12,
                this.ultraLabel188,
                this.ultraNumericEditor13,
                this.ultraLabel189,
                this.ultraNumericEditor14,
                this.ultraLabel190,
                this.ultraNumericEditor15,
                this.ultraLabel191,
                this.ultraCheckEditor21,
                this.ultraNumericEditor16,
                this.ultraLabel192,
                this.ultraNumericEditor17,
                this.ultraLabel193,
                this.ultraCheckEditor22,
                this.ultraLabel194,
                this.ultraGroupBox70,
                this.pictureBox28,
                this.ultraCombo4,
                this.ultraButton12,
                this.ultraTextEditor30,
                this.ultraLabel195,
                this.ultraTextEditor31,
                this.ultraLabel196,
                this.ultraLabel197,
                this.ultraLabel198,
                this.ultraLabel199,
                this.ultraTextEditor32,
                this.ultraTextEditor33,
                this.ultraTextEditor34,
                this.ultraLabel200,
                this.ultraGroupBox71,
                this.ultraLabel201,
                this.pictureBox29,
                this.ultraCheckEditor23,
                this.ultraCheckEditor24,
                this.toolStrip7,
                this.ultraGrid2,
                this.ultraLabel202,
                this.ultraGroupBox72,
                this.pictureBox30,
                this.ultraCheckEditor25,
                this.ultraGroupBox73,
                this.ultraButton13,
                this.ultraTextEditor35,
                this.ultraLabel203,
                this.ultraButton14,
                this.ultraTextEditor36,
                this.ultraLabel204,
                this.ultraTextEditor37,
                this.ultraLabel205,
                this.ultraButton15,
                this.ultraTextEditor38,
                this.ultraLabel206,
                this.ultraButton16,
                this.ultraTextEditor39,
                this.ultraLabel207,
                this.ultraLabel208,
                this.ultraGroupBox74,
                this.pictureBox31,
                this.ultraButton17,
                this.ultraButton18,
                this.toolStrip8,
                this.ultraGrid3,
                this.ultraGroupBox75,
                this.ultraButton19,
                this.ultraButton20,
                this.ultraTextEditor40,
                this.ultraLabel209,
                this.ultraTextEditor41,
                this.ultraLabel210,
                this.ultraGroupBox76,
                this.ultraButton21,
                this.ultraTextEditor42,
                this.ultraLabel211,
                this.ultraButton22,
                this.ultraTextEditor43,
                this.ultraLabel212,
                this.ultraLabel213,
                this.ultraGroupBox77,
                this.pictureBox32,
                this.ultraGroupBox78,
                this.ultraCheckEditor26,
                this.ultraTextEditor44,
                this.ultraButton23,
                this.ultraLabel214,
                this.ultraTextEditor45,
                this.ultraTextEditor46,
                this.ultraButton24,
                this.ultraLabel215,
                this.ultraNumericEditor18,
                this.ultraButton25,
                this.ultraButton26,
                this.ultraCombo5,
                this.ultraLabel216,
                this.ultraTextEditor47,
                this.ultraTextEditor48,
                this.ultraLabel217,
                this.ultraTextEditor49,
                this.ultraTextEditor50,
                this.ultraTextEditor51,
                this.ultraLabel218,
                this.ultraLabel219,
                this.ultraLabel220,
                this.ultraLabel221,
                this.ultraLabel222,
                this.ultraLabel223,
                this.checkBox8,
                this.checkBox9,
                this.ultraLabel224,
                this.ultraGroupBox79,
                this.pictureBox33,
                this.ultraProgressBar1,
                this.ultraGroupBox80,
                this.ultraGroupBox81,
                this.groupBox4,
                this.ultraLabel225,
                this.ultraLabel226,
                this.ultraLabel227,
                this.ultraCombo6,
                this.ultraLabel228,
                this.ultraTextEditor52,
                this.ultraLabel229,
                this.ultraLabel230,
                this.ultraTextEditor53,
                this.ultraTextEditor54,
                this.ultraTextEditor55,
                this.ultraButton27,
                this.ultraTextEditor56,
                this.groupBox5,
                this.ultraLabel231,
                this.ultraLabel232,
                this.ultraLabel233,
                this.ultraCombo7,
                this.ultraLabel234,
                this.ultraTextEditor57,
                this.ultraLabel235,
                this.ultraLabel236,
                this.ultraTextEditor58,
                this.ultraTextEditor59,
                this.ultraTextEditor60,
                this.ultraButton28,
                this.ultraTextEditor61,
                this.ultraButton29,
                this.ultraButton30,
                this.pictureBox34,
                this.ultraLabel237,
                this.ultraGroupBox82,
                this.ultraButton31,
                this.ultraTextEditor62,
                this.ultraLabel238,
                this.ultraGroupBox83,
                this.ultraLabel239,
                this.pictureBox35,
                this.ultraGroupBox84,
                this.ultraButton32,
                this.ultraLabel240,
                this.ultraNumericEditor19,
                this.ultraLabel241,
                this.ultraLabel242,
                this.ultraTextEditor63,
                this.ultraGroupBox85,
                this.ultraLabel243,
                this.ultraOptionSet2,
                this.ultraGrid4,
                this.ultraButton33,
                this.ultraGroupBox86,
                this.ultraButton34,
                this.ultraTextEditor64,
                this.ultraLabel244,
                this.ultraLabel245,
                this.ultraTextEditor65,
                this.ultraButton35,
                this.ultraLabel246,
                this.ultraTextEditor66,
                this.ultraTextEditor67,
                this.ultraLabel247,
                this.ultraButton36,
                this.ultraButton37,
                this.ultraLabel248,
                this.ultraTextEditor68,
                this.pictureBox36,
                this.ultraLabel249,
                this.ultraGroupBox87,
                this.ultraGroupBox88,
                this.ultraTextEditor69,
                this.ultraTextEditor70,
                this.ultraTextEditor71,
                this.ultraTextEditor72,
                this.ultraTextEditor73,
                this.ultraTextEditor74,
                this.ultraTextEditor75,
                this.ultraTextEditor76,
                this.ultraLabel250,
                this.ultraLabel251,
                this.ultraLabel252,
                this.ultraLabel253,
                this.ultraLabel254,
                this.ultraLabel255,
                this.ultraGroupBox89,
                this.ultraTextEditor77,
                this.ultraTextEditor78,
                this.ultraTextEditor79,
                this.ultraTextEditor80,
                this.ultraTextEditor81,
                this.ultraTextEditor82,
                this.ultraTextEditor83,
                this.ultraTextEditor84,
                this.ultraLabel256,
                this.ultraLabel257,
                this.ultraLabel258,
                this.ultraLabel259,
                this.ultraLabel260,
                this.ultraLabel261,
                this.pictureBox37,
                this.ultraLabel262,
                this.ultraGroupBox90,
                this.ultraGroupBox91,
                this.ultraCheckEditor27,
                this.ultraTextEditor85,
                this.ultraLabel263,
                this.ultraLabel264,
                this.ultraButton38,
                this.ultraTextEditor86,
                this.ultraLabel265,
                this.ultraTextEditor87,
                this.ultraButton39,
                this.ultraTextEditor88,
                this.ultraLabel266,
                this.ultraButton40,
                this.ultraTextEditor89,
                this.ultraLabel267,
                this.ultraLabel268,
                this.ultraGroupBox92,
                this.pictureBox38,
                this.groupBox6,
                this.textBox1,
                this.textBox2,
                this.label12,
                this.label13,
                this.label14,
                this.label15,
                this.ultraNumericEditor20,
                this.ultraNumericEditor21,
                this.label16,
                this.label17,
                this.label18,
                this.checkBox10,
                this.ultraGroupBox93,
                this.ultraLabel269,
                this.pictureBox39,
                this.groupBox7,
                this.checkBox11,
                this.ultraNumericEditor22,
                this.ultraNumericEditor23,
                this.label19,
                this.label20,
                this.label21,
                this.label22,
                this.checkBox12,
                this.ultraNumericEditor24,
                this.radioButton1,
                this.radioButton2,
                this.ultraLabel270,
                this.ultraCheckEditor28,
                this.ultraLabel271,
                this.ultraGroupBox94,
                this.pictureBox40,
                this.ultraGroupBox95,
                this.ultraTextEditor90,
                this.ultraTextEditor91,
                this.ultraLabel272,
                this.ultraTextEditor92,
                this.ultraLabel273,
                this.ultraLabel274,
                this.ultraLabel275,
                this.ultraLabel276,
                this.ultraTextEditor93,
                this.ultraTextEditor94,
                this.ultraLabel277,
                this.ultraTextEditor95,
                this.ultraTextEditor96,
                this.ultraLabel278,
                this.ultraGroupBox96,
                this.ultraOptionSet3,
                this.ultraLabel279,
                this.ultraLabel280,
                this.ultraCheckEditor29,
                this.ultraLabel281,
                this.ultraLabel282,
                this.ultraTextEditor97,
                this.ultraTextEditor98,
                this.ultraTextEditor99,
                this.ultraLabel283,
                this.ultraGroupBox97,
                this.pictureBox41,
                this.ultraCheckEditor30,
                this.ultraLabel284,
                this.ultraGroupBox98,
                this.pictureBox42,
                this.ultraGrid5,
                this.toolStrip9,
                this.checkBox13,
                this.ultraLabel285,
                this.ultraDateTimeEditor1,
                this.ultraMaskedEdit4,
                this.ultraLabel286,
                this.ultraCombo8,
                this.ultraLabel287,
                this.checkBox14,
                this.ultraLabel288,
                this.ultraGroupBox99,
                this.pictureBox43,
                this.ultraLabel289,
                this.ultraGroupBox100,
                this.pictureBox44,
                this.ultraLabel292,
                this.ultraGroupBox103,
                this.ultraLabel291,
                this.ultraLabel290,
                this.txtToolTipNewseMonitor,
                this.txtLinkNewseMonitor,
                this.chkUseLinkNews,
                this.ultraGroupBox104,
                this.pictureBox45,
                this.txtDFeCleanResultsQuantity,
                this.ultraLabel293,
                this.txtDFeCleanResultsInterval,
                this.lbTxtIntervalCleaner,
                this.chkStoreSefazServiceStatus,
                this.ultraGroupBox105,
                this.ultraLabel308,
                this.txtUrlApiConfig,
                this.ultraLabel305,
                this.txtTimeBetweenAttemptsPix,
                this.txtUrlIdentity,
                this.txtNumberOfAttemptsPix,
                this.ultraLabel304,
                this.ultraLabel306,
                this.label23,
                this.ultraLabel307,
                this.txtUrlApi,
                this.chkUsePix,
                this.ultraLabel303,
                this.ultraGroupBox106,
                this.pictureBox46,
                this.ultraLabel299,
                this.ultraGroupBox108,
                this.pictureBox47,
                this.chkUseOkta,
                this.ultraGroupBox107,
                this.txtUrlColdWebLogin,
                this.txtUrlLogout,
                this.txtUrleMonitorLogin,
                this.txtUrl,
                this.txtClientId,
                this.txtClientSecret,
                this.ultraLabel301,
                this.ultraLabel300,
                this.ultraLabel296,
                this.ultraLabel295,
                this.ultraLabel297,
                this.ultraLabel298,
                this.ultraGroupBox109,
                this.btnExportar,
                this.txtCaminhoArquivoConfig,
                this.ultraLabel302,
                this.btnFindConfigFile,
                this.cbUpdateReport,
                this.ultraGroupBox110,
                this.chkIsCentralAmbient,
                this.groupLogo,
                this.btnClearLogoEntryMDFe,
                this.btnClearLogoMDFe,
                this.btnClearLogoEntryCTeOS,
                this.btnClearLogoEntryCTe,
                this.btnClearLogoCTe,
                this.btnClearLogoEntryNFe,
                this.btnClearLogoNFe,
                this.btnFindLogoEntryCTeOS,
                this.txtLogoEntryCTeOS,
                this.ultraLabel309,
                this.btnFindLogoMDFe,
                this.txtLogoMDFe,
                this.ultraLabel310,
                this.btnFindLogoEntryMDFe,
                this.txtLogoEntryMDFe,
                this.ultraLabel311,
                this.btnFindLogoCTe,
                this.txtLogoCTe,
                this.ultraLabel312,
                this.btnFindLogoEntryCTe,
                this.txtLogoEntryCTe,
                this.ultraLabel313,
                this.btnFindLogoEntryNFe,
                this.txtLogoEntryNFe,
                this.ultraLabel314,
                this.btnFindLogoNFe,
                this.txtLogoNFe,
                this.ultraLabel315 });
            this.Controls.Add(layout);
            this.Controls.Add(this.tabControl);
            this.Name = "GeneralSettingsControl";
            this.Size = new System.Drawing.Size(900, 600);
            BindLists();
            WireSections();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each section's handler on the editors whose values that section stores (the values DoOperation copies into
        /// its settings and its Load method shows), so an edit marks the section to save.
        /// </summary>
        private void WireSections()
        {
            // An editor listed in two of these calls would raise both handlers on one edit and
            // mark both sections changed. Each editor should appear in only one call.
            WhenChanged(this.ValueChangedControlConfigGeral, this.chkInsertStatusPrintedDocument,
                this.chkKeepRepository, this.chkPrintDocWithContingencyEmissionType, this.chkRequirePrinterSelection,
                this.chkStoreSefazServiceStatus, this.chkUseDocSearch, this.chkUseEventReason, this.chkUseLinkNews,
                this.chkUseValidateSchemasBeforeSend, this.chkVerifyImpression, this.txtCacheUpdateInterval,
                this.txtContingencyEPECTotalPrintCTe, this.txtContingencyEPECTotalPrintNFe,
                this.txtContingencyOffLineTotalPrintCTe, this.txtContingencyTotalPrintCTe,
                this.txtContingencyTotalPrintMDFe, this.txtContingencyTotalPrintNFe, this.txtEnviroment,
                this.txtLinkColdWeb, this.txtLinkNewseMonitor, this.txtLinkeMonitor, this.txtPortImpressionControl,
                this.txtRedisAddress, this.txtServerName, this.txtTimeOoutAbortConfirmImpression,
                this.txtToolTipNewseMonitor);
            // The contingency section watches only the four output connection name boxes.
            WhenChanged(this.ValueChangedControlContingencia, this.txtSVCANNFeOutputConnection,
                this.txtSVCRSCTeOutputConnection, this.txtSVCRSNFeOutputConnection, this.txtSVCSPCTeOutputConnection);
            // The B2B section also covers the e-mail attempt count and the B2B e-mail box.
            WhenChanged(this.ValueChangedControlB2B, this.cbAutReprocessB2BError, this.chkAlwaysExecute,
                this.txtB2BErrorIntervalAttempt, this.txtB2BErrorMaxAttempt, this.txtB2BServiceExecutionTime,
                this.txtB2BServiceTimeStart, this.txtEmailAttempt, this.txtEmailB2B);
            WhenChanged(this.ValueChangedControlDFe, this.cbConvertFilePedDownToPedDFe,
                this.cbDFeServiceTablesInOtherDatabase, this.cbUseDFeServiceToConsultDFe, this.cmbDFeSGBD,
                this.txtDFeCTeOutputConnectionName, this.txtDFeCleanResultsInterval, this.txtDFeCleanResultsQuantity,
                this.txtDFeDatabase, this.txtDFeMDFeOutputConnectionName, this.txtDFeNFeOutputConnectionName,
                this.txtDFeNSUStoreDays, this.txtDFeOtherData, this.txtDFePassword, this.txtDFeServer, this.txtDFeUser);
            // Several of these check boxes already have their own CheckedChanged handlers from
            // InitializeComponent. Those were subscribed first, so they run before the section
            // handler.
            WhenChanged(this.ValueChangedControlCold, this.cbCompactCold, this.cbFilterStatusDoc, this.cbReenvMonitor,
                this.cbUpdateReport, this.chkAlwaysExecuteCold, this.cmbColdSGBD, this.txtColdDatabase,
                this.txtColdEmail, this.txtColdEndDownload, this.txtColdExtraInfo, this.txtColdPassword,
                this.txtColdQtdeDocPDF, this.txtColdQtdeDocXML, this.txtColdServer, this.txtColdServerIdentification,
                this.txtColdServiceExecutionTime, this.txtColdServiceTimeStart, this.txtColdUser);
            // optSeparatorChar reports its choice through the option set's ValueChanged.
            WhenChanged(this.ValueChangedControlParametrosConversao, this.chkDigitVerifierTXT,
                this.chkDigitVerifierXML, this.chkInsertAutomaticFields, this.chkRemoveEmptySpaces,
                this.chkRemoveSpecialAndAccentedCharactersTXT, this.chkRemoveSpecialAndAccentedCharactersXML,
                this.optSeparatorChar);
            // chkProxyServer and chkAutentication also keep their own CheckedChanged handlers,
            // which run before this one.
            WhenChanged(this.ValueChangedControlAcessoProxy, this.chkAutentication, this.chkProxyServer,
                this.txtProxyAddress, this.txtProxyDomain, this.txtProxyPassword, this.txtProxyPort, this.txtProxyUser);
            WhenChanged(this.ValueChangedControlConnectionString, this.cmbSGBD3, this.txtDatabase, this.txtExtraInfo,
                this.txtPassword, this.txtServer, this.txtUser);
            WhenChanged(this.ValueChangedControlImpressao, this.chkRemoveCDATAInfAdProd, this.txtFormatFieldsCTe,
                this.txtFormatFieldsCTeOS, this.txtFormatFieldsMDFe, this.txtFormatFieldsNFe, this.txtLogoCTe,
                this.txtLogoEntryCTe, this.txtLogoEntryCTeOS, this.txtLogoEntryMDFe, this.txtLogoEntryNFe,
                this.txtLogoMDFe, this.txtLogoNFe, this.txtMsgReimpresso);
            WhenChanged(this.ValueChangedControlDocumentoEntrada, this.txtInvalidEntryDirectory);
            WhenChanged(this.ValueChangedControlCertificado, this.txtCertificatesBodySubject10Days,
                this.txtCertificatesBodySubject20Days, this.txtCertificatesBodySubject30Days,
                this.txtCertificatesDests, this.txtCertificatesEmail, this.txtCertificatesUrlWebApi,
                this.txtExpirationTime);
            // Sixteen boxes: a version and a web service value for each of four ADe operations,
            // once for production and once for homologation.
            WhenChanged(this.ValueChangedControlAde, this.txtVersionADeConsultHomolog, this.txtVersionADeConsultProd,
                this.txtVersionADeReturnHomolog, this.txtVersionADeReturnProd, this.txtVersionADeSendHomolog,
                this.txtVersionADeSendProd, this.txtVersionADeStatusHomolog, this.txtVersionADeStatusProd,
                this.txtWSADeConsultHomolog, this.txtWSADeConsultProd, this.txtWSADeReturnHomolog,
                this.txtWSADeReturnProd, this.txtWSADeSendHomolog, this.txtWSADeSendProd, this.txtWSADeStatusHomolog,
                this.txtWSADeStatusProd);
            WhenChanged(this.ValueChangedControlRemotePrint, this.chkUseRemotePrint, this.txtPackageBasePath,
                this.txtPackageGenPath, this.txtRemotePrintServerSecondUrl, this.txtRemotePrintServerUrl,
                this.txtWorkingPath);
            // tbEntryCStatReject and tbOutputCStatReject are plain TextBoxes, so WhenChanged hooks
            // their TextChanged.
            WhenChanged(this.ValueChangedControlReprocessamentoAutomatico, this.cbAutReprocessRejectedDoc,
                this.chkReturnStatusCompletedEPECSyncAttemptsWSCS, this.chkSyncPendingEPEC, this.tbEntryCStatReject,
                this.tbOutputCStatReject, this.tbRejectNumberOfAttempts, this.tbRejectTimeBetweenAttempts,
                this.txtNumberOfAttempts, this.txtTimeBetweenAttempts);
            // These are the controls LoadADFSConfig fills. They are guarded by the same setting
            // flag, so loading does not mark federation changed.
            WhenChanged(this.ValueChangedControlFederacao, this.chkEnableFederation, this.chkSignRequests,
                this.optSamlBinding, this.txtIdpEntityId, this.txtIdpLogout, this.txtIdpMetadata,
                this.txtSpdCertificateName, this.txtSpdColdEntityId, this.txtSpdColdUrl, this.txtSpdMonitorEntityId,
                this.txtSpdMonitorUrl, this.txtSpdOrganizationName, this.txtSpdOrganizationUrl);
            // Both the DC editors and the _Config editors belong to the datacenter section.
            WhenChanged(this.ValueChangedControlDatacenter, this.cmbSGBDDC, this.cmbSGBDDC_Config, this.txtDatabaseDC,
                this.txtDatabaseDC_Config, this.txtExtraInfoDC, this.txtExtraInfoDC_Config, this.txtPasswordDC,
                this.txtPasswordDC_Config, this.txtServerDC, this.txtServerDC_Config, this.txtUserDC,
                this.txtUserDC_Config);
            // Switching between the two radio buttons raises CheckedChanged on the one losing its
            // check and on the one gaining it. The handler can therefore run twice per switch.
            WhenChanged(this.ValueChangedControlFrontEnd, this.chkUseSecondFrontEnd, this.rbCustomIntegrationConfig,
                this.rbMonthIntegrationConfig, this.uNumberIntegrationDays);
            WhenChanged(this.ValueChangedControlPix, this.chkUsePix, this.txtNumberOfAttemptsPix,
                this.txtTimeBetweenAttemptsPix, this.txtUrlApi, this.txtUrlApiConfig, this.txtUrlIdentity);
            WhenChanged(this.ValueChangedControlNumberFailure, this.chkActiveNumberFailure, this.chkDisableRejections,
                this.cmbDateBegin, this.cmbInstance, this.txtHourBegin);
            WhenChanged(this.ValueChangedControlCentral, this.chkIsCentralAmbient);
            // The Okta editors are the ones LoadOkta fills, including the client secret box.
            WhenChanged(this.ValueChangedControlOkta, this.chkUseOkta, this.txtClientId, this.txtClientSecret,
                this.txtUrl, this.txtUrlColdWebLogin, this.txtUrlLogout, this.txtUrleMonitorLogin);
        }

        /// <summary>
        /// Attaches one handler to every editor given. Each call adds another subscription, so
        /// wiring the same editor twice would deliver every change twice.
        /// </summary>
        private static void WhenChanged(System.EventHandler handler, params Control[] editors)
        {
            foreach (var editor in editors)
            {
                // The first matching case wins. Each editor gets exactly one event, picked by its
                // runtime type.
                switch (editor)
                {
                    case UltraTextEditor text: text.ValueChanged += handler; break;
                    // The base type also matches UltraNumericEditor and any other numeric editor
                    // derived from it.
                    case UltraNumericEditorBase numeric: numeric.ValueChanged += handler; break;
                    case UltraMaskedEdit masked: masked.ValueChanged += handler; break;
                    case UltraCombo combo: combo.ValueChanged += handler; break;
                    case UltraDateTimeEditor date: date.ValueChanged += handler; break;
                    case UltraOptionSet option: option.ValueChanged += handler; break;
                    // CheckBox and RadioButton both derive from ButtonBase and not from each
                    // other, so the order of these two cases does not matter.
                    case CheckBox check: check.CheckedChanged += handler; break;
                    case RadioButton radio: radio.CheckedChanged += handler; break;
                    // Any other control, such as a plain TextBox, is watched through TextChanged.
                    default: editor.TextChanged += handler; break;
                }
            }
        }

        /// <summary>
        /// The screen's list tables with the columns its code fills (by position) and reads (by name), in the
        /// settings data set, and the provider, instance and list grids bound to them.
        /// </summary>
        private void BindLists()
        {
            AddColumns(this.dtTypeFile, "value", "description");
            // Provider lists use an int key column, so the value a bound combo reports is an int.
            AddColumns(this.dtDatabase, typeof(int), "value", "description");
            AddColumns(this.dtDatabase2, typeof(int), "value", "description");
            AddColumns(this.dtDatabase3, typeof(int), "value", "description");
            AddColumns(this.dtDatabaseDC, typeof(int), "value", "description");
            AddColumns(this.dtDatabaseCold, typeof(int), "value", "description");
            AddColumns(this.dtFormatType, typeof(int), "value", "description");
            AddColumns(this.dtFormatType2, "value", "description");
            // With typeof(long) and eight names this yields ID as long and the other seven columns
            // as text.
            AddColumns(this.dtContingencySeries, typeof(long), "ID", "CNPJ", "SerieOriginal", "SerieContingencia", "TipoEmissao", "NumeroAtual", "Ativo", "Tipo");
            AddColumns(this.dtCertificates, "Nome", "CNPJ", "DataExpiracao");
            AddColumns(this.dtEventReasons, typeof(long), "ID", "Nome", "Mensagem");
            AddColumns(this.dtInstances, typeof(long), "ID", "Nome");
            AddColumns(this.dtConnections, "Nome", "SGBD", "ConnectionString", "ExtraInfo", "ConnectionStringOriginal");
            // Apart from coldImportXml, this is the only list table named before the loop. The
            // rest arrive unnamed and get generated names.
            this.dtEmailErrors.TableName = "dtEmailErrors";
            AddColumns(this.dtEmailErrors, "ErrorMessage");
            // Local table: once the loop has run, only dsGeneralSettings and ColdImportGrid hold
            // it.
            DataTable coldImportXml = new DataTable("dtColdImportXml");
            AddColumns(coldImportXml, "Cold", "Path", "FirstPage", "SecondPage");

            // Fifteen tables go into the data set in this order.
            foreach (DataTable table in new[] { this.dtTypeFile, this.dtDatabase, this.dtDatabase2, this.dtDatabase3, this.dtDatabaseDC,
                         this.dtDatabaseCold, this.dtFormatType, this.dtFormatType2, this.dtContingencySeries, this.dtCertificates,
                         this.dtEventReasons, this.dtInstances, this.dtConnections, this.dtEmailErrors, coldImportXml })
            {
                // The data set is newly created in InitializeComponent and starts empty. Trace:
                // dtTypeFile is unnamed and becomes "dt0", dtDatabase becomes "dt1", and so on up
                // to dtConnections as "dt12". dtEmailErrors and dtColdImportXml keep their names.
                // Renaming also avoids the DataSet's duplicate name exception.
                if (string.IsNullOrEmpty(table.TableName) || this.dsGeneralSettings.Tables.Contains(table.TableName))
                    table.TableName = "dt" + this.dsGeneralSettings.Tables.Count;
                // A DataTable can belong to only one DataSet, so these tables cannot also be added
                // to another set.
                this.dsGeneralSettings.Tables.Add(table);
            }

            Bind(this.cmbSGBD3, this.dtDatabase3);
            Bind(this.cmbSGBDDC, this.dtDatabaseDC);
            // Both datacenter combos share dtDatabaseDC but each gets its own DataView. Rows
            // filled into the table show in both, while a filter or sort on one view leaves the
            // other unchanged.
            Bind(this.cmbSGBDDC_Config, this.dtDatabaseDC);
            Bind(this.cmbColdSGBD, this.dtDatabaseCold);
            Bind(this.cmbDFeSGBD, this.dtDatabase2);
            // cmbInstance binds the table directly rather than through Bind. It keeps its default
            // drop-down style, and its value is the long ID column.
            this.cmbInstance.DataSource = this.dtInstances;
            this.cmbInstance.ValueMember = "ID";
            this.cmbInstance.DisplayMember = "Nome";
            // Grids bind the tables directly, so rows added to or removed from a table show at
            // once in its grid.
            this.gridContingencySeries.DataSource = this.dtContingencySeries;
            this.gridCertificates.DataSource = this.dtCertificates;
            this.gridEventReasons.DataSource = this.dtEventReasons;
            this.gridConnections.DataSource = this.dtConnections;
            this.EmailErrorsGrid.DataSource = this.dtEmailErrors;
            this.ColdImportGrid.DataSource = coldImportXml;

            // the option sets' choices: the TXT conversion separator, the CSV export separator and the SAML binding
            this.optSeparatorChar.Items.Add(';', "Ponto e vírgula (;)");
            // Item values differ by type: chars here, strings in rbSeparator and ints in
            // optSamlBinding. Reading Value returns that type, so optSeparatorChar gives ';' as a
            // char, not a string.
            this.optSeparatorChar.Items.Add('|', "Barra vertical (|)");
            this.rbSeparator.Items.Add(";", "Ponto e vírgula (;)");
            this.rbSeparator.Items.Add(",", "Vírgula (,)");
            // A binding stored for federation shows as selected only when it equals one of 0, 1 or
            // 2.
            this.optSamlBinding.Items.Add(0, "HTTP Redirect");
            this.optSamlBinding.Items.Add(1, "HTTP POST");
            this.optSamlBinding.Items.Add(2, "Artifact");
        }

        private static void AddColumns(DataTable table, params string[] names)
        {
            // Every column becomes text, including the first.
            AddColumns(table, typeof(string), names);
        }

        /// <summary>The first column takes the key type given, the others are text.</summary>
        private static void AddColumns(DataTable table, System.Type keyType, params string[] names)
        {
            // Example: AddColumns(dtInstances, typeof(long), "ID", "Nome") adds ID as long and
            // Nome as string. An empty name list adds nothing.
            for (int i = 0; i < names.Length; i++)
                table.Columns.Add(names[i], i == 0 ? keyType : typeof(string));
        }

        /// <summary>
        /// Configures a provider combo to pick from the list only, showing description and
        /// reporting value.
        /// </summary>
        private static void Bind(UltraCombo combo, DataTable table)
        {
            // a provider is picked from the list: with none stored the combo has no value
            combo.DropDownStyle = UltraComboStyle.DropDownList;
            // A new view per combo keeps each combo's position and filter separate from the others
            // sharing a table.
            combo.DataSource = new DataView(table);
            // These member names must match the first two columns AddColumns created for the
            // provider tables.
            combo.ValueMember = "value";
            combo.DisplayMember = "description";
        }
    }
}

/*
 * Defines the MDFe job settings dialog. Its constructor runs in a fixed order: it builds the
 * controls, fetches nine business services from the shared factory on ConnectorMain.Instance, and
 * sets button visibility and one checkbox's enabled state from global configuration. It then
 * selects the first tab, adds two rows to the contingency type table, and last calls
 * GetNomenclatureConfig. The job, formulary, printer, certificate and "old" fields are only
 * declared. The constructor leaves them at their default values, so a freshly created dialog holds
 * no loaded job.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.Printer;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    public partial class MDFeJobDialog : Form
    {
        #region Private

        /// <summary>
        /// The service fields from here on are filled once, in the constructor, by casting what the
        /// factory returns. An explicit reference cast passes a null through as null. If the
        /// returned object does not implement the interface, the cast throws InvalidCastException,
        /// so a wrongly registered key fails when the dialog is created rather than at first use.
        /// </summary>
        private ITorrelioJobService _service;
        /// <summary>
        /// A bool field defaults to false, and the constructor never assigns this one, so it is
        /// still false when construction ends.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Starts null and the constructor loads no job, so reading a member of _job before
        /// something assigns it throws NullReferenceException.
        /// </summary>
        private TorrelioJobVO _job;
        /// <summary>
        /// Assigned OutputConnectionEnum.MDFe in the constructor, before any control is adjusted,
        /// so the value is already set when the constructor finishes.
        /// </summary>
        private OutputConnectionEnum _typeConnection;
        private IFormularyService _serviceFormulary;
        private IOutputConnectionService _outputConnectionService;
        private IDatacenterService _datacenterService;
        private IColdService _coldService;
        /// <summary>
        /// This field and _contingencyFormularyMDFe below both start null; the constructor fills
        /// neither.
        /// </summary>
        private FormularyMDFe _formularyMDFe;
        private FormularyMDFe _contingencyFormularyMDFe;
        private IPrinterService _servicePrinter;
        private IEmailService _emailService;
        /// <summary>
        /// This field and _printerContingency both start null after construction, because the
        /// constructor only resolves the printer service and loads no PrinterVO.
        /// </summary>
        private PrinterVO _printer;
        private PrinterVO _printerContingency;
        private IMDFeControlService _mdfeControlService;
        /// <summary>
        /// Like _setting, this defaults to false, and no constructor step changes it.
        /// </summary>
        private bool _confirmFormClosing;
        private IExportFileFormatService _exportFileFormatService;
        /// <summary>
        /// Uses a fully qualified element type and is not created at declaration or in the
        /// constructor, so it stays null until something assigns a list.
        /// </summary>
        private List<JalvaTec.eForms.VO.ExportFileFormat.ExportFileFormatVO> _exportFileFormatList;
        /// <summary>
        /// The constructor touches none of _certificate, _oldCertiticate, _oldUf or oldOutput. The
        /// reference fields start null and _oldUf starts at 0.
        /// </summary>
        private CertificadoSdk _certificate;
        private string _oldCertiticate;
        private short _oldUf;
        private JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionVO oldOutput;
        /// <summary>
        /// This is the only field in the Private region with an initializer, and initializers run
        /// before the constructor body. It is therefore a non-null empty list from the start, and
        /// Add or Count works on it without a null check.
        /// </summary>
        private List<string> _oldDfeCnpjList = new List<string>();

        #endregion

        #region Controls

        /// <summary>
        /// The control and data fields here are only declared. The constructor dereferences
        /// btnPublishConfigs, btnPublishForms, btnRemotePrint,
        /// chkUseDirectPrintConfigFromOutputConn, tabCtrlJob and dsContingencyType right after
        /// InitializeComponent. Each of those must therefore be non-null once that call returns, or
        /// construction throws NullReferenceException.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotSize;
        private Infragistics.Win.Misc.UltraLabel labFileSize;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFileSize;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPJLFooter;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPJLHeader;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel lbDLL;
        private Infragistics.Win.Misc.UltraButton btnDllFind;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDll;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        /// <summary>
        /// Holds tbAutomaticFields with the dcName and dcValue columns; the constructor adds no
        /// rows to it.
        /// </summary>
        private System.Data.DataSet dsTorrelioJob;
        private System.Data.DataTable tbAutomaticFields;
        private System.Data.DataColumn dcName;
        private System.Data.DataColumn dcValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtETimeOut;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Data.DataTable dtFormularyCte;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataTable dtEncodeType;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dtFormularys;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataTable dtFormularysDetails;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private Infragistics.Win.Misc.UltraButton btnFindIntegration;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIntegration;
        private Infragistics.Win.Misc.UltraLabel ultraLabel24;
        private Infragistics.Win.Misc.UltraButton btnCleanDLL;
        private Infragistics.Win.Misc.UltraButton btnCleanIntegration;
        /// <summary>
        /// The constructor adds two rows to the first table of this data set. DataRowCollection.Add
        /// maps the given values to columns by position. Tables[0] therefore needs at least two
        /// columns that accept a number and then a string, or the call throws.
        /// </summary>
        private System.Data.DataSet dsContingencyType;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private System.Data.DataSet dsCert;
        private System.Data.DataTable dtCertificate;
        private System.Data.DataColumn dataColumn14;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreAccessKeyChanges;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGenerateErrorIntegrationOnSchemaFail;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl10;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCalculateContingencyDate;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxReturn;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutomateContingDocGenReturn;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutomateCanInu;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtReceiveTimeout;
        private Infragistics.Win.Misc.UltraLabel lblReceiveTimeout;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileFinalTag;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGenerateErrorIntegration;
        private Infragistics.Win.Misc.UltraLabel lblJobKey;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobKey;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateDocuments;
        private Infragistics.Win.Misc.UltraLabel ultraLabel23;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEncodeType;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxNormal;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSendTimeout;
        private Infragistics.Win.Misc.UltraLabel ultraLabel27;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutomateContingDocGenSend;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReuseSerieNDoc;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSequentialPrint;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraButton btnClearFormatFields;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFormatFields;
        private Infragistics.Win.Misc.UltraButton btnFindFormatFields;
        private Infragistics.Win.Misc.UltraLabel ultraLabel22;
        private Infragistics.Win.Misc.UltraGroupBox grpDynamicFields;
        private Infragistics.Win.Misc.UltraButton btnClearDefinition;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDynDefinition;
        private Infragistics.Win.Misc.UltraButton btnFindDefinition;
        private Infragistics.Win.Misc.UltraLabel ultraLabel26;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGrouped;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPJLFooterMDFe;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPJLHeaderMDFe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtNPrint;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox9;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRawDataContingency;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrinterContingency;
        private Infragistics.Win.Misc.UltraButton btnFindPrinterContingencia;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRawData;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrinter;
        private Infragistics.Win.Misc.UltraButton btnFindPrinter;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFinalTag;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInitialTag;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPortraitContingencyFormularyMDFe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel31;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPortraitFormularyMDFe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddAutomaticFields;
        private System.Windows.Forms.ToolStripButton btnRemoveAutomaticFields;
        private Infragistics.Win.UltraWinGrid.UltraGrid automaticFieldsGrid;
        private System.Windows.Forms.ToolStrip miniToolStrip;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton removeButton;
        private Infragistics.Win.Misc.UltraButton editButton;
        private Infragistics.Win.Misc.UltraButton btnAddOutput;
        private Infragistics.Win.UltraWinTree.UltraTree treeOutputConn;
        private Infragistics.Win.Misc.UltraButton btnInput;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputConn;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        /// <summary>
        /// The constructor selects Tabs[0], so this control must hold at least one tab; an empty
        /// collection makes that index throw.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabCtrlJob;
        private Infragistics.Win.Misc.UltraButton btnPublishConfigs;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEventsJobKey;
        private Infragistics.Win.Misc.UltraLabel lblEventsJobKey;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkHandleResentDocumentAsReprint;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEncodeCompactType;
        private System.Windows.Forms.Label label1;
        private System.Data.DataTable dtEncodeCompactType;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkConstrastCNPJCPFSerieNumberDoc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkOrginaryDoc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkHandleResentDocumentAsIntegration;
        private Infragistics.Win.Misc.UltraButton btnRemotePrint;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtB2bCopyDests;
        private Infragistics.Win.Misc.UltraLabel ultraLabel34;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCertificatesDests;
        private Infragistics.Win.Misc.UltraLabel ultraLabel61;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSendPdfB2bShortName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSendB2BOneToOne;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSendPDFWithXML;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSearchAutomaticallyB2BForCancel;
        private Infragistics.Win.Misc.UltraButton btnClearBodySubject;
        private Infragistics.Win.Misc.UltraButton btnClearEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtB2BEmail;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.Misc.UltraButton btnFindBodySubject;
        private Infragistics.Win.Misc.UltraButton btnFindEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtB2BBodySubject;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private System.Windows.Forms.Panel panel4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtConnectionOfflineTime;
        private Infragistics.Win.Misc.UltraLabel ultraLabel36;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private System.Data.DataTable dtCNPJsCPFs;
        private System.Data.DataColumn dataColumn17;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox7;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnAddCNPJCPF;
        private System.Windows.Forms.ToolStripButton btnEditCNPJCPF;
        private System.Windows.Forms.ToolStripButton btnRemoveCNPJCPF;
        private Infragistics.Win.UltraWinGrid.UltraGrid cnpjCPFGrid;
        private Infragistics.Win.Misc.UltraButton btnPublishForms;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAlwaysWaitReceptionTime;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseDirectPrintConfigFromOutputConn;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWaitCancOrCloseEvents;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWaitPendingCancOrCloseEvents;
        private Infragistics.Win.Misc.UltraButton btnClearCancBodySubject;
        private Infragistics.Win.Misc.UltraButton btnFindCancBodySubject;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtB2BCancBodySubject;
        private Infragistics.Win.Misc.UltraLabel ultraLabel25;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbNomenclature;
        private Infragistics.Win.Misc.UltraLabel ultraLabel39;
        private System.Data.DataTable dtNomenclature;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateSchemasBeforeSend;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAddRenavamToPlate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRemoveSpecialAndAccentedCharacters;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCreateUserForVeicProp;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl11;
        private System.Windows.Forms.Panel panel5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl12;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIntegrateProc;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel formPanel;
        private System.Windows.Forms.Panel panel6;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInfAdicInfCplLineBreakerCharacters;
        private Infragistics.Win.Misc.UltraLabel ultraLabel28;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseB2BLegacyDefaultName;
        private Infragistics.Win.Misc.UltraButton btnSelecJobCertificate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCertificateName;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox11;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLogoName;
        private Infragistics.Win.Misc.UltraButton btnClearLogo;
        private Infragistics.Win.Misc.UltraButton btnSelectLogo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel29;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAddValueQRCode;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateUFBeforeSend;
        private Infragistics.Win.Misc.UltraButton btnLandscapeContingencyFormulary;
        private Infragistics.Win.Misc.UltraButton btnLandscapeFormulary;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLandscapeContingencyFormularyMDFe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel30;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLandscapeFormularyMDFe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel32;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.RadioButton rbPortrait;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl13;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridDFeCnpjs;
        private System.Data.DataTable dtDFeCnpjs;
        private System.Data.DataColumn dataColumn20;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtInfAdicPrintBreakermdfe;
        private Infragistics.Win.Misc.UltraLabel lbinfAdicMdfe;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtInfAdicPrintBreakerLandscapeMdfe;
        private Infragistics.Win.Misc.UltraLabel lbInfAdicLandscapeMdfe;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSyncParalelism;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseSyncWS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripButton btnAddCNPJ;
        private System.Windows.Forms.ToolStripButton btnRemoveCNPJ;

        #endregion

        #region construtor

        /// <summary>
        /// Builds a dialog that is ready to show but has no job loaded. The steps must keep their
        /// order because later steps read controls or data that earlier steps created.
        /// </summary>
        public MDFeJobDialog()
        {
            // Must run first. Every line from btnPublishConfigs onward reads or writes a control
            // or data set that does not exist before this call.
            InitializeComponent();
            _typeConnection = OutputConnectionEnum.MDFe;
            // Each lookup goes through the same ConnectorMain.Instance.Factory with a ServiceConst
            // key. None of these nine calls uses another's result, so their order among themselves
            // does not affect the constructor.
            _service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            _serviceFormulary = (IFormularyService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Formulary);
            _servicePrinter = (IPrinterService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Printer);
            _outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            _datacenterService = (IDatacenterService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Datacenter);
            _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Cold);
            _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Email);
            _mdfeControlService = (IMDFeControlService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.MDFeControlService);
            _exportFileFormatService = (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.ExportFileFormatService);
            // Both publish buttons follow the single IsDataCenter flag, read once here. Changing
            // the setting later does not update a dialog that is already built. For example, with
            // IsDataCenter false, both btnPublishConfigs and btnPublishForms end up with Visible
            // set to false.
            btnPublishConfigs.Visible = RegConfig.Instance.IsDataCenter;
            btnPublishForms.Visible = RegConfig.Instance.IsDataCenter;
            // btnRemotePrint is shown only when the global remote print configuration has
            // UseRemotePrint set. Like the lines above, the value is sampled once, at
            // construction.
            btnRemotePrint.Visible = GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint;
            // Setting Enabled only governs whether the user can change the checkbox. Its Checked
            // value is left as it is, so a value present while the box is disabled stays in place.
            chkUseDirectPrintConfigFromOutputConn.Enabled = GeneralSettings.Instance.GeneralSettingsConfig.PrintDocWithContingencyEmissionType;
            // Selecting tab 0 here makes the first tab in the collection the active one, whatever
            // tab was selected when the control was built.
            tabCtrlJob.Tabs[0].Selected = true;
            //inicializa o tipo de contingência
            dsContingencyType.Tables[0].Rows.Add(2, "FS");
            // Rows.Add appends, so the table ends with the row keyed 2 ahead of the row keyed 5.
            // Running these two lines again on the same table would add duplicate rows rather than
            // replace the existing ones.
            dsContingencyType.Tables[0].Rows.Add(5, "FSDA");

            // Called last, after every service field is assigned and the controls and contingency
            // rows exist. Anything it reads from those fields or controls is therefore already set
            // when it runs.
            GetNomenclatureConfig();
        }

        #endregion
    }

}

/*
 * Provides a modal settings form that edits one job object in place, which the code handles as
 * TorrelioCteJobVO. ApplyData copies the job's values into the controls and resolves stored form
 * and printer ids through their services. GetData hands several text boxes, each with a service
 * getter and a key, to the cold service. When the accept button is clicked, four validators check
 * that the needed form paths resolve to stored forms. Only if all pass does SaveForm ask the user
 * to confirm, copy every control back onto the same job object and persist it. The fields holding
 * the selected forms, printers and certificate are shared by loading, validation and saving, so a
 * selection reaches the job only through them.
 */
namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinTree;
    using TORRELIO.Certificado.Sdk.Consulta.Dto;
    using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
    using JalvaTec.eForms.VO.Connection.OutputConnection;
    using JalvaTec.eForms.VO.Connection.SchemaDefault;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.Services.Business.Cold;
    using JalvaTec.eForms.Services.Business.Datacenter;
    using JalvaTec.eForms.Services.Business.ExportFileFormat;
    using JalvaTec.Services.Business.Formulary;
    using JalvaTec.Services.Business.TorrelioJob;
    using JalvaTec.Services.Business.OutputConnection;
    using JalvaTec.Services.Business.Printer;
    using JalvaTec.eForms.VO.Printer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    using Connection;
    using Job;

    using Services.Business.Email;

    using Settings.Controls.Job;

    public partial class CTeJobDialog : Form
    {
        #region Attributes
        /// <summary>
        /// Job service shared by the whole dialog: SaveForm persists through it and raises its
        /// ConfigurationUpdated flag, GetData takes several list getters from it, and OnClosing
        /// applies the selected certificate through it.
        /// </summary>
        private ITorrelioJobService _service = null;
        private IEmailService _emailService = null;
        private bool _setting = false;
        /// <summary>
        /// The job being edited. ApplyData reads from it and SaveForm writes into this same object
        /// before handing it to the service. Most members cast it to TorrelioCteJobVO, so any other
        /// runtime type makes those casts throw InvalidCastException. AcceptButton_Click sets it to
        /// null after a successful save.
        /// </summary>
        private TorrelioJobVO _job = null;
        /// <summary>
        /// Embedded form control. SaveForm validates and saves it before touching the job, and
        /// OnClosing asks it whether to quit and has it create its form.
        /// </summary>
        private FormControl _formControl = null;
        private OutputConnectionEnum _typeConnection = OutputConnectionEnum.Folder;

        private IFormularyService _serviceFormulary;
        /// <summary>
        /// The four form fields hold resolved form objects, not paths. ApplyData fills them by
        /// stored id, and a validator fills one from its text box only while it is still null.
        /// SaveForm copies them onto the job as they stand, so the text box contents themselves are
        /// never saved.
        /// </summary>
        private FormularyCTe _formularyCTe;
        private FormularyCTe _contingencyFormularyCTe;
        private FormularyCTe _formularyCTeLandscape;
        private FormularyCTe _contingencyFormularyCTeLandscape;

        private IPrinterService _servicePrinter;
        /// <summary>
        /// Selected printers. ApplyData sets them from the job's stored ids, and SaveForm writes
        /// back their id, or 0 when none is set.
        /// </summary>
        private PrinterVO _printer = null;
        private PrinterVO _printerContingency = null;
        /// <summary>
        /// True only while SaveForm runs. OnClosing asks the form control to confirm quitting only
        /// when this is set.
        /// </summary>
        private bool _confirmFormClosing = false;
        private IOutputConnectionService _outputConnectionService;
        private IDatacenterService _datacenterService;
        private IColdService _coldService;
        
        /// <summary>
        /// Connection type code worked out in ApplyData and passed to TreeOutputControl: 4 when the
        /// input connection text contains "SQL", otherwise the job's output connection typeId, or 0
        /// when the job has none.
        /// </summary>
        private int _currentInputConnection = 0;
         
        private IExportFileFormatService _exportFileFormatService;
        /// <summary>
        /// Certificate for the job. SaveForm stores its CertificadoId, or 0 when null, and
        /// OnClosing hands it to the job service when it is set.
        /// </summary>
        private CertificadoSdk _certificate = null;

        private ToolTip _offlineInfoToolTip;
        private OutputConnectionVO oldOutput;
        #endregion

        #region Controls
        private IContainer components;
        private UltraButton btnSave;
        private UltraButton btnClose;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel3;
        private UltraTextEditor txtId;
        private UltraTextEditor txtName;
        private UltraNumericEditor txtLotSize;
        private UltraLabel labFileSize;
        private UltraNumericEditor txtFileSize;
        private UltraGroupBox ultraGroupBox2;
        private UltraTextEditor txtPJLFooter;
        private UltraTextEditor txtPJLHeader;
        private UltraLabel ultraLabel5;
        private UltraLabel ultraLabel4;
        private UltraLabel lbDLL;
        private UltraButton btnDllFind;
        private UltraTextEditor txtDll;
        private OpenFileDialog openFileDialog;
        private DataSet dsTorrelioJob;
        /// <summary>
        /// Backing table for automaticFieldsGrid. ApplyData replaces its rows from the job, and
        /// SaveForm reads them back through the grid.
        /// </summary>
        private DataTable tbAutomaticFields;
        private DataColumn dcName;
        private DataColumn dcValue;
        private UltraLabel ultraLabel7;
        private UltraNumericEditor txtETimeOut;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private UltraTabPageControl ultraTabPageControl3;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddAutomaticFields;
        private ToolStripButton btnRemoveAutomaticFields;
        private UltraGrid automaticFieldsGrid;
        private UltraTabPageControl ultraTabPageControl2;
        private Panel formPanel;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddForm;
        private ToolStripButton btnEditForm;
        private ToolStripButton btnRemoveForm;
        private UltraTabPageControl ultraTabPageControl1;
        private Panel panel1;
        private UltraGroupBox ultraGroupBox1;
        private UltraButton removeButton;
        private UltraButton editButton;
        private UltraButton btnAddOutput;
        private UltraTree treeOutputConn;
        private UltraButton btnInput;
        private UltraTextEditor txtInputConn;
        private UltraLabel ultraLabel6;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabControl tabCtrlJob;
        private UltraTabPageControl ultraTabPageControl4;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private DataTable dtFormularyCte;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private Panel panel2;
        private UltraGroupBox ultraGroupBox9;
        private UltraTextEditor txtRawDataContingency;
        private UltraLabel ultraLabel12;
        private UltraTextEditor txtPrinterContingency;
        private UltraButton btnFindPrinterContingencia;
        private UltraLabel ultraLabel11;
        private UltraLabel ultraLabel10;
        private UltraGroupBox ultraGroupBox8;
        private UltraTextEditor txtRawData;
        private UltraLabel ultraLabel13;
        private UltraLabel ultraLabel14;
        private UltraTextEditor txtPrinter;
        private UltraButton btnFindPrinter;
        private UltraTextEditor txtFinalTag;
        private UltraLabel ultraLabel15;
        private UltraTextEditor txtInitialTag;
        private UltraButton btnCTeForm;
        private UltraTextEditor txtFormularyCTe;
        private UltraLabel lblCTeForm;
        private UltraNumericEditor txtNPrint;
        private UltraLabel ultraLabel18;
        private DataTable dtEncodeType;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataSet dataSet1;
        private DataTable dtFormularys;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private DataColumn dataColumn8;
        private DataTable dtFormularysDetails;
        private DataColumn dataColumn9;
        private DataColumn dataColumn10;
        private DataColumn dataColumn11;
        private UltraTabPageControl ultraTabPageControl5;
        private Panel panel3;
        private UltraTextEditor txtB2BEmail;
        private UltraLabel ultraLabel17;
        private UltraButton btnFindBodySubject;
        private UltraButton btnFindEmail;
        private UltraTextEditor txtB2BBodySubject;
        private UltraLabel ultraLabel19;
        private UltraGroupBox ultraGroupBox3;
        private UltraTextEditor txtPJLFooterCTe;
        private UltraTextEditor txtPJLHeaderCTe;
        private UltraLabel ultraLabel20;
        private UltraLabel ultraLabel21;
        private UltraButton btnClearBodySubject;
        private UltraButton btnClearEmail;
        private UltraCheckEditor chkUseOnlyFormsOutput;
        private UltraButton btnFindIntegration;
        private UltraTextEditor txtIntegration;
        private UltraLabel ultraLabel24;
        private UltraButton btnCleanDLL;
        private UltraButton btnCleanIntegration;
        private UltraCheckEditor chkValidateDocuments;
        private UltraTabPageControl ultraTabPageControl8;
        private UltraGroupBox grpClearableFields;
        private UltraLabel ultraLabel25;
        private UltraCheckEditor chkGrouped;
        private UltraCheckEditor chkIgnoreFirstMedicalLine;
        private UltraTextEditor txtClearableFields;
        private UltraButton btnClearClearableFields;
        private UltraButton btnFindClearableFields;
        private DataSet dsContingencyType;
        private DataTable dataTable1;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private UltraCheckEditor chkNotPrintDetVag;
        private UltraCheckEditor chkHideRemDocuments;
        private UltraCheckEditor chkSendPDFWithXML;
        private UltraCheckEditor chkSendOtherDocumentsWithDacte;
        private UltraCheckEditor chkGenerateErrorIntegration;
        private UltraTabPageControl ultraTabPageControl6;
        private UltraLabel ultraLabel8;
        private UltraCheckEditor chkAutomateNullify;
        private UltraLabel ultraLabel27;
        private UltraCheckEditor chkReuseSerieNDoc;
        private UltraCheckEditor chkAutomateContingDocGenSend;
        private DataSet dsCert;
        /// <summary>
        /// Certificate choices built by fillCert, with the "no certificate" entry in the first row.
        /// </summary>
        private DataTable dtCertificate;
        private DataColumn dataColumn14;
        private UltraNumericEditor txtSendTimeout;
        private UltraGroupBox ultraGroupBox4;
        private UltraButton btnClearFormatFields;
        private UltraTextEditor txtFormatFields;
        private UltraButton btnFindFormatFields;
        private UltraLabel ultraLabel22;
        private UltraTabPageControl ultraTabPageControl7;
        private UltraLabel ultraLabel23;
        private UltraTextEditor txtFileFinalTag;
        private UltraLabel lblJobKey;
        private UltraTextEditor txtJobKey;
        private UltraCheckEditor chkSequentialPrint;
        private UltraCheckEditor chkIgnoreAccessKeyChanges;
        private UltraTextEditor txtCertificatesDests;
        private UltraLabel ultraLabel61;
        private UltraCheckEditor chkGenerateErrorIntegrationOnSchemaFail;
        private UltraCheckEditor chkSendB2BOneToOne;
        private UltraTabPageControl ultraTabPageControl9;
        private UltraTabPageControl ultraTabPageControl10;
        private UltraGroupBox groupBoxReturn;
        private UltraCheckEditor chkAutomateContingDocGenReturn;
        private UltraCheckEditor chkAutomateCanInu;
        private UltraNumericEditor txtReceiveTimeout;
        private UltraLabel lblReceiveTimeout;
        private UltraGroupBox groupBoxNormal;
        private UltraGroupBox ultraGroupBox6;
        private UltraCheckEditor chkCalculateContingencyDate;
        private UltraTextEditor txtEventsJobKey;
        private UltraLabel lblEventsJobKey;
        private UltraTabPageControl ultraTabPageControl11;
        private UltraNumericEditor txtLotSizeEvents;
        private UltraNumericEditor txtTimeoutEvents;
        private UltraLabel ultraLabel30;
        private UltraLabel ultraLabel28;
        private UltraNumericEditor txtFileSizeEvents;
        private UltraLabel ultraLabel29;
        private UltraButton btnCTeFormContingency;
        private UltraTextEditor txtContingencyFormularyCTe;
        private UltraLabel lblCTeFormContingency;
        private UltraCheckEditor chkUseSVC;
        private UltraCheckEditor chkUseOffline;
        /// <summary>
        /// The two SVC radio buttons decide the contingency type that SaveForm stores (2 for
        /// rbSVCSP, otherwise 1). They also decide whether the EPEC contingency series group is
        /// shown.
        /// </summary>
        private RadioButton rbSVCRS;
        private RadioButton rbSVCSP;
        private UltraButton btnCleanSVC;
        private UltraButton btnSVC;
        private UltraTextEditor txtSVC;
        private UltraLabel lblSVC;
        private UltraGroupBox groupBoxSVC;
        private UltraCheckEditor chkAutomateContingencyDocumentsGenerationSendSVC;
        private UltraGroupBox groupBoxSVCReturn;
        private UltraCheckEditor chkAutomateContingencyDocumentsGenerationReturnSVC;
        private UltraCheckEditor chkAutomateCanInuCSV;
        private UltraNumericEditor txtSVCReceiveTimeout;
        private UltraLabel ultraLabel33;
        private UltraCheckEditor chkReuseSerieNDocSVC;
        private UltraCheckEditor chkAutomateNullifySVC;
        private UltraTextEditor txtB2bCopyDests;
        private UltraLabel ultraLabel34;
        private UltraTabPageControl ultraTabPageControl12;
        private UltraGroupBox grpContingencyADe;
        /// <summary>
        /// ADe contingency choice, stored as 1 for wait, 2 for reject and 3 for ignore. SaveForm
        /// and ApplyData both use this mapping.
        /// </summary>
        private RadioButton rbIgnoreADe;
        private RadioButton rbRejectDocuments;
        private RadioButton rbWaitADe;
        private UltraLabel lblADeToken;
        private UltraTextEditor txtADeToken;
        private UltraCheckEditor chkIntegrateADe;
        private UltraCheckEditor chkUseADe;
        private UltraTabPageControl ultraTabPageControl13;
        private UltraGroupBox ultraGroupBox5;
        private UltraCheckEditor chkDontIntegrateEventsCstats;
        private UltraCheckEditor chkIntegrateCancEventsAsCanc;
        private UltraCheckEditor chkSimplifiedHeader;
        private UltraGroupBox groupBoxEPEC;
        private UltraCheckEditor chkReuseSerieNDocEPEC;
        private UltraCheckEditor chkAutomateAlternativeDocumentGenEPEC;
        private UltraCheckEditor chkAutomateNullifyEPEC;
        private Panel pnlAutEnvScroll;
        private UltraCheckEditor chkPrintCCe;
        private UltraCheckEditor chkHandleResentDocumentAsReprint;
        private UltraCheckEditor chkUseEPEC;
        private UltraLabel ultraLabel26;
        private UltraCombo cmbEncodeCompactType;
        private UltraLabel ultraLabel16;
        private UltraCombo cmbEncodeType;
        private DataTable dtEncodeCompactType;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private UltraCheckEditor chkSendPdfB2bShortName;
        private Panel panel5;
        private Panel pnlADe;
        private UltraTabPageControl ultraTabPageControl14;
        private ToolStrip toolStrip2;
        private ToolStripButton btnAddAdditionalData;
        private ToolStripButton batnRemoveAdditionalData;
        private UltraGrid gridDadosAdic;
        /// <summary>
        /// Table behind gridDadosAdic. ApplyData disables that grid and its buttons, and nothing in
        /// this class fills the table.
        /// </summary>
        private DataTable tbDadosAdic;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private UltraCheckEditor chkHandleResentDocumentAsIntegration;
        private UltraCheckEditor chkSearchAutomaticallyB2BForCancel;
        private UltraCheckEditor chkIntegrateProc;
        private UltraButton btnRemotePrint;
        private Panel panel4;
        private UltraGroupBox ultraGroupBox7;
        private UltraNumericEditor txtConnectionOfflineTime;
        private UltraLabel ultraLabel36;
        private UltraNumericEditor txtReconsultInterval;
        private Label lblSegundos;
        private Label lblIntervalBetweenReconsults;
        private UltraButton btnPublishConfigs;
        private UltraButton btnPublishForms;
        private UltraCheckEditor chkAlwaysWaitReceptionTime;
        private UltraGroupBox ultraGroupBox12;
        private UltraCheckEditor chkIntegrateSubWhenAuthorizeOrForbidContingency;
        private UltraCheckEditor chkEnableSefazUnstableControl;
        private UltraCheckEditor chkUseDirectPrintConfigFromOutputConn;
        private UltraButton btnClearCancBodySubject;
        private UltraButton btnFindCancBodySubject;
        private UltraTextEditor txtB2BCancBodySubject;
        private UltraLabel ultraLabel37;
        private UltraGroupBox ultraGroupBoxCTe11;
        private UltraCheckEditor chkChangeHourOnDhEmi;
        private UltraCombo cmbNomenclature;
        private UltraLabel ultraLabel39;
        private DataTable dtNomenclature;
        private DataColumn dataColumn19;
        private DataColumn dataColumn20;
        private UltraTabPageControl ultraTabPageControl15;
        private UltraCheckEditor chkIntegrateCodeBarFsda;
        private UltraCheckEditor chkValidateSchemasBeforeSend;
        private UltraCheckEditor chkAutomateIfOnlySvcIsActive;
        private UltraNumericEditor txtResendInterval;
        private Label lblSegundosResends;
        private Label lblIntervalBetweenResends;
        private UltraCheckEditor chkRemoveSpecialAndAccentedCharacters;
        private UltraCheckEditor chkCreateUserForRem;
        private UltraTabPageControl ultraTabPageControl16;
        private Panel panel6;
        private UltraCheckEditor chkCreateUserForDest;
        private UltraCheckEditor chkCreateUserForReceb;
        private UltraCheckEditor chkCreateUserForExped;
        private UltraCheckEditor chkUseB2BLegacyDefaultName;
        private UltraButton btnSelecJobCertificate;
        private UltraTextEditor txtCertificateName;
        private Panel panel7;
        private UltraGroupBox ultraGroupBox10;
        private UltraTextEditor txtLogoName;
        private UltraButton btnClearLogo;
        private UltraButton btnSelectLogo;
        private UltraLabel ultraLabel38;
        private UltraGroupBox ultraGroupBox11;
        private UltraTextEditor txtInfCteComplxObsLineBreakerCharacters;
        private UltraLabel ultraLabel40;
        private UltraCheckEditor chkUseFSDA;
        private UltraLabel lbContingencyTypeCTe;
        private UltraCheckEditor chkSearchAutomaticallyB2BForCCe;
        private UltraCheckEditor chkAddValueQRCode;
        private UltraCheckEditor chkAddvICMSSTOnEPEC;
        private UltraCheckEditor chkSendDeliveryReceiptImageByB2B;
        private UltraCheckEditor chkValidateUFBeforeSend;
        private UltraCheckEditor chkSearchColdDoc;
        private UltraTabPageControl ultraTabPageControl17;
        private Panel panel8;
        private GroupBox groupBox2;
        private UltraLabel ultraLabel41;
        private UltraTextEditor txtClientSecret;
        private UltraLabel ultraLabel42;
        private UltraTextEditor txtClientId;
        private UltraCheckEditor chkAnaliseDeDados;
        private UltraButton btnCTeFormContingencyLandscape;
        private UltraButton btnCTeFormLandscape;
        private UltraTextEditor txtContingencyFormularyCTeLandscape;
        private UltraLabel lblCTeFormContingencyLandscape;
        private UltraTextEditor txtFormularyCTeLandscape;
        private UltraLabel lblCTeFormLandscape;
        /// <summary>
        /// Orientation radios. They decide which contingency form the two contingency validators
        /// require: portrait-only requires the portrait one, landscape-only requires the landscape
        /// one, and portrait-landscape requires neither.
        /// </summary>
        private RadioButton rbPortraitLandscape;
        private RadioButton rbLandscape;
        private RadioButton rbPortrait;
        private UltraTextEditor txtXObsPrintBreaker;
        private UltraLabel lbXObsLandscape;
        private UltraGroupBox grpEpecContingencySeries;
        /// <summary>
        /// EPEC contingency series text. GetData loads it from the job, AcceptButton_Click checks
        /// or fills it when rbSVCSP is checked, and SaveForm stores it trimmed.
        /// </summary>
        private UltraTextEditor txtEpecContingencySeries;
        private UltraLabel ultraLabel90;
        private PictureBox picOfflineInfo;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the injected services and the job, then prepares the controls. It does not load
        /// the job's values; ApplyData and GetData do that.
        /// </summary>
        public CTeJobDialog(ITorrelioJobService service, TorrelioJobVO job, IPrinterService servicePrinter, 
                            IEmailService emailService, IFormularyService serviceFormulary, IOutputConnectionService outputConnectionService, 
                            FormControl fControl, IDatacenterService datacenterService, IColdService coldService, IExportFileFormatService exportFileFormatService)
        {
            // Must run first: every later line, fillCert included, works on controls this call
            // creates.
            InitializeComponent();
            _service = service;
            _job = job;
            _servicePrinter = servicePrinter;
            _emailService = emailService;
            _serviceFormulary = serviceFormulary;
            _outputConnectionService = outputConnectionService;
            _formControl = fControl;
            _datacenterService = datacenterService;
            _coldService = coldService;
            _exportFileFormatService = exportFileFormatService;

            // Reparenting the label onto rbSVCRS positions it relative to that radio button, and
            // the transparent back color lets the button show through behind it.
            this.lbContingencyTypeCTe.Parent = rbSVCRS;
            this.lbContingencyTypeCTe.BackColor = System.Drawing.Color.Transparent;

            FillTabControlAutomaticFields();
            // Runs only after _outputConnectionService has been assigned above, because fillCert
            // queries it.
            this.fillCert();
            // The id, name and both job key fields are shown only for a stored job (non-null with
            // idJob > 0), so a new job opens with them hidden.
            this.txtId.Visible = txtName.Visible = lblJobKey.Visible = txtJobKey.Visible = lblEventsJobKey.Visible = txtEventsJobKey.Visible = (job != null && job.idJob > 0);                                  
       
            InicializeOffLineInfoToolTip();
        }
        #endregion

        #region Methods

        #region FillTabControl
        /// <summary>
        /// Binds both grids to their designer tables, so rows that ApplyData puts into
        /// tbAutomaticFields show up in automaticFieldsGrid and SaveForm can read them back from
        /// the grid.
        /// </summary>
        private void FillTabControlAutomaticFields()
        {
            var sourceAuxAutomaticFields = this.tbAutomaticFields;
            var sourceAuxDadosAdic = this.tbDadosAdic;
            this.automaticFieldsGrid.DataSource = sourceAuxAutomaticFields;
            this.gridDadosAdic.DataSource = sourceAuxDadosAdic;
        }

        /// <summary>
        /// Rebuilds the certificate list from scratch. Clearing first keeps repeated calls from
        /// duplicating rows. The first row always has an empty id and a label saying the job
        /// certificate is not used. Then comes one row per certificate that the output connection
        /// service returns for an empty filter. A null result leaves only that first row.
        /// </summary>
        public void fillCert()
        {
            dtCertificate.Rows.Clear();

            dtCertificate.Rows.Add(new object[] { "", "Não utilizar certificado do Job" });

            // An empty filter object with a null second argument is the query sent for the
            // certificate list.
            var tmpserv = _outputConnectionService.GetCertificateByFilter(new eForms.VO.Connection.OutputConnection.OutputCertificateVO(), null);
            if (tmpserv != null)
            {
                foreach (var item in tmpserv)
                {
                    dtCertificate.Rows.Add(new object[] { item.id, item.descricao });
                }
            }
        }

        #endregion

        #region ConfirmeCehange
        /// <summary>
        /// Always returns true without checking anything.
        /// </summary>
        private bool ConfirmedFormChanges()
        {
            return true;
        }
        #endregion

        #region SaveForm
        /// <summary>
        /// Saves the dialog's state onto _job. It first validates the embedded form control, and
        /// returns false with nothing written when that fails or when the user answers No.
        /// Otherwise it saves the form control, copies every control value onto the job, persists
        /// it and returns the service's result. The Convert calls turn a null editor value into 0
        /// or false. The ToString calls on the name and PJL values expect a non-null value.
        /// </summary>
        private bool SaveForm()
        {
            bool saveOk = false;
            // Set for the whole save so that OnClosing would ask ConfirmQuit if the form closes
            // during it. Reset at the end on every path that returns.
            _confirmFormClosing = true;
            if (_formControl.ValidateChildren())
            {

                if (MessageBox.Show("Deseja realmente alterar as configurações do job?", "Alterar Configurações", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // Saved before any job field is written, so the form control's changes persist
                    // even if a later step fails.
                    _formControl.Save();

                    _job.jobName = txtName.Value.ToString();


                    // Convert.ToInt32 rounds a decimal editor value to the nearest integer, so
                    // 12.6 is stored as 13.
                    _job.lotSize = Convert.ToInt32(txtLotSize.Value);

                    ((TorrelioCteJobVO)_job).FileSize = Convert.ToInt32(txtFileSize.Value);

                    ((TorrelioCteJobVO)_job).ETimeOut = Convert.ToInt32(txtETimeOut.Value);

                    ((TorrelioCteJobVO)_job).SimplifiedHeader = Convert.ToBoolean(chkSimplifiedHeader.Value);

                    _job.ignoreFirstMedicalLine = Convert.ToBoolean(chkIgnoreFirstMedicalLine.Value);
                    
                    // omissionXml is kept only when the clearable fields group is visible, grouped
                    // is checked and the text is not empty; any other combination stores null. For
                    // example, " a,b " with grouped checked is stored as "a,b", and the same text
                    // with grouped unchecked is stored as null. ApplyData makes the group visible
                    // and checks grouped exactly when omissionXml is non-empty.
                    _job.omissionXml = (grpClearableFields.Visible && Convert.ToBoolean(chkGrouped.Value) && !String.IsNullOrEmpty(txtClearableFields.Text)) ? txtClearableFields.Text.Trim() : null;

                    // A null editor value stores null rather than an empty string.
                    _job.formatadorXml = (txtFormatFields.Value != null) ? txtFormatFields.Text : null;


                    _job.PjlHeaderData = txtPJLHeader.Value.ToString();
                    _job.PjlFooterData = txtPJLFooter.Value.ToString();
                    ((TorrelioCteJobVO)_job).PjlHeaderCTe = txtPJLHeaderCTe.Value.ToString();
                    ((TorrelioCteJobVO)_job).PjlFooterCTe = txtPJLFooterCTe.Value.ToString();


                    _job.automaticFieldsXml = (txtFormatFields.Value != null) ? txtFormatFields.Text : null;

                    _job.dll = txtDll.Text;
                    // Combo values are stored as integers, so a combo with no selection (null
                    // value) is stored as 0.
                    _job.EncodeType = Convert.ToInt32(cmbEncodeType.Value);
                    _job.EncodeCompressType = Convert.ToInt32(cmbEncodeCompactType.Value);

                    ((TorrelioCteJobVO)_job).FileIntegration = txtIntegration.Text;
                    ((TorrelioCteJobVO)_job).FormularyCTe = _formularyCTe;
                    ((TorrelioCteJobVO)_job).ContingencyFormularyCTe = _contingencyFormularyCTe;
                    ((TorrelioCteJobVO)_job).FormularyCTeLandscape = _formularyCTeLandscape;
                    ((TorrelioCteJobVO)_job).ContingencyFormularyCTeLandscape = _contingencyFormularyCTeLandscape;

                    _job.printLandscape = rbLandscape.Checked;
                    _job.printPortraitLandscape = rbPortraitLandscape.Checked;

                    // 0 means no printer. ApplyData skips the printer lookup for 0, so the two
                    // sides agree.
                    _job.printOption = _printer == null ? 0 : _printer.id;
                    _job.printContingencyOption = _printerContingency == null ? 0 : _printerContingency.id;

                    ((TorrelioCteJobVO)_job).ValidateDocumentsBeforeSend = Convert.ToBoolean(chkValidateDocuments.Value);
                    _job.UseOnlyFormsOutput = Convert.ToBoolean(chkUseOnlyFormsOutput.Value);
                    // The checkbox value is stored as an integer, so checked becomes 1 and
                    // unchecked becomes 0.
                    _job.accessKeyChange = Convert.ToInt32(chkIgnoreAccessKeyChanges.Value);


                    ((TorrelioCteJobVO)_job).ContingencyType = Convert.ToInt32(rbSVCSP.Checked? 2 : 1);
                    

                    ((TorrelioCteJobVO)_job).SendTimeout = Convert.ToInt32(txtSendTimeout.Value);
                    ((TorrelioCteJobVO)_job).ReturnReceiptTimeout = Convert.ToInt32(txtReceiveTimeout.Value);
                    ((TorrelioCteJobVO)_job).ReconsultInterval = Convert.ToInt32(txtReconsultInterval.Value);
                    ((TorrelioCteJobVO)_job).IgnoreAccessKeyChanges = Convert.ToBoolean(chkIgnoreAccessKeyChanges.Value);
                    
                       

                    ((TorrelioCteJobVO)_job).UseOffline = Convert.ToBoolean(chkUseOffline.Value);
                    ((TorrelioCteJobVO)_job).UseFSDA = Convert.ToBoolean(chkUseFSDA.Value);
                    ((TorrelioCteJobVO)_job).SequentialPrint = Convert.ToBoolean(chkSequentialPrint.Value);
                    ((TorrelioCteJobVO)_job).ConnectionOfflineTime = Convert.ToInt32(txtConnectionOfflineTime.Value);
                   
                    _job.fileName = txtFileFinalTag.Text;
                    ((TorrelioCteJobVO)_job).FinalTag = txtFinalTag.Text;
                    ((TorrelioCteJobVO)_job).InitialTag = txtInitialTag.Text;
                    ((TorrelioCteJobVO)_job).TotalPrint = Convert.ToInt32(txtNPrint.Value);
                    
                    ((TorrelioCteJobVO)_job).UseSVC = Convert.ToBoolean(chkUseSVC.Value);
                    ((TorrelioCteJobVO)_job).UseEPEC = Convert.ToBoolean(chkUseEPEC.Value);
                    ((TorrelioCteJobVO)_job).AutomateNullifyNormal = Convert.ToBoolean(chkAutomateNullify.Value);
                    ((TorrelioCteJobVO)_job).AutomateNullifySVC = Convert.ToBoolean(chkAutomateNullifySVC.Value);
                    ((TorrelioCteJobVO)_job).AutomateNullifyEPEC = Convert.ToBoolean(chkAutomateNullifyEPEC.Value);
                    ((TorrelioCteJobVO)_job).ReuseSerieAndNDocNormal = Convert.ToBoolean(chkReuseSerieNDoc.Value);
                    ((TorrelioCteJobVO)_job).ReuseSerieNDocEPEC = Convert.ToBoolean(chkReuseSerieNDocEPEC.Value);
                    ((TorrelioCteJobVO)_job).ReuseSerieAndNDocSVC = Convert.ToBoolean(chkReuseSerieNDocSVC.Value);
                    ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationSend = Convert.ToBoolean(chkAutomateContingDocGenSend.Value);
                    ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationSendSVC = Convert.ToBoolean(chkAutomateContingencyDocumentsGenerationSendSVC.Value);
                    ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationReturn = Convert.ToBoolean(chkAutomateContingDocGenReturn.Value);
                    ((TorrelioCteJobVO)_job).AutomateAlternativeContingencyDocumentsGeneration = Convert.ToBoolean(chkAutomateAlternativeDocumentGenEPEC.Value);
                    ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationReturnSVC = Convert.ToBoolean(chkAutomateContingencyDocumentsGenerationReturnSVC.Value);
                    ((TorrelioCteJobVO)_job).AutomateCanInu = Convert.ToBoolean(chkAutomateCanInu.Value);

                    ((TorrelioCteJobVO)_job).AutomateCanInuSVC = Convert.ToBoolean(chkAutomateCanInuCSV.Value);
                    ((TorrelioCteJobVO)_job).NotPrintDetVag = Convert.ToBoolean(chkNotPrintDetVag.Value);
                    ((TorrelioCteJobVO)_job).HideRemDocuments = Convert.ToBoolean(chkHideRemDocuments.Value);
                    ((TorrelioCteJobVO)_job).SendPDFWithXML = Convert.ToBoolean(chkSendPDFWithXML.Value);
                    ((TorrelioCteJobVO)_job).SendOtherDocumentsWithPDF = Convert.ToBoolean(chkSendOtherDocumentsWithDacte.Value);

                    _job.textBreak = txtXObsPrintBreaker.Text;

                    _job.email = txtB2BEmail.Text;
                    _job.bodySubject = txtB2BBodySubject.Text;

                    _job.clientID = txtClientId.Text;
                    _job.clientSecret = txtClientSecret.Text;

                    ((TorrelioCteJobVO)_job).GenerateErrorIntegration = Convert.ToBoolean(chkGenerateErrorIntegration.Value);
                    ((TorrelioCteJobVO)_job).GenerateErrorIntegrationOnSchemaFail = Convert.ToBoolean(this.chkGenerateErrorIntegrationOnSchemaFail.Value);

                    // A new container is built on every save, replacing the job's earlier one.
                    // Together with the loop below, rows removed from the grid are dropped from
                    // the saved job.
                    _job.DadosAdicionais = new eForms.VO.Job.dadosAdicionaisVO()
                    {
                        automaticFields = new List<eForms.VO.Connection.SchemaDefault.AutomaticFieldVO>()
                    };


                    _job.eventsLotSize = Convert.ToInt32(txtLotSizeEvents.Value);

                    _job.eventsFileSize = Convert.ToInt32(txtFileSizeEvents.Value);

                    _job.eventsETimeOut = Convert.ToInt32(txtTimeoutEvents.Value);


                    // A blank events key falls back to the main job key. With an empty events box
                    // and job key "K1", EventsJobKey becomes "K1".
                    if (string.IsNullOrEmpty(txtEventsJobKey.Text))
                    {
                        ((TorrelioCteJobVO)_job).EventsJobKey = txtJobKey.Text;
                    }
                    else
                    {
                        ((TorrelioCteJobVO)_job).EventsJobKey = txtEventsJobKey.Text;
                    }


                    // Each grid row becomes one automatic field. The cell keys "dcName" and
                    // "dcValue" must match the column names of the bound table.
                    foreach (UltraGridRow item in automaticFieldsGrid.Rows)
                    {
                        _job.DadosAdicionais.automaticFields.Add(new eForms.VO.Connection.SchemaDefault.AutomaticFieldVO()
                        {
                            Name = item.Cells["dcName"].Value.ToString(),
                            Value = item.Cells["dcValue"].Value.ToString()
                        });
                    }

                    _job.outputName = txtInputConn.Text;


                    ((TorrelioCteJobVO)_job).UseB2BLegacyDefaultName = Convert.ToBoolean(chkUseB2BLegacyDefaultName.Value);
                    ((TorrelioCteJobVO)_job).SendPdfB2bShortName = Convert.ToBoolean(chkSendPdfB2bShortName.Value);
                    ((TorrelioCteJobVO)_job).HandleResentDocumentAsReprint = Convert.ToBoolean(chkHandleResentDocumentAsReprint.Value);
                    ((TorrelioCteJobVO)_job).CalculateContingencyDate = Convert.ToBoolean(chkCalculateContingencyDate.Value);
                    // A job without a selected certificate stores 0 as its destination certificate
                    // id.
                    _job.certificadoDestinoId = _certificate == null ? 0 : _certificate.CertificadoId;
                    _job.certificadosDestinos = txtCertificatesDests.Text;

                    ((TorrelioCteJobVO)_job).IgnoreAccessKeyChanges = Convert.ToBoolean(chkIgnoreAccessKeyChanges.Value);
                    ((TorrelioCteJobVO)_job).SendB2BOneToOne = Convert.ToBoolean(this.chkSendB2BOneToOne.Value);
                    _job.useDefaultNameFromJobForDhEmi = Convert.ToInt32(this.chkChangeHourOnDhEmi.Value);
                    // The unboxing cast keeps a null combo value as null, but throws
                    // InvalidCastException if the combo holds a boxed value of any type other than
                    // Int32.
                    _job.nomenclatureType = (Int32?)cmbNomenclature.Value;

                    // This and the other constant assignments below overwrite these job settings
                    // with fixed values on every save, whatever the job held before.
                    _job.errorIntegrationDir = null;

                    ((TorrelioCteJobVO)_job).ADeToken = Convert.ToInt32(chkUseADe.Value) > 0 ? txtADeToken.Text : "";
                    ((TorrelioCteJobVO)_job).UseADe = Convert.ToBoolean(chkUseADe.Value);
                    ((TorrelioCteJobVO)_job).GenerateADeIntegration = Convert.ToBoolean(chkIntegrateADe.Value);
                    // The first checked radio wins: wait gives 1, reject gives 2, and anything
                    // else (ignore checked, or none) gives 3.
                    _job.contingencyIntegrationAuthorizationTimeADe = rbWaitADe.Checked ? 1 : rbRejectDocuments.Checked ? 2 : 3;

                    _job.hideMessages = false;

                    _job.DontIntegrateEventsCstats = Convert.ToBoolean(chkDontIntegrateEventsCstats.Value);
                    ((TorrelioCteJobVO)_job).IntegrateCancEventsAsCanc = Convert.ToBoolean(chkIntegrateCancEventsAsCanc.Value);
                    _job.integrateLogo = false;
                    ((TorrelioCteJobVO)_job).IntegrateCodeBarFsda = Convert.ToBoolean(chkIntegrateCodeBarFsda.Value);
                    ((TorrelioCteJobVO)_job).ValidateSchemasDocumentsBeforeSend = Convert.ToBoolean(chkValidateSchemasBeforeSend.Value);
                    _job.automaticallyUseSVC = Convert.ToBoolean(chkAutomateIfOnlySvcIsActive.Value);

                    ((TorrelioCteJobVO)_job).AlwaysWaitReceptionTime = Convert.ToBoolean(this.chkAlwaysWaitReceptionTime.Value);
                    ((TorrelioCteJobVO)_job).ResendInterval = Convert.ToInt32(txtResendInterval.Value);

                    _job.RemoveSpecialAndAccentedCharacters = Convert.ToBoolean(this.chkRemoveSpecialAndAccentedCharacters.Value);
                    ((TorrelioCteJobVO)_job).IntegrateProc = Convert.ToBoolean(this.chkIntegrateProc.Value);

                    ((TorrelioCteJobVO)_job).CreateUserForRem = Convert.ToBoolean(this.chkCreateUserForRem.Value);
                    ((TorrelioCteJobVO)_job).CreateUserForDest = Convert.ToBoolean(this.chkCreateUserForDest.Value);
                    ((TorrelioCteJobVO)_job).CreateUserForReceb = Convert.ToBoolean(this.chkCreateUserForReceb.Value);
                    ((TorrelioCteJobVO)_job).CreateUserForExped = Convert.ToBoolean(this.chkCreateUserForExped.Value);
                    _job.logoName = this.txtLogoName.Text;
                    _job.ufOptionsActivated = false;

                    ((TorrelioCteJobVO)_job).SearchAutomaticallyB2BForCancel = Convert.ToBoolean(chkSearchAutomaticallyB2BForCancel.Value);
                    ((TorrelioCteJobVO)_job).SearchAutomaticallyB2BForCCe = Convert.ToBoolean(chkSearchAutomaticallyB2BForCCe.Value);
                    _job.windowsCheckUpdatesInterval = 0;

                    ((TorrelioCteJobVO)_job).ValidateUFBeforeSend = Convert.ToBoolean(chkValidateUFBeforeSend.Value);
                    ((TorrelioCteJobVO)_job).SearchColdDoc = Convert.ToBoolean(chkSearchColdDoc.Value);

                    ((TorrelioCteJobVO)_job).UseDirectPrintConfigFromOutputConn = Convert.ToBoolean(this.chkUseDirectPrintConfigFromOutputConn.Checked);

                    ((TorrelioCteJobVO)_job).SendDeliveryReceiptImageByB2B = Convert.ToBoolean(this.chkSendDeliveryReceiptImageByB2B.Value);
                    ((TorrelioCteJobVO)_job).EnableSefazUnstableControl = Convert.ToInt32(this.chkEnableSefazUnstableControl.Value);

                    _job.createDeliveryReceiptImageWhenMdfeOrDacteSentByEmailSupport = false;
                    _job.automateDacteInAccordanceWithCte = false;
                    _job.printFewNDocContingencyDocs = false;

                    ((TorrelioCteJobVO)_job).IntegrateSubWhenAuthorizeOrForbidContingency = Convert.ToBoolean(this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Value);
                    _job.TORRELIOSpaceDataAnalysis = Convert.ToBoolean(this.chkAnaliseDeDados.Value);

                    ((TorrelioCteJobVO)_job).InfCteComplxObsPrintBreaker = txtXObsPrintBreaker.Text;

                    _job.integrateLogoURLType = 0;
                    _job.useServerLogo = false;

                    ((TorrelioCteJobVO)_job).EpecContingencySeries = txtEpecContingencySeries.Text.Trim();
                    ((TorrelioCteJobVO)_job).InfCteComplxObsLineBreakerCharacters = txtInfCteComplxObsLineBreakerCharacters.Text.Trim();

                    ((TorrelioCteJobVO)_job).AddQRCodeValue = Convert.ToBoolean(chkAddValueQRCode.Value);
                    ((TorrelioCteJobVO)_job).AddvICMSSTOnEPEC = Convert.ToBoolean(chkAddvICMSSTOnEPEC.Value);
                    // Persists the same object that was just filled. The service's return value
                    // becomes this method's result.
                    saveOk = _service.InsertOrUpdateTorrelioJob(_job);

                    if(saveOk)
                    {
                        // Raised only after a successful save, so a failed save leaves the
                        // service's updated flag as it was.
                        _service.ConfigurationUpdated = true;
                    }

                    
                }
                else
                {
                    saveOk = false;
                }
            }
            else
            {
                saveOk = false;
            }


            // Cleared so that later closes outside a save do not ask ConfirmQuit.
            _confirmFormClosing = false;

            return saveOk;
        }
        #endregion

        #region Gets
        
        /// <summary>
        /// Checks the portrait form. An empty path or the "(Nenhum definido)" placeholder fails.
        /// Otherwise, if no form object is held yet, the path is looked up by edit path and fails
        /// when nothing is found. An object already held is accepted without looking at the text
        /// again. The label turns red on failure. On success it turns black and the first tab is
        /// selected. Returns true when valid.
        /// </summary>
        private bool ValidateFormularyCTe()
        {
            var hasValidationError = false;

            if (
                txtFormularyCTe.Text == "" || 
                txtFormularyCTe.Text == "(Nenhum definido)")
            {
                hasValidationError = true;
            }
            else if (_formularyCTe == null) // Caso seja validado por outra tab e necessitar retornar para esse topico apenas confere se não está nulo
            {
                // A null lookup result stays null through the cast, while a result of another form
                // type would throw InvalidCastException.
                _formularyCTe = (FormularyCTe)_serviceFormulary.GetFormularyByEditPath(txtFormularyCTe.Text);
                hasValidationError = _formularyCTe == null;
            }

            if (hasValidationError)
            {
                lblCTeForm.Appearance.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblCTeForm.Appearance.ForeColor = System.Drawing.Color.Black;
                // Each of the four validators selects the first tab when it passes, so after
                // AcceptButton_Click runs them the first tab is shown unless a later step switches
                // tabs.
                tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[0];
            }

            return !hasValidationError;
        }
        
        /// <summary>
        /// Same rules as ValidateFormularyCTe, applied to the landscape form. It has no orientation
        /// bypass, so an empty or placeholder landscape path fails under every orientation.
        /// </summary>
        private bool ValidateFormularyCTeLandscape()
        {
            var hasValidationError = false;

            if (
                txtFormularyCTeLandscape.Text == "" || 
                txtFormularyCTeLandscape.Text == "(Nenhum definido)")
            {
                hasValidationError = true;
            }
            else if (_formularyCTeLandscape == null) // Caso seja validado por outra tab e necessitar retornar para esse topico apenas confere se não está nulo
            {
                _formularyCTeLandscape = (FormularyCTe)_serviceFormulary.GetFormularyByEditPath(txtFormularyCTeLandscape.Text);
                hasValidationError = _formularyCTeLandscape == null;
            }

            if (hasValidationError)
            {
                lblCTeFormLandscape.Appearance.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblCTeFormLandscape.Appearance.ForeColor = System.Drawing.Color.Black;
                tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[0];
            }

            return !hasValidationError;
        }

        /// <summary>
        /// Checks the portrait contingency form, but only for portrait-only orientation or when no
        /// orientation radio is checked. For example, with rbLandscape checked this returns true at
        /// once, with a black label, and only the landscape contingency validator looks at its
        /// path. Otherwise the rules are those of ValidateFormularyCTe.
        /// </summary>
        private bool ValidateContingencyFormularyCTe()
        {
            var hasValidationError = false;

            // Se no Portrait/Landscape estiver selecionado
            // o Landscape ou o formulario de cte normal, sem ser o de contingência
            // Retornar true para apenas o normal ser necessário
            if (
                this.rbPortraitLandscape.Checked ||
                this.rbLandscape.Checked)
            {
                // Para a tab para poder clicar no outro componente
                tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[0];


                // The label is reset to black because an earlier failed run under another
                // orientation may have left it red.
                lblCTeFormContingency.Appearance.ForeColor = System.Drawing.Color.Black;
                return true;
            }


            if (
                txtContingencyFormularyCTe.Text == "" || 
                txtContingencyFormularyCTe.Text == "(Nenhum definido)")
            {
                hasValidationError = true;
            }
            else if (_contingencyFormularyCTe == null) // Caso seja validado por outra tab e necessitar retornar para esse topico apenas confere se não está nulo
            {
                _contingencyFormularyCTe = (FormularyCTe)_serviceFormulary.GetFormularyByEditPath(txtContingencyFormularyCTe.Text);
                hasValidationError = _contingencyFormularyCTe == null;
            }

            if (hasValidationError)
            {
                lblCTeFormContingency.Appearance.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblCTeFormContingency.Appearance.ForeColor = System.Drawing.Color.Black;
                tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[0];
            }

            return !hasValidationError;
        }

        /// <summary>
        /// Mirror of ValidateContingencyFormularyCTe for the landscape contingency form. It is
        /// skipped for portrait-landscape or portrait, so it requires a form only under
        /// landscape-only or when no orientation radio is checked.
        /// </summary>
        private bool ValidateContingencyFormularyCTeLandscape()
        {
            var hasValidationError = false;

            // Se no Portrait/Landscape estiver selecionado
            // o Landscape ou o formulario de cte normal, sem ser o de contingência
            // Retornar true para apenas o normal ser necessário
            if (
                this.rbPortraitLandscape.Checked ||
                this.rbPortrait.Checked)
            {
                // Para a tab para poder clicar no outro componente
                tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[0];

                lblCTeFormContingencyLandscape.Appearance.ForeColor = System.Drawing.Color.Black;
                return true;
            }

            if (
                txtContingencyFormularyCTeLandscape.Text == "" ||
                txtContingencyFormularyCTeLandscape.Text == "(Nenhum definido)")
            {
                hasValidationError = true;
            }
            else if (_contingencyFormularyCTeLandscape == null) // Caso seja validado por outra tab e necessitar retornar para esse topico apenas confere se não está nulo
            {
                _contingencyFormularyCTeLandscape = (FormularyCTe)_serviceFormulary.GetFormularyByEditPath(txtContingencyFormularyCTeLandscape.Text);
                hasValidationError = _contingencyFormularyCTeLandscape == null;
            }

            if (hasValidationError)
            {
                lblCTeFormContingencyLandscape.Appearance.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblCTeFormContingencyLandscape.Appearance.ForeColor = System.Drawing.Color.Black;
                tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[0];
            }



            return !hasValidationError;
        }

        #endregion

        #region GetData
        /// <summary>
        /// Hands each selectable text box to the cold service together with a service getter and a
        /// key. These keys ("b2bEmail", "dll", "clientId" and so on) are the same strings ApplyData
        /// passes to CheckComboBoxItemList for the same boxes. GetData also loads the EPEC
        /// contingency series, which ApplyData does not set.
        /// </summary>
        private void GetData()
        {
            this._coldService.SetComboTypeBox(txtB2BEmail, this._emailService.GetEmailData, "b2bEmail", _datacenterService);
            this._coldService.SetComboTypeBox(txtB2BBodySubject, this._service.GetB2BBodySubject, "b2bBodySubject", _datacenterService);
            this._coldService.SetComboTypeBox(txtClearableFields, this._service.GetClearableFields, "clearableFields", _datacenterService);
            this._coldService.SetComboTypeBox(txtFormatFields, this._service.GetTemplateFields, "templateFields", _datacenterService);
            this._coldService.SetComboTypeFile(txtDll, this._service.GetCTeDll, "dll", _datacenterService);
            this._coldService.SetComboTypeFile(txtIntegration, _service.GetCTeIntegrationDll, "IntegrationDLL", _datacenterService);
            this._coldService.SetComboTypeBox(txtClientId, this._outputConnectionService.GetRestClientIDList, "clientId", _datacenterService);
           
            this._coldService.SetComboTypeBox(txtClientSecret, this._outputConnectionService.GetRestClientSecretList, "clientSecret", _datacenterService);

            // The series text is loaded here, not in ApplyData, so the AcceptButton_Click check on
            // it depends on this method having run.
            txtEpecContingencySeries.Text = ((TorrelioCteJobVO)_job).EpecContingencySeries;
            
            // The series group is visible whenever either SVC radio is checked.
            this.grpEpecContingencySeries.Visible = this.rbSVCRS.Checked || this.rbSVCSP.Checked;
        }
        #endregion

        #region ApplyData
        /// <summary>
        /// Copies the job into the controls: automatic field rows for a stored job, plain settings,
        /// form paths, printers and the output connection tree. It then selects the first tab for a
        /// stored job. The section after the first block uses _job without a null check, so a job
        /// must be present.
        /// </summary>
        private void ApplyData()
        {
            #region Edit Job
            // Automatic field rows are loaded only for a stored job (id > 0); a new job keeps
            // whatever rows the table already has.
            if (_job != null)
            {
                if (_job.id > 0)
                {
                    #region "AUTOMATICFIELDS"
                    // A scratch table with Name and Value columns collects the job's fields before
                    // they are copied into the bound table.
                    var dtAuxAutomaticFields = new DataTable("AUTOMATICFIELDS");
                    dtAuxAutomaticFields.Columns.Add(new DataColumn("Name", typeof(string)));
                    dtAuxAutomaticFields.Columns.Add(new DataColumn("Value", typeof(string)));
                    var automaticFieldsObj = _job.DadosAdicionais.automaticFields;
                    foreach (var obj in automaticFieldsObj)
                    {
                        var drP = dtAuxAutomaticFields.NewRow();
                        drP["Name"] = obj.Name;
                        drP["Value"] = obj.Value;
                        dtAuxAutomaticFields.Rows.Add(drP);
                    }

                    // Marks the scratch rows as unchanged before they are copied.
                    dtAuxAutomaticFields.AcceptChanges();
                    // The loaded rows are copied into tbAutomaticFields, in place of the rows it
                    // held: the grid is bound to that table, and SaveForm rebuilds the list from
                    // the grid's rows.
                    tbAutomaticFields.Rows.Clear();
                    // ItemArray copies by position, so the bound table's first two columns receive
                    // Name and Value in that order.
                    foreach (DataRow drAutomaticField in dtAuxAutomaticFields.Rows)
                        tbAutomaticFields.Rows.Add(drAutomaticField.ItemArray);
                    // The bound table starts with no pending row changes after loading.
                    tbAutomaticFields.AcceptChanges();
                    #endregion
                }
            }
            #endregion

            #region Fill Data
            #region Job Information
            this.txtName.Value = _job.jobName;
            this.txtId.Value = _job.id;
            this.txtLotSize.Value = _job.lotSize;
            this.txtFileSize.Value = ((TorrelioCteJobVO)_job).FileSize;
            this.txtETimeOut.Value = ((TorrelioCteJobVO)_job).ETimeOut;
            this.chkSimplifiedHeader.Value = ((TorrelioCteJobVO)_job).SimplifiedHeader;
            this.chkIgnoreFirstMedicalLine.Value = _job.ignoreFirstMedicalLine;
                        
            // The additional data grid and both its buttons are disabled, so that grid cannot be
            // edited in this dialog.
            this.btnAddAdditionalData.Enabled = false;
            this.batnRemoveAdditionalData.Enabled = false;
            this.gridDadosAdic.Enabled = false;


            // grouped is checked exactly when omissionXml is non-empty. The group is always made
            // visible, which SaveForm's omission rule needs before it will keep the text.
            this.chkGrouped.Value = !string.IsNullOrEmpty(_job.omissionXml);
            this.grpClearableFields.Visible = true;
            this.txtClearableFields.Text = _job.omissionXml == null ? null : _job.omissionXml.Trim();

            this.txtFormatFields.Text = _job.automaticFieldsXml;

            this.txtPJLHeader.Value = _job.PjlHeaderData;
            this.txtPJLFooter.Value = _job.PjlFooterData;
            this.txtPJLHeaderCTe.Value = ((TorrelioCteJobVO)_job).PjlHeaderCTe;
            this.txtPJLFooterCTe.Value = ((TorrelioCteJobVO)_job).PjlFooterCTe;

            this.txtDll.Text = _job.dll;
            this.cmbEncodeType.Value = _job.EncodeType;
            this.cmbEncodeCompactType.Value = _job.EncodeCompressType;
            this.txtIntegration.Text = ((TorrelioCteJobVO)_job).FileIntegration;
            
            // Only two orientation radios are set from the job. When both flags are false, neither
            // is checked here and the orientation radios keep their current state.
            this.rbLandscape.Checked = _job.printLandscape;
            this.rbPortraitLandscape.Checked = _job.printPortraitLandscape;

            this.chkValidateDocuments.Value = ((TorrelioCteJobVO)_job).ValidateDocumentsBeforeSend;
            this.chkUseOnlyFormsOutput.Value = _job.UseOnlyFormsOutput;
            this.chkIgnoreAccessKeyChanges.Value = _job.accessKeyChange;

            // Reads Length directly, so EpecContingencySeries must not be null. Stored type 1 with
            // an empty series selects rbSVCSP. Type 1 with "1,2,3", or any type 2 job, leaves the
            // SVC radios unchanged here.
            if(((TorrelioCteJobVO)_job).EpecContingencySeries.Length == 0 && ((TorrelioCteJobVO)_job).ContingencyType < 2)
            {
                this.rbSVCSP.Checked = true;
            }

            this.txtSendTimeout.Value = ((TorrelioCteJobVO)_job).SendTimeout;
            this.txtReceiveTimeout.Value = ((TorrelioCteJobVO)_job).ReturnReceiptTimeout;
            this.txtReconsultInterval.Value = ((TorrelioCteJobVO)_job).ReconsultInterval;
            this.chkIgnoreAccessKeyChanges.Value = ((TorrelioCteJobVO)_job).IgnoreAccessKeyChanges;

            this.chkUseOffline.Value = ((TorrelioCteJobVO)_job).UseOffline;
            this.chkUseFSDA.Value = ((TorrelioCteJobVO)_job).UseFSDA;
            this.chkSequentialPrint.Value = ((TorrelioCteJobVO)_job).SequentialPrint;
            this.txtConnectionOfflineTime.Value = ((TorrelioCteJobVO)_job).ConnectionOfflineTime;



            this.txtFileFinalTag.Text = _job.fileName;
            this.txtFinalTag.Text = ((TorrelioCteJobVO)_job).FinalTag;
            this.txtInitialTag.Text = ((TorrelioCteJobVO)_job).InitialTag;
            this.txtNPrint.Value = ((TorrelioCteJobVO)_job).TotalPrint;

            this.chkUseSVC.Value = ((TorrelioCteJobVO)_job).UseSVC;
            this.chkUseEPEC.Value = ((TorrelioCteJobVO)_job).UseEPEC;

            this.chkAutomateNullify.Value = ((TorrelioCteJobVO)_job).AutomateNullifyNormal;
            this.chkAutomateNullifySVC.Value = ((TorrelioCteJobVO)_job).AutomateNullifySVC;
            this.chkAutomateNullifyEPEC.Value = ((TorrelioCteJobVO)_job).AutomateNullifyEPEC;
            this.chkReuseSerieNDoc.Value = ((TorrelioCteJobVO)_job).ReuseSerieAndNDocNormal;
            this.chkReuseSerieNDocEPEC.Value = ((TorrelioCteJobVO)_job).ReuseSerieNDocEPEC;
            this.chkReuseSerieNDocSVC.Value = ((TorrelioCteJobVO)_job).ReuseSerieAndNDocSVC;
            this.chkAutomateContingDocGenSend.Value = ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationSend;
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Value = ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationSendSVC;
            this.chkAutomateContingDocGenReturn.Value = ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationReturn;
            this.chkAutomateAlternativeDocumentGenEPEC.Value = ((TorrelioCteJobVO)_job).AutomateAlternativeContingencyDocumentsGeneration;
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Value = ((TorrelioCteJobVO)_job).AutomateContingencyDocumentsGenerationReturnSVC;
            this.chkAutomateCanInu.Value = ((TorrelioCteJobVO)_job).AutomateCanInu;
            this.chkAutomateCanInuCSV.Value = ((TorrelioCteJobVO)_job).AutomateCanInuSVC;
            this.chkNotPrintDetVag.Value = ((TorrelioCteJobVO)_job).NotPrintDetVag;
            this.chkHideRemDocuments.Value = ((TorrelioCteJobVO)_job).HideRemDocuments;
            this.chkSendPDFWithXML.Value = ((TorrelioCteJobVO)_job).SendPDFWithXML;
            this.chkSendOtherDocumentsWithDacte.Value = ((TorrelioCteJobVO)_job).SendOtherDocumentsWithPDF;

            this.txtXObsPrintBreaker.Text = _job.textBreak;

            this.txtB2BEmail.Text = _job.email;
            this.txtB2BBodySubject.Text = _job.bodySubject;
            this.txtClientId.Text = _job.clientID;
            this.txtClientSecret.Text = _job.clientSecret;

            this.chkGenerateErrorIntegration.Value = ((TorrelioCteJobVO)_job).GenerateErrorIntegration;
            this.chkGenerateErrorIntegrationOnSchemaFail.Value = ((TorrelioCteJobVO)_job).GenerateErrorIntegrationOnSchemaFail;


            this.txtLotSizeEvents.Value = _job.eventsLotSize;
            this.txtFileSizeEvents.Value = _job.eventsFileSize;
            this.txtTimeoutEvents.Value = _job.eventsETimeOut;
            // The main key is shown as stored. SaveForm uses it as the events key when the events
            // box is left blank.
            this.txtJobKey.Text = _job.JobKey;
            this.txtEventsJobKey.Text = ((TorrelioCteJobVO)_job).EventsJobKey;



            this.txtInputConn.Text = _job.outputName;

            this.chkUseB2BLegacyDefaultName.Value = ((TorrelioCteJobVO)_job).UseB2BLegacyDefaultName;
            this.chkSendPdfB2bShortName.Value = ((TorrelioCteJobVO)_job).SendPdfB2bShortName;
            this.chkHandleResentDocumentAsReprint.Value = ((TorrelioCteJobVO)_job).HandleResentDocumentAsReprint;
            this.chkCalculateContingencyDate.Value = ((TorrelioCteJobVO)_job).CalculateContingencyDate;
            this.txtCertificatesDests.Text = _job.certificadosDestinos;

            this.chkIgnoreAccessKeyChanges.Value = ((TorrelioCteJobVO)_job).IgnoreAccessKeyChanges;
            this.chkSendB2BOneToOne.Value = ((TorrelioCteJobVO)_job).SendB2BOneToOne;
            this.chkChangeHourOnDhEmi.Value = _job.useDefaultNameFromJobForDhEmi;
            // The stored value may be null, which leaves the combo with no selection.
            this.cmbNomenclature.Value = _job.nomenclatureType;


            this.chkUseADe.Value = ((TorrelioCteJobVO)_job).UseADe;
            this.txtADeToken.Text = ((TorrelioCteJobVO)_job).ADeToken;
            this.chkIntegrateADe.Value = ((TorrelioCteJobVO)_job).GenerateADeIntegration;

            // Wait is checked first as the starting state, and the switch below then moves the
            // choice. This reverses SaveForm's mapping: 1 stays on wait, 2 selects reject, and any
            // other value, 3 or one outside the range, selects ignore.
            rbWaitADe.Checked = true;

            switch (_job.contingencyIntegrationAuthorizationTimeADe)
            {
                case 1:
                    break;
                case 2:
                    rbRejectDocuments.Checked = true;
                    break;
                default:
                    rbIgnoreADe.Checked = true;
                    break;
            }

            this.chkDontIntegrateEventsCstats.Value = _job.DontIntegrateEventsCstats;
            this.chkIntegrateCancEventsAsCanc.Value = ((TorrelioCteJobVO)_job).IntegrateCancEventsAsCanc;
            this.chkSimplifiedHeader.Value = ((TorrelioCteJobVO)_job).SimplifiedHeader;

            this.chkIntegrateCodeBarFsda.Value = ((TorrelioCteJobVO)_job).IntegrateCodeBarFsda;
            this.chkAutomateIfOnlySvcIsActive.Value = _job.automaticallyUseSVC;
            this.chkValidateSchemasBeforeSend.Value = ((TorrelioCteJobVO)_job).ValidateSchemasDocumentsBeforeSend;

            this.chkAlwaysWaitReceptionTime.Value = ((TorrelioCteJobVO)_job).AlwaysWaitReceptionTime;
            // A stored interval of 0 or less is shown as 60, and the next save writes that 60
            // back. A stored 30 is shown as 30.
            this.txtResendInterval.Value = (((TorrelioCteJobVO)_job).ResendInterval <= 0) ? 60 : ((TorrelioCteJobVO)_job).ResendInterval;

            this.chkRemoveSpecialAndAccentedCharacters.Value = _job.RemoveSpecialAndAccentedCharacters;
            this.chkIntegrateProc.Value = ((TorrelioCteJobVO)_job).IntegrateProc;
            this.txtLogoName.Text = _job.logoName;

            this.chkCreateUserForDest.Value = ((TorrelioCteJobVO)_job).CreateUserForDest;
            this.chkCreateUserForReceb.Value = ((TorrelioCteJobVO)_job).CreateUserForReceb;
            this.chkCreateUserForExped.Value = ((TorrelioCteJobVO)_job).CreateUserForExped;
            this.chkCreateUserForRem.Value = ((TorrelioCteJobVO)_job).CreateUserForRem;

            this.chkSearchAutomaticallyB2BForCancel.Value = ((TorrelioCteJobVO)_job).SearchAutomaticallyB2BForCancel;
            this.chkSearchAutomaticallyB2BForCCe.Value = ((TorrelioCteJobVO)_job).SearchAutomaticallyB2BForCCe;

            this.chkValidateUFBeforeSend.Value = ((TorrelioCteJobVO)_job).ValidateUFBeforeSend;
            this.chkSearchColdDoc.Value = ((TorrelioCteJobVO)_job).SearchColdDoc;

            this.chkSendDeliveryReceiptImageByB2B.Value = ((TorrelioCteJobVO)_job).SendDeliveryReceiptImageByB2B;
            this.chkEnableSefazUnstableControl.Value = ((TorrelioCteJobVO)_job).EnableSefazUnstableControl;

            // Only a stored value of exactly 1 checks the box; every other value leaves it
            // unchecked.
            this.chkUseDirectPrintConfigFromOutputConn.Checked = ((TorrelioCteJobVO)_job).UseDirectPrintConfigFromOutputConn == 1;

            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Value = ((TorrelioCteJobVO)_job).IntegrateSubWhenAuthorizeOrForbidContingency;
            this.chkAnaliseDeDados.Value = _job.TORRELIOSpaceDataAnalysis;


            this.chkAddValueQRCode.Value = ((TorrelioCteJobVO)_job).AddQRCodeValue;
            
            this.chkAddvICMSSTOnEPEC.Value = ((TorrelioCteJobVO)_job).AddvICMSSTOnEPEC;

            // Each call pairs a text box with its job value and the same key that GetData used
            // when setting up that box.
            this._datacenterService.CheckComboBoxItemList(_job, txtB2BEmail, _job.email, "b2bEmail");
            this._datacenterService.CheckComboBoxItemList(_job, txtB2BBodySubject, _job.bodySubject, "b2bBodySubject");
            this._datacenterService.CheckComboBoxItemList(_job, txtFormatFields, _job.formatadorXml, "templateFields");
            this._datacenterService.CheckComboBoxItemList(_job, txtClearableFields, _job.omissionXml, "clearableFields");
            this._datacenterService.CheckComboBoxItemList(_job, txtDll, _job.dll, "dll");
            this._datacenterService.CheckComboBoxItemList(_job, txtIntegration, ((TorrelioCteJobVO)_job).FileIntegration, "IntegrationDLL");
            this._datacenterService.CheckComboBoxItemList(_job, this.txtClientId, _job.clientID, "clientId");
            this._datacenterService.CheckComboBoxItemList(_job, this.txtClientSecret, _job.clientSecret, "clientSecret");

            this.txtLogoName.Text = _job.logoName;

            txtInfCteComplxObsLineBreakerCharacters.Text = ((TorrelioCteJobVO)_job).InfCteComplxObsLineBreakerCharacters;

            // Kept in step with the SVC radios, including the rbSVCSP choice made earlier in this
            // method.
            this.grpEpecContingencySeries.Visible =  this.rbSVCRS.Checked || this.rbSVCSP.Checked;
            #endregion

            #region Form Tab
            // Lista os formularios nas TextBox
            if (((TorrelioCteJobVO)_job).FormularyCTe != null)
            {
                var form = (FormularyCTe)_serviceFormulary.GetFormularyById(((TorrelioCteJobVO)_job).FormularyCTe.idForm);
                this._formularyCTe = form;
                this.txtFormularyCTe.Text = form == null ? "(Nenhum definido)" : form.formPath;
            }
            else
            {
                this.txtFormularyCTe.Text = "(Nenhum definido)";
            }
            if (((TorrelioCteJobVO)_job).ContingencyFormularyCTe != null)
            {
                var form = (FormularyCTe)_serviceFormulary.GetFormularyById(((TorrelioCteJobVO)_job).ContingencyFormularyCTe.idForm);
                this._contingencyFormularyCTe = form;
                this.txtContingencyFormularyCTe.Text = form == null ? "(Nenhum definido)" : form.formPath;
            }
            else
            {
                this.txtContingencyFormularyCTe.Text = "(Nenhum definido)";
            }

            if (((TorrelioCteJobVO)_job).FormularyCTeLandscape != null)
            {
                var form = (FormularyCTe)_serviceFormulary.GetFormularyById(((TorrelioCteJobVO)_job).FormularyCTeLandscape.idForm);
                this._formularyCTeLandscape = form;
                this.txtFormularyCTeLandscape.Text = form == null ? "(Nenhum definido)" : form.formPath;
            }
            else
            {
                this.txtFormularyCTeLandscape.Text = "(Nenhum definido)";
            }
            if (((TorrelioCteJobVO)_job).ContingencyFormularyCTeLandscape != null)
            {
                var form = (FormularyCTe)_serviceFormulary.GetFormularyById(((TorrelioCteJobVO)_job).ContingencyFormularyCTeLandscape.idForm);
                this._contingencyFormularyCTeLandscape = form;
                this.txtContingencyFormularyCTeLandscape.Text = form == null ? "(Nenhum definido)" : form.formPath;
            }
            else
            {
                this.txtContingencyFormularyCTeLandscape.Text = "(Nenhum definido)";
            }
            #endregion

            #region Printer Tab
            // Lista as impressoras nas TextBox
            if (_job.printOption != 0)
            {
                var printer = _servicePrinter.GetPrinterById(_job.printOption);
                txtPrinter.Text = printer.name;
                _printer = (PrinterVO)printer;
            }
            if (_job.printContingencyOption != 0)
            {
                var printer = _servicePrinter.GetPrinterById(_job.printContingencyOption);
                txtPrinterContingency.Text = printer.name;
                _printerContingency = (PrinterVO)printer;

            }
            #endregion

            #region Event Return Tab
            // Só lista os outputs nas TreeBox, sem nada selecionado
            _currentInputConnection = txtInputConn.Text.Contains("SQL") ? 4 : (Int32)(_job.outputConnection == null ? 0 : _job.outputConnection.typeId);

            // The tree is updated only when it already has nodes.
            if (treeOutputConn.Nodes.Count > 0)
                TreeOutputControl(_currentInputConnection);
            #endregion
            #endregion

            #region On focus go to the first tab
            // A stored job opens on the first tab.
            if (_job != null)
            {
                if (_job.id > 0)
                {
                    this.tabCtrlJob.SelectedTab = this.tabCtrlJob.Tabs[0];
                }

            }
            #endregion
        }
        #endregion
        #endregion
        
        #region Events
        #region OnClosing
        /// <summary>
        /// Cancels closing only while a save is in progress (_confirmFormClosing set) and the form
        /// control declines to quit. AcceptButton_Click calls Close only after SaveForm has cleared
        /// the flag, so on that path ConfirmQuit is not asked. Any close that goes ahead has the
        /// form control create its form, applies a selected certificate, and disposes the dialog.
        /// </summary>
        protected override void OnClosing(CancelEventArgs evArg)
        {
            if (_confirmFormClosing && _formControl != null && !_formControl.ConfirmQuit())
            {
                evArg.Cancel = true;
            }
            else
            {
                if (_formControl != null)
                {
                    _formControl.CreateForm();
                }

                if (_certificate != null)
                {
                    // The job field is passed by reference, so the service can replace the object
                    // this dialog holds.
                    _service.SetCertificate(this._certificate, ref this._job);
                }
                this.Dispose();
            }
            // The base call runs on both paths, so Closing handlers still see the Cancel value
            // chosen above.
            base.OnClosing(evArg);
        }
        #endregion

        #region AcceptButton_Click
        /// <summary>
        /// All four validators run and are stored before any result is checked, so every form label
        /// is colored even when an earlier one fails. The SVCSP series rule comes next, and
        /// SaveForm is reached only when all four passed.
        /// </summary>
        private void AcceptButton_Click(object sender, EventArgs e)
        {
            bool validateFormularyCTe = ValidateFormularyCTe();
            bool validateContingencyFormularyCTe = ValidateContingencyFormularyCTe();
            bool validateFormularyCTeLandscape = ValidateFormularyCTeLandscape();
            bool validateContingencyFormularyCTeLandscape = ValidateContingencyFormularyCTeLandscape();

            // With rbSVCSP checked, any text in the EPEC series box stops the save: a message is
            // shown, the seventh tab (index 6) is selected and nothing is written. An empty box is
            // filled with "1,2,3" instead, and SaveForm stores that value.
            if (this.rbSVCSP.Checked)
            {
                if (this.txtEpecContingencySeries.Text.Length > 0)
                {
                    MessageBox.Show("Para o SVCSP funcionar, as séries de contingência do EPEC devem estar em branco ou 0!!",
                        "Configurações do Job", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tabCtrlJob.SelectedTab = tabCtrlJob.Tabs[6];

                    return;
                }
                else
                {
                    this.txtEpecContingencySeries.Text = "1,2,3";
                }
            }

            // The && chain stops before SaveForm when any validator failed, so no confirmation is
            // asked and the job is not touched. After a successful save the job reference is
            // dropped and the dialog closes.
            if (validateFormularyCTe && validateContingencyFormularyCTe && validateFormularyCTeLandscape && validateContingencyFormularyCTeLandscape && SaveForm())
            {
                _job = null;
                this.Close();
            }


        }
        #endregion
        #endregion
    }
}

/*
 * Declares the fields of TORRELIOJobDialog, a Windows Forms dialog derived from Form. The first
 * group holds references to service interfaces for jobs, email, formularies, output connections,
 * datacenter, cold storage, printers and export file formats. Beside them sit a job value object,
 * a connection-type enum value and several values whose names begin with "old" or "current". The
 * rest are Infragistics and standard WinForms controls plus ADO.NET DataSet, DataTable and
 * DataColumn objects. Every member is a field, and only _certificate has an initializer, so all
 * the others start at their type defaults (null, false or 0) when an instance is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Util.Files;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EFormConfig;
using JalvaTec.eForms.VO.Email;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using Telerik.WinControls.UI;
using ColdServices = JalvaTec.eForms.Services.Business.Cold;
using FilterRelationship = Infragistics.Win.DataFilterRelationship;
using Infragistics.Win;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog : Form
    {
        /// <summary>
        /// The interface-typed fields from here through _servicePrinter have no initializer and
        /// stay null until something assigns them, so calling through one earlier throws
        /// NullReferenceException.
        /// </summary>
        private ITorrelioJobService _service;

        private IEmailService _emailService;

        /// <summary>
        /// No initializer is given, so this flag is false when the form is constructed.
        /// </summary>
        private bool _setting;

        /// <summary>
        /// Holds a TorrelioJobVO reference and is null until a job object is assigned.
        /// </summary>
        private TorrelioJobVO _job;

        private FormControl _formControl;

        /// <summary>
        /// An enum field with no initializer holds the underlying value 0. That is whichever
        /// OutputConnectionEnum member is defined as 0, or an unnamed value if no member has 0.
        /// </summary>
        private OutputConnectionEnum _typeConnection;

        private IFormularyService _serviceFormulary;

        private IOutputConnectionService _outputConnectionService;

        private IDatacenterService _datacenterService;

        private IColdService _coldService;

        private IPrinterService _servicePrinter;

        /// <summary>
        /// Starts false at construction, because no initializer is given.
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        /// Carries no access modifier, so like every class member without one it is private. It is
        /// null until assigned.
        /// </summary>
        OutputConnectionVO oldOutput;

        /// <summary>
        /// String is the System alias of string. Like oldOutput, this field has no modifier, so it
        /// is private and starts null.
        /// </summary>
        String _oldCertiticate;

        /// <summary>
        /// A short holds -32768 through 32767 and starts at 0, so before any assignment it reads as
        /// 0 rather than as an absent value.
        /// </summary>
        private short _oldUf;

        /// <summary>
        /// An int field with no initializer, so it reads 0 until assigned.
        /// </summary>
        private int _currentInputConnection;

        private IExportFileFormatService _exportFileFormatService;

        /// <summary>
        /// Starts null, not as an empty list. Iterating it or reading Count before a list is
        /// assigned throws NullReferenceException.
        /// </summary>
        private List<ExportFileFormatVO> _exportFileFormatList;

        /// <summary>
        /// The explicit null gives the same value the field would have by default. With no access
        /// modifier, it is private.
        /// </summary>
        CertificadoSdk _certificate = null;

        /// <summary>
        /// Typed as IContainer and left uninitialized, so it is null until an instance is assigned.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The control fields from here to the end are all private and uninitialized. Each is null
        /// until an instance is assigned, and touching one earlier throws NullReferenceException.
        /// </summary>
        private UltraButton btnSave;
        private UltraButton btnClose;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel3;
        private UltraTextEditor txtId;
        private UltraTextEditor txtName;
        /// <summary>
        /// UltraNumericEditor is the Infragistics numeric input control. This and the other numeric
        /// editors below hold numbers rather than free text.
        /// </summary>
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
        /// <summary>
        /// A standard WinForms OpenFileDialog. Its ShowDialog returns DialogResult.OK only when the
        /// user picks a file, and FileName is meaningful only after that.
        /// </summary>
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// In ADO.NET a DataTable joins a DataSet only when added to its Tables collection, and a
        /// DataColumn joins a table only when added to its Columns. Declaring these fields together
        /// does not link them.
        /// </summary>
        private DataSet dsTorrelioJob;
        /// <summary>
        /// The DataTable fields here and below are separate objects. ADO.NET lets a table belong to
        /// only one DataSet at a time, and adding it to a second throws ArgumentException.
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
        /// <summary>
        /// UltraGrid is the Infragistics grid control. This and the other grids below show rows
        /// only once a data source is set or rows are added.
        /// </summary>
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
        /// <summary>
        /// UltraTree is the Infragistics tree control. Its nodes are added at run time, and it is
        /// empty until then.
        /// </summary>
        private UltraTree treeOutputConn;
        private UltraButton btnInput;
        private UltraTextEditor txtInputConn;
        private UltraLabel ultraLabel6;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        /// <summary>
        /// UltraTabControl holds the UltraTabPageControl fields declared around it. Each page field
        /// is a separate control object.
        /// </summary>
        private UltraTabControl tabCtrlJob;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private DataTable dtFormularyCte;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataTable dtEncodeType;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        /// <summary>
        /// A second DataSet field, distinct from dsTorrelioJob. The tables declared after it belong
        /// to neither set unless added to one.
        /// </summary>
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
        private UltraButton btnClearBodySubject;
        private UltraButton btnClearEmail;
        /// <summary>
        /// UltraCheckEditor is the Infragistics check box. This and the other check editors expose
        /// their state through the control's Checked and CheckState properties.
        /// </summary>
        private UltraCheckEditor chkUseOnlyFormsOutput;
        private UltraButton btnFindIntegration;
        private UltraTextEditor txtIntegration;
        private UltraLabel ultraLabel24;
        private UltraButton btnCleanDLL;
        private UltraButton btnCleanIntegration;
        private UltraTabPageControl ultraTabPageControl8;
        private UltraGroupBox grpClearableFields;
        private UltraLabel ultraLabel25;
        private UltraGroupBox grpDynamicFields;
        private UltraCheckEditor chkUseMedicalSummaryLine;
        private UltraCheckEditor chkGrouped;
        private UltraCheckEditor chkIgnoreFirstMedicalLine;
        private UltraTextEditor txtClearableFields;
        private UltraButton btnClearClearableFields;
        private UltraButton btnFindClearableFields;
        private UltraButton btnClearDefinition;
        private UltraTextEditor txtDynDefinition;
        private UltraButton btnFindDefinition;
        private UltraLabel lbContingencyType;
        /// <summary>
        /// Another DataSet, separate from dsTorrelioJob and dataSet1. The same one-owner rule for
        /// tables applies.
        /// </summary>
        private DataSet dsContingencyType;
        private DataTable dataTable1;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private UltraCheckEditor chkNotPrintDetVag;
        private UltraCheckEditor chkHideRemDocuments;
        private UltraCheckEditor chkSendPDFWithXML;
        private UltraCheckEditor chkSendOtherDocumentsWithDanfe;
        private UltraTabPageControl ultraTabPageControl6;
        private UltraLabel ultraLabel8;
        private UltraCheckEditor chkAutomateNullify;
        private UltraLabel ultraLabel27;
        private UltraCheckEditor chkReuseSerieNDoc;
        private UltraCheckEditor chkAutomateContingDocGenSend;
        /// <summary>
        /// One more DataSet with its own table, dtCertificate, which has a single column field
        /// declared after it.
        /// </summary>
        private DataSet dsCert;
        private DataTable dtCertificate;
        private DataColumn dataColumn14;
        private UltraNumericEditor txtSendTimeout;
        private UltraCheckEditor chkIgnoreMedicalData;
        private UltraGroupBox ultraGroupBox4;
        private UltraButton btnClearFormatFields;
        private UltraTextEditor txtFormatFields;
        private UltraButton btnFindFormatFields;
        private UltraLabel ultraLabel22;
        private UltraTabPageControl ultraTabPageControl7;
        private UltraButton btnPublishForms;
        private UltraButton btnPublishConfigs;
        private UltraCheckEditor chkSequentialPrint;
        private UltraCheckEditor chkIgnoreAccessKeyChanges;
        private UltraCheckEditor chkCreateProductLine;
        private UltraTextEditor txtCertificatesDests;
        private UltraLabel ultraLabel61;
        private UltraCheckEditor chkSendB2BOneToOne;
        private UltraTabPageControl ultraTabPageControl9;
        private UltraTabPageControl ultraTabPageControl10;
        private UltraGroupBox groupBoxReturn;
        private UltraCheckEditor chkAutomateContingDocGenReturn;
        private UltraCheckEditor chkAutomateCanInu;
        private UltraNumericEditor txtReceiveTimeout;
        private UltraLabel lblReceiveTimeout;
        private UltraGroupBox groupBoxNormal;
        private UltraTabPageControl ultraTabPageControl11;
        private UltraNumericEditor txtLotSizeEvents;
        private UltraNumericEditor txtTimeoutEvents;
        private UltraLabel ultraLabel30;
        private UltraLabel ultraLabel28;
        private UltraNumericEditor txtFileSizeEvents;
        private UltraLabel ultraLabel29;
        private UltraCheckEditor chkUseSVC;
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
        /// Standard WinForms RadioButton controls that share a parent container uncheck each other
        /// automatically when one is checked.
        /// </summary>
        private RadioButton rbIgnoreADe;
        private RadioButton rbRejectDocuments;
        private RadioButton rbWaitADe;
        private UltraLabel lblADeToken;
        private UltraTextEditor txtADeToken;
        private UltraCheckEditor chkIntegrateADe;
        /// <summary>
        /// UltraCheckEditor fields report their state through Checked and CheckState. A tri-state
        /// editor can also report Indeterminate.
        /// </summary>
        private UltraCheckEditor chkUseADe;
        private UltraTabPageControl ultraTabPageControl13;
        private UltraCheckEditor chkIntegrateOnlyOldCstats;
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
        private DataTable dtEncodeCompactType;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        /// <summary>
        /// UltraToolTipManager attaches tool tip text to other controls. Each control needs its own
        /// tool tip info set before any tip appears.
        /// </summary>
        private UltraToolTipManager toolTipManager;
        private UltraCheckEditor chkSendPdfB2bShortName;
        private DataTable tbDadosAdic;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private UltraTabPageControl ultraTabPageControl14;
        private ToolStrip toolStrip2;
        private ToolStripButton btnAddAdditionalData;
        private ToolStripButton btnRemoveAdditionalData;
        private UltraGrid gridDadosAdic;
        private Panel pnlSVCNFe;
        private RadioButton rbSVCANNFe;
        private RadioButton rbSVCRSNFe;
        private UltraTabPageControl ultraTabPageControl15;
        private Panel panel4;
        /// <summary>
        /// These are standard System.Windows.Forms controls (GroupBox, TextBox, Label, CheckBox)
        /// rather than Infragistics ones, so they use the standard Text and Checked properties.
        /// </summary>
        private GroupBox gbAutidorInformations;
        private TextBox txtAuditorEmail;
        private Label label4;
        private Label label3;
        private CheckBox chkUseAuditorNFe;
        private TextBox txtWSAuditorReceipt;
        private Label lblWSAuditorReceipt;
        private TextBox txtAuditorPassword;
        private UltraCheckEditor chkUseEPEC;
        private UltraCheckEditor chkSearchAutomaticallyB2BForCancel;
        private Label lblERPState;
        /// <summary>
        /// UltraCombo is the Infragistics multi-column drop-down. It offers items only after a data
        /// source, such as the tbERPState table declared below, is bound to it.
        /// </summary>
        private UltraCombo cmbERPState;
        private DataTable tbERPState;
        private DataColumn dataColumn19;
        private DataColumn dataColumn20;
        /// <summary>
        /// Numeric editor for a reconsult interval, with its unit and caption in the two labels
        /// that follow.
        /// </summary>
        private UltraNumericEditor txtReconsultInterval;
        private Label lblSegundos;
        private Label lblIntervalBetweenReconsults;
        private UltraCheckEditor chkFileEnvAsPrintBatch;
        private UltraButton btnRemotePrint;
        private UltraCheckEditor chkCreateNewColdUser;
        private Panel panel5;
        private UltraCheckEditor chkReduceInfAdFiscoTag;
        /// <summary>
        /// A second UltraCombo, paired by name with dtEncodeCompactType, which was declared with
        /// two column fields.
        /// </summary>
        private UltraCombo cmbEncodeCompactType;
        private Label label1;
        private UltraTextEditor txtEventsJobKey;
        private UltraLabel lblEventsJobKey;
        private UltraTextEditor txtFileFinalTag;
        private UltraCheckEditor chkGenerateErrorIntegration;
        private UltraLabel lblJobKey;
        private UltraTextEditor txtJobKey;
        private UltraCheckEditor chkValidateDocuments;
        private UltraLabel ultraLabel23;
        private UltraLabel ultraLabel16;
        private UltraCombo cmbEncodeType;
        private Panel panel6;
        private UltraGroupBox ultraGroupBox7;
        private UltraNumericEditor txtConnectionOfflineTime;
        private UltraLabel ultraLabel36;
        private UltraTabPageControl ultraTabPageControl16;
        private UltraGroupBox ultraGroupBox6;
        /// <summary>
        /// Grid paired by name with dtCNPJsCPFs, a table declared with a single column field,
        /// dataColumn21.
        /// </summary>
        private UltraGrid cnpjCPFGrid;
        private ToolStrip toolStrip3;
        private ToolStripButton btnAddCNPJCPF;
        private ToolStripButton btnRemoveCNPJCPF;
        /// <summary>
        /// Has exactly one DataColumn field, dataColumn21, declared for it.
        /// </summary>
        private DataTable dtCNPJsCPFs;
        private DataColumn dataColumn21;
        private ToolStripButton btnEditCNPJCPF;
        private UltraTabPageControl ultraTabPageControl17;
        private UltraGroupBox ultraGroupBox10;
        private ToolStrip toolStrip4;
        private ToolStripButton toolStripBtnDFeAddCnpj;
        private ToolStripButton toolStripBtnDFeRemoveCnpj;
        /// <summary>
        /// Grid paired by name with dtDFeCnpjs, which also has exactly one column field,
        /// dataColumn22.
        /// </summary>
        private UltraGrid gridDFeCnpjs;
        private DataTable dtDFeCnpjs;
        private DataColumn dataColumn22;
        private GroupBox gbAuditorOtherOptions;
        /// <summary>
        /// A second set of standard RadioButtons. Mutual exclusion applies only among buttons that
        /// share the same parent container.
        /// </summary>
        private RadioButton rbIgnoreAuditor;
        private RadioButton rbAuditorRejectDocument;
        private RadioButton rbWaitAuditor;
        private Label label2;
        /// <summary>
        /// A standard CheckBox. Its ThreeState property, when set, allows an Indeterminate
        /// CheckState besides checked and unchecked.
        /// </summary>
        private CheckBox chkAuditorBlockDocumentWithInconsistencies;
        private UltraGroupBox ultraGroupBox11;
        private UltraCheckEditor chkChangeHourOnDhEmi;
        private UltraCheckEditor chkAlwaysWaitReceptionTime;
        private UltraGroupBox ultraGroupBox12;
        private UltraCheckEditor chkIntegrateSubWhenAuthorizeOrForbidContingency;
        private UltraCheckEditor chkEnableSefazUnstableControl;
        private UltraCheckEditor chkReplicateNfciToInfAdProd;
        private UltraCheckEditor chkUseDirectPrintConfigFromOutputConn;
        private UltraButton btnClearCancBodySubject;
        private UltraButton btnFindCancBodySubject;
        private UltraTextEditor txtB2BCancBodySubject;
        private UltraLabel ultraLabel37;
        private UltraTabPageControl ultraTabPageControl18;
        private UltraCheckEditor chkUsedEmailDestForSendB2B;
        private UltraButton btnClearBoletoBodySubject;
        private UltraButton btnFindBoletoBodySubject;
        private UltraTextEditor txtB2BBoletoBodySubject;
        private UltraLabel ultraLabel38;
        /// <summary>
        /// UltraCombo paired by name with dtNomenclature, a table declared with two column fields.
        /// </summary>
        private UltraCombo cmbNomenclature;
        private UltraLabel ultraLabel39;
        private DataTable dtNomenclature;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;
        private UltraCheckEditor chkValidateSchemasBeforeSend;
        private UltraCheckEditor chkAutomateIfOnlySvcIsActive;
        private UltraCheckEditor chkBlockCanInuUntilEpecSync;
        /// <summary>
        /// Numeric editor for a resend interval, followed by its unit and caption labels in the
        /// same pattern as txtReconsultInterval.
        /// </summary>
        private UltraNumericEditor txtResendInterval;
        private Label lblSegundosResends;
        private Label lblIntervalBetweenResends;
        private UltraCheckEditor chkRemoveSpecialAndAccentedCharacters;
        private UltraTabPageControl ultraTabPageControl4;
        private Panel panel2;
        private Panel panel7;
        private UltraCheckEditor chkIntegrateProc;
        private UltraCheckEditor chkAddDadosAdicToIntegrations;
        private UltraCheckEditor chkGenerateErrorIntegrationOnSchemaFail;
        private UltraCheckEditor chkGenerateConciliationPendingIntegration;
        private UltraCheckEditor chkIntegrarReenvios;
        private Panel panelImpressao;
        private UltraGroupBox ultraGroupBox3;
        private UltraTextEditor txtInfAdicInfCplLineBreakerCharacters;
        private UltraLabel ultraLabel9;
        private Panel panel9;
        private Panel panel10;
        private Panel panel11;
        private UltraCheckEditor chkAddRastroToInfAdProd;
        private UltraCheckEditor chkIntegrateProcEvt;
        private UltraCheckEditor chkUseB2BLegacyDefaultName;
        private UltraButton btnSelecJobCertificate;
        private UltraTextEditor txtCertificateName;
        private UltraGroupBox gbLogotipo;
        private UltraTextEditor txtLogoName;
        private UltraButton btnClearLogo;
        private UltraButton btnSelectLogo;
        private UltraLabel ultraLabel10;
        private UltraGroupBox grpContingencyImpression;
        private UltraNumericEditor txtContingencyEPECTotalPrint;
        private UltraLabel ultraLabel11;
        private UltraCheckEditor chkUseFSDA;
        private Panel pnlSVCCTe;
        private RadioButton rbSVCRSCTe;
        private RadioButton rbSVCSPCTe;
        private UltraCheckEditor chkSearchAutomaticallyB2BForCCe;
        private UltraCheckEditor chkValidateUFBeforeSend;
        private UltraCheckEditor chkProcessB2BInContingency;
        private UltraCombo cmbContingencyType;
        /// <summary>
        /// Two numeric editors share the same name stem, this one and
        /// txtInfAdicPrintBreakerLandscape, each with its own label field.
        /// </summary>
        private UltraNumericEditor txtInfAdicPrintBreaker;
        private UltraLabel lbinfAdic;
        private UltraCheckEditor chkAutomaticPrintForCancel;
        private UltraCheckEditor chkBlockSendWithoutPix;
        private UltraCheckEditor chkAgroupProductLots;
        private UltraGroupBox gbZpl;
        private UltraCheckEditor chkUseZpl;
        private UltraTextEditor zplModelTextEditor;
        private UltraButton btnClearZplModel;
        private UltraLabel ultraLabel13;
        private UltraButton btnSelectZplModel;
        private UltraTabPageControl ultraTabPageControl20;
        private Panel panel8;
        private GroupBox groupBox2;
        private UltraLabel ultraLabel31;
        private UltraTextEditor txtClientSecret;
        private UltraLabel ultraLabel21;
        private UltraTextEditor txtClientId;
        private UltraCheckEditor chkOrderItemsAlphabetically;
        private UltraCheckEditor chkUseSyncWS;
        private Label label5;
        /// <summary>
        /// Numeric editor that holds a count of parallel operations, read from the control as a
        /// number.
        /// </summary>
        private UltraNumericEditor txtSyncParalelism;
        private UltraCheckEditor chkGenerateDateHour;
        private UltraCheckEditor chkDontModifyInfCpl;
        private UltraCheckEditor chkDeliveryProhibited;
        private UltraCheckEditor chkFCP;
        private UltraCheckEditor chkPrintPortal;
        private UltraNumericEditor txtInfAdicPrintBreakerLandscape;
        private UltraLabel lbInfAdicLandscape;
        private UltraGroupBox grpEpecContingencySeries;
        private UltraTextEditor txtEpecContingencySeries;
        private UltraLabel ultraLabel14;
        private UltraGroupBox grpDuplicate;
        /// <summary>
        /// Four numeric editors follow, named Pag1 and Pag2 in landscape and plain forms, each with
        /// its own label.
        /// </summary>
        private UltraNumericEditor txtDupLandscapePag2;
        private UltraNumericEditor txtDupLandscapePag1;
        private UltraLabel ultraLabel18;
        private UltraLabel ultraLabel40;
        private UltraNumericEditor txtDupPag2;
        private UltraNumericEditor txtDupPag1;
        private UltraLabel ultraLabel41;
        private UltraLabel ultraLabel42;
        /// <summary>
        /// A clear and find button pair around a text editor and a label, in the same layout as the
        /// non-landscape definition fields declared earlier.
        /// </summary>
        private UltraButton btnClearDefinitionLandscape;
        private UltraTextEditor txtDynDefinitionLandscape;
        private UltraButton btnFindDefinitionLandscape;
        private UltraLabel lblDefinitionLandscape;
        private UltraLabel ultraLabel26;
        /// <summary>
        /// The last two check editors, like the rest, are null until assigned and report their
        /// state through Checked.
        /// </summary>
        private UltraCheckEditor chkAnaliseDeDados;
        private UltraCheckEditor chkConciliacaoFinanceira;
    }
}

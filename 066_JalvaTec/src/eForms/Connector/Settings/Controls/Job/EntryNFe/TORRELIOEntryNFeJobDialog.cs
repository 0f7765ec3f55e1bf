/*
 * Declares the state of a Windows Forms dialog, derived from Form, that edits a
 * TorrelioEntryNFeJobVO. It holds service interfaces, the job object, a few flags and remembered
 * earlier values, custom sub-controls, and the Infragistics and standard WinForms controls with
 * the DataSet, DataTable and DataColumn objects behind its grids and combos. Only field
 * declarations appear here and nothing is constructed. Apart from the explicit initializers, every
 * reference field starts null, every bool false and every int zero. Code that reads a service, the
 * job or a control before that field is assigned throws NullReferenceException.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        #region Variables

        /// <summary>
        /// Service references have no access modifier, so they default to private, and have no
        /// initializer, so they stay null until assigned. Each call through them must come after
        /// that assignment.
        /// </summary>
        ITorrelioJobService _service;
        IConfigService _configService;
        IOutputConnectionService _outputConnectionService;
        IColdService _coldService;
        /// <summary>
        /// This is the one service field marked protected, so a class derived from this dialog can
        /// read or replace it. Its type is written out in full because no using directive above
        /// imports the Printer namespace.
        /// </summary>
        protected JalvaTec.Services.Business.Printer.IPrinterService _servicePrinter;

        IDynamicFieldService _dynamicFieldsService;

        /// <summary>
        /// A private bool with no initializer, so it reads false until code sets it.
        /// </summary>
        private bool setting;

        /// <summary>
        /// The job object this dialog works on. It is null until assigned, so any read of its
        /// properties before then throws.
        /// </summary>
        private TorrelioEntryNFeJobVO _job;

        /// <summary>
        /// Defaults to false, and nothing in these declarations sets it otherwise.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// Two separate EmailAccountVO references, each null by default. Because they are distinct
        /// fields, setting one leaves the other unchanged.
        /// </summary>
        EmailAccountVO emailExclusive;
        EmailAccountVO emailShared;
        /// <summary>
        /// A compile-time constant. The backslash escapes put literal double quotes around nfe, so
        /// the stored text includes those quote characters. Any text matched against it must
        /// contain them too.
        /// </summary>
        const string NFE = "specialkind=\"nfe\"";

        #region Variables

        #region Control
        /// <summary>
        /// Custom control instances held as fields. They are null until created, and they only
        /// appear on screen once added to a parent container's Controls collection.
        /// </summary>
        CnpjControlNFe _cnpjControl;
        CnpjBlockedControlNFe _cnpjBlockedControl;

        /// <summary>
        /// Typed as EntryEventEmailControl. Like the other sub-controls it starts null.
        /// </summary>
        EntryEventEmailControl _eventControl;

        #endregion

        #region Services

        /// <summary>
        /// Two more service interfaces kept in their own region. Region directives only fold the
        /// editor view, so these are ordinary private fields like the ones above.
        /// </summary>
        IEmailService _emailService;
        IEntryExecutorService _entryExecService;

        #endregion

        #region output parameters

        /// <summary>
        /// The explicit null initializer gives the same value a reference field gets anyway. It
        /// holds a ColdConnectionVO separate from _job, so changing one does not change the other.
        /// </summary>
        ColdConnectionVO oldOutput = null;

        /// <summary>
        /// The false initializer matches the default for bool, so it changes no behaviour.
        /// </summary>
        private bool _ufRequired = false;
        /// <summary>
        /// Unlike the other remembered values, this string starts non-null. A comparison or a
        /// Length read on it before assignment therefore does not throw.
        /// </summary>
        string _oldCertiticate = "";
        /// <summary>
        /// Ints with no initializer start at zero. Until assigned, these hold zero, which cannot be
        /// told apart from a zero value stored later.
        /// </summary>
        int _oldUFDestConsult;
        int _currentConnectionId;

        /// <summary>
        /// Another int that defaults to zero, kept apart from _currentConnectionId so the two
        /// values can differ.
        /// </summary>
        int _currentEventConnectionId;
        IExportFileFormatService _exportFileFormatService;
        /// <summary>
        /// The list is null, not empty, until assigned. Enumerating it before then throws, while an
        /// assigned empty list just yields no items.
        /// </summary>
        List<ExportFileFormatVO> _exportFileFormatList;
        /// <summary>
        /// A CertificadoSdk reference, null by default.
        /// </summary>
        CertificadoSdk _certificate;

        /// <summary>
        /// CentralFormularyControl
        /// </summary>
        CentralFormularyControl _centralFormularyControl;

        /// <summary>
        /// FormularyControl
        /// </summary>
        FormularyControl _formularyControl;        
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Infragistics labels, buttons, text editors and check editors follow. Each is null until
        /// instantiated and only becomes visible when added to a parent's Controls collection.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraButton btnCleanIntegration;
        private Infragistics.Win.Misc.UltraButton btnCleanDLL;
        private Infragistics.Win.Misc.UltraButton btnFindIntegration;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIntegration;
        private Infragistics.Win.Misc.UltraLabel ultraLabel24;
        private Infragistics.Win.Misc.UltraButton btnDllFind;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDll;
        private Infragistics.Win.Misc.UltraLabel lbDLL;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        /// <summary>
        /// UltraCheckEditor exposes a bool Checked property. These three boxes are independent of
        /// each other unless code links them.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSendImmediatelyToErp;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSendImmediatelyToCold;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkNoteConfirmationERP;
        /// <summary>
        /// The tab control and its page controls are separate fields. A page's child controls
        /// appear only while that page's tab is selected.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraButton btnInput;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton removeButton;
        private Infragistics.Win.Misc.UltraButton editButton;
        private Infragistics.Win.Misc.UltraButton btnAddOutput;
        /// <summary>
        /// An Infragistics UltraTree, the only tree-style control among these fields. Its nodes are
        /// reached through its Nodes collection.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTree treeOutputConn;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputConn;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        /// <summary>
        /// A plain System.Data.DataSet. In ADO.NET a DataTable can belong to at most one DataSet at
        /// a time, and adding it to a second one throws ArgumentException.
        /// </summary>
        private System.Data.DataSet dataSet1;

        #endregion
        /// <summary>
        /// The designer region closes just above this line. Region directives have no effect on
        /// compilation, so these fields are ordinary members exactly like those inside it.
        /// </summary>
        private System.Data.DataTable dtFormularys;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        /// <summary>
        /// A DataColumn carries data only after being added to a table's Columns collection, and it
        /// can belong to one table at a time. That is why each table gets its own column fields.
        /// </summary>
        private System.Data.DataTable dtFormularysDetails;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        /// <summary>
        /// One OpenFileDialog instance keeps its Filter, InitialDirectory and FileName between
        /// ShowDialog calls. Each use should set the values it depends on rather than assume they
        /// are fresh.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Data.DataSet dsTorrelioJob;
        /// <summary>
        /// A table with two columns, dcName and dcValue. Code reaches row values by the columns'
        /// ColumnName values, which need not match these field names.
        /// </summary>
        private System.Data.DataTable tbAutomaticFields;
        private System.Data.DataColumn dcName;
        private System.Data.DataColumn dcValue;
        private System.Data.DataTable dtFormularyCte;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        /// <summary>
        /// dtEncodeType, with two columns, sits next to cmbEncodeType further down. An UltraCombo
        /// shows rows from its DataSource and uses ValueMember and DisplayMember to choose the
        /// stored and shown columns.
        /// </summary>
        private System.Data.DataTable dtEncodeType;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        /// <summary>
        /// A second DataSet holding a certificate table with a single column field.
        /// </summary>
        private System.Data.DataSet dsCert;
        private System.Data.DataTable dtCertificate;
        private System.Data.DataColumn dataColumn14;
        /// <summary>
        /// A FolderBrowserDialog returns the chosen folder in SelectedPath after ShowDialog returns
        /// DialogResult.OK. On cancel that property keeps its previous value.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraButton btnERPReturn;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConfirmationErpDirectory;
        private Infragistics.Win.Misc.UltraGroupBox grpErpReturn;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCertificatesDests;
        private Infragistics.Win.Misc.UltraLabel ultraLabel61;
        /// <summary>
        /// An UltraCheckEditor is independent of any other check box. Enabling or disabling related
        /// controls from it has to be done in code.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProcessEvents;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraGroupBox groupNotificacao;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraButton btnClearEmail;
        private Infragistics.Win.Misc.UltraButton btnFindEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmailRemetente;
        /// <summary>
        /// A plain Panel alongside the email ToolStrip buttons. A ToolStripButton raises Click like
        /// a regular button but lives in a ToolStrip's Items collection rather than Controls.
        /// </summary>
        private System.Windows.Forms.Panel eventPanel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddEmail;
        private System.Windows.Forms.ToolStripButton btnEditEmail;
        private System.Windows.Forms.ToolStripButton btnRemoveEmail;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateDocuments;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// WinForms RadioButtons with AutoCheck on uncheck each other only when they share the same
        /// parent container. Whether rbEmailShared, rbEmailExclusive, rbFile and rbDatabase form
        /// one choice depends on where they are placed.
        /// </summary>
        private System.Windows.Forms.RadioButton rbEmailShared;
        private System.Windows.Forms.RadioButton rbEmailExclusive;
        private System.Windows.Forms.RadioButton rbFile;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIntegrateEventCanc;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraButton btnInputEvents;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputEventsConn;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private System.Windows.Forms.Panel panel4;

        private Infragistics.Win.Misc.UltraLabel lblJobKey;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobKey;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        /// <summary>
        /// Infragistics UltraCombo dropdowns, unlike the standard ComboBox fields further down. The
        /// two types expose different APIs for binding and reading the selection.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEncodeType;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private System.Windows.Forms.Panel panel6;
        /// <summary>
        /// Three numeric editors for events lot size, timeout and file size. Their MinValue and
        /// MaxValue properties bound what a user can enter.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotSizeEvents;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeoutEvents;
        private Infragistics.Win.Misc.UltraLabel ultraLabel30;
        private Infragistics.Win.Misc.UltraLabel ultraLabel28;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFileSizeEvents;
        private Infragistics.Win.Misc.UltraLabel ultraLabel29;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
        private Infragistics.Win.Misc.UltraButton btnClearBodySubject;
        private Infragistics.Win.Misc.UltraButton btnClearEmailAccount;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtB2BEmail;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.Misc.UltraButton btnFindBodySubject;
        private Infragistics.Win.Misc.UltraButton btnFindEmailAccount;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtB2BBodySubject;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreAccessKeyChanges;
        /// <summary>
        /// A group box with its own ToolStrip for adding and removing connections, placed before
        /// the events connection grid.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox gbEventsConnection;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnAddConnection;
        private System.Windows.Forms.ToolStripButton btnRemoveConnection;
        /// <summary>
        /// Four column fields numbered 12, 13, 15 and 16, while dataColumn14 is declared with the
        /// certificate table. Generic column numbers therefore say nothing about which table a
        /// column belongs to.
        /// </summary>
        private System.Data.DataTable dtEventsConnection;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private Infragistics.Win.UltraWinGrid.UltraGrid eventsConnGrid;
        /// <summary>
        /// UltraToolTipManager attaches tooltips to other controls through per-control tooltip
        /// info, so one instance can serve every control on the form.
        /// </summary>
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateEventsCstats;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIntegrateOnlyOldCstats;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutomaticKnowledgeForNegatives;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEncodeCompactType;
        private System.Data.DataTable dtEncodeCompactType;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox8;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateVTotTrib;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateNCFI;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// An UltraCombo paired with dtUf and its two column fields, in the same pattern as the
        /// encode type combos.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbUf;
        private System.Data.DataTable dtUf;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;


        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
        /// <summary>
        /// Two connection text editors, each with its own Find and Clean button pair. Each pair
        /// acts only on its own editor.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSVCRSNFeConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel25;
        private Infragistics.Win.Misc.UltraButton btnFindSVCRSNFe;
        private Infragistics.Win.Misc.UltraButton btnCleanSVCRSNFe;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSVCANNFeConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel23;
        private Infragistics.Win.Misc.UltraButton btnFindSVCANNFe;
        private Infragistics.Win.Misc.UltraButton btnCleanSVCANNFe;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBlockOperationConfirmEvent;


        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl11;
        private System.Windows.Forms.Panel panel5;
        /// <summary>
        /// A standard GroupBox with standard TextBox and Label controls. This section mixes
        /// System.Windows.Forms controls with the Infragistics ones used elsewhere.
        /// </summary>
        private System.Windows.Forms.GroupBox gbAutidorInformations;
        private System.Windows.Forms.TextBox txtAuditorPassword;
        private System.Windows.Forms.TextBox txtAuditorEmail;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkUseAuditorNFe;
        private System.Windows.Forms.TextBox txtWSAuditorReceipt;
        private System.Windows.Forms.Label lblWSAuditorReceipt;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProcessForbiddenDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreCstat217;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreDigestValueValidation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDFeConsultNotReceivedDocuments;
        private System.Windows.Forms.GroupBox gboxDownloadDFe;
        /// <summary>
        /// Three radio buttons for the download start point. They are mutually exclusive only if
        /// they share gboxDownloadDFe or another common parent.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbAuthDate;
        private System.Windows.Forms.RadioButton rdbFirstNSU;
        private System.Windows.Forms.RadioButton rdbLastNSU;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox12;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox9;

        /// <summary>
        /// dtAmbientKinds with two columns, declared next to cmbAmbientKind, in the same two-column
        /// table plus combo pattern used for the encode type, UF and nomenclature lists.
        /// </summary>
        private System.Data.DataTable dtAmbientKinds;
        private System.Data.DataColumn dataColumn22;
        private System.Data.DataColumn dataColumn21;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbAmbientKind;
        private Infragistics.Win.Misc.UltraLabel ultraLabel26;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl12;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.CheckBox cbNegativeManifestation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDFeConsultIntegrateDocumentsOnly;
        /// <summary>
        /// CustomPanel is used here instead of the standard Panel, as it is for cnpjPanel,
        /// cnpjBlockedPanel and formularyPanel below.
        /// </summary>
        private CustomPanel panel7;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateNT2015003;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontValidateDocumentOnSefaz;
        private System.Windows.Forms.CheckBox chkUseDocTransferAuditorNFe;
        private System.Data.DataTable dtDocumentType;
        private System.Data.DataColumn dataColumn23;
        private System.Data.DataColumn dataColumn24;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateContent;
        /// <summary>
        /// UltraDateTimeEditor holds a date value, declared next to the download radio buttons
        /// above.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateAuth;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbNomenclature;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private System.Data.DataTable dtNomenclature;
        private System.Data.DataColumn dataColumn25;
        private System.Data.DataColumn dataColumn26;
        /// <summary>
        /// A button and a text editor for picking a certificate. They are separate fields from the
        /// certificate table and from _certificate.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnSelecJobCertificate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCertificateName;

        private System.Windows.Forms.Panel panel9;
        private Infragistics.Win.Misc.UltraGroupBox panelImpressao;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPrintEntryDocuments;
        private Infragistics.Win.Misc.UltraGroupBox labelComandosPJL;
        /// <summary>
        /// Two plain-text editors for PJL header and footer text. Whatever is typed is kept as a
        /// string.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPJLFooter;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPJLHeader;
        private Infragistics.Win.Misc.UltraLabel ultraLabel27;
        private Infragistics.Win.Misc.UltraLabel ultraLabel31;
        /// <summary>
        /// Find and Clean button pairs sit beside their text editors for the forms connection,
        /// printer, definition and logo. Each Clean button has its own Find counterpart.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnCleanFormsConnection;
        private Infragistics.Win.Misc.UltraButton btnFindFormsConnection;
        private Infragistics.Win.Misc.UltraLabel labelFormsConnection;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFormsConnection;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRawData;
        private Infragistics.Win.Misc.UltraLabel labelComandosImpressao;
        private Infragistics.Win.Misc.UltraButton btnCleanPrinter;
        private Infragistics.Win.Misc.UltraButton btnFindPrinter;
        private Infragistics.Win.Misc.UltraLabel labelPrinter;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrinter;
        private Infragistics.Win.Misc.UltraButton btnClearDefinition;
        private Infragistics.Win.Misc.UltraLabel LabelDynDefinition;
        private Infragistics.Win.Misc.UltraButton btnFindDefinition;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDynDefinition;
        private Infragistics.Win.Misc.UltraGroupBox labelLogotipo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLogoName;
        private Infragistics.Win.Misc.UltraButton btnClearLogo;
        private Infragistics.Win.Misc.UltraButton btnSelectLogo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontInsertColdTransferDocuments;
        private System.Windows.Forms.Panel panel10;
        /// <summary>
        /// A second UltraTabControl with its own shared controls page. Its pages are separate from
        /// those of tabControl.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl10;
        private CustomPanel cnpjPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        /// <summary>
        /// Add, edit and remove ToolStrip buttons exist for both the CNPJ list and the blocked CNPJ
        /// list, each in its own ToolStrip over its own CustomPanel.
        /// </summary>
        private System.Windows.Forms.ToolStripButton btnAddCNPJ;
        private System.Windows.Forms.ToolStripButton btnEditCNPJ;
        private System.Windows.Forms.ToolStripButton btnRemoveCNPJ;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl13;
        private CustomPanel cnpjBlockedPanel;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnAddCNPJBlock;
        private System.Windows.Forms.ToolStripButton btnEditCNPJBlock;
        private System.Windows.Forms.ToolStripButton btnRemoveCNPJBlock;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreMedicalTrailData;
        /// <summary>
        /// A third tab control with its own shared controls page, used for the negative
        /// manifestation pages declared after it.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabNegativeManifestation;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl14;
        private System.Windows.Forms.Panel panel11;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox13;
        /// <summary>
        /// A standard DataGridView with one declared text column. The events connection and CFOP
        /// grids are Infragistics UltraGrid, so row access differs between them.
        /// </summary>
        private System.Windows.Forms.DataGridView grCnpjZona;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cnpj;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton btAddCnpjZona;
        private System.Windows.Forms.ToolStripButton btRemoveCnpjZona;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Numeric editors for days, incentive zone, interstate, internal and interval values.
        /// Their bounds come from each editor's MinValue and MaxValue.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor nuDays;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor nuZonaIncentivo;
        private System.Windows.Forms.Label label10;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor nuInterestadual;
        private System.Windows.Forms.Label label11;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor nuInternal;
        private System.Windows.Forms.Label label12;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor nuInterval;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl18;
        private System.Windows.Forms.Panel panel12;
        /// <summary>
        /// Two standard CheckBoxes whose Checked state is read on its own. They sit next to the
        /// CFOP finality group and its grid.
        /// </summary>
        private System.Windows.Forms.CheckBox cbUseCFOPCombinationForNegativeManifestation;
        private System.Windows.Forms.CheckBox cbDoNotGenerateNegativeManifestationForRefundDocument;
        private Infragistics.Win.Misc.UltraGroupBox groupCFOPFinality;
        private Infragistics.Win.UltraWinGrid.UltraGrid cfopGrid;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton btnAddCFOP;
        private System.Windows.Forms.ToolStripButton btnRemoveCFOP;
        /// <summary>
        /// A separate DataSet whose table keeps the generic name dataTable1 while its columns are
        /// named CFOP, Finalidade and FinalityCode. Inside this class those identifiers refer to
        /// these DataColumn fields.
        /// </summary>
        private System.Data.DataSet dsCFOP;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn CFOP;
        private System.Data.DataColumn Finalidade;
        private System.Data.DataColumn FinalityCode;
        private System.Windows.Forms.Label labelAlertConsultDocuments;
        /// <summary>
        /// Two more UltraCheckEditor boxes, each reporting its own Checked state independently.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chxBlockDocumentsDuplicate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontBlockSimultaneousEvent;
        private System.Windows.Forms.Panel formPanel;
        private Infragistics.Win.Misc.UltraGroupBox formInsertEntryDanfes;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel33;
        /// <summary>
        /// The quantity editors are numbered 1 to 4. Combos and text editors exist only for the
        /// first two, and quantities 3 and 4 are listed with formInsertEntryDanfes rather than
        /// formSelectEntryDanfes.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel34;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe3;
        private Infragistics.Win.Misc.UltraGroupBox formSelectEntryDanfes;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private System.Windows.Forms.ComboBox cbDanfe2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private System.Windows.Forms.ComboBox cbDanfe1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel32;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDanfe2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDanfe1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl15;
        private System.Windows.Forms.Panel panel13;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIntegrateManifestResend;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTORRELIOConnectIntegrate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReplaceSemicolon;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateTransferDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGenerateErrorIntegration;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateIndIntermed;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel35;
        /// <summary>
        /// A standard ComboBox reports SelectedIndex -1 and a null SelectedItem when nothing is
        /// chosen. Reading its selection must allow for that case.
        /// </summary>
        private System.Windows.Forms.ComboBox cbDanfeCCe;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReturnNItemOnTxtLayout;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl16;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.GroupBox groupBox2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel36;
        /// <summary>
        /// Client id and client secret editors. Both are UltraTextEditor fields whose Text is read
        /// as a string.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtClientSecret;
        private Infragistics.Win.Misc.UltraLabel ultraLabel37;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtClientId;
        private System.Windows.Forms.RadioButton rbDatabase;
        /// <summary>
        /// A second job key label and editor, separate from lblJobKey and txtJobKey, so the two
        /// keys are entered and read independently.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblJobKeyEntry;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobKeyEntry;


        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chxDFeForDocumentsReceivedByEmail;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUtilizeManualDfe;
        /// <summary>
        /// The landscape definition has its own Find and Clear buttons and its own text editor,
        /// separate from txtDynDefinition.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnClearDefinitionLandscape;
        private Infragistics.Win.Misc.UltraLabel labelDynDefinitionLandscape;
        private Infragistics.Win.Misc.UltraButton btnFindDefinitionLandscape;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDynDefinitionLandscape;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutomaticXMLDownload;
        private System.Windows.Forms.GroupBox groupBoxCentralSolucoes;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProcNFeDistDFeLayout;
        private CustomPanel formularyPanel;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxQuebras;
        /// <summary>
        /// Two numeric editors for the additional information print breaks, one for landscape and
        /// one for the default layout, each with its own label.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtInfAdicPrintBreakerLandscape;
        private Infragistics.Win.Misc.UltraLabel lbInfAdicLandscape;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtInfAdicPrintBreaker;
        private Infragistics.Win.Misc.UltraLabel lbinfAdic;
        /// <summary>
        /// The last two UltraCheckEditor fields. Like the others they start null and are read
        /// through Checked once created.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkConciliacaoFinanceira;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAnaliseDeDados;
    }
}

/*
 * Builds a Windows Forms dialog whose designer part creates the Infragistics and WinForms controls
 * declared below, and whose constructor wires the form up in a fixed order. First it creates the
 * controls, then fetches seven services by key from the connector's shared factory. Next it embeds
 * two CNPJ grid controls beneath their toolstrips and fills the ambient-kind lookup table. Last,
 * the central-ambient setting decides whether the formulary area keeps its file picker or hosts a
 * central formulary control. The job object, the services and the embedded controls are kept in
 * fields for the form's other members.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Consulta.Config;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Connector.Settings.Controls.CnpjObj;
using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe;
using JalvaTec.eForms.Mapper.Business.Applications;
using JalvaTec.eForms.Security;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.TorrelioJob.CTe110;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Automatic;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.FileFormat;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.Input;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.NfseService.Nfse;
using JalvaTec.Services.Business.NfspService;
using JalvaTec.Services.Business.NfspService.Nfsp;
using JalvaTec.Services.Business.OutputConnection;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ComboBox = System.Windows.Forms.ComboBox;
using Control = System.Windows.Forms.Control;

using CustomPanel = JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel;
namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    public partial class TORRELIOEntryCTeOSJobDialog : Form
    {
        /// <summary>
        /// Each service field is null until the constructor's factory lookups assign it, so nothing
        /// may use them from field initializers.
        /// </summary>
        private ITorrelioJobService _service;
        private IConfigService _configService;
        private IOutputConnectionService _outputConnectionService;
        private IColdService _coldService;
        /// <summary>
        /// Starts as an empty, non-null dictionary keyed by string, so lookups need no null check
        /// before entries are added.
        /// </summary>
        private Dictionary<string, ColdConnectionVO> _coldConnectionlist = new Dictionary<string, ColdConnectionVO>();
        /// <summary>
        /// The constructor sets this flag to true just before it assigns cmbAmbientKind.Value, and
        /// does not reset it afterwards.
        /// </summary>
        private bool setting;
        TorrelioEntryCTeOSJobVO _job;
        private bool _confirmFormClosing;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        List<string> listCnpjZone = new List<string>();
        /// <summary>
        /// Both e-mail account fields start null, and the constructor assigns neither of them.
        /// </summary>
        private EmailAccountVO emailExclusive = null;
        private EmailAccountVO emailShared = null;
        /// <summary>
        /// The escaped quotes make each constant an attribute-style text fragment whose value sits
        /// inside double quotes.
        /// </summary>
        private const string CTEEntrada = "specialkind=\"cteentrada\"";
        private const string CTEOS = "specialkind=\"cteos\"";

        /// <summary>
        /// Both CNPJ controls are created in the constructor and added to their panels' Controls
        /// collections, so disposing a panel also disposes the control it holds.
        /// </summary>
        private CnpjControlCTeOS _cnpjControl;
        private CnpjBlockedControlCTeOS _cnpjBlockedControl;
        private IEmailService _emailService;
        private IEntryExecutorService _entryExecService;
        private ColdConnectionVO oldOutput;
        private List<string> _oldDfeCnpjList = new List<string>();
        private string _oldCertiticate;
        private int _currentConnectionId;
        private int _currentEventConnectionId;
        private IExportFileFormatService _exportFileFormatService;
        private List<ExportFileFormatVO> _exportFileFormatList;
        private CertificadoSdk _certificate;
        /// <summary>
        /// Created only when the central ambient is active and stays null otherwise, so any use of
        /// it needs a null check.
        /// </summary>
        private CentralFormularyCTeOSControl _centralFormularyControl;

        private UltraLabel ultraLabel8;
        private UltraButton btnCleanIntegration;
        private UltraButton btnCleanDLL;
        private UltraButton btnFindIntegration;
        private UltraTextEditor txtIntegration;
        private UltraLabel ultraLabel24;
        private UltraButton btnDllFind;
        private UltraTextEditor txtDll;
        private UltraLabel lbDLL;
        private UltraTextEditor txtName;
        private UltraTextEditor txtId;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private UltraCheckEditor chkGenerateErrorIntegration;
        private UltraTabControl tabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraButton btnInput;
        private UltraGroupBox ultraGroupBox1;
        private UltraButton removeButton;
        private UltraButton editButton;
        private UltraButton btnAddOutput;
        private UltraTree treeOutputConn;
        private UltraTextEditor txtInputConn;
        private UltraButton btnClose;
        /// <summary>
        /// Public, unlike the other controls, so code outside this form can reach the save button
        /// directly.
        /// </summary>
        public UltraButton btnSave;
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
        private OpenFileDialog openFileDialog;
        private DataSet dsTorrelioJob;
        private DataTable tbAutomaticFields;
        private DataColumn dcName;
        private DataColumn dcValue;
        private DataTable dtFormularyCte;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataTable dtEncodeType;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataSet dsCert;
        private DataTable dtCertificate;
        private DataColumn dataColumn14;
        private FolderBrowserDialog folderBrowserDialog;
        private UltraGroupBox ultraGroupBox2;
        private UltraLabel ultraLabel6;
        private UltraLabel ultraLabel10;
        private UltraCheckEditor chkReplaceSemicolon;
        private UltraTabPageControl ultraTabPageControl4;
        private UltraGroupBox ultraGroupBox3;
        private Panel panel1;
        private RadioButton rbEmailShared;
        private RadioButton rbEmailExclusive;
        private RadioButton rbFile;
        private UltraButton btnCleanSVCSPCTe;
        private UltraButton btnFindSVCSPCTe;
        private UltraLabel ultraLabel12;
        private UltraTextEditor txtSVCSPCTeConnection;
        private UltraButton btnCleanSVCRSCTe;
        private UltraButton btnFindSVCRSCTe;
        private UltraLabel ultraLabel11;
        private UltraTextEditor txtSVCRSCTeConnection;
        private Panel panel2;
        private UltraGroupBox ultraGroupBox4;
        private UltraLabel ultraLabel13;
        private UltraButton btnInputEvents;
        private UltraTextEditor txtInputEventsConn;
        private UltraTabPageControl ultraTabPageControl5;
        private Panel panel4;
        private UltraLabel lblJobKey;
        private UltraTextEditor txtJobKey;
        private UltraLabel ultraLabel16;
        private UltraCombo cmbEncodeType;
        private DataTable dtEventsConnection;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private UltraToolTipManager toolTipManager;
        private UltraCombo cmbEncodeCompactType;
        private DataTable dtEncodeCompactType;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private System.Windows.Forms.Label label1;
        private DataTable dtUf;
        private DataColumn dataColumn19;
        private DataColumn dataColumn20;
        private UltraTabPageControl ultraTabPageControl10;
        private UltraGroupBox formPanelCTe;
        private UltraButton btnClearFormulary;
        private UltraLabel labelFormulary;
        private UltraButton btnSelectFormulary;
        private UltraTextEditor txtFormularyCTe;
        private UltraCheckEditor chkIgnoreCstat217;
        private UltraCheckEditor chkIgnoreDigestValueValidation;
        private DataTable dtAmbientKinds;
        private DataColumn dataColumn22;
        private DataColumn dataColumn21;
        private UltraLabel ultraLabel26;
        private UltraCheckEditor chkDontValidateDocumentOnSefaz;
        private DataTable dtDocumentType;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;
        private UltraCheckEditor chkValidateContent;
        private UltraCombo cmbAmbientKind;
        private UltraTabPageControl ultraTabPageControl2;
        private Panel panel6;
        private UltraCheckEditor chkIgnoreAccessKeyChanges;
        private UltraCombo cmbNomenclature;
        private UltraLabel ultraLabel3;
        private DataTable dtNomenclature;
        private DataColumn dataColumn25;
        private DataColumn dataColumn26;
        private UltraButton btnSelecJobCertificate;
        private UltraTextEditor txtCertificateName;
        private UltraTabPageControl ultraTabPageControl3;
        private Panel logoPanelCTe;
        private UltraGroupBox ultraGroupBox10;
        private UltraTextEditor txtLogoName;
        private UltraButton btnClearLogo;
        private UltraButton btnSelectLogo;
        private UltraLabel ultraLabel14;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl6;
        private CustomPanel cnpjPanel;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddCNPJ;
        private ToolStripButton btnEditCNPJ;
        private ToolStripButton btnRemoveCNPJ;
        private UltraTabPageControl ultraTabPageControl7;
        private CustomPanel cnpjBlockedPanel;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddCNPJBlock;
        private ToolStripButton btnEditCNPJBlock;
        private ToolStripButton btnRemoveCNPJBlock;
        private UltraCheckEditor chxBlockDocumentsDuplicate;
        private UltraTabPageControl ultraTabPageControl8;
        private JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel panel7;
        private UltraGroupBox ultraGroupBox5;
        private UltraButton btnDFeOutput;
        private UltraTextEditor txtDFeOutput;
        private UltraButton btnCleanDFeOutput;
        private UltraLabel ultraLabel4;
        private UltraGroupBox ultraGroupBox9;
        private UltraCheckEditor chkDFeConsultNotReceivedDocuments;
        private RadioButton rbDatabase;
        private UltraLabel lblJobKeyEntry;
        private UltraTextEditor txtJobKeyEntry;
        private UltraCheckEditor chkProcessForbiddenDocuments;
        private UltraCheckEditor chkValidateDocuments;
        private UltraCheckEditor chkUtilizeManualDfe;
        private GroupBox gpBoxEventsCentral;
        private UltraCheckEditor chkProcCTeOSDistDFeLayout;
        private GroupBox groupBox1;
        /// <summary>
        /// Field initializers run before the constructor body and therefore before
        /// InitializeComponent, so this band exists before any designer code runs; its key matches
        /// the name of the dtCertificate table field.
        /// </summary>
        private UltraGridBand ultraGridBand4 = new UltraGridBand("dtCertificate", -1);

        /// <summary>
        /// Constructor order matters: InitializeComponent must come first because every later step
        /// reads sizes or tables from designer-created fields.
        /// </summary>
        public TORRELIOEntryCTeOSJobDialog()
        {
            // Without this call, cnpjPanel, toolStrip, dtAmbientKinds and the other designer
            // fields would still be null, and the lines below would throw NullReferenceException.
            InitializeComponent();
            // Each lookup returns an object that is explicitly cast to its interface, so a service
            // registered under the wrong key fails here with InvalidCastException when the dialog
            // is constructed.
            _service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            _outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            _entryExecService = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
            _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            _exportFileFormatService = (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);

            GetNomenclatureConfig();

            // The grid height is the panel height minus the toolstrip height, so, docked to the
            // bottom, it fills the space below the toolstrip; for example, a 300-pixel panel with
            // a 25-pixel toolstrip gives a 275-pixel grid.
            _cnpjControl = new CnpjControlCTeOS();
            _cnpjControl.Width = cnpjPanel.Width;
            _cnpjControl.Height = cnpjPanel.Height - toolStrip.Height;
            _cnpjControl.Dock = DockStyle.Bottom;
            // The double-click handler is attached before the control is added to the panel, so it
            // is in place as soon as the grid can be shown.
            _cnpjControl.AddDoubleClickRowEvent(AddDoubleClickCnpjRow);
            cnpjPanel.Controls.Add(_cnpjControl);

            // Same layout as the CNPJ grid above, measured against cnpjBlockedPanel and
            // toolStrip1, with its own double-click handler.
            _cnpjBlockedControl = new CnpjBlockedControlCTeOS();
            _cnpjBlockedControl.Width = cnpjBlockedPanel.Width;
            _cnpjBlockedControl.Height = cnpjBlockedPanel.Height - toolStrip1.Height;
            _cnpjBlockedControl.Dock = DockStyle.Bottom;
            _cnpjBlockedControl.AddDoubleClickRowEvent(AddDoubleClickCnpjBlockRow);
            cnpjBlockedPanel.Controls.Add(_cnpjBlockedControl);

            // Clearing first means the three ambient rows appear exactly once, even if the
            // designer already put rows in this table.
            dtAmbientKinds.Clear();
            // Codes are stored as the strings "0", "1" and "2", each paired with the text the
            // combo shows.
            dtAmbientKinds.Rows.Add(new object[] { "0", "Não informado" });
            dtAmbientKinds.Rows.Add(new object[] { "1", "Produção" });
            dtAmbientKinds.Rows.Add(new object[] { "2", "Homologação" });
            // The flag is raised before the combo value changes, so it is already true when that
            // assignment takes effect.
            this.setting = true;
            cmbAmbientKind.Value = 0;

            // In the central ambient, the single-file formulary picker is replaced by an embedded
            // control, and extra validation options become visible.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // The label, text box and select/clear buttons of the plain formulary picker are
                // all hidden together, so none of them is left visible without the others.
                labelFormulary.Visible = false;
                txtFormularyCTe.Visible = false;
                btnSelectFormulary.Visible = false;
                btnClearFormulary.Visible = false;

                // These three check boxes and the events group are made visible only on this
                // branch; the other branch does not change their visibility.
                chkValidateDocuments.Visible = true;
                chkProcessForbiddenDocuments.Visible = true;
                chkUtilizeManualDfe.Visible = true;
                gpBoxEventsCentral.Visible = true;

                // The central control receives this dialog, is sized to formPanelCTe and docked to
                // the top, then added to that group box's Controls.
                _centralFormularyControl = new CentralFormularyCTeOSControl(this);
                _centralFormularyControl.Width = formPanelCTe.Width;
                _centralFormularyControl.Height = formPanelCTe.Height;
                _centralFormularyControl.Dock = DockStyle.Top;
                formPanelCTe.Controls.Add(_centralFormularyControl);
            }
            else
            {
                // Outside the central ambient, the three check boxes are moved to fixed points at
                // x 7 and y 203, 229 and 251, which leaves gaps of 26 and 22 pixels between them.
                chkIgnoreCstat217.Location = new System.Drawing.Point(7, 203);
                chkValidateContent.Location = new System.Drawing.Point(7, 229);
                chxBlockDocumentsDuplicate.Location = new System.Drawing.Point(7, 251);
            }
        }
  
    }
}

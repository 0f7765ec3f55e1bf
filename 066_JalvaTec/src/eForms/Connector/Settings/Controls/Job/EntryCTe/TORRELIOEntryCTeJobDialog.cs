/*
 * A Windows Forms dialog for configuring an entry CT-e job. The constructor builds the designer
 * layout and resolves its business services from the shared connector factory. It then embeds
 * three grid controls, for allowed CNPJs, blocked CNPJs and event e-mails, into their panels, each
 * wired to a double-click handler on this form. It also sets the allowed range of the
 * authorization date picker and fills the ambient-kind lookup table. When the central ambient is
 * active, it swaps the single formulary picker for an embedded central formulary control and shows
 * the central-only options.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.License.VO;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Core.VO;
using JalvaTec.eForms.Mapper.TorrelioJob;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Entry.Email;
using JalvaTec.eForms.VO.Formulary.Email;
using JalvaTec.eForms.VO.FormularyCTe.Email;
using JalvaTec.eForms.VO.General;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.FormularyCTe;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using JalvaTec.License.SupportComponent;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.AWS;
using JalvaTec.eForms.VO.Entry;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.ExportFileFormat;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public partial class TORRELIOEntryCTeJobDialog : Form
    {
        /// <summary>
        /// Service references are resolved once in the constructor and kept for the life of the
        /// dialog.
        /// </summary>
        private ITorrelioJobService _service;
        private IConfigService _configService;
        private IOutputConnectionService _outputConnectionService;
        private IColdService _coldService;
        /// <summary>
        /// Flag raised in the constructor just before the ambient-kind combo gets its first value,
        /// and still true when the constructor returns.
        /// </summary>
        private bool setting;
        private TorrelioEntryCTeJobVO _job;
        private bool _confirmFormClosing;

        /// <summary>
        /// Starts as an empty dictionary, so lookups by key work before any cold connection has
        /// been loaded.
        /// </summary>
        private Dictionary<string, ColdConnectionVO> _coldConnectionlist = new Dictionary<string, ColdConnectionVO>();
        List<string> listCnpjZone = new List<string>();

        /// <summary>
        /// Initialized empty rather than null, so it can be enumerated or searched straight away.
        /// </summary>
        private List<string> _oldDfeCnpjList = new List<string>();

        /// <summary>
        /// Both e-mail account references start as null until an account is chosen or loaded.
        /// </summary>
        EmailAccountVO emailExclusive = null;
        EmailAccountVO emailShared = null;

        /// <summary>
        /// Attribute text fragments of the form specialkind="..." for the entry CT-e and plain CT-e
        /// kinds.
        /// </summary>
        const string CTEEntrada = "specialkind=\"cteentrada\"";
        const string CTE = "specialkind=\"cte\"";
        /// <summary>
        /// The central formulary control is created only in the central-ambient branch of the
        /// constructor, so outside that ambient this field stays null.
        /// </summary>
        private CentralFormularyCTeControl _centralFormularyControl;
        /// <summary>
        /// The two CNPJ grid controls and the event e-mail control are built in code, not by the
        /// designer, and added to their panels in the constructor.
        /// </summary>
        private CnpjControlCTe _cnpjControl;
        private CnpjBlockedControlCTe _cnpjBlockedControl;
        private EntryEventEmailControl _eventControl;
        private IEmailService _emailService;
        private IEntryExecutorService _entryExecService;
        private ColdConnectionVO oldOutput = null;
        private string _oldCertiticate;

        private int _currentConnectionId;
        private int _currentEventConnectionId;
        private IExportFileFormatService _exportFileFormatService;
        private List<ExportFileFormatVO> _exportFileFormatList;
        private CertificadoSdk _certificate;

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
        private UltraCheckEditor chkSendImmediatelyToErp;
        private UltraCheckEditor chkGenerateErrorIntegration;
        private UltraCheckEditor chkSendImmediatelyToCold;
        private UltraCheckEditor chkNoteConfirmationERP;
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
        private UltraTabPageControl ultraTabPageControl3;
        private UltraTextEditor txtCertificatesDests;
        private UltraLabel ultraLabel61;
        private UltraTabPageControl ultraTabPageControl4;
        private UltraGroupBox ultraGroupBox3;
        private UltraGroupBox groupNotificacao;
        private UltraLabel ultraLabel9;
        private UltraButton btnClearEmail;
        private UltraButton btnFindEmail;
        private UltraTextEditor txtEmailRemetente;
        private Panel eventPanel;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddEmail;
        private ToolStripButton btnEditEmail;
        private ToolStripButton btnRemoveEmail;
        private Panel panel1;
        private RadioButton rbEmailShared;
        private RadioButton rbEmailExclusive;
        private RadioButton rbFile;
        private UltraCheckEditor chkIntegrateEventCanc;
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
        private Panel panel3;
        private UltraTabPageControl ultraTabPageControl5;
        private Panel panel4;
        private UltraLabel lblJobKey;
        private UltraTextEditor txtJobKey;
        private UltraLabel ultraLabel16;
        private UltraCombo cmbEncodeType;
        private UltraTabPageControl ultraTabPageControl8;
        private UltraButton btnClearBodySubject;
        private UltraButton btnClearEmailAccount;
        private UltraTextEditor txtB2BEmail;
        private UltraLabel ultraLabel17;
        private UltraButton btnFindBodySubject;
        private UltraButton btnFindEmailAccount;
        private UltraTextEditor txtB2BBodySubject;
        private UltraLabel ultraLabel19;
        private UltraGroupBox ultraGroupBox5;
        private DataTable dtEventsConnection;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private UltraTabPageControl ultraTabPageControl6;
        private UltraCheckEditor chkDontIntegrateEventsCstats;
        private UltraGroupBox ultraGroupBox6;
        private UltraCombo cmbEncodeCompactType;
        private DataTable dtEncodeCompactType;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private Label label1;
        private UltraGroupBox ultraGroupBox8;
        private UltraCheckEditor chkDontIntegrateVTotTrib;
        private DataTable dtUf;
        private DataColumn dataColumn19;
        private DataColumn dataColumn20;
        private UltraTabPageControl ultraTabPageControl10;
        private UltraGroupBox formPanelCTe;
        private UltraButton btnClearFormulary;
        private UltraLabel labelFormulary;
        private UltraButton btnSelectFormulary;
        private UltraTextEditor txtFormularyCTe;
        private UltraCheckEditor chkDFeConsultNotReceivedDocuments;
        private GroupBox gboxDownloadDFe;
        private RadioButton rdbAuthDate;
        private RadioButton rdbFirstNSU;
        private RadioButton rdbLastNSU;
        private UltraGroupBox ultraGroupBox9;
        private DataTable dtAmbientKinds;
        private DataColumn dataColumn22;
        private DataColumn dataColumn21;
        private UltraTabPageControl ultraTabPageControl13;
        private Panel panel9;
        private CheckBox chkIntegrateADeRejections;
        private CheckBox chkUseADe;
        private Label label20;
        private UltraTextEditor txtADeToken;
        private CustomPanel panel7;
        private DataTable dtDocumentType;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;
        private UltraGroupBox ultraGroupBox10;
        private UltraTextEditor txtDFeOutput;
        private UltraButton btnCleanDFeOutput;
        private UltraLabel ultraLabel3;
        private UltraButton btnDFeOutput;
        private UltraTabPageControl ultraTabPageControl2;
        private Panel panel6;
        private UltraCheckEditor chkIgnoreAccessKeyChanges;
        private UltraDateTimeEditor dateAuth;
        private DataTable dtNomenclature;
        private DataColumn dataColumn25;
        private DataColumn dataColumn26;
        private UltraTabPageControl ultraTabPageControl7;
        private Panel logoPanelCTe;
        private UltraGroupBox ultraGroupBox7;
        private UltraTextEditor txtLogoName;
        private UltraButton btnClearLogo;
        private UltraButton btnSelectLogo;
        private UltraLabel ultraLabel14;
        private Panel panel8;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl9;
        private CustomPanel cnpjPanel;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddCNPJ;
        private ToolStripButton btnEditCNPJ;
        private ToolStripButton btnRemoveCNPJ;
        private UltraTabPageControl ultraTabPageControl11;
        private CustomPanel cnpjBlockedPanel;
        private ToolStrip toolStrip2;
        private ToolStripButton btnAddCNPJBlock;
        private ToolStripButton btnEditCNPJBlock;
        private ToolStripButton btnRemoveCNPJBlock;
        private Label labelAlertConsultDocuments;
        private UltraTabPageControl ultraTabPageControl12;
        private Panel panel13;
        private UltraCheckEditor chkIntegrateProcEvt;
        private UltraTabPageControl ultraTabPageControl14;
        private Panel panel5;
        private GroupBox groupBox2;
        private UltraLabel ultraLabel41;
        private UltraTextEditor txtClientSecret;
        private UltraLabel ultraLabel42;
        private UltraTextEditor txtClientId;
        private RadioButton rbDatabase;
        private UltraLabel lblJobKeyEntry;
        private UltraTextEditor txtJobKeyEntry;
        private UltraGroupBox groupBoxPrintBreaks;
        private UltraLabel lbinfAdic;
        private UltraNumericEditor txtXObsPrintBreaker;
        private UltraNumericEditor txtXobsPrintBreakerLandscape;
        private UltraLabel lblXObsLandscape;
        private GroupBox groupBox1;
        private GroupBox gpBoxEventsCentral;
        private UltraCheckEditor chkProcCTeDistDFeLayout;
        /// <summary>
        /// Field initializers run before the constructor body, so this band already exists when
        /// InitializeComponent runs.
        /// </summary>
        private UltraGridBand ultraGridBand4 = new UltraGridBand("dtCertificate", -1);

        /// <summary>
        /// The order of work matters: the designer controls must exist before the panels are
        /// measured, and the services before anything uses them.
        /// </summary>
        public TORRELIOEntryCTeJobDialog()
        {
            // Creates and lays out every designer control, including the panels and tool strips
            // whose sizes are read below.
            InitializeComponent();
            // Each service comes from the singleton connector factory by its ServiceConst key. The
            // explicit cast throws InvalidCastException if the factory returns an object of a
            // different type.
            _service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            _outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            _entryExecService = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
            _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            _exportFileFormatService = (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);
            // Called after all seven service fields are set and before the embedded grid controls
            // are created.
            GetNomenclatureConfig();

            // Each embedded control is sized to its host panel and then docked to the bottom, so
            // it fills the area under the panel's tool strip.
            _cnpjControl = new CnpjControlCTe();
            _cnpjControl.Width = cnpjPanel.Width;
            // The height leaves room for the tool strip at the top of the panel. For example, a
            // 300-pixel panel with a 25-pixel strip gives the grid 275 pixels.
            _cnpjControl.Height = cnpjPanel.Height - toolStrip.Height;
            _cnpjControl.Dock = DockStyle.Bottom;
            // A double-click on a CNPJ row is routed to this dialog's AddDoubleClickCnpjRow
            // handler, so row editing is handled by the form, not by the grid control.
            _cnpjControl.AddDoubleClickRowEvent(new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(AddDoubleClickCnpjRow));
            cnpjPanel.Controls.Add(_cnpjControl);

            // Same layout as the allowed-CNPJ grid, but sized against the second tool strip and
            // wired to the blocked-CNPJ row handler.
            _cnpjBlockedControl = new CnpjBlockedControlCTe();
            _cnpjBlockedControl.Width = cnpjBlockedPanel.Width;
            _cnpjBlockedControl.Height = cnpjBlockedPanel.Height - toolStrip2.Height;
            _cnpjBlockedControl.Dock = DockStyle.Bottom;
            _cnpjBlockedControl.AddDoubleClickRowEvent(new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(AddDoubleClickCnpjBlockRow));
            cnpjBlockedPanel.Controls.Add(_cnpjBlockedControl);

            // The event e-mail grid is hosted in eventPanel. Its height is reduced by the height
            // of the CNPJ panel's toolStrip, and its double-clicks go to AddDoubleClickEventRow.
            _eventControl = new EntryEventEmailControl();
            _eventControl.Width = eventPanel.Width;
            _eventControl.Height = eventPanel.Height - toolStrip.Height;
            _eventControl.Dock = DockStyle.Bottom;
            _eventControl.AddDoubleClickRowEvent(new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(AddDoubleClickEventRow));
            eventPanel.Controls.Add(_eventControl);

            // Both limits come from the clock at construction, so the picker allows the 90 days
            // before the dialog opened up to that moment. The range does not move while the dialog
            // stays open.
            dateAuth.MinDate = DateTime.Now.AddDays(-90);
            dateAuth.MaxDate = DateTime.Now;

            // The table is cleared first so the three lookup rows appear exactly once, even if the
            // designer already filled it.
            dtAmbientKinds.Clear();
            // Rows are code/label pairs with string codes "0", "1" and "2", meaning not informed,
            // production and homologation.
            dtAmbientKinds.Rows.Add(new object[] { "0", "Não informado" });
            dtAmbientKinds.Rows.Add(new object[] { "1", "Produção" });
            dtAmbientKinds.Rows.Add(new object[] { "2", "Homologação" });

            // Raised before the combo is set, so the flag is already true when that value change
            // occurs.
            setting = true;

            // Starts the combo on value 0, the "not informed" entry of the table filled above.
            cmbAmbientKind.Value = 0;

            // Outside the central ambient nothing in this block runs, and all these controls keep
            // the visibility set by the designer.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // In the central ambient the formulary is not picked through the text box and its
                // select and clear buttons, so all four are hidden.
                labelFormulary.Visible = false;
                txtFormularyCTe.Visible = false;
                btnSelectFormulary.Visible = false;
                btnClearFormulary.Visible = false;
                // The manual DF-e option, the print-break group and the central events group are
                // shown only in the central ambient.
                chkUtilizeManualDfe.Visible = true;
                groupBoxPrintBreaks.Visible = true;
                gpBoxEventsCentral.Visible = true;
                // The central control receives this dialog as its owner, so it can act on the form
                // that hosts it.
                _centralFormularyControl = new CentralFormularyCTeControl(this);
                _centralFormularyControl.Width = formPanelCTe.Width;
                _centralFormularyControl.Height = formPanelCTe.Height;
                // Docked to the top of formPanelCTe, sized to the full panel width and height.
                _centralFormularyControl.Dock = DockStyle.Top;
                formPanelCTe.Controls.Add(_centralFormularyControl);
            }
        }
    }
}

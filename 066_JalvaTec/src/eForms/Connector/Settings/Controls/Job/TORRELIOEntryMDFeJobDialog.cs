/*
 * Hosts a WinForms dialog for editing one MDFe entry job: the constructor fetches its services
 * from the connector factory, fills the fixed combo lists and builds the CNPJ grid control. The
 * Job setter then loads a TorrelioEntryMDFeJobVO into the controls, refetching the cold
 * connection, DFe connection and formularies by their stored IDs. The setting flag is shared by
 * the constructor, the setter and DoOperation so that DoOperation returns at once while controls
 * are being filled. DoOperation then refreshes control enabling, runs FillJobVO and
 * VerifyColdConnections, and enables Save only when the service's job check passes.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolTip;
    using TORRELIO.Certificado.Sdk.Consulta.Dto;
    using JalvaTec.Connector.Settings.Controls.Connection;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Connector.Settings.Util;
    using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryMDFe;
    using JalvaTec.eForms.Services.Business.ExportFileFormat;
    using JalvaTec.eForms.Services.Business.TorrelioJob;
    using JalvaTec.eForms.Utilities.Entry.Helpers;
    using JalvaTec.eForms.VO.BusinessConstants;
    using JalvaTec.eForms.VO.ExportFileFormat;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.Security;
    using JalvaTec.Services.Business;
    using JalvaTec.Services.Business.Formulary;
    using JalvaTec.Services.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    public partial class TORRELIOEntryMDFeJobDialog : Form
    {
        #region Freedless

        private JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService _service;

        private JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outputConnectionService;

        private readonly OutputConnectionEnum _typeConnection;

        /// <summary>
        /// ID of the job's input connection, or 0 when the job has none; set by the Job setter.
        /// </summary>
        private int _currentInputConnection;

        /// <summary>
        /// Holds a copy of the job's CNPJ list as it was when the job was loaded, separate from the
        /// list the CNPJ control edits.
        /// </summary>
        private List<string> _oldDfeCnpjList = new List<string>();

        /// <summary>
        /// Guard flag: while true, DoOperation returns without doing anything. It is raised during
        /// construction, while the Job setter fills controls, and inside DoOperation itself.
        /// </summary>
        private bool setting = false;

        private TorrelioEntryMDFeJobVO _job;

        private bool _confirmFormClosing;

        private CnpjControlMDFe _cnpjControl;

        /// <summary>
        /// Certificate name the job carried when it was loaded, taken before the setter may clear
        /// CertName.
        /// </summary>
        private string _oldCertiticate;

        /// <summary>
        /// UF of the job's DFe connection at load time, or 0 when the job had no DFe connection.
        /// </summary>
        private int _oldUFDestConsult;

        private IExportFileFormatService _exportFileFormatService;

        private List<ExportFileFormatVO> _exportFileFormatList;

        private const string MDFE = "specialkind=\"mdfe\"";

        /// <summary>
        /// Holds the CNPJ and name read from the job's certificate; stays null when no certificate
        /// was found.
        /// </summary>
        private CertificadoSdk _certificate;

        /// <summary>
        /// ID of the job's ERP-files input connection, or 0 when the job has none.
        /// </summary>
        private int _currentEventConnectionId;

        private IFormularyService _serviceFormulary;

        private IContainer components;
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
        private UltraTabControl tabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraButton btnClose;
        private UltraButton btnSave;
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
        private UltraCheckEditor chkReplaceSemicolon;
        private UltraTabPageControl ultraTabPageControl4;
        private UltraGroupBox ultraGroupBox3;
        private Panel cnpjPanel;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddCNPJ;
        private ToolStripButton btnEditCNPJ;
        private ToolStripButton btnRemoveCNPJ;
        private Panel panel2;
        private UltraTabPageControl ultraTabPageControl8;
        private Panel panel7;
        private DataTable dtEventsConnection;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private UltraToolTipManager toolTipManager;
        private DataTable dtEncodeCompactType;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private DataTable dtUf;
        private DataColumn dataColumn19;
        private DataColumn dataColumn20;
        private UltraTabPageControl ultraTabPageControl9;
        private UltraGroupBox panelImpressao;
        private UltraButton btnClearDefinition;
        private UltraLabel ultraLabel22;
        private UltraButton btnFindDefinition;
        private UltraTextEditor txtDynDefinition;
        private UltraCheckEditor chkDFeConsultNotReceivedDocuments;
        private GroupBox gboxDownloadDFe;
        private RadioButton rdbAuthDate;
        private RadioButton rdbFirstNSU;
        private RadioButton rdbLastNSU;
        private UltraGroupBox ultraGroupBox9;
        private DataTable dtAmbientKinds;
        private DataColumn dataColumn22;
        private DataColumn dataColumn21;
        private UltraTabPageControl ultraTabPageControl14;
        private Panel formPanelMDFe;
        private UltraGroupBox ultraGroupBox2;
        private UltraTextEditor txtColdOutput;
        private UltraButton clearColdOutput;
        private UltraLabel ultraLabel4;
        private UltraButton btnColdOutput;
        private UltraGroupBox ultraGroupBox1;
        private UltraTextEditor txtDFeOutput;
        private UltraButton btnCleanDFeOutput;
        private UltraLabel ultraLabel3;
        private UltraButton btnDFeOutput;
        private UltraGroupBox groupBoxForm;
        private UltraButton btnCleanFormulary;
        private UltraButton btnCleanFormularyLandscape;
        private UltraLabel labelFormulary;
        private UltraLabel labelFormularyLandscape;
        private UltraButton btnSelectFormulary;
        private UltraButton btnSelectFormularyLandscape;
        private UltraTextEditor txtFormularyMDFe;
        private UltraTextEditor txtFormularyLandscape;
        private UltraDateTimeEditor dateAuth;
        private UltraCombo cmbNomenclature;
        private UltraLabel ultraLabel5;
        private DataTable dtNomenclature;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;
        private UltraButton btnSelecJobCertificate;
        private UltraTextEditor txtCertificateName;
        private UltraGroupBox ultraGroupBox10;
        private UltraTextEditor txtLogoName;
        private UltraButton btnClearLogo;
        private UltraButton btnSelectLogo;
        private UltraLabel ultraLabel14;
        private UltraCheckEditor chxBlockDocumentsDuplicate;
        private UltraCombo cmbAmbientKind;
        private UltraLabel ultraLabel26;
        private UltraGroupBox ultraGroupBox5;
        private UltraTextEditor txtInputEventsConn;
        private UltraLabel ultraLabel6;
        private UltraButton btnInputEvents;
        private UltraTabPageControl ultraTabPageControl2;
        private Panel panel4;
        private UltraCombo cmbEncodeCompactType;
        private Label label1;
        private UltraLabel lblJobKey;
        private UltraTextEditor txtJobKey;
        private UltraLabel ultraLabel16;
        private UltraCombo cmbEncodeType;
        private UltraCheckEditor chkUtilizeManualDfe;
        private RadioButton rbPortrait;
        private RadioButton rbLandscape;
        private UltraGroupBox groupBoxInputConnection;
        private UltraButton btnInputConnection;
        private UltraTextEditor txtInputConnection;
        private UltraLabel labelInputConnection;

        private UltraGridBand ultraGridBand4 = new UltraGridBand("dtCertificate", -1);

        public TORRELIOEntryMDFeJobDialog()
        {
            // Designer controls must exist before any line below touches the combos, tables or
            // panels.
            this.InitializeComponent();
            // Suppresses DoOperation until the constructor has filled every list.
            this.setting = true;
            // Every service is resolved from the shared connector factory by its constant key and
            // cast to the interface this dialog calls.
            this._service = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            this._outputConnectionService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            this._exportFileFormatService = (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);
            this._serviceFormulary = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);

            // Must run before the Job setter, which selects a nomenclature only if its name is
            // already in this combo's list.
            GetNomenclatureConfig();

            this._cnpjControl = new CnpjControlMDFe();
            // The CNPJ control fills the panel except the toolbar's height and docks to the
            // bottom, which leaves the toolbar visible above it.
            this._cnpjControl.Width = this.cnpjPanel.Width;
            this._cnpjControl.Height = this.cnpjPanel.Height - this.toolStrip.Height;
            this._cnpjControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            // Double-clicking a CNPJ row calls AddDoubleClickCnpjRow on this dialog.
            this._cnpjControl.AddDoubleClickRowEvent(this.AddDoubleClickCnpjRow);
            this.cnpjPanel.Controls.Add(this._cnpjControl);
            this._cnpjControl.RefreshAll();


            // The auth-date picker only accepts the last 90 days up to now. The Job setter clamps
            // stored dates into this window.
            dateAuth.MinDate = DateTime.Now.AddDays(-90);
            dateAuth.MaxDate = DateTime.Now;

            // Fills the ambient-kind combo with three rows keyed "0", "1" and "2" and selects 0.
            dtAmbientKinds.Clear();
            dtAmbientKinds.Rows.Add(new object[] { "0", "Não informado" });
            dtAmbientKinds.Rows.Add(new object[] { "1", "Produção" });
            dtAmbientKinds.Rows.Add(new object[] { "2", "Homologação" });
            cmbAmbientKind.Value = 0;

            this.setting = false;
            // In a central ambient the manual-DFe option, input connection, orientation choice and
            // landscape formulary controls are shown. Otherwise they stay hidden and the remaining
            // groups and formulary controls are moved up into the freed space.
            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                chkUtilizeManualDfe.Visible = true;
                groupBoxInputConnection.Visible = true;
                rbPortrait.Visible = true;
                rbLandscape.Visible = true;
                btnCleanFormularyLandscape.Visible = true;
                labelFormularyLandscape.Visible = true;
                btnSelectFormularyLandscape.Visible = true;
                txtFormularyLandscape.Visible = true;
                labelFormulary.Text = "Formulário retrato:";
            }
            else
            {
                ultraGroupBox2.Location = new System.Drawing.Point(2, 53);
                ultraGroupBox5.Location = new System.Drawing.Point(2, 7);
                btnCleanFormulary.Location = new System.Drawing.Point(462, 17);
                labelFormulary.Location = new System.Drawing.Point(5, 22);
                btnSelectFormulary.Location = new System.Drawing.Point(433, 17);
                txtFormularyMDFe.Location = new System.Drawing.Point(110, 20);
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Get or set
        /// </summary>
        public TorrelioEntryMDFeJobVO Job
        {
            get
            {
                return this._job;
            }

            set
            {
                // Held true until the end of the setter so DoOperation does nothing while each
                // control is assigned; a single DoOperation call then runs once every control is
                // filled.
                this.setting = true;
                this._job = value;
                // A job with id -1 shows an empty ID box; any other id is shown as text.
                this.txtId.Value = this._job.id != -1 ? this._job.id.ToString() : string.Empty;
                this.txtName.Value = this._job.jobName;

                this._oldCertiticate = this._job.CertName;
                // Copying into a new list keeps this snapshot unchanged when the job's own
                // CnpjList is edited later.
                this._oldDfeCnpjList = new List<string>(this._job.XMLConfig.CnpjList);

                // Read from the connection the job carried in, before the DFe connection is
                // refetched by code further down.
                this._oldUFDestConsult = this._job.MDFeDfeConnection == null ? 0 : this._job.MDFeDfeConnection.Uf;
                this._currentInputConnection = this._job.InputConnection == null ? 0 : this._job.InputConnection.id;
                this._currentEventConnectionId = this._job.InputConnectionToERPFiles == null ? 0 : this._job.InputConnectionToERPFiles.id;
                this.txtInputEventsConn.Value = this._job.InputConnectionToERPFiles == null ? string.Empty : this._job.InputConnectionToERPFiles.name;

                this.txtJobKey.Text = this._job.JobKey;

                // The saved format is selected only when its name is one of the combo's items. The
                // combo value is the format's Id, for example Id 4 named "Padrão" selects the row
                // added as {4, "Padrão"}.
                if (this._job.ExportFileFormat != null && cmbNomenclature.IsItemInList(this._job.ExportFileFormat.Name))
                {
                    this.cmbNomenclature.Value = this._job.ExportFileFormat.Id;
                }

                // The encode rows are rebuilt on each Job assignment, so assigning a job twice
                // does not duplicate them.
                this.dtEncodeType.Rows.Clear();
                // The empty first row gives the combo a blank choice, which stands for
                // JobEncodeType.None (a null value below).
                this.dtEncodeType.Rows.Add(new object[2]);
                this.dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                this.dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                this.dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });

                switch (this._job.EncodeType)
                {
                    case JobEncodeType.None:
                        this.cmbEncodeType.Value = null;
                        break;
                    case JobEncodeType.UTF8:
                        this.cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.Default:
                        this.cmbEncodeType.Value = 2;
                        break;
                    case JobEncodeType.Unicode:
                        this.cmbEncodeType.Value = 3;
                        break;
                }

                // The compressed-encoding combo offers only UTF-8 (1) and Unicode (3).
                this.dtEncodeCompactType.Rows.Clear();
                this.dtEncodeCompactType.Rows.Add(new object[] { "1", "UTF-8" });
                this.dtEncodeCompactType.Rows.Add(new object[] { "3", "Unicode" });

                // Only UTF8 and Unicode are mapped; any other stored value leaves the combo's
                // selection as it was.
                switch (this._job.XMLConfig.EncodeCompressType)
                {
                    case (int)JobEncodeType.UTF8:
                        this.cmbEncodeCompactType.Value = 1;
                        break;
                    case (int)JobEncodeType.Unicode:
                        this.cmbEncodeCompactType.Value = 3;
                        break;
                }

                X509Certificate2 certificate = null;

                // Any exception from the certificate lookup is ignored and leaves certificate
                // null, which takes the else branch below.
                try
                {
                    if (!string.IsNullOrEmpty(this._job.CertName))
                    {
                        certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(this._job.CertName, false);
                    }
                }
                catch (Exception) { }

                if (certificate != null)
                {
                    // Only the CNPJ and display name are kept from the certificate; the name is
                    // shown in the certificate box.
                    this._certificate = new CertificadoSdk
                    {
                        Cnpj = SecurityHelper.GetCnpjCertificate(certificate),
                        Nome = SecurityHelper.GetCertificateOriginalName(certificate)
                    };

                    this.txtCertificateName.Text = this._certificate.Nome;

                    if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // In a central ambient a job whose certificate was found cannot have it
                        // changed from this dialog.
                        btnSelecJobCertificate.Enabled = false;
                    }
                }
                else
                {
                    // A name that did not resolve to a certificate is cleared from the job itself,
                    // not only from the screen.
                    this._job.CertName = null;
                }

                this.cmbAmbientKind.Value = this._job.XMLConfig.AmbientKind;

                if (this._job.Logo != null)
                {
                    this.txtLogoName.Text = this._job.Logo.Name;
                }

                if (this._job.FileIntegration != null)
                {
                    this.txtDll.Text = this._job.FileIntegration;
                }

                if (String.IsNullOrEmpty(this.txtDll.Text))
                {
                    this.txtIntegration.Enabled = false;
                    this.btnFindIntegration.Enabled = false;
                }

                if (this._job.Integration != null)
                {
                    this.txtIntegration.Text = this._job.Integration.Name;
                }

                this.txtInputConnection.Value = this._job.InputConnection == null ? string.Empty : this._job.InputConnection.name;

                this.chkReplaceSemicolon.Checked = this._job.XMLConfig.ReplaceSemicolon;

                this.chxBlockDocumentsDuplicate.Checked = this._job.XMLConfig.BlockDocumentsDuplicate;

                this.chkUtilizeManualDfe.Checked = this._job.XMLConfig.UtilizeManualDfe;

                // The consult-not-received option is loaded only for saved jobs (id above 0). A
                // new job keeps the checkbox's designer state.
                if (this._job.id > 0)
                {
                    this.chkDFeConsultNotReceivedDocuments.Checked = this._job.XMLConfig.DFeConsultNotReceivedDocuments;
                }

                // FirstNSU and ConsultByAuthDate both select the first-NSU option, and only LastNSU selects last
                // NSU. The auth-date option is never selected on load.
                switch (this._job.XMLConfig.DFeConsultKind)
                {
                    case JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.FirstNSU:
                        this.rdbFirstNSU.Checked = true;
                        break;
                    case JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.LastNSU:
                        this.rdbLastNSU.Checked = true;
                        break;
                    case JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.ConsultByAuthDate:
                        this.rdbFirstNSU.Checked = true;
                        break;
                }

                // Clamps the stored date into the picker's range. For example, a date 120 days old
                // becomes MinDate (now minus 90 days), and a future date becomes MaxDate (now).
                if (this._job.XMLConfig.AuthDateDFeConsult > this.dateAuth.MaxDate)
                {
                    this.dateAuth.Value = this.dateAuth.MaxDate;
                }
                else if (this._job.XMLConfig.AuthDateDFeConsult < this.dateAuth.MinDate)
                {
                    this.dateAuth.Value = this.dateAuth.MinDate;
                }
                else
                {          
                    this.dateAuth.Value = this._job.XMLConfig.AuthDateDFeConsult;
                }

                this.txtDynDefinition.Text = this._job.DynamicField.Name;

                // Cold
                if (this._job.XMLConfig.MDFeColdConnectionID > 0)
                {
                    // The cold connection is refetched from the service by its stored code and
                    // replaces the job's current one. The name uses ?. so a code with no match
                    // leaves the box empty.
                    this._job.ColdConnection = _outputConnectionService.FindColdByCode(this._job.XMLConfig.MDFeColdConnectionID);
                    this.txtColdOutput.Text = this._job.ColdConnection?.name;
                }

                // Conexao retorno de dfe
                if (this._job.XMLConfig.MDFeConnectionDFeID > 0)
                {
                    // The DFe return connection is likewise refetched by its stored code,
                    // overwriting the object whose UF was saved earlier.
                    this._job.MDFeDfeConnection = this._outputConnectionService.FindMDFeByCode(System.Convert.ToInt32(this._job.XMLConfig.MDFeConnectionDFeID));
                    this.txtDFeOutput.Text = this._job.MDFeDfeConnection.name;
                }

                // Landscape MDFe Formulary
                if (this._job.XMLConfig.LandscapeFormularyMDFeID > 0)
                {
                    // Both formularies are refetched by their stored IDs. The text boxes below
                    // only show a name when the resulting formulary has an Id above 0.
                    this._job.LandscapeFormularyMDFe = _serviceFormulary.FindMDFeFormularyByCode(Convert.ToInt32(this._job.XMLConfig.LandscapeFormularyMDFeID));
                }

                // Portrait MDFe Formulary
                if (this._job.XMLConfig.PortraitFormularyMDFeID > 0)
                {
                    this._job.FormularyMDFe = _serviceFormulary.FindMDFeFormularyByCode(Convert.ToInt32(this._job.XMLConfig.PortraitFormularyMDFeID));
                }

                if (this._job.FormularyMDFe != null && this._job.FormularyMDFe.Id > 0)
                {
                    this.txtFormularyMDFe.Text = this._job.FormularyMDFe.SettingsName;
                }

                if (this._job.LandscapeFormularyMDFe != null && this._job.LandscapeFormularyMDFe.Id > 0)
                {
                    this.txtFormularyLandscape.Text = this._job.LandscapeFormularyMDFe.SettingsName;
                }

                // Each stored CNPJ is pushed into the grid control, in list order.
                foreach (var item in this._job.XMLConfig.CnpjList)
                {
                    this._cnpjControl.AddCnpj(item);
                }

                // Outside a central ambient both orientation buttons are left unchecked, since
                // they are hidden there.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    this.rbPortrait.Checked = this._job.XMLConfig.PrintDAMDFeInPortrait;
                    this.rbLandscape.Checked = !this._job.XMLConfig.PrintDAMDFeInPortrait;
                }
                else
                {
                    this.rbPortrait.Checked = false;
                    this.rbLandscape.Checked = false;
                }

                this.setting = false;
                // Runs the full refresh once, now that the setting flag is down: enabling,
                // FillJobVO, cold checks and validation.
                this.DoOperation();
            }
        }

        #endregion

        /// <summary>
        /// Adds a leading row with Id 0 and an empty name as the blank choice, then one row per
        /// export file format from the service. Rows are appended, not cleared, so this is run once
        /// from the constructor.
        /// </summary>
        private void GetNomenclatureConfig()
        {
            this.dtNomenclature.Rows.Add(new object[] { 0, string.Empty });
            this._exportFileFormatList = this._exportFileFormatService.GetAll();

            foreach (ExportFileFormatVO format in this._exportFileFormatList)
            {
                this.dtNomenclature.Rows.Add(new object[] { format.Id, format.Name });
            }
        }

        private void DoOperation()
        {
            // Re-entry guard: a call made while controls are being filled, or while this method is
            // already running, returns without effect.
            if (this.setting)
            {
                return;
            }

            this.setting = true;
            // The download-mode group is usable only when consulting not-received documents is
            // checked. The date picker is usable only when the auth-date option is chosen.
            this.gboxDownloadDFe.Enabled = this.chkDFeConsultNotReceivedDocuments.Checked;
            this.dateAuth.Enabled = this.rdbAuthDate.Checked;
            this.FillJobVO();
            // Runs after FillJobVO, so it sees whatever the job holds after that call.
            this.VerifyColdConnections();
            this.setting = false;
            // Validation runs after the guard is lowered, so it is evaluated on every completed
            // refresh.
            this.btnSave.Enabled = this.Validation();
        }

        /// <summary>
        /// Disables the consult-not-received checkbox when any CNPJ in the job's list is exactly 8
        /// characters long. It then decides whether the print and formulary panels are usable:
        /// always in a central ambient, otherwise only when a cold connection ID above 0 is set.
        /// </summary>
        private void VerifyColdConnections()
        {
            bool enableConsult = true;

            foreach (string cnpj in this._job.XMLConfig.CnpjList)
            {
                if (cnpj.Length == 8)
                {
                    enableConsult = false;
                    break;
                }
            }

            this.chkDFeConsultNotReceivedDocuments.Enabled = enableConsult;

            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                this.panelImpressao.Enabled = true;
                this.formPanelMDFe.Enabled = true;
                return;
            }

            if (this._job.XMLConfig.MDFeColdConnectionID > 0)
            {
                this.panelImpressao.Enabled = true;
                this.formPanelMDFe.Enabled = true;
                return;
            }

            // With no cold connection outside a central ambient, both panels are disabled. The
            // portrait formulary is also cleared, both on screen and on the job, so no formulary
            // stays attached without a cold connection.
            this.panelImpressao.Enabled = false;
            this.formPanelMDFe.Enabled = false;

            if (!string.IsNullOrEmpty(this.txtFormularyMDFe.Text))
            {
                this.txtFormularyMDFe.Text = string.Empty;
            }

            if (this._job.FormularyMDFe != null)
            {
                this._job.FormularyMDFe = null;
            }
        }

        /// <summary>
        /// Returns true only when CheckTorrelioEntryMDFeJob throws no BusinessException. Any other
        /// exception type passes through to the caller.
        /// </summary>
        private bool Validation()
        {
            try
            {
                // On success an information message is shown. Since DoOperation calls this on each
                // refresh, the message appears after every change that passes the check.
                this._service.CheckTorrelioEntryMDFeJob(this._job);
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (JalvaTec.eForms.VO.BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return false;
            }
        }
    }
}

/*
 * Builds the NF-e entry job dialog once, in its constructor. It resolves its business services
 * from two factories and calls GetNomenclatureConfig. It then creates three grid controls for
 * CNPJs, blocked CNPJs and event e-mails, docks each in its panel and wires it to a double-click
 * handler. It fills the UF combo and the environment-kind table, and limits the authorization date
 * to the last 90 days. The central-environment setting then decides which formulary control is
 * shown, which extra options become visible and where the printing fields sit.
 */
#region NameSpace

using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json;
using JalvaTec.Certificado.SDK.Consulta.VO;
using JalvaTec.Connector.Settings.ExceptionLog;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.Dynamics;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.EntryTorrelio;
using JalvaTec.Services.Business.IntegratorEsocial;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion NameSpace

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        #region TORRELIO DictionaryCold

        /// <summary>
        /// Cold connections keyed by string; starts empty, so lookups made right after construction
        /// find nothing rather than hitting null.
        /// </summary>
        private Dictionary<string, ColdConnectionVO> _coldConnectionlist = new Dictionary<string, ColdConnectionVO>();

        #endregion TORRELIO DictionaryCold

        #region TORRELIO List

        /// <summary>
        /// These three lists start empty, so nothing that runs after construction has to null-check
        /// them.
        /// </summary>
        private List<string> listCnpjZone = new List<string>();
        private List<string> _oldDfeCnpjList = new List<string>();
        private List<KeyValuePair<string, string>> _cfopCombinations = new List<KeyValuePair<string, string>>();

        #endregion TORRELIO List

        #region TORRELIO Table

        /// <summary>
        /// Created with the key "dtCertificate" as a field initializer, so the band exists before
        /// InitializeComponent runs.
        /// </summary>
        UltraGridBand ultraGridBand4 = new UltraGridBand("dtCertificate", -1);

        #endregion TORRELIO Table

        #region Constructor

        public TORRELIOEntryNFeJobDialog()
        {
            InitializeComponent();

            // Seven services come from the ConnectorMain factory and two from the
            // ConnectorServiceFactory singleton. Each result is cast directly, so a service of the
            // wrong type throws here and the dialog is never built.
            this._service = (ITorrelioJobService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            this._configService = (IConfigService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            this._emailService = (IEmailService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            this._outputConnectionService = (IOutputConnectionService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            this._coldService = (IColdService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            this._entryExecService = (IEntryExecutorService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
            this._exportFileFormatService = (IExportFileFormatService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);
            this._servicePrinter = (IPrinterService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);
            this._dynamicFieldsService = (IDynamicFieldService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);

            // Runs after all services are assigned and before any child control is created.
            GetNomenclatureConfig();

            // The height is the panel height minus the tool strip's height, and the control is
            // docked to the bottom, so the tool strip above it stays visible.
            _cnpjControl = new CnpjControlNFe();
            _cnpjControl.Width = this.cnpjPanel.Width;
            _cnpjControl.Height = cnpjPanel.Height - this.toolStrip.Height;
            _cnpjControl.Dock = DockStyle.Bottom;
            // A double-click on a row goes to AddDoubleClickCnpjRow; the blocked and event grids
            // below get their own handlers in the same way.
            _cnpjControl.AddDoubleClickRowEvent(AddDoubleClickCnpjRow);
            cnpjPanel.Controls.Add(_cnpjControl);

            _cnpjBlockedControl = new CnpjBlockedControlNFe();
            _cnpjBlockedControl.Width = this.cnpjBlockedPanel.Width;
            _cnpjBlockedControl.Height = cnpjBlockedPanel.Height - this.toolStrip2.Height;
            _cnpjBlockedControl.Dock = DockStyle.Bottom;
            _cnpjBlockedControl.AddDoubleClickRowEvent(AddDoubleClickCnpjBlockRow);
            cnpjBlockedPanel.Controls.Add(_cnpjBlockedControl);
            // The tooltip says that, after the unknown-operation or operation-not-performed events
            // are sent, an acknowledgement is sent and the document is downloaded if it is not
            // already stored. Environment.NewLine splits the text over two lines.
            toolTipManager.GetUltraToolTip(chkAutomaticKnowledgeForNegatives).ToolTipText = @"Após o envio dos Eventos de Desconhecimento da operação ou Operação não realizada será enviada uma ciência e " + Environment.NewLine + "feito o download do documento automaticamente, caso o mesmo ainda não esteja na base.";

            _eventControl = new EntryEventEmailControl();
            _eventControl.Width = this.eventPanel.Width;
            _eventControl.Height = eventPanel.Height - this.toolStrip.Height;
            _eventControl.Dock = DockStyle.Bottom;
            _eventControl.AddDoubleClickRowEvent(AddDoubleClickEventRow);
            eventPanel.Controls.Add(_eventControl);

            LoadComboUF();

            // MinDate is set before MaxDate, and both come from separate DateTime.Now reads.
            // Opened at any moment, the picker offers exactly that moment back to 90 days earlier.
            dateAuth.MinDate = DateTime.Now.AddDays(-90);
            dateAuth.MaxDate = DateTime.Now;

            // Clearing first keeps the three environment rows from piling up again; the combo then
            // starts at value 0.
            dtAmbientKinds.Clear();
            dtAmbientKinds.Rows.Add("0", "Não informado");
            dtAmbientKinds.Rows.Add("1", "Produção");
            dtAmbientKinds.Rows.Add("2", "Homologação");
            cmbAmbientKind.Value = 0;


            // This control is built in both environments, so the field is never null, but it is
            // added to formularyPanel only in the non-central branch.
            _formularyControl = new FormularyControl(this);


            // The central-environment flag is read once, so changing it later does not rearrange
            // an already open dialog.
            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                chxDFeForDocumentsReceivedByEmail.Visible = true;
                chkUtilizeManualDfe.Visible = true;
                groupBoxCentralSolucoes.Visible = true;

                // In central mode this control takes the formulary panel instead of
                // _formularyControl.
                _centralFormularyControl = new CentralFormularyControl(this);
                _centralFormularyControl.Width = this.formularyPanel.Width;
                _centralFormularyControl.Height = this.formularyPanel.Height;
                _centralFormularyControl.Dock = DockStyle.Top;
                formularyPanel.Controls.Add(_centralFormularyControl);

                // The print panel grows to 518x490 to make room for the extra controls. The
                // printer, raw-data and forms-connection rows move 29 to 30 px lower than in the
                // non-central branch (the printer label is at y 139 instead of 109), and the logo
                // and PJL labels move 25 px lower.
                panelImpressao.Size = new System.Drawing.Size(518, 490);

                labelPrinter.Location = new System.Drawing.Point(15, 139);
                txtPrinter.Location = new System.Drawing.Point(188, 134);
                btnFindPrinter.Location = new System.Drawing.Point(422, 133);
                btnCleanPrinter.Location = new System.Drawing.Point(452, 133);

                labelComandosImpressao.Location = new System.Drawing.Point(15, 166);
                txtRawData.Location = new System.Drawing.Point(188, 162);

                labelFormsConnection.Location = new System.Drawing.Point(15, 193);
                txtFormsConnection.Location = new System.Drawing.Point(188, 189);
                btnFindFormsConnection.Location = new System.Drawing.Point(422, 188);
                btnCleanFormsConnection.Location = new System.Drawing.Point(452, 188);

                labelLogotipo.Location = new System.Drawing.Point(2, 223);
                labelComandosPJL.Location = new System.Drawing.Point(2, 283);

                // The existing dynamic-field definition becomes the portrait one, and the
                // landscape field, its buttons and the break-options group are shown.
                LabelDynDefinition.Text = "Campos dinâmicos (Retrato):";
                labelDynDefinitionLandscape.Visible = true;
                txtDynDefinitionLandscape.Visible = true;
                btnFindDefinitionLandscape.Visible = true;
                btnClearDefinitionLandscape.Visible = true;
                groupBoxQuebras.Visible = true;
            }
            else
            {
                // The plain formulary control fills the top of the panel.
                _formularyControl.Width = this.formularyPanel.Width;
                _formularyControl.Height = this.formularyPanel.Height;
                _formularyControl.Dock = DockStyle.Top;
                formularyPanel.Controls.Add(_formularyControl);

                // These positions keep the same x columns as the central layout but sit higher,
                // because the central-only controls are not shown.
                labelPrinter.Location = new System.Drawing.Point(15, 109);
                txtPrinter.Location = new System.Drawing.Point(188, 105);
                btnFindPrinter.Location = new System.Drawing.Point(422, 105);
                btnCleanPrinter.Location = new System.Drawing.Point(452, 105);

                labelComandosImpressao.Location = new System.Drawing.Point(15, 137);
                txtRawData.Location = new System.Drawing.Point(188, 133);

                labelFormsConnection.Location = new System.Drawing.Point(15, 163);
                txtFormsConnection.Location = new System.Drawing.Point(188, 160);
                btnFindFormsConnection.Location = new System.Drawing.Point(422, 159);
                btnCleanFormsConnection.Location = new System.Drawing.Point(452, 159);

                labelLogotipo.Location = new System.Drawing.Point(2, 198);
                labelComandosPJL.Location = new System.Drawing.Point(2, 258);
            }
        }

        #endregion Constructor
    }
}

/*
 * Builds the CT-e job settings dialog. The constructor gets each business service it needs from
 * the connector's service factory. It shows or hides the job options and sizes and docks the group
 * boxes. It embeds a form control built from the given job. It then switches the CT-e form fields
 * between a portrait/landscape layout (central ambient) and a single-form layout with fixed
 * positions. The offline/EPEC/FSDA checkbox row is placed at runtime: once while the constructor
 * runs, through the tooltip setup, and again when the dialog is shown, after the offline info
 * icon's visibility is taken from whether the offline checkbox is enabled. Nomenclature
 * configuration is loaded as the last constructor step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.BusinessObjectIntegration.Adapter.Utils;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.XmlData.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ServiceStack.Common.Extensions;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    public partial class CTeJobDialog : Form
    {
        #region Properties

        /// <summary>
        /// Created empty with the field, so code using the list never sees null.
        /// </summary>
        private List<FormularyDefault> _formsToRemove = new List<FormularyDefault>();
        private List<ExportFileFormatVO> _exportFileFormatList = new List<ExportFileFormatVO>();


        #endregion

        #region contructors
        /// <summary>
        /// Stores the connection type, resolves services, configures controls and hosts a form
        /// control for the given job. InitializeComponent must run first because every later step
        /// uses designer-created controls such as picOfflineInfo and formPanel.
        /// </summary>
        public CTeJobDialog(OutputConnectionEnum type, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            InitializeComponent();
            // Lays out the contingency row while the icon still has its designer visibility; the
            // Shown handler lays it out again once that visibility has been set.
            InitializeOfflineInfoToolTip();

            Shown += CTeJobDialog_Shown;

            _typeConnection = type;
            // Each service is looked up by its ServiceConst key and cast directly, so a factory
            // result of another type throws InvalidCastException, while a null result passes
            // through unchanged.
            _service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            _serviceFormulary = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);
            _servicePrinter = (IPrinterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Printer);
            _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            _outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _datacenterService = (IDatacenterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Datacenter);
            _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            _exportFileFormatService = (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);

            // Disposes and detaches any existing form control before a new one is added to
            // formPanel.
            if (_formControl != null)
            {
                _formControl.Dispose();
                formPanel.Controls.Clear();
            }

            // The option can only be changed when the general setting for printing documents with
            // a contingency emission type is on.
            chkUseDirectPrintConfigFromOutputConn.Enabled = GeneralSettings.Instance.GeneralSettingsConfig.PrintDocWithContingencyEmissionType;

            #region Visibility defines

            // Separador
            chkUseOnlyFormsOutput.Visible = true;
            chkNotPrintDetVag.Visible = true;
            chkAddValueQRCode.Visible = true;
            chkHideRemDocuments.Visible = true;
            chkGrouped.Visible = true;
            // Widens the checkbox to 400 px and keeps its current height.
            chkGenerateErrorIntegrationOnSchemaFail.Size = new Size(400, chkGenerateErrorIntegrationOnSchemaFail.Size.Height);
            chkCalculateContingencyDate.Visible = true;

            // Geral
            groupBoxSVC.Visible = true;
            groupBoxSVCReturn.Visible = true;

            groupBoxNormal.Size = new Size(558, 167);
            groupBoxSVC.Size = new Size(558, 136);

            // Return options dock at the top and SVC return options at the bottom of their shared
            // container.
            groupBoxReturn.Dock = DockStyle.Top;
            groupBoxSVCReturn.Dock = DockStyle.Bottom;

            groupBoxEPEC.Visible = true;
            chkPrintCCe.Visible = true;
            chkSearchColdDoc.Visible = true;
            chkHandleResentDocumentAsReprint.Visible = true;
            chkHandleResentDocumentAsIntegration.Visible = true;
            lblEventsJobKey.Visible = true;
            txtEventsJobKey.Visible = true;

            // The remote print button appears only when remote printing is configured.
            btnRemotePrint.Visible = GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint;

            btnPublishForms.Visible = RegConfig.Instance.IsDataCenter;
            btnPublishConfigs.Visible = RegConfig.Instance.IsDataCenter;

            #endregion

            // Opens the dialog on the first tab.
            tabCtrlJob.Tabs[0].Selected = true;
            _formControl = new JalvaTec.Connector.Settings.Controls.Job.FormControl(job);
            _formControl.Width = formPanel.Width;
            // Leaves room for the tool strip: for a 300 px panel and a 25 px strip, the
            // bottom-docked control is 275 px tall.
            _formControl.Height = formPanel.Height - toolStrip.Height;
            _formControl.Dock = DockStyle.Bottom;
            // Row double-clicks in the form control are routed to AddDoubleClickRow.
            _formControl.AddDoubleClickRowEvent(AddDoubleClickRow);
            formPanel.Controls.Add(_formControl);

            // Central ambient shows separate portrait and landscape form fields, plus orientation
            // choices and the XObs print breaker.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                lblCTeForm.Text = "Retrato:";
                lblCTeFormContingency.Text = "Retrato(Contingência):";
                lblCTeFormLandscape.Visible = true;
                lblCTeFormContingencyLandscape.Visible = true;
                txtFormularyCTeLandscape.Visible = true;
                txtContingencyFormularyCTeLandscape.Visible = true;
                btnCTeFormLandscape.Visible = true;
                btnCTeFormContingencyLandscape.Visible = true;
                rbPortraitLandscape.Visible = true;
                rbLandscape.Visible = true;
                rbPortrait.Visible = true;
                lbXObsLandscape.Visible = true;
                txtXObsPrintBreaker.Visible = true;
            }
            else
            {
                lblCTeForm.Text = "Formulário CT-e:";
                lblCTeFormContingency.Text = "Formulário CT-e(Contingência):";
                lblCTeFormLandscape.Visible = false;
                lblCTeFormContingencyLandscape.Visible = false;
                txtFormularyCTeLandscape.Visible = false;
                txtContingencyFormularyCTeLandscape.Visible = false;
                btnCTeFormLandscape.Visible = false;
                btnCTeFormContingencyLandscape.Visible = false;
                rbPortraitLandscape.Visible = false;
                rbLandscape.Visible = false;
                rbPortrait.Visible = false;
                // With the landscape fields hidden, the remaining controls get fixed coordinates,
                // with columns at X 9, 187 and 477 so each form row's label, text box and button
                // line up.
                lblCTeForm.Location = new System.Drawing.Point(9, 19);
                txtFormularyCTe.Location = new System.Drawing.Point(187, 16);
                btnCTeForm.Location = new System.Drawing.Point(477, 14);
                lblCTeFormContingency.Location = new System.Drawing.Point(9, 46);
                txtContingencyFormularyCTe.Location = new System.Drawing.Point(187, 43);
                btnCTeFormContingency.Location = new System.Drawing.Point(477, 41);
                ultraLabel18.Location = new System.Drawing.Point(9, 77);
                txtNPrint.Location = new System.Drawing.Point(136, 72);
                ultraLabel15.Location = new System.Drawing.Point(194, 77);
                txtInitialTag.Location = new System.Drawing.Point(259, 72);
                ultraLabel10.Location = new System.Drawing.Point(387, 77);
                txtFinalTag.Location = new System.Drawing.Point(440, 72);
                ultraGroupBox8.Location = new System.Drawing.Point(-1, 99);
                ultraGroupBox9.Location = new System.Drawing.Point(-1, 177);
                ultraGroupBox3.Location = new System.Drawing.Point(9, 249);
            }

            // Runs after all controls are configured and placed.
            GetNomenclatureConfig();
        }

        /// <summary>
        /// The icon's visibility follows the offline checkbox: hidden when it is enabled, shown
        /// when it is disabled. The row is then laid out again, because EPEC's position depends on
        /// that visibility.
        /// </summary>
        private void CTeJobDialog_Shown(object sender, EventArgs e)
        {
            // Skips the visibility update when the icon control does not exist.
            if (picOfflineInfo != null)
            {
                picOfflineInfo.Visible = !chkUseOffline.Enabled;
            }

            UpdateContingencyOptionsLayout();
        }

        /// <summary>
        /// Attaches a hint to the info icon saying to disable EPEC and/or FSDA to enable the
        /// option. It then places the contingency row.
        /// </summary>
        private void InitializeOfflineInfoToolTip()
        {
            _offlineInfoToolTip = new ToolTip();
            _offlineInfoToolTip.SetToolTip(picOfflineInfo, "Desabilite o EPEC e/ou FSDA para ativar a opção");
            UpdateContingencyOptionsLayout();
        }

        /// <summary>
        /// Lays out the offline, info icon, EPEC and FSDA controls left to right on the offline
        /// checkbox's row. Each checkbox width comes from its measured text, so changing labels or
        /// fonts does not cause overlaps.
        /// </summary>
        private void UpdateContingencyOptionsLayout()
        {
            // No icon means nothing to place; the checkboxes keep their designer layout.
            if (picOfflineInfo == null)
            {
                return;
            }

            // Aqui, mantemos os checkboxes na mesma linha (y base da linha), mas recalculamos os X dinamicamente
            // para evitar dependência de larguras fixas do designer.
            int y = chkUseOffline.Top;
            int defaultCheckboxGap = 0;        // ajuste fino entre checkboxes
            int defaultInfoIconGapToOffline = 0;  // ajuste fino entre ícone offline e texto offline
            int defaultInfoIconGapToEpec = 8;     // espaço do ícone antes do texto EPEC

            // Adds 22 px to the measured text width for the check glyph and padding: text
            // measuring 80 px gives a 102 px checkbox.
            chkUseOffline.Width = TextRenderer.MeasureText(chkUseOffline.Text, chkUseOffline.Font).Width + 22;
            chkUseEPEC.Width = TextRenderer.MeasureText(chkUseEPEC.Text, chkUseEPEC.Font).Width + 22;
            chkUseFSDA.Width = TextRenderer.MeasureText(chkUseFSDA.Text, chkUseFSDA.Font).Width + 22;

            // 1) Posiciona offline no início da linha compartilhada (logo após o rádio SVC/SP).
            chkUseOffline.Location = new Point(rbSVCSP.Right + 1, y);

            // 2) Posiciona o ícone à direita da label de offline.
            picOfflineInfo.Location = new Point(
                chkUseOffline.Right + defaultInfoIconGapToOffline,
                chkUseOffline.Top + ((chkUseOffline.Height - picOfflineInfo.Height) / 2));

            // 3) EPEC continua na mesma linha.
            //    Se o ícone estiver habilitado (visível), ocupa um espaço de largura dele + gap configurado no defaultInfoIconGapToEpec.
            //    Caso contrário (invisível), o EPEC usa apenas o espaço do offline + gap configurado no defaultCheckboxGap.
            //    Os espaços são calculados em cada execução, sem valores fixos de X no layout.
            int epecStartX = picOfflineInfo.Visible
                ? picOfflineInfo.Right + defaultInfoIconGapToEpec
                : chkUseOffline.Right + defaultCheckboxGap;

            // Example: with offline ending at X 300 and a 16 px icon, EPEC starts at 324 if the
            // icon is visible and at 300 if it is hidden.
            chkUseEPEC.Location = new Point(epecStartX, y);
            // FSDA follows EPEC directly, since the checkbox gap is 0.
            chkUseFSDA.Location = new Point(chkUseEPEC.Right + defaultCheckboxGap, y);
        }

        #endregion
    }
}

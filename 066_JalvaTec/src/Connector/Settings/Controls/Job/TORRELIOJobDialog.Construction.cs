/*
 * Sets up a job settings dialog for one of two output connection kinds. The constructor first gets
 * its services from the main connector's factory. It then switches on the connection type to show,
 * hide, enable or move tabs and controls. After that it embeds a FormControl built from the job,
 * fills the contingency-type and ERP-state tables, and calls GetNomenclatureConfig. For Forms most
 * NFe-specific tabs and options are hidden, and the print panel keeps only the logo and ZPL
 * groups. For NFe the extra options appear, some of them depending on general settings, datacenter
 * mode, central ambient mode or the database provider.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog : Form
    {
        /// <summary>
        /// Created empty with each dialog instance, so code that reads it never finds null.
        /// </summary>
        private List<FormularyVO> _formsToRemove = new List<FormularyVO>();

        /// <summary>
        /// Also starts as an empty list per dialog instance rather than null.
        /// </summary>
        private List<string> _oldDfeCnpjList = new List<string>();

        /// <summary>
        /// The connection type decides the whole layout adjustment below, while the job object is
        /// only handed to the embedded FormControl.
        /// </summary>
        public TORRELIOJobDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum type, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Must run before anything else here, because every later step reads or changes
            // controls that the designer code creates.
            InitializeComponent();
            this._typeConnection = type;
            // Each service is fetched by a ServiceConst key and cast directly, so a key that
            // yields an object of another type throws InvalidCastException while the dialog is
            // being built.
            _service = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            _serviceFormulary = (JalvaTec.Services.Business.Formulary.IFormularyService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Formulary);
            _servicePrinter = (JalvaTec.Services.Business.Printer.IPrinterService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Printer);
            _emailService = (JalvaTec.Services.Business.Email.IEmailService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Email);
            _outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _datacenterService = (IDatacenterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Datacenter);
            _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            _exportFileFormatService = (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);

            // Disposes any existing FormControl and empties formPanel before the new one is added
            // further down, so the panel holds a single instance.
            if (_formControl != null)
            {
                _formControl.Dispose();
                formPanel.Controls.Clear();
            }

            // Only Forms and NFe are handled; any other connection type keeps the designer's
            // default tab and control state.
            switch (this._typeConnection)
            {
                case JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.Forms:
                    this.Text = "TORRELIO-FormsJob";
                    chkUseEPEC.Visible = false;

                    // Tabs are addressed by position, so these indexes must match the designer's
                    // tab order, and the collection needs at least 19 tabs for index 18 to exist.
                    tabCtrlJob.Tabs[1].Visible = false;
                    tabCtrlJob.Tabs[3].Visible = false;
                    tabCtrlJob.Tabs[6].Visible = false;
                    tabCtrlJob.Tabs[7].Visible = false;
                    tabCtrlJob.Tabs[8].Visible = false;
                    tabCtrlJob.Tabs[9].Visible = false;
                    tabCtrlJob.Tabs[10].Visible = false;
                    tabCtrlJob.Tabs[12].Visible = false;
                    tabCtrlJob.Tabs[17].Visible = false;
                    tabCtrlJob.Tabs[18].Visible = false;

                    // The access-key option is both disabled and hidden, so it cannot be changed
                    // in the Forms layout.
                    chkIgnoreAccessKeyChanges.Enabled = false;
                    chkIgnoreAccessKeyChanges.Visible = false;

                    txtDll.Enabled = false;
                    txtIntegration.Enabled = false;
                    btnDllFind.Enabled = false;
                    btnFindIntegration.Enabled = false;
                    btnCleanDLL.Enabled = false;
                    btnCleanIntegration.Enabled = false;

                    chkValidateDocuments.Enabled = false;
                    chkValidateSchemasBeforeSend.Enabled = false;
                    chkValidateUFBeforeSend.Enabled = false;
                    chkGenerateErrorIntegration.Visible = false;
                    txtCertificateName.Enabled = false;
                    btnSelecJobCertificate.Enabled = false;
                    cmbNomenclature.Enabled = false;
                    txtJobKey.Enabled = false;
                    chkGenerateErrorIntegrationOnSchemaFail.Visible = false;
                    chkSimplifiedHeader.Visible = false;

                    chkUseSVC.Visible = false;
                    pnlSVCCTe.Visible = false;
                    pnlSVCNFe.Visible = false;
                    lblSVC.Visible = false;
                    txtSVC.Visible = false;
                    btnSVC.Visible = false;
                    btnCleanSVC.Visible = false;
                    // With every SVC control hidden for Forms, scrolling on the automation panel
                    // is switched off.
                    pnlAutEnvScroll.AutoScroll = false;

                    chkPrintCCe.Visible = false;
                    chkHandleResentDocumentAsReprint.Visible = false;
                    chkSearchAutomaticallyB2BForCancel.Visible = false;
                    chkSearchAutomaticallyB2BForCCe.Visible = false;
                    chkAgroupProductLots.Visible = false;
                    chkUsedEmailDestForSendB2B.Visible = false;
                    chkIntegrarReenvios.Visible = false;
                    chkIntegrateProc.Visible = false;
                    chkIntegrateProcEvt.Visible = false;
                    chkRemoveSpecialAndAccentedCharacters.Visible = false;
                    this.label1.Visible = false;
                    cmbEncodeCompactType.Visible = false;
                    lblJobKey.Visible = false;
                    txtJobKey.Visible = false;
                    chkGenerateErrorIntegration.Visible = false;
                    chkValidateDocuments.Visible = false;
                    chkValidateSchemasBeforeSend.Visible = false;
                    chkValidateUFBeforeSend.Visible = false;
                    lblEventsJobKey.Visible = false;
                    txtEventsJobKey.Visible = false;

                    chkReduceInfAdFiscoTag.Visible = false;

                    chkEnableSefazUnstableControl.Visible = false;
                    txtContingencyEPECTotalPrint.Visible = false;
                    txtSyncParalelism.Visible = false;
                    chkUseSyncWS.Visible = false;
                    label5.Visible = false;
                    chkUseFSDA.Visible = false;

                    // Moves the file-final-tag label and text box to fixed pixel positions, so
                    // they fill space left by hidden controls; these coordinates must follow any
                    // change to the designer layout.
                    ultraLabel23.Location = new System.Drawing.Point(9, 44);
                    txtFileFinalTag.Location = new System.Drawing.Point(172, 40);

                    // Hides every control on the print panel, and only the logo and ZPL groups are
                    // shown again afterwards, stacked at y = 5 and y = 55.
                    foreach (Control configs in this.panelImpressao.Controls)
                    {
                        configs.Visible = false;
                    }

                    gbLogotipo.Visible = true;
                    gbLogotipo.Location = new System.Drawing.Point(5, 5);

                    gbZpl.Visible = true;
                    gbZpl.Location = new System.Drawing.Point(5, 55);
                    break;

                case JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.NFe:
                    this.Text = "TORRELIO-NFeJob";
                    // Tab 3 appears only when a DFe config exists and it uses the DFe service for
                    // consultations; the null check comes first so a missing config just hides the
                    // tab.
                    tabCtrlJob.Tabs[15].Visible = true;
                    tabCtrlJob.Tabs[16].Visible = true;
                    tabCtrlJob.Tabs[3].Visible = GeneralSettings.Instance.DFeConfig != null && GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe;

                    chkCreateProductLine.Visible = true;
                    chkGrouped.Visible = true;
                    chkUseOnlyFormsOutput.Visible = true;
                    chkUseMedicalSummaryLine.Visible = true;
                    chkIgnoreFirstMedicalLine.Visible = true;
                    chkIgnoreMedicalData.Visible = true;
                    chkAutomaticPrintForCancel.Visible = true;

                    lbContingencyType.Visible = true;
                    cmbContingencyType.Visible = true;

                    // The publish buttons are shown only when the registry config marks this
                    // install as a datacenter.
                    btnPublishForms.Visible = RegConfig.Instance.IsDataCenter;
                    btnPublishConfigs.Visible = RegConfig.Instance.IsDataCenter;

                    lblEventsJobKey.Visible = true;
                    txtEventsJobKey.Visible = true;

                    // NFe shows the NFe SVC panel and keeps the CTe one hidden.
                    chkUseSVC.Visible = true;
                    pnlSVCNFe.Visible = true;
                    pnlSVCCTe.Visible = false;
                    lblSVC.Visible = true;
                    txtSVC.Visible = true;
                    btnSVC.Visible = true;
                    btnCleanSVC.Visible = true;
                    groupBoxSVC.Visible = true;
                    groupBoxSVCReturn.Visible = true;
                    // Gives the SVC group a fixed 558x136 size and docks the two return groups at
                    // opposite edges, so the normal return settings sit at the top and the SVC
                    // return settings at the bottom.
                    groupBoxSVC.Size = new System.Drawing.Size(558, 136);
                    groupBoxReturn.Dock = DockStyle.Top;
                    groupBoxSVCReturn.Dock = DockStyle.Bottom;

                    groupBoxEPEC.Visible = true;
                    chkIgnoreAccessKeyChanges.Size = new System.Drawing.Size(380, chkIgnoreAccessKeyChanges.Size.Height);

                    chkHandleResentDocumentAsReprint.Visible = true;
                    chkPrintCCe.Visible = true;
                    chkSendPdfB2bShortName.Visible = true;
                    chkSearchAutomaticallyB2BForCancel.Visible = true;
                    chkSearchAutomaticallyB2BForCCe.Visible = true;
                    chkUsedEmailDestForSendB2B.Visible = true;
                    chkCreateNewColdUser.Visible = true;
                    chkGenerateConciliationPendingIntegration.Visible = true;

                    this.lblERPState.Visible = true;
                    this.cmbERPState.Visible = true;

                    #region Configs DFe
                    ultraGroupBox2.Visible = true;
                    chkGenerateDateHour.Visible = false;
                    lblIntervalBetweenReconsults.Visible = true;
                    txtReconsultInterval.Visible = true;
                    lblSegundos.Visible = true;
                    lblIntervalBetweenResends.Visible = true;
                    txtResendInterval.Visible = true;
                    lblSegundosResends.Visible = true;
                    #endregion

                    chkFileEnvAsPrintBatch.Visible = true;
                    chkReplicateNfciToInfAdProd.Visible = true;
                    txtInfAdicInfCplLineBreakerCharacters.Visible = true;
                    txtInfAdicPrintBreaker.Visible = true;
                    // Remote print appears only when general settings enable it.
                    btnRemotePrint.Visible = GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint;
                    chkReduceInfAdFiscoTag.Visible = true;
                    chkEnableSefazUnstableControl.Visible = true;
                    // This option can be used only when printing documents with the contingency
                    // emission type is turned on in general settings.
                    chkUseDirectPrintConfigFromOutputConn.Enabled = GeneralSettings.Instance.GeneralSettingsConfig.PrintDocWithContingencyEmissionType;
                    chkAutomateIfOnlySvcIsActive.Visible = true;
                    txtContingencyEPECTotalPrint.Visible = true;
                    chkBlockSendWithoutPix.Visible = true;
                    chkAgroupProductLots.Visible = true;
                    chkAnaliseDeDados.Visible = true;
                    chkConciliacaoFinanceira.Visible = true;
                    ultraLabel26.Text = "Definição de campos dinâmicos:";

                    // Finds the return automation tab by its exact caption instead of a fixed
                    // index. A tab with this caption must exist, or the index used below stays -1.
                    int indexAbaRetorno = -1;
                    for (int i = 0; i < tabCtrlJob.Tabs.Count; i++)
                    {
                        if (tabCtrlJob.Tabs[i].Text == "Automatização - Retorno")
                        {
                            indexAbaRetorno = i;
                            break;
                        }
                    }
                    // default for bool is false, so the return automation tab is hidden for NFe
                    // jobs.
                    tabCtrlJob.Tabs[indexAbaRetorno].Visible = default;

                    // The receive timeouts start empty and the return automation options start
                    // unchecked, for both the normal and the SVC paths.
                    txtReceiveTimeout.Value = null;
                    chkAutomateCanInu.Checked = default;
                    chkAutomateContingDocGenReturn.Checked = default;
                    txtSVCReceiveTimeout.Value = null;
                    chkAutomateCanInuCSV.Checked = default;
                    chkAutomateContingencyDocumentsGenerationReturnSVC.Checked = default;
                    // The Sefaz-unstable option was made visible above but is disabled here, so
                    // for NFe it is shown without being editable.
                    chkEnableSefazUnstableControl.Enabled = false;

                    // Central ambient mode adds sync, duplicate and portal options, and splits the
                    // PDF breaker and dynamic-field settings into portrait and landscape.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        chkUseSyncWS.Visible = true;
                        txtSyncParalelism.Visible = true;
                        label5.Visible = true;
                        grpDuplicate.Visible = true;
                        chkDeliveryProhibited.Visible = true;
                        chkPrintPortal.Visible = true;
                        chkFCP.Visible = true;
                        lbinfAdic.Text = "Quantidade para quebra do PDF no campo de informação complementares retrato:";

                        lbInfAdicLandscape.Visible = true;
                        txtInfAdicPrintBreakerLandscape.Visible = true;
                        ultraLabel26.Text = "Campos dinâmicos (Retrato):";
                        lblDefinitionLandscape.Visible = true;
                        txtDynDefinitionLandscape.Visible = true;
                        btnFindDefinitionLandscape.Visible = true;
                        btnClearDefinitionLandscape.Visible = true;
                        // The taller group size leaves room for the landscape dynamic-field row
                        // shown just above.
                        grpDynamicFields.Size = new System.Drawing.Size(559, 72);

                        // These assignments override the earlier NFe settings. The ERP state
                        // selector and the DFe config group are hidden again, and date-hour
                        // generation is shown.
                        lblERPState.Visible = false;
                        cmbERPState.Visible = false;
                        ultraGroupBox2.Visible = false;
                        chkGenerateDateHour.Visible = true;
                        chkDontModifyInfCpl.Visible = true;
                        chkBlockSendWithoutPix.Visible = true;
                    }

                    // Blocking cancellation or disablement until EPEC sync is offered only when
                    // the database provider is SQL Server.
                    if (RegConfig.Instance.Provider == DBProviders.SQLServer)
                    {
                        chkBlockCanInuUntilEpecSync.Visible = true;
                    }
                    break;
            }

            // Runs after all visibility changes, so the dialog always opens on the first tab
            // whatever the connection type.
            tabCtrlJob.Tabs[0].Selected = true;
            // Height is the panel height minus the toolbar height, and docking at the bottom keeps
            // the toolbar visible above the grid. Row double-clicks in the embedded grid are
            // routed to AddDoubleClickRow.
            _formControl = new FormControl(job);
            _formControl.Width = formPanel.Width;
            _formControl.Height = formPanel.Height - toolStrip.Height;
            _formControl.Dock = DockStyle.Bottom;
            _formControl.AddDoubleClickRowEvent(new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(AddDoubleClickRow));
            formPanel.Controls.Add(_formControl);

            // Each contingency-type row holds the emission type's integer value and its display
            // text, with FSDA first and FS second.
            dsContingencyType.Tables[0].Rows.Add(new object[] { (int)JalvaTec.eForms.Services.Business.ContingencySeries.ContingencySeriesEmissionType.FSDA, "FSDA" });
            dsContingencyType.Tables[0].Rows.Add(new object[] { (int)JalvaTec.eForms.Services.Business.ContingencySeries.ContingencySeriesEmissionType.FS, "FS" });

            // Both lookup sources are filled only after the controls and FormControl are in place.
            this.GetERPStates();
            this.GetNomenclatureConfig();
        }

        /// <summary>
        /// Fills the ERP state table used by the ERP state selector. Its first row is 0 with the
        /// label "Não controlar", followed by one row per NFeStatesEnum value, holding the integer
        /// value and the enum value itself as display. If the enum defines a member equal to 0, the
        /// table will hold two rows with key 0.
        /// </summary>
        private void GetERPStates()
        {
            this.tbERPState.Rows.Add(new object[] { 0, "Não controlar" });

            // Enum.GetValues returns members in order of their underlying value, not declaration
            // order, so the rows after the fixed first row follow that order.
            foreach (var value in Enum.GetValues(typeof(JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum)))
            {
                this.tbERPState.Rows.Add(new object[] { (int)value, value });
            }
        }
    }
}

/*
 * Builds and fills the general settings control. The constructor resolves the business services
 * from the shared factory and builds the lookup tables behind the combo boxes. It then loads all
 * stored configuration into the tabs and shows or hides tabs according to RegConfig flags, a
 * registry key, the signed-in user and the database provider. LoadData reloads either every area
 * or only the selected tab, with the setting flag raised while controls are filled. Each Load
 * method reads one configuration object, falls back to a new default object when nothing is
 * stored, keeps it in a field and copies its values into the tab's controls. Per-area change
 * flags, reset together by SetChanged, decide through Saved whether unsaved edits remain.
 */
using Microsoft.Win32;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver { 
    /// <summary>
    /// True only when every per-area change flag is false, so one edited area is enough to make it
    /// false. SetChanged writes one value to these same flags, so a new flag must be added in both
    /// places to be tracked and reset.
    /// </summary>
    public bool Saved => !_configGeralChanged && !_contingenciaChanged && !_b2bChanged && !_dfeChanged
                         && !_coldChanged && !_parametrosConversaoChanged && !_acessoProxyChanged && !_connectionStringChanged
                         && !_impressaoChanged && !_documentoEntradaChanged && !_certificadosChanged && !_adeChanged
                         && !_remotePrintChanged && !_reprocessamentoAutomaticoChanged && !_federacaoChanged && !_coldImportChanged 
                         && !_eventReasonsChanged && !_datacenterChanged && !_numberFailureChanged && !_frontEndChanged && !_connectionsChanged && !_centralChanged && !_pixChanged && !_oktaChanged;

    /// <summary>
    /// Created up front so these start as empty objects and lists instead of null.
    /// </summary>
    ConfigColdImportXmlVO _coldImportXml = new ConfigColdImportXmlVO();
    List<string> _lstErrorMessages = new List<string>();
    List<string> _connectorServices = new List<string>();

    /// <summary>
    /// Order matters here. Services are resolved first because LoadData and the tab checks below
    /// call them. InitializeComponent must run before any control is touched. DataBindCombobox
    /// fills the lookup tables before LoadData assigns combo values, so those values have rows to
    /// match.
    /// </summary>
    public GeneralSettingsControl()
    {
        // Each service is fetched by its key from the shared factory and cast to its interface; an
        // object of another type for a key would throw InvalidCastException here, during
        // construction.
        _service = (IConfigService) ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
        _emailService = (IEmailService)
            ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
        _jobService =
                (ITorrelioJobService) ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        _contingencySeriesService =
                (IContingencySeriesService) ConnectorMain.Instance.Factory.GetService(ServiceConst.ContingencySeries);
        _eventReasonsService =
                (IEventReasonsService) ConnectorMain.Instance.Factory.GetService(ServiceConst.EventReasons);
        _instancesService = (IConnectorInstanceService)ConnectorMain
            .Instance.Factory.GetService(ServiceConst.ConnectorInstance);
        _outputConnectionService =
                (IOutputConnectionService)ConnectorMain.Instance.
                        Factory.GetService(ServiceConst.OutputConnection);
        _remoteOutputConnectionService =
                (IOutputConnectionService)ConnectorMain.Instance.Factory.
                        GetService(ServiceConst.OutputConnection);
        _coldService =
                (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
        _datacenterService =
                (IDatacenterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Datacenter);
        _coldFileGeneratorInstanceService = (IColdFileGeneratorInstanceService) ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdFileGeneratorInstance);
        _dfeConfigService =
                (IDFeConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeConfigService);
        _dfeInstanceService =
                (IDFeInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeInstanceService);
        _entryDestConsultService =
                (IEntryDestConsultService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);
        _dfeResultService = (IDFeResultService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeResultService);
        _processService = (IProcessService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Process);
        _numberFailureService = (IDocNumberFailureService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DocNumberFailureService);

        InitializeComponent();     
        DataBindCombobox();
        LoadData(false);
        // Tab visibility follows flags on RegConfig.Instance. The contingency series tab is only
        // enabled when a job exists that generates contingency documents automatically.
        tabColdImport.Tab.Visible = RegConfig.Instance.XmlImportEnable;
        tabContingencySeries.Tab.Enabled = _jobService.ExistsNFeOrCTeJobWithAutomaticContingencyDocGen();
        tabDatacenter.Tab.Visible = RegConfig.Instance.IsDataCenter;

        // The cold processor group shows only when the new cold service is in use, and the
        // front-end tab only under the IsSELDERIX flag.
        groupColdProcessor.Visible = RegConfig.Instance.ColdUseNewService;

        ultraTabPageControlFrontEnd.Tab.Visible = RegConfig.Instance.IsSELDERIX;

        // The central tab starts hidden and is revealed further down only for one specific user
        // name on a ConnectorSqlServerProvider.
        tabCentral.Tab.Visible = false;

        // Tab 12 is shown only when this subkey exists under HKEY_LOCAL_MACHINE; OpenSubKey
        // returns null for a missing key, which hides the tab.
        var registry = Registry.LocalMachine.OpenSubKey("Software\\JalvaTec\\eForms\\Entry");
        tabControl.Tabs[12].Visible = registry != null;

        // Starts on the first tab and applies the shared grid styling to both grids.
        tabControl.SelectedTab = tabControl.Tabs[0];
        gridContingencySeries.SetGlobalGridProperties();
        gridCertificates.SetGlobalGridProperties();

        // Selects the first separator option by default.
        rbSeparator.CheckedIndex = 0;
        // The extra cold download, event reason and CDATA controls appear only for this one user
        // name; the central tab also needs the SQL Server provider.
        if (ConnectorMain.Instance.User.Name == "nddmaster")
        {
            lblColdEndDownload.Visible = true;
            txtColdEndDownload.Visible = true;
            chkUseEventReason.Visible = true;
            chkRemoveCDATAInfAdProd.Visible = true;
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider){
                tabCentral.Tab.Visible = true;
            }
        }
        // Finds the Cold tab by its caption rather than a fixed index, stopping at the first tab
        // whose text matches.
        var tabIndex = -1;
        for (var i = 0; i < tabControl.Tabs.Count; i++)
             if (tabControl.Tabs[i].Text == "Cold"){
                 tabIndex = i;
                 break;
             }
        // In a central environment the Cold tab is hidden and the update-report box is unchecked;
        // otherwise the tab is shown.
        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient){
            tabControl.Tabs[tabIndex].Visible = false;
            cbUpdateReport.Checked = false;
        }else{
            tabControl.Tabs[tabIndex].Visible = true;
        }
        // Clears every change flag last, so Saved reports true once the control is built, whatever
        // the loading above set.
        SetChanged(false);
    }

    /// <summary>
    /// Writes one value to all change flags; the constructor passes false to mark freshly loaded
    /// data as saved.
    /// </summary>
    private void SetChanged(bool changed)
    {
        _configGeralChanged = changed;
        _contingenciaChanged = changed;
        _b2bChanged = changed;
        _dfeChanged = changed;
        _coldChanged = changed;
        _parametrosConversaoChanged = changed;
        _acessoProxyChanged = changed;
        _connectionStringChanged = changed;
        _impressaoChanged = changed;
        _documentoEntradaChanged = changed;
        _certificadosChanged = changed;
        _adeChanged = changed;
        _remotePrintChanged = changed;
        _reprocessamentoAutomaticoChanged = changed;
        _federacaoChanged = changed;
        _coldImportChanged = changed;
        _eventReasonsChanged = changed;
        _datacenterChanged = changed;
        _numberFailureChanged = changed;
        _connectionsChanged = changed;
        _frontEndChanged = changed;
        _centralChanged = changed;
        _pixChanged = changed;
        _oktaChanged = changed;
    }

    /// <summary>
    /// Fills the in-memory tables behind the combo boxes with value and caption pairs. Each loop
    /// pairs its two arrays by position, so both arrays must keep the same length and order. For
    /// example, index 1 of the third database list gives value "4" with the second caption.
    /// </summary>
    private void DataBindCombobox()
    {
        var itens = new[] { "txt", "xml" };
        var descricao = new[] { "Arquivo de texto (*.txt)", "Arquivo estruturado (*.xml)" };
        for (var i = 0; i < itens.Length; i++)
        {
            dtTypeFile.Rows.Add(new object[] { itens[i], descricao[i] });
        }

        var values = new[] { "0" };
        var names = new[] { "Firebird" };
        for (var i = 0; i < values.Length; i++)
        {
            dtDatabase.Rows.Add(new object[] { values[i], names[i] });
        }

        var valuesDatabase2 = new[] { "0", "1", "2" };
        var namesDatabase2 = new[] { "Sql Server", "Oracle", "DB2" };
        for (var i = 0; i < valuesDatabase2.Length; i++)
        {
            dtDatabase2.Rows.Add(new object[] { valuesDatabase2[i], namesDatabase2[i] });
        }

        // The values are not sequential: array order only sets the display order, while the value
        // string is what identifies the choice.
        var valuesDatabase3 = new[] { "2", "4", "3", "6" }; // mssql = 2, Informix = 4 && Oracle = 3, MySql = 6;
        var namesDatabase3 = new[] { "Sql Server", "Informix", "Oracle", "MySql" };
        for (var i = 0; i < valuesDatabase3.Length; i++)
        {
            dtDatabase3.Rows.Add(new object[] { valuesDatabase3[i], namesDatabase3[i] });
        }

        // Captions come from the Format enum names by position, so value 1 gets the first declared
        // name, 2 the second and 3 the third, whatever the enum's own numbers are.
        var valuesFormatType1 = new[] { 1, 2, 3 };
        var namesFormatType1 = Enum.GetNames(typeof(JalvaTec.Services.Business.Integration.Format));
        for (var i = 0; i < valuesFormatType1.Length; i++)
        {
            dtFormatType.Rows.Add(new object[] { valuesFormatType1[i], namesFormatType1[i] });
        }

        var valuesFormatType2 = new[] { "txt", "xml" };
        var namesFormatType2 = new[] { "Arquivo de texto (*.txt)", "Arquivo estruturado (*.xml)" };
        for (var i = 0; i < valuesFormatType2.Length; i++)
        {
            dtFormatType2.Rows.Add(new object[] { valuesFormatType2[i], namesFormatType2[i] });
        }

        // A single choice is added directly, with an integer value rather than the string values
        // used in most other tables.
        dtDatabaseDC.Rows.Add(new object[] { 2, "Sql Server" }); //MSSQL = 2

        var valuesDatabaseDC2 = new[] { "2", "4", "3" }; // mssql = 2, Informix = 4 && Oracle = 3;
        var namesDatabaseDC2 = new[] { "Sql Server", "Informix", "Oracle" };
        for (var i = 0; i < valuesDatabaseDC2.Length; i++)
        {
            dtDatabaseCold.Rows.Add(new object[] { valuesDatabaseDC2[i], namesDatabaseDC2[i] });
        }
    }

    /// <summary>
    /// With loadSpecificConfig false, every area is reloaded. With true, only the area of the
    /// selected tab is reloaded, and if none of the listed tabs is selected nothing is read. Either
    /// way the save button ends disabled and the status message is reset.
    /// </summary>
    private void LoadData(bool loadSpecificConfig)
    {
        // Stays true until the chosen Load methods have run and is lowered before DoOperation is
        // called.
        setting = true;

        if (loadSpecificConfig)
        {
            // Only the first selected tab in this chain is loaded. The general and monitor tabs
            // share one loader, and the datacenter tab reloads both of its connection configs.
            if (tabB2B.Tab.Selected)
            {
                LoadB2B();
            }
            else if (tabDFe.Tab.Selected)
            {
                LoadDFe();
            }
            else if (tabCold.Tab.Selected)
            {
                LoadCold();
            }
            else if (tabConversionParameters.Tab.Selected)
            {
                LoadParametersConversion();
            }
            else if (tabProxy.Tab.Selected)
            {
                LoadProxy();
            }
            else if (tabGeneralSettings.Tab.Selected || tabMonitor.Tab.Selected)
            {
                LoadGeneralSettings();
            }
            else if (tabPrint.Tab.Selected)
            {
                LoadPrint();
            }
            else if (tabContingencySeries.Tab.Selected)
            {
                LoadContingencySeries();
            } else if (tabDatacenter.Tab.Selected)
            {
                LoadDataBaseConnectionDC();
                LoadDataBaseConnectionConfigDC();
            }
            else if (tabEntryDocuments.Tab.Selected)
            {
                LoadEntryDocumentsConfig();
            }
            else if (tabCertificates.Tab.Selected)
            {
                LoadCertificatesConfig();
            }
            else if (tabADe.Tab.Selected)
            {
                LoadADeConfig();
            }
            else if (tabRemotePrint.Tab.Selected)
            {
                LoadRemotePrintConfig();
            }
            else if (tabAutomaticReprocessing.Tab.Selected)
            {
                LoadAutomaticReprocessing();
            }
            else if (tabContingency.Tab.Selected)
            {
                LoadContingencyConfig();
            }
            else if (ultraTabPageControlFrontEnd.Tab.Selected)
            {
                LoadFrontEnd();
            }
            else if (tabADFS.Tab.Selected)
            {
                LoadADFSConfig();
            }
            else if (tabEventReason.Tab.Selected)
            {
                LoadEventReason();
            }
            else if (tabNumberFailure.Tab.Selected)
            {
                LoadNumberFailure();
            }
            else if (tabConnectionsString.Tab.Selected)
            {
                LoadDataBaseConnections();
            }
            else if (tabCentral.Tab.Selected)
            {
                LoadCentral();
            }
            else if (tabPix.Tab.Selected)
            {
                LoadPix();
            } else if (tabOkta.Tab.Selected)
            {
                LoadOkta();
            }

        }
        else
        {
            // The full load also runs LoadDataBaseConnection and LoadColdImportXml, which no
            // single-tab branch above calls.
            LoadCentral();
            LoadB2B();
            LoadDFe();
            LoadCold();
            LoadParametersConversion();
            LoadProxy();
            LoadGeneralSettings();
            LoadDataBaseConnection();
            LoadColdImportXml();
            LoadPrint();
            LoadContingencySeries();
            LoadDataBaseConnectionDC();
            LoadDataBaseConnectionConfigDC();
            LoadEntryDocumentsConfig();
            LoadCertificatesConfig();
            LoadADeConfig();
            LoadRemotePrintConfig();
            LoadAutomaticReprocessing();
            LoadContingencyConfig();
            LoadFrontEnd();
            LoadADFSConfig();
            LoadEventReason();
            LoadNumberFailure();
            LoadDataBaseConnections();
            LoadPix();
            LoadOkta();
        }

        setting = false;
        // Freshly loaded values count as saved, so the save button starts disabled.
        btnSave.Enabled = false;
        DoOperation();

        // An empty text with MessageEnum.None clears the message shown through ConnectorMain.
        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
    }

    /// <summary>
    /// Copies the front-end settings and ties control enabling to them. The two delay options
    /// follow the second-model check box, and the days box is enabled only when that box and the
    /// custom option are both checked. For example, second model on with the end-of-month option
    /// gives enabled options but a disabled days box.
    /// </summary>
    private void LoadFrontEnd()
    {
        chkUseSecondFrontEnd.Checked = GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel;
        // Each option is checked only when the stored delay option equals its enum value; any
        // other stored value leaves both unchecked.
        rbMonthIntegrationConfig.Checked = GeneralSettings.Instance.FrontEndConfig.IntegrationDelayOption ==
                                           IntegrationDelayOptionEnum.ByTheEndOfTheMonth;

        rbCustomIntegrationConfig.Checked = GeneralSettings.Instance.FrontEndConfig.IntegrationDelayOption ==
                                            IntegrationDelayOptionEnum.AfterEspeficNumberOfDays;

        uNumberIntegrationDays.Value = GeneralSettings.Instance.FrontEndConfig.NumberOfDays;

        rbMonthIntegrationConfig.Enabled = chkUseSecondFrontEnd.Checked;
        rbCustomIntegrationConfig.Enabled = chkUseSecondFrontEnd.Checked;
        uNumberIntegrationDays.Enabled = chkUseSecondFrontEnd.Checked && rbCustomIntegrationConfig.Checked;
        labelFrontEndIntegrationDays.Enabled = chkUseSecondFrontEnd.Checked;
    }

    private void LoadRemotePrintConfig()
    {
        // A missing stored config is replaced by a new default object, so the field and the
        // controls are filled from a non-null object.
        _remotePrintConfig = _service.GetConfig<ConfigRemotePrintVO>(ParametersType.ParametersRemotePrint) ?? new ConfigRemotePrintVO();
        chkUseRemotePrint.Checked = _remotePrintConfig.UseRemotePrint;
        txtWorkingPath.Text = _remotePrintConfig.WorkingPath;
        txtPackageBasePath.Text = _remotePrintConfig.PackageBasePath;
        txtPackageGenPath.Text = _remotePrintConfig.PackageGenPath;
        txtRemotePrintServerUrl.Text = _remotePrintConfig.RemotePrintServerUrl;
        txtRemotePrintServerSecondUrl.Text = _remotePrintConfig.RemotePrintServerSecondUrl;
    }

    private void LoadAutomaticReprocessing()
    {
        _automaticReprocessingConfig = _service.GetConfig<ConfigAutomaticReprocessingVO>(ParametersType.ParametersAutomaticReprocessing) ?? new ConfigAutomaticReprocessingVO();
        chkSyncPendingEPEC.Checked = _automaticReprocessingConfig.SyncPendingEPEC;
        // Numeric settings are shown as text through Convert.ToString.
        txtNumberOfAttempts.Text = Convert.ToString(_automaticReprocessingConfig.NumberOfAttemptsEPEC);
        txtTimeBetweenAttempts.Text = Convert.ToString(_automaticReprocessingConfig.TimeBetweenAttemptsEPEC);

        // On an Informix connection the rejected-document group is hidden and its fields are left
        // untouched; otherwise the group is shown and filled from the same config object.
        if (!_service.IsInformixConnection()){
            gbAutReprocessRejectedDoc.Visible = true;
            chkReturnStatusCompletedEPECSyncAttemptsWSCS.Checked = _automaticReprocessingConfig.ReturnCompletedEPECSyncAttemptsWSCS;
            cbAutReprocessRejectedDoc.Checked = _automaticReprocessingConfig.AutReprocessRejectedDoc;
            tbRejectNumberOfAttempts.Text = Convert.ToString(_automaticReprocessingConfig.NumberOfAttempts);
            tbRejectTimeBetweenAttempts.Text = Convert.ToString(_automaticReprocessingConfig.TimeBetweenAttempts);
            tbOutputCStatReject.Text = _automaticReprocessingConfig.OutputCStatReject;
            tbEntryCStatReject.Text = _automaticReprocessingConfig.EntryCStatReject;
        } else{
            gbAutReprocessRejectedDoc.Visible = false;
        }
    }

    private void LoadADeConfig()
    {
        // Fills the homologation and production fields from the two web service sets of the ADe
        // config: a URL and a version each for status, send, consult and return.
        _adeConfig = _service.GetConfig<ConfigADeVO>(ParametersType.ParametersADe) ?? new ConfigADeVO();
        txtWSADeStatusHomolog.Text = _adeConfig.WebServicesHomolog.StatusUrl;
        txtVersionADeStatusHomolog.Text = _adeConfig.WebServicesHomolog.StatusVersion;
        txtWSADeSendHomolog.Text = _adeConfig.WebServicesHomolog.SendUrl;
        txtVersionADeSendHomolog.Text = _adeConfig.WebServicesHomolog.SendVersion;
        txtWSADeConsultHomolog.Text = _adeConfig.WebServicesHomolog.ConsultUrl;
        txtVersionADeConsultHomolog.Text = _adeConfig.WebServicesHomolog.ConsultVersion;
        txtWSADeReturnHomolog.Text = _adeConfig.WebServicesHomolog.ReturnUrl;
        txtVersionADeReturnHomolog.Text = _adeConfig.WebServicesHomolog.ReturnVersion;
        txtWSADeStatusProd.Text = _adeConfig.WebServicesProduction.StatusUrl;
        txtVersionADeStatusProd.Text = _adeConfig.WebServicesProduction.StatusVersion;
        txtWSADeSendProd.Text = _adeConfig.WebServicesProduction.SendUrl;
        txtVersionADeSendProd.Text = _adeConfig.WebServicesProduction.SendVersion;
        txtWSADeConsultProd.Text = _adeConfig.WebServicesProduction.ConsultUrl;
        txtVersionADeConsultProd.Text = _adeConfig.WebServicesProduction.ConsultVersion;
        txtWSADeReturnProd.Text = _adeConfig.WebServicesProduction.ReturnUrl;
        txtVersionADeReturnProd.Text = _adeConfig.WebServicesProduction.ReturnVersion;
    }

    private void LoadCertificatesConfig()
    {
        // Clears earlier rows so reloading the tab does not duplicate certificates.
        if (dtCertificates.Rows.Count > 0)
            dtCertificates.Clear();

        // Only installed certificates referenced by a job are listed. A certificate matches when
        // its name, or its CNPJ left-padded with zeros to 14 characters, is in the job list. For
        // example, the 13-digit "1234567000189" is compared as "01234567000189".
        var certificados = _jobService.FindAllCertificates();
        var certificatesList = CertificatesManager.Instance.GetAllCertificates(false);

        foreach (CertificadoSdk certificate in certificatesList)
        {
            if (certificados.Contains(certificate.Nome) ||
                certificados.Contains(certificate.Cnpj.PadLeft(14, '0')))
            {
                // Each row holds the name, the CNPJ with its display mask, and the expiry date
                // converted to DateTime.
                dtCertificates.Rows.Add(new object[]{certificate.Nome, certificate.Cnpj.ApplyCnpjMask(),
                    Convert.ToDateTime(certificate.DataExpiracao)});
            }
        }

        // Export is enabled only when at least one row was added.
        btnExportCertificates.Enabled = dtCertificates.Rows.Count > 0;

        // These text fields are emptied first so values from an earlier load do not remain when
        // the stored ids are zero.
        txtCertificatesEmail.Text = string.Empty;
        txtCertificatesBodySubject30Days.Text = string.Empty;
        txtCertificatesBodySubject20Days.Text = string.Empty;
        txtCertificatesBodySubject10Days.Text = string.Empty;

        _certificatesConfig = _service.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates) ?? new ConfigCertificatesVO();
        txtCertificatesUrlWebApi.Text = _certificatesConfig.UrlWebApi;
        txtExpirationTime.Value = _certificatesConfig.ObjectExpirationTimeInMinutes;

        // A positive account id means e-mail alerts are set up: the account address and recipients
        // are shown, and each of the 30, 20 and 10 day body subjects is looked up only when its id
        // is positive. With no account, the recipient and subject fields and their find buttons
        // are disabled.
        if (_certificatesConfig.EmailAccountId > 0)
        {
            // Ids are cast to int for the e-mail service lookups.
            txtCertificatesEmail.Text = _emailService.FindEmailAccountById((int) _certificatesConfig.EmailAccountId).Email;
            txtCertificatesDests.Text = _certificatesConfig.DestEmails;

            if (_certificatesConfig.BodySubjectId30Days > 0)
            {
                txtCertificatesBodySubject30Days.Text =
                        _emailService.FindBodySubjectById((int) _certificatesConfig.BodySubjectId30Days).Name;
            }

            if (_certificatesConfig.BodySubjectId20Days > 0)
            {
                txtCertificatesBodySubject20Days.Text =
                        _emailService.FindBodySubjectById((int)_certificatesConfig.BodySubjectId20Days).Name;
            }

            if (_certificatesConfig.BodySubjectId10Days > 0)
            {
                txtCertificatesBodySubject10Days.Text =
                        _emailService.FindBodySubjectById((int)_certificatesConfig.BodySubjectId10Days).Name;
            }
        }
        else
        {
            txtCertificatesDests.Enabled = false;
            txtCertificatesBodySubject30Days.Enabled = false;
            btnFindBodySubject30Days.Enabled = false;
            txtCertificatesBodySubject20Days.Enabled = false;
            btnFindBodySubject20Days.Enabled = false;
            txtCertificatesBodySubject10Days.Enabled = false;
            btnFindBodySubject10Days.Enabled = false;
        }
    }

    private void LoadDataBaseConnectionDC()
    {
        // When no datacenter connection is stored, a new object with SQLServer as provider is
        // used, and its other fields stay at their defaults.
        _databaseConnectionDC = _service.GetConfig<ConfigDatacenterVO>(ParametersType.ParametersDatacenter);

        if (_databaseConnectionDC == null) {
            _databaseConnectionDC = new ConfigDatacenterVO {Provider = DBProviders.SQLServer };
        } 
        // The combo value is the provider enum's hash code, which for an enum derives from its
        // underlying value, so it must match one of the numeric values in the combo's table.
        cmbSGBDDC.Value = _databaseConnectionDC.Provider.GetHashCode();
        txtServerDC.Text = _databaseConnectionDC.Server;
        txtDatabaseDC.Text = _databaseConnectionDC.Database;
        txtUserDC.Text = _databaseConnectionDC.User;
        txtPasswordDC.Text = _databaseConnectionDC.Password;
        txtExtraInfoDC.Text = _databaseConnectionDC.ExtraInfo;

    }

    private void LoadDataBaseConnectionConfigDC()
    {
        // Same steps as LoadDataBaseConnectionDC, but for the separate connection stored under
        // ParametersDatacenterConfig and shown in the _Config controls.
        _databaseConnectionConfigDC = _service.GetConfig<ConfigDatacenterVO>(ParametersType.ParametersDatacenterConfig);

        if (_databaseConnectionConfigDC == null)
        {
            _databaseConnectionConfigDC = new ConfigDatacenterVO { Provider = DBProviders.SQLServer };
        }
        cmbSGBDDC_Config.Value = _databaseConnectionConfigDC.Provider.GetHashCode();
        txtServerDC_Config.Text = _databaseConnectionConfigDC.Server;
        txtDatabaseDC_Config.Text = _databaseConnectionConfigDC.Database;
        txtUserDC_Config.Text = _databaseConnectionConfigDC.User;
        txtPasswordDC_Config.Text = _databaseConnectionConfigDC.Password;
        txtExtraInfoDC_Config.Text = _databaseConnectionConfigDC.ExtraInfo;
    }

    private void LoadContingencyConfig()
    {
        // Each of the four contingency connection ids is looked up among output connections: NF-e
        // ids with FindNfeByCode and CT-e ids with FindCteByCode. A found connection shows its
        // name; an unmatched id shows InitField.iTextOpt instead.
        _contingencyConfig = _service.GetConfig<ConfigContingencyVO>(ParametersType.ParametersContingency) ?? new ConfigContingencyVO();

        var nfeOut = _outputConnectionService.FindNfeByCode(_contingencyConfig.SVCANNFeConnectionID);
        txtSVCANNFeOutputConnection.Text = nfeOut != null ? nfeOut.name : InitField.iTextOpt;

        // The nfeOut and cteOut variables are reused for the second lookup of each kind.
        nfeOut = _outputConnectionService.FindNfeByCode(_contingencyConfig.SVCRSNFeConnectionID);
        txtSVCRSNFeOutputConnection.Text = nfeOut != null ? nfeOut.name : InitField.iTextOpt;

        var cteOut = _outputConnectionService.FindCteByCode(_contingencyConfig.SVCRSConnectionID);
        txtSVCRSCTeOutputConnection.Text = cteOut != null ? cteOut.name : InitField.iTextOpt;

        cteOut = _outputConnectionService.FindCteByCode(_contingencyConfig.SVCSPConnectionID);
        txtSVCSPCTeOutputConnection.Text = cteOut != null ? cteOut.name : InitField.iTextOpt;

        }
    }
}

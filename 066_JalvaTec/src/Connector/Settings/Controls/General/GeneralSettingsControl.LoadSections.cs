/*
 * Loads each stored configuration section into the controls of the general settings screen. Most
 * Load methods fetch a typed config object from _service by parameter type and keep it in a field
 * of the partial class, creating a fresh object when the result is null. They then copy its values
 * into text boxes, checkboxes, combos and grid tables, and enable or hide related controls from
 * those values. Grids are rebuilt by clearing their backing DataTable and adding rows again, so a
 * reload does not duplicate entries. Call order matters in one place: LoadPrint reads
 * _centralConfig, which only LoadCentral assigns.
 */
using JalvaTec.eForms.Services.Business.Config;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using JalvaTec.Services.Business.Config;
using JalvaTec.Util;
using JalvaTec.Services.Business.Email;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.Services.Business.ContingencySeries;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
    {
        #region[LoadEntryDocumentsConfig]
        private void LoadEntryDocumentsConfig()
        {
            // When no entry-documents config is stored, a blank ConfigEntryDocumentsVO replaces
            // the null, so _entryDocumentsConfig can be read later without a null check.
            _entryDocumentsConfig = _service.GetConfig<ConfigEntryDocumentsVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersEntryDocuments);
            if (_entryDocumentsConfig == null)
                _entryDocumentsConfig = new ConfigEntryDocumentsVO();
            txtInvalidEntryDirectory.Text = _entryDocumentsConfig.PathInvalidEntry;
        }

        #endregion

        #region[LoadContingencySeries]

        private void LoadContingencySeries()
        {
            // The series grid and the connector service list are filled only while the contingency
            // series tab is enabled; otherwise both keep whatever they held before.
            if (this.tabContingencySeries.Tab.Enabled)
            {
                // Clearing first lets this method run again without duplicating rows.
                dtContingencySeries.Clear();
                IEnumerable<ContingencySerieVO> series = _contingencySeriesService.FindAllContingencySeries();

                foreach (ContingencySerieVO serie in series)
                {
                    object serieOriginal = null;

                    // A negative OriginalSerie means there is no original series, so the cell gets
                    // null and shows empty: -1 stays blank, while 0 or 5 is shown as is.
                    if (serie.OriginalSerie > -1)
                        serieOriginal = serie.OriginalSerie;

                    dtContingencySeries.Rows.Add(new object[] {
                        serie.Id,
                        serie.Cnpj,
                        serieOriginal,
                        serie.ContingencySerie,
                        serie.EmissionType == ContingencySeriesEmissionType.All ? "Todos" : serie.EmissionType.IsEqualsAny(ContingencySeriesEmissionType.EPECNFe, ContingencySeriesEmissionType.EPECCTe) ? "EPEC" : serie.EmissionType.ToString(),
                        serie.CurrentNumber,
                        serie.Active ? "Sim" : "Não",
                        serie.Kind.ToString()
                    });
                }

                // Inactive series are greyed out by looking for the "Não" text written above at
                // index 6; if the row array order or that text changes, this check must change
                // with it.
                foreach (UltraGridRow row in gridContingencySeries.Rows)
                {
                    if (row.Cells[6].Value.ToString() == "Não")
                    {
                        row.Appearance.BackColor = SystemColors.InactiveBorder;
                        row.Appearance.ForeColor = SystemColors.InactiveCaption;
                    }
                }

                // _connectorServices is rebuilt from scratch so that reloading does not leave
                // service names from instances that no longer exist or are no longer registered.
                _connectorServices.Clear();

                //Legacy Instances
                List<ConnectorInstanceVO> instances = _instancesService.FindAllConnectorInstances();

                //New Instances
                instances.AddRange(_instancesService.FindAllNewConnectorInstances());
                // The legacy and new instance lists were merged into one list just above, so
                // registered instances from both sources go in. An unregistered instance is
                // skipped even if it has a service name.
                foreach (ConnectorInstanceVO instance in instances)
                {
                    if (instance.Registered)
                        _connectorServices.Add(instance.ServiceName);
                }
            }
        }

        #endregion

        #region[LoadEventReason]

        private void LoadEventReason()
        {
            // Like the contingency series, event reasons are loaded only when their tab is
            // enabled. The fetched list is kept in _reasons, which RefreshReasonsGrid reads.
            if (this.tabEventReason.Tab.Enabled)
            {
                _reasons = _eventReasonsService.FindAllEventReasons();
                RefreshReasonsGrid();
            }
        }

        #endregion

        #region[LoadNumberFailure]

        private void LoadNumberFailure()
        {
            // Only the legacy instance list feeds the instance combo here, unlike
            // LoadContingencySeries, which also adds the new instances.
            List<ConnectorInstanceVO> instances = _instancesService.FindAllConnectorInstances();

            // The instance table is filled before cmbInstance.Value is set below, so the stored
            // InstanceId can match a row already in the combo's list.
            dtInstances.Clear();
            foreach (ConnectorInstanceVO instance in instances)
                dtInstances.Rows.Add(new object[] { instance.Id, instance.Name });

            // Falls back to a default ConfigNumberFailureVO when nothing is stored, so the control
            // assignments below never dereference null.
            _numberFailure = _service.GetConfig<ConfigNumberFailureVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersNumberFailure) ?? new ConfigNumberFailureVO();

            chkActiveNumberFailure.Checked = _numberFailure.ActiveMonitorNumberFailure;
            chkDisableRejections.Checked = _numberFailure.DisableRejectedDocuments;
            cmbInstance.Value = _numberFailure.InstanceId;
            txtHourBegin.Text = _numberFailure.ExecutionTime.ToString();
            cmbDateBegin.Value = _numberFailure.DateBegin;

            // With the monitor active, every related control is enabled except the start date,
            // which stays editable only while ExistConfig reports no existing number-failure
            // config. Once a config exists, the date is locked. With the monitor off, all four
            // controls are disabled.
            if (_numberFailure.ActiveMonitorNumberFailure)
            {
                _existNumberFailureConfig = _numberFailureService.ExistConfig();
                cmbInstance.Enabled = true;
                txtHourBegin.Enabled = true;
                cmbDateBegin.Enabled = !(_existNumberFailureConfig);
                chkDisableRejections.Enabled = true;
            }
            else
            {
                cmbInstance.Enabled = false;
                txtHourBegin.Enabled = false;
                cmbDateBegin.Enabled = false;
                chkDisableRejections.Enabled = false;
            }
            // DoOperation runs after all number-failure controls have been populated, so it sees
            // the loaded values.
            DoOperation();
        }

        #endregion

        #region[RefreshReasonsGrid]

        /// <summary>
        /// Rebuilds the reasons table from _reasons with three columns (Id, Name, Message). Callers
        /// change _reasons first and then call this; LoadEventReason does so after fetching.
        /// </summary>
        private void RefreshReasonsGrid()
        {
            dtEventReasons.Clear();
            foreach (EventReasonsVO reasons in _reasons)
                dtEventReasons.Rows.Add(new object[] { reasons.Id, reasons.Name, reasons.Message });

            DoOperation();
        }
        #endregion

        #region[LoadB2B]
        /// <summary>
        /// Two paths fill the B2B controls: defaults when nothing is stored, or the saved values.
        /// Both paths then share the reprocess-error section below.
        /// </summary>
        private void LoadB2B()
        {
            _b2bConfig = _service.GetConfig<ConfigB2BVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersB2B);
            if (_b2bConfig == null)
            {
                // With no stored config, a default object is kept and the form shows defaults. The
                // e-mail is empty and the execution time is the fixed value 120, not a value taken
                // from the new object.
                _b2bConfig = new ConfigB2BVO();
                txtEmailB2B.Text = String.Empty;
                chkAlwaysExecute.Checked = _b2bConfig.B2bServiceAlwaysExecute;
                txtB2BServiceExecutionTime.Value = 120;
                // the start time the new settings hold, which the B2B check reads back from this field
                txtB2BServiceTimeStart.Text = _b2bConfig.B2bServiceTimeStart.ToString();
                txtEmailAttempt.Value = _b2bConfig.AttemptSendInterval;
            }
            else
            {
                // The e-mail account is looked up only for a positive id; with an id of 0 the
                // e-mail text box is not assigned on this path.
                if (_b2bConfig.EmailAccountId > 0)
                {
                    EmailAccountVO email = _emailService.FindEmailAccountById(_b2bConfig.EmailAccountId);
                    txtEmailB2B.Text = email.Email;
                }
                chkAlwaysExecute.Checked = _b2bConfig.B2bServiceAlwaysExecute;
                txtB2BServiceTimeStart.Text = _b2bConfig.B2bServiceTimeStart.ToString();
                txtB2BServiceExecutionTime.Value = _b2bConfig.B2bServiceExecutionTime;
                // The error list is cleared before the stored errors are added, so a reload
                // replaces rather than appends, and EmaiErrorGridRefresh then shows the new list.
                _lstErrorMessages.Clear();
                _lstErrorMessages.AddRange(_b2bConfig.Errors);
                txtEmailAttempt.Value = _b2bConfig.AttemptSendInterval;
                EmaiErrorGridRefresh();
            }

            // The reprocess-error group is shown only when the process service allows reprocessing
            // B2B error status. Inside it, the options depend on chkAlwaysExecute. For example,
            // AlwaysExecute false with AutReprocessB2BError true leaves the checkbox unchecked and
            // all three controls disabled. Both true leaves it checked and enabled.
            if (_processService.AllowReprocessB2BErrorStatus())
            {
                gpbReprocessB2BError.Visible = true;
                cbAutReprocessB2BError.Enabled = chkAlwaysExecute.Checked;
                txtB2BErrorMaxAttempt.Enabled = chkAlwaysExecute.Checked;
                txtB2BErrorIntervalAttempt.Enabled = chkAlwaysExecute.Checked;
                cbAutReprocessB2BError.Checked = chkAlwaysExecute.Checked && _b2bConfig.AutReprocessB2BError;
                txtB2BErrorMaxAttempt.Value = _b2bConfig.B2BErrorMaxAttempt;
                txtB2BErrorIntervalAttempt.Value = _b2bConfig.B2BErrorIntervalAttempt;
            }
            else
            {
                gpbReprocessB2BError.Visible = false;
            }
        }
        #endregion

        #region[LoadDFe]
        /// <summary>
        /// When no DFe config is stored, a default object is kept and the form is cleared;
        /// otherwise the stored values fill the form. In both cases the connection fields' enabled
        /// state is set afterwards from DFeServiceTablesInOtherDatabase.
        /// </summary>
        private void LoadDFe()
        {
            _configDFe = _service.GetConfig<ConfigDFeVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersDFe);
            if (_configDFe == null)
            {
                _configDFe = new ConfigDFeVO();
                ClearDFeForm();
            }
            else
            {
                cbUseDFeServiceToConsultDFe.Checked = _configDFe.UseDFeServiceToConsultDFe;
               
                cbDFeServiceTablesInOtherDatabase.Checked = _configDFe.DFeServiceTablesInOtherDatabase;
                // Once the config is no longer first-time and already points to another database,
                // the "tables in other database" checkbox is locked so that choice cannot be
                // switched back here.
                if (!_configDFe.FirstTimeConfig && _configDFe.DFeServiceTablesInOtherDatabase)
                    this.cbDFeServiceTablesInOtherDatabase.Enabled = false;

                NfeConnectionVO outputConnectionNFe = null;
                MdfeConnectionVO outputConnectionMDFe = null;
                CteConnectionVO outputCTe = null;

                // When the DFe tables live in another database, the output connections are looked
                // up through the remote service on that connection; otherwise they come from the
                // local output connection service.
                if (_configDFe.DFeServiceTablesInOtherDatabase)
                {
                    cmbDFeSGBD.Value = _configDFe.DFeDabaseConnection.Provider.GetHashCode();
                    txtDFeServer.Text = _configDFe.DFeDabaseConnection.Server;
                    txtDFeDatabase.Text = _configDFe.DFeDabaseConnection.Database;
                    txtDFeUser.Text = _configDFe.DFeDabaseConnection.User;
                    txtDFePassword.Text = _configDFe.DFeDabaseConnection.Password;
                    txtDFeOtherData.Text = _configDFe.DFeDabaseConnection.ExtraInfo;
                    // The connection string is built before the connection object is handed to the
                    // remote service and used for the lookups below.
                    _configDFe.DFeDabaseConnection.MountConnectionString();

                    _remoteOutputConnectionService.ConnectionData = _configDFe.DFeDabaseConnection;
                    // A failure in any of the three lookups is caught and reported with a message.
                    // Lookups that had not completed leave their variable null, so the matching
                    // name box is not filled, but loading continues.
                    try
                    {
                        outputConnectionNFe = _remoteOutputConnectionService.FindNfeByCode(_configDFe.NFeOutputConnectionID);
                        outputConnectionMDFe = _remoteOutputConnectionService.FindMdfeByCode(_configDFe.MDFeOutputConnectionID);
                        outputCTe = _remoteOutputConnectionService.FindCteByCode(_configDFe.CTeOutputConnectionID);
                    }
                    catch
                    {
                        Utility.ShowInformation("Ocorreu um erro ao buscar as conexões de saída configuradas para o DFe Service. Verifique a conexão com a base remota.");
                    }
                    
                    // The DFe instance service gets the remote connection here. In the local
                    // branch it is set to null, which keeps it from holding a remote connection
                    // from an earlier load.
                    _dfeInstanceService.ConnectionData = _configDFe.DFeDabaseConnection;                    

                }
                else
                {
                    _dfeInstanceService.ConnectionData = null;
                    outputConnectionNFe = _outputConnectionService.FindNfeByCode(_configDFe.NFeOutputConnectionID);
                    outputConnectionMDFe = _outputConnectionService.FindMdfeByCode(_configDFe.MDFeOutputConnectionID);
                    outputCTe = _outputConnectionService.FindCteByCode(_configDFe.CTeOutputConnectionID);


                }

                // Each output connection name is shown only when its lookup found a connection; a
                // missing id or a failed lookup leaves that text box unchanged.
                if (outputConnectionNFe != null)
                {
                    txtDFeNFeOutputConnectionName.Text = outputConnectionNFe.name;
                }
                if (outputConnectionMDFe != null)
                {
                    txtDFeMDFeOutputConnectionName.Text = outputConnectionMDFe.name;
                }

                if (outputCTe != null)
                {
                    txtDFeCTeOutputConnectionName.Text = outputCTe.name;
                }

                txtDFeNSUStoreDays.Value = _configDFe.DFeNSUStoreDays;

                txtDFeCleanResultsInterval.Value = _configDFe.DFeCleanResultsInterval;
                txtDFeCleanResultsQuantity.Value = _configDFe.DFeCleanResultsQuantity;

                cbConvertFilePedDownToPedDFe.Checked = _configDFe.ConvertFilePedDownToPedDFe;
            }

            // The remote connection fields and the test button are enabled only when the tables
            // are in another database. For a default object created above, this follows the
            // default value of that flag.
            txtDFeServer.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;
            txtDFeDatabase.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;
            txtDFeUser.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;
            txtDFePassword.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;
            txtDFeOtherData.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;
            cmbDFeSGBD.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;
            btnTestDFeConnection.Enabled = _configDFe.DFeServiceTablesInOtherDatabase;

			// The label text is chosen from GeneralSettings.Instance.CentralConfig, not from the
			// _centralConfig field that LoadCentral sets.
			var centralConfig = GeneralSettings.Instance.CentralConfig;
			if(centralConfig.IsCentralAmbient)
			{
				lbTxtIntervalCleaner.Text = "Intervalo da rotina de limpeza de documentos consultados (em minutos):";
			}

			// CheckDFeFieldsVisibility runs last, after every DFe control has its value and
			// enabled state.
			CheckDFeFieldsVisibility();
		}
        #endregion

        #region[LoadCold]
        private void LoadCold()
        {
            // A missing cold config falls back to a default object, so the rest of the method can
            // read _coldConfig without null checks.
            _coldConfig = _service.GetConfig<ConfigColdVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersCold) ?? new ConfigColdVO();

            // A positive EmailAccountId is resolved to the account's address; any other value
            // clears the text box.
            if (_coldConfig.EmailAccountId > 0)
            {
                EmailAccountVO email = _emailService.FindEmailAccountById(_coldConfig.EmailAccountId);
                txtColdEmail.Text = email.Email;
            }
            else
                txtColdEmail.Text = String.Empty;

            cbCompactCold.Checked = _coldConfig.CompactCold;
            cbReenvMonitor.Checked = _coldConfig.ReenvMonitor;
            cbFilterStatusDoc.Checked = _coldConfig.FilterStatusDoc;
            chkAlwaysExecuteCold.Checked = _coldConfig.AlwaysExecute;
            txtColdServiceTimeStart.Text = _coldConfig.TimeStart.ToString();
            txtColdServiceExecutionTime.Value = _coldConfig.ExecutionTime;
            
            // The "update report" option is shown only when the current database provider is the
            // connector's SQL Server provider. For other providers, the as cast yields null and
            // the checkbox visibility is left unchanged.
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider as JalvaTec.Services.Provider.ConnectorSqlServerProvider;
            if (provider != null)
            {
                cbUpdateReport.Visible = true;
                cbUpdateReport.Checked = _coldConfig.UpdateReport;            
            }

            // The server identifier shown is the latest one the config reports; when that is null
            // or blank, it falls back to ServerId.
            string serverId = _coldConfig.GetLatestServerId();

            if (string.IsNullOrWhiteSpace(serverId))
                serverId = _coldConfig.ServerId;

            txtColdServerIdentification.Text = serverId;

            List<string> idsInUse = _coldFileGeneratorInstanceService.FindAllColdServerIdentifications(true);

            // The identifier is compared case-insensitively with the ids already in use, so "Srv1"
            // matches "SRV1". On the first match, the field becomes read-only with an explanatory
            // tooltip, and the loop stops.
            foreach (string id in idsInUse)
            {
                if (id.ToLower() == serverId.ToLower())
                {
                    txtColdServerIdentification.ReadOnly = true;
                    ultraToolTipManager1.SetUltraToolTip(txtColdServerIdentification,
                                                         new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Este campo não pode mais ser editado, pois já há uma instância do\nCold File Generator Service vinculada a este identificador", Infragistics.Win.ToolTipImage.Info, null, Infragistics.Win.DefaultableBoolean.True));

                    break;
                }            
            }

            // Records whether any cold file generator instance exists at all, for use elsewhere in
            // the class.
            _existsColdFileGeneratorInstances = _coldFileGeneratorInstanceService.FindAllColdFileGeneratorInstances().Count > 0;
     
            cmbColdSGBD.Value = _coldConfig.FileGeneratorDabaseConnection.Provider.GetHashCode();
            txtColdServer.Text = _coldConfig.FileGeneratorDabaseConnection.Server;
            txtColdDatabase.Text = _coldConfig.FileGeneratorDabaseConnection.Database;
            txtColdUser.Text = _coldConfig.FileGeneratorDabaseConnection.User;
            txtColdPassword.Text = _coldConfig.FileGeneratorDabaseConnection.Password;
            txtColdExtraInfo.Text = _coldConfig.FileGeneratorDabaseConnection.ExtraInfo;
            txtColdQtdeDocPDF.Value = _coldConfig.nPDFPackage;
            txtColdQtdeDocXML.Value = _coldConfig.nXMLPackage;
            txtColdEndDownload.Text = _coldConfig.DownloadsAddress;
        }

        #endregion

        #region[LoadPrint]
        /// <summary>
        /// With no stored print config, a default object is kept and the print controls are left as
        /// they are. Otherwise the format fields, and in a central environment the logos, are
        /// loaded before their names are shown.
        /// </summary>
        private void LoadPrint()
        {
            _printConfig = _service.GetConfig<ConfigPrintVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersPrint);
            if (_printConfig == null)
                _printConfig = new ConfigPrintVO();
            else
            {
                // LoadFormatFields is called before any FormatFields property is read; each name
                // is shown only when that field is set.
                _printConfig.LoadFormatFields();
                if (_printConfig.FormatFieldsNFe != null)
                    txtFormatFieldsNFe.Text = _printConfig.FormatFieldsNFe.Name;
                if (_printConfig.FormatFieldsCTe != null)
                    txtFormatFieldsCTe.Text = _printConfig.FormatFieldsCTe.Name;
                if (_printConfig.FormatFieldsCTeOS != null)
                    txtFormatFieldsCTeOS.Text = _printConfig.FormatFieldsCTeOS.Name;
                if (_printConfig.FormatFieldsMDFe != null)
                    txtFormatFieldsMDFe.Text = _printConfig.FormatFieldsMDFe.Name;

                if (_printConfig.MsgRePrint != null)
                    txtMsgReimpresso.Text = _printConfig.MsgRePrint;

                chkRemoveCDATAInfAdProd.Checked =_printConfig.RemoveCDATAInfAdProd;

                // Logos are loaded and shown only when _centralConfig is set and marks a central
                // environment. Because _centralConfig is assigned by LoadCentral, calling
                // LoadPrint before LoadCentral skips this block.
                if ((_centralConfig != null)
                    && (_centralConfig.IsCentralAmbient))
                {
                    _printConfig.LoadLogos();
                    groupLogo.Visible = true;
                    if (_printConfig.LogotipoNFe != null)
                        txtLogoNFe.Text = _printConfig.LogotipoNFe.Name;
                    if (_printConfig.LogotipoEntryNFe != null)
                        txtLogoEntryNFe.Text = _printConfig.LogotipoEntryNFe.Name;

                    if (_printConfig.LogotipoCTe != null)
                        txtLogoCTe.Text = _printConfig.LogotipoCTe.Name;
                    if (_printConfig.LogotipoEntryCTe != null)
                        txtLogoEntryCTe.Text = _printConfig.LogotipoEntryCTe.Name;
                    if (_printConfig.LogotipoEntryCTeOS != null)
                        txtLogoEntryCTeOS.Text = _printConfig.LogotipoEntryCTeOS.Name;
                    
                    if (_printConfig.LogotipoMDFe != null)
                        txtLogoMDFe.Text = _printConfig.LogotipoMDFe.Name;
                    if (_printConfig.LogotipoEntryMDFe != null)
                        txtLogoEntryMDFe.Text = _printConfig.LogotipoEntryMDFe.Name;
                }
               
            }

        }
        #endregion

        #region[LoadCentral]
        /// <summary>
        /// Sets _centralConfig, which LoadPrint reads, using a default object when nothing is
        /// stored so that later reads see a non-null value.
        /// </summary>
        private void LoadCentral()
        {
            _centralConfig = _service.GetConfig<ConfigCentralVO>(JalvaTec.Services.DAO.Core.ParametersType.ParameterCentral);
            if (_centralConfig == null)
                _centralConfig = new ConfigCentralVO();
            chkIsCentralAmbient.Checked = _centralConfig.IsCentralAmbient;
        }
        #endregion
        #region[LoadPix]
        /// <summary>
        /// Fills the Pix fields from the stored config or a default one. Its URL and retry fields
        /// are enabled only while UsePix is true, so turning Pix off disables all five.
        /// </summary>
        public void LoadPix()
        {
            _pixConfig = _service.GetConfig<ConfigPixVO>(JalvaTec.Services.DAO.Core.ParametersType.ParameterPix);
            if (_pixConfig == null)
                _pixConfig = new ConfigPixVO();
            chkUsePix.Checked = _pixConfig.UsePix;
            txtUrlApi.Text = _pixConfig.UrlApiPix;
            txtUrlIdentity.Text = _pixConfig.UrlApiIdentity;
            txtUrlApiConfig.Text = _pixConfig.UrlApiConfig;
            // The numeric attempt count and interval are shown as text through Convert.ToString.
            txtNumberOfAttemptsPix.Text = Convert.ToString(_pixConfig.NumberOfAttempts);
            txtTimeBetweenAttemptsPix.Text = Convert.ToString(_pixConfig.TimeBetweenAttempts);
            txtUrlApi.Enabled = _pixConfig.UsePix;
            txtUrlIdentity.Enabled = _pixConfig.UsePix;
            txtUrlApiConfig.Enabled = _pixConfig.UsePix;
            txtNumberOfAttemptsPix.Enabled = _pixConfig.UsePix;
            txtTimeBetweenAttemptsPix.Enabled = _pixConfig.UsePix;
        }
        #endregion

        #region[LoadParametersConversion]

        private void LoadParametersConversion()
        {
            _conversionParametersConfig = _service.GetConfig<ConfigConversionParametersVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersConversion);
            if (_conversionParametersConfig == null)
                _conversionParametersConfig = new ConfigConversionParametersVO();

            chkDigitVerifierTXT.Checked = _conversionParametersConfig.DigitVerifierEnabled;
            chkRemoveEmptySpaces.Checked = _conversionParametersConfig.RemoveEmptySpacesEnabled;
            chkRemoveSpecialAndAccentedCharactersTXT.Checked = _conversionParametersConfig.RemoveSpecialCharEnabled;
            chkInsertAutomaticFields.Checked = _conversionParametersConfig.InsertAutomaticFields;
            // The separator option is selected by looking up the value-list item whose data value
            // equals the stored Separator.
            optSeparatorChar.CheckedItem = optSeparatorChar.ValueList.FindByDataValue(_conversionParametersConfig.Separator);
            chkRemoveSpecialAndAccentedCharactersXML.Checked = _conversionParametersConfig.RemoveSpecialAndAccentedCharEnabled;
            chkDigitVerifierXML.Checked = _conversionParametersConfig.DigitVerifierXMLEnabled;
        }

        #endregion

        #region[LoadProxy]
        private void LoadProxy()
        {
            // A missing proxy config becomes a default object, and its values fill the address,
            // credential and checkbox controls.
            _proxyConfig = _service.GetConfig<ConfigProxyVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersProxy);
            if (_proxyConfig == null)
                _proxyConfig = new ConfigProxyVO();

            txtProxyAddress.Text = _proxyConfig.Address;
            txtProxyPort.Text = _proxyConfig.Port;
            txtProxyUser.Text = _proxyConfig.UserName;
            txtProxyPassword.Text = _proxyConfig.Password;
            txtProxyDomain.Text = _proxyConfig.Domain;

            chkProxyServer.Checked = _proxyConfig.UsesProxyServer;
            chkAutentication.Checked = _proxyConfig.UsesProxyAutentication;
        }
        #endregion

        #region[LoadGeneralSettings]

        private void LoadGeneralSettings()
        {
            // A missing general settings config becomes a default object before any control is
            // filled.
            _generalSettings = _service.GetConfig<ConfigGeneralSettingsVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersGeneralSettings);
            if (_generalSettings == null)
                _generalSettings = new ConfigGeneralSettingsVO();

            chkVerifyImpression.Checked = _generalSettings.AbortConfirmImpression;
            chkInsertStatusPrintedDocument.Checked = _generalSettings.InsertStatusPrintedDocument;
            txtTimeOoutAbortConfirmImpression.Value = _generalSettings.AbortConfirmImpressionTimeOut;
            txtPortImpressionControl.Value = _generalSettings.PortImpressionControl;
            chkPrintDocWithContingencyEmissionType.Checked = _generalSettings.PrintDocWithContingencyEmissionType;
            chkKeepRepository.Checked = _generalSettings.KeepRepository;
            chkUseDocSearch.Checked = _generalSettings.UseEformsDocSearch;
            chkStoreSefazServiceStatus.Checked = _generalSettings.StoreSefazServiceStatus;

            // An empty stored server name is shown as the fixed default "SERVIDOR250"; a non-empty
            // one is shown as stored.
            txtServerName.Text = string.IsNullOrEmpty(_generalSettings.ServerName) ? "SERVIDOR250" : _generalSettings.ServerName;
            txtEnviroment.Text = _generalSettings.EnviromentName;
            txtLinkeMonitor.Text = _generalSettings.LinkeMonitor;
            txtLinkColdWeb.Text = _generalSettings.LinkColdWeb;
            txtContingencyTotalPrintNFe.Value = _generalSettings.ContingencyFSDATotalPrintNFe;
            txtContingencyEPECTotalPrintNFe.Value = _generalSettings.ContingencyEPECTotalPrintNFe;
            txtContingencyTotalPrintCTe.Value = _generalSettings.ContingencyFSDATotalPrintCTe;
            txtContingencyEPECTotalPrintCTe.Value = _generalSettings.ContingencyEPECTotalPrintCTe;
            txtContingencyOffLineTotalPrintCTe.Value = _generalSettings.ContingencyOffLineTotalPrintCTe;
            txtContingencyTotalPrintMDFe.Value = _generalSettings.ContingencyTotalPrintMDFe;
            chkRequirePrinterSelection.Checked = _generalSettings.RequirePrinterSelection;
            chkUseEventReason.Checked = _generalSettings.UseEventReason;
            chkUseValidateSchemasBeforeSend.Checked = _generalSettings.UseValidateSchemasDocumentsBeforeSend;
            txtRedisAddress.Text = _generalSettings.RedisAddress;
            txtCacheUpdateInterval.Value = _generalSettings.CacheUpdateInterval;

            chkUseLinkNews.Checked = _generalSettings.UseLinkNewseMonitor;
            // The news link and tooltip fields are only enabled here, when the option is checked.
            // This method never disables them.
            if (chkUseLinkNews.Checked)
            {
                txtLinkNewseMonitor.Enabled = true;
                txtToolTipNewseMonitor.Enabled = true;
            }

            // An empty stored news link or tooltip message is replaced by a fixed default text in
            // the control. The stored object itself is not changed.
            txtLinkNewseMonitor.Value = string.IsNullOrEmpty(_generalSettings.LinkNewseMonitor) ?
                "https://conteudo.vendor.example/connect-update?utm=btn-software" :
                _generalSettings.LinkNewseMonitor;

            txtToolTipNewseMonitor.Value = string.IsNullOrEmpty(_generalSettings.MessagemToolTipNewseMonitor) ?
                    "torrelioConnect 2.0 - Gestão Inteligente" :
                    _generalSettings.MessagemToolTipNewseMonitor;

            // GetERPPrintServicePath runs after the general settings controls are filled.
            GetERPPrintServicePath();
        }


        #endregion[LoadGeneralSettings]
        #region[LoadDataBaseConnection]
        /// <summary>
        /// Loads the main database connection without a null fallback. The combo value is the
        /// provider's hash code, so it must match how cmbSGBD3's items are keyed.
        /// </summary>
        private void LoadDataBaseConnection()
        {
            _databaseConnectionConfig = _service.GetConfigDatabaseConnection();
            //SGBD
            cmbSGBD3.Value = _databaseConnectionConfig.Provider.GetHashCode();

            txtServer.Text = _databaseConnectionConfig.Server;
            txtDatabase.Text = _databaseConnectionConfig.Database;
            txtUser.Text = _databaseConnectionConfig.User;
            txtPassword.Text = _databaseConnectionConfig.Password;
            txtExtraInfo.Text = _databaseConnectionConfig.ExtraInfo;
        }
        #endregion

        #region[LoadDataBaseConnections]
        private void LoadDataBaseConnections()
        {
            ConfigDataBaseConnectionsVO configDataBaseConnections = _service.GetConfig<ConfigDataBaseConnectionsVO>(
                    JalvaTec.Services.DAO.Core.ParametersType.ParametersConnectionString);

            // With no stored connection list, nothing is added. Otherwise the connections are
            // sorted by name and written back into the VO, then added as rows. Each row holds the
            // name, the provider description, the display string, the extra information and the
            // full connection string, in that column order.
            if (configDataBaseConnections != null)
            {
                configDataBaseConnections.Connections = configDataBaseConnections.Connections.OrderBy(x => x.Name).ToList();
                foreach (DataBaseConnectionVO dbConnection in configDataBaseConnections.Connections)
                {
                    dtConnections.Rows.Add(new object[] {
                         dbConnection.Name,
                         dbConnection.Provider.GetDescription(),
                         dbConnection.ConnectionStringForVisualize,
                         dbConnection.ExtraInformation,
                         dbConnection.ConnectionString});
                }
            }
        }
        #endregion

        #region[LoadColdImportXml]
        private void LoadColdImportXml()
        {
            // A missing cold XML import config becomes a default object. Its two options fill the
            // checkboxes before ColdImportGridRefresh rebuilds the grid.
            _coldImportXml = _service.GetConfig<ConfigColdImportXmlVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersColdImportXml);
            if (_coldImportXml == null)
                _coldImportXml = new ConfigColdImportXmlVO();

            chkColdImportOnlyDefaultInst.Checked = _coldImportXml.UseOnlyDefaultInstance;
            chkDisableSchemaValidation.Checked = _coldImportXml.DisableSchemaValidation;


            ColdImportGridRefresh();

        }
        #endregion

    }
}

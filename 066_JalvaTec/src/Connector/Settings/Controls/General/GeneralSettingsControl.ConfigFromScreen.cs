/*
 * Reads the whole settings screen into the config objects held as fields of this partial class,
 * then sets which controls are enabled, cleared or visible to match the checkboxes. After that it
 * validates only the config of the selected tab. DoOperation copies first and checks second, so
 * each Check call sees the values just typed. Some boxes are cleared or reset after their value
 * was copied, so such a reset reaches the config only on the next pass. A BusinessException from a
 * check turns the action buttons off, and a passing check turns them on.
 */
using inPactum.WindowsForms.Controls.DataGrid;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Ionic.Zip;
using ServiceStack.Redis;
using Telerik.WinControls.UI;
using TORRELIO.Certificado.Sdk.Gerenciamento.Arquivos.Servico;
using TORRELIO.Certificado.Sdk.Gerenciamento.DTO;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Core.Util;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.Security.Business.Model;
using JalvaTec.eForms.Services.Business.Entity;
using JalvaTec.eForms.Services.Messages.Validations;
using JalvaTec.eForms.VO;
using JalvaTec.License.Data.Response;
using JalvaTec.License.Data.Shared;
using JalvaTec.License.Enum;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Config.Cold;
using JalvaTec.Services.Business.Validations;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Newtonsoft.Json;
using Oblato.XmlManipulation;
using System;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// User control responsible for the data entry.
    /// </summary>
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
    {
        /// <summary>
        /// Execute the operation validation. if ok, parameters will be saved in the database configuration map.
        /// </summary>
        private void DoOperation()
        {
            // When the setting field is true the whole method is skipped: no config is touched, no
            // button changes and no message is shown. This method never sets that field itself.
            if (setting)
                return;

            // _operation stays true for the whole pass and is set back to false only at the very
            // end, so an exception that is not a BusinessException leaves it true.
            _operation = true;

            // Both reject-code boxes are rewritten in place through OnlyNumberAndComma before
            // anything else. The user then sees the rewritten text, and that same text is what
            // later goes into the reprocessing config.
            tbOutputCStatReject.Text = OnlyNumberAndComma(tbOutputCStatReject.Text);
            tbEntryCStatReject.Text = OnlyNumberAndComma(tbEntryCStatReject.Text);

            _b2bConfig.B2bServiceAlwaysExecute = chkAlwaysExecute.Checked;
            try
            {
                // Text that TimeSpan.Parse can't read, such as "abc", throws and is ignored, so
                // the previous start time stays. "8:30" gives 08:30:00.
                _b2bConfig.B2bServiceTimeStart = TimeSpan.Parse(txtB2BServiceTimeStart.Text);
            }
            catch { }
            // The raw text is stored even when it did not parse, so this string and the TimeSpan
            // above can disagree.
            _b2bConfig.B2bServiceTimeStartString = txtB2BServiceTimeStart.Text;
            _b2bConfig.B2bServiceExecutionTime = (int)txtB2BServiceExecutionTime.Value;
            _b2bConfig.AttemptSendInterval = (int)txtEmailAttempt.Value;

            // Without always-execute, error reprocessing is forced off and its boxes are locked.
            // The max-attempt and interval values are then not copied, so the config keeps
            // whatever it held before.
            if (!chkAlwaysExecute.Checked)
            {
                _b2bConfig.AutReprocessB2BError = false;
                cbAutReprocessB2BError.Checked = false;
                cbAutReprocessB2BError.Enabled = false;
                txtB2BErrorMaxAttempt.Enabled = false;
                txtB2BErrorIntervalAttempt.Enabled = false;
            }
            else
            {
                cbAutReprocessB2BError.Enabled = true;
                txtB2BErrorMaxAttempt.Enabled = true;
                txtB2BErrorIntervalAttempt.Enabled = true;
                _b2bConfig.AutReprocessB2BError = cbAutReprocessB2BError.Checked;
                _b2bConfig.B2BErrorMaxAttempt = (int)txtB2BErrorMaxAttempt.Value;
                _b2bConfig.B2BErrorIntervalAttempt = (int)txtB2BErrorIntervalAttempt.Value;
            }
            // The error list is cleared and rebuilt from _lstErrorMessages on each pass, so
            // repeated passes don't pile up duplicates, and the order follows _lstErrorMessages.
            _b2bConfig.Errors.Clear();
            _lstErrorMessages.ForEach(x => _b2bConfig.Errors.Add(x));

            _coldConfig.AlwaysExecute = chkAlwaysExecuteCold.Checked;
            try
            {
                // This follows the same rule as the B2B start time: unreadable text leaves the
                // previous TimeStart in place, while TimeStartString further down still takes the
                // raw text.
                _coldConfig.TimeStart = TimeSpan.Parse(txtColdServiceTimeStart.Text);
            }
            catch { }

            // _configDFe is created on first use, so the DFe section runs even when nothing was
            // loaded into it before.
            _configDFe = _configDFe ?? new ConfigDFeVO();
            _configDFe.UseDFeServiceToConsultDFe = cbUseDFeServiceToConsultDFe.Checked;
            _configDFe.DFeServiceTablesInOtherDatabase = cbDFeServiceTablesInOtherDatabase.Checked;
            // The DFe connection boxes follow the other-database checkbox only while the DFe
            // service option is on. With that option off, their enabled state is left as it was.
            if (cbUseDFeServiceToConsultDFe.Checked)
            {
                txtDFeServer.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
                txtDFeDatabase.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
                txtDFeUser.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
                txtDFePassword.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
                txtDFeOtherData.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
                cmbDFeSGBD.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
                btnTestDFeConnection.Enabled = cbDFeServiceTablesInOtherDatabase.Checked;
            }
            // With no provider chosen in the combo, the DFe connection falls back to SQLServer.
            if (cmbDFeSGBD.Value != null)
            {
                _configDFe.DFeDabaseConnection.Provider = (JalvaTec.Core.DAL.DBProviders)cmbDFeSGBD.Value;
            }
            else
            {
                _configDFe.DFeDabaseConnection.Provider = JalvaTec.Core.DAL.DBProviders.SQLServer;
            }
            
            // The connection parts are copied and the connection string is built only with the
            // other-database option on. Otherwise the boxes are cleared and the combo reset, but
            // the connection object keeps its earlier parts and string.
            if (cbDFeServiceTablesInOtherDatabase.Checked)
            {
                
                _configDFe.DFeDabaseConnection.Server = txtDFeServer.Text;
                _configDFe.DFeDabaseConnection.Database = txtDFeDatabase.Text;
                _configDFe.DFeDabaseConnection.User = txtDFeUser.Text;
                _configDFe.DFeDabaseConnection.Password = txtDFePassword.Text;
                _configDFe.DFeDabaseConnection.ExtraInfo = txtDFeOtherData.Text;
                _configDFe.DFeDabaseConnection.MountConnectionString();
            }
            else
            {
                cmbDFeSGBD.Value = 1;
                txtDFeServer.Text = string.Empty;
                txtDFeDatabase.Text = string.Empty;
                txtDFeUser.Text = string.Empty;
                txtDFePassword.Text = string.Empty;
                txtDFeOtherData.Text = string.Empty;
            }
            
            try
            {
                // If reading the numeric box throws, the store period becomes 0 rather than
                // keeping the old value.
                _configDFe.DFeNSUStoreDays = (int)txtDFeNSUStoreDays.Value;
            }
            catch
            {
                _configDFe.DFeNSUStoreDays = 0;
            }
            _configDFe.DFeCleanResultsInterval = (int)txtDFeCleanResultsInterval.Value;
            _configDFe.DFeCleanResultsQuantity = (int)txtDFeCleanResultsQuantity.Value;

            _coldConfig.TimeStartString = txtColdServiceTimeStart.Text;
            _coldConfig.ExecutionTime = (int)txtColdServiceExecutionTime.Value;
            _coldConfig.ServerId = txtColdServerIdentification.Text;
            // With no provider selected, the previous provider stays and the connection string is
            // not rebuilt below. The server, database and login parts are still overwritten from
            // the boxes.
            if (cmbColdSGBD.Value != null)
                _coldConfig.FileGeneratorDabaseConnection.Provider = (JalvaTec.Core.DAL.DBProviders)cmbColdSGBD.Value;
            _coldConfig.FileGeneratorDabaseConnection.Server = txtColdServer.Text;
            _coldConfig.FileGeneratorDabaseConnection.Database = txtColdDatabase.Text;
            _coldConfig.FileGeneratorDabaseConnection.User = txtColdUser.Text;
            _coldConfig.FileGeneratorDabaseConnection.Password = txtColdPassword.Text;
            _coldConfig.FileGeneratorDabaseConnection.ExtraInfo = txtColdExtraInfo.Text;

            // For Oracle the server box is locked and cleared. Server was already copied above, so
            // the old text stays in the config until the next pass copies the empty box.
            if (_coldConfig.FileGeneratorDabaseConnection.Provider == JalvaTec.Core.DAL.DBProviders.Oracle)
            {
                txtColdServer.Enabled = false;
                txtColdServer.Text = string.Empty;
            }
            else
            {
                txtColdServer.Enabled = true;
            }

            if (cmbColdSGBD.Value != null)
            {
                _coldConfig.FileGeneratorDabaseConnection.MountConnectionString();
            }
            int nIndex;
            // TryParse keeps the previous package size when the text isn't an integer. "12" gives
            // 12, while "" or "abc" leave nPDFPackage as it was. The XML package size follows the
            // same rule.
            if (int.TryParse(txtColdQtdeDocPDF.Text, out nIndex))
                _coldConfig.nPDFPackage = nIndex;
            if (int.TryParse(txtColdQtdeDocXML.Text, out nIndex))
                _coldConfig.nXMLPackage = nIndex;
            _coldConfig.DownloadsAddress = txtColdEndDownload.Text;

            _conversionParametersConfig.DigitVerifierEnabled = chkDigitVerifierTXT.Checked;
            _conversionParametersConfig.RemoveEmptySpacesEnabled = chkRemoveEmptySpaces.Checked;
            _conversionParametersConfig.RemoveSpecialCharEnabled = chkRemoveSpecialAndAccentedCharactersTXT.Checked;
            _conversionParametersConfig.InsertAutomaticFields = chkInsertAutomaticFields.Checked;
            _conversionParametersConfig.RemoveSpecialAndAccentedCharEnabled = chkRemoveSpecialAndAccentedCharactersXML.Checked;
            _conversionParametersConfig.DigitVerifierXMLEnabled = chkDigitVerifierXML.Checked;
            // An option must be checked and its DataValue must convert to a single character. A
            // null CheckedItem or a longer string throws here, before any validation runs.
            _conversionParametersConfig.Separator = System.Convert.ToChar(optSeparatorChar.CheckedItem.DataValue);

            _proxyConfig.Address = txtProxyAddress.Text;
            _proxyConfig.Port = txtProxyPort.Text;
            _proxyConfig.UserName = txtProxyUser.Text;
            _proxyConfig.Password = txtProxyPassword.Text;
            _proxyConfig.Domain = txtProxyDomain.Text;

            _generalSettings.AbortConfirmImpression = chkVerifyImpression.Checked;
            _generalSettings.InsertStatusPrintedDocument = chkInsertStatusPrintedDocument.Checked;
            // Convert.ToInt16 throws OverflowException for values above 32767, and nothing in this
            // method catches it.
            _generalSettings.AbortConfirmImpressionTimeOut = Convert.ToInt16(txtTimeOoutAbortConfirmImpression.Value);
            _generalSettings.PortImpressionControl = Convert.ToInt32(txtPortImpressionControl.Value);
            _generalSettings.PrintDocWithContingencyEmissionType = chkPrintDocWithContingencyEmissionType.Checked;           
            _generalSettings.KeepRepository = chkKeepRepository.Checked;
            _generalSettings.ServerName = txtServerName.Text;
            _generalSettings.EnviromentName = txtEnviroment.Text;
            _generalSettings.LinkeMonitor = txtLinkeMonitor.Text;
            _generalSettings.LinkColdWeb = txtLinkColdWeb.Text;
            _generalSettings.ContingencyFSDATotalPrintNFe = (int)txtContingencyTotalPrintNFe.Value;
            _generalSettings.ContingencyEPECTotalPrintNFe = (int)txtContingencyEPECTotalPrintNFe.Value;
            _generalSettings.ContingencyFSDATotalPrintCTe = (int)txtContingencyTotalPrintCTe.Value;
            _generalSettings.ContingencyEPECTotalPrintCTe = (int)txtContingencyEPECTotalPrintCTe.Value;
            _generalSettings.ContingencyOffLineTotalPrintCTe = (int)txtContingencyOffLineTotalPrintCTe.Value;
            _generalSettings.ContingencyTotalPrintMDFe = (int)txtContingencyTotalPrintMDFe.Value;
            _generalSettings.UseEformsDocSearch = chkUseDocSearch.Checked;
            _generalSettings.StoreSefazServiceStatus = chkStoreSefazServiceStatus.Checked;
            // On the Informix provider, doc search ends up off for this pass: the chained
            // assignment hides the checkbox and stores that same false in the config, whatever the
            // checkbox said.
            if (JalvaTec.Core.DAL.DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorInformixProvider)
            {
                _generalSettings.UseEformsDocSearch = chkUseDocSearch.Visible = false;
            }
            _generalSettings.RequirePrinterSelection = chkRequirePrinterSelection.Checked;
            _generalSettings.UseEventReason = chkUseEventReason.Checked;
            _generalSettings.UseValidateSchemasDocumentsBeforeSend = chkUseValidateSchemasBeforeSend.Checked;
            _generalSettings.RedisAddress = txtRedisAddress.Text;
            _generalSettings.CacheUpdateInterval = Convert.ToInt32(txtCacheUpdateInterval.Value);

            // The news link boxes only change their enabled state. Their text is copied below
            // either way, so a disabled link keeps its text in the config.
            if (chkUseLinkNews.Checked)
            {
                if (!txtLinkNewseMonitor.Enabled)
                    txtLinkNewseMonitor.Enabled = true;

                if (!txtToolTipNewseMonitor.Enabled)
                    txtToolTipNewseMonitor.Enabled = true;
            }
            else
            {
                txtLinkNewseMonitor.Enabled = false;
                txtToolTipNewseMonitor.Enabled = false;
            }

            _generalSettings.UseLinkNewseMonitor = chkUseLinkNews.Checked;
            _generalSettings.LinkNewseMonitor = txtLinkNewseMonitor.Text;
            _generalSettings.MessagemToolTipNewseMonitor = txtToolTipNewseMonitor.Text;
            // Unlike the other provider combos, this one has no null check, so a null Value makes
            // the unboxing cast throw.
            _databaseConnectionConfig.Provider = (JalvaTec.Core.DAL.DBProviders)(int)cmbSGBD3.Value;
            _databaseConnectionConfig.Server = txtServer.Text;
            _databaseConnectionConfig.Database = txtDatabase.Text;
            _databaseConnectionConfig.User = txtUser.Text;
            _databaseConnectionConfig.Password = txtPassword.Text;
            _databaseConnectionConfig.ExtraInfo = txtExtraInfo.Text;
            // The connection string is built before the Oracle branch clears the server box, so
            // this pass still uses the old server text.
            _databaseConnectionConfig.MountConnectionString();

            if (_databaseConnectionConfig.Provider == JalvaTec.Core.DAL.DBProviders.Oracle)
            {
                txtServer.Enabled = false;
                txtServer.Text = string.Empty;
            }
            else
            {
                txtServer.Enabled = true;
            }

            // The datacenter database and its config database each keep their previous provider
            // when their combo is empty. Their connection strings are still rebuilt on every pass.
            if (cmbSGBDDC.Value != null)
                _databaseConnectionDC.Provider = (JalvaTec.Core.DAL.DBProviders)(int)cmbSGBDDC.Value;
            _databaseConnectionDC.Server = txtServerDC.Text;
            _databaseConnectionDC.Database = txtDatabaseDC.Text;
            _databaseConnectionDC.User = txtUserDC.Text;
            _databaseConnectionDC.Password = txtPasswordDC.Text;
            _databaseConnectionDC.ExtraInfo = txtExtraInfoDC.Text;
            _databaseConnectionDC.MountConnectionString();

            if (cmbSGBDDC_Config.Value != null)
                _databaseConnectionConfigDC.Provider = (JalvaTec.Core.DAL.DBProviders)(int)cmbSGBDDC_Config.Value;
            _databaseConnectionConfigDC.Server = txtServerDC_Config.Text;
            _databaseConnectionConfigDC.Database = txtDatabaseDC_Config.Text;
            _databaseConnectionConfigDC.User = txtUserDC_Config.Text;
            _databaseConnectionConfigDC.Password = txtPasswordDC_Config.Text;
            _databaseConnectionConfigDC.ExtraInfo = txtExtraInfoDC_Config.Text;
            _databaseConnectionConfigDC.MountConnectionString();

            _entryDocumentsConfig.PathInvalidEntry = txtInvalidEntryDirectory.Text;

			// A blank sender address disables and empties the recipient and body boxes. DestEmails
			// is read from the recipient box after this, so it becomes an empty string in the same
			// pass.
			if (string.IsNullOrWhiteSpace(txtCertificatesEmail.Text))
			{
				txtCertificatesDests.Enabled = false;
				txtCertificatesDests.Text = string.Empty;
				txtCertificatesBodySubject30Days.Enabled = false;
				txtCertificatesBodySubject30Days.Text = string.Empty;
				btnFindBodySubject30Days.Enabled = false;
				txtCertificatesBodySubject20Days.Enabled = false;
				txtCertificatesBodySubject20Days.Text = string.Empty;
				btnFindBodySubject20Days.Enabled = false;
				txtCertificatesBodySubject10Days.Enabled = false;
				txtCertificatesBodySubject10Days.Text = string.Empty;
				btnFindBodySubject10Days.Enabled = false;
			}
			else
			{
				txtCertificatesDests.Enabled = true;
				txtCertificatesBodySubject30Days.Enabled = true;
				btnFindBodySubject30Days.Enabled = true;
				txtCertificatesBodySubject20Days.Enabled = true;
				btnFindBodySubject20Days.Enabled = true;
				txtCertificatesBodySubject10Days.Enabled = true;
				btnFindBodySubject10Days.Enabled = true;
			}

            _certificatesConfig.UrlWebApi = txtCertificatesUrlWebApi.Text;
            _certificatesConfig.ObjectExpirationTimeInMinutes = Convert.ToInt32(txtExpirationTime.Value);
            _certificatesConfig.DestEmails = txtCertificatesDests.Text;

            _printConfig.MsgRePrint = txtMsgReimpresso.Text;
            _printConfig.RemoveCDATAInfAdProd = chkRemoveCDATAInfAdProd.Checked;

            _adeConfig.WebServicesHomolog.StatusUrl = txtWSADeStatusHomolog.Text;
            _adeConfig.WebServicesHomolog.StatusVersion = txtVersionADeStatusHomolog.Text;
            _adeConfig.WebServicesHomolog.SendUrl = txtWSADeSendHomolog.Text;
            _adeConfig.WebServicesHomolog.SendVersion = txtVersionADeSendHomolog.Text;
            _adeConfig.WebServicesHomolog.ConsultUrl = txtWSADeConsultHomolog.Text;
            _adeConfig.WebServicesHomolog.ConsultVersion = txtVersionADeConsultHomolog.Text;
            _adeConfig.WebServicesHomolog.ReturnUrl = txtWSADeReturnHomolog.Text;
            _adeConfig.WebServicesHomolog.ReturnVersion = txtVersionADeReturnHomolog.Text;

            _adeConfig.WebServicesProduction.StatusUrl = txtWSADeStatusProd.Text;
            _adeConfig.WebServicesProduction.StatusVersion = txtVersionADeStatusProd.Text;
            _adeConfig.WebServicesProduction.SendUrl = txtWSADeSendProd.Text;
            _adeConfig.WebServicesProduction.SendVersion = txtVersionADeSendProd.Text;
            _adeConfig.WebServicesProduction.ConsultUrl = txtWSADeConsultProd.Text;
            _adeConfig.WebServicesProduction.ConsultVersion = txtVersionADeConsultProd.Text;
            _adeConfig.WebServicesProduction.ReturnUrl = txtWSADeReturnProd.Text;
            _adeConfig.WebServicesProduction.ReturnVersion = txtVersionADeReturnProd.Text;

            _remotePrintConfig.UseRemotePrint = chkUseRemotePrint.Checked;
            _remotePrintConfig.WorkingPath = txtWorkingPath.Text;
            _remotePrintConfig.PackageBasePath = txtPackageBasePath.Text;
            _remotePrintConfig.PackageGenPath = txtPackageGenPath.Text;
            _remotePrintConfig.RemotePrintServerUrl = txtRemotePrintServerUrl.Text;
            _remotePrintConfig.RemotePrintServerSecondUrl = txtRemotePrintServerSecondUrl.Text;

            // These three front-end values are written straight onto the GeneralSettings
            // singleton, not onto a field of this control.
            GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel = chkUseSecondFrontEnd.Checked;
            GeneralSettings.Instance.FrontEndConfig.IntegrationDelayOption = rbMonthIntegrationConfig.Checked ? eForms.Services.Business.Config.IntegrationDelayOptionEnum.ByTheEndOfTheMonth : eForms.Services.Business.Config.IntegrationDelayOptionEnum.AfterEspeficNumberOfDays;
            // A blank value falls back to 10 days. Otherwise the value is converted to Int16, so
            // anything over 32767 throws.
            GeneralSettings.Instance.FrontEndConfig.NumberOfDays = string.IsNullOrWhiteSpace(uNumberIntegrationDays.Value.ToString()) ? (short)10 : Convert.ToInt16(uNumberIntegrationDays.Value);

            _automaticReprocessingConfig.SyncPendingEPEC = chkSyncPendingEPEC.Checked;
            _automaticReprocessingConfig.ReturnCompletedEPECSyncAttemptsWSCS = chkReturnStatusCompletedEPECSyncAttemptsWSCS.Checked;
            // A blank or whitespace-only box gives 0. Any other non-numeric text keeps the
            // previous value.
            _automaticReprocessingConfig.NumberOfAttemptsEPEC = AttemptsValue(txtNumberOfAttempts.Text, _automaticReprocessingConfig.NumberOfAttemptsEPEC);
            _automaticReprocessingConfig.TimeBetweenAttemptsEPEC = AttemptsValue(txtTimeBetweenAttempts.Text, _automaticReprocessingConfig.TimeBetweenAttemptsEPEC);

            // The EPEC boxes follow chkSyncPendingEPEC. On an Informix connection, the
            // completed-status checkbox is disabled whatever the sync option says.
            txtNumberOfAttempts.Enabled = chkSyncPendingEPEC.Checked;
            txtTimeBetweenAttempts.Enabled = chkSyncPendingEPEC.Checked;
            chkReturnStatusCompletedEPECSyncAttemptsWSCS.Enabled = !_service.IsInformixConnection() ? chkSyncPendingEPEC.Checked : false;

            // The boxes are set to "0" after their values were read. This pass stores the typed
            // numbers, and the next pass stores 0.
            if (!chkSyncPendingEPEC.Checked)
            {
                txtNumberOfAttempts.Text = "0";
                txtTimeBetweenAttempts.Text = "0";
            }

            if (_automaticReprocessingConfig != null)
            {
                // Rejected-document reprocessing follows the same pattern: counts go through
                // AttemptsValue, and the reject codes come from the boxes rewritten at the start.
                _automaticReprocessingConfig.AutReprocessRejectedDoc = cbAutReprocessRejectedDoc.Checked;
                _automaticReprocessingConfig.NumberOfAttempts = AttemptsValue(tbRejectNumberOfAttempts.Text, _automaticReprocessingConfig.NumberOfAttempts);
                _automaticReprocessingConfig.TimeBetweenAttempts = AttemptsValue(tbRejectTimeBetweenAttempts.Text, _automaticReprocessingConfig.TimeBetweenAttempts);
                _automaticReprocessingConfig.OutputCStatReject = tbOutputCStatReject.Text;
                _automaticReprocessingConfig.EntryCStatReject = tbEntryCStatReject.Text;
            }

            tbRejectNumberOfAttempts.Enabled = cbAutReprocessRejectedDoc.Checked;
            tbRejectTimeBetweenAttempts.Enabled = cbAutReprocessRejectedDoc.Checked;
            tbOutputCStatReject.Enabled = cbAutReprocessRejectedDoc.Checked;
            tbEntryCStatReject.Enabled = cbAutReprocessRejectedDoc.Checked;
            // The reset again comes after the copy, so the zeros and empty codes reach the config
            // only on the next pass.
            if (!cbAutReprocessRejectedDoc.Checked)
            {
                tbRejectNumberOfAttempts.Text = "0";
                tbRejectTimeBetweenAttempts.Text = "0";
                tbOutputCStatReject.Text = "";
                tbEntryCStatReject.Text = "";
            }

            _adfsConfig.EnableFederation = chkEnableFederation.Checked;
            // EnabledComponentsFederation receives the flag just copied from chkEnableFederation.
            EnabledComponentsFederation(_adfsConfig.EnableFederation);

            _adfsConfig.IdentityProvider.WantAuthnRequestsSigned = chkSignRequests.Checked;
            _adfsConfig.IdentityProvider.IdpEntityId = txtIdpEntityId.Text;
            _adfsConfig.IdentityProvider.IdpMetadata = txtIdpMetadata.Text;
            _adfsConfig.IdentityProvider.SingleLogoutServiceUrl = txtIdpLogout.Text;
            _adfsConfig.IdentityProvider.Binding = Convert.ToInt32(optSamlBinding.Value);

            _adfsConfig.ServiceProvider.OrganizationName = txtSpdOrganizationName.Text;
            _adfsConfig.ServiceProvider.OrganizationUrl = txtSpdOrganizationUrl.Text;
            _adfsConfig.ServiceProvider.CertificateName = txtSpdCertificateName.Text;
            // Both certificate name properties take the same text box.
            _adfsConfig.ServiceProvider.ServiceCertificateName = txtSpdCertificateName.Text;
            _adfsConfig.ServiceProvider.MonitorApplicationRootUrl = txtSpdMonitorUrl.Text;
            _adfsConfig.ServiceProvider.MonitorApplicationEntityId = txtSpdMonitorEntityId.Text;
            _adfsConfig.ServiceProvider.ColdApplicationRootUrl = txtSpdColdUrl.Text;
            _adfsConfig.ServiceProvider.ColdApplicationEntityId = txtSpdColdEntityId.Text;
            
            // The tab is found by position 19, so reordering tabControl changes which tab this
            // shows or hides.
            tabControl.Tabs[19].Visible = chkUseEventReason.Checked;
            
            _numberFailure.ActiveMonitorNumberFailure = chkActiveNumberFailure.Checked;
            _numberFailure.DisableRejectedDocuments = chkDisableRejections.Checked;
            // An empty date combo gives DateTime.MinValue and an empty instance combo gives -1, so
            // neither value is left null by this pass.
            _numberFailure.DateBegin = cmbDateBegin.Value == null ? DateTime.MinValue : Convert.ToDateTime(cmbDateBegin.Value);
            _numberFailure.InstanceId = cmbInstance.Value == null ? -1 : Convert.ToInt64(cmbInstance.Value);
            try
            {
                // Unlike the service start times, an unreadable hour here sets ExecutionTime to
                // null instead of keeping the old value.
                _numberFailure.ExecutionTime = TimeSpan.Parse(txtHourBegin.Text);
            }
            catch
            {
                _numberFailure.ExecutionTime = null;
            }
           
            chkDisableRejections.Enabled = chkActiveNumberFailure.Checked;
            cmbInstance.Enabled = chkActiveNumberFailure.Checked;
            txtHourBegin.Enabled = chkActiveNumberFailure.Checked;
            
            // Once a number-failure config exists, the start date is locked while the feature is
            // on. Otherwise the start date follows the activation checkbox.
            if (chkActiveNumberFailure.Checked && _existNumberFailureConfig)
            {
                cmbDateBegin.Enabled = false;
            }
            else
            {
               cmbDateBegin.Enabled = chkActiveNumberFailure.Checked;
            }

            _centralConfig.IsCentralAmbient = chkIsCentralAmbient.Checked;

            _pixConfig.UsePix = chkUsePix.Checked;
            _pixConfig.UrlApiPix = txtUrlApi.Text;
            _pixConfig.UrlApiIdentity = txtUrlIdentity.Text;
            _pixConfig.UrlApiConfig = txtUrlApiConfig.Text;

            // Pix attempts and interval use the same AttemptsValue rule as the reprocessing boxes.
            _pixConfig.NumberOfAttempts = AttemptsValue(txtNumberOfAttemptsPix.Text, _pixConfig.NumberOfAttempts);
            _pixConfig.TimeBetweenAttempts = AttemptsValue(txtTimeBetweenAttemptsPix.Text, _pixConfig.TimeBetweenAttempts);

            txtUrlApi.Enabled = _pixConfig.UsePix;
            txtUrlIdentity.Enabled = _pixConfig.UsePix;
            txtUrlApiConfig.Enabled = _pixConfig.UsePix;
            txtNumberOfAttemptsPix.Enabled = _pixConfig.UsePix;
            txtTimeBetweenAttemptsPix.Enabled = _pixConfig.UsePix;

            // The Pix boxes are reset to fixed defaults and the URLs cleared after being read, so
            // these reach _pixConfig only on the next pass.
            if (!chkUsePix.Checked)
            {    
                txtNumberOfAttemptsPix.Text = "3";
                txtTimeBetweenAttemptsPix.Text = "1";
                txtUrlApi.Text = "";
                txtUrlIdentity.Text = "";
                txtUrlApiConfig.Text = "";
            }

            _oktaConfig.UseOkta = chkUseOkta.Checked;
            _oktaConfig.ClientId = txtClientId.Text;
            _oktaConfig.ClientSecret = txtClientSecret.Text;
            _oktaConfig.Url = txtUrl.Text;
            _oktaConfig.UrleMonitorLogin = txtUrleMonitorLogin.Text;
            _oktaConfig.UrlColdWebLogin = txtUrlColdWebLogin.Text;
            _oktaConfig.UrlLogout = txtUrlLogout.Text;

            // Only the config of the selected tab is checked here. Configs on other tabs are
            // copied but not validated in this pass. Each Check method reports a problem by
            // throwing BusinessException, which the catch below turns into an error message.
            try 
            {
                if (tabB2B.Tab.Selected)
                {
                    _service.CheckB2BSettings(_b2bConfig);
                }
                else if (tabDFe.Tab.Selected)
                {
                    _service.CheckConfigDFe(_configDFe);
                }
                else if (tabCold.Tab.Selected)
                {
                    _service.CheckConfigCold(this._coldConfig, !txtColdServerIdentification.ReadOnly);
                }
                else if (tabProxy.Tab.Selected)
                {
                    _service.CheckProxySettings(_proxyConfig);
                }
                else if (tabGeneralSettings.Tab.Selected)
                {
                    _service.CheckGeneralSettings(_generalSettings);
                }
                else if (tabMonitor.Tab.Selected)
                {
                    _service.CheckGeneralSettings(_generalSettings);
                }
                else if (tabDatabaseConnection.Tab.Selected)
                {
                    _service.CheckDatabaseConnectionSettings(_databaseConnectionConfig);
                }
                else if (tabDatacenter.Tab.Selected)
                {
                    _service.CheckDatabaseConnectionSettings(_databaseConnectionDC);
                    _service.CheckDatabaseConnectionSettings(_databaseConnectionConfigDC);
                }
                else if (tabCertificates.Tab.Selected)
                {
                    _service.CheckConfigCertificates(_certificatesConfig);
                }
                else if (tabADe.Tab.Selected)
                {
                    _service.CheckConfigADe(_adeConfig);
                }
                else if (tabRemotePrint.Tab.Selected)
                {
                    _service.CheckConfigRemotePrint(_remotePrintConfig);
                }
                else if (tabAutomaticReprocessing.Tab.Selected)
                {
                    _service.CheckConfigAutomaticReprocessing(_automaticReprocessingConfig);
                }
                else if (tabControl.Tabs[8].Selected) // Aba "Importacao Cold"
                {
                    ColdImportGridRefresh();
                }
                else if (ultraTabPageControlFrontEnd.Tab.Selected) // Aba servico Integração
                {
                    rbMonthIntegrationConfig.Enabled = this.chkUseSecondFrontEnd.Checked;
                    rbCustomIntegrationConfig.Enabled = this.chkUseSecondFrontEnd.Checked;
                    uNumberIntegrationDays.Enabled = this.chkUseSecondFrontEnd.Checked && rbCustomIntegrationConfig.Checked;
                    labelFrontEndIntegrationDays.Enabled = this.chkUseSecondFrontEnd.Checked;
                }
                else if (tabADFS.Tab.Selected)
                {
                    // Federation and the Okta login exclude each other. _oktaConfig.UseOkta was
                    // already copied from its checkbox earlier in this pass, so this check uses
                    // the current screen, and the Okta tab does the mirror check.
                    if (chkEnableFederation.Checked && _oktaConfig.UseOkta)
                    {
                        throw new BusinessException("Federação - Não é possível habilitar a autenticação via Federação pois a " +
                       "autenticação com OKTA está habilitada.");
                    }
                    _service.CheckAdfsSettings(_adfsConfig);
                }
                else if (tabNumberFailure.Tab.Selected)
                {
                    _service.CheckNumberFailure(_numberFailure, _existNumberFailureConfig);
                }
                else if (tabPix.Tab.Selected)
                {
                    _service.CheckConfigPix(_pixConfig);
                }
                else if (tabOkta.Tab.Selected)
                {
                    if (chkUseOkta.Checked && _adfsConfig.EnableFederation)
                    {
                        throw new BusinessException("OKTA - Não é possível habilitar a autenticação com OKTA pois a autenticação via Federação está habilitada.");
                    }
                    _service.CheckConfigOkta(_oktaConfig);
                }

                // This message also shows when the selected tab has no branch above, so it does
                // not prove that every config is valid.
                ConnectorMain.Instance.ShowMessage("As configurações já podem ser gravadas", MessageEnum.Information);
                
                // The save button is turned on only when Saved is false. The test, publish and
                // cold buttons are turned on either way.
                if (!Saved)
                {
                    btnSave.Enabled = true;
                }

                btnTestDCConnection.Enabled = true;
                btnPublishConfigsDC.Enabled = true;
                btnPublishFormsDC.Enabled = true;
                btnTestColdConnection.Enabled = true;
                btnGenerateColdFileGenTables.Enabled = true;
            }
            catch (BusinessException e)
            {
                // On a failed check every action button goes off, save included, until a later
                // pass succeeds.
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                btnSave.Enabled = false;
                btnTestDCConnection.Enabled = false;
                btnPublishConfigsDC.Enabled = false;
                btnPublishFormsDC.Enabled = false;
                btnTestColdConnection.Enabled = false;
                btnGenerateColdFileGenTables.Enabled = false;
            }

            // This line runs after a success or a BusinessException. Any other exception skips it.
            _operation = false;
        }

        /// <summary>
        /// A blank or whitespace-only box gives 0; any other non-numeric text keeps the current value.
        /// </summary>
        private static int AttemptsValue(string text, int current)
        {
            // Trim throws on null text, so callers pass a box's Text.
            int value;
            // int.TryParse in its default style accepts surrounding spaces and a sign. " 7 " gives
            // 7, "-3" gives -3, "   " gives 0, and "2147483648" overflows, so current is kept.
            return string.IsNullOrEmpty(text.Trim()) ? 0 : int.TryParse(text, out value) ? value : current;
        }
    }
}

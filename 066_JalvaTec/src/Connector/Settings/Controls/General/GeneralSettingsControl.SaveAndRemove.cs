/*
 * Saves and removes the sections of the general settings screen, and handles the edits that feed
 * them. Edit handlers copy control values into per-section config objects, set that section's
 * changed flag unless `setting` is true, and call DoOperation. btnSave_Click then writes only the
 * flagged sections through _service, refreshes the settings cache and reloads
 * GeneralSettings.Instance. btnRemove_Click deletes the section of the selected tab after a
 * confirmation and reloads the screen with LoadData(true). LocalMachine registry values hold the
 * print-control port and the ERP print directory, and a grid mirrors the Cold XML import list kept
 * in _coldImportXml.
 */
using ICSharpCode.SharpZipLib.Zip;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Microsoft.Win32;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Application;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Exceptions;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.Core.Business.Model.PX;
using JalvaTec.eForms.DataServices.DAOs;
using JalvaTec.eForms.DataServices.LogMonitor.Contract;
using JalvaTec.eForms.DataServices.LogMonitor.DAO;
using JalvaTec.eForms.DataServices.Reprocessing.DAOs;
using JalvaTec.eForms.DataServices.Reprocessing.Services;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.Security;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.Email;
using JalvaTec.eForms.Services.Business.General;
using JalvaTec.eForms.Services.Cache.GlobalSettings;
using JalvaTec.eForms.Services.Cache.Nfe;
using JalvaTec.eForms.Services.Cache.Nfe.HomeologAndProduction;
using JalvaTec.eForms.Services.Coordinator;
using JalvaTec.eForms.Services.Coordinator.Context;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Reprocessing;
using JalvaTec.eForms.VO.Search;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using JalvaTec.SDK.Central;
using JalvaTec.SDK.CertificateManager;
using JalvaTec.SDK.Okta;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.DAO.Finder;
using JalvaTec.Services.DAO.General;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Setting.XMLData;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using JalvaTec.Util.ValueObject.Backup;
using Newtonsoft.Json;
using Oblato.XmlManipulation;
using ServiceStack.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
    {
        /// <summary>
        /// Asks before wiping number-failure data. On Yes it deletes every stored config and
        /// process register, clears _existNumberFailureConfig and returns true, so btnRemove_Click
        /// goes on to drop the settings section. On No nothing is deleted, and false makes the
        /// caller stop.
        /// </summary>
        private bool RemoveNumberFailureRegisters()
        {
            if (Utility.ShowQuestion("Ao desativar o monitoramento de falhas de numerações serão apagados os registros de processamento e configuração. Deseja continuar?") == DialogResult.Yes)
            {
                _numberFailureService.DeleteAllConfig();
                _numberFailureService.DeleteAllProcessRegisters();
                // Cleared so that a later removal on this tab takes the plain-question path in
                // btnRemove_Click.
                _existNumberFailureConfig = false;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Rebuilds the connection list from the grid table each time it is called. Column 0 is the
        /// name, 1 the provider label, 3 the extra information and 4 the connection string; column
        /// 2 is not read. A table with zero rows yields a VO with no connections added.
        /// </summary>
        private ConfigDataBaseConnectionsVO GetDataBaseConnectionsConfig()
        {
            ConfigDataBaseConnectionsVO result = new ConfigDataBaseConnectionsVO();

            foreach (DataRow row in dtConnections.Rows)
            {
                DataBaseConnectionVO dataBaseConnection = new DataBaseConnectionVO();
                dataBaseConnection.Name = row[0].ToString();
                dataBaseConnection.Provider = GetProvider(row[1].ToString());
                dataBaseConnection.ConnectionString = row[4].ToString();
                dataBaseConnection.ExtraInformation = row[3].ToString();

                result.Connections.Add(dataBaseConnection);
            }

            return result;
        }

        /// <summary>
        /// Maps the grid's provider label to DBProviders by exact, case-sensitive match. Any other
        /// text, such as "SQL Server", "mysql" or the empty text a DBNull cell gives, falls through
        /// to SQLServer.
        /// </summary>
        private DBProviders GetProvider(string providerStr)
        {
            switch (providerStr)
            {
                case "Sql Server":
                    return DBProviders.SQLServer;
                case "Oracle":
                    return DBProviders.Oracle;
                case "Informix":
                    return DBProviders.Informix;
                case "DB2":
                    return DBProviders.DB2;
                case "MySql":
                    return DBProviders.MySql;
                case "Firebird":
                    return DBProviders.Firebird;
            }

            return DBProviders.SQLServer;
        }

        /// <summary>
        /// Keeps the print-control registry key under LocalMachine in step with the saved port,
        /// stored as a string value. When the key already exists, only Port is rewritten. When it
        /// is missing, it is created and PrintMessageLastExecution is copied once from the Forms
        /// key.
        /// </summary>
        private void CheckRegeditValues(int port)
        {
            const string infraRegeditPath = @"Software\JalvaTec\eForms\ImpressionControl";
            const string wcfAppRegeditPath = @"Software\JalvaTec\eForms\Forms";
            const string kyPort = "Port";
            const string kyPrintMessageLastExecution = "PrintMessageLastExecution";

            // OpenSubKey returns null when the key does not exist, and the writable flag is
            // required for the SetValue calls below.
            RegistryKey infraKey = Registry.LocalMachine.OpenSubKey(infraRegeditPath, true);

            if (infraKey == null)
            {
                var wcfAppKey = Registry.LocalMachine.OpenSubKey(wcfAppRegeditPath, true);
                infraKey = Registry.LocalMachine.CreateSubKey(infraRegeditPath);
                infraKey.SetValue(kyPort, port.ToString());

                if (wcfAppKey == null)
                {
                    wcfAppKey = Registry.LocalMachine.CreateSubKey(wcfAppRegeditPath);
                }

                // A Forms key that was just created has no values, so this copy happens only when
                // that key already existed with the value set.
                if (wcfAppKey.GetValue(kyPrintMessageLastExecution) != null)
                {
                    infraKey.SetValue(kyPrintMessageLastExecution, wcfAppKey.GetValue(kyPrintMessageLastExecution).ToString());
                }
            }
            else
            {
                // On later saves only the port follows the configuration;
                // PrintMessageLastExecution is left as it is.
                infraKey.SetValue(kyPort, port.ToString());
            }
        }


        /// <summary>
        /// Clears the status message in the main window when this tab page loses focus.
        /// </summary>
        private void ultraTabPageControl1_Leave(object sender, EventArgs e)
        {
            ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None); 
        }

        /// <summary>
        /// The proxy address, port and authentication box are editable only while the proxy is
        /// used. Unchecking empties address and port and unchecks authentication. If authentication
        /// was checked, that raises chkAutentication_CheckedChanged, which also clears user,
        /// password and domain.
        /// </summary>
        private void chkProxyServer_CheckedChanged(object sender, EventArgs e)
        {
            // While `setting` is true, the change still reaches _proxyConfig below, but the proxy
            // section is not flagged for saving.
            if (!setting)
            {
                _acessoProxyChanged = true;
            }
            if (this.chkProxyServer.Checked)
            {
                this.txtProxyAddress.Enabled = true;
                this.txtProxyPort.Enabled = true;
                this.chkAutentication.Enabled = true;
            }
            else
            {
                this.txtProxyAddress.Enabled = false;
                this.txtProxyPort.Enabled = false;
                this.txtProxyAddress.ResetText();
                this.txtProxyPort.ResetText();
                this.chkAutentication.Enabled = false;
                this.chkAutentication.Checked = false;
            }

            // The VO is updated whatever `setting` is; only the flag decides whether btnSave_Click
            // writes it.
            this._proxyConfig.UsesProxyServer = this.chkProxyServer.Checked;
            DoOperation();
        }

        /// <summary>
        /// User, password and domain are editable only while authentication is checked, and are
        /// reset when it is cleared. The result is copied to _proxyConfig.UsesProxyAutentication.
        /// </summary>
        private void chkAutentication_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _acessoProxyChanged = true;
            }
            if (this.chkAutentication.Checked)
            {
                this.txtProxyUser.Enabled = true;
                this.txtProxyPassword.Enabled = true;
                this.txtProxyDomain.Enabled = true;
            }
            else
            {
                this.txtProxyUser.Enabled = false;
                this.txtProxyPassword.Enabled = false;
                this.txtProxyDomain.Enabled = false;
                this.txtProxyUser.ResetText();
                this.txtProxyPassword.ResetText();
                this.txtProxyDomain.ResetText();
            }

            this._proxyConfig.UsesProxyAutentication = this.chkAutentication.Checked;
            DoOperation();
        }
        /// <summary>
        /// When Saved is false, asks whether to go on. Answering No moves focus back to Save, but
        /// the Leave itself is not cancelled. Answering Yes calls SetChanged(false), the same reset
        /// a successful save uses.
        /// </summary>
        private void GeneralSettingsControl_Leave(object sender, EventArgs e)
        {
            if (!Saved)
            {

                if (Utility.ShowQuestion("As configurações não foram atualizadas! Deseja continuar?", MessageBoxIcon.Warning) == DialogResult.No)
                {
                    btnSave.Focus();
                    return;
                }
                SetChanged(false);
            }
        }

        /// <summary>
        /// Lets the user pick an email account for B2B. On OK the address is shown and only the
        /// account Id is kept in _b2bConfig. DoOperation runs whether or not a choice was made.
        /// </summary>
        private void btnFindB2BEmail_Click(object sender, EventArgs e)
        {
            var param = new EmailAccountSelectionDialog(false);
            if (param.ShowDialog() == DialogResult.OK)
            {
                var account = param.EmailAccount;


                this.txtEmailB2B.Text = account.Email;
                this._b2bConfig.EmailAccountId = account.Id;
            }
            DoOperation();
        }

        /// <summary>
        /// Same selection for the Cold section; the chosen account Id goes to
        /// _coldConfig.EmailAccountId.
        /// </summary>
        private void btnFindColdEmail_Click(object sender, EventArgs e)
        {
            var param = new EmailAccountSelectionDialog(false);
            if (param.ShowDialog() == DialogResult.OK)
            {
                var account = param.EmailAccount;

                this.txtColdEmail.Text = account.Email;
                this._coldConfig.EmailAccountId = account.Id;
            }
            DoOperation();
        }

        /// <summary>
        /// Checks the selected tab's settings (DoOperation) and writes every section an edit marked changed; the
        /// screen then counts as saved.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // DoOperation leaves btnSave disabled when the current values don't pass, and that
            // state is the only result read here.
            DoOperation();
            // The check refused the values: its message is shown and nothing is written.
            if (!btnSave.Enabled)
                return;

            // Sections are written one at a time in this order. If one throws, those before it are
            // already stored and the flags are not reset, so the next Save writes every flagged
            // section again.
            try
            {
                // General settings also drive two registry values: the print-control port and,
                // only when the ERP path box is enabled, the ERP print directory.
                if (_configGeralChanged)
                {
                    _service.UpdateConfig(ParametersType.ParametersGeneralSettings, _generalSettings);
                    CheckRegeditValues(_generalSettings.PortImpressionControl);
                    SetERPPrintServicePath();
                }
                if (_contingenciaChanged)
                    _service.UpdateConfig(ParametersType.ParametersContingency, _contingencyConfig);
                if (_b2bChanged)
                    _service.UpdateConfig(ParametersType.ParametersB2B, _b2bConfig);
                if (_dfeChanged)
                {
                    // DFe instances are checked and updated before the DFe section is written.
                    // Once the DFe service is used for consultation, FirstTimeConfig becomes
                    // false, and from then on btnRemove_Click refuses to remove DFe settings.
                    CheckAndUpdateDFeInstances();
                    if (_configDFe.UseDFeServiceToConsultDFe)
                        _configDFe.FirstTimeConfig = false;
                    // The local DFe flag is cleared once its changes are part of this save.
                    _dfeLocalChanged = false;
                    _service.UpdateConfig(ParametersType.ParametersDFe, _configDFe);
                }
                if (_coldChanged)
                    _service.UpdateConfig(ParametersType.ParametersCold, _coldConfig);
                if (_parametrosConversaoChanged)
                    _service.UpdateConfig(ParametersType.ParametersConversion, _conversionParametersConfig);
                if (_acessoProxyChanged)
                    _service.UpdateConfig(ParametersType.ParametersProxy, _proxyConfig);
                // Database connection settings go through their own service call rather than
                // UpdateConfig.
                if (_connectionStringChanged)
                    _service.UpdateDatabaseConnectionSettings(_databaseConnectionConfig);
                if (_impressaoChanged)
                    _service.UpdateConfig(ParametersType.ParametersPrint, _printConfig);
                if (_documentoEntradaChanged)
                    _service.UpdateConfig(ParametersType.ParametersEntryDocuments, _entryDocumentsConfig);
                if (_certificadosChanged)
                    _service.UpdateConfig(ParametersType.ParametersCertificates, _certificatesConfig);
                if (_adeChanged)
                    _service.UpdateConfig(ParametersType.ParametersADe, _adeConfig);
                if (_remotePrintChanged)
                    _service.UpdateConfig(ParametersType.ParametersRemotePrint, _remotePrintConfig);
                if (_reprocessamentoAutomaticoChanged)
                    _service.UpdateConfig(ParametersType.ParametersAutomaticReprocessing, _automaticReprocessingConfig);
                if (_federacaoChanged)
                    _service.UpdateConfig(ParametersType.ParamatersADFS, _adfsConfig);
                if (_coldImportChanged)
                    _service.UpdateConfig(ParametersType.ParametersColdImportXml, _coldImportXml);
                // Event reasons are stored by _eventReasonsService, not by _service.
                if (_eventReasonsChanged)
                    _eventReasonsService.UpdateEventReasons(_reasons);
                // A Datacenter edit produces two sections, the connection and its config, written
                // back to back.
                if (_datacenterChanged)
                {
                    _service.UpdateConfig(ParametersType.ParametersDatacenter, _databaseConnectionDC);
                    _service.UpdateConfig(ParametersType.ParametersDatacenterConfig, _databaseConnectionConfigDC);
                }
                if (_numberFailureChanged)
                    _service.UpdateConfig(ParametersType.ParametersNumberFailure, _numberFailure);
                // Front-end values come from the shared GeneralSettings instance instead of a
                // local field.
                if (_frontEndChanged)
                    _service.UpdateConfig(ParametersType.ParametersFrontEnd, GeneralSettings.Instance.FrontEndConfig);
                // Connection strings are rebuilt from the grid table at save time.
                if (_connectionsChanged)
                    _service.UpdateConfig(ParametersType.ParametersConnectionString, GetDataBaseConnectionsConfig());
                if (_centralChanged)
                    _service.UpdateConfig(ParametersType.ParameterCentral, _centralConfig);
                if (_pixChanged)
                    _service.UpdateConfig(ParametersType.ParameterPix, _pixConfig);
                if (_oktaChanged)
                    _service.UpdateConfig(ParametersType.ParametersOkta, _oktaConfig);

                // After all writes, the settings cache is refreshed and GeneralSettings.Instance
                // is reloaded. SetChanged(false) and the disabled Save button then mark the screen
                // as saved.
                GeneralSettingsCacheManager.UpdateCache();
                GeneralSettings.Instance.Load();
                SetChanged(false);
                btnSave.Enabled = false;
                Utility.ShowInformation("As configurações foram gravadas com sucesso.");
            }
            catch (Exception ex)
            {
                // Any failure shows the exception message. Save stays enabled and the flags stay
                // set.
                Utility.ShowError("Um erro ocorreu durante a operação. A configuração pode não ter sido gravada.\n" + ex.Message);
            }
            // The status message is cleared on success and on failure.
            ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Removes the stored section that belongs to the selected tab. Each tab block asks for
        /// confirmation, and a No answer returns at once with no message or reload. DFe, Cold,
        /// Print, Contingency and Number Failure have extra rules that can refuse removal. After a
        /// removal the cache is refreshed for the listed tabs, success is reported, the screen
        /// reloads with LoadData(true) and GeneralSettings.Instance is reloaded.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (tabB2B.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover as configurações B2B?") == DialogResult.Yes)
                        _service.RemoveSettings(ParametersType.ParametersB2B);
                    else
                        return;
                }

                if (tabDFe.Tab.Selected)
                {
                    // DFe can be removed only while FirstTimeConfig is true; btnSave_Click sets it
                    // false once the DFe service is used for consultation.
                    if (!_configDFe.FirstTimeConfig)
                    {
                        Utility.ShowInformation("Não é possível remover as configurações de DFe após ter sido configurado.");
                        return;
                    }

                    if (Utility.ShowQuestion("Tem certeza que deseja remover as configurações DFe?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersDFe);
                        // The DFe form is cleared here directly, in addition to the LoadData(true)
                        // reload at the end.
                        ClearDFeForm();
                    }
                    else
                        return;
                }

                if (tabCold.Tab.Selected)
                {
                    // Cold general settings cannot be removed while
                    // _existsColdFileGeneratorInstances is true.
                    if (_existsColdFileGeneratorInstances)
                    {
                        Utility.ShowInformation("Não é possível remover as configurações gerais Cold\n" +
                                                       "pois já há pelo menos uma instância do Cold File Generator Service cadastrada");
                        return;
                    }

                    if (Utility.ShowQuestion("Tem certeza que deseja remover as configurações Cold?") == DialogResult.Yes)
                        _service.RemoveSettings(ParametersType.ParametersCold);
                    else
                        return;
                }

                if (tabConversionParameters.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover as configurações de Parâmetros de Conversão?") == DialogResult.Yes)
                        _service.RemoveSettings(ParametersType.ParametersConversion);
                    else
                        return;
                }

                if (tabProxy.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover as configurações de Acesso via Proxy?") == DialogResult.Yes)
                        _service.RemoveSettings(ParametersType.ParametersProxy);
                    else
                        return;
                }

                if (tabGeneralSettings.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de Configurações Gerais?") == DialogResult.Yes)
                        _service.RemoveSettings(ParametersType.ParametersGeneralSettings);
                    else
                        return;
                }

                // Print settings are never removable; this tab only shows a warning and returns.
                if (tabPrint.Tab.Selected)
                {
                    Utility.ShowMessageBox("Não é possível remover as configurações de impressão", MessageEnum.Warning);
                    return;
                }

                if (tabDatacenter.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover a configuração de conexão com o banco de dados do Datacenter?") == DialogResult.Yes)
                    {
                        // Removes the Datacenter connection section and disables Save.
                        _service.RemoveSettings(ParametersType.ParametersDatacenter);
                        btnSave.Enabled = false;
                    }
                    else
                        return;
                }

                if (tabEntryDocuments.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover a configuração de Documentos de Entrada?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersEntryDocuments);
                    }
                    else
                        return;
                }

                if (tabCertificates.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover a configuração de alertas de certificados?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersCertificates);
                    }
                    else
                        return;
                }

                if (tabADe.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover as configurações do auditor de documentos eletrônicos?") == DialogResult.Yes)
                    {
                        // Save is disabled after the auditor section is removed.
                        _service.RemoveSettings(ParametersType.ParametersADe);
                        btnSave.Enabled = false;
                    }
                    else
                        return;
                }

                if (tabRemotePrint.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração do remote print?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersRemotePrint);
                    }
                    else
                        return;
                }

                if (tabContingency.Tab.Selected)
                {
                    // Removal goes ahead only when both job checks return true. If either the NFe
                    // or the CTe check returns false, the user is told dependent jobs exist and
                    // nothing is removed.
                    if (!_jobService.HasSVCConnectionSetOnJobNFe() || !_jobService.HasSVCConnectionSetOnJobCTe())
                    {
                        Utility.ShowInformation("Não será possível remover os dados de Contingência, pois existem Jobs NFe ou Jobs CTe dependentes dessa configuração.");
                        return;
                    }

                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de Contingência?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersContingency);
                    }
                    else
                        return;
                }

                if (tabAutomaticReprocessing.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de Reprocessamento Automático?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersAutomaticReprocessing);
                    }
                    else
                        return;
                }

                if (ultraTabPageControlFrontEnd.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração do Front-End?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersFrontEnd);
                    }
                    else
                        return;
                }

                if (tabADFS.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração da Federação?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParamatersADFS);
                    }
                    else
                        return;
                }

                if (tabNumberFailure.Tab.Selected)
                {
                    // When number-failure config exists, RemoveNumberFailureRegisters asks its own
                    // question and deletes config and process records before the settings section
                    // is removed. Otherwise only the section is removed, after the usual question.
                    if (_existNumberFailureConfig)
                    {
                        if (RemoveNumberFailureRegisters())
                            _service.RemoveSettings(ParametersType.ParametersNumberFailure);
                        else
                            return;
                    }
                    else
                    {
                        if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração do monitoramento de falha de numeração?") == DialogResult.Yes)
                        {
                            _service.RemoveSettings(ParametersType.ParametersNumberFailure);
                        }
                        else
                            return;
                    }
                }

                if (tabConnectionsString.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração de conexões com banco de dados?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersConnectionString);
                        // Emptying the grid table matters because GetDataBaseConnectionsConfig
                        // rebuilds the saved connection list from it.
                        dtConnections.Rows.Clear();                        
                    }                    
                    else
                        return;
                }

                if (tabCentral.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados da aba Central de Soluções?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParameterCentral);
                        dtConnections.Rows.Clear();
                    }
                    else
                        return;
                }


                // The e-Monitor tab removes ParametersGeneralSettings, the same section as the
                // General Settings tab.
                if (tabMonitor.Tab.Selected)
                {

                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados da aba do e-Monitor") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersGeneralSettings);
                    }
                    else
                        return;
                }

                if (tabPix.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração de conexões com banco de dados?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParameterPix);
                        dtConnections.Rows.Clear();
                    }
                    else
                        return;
                }

                if (tabOkta.Tab.Selected)
                {
                    if (Utility.ShowQuestion("Tem certeza que deseja remover os dados de configuração do OKTA?") == DialogResult.Yes)
                    {
                        _service.RemoveSettings(ParametersType.ParametersOkta);
                        dtConnections.Rows.Clear();
                    }
                    else
                        return;
                }

                // The cache is refreshed only when one of these twenty tabs is selected; tabPrint
                // has already returned above.
                if (new[] { tabADFS.Tab.Selected, tabADe.Tab.Selected, tabAutomaticReprocessing.Tab.Selected, 
                    tabB2B.Tab.Selected, tabCertificates.Tab.Selected, tabCold.Tab.Selected, tabConnectionsString.Tab.Selected,
                    tabContingency.Tab.Selected, tabConversionParameters.Tab.Selected, tabDFe.Tab.Selected, tabDatacenter.Tab.Selected,
                    tabEntryDocuments.Tab.Selected, tabGeneralSettings.Tab.Selected, tabNumberFailure.Tab.Selected,
                    tabProxy.Tab.Selected, tabRemotePrint.Tab.Selected, tabMonitor.Tab.Selected, ultraTabPageControlFrontEnd.Tab.Selected,
                    tabPix.Tab.Selected, tabOkta.Tab.Selected }.Any(x => x))
                {
                    GeneralSettingsCacheManager.UpdateCache();
                }

                // The success message appears whenever no block returned early.
                Utility.ShowInformation("As configurações foram removidas com sucesso.");

                ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None); 

                this.LoadData(true);
                
                GeneralSettings.Instance.Load();
                
            }
            catch
            {
                // The exception text is not shown here, and a removal that already ran before the
                // failure is not undone.
                Utility.ShowError("Um erro ocorreu durante a operação. A configuração pode não ter sido removida.");
                ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None); 
            }
        }

        /// <summary>
        /// Reads PrintERPDirectory from the Connector key under the domain's virtual path in
        /// LocalMachine, opened read-only; a missing value reads as empty. An empty path disables
        /// the text box and the browse button, and that disabled state later stops
        /// SetERPPrintServicePath from writing. The Connector key must exist, because OpenSubKey
        /// returns null when it is missing.
        /// </summary>
        private void GetERPPrintServicePath()
        {   
            var registryKey = Registry.LocalMachine.OpenSubKey($"{ DomainManager.Instance().VirtualPath }\\Connector", false);
            var path = registryKey.GetValue("PrintERPDirectory", "").ToString();

            this.txtERPPrintServicePath.Enabled = !String.IsNullOrEmpty(path);
            this.btnFindERPPath.Enabled = !String.IsNullOrEmpty(path);
            this.txtERPPrintServicePath.Text = !String.IsNullOrEmpty(path) ? path : String.Empty;
        }

        /// <summary>
        /// Writes the text box back to PrintERPDirectory only when the box is enabled.
        /// GetERPPrintServicePath enables it only if a non-empty value was already there, so this
        /// updates an existing directory but never creates one. btnSave_Click calls it when general
        /// settings changed.
        /// </summary>
        private void SetERPPrintServicePath()
        {
            var key = "PrintERPDirectory";

            if (this.txtERPPrintServicePath.Enabled)
            {
                var registryKey = Registry.LocalMachine.OpenSubKey($"{ DomainManager.Instance().VirtualPath }\\Connector", true);

                registryKey.SetValue($"{key}", this.txtERPPrintServicePath.Text);
            }           
        }

        /// <summary>
        /// Rejects an invalid numeric entry by restoring the editor's last valid value and letting
        /// focus leave the field. The sender must be an UltraNumericEditor; for any other sender
        /// the cast yields null.
        /// </summary>
        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            (sender as UltraNumericEditor).Value = e.LastValidValue;
        }

        /// <summary>
        /// Folder browser for the ERP print directory; a cancelled dialog leaves the text
        /// unchanged.
        /// </summary>
        private void ultraButton5_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog2.ShowDialog() != DialogResult.OK)
                return;

            this.txtERPPrintServicePath.Text = this.folderBrowserDialog2.SelectedPath;
        }

        /// <summary>
        /// The Cold checkbox handlers share one pattern: mark _coldChanged unless `setting` is
        /// true, copy the value into _coldConfig, then call DoOperation.
        /// </summary>
        private void cbCompactCold_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _coldChanged = true;
            }
            this._coldConfig.CompactCold = this.cbCompactCold.Checked;
            DoOperation();
        }

        private void cbReenvMonitor_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _coldChanged = true;
            }
            this._coldConfig.ReenvMonitor = this.cbReenvMonitor.Checked;
            DoOperation();
        }

        /// <summary>
        /// Tests _databaseConnectionConfig as currently held in memory, which is the same object
        /// btnSave_Click writes, so edited but unsaved values are what gets tested. A failure shows
        /// the exception message.
        /// </summary>
        private void btnTestDatabaseConnection_Click(object sender, EventArgs e)
        {
            try
            {
                _service.TestDatabaseConnection(_databaseConnectionConfig);
                Utility.ShowInformation("Conexão efetuada com sucesso");
            }
            catch (Exception ex)
            {
                Utility.ShowError("Não foi possível abrir conexão com a base de dados. Erro: " + ex.Message);
            }
        }

        /// <summary>
        /// With always-execute checked, the B2B start-time and execution-time controls and their
        /// labels are disabled; unchecking enables them again.
        /// </summary>
        private void chkAlwaysExecute_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _b2bChanged = true;
            }
            this.lbB2bServiceTimeStart.Enabled = !this.chkAlwaysExecute.Checked;
            this.lbB2bServiceExecutionTime.Enabled = !this.chkAlwaysExecute.Checked;
            this.txtB2BServiceExecutionTime.Enabled = !this.chkAlwaysExecute.Checked;
            this.txtB2BServiceTimeStart.Enabled = !this.chkAlwaysExecute.Checked;
            DoOperation();
        }

        /// <summary>
        /// Opens the import dialog with the live list in ListConfigs, passed by reference. On OK
        /// the new config is appended and the Cold import section is flagged. The grid is rebuilt
        /// either way.
        /// </summary>
        private void btnAddField_Click(object sender, EventArgs e)
        {
            var newItem = new ImportXmlToColdDialog();
            newItem.ListConfigs = this._coldImportXml.OutputColdImportConfigXmlList;

            if (newItem.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this._coldImportXml.OutputColdImportConfigXmlList.Add(newItem.ObjConfig);
                _coldImportChanged = true;
            }
            ColdImportGridRefresh();
            DoOperation();
        }

        /// <summary>
        /// Rebuilds dtColdImportXml from _coldImportXml in list order and rebinds the grid. Grid
        /// rows and list items therefore share positions and Path values, which EditItem and
        /// btnRemoveField_Click rely on to find items.
        /// </summary>
        private void ColdImportGridRefresh()
        {
            dsGeneralSettings.Tables["dtColdImportXml"].Rows.Clear();
            foreach (var item in this._coldImportXml.OutputColdImportConfigXmlList)
            {
                var newRow = dsGeneralSettings.Tables["dtColdImportXml"].NewRow();
                newRow["Cold"] = item.ColdName;
                newRow["Path"] = item.PathFolder;
                newRow["FirstPage"] = item.FirstPageName;
                newRow["SecondPage"] = item.SecondPageName;
                dsGeneralSettings.Tables["dtColdImportXml"].Rows.Add(newRow);
            }
            ColdImportGrid.DataBind();
        }

        private void btnEditField_Click(object sender, EventArgs e)
        {
            EditItem();
        }

        /// <summary>
        /// Edits the config of the selected grid row. The list index is found by comparing each
        /// PathFolder with the selected row's Path text and taking the first match; with paths A,
        /// B, C and row B selected, i is 1. If no item matches, i equals the list count and the
        /// indexer throws.
        /// </summary>
        private void EditItem()
        {
            if (ColdImportGrid.Selected.Rows != null && ColdImportGrid.Selected.Rows.Count > 0)
            {
                var i = 0;
                foreach (var item in this._coldImportXml.OutputColdImportConfigXmlList)
                {
                    if (item.PathFolder == ColdImportGrid.Selected.Rows[0].Cells["Path"].Text)
                        break;
                    i++;
                }
                // The copy is taken so the stored list keeps every item while the dialog sees only
                // the others; the edited item is at the same index i in both.
                var otherConfigs = new List<OutputColdImportConfigXmlVO>(this._coldImportXml.OutputColdImportConfigXmlList);
                ImportXmlToColdDialog editItem = new ImportXmlToColdDialog(this._coldImportXml.OutputColdImportConfigXmlList[i]);
                otherConfigs.RemoveAt(i);
                editItem.ListConfigs = otherConfigs;
                if (editItem.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    
                    // Replacing at i keeps the edited config in its original position in the list
                    // and the grid.
                    this._coldImportXml.OutputColdImportConfigXmlList[i] = editItem.ObjConfig;
                    _coldImportChanged = true;
                }
                ColdImportGridRefresh();
                DoOperation();
            }
            else
                Utility.ShowMessageBox("Nenhum item selecionado. Selecionar um item antes de solicitar a edição", MessageEnum.Warning);

            DoOperation();
        }

        private void ColdImportGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            EditItem();
        }

        /// <summary>
        /// Removes the selected row's config after confirmation. It finds the item with the same
        /// first-matching PathFolder search as EditItem, then rebuilds the grid.
        /// </summary>
        private void btnRemoveField_Click(object sender, EventArgs e)
        {
            if (ColdImportGrid.Selected.Rows != null && ColdImportGrid.Selected.Rows.Count > 0)
            {
                if (Utility.ShowQuestion("Tem certeza que deseja remover o item selecionado?") == System.Windows.Forms.DialogResult.Yes)
                {
                    var i = 0;
                    foreach (var item in this._coldImportXml.OutputColdImportConfigXmlList)
                    {
                        if (item.PathFolder == ColdImportGrid.Selected.Rows[0].Cells["Path"].Text)
                            break;
                        i++;
                    }
                    // A Path that matches no item leaves i at the list count, and RemoveAt then
                    // throws.
                    this._coldImportXml.OutputColdImportConfigXmlList.RemoveAt(i);
                    _coldImportChanged = true;
                    ColdImportGridRefresh();
                    DoOperation();
                }
            }
            else
                Utility.ShowMessageBox("Nenhum item selecionado. Selecionar um item antes de solicitar a edição", MessageEnum.Warning);

            DoOperation();
        }

        /// <summary>
        /// With always-execute checked for Cold, its start-time and execution-time controls and
        /// their labels are disabled.
        /// </summary>
        private void chkAlwaysExecuteCold_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _coldChanged = true;
            }

            this.txtColdServiceTimeStart.Enabled = !this.chkAlwaysExecuteCold.Checked;
            this.txtColdServiceExecutionTime.Enabled = !this.chkAlwaysExecuteCold.Checked;
            this.lbColdServiceExecutionTime.Enabled = !this.chkAlwaysExecuteCold.Checked;
            this.lbColdServiceTimeStart.Enabled = !this.chkAlwaysExecuteCold.Checked;
            DoOperation();
        }

        private void cbFilterStatusDoc_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _coldChanged = true;
            }
            this._coldConfig.FilterStatusDoc = this.cbFilterStatusDoc.Checked;
            DoOperation();
        }

        /// <summary>
        /// Besides storing UpdateReport, ensures the Cold update-report tables exist when the
        /// provider is SQL Server, creating them if TBCOLDUPDATEREPORT is missing. The check runs
        /// on every change of the box, checked or unchecked, and also while `setting` is true. A
        /// creation error is shown, but UpdateReport stays set in _coldConfig.
        /// </summary>
        private void cbUpdateReport_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _coldChanged = true;
            }
            this._coldConfig.UpdateReport = this.cbUpdateReport.Checked;
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider && !_coldService.TableExists("TBCOLDUPDATEREPORT"))
            {
                try
                {
                    _coldService.CreateColdUpdateReportTables();
                    Utility.ShowInformation("Tabelas geradas com sucesso");
                }
                catch (Exception ex)
                {
                    Utility.ShowError("Erro ao tentar gerar as tabelas: " + ex.Message);
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Picks the NFe format-field collection. On OK the collection and its Id both go into
        /// _printConfig, and its name is shown. A cancelled dialog changes nothing.
        /// </summary>
        private void btnFindFormatFieldsNFe_Click(object sender, EventArgs e)
        {
            var param = new FormatFieldsSelectionDialog(FormatFieldsTypeEnum.NFe);
            if (param.ShowDialog() == DialogResult.OK)
            {
                var formatFields = param.FormatFieldsCollection;

                this.txtFormatFieldsNFe.Text = formatFields.Name;
                this._printConfig.FormatFieldsNFe = formatFields;
                this._printConfig.FormatFieldsIdNFe = formatFields.Id;
            }
        }

        /// <summary>
        /// Same picker for CTe, filling the CTe collection and Id in _printConfig.
        /// </summary>
        private void btnFindFormatFieldsCTe_Click(object sender, EventArgs e)
        {
            var param = new FormatFieldsSelectionDialog(FormatFieldsTypeEnum.CTe);
            if (param.ShowDialog() == DialogResult.OK)
            {
                var formatFields = param.FormatFieldsCollection;

                this.txtFormatFieldsCTe.Text = formatFields.Name;
                this._printConfig.FormatFieldsCTe = formatFields;
                this._printConfig.FormatFieldsIdCTe = formatFields.Id;
            }
        }

        /// <summary>
        /// Same picker for CTe-OS, filling the CTeOS collection and Id in _printConfig.
        /// </summary>
        private void btnFindFormatFieldsCTeOS_Click(object sender, EventArgs e)
        {
            var param = new FormatFieldsSelectionDialog(FormatFieldsTypeEnum.CTeOS);
            if (param.ShowDialog() == DialogResult.OK)
            {
                var formatFields = param.FormatFieldsCollection;
                this.txtFormatFieldsCTeOS.Text = formatFields.Name;
                this._printConfig.FormatFieldsCTeOS = formatFields;
                this._printConfig.FormatFieldsIdCTeOS = formatFields.Id;
            }
        }

        /// <summary>
        /// Same picker for MDFe, filling the MDFe collection and Id in _printConfig.
        /// </summary>
        private void ultraButton4_Click_1(object sender, EventArgs e)
        {
            var param = new FormatFieldsSelectionDialog(FormatFieldsTypeEnum.MDFe);
            if (param.ShowDialog() == DialogResult.OK)
            {
                var formatFields = param.FormatFieldsCollection;
                this.txtFormatFieldsMDFe.Text = formatFields.Name;
                this._printConfig.FormatFieldsMDFe = formatFields;
                this._printConfig.FormatFieldsIdMDFe = formatFields.Id;
            }
        }
    }
}

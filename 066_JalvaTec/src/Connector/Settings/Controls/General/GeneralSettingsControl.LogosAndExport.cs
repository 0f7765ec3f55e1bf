/*
 * Event handlers and helpers for a settings user control that move values between on-screen
 * controls and in-memory configuration held in fields (_configDFe, _printConfig, _oktaConfig,
 * _coldImportXml, _reasons, dtConnections). Edit handlers usually raise a per-area changed flag
 * only while the setting field is false, then call DoOperation. Modal dialogs supply output
 * connections, logos and event reasons, and test buttons probe a Redis address, a certificates web
 * API and the database connection selected in the grid. A separate export path rewrites Okta keys
 * inside an existing .config file's appSettings section.
 */
namespace JalvaTec.Connector.Settings.Controls.General
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JalvaTec.Connector.Settings.Controls.General;

    public partial class GeneralSettingsControl : System.Windows.Forms.UserControl, JalvaTec.Util.IProgressBarObserver
    {

       #region NewMethods
        /// <summary>
        /// Enables or disables the whole DFe connection and cleanup group from the "use DFe
        /// service" checkbox. When the box is off, every control is disabled and the method returns
        /// early, so nothing below runs.
        /// </summary>
        private void CheckDFeFieldsVisibility()
        {
            if (!cbUseDFeServiceToConsultDFe.Checked)
            {
                cbDFeServiceTablesInOtherDatabase.Enabled = false;
                cmbDFeSGBD.Enabled = false;
                btnTestDFeConnection.Enabled = false;
                txtDFeServer.Enabled = false;
                txtDFeDatabase.Enabled = false;
                txtDFeUser.Enabled = false;
                txtDFePassword.Enabled = false;
                txtDFeOtherData.Enabled = false;
                txtDFeNFeOutputConnectionName.Enabled = false;
                btnSelectDFeNFeOutputConnection.Enabled = false;
                txtDFeMDFeOutputConnectionName.Enabled = false;
                btnSelectDFeMDFeOutputConnection.Enabled = false;
                txtDFeCTeOutputConnectionName.Enabled = false;
                btnSelectDFeCTeOutputConnection.Enabled = false;
                txtDFeNSUStoreDays.Enabled = false;
                txtDFeCleanResultsInterval.Enabled = false;
                txtDFeCleanResultsQuantity.Enabled = false;
                return;
            }

            // The "tables in other database" checkbox is locked once that option has been saved as
            // on. It stays editable only on first-time configuration or while the option is still
            // off. Example: FirstTimeConfig false and DFeServiceTablesInOtherDatabase true gives
            // Enabled = false.
            cbDFeServiceTablesInOtherDatabase.Enabled = _configDFe.FirstTimeConfig
                                                        || !_configDFe.DFeServiceTablesInOtherDatabase;
            cmbDFeSGBD.Enabled = true;
            btnTestDFeConnection.Enabled = true;
            txtDFeServer.Enabled = true;
            txtDFeDatabase.Enabled = true;
            txtDFeUser.Enabled = true;
            txtDFePassword.Enabled = true;
            txtDFeOtherData.Enabled = true;
            txtDFeNFeOutputConnectionName.Enabled = true;
            btnSelectDFeNFeOutputConnection.Enabled = true;
            txtDFeMDFeOutputConnectionName.Enabled = true;
            btnSelectDFeMDFeOutputConnection.Enabled = true;
            txtDFeCTeOutputConnectionName.Enabled = true;
            btnSelectDFeCTeOutputConnection.Enabled = true;
            txtDFeNSUStoreDays.Enabled = true;
            txtDFeCleanResultsInterval.Enabled = true;
            txtDFeCleanResultsQuantity.Enabled = true;
        }

        /// <summary>
        /// Resets the DFe inputs to blank text and the SGBD combo to value 1. Enabled state and
        /// _configDFe are left as they are.
        /// </summary>
        private void ClearDFeForm()
        {
            cmbDFeSGBD.Value = 1;
            txtDFeServer.Text = string.Empty;
            txtDFeDatabase.Text = string.Empty;
            txtDFeUser.Text = string.Empty;
            txtDFePassword.Text = string.Empty;
            txtDFeOtherData.Text = string.Empty;
            txtDFeNFeOutputConnectionName.Text = string.Empty;
            txtDFeMDFeOutputConnectionName.Text = string.Empty;
            txtDFeCTeOutputConnectionName.Text = string.Empty;
            txtDFeNSUStoreDays.Text = string.Empty;
            txtDFeCleanResultsInterval.Text = string.Empty;
            txtDFeCleanResultsQuantity.Text = string.Empty;
        }

        /// <summary>
        /// Setting Handled to true swallows the keystroke. Only digits, control characters such as
        /// backspace, and the comma reach the box.
        /// </summary>
        private void tbOutputCStatReject_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != ',';
        }

        /// <summary>
        /// Strips text down to digits and commas. Only one leading comma is removed, before any
        /// other check.
        /// </summary>
        private string OnlyNumberAndComma(string source)
        {
            source = source.StartsWith(",") ? source.Remove(0, 1) : source;

            // Inputs shorter than two characters skip filtering and are returned as they are after
            // the leading-comma strip.
            if (source.Length >= 2)
            {
                // A two-character value containing a comma just loses the comma, so "1," becomes
                // "1".
                if (source.Length == 2 && source.Contains(","))
                    return source.Replace(",", "");

                var sb = new System.Text.StringBuilder();

                // Each regex match is one digit or one comma, and they are concatenated in order.
                // Example: ",12a,3" first becomes "12a,3", then "12,3".
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(source, @"\d|,"))
                    sb.Append(m);

                return sb.ToString();
            }

            return source;
        }

        /// <summary>
        /// Picks the CTe output connection for the DFe service. If the tables live in another
        /// database, that database must answer first, or an error is shown and no dialog opens.
        /// </summary>
        private void btnSelectDFeCTeOutputConnection_Click(object sender, System.EventArgs e)
        {
            if (cbDFeServiceTablesInOtherDatabase.Checked
                && !CheckDFeDatabaseConnection())
            {
                Util.Utility.ShowError("Não foi possível estabelecer a comunicação com a base configurada");
                return;
            }

            JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog dialog = null;

            // Without the separate database the dialog gets null for its last argument. Otherwise
            // it receives _configDFe.DFeDabaseConnection, the connection just tested.
            if (!cbDFeServiceTablesInOtherDatabase.Checked)
            {
                dialog = new JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyCTe, false, false, false, null);
            }
            else
            {
                dialog = new JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyCTe, false, false, false, _configDFe.DFeDabaseConnection);
            }

            try
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // The id goes into the config and the name into the read-only text box. These
                    // are kept together so the box shows what will be saved.
                    _configDFe.CTeOutputConnectionID = dialog.Connection.id;
                    txtDFeCTeOutputConnectionName.Text = dialog.Connection.name;
                    SetColorOutputConnectionDFe();
                    DoOperation();
                }
            }
            catch (eForms.VO.BusinessException ex)
            {
                Util.Utility.ShowError(ex.Message);
            }
        }

        private void cbConvertFilePedDownToPedDFe_CheckedChanged(object sender, System.EventArgs e)
        {
            // The changed flag is suppressed while the setting field is true. The config value is
            // still copied regardless.
            if (!setting)
                _dfeChanged = true;

            _configDFe.ConvertFilePedDownToPedDFe = cbConvertFilePedDownToPedDFe.Checked;
            DoOperation();
        }

        /// <summary>
        /// Adds a new reason through a dialog that is also given the current list.
        /// </summary>
        private void btnAddReason_Click(object sender, System.EventArgs e)
        {
            eForms.Connector.Settings.Controls.General.EventReasonDialog dialog = new eForms.Connector.Settings.Controls.General.EventReasonDialog(_reasons);
            dialog.EventReasons = new eForms.Services.Business.EventReasons.EventReasonsVO();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The new Id is the highest existing Id plus one. Example: Ids 1, 4 and 2 give 5.
                // With an empty list the Id keeps whatever the new VO defaulted to.
                if (_reasons.Count > 0)
                {
                    dialog.EventReasons.Id = _reasons.OrderByDescending(x => x.Id).First().Id + 1;
                }

                _reasons.Add(dialog.EventReasons);
                _eventReasonsChanged = true;

                RefreshReasonsGrid();
            }
        }

        /// <summary>
        /// Edits the grid's selected reason in place through the dialog, or shows an error when
        /// nothing is selected.
        /// </summary>
        private void btnEditReason_Click(object sender, System.EventArgs e)
        {
            eForms.Services.Business.EventReasons.EventReasonsVO eventReasons = GetSelectedEventReason();

            if (eventReasons != null)
            {
                eForms.Connector.Settings.Controls.General.EventReasonDialog dialog = new eForms.Connector.Settings.Controls.General.EventReasonDialog(_reasons);
                dialog.EventReasons = eventReasons;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The old entry is removed and the dialog's object appended, so an edited
                    // reason moves to the end of _reasons before the grid is refreshed.
                    _reasons.Remove(eventReasons);
                    _reasons.Add(dialog.EventReasons);
                    _eventReasonsChanged = true;

                    RefreshReasonsGrid();
                }
            }
            else
            {
                Util.Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a edição");
            }
        }

        private void btnRemoveReason_Click(object sender, System.EventArgs e)
        {
            eForms.Services.Business.EventReasons.EventReasonsVO eventReasons = GetSelectedEventReason();

            if (eventReasons != null)
            {
                // Removal happens only after the user answers Yes. The flag and grid refresh
                // follow the list change.
                if (Util.Utility.ShowQuestion("Deseja remover o motivo selecionado?") == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        _reasons.Remove(eventReasons);
                        _eventReasonsChanged = true;
                        RefreshReasonsGrid();
                    }
                    catch (eForms.VO.BusinessException bex)
                    {
                        Util.Utility.ShowError(bex.Message);
                    }
                }
            }
            else
            {
                Util.Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a exclusão");
            }
        }

        /// <summary>
        /// Reuses the edit handler; it ignores sender and e, so passing nulls is harmless.
        /// </summary>
        private void gridEventReasons_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            btnEditReason_Click(null, null);
        }

        /// <summary>
        /// Blocks leaving a tab while Save is visible but disabled and Saved is false.
        /// </summary>
        private void tabControl_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e)
        {
            if (btnSave.Visible && !btnSave.Enabled && !Saved)
            {
                e.Cancel = true;
            }
        }

        private void tabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // Remove is disabled on the database connection, print and DFe tabs. It is hidden on
            // the contingency series, cold import and event reason tabs. Save is hidden only on
            // contingency series.
            btnRemove.Enabled = !tabDatabaseConnection.Tab.Selected && !tabPrint.Tab.Selected && !tabDFe.Tab.Selected;
            btnRemove.Visible = !tabContingencySeries.Tab.Selected && !tabColdImport.Tab.Selected && !tabEventReason.Tab.Selected;
            btnSave.Visible = !tabContingencySeries.Tab.Selected;
        }

        private void chkDisableSchemaValidation_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same pattern as the DFe checkbox: the flag is raised only outside setting, and the
            // value is always copied into _coldImportXml.
            if (!setting)
                _coldImportChanged = true;

            _coldImportXml.DisableSchemaValidation = chkDisableSchemaValidation.Checked;
            DoOperation();
        }

        /// <summary>
        /// Shared change handler. It ignores changes while setting or _operation is true and never
        /// reads sender.
        /// </summary>
        private void ValueChangedControlNumberFailure(object sender, System.EventArgs e)
        {
            if (setting || _operation)
            {
                return;
            }
            _numberFailureChanged = true;
            DoOperation();
        }

        private void toolStripButton1_Click(object sender, System.EventArgs e)
        {
            // Existing connection names are taken from column 0 and lower-cased, then passed to
            // the dialog.
            List<string> savedConnections = new List<string>();
            foreach (System.Data.DataRow dr in dtConnections.Rows)
            {
                savedConnections.Add(dr[0].ToString().ToLower());
            }

            eForms.Connector.Settings.Controls.General.ConnectionStringDialog connectionDialog = new eForms.Connector.Settings.Controls.General.ConnectionStringDialog(false, savedConnections);
            if (connectionDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The row values are added in column order: name, provider description, display
                // connection string, extra information, and the full connection string.
                dtConnections.Rows.Add(connectionDialog.Connection.Name, JalvaTec.Util.Extension.GetDescription(connectionDialog.Connection.Provider), connectionDialog.Connection.ConnectionStringForVisualize, connectionDialog.Connection.ExtraInformation, connectionDialog.Connection.ConnectionString);
                _connectionsChanged = true;
                DoOperation();
            }

            // Clears the main window message whether or not a connection was added.
            Main.ConnectorMain.Instance.ShowMessage("", Main.MessageEnum.None);
        }

        /// <summary>
        /// Deletes the connections selected in the grid after the user confirms. Nothing happens
        /// when no row is selected.
        /// </summary>
        private void toolStripButton3_Click(object sender, System.EventArgs e)
        {
            var rows = Util.Utility.RowsSelecteds(gridConnections);

            if (rows == null || rows.Count == 0)
            {
                Util.Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a exclusão");
                return;
            }

            if (Util.Utility.ShowQuestion("Deseja remover a conexão selecionada?") == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // False is passed so the grid does not show a second prompt after the Yes
                    // answer above.
                    gridConnections.DeleteSelectedRows(false);
                    _connectionsChanged = true;
                    DoOperation();
                }
                catch (eForms.VO.BusinessException bex)
                {
                    Util.Utility.ShowError(bex.Message);
                }
            }
        }

        private void ultraButton5_Click_2(object sender, System.EventArgs e)
        {
            // Tests whatever is currently typed as the Redis address, without saving it.
            if (eForms.Services.Cache.CacheHelper.TestConnection(txtRedisAddress.Text))
                System.Windows.Forms.MessageBox.Show("Conexão realizada com sucesso.");
            else
                System.Windows.Forms.MessageBox.Show("Não foi possível estabelecer comunicação com o servidor Redis.");
        }

        private void btnValidateCertUrl_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Builds a throwaway config from the typed URL, with a one-minute object
                // expiration, just for the test. Any exception, of any type, is reported as a
                // communication failure.
                JalvaTec.Security.CertificatesManager.Instance.TestConnection(new JalvaTec.Security.CertificatesConfigVO
                {
                    UrlWebApi = txtCertificatesUrlWebApi.Text,
                    ObjectExpirationTimeInMinutes = 1
                });
                System.Windows.Forms.MessageBox.Show("Comunicação realizada com sucesso!");
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Falha de comunicação.");
            }
        }

        /// <summary>
        /// Tests the database connection of the first selected grid row only, even when several
        /// rows are selected.
        /// </summary>
        private void btValidateConnectionBD_Click(object sender, System.EventArgs e)
        {
            eForms.Services.Business.Config.ConfigDatabaseConnectionVO configDatabase = new eForms.Services.Business.Config.ConfigDatabaseConnectionVO();

            var rows = Util.Utility.RowsSelecteds(gridConnections);

            if (rows == null || rows.Count == 0)
            {
                Util.Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de validar a conexão");
                return;
            }

            Infragistics.Win.UltraWinGrid.UltraGridRow row = (Infragistics.Win.UltraWinGrid.UltraGridRow)rows[0];

            // The provider is resolved from the row's SGBD text. The full connection string comes
            // from the hidden original column, not the display column.
            JalvaTec.Core.DAL.DBProviders provider = GetProvider(row.Cells["SGBD"].Value.ToString());
            string connectionString = row.Cells["ConnectionStringOriginal"].Value.ToString();
            string extraInformation = row.Cells["ExtraInfo"].Value.ToString();

            // Neste caso estou acessando o campo da grid de conexões, por ser uma string conectada por ;
            configDatabase.Provider = provider;
            configDatabase.ConnectionString = connectionString;
            // Extra information is appended after a semicolon only when it is non-empty. Example:
            // "Server=a;Database=b" plus "Timeout=30" gives "Server=a;Database=b;Timeout=30".
            if (extraInformation != string.Empty)
            {
                configDatabase.ConnectionString = configDatabase.ConnectionString + ";" + extraInformation;
            }

            if (_outputConnectionService.TestConnectionBD(configDatabase))
            {
                Util.Utility.ShowInformation("A conexão com o banco de dados é válida.");
            }
            else
            {
                Util.Utility.ShowError("A conexão com o banco de dados é inválida.");
            }
        }

        /// <summary>
        /// Turns the federation fields on or off together according to the argument.
        /// </summary>
        private void EnabledComponentsFederation(bool chekedFederation)
        {
            chkSignRequests.Enabled = chekedFederation;
            txtIdpEntityId.Enabled = chekedFederation;
            txtIdpMetadata.Enabled = chekedFederation;
            txtIdpLogout.Enabled = chekedFederation;
            optSamlBinding.Enabled = chekedFederation;
            txtSpdOrganizationName.Enabled = chekedFederation;
            txtSpdOrganizationUrl.Enabled = chekedFederation;
            txtSpdCertificateName.Enabled = chekedFederation;
            txtSpdMonitorUrl.Enabled = chekedFederation;
            txtSpdMonitorEntityId.Enabled = chekedFederation;
            txtSpdColdUrl.Enabled = chekedFederation;
            txtSpdColdEntityId.Enabled = chekedFederation;

            // Disabling also wipes the values. Request signing is unchecked and the binding option
            // is reset to index 1, so turning federation back on starts from blank fields.
            if (!chekedFederation)
            {
                chkSignRequests.Checked = false;
                txtIdpEntityId.Text = string.Empty;
                txtIdpMetadata.Text = string.Empty;
                txtIdpLogout.Text = string.Empty;
                optSamlBinding.CheckedIndex = 1;
                txtSpdOrganizationName.Text = string.Empty;
                txtSpdOrganizationUrl.Text = string.Empty;
                txtSpdCertificateName.Text = string.Empty;
                txtSpdMonitorUrl.Text = string.Empty;
                txtSpdMonitorEntityId.Text = string.Empty;
                txtSpdColdUrl.Text = string.Empty;
                txtSpdColdEntityId.Text = string.Empty;
            }
        }

        /// <summary>
        /// Lets the user pick the NFe logo from the library. The name is shown, and both the logo
        /// object and its Id are stored in _printConfig so the two stay consistent.
        /// </summary>
        private void btnFindLogoNFe_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoNFe.Text = logo.Name;
                _printConfig.LogotipoNFe = logo;
                _printConfig.LogotipoIdNFe = logo.Id;
            }
        }

        /// <summary>
        /// Same flow as the NFe logo, filling the entry NFe logo slot.
        /// </summary>
        private void btnFindLogoEntryNFe_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoEntryNFe.Text = logo.Name;
                _printConfig.LogotipoEntryNFe = logo;
                _printConfig.LogotipoIdEntryNFe = logo.Id;
            }
        }

        /// <summary>
        /// Same flow, filling the CTe logo slot.
        /// </summary>
        private void btnFindLogoCTe_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoCTe.Text = logo.Name;
                _printConfig.LogotipoCTe = logo;
                _printConfig.LogotipoIdCTe = logo.Id;
            }
        }

        /// <summary>
        /// Same flow, filling the entry CTe logo slot.
        /// </summary>
        private void btnFindLogoEntryCTe_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoEntryCTe.Text = logo.Name;
                _printConfig.LogotipoEntryCTe = logo;
                _printConfig.LogotipoIdEntryCTe = logo.Id;
            }
        }

        /// <summary>
        /// Same flow, filling the entry CTeOS logo slot.
        /// </summary>
        private void btnFindLogoEntryCTeOS_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoEntryCTeOS.Text = logo.Name;
                _printConfig.LogotipoEntryCTeOS = logo;
                _printConfig.LogotipoIdEntryCTeOS = logo.Id;
            }
        }

        /// <summary>
        /// Same flow, filling the MDFe logo slot.
        /// </summary>
        private void btnFindLogoMDFe_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoMDFe.Text = logo.Name;
                _printConfig.LogotipoMDFe = logo;
                _printConfig.LogotipoIdMDFe = logo.Id;
            }
        }

        /// <summary>
        /// Same flow, filling the entry MDFe logo slot.
        /// </summary>
        private void btnFindLogoEntryMDFe_Click(object sender, System.EventArgs e)
        {
            var frmLogoLibrary = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();

            if (frmLogoLibrary.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                JalvaTec.eForms.VO.Logo.LogoVO logo = frmLogoLibrary.Logo;
                txtLogoEntryMDFe.Text = logo.Name;
                _printConfig.LogotipoEntryMDFe = logo;
                _printConfig.LogotipoIdEntryMDFe = logo.Id;
            }
        }

        /// <summary>
        /// Clears the NFe format fields. The object is set to null and its Id to 0 together,
        /// matching the empty text box.
        /// </summary>
        private void btnClearFormatFieldsNFe_Click(object sender, System.EventArgs e)
        {
            txtFormatFieldsNFe.Text = string.Empty;
            _printConfig.FormatFieldsNFe = null;
            _printConfig.FormatFieldsIdNFe = 0;
        }

        /// <summary>
        /// Same clearing for the CTe format fields.
        /// </summary>
        private void btnClearFormatFieldsCTe_Click(object sender, System.EventArgs e)
        {
            txtFormatFieldsCTe.Text = string.Empty;
            _printConfig.FormatFieldsCTe = null;
            _printConfig.FormatFieldsIdCTe = 0;
        }

        /// <summary>
        /// Same clearing for the CTeOS format fields.
        /// </summary>
        private void btnClearFormatFieldsCTeOS_Click(object sender, System.EventArgs e)
        {
            txtFormatFieldsCTeOS.Text = string.Empty;
            _printConfig.FormatFieldsCTeOS = null;
            _printConfig.FormatFieldsIdCTeOS = 0;
        }

        /// <summary>
        /// Same clearing for the MDFe format fields.
        /// </summary>
        private void btnClearFormatFieldsMDFe_Click(object sender, System.EventArgs e)
        {
            txtFormatFieldsMDFe.Text = string.Empty;
            _printConfig.FormatFieldsMDFe = null;
            _printConfig.FormatFieldsIdMDFe = 0;
        }

        /// <summary>
        /// Clears the NFe logo: empty name, null object and Id 0, the reverse of the matching find
        /// handler.
        /// </summary>
        private void btnClearLogoNFe_Click(object sender, System.EventArgs e)
        {
            txtLogoNFe.Text = string.Empty;
            _printConfig.LogotipoNFe = null;
            _printConfig.LogotipoIdNFe = 0;
        }

        /// <summary>
        /// Clears the entry NFe logo the same way.
        /// </summary>
        private void btnClearLogoEntryNFe_Click(object sender, System.EventArgs e)
        {
            txtLogoEntryNFe.Text = string.Empty;
            _printConfig.LogotipoEntryNFe = null;
            _printConfig.LogotipoIdEntryNFe = 0;
        }

        /// <summary>
        /// Clears the CTe logo the same way.
        /// </summary>
        private void btnClearLogoCTe_Click(object sender, System.EventArgs e)
        {
            txtLogoCTe.Text = string.Empty;
            _printConfig.LogotipoCTe = null;
            _printConfig.LogotipoIdCTe = 0;
        }

        /// <summary>
        /// Clears the entry CTe logo the same way.
        /// </summary>
        private void btnClearLogoEntryCTe_Click(object sender, System.EventArgs e)
        {
            txtLogoEntryCTe.Text = string.Empty;
            _printConfig.LogotipoEntryCTe = null;
            _printConfig.LogotipoIdEntryCTe = 0;
        }

        /// <summary>
        /// Clears the entry CTeOS logo the same way.
        /// </summary>
        private void btnClearLogoEntryCTeOS_Click(object sender, System.EventArgs e)
        {
            txtLogoEntryCTeOS.Text = string.Empty;
            _printConfig.LogotipoEntryCTeOS = null;
            _printConfig.LogotipoIdEntryCTeOS = 0;
        }

        /// <summary>
        /// Clears the MDFe logo the same way.
        /// </summary>
        private void btnClearLogoMDFe_Click(object sender, System.EventArgs e)
        {
            txtLogoMDFe.Text = string.Empty;
            _printConfig.LogotipoMDFe = null;
            _printConfig.LogotipoIdMDFe = 0;
        }

        /// <summary>
        /// Clears the entry MDFe logo the same way.
        /// </summary>
        private void btnClearLogoEntryMDFe_Click(object sender, System.EventArgs e)
        {
            txtLogoEntryMDFe.Text = string.Empty;
            _printConfig.LogotipoEntryMDFe = null;
            _printConfig.LogotipoIdEntryMDFe = 0;
        }


        /// <summary>
        /// Shared Okta change handler. It returns early while setting or _operation is true, so
        /// programmatic loads do not mark Okta as changed.
        /// </summary>
        private void ValueChangedControlOkta(object sender, EventArgs e)
        {
            if (setting || _operation)
            {
                return;
            }

            _oktaChanged = true;
            DoOperation();
        }

        /// <summary>
        /// The flag is raised outside setting. The field states are refreshed in every case.
        /// </summary>
        private void chkEnableOkta_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (!setting)
                _oktaChanged = true;

            // Reads chkUseOkta rather than sender, so the six Okta inputs follow that checkbox
            // whichever control raised the event.
            txtClientId.Enabled = chkUseOkta.Checked;
            txtClientSecret.Enabled = chkUseOkta.Checked;
            txtUrl.Enabled = chkUseOkta.Checked;
            txtUrleMonitorLogin.Enabled = chkUseOkta.Checked;
            txtUrlColdWebLogin.Enabled = chkUseOkta.Checked;
            txtUrlLogout.Enabled = chkUseOkta.Checked;

            DoOperation();
        }

       #endregion

        #region Methods

        /// <summary>
        /// Only puts the chosen path in the text box. Export reads that box, so a typed path works
        /// the same way.
        /// </summary>
        private void btnFindConfigFile_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "Config Files|*.config"; // Filtro de arquivos de configuração
            ofd.Title = "Selecione um arquivo de configuração";

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string caminhoArquivo = ofd.FileName;
                txtCaminhoArquivoConfig.Text = caminhoArquivo; // Exibe o caminho selecionado
            }
        }

        private void btnExportar_Click(object sender, System.EventArgs e)
        {
            // The path is taken from the text box at click time; an empty box stops the export
            // with a message.
            string filePath = txtCaminhoArquivoConfig.Text;

            if (string.IsNullOrEmpty(filePath))
            {
                System.Windows.Forms.MessageBox.Show("Nenhum arquivo selecionado. Por favor, selecione um arquivo primeiro.");
                return;
            }

            try
            {
                
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                // Loading, updating and saving all sit inside one try. A missing file, malformed
                // XML or a failed write ends in the error message and leaves the file untouched
                // when loading fails.
                document.Load(filePath);

                // The path is relative to the document, so appSettings must sit directly under a
                // root configuration element.
                System.Xml.XmlNode appSettingsNode = document.SelectSingleNode("configuration/appSettings");
                if (appSettingsNode != null)
                {
                    // Values come from _oktaConfig, not from the text boxes, so the export writes
                    // whatever the config object currently holds.
                    UpdateAppSettings(appSettingsNode, "okta:ClientId", _oktaConfig.ClientId);
                    UpdateAppSettings(appSettingsNode, "okta:OrgUri", _oktaConfig.Url);
                    UpdateAppSettings(appSettingsNode, "okta:LinkeMonitorLogin", _oktaConfig.UrleMonitorLogin);
                    UpdateAppSettings(appSettingsNode, "okta:LinkeColdWebLogin", _oktaConfig.UrlColdWebLogin);
                    UpdateAppSettings(appSettingsNode, "okta:PostLogoutRedirectUri", _oktaConfig.UrlLogout);

                    // Saving happens only when appSettings was found; otherwise the file is not
                    // rewritten.
                    document.Save(filePath);
                    System.Windows.Forms.MessageBox.Show("Exportação realizada com sucesso.", "Exportação", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Não foi possível encontrar o nó appSettings no arquivo selecionado.");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Erro ao exportar a configuração: " + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites the value attribute of an existing add element with the given key. Missing
        /// keys or missing value attributes are silently skipped, never created.
        /// </summary>
        private void UpdateAppSettings(System.Xml.XmlNode appSettingsNode, string key, string value)
        {
            // The key is placed inside a single-quoted XPath literal. The keys passed in this
            // control contain no quotes.
            var node = appSettingsNode.SelectSingleNode($"add[@key='{key}']");
            if (node != null)
            {
                var attribute = node.Attributes["value"];
                if (attribute != null)
                {
                    attribute.Value = value;
                }
            }
        }

        /// <summary>
        /// Standard dispose pattern: designer components are released only on an explicit dispose,
        /// then the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}

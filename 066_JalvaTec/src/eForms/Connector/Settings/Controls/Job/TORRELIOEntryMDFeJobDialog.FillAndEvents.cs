/*
 * Keeps an MDF-e job value object, _job and its XMLConfig, in step with the dialog's controls.
 * Click handlers open selection dialogs and write each choice (connections, formularies,
 * certificate, CNPJs, logo, integration) into both the on-screen text and _job. Many handlers also
 * set _confirmFormClosing, and most call DoOperation after the change. FillJobVO copies the
 * remaining plain control values into _job. btnSave_Click clears fields that depend on a cold
 * connection, optionally refreshes the DFe CNPJ registration, and may replace the DialogResult.
 * FormClosing asks for confirmation only when the dialog is dirty and was not closed with OK.
 */
#region Imports

using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Util.Crypto;
using JalvaTec.Services.Business.Certificate;
using System;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using JalvaTec.Connector.Settings.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Data;
using System.IO;
using JalvaTec.eForms.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryMDFe;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Processors;
using JalvaTec.Connector.Settings.Controls.Logos;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.OutputConnection;
using TORRELIO.Certificado.Sdk.Consulta.Dto;

#endregion

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class TORRELIOEntryMDFeJobDialog : Form
    {
        #region Private Methods
        /// <summary>
        /// Copies the plain control values (name, DLL path, nomenclature, certificate, XML flags,
        /// consult kind, encodings) into _job. It also calls FillFormularyValues, which works in
        /// the other direction and refreshes the formulary text box from _job.
        /// </summary>
        private void FillJobVO()
        {
            _job.jobName = (string)txtName.Value;
            _job.FileIntegration = txtDll.Text;
            // With no nomenclature selected, the export format is null; otherwise the combo value
            // is read as a long id and looked up through the export format service.
            _job.ExportFileFormat = cmbNomenclature.Value == null ? null : _exportFileFormatService.GetById(Convert.ToInt64(cmbNomenclature.Value));
            // The CNPJ is left-padded to 14 digits, so "123" becomes "00000000000123". With no
            // certificate chosen, the null-conditional leaves CertName null.
            _job.CertName = _certificate?.Cnpj.PadLeft(14, '0');
            _job.haveOutputConnectionFormsAndCold = false;
            _job.XMLConfig.ReplaceSemicolon = chkReplaceSemicolon.Checked;
            _job.XMLConfig.DFeConsultNotReceivedDocuments = chkDFeConsultNotReceivedDocuments.Checked;
            // Convert.ToDateTime turns a null date value into DateTime.MinValue, so an empty
            // picker stores that date rather than failing.
            _job.XMLConfig.AuthDateDFeConsult = Convert.ToDateTime(dateAuth.Value);
            _job.XMLConfig.BlockDocumentsDuplicate = chxBlockDocumentsDuplicate.Checked;
            _job.XMLConfig.AmbientKind = Convert.ToInt16(cmbAmbientKind.Value);
            _job.XMLConfig.UtilizeManualDfe = chkUtilizeManualDfe.Checked;

            // If none of the three radio buttons is checked, DFeConsultKind keeps whatever value
            // _job already had.
            if (rdbFirstNSU.Checked)
            {
                _job.XMLConfig.DFeConsultKind = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.FirstNSU;
            }
            else if (rdbLastNSU.Checked)
            {
                _job.XMLConfig.DFeConsultKind = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.LastNSU;

            }
            else if (rdbAuthDate.Checked)
            {
                _job.XMLConfig.DFeConsultKind = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.FirstNSU;

            }
            // Portrait printing is written only in a central ambient. Elsewhere the flag keeps its
            // previous value.
            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _job.XMLConfig.PrintDAMDFeInPortrait = rbPortrait.Checked;
            }
            FillFormularyValues();
            _job.JobKey = Convert.ToString(txtJobKey.Value);
            // A null or DBNull selection falls back to None, so the job always carries an
            // encode type.
            if (cmbEncodeType.Value != null && cmbEncodeType.Value != DBNull.Value)
            {
                var encode = Convert.ToInt32(cmbEncodeType.Value);
                _job.EncodeType = (JobEncodeType)encode;
            }
            else
            {
                _job.EncodeType = JobEncodeType.None;
            }
            // With no compact type chosen, the stored value defaults to the integer of
            // JobEncodeType.Unicode, not to None as the encode type above does.
            if (cmbEncodeCompactType.Value != null && cmbEncodeCompactType.Value != DBNull.Value)
            {
                var encode = Convert.ToInt32(cmbEncodeCompactType.Value);
                _job.XMLConfig.EncodeCompressType = encode;
            }
            else
            {
                _job.XMLConfig.EncodeCompressType = Convert.ToInt32(JobEncodeType.Unicode);
            }
        }

        /// <summary>
        /// Shows the portrait MDF-e formulary's settings name, or clears the box when _job has
        /// none.
        /// </summary>
        private void FillFormularyValues()
        {
            if (_job.FormularyMDFe != null)
            {
                txtFormularyMDFe.Text = _job.FormularyMDFe.SettingsName;
            }
            else
            {
                txtFormularyMDFe.Text = string.Empty;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// A confirmation prompt appears only when the dialog was not accepted with OK and
        /// something marked it dirty. Every other close clears the main window's status message
        /// instead.
        /// </summary>
        private void TORRELIOEntryJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Shared change handler for several controls. While the setting flag is true, changes do
        /// not mark the dialog as needing a close confirmation, but DoOperation still runs.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }

            DoOperation();
        }

        /// <summary>
        /// Only a confirmed dialog that actually returns a cold connection gets past this check, so
        /// cancelling leaves the job untouched.
        /// </summary>
        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            var dlg = new ColdSelectionDialog();

            if (dlg.ShowDialog() == DialogResult.OK && dlg.Cold != null)
            {
                AddOutputConnection(dlg.Cold);
                DoOperation();
            }
        }

        /// <summary>
        /// Accepts the cold connection only when its lower-cased metadata file name contains MDFE.
        /// On acceptance, the connection object, its id in XMLConfig and the display text are all
        /// updated together.
        /// </summary>
        private void AddOutputConnection(ColdConnectionVO con)
        {
            var node = new UltraTreeNode(con.id + con.GetType().ToString(), con.name);

            try
            {
                // A null metadataFile makes ToLower throw, and the catch below reports that as an
                // error message, so the connection is not stored.
                if (con.metadataFile.ToLower().IndexOf(MDFE) != -1)
                {
                    _job.ColdConnection = con;
                    _job.XMLConfig.MDFeColdConnectionID = con.id;
                    txtColdOutput.Value = _job.ColdConnection.name;
                }
                else
                {
                    Utility.ShowMessageBox("São permitidas apenas saídas cold MDF-e", MessageEnum.Error);
                }

            }
            catch (Exception ex)
            {
                Utility.ShowMessageBox("Erro ao adicionar conexão Cold: " + ex.Message, MessageEnum.Error);
            }
        }

        private void AddDoubleClickCnpjRow(object sender, DoubleClickRowEventArgs e)
        {
            EditCnpj();
        }

        /// <summary>
        /// Opens the integration picker for the typed DLL path and does nothing when the path is
        /// empty. Unlike txtDll_ValueChanged, which tests only the file name, this tests the whole
        /// lower-cased path, so folder names can also match.
        /// </summary>
        private void btnFindIntegration_Click(object sender, EventArgs e)
        {
            var ini = txtDll.Text.ToLower();

            if (!String.IsNullOrEmpty(ini))
            {
                IntegrationType integrationType = IntegrationType.Custom;

                // The integration type is guessed from substrings of the lower-cased path. Any
                // other name opens the selection dialog as Custom.
                if (ini.Contains("defaultintegration") || ini.Contains("incepaintegration"))
                {
                    integrationType = IntegrationType.Default;
                }
                else if (ini.Contains("databaseintegration"))
                {
                    integrationType = IntegrationType.Database;
                }

                var dlg = new JalvaTec.Connector.Settings.Controls.EEIntegration.IntegrationSelectionDialog(integrationType);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                   // The integration object and its displayed name are set only when the picker
                   // returns OK.
                   _job.Integration = dlg.Integration;
                   txtIntegration.Text = _job.Integration.Name;
                    DoOperation();
                }
            }
        }

        private void btnCleanDLL_Click(object sender, EventArgs e)
        {
            txtDll.Text = string.Empty;
            _job.FileIntegration = null;
            DoOperation();
        }

        /// <summary>
        /// Decides from the DLL file name whether the integration controls apply. For example,
        /// "C:\x\DatabaseIntegration.dll" gives "databaseintegration.dll", which is Database, so
        /// the controls are enabled. A name like "custom.dll" stays Custom, so they are disabled.
        /// </summary>
        private void txtDll_ValueChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }

            // Starts false so that an empty path, as well as a Custom DLL, clears the integration
            // text below. With an empty path, however, the Enabled states are left as they were.
            bool habilitar = false;

            if (!String.IsNullOrEmpty(txtDll.Text))
            {
                var info = new FileInfo(txtDll.Text);
                var ini = info.Name.ToLower();

                IntegrationType integrationType = IntegrationType.Custom;
                
                if (!String.IsNullOrEmpty(ini))
                {
                    if (ini.Contains("defaultintegration") || ini.Contains("incepaintegration"))
                    {
                        integrationType = IntegrationType.Default;
                    }
                    else if (ini.Contains("databaseintegration"))
                    {
                        integrationType = IntegrationType.Database;
                    }
                }

                habilitar = integrationType != IntegrationType.Custom;

                txtIntegration.Enabled = habilitar;
                btnFindIntegration.Enabled = habilitar;
            }

            if (!habilitar) 
            {
                txtIntegration.Text = string.Empty;
            }

            DoOperation();
        }

        private void txtIntegration_ValueChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }

            // The clean button is enabled only while an integration name is shown.
            btnCleanIntegration.Enabled = !String.IsNullOrEmpty(txtIntegration.Text);
            DoOperation();
        }

        /// <summary>
        /// Clears both the displayed integration and the object on _job, so they cannot disagree.
        /// Focus then moves back to the find button.
        /// </summary>
        private void btnCleanIntegration_Click(object sender, EventArgs e)
        {
            txtIntegration.Text = string.Empty;
            _job.Integration = null;
            btnFindIntegration.Focus();
            DoOperation();
        }

        private void btnDllFind_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                txtDll.Text = openFileDialog.FileName;
                DoOperation();
            }
        }

        /// <summary>
        /// The dialog receives all current CNPJs. On OK, the new CNPJ is added both to the grid
        /// control and to XMLConfig.CnpjList, keeping the two in step. DoOperation runs even when
        /// the dialog is cancelled.
        /// </summary>
        private void btnAddCNPJ_Click(object sender, EventArgs e)
        {
            var cnpjDialog = new CnpjDialog(_cnpjControl.GetAllCnpj());

            if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _cnpjControl.AddCnpj(cnpjDialog.Cnpj);
                _job.XMLConfig.CnpjList.Add(cnpjDialog.Cnpj);
            }

            DoOperation();
        }

        private void btnEditCNPJ_Click(object sender, EventArgs e)
        {
            EditCnpj();
        }

        /// <summary>
        /// Shared by the edit button and a row double-click. The old CNPJ is replaced in the grid.
        /// In XMLConfig.CnpjList it is removed and the edited value appended, so the two
        /// collections keep the same contents.
        /// </summary>
        private void EditCnpj()
        {
            string selectedCnpj = _cnpjControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(selectedCnpj))
            {
                var cnpjDialog = new CnpjDialog(_cnpjControl.GetAllCnpj()) { Cnpj = selectedCnpj };

                if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _cnpjControl.UpdateCnpj(cnpjDialog.Cnpj, selectedCnpj);
                    _job.XMLConfig.CnpjList.Remove(selectedCnpj);
                    _job.XMLConfig.CnpjList.Add(cnpjDialog.Cnpj);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", MessageEnum.Warning);
            }

            DoOperation();
        }
        /// <summary>
        /// Removal needs a selected CNPJ and a Yes answer. It then deletes the value from both the
        /// grid control and XMLConfig.CnpjList.
        /// </summary>
        private void btnRemoveCNPJ_Click(object sender, EventArgs e)
        {
            string selectedCnpj = _cnpjControl.SelectedCnpj();

            if (!string.IsNullOrEmpty(selectedCnpj))
            {
                if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
                {
                    _cnpjControl.RemoveCnpj(selectedCnpj);
                    _confirmFormClosing = true;
                    _job.XMLConfig.CnpjList.Remove(selectedCnpj);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
            }

            DoOperation();
        }

        /// <summary>
        /// Stores the chosen dynamic field definition on _job and shows its name. DoOperation runs
        /// whether or not a choice was made.
        /// </summary>
        private void btnFindDefinition_Click(object sender, EventArgs e)
        {
            var dlg = new JalvaTec.Connector.Settings.Controls.General.DynamicFieldDefinitionSelectionDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DynamicFields dynamicField = dlg.DynamicFieldDefinition;
                txtDynDefinition.Text = dynamicField.Name;
                _job.DynamicField = dynamicField;
            }

            DoOperation();
        }

        private void btnClearDefinition_Click(object sender, EventArgs e)
        {
            txtDynDefinition.Text = string.Empty;
            _job.DynamicField = null;
            DoOperation();

        }

        /// <summary>
        /// Selects the portrait MDF-e formulary. The dialog is given a fresh FormularyMDFe to fill.
        /// On OK, both the object and its id in XMLConfig are stored.
        /// </summary>
        private void ultraButton2_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.MDFeFormulary.SelectMDFeFormularyDialog selectFormularyDialog = new JalvaTec.Connector.Settings.Controls.MDFeFormulary.SelectMDFeFormularyDialog();
            selectFormularyDialog.FormularyMDFe = new eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe();
            if (selectFormularyDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtFormularyMDFe.Text = selectFormularyDialog.FormularyMDFe.SettingsName;
                _job.FormularyMDFe = selectFormularyDialog.FormularyMDFe;
                _job.XMLConfig.PortraitFormularyMDFeID = selectFormularyDialog.FormularyMDFe.Id;
            }

            DoOperation();
        }

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            txtFormularyMDFe.Text = string.Empty;
            _job.FormularyMDFe = null;
            DoOperation();
        }

        /// <summary>
        /// Removing the cold output resets the stored id to 0. Outside a central ambient it also
        /// drops the MDF-e formulary. VerifyColdMDFe treats an id of 0 as "no cold connection".
        /// </summary>
        private void clearColdOutput_Click(object sender, EventArgs e)
        {
            _job.ColdConnection = null;
            _job.XMLConfig.MDFeColdConnectionID = 0;

            if (!JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _job.FormularyMDFe = null;
            }

            txtColdOutput.Text = string.Empty;
            DoOperation();
        }

        /// <summary>
        /// The picker is limited to MDF-e connections, and its result is cast to MdfeConnectionVO.
        /// The id in XMLConfig and the displayed name are updated together.
        /// </summary>
        private void btnDFeOutput_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog dlg
                = new JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyMDFe, false, false, false);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _job.MDFeDfeConnection = ((MdfeConnectionVO)dlg.Connection);
                _job.XMLConfig.MDFeConnectionDFeID = dlg.Connection.id;
                txtDFeOutput.Text = dlg.Connection.name;
                DoOperation();
            }
        }

        /// <summary>
        /// Resets the DFe connection. btnSave_Click reads its Uf when the DFe consult option is
        /// checked.
        /// </summary>
        private void btnCleanDFeOutput_Click(object sender, EventArgs e)
        {
            _job.MDFeDfeConnection = null;
            _job.XMLConfig.MDFeConnectionDFeID = 0;
            txtDFeOutput.Text = "";
            DoOperation();
        }

        /// <summary>
        /// Save path. First, fields that need a cold connection are cleared. Then, if the DFe
        /// consult option is checked, the CNPJ registration is refreshed. Finally, without a cold
        /// connection, the dialog's result is decided by a utility check.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            VerifyColdMDFe();

            if (chkDFeConsultNotReceivedDocuments.Checked)
            {
                // Builds the DFe settings from _job, so CertName, the consult kind and the auth
                // date must already hold current values. _job.MDFeDfeConnection must be set here,
                // or reading Uf throws.
                DFeConfigVO configDFe = new DFeConfigVO()
                {
                    Certificate = _job.CertName,
                    ConsultKind = _job.XMLConfig.DFeConsultKind,
                    StartConsultDate = _job.XMLConfig.AuthDateDFeConsult,
                    DocumentKind = DFeDocumentKindEnum.MDFe,
                    UF = _job.MDFeDfeConnection.Uf
                };

                // The update is flagged for execution when the certificate changed. If the
                // certificate is the same, a change of UF since the old values were recorded also
                // sets the flag.
                var isToExecute = !_oldCertiticate.Equals(Job.CertName);

                if (!isToExecute)
                {
                    isToExecute = !_oldUFDestConsult.Equals(Job.MDFeDfeConnection.Uf);
                }

                // Passes both the current grid CNPJs and the earlier list, together with the flag,
                // to DFeHelper.
                DFeHelper.UpdateCnpjsDFe(_cnpjControl.GetAllCnpj(), _oldDfeCnpjList, configDFe, isToExecute);
            }

            if (_job.ColdConnection == null)
            {
                // Without a cold connection, the DialogResult set by the button is replaced by the
                // value JobContainsColdConnection returns for the job's link component.
                DialogResult = JalvaTec.Connector.Settings.Util.Utility.JobContainsColdConnection(_job.TORRELIOLinkComponent);
            }
        }

        /// <summary>
        /// A cold connection id of 0 means no MDF-e cold output. In that case the dynamic field
        /// definition and the logo are dropped from the job.
        /// </summary>
        private void VerifyColdMDFe()
        {
            if (_job.XMLConfig.MDFeColdConnectionID == 0)
            {
                _job.DynamicField = null;
                _job.Logo = null;
            }
        }

        private void cmbNomenclature_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When focus leaves the combo, typed text that matches no export format name exactly
        /// resets the selection to 0. For example, "abc" against a list holding "ABC" resets it,
        /// because the names are not lower-cased. Blank text leaves the value unchanged.
        /// </summary>
        private void cmbNomenclature_Leave(object sender, EventArgs e)
        {
            var val = cmbNomenclature.Text == null ? string.Empty : cmbNomenclature.Text;

            var nameListLowerCase = this._exportFileFormatList.Select(x => x.Name).ToList();
            if (!nameListLowerCase.Contains(val))
            {
                if (!string.IsNullOrWhiteSpace(val))
                {
                    cmbNomenclature.Value = 0;
                }
            }

            DoOperation();
        }

        /// <summary>
        /// Only the selected certificate is kept here. FillJobVO later derives CertName from its
        /// CNPJ.
        /// </summary>
        private void btnSelecJobCertificate_Click(object sender, EventArgs e)
        {
            var dlg = new JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtCertificateName.Text = dlg.Certificate.Nome;
                _certificate = dlg.Certificate;
                DoOperation();
            }
        }
        /// <summary>
        /// Stores the chosen logo. VerifyColdMDFe discards it on save when no cold connection id is
        /// set.
        /// </summary>
        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            LogoSelectDialog dlg = new LogoSelectDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtLogoName.Text = dlg.Logo.Name;
                _job.Logo = dlg.Logo;
                DoOperation();
            }
        }
        private void btnClearLogo_Click(object sender, EventArgs e)
        {
            txtLogoName.Text = string.Empty;
            _job.Logo = null;
            DoOperation();
        }

        private void chxBlockDocumentsDuplicate_CheckedChanged(object sender, EventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Picks the file or database connection for event input, passing the job kind, the current
        /// event connection id and the job itself. On OK, the connection, its id in XMLConfig and
        /// the displayed name are all stored.
        /// </summary>
        private void btnInputEvents_Click(object sender, EventArgs e)
        {
            var dlg = new JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyFileAndDB, true, _job.kind, _currentEventConnectionId, _job, true, false);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _job.InputConnectionToERPFiles = dlg.Connection;
                _job.XMLConfig.EventInputConnectionId = _job.InputConnectionToERPFiles.id;
                txtInputEventsConn.Value = _job.InputConnectionToERPFiles == null ?
                    string.Empty : _job.InputConnectionToERPFiles.name;
            }

            DoOperation();
        }

        /// <summary>
        /// Clears the landscape formulary object and its displayed name.
        /// </summary>
        private void btnCleanFormularyLandscape_Click(object sender, EventArgs e)
        {
            txtFormularyLandscape.Text = string.Empty;
            _job.LandscapeFormularyMDFe = null;
            DoOperation();
        }

        /// <summary>
        /// Landscape counterpart of the portrait formulary picker. It stores the object in
        /// LandscapeFormularyMDFe and its id in LandscapeFormularyMDFeID.
        /// </summary>
        private void btnSelectFormularyLandscape_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.MDFeFormulary.SelectMDFeFormularyDialog selectFormularyDialog = new JalvaTec.Connector.Settings.Controls.MDFeFormulary.SelectMDFeFormularyDialog();
            selectFormularyDialog.FormularyMDFe = new eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe();
            if (selectFormularyDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtFormularyLandscape.Text = selectFormularyDialog.FormularyMDFe.SettingsName;
                _job.LandscapeFormularyMDFe = selectFormularyDialog.FormularyMDFe;
                _job.XMLConfig.LandscapeFormularyMDFeID = selectFormularyDialog.FormularyMDFe.Id;
            }

            DoOperation();
        }

        /// <summary>
        /// Opens the input connection picker for _typeConnection, with the last argument true only
        /// for the MDFe type. On OK, the chosen connection, possibly null, is stored on _job and
        /// its name is shown, or empty text when it is null.
        /// </summary>
        private void btnInputConnection_Click(object sender, EventArgs e)
        {
            var dlg = new SelectInputConnectionDialog(_typeConnection, true, _currentInputConnection, _typeConnection == OutputConnectionEnum.MDFe);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _job.InputConnection = dlg.Connection;
                txtInputConnection.Value = _job.InputConnection == null
                    ? string.Empty
                    : _job.InputConnection.name;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the Form base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

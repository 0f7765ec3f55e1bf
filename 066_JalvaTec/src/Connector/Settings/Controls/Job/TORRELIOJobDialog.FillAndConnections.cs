/*
 * Copies the settings dialog's controls into the job object `_job` and handles the dialog's
 * change, key-press, connection and closing events. Change handlers set `_confirmFormClosing`
 * unless `_setting` is true, so values loaded programmatically do not count as user edits; most of
 * them then call `DoOperation`. The output-connection tree is the model for the job's links: each
 * node's DataKey holds a `TORRELIOLinkComponentVO`, and group nodes hold child links both as child
 * nodes and in the group's own list. `FillJobVO` reads the first root node of that tree into
 * `_job.TORRELIOLinkComponent`, so the tree and the groups' lists must be kept in step.
 */
using Infragistics.Win.UltraWinEditors;
using JalvaTec.DataServices;
using JalvaTec.Security;
using JalvaTec.Connector.Settings.CustomControls.TreeTORRELIO;
using JalvaTec.Connector.Settings.DataSourceProvider;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Interface.Services.UseCase;
using JalvaTec.eForms.Interface.ViewDataAccess;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Certificate;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Export;
using JalvaTec.eForms.VO.Filter;
using JalvaTec.eForms.VO.Job;
using JalvaTec.License.VO.Settings;
using JalvaTec.Remoting;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using Oblato.XmlManipulation;
using ServiceStack.Common;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Este é o boneco do Job (aquele torsom da figura humana que e representado na tela e suas conexões)
    /// Nome da aba: boneco
    /// </summary>
    public partial class TORRELIOJobDialog : Form
    {
        /// <summary>
        /// Writes every control value into `_job`. NFe-only settings are written only when `_job`
        /// is a `TorrelioNfeJobVO`, and ZPL settings only when it is a `TorrelioFormJobVO`. The
        /// method ends by rebuilding the formulary structure from `_job.Formulary`.
        /// </summary>
        private void FillJobVO()
        {
            #region || Aba Principal

            _job.jobName       = txtName.Value as string;
            // Unboxes the editor value as an int, so the editor must hold a boxed int; a null
            // value or another boxed type throws here.
            _job.lotSize       = (int)txtLotSize.Value;
            // Set to the fixed value "1.0" on every fill, whatever the job held before.
            _job.VersionDll  = "1.0";

            #region || Aba Configuration (NfeJobVO)

            // The cast below is guarded by this type test. Fields set inside this block keep their
            // previous values for any other job type.
            if (_job is TorrelioNfeJobVO)
            {
                TorrelioNfeJobVO nfeJob = (TorrelioNfeJobVO)_job;

                nfeJob.UseEPEC                                            = chkUseEPEC.Checked;
                nfeJob.AutomateNullifyEPEC                                = chkAutomateNullifyEPEC.Checked;
                nfeJob.ReuseSerieAndNDocEPEC                              = chkReuseSerieNDocEPEC.Checked;
                nfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC = chkAutomateAlternativeDocumentGenEPEC.Checked;

                nfeJob.UseMedicalSummaryLine                              = chkUseMedicalSummaryLine.Checked;
                nfeJob.IgnoreFirstMedicalLine                             = chkIgnoreFirstMedicalLine.Checked;
                nfeJob.IgnoreMedicalData                                  = chkIgnoreMedicalData.Checked;
                nfeJob.AutomaticPrintForCancel                            = chkAutomaticPrintForCancel.Checked;
                // Stored inverted: a checked box gives CreateAllProductsLine false, and an
                // unchecked box gives true.
                nfeJob.CreateAllProductsLine                              = !chkCreateProductLine.Checked;
                nfeJob.EventsJobKey                                       = txtEventsJobKey.Text; 
                nfeJob.LotSizeEvents                                      = (int)txtLotSizeEvents.Value;
                nfeJob.FileSizeEvents                                     = (int)txtFileSizeEvents.Value;
                nfeJob.TimeOutEvents                                      = (int)txtTimeoutEvents.Value;
                nfeJob.IntegrateCancEventsAsCanc                          = chkIntegrateCancEventsAsCanc.Checked;
                nfeJob.IntegrateOnlyOldCstats                             = chkIntegrateOnlyOldCstats.Checked;
                nfeJob.DontIntegrateEventsCstats                          = chkDontIntegrateEventsCstats.Checked;
                nfeJob.PrintCCe                                           = chkPrintCCe.Checked;
                nfeJob.DeliveryProhibited                                 = chkDeliveryProhibited.Checked;
                nfeJob.AddFCPInfCpl                                       = chkFCP.Checked;
                nfeJob.PrintPortal                                        = chkPrintPortal.Checked;
                nfeJob.ReduceInfAdFiscoTag                                = chkReduceInfAdFiscoTag.Checked;

                nfeJob.UseSVC                                             = chkUseSVC.Checked; 
                // Only the SVCRS radio is tested. Any other state, including neither radio
                // checked, stores SVCAN.
                nfeJob.SvcKind                                            = rbSVCRSNFe.Checked ? SVCKindEnum.SVCRS : SVCKindEnum.SVCAN ; 
                nfeJob.AutomateContingencyDocumentsGenerationSendSVC      = chkAutomateContingencyDocumentsGenerationSendSVC.Checked;
                nfeJob.AutomateNullifySVC                                 = chkAutomateNullifySVC.Checked;
                nfeJob.ReuseSerieAndNDocSVC                               = chkReuseSerieNDocSVC.Checked;
                // Blank or whitespace-only text yields 0. Otherwise the editor value is unboxed as
                // an int.
                nfeJob.SVCReturnTimeOut                                   = !string.IsNullOrEmpty(txtSVCReceiveTimeout.Text.Trim()) ? (int)txtSVCReceiveTimeout.Value : 0;
                nfeJob.AutomateCanInuSVC                                  = chkAutomateCanInuCSV.Checked;
                nfeJob.AutomateContingencyDocumentsGenerationReturnSVC    = chkAutomateContingencyDocumentsGenerationReturnSVC.Checked;
                nfeJob.CreateNewColdUserAutomatic                         = chkCreateNewColdUser.Checked;
                nfeJob.GenerateEPECConciliationPendingIntegration         = chkGenerateConciliationPendingIntegration.Checked;
                // An empty combo stores 0. Otherwise the selected value must be a boxed int.
                nfeJob.ERPState                                           = cmbERPState.Value != null ? (int)cmbERPState.Value : 0;
                // Calls `ToString` on `Value`, so the editor's value must not be null here; an
                // empty string gives 0. For example, a value of 15 is stored as 15.
                nfeJob.ReconsultInterval                                  = string.IsNullOrEmpty(txtReconsultInterval.Value.ToString()) ? 0 : Convert.ToInt32(txtReconsultInterval.Value);
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) // O valor deve ser salvo no Run somente para ambiente CENTRAL
                {
                    nfeJob.SyncParalelism = string.IsNullOrEmpty(txtSyncParalelism.Value.ToString()) ? 10: Convert.ToInt32(txtSyncParalelism.Value);
                }
                nfeJob.ResendInterval = string.IsNullOrEmpty(txtResendInterval.Value.ToString()) ? 0 : Convert.ToInt32(txtResendInterval.Value);
                nfeJob.FileEnvAsPrintBatch                                = chkFileEnvAsPrintBatch.Checked;
                // Unlike the neighbouring fields, a null or empty value maps to -1 rather than 0.
                // For example, an empty box stores -1 and 30 stores 30.
                nfeJob.ConnectionOfflineTime = txtConnectionOfflineTime.Value == null || string.IsNullOrEmpty(txtConnectionOfflineTime.Value.ToString())
                                          ? -1
                                          : Convert.ToInt32(txtConnectionOfflineTime.Value);
                nfeJob.UpdateHourOnDhEmiForEpec                           = chkChangeHourOnDhEmi.Checked;
                nfeJob.AlwaysWaitReceptionTime                            = chkAlwaysWaitReceptionTime.Checked;
                nfeJob.IntegrateSubWhenAuthorizeOrForbidContingency       = chkIntegrateSubWhenAuthorizeOrForbidContingency.Checked;
                nfeJob.UseAuditorNFe                                      = chkUseAuditorNFe.Checked;
                nfeJob.WSAuditorReceipt                                   = txtWSAuditorReceipt.Text;
                nfeJob.AuditorUser                                        = txtAuditorEmail.Text;
                nfeJob.AuditorPassword                                    = txtAuditorPassword.Text;
                nfeJob.ProcessB2BInContingency                            = chkProcessB2BInContingency.Checked;
                nfeJob.ReplicateNfciToInfAdProd                           = chkReplicateNfciToInfAdProd.Checked;
                nfeJob.AddRastroToInfAdProd                               = chkAddRastroToInfAdProd.Checked;
                nfeJob.InfAdicInfCplLineBreakerCharacters                 = txtInfAdicInfCplLineBreakerCharacters.Text;
                // Same rule for the print breakers and the duplicate-page item counts below: an
                // empty value stores 0, and anything else is converted with `Convert.ToInt32`.
                nfeJob.InfAdicPrintBreaker                                = string.IsNullOrEmpty(txtInfAdicPrintBreaker.Value.ToString()) ? 0 : Convert.ToInt32(txtInfAdicPrintBreaker.Value);
                nfeJob.InfAdicPrintBreakerLandscape = string.IsNullOrEmpty(txtInfAdicPrintBreakerLandscape.Value.ToString()) ? 0 : Convert.ToInt32(txtInfAdicPrintBreakerLandscape.Value);
                nfeJob.ItemsDuplicatePage1 = string.IsNullOrEmpty(txtDupPag1.Value.ToString()) ? 0 : Convert.ToInt32(txtDupPag1.Value);
                nfeJob.ItemsDuplicatePage2 = string.IsNullOrEmpty(txtDupPag2.Value.ToString()) ? 0 : Convert.ToInt32(txtDupPag2.Value);
                nfeJob.ItemsDuplicateLandscapePage1 = string.IsNullOrEmpty(txtDupLandscapePag1.Value.ToString()) ? 0 : Convert.ToInt32(txtDupLandscapePag1.Value);
                nfeJob.ItemsDuplicateLandscapePage2 = string.IsNullOrEmpty(txtDupLandscapePag2.Value.ToString()) ? 0 : Convert.ToInt32(txtDupLandscapePag2.Value);
                nfeJob.UseDirectPrintConfigFromOutputConn                 = chkUseDirectPrintConfigFromOutputConn.Checked;
                nfeJob.AddDadosAdicToIntegrations                         = chkAddDadosAdicToIntegrations.Checked;
                nfeJob.IntegrateProc                                      = chkIntegrateProc.Checked;
                nfeJob.IntegrateProcEvt                                   = chkIntegrateProcEvt.Checked;
                nfeJob.RemoveSpecialAndAccentedCharacters                 = chkRemoveSpecialAndAccentedCharacters.Checked;
                // Reads the text rather than the value, so whitespace counts as empty (0). Text
                // that is not numeric makes `Convert.ToInt32` throw a FormatException.
                nfeJob.ContingencyEPECTotalPrint                          = string.IsNullOrWhiteSpace(txtContingencyEPECTotalPrint.Text) ? 0 : Convert.ToInt32(txtContingencyEPECTotalPrint.Text);
                nfeJob.AgroupProductLots = chkAgroupProductLots.Checked;

                #region FSDA

                // With FSDA unchecked, the contingency type is forced to 0.
                if (chkUseFSDA.Checked)
                {
                    // The chained assignment stores 5 in the job first and then writes that same 5
                    // back into the combo, so the UI shows the value that was saved.
                    if (cmbContingencyType.Value == null)
                        cmbContingencyType.Value = nfeJob.ContingencyType = 5;
                    else
                        nfeJob.ContingencyType = (int)cmbContingencyType.Value;
                }
                else
                    nfeJob.ContingencyType = 0;

                #endregion
                #region Auditor NFe
                nfeJob.AuditorNFeBlockDocumentWithInconsistencies = chkAuditorBlockDocumentWithInconsistencies.Checked;

                // The radios are checked in this order. If none is checked,
                // AuditorNFeContingencyOption keeps whatever value the job already had.
                if (rbWaitAuditor.Checked)
                    nfeJob.AuditorNFeContingencyOption = AuditorContingencyOptionEnum.WaitAuditor;
                else if (rbAuditorRejectDocument.Checked)
                    nfeJob.AuditorNFeContingencyOption = AuditorContingencyOptionEnum.AuditorRejectDocument;
                else if (rbIgnoreAuditor.Checked)
                    nfeJob.AuditorNFeContingencyOption = AuditorContingencyOptionEnum.IgnoreAuditor;

                #endregion

                // With no nomenclature selected, the job gets a null format. Otherwise the format
                // is looked up by the combo value converted to a long id.
                nfeJob.ExportFileFormat = cmbNomenclature.Value == null ? null : _exportFileFormatService.GetById(Convert.ToInt64(cmbNomenclature.Value));

                // Only `_certificate` is null-guarded: no certificate gives a null CertName.
                // Otherwise the Cnpj is left-padded with zeros to 14 characters, for example "123"
                // becomes "00000000000123".
                nfeJob.CertName                                           = _certificate?.Cnpj.PadLeft(14, '0');
                nfeJob.FileSize                                           = (int)txtFileSize.Value;
                nfeJob.FileIntegration                                    = txtDll.Text;
                nfeJob.ETimeOut                                           = (int)txtETimeOut.Value;
                nfeJob.Grouped = chkGrouped.Checked;
                nfeJob.ValidateDocumentsBeforeSend                        = chkValidateDocuments.Checked;
                nfeJob.ValidateSchemasDocumentsBeforeSend                 = chkValidateSchemasBeforeSend.Checked;
                nfeJob.GenerateDateHour                                   = chkGenerateDateHour.Checked;
                nfeJob.DontModifyInfCpl                                   = chkDontModifyInfCpl.Checked;
                nfeJob.ValidateUFBeforeSend                               = chkValidateUFBeforeSend.Checked;
                nfeJob.SendPDFWithXML                                     = chkSendPDFWithXML.Checked;
                nfeJob.SendOtherDocumentsWithPDF                          = chkSendOtherDocumentsWithDanfe.Checked;
                nfeJob.GenerateErrorIntegration                           = chkGenerateErrorIntegration.Checked;
                nfeJob.ReturnReceiptTimeout                               = !string.IsNullOrEmpty(txtReceiveTimeout.Text.Trim()) ? (int)txtReceiveTimeout.Value : 0;
                nfeJob.AutomateNullifyNormal                              = chkAutomateNullify.Checked;
                nfeJob.AutomateCanInu                                     = chkAutomateCanInu.Checked;
                nfeJob.AutomateContingencyDocumentsGenerationSend         = chkAutomateContingDocGenSend.Checked;
                nfeJob.AutomateContingencyDocumentsGenerationReturn       = chkAutomateContingDocGenReturn.Checked;
                nfeJob.ReuseSerieAndNDocNormal                            = chkReuseSerieNDoc.Checked;
                nfeJob.SendTimeout                                        = !string.IsNullOrEmpty(txtSendTimeout.Text.Trim()) ? (int)txtSendTimeout.Value : 0;
                nfeJob.SequentialPrint                                    = chkSequentialPrint.Checked;
                nfeJob.IgnoreAccessKeyChanges                             = chkIgnoreAccessKeyChanges.Checked;
                nfeJob.GenerateErrorIntegrationOnSchemaFail               = chkGenerateErrorIntegrationOnSchemaFail.Checked;
                nfeJob.SimplifiedHeader                                   = chkSimplifiedHeader.Checked;
                nfeJob.SendB2BOneToOne                                    = chkSendB2BOneToOne.Checked;
                nfeJob.SendPdfB2bShortName                                = chkSendPdfB2bShortName.Checked;
                nfeJob.HandleResentDocumentAsReprint                      = chkHandleResentDocumentAsReprint.Checked;
                nfeJob.HandleResentDocumentAsStatusFinalIntegration       = chkIntegrarReenvios.Checked;
                nfeJob.SearchAutomaticallyB2BForCancel                    = chkSearchAutomaticallyB2BForCancel.Checked;
                nfeJob.SearchAutomaticallyB2BForCCe                       = chkSearchAutomaticallyB2BForCCe.Checked;
                nfeJob.UseB2BLegacyDefaultName                            = chkUseB2BLegacyDefaultName.Checked;
                nfeJob.UseEmailDestForSendB2B                             = chkUsedEmailDestForSendB2B.Checked;
                nfeJob.EpecContingencySeries                              = txtEpecContingencySeries.Text;
                // Stores true only when the checkbox is both enabled and checked; a checked but
                // disabled box saves false.
                nfeJob.AutomateIfOnlySvcIsActive                          = chkAutomateIfOnlySvcIsActive.Enabled && chkAutomateIfOnlySvcIsActive.Checked;
                nfeJob.BlockSendWithoutPix                                = chkBlockSendWithoutPix.Checked;
                nfeJob.TORRELIOSpaceDataAnalysis                               = chkAnaliseDeDados.Checked;
                nfeJob.TORRELIOSpaceFinancialReconciliation                    = chkConciliacaoFinanceira.Checked;
                nfeJob.BlockCanInuUntilEpecSync                           = chkBlockCanInuUntilEpecSync.Checked;
                // These two properties are on the base job but are set only inside the NFe branch.
                _job.CertificatesAlertsEmails                        = txtCertificatesDests.Text;
                _job.B2BCopyEmails                                   = txtB2bCopyDests.Text;

                #region || Power BI
                // A config is always built first and then dropped when both fields are empty. If
                // only one of the two is filled, the config is kept with the other value empty.
                var powerBiConfig = new PowerBIConfig(txtClientId.Text, txtClientSecret.Text);
                nfeJob.PowerBIConfig = powerBiConfig;

                if (string.IsNullOrEmpty(txtClientId.Text) && string.IsNullOrEmpty(txtClientSecret.Text))
                {
                    nfeJob.PowerBIConfig = null;
                }
                #endregion

                nfeJob.OrderItemsAlphabetically                           = chkOrderItemsAlphabetically.Checked;

                nfeJob.UseSyncWS                                          = chkUseSyncWS.Checked;
                // An empty value or "0" falls back to 10. For example, 0 stores 10 and 4 stores 4.
                nfeJob.SyncParalelism                                     = string.IsNullOrEmpty(txtSyncParalelism.Value.ToString()) || txtSyncParalelism.Value.ToString() == "0" ? 10 : Convert.ToInt32(txtSyncParalelism.Value);
            }

            #endregion

            // The `as String` casts give null when the editor value is not a string.
            _job.PjlHeaderData                                       = txtPJLHeader.Value as String;
            _job.pjlFooterData                                       = txtPJLFooter.Value as String;
            _job.UseOnlyFormsOutput                                  = chkUseOnlyFormsOutput.Checked;

            // The combo can hold DBNull when bound to a data source, so both null and DBNull fall
            // back to the defaults (None for encoding, Unicode for compression).
            if (cmbEncodeType.Value != null && cmbEncodeType.Value != DBNull.Value)
            {
                // The combo's integer is cast straight to the enum with no range check, so any id
                // becomes a JobEncodeType value.
                int id                                               = Convert.ToInt32(cmbEncodeType.Value);
                _job.EncodeType                                      = (JobEncodeType)id;
            }
            else
            {
                _job.EncodeType                                      = JobEncodeType.None;
            }

            if (cmbEncodeCompactType.Value != null && cmbEncodeCompactType.Value != DBNull.Value)
            {
                int id                                               = Convert.ToInt32(cmbEncodeCompactType.Value);
                // Compression uses the same JobEncodeType enum as the encoding. Its fallback, set
                // below, is Unicode rather than None.
                _job.EncodeCompressType                              = (JobEncodeType)id;
            }
            else
            {
                 _job.EncodeCompressType                             = JobEncodeType.Unicode;
            }

            _job.JobKey                                              = txtJobKey.Value as string;
            _job.FileFinalTag                                        = txtFileFinalTag.Value as string;

            #region || OutputConnection

            try
            {
                // Only the first root node is read. An empty tree throws
                // ArgumentOutOfRangeException, which is caught and leaves the job with no link; a
                // DataKey that is not a link also gives null through `as`.
                _job.TORRELIOLinkComponent                                = treeOutputConn.Nodes[0].DataKey as TORRELIOLinkComponentVO;
            }
            catch (ArgumentOutOfRangeException)
            {
                _job.TORRELIOLinkComponent                                = null;
            }

            // Reset before the scan so that a true left from an earlier fill does not survive
            // after the Form connections are removed.
            _job.haveOutputConnectionFormsAndCold                    = false;

            if (_job.TORRELIOLinkComponent != null)
            {
                if (_job.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    // Only the group's direct children are checked, and the loop stops at the
                    // first one whose output connection is of type Form.
                    foreach (TORRELIOLinkComponentVO link in (_job.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                    {
                        if (link.OutputConnection.ConnectionType == OutputConnectionType.Form || link.OutputConnection.ConnectionType == OutputConnectionType.Form)
                        {
                            _job.haveOutputConnectionFormsAndCold = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (_job.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form || _job.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        _job.haveOutputConnectionFormsAndCold = true;
                    }
                }
            }



            #endregion

            #region || Aba Configuration (FormJobVO)

            // The ZPL flag is written only for form jobs.
            if (_job is TorrelioFormJobVO)
            {
                _job.UseZplPrint                                     = chkUseZpl.Checked;

                if (!string.IsNullOrEmpty(_job.ZplFileName))
                    zplModelTextEditor.Text                          = _job.ZplFileName;
            }

            #endregion

            // Runs last, after every `_job` field above is set, so the formulary structure is
            // mounted from the filled job.
            _formControl.MountHierarquialFormularyStructure(_job.Formulary);

            #endregion
        }

        /// <summary>
        /// Marks the form as changed unless values are being loaded or the sender is the numeric
        /// editor named "txtNPrint". `DoOperation` runs in every case, including while `_setting`
        /// is true.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
            {
                if (!(sender is UltraNumericEditor) || ((UltraNumericEditor)sender).Name != "txtNPrint") //Título não colocado se a modificação for no nprint, serve para form 
                {
                    _confirmFormClosing                             = true;
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Control keys such as backspace pass through. Any other character except a digit or a
        /// comma is swallowed, so "1,2" can be typed but letters cannot.
        /// </summary>
        private void TxtEpecContingencySeries_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                return;

            if (!char.IsDigit(e.KeyChar) && e.KeyChar != ',')
                e.Handled = true;
        }

        /// <summary>
        /// A lighter change handler: it only sets the dirty flag, with no "txtNPrint" exception and
        /// no `DoOperation` call.
        /// </summary>
        private void ValueChangedControl1(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing                                 = true;
            }
        }

        /// <summary>
        /// Applies the same dirty-flag rule as `ValueChangedControl`, then validates the
        /// certificate text. A blank or unknown certificate disables Save and shows an error
        /// instead of calling `DoOperation`.
        /// </summary>
        private void CertificateValueChangedControl(object sender, EventArgs e)
        {
            try
            {
                if (!_setting)
                {
                    if (!(sender is UltraNumericEditor) || ((UltraNumericEditor)sender).Name != "txtNPrint") //Título não colocado se a modificação for no nprint, serve para form 
                    {
                        _confirmFormClosing                         = true;
                    }
                }

                X509Certificate2 certificate                        = null;

                // The lookup runs before the blank check, so it is also called with empty text.
                certificate                                         = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(txtCertificateName.Text, false);

                if (string.IsNullOrWhiteSpace(txtCertificateName.Text) ||
                    certificate == null)
                {
                    // This handler only ever disables Save; nothing in it turns the button back
                    // on.
                    btnSave.Enabled = false;
                    // Thrown only to jump to the catch below, which shows the message as an error;
                    // the exception does not leave this method.
                    throw new BusinessException("O certificado deve estar preenchido corretamente");
                }

                DoOperation();
            }
            catch (BusinessException ex)
            {

                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
            }
        }

        #region Boneco do JOB

        /// <summary>
        /// Opens the input-connection picker with the current input connection and a flag that is
        /// true when the connection type is NFe. On OK, the chosen connection (possibly null)
        /// replaces the job's input and its name fills the text box, empty for null. On cancel,
        /// nothing changes and `DoOperation` is not called.
        /// </summary>
        private void btnInput_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog dialog = new JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog(_typeConnection, true, _currentInputConnection, _typeConnection == JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.NFe);

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _job.InputConnection                                = dialog.Connection;
                txtInputConn.Value                                  = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
                DoOperation();
            }
        }

        /// <summary>
        /// Adds a picked output link to the tree unless its connection is already present. A new
        /// link updates the screen and sets the dirty flag. A duplicate shows a warning and returns
        /// without `DoOperation`. A cancelled dialog only calls `DoOperation`.
        /// </summary>
        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.Connection.TORRELIOLinkComponentDialog dialog = new JalvaTec.Connector.Settings.Controls.Connection.TORRELIOLinkComponentDialog(_typeConnection);
            dialog.HideNationalAmbient = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (!ConnectionAlredyExist(dialog.Link))
                {
                    TORRELIOLinkComponentVO link                          = dialog.Link;

                    AddOutputConnection(link);

                    DoOperation();

                    _confirmFormClosing                              = true; 

                    return;

                }
                Utility.ShowMessageBox("Conexão já adicionada.", MessageEnum.Warning);
                return;
            }

            DoOperation();
        }

        /// <summary>
        /// Compares by output connection id against the root link and then against the root group's
        /// direct children. Links nested in deeper groups are not compared.
        /// </summary>
        private bool ConnectionAlredyExist(TORRELIOLinkComponentVO conn)
        {
            if (_job.TORRELIOLinkComponent == null)
                return false;
            else if (conn.OutputConnection.id == _job.TORRELIOLinkComponent.OutputConnection.id)
                return true;
            else
            {
                // Reached only when the ids differ; the root is read as a group here.
                foreach (TORRELIOLinkComponentVO linkWork in (_job.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                {
                    if (linkWork.OutputConnection.id == conn.OutputConnection.id)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Creates a tree node keyed by the connection id followed by the link's type name, for
        /// example "7" plus the full type name, and uses the connection name as its text. A
        /// non-empty tree with no selection gets its first root selected, so the link goes under
        /// the selected group. An empty tree takes the node as its single root.
        /// </summary>
        private void AddOutputConnection(TORRELIOLinkComponentVO link)
        {
            Infragistics.Win.UltraWinTree.UltraTreeNode node         = new Infragistics.Win.UltraWinTree.UltraTreeNode(link.OutputConnection.id.ToString() + link.GetType().ToString(), link.OutputConnection.name);
            node.DataKey                                             = link;

            // After this step a non-empty tree always has a selection, so the final else branch is
            // reached only when the tree is empty.
            if (treeOutputConn.Nodes.Count > 0 && treeOutputConn.SelectedNodes.Count == 0)
            {
                treeOutputConn.ActiveNode                            = treeOutputConn.Nodes[0];
                treeOutputConn.ActiveNode.Selected                   = true;
            }

            if (treeOutputConn.SelectedNodes.Count > 0)
            {
                // When the selected node is a plain link rather than a group, nothing is added.
                if (treeOutputConn.SelectedNodes[0].DataKey is TORRELIOLinkGroupVO)
                {
                    try
                    {
                        TORRELIOLinkGroupVO group                         = treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkGroupVO;
                        // The tree node is added before the link is appended to the group's list,
                        // so if the add throws, the catch returns with both the tree and the list
                        // unchanged.
                        treeOutputConn.SelectedNodes[0].Nodes.Add(node);
                        group.TORRELIOLinkComponent.Add(link);
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            else
            {
                treeOutputConn.Nodes.Add(node);
                // The button is disabled after the first root is added, which keeps the tree to a
                // single root, the one that `FillJobVO` reads.
                btnAddOutput.Enabled                                 = false;
            }
        }

        /// <summary>
        /// Reruns `DoOperation` whenever the tree selection changes.
        /// </summary>
        private void treeOutputConn_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            DoOperation();
        }

        private void TORRELIOJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when the dialog is closing without OK and something was
            // edited. Otherwise the main window's message is cleared.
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
        /// Edits the link of the first selected node, so a node must be selected. The dialog is
        /// given that same link object, so its current connection is saved in `oldOutput` first,
        /// allowing a rejected edit to restore it. `DoOperation` runs and the form is marked dirty
        /// even when the dialog is cancelled.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.Connection.TORRELIOLinkComponentDialog dialog = new JalvaTec.Connector.Settings.Controls.Connection.TORRELIOLinkComponentDialog(_typeConnection);
            TORRELIOLinkComponentVO link                                  = treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkComponentVO;
            dialog.HideNationalAmbient                               = true;
            dialog.Link                                              = link;

            oldOutput                                                = link.OutputConnection; // Se for Link usa esta conexão

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                EditConnectionNode(link, dialog.Link);
            }

            DoOperation();
            _confirmFormClosing                                      = true;
        }

        /// <summary>
        /// Changing the key to one already used in the tree throws; the node's link then gets its
        /// old connection back and keeps its old key and text.
        /// </summary>
        private void EditConnectionNode(TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            try
            {
                // The key is assigned first; if it throws, the DataKey and Text assignments below
                // are skipped.
                treeOutputConn.SelectedNodes[0].Key                  = newValue.OutputConnection.id.ToString() + newValue.GetType().ToString();
                treeOutputConn.SelectedNodes[0].DataKey              = newValue;
                treeOutputConn.SelectedNodes[0].Text                 = newValue.OutputConnection.name;
            }
            catch
            {
                Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", MessageEnum.Information);
                // Puts back the connection saved in `editButton_Click`, since the dialog may have
                // changed it on this same object.
                oldValue.OutputConnection = oldOutput;

                treeOutputConn.SelectedNodes[0].DataKey              = oldValue;

                return;
            }

            // A group replacing a group takes over the old group's child list, so its children
            // survive the edit.
            if (newValue is TORRELIOLinkGroupVO)
            {
                if (oldValue is TORRELIOLinkGroupVO)
                {
                    TORRELIOLinkGroupVO group                             = newValue as TORRELIOLinkGroupVO;
                    TORRELIOLinkGroupVO OldGroup                          = oldValue as TORRELIOLinkGroupVO;

                    group.TORRELIOLinkComponent                           = OldGroup.TORRELIOLinkComponent;
                    newValue                                         = group;
                }
            }
            else
                treeOutputConn.SelectedNodes[0].Nodes.Clear();

            // For a node inside a group, the parent group's list must also swap the old link for
            // the new one to match the tree.
            if (treeOutputConn.SelectedNodes[0].Parent != null)
            {
                SearchAndUpdateConnectionNode(treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkComponentVO, oldValue, newValue);
            }
        }

        /// <summary>
        /// Replaces `oldValue` with `newValue` at the first position where `IndexOf` finds it in
        /// the parent group's list. It does nothing when the parent is not a group or the old link
        /// is not in the list.
        /// </summary>
        private void SearchAndUpdateConnectionNode(TORRELIOLinkComponentVO parent, TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            if (parent is TORRELIOLinkGroupVO)
            {
                TORRELIOLinkGroupVO group = parent as TORRELIOLinkGroupVO;

                if (group.TORRELIOLinkComponent.IndexOf(oldValue) > -1)
                    group.TORRELIOLinkComponent[group.TORRELIOLinkComponent.IndexOf(oldValue)] = newValue;
            }
        }
        #endregion Boneco do JOB
    }
}

/*
 * Works out which job-dialog controls are enabled, checked or visible from the state of the other
 * controls, then copies the form into the job and checks whether it can be saved. DoOperation does
 * this in one pass. It is guarded by the _setting flag, and applies the rules that make options
 * exclusive for medical lines, for nullify versus reuse of series and number in normal, SVC and
 * EPEC contingency, and for the auditor. It then calls FillJobVO, sets the output-connection
 * buttons from the tree, and enables Save from Validation's result. Validation fills the derived
 * fields, lets _service.CheckTORRELIOJob test the job, and turns a BusinessException into an error
 * message and false.
 */
namespace JalvaTec.Connector.Settings.Controls.Job
{
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.eForms.Util;
    using JalvaTec.eForms.VO;
    using JalvaTec.eForms.VO.Connection.OutputConnection;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.Services.Business.TORRELIOLinkComponent;
    using JalvaTec.Services.Business.TorrelioClientConn;
    using JalvaTec.Services.Business.TorrelioInputConn;
    using JalvaTec.Services.Business.TorrelioJob;
    using JalvaTec.Services.Business.TorrelioOutputConn;
    using Newtonsoft.Json;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Caixa de diálogo do job.
    /// </summary>
    public partial class TORRELIOJobDialog : Form
    {
        #region Private Methods
        /// <summary>
        /// Efetua todas as operações para o formulário.
        /// </summary>
        private void DoOperation()
        {
            // While _setting is true, a nested call returns at once. The flag stays set through
            // the block of rule updates and is cleared further down.
            if (_setting)
            {
                return;
            }
            _setting = true;

            // The short-name PDF option is available only while the nomenclature box is blank. Any
            // text there disables it and forces it off.
            chkSendPdfB2bShortName.Enabled = string.IsNullOrWhiteSpace(cmbNomenclature.Text);
            if (!string.IsNullOrWhiteSpace(cmbNomenclature.Text))
            {
                chkSendPdfB2bShortName.Checked = false;
            }

            // The first medical line can be ignored only when neither the summary line nor
            // ignore-medical-data is checked.
            chkIgnoreFirstMedicalLine.Enabled = (!chkUseMedicalSummaryLine.Checked && !chkIgnoreMedicalData.Checked);
            if (!chkIgnoreFirstMedicalLine.Enabled)
                chkIgnoreFirstMedicalLine.Checked = false;

            chkSendOtherDocumentsWithDanfe.Enabled = chkSendPDFWithXML.Checked;
            if (!chkSendOtherDocumentsWithDanfe.Enabled)
                chkSendOtherDocumentsWithDanfe.Checked = false;

            // Reuse of series and number needs contingency send to be enabled and checked, with
            // automatic nullify off. The next step then disables nullify while reuse is checked,
            // so the two exclude each other. For example, with contingency send checked and
            // nullify off, reuse becomes enabled; once reuse is checked, nullify is disabled and
            // cleared.
            var chkReuseSerieNDoc_enabled = !chkAutomateNullify.Checked && chkAutomateContingDocGenSend.Enabled && chkAutomateContingDocGenSend.Checked;
            chkReuseSerieNDoc.Enabled = chkReuseSerieNDoc_enabled;
            if (!chkReuseSerieNDoc.Enabled)
                chkReuseSerieNDoc.Checked = false;

            chkAutomateNullify.Enabled = !(chkReuseSerieNDoc.Enabled && chkReuseSerieNDoc.Checked);
            if (!chkAutomateNullify.Enabled)
                chkAutomateNullify.Checked = false;

            chkUseMedicalSummaryLine.Enabled = (!chkIgnoreMedicalData.Checked || !chkAgroupProductLots.Checked);
            if (!chkUseMedicalSummaryLine.Enabled)
                chkUseMedicalSummaryLine.Checked = false;

            // This step only ever disables the reprint option; it never enables it.
            if (chkIntegrarReenvios.Checked)
            {
                chkHandleResentDocumentAsReprint.Enabled = false;
            }

            chkIgnoreMedicalData.Enabled = !chkAgroupProductLots.Checked;

            // Grouping product lots takes precedence over the medical options. When it is checked,
            // all three medical checkboxes are disabled and cleared, whatever the earlier steps
            // set.
            chkAgroupProductLots.Enabled = !chkUseMedicalSummaryLine.Checked || !chkIgnoreMedicalData.Checked || !chkIgnoreFirstMedicalLine.Checked;
            if (chkAgroupProductLots.Checked)
            {
                chkUseMedicalSummaryLine.Enabled = false;
                chkUseMedicalSummaryLine.Checked = false;

                chkIgnoreMedicalData.Enabled = false;
                chkIgnoreMedicalData.Checked = false;

                chkIgnoreFirstMedicalLine.Enabled = false;
                chkIgnoreFirstMedicalLine.Checked = false;
            }

            // The EPEC nullify/reuse pair is worked out twice, so the second pass sees the values
            // the first pass cleared. For example, if EPEC alternative generation is unchecked,
            // reuse is disabled and cleared, and the second pass then enables nullify again.
            chkAutomateNullifyEPEC.Enabled = !chkReuseSerieNDocEPEC.Checked;
            if (!chkAutomateNullifyEPEC.Enabled)
                chkAutomateNullifyEPEC.Checked = false;

            chkReuseSerieNDocEPEC.Enabled = chkAutomateAlternativeDocumentGenEPEC.Checked;
            if (chkAutomateNullifyEPEC.Checked)
                chkReuseSerieNDocEPEC.Enabled = false;

            if (!chkReuseSerieNDocEPEC.Enabled)
                chkReuseSerieNDocEPEC.Checked = false;

            chkAutomateNullifyEPEC.Enabled = !chkReuseSerieNDocEPEC.Checked;
            if (!chkAutomateNullifyEPEC.Enabled)
                chkAutomateNullifyEPEC.Checked = false;

            if (!chkReuseSerieNDocEPEC.Enabled)
                chkReuseSerieNDocEPEC.Checked = false;

            // Blocking cancel and inutilization until EPEC sync is offered only when EPEC is the
            // only contingency, with SVC and FSDA off. When it is checked, it also forces
            // automatic nullify off, on top of the rule above.
            chkBlockCanInuUntilEpecSync.Enabled = chkUseEPEC.Checked && !chkUseSVC.Checked && !chkUseFSDA.Checked;
            if (!chkBlockCanInuUntilEpecSync.Enabled)
                chkBlockCanInuUntilEpecSync.Checked = false;

            if (chkBlockCanInuUntilEpecSync.Checked)
            {
                chkAutomateNullify.Enabled = false;
                chkAutomateNullify.Checked = false;
            }

            cmbERPState.Enabled = true;

            // The events timeout is editable only when the lot size is not 1. The value is cast to
            // int before the comparison.
            txtTimeoutEvents.Enabled = ((int)txtLotSizeEvents.Value != 1);

            pnlSVCCTe.Enabled = chkUseSVC.Checked;
            pnlSVCNFe.Enabled = chkUseSVC.Checked;
            txtEpecContingencySeries.Enabled = chkUseEPEC.Checked;
            groupBoxSVC.Enabled = chkUseSVC.Checked;
            groupBoxSVCReturn.Enabled = chkUseSVC.Checked;

            // Turning SVC off clears every SVC automation option and the receive timeout before
            // the form is copied into the job below.
            if (!chkUseSVC.Checked)
            {
                chkAutomateContingencyDocumentsGenerationSendSVC.Checked = false;
                chkAutomateNullifySVC.Checked = false;
                chkReuseSerieNDocSVC.Checked = false;
                txtSVCReceiveTimeout.Value = null;
                chkAutomateCanInuCSV.Checked = false;
                chkAutomateContingencyDocumentsGenerationReturnSVC.Checked = false;
                chkAutomateIfOnlySvcIsActive.Checked = false;
            }
            else
            {
                chkAutomateIfOnlySvcIsActive.Enabled = true;
            }

            // The same exclusivity between reuse of series and number and nullify as in normal
            // contingency, applied to the SVC options.
            bool chkReuseSerieNDocSVC_enabled = !chkAutomateNullifySVC.Checked && chkAutomateContingencyDocumentsGenerationSendSVC.Enabled && chkAutomateContingencyDocumentsGenerationSendSVC.Checked;
            chkReuseSerieNDocSVC.Enabled = chkReuseSerieNDocSVC_enabled;
            if (!chkReuseSerieNDocSVC.Enabled)
                chkReuseSerieNDocSVC.Checked = false;

            chkAutomateNullifySVC.Enabled = !(chkReuseSerieNDocSVC.Enabled && chkReuseSerieNDocSVC.Checked);
            if (!chkAutomateNullifySVC.Enabled)
                chkAutomateNullifySVC.Checked = false;

            // The EPEC group follows the EPEC checkbox for CTe and NFe jobs and is hidden for any
            // other job type. Unchecking EPEC clears its three automation options.
            if (_job is TorrelioCteJobVO)
            {
                groupBoxEPEC.Enabled = chkUseEPEC.Checked;
                if (!chkUseEPEC.Checked)
                {
                    chkAutomateNullifyEPEC.Checked = false;
                    chkReuseSerieNDocEPEC.Checked = false;
                    chkAutomateAlternativeDocumentGenEPEC.Checked = false;
                }
            }
            else if (_job is TorrelioNfeJobVO)
            {
                groupBoxEPEC.Enabled = chkUseEPEC.Checked;
                if (!chkUseEPEC.Checked)
                {
                    chkAutomateNullifyEPEC.Checked = false;
                    chkReuseSerieNDocEPEC.Checked = false;
                    chkAutomateAlternativeDocumentGenEPEC.Checked = false;
                }
                else
                {
                    // For NFe, turning EPEC on clears "automate only if SVC is active". When that
                    // option is checked instead, it clears and locks the send timeout and the EPEC
                    // checkbox.
                    chkAutomateIfOnlySvcIsActive.Checked = false;
                }

                if (chkAutomateIfOnlySvcIsActive.Checked)
                {
                    txtSendTimeout.Enabled = false;
                    txtSendTimeout.Value = null;
                    chkUseEPEC.Checked = false;
                    chkUseEPEC.Enabled = false;
                }
                else
                {
                    chkUseEPEC.Enabled = true;
                    txtSendTimeout.Enabled = true;
                }
            }
            else
            {
                groupBoxEPEC.Visible = false;
            }

            // Aqui é a definição do comportamento do checkbox.
            chkAutomateIfOnlySvcIsActive.Enabled = chkUseSVC.Checked && !chkUseEPEC.Checked;

            // Auditor settings exist only for NFe jobs. Turning the auditor off disables its
            // groups and clears the credentials and the block flag. The radio buttons then follow
            // the block flag, so they stay disabled after it is cleared.
            if (_job is TorrelioNfeJobVO)
            {
                if (chkUseAuditorNFe.Checked)
                {
                    txtWSAuditorReceipt.Enabled = true;
                    lblWSAuditorReceipt.Enabled = true;
                    gbAutidorInformations.Enabled = true;
                    gbAuditorOtherOptions.Enabled = true;
                }
                else
                {
                    txtWSAuditorReceipt.Enabled = false;
                    lblWSAuditorReceipt.Enabled = false;
                    gbAutidorInformations.Enabled = false;
                    gbAuditorOtherOptions.Enabled = false;

                    rbWaitAuditor.Enabled = false;
                    rbAuditorRejectDocument.Enabled = false;
                    rbIgnoreAuditor.Enabled = false;
                    txtAuditorEmail.Text = string.Empty;
                    txtAuditorPassword.Text = string.Empty;
                    chkAuditorBlockDocumentWithInconsistencies.Checked = false;
                }

                // Lógica que habilita/desabilita os RadioButtons da opção "Bloquear consistência"
                rbWaitAuditor.Enabled = chkAuditorBlockDocumentWithInconsistencies.Checked ? true : false;
                rbAuditorRejectDocument.Enabled = chkAuditorBlockDocumentWithInconsistencies.Checked ? true : false;
                rbIgnoreAuditor.Enabled = chkAuditorBlockDocumentWithInconsistencies.Checked ? true : false;
            }

            // The flag is cleared here, so the remaining steps run without the guard against
            // nested calls.
            _setting = false;

            // This tab is shown only for NFe jobs.
            ultraTabPageControl13.Tab.Visible = _job is TorrelioNfeJobVO;

            // Sets ignore-first-medical-line regardless of the earlier rule. It is enabled for
            // electronic jobs that have a ClearableFieldsCollection; for any other job it is
            // disabled and cleared.
            if (_job is TORRELIOEletronicJobVO && ((TORRELIOEletronicJobVO)_job).ClearableFieldsCollection != null)
                chkIgnoreFirstMedicalLine.Enabled = true;
            else
            {
                chkIgnoreFirstMedicalLine.Enabled = false;
                chkIgnoreFirstMedicalLine.Checked = false;
            }

            chkIntegrateSubWhenAuthorizeOrForbidContingency.Enabled = true;
            // Choosing any automatic nullify or cancel/inutilization option, whether normal, EPEC
            // or SVC, disables and clears the option to integrate the substitute document.
            if (chkAutomateNullify.Checked || chkAutomateNullifyEPEC.Checked || chkAutomateNullifySVC.Checked || chkAutomateCanInu.Checked || chkAutomateCanInuCSV.Checked)
            {
                chkIntegrateSubWhenAuthorizeOrForbidContingency.Enabled = false;
                chkIntegrateSubWhenAuthorizeOrForbidContingency.Checked = false;
            }

            // The contingency type can be chosen only when FSDA is in use.
            cmbContingencyType.Enabled = chkUseFSDA.Checked;

            // The ZPL editor and its buttons follow whether the ZPL checkbox is enabled, not
            // whether it is checked.
            if (chkUseZpl.Enabled == true)
            {
                zplModelTextEditor.Enabled = true;
                btnSelectZplModel.Enabled = true;
                btnClearZplModel.Enabled = true;
            }
            else
            {
                zplModelTextEditor.Enabled = false;
                btnSelectZplModel.Enabled = false;
                btnClearZplModel.Enabled = false;
            }

            // Runs after all the rules, so the job holds the adjusted control values before the
            // checks below read _job.
            FillJobVO();

            // For an NFe job whose output is an NfeConnectionVO, CabReceipt is parsed with the
            // invariant culture, and an empty value counts as 0.0. If the result is at most 2.00,
            // ERP state is forced to 0 and locked. For example, "1.10" locks it and "3.10" leaves
            // it editable. A non-numeric CabReceipt makes double.Parse throw.
            if (_job is TorrelioNfeJobVO && _job.TORRELIOLinkComponent != null && _job.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO && (!string.IsNullOrEmpty((_job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO).CabReceipt) ? double.Parse((_job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO).CabReceipt, CultureInfo.InvariantCulture) : 0.0) <= double.Parse("2.00", CultureInfo.InvariantCulture))
            {
                cmbERPState.Value = 0;
                cmbERPState.Enabled = false;
            }

            // Without an input connection, all output buttons are disabled. With a group node
            // selected, add and remove are allowed; with any other node selected, edit and remove
            // are allowed. With nothing selected, add is allowed only when the tree is empty.
            if (_job.InputConnection != null)
            {
                if (treeOutputConn.SelectedNodes.Count > 0)
                {
                    if (treeOutputConn.SelectedNodes[0].DataKey is TORRELIOLinkGroupVO)
                    {
                        btnAddOutput.Enabled = true;
                        editButton.Enabled = false;
                        removeButton.Enabled = true;
                    }
                    else
                    {
                        btnAddOutput.Enabled = false;
                        editButton.Enabled = true;
                        removeButton.Enabled = true;
                    }
                }
                else
                {
                    if (this.treeOutputConn.Nodes.Count > 0)
                    {
                        btnAddOutput.Enabled = false;
                        editButton.Enabled = false;
                        removeButton.Enabled = false;
                    }
                    else
                    {
                        btnAddOutput.Enabled = true;
                        editButton.Enabled = false;
                        removeButton.Enabled = false;
                    }
                }
            }
            else
            {
                btnAddOutput.Enabled = false;
                editButton.Enabled = false;
                removeButton.Enabled = false;
            }

            // Save is enabled only when the job passes Validation, which runs on every pass of
            // this method.
            btnSave.Enabled = Validation();
        }

        /// <summary>
        /// Validação para o Job.
        /// </summary>
        /// <returns>Verdadeiro ou falso.</returns>
        private bool Validation()
        {
            // Validation changes the job: it fills the automatic fields and the additional data
            // before the check. It shows a status message on success and on failure. Only
            // BusinessException is caught; any other exception goes up to the caller.
            try
            {
                FillAutomaticFields();
                FillDadosAdic();

                // A failed check is reported by throwing. Returning normally means the job is
                // valid.
                _service.CheckTORRELIOJob(_job);
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return false;
            }
        }
        #endregion
    }
}

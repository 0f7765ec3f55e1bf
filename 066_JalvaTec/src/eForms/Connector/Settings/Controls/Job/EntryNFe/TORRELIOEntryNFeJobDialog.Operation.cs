/*
 * Keeps the settings dialog for entry-document jobs in step with its controls and copies their
 * values into the job object. DoOperation is the central pass: it enables, disables and clears
 * dependent controls, calls FillJobVO to write every control value into _job, then updates
 * buttons, panels and the Save button. Validation runs the email check, FillBeforeCheck, the
 * service check on _job and a UF rule, and reports success or the BusinessException message. The
 * setting flag and the shared _job instance tie these steps together, so control states are
 * adjusted before _job is filled and validated.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.EntryDestConsult;
using DFeConsult = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO.Core;
using System;
using System.Windows.Forms;
using BusinessException = JalvaTec.eForms.VO.BusinessException;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        #region Formulary
        #region shortcuts
        /// <summary>
        /// Executa as operações de carregar os valores da classe do Job no formulário, executar toda lógica de preenchimento de campos e habilitação e desabilitação de input e labels
        /// </summary>
        public void DoOperation()
        {
            // While setting is true, a nested call returns at once. The control changes made below
            // therefore cannot restart the pass if they lead back into this method.
            if (setting)
            {
                return;
            }

            setting = true;

            // When both "send immediately" options are checked, the ERP confirmation option is
            // disabled and cleared. The ERP return group is then enabled only if that option is
            // still both enabled and checked.
            var sendConfirmationToERP = chkSendImmediatelyToErp.Checked && chkSendImmediatelyToCold.Checked;
            chkNoteConfirmationERP.Enabled = !sendConfirmationToERP;

            if (!chkNoteConfirmationERP.Enabled)
            {
                chkNoteConfirmationERP.Checked = false;
            }

            grpErpReturn.Enabled = chkNoteConfirmationERP.Checked && chkNoteConfirmationERP.Enabled;

            // A lot size of exactly 1 disables the timeout field; any other value, for example 5,
            // enables it.
            txtTimeoutEvents.Enabled = Convert.ToInt32(txtLotSizeEvents.Value) == 1 ? false : true;

            // With the not-received-documents consult on, automatic XML download stays disabled in
            // both inner branches. It is also unchecked only when "integrate documents only" is
            // checked.
            if (chkDFeConsultNotReceivedDocuments.Checked)
            {
                chkDFeConsultIntegrateDocumentsOnly.Enabled = true;
                chkAutomaticXMLDownload.Enabled = false;
                gboxDownloadDFe.Enabled = true;

                if (chkDFeConsultIntegrateDocumentsOnly.Checked)
                {
                    chkAutomaticXMLDownload.Checked = false;
                    chkAutomaticXMLDownload.Enabled = false;
                }
                else
                {
                    chkAutomaticXMLDownload.Enabled = false;
                }
            }
            else
            {
                // Any CNPJ entry of length 8 in the job's list disables the not-received consult
                // option; for example, a list holding "12345678" disables it. The dependent
                // options are then unchecked and disabled.
                var cnpjEnabled = true;

                foreach (var cnpj in _job.XMLConfig.CnpjList)
                {
                    if (cnpj.Length == 8)
                    {
                        cnpjEnabled = false;
                        break;
                    }
                }

                chkDFeConsultNotReceivedDocuments.Enabled = cnpjEnabled;
                chkDFeConsultIntegrateDocumentsOnly.Checked = false;
                chkDFeConsultIntegrateDocumentsOnly.Enabled = false;
                chkAutomaticXMLDownload.Checked = false;
                chkAutomaticXMLDownload.Enabled = false;
                gboxDownloadDFe.Enabled = false;
            }

            // The authorization date picker is usable only when the auth-date radio is selected.
            dateAuth.Enabled = rdbAuthDate.Checked;
            EnabledAndDisableComboUF(_ufRequired);

            // Turning the auditor option off also clears the auditor email and password boxes, so
            // FillJobVO below writes empty credentials to the job.
            if (chkUseAuditorNFe.Checked)
            {
                txtWSAuditorReceipt.Enabled = true;
                lblWSAuditorReceipt.Enabled = true;
                gbAutidorInformations.Enabled = true;
                chkUseDocTransferAuditorNFe.Enabled = true;
            }
            else
            {
                txtWSAuditorReceipt.Enabled = false;
                lblWSAuditorReceipt.Enabled = false;
                gbAutidorInformations.Enabled = false;
                chkUseDocTransferAuditorNFe.Enabled = false;
                chkUseDocTransferAuditorNFe.Checked = false;
                txtAuditorEmail.Text = string.Empty;
                txtAuditorPassword.Text = string.Empty;
            }

            // This runs inside the guard and after the adjustments above, so _job receives the
            // corrected, cleared values rather than what the user last clicked.
            FillJobVO();

            // The guard is cleared here, so the button, negative-manifestation and page-view
            // updates below run without it.
            setting = false;

            // Add is enabled for one or two selected output nodes and disabled for three or more.
            // With nothing selected, Add is enabled and Edit/Remove are disabled.
            if (treeOutputConn.SelectedNodes.Count > 0)
            {
                btnAddOutput.Enabled = treeOutputConn.SelectedNodes.Count <= 2 ? true : false;
                editButton.Enabled = true;
                removeButton.Enabled = true;
            }
            else
            {
                btnAddOutput.Enabled = true;
                editButton.Enabled = false;
                removeButton.Enabled = false;
            }

            // The CFOP finality group additionally requires the CFOP-combination checkbox to be
            // checked.
            if (cbNegativeManifestation.Checked)
            {
                nuInterval.Enabled = true;
                nuInternal.Enabled = true;
                nuInterestadual.Enabled = true;
                nuZonaIncentivo.Enabled = true;
                btAddCnpjZona.Enabled = true;
                btRemoveCnpjZona.Enabled = true;
                nuDays.Enabled = true;
                cbDoNotGenerateNegativeManifestationForRefundDocument.Enabled = true;
                cbUseCFOPCombinationForNegativeManifestation.Enabled = true;
                groupCFOPFinality.Enabled = cbUseCFOPCombinationForNegativeManifestation.Checked ? true : false;
            }
            else
            {
                // Switching negative manifestation off resets the intervals to 0 and days to 30.
                // These reset values reach _job only on the next FillJobVO, because FillJobVO has
                // already run in this pass.
                nuInterval.Enabled = false;
                nuInternal.Enabled = false;
                nuInterestadual.Enabled = false;
                nuZonaIncentivo.Enabled = false;
                btAddCnpjZona.Enabled = false;
                btRemoveCnpjZona.Enabled = false;
                nuDays.Enabled = false;
                cbDoNotGenerateNegativeManifestationForRefundDocument.Enabled = false;
                groupCFOPFinality.Enabled = false;
                cbUseCFOPCombinationForNegativeManifestation.Enabled = false;

                nuInterval.Value = 0;
                nuInternal.Value = 0;
                nuInterestadual.Value = 0;
                nuZonaIncentivo.Value = 0;
                nuDays.Value = 30;
            }

            // The call on the next line overwrites this visibility, so the alert's final state
            // follows whether the consult checkbox is enabled, not whether it is checked.
            labelAlertConsultDocuments.Visible = chkDFeConsultNotReceivedDocuments.Checked ? false : true;
            verifyAlertCheckBoxDisabled();

            SetFormularyPageView();
            // Validation shows a status message on every pass, either success or the error text,
            // and its result decides whether Save is enabled.
            btnSave.Enabled = Validation();
        }

        /// <summary>
        /// Shows the consult alert exactly when the not-received consult checkbox is disabled.
        /// </summary>
        private void verifyAlertCheckBoxDisabled()
        {
            if (chkDFeConsultNotReceivedDocuments.Enabled)
            {
                labelAlertConsultDocuments.Visible = false;
                return;
            }

            labelAlertConsultDocuments.Visible = true;
        }

        /// <summary>
        /// Scans each executor's job id list and returns the id of the first executor that contains
        /// jobId, or -1 when none does. It makes one service call per executor.
        /// </summary>
        private int FindExecutorByJobId(int jobId)
        {
            var executors = _entryExecService.GetEntryExecutors();

            foreach (EntryExecutorVO ex in executors)
            {
                var ids = _entryExecService.GetTorrelioEntryJobIdList(ex.id);

                foreach (var id in ids)
                {
                    if (jobId == id)
                    {
                        return ex.id;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// formPanel is always enabled; the remaining panels depend on the central-ambient setting
        /// and on whether any cold connection is configured.
        /// </summary>
        private void SetFormularyPageView()
        {
            formPanel.Enabled = true;

            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient == false)
            {
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient == true)
                {
                    if (_coldConnectionlist == null || _coldConnectionlist.Count == 0)
                    {
                        this.formSelectEntryDanfes.Enabled = false;
                        this.formSelectEntryDanfes.Visible = false;
                        this.formInsertEntryDanfes.Enabled = true;
                        this.formInsertEntryDanfes.Visible = true;
                    }
                    else
                    {
                        this.formInsertEntryDanfes.Enabled = false;
                        this.formInsertEntryDanfes.Visible = false;
                        this.formSelectEntryDanfes.Enabled = true;
                        this.formSelectEntryDanfes.Visible = true;
                    }
                }
                else if (_coldConnectionlist == null || _coldConnectionlist.Count == 0)
                {
                    ResetFormularyFields();
                    this.formSelectEntryDanfes.Enabled = false;
                    this.formSelectEntryDanfes.Visible = true;
                    this.formInsertEntryDanfes.Enabled = false;
                    this.formInsertEntryDanfes.Visible = false;
                }
                else
                {
                    this.formInsertEntryDanfes.Enabled = false;
                    this.formInsertEntryDanfes.Visible = false;
                    this.formSelectEntryDanfes.Enabled = true;
                    this.formSelectEntryDanfes.Visible = true;
                }

                // Outside the central ambient, the formulary panel is hidden and disabled in every
                // case.
                formularyPanel.Visible = false;
                formularyPanel.Enabled = false;
            }
            else
            {
                // In the central ambient, both DANFE panels and the automatic XML download
                // checkbox are hidden.
                this.formInsertEntryDanfes.Enabled = false;
                this.formInsertEntryDanfes.Visible = false;
                this.formSelectEntryDanfes.Enabled = false;
                this.formSelectEntryDanfes.Visible = false;
                chkAutomaticXMLDownload.Visible = false;
            }
        }

        /// <summary>
        /// Clears all DANFE quantity, text and combo selections back to zero, empty or no
        /// selection.
        /// </summary>
        private void ResetFormularyFields()
        {
            txtQtdDanfe1.Value = 0;
            txtQtdDanfe2.Value = 0;
            txtQtdDanfe3.Value = 0;
            txtQtdDanfe4.Value = 0;
            txtDanfe1.Text = string.Empty;
            txtDanfe2.Text = string.Empty;
            cbDanfe1.SelectedItem = null;
            cbDanfe2.SelectedItem = null;
            cbDanfeCCe.SelectedItem = null;
        }

        /// <summary>
        /// Any BusinessException from the steps below turns into an error message and a false
        /// result. Other exception types are not caught here.
        /// </summary>
        private bool Validation()
        {
            try
            {
                ValidateDestEmail();
                // FillBeforeCheck runs before the service check so that _job is prepared when
                // CheckTorrelioEntryNFeJob inspects it.
                FillBeforeCheck();
                _service.CheckTorrelioEntryNFeJob(_job);
                // A UF is required only when the combo is enabled and _ufRequired is set; a value
                // of 0 or less counts as missing. The message names the document kind according to
                // the not-received consult flag.
                if (cmbUf.Enabled && this._job.UFDestConsult <= 0 && this._ufRequired)
                    throw new BusinessException(String.Format("É necessário informar a UF para consulta de {0}", 
                        _job.DFeConsultNotReceivedDocuments ? "documentos fiscais eletrônicos" : "documentos destinados"));
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException b)
            {
                ConnectorMain.Instance.ShowMessage(b.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary>
        /// Realiza validação da configuração de e-mail dos certificados
        /// </summary>
        private void ValidateDestEmail()
        {
            // Certificate email settings are loaded and checked only when some alert recipients
            // are typed. Any BusinessException from the check is caught by Validation.
            if (!string.IsNullOrWhiteSpace(txtCertificatesDests.Text))
            {
                var certConfg = _configService.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates);
                _configService.CheckEmailConfigCertificates(certConfg);
            }
        }

        /// <summary>
        /// Preenche o objeto do tipo TorrelioEntryNFeJobVO com os dados informados pelo usuário
        /// </summary>
        private void FillJobVO()
        {
            _job.jobName = (string)txtName.Value;
            _job.FileIntegration = txtDll.Text;
            // No nomenclature selection stores null; otherwise the format is looked up by the
            // selected id.
            _job.ExportFileFormat = this.cmbNomenclature.Value == null ? null : _exportFileFormatService.GetById(Convert.ToInt64(cmbNomenclature.Value));


            // CertName changes only when a certificate is loaded, and the CNPJ is left-padded to
            // 14 characters, e.g. "123" becomes "00000000000123". Otherwise the previous CertName
            // stays.
            if (_certificate != null)
            {
                _job.CertName = _certificate?.Cnpj.PadLeft(14, '0');
            }

            // The flag is reset first and set again only when an NFE cold connection exists.
            // Without one, the cold connection id is stored as 0.
            _job.haveOutputConnectionFormsAndCold = false;

            if (_coldConnectionlist.ContainsKey(NFE))
            {
                _job.XMLConfig.NFeColdConnectionID = _coldConnectionlist[NFE].id;
                _job.haveOutputConnectionFormsAndCold = true;
            }
            else
            {
                _job.XMLConfig.NFeColdConnectionID = 0;
            }

            _job.XMLConfig.SendImmediatelyToERP = chkSendImmediatelyToErp.Checked;
            _job.XMLConfig.SendImmediatelyToCold = chkSendImmediatelyToCold.Checked;

            _job.UseErrorIntegration = chkGenerateErrorIntegration.Checked;
            _job.XMLConfig.ReplaceSemicolon = chkReplaceSemicolon.Checked;
            _job.XMLConfig.SendConfirmationToColdByERP = chkNoteConfirmationERP.Checked;
            _job.IgnoreAccessKeyChanges = chkIgnoreAccessKeyChanges.Checked;

            _job.DFeConsultNotReceivedDocuments = chkDFeConsultNotReceivedDocuments.Checked;
            _job.XMLConfig.DFeConsultIntegrateDocumentsOnly = chkDFeConsultIntegrateDocumentsOnly.Checked;
            // Stored as false whatever the checkbox shows; DoOperation keeps that checkbox
            // disabled in every branch.
            _job.XMLConfig.AutomaticXMLDownload = false;
            _job.XMLConfig.AmbientKind = (int)Convert.ToInt16(cmbAmbientKind.Value);

            _job.XMLConfig.BlockDocumentsDuplicate = chxBlockDocumentsDuplicate.Checked;

            _job.XMLConfig.DontBlockSimultaneousEvent = chkDontBlockSimultaneousEvent.Checked;

            _job.UtilizeManualDfe = chkUtilizeManualDfe.Checked;

            // The auth-date option also stores FirstNSU, with the date itself carried in
            // AuthDateDFeConsult. If no radio is checked, the previous kind is kept.
            if (rdbFirstNSU.Checked)
            {
                _job.DFeConsultKind = DFeConsult.DFeConsultKindEnum.FirstNSU;
            }
            else if (rdbLastNSU.Checked)
            {
                _job.DFeConsultKind = DFeConsult.DFeConsultKindEnum.LastNSU;
            }
            else if (rdbAuthDate.Checked)
            {
                _job.DFeConsultKind = DFeConsult.DFeConsultKindEnum.FirstNSU;
            }

            _job.AuthDateDFeConsult = Convert.ToDateTime(dateAuth.Value);
            _job.DFeConsultNotReceivedDocuments = chkDFeConsultNotReceivedDocuments.Checked;
            // Values of 0 or below are stored as 0, e.g. -1 becomes 0.
            _job.UFDestConsult = Convert.ToInt16(cmbUf.Value) <= 0 ? 0 : Convert.ToInt16(cmbUf.Value);
            // Precedence is exclusive email, then shared email, then an existing input connection.
            // Choosing either email account drops the input connection. When nothing is set, both
            // account ids become 0.
            if (emailExclusive != null)
            {
                _job.XMLConfig.EmailAccount = emailExclusive.Id;
                _job.InputConnection = null;
            }
            else if (emailShared != null)
            {
                _job.XMLConfig.SharedEmailAccountId = emailShared.Id;
                _job.InputConnection = null;
            }
            else if (_job.InputConnection != null)
            {
                _job.XMLConfig.EmailAccount = 0;
                _job.XMLConfig.SharedEmailAccountId = 0;
            }
            else
            {
                _job.XMLConfig.EmailAccount = 0;
                _job.XMLConfig.SharedEmailAccountId = 0;
                _job.InputConnection = null;
            }
            // The confirmation directory is kept only while the ERP confirmation option is enabled
            // and checked; otherwise it is stored as empty.
            if (chkNoteConfirmationERP.Enabled && chkNoteConfirmationERP.Checked)
            {
                _job.XMLConfig.ConfirmationERPDirectory = txtConfirmationErpDirectory.Text;
            }
            else
            {
                _job.XMLConfig.ConfirmationERPDirectory = string.Empty;
            }

            FillFormularyValues();

            // An empty or DBNull selection maps to JobEncodeType.None, while the compress type
            // below defaults to Unicode instead.
            if (cmbEncodeType.Value != null && cmbEncodeType.Value != DBNull.Value)
            {
                int encodeSelectedValue = Convert.ToInt32(cmbEncodeType.Value);
                _job.EncodeType = (JobEncodeType)encodeSelectedValue;
            }
            else
            {
                _job.EncodeType = JobEncodeType.None;
            }

            // Somente em Compress deve ser gravada informação no campo EncodeCompress, caso contrário grava o padrão.
            if (cmbEncodeCompactType.Value != null && cmbEncodeCompactType.Value != DBNull.Value)
            {
                int valueEncodeCompactType = Convert.ToInt32(cmbEncodeCompactType.Value);

                _job.EncodeCompressType = (JobEncodeType)valueEncodeCompactType;

            }
            else
            {
                _job.EncodeCompressType = JobEncodeType.Unicode;
            }

            _job.FileSize = Convert.ToInt32(txtFileSizeEvents.Value);
            _job.lotSize = Convert.ToInt32(txtLotSizeEvents.Value);
            _job.TimeOutEvents = Convert.ToInt32(txtTimeoutEvents.Value);
            _job.JobKey = Convert.ToString(txtJobKey.Value);
            _job.JobKeyEntry = Convert.ToString(txtJobKeyEntry.Value);
            _job.CertificatesAlertsEmails = txtCertificatesDests.Text;
            _job.ProcessEvents = chkProcessEvents.Checked;
            _job.XMLConfig.ValidateReceivedDocuments = chkValidateDocuments.Checked;
            _job.XMLConfig.IntegrateCancelEventAsProcCanc = chkIntegrateEventCanc.Checked;
            _job.IntegrateOnlyOldCstats = chkIntegrateOnlyOldCstats.Checked;
            _job.DontIntegrateEventsCstats = chkDontIntegrateEventsCstats.Checked;
            _job.AutomaticKnowledgeForNegatives = chkAutomaticKnowledgeForNegatives.Checked;
            _job.IntegrateWithTORRELIOConnect = chkTORRELIOConnectIntegrate.Checked;
            _job.IntegrateManifestResend = chkIntegrateManifestResend.Checked;
            _job.XMLConfig.ProcNFeDistDFeLayout = chkProcNFeDistDFeLayout.Checked;
            _job.XMLConfig.DontIntegrateVTotTrib = chkDontIntegrateVTotTrib.Checked;
            _job.XMLConfig.DontIntegrateNFCI = chkDontIntegrateNCFI.Checked;
            _job.XMLConfig.DontIntegrateIndIntermed = chkDontIntegrateIndIntermed.Checked;
            _job.XMLConfig.DontIntegrateNT2015003 = chkDontIntegrateNT2015003.Checked;
            _job.XMLConfig.ReturnNItemOnTxtLayout = chkReturnNItemOnTxtLayout.Checked;
            _job.XMLConfig.BlockOperationConfirmEvent = chkBlockOperationConfirmEvent.Checked;
            _job.XMLConfig.IgnoreCstat217 = chkIgnoreCstat217.Checked;
            _job.XMLConfig.IgnoreDigestValueValidation = chkIgnoreDigestValueValidation.Checked;
            _job.XMLConfig.DontValidateDocumentOnSefaz = chkDontValidateDocumentOnSefaz.Checked;
            _job.XMLConfig.UseAuditorNFe = chkUseAuditorNFe.Checked;
            _job.XMLConfig.UseDocTransferAuditorNFe = chkUseDocTransferAuditorNFe.Checked;
            _job.XMLConfig.WSAuditorReceipt = txtWSAuditorReceipt.Text;
            _job.XMLConfig.AuditorUser = txtAuditorEmail.Text;
            _job.XMLConfig.AuditorPassword = txtAuditorPassword.Text;
            _job.XMLConfig.ProcessForbiddenDocuments = chkProcessForbiddenDocuments.Checked;
            _job.XMLConfig.ValidateContent = chkValidateContent.Checked;
            _job.XMLConfig.PrintEntryDocuments = chkPrintEntryDocuments.Checked;
            _job.XMLConfig.IgnoreMedicalData = chkIgnoreMedicalTrailData.Checked;
            _job.XMLConfig.DontIntegrateTransferDocuments = chkDontIntegrateTransferDocuments.Checked;
            _job.XMLConfig.DontInsertColdTransferDocuments = chkDontInsertColdTransferDocuments.Checked;
            _job.XMLConfig.DFeForDocumentsReceivedByEmail = chxDFeForDocumentsReceivedByEmail.Checked;
            // An empty value stores 0; otherwise the value is converted to an integer.
            _job.XMLConfig.InfAdicPrintBreaker = String.IsNullOrEmpty(this.txtInfAdicPrintBreaker.Value.ToString()) ? 0 : Convert.ToInt32(txtInfAdicPrintBreaker.Value);
            _job.XMLConfig.InfAdicPrintBreakerLandscape = String.IsNullOrEmpty(this.txtInfAdicPrintBreakerLandscape.Value.ToString()) ? 0 : Convert.ToInt32(txtInfAdicPrintBreakerLandscape.Value);

            _job.XMLConfig.UseAutomaticNegativeManifestation = cbNegativeManifestation.Checked;
            _job.XMLConfig.DoNotGenerateNegativeManifestationForRefundDocument = cbDoNotGenerateNegativeManifestationForRefundDocument.Checked;
            _job.XMLConfig.UseCFOPCombinationForNegativeManifestation = cbUseCFOPCombinationForNegativeManifestation.Checked;

            int internalInterval;
            int interval;
            int days;
            int interstateInterval;
            int zoneIncentiveInterval;

            // TryParse leaves 0 in the variable when the text does not parse, so an unparsable
            // control value is stored as 0.
            int.TryParse(nuInternal.Value.ToString(), out internalInterval);
            int.TryParse(nuInterval.Value.ToString(), out interval);
            int.TryParse(nuDays.Value.ToString(), out days);
            int.TryParse(nuInterestadual.Value.ToString(), out interstateInterval);
            int.TryParse(nuZonaIncentivo.Value.ToString(), out zoneIncentiveInterval);

            _job.XMLConfig.NegativeManifestationInternalInterval = internalInterval;
            _job.XMLConfig.NegativeManifestationInterval = interval;
            _job.XMLConfig.NegativeManifestationDays = days;
            _job.XMLConfig.NegativeManifestationInterstateInterval = interstateInterval;
            _job.XMLConfig.NegativeManifestationZoneIncentiveInterval = zoneIncentiveInterval;
            _job.XMLConfig.IncentiveZoneCnpjList = listCnpjZone;

            _job.PjlHeaderData = txtPJLHeader.Text;
            _job.pjlFooterData = txtPJLFooter.Text;

            // CFOP combinations are assigned only when that option is checked; otherwise _job
            // keeps whatever combinations it already held.
            if (cbUseCFOPCombinationForNegativeManifestation.Checked)
            {
                _job.XMLConfig.CFOPCombinations = _cfopCombinations;
            }

            _job.XMLConfig.TORRELIOSpaceDataAnalysis = this.chkAnaliseDeDados.Checked;
            _job.XMLConfig.TORRELIOSpaceFinancialReconciliation = this.chkConciliacaoFinanceira.Checked;

            // A Power BI config is built from the client id and secret, then replaced by null when
            // both fields are empty. If only one is filled, the partial config is kept.
            var powerBiConfig = new Services.Business.PowerBI.PowerBIConfig(txtClientId.Text, txtClientSecret.Text);
            _job.PowerBIConfig = powerBiConfig;

            if (String.IsNullOrEmpty(txtClientId.Text) && String.IsNullOrEmpty(txtClientSecret.Text))
            {
                _job.PowerBIConfig = null;
            }

            // These run last, after every control value has been copied into _job.
            VerifyColdNFe();
            DisplayValue();
        }
        #endregion
        #endregion
    }
}

/*
 * Copies a job value object into the dialog's controls when the Job property is assigned, and
 * supplies helpers that fill the nomenclature table, load Cold document layouts into the DANFE
 * combo boxes, build tree nodes for Cold connections, and show stored formulary choices. The
 * setter raises the setting flag, writes every tab from _job and its XMLConfig, and calls lookup
 * services for email accounts, certificates, dynamic fields, forms connections and printers. It
 * then clears the flag and calls DoOperation. Cold connections are fetched once in the setter: all
 * of them become tree nodes, but only the NFE entry fills the combos, and DisplayValue then
 * selects the saved formularies. DisplayValue and DisplayNewValue save and restore the flag so
 * they can run inside or outside the setter.
 */
using JalvaTec.eForms.Services.Business.Job;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Interfaces;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Account;
using JalvaTec.eForms.VO.DynamicField;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        /// <summary>
        /// The getter returns the same object the setter stored. Changes the setter makes to it,
        /// such as clearing CertName or fetching DynamicFieldLandscape, are visible to whoever
        /// holds the job.
        /// </summary>
        public TorrelioEntryNFeJobVO Job
        {
            get => _job;
            set
            {
                // The flag stays true while every control below is written. It is cleared only at
                // the end, just before DoOperation.
                setting = true;
                _job = value;
                // These keep the certificate, CNPJ list and UF as they were when the job was
                // loaded. The CNPJ list is copied into a new List, so later changes to
                // XMLConfig.CnpjList do not change this snapshot.
                _oldCertiticate = _job.CertName;
                _oldDfeCnpjList = new List<string>(_job.XMLConfig.CnpjList);
                _oldUFDestConsult = _job.UFDestConsult;

                /*Configuração Geral*/
                txtId.Value = _job.id == -1 ? string.Empty : _job.id.ToString();
                txtName.Value = _job.jobName;

                // The format is selected by Id, but only when its Name is present in the combo's
                // list. Otherwise the combo keeps its current value.
                if (_job.ExportFileFormat != null && cmbNomenclature.IsItemInList(_job.ExportFileFormat.Name))
                {
                    cmbNomenclature.Value = _job.ExportFileFormat.Id;
                }

                X509Certificate2 certif = null;

                // Any exception from the certificate lookup is swallowed, so a failed lookup
                // leaves certif null, the same as an empty CertName.
                try
                {
                    if (!string.IsNullOrEmpty(_job.CertName))
                    {
                        certif = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(_job.CertName, false);
                    }
                }
                catch (Exception)
                {
                }

                if (certif != null)
                {
                    // The dialog keeps only the CNPJ and original name read from the certificate,
                    // not the certificate object itself.
                    _certificate = new TORRELIO.Certificado.Sdk.Consulta.Dto.CertificadoSdk
                    {
                        Cnpj = SecurityHelper.GetCnpjCertificate(certif),
                        Nome = SecurityHelper.GetCertificateOriginalName(certif)
                    };

                    txtCertificateName.Text = _certificate.Nome;
                }
                else
                {
                    // When the certificate cannot be resolved, CertName is cleared on the job
                    // object itself, not only in the UI.
                    _job.CertName = null;
                }

                cmbAmbientKind.Value = _job.XMLConfig.AmbientKind;

                txtInfAdicPrintBreaker.Value = _job.XMLConfig.InfAdicPrintBreaker;
                txtInfAdicPrintBreakerLandscape.Value = _job.XMLConfig.InfAdicPrintBreakerLandscape;

                if (_job.Logo != null)
                {
                    txtLogoName.Text = _job.Logo.Name;
                }

                // With no InputConnection, email accounts are tried in order: the exclusive
                // account first, then the shared account, and the box is left empty when both ids
                // are 0 or less. _currentConnectionId is 0 in all three cases.
                if (_job.InputConnection == null)
                {
                    _currentConnectionId = 0;
                    // A positive id is assumed to resolve to an account, since .Email is read from
                    // the result with no null check.
                    if (_job.XMLConfig.EmailAccount > 0)
                    {
                        emailExclusive = _emailService.FindEmailAccountById(_job.XMLConfig.EmailAccount);
                        txtInputConn.Value = emailExclusive.Email;
                        rbEmailExclusive.Checked = true;
                    }
                    else if (_job.XMLConfig.SharedEmailAccountId > 0)
                    {
                        emailShared = _emailService.FindEmailAccountById(_job.XMLConfig.SharedEmailAccountId);
                        txtInputConn.Value = emailShared.Email;
                        rbEmailShared.Checked = true;
                    }
                    else 
                    {
                        txtInputConn.Value = string.Empty;
                    }
                }
                else if (_job.InputConnection.kind == 2)
                {
                    rbFile.Checked = false;
                    rbDatabase.Checked = true;

                    _currentConnectionId = _job.InputConnection.id;
                    txtInputConn.Value = _job.InputConnection.name;
                }
                else
                {
                    _currentConnectionId = _job.InputConnection.id;

                    txtInputConn.Value = _job.InputConnection.name;
                }

                // With no ERP files connection, the box is empty and the stored id is 0.
                txtInputEventsConn.Value = _job.InputConnectionToERPFiles == null ? string.Empty : _job.InputConnectionToERPFiles.name;
                _currentEventConnectionId = _job.InputConnectionToERPFiles == null ? 0 : _job.InputConnectionToERPFiles.id;

                txtSVCANNFeConnection.Value = _job.SVCANNFeConnection == null ? string.Empty : _job.SVCANNFeConnection.name;
                txtSVCRSNFeConnection.Value = _job.SVCRSNFeConnection == null ? string.Empty : _job.SVCRSNFeConnection.name;

                if (_job.FileIntegration != null)
                {
                    txtDll.Text = _job.FileIntegration;
                }

                // This tests the box's text, not the job. When FileIntegration is null, txtDll
                // keeps whatever text it already had, and that text decides whether the
                // integration controls are disabled. They are never re-enabled here.
                if (string.IsNullOrEmpty(txtDll.Text))
                {
                    txtIntegration.Enabled = false;
                    btnFindIntegration.Enabled = false;
                }

                if (_job.Integration != null)
                {
                    txtIntegration.Text = _job.Integration.Name;
                }

                txtConfirmationErpDirectory.Text = _job.XMLConfig.ConfirmationERPDirectory;
                chkSendImmediatelyToErp.Checked = _job.XMLConfig.SendImmediatelyToERP;
                chkSendImmediatelyToCold.Checked = _job.XMLConfig.SendImmediatelyToCold;
                chkGenerateErrorIntegration.Checked = _job.UseErrorIntegration;
                chkNoteConfirmationERP.Checked = _job.XMLConfig.SendConfirmationToColdByERP;
                chkReplaceSemicolon.Checked = _job.XMLConfig.ReplaceSemicolon;
                // The Job getter returns _job, so this reads the same object as the neighbouring
                // lines.
                chkProcessEvents.Checked = Job.ProcessEvents;
                chkValidateDocuments.Checked = _job.XMLConfig.ValidateReceivedDocuments;
                chkIntegrateEventCanc.Checked = _job.XMLConfig.IntegrateCancelEventAsProcCanc;
                chkDontIntegrateVTotTrib.Checked = _job.XMLConfig.DontIntegrateVTotTrib;
                chkDontIntegrateNCFI.Checked = _job.XMLConfig.DontIntegrateNFCI;
                chkDontIntegrateIndIntermed.Checked = _job.XMLConfig.DontIntegrateIndIntermed;
                chkDontIntegrateNT2015003.Checked = _job.XMLConfig.DontIntegrateNT2015003;
                chkReturnNItemOnTxtLayout.Checked = _job.XMLConfig.ReturnNItemOnTxtLayout;
                chkBlockOperationConfirmEvent.Checked = _job.XMLConfig.BlockOperationConfirmEvent;
                chkIgnoreCstat217.Checked = _job.XMLConfig.IgnoreCstat217;
                chkIgnoreDigestValueValidation.Checked = _job.XMLConfig.IgnoreDigestValueValidation;
                chkDontValidateDocumentOnSefaz.Checked = _job.XMLConfig.DontValidateDocumentOnSefaz;
                chkValidateContent.Checked = _job.XMLConfig.ValidateContent;
                chkDontIntegrateTransferDocuments.Checked = _job.XMLConfig.DontIntegrateTransferDocuments;
                chkDontInsertColdTransferDocuments.Checked = _job.XMLConfig.DontInsertColdTransferDocuments;
                chxBlockDocumentsDuplicate.Checked = _job.XMLConfig.BlockDocumentsDuplicate;
                chkDontBlockSimultaneousEvent.Checked = _job.XMLConfig.DontBlockSimultaneousEvent;
                chkIgnoreMedicalTrailData.Checked = _job.XMLConfig.IgnoreMedicalData;

                //Manifestação
                chkUtilizeManualDfe.Checked = _job.UtilizeManualDfe;
                chxDFeForDocumentsReceivedByEmail.Checked = _job.XMLConfig.DFeForDocumentsReceivedByEmail;
                chkAnaliseDeDados.Checked = _job.XMLConfig.TORRELIOSpaceDataAnalysis;
                chkConciliacaoFinanceira.Checked = _job.XMLConfig.TORRELIOSpaceFinancialReconciliation;

                // Connections are keyed by name. Every entry becomes a tree node, but the combo
                // boxes are bound only for the NFE key, and DisplayValue runs only after that
                // binding.
                _coldConnectionlist = GetColdConnections();

                if (_coldConnectionlist.Count > 0)
                {
                    LoadNodeSubTree(_coldConnectionlist);

                    if (_coldConnectionlist.ContainsKey(NFE))
                    {
                        BindComboBox(_coldConnectionlist[NFE]);
                        DisplayValue();
                    }
                }

                txtCertificatesDests.Text = _job.CertificatesAlertsEmails;

                // The three child controls receive the same job instance, not a copy.
                _cnpjControl.SetJob(_job);
                _cnpjBlockedControl.SetJob(_job);
                _eventControl.SetJob(_job);

                // The events panel is enabled only when a notification account id is set. Nothing
                // here disables it for a job that has none.
                if (Job.XMLConfig.EventsNotificationsEmailAccountId > 0)
                {
                    txtEmailRemetente.Text = _emailService.FindEmailAccountById(Job.XMLConfig.EventsNotificationsEmailAccountId).Email;
                    eventPanel.Enabled = true;
                }

                // A lot size of -1 is shown as 1; for example, a new job with lotSize -1 displays
                // 1.
                txtLotSizeEvents.Value = _job.lotSize == -1 ? 1 : _job.lotSize;
                txtFileSizeEvents.Value = _job.FileSize;
                txtTimeoutEvents.Value = _job.TimeOutEvents;

                txtJobKey.Text = _job.JobKey;

                // The null-conditional calls skip either formulary control when it is not present.
                _centralFormularyControl?.Set(_job.XMLConfig);
                _formularyControl?.Set(_job.XMLConfig);

                txtJobKeyEntry.Text = _job.JobKeyEntry;
                chkIgnoreAccessKeyChanges.Checked = _job.IgnoreAccessKeyChanges;
                chkDFeConsultNotReceivedDocuments.Checked = _job.DFeConsultNotReceivedDocuments;
                chkDFeConsultIntegrateDocumentsOnly.Checked = _job.XMLConfig.DFeConsultIntegrateDocumentsOnly;
                // Any UF of 0 or less is shown as 0.
                cmbUf.Value = _job.UFDestConsult <= 0 ? 0 : _job.UFDestConsult;

                chkIntegrateOnlyOldCstats.Checked = _job.IntegrateOnlyOldCstats;
                chkDontIntegrateEventsCstats.Checked = _job.DontIntegrateEventsCstats;
                chkAutomaticKnowledgeForNegatives.Checked = _job.AutomaticKnowledgeForNegatives;
                chkTORRELIOConnectIntegrate.Checked = _job.IntegrateWithTORRELIOConnect;
                chkIntegrateManifestResend.Checked = _job.IntegrateManifestResend;
                chkProcNFeDistDFeLayout.Checked = _job.XMLConfig.ProcNFeDistDFeLayout;
                chkUseAuditorNFe.Checked = _job.XMLConfig.UseAuditorNFe;
                chkUseDocTransferAuditorNFe.Checked = _job.XMLConfig.UseDocTransferAuditorNFe;
                txtWSAuditorReceipt.Text = _job.XMLConfig.WSAuditorReceipt;
                txtAuditorEmail.Text = _job.XMLConfig.AuditorUser;
                txtAuditorPassword.Text = _job.XMLConfig.AuditorPassword;
                chkProcessForbiddenDocuments.Checked = _job.XMLConfig.ProcessForbiddenDocuments;

                // The first row is an all-null object[2], which gives the combo a blank entry that
                // matches a null Value. Rows 1 to 3 follow.
                dtEncodeType.Rows.Clear();
                dtEncodeType.Rows.Add(new object[2]);
                dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });

                // The compressed encoding table offers only Unicode (3) and UTF-8 (1), with no
                // blank row.
                dtEncodeCompactType.Rows.Clear();
                dtEncodeCompactType.Rows.Add(new object[] { "3", "Unicode" });
                dtEncodeCompactType.Rows.Add(new object[] { "1", "UTF-8" });

                // Default maps to the blank row (null), UTF8 to 1, None to 2 (the row labelled
                // Default) and Unicode to 3. Any other value leaves the combo unchanged.
                switch (_job.EncodeType)
                {
                    case JobEncodeType.Default:
                        cmbEncodeType.Value = null;
                        break;
                    case JobEncodeType.UTF8:
                        cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.None:
                        cmbEncodeType.Value = 2;
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeType.Value = 3;
                        break;
                }

                // Only UTF8 and Unicode are mapped. For any other value, cmbEncodeCompactType
                // keeps its previous selection.
                switch (_job.EncodeCompressType)
                {
                    case JobEncodeType.UTF8:
                        cmbEncodeCompactType.Value = 1;
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeCompactType.Value = 3;
                        break;
                }

                // LastNSU checks rdbLastNSU, while ConsultByAuthDate and FirstNSU both check
                // rdbFirstNSU. Other values leave the radios as they were.
                switch (_job.DFeConsultKind)
                {
                    case JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.ConsultByAuthDate:
                        rdbFirstNSU.Checked = true;
                        break;
                    case JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.LastNSU:
                        rdbLastNSU.Checked = true;
                        break;
                    case JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.FirstNSU:
                        rdbFirstNSU.Checked = true;
                        break;
                }

                // The stored date is clamped into the picker's range before assignment. For
                // example, a value earlier than MinDate, such as default(DateTime), is shown as
                // MinDate.
                if (_job.AuthDateDFeConsult > this.dateAuth.MaxDate)
                {
                    dateAuth.Value = this.dateAuth.MaxDate;
                }
                else if (_job.AuthDateDFeConsult < this.dateAuth.MinDate)
                {
                    dateAuth.Value = this.dateAuth.MinDate;
                }
                else
                {
                    dateAuth.Value = _job.AuthDateDFeConsult;
                }

                cbNegativeManifestation.Checked = _job.XMLConfig.UseAutomaticNegativeManifestation;
                cbDoNotGenerateNegativeManifestationForRefundDocument.Checked = _job.XMLConfig.DoNotGenerateNegativeManifestationForRefundDocument;
                cbUseCFOPCombinationForNegativeManifestation.Checked = _job.XMLConfig.UseCFOPCombinationForNegativeManifestation;
                nuInternal.Value = _job.XMLConfig.NegativeManifestationInternalInterval;
                nuInterval.Value = _job.XMLConfig.NegativeManifestationInterval;
                nuDays.Value = _job.XMLConfig.NegativeManifestationDays;
                nuInterestadual.Value = _job.XMLConfig.NegativeManifestationInterstateInterval;
                nuZonaIncentivo.Value = _job.XMLConfig.NegativeManifestationZoneIncentiveInterval;
                // listCnpjZone refers to the job's own list, not a copy, so changes made through
                // it reach XMLConfig directly.
                listCnpjZone = _job.XMLConfig.IncentiveZoneCnpjList;

                // The grid is cleared first so that reloading a job does not duplicate the CNPJ
                // rows.
                grCnpjZona.Rows.Clear();

                foreach (var cnpj in _job.XMLConfig.IncentiveZoneCnpjList)
                {
                    grCnpjZona.Rows.Add(new object[] { cnpj });
                }

                // The ids are passed even when they are 0. A null result from either lookup leaves
                // its box empty.
                var b2BEmail = _emailService.FindEmailAccountById(_job.B2BEmailAccountId);
                var b2BBodySubject = _emailService.FindBodySubjectById(_job.B2BBodySubjectId);

                txtB2BEmail.Text = b2BEmail != null ? b2BEmail.Email : string.Empty;
                txtB2BBodySubject.Text = b2BBodySubject != null ? b2BBodySubject.Name : string.Empty;

                RefreshEventGrid(_job.EventConnections);

                /*TXT Dinâmico*/
                txtDynDefinition.Text = _job.DynamicField.Name;

                // The landscape definition is looked up only when XMLConfig holds a positive id
                // and the job has no object yet. The fetched object is then stored on the job, so
                // the next load reuses it.
                if (_job.XMLConfig.DynamicFieldLandscapeId > 0)
                {
                    if (_job.DynamicFieldLandscape != null)
                    {
                        txtDynDefinitionLandscape.Text = _job.DynamicFieldLandscape.Name;
                    }
                    else
                    {
                        _job.DynamicFieldLandscape = _dynamicFieldsService.FindDynamicFieldByCode(_job.DynamicFieldLandscapeId);
                        txtDynDefinitionLandscape.Text = _job.DynamicFieldLandscape.Name;
                    }
                }

                // An id of 0 gives an empty VO instead of a lookup, so the next line can read name
                // without a null check.
                var form = _job.XMLConfig.FormsConnectionId == 0 ? new FormConnectionVO() : _outputConnectionService.FindFormsByCode(_job.XMLConfig.FormsConnectionId);
                txtFormsConnection.Text = form.name;

                // The printer uses the same pattern: an id of 0 gives an empty PrinterVO,
                // otherwise it is fetched with an empty string as the second argument.
                var printer = _job.XMLConfig.PrinterId == 0 ? new JalvaTec.eForms.VO.Printer.PrinterVO() : _servicePrinter.GetPrinter(_job.XMLConfig.PrinterId, string.Empty);
                txtPrinter.Text = printer.name;

                chkPrintEntryDocuments.Checked = _job.XMLConfig.PrintEntryDocuments;

                txtPJLHeader.Text = _job.PjlHeaderData;
                txtPJLFooter.Text = _job.pjlFooterData;

                txtRawData.Text = _job.XMLConfig.RawData;

                // The field shares the job's CFOP list. ReloadCFOPGrid runs after the assignment
                // so that the grid shows this job's combinations.
                _cfopCombinations = _job.XMLConfig.CFOPCombinations;

                ReloadCFOPGrid();
                
                if (_job.PowerBIConfig != null)
                {
                    txtClientId.Text = _job.PowerBIConfig.ClientId;
                    txtClientSecret.Text = _job.PowerBIConfig.ClientSecret;
                }

                // The flag is cleared before DoOperation, so DoOperation runs with setting false.
                setting = false;

                DoOperation();
            }
        }

        /// <summary>
        /// Adds a leading row with id 0 and an empty name, then one row per export format from the
        /// service. Rows are appended without clearing, so each call adds the whole set again.
        /// </summary>
        private void GetNomenclatureConfig()
        {
            dtNomenclature.Rows.Add(new object[] { 0, string.Empty });
            _exportFileFormatList =  _exportFileFormatService.GetAll();
            foreach (var file in _exportFileFormatList)
            {
                dtNomenclature.Rows.Add(new object[] { file.Id, file.Name });
            }
        }

        /// <summary>
        /// Clears the three DANFE combos and the formulary control, then refills all four with the
        /// layout names of the given Cold connection. A null connection leaves them untouched.
        /// </summary>
        private void BindComboBox(ColdConnectionVO coldConn)
        {
            try
            {
                if (coldConn != null)
                {
                    cbDanfe1.Items.Clear();
                    cbDanfe2.Items.Clear();
                    cbDanfeCCe.Items.Clear();
                    _formularyControl.Clear();

                    // ConnectionData is assigned before RetrieveDocumentLayoutList so that the
                    // layouts come from this connection.
                    _coldService.ConnectionData = coldConn;
                    foreach (var doc in _coldService.RetrieveDocumentLayoutList(false))
                    {
                        cbDanfe1.Items.Add(doc.Name);
                        cbDanfe2.Items.Add(doc.Name);
                        cbDanfeCCe.Items.Add(doc.Name);
                        _formularyControl.Add(doc.Name);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a BusinessException carrying the connection's name,
                // id and the original message. coldConn is non-null here, because the null case
                // never enters the work that can throw.
                throw new BusinessException("Não foi possível obter a lista de documentos da conexão Cold. \nVerificar conexão Cold: " + coldConn.name + " ID: " + coldConn.id + "\n" + e.Message);
            }
        }

        /// <summary>
        /// Works like DisplayValue, but first reads the current selection back into XMLConfig from
        /// the central or local formulary control. Nothing happens when XMLConfig is null or
        /// Formulary1 is empty.
        /// </summary>
        public void DisplayNewValue()
        {
            if (_job.XMLConfig != null)
            {
                if (!string.IsNullOrEmpty(_job.XMLConfig.Formulary1))
                {
                    var previousSetting = false;

                    // In the central branch, previousSetting keeps its initial false and no
                    // controls are written, so the final restore sets setting to false whatever it
                    // was before.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        _job.XMLConfig = _centralFormularyControl.Get(_job.XMLConfig);
                    }
                    else if (_job.XMLConfig.NFeColdConnectionID > 0)
                    {
                        // XMLConfig is replaced with the control's result before the combos are
                        // set, so the combos show the values the control returned.
                        _job.XMLConfig = _formularyControl.Get(_job.XMLConfig);

                        previousSetting = setting;

                        setting = true;

                        cbDanfe1.SelectedItem = _job.XMLConfig.Formulary1;
                        txtQtdDanfe1.Value = _job.XMLConfig.QtyItemsFormulary1;
                        if (!string.IsNullOrEmpty(_job.XMLConfig.Formulary2))
                        {
                            cbDanfe2.SelectedItem = _job.XMLConfig.Formulary2;
                            txtQtdDanfe2.Value = _job.XMLConfig.QtyItemsFormulary2;
                        }

                        if (!string.IsNullOrEmpty(_job.XMLConfig.FormularyCCe))
                        {
                            cbDanfeCCe.SelectedItem = _job.XMLConfig.FormularyCCe;
                        }
                    }
                    else
                    {
                        previousSetting = setting;
                        setting = true;
                        // In the manual branch, the text and quantity boxes are filled only when
                        // they are empty or zero, so values already typed are kept. For example, a
                        // txtQtdDanfe3 of 4 stays 4 even if QtyItemsFormulary1 is 2.
                        if (string.IsNullOrEmpty(txtDanfe1.Text))
                        {
                            txtDanfe1.Text = _job.XMLConfig.Formulary1;
                        }
                        if (txtQtdDanfe3.Value == null || Convert.ToInt32(txtQtdDanfe3.Value) == 0)
                        {
                            txtQtdDanfe3.Value = _job.XMLConfig.QtyItemsFormulary1;
                        }

                        if (!string.IsNullOrEmpty(_job.XMLConfig.Formulary2))
                        {
                            if (string.IsNullOrEmpty(txtDanfe2.Text))
                            {
                                txtDanfe2.Text = _job.XMLConfig.Formulary2;
                            }
                            if (txtQtdDanfe4.Value == null || Convert.ToInt32(txtQtdDanfe4.Value) == 0)
                            {
                                txtQtdDanfe4.Value = _job.XMLConfig.QtyItemsFormulary2;
                            }
                        }
                    }

                    setting = previousSetting;
                }
            }
        }

        /// <summary>
        /// Selects the saved formularies in the controls without reading anything back. A positive
        /// NFeColdConnectionID writes the combos; otherwise the text boxes are filled only where
        /// they are still empty.
        /// </summary>
        public void DisplayValue()
        {
            if (_job.XMLConfig != null)
            {
                if (!string.IsNullOrEmpty(_job.XMLConfig.Formulary1))
                {
                    var previousSetting = false;

                    if (_job.XMLConfig.NFeColdConnectionID > 0)
                    {
                        // When called from the Job setter, setting is already true, so it is
                        // restored to true and the setter still clears it at its end.
                        previousSetting = setting;

                        setting = true;

                        // Choosing SelectedItem by name relies on BindComboBox having already
                        // loaded the layout names into the combo.
                        cbDanfe1.SelectedItem = _job.XMLConfig.Formulary1;
                        txtQtdDanfe1.Value = _job.XMLConfig.QtyItemsFormulary1;
                        if (!string.IsNullOrEmpty(_job.XMLConfig.Formulary2))
                        {
                            cbDanfe2.SelectedItem = _job.XMLConfig.Formulary2;
                            txtQtdDanfe2.Value = _job.XMLConfig.QtyItemsFormulary2;
                        }

                        if (!string.IsNullOrEmpty(_job.XMLConfig.FormularyCCe))
                        {
                            cbDanfeCCe.SelectedItem = _job.XMLConfig.FormularyCCe;
                        }
                    }
                    else
                    {
                        previousSetting = setting;
                        setting = true;
                        if (string.IsNullOrEmpty(txtDanfe1.Text))
                        {
                            txtDanfe1.Text = _job.XMLConfig.Formulary1;
                        }
                        // A null or zero quantity is replaced by the job's value; any other number
                        // already in the box is kept.
                        if (txtQtdDanfe3.Value == null || Convert.ToInt32(txtQtdDanfe3.Value) == 0)
                        {
                            txtQtdDanfe3.Value = _job.XMLConfig.QtyItemsFormulary1;
                        }

                        if (!string.IsNullOrEmpty(_job.XMLConfig.Formulary2))
                        {
                            if (string.IsNullOrEmpty(txtDanfe2.Text))
                            {
                                txtDanfe2.Text = _job.XMLConfig.Formulary2;
                            }
                            if (txtQtdDanfe4.Value == null || Convert.ToInt32(txtQtdDanfe4.Value) == 0)
                            {
                                txtQtdDanfe4.Value = _job.XMLConfig.QtyItemsFormulary2;
                            }
                        }
                    }

                    setting = previousSetting;
                }
            }
        }

        /// <summary>
        /// Adds one tree node for each non-null connection, and disables formPanel when the
        /// dictionary itself is null. Nodes are appended without clearing the tree. When called
        /// from the setter, the dictionary cannot be null, because its Count was read first.
        /// </summary>
        private void LoadNodeSubTree(Dictionary<string, ColdConnectionVO> coldConnections)
        {
            if (coldConnections != null)
            {
                foreach (var coldConn in coldConnections.Keys)
                {
                    if (coldConnections[coldConn] != null)
                    {
                        // The node key joins the id with the runtime type name, for example id 5
                        // gives "5" followed by the type's full name. The node text is the
                        // connection name and DataKey holds the dictionary key.
                        var node = new Infragistics.Win.UltraWinTree.UltraTreeNode(coldConnections[coldConn].id.ToString() + coldConnections[coldConn].GetType().ToString(), coldConnections[coldConn].name) { DataKey = coldConn };
                        treeOutputConn.Nodes.Add(node);
                    }
                }
            }
            else
            {
                formPanel.Enabled = false;
            }
        }
    }
}

/*
 * Copies a job value object into the dialog's controls, reads back the grid of additional data
 * with checks, and builds the output-connection tree. The Job setter raises _setting, fills the
 * shared fields and controls, and clears the flag only after everything is loaded, just before
 * DoOperation runs. Controls for NFe-only settings are filled only when the job is a
 * TorrelioNfeJobVO, and the email, output-connection and certificate services turn stored ids and
 * names into display text. The setter also keeps snapshots of the certificate, the DFe CNPJ list
 * and the UF for later comparison. GetNomenclatureConfig fills the table that the nomenclature
 * combo selects from, FillDadosAdic writes the grid back into the job, and LoadNodeSubTree draws
 * the link hierarchy recursively.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Infragistics.Win.UltraWinTree;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Util;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog : Form
    {
        /// <summary>
        /// The getter returns the backing field. The setter needs a non-null job, because it reads
        /// _job.CertName at once, and it assumes the dialog's tables and combos are already bound.
        /// Ids and sizes of -1 are shown as blank or zero rather than as -1.
        /// </summary>
        public JalvaTec.eForms.VO.Job.TorrelioJobVO Job
        {
            get { return this._job; }
            set
            {
                // Raised before any control changes, so any code that checks _setting sees true
                // for the whole load. It is cleared only after the tree is rebuilt.
                this._setting = true;
                this._job = value;
                // Snapshot of the stored certificate name. If the certificate resolves further
                // down, it is replaced by the certificate's padded CNPJ.
                this._oldCertiticate = this._job.CertName;
                // An id of -1 is shown as an empty text box. For example, a job with id 42 shows
                // "42", while id -1 shows "".
                this.txtId.Value = this._job.id != -1 ? this._job.id.ToString() : string.Empty;
                this.txtName.Value = this._job.jobName;
                // A lot size of -1 is shown as 0, so the numeric editor never receives the -1
                // value.
                this.txtLotSize.Value = this._job.lotSize == -1 ? 0 : this._job.lotSize;
                
                // Everything from here to the matching brace applies only to TorrelioNfeJobVO
                // jobs. Other job types keep the designer defaults for these controls.
                if (this._job is TorrelioNfeJobVO)
                {
                    // The cast is safe inside this branch. The typed variable reaches the NFe-only
                    // properties, while _job is still used for members of the base job type.
                    TorrelioNfeJobVO job = (TorrelioNfeJobVO)this._job;
                    if (this._job.DynamicField != null)
                    {
                        this.txtDynDefinition.Text = this._job.DynamicField.Name;
                    }
                    if (this._job.DynamicFieldLandscape != null)
                    {
                        this.txtDynDefinitionLandscape.Text = this._job.DynamicFieldLandscape.Name;
                    }

                    // The B2B ids are taken here and resolved to display names further down
                    // through the email service.
                    int emailAccountId = job.B2BEmailAccountId;
                    int bodySubjectId = job.B2BBodySubjectId;
                    int cancBodySubjectId = job.B2BCancBodySubjectId;
                    int ticketBodySubjectId = job.B2BTicketBodySubjectId;
                    this.txtFileSize.Value = job.FileSize;
                    this.chkUseEPEC.Checked = job.UseEPEC;
                    // The EPEC sub-options are copied only when EPEC is enabled. Otherwise these
                    // three checkboxes keep whatever state they already had.
                    if (chkUseEPEC.Checked)
                    {
                        chkAutomateAlternativeDocumentGenEPEC.Checked = job.AutomateAlternativeContingencyDocumentsGenerationEPEC;
                        chkAutomateNullifyEPEC.Checked = job.AutomateNullifyEPEC;
                        chkReuseSerieNDocEPEC.Checked = job.ReuseSerieAndNDocEPEC;
                    }
                    // FSDA shows as checked for any contingency type other than none (0, as the job DAO stores it).
                    this.chkUseFSDA.Checked = job.ContingencyType != 0;
                    this.chkValidateDocuments.Checked = job.ValidateDocumentsBeforeSend;
                    this.chkValidateSchemasBeforeSend.Checked = job.ValidateSchemasDocumentsBeforeSend;
                    this.chkGenerateDateHour.Checked = job.GenerateDateHour;
                    this.chkDontModifyInfCpl.Checked = job.DontModifyInfCpl;
                    this.chkValidateUFBeforeSend.Checked = job.ValidateUFBeforeSend;
                    this.chkUseMedicalSummaryLine.Checked = job.UseMedicalSummaryLine;
                    this.chkIgnoreFirstMedicalLine.Checked = job.IgnoreFirstMedicalLine;
                    this.chkAgroupProductLots.Checked = job.AgroupProductLots;
                    // The combo gets the same ContingencyType value that decides the FSDA checkbox
                    // above, so the two stay consistent after loading.
                    this.cmbContingencyType.Value = job.ContingencyType;
                    this.chkIgnoreMedicalData.Checked = job.IgnoreMedicalData;
                    this.chkAgroupProductLots.Checked = job.AgroupProductLots;
                    this.chkAutomaticPrintForCancel.Checked = job.AutomaticPrintForCancel;
                    // This is inverted: the checkbox is checked when CreateAllProductsLine is
                    // false.
                    this.chkCreateProductLine.Checked = !job.CreateAllProductsLine;
                    this.txtEventsJobKey.Value = job.EventsJobKey;
                    this.txtLotSizeEvents.Value = job.LotSizeEvents;
                    this.txtFileSizeEvents.Value = job.FileSizeEvents;
                    this.txtTimeoutEvents.Value = job.TimeOutEvents;
                    this.chkIntegrateCancEventsAsCanc.Checked = job.IntegrateCancEventsAsCanc;
                    this.chkIntegrateOnlyOldCstats.Checked = job.IntegrateOnlyOldCstats;
                    this.chkDontIntegrateEventsCstats.Checked = job.DontIntegrateEventsCstats;
                    this.chkPrintCCe.Checked = job.PrintCCe;
                    this.chkDeliveryProhibited.Checked = job.DeliveryProhibited;
                    this.chkPrintPortal.Checked = job.PrintPortal;
                    this.chkFCP.Checked = job.AddFCPInfCpl;
                    this.chkReduceInfAdFiscoTag.Checked = job.ReduceInfAdFiscoTag;
                    this.chkIntegrateProc.Checked = job.IntegrateProc;
                    this.chkIntegrateProcEvt.Checked = job.IntegrateProcEvt;
                    this.chkRemoveSpecialAndAccentedCharacters.Checked = job.RemoveSpecialAndAccentedCharacters;
                    this.chkBlockSendWithoutPix.Checked = job.BlockSendWithoutPix;
                    this.chkBlockCanInuUntilEpecSync.Checked = job.BlockCanInuUntilEpecSync;
                    
                    this.chkUseSVC.Checked = job.UseSVC;

                    // Any SvcKind other than SVCRS, including unexpected values, selects the
                    // SVC-AN radio button.
                    if (job.SvcKind == SVCKindEnum.SVCRS)
                    {
                        this.rbSVCRSNFe.Checked = true;
                    }
                    else
                    {
                        this.rbSVCANNFe.Checked = true;
                    }
                    // A missing SVC connection leaves the name box empty instead of throwing.
                    this.txtSVC.Text = job.SVCConnection != null ? job.SVCConnection.name : string.Empty;
                    this.chkAutomateContingencyDocumentsGenerationSendSVC.Checked = job.AutomateContingencyDocumentsGenerationSendSVC;
                    this.chkAutomateNullifySVC.Checked = job.AutomateNullifySVC;
                    this.chkReuseSerieNDocSVC.Checked = job.ReuseSerieAndNDocSVC;
                    // Only a positive timeout is copied. Zero or a negative value leaves the
                    // editor at its current value.
                    if (job.SVCReturnTimeOut > 0)
                    {
                        this.txtSVCReceiveTimeout.Value = job.SVCReturnTimeOut;
                    }

                    this.chkAutomateCanInuCSV.Checked = job.AutomateCanInuSVC;
                    this.chkAutomateContingencyDocumentsGenerationReturnSVC.Checked = job.AutomateContingencyDocumentsGenerationReturnSVC;
                    this.chkAddDadosAdicToIntegrations.Checked = job.AddDadosAdicToIntegrations;
                    this.chkUseAuditorNFe.Checked = job.UseAuditorNFe;
                    this.txtWSAuditorReceipt.Text = job.WSAuditorReceipt;
                    this.txtAuditorEmail.Text = job.AuditorUser;
                    this.txtAuditorPassword.Text = job.AuditorPassword;
                    this.chkAuditorBlockDocumentWithInconsistencies.Checked = job.AuditorNFeBlockDocumentWithInconsistencies;
                    // Each radio button is compared with one enum value. If the option matches
                    // none of the three, all three are set unchecked.
                    this.rbWaitAuditor.Checked = job.AuditorNFeContingencyOption == AuditorContingencyOptionEnum.WaitAuditor;
                    this.rbAuditorRejectDocument.Checked = job.AuditorNFeContingencyOption == AuditorContingencyOptionEnum.AuditorRejectDocument;
                    this.rbIgnoreAuditor.Checked = job.AuditorNFeContingencyOption == AuditorContingencyOptionEnum.IgnoreAuditor;
                    this.chkCreateNewColdUser.Checked = job.CreateNewColdUserAutomatic;
                    this.chkGenerateConciliationPendingIntegration.Checked = job.GenerateEPECConciliationPendingIntegration;

                    this.cmbERPState.Value = job.ERPState;

                    this.txtReconsultInterval.Value = job.ReconsultInterval;
                    this.txtResendInterval.Value = job.ResendInterval;

                    this.chkFileEnvAsPrintBatch.Checked = job.FileEnvAsPrintBatch;
                    this.chkReplicateNfciToInfAdProd.Checked = job.ReplicateNfciToInfAdProd;
                    this.chkAddRastroToInfAdProd.Checked = job.AddRastroToInfAdProd;
                    this.txtInfAdicInfCplLineBreakerCharacters.Text = job.InfAdicInfCplLineBreakerCharacters;
                    this.txtInfAdicPrintBreaker.Value = job.InfAdicPrintBreaker;
                    this.txtInfAdicPrintBreakerLandscape.Value = job.InfAdicPrintBreakerLandscape;
                    this.txtDupPag1.Value = job.ItemsDuplicatePage1;
                    this.txtDupPag2.Value = job.ItemsDuplicatePage2;
                    this.txtDupLandscapePag1.Value = job.ItemsDuplicateLandscapePage1;
                    this.txtDupLandscapePag2.Value = job.ItemsDuplicateLandscapePage2;

                    this.chkChangeHourOnDhEmi.Checked = job.UpdateHourOnDhEmiForEpec;
                    this.chkAlwaysWaitReceptionTime.Checked = job.AlwaysWaitReceptionTime;
                    this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Checked = job.IntegrateSubWhenAuthorizeOrForbidContingency;
                    this.chkProcessB2BInContingency.Checked = job.ProcessB2BInContingency;
                    this.chkEnableSefazUnstableControl.Checked = job.EnableSefazUnstableControl;

                    this.chkUseDirectPrintConfigFromOutputConn.Checked = job.UseDirectPrintConfigFromOutputConn;

                    // As with the other timeouts, only a positive offline time overwrites the
                    // editor.
                    if (job.ConnectionOfflineTime > 0)
                    {
                        this.txtConnectionOfflineTime.Value = job.ConnectionOfflineTime;
                    }

                    // A separate list copy of the DFe CNPJs at load time, so later edits to
                    // job.DFeCNPJs do not change this snapshot. The List constructor throws if
                    // DFeCNPJs is null.
                    this._oldDfeCnpjList = new List<string>(job.DFeCNPJs);

                    // _oldUf is set only when the root link has an output connection and the
                    // lookup finds an NFe connection for its id. Otherwise it keeps its previous
                    // value.
                    if (this._job.TORRELIOLinkComponent != null && this._job.TORRELIOLinkComponent.OutputConnection != null)
                    {
                        NfeConnectionVO nfeConnection = this._outputConnectionService.FindNfeByCode(this._job.TORRELIOLinkComponent.OutputConnection.id);

                        if (nfeConnection != null)
                        {
                            this._oldUf = (short)nfeConnection.uf;
                        }
                    }

                    // The same loader is used for both lists; the flag is true for the CNPJ list
                    // and false for the CPF list.
                    this.LoadCNPJsCPFs(job.CNPJs, true);
                    this.LoadCNPJsCPFs(job.CPFs, false);
                    this.LoadCNPJsDFe(job.DFeCNPJs);

                    // Each id is looked up separately. A null result leaves the matching text box
                    // unchanged, so unknown or unset ids show nothing.
                    EmailAccountVO emailAccount = this._emailService.FindEmailAccountById(emailAccountId);
                    BodySubjectVO emailBodySubject = this._emailService.FindBodySubjectById(bodySubjectId);
                    BodySubjectVO cancBodySubject = this._emailService.FindBodySubjectById(cancBodySubjectId);
                    BodySubjectVO ticketBodySubject = this._emailService.FindBodySubjectById(ticketBodySubjectId);

                    if (emailAccount != null)
                    {
                        this.txtB2BEmail.Text = emailAccount.Email;
                    }

                    if (emailBodySubject != null)
                    {
                        this.txtB2BBodySubject.Text = emailBodySubject.Name;
                    }

                    if (cancBodySubject != null)
                    {
                        this.txtB2BCancBodySubject.Text = cancBodySubject.Name;
                    }

                    if (ticketBodySubject != null)
                    {
                        this.txtB2BBoletoBodySubject.Text = ticketBodySubject.Name;
                    }

                    if (job.ClearableFieldsCollection != null)
                    {
                        this.txtClearableFields.Text = job.ClearableFieldsCollection.Name;
                    }

                    if (job.FormatFieldsCollection != null)
                    {
                        this.txtFormatFields.Text = job.FormatFieldsCollection.Name;
                    }

                    this.chkHandleResentDocumentAsReprint.Checked = job.HandleResentDocumentAsReprint;
                    this.chkIntegrarReenvios.Checked = job.HandleResentDocumentAsStatusFinalIntegration;
                    this.chkSearchAutomaticallyB2BForCancel.Checked = job.SearchAutomaticallyB2BForCancel;
                    this.chkSearchAutomaticallyB2BForCCe.Checked = job.SearchAutomaticallyB2BForCCe;
                    this.chkUseB2BLegacyDefaultName.Checked = job.UseB2BLegacyDefaultName;
                    this.chkUsedEmailDestForSendB2B.Checked = job.UseEmailDestForSendB2B;
                    this.txtDll.Text = job.FileIntegration;
                    // With no integration DLL, the integration name box and its search button are
                    // disabled. Nothing in this setter enables them again when a DLL is present.
                    if (String.IsNullOrEmpty(this.txtDll.Text))
                    {
                        this.txtIntegration.Enabled = false;
                        this.btnFindIntegration.Enabled = false;
                    }
                    if (job.Integration != null)
                    {
                        this.txtIntegration.Text = job.Integration.Name;
                    }
                    this.txtETimeOut.Value = job.ETimeOut;
                    this.chkGrouped.Checked = job.Grouped;
                    this.chkUseOnlyFormsOutput.Checked = this._job.UseOnlyFormsOutput;
                    // This requires both a central environment and UseSyncWS. For NFe jobs it is
                    // assigned again near the end of this block from job.UseSyncWS alone, and that
                    // later value is the one that remains.
                    this.chkUseSyncWS.Checked = (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && this._job.UseSyncWS);
                    this.chkSendPDFWithXML.Checked = job.SendPDFWithXML;
                    this.chkSendOtherDocumentsWithDanfe.Checked = job.SendOtherDocumentsWithPDF;
                    this.chkGenerateErrorIntegration.Checked = job.GenerateErrorIntegration;
                    
                    // A timeout of 0 leaves the text box as it was. Any other value is written as
                    // text.
                    if (job.ReturnReceiptTimeout != 0)
                    {
                        this.txtReceiveTimeout.Text = job.ReturnReceiptTimeout.ToString();
                    }

                    // The stored format is selected only if its name is one of the combo's items.
                    // The combo's value is then set by Id, which matches the Id/Name rows added in
                    // GetNomenclatureConfig.
                    if (this._job.ExportFileFormat != null && this.cmbNomenclature.IsItemInList(this._job.ExportFileFormat.Name))
                    {
                        this.cmbNomenclature.Value = this._job.ExportFileFormat.Id;
                    }

                    X509Certificate2 certificate = null;

                    // Any exception from the certificate lookup is discarded, and certificate
                    // stays null. A lookup error is therefore handled the same as a certificate
                    // that was not found.
                    try
                    {
                        if (!string.IsNullOrEmpty(this._job.CertName))
                        {
                            certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(this._job.CertName, false);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (certificate != null)
                    {
                        this._certificate = new CertificadoSdk
                        {
                            Cnpj = SecurityHelper.GetCnpjCertificate(certificate),
                            Nome = SecurityHelper.GetCertificateOriginalName(certificate)
                        };

                        this.txtCertificateName.Text = this._certificate.Nome;
                        // The snapshot becomes the certificate CNPJ, left-padded with zeros to 14
                        // characters. For example, a 13-character "1234567000190" becomes
                        // "01234567000190".
                        this._oldCertiticate = this._certificate.Cnpj.PadLeft(14, '0');
                    }
                    else
                    {
                        // An unresolved certificate clears CertName on the job object itself.
                        // _oldCertiticate still holds the name that was stored.
                        this._job.CertName = null;
                    }

                    this.chkAutomateNullify.Checked = job.AutomateNullifyNormal;
                    this.chkAutomateCanInu.Checked = job.AutomateCanInu;
                    this.chkAutomateContingDocGenSend.Checked = job.AutomateContingencyDocumentsGenerationSend;
                    this.chkReuseSerieNDoc.Checked = job.ReuseSerieAndNDocNormal;
                    if (job.SendTimeout > 0)
                    {
                        this.txtSendTimeout.Value = job.SendTimeout;
                    }
                    this.chkAutomateContingDocGenReturn.Checked = job.AutomateContingencyDocumentsGenerationReturn;
                    this.chkSequentialPrint.Checked = job.SequentialPrint;
                    this.chkIgnoreAccessKeyChanges.Checked = job.IgnoreAccessKeyChanges;
                    this.txtCertificatesDests.Text = this._job.CertificatesAlertsEmails;
                    this.txtB2bCopyDests.Text = this._job.B2BCopyEmails;
                    this.chkGenerateErrorIntegrationOnSchemaFail.Checked = job.GenerateErrorIntegrationOnSchemaFail;
                    this.chkSimplifiedHeader.Checked = job.SimplifiedHeader;
                    this.chkSendB2BOneToOne.Checked = job.SendB2BOneToOne;
                    this.chkSendPdfB2bShortName.Checked = job.SendPdfB2bShortName;
                    // Zero is shown as an empty box. Any other count is shown as its decimal text.
                    this.txtContingencyEPECTotalPrint.Text = job.ContingencyEPECTotalPrint == 0 ? string.Empty : Convert.ToString(job.ContingencyEPECTotalPrint);
                    this.txtEpecContingencySeries.Text = job.EpecContingencySeries;
                    
                    // The SVC-only automation option is enabled only when EPEC is unchecked and
                    // SVC is checked. For example, UseEPEC false and UseSVC true enables it, loads
                    // its value, and disables both the EPEC checkbox and the send timeout. With
                    // EPEC checked it stays disabled, and both remain enabled.
                    chkAutomateIfOnlySvcIsActive.Enabled = !chkUseEPEC.Checked && chkUseSVC.Checked;
                    if (chkAutomateIfOnlySvcIsActive.Enabled)
                    {
                        chkAutomateIfOnlySvcIsActive.Checked = job.AutomateIfOnlySvcIsActive;
                        chkUseEPEC.Checked = false;
                    }
                    chkUseEPEC.Enabled = !chkAutomateIfOnlySvcIsActive.Enabled;
                    txtSendTimeout.Enabled = !chkAutomateIfOnlySvcIsActive.Enabled;

                    if (job.PowerBIConfig != null)
                    {
                        this.txtClientId.Text = job.PowerBIConfig.ClientId;
                        this.txtClientSecret.Text = job.PowerBIConfig.ClientSecret;
                    }

                    this.chkAnaliseDeDados.Checked = job.TORRELIOSpaceDataAnalysis;
                    this.chkConciliacaoFinanceira.Checked = job.TORRELIOSpaceFinancialReconciliation;

                    this.chkOrderItemsAlphabetically.Checked = job.OrderItemsAlphabetically;
                    this.chkUseSyncWS.Checked = job.UseSyncWS;
                    // Values below 10 are raised to 10. For example, 4 becomes 10 and 25 stays 25.
                    this.txtSyncParalelism.Value = (job.SyncParalelism < 10) ? 10 : job.SyncParalelism;
                }

                // This runs for every job type. Rows are appended to the existing tables without
                // clearing them first, and both collections must be non-null.
                foreach (var item in this._job.AutomaticFields)
                {
                    this.tbAutomaticFields.Rows.Add(new object[] { item.Name, item.Value });
                }

                foreach (var item in this._job.DadosAdicionais)
                {
                    this.tbDadosAdic.Rows.Add(new object[] { item.Name, item.Value });
                }

                // Form jobs cannot edit lot size, file size or ETimeOut, so those editors are
                // disabled.
                if (this._job is TorrelioFormJobVO)
                {
                    this.txtLotSize.Enabled = false;
                    this.txtFileSize.Enabled = false;
                    this.txtETimeOut.Enabled = false;
                }

                if (this._job.Logo != null)
                {
                    this.txtLogoName.Text = this._job.Logo.Name;
                }

                this.txtPJLHeader.Value = this._job.PjlHeaderData;
                this.txtPJLFooter.Value = this._job.pjlFooterData;

                // The input connection name is shown only for a saved job that has an input
                // connection.
                this.txtInputConn.Value = ((this._job.id != -1 && this._job.InputConnection != null) ? this._job.InputConnection.name : string.Empty);
                // 0 stands for no input connection. The id is kept even when the name box above is
                // left blank for an unsaved job.
                this._currentInputConnection = (this._job.InputConnection != null) ? this._job.InputConnection.id : 0;
                // The embedded form control gets the same job instance, not a copy.
                this._formControl.TORRELIOJob = this._job;

                // The tree is cleared so that LoadNodeSubTree rebuilds it from this job only.
                this.treeOutputConn.Nodes.Clear();

                // Both encoding lookup tables are rebuilt on every assignment, so setting Job
                // twice does not duplicate their rows.
                this.dtEncodeType.Rows.Clear();
                this.dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                this.dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                this.dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });

                this.dtEncodeCompactType.Rows.Clear();
                this.dtEncodeCompactType.Rows.Add(new object[] { "3", "Unicode" });
                this.dtEncodeCompactType.Rows.Add(new object[] { "1", "UTF-8" });

                // UTF8 and UTF8NON both map to item 1. An EncodeType outside these four cases
                // leaves the combo unchanged.
                switch (this._job.EncodeType)
                {
                    case JobEncodeType.UTF8:
                        this.cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.UTF8NON:
                        this.cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.Default:
                        this.cmbEncodeType.Value = 2;
                        break;
                    case JobEncodeType.Unicode:
                        this.cmbEncodeType.Value = 3;
                        break;
                }

                // Only UTF8NON selects item 1. Every other value, including Unicode, selects item
                // 3 (Unicode), so this combo always gets a value.
                switch (this._job.EncodeCompressType)
                {
                    case JobEncodeType.UTF8NON:
                        this.cmbEncodeCompactType.Value = 1;
                        break;
                    case JobEncodeType.Unicode:
                        this.cmbEncodeCompactType.Value = 3;
                        break;
                    default:
                        this.cmbEncodeCompactType.Value = 3;
                        break;
                }

                this.txtJobKey.Value = this._job.JobKey;
                this.txtFileFinalTag.Value = this._job.FileFinalTag;
                this.chkUseZpl.Checked = this._job.UseZplPrint;
                this.zplModelTextEditor.Text = this._job.ZplFileName;

                // Starts the recursive tree build at the job's root link, with no parent node. A
                // null root leaves the tree empty.
                LoadNodeSubTree(this._job.TORRELIOLinkComponent, null);

                // The flag is cleared before DoOperation, so DoOperation runs with _setting false
                // and sees the fully loaded controls.
                this._setting = false;

                this.DoOperation();
            }
        }

        /// <summary>
        /// Adds a first row with Id 0 and an empty name as the blank choice, then one row per
        /// export file format. Rows are appended without clearing the table, and the loaded list is
        /// kept in _exportFileFormatList.
        /// </summary>
        private void GetNomenclatureConfig()
        {
            dtNomenclature.Rows.Add(new object[] { 0, string.Empty });
            _exportFileFormatList = _exportFileFormatService.GetAll();
            foreach (var item in _exportFileFormatList)
            {
                dtNomenclature.Rows.Add(new object[] { item.Id, item.Name });
            }
        }

        /// <summary>
        /// Rebuilds the job's additional-data list from the grid. The job list is cleared first, so
        /// if validation throws, the job is left with an empty list.
        /// </summary>
        private void FillDadosAdic()
        {
            this._job.DadosAdicionais.Clear();

            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            foreach (DataRow row in this.tbDadosAdic.Rows)
            {
                // Convert.ToString turns DBNull into an empty string, so a blank cell fails the
                // check below.
                string name = Convert.ToString(row["name"]);
                string value = Convert.ToString(row["value"]);

                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                {
                    throw new BusinessException("Todos os dados adicionais adicionados devem possuir 'Nome' e 'Valor'");
                }

                list.Add(new KeyValuePair<string, string>(name, value));
            }
            
            foreach (var item in list)
            {
                // Only exact name-and-value pairs count as duplicates. For example, ("A","1") and
                // ("A","2") pass, while two ("A","1") rows throw.
                if (list.Count(x => (x.Key == item.Key) && (x.Value == item.Value)) > 1)
                {
                    throw new BusinessException("A lista de dados adicionais não pode conter registros com valores repetidos.");
                }
            }

            // The job is filled only after every row has passed both checks, and grid order is
            // kept.
            list.ForEach(x => this._job.DadosAdicionais.Add(new DadosAdicionaisVO(x.Key, x.Value)));
        }

        /// <summary>
        /// Adds a node for the link under parentNode, or at the tree root when parentNode is null,
        /// then recurses into group members. A null link adds nothing, and a non-null link must
        /// have an OutputConnection.
        /// </summary>
        private void LoadNodeSubTree(TORRELIOLinkComponentVO link, UltraTreeNode parentNode)
        {
            if (link != null)
            {
                // The key joins the connection id with the link's runtime type name. For example,
                // id 5 gives "5" followed by the full type name, so a group and a single link on
                // the same connection get different keys.
                UltraTreeNode node = new UltraTreeNode(link.OutputConnection.id.ToString() + link.GetType().ToString(), link.OutputConnection.name);
                // The link object is stored on the node so that code working with the tree can get
                // it back from the node.
                node.DataKey = link;

                if (parentNode != null)
                {
                    // A node whose key already exists under the same parent is not added again.
                    if (!parentNode.Nodes.Exists(node.Key))
                    {
                        parentNode.Nodes.Add(node);
                    }
                }
                else
                {
                    if (!this.treeOutputConn.Nodes.Exists(node.Key))
                    {
                        this.treeOutputConn.Nodes.Add(node);
                    }
                }

                // Group links are expanded depth-first in collection order, and each child becomes
                // a child of this node.
                if (link is TORRELIOLinkGroupVO)
                {
                    foreach (var lk in (link as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                    {
                        LoadNodeSubTree(lk, node);
                    }
                }
            }
        }
    }
}

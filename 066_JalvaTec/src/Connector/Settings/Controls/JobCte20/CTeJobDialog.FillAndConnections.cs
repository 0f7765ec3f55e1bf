/*
 * Copies the CTe job dialog's controls into the job object and keeps the output-connection tree
 * and the contingency checkboxes consistent while the user edits. FillJobVO reads every editor
 * into _job through two typed views of the same object, takes the first root tree node as the
 * job's link component, and flags whether any Form or Cold connection is present. Change, add,
 * edit and remove handlers set _confirmFormClosing unless _setting is true, then call DoOperation.
 * The closing handler uses that flag to decide whether to ask before discarding changes. FSDA is
 * allowed only while a CTe connection for MG is present, and Offline excludes EPEC and FSDA.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule.Model;
using Infragistics.Win.UltraWinTree;
using Newtonsoft.Json;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Core.Business.Core;
using JalvaTec.eForms.DataServices.OutputConnectionServices;
using JalvaTec.eForms.Mapper.Enums;
using JalvaTec.eForms.Security.Business;
using JalvaTec.eForms.Security.Entity;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.eForms;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    public partial class CTeJobDialog : Form
    {
        /// <summary>
        /// Writes the whole dialog into _job in one pass and ends by handing the formulary to
        /// _formControl. _job is also cast to TORRELIOEletronicJobVO and TorrelioCteJobVO, so both
        /// casts throw InvalidCastException unless _job is an instance of both types.
        /// </summary>
        private void FillJobVO()
        {
            _job.jobName = (string)txtName.Value;
            // The unboxing cast needs the editor to hold a boxed int at this point.
            _job.lotSize = (int)txtLotSize.Value;
            TORRELIOEletronicJobVO electronicJob = (TORRELIOEletronicJobVO)_job;
            TorrelioCteJobVO jobcte = (TorrelioCteJobVO)_job;
            // An empty numeric editor reports DBNull.Value, and -1 is stored for it instead of a
            // print count.
            jobcte.TotalPrint = txtNPrint.Value == DBNull.Value ? -1 : (int)txtNPrint.Value;
            jobcte.InitialTag = txtInitialTag.Text;
            jobcte.FinalTag = txtFinalTag.Text;
            jobcte.UseEPEC = chkUseEPEC.Checked;
            jobcte.UseOffline = chkUseOffline.Checked;
            jobcte.AutomateNullifyEPEC = chkAutomateNullifyEPEC.Checked;
            jobcte.ReuseSerieNDocEPEC = chkReuseSerieNDocEPEC.Checked;
            jobcte.AutomateAlternativeContingencyDocumentsGeneration = chkAutomateAlternativeDocumentGenEPEC.Checked;
            jobcte.RawData = txtRawData.Text;
            jobcte.RawDataContingency = txtRawDataContingency.Text;

            jobcte.PjlHeaderCTe = txtPJLHeaderCTe.Text;
            jobcte.PjlFooterCTe = txtPJLFooterCTe.Text;
            jobcte.NotPrintDetVag = chkNotPrintDetVag.Checked;
            jobcte.AddQRCodeValue = chkAddValueQRCode.Checked;
            jobcte.HideRemDocuments = chkHideRemDocuments.Checked;
            jobcte.CalculateContingencyDate = chkCalculateContingencyDate.Checked;
            jobcte.UpdateHourOnDhEmiForEpec = chkChangeHourOnDhEmi.Checked;
            jobcte.AlwaysWaitReceptionTime = chkAlwaysWaitReceptionTime.Checked;
            jobcte.IntegrateSubWhenAuthorizeOrForbidContingency = chkIntegrateSubWhenAuthorizeOrForbidContingency.Checked;

            jobcte.UseSVC = chkUseSVC.Checked;
            // The two radio buttons collapse to one enum value: any state other than rbSVCRS
            // checked, including neither checked, stores SVCSP.
            jobcte.SvcKind = rbSVCRS.Checked ? SVCKindEnum.SVCRS : SVCKindEnum.SVCSP;
            jobcte.AutomateContingencyDocumentsGenerationSendSVC = chkAutomateContingencyDocumentsGenerationSendSVC.Checked;
            jobcte.AutomateNullifySVC = chkAutomateNullifySVC.Checked;
            jobcte.ReuseSerieAndNDocSVC = chkReuseSerieNDocSVC.Checked;
            // Text is tested rather than Value, so a blank or whitespace-only box stores 0 without
            // attempting the unboxing cast.
            jobcte.SVCReturnTimeOut = !string.IsNullOrEmpty(txtSVCReceiveTimeout.Text.Trim()) ? (int)txtSVCReceiveTimeout.Value : 0;
            jobcte.AutomateCanInuSVC = chkAutomateCanInuCSV.Checked;
            jobcte.AutomateContingencyDocumentsGenerationReturnSVC = chkAutomateContingencyDocumentsGenerationReturnSVC.Checked;

            jobcte.UseADe = chkUseADe.Checked;
            jobcte.EventsJobKey = txtEventsJobKey.Text;
            jobcte.GenerateADeIntegration = chkIntegrateADe.Checked;
            jobcte.ADeToken = txtADeToken.Text;
            jobcte.PrintCCe = chkPrintCCe.Checked;
            jobcte.SearchColdDoc = chkSearchColdDoc.Checked;
            jobcte.SearchColdDoc = chkSearchColdDoc.Checked;
            jobcte.DontIntegrateEventsCstats = chkDontIntegrateEventsCstats.Checked;
            jobcte.IntegrateCancEventsAsCanc = chkIntegrateCancEventsAsCanc.Checked;
            jobcte.SearchAutomaticallyB2BForCancel = chkSearchAutomaticallyB2BForCancel.Checked;
            jobcte.SearchAutomaticallyB2BForCCe  = chkSearchAutomaticallyB2BForCCe.Checked;
            jobcte.UseB2BLegacyDefaultName  = chkUseB2BLegacyDefaultName.Checked;
            jobcte.SendDeliveryReceiptImageByB2B  = chkSendDeliveryReceiptImageByB2B.Checked;

            jobcte.RemoveSpecialAndAccentedCharacters = chkRemoveSpecialAndAccentedCharacters.Checked;
            jobcte.IntegrateProc = chkIntegrateProc.Checked;
            jobcte.IntegrateCodeBarFsda = chkIntegrateCodeBarFsda.Checked;
            // An empty offline time is stored as -1, while the two intervals below store 0 for
            // empty. Convert.ToInt32 accepts whatever numeric type the editor boxes, so a value of
            // 30 stores 30.
            jobcte.ConnectionOfflineTime = txtConnectionOfflineTime.Value == null || string.IsNullOrEmpty(txtConnectionOfflineTime.Value.ToString()) ? -1 : Convert.ToInt32(txtConnectionOfflineTime.Value);
            jobcte.ReconsultInterval = string.IsNullOrEmpty(txtReconsultInterval.Value.ToString()) ? 0 : Convert.ToInt32(txtReconsultInterval.Value);
            jobcte.ResendInterval = string.IsNullOrEmpty(txtResendInterval.Value.ToString()) ? 0 : Convert.ToInt32(txtResendInterval.Value);
            jobcte.UseDirectPrintConfigFromOutputConn = chkUseDirectPrintConfigFromOutputConn.Checked;
            // Saved as true only when the box is both enabled and checked, so a checked but
            // disabled box stores false.
            jobcte.AutomateIfOnlySvcIsActive = chkAutomateIfOnlySvcIsActive.Enabled && chkAutomateIfOnlySvcIsActive.Checked;
            jobcte.InfCteComplxObsLineBreakerCharacters = txtInfCteComplxObsLineBreakerCharacters.Text;
            jobcte.InfCteComplxObsPrintBreaker = string.IsNullOrEmpty(txtXObsPrintBreaker.Value.ToString()) ? 0 : Convert.ToInt32(txtXObsPrintBreaker.Value);
            jobcte.UseFSDA = chkUseFSDA.Checked;
            jobcte.TORRELIOSpaceDataAnalysis = chkAnaliseDeDados.Checked;
            jobcte.EpecContingencySeries = txtEpecContingencySeries.Text;
            // The layout is stored as 1 for portrait, 2 for landscape and 3 for both. If no button
            // is checked, FormularyType keeps the value the job already had.
            if (rbPortrait.Checked)
            {
                jobcte.FormularyType = 1;
            }
            if (rbLandscape.Checked)
            {
                jobcte.FormularyType = 2;
            }
            if (rbPortraitLandscape.Checked)
            {
                jobcte.FormularyType = 3;
            }
            // A config is always built and then dropped to null when both id and secret are empty.
            // If only one of them is filled, the config is kept with the other value empty.
            var powerBiConfig = new eForms.Services.Business.PowerBI.PowerBIConfig(txtClientId.Text, txtClientSecret.Text);

            jobcte.PowerBIConfig = powerBiConfig;

            if(string.IsNullOrEmpty(txtClientId.Text) && string.IsNullOrEmpty(txtClientSecret.Text))
            {
                jobcte.PowerBIConfig = null;
            }

            // If none of the three ADe buttons is checked, the job keeps its previous
            // ADeContingencyOption.
            if (rbWaitADe.Checked)
            {
                jobcte.ADeContingencyOption = ADeContingencyOptionEnum.WaitADe;
            }
            else if (rbRejectDocuments.Checked)
            {
                jobcte.ADeContingencyOption = ADeContingencyOptionEnum.RejectDocuments;
            }
            else if (rbIgnoreADe.Checked)
            {
                jobcte.ADeContingencyOption = ADeContingencyOptionEnum.IgnoreADe;
            }

            // An empty combo clears the export format. Otherwise the format is loaded from
            // _exportFileFormatService by the combo's value converted to a long id.
            _job.ExportFileFormat = cmbNomenclature.Value == null? null : _exportFileFormatService.GetById(Convert.ToInt64(cmbNomenclature.Value));
            // With no certificate, CertName becomes null. Otherwise the CNPJ is left-padded with
            // zeros to 14 characters, so "123" becomes "00000000000123".
            electronicJob.CertName = _certificate?.Cnpj.PadLeft(14, '0');
         
            jobcte.AddvICMSSTOnEPEC = chkAddvICMSSTOnEPEC.Checked;
            electronicJob.FileSize = (int)txtFileSize.Value;
            electronicJob.FileIntegration = txtDll.Text;
            electronicJob.ETimeOut = (int)txtETimeOut.Value;
            electronicJob.Grouped = chkGrouped.Checked;
            electronicJob.ValidateDocumentsBeforeSend = chkValidateDocuments.Checked;
            electronicJob.SendPDFWithXML = chkSendPDFWithXML.Checked;
            electronicJob.SendOtherDocumentsWithPDF = chkSendOtherDocumentsWithDacte.Checked;
            electronicJob.GenerateErrorIntegration = chkGenerateErrorIntegration.Checked;
            // Same blank-text rule as the SVC timeout: whitespace-only input stores 0.
            electronicJob.ReturnReceiptTimeout = !string.IsNullOrEmpty(txtReceiveTimeout.Text.Trim()) ? (int)txtReceiveTimeout.Value : 0;
            electronicJob.AutomateNullifyNormal = chkAutomateNullify.Checked;
            electronicJob.AutomateCanInu = chkAutomateCanInu.Checked;
            electronicJob.AutomateContingencyDocumentsGenerationSend = chkAutomateContingDocGenSend.Checked;
            electronicJob.AutomateContingencyDocumentsGenerationReturn = chkAutomateContingDocGenReturn.Checked;
            electronicJob.ReuseSerieAndNDocNormal = chkReuseSerieNDoc.Checked;
            electronicJob.SendTimeout = !string.IsNullOrEmpty(txtSendTimeout.Text.Trim()) ? (int)txtSendTimeout.Value : 0;
            electronicJob.SequentialPrint = chkSequentialPrint.Checked;
            electronicJob.IgnoreAccessKeyChanges = chkIgnoreAccessKeyChanges.Checked;
            electronicJob.GenerateErrorIntegrationOnSchemaFail = chkGenerateErrorIntegrationOnSchemaFail.Checked;
            electronicJob.SimplifiedHeader = chkSimplifiedHeader.Checked;
            electronicJob.SendB2BOneToOne = chkSendB2BOneToOne.Checked;
            electronicJob.SendPdfB2bShortName = chkSendPdfB2bShortName.Checked;
            electronicJob.HandleResentDocumentAsReprint = chkHandleResentDocumentAsReprint.Checked;
            electronicJob.HandleResentDocumentAsStatusFinalIntegration = chkHandleResentDocumentAsIntegration.Checked;
            electronicJob.ValidateSchemasDocumentsBeforeSend = chkValidateSchemasBeforeSend.Checked;
            electronicJob.ValidateUFBeforeSend = chkValidateUFBeforeSend.Checked;
            jobcte.CreateUserForRem = chkCreateUserForRem.Checked;
            jobcte.CreateUserForExped = chkCreateUserForExped.Checked;
            jobcte.CreateUserForReceb = chkCreateUserForReceb.Checked;
            jobcte.CreateUserForDest = chkCreateUserForDest.Checked;
            _job.CertificatesAlertsEmails = txtCertificatesDests.Text;
            _job.B2BCopyEmails = txtB2bCopyDests.Text;

            _job.PjlHeaderData = (string)txtPJLHeader.Value;
            _job.pjlFooterData = (string)txtPJLFooter.Value;            
            _job.UseOnlyFormsOutput = chkUseOnlyFormsOutput.Checked;

            // A null or DBNull selection stores JobEncodeType.None. Otherwise the combo value is
            // converted to int and cast to the enum.
            if (cmbEncodeType.Value != null && cmbEncodeType.Value != DBNull.Value)
            {
                var cmbIntValue = Convert.ToInt32(cmbEncodeType.Value);
                _job.EncodeType = (JobEncodeType)cmbIntValue;
            }
            else
            {
                _job.EncodeType = JobEncodeType.None;
            }
            
            // The compress type falls back to Unicode rather than None when nothing is selected.
            if (cmbEncodeCompactType.Value != null && cmbEncodeCompactType.Value != DBNull.Value)
            {
                var cmbIntValue = Convert.ToInt32(cmbEncodeCompactType.Value);
                _job.EncodeCompressType = (JobEncodeType)cmbIntValue;
            }
            else
            {
                _job.EncodeCompressType = JobEncodeType.Unicode;
            }
            _job.JobKey = txtJobKey.Text;
            _job.FileFinalTag = (string)txtFileFinalTag.Value;
            // Every job saved from this dialog is stamped with version "2.0".
            _job.VersionDll = "2.0";
            // Only the first root node becomes the job's link component. With an empty tree,
            // Nodes[0] throws ArgumentOutOfRangeException, which is caught and turned into no link
            // component.
            try
            {
                _job.TORRELIOLinkComponent = treeOutputConn.Nodes[0].DataKey as TORRELIOLinkComponentVO;
            }
            catch (ArgumentOutOfRangeException)
            {
                _job.TORRELIOLinkComponent = null;
            }

            // The flag is reset first so a connection removed since the last save cannot leave it
            // true. For a group, only its direct children are scanned, stopping at the first Form
            // or Cold; a single link is tested on its own type.
            _job.haveOutputConnectionFormsAndCold = false;
            if (_job.TORRELIOLinkComponent != null)
            {
                if (_job.TORRELIOLinkComponent is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO conn in ((JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)_job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        if (conn.OutputConnection.ConnectionType.IsEqualsAny(OutputConnectionType.Form, OutputConnectionType.Cold))
                        {
                            _job.haveOutputConnectionFormsAndCold = true;
                            break;
                        }
                    }
                }
                else if (_job.TORRELIOLinkComponent.OutputConnection.ConnectionType.IsEqualsAny(OutputConnectionType.Form, OutputConnectionType.Cold))
                {
                    _job.haveOutputConnectionFormsAndCold = true;
                }
            }
            _formControl.MountHierarquialFormularyStructure(_job.Formulary);
        }

        /// <summary>
        /// Shared change handler for the editors. Edits to txtNPrint never mark the form dirty. The
        /// contingency check and DoOperation run on every call, including while _setting is true.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
            {
                if (!(sender is UltraNumericEditor && ((UltraNumericEditor)sender).Name == "txtNPrint"))
                    _confirmFormClosing = true;
            }
            HandleContingencyOptionsChange(sender);
            DoOperation();
        }

        /// <summary>
        /// Reacts only when the user turns Offline on while EPEC or FSDA is checked, and then only
        /// shows an information message. Unchecking the conflicting boxes is left to
        /// ApplyContingencyOptionsState.
        /// </summary>
        private void HandleContingencyOptionsChange(object sender)
        {
            if (_setting)
            {
                return;
            }

            if (sender == chkUseOffline && chkUseOffline.Checked)
            {
                if (chkUseEPEC.Checked || chkUseFSDA.Checked)
                {
                    Utility.ShowMessageBox("Contingências EPEC e FSDA foram descontinuadas pela SEFAZ",
                        MessageEnum.Information);
                }
                return;
            }

        }

        /// <summary>
        /// Applies the mutual exclusion between Offline and the EPEC/FSDA pair and then refreshes
        /// the layout. Example: with Offline checked, EPEC and FSDA are cleared and disabled and
        /// the info picture is hidden. With Offline unchecked and EPEC checked, Offline is cleared
        /// and disabled and the picture is shown. FSDA is cleared whenever no MG CTe connection is
        /// in the tree.
        /// </summary>
        private void ApplyContingencyOptionsState()
        {
            var fsdaAvailable = CanEnableFsda();

            if (!fsdaAvailable)
            {
                chkUseFSDA.Checked = false;
            }

            if (chkUseOffline.Checked)
            {
                chkUseEPEC.Checked = false;
                chkUseFSDA.Checked = false;

                chkUseEPEC.Enabled = false;
                chkUseFSDA.Enabled = false;
                chkUseOffline.Enabled = true;

                if (picOfflineInfo != null)
                {
                    picOfflineInfo.Visible = false;
                }

                UpdateContingencyOptionsLayout();
                return;
            }

            // EPEC is re-enabled only when the automate-if-only-SVC box is unchecked; otherwise
            // its enabled state is left as it was.
            if (!chkAutomateIfOnlySvcIsActive.Checked)
            {
                chkUseEPEC.Enabled = true;
            }
            chkUseFSDA.Enabled = fsdaAvailable;

            // Runs after the FSDA availability check, so an FSDA box just cleared above no longer
            // blocks Offline.
            if (chkUseEPEC.Checked || chkUseFSDA.Checked)
            {
                chkUseOffline.Checked = false;
                chkUseOffline.Enabled = false;
            }
            else
            {
                chkUseOffline.Enabled = true;
            }

            // The info picture is visible exactly when Offline is disabled because EPEC or FSDA is
            // checked.
            if (picOfflineInfo != null)
            {
                picOfflineInfo.Visible = !chkUseOffline.Enabled;
            }

            UpdateContingencyOptionsLayout();
        }

        /// <summary>
        /// Returns true as soon as any root node, or any node below one, holds a CTe connection for
        /// MG. An empty tree returns false.
        /// </summary>
        private bool CanEnableFsda()
        {
            foreach (UltraTreeNode node in treeOutputConn.Nodes)
            {
                if (HasFsdaAvailableConnection(node))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Depth-first recursive search. A node qualifies when its DataKey is a link whose output
        /// connection has type CTe, is a CteConnectionVO and has uf equal to MG. A DataKey of
        /// another type fails the pattern match and only its children are searched.
        /// </summary>
        private bool HasFsdaAvailableConnection(UltraTreeNode node)
        {
            if (node.DataKey is TORRELIOLinkComponentVO linkComponent
                && linkComponent.OutputConnection != null
                && linkComponent.OutputConnection.ConnectionType == OutputConnectionType.CTe)
            {
                if (linkComponent.OutputConnection is CteConnectionVO cteConnectionVO && cteConnectionVO.uf == (int)JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum.MG)
                {
                    return true;
                }
            }

            foreach (UltraTreeNode childNode in node.Nodes)
            {
                if (HasFsdaAvailableConnection(childNode))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lets control keys such as backspace through, then suppresses every character other than
        /// digits and commas, so a list like "1,2,3" can be typed. Setting Handled keeps the
        /// rejected key out of the text box.
        /// </summary>
        private void TxtEpecContingencySeries_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
            {
                return;
            }

            if (!char.IsDigit(e.KeyChar) && e.KeyChar != ',')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A lighter change handler that only marks the form dirty outside _setting, without the
        /// contingency check or DoOperation.
        /// </summary>
        private void ValueChangedControl1(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// On OK, the chosen input connection replaces the job's. A null choice shows empty text,
        /// and Cancel leaves the job unchanged.
        /// </summary>
        private void btnInput_Click(object sender, EventArgs e)
        {
            SelectInputConnectionDialog input = new SelectInputConnectionDialog(_typeConnection, _currentInputConnection);
            if (input.ShowDialog(this) == DialogResult.OK)
            {
                _job.InputConnection = input.Connection;
                txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
                DoOperation();
            }
        }

        /// <summary>
        /// The new link is rejected if its output connection id already exists on the job. For a
        /// CTe link, FSDA availability follows that link's own uf alone, not a scan of the tree.
        /// DoOperation also runs when the dialog is cancelled.
        /// </summary>
        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            TORRELIOLinkComponentDialog TORRELIOLinkComponenDlg = new TORRELIOLinkComponentDialog(_typeConnection);
            if (TORRELIOLinkComponenDlg.ShowDialog(this) == DialogResult.OK)
            {
                if (!(ConnectionAlredyExist(TORRELIOLinkComponenDlg.Link)))
                {
                    TORRELIOLinkComponentVO link = TORRELIOLinkComponenDlg.Link;
                    AddOutputConnection(link);
                    if (link.OutputConnection.ConnectionType == OutputConnectionType.CTe)
                    {
                        if (((CteConnectionVO)link.OutputConnection).uf == (int)JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum.MG)
                        {
                            chkUseFSDA.Enabled = true;
                        }
                        else
                        {
                            chkUseFSDA.Enabled = false;
                            chkUseFSDA.Checked = false;
                        }
                    }
                    DoOperation();
                    _confirmFormClosing = true;
                }
                else
                {
                    Utility.ShowMessageBox("Conexão já adicionada.", MessageEnum.Warning);
                }
            }
            else
            {
                DoOperation();
            }
        }

        /// <summary>
        /// Compares output connection ids, first against the root link and then against the root's
        /// direct children, after treating the root as a TORRELIOLinkGroupVO. Returns false when
        /// the job has no link component yet.
        /// </summary>
        private bool ConnectionAlredyExist(TORRELIOLinkComponentVO conn)
        {
            if (_job.TORRELIOLinkComponent == null)
                return false;
            if (conn.OutputConnection.id == _job.TORRELIOLinkComponent.OutputConnection.id)
            {
                return true;
            }
            foreach (TORRELIOLinkComponentVO link in ((JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)_job.TORRELIOLinkComponent).TORRELIOLinkComponent)
            {
                if (link.OutputConnection.id == conn.OutputConnection.id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The node key is the connection id followed by the link's runtime type name, so id 7
        /// gives "7" plus the full type name. With nodes present but none selected, the first root
        /// is selected so the new link lands under it.
        /// </summary>
        private void AddOutputConnection(TORRELIOLinkComponentVO link)
        {
            UltraTreeNode node = new UltraTreeNode(link.OutputConnection.id.ToString() + link.GetType().ToString(), link.OutputConnection.name);
            node.DataKey = link;
            if (treeOutputConn.Nodes.Count > 0 && treeOutputConn.SelectedNodes.Count == 0)
            {
                treeOutputConn.ActiveNode = treeOutputConn.Nodes[0];
                treeOutputConn.ActiveNode.Selected = true;
            }
            // With a group selected, the link is added both as a child node and to the group's
            // list, keeping the tree and the VO in step. With a non-group selected, nothing is
            // added.
            if (treeOutputConn.SelectedNodes.Count > 0)
            {
                if (treeOutputConn.SelectedNodes[0].DataKey is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
                {
                    try
                    {
                        JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO linkGroup = treeOutputConn.SelectedNodes[0].DataKey as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO;
                        treeOutputConn.SelectedNodes[0].Nodes.Add(node);
                        linkGroup.TORRELIOLinkComponent.Add((link));
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Reached only with an empty tree: the link becomes the single root and further
                // root additions are blocked by disabling the add button.
                treeOutputConn.Nodes.Add(node);
                btnAddOutput.Enabled = false;
            }
        }


        /// <summary>
        /// Re-runs DoOperation whenever the tree selection changes.
        /// </summary>
        private void treeOutputConn_AfterSelect(object sender, SelectEventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Asks for confirmation only when the dialog is closing without OK and something was
        /// changed. Otherwise it clears the main window's message.
        /// </summary>
        private void TORRELIOJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((DialogResult != DialogResult.OK) && _confirmFormClosing)
                Utility.ConfirmFormClosing(e);
            else
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Works on the first selected node. The old output connection is kept in oldOutput so
        /// EditConnectionNode can restore it if updating the node fails. DoOperation runs and the
        /// form is marked dirty even when the dialog is cancelled.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            TORRELIOLinkComponentDialog LinkDialog = new TORRELIOLinkComponentDialog(_typeConnection);
            TORRELIOLinkComponentVO oldValue = (TORRELIOLinkComponentVO)treeOutputConn.SelectedNodes[0].DataKey;
            LinkDialog.Link = oldValue;
            oldOutput = oldValue.OutputConnection;
            if (LinkDialog.ShowDialog(this) == DialogResult.OK)
            {
                EditConnectionNode(oldValue, LinkDialog.Link);
                // FSDA availability is recomputed from oldValue's connection only when it is a CTe
                // connection, enabling FSDA for MG and clearing it otherwise.
                if (oldValue.OutputConnection.ConnectionType == OutputConnectionType.CTe)
                {
                    if (((CteConnectionVO)oldValue.OutputConnection).uf == (int)JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum.MG)
                    {
                        chkUseFSDA.Enabled = true;
                    }
                    else
                    {
                        chkUseFSDA.Enabled = false;
                        chkUseFSDA.Checked = false;
                    }
                }
            }
            DoOperation();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Rewrites the selected node's key, data and text from the new link. If that throws, it
        /// shows a message, restores the old output connection and DataKey, and returns before
        /// touching children or the parent.
        /// </summary>
        private void EditConnectionNode(TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            try
            {
                treeOutputConn.SelectedNodes[0].Key = newValue.OutputConnection.id.ToString() + newValue.GetType().ToString();
                treeOutputConn.SelectedNodes[0].DataKey = newValue;
                treeOutputConn.SelectedNodes[0].Text = newValue.OutputConnection.name;
            }
            catch
            {
                Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", MessageEnum.Information);
                oldValue.OutputConnection = oldOutput;
                treeOutputConn.SelectedNodes[0].DataKey = oldValue;
                return;

            }
            // Group replaced by group carries the old child list over to the new object. Any
            // non-group replacement drops the child nodes from the tree.
            if (newValue is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
            {
                if (oldValue is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
                {
                    JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO newValueG = newValue as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO;
                    JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO oldValueG = oldValue as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO;
                    newValueG.TORRELIOLinkComponent = oldValueG.TORRELIOLinkComponent;
                    newValue = newValueG;
                }
            }
            else
            {
                treeOutputConn.SelectedNodes[0].Nodes.Clear();
            }

            // A nested node must also be swapped inside its parent group's list, or FillJobVO's
            // group scan would still see the old link.
            if (treeOutputConn.SelectedNodes[0].Parent != null)
            {
                SearchAndUpdateConnectionNode(treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkComponentVO, oldValue, newValue);
            }            
        }

        /// <summary>
        /// Finds oldValue in the parent group's list with IndexOf and overwrites that slot, so the
        /// link keeps its position. Does nothing when the parent is not a group or oldValue is not
        /// found.
        /// </summary>
        private void SearchAndUpdateConnectionNode(TORRELIOLinkComponentVO parent, TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            if (parent is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
            {
                JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO parentLink = parent as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO;
                if (parentLink.TORRELIOLinkComponent.IndexOf(oldValue) > -1)
                {
                    parentLink.TORRELIOLinkComponent[parentLink.TORRELIOLinkComponent.IndexOf(oldValue)] = newValue;
                }
            }
        }

        /// <summary>
        /// After confirmation, a nested link is removed from its parent group's list as well as
        /// from the tree. A root node is removed only from the tree, and FillJobVO later reads the
        /// root from the tree.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            if (Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?", MessageEnum.Question) == DialogResult.Yes)
            {
                TORRELIOLinkComponentVO removeLink = treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkComponentVO;
                if (treeOutputConn.SelectedNodes[0].Parent != null)
                {
                    JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO parent = treeOutputConn.SelectedNodes[0].Parent.DataKey as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO;
                    parent.TORRELIOLinkComponent.Remove(removeLink);
                }
                treeOutputConn.SelectedNodes[0].Remove();
                // Removing any CTe link clears and disables FSDA without checking whether another
                // MG CTe connection remains.
                if (removeLink.OutputConnection.ConnectionType == OutputConnectionType.CTe)
                {
                    chkUseFSDA.Enabled = false;
                    chkUseFSDA.Checked = false;
                }
                DoOperation();
                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// The form dialog receives the existing formularies, and only an OK result adds the new
        /// form and marks the dialog dirty. DoOperation runs either way.
        /// </summary>
        private void btnAddForm_Click(object sender, EventArgs e)
        {
            FormDialog formDialog = new FormDialog(_job, _typeConnection);
            formDialog.NewFormulary = true;
            formDialog.Formularies = _formControl.Formularies;
            if (formDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _formControl.AddForm(formDialog.Form);
            }

            DoOperation();
        }

        /// <summary>
        /// Removes whichever form _formControl reports as selected.
        /// </summary>
        private void RemoveSelectedForm()
        {
            _formControl.RemoveForm(_formControl.SelectedForm());
        }

        private void btnEditForm_Click(object sender, EventArgs e)
        {
            EditForm();
        }
    }
}

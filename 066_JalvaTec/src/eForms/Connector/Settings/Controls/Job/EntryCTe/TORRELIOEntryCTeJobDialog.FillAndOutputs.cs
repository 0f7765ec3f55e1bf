/*
 * Copies the dialog's control values into the CT-e entry job object and handles the dialog's
 * events for choosing the Cold output connection, the integration library, the input source and
 * the ERP confirmation folder. The event handlers fill the shared fields _coldConnectionlist,
 * emailExclusive and emailShared, and FillJobVO later reads them to decide the stored Cold
 * connection id and input source. _coldConnectionlist is keyed by CTE or CTEEntrada, and each tree
 * node's DataKey holds the same key so removal and editing can find the entry from the selected
 * node. Most handlers finish by calling DoOperation, and user changes set _confirmFormClosing so
 * that closing without OK asks for confirmation.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.PowerBI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public partial class TORRELIOEntryCTeJobDialog : Form
    {
        /// <summary>
        /// Writes the form state into _job, casting it to the entry or CT-e entry job type for
        /// fields those types add; an explicit cast throws InvalidCastException if _job is neither
        /// type.
        /// </summary>
        private void FillJobVO()
        {
            this._job.jobName = (string)this.txtName.Value;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).FileIntegration = txtDll.Text;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).ExportFileFormat = (cmbNomenclature.Value == null ? null : _exportFileFormatService.GetById(Convert.ToInt64(cmbNomenclature.Value)));
            // With no certificate CertName becomes null; otherwise the CNPJ is left-padded with
            // zeros to 14 characters, e.g. "1234" becomes "00000000001234".
            this._job.CertName = this._certificate?.Cnpj.PadLeft(14, '0');
            // Copies the formulary flag already held in XMLConfig rather than reading a control.
            this._job.haveOutputConnectionFormsAndCold = this._job.XMLConfig.UseFormularyCTe;
            // Takes the id of the connection stored under CTEEntrada first, then CTE, and 0 when
            // neither key is present; GetColdConnections reads 0 back as no connection.
            this._job.XMLConfig.CTeColdConnectionID = this._coldConnectionlist.ContainsKey(CTEEntrada) ? this._coldConnectionlist[CTEEntrada].id : this._coldConnectionlist.ContainsKey(CTE) ? this._coldConnectionlist[CTE].id : 0;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.SendImmediatelyToERP = chkSendImmediatelyToErp.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.SendImmediatelyToCold = chkSendImmediatelyToCold.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).UseErrorIntegration = this.chkGenerateErrorIntegration.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.ReplaceSemicolon = chkReplaceSemicolon.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.SendConfirmationToColdByERP = (chkNoteConfirmationERP.Checked);
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).DFeConsultNotReceivedDocuments = chkDFeConsultNotReceivedDocuments.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.AmbientKind = Convert.ToInt16(cmbAmbientKind.Value);
            _job.XMLConfig.ProcCTeDistDFeLayout = chkProcCTeDistDFeLayout.Checked;
            // The radio buttons are tested in order, and if none is checked DFeConsultKind keeps
            // whatever value it already had.
            if (rdbFirstNSU.Checked)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).DFeConsultKind = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.FirstNSU;
            }
            else if (rdbLastNSU.Checked)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).DFeConsultKind = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.LastNSU;
            }
            else if (rdbAuthDate.Checked)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).DFeConsultKind = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum.FirstNSU;
            }
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).AuthDateDFeConsult = Convert.ToDateTime(dateAuth.Value);
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).DFeConsultNotReceivedDocuments = chkDFeConsultNotReceivedDocuments.Checked;
            // Input source precedence: an exclusive email account, then a shared one, each
            // clearing InputConnection; otherwise an existing InputConnection is kept and both
            // account ids reset to 0; with none of them all three are cleared. Choosing the
            // exclusive account leaves SharedEmailAccountId as it was, and the reverse.
            if (emailExclusive != null)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.EmailAccount = emailExclusive.Id;
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).InputConnection = null;
            }
            else if (emailShared != null)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.SharedEmailAccountId = emailShared.Id;
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).InputConnection = null;
            }
            else if (((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).InputConnection != null)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.EmailAccount = 0;
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.SharedEmailAccountId = 0;
            }
            else
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.EmailAccount = 0;
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.SharedEmailAccountId = 0;
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).InputConnection = null;
            }

            // The directory is kept only when the checkbox is both enabled and checked; otherwise
            // an empty string is stored, so a path typed while the box is disabled is discarded.
            if (chkNoteConfirmationERP.Enabled && chkNoteConfirmationERP.Checked)
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.ConfirmationERPDirectory = txtConfirmationErpDirectory.Text;
            }
            else
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.ConfirmationERPDirectory = String.Empty;
            }

            // A combo with nothing selected may report null or DBNull; both map to encode type 0.
            if (cmbEncodeType.Value != null && cmbEncodeType.Value != DBNull.Value)
            {
                // Convert.ToInt32 turns the selected value into the enum's underlying number, and
                // the cast keeps it even if it matches no named member.
                int encode = Convert.ToInt32(cmbEncodeType.Value);
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).EncodeType = (JobEncodeType)encode;
            }
            else
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).EncodeType = (JobEncodeType)0;
            }

            // Unlike EncodeType, an empty selection here defaults to enum value 3.
            if (cmbEncodeCompactType.Value != null && cmbEncodeCompactType.Value != DBNull.Value)
            {
                int compactType = Convert.ToInt32(cmbEncodeCompactType.Value);
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).EncodeCompressType = (JobEncodeType)compactType;
            }
            else
            {
                ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).EncodeCompressType = (JobEncodeType)3;
            }
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).FileSize = ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).FileSize != 500 ? 500 : ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).FileSize; // Definido como 500 fixo
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).lotSize = ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).lotSize != 1 ? 1 : ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).lotSize; // Definido como 1 fixo
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).TimeOutEvents = ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).TimeOutEvents != 30 ? 30 : ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).TimeOutEvents; // Definido como 30 fixo
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).JobKey = Convert.ToString(this.txtJobKey.Value);
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).JobKeyEntry = Convert.ToString(this.txtJobKeyEntry.Value);
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).IgnoreAccessKeyChanges = chkIgnoreAccessKeyChanges.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).CertificatesAlertsEmails = this.txtCertificatesDests.Text;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).ProcessEvents = chkProcessEvents.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.ValidateReceivedDocuments = chkValidateDocuments.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.IntegrateCancelEventAsProcCanc = chkIntegrateEventCanc.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.IntegrateProcEvt = chkIntegrateProcEvt.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).DontIntegrateEventsCstats = chkDontIntegrateEventsCstats.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.DontIntegrateVTotTrib = chkDontIntegrateVTotTrib.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.IgnoreCstat217 = chkIgnoreCstat217.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.IgnoreDigestValueValidation = chkIgnoreDigestValueValidation.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.DontValidateDocumentOnSefaz = chkDontValidateDocumentOnSefaz.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.ProcessForbiddenDocuments = chkProcessForbiddenDocuments.Checked;
            // The ADe settings are reached through _job's own XMLConfig, so no cast is needed for
            // them.
            this._job.XMLConfig.UseADe = chkUseADe.Checked;
            this._job.XMLConfig.IntegrateADeReject = chkIntegrateADeRejections.Checked;
            this._job.XMLConfig.ADeToken = txtADeToken.Text;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.ValidateContent = chkValidateContent.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.DontInsertColdTransferDocuments = chkDontInsertColdTransferDocuments.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.DontIntegrateTransferDocuments = chkDontIntegrateTransferDocuments.Checked;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)_job).XMLConfig.BlockDocumentsDuplicate = this.chxBlockDocumentsDuplicate.Checked;
            this._job.XMLConfig.TORRELIOSpaceDataAnalysis = chkAnaliseDeDados.Checked;
            this._job.UtilizeManualDfe = this.chkUtilizeManualDfe.Checked;
            // An empty text maps to 0; otherwise Convert.ToInt32 must parse it, and Value must not
            // be null since ToString is called on it directly.
            this._job.XMLConfig.InfCteComplxObsPrintBreaker = string.IsNullOrEmpty(this.txtXObsPrintBreaker.Value.ToString()) ? 0 : Convert.ToInt32(this.txtXObsPrintBreaker.Value);
            // Same rule as the line above for the landscape breaker.
            this._job.XMLConfig.InfCteComplxObsPrintBreakerLandscape = string.IsNullOrEmpty(this.txtXobsPrintBreakerLandscape.Value.ToString()) ? 0 : Convert.ToInt32(this.txtXobsPrintBreakerLandscape.Value);

            // The client id and secret are wrapped into a config object even when both are blank.
            var powerBiConfig = new PowerBIConfig(
                            txtClientId.Text,
                            txtClientSecret.Text
                            );
            this._job.PowerBIConfig = powerBiConfig;

            // Only when both fields are empty is the config dropped to null; one filled field
            // keeps an object with the other value blank.
            if (string.IsNullOrEmpty(txtClientId.Text) && string.IsNullOrEmpty(txtClientSecret.Text))
            {
                this._job.PowerBIConfig = null;
            }
        }

        #region Execuções da tela dos jobs

        /// <summary>
        /// Selecting an output node only re-runs DoOperation, the same step the other handlers call
        /// after a change.
        /// </summary>
        private void treeOutputConn_AfterSelect(object sender, SelectEventArgs e)
        {
            this.DoOperation();
        }

        private void TORRELIOEntryCTeJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when the dialog closes without OK and a change was
            // recorded; Utility.ConfirmFormClosing receives the closing event args.
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                // Otherwise the main window is given an empty message of kind None.
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            // Changes made while setting is true do not mark the form as changed, but DoOperation
            // still runs below.
            if (!setting)
                _confirmFormClosing = true;

            DoOperation();
        }

        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            ColdSelectionDialog coldSelectionDialog = new ColdSelectionDialog();
            // A dialog closed with OK but with no Cold chosen is ignored.
            if ((coldSelectionDialog.ShowDialog() == DialogResult.OK) && (coldSelectionDialog.Cold != null))
            {
                AddOutputConnection(coldSelectionDialog.Cold);
                this.DoOperation();
            }
        }

        /// <summary>
        /// Accepts only Cold connections whose lowercased metadata file name contains CTE or
        /// CTEEntrada, and only while neither key is already in the list, so this path adds at most
        /// one entry.
        /// </summary>
        private void AddOutputConnection(ColdConnectionVO con)
        {
            // The node key joins the connection id with its runtime type name, e.g. id 7 gives "7"
            // followed by the type name; the node text is the connection name.
            UltraTreeNode newNode = new UltraTreeNode(con.id + con.GetType().ToString(), con.name);

            try
            {
                if (con.metadataFile.ToLower().IndexOf(CTE) != -1 || con.metadataFile.ToLower().IndexOf(CTEEntrada) != -1)
                {
                    // When the name contains both strings, the CTE test comes first, so CTE is the
                    // key used.
                    var typeDataKey = con.metadataFile.ToLower().Contains(CTE) ? CTE : CTEEntrada;

                    // Taken together the three tests reject the add when either CTE or CTEEntrada
                    // is already in the list, whichever key the new connection would use.
                    if (_coldConnectionlist.ContainsKey(typeDataKey) || ((typeDataKey == CTE && _coldConnectionlist.ContainsKey(CTEEntrada)) || ((typeDataKey == CTEEntrada && _coldConnectionlist.ContainsKey(CTE)))))
                    {
                        Utility.ShowMessageBox("Já foi inserida uma conexão Cold deste tipo", MessageEnum.Error);
                        return;
                    }

                    // With event processing on, the connection must have its event table, created
                    // here if the user agrees, before it is added.
                    if (chkProcessEvents.Checked)
                    {
                        if (!ColdEventTableReady(con))
                        {
                            return;
                        }
                    }

                    // Dictionary.Add throws on a duplicate key, but the check above has already
                    // returned in that case.
                    _coldConnectionlist.Add(typeDataKey, con);

                    // The node carries the list key so removeButton_Click and editButton_Click can
                    // find the entry from the selected node.
                    newNode.DataKey = typeDataKey;

                    this.treeOutputConn.Nodes.Add(newNode);
                }
                else
                {
                    // Names outside the CT-e types are refused with an error and nothing is added.
                    Utility.ShowMessageBox("São permitidas apenas saídas cold CT-e", MessageEnum.Error);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, for example from reading the metadata file name, are reported in a
                // message box rather than propagated.
                Utility.ShowMessageBox("Erro ao adicionar conexão Cold: " + ex.Message, MessageEnum.Error);
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?", MessageEnum.Question) == DialogResult.Yes)
            {
                // Expects a selected node; SelectedNodes[0] is read without checking the selection
                // count.
                string typeDataKey = treeOutputConn.SelectedNodes[0].DataKey.ToString();

                // Dictionary.Remove returns false instead of throwing when the key is absent.
                _coldConnectionlist.Remove(typeDataKey);

                this.treeOutputConn.SelectedNodes[0].Remove();

                // Outside a central environment removing the output also clears the CT-e formulary
                // from the job and its text box.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    this._job.FormularyCTe = null;
                    this.txtFormularyCTe.Text = String.Empty;
                }

                DoOperation();

                // Set after DoOperation and regardless of setting, so a removal always counts as a
                // change.
                this._confirmFormClosing = true;
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            ColdSelectionDialog coldSelectionDialog = new ColdSelectionDialog();
            // The indexer throws KeyNotFoundException if the selected node's DataKey is not in the
            // list.
            var cold = _coldConnectionlist[treeOutputConn.SelectedNodes[0].DataKey.ToString()];

            // The current connection is saved in oldOutput so EditConnectionNode can put it back
            // when the edit fails.
            oldOutput = cold;

            // Cancelling the dialog changes nothing, yet the form is still marked as changed
            // below.
            if (coldSelectionDialog.ShowDialog(this) == DialogResult.OK)
            {
                EditConnectionNode(oldOutput, coldSelectionDialog.Cold);
            }

            setting = true;

            setting = false;

            DoOperation();

            _confirmFormClosing = true;
        }

        /// <summary>
        /// These row double-click handlers ignore the event arguments and only call the matching
        /// edit routine.
        /// </summary>
        private void AddDoubleClickCnpjRow(object sender, DoubleClickRowEventArgs e)
        {
            EditCnpj();
        }

        private void AddDoubleClickCnpjBlockRow(object sender, DoubleClickRowEventArgs e)
        {
            EditBlockCNPJ();
        }

        private void AddDoubleClickEventRow(object sender, DoubleClickRowEventArgs e)
        {
            EditEventEmail();
        }

        /// <summary>
        /// Points the Cold service at the connection and makes sure its event table exists, offering to
        /// create it; false, with the reason shown, when the connection can't be attached.
        /// </summary>
        private bool ColdEventTableReady(ColdConnectionVO con)
        {
            // The service gets the connection first because the table calls below receive only
            // table names.
            _coldService.ConnectionData = con;

            try
            {
                // The event table is the connection's table name with "_EVT" appended, e.g. a
                // table NOTAS needs NOTAS_EVT, while CreateEventTable is given the base name.
                if (!_coldService.TableExists(con.tablename + "_EVT"))
                {
                    DialogResult answer = Utility.ShowQuestion(string.Format("A conexão Cold '{0}' ID {1} ainda não possui a estrutura para armazenamento de eventos criada.\n" +
                                                                             "Deseja criar esta estrutura agora?",
                                                                             con.name,
                                                                             con.id));
                    // Only an explicit Yes creates the table; any other answer refuses the
                    // connection with a warning.
                    if (answer == DialogResult.Yes)
                    {
                        try
                        {
                            _coldService.CreateEventTable(con.tablename);
                            Utility.ShowInformation(string.Format("Estrutura de eventos criada com sucesso para a conexão Cold '{0}'.", con.name));
                        }
                        catch (Exception ex)
                        {
                            // A creation failure is shown as a warning, logged through
                            // uUtil.WriteExceptionOnEventViewer, and the connection is refused.
                            Utility.ShowMessageBox(string.Format("A conexão Cold '{0}' não pode ser ligada ao job,\n" +
                                                                 "pois não foi possível criar a estrutura de armazenamento de eventos\n" +
                                                                 "no seu banco de dados.",
                                                                 con.name),
                                                                 MessageEnum.Warning);
                            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                            return false;
                        }
                    }
                    else
                    {
                        Utility.ShowMessageBox(string.Format("A conexão Cold '{0}' não pode ser ligada ao job, pois a mesma\n" +
                                                             "ainda não possui a estrutura para armazenamento de eventos criada.",
                                                             con.name),
                                                             MessageEnum.Warning);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures while checking whether the table exists; the
                // inner one covers only its creation.
                Utility.ShowMessageBox(string.Format("A conexão Cold '{0}' não pode ser ligada ao job, pois não foi possível\n" +
                                                     "conectar no seu banco de dados para verificar a estrutura de armazenamento de eventos.",
                                                     con.name),
                                                     MessageEnum.Warning);

                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                return false;
            }
            // Reached when the event table already existed or was just created.
            return true;
        }

        /// <summary>
        /// Validates the new connection the way AddOutputConnection does, then moves the selected
        /// node and the list entry from the old key to the new one.
        /// </summary>
        private void EditConnectionNode(ColdConnectionVO oldValue, ColdConnectionVO newValue)
        {
            if (newValue.metadataFile.ToLower().IndexOf(CTE) == -1 && newValue.metadataFile.ToLower().IndexOf(CTEEntrada) == -1)
            {
                Utility.ShowMessageBox("São permitidas apenas saídas cold CT-e", MessageEnum.Error);
                return;
            }
            // The event table check runs before anything is changed, so a refusal leaves node and
            // list as they were.
            if (chkProcessEvents.Checked && !ColdEventTableReady(newValue))
            {
                return;
            }
            try
            {
                // Any failure from here on is reported as the connection already being selected
                // for the job, and the old connection is restored.
                this.treeOutputConn.SelectedNodes[0].Key = newValue.id + newValue.GetType().ToString();

                // The old key is chosen by testing CTEEntrada before CTE.
                if (oldValue.metadataFile.ToLower().IndexOf(CTEEntrada) != -1)
                { 
                    _coldConnectionlist.Remove(CTEEntrada);
                }
                else if (oldValue.metadataFile.ToLower().IndexOf(CTE) != -1)
                { 
                    _coldConnectionlist.Remove(CTE);
                }

                // For the new key CTEEntrada also takes precedence, the reverse of the order used
                // in AddOutputConnection.
                var typeDataKey = newValue.metadataFile.ToLower().IndexOf(CTEEntrada) != -1 ? CTEEntrada : CTE;

                this.treeOutputConn.SelectedNodes[0].DataKey = typeDataKey;

                // Indexer assignment adds or overwrites, so it cannot fail on an existing key.
                _coldConnectionlist[typeDataKey] = (ColdConnectionVO)newValue;

                this.treeOutputConn.SelectedNodes[0].Text = newValue.name;
            }
            catch
            {
                Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", MessageEnum.Information);

                var cold = oldOutput;

                // The saved connection goes back under CTEEntrada if that key is still present,
                // otherwise under CTE.
                var typeDataKey = _coldConnectionlist.ContainsKey(CTEEntrada) ? CTEEntrada : CTE;
                   
                this.treeOutputConn.SelectedNodes[0].DataKey = typeDataKey;

                _coldConnectionlist[typeDataKey] = cold;
                return;
            }

            // Child nodes of the edited node are cleared only after a successful edit.
            this.treeOutputConn.SelectedNodes[0].Nodes.Clear();
        }

        /// <summary>
        /// Builds a new map from the job's single stored Cold id, so it holds at most one entry.
        /// </summary>
        private Dictionary<string, ColdConnectionVO> GetColdConnections()
        {
            Dictionary<string, ColdConnectionVO> contype = new Dictionary<string, ColdConnectionVO>();

            // Id 0 means no connection, and an id that FindColdByCode does not resolve also yields
            // an empty map.
            if (_job.XMLConfig.CTeColdConnectionID != 0)
            {
                var cold = _outputConnectionService.FindColdByCode(_job.XMLConfig.CTeColdConnectionID);

                if (cold != null)
                {
                    // The key is CTEEntrada when the metadata file name contains it, otherwise
                    // CTE.
                    var typeDataKey = cold.metadataFile.ToLower().IndexOf(CTEEntrada) != -1 ? CTEEntrada : CTE;

                    contype.Add(typeDataKey, cold);
                }
            }

            return contype;
        }
        #endregion

        /// <summary>
        /// The integration type is inferred from substrings of the library path. An unrecognised
        /// name opens the selector with Custom. An empty path opens nothing.
        /// </summary>
        private void btnFindIntegration_Click(object sender, EventArgs e)
        {
            // Lowercases the full path, so a folder name holding one of the substrings also
            // matches, unlike txtDll_ValueChanged, which tests only the file name.
            var file = txtDll.Text.ToLower();

            if (!string.IsNullOrEmpty(file))
            {
                IntegrationType integrationType = IntegrationType.Custom;

                if (file.Contains("defaultintegration") || file.Contains("incepaintegration"))
                {
                    integrationType = IntegrationType.Default;
                }
                else if (file.Contains("databaseintegration"))
                {
                    integrationType = IntegrationType.Database;
                }

                // The inferred type is passed to the selection dialog.
                IntegrationSelectionDialog integrationSelectionDialog = new IntegrationSelectionDialog(integrationType);

                if (integrationSelectionDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only OK replaces _job.Integration, whose Name then fills the integration
                    // text box.
                    this._job.Integration = integrationSelectionDialog.Integration;
                    this.txtIntegration.Text = this._job.Integration.Name;

                    this.DoOperation();
                }
            }
        }

        private void btnCleanDLL_Click(object sender, EventArgs e)
        {
            // Both the path text and the job's FileIntegration are cleared.
            this.txtDll.Text = string.Empty;
            ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).FileIntegration = null;

            this.DoOperation();
        }

        private void txtDll_ValueChanged(object sender, EventArgs e)
        {
            if (!this.setting)
            {
                this._confirmFormClosing = true;
            }

            // enabled stays false for an empty path, so the integration text is cleared while the
            // two integration controls keep their previous enabled state.
            bool enabled = false;
            if (!string.IsNullOrEmpty(txtDll.Text))
            {
                // FileInfo.Name drops the folder, e.g. C:\libs\DatabaseIntegration.dll gives
                // databaseintegration.dll and so the Database type.
                string file = new FileInfo(this.txtDll.Text).Name.ToLower();
                IntegrationType integrationType = IntegrationType.Custom;

                if (!string.IsNullOrEmpty(file))
                {
                    if (file.Contains("defaultintegration") || file.Contains("incepaintegration"))
                    {
                        integrationType = IntegrationType.Default;
                    }
                    else if (file.Contains("databaseintegration"))
                    {
                        integrationType = IntegrationType.Database;
                    }
                }

                // Only a recognised library lets the user pick an integration; a custom library
                // disables the controls and clears the text.
                enabled = integrationType != IntegrationType.Custom;

                this.txtIntegration.Enabled = enabled;
                this.btnFindIntegration.Enabled = enabled;
            }
            if (!enabled)
            {
                this.txtIntegration.Text = string.Empty;
            }

            this.DoOperation();
        }

        private void txtIntegration_ValueChanged(object sender, EventArgs e)
        {
            if (!this.setting)
            {
                this._confirmFormClosing = true;
            }

            // The clean button is enabled only while an integration name is shown.
            this.btnCleanIntegration.Enabled = !string.IsNullOrEmpty(this.txtIntegration.Text);

            this.DoOperation();
        }

        private void btnCleanIntegration_Click(object sender, EventArgs e)
        {
            this.txtIntegration.Text = string.Empty;
            // The job's integration is cleared directly, since the text change alone only updates
            // the clean button.
            this._job.Integration = null;
            this.btnFindIntegration.Focus();

            this.DoOperation();
        }

        private void btnInput_Click(object sender, EventArgs e)
        {
            // Opens the chooser for whichever source radio button is checked; with none checked
            // only DoOperation runs.
            if (rbFile.Checked)
            {
                // The File and Database branches build the same dialog in entry mode with event
                // mode off, differing only in the connection kind.
                SelectInputConnectionDialog selectInputDialog = new SelectInputConnectionDialog(OutputConnectionEnum.File, true, _job.kind, _currentConnectionId, ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job), isEvent: false, isEntry: true);

                //Abre a tela para a escolha da conexão de saída XML-File
                if (selectInputDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog may return no connection, which shows as an empty text.
                    _job.InputConnection = selectInputDialog.Connection;

                    txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
                }
            }
            else if (rbEmailExclusive.Checked)
            {
                // The third argument is true for an exclusive account and false for a shared one;
                // the executor is looked up from the job id.
                EmailAccountSelectionDialog emailAccountSelectionDialog = new EmailAccountSelectionDialog(false, this.FindExecutorByJobId(_job.id), true, _job.id);

                if (emailAccountSelectionDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen account is kept in this field for FillJobVO, which gives the
                    // exclusive account precedence over a shared one chosen earlier.
                    this.emailExclusive = emailAccountSelectionDialog.EmailAccount;
                    this.txtInputConn.Text = this.emailExclusive.Email;
                    ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).InputConnection = null;

                }
            }
            else if (rbEmailShared.Checked)
            {
                EmailAccountSelectionDialog emailAccountSelectionDialog = new EmailAccountSelectionDialog(false, this.FindExecutorByJobId(_job.id), false, _job.id);

                if (emailAccountSelectionDialog.ShowDialog() == DialogResult.OK)
                {
                    // Stored for FillJobVO, which uses it only when no exclusive account is set.
                    this.emailShared = emailAccountSelectionDialog.EmailAccount;
                    this.txtInputConn.Text = this.emailShared.Email;
                    ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job).InputConnection = null;

                }
            }
            else if (rbDatabase.Checked)
            {
                SelectInputConnectionDialog selectInputDialog = new SelectInputConnectionDialog(OutputConnectionEnum.Database, true, _job.kind, _currentConnectionId, ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job), isEvent: false, isEntry: true);

                //Abre a tela para a escolha da conexão de saída Banco de Dados
                if (selectInputDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Among the source branches only this one marks the form as changed.
                    _confirmFormClosing = true;

                    _job.InputConnection = selectInputDialog.Connection;

                    txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
                }
            }

            DoOperation();
        }

        private void btnDllFind_Click(object sender, EventArgs e)
        {
            // Only OK replaces the library path.
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDll.Text = this.openFileDialog.FileName;
                this.DoOperation();
            }
        }

        private void btnERPReturn_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen folder becomes the confirmation directory, which FillJobVO keeps only
                // while the ERP confirmation box is enabled and checked.
                txtConfirmationErpDirectory.Text = folderBrowserDialog.SelectedPath;
                this.DoOperation();
            }
        }
    }
}

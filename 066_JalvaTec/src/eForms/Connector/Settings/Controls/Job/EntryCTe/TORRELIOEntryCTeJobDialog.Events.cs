/*
 * Event handlers for a dialog that edits one CT-e job. Most handlers follow one pattern: open a
 * selection dialog or clear a field, store the result on the shared `_job` object or its
 * `XMLConfig`, show the chosen name in a text box, and then call `DoOperation`. CNPJ handlers work
 * on two list controls, `_cnpjControl` and `_cnpjBlockedControl`, through the same add, update and
 * remove calls. The event-notification handlers filter the event types offered by
 * `EntryEventEmailDialog` against the notifications already on the job. Turning on event
 * processing checks every linked Cold connection for an events table, and saving pushes DFe
 * settings to `DFeHelper` before the dialog result is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.InstalledDevice;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.TorrelioConnection;
using JalvaTec.eForms.VO.Hardware;
using JalvaTec.eForms.VO.License;
using JalvaTec.Services.Business.Email;
using JalvaTec.eForms.VO.Enum;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.VO.FileDropper;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Services.Business.GeneratedJob;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Process;
using JalvaTec.eForms.Services.Business.ProcessService;
using JalvaTec.eForms.Services.Business.FileDropperService;
using JalvaTec.eForms.Services.Business.JobService;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public partial class TORRELIOEntryCTeJobDialog : Form
    {
        #region Form Behavior
        
        /// <summary>
        /// Changing the input choice clears the typed connection, both cached email selections and
        /// the job's input connection, but only while `setting` is false. `DoOperation` runs in
        /// either case.
        /// </summary>
        private void rbtInput_ValueChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                // Records that the user made a change; the form-closing logic reads this flag.
                _confirmFormClosing = true;
                txtInputConn.Text = string.Empty;
                emailShared = null;
                emailExclusive = null;
                // The text box, the two email fields and `_job.InputConnection` are cleared
                // together so none of them keeps pointing at the previous connection.
                _job.InputConnection = null;
            }
            DoOperation();
        }

        /// <summary>
        /// `BeforeCheckStateChanged` fires before the box flips, so `Checked` still holds the old
        /// value. `false` here means the user is turning the option on. Setting `e.Cancel` keeps
        /// the box unchecked.
        /// </summary>
        private void chkProcessEvents_BeforeCheckStateChanged(Object sender, CancelEventArgs e)
        {
            if (!chkProcessEvents.Checked)
            {
                // The notification group is enabled whenever the option is turned on. The event
                // panel is enabled only if a sender email is already chosen, which matches how
                // `btnFindEmail_Click` and `btnClearEmail_Click` toggle `eventPanel`.
                groupNotificacao.Enabled = true;

                if (!string.IsNullOrEmpty(txtEmailRemetente.Text))
                {
                    eventPanel.Enabled = true;
                }

                //CONSULTA AS CONEXÕES COLD
                foreach (KeyValuePair<string, ColdConnectionVO> connectionColdKeyVaue in _coldConnectionlist)
                {
                    // `_coldService` is shared, so `ConnectionData` must be set to this connection
                    // before `TableExists` or `CreateEventTable` is called on it. For a table name
                    // of DOCS, the table checked is DOCS_EVT.
                    ColdConnectionVO coldConnectionVO = connectionColdKeyVaue.Value;
                    _coldService.ConnectionData = coldConnectionVO;
                    try
                    {
                        // The loop does not stop after a cancel, so later connections are still
                        // checked and may prompt. Nothing resets `e.Cancel` to false, so a single
                        // failure keeps the box unchecked.
                        if (!_coldService.TableExists(coldConnectionVO.tablename + "_EVT"))
                        {
                            // The user is asked whether to create the event structure now. On Yes,
                            // `CreateEventTable` receives the base table name, not the `_EVT`
                            // name.
                            if (Utility.ShowQuestion(string.Format("A conexão Cold '{0}' ID {1}, ligada ao job, ainda não possui a estrutura para armazenamento de eventos criada.\nDeseja criar esta estrutura agora?",
                                                                     coldConnectionVO.name, coldConnectionVO.id)) == System.Windows.Forms.DialogResult.Yes)
                            {
                                try
                                {
                                    _coldService.CreateEventTable(coldConnectionVO.tablename);
                                    Utility.ShowInformation(string.Format("Estrutura de eventos criada com sucesso para a conexão Cold '{0}'.", coldConnectionVO.name));
                                }
                                catch (Exception ex)
                                {
                                    // If creation fails, the user is warned, the exception goes to
                                    // the event viewer under the settings source name, and the
                                    // check is cancelled.
                                    Utility.ShowMessageBox(string.Format("A opção 'Processar eventos' não pode ser habilitada no job,\npois não foi possível criar a estrutura de armazenamento de eventos\nno banco de dados da conexão Cold '{0}'.", coldConnectionVO.name), MessageEnum.Warning);
                                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                                    e.Cancel = true;
                                }
                            }
                            else
                            {
                                // If the user declines to create the structure, the option stays
                                // off and a warning explains why.
                                Utility.ShowMessageBox(string.Format("A opção 'Processar eventos' não pode ser habilitada no job, pois a conexão Cold '{0}'\nainda não possui a estrutura para armazenamento de eventos criada.", coldConnectionVO.name), MessageEnum.Warning);
                                e.Cancel = true;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // This outer catch handles failures of `TableExists` itself, such as being
                        // unable to reach the Cold database. The result is the same cancel and
                        // log.
                        Utility.ShowMessageBox(string.Format("A opção 'Processar eventos' não pode ser habilitada no job, pois não foi possível\nconectar no banco de dados da conexão Cold '{0}' para verificar a\nestrutura de armazenamento de eventos.", coldConnectionVO.name), MessageEnum.Warning);
                        JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                // Turning the option off only disables both panels and touches no database.
                groupNotificacao.Enabled = false;
                eventPanel.Enabled = false;
            }
        }

        private void btnAddCNPJ_Click(object sender, EventArgs e)
        {
            // The dialog receives the full current CNPJ list. Only an OK result adds the CNPJ and
            // marks the form changed, while `DoOperation` runs either way.
            CnpjDialog cnpjDialog = new CnpjDialog(_cnpjControl.GetAllCnpj());
            if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _cnpjControl.AddCnpj(cnpjDialog.Cnpj);
            }
            DoOperation();
        }

        private void btnEditCNPJ_Click(object sender, EventArgs e)
        {
            EditCnpj();
        }

        private void EditCnpj()
        {
            // `SelectedCnpj` returns null or empty when nothing is selected. In that case a
            // warning is shown instead of opening the dialog.
            string selectedCnpj = _cnpjControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(selectedCnpj))
            {
                CnpjDialog cnpjDialog = new CnpjDialog(_cnpjControl.GetAllCnpj());
                cnpjDialog.Cnpj = selectedCnpj;
                if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    // Both the new value and the old selected value are passed so the control can
                    // replace the right entry.
                    _cnpjControl.UpdateCnpj(cnpjDialog.Cnpj, selectedCnpj);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", MessageEnum.Warning);
            }
            DoOperation();
        }

        #region Events

        /// <summary>
        /// Evento para editar um email de Notificacao Evento
        /// </summary>
        private void EditEventEmail()
        {
            // Builds the list of event types offered for editing. It starts from the dialog's
            // default `EventTypes`, removes every type already configured on the job, then adds
            // back the selected notification's own type so it stays selectable.
            if (_eventControl.SelectedEvent() != null)
            {
                EntryEventEmailDialog dialog = new EntryEventEmailDialog();

                dialog.Notifications = _eventControl.SelectedEvent();
            
                JalvaTec.eForms.Services.Business.TorrelioJob.Notifications notification = dialog.Notifications;
                List<string> eventTypes = dialog.EventTypes;

                foreach (JalvaTec.eForms.Services.Business.TorrelioJob.Notifications existingNotification in _job.XMLConfig.EventsNotifications.notifications)
                {
                    string curEventType = string.Empty;
                    foreach (string curEventTypee in eventTypes)
                    {
                        // Stored types may carry a " NF-e" suffix that the option list lacks, so
                        // the suffix is stripped before comparing. For example, a stored "X NF-e"
                        // matches the option "X".
                        if (curEventTypee == existingNotification.EventType.Replace(" NF-e", ""))
                        {
                            curEventType = curEventTypee;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(curEventType))
                    {
                        // At most one option is removed per configured notification, because the
                        // inner loop breaks on the first match.
                        eventTypes.Remove(curEventType);
                    }
                }

                // The suffix is stripped here as well so the re-added type has the same form as
                // the other options. The list is then sorted with the re-added entry included.
                notification.EventType = notification.EventType.Replace(" NF-e", "");
                eventTypes.Add(notification.EventType);
                eventTypes.Sort();
               
                dialog.EventTypes = eventTypes;
                dialog.Notifications = _eventControl.SelectedEvent();
            
                notification = dialog.Notifications;

                // The event type list is assigned before the selection is set, so the current type
                // already exists among the options when it is preselected.
                dialog.SetSelectedEventType(notification.EventType);

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    // On OK, the first notification whose suffix-stripped type equals
                    // `eventTypeEdit` gets the dialog's type, recipients and body/subject ID.
                    List<JalvaTec.eForms.Services.Business.TorrelioJob.Notifications> notifications = _eventControl.Notifications;
                    foreach (JalvaTec.eForms.Services.Business.TorrelioJob.Notifications curNotifications in notifications)
                    {
                        if (curNotifications.EventType.Replace(" NF-e", "") == dialog.eventTypeEdit)
                        {
                            curNotifications.EventType = dialog.Notifications.EventType;
                            curNotifications.Dest = dialog.Notifications.Dest;
                            curNotifications.BodySubjectID = dialog.Notifications.BodySubjectID;
                            break;
                        }
                    }
                    // Assigning the list back to `Notifications` pushes the edited entry into the
                    // control.
                    _eventControl.Notifications = notifications;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhuma notificação selecionada. Selecionar uma notificação antes de solicitar a edição",
                                     MessageEnum.Warning);
            }
            DoOperation();
        }

        #endregion

        private void btnRemoveCNPJ_Click(object sender, EventArgs e)
        {
            // Removal needs both a selection and a Yes answer. The form is marked changed only
            // after the CNPJ is actually removed.
            string selectedCnpj = _cnpjControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(selectedCnpj))
            {
                if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
                {
                    _cnpjControl.RemoveCnpj(selectedCnpj);
                    _confirmFormClosing = true;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
            }
            DoOperation();
        }

        #region Evento Notificacao

        /// <summary>
        /// Evento para pesquisar conta de email remetente do evento de notificação
        /// </summary>
        private void btnFindEmail_Click(object sender, EventArgs e)
        {
            // The sender account's ID is stored in `XMLConfig` and its address is shown.
            // `eventPanel` is enabled because event emails now have a sender.
            JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog dialog = new JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog(false);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                EmailAccountVO account = dialog.EmailAccount;
                txtEmailRemetente.Text = account.Email;
                _job.XMLConfig.EventsNotificationsEmailAccountId = account.Id;
                eventPanel.Enabled = true;
            }
            DoOperation();
        }

        /// <summary>
        /// Evento para limpar conta de email remetente do evento de notificação
        /// </summary>
        private void btnClearEmail_Click(object sender, EventArgs e)
        {
            txtEmailRemetente.Text = string.Empty;
            // `InitField.iNumberOpt` is the "no account" value; the B2B account and body/subject
            // clears use it too. The event panel is disabled with it.
            _job.XMLConfig.EventsNotificationsEmailAccountId = InitField.iNumberOpt;
            eventPanel.Enabled = false;
            DoOperation();
        }

        /// <summary>
        /// Evento para adicionar um email de Notificacao Evento
        /// </summary>
        private void btnAddEmail_Click(object sender, EventArgs e)
        {
            // Offers only event types not yet configured, using the same suffix-stripped filtering
            // as editing but without adding any type back.
            EntryEventEmailDialog dialog = new EntryEventEmailDialog();
            List<string> eventTypes = dialog.EventTypes;

            foreach (JalvaTec.eForms.Services.Business.TorrelioJob.Notifications notification in _job.XMLConfig.EventsNotifications.notifications)
            {
                string curEventType = string.Empty;
                foreach (string curEventTypee in eventTypes)
                {
                    if (curEventTypee == notification.EventType.Replace(" NF-e", ""))
                    {
                        curEventType = curEventTypee;
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(curEventType))
                {
                    eventTypes.Remove(curEventType);
                }
            }

            // If every type is already configured, the user is told so and the method returns
            // before `DoOperation` runs.
            if (eventTypes.Count == 0)
            {
                Utility.ShowMessageBox("Não há tipos novos de eventos para adicionar.", MessageEnum.Information);
                return;
            }

            eventTypes.Sort();
            dialog.EventTypes = eventTypes;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                // The notification built in the dialog is added to the control only on OK.
                _eventControl.AddEvent(dialog.Notifications);
            }
            DoOperation();
        }

        /// <summary>
        /// Evento para editar um email de Notificacao Evento
        /// </summary>
        private void btnEditEmail_Click(object sender, EventArgs e)
        {
            EditEventEmail();
        }

        /// <summary>
        /// Evento para remover um email de Notificacao Evento
        /// </summary>
        private void btnRemoveEmail_Click(object sender, EventArgs e)
        {

            // The index of the selected notification is found by exact `EventType` equality with
            // no suffix stripping. The entry at that index is removed and the list is written back
            // to the control.
            JalvaTec.eForms.Services.Business.TorrelioJob.Notifications selectedNotification = _eventControl.SelectedEvent();
            if (selectedNotification != null)
            {
                if (Utility.ShowMessageBox("Deseja remover esta notificação?", MessageEnum.Question) == DialogResult.Yes)
                {
                    List<JalvaTec.eForms.Services.Business.TorrelioJob.Notifications> notifications = _eventControl.Notifications;
                    int counter = 0;
                    foreach (JalvaTec.eForms.Services.Business.TorrelioJob.Notifications notification in notifications)
                    {
                        if (notification.EventType == selectedNotification.EventType)
                        {
                            break;
                        }
                        counter++;
                    }

                    notifications.RemoveAt(counter);
                    _eventControl.Notifications = notifications;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhuma notificação selecionada. Selecionar uma notificação antes de solicitar a remoção",
                                     MessageEnum.Warning);
            }
        }
        #endregion

        #region CTe Formulary
        private void btnFindSVCRSCTe_Click(object sender, EventArgs e)
        {
            // Only CT-e output connections are offered. The chosen connection is cast to
            // `CteConnectionVO`, and a null result shows an empty name. `DoOperation` runs only on
            // OK.
            SelectOutputConnectionDialog selectOutputConnectionDialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);

            if (selectOutputConnectionDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                _job.SVCRSConnection = (CteConnectionVO)selectOutputConnectionDialog.Connection;
                txtSVCRSCTeConnection.Value = _job.SVCRSConnection == null ? string.Empty : _job.SVCRSConnection.name;
                DoOperation();
            }
        }


        private void btnCleanSVCRSCTe_Click(object sender, EventArgs e)
        {
            // Clearing empties both the text box and `_job.SVCRSConnection`, then re-runs
            // `DoOperation`.
            txtSVCRSCTeConnection.Text = string.Empty;
            _job.SVCRSConnection = null;
            DoOperation();
        }

        private void btnFindSVCSPCTe_Click(object sender, EventArgs e)
        {
            // Same flow as the SVCRS picker, but it fills `SVCSPConnection`.
            SelectOutputConnectionDialog selectOutputConnectionDialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);

            if (selectOutputConnectionDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                _job.SVCSPConnection = (CteConnectionVO)selectOutputConnectionDialog.Connection;
                txtSVCSPCTeConnection.Value = _job.SVCSPConnection == null ? string.Empty : _job.SVCSPConnection.name;
                DoOperation();
            }
        }
        private void btnCleanSVCSPCTe_Click(object sender, EventArgs e)
        {
            // Clearing empties both the text box and `_job.SVCSPConnection`.
            txtSVCSPCTeConnection.Text = string.Empty;
            _job.SVCSPConnection = null;
            DoOperation();
        }


        private void btnInputEvents_Click(object sender, EventArgs e)
        {
            // Offers file or database input connections. The dialog receives the job kind, the
            // current event connection ID and the job itself.
            SelectInputConnectionDialog selectInputConnectionDialog =
                new SelectInputConnectionDialog(OutputConnectionEnum.OnlyFileAndDB, true, _job.kind, _currentEventConnectionId, _job, true, false);
            System.Windows.Forms.DialogResult result = selectInputConnectionDialog.ShowDialog(this);

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The result is stored in `InputConnectionToERPFiles`, and a null connection shows
                // an empty name.
                _job.InputConnectionToERPFiles = selectInputConnectionDialog.Connection;
                txtInputEventsConn.Value = _job.InputConnectionToERPFiles == null ? string.Empty : _job.InputConnectionToERPFiles.name;
            }
            DoOperation();
        }
        #endregion

        /// <summary>
        /// Evento para limpar a conta de email B2B do job
        /// </summary>
        private void btnClearEmailAccount_Click(object sender, EventArgs e)
        {
            // The B2B account ID goes back to the shared "none" value `InitField.iNumberOpt`.
            txtB2BEmail.Text = string.Empty;
            _job.B2BEmailAccountId = InitField.iNumberOpt;
            DoOperation();
        }
        private void btnClearBodySubject_Click(object sender, EventArgs e)
        {
            txtB2BBodySubject.Text = string.Empty;
            // The B2B body/subject ID is reset to the same "none" value.
            _job.B2BBodySubjectId = InitField.iNumberOpt;
            DoOperation();
        }

        private void btnFindBodySubject_Click(object sender, EventArgs e)
        {
            // Unlike the CT-e pickers, this dialog is shown without an owner window. On OK, both
            // the displayed name and the job's ID are updated.
            JalvaTec.Connector.Settings.Controls.General.EmailBodySubjectSelectionDialog dialog = new JalvaTec.Connector.Settings.Controls.General.EmailBodySubjectSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtB2BBodySubject.Text = dialog.BodySubject.Name;
                _job.B2BBodySubjectId = dialog.BodySubject.Id;
            }
            DoOperation();
        }

        private void btnFindEmailAccount_Click(object sender, EventArgs e)
        {
            // The same email account picker as for event sender selection, but the result goes to
            // the B2B account fields.
            JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog dialog = new JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog(false);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtB2BEmail.Text = dialog.EmailAccount.Email;
                _job.B2BEmailAccountId = dialog.EmailAccount.Id;
            }
            DoOperation();
        }

        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            // When a numeric editor rejects input, its last valid value is restored and focus may
            // leave, so the user is not trapped in the field.
            e.RetainFocus = false;
            ((UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        #region Formulary

        private void ultraButton2_Click(object sender, EventArgs e)
        {
            // The picker starts from a new `FormularyCTe`. On OK, the chosen object is stored on
            // the job and its `SettingsName` is displayed.
            JalvaTec.Connector.Settings.Controls.CTeFormulary.SelectCTeFormularyDialog formL = new JalvaTec.Connector.Settings.Controls.CTeFormulary.SelectCTeFormularyDialog();
            formL.FormularyCTe = new FormularyCTe();

            if (formL.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                txtFormularyCTe.Text = formL.FormularyCTe.Config.SettingsName;
                _job.FormularyCTe = formL.FormularyCTe;
            }
            DoOperation();
        }

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            // Clears the formulary on both the job and the text box.
            _job.FormularyCTe = null;
            txtFormularyCTe.Text = string.Empty;
        }
        #endregion

        #region Dfe

        private void NumericValueChanged(object sender, EventArgs e)
        {
            // Numeric changes only re-run `DoOperation`.
            DoOperation();
        }

        private void cbNegativeManifestation_CheckedChanged(object sender, EventArgs e)
        {
            DoOperation();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // In a central environment, the CCe path is copied from the central formulary control
            // only when it is non-empty. An empty box leaves the earlier `XMLConfig.CCe` value
            // unchanged.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !string.IsNullOrEmpty(_centralFormularyControl.txtCCePath.Text))
            {
                _job.XMLConfig.CCe = _centralFormularyControl.txtCCePath.Text;
            }

            if (chkDFeConsultNotReceivedDocuments.Checked)
            {
                // When DFe consultation is enabled, this config is built from the job's
                // certificate, consult kind, start date and the UF of `CTeDfeConnection`, with the
                // document kind fixed to CT-e.
                DFeConfigVO config = new DFeConfigVO()
                {
                    Certificate = _job.CertName,
                    ConsultKind = _job.DFeConsultKind,
                    StartConsultDate = _job.AuthDateDFeConsult,
                    DocumentKind = DFeDocumentKindEnum.CTe,
                    UF = _job.CTeDfeConnection.uf
                };

                // `certifiedChange` is true only when an old certificate was recorded and differs
                // from the current one. For example, old "A" and new "B" give true, while an old
                // null gives false.
                bool certifiedChange = _oldCertiticate != null && !_oldCertiticate.Equals(this.Job.CertName);

                // Passes the current CNPJs together with the CNPJ list from before editing, so the
                // helper receives both sets along with the certificate-change flag.
                JalvaTec.eForms.Connector.Settings.Util.DFeHelper.UpdateCnpjsDFe(_cnpjControl.GetAllCnpj(), _oldDfeCnpjList, config, certifiedChange);
            }

            // When no Cold connection is listed, `DialogResult` comes from
            // `JobContainsColdConnection` over the job's link component. Otherwise this method
            // leaves `DialogResult` as it was.
            if (_coldConnectionlist.Count() == 0 || _coldConnectionlist == null)
            {
                DialogResult = Utility.JobContainsColdConnection(_job.TORRELIOLinkComponent);
            }
        }

        #endregion

        #region Cst

        private void btnDFeOutput_Click(object sender, EventArgs e)
        {
            SelectOutputConnectionDialog selectOutputConnectionDialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);

            if (selectOutputConnectionDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Stores both the typed connection and its ID in `XMLConfig.CTeConnectionDFeID`.
                // The UF of this connection feeds the DFe config on save.
                _job.CTeDfeConnection = (CteConnectionVO)selectOutputConnectionDialog.Connection;
                _job.XMLConfig.CTeConnectionDFeID = selectOutputConnectionDialog.Connection.id;
                txtDFeOutput.Text = selectOutputConnectionDialog.Connection.name;
                DoOperation();
            }
        }

        private void btnCleanDFeOutput_Click(object sender, EventArgs e)
        {
            _job.CTeDfeConnection = null;
            // Clearing resets the DFe connection ID to 0, not to `InitField.iNumberOpt`.
            _job.XMLConfig.CTeConnectionDFeID = 0;
            txtDFeOutput.Text = "";
            DoOperation();
        }

        #endregion

        #region Nomenclatura
        private void chkDontIntegrateEventsCstats_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox only re-runs `DoOperation`.
            DoOperation();
        }
        #endregion

        #region AutoCompleteComboBox

        private void cmbNomenclature_Leave(object sender, EventArgs e)
        {
            // A null combo text is treated as empty, so blank text never resets the value.
            string nomenclature = cmbNomenclature.Text == null ? string.Empty : cmbNomenclature.Text;
            List<string> nomeclaturesList = _exportFileFormatList.Select(x => x.Name).ToList();

            // When the typed text matches no name in `_exportFileFormatList`, the combo value is
            // reset to 0 when focus leaves.
            if (!nomeclaturesList.Contains(nomenclature) && !string.IsNullOrWhiteSpace(nomenclature))
            {
                cmbNomenclature.Value = 0;
            }
            DoOperation();
        }

        #endregion
       
        #region General Settings
        private void btnSelecJobCertificate_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog dialog =
                new JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen certificate is kept in the `_certificate` field, and only its name is
                // shown. `DoOperation` runs only on OK.
                txtCertificateName.Text = dialog.Certificate.Nome;
                _certificate = dialog.Certificate;
                DoOperation();
            }
        }

        private void tabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
        }

        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog dialog =
                new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                // On OK, the chosen logo is stored on the job and its name is displayed.
                txtLogoName.Text = dialog.Logo.Name;
                _job.Logo = dialog.Logo;
                DoOperation();
            }
        }

        private void btnClearLogo_Click(object sender, EventArgs e)
        {
            txtLogoName.Text = string.Empty;
            // Clearing sets the job's logo to null and empties the name box.
            _job.Logo = null;
            DoOperation();
        }

        #endregion

        private void btnAddCNPJBlock_Click(object sender, EventArgs e)
        {
            // The blocked-CNPJ list uses the same add flow as the main list, but works on
            // `_cnpjBlockedControl`.
            CnpjDialog cnpjDialog = new CnpjDialog(_cnpjBlockedControl.GetAllCnpj());
            if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _cnpjBlockedControl.AddCnpj(cnpjDialog.Cnpj);
            }
            DoOperation();
        }

        private void btnEditCNPJBlock_Click(object sender, EventArgs e)
        {
            EditBlockCNPJ();
        }

        private void EditBlockCNPJ()
        {
            // Same edit flow as `EditCnpj`, applied to the blocked list.
            string selectedCnpj = _cnpjBlockedControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(selectedCnpj))
            {
                CnpjDialog cnpjDialog = new CnpjDialog(_cnpjBlockedControl.GetAllCnpj());
                cnpjDialog.Cnpj = selectedCnpj;
                if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _cnpjBlockedControl.UpdateCnpj(cnpjDialog.Cnpj, selectedCnpj);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", MessageEnum.Warning);
            }
            DoOperation();
        }

        private void btnRemoveCNPJBlock_Click(object sender, EventArgs e)
        {
            // Same remove flow as the main list: a selection and a Yes answer are required.
            string selectedCnpj = _cnpjBlockedControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(selectedCnpj))
            {
                if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
                {
                    _cnpjBlockedControl.RemoveCnpj(selectedCnpj);
                    _confirmFormClosing = true;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
            }
            DoOperation();
        }

        private bool VerifyCnpjCheckBoxChanged()
        {
            // Returns true when the `_setting` flag of either CNPJ control is true.
            if (_cnpjControl._setting)
                return _cnpjControl._setting;
            else
                return _cnpjBlockedControl._setting && _cnpjBlockedControl._setting;
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing marks the form as changed whenever either CNPJ control reports its
            // `_setting` flag.
            if (VerifyCnpjCheckBoxChanged())
            {
                _confirmFormClosing = true;
            }
        }
        #endregion

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void chxBlockDocumentsDuplicate_CheckedChanged(object sender, EventArgs e)
        {
            // Only re-runs `DoOperation`.
            DoOperation();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on an explicit dispose, then lets
            // the base `Form` release the window.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

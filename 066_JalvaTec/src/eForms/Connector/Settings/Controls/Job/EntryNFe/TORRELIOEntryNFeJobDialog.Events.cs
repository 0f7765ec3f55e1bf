/*
 * Handles the UI events of the NF-e entry job dialog, turning each button, checkbox and editor
 * event into a change on the job being edited (_job and its XMLConfig) or on the helper controls
 * for CNPJs, blocked CNPJs and event notifications. Most handlers follow one order: show a
 * selection or confirmation dialog, copy the chosen value into _job and the matching text box, set
 * _confirmFormClosing when the change is kept, then call DoOperation so the control state is
 * re-evaluated. The events-connection grid and the UF combo share state: RefreshEventGrid rebuilds
 * dtEventsConnection from _job.EventConnections and, through VerifyComboUFRequired and
 * ClearUFSelected, decides whether _ufRequired is set. Saving runs VerifyColdNFe before
 * FillFormularyValues, then updates the DFe CNPJ data and CFOP combinations.
 */
#region Imports ---------------------------------------------------------------
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Tools.NfeService;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Data;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;

using JalvaTec.eForms.Connector.Settings.Controls.Job.NFe;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Util;

using JalvaTec.License.SysPrinter;

using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Connector.Settings.Util;
using TORRELIO.Certificado.Sdk.Consulta.Model.ListaCertificados;
using TORRELIO.Certificado.Sdk.Consulta.Enum;
using System.Xml.Linq;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business.OutputConnection;

#endregion -------------------------------------------------------------------

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        #region Properties --------------------------------------------------*/

        #region operation
        /// <summary>
        /// Send edit event notification email
        /// </summary>
        private void EditEventEmail()
        {
            // Editing works only on the notification selected in _eventControl; with none selected
            // a warning is shown, and DoOperation still runs at the end either way.
            if (_eventControl.SelectedEvent() != null)
            {
                // The dialog's EventTypes starts with its full list; the loop below removes every
                // type that already has a notification in the job's XML config, so the edit can't
                // be moved onto a type that is already in use.
                EntryEventEmailDialog form = new EntryEventEmailDialog();
                form.Notifications = _eventControl.SelectedEvent();
                Notifications notification = form.Notifications;
                List<string> listEventType = form.EventTypes;

                foreach (Notifications not in ((XMLEntryConfigVO)_job.XMLConfig).EventsNotifications.notifications)
                {
                    string eventTypeRemove = string.Empty;
                    foreach (string eventType in listEventType)
                    {
                        // Stored types can carry the " NF-e" suffix while the dialog list holds
                        // bare names, so the suffix is stripped before comparing; a stored "X
                        // NF-e" matches a list entry "X".
                        if (eventType == not.EventType.Replace(" NF-e", ""))
                        {
                            // The match is only recorded here and removed after the inner loop,
                            // because removing from listEventType while it is being enumerated
                            // would make the foreach throw.
                            eventTypeRemove = eventType;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(eventTypeRemove))
                    {
                        listEventType.Remove(eventTypeRemove);
                    }
                }

                // The type of the notification being edited is put back without its suffix, since
                // the filtering above may have removed it, and the list is sorted so the dialog
                // shows it in order and can preselect it.
                notification.EventType = notification.EventType.Replace(" NF-e", "");
                listEventType.Add(notification.EventType);
                listEventType.Sort();
                form.EventTypes = listEventType;
                form.Notifications = _eventControl.SelectedEvent();
                notification = form.Notifications;
                // Preselects the current type so the dialog opens on the notification's own event
                // type.
                form.SetSelectedEventType(notification.EventType);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    // On OK, the entry whose suffix-stripped type equals form.eventTypeEdit is
                    // located and only its EventType, Dest and BodySubjectID are overwritten; the
                    // break stops at the first match.
                    List<Notifications> Notifications = _eventControl.Notifications;
                    foreach (Notifications eventChange in Notifications)
                    {
                        if (eventChange.EventType.Replace(" NF-e", "") == form.eventTypeEdit)
                        {
                            eventChange.EventType = form.Notifications.EventType;
                            eventChange.Dest = form.Notifications.Dest;
                            eventChange.BodySubjectID = form.Notifications.BodySubjectID;
                            break;
                        }
                    }
                    // The edited list is assigned back to _eventControl so its contents reflect
                    // the changed entry.
                    _eventControl.Notifications = Notifications;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhuma notificação selecionada. Selecionar uma notificação antes de solicitar a edição", MessageEnum.Warning);
            }
            DoOperation();
        }
        #endregion

        /// <summary>
        /// Remover CNPJ
        /// </summary>
        private void btnRemoveCNPJ_Click(object sender, EventArgs e)
        {
            // An empty or null CNPJ is treated as no selection and only produces the warning.
            string currentCnpj = _cnpjControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(currentCnpj))
            {
                if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
                {
                    // _confirmFormClosing is set only when the user confirms the removal.
                    _cnpjControl.RemoveCnpj(currentCnpj);
                    _confirmFormClosing = true;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
            }
            DoOperation();
        }

        #region Events buttons email
        private void btnFindEmail_Click(object sender, EventArgs e)
        {
            EmailAccountSelectionDialog dialog = new EmailAccountSelectionDialog(false);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen account's id is stored on the XML config and its address shown;
                // enabling eventPanel makes the notification editing available only once a sender
                // account exists.
                var emailSender = dialog.EmailAccount;
                txtEmailRemetente.Text = emailSender.Email;
                _job.XMLConfig.EventsNotificationsEmailAccountId = emailSender.Id;
                eventPanel.Enabled = true;
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        /// <summary>
        /// Limpar remetente de notificação de e-mail
        /// </summary>
        private void btnClearEmail_Click(object sender, EventArgs e)
        {
            txtEmailRemetente.Text = String.Empty;
            // InitField.iNumberOpt is stored as the "no account" id, and eventPanel is disabled so
            // notifications can't be edited without a sender.
            _job.XMLConfig.EventsNotificationsEmailAccountId = InitField.iNumberOpt;
            eventPanel.Enabled = false;
            _confirmFormClosing = true;
            DoOperation();
        }

        /// <summary>
        /// Adicionar notificação de evento por e-mail
        /// </summary>
        private void btnAddEmail_Click(object sender, EventArgs e)
        {
            // Same filtering as in EditEventEmail: types already present in the job config,
            // compared without the " NF-e" suffix, are removed, so a new notification can only use
            // a type not yet configured.
            EntryEventEmailDialog form = new EntryEventEmailDialog();
            List<string> listEventType = form.EventTypes;

            foreach (Notifications not in ((XMLEntryConfigVO)_job.XMLConfig).EventsNotifications.notifications)
            {
                string eventTypeRemove = string.Empty;
                foreach (string eventType in listEventType)
                {
                    if (eventType == not.EventType.Replace(" NF-e", ""))
                    {
                        eventTypeRemove = eventType;
                        break;
                    }
                }
                if (!String.IsNullOrEmpty(eventTypeRemove))
                {
                    listEventType.Remove(eventTypeRemove);
                }
            }

            // When every type is already taken, an information box is shown and the handler
            // returns before DoOperation runs.
            if (listEventType.Count == 0)
            {
                Utility.ShowMessageBox("Não há tipos novos de eventos para adicionar.", MessageEnum.Information);
                return;
            }

            listEventType.Sort();
            form.EventTypes = listEventType;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                // The new notification is added to _eventControl, from which the list is read back
                // on edit and removal.
                _eventControl.AddEvent(form.Notifications);
            }
            DoOperation();
        }

        /// <summary>
        /// Editar notificação de evento por e-mail
        /// </summary>
        private void btnEditEmail_Click(object sender, EventArgs e)
        {
            EditEventEmail();
        }

        /// <summary>
        /// Remover notificação de evento por e-mail
        /// </summary>
        private void btnRemoveEmail_Click(object sender, EventArgs e)
        {
            // Removal works on the selected notification; with none selected only a warning is
            // shown.
            Notifications notification = _eventControl.SelectedEvent();
            if (notification != null)
            {
                if (Utility.ShowMessageBox("Deseja remover esta notificação?", MessageEnum.Question) == DialogResult.Yes)
                {
                    List<Notifications> Notifications = _eventControl.Notifications;
                    // indexRow counts entries until the first one whose EventType equals the
                    // selected one, so entries are matched by type, not by reference, and the
                    // first entry with that type is the one removed.
                    int indexRow = 0;
                    foreach (Notifications not in Notifications)
                    {
                        if (not.EventType == notification.EventType)
                        {
                            break;
                        }
                        indexRow += 1;
                    }
                    Notifications.RemoveAt(indexRow);
                    // The shortened list is assigned back to _eventControl so the control shows
                    // the removal.
                    _eventControl.Notifications = Notifications;
                    _confirmFormClosing = true;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhuma notificação selecionada. Selecionar uma notificação antes de solicitar a remoção", MessageEnum.Warning);
            }
        }
        #endregion

        #region Events action
        /// <summary>
        /// Alterar conexão de entrada ao importar eventos
        /// </summary>
        private void btnInputEvents_Click(object sender, EventArgs e)
        {
            // The dialog is limited to file and database connections and opened with the job kind,
            // _currentEventConnectionId and the job itself; the chosen connection becomes
            // _job.InputConnectionToERPFiles, and a null result leaves the text box empty.
            SelectInputConnectionDialog inputDialog = new SelectInputConnectionDialog(OutputConnectionEnum.OnlyFileAndDB, true, _job.kind, _currentEventConnectionId, (TorrelioEntryJobVO)_job, true, false);
            if (inputDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _job.InputConnectionToERPFiles = inputDialog.Connection;
                txtInputEventsConn.Value = _job.InputConnectionToERPFiles == null ? string.Empty : _job.InputConnectionToERPFiles.name;
            }
            DoOperation();
        }
        #endregion

        #region Events B2B

        private void btnClearEmailAccount_Click(object sender, EventArgs e)
        {
            // iNumberOpt is stored as the "no account" id for the B2B sender, matching the cleared
            // text box.
            txtB2BEmail.Text = String.Empty;
            _job.B2BEmailAccountId = InitField.iNumberOpt;
            _confirmFormClosing = true;
            DoOperation();
        }

        private void btnClearBodySubject_Click(object sender, EventArgs e)
        {
            // iNumberOpt marks that no B2B body/subject template is selected.
            txtB2BBodySubject.Text = String.Empty;
            _job.B2BBodySubjectId = InitField.iNumberOpt;
            _confirmFormClosing = true;
            DoOperation();
        }

        private void btnFindBodySubject_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog dialog = new EmailBodySubjectSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // On OK the template's name is shown and its id stored; on cancel nothing changes
                // but DoOperation still runs.
                var bodySubject = dialog.BodySubject;
                txtB2BBodySubject.Text = bodySubject.Name;
                _job.B2BBodySubjectId = bodySubject.Id;
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        private void btnFindEmailAccount_Click(object sender, EventArgs e)
        {
            EmailAccountSelectionDialog dialog = new EmailAccountSelectionDialog(false);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // On OK the account's address is shown and its id stored as the B2B sender.
                txtB2BEmail.Text = dialog.EmailAccount.Email;
                _job.B2BEmailAccountId = dialog.EmailAccount.Id;
                _confirmFormClosing = true;
            }
            DoOperation();
        }
        #endregion

        #region Events NFe

        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // On an invalid numeric entry focus is allowed to leave and the editor is reset to
            // e.LastValidValue, so an invalid value never stays in the editor.
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Adicionar conexão de destino de eventos
        /// </summary>
        private void btnAddConnection_Click(object sender, EventArgs e)
        {
            // Only NF-e connections with an events web service are offered.
            SelectOutputConnectionDialog dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFeWithEventsWS, false, false, true);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Connections are compared by id; a duplicate is rejected with an information
                // message, otherwise it is added and the grid is rebuilt from
                // _job.EventConnections.
                var result = _job.EventConnections.Exists(conn => conn.id == dialog.Connection.id);
                if (!result)
                {
                    _confirmFormClosing = true;
                    _job.EventConnections.Add(dialog.Connection as NfeConnectionVO);
                    RefreshEventGrid(_job.EventConnections);
                }
                else
                {
                    Utility.ShowInformation(string.Format("A conexão '{0}' já está adicionada. Favor adicionar uma conexão diferente.", dialog.Connection.name));
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Remover conexão de destino de eventos
        /// </summary>
        private void btnRemoveConnection_Click(object sender, EventArgs e)
        {
            // SelectedEvent returns -1 when no row is selected or the row has no id cell, so any
            // id of 0 or below is handled as no selection.
            var selectedId = SelectedEvent();
            if (selectedId > 0)
            {
                if (Utility.ShowMessageBox("Deseja remover esta conexão?", MessageEnum.Question) == DialogResult.Yes)
                {
                    _confirmFormClosing = true;
                    // RemoveAll drops every connection with the selected id, and the grid is
                    // rebuilt so it matches the list.
                    _job.EventConnections.RemoveAll(conn => conn.id == selectedId);
                    RefreshEventGrid(_job.EventConnections);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a remoção.", MessageEnum.Warning);
            }
            DoOperation();
        }

        /// <summary>
        /// Refresh the list of connections to call sefaz for events
        /// </summary>
        private void RefreshEventGrid(List<NfeConnectionVO> connections)
        {
            // The table is cleared first so it always mirrors the given list; each row shows id,
            // name, uf cast to NFeStatesEnum, and "Produção" when ambientType is 1, otherwise
            // "Homologação".
            dtEventsConnection.Rows.Clear();
            if (connections.Count > 0)
            {
                foreach (NfeConnectionVO conn in connections)
                {
                    dtEventsConnection.Rows.Add(conn.id, conn.name, (NFeStatesEnum)conn.uf, conn.ambientType == 1 ? "Produção" : "Homologação");
                }

                // Find returns the first connection with uf 91 or null; only a non-null result
                // makes the UF combo required, and the return skips the ClearUFSelected below.
                VerifyComboUFRequired(connections.Find(conn => conn.uf == 91));
                return;
            }

            // With an empty list the UF combo is reset to the blank entry and is not required.
            ClearUFSelected();
        }

        /// <summary>
        /// Carrega lista de ufs no combobox
        /// </summary>
        private void LoadComboUF()
        {
            // The name and value arrays are paired by index, so both must keep the same length and
            // order; entry 0 is a blank name with value 0, the value ClearUFSelected uses for "no
            // UF".
            string[] ufString = new string[] { "", "Rondônia", "Acre", "Amazonas", "Roraima", "Pará", "Amapá", "Tocantins", "Maranhão", "Piauí", "Ceará", "Rio Grande do Norte", "Paraíba", "Pernambuco", "Alagoas", "Sergipe", "Bahia", "Minas Gerais", "Espírito Santo", "Rio de Janeiro", "São Paulo", "Paraná", "Santa Catarina", "Rio Grande do Sul", "Mato Grosso do Sul", "Mato Grosso", "Goiás", "Distrito Federal" };
            int[] ufInt = new int[] { 0, 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53 };

            for (int index = 0; index < ufInt.Length; index++)
            {
                // Each dtUf row holds the numeric value followed by its display name.
                dtUf.Rows.Add(ufInt[index], ufString[index]);
            }
            setting = true;
        }

        /// <summary>
        /// Configura campo UF como obrigatório de acordo com a conexão virtual.
        /// </summary>
        /// <param name="result"></param>
        private void VerifyComboUFRequired(NfeConnectionVO result)
        {
            if (result != null)
            {
                // The required state is shown by the pale yellow back color together with the
                // _ufRequired flag.
                cmbUf.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                _ufRequired = true;
                return;
            }

            // Without such a connection the flag is turned off and the selection cleared, which
            // also resets the back color to white.
            _ufRequired = false;
            ClearUFSelected();
        }

        /// <summary>
        /// Ativa e desativa o combobox de UF
        /// </summary>
        private void EnabledAndDisableComboUF(bool isEnabled)
        {
            cmbUf.Enabled = isEnabled;

            // Disabling clears the selection and the required flag; enabling rebuilds the grid,
            // which recomputes the required state from the current connections.
            if (!isEnabled)
            {
                ClearUFSelected();
                return;
            }

            RefreshEventGrid(_job.EventConnections);
        }

        /// <summary>
        /// Limpa a seleção do combo UF
        /// </summary>
        private void ClearUFSelected()
        {
            // Value 0 selects the blank row added first by LoadComboUF.
            cmbUf.Value = 0;
            cmbUf.Appearance.BackColor = Color.White;
            _ufRequired = false;
        }

        private long SelectedEvent()
        {
            // Only the first selected row is read; its id cell is converted with Convert.ToInt64.
            ArrayList rowsSelected = Utility.RowsSelecteds(eventsConnGrid);
            if (rowsSelected.Count > 0)
            {
                UltraGridRow row = (UltraGridRow)rowsSelected[0];
                if (row.Cells.Exists("id"))
                {
                    return Convert.ToInt64(row.Cells["id"].Value);
                }
            }

            // -1 is the "nothing selected" result checked by btnRemoveConnection_Click.
            return -1;
        }
        #endregion

        #region Events checkbox
        private void chkIntegrateOnlyOldCstats_CheckedChanged(object sender, EventArgs e)
        {
            // The two cStat options exclude each other: checking one unchecks and disables the
            // other, and unchecking it enables the other again.
            if (chkIntegrateOnlyOldCstats.Checked)
            {
                chkDontIntegrateEventsCstats.Checked = false;
                chkDontIntegrateEventsCstats.Enabled = false;
            }
            else
            {
                chkDontIntegrateEventsCstats.Enabled = true;
            }

            DoOperation();
        }

        private void chkDontIntegrateEventsCstats_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of chkIntegrateOnlyOldCstats_CheckedChanged, so at most one of the two boxes
            // stays checked.
            if (chkDontIntegrateEventsCstats.Checked)
            {
                chkIntegrateOnlyOldCstats.Checked = false;
                chkIntegrateOnlyOldCstats.Enabled = false;
            }
            else
            {
                chkIntegrateOnlyOldCstats.Enabled = true;
            }

            DoOperation();
        }

        #endregion

        #region Events boolean
        /// <summary>
        /// Selecionar definição de campo dinâmico
        /// </summary>
        private void btnFindDefinition_Click(object sender, EventArgs e)
        {
            DynamicFieldDefinitionSelectionDialog dialog = new DynamicFieldDefinitionSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The whole definition object is stored on the job and only its name is shown.
                var definition = dialog.DynamicFieldDefinition;
                txtDynDefinition.Text = definition.Name;
                _job.DynamicField = definition;
            }
            DoOperation();
        }

        /// <summary>
        /// Limpar definição de campo dinâmico selecionada
        /// </summary>
        private void btnClearDefinition_Click(object sender, EventArgs e)
        {
            txtDynDefinition.Text = string.Empty;
            // Clearing sets the job's DynamicField to null, the same state VerifyColdNFe leaves
            // when printing is reset.
            _job.DynamicField = null;
            DoOperation();
        }
        #endregion

        #region Events Cold NFe
        /// <summary>
        ///Seleciona a conexão de contingência para processar os documentos no ambiente de autorização SVCAN
        /// </summary>
        private void btnFindSVCANNFe_Click(object sender, EventArgs e)
        {
            // Only NF-e connections are offered; the result is cast to NfeConnectionVO, and
            // DoOperation runs only on OK, unlike the clear button.
            SelectOutputConnectionDialog connDialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, false, false);
            if (connDialog.ShowDialog(this) == DialogResult.OK)
            {
                _job.SVCANNFeConnection = (NfeConnectionVO)connDialog.Connection;
                txtSVCANNFeConnection.Value = _job.SVCANNFeConnection == null ? string.Empty : _job.SVCANNFeConnection.name;
                DoOperation();
            }
        }

        /// <summary>
        ///Limpa a conexão de contingência selecionada
        /// </summary>
        private void btnCleanSVCANNFe_Click(object sender, EventArgs e)
        {
            txtSVCANNFeConnection.Text = string.Empty;
            // Clearing both the text box and the job field keeps screen and job in step.
            _job.SVCANNFeConnection = null;
            DoOperation();
        }

        /// <summary>
        ///Seleciona a conexão de contingência para processar os documentos no ambiente de autorização SVCRS
        /// </summary>
        private void btnFindSVCRSNFe_Click(object sender, EventArgs e)
        {
            // Same flow as the SVCAN selection, storing the chosen connection as the SVCRS
            // contingency connection.
            SelectOutputConnectionDialog connDialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, false, false);
            if (connDialog.ShowDialog(this) == DialogResult.OK)
            {
                _job.SVCRSNFeConnection = (NfeConnectionVO)connDialog.Connection;
                txtSVCRSNFeConnection.Value = _job.SVCRSNFeConnection == null ? string.Empty : _job.SVCRSNFeConnection.name;
                DoOperation();
            }
        }

        /// <summary>
        /// Limpa a conexão de contingência selecionada
        /// </summary>
        private void btnCleanSVCRSNFe_Click(object sender, EventArgs e)
        {
            txtSVCRSNFeConnection.Text = string.Empty;
            // Clears the SVCRS connection on the job and on screen.
            _job.SVCRSNFeConnection = null;
            DoOperation();
        }
        #endregion

        #region Events Cnpj Zone
        /// <summary>
        /// Adicionar CNPJ da Zona
        /// </summary>
        private void btAddCnpjZona_Click(object sender, EventArgs e)
        {
            // CnpjDialog receives the current list; after a CNPJ is added the grid is rebuilt from
            // listCnpjZone, so grid and list keep the same order.
            CnpjDialog dialog = new CnpjDialog(listCnpjZone);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                listCnpjZone.Add(dialog.Cnpj);
                grCnpjZona.Rows.Clear();
                foreach (string cnpj in listCnpjZone)
                {
                    grCnpjZona.Rows.Add(cnpj);
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Remover CNPJ da Zona
        /// </summary>
        private void btRemoveCnpjZona_Click(object sender, EventArgs e)
        {
            if (grCnpjZona.SelectedCells.Count > 0)
            {
                // The first selected cell's value is taken as the CNPJ; an empty value gets the
                // same warning as having no selection.
                string currentCnpj = Convert.ToString(grCnpjZona.SelectedCells[0].Value);
                if (!string.IsNullOrEmpty(currentCnpj))
                {
                    if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
                    {
                        // List.Remove takes out only the first equal string, and the grid is then
                        // rebuilt from the list.
                        listCnpjZone.Remove(currentCnpj);
                        grCnpjZona.Rows.Clear();
                        foreach (string cnpj in listCnpjZone)
                        {
                            grCnpjZona.Rows.Add(cnpj);
                        }
                        _confirmFormClosing = true;
                    }
                }
                else
                {
                    Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
                }
                DoOperation();
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
            }
        }
        #endregion

        #region Events Form
        private void NumericValueChanged(object sender, EventArgs e)
        {
            // Any change of a numeric editor re-evaluates the form state.
            DoOperation();
        }

        /// <summary>
        /// Do a call to validate the state of form controls
        /// </summary>
        /// <param name="sender">Control who sent event</param>
        /// <param name="e">EventArgs</param>
        private void cbNegativeManifestation_CheckedChanged(object sender, EventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// The order matters: VerifyColdNFe resets print settings before FillFormularyValues copies
        /// the form values into the job.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //Verify if cold connection order is null
            VerifyColdNFe();

            // Transfers formulary values
            FillFormularyValues();

            if (chkDFeConsultNotReceivedDocuments.Checked)
            {
                // The DFe config is built from job values that FillFormularyValues has just
                // filled, always with DFeDocumentKindEnum.NFe as document kind.
                var config = new DFeConfigVO() 
                {
                    Certificate = _job.CertName,
                    ConsultKind = _job.DFeConsultKind,
                    StartConsultDate = _job.AuthDateDFeConsult,
                    DocumentKind = DFeDocumentKindEnum.NFe,
                    UF = _job.UFDestConsult
                };

                // expanded is true when the certificate name or destination UF differ from the
                // values kept in _oldCertiticate and _oldUFDestConsult; same certificate with a
                // changed UF gives true, both unchanged gives false.
                var expanded = !_oldCertiticate.Equals(Job.CertName) || !(_oldUFDestConsult == _job.UFDestConsult);

                // The current CNPJ list is passed with the earlier list so
                // DFeHelper.UpdateCnpjsDFe can compare the two.
                DFeHelper.UpdateCnpjsDFe(_cnpjControl.GetAllCnpj(), _oldDfeCnpjList, config, expanded);
            }

            // With the CFOP combination option off, both the local list and the job config list
            // are emptied so no combinations are saved with the job.
            if (!cbUseCFOPCombinationForNegativeManifestation.Checked)
            {
                _cfopCombinations.Clear();
                _job.XMLConfig.CFOPCombinations.Clear();
            }

            // Verify if there are cold connection link
            if (_coldConnectionlist.Count() == 0 || _coldConnectionlist == null)
            {
                // Assigning DialogResult on a modal Form closes it with that value, here the
                // result of Utility.JobContainsColdConnection for the job's link component.
                DialogResult = Utility.JobContainsColdConnection(_job.TORRELIOLinkComponent);
            }
        }

       
        /// <summary>
        /// Clears the printing settings when the ambient is not central and no cold NF-e connection is set
        /// </summary>
        private void VerifyColdNFe()
        {
            // Outside a central ambient and with no cold NF-e connection id (0), all printing
            // settings are reset: print flag, dynamic field, printer, forms connection, raw data,
            // logo, and both formularies with their item quantities.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient
                && _job.XMLConfig.NFeColdConnectionID == 0)
            {
                _job.XMLConfig.PrintEntryDocuments = false;
                _job.DynamicField = null;
                _job.XMLConfig.PrinterId = 0;
                _job.XMLConfig.FormsConnectionId = 0;
                _job.XMLConfig.RawData = string.Empty;
                _job.Logo = null;
                // Prevent IsCentralAmbient = true to delete formularys
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _job.XMLConfig.Formulary1 = null;
                    _job.XMLConfig.Formulary2 = null;
                    _job.XMLConfig.QtyItemsFormulary1 = 0;
                    _job.XMLConfig.QtyItemsFormulary2 = 0;
                }
            }
        }

        #endregion

        #region Events impressãoArquivos
        private void cmbNomenclature_Leave(object sender, EventArgs e)
        {
            // A null Text is read as empty; text that is not blank and matches no export format
            // name resets the combo to 0, while blank text is left as is.
            string value = cmbNomenclature.Text == null ? string.Empty : cmbNomenclature.Text;
            if (_exportFileFormatList.Select(x => x.Name).ToList().Contains(value) == false && !string.IsNullOrWhiteSpace(value))
                cmbNomenclature.Value = 0;
            DoOperation();
        }

        private void txtPJLHeader_AfterExitEditMode(object sender, EventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Selecionar impressora durável
        /// </summary>
        private void btnFindPrinter_Click(object sender, EventArgs e)
        {
            PrinterSelectionDialog dialog = new PrinterSelectionDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Printer id and name are stored only when the dialog returns a printer;
                // DoOperation runs only on OK.
                if (dialog.Printer != null)
                {
                    _job.XMLConfig.PrinterId = dialog.Printer.id;
                    txtPrinter.Text = dialog.Printer.name;
                }
                DoOperation();
            }
        }

        /// <summary>
        /// Selecionar conexão de formulário
        /// </summary>
        private void btnFindFormsConnection_Click(object sender, EventArgs e)
        {
            // Only form connections are offered; a null connection leaves the current one
            // unchanged.
            SelectOutputConnectionDialog dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyForm, true, true, false);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                var conn = dialog.Connection;
                if (conn != null)
                {
                    _job.XMLConfig.FormsConnectionId = conn.id;
                    txtFormsConnection.Text = conn.name;
                }
                DoOperation();
            }
        }

        /// <summary>
        /// Limpar conexão de formulário
        /// </summary>
        private void btnCleanFormsConnection_Click(object sender, EventArgs e)
        {
            // 0 is stored as "no forms connection", the same value VerifyColdNFe uses.
            _job.XMLConfig.FormsConnectionId = 0;
            txtFormsConnection.Text = string.Empty;
            DoOperation();
        }

        /// <summary>
        /// Limpar impressora durável
        /// </summary>
        private void btnCleanPrinter_Click(object sender, EventArgs e)
        {
            _job.XMLConfig.PrinterId = 0;
            txtPrinter.Text = string.Empty;
            DoOperation();
        }

        private void txtRawData_AfterExitEditMode(object sender, EventArgs e)
        {
            // The raw data text is copied to the job config each time editing ends.
            _job.XMLConfig.RawData = txtRawData.Text;
            DoOperation();
        }
        #endregion

        /// <summary>
        /// Do a call to open select certificate dialog
        /// </summary>
        private void btnSelecJobCertificate_Click(object sender, EventArgs e)
        {
            JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog certificateDialog = new JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog();
            if (certificateDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen certificate is kept in _certificate and its Nome shown; DoOperation
                // runs only on OK.
                txtCertificateName.Text = certificateDialog.Certificate.Nome;
                _certificate = certificateDialog.Certificate;
                DoOperation();
            }
        }

        /// <summary>
        /// Adicionar CNPJ de Bloqueio
        /// </summary>
        private void btnAddCNPJBlock_Click(object sender, EventArgs e)
        {
            // CnpjDialog receives all blocked CNPJs already present; the new one is added to
            // _cnpjBlockedControl only on OK.
            CnpjDialog dialog = new CnpjDialog(_cnpjBlockedControl.GetAllCnpj());
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _cnpjBlockedControl.AddCnpj(dialog.Cnpj);
            }
            DoOperation();
        }

        /// <summary>
        /// Editar CNPJ de Bloqueio
        /// </summary>
        private void btnEditCNPJBlock_Click(object sender, EventArgs e)
        {
            EditBlockCNPJ();
        }

        /// <summary>
        /// Remover CNPJ de Bloqueio
        /// </summary>
        private void btnRemoveCNPJBlock_Click(object sender, EventArgs e)
        {
            // An empty or null CNPJ counts as no selection; removal needs confirmation and only
            // then sets _confirmFormClosing.
            string currentCnpj = _cnpjBlockedControl.SelectedCnpj();
            if (!string.IsNullOrEmpty(currentCnpj))
            {
                if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
                {
                    _cnpjBlockedControl.RemoveCnpj(currentCnpj);
                    _confirmFormClosing = true;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
            }
            DoOperation();
        }
        #endregion
    }
}

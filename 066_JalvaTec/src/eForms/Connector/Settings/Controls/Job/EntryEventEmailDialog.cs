/*
 * Edits one e-mail notification for an entry event: the user picks an event type, types recipients
 * separated by semicolons and chooses a subject/body template through a separate selection dialog.
 * Changes in the combo and both text boxes run DoOperation, which copies the event type and
 * recipients into the held Notifications object and enables the Aplicar button only when
 * Validation passes. Setting the Notifications property loads its values into the controls with
 * _setting raised, so the change events those loads fire are ignored, and then runs DoOperation
 * once at the end. The find and clear buttons write the template choice straight into
 * Notifications.BodySubjectID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job {
    public partial class EntryEventEmailDialog : Form {

        #region [ PROPERTIES ]

        /// <summary>
        /// Holds the last value passed to SetSelectedEventType; nothing in this class reads it
        /// back.
        /// </summary>
        public string eventTypeEdit = string.Empty;
        private IEmailService _service;
        /// <summary>
        /// True only while the Notifications setter fills the controls, so DoOperation skips the
        /// copying and validation those fills trigger.
        /// </summary>
        private bool _setting;
        private Notifications _notifications = new Notifications();
        private List<string> _eventTypes = new List<string>();

        public List<string> EventTypes {
            get {
                return _eventTypes;
            }
            // Replacing the list reloads the combo and selects its first entry, so the list must
            // hold at least one item, because selecting index 0 in an empty combo throws.
            set {
                _eventTypes = value;

                // Carrega os tipos de eventos.
                cmbTipoEvento.Items.Clear();
                cmbTipoEvento.Items.AddRange(EventTypes.ToArray());
                // Moving the selection from -1 to 0 raises SelectedIndexChanged, so DoOperation
                // runs and validates again.
                cmbTipoEvento.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selects the combo entry equal to eventType. If the combo does not contain it, IndexOf
        /// returns -1 and the selection is cleared.
        /// </summary>
        public void SetSelectedEventType(string eventType) {
            this.eventTypeEdit = eventType;
            cmbTipoEvento.SelectedIndex = cmbTipoEvento.Items.IndexOf(eventType);
        }

        public Notifications Notifications {
            get {
                return _notifications;
            }
            set {
                _setting = true;
                _notifications = value;
                txtEmailDest.Text = value.Dest;
                // Looks up the template by BodySubjectID so its name can be shown in the read-only
                // box.
                txtBodySubject.Text = _service.FindBodySubjectById(value.BodySubjectID).Name;

                // Stored types that end in "NF-e" are mapped to the shorter names the combo lists,
                // e.g. "Cancelamento NF-e" becomes "Cancelamento". The incoming object itself is
                // changed.
                if (value.EventType == "Carta de Correção NF-e") {
                    value.EventType = "Carta de Correção";

                } else if (value.EventType == "Cancelamento NF-e") {
                    value.EventType = "Cancelamento";
                }

                // Define o tipo de evento.
                cmbTipoEvento.SelectedItem = value.EventType;

                // Cleared before the call so that DoOperation really runs: it writes the combo
                // text and recipients back and sets the state of Aplicar.
                _setting = false;
                DoOperation();
            }
        }

        #endregion

        #region [ INSTANCE ]

        public EntryEventEmailDialog() {
            InitializeComponent();
            // The service is fetched first because the Notifications setter needs it. Adding to
            // EventTypes below goes through the getter and not the setter, so the combo is filled
            // by hand afterwards.
            _service = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);

            EventTypes.Add("Carta de Correção");
            EventTypes.Add("Cancelamento");

            // Carrega os tipos de eventos.
            cmbTipoEvento.Items.Clear();
            cmbTipoEvento.Items.AddRange(EventTypes.ToArray());
            cmbTipoEvento.SelectedIndex = 0;
        }

        #endregion

        #region [ EVENTS ]

        /// <summary>
        /// On OK, shows the chosen template's name and stores its Id. Setting the text fires
        /// ValueChanged before the Id is assigned, but Validation checks the box text, not the Id.
        /// </summary>
        private void btnFindBodySubject_Click(object sender, EventArgs e) {
            EmailBodySubjectSelectionDialog dial = new EmailBodySubjectSelectionDialog();
            if (dial.ShowDialog() == DialogResult.OK) {
                txtBodySubject.Text = dial.BodySubject.Name;
                Notifications.BodySubjectID = dial.BodySubject.Id;
            }
        }

        /// <summary>
        /// Resets the Id to InitField.iNumberOpt. The empty text makes Validation fail, so Aplicar
        /// is disabled.
        /// </summary>
        private void btnClearBodySubject_Click(object sender, EventArgs e) {
            txtBodySubject.Text = string.Empty;
            Notifications.BodySubjectID = InitField.iNumberOpt;
        }

        #endregion

        #region [ MEHTODS ]

        /// <summary>
        /// Does not copy the template Id, because the find and clear buttons set that field
        /// directly.
        /// </summary>
        private void DoOperation() {
            if (_setting == true) return;

            _notifications.EventType = cmbTipoEvento.Text;
            _notifications.Dest = txtEmailDest.Text;

            btnSave.Enabled = Validation();
        }

        /// <summary>
        /// Valida se uma determinada operação pode ser efetuada
        /// </summary>
        private bool Validation() {
            // Checks run in this order: event type, recipients, template text. The first failure
            // shows its error, sets DialogResult to None and returns false, so each call shows
            // exactly one message.
            if (string.IsNullOrWhiteSpace(_notifications.EventType)) {
                this.DialogResult = DialogResult.None;
                ConnectorMain.Instance.ShowMessage("Campo Tipo de evento deve estar preenchido.", MessageEnum.Error);
                return false;
            }

            if (string.IsNullOrEmpty(_notifications.Dest)) {
                this.DialogResult = DialogResult.None;
                ConnectorMain.Instance.ShowMessage("Campo Destinatários deve estar preenchido.", MessageEnum.Error);
                return false;

            } else {
                // Verifica os endereços de e-mail.
                foreach (string dest in this.txtEmailDest.Text.Split(';').ToList()) {
                    if (dest.Trim() != string.Empty && !uUtil.CheckEMail(dest.Trim())) {
                        this.DialogResult = DialogResult.None;
                        ConnectorMain.Instance.ShowMessage("Há endereço(s) de e-mail inválido(s) no campo destinatários.", MessageEnum.Error);
                        return false;
                    }
                }
            }

            if (string.IsNullOrEmpty(txtBodySubject.Text)) {
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                ConnectorMain.Instance.ShowMessage("O assunto deve ser preenchido.", MessageEnum.Error);
                return false;
            }

            // Reached only when every check passes; the caller then enables Aplicar.
            ConnectorMain.Instance.ShowMessage("Configuração já pode ser adicionada.", MessageEnum.Information);
            return true;
        }

        #endregion

        #region Evento

        /// <summary>
        /// Shared handler for the combo and both text boxes.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e) {
            DoOperation();
        }

        #endregion

    }
}

/*
 * Edits an EventReasonsVO supplied through the EventReasons property and saves nothing itself. On
 * OK it writes the kind, the trimmed name and the trimmed text into that object, and persisting it
 * is left to the caller. The duplicate test compares against the caller's list and skips the
 * edited object by reference, so an object already in the list can keep its own name. No
 * AcceptButton is set, so pressing Enter does not trigger OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.EventReasons;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    /// <summary>
    /// Adds or edits a reason offered for an event (its kind, name and the text sent). The list of
    /// reasons already registered is used to refuse a second reason of the same kind and name.
    /// </summary>
    public class EventReasonDialog : Form
    {
        private readonly List<EventReasonsVO> _reasons;
        private EventReasonsVO _eventReasons;
        private UltraLabel lblKind;
        private ComboBox cmbKind;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblMessage;
        private TextBox txtMessage;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public EventReasonDialog(List<EventReasonsVO> reasons)
        {
            // A null list becomes empty, so the duplicate test finds nothing.
            _reasons = reasons ?? new List<EventReasonsVO>();
            InitializeComponent();
        }

        public EventReasonsVO EventReasons
        {
            get { return _eventReasons; }
            set
            {
                _eventReasons = value;
                // An undefined Kind is not selected. The combo then keeps the first enum member
                // chosen in InitializeComponent, and OK writes that member back.
                if (Enum.IsDefined(typeof(TypeEventReasonEnum), value.Kind))
                    cmbKind.SelectedItem = value.Kind;
                // The value must not be null, because its members are read directly.
                txtName.Text = value.Name;
                txtMessage.Text = value.Message;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do motivo.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // Whitespace-only text is refused; accepted text is stored trimmed.
            if (string.IsNullOrWhiteSpace(txtMessage.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o texto do motivo.", MessageEnum.Error);
                txtMessage.Focus();
                return;
            }

            var kind = (TypeEventReasonEnum)cmbKind.SelectedItem;
            // Example: the list holds a reason of this kind named "Cancel", so typing "cancel" for
            // a new object is refused. Editing that same instance passes because ReferenceEquals
            // excludes it, and the same name under another kind is allowed.
            if (_reasons.Any(x => !ReferenceEquals(x, _eventReasons) && x.Kind == kind
                    && string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                ConnectorMain.Instance.ShowMessage("Já existe um motivo com este nome.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // EventReasons must have been set before OK, because the object is written directly.
            _eventReasons.Kind = kind;
            _eventReasons.Name = name;
            _eventReasons.Message = txtMessage.Text.Trim();

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblKind = new UltraLabel { Text = "Evento:", Location = new Point(12, 15), AutoSize = true };
            cmbKind = new ComboBox { Name = "cmbKind", Location = new Point(80, 12), Size = new Size(120, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            foreach (TypeEventReasonEnum kind in Enum.GetValues(typeof(TypeEventReasonEnum)))
                cmbKind.Items.Add(kind);
            cmbKind.SelectedIndex = 0;
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 45), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(80, 42), Size = new Size(300, 21), TabIndex = 1 };
            lblMessage = new UltraLabel { Text = "Texto:", Location = new Point(12, 75), AutoSize = true };
            txtMessage = new TextBox { Name = "txtMessage", Location = new Point(80, 72), Size = new Size(300, 80), Multiline = true, MaxLength = 1000, TabIndex = 2 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(224, 165), Size = new Size(75, 23), TabIndex = 3 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(305, 165), Size = new Size(75, 23), TabIndex = 4, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblKind, cmbKind, lblName, txtName, lblMessage, txtMessage, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(394, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Motivo do evento";
        }
    }
}

/*
 * Lets the user pick one output connection and holds it in a link object for the caller. The
 * constructor starts with an empty link, and a caller editing an existing link replaces it through
 * Link, which also shows that link's connection name. The "..." button opens
 * SelectOutputConnectionDialog filtered by the type given to the constructor and by
 * HideNationalAmbient, then stores the chosen connection in the current link. OK keeps the dialog
 * open until the link has a connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Links an output connection of the kind given to a job: the connection is picked through
    /// SelectOutputConnectionDialog (national environment connections hidden when asked). Link
    /// holds the link, new or the one being edited, when the dialog closes with OK.
    /// </summary>
    public class TORRELIOLinkComponentDialog : Form
    {
        private readonly OutputConnectionEnum _type;
        private TORRELIOLinkComponentVO _link;
        private UltraLabel lblConnection;
        private UltraTextEditor txtConnection;
        private UltraButton btnSelectConnection;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public TORRELIOLinkComponentDialog(OutputConnectionEnum type)
        {
            _type = type;
            _link = new TORRELIOLinkComponentVO();
            InitializeComponent();
        }

        /// <summary>
        /// This is read on each click of the select button, so it must be set before the dialog is
        /// shown.
        /// </summary>
        public bool HideNationalAmbient { get; set; }

        public TORRELIOLinkComponentVO Link
        {
            get { return _link; }
            set
            {
                _link = value;
                // A null link, or one with no connection, shows an empty box.
                txtConnection.Text = value != null && value.OutputConnection != null ? value.OutputConnection.name : string.Empty;
            }
        }

        private void btnSelectConnection_Click(object sender, EventArgs e)
        {
            var dialog = new SelectOutputConnectionDialog(_type, false, HideNationalAmbient);
            // If the user cancels or no connection comes back, the link keeps its earlier
            // connection.
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Connection != null)
            {
                // The choice is written into the held link at once, before OK is pressed.
                _link.OutputConnection = dialog.Connection;
                txtConnection.Text = dialog.Connection.name;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (_link == null || _link.OutputConnection == null)
            {
                ConnectorMain.Instance.ShowMessage("Selecione a conexão de saída.", MessageEnum.Error);
                btnSelectConnection.Focus();
                return;
            }

            // Clears any error left by an earlier failed OK.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// AcceptButton makes Enter run the same check as OK, and the Cancel button's DialogResult
        /// closes the form without any check.
        /// </summary>
        private void InitializeComponent()
        {
            lblConnection = new UltraLabel { Text = "Conexão de saída:", Location = new Point(12, 15), AutoSize = true };
            txtConnection = new UltraTextEditor { Name = "txtConnection", Location = new Point(120, 12), Size = new Size(250, 21), ReadOnly = true, TabIndex = 0 };
            btnSelectConnection = new UltraButton { Name = "btnSelectConnection", Text = "...", Location = new Point(376, 11), Size = new Size(30, 23), TabIndex = 1 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(250, 48), Size = new Size(75, 23), TabIndex = 2 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(331, 48), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnSelectConnection.Click += btnSelectConnection_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblConnection, txtConnection, btnSelectConnection, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(420, 83);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão de saída do job";
        }
    }
}

/*
 * Hosts the e-mail server list control in a panel and lets the user pick one server from it. Each
 * selection change stores the selected server and enables Select only when there is one. Select
 * closes the form with DialogResult.OK, and a double-click is routed through it, after which the
 * caller reads EmailServer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Lists the e-mail servers (EmailServerControl) to pick one for an e-mail account, as
    /// EmailAccountSelectionDialog does for accounts. EmailServer holds the server chosen.
    /// </summary>
    public class EmailServerSelectionDialog : Form
    {
        private EmailServerVO _emailServer;
        private EmailServerControl _control;
        private Panel controlPanel;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public EmailServerSelectionDialog()
        {
            InitializeComponent();
            _control = new EmailServerControl();
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = DockStyle.Fill;
            controlPanel.Controls.Add(_control);
            _control.AddSelectionEvent(ServerSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
            // Stays disabled until a selection event supplies a server, so the Select button
            // cannot be used while EmailServer is still null.
            btnSelect.Enabled = false;
        }

        public EmailServerVO EmailServer
        {
            get { return _emailServer; }
        }

        private void ServerSelected(object sender, AfterSelectChangeEventArgs e)
        {
            _emailServer = _control.GetSelectedEmailServer();
            btnSelect.Enabled = _emailServer != null;
        }

        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            // Routes a double-click in the list through the Select button rather than closing the
            // form directly.
            btnSelect.PerformClick();
        }

        private void InitializeComponent()
        {
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(529, 320), Size = new Size(75, 23), TabIndex = 16, DialogResult = DialogResult.OK };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(448, 320), Size = new Size(75, 23), TabIndex = 15, DialogResult = DialogResult.Cancel };
            controlPanel = new Panel { Name = "controlPanel", Dock = DockStyle.Top, Location = new Point(0, 0), Size = new Size(612, 298), TabIndex = 14 };

            Controls.Add(btnSelect);
            Controls.Add(btnClose);
            Controls.Add(controlPanel);
            CancelButton = btnClose;
            ClientSize = new Size(612, 351);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EmailServerSelectionDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Selecionar Servidor de E-mail";
        }
    }
}

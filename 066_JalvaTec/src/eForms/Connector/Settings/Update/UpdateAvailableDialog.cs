/*
 * Shows the catalog entries handed in and the installed patch, and on the update button downloads
 * the first entry on a background thread. Progress reports and the outcome are marshalled back to
 * the UI thread through BeginInvoke. Success closes the dialog with OK. Failure re-enables the
 * buttons and shows the error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinProgressBar;

namespace JalvaTec.eForms.Connector.Settings.Update {
    /// <summary>
    /// Lists the patches newer than the installed one and, on request, downloads and starts the
    /// newest. It closes with OK once the installer runs, so the console can close for it.
    /// </summary>
    public class UpdateAvailableDialog : Form {
        private readonly IList<UpdateInfo> _updates;
        private ListView lstUpdates;
        private UltraLabel lblInstalled;
        private UltraLabel lblStatus;
        private UltraProgressBar prgDownload;
        private UltraButton btnUpdate;
        private UltraButton btnClose;

        public UpdateAvailableDialog(IList<UpdateInfo> updates, string installedPatch) {
            // A null list becomes empty, so the list fill and the Count check below never see
            // null.
            _updates = updates ?? new List<UpdateInfo>();
            InitializeComponent();
            lblInstalled.Text = "Patch instalado: " + (string.IsNullOrEmpty(installedPatch) ? "-" : installedPatch);
            foreach (UpdateInfo update in _updates)
                lstUpdates.Items.Add(new ListViewItem(new[] { update.Version, update.Description ?? string.Empty }) { Tag = update });
            // With no entries the button stays disabled, which is what keeps First() in
            // btnUpdate_Click from throwing on an empty list.
            btnUpdate.Enabled = _updates.Count > 0;
        }

        private void btnUpdate_Click(object sender, EventArgs e) {
            // The catalog comes newest first; the newest patch carries the earlier ones.
            UpdateInfo update = _updates.First();
            // Both buttons stay disabled while the worker runs, so no second download is started
            // from this dialog until it reports back.
            btnUpdate.Enabled = false;
            btnClose.Enabled = false;
            UseWaitCursor = true;

            new Thread(() => {
                try {
                    // The progress callback runs on the worker thread, so control updates go
                    // through BeginInvoke. The percent is clamped to the bar's 0–100 range, for
                    // example 130 becomes 100 and -5 becomes 0.
                    new UpdateService().DownloadAndExecute(update, (percent, message) => BeginInvoke(new Action(() => {
                        prgDownload.Value = Math.Max(0, Math.Min(100, percent));
                        lblStatus.Text = message;
                    })));
                    // Reached only if DownloadAndExecute returned without throwing.
                    BeginInvoke(new Action(() => {
                        DialogResult = DialogResult.OK;
                        Close();
                    }));
                }
                catch (Exception ex) {
                    BeginInvoke(new Action(() => {
                        UseWaitCursor = false;
                        btnUpdate.Enabled = true;
                        btnClose.Enabled = true;
                        lblStatus.Text = string.Empty;
                        MessageBox.Show(this, "Não foi possível atualizar: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                }
            }) { IsBackground = true }.Start();
        }

        private void InitializeComponent() {
            lblInstalled = new UltraLabel { Location = new Point(12, 12), AutoSize = true };
            lstUpdates = new ListView { Location = new Point(12, 35), Size = new Size(420, 150), View = View.Details, FullRowSelect = true, HideSelection = false };
            lstUpdates.Columns.Add("Versão", 100);
            lstUpdates.Columns.Add("Descrição", 300);
            prgDownload = new UltraProgressBar { Location = new Point(12, 195), Size = new Size(420, 20), Maximum = 100 };
            lblStatus = new UltraLabel { Location = new Point(12, 220), AutoSize = true };
            btnUpdate = new UltraButton { Text = "Atualizar", Location = new Point(276, 245), Size = new Size(75, 23) };
            btnClose = new UltraButton { Text = "Fechar", Location = new Point(357, 245), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnUpdate.Click += btnUpdate_Click;

            Controls.AddRange(new Control[] { lblInstalled, lstUpdates, prgDownload, lblStatus, btnUpdate, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(444, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Atualizações disponíveis";
        }
    }
}

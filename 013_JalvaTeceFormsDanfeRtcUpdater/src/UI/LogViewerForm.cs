/*
 * Shows a window that streams log lines as they are written. The constructor builds a header label
 * showing the log folder above a read-only monospaced text box. It then subscribes AppendLog to
 * the logger's LineWritten event and unsubscribes when the form closes. AppendLog moves lines that
 * arrive off the UI thread onto it before appending them.
 */
using System;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;

namespace JalvaTec.eForms.DanfeRtcUpdater.UI
{
    public class LogViewerForm : System.Windows.Forms.Form
    {
        private readonly FileProcessLogger _logger;
        private System.Windows.Forms.TextBox _log;
        private System.Windows.Forms.Label _pathLabel;

        public LogViewerForm(FileProcessLogger logger)
        {
            _logger = logger;
            InitializeUi();
            // Subscribing after InitializeUi ensures _log exists before any line can arrive.
            _logger.LineWritten += AppendLog;
            // Removing the handler on close stops the logger from keeping this form referenced and
            // calling into it after it is gone.
            FormClosed += (s, e) => _logger.LineWritten -= AppendLog;
        }

        private void InitializeUi()
        {
            Text = "Logs — DANFE RTC Updater";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Width = 900;
            Height = 520;
            MinimizeBox = true;
            MaximizeBox = true;
            BackColor = TorrelioTheme.Surface;

            var icon = TorrelioTheme.TryLoadAppIcon();
            if (icon != null)
            {
                Icon = icon;
                ShowIcon = true;
            }

            _pathLabel = new System.Windows.Forms.Label
            {
                Dock = System.Windows.Forms.DockStyle.Top,
                Height = 36,
                Padding = new System.Windows.Forms.Padding(12, 10, 12, 0),
                BackColor = TorrelioTheme.Header,
                ForeColor = System.Drawing.Color.White,
                Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold),
                Text = "Pasta: " + _logger.LogFolder
            };

            _log = new System.Windows.Forms.TextBox
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = System.Windows.Forms.ScrollBars.Both,
                WordWrap = false,
                Font = new System.Drawing.Font("Consolas", 9F),
                BackColor = TorrelioTheme.Panel,
                ForeColor = TorrelioTheme.TextStrong,
                BorderStyle = System.Windows.Forms.BorderStyle.None
            };

            // The Fill text box is added before the Top label so docking gives the label its strip
            // first and the box fills what remains.
            Controls.Add(_log);
            Controls.Add(_pathLabel);
        }

        private void AppendLog(string line)
        {
            // Lines arriving after disposal are dropped, since appending to or invoking on a
            // disposed control would throw.
            if (IsDisposed) return;
            if (InvokeRequired)
                BeginInvoke(new Action<string>(AppendLog), line);
            else
                _log.AppendText(line + Environment.NewLine);
        }
    }
}

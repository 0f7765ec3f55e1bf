/*
 * Edits one entry executor object in place through a fixed-layout dialog. The EntryExecutor setter
 * fills in a missing job list and config, copies the values into the controls and lists the jobs.
 * Add and remove change the executor's jobs and UsedJobIds together, keeping list box rows aligned
 * with TorrelioJobs by index. Save writes the control values back, runs the service check and
 * returns OK only when no BusinessException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Adds or edits an entry executor: its name, priority, DF-e consultation interval and the entry
    /// jobs it runs, picked among the jobs no executor uses (UsedJobIds). Checked by the entry
    /// executor service before the dialog closes with OK; the caller saves it.
    /// </summary>
    public class EntryExecutorDialog : Form
    {
        private EntryExecutorVO _entryExecutor;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblPriority;
        private NumericUpDown numPriority;
        private UltraLabel lblDFeInterval;
        private NumericUpDown numDFeInterval;
        private ListBox lstJobs;
        private UltraButton btnAddJob;
        private UltraButton btnRemoveJob;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public EntryExecutorDialog()
        {
            InitializeComponent();
            // The dialog adds and removes ids on whatever list is assigned here, so a list handed
            // in by the caller is changed in place.
            UsedJobIds = new List<int>();
        }

        public List<int> UsedJobIds { get; set; }

        public EntryExecutorVO EntryExecutor
        {
            get { return _entryExecutor; }
            set
            {
                _entryExecutor = value;
                // Set this before showing the dialog, since every handler uses _entryExecutor
                // without a null check. The missing parts are created on the caller's object
                // itself.
                if (_entryExecutor.TorrelioJobs == null)
                    _entryExecutor.TorrelioJobs = new List<TorrelioJobVO>();
                if (_entryExecutor.ExecutorConfigXml == null)
                    _entryExecutor.ExecutorConfigXml = new EntryExecutorVO.XmlEntryExecutorConfigVO();
                txtName.Text = value.name;
                // Values are clamped because NumericUpDown throws when Value is outside
                // Minimum..Maximum. Priority 150 becomes 100 and -5 becomes 0.
                numPriority.Value = Math.Max(numPriority.Minimum, Math.Min(numPriority.Maximum, value.jobPriority));
                numDFeInterval.Value = Math.Max(numDFeInterval.Minimum, Math.Min(numDFeInterval.Maximum, value.ExecutorConfigXml.DFeConsultInterval));
                RefreshJobs();
            }
        }

        private void RefreshJobs()
        {
            lstJobs.Items.Clear();
            // Rows are added in list order, so row i is TorrelioJobs[i]. The remove handler
            // depends on this.
            foreach (var job in _entryExecutor.TorrelioJobs)
                lstJobs.Items.Add(job.jobName);
        }

        private void btnAddJob_Click(object sender, EventArgs e)
        {
            var kinds = new List<TorrelioJobEnum> { TorrelioJobEnum.EntryNfe, TorrelioJobEnum.EntryCte, TorrelioJobEnum.EntryCteOS, TorrelioJobEnum.EntryMdfe };
            var dialog = new TORRELIOJobSelectionDialog(kinds, UsedJobIds);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                foreach (var job in dialog.TORRELIOJobs)
                {
                    _entryExecutor.TorrelioJobs.Add(job);
                    // The id is recorded so that a later selection in this dialog sees the job as
                    // used.
                    UsedJobIds.Add(job.id);
                }
                RefreshJobs();
            }
        }

        private void btnRemoveJob_Click(object sender, EventArgs e)
        {
            if (lstJobs.SelectedIndex < 0)
            {
                Utility.ShowError("Nenhum job selecionado para exclusão.");
                return;
            }

            // The job is read before RemoveAt so its id can still be released from UsedJobIds.
            // List.Remove drops only the first equal id.
            var job = _entryExecutor.TorrelioJobs[lstJobs.SelectedIndex];
            _entryExecutor.TorrelioJobs.RemoveAt(lstJobs.SelectedIndex);
            UsedJobIds.Remove(job.id);
            RefreshJobs();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The values are written before the check, so after a failed save the object already
            // holds the edited values.
            _entryExecutor.name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            _entryExecutor.jobPriority = (int)numPriority.Value;
            _entryExecutor.ExecutorConfigXml.DFeConsultInterval = (int)numDFeInterval.Value;

            try
            {
                var service = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
                service.CheckEntryExecutor(_entryExecutor);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            // An empty None message replaces any error shown by an earlier failed save.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// btnClose carries DialogResult.Cancel and is the CancelButton, so Escape or Fechar closes
        /// with Cancel and skips the check.
        /// </summary>
        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(150, 12), Size = new Size(250, 21), TabIndex = 0 };
            lblPriority = new UltraLabel { Text = "Prioridade:", Location = new Point(12, 45), AutoSize = true };
            numPriority = new NumericUpDown { Name = "numPriority", Location = new Point(150, 42), Size = new Size(60, 21), Maximum = 100, TabIndex = 1 };
            lblDFeInterval = new UltraLabel { Text = "Intervalo consulta DF-e:", Location = new Point(12, 75), AutoSize = true };
            numDFeInterval = new NumericUpDown { Name = "numDFeInterval", Location = new Point(150, 72), Size = new Size(60, 21), Maximum = 100000, TabIndex = 2 };
            lstJobs = new ListBox { Name = "lstJobs", Location = new Point(12, 105), Size = new Size(388, 150), TabIndex = 3 };
            btnAddJob = new UltraButton { Name = "btnAddJob", Text = "Adicionar", Location = new Point(12, 262), Size = new Size(75, 23), TabIndex = 4 };
            btnRemoveJob = new UltraButton { Name = "btnRemoveJob", Text = "Remover", Location = new Point(93, 262), Size = new Size(75, 23), TabIndex = 5 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(244, 300), Size = new Size(75, 23), TabIndex = 6 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(325, 300), Size = new Size(75, 23), TabIndex = 7, DialogResult = DialogResult.Cancel };
            btnAddJob.Click += btnAddJob_Click;
            btnRemoveJob.Click += btnRemoveJob_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblPriority, numPriority, lblDFeInterval, numDFeInterval, lstJobs, btnAddJob, btnRemoveJob, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(414, 335);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Executor de entrada";
        }
    }
}

/*
 * Modal editor for a single output executor: its name, its priority (1 to 10) and the Cte jobs
 * attached to it. The ThreadTORRELIOJob setter loads an executor into the fields and into a new
 * job grid, then validates. After that, every field change copies the fields back into the same
 * object and runs the service check, which turns Save on or off. Save only closes the dialog with
 * OK; the caller does the insert or update. UsedJobIds must be set before jobs are added or
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;

namespace JalvaTec.Connector.Settings.Controls.JobCte20.Executor
{
    public partial class ExecutorDialog : Form
    {
        /// <summary>
        /// The executor being edited. It is the caller's own object, so field values are written
        /// into it as the user types.
        /// </summary>
        private JalvaTec.eForms.VO.ThreadJob.ThreadTORRELIOJobVO _thread;
        private TORRELIOJobThreadControl _jobControl;
        private IThreadTORRELIOJobService _service;
        /// <summary>
        /// True while the setter loads values, so the change events it triggers neither validate
        /// early nor mark the form dirty.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Set by any user change and by the job add or remove buttons. It makes closing without OK
        /// ask for confirmation.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// Ids of jobs already attached, passed to the selection dialog and updated as jobs are
        /// added or removed here.
        /// </summary>
        private List<int> _usedJobIds;

        public List<int> UsedJobIds
        {
            get { return _usedJobIds; }
            set { _usedJobIds = value; }
        }

        public ExecutorDialog()
        {
            InitializeComponent();

            _service = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
        }

        public ThreadTORRELIOJobVO ThreadTORRELIOJob
        {
            get
            {
                return _thread;
            }
            set
            {
                _setting = true;
                _thread = value;
                // New executors (id 0) and duplicates (id -1) leave the id box empty.
                if (_thread.id > 0)
                {
                    txtId.Text = _thread.id.ToString();
                }
                txtName.Text = _thread.name;
                cmbPriority.Text = _thread.jobPriority.ToString();
                chkMountLotsByFile.Checked = false;


                // A fresh grid is built each time an executor is assigned, replacing any previous
                // one in the panel.
                _jobControl = new TORRELIOJobThreadControl();

                this.controlPanel.Controls.Clear();
                _jobControl.Width = this.controlPanel.Width;
                _jobControl.Height = this.controlPanel.Height;

                _jobControl.Dock = DockStyle.Fill;

                this.controlPanel.Controls.Add(_jobControl);

                _jobControl.ThreadTORRELIOJob = _thread;

                if (cmbPriority.Text == "")
                {
                    cmbPriority.Text = "1";
                }

                _setting = false;

                // Runs once after loading so Save matches the loaded data from the start.
                DoOperation();
            }
        }

        /// <summary>
        /// Validates the current field values. Save is enabled only when CheckThreadTORRELIOJob raises
        /// no BusinessException.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
            {
                return;
            }

            FillThreadTORRELIOJobVO();

            try
            {
                // Save is enabled only when the check passes. Any BusinessException disables it
                // and puts its message in the main window.
                _service.CheckThreadTORRELIOJob(_thread);
                ConnectorMain.Instance.ShowMessage("O executor já pode ser gravado", MessageEnum.Information);

                btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);

                btnSave.Enabled = false;
            }
        }

        private void FillThreadTORRELIOJobVO()
        {
            _thread.name = txtName.Text;
            // The combo box offers only 1 to 10, and the setter forces an empty value to "1", so
            // this conversion normally receives one of those.
            _thread.jobPriority = Convert.ToInt32(cmbPriority.Text);
            // Always false and always version "2.0", whatever the hidden checkbox holds.
            _thread.MountLotsByFile = false;
            _thread.VersionDll = "2.0";
        }

        private void btnAddJob_Click(object sender, EventArgs e)
        {
            // The selection offers only Cte jobs and is given the used ids.
            var dialog = new TORRELIOJobSelectionDialog(new List<TorrelioJobEnum>() { TorrelioJobEnum.Cte }, _usedJobIds);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                foreach (var job in dialog.TORRELIOJobs)
                {
                    //Verifica se é banco de dados e não possui a jobKey preenchida
                    if (job.InputConnection is JalvaTec.Services.Business.InputConnection.DataBaseInputConnectionVO && string.IsNullOrEmpty(job.JobKey))
                    {
                        Utility.ShowMessageBox(
                            $"O job '{job.jobName}' ID {job.id} não pode ser adicionado ao executor, pois possui conexão de entrada baseada em banco de dados"
                            + $"\nmas não possui a chave do job preenchida.", MessageEnum.Warning);

                        continue;
                    }

                    _jobControl.AddTORRELIOJob(job);
                    // Recording the id keeps this job out of later selections in this dialog and
                    // in the caller's list when it is shared. Attaching or detaching jobs does not
                    // run validation again.
                    _usedJobIds.Add(job.id);
                }
            }

            _confirmFormClosing = true;
        }

        private void btnRemoveJob_Click(object sender, EventArgs e)
        {
            var job = _jobControl.SelectedTORRELIOJob();

            if (job != null)
            {
                if (Utility.ShowQuestion("Deseja remover este item da lista de Jobs selecionados para este executor?") == DialogResult.Yes)
                {
                    // Releasing the id lets the job be picked again.
                    _usedJobIds.Remove(job.id);
                    _jobControl.RemoveTORRELIOJob(job);
                }
            }
            else
            {
                Utility.ShowMessageBox(@"Nenhum Job selecionado. Selecionar um Job antes de solicitar a remoção", MessageEnum.Warning);
            }

            _confirmFormClosing = true;
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
                _confirmFormClosing = true;

            DoOperation();
        }

        private void ThreadTORRELIOJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save carries DialogResult OK, so closing through it never asks. Any other close
            // after changes hands the closing args to ConfirmFormClosing.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                JalvaTec.Connector.Settings.Util.Utility.ConfirmFormClosing(e);
            }
            else
            {
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage("", JalvaTec.Connector.Settings.Main.MessageEnum.None);
            }
        }

        /// <summary>
        /// Empty on purpose: the button's DialogResult closes the form, and the caller saves the
        /// executor.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
        }
    }
}

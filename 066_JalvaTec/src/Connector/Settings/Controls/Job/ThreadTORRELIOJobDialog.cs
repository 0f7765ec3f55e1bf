/*
 * Edits one executor in a modal form. Assigning ThreadTORRELIOJob loads the name, the priority and
 * a fresh TORRELIOJobThreadControl. Every later field change copies the form back into that same
 * object and re-runs CheckThreadTORRELIOJob, which enables or disables Save. The add and remove
 * job buttons update both the job control and the caller's UsedJobIds list, so that list must be
 * set before either button is used. Any edit or job change marks the form as changed, and closing
 * it other than through Save then asks for confirmation.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;

#endregion

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class ThreadTORRELIOJobDialog : Form
    {
        #region atributes


        /// <summary>
        /// Executor being edited; the setter of ThreadTORRELIOJob writes the form fields back into
        /// this same object, so the caller's instance is modified in place.
        /// </summary>
        private ThreadTORRELIOJobVO _thread;
        /// <summary>
        /// Recreated each time ThreadTORRELIOJob is assigned, and null before that.
        /// </summary>
        private TORRELIOJobThreadControl _jobControl;
        private IThreadTORRELIOJobService _service;
        /// <summary>
        /// _setting is true only while the ThreadTORRELIOJob setter fills the controls.
        /// _confirmFormClosing records that the user changed something.
        /// </summary>
        private bool _setting, _confirmFormClosing;
        /// <summary>
        /// Held by reference, so adds and removes here change the list the caller passed in.
        /// </summary>
        private List<Int32> _usedJobIds;
        #endregion

        #region field acess

        public List<Int32> UsedJobIds
        {
            set
            {
                _usedJobIds = value;
            }
            get
            {
                return _usedJobIds;
            }
        }

        #endregion

        #region constructors
        public ThreadTORRELIOJobDialog()
        {
            InitializeComponent();
            // The service is needed by DoOperation, which first runs from the ThreadTORRELIOJob
            // setter after construction.
            _service = (IThreadTORRELIOJobService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
        }

        #endregion
        #region Get e Set de atributos
        public ThreadTORRELIOJobVO ThreadTORRELIOJob
        {
            set
            {
                // Setting txtName, cmbPriority and the checkbox raises ValueChangedControl.
                // Without this flag, DoOperation would run mid-load. For example, the name change
                // would fire Fill while cmbPriority still holds empty text, and Convert.ToInt32
                // would throw on that empty text.
                _setting = true;
                _thread = value;
                // Ids of 0 or less, such as the -1 set when duplicating, leave the Id box blank.
                if (_thread.id > 0)
                {
                    txtId.Text = _thread.id.ToString();
                }
                txtName.Text = _thread.name;
                cmbPriority.Text = _thread.jobPriority.ToString();

                // The checkbox is hidden, and FillThreadTORRELIOJobVO stores false whatever its
                // state.
                chkMountLotsByFile.Checked = false;

                _jobControl = new TORRELIOJobThreadControl();

                // The previous job control is cleared first, so only the one for the current
                // executor is shown.
                controlPanel.Controls.Clear();
                _jobControl.Width = controlPanel.Width;
                _jobControl.Height = controlPanel.Height;
                _jobControl.Dock = DockStyle.Fill;

                controlPanel.Controls.Add(_jobControl);

                _jobControl.ThreadTORRELIOJob = _thread;

                // Empty priority text would make Convert.ToInt32 throw in FillThreadTORRELIOJobVO,
                // so the priority defaults to 1.
                if (cmbPriority.Text == "")
                {
                    cmbPriority.Text = "1";
                }

                _setting = false;
                // Runs once after loading so that the Save button's state matches the loaded data.
                DoOperation();
            }
            get
            {
                return _thread;
            }
        }

        #endregion

        /// <summary>
        /// Copies the form into the executor and validates it; Save is enabled only when
        /// CheckThreadTORRELIOJob throws no BusinessException.
        /// </summary>
        void DoOperation()
        {

            if (_setting) return;
            FillThreadTORRELIOJobVO();

            try
            {
                // Only BusinessException is caught here; any other exception from the check
                // propagates to the event that triggered it.
                _service.CheckThreadTORRELIOJob(_thread);

                ConnectorMain.Instance.ShowMessage("O executor já pode ser gravado", MessageEnum.Information);
                btnSave.Enabled = true;
            }
            catch (JalvaTec.eForms.VO.BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }
        }
        private void FillThreadTORRELIOJobVO()
        {
            _thread.name = txtName.Text;
            // With the dropdown items "1" to "10", selecting "3" stores 3.
            _thread.jobPriority = Convert.ToInt32(cmbPriority.Text);
            _thread.MountLotsByFile = false;
            _thread.VersionDll = "1.0";
        }
        private void btnAddJob_Click(object sender, EventArgs e)
        {
            // Only these six job types are offered, and the current used ids go to the selection
            // dialog.
            TORRELIOJobSelectionDialog dlg = new TORRELIOJobSelectionDialog(new List<TorrelioJobEnum>() { TorrelioJobEnum.Nfe, TorrelioJobEnum.DPS, TorrelioJobEnum.Filter, TorrelioJobEnum.Forms, TorrelioJobEnum.FPS, TorrelioJobEnum.MDFe }, _usedJobIds, -1, -1);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (TorrelioJobVO jobVo in dlg.TORRELIOJobs)
                {
                    // A job with a database input connection but no JobKey is skipped with a
                    // warning, while the other selected jobs are still added.
                    if (jobVo.InputConnection is DataBaseInputConnectionVO && string.IsNullOrEmpty(jobVo.JobKey))
                    {
                        Utility.ShowMessageBox($"O job '{jobVo.jobName}' ID {jobVo.id} não pode ser adicionado ao executor, pois possui conexão de entrada " +
                            $"baseada em banco de dados\nmas não possui a chave do job preenchida.", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
                    }
                    else
                    {
                        _jobControl.AddTORRELIOJob(jobVo);
                        // The id is recorded so the list stays in step with the jobs shown in the
                        // executor.
                        _usedJobIds.Add(jobVo.id);
                    }
                }
            }
            // The form is marked as changed even when the selection dialog was cancelled.
            _confirmFormClosing = true;
        }

        private void btnRemoveJob_Click(object sender, EventArgs e)
        {
            TorrelioJobVO selectedJobVo = _jobControl.SelectedTORRELIOJob();
            if (selectedJobVo != null)
            {
                if (Utility.ShowQuestion("Deseja remover este item da lista de Jobs selecionados para este executor?") == DialogResult.Yes)
                {
                    // List.Remove removes only the first matching id, which is enough as long as
                    // each id is added once.
                    _usedJobIds.Remove(selectedJobVo.id);
                    _jobControl.RemoveTORRELIOJob(selectedJobVo);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a remoção", Main.MessageEnum.Warning);
            }
            _confirmFormClosing = true;
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing = true;
            }
            // DoOperation returns at once during loading, so only the flag update above needs its
            // own check.
            DoOperation();
        }

        private void ThreadTORRELIOJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save's button carries DialogResult.OK, so saving never asks for confirmation.
            // Cancelling or closing asks only after a change; otherwise the status message is
            // cleared.
            if ((DialogResult != DialogResult.OK) && _confirmFormClosing)
                Utility.ConfirmFormClosing(e);
            else
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }
    }
}

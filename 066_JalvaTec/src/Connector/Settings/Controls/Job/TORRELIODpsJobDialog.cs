/*
 * Edits a job that links one input connection to a DPS output link component, validating the job
 * after every change. The caller assigns Job, whose setter fills the controls with the `setting`
 * flag raised. Each later edit, whether typed or picked through a selection dialog, goes through
 * DoOperation. DoOperation copies the name into the job, asks the service to check it, and enables
 * Gravar only when the check passes. Closing without OK after a user edit asks for confirmation.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIODpsJobDialog : Form
    {
        /// <summary>
        /// Fetched once from the main factory in the constructor; only Validation uses it.
        /// </summary>
        private ITorrelioJobService service;
        /// <summary>
        /// True only while the Job setter fills the controls, so that filling counts neither as a
        /// user edit nor as a reason to validate.
        /// </summary>
        private Boolean setting;
        private TorrelioJobVO job;
        private TORRELIOLinkComponentVO link;
        /// <summary>
        /// Set by ValueChangedControl on a user edit; it decides whether closing without OK asks
        /// for confirmation.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// Input connection id captured when Job was assigned, or 0 for a new job with none; it is
        /// passed to the selection dialog to preselect that connection.
        /// </summary>
        private int _currentImputConnection;

        public TORRELIODpsJobDialog()
        {
            InitializeComponent();
            #region objs

            service = (ITorrelioJobService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);

            #endregion
        }

        /// <summary>
        /// Must be assigned before the user can edit, because DoOperation dereferences job.
        /// </summary>
        public TorrelioJobVO Job
        {
            get { return job; }
            set
            {
                this.setting = true;
                this.job = value;

                // An id of -1 marks an unsaved job and is shown as blank.
                this.txtId.Value = (job.id == -1 ? "" : job.id.ToString());
                this.txtName.Value = job.jobName;

                if (job.id == -1 && job.InputConnection == null)
                {
                    this._currentImputConnection = 0;
                    this.txtInputConn.Value = "";
                }
                else
                {
                    this._currentImputConnection = job.InputConnection.id;
                    this.txtInputConn.Value = job.InputConnection.name;
                }
                
                if (job.id == -1 && job.TORRELIOLinkComponent == null)
                {
                    this.txtOutputConn.Value = "";
                }
                else
                {
                    // Any failure reading the output connection name is swallowed, leaving the box
                    // with its earlier text.
                    try
                    {
                        this.txtOutputConn.Value = job.TORRELIOLinkComponent.OutputConnection.name;
                    }
                    catch
                    { }
                }

                // Cleared before DoOperation, which would otherwise return at once.
                this.setting = false;
                this.DoOperation();
            }
        }

        private void DoOperation()
        {
            if (this.setting) return;
            FillJobVO();

            if (this.job.InputConnection != null && this.job.TORRELIOLinkComponent != null)
            {
                this.btnSave.Enabled = true;
            }

            // Whatever was set above, the button ends in the state Validation returns.
            bool result = this.Validation();

            this.btnSave.Enabled = result;
        }

        /// <summary>
        /// Returns true when CheckTORRELIOJob throws no BusinessException, and shows either outcome
        /// in the main status area. Other exceptions propagate.
        /// </summary>
        private bool Validation()
        {
            try
            {
                service.CheckTORRELIOJob(job);
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);

                return false;
            }
        }

        private void FillJobVO()
        {
            job.jobName = (String)this.txtName.Value;
        }

        private void TORRELIODpsJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void btnOutput_Click_1(object sender, EventArgs e)
        {
            TORRELIOLinkComponentDialog dialog = new TORRELIOLinkComponentDialog(OutputConnectionEnum.DPS);

            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {

                    // A null link only clears the box; the job keeps any earlier link component.
                    link = dialog.Link;
                    if (link == null)
                    {
                        this.txtOutputConn.Value = string.Empty;
                    }
                    else
                    {
                        job.TORRELIOLinkComponent = link;
                        this.txtOutputConn.Value = link.OutputConnection.name;
                    }
                }
                // Runs even when the dialog is cancelled.
                this.DoOperation();
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void btnInput_Click_1(object sender, EventArgs e)
        {
            SelectInputConnectionDialog dialog = new SelectInputConnectionDialog(this._currentImputConnection);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                job.InputConnection = dialog.Connection;
                this.txtInputConn.Value = (job.InputConnection == null) ? string.Empty : job.InputConnection.name;
            }

            this.DoOperation();
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!this.setting)
            {
                this._confirmFormClosing = true;
            }

            // Values changed by the button handlers also fire this, so a pick marks the form dirty
            // and validates twice.
            this.DoOperation();
        }
    }
}

/*
 * Edits a TorrelioJobVO in a modal form: the Job setter copies the job's id, name and connection
 * names into the fields, and the Select buttons open child dialogs that write the input connection
 * and link component straight into that same object. After each change, DoOperation copies the
 * name across and asks the job service to check the whole job. The result decides whether Save is
 * enabled and is posted to the main window's status area. Save and Close end the dialog through
 * their DialogResult, and FormClosing asks for confirmation only when the user changed something
 * and did not save.
 */
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOFpsJobDialog : Form
    {
        private ITorrelioJobService service;
        /// <summary>
        /// True only while the Job setter fills the controls, so the ValueChanged events it raises
        /// neither mark the form as changed nor run validation on a half-loaded job.
        /// </summary>
        private Boolean setting;
        private TorrelioJobVO _job;
        private TORRELIOLinkComponentVO link;
        /// <summary>
        /// Set on the first user edit and never cleared, so any later close without OK goes through
        /// the confirmation.
        /// </summary>
        private Boolean _confirmFormClosing;

        #region declaracao

        /// <summary>
        /// Input connection id read from the job when it was assigned, or 0 for a new job with
        /// none; the input picker receives it.
        /// </summary>
        private int _currentInputConnection;

        #endregion

        public TORRELIOFpsJobDialog()
        {
            this.InitializeComponent();
            this.service = (ITorrelioJobService)((AbstractServiceFactory)ConnectorMain.Instance.Factory)
                .GetService(ServiceConst.TorrelioJob);
        }

        public TorrelioJobVO Job
        {
            get
            {
                return _job;
            }
            set
            {
                setting = true;
                _job = value;
                // An id of -1 marks a job not yet stored, shown as an empty Id field.
                this.txtId.Value = _job.id == -1 ? "" : _job.id.ToString();
                this.txtName.Value = _job.jobName;
                if (_job.id == -1 && _job.InputConnection == null)
                {
                    _currentInputConnection = 0;
                    this.txtInputConn.Value = "";
                }
                else
                {
                    _currentInputConnection = _job.InputConnection.id;
                    this.txtInputConn.Value = _job.InputConnection.name;
                }

                if (_job.id == -1 && _job.TORRELIOLinkComponent == null)
                {
                    this.txtOutputConn.Value = "";
                }
                else
                {
                    // Any exception while reading the output connection name is swallowed, leaving
                    // the field as it was.
                    try
                    {
                        this.txtOutputConn.Value = _job.TORRELIOLinkComponent.OutputConnection.name;
                    }
                    catch { }
                }
                setting = false;

                // Runs once after loading, because every DoOperation call made during loading
                // returned early.
                DoOperation();
            }
        }



        private void DoOperation()
        {
            if (setting)
            {
                return;
            }

            this.FillJobVO();

            if (_job.InputConnection != null && _job.TORRELIOLinkComponent != null)
            {
                this.btnSave.Enabled = true;
            }

            Boolean isValid = this.Validation();

            // This validation result alone sets the final state of Save.
            this.btnSave.Enabled = isValid;
        }

        /// <summary>
        /// CheckTORRELIOJob reports an invalid job by throwing BusinessException. Its message goes
        /// to the status area and Save stays disabled. Other exception types propagate.
        /// </summary>
        private Boolean Validation()
        {
            try
            {
                service.CheckTORRELIOJob(_job);
                // A valid job shows this message on every check, replacing earlier errors.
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
            // Only the name is copied here; the connection properties are written directly by the
            // button handlers.
            this._job.jobName = (string) this.txtName.Value;
        }
       
        private void btnInput_Click(object sender, EventArgs e)
        {
            // The field passed in is set only by the Job setter, so a pick made here doesn't
            // change what is passed next time.
            SelectInputConnectionDialog selectInputConnectionDialog = new SelectInputConnectionDialog(_currentInputConnection);
            if (selectInputConnectionDialog.ShowDialog(this) == DialogResult.OK)
            {
                _job.InputConnection = selectInputConnectionDialog.Connection;
                // Changing this text can raise ValueChangedControl, which marks the form as
                // changed.
                this.txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
            }
            // Runs even when the picker is cancelled.
            this.DoOperation();
        }
        
        private void btnOutput_Click(object sender, EventArgs e)
        {
            var dialog = new TORRELIOLinkComponentDialog(OutputConnectionEnum.FPS);
            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    link = dialog.Link;
                    if (link == null)
                    {
                        _job.TORRELIOLinkComponent = null;
                        txtOutputConn.Value = string.Empty;
                    }
                    else
                    {
                        _job.TORRELIOLinkComponent = link;
                        this.txtOutputConn.Value = link.OutputConnection.name;
                    }
                }
                // Validation catches the BusinessException from the check itself, so this handler
                // covers those raised while the link dialog runs or its result is read.
                DoOperation();
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        #region Métodos de eventos

        private void TORRELIOFpsJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                // The event args go along so the close can be acted on there; the status message
                // is left as it is on this path.
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!setting)
            {
                this._confirmFormClosing = true;
            }
            DoOperation();
        }


        #endregion
    }
}

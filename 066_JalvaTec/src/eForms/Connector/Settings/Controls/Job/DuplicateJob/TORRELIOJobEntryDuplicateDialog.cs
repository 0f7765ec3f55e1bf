/*
 * Lets the user create several copies of one entry job (NFe, CTe, CTeOS or MDFe) through a grid
 * where each row describes one new job. LoadFields reads the base job once and sets the input
 * mode, the event-input kind and the integration kind. Those fields decide which columns are
 * visible or read-only and which validators run. Each grid edit reaches a Validate* method through
 * CellValueChanged; the method records errors per row in _errors and paints the status image in
 * column 0, and Save is enabled only when every row carries the success text. Saving clones the
 * base job per row, inserts connections, integration and job in order, removes the rows that
 * succeed and leaves failed rows marked with their error.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job.DuplicateJob;
using JalvaTec.Connector.Settings.Util;
using log4net;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using Infragistics.Win;
using JalvaTec.Util.Log;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.Email;
using JalvaTec.Util;
using Telerik.WinControls.UI;
using JalvaTec.Services.Business.InputConnection;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.DuplicateJob
{
    public partial class TORRELIOJobEntryDuplicateDialog : Form
    {
        /// <summary>
        /// The job being copied; every new row starts from its values and every clone is built from
        /// it, so it is never modified here.
        /// </summary>
        private TorrelioJobVO _jobBase;
        /// <summary>
        /// Set to true while SetRowError or SetRowSucess write the status cell, so that the
        /// CellValueChanged raised by that write skips validation instead of treating the status
        /// image as user input.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// How the base job receives documents (directory, key, exclusive or shared mailbox); fixed
        /// by LoadFields and used to pick what column 2 holds and how it is validated and saved.
        /// </summary>
        private InputType _inputType;
        /// <summary>
        /// True when the base integration is of the Default type, so column 5 holds a directory
        /// path; false means it holds a table name.
        /// </summary>
        private bool _integrationFile;
        /// <summary>
        /// True when the base job's event input connection has kind 0, meaning column 4 is a
        /// directory; false means column 4 holds a JobKey.
        /// </summary>
        private bool _eventInputFile;
        /// <summary>
        /// Concrete job kind derived from the runtime type of _jobBase, used by every switch that
        /// casts to the specific job class.
        /// </summary>
        private TorrelioJobType _jobType;
        /// <summary>
        /// Integration of the base job, or null when it has none, in which case the integration
        /// column is made read-only.
        /// </summary>
        private JalvaTec.Services.Business.Integration.AbstractIntegrationVO _integration;
        /// <summary>
        /// Mailbox of the base job when it reads from email; cloned for each new exclusive account
        /// and used as the duplicate reference for email validation.
        /// </summary>
        private JalvaTec.Services.Business.Email.EmailAccountVO _account;
        /// <summary>
        /// Event input connection of the base job; null means the job has none and the event column
        /// is read-only and never validated.
        /// </summary>
        private eForms.VO.Connection.InputConnection.InputConnectionVO _eventInput;
        /// <summary>
        /// One validation record per grid row, keyed by RowIndex; the indexes must stay aligned
        /// with the grid, which is why RemoveValidationError shifts them after a deletion.
        /// </summary>
        private List<ValidationDuplicateJobVO> _errors;
        private JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService _jobService;
        private JalvaTec.Services.Business.InputConnection.IInputConnectionService _inputService;
        private JalvaTec.Services.Business.Integration.IIntegrationService _integrationService;
        private Services.Business.EntryExecutor.IEntryExecutorService _executorService;
        private JalvaTec.Services.Business.Email.IEmailService _emailService;
        private Services.Business.EntryInstance.IEntryInstanceService _entryInstanceService;
        /// <summary>
        /// Row count last shown in txtQtdNewJobs; btnSave_Click asks for confirmation when it is 10
        /// or more.
        /// </summary>
        private int _qtdNewJobs;
        private ILog _log;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraGroupBox ultragroup1;
        private System.Windows.Forms.ToolTip toolTipInfo;
        private System.Windows.Forms.Button btnSave;
        private System.Data.DataSet dsCertificates;
        private System.Data.DataTable dtCertificate;
        private System.Data.DataSet dsExecutors;
        private System.Data.DataTable dtExecutors;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn4;
        private System.Windows.Forms.ImageList gridImages;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtQtdNewJobs;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddJob;
        private System.Windows.Forms.ToolStripButton btnRemoveJob;
        /// <summary>
        /// Columns by index: 0 status image, 1 name, 2 entry path/key/email, 3 password, 4 event
        /// entry, 5 integration, 6 certificate, 7 CNPJs, 8 executor; the rest of the class
        /// addresses cells by these numbers.
        /// </summary>
        private Telerik.WinControls.UI.RadGridView dtViewJobs;
        private Telerik.WinControls.Themes.VisualStudio2012LightTheme visualStudio2012LightTheme;
        private System.Windows.Forms.CheckBox chkEmail;

        /// <summary>
        /// Order matters: controls must exist before LoadFields touches grid columns, and the
        /// certificate and executor tables must be filled before LoadComboBox binds them to the
        /// combo columns. The first row is added later, in the Shown handler.
        /// </summary>
        public TORRELIOJobEntryDuplicateDialog(TorrelioJobVO jobBase)
        {
            InitializeComponent();
            // Job, executor, email and entry-instance services come from the settings factory,
            // while input connection and integration services come from ConnectorServiceFactory.
            _jobService = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            _inputService = (JalvaTec.Services.Business.InputConnection.IInputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.InputConnection);
            _integrationService = (JalvaTec.Services.Business.Integration.IIntegrationService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Integration);
            _executorService = (Services.Business.EntryExecutor.IEntryExecutorService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryExecutor);
            _emailService = (JalvaTec.Services.Business.Email.IEmailService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Email);
            _entryInstanceService = (Services.Business.EntryInstance.IEntryInstanceService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryInstance);
            LogFactory.CurrentService = CurrentService.ConnectorSettings;
            _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            _errors = new List<ValidationDuplicateJobVO>();
            _jobBase = jobBase;
            LoadFields();
            GetCertificates();
            GetExecutors();
            LoadComboBox();
        }

        /// <summary>
        /// Binds the two combo columns to the lookup tables so each cell stores the integer id
        /// while showing the name.
        /// </summary>
        private void LoadComboBox()
        {
            dtViewJobs.TableElement.RowHeight = 25;
            ((GridViewComboBoxColumn)dtViewJobs.Columns["certificate"]).DataSource = dtCertificate;
            ((GridViewComboBoxColumn)dtViewJobs.Columns["certificate"]).ValueMember = "id";
            ((GridViewComboBoxColumn)dtViewJobs.Columns["certificate"]).DisplayMember = "name";

            ((GridViewComboBoxColumn)dtViewJobs.Columns["executor"]).DataSource = dtExecutors;
            ((GridViewComboBoxColumn)dtViewJobs.Columns["executor"]).ValueMember = "id";
            ((GridViewComboBoxColumn)dtViewJobs.Columns["executor"]).DisplayMember = "name";
        }

        /// <summary>
        /// Fills the certificate lookup with a placeholder row of id 0 followed by the installed
        /// certificates sorted by name. Ids are positions in that sorted list, not stable keys,
        /// which is why the chosen certificate is saved by CNPJ or name through
        /// GetSelectedCertificateCnpj rather than by id.
        /// </summary>
        private void GetCertificates()
        {
            dtCertificate.Rows.Clear();
            // The designer table only defines id and name, so the cnpj column is added once; the
            // check keeps a second call from adding it twice.
            if (!dtCertificate.Columns.Contains("cnpj"))
            {
                dtCertificate.Columns.Add("cnpj", typeof(string));
            }

            var certList = JalvaTec.Security.CertificatesManager.Instance.GetAllCertificates(false)
                .OrderBy(cert => cert.Nome)
                .ToList();
            var row = 1;
            dtCertificate.Rows.Add(0, "Selecione um Certificado", string.Empty);
            foreach (var cert in certList)
            {
                // CNPJs are stored left-padded to 14 digits so comparisons ignore missing leading
                // zeros, for example "123" becomes "00000000000123"; a blank CNPJ stays empty.
                var cnpj = string.IsNullOrWhiteSpace(cert.Cnpj) ? string.Empty : cert.Cnpj.PadLeft(14, '0');
                dtCertificate.Rows.Add(row, cert.Nome, cnpj);
                row++;
            }
        }

        /// <summary>
        /// Fills the executor lookup with a "Nenhum" row of id 0, which means no executor, followed
        /// by all executors from the service sorted by name.
        /// </summary>
        private void GetExecutors()
        {
            dtExecutors.Rows.Clear();
            dtExecutors.Rows.Add(0, "Nenhum");
            DataSet executors = _executorService.FindAllEntryExecutors();
            executors.Tables[0].DefaultView.Sort = "name ASC";
            // Iterating DefaultView.ToTable() applies the sort set above; the raw table rows would
            // keep their stored order.
            foreach (DataRow executor in executors.Tables[0].DefaultView.ToTable().Rows)
            {
                var id = Convert.ToInt64(executor["id"]);
                var name = executor["name"].ToString();
                dtExecutors.Rows.Add(id, name);
            }
        }

        /// <summary>
        /// Only the exclusive-mail mode shows the checkbox that decides the account user name, so
        /// the grid is shortened by 26 pixels (455 to 429) to make room for it.
        /// </summary>
        private void AdjustGridSize()
        {
            if (_inputType == InputType.ExclusiveMail)
            {
                dtViewJobs.Height = 429;
                chkEmail.Visible = true;
            }
            else
            {
                dtViewJobs.Height = 455;
                chkEmail.Visible = false;
            }
        } 

        /// <summary>
        /// Returns the validation record for a row, creating and storing one on first use so each
        /// row index has at most one entry in _errors.
        /// </summary>
        private ValidationDuplicateJobVO GetValidationError(int rowIndex)
        {
            ValidationDuplicateJobVO validation = _errors.Find(x => x.RowIndex == rowIndex);
            if (validation == null)
            {
                validation = new ValidationDuplicateJobVO(rowIndex);
                _errors.Add(validation);
            }
            return validation;
        }

        /// <summary>
        /// Keeps _errors aligned after a grid row is deleted: removing row 1 from rows 0 to 3 drops
        /// its record and renumbers the records of rows 2 and 3 to 1 and 2.
        /// </summary>
        private void RemoveValidationError(int rowIndex)
        {
            _errors.RemoveAll(x => x.RowIndex == rowIndex);
            _errors.FindAll(x => x.RowIndex > rowIndex).ForEach(x => x.RowIndex--);
        }

        /// <summary>
        /// Each validator follows the same pattern: clear only its own error field, re-render the
        /// row from the errors left, then run its checks in order and stop at the first failure.
        /// Here the order is empty name, same name as the base job, forbidden characters, duplicate
        /// in another row, and, only when consultDB is true, an existing job in the database.
        /// </summary>
        private void ValidateJobName(int rowIndex, string jobName, bool consultDB)
        {
            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.JobNameError = string.Empty;
            SetRowSucess(validation);
            if (string.IsNullOrWhiteSpace(jobName))
            {
                validation.JobNameError = "O nome do job não pode ser vazio.";
                SetRowError(validation);
                return;
            }

            // A new row starts with the base job's name, so it fails here until the user renames
            // it; the comparison ignores case and surrounding spaces.
            if (_jobBase.jobName.ToLower().Trim() == jobName.ToLower().Trim())
            {
                validation.JobNameError = "Já existe um job com este nome.";
                SetRowError(validation);
                return;
            }

            // The name is also rejected if it contains any character that is not allowed in a
            // Windows file name.
            if(jobName.Contains(new string[] {"/",@"\",":","*","?","\"","<",">","|"}))
            {
                validation.JobNameError = @"O nome do job está inválido, não pode conter os seguintes caracteres \ / : * ? "" < > |";
                SetRowError(validation);
                return;
            }

            if (ExistJobNameOnGrid(rowIndex, jobName))
            {
                validation.JobNameError = "Já existe um job com este nome.";
                SetRowError(validation);
                return;
            }

            if (consultDB && ExistJobNameOnDB(jobName))
            {
                validation.JobNameError = "Já existe um job com este nome.";
                SetRowError(validation);
                return;
            }
        }

        /// <summary>
        /// Validates a JobKey typed either as the entry key (column 2, isEvent false) or as the
        /// event key (column 4, isEvent true), with the same check order as the name validator.
        /// </summary>
        private void ValidateJobKey(int rowIndex, string jobKey, bool consultDB, bool isEvent)
        {
            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.JobKeyError = string.Empty;
            SetRowSucess(validation);
            if (string.IsNullOrWhiteSpace(jobKey))
            {
                validation.JobKeyError = "A chave (JobKey) do job não pode ser vazia.";
                SetRowError(validation);
                return;
            }

            // The event key is compared with the base job's JobKey and the entry key with its
            // JobKeyEntry, so a copy cannot reuse the key it was copied from.
            if ((isEvent ? _jobBase.JobKey : _jobBase.JobKeyEntry).ToLower().Trim() == jobKey.ToLower().Trim())
            {
                validation.JobKeyError = "Já existe um job com esta chave (JobKey).";
                SetRowError(validation);
                return;
            }

            if (ExistKeyOnGrid(rowIndex, jobKey, isEvent))
            {
                validation.JobKeyError = "Já existe um job com esta chave (JobKey).";
                SetRowError(validation);
                return;
            }

            if (consultDB && ExistKeyOnDB(jobKey))
            {
                validation.JobKeyError = "Já existe um job com esta chave (JobKey).";
                SetRowError(validation);
                return;
            }
        }

        /// <summary>
        /// For MDFe the entry column is hidden and the job does not get its own entry path, so
        /// there is nothing to validate.
        /// </summary>
        private void ValidateInputPath(int rowIndex, string input, bool consultDB)
        {
            if (_jobType == TorrelioJobType.EntryMDFe)
                return;

            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.InputFileError = string.Empty;
            SetRowSucess(validation);
            if (string.IsNullOrWhiteSpace(input))
            {
                validation.InputFileError = "O caminho de entrada não pode ser vazio.";
                SetRowError(validation);
                return;
            }

            // Rows start with the base job's input path, so this marks them invalid until the user
            // types a new directory.
            if (_jobBase.InputConnection.inputFilePath.ToLower().Trim() == input.ToLower().Trim())
            {
                validation.InputFileError = "Já existe um job com este caminho de entrada.";
                SetRowError(validation);
                return;
            }

            if (ExistInputFilePathOnGrid(rowIndex, input))
            {
                validation.InputFileError = "Já existe um job com este caminho de entrada.";
                SetRowError(validation);
                return;
            }

            if (consultDB && ExistInputFilePathOnDB(input))
            {
                validation.InputFileError = "Já existe um job com este caminho de entrada.";
                SetRowError(validation);
                return;
            }   
        }

        /// <summary>
        /// Same checks as ValidateInputPath but for column 4, compared with the base event
        /// connection's path. ExistInputFilePathOnGrid scans both path columns, so the same
        /// directory cannot appear as an entry path in one row and an event path in another.
        /// </summary>
        private void ValidateEventInputPath(int rowIndex, string input, bool consultDB)
        {
            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.EventInputFileError = string.Empty;
            SetRowSucess(validation);
            if (string.IsNullOrWhiteSpace(input))
            {
                validation.EventInputFileError = "O caminho de entrada de evento não pode ser vazio.";
                SetRowError(validation);
                return;
            }

            if (_eventInput.inputFilePath.ToLower().Trim() == input.ToLower().Trim())
            {
                validation.EventInputFileError = "Já existe um job com este caminho de entrada de evento.";
                SetRowError(validation);
                return;
            }

            if (ExistInputFilePathOnGrid(rowIndex, input))
            {
                validation.EventInputFileError = "Já existe um job com este caminho de entrada de evento.";
                SetRowError(validation);
                return;
            }

            if (consultDB && ExistInputFilePathOnDB(input))
            {
                validation.EventInputFileError = "Já existe um job com este caminho de entrada de evento.";
                SetRowError(validation);
                return;
            }
        }

        /// <summary>
        /// Both the email and the password are checked for emptiness before returning, so a row
        /// missing both shows both messages at once; the remaining checks run only when both are
        /// filled.
        /// </summary>
        private void ValidateExclusiveEmail(int rowIndex, string email, string senha, bool consultDB)
        {
            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.EmailError = string.Empty;
            validation.SenhaError = string.Empty;
            SetRowSucess(validation);
            if (string.IsNullOrWhiteSpace(email))
            {
                validation.EmailError = "O e-mail não pode ser vazio.";
                SetRowError(validation);
            }

            if (string.IsNullOrWhiteSpace(senha))
            {
                validation.SenhaError = "A senha não pode ser vazia.";
                SetRowError(validation);
            }

            if (!string.IsNullOrWhiteSpace(validation.EmailError) || !string.IsNullOrWhiteSpace(validation.SenhaError))
                return;

            // Reusing the base job's mailbox is rejected before the format check; new rows start
            // with that address and an empty password, so they fail until edited.
            if (_account.Email.ToLower().Trim() == email.ToLower().Trim())
            {
                validation.EmailError = "Já existe um job com este e-mail configurado.";
                SetRowError(validation);
                return;
            }

            if (!uUtil.CheckEMail(email))
            {
                validation.EmailError = "O e-mail informado não é válido.";
                SetRowError(validation);
                return;
            }

            if (ExistEmailOnGrid(rowIndex, email))
            {
                validation.EmailError = "Já existe um job com este e-mail configurado.";
                SetRowError(validation);
                return;
            }

            if (consultDB && ExistEmailOnDB(email))
            {
                validation.EmailError = "Já existe um job com este e-mail configurado.";
                SetRowError(validation);
                return;
            }   
        }

        /// <summary>
        /// Id 0 is the placeholder row added by GetCertificates, so choosing it, or leaving the
        /// cell empty, counts as no certificate.
        /// </summary>
        private void ValidateCertificate(int rowIndex, int id)
        {
            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.CertificateError = string.Empty;
            SetRowSucess(validation);
            if (id == 0)
            {
                validation.CertificateError = "É necessário selecionar um certificado.";
                SetRowError(validation);
                return;
            }
        }

        /// <summary>
        /// An empty list is valid. Otherwise the comma-separated entries are checked one by one,
        /// and the first entry with a bad length or a repeated value stops the loop with its
        /// message.
        /// </summary>
        private void ValidateCNPJList(int rowIndex, string cnpjList)
        {
            ValidationDuplicateJobVO validation = GetValidationError(rowIndex);
            validation.CNPJError = string.Empty;
            SetRowSucess(validation);
            if (string.IsNullOrWhiteSpace(cnpjList))
                return;

            var cnpjs = cnpjList.Split(',').ToList();
            var existCnpjs = new List<string>();
            foreach (var cnpj in cnpjs)
            {
                // Accepts only lengths 8 or 14: "12345678" passes, "1234567890" (10) falls in the
                // 9 to 13 range and is rejected. Entries are not trimmed, so "12345678, 87654321"
                // fails because the second entry has 9 characters.
                if (cnpj.Length < 8 || cnpj.Length >= 9 && cnpj.Length < 14 || cnpj.Length > 14)
                {
                    validation.CNPJError = $"O CNPJ {cnpj} deve conter 8 ou 14 caracteres.";
                    SetRowError(validation);
                    return;
                }

                // "12345678,12345678" fails here on the second entry, because the comparison is
                // exact and the first copy is already in the list.
                if (existCnpjs.Contains(cnpj))
                {
                    validation.CNPJError = $"O CNPJ {cnpj} já consta na lista de CNPJs para este job.";
                    SetRowError(validation);
                    return;
                }

                existCnpjs.Add(cnpj);
            }
        }

        /// <summary>
        /// Compares column 2 of every other row with the address, ignoring case and surrounding
        /// spaces; the row being validated is skipped so it does not match itself.
        /// </summary>
        private bool ExistEmailOnGrid(int rowIndex, string email)
        {
            foreach (GridViewRowInfo item in dtViewJobs.Rows)
            {
                if (item.Index == rowIndex)
                    continue;

                var savedEmail = item.Cells[2].Value?.ToString().ToLower().Trim();
                if (savedEmail == email?.ToLower().Trim())
                    return true;
            }
            return false;
        }

        private bool ExistEmailOnDB(string email)
        {
            return _jobService.ExistJobByEntryEmail(email);
        }

        /// <summary>
        /// Same scan as the email check, on column 1; null cells compare equal only to a null name.
        /// </summary>
        private bool ExistJobNameOnGrid(int rowIndex, string jobName)
        {
            foreach (GridViewRowInfo item in dtViewJobs.Rows)
            {
                if (item.Index == rowIndex)
                    continue;

                var savedJobName = item.Cells[1].Value?.ToString().ToLower().Trim();

                if (savedJobName == jobName?.ToLower().Trim())
                    return true;
            }
            return false;
        }

        private bool ExistJobNameOnDB(string jobName)
        {
            // Passes -1 as the job id, so no existing job is excluded from the name lookup.
            return _jobService.ExistJobByName(-1, jobName);
        }

        private bool ExistKeyOnGrid(int rowIndex, string key, bool isEvent)
        {
            foreach (GridViewRowInfo item in dtViewJobs.Rows)
            {
                if (item.Index == rowIndex)
                    continue;

                // The entry key is in column 2 and the event key in column 4.
                var savedKey = item.Cells[isEvent ? 4 : 2].Value?.ToString().ToLower().Trim();

                if (savedKey == key?.ToLower().Trim())
                    return true;
            }
            return false;
        }

        private bool ExistKeyOnDB(string key)
        {
            return _jobService.ExistJobByKey(key);
        }

        private bool ExistInputFilePathOnDB(string inputFilePath)
        {
            return _jobService.ExistJobByInputFilePath(inputFilePath);
        }

        /// <summary>
        /// Used for both entry and event paths. Column 2 is compared only in directory input mode,
        /// and column 4 only when the event input is a directory, so the same folder cannot be used
        /// twice in either role across rows.
        /// </summary>
        private bool ExistInputFilePathOnGrid(int rowIndex, string inputPath)
        {
            foreach (GridViewRowInfo item in dtViewJobs.Rows)
            {
                if (item.Index == rowIndex)
                    continue;

                if (_inputType == InputType.File)
                {
                    var savedInput = item.Cells[2].Value?.ToString().ToLower().Trim();
                    if (savedInput == inputPath?.ToLower().Trim())
                        return true;
                }

                var savedEventInput = item.Cells[4].Value?.ToString().ToLower().Trim();
                if (_eventInputFile && savedEventInput == inputPath?.ToLower().Trim())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the row's combined messages as the error text of the status cell and sets the
        /// delete image, index 1 in gridImages.
        /// </summary>
        private void SetRowError(ValidationDuplicateJobVO error)
        {
            _setting = true;
            dtViewJobs.Rows[error.RowIndex].Cells[0].ErrorText = error.ToString();
            dtViewJobs.Rows[error.RowIndex].Cells[0].Value = gridImages.Images[1];
            _setting = false;
        }

        /// <summary>
        /// Clears any save-time error, then repaints the row: if another validator still has a
        /// message the row stays in error, otherwise it gets the check image and the exact text
        /// that CanEnableSaveButton looks for.
        /// </summary>
        private void SetRowSucess(ValidationDuplicateJobVO error)
        {
            error.InsertError = string.Empty;
            if (error.ExistMessage())
            {
                SetRowError(error);
                return;
            }

            _setting = true;
            // This literal must match the one in CanEnableSaveButton; if they differ, Save can
            // never be enabled.
            dtViewJobs.Rows[error.RowIndex].Cells[0].ErrorText = "O job já pode ser salvo.";
            dtViewJobs.Rows[error.RowIndex].Cells[0].Value = gridImages.Images[0];
            _setting = false;
        }

        /// <summary>
        /// Works out the job kind and the input, event and integration modes from the base job, and
        /// adjusts column headers, visibility and read-only state to match. All later validation
        /// and cloning depend on the fields set here.
        /// </summary>
        private void LoadFields()
        {
            txtId.Text = _jobBase.id.ToString();
            txtName.Text = _jobBase.jobName;

            XMLEntryConfigVO xmlConfig = null;
            if (_jobBase is TorrelioEntryNFeJobVO)
            {
                _jobType = TorrelioJobType.EntryNFe;
                TorrelioEntryNFeJobVO currentJob = (TorrelioEntryNFeJobVO)_jobBase;
                _integration = currentJob.Integration;
                _eventInput = currentJob.InputConnectionToERPFiles;
                xmlConfig = currentJob.XMLConfig;
            }
            else if (_jobBase is TorrelioEntryCTeJobVO)
            {
                _jobType = TorrelioJobType.EntryCTe;
                TorrelioEntryCTeJobVO currentJob = (TorrelioEntryCTeJobVO)_jobBase;
                _integration = currentJob.Integration;
                _eventInput = currentJob.InputConnectionToERPFiles;
                xmlConfig = currentJob.XMLConfig;
            }
            else if (_jobBase is TorrelioEntryCTeOSJobVO)
            {
                _jobType = TorrelioJobType.EntryCTeOS;
                TorrelioEntryCTeOSJobVO currentJob = (TorrelioEntryCTeOSJobVO)_jobBase;
                _integration = currentJob.Integration;
                _eventInput = currentJob.InputConnectionToERPFiles;
                xmlConfig = currentJob.XMLConfig;
            }
            else if (_jobBase is TorrelioEntryMDFeJobVO)
            {
                _jobType = TorrelioJobType.EntryMDFe;
                TorrelioEntryMDFeJobVO currentJob = (TorrelioEntryMDFeJobVO)_jobBase;
                _integration = currentJob.Integration;
                _eventInput = currentJob.InputConnectionToERPFiles;
                // MDFe jobs never use a mailbox password, and xmlConfig is left null for them, so
                // they always take the connection branch below.
                setColumnVisible("password", false);
            }           
            
            // A job with no input connection but with an XML configuration reads from email. If
            // both account ids are set, the shared branch runs second and overrides the exclusive
            // one.
            if (_jobBase.InputConnection == null && xmlConfig != null)
            {
                var accountId = 0;
                if(xmlConfig.EmailAccount > 0)
                {
                    _inputType = InputType.ExclusiveMail;
                    setColumnHeaderText("entryPath", "Entrada (E-mail Exclusivo)");
                    accountId = xmlConfig.EmailAccount;
                    setColumnVisible("password", true);
                }
                if(xmlConfig.SharedEmailAccountId > 0)
                {
                    _inputType = InputType.SharedMail;
                    // In shared mode the entry column is emptied and locked, because every copy
                    // reads from the same shared account.
                    setColumnHeaderText("entryPath", "");
                    setColumnReadOnly("entryPath");
                    setColumnVisible("password", false);
                    accountId = xmlConfig.SharedEmailAccountId;
                }
                if (accountId > 0)
                {
                    _account = _emailService.FindEmailAccountById(accountId);
                }

            }
            else
            {
                var entryJob = (TorrelioEntryJobVO)_jobBase;
                // Kind 0 means a directory connection; any other kind is treated as key-based
                // input.
                if (GetKindInputConnection(entryJob) == 0)
                {
                    _inputType = InputType.File;
                    setColumnVisible("password", false);
                    // MDFe keeps its directory on the event connection, so the entry column is
                    // hidden and the event header is set instead.
                    if(_jobType != TorrelioJobType.EntryMDFe)
                        setColumnHeaderText("entryPath", "Entrada (Diretório)");
                    else
                    {
                        setColumnHeaderText("eventEntry", "Entrada Evento (Diretório)");
                        setColumnVisible("entryPath", false);
                    }
                        
                }
                else
                {
                    _inputType = InputType.Base;
                    setColumnVisible("password", false);
                    setColumnHeaderText("eventEntry", "Entrada Evento (JobKey)");
                    if(_jobType == TorrelioJobType.EntryMDFe)
                        setColumnVisible("entryPath", false);
                }                
            }            
            AdjustGridSize();

            // The event column shows a directory or a JobKey according to the base event
            // connection's kind; with no event connection it is locked.
            if (_eventInput != null)
            {
                if (_eventInput.kind == 0)
                {
                    _eventInputFile = true;
                    setColumnHeaderText("eventEntry", "Entrada Evento (Diretório)");
                }
                else
                {
                    _eventInputFile = false;
                    setColumnHeaderText("eventEntry", "Entrada Evento (JobKey)");
                }
            }
            else
            {
                setColumnHeaderText("eventEntry", "Entrada Evento");
                setColumnReadOnly("eventEntry");
            }

            // A Default integration means column 5 holds a directory; any other type means it
            // holds a table name, and a job without integration gets a locked column.
            if (_integration != null)
            {
                if(_integration.Type == IntegrationType.Default)
                {
                    _integrationFile = true;
                    setColumnHeaderText("integration", "Integração (Diretório)");
                }
                else
                {
                    _integrationFile = false;
                    setColumnHeaderText("integration", "Integração (Tabela)");
                }
            }
            else
            {
                setColumnHeaderText("integration", "Integração");
                setColumnReadOnly("integration");
            }            
        }

        /// <summary>
        /// For MDFe the kind is read from the event connection and defaults to 0 (directory) when
        /// it is missing; for other jobs it is the entry connection's kind, or null, which
        /// LoadFields treats as key-based input.
        /// </summary>
        private int? GetKindInputConnection(TorrelioEntryJobVO entryJob)
        {
            if (_jobBase?.kind == (int)TorrelioJobType.EntryMDFe)
                return entryJob?.InputConnectionToERPFiles?.kind ?? 0;

            return _jobBase?.InputConnection?.kind;
        }

        /// <summary>
        /// These helpers take the first column whose FieldName matches; the designer gives every
        /// column a distinct field name.
        /// </summary>
        private void setColumnHeaderText(string column, string headerText)
        {
            dtViewJobs.Columns.GetColumnByFieldName(column)[0].HeaderText = headerText;
        }

        private void setColumnReadOnly(string column)
        {
            dtViewJobs.Columns.GetColumnByFieldName(column)[0].ReadOnly = true;
        }

        private void setColumnVisible(string column, bool visible)
        {
            dtViewJobs.Columns.GetColumnByFieldName(column)[0].IsVisible = visible;
        }

        /// <summary>
        /// Appends a row pre-filled with the base job's values and validates it without database
        /// lookups. Because the name, path, key or email equal the base job's, the row starts in
        /// error and the user must edit it before saving.
        /// </summary>
        private void AddNewRow()
        {
            var certificateId = GetCertificateId();
            var executorId = GetExecutorId();
            var integration = GetIntegration();
            var eventInput = GetEventInput();
            var cnpjList = string.Empty;

            // The CNPJ list is joined with commas into the text form that ValidateCNPJList and
            // GetDuplicatedJob split again.
            switch (_jobType)
            {
                case TorrelioJobType.EntryMDFe:
                    TorrelioEntryMDFeJobVO job = (TorrelioEntryMDFeJobVO)_jobBase;
                    cnpjList = job.XMLConfig.CnpjList != null ? string.Join(",", job.XMLConfig.CnpjList) : "";                    
                    break;
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO jobNFe = (TorrelioEntryNFeJobVO)_jobBase;
                    cnpjList = jobNFe.XMLConfig.CnpjList != null ? string.Join(",", jobNFe.XMLConfig.CnpjList) : "";                    
                    break;
                case TorrelioJobType.EntryCTe:
                    TorrelioEntryCTeJobVO jobCTe = (TorrelioEntryCTeJobVO)_jobBase;
                    cnpjList = jobCTe.XMLConfig.CnpjList != null ? string.Join(",", jobCTe.XMLConfig.CnpjList) : "";                    
                    break;
                case TorrelioJobType.EntryCTeOS:
                    TorrelioEntryCTeOSJobVO jobCTeOS = (TorrelioEntryCTeOSJobVO)_jobBase;
                    cnpjList = jobCTeOS.XMLConfig.CnpjList != null ? string.Join(",", jobCTeOS.XMLConfig.CnpjList) : "";
                    break;
            }

            // Column 2 holds the input path in directory mode, the entry JobKey in key mode and
            // the account email in mail modes; column 3 (password) starts empty.
            if (_inputType == InputType.File)
            {
                dtViewJobs.Rows.Add(this.gridImages.Images[1],
                    _jobBase.jobName,
                    _jobBase.InputConnection?.inputFilePath, "", eventInput, integration, certificateId, cnpjList, executorId);
                ValidateInputPath(dtViewJobs.Rows.Count - 1, _jobBase.InputConnection?.inputFilePath, false);
            }
            else if (_inputType == InputType.Base)
            {
                dtViewJobs.Rows.Add(this.gridImages.Images[1],
                    _jobBase.jobName,
                    _jobBase.JobKeyEntry, "", eventInput, integration, certificateId, cnpjList, executorId);
                ValidateJobKey(dtViewJobs.Rows.Count - 1, _jobBase.JobKeyEntry, false, false);
            }
            else
            {
                dtViewJobs.Rows.Add(this.gridImages.Images[1],
                    _jobBase.jobName,
                    _account?.Email, string.Empty, eventInput, integration, certificateId, cnpjList, executorId);
                // Only exclusive mail is validated here; in shared mode the email column is
                // read-only and shared by every copy.
                if (_inputType == InputType.ExclusiveMail)
                    ValidateExclusiveEmail(dtViewJobs.Rows.Count - 1, _account.Email, string.Empty, false);
            }                

            if (_eventInput != null)
            {
                if (_eventInputFile)
                    ValidateEventInputPath(dtViewJobs.Rows.Count - 1, eventInput, false);
                else
                    ValidateJobKey(dtViewJobs.Rows.Count - 1, eventInput, false, true);
            }
            
            // These validations run on the new row, whose index is Count - 1 right after Rows.Add.
            ValidateJobName(dtViewJobs.Rows.Count - 1, _jobBase.jobName, false);
            ValidateCertificate(dtViewJobs.Rows.Count - 1, certificateId);

            SetFocuEditingOnCell();
        }

        /// <summary>
        /// Selects the name cell of the last row and opens its editor, since the name is always the
        /// first thing that must change.
        /// </summary>
        private void SetFocuEditingOnCell()
        {
            dtViewJobs.GridNavigator.Select(dtViewJobs.Rows[dtViewJobs.Rows.Count - 1], dtViewJobs.Columns[1]);
            dtViewJobs.BeginEdit();
        }

        /// <summary>
        /// Produces the text for column 5: the directory of a Default integration or the table of a
        /// database integration, or empty when the base job has none.
        /// </summary>
        private string GetIntegration()
        {
            if (_integration != null)
            {
                if(_integrationFile)
                    return ((DefaultIntegrationVO)_integration).FilePath;
                return ((DatabaseIntegrationVO)_integration).TableName;
            }     
            return string.Empty;
        }

        /// <summary>
        /// Maps the base job's CertName to a row of the certificate lookup. It matches either the
        /// certificate name or, after padding both to 14 digits, the CNPJ; the placeholder row is
        /// skipped and 0 is returned when nothing matches.
        /// </summary>
        private int GetCertificateId()
        {
            var currentCert = _jobBase.CertName ?? string.Empty;

            foreach (DataRow cert in dtCertificate.Rows)
            {
                if (Convert.ToInt32(cert["id"]) == 0)
                    continue;

                var certName = cert["name"]?.ToString() ?? string.Empty;
                var certCnpj = dtCertificate.Columns.Contains("cnpj")
                    ? cert["cnpj"]?.ToString() ?? string.Empty
                    : string.Empty;

                if (certName == currentCert || CertificateIdentifierEquals(certCnpj, currentCert))
                    return Convert.ToInt32(cert["id"]);
            }
            return 0;
        }

        /// <summary>
        /// Padding both sides to 14 makes "123" and "00000000000123" equal; blank values never
        /// match, so an empty CertName cannot match a certificate without CNPJ.
        /// </summary>
        private static bool CertificateIdentifierEquals(string storedCnpj, string currentCert)
        {
            if (string.IsNullOrWhiteSpace(storedCnpj) || string.IsNullOrWhiteSpace(currentCert))
                return false;

            return storedCnpj.PadLeft(14, '0') == currentCert.PadLeft(14, '0');
        }

        /// <summary>
        /// Turns the chosen combo id back into what is stored as the clone's CertName: the padded
        /// CNPJ when the certificate has one, otherwise its name, and empty when the id is not in
        /// the table.
        /// </summary>
        private string GetSelectedCertificateCnpj(int certificateId)
        {
            var selectedRow = dtCertificate.AsEnumerable()
                .FirstOrDefault(row => row.Field<int>("id") == certificateId);

            if (selectedRow == null)
                return string.Empty;

            var cnpj = selectedRow.Table.Columns.Contains("cnpj") ? selectedRow.Field<string>("cnpj") : null;
            if (!string.IsNullOrWhiteSpace(cnpj))
                return cnpj.PadLeft(14, '0');

            return selectedRow.Field<string>("name");
        }

        /// <summary>
        /// Both branches read EntryExecutor.id from the base job; 0 selects the "Nenhum" row of the
        /// executor combo.
        /// </summary>
        private int GetExecutorId()
        {
            if (_jobType == TorrelioJobType.EntryMDFe)
            {
                TorrelioEntryMDFeJobVO job = (TorrelioEntryMDFeJobVO)_jobBase;
                if (job.EntryExecutor != null)
                    return job.EntryExecutor.id;
                return 0;
            }
            else
            {
                TorrelioEntryJobVO job = (TorrelioEntryJobVO)_jobBase;
                if (job.EntryExecutor != null)
                    return job.EntryExecutor.id;
                return 0;
            }
        }

        /// <summary>
        /// A directory event input yields the base event path; otherwise the base job's event
        /// JobKey is used.
        /// </summary>
        private string GetEventInput()
        {
            if (_eventInputFile)
                return _eventInput?.inputFilePath;
            return _jobBase.JobKey;
        }

        /// <summary>
        /// Ctrl+N adds and Ctrl+D removes a row from anywhere in the form; returning true marks the
        /// key as handled so the grid does not also process it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.N))
            {
                btnAddJob_Click(null, new EventArgs());
                return true;
            }

            if (keyData == (Keys.Control | Keys.D))
            {
                btnRemoveJob_Click(null, new EventArgs());
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adds the first row as soon as the dialog appears, so the user starts with one pre-filled
        /// copy.
        /// </summary>
        private void TORRELIOJobDuplicateDialog_Shown(object sender, EventArgs e)
        {
            btnAddJob_Click(null, new EventArgs());
        }

        /// <summary>
        /// Routes each user edit to the validator for its column and then recomputes the Save
        /// button. Writes made by SetRowError and SetRowSucess are skipped through _setting.
        /// </summary>
        private void dtViewJobs_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (dtViewJobs.Rows.Count == 0)
            {
                btnSave.Enabled = false;
                return;
            }

            if (!_setting)
            {
                switch (e.ColumnIndex)
                {
                    case 1://Job Name
                        var jobName = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                        ValidateJobName(e.RowIndex, jobName, true);
                        break;
                    // In shared mail mode column 2 is read-only, so no branch validates it.
                    case 2://Entry Path
                        var inputFile = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                        if (_inputType == InputType.File)
                        {
                            ValidateInputPath(e.RowIndex, inputFile, true);
                        }
                        else if (_inputType == InputType.Base)
                        {
                            ValidateJobKey(e.RowIndex, inputFile, true, false);
                        }
                        else if (_inputType == InputType.ExclusiveMail)
                        {
                            var pass = dtViewJobs.Rows[e.RowIndex].Cells[3].Value?.ToString();
                            ValidateExclusiveEmail(e.RowIndex, inputFile, pass, true);
                        }
                        break;
                    // A password change re-runs the whole email validation, because the email and
                    // password errors are set together.
                    case 3://Entry Pass
                        var email = dtViewJobs.Rows[e.RowIndex].Cells[2].Value?.ToString();
                        if (_inputType == InputType.ExclusiveMail)
                        {
                            var pass = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                            ValidateExclusiveEmail(e.RowIndex, email, pass, true);
                        }
                        break;
                    case 4://Event Input
                        var eventInput = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                        if (_eventInput == null)
                            break;

                        if (_eventInputFile)
                        {
                            ValidateEventInputPath(e.RowIndex, eventInput, true);
                        }
                        else
                        {
                            ValidateJobKey(e.RowIndex, eventInput, true, true);
                        }
                        break;
                    case 6://CertificateId
                        // A cleared combo is treated as the placeholder id 0, so the conversion
                        // below yields 0 and the row gets the missing-certificate error.
                        if (e.Row.Cells["certificate"].Value == null)
                        {
                            e.Row.Cells["certificate"].Value = 0; // Define o valor padrão
                        }
                        var certificateId = Convert.ToInt32(dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                        ValidateCertificate(e.RowIndex, certificateId);
                        break;
                    case 7://CNPJs
                        var cnpjList = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                        ValidateCNPJList(e.RowIndex, cnpjList);
                        break;
                    case 8://ExecutorId
                        if (e.Row.Cells["executor"].Value == null)
                        {
                            e.Row.Cells["executor"].Value = 0; // Define o valor padrão
                        }
                        break;
                    // Other columns (such as the integration path) have no validator; the row
                    // status is just repainted from its current errors.
                    default:
                        SetRowSucess(GetValidationError(e.RowIndex));
                        break;
                }
            }

            EnableDisableSaveButton();
        }

        /// <summary>
        /// Save is allowed only when the grid has rows and every row's status cell carries the
        /// exact success text written by SetRowSucess.
        /// </summary>
        private bool CanEnableSaveButton()
        {
            if (dtViewJobs.Rows.Count > 0)
            {
                foreach (GridViewRowInfo item in dtViewJobs.Rows)
                {
                    if (item.Cells[0].ErrorText != "O job já pode ser salvo.")
                        return false;
                }
            }
            else
                return false;

            return true;
        }

        private void EnableDisableSaveButton()
        {
            if (CanEnableSaveButton())
            {
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// EndEdit commits a cell that is still being edited, so its validation runs before the
        /// button state is rechecked; if any row is still invalid the save stops.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            dtViewJobs.EndEdit();
            EnableDisableSaveButton();
            if (!btnSave.Enabled)
                return;

            if (_qtdNewJobs >= 10)
            {
                if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Está ação pode demorar alguns segundos, deseja continuar?") == DialogResult.No)
                    return;
            }

            // All rows are converted into clones before anything is inserted. In exclusive mail
            // mode GetDuplicatedJob already inserts each new email account during this pass.
            List<DuplicatedJobVO> duplicatedJobs = new List<DuplicatedJobVO>();
            foreach (GridViewRowInfo item in dtViewJobs.Rows)
            {
                var duplicatedJob = GetDuplicatedJob(item);
                duplicatedJobs.Add(duplicatedJob);
            }

            List<int> indexSaved = new List<int>();
            // Each job goes through four steps: entry connection, event connection, integration,
            // job. A failure in any step marks that row's error and moves to the next job, so one
            // bad row does not block the others.
            foreach (var duplicatedJob in duplicatedJobs)
            {
                try
                {
                    if (_inputType == InputType.File && duplicatedJob.Job.InputConnection is FileInputConnectionVO)
                    {
                        // The service returns an id, either new or existing, which the clone must
                        // carry before the job is inserted; the directory is then created on disk.
                        var inpuntId = _inputService.InsertOrGetInpuntConnection(duplicatedJob.Job.InputConnection);
                        duplicatedJob.Job.InputConnection.id = inpuntId;
                        System.IO.Directory.CreateDirectory(duplicatedJob.Job.InputConnection.inputFilePath);
                    }
                }
                catch (Exception ex)
                {
                    LogError("Ocorreu erro ao tentar criar a conexão de entrada", ex);
                    duplicatedJob.Validation.InsertError = "Ocorreu erro ao tentar criar a conexão de entrada, verifique os logs para mais detalhes.";
                    SetRowError(duplicatedJob.Validation);
                    uUtil.WriteWarningOnEventViewer("Erro ao tentar criar a conexão de entrada. " + ex.Message, "Connector Settings");
                    continue;
                }

                try
                {
                    if (_eventInput != null)
                    {
                        var entryJob = (TorrelioEntryJobVO)duplicatedJob.Job;
                        if (_eventInputFile && entryJob.InputConnectionToERPFiles != null)
                        {
                            if (entryJob.InputConnectionToERPFiles is FileInputConnectionVO)
                            {
                                var inpuntId = _inputService.InsertOrGetInpuntConnection(entryJob.InputConnectionToERPFiles);
                                entryJob.InputConnectionToERPFiles.id = inpuntId;
                            }
                            System.IO.Directory.CreateDirectory(entryJob.InputConnectionToERPFiles.inputFilePath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError("Ocorreu erro ao tentar criar a conexão de entrada de eventos", ex);
                    duplicatedJob.Validation.InsertError = "Ocorreu erro ao tentar criar a conexão de entrada de eventos, verifique os logs para mais detalhes.";
                    SetRowError(duplicatedJob.Validation);
                    uUtil.WriteWarningOnEventViewer("Erro ao tentar criar a conexão de entrada de eventos. " + ex.Message, "Connector Settings");
                    continue;
                }

                try
                {
                    AbstractIntegrationVO integration = null;
                    if (_jobType == TorrelioJobType.EntryMDFe)
                    {
                        integration = ((TorrelioEntryMDFeJobVO)duplicatedJob.Job).Integration;
                    }
                    else
                    {
                        integration = ((TorrelioEntryJobVO)duplicatedJob.Job).Integration;
                    }

                    // Id -1 marks an integration created by GetDuplicatedJob for a changed path or
                    // table; an unchanged integration keeps the base job's id and is shared
                    // instead of inserted.
                    if (integration != null && integration.Id == -1)
                    {
                        integration.Token = 0;
                        _integrationService.CheckIntegration(integration);
                        integration.Id = _integrationService.InsertIntegration(integration);

                        if (integration is DefaultIntegrationVO)
                            System.IO.Directory.CreateDirectory(((DefaultIntegrationVO)integration).FilePath);
                    }
                }
                catch (BusinessException ex)
                {
                    duplicatedJob.Validation.InsertError = ex.Message;
                    SetRowError(duplicatedJob.Validation);
                    continue;
                }
                catch (Exception ex)
                {
                    LogError("Ocorreu erro ao tentar criar a integração.", ex);
                    duplicatedJob.Validation.InsertError = "Ocorreu erro ao tentar criar a integração, verifique os logs para mais detalhes.";
                    SetRowError(duplicatedJob.Validation);
                    uUtil.WriteWarningOnEventViewer("Erro ao tentar criar a integração. " + ex.Message, "Connector Settings");
                    continue;
                }

                try
                {
                    var job = (TorrelioEntryJobVO)duplicatedJob.Job;
                    // The kind-specific Check method runs before the insert and reports problems
                    // as BusinessException.
                    switch (_jobType)
                    {
                        case TorrelioJobType.EntryMDFe:
                            _jobService.CheckTorrelioEntryMDFeJob((TorrelioEntryMDFeJobVO)duplicatedJob.Job);
                            break;
                        case TorrelioJobType.EntryNFe:
                            _jobService.CheckTorrelioEntryNFeJob((TorrelioEntryNFeJobVO)duplicatedJob.Job);
                            break;
                        case TorrelioJobType.EntryCTe:
                            _jobService.CheckTorrelioEntryCTeJob((TorrelioEntryCTeJobVO)duplicatedJob.Job);
                            break;
                        case TorrelioJobType.EntryCTeOS:
                            _jobService.CheckTorrelioEntryCTeOSJob((TorrelioEntryCTeOSJobVO)duplicatedJob.Job);
                            break;
                    }

                    _jobService.InsertTorrelioEntryJob(job);

                    // The entry instance is loaded onto the executor so the cache update below
                    // runs only for executors that are bound to an instance.
                    if (job.EntryExecutor != null && job.EntryExecutor.EntryInstanceId > 0)
                        job.EntryExecutor.EntryInstance = _entryInstanceService.FindEntryInstanceById(job.EntryExecutor.EntryInstanceId);

                    if (job.EntryExecutor?.id > 0)
                    {
                        if (job.EntryExecutor.EntryInstance?.Id > 0)
                            EntryCacheUpdater.UpdateJob(job, job.EntryExecutor.id, job.EntryExecutor.EntryInstanceId);
                    }

                    _log.Debug($"O job {duplicatedJob.Job.id} foi duplicado do job {txtId.Text}.");
                }
                catch (BusinessException ex)
                {
                    duplicatedJob.Validation.InsertError = ex.Message;
                    SetRowError(duplicatedJob.Validation);
                    continue;
                }
                catch (Exception ex)
                {
                    LogError("Ocorreu erro ao tentar criar o job", ex);
                    duplicatedJob.Validation.InsertError = "Ocorreu erro ao tentar criar o job, verifique os logs para mais detalhes.";
                    SetRowError(duplicatedJob.Validation);
                    uUtil.WriteWarningOnEventViewer("Erro ao tentar criar o job. " + ex.Message, "Connector Settings");
                    continue;
                }

                // Only jobs that pass all four steps reach this line and have their row removed.
                indexSaved.Add(duplicatedJob.RowIndex);
            }

            // Rows are removed from the highest index down, so earlier removals do not shift rows
            // still to be removed: saved rows 0 and 2 are removed as 2, then 0.
            // RemoveValidationError keeps _errors aligned after each removal.
            var indexs = indexSaved.OrderByDescending(x => x);
            foreach (var item in indexs)
            {
                dtViewJobs.Rows.RemoveAt(item);
                RemoveValidationError(item);
            }

            // The success message appears only when every row was saved; otherwise the failed rows
            // stay with their errors for another attempt.
            if (dtViewJobs.Rows.Count == 0)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Os jobs foram salvos com sucesso.");
                RefreshQtdNewJobs();
                btnSave.Enabled = false;
            }
        }

        #region Log

        /// <summary>
        /// Writes the message, the exception message, the inner exception message (if any) and the
        /// stack trace as a single error line.
        /// </summary>
        private void LogError(string message, Exception ex)
        {
            var errorMessage = ex.Message;
            var innerException = ex.InnerException == null ? "" : ex.InnerException.Message;
            var stackTrace = ex.StackTrace;
            _log.Error($"{message} Erro: {errorMessage} {innerException} StackTrace: {stackTrace}");
        }

        #endregion

        /// <summary>
        /// Creates the mailbox for an exclusive-mail copy by cloning the base account, so server
        /// settings carry over. Id -1 marks it as new; InsertOrGetAccountEmail returns the id that
        /// is stored in the clone's XML configuration.
        /// </summary>
        private int CreateExclusiveAccountEmail(string email, string senha)
        {
            EmailAccountVO account = (EmailAccountVO)_account.Clone();
            account.Id = -1;
            account.Email = email;
            account.Password = senha;
            account.DisplayName = email;
            if (chkEmail.Checked)
            {
                account.User = email;
            }
            else
            {
                account.User = email.Substring(0, email.IndexOf('@'));
            }
            return _emailService.InsertOrGetAccountEmail(account);
        }

        /// <summary>
        /// Builds one new job from a grid row by cloning the base job and overwriting what the row
        /// changes: name, certificate, entry connection or key, mailbox, CNPJ list, event input,
        /// integration and executor. Id -1 on the job and on new sub-objects marks them for
        /// insertion.
        /// </summary>
        private DuplicatedJobVO GetDuplicatedJob(GridViewRowInfo drJob)
        {
            var jobCloned = (TorrelioJobVO)_jobBase.Clone();
            jobCloned.id = -1;
            jobCloned.jobName = drJob.Cells[1].Value.ToString();
            jobCloned.CertName = GetSelectedCertificateCnpj(Convert.ToInt32(drJob.Cells[6].Value));

            TorrelioEntryJobVO entryJob = null;
            entryJob = (TorrelioEntryJobVO)jobCloned;

            int emailAccountId = -1;

            // Both keys are cleared so a copy never keeps the base job's keys; only the ones taken
            // from the row are set below.
            jobCloned.JobKeyEntry = string.Empty;
            jobCloned.JobKey = string.Empty;
            if (_inputType == InputType.File)
            {
                if (jobCloned.InputConnection != null)
                {
                    // The connection is cloned from the base job, not reused from the clone, and
                    // given the row's path and a name derived from the new job name.
                    jobCloned.InputConnection = (eForms.VO.Connection.InputConnection.InputConnectionVO)_jobBase.InputConnection.Clone();
                    jobCloned.InputConnection.id = -1;
                    jobCloned.InputConnection.inputFilePath = drJob.Cells[2].Value?.ToString();
                    jobCloned.InputConnection.name = "Entrada " + jobCloned.jobName;
                    // Names are cut to 50 characters: "Entrada " plus a 45-character job name
                    // gives 53 characters, which are truncated to 50.
                    if (jobCloned.InputConnection.name.Length > 50)
                        jobCloned.InputConnection.name = jobCloned.InputConnection.name.Substring(0, 50);
                }                    
            }
            else if (_jobType != TorrelioJobType.EntryMDFe && _inputType == InputType.Base)
            {
                jobCloned.JobKeyEntry = drJob.Cells[2].Value.ToString();
            }

            // In exclusive mail mode a new account is created right away, and its id is stored in
            // the XML configuration below; in other modes -1 is stored.
            if (_inputType == InputType.ExclusiveMail && _jobType != TorrelioJobType.ImportadorSPED)
            {
                emailAccountId = CreateExclusiveAccountEmail(drJob.Cells[2].Value.ToString(), drJob.Cells[3].Value.ToString());
            }

            var cnpjList = drJob.Cells[7].Value?.ToString();
            List<string> cnpjs = new List<string>();
            if (!string.IsNullOrWhiteSpace(cnpjList))
            {
                cnpjs = cnpjList.Split(',').ToList();
            }
            // Each kind gets its own clone of the XML configuration with the row's CNPJs, so the
            // copies do not share a list with the base job.
            switch (_jobType)
            {
                case TorrelioJobType.EntryMDFe:
                    TorrelioEntryMDFeJobVO job = (TorrelioEntryMDFeJobVO)jobCloned;
                    job.XMLConfig = (XMLEntryMdfeConfigVO)((TorrelioEntryMDFeJobVO)_jobBase).XMLConfig.Clone();
                    job.XMLConfig.CnpjList = new List<string>(cnpjs);
                    break;
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO jobNFe = (TorrelioEntryNFeJobVO)jobCloned;
                    jobNFe.XMLConfig = (TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO)((TorrelioEntryNFeJobVO)_jobBase).XMLConfig.Clone();
                    jobNFe.XMLConfig.EmailAccount = emailAccountId;
                    jobNFe.XMLConfig.CnpjList = new List<string>(cnpjs);
                    break;
                case TorrelioJobType.EntryCTe:
                    TorrelioEntryCTeJobVO jobCTe = (TorrelioEntryCTeJobVO)jobCloned;
                    jobCTe.XMLConfig = (XMLEntryCTeConfigVO)((TorrelioEntryCTeJobVO)_jobBase).XMLConfig.Clone();
                    jobCTe.XMLConfig.EmailAccount = emailAccountId;
                    jobCTe.XMLConfig.CnpjList = new List<string>(cnpjs);
                    break;
                case TorrelioJobType.EntryCTeOS:
                    TorrelioEntryCTeOSJobVO jobCTeOS = (TorrelioEntryCTeOSJobVO)jobCloned;
                    jobCTeOS.XMLConfig = (XMLEntryCTeOSConfigVO)((TorrelioEntryCTeOSJobVO)_jobBase).XMLConfig.Clone();
                    jobCTeOS.XMLConfig.EmailAccount = emailAccountId;
                    jobCTeOS.XMLConfig.CnpjList = new List<string>(cnpjs);
                    break;
            }

            // A directory event input gets a cloned connection with the row's path and a name
            // limited to 50 characters; a key-based event input takes the JobKey from column 4.
            if (_eventInput != null)
            {
                if (_eventInputFile)
                {
                    entryJob.InputConnectionToERPFiles = (eForms.VO.Connection.InputConnection.InputConnectionVO)((TorrelioEntryJobVO)_jobBase).InputConnectionToERPFiles.Clone();
                    entryJob.InputConnectionToERPFiles.id = -1;
                    entryJob.InputConnectionToERPFiles.inputFilePath = drJob.Cells[4].Value?.ToString();
                    entryJob.InputConnectionToERPFiles.name = "Entrada EVT " + jobCloned.jobName;
                    if (entryJob.InputConnectionToERPFiles.name.Length > 50)
                        entryJob.InputConnectionToERPFiles.name = entryJob.InputConnectionToERPFiles.name.Substring(0, 50);
                }
                else
                {
                    entryJob.JobKey = drJob.Cells[4].Value.ToString();
                }
            }

            AbstractIntegrationVO integration = entryJob?.Integration;

            if (_jobType == TorrelioJobType.EntryMDFe)
                integration = ((TorrelioEntryMDFeJobVO)jobCloned).Integration;

            // An empty integration cell removes the integration from the copy. An unchanged path
            // or table keeps the cloned integration with the base id, so the save loop does not
            // insert it again; a changed value resets the id to -1 and renames it after the new
            // job.
            if (integration != null)
            {
                if (_jobType == TorrelioJobType.EntryMDFe)
                    integration = (AbstractIntegrationVO)((TorrelioEntryMDFeJobVO)_jobBase).Integration.Clone();
                else
                    integration = (AbstractIntegrationVO)((TorrelioEntryJobVO)_jobBase).Integration.Clone();

                if (_integrationFile)
                {
                    var fileIntegration = (DefaultIntegrationVO)integration;
                    var path = drJob.Cells[5].Value?.ToString();
                    if (string.IsNullOrWhiteSpace(path))
                    {
                        if (_jobType == TorrelioJobType.EntryMDFe)
                        {
                            ((TorrelioEntryMDFeJobVO)jobCloned).Integration = null;
                            ((TorrelioEntryMDFeJobVO)jobCloned).FileIntegration = null;
                        }
                        else
                        {
                            ((TorrelioEntryJobVO)jobCloned).Integration = null;
                            ((TorrelioEntryJobVO)jobCloned).FileIntegration = null;
                        }
                    }
                    else
                    {
                        if (fileIntegration.FilePath.ToLower() != path.ToLower())
                        {
                            fileIntegration.FilePath = path;
                            fileIntegration.Name = "Integração " + jobCloned.jobName;
                            fileIntegration.Id = -1;
                        }

                        if (_jobType == TorrelioJobType.EntryMDFe)
                            ((TorrelioEntryMDFeJobVO)jobCloned).Integration = fileIntegration;
                        else
                            ((TorrelioEntryJobVO)jobCloned).Integration = fileIntegration;
                    }
                }
                else
                {
                    var databaseIntegration = (DatabaseIntegrationVO)integration;
                    var tableName = drJob.Cells[5].Value?.ToString();
                    if (string.IsNullOrWhiteSpace(tableName))
                    {
                        if (_jobType == TorrelioJobType.EntryMDFe)
                        {
                            ((TorrelioEntryMDFeJobVO)jobCloned).Integration = null;
                            ((TorrelioEntryMDFeJobVO)jobCloned).FileIntegration = null;
                        }
                        else
                        {
                            ((TorrelioEntryJobVO)jobCloned).Integration = null;
                            ((TorrelioEntryJobVO)jobCloned).FileIntegration = null;
                        }
                    }
                    else
                    {
                        if (databaseIntegration.TableName.ToLower() != tableName.ToLower())
                        {
                            databaseIntegration.Id = -1;
                            databaseIntegration.Name = "Integração " + jobCloned.jobName;
                            databaseIntegration.TableName = tableName;
                            // The database integration's file path is moved next to the base one
                            // under the new job's name: "C:\int\Base" with job "J2" becomes
                            // "C:\int\J2".
                            databaseIntegration.FilePath = Path.Combine(Path.GetDirectoryName(databaseIntegration.FilePath), jobCloned.jobName);
                        }

                        if (_jobType == TorrelioJobType.EntryMDFe)
                            ((TorrelioEntryMDFeJobVO)jobCloned).Integration = databaseIntegration;
                        else
                            ((TorrelioEntryJobVO)jobCloned).Integration = databaseIntegration;
                    }
                }
            }

            // Executor 0 ("Nenhum") leaves the copy without an executor; any other id assigns the
            // executor fetched by id.
            var executorId = Convert.ToInt32(drJob.Cells[8].Value);
            var executorSaved = _executorService.FindExecutorById(executorId);
            if (executorId > 0)
            {
                if (_jobType == TorrelioJobType.EntryMDFe)
                    ((TorrelioEntryMDFeJobVO)jobCloned).EntryExecutor = executorSaved;
                else
                    entryJob.EntryExecutor = executorSaved;
            }
            else
            {
                if (_jobType == TorrelioJobType.EntryMDFe)
                    ((TorrelioEntryMDFeJobVO)jobCloned).EntryExecutor = null;
                else
                    entryJob.EntryExecutor = null;
            }

            // NFe and CTe copies have PowerBIConfig cleared and TORRELIOSpace flags turned off, so
            // these settings are not carried from the base job.
            var nfeJob = jobCloned as TorrelioEntryNFeJobVO;
            if (nfeJob != null)
            {
                nfeJob.PowerBIConfig = null;
                nfeJob.XMLConfig.TORRELIOSpaceDataAnalysis = false;
                nfeJob.XMLConfig.TORRELIOSpaceFinancialReconciliation = false;
            }
            else
            {
                var cteJob = jobCloned as TorrelioEntryCTeJobVO;
                if (cteJob != null)
                {
                    cteJob.PowerBIConfig = null;
                    cteJob.XMLConfig.TORRELIOSpaceDataAnalysis = false;
                }
            }

            // The returned validation record is new and separate from _errors, so save-time errors
            // are shown by row index without mixing in the edit-time messages.
            return new DuplicatedJobVO() { RowIndex = drJob.Index, Job = jobCloned, Validation = new ValidationDuplicateJobVO(drJob.Index) };
        }

        /// <summary>
        /// Keeps the counter field and its text box equal to the current number of grid rows.
        /// </summary>
        private void RefreshQtdNewJobs()
        {
            _qtdNewJobs = dtViewJobs.Rows.Count;
            txtQtdNewJobs.Text = _qtdNewJobs.ToString();
        }

        private void btnAddJob_Click(object sender, EventArgs e)
        {
            AddNewRow();
            RefreshQtdNewJobs();
        }

        /// <summary>
        /// Deletes the current row after confirmation and renumbers the remaining validation
        /// records so they keep matching their rows.
        /// </summary>
        private void btnRemoveJob_Click(object sender, EventArgs e)
        {
            if (dtViewJobs.SelectedRows.Count > 0)
            {
                if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Deseja deletar o job selecionado?") == DialogResult.Yes)
                {
                    int removedIndex = dtViewJobs.Rows.IndexOf(dtViewJobs.CurrentRow);
                    dtViewJobs.Rows.RemoveAt(removedIndex);
                    RemoveValidationError(removedIndex);
                    RefreshQtdNewJobs();
                    EnableDisableSaveButton();
                }                
            }
            else
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Selecione ao menos um job para deletar.", MessageEnum.Warning);
            }
        }

        /// <summary>
        /// Closing with unsaved rows asks for confirmation; after a full save the grid is empty and
        /// the dialog closes without asking.
        /// </summary>
        private void TORRELIOJobDuplicateDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dtViewJobs.Rows.Count > 0)
            {
                if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Deseja realmente fechar esta janela sem salvar as alterações?") != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// After a cell is validated, every other row is rechecked without database lookups,
        /// because a change in one row can create or clear a duplicate in another. If rows 0 and 1
        /// are both named "X" and row 1 is renamed, row 0 loses its error here.
        /// </summary>
        private void dtViewJobs_CellValidated(object sender, CellValidatedEventArgs e)
        {
            foreach (GridViewRowInfo item in dtViewJobs.Rows)
            {
                if (item.Index != e.RowIndex)
                {
                    ValidateJobName(item.Index, item.Cells[1].Value?.ToString(), false);
                    if (_inputType == InputType.File)
                    {
                        ValidateInputPath(item.Index, item.Cells[2].Value?.ToString(), false);
                    }
                    else if (_inputType == InputType.Base)
                    {
                        ValidateJobKey(item.Index, item.Cells[2].Value?.ToString(), false, false);
                    }
                    else if (_inputType == InputType.ExclusiveMail)
                    {
                        ValidateExclusiveEmail(item.Index, item.Cells[2].Value?.ToString(), item.Cells[3].Value?.ToString(), false);
                    }
                    if (_eventInput != null)
                    {
                        if (_eventInputFile)
                        {
                            ValidateEventInputPath(item.Index, item.Cells[4].Value?.ToString(), false);
                        }
                        else
                        {
                            ValidateJobKey(item.Index, item.Cells[4].Value?.ToString(), false, true);
                        }
                    }
                    ValidateCNPJList(item.Index, item.Cells[7].Value?.ToString());
                }
            }
        }

        /// <summary>
        /// Allows only letters, digits, commas and control keys such as backspace, and converts
        /// letters to upper case.
        /// </summary>
        private void txtCnpj_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ',' || char.IsControl(e.KeyChar));
            e.KeyChar = char.ToUpper(e.KeyChar);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form. The grid columns are added in the index order that the code uses to
        /// read cells, and gridImages holds the check image at index 0 and the delete image at
        /// index 1, as SetRowSucess and SetRowError expect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobEntryDuplicateDialog));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultragroup1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.dtViewJobs = new Telerik.WinControls.UI.RadGridView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddJob = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveJob = new System.Windows.Forms.ToolStripButton();
            this.dsCertificates = new System.Data.DataSet();
            this.dtCertificate = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dsExecutors = new System.Data.DataSet();
            this.dtExecutors = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.toolTipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.gridImages = new System.Windows.Forms.ImageList(this.components);
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtQtdNewJobs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.visualStudio2012LightTheme = new Telerik.WinControls.Themes.VisualStudio2012LightTheme();
            this.chkEmail = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultragroup1)).BeginInit();
            this.ultragroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs.MasterTemplate)).BeginInit();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsCertificates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsExecutors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtExecutors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdNewJobs)).BeginInit();
            this.SuspendLayout();
            // 
            // txtId
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance1;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(64, 20);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 5;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 49);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 7;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.txtName);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox2.Controls.Add(this.txtId);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox2.Location = new System.Drawing.Point(8, 7);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(1133, 78);
            this.ultraGroupBox2.TabIndex = 19;
            this.ultraGroupBox2.Text = "Job a ser duplicado";
            // 
            // txtName
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.txtName.Appearance = appearance2;
            this.txtName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(64, 47);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(441, 21);
            this.txtName.TabIndex = 9;
            this.txtName.TabStop = false;
            // 
            // ultragroup1
            // 
            this.ultragroup1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultragroup1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultragroup1.Controls.Add(this.chkEmail);
            this.ultragroup1.Controls.Add(this.dtViewJobs);
            this.ultragroup1.Controls.Add(this.toolStrip);
            this.ultragroup1.Location = new System.Drawing.Point(8, 84);
            this.ultragroup1.Name = "ultragroup1";
            this.ultragroup1.Size = new System.Drawing.Size(1133, 503);
            this.ultragroup1.TabIndex = 20;
            this.ultragroup1.Text = "Novos Jobs";
            // 
            // dtViewJobs
            // 
            this.dtViewJobs.BackColor = System.Drawing.SystemColors.Control;
            this.dtViewJobs.BeginEditMode = Telerik.WinControls.RadGridViewBeginEditMode.BeginEditOnKeystroke;
            this.dtViewJobs.Cursor = System.Windows.Forms.Cursors.Default;
            this.dtViewJobs.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.dtViewJobs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtViewJobs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dtViewJobs.Location = new System.Drawing.Point(1, 44);
            // 
            // 
            // 
            this.dtViewJobs.MasterTemplate.AllowAddNewRow = false;
            this.dtViewJobs.MasterTemplate.AllowDeleteRow = false;
            gridViewImageColumn1.EnableExpressionEditor = false;
            gridViewImageColumn1.FieldName = "chk";
            gridViewImageColumn1.Name = "chk";
            gridViewImageColumn1.Width = 30;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "jobName";
            gridViewTextBoxColumn1.HeaderText = "Nome";
            gridViewTextBoxColumn1.Name = "jobName";
            gridViewTextBoxColumn1.Width = 120;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "entryPath";
            gridViewTextBoxColumn2.HeaderText = "Entrada (Diretório)";
            gridViewTextBoxColumn2.Name = "entryPath";
            gridViewTextBoxColumn2.Width = 150;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.FieldName = "password";
            gridViewTextBoxColumn3.HeaderText = "Senha";
            gridViewTextBoxColumn3.Name = "password";
            gridViewTextBoxColumn3.Width = 100;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "eventEntry";
            gridViewTextBoxColumn4.HeaderText = "Entrada Evento (Diretório)";
            gridViewTextBoxColumn4.Name = "eventEntry";
            gridViewTextBoxColumn4.Width = 200;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "integration";
            gridViewTextBoxColumn5.HeaderText = "Integração";
            gridViewTextBoxColumn5.Name = "integration";
            gridViewTextBoxColumn5.Width = 150;
            gridViewComboBoxColumn1.EnableExpressionEditor = false;
            gridViewComboBoxColumn1.FieldName = "certificate";
            gridViewComboBoxColumn1.HeaderText = "Certificado";
            gridViewComboBoxColumn1.Name = "certificate";
            gridViewComboBoxColumn1.Width = 150;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            gridViewTextBoxColumn6.FieldName = "cnpjs";
            gridViewTextBoxColumn6.HeaderText = "CNPJs";
            gridViewTextBoxColumn6.Name = "cnpjs";
            gridViewTextBoxColumn6.Width = 100;
            gridViewComboBoxColumn2.EnableExpressionEditor = false;
            gridViewComboBoxColumn2.FieldName = "executor";
            gridViewComboBoxColumn2.HeaderText = "Executor";
            gridViewComboBoxColumn2.Name = "executor";
            gridViewComboBoxColumn2.Width = 150;
            this.dtViewJobs.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewImageColumn1,
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewComboBoxColumn1,
            gridViewTextBoxColumn6,
            gridViewComboBoxColumn2});
            this.dtViewJobs.MasterTemplate.EnableGrouping = false;
            this.dtViewJobs.MasterTemplate.EnableSorting = false;
            this.dtViewJobs.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.dtViewJobs.Name = "dtViewJobs";
            this.dtViewJobs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dtViewJobs.Size = new System.Drawing.Size(1133, 432);
            this.dtViewJobs.TabIndex = 5;
            this.dtViewJobs.ThemeName = "VisualStudio2012Light";
            this.dtViewJobs.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dtViewJobs_CellEditorInitialized);
            this.dtViewJobs.CellValidated += new Telerik.WinControls.UI.CellValidatedEventHandler(this.dtViewJobs_CellValidated);
            this.dtViewJobs.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dtViewJobs_CellValueChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddJob,
            this.btnRemoveJob});
            this.toolStrip.Location = new System.Drawing.Point(1, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1131, 25);
            this.toolStrip.TabIndex = 4;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddJob
            // 
            this.btnAddJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddJob.Image = ((System.Drawing.Image)(resources.GetObject("btnAddJob.Image")));
            this.btnAddJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddJob.Name = "btnAddJob";
            this.btnAddJob.Size = new System.Drawing.Size(23, 22);
            this.btnAddJob.Text = "Adicionar Job";
            this.btnAddJob.ToolTipText = "Adicionar novo job (Ctrl+N)";
            this.btnAddJob.Click += new System.EventHandler(this.btnAddJob_Click);
            // 
            // btnRemoveJob
            // 
            this.btnRemoveJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveJob.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveJob.Image")));
            this.btnRemoveJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveJob.Name = "btnRemoveJob";
            this.btnRemoveJob.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveJob.Text = "Remover Job";
            this.btnRemoveJob.ToolTipText = "Deletar job (Ctrl+D)";
            this.btnRemoveJob.Click += new System.EventHandler(this.btnRemoveJob_Click);
            // 
            // dsCertificates
            // 
            this.dsCertificates.DataSetName = "dsCertificates";
            this.dsCertificates.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCertificate});
            // 
            // dtCertificate
            // 
            this.dtCertificate.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn4});
            this.dtCertificate.TableName = "dtCertificate";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "name";
            // 
            // dsExecutors
            // 
            this.dsExecutors.DataSetName = "dsExecutors";
            this.dsExecutors.Tables.AddRange(new System.Data.DataTable[] {
            this.dtExecutors});
            // 
            // dtExecutors
            // 
            this.dtExecutors.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8});
            this.dtExecutors.TableName = "dtExecutors";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "id";
            this.dataColumn7.DataType = typeof(int);
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "name";
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(1062, 593);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 21;
            this.btnSave.Text = "Gravar";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gridImages
            // 
            this.gridImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("gridImages.ImageStream")));
            this.gridImages.TransparentColor = System.Drawing.Color.Transparent;
            this.gridImages.Images.SetKeyName(0, "Symbol Check.png");
            this.gridImages.Images.SetKeyName(1, "Symbol Delete.png");
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(17, 599);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(142, 14);
            this.ultraLabel3.TabIndex = 11;
            this.ultraLabel3.Text = "Quantidade de novos Jobs:";
            // 
            // txtQtdNewJobs
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.White;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.txtQtdNewJobs.Appearance = appearance3;
            this.txtQtdNewJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtQtdNewJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtQtdNewJobs.Enabled = false;
            this.txtQtdNewJobs.Location = new System.Drawing.Point(165, 595);
            this.txtQtdNewJobs.Name = "txtQtdNewJobs";
            this.txtQtdNewJobs.ReadOnly = true;
            this.txtQtdNewJobs.Size = new System.Drawing.Size(65, 21);
            this.txtQtdNewJobs.TabIndex = 10;
            this.txtQtdNewJobs.TabStop = false;
            // 
            // chkEmail
            // 
            this.chkEmail.AutoSize = true;
            this.chkEmail.Location = new System.Drawing.Point(9, 482);
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Size = new System.Drawing.Size(289, 17);
            this.chkEmail.TabIndex = 6;
            this.chkEmail.Text = "Utilizar e-mail completo como usuário da conta de e-mail";
            this.chkEmail.UseVisualStyleBackColor = true;
            // 
            // TORRELIOJobEntryDuplicateDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1153, 628);
            this.Controls.Add(this.txtQtdNewJobs);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultragroup1);
            this.Controls.Add(this.ultraGroupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TORRELIOJobEntryDuplicateDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Duplicador de Job";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOJobDuplicateDialog_FormClosing);
            this.Shown += new System.EventHandler(this.TORRELIOJobDuplicateDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultragroup1)).EndInit();
            this.ultragroup1.ResumeLayout(false);
            this.ultragroup1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsCertificates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsExecutors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtExecutors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdNewJobs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

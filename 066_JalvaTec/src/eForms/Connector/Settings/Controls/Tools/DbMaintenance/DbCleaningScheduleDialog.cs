/*
 * A Windows Forms dialog for creating or editing one scheduled database maintenance job, with its
 * name, start date and time, weekdays and maximum duration. Each input control's change event goes
 * to Configuration_Changed, which rebuilds JobVO from the controls and asks the service to
 * validate it, enabling Save only when validation passes. Save asks for confirmation. It then
 * either schedules the job through the service (in edit mode, deleting the old one first) or
 * exports an add or update SQL script to a file. The _allowUpdateObj flag stops controls from
 * writing into JobVO while the editing constructor is still filling them.
 */
using Infragistics.Win;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Common;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.DbMaintenance;
using JalvaTec.eForms.VO;
using DbCleaning = JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance
{
    /// <summary>
    /// Representa uma tarefa de configuração de agendamento.
    /// </summary>
    public class DbCleaningScheduleDialog : Form
    {
        #region Fields

        /// <summary>
        /// Every call for scheduling, deleting, validation and script generation goes through this
        /// one service instance.
        /// </summary>
        private readonly IDbMaintenanceService _dbCleaningService = new DbMaintenanceServiceImpl();

        private ConfigDatabaseConnectionVO _dbConfig;
        /// <summary>
        /// Set only by the editing constructor; it selects delete-then-schedule on save, the update
        /// script on export, and the flag passed to validation.
        /// </summary>
        private bool _editionMode;
        /// <summary>
        /// While false, Configuration_Changed returns without touching JobVO, so change events
        /// raised during setup cannot overwrite the loaded job.
        /// </summary>
        private bool _allowUpdateObj = true;
        /// <summary>
        /// Keeps the name the job had when loaded, because JobVO.JobName follows the text box, and
        /// the existing job must be deleted by its old name.
        /// </summary>
        private string _jobPreviusName = string.Empty;
        private string _originalUser;
        private DbCleaning.JobTypeEnum _jobType;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtStartTime;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSunday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSaturday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThursday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTuesday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFriday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWednesday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMonday;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo dtStartDate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDuration;

        #endregion

        #region Properties

        /// <summary>
        /// In edit mode this is the same object the caller passed in, changed in place by
        /// Configuration_Changed.
        /// </summary>
        public DbCleaning.DbMaintenanceJobVO JobVO { get; set; }

        #endregion

        #region Constructors

        public DbCleaningScheduleDialog(string version, ConfigDatabaseConnectionVO config, string originalUser, DbCleaning.JobTypeEnum jobType)
        {
            _dbConfig = config;
            _originalUser = originalUser;
            _jobType = jobType;
            InitializeComponent();

            JobVO = new DbCleaning.DbMaintenanceJobVO();

            if (!string.IsNullOrWhiteSpace(version))
            {
                // The duration editor is enabled only when the number taken from version via
                // OnlyNumerics is 100 or more; an empty or whitespace version leaves the designer
                // state untouched.
                txtDuration.Enabled = Convert.ToInt32(version.OnlyNumerics()) >= 100;
            }

            // Overrides the fixed designer date so a new job starts on today's date at midnight.
            this.dtStartDate.Value = DateTime.Now.Date;
        }

        public DbCleaningScheduleDialog(DbCleaning.DbMaintenanceJobVO sched, string version, ConfigDatabaseConnectionVO config, string originalUser, DbCleaning.JobTypeEnum jobType)
        {
            _jobType = jobType;
            _dbConfig = config;
            _originalUser = originalUser;
            _editionMode = true;
            // Cleared before InitializeComponent and the control filling below, and restored only
            // after every control holds the job's values.
            _allowUpdateObj = false;

            InitializeComponent();

            JobVO = sched;

            txtDuration.Value = JobVO.Duration;
            txtName.Text = JobVO.JobName;
            _jobPreviusName = JobVO.JobName;
            // Stored as "HH:mm" text; Configuration_Changed parses it back into hours and minutes.
            txtStartTime.Value = JobVO.StartDateTime.ToString("HH:mm");

            dtStartDate.Value = JobVO.StartDateTime.Date;

            chkMonday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.MON);
            chkSunday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.SUN);
            chkTuesday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.TUE);
            chkWednesday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.WED);
            chkThursday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.THU);
            chkFriday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.FRI);
            chkSaturday.Checked = JobVO.WeekDays.Contains(DbCleaning.WeekDaysEnum.SAT);

            // In edition mode only Cleaning jobs are gated by version; other job types keep the
            // duration editor enabled.
            if (!string.IsNullOrWhiteSpace(version) && jobType == DbCleaning.JobTypeEnum.Cleaning)
            {
                txtDuration.Enabled = Convert.ToInt32(version.OnlyNumerics()) >= 100;
            }

            _allowUpdateObj = true;

            // One explicit sync and validation pass, so JobVO and the Save button's state match
            // the loaded job before the user changes anything.
            Configuration_Changed(null, null);
        }

        #endregion

        #region Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void btnSave_Click(object sender, EventArgs e)
        {
            ConfirmationDialog dlg = new ConfirmationDialog(null);
            dlg.ShowDialog();

            // Runs before the chosen option is checked, so a disabled duration editor sets
            // Duration to -1 even when the user declines.
            JobVO.Duration = txtDuration.Enabled ? JobVO.Duration : -1;

            if (dlg.GetSelectedOption() == ConfirmationEnum.Yes)
            {
                try
                {
                    if (_editionMode)
                    {
                        // An edit is a delete by the previous name followed by a fresh schedule,
                        // so renaming a job does not leave the old one behind.
                        _dbCleaningService.DeleteJob(_jobPreviusName, _dbConfig, _originalUser);
                        _dbCleaningService.SchedulleNewJob(JobVO, _dbConfig, _originalUser, _jobType);
                        Utility.ShowInformation("Job atualizado com sucesso");
                    }
                    else
                    {
                        _dbCleaningService.SchedulleNewJob(JobVO, _dbConfig, _originalUser, _jobType);
                        Utility.ShowInformation("Job adicionado com sucesso");
                    }

                    // OK is set only after the service calls succeed; on an exception the error is
                    // shown and logged and the dialog stays open.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch (Exception vEx)
                {
                    Utility.ShowError("Erro ao adicionar o job. " + vEx.Message);
                    EventLog.WriteEntry("JalvaTec Connector Settings", HelperXml.FormatExceptionMsg(vEx), EventLogEntryType.Error);
                }
            }
            else if (dlg.GetSelectedOption() == ConfirmationEnum.Export)
            {
                // The script is built from the current JobVO without the connection config; after
                // the file is written the dialog stays open and DialogResult is unchanged.
                var scriptJob = _editionMode ? _dbCleaningService.GetUpdateJobScript(JobVO, _originalUser, _jobType)
                                                     : _dbCleaningService.GetAddJobScript(JobVO, _originalUser, _jobType);

                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.FileName = "Job_Connector.sql";
                saveDialog.Filter = "SQL-File | *.sql";

                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    using (StreamWriter sw = new StreamWriter(saveDialog.FileName))
                    {
                        sw.WriteLine(scriptJob);
                    }
                }
            }
        }

        private void Configuration_Changed(object sender, EventArgs e)
        {
            if (_allowUpdateObj)
            {
                JobVO.JobName = txtName.Text;

                // An empty nullable editor gives a duration of 0; otherwise the designer limits
                // the value to 0–1000.
                JobVO.Duration = string.IsNullOrWhiteSpace(txtDuration.Value.ToString()) ? 0 : Convert.ToInt32(txtDuration.Value);

                // Starts from the calendar date at midnight; the time is added next.
                JobVO.StartDateTime = Convert.ToDateTime(this.dtStartDate.Value);

                string retorno = this.txtStartTime.Text;

                try
                {
                    // For "08:30", 8 hours and then 30 minutes are added to the date. A parse
                    // failure is swallowed, leaving midnight, or only the hours if the minutes
                    // part failed.
                    JobVO.StartDateTime = JobVO.StartDateTime.AddHours(Convert.ToInt32(retorno.Split(':')[0]));
                    JobVO.StartDateTime = JobVO.StartDateTime.AddMinutes(Convert.ToInt32(retorno.Split(':')[1]));
                }
                catch
                {
                }

                // Cleared and rebuilt from the check boxes each time, so the list never holds
                // duplicates and always runs Sunday to Saturday.
                JobVO.WeekDays.Clear();

                if (chkSunday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.SUN);
                }

                if (chkMonday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.MON);
                }

                if (chkTuesday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.TUE);
                }

                if (chkWednesday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.WED);
                }

                if (chkThursday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.THU);
                }

                if (chkFriday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.FRI);
                }

                if (chkSaturday.Checked)
                {
                    JobVO.WeekDays.Add(DbCleaning.WeekDaysEnum.SAT);
                }

                try
                {
                    // The second argument is true for a new job. Passing enables Save and clears
                    // the main window's message; a BusinessException disables Save and shows its
                    // text there, and other exception types are not caught.
                    _dbCleaningService.ValidateJobValues(JobVO, !_editionMode, _dbConfig, _originalUser);

                    btnSave.Enabled = true;
                    ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.Error);
                }
                catch (BusinessException vEx)
                {
                    btnSave.Enabled = false;
                    ConnectorMain.Instance.ShowMessage(vEx.Message, MessageEnum.Error);
                }
            }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Designer layout. Every input control is wired to Configuration_Changed; duration uses
        /// the mask "nnn", range 0–1000 and default 24; start time uses the mask hh:mm with default
        /// "12:00".
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDuration = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.chkSunday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.dtStartDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.chkSaturday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.chkThursday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTuesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkFriday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkWednesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMonday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtStartTime = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSunday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaturday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThursday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTuesday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFriday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWednesday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox3.Controls.Add(this.txtDuration);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Controls.Add(this.chkSunday);
            this.ultraGroupBox3.Controls.Add(this.dtStartDate);
            this.ultraGroupBox3.Controls.Add(this.chkSaturday);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox3.Controls.Add(this.chkThursday);
            this.ultraGroupBox3.Controls.Add(this.chkTuesday);
            this.ultraGroupBox3.Controls.Add(this.chkFriday);
            this.ultraGroupBox3.Controls.Add(this.chkWednesday);
            this.ultraGroupBox3.Controls.Add(this.chkMonday);
            this.ultraGroupBox3.Controls.Add(this.txtStartTime);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox3.Location = new System.Drawing.Point(12, 58);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(488, 156);
            this.ultraGroupBox3.TabIndex = 1039;
            this.ultraGroupBox3.Text = "Frequência";
            // 
            // txtDuration
            // 
            this.txtDuration.AlwaysInEditMode = true;
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtDuration.Appearance = appearance1;
            this.txtDuration.BackColor = System.Drawing.Color.White;
            this.txtDuration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDuration.Location = new System.Drawing.Point(413, 115);
            this.txtDuration.MaskInput = "nnn";
            this.txtDuration.MaxValue = 1000;
            this.txtDuration.MinValue = 0;
            this.txtDuration.Name = "txtDuration";
            this.txtDuration.Nullable = true;
            this.txtDuration.PromptChar = ' ';
            this.txtDuration.Size = new System.Drawing.Size(75, 21);
            this.txtDuration.TabIndex = 11;
            this.txtDuration.Value = 24;
            this.txtDuration.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(253, 119);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(150, 14);
            this.ultraLabel1.TabIndex = 1052;
            this.ultraLabel1.Text = "Duração máxima (em horas):";
            // 
            // chkSunday
            // 
            this.chkSunday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkSunday.Location = new System.Drawing.Point(418, 51);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(68, 14);
            this.chkSunday.TabIndex = 8;
            this.chkSunday.Text = "Domingo";
            this.chkSunday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // dtStartDate
            // 
            this.dtStartDate.AllowNull = false;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dtStartDate.Appearance = appearance2;
            this.dtStartDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dtStartDate.DateButtons.Add(dateButton1);
            this.dtStartDate.Format = "dd/MM/yyyy";
            this.dtStartDate.Location = new System.Drawing.Point(110, 86);
            this.dtStartDate.Name = "dtStartDate";
            this.dtStartDate.NonAutoSizeHeight = 21;
            this.dtStartDate.Size = new System.Drawing.Size(93, 21);
            this.dtStartDate.TabIndex = 9;
            this.dtStartDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.dtStartDate.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // chkSaturday
            // 
            this.chkSaturday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkSaturday.Location = new System.Drawing.Point(418, 30);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(68, 18);
            this.chkSaturday.TabIndex = 7;
            this.chkSaturday.Text = "Sábado";
            this.chkSaturday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(8, 89);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(76, 14);
            this.ultraLabel3.TabIndex = 12;
            this.ultraLabel3.Text = "Data de início:";
            // 
            // chkThursday
            // 
            this.chkThursday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkThursday.Location = new System.Drawing.Point(219, 50);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(97, 17);
            this.chkThursday.TabIndex = 5;
            this.chkThursday.Text = "Quinta-feira";
            this.chkThursday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // chkTuesday
            // 
            this.chkTuesday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkTuesday.Location = new System.Drawing.Point(110, 50);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(97, 17);
            this.chkTuesday.TabIndex = 3;
            this.chkTuesday.Text = "Terça-feira";
            this.chkTuesday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // chkFriday
            // 
            this.chkFriday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkFriday.Location = new System.Drawing.Point(323, 30);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(81, 18);
            this.chkFriday.TabIndex = 6;
            this.chkFriday.Text = "Sexta-feira";
            this.chkFriday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // chkWednesday
            // 
            this.chkWednesday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkWednesday.Location = new System.Drawing.Point(219, 30);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(95, 18);
            this.chkWednesday.TabIndex = 4;
            this.chkWednesday.Text = "Quarta-feira";
            this.chkWednesday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // chkMonday
            // 
            this.chkMonday.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.chkMonday.Location = new System.Drawing.Point(110, 30);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(97, 18);
            this.chkMonday.TabIndex = 2;
            this.chkMonday.Text = "Segunda-feira";
            this.chkMonday.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // txtStartTime
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance3.TextHAlignAsString = "Right";
            this.txtStartTime.Appearance = appearance3;
            this.txtStartTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtStartTime.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.UseSpecifiedMask;
            this.txtStartTime.InputMask = "{LOC}hh:mm";
            this.txtStartTime.Location = new System.Drawing.Point(110, 116);
            this.txtStartTime.Name = "txtStartTime";
            this.txtStartTime.Nullable = false;
            this.txtStartTime.PromptChar = ' ';
            this.txtStartTime.Size = new System.Drawing.Size(93, 20);
            this.txtStartTime.TabIndex = 10;
            this.txtStartTime.Text = "12:00";
            this.txtStartTime.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(8, 32);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(87, 14);
            this.ultraLabel2.TabIndex = 13;
            this.ultraLabel2.Text = "Ocorre nos dias:";
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(8, 119);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel14.TabIndex = 24;
            this.ultraLabel14.Text = "Horário de início:";
            // 
            // txtName
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance4.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance4.ForeColorDisabled = System.Drawing.Color.White;
            appearance4.TextVAlignAsString = "Middle";
            this.txtName.Appearance = appearance4;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(122, 20);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(378, 21);
            this.txtName.TabIndex = 1;
            this.txtName.TabStop = false;
            this.txtName.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(29, 24);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel6.TabIndex = 1039;
            this.ultraLabel6.Text = "Nome:";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(344, 226);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSave.Location = new System.Drawing.Point(425, 226);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // DbCleaningScheduleDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 261);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.ultraGroupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DbCleaningScheduleDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Novo agendamento";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSunday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaturday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThursday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTuesday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFriday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWednesday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #endregion
    }
}

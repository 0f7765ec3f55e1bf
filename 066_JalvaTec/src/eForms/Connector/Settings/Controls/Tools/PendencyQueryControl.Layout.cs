/*
 * Builds the CSV pendency-export filter layout; most filter edits raise OptionChanged, and export
 * starts disabled.
 */
using Infragistics.Win.Misc;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class PendencyQueryControl : UserControl
    {
        /// <summary>
        /// Each BeginInit/SuspendLayout here pairs with an EndInit/ResumeLayout at the end, so
        /// setup runs as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbOutputDocuments = new System.Windows.Forms.RadioButton();
            this.rbEntryDocuments = new System.Windows.Forms.RadioButton();
            this.cmbEmissionEndDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.gbPendency = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkEntryInProcess = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryConfirmationRejected = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryWaitingConfirmation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryIgnored = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryAuthorizationOutOfDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.rbEntryDocumentsPendency = new System.Windows.Forms.RadioButton();
            this.chkEntryCancelledOutOfDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryFail = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.rbDocumentContingencyPendency = new System.Windows.Forms.RadioButton();
            this.rbCancelPendency = new System.Windows.Forms.RadioButton();
            this.chkContingencyRejected = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCancelRejected = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkContingencyAborted = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkContingencySendPending = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkContingencyReturnPending = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCancelPending = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lbToEmissionDate = new Infragistics.Win.Misc.UltraLabel();
            this.cmbEmissionStartDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.lbFromEmissionDate = new Infragistics.Win.Misc.UltraLabel();
            this.rbProcessing = new System.Windows.Forms.RadioButton();
            this.rbEmission = new System.Windows.Forms.RadioButton();
            this.txtJobs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectJobs = new Infragistics.Win.Misc.UltraButton();
            this.lblJobs = new Infragistics.Win.Misc.UltraLabel();
            this.txtPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnPath = new Infragistics.Win.Misc.UltraButton();
            this.btnExport = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPendency)).BeginInit();
            this.gbPendency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryInProcess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryConfirmationRejected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryWaitingConfirmation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryIgnored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryAuthorizationOutOfDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryCancelledOutOfDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencyRejected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCancelRejected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencyAborted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencySendPending)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencyReturnPending)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCancelPending)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "CSV File|*.csv";
            this.saveFileDialog.InitialDirectory = "C:\\";
            this.saveFileDialog.Title = "Salvar arquivo CSV";
            // 
            // ultraGroupBox1
            // 
            appearance19.BackColor = System.Drawing.Color.Transparent;
            this.ultraGroupBox1.Appearance = appearance19;
            this.ultraGroupBox1.Controls.Add(this.panel1);
            this.ultraGroupBox1.Controls.Add(this.cmbEmissionEndDate);
            this.ultraGroupBox1.Controls.Add(this.gbPendency);
            this.ultraGroupBox1.Controls.Add(this.lbToEmissionDate);
            this.ultraGroupBox1.Controls.Add(this.cmbEmissionStartDate);
            this.ultraGroupBox1.Controls.Add(this.lbFromEmissionDate);
            this.ultraGroupBox1.Controls.Add(this.rbProcessing);
            this.ultraGroupBox1.Controls.Add(this.rbEmission);
            this.ultraGroupBox1.Controls.Add(this.txtJobs);
            this.ultraGroupBox1.Controls.Add(this.btnSelectJobs);
            this.ultraGroupBox1.Controls.Add(this.lblJobs);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(681, 405);
            this.ultraGroupBox1.TabIndex = 67;
            this.ultraGroupBox1.Text = "Filtro";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbOutputDocuments);
            this.panel1.Controls.Add(this.rbEntryDocuments);
            this.panel1.Location = new System.Drawing.Point(21, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(330, 25);
            this.panel1.TabIndex = 65;
            // 
            // rbOutputDocuments
            // 
            this.rbOutputDocuments.AutoSize = true;
            this.rbOutputDocuments.Checked = true;
            this.rbOutputDocuments.Location = new System.Drawing.Point(3, 3);
            this.rbOutputDocuments.Name = "rbOutputDocuments";
            this.rbOutputDocuments.Size = new System.Drawing.Size(132, 17);
            this.rbOutputDocuments.TabIndex = 63;
            this.rbOutputDocuments.TabStop = true;
            this.rbOutputDocuments.Text = "Documentos de Saída";
            this.rbOutputDocuments.UseVisualStyleBackColor = true;
            this.rbOutputDocuments.CheckedChanged += new System.EventHandler(this.RadioButtonDocumentTypeCheckedChanged);
            // 
            // rbEntryDocuments
            // 
            this.rbEntryDocuments.AutoSize = true;
            this.rbEntryDocuments.Location = new System.Drawing.Point(150, 3);
            this.rbEntryDocuments.Name = "rbEntryDocuments";
            this.rbEntryDocuments.Size = new System.Drawing.Size(140, 17);
            this.rbEntryDocuments.TabIndex = 63;
            this.rbEntryDocuments.Text = "Documentos de Entrada";
            this.rbEntryDocuments.UseVisualStyleBackColor = true;
            this.rbEntryDocuments.CheckedChanged += new System.EventHandler(this.RadioButtonDocumentTypeCheckedChanged);
            // 
            // cmbEmissionEndDate
            // 
            this.cmbEmissionEndDate.AllowNull = false;
            this.cmbEmissionEndDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbEmissionEndDate.DateButtons.Add(dateButton1);
            this.cmbEmissionEndDate.Format = "dd/MM/yyyy";
            this.cmbEmissionEndDate.Location = new System.Drawing.Point(338, 100);
            this.cmbEmissionEndDate.Name = "cmbEmissionEndDate";
            this.cmbEmissionEndDate.NonAutoSizeHeight = 21;
            this.cmbEmissionEndDate.Size = new System.Drawing.Size(100, 21);
            this.cmbEmissionEndDate.TabIndex = 58;
            this.cmbEmissionEndDate.Value = new System.DateTime(2012, 1, 5, 0, 0, 0, 0);
            this.cmbEmissionEndDate.ValueChanged += new System.EventHandler(this.OptionChanged);
            // 
            // gbPendency
            // 
            appearance20.BackColor = System.Drawing.Color.Transparent;
            this.gbPendency.Appearance = appearance20;
            this.gbPendency.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.gbPendency.Controls.Add(this.chkEntryInProcess);
            this.gbPendency.Controls.Add(this.chkEntryConfirmationRejected);
            this.gbPendency.Controls.Add(this.chkEntryWaitingConfirmation);
            this.gbPendency.Controls.Add(this.chkEntryIgnored);
            this.gbPendency.Controls.Add(this.chkEntryAuthorizationOutOfDate);
            this.gbPendency.Controls.Add(this.rbEntryDocumentsPendency);
            this.gbPendency.Controls.Add(this.chkEntryCancelledOutOfDate);
            this.gbPendency.Controls.Add(this.chkEntryFail);
            this.gbPendency.Controls.Add(this.rbDocumentContingencyPendency);
            this.gbPendency.Controls.Add(this.rbCancelPendency);
            this.gbPendency.Controls.Add(this.chkContingencyRejected);
            this.gbPendency.Controls.Add(this.chkCancelRejected);
            this.gbPendency.Controls.Add(this.chkContingencyAborted);
            this.gbPendency.Controls.Add(this.chkContingencySendPending);
            this.gbPendency.Controls.Add(this.chkContingencyReturnPending);
            this.gbPendency.Controls.Add(this.chkCancelPending);
            this.gbPendency.Location = new System.Drawing.Point(19, 147);
            this.gbPendency.Name = "gbPendency";
            this.gbPendency.Size = new System.Drawing.Size(638, 252);
            this.gbPendency.TabIndex = 62;
            this.gbPendency.Text = "Tipos de pendências";
            // 
            // chkEntryInProcess
            // 
            this.chkEntryInProcess.AutoSize = true;
            this.chkEntryInProcess.Location = new System.Drawing.Point(467, 201);
            this.chkEntryInProcess.Name = "chkEntryInProcess";
            this.chkEntryInProcess.Size = new System.Drawing.Size(119, 17);
            this.chkEntryInProcess.TabIndex = 57;
            this.chkEntryInProcess.Text = "Em processamento";
            this.chkEntryInProcess.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkEntryConfirmationRejected
            // 
            this.chkEntryConfirmationRejected.AutoSize = true;
            this.chkEntryConfirmationRejected.Location = new System.Drawing.Point(467, 175);
            this.chkEntryConfirmationRejected.Name = "chkEntryConfirmationRejected";
            this.chkEntryConfirmationRejected.Size = new System.Drawing.Size(132, 17);
            this.chkEntryConfirmationRejected.TabIndex = 56;
            this.chkEntryConfirmationRejected.Text = "Confirmação rejeitada";
            this.chkEntryConfirmationRejected.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkEntryWaitingConfirmation
            // 
            this.chkEntryWaitingConfirmation.AutoSize = true;
            this.chkEntryWaitingConfirmation.Location = new System.Drawing.Point(467, 149);
            this.chkEntryWaitingConfirmation.Name = "chkEntryWaitingConfirmation";
            this.chkEntryWaitingConfirmation.Size = new System.Drawing.Size(148, 17);
            this.chkEntryWaitingConfirmation.TabIndex = 54;
            this.chkEntryWaitingConfirmation.Text = "Aguardando confirmação";
            this.chkEntryWaitingConfirmation.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkEntryIgnored
            // 
            this.chkEntryIgnored.AutoSize = true;
            this.chkEntryIgnored.Location = new System.Drawing.Point(467, 123);
            this.chkEntryIgnored.Name = "chkEntryIgnored";
            this.chkEntryIgnored.Size = new System.Drawing.Size(66, 17);
            this.chkEntryIgnored.TabIndex = 53;
            this.chkEntryIgnored.Text = "Ignorado";
            this.chkEntryIgnored.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkEntryAuthorizationOutOfDate
            // 
            this.chkEntryAuthorizationOutOfDate.AutoSize = true;
            this.chkEntryAuthorizationOutOfDate.Location = new System.Drawing.Point(467, 97);
            this.chkEntryAuthorizationOutOfDate.Name = "chkEntryAuthorizationOutOfDate";
            this.chkEntryAuthorizationOutOfDate.Size = new System.Drawing.Size(151, 17);
            this.chkEntryAuthorizationOutOfDate.TabIndex = 52;
            this.chkEntryAuthorizationOutOfDate.Text = "Autorização fora do prazo";
            this.chkEntryAuthorizationOutOfDate.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // rbEntryDocumentsPendency
            // 
            this.rbEntryDocumentsPendency.AutoSize = true;
            this.rbEntryDocumentsPendency.Location = new System.Drawing.Point(447, 22);
            this.rbEntryDocumentsPendency.Name = "rbEntryDocumentsPendency";
            this.rbEntryDocumentsPendency.Size = new System.Drawing.Size(140, 17);
            this.rbEntryDocumentsPendency.TabIndex = 49;
            this.rbEntryDocumentsPendency.Text = "Documentos de Entrada";
            this.rbEntryDocumentsPendency.UseVisualStyleBackColor = true;
            this.rbEntryDocumentsPendency.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkEntryCancelledOutOfDate
            // 
            this.chkEntryCancelledOutOfDate.AutoSize = true;
            this.chkEntryCancelledOutOfDate.Location = new System.Drawing.Point(467, 71);
            this.chkEntryCancelledOutOfDate.Name = "chkEntryCancelledOutOfDate";
            this.chkEntryCancelledOutOfDate.Size = new System.Drawing.Size(164, 17);
            this.chkEntryCancelledOutOfDate.TabIndex = 51;
            this.chkEntryCancelledOutOfDate.Text = "Cancelamento fora do prazo";
            this.chkEntryCancelledOutOfDate.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkEntryFail
            // 
            this.chkEntryFail.AutoSize = true;
            this.chkEntryFail.Location = new System.Drawing.Point(467, 45);
            this.chkEntryFail.Name = "chkEntryFail";
            this.chkEntryFail.Size = new System.Drawing.Size(50, 17);
            this.chkEntryFail.TabIndex = 50;
            this.chkEntryFail.Text = "Falha";
            this.chkEntryFail.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // rbDocumentContingencyPendency
            // 
            this.rbDocumentContingencyPendency.AutoSize = true;
            this.rbDocumentContingencyPendency.Checked = true;
            this.rbDocumentContingencyPendency.Location = new System.Drawing.Point(14, 22);
            this.rbDocumentContingencyPendency.Name = "rbDocumentContingencyPendency";
            this.rbDocumentContingencyPendency.Size = new System.Drawing.Size(201, 17);
            this.rbDocumentContingencyPendency.TabIndex = 41;
            this.rbDocumentContingencyPendency.TabStop = true;
            this.rbDocumentContingencyPendency.Text = "Documentos emitidos em contigência";
            this.rbDocumentContingencyPendency.UseVisualStyleBackColor = true;
            this.rbDocumentContingencyPendency.Click += new System.EventHandler(this.OptionChanged);
            // 
            // rbCancelPendency
            // 
            this.rbCancelPendency.AutoSize = true;
            this.rbCancelPendency.Location = new System.Drawing.Point(273, 22);
            this.rbCancelPendency.Name = "rbCancelPendency";
            this.rbCancelPendency.Size = new System.Drawing.Size(98, 17);
            this.rbCancelPendency.TabIndex = 42;
            this.rbCancelPendency.Text = "Cancelamentos";
            this.rbCancelPendency.UseVisualStyleBackColor = true;
            this.rbCancelPendency.Click += new System.EventHandler(this.OptionChanged);
            // 
            // chkContingencyRejected
            // 
            this.chkContingencyRejected.AutoSize = true;
            this.chkContingencyRejected.Location = new System.Drawing.Point(35, 97);
            this.chkContingencyRejected.Name = "chkContingencyRejected";
            this.chkContingencyRejected.Size = new System.Drawing.Size(75, 17);
            this.chkContingencyRejected.TabIndex = 45;
            this.chkContingencyRejected.Text = "Rejeitados";
            this.chkContingencyRejected.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkCancelRejected
            // 
            this.chkCancelRejected.AutoSize = true;
            this.chkCancelRejected.Location = new System.Drawing.Point(293, 71);
            this.chkCancelRejected.Name = "chkCancelRejected";
            this.chkCancelRejected.Size = new System.Drawing.Size(75, 17);
            this.chkCancelRejected.TabIndex = 48;
            this.chkCancelRejected.Text = "Rejeitados";
            this.chkCancelRejected.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkContingencyAborted
            // 
            this.chkContingencyAborted.AutoSize = true;
            this.chkContingencyAborted.Location = new System.Drawing.Point(35, 123);
            this.chkContingencyAborted.Name = "chkContingencyAborted";
            this.chkContingencyAborted.Size = new System.Drawing.Size(73, 17);
            this.chkContingencyAborted.TabIndex = 46;
            this.chkContingencyAborted.Text = "Abortados";
            this.chkContingencyAborted.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkContingencySendPending
            // 
            this.chkContingencySendPending.AutoSize = true;
            this.chkContingencySendPending.Location = new System.Drawing.Point(35, 45);
            this.chkContingencySendPending.Name = "chkContingencySendPending";
            this.chkContingencySendPending.Size = new System.Drawing.Size(121, 17);
            this.chkContingencySendPending.TabIndex = 43;
            this.chkContingencySendPending.Text = "Pendentes de envio";
            this.chkContingencySendPending.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkContingencyReturnPending
            // 
            this.chkContingencyReturnPending.AutoSize = true;
            this.chkContingencyReturnPending.Location = new System.Drawing.Point(35, 71);
            this.chkContingencyReturnPending.Name = "chkContingencyReturnPending";
            this.chkContingencyReturnPending.Size = new System.Drawing.Size(130, 17);
            this.chkContingencyReturnPending.TabIndex = 44;
            this.chkContingencyReturnPending.Text = "Pendentes de retorno";
            this.chkContingencyReturnPending.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // chkCancelPending
            // 
            this.chkCancelPending.AutoSize = true;
            this.chkCancelPending.Location = new System.Drawing.Point(293, 45);
            this.chkCancelPending.Name = "chkCancelPending";
            this.chkCancelPending.Size = new System.Drawing.Size(75, 17);
            this.chkCancelPending.TabIndex = 47;
            this.chkCancelPending.Text = "Pendentes";
            this.chkCancelPending.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // lbToEmissionDate
            // 
            this.lbToEmissionDate.AutoSize = true;
            this.lbToEmissionDate.Location = new System.Drawing.Point(309, 103);
            this.lbToEmissionDate.Name = "lbToEmissionDate";
            this.lbToEmissionDate.Size = new System.Drawing.Size(23, 14);
            this.lbToEmissionDate.TabIndex = 60;
            this.lbToEmissionDate.Text = "até:";
            // 
            // cmbEmissionStartDate
            // 
            this.cmbEmissionStartDate.AllowNull = false;
            this.cmbEmissionStartDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbEmissionStartDate.DateButtons.Add(dateButton2);
            this.cmbEmissionStartDate.Format = "dd/MM/yyyy";
            this.cmbEmissionStartDate.Location = new System.Drawing.Point(200, 98);
            this.cmbEmissionStartDate.Name = "cmbEmissionStartDate";
            this.cmbEmissionStartDate.NonAutoSizeHeight = 21;
            this.cmbEmissionStartDate.Size = new System.Drawing.Size(100, 21);
            this.cmbEmissionStartDate.TabIndex = 57;
            this.cmbEmissionStartDate.Value = new System.DateTime(2012, 1, 5, 0, 0, 0, 0);
            this.cmbEmissionStartDate.ValueChanged += new System.EventHandler(this.OptionChanged);
            // 
            // lbFromEmissionDate
            // 
            this.lbFromEmissionDate.AutoSize = true;
            this.lbFromEmissionDate.Location = new System.Drawing.Point(172, 103);
            this.lbFromEmissionDate.Name = "lbFromEmissionDate";
            this.lbFromEmissionDate.Size = new System.Drawing.Size(22, 14);
            this.lbFromEmissionDate.TabIndex = 59;
            this.lbFromEmissionDate.Text = "De:";
            // 
            // rbProcessing
            // 
            this.rbProcessing.AutoSize = true;
            this.rbProcessing.Location = new System.Drawing.Point(25, 113);
            this.rbProcessing.Name = "rbProcessing";
            this.rbProcessing.Size = new System.Drawing.Size(138, 17);
            this.rbProcessing.TabIndex = 56;
            this.rbProcessing.Text = "Data de processamento";
            this.rbProcessing.UseVisualStyleBackColor = true;
            this.rbProcessing.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // rbEmission
            // 
            this.rbEmission.AutoSize = true;
            this.rbEmission.Checked = true;
            this.rbEmission.Location = new System.Drawing.Point(25, 90);
            this.rbEmission.Name = "rbEmission";
            this.rbEmission.Size = new System.Drawing.Size(104, 17);
            this.rbEmission.TabIndex = 55;
            this.rbEmission.TabStop = true;
            this.rbEmission.Text = "Data de emissão";
            this.rbEmission.UseVisualStyleBackColor = true;
            this.rbEmission.CheckedChanged += new System.EventHandler(this.OptionChanged);
            // 
            // txtJobs
            // 
            appearance18.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance18.ForeColor = System.Drawing.Color.White;
            this.txtJobs.Appearance = appearance18;
            this.txtJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobs.Location = new System.Drawing.Point(92, 50);
            this.txtJobs.Name = "txtJobs";
            this.txtJobs.ReadOnly = true;
            this.txtJobs.Size = new System.Drawing.Size(304, 21);
            this.txtJobs.TabIndex = 53;
            this.txtJobs.TextChanged += new System.EventHandler(this.OptionChanged);
            // 
            // btnSelectJobs
            // 
            this.btnSelectJobs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnSelectJobs.Location = new System.Drawing.Point(402, 50);
            this.btnSelectJobs.Name = "btnSelectJobs";
            this.btnSelectJobs.Size = new System.Drawing.Size(31, 21);
            this.btnSelectJobs.TabIndex = 54;
            this.btnSelectJobs.Text = "...";
            this.btnSelectJobs.Click += new System.EventHandler(this.btnSelectJobs_Click);
            // 
            // lblJobs
            // 
            this.lblJobs.AutoSize = true;
            this.lblJobs.Location = new System.Drawing.Point(23, 57);
            this.lblJobs.Name = "lblJobs";
            this.lblJobs.Size = new System.Drawing.Size(31, 14);
            this.lblJobs.TabIndex = 52;
            this.lblJobs.Text = "Jobs:";
            // 
            // txtPath
            // 
            appearance17.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance17.ForeColor = System.Drawing.Color.White;
            this.txtPath.Appearance = appearance17;
            this.txtPath.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPath.Location = new System.Drawing.Point(140, 423);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(304, 21);
            this.txtPath.TabIndex = 64;
            this.txtPath.TextChanged += new System.EventHandler(this.OptionChanged);
            // 
            // btnPath
            // 
            this.btnPath.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnPath.Location = new System.Drawing.Point(450, 423);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(31, 21);
            this.btnPath.TabIndex = 65;
            this.btnPath.Text = "...";
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // btnExport
            // 
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(25, 458);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(100, 23);
            this.btnExport.TabIndex = 66;
            this.btnExport.Text = "Exportar";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(25, 427);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(109, 14);
            this.ultraLabel3.TabIndex = 63;
            this.ultraLabel3.Text = "Caminho do arquivo: ";
            // 
            // PendencyQueryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnPath);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.ultraLabel3);
            this.Name = "PendencyQueryControl";
            this.Size = new System.Drawing.Size(681, 510);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPendency)).EndInit();
            this.gbPendency.ResumeLayout(false);
            this.gbPendency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryInProcess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryConfirmationRejected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryWaitingConfirmation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryIgnored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryAuthorizationOutOfDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryCancelledOutOfDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencyRejected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCancelRejected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencyAborted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencySendPending)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContingencyReturnPending)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCancelPending)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

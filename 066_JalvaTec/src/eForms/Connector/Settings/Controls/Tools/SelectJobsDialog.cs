/*
 * A modal dialog for ticking jobs in a grid, with a name filter. The constructor loads the jobs
 * once from the processor manager service. RefreshJobsGrid then rebuilds the grid rows in memory
 * whenever the filter text changes. Before each rebuild it carries the ticks into _selectedJobs,
 * so ticks on rows the filter hides are kept. SelectedJobIds is filled only when OK is clicked.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public class SelectJobsDialog : Form
    {
        private readonly IProcessorManagerService _service;

        /// <summary>
        /// Fetched once in the constructor; filtering never calls the service again.
        /// </summary>
        private readonly List<SimpleJobVO> _jobs;

        /// <summary>
        /// An element equal to 0 matches every job kind; any other value matches only jobs of that
        /// Kind.
        /// </summary>
        private readonly TorrelioJobType[] _jobKind;

        /// <summary>
        /// The working selection between filter changes, held in a private copy so the caller's
        /// list is left unchanged.
        /// </summary>
        private readonly List<int> _selectedJobs;

        private System.ComponentModel.IContainer components = null;
        private UltraButton btnOk;
        private UltraButton btnClose;
        private UltraGrid gridJobs;
        private DataSet dsJobs;
        private DataTable tbInvalidDocument;
        private DataColumn dataColumn1;
        private DataColumn dataColumn3;
        private DataColumn dataColumn2;
        private ToolStrip toolStripInv;
        private ToolStripButton btnCheckAllInv;
        private ToolStripButton btnUnCheckAllInv;
        private UltraTextEditor txtFilterRegisters;

        /// <summary>
        /// Starts empty and is filled only by btnOk_Click, so it does not echo the selection passed
        /// to the constructor until OK is pressed.
        /// </summary>
        public List<int> SelectedJobIds
        {
            get
            {
                return _selectedJobIds;
            }
            set
            {
                _selectedJobIds = value;
            }
        }

        private List<int> _selectedJobIds = new List<int>();

        #region Constructors

        /// <summary>
        /// Cons.
        /// </summary>
        public SelectJobsDialog(List<int> selectedJobs, StatisticsDocumentType kind, bool showDPSFormsJob = false) :
            this(selectedJobs, kind, showDPSFormsJob, new TorrelioJobType[1])
        {
            
        }

        public SelectJobsDialog(List<int> selectedJobs, StatisticsDocumentType kind, bool showDPSFormsJob, params TorrelioJobType[] jobKind)
        {
            InitializeComponent();
            _service = (IProcessorManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ProcessorManager);
            _jobKind = jobKind;
            _selectedJobs = selectedJobs != null ? new List<int>(selectedJobs) : new List<int>();
            // Saida jobs come from GetAllSimpleJobs. Every other kind uses the
            // instance-and-executor query, which is the only one given showDPSFormsJob.
            _jobs = kind == StatisticsDocumentType.Saida
                     ? _service.GetAllSimpleJobs(kind) : _service.GetAllSimpleJobsWithInstanceAndExecutor(kind, showDPSFormsJob);

            RefreshJobsGrid();
        }

        #endregion

        #region Private Methods

        private void RefreshJobsGrid()
        {
            // Commits pending grid cell edits to the DataTable, so a checkbox ticked just before
            // the filter changed is read below.
            gridJobs.UpdateData();
            foreach (DataRow row in dsJobs.Tables[0].Rows)
            {
                var id = Convert.ToInt32(row[0]);
                // Removing the id before re-adding it keeps each id in the list at most once, and
                // it drops ids whose rows are now unticked.
                _selectedJobs.RemoveAll(x => x == id);
                if (row.ItemArray[2].Equals(Boolean.TrueString))
                {
                    _selectedJobs.Add(id);
                }
            }
            dsJobs.Tables[0].Clear();

            foreach (var jobType in _jobKind)
            {
                foreach (var job in _jobs)
                {
                    // Example: with _jobKind {0}, every job passes; with {k}, only jobs whose Kind
                    // is k pass.
                    if (jobType == 0 || jobType == job.Kind)
                    {
                        // The match is a case-insensitive substring test. For example, the filter
                        // "imp" keeps "Import" and "SIMPLE".
                        if (string.IsNullOrEmpty(txtFilterRegisters.Text) ||
                            job.JobName.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                        {
                            var selectedItem = _selectedJobs.Contains(job.Id);
                            dsJobs.Tables[0].Rows.Add(job.Id, job.JobName, selectedItem);
                        }   
                    }
                }
            }
        }
        #endregion

        #region Events

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Clearing the filter lists every job again with its tick kept, so ticked jobs the
            // filter hid are read too.
            txtFilterRegisters.Text = string.Empty;
            _selectedJobIds.Clear();
            // The Select column has no DataType, so it holds strings and a ticked row reads "True".
            foreach (DataRow row in dsJobs.Tables[0].Rows)
            {
                if (row.ItemArray[2].Equals(Boolean.TrueString))
                {
                    _selectedJobIds.Add(Convert.ToInt32(row[0]));
                }
            }
        }
        #endregion

        /// <summary>
        /// Ticks only the rows the grid shows now. Jobs hidden by the filter keep the state
        /// recorded in _selectedJobs.
        /// </summary>
        private void btnCheckAllInv_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridJobs.Rows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        private void btnUnCheckAllInv_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridJobs.Rows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Runs on every change to the text, so each keystroke rebuilds the grid from _jobs.
        /// </summary>
        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            RefreshJobsGrid();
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
        /// Designer layout. btnOk and btnClose close the dialog with DialogResult OK and Cancel.
        /// The Select column is given no DataType, unlike JOBID.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraGridBand ultraGridBand1 = new UltraGridBand("tbjobs", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("JOBID");
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("JOBNAME");
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn("Select");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectJobsDialog));
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.btnOk = new UltraButton();
            this.btnClose = new UltraButton();
            this.gridJobs = new UltraGrid();
            this.dsJobs = new DataSet();
            this.tbInvalidDocument = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn3 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.toolStripInv = new ToolStrip();
            this.btnCheckAllInv = new ToolStripButton();
            this.btnUnCheckAllInv = new ToolStripButton();
            this.txtFilterRegisters = new UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.gridJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInvalidDocument)).BeginInit();
            this.toolStripInv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(553, 452);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(472, 452);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Fechar";
            // 
            // gridJobs
            // 
            this.gridJobs.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gridJobs.DataMember = "tbjobs";
            this.gridJobs.DataSource = this.dsJobs;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridJobs.DisplayLayout.Appearance = appearance1;
            this.gridJobs.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.CellActivation = Activation.ActivateOnly;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 86;
            ultraGridColumn2.CellActivation = Activation.ActivateOnly;
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 486;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            ultraGridColumn3.Width = 51;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.gridJobs.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridJobs.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.gridJobs.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobs.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridJobs.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            this.gridJobs.DisplayLayout.GroupByBox.Hidden = true;
            this.gridJobs.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridJobs.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridJobs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridJobs.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridJobs.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridJobs.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridJobs.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            this.gridJobs.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            this.gridJobs.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            this.gridJobs.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.gridJobs.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
            this.gridJobs.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
            this.gridJobs.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
            this.gridJobs.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            this.gridJobs.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.gridJobs.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            this.gridJobs.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridJobs.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridJobs.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
            this.gridJobs.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridJobs.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
            this.gridJobs.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.gridJobs.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridJobs.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            this.gridJobs.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridJobs.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobs.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridJobs.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridJobs.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.gridJobs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridJobs.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridJobs.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.gridJobs.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridJobs.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridJobs.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.gridJobs.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.gridJobs.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.gridJobs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridJobs.Location = new System.Drawing.Point(5, 25);
            this.gridJobs.Name = "gridJobs";
            this.gridJobs.Size = new System.Drawing.Size(625, 420);
            this.gridJobs.TabIndex = 13;
            this.gridJobs.Text = "ultraGrid1";
            // 
            // dsJobs
            // 
            this.dsJobs.DataSetName = "dsJobs";
            this.dsJobs.Tables.AddRange(new DataTable[] {
            this.tbInvalidDocument});
            // 
            // tbInvalidDocument
            // 
            this.tbInvalidDocument.Columns.AddRange(new DataColumn[] {
            this.dataColumn1,
            this.dataColumn3,
            this.dataColumn2});
            this.tbInvalidDocument.TableName = "tbjobs";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "JOBID";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Job";
            this.dataColumn3.ColumnName = "JOBNAME";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Marcar";
            this.dataColumn2.ColumnName = "Select";
            // 
            // toolStripInv
            // 
            this.toolStripInv.Items.AddRange(new ToolStripItem[] {
            this.btnCheckAllInv,
            this.btnUnCheckAllInv});
            this.toolStripInv.Location = new System.Drawing.Point(0, 0);
            this.toolStripInv.Name = "toolStripInv";
            this.toolStripInv.Size = new System.Drawing.Size(635, 25);
            this.toolStripInv.TabIndex = 14;
            this.toolStripInv.TabStop = true;
            this.toolStripInv.Text = "toolStrip1";
            // 
            // btnCheckAllInv
            // 
            this.btnCheckAllInv.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnCheckAllInv.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllInv.Image")));
            this.btnCheckAllInv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllInv.Name = "btnCheckAllInv";
            this.btnCheckAllInv.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllInv.Text = "Marcar todos";
            this.btnCheckAllInv.Click += new EventHandler(this.btnCheckAllInv_Click);
            // 
            // btnUnCheckAllInv
            // 
            this.btnUnCheckAllInv.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnUnCheckAllInv.Image = ((System.Drawing.Image)(resources.GetObject("btnUnCheckAllInv.Image")));
            this.btnUnCheckAllInv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnCheckAllInv.Name = "btnUnCheckAllInv";
            this.btnUnCheckAllInv.Size = new System.Drawing.Size(100, 22);
            this.btnUnCheckAllInv.Text = "Desmarcar todos";
            this.btnUnCheckAllInv.Click += new EventHandler(this.btnUnCheckAllInv_Click);
            // 
            // txtFilterRegisters
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance13;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = EmbeddableElementDisplayStyle.Office2003;
            this.txtFilterRegisters.Location = new System.Drawing.Point(202, 2);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome do job para filtrar os registros...";
            appearance14.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance14;
            this.txtFilterRegisters.Size = new System.Drawing.Size(293, 21);
            this.txtFilterRegisters.TabIndex = 15;
            this.txtFilterRegisters.ValueChanged += new EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // SelectJobsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 483);
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.toolStripInv);
            this.Controls.Add(this.gridJobs);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectJobsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Selecionar Jobs";
            ((System.ComponentModel.ISupportInitialize)(this.gridJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInvalidDocument)).EndInit();
            this.toolStripInv.ResumeLayout(false);
            this.toolStripInv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

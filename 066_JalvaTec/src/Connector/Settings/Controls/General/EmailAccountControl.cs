/*
 * Lists email accounts in a grid, hiding accounts already claimed by the XML configuration of NFe
 * or CTe entry jobs, and narrowing the list by the text typed in the filter box. The parameterless
 * constructor loads no jobs, so _jobs stays null and only the text filter applies. The
 * three-argument constructor loads all entry jobs together with the executor, exclusivity and
 * current-job context that drive the blocking rules. RefreshAll rebuilds the grid on every call:
 * at construction, on filter edits, on grid visibility changes and after an account edit. Job
 * details are fetched once and kept in _dicJobsWithXml for later refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.VO.EntryExecutor;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public class EmailAccountControl : UserControl
    {
        IEmailService _service;
        int _executorId;
        IEntryExecutorService _entryExecService;
        ITorrelioJobService _jobService;
        DataSet _jobs;
        /// <summary>
        /// When true, an account shared by any other job is blocked, even one under the same
        /// executor.
        /// </summary>
        bool _exclusive;
        /// <summary>
        /// The id of the job being edited; when above zero, that job's own configuration never
        /// blocks an account.
        /// </summary>
        int _selectedJobId;
        /// <summary>
        /// A cache of job details keyed by job id. It is filled only while empty and is never
        /// cleared.
        /// </summary>
        Dictionary<long, TorrelioEntryJobVO> _dicJobsWithXml = new Dictionary<long, TorrelioEntryJobVO>();
              

        public EmailAccountControl()
        {
            InitializeComponent();
            this._service = (IEmailService)(ConnectorMain.Instance.Factory.GetService(ServiceConst.Email));
            RefreshAll();

            // This is set only in the parameterless constructor; the three-argument constructor
            // leaves the grid default.
            this.emailAccountGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        public EmailAccountControl(int executorId, bool exclusive, int selectedJobId)
        {
            InitializeComponent();
            _selectedJobId = selectedJobId;
            this._service =
                (IEmailService) (ConnectorMain.Instance.Factory.GetService(ServiceConst.Email));
            _entryExecService =
                (IEntryExecutorService) (ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor));
            _jobService = (ITorrelioJobService) (ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob));
            // Loading the jobs makes _jobs non-null, which turns on the blocking rules in
            // RefreshAll.
            _jobs = _jobService.FindAllEntryJobs();
            _executorId = executorId;
            _exclusive = exclusive;
            RefreshAll();
        }

        /// <summary>
        /// Returns the id of the first executor whose job list contains jobId, or -1 if none does.
        /// It needs _entryExecService, which only the three-argument constructor sets.
        /// </summary>
        private int FindExecutorByJobId(int jobId)
        {
            var listExecutors = _entryExecService.GetEntryExecutors();
            foreach (EntryExecutorVO executor in listExecutors)
            {
                foreach (long jobid in _entryExecService.GetTorrelioEntryJobIdList(executor.id))
                {
                    if (jobId == jobid)
                    {
                        return executor.id;
                    }   
                }
            }
            return -1;
        }

        internal void RefreshAll()
        {
            var emailAccounts = _service.FindAllEmailAccounts();
            // DataSet.Clone copies the schema without any rows, so the result starts empty and
            // receives only the accounts that pass both filters.
            var filteredAccounts = emailAccounts.Clone();
            
            List<TorrelioEntryJobVO> jobWithXml = new List<TorrelioEntryJobVO>();

            if (_jobs != null)
            {
                List<long> jobIdList = new List<long>();
                foreach (DataRow row in _jobs.Tables[0].Rows)
                {
                    // An ID is read as an int and widened to long, which matches the long keys of
                    // the cache.
                    jobIdList.Add(Convert.ToInt32(row["ID"]));
                }

                if (jobIdList.Count > 0)
                {
                    // The first refresh that has jobs queries the service and fills the cache;
                    // Dictionary.Add throws if the same id comes back twice. If the query returns
                    // nothing, the cache stays empty and the query runs again on the next refresh.
                    if (_dicJobsWithXml.Count == 0)
                    {
                        jobWithXml = _jobService.FindTorrelioEntryJobEmailControl(jobIdList.ToArray());
                        foreach (var job in jobWithXml)
                        {
                            _dicJobsWithXml.Add(job.id, job);
                        }
                    }
                    else
                    {
                        // Later refreshes read only from the cache, so a job missing from the
                        // first query is skipped.
                        foreach (var jobId in jobIdList)
                        {
                            if (_dicJobsWithXml.ContainsKey(jobId))
                            {
                                jobWithXml.Add(_dicJobsWithXml[jobId]);    
                            }
                        }
                    }
                }
            }

            foreach (DataRow row in emailAccounts.Tables[0].Rows) 
            {
                string email = (string) row["email"];
                int id = Convert.ToInt32(row["id"]);
                bool blocked = false; 
                
                if (_jobs != null)
                {
                    foreach (var job in jobWithXml)
                    {
                        // Only NFe and CTe jobs are checked; other kinds never block an account.
                        // Once blocked is set, no later job clears it.
                        switch ((TorrelioJobType)job.kind)
                        {
                            case TorrelioJobType.NFe:
                                
                                TorrelioEntryNFeJobVO nFeJob = (TorrelioEntryNFeJobVO) job;
                                
                                // continue skips to the next job. Jobs without an XML
                                // configuration are skipped, and so is the job being edited.
                                if (nFeJob.XMLConfig == null || (_selectedJobId > 0 && job.id == _selectedJobId))
                                {
                                    continue;
                                }

                                // An account used as a job's own account is always blocked. A
                                // shared account is blocked when the control is exclusive or the
                                // job belongs to another executor. With _executorId 5 and
                                // exclusive false, a job under executor 5 sharing account 7 leaves
                                // 7 visible; under executor 8, 7 is hidden. A null EntryExecutor
                                // counts as a different executor.
                                if (nFeJob.XMLConfig.EmailAccount == id)
                                {
                                    blocked = true;
                                }
                                else if (nFeJob.XMLConfig.SharedEmailAccountId == id)
                                {
                                    if (_exclusive)
                                    {
                                        blocked = true;
                                    }
                                    else if (_executorId != job.EntryExecutor?.id)
                                    {
                                        blocked = true;
                                    }
                                }

                                break;
                            // CTe jobs follow the same rules as NFe jobs.
                            case TorrelioJobType.CTe:
                                TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO) job;
                                
                                if (cteJob.XMLConfig == null || (_selectedJobId > 0 && job.id == _selectedJobId))
                                {
                                    continue;
                                }

                                if (cteJob.XMLConfig.EmailAccount == id)
                                {
                                    blocked = true;
                                }
                                else if (cteJob.XMLConfig.SharedEmailAccountId == id)
                                {
                                    if (_exclusive)
                                    {
                                        blocked = true;
                                    }
                                    else if (_executorId != job.EntryExecutor?.id)
                                    {
                                        blocked = true;
                                    }
                                }

                                break;
                        }
                    }
                }

                if (!blocked)
                {
                    // The filter is a case-insensitive substring match on the address; an empty
                    // filter keeps every account that is not blocked.
                    if (String.IsNullOrEmpty(txtFilterRegisters.Text) || email.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                    {
                        DataRow row2 = filteredAccounts.Tables[0].NewRow();
                        // The values are copied into a row created by the target table, because a
                        // DataRow that belongs to one table cannot be added to another.
                        row2.ItemArray = row.ItemArray;
                        filteredAccounts.Tables[0].Rows.Add(row2);
                    }
                }
            }

            this.emailAccountGrid.DataSource = filteredAccounts;
            this.emailAccountGrid.DataBind();
            Utility.SetGlobalGridProperties(this.emailAccountGrid);
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.emailAccountGrid.AfterSelectChange += handler;
        }
        
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.emailAccountGrid.MouseDoubleClick += handler;
        }
        
        /// <summary>
        /// Only the first selected row is used. The account is fetched again from the service by
        /// its id, not built from the grid cells.
        /// </summary>
        internal EmailAccountVO GetSelectedEmailAccount()
        {
            ArrayList rows = Utility.RowsSelecteds(this.emailAccountGrid);
            if (rows.Count == 0) return null;
            UltraGridRow row = (UltraGridRow) rows[0];
            if (row.Cells == null) return null;
            var accountId = Convert.ToInt32(row.Cells["id"].Value);
            return this._service.FindEmailAccountById(accountId);
        }

	   /// <summary>
	   /// This makes one service lookup for each selected row and keeps the selection order.
	   /// </summary>
	   internal List<EmailAccountVO> GetSelectedEmailAccountList()
	   {
		  var list = new List<EmailAccountVO>();
		  ArrayList rows = Utility.RowsSelecteds(this.emailAccountGrid);
		  foreach (UltraGridRow row in rows) {
			 var accountId = Convert.ToInt32(row.Cells["id"].Value);
			 var account = this._service.FindEmailAccountById(accountId);
			 list.Add(account);
		  }
		  return list;
	   }
	   
	   /// <summary>
	   /// Extended allows selecting several rows, Single allows one; the designer default is
	   /// Single.
	   /// </summary>
	   internal bool AllowMultiSelection
	   {
		  get
		  {
			 return this.emailAccountGrid.DisplayLayout.Override.SelectTypeRow == SelectType.Extended;
		  }
		  set
		  {
			 this.emailAccountGrid.DisplayLayout.Override.SelectTypeRow = value ? SelectType.Extended : SelectType.Single;
		  }
	   }
	   
        private void emailAccountGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Editing on double-click happens only inside MainForm; in other hosts, double-clicks
            // reach only the handlers added through AddMouseDoubleClickEvent.
            if (this.ParentForm is MainForm) {
		  EmailAccountVO account = GetSelectedEmailAccount();
                if (account != null) {
			 EmailAccountDialog form = new EmailAccountDialog {
				EmailAccount = account
			 };
			 // The account is saved only when the dialog returns OK, and the grid is then rebuilt
			 // to show the change.
			 if (form.ShowDialog(this) == DialogResult.OK) {
				this._service.UpdateEmailAccount(account);
				RefreshAll();
			 }
                }
            }
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }

        /// <summary>
        /// Every show or hide of the grid runs a new query for the accounts and, when jobs are
        /// loaded, applies the blocking rules again.
        /// </summary>
        private void emailAccountGrid_VisibleChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinGrid.UltraGrid emailAccountGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("email");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("server");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("username");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("displayname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("serverid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("domain");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("password");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("bodysubjectid");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.emailAccountGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.emailAccountGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // emailAccountGrid
            // 
            this.emailAccountGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance1.TextHAlignAsString = "Right";
            ultraGridColumn1.Header.Appearance = appearance1;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 54;
            ultraGridColumn2.Header.Caption = "E-mail";
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 146;
            ultraGridColumn3.Header.Caption = "Servidor";
            ultraGridColumn3.Header.VisiblePosition = 1;
            ultraGridColumn3.Width = 171;
            ultraGridColumn4.Header.Caption = "Usuário";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 119;
            ultraGridColumn5.Header.Caption = "Nome de exibição";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 112;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn6.Width = 46;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Width = 63;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn8.Width = 70;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 81;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            this.emailAccountGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.emailAccountGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.emailAccountGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.emailAccountGrid.DisplayLayout.NewColumnLoadStyle = Infragistics.Win.UltraWinGrid.NewColumnLoadStyle.Hide;
            this.emailAccountGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.emailAccountGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.emailAccountGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.emailAccountGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.emailAccountGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.emailAccountGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.emailAccountGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.emailAccountGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.emailAccountGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.emailAccountGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.emailAccountGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.emailAccountGrid.DisplayLayout.Override.GroupByRowInitialExpansionState = Infragistics.Win.UltraWinGrid.GroupByRowInitialExpansionState.Expanded;
            this.emailAccountGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.emailAccountGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.emailAccountGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.emailAccountGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.emailAccountGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.emailAccountGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.emailAccountGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.emailAccountGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.emailAccountGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.emailAccountGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.emailAccountGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailAccountGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emailAccountGrid.Location = new System.Drawing.Point(0, 0);
            this.emailAccountGrid.Name = "emailAccountGrid";
            this.emailAccountGrid.Size = new System.Drawing.Size(623, 285);
            this.emailAccountGrid.TabIndex = 4;
            this.emailAccountGrid.Text = "ultraGrid1";
            this.emailAccountGrid.VisibleChanged += new System.EventHandler(this.emailAccountGrid_VisibleChanged);
            this.emailAccountGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.emailAccountGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance2;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o endereço de e-mail para filtrar os registros...";
            appearance3.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance3;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 14;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // EmailAccountControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.emailAccountGrid);
            this.Name = "EmailAccountControl";
            this.Size = new System.Drawing.Size(623, 285);
            ((System.ComponentModel.ISupportInitialize)(this.emailAccountGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

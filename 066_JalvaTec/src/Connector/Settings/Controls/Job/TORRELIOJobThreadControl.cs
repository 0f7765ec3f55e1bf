/*
 * A WinForms user control lists the jobs of one thread object in a grid and lets callers add,
 * remove and pick jobs. The thread is held as dynamic and must expose a TorrelioJobs list.
 * Assigning it through ThreadTORRELIOJob calls RefreshAll, which empties the single table of a
 * DataSet built once in the constructor, refills it from the list and rebinds the grid. Add and
 * remove change the list and then rebuild the whole table. The selection is read back through a
 * hidden column that stores each job's list position, so the job object can be fetched again.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public class TORRELIOJobThreadControl : UserControl
    {
        #region Attributes

        /// <summary>
        /// Held as dynamic, so TorrelioJobs and the job members are resolved at run time and a
        /// wrong object fails only when RefreshAll reads it.
        /// </summary>
        private dynamic _thread;
        /// <summary>
        /// Built once by CreateJobDataset and reused, so every refresh empties and refills the same
        /// "jobs" table.
        /// </summary>
        private DataSet _jobDataSet;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinGrid.UltraGrid jobGrid;

        #endregion

        #region Properties

        /// <summary>
        /// Setting the thread rebuilds the grid at once, so the value must expose TorrelioJobs; a
        /// null value throws inside RefreshAll.
        /// </summary>
        public Object ThreadTORRELIOJob
        {
            get { return _thread; }
            set { _thread = value; RefreshAll(); }
        }

        #endregion

        #region Constructors

        public TORRELIOJobThreadControl()
        {
            InitializeComponent();
            jobGrid.SetGlobalGridProperties();
            CreateJobDataset();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The column names match the keys of the designer's grid columns, which is how binding
        /// routes each value to its grid column.
        /// </summary>
        private void CreateJobDataset()
        {
            #region DataSet Job

            _jobDataSet = new DataSet();

            DataTable _jobTable = _jobDataSet.Tables.Add("jobs");
            DataColumn column;

            column = new DataColumn("id", typeof(int));
            DataColumn column2 = new DataColumn("name", typeof(string));
            DataColumn column3 = new DataColumn("lotsize", typeof(int));
            DataColumn column4 = new DataColumn("filesize", typeof(string));
            DataColumn column5 = new DataColumn("type", typeof(string));
            DataColumn column6 = new DataColumn("localindex", typeof(int));

            _jobTable.Columns.Add(column);
            _jobTable.Columns.Add(column2);
            _jobTable.Columns.Add(column3);
            _jobTable.Columns.Add(column4);
            _jobTable.Columns.Add(column5);
            _jobTable.Columns.Add(column6);

            #endregion
        }

        internal void RefreshAll()
        {
            DataTable jobTable = _jobDataSet.Tables["jobs"];

            jobTable.Rows.Clear();

            // Gives unsaved jobs temporary ids, and it restarts at 1 on every refresh.
            int localIndex = 1;

            // Rows follow the order of _thread.TorrelioJobs, so row i maps to list position i;
            // SelectedIndex relies on this.
            for (int i = 0; i < _thread.TorrelioJobs.Count; i++)
            {
                TorrelioJobVO job = _thread.TorrelioJobs[i];
                int id = 0;

                // Jobs without a positive id get negative ids in list order. For example, jobs
                // with ids 7, 0 and 0 become rows 7, -1 and -2.
                if (job.id > 0)
                {
                    id = job.id;
                }
                else
                {
                    id = localIndex * -1;
                    localIndex++;
                }

                string jobName = job.jobName;
                int lotSize = job.lotSize;
                string fileSize = string.Empty;
                string type = "";

                // The type checks run in order and the first match wins. A job that matches none
                // keeps an empty type and an empty file size.
                if (job is TorrelioNfeJobVO)
                {
                    TorrelioNfeJobVO jobNfe = (job as TorrelioNfeJobVO);

                    // For an EventsExecutorVO thread, NFe rows show the event file size and the
                    // event lot size instead of the plain values.
                    if (this._thread is EventsExecutorVO)
                    {
                        fileSize = jobNfe.FileSizeEvents.ToString();
                        lotSize = jobNfe.LotSizeEvents;
                    }
                    else
                        fileSize = jobNfe.FileSize.ToString();

                    type = "NFe";
                }
                else if (job is TorrelioCteJobVO)
                {
                    fileSize = (job as TorrelioCteJobVO).FileSize.ToString();
                    type = "CTe";
                }
                else if (job is TorrelioMDFeJobVO)
                {
                    fileSize = (job as TorrelioMDFeJobVO).FileSize.ToString();
                    type = "MDFe";
                }
                else if (job is TorrelioFilterJobVO)
                {
                    type = "Filter";
                }
                else if (job is TorrelioDPSJobVO)
                {
                    type = "DPS";
                }
                else if (job is TorrelioFPSJobVO)
                {
                    type = "FPS";
                }
                else if (job is TorrelioFormJobVO)
                {
                    type = "Forms";
                }
                else if (job is TorrelioEntryNFeJobVO)
                {
                    type = "Entry NFe";
                }
                else if (job is TorrelioEntryCTeJobVO)
                {
                    type = "Entry CTe";
                }
                else if (job is TorrelioEntryCTeOSJobVO)
                {
                    type = "Entry CTe OS";
                }
                else if (job is TorrelioEntryMDFeJobVO)
                {
                    type = "Entry MDFe";
                }

                int idx = i;

                // Negative lot sizes are shown as 0. For example, -5 is displayed as 0, while 20
                // stays 20.
                jobTable.Rows.Add(new object[] { id, jobName, lotSize < 0 ? 0 : lotSize, fileSize, type, idx });
            }

            jobGrid.DataSource = _jobDataSet;
            jobGrid.DataBind();

            // The global grid settings are applied again after each DataBind.
            jobGrid.SetGlobalGridProperties();

            if (_thread is EventsExecutorVO)
            {
                // Set after every bind, so an events thread shows this caption in place of the
                // designer's "Qtde Notas Lote".
                jobGrid.DisplayLayout.Bands[0].Columns["lotsize"].Header.Caption = "Qtde eventos lote";
            }
        }

        internal void RemoveTORRELIOJob(TorrelioJobVO job)
        {
            // Clears the job's back-reference after taking the job out of the list. The refresh
            // then renumbers localindex to match the shifted positions.
            _thread.TorrelioJobs.Remove(job);
            job.ThreadTORRELIOJob = null;

            RefreshAll();
        }

        internal void AddTORRELIOJob(TorrelioJobVO job)
        {
            _thread.TorrelioJobs.Add(job);
            // The cast throws if the thread held here is not a ThreadTORRELIOJobVO.
            job.ThreadTORRELIOJob = ((ThreadTORRELIOJobVO) _thread);

            RefreshAll();
        }

        internal int SelectedIndex()
        {
            ArrayList selecteds = jobGrid.RowsSelecteds();

            // Only the first selected row is read, since the grid allows one selected row. With
            // nothing selected the result is -1.
            return selecteds.Count == 0 ? -1 : (int)((UltraGridRow)selecteds[0]).Cells["localindex"].Value;
        }

        internal TorrelioJobVO SelectedTORRELIOJob()
        {
            // Calls SelectedIndex twice, so both calls read the grid's selection. Returns null
            // when no row is selected.
            return this.SelectedIndex() < 0 ? null : (TorrelioJobVO)_thread.TorrelioJobs[this.SelectedIndex()];
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // The handler fires on the grid's own selection changes. Callers usually pair it with
            // SelectedTORRELIOJob.
            this.jobGrid.AfterSelectChange += handler;
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides id and localindex and excludes them from the column chooser. Disables editing,
        /// adding, deleting, grouping and filtering, and allows a single selected row.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("localindex");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.jobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.jobGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // jobGrid
            // 
            this.jobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn1.Width = 34;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 92;
            ultraGridColumn3.Header.Caption = "Qtde Notas Lote";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 127;
            ultraGridColumn4.Header.Caption = "Tamanho do arquivo (KB)";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 128;
            ultraGridColumn5.Header.Caption = "Controle de Sequência";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 105;
            ultraGridColumn6.Header.Caption = "Tipo";
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 53;
            ultraGridColumn7.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn7.Width = 65;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            this.jobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.jobGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.jobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.jobGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance1;
            this.jobGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.jobGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance2.BackColor2 = System.Drawing.SystemColors.Control;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.jobGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance2;
            this.jobGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.jobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.jobGrid.DisplayLayout.Override.ActiveCellAppearance = appearance3;
            this.jobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.jobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.jobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.jobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.jobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.jobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.jobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.jobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.jobGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            this.jobGrid.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.jobGrid.DisplayLayout.Override.CellAppearance = appearance5;
            this.jobGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.jobGrid.DisplayLayout.Override.CellPadding = 0;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.jobGrid.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance7.TextHAlignAsString = "Left";
            this.jobGrid.DisplayLayout.Override.HeaderAppearance = appearance7;
            this.jobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.jobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.jobGrid.DisplayLayout.Override.RowAppearance = appearance8;
            this.jobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.jobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.jobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.jobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.jobGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.jobGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.jobGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.jobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.jobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.jobGrid.Location = new System.Drawing.Point(0, 0);
            this.jobGrid.Name = "jobGrid";
            this.jobGrid.Size = new System.Drawing.Size(526, 290);
            this.jobGrid.TabIndex = 1;
            this.jobGrid.Text = "ultraGrid1";
            // 
            // TORRELIOJobThreadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.jobGrid);
            this.Name = "TORRELIOJobThreadControl";
            this.Size = new System.Drawing.Size(526, 290);
            ((System.ComponentModel.ISupportInitialize)(this.jobGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

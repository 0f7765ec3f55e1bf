/*
 * Shows a thread object's job list in a read-only, single-select grid and turns grid selections
 * back into job objects. Setting ThreadTORRELIOJob rebuilds a "jobs" DataTable from the list and
 * rebinds the grid. AddTORRELIOJob and RemoveTORRELIOJob change the list, update the job's
 * back-reference and rebuild the table. A selected row is mapped to its list position through the
 * hidden localindex column. The thread must be assigned before refresh, add, remove or selection
 * calls, since each of them reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Connector.Settings.Util;
using System.Collections;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TorrelioJob;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO.EventsExecutor;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    /// <summary>
    /// Grid panel over a thread's TorrelioJobs list; the thread is held as dynamic, so any object
    /// exposing TorrelioJobs can be assigned.
    /// </summary>
    public class TORRELIOJobThreadControl : UserControl
    {

        /// <summary>
        /// Stays null until ThreadTORRELIOJob is set; TorrelioJobs is looked up at runtime on every
        /// access.
        /// </summary>
        private dynamic _thread;
        /// <summary>
        /// Created once in the constructor; only its rows are replaced on each refresh.
        /// </summary>
        private System.Data.DataSet _jobDataSet;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinGrid.UltraGrid jobGrid;

        public object ThreadTORRELIOJob
        {
            get { return this._thread; }
            // Assigning rebuilds the rows at once, so the grid never shows the previous thread's
            // jobs.
            set { this._thread = value; this.RefreshAll(); jobGrid.DisplayLayout.MaxRowScrollRegions = 1; }
        }

        public TORRELIOJobThreadControl()
        {
            this.InitializeComponent();
            Utility.SetGlobalGridProperties(jobGrid);
            // Must run before any RefreshAll, which reads Tables["jobs"] by name.
            this.CreateJobDataset();
        }

        /// <summary>
        /// Column keys match the band columns configured in InitializeComponent, so bound values
        /// land in those styled, captioned columns.
        /// </summary>
        private void CreateJobDataset()
        {
            this._jobDataSet = new DataSet();
            DataTable tabela = this._jobDataSet.Tables.Add("jobs");

            DataColumn id = new DataColumn("id", typeof(int));
            DataColumn nome = new DataColumn("name", typeof(string));
            DataColumn tamanhoLote = new DataColumn("lotsize", typeof(int));
            // A string so job types without a file size can show an empty cell instead of a
            // number.
            DataColumn tamanhoArquivo = new DataColumn("filesize", typeof(string));
            DataColumn type = new DataColumn("type", typeof(string));
            DataColumn localId = new DataColumn("localindex", typeof(int));

            tabela.Columns.Add(id);
            tabela.Columns.Add(nome);
            tabela.Columns.Add(tamanhoLote);
            tabela.Columns.Add(tamanhoArquivo);
            tabela.Columns.Add(type);
            tabela.Columns.Add(localId);
        }

        internal void RefreshAll()
        {
            DataTable tabela = this._jobDataSet.Tables["jobs"];
            // Cleared first so repeated refreshes replace rows rather than append duplicates.
            tabela.Rows.Clear();
            int index = 1;
            int localIndex = 0;
            // Rows are added in list order, so localindex N always maps back to TorrelioJobs[N]
            // even after the grid is re-sorted by name.
            foreach (TorrelioJobVO job in _thread.TorrelioJobs)
            {
                // Jobs with id <= 0 get distinct negative ids in list order; for example, ids 5,
                // 0, 0 become 5, -1, -2.
                int id = 0;
                if (job.id > 0)
                {
                    id = job.id;
                }
                else
                {
                    id = index * -1;
                    index++;
                }

                string nome = job.jobName;
                int tamanhoLote = job.lotSize;
                string tamanhoArquivo = string.Empty;
                String type = "";
                if (job is TorrelioNfeJobVO)
                {
                    TorrelioNfeJobVO j2 = job as TorrelioNfeJobVO;
                    // Inside an EventsExecutorVO thread, an NFe job shows its event file size and
                    // event lot size instead of its own values.
                    if (this._thread is EventsExecutorVO)
                    {
                        tamanhoArquivo = j2.FileSizeEvents.ToString();
                        tamanhoLote = j2.LotSizeEvents;
                    }
                    else
                    {
                        tamanhoArquivo = j2.FileSize.ToString();
                    }

                    type = "NFe";
                }
                else if (job is TorrelioCteJobVO)
                {
                    tamanhoArquivo = (job as TorrelioCteJobVO).FileSize.ToString();
                    type = "CTe";
                }
                else if (job is TorrelioMDFeJobVO)
                {
                    tamanhoArquivo = (job as TorrelioMDFeJobVO).FileSize.ToString();
                    type = "MDFe";
                }
                else if (job is TorrelioFilterJobVO)
                    type = "Filter";
                else if (job is TorrelioDPSJobVO)
                    type = "DPS";
                else if (job is TorrelioFPSJobVO)
                    type = "FPS";
                else if (job is TorrelioFormJobVO)
                    type = "Forms";
                else if (job is TorrelioEntryJobVO)
                    type = "Entry";

                // localIndex counts every job, whatever its id, so it stays equal to the list
                // position.
                int id2 = localIndex;
                tabela.Rows.Add(new object[] { id, nome, tamanhoLote, tamanhoArquivo, type, id2 });
                localIndex++;
            }

            jobGrid.DataSource = _jobDataSet;
            jobGrid.DataBind();
            // Global grid properties are applied again after DataBind, as well as once in the
            // constructor.
            Utility.SetGlobalGridProperties(jobGrid);

            if (_thread is EventsExecutorVO)
            {
                jobGrid.DisplayLayout.Bands[0].Columns["lotsize"].Header.Caption = "Qtde eventos lote";
            }

        }
        
        internal void RemoveTORRELIOJob(TorrelioJobVO job)
        {
            _thread.TorrelioJobs.Remove(job);
            // The back-reference is cleared after the job leaves the list, then the grid is
            // rebuilt.
            job.ThreadTORRELIOJob = null;
            RefreshAll();
        }

        internal void AddTORRELIOJob(TorrelioJobVO job)
        {
            _thread.TorrelioJobs.Add( job);
            // The job is pointed at this thread, so it and the list stay consistent.
            job.ThreadTORRELIOJob = _thread;
            RefreshAll();
        }

        internal int SelectedIndex()
        {
            // Returns -1 when no row is selected; otherwise only the first selected row is read.
            ArrayList rows = Utility.RowsSelecteds(jobGrid);
            if (rows.Count == 0)
                return -1;

            return (int)((UltraGridRow)rows[0]).Cells["localindex"].Value;
        }

        internal TorrelioJobVO SelectedTORRELIOJob()
        {
            // SelectedIndex is evaluated twice, and each call re-reads the grid selection; null is
            // returned when nothing is selected.
            return SelectedIndex() < 0 ? null : _thread.TorrelioJobs[SelectedIndex()];
        }
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            jobGrid.AfterSelectChange += handler;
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
        /// Lays out a read-only grid (no update, delete or filter) with whole-row single selection
        /// on click and sorting on header click. The name column starts sorted ascending, and the
        /// id and localindex columns are hidden.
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
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.jobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.jobGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // jobGrid
            // 
            this.jobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.Always;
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
            ultraGridColumn7.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.Always;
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
            this.jobGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.jobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.jobGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance1;
            this.jobGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.jobGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance2.BackColor2 = System.Drawing.SystemColors.Control;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.jobGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance2;
            this.jobGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.jobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.jobGrid.DisplayLayout.Override.ActiveCellAppearance = appearance3;
            this.jobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.jobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.jobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.jobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinGroup;
            this.jobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroups;
            this.jobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Horizontal;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.Allowed;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
            this.jobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Horizontal;
            this.jobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.jobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.jobGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.jobGrid.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.jobGrid.DisplayLayout.Override.CellAppearance = appearance7;
            this.jobGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.jobGrid.DisplayLayout.Override.CellPadding = 0;
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.jobGrid.DisplayLayout.Override.GroupByRowAppearance = appearance4;
            appearance6.TextHAlignAsString = "Left";
            this.jobGrid.DisplayLayout.Override.HeaderAppearance = appearance6;
            this.jobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.jobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.jobGrid.DisplayLayout.Override.RowAppearance = appearance8;
            this.jobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.jobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.jobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.jobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.jobGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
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
    }
}

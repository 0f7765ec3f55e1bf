/*
 * Lists CTe jobs from the job service in a filterable grid inside a one-group explorer bar, and
 * gives the hosting form helpers to select, add, remove and edit jobs. Each constructor resolves
 * the service and then calls RefreshAll. RefreshAll rebuilds the cached DataSet from
 * FindAllNewCteJobs, drops excluded ids and names that don't match the filter box, and rebinds the
 * grid. The selection helpers turn the grid's selected rows back into full job objects by fetching
 * each id from the service. Typing in the filter box, or saving an edit from the double-click
 * dialog, reloads the whole list.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    /// <summary>
    ///  Controle de Edição e Inserção de Jobs.
    /// </summary>
    public class TORRELIOJobControl : UserControl
    {
        /// <summary>
        /// Built on the first refresh and then reused; its single "jobs" table is cleared and
        /// refilled on each reload, so AddCteJob and RemoveCTeJob need a CTe refresh to have run
        /// first.
        /// </summary>
        private DataSet cteJobDataset;
        private ITorrelioJobService service;
        /// <summary>
        /// Ids to hide from the list; when null, as the parameterless constructor leaves it, no row
        /// is hidden.
        /// </summary>
        private List<int> _usedJobIds;

        public TORRELIOJobControl()
        {
            InitializeComponent();

            this.service = (ITorrelioJobService)((AbstractServiceFactory)(ConnectorMain.Instance.Factory)).GetService(ServiceConst.TorrelioJob);

            RefreshAll();

            this.cteJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        public TORRELIOJobControl(List<TorrelioJobEnum> filters, List<int> usedJobIds, bool allowMultiRowSelect)
        {
            // Set before the refresh so that the first load already leaves out these ids.
            this._usedJobIds = usedJobIds;
            InitializeComponent();

            this.service = (ITorrelioJobService)((AbstractServiceFactory)(ConnectorMain.Instance.Factory)).GetService(ServiceConst.TorrelioJob);

            // The CTe group is loaded and shown only when filters contains TorrelioJobEnum.Cte;
            // otherwise the group stays hidden and the dataset stays null.
            RefreshAll(filters);

            if (allowMultiRowSelect)
            {
                // Extended selection lets the user pick several rows, so SelectedJobs can return
                // more than one job.
                this.cteJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            }
        }

        /// <summary>
        /// Reloads with the current filter box text, so an active filter survives reloads after
        /// edits.
        /// </summary>
        internal void RefreshAll()
        {
            this.RefreshAllCTeJobs(this.txtFilterRegistersCTe.Text);
            // The designer creates this group hidden, so it must be made visible here for the grid
            // to appear.
            this.expTORRELIOJob.Groups["ctejob"].Visible = true;
        }

        internal void RefreshAll(List<TorrelioJobEnum> filters)
        {
            if (filters.Contains(TorrelioJobEnum.Cte))
            {
                this.RefreshAllCTeJobs(this.txtFilterRegistersCTe.Text);
                this.expTORRELIOJob.Groups["ctejob"].Visible = true;
            }
        }

        public void RefreshAllCTeJobs(string filterName)
        {
            if (this.cteJobDataset == null)
            {
                this.cteJobDataset = CreateDataSet(TorrelioJobEnum.Cte);
            }

            DataTable ctejobTable = this.cteJobDataset.Tables[0];
            // Clearing the table instead of recreating it keeps the same table bound to the grid;
            // it also drops rows added earlier by AddCteJob.
            ctejobTable.Clear();

            //Nova forma de iteração para tratar valores nulos.
            foreach (DataRow dr in service.FindAllNewCteJobs().Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["ID"]);

                //Processa apenas os que não estão na lista de ids enviados
                if (this._usedJobIds == null || !this._usedJobIds.Contains(id))
                {
                    // The name match ignores case, and an empty filter accepts every row: filter
                    // "Lote" keeps "CTE_LOTE_A" because "cte_lote_a" contains "lote".
                    string name = (string)dr["NAME"];
                    //Necessário o uso do ToLower, pois no banco de dados usa like. Ta sensitive case.
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        // SEQUENTIALCONTROL equal to 1 becomes true below; any other value becomes
                        // false.
                        short lotSize = Convert.ToInt16(dr["LOTSIZE"]);
                        int filesize = Convert.ToInt32(dr["FILESIZE"]);
                        short sequentialcontrol = Convert.ToInt16(dr["SEQUENTIALCONTROL"]);
                        // A null executor or instance becomes an empty string, so these columns
                        // always hold strings.
                        String executorName = dr.IsNull("EXECUTORNAME") ? String.Empty : (String)dr["EXECUTORNAME"];
                        String instancename = dr.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(dr["INSTANCENAME"]);

                        // The values follow the column order built by CreateDataSet: id, name,
                        // lotsize, filesize, sequentialcontrol, executor, instance.
                        ctejobTable.Rows.Add(id, name, lotSize, filesize, sequentialcontrol == 1, executorName, instancename);
                    }
                }
            }

            this.cteJobGrid.DataSource = this.cteJobDataset;

            this.cteJobGrid.DataBind();
            Utility.SetGlobalGridProperties(this.cteJobGrid);
        }

        private DataSet CreateDataSet(TorrelioJobEnum jobType)
        {
            DataSet dataset = new DataSet();
            DataTable table = dataset.Tables.Add("jobs");
            // The column names match the keys of the designer's grid columns, so the bound data
            // fills the columns laid out there.
            DataColumn cId = Utility.CreateColumn("id", "System.Int32");
            DataColumn cName = Utility.CreateColumn("name", "System.String");
            DataColumn cLotSize = Utility.CreateColumn("lotsize", "System.Int32");
            DataColumn cSequencial = Utility.CreateColumn("sequentialcontrol", "System.Boolean");
            DataColumn cFileSize = Utility.CreateColumn("filesize", "System.Int32");
            DataColumn cExecutor = Utility.CreateColumn("executor", "System.String");
            DataColumn cInstance = Utility.CreateColumn("instance", "System.String");

            table.Columns.Add(cId);
            table.Columns.Add(cName);
            // Only CTe jobs get the lot size, file size and sequence columns; any other type gets
            // only id, name, executor and instance.
            if (jobType == TorrelioJobEnum.Cte)
            {
                table.Columns.Add(cLotSize);
                table.Columns.Add(cFileSize);
                table.Columns.Add(cSequencial);
            }
            table.Columns.Add(cExecutor);
            table.Columns.Add(cInstance);

            return dataset;
        }

        internal TorrelioJobVO SelectedJob()
        {
            List<TorrelioJobVO> models = null;
            // Returns the first selected job, or null when the selected group isn't CTe or no row
            // is selected.
            if (JobSelected() == TorrelioJobEnum.Cte)
            {
                models = SelectCteJobs();
            }

            if (models != null && models.Count > 0)
            {
                return models[0];
            }
            return null;
        }

        internal List<TorrelioJobVO> SelectedJobs()
        {
            if (JobSelected() == TorrelioJobEnum.Cte)
            {
                return SelectCteJobs();

            }
            // Any group other than CTe gives an empty list, never null.
            return new List<TorrelioJobVO>();
        }

        private List<TorrelioJobVO> SelectCteJobs()
        {
            ArrayList selected = Utility.RowsSelecteds(cteJobGrid);
            List<TorrelioJobVO> models = new List<TorrelioJobVO>();
            foreach (object obj in selected)
            {
                // Group-by rows appear when the user drags a column into the group box of the
                // OutlookGroupBy view; they carry no id, so they are skipped.
                if (obj is UltraGridGroupByRow) continue;

                int id = Convert.ToInt32(((UltraGridRow)obj).Cells["id"].Value);
                // Each selected id costs one service call to load the complete job, since the grid
                // holds only the summary columns.
                models.Add(service.FindTorrelioJobByCode(id));
            }

            return models;
        }

        internal TorrelioJobEnum JobSelected()
        {
            // The selected group's Tag must hold the integer value of a TorrelioJobEnum member,
            // otherwise the parse throws. The designer sets the Tag of the "ctejob" group.
            return ((TorrelioJobEnum)(int.Parse(expTORRELIOJob.SelectedGroup.Tag.ToString())));
        }

        internal void AddCteJob(TorrelioCteJobVO job)
        {
            // Only the first five columns are filled; executor and instance stay null for this row
            // until the next full reload.
            this.cteJobDataset.Tables["jobs"].Rows.Add(job.id, job.jobName, job.lotSize, job.FileSize, (job.sequentialControl == 1));
            this.cteJobGrid.DataBind();
        }

        internal void RemoveCTeJob(int id)
        {
            DataTable source = cteJobDataset.Tables["jobs"];
            DataView view = new DataView(source);
            // Find needs the view sorted by the searched column; an id that isn't present gives
            // -1, and nothing is removed.
            view.Sort = "id";
            int index = view.Find(id);
            if (index >= 0) source.Rows.Remove(view[index].Row);
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.cteJobGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.cteJobGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Writes the edited name, lot size and file size into the grid's first selected row so the
        /// edit shows at once; only a TorrelioCteJobVO changes anything, and a row must be
        /// selected.
        /// </summary>
        internal void Select(TorrelioJobVO torrelioJob)
        {
            UltraGrid grid = new UltraGrid();

            grid.BeginUpdate();
            try
            {
                if (torrelioJob is TorrelioCteJobVO)
                {
                    grid = this.cteJobGrid;

                    UltraGridRow row = grid.Selected.Rows[0];

                    row.Cells["name"].Value = torrelioJob.jobName;
                    row.Cells["lotsize"].Value = ((TorrelioCteJobVO)torrelioJob).lotSize;
                    row.Cells["filesize"].Value = ((TorrelioCteJobVO)torrelioJob).FileSize;
                }
            }
            finally
            {
                grid.EndUpdate();
            }

            if (torrelioJob is TorrelioCteJobVO) this.cteJobGrid = grid;
        }

        internal void Delete(TorrelioJobType type)
        {

            UltraGrid grid = new UltraGrid();
            if (type == TorrelioJobType.CTe) grid = this.cteJobGrid;

            grid.BeginUpdate();
            try
            {
                UltraGridRow row = grid.Selected.Rows[0];

                // Takes the following row, or the preceding one when the last row is deleted, so
                // that a row stays selected afterwards; with no siblings, nothing is selected.
                UltraGridRow valToSelect = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);
                // Passing false deletes the row without showing the grid's confirmation prompt.
                row.Delete(false);

                if (valToSelect != null)
                {
                    grid.ActiveRow = valToSelect;
                    grid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        private void txtFilterRegistersCTe_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshAllCTeJobs(this.txtFilterRegistersCTe.Text);
        }

        private void cteJobGrid_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            // Double-click editing works only when this control sits on MainForm; in any other
            // host the double-click is ignored.
            if (!(this.ParentForm is MainForm))
                return;
            TorrelioJobVO job = SelectedJob();

            if (job == null)
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            if (job.kind == (int)TorrelioJobType.CTe)
            {
                CTeJobDialog frm = new CTeJobDialog(OutputConnectionEnum.CTe, job);
                frm.Job = job;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the job is saved through the service first; then the selected row is
                    // patched and the list reloaded, so the grid shows the stored values.
                    service.UpdateTORRELIOJob(frm.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    Select(frm.Job);
                    RefreshAll();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor", 0);
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 1);
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobControl));
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersCTe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cteJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.expTORRELIOJob = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteJobGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expTORRELIOJob)).BeginInit();
            this.expTORRELIOJob.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.txtFilterRegistersCTe);
            this.ultraExplorerBarContainerControl5.Controls.Add(this.cteJobGrid);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(607, 310);
            this.ultraExplorerBarContainerControl5.TabIndex = 4;
            // 
            // txtFilterRegistersCTe
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCTe.Appearance = appearance1;
            this.txtFilterRegistersCTe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtFilterRegistersCTe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersCTe.Name = "txtFilterRegistersCTe";
            this.txtFilterRegistersCTe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance2.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersCTe.NullTextAppearance = appearance2;
            this.txtFilterRegistersCTe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersCTe.TabIndex = 7;
            this.txtFilterRegistersCTe.ValueChanged += new System.EventHandler(this.txtFilterRegistersCTe_ValueChanged);
            // 
            // cteJobGrid
            // 
            this.cteJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn1.CellAppearance = appearance3;
            appearance4.TextHAlignAsString = "Right";
            ultraGridColumn1.Header.Appearance = appearance4;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 36;
            appearance5.TextHAlignAsString = "Left";
            ultraGridColumn2.CellAppearance = appearance5;
            appearance6.TextHAlignAsString = "Left";
            ultraGridColumn2.Header.Appearance = appearance6;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 173;
            appearance7.TextHAlignAsString = "Right";
            ultraGridColumn3.CellAppearance = appearance7;
            appearance8.TextHAlignAsString = "Right";
            ultraGridColumn3.Header.Appearance = appearance8;
            ultraGridColumn3.Header.Caption = "Qtde Notas Lote";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 99;
            appearance9.TextHAlignAsString = "Right";
            ultraGridColumn4.CellAppearance = appearance9;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn4.Header.Appearance = appearance10;
            ultraGridColumn4.Header.Caption = "Tamanho do arquivo (KBytes)";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 110;
            appearance11.TextHAlignAsString = "Center";
            ultraGridColumn5.CellAppearance = appearance11;
            appearance12.TextHAlignAsString = "Center";
            ultraGridColumn5.Header.Appearance = appearance12;
            ultraGridColumn5.Header.Caption = "Controlar a sequência";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn5.Width = 125;
            appearance13.TextHAlignAsString = "Left";
            ultraGridColumn6.CellAppearance = appearance13;
            ultraGridColumn6.Header.Caption = "Executor";
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 84;
            appearance14.TextHAlignAsString = "Left";
            ultraGridColumn7.CellButtonAppearance = appearance14;
            ultraGridColumn7.Header.Caption = "Instância";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 84;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            this.cteJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cteJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cteJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.cteJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cteJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cteJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.cteJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.cteJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.cteJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cteJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cteJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cteJobGrid.Location = new System.Drawing.Point(0, 0);
            this.cteJobGrid.Name = "cteJobGrid";
            this.cteJobGrid.Size = new System.Drawing.Size(607, 310);
            this.cteJobGrid.TabIndex = 1;
            this.cteJobGrid.Text = "ultraGrid1";
            this.cteJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.cteJobGrid_DoubleClickCell);
            // 
            // expTORRELIOJob
            // 
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.expTORRELIOJob.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup1.Key = "ctejob";
            ultraExplorerBarGroup1.Tag = ((short)(4));
            ultraExplorerBarGroup1.Text = "CTe Job";
            ultraExplorerBarGroup1.Visible = false;
            this.expTORRELIOJob.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1});
            appearance15.Image = resources.GetObject("appearance65.Image");
            this.expTORRELIOJob.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance15;
            this.expTORRELIOJob.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.expTORRELIOJob.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expTORRELIOJob.Location = new System.Drawing.Point(0, 0);
            this.expTORRELIOJob.Name = "expTORRELIOJob";
            this.expTORRELIOJob.NavigationOverflowButtonAreaVisible = false;
            this.expTORRELIOJob.ShowDefaultContextMenu = false;
            this.expTORRELIOJob.Size = new System.Drawing.Size(609, 373);
            this.expTORRELIOJob.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expTORRELIOJob.TabIndex = 0;
            this.expTORRELIOJob.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // TORRELIOJobControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expTORRELIOJob);
            this.Name = "TORRELIOJobControl";
            this.Size = new System.Drawing.Size(609, 373);
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            this.ultraExplorerBarContainerControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteJobGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expTORRELIOJob)).EndInit();
            this.expTORRELIOJob.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expTORRELIOJob;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private Infragistics.Win.UltraWinGrid.UltraGrid cteJobGrid;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersCTe;
    }
}

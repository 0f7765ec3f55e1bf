/*
 * Shows three kinds of executors and the jobs each one runs, in three two-level grids inside one
 * explorer bar: outgoing threads, entry executors and events executors. Each Refresh method
 * fetches the executor rows from a service, adds a "jobs" child table linked by executor id, fills
 * it with one service call per executor and binds the result to its grid before a Layout method
 * sets captions and makes the cells read-only. While filling, the refreshes also collect the job
 * ids already taken, which the edit dialogs receive as copies. Changing the active group clears
 * every grid's selection, so SelectedThread reads the grid of the group in view.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

#endregion

namespace JalvaTec.Connector.Settings.Controls.JobCte20.Executor
{
    public partial class ThreadTORRELIOJobControl : UserControl
    {
        /// <summary>
        /// Obtained from the connector factory on the first RefreshAll and reused afterwards; the
        /// grid edit and selection methods depend on it being set.
        /// </summary>
        private IThreadTORRELIOJobService _service;

        /// <summary>
        /// Stays null in the one-argument constructor, which is how RefreshAll knows whether to
        /// rebuild the entry grid as well.
        /// </summary>
        IEntryExecutorService _entryService;

        /// <summary>
        /// Obtained from the factory on the first RefreshAllEventsExecutor.
        /// </summary>
        private IEventsExecutorService _eventsService;

        /// <summary>
        /// Executor ids to leave out of the outgoing and events grids; may be null, in which case
        /// nothing is excluded.
        /// </summary>
        private readonly List<int> _usedThreadIds;

        /// <summary>
        /// Entry executor ids to leave out of the entry grid; null when built through the
        /// one-argument constructor.
        /// </summary>
        private readonly List<int> _usedEntryExecutorIds;

        /// <summary>
        /// Ids of the jobs found in the outgoing threads and, when the entry grid is shown, in the
        /// entry executors; used to keep a job from being offered twice in the executor dialog.
        /// </summary>
        private List<int> _usedJobIds = new List<int>();

        /// <summary>
        /// Ids of the jobs found in the events executors; it is rebuilt on each
        /// RefreshAllEventsExecutor.
        /// </summary>
        List<int> _usedJobIdsEvents = new List<int>();

        /// <summary>
        /// Returns the live list, not a copy, so a caller sees it change on the next refresh.
        /// </summary>
        public List<int> UsedJobIds
        {
            get { return _usedJobIds; }
        }

        public List<int> UsedJobIdsEvents
        {
            get { return _usedJobIdsEvents; }
        }

        /// <summary>
        /// Chains to the single-list constructor with null, so no outgoing or events executor is
        /// excluded.
        /// </summary>
        public ThreadTORRELIOJobControl()
            : this(null)
        {
        }

        /// <param name="usedThreadIds"></param>
        public ThreadTORRELIOJobControl(List<int> usedThreadIds)
        {
            // Both lists must be set before RefreshAll runs below, because the refreshes read
            // them.
            _usedThreadIds = usedThreadIds;
            _usedEntryExecutorIds = null;

            // Creates the grids and filter boxes the refreshes write into, so it has to come
            // before them.
            this.InitializeComponent();

            this.RefreshAll();
            this.RefreshAllEventsExecutor();

            // The entry group is hidden and _entryService stays null here, so the entry grid is
            // never loaded through this constructor.
            this.expExecutors.Groups["entryExecutors"].Visible = false;
            // Repeats the designer's value for each grid once data has been bound.
            this.threadGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.executorsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.eventExecutorsGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Builds the control with the entry executor group shown and filled, leaving out the given
        /// entry executor ids.
        /// </summary>
        public ThreadTORRELIOJobControl(List<int> usedThreadIds, List<int> usedEntryExecutorIds)
        {
            _usedThreadIds = usedThreadIds;
            _usedEntryExecutorIds = usedEntryExecutorIds;

            this.InitializeComponent();

            // _entryService is still null at this point, so RefreshAll skips the entry grid and
            // the explicit call below loads it; after this, every RefreshAll reloads the entry
            // grid as well.
            this.RefreshAll();

            this.RefreshAllEntryExecutors();

            this.RefreshAllEventsExecutor();

            this.expExecutors.Groups["entryExecutors"].Visible = true;
        }

        /// <summary>
        /// Runs after each bind of threadGrid; Bands[1] exists only because RefreshAll adds the
        /// jobs table and its relation.
        /// </summary>
        private void LayoutGridThread()
        {
            // Parent rows: a click selects the whole row and no cell can be edited.
            foreach (UltraGridColumn column in this.threadGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }

            this.threadGrid.DisplayLayout.Bands[0].Columns["id"].Header.Caption = "Id";
            this.threadGrid.DisplayLayout.Bands[0].Columns["name"].Header.Caption = "Nome";
            this.threadGrid.DisplayLayout.Bands[0].Columns["priority"].Header.Caption = "Prioridade";
            // Rebinding keeps this column out of view even if the designer layout is replaced.
            this.threadGrid.DisplayLayout.Bands[0].Columns["mountlotsbyfile"].Hidden = true;


            // Any child column whose key is not listed keeps its key as the caption, because
            // jobColumnName starts as the key.
            foreach (UltraGridColumn column in this.threadGrid.DisplayLayout.Bands[1].Columns)
            {
                String jobColumnName = column.Key;
                switch (jobColumnName)
                {
                    case "id":
                        column.Hidden = true;
                        break;
                    case "jobid":
                        jobColumnName = "Id do Job";
                        break;
                    case "jobname":
                        jobColumnName = "Nome do Job";
                        column.Width = 210;
                        break;
                    case "lotsize":
                        jobColumnName = "Qtde Notas Lote";
                        break;
                    case "filesize":
                        jobColumnName = "Tamanho do Arquivo (bytes)";
                        break;
                    case "sequentialcontrol":
                        // The column stays in the data set but is hidden at run time.
                        jobColumnName = "Controle de Sequência";
                        column.Hidden = true;
                        break;
                    case "type":
                        jobColumnName = "Tipo";
                        break;
                }

                // These captions replace the ones set in the designer each time the grid is
                // rebound.
                column.Header.Caption = jobColumnName;
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Same treatment as LayoutGridThread for the entry grid, whose child band has only id,
        /// jobid, jobname and type.
        /// </summary>
        private void LayoutGridEntry()
        {
            foreach (UltraGridColumn column in this.executorsGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }

            foreach (UltraGridColumn column in this.executorsGrid.DisplayLayout.Bands[1].Columns)
            {
                String jobColumnName = column.Key;
                switch (jobColumnName)
                {
                    case "id":
                        column.Hidden = true;
                        break;
                    case "jobid":
                        jobColumnName = "Id do Job";
                        break;
                    case "jobname":
                        jobColumnName = "Nome do Job";
                        column.Width = 210;
                        break;
                    case "type":
                        jobColumnName = "Tipo";
                        break;
                }

                column.Header.Caption = jobColumnName;
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Child band captions for the events grid; the file size caption set here replaces the
        /// designer's one on each rebind.
        /// </summary>
        private void LayoutGridEvents()
        {
            foreach (UltraGridColumn column in this.eventExecutorsGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }

            foreach (UltraGridColumn column in this.eventExecutorsGrid.DisplayLayout.Bands[1].Columns)
            {
                String jobColumnName = column.Key;
                switch (jobColumnName)
                {
                    case "id":
                        column.Hidden = true;
                        break;
                    case "jobid":
                        jobColumnName = "Id do Job";
                        break;
                    case "jobname":
                        jobColumnName = "Nome do Job";
                        column.Width = 210;
                        break;
                    case "lotsize":
                        jobColumnName = "Qtde eventos lote";
                        break;
                    case "filesize":
                        jobColumnName = "Tamanho do arquivo (KB)";
                        break;
                    case "type":
                        jobColumnName = "Tipo";
                        break;
                }

                column.Header.Caption = jobColumnName;
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Rebuilds the outgoing executor grid and the shared used-job list; it is called at
        /// construction, after a dialog edit and on each change of the outgoing filter text.
        /// </summary>
        internal void RefreshAll()
        {
            // Cleared here and refilled below, so the list matches only the latest data; entry job
            // ids are added back by RefreshAllEntryExecutors at the end.
            _usedJobIds.Clear();

            if (this._service == null)
            {
                this._service = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
            }

            DataSet threads = this._service.FindAllNewThreadTORRELIOJobs();
            // The extra column is added before Clone below so the cloned parent table has it and
            // ItemArray copies line up column for column.
            threads.Tables[0].Columns.Add("Total de jobs", typeof(Int32));
            threads.Tables[0].Columns.Remove("VERSIONDLL");

            // Clone copies the schema only; rows are added one by one below so the name filter can
            // skip some of them.
            DataSet threadJobsSet = threads.Clone();
            DataTable jobTable = threadJobsSet.Tables.Add("jobs");
            // The child id holds the parent executor id, with the same type as the parent id so
            // the relation can join them.
            jobTable.Columns.Add("id", threadJobsSet.Tables[0].Columns["id"].DataType);
            jobTable.Columns.Add("jobid", typeof(Int64));
            jobTable.Columns.Add("jobname", typeof(String));
            jobTable.Columns.Add("lotsize", typeof(Int32));
            jobTable.Columns.Add("filesize", typeof(Int32));
            jobTable.Columns.Add("sequentialcontrol", typeof(Boolean));
            jobTable.Columns.Add("type", typeof(string));
            // The last argument false creates no unique or foreign key constraints, so job rows
            // are not checked against parent rows.
            DataRelation relJob = new DataRelation("threadjobrelation", threadJobsSet.Tables[0].Columns["id"], jobTable.Columns["id"], false);
            threadJobsSet.Relations.Add(relJob);


            // Builds a DataTable filter expression; for ids [3, 7] the loop gives "3,7,", Remove
            // trims the last comma and the filter becomes "ID in (3,7)".
            if (this._usedThreadIds != null && this._usedThreadIds.Count > 0)
            {
                String usedThreadStr = "";
                foreach (int id in this._usedThreadIds)
                {
                    usedThreadStr += id.ToString() + ",";
                }
                usedThreadStr = usedThreadStr.Remove(usedThreadStr.Length - 1);

                // Select returns an array, so rows can be removed from the table while looping
                // over it.
                foreach (DataRow dr in threads.Tables[0].Select("ID in (" + usedThreadStr + ")"))
                {
                    threads.Tables[0].Rows.Remove(dr);
                }
            }


            // Rows that fail the name filter are not shown, but their jobs still go into
            // _usedJobIds, so filtering never frees a job for reuse.
            foreach (DataRow dr in threads.Tables[0].Rows)
            {
                int idThread = Convert.ToInt32(dr["id"]);
                bool add = true;
                String name = dr["name"].ToString();
                // Case-insensitive substring match; an empty filter box keeps every row.
                if (!string.IsNullOrEmpty(txtFilterRegistersOut.Text))
                {
                    if (!name.ToLower().Contains(txtFilterRegistersOut.Text.ToLower()))
                        add = false;
                }

                // One service call per executor, made even for rows the filter hides, because
                // their job ids are still needed.
                var jobs = this._service.FindTORRELIOJobsFromThread(idThread);

                if (add)
                {
                    DataRow dTheadJones = threadJobsSet.Tables[0].NewRow();
                    dTheadJones.ItemArray = dr.ItemArray;
                    // The count covers every job of the executor, e.g. 4 jobs gives 4.
                    dTheadJones["Total de jobs"] = jobs.Tables[0].Rows.Count;
                    threadJobsSet.Tables[0].Rows.Add(dTheadJones);
                }

                foreach (DataRow drJob in jobs.Tables[0].Rows)
                {
                    int idJob = Convert.ToInt32(drJob["id"]);

                    if (add)
                    {
                        String jobname = Convert.ToString(drJob["jobname"]);
                        int lotsize = Convert.ToInt32(drJob["lotsize"]);
                        int filesize = Convert.ToInt32(drJob["filesize"]);
                        bool sequentialcontrol = Convert.ToBoolean(drJob["sequentialcontrol"]);
                        int kindOfJob = Convert.ToInt32(drJob["kind"]);

                        String typeStr = String.Empty;

                        // A kind that matches none of these cases leaves the Tipo cell empty.
                        switch (kindOfJob)
                        {
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.Forms:
                                typeStr = "Forms";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.NFe:
                                typeStr = "NFe";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.DPS:
                                typeStr = "DPS";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.FPS:
                                typeStr = "FPS";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.CTe:
                                typeStr = "CTe";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.Filter:
                                typeStr = "Filter";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe:
                                typeStr = "MDFe";
                                break;
                        }

                        // Values follow the column order added above: executor id, job id, name,
                        // lot size, file size, sequence flag, type.
                        jobTable.Rows.Add(new Object[] { idThread, idJob, jobname, lotsize, filesize, sequentialcontrol, typeStr });
                    }

                    _usedJobIds.Add(idJob);
                }
            }

            // Binding the DataSet with its relation produces band 0 for executors and band 1 for
            // their jobs.
            this.threadGrid.DataSource = threadJobsSet;
            this.threadGrid.DataBind();

            Utility.SetGlobalGridProperties(this.threadGrid);
            this.LayoutGridThread();

            // Set only once RefreshAllEntryExecutors has run, which happens only through the
            // two-list constructor.
            if (this._entryService != null)
                this.RefreshAllEntryExecutors();
        }

        /// <summary>
        /// Loads every entry executor with its jobs into executorsGrid and appends their job ids to
        /// _usedJobIds without clearing it, so it relies on RefreshAll having cleared the list just
        /// before.
        /// </summary>
        internal void RefreshAllEntryExecutors()
        {
            if (this._entryService == null)
            {
                this._entryService = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
            }

            DataSet entryJobsSet = this._entryService.FindAllEntryExecutors();

            // Unlike the other refreshes, the child table goes straight into the service's
            // DataSet; there is no filter box, so every row stays.
            DataTable jobTable = entryJobsSet.Tables.Add("jobs");
            jobTable.Columns.Add("id", entryJobsSet.Tables[0].Columns["id"].DataType);
            jobTable.Columns.Add("jobid", typeof(Int64));
            jobTable.Columns.Add("jobname", typeof(String));
            jobTable.Columns.Add("type", typeof(string));
            DataRelation relJob = new DataRelation("threadjobrelation", entryJobsSet.Tables[0].Columns["id"], jobTable.Columns["id"], false);
            entryJobsSet.Relations.Add(relJob);

            // Same id filter building as in RefreshAll, e.g. [5] gives "ID in (5)".
            if (this._usedEntryExecutorIds != null && this._usedEntryExecutorIds.Count > 0)
            {
                String usedThreadStr = "";
                foreach (int id in this._usedEntryExecutorIds)
                {
                    usedThreadStr += id.ToString() + ",";
                }
                usedThreadStr = usedThreadStr.Remove(usedThreadStr.Length - 1);

                foreach (DataRow dr in entryJobsSet.Tables[0].Select("ID in (" + usedThreadStr + ")"))
                {
                    entryJobsSet.Tables[0].Rows.Remove(dr);
                }
            }

            foreach (DataRow dr in entryJobsSet.Tables[0].Rows)
            {
                int idThread = Convert.ToInt32(dr["id"]);

                var jobs = this._entryService.FindTORRELIOJobsFromExecutor(idThread);

                foreach (DataRow drJob in jobs.Tables[0].Rows)
                {
                    int idJob = Convert.ToInt32(drJob["id"]);
                    String jobname = Convert.ToString(drJob["jobname"]);
                    // Every job in this grid gets the same type text, whatever its kind.
                    String typeStr = "Entry";

                    jobTable.Rows.Add(new Object[] { idThread, idJob, jobname,  typeStr });

                    _usedJobIds.Add(idJob);
                }
            }

            this.executorsGrid.DataSource = entryJobsSet;
            this.executorsGrid.DataBind();

            Utility.SetGlobalGridProperties(this.executorsGrid);
            this.LayoutGridEntry();
        }

        /// <summary>
        /// Rebuilds the events executor grid and _usedJobIdsEvents; called at construction, after
        /// an events dialog edit and on each change of the events filter text.
        /// </summary>
        internal void RefreshAllEventsExecutor()
        {
            _usedJobIdsEvents.Clear();

            if (this._eventsService == null)
            {
                this._eventsService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
            }

            DataSet events = this._eventsService.FindAllNewEventsExecutors();
            events.Tables[0].Columns.Add("Total de jobs", typeof(Int32));
            events.Tables[0].Columns.Remove("VERSIONDLL");

            DataSet eventJobsSet = events.Clone();
            DataTable jobTable = eventJobsSet.Tables.Add("jobs");
            jobTable.Columns.Add("id", eventJobsSet.Tables[0].Columns["id"].DataType);
            jobTable.Columns.Add("jobid", typeof(Int64));
            jobTable.Columns.Add("jobname", typeof(String));
            jobTable.Columns.Add("lotsize", typeof(Int32));
            jobTable.Columns.Add("filesize", typeof(Int32));
            jobTable.Columns.Add("type", typeof(string));
            DataRelation relJob = new DataRelation("eventsrelation", eventJobsSet.Tables[0].Columns["id"], jobTable.Columns["id"], false);
            eventJobsSet.Relations.Add(relJob);


            // Rows are excluded by the same _usedThreadIds list the outgoing grid uses.
            if (this._usedThreadIds != null && this._usedThreadIds.Count > 0)
            {
                String usedThreadStr = "";
                foreach (int id in this._usedThreadIds)
                {
                    usedThreadStr += id.ToString() + ",";
                }
                usedThreadStr = usedThreadStr.Remove(usedThreadStr.Length - 1);

                foreach (DataRow dr in events.Tables[0].Select("ID in (" + usedThreadStr + ")"))
                {
                    events.Tables[0].Rows.Remove(dr);
                }
            }


            // As in RefreshAll, filtered-out executors still contribute their job ids to the used
            // list.
            foreach (DataRow dr in events.Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["id"]);
                bool add = true;
                String name = dr["name"].ToString();
                if (!string.IsNullOrEmpty(txtFilterRegistersEvents.Text))
                {
                    if (!name.ToLower().Contains(txtFilterRegistersEvents.Text.ToLower()))
                        add = false;
                }

                var jobs = this._eventsService.FindTORRELIOJobsFromEventsExecutor(id);

                if (add)
                {
                    DataRow dTheadJones = eventJobsSet.Tables[0].NewRow();
                    dTheadJones.ItemArray = dr.ItemArray;
                    dTheadJones["Total de jobs"] = jobs.Tables[0].Rows.Count;
                    eventJobsSet.Tables[0].Rows.Add(dTheadJones);
                }

                foreach (DataRow drJob in jobs.Tables[0].Rows)
                {
                    int idJob = Convert.ToInt32(drJob["id"]);

                    if (add)
                    {
                        String jobname = Convert.ToString(drJob["jobname"]);
                        int lotsize = Convert.ToInt32(drJob["lotsize"]);
                        int filesize = Convert.ToInt32(drJob["filesize"]);
                        int kindOfJob = Convert.ToInt32(drJob["kind"]);
                        String typeStr = String.Empty;

                        // Only three kinds get a label here; any other kind leaves the type empty.
                        switch (kindOfJob)
                        {
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.NFe:
                                typeStr = "NFe";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.CTe:
                                typeStr = "CTe";
                                break;
                            case (int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe:
                                typeStr = "MDFe";
                                break;
                        }

                        // Values follow the child column order: executor id, job id, name, lot
                        // size, file size, type.
                        jobTable.Rows.Add(new Object[] { id, idJob, jobname, lotsize, filesize, typeStr });
                    }

                    _usedJobIdsEvents.Add(idJob);
                }
            }

            this.eventExecutorsGrid.DataSource = eventJobsSet;
            this.eventExecutorsGrid.DataBind();

            Utility.SetGlobalGridProperties(this.eventExecutorsGrid);

            this.LayoutGridEvents();
        }

        /// <returns></returns>
        internal ThreadTORRELIOJobVO SelectedThread()
        {
            // Checks the grids in a fixed order and returns the executor of the first one with a
            // selection; since a group change clears all selections, this is the grid in view.
            if (this.threadGrid.Selected.Rows.Count > 0)
            {
                UltraGridRow selected = this.threadGrid.Selected.Rows[0];
                // A selected job row is resolved to its executor row, so selecting a job opens its
                // executor.
                if (selected.ParentRow != null)
                {
                    selected = selected.ParentRow;
                }

                if (selected.Cells == null)
                    return null;

                // The id is read from the parent band, so the service gets an executor id, never a
                // job id.
                int id = Convert.ToInt32(selected.Cells["id"].Value);

                // Returns the executor as stored by the service, not the values shown in the grid.
                return this._service.FindThreadTORRELIOJobById(id);
            }
            else if (this.executorsGrid.Selected.Rows.Count > 0)
            {
                UltraGridRow selected = this.executorsGrid.Selected.Rows[0];
                if (selected.ParentRow != null)
                {
                    selected = selected.ParentRow;
                }

                if (selected.Cells == null)
                    return null;

                int id = Convert.ToInt32(selected.Cells["id"].Value);

                // The entry service result is returned as a ThreadTORRELIOJobVO.
                return this._entryService.FindExecutorById(id);
            }
            else if (this.eventExecutorsGrid.Selected.Rows.Count > 0)
            {
                UltraGridRow selected = this.eventExecutorsGrid.Selected.Rows[0];
                if (selected.ParentRow != null)
                {
                    selected = selected.ParentRow;
                }

                if (selected.Cells == null)
                    return null;

                int id = Convert.ToInt32(selected.Cells["id"].Value);

                return this._eventsService.FindEventsExecutorById(id);
            }

            // Null when no grid has a selected row.
            return null;
        }

        /// <param name="handler"></param>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // One handler is attached to all three grids, so it sees selection changes from each
            // of them and has to tell them apart through sender.
            this.threadGrid.AfterSelectChange += handler;
            this.executorsGrid.AfterSelectChange += handler;
            this.eventExecutorsGrid.AfterSelectChange += handler;
        }

        /// <param name="handler"></param>
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            // Adds to the handlers the designer already attached, which still run too.
            this.threadGrid.MouseDoubleClick += handler;
            this.executorsGrid.MouseDoubleClick += handler;
            this.eventExecutorsGrid.MouseDoubleClick += handler;
        }

        /// <param name="thr"></param>
        internal void Select(ThreadTORRELIOJobVO thr)
        {
            // Expects at least one selected row in threadGrid; BeginUpdate holds off repainting
            // until the finally block.
            this.threadGrid.BeginUpdate();
            try
            {
                UltraGridRow selected = this.threadGrid.Selected.Rows[0];
                // Writes to the executor row even when a job row is the one selected.
                if (selected.ParentRow != null)
                {
                    selected = selected.ParentRow;
                }

                selected.Cells["name"].Value = thr.name;
                selected.Cells["PRIORITY"].Value = thr.jobPriority;
            }
            finally
            {
                this.threadGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the selected threadGrid row from the grid only; no service call is made here.
        /// </summary>
        internal void Delete()
        {
            this.threadGrid.BeginUpdate();
            try
            {
                UltraGridRow drDel = this.threadGrid.Selected.Rows[0];
                // The neighbour is picked before deleting, since afterwards the row is gone; the
                // next sibling is preferred, else the previous one, e.g. deleting the last row
                // selects the one above.
                UltraGridRow next = drDel.GetSibling(SiblingRow.Next);
                if (next == null)
                    next = drDel.GetSibling(SiblingRow.Previous);

                // False turns off the grid's confirmation prompt.
                drDel.Delete(false);

                if (next != null)
                {
                    // Making the neighbour active and selected keeps a selection, so
                    // SelectedThread and the selection handlers still find a row.
                    this.threadGrid.ActiveRow = next;
                    this.threadGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                // Runs even if the delete throws, so the grid is never left with painting stopped.
                this.threadGrid.EndUpdate();
            }
        }


        /// <summary>
        /// The designer attaches this to both threadGrid and executorsGrid; it does nothing unless
        /// the control sits on MainForm.
        /// </summary>
        private void threadGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
            {
                ThreadTORRELIOJobVO thTORRELIOJob = this.SelectedThread();

                if (thTORRELIOJob != null)
                {
                    ExecutorDialog exe = new ExecutorDialog();
                    // The job list is loaded just before opening the dialog, because the executor
                    // returned by SelectedThread does not carry it.
                    thTORRELIOJob.TorrelioJobs = this._service.GetThreadTORRELIOJobList(thTORRELIOJob.id);

                    exe.ThreadTORRELIOJob = thTORRELIOJob;
                    // The dialog gets a copy, so it cannot change this control's list.
                    exe.UsedJobIds = new List<int>(this._usedJobIds);

                    if (exe.ShowDialog(this) == DialogResult.OK)
                    {
                        _service.UpdateThreadTORRELIOJob(exe.ThreadTORRELIOJob);

                        // Puts the edited name and priority in the selected row first; RefreshAll
                        // then rebuilds the whole grid from the service.
                        this.Select(thTORRELIOJob);
                        this.RefreshAll();
                    }
                }
            }
        }

        private void expExecutors_ActiveGroupChanged(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
        {
            // Clearing every grid leaves a selection only where the user next clicks, which the
            // grid order in SelectedThread depends on.
            this.threadGrid.Selected.Rows.Clear();
            this.executorsGrid.Selected.Rows.Clear();
            this.eventExecutorsGrid.Selected.Rows.Clear();
        }

        private void txtFilterRegistersOut_ValueChanged(object sender, EventArgs e)
        {
            // Each change reloads the outgoing grid and makes one service call per executor.
            this.RefreshAll();
        }

        private void txtFilterRegistersEvents_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshAllEventsExecutor();
        }

        /// <summary>
        /// Parses the Tag of the selected group; the designer sets "0" on the outgoing group, "1"
        /// on the entry group and "2" on the events group.
        /// </summary>
        internal ExecutorType ExecutorTypeSelected()
        {
            return (ExecutorType)int.Parse(this.expExecutors.SelectedGroup.Tag.ToString());
        }

        /// <summary>
        /// Opens the events dialog for the selected events executor; only when the control sits on
        /// MainForm.
        /// </summary>
        private void eventExecutorsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
            {
                ThreadTORRELIOJobVO thTORRELIOJob = this.SelectedThread();

                if (thTORRELIOJob != null)
                {
                    EventsExecutorDialog exe = new EventsExecutorDialog();
                    // Job list loaded on demand, as in threadGrid_MouseDoubleClick.
                    thTORRELIOJob.TorrelioJobs = this._eventsService.GetEventsExecutorJobList(thTORRELIOJob.id);

                    // The cast expects the object that SelectedThread returns from the events
                    // service, which holds when the row selected is in the events grid.
                    exe.Executor = (EventsExecutorVO)thTORRELIOJob;
                    exe.UsedJobIds = new List<int>(this._usedJobIdsEvents);

                    if (exe.ShowDialog(this) == DialogResult.OK)
                    {
                        _eventsService.UpdateEventsExecutor(exe.Executor);
                        // Reloads only the events grid; the outgoing and entry grids keep their
                        // data.
                        this.RefreshAllEventsExecutor();
                    }
                }
            }
        }
    }
}

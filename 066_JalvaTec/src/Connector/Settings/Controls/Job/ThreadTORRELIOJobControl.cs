/*
 * Builds a settings view of three kinds of executors (output, entry and events), each shown in its
 * own explorer-bar group as a two-level grid of executors and the jobs they hold. Each Refresh
 * method loads executors from its service, drops excluded ids, applies the text filter, adds one
 * child "jobs" table joined by a relation, binds it and then fixes captions. While loading, the
 * refreshes also collect the job ids already in use, which the edit dialogs receive as copies.
 * RefreshAll and RefreshAllEntryExecutors share _usedJobIds and _entryJobIds, so the order they
 * run in decides what that list holds.
 */
namespace JalvaTec.Connector.Settings.Controls.Job
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinGrid;

    using JalvaTec.Connector.Settings.Controls.JobCte20.Executor;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Connector.Settings.Util;
    using JalvaTec.eForms.Connector.Settings.Controls.Job;
    using JalvaTec.eForms.Services.Business.EntryExecutor;
    using JalvaTec.eForms.Services.Business.EventsExecutor;
    using JalvaTec.eForms.VO.EventsExecutor;
    using JalvaTec.eForms.VO.ThreadJob;
    using JalvaTec.Services.Business.ThreadTORRELIOJob;
    using JalvaTec.Util.Uut;

    using ServiceApplication = JalvaTec.Services.Business.ServiceConst;

    public partial class ThreadTORRELIOJobControl : UserControl
    {
        /// <summary>
        /// Fetched from the connector factory on first use by RefreshAll; SelectedThread and the
        /// double-click handler rely on it already being set.
        /// </summary>
        private IThreadTORRELIOJobService _service;

        /// <summary>
        /// Set only by RefreshAllEntryExecutors, so it stays null when the control is built without
        /// entry executors.
        /// </summary>
        private IEntryExecutorService _entryService;

        /// <summary>
        /// Fetched on first use by RefreshAllEventsExecutor and reused by SelectedThread and the
        /// events double-click handler.
        /// </summary>
        private IEventsExecutorService _eventsService;

        /// <summary>
        /// Job ids of the listed output executors, plus the entry executor jobs; the output dialog
        /// gets a copy of it.
        /// </summary>
        private List<int> _usedJobIds = new List<int>(); // used nddjob ids

        /// <summary>
        /// Job ids of the events executors, rebuilt from scratch on each RefreshAllEventsExecutor
        /// and copied into the events dialog.
        /// </summary>
        private List<int> _usedJobIdsEvents = new List<int>();

        /// <summary>
        /// Entry job ids kept apart so that RefreshAll can add them back after it clears
        /// _usedJobIds.
        /// </summary>
        private List<int> _entryJobIds = new List<int>();

        /// <summary>
        /// Executor ids left out of both the output list and the events list; null or empty means
        /// nothing is left out.
        /// </summary>
        private List<int> _usedThreadIds;

        /// <summary>
        /// Executor ids left out of the entry list; it is null when the one-argument constructor is
        /// used.
        /// </summary>
        private List<int> _usedEntryExecutorIds;
        /// <summary>
        /// Passed to the output and events services to pick executors by version; it stays at this
        /// default unless the three-argument constructor sets it.
        /// </summary>
        private string _dllVersion = "1.0";

        /// <summary>
        /// Returns the live list, not a copy, so callers see it change on every refresh.
        /// </summary>
        public List<int> UsedJobIds { get { return _usedJobIds; } }
        public List<int> UsedJobIdsEvents { get { return _usedJobIdsEvents; } }
        

        /// <summary>
        /// Builds the control with no excluded executors and the entry group hidden.
        /// </summary>
        public ThreadTORRELIOJobControl()
            : this(null)
        {

        }

        /// <summary>
        /// Loads the output and events lists only; the entry service is never fetched, and the
        /// entry group is hidden by its key.
        /// </summary>
        public ThreadTORRELIOJobControl(List<int> usedThreadIds)
        {
            _usedThreadIds = usedThreadIds;
            _usedEntryExecutorIds = null;
            // Must run before the refreshes, which read the filter boxes and bind the grids
            // created here.
            InitializeComponent();
            this.RefreshAll();
            this.RefreshAllEventsExecutor();
            this.expExecutors.Groups["entryExecutors"].Visible = false;
        }
        /// <summary>
        /// Variant that also loads entry executors and shows their group.
        /// </summary>
        public ThreadTORRELIOJobControl(List<int> usedThreadIds, List<int> usedEntryExecutorIds, string dllVersion)
        {
            _usedThreadIds = usedThreadIds;
            _usedEntryExecutorIds = usedEntryExecutorIds;
            InitializeComponent();
            // Set before RefreshAll because RefreshAll passes it to the service query.
            this._dllVersion = dllVersion;
            this.RefreshAll();
            // Runs after RefreshAll, so on this first load the entry job ids reach _usedJobIds
            // only through the direct Add in this method, as _entryJobIds was still empty when
            // RefreshAll copied it.
            this.RefreshAllEntryExecutors();
            this.RefreshAllEventsExecutor();
            this.expExecutors.Groups["entryExecutors"].Visible = true;
        }

        /// <summary>
        /// Runs after each bind because the bands and columns come from the bound DataSet; Bands[1]
        /// exists only because of the relation added in RefreshAll.
        /// </summary>
        private void LayoutGridThread()
        {
            foreach (UltraGridColumn c in this.threadGrid.DisplayLayout.Bands[0].Columns)
            {
                // Clicks select the whole row and no cell can be edited, in both bands.
                c.CellClickAction = CellClickAction.RowSelect;
                c.CellActivation = Activation.NoEdit;
            }

            this.threadGrid.DisplayLayout.Bands[0].Columns["id"].Header.Caption = "Id";
            this.threadGrid.DisplayLayout.Bands[0].Columns["name"].Header.Caption = "Nome";
            this.threadGrid.DisplayLayout.Bands[0].Columns["priority"].Header.Caption = "Prioridade";
            this.threadGrid.DisplayLayout.Bands[0].Columns["mountlotsbyfile"].Hidden = true;

            // Columns whose key has no case below keep the key itself as caption, such as a key
            // "x" showing "x".
            foreach (UltraGridColumn c in this.threadGrid.DisplayLayout.Bands[1].Columns)
            {
                string caption = c.Key;

                switch (caption)
                {
                    case "id":
                        c.Hidden = true;
                        break;
                    case "jobid":
                        caption = "Id do Job";
                        break;
                    case "jobname":
                        caption = "Nome do Job";
                        c.Width = 210;
                        break;
                    case "lotsize":
                        caption = "Qtde Notas Lote";
                        break;
                    case "filesize":
                        caption = "Tamanho do Arquivo (bytes)";
                        break;
                    case "sequentialcontrol":
                        caption = "Controle de Sequência";
                        // Hidden at run time even though the designer layout shows it with a
                        // caption.
                        c.Hidden = true;
                        break;
                    case "type":
                        caption = "Tipo";
                        break;
                };

                c.Header.Caption = caption;
                c.CellClickAction = CellClickAction.RowSelect;
                c.CellActivation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Same scheme as LayoutGridThread for the entry grid, whose child band has only id, jobid,
        /// jobname and type.
        /// </summary>
        private void LayoutGridEntry()
        {
            foreach (UltraGridColumn c in this.executorsGrid.DisplayLayout.Bands[0].Columns)
            {
                c.CellClickAction = CellClickAction.RowSelect;
                c.CellActivation = Activation.NoEdit;
            }

            foreach (UltraGridColumn c in this.executorsGrid.DisplayLayout.Bands[1].Columns)
            {
                string caption = c.Key;

                switch (caption)
                {
                    case "id":
                        c.Hidden = true;
                        break;
                    case "jobid":
                        caption = "Id do Job";
                        break;
                    case "jobname":
                        caption = "Nome do Job";
                        c.Width = 210;
                        break;
                    case "type":
                        caption = "Tipo";
                        break;
                };

                c.Header.Caption = caption;
                c.CellClickAction = CellClickAction.RowSelect;
                c.CellActivation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Same scheme for the events grid; its child band has lotsize and filesize but no
        /// sequentialcontrol.
        /// </summary>
        private void LayoutGridEvents()
        {
            foreach (UltraGridColumn c in this.eventExecutorsGrid.DisplayLayout.Bands[0].Columns)
            {
                c.CellClickAction = CellClickAction.RowSelect;
                c.CellActivation = Activation.NoEdit;
            }

            foreach (UltraGridColumn c in this.eventExecutorsGrid.DisplayLayout.Bands[1].Columns)
            {
                string caption = c.Key;

                switch (caption)
                {
                    case "id":
                        c.Hidden = true;
                        break;
                    case "jobid":
                        caption = "Id do Job";
                        break;
                    case "jobname":
                        caption = "Nome do Job";
                        c.Width = 210;
                        break;
                    case "lotsize":
                        caption = "Qtde eventos lote";
                        break;
                    case "filesize":
                        // This run-time caption replaces the "(bytes)" caption set in the designer
                        // layout.
                        caption = "Tamanho do arquivo (KB)";
                        break;
                    case "type":
                        caption = "Tipo";
                        break;
                };

                c.Header.Caption = caption;
                c.CellClickAction = CellClickAction.RowSelect;
                c.CellActivation = Activation.NoEdit;
            }
        }


        /// <summary>
        /// Rebuilds the output grid from the service, applies the exclusion list and the name
        /// filter, and recomputes _usedJobIds.
        /// </summary>
        internal void RefreshAll()
        {
            // The list is emptied here and refilled with the entry job ids kept in _entryJobIds;
            // RefreshAllEntryExecutors adds to the same list without clearing it.
            this._usedJobIds.Clear();
            this._usedJobIds.AddRange(this._entryJobIds);

            // Lazy fetch, so the factory is queried once per control instance.
            if (this._service == null)
            {
                this._service = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceApplication.ThreadTORRELIOJob);
            }

            DataSet dss = this._service.FindAllThreadTORRELIOJobs(this._dllVersion);
            // The schema is changed before Clone so that the display copy has the same columns in
            // the same order, which lets the ItemArray copy below line up.
            dss.Tables[0].Columns.Add("Total de jobs", typeof(int));
            dss.Tables[0].Columns.Remove("VERSIONDLL");
            // Clone copies only the schema, so ds starts empty and receives only rows that pass
            // the filter.
            DataSet ds = dss.Clone();
            DataTable dtJobs = ds.Tables.Add("jobs");
            // The child id column takes the parent id type so the relation can join them.
            dtJobs.Columns.Add("id", ds.Tables[0].Columns["id"].DataType);
            dtJobs.Columns.Add("jobid", typeof(long));
            dtJobs.Columns.Add("jobname", typeof(string));
            dtJobs.Columns.Add("lotsize", typeof(int));
            dtJobs.Columns.Add("filesize", typeof(int));
            dtJobs.Columns.Add("sequentialcontrol", typeof(bool));
            dtJobs.Columns.Add("type", typeof(string));
            // With createConstraints false, no unique or foreign key constraint is added; the grid
            // uses the relation only to nest jobs under their executor.
            DataRelation relationJob1 = new DataRelation("threadjobrelation", ds.Tables[0].Columns["id"], dtJobs.Columns["id"], false);
            ds.Relations.Add(relationJob1);

            // Builds a DataTable.Select expression; for used ids {3, 7} the loop gives "3,7," and
            // dropping the last comma yields "ID in (3,7)".
            if (_usedThreadIds != null && _usedThreadIds.Count > 0)
            {
                string idsToRemove = "";
                foreach (var threadId in _usedThreadIds)
                {
                    idsToRemove += threadId + ",";
                }
                idsToRemove = idsToRemove.Remove(idsToRemove.Length - 1);

                // Rows are removed from the source set dss, so excluded executors never reach the
                // grid and their jobs are not counted as used.
                DataRow[] idsToExclude = dss.Tables[0].Select("ID in (" + idsToRemove + ")");
                foreach (DataRow id in idsToExclude)
                {
                    dss.Tables[0].Rows.Remove(id);
                }
            }


            // One FindTORRELIOJobsFromThread call is made per executor row, so a reload costs one
            // service round trip per executor.
            foreach (DataRow dr in dss.Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["id"]);
                bool showRow = true;
                string name = dr["name"].ToString();
                // Case-insensitive substring match on the name; an empty filter shows every row,
                // and a filter "ab" keeps "LabX" but drops "Test".
                if (!string.IsNullOrEmpty(this.txtFilterRegistersOut.Text) && !name.ToLower().Contains(this.txtFilterRegistersOut.Text.ToLower()))
                {
                    showRow = false;
                }
                // Queried even for filtered-out rows, because their job ids must still go into
                // _usedJobIds.
                DataSet dsJobs = this._service.FindTORRELIOJobsFromThread(id);
                if (showRow)
                {
                    DataRow row = ds.Tables[0].NewRow();
                    // Valid only because dss and ds share the same column order after the Clone.
                    row.ItemArray = dr.ItemArray;
                    row["Total de jobs"] = dsJobs.Tables[0].Rows.Count;
                    ds.Tables[0].Rows.Add(row);
                }
                // The child id written below is the executor id, which ties each job row to its
                // parent through the relation.
                foreach (DataRow dr2 in dsJobs.Tables[0].Rows)
                {
                    int jobid = Convert.ToInt32(dr2["id"]);
                    if (showRow)
                    {
                        string jobname = Convert.ToString(dr2["jobname"]);
                        int lotsize = Convert.ToInt32(dr2["lotsize"]);
                        int filesize = Convert.ToInt32(dr2["filesize"]);
                        bool sequentialcontrol = Convert.ToBoolean(dr2["sequentialcontrol"]);
                        int kind = Convert.ToInt32(dr2["kind"]);
                        String jobType = String.Empty;
                        // Kinds 0 to 5 and 7 have labels; any other value, 6 for example, leaves
                        // the Tipo cell empty.
                        switch (kind)
                        {
                            case 0:
                                jobType = "Forms";
                                break;
                            case 1:
                                jobType = "NFe";
                                break;
                            case 2:
                                jobType = "DPS";
                                break;
                            case 3:
                                jobType = "FPS";
                                break;
                            case 4:
                                jobType = "CTe";
                                break;
                            case 5:
                                jobType = "Filter";
                                break;
                            case 7:
                                jobType = "MDFe";
                                break;
                        };

                        dtJobs.Rows.Add(id, jobid, jobname, lotsize, filesize, sequentialcontrol, jobType);
                    }
                    // Added whether or not the row is shown, so the name filter never changes
                    // which jobs count as used.
                    this._usedJobIds.Add(jobid);
                }

            }

            // Binding happens after all rows are built; LayoutGridThread must follow it because
            // its columns exist only after DataBind.
            this.threadGrid.DataSource = ds;
            this.threadGrid.DataBind();
            Utility.SetGlobalGridProperties(threadGrid);
            this.LayoutGridThread();

        }

        /// <summary>
        /// Loads entry executors and their jobs into the entry grid; there is no name filter here,
        /// and rows are added straight to the service DataSet.
        /// </summary>
        internal void RefreshAllEntryExecutors()
        {
            if (this._entryService == null)
            {
                this._entryService = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceApplication.EntryExecutor);
            }

            DataSet ds = this._entryService.FindAllEntryExecutors();
            // The jobs table is added to the set returned by the service rather than to a clone of
            // it.
            DataTable dtJobs = ds.Tables.Add("jobs");
            dtJobs.Columns.Add("id", ds.Tables[0].Columns["id"].DataType);
            dtJobs.Columns.Add("jobid", typeof(long));
            dtJobs.Columns.Add("jobname", typeof(string));
            dtJobs.Columns.Add("type", typeof(string));

            DataRelation relationJob1 = new DataRelation("threadjobrelation", ds.Tables[0].Columns["id"], dtJobs.Columns["id"], false);
            ds.Relations.Add(relationJob1);

            // Same "ID in (a,b)" exclusion as in RefreshAll, but driven by _usedEntryExecutorIds.
            if (_usedEntryExecutorIds != null && _usedEntryExecutorIds.Count > 0)
            {
                string idsToRemove = "";
                foreach (var threadId in _usedEntryExecutorIds)
                {
                    idsToRemove += threadId + ",";
                }
                idsToRemove = idsToRemove.Remove(idsToRemove.Length - 1);

                DataRow[] idsToExclude = ds.Tables[0].Select("ID in (" + idsToRemove + ")");
                foreach (DataRow id in idsToExclude)
                {
                    ds.Tables[0].Rows.Remove(id);
                }
            }

            // Every entry job row gets the fixed type "Entry"; kind is not read here.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["id"]);
                DataSet dsJobs = this._entryService.FindTORRELIOJobsFromExecutor(id);

                foreach (DataRow dr2 in dsJobs.Tables[0].Rows)
                {
                    int jobid = Convert.ToInt32(dr2["id"]);
                    string jobname = Convert.ToString(dr2["jobname"]);
                    string jobType = "Entry";

                    dtJobs.Rows.Add(id, jobid, jobname, jobType);
                    // Also added directly so _usedJobIds already holds entry jobs even when
                    // RefreshAll ran earlier with an empty _entryJobIds.
                    this._usedJobIds.Add(jobid);
                    // Neither list is cleared in this method, so each call appends to them.
                    this._entryJobIds.Add(jobid);

                }

            }

            this.executorsGrid.DataSource = ds;
            this.executorsGrid.DataBind();
            Utility.SetGlobalGridProperties(executorsGrid);
            this.LayoutGridEntry();

        }

        /// <summary>
        /// Rebuilds the events grid the same way RefreshAll rebuilds the output grid, with its own
        /// filter box and used-job list.
        /// </summary>
        internal void RefreshAllEventsExecutor()
        {
            // Cleared first, so after the loop the list holds the jobs of every non-excluded
            // events executor and nothing from earlier loads.
            this._usedJobIdsEvents.Clear();

            if (this._eventsService == null)
            {
                this._eventsService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceApplication.EventsExecutor);
            }

            DataSet dss = this._eventsService.FindAllEventsExecutors(this._dllVersion);
            dss.Tables[0].Columns.Add("Total de jobs", typeof(int));
            // As in RefreshAll, the schema change comes before Clone so the row copy below matches
            // column by column.
            dss.Tables[0].Columns.Remove("VERSIONDLL");
            DataSet ds = dss.Clone();
            DataTable dtJobs = ds.Tables.Add("jobs");
            dtJobs.Columns.Add("id", ds.Tables[0].Columns["id"].DataType);
            dtJobs.Columns.Add("jobid", typeof(long));
            dtJobs.Columns.Add("jobname", typeof(string));
            dtJobs.Columns.Add("lotsize", typeof(int));
            dtJobs.Columns.Add("filesize", typeof(int));
            dtJobs.Columns.Add("type", typeof(string));
            DataRelation relationJob1 = new DataRelation("eventsrelation", ds.Tables[0].Columns["id"], dtJobs.Columns["id"], false);
            ds.Relations.Add(relationJob1);

            // Uses _usedThreadIds, the same exclusion list as the output grid, as "ID in (a,b)".
            if (_usedThreadIds != null && _usedThreadIds.Count > 0)
            {
                string idsToRemove = "";
                foreach (var threadId in _usedThreadIds)
                {
                    idsToRemove += threadId + ",";
                }
                idsToRemove = idsToRemove.Remove(idsToRemove.Length - 1);

                DataRow[] idsToExclude = dss.Tables[0].Select("ID in (" + idsToRemove + ")");
                foreach (DataRow id in idsToExclude)
                {
                    dss.Tables[0].Rows.Remove(id);
                }
            }


            foreach (DataRow dr in dss.Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["id"]);
                bool showRow = true;
                string name = dr["name"].ToString();
                // Case-insensitive substring match against the events filter box; an empty box
                // shows every executor.
                if (!string.IsNullOrEmpty(this.txtFilterRegistersEvents.Text) && !name.ToLower().Contains(this.txtFilterRegistersEvents.Text.ToLower()))
                {
                    showRow = false;
                }
                // Fetched even for hidden executors so their job ids still land in
                // _usedJobIdsEvents.
                DataSet dsJobs = this._eventsService.FindTORRELIOJobsFromEventsExecutor(id);
                if (showRow)
                {
                    DataRow row = ds.Tables[0].NewRow();
                    row.ItemArray = dr.ItemArray;
                    row["Total de jobs"] = dsJobs.Tables[0].Rows.Count;
                    ds.Tables[0].Rows.Add(row);
                }
                foreach (DataRow dr2 in dsJobs.Tables[0].Rows)
                {
                    int jobid = Convert.ToInt32(dr2["id"]);
                    if (showRow)
                    {
                        string jobname = Convert.ToString(dr2["jobname"]);
                        int lotsize = Convert.ToInt32(dr2["lotsize"]);
                        int filesize = Convert.ToInt32(dr2["filesize"]);
                        int kind = Convert.ToInt32(dr2["kind"]);
                        String jobType = String.Empty;
                        // Only kinds 1, 4 and 7 get labels here; other kinds leave Tipo empty.
                        switch (kind)
                        {
                            case 1:
                                jobType = "NFe";
                                break;
                            case 4:
                                jobType = "CTe";
                                break;
                            case 7:
                                jobType = "MDFe";
                                break;
                        };

                        dtJobs.Rows.Add(id, jobid, jobname, lotsize, filesize, jobType);
                    }
                    this._usedJobIdsEvents.Add(jobid);
                }

            }

            this.eventExecutorsGrid.DataSource = ds;
            this.eventExecutorsGrid.DataBind();
            Utility.SetGlobalGridProperties(eventExecutorsGrid);
            this.LayoutGridEvents();
        }
        
        /// <summary>
        /// Returns the executor behind the current selection, checking the output, entry and events
        /// grids in that fixed order so that the first grid with a selected row wins.
        /// </summary>
        internal ThreadTORRELIOJobVO SelectedThread()
        {
            if (this.threadGrid.Selected.Rows.Count > 0)
            {

                UltraGridRow r = this.threadGrid.Selected.Rows[0];
                // A selected job row is mapped to its parent executor row, so picking a job or its
                // executor gives the same result.
                if (r.ParentRow != null)
                {
                    r = r.ParentRow;
                }
                // Guards rows that have no cells, where the id would not be readable; null is
                // returned as if nothing was selected.
                if (r.Cells == null)
                {
                    return null;
                }
                int id = Convert.ToInt32(r.Cells["id"].Value);

                // Reloads the executor from the service by id instead of building it from the grid
                // cells.
                return this._service.FindThreadTORRELIOJobById(id);

            }
            else if (this.executorsGrid.Selected.Rows.Count > 0)
            {

                UltraGridRow r = this.executorsGrid.Selected.Rows[0];
                if (r.ParentRow != null)
                {
                    r = r.ParentRow;
                }
                if (r.Cells == null)
                {
                    return null;
                }
                int id = Convert.ToInt32(r.Cells["id"].Value);

                return (this._entryService).FindExecutorById(id);

            }
            else if (this.eventExecutorsGrid.Selected.Rows.Count > 0)
            {

                UltraGridRow r = this.eventExecutorsGrid.Selected.Rows[0];
                if (r.ParentRow != null)
                {
                    r = r.ParentRow;
                }
                if (r.Cells == null)
                {
                    return null;
                }
                int id = Convert.ToInt32(r.Cells["id"].Value);

                return (this._eventsService).FindEventsExecutorById(id);
            }



            return null;
        }

        /// <summary>
        /// Attaches one handler to all three grids, so the handler must work out which grid raised
        /// the event itself.
        /// </summary>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.threadGrid.AfterSelectChange += handler;
            this.executorsGrid.AfterSelectChange += handler;
            this.eventExecutorsGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// These handlers run along with the double-click handlers attached in the designer.
        /// </summary>
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.threadGrid.MouseDoubleClick += handler;
            this.executorsGrid.MouseDoubleClick += handler;
            this.eventExecutorsGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Writes the edited name and priority back into the group of the first selected row; there must be a
        /// selected row, since Rows[0] is read with no check.
        /// </summary>
        internal void Select(ThreadTORRELIOJobVO thr)
        {
            this.threadGrid.BeginUpdate();
            try
            {
                UltraGridRow r = this.threadGrid.Selected.Rows[0];
                if (r.ParentRow != null)
                {
                    r = r.ParentRow;
                }
                r.Cells["name"].Value = thr.name;
                r.Cells["PRIORITY"].Value = thr.jobPriority;
            }
            finally
            {
                this.threadGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the first selected row from the bound DataSet only; no service is called here,
        /// and a selected row is required since Rows[0] is read with no check.
        /// </summary>
        internal void Delete()
        {
            this.threadGrid.BeginUpdate();
            try
            {
                UltraGridRow row = this.threadGrid.Selected.Rows[0];

                // The neighbour is taken before deleting, since the row cannot be asked for
                // siblings afterwards; the next row is preferred and the previous one is used at
                // the end of the list.
                UltraGridRow row2 = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);

                // false asks for no confirmation prompt before the row is deleted.
                row.Delete(false);

                if (row2 != null)
                {
                    this.threadGrid.ActiveRow = row2;
                    this.threadGrid.ActiveRow.Selected = true;
                }

            }
            finally
            {
                this.threadGrid.EndUpdate();
            }

        }

        /// <summary>
        /// The designer attaches this handler to both threadGrid and executorsGrid; it opens the
        /// output dialog for whatever SelectedThread returns.
        /// </summary>
        private void threadGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Does nothing unless the control is hosted in MainForm.
            if (this.ParentForm is MainForm)
            {
                ThreadTORRELIOJobVO thr = this.SelectedThread();

                if (thr != null)
                {
                    ThreadTORRELIOJobDialog dialog = new ThreadTORRELIOJobDialog();
                    thr.TorrelioJobs = this._service.GetThreadTORRELIOJobList(thr.id);
                    dialog.ThreadTORRELIOJob = thr;
                    // A copy is passed so that nothing the dialog does to the list changes this
                    // control's list.
                    dialog.UsedJobIds = new List<int>(_usedJobIds);

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this._service.UpdateThreadTORRELIOJob(dialog.ThreadTORRELIOJob);
                        // Writes the new name and priority into the selected row, after which
                        // RefreshAll rebuilds the whole grid from the service anyway.
                        this.Select(thr);
                        this.RefreshAll();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing every selection means SelectedThread, which checks the grids in a fixed order,
        /// reads only the grid chosen after the switch.
        /// </summary>
        private void expExecutors_ActiveGroupChanged(object sender, GroupEventArgs e)
        {
            this.threadGrid.Selected.Rows.Clear();
            this.executorsGrid.Selected.Rows.Clear();
            this.eventExecutorsGrid.Selected.Rows.Clear();
        }

        /// <summary>
        /// Each change of the text reloads the whole output list, with one service call per
        /// executor.
        /// </summary>
        private void txtFilterRegistersOut_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshAll();
        }

        /// <summary>
        /// Each change of the text reloads the whole events list.
        /// </summary>
        private void txtFilterRegistersEvents_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshAllEventsExecutor();
        }

        /// <summary>
        /// Reads the designer-set Tag of the active group, "0", "1" or "2", and casts the parsed
        /// number to ExecutorType; for example the events group gives (ExecutorType)2.
        /// </summary>
        internal ExecutorType ExecutorTypeSelected()
        {
            return (ExecutorType)int.Parse(this.expExecutors.SelectedGroup.Tag.ToString());
        }

        /// <summary>
        /// Opens the events dialog for the selected events executor and, on OK, saves it and
        /// reloads only the events grid.
        /// </summary>
        private void eventExecutorsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
            {
                ThreadTORRELIOJobVO thr = this.SelectedThread();

                if (thr != null)
                {
                    EventsExecutorDialog dialog = new EventsExecutorDialog();
                    thr.TorrelioJobs = this._eventsService.GetEventsExecutorJobList(thr.id);
                    // The explicit cast succeeds only when the object returned by
                    // FindEventsExecutorById really is an EventsExecutorVO.
                    dialog.Executor = (EventsExecutorVO)thr;
                    // A copy of the events used-job list is passed, kept apart from the output
                    // list.
                    dialog.UsedJobIds = new List<int>(_usedJobIdsEvents);

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this._eventsService.UpdateEventsExecutor(dialog.Executor);
                        this.RefreshAllEventsExecutor();
                    }
                }
            }
        }



    }
}

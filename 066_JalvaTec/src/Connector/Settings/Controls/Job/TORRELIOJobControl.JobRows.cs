/*
 * Keeps one DataSet per job type bound to an Infragistics grid, and works on the grid of the tab
 * picked in the explorer bar. CreateDataSet builds a "jobs" table whose column order depends on
 * the job type. The refresh and add methods fill rows by position in that order, so a column
 * change there must be matched in every row array. Selection methods read the "id" cell of each
 * selected row and load the full job object from the service, choosing the grid and the lookup by
 * the tab that JobSelected parses. The add, remove and Select methods keep the bound tables in
 * step after a job is created, deleted or edited, and the two Add...Event methods attach one
 * handler to every grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.Core.ExceptionMensage;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using System.Data;
using JalvaTec.Connector.Settings.Util;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Summary description for TORRELIOJobControl.
    /// </summary>
    public partial class TORRELIOJobControl : UserControl {

        /// <summary>
        /// Reloads the MDFe grid from service.FindAllMDFeJobs, keeping only jobs whose id is not in
        /// _usedJobIds and whose name contains filterName, ignoring case. A null or empty
        /// filterName keeps every job not in _usedJobIds, and a null _usedJobIds excludes nothing.
        /// For example, the filter "LOTE" keeps a job named "Lote MDFe 01" because both sides are
        /// lower-cased before Contains runs.
        /// </summary>
        public void RefreshAllMDFeJobs(string filterName) {
            // The DataSet is built only on the first call and reused after that, so later
            // refreshes clear and refill the same table the grid is already bound to.
            if (mdfeJobDataset == null) {
                mdfeJobDataset = CreateDataSet(TorrelioJobEnum.MDFe);
            }
            DataTable table = mdfeJobDataset.Tables[0];
            // Clearing first means each call replaces the rows rather than appending to the
            // previous result.
            table.Clear();
            foreach (DataRow row in service.FindAllMDFeJobs().Tables[0].Rows) {
                var jobId = Convert.ToInt32(row["ID"]);
                // Ids in _usedJobIds are left out, so a job already taken does not show up as
                // available here.
                if (_usedJobIds == null || !_usedJobIds.Contains(jobId)) {
                    var jobName = (string)row["NAME"];
                    if (String.IsNullOrEmpty(filterName) || 
                        jobName.ToLower().Contains(filterName.ToLower())) {
                        // Each Convert call throws if its column holds DBNull; only EXECUTORNAME
                        // and INSTANCENAME are checked for null.
                        var lotSize = Convert.ToInt16(row["LOTSIZE"]);
                        var fileSize = Convert.ToInt32(row["FILESIZE"]);
                        var sequentialControl = Convert.ToInt16(row["SEQUENTIALCONTROL"]);
                        // A null executor or instance is shown as an empty string instead of
                        // DBNull.
                        var executor = row.IsNull("EXECUTORNAME") ? string.Empty : (string)row["EXECUTORNAME"];
                        var instance = row.IsNull("INSTANCENAME") ? string.Empty : Convert.ToString(row["INSTANCENAME"]);

                        // Values are added by position and must follow the MDFe column order from
                        // CreateDataSet: id, name, lotsize, filesize, sequentialcontrol, executor,
                        // instance. A stored SEQUENTIALCONTROL of 1 becomes true and any other
                        // number becomes false.
                        table.Rows.Add(jobId,
                                       jobName,
                                       lotSize,
                                       fileSize,
                                       sequentialControl == 1,
                                       executor,
                                       instance);
                    }
                }
            }
            // Setting DataSource and then calling DataBind rebinds the grid to the refilled table,
            // and the shared grid settings are applied after binding so they act on the new
            // layout.
            mdfeJobGrid.DataSource = mdfeJobDataset;
            mdfeJobGrid.DataBind();
            Utility.SetGlobalGridProperties(mdfeJobGrid);
        }

        /// <summary>
        /// Returns true when the registry key Software\JalvaTec\eForms\Entry exists under
        /// HKEY_LOCAL_MACHINE. No value inside the key is read; only its presence counts.
        /// </summary>
        private Boolean ConfigTorrelioEntryJobGroup() {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\JalvaTec\eForms\Entry");
            return key != null;
        }

        /// <summary>
        /// Builds a DataSet holding one table named "jobs". The Add and Remove methods look that
        /// table up by this name, while RefreshAllMDFeJobs takes Tables[0]. Its columns always
        /// start with id and name and end with executor and instance.
        /// </summary>
        private DataSet CreateDataSet(TorrelioJobEnum jobType) {
            DataSet dataSet = new DataSet();

            DataTable jobTable = dataSet.Tables.Add("jobs");
            DataColumn jobColumnId = Utility.CreateColumn("id", "System.Int32");
            DataColumn jobColumnName = Utility.CreateColumn("name", "System.String");
            DataColumn jobColumnLotSize = Utility.CreateColumn("lotsize", "System.Int32");
            DataColumn jobColumnSequentialControl = Utility.CreateColumn("sequentialcontrol", "System.Boolean");
            DataColumn jobColumnFileSize = Utility.CreateColumn("filesize", "System.Int32");
            DataColumn jobColumnExecutorName = Utility.CreateColumn("executor", "System.String");
            DataColumn jobColumnInstanceName = Utility.CreateColumn("instance", "System.String");

            jobTable.Columns.Add(jobColumnId);
            jobTable.Columns.Add(jobColumnName);

            // The job type decides the middle columns. Nfe, Cte and MDFe get lotsize, filesize and
            // sequentialcontrol, giving 7 columns. Forms gets filesize and sequentialcontrol,
            // giving 6 columns. Every other type adds nothing, leaving the 4 columns id, name,
            // executor and instance.
            switch (jobType) {
                case TorrelioJobEnum.Nfe:
                    jobTable.Columns.Add(jobColumnLotSize);
                    jobTable.Columns.Add(jobColumnFileSize);
                    jobTable.Columns.Add(jobColumnSequentialControl);
                    break;
                case TorrelioJobEnum.Cte:
                    jobTable.Columns.Add(jobColumnLotSize);
                    jobTable.Columns.Add(jobColumnFileSize);
                    jobTable.Columns.Add(jobColumnSequentialControl);
                    break;
                case TorrelioJobEnum.MDFe:
                    jobTable.Columns.Add(jobColumnLotSize);
                    jobTable.Columns.Add(jobColumnFileSize);
                    jobTable.Columns.Add(jobColumnSequentialControl);
                    break;
                case TorrelioJobEnum.Forms:
                    jobTable.Columns.Add(jobColumnFileSize);
                    jobTable.Columns.Add(jobColumnSequentialControl);
                    break;
            }
            // These two are added after the switch so they sit last for every job type. Rows built
            // from shorter arrays leave them as DBNull.
            jobTable.Columns.Add(jobColumnExecutorName);
            jobTable.Columns.Add(jobColumnInstanceName);

            return dataSet;
        }
        /// <summary>
        /// Returns only the first job from the active tab's selection, or null when no data row is
        /// selected. It also returns null when the tab's enum value matches no case.
        /// </summary>
        internal TorrelioJobVO SelectedJob() {
            List<TorrelioJobVO> selectedJobs = null;
            TorrelioJobEnum jobTab = JobSelected();
            switch (jobTab) {
                case TorrelioJobEnum.Nfe:
                    selectedJobs = SelectNfeJobs();
                    break;
                case TorrelioJobEnum.Cte:
                    selectedJobs = SelectCteJobs();
                    break;
                case TorrelioJobEnum.MDFe:
                    selectedJobs = SelectMDFeJobs();
                    break;
                case TorrelioJobEnum.Forms:
                    selectedJobs = SelectFormsJobs();
                    break;
                case TorrelioJobEnum.DPS:
                    selectedJobs = SelectDPSJobs();
                    break;
                case TorrelioJobEnum.FPS:
                    selectedJobs = SelectFPSJobs();
                    break;
                case TorrelioJobEnum.Filter:
                    selectedJobs = SelectFilterJobs();
                    break;
                case TorrelioJobEnum.EntryNfe:
                    selectedJobs = SelectEntryNFeJobs();
                    break;
                case TorrelioJobEnum.EntryCte:
                    selectedJobs = SelectEntryCTeJobs();
                    break;
                case TorrelioJobEnum.EntryCteOS:
                    selectedJobs = SelectEntryCTeOSJobs();
                    break;
                case TorrelioJobEnum.EntryMdfe:
                    selectedJobs = SelectEntryMDFeJobs();
                    break;
            }
            // Both an empty list and a null from an unmatched tab end up here and give null
            // instead of an index error.
            if (selectedJobs == null || selectedJobs.Count <= 0) {
                return null;
            }
            return selectedJobs[0];
        }
        /// <summary>
        /// Returns every selected job on the active tab. A tab value with no matching case gives an
        /// empty list rather than null, so callers can loop over the result without a null check.
        /// </summary>
        internal List<TorrelioJobVO> SelectedJobs() {
            TorrelioJobEnum jobTab = JobSelected();
            switch (jobTab) {
                case TorrelioJobEnum.Nfe:
                    return SelectNfeJobs();
                case TorrelioJobEnum.Cte:
                    return SelectCteJobs();
                case TorrelioJobEnum.MDFe:
                    return SelectMDFeJobs();
                case TorrelioJobEnum.Forms:
                    return SelectFormsJobs();
                case TorrelioJobEnum.DPS:
                    return SelectDPSJobs();
                case TorrelioJobEnum.FPS:
                    return SelectFPSJobs();
                case TorrelioJobEnum.Filter:
                    return SelectFilterJobs();
                case TorrelioJobEnum.EntryNfe:
                    return SelectEntryNFeJobs();
                case TorrelioJobEnum.EntryCte:
                    return SelectEntryCTeJobs();
                case TorrelioJobEnum.EntryCteOS:
                    return SelectEntryCTeOSJobs();
                case TorrelioJobEnum.EntryMdfe:
                    return SelectEntryMDFeJobs();
            }
            return new List<TorrelioJobVO>();
        }
        /// <summary>
        /// Turns the selected NFe grid rows into job objects through one service lookup per row, so
        /// selecting many rows means many service calls. The other Select...Jobs methods repeat
        /// this pattern for their own grid.
        /// </summary>
        private List<TorrelioJobVO> SelectNfeJobs() {
            var rows = Utility.RowsSelecteds(nfeJobGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                // Group-by header rows can be part of the selection but have no "id" cell, so they
                // are skipped before the cast to UltraGridRow.
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                // The "id" cell holds the id column that CreateDataSet adds first for every job
                // type.
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectCteJobs() {
            var rows = Utility.RowsSelecteds(cteJobGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectMDFeJobs() {
            var rows = Utility.RowsSelecteds(mdfeJobGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectFormsJobs() {
            var rows = Utility.RowsSelecteds(formsJobGrid);
            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectDPSJobs() {
            var rows = Utility.RowsSelecteds(dpsJobGrid);
            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectFilterJobs() {
            var rows = Utility.RowsSelecteds(filterJobGrid);
            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectFPSJobs() {
            var rows = Utility.RowsSelecteds(fpsJobGrid);
            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioJobByCode(id));
            }
            return jobs;
        }
        /// <summary>
        /// The entry tabs use FindTorrelioEntryJobByCode instead of FindTorrelioJobByCode, so their
        /// ids are looked up through the entry service method.
        /// </summary>
        private List<TorrelioJobVO> SelectEntryNFeJobs() {
            var rows = Utility.RowsSelecteds(entryNfeGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioEntryJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectEntryCTeJobs() {
            var rows = Utility.RowsSelecteds(entryCteGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioEntryJobByCode(id));
            }
            return jobs;
        }
        private List<TorrelioJobVO> SelectEntryCTeOSJobs() {
            var rows = Utility.RowsSelecteds(entryCteOSGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioEntryJobByCode(id));
            }
            return jobs;
        }
        /// <summary>
        /// Unlike the other entry tabs, entry MDFe ids go through their own
        /// FindTorrelioEntryMDFeJobByCode lookup.
        /// </summary>
        private List<TorrelioJobVO> SelectEntryMDFeJobs() {
            var rows = Utility.RowsSelecteds(entryMdfeGrid);

            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();
            foreach (object selectedRow in rows) {
                if (selectedRow is UltraGridGroupByRow) {
                    continue;
                }
                int id = Convert.ToInt32(((UltraGridRow)selectedRow).Cells["id"].Value);
                jobs.Add(service.FindTorrelioEntryMDFeJobByCode(id));
            }
            return jobs;
        }
        
        /// <summary>
        /// The selected explorer bar group's Tag must hold the integer value of a TorrelioJobEnum
        /// as text. Any other text makes int.Parse throw.
        /// </summary>
        internal TorrelioJobEnum JobSelected() {
            return (TorrelioJobEnum)int.Parse(expTORRELIOJob.SelectedGroup.Tag.ToString());
        }

        /// <summary>
        /// Appends a new job to the NFe table and rebinds the grid so the row shows at once. The
        /// five values fill id, name, lotsize, filesize and sequentialcontrol by position; executor
        /// and instance stay DBNull. A sequentialControl of 1 is stored as true.
        /// </summary>
        internal void AddNfeJob(TorrelioNfeJobVO job) {
            object[] row = { job.id, job.jobName, job.lotSize, job.FileSize, job.sequentialControl == 1 };
            // DataTable.Rows.Add checks column constraints, so a row with a bad value type throws
            // here before the grid is rebound.
            nfeJobDataset.Tables["jobs"].Rows.Add(row);
            nfeJobGrid.DataBind();
        }

        internal void AddCteJob(TorrelioCteJobVO job) {
            object[] row = { job.id, job.jobName, job.lotSize, job.FileSize, job.sequentialControl == 1 };
            cteJobDataset.Tables["jobs"].Rows.Add(row);
            cteJobGrid.DataBind();
        }

        internal void AddMDFeJob(TorrelioMDFeJobVO job) {
            object[] row = { job.id, job.jobName, job.lotSize, job.FileSize, job.sequentialControl == 1 };
            mdfeJobDataset.Tables["jobs"].Rows.Add(row);
            mdfeJobGrid.DataBind();
        }

        /// <summary>
        /// DPS, Filter, FPS and the entry types fill only id and name, the first two of their four
        /// columns; executor and instance remain DBNull.
        /// </summary>
        internal void AddDPSJob(TorrelioDPSJobVO job) {
            object[] row = { job.id, job.jobName };
            dpsJobDataset.Tables["jobs"].Rows.Add(row);
            dpsJobGrid.DataBind();
        }

        internal void AddFilterJob(TorrelioFilterJobVO job) {
            object[] row = { job.id, job.jobName};
            filterJobDataset.Tables["jobs"].Rows.Add(row);
            filterJobGrid.DataBind();
        }

        internal void AddFPSJob(TorrelioFPSJobVO job) {
            object[] row = { job.id, job.jobName};
            fpsJobDataset.Tables["jobs"].Rows.Add(row);
            fpsJobGrid.DataBind();
        }

        internal void AddFormsJob(TorrelioFormJobVO job) {
            object[] row = { job.id, job.jobName, job.lotSize, job.sequentialControl == 1 };
            formsJobDataset.Tables["jobs"].Rows.Add(row);
            formsJobGrid.DataBind();
        }

        internal void AddEntryNFeJob(TorrelioEntryNFeJobVO job) {
            object[] row = { job.id, job.jobName};
            entryNfeDataset.Tables["jobs"].Rows.Add(row);
            entryNfeGrid.DataBind();
        }

        internal void AddEntryCTeJob(TorrelioEntryCTeJobVO job) {
            object[] row = { job.id, job.jobName };
            entryCteDataset.Tables["jobs"].Rows.Add(row);
            entryCteGrid.DataBind();
        }

        internal void AddEntryCTeOSJob(TorrelioEntryCTeOSJobVO job) {
            object[] row = { job.id, job.jobName };
            entryCteOSDataset.Tables["jobs"].Rows.Add(row);
            entryCteOSGrid.DataBind();
        }

        internal void AddEntryMDFeJob(TorrelioEntryMDFeJobVO job) {
            object[] row = { job.id, job.jobName };
            entryMdfeJobDataset.Tables["jobs"].Rows.Add(row);
            entryMdfeGrid.DataBind();
        }

        /// <summary>
        /// Deletes the row with the given id from the NFe table and rebinds the grid. The other
        /// Remove methods follow the same steps on their own table.
        /// </summary>
        internal void RemoveNfeJob(int id) {
            DataTable table = nfeJobDataset.Tables["jobs"];
            // A DataView sorted on "id" lets Find search by that key without scanning the rows one
            // by one.
            DataView view = new DataView(table);
            view.Sort = "id";
            // Find returns the row's position in the sorted view, or -1 when no row has this id.
            // For example, with ids 3, 7 and 9 in the table, Find(7) returns 1.
            int row = view.Find(id);
            // The id must be present: a -1 from Find makes view[-1] throw. The removal goes
            // through view[row].Row so the row is deleted from the DataTable itself, not just
            // hidden in the view.
            table.Rows.Remove(view[row].Row);
            nfeJobGrid.DataBind();
        }

        internal void RemoveMDFeJob(int id) {
            DataTable table = mdfeJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
            mdfeJobGrid.DataBind();
        }

        internal void RemoveFormsJob(int id) {
            DataTable table = formsJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
            formsJobGrid.DataBind();
        }
        internal void RemoveDPSJob(int id) {
            DataTable table = dpsJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
            dpsJobGrid.DataBind();
        }

        internal void RemoveFPSJob(int id) {
            DataTable table = fpsJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
            fpsJobGrid.DataBind();
        }

        internal void RemoveFilterJob(int id) {
            DataTable table = filterJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
            filterJobGrid.DataBind();
        }

        internal void RemoveCTeJob(int id) {
            DataTable table = cteJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
        }

        internal void RemoveEntryJob(int id) {
            DataTable table = entryJobDataset.Tables["jobs"];
            DataView view = new DataView(table);
            view.Sort = "id";
            int row = view.Find(id);
            table.Rows.Remove(view[row].Row);
        }

        /// <summary>
        /// Subscribes one handler to the selection change of all eleven job grids, so it can read
        /// the active tab through JobSelected or SelectedJobs. Event subscription in C# is
        /// additive, so calling this twice with the same handler makes it run twice for each
        /// change.
        /// </summary>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler) {
            this.formsJobGrid.AfterSelectChange += handler;
            this.nfeJobGrid.AfterSelectChange += handler;
            this.mdfeJobGrid.AfterSelectChange += handler;
            this.dpsJobGrid.AfterSelectChange += handler;
            this.fpsJobGrid.AfterSelectChange += handler;
            this.cteJobGrid.AfterSelectChange += handler;
            this.filterJobGrid.AfterSelectChange += handler;
            this.entryMdfeGrid.AfterSelectChange += handler;
            this.entryNfeGrid.AfterSelectChange += handler;
            this.entryCteGrid.AfterSelectChange += handler;
            this.entryCteOSGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// Subscribes the same double-click handler to all eleven grids, with the same additive
        /// behaviour as AddSelectionEvent.
        /// </summary>
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler) {
            this.formsJobGrid.MouseDoubleClick += handler;
            this.nfeJobGrid.MouseDoubleClick += handler;
            this.mdfeJobGrid.MouseDoubleClick += handler;
            this.dpsJobGrid.MouseDoubleClick += handler;
            this.fpsJobGrid.MouseDoubleClick += handler;
            this.cteJobGrid.MouseDoubleClick += handler;
            this.filterJobGrid.MouseDoubleClick += handler;
            this.entryMdfeGrid.MouseDoubleClick += handler;
            this.entryNfeGrid.MouseDoubleClick += handler;
            this.entryCteGrid.MouseDoubleClick += handler;
            this.entryCteOSGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Writes the values of an edited job into the currently selected row of the grid that
        /// matches its runtime type, so the grid shows the change without a reload. NFe, CTe and
        /// MDFe jobs update name, lotsize and filesize; every other type updates only name. The
        /// type checks run in order, and the first one that matches picks the grid.
        /// </summary>
        internal void Select(TorrelioJobVO torrelioJob) {
            UltraGrid grid = new UltraGrid();
            grid.BeginUpdate();
            try {
                if(torrelioJob is TorrelioNfeJobVO) {
                    grid = this.nfeJobGrid;

                    // Each branch reads Selected.Rows[0], so the matching grid needs at least one
                    // selected row or the indexer throws. When several rows are selected, only the
                    // first one is updated.
                    UltraGridRow nfeRow = grid.Selected.Rows[0];

                    nfeRow.Cells["name"].Value = torrelioJob.jobName;
                    // The casts are safe because the is check above has already matched this type,
                    // and the cell keys are the lower-case column names set in CreateDataSet.
                    nfeRow.Cells["lotsize"].Value = ((TorrelioNfeJobVO)torrelioJob).lotSize;
                    nfeRow.Cells["filesize"].Value = ((TorrelioNfeJobVO)torrelioJob).FileSize;
                }
                else if(torrelioJob is TorrelioCteJobVO) {
                    grid = this.cteJobGrid;

                    UltraGridRow cteRow = grid.Selected.Rows[0];

                    cteRow.Cells["name"].Value = torrelioJob.jobName;
                    cteRow.Cells["lotsize"].Value = ((TorrelioCteJobVO)torrelioJob).lotSize;
                    cteRow.Cells["filesize"].Value = ((TorrelioCteJobVO)torrelioJob).FileSize;
                }
                else if(torrelioJob is TorrelioMDFeJobVO) {
                    grid = this.mdfeJobGrid;

                    UltraGridRow mdfeRow = grid.Selected.Rows[0];

                    mdfeRow.Cells["name"].Value = torrelioJob.jobName;
                    mdfeRow.Cells["lotsize"].Value = ((TorrelioMDFeJobVO)torrelioJob).lotSize;
                    mdfeRow.Cells["filesize"].Value = ((TorrelioMDFeJobVO)torrelioJob).FileSize;
                }
                else if(torrelioJob is TorrelioFormJobVO) {
                    grid = this.formsJobGrid;

                    UltraGridRow formRow = grid.Selected.Rows[0];

                    formRow.Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioDPSJobVO) {
                    grid = this.dpsJobGrid;
                    grid.Selected.Rows[0].Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioFPSJobVO) {
                    grid = this.fpsJobGrid;

                    UltraGridRow fpsRow = grid.Selected.Rows[0];

                    fpsRow.Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioFilterJobVO) {
                    grid = this.filterJobGrid;

                    UltraGridRow filterRow = grid.Selected.Rows[0];

                    filterRow.Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioEntryNFeJobVO) {
                    grid = this.entryNfeGrid;

                    UltraGridRow filterRow = grid.Selected.Rows[0];

                    filterRow.Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioEntryCTeJobVO) {
                    grid = this.entryCteGrid;

                    UltraGridRow filterRow = grid.Selected.Rows[0];

                    filterRow.Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioEntryCTeOSJobVO) {
                    grid = this.entryCteOSGrid;

                    UltraGridRow filterRow = grid.Selected.Rows[0];

                    filterRow.Cells["name"].Value = torrelioJob.jobName;
                }
                else if(torrelioJob is TorrelioEntryMDFeJobVO) {
                    grid = this.entryMdfeGrid;

                    UltraGridRow filterRow = grid.Selected.Rows[0];

                    filterRow.Cells["name"].Value = torrelioJob.jobName;
                }
            }
            finally {
                grid.EndUpdate();
            }
            // These type checks repeat the ones above, so each field is assigned the grid that its
            // branch worked on. A job of none of the listed types changes no field.
            if(torrelioJob is TorrelioNfeJobVO) {
                this.nfeJobGrid = grid;
            }
            else if(torrelioJob is TorrelioCteJobVO) {
                this.cteJobGrid = grid;
            }
            else if(torrelioJob is TorrelioMDFeJobVO) {
                this.mdfeJobGrid = grid;
            }
            else if(torrelioJob is TorrelioFormJobVO) {
                this.formsJobGrid = grid;
            }
            else if(torrelioJob is TorrelioDPSJobVO) {
                this.dpsJobGrid = grid;
            }
            else if(torrelioJob is TorrelioFPSJobVO) {
                this.fpsJobGrid = grid;
            }
            else if(torrelioJob is TorrelioFilterJobVO) {
                this.filterJobGrid = grid;
            }
            else if(torrelioJob is TorrelioEntryNFeJobVO) {
                this.entryNfeGrid = grid;
            }
            else if(torrelioJob is TorrelioEntryCTeJobVO) {
                this.entryCteGrid = grid;
            }
            else if(torrelioJob is TorrelioEntryCTeOSJobVO) {
                this.entryCteOSGrid = grid;
            }
        }
    }
}

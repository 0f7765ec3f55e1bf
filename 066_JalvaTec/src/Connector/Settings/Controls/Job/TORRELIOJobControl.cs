/*
 * Lists the configured jobs of several document kinds in collapsible explorer-bar groups, with one
 * grid per kind, so a user can view or pick jobs. Each constructor gets the job service, reads
 * whether the entry groups are enabled, and then fills the grids. The parameterless constructor
 * loads and shows every group. The other constructor loads only the kinds in its filter list and
 * can leave out job ids already in use and NFe jobs of another output connection. Every
 * RefreshAll*Jobs method follows one pattern: build its DataSet on first use and keep it, clear
 * its table, copy the service rows that pass the filters, rebind the grid, then apply the shared
 * grid settings. The exclusion list, the output connection id and the entry flag are fields that
 * the refresh methods read, so they must be set before the first refresh runs.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Repositories.LocalHost;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.SchedulerMachine;
using JalvaTec.VO.Business;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


namespace JalvaTec.Connector.Settings.Controls.Job
{

    public partial class TORRELIOJobControl : UserControl
    {

        /// <summary>
        /// There is one DataSet per grid, and each stays null until its refresh method first runs.
        /// Later refreshes clear and refill the same table instead of building a new one, so the
        /// grid keeps binding to the same object.
        /// </summary>
        DataSet nfeJobDataset = null;
        DataSet cteJobDataset = null;
        DataSet mdfeJobDataset = null;
        DataSet formsJobDataset = null;
        DataSet dpsJobDataset = null;
        DataSet fpsJobDataset = null;
        DataSet filterJobDataset = null;
        DataSet entryJobDataset = null;

        /// <summary>
        /// These are the datasets for the four entry groups. Neither RefreshAll overload fills them
        /// unless the entry groups are enabled, so they can stay null for the life of the control.
        /// </summary>
        DataSet entryNfeDataset = null;
        DataSet entryCteDataset = null;
        DataSet entryCteOSDataset = null;
        DataSet entryMdfeJobDataset = null;

        /// <summary>
        /// This is the source of rows for every grid. Both constructors assign it before
        /// RefreshAll, because each refresh method queries it.
        /// </summary>
        ITorrelioJobService service;

        /// <summary>
        /// Holds the result of ConfigTorrelioEntryJobGroup, read once in each constructor. When
        /// false, RefreshAll never fills the entry grids, and the filtered overload hides their
        /// groups.
        /// </summary>
        bool enableEntryGroup;

        /// <summary>
        /// Lists job ids that are left out of every grid. It is null after the parameterless
        /// constructor, which means no job is excluded. Each service row is checked against it with
        /// List.Contains, a linear scan.
        /// </summary>
        List<Int32> _usedJobIds;

        private IContainer components;
        private UltraExplorerBar expTORRELIOJob;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private UltraGrid nfeJobGrid;
        private UltraGrid formsJobGrid;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private UltraGrid dpsJobGrid;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private UltraGrid fpsJobGrid;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private UltraGrid cteJobGrid;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
        private UltraGrid filterJobGrid;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl8;
        private UltraTextEditor txtFilterRegistersNFe;
        private UltraTextEditor txtFilterRegistersCTe;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl9;
        private UltraGrid mdfeJobGrid;
        private UltraTextEditor txtFilterRegistersMDFe;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl10;
        private UltraGrid entryMdfeGrid;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl11;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl12;
        private UltraGrid entryNfeGrid;
        private UltraGrid entryCteGrid;
        private UltraTextEditor txtFilterRegistersEntryNFe;
        private UltraTextEditor txtFilterRegistersEntryCTe;
        private UltraTextEditor txtFilterRegistersEntryMDFe;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl7;
        private UltraTextEditor txtFilterRegistersEntryCTeOS;
        private UltraGrid entryCteOSGrid;

        /// <summary>
        /// Both ids start at -1 and are changed only by the filtered constructor.
        /// </summary>
        private int _senderExecutorId = -1;
        /// <summary>
        /// A value of -1 turns the output connection filter off. Any other value limits the NFe
        /// grid to jobs whose OUTPUTCONN equals it; the other grids ignore it.
        /// </summary>
        private int _outputConnectionId = -1;

        /// <summary>
        /// Shows every job kind with no exclusions. InitializeComponent must run first because
        /// RefreshAll writes to the grids, filter text boxes and explorer groups it creates. The
        /// entry flag must be read before RefreshAll, which checks it.
        /// </summary>
        public TORRELIOJobControl()
        {
            this.InitializeComponent();

            this.service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            this.enableEntryGroup = this.ConfigTorrelioEntryJobGroup();
            
            this.RefreshAll();

            this.RemoveSplitters();
        }

        /// <summary>
        /// Limits each of the eleven grids to a single row scroll region, so no grid can be split
        /// into panes that scroll separately.
        /// </summary>
        private void RemoveSplitters()
        {
            this.nfeJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cteJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.mdfeJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.formsJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.dpsJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.fpsJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.filterJobGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.entryNfeGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.entryCteGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.entryCteOSGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.entryMdfeGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }
        /// <summary>
        /// controle para selecionar os jobs que serão utilizados.
        /// </summary>
        /// <param name="filters"></param>
        public TORRELIOJobControl(List<TorrelioJobEnum> filters, List<Int32> usedJobIds, bool allowMultiRowSelect, int senderExecutorId, int outputConnectionId)
        {
            // The exclusion list and output connection id are stored before RefreshAll(filters)
            // runs, because each refresh reads them while it copies rows into the grids.
            this._usedJobIds = usedJobIds;

            this._senderExecutorId = senderExecutorId;
            this._outputConnectionId = outputConnectionId;

            this.InitializeComponent();

            this.service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            this.enableEntryGroup = this.ConfigTorrelioEntryJobGroup();

            // Only the kinds listed in filters are loaded and made visible. Groups for other kinds
            // keep whatever visibility they already have.
            this.RefreshAll(filters);

            // Extended selection lets the user pick several rows at once in each of the eleven
            // grids. Without the flag, the grids keep their configured row selection type.
            if (allowMultiRowSelect)
            {
                this.nfeJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.cteJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.formsJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.dpsJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.fpsJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.filterJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;

                this.entryNfeGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.entryCteGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.entryCteOSGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.entryMdfeGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                this.mdfeJobGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            }
        }
        #region "public Methods"

        /// <summary>
        /// Shows only the CTe group, filled with version 2.0 jobs, and hides the other six standard
        /// groups. The entry groups are not changed, so they keep their current visibility.
        /// </summary>
        internal void RefreshAllCTe200()
        {
            this.expTORRELIOJob.Groups["nfejob"].Visible = false;
            this.expTORRELIOJob.Groups["ctejob"].Visible = true;
            this.RefreshAllCTe200Jobs(this.txtFilterRegistersCTe.Text);
            this.expTORRELIOJob.Groups["mdfejob"].Visible = false;
            this.expTORRELIOJob.Groups["formsjob"].Visible = false;
            this.expTORRELIOJob.Groups["dpsjob"].Visible = false;
            this.expTORRELIOJob.Groups["fpsjob"].Visible = false;
            this.expTORRELIOJob.Groups["filterjob"].Visible = false;
        }
        /// <summary>
        /// Atualiza os dados da Control
        /// </summary>
        internal void RefreshAll()
        {
            // Each grid with a filter box is refreshed using the box's current text. The Forms,
            // DPS, FPS and Filter grids have no name filter and load every job not excluded.
            this.RefreshAllNFeJobs(this.txtFilterRegistersNFe.Text);
            this.expTORRELIOJob.Groups["nfejob"].Visible = true;
            // The CTe group is filled by RefreshAllCTe200Jobs, which keeps only version 2.0 jobs.
            // RefreshAllCTeJobs shares the same dataset and grid but is not called here.
            this.RefreshAllCTe200Jobs(this.txtFilterRegistersCTe.Text);
            this.expTORRELIOJob.Groups["ctejob"].Visible = true;
            this.RefreshAllMDFeJobs(this.txtFilterRegistersMDFe.Text);
            this.expTORRELIOJob.Groups["mdfejob"].Visible = true;
            this.RefreshAllFormsJobs();
            this.expTORRELIOJob.Groups["formsjob"].Visible = true;
            this.RefreshAllDPSJobs();
            this.expTORRELIOJob.Groups["dpsjob"].Visible = true;
            this.RefreshAllFPSJobs();
            this.expTORRELIOJob.Groups["fpsjob"].Visible = true;
            this.RefreshAllFilterJobs();
            this.expTORRELIOJob.Groups["filterjob"].Visible = true;

            // The entry groups are loaded and shown only when enabled. When they are disabled,
            // this overload leaves their visibility as it is, while the filtered overload hides
            // them.
            if (this.enableEntryGroup)
            {
                this.RefreshAllEntryNFeJobs(this.txtFilterRegistersEntryNFe.Text);
                this.RefreshAllEntryCTeJobs(this.txtFilterRegistersEntryCTe.Text);
                this.RefreshAllEntryCTeOSJobs(this.txtFilterRegistersEntryCTeOS.Text);
                this.RefreshAllEntryMdfeJobs(this.txtFilterRegistersEntryMDFe.Text);

                this.expTORRELIOJob.Groups["entrynfejob"].Visible = true;
                this.expTORRELIOJob.Groups["entryctejob"].Visible = true;
                this.expTORRELIOJob.Groups["entrycteosjob"].Visible = true;
                this.expTORRELIOJob.Groups["entrymdfejob"].Visible = true;
            }
        }


        /// <summary>
        /// Atualiza os dados da Control de acordo com os filtros passados
        /// </summary>
        internal void RefreshAll(List<TorrelioJobEnum> filters)
        {
            // filters must not be null, or the first Contains call throws. Each check is
            // independent: for example, a list holding Nfe and DPS loads and shows those two
            // groups and leaves the rest untouched.
            if (filters.Contains(TorrelioJobEnum.Nfe))
            {
                this.RefreshAllNFeJobs(this.txtFilterRegistersNFe.Text);
                this.expTORRELIOJob.Groups["nfejob"].Visible = true;
            }
            if (filters.Contains(TorrelioJobEnum.Cte))
            {
                this.RefreshAllCTe200Jobs(this.txtFilterRegistersCTe.Text);
                this.expTORRELIOJob.Groups["ctejob"].Visible = true;
            }
            if (filters.Contains(TorrelioJobEnum.MDFe))
            {
                this.RefreshAllMDFeJobs(this.txtFilterRegistersMDFe.Text);
                this.expTORRELIOJob.Groups["mdfejob"].Visible = true;
            }
            if (filters.Contains(TorrelioJobEnum.Forms))
            {
                this.RefreshAllFormsJobs();
                this.expTORRELIOJob.Groups["formsjob"].Visible = true;
            }
            if (filters.Contains(TorrelioJobEnum.DPS))
            {
                this.RefreshAllDPSJobs();
                this.expTORRELIOJob.Groups["dpsjob"].Visible = true;
            }
            if (filters.Contains(TorrelioJobEnum.FPS))
            {
                this.RefreshAllFPSJobs();
                this.expTORRELIOJob.Groups["fpsjob"].Visible = true;
            }
            if (filters.Contains(TorrelioJobEnum.Filter))
            {
                this.RefreshAllFilterJobs();
                this.expTORRELIOJob.Groups["filterjob"].Visible = true;
            }
            // Any single entry kind in filters loads all four entry grids together. For example, a
            // list holding only EntryCte still fills and shows the NFe, CTe, CTe OS and MDFe entry
            // groups.
            if (filters.Contains(TorrelioJobEnum.EntryNfe) || filters.Contains(TorrelioJobEnum.EntryCte) || filters.Contains(TorrelioJobEnum.EntryCteOS) || filters.Contains(TorrelioJobEnum.EntryMdfe))
            {
                if (this.enableEntryGroup)
                {
                    this.RefreshAllEntryNFeJobs(this.txtFilterRegistersEntryNFe.Text);
                    this.RefreshAllEntryCTeJobs(this.txtFilterRegistersEntryCTe.Text);
                    this.RefreshAllEntryCTeOSJobs(this.txtFilterRegistersEntryCTeOS.Text);
                    this.RefreshAllEntryMdfeJobs(this.txtFilterRegistersEntryMDFe.Text);

                    this.expTORRELIOJob.Groups["entrynfejob"].Visible = true;
                    // All four entry groups are also activated and expanded, but only the NFe
                    // entry group is marked selected.
                    this.expTORRELIOJob.Groups["entrynfejob"].Active = true;
                    this.expTORRELIOJob.Groups["entrynfejob"].Expanded = true;
                    this.expTORRELIOJob.Groups["entrynfejob"].Selected = true;

                    this.expTORRELIOJob.Groups["entryctejob"].Visible = true;
                    this.expTORRELIOJob.Groups["entryctejob"].Active = true;
                    this.expTORRELIOJob.Groups["entryctejob"].Expanded = true;

                    this.expTORRELIOJob.Groups["entrycteosjob"].Visible = true;
                    this.expTORRELIOJob.Groups["entrycteosjob"].Active = true;
                    this.expTORRELIOJob.Groups["entrycteosjob"].Expanded = true;

                    this.expTORRELIOJob.Groups["entrymdfejob"].Visible = true;
                    this.expTORRELIOJob.Groups["entrymdfejob"].Active = true;
                    this.expTORRELIOJob.Groups["entrymdfejob"].Expanded = true;
                }
                else
                {
                    // When the entry groups are disabled, all four are hidden, so the requested
                    // entry kinds show nothing.
                    this.expTORRELIOJob.Groups["entrynfejob"].Visible = false;
                    this.expTORRELIOJob.Groups["entryctejob"].Visible = false;
                    this.expTORRELIOJob.Groups["entrycteosjob"].Visible = false;
                    this.expTORRELIOJob.Groups["entrymdfejob"].Visible = false;
                }
            }
        }
        /// <summary>
        /// Atualiza os dados do grid de Jos NFe
        /// </summary>
        public void RefreshAllNFeJobs(String filterName)
        {
            // The dataset is built only on the first call. Clear then empties the same table, so
            // repeated refreshes replace the rows instead of appending to them.
            if (this.nfeJobDataset == null)
            {
                this.nfeJobDataset = this.CreateDataSet(TorrelioJobEnum.Nfe);
            }
            DataTable nfeJob = this.nfeJobDataset.Tables[0];
            nfeJob.Clear();

            // Each service row must pass three filters in turn: its id is not in _usedJobIds, its
            // name contains filterName ignoring case, and its OUTPUTCONN equals
            // _outputConnectionId unless that is -1. Example: with the filter text "fat", a job
            // named "NFe Faturamento" passes, because both strings are lowercased before Contains.
            foreach (DataRow row in this.service.FindAllNfeJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    // Convert.ToString turns a DBNull name into an empty string, and such a row
                    // then passes only when filterName is null or empty.
                    String name = Convert.ToString(row["NAME"]);
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        // The order of this check matters. OUTPUTCONN is converted only when a
                        // connection filter is set, so a DBNull in that column cannot throw while
                        // the filter is -1.
                        if (_outputConnectionId == -1 || _outputConnectionId == Convert.ToInt32(row["OUTPUTCONN"]))
                        {
                            // Convert.ToInt16 throws OverflowException for values outside -32768
                            // to 32767, so a LOTSIZE or SEQUENTIALCONTROL above 32767 aborts the
                            // whole refresh, leaving the table partly filled.
                            Int16 lotsize = Convert.ToInt16(row["LOTSIZE"]);
                            Int32 filesize = Convert.ToInt32(row["FILESIZE"]);
                            Int16 idseq = Convert.ToInt16(row["SEQUENTIALCONTROL"]);
                            // Null executor and instance names become empty strings, so the grid
                            // shows blank cells instead of DBNull.
                            String executor = row.IsNull("EXECUTORNAME") ? String.Empty : Convert.ToString(row["EXECUTORNAME"]);
                            String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                            // The values map to the table's columns by position, so this order
                            // must match the NFe table's columns. SEQUENTIALCONTROL becomes a flag
                            // that is true only for the value 1; 0 and 2 both give false.
                            nfeJob.Rows.Add(new object[] { id, name, lotsize, filesize, (idseq == 1), executor, instanceEx });
                        }
                    }
                }
            }
            // Assigning the same dataset again and calling DataBind makes the grid show the
            // refilled rows. The shared grid settings are applied after binding.
            this.nfeJobGrid.DataSource = this.nfeJobDataset;
            this.nfeJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.nfeJobGrid);
        }





        /// <summary>
        /// Fills the CTe grid from FindAllCteJobs with no version check and no output connection
        /// filter. It shares cteJobDataset and cteJobGrid with RefreshAllCTe200Jobs, so whichever
        /// of the two runs last decides which rows are shown.
        /// </summary>
        public void RefreshAllCTeJobs(String filterName)
        {
            if (this.cteJobDataset == null)
            {
                this.cteJobDataset = this.CreateDataSet(TorrelioJobEnum.Cte);
            }
            DataTable cteJob = this.cteJobDataset.Tables[0];
            cteJob.Clear();

            foreach (DataRow row in this.service.FindAllCteJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    // This direct cast throws InvalidCastException when NAME is DBNull. The
                    // EXECUTORNAME cast below is guarded by IsNull.
                    String name = (String)row["NAME"];
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        Int16 lotsize = Convert.ToInt16(row["LOTSIZE"]);
                        Int32 filesize = Convert.ToInt32(row["FILESIZE"]);
                        Int16 idseq = Convert.ToInt16(row["SEQUENTIALCONTROL"]);
                        String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                        String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                        cteJob.Rows.Add(new object[] { id, name, lotsize, filesize, (idseq == 1), executor, instanceEx });
                    }
                }
            }
            this.cteJobGrid.DataSource = this.cteJobDataset;
            this.cteJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.cteJobGrid);
        }

        /// <summary>
        /// Fills the same CTe dataset and grid as RefreshAllCTeJobs, but reads from
        /// FindAllNewCteJobs. It keeps the exclusion and name filters and applies no output
        /// connection filter.
        /// </summary>
        public void RefreshAllCTe200Jobs(String filterName)
        {
            if (this.cteJobDataset == null)
            {
                this.cteJobDataset = this.CreateDataSet(TorrelioJobEnum.Cte);
            }
            DataTable cteJob = this.cteJobDataset.Tables[0];
            cteJob.Clear();

            foreach (DataRow row in this.service.FindAllNewCteJobs().Tables[0].Rows)
            {
                // Only rows whose VERSIONDLL equals "2.0" exactly are kept; the comparison is
                // ordinal, so "2.00" or "2.0 " is skipped. A DBNull version throws on the cast.
                if (((string)row["VERSIONDLL"]) == "2.0")
                {
                    Int32 id = Convert.ToInt32(row["ID"]);
                    if (_usedJobIds == null || !_usedJobIds.Contains(id))
                    {
                        String name = (String)row["NAME"];
                        if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                        {
                            Int16 lotsize = Convert.ToInt16(row["LOTSIZE"]);
                            Int32 filesize = Convert.ToInt32(row["FILESIZE"]);
                            Int16 idseq = Convert.ToInt16(row["SEQUENTIALCONTROL"]);
                            String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                            String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                            cteJob.Rows.Add(new object[] { id, name, lotsize, filesize, (idseq == 1), executor, instanceEx });
                        }
                    }
                }
            }
            this.cteJobGrid.DataSource = this.cteJobDataset;
            this.cteJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.cteJobGrid);
        }

        /// <summary>
        /// Atualiza dados do grid de Jobs Forms
        /// </summary>
        public void RefreshAllFormsJobs()
        {
            // Forms rows carry a lot size and a sequential flag but no file size. The method has
            // no name filter, so every job not in _usedJobIds is listed.
            if (this.formsJobDataset == null)
            {
                this.formsJobDataset = this.CreateDataSet(TorrelioJobEnum.Forms);
            }
            DataTable formsJob = this.formsJobDataset.Tables[0];
            formsJob.Clear();

            foreach (DataRow row in this.service.FindAllFormsJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    Int16 lotsize = Convert.ToInt16(row["LOTSIZE"]);
                    Int16 idseq = Convert.ToInt16(row["SEQUENTIALCONTROL"]);
                    String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                    String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);

                    // Six values go in by position: id, name, lot size, sequential flag, executor
                    // and instance.
                    formsJob.Rows.Add(new object[] { id, name, lotsize, (idseq == 1), executor, instanceEx });
                }
            }
            this.formsJobGrid.DataSource = this.formsJobDataset;
            this.formsJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.formsJobGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos Filter
        /// </summary>
        public void RefreshAllFilterJobs()
        {
            // The Filter grid holds only id, name, executor and instance. Only the exclusion list
            // applies here, with no name or connection filter.
            if (this.filterJobDataset == null)
            {
                this.filterJobDataset = this.CreateDataSet(TorrelioJobEnum.Filter);
            }
            DataTable entryJob = this.filterJobDataset.Tables[0];
            entryJob.Clear();

            foreach (DataRow row in this.service.FindAllFilterJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                    String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                    // Four values go in by position, matching the Filter table's columns.
                    entryJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                }
            }
            this.filterJobGrid.DataSource = this.filterJobDataset;
            this.filterJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.filterJobGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos DPS
        /// </summary>
        public void RefreshAllDPSJobs()
        {
            // Works the same way as the Filter grid: four columns, and only the exclusion list
            // applies.
            if (this.dpsJobDataset == null)
            {
                this.dpsJobDataset = this.CreateDataSet(TorrelioJobEnum.DPS);
            }
            DataTable dpsJob = this.dpsJobDataset.Tables[0];
            dpsJob.Clear();

            foreach (DataRow row in this.service.FindAllDPSJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                    String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                    // Values go in by position: id, name, executor, instance.
                    dpsJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                }
            }
            this.dpsJobGrid.DataSource = this.dpsJobDataset;
            this.dpsJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.dpsJobGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos FPS
        /// </summary>
        public void RefreshAllFPSJobs()
        {
            // Works the same way as the DPS grid, but is fed by FindAllFPSJobs.
            if (this.fpsJobDataset == null)
            {
                this.fpsJobDataset = this.CreateDataSet(TorrelioJobEnum.FPS);
            }
            DataTable fpsJob = this.fpsJobDataset.Tables[0];
            fpsJob.Clear();

            foreach (DataRow row in this.service.FindAllFPSJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                    String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                    fpsJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                }
            }
            this.fpsJobGrid.DataSource = this.fpsJobDataset;
            this.fpsJobGrid.DataBind();

            Utility.SetGlobalGridProperties(this.fpsJobGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos EntryNfe
        /// </summary>
        public void RefreshAllEntryNFeJobs(String filterName)
        {
            // The entry grids apply the exclusion list and the name filter but not the output
            // connection filter. Each holds four columns: id, name, executor and instance.
            if (this.entryNfeDataset == null)
            {
                this.entryNfeDataset = this.CreateDataSet(TorrelioJobEnum.EntryNfe);
            }
            DataTable torrelioEntryNfeJob = this.entryNfeDataset.Tables[0];
            torrelioEntryNfeJob.Clear();

            foreach (DataRow row in this.service.FindAllEntryNFeJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    // Matching ignores case, and null or empty filter text lists every job not
                    // excluded.
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                        String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                        // Values go in by position, matching the EntryNfe table's columns.
                        torrelioEntryNfeJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                    }
                }
            }
            this.entryNfeGrid.DataSource = this.entryNfeDataset;
            this.entryNfeGrid.DataBind();

            Utility.SetGlobalGridProperties(this.entryNfeGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos EntryCte
        /// </summary>
        public void RefreshAllEntryCTeJobs(String filterName)
        {
            // Same pattern as the NFe entry grid, but fed by FindAllEntryCTeJobs and the CTe entry
            // filter text.
            if (this.entryCteDataset == null)
            {
                this.entryCteDataset = this.CreateDataSet(TorrelioJobEnum.EntryCte);
            }

            DataTable torrelioEntryCteJob = this.entryCteDataset.Tables[0];
            torrelioEntryCteJob.Clear();

            foreach (DataRow row in this.service.FindAllEntryCTeJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    // A DBNull NAME throws InvalidCastException on this cast before the name
                    // filter is reached.
                    String name = (String)row["NAME"];
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                        String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                        torrelioEntryCteJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                    }
                }
            }
            this.entryCteGrid.DataSource = this.entryCteDataset;
            this.entryCteGrid.DataBind();

            Utility.SetGlobalGridProperties(this.entryCteGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos EntryCteOS
        /// </summary>
        public void RefreshAllEntryCTeOSJobs(String filterName)
        {
            // Same pattern as the other entry grids, fed by FindAllEntryCTeOSJobs and the CTe OS
            // entry filter text.
            if (this.entryCteOSDataset == null)
            {
                this.entryCteOSDataset = this.CreateDataSet(TorrelioJobEnum.EntryCteOS);
            }

            DataTable torrelioEntryCteOSJob = this.entryCteOSDataset.Tables[0];
            torrelioEntryCteOSJob.Clear();

            foreach (DataRow row in this.service.FindAllEntryCTeOSJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                        String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                        torrelioEntryCteOSJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                    }
                }
            }
            this.entryCteOSGrid.DataSource = this.entryCteOSDataset;
            this.entryCteOSGrid.DataBind();

            Utility.SetGlobalGridProperties(this.entryCteOSGrid);
        }

        /// <summary>
        /// Atualiza os dados do grid de Jos EntryMDFe
        /// </summary>
        public void RefreshAllEntryMdfeJobs(String filterName)
        {
            // Same pattern as the other entry grids, fed by FindAllEntryMdfeJobs. Its dataset
            // field is entryMdfeJobDataset, unlike the other entry datasets.
            if (this.entryMdfeJobDataset == null)
            {
                this.entryMdfeJobDataset = this.CreateDataSet(TorrelioJobEnum.EntryMdfe);
            }
            DataTable entryMdfeJob = this.entryMdfeJobDataset.Tables[0];
            entryMdfeJob.Clear();

            foreach (DataRow row in this.service.FindAllEntryMdfeJobs().Tables[0].Rows)
            {
                Int32 id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds == null || !_usedJobIds.Contains(id))
                {
                    String name = (String)row["NAME"];
                    if (String.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
                    {
                        String executor = row.IsNull("EXECUTORNAME") ? String.Empty : (String)row["EXECUTORNAME"];
                        String instanceEx = row.IsNull("INSTANCENAME") ? String.Empty : Convert.ToString(row["INSTANCENAME"]);
                        entryMdfeJob.Rows.Add(new object[] { id, name, executor, instanceEx });
                    }
                }
            }
            // Rebinding after the table is refilled makes the MDFe entry grid show the new rows
            // before the shared settings are applied.
            this.entryMdfeGrid.DataSource = this.entryMdfeJobDataset;
            this.entryMdfeGrid.DataBind();

            Utility.SetGlobalGridProperties(this.entryMdfeGrid);
        }

        #endregion
    }
}

/*
 * Builds the database maintenance settings panel. The constructor gets the config, connection,
 * index, task-runner and maintenance services, then reads the connector's database connection and
 * its compiled cold connections. It then uses a registry flag, the logged-in user name and the SQL
 * Server edition to decide which tabs are visible. LoadFields fills the editors and grids in a
 * fixed order, and loads adjust data only when the configured provider is SQL Server. The loaders
 * share state through private fields and through designer-created DataTables that back the grids,
 * so the services and config must be set before LoadFields runs.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using Microsoft.Win32;
using JalvaTec.Connector.Settings.Controls.Tools;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.VO.DbMaintenance;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl : UserControl
    {
        private JalvaTec.eForms.Services.Business.IndexTool.IIndexCompareService _indexCompare;

        private JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outputConnectionService;

        private JalvaTec.Services.Business.InputConnection.IInputConnectionService _inputConnectionService;

        private JalvaTec.Services.Business.Config.IConfigService _configService;

        private JalvaTec.eForms.Services.Business.TaskRunner.ITaskRunnerService _taskRunnerService;

        private JalvaTec.eForms.Services.Business.DbMaintenance.IDbMaintenanceService _dbMaintenanceService;

        /// <summary>
        /// Connection settings read once from the config service in the constructor. LoadFields
        /// reads them indirectly, through _databaseConnectionConfig.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO _connectorDatabaseConnectionConfig;

        /// <summary>
        /// Connection whose user and password fill the credential editors. The constructor assigns
        /// it from _connectorDatabaseConnectionConfig before LoadFields reads it, so it must not be
        /// null at that point.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO _databaseConnectionConfig;

        /// <summary>
        /// User name as it was when the control was built, captured before any editor is filled.
        /// </summary>
        private string _originalUser;

        private List<DataTableVO> _tables;

        private IndexCompareDialog _dialog;

        private IndexScheduleDialog _dialogSchedule;

        private List<IndexCommandVO> _scripts;

        private int _valueToIncrement;

        private int _totalCommands;

        private int _actualCommand;

        private log4net.ILog _log;

        private List<JalvaTec.eForms.Services.Business.Config.ColdDatabaseConnectionVO> _coldConnections;

        private DbCleaningParamsVO _dbCleaningParams;

        private DbAdjustParamsVO _dbAdjustParams;

        private List<DbMaintenanceJobVO> _adjustJobs;

        private List<DbMaintenanceJobVO> _cleaningJobs;

        private List<DbHistoryCleaningVO> _executionHistory;

        private bool _anySearchIndexSucess;

        private BackgroundWorker _bwIndexes;

        private BackgroundWorker _bwStatistics;

        private List<StatisticVO> _statisticsToAdjust;

        private List<IndexVO> _indexToAdjust;

        private Image _warningIcon;

        private Image _validIcon;

        private Image _criticalIcon;

        private Thread _indexBackGroudThread;

        private Thread _statisticsBackGroundThread;

        /// <summary>
        /// Provider and SQL pairs, kept in insertion order. A list is used instead of a dictionary
        /// because each provider has several statements.
        /// </summary>
        private List<KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>> _inputUpdateScripts;

        /// <summary>
        /// Input cleaning task loaded by LoadInputCleaningConfig. After that call it is never null,
        /// because a missing task is replaced by a new instance.
        /// </summary>
        private JalvaTec.eForms.VO.TaskRunner.InputCleaningTaskVO _inputCleaningConfig;

        private IContainer components;
        private DataSet dsDbMaintenance;
        private DataTable tbIndexes;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private UltraGroupBox ultraGroupBox22;
        private UltraLabel ultraLabel8;
        private PictureBox pictureBox11;
        private UltraButton btnTestDatabaseConnection;
        private UltraTextEditor txtPassword;
        private UltraLabel ultraLabel10;
        private UltraLabel ultraLabel12;
        private UltraTextEditor txtUser;
        private DataTable tbIdxSched;
        private DataColumn dataColumn8;
        private DataColumn dataColumn9;
        private DataColumn dataColumn10;
        private DataColumn dataColumn11;
        private DataTable tbCold;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataColumn dataColumn14;
        private ToolStrip miniToolStrip;
        private UltraTabControl tabDbMaintenance;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraGroupBox ultraGroupBox3;
        private UltraProgressBar prgBar;
        private UltraGroupBox groupActions;
        private Button button1;
        private UltraDateTimeEditor cmbDateExecute;
        private RadioButton rdbExecuteOn;
        private RadioButton rdbExecuteNow;
        private RadioButton rdbGenerateScript;
        private UltraGroupBox groupPendentIndex;
        private UltraCombo cmbDataBase;
        private UltraLabel ultraLabel1;
        private ToolStrip toolStripInv;
        private ToolStripButton btnCheckAllInv;
        private ToolStripButton btnUnCheckAllInv;
        private UltraGrid gridIndexes;
        private Button btnSearch;
        private RadioButton rdbProcessamento;
        private RadioButton rdbCold;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraGroupBox ultraGroupBox2;
        private Button btnCancelSelecteds;
        private UltraGroupBox ultraGroupBox1;
        private UltraCombo cmbAgDatabase;
        private UltraLabel ultraLabel2;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbCheckAll;
        private ToolStripButton tsbUncheckAll;
        private UltraGrid gridSchedules;
        private Button btnAgSearch;
        private RadioButton rdbAgProcessmento;
        private RadioButton rdbAgCold;
        private UltraTabPageControl ultraTabPageControl4;
        private UltraTabControl ultraTabControl3;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private UltraTabPageControl ultraTabPageControl5;
        private UltraTabPageControl ultraTabPageControl6;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel6;
        private UltraLabel ultraLabel5;
        private UltraTextEditor txtVersion;
        private UltraLabel ultraLabel3;
        private UltraButton btnUpdateScripts;
        private Button btnSave;
        private DataTable tbCleaningJobs;
        private DataColumn dataColumn16;
        private DataColumn dataColumn17;
        private DataTable tbExecHistory;
        private DataColumn dataColumn18;
        private DataColumn dataColumn20;
        private DataColumn dataColumn21;
        private DataTable tbLastExecDetail;
        private DataColumn dataColumn25;
        private DataColumn dataColumn26;
        private DataColumn dataColumn27;
        private DataColumn dataColumn28;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddJob;
        private ToolStripButton btnEditJob;
        private ToolStripButton btnRefreshConnections;
        private UltraGrid gridJobs;
        private DataColumn dataColumn19;
        private UltraCheckEditor chkRemoveRejecteds;
        private UltraCheckEditor chkLimTLog;
        private UltraCheckEditor chkBulkLogged;
        private UltraCheckEditor chkTipLimTLog;
        private UltraTextEditor txtDirBkpTLog;
        private UltraTextEditor txtNomJobTLog;
        private UltraLabel labelDirBackup;
        private UltraButton btnDirBkpTLog;
        private DataColumn dataColumn15;
        private DataColumn dataColumn29;
        private ToolStripButton btnRemoveJob;
        private UltraButton btnUpdate;
        private GroupBox groupBox2;
        private UltraGrid ultraGrid3;
        private GroupBox groupBox1;
        private UltraGrid gridHistory;
        private UltraGroupBox ultraGroupBox4;
        private UltraTabPageControl ultraTabPageControl7;
        private UltraTabControl ultraTabControl2;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage4;
        private UltraTabPageControl ultraTabPageControl8;
        private GroupBox groupBox3;
        private ToolStrip toolStrip2;
        private ToolStripButton btnAddAdjustJob;
        private ToolStripButton btnEditAdjustJob;
        private ToolStripButton btnRemoveAdjustJob;
        private ToolStripButton btnUpdateAdjustJobs;
        private UltraGrid gridAdjustJobs;
        private GroupBox groupBox6;
        private UltraCheckEditor chkAdjustLimTLog;
        private UltraCheckEditor chkAdjustTipLimTLog;
        private UltraTextEditor txtAdjustDirBkpTLog;
        private UltraTextEditor txtAdjustNomeJobTLog;
        private UltraLabel ultraLabel4;
        private UltraButton btnAdjustBkpLogDir;
        private UltraLabel ultraLabel9;
        private UltraTextEditor txtAdjustVersion;
        private Button btnAdjustSave;
        private UltraButton btnAdjustUpdateScript;
        private UltraTabPageControl ultraTabPageControl9;
        private UltraGroupBox ultraGroupBox5;
        private UltraButton btnUpdateAdjustGrids;
        private GroupBox groupBox7;
        private UltraGrid gridStatsHistory;
        private GroupBox groupBox8;
        private UltraGrid gridIndexHistory;
        private Panel panInfo;
        private PictureBox pictureBox1;
        private UltraLabel lbInfo;
        private DataTable tbIndexHistory;
        private DataColumn dataColumn22;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;
        private DataColumn dataColumn30;
        private DataTable tbStatisticsHistory;
        private DataColumn dataColumn31;
        private DataColumn dataColumn32;
        private DataColumn dataColumn33;
        private DataColumn dataColumn34;
        private DataTable tbAdjustJobs;
        private DataColumn dataColumn35;
        private DataColumn dataColumn36;
        private DataColumn dataColumn37;
        private DataColumn dataColumn38;
        private UltraTabPageControl ultraTabPageControl10;
        private Button btnCorrection;
        private DataTable tbIndexAnalyse;
        private DataColumn dataColumn39;
        private DataColumn dataColumn40;
        private DataColumn dataColumn41;
        private DataTable tbStatsAnalyse;
        private DataColumn dataColumn42;
        private DataColumn dataColumn43;
        private DataColumn dataColumn44;
        private DataColumn dataColumn45;
        private DataColumn dataColumn46;
        private UltraGroupBox ultraGroupBox9;
        private UltraGroupBox ultraGroupBox8;
        private UltraGrid ultraGrid2;
        private UltraGroupBox ultraGroupBox7;
        private UltraCheckEditor chkOptIndices;
        private UltraCheckEditor chkOptStatistics;
        private Button btnAnalyse;
        private UltraCombo cmbTables;
        private Panel pnlAnalyseOpt;
        private RadioButton rbComplete;
        private RadioButton rbByTable;
        private UltraGroupBox ultraGroupBox6;
        private Button btnCancel;
        private ProgressBar progressBar1;
        private UltraGrid ultraGrid4;
        private UltraLabel ultraLabel15;
        private UltraLabel ultraLabel14;
        private UltraLabel ultraLabel13;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private UltraLabel ultraLabel11;
        private ToolTip toolTipCritical;
        private UltraNumericEditor txtDiaVidDoc;
        private UltraNumericEditor txtQtdRegLimLoo;
        private UltraNumericEditor txtTotDiaExc;
        private DataColumn dataColumn47;
        private UltraTabPageControl ultraTabPageControl11;
        private GroupBox groupBox10;
        private ToolStrip toolStrip4;
        private ToolStripButton btnAddInputConnection;
        private ToolStripButton btnEditInputConnection;
        private ToolStripButton btnRemoveInputConnection;
        private UltraLabel ultraLabel18;
        private UltraGrid gridConnections;
        private UltraCheckEditor chkEnableInputCleaningConfig;
        private Button btnSaveInputCleanningConfig;
        private DataTable tbInputConnections;
        private DataColumn dataColumn48;
        private DataColumn dataColumn49;
        private DataColumn dataColumn50;
        private DataColumn dataColumn51;
        private DataColumn dataColumn52;
        private DataColumn dataColumn53;

        /// <summary>
        /// Fixed cleaning version string. It is static, so it can be read without creating the
        /// control.
        /// </summary>
        public static string CurrentdbCleaningVersion
        {
            get
            {
                return "1.80";
            }
        }

        /// <summary>
        /// Fixed adjust version string. It is static like the cleaning version and is independent
        /// of the provider.
        /// </summary>
        public static string CurrentdbAdjustVersion
        {
            get
            {
                return "1.00";
            }
        }

        /// <summary>
        /// Starts true. LoadFields sets it to true again after all its load steps, so a freshly
        /// loaded control counts as saved.
        /// </summary>
        private bool _saved = true;

        /// <summary>
        /// Subkey path under HKEY_LOCAL_MACHINE where the constructor looks for the
        /// HideAdvancedDbConfig value.
        /// </summary>
        private string _virtualPath = "Software\\JalvaTec\\eForms\\Connector";

        public DbMaintenanceControl()
        {
            // The designer controls must exist before anything below touches tabDbMaintenance or
            // the editors that LoadFields fills.
            InitializeComponent();
            // Services come from two factories. The index, config, maintenance and task-runner
            // services come from ConnectorServiceFactory.Instance, and the output and input
            // connection services come from ConnectorMain.Instance.Factory. Each result is cast to
            // its interface, so a factory that returned another type would throw
            // InvalidCastException here.
            _indexCompare = (JalvaTec.eForms.Services.Business.IndexTool.IIndexCompareService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.IndexCompareService);
            _outputConnectionService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            _inputConnectionService = (JalvaTec.Services.Business.InputConnection.IInputConnectionService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.InputConnection);
            _configService = (JalvaTec.Services.Business.Config.IConfigService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.Config);
            _dbMaintenanceService = (JalvaTec.eForms.Services.Business.DbMaintenance.IDbMaintenanceService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.DbMaintenanceService);
            _taskRunnerService = (JalvaTec.eForms.Services.Business.TaskRunner.ITaskRunnerService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.TaskRunnerService);
            // Both dialogs are created once and kept for the life of the control instead of being
            // built on each use.
            _dialog = new IndexCompareDialog();
            _dialogSchedule = new IndexScheduleDialog();
            _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);
            // The collections start empty, so the loaders and handlers can add to them without
            // null checks.
            _tables = new List<DataTableVO>();
            _adjustJobs = new List<DbMaintenanceJobVO>();
            _cleaningJobs = new List<DbMaintenanceJobVO>();
            _dbCleaningParams = new DbCleaningParamsVO();
            _dbAdjustParams = new DbAdjustParamsVO();
            _executionHistory = new List<DbHistoryCleaningVO>();
            _indexToAdjust = new List<IndexVO>();
            _statisticsToAdjust = new List<StatisticVO>();
            // Schema changes per provider that add an INSERTDATE column to TBDATABASEINPUT and
            // index it. The list holds two statements for SQLServer, three for Oracle, two for
            // Informix, three for DB2 and two for MySql. Within each provider the column is added
            // before the index that uses it, so running them in list order matters.
            _inputUpdateScripts = new List<KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>>();
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.SQLServer, "ALTER TABLE TBDATABASEINPUT ADD INSERTDATE [DATETIME] DEFAULT GETDATE()"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.SQLServer, "CREATE NONCLUSTERED INDEX [IX_TBDATABASEINPUT_2] ON [TBDATABASEINPUT] ([INSERTDATE]) WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]"));
            // For Oracle, the column is added first and its type and default are changed in a
            // second statement, before the index is created.
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.Oracle, "ALTER TABLE TBDATABASEINPUT ADD INSERTDATE TIMESTAMP (6)"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.Oracle, "ALTER TABLE TBDATABASEINPUT MODIFY INSERTDATE DATE DEFAULT SYSDATE"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.Oracle, "CREATE INDEX TBDATABASEINPUT_IDX2 ON TBDATABASEINPUT (INSERTDATE)"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.Informix, "ALTER TABLE TBDATABASEINPUT ADD INSERTDATE DATE DEFAULT TODAY"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.Informix, "CREATE INDEX TBDATABASEINPUT_IDX2 ON TBDATABASEINPUT (INSERTDATE)  IN standarddbsidx1"));
            // For DB2, the default is set after the index exists, in a separate ALTER COLUMN
            // statement.
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.DB2, "ALTER TABLE TBDATABASEINPUT ADD INSERTDATE TIMESTAMP"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.DB2, "CREATE INDEX TBDATABASEINPUT_IDX2 ON TBDATABASEINPUT (INSERTDATE ASC) ALLOW REVERSE SCANS"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.DB2, "ALTER TABLE TBDATABASEINPUT ALTER COLUMN INSERTDATE SET DEFAULT CURRENT TIMESTAMP"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.MySql, "ALTER TABLE `TBDATABASEINPUT` ADD COLUMN `INSERTDATE` TIMESTAMP NULL DEFAULT CURRENT_TIMESTAMP AFTER `KIND`"));
            _inputUpdateScripts.Add(new KeyValuePair<JalvaTec.Core.DAL.DBProviders, string>(JalvaTec.Core.DAL.DBProviders.MySql, "CREATE INDEX TBDATABASEINPUT_IDX2 ON TBDATABASEINPUT(INSERTDATE)"));
            // Must run before LoadFields, because LoadFields reads the User and Password of
            // _databaseConnectionConfig, which is assigned from this result two lines below.
            _connectorDatabaseConnectionConfig = _configService.GetConfigDatabaseConnection();
            _originalUser = _connectorDatabaseConnectionConfig.User;
            _coldConnections = _outputConnectionService.GetCompiledColdConnections();
            _databaseConnectionConfig = _connectorDatabaseConnectionConfig;
            // OpenSubKey returns null when the key is absent. In that case advancedConfig stays
            // false, which hides both advanced tabs below.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(_virtualPath);
            bool advancedConfig = false;
            bool blockEditor;
            if (registryKey != null)
            {
                bool value = false;
                // The value is read twice: once to test for presence and once to convert it. The
                // comparison ignores case, so "True" or "TRUE" also hides the advanced config. Any
                // other value, or no value, leaves it visible.
                if (registryKey.GetValue("HideAdvancedDbConfig") != null)
                {
                    value = (registryKey.GetValue("HideAdvancedDbConfig").ToString().ToLower() == "true");
                }
                // Advanced config needs both conditions: the current user name must equal the
                // fixed account name, and the registry flag must not ask to hide it.
                advancedConfig = (ConnectorMain.Instance.User.Name == "nddmaster" && !value);
            }
            // Short-circuit evaluation means GetSqlServerEdition is only queried when the provider
            // is SQLServer. For every other provider blockEditor is false. The edition check is a
            // case-insensitive substring match on "express edition".
            blockEditor = ((JalvaTec.Services.Util.RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer && _dbMaintenanceService.GetSqlServerEdition().ToLower().Contains("express edition")));
            // Tab 1 shows for any provider as long as advancedConfig is true and the database is
            // not SQL Server Express.
            tabDbMaintenance.Tabs[1].Visible = ((!blockEditor && advancedConfig));
            // Tab 3 is stricter than tab 1. It needs SQL Server, a non-Express edition and
            // advancedConfig. For example, an Oracle provider with advancedConfig true shows tab 1
            // but hides tab 3. The edition is queried again here rather than reusing blockEditor.
            tabDbMaintenance.Tabs[3].Visible = (((JalvaTec.Services.Util.RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer && !_dbMaintenanceService.GetSqlServerEdition().ToLower().Contains("express edition"))) && advancedConfig);
            // Runs after the tab visibility is set and before the icon fields are assigned, so the
            // three image fields are still null while the loaders run.
            LoadFields();
            _warningIcon = Resources.warning_icon;
            _validIcon = Resources.checked_icon;
            _criticalIcon = Resources.alert_icon;
        }

        private void LoadFields()
        {
            // The default scheduled execution time is one hour from now. For example, 14:05 gives
            // 15:05.
            cmbDateExecute.Value = DateTime.Now.AddHours(1.0);
            // Fills the credential editors from the shared connection config. The password is
            // shown exactly as it is stored in the config object.
            txtUser.Text = _databaseConnectionConfig.User;
            txtPassword.Text = _databaseConnectionConfig.Password;
            // The load order is cold connections, cleaning fields, cleaning jobs, cleaning history
            // and then critical tables. These run for every provider.
            LoadColdConnections();
            LoadDbCleaningFields();
            LoadCleaningJobsGrid();
            LoadCleaningExecutionLogs();
            LoadCriticalTables();
            // Adjust parameters, adjust jobs and index/statistics history are loaded only for SQL
            // Server. For other providers their grids and editors keep their designer defaults.
            if (JalvaTec.Services.Util.RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer)
            {
                LoadAdjustFields();
                LoadAdjustJobsGrid();
                LoadAdjustExecutionLogs();
            }
            // Input cleaning state is loaded last among the data steps, whatever the provider.
            LoadInputCleaningConfig();
            LoadInputCleaningConnections();
            // Set after all loads so that the control starts in the saved state, whatever the load
            // steps did to the flag.
            _saved = true;
        }

        private void LoadInputCleaningConfig()
        {
            // Asks the task runner for the task of type InputCleaning. When the task runner
            // returns null, a new default instance is used instead, so the checkbox and later code
            // always have an object to read.
            _inputCleaningConfig = _taskRunnerService.GetTaskByType<JalvaTec.eForms.VO.TaskRunner.InputCleaningTaskVO>(JalvaTec.eForms.VO.TaskRunner.TaskRunnerTypeEnum.InputCleaning) ?? new JalvaTec.eForms.VO.TaskRunner.InputCleaningTaskVO();
            chkEnableInputCleaningConfig.Checked = _inputCleaningConfig.Active;
        }

        private void LoadCriticalTables()
        {
            // Wraps the helper's list of critical tables in a BindingSource. That list becomes the
            // data source of the cmbTables combo used for analysis by table.
            BindingSource bindingSource = new BindingSource();
            bindingSource.DataSource = (MaintenanceHelper.GetConnectorCriticalTables());
            cmbTables.DataSource = (bindingSource);
        }

        private void LoadAdjustExecutionLogs()
        {
            // Both tables are cleared first, so calling this again replaces the rows instead of
            // adding duplicates.
            tbIndexHistory.Clear();
            tbStatisticsHistory.Clear();
            // Any exception from either history query is caught and ignored. The tables then keep
            // only the rows added before the failure, which can mean index history without
            // statistics history.
            try
            {
                _dbMaintenanceService.GetIndexHistory().ForEach(delegate (DbIndexHistoryVO x)
                {
                    // The Rows.Add arguments must follow the column order of tbIndexHistory: date,
                    // table, index, then fragmentation. Fragmentation is stored as text with a
                    // percent sign, so 37.5 becomes "37.5%".
                    tbIndexHistory.Rows.Add(x.ExcecutionDate, x.TableName, x.IndexName, $"{x.Fragmentation}%");
                });
                _dbMaintenanceService.GetStatsHistory().ForEach(delegate (DbStatisticsHistoryVO x)
                {
                    // The arguments follow the column order of tbStatisticsHistory: execution
                    // date, table, statistic name, then the statistic's update date.
                    tbStatisticsHistory.Rows.Add(x.ExcecutionDate, x.TableName, x.StatisticName, x.UpdateDate);
                });
            }
            catch
            {
            }
        }
    }
}

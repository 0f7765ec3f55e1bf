using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.Controls.Tools;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.VO.DbMaintenance;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl
    {
        /// <summary>
        /// The designer layout of this screen is not in the sources: this creates each control the
        /// class declares, lists them in declaration order, puts the tab pages on the tab control
        /// and wires the handlers named control_Event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dsDbMaintenance = new DataSet();
            this.tbIndexes = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.dataColumn3 = new DataColumn();
            this.dataColumn4 = new DataColumn();
            this.dataColumn5 = new DataColumn();
            this.dataColumn6 = new DataColumn();
            this.dataColumn7 = new DataColumn();
            this.ultraGroupBox22 = new UltraGroupBox();
            this.ultraLabel8 = new UltraLabel();
            this.pictureBox11 = new PictureBox();
            this.btnTestDatabaseConnection = new UltraButton();
            this.txtPassword = new UltraTextEditor();
            this.ultraLabel10 = new UltraLabel();
            this.ultraLabel12 = new UltraLabel();
            this.txtUser = new UltraTextEditor();
            this.tbIdxSched = new DataTable();
            this.dataColumn8 = new DataColumn();
            this.dataColumn9 = new DataColumn();
            this.dataColumn10 = new DataColumn();
            this.dataColumn11 = new DataColumn();
            this.tbCold = new DataTable();
            this.dataColumn12 = new DataColumn();
            this.dataColumn13 = new DataColumn();
            this.dataColumn14 = new DataColumn();
            this.miniToolStrip = new ToolStrip();
            this.tabDbMaintenance = new UltraTabControl();
            this.ultraTabSharedControlsPage2 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl3 = new UltraTabPageControl();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.ultraGroupBox3 = new UltraGroupBox();
            this.prgBar = new UltraProgressBar();
            this.groupActions = new UltraGroupBox();
            this.button1 = new Button();
            this.cmbDateExecute = new UltraDateTimeEditor();
            this.rdbExecuteOn = new RadioButton();
            this.rdbExecuteNow = new RadioButton();
            this.rdbGenerateScript = new RadioButton();
            this.groupPendentIndex = new UltraGroupBox();
            this.cmbDataBase = new UltraCombo();
            this.ultraLabel1 = new UltraLabel();
            this.toolStripInv = new ToolStrip();
            this.btnCheckAllInv = new ToolStripButton();
            this.btnUnCheckAllInv = new ToolStripButton();
            this.gridIndexes = new UltraGrid();
            this.btnSearch = new Button();
            this.rdbProcessamento = new RadioButton();
            this.rdbCold = new RadioButton();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.ultraGroupBox2 = new UltraGroupBox();
            this.btnCancelSelecteds = new Button();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.cmbAgDatabase = new UltraCombo();
            this.ultraLabel2 = new UltraLabel();
            this.toolStrip1 = new ToolStrip();
            this.tsbCheckAll = new ToolStripButton();
            this.tsbUncheckAll = new ToolStripButton();
            this.gridSchedules = new UltraGrid();
            this.btnAgSearch = new Button();
            this.rdbAgProcessmento = new RadioButton();
            this.rdbAgCold = new RadioButton();
            this.ultraTabPageControl4 = new UltraTabPageControl();
            this.ultraTabControl3 = new UltraTabControl();
            this.ultraTabSharedControlsPage3 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl5 = new UltraTabPageControl();
            this.ultraTabPageControl6 = new UltraTabPageControl();
            this.ultraLabel7 = new UltraLabel();
            this.ultraLabel6 = new UltraLabel();
            this.ultraLabel5 = new UltraLabel();
            this.txtVersion = new UltraTextEditor();
            this.ultraLabel3 = new UltraLabel();
            this.btnUpdateScripts = new UltraButton();
            this.btnSave = new Button();
            this.tbCleaningJobs = new DataTable();
            this.dataColumn16 = new DataColumn();
            this.dataColumn17 = new DataColumn();
            this.tbExecHistory = new DataTable();
            this.dataColumn18 = new DataColumn();
            this.dataColumn20 = new DataColumn();
            this.dataColumn21 = new DataColumn();
            this.tbLastExecDetail = new DataTable();
            this.dataColumn25 = new DataColumn();
            this.dataColumn26 = new DataColumn();
            this.dataColumn27 = new DataColumn();
            this.dataColumn28 = new DataColumn();
            this.groupBox4 = new GroupBox();
            this.groupBox5 = new GroupBox();
            this.toolStrip = new ToolStrip();
            this.btnAddJob = new ToolStripButton();
            this.btnEditJob = new ToolStripButton();
            this.btnRefreshConnections = new ToolStripButton();
            this.gridJobs = new UltraGrid();
            this.dataColumn19 = new DataColumn();
            this.chkRemoveRejecteds = new UltraCheckEditor();
            this.chkLimTLog = new UltraCheckEditor();
            this.chkBulkLogged = new UltraCheckEditor();
            this.chkTipLimTLog = new UltraCheckEditor();
            this.txtDirBkpTLog = new UltraTextEditor();
            this.txtNomJobTLog = new UltraTextEditor();
            this.labelDirBackup = new UltraLabel();
            this.btnDirBkpTLog = new UltraButton();
            this.dataColumn15 = new DataColumn();
            this.dataColumn29 = new DataColumn();
            this.btnRemoveJob = new ToolStripButton();
            this.btnUpdate = new UltraButton();
            this.groupBox2 = new GroupBox();
            this.ultraGrid3 = new UltraGrid();
            this.groupBox1 = new GroupBox();
            this.gridHistory = new UltraGrid();
            this.ultraGroupBox4 = new UltraGroupBox();
            this.ultraTabPageControl7 = new UltraTabPageControl();
            this.ultraTabControl2 = new UltraTabControl();
            this.ultraTabSharedControlsPage4 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl8 = new UltraTabPageControl();
            this.groupBox3 = new GroupBox();
            this.toolStrip2 = new ToolStrip();
            this.btnAddAdjustJob = new ToolStripButton();
            this.btnEditAdjustJob = new ToolStripButton();
            this.btnRemoveAdjustJob = new ToolStripButton();
            this.btnUpdateAdjustJobs = new ToolStripButton();
            this.gridAdjustJobs = new UltraGrid();
            this.groupBox6 = new GroupBox();
            this.chkAdjustLimTLog = new UltraCheckEditor();
            this.chkAdjustTipLimTLog = new UltraCheckEditor();
            this.txtAdjustDirBkpTLog = new UltraTextEditor();
            this.txtAdjustNomeJobTLog = new UltraTextEditor();
            this.ultraLabel4 = new UltraLabel();
            this.btnAdjustBkpLogDir = new UltraButton();
            this.ultraLabel9 = new UltraLabel();
            this.txtAdjustVersion = new UltraTextEditor();
            this.btnAdjustSave = new Button();
            this.btnAdjustUpdateScript = new UltraButton();
            this.ultraTabPageControl9 = new UltraTabPageControl();
            this.ultraGroupBox5 = new UltraGroupBox();
            this.btnUpdateAdjustGrids = new UltraButton();
            this.groupBox7 = new GroupBox();
            this.gridStatsHistory = new UltraGrid();
            this.groupBox8 = new GroupBox();
            this.gridIndexHistory = new UltraGrid();
            this.panInfo = new Panel();
            this.pictureBox1 = new PictureBox();
            this.lbInfo = new UltraLabel();
            this.tbIndexHistory = new DataTable();
            this.dataColumn22 = new DataColumn();
            this.dataColumn23 = new DataColumn();
            this.dataColumn24 = new DataColumn();
            this.dataColumn30 = new DataColumn();
            this.tbStatisticsHistory = new DataTable();
            this.dataColumn31 = new DataColumn();
            this.dataColumn32 = new DataColumn();
            this.dataColumn33 = new DataColumn();
            this.dataColumn34 = new DataColumn();
            this.tbAdjustJobs = new DataTable();
            this.dataColumn35 = new DataColumn();
            this.dataColumn36 = new DataColumn();
            this.dataColumn37 = new DataColumn();
            this.dataColumn38 = new DataColumn();
            this.ultraTabPageControl10 = new UltraTabPageControl();
            this.btnCorrection = new Button();
            this.tbIndexAnalyse = new DataTable();
            this.dataColumn39 = new DataColumn();
            this.dataColumn40 = new DataColumn();
            this.dataColumn41 = new DataColumn();
            this.tbStatsAnalyse = new DataTable();
            this.dataColumn42 = new DataColumn();
            this.dataColumn43 = new DataColumn();
            this.dataColumn44 = new DataColumn();
            this.dataColumn45 = new DataColumn();
            this.dataColumn46 = new DataColumn();
            this.ultraGroupBox9 = new UltraGroupBox();
            this.ultraGroupBox8 = new UltraGroupBox();
            this.ultraGrid2 = new UltraGrid();
            this.ultraGroupBox7 = new UltraGroupBox();
            this.chkOptIndices = new UltraCheckEditor();
            this.chkOptStatistics = new UltraCheckEditor();
            this.btnAnalyse = new Button();
            this.cmbTables = new UltraCombo();
            this.pnlAnalyseOpt = new Panel();
            this.rbComplete = new RadioButton();
            this.rbByTable = new RadioButton();
            this.ultraGroupBox6 = new UltraGroupBox();
            this.btnCancel = new Button();
            this.progressBar1 = new ProgressBar();
            this.ultraGrid4 = new UltraGrid();
            this.ultraLabel15 = new UltraLabel();
            this.ultraLabel14 = new UltraLabel();
            this.ultraLabel13 = new UltraLabel();
            this.pictureBox4 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.ultraLabel11 = new UltraLabel();
            this.toolTipCritical = new ToolTip(this.components);
            this.txtDiaVidDoc = new UltraNumericEditor();
            this.txtQtdRegLimLoo = new UltraNumericEditor();
            this.txtTotDiaExc = new UltraNumericEditor();
            this.dataColumn47 = new DataColumn();
            this.ultraTabPageControl11 = new UltraTabPageControl();
            this.groupBox10 = new GroupBox();
            this.toolStrip4 = new ToolStrip();
            this.btnAddInputConnection = new ToolStripButton();
            this.btnEditInputConnection = new ToolStripButton();
            this.btnRemoveInputConnection = new ToolStripButton();
            this.ultraLabel18 = new UltraLabel();
            this.gridConnections = new UltraGrid();
            this.chkEnableInputCleaningConfig = new UltraCheckEditor();
            this.btnSaveInputCleanningConfig = new Button();
            this.tbInputConnections = new DataTable();
            this.dataColumn48 = new DataColumn();
            this.dataColumn49 = new DataColumn();
            this.dataColumn50 = new DataColumn();
            this.dataColumn51 = new DataColumn();
            this.dataColumn52 = new DataColumn();
            this.dataColumn53 = new DataColumn();
            this.SuspendLayout();
            // The data set's tables in the order the code indexes them (0 indexes, 1 schedules, 2 Cold databases), each with
            // the columns its rows are added with and read by; the grids and combos show them.
            this.dsDbMaintenance.DataSetName = "dsDbMaintenance";
            this.dsDbMaintenance.Tables.AddRange(new DataTable[] {
                this.tbIndexes, this.tbIdxSched, this.tbCold, this.tbCleaningJobs, this.tbExecHistory, this.tbLastExecDetail, this.tbIndexHistory, this.tbStatisticsHistory, this.tbAdjustJobs, this.tbIndexAnalyse, this.tbStatsAnalyse, this.tbInputConnections });
            this.tbIndexes.TableName = "tbIndexes";
            this.tbIndexes.Columns.AddRange(new DataColumn[] { this.dataColumn1, this.dataColumn2, this.dataColumn3, this.dataColumn4, this.dataColumn5, this.dataColumn6, this.dataColumn7, this.dataColumn13, this.dataColumn14 });
            this.dataColumn1.ColumnName = "Select";
            this.dataColumn1.DataType = typeof(bool);
            this.dataColumn2.ColumnName = "table";
            this.dataColumn3.ColumnName = "index";
            this.dataColumn4.ColumnName = "columns";
            this.dataColumn5.ColumnName = "information";
            this.dataColumn6.ColumnName = "script";
            this.dataColumn7.ColumnName = "enabled";
            this.dataColumn7.DataType = typeof(bool);
            this.dataColumn13.ColumnName = "database";
            this.dataColumn14.ColumnName = "dropScript";
            this.tbIdxSched.TableName = "tbIdxSched";
            this.tbIdxSched.Columns.AddRange(new DataColumn[] { this.dataColumn8, this.dataColumn9, this.dataColumn10, this.dataColumn11, this.dataColumn15 });
            this.dataColumn8.ColumnName = "selected";
            this.dataColumn8.DataType = typeof(bool);
            this.dataColumn9.ColumnName = "name";
            this.dataColumn10.ColumnName = "date";
            this.dataColumn11.ColumnName = "script";
            this.dataColumn15.ColumnName = "database";
            this.tbCold.TableName = "tbCold";
            this.tbCold.Columns.AddRange(new DataColumn[] { this.dataColumn12 });
            this.dataColumn12.ColumnName = "database";
            this.tbCleaningJobs.TableName = "tbCleaningJobs";
            this.tbCleaningJobs.Columns.AddRange(new DataColumn[] { this.dataColumn16, this.dataColumn17, this.dataColumn29, this.dataColumn47 });
            this.dataColumn16.ColumnName = "job";
            this.dataColumn17.ColumnName = "days";
            this.dataColumn29.ColumnName = "start";
            this.dataColumn47.ColumnName = "duration";
            this.tbExecHistory.TableName = "tbExecHistory";
            this.tbExecHistory.Columns.AddRange(new DataColumn[] { this.dataColumn18, this.dataColumn19, this.dataColumn20, this.dataColumn21 });
            this.dataColumn18.ColumnName = "id";
            this.dataColumn19.ColumnName = "start";
            this.dataColumn20.ColumnName = "end";
            this.dataColumn21.ColumnName = "status";
            this.tbLastExecDetail.TableName = "tbLastExecDetail";
            this.tbLastExecDetail.Columns.AddRange(new DataColumn[] { this.dataColumn25, this.dataColumn26, this.dataColumn27, this.dataColumn28 });
            this.dataColumn25.ColumnName = "messageId";
            this.dataColumn26.ColumnName = "cleaningId";
            this.dataColumn27.ColumnName = "time";
            this.dataColumn28.ColumnName = "message";
            this.tbIndexHistory.TableName = "tbIndexHistory";
            this.tbIndexHistory.Columns.AddRange(new DataColumn[] { this.dataColumn22, this.dataColumn23, this.dataColumn24, this.dataColumn30 });
            this.dataColumn22.ColumnName = "execution";
            this.dataColumn23.ColumnName = "table";
            this.dataColumn24.ColumnName = "index";
            this.dataColumn30.ColumnName = "fragmentation";
            this.tbStatisticsHistory.TableName = "tbStatisticsHistory";
            this.tbStatisticsHistory.Columns.AddRange(new DataColumn[] { this.dataColumn31, this.dataColumn32, this.dataColumn33, this.dataColumn34 });
            this.dataColumn31.ColumnName = "execution";
            this.dataColumn32.ColumnName = "table";
            this.dataColumn33.ColumnName = "statistic";
            this.dataColumn34.ColumnName = "update";
            this.tbAdjustJobs.TableName = "tbAdjustJobs";
            this.tbAdjustJobs.Columns.AddRange(new DataColumn[] { this.dataColumn35, this.dataColumn36, this.dataColumn37, this.dataColumn38 });
            this.dataColumn35.ColumnName = "job";
            this.dataColumn36.ColumnName = "days";
            this.dataColumn37.ColumnName = "start";
            this.dataColumn38.ColumnName = "duration";
            this.tbIndexAnalyse.TableName = "tbIndexAnalyse";
            this.tbIndexAnalyse.Columns.AddRange(new DataColumn[] { this.dataColumn39, this.dataColumn40, this.dataColumn41, this.dataColumn46 });
            this.dataColumn39.ColumnName = "index";
            this.dataColumn40.ColumnName = "table";
            this.dataColumn41.ColumnName = "fragmentation";
            this.dataColumn46.ColumnName = "status";
            this.dataColumn46.DataType = typeof(Image);
            this.tbStatsAnalyse.TableName = "tbStatsAnalyse";
            this.tbStatsAnalyse.Columns.AddRange(new DataColumn[] { this.dataColumn42, this.dataColumn43, this.dataColumn44, this.dataColumn45 });
            this.dataColumn42.ColumnName = "statistic";
            this.dataColumn43.ColumnName = "table";
            this.dataColumn44.ColumnName = "date";
            this.dataColumn45.ColumnName = "status";
            this.dataColumn45.DataType = typeof(Image);
            this.tbInputConnections.TableName = "tbInputConnections";
            this.tbInputConnections.Columns.AddRange(new DataColumn[] { this.dataColumn48, this.dataColumn49, this.dataColumn50, this.dataColumn51, this.dataColumn52, this.dataColumn53 });
            this.dataColumn48.ColumnName = "id";
            this.dataColumn49.ColumnName = "connection";
            this.dataColumn50.ColumnName = "start";
            this.dataColumn51.ColumnName = "duration";
            this.dataColumn52.ColumnName = "retention";
            this.dataColumn53.ColumnName = "limit";
            this.gridIndexes.DataSource = this.tbIndexes;
            this.gridSchedules.DataSource = this.tbIdxSched;
            this.gridJobs.DataSource = this.tbCleaningJobs;
            this.gridHistory.DataSource = this.tbExecHistory;
            this.ultraGrid3.DataSource = this.tbLastExecDetail;
            this.gridIndexHistory.DataSource = this.tbIndexHistory;
            this.gridStatsHistory.DataSource = this.tbStatisticsHistory;
            this.gridAdjustJobs.DataSource = this.tbAdjustJobs;
            this.ultraGrid2.DataSource = this.tbIndexAnalyse;
            this.ultraGrid4.DataSource = this.tbStatsAnalyse;
            this.gridConnections.DataSource = this.tbInputConnections;
            this.cmbDataBase.DisplayMember = "database";
            this.cmbDataBase.ValueMember = "database";
            this.cmbDataBase.DataSource = this.tbCold;
            this.cmbAgDatabase.DisplayMember = "database";
            this.cmbAgDatabase.ValueMember = "database";
            this.cmbAgDatabase.DataSource = this.tbCold;
            this.ultraGroupBox22.Name = "ultraGroupBox22";
            this.ultraGroupBox22.Text = "ultraGroupBox22";
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Text = "ultraLabel8";
            this.ultraLabel8.AutoSize = true;
            this.pictureBox11.Name = "pictureBox11";
            this.btnTestDatabaseConnection.Name = "btnTestDatabaseConnection";
            this.btnTestDatabaseConnection.Text = "btnTestDatabaseConnection";
            this.btnTestDatabaseConnection.AutoSize = true;
            this.txtPassword.Name = "txtPassword";
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Text = "ultraLabel10";
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Text = "ultraLabel12";
            this.ultraLabel12.AutoSize = true;
            this.txtUser.Name = "txtUser";
            this.miniToolStrip.Name = "miniToolStrip";
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Text = "ultraGroupBox3";
            this.prgBar.Name = "prgBar";
            this.groupActions.Name = "groupActions";
            this.groupActions.Text = "groupActions";
            this.button1.Name = "button1";
            this.button1.Text = "button1";
            this.button1.AutoSize = true;
            this.cmbDateExecute.Name = "cmbDateExecute";
            this.rdbExecuteOn.Name = "rdbExecuteOn";
            this.rdbExecuteOn.Text = "rdbExecuteOn";
            this.rdbExecuteOn.AutoSize = true;
            this.rdbExecuteNow.Name = "rdbExecuteNow";
            this.rdbExecuteNow.Text = "rdbExecuteNow";
            this.rdbExecuteNow.AutoSize = true;
            this.rdbGenerateScript.Name = "rdbGenerateScript";
            this.rdbGenerateScript.Text = "rdbGenerateScript";
            this.rdbGenerateScript.AutoSize = true;
            this.groupPendentIndex.Name = "groupPendentIndex";
            this.groupPendentIndex.Text = "groupPendentIndex";
            this.cmbDataBase.Name = "cmbDataBase";
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Text = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.toolStripInv.Name = "toolStripInv";
            this.gridIndexes.Name = "gridIndexes";
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Text = "btnSearch";
            this.btnSearch.AutoSize = true;
            this.rdbProcessamento.Name = "rdbProcessamento";
            this.rdbProcessamento.Text = "rdbProcessamento";
            this.rdbProcessamento.AutoSize = true;
            this.rdbCold.Name = "rdbCold";
            this.rdbCold.Text = "rdbCold";
            this.rdbCold.AutoSize = true;
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Text = "ultraGroupBox2";
            this.btnCancelSelecteds.Name = "btnCancelSelecteds";
            this.btnCancelSelecteds.Text = "btnCancelSelecteds";
            this.btnCancelSelecteds.AutoSize = true;
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Text = "ultraGroupBox1";
            this.cmbAgDatabase.Name = "cmbAgDatabase";
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Text = "ultraLabel2";
            this.ultraLabel2.AutoSize = true;
            this.toolStrip1.Name = "toolStrip1";
            this.gridSchedules.Name = "gridSchedules";
            this.btnAgSearch.Name = "btnAgSearch";
            this.btnAgSearch.Text = "btnAgSearch";
            this.btnAgSearch.AutoSize = true;
            this.rdbAgProcessmento.Name = "rdbAgProcessmento";
            this.rdbAgProcessmento.Text = "rdbAgProcessmento";
            this.rdbAgProcessmento.AutoSize = true;
            this.rdbAgCold.Name = "rdbAgCold";
            this.rdbAgCold.Text = "rdbAgCold";
            this.rdbAgCold.AutoSize = true;
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Text = "ultraLabel7";
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Text = "ultraLabel6";
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Text = "ultraLabel5";
            this.ultraLabel5.AutoSize = true;
            this.txtVersion.Name = "txtVersion";
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Text = "ultraLabel3";
            this.ultraLabel3.AutoSize = true;
            this.btnUpdateScripts.Name = "btnUpdateScripts";
            this.btnUpdateScripts.Text = "btnUpdateScripts";
            this.btnUpdateScripts.AutoSize = true;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "btnSave";
            this.btnSave.AutoSize = true;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "groupBox4";
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Text = "groupBox5";
            this.toolStrip.Name = "toolStrip";
            this.gridJobs.Name = "gridJobs";
            this.chkRemoveRejecteds.Name = "chkRemoveRejecteds";
            this.chkRemoveRejecteds.Text = "chkRemoveRejecteds";
            this.chkRemoveRejecteds.AutoSize = true;
            this.chkLimTLog.Name = "chkLimTLog";
            this.chkLimTLog.Text = "chkLimTLog";
            this.chkLimTLog.AutoSize = true;
            this.chkBulkLogged.Name = "chkBulkLogged";
            this.chkBulkLogged.Text = "chkBulkLogged";
            this.chkBulkLogged.AutoSize = true;
            this.chkTipLimTLog.Name = "chkTipLimTLog";
            this.chkTipLimTLog.Text = "chkTipLimTLog";
            this.chkTipLimTLog.AutoSize = true;
            this.txtDirBkpTLog.Name = "txtDirBkpTLog";
            this.txtNomJobTLog.Name = "txtNomJobTLog";
            this.labelDirBackup.Name = "labelDirBackup";
            this.labelDirBackup.Text = "labelDirBackup";
            this.labelDirBackup.AutoSize = true;
            this.btnDirBkpTLog.Name = "btnDirBkpTLog";
            this.btnDirBkpTLog.Text = "btnDirBkpTLog";
            this.btnDirBkpTLog.AutoSize = true;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Text = "btnUpdate";
            this.btnUpdate.AutoSize = true;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "groupBox2";
            this.ultraGrid3.Name = "ultraGrid3";
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "groupBox1";
            this.gridHistory.Name = "gridHistory";
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Text = "ultraGroupBox4";
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "groupBox3";
            this.toolStrip2.Name = "toolStrip2";
            this.gridAdjustJobs.Name = "gridAdjustJobs";
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Text = "groupBox6";
            this.chkAdjustLimTLog.Name = "chkAdjustLimTLog";
            this.chkAdjustLimTLog.Text = "chkAdjustLimTLog";
            this.chkAdjustLimTLog.AutoSize = true;
            this.chkAdjustTipLimTLog.Name = "chkAdjustTipLimTLog";
            this.chkAdjustTipLimTLog.Text = "chkAdjustTipLimTLog";
            this.chkAdjustTipLimTLog.AutoSize = true;
            this.txtAdjustDirBkpTLog.Name = "txtAdjustDirBkpTLog";
            this.txtAdjustNomeJobTLog.Name = "txtAdjustNomeJobTLog";
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Text = "ultraLabel4";
            this.ultraLabel4.AutoSize = true;
            this.btnAdjustBkpLogDir.Name = "btnAdjustBkpLogDir";
            this.btnAdjustBkpLogDir.Text = "btnAdjustBkpLogDir";
            this.btnAdjustBkpLogDir.AutoSize = true;
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Text = "ultraLabel9";
            this.ultraLabel9.AutoSize = true;
            this.txtAdjustVersion.Name = "txtAdjustVersion";
            this.btnAdjustSave.Name = "btnAdjustSave";
            this.btnAdjustSave.Text = "btnAdjustSave";
            this.btnAdjustSave.AutoSize = true;
            this.btnAdjustUpdateScript.Name = "btnAdjustUpdateScript";
            this.btnAdjustUpdateScript.Text = "btnAdjustUpdateScript";
            this.btnAdjustUpdateScript.AutoSize = true;
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Text = "ultraGroupBox5";
            this.btnUpdateAdjustGrids.Name = "btnUpdateAdjustGrids";
            this.btnUpdateAdjustGrids.Text = "btnUpdateAdjustGrids";
            this.btnUpdateAdjustGrids.AutoSize = true;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Text = "groupBox7";
            this.gridStatsHistory.Name = "gridStatsHistory";
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Text = "groupBox8";
            this.gridIndexHistory.Name = "gridIndexHistory";
            this.panInfo.Name = "panInfo";
            this.pictureBox1.Name = "pictureBox1";
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Text = "lbInfo";
            this.lbInfo.AutoSize = true;
            this.btnCorrection.Name = "btnCorrection";
            this.btnCorrection.Text = "btnCorrection";
            this.btnCorrection.AutoSize = true;
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Text = "ultraGroupBox9";
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Text = "ultraGroupBox8";
            this.ultraGrid2.Name = "ultraGrid2";
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Text = "ultraGroupBox7";
            this.chkOptIndices.Name = "chkOptIndices";
            this.chkOptIndices.Text = "chkOptIndices";
            this.chkOptIndices.AutoSize = true;
            this.chkOptStatistics.Name = "chkOptStatistics";
            this.chkOptStatistics.Text = "chkOptStatistics";
            this.chkOptStatistics.AutoSize = true;
            this.btnAnalyse.Name = "btnAnalyse";
            this.btnAnalyse.Text = "btnAnalyse";
            this.btnAnalyse.AutoSize = true;
            this.cmbTables.Name = "cmbTables";
            this.pnlAnalyseOpt.Name = "pnlAnalyseOpt";
            this.rbComplete.Name = "rbComplete";
            this.rbComplete.Text = "rbComplete";
            this.rbComplete.AutoSize = true;
            this.rbByTable.Name = "rbByTable";
            this.rbByTable.Text = "rbByTable";
            this.rbByTable.AutoSize = true;
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Text = "ultraGroupBox6";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.AutoSize = true;
            this.progressBar1.Name = "progressBar1";
            this.ultraGrid4.Name = "ultraGrid4";
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Text = "ultraLabel15";
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Text = "ultraLabel14";
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Text = "ultraLabel13";
            this.ultraLabel13.AutoSize = true;
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox2.Name = "pictureBox2";
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Text = "ultraLabel11";
            this.ultraLabel11.AutoSize = true;
            this.txtDiaVidDoc.Name = "txtDiaVidDoc";
            this.txtQtdRegLimLoo.Name = "txtQtdRegLimLoo";
            this.txtTotDiaExc.Name = "txtTotDiaExc";
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Text = "groupBox10";
            this.toolStrip4.Name = "toolStrip4";
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Text = "ultraLabel18";
            this.ultraLabel18.AutoSize = true;
            this.gridConnections.Name = "gridConnections";
            this.chkEnableInputCleaningConfig.Name = "chkEnableInputCleaningConfig";
            this.chkEnableInputCleaningConfig.Text = "chkEnableInputCleaningConfig";
            this.chkEnableInputCleaningConfig.AutoSize = true;
            this.btnSaveInputCleanningConfig.Name = "btnSaveInputCleanningConfig";
            this.btnSaveInputCleanningConfig.Text = "btnSaveInputCleanningConfig";
            this.btnSaveInputCleanningConfig.AutoSize = true;
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl3);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl1);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl2);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl4);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl5);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl6);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl7);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl8);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl9);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl10);
            this.tabDbMaintenance.Controls.Add(this.ultraTabPageControl11);
            this.tabDbMaintenance.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl3", Text = "ultraTabPageControl3", TabPage = this.ultraTabPageControl3 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl1", Text = "ultraTabPageControl1", TabPage = this.ultraTabPageControl1 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl2", Text = "ultraTabPageControl2", TabPage = this.ultraTabPageControl2 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl4", Text = "ultraTabPageControl4", TabPage = this.ultraTabPageControl4 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl5", Text = "ultraTabPageControl5", TabPage = this.ultraTabPageControl5 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl6", Text = "ultraTabPageControl6", TabPage = this.ultraTabPageControl6 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl7", Text = "ultraTabPageControl7", TabPage = this.ultraTabPageControl7 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl8", Text = "ultraTabPageControl8", TabPage = this.ultraTabPageControl8 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl9", Text = "ultraTabPageControl9", TabPage = this.ultraTabPageControl9 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl10", Text = "ultraTabPageControl10", TabPage = this.ultraTabPageControl10 },
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl11", Text = "ultraTabPageControl11", TabPage = this.ultraTabPageControl11 } });
            this.tabDbMaintenance.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabDbMaintenance.Height = 30;
            this.btnTestDatabaseConnection.Click += this.btnTestDatabaseConnection_Click;
            this.gridIndexes.DoubleClickRow += this.gridIndexes_DoubleClickRow;
            this.btnCheckAllInv.Click += this.btnCheckAllInv_Click;
            this.btnUnCheckAllInv.Click += this.btnUnCheckAllInv_Click;
            this.button1.Click += this.button1_Click;
            this.btnAgSearch.Click += this.btnAgSearch_Click;
            this.tsbCheckAll.Click += this.tsbCheckAll_Click;
            this.tsbUncheckAll.Click += this.tsbUncheckAll_Click;
            this.btnCancelSelecteds.Click += this.btnCancelSelecteds_Click;
            this.gridSchedules.DoubleClickRow += this.gridSchedules_DoubleClickRow;
            this.cmbDataBase.ValueChanged += this.cmbDataBase_ValueChanged;
            this.cmbAgDatabase.ValueChanged += this.cmbAgDataBase_ValueChanged;
            this.rdbExecuteOn.CheckedChanged += this.rdb_CheckedChanged;
            this.rdbExecuteNow.CheckedChanged += this.rdb_CheckedChanged;
            this.rdbGenerateScript.CheckedChanged += this.rdb_CheckedChanged;
            this.rdbProcessamento.CheckedChanged += this.table_CheckChanged;
            this.rdbCold.CheckedChanged += this.table_CheckChanged;
            this.rdbAgProcessmento.CheckedChanged += this.tableAg_CheckChanged;
            this.rdbAgCold.CheckedChanged += this.tableAg_CheckChanged;
            this.btnSave.Click += this.btnSave_Click;
            this.btnUpdateScripts.Click += this.btnUpdateScripts_Click;
            this.ultraTabControl1.SelectedTabChanged += this.ultraTabControl1_SelectedTabChanged;
            this.ultraTabControl2.SelectedTabChanged += this.ultraTabControl2_SelectedTabChanged;
            this.ultraGrid2.MouseDoubleClick += this.ultraGrid2_MouseDoubleClick;
            this.ultraTabPageControl4.Leave += this.ultraTabPageControl4_Leave;
            this.btnDirBkpTLog.Click += this.btnDirBkpTLog_Click;
            this.btnSearch.Click += this.btnSearch_Click;
            this.rdbExecuteOn.Click += this.rdbExecuteOn_Click;
            this.btnAddJob.Click += this.btnAddJob_Click;
            this.btnEditJob.Click += this.btnEditJob_Click;
            this.btnRemoveJob.Click += this.btnRemoveJob_Click;
            this.btnRefreshConnections.Click += this.btnRefreshConnections_Click;
            this.gridHistory.DoubleClickRow += this.gridHistory_DoubleClickRow;
            this.btnUpdateAdjustGrids.Click += this.btnUpdateAdjustGrids_Click;
            this.btnAdjustSave.Click += this.btnAdjustSave_Click;
            this.btnAdjustBkpLogDir.Click += this.btnAdjustBkpLogDir_Click;
            this.btnAddAdjustJob.Click += this.btnAddAdjustJob_Click;
            this.btnEditAdjustJob.Click += this.btnEditAdjustJob_Click;
            this.btnRemoveAdjustJob.Click += this.btnRemoveAdjustJob_Click;
            this.btnUpdateAdjustJobs.Click += this.btnUpdateAdjustJobs_Click;
            this.btnAnalyse.Click += this.btnAnalyse_Click;
            this.btnCancel.Click += this.btnCancel_Click;
            this.btnCorrection.Click += this.btnCorrection_Click;
            this.btnAddInputConnection.Click += this.btnAddInputConnection_Click;
            this.btnRemoveInputConnection.Click += this.btnRemoveInputConnection_Click;
            this.btnEditInputConnection.Click += this.btnEditInputConnection_Click;
            this.btnSaveInputCleanningConfig.Click += this.btnSaveInputCleanningConfig_Click;
            this.ultraTabPageControl11.Leave += this.ultraTabPageControl11_Leave;
            this.chkEnableInputCleaningConfig.CheckedChanged += this.chkEnableInputCleaningConfig_CheckedChanged;
            this.gridConnections.DoubleClickRow += this.gridConnections_DoubleClickRow;
            // each set of radio buttons is a choice of its own (radio buttons of one container exclude each other)
            System.Windows.Forms.Control Choice(params System.Windows.Forms.Control[] buttons)
            {
                var choice = new System.Windows.Forms.FlowLayoutPanel { AutoSize = true };
                choice.Controls.AddRange(buttons);
                return choice;
            }
            var layout = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Fill, AutoScroll = true };
            layout.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.ultraGroupBox22,
                this.ultraLabel8,
                this.pictureBox11,
                this.btnTestDatabaseConnection,
                this.txtPassword,
                this.ultraLabel10,
                this.ultraLabel12,
                this.txtUser,
                this.miniToolStrip,
                this.ultraGroupBox3,
                this.prgBar,
                this.groupActions,
                this.button1,
                this.cmbDateExecute,
                Choice(this.rdbExecuteOn, this.rdbExecuteNow, this.rdbGenerateScript),
                this.groupPendentIndex,
                this.cmbDataBase,
                this.ultraLabel1,
                this.toolStripInv,
                this.gridIndexes,
                this.btnSearch,
                Choice(this.rdbProcessamento, this.rdbCold),
                this.ultraGroupBox2,
                this.btnCancelSelecteds,
                this.ultraGroupBox1,
                this.cmbAgDatabase,
                this.ultraLabel2,
                this.toolStrip1,
                this.gridSchedules,
                this.btnAgSearch,
                Choice(this.rdbAgProcessmento, this.rdbAgCold),
                this.ultraLabel7,
                this.ultraLabel6,
                this.ultraLabel5,
                this.txtVersion,
                this.ultraLabel3,
                this.btnUpdateScripts,
                this.btnSave,
                this.groupBox4,
                this.groupBox5,
                this.toolStrip,
                this.gridJobs,
                this.chkRemoveRejecteds,
                this.chkLimTLog,
                this.chkBulkLogged,
                this.chkTipLimTLog,
                this.txtDirBkpTLog,
                this.txtNomJobTLog,
                this.labelDirBackup,
                this.btnDirBkpTLog,
                this.btnUpdate,
                this.groupBox2,
                this.ultraGrid3,
                this.groupBox1,
                this.gridHistory,
                this.ultraGroupBox4,
                this.groupBox3,
                this.toolStrip2,
                this.gridAdjustJobs,
                this.groupBox6,
                this.chkAdjustLimTLog,
                this.chkAdjustTipLimTLog,
                this.txtAdjustDirBkpTLog,
                this.txtAdjustNomeJobTLog,
                this.ultraLabel4,
                this.btnAdjustBkpLogDir,
                this.ultraLabel9,
                this.txtAdjustVersion,
                this.btnAdjustSave,
                this.btnAdjustUpdateScript,
                this.ultraGroupBox5,
                this.btnUpdateAdjustGrids,
                this.groupBox7,
                this.gridStatsHistory,
                this.groupBox8,
                this.gridIndexHistory,
                this.panInfo,
                this.pictureBox1,
                this.lbInfo,
                this.btnCorrection,
                this.ultraGroupBox9,
                this.ultraGroupBox8,
                this.ultraGrid2,
                this.ultraGroupBox7,
                this.chkOptIndices,
                this.chkOptStatistics,
                this.btnAnalyse,
                this.cmbTables,
                this.pnlAnalyseOpt,
                this.rbComplete,
                this.rbByTable,
                this.ultraGroupBox6,
                this.btnCancel,
                this.progressBar1,
                this.ultraGrid4,
                this.ultraLabel15,
                this.ultraLabel14,
                this.ultraLabel13,
                this.pictureBox4,
                this.pictureBox3,
                this.pictureBox2,
                this.ultraLabel11,
                this.txtDiaVidDoc,
                this.txtQtdRegLimLoo,
                this.txtTotDiaExc,
                this.groupBox10,
                this.toolStrip4,
                this.ultraLabel18,
                this.gridConnections,
                this.chkEnableInputCleaningConfig,
                this.btnSaveInputCleanningConfig });
            this.Controls.Add(layout);
            this.Controls.Add(this.tabDbMaintenance);
            this.Name = "DbMaintenanceControl";
            this.Size = new System.Drawing.Size(900, 600);
            this.ResumeLayout(false);
        }
    }
}

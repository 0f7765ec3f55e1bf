/*
 * A Windows Forms control for searching document records by date range and job and choosing which
 * to extract. The constructor builds the designer controls with _settings set to true, defaults
 * every date editor to today, hooks the grids' check-box handlers and fills the job combo boxes,
 * then resolves its service fields and clears _settings. DoOperationInv checks the date pair of
 * the current tab and enables or disables the search buttons to match. btnSearchInv_Click fills
 * _filterDocuments from the log-document service and turns each entry into a row of the
 * invalid-document grid. The selection counters and _selectedJobsOutput/_selectedJobsInput are
 * shared by the handlers and drive the button states and the job text boxes.
 */
using log4net;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using TORRELIO.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Base;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Base;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.New.Core.Business.Extractor.SdkCertificado;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.Tool;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ExecutionScheduleItem;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.ProcessedDocument;
using JalvaTec.Services.Util;
using JalvaTec.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    public partial class ExtractDocumentControl : UserControl
    {
        /// <summary>
        /// Job IDs last accepted in SelectJobsDialog for the output (Saida) type. They are passed
        /// back into the dialog as its starting selection and are replaced by the dialog's list
        /// when the dialog is accepted.
        /// </summary>
        private List<int> _selectedJobsOutput = new List<int>();
        /// <summary>
        /// Same role as _selectedJobsOutput, but for the entry (Entrada) type, which
        /// btnSelectJobs_Click uses whenever the selected tab is not index 1.
        /// </summary>
        private List<int> _selectedJobsInput = new List<int>();
        /// <summary>
        /// Date range shared by the invalid-document and invalid-entry tabs. DoOperationInv writes
        /// both dates before it compares them, so a rejected range still stays in the filter.
        /// </summary>
        public DatabaseManagementFilterVO _filter = new DatabaseManagementFilterVO();
        private ILogDocumentService _service;
        private IProcessService _processService;
        private IEntryDocumentsService _entryService;
        private ITorrelioJobService _jobService;
        /// <summary>
        /// Counts of ticked rows for each grid. VerifyEnableButtons turns each count into the
        /// enabled state of that grid's buttons.
        /// </summary>
        private int _invalidSelected;
        private int _invalidEntrySelected;
        private int _processedSelected;
        private int _entrySelected;
        private string lastPath;
        /// <summary>
        /// Guard flag that is true while the constructor sets up controls, so DoOperationInv
        /// returns at once instead of validating editors that are only half set up.
        /// </summary>
        private bool _settings;
        private IDictionary<long, List<EventGridInfo>> _eventDocument = new Dictionary<long, List<EventGridInfo>>();
        /// <summary>
        /// Results of the last invalid-document search. Each entry pairs a filter record with its
        /// job name and becomes one grid row.
        /// </summary>
        private List<LogFilterDocumentJobVO> _filterDocuments = new List<LogFilterDocumentJobVO>();

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dataset behind the invalid-document grid. Its tbInvalidDocument table takes rows in the
        /// positional column order used by btnSearchInv_Click.
        /// </summary>
        private System.Data.DataSet dsDocument;
        private System.Data.DataTable tbInvalidDocument;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
        private System.Data.DataColumn dataColumn8;
        private System.Windows.Forms.FolderBrowserDialog directoryDialog;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridInvalidDocuments;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStripInv;
        private System.Windows.Forms.ToolStripButton btnCheckAllInv;
        private System.Windows.Forms.ToolStripButton btnUnCheckAllInv;
        private System.Windows.Forms.ToolStripButton btnExtractInv;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton btnSearchInv;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
        private System.Windows.Forms.ToolStripButton btnDeleteInv;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStrip toolStripProc;
        private System.Windows.Forms.ToolStripButton btnCheckAllProc;
        private System.Windows.Forms.ToolStripButton btnUnCheckAllProc;
        private System.Windows.Forms.ToolStripButton btnExtractProc;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraButton btnSearchProc;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileName;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osCompression;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinGrid.UltraGrid processedGrid;
        private System.Data.DataSet dsProcessed;
        private System.Data.DataTable tbProcessedDocs;
        private System.Data.DataColumn processid;
        private System.Data.DataColumn jobid;
        private System.Data.DataColumn jobname;
        private System.Data.DataColumn filename;
        private System.Data.DataColumn startdate;
        private System.Data.DataColumn document;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ToolStrip toolStripLot;
        private System.Windows.Forms.ToolStripButton btnCheckAllLot;
        private System.Windows.Forms.ToolStripButton btnUnCheckAllLot;
        private System.Windows.Forms.ToolStripButton btnExtractLot;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
        private System.Windows.Forms.Label label4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLotContent;
        private Infragistics.Win.Misc.UltraButton btnSearchLot;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbJob;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox7;
        private System.Windows.Forms.Label label11;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameEntry;
        private Infragistics.Win.Misc.UltraButton btnSearchEntry;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo ultraCalendarCombo1;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo ultraCalendarCombo2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor2;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo ultraCalendarCombo3;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo ultraCalendarCombo4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox8;
        private System.Windows.Forms.Panel panel7;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridEntryDocuments;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnCheckAllEntry;
        private System.Windows.Forms.ToolStripButton btnUncheckAllEntry;
        private System.Windows.Forms.ToolStripButton btnExtractEntry;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private System.Data.DataSet dsEntryDocuments;
        private System.Data.DataTable tbEntryDocuments;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox10;
        private System.Windows.Forms.Panel panel11;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridInvalidEntry;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnCheckAllInvEntry;
        private System.Windows.Forms.ToolStripButton btnUncheckAllInvEntry;
        private System.Windows.Forms.ToolStripButton btnExtractInvEntry;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.Misc.UltraButton btnSearchInvEntry;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private System.Windows.Forms.Panel panel9;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Data.DataSet dsInvalidEntry;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Windows.Forms.ComboBox cmbInvEntryJobs;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotID;
        private System.Windows.Forms.ComboBox cmbInvalidJob;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox11;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton btnCheckAllLotEvent;
        private System.Windows.Forms.ToolStripButton btnUnCheckAllLotEvent;
        private System.Windows.Forms.ToolStripButton btnExtractLotEvent;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox12;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotEventID;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private System.Windows.Forms.ComboBox cmbJobEvent;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLotEventContent;
        private Infragistics.Win.Misc.UltraButton btnSearchLotEvent;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private System.ComponentModel.BackgroundWorker bgWorkerEvent;
        private System.Data.DataSet dsEventGrid;
        private System.Data.DataTable dataTable3;
        private System.Data.DataColumn dataColumn24;
        private System.Data.DataColumn dataColumn25;
        private System.Data.DataColumn dataColumn26;
        private System.Data.DataSet dsLotEventGrid;
        private System.Data.DataTable dataTable2;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataColumn dataColumn21;
        private System.Data.DataColumn dataColumn22;
        private System.Data.DataColumn dataColumn23;
        private System.Data.DataSet dsCreatedLots;
        private System.Data.DataTable dataTable4;
        private System.Data.DataColumn dataColumn27;
        private System.Data.DataColumn dataColumn28;
        private System.Data.DataColumn dataColumn29;
        private System.Data.DataColumn dataColumn30;
        private System.Data.DataColumn dataColumn31;
        private Infragistics.Win.UltraWinGrid.UltraGrid eventGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid lotEventGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid lotGrid;
        private System.Windows.Forms.ListView detailsList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobs;
        private Infragistics.Win.Misc.UltraButton btnSelectJobs;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSerie;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDocumentKey;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNrDoc;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Infragistics.Win.Misc.UltraLabel ultraLabel22;
        private Infragistics.Win.Misc.UltraLabel ultraLabel23;
        private Infragistics.Win.Misc.UltraLabel ultraLabel24;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEntryJobs;
        private Infragistics.Win.Misc.UltraButton btnSelectEntryJobs;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSerieEntry;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDocumentKeyEntry;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNrDocEntry;
        private Infragistics.Win.Misc.UltraLabel ultraLabel25;
        private Infragistics.Win.Misc.UltraLabel ultraLabel26;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateStartDocInv;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateEndDocInv;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateEndEntryInv;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateStartEntryInv;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateEndProc;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateStartProc;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateEndEntry;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateStartEntry;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateStartLot;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cmbDateStartLotEvent;
        private System.Windows.Forms.ToolStripButton btnExport;
        private System.Data.DataColumn dataColumn32;
        private System.Data.DataColumn dataColumn33;

        public ExtractDocumentControl()
        {
            // InitializeComponent has to run first, because every later statement reads grid
            // layouts and editors that it creates.
            InitializeComponent();

            // Raised before any editor value is assigned, so DoOperationInv skips validation for
            // these assignments. It is cleared as the constructor's last step.
            _settings = true;
            cmbDateStartDocInv.Value = DateTime.Now.Date;
            // Column 7 of the invalid grid's first band is the selection check box:
            // btnSearchInv_Click puts false at index 7 of each row, and the handler attached next
            // reacts when it is ticked.
            cmbDateEndDocInv.Value = DateTime.Now.Date;
            ((Infragistics.Win.UltraWinGrid.UltraGrid)gridInvalidDocuments).DisplayLayout.Bands[0].Columns[7].Editor.ValueChanged += new EventHandler(InvalidCheckEditor_ValueChanged);
            // The processed, entry and invalid-entry grids attach their check handlers by the
            // column key "Select" rather than by index, so those band layouts must keep a column
            // with that key.
            cmbDateStartProc.Value = DateTime.Now.Date;
            cmbDateEndProc.Value = DateTime.Now.Date;
            ((Infragistics.Win.UltraWinGrid.UltraGrid)processedGrid).DisplayLayout.Bands[0].Columns["Select"].Editor.ValueChanged += new EventHandler(ProcessedCheckEditor_ValueChanged);
            ((Infragistics.Win.UltraWinGrid.UltraGrid)gridEntryDocuments).DisplayLayout.Bands[0].Columns["Select"].Editor.ValueChanged += new EventHandler(EntryCheckEditor_ValueChanged);
            ((Infragistics.Win.UltraWinGrid.UltraGrid)gridInvalidEntry).DisplayLayout.Bands[0].Columns["Select"].Editor.ValueChanged += new EventHandler(InvalidEntryCheckEditor_ValueChanged);

            Utility.SetGlobalGridProperties(processedGrid);
            cmbDateStartLot.Value = System.DateTime.Now.Date;
           
            // May disable the lot start date editor, which already holds today's date by this
            // point.
            CheckVersion();

            // The job lists load before the service fields below are assigned, so each loader
            // resolves its own service instance; _jobService is still null at this point.
            LoadDocumentJobs();

            LoadJobs();

            LoadEntryJobs();

            LoadEventsJobs();

            cmbDateStartEntry.Value = DateTime.Now.Date;
            cmbDateEndEntry.Value = DateTime.Now.Date;
            cmbDateStartEntryInv.Value = DateTime.Now.Date;
            cmbDateEndEntryInv.Value = DateTime.Now.Date;

            cmbDateStartLotEvent.Value = DateTime.Now.Date;


            // Each service is fetched from the connector factory singleton by its key and cast to
            // its interface. A key that maps to an object of another type would fail here with an
            // InvalidCastException.
            _service = (ILogDocumentService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);
            _processService = (IProcessService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Process);
            _entryService = (IEntryDocumentsService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.EntryDocument);
            _jobService = (ITorrelioJobService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            // From here on, DoOperationInv validates normally.
            _settings = false;
        }

        private void LoadDocumentJobs()
        {
            // FindAllTorrelioJobs returns a DataSet, and its first table becomes the combo's data
            // source.
            var dsJobs = ((ITorrelioJobService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob)).FindAllTorrelioJobs();
            var dr = dsJobs.Tables[0].NewRow();
            dr[1] = "Todos os Jobs";
            dsJobs.Tables[0].Rows.InsertAt(dr, 0);
            cmbInvalidJob.DataSource = dsJobs.Tables[0];
        }

        private void LoadJobs()
        {
            var dsJobs = ((ITorrelioJobService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob)).FindAllTorrelioJobs();
            // Unlike the invalid-document combo, this list gets no all-jobs row and lists only the
            // jobs the service returned.
            cmbJob.DataSource = dsJobs.Tables[0];
        }

        private void LoadEventsJobs()
        {
            var eventService = (IEventsExecutorService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.EventsExecutor);
            var allJobs = new List<SimpleJobVO>();
            allJobs.AddRange(eventService.GetAllJobsOfAllEventsExecutor());

            // Only jobs whose Kind yields a hash code of 1 reach the event combo. Copying into a
            // list first lets AddRange take whatever enumerable the executor service returns.
            cmbJobEvent.DataSource = allJobs.Where(x => x.Kind.GetHashCode() == 1).ToList();

        }

        private void LoadEntryJobs()
        {
            // Same placeholder pattern as LoadDocumentJobs, but over FindAllEntryJobs, for the
            // invalid-entry job combo.
            var dsJobs = ((ITorrelioJobService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob)).FindAllEntryJobs();
            var dr = dsJobs.Tables[0].NewRow();
            dr[1] = "Todos os Jobs";
            dsJobs.Tables[0].Rows.InsertAt(dr, 0);
            cmbInvEntryJobs.DataSource = dsJobs.Tables[0];
        }

        private void CheckVersion()
        {
            try
            {
                if (JalvaTec.Services.Util.RegConfig.Instance.SystemVersion.IndexOf("2.2.1.") != -1)
                {
                    this.cmbDateStartLot.Enabled = false;
                }
            }
            catch (Exception)
            {
                // Any failure while reading or searching the version, such as a null SystemVersion
                // throwing on IndexOf, is treated like that version and also disables the editor.
                this.cmbDateStartLot.Enabled = false;
            }

        }
        private void VerifyEnableButtons()
        {

            // Extract and delete on invalid documents need at least one ticked row. Export works
            // the other way: with _invalidSelected at 0, export is on and extract and delete are
            // off.
            this.btnExtractInv.Enabled = _invalidSelected > 0;
            this.btnDeleteInv.Enabled = _invalidSelected > 0;
            this.btnExport.Enabled = _invalidSelected <= 0;
            this.btnExtractProc.Enabled = _processedSelected > 0;
            this.btnExtractEntry.Enabled = _entrySelected > 0;
            this.btnExtractInvEntry.Enabled = _invalidEntrySelected > 0;
        }
        private void ValideFilterInv(object sender, EventArgs e)
        {
            // Sender and event arguments are ignored; every caller gets the same tab-based
            // validation.
            this.DoOperationInv();
        }

        private void DoOperationInv()
        {
            // Skips validation while the constructor is still assigning default values.
            if (this._settings)
            {
                return;
            }
            try
            {
                // Tab index 0 checks the invalid-document dates. Every other index, not only the
                // entry tab, falls through to the invalid-entry date pair.
                if (tabControl.SelectedTab.Index == 0)
                {
                    if (this.cmbDateStartDocInv.Value != null && this.cmbDateEndDocInv.Value != null)
                    {
                        this._filter.ProcessStartDate = (DateTime)this.cmbDateStartDocInv.Value;
                        this._filter.ProcessEndDate = (DateTime)this.cmbDateEndDocInv.Value;
                        // Equal dates pass and only a start later than the end is rejected. For
                        // example, start day 10 with end day 9 raises the error, while day 10 with
                        // day 10 passes.
                        if (this._filter.ProcessStartDate > this._filter.ProcessEndDate)
                        {
                            throw new BusinessException("A data inicial não pode ser maior que a data final.");
                        }
                    }
                    else
                    {
                        // Either editor being empty is an error, because the casts above need both
                        // values.
                        throw new BusinessException("Informe a data inicial e a data final.");
                    }
                }
                else
                {
                    if (this.cmbDateStartEntryInv.Value != null && this.cmbDateEndEntryInv.Value != null)
                    {
                        this._filter.ProcessStartDate = (DateTime)this.cmbDateStartEntryInv.Value;
                        this._filter.ProcessEndDate = (DateTime)this.cmbDateEndEntryInv.Value;
                        if (this._filter.ProcessStartDate > this._filter.ProcessEndDate)
                        {
                            throw new BusinessException("A data inicial não pode ser maior que a data final.");
                        }
                    }
                    else
                    {
                        throw new BusinessException("Informe a data inicial e a data final.");
                    }
                }




                // An empty message with MessageEnum.None clears any earlier validation error in
                // the main window before the search buttons are re-enabled.
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage(string.Empty, JalvaTec.Connector.Settings.Main.MessageEnum.None);

                this.btnSearchInv.Enabled = true;
                this.btnSearchInvEntry.Enabled = true;
            }
            catch (BusinessException ex)
            {
                // Both search buttons are disabled together, whichever tab failed, until a later
                // valid check re-enables them. Only BusinessException is caught here; other
                // exceptions propagate to the caller.
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage(ex.Message, JalvaTec.Connector.Settings.Main.MessageEnum.Error);
                this.btnSearchInv.Enabled = false;
                this.btnSearchInvEntry.Enabled = false;
            }
        }
        private void btnSearchInv_Click(object sender, EventArgs e)
        {
            // The grid is about to be rebuilt with every box unticked, so the count drops to 0.
            // VerifyEnableButtons then turns extract and delete off until rows are ticked again.
            this._invalidSelected = 0;
            VerifyEnableButtons();
            // A fresh list is handed to the service, which fills it. This also drops the results
            // of the previous search.
            _filterDocuments = new List<LogFilterDocumentJobVO>();
            // The start is used as stored (midnight when defaulted), while the end is pushed to
            // 23:59:59 of its day so the whole last day is included. For example, start and end
            // both set to day D cover D 00:00:00 to D 23:59:59.
            DateTime startDate = Convert.ToDateTime(this.cmbDateStartDocInv.Value);
            DateTime startDate2 = Convert.ToDateTime(this.cmbDateEndDocInv.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
            // The job filter is chosen by displayed text. The placeholder row means all jobs and
            // calls the overload without a job ID; any other text converts SelectedValue to an int
            // job ID.
            if (cmbInvalidJob.Text != "Todos os Jobs")
            {
                int jobId = Convert.ToInt32(cmbInvalidJob.SelectedValue);
                _service.FindAllLogFilter(_filterDocuments, jobId, startDate, startDate2);
            }
            else
            {
                _service.FindAllLogFilter(_filterDocuments, startDate, startDate2);
            }

            // Export follows whether anything was found, overriding the state VerifyEnableButtons
            // set above.
            btnExport.Enabled = _filterDocuments.Any();
            // With no matches, the old rows are cleared so stale results do not stay visible, and
            // a warning is shown before returning.
            if (_filterDocuments.Count == 0)
            {
                dsDocument.Tables["tbInvalidDocument"].Clear();
                MessageBox.Show("Não foi possível encontrar dados no intervalo de datas especificado.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // BeginUpdate suspends grid redrawing while rows are added. The finally block makes
            // sure EndUpdate runs even if adding a row throws.
            this.gridInvalidDocuments.BeginUpdate();
            try
            {
                // Clears every table in dsDocument, not only tbInvalidDocument, before refilling
                // it.
                this.dsDocument.Clear();
                foreach (var documentJob in _filterDocuments)
                {
                    var document = documentJob.Filter;
                    // Values are positional and must follow the table's column order. Index 7 is
                    // the unticked selection flag watched by the handler hooked in the
                    // constructor, and the job name comes from the wrapper rather than the filter
                    // record.
                    this.dsDocument.Tables["tbInvalidDocument"].Rows.Add(new object[]
                    {
                        document.FilterId,
                        document.ProcessId,
                        document.FileName,
                        document.Message,
                        document.FilterDate,
                        document.Jobid,
                        documentJob.JobName,
                        false,
                        document.Serie,
                        document.DocumentNumber
                    });
                }
            }
            finally
            {
                this.gridInvalidDocuments.EndUpdate();
            }
        }

        private void btnSelectJobs_Click(object sender, EventArgs e)
        {
            // Tab index 1 maps to the output type (Saida), and every other index maps to the entry
            // type (Entrada). That choice decides which stored list, text box and field are used
            // below.
            var sType = (tabControl.SelectedTab.Index == 1) ? StatisticsDocumentType.Saida : StatisticsDocumentType.Entrada;

            // The current list for that type is passed in as the dialog's starting selection.
            var dlg = new SelectJobsDialog(
                sType == StatisticsDocumentType.Saida ? _selectedJobsOutput : _selectedJobsInput,
                sType, true);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                string jobIds = string.Empty;
                // IDs are sorted and then joined with semicolons, with no trailing separator. A
                // selection of 12, 3 and 7 becomes "3;7;12", and an empty selection gives an empty
                // string.
                dlg.SelectedJobIds.Sort();
                for (int i = 0; i < dlg.SelectedJobIds.Count; i++)
                {
                    if (i > 0)
                        jobIds += ";";

                    jobIds += dlg.SelectedJobIds[i].ToString();
                }

                // The field for the chosen type is replaced with the dialog's list, and the
                // matching text box shows the joined IDs.
                if (sType == StatisticsDocumentType.Saida)
                {
                    _selectedJobsOutput = dlg.SelectedJobIds;
                    txtJobs.Text = jobIds;
                }
                else
                {
                    _selectedJobsInput = dlg.SelectedJobIds;
                    txtEntryJobs.Text = jobIds;
                }
            }

            // Runs after the dialog whether it was accepted or cancelled, so the filter is
            // re-checked even when nothing changed.
            ValidateFilter_Text(sender, e);
        }
    }
}

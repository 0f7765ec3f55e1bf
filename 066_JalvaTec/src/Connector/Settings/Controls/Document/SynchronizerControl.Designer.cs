using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using TORRELIO.Certificado.Sdk.Consulta;
using JalvaTec.Connector.Settings.Controls.Tools;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.Connector.Settings.Controls.Document {
    public partial class SynchronizerControl : UserControl, IProgressBarObserver {
        private List<ColdSyncInputDocumentsVO> _inputDocumentsToSync;
        private List<ColdSyncOutputDocumentsVO> _outputDocumentsToSync;
        private IColdSyncService _coldSyncService = (IColdSyncService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdSync);
        private IProcessService _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
        private ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
        private IColdService _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
        private IConnectorInstanceService connectorInstancesService = (IConnectorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ConnectorInstance);
        private IThreadTORRELIOJobService outExecutorService = (IThreadTORRELIOJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ThreadTORRELIOJob);

        #region Variáveis locais

        private ColdSyncFilter _filter = new ColdSyncFilter();
        private List<int> _selectedJobs = new List<int>();
        private Dictionary<long, TorrelioJobVO> _jobDictionary = new Dictionary<long, TorrelioJobVO>();
        private IDictionary<string, ServiceControllerStatus> _connectorServicesStatus = new Dictionary<string, ServiceControllerStatus>();
        private IDictionary<string, ServiceControllerStatus> _entryServicesStatus = new Dictionary<string, ServiceControllerStatus>();
        private IDictionary<long, ConnectorInstanceVO> _connectorInstances = new Dictionary<long, ConnectorInstanceVO>();
        private IDictionary<long, long> _outInstanceIdsByExecutor = new Dictionary<long, long>();
        private int _actualValue;
        private double _totalGridRows;
        private int _lastValue;

        #endregion

        private IContainer components;
        private DataSet dsSynchronizer;
        private DataTable tbPendingDBDocuments;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Panel panel2;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridDocuments;
        private Infragistics.Win.Misc.UltraGroupBox groupFilters;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
        private OpenFileDialog openFileDialog1;
        private Infragistics.Win.Misc.UltraLabel lblDocType;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cmbDateFinal;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton btnProcess;
        private Infragistics.Win.Misc.UltraButton btnSearch;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cmbDateStart;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Label lblMinDate;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar prgBar;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobs;
        private Infragistics.Win.Misc.UltraButton btnSelectJobs;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEmptyCold;
        private DataSet dsSGBD;
        private DataTable dataTable1;
        private DataColumn dataColumn10;
        private DataColumn dataColumn11;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarInfo ultraCalendarInfo1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox14;
        private System.Windows.Forms.RadioButton rbOutputDocuments;
        private System.Windows.Forms.RadioButton rbInputDocuments;
        private DataTable tbPendingDBDocumentsReject;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private DataTable tbPendingRepositoryDocuments;
        private DataColumn dataColumn8;
        private DataColumn dataColumn9;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataTable tbProcessResult;
        private DataColumn dataColumn14;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private DataColumn dataColumn19;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Panel panel6;
        private DataTable tbPendingEvents;
        private DataColumn dataColumn27;
        private DataColumn dataColumn28;
        private DataColumn dataColumn29;
        private DataColumn dataColumn30;
        private DataColumn dataColumn31;
        private DataColumn dataColumn32;
        private DataTable tbProcessResultEvents;
        private DataColumn dataColumn33;
        private DataColumn dataColumn34;
        private DataColumn dataColumn35;
        private DataColumn dataColumn36;
        private DataColumn dataColumn37;
        private ComboBox cmbJobType;
        private ComboBox cmbDocType;
        private Infragistics.Win.Misc.UltraLabel lblJobType;

        public SynchronizerControl() {
            InitializeComponent();

            //Seta data inicial e final no dia de hoje
            cmbDateStart.Value = DateTime.Now;
            cmbDateFinal.Value = DateTime.Now;
            this.cmbJobType.SelectedIndex = 0;
            this.cmbDocType.SelectedIndex = 0;

            //Configura o combo de SGBD's
            ConfigureSGDBComboBox();

            var entryInstanceService = (IEntryInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryInstance);
            this.rbInputDocuments.Enabled = entryInstanceService.FindAllEntryInstances().Any(instance => instance.Registered);

            var connectors = connectorInstancesService.FindAllConnectorInstances();
            connectors.AddRange(connectorInstancesService.FindAllNewConnectorInstances());
            var executors = outExecutorService.GetThreadTORRELIOJob();
            executors.AddRange(outExecutorService.GetNewThreadTORRELIOJob());
            foreach (var executor in executors) {
                if (executor.ConnectorInstanceId > 0)
                    _outInstanceIdsByExecutor[executor.id] = executor.ConnectorInstanceId;
            }

            foreach (var connector in connectors) {
                if(connector.Registered)
                    _connectorInstances[connector.Id] = connector;
            }
            this.DoOperation();
        }

        private void DoOperation() {
            try {
                btnProcess.Enabled = false;
                chkEmptyCold.Visible = rbInputDocuments.Checked;
                lblDocType.Visible = rbInputDocuments.Checked;
                cmbDocType.Visible = rbInputDocuments.Checked;
                lblJobType.Visible = rbOutputDocuments.Checked;
                cmbJobType.Visible = rbOutputDocuments.Checked;
                this.FillFilter();
                this.lblMinDate.Text = GetMinDate(cmbDocType.Text.Contains("Eventos"));

                #region Validações

                if (_selectedJobs.Count == 0)
                    throw new BusinessException("Deve haver pelo menos um Job selecionado");

                if (_filter.StartDate > _filter.EndDate)
                    throw new BusinessException("Data inicial não pode ser superior à data final.");

                DatabaseContext.Instance = null;

                #endregion Validações

                btnSearch.Enabled = true;
                Main.ConnectorMain.Instance.ShowMessage(string.Empty, Main.MessageEnum.None);
            } catch (BusinessException ex) {
                btnSearch.Enabled = false;
                Main.ConnectorMain.Instance.ShowMessage(ex.Message, Main.MessageEnum.Error);
            }
        }

        private void tabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e) {
            this.DoOperation();
        }

        private void SynchronizerControl_Leave(object sender, EventArgs e) {
            DatabaseContext.Instance = null;
        }

        private void FillFilter() {
            this._filter.ColdEmpty = chkEmptyCold.Checked;
            this._filter.JobIdList = _selectedJobs;
            this._filter.JobType = this.cmbJobType.Text;
            this._filter.StatusToSearch.Clear();
            this._filter.SyncType = ColdSyncType.AuthorizedAndCancelledDocuments;
            if (rbInputDocuments.Checked) {
                this._filter.JobType = "Job Entry";
                switch (this.cmbDocType.Text) {
                    case "Autorizados/Cancelados":
                        this._filter.StatusToSearch.Add(LogDocumentStatusEnum.Authorized);
                        this._filter.StatusToSearch.Add(LogDocumentStatusEnum.Cancelled);
                        this._filter.SyncType = ColdSyncType.AuthorizedAndCancelledDocuments;
                        break;

                    case "Eventos Recebidos":
                        this._filter.SyncType = ColdSyncType.ReceivedEvents;
                        break;
                }
            }

            var startDate = Convert.ToDateTime(cmbDateStart.Value);
            _filter.StartDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            var endDate = Convert.ToDateTime(cmbDateFinal.Value);
            _filter.EndDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
        }

        private string GetMinDate(bool events) {
            if (events) {
                var minDate = this._coldSyncService.GetMinEventDate();
                return minDate.Year == 1 ? "*Banco sem registros de eventos" : $"*Evento mais antigo: { minDate.ToString("dd/MM/yyyy")}";
            } else {
                var minDate = this._coldSyncService.GetMinDocumentDate();
                return minDate.Year == 1 ? "*Banco sem registros de documentos" : $"*Documento mais antigo: { minDate.ToString("dd/MM/yyyy")}";
            }
        }

        private void ComponentValueChanged(object sender, EventArgs e) {
            this.DoOperation();
        }

        private void cmbJobType_SelectedIndexChanged(object sender, EventArgs e) {
            this.txtJobs.Text = string.Empty;
            _selectedJobs = new List<int>();
            btnSearch.Enabled = false;
        }

        private void rbDocuments_CheckedChanged(object sender, EventArgs e) {
            this.cmbJobType.SelectedIndex = 0;
            this.cmbDocType.SelectedIndex = 0;
            this.chkEmptyCold.Checked = false;
            this.txtJobs.Text = string.Empty;
            _selectedJobs = new List<int>();
            btnSearch.Enabled = false;
            this.DoOperation();
        }

        private void btnSelectJobs_Click(object sender, EventArgs e) {
            SelectJobsDialog selectJobsDialog = null;
            if (rbInputDocuments.Checked) {
                selectJobsDialog = new SelectJobsDialog(_selectedJobs, StatisticsDocumentType.Entrada, false, TorrelioJobType.Entry, TorrelioJobType.EntryNFe);
            } else {
                switch (cmbJobType.Text) {
                    case "Job NFe": {
                            selectJobsDialog = new SelectJobsDialog(_selectedJobs, StatisticsDocumentType.Saida, false, TorrelioJobType.NFe);
                            break;
                        }
                    case "Job CTe": {
                            selectJobsDialog = new SelectJobsDialog(_selectedJobs, StatisticsDocumentType.Saida, false, TorrelioJobType.CTe);
                            break;
                        }
                    case "Job MDFe": {
                            selectJobsDialog = new SelectJobsDialog(_selectedJobs, StatisticsDocumentType.Saida, false, TorrelioJobType.MDFe);
                            break;
                        }
                }
            }

            if (selectJobsDialog.ShowDialog(this) == DialogResult.OK) {
                selectJobsDialog.SelectedJobIds.Sort();
                _selectedJobs = selectJobsDialog.SelectedJobIds;
                this.txtJobs.Text = string.Join(";", selectJobsDialog.SelectedJobIds);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e) {
            this.tbPendingDBDocuments.Clear();
            this.tbPendingEvents.Clear();
            this.tbProcessResult.Clear();
            this.tbProcessResultEvents.Clear();
            if (this.rbOutputDocuments.Checked)
                this.FindOutputDocumentsToSync();
            else this.FindInputDocumentsToSync();
        }

        private void FindOutputDocumentsToSync() {
            this.GetJobsStoreNullifyDocs();
            this._outputDocumentsToSync = this._coldSyncService.FindOutputDocumentsToSync(this._filter);
            if (_outputDocumentsToSync == null || _outputDocumentsToSync.Count <= 0) {
                Main.ConnectorMain.Instance.ShowMessage(string.Empty, Main.MessageEnum.None);
                Util.Utility.ShowInformation("Não existem documentos para serem sincronizados");
                this.btnProcess.Enabled = false;
                this.btnSearch.Enabled = true;
                return;
            }

            this.FillOutputDocumentsPendingGrid(_outputDocumentsToSync);
            this.btnProcess.Enabled = true;
            _totalGridRows = _outputDocumentsToSync.Count;
            Main.ConnectorMain.Instance.ShowMessage(_totalGridRows.ToString() + " registro(s) encontrado(s) na busca", Main.MessageEnum.Information);
            Util.Utility.ShowInformation(_totalGridRows.ToString() + " registro(s) encontrado(s) na busca");
        }

        private void GetJobsStoreNullifyDocs() {
            this._filter.NulllifyJobIdList.Clear();
            foreach (var jobId in this._filter.JobIdList) {
                var job = GetJobFromCache(jobId);
                if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO) {
                    foreach (var converted in ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent.Where(x => x.OutputConnection is ColdConnectionVO).Select(x => x.OutputConnection as ColdConnectionVO)) {
                        if (converted.StoreNullifyDocs) {
                            this._filter.NulllifyJobIdList.Add((int)job.id);
                        }
                    }
                }
            }
        }

        private TorrelioJobVO GetJobFromCache(int item) {
            if (!_jobDictionary.ContainsKey(item)) {
                _jobDictionary[item] = this._jobService.FindTorrelioJobByCode(item);
            }

            return _jobDictionary[item];
        }

        private void FindInputDocumentsToSync() {
            List<string> msgErrorList, nonAnalyzedJobs;

            _inputDocumentsToSync = _coldSyncService.FindInputDocumentsToSync(_filter, out msgErrorList, out nonAnalyzedJobs);
            if (msgErrorList.Count > 0) {
                Util.Utility.ShowError(String.Join(Environment.NewLine, msgErrorList));
            }

            if (nonAnalyzedJobs.Count > 0) {
                Util.Utility.ShowInformation(String.Format("Os documentos do(s) Job(s) '{0}' não foram analisados pois não há conexão Cold ligada a ele(s).", String.Join("', '", nonAnalyzedJobs)));
            }
            this._totalGridRows = this.GetCountItemsToSync(_inputDocumentsToSync);

            FillInputDocumentsPendingGrid(_inputDocumentsToSync);

            if (this._totalGridRows == 0) {
                Util.Utility.ShowInformation("Não existem documentos para serem sincronizados");
                btnSearch.Enabled = true;
                btnProcess.Enabled = false;
                return;
            }
            btnProcess.Enabled = true;
            Main.ConnectorMain.Instance.ShowMessage(((int)this._totalGridRows).ToString() + " registro(s) encontrado(s) na busca", Main.MessageEnum.Information);
            Util.Utility.ShowInformation(((int)this._totalGridRows).ToString() + " registro(s) encontrado(s) na busca");
        }

        private void FillOutputDocumentsPendingGrid(List<ColdSyncOutputDocumentsVO> documentsToSync) {
            foreach (ColdSyncOutputDocumentsVO syncOutputDocumentVO in documentsToSync) {
                this.tbPendingDBDocuments.Rows.Add(new object[]{syncOutputDocumentVO.LogDocId,
                                                             syncOutputDocumentVO.DocumentKey,
                                                             string.Empty,
                                                             string.Empty,
                                                             syncOutputDocumentVO.SyncOperation.GetDescription()});
            }

            this.gridDocuments.DataSource = this.tbPendingDBDocuments;
            this.gridDocuments.DataBind();

            this.gridDocuments.DisplayLayout.Bands[0].Columns[0].Width = 60;
            this.gridDocuments.DisplayLayout.Bands[0].Columns[1].Width = 330;
            this.gridDocuments.DisplayLayout.Bands[0].Columns[2].Hidden = true;
            this.gridDocuments.DisplayLayout.Bands[0].Columns[3].Hidden = true;
            Util.Utility.SetGlobalGridProperties(this.gridDocuments);
        }

        private void FillInputDocumentsPendingGrid(List<ColdSyncInputDocumentsVO> documentsToSync) {
            if (_filter.SyncType == ColdSyncType.ReceivedEvents) {
                foreach (ColdSyncInputDocumentsVO syncInputDocumentVO in documentsToSync) {
                    foreach (int docId in syncInputDocumentVO.DocumentsToSync.Keys) {
                        foreach (ColdSyncItemVO item in syncInputDocumentVO.DocumentsToSync[docId].Values) {
                            this.tbPendingEvents.Rows.Add(new object[]{docId,
                                                           item.DocumentKey,
                                                           item.EventType.GetDescription(),
                                                           item.EventSequentialNumber,
                                                           item.ColdStatus.GetDescription(),
                                                           item.OperationType.GetDescription()});
                        }
                    }
                }
                this.gridDocuments.DataSource = this.tbPendingEvents;
                this.gridDocuments.DataBind();

                this.gridDocuments.DisplayLayout.Bands[0].Columns[2].Hidden = false;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[3].Hidden = false;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[0].Width = 40;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[1].Width = 310;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[2].Width = 105;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[3].Width = 70;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[4].Width = 75;
            } else {
                foreach (ColdSyncInputDocumentsVO syncInputDocumentVO in documentsToSync) {
                    foreach (int docId in syncInputDocumentVO.DocumentsToSync.Keys) {
                        foreach (ColdSyncItemVO item in syncInputDocumentVO.DocumentsToSync[docId].Values) {
                            this.tbPendingDBDocuments.Rows.Add(new object[]{
                                                    docId,
                                                    item.DocumentKey,
                                                    this.GetLogDocumentStatusDescription(item.Status),
                                                    item.ColdStatus.GetDescription(),
                                                    item.OperationType.GetDescription()});
                        }
                    }
                }

                this.gridDocuments.DataSource = this.tbPendingDBDocuments;
                this.gridDocuments.DataBind();

                this.gridDocuments.DisplayLayout.Bands[0].Columns[2].Hidden = false;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[3].Hidden = false;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[0].Width = 40;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[1].Width = 310;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[2].Width = 80;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[3].Width = 80;
            }

            Util.Utility.SetGlobalGridProperties(this.gridDocuments);
        }

        private int GetCountItemsToSync(List<ColdSyncInputDocumentsVO> documentsToSync) {
            int countDocs = 0;
            foreach (ColdSyncInputDocumentsVO syncInputDocumentVO in documentsToSync) {
                foreach (int docId in syncInputDocumentVO.DocumentsToSync.Keys) {
                    countDocs += syncInputDocumentVO.DocumentsToSync[docId].Count;
                }
            }
            return countDocs;
        }

        private string GetLogDocumentStatusDescription(LogDocumentStatusEnum status) {
            switch (status) {
                case LogDocumentStatusEnum.Authorized: {
                        return "Autorizado";
                    }
                case LogDocumentStatusEnum.Cancelled: {
                        return "Cancelado";
                    }
                default:
                    return string.Empty;
            }
        }

        private void btnProcess_Click(object sender, EventArgs e) {
            this.tbProcessResultEvents.Clear();
            this.tbProcessResult.Clear();
            this.tbPendingDBDocuments.Clear();
            this.tbPendingEvents.Clear();
            EnableComponents(false);
            var th = new Thread(ProcessDocuments);
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// Processa os documentos do cold para o repositório e banco de dados e vice-versa
        /// </summary>
        private void ProcessDocuments() {
            try {
                this.prgBar.Invoke(new DelInitializeProgressBar(InitializeProgressBar), 100);
                if (rbInputDocuments.Checked) {
                    this._coldSyncService.SyncDocuments(_inputDocumentsToSync, _filter, this);
                    FillInputDocumentsProcessGrid(_inputDocumentsToSync);
                } else {
                    CreateAdjustProcessForOutputDocuments();
                    SedNullifyDocumentsToCold();
                    FillOutputDocumentsProcessGrid(_outputDocumentsToSync);
                }
                this.prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 100);
                Main.ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
                Util.Utility.ShowInformation(((int)_totalGridRows).ToString() + " registros processados");
            } catch (Exception ex) {
                Util.Utility.ShowError("Erro no processamento: " + ex.Message);
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
            }
            this.groupFilters.Invoke(new DelSetComponentsEnable(this.EnableComponents), true);
            this.prgBar.Invoke(new DelFinalizeProgressBar(FinalizeProgressBar));
        }

        private void FillInputDocumentsProcessGrid(List<ColdSyncInputDocumentsVO> documentsToSync) {
            if (_filter.SyncType == ColdSyncType.ReceivedEvents) {
                foreach (ColdSyncInputDocumentsVO syncInputDocumentVO in documentsToSync) {
                    foreach (int docId in syncInputDocumentVO.DocumentsToSync.Keys) {
                        foreach (ColdSyncItemVO item in syncInputDocumentVO.DocumentsToSync[docId].Values) {
                            this.tbProcessResultEvents.Rows.Add(new object[]{
                                                    docId,
                                                    item.DocumentKey,
                                                    item.EventType.GetDescription(),
                                                    item.EventSequentialNumber,
                                                    item.SyncResult.GetDescription()});
                        }
                    }
                }

                this.gridDocuments.Invoke(new DelSetGridDocumentsSource(this.SetGridDocumentsProcessDataSource), tbProcessResultEvents);
            } else {
                foreach (ColdSyncInputDocumentsVO syncInputDocumentVO in documentsToSync) {
                    foreach (int docId in syncInputDocumentVO.DocumentsToSync.Keys) {
                        foreach (ColdSyncItemVO item in syncInputDocumentVO.DocumentsToSync[docId].Values) {
                            this.tbProcessResult.Rows.Add(new object[]{docId,
                                                           item.DocumentKey,
                                                           item.SyncResult.GetDescription()});
                        }
                    }
                }

                this.gridDocuments.Invoke(new DelSetGridDocumentsSource(this.SetGridDocumentsProcessDataSource), tbProcessResult);
            }
        }

        private void FillOutputDocumentsProcessGrid(List<ColdSyncOutputDocumentsVO> documentsToSync) {
            foreach (ColdSyncOutputDocumentsVO syncInputDocumentVO in documentsToSync) {
                this.tbProcessResult.Rows.Add(new object[]{
                                                    syncInputDocumentVO.LogDocId,
                                                    syncInputDocumentVO.DocumentKey,
                                                    syncInputDocumentVO.SyncResult.GetDescription()});
            }
            this.gridDocuments.Invoke(new DelSetGridDocumentsSource(this.SetGridDocumentsProcessDataSource), tbProcessResult);
        }

        private ProcessorEnum GetProcessorKindByJobKind(TorrelioJobType kind) {
            switch (kind) {
                case TorrelioJobType.NFe: {
                        return ProcessorEnum.NFeAdjust;
                    }
                case TorrelioJobType.CTe: {
                        return ProcessorEnum.CTeAdjust;
                    }
                case TorrelioJobType.MDFe: {
                        return ProcessorEnum.MDFeAdjust;
                    }
                default:
                    return ProcessorEnum.NFeAdjust;
            }
        }

        private void ConfigureSGDBComboBox() {
            dsSGBD.Tables[0].Rows.Add(2, "SQL Server");
            dsSGBD.Tables[0].Rows.Add(3, "Oracle");

            if (DatabaseContext.Instance.Provider is JalvaTec.Core.DAL.Informix.InformixProvider)
                dsSGBD.Tables[0].Rows.Add(4, "Informix");
        }

        public void IncrementProgressBarValue() {
            _actualValue += 1;
            int percent = (int)((_actualValue / _totalGridRows) * 100);
            if (percent >= 100)
                percent = 99; //Seta o progressbar para 99% para que a barra verde não ultrapasse o limite da mesma.
            if (percent != this._lastValue) {
                this._lastValue = percent;
                this.prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), percent);
                Main.ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
            }
        }

        private void SetProgressBarValue(int value) {
            this.prgBar.Text = "Processando... (" + value + "%)";
            this.prgBar.Value = value;
        }

        private void InitializeProgressBar(int max) {
            this.prgBar.Value = 0;
            this._actualValue = 0;
            this._lastValue = 0;
            this.prgBar.Maximum = max;
            this.prgBar.Refresh();
        }

        private void FinalizeProgressBar() {
            this.prgBar.Value = 0;
            this._actualValue = 0;
            this._lastValue = 0;
            this.prgBar.Text = string.Empty;
            this.prgBar.Refresh();
        }

        private void EnableComponents(bool enable) {
            groupFilters.Enabled = enable;
            Main.ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
            this.btnSearch.Enabled = enable;
            if (!enable)
                this.btnProcess.Enabled = false;
        }

        private void SetGridDocumentsProcessDataSource(DataTable source) {
            this.gridDocuments.DataSource = source;
            this.gridDocuments.DataBind();
            if (_filter.SyncType == ColdSyncType.ReceivedEvents) {
                this.gridDocuments.DisplayLayout.Bands[0].Columns[0].Width = 40;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[1].Width = 310;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[2].Width = 105;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[3].Width = 70;
            } else {
                this.gridDocuments.DisplayLayout.Bands[0].Columns[0].Width = 40;
                this.gridDocuments.DisplayLayout.Bands[0].Columns[1].Width = 310;
            }
            Util.Utility.SetGlobalGridProperties(this.gridDocuments);
        }

        private void RefreshMainForm() {
            Main.ConnectorMain.Instance.MainForm.Refresh();
        }

        private delegate void DelInitializeProgressBar(int max);

        private delegate void DelFinalizeProgressBar();

        private delegate void DelSetProgressBarValue(int value);

        private delegate void DelMainFormRefresh();

        private delegate void DelSetComponentsEnable(bool enable);

        private delegate void DelSetGridDocumentsSource(DataTable source);

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton4 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridDocuments = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.prgBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.groupFilters = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbJobType = new System.Windows.Forms.ComboBox();
            this.lblJobType = new Infragistics.Win.Misc.UltraLabel();
            this.cmbDocType = new System.Windows.Forms.ComboBox();
            this.ultraGroupBox14 = new Infragistics.Win.Misc.UltraGroupBox();
            this.rbOutputDocuments = new System.Windows.Forms.RadioButton();
            this.rbInputDocuments = new System.Windows.Forms.RadioButton();
            this.chkEmptyCold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtJobs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectJobs = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.lblMinDate = new System.Windows.Forms.Label();
            this.lblDocType = new Infragistics.Win.Misc.UltraLabel();
            this.cmbDateFinal = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbDateStart = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnProcess = new Infragistics.Win.Misc.UltraButton();
            this.btnSearch = new Infragistics.Win.Misc.UltraButton();
            this.dsSGBD = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dsSynchronizer = new System.Data.DataSet();
            this.tbPendingDBDocuments = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.tbPendingDBDocumentsReject = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.tbPendingRepositoryDocuments = new System.Data.DataTable();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.tbProcessResult = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.tbPendingEvents = new System.Data.DataTable();
            this.dataColumn27 = new System.Data.DataColumn();
            this.dataColumn28 = new System.Data.DataColumn();
            this.dataColumn29 = new System.Data.DataColumn();
            this.dataColumn30 = new System.Data.DataColumn();
            this.dataColumn31 = new System.Data.DataColumn();
            this.dataColumn32 = new System.Data.DataColumn();
            this.tbProcessResultEvents = new System.Data.DataTable();
            this.dataColumn33 = new System.Data.DataColumn();
            this.dataColumn34 = new System.Data.DataColumn();
            this.dataColumn35 = new System.Data.DataColumn();
            this.dataColumn36 = new System.Data.DataColumn();
            this.dataColumn37 = new System.Data.DataColumn();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ultraCalendarInfo1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFilters)).BeginInit();
            this.groupFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).BeginInit();
            this.ultraGroupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmptyCold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateFinal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSGBD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSynchronizer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingDBDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingDBDocumentsReject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingRepositoryDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProcessResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProcessResultEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel6);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(2, 21);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(914, 587);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.ultraGroupBox2);
            this.panel6.Controls.Add(this.ultraGroupBox3);
            this.panel6.Controls.Add(this.groupFilters);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(914, 587);
            this.panel6.TabIndex = 2;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded3;
            this.ultraGroupBox2.Controls.Add(this.panel2);
            this.ultraGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 205);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(914, 331);
            this.ultraGroupBox2.TabIndex = 5;
            this.ultraGroupBox2.Text = "Documentos encontrados";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridDocuments);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(908, 312);
            this.panel2.TabIndex = 2;
            // 
            // gridDocuments
            // 
            appearance.BackColor = System.Drawing.SystemColors.Window;
            appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridDocuments.DisplayLayout.Appearance = appearance;
            this.gridDocuments.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.gridDocuments.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance2.TextHAlignAsString = "Center";
            this.gridDocuments.DisplayLayout.CaptionAppearance = appearance2;
            this.gridDocuments.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDocuments.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDocuments.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridDocuments.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDocuments.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance7.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridDocuments.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.gridDocuments.DisplayLayout.MaxColScrollRegions = 1;
            this.gridDocuments.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDocuments.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridDocuments.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this.gridDocuments.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridDocuments.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.gridDocuments.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.gridDocuments.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.gridDocuments.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.gridDocuments.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinBand;
            this.gridDocuments.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowSpanMoving;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.gridDocuments.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridDocuments.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridDocuments.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.gridDocuments.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridDocuments.DisplayLayout.Override.CellAppearance = appearance11;
            this.gridDocuments.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridDocuments.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDocuments.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Center";
            this.gridDocuments.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.gridDocuments.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridDocuments.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.gridDocuments.DisplayLayout.Override.RowAppearance = appearance14;
            this.gridDocuments.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance110.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridDocuments.DisplayLayout.Override.TemplateAddRowAppearance = appearance110;
            this.gridDocuments.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridDocuments.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridDocuments.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDocuments.Location = new System.Drawing.Point(0, 0);
            this.gridDocuments.Name = "gridDocuments";
            this.gridDocuments.Size = new System.Drawing.Size(908, 312);
            this.gridDocuments.TabIndex = 1;
            this.gridDocuments.Text = "ultraGrid1";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSoftAndInner;
            this.ultraGroupBox3.Controls.Add(this.prgBar);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 536);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(914, 51);
            this.ultraGroupBox3.TabIndex = 39;
            this.ultraGroupBox3.Text = "Status do processamento";
            // 
            // prgBar
            // 
            this.prgBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgBar.Location = new System.Drawing.Point(4, 19);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(961, 23);
            this.prgBar.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Blocks;
            this.prgBar.TabIndex = 34;
            this.prgBar.Text = "[Formatted]";
            // 
            // groupFilters
            // 
            appearance15.BorderColor = System.Drawing.Color.Silver;
            this.groupFilters.Appearance = appearance15;
            this.groupFilters.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded3;
            this.groupFilters.Controls.Add(this.cmbJobType);
            this.groupFilters.Controls.Add(this.lblJobType);
            this.groupFilters.Controls.Add(this.cmbDocType);
            this.groupFilters.Controls.Add(this.btnProcess);
            this.groupFilters.Controls.Add(this.btnSearch);
            this.groupFilters.Controls.Add(this.ultraGroupBox14);
            this.groupFilters.Controls.Add(this.chkEmptyCold);
            this.groupFilters.Controls.Add(this.txtJobs);
            this.groupFilters.Controls.Add(this.btnSelectJobs);
            this.groupFilters.Controls.Add(this.ultraLabel5);
            this.groupFilters.Controls.Add(this.lblMinDate);
            this.groupFilters.Controls.Add(this.lblDocType);
            this.groupFilters.Controls.Add(this.cmbDateFinal);
            this.groupFilters.Controls.Add(this.ultraLabel2);
            this.groupFilters.Controls.Add(this.cmbDateStart);
            this.groupFilters.Controls.Add(this.ultraLabel1);
            this.groupFilters.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupFilters.Location = new System.Drawing.Point(0, 0);
            this.groupFilters.Name = "groupFilters";
            this.groupFilters.Size = new System.Drawing.Size(914, 205);
            this.groupFilters.TabIndex = 0;
            this.groupFilters.Text = "Filtros";
            // 
            // cmbJobType
            // 
            this.cmbJobType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJobType.FormattingEnabled = true;
            this.cmbJobType.Items.AddRange(new object[] {
            "Job NFe",
            "Job CTe",
            "Job MDFe"});
            this.cmbJobType.Location = new System.Drawing.Point(246, 22);
            this.cmbJobType.Name = "cmbJobType";
            this.cmbJobType.Size = new System.Drawing.Size(128, 21);
            this.cmbJobType.TabIndex = 40;
            this.cmbJobType.SelectedIndexChanged += new System.EventHandler(this.cmbJobType_SelectedIndexChanged);
            // 
            // lblJobType
            // 
            this.lblJobType.AutoSize = true;
            this.lblJobType.Location = new System.Drawing.Point(168, 25);
            this.lblJobType.Name = "lblJobType";
            this.lblJobType.Size = new System.Drawing.Size(72, 14);
            this.lblJobType.TabIndex = 93;
            this.lblJobType.Text = "Tipos de Job:";
            // 
            // cmbDocType
            // 
            this.cmbDocType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDocType.FormattingEnabled = true;
            this.cmbDocType.Items.AddRange(new object[] {
            "Autorizados/Cancelados",
            "Eventos Recebidos"});
            this.cmbDocType.Location = new System.Drawing.Point(246, 48);
            this.cmbDocType.Name = "cmbDocType";
            this.cmbDocType.Size = new System.Drawing.Size(167, 21);
            this.cmbDocType.TabIndex = 41;
            this.cmbDocType.SelectedIndexChanged += new System.EventHandler(this.ComponentValueChanged);
            // 
            // ultraGroupBox14
            // 
            this.ultraGroupBox14.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox14.Controls.Add(this.rbOutputDocuments);
            this.ultraGroupBox14.Controls.Add(this.rbInputDocuments);
            this.ultraGroupBox14.Location = new System.Drawing.Point(8, 20);
            this.ultraGroupBox14.Name = "ultraGroupBox14";
            this.ultraGroupBox14.Size = new System.Drawing.Size(154, 60);
            this.ultraGroupBox14.TabIndex = 92;
            // 
            // rbOutputDocuments
            // 
            this.rbOutputDocuments.AutoSize = true;
            this.rbOutputDocuments.Checked = true;
            this.rbOutputDocuments.Location = new System.Drawing.Point(4, 3);
            this.rbOutputDocuments.Name = "rbOutputDocuments";
            this.rbOutputDocuments.Size = new System.Drawing.Size(130, 17);
            this.rbOutputDocuments.TabIndex = 0;
            this.rbOutputDocuments.TabStop = true;
            this.rbOutputDocuments.Text = "Documentos de saída";
            this.rbOutputDocuments.UseVisualStyleBackColor = true;
            this.rbOutputDocuments.CheckedChanged += new System.EventHandler(this.rbDocuments_CheckedChanged);
            // 
            // rbInputDocuments
            // 
            this.rbInputDocuments.AutoSize = true;
            this.rbInputDocuments.Enabled = false;
            this.rbInputDocuments.Location = new System.Drawing.Point(4, 28);
            this.rbInputDocuments.Name = "rbInputDocuments";
            this.rbInputDocuments.Size = new System.Drawing.Size(139, 17);
            this.rbInputDocuments.TabIndex = 1;
            this.rbInputDocuments.Text = "Documentos de entrada";
            this.rbInputDocuments.UseVisualStyleBackColor = true;
            this.rbInputDocuments.CheckedChanged += new System.EventHandler(this.rbDocuments_CheckedChanged);
            // 
            // chkEmptyCold
            // 
            this.chkEmptyCold.AutoSize = true;
            this.chkEmptyCold.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEmptyCold.Location = new System.Drawing.Point(12, 166);
            this.chkEmptyCold.Name = "chkEmptyCold";
            this.chkEmptyCold.Size = new System.Drawing.Size(139, 17);
            this.chkEmptyCold.TabIndex = 6;
            this.chkEmptyCold.Text = "Inserção em Cold vazio";
            this.chkEmptyCold.CheckedChanged += new System.EventHandler(this.ComponentValueChanged);
            // 
            // txtJobs
            // 
            appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance16.ForeColor = System.Drawing.Color.White;
            this.txtJobs.Appearance = appearance16;
            this.txtJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.UltraFlat;
            this.txtJobs.Location = new System.Drawing.Point(49, 88);
            this.txtJobs.Name = "txtJobs";
            this.txtJobs.ReadOnly = true;
            this.txtJobs.Size = new System.Drawing.Size(382, 21);
            this.txtJobs.TabIndex = 0;
            this.txtJobs.ValueChanged += new System.EventHandler(this.ComponentValueChanged);
            // 
            // btnSelectJobs
            // 
            this.btnSelectJobs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnSelectJobs.Location = new System.Drawing.Point(437, 88);
            this.btnSelectJobs.Name = "btnSelectJobs";
            this.btnSelectJobs.Size = new System.Drawing.Size(35, 21);
            this.btnSelectJobs.TabIndex = 1;
            this.btnSelectJobs.Text = "...";
            this.btnSelectJobs.Click += new System.EventHandler(this.btnSelectJobs_Click);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(12, 93);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel5.TabIndex = 40;
            this.ultraLabel5.Text = "Jobs:";
            // 
            // lblMinDate
            // 
            this.lblMinDate.AutoSize = true;
            this.lblMinDate.Location = new System.Drawing.Point(122, 142);
            this.lblMinDate.Name = "lblMinDate";
            this.lblMinDate.Size = new System.Drawing.Size(186, 13);
            this.lblMinDate.TabIndex = 38;
            this.lblMinDate.Text = "*Documento mais antigo: 00/00/0000";
            // 
            // lblDocType
            // 
            this.lblDocType.AutoSize = true;
            this.lblDocType.Location = new System.Drawing.Point(168, 51);
            this.lblDocType.Name = "lblDocType";
            this.lblDocType.Size = new System.Drawing.Size(71, 14);
            this.lblDocType.TabIndex = 33;
            this.lblDocType.Text = "Documentos:";
            // 
            // cmbDateFinal
            // 
            this.cmbDateFinal.AllowNull = false;
            this.cmbDateFinal.CalendarLook = this.ultraCalendarLook1;
            this.cmbDateFinal.DateButtons.Add(dateButton3);
            this.cmbDateFinal.Format = "dd/MM/yyyy";
            this.cmbDateFinal.Location = new System.Drawing.Point(250, 118);
            this.cmbDateFinal.Name = "cmbDateFinal";
            this.cmbDateFinal.NonAutoSizeHeight = 21;
            this.cmbDateFinal.Size = new System.Drawing.Size(91, 21);
            this.cmbDateFinal.TabIndex = 3;
            this.cmbDateFinal.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbDateFinal.ValueChanged += new System.EventHandler(this.ComponentValueChanged);
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.VisualStudio2005Toolbox;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(224, 121);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(20, 14);
            this.ultraLabel2.TabIndex = 31;
            this.ultraLabel2.Text = "até";
            // 
            // cmbDateStart
            // 
            this.cmbDateStart.AllowNull = false;
            this.cmbDateStart.CalendarLook = this.ultraCalendarLook1;
            this.cmbDateStart.DateButtons.Add(dateButton4);
            this.cmbDateStart.Format = "dd/MM/yyyy";
            this.cmbDateStart.Location = new System.Drawing.Point(125, 118);
            this.cmbDateStart.Name = "cmbDateStart";
            this.cmbDateStart.NonAutoSizeHeight = 21;
            this.cmbDateStart.Size = new System.Drawing.Size(93, 21);
            this.cmbDateStart.TabIndex = 2;
            this.cmbDateStart.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbDateStart.ValueChanged += new System.EventHandler(this.ComponentValueChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 121);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(107, 14);
            this.ultraLabel1.TabIndex = 25;
            this.ultraLabel1.Text = "Período de emissão:";
            // 
            // btnProcess
            // 
            this.btnProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProcess.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnProcess.Enabled = false;
            this.btnProcess.Location = new System.Drawing.Point(813, 176);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(95, 23);
            this.btnProcess.TabIndex = 3;
            this.btnProcess.Text = "Processar";
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnSearch.Location = new System.Drawing.Point(712, 176);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(95, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "Pesquisar";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dsSGBD
            // 
            this.dsSGBD.DataSetName = "NewDataSet";
            this.dsSGBD.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn10,
            this.dataColumn11});
            this.dataTable1.TableName = "Table1";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "ID";
            this.dataColumn10.DataType = typeof(int);
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "SGBD";
            // 
            // dsSynchronizer
            // 
            this.dsSynchronizer.DataSetName = "dsSynchronizer";
            this.dsSynchronizer.Tables.AddRange(new System.Data.DataTable[] {
            this.tbPendingDBDocuments,
            this.tbPendingDBDocumentsReject,
            this.tbPendingRepositoryDocuments,
            this.tbProcessResult,
            this.tbPendingEvents,
            this.tbProcessResultEvents});
            // 
            // tbPendingDBDocuments
            // 
            this.tbPendingDBDocuments.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn16});
            this.tbPendingDBDocuments.TableName = "tbPendingDBDocuments";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "ID";
            this.dataColumn1.ColumnName = "ID";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Documento";
            this.dataColumn2.ColumnName = "Documento";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Connector";
            this.dataColumn3.ColumnName = "Connector";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Cold";
            this.dataColumn4.ColumnName = "Cold";
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "Operação a ser realizada";
            // 
            // tbPendingDBDocumentsReject
            // 
            this.tbPendingDBDocumentsReject.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn17});
            this.tbPendingDBDocumentsReject.TableName = "tbPendingDBDocumentsReject";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "ID";
            this.dataColumn5.DataType = typeof(long);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "Documento";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "SEFAZ";
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "Operação a ser realizada";
            // 
            // tbPendingRepositoryDocuments
            // 
            this.tbPendingRepositoryDocuments.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn18});
            this.tbPendingRepositoryDocuments.TableName = "tbPendingRepositoryDocuments";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "ID";
            this.dataColumn8.DataType = typeof(long);
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "Documento";
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "Repositório";
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "Cold";
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "Operação a ser realizada";
            // 
            // tbProcessResult
            // 
            this.tbProcessResult.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn19});
            this.tbProcessResult.TableName = "tbProcessResult";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "ID";
            this.dataColumn14.DataType = typeof(long);
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "Documento";
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "Resultado da operação";
            // 
            // tbPendingEvents
            // 
            this.tbPendingEvents.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn27,
            this.dataColumn28,
            this.dataColumn29,
            this.dataColumn30,
            this.dataColumn31,
            this.dataColumn32});
            this.tbPendingEvents.TableName = "tbPendingEvents";
            // 
            // dataColumn27
            // 
            this.dataColumn27.ColumnName = "ID";
            this.dataColumn27.DataType = typeof(long);
            // 
            // dataColumn28
            // 
            this.dataColumn28.ColumnName = "Documento";
            // 
            // dataColumn29
            // 
            this.dataColumn29.ColumnName = "Tipo de evento";
            // 
            // dataColumn30
            // 
            this.dataColumn30.ColumnName = "Sequencial";
            this.dataColumn30.DataType = typeof(short);
            // 
            // dataColumn31
            // 
            this.dataColumn31.ColumnName = "Cold";
            // 
            // dataColumn32
            // 
            this.dataColumn32.ColumnName = "Operação a ser realizada";
            // 
            // tbProcessResultEvents
            // 
            this.tbProcessResultEvents.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn33,
            this.dataColumn34,
            this.dataColumn35,
            this.dataColumn36,
            this.dataColumn37});
            this.tbProcessResultEvents.TableName = "tbProcessResultEvents";
            // 
            // dataColumn33
            // 
            this.dataColumn33.ColumnName = "ID";
            this.dataColumn33.DataType = typeof(long);
            // 
            // dataColumn34
            // 
            this.dataColumn34.ColumnName = "Documento";
            // 
            // dataColumn35
            // 
            this.dataColumn35.ColumnName = "Tipo de evento";
            // 
            // dataColumn36
            // 
            this.dataColumn36.ColumnName = "Sequencial";
            this.dataColumn36.DataType = typeof(int);
            // 
            // dataColumn37
            // 
            this.dataColumn37.ColumnName = "Resultado da operação";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Title = "URL Base de Dados";
            // 
            // ultraCalendarInfo1
            // 
            this.ultraCalendarInfo1.DataBindingsForAppointments.BindingContextControl = this;
            this.ultraCalendarInfo1.DataBindingsForOwners.BindingContextControl = this;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControl.Size = new System.Drawing.Size(918, 610);
            this.tabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.ExcelTab;
            this.tabControl.TabIndex = 40;
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "Sincronização";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2});
            this.tabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio;
            this.tabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(914, 587);
            // 
            // SynchronizerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "SynchronizerControl";
            this.Size = new System.Drawing.Size(918, 610);
            this.Leave += new System.EventHandler(this.SynchronizerControl_Leave);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupFilters)).EndInit();
            this.groupFilters.ResumeLayout(false);
            this.groupFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).EndInit();
            this.ultraGroupBox14.ResumeLayout(false);
            this.ultraGroupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmptyCold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateFinal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSGBD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSynchronizer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingDBDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingDBDocumentsReject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingRepositoryDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProcessResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPendingEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProcessResultEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

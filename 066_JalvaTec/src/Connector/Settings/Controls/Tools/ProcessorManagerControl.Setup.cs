/*
 * Implements the setup half of a Windows Forms control that monitors and manages
 * document-processing services and their jobs. The constructor resolves the business services,
 * loads connector instances, entry instances and their executors into lookup dictionaries, and
 * prepares the grids, filters and permission-dependent tabs. It then starts a polling thread:
 * VerifyServiceStatus reads Windows service states every two seconds and marshals
 * ShowServiceStatus and EnableServiceButtons onto the UI thread. The output/input radio buttons
 * decide which set of services is polled and reported, and which pair of pending/deferred grids
 * RefreshGrids reloads. HideEmptyColumns, ExpandGridRows and SetRowColors then format the pending
 * grids by hiding all-zero columns and colouring cells whose oldest process exceeds a time limit.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.Tool;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Filter value object for the basic filter tab. It starts as an empty instance, so it is
        /// never null.
        /// </summary>
        private JalvaTec.Services.Business.Process.DatabaseManagementFilterVO _filterData = new JalvaTec.Services.Business.Process.DatabaseManagementFilterVO();

        /// <summary>
        /// Second filter value object, kept apart from _filterData so the advanced tab's criteria
        /// do not overwrite the basic ones.
        /// </summary>
        private JalvaTec.Services.Business.Process.DatabaseManagementFilterVO _filterAdvanced = new JalvaTec.Services.Business.Process.DatabaseManagementFilterVO();

        /// <summary>
        /// Windows service name to last polled status, for registered connector instances only. The
        /// constructor fills the keys with Stopped, and VerifyServiceStatus overwrites the values
        /// while output mode is selected.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, System.ServiceProcess.ServiceControllerStatus> _connectorServicesStatus = new System.Collections.Generic.Dictionary<string, System.ServiceProcess.ServiceControllerStatus>();

        /// <summary>
        /// Same as _connectorServicesStatus but for registered entry instances. Its count also
        /// decides whether the input-documents radio button is enabled.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, System.ServiceProcess.ServiceControllerStatus> _entryServicesStatus = new System.Collections.Generic.Dictionary<string, System.ServiceProcess.ServiceControllerStatus>();

        /// <summary>
        /// Job ids chosen on the output side. Each of the three selection lists starts empty.
        /// </summary>
        private System.Collections.Generic.List<int> _selectedJobsOutput = new System.Collections.Generic.List<int>();

        private System.Collections.Generic.List<int> _selectedJobsInput = new System.Collections.Generic.List<int>();

        private System.Collections.Generic.List<int> _selectedJobsAdvanced = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Simple jobs keyed by job id, loaded once in the constructor for the output document type
        /// only.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, JalvaTec.eForms.Services.Business.Tool.SimpleJobVO> _jobs = new System.Collections.Generic.Dictionary<long, JalvaTec.eForms.Services.Business.Tool.SimpleJobVO>();

        /// <summary>
        /// Executor id to display name for output executors. Thread jobs and events executors share
        /// this key space, so an events executor whose id equals a thread job id replaces that
        /// name.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, string> _outExecutorNames = new System.Collections.Generic.Dictionary<long, string>();

        private System.Collections.Generic.IDictionary<long, string> _entryExecutorNames = new System.Collections.Generic.Dictionary<long, string>();

        /// <summary>
        /// Executor id to connector instance name. It is filled only for executors with a positive
        /// ConnectorInstanceId, so a lookup for an unlinked executor finds no key.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, string> _outInstancesNamesByExecutor = new System.Collections.Generic.Dictionary<long, string>();

        private System.Collections.Generic.IDictionary<long, string> _entryInstancesNamesByExecutor = new System.Collections.Generic.Dictionary<long, string>();

        /// <summary>
        /// Executor id to the connector instance id it belongs to, filled under the same
        /// positive-id condition as _outInstancesNamesByExecutor.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, long> _outInstanceIdsByExecutor = new System.Collections.Generic.Dictionary<long, long>();

        private System.Collections.Generic.IDictionary<long, long> _entryInstanceIdsByExecutor = new System.Collections.Generic.Dictionary<long, long>();

        /// <summary>
        /// Registered connector instances keyed by instance id. Unregistered instances are used
        /// only for the name lookup and are left out here.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, JalvaTec.eForms.VO.ConnectorInstance.ConnectorInstanceVO> _connectorInstances = new System.Collections.Generic.Dictionary<long, JalvaTec.eForms.VO.ConnectorInstance.ConnectorInstanceVO>();

        /// <summary>
        /// Registered entry instances keyed by id. LoadCacheInstances lists these when building the
        /// cache instance choices.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO> _entryInstances = new System.Collections.Generic.Dictionary<long, JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO>();

        /// <summary>
        /// Builds every lookup cache synchronously before the control is shown, then starts the
        /// status thread. A failing service call here aborts construction.
        /// </summary>
        public ProcessorManagerControl()
        {
            InitializeComponent();
            _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);
            // Each service is fetched from the shared factory by key and cast through object to
            // its interface. A key that maps to another type fails with InvalidCastException at
            // this point.
            _jobService = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            _service = (JalvaTec.eForms.Services.Business.Tool.IProcessorManagerService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.ProcessorManager);
            _outputConnectionService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            _userService = (JalvaTec.Services.Business.User.IUserService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.User);
            _logDocumentService = (JalvaTec.Services.Business.LogDocument.ILogDocumentService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);
            _logService = (JalvaTec.Services.Business.Log.ILogService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.Log);
            _processService = (JalvaTec.Services.Business.Process.IProcessService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.Process);
            _toolService = (JalvaTec.eForms.Services.Business.Tool.IToolService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.Tool);
            _coldService = (JalvaTec.Services.Business.Cold.IColdService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.Cold);
            _dfeInstanceService = (JalvaTec.eForms.Services.Business.DFeService.IDFeInstanceService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.DFeInstanceService);
            // These four services are needed only to build the caches below, so they stay local
            // instead of becoming fields.
            JalvaTec.Services.Business.ThreadTORRELIOJob.IThreadTORRELIOJobService threadTORRELIOJobService = (JalvaTec.Services.Business.ThreadTORRELIOJob.IThreadTORRELIOJobService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.ThreadTORRELIOJob);
            JalvaTec.eForms.Services.Business.EntryExecutor.IEntryExecutorService entryExecutorService = (JalvaTec.eForms.Services.Business.EntryExecutor.IEntryExecutorService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.EntryExecutor);
            JalvaTec.eForms.Services.Business.ConnectorInstance.IConnectorInstanceService connectorInstanceService = (JalvaTec.eForms.Services.Business.ConnectorInstance.IConnectorInstanceService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.ConnectorInstance);
            JalvaTec.eForms.Services.Business.EntryInstance.IEntryInstanceService entryInstanceService = (JalvaTec.eForms.Services.Business.EntryInstance.IEntryInstanceService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.EntryInstance);
            JalvaTec.eForms.Services.Business.EventsExecutor.IEventsExecutorService eventsExecutorService = (JalvaTec.eForms.Services.Business.EventsExecutor.IEventsExecutorService)(object)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.EventsExecutor);
            // The cold service gets a new connection object filled from the general settings
            // before any other method can use it.
            _coldService.ConnectionData = new JalvaTec.Services.Business.OutputConnection.ColdConnectionVO();
            _coldService.ConnectionData.databaseConnection = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            _coldService.ConnectionData.providerKind = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;
            // Shared grid properties are applied before CreateTotalFields adds summaries to four
            // of these grids.
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridPendingProcess);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridDeferredProcess);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridPendingProcessEntry);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridDeferredProcessEntry);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridColdRequest);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridDocuments);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridStatus);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridMessages);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridProcess);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridLots);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridOfflineConnectionsConfig);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridOfflineConnectionsAutomatic);
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(gridEvents);
            // Existing and new connector instances are merged into one list. For a repeated Id,
            // the later entry wins in the dictionaries.
            System.Collections.Generic.List<JalvaTec.eForms.VO.ConnectorInstance.ConnectorInstanceVO> allConnectorInstances = connectorInstanceService.FindAllConnectorInstances();
            allConnectorInstances.AddRange(connectorInstanceService.FindAllNewConnectorInstances());
            // Holds names for all instances, registered or not, so executors linked to an
            // unregistered instance still resolve a name.
            System.Collections.Generic.IDictionary<long, string> connectorInstanceNames = new System.Collections.Generic.Dictionary<long, string>();
            System.Collections.Generic.IDictionary<long, string> entryInstanceNames;
            foreach (JalvaTec.eForms.VO.ConnectorInstance.ConnectorInstanceVO connectorInstance in allConnectorInstances)
            {
                connectorInstanceNames[connectorInstance.Id] = connectorInstance.Name;
                if (connectorInstance.Registered)
                {
                    // Each registered service starts as Stopped, so the status message counts it
                    // as stopped until the first poll replaces the value. Instances that share a
                    // ServiceName collapse into one key.
                    _connectorServicesStatus[connectorInstance.ServiceName] = System.ServiceProcess.ServiceControllerStatus.Stopped;
                    _connectorInstances[connectorInstance.Id] = connectorInstance;
                }
            }

            System.Collections.Generic.List<JalvaTec.eForms.VO.ThreadJob.ThreadTORRELIOJobVO> threadJobs = threadTORRELIOJobService.GetThreadTORRELIOJob();
            threadJobs.AddRange(threadTORRELIOJobService.GetNewThreadTORRELIOJob());
            foreach (JalvaTec.eForms.VO.ThreadJob.ThreadTORRELIOJobVO threadJob in threadJobs)
            {
                _outExecutorNames[threadJob.id] = threadJob.name;
                // Zero or negative means no linked instance. A positive id is expected to be in
                // connectorInstanceNames, and the indexer throws KeyNotFoundException otherwise,
                // which ends construction.
                if (threadJob.ConnectorInstanceId > 0)
                {
                    _outInstancesNamesByExecutor[threadJob.id] = connectorInstanceNames[threadJob.ConnectorInstanceId];
                    _outInstanceIdsByExecutor[threadJob.id] = threadJob.ConnectorInstanceId;
                }
            }

            // New events executors come first here and the other list is appended, so for a
            // repeated id the entry from FindAllEventsExecutorsList is the one kept.
            System.Collections.Generic.List<JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO> eventsExecutors = eventsExecutorService.FindAllNewEventsExecutorsList();
            eventsExecutors.AddRange(eventsExecutorService.FindAllEventsExecutorsList());
            foreach (JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO eventsExecutor in eventsExecutors)
            {
                _outExecutorNames[eventsExecutor.id] = eventsExecutor.name;
                if (eventsExecutor.ConnectorInstanceId > 0)
                {
                    _outInstancesNamesByExecutor[eventsExecutor.id] = connectorInstanceNames[eventsExecutor.ConnectorInstanceId];
                    _outInstanceIdsByExecutor[eventsExecutor.id] = eventsExecutor.ConnectorInstanceId;
                }
            }

            System.Collections.Generic.List<JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO> allEntryInstances = entryInstanceService.FindAllEntryInstances();
            // Entry instance names are built separately from connector names because entry
            // executor ids are resolved against this map only.
            entryInstanceNames = new System.Collections.Generic.Dictionary<long, string>();
            foreach (JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO entryInstance in allEntryInstances)
            {
                entryInstanceNames[entryInstance.Id] = entryInstance.Name;
                if (entryInstance.Registered)
                {
                    _entryServicesStatus[entryInstance.ServiceName] = System.ServiceProcess.ServiceControllerStatus.Stopped;
                    _entryInstances[entryInstance.Id] = entryInstance;
                }
            }

            foreach (JalvaTec.eForms.VO.EntryExecutor.EntryExecutorVO entryExecutor in entryExecutorService.GetEntryExecutors())
            {
                _entryExecutorNames[entryExecutor.id] = entryExecutor.name;
                if (entryExecutor.EntryInstanceId > 0)
                {
                    // As with output executors, a positive EntryInstanceId has to exist in
                    // entryInstanceNames, or the indexer throws.
                    _entryInstancesNamesByExecutor[entryExecutor.id] = entryInstanceNames[entryExecutor.EntryInstanceId];
                    _entryInstanceIdsByExecutor[entryExecutor.id] = entryExecutor.EntryInstanceId;
                }
            }

            foreach (JalvaTec.eForms.Services.Business.Tool.SimpleJobVO job in _service.GetAllSimpleJobs(JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida))
            {
                _jobs[job.Id] = job;
            }

            // Input mode is possible only when at least one registered entry instance exists. With
            // none, the control stays in output mode.
            rbInputDocuments.Enabled = _entryServicesStatus.Count > 0;
            EnableServiceButtons();
            FillFilterFields();
            // All four date pickers start at the current date and time, so a first query covers
            // only the present moment until the user widens the range.
            cmbEmissionStartDate.Value = System.DateTime.Now;
            cmbEmissionEndDate.Value = System.DateTime.Now;
            cmbProcessStartDate.Value = System.DateTime.Now;
            cmbProcessEndDate.Value = System.DateTime.Now;
            FillFilterFieldsAdvanced();
            // User-facing help text describing the document-number syntax: ';' separates single
            // numbers and ':' gives an inclusive range, for example 15100:15120 covers 21 numbers.
            lbInfo.Text = "Campos de filtro: \n   Job: é obrigatório selecionar pelo menos um job\n   Nº documento: pode ser preenchido \n      -Individualmente, separados por ';'. Exemplo: 15123;15124\n      -Por intervalos, separados por ':'. Exemplo: 15100:15120 (documentos com número de 15100 a 15120).\n      -As duas opções juntas. Exemplo: 15100:15120;15122;15123;15124\n   Série: deve estar preenchido se o campo 'Nº documento' estiver preenchido, e admite valores numéricos de 0 a 999\n   Chave de acesso: Só admite uma única chave, composta opcionalmente pelo literal 'NFe', 'CTe' ou 'MDFe' e com obrigatoriamente 44 digitos\n   A opção \"Disparar integrações de Inutizações\" somente será habilitada, quando preenchidos os campos \"Nº documento\" e \"Série\"";
            // For any user whose name is not this exact literal, the advanced tab is hidden and
            // the buttons that change documents or logs are disabled. The comparison is
            // case-sensitive.
            if (JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.User.Name != "nddmaster")
            {
                tabAdvancedCadastre.Tab.Visible = false;
                btnDeleteLog.Enabled = false;
                btnNotSync.Enabled = false;
                btnAddDocStatus.Enabled = false;
                btnRemoveDocStatus.Enabled = false;
                btnAddDocMessage.Enabled = false;
                btnRemoveDocMessage.Enabled = false;
                btnTriggerIntegration.Enabled = false;
                btnReprocess.Enabled = false;
                btnReprocessB2B.Enabled = false;
                groupLots.Visible = false;
                // With the lots group hidden, the documents group moves into its position so no
                // gap is left.
                groupDocuments.Location = groupLots.Location;
            }

            // The pending tabs follow the same user-name check as the block above. The two
            // input-side tabs below are hidden for every user.
            tabPending.Tab.Visible = (JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.User.Name == "nddmaster");
            tabFinishPendingDocuments.Tab.Visible = (JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.User.Name == "nddmaster");
            tabPendingProcessInput.Tab.Visible = false;
            tabDeferredProcessInput.Tab.Visible = false;
            // Runs after InitializeComponent, because the summaries are built from the grid
            // columns that exist at this point.
            CreateTotalFields();
            // The poller runs at lowest priority. It can start before the control's handle exists.
            // Its Invoke calls then throw InvalidOperationException, which its catch swallows, and
            // it retries two seconds later.
            _refreshThread = new System.Threading.Thread((System.Threading.ThreadStart)VerifyServiceStatus);
            _refreshThread.Priority = System.Threading.ThreadPriority.Lowest;
            _refreshThread.Start();
            // Conversion parameters for the TXT-to-XML transform: send process, TXT input and the
            // default signature state. The conversion flags and separator are copied once from the
            // general settings, so later changes to those settings are not picked up by this
            // instance.
            _paramVO = new JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.TransformTxtToXmlParam();
            _paramVO.ProcessType = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.ProcessType.ProcessTypeSend;
            _paramVO.FileType = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.FileType.FileTypeTxt;
            _paramVO.RemoveSpecialCharEnabled = JalvaTec.Services.Util.GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialCharEnabled;
            _paramVO.RemoveSpacesEmpty = JalvaTec.Services.Util.GeneralSettings.Instance.ConversionParametersConfig.RemoveEmptySpacesEnabled;
            _paramVO.CalcDigitVerifier = JalvaTec.Services.Util.GeneralSettings.Instance.ConversionParametersConfig.DigitVerifierEnabled;
            _paramVO.InsertAutomaticFields = JalvaTec.Services.Util.GeneralSettings.Instance.ConversionParametersConfig.InsertAutomaticFields;
            _paramVO.SplitterCharacter = JalvaTec.Services.Util.GeneralSettings.Instance.ConversionParametersConfig.Separator;
            _paramVO.Signature = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.SignatureState.Default;
            _paramVO.AutomaticLote = "000000000000001";
            _paramVO.AutomaticTpEmis = "1";
            _paramVO.AutomaticProcEmi = "0";
            _paramVO.AutomaticVerProc = JalvaTec.Services.Util.RegConfig.Instance.SystemVersion;
            LoadCacheInstances();
        }

        /// <summary>
        /// Fills the cache-instance table with a first row of id 0 meaning all, then one row per
        /// registered entry instance and one per registered DFe instance, each keyed by ControlId.
        /// </summary>
        private void LoadCacheInstances()
        {
            tbCacheInstances.Rows.Add(0, "Todos");
            foreach (JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO value in _entryInstances.Values)
            {
                tbCacheInstances.Rows.Add(value.ControlId, "Entry - " + value.Name);
            }

            // DFe instances are queried on each call and filtered to registered ones. Entry
            // instances come from the already-filtered _entryInstances cache.
            foreach (JalvaTec.eForms.VO.DFeService.DFeInstanceVO item in _dfeInstanceService.FindAllDFeInstances().Where((JalvaTec.eForms.VO.DFeService.DFeInstanceVO x) => x.Registered))
            {
                tbCacheInstances.Rows.Add(item.ControlId, "DFe - " + item.Name);
            }

            // Selects the first row of the combo, so the all option is the default choice.
            cmbCacheInstances.Rows[0].Selected = true;
        }

        /// <summary>
        /// Runs on the background thread and loops until the process ends: it polls, updates the
        /// UI, then sleeps 2000 ms. Any exception in an iteration, such as ServiceController
        /// reporting a service that is not installed, skips the rest of that iteration, including
        /// the UI update.
        /// </summary>
        public void VerifyServiceStatus()
        {
            System.Windows.Forms.MethodInvoker methodInvoker = new System.Windows.Forms.MethodInvoker(ShowServiceStatus);
            while (true)
            {
                try
                {
                    // Only the mode currently selected is polled. The other dictionary keeps its
                    // last values until the user switches mode.
                    if (rbOutputDocuments.Checked)
                    {
                        // Keys are copied to a list first because assigning through the indexer
                        // while enumerating Keys would invalidate the enumerator and throw.
                        foreach (string serviceName in new System.Collections.Generic.List<string>(_connectorServicesStatus.Keys))
                        {
                            System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(serviceName);
                            _connectorServicesStatus[serviceName] = serviceController.Status;
                        }

                        // The B2B service status is stored separately and is not part of the count
                        // shown by ShowServiceStatus.
                        System.ServiceProcess.ServiceController b2bServiceController = new System.ServiceProcess.ServiceController("JalvaTeceFormsB2BService");
                        _b2bServiceStatus = b2bServiceController.Status;
                    }
                    else
                    {
                        foreach (string serviceName in new System.Collections.Generic.List<string>(_entryServicesStatus.Keys))
                        {
                            System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(serviceName);
                            _entryServicesStatus[serviceName] = serviceController.Status;
                        }
                    }

                    // Invoke runs both UI updates on the UI thread and blocks until each one
                    // finishes, so one poll's message and button state are applied before the next
                    // sleep.
                    this.Invoke(methodInvoker);
                    System.Windows.Forms.MethodInvoker method = new System.Windows.Forms.MethodInvoker(EnableServiceButtons);
                    this.Invoke(method);
                }
                catch
                {
                }

                System.Threading.Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Must run on the UI thread. It picks the status dictionary for the current mode and shows
        /// a summary in the main window's message area.
        /// </summary>
        private void ShowServiceStatus()
        {
            string messageFormat = string.Empty;
            System.Collections.Generic.ICollection<System.ServiceProcess.ServiceControllerStatus> collection = null;
            if (rbOutputDocuments.Checked)
            {
                messageFormat = "Status do Connector Service: {0} Iniciado(s) - {1} Parado(s)";
                collection = _connectorServicesStatus.Values;
            }
            else
            {
                messageFormat = "Status do Entry Documents Service: {0} Iniciado(s) - {1} Parado(s)";
                collection = _entryServicesStatus.Values;
            }

            // Only Running and Stopped are counted, so pending or paused states appear in neither
            // number. Example: two Running and one StopPending show 2 started and 0 stopped, as
            // Information.
            int runningCount = collection.Count((System.ServiceProcess.ServiceControllerStatus x) => x.Equals(System.ServiceProcess.ServiceControllerStatus.Running));
            int stoppedCount = collection.Count((System.ServiceProcess.ServiceControllerStatus x) => x.Equals(System.ServiceProcess.ServiceControllerStatus.Stopped));
            // With no running service the message level is Warning. This also covers an empty
            // dictionary, which shows 0 and 0.
            JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage(string.Format(messageFormat, runningCount, stoppedCount), runningCount > 0 ? JalvaTec.Connector.Settings.Main.MessageEnum.Information : JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
        }

        /// <summary>
        /// Reloads the pending and deferred grids for the selected mode by calling their click
        /// handlers with null sender and args, so those handlers have to work without them.
        /// </summary>
        private void RefreshGrids()
        {
            if (rbOutputDocuments.Checked)
            {
                btnRefreshPendingGrid_Click(null, null);
                btnRefreshDeferredProcess_Click(null, null);
                return;
            }

            btnRefreshPendingGridEntry_Click(null, null);
            btnRefreshDeferredProcessEntry_Click(null, null);
        }

        /// <summary>
        /// When a numeric editor rejects its input, the last valid value is restored and focus is
        /// allowed to leave, so the user is not kept in the field.
        /// </summary>
        private void NumericTxt_ValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Adds a Sum summary to each column of the four pending/deferred grids except the
        /// identifying columns JOBID, JOBNAME, Instância and Executor, and labels the footer.
        /// </summary>
        private void CreateTotalFields()
        {
            Infragistics.Win.UltraWinGrid.UltraGrid[] totalGrids = new Infragistics.Win.UltraWinGrid.UltraGrid[4] { gridPendingProcess, gridDeferredProcess, gridPendingProcessEntry, gridDeferredProcessEntry };
            foreach (Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid in totalGrids)
            {
                using (Infragistics.Win.UltraWinGrid.ColumnEnumerator enumerator = ultraGrid.DisplayLayout.Bands[0].Columns.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Infragistics.Win.UltraWinGrid.UltraGridColumn current = enumerator.Current;
                        // Columns are fixed when the layout is built, so this has to run once.
                        // Running it again would add a summary under a key that already exists.
                        if (current.Key != "JOBID" && current.Key != "JOBNAME" && current.Key != "Instância" && current.Key != "Executor")
                        {
                            ultraGrid.DisplayLayout.Bands[0].Summaries.Add(current.Key, Infragistics.Win.UltraWinGrid.SummaryType.Sum, current, Infragistics.Win.UltraWinGrid.SummaryPosition.UseSummaryPositionColumn);
                            // The "{0}" format shows the raw sum without a caption prefix.
                            ultraGrid.DisplayLayout.Bands[0].Summaries[current.Key].DisplayFormat = "{0}";
                            ultraGrid.DisplayLayout.Bands[0].Summaries[current.Key].Appearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        }
                    }
                }

                ultraGrid.DisplayLayout.Bands[0].SummaryFooterCaption = "Totais";
                ultraGrid.DisplayLayout.Override.SummaryDisplayArea = (Infragistics.Win.UltraWinGrid.SummaryDisplayAreas)272;
                ultraGrid.DisplayLayout.Override.SummaryFooterCaptionVisible = Infragistics.Win.DefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Makes every first-band column visible again, undoing HideEmptyColumns before a new data
        /// set with different filled columns is shown.
        /// </summary>
        private void ShowColumns(Infragistics.Win.UltraWinGrid.UltraGrid grid)
        {
            using (Infragistics.Win.UltraWinGrid.ColumnEnumerator columnEnumerator = grid.DisplayLayout.Bands[0].Columns.GetEnumerator())
            {
                while (columnEnumerator.MoveNext())
                {
                    columnEnumerator.Current.Hidden = false;
                }
            }
        }

        /// <summary>
        /// Hides each grid column whose data table column holds "0" in every row, then colours the
        /// rows of the two pending grids. This relies on the grid column Index matching the
        /// position of the column in the table.
        /// </summary>
        private void HideEmptyColumns(DataSet source, Infragistics.Win.UltraWinGrid.UltraGrid grid, System.Collections.Generic.IDictionary<int, JalvaTec.eForms.Services.Business.Tool.JobPendingOrDeferredProcess> jobsPendingOrDeferredDictionary)
        {
            System.Collections.Generic.List<int> filledColumnIndexes = new System.Collections.Generic.List<int>();
            IEnumerator enumerator = source.Tables[0].Rows.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    DataRow dataRow = (DataRow)enumerator.Current;
                    for (int i = 0; i < dataRow.ItemArray.Length; i++)
                    {
                        // A cell counts as filled when its text is anything other than "0". DBNull
                        // gives an empty string, so a null value also keeps the column visible.
                        // Example: values 0, 0, 3 keep the column, while 0, 0, 0 hide it.
                        if (!filledColumnIndexes.Contains(i) && dataRow[i].ToString() != "0")
                        {
                            filledColumnIndexes.Add(i);
                        }
                    }
                }
            }
            finally
            {
                // The DataRowCollection enumerator is disposed only if it implements IDisposable,
                // which matches what a foreach loop does.
                if (enumerator is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }

            System.Collections.Generic.List<string> coloredColumnKeys = new System.Collections.Generic.List<string>();
            using (Infragistics.Win.UltraWinGrid.ColumnEnumerator columnEnumerator = grid.DisplayLayout.Bands[0].Columns.GetEnumerator())
            {
                while (columnEnumerator.MoveNext())
                {
                    Infragistics.Win.UltraWinGrid.UltraGridColumn column = columnEnumerator.Current;
                    // With an empty table no index is ever added, so every column, including
                    // JOBID, ends up hidden.
                    column.Hidden = !filledColumnIndexes.Contains(column.Index);
                    // Only visible count columns are passed on for colouring. The identifying
                    // columns and the DPEC integration column are never coloured.
                    if (!column.Hidden && column.Key != "JOBID" && column.Key != "JOBNAME" && column.Key != "Instância" && column.Key != "Executor" && column.Key != "Integração DPEC")
                    {
                        coloredColumnKeys.Add(column.Key);
                    }
                }
            }

            // Colouring and expansion apply only to the pending grids. Deferred grids only get
            // their empty columns hidden.
            if (grid == gridPendingProcess || grid == gridPendingProcessEntry)
            {
                Infragistics.Win.UltraWinGrid.RowEnumerator rowEnumerator = grid.Rows.GetEnumerator();
                try
                {
                    while (rowEnumerator.MoveNext())
                    {
                        Infragistics.Win.UltraWinGrid.UltraGridRow row = rowEnumerator.Current;
                        ExpandGridRows(row, coloredColumnKeys, jobsPendingOrDeferredDictionary);
                    }
                }
                finally
                {
                    if (rowEnumerator is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Expands a row and its parents, then either recurses into a group-by row's children or
        /// colours a data row. This way, nested grouping at any depth still reaches every data row.
        /// </summary>
        public void ExpandGridRows(Infragistics.Win.UltraWinGrid.UltraGridRow row, System.Collections.Generic.List<string> columnsKeys, System.Collections.Generic.IDictionary<int, JalvaTec.eForms.Services.Business.Tool.JobPendingOrDeferredProcess> jobsPendingOrDeferredDictionary)
        {
            row.ExpandAll();
            row.ExpandAncestors();
            // Group-by rows have no JOBID cell, so they must not reach SetRowColors.
            if (row is UltraGridGroupByRow groupByRow)
            {
                foreach (UltraGridRow childRow in groupByRow.Rows)
                {
                    ExpandGridRows(childRow, columnsKeys, jobsPendingOrDeferredDictionary);
                }
                return;
            }
            SetRowColors(row, columnsKeys, jobsPendingOrDeferredDictionary);
        }

        /// <summary>
        /// Looks up the row's job by its JOBID cell. The dictionary has to contain every job id
        /// shown in the grid, or the indexer throws KeyNotFoundException.
        /// </summary>
        private void SetRowColors(UltraGridRow row, List<string> columnsKeys, IDictionary<int, JobPendingOrDeferredProcess> jobsPendingOrDeferredDictionary)
        {
            JobPendingOrDeferredProcess jobPendingOrDeferredProcess = jobsPendingOrDeferredDictionary[Convert.ToInt32(row.Cells["JOBID"].Value)];
            foreach (string columnsKey in columnsKeys)
            {
                DateTime minDate = jobPendingOrDeferredProcess.GetMinDate(columnsKey);
                // DateTime.MinValue means no oldest date for that column, so the cell gets neither
                // a tooltip nor a colour.
                if (minDate != DateTime.MinValue)
                {
                    row.Cells[columnsKey].ToolTipText = "Processo mais antigo: " + minDate.ToString("dd/MM/yyyy HH:mm:ss");
                    TimeSpan timeSpan = DateTime.Now - minDate;
                    // The alert limit comes from the editor for the current mode and is read in
                    // minutes. The editors' Value is unboxed to int, so it has to hold an int.
                    int limitMinutes = ((!rbOutputDocuments.Checked) ? ((int)txtTimeLimitAlertEntry.Value) : ((int)txtTimeLimitAlert.Value));
                    // The limit is strict. Example: a 30-minute limit with the oldest process 45
                    // minutes old gives 45 > 30 and the cell is coloured, while exactly 30 minutes
                    // leaves it plain.
                    if (timeSpan.TotalMinutes > (double)limitMinutes)
                    {
                        // Light red when IsMinDate returns true for the column, pale yellow
                        // otherwise. Cells within the limit keep their existing back colour, which
                        // is never reset here.
                        row.Cells[columnsKey].Appearance.BackColor = (jobPendingOrDeferredProcess.IsMinDate(columnsKey) ? Color.FromArgb(255, 128, 128) : Color.FromArgb(255, 255, 192));
                    }
                }
            }
        }
    }
}

/*
 * Runs a set of consistency checks over the connector's configuration and shows the problems it
 * finds in a two-level grid. The checks cover jobs, instances, executors, input and output
 * connections, print masks and general settings. Each check reads its data through service objects
 * resolved in the constructor and adds one tbConfigs detail row per offending item. If anything
 * was found, it also adds one tbSituation summary row, and a DataRelation on the situation text
 * nests the details under that summary. After a run the user can export the detail rows as a
 * semicolon-separated CSV, or select cold-mask rows and push the mask files into the cold
 * connection's layout table, one at a time or all at once. The job cache filled by the Forms
 * output check is read by later checks, so that check has to run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

using JalvaTec.Services.Business;

using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using System.IO;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Core.DAL;


namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Hosts three buttons over one grid: Validar fills the grid, Exportar validação is enabled
    /// only when the last run produced at least one summary row, and the synchronize button is
    /// visible only while a cold-mask row or the cold-mask summary is selected.
    /// </summary>
    public class ValidateConfigControl : UserControl
    {

        #region AtributosServices

        /// <summary>
        /// Each service below is looked up once in the constructor by its ServiceConst key and cast
        /// to its interface, so a key that resolves to an object of another type makes the
        /// constructor throw InvalidCastException.
        /// </summary>
        private IToolService _toolService;
        private IProcessorManagerService _processorManagerService;
        private ITorrelioJobService _jobService;
        private IConnectorInstanceService _connectorInstancesService;
        private IColdInstanceService _coldInstancesService;
        private IEntryInstanceService _entryInstancesService;
        private IColdFileGeneratorInstanceService _coldFileGenInstancesService;
        private IThreadTORRELIOJobService _threadService;
        private IEntryExecutorService _entryExecService;
        /// <summary>
        /// Keeps state between calls: it works on whatever connection was last assigned to
        /// ConnectionData, so every caller in this class sets ConnectionData right before listing
        /// or inserting document layouts.
        /// </summary>
        private IColdService _coldService;
        private IConfigService _configService;
        private IInputConnectionService _inputConnService;
        private IOutputConnectionService _outputConnService;
        private IEventsExecutorService _eventsService;

        /// <summary>
        /// Cache of full job objects keyed by job id, filled during the Forms output check. It is
        /// cleared at the start of each validation, so every run loads the jobs again.
        /// </summary>
        private IDictionary<long, TorrelioJobVO> _completeJobs = new Dictionary<long, TorrelioJobVO>();
        
        #endregion AtributosServices

        /// <summary>
        /// Raw PNG bytes from embedded resources, stored directly in the byte[] IMAGE column of
        /// tbSituation; the warning image goes with Alerta categories and the critical image with
        /// Crítico ones.
        /// </summary>
        private byte[] _warningImage;
        private byte[] _criticalImage;

        #region Construtor

        /// <summary>
        /// InitializeComponent runs first so that the grid exists before SetGlobalGridProperties is
        /// applied to it; the services, the two status images and the general settings are then
        /// loaded once for the lifetime of the control.
        /// </summary>
        public ValidateConfigControl()
        {
            InitializeComponent();

            _toolService = (IToolService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Tool);
            _processorManagerService = (IProcessorManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ProcessorManager);
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _connectorInstancesService = (IConnectorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ConnectorInstance);
            _coldInstancesService = (IColdInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdInstance);
            _entryInstancesService = (IEntryInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryInstance);
            _coldFileGenInstancesService = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
            _threadService = (IThreadTORRELIOJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ThreadTORRELIOJob);
            _entryExecService = (IEntryExecutorService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryExecutor);
            _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            _configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            _inputConnService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            _outputConnService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            _eventsService = (IEventsExecutorService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsExecutor);

            // The resource names must match the embedded files exactly, including the space in the
            // second name; GetManifestResourceStream returns null for an unknown name, and reading
            // Length on the next line would then throw during construction.
            Assembly _assembly = Assembly.GetExecutingAssembly();
            Stream resource = _assembly.GetManifestResourceStream("JalvaTec.eForms.Connector.Settings.Images._24x24.Warning.png");
            this._warningImage = new byte[resource.Length];
            resource.Read(this._warningImage, 0, (int)resource.Length);

            resource = _assembly.GetManifestResourceStream("JalvaTec.eForms.Connector.Settings.Images._24x24.Symbol Delete.png");
            this._criticalImage = new byte[resource.Length];
            resource.Read(this._criticalImage, 0, (int)resource.Length);

            Utility.SetGlobalGridProperties(this.grid);

            // Loaded once per control instance; the NFe, CTe and MDFe format-field checks in the
            // validation read PrintConfig from this loaded state and do not reload it.
            GeneralSettings.Instance.Load();
        }

        #endregion Construtor
        #region Eventos

        /// <summary>
        /// Runs every check in a fixed order inside one try block. Most checks follow the same
        /// pattern: scan the items, add one tbConfigs row per problem with id, name, category text
        /// and severity, then add the matching tbSituation summary row once if anything was
        /// flagged. tbSituation has a unique constraint on Situação, so each summary text can be
        /// added only once per run; a second add would throw ConstraintException and end the run in
        /// the catch below.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            // Both tables and the job cache are emptied so that results from a previous run never
            // mix with this one; emptying tbSituation also frees the summary texts for the unique
            // constraint.
            this.tbConfigs.Clear();
            this.tbSituation.Clear();
            this._completeJobs.Clear();
            List<SimpleJobVO> entryJobs;
            List<SimpleJobVO> exitJobs;
            List<ColdInstanceVO> coldInstances;
            List<ColdFileGeneratorInstanceVO> coldFileGenInstances;
            List<ConnectorInstanceVO> connInstances;
            List<EntryInstanceVO> entryInstances;
            List<ThreadTORRELIOJobVO> exitExecutors;
            List<EntryExecutorVO> entryExecutors;
            List<EventsExecutorVO> eventsExecutors;

            DataSet aux;
            bool errorFound;
            bool notLinked;

            try
            {
                //Obtém os jobs
                entryJobs = _processorManagerService.GetAllSimpleJobs(StatisticsDocumentType.Entrada);
                // Entry and exit jobs come back as lightweight SimpleJobVO entries; the checks
                // below load the full job objects by id only where they need formularies, link
                // components or XML settings.
                exitJobs = _processorManagerService.GetAllSimpleJobs(StatisticsDocumentType.Saida);

                //Obtém as instâncias
                coldInstances = _coldInstancesService.FindAllColdInstances();
                // These instance lists are fetched once and reused by both the registration checks
                // and the executor-link checks further down.
                coldFileGenInstances = _coldFileGenInstancesService.FindAllColdFileGeneratorInstances();
                connInstances = _connectorInstancesService.FindAllConnectorInstances();
                entryInstances = _entryInstancesService.FindAllEntryInstances();

                //Obtém os executores de saída
                exitExecutors = _threadService.GetThreadTORRELIOJob();

                //Obtém os executores de entrada
                entryExecutors = _entryExecService.GetEntryExecutors();

                //Obtém os executores de eventos
                eventsExecutors = _eventsService.FindAllEventsExecutorsList();

                #region Validações das configurações
                
                //################ Início - Validações dos vínculos dos jobs #########################
                
                //Verifica se existem jobs sem executor
                aux = this._toolService.GetJobsWithoutExecutor();
                // Every row returned by GetJobsWithoutExecutor is reported without further
                // filtering. The summary row is added before its details, which the relation
                // allows because it was built without constraints.
                if (aux.Tables[0].Rows.Count > 0)
                {
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Jobs sem executor vinculado", "false" });
                    foreach (DataRow row in aux.Tables[0].Rows)
                        this.tbConfigs.Rows.Add(new object[] { row["ID"], row["JOBNAME"], "Jobs sem executor vinculado", "Alerta" });
                }
                aux.Clear();

                //Verifica se existem jobs de saída sem saída FormsConnection
                errorFound = false;
                // First pass over exit jobs, which loads each full TorrelioJobVO into
                // _completeJobs. The Cold output check and both mask checks below index the cache
                // directly without loading anything, so they depend on this loop having cached
                // every exit job.
                foreach (SimpleJobVO job in exitJobs)
                {
                    // The ContainsKey test avoids loading the same job twice if its id appears
                    // more than once in the list.
                    if (!_completeJobs.ContainsKey((long)job.Id))
                        _completeJobs[(long)job.Id] = _jobService.FindTorrelioJobByCode(job.Id);

                    // A job is flagged when no link in its output group has type Form;
                    // HasOutputConnection describes how the link tree is read.
                    if (!this.HasOutputConnection(this._completeJobs[(long)job.Id], OutputConnectionType.Form))
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { job.Id, job.JobName, "Jobs sem saída Forms vinculada", "Alerta" });
                    }
                }
                if(errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Jobs sem saída Forms vinculada", "false" });
                
                //Verifica se existem jobs de saída sem saída ColdConnection
                errorFound = false;
                foreach (SimpleJobVO job in exitJobs)
                {
                    // Relies on the Forms loop above having cached every exit job; this loop does
                    // no loading of its own.
                    if (!this.HasOutputConnection(this._completeJobs[(long)job.Id], OutputConnectionType.Cold))
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { job.Id, job.JobName, "Jobs sem saída Cold vinculada", "Alerta" });
                    }

                }
                if (errorFound)
                {
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Jobs sem saída Cold vinculada", "false" });
                }

                //Verifica os jobs sem permissões do e-Monitor
                aux = this._toolService.GetJobsWithoutMonitorPermission();
                // As with the executor check, every returned row is reported by its ID and JOBNAME
                // columns.
                if (aux.Tables[0].Rows.Count > 0)
                {
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Jobs sem permissionamento para e-Monitor", "false" });
                    foreach (DataRow row in aux.Tables[0].Rows)
                        this.tbConfigs.Rows.Add(new object[] { row["ID"], row["JOBNAME"], "Jobs sem permissionamento para e-Monitor", "Alerta" });
                }
                aux.Clear();
                //################ Fim - Validações dos vínculos dos jobs #########################



                //################ Início - Validações de permissões das entidades #########################

                //Verifica se alguma conexão de saída cold não possui permissão para e-ColdWeb
                errorFound = false;
                // The tool service lists cold connections lacking e-ColdWeb permission, but a
                // connection is reported only when its metadata file defines at least one
                // allowable field; connections whose allowable list is empty are passed over
                // without a row.
                aux = this._toolService.GetColdConnectionsWithoutColdWebPermission();
                foreach (DataRow row in aux.Tables[0].Rows)
                {
                    long coldId = Convert.ToInt64(row["ID"]);
                    // The ID column is converted through long and then narrowed to int because
                    // FindColdByCode takes an int.
                    ColdConnectionVO cold = this._outputConnService.FindColdByCode((int)coldId);
                    ColdMetadataVO metadata = new ColdMetadataVO();

                    // Fields are loaded from the file named by the connection's metadataFile
                    // before the allowable list can be queried.
                    metadata.LoadFields(cold.metadataFile, false);

                    if (metadata.GetAllowebleFieldList().Count > 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { coldId, row["NAME"], "Conexões Cold sem permissionamento para e-ColdWeb", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Conexões Cold sem permissionamento para e-ColdWeb", "false" });
                
                aux.Clear();
                //################ Fim - Validações de permissões das entidades #########################



                //################ Início - Validações das instâncias #########################

                //Verifica instâncias do ColdProcessor não registradas
                errorFound = false;
                // Registration checks: each instance whose Registered flag is false is reported by
                // its ControlId rather than its Id, and the same pattern repeats for the cold file
                // generator, connector and entry instances.
                foreach (ColdInstanceVO instance in coldInstances)
                {
                    if (!instance.Registered)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias do Cold Processor não registradas", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias do Cold Processor não registradas", "false" });

                //Verifica instâncias do ColdFileGenerator não registradas
                errorFound = false;
                foreach (ColdFileGeneratorInstanceVO instance in coldFileGenInstances)
                {
                    if (!instance.Registered)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias do Cold File Generator não registradas", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias do Cold File Generator não registradas", "false" });

                //Verifica instâncias do Connector não registradas
                errorFound = false;
                // Connector instances are checked again further down, where each one must have at
                // least one exit executor.
                foreach (ConnectorInstanceVO instance in connInstances)
                {
                    if (!instance.Registered)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias do Connector não registradas", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias do Connector não registradas", "false" });

                //Verifica instâncias de entrada não registradas
                errorFound = false;
                foreach (EntryInstanceVO instance in entryInstances)
                {
                    if (!instance.Registered)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias de entrada não registradas", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias de entrada não registradas", "false" });
                
                //################ Fim - Validações das instâncias #########################


                
                //################ Início - Validações dos vínculos das instâncias #########################
                
                //Verifica instâncias do ColdProcessor sem executores vinculados
                errorFound = false;
                foreach(ColdInstanceVO instance in coldInstances)
                {
                    // A Cold Processor instance counts as linked when either exit executors or
                    // entry executors point at it. For example, 0 exit executors plus 2 entry
                    // executors gives 2 and the instance is not reported; only 0 + 0 is.
                    if(this._threadService.FindThreadTORRELIOJobsByColdInstanceId(instance.Id).Count + this._entryExecService.FindEntryExecutorsByColdInstanceId(instance.Id).Count == 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias do Cold Processor sem executor vinculado", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias do Cold Processor sem executor vinculado", "false" });

                //Verifica instâncias do Connector sem executores vinculados
                errorFound = false;
                foreach (ConnectorInstanceVO instance in connInstances)
                {
                    // Only exit executors (ThreadTORRELIOJob) are counted for connector instances;
                    // entry executors are not considered here.
                    if(this._threadService.FindThreadTORRELIOJobsByInstanceId(instance.Id).Count == 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias do Connector sem executor vinculado", "Alerta"});
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias do Connector sem executor vinculado", "false" });

                //Verifica instâncias de entrada sem executores vinculados
                errorFound = false;
                foreach (EntryInstanceVO instance in entryInstances)
                {
                    // Entry instances are checked only against entry executors, through
                    // FindExecutorsByInstanceId.
                    if(this._entryExecService.FindExecutorsByInstanceId(instance.Id).Count == 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { instance.ControlId, instance.Name, "Instâncias de entrada sem executor vinculado", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Instâncias de entrada sem executor vinculado", "false" });

                //################ Fim - Validações dos vínculos das instâncias #########################



                //################ Início - Validações dos vínculos dos executores #########################
                
                //Verifica se existem exitExecutors sem instâncias vinculadas
                errorFound = false;
                foreach(ThreadTORRELIOJobVO executor in exitExecutors)
                {
                    // An instance id below 1 is read as no link, so both 0 and negative values are
                    // reported.
                    if(executor.ConnectorInstanceId < 1)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { executor.id, executor.name, "Executores de saída sem instância vinculada", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Executores de saída sem instância vinculada", "false" });

                //Verifica se existem entryExecutors sem instância vinculada
                errorFound = false;
                foreach (EntryExecutorVO executor in entryExecutors)
                {
                    // Same rule as for exit executors: EntryInstanceId of 0 or less counts as
                    // unlinked.
                    if (executor.EntryInstanceId < 1)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { executor.id, executor.name, "Executores de entrada sem instância vinculada", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Executores de entrada sem instância vinculada", "false" });

                //Verifica se existem threadTORRELIOJobs sem threadTORRELIOJobJobs
                errorFound = false;
                foreach(ThreadTORRELIOJobVO executor in exitExecutors)
                {
                    // An exit executor is reported when its job list is empty; this makes one
                    // service call per executor.
                    if(this._threadService.GetThreadTORRELIOJobList(executor.id).Count == 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { executor.id, executor.name, "Executores de saída sem job vinculado", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Executores de saída sem job vinculado", "false" });

                //Verifica se existem entryExecutors sem entryExecutorJobs
                errorFound = false;
                foreach (EntryExecutorVO executor in entryExecutors)
                {
                    // Entry executors are reported when GetTorrelioEntryJobList returns no jobs
                    // for their id, again one call per executor.
                    if (this._entryExecService.GetTorrelioEntryJobList(executor.id).Count == 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { executor.id, executor.name, "Executores de entrada sem job vinculado", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Executores de entrada sem job vinculado", "false" });

                //################ Fim - Validações dos vínculos dos executores #########################



                //################ Início - Verificação de conexões de saída não vinculadas #########################

                //Verifica se existem FormsConnections sem jobs vinculados
                aux = this._toolService.GetFormsConnectionsWithoutJob();
                // Every returned Forms connection row is reported by its ID and NAME columns.
                if (aux.Tables[0].Rows.Count > 0)
                {
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Conexões de saída Forms sem job vinculado", "false" });
                    foreach (DataRow row in aux.Tables[0].Rows)
                        this.tbConfigs.Rows.Add(new object[] { row["ID"], row["NAME"], "Conexões de saída Forms sem job vinculado", "Alerta" });
                }
                aux.Clear();

                //Pega a lista de id's das conexões Cold contidas no Processador, que serão utilizadas na linha a seguir
                List<long> coldConnInProcessor = new List<long>();
                foreach (SimpleJobVO job in entryJobs)
                {
                    // MDFe and CTeOS jobs have their own loaders, and their id is added with no
                    // positivity or duplicate test. CTe and NFe ids are added only when greater
                    // than zero and not yet present. Duplicates or a 0 in the list do not affect
                    // the Contains test below.
                    if (job.Kind == TorrelioJobType.MDFe)
                    {
                        TorrelioEntryMDFeJobVO mdfeJob = this._jobService.FindTorrelioEntryMDFeJobByCode(job.Id);
                        coldConnInProcessor.Add(mdfeJob.XMLConfig.MDFeColdConnectionID);
                    }
                    else if (job.Kind == TorrelioJobType.CTeOS)
                    {
                        TorrelioEntryCTeOSJobVO TorrelioEntryCTeOSJobVO = _jobService.FindTorrelioEntryCTeOSJobByCode(job.Id);
                        coldConnInProcessor.Add(TorrelioEntryCTeOSJobVO.XMLConfig.CTeColdConnectionID);
                    }
                    else
                    {
                        // Remaining kinds are loaded as a generic entry job and split by the
                        // numeric kind: the job is treated as CTe when kind equals the hash code
                        // of the CTe enum value, and any other job is cast to an NFe entry job.
                        TorrelioEntryJobVO entryJob = this._jobService.FindTorrelioEntryJobByCode(job.Id);
                        if (entryJob.kind == TorrelioJobType.CTe.GetHashCode())
                        {
                            TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)entryJob;
                            if (cteJob.XMLConfig.CTeColdConnectionID > 0 && !coldConnInProcessor.Contains(cteJob.XMLConfig.CTeColdConnectionID))
                            {
                                coldConnInProcessor.Add(cteJob.XMLConfig.CTeColdConnectionID);
                            }
                        }
                        else
                        {
                            TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)entryJob;
                            if (nfeJob.XMLConfig.NFeColdConnectionID > 0 && !coldConnInProcessor.Contains(nfeJob.XMLConfig.NFeColdConnectionID))
                            {
                                coldConnInProcessor.Add(nfeJob.XMLConfig.NFeColdConnectionID);
                            }
                        }
                    }
                }
                //Verifica se existem ColdConnections sem jobs vinculados
                notLinked = false;
                // Example: if the tool service returns cold connections 3 and 7 and an NFe entry
                // job references 7, only connection 3 is reported.
                aux = this._toolService.GetColdConnectionsWithoutJob();
                foreach (DataRow row in aux.Tables[0].Rows)
                {
                    long coldId = Convert.ToInt64(row["ID"]);
                    if (!coldConnInProcessor.Contains(coldId))
                    {
                        this.tbConfigs.Rows.Add(new object[] { coldId, row["NAME"], "Conexões de saída Cold sem job vinculado", "Alerta" });
                        notLinked = true;
                    }
                }
                if (notLinked)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Conexões de saída Cold sem job vinculado", "false" });
                aux.Clear();

                //################ Fim - Verificação de conexões de saída não vinculadas #########################



                //################ Início - Verificação de mascaras usadas não sincronizadas e mascaras sem impressão #########################
                bool hasNotCompiledMask = false;
                // Print-command check over the cached exit jobs. A form counts as lacking print
                // commands when either RawData or RawDataContingency is empty, so a form with only
                // its normal commands compiled is still reported. Each top-level form and each of
                // its sub-pages is tested separately, so one job can yield several rows with the
                // same id.
                foreach (SimpleJobVO sj in exitJobs)
                {
                    TorrelioJobVO job =this._completeJobs[(long)sj.Id];

                    foreach(FormularyVO frm in job.Formulary)
                    {
                        //Mascara sem comandos de impressão
                        if(string.IsNullOrEmpty(frm.RawData) || string.IsNullOrEmpty(frm.RawDataContingency))
                        {
                            hasNotCompiledMask = true;
                            // The name cell combines job name and form path, so that several rows
                            // for one job can be told apart.
                            this.tbConfigs.Rows.Add(new object[] { sj.Id, "Job: " + sj.JobName + " - " + "Formulário: " + frm.Path, "Formulários sem comandos de impressão", "Alerta" });
                        }

                        foreach (FormularyDefault page in frm.Formularies)
                        {
                            if (string.IsNullOrEmpty(page.RawData) || string.IsNullOrEmpty(page.RawDataContingency))
                            {
                                hasNotCompiledMask = true;
                                this.tbConfigs.Rows.Add(new object[] { sj.Id, "Job: " + sj.JobName + " - " + "Formulário: " + page.Path, "Formulários sem comandos de impressão", "Alerta" });
                            }
                        }
                    }
                    //CTe
                    if (job is TorrelioCteJobVO)
                    {
                        // CTe jobs carry their own RawData pair besides the formulary list, and a
                        // missing one is reported as "Formulário CTe".
                        var cTeJob = (TorrelioCteJobVO)job;
                        if(string.IsNullOrEmpty(cTeJob.RawData) || string.IsNullOrEmpty(cTeJob.RawDataContingency))
                        {
                            hasNotCompiledMask = true;
                            this.tbConfigs.Rows.Add(new object[] { sj.Id, "Job: " + sj.JobName + " - Formulário CTe", "Formulários sem comandos de impressão", "Alerta" });
                        }
                    }
                }
                if (hasNotCompiledMask)
                    tbSituation.Rows.Add(new object[] { this._warningImage, "Formulários sem comandos de impressão", "false" });

                //Mascara cold não compilada
                bool hasNotCompiledMaskCold = false;
                // Cold mask check. For each exit job and each cold connection linked to it, the
                // layouts already stored in that connection are listed, and every form marked
                // InsertInCold must have a layout with the same name.
                foreach (SimpleJobVO sj in exitJobs)
                {
                    TorrelioJobVO job = this._completeJobs[(long)sj.Id];

                    List<ColdConnectionVO> coldConnections = this.GetColdConnections(job);

                    foreach (ColdConnectionVO cold in coldConnections)
                    {
                        // ConnectionData must be set before RetrieveDocumentLayoutList, because
                        // the service lists the layouts of whichever connection was assigned last.
                        this._coldService.ConnectionData = cold;

                        List<DocumentLayoutVO> coldMasks = _coldService.RetrieveDocumentLayoutList(false);
                        // Only the layout names are kept; VerifyColdMask compares them with the
                        // form file name stripped of folder and extension.
                        List<string> coldMasksNames = new List<string>();
                        foreach (DocumentLayoutVO coldMask in coldMasks)
                            coldMasksNames.Add(coldMask.Name);

                        foreach (FormularyVO frm in job.Formulary)
                        {
                            // Forms and sub-pages not flagged InsertInCold are skipped.
                            if(frm.InsertInCold)
                                VerifyColdMask(frm.Path, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);

                            foreach(FormularyDefault page in frm.Formularies)
                            {
                                if (page.InsertInCold)
                                    VerifyColdMask(page.Path, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            }
                        }

                        //CTe
                        if (job is TorrelioCteJobVO)
                        {
                            // Every CTe modal layout is passed in without an InsertInCold test;
                            // VerifyColdMask skips paths that are null or empty, so unused modals
                            // produce no row.
                            var cTeJob = (TorrelioCteJobVO)job;
                            VerifyColdMask(cTeJob.FormularyCTe.SupplementedModal.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.SupplementedModal.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.PlaneRoadModal.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.PlaneRoadModal.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RailRoadModal.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RailRoadModal.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.ClosedBurden.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.ClosedBurden.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.DangerousBurden.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.DangerousBurden.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.FractionedBurden.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.FractionedBurden.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.FractionedDangerousBurden.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.FractionedDangerousBurden.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.NewVehiclesClosed.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.NewVehiclesClosed.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.NewVehiclesFractioned.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.RoadModal.NewVehiclesFractioned.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.WaySewerModal.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.WaySewerModal.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.WayWaterModal.FileNameFirstPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                            VerifyColdMask(cTeJob.FormularyCTe.WayWaterModal.FileNameSecondPage, ref hasNotCompiledMaskCold, coldMasksNames, cold, sj);
                        }
                    }
                }
                // This is the only summary row with syncronizeAll set to "true", which is what
                // lets grid_Click offer "Sincronizar Todas" for it.
                if (hasNotCompiledMaskCold)
                    tbSituation.Rows.Add(new object[] { this._criticalImage, "Máscaras cold não compiladas", "true" });

                //################ Fim - Verificação de mascaras usadas não sincronizadas #########################

                //################ Início - Validações de formatação de campos #########################

                    if (GeneralSettings.Instance.PrintConfig == null || GeneralSettings.Instance.PrintConfig.FormatFieldsNFe == null)
                    {
                        // A null PrintConfig fails all three format checks at once and yields
                        // three critical rows with three distinct summary texts; the Id is null
                        // because these entries refer to settings, not to a stored record.
                        this.tbConfigs.Rows.Add(new object[] { null, "Configurações gerais de impressão - formatação de campos NFe", "Formatação padrão NFe não existe", "Crítico" });
                        tbSituation.Rows.Add(new object[] { this._criticalImage, "Formatação padrão NFe não existe", "false" });
                    }

                    if (GeneralSettings.Instance.PrintConfig == null || GeneralSettings.Instance.PrintConfig.FormatFieldsCTe == null)
                    {
                        this.tbConfigs.Rows.Add(new object[] { null, "Configurações gerais de impressão - formatação de campos CTe", "Formatação padrão CTe não existe", "Crítico" });
                        tbSituation.Rows.Add(new object[] { this._criticalImage, "Formatação padrão CTe não existe", "false" });
                    }

                    if (GeneralSettings.Instance.PrintConfig == null || GeneralSettings.Instance.PrintConfig.FormatFieldsMDFe == null)
                    {
                        this.tbConfigs.Rows.Add(new object[] { null, "Configurações gerais de impressão - formatação de campos MDFe", "Formatação padrão MDFe não existe", "Crítico" });
                        tbSituation.Rows.Add(new object[] { this._criticalImage, "Formatação padrão MDFe não existe", "false" });
                    }
                

                //################ Fim - Validações de formatação de campos #########################

                //################ Início - Validações da versão da base #########################

                    //Exec count falhará se não existir registro na tabela TBPARAMETERS
                    try { this._configService.GetDataBaseVersionParameters(); }
                    catch
                    {
                        // Any exception from the version lookup is treated as a missing version
                        // row. The exception is discarded and the run goes on with the next check.
                        this.tbConfigs.Rows.Add(new object[] { null, "Versão da base - TBPARAMETERS", "Versão da base não existe na tabela de parâmetros", "Crítico" });
                        tbSituation.Rows.Add(new object[] { this._criticalImage, "Versão da base não existe na tabela de parâmetros", "false" });
                    }

                //################ Fim - Validações da versão da base #########################

                //################ Início - Conexão de entrada em banco de dados #########################
                bool notAvailableSource = false;
                // Each database input connection is tested in two steps: first the raw connection
                // through TestDatabaseConnection, then the configured table through a new
                // DataBaseInputServiceImpl. The row is reported when TestConnection returns false
                // or when either step throws, so an unreachable server and a missing table give
                // the same message.
                aux = this._inputConnService.FindAllDataBaseInputConnection();
                foreach(DataRow row in aux.Tables[0].Rows)
                {
                    try
                    {
                        ConfigDatabaseConnectionVO conn = new ConfigDatabaseConnectionVO();
                        conn.ConnectionString = row["CONNECTIONSTRING"].ToString();
                        // PROVIDERKIND is stored as a number and cast straight to the DBProviders
                        // enum; in C# such a cast never throws, even for a value with no named
                        // member.
                        conn.Provider = (DBProviders)Convert.ToInt32(row["PROVIDERKIND"]);
                        _outputConnService.TestDatabaseConnection(conn);

                        conn.TableName = row["TABLENAME"].ToString();
                        DataBaseInputServiceImpl _service = new DataBaseInputServiceImpl();
                        DataBaseInputConnectionVO c = new DataBaseInputConnectionVO();
                        c.ConnectionString = conn.ConnectionString;
                        c.DataBaseProvider = conn.Provider;
                        _service.ConnectionData = c;

                        if (!_service.TestConnection(conn.TableName))
                        {
                            notAvailableSource = true;
                            tbConfigs.Rows.Add(new object[] { row["ID"], row["NAME"], "Conexões de entrada em banco de dados com falha de conexão", "Crítico" });
                        }                        
                    }
                    catch 
                    {
                        notAvailableSource = true;
                        tbConfigs.Rows.Add(new object[] { row["ID"], row["NAME"], "Conexões de entrada em banco de dados com falha de conexão", "Crítico" });
                    }
                }
                if (notAvailableSource)
                    this.tbSituation.Rows.Add(new object[] { this._criticalImage, "Conexões de entrada em banco de dados com falha de conexão", "false" });
                
                aux.Clear();
                //################ Fim - Conexão de entrada em banco de dados #########################

                //################ Início - Conexões de saída FormsConnection em servidores indisponíveis #########################
                notAvailableSource = false;
                DCSManager dcsManager = new DCSManager();
                aux = this._outputConnService.FindAllFormsConnections();
                foreach (DataRow row in aux.Tables[0].Rows)
                {
                    string url = row["DESTADDRESS"].ToString();
                    if (url != "127.0.0.1" && url.ToLower() != "localhost" && !dcsManager.ServerIsOnLine(url))
                    {
                        notAvailableSource = true;
                        tbConfigs.Rows.Add(new object[] { row["ID"], row["NAME"], "Conexões de saída Forms com servidores indisponíveis", "Crítico" });
                    }
                }

                if (notAvailableSource)
                    tbSituation.Rows.Add(new object[] { this._criticalImage, "Conexões de saída Forms com servidores indisponíveis", "false" });
                aux.Clear();
                //################ Fim - Conexões de saída FormsConnection em servidores indisponíveis #########################

                //################ Início - Conexões de entrada FileInputConnection com diretórios inexistentes #########################
                notAvailableSource = false;
                aux = this._inputConnService.FindAllFileInputConnection();
                foreach (DataRow row in aux.Tables[0].Rows)
                {
                    // Directory.Exists returns false rather than throwing for an empty, malformed
                    // or inaccessible path, so all of these are reported as a missing directory.
                    if (!Directory.Exists(row["INPUTFILEPATH"].ToString()))
                    {
                        notAvailableSource = true;
                        tbConfigs.Rows.Add(new object[] { row["ID"], row["NAME"], "Conexões de entrada em arquivo com diretório inexistente", "Crítico" });
                    }
                }

                if (notAvailableSource)
                    tbSituation.Rows.Add(new object[] { this._criticalImage, "Conexões de entrada em arquivo com diretório inexistente", "false" });
                aux.Clear();
                //################ Fim - Conexões de entrada FileInputConnection com diretórios inexistentes #########################



                //#################### Início - Job Entry não habilitado para processar evento #######################
                    bool hasEntryJobWithoutEvent = false;
                    // MDFe entry jobs are skipped here. Every other entry job is loaded again by
                    // id and reported when ProcessEvents is false, and a null job is passed over
                    // without a row.
                    foreach(SimpleJobVO sJob in entryJobs)
                    {
                        if (sJob.Kind == TorrelioJobType.MDFe)
                            continue;

                        TorrelioEntryJobVO job = this._jobService.FindTorrelioEntryJobByCode(sJob.Id);

                        if(job != null && !job.ProcessEvents)
                        {
                            hasEntryJobWithoutEvent = true;
                            this.tbConfigs.Rows.Add(new object[] { job.id, job.jobName, "Jobs Entry não habilitados para processar eventos", "Alerta" });
                        }
                    }
                    if (hasEntryJobWithoutEvent)
                        this.tbSituation.Rows.Add(new object[] { this._warningImage, "Jobs Entry não habilitados para processar eventos", "false" });
                //#################### Fim - Job Entry não habilitado para processar evento #######################



                //################ Início - Validações dos vínculos dos executores de eventos #########################

                //Verifica se existem executores sem instâncias vinculadas
                errorFound = false;
                // Two passes over the events executors: the first flags executors whose
                // ConnectorInstanceId is negative, the second flags those for which
                // GetEventsExecutorJobList returns no jobs.
                foreach (EventsExecutorVO executor in eventsExecutors)
                {
                    if (executor.ConnectorInstanceId < 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { executor.id, executor.name, "Executores de eventos sem instância vinculada", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Executores de eventos sem instância vinculada", "false" });

                //Verifica se existem executores sem eventos vinculados
                errorFound = false;
                foreach (EventsExecutorVO executor in eventsExecutors)
                {
                    if (this._eventsService.GetEventsExecutorJobList(executor.id).Count == 0)
                    {
                        errorFound = true;
                        this.tbConfigs.Rows.Add(new object[] { executor.id, executor.name, "Executores de eventos sem job vinculado", "Alerta" });
                    }
                }
                if (errorFound)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Executores de eventos sem job vinculado", "false" });

                //################ Fim - Validações dos vínculos dos executores de eventos #########################

                //################ Início - Verificação de conexões Nfe sem URL de eventos vinculados ##################
                var nfEventsWithErrors = false;
                aux = this._outputConnService.FindAllNfeConnections();
                // The guard lets a null result or an empty DataSet through without error, and rows
                // whose ID is DBNull are skipped. Each remaining connection is reloaded by id and
                // reported when its NFeEvents text is null or empty.
                if(aux != null && aux.Tables.Count > 0 && aux.Tables[0].Rows.Count > 0 )
                {
                    foreach (DataRow row in aux.Tables[0].Rows)
                    {
                        if (row["ID"] != DBNull.Value)
                        {
                            long connId = Convert.ToInt64(row["ID"]);
                            if (string.IsNullOrEmpty(this._outputConnService.FindNfeByCode((int)connId).NFeEvents))
                            {
                                nfEventsWithErrors = true;
                                this.tbConfigs.Rows.Add(new object[] { (int)connId, row["NAME"].ToString(), "Conexões de saída NFe sem URL de eventos", "Alerta" });
                            }
                        }
                    }
                }

                if (nfEventsWithErrors)
                    this.tbSituation.Rows.Add(new object[] { this._warningImage, "Conexões de saída NFe sem URL de eventos", "false" });

                //################ Final - Verificação de conexões Nfe sem URL de eventos vinculados ##################
                #endregion Validações das configurações
                if (this.tbSituation.Rows.Count == 0)
                    Utility.ShowInformation("Não foram encontradas inconsistências nas configurações");
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining checks. Rows added before it stay in the grid,
                // and the message shows only ex.Message.
                Utility.ShowError("Erro ao validar configurações: " + ex.Message);
            }
            // Export is enabled whenever at least one summary row exists, whether the run finished
            // or stopped on an error.
            btnExport.Enabled = (this.tbSituation.Rows.Count > 0);
        }

        /// <summary>
        /// Returns true when the job's link component is a TORRELIOLinkGroupVO with at least one
        /// child whose OutputConnection has the requested type. Any other link component, including
        /// a single non-group component, gives false, so such a job is reported as lacking that
        /// output. Example: a group with one Form child and one Cold child returns true for both
        /// types.
        /// </summary>
        private bool HasOutputConnection(TorrelioJobVO job, OutputConnectionType connType)
        {
            if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (TORRELIOLinkComponentVO torrelioLinkComp in ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (torrelioLinkComp.OutputConnection.ConnectionType == connType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the same group structure as HasOutputConnection and returns each Cold-typed
        /// child's connection cast to ColdConnectionVO, in link order. An empty list means the job
        /// gets no cold mask check.
        /// </summary>
        private List<ColdConnectionVO> GetColdConnections(TorrelioJobVO job)
        {
            List<ColdConnectionVO> coldConnections = new List<ColdConnectionVO>();
            if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (TORRELIOLinkComponentVO torrelioLinkComp in ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (torrelioLinkComp.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                        coldConnections.Add((ColdConnectionVO)torrelioLinkComp.OutputConnection);
                }
            }
            return coldConnections;
        }

        /// <summary>
        /// Adds one critical row when a non-empty form path has no matching layout name in the
        /// given cold connection. Matching uses the file name without folder and extension, and
        /// List.Contains is case-sensitive, so for C:\Masks\Invoice.frm the layout must be named
        /// exactly Invoice. The row carries two extra values, the full path and the cold connection
        /// id, which fill the hidden formulary and connection columns that btnSyncronize_Click
        /// reads back. The ref flag is only ever set to true, never reset.
        /// </summary>
        private void VerifyColdMask(string frmPath, ref bool hasNotCompiledMask, List<string> coldMasks, ColdConnectionVO cold, SimpleJobVO sj)
        {
            if (!string.IsNullOrEmpty(frmPath))
            {
                if (!coldMasks.Contains(Path.GetFileNameWithoutExtension(frmPath)))
                {
                    hasNotCompiledMask = true;
                    this.tbConfigs.Rows.Add(new object[] { sj.Id, "Job: " + sj.JobName + " - Formulário: " + frmPath + " - Conexão Cold: " + cold.name, "Máscaras cold não compiladas", "Crítico", frmPath, cold.id });
                }
            }
        }

        /// <summary>
        /// Writes one CSV line per detail row, not per summary, in the order Categoria, Situação,
        /// Id, Nome, separated by semicolons. The encoding is ISO-8859-1, a single-byte encoding
        /// that covers the accented Portuguese text. row["Situação"] reaches the tbConfigs column
        /// named "situação" through the case-insensitive fallback of the DataColumnCollection name
        /// lookup, and a null Id becomes an empty field.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                StringBuilder csvContent = new StringBuilder("Categoria;Situação;Identificador da configuração;Nome da configuração");
                foreach (DataRow row in tbConfigs.Rows)
                {
                    csvContent.Append(Environment.NewLine + String.Format("{0};{1};{2};{3}", new object[] {row["Categoria"].ToString(), row["Situação"].ToString(), row["Id"].ToString(), row["Nome da configuração"].ToString()})); 
                }
                System.IO.File.WriteAllText(this.saveFileDialog.FileName, csvContent.ToString(), Encoding.GetEncoding("iso-8859-1"));
                Utility.ShowInformation("Relatório CSV gerado com sucesso");
            }
        }

        /// <summary>
        /// Chooses the synchronize button from the third cell of the first selected row. In a
        /// detail row that cell is situação, so a cold-mask row shows "Sincronizar Máscara"; in a
        /// summary row it is syncronizeAll, and only the cold-mask summary holds "true", which
        /// shows "Sincronizar Todas". Any other selection hides the button, and with no selection
        /// nothing changes. btnSyncronize_Click branches on the text set here.
        /// </summary>
        private void grid_Click(object sender, EventArgs e)
        {
            if (this.grid.Selected.Rows.Count > 0)
            {
                if (grid.Selected.Rows[0].Cells[2].Value.ToString() == "Máscaras cold não compiladas")
                {
                    this.btnSyncronize.Visible = true;
                    this.btnSyncronize.Text = "Sincronizar Máscara";
                }
                else if (grid.Selected.Rows[0].Cells[2].Value.ToString() == "true")
                {
                    this.btnSyncronize.Visible = true;
                    this.btnSyncronize.Text = "Sincronizar Todas";
                }
                else
                    this.btnSyncronize.Visible = false;
            }
        }

        /// <summary>
        /// Both branches read the form path from cell 4 and the cold connection id from cell 5, the
        /// hidden formulary and connection columns filled by VerifyColdMask. Each then loads the
        /// file bytes into a DocumentLayoutVO named after the file without extension, points the
        /// cold service at that connection and inserts the layout when ValidateDocumentLayoutInsert
        /// allows it.
        /// </summary>
        private void btnSyncronize_Click(object sender, EventArgs e)
        {
            if (this.grid.Selected.Rows.Count == 0)
                return;
            if (this.btnSyncronize.Text == "Sincronizar Todas")
            {
                StringBuilder notSyncronized = new StringBuilder();
                //Obtém os formulários selecionados
                if (this.grid.Selected.Rows[0].ChildBands[0].Rows.ToList().Exists(x => !x.Hidden) == false)
                {
                    Utility.ShowInformation("Não existe nenhuma máscara para sincronizar.");
                    return;
                }
                else
                {
                    // The loop walks every child row of the selected summary, including rows
                    // hidden by an earlier synchronization. Problems are collected in
                    // notSyncronized, and the loop continues with the next row.
                    foreach (UltraGridRow row in this.grid.Selected.Rows[0].ChildBands[0].Rows)
                    {
                        string name = row.Cells[4].Value.ToString();
                        int cId = Convert.ToInt32(row.Cells[5].Value.ToString());
                        ColdConnectionVO coldConn = this._outputConnService.FindColdByCode(cId);

                        DocumentLayoutVO model = new DocumentLayoutVO();
                        model.Name = Path.GetFileNameWithoutExtension(name);
                        // The layout date is the moment of synchronization, not the file's
                        // timestamp.
                        model.Date = DateTime.Now;

                        //Verifica se o formulário existe
                        if (!File.Exists(name))
                        {
                            notSyncronized.AppendLine("O formulário " + name + " não foi encontrado no diretório.");
                            continue;
                        }

                        // Carrega bytes do do arquivo para o objeto
                        try
                        {
                            // Any exception while opening or reading, such as a file locked by
                            // another process, is reported as the file being in use.
                            FileStream fs = new FileStream(name, FileMode.Open);
                            model.FileBuffer = new byte[Convert.ToInt32(fs.Length)];
                            fs.Read(model.FileBuffer, 0, Convert.ToInt32(fs.Length));
                            fs.Close();
                        }
                        catch
                        {
                            notSyncronized.AppendLine("Não foi possível carregar o formulário " + name + ", pois o mesmo está em uso.");
                            continue;
                        }

                        //Insere o formulário, com os comandos de impressão, na tabela do Cold.
                        this._coldService.ConnectionData = coldConn;
                        // The row is hidden after this step whether or not the validation allowed
                        // the insert; only missing or unreadable files keep their row visible.
                        if (this._coldService.ValidateDocumentLayoutInsert(model))
                        {
                            this._coldService.InsertDocumentLayout(model);
                        }
                        
                        //Esconde a linha depois de sincronizar
                        row.Hidden = true;
                    }
                    // Missing and unreadable files are listed together in one message after the
                    // loop; if there were none, a single success message is shown.
                    string returnMsg = notSyncronized.ToString();
                    if (!string.IsNullOrWhiteSpace(returnMsg))
                        Utility.ShowInformation("As seguintes máscaras não foram sincronizadas.\r\nDetalhes:\r\n" + returnMsg);
                    else
                        Utility.ShowInformation("As máscaras foram sincronizadas com sucesso.");
                }
            }
            else
            {
                // Single-row branch: it stops at the first problem with an error message, and the
                // selected row is hidden only after the insert step.
                string name = this.grid.Selected.Rows[0].Cells[4].Value.ToString();
                int cId = Convert.ToInt32(this.grid.Selected.Rows[0].Cells[5].Value.ToString());
                ColdConnectionVO coldConn = this._outputConnService.FindColdByCode(cId);

                DocumentLayoutVO model = new DocumentLayoutVO();
                model.Name = Path.GetFileNameWithoutExtension(name);
                model.Date = DateTime.Now; 
                
                // Verifica se a máscara existe
                if (!File.Exists(name))
                {
                    Utility.ShowError("O formulário " + name + " não foi encontrado no diretório.");
                    return;
                }

                // Carrega bytes do do arquivo para o objeto
                try
                {
                    FileStream fs = new FileStream(name, FileMode.Open);
                    model.FileBuffer = new byte[Convert.ToInt32(fs.Length)];
                    fs.Read(model.FileBuffer, 0, Convert.ToInt32(fs.Length));
                    fs.Close();
                }
                catch
                {
                    Utility.ShowError("Não foi possível carregar o formulário " + name + ", pois o mesmo está em uso.");
                    return;
                }

                //Insere a máscara, com os comandos de impressão, na tabela do Cold.
                this._coldService.ConnectionData = coldConn;
                if (this._coldService.ValidateDocumentLayoutInsert(model))
                {
                    this._coldService.InsertDocumentLayout(model);
                }
                Utility.ShowInformation("Máscara sincronizada com sucesso.");
                this.grid.Selected.Rows[0].Hidden = true;
            }
        }
        #endregion Eventos
        #region Componentes Visuais
        /// <summary>
        /// Releases the designer's components container when disposing, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private UltraButton btnValidate;
        private UltraGrid grid;
        private DataSet dsErrors;
        /// <summary>
        /// Summary table with the columns IMAGE, Situação and syncronizeAll; a unique constraint on
        /// Situação makes each category text appear at most once.
        /// </summary>
        private DataTable tbSituation;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        /// <summary>
        /// Detail table whose columns are Id, Nome da configuração, situação, Categoria, formulary
        /// and connection in that order, which is the positional order of every object array added
        /// in the validation.
        /// </summary>
        private DataTable tbConfigs;
        private DataColumn dataColumn4;
        private DataColumn dataColumn5;
        private DataColumn dataColumn3;
        private UltraButton btnExport;
        private DataColumn dataColumn6;
        private SaveFileDialog saveFileDialog;
        private DataColumn dataColumn7;
        private UltraButton btnSyncronize;
        private DataColumn dataColumn8;
        private DataColumn dataColumn9;
        
        /// <summary>
        /// Builds the layout. dsErrors holds both tables and the ErrorsRelation, which links
        /// tbSituation.Situação to tbConfigs.situação without creating constraints. The grid's
        /// bands mirror that nesting and hide syncronizeAll plus the child situação, Categoria,
        /// formulary and connection columns. A click on any cell selects a single row, while
        /// editing, adding and deleting are disabled. btnExport starts disabled and btnSyncronize
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbSituation", -1);
            Infragistics.Win.UltraWinGrid.UltraGridBand _ErrorsRelation_Band_0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ErrorsRelation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IMAGE");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn _ErrorsRelation_Column_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Situação");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _ErrorsRelation_Column_1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome da configuração");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("syncronizeAll");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _ErrorsRelation_Column_2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("situação");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _ErrorsRelation_Column_3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Categoria");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ErrorsRelation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _ErrorsRelation_Column_4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("formulary");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _ErrorsRelation_Column_5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("connection");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.btnValidate = new Infragistics.Win.Misc.UltraButton();
            this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsErrors = new System.Data.DataSet();
            this.tbSituation = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.tbConfigs = new System.Data.DataTable();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.btnExport = new Infragistics.Win.Misc.UltraButton();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnSyncronize = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSituation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbConfigs)).BeginInit();
            this.SuspendLayout();
            // 
            // btnValidate
            // 
            this.btnValidate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnValidate.Location = new System.Drawing.Point(7, 6);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(123, 23);
            this.btnValidate.TabIndex = 14;
            this.btnValidate.Text = "Validar";
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.DataSource = this.dsErrors;
            this.grid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.TextHAlignAsString = "Center";
            ultraGridColumn1.CellAppearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
            ultraGridColumn1.Width = 37;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 611;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.Width = 95;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            _ErrorsRelation_Column_0.Header.VisiblePosition = 0;
            _ErrorsRelation_Column_0.Width = 49;
            _ErrorsRelation_Column_1.Header.VisiblePosition = 1;
            _ErrorsRelation_Column_1.Width = 580;
            _ErrorsRelation_Column_2.Header.VisiblePosition = 2;
            _ErrorsRelation_Column_2.Hidden = true;
            _ErrorsRelation_Column_2.Width = 183;
            _ErrorsRelation_Column_3.Header.VisiblePosition = 3;
            _ErrorsRelation_Column_3.Hidden = true;
            _ErrorsRelation_Column_3.Width = 97;
            _ErrorsRelation_Column_4.Header.VisiblePosition = 4;
            _ErrorsRelation_Column_4.Hidden = true;
            _ErrorsRelation_Column_4.Width = 97;
            _ErrorsRelation_Column_5.Header.VisiblePosition = 5;
            _ErrorsRelation_Column_5.Hidden = true;
            _ErrorsRelation_Column_5.Width = 96;
            _ErrorsRelation_Band_0.Columns.AddRange(new object[] {
            _ErrorsRelation_Column_0,
            _ErrorsRelation_Column_1,
            _ErrorsRelation_Column_2,
            _ErrorsRelation_Column_3,
            _ErrorsRelation_Column_4,
            _ErrorsRelation_Column_5});
            this.grid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grid.DisplayLayout.BandsSerializer.Add(_ErrorsRelation_Band_0);
            this.grid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.grid.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grid.DisplayLayout.GroupByBox.Hidden = true;
            this.grid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grid.DisplayLayout.MaxColScrollRegions = 1;
            this.grid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grid.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            this.grid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.grid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.grid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.grid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.grid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.grid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.grid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.grid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.grid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.grid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.grid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.grid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.grid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.grid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grid.DisplayLayout.Override.CellAppearance = appearance10;
            this.grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grid.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.grid.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance18.TextHAlignAsString = "Left";
            this.grid.DisplayLayout.Override.HeaderAppearance = appearance18;
            this.grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.grid.DisplayLayout.Override.RowAppearance = appearance2;
            this.grid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.grid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grid.Location = new System.Drawing.Point(0, 35);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(688, 457);
            this.grid.TabIndex = 15;
            this.grid.Text = "ultraGrid1";
            this.grid.Click += new System.EventHandler(this.grid_Click);
            // 
            // dsErrors
            // 
            this.dsErrors.DataSetName = "NewDataSet";
            this.dsErrors.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("ErrorsRelation", "tbSituation", "tbConfigs", new string[] {
                        "Situação"}, new string[] {
                        "situação"}, false)});
            this.dsErrors.Tables.AddRange(new System.Data.DataTable[] {
            this.tbSituation,
            this.tbConfigs});
            // 
            // tbSituation
            // 
            this.tbSituation.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn7});
            this.tbSituation.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint2", new string[] {
                            "Situação"}, false)});
            this.tbSituation.TableName = "tbSituation";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "";
            this.dataColumn1.ColumnName = "IMAGE";
            this.dataColumn1.DataType = typeof(byte[]);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Situação";
            // 
            // tbConfigs
            // 
            this.tbConfigs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn3,
            this.dataColumn6,
            this.dataColumn8,
            this.dataColumn9});
            this.tbConfigs.TableName = "tbConfigs";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Id";
            this.dataColumn4.DataType = typeof(long);
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "Nome da configuração";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "situação";
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "Categoria";
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(136, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(123, 23);
            this.btnExport.TabIndex = 16;
            this.btnExport.Text = "Exportar validação";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Arquivos CSV (Excel)|*.csv";
            this.saveFileDialog.Title = "Salvar relatório CSV";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "syncronizeAll";
            // 
            // btnSyncronize
            // 
            this.btnSyncronize.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnSyncronize.Location = new System.Drawing.Point(265, 6);
            this.btnSyncronize.Name = "btnSyncronize";
            this.btnSyncronize.Size = new System.Drawing.Size(123, 23);
            this.btnSyncronize.TabIndex = 17;
            this.btnSyncronize.Text = "Sincronizar Todas";
            this.btnSyncronize.Visible = false;
            this.btnSyncronize.Click += new System.EventHandler(this.btnSyncronize_Click);
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "formulary";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "connection";
            // 
            // ValidateConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSyncronize);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnValidate);
            this.Name = "ValidateConfigControl";
            this.Size = new System.Drawing.Size(688, 492);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSituation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbConfigs)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Componentes Visuais
    }
}

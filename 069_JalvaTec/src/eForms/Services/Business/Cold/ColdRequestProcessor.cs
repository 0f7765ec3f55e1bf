/*
 * Runs a background service that polls the database for file-generation packages, hands their
 * documents to a ColdFileGenerator and packs the results into files once they are complete. Start
 * finds this process's instance control id and launches StartProcess, which waits for both
 * databases and the settings before starting four looping threads. Each package moves from Created
 * in the database, to _packagesByRequest (grouped by request), to _processingPackages while its
 * documents are generated, and is then written out and removed by GenerateZIPFiles. The two
 * dictionaries are shared across threads and guarded by their own lock objects. ColdSyncFilter and
 * ColdSyncOutputDocumentsVO are plain data holders.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using Quartz.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using iTextSharp.text.pdf;
using LogFactory = JalvaTec.Util.Log.LogFactory;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ColdRequestProcessor
    {
        #region Properties
        private ILog _log;
        private IColdFileGeneratorInstanceService _instancesService;
        private IColdService _coldService;
        /// <summary>
        /// Holds -1 until Start parses a control id from the executable's file name. It stays -1 if
        /// no file matches or parsing throws.
        /// </summary>
        private long _instanceControlId = -1;
        /// <summary>
        /// Loaded in StartProcess from _instanceControlId. Its Id scopes every status query and
        /// names the output subdirectory.
        /// </summary>
        public ColdFileGeneratorInstanceVO _instance;
        /// <summary>
        /// Created in StartProcess with the instance's thread count and this processor.
        /// QueueMoreFileGenerationItems feeds it documents.
        /// </summary>
        private ColdFileGenerator _fileGenerator;
        public string GeneratedFilesDirectory { get; set; }
        /// <summary>
        /// Packages waiting to be queued for generation, keyed by RequestId, in arrival order
        /// within each request. Guarded by _lockPackagesByRequestDictionary.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, System.Collections.Generic.List<RequestInstance>> _packagesByRequest = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<RequestInstance>>();
        /// <summary>
        /// Packages whose documents have been queued, keyed by RequestInstanceId. Guarded by
        /// _lockProcessingPackages. Leaving this map is what HasRequestCancelled reports as
        /// cancellation.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, RequestInstance> _processingPackages = new System.Collections.Generic.Dictionary<long, RequestInstance>();
        /// <summary>
        /// Receives each RequestId the first time AddPackageInPackagesByRequestDictionary sees it.
        /// </summary>
        private System.Collections.Generic.Queue<long> _requestIds = new System.Collections.Generic.Queue<long>();
        private object _lockProcessingPackages = new object();
        private object _lockPackagesByRequestDictionary = new object();
        #endregion

        #region Constructors
        /// <summary>
        /// Registers the database providers and points logging at this service before resolving the
        /// two services. Both services are used from every worker thread.
        /// </summary>
        public ColdRequestProcessor()
        {
            RegisterProviders.RegisterAllProviders();
            LogFactory.CurrentService = CurrentService.ColdFileGeneratorService;
            _log = LogFactory.Instance.GetLogger(LogFactory.ColdFileGenerator);
            _instancesService = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
            _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the instance control id, waits until no other process with the same instance name
        /// is running, and then returns. All the long-running work happens on the thread started at
        /// the end.
        /// </summary>
        public void Start()
        {
            try
            {
                System.Reflection.Assembly exeAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                string dirPath = Path.GetDirectoryName(exeAssembly.Location);
                // The control id is taken from the first executable in the assembly's folder whose
                // name starts with the domain-adjusted service prefix. For example, a name ending
                // in the prefix followed by "7.exe" gives 7.
                string[] filePaths = Directory.GetFiles(dirPath, "*.exe");
                foreach (string filePath in filePaths)
                {
                    string fileName = Path.GetFileName(filePath);
                    if (fileName.StartsWith(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdFileGenerator.Service.")))
                    {
                        _instanceControlId = long.Parse(fileName.Replace(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdFileGenerator.Service."), "").Replace(".exe", ""));
                        break;
                    }
                }
            }
            catch
            {
            }
            // GetProcessesByName includes this process itself, so a count above one means another
            // copy of the same instance is still running. The loop polls every 2 seconds until
            // that copy has exited.
            while (System.Diagnostics.Process.GetProcessesByName(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdFileGenerator.Service.") + _instanceControlId.ToString()).Length > 1)
                System.Threading.Thread.Sleep(2000);

            new Thread(StartProcess).Start();
        }

        private void StartProcess()
        {
            // Reads the solution version from the Connector registry key under the domain's
            // virtual path. It is only logged.
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", false);
            string eFormsVersion = registryKey.GetValue("Version").ToString();

            _log.Debug($"Versão da Solução e-Forms: {eFormsVersion}");
            _log.Debug("Iniciando Cold File Generator Service");

            _log.Debug("Verificando disponibilidade do banco de dados do Connector...");
            bool keepTrying = true;
            // Retries every 10 seconds, with no limit, until a Connector database connection
            // opens. Nothing after this loop runs until it succeeds.
            while (keepTrying)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados do Connector...");
                    var connection = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(connection);
                    _log.Debug("Banco de dados do Connector disponível");
                    keepTrying = false;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Banco de dados do Connector indisponível - Erro: " + ex.Message);
                    System.Threading.Thread.Sleep(10000);
                }
            }

            bool _tryGetGeneralSettingsAgain = true;
            // Reloads the general settings every 20 seconds until the file-generator connection
            // has both a database and a user. The next loop needs these to build its provider.
            while (_tryGetGeneralSettingsAgain)
            {
                GeneralSettings.Instance.Load();

                if (string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Database) ||
                    string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.User))
                {
                    _log.Debug("Não foram encontradas configurações do Banco de dados do Cold File Generator Service nas configurações gerais Cold");
                    System.Threading.Thread.Sleep(20000);
                }
                else
                    _tryGetGeneralSettingsAgain = false;
            }

            _log.Debug("Verificando disponibilidade do banco de dados do Cold File Generator...");
            keepTrying = true;
            while (keepTrying)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados do Cold File Generator...");

                    // Builds a separate provider from the settings' provider kind and connection
                    // string. It only tests that the file-generator database is reachable,
                    // retrying every 10 seconds.
                    var provider = DatabaseContext.Instance.GetNewProvider(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider);
                    ((DataBaseProvider)provider).StringConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
                    
                    var connection = provider.CreateConnection(null);
                    provider.OpenConnection(connection);
                    _log.Debug("Banco de dados do Cold File Generator disponível");
                    keepTrying = false;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Banco de dados do Cold File Generator indisponível - Erro: " + ex.Message);
                    System.Threading.Thread.Sleep(10000);
                }
            }

            // From here on, _coldService works against the file-generator database, using the
            // connection string and provider checked above.
            _coldService.ConnectionData = new JalvaTec.Services.Business.OutputConnection.ColdConnectionVO();
            _coldService.ConnectionData.databaseConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            _coldService.ConnectionData.providerKind = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;

            // With a control id of -1, this lookup uses -1 as the key.
            _instance = _instancesService.FindColdFileGeneratorInstanceByControlId(_instanceControlId);

            _fileGenerator = new ColdFileGenerator(_instance.ThreadCount, this);

            if (!Directory.Exists(RegConfig.Instance.ColdFileGeneratorDirectory))
                Directory.CreateDirectory(RegConfig.Instance.ColdFileGeneratorDirectory);

            // Each instance writes into its own subdirectory of the configured generator
            // directory, named from "Instancia " and the instance Id.
            GeneratedFilesDirectory = Path.Combine(RegConfig.Instance.ColdFileGeneratorDirectory, "Instancia " + _instance.Id.ToString());

            if (!Directory.Exists(GeneratedFilesDirectory))
                Directory.CreateDirectory(GeneratedFilesDirectory);

            // Must run before the worker threads start, so that packages left in Processing by an
            // earlier run are requeued ahead of new ones.
            VerifyInProcessingPackages();

            // Starts the four endless loops: polling for new packages, writing finished files,
            // queueing documents for generation, and forcing garbage collection.
            var findAndDistributePackageThread = new Thread(FindAndDistributePackages);
            findAndDistributePackageThread.Name = "TDP";
            findAndDistributePackageThread.Start();
            var generateZIPFilesThread = new Thread(GenerateZIPFiles);
            generateZIPFilesThread.Name = "TGZ";
            generateZIPFilesThread.Start();
            var queueMoreFileGenerationItemsThread = new Thread(QueueMoreFileGenerationItems);
            queueMoreFileGenerationItemsThread.Name = "TED";
            queueMoreFileGenerationItemsThread.Start();
            var executeGarbageCollectorThread = new Thread(ExecuteGarbageCollector);
            executeGarbageCollectorThread.Name = "TGB";
            executeGarbageCollectorThread.Start();
        }

        /// <summary>
        /// Forces a full collection every 60 seconds for the life of the process.
        /// </summary>
        private void ExecuteGarbageCollector()
        {
            while (true)
            {
                _log.Debug("Executando Garbage Collector");
                GC.Collect();
                System.Threading.Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Reloads this instance's packages that are already marked Processing. Their request data
        /// is rebuilt from XML, and the OIDs of documents already generated are loaded.
        /// QueueMoreFileGenerationItems then skips those OIDs. TotalDocumentsGenerated starts from
        /// that count, so GenerateZIPFiles still sees the package as complete once the rest are
        /// done.
        /// </summary>
        private void VerifyInProcessingPackages()
        {
            System.Collections.Generic.List<RequestInstance> instancesToVerify = _coldService.FindRequestInstancesByStatus(_instance.Id, RequestInstanceStatus.Processing);

            foreach (var instance in instancesToVerify)
            {
                instance.RequestData = (ColdRequestDataVO)CoreUtil.Deserialize(instance.RequestDataXML, typeof(ColdRequestDataVO));
                instance.GeneratedDocs = _coldService.FindGeneratedRequestDocumentOIDs(instance.RequestInstanceId);
                instance.TotalDocumentsGenerated = instance.GeneratedDocs.Count;
                AddPackageInPackagesByRequestDictionary(instance);
            }

            instancesToVerify.Clear();
            instancesToVerify = null;
        }

        /// <summary>
        /// Every 10 seconds, claims this instance's Created packages. Errors are logged and the
        /// loop carries on.
        /// </summary>
        private void FindAndDistributePackages()
        {
            while (true)
            {
                try
                {
                    _log.Debug("Buscando pacotes na base para processamento");
                    System.Collections.Generic.List<RequestInstance> PackagesToProcess = _coldService.FindRequestInstancesByStatus(_instance.Id, RequestInstanceStatus.Created);
                    _log.DebugFormat("{0} pacotes encontrados", PackagesToProcess.Count);

                    foreach (var package in PackagesToProcess)
                    {
                        package.RequestInstanceStatus = RequestInstanceStatus.Processing;
                        // The status is changed in the database before the package enters the
                        // pending dictionary. This keeps the next poll from claiming the same
                        // package again.
                        _coldService.UpdateRequestInstanceStatus(package.RequestInstanceId, RequestInstanceStatus.Processing);
                        AddPackageInPackagesByRequestDictionary(package);
                    }

                    PackagesToProcess.Clear();
                    PackagesToProcess = null;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro na thread de distribuição de pacotes para processamento. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                }

                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Every 5 seconds, writes out packages whose generation is complete and removes them from
        /// _processingPackages. Any exception cancels the package being handled at that moment.
        /// </summary>
        private void GenerateZIPFiles()
        {
            while (true)
            {
                // Holds the package currently being handled, so the catch block knows which
                // request to cancel. Before the first package is assigned it is an empty instance.
                RequestInstance _processedPackage = new RequestInstance();
                try
                {
                    System.Collections.Generic.List<RequestInstance> PackagesProcessed;

                    lock (_lockProcessingPackages)
                    {
                        // Selects complete packages while holding the lock. A plain package is
                        // complete when its generated count equals its document count; for
                        // example, 3 of 3 is ready and 2 of 3 is not. A CSV or report package is
                        // complete after one generated item. The copy lets the loop below run
                        // without holding the lock.
                        PackagesProcessed = new System.Collections.Generic.List<RequestInstance>(_processingPackages
                                                .Where(pair => (pair.Value.TotalDocumentsGenerated == pair.Value.RequestData.Documents.Count
                                                                && !pair.Value.RequestData.Options.IsCSV && !pair.Value.RequestData.Options.IsReport)
                                                                || (pair.Value.TotalDocumentsGenerated == 1 && pair.Value.RequestData.Options.IsCSV) 
                                                                || (pair.Value.TotalDocumentsGenerated == 1 && pair.Value.RequestData.Options.IsReport))
                                                .Select(pair => pair.Value));
                    }

                    foreach (var package in PackagesProcessed)
                    {
                        _processedPackage = package;

                        // A request whose XML matches these marker strings produces no file here.
                        // It is marked Finished and removed at once.
                        if (package.RequestDataXML.Contains(new[] { "<emailOptions>", "<directoryRequest>true</directoryRequest>" }))
                        {
                            _coldService.UpdateRequestInstanceStatus(package.RequestInstanceId, RequestInstanceStatus.Finished);
                            lock (_lockProcessingPackages)
                            {
                                _processingPackages.Remove(package.RequestInstanceId);
                            }
                            continue;
                        }

                        System.Collections.Generic.List<ColdRequestDocumentVO> requestDocs = _coldService.FindDocumentsByRequestInstanceId(package.RequestInstanceId);

                        // With a DownloadBI directory, each document is written as a loose file
                        // into that directory instead of being zipped. The directory is created if
                        // needed, and a trailing backslash is added before the file names are
                        // appended.
                        if (!string.IsNullOrEmpty(package.RequestData.Options.DownloadBI))
                        {
                            _log.DebugFormat("Gerando arquivos para pacote {0}", package.RequestInstanceId);
                            if (!Directory.Exists(package.RequestData.Options.DownloadBI))
                                Directory.CreateDirectory(package.RequestData.Options.DownloadBI);

                            if (!package.RequestData.Options.DownloadBI.EndsWith(@"\"))
                                package.RequestData.Options.DownloadBI += @"\";

                            foreach (var requestDoc in requestDocs)
                            {
                                File.WriteAllBytes(package.RequestData.Options.DownloadBI + requestDoc.FileName, requestDoc.DocumentData);
                            }

                            // The instance row is deleted rather than marked Finished. The
                            // download request is deleted too once no instances of it remain.
                            _coldService.DeleteRequestInstances(new System.Collections.Generic.List<long> { package.RequestInstanceId });

                            if(_coldService.GetRequestInstanceTotal(package.RequestId) == 0)
                            _coldService.DeleteDownloadRequest(package.RequestId);

                            _log.DebugFormat("Pacote {0} finalizado com sucesso.", package.RequestInstanceId);
                        }
                        else
                        {
                            // A CSV package becomes a ZIP at compression level 9 with one entry
                            // per document row. It is then marked Finished with the ZIP path, and
                            // its document rows are deleted.
                            if (package.RequestData.Options.IsCSV)
                            {
                                _log.DebugFormat("Gerando arquivo CSV {0} para pacote {1}", package.FileName, package.RequestInstanceId);
                                string fileNameByPath = Path.Combine(GeneratedFilesDirectory, package.FileName);
                                using (var stream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(fileNameByPath)))
                                {
                                    stream.SetLevel(9);
                                    foreach (var requestDoc in requestDocs)
                                    {
                                        var entry = new ZipEntry(requestDoc.FileName);
                                        entry.DateTime = DateTime.Now;
                                        stream.PutNextEntry(entry);
                                        stream.Write(requestDoc.DocumentData, 0, requestDoc.DocumentData.Length);
                                    }
                                }
                                _log.DebugFormat("Arquivo {0} salvo em disco para pacote {1}", fileNameByPath, package.RequestInstanceId);
                                _coldService.UpdateRequestInstanceStatusAndFileName(package.RequestInstanceId, RequestInstanceStatus.Finished, fileNameByPath);
                                _coldService.DeleteRequestDocuments(package.RequestInstanceId);
                            }
                            else if (package.RequestData.Options.IsReport) 
                            {
                                // A report package is only marked Finished; no file is written and
                                // its document rows are kept.
                                _coldService.UpdateRequestInstanceStatus(package.RequestInstanceId, RequestInstanceStatus.Finished);
                            }
                            else
                            {
                                _log.DebugFormat("Gerando arquivo {0} para pacote {1}", package.FileName, package.RequestInstanceId);
                                // An empty document list writes no file. The instance is deleted
                                // instead, and FinishRequest closes the request if this was its
                                // last instance.
                                if (requestDocs != null && requestDocs.Count > 0)
                                {
                                    string fileNameByPath = Path.Combine(GeneratedFilesDirectory, package.FileName);
                                    using (var stream = new ZipOutputStream(File.Create(fileNameByPath)))
                                    {
                                        stream.SetLevel(9);
										// Grouping applies only when GroupPDFs is set together
										// with associated docs, fiscal documents or other PDFs.
										// All documents, sorted by file name, are merged into one
										// PDF entry. The entry name swaps ".ZIP" for ".PDF"
										// case-sensitively, so a name without ".ZIP" is kept as
										// is.
										if (package.RequestData.Options.GroupPDFs && (package.RequestData.Options.AssociatedDocs || package.RequestData.Options.FiscalDocuments || !string.IsNullOrEmpty(package.RequestData.Options.OtherPDFs)))
                                        {
                                            var groupedDocs = GroupDocuments(requestDocs.OrderBy(x => x.FileName).ToList());
                                            var entry = new ZipEntry(package.FileName.Replace(".ZIP", ".PDF"));

                                            entry.DateTime = DateTime.Now;
                                            stream.PutNextEntry(entry);
                                            stream.Write(groupedDocs, 0, groupedDocs.Length);
                                        }
                                        else
                                        {
                                            foreach (var requestDoc in requestDocs)
                                            {
                                                // XML files are written with a UTF-8 byte-order mark
                                                // in front. A 100-byte document becomes a 103-byte
                                                // entry.
                                                if (requestDoc.FileName.ToLower().EndsWith(".xml"))
                                                {
                                                    var len = Encoding.UTF8.GetPreamble().Length + requestDoc.DocumentData.Length;
                                                    // The buffer is sized exactly to the preamble plus
                                                    // the data and is publicly visible, so GetBuffer
                                                    // returns just those bytes and no spare capacity.
                                                    var ms = new MemoryStream(new byte[len], 0, len, true, true);
                                                    ms.Write(Encoding.UTF8.GetPreamble(), 0, Encoding.UTF8.GetPreamble().Length);
                                                    ms.Write(requestDoc.DocumentData, 0, requestDoc.DocumentData.Length);
                                                    var xmlData = ms.GetBuffer();

                                                    var entry = new ZipEntry(requestDoc.FileName);
                                                    entry.DateTime = DateTime.Now;
                                                    stream.PutNextEntry(entry);
                                                    stream.Write(xmlData, 0, xmlData.Length);
                                                }
                                                else
                                                {
                                                    var entry = new ZipEntry(requestDoc.FileName);
                                                    entry.DateTime = DateTime.Now;
                                                    stream.PutNextEntry(entry);
                                                    stream.Write(requestDoc.DocumentData, 0, requestDoc.DocumentData.Length);
                                                }
                                            }
                                        }
                                    }
                                    _log.DebugFormat("Arquivo {0} salvo em disco para pacote {1}", fileNameByPath, package.RequestInstanceId);
                                    // The instance is marked Finished together with the full path
                                    // of the ZIP it produced.
                                    _coldService.UpdateRequestInstanceStatusAndFileName(package.RequestInstanceId, RequestInstanceStatus.Finished, fileNameByPath);

                                }
                                else
                                {
                                    _coldService.DeleteRequestInstances(new System.Collections.Generic.List<long>() { package.RequestInstanceId });
                                    FinishRequest(_processedPackage);
                                    _log.DebugFormat("Não foram encontrados arquivos para download");
                                }

                                requestDocs.Clear();
                                requestDocs = null;
                                _coldService.DeleteRequestDocuments(package.RequestInstanceId);
                            }
                        }
                        // Removing the package here also makes HasRequestCancelled report true for
                        // it from now on.
                        lock (_lockProcessingPackages)
                        {
                            _processingPackages.Remove(package.RequestInstanceId);
                        }
                    }

                    PackagesProcessed.Clear();
                    PackagesProcessed = null;
                }
                catch (Exception ex)
                {
                    // Cancels only the package in hand when the error happened. Other packages in
                    // the same batch are picked up again on the next pass if they are still in
                    // _processingPackages.
                    CancelRequest(_processedPackage);
                    _log.ErrorFormat("Erro na thread de geração de arquivos. Solicitação {0} será cancelada. Detalhes: {1}", _processedPackage.RequestId, HelperXml.FormatExceptionMsg(ex));
                }

                _processedPackage = null;
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// While the outer request is still Processing, it marks the instance Cancelled and the
        /// request Error and drops the instance's documents. It always removes the instance from
        /// _processingPackages.
        /// </summary>
        private void CancelRequest(RequestInstance _processedPackage)
        {
            ColdRequestVO _outerRequest = _coldService.FindRequestById(_processedPackage.RequestId);

            if (_outerRequest.RequestStatus == RequestStatus.Processing) 
            {
                _coldService.UpdateRequestInstanceStatus(_processedPackage.RequestInstanceId, RequestInstanceStatus.FinishedByError);
                _coldService.UpdateRequestStatus(_processedPackage.RequestId, RequestStatus.ErrorRequest);
                _coldService.DeleteRequestDocuments(_processedPackage.RequestInstanceId);
            }

            lock (_lockProcessingPackages)
            {
                _processingPackages.Remove(_processedPackage.RequestInstanceId);
            }

            _outerRequest = null;
        }

        /// <summary>
        /// Marks the request Finished only when GetRequestInstanceTotal reports no remaining
        /// instances. For example, with 2 instances left it does nothing.
        /// </summary>
        private void FinishRequest(RequestInstance _processedPackage)
        {
            var _remainingRequestInstances = _coldService.GetRequestInstanceTotal(_processedPackage.RequestId);

            if (_remainingRequestInstances == 0)
                _coldService.UpdateRequestStatus(_processedPackage.RequestId, RequestStatus.Finished);
        }
        
        /// <summary>
        /// Concatenates the PDFs in the order given into a single document, copying pages 1 through
        /// NumberOfPages of each. Closing the document first finishes writing the PDF into the
        /// stream. MemoryStream.ToArray still returns the bytes after the stream is closed.
        /// </summary>
        private byte[] GroupDocuments(System.Collections.Generic.List<ColdRequestDocumentVO> requestDocs)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                PdfCopy copy = new PdfCopy(document, ms);
                document.Open();

                foreach (var requestDoc in requestDocs)
                {
                    PdfReader reader = new PdfReader(requestDoc.DocumentData);
                    for (int i = 1; i <= reader.NumberOfPages; i++)
                    {
                        copy.AddPage(copy.GetImportedPage(reader, i));
                    }

                    reader.Close();
                }

                document.Close();
                ms.Close();

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns true when the instance is no longer in _processingPackages, or when the database
        /// shows the request as Canceled. In the second case every instance of that request is
        /// removed, so later checks return true without querying. The query runs while the lock is
        /// held, so other threads taking that lock wait for it.
        /// </summary>
        public bool HasRequestCancelled(long requestId, long requestInstanceId)
        {
            bool hasCancelled = false;

            lock (_lockProcessingPackages)
            {
                if (!_processingPackages.ContainsKey(requestInstanceId))
                {
                    hasCancelled = true;
                }
                else
                {
                    if (_coldService.HasRequestStatus(requestId, RequestStatus.Canceled))
                    {
                        hasCancelled = true;
                        var requestInstanceIdList = _processingPackages
                            .Where(pair => pair.Value.RequestId == requestId)
                            .Select(pair => pair.Key).ToList();

                        foreach (var requestInstance in requestInstanceIdList)
                        {
                            _processingPackages.Remove(requestInstance);
                        }

                        requestInstanceIdList.Clear();
                        requestInstanceIdList = null;
                    }
                }
            }

            return hasCancelled;
        }

        /// <summary>
        /// Each pass takes only the first pending package of every request, so several requests
        /// take turns. For example, with request A holding a1 and a2 and request B holding b1, one
        /// pass queues a1 and b1 and the next pass queues a2. Between passes it waits for the
        /// generator's thread pool to go idle.
        /// </summary>
        public void QueueMoreFileGenerationItems()
        {
            while (true)
            {
                try
                {
                    int dictionaryCount;
                    lock (_lockPackagesByRequestDictionary)
                    {
                        dictionaryCount = _packagesByRequest.Count;
                    }
                    // An empty dictionary means a 5-second sleep; there is nothing to wait for on
                    // the pool.
                    if (dictionaryCount == 0) 
                    {
                        System.Threading.Thread.Sleep(5000);
                        continue;
                    }
                    // The whole pass runs under this lock, so
                    // AddPackageInPackagesByRequestDictionary blocks until the pass ends.
                    lock (_lockPackagesByRequestDictionary)
                    {
                        foreach (var requestKey in _packagesByRequest.Keys.ToList())
                        {
                            try
                            {
                                RequestInstance package = _packagesByRequest[requestKey].FirstOrDefault();
                                package.RequestData = (ColdRequestDataVO)CoreUtil.Deserialize(package.RequestDataXML, typeof(ColdRequestDataVO));

                                // After the request XML is deserialized into RequestData, the
                                // documents element is removed from RequestDataXML. The package
                                // then keeps only the XML without the document list, which now
                                // lives in RequestData.
                                var xDoc = XDocument.Parse(package.RequestDataXML);
                                xDoc.FindElement("documents").Remove();
                                package.RequestDataXML = xDoc.ToString();

                                _log.DebugFormat("Colocando documentos do pacote {0} em processamento para geração de arquivos", package.RequestInstanceId);

                                lock (_lockProcessingPackages)
                                {
                                    // The package is registered before any document is queued.
                                    // This way the generator's cancellation checks find it in
                                    // _processingPackages.
                                    _processingPackages[package.RequestInstanceId] = package;
                                }

                                foreach (var requestDoc in package.RequestData.Documents)
                                {
                                    // Documents whose OID is in GeneratedDocs are skipped. Only
                                    // packages reloaded by VerifyInProcessingPackages carry such
                                    // OIDs, so only their finished work is not repeated.
                                    if (!package.GeneratedDocs.Contains(requestDoc.OID))
                                    {
                                        requestDoc.Package = package;
                                        _fileGenerator.QueueFileGenerationItem(requestDoc, package.RequestData.Options.SimplifiedHeader);
                                    }
                                }
                                // CSV and report packages are also queued as a whole, in addition
                                // to their individual documents.
                                if (package.RequestData.Options.IsCSV) 
                                {
                                    _fileGenerator.QueueFileGenerationItemCSV(package);
                                }

                                if (package.RequestData.Options.IsReport)
                                {
                                    _fileGenerator.QueueFileGenerationItemReport(package);
                                }

                                _packagesByRequest[requestKey].RemoveAt(0);
                                if (_packagesByRequest[requestKey].Count == 0)
                                    _packagesByRequest.Remove(requestKey);
                            }
                            catch (Exception ex)
                            {
                                // On a failure the same first package is dropped from the pending
                                // list, and its request is cancelled through CancelRequest.
                                RequestInstance failedPackage = _packagesByRequest[requestKey][0];
                                _log.ErrorFormat("Erro ao colocar pacote {0} em processamento. Detalhes: {1}", failedPackage.RequestInstanceId, HelperXml.FormatExceptionMsg(ex));
                                _packagesByRequest[requestKey].RemoveAt(0);
                                if (_packagesByRequest[requestKey].Count == 0)
                                    _packagesByRequest.Remove(requestKey);
                                CancelRequest(failedPackage);
                            }
                        }
                    }
                    // Blocks until all queued generation work has finished before the next pass
                    // starts.
                    _fileGenerator.SmartThreadPool.WaitForIdle();

                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro na thread de enfileiramento de pacotes. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));

                }
            }
        }

        /// <summary>
        /// Groups the package under its RequestId. The first package of a request creates the list
        /// and records the id in _requestIds, and later ones are appended in order.
        /// QueueMoreFileGenerationItems relies on this order.
        /// </summary>
        private void AddPackageInPackagesByRequestDictionary(RequestInstance package)
        {
            lock (_lockPackagesByRequestDictionary)
            {
                if (!_packagesByRequest.ContainsKey(package.RequestId))
                {
                    _packagesByRequest[package.RequestId] = new System.Collections.Generic.List<RequestInstance>();
                    _requestIds.Enqueue(package.RequestId);
                }

                _packagesByRequest[package.RequestId].Add(package);
            }
        }

        /// <summary>
        /// Writes a shutdown entry to the log and does nothing else.
        /// </summary>
        public void Stop()
        {
            _log.Debug("Finalizando Cold File Generator Service");
        }
        #endregion
    }

    /// <summary>
    /// Search criteria, with a date range, document statuses, job ids and a sync type.
    /// </summary>
    public class ColdSyncFilter
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public bool ColdEmpty { get; set; }

        public System.Collections.Generic.List<JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum> StatusToSearch { get; set; }

        public System.Collections.Generic.List<int> JobIdList { get; set; }
        
        public System.Collections.Generic.List<int> NulllifyJobIdList { get; set; }

        public ColdSyncType SyncType { get; set; }

        public string JobType { get; set; }

        /// <summary>
        /// StatusToSearch and NulllifyJobIdList start as empty lists. JobIdList stays null until it
        /// is assigned.
        /// </summary>
        public ColdSyncFilter()
        {
            StatusToSearch = new System.Collections.Generic.List<JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum>();
            NulllifyJobIdList = new System.Collections.Generic.List<int>();
        }
    }

    /// <summary>
    /// One document's sync record. Its key is reported with a prefix that depends on the job type.
    /// </summary>
    public class ColdSyncOutputDocumentsVO
    {

        private string _documentKey;

        public long LogDocId { get; set; }

        public long JobId { get; set; }

        public long OutputConnectionId { get; set; }

        /// <summary>
        /// The getter adds the job-type prefix on every read. With NFe and a stored "123" it
        /// returns "NFe123". Assigning a read value back stores the prefix, so the next read
        /// carries it twice.
        /// </summary>
        public string DocumentKey
        {
            get => GetDocumentKeyPrefix() + _documentKey;
            set => _documentKey = value;
        }

        public VO.Job.TorrelioJobType JobType { get; set; }

        public ColdSyncOperation SyncOperation { get; set; }

        public ColdSyncResult SyncResult { get; set; }

        /// <summary>
        /// New records default to the CreatePedAdjust operation.
        /// </summary>
        public ColdSyncOutputDocumentsVO()
        {
            SyncOperation = ColdSyncOperation.CreatePedAdjust;
        }

        /// <summary>
        /// Only NFe, CTe and MDFe get a prefix; every other job type gets an empty string, so the
        /// key is returned unchanged.
        /// </summary>
        private string GetDocumentKeyPrefix()
        {
            switch (JobType)
            {
                case VO.Job.TorrelioJobType.NFe:
                    return "NFe";
                case VO.Job.TorrelioJobType.CTe:
                    return "CTe";
                case VO.Job.TorrelioJobType.MDFe:
                    return "MDFe";
                default:
                    return string.Empty;
            }
        }
    }
}

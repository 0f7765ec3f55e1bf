/*
 * Imports XML documents of the NFe, CTe and MDFe families from configured folders and sends each
 * to a cold connection, through either a local cold service or a remote web service. StartProcess
 * waits for the database, loads the configuration and the cold connections, and requeues block
 * directories left by an earlier run. It then starts one organizer thread and one processor thread
 * per cold connection. The organizer moves *.xml files into ColdProcess_ block directories as
 * *.tmp files and enqueues each block on the shared directoriesToProcess queue; processor threads
 * dequeue blocks and run ProcessFile for each file on the thread pool. A file that is sent is
 * deleted, a file that fails is moved to a dated unprocessed folder under its configured folder,
 * and a block directory is removed once it holds no files.
 */
using log4net;
using Microsoft.Win32;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Threading;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;
using Oblato.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using DataColumn = System.Data.DataColumn;
using DataRow = System.Data.DataRow;

namespace JalvaTec.Services.Business.Cold
{
    public class ColdImportManager
    {
        #region Atributos
        private static readonly string ColdUnprocessedDirectory = @"{0}unprocessed\{1}-{2}-{3}\";
        public static readonly string ColdCommitBlock = "CommitBlock";
        public static readonly int Error = 100;
        /// <summary>
        /// Name used when the target in the unprocessed folder already exists: directory, base
        /// name, a counter in parentheses, then the extension, so a taken "a.xml" becomes
        /// "a(0).xml".
        /// </summary>
        public static readonly string ColdUnprocessFileFormat = @"{0}{1}({2}){3}";
        /// <summary>
        /// The organizer only searches for *.xml, so files it has already moved into a block as
        /// *.tmp are never matched again.
        /// </summary>
        public static readonly string ColdFileSearchFormat = "*.xml";
        /// <summary>
        /// Processor threads only take *.tmp files, which exist only after MoveToProcessDirectory
        /// renamed them inside a block directory.
        /// </summary>
        public static readonly string ImportServiceTmpFormat = "*.tmp";

        private Thread _masterThread;
        private Thread _organizerThread;
        private ILog _log;

        private IOutputConnectionService _outputService;
        private IConfigService _configService;
        private ConfigColdImportXmlVO _coldImportConfig = new ConfigColdImportXmlVO();

        /// <summary>
        /// Cold connections keyed by id, filled once by PrepareExecution before any thread starts
        /// and only read afterwards. Config entries point at these by ColdID; ExecuteProcessor lets
        /// any thread take a folder whose ColdID has no entry here.
        /// </summary>
        private Dictionary<int, ColdConnectionVO> _dicColds = new Dictionary<int, ColdConnectionVO>();
        /// <summary>
        /// Time of the last organizing pass per configured folder; only the organizer thread reads
        /// or writes it.
        /// </summary>
        private Dictionary<string, DateTime> _dicLastExecution = new Dictionary<string, DateTime>();
        /// <summary>
        /// Jobs cached per configured folder path, built on the first document of that family from
        /// the folder and reused for later ones.
        /// </summary>
        private Dictionary<string, TorrelioNfeJobVO> _dicJobsNFe = new Dictionary<string, TorrelioNfeJobVO>();
        private Dictionary<string, TorrelioCteJobVO> _dicJobsCte = new Dictionary<string, TorrelioCteJobVO>();
        private Dictionary<string, TorrelioMDFeJobVO> _dicJobsMDFe = new Dictionary<string, TorrelioMDFeJobVO>();

        private ColdServiceManagerNew _coldManager = new ColdServiceManagerNew();
        /// <summary>
        /// Guards insertion into _dicJobsNFe; the CTe and MDFe creators lock their own dictionaries
        /// instead.
        /// </summary>
        private static object _lockJobCreator = new object();
        /// <summary>
        /// Volatile so that Stop, called from another thread, is seen by the organizer and
        /// processor loops at their next check.
        /// </summary>
        private volatile bool _executing = true;

        /// <summary>
        /// Shared by every pool worker; SendToCold sets its WorkPath before each local call.
        /// </summary>
        private IColdService _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
        private JalvaTec.eForms.Services.Business.ColdInstance.IColdInstanceService _coldInstance =
            (JalvaTec.eForms.Services.Business.ColdInstance.IColdInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdInstance);

        /// <summary>
        /// File count that makes the organizer process a folder at once instead of waiting for the
        /// minute to pass.
        /// </summary>
        private int _commitBlock = 1000;
        /// <summary>
        /// Maximum number of files per block directory, except that the last block of a pass takes
        /// all remaining files.
        /// </summary>
        private int _dirSize = 1000;

        /// <summary>
        /// Public and static, so every instance and every thread share one queue. It is a
        /// synchronized wrapper, and Enqueue and Dequeue are also wrapped in a lock on it.
        /// </summary>
        public static Queue directoriesToProcess = Queue.Synchronized(new Queue());
        /// <summary>
        /// Registered cold instances loaded at startup; SendToCold picks a work path from them, and
        /// GeturrentColdWorkPath also locks on this list.
        /// </summary>
        private List<ColdInstanceVO> _coldInstances = new List<ColdInstanceVO>();
        /// <summary>
        /// Index of the next instance for the round-robin in GeturrentColdWorkPath; it wraps to
        /// zero once it reaches the list size.
        /// </summary>
        private int _currentWorkPathIdx;

        #endregion

        #region Propriedades

        public int ErrorCode { get; private set; }

        /// <summary>
        /// One pool shared by all processor threads; every ProcessFile work item runs on it.
        /// </summary>
        public SmartThreadPool SmartThreadPool { get; set; }

        #endregion

        #region Construtores

        public ColdImportManager()
        {
            ErrorCode = 0;
            SmartThreadPool = new SmartThreadPool(15000, 3, 1, "TCI");
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Inicialização do serviço
        /// </summary>
        public void Start()
        {
            // Providers are registered and the log service is set here; callers that use
            // StartProcess directly skip both steps.
            RegisterProviders.RegisterAllProviders();
            LogFactory.CurrentService = CurrentService.Administrator;

            StartProcess();
        }

        /// <summary>
        /// Cria a thread master do processo de importação e inicializa.
        /// </summary>
        public void StartProcess()
        {
            // With XML import disabled no thread is started and the service stays idle.
            if (RegConfig.Instance.XmlImportEnable)
            {
                _log = LogFactory.Instance.GetLogger(LogFactory.XmlImport);

                // The version value from the registry is read only to write it to the log.
                string version = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false).GetValue("Version").ToString();
                _log.Debug("Versão da Solução e-Forms: " + version);

                _log.Debug("Verificando disponibilidade do banco de dados...");
                // The loop keeps running while connected is true, which is until one connection
                // opens; each failure is logged and retried after 10 seconds, so StartProcess
                // blocks its caller for as long as the database is unreachable.
                bool connected = true;
                while (connected)
                {
                    try
                    {
                        _log.Debug("Tentando conexão com o banco de dados...");
                        IDbConnection _connection = DatabaseContext.Instance.Provider.CreateConnection(null);
                        DatabaseContext.Instance.Provider.OpenConnection(_connection);
                        _log.Debug("Banco de dados disponível");
                        connected = false;
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat("Banco de dados indisponível - Erro: " + e.Message);
                        Thread.Sleep(10000);
                    }
                }
                GeneralSettings.Instance.Load();
                // Carrega as instancias que estão registradas
                _coldInstances = _coldInstance.FindAllColdInstances().Where(y => y.Registered == true).ToList();

                // These services must be set before PrepareExecution, which reads the cold
                // connection list and the import configuration through them.
                _outputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                _configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

                // PrepareExecution fills _dicColds and _coldImportConfig before any thread starts;
                // the threads read both without locking.
                if (PrepareExecution())
                {
                    // A single organizer thread serves every configured folder, at the lowest
                    // priority.
                    _organizerThread = new Thread(this.ExecuteOrganizer);//Thread que faz a organização dos arquivos em xml's
                    _organizerThread.IsBackground = true;
                    _organizerThread.Priority = ThreadPriority.Lowest;
                    _organizerThread.Name = "TOD"; // Thread Organizadora Documentos entrada COLD
                    _organizerThread.Start();

                    // One processor thread is started per cold connection. All of them share
                    // directoriesToProcess, and each takes only the directories of folders
                    // configured for its cold, or of a folder whose cold has no thread.
                    foreach (ColdConnectionVO cold in _outputService.GetColdConnectionList())
                    {
                        // Each processor thread receives its own ColdConnectionVO as the start
                        // argument, which ExecuteProcessor uses to decide which directories it may
                        // take.
                        _masterThread = new Thread(this.ExecuteProcessor); //Thread que faz o processamento dos arquivos em xml's e os envia para o cold.
                        _masterThread.IsBackground = true;
                        _masterThread.Priority = ThreadPriority.Normal;
                        _masterThread.Name = "TID"; // Thread Importadora de Documentos entrada COLD
                        _masterThread.Start(cold);
                    }
                }
            }
        }

        /// <summary>
        /// Realiza os passos necessário para inicializar o estado do serviço e os objetos auxiliares
        ///     1. Carrega o VO que irá armazenar a lista de diretórios a serem utilizados.
        ///     2. Armazena no dicionário de diretórios processados todos os diretórios que ainda estão para ser importados.
        /// </summary>
        /// <returns>Retorna true caso não ocorra nenhum erro na inicialização</returns>
        private bool PrepareExecution()
        {
            // Dictionary.Add throws on a repeated id, so two connections sharing an id stop
            // startup here.
            foreach (ColdConnectionVO cold in _outputService.GetColdConnectionList())
            {
                _dicColds.Add(cold.id, cold);
            }

            // A missing configuration falls back to an empty one, which has no folders to watch.
            _coldImportConfig = _configService.GetConfig<ConfigColdImportXmlVO>(ParametersType.ParametersColdImportXml) ?? new ConfigColdImportXmlVO();

            // Block directories from an earlier run still hold their *.tmp files; queuing them
            // again lets the processor threads finish them. The search is recursive, and a missing
            // or unreadable folder simply contributes nothing.
            foreach (OutputColdImportConfigXmlVO dirConfig in _coldImportConfig.OutputColdImportConfigXmlList)
            {
                string[] directories;
                try
                {
                    directories = Directory.GetDirectories(dirConfig.PathFolder, "ColdProcess_*", SearchOption.AllDirectories);
                }
                catch
                {
                    directories = new string[0];
                }

                if (directories.Length > 0)
                {
                    foreach (string dir in directories)
                    {
                        lock (directoriesToProcess)
                        {
                            directoriesToProcess.Enqueue(dir);
                        }
                    }
                }
            }
            // Every path through this method reaches this line, so StartProcess always goes on to
            // start the threads.
            return true;
        }
        /// <summary>
        /// Thread responsável em mover todos os arquivos para um subdiretorio para facilitar o processamento.
        ///     .
        /// </summary>
        private void ExecuteOrganizer()
        {
            // Each pass walks every configured folder; the skip branches sleep per folder, so a
            // pass over many idle folders takes several multiples of 5 seconds.
            while (_executing)
            {
                foreach (OutputColdImportConfigXmlVO dirConfig in _coldImportConfig.OutputColdImportConfigXmlList)
                {
                    // A folder that does not exist is retried on the next pass after a 5-second
                    // pause.
                    if (!Directory.Exists(dirConfig.PathFolder))
                    {
                        Thread.Sleep(5000);
                        continue;
                    }

                    // The first time a folder is seen its timer starts now, so a folder holding
                    // fewer than _commitBlock files waits about a minute before its first
                    // organizing pass.
                    if (!_dicLastExecution.ContainsKey(dirConfig.PathFolder))
                        _dicLastExecution.Add(dirConfig.PathFolder, DateTime.Now);

                    string[] files;
                    try
                    {
                        // Recursive search for *.xml; files already organized are *.tmp and do not
                        // match, and the next line removes files parked under unprocessed.
                        List<string> possibleFiles = new List<string>(Directory.GetFiles(dirConfig.PathFolder, ColdFileSearchFormat, SearchOption.AllDirectories));
                        possibleFiles.RemoveAll(x => x.Contains(@"\unprocessed\"));
                        files = possibleFiles.ToArray();
                    }
                    catch
                    {
                        // When the folder cannot be listed it is treated as empty, and the timing
                        // check below still runs.
                        files = new string[0];
                    }

                    DateTime tempExecution = DateTime.Now;
                    TimeSpan difference = tempExecution.Subtract(_dicLastExecution[dirConfig.PathFolder]);

                    // The folder is skipped while it holds fewer than _commitBlock files and the
                    // minutes component of the time since its last pass is zero. For example, 300
                    // files after 40 seconds are left alone, the same 300 after 70 seconds are
                    // organized, and 1200 files are organized at once.
                    if (files.Length < _commitBlock && difference.Minutes < 1)
                    {
                        Thread.Sleep(5000);
                        continue;
                    }

                    if (files.Length > 0)
                    {
                        _log.Debug("Iniciado organização de arquivos do diretório " + dirConfig.PathFolder);
                        OrganizeDocuments(files, dirConfig.PathFolder);
                        _log.Debug("Concluída organização de arquivos do diretório " + dirConfig.PathFolder);
                    }
                    // The timestamp is reset even when no files were found, so the next minute is
                    // counted from this pass.
                    _dicLastExecution[dirConfig.PathFolder] = DateTime.Now;
                    Array.Clear(files, 0, files.Length);
                    files = null;
                }
            }
        }
        /// <summary>
        /// Thread responsável em processar todos os xmls no diretório.
        ///     1. Faz o parse do xml
        ///     2. Conforme tipo de documento processa e adiciona no log.
        /// </summary>
        private void ExecuteProcessor(object obj)
        {
            ColdConnectionVO cold = (ColdConnectionVO)obj;

            while (this._executing)
            {
                // When the queue is empty the thread sleeps 5 seconds before looking again.
                if (directoriesToProcess.Count > 0)
                {
                    var validColdProcess = false;
                    // The head of the shared queue is only peeked. It is dequeued by the thread
                    // whose cold is configured for the folder the directory lives under, or by any
                    // thread when that cold has no thread; other threads sleep and leave it in place.
                    var currentDirProcess = directoriesToProcess.Peek().ToString();
                    // Matching is by path prefix, and any matching entry grants the directory. For
                    // example, with an entry for "C:\in" and ColdID 2, the thread for cold 2 takes
                    // "C:\in\ColdProcess_..." while the thread for cold 3 sleeps; if the entry's
                    // ColdID had no connection, any thread would take it.
                    foreach (OutputColdImportConfigXmlVO dirConfig in _coldImportConfig.OutputColdImportConfigXmlList)
                    {
                        if (currentDirProcess.StartsWith(dirConfig.PathFolder))
                            if (dirConfig.ColdID == cold.id || !_dicColds.ContainsKey(dirConfig.ColdID))
                                validColdProcess = true;
                    }

                    if (validColdProcess)
                    {
                        string directory = "";
                        lock (directoriesToProcess)
                        {
                            directory = directoriesToProcess.Dequeue().ToString();
                        }

                        // A directory already removed by DeleteDirectory is dropped from the queue
                        // and skipped.
                        if (Directory.Exists(directory))
                        {
                            string[] files;
                            try
                            {
                                // Only the top level of the block is listed, which is where
                                // MoveToProcessDirectory puts its files.
                                files = Directory.GetFiles(directory, ImportServiceTmpFormat);
                            }
                            catch
                            {
                                files = new string[0];
                            }

                            if (files.Length > 0)
                            {
                                ProcessDocuments(directory, files);
                                Array.Clear(files, 0, files.Length);
                                files = null;
                            }
                        }
                    }
                    else
                        Thread.Sleep(5000);
                }
                else
                    Thread.Sleep(5000);
            }
        }
        /// <summary>
        /// Realiza a movimentação dos arquivos processados para subdiretorios para facilitar o processamento.
        /// </summary>
        /// <param name="files"></param>
        /// <param name="pathFolder"></param>
        private void OrganizeDocuments(string[] files, string pathFolder)
        {
            // The date parts and a new GUID form each block name, so blocks created on the same
            // day in the same folder never collide.
            var subPath = string.Empty;
            var now = DateTime.Now.Date;
            string day = now.Day.ToString("D2");
            string month = now.Month.ToString("D2");
            string year = now.Year.ToString("D4");

            // The number of blocks is the file count divided by _dirSize, and at least one. For
            // 2500 files and a _dirSize of 1000 this gives 2 blocks; for 500 files the division
            // gives 0 and it is raised to 1 block holding all 500.
            int numberDirectories = files.Length / _dirSize;
            if (numberDirectories == 0 || files.Length % _dirSize == 0) numberDirectories++;

            for (int d = 1; d <= numberDirectories; d++)
            {
                subPath = string.Format("{0}ColdProcess_{1}_{2}_{3}_{4}", pathFolder + "\\", year, month, day, Guid.NewGuid().ToString());

                // Block d covers indexes (d-1)*_dirSize to d*_dirSize-1, except that the last
                // block runs to the end. With 2500 files the first block takes 0 to 999 and the
                // second takes 1000 to 2499.
                int blockEnd = d * _dirSize - 1;
                if (d == numberDirectories)
                    blockEnd = files.Length - 1;

                for (int i = (d - 1) * _dirSize; i <= blockEnd; i++)
                {
                    MoveToProcessDirectory(files[i], subPath);
                }
                // A block is enqueued only after its files have been moved, so a processor never
                // receives a partly filled block.
                lock (directoriesToProcess)
                {
                    directoriesToProcess.Enqueue(subPath);
                }
            }
        }
        /// <summary>
        /// Processa todos os arquivos existentes no diretório e cria uma thead do poll para realizar o trabalho.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="files"></param>
        private void ProcessDocuments(string directory, string[] files)
        {
            // Runs every file of one block on the pool and returns only when the pool is idle
            // again.
            _log.DebugFormat("Iniciado processamento de bloco: {0}", directory);

            // For blocks created by OrganizeDocuments the parent is the configured folder, which
            // validateCold, SendToCold and the job creators match by exact string equality against
            // PathFolder.
            string originalPath = Path.GetDirectoryName(directory);

            foreach (string file in files)
            {
                var fileProcess = new ColdImportFile { FilePath = file, OriginalPath = originalPath, Directory = directory };
                // One work item per file, so the files of a block are processed in parallel up to
                // the pool's capacity.
                SmartThreadPool.QueueWorkItem(new WorkItemCallback(ProcessFile), fileProcess);
            }

            // Waiting here keeps this processor thread on one block at a time; the next block is
            // not dequeued until the pool reports idle.
            SmartThreadPool.WaitForIdle();
            _log.Debug("Terminou processamento de bloco: " + directory);
        }
        /// <summary>
        /// Realiza o processamento dos arquivos
        ///     1. Capturar o xml do arquivo para processar.
        ///     2. Realizar parser do xml, e identificar do tipo de documento e cria o objeto correspondente ao documento.
        ///     3. Realiza a validação do schema do xml
        ///     4. Persiste os dados do objeto
        ///     5. Move o arquivo para a pasta original.
        /// </summary>
        private object ProcessFile(object fileObj)
        {
            // Every outcome returns null; an exception moves the file to unprocessed instead of
            // reaching the pool.
            ColdImportFile file = (ColdImportFile)fileObj;
            try
            {

                var fileName = Path.GetFileName(file.FilePath);
                _log.DebugFormat("Processando o arquivo: {0}", fileName);

                var content = uIO.ReadFile(file.FilePath, Encoding.UTF8);
                // The type comes from a substring search on the raw text, so it is known before
                // any schema check or parsing.
                DocTypeEnum docType = GetDocType(content);

                // validateCold returns false for any type outside its cold's family, and such
                // files are moved aside before any validation.
                if (!validateCold(docType, file))
                {
                    _log.DebugFormat("Erro ao processar o documento: {0}. Documento processado em cold incorreto", fileName);
                    MoveToUnprocessedFile(file.OriginalPath, file.FilePath);
                    return null;
                }

                if (docType == DocTypeEnum.Other)
                {
                    _log.DebugFormat("Erro ao processar o documento: {0}. Tipo de documento não suportado pela importação.", fileName);
                    MoveToUnprocessedFile(file.OriginalPath, file.FilePath);
                    return null;
                }

                // Schema validation runs unless the import configuration disables it.
                if (!_coldImportConfig.DisableSchemaValidation)
                {
                    if (!ValidateSchemaXml(content, docType))
                    {
                        _log.DebugFormat("Erro ao processar o documento: {0}. Schema inválido.", fileName);
                        MoveToUnprocessedFile(file.OriginalPath, file.FilePath);
                        return null;
                    }
                    _log.DebugFormat("Schema válido");
                }

                // Parsing here makes malformed XML throw before dispatch, and the catch below then
                // moves the file to unprocessed.
                XDocument xDocument = XDocument.Parse(content);

                switch (docType)
                {
                    case DocTypeEnum.ProcNFe:
                    case DocTypeEnum.ProcCancNFe:
                    case DocTypeEnum.ProcEventoCancNFe:
                    case DocTypeEnum.ProcEventoNFe:
                    case DocTypeEnum.ProcInutNFe:
                        ProcessaNFe(content, file.OriginalPath, file.FilePath, docType);
                        break;
                    case DocTypeEnum.ProcCTe:
                    case DocTypeEnum.ProcCancCTe:
                    case DocTypeEnum.ProcEventoCTe:
                    case DocTypeEnum.ProcInutCTe:
                    case DocTypeEnum.ProcSimpCTe:
                        ProcessaCTe(content, file.OriginalPath, file.FilePath, docType);
                        break;
                    case DocTypeEnum.ProcMDFe:
                    case DocTypeEnum.ProcEventoMDFe:
                        ProcessaMDFe(content, file.OriginalPath, file.FilePath, docType);
                        break;
                    default:
                        _log.DebugFormat("Erro ao processar o documento: {0}. Tipo de documento não suportado pela importação.", file);
                        MoveToUnprocessedFile(file.OriginalPath, file.FilePath);
                        break;
                }
                // By now the file has been deleted or moved, so the block may be empty;
                // DeleteDirectory removes it only in that case.
                DeleteDirectory(file);
            }
            catch (Exception ex)
            {
                // A failure anywhere above moves the file aside and still tries to remove the
                // emptied block before logging.
                MoveToUnprocessedFile(file.OriginalPath, file.FilePath);
                DeleteDirectory(file);
                _log.DebugFormat("Erro ao processar o documento: {0}. Erro apresentado: {1}", file, ex.FormatExceptionMsg());
            }

            return null;
        }

        /// <summary>
        /// Removes a block directory once it has no files left. Delete errors are ignored, for
        /// example when another worker removed the same directory first.
        /// </summary>
        private static void DeleteDirectory(ColdImportFile file)
        {
            if (Directory.GetFiles(file.Directory).Length == 0)
            {
                try
                {
                    Directory.Delete(file.Directory, true);
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Valida se o documento esta com a base correta.
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool validateCold(DocTypeEnum docType, ColdImportFile file)
        {
            // The config entry is found by exact equality between PathFolder and the file's
            // OriginalPath, and its ColdID selects the connection. If no entry or connection
            // matches, the lookup throws and ProcessFile's catch moves the file to unprocessed.
            // The result is true only when the connection's SpecialKind matches the document
            // family, so a nfeProc file in a folder served by a CTe cold returns false.
            var objCold = _coldImportConfig.OutputColdImportConfigXmlList.Find(o => o.PathFolder == file.OriginalPath);
            var conlVO = _dicColds[objCold.ColdID];
            if (conlVO.SpecialKind == SpecialMetadataKind.NFe && isColdNFe(docType))
            {
                return true;
            }
            else if (conlVO.SpecialKind == SpecialMetadataKind.CTe && isColdCTe(docType))
            {
                return true;
            }
            else if (conlVO.SpecialKind == SpecialMetadataKind.MDFe && isColdMDFe(docType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for the five NFe types that ProcessFile routes to ProcessaNFe.
        /// </summary>
        private bool isColdNFe(DocTypeEnum docType)
        {
            return docType.IsIn(DocTypeEnum.ProcNFe, DocTypeEnum.ProcCancNFe, DocTypeEnum.ProcEventoNFe,
                                DocTypeEnum.ProcEventoCancNFe, DocTypeEnum.ProcInutNFe);
        }

        /// <summary>
        /// True for the CTe types that ProcessFile routes to ProcessaCTe.
        /// </summary>
        private bool isColdCTe(DocTypeEnum docType)
        {
            return docType.IsIn(DocTypeEnum.ProcCTe, DocTypeEnum.ProcCancCTe, DocTypeEnum.ProcEventoCTe,
                                DocTypeEnum.ProcCancCTe, DocTypeEnum.ProcInutCTe, DocTypeEnum.ProcSimpCTe);
        }

        /// <summary>
        /// True for the two MDFe types that ProcessFile routes to ProcessaMDFe.
        /// </summary>
        private bool isColdMDFe(DocTypeEnum docType)
        {
            return docType.IsIn(DocTypeEnum.ProcMDFe, DocTypeEnum.ProcEventoMDFe);
        }
        /// <summary>
        /// Verifica a qual tipo de documento pertence a partir do conteúdo do xml.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private DocTypeEnum GetDocType(string content)
        {
            // Plain substring tests in a fixed order where the first match wins, so content
            // containing "<nfeProc" is ProcNFe whatever else it contains. The inutilization marker
            // for NFe is accepted in either leading case; text matching none of the markers is
            // Other.
            if (content.Contains("<nfeProc"))
                return DocTypeEnum.ProcNFe;
            else if (content.Contains("<cteSimpProc"))
                return DocTypeEnum.ProcSimpCTe;
            else if (content.Contains("<cteProc"))
                return DocTypeEnum.ProcCTe;
            else if (content.Contains("procCancNFe"))
                return DocTypeEnum.ProcCancNFe;
            else if (content.Contains("procEventoNFe"))
                return DocTypeEnum.ProcEventoNFe;
            else if (content.Contains("procCancCTe"))
                return DocTypeEnum.ProcCancCTe;
            else if (content.Contains("procEventoCTe"))
                return DocTypeEnum.ProcEventoCTe;
            else if (content.Contains("procEventoCancNFe"))
                return DocTypeEnum.ProcEventoCancNFe;
            else if (content.Contains("mdfeProc"))
                return DocTypeEnum.ProcMDFe;
            else if (content.Contains("procEventoMDFe"))
                return DocTypeEnum.ProcEventoMDFe;
            else if (content.Contains("procInutCTe"))
                return DocTypeEnum.ProcInutCTe;
            else if (content.Contains("procInutNFe") || content.Contains("ProcInutNFe"))
                return DocTypeEnum.ProcInutNFe;
            else
                return DocTypeEnum.Other;
        }
        /// <summary>
        /// Processa os documentos NFes e o dicionário de jobs para NFe já foi criado.
        /// </summary>
        /// <param name="content">Conteúdo do xml.</param>
        /// <param name="originalPath">Pasta que se localiza o documento</param>
        /// <param name="file">diretório e nome do arquivo.</param>
        private void ProcessaNFe(string content, string originalPath, string file, DocTypeEnum docType)
        {
            // Builds the job for the folder on first use, then turns the document into the pieces
            // SendToCold expects.
            XmlManipulation xman = new XmlManipulation();

            // The check is made outside any lock; CreateNFeJob checks again under its lock, so
            // when two workers race only the first job built is stored and both then use it.
            if (!_dicJobsNFe.ContainsKey(originalPath)) CreateNFeJob(originalPath);

            string tagContent1 = string.Empty, xmlData = string.Empty, tagContent2 = string.Empty;
            switch (docType)
            {
                case DocTypeEnum.ProcNFe:
                    NFeXmlDataParameters convertNFeXmlDataVO = new NFeXmlDataParameters();

                    XMLDataUtil.FillConvertNFeXmlDataVO(convertNFeXmlDataVO, _dicJobsNFe[originalPath]);

                    convertNFeXmlDataVO.FilePath = file;

                    var ri = HelperXml.GetIdentifyRegister(content, TorrelioJobType.NFe);
                    // The protNFe element is sent as the authorization XML and is also merged into
                    // the NFe element to build the XML data input.
                    tagContent2 = xman.TagSeekWithTagName(content, "protNFe");

                    convertNFeXmlDataVO.Xml = HelperXml.GetXmlWithNprot(xman.TagSeekWithTagName(content, "NFe"), tagContent2);
                    tagContent1 = xman.TagSeekWithTagName(content, "NFe");
                    convertNFeXmlDataVO.DocumentKey = ri.Value;

                    // When no XML data can be generated the file is moved to unprocessed and
                    // nothing is sent to the cold.
                    xmlData = XmlDataService.GetXmlDataNFe(convertNFeXmlDataVO);

                    if (string.IsNullOrEmpty(xmlData))
                    {
                        _log.DebugFormat("Erro ao processar o documento: {0}. Erro apresentado: Não foi possível gerar o XMLData.", Path.GetFileName(file));
                        MoveToUnprocessedFile(originalPath, file);
                        return;
                    }

                    _log.DebugFormat("Enviou nota para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                case DocTypeEnum.ProcCancNFe:
                    // A cancellation sends only the procCancNFe element, with no authorization or
                    // XML data.
                    tagContent1 = xman.TagSeekWithTagName(content, "procCancNFe");
                    _log.DebugFormat("Enviou o cancelamento para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                case DocTypeEnum.ProcEventoNFe:
                    // Events and inutilizations are sent as the whole file content.
                    tagContent1 = content;
                    _log.DebugFormat("Enviou evento para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                case DocTypeEnum.ProcInutNFe:
                    tagContent1 = content;
                    _log.DebugFormat("Enviou inutilização para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                // ProcEventoCancNFe reaches this branch and is sent as the whole file content.
                default:
                    tagContent1 = content;
                    _log.DebugFormat("Enviou o documento para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;
            }
        }
        /// <summary>
        /// Processa os documentos CTes e o dicionário de jobs para CTe já foi criado.
        /// </summary>
        /// <param name="content">Conteúdo do xml.</param>
        /// <param name="originalPath">Pasta que se localiza o documento</param>
        /// <param name="file">diretório e nome do arquivo.</param>
        private void ProcessaCTe(string content, string originalPath, string file, DocTypeEnum docType)
        {
            XmlManipulation xman = new XmlManipulation();

            if (!_dicJobsCte.ContainsKey(originalPath)) CreateCTeJob(originalPath);

            string tagContent1 = string.Empty, xmlData = string.Empty, tagContent2 = string.Empty;
            switch (docType)
            {
                case DocTypeEnum.ProcCTe:
                case DocTypeEnum.ProcSimpCTe:
                    CTeXmlDataParameters convertCTeXmlDataVO = new CTeXmlDataParameters();
                    // Simplified CTe documents keep their main element under CTeSimp, so the same
                    // steps use a different tag name.
                    string tagName = docType == DocTypeEnum.ProcSimpCTe ? "CTeSimp" : "CTe";
                    XMLDataUtil.FillConvertCTeXmlDataVO(convertCTeXmlDataVO, _dicJobsCte[originalPath]);

                    // The parameters carry the path with an .xml extension, while the file on disk
                    // is still the .tmp copy.
                    convertCTeXmlDataVO.FilePath = Path.ChangeExtension(file, ".xml");
                    var ri = HelperXml.GetIdentifyRegister(content, TorrelioJobType.NFe);
                    tagContent2 = xman.TagSeekWithTagName(content, "protCTe");

                    convertCTeXmlDataVO.Xml = HelperXml.GetXmlWithNprot(xman.TagSeekWithTagName(content, tagName), tagContent2);
                    tagContent1 = xman.TagSeekWithTagName(content, tagName);
                    convertCTeXmlDataVO.DocumentKey = ri.Value;
                    convertCTeXmlDataVO.ConvertCodesToString = false;

                    xmlData = XmlDataService.GetXmlDataCTe(convertCTeXmlDataVO);

                    if (string.IsNullOrEmpty(xmlData))
                    {
                        _log.DebugFormat("Erro ao processar o documento: {0}. Erro apresentado: Não foi possível gerar o XMLData.", Path.GetFileName(file), ".xml");
                        MoveToUnprocessedFile(originalPath, file);
                        return;
                    }

                    _log.DebugFormat("Enviou nota para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                case DocTypeEnum.ProcCancCTe:
                    // A CTe cancellation sends only the procCancCTe element, with no authorization
                    // or XML data.
                    tagContent1 = xman.TagSeekWithTagName(content, "procCancCTe");
                    _log.DebugFormat("Enviou o cancelamento para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                case DocTypeEnum.ProcEventoCTe:
                    tagContent1 = content;
                    _log.DebugFormat("Enviou evento para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                case DocTypeEnum.ProcInutCTe:
                    tagContent1 = content;
                    _log.DebugFormat("Enviou inutilização para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;

                default:
                    tagContent1 = content;
                    _log.DebugFormat("Enviou o documento para o cold");
                    SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
                    break;
            }
        }
        /// <summary>
        /// Processa os documentos MDFes e o dicionário de jobs para MDFe já foi criado.
        /// </summary>
        /// <param name="content">Conteúdo do xml.</param>
        /// <param name="originalPath">Pasta que se localiza o documento</param>
        /// <param name="file">diretório e nome do arquivo.</param>
        private void ProcessaMDFe(string content, string originalPath, string file, DocTypeEnum docType)
        {
            XmlManipulation xman = new XmlManipulation();

            if (!_dicJobsMDFe.ContainsKey(originalPath)) CreateMDFeJob(originalPath);

            string tagContent1 = string.Empty, xmlData = string.Empty, tagContent2 = string.Empty;
            // Only the two MDFe types are handled; a full manifest goes through XML data
            // generation and an event is sent as the whole content.
            if (docType == DocTypeEnum.ProcMDFe)
            {
                MDFeXmlDataParameters convertMDFeXmlDataVO = new MDFeXmlDataParameters();

                XMLDataUtil.FillConvertMDFeXmlDataVO(convertMDFeXmlDataVO, _dicJobsMDFe[originalPath]);

                convertMDFeXmlDataVO.FilePath = Path.ChangeExtension(file, ".xml");
                var ri = HelperXml.GetIdentifyRegister(content, TorrelioJobType.NFe);
                // The protMDFe element becomes the authorization XML and is merged into the MDFe
                // element for the XML data input.
                tagContent2 = xman.TagSeekWithTagName(content, "protMDFe");

                convertMDFeXmlDataVO.Xml = HelperXml.GetXmlWithNprot(xman.TagSeekWithTagName(content, "MDFe"), tagContent2);
                tagContent1 = xman.TagSeekWithTagName(content, "MDFe");
                convertMDFeXmlDataVO.DocumentKey = ri.Value;
                convertMDFeXmlDataVO.ConvertCodesToString = false;

                xmlData = XmlDataService.GetXmlDataMDFe(convertMDFeXmlDataVO);

                if (string.IsNullOrEmpty(xmlData))
                {
                    _log.DebugFormat("Erro ao processar o documento: {0}. Erro apresentado: Não foi possível gerar o XMLData.", Path.GetFileName(file), ".xml");
                    MoveToUnprocessedFile(originalPath, file);
                    return;
                }
                _log.DebugFormat("Enviou manifesto para o cold");
                SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
            }
            else if (docType == DocTypeEnum.ProcEventoMDFe)
            {
                tagContent1 = content;
                _log.DebugFormat("Enviou evento para o cold");
                SendToCold(originalPath, file, tagContent1, tagContent2, xmlData, docType);
            }
        }
        /// <summary>
        /// Envia para o cold a partir do serviço de send
        /// </summary>
        /// <param name="originalPath">Pasta original</param>
        /// <param name="file">Diretório e nome do arquivo</param>
        /// <param name="xml">Conteúdo do xml</param>
        /// <param name="xmlAut">Conteúdo do xml da autorização</param>
        /// <param name="xmlData">Conteúdo do xml data</param>
        private void SendToCold(string originalPath, string file, string xml, string xmlAut, string xmlData, DocTypeEnum docType)
        {
            // Resolves the folder's cold, chooses the local service or the web service, performs
            // the call matching the document type, then deletes the source file on success or
            // moves it to unprocessed on any failure.
            string tpEvento = String.Empty;
            string nSeqEvento = String.Empty;
            EventEnum eventType;
            JalvaTec.eForms.Services.wsCold.ColdWebService _coldWebService = null;
            JalvaTec.eForms.Services.wsCold.OperationSummary summary = null;

            var objCold = _coldImportConfig.OutputColdImportConfigXmlList.Find(o => o.PathFolder == originalPath);
            var coldVO = _dicColds[objCold.ColdID];
            var isLocal = ColdIsLocal(coldVO);
            // The web service client is created per call and addressed with the connection's
            // webServiceAddress.
            if (!isLocal)
            {
                _coldWebService = new JalvaTec.eForms.Services.wsCold.ColdWebService();
                _coldWebService.Url = coldVO.webServiceAddress;
            }

            string key = "";
            try
            {
                // With UseOnlyDefaultInstance the instance whose ControlId is 1 is used; otherwise
                // instances are used in turn. If no such instance exists the lookup throws and the
                // file goes to unprocessed through the catch.
                _coldService.WorkPath = _coldImportConfig.UseOnlyDefaultInstance ? _coldInstances.FirstOrDefault(x => x.ControlId == 1).WorkPath : GeturrentColdWorkPath();

                switch (docType)
                {
                    case DocTypeEnum.ProcEventoCancNFe:
                    case DocTypeEnum.ProcEventoNFe:
                        // The event type code, sequence number and access key are read from
                        // infEvento, and the event type itself is derived from the XML content.
                        var xDoc = XDocument.Parse(xml);
                        tpEvento = xDoc.FindElement("infEvento").FindChild("tpEvento").ValueOrDefault();
                        nSeqEvento = xDoc.FindElement("infEvento").FindChild("nSeqEvento").ValueOrDefault();
                        key = xDoc.FindElement("infEvento").FindChild("chNFe").ValueOrDefault();
                        eventType = EventsHelper.GetEventTypeByProcessType(EventsHelper.GetSpecificEventProcessType(xml));

                        if (isLocal)
                            _coldService.CreateEventProcessFile(coldVO.id, xml, Convert.ToInt64(tpEvento), key, eventType, Convert.ToInt16(nSeqEvento));
                        else
                            summary = _coldWebService.Event(coldVO.id, xml, Convert.ToInt64(tpEvento), key, Convert.ToInt64(eventType), Convert.ToInt16(nSeqEvento));
                        break;

                    case DocTypeEnum.ProcNFe:
                    case DocTypeEnum.ProcCTe:
                    case DocTypeEnum.ProcMDFe:
                    case DocTypeEnum.ProcSimpCTe:
                        if (isLocal)
                            _coldService.CreateSendProcessFile(coldVO.id, xmlAut, xml, xmlData, "", out key,-1,-1, false);
                        else
                            summary = _coldWebService.InsertDocument(xml, xmlData, "", xmlAut, coldVO.id, 0,-1,-1,false, false);
                        break;

                    case DocTypeEnum.ProcCancNFe:
                        _coldService.CreateCancelProcessFile(coldVO.id, xml, key);
                        break;

                    case DocTypeEnum.ProcCancCTe:
                        if (isLocal)
                            _coldService.CreateCancelProcessFile(coldVO.id, xml, key);
                        else
                            summary = _coldWebService.CancelCte(xml, coldVO.id);
                        break;

                    case DocTypeEnum.ProcEventoCTe:
                        // CTe events read the same infEvento fields, with the key taken from chCTe
                        // and the event type from a CTe-specific lookup.
                        xDoc = XDocument.Parse(xml);
                        tpEvento = xDoc.FindElement("infEvento").FindChild("tpEvento").ValueOrDefault();
                        nSeqEvento = xDoc.FindElement("infEvento").FindChild("nSeqEvento").ValueOrDefault();
                        key = xDoc.FindElement("infEvento").FindChild("chCTe").ValueOrDefault();

                        eventType = EventsHelper.GetEventTypeByProcessType(EventsHelper.GetSpecificCTeEventProcessType(xml));
                        if (isLocal)
                            _coldService.CreateEventProcessFile(coldVO.id, xml, Convert.ToInt64(tpEvento), key, eventType, Convert.ToInt16(nSeqEvento));
                        else
                            summary = _coldWebService.Event(coldVO.id, xml, Convert.ToInt64(tpEvento), key, Convert.ToInt64(eventType), Convert.ToInt16(nSeqEvento));
                        break;

                    case DocTypeEnum.ProcEventoMDFe:
                        // MDFe events take their key from chMDFe and map the tpEvento code
                        // directly to an event type.
                        xDoc = XDocument.Parse(xml);
                        tpEvento = xDoc.FindElement("infEvento").FindChild("tpEvento")?.ValueOrDefault();
                        nSeqEvento = xDoc.FindElement("infEvento").FindChild("nSeqEvento")?.ValueOrDefault();
                        key = xDoc.FindElement("infEvento").FindChild("chMDFe").ValueOrDefault();

                        EventEnum eventTypeMdfe = EventsHelper.GetMDFeEventTypeByTpEventoCode(tpEvento);
                        if (isLocal)
                            _coldService.CreateEventProcessFile(coldVO.id, xml, Convert.ToInt64(tpEvento), key, eventTypeMdfe, Convert.ToInt16(nSeqEvento));
                        else
                            summary = _coldWebService.Event(coldVO.id, xml, Convert.ToInt64(tpEvento), key, Convert.ToInt64(eventTypeMdfe), Convert.ToInt16(nSeqEvento));
                        break;

                    case DocTypeEnum.ProcInutNFe:
                        if (isLocal)
                            _coldService.CreateInutProcessFile(coldVO.id, xml, key);
                        else
                            summary = _coldWebService.InutNfe(xml, coldVO.id);
                        break;

                    case DocTypeEnum.ProcInutCTe:
                        if (isLocal)
                            _coldService.CreateInutProcessFile(coldVO.id, xml, key);
                        else
                            summary = _coldWebService.InutCte(xml, coldVO.id);
                        break;
                }
                // A remote cold that answers with an error keeps the document: it goes to
                // unprocessed like any exception.
                if (summary != null && (summary.Status == JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error || summary.Status == JalvaTec.eForms.Services.wsCold.OperationStatusEnum.DataBaseConnectionError))
                    throw new Exception(summary.InsertQuery);
                // The .tmp file is deleted only after the cold call succeeded and no error status
                // came back.
                File.Delete(file);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao criar o arquivo para o cold: {0}", ex.FormatExceptionMsg());
                MoveToUnprocessedFile(originalPath, file);
            }
        }

        private static bool ColdIsLocal(ColdConnectionVO objCold)
        {
            return RegConfig.Instance.ColdUseNewService &&
                !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) &&
                (objCold.webServiceAddress.ToLower().Contains("localhost")
                || objCold.webServiceAddress.ToLower().Contains("127.0.0.1")
                || RegConfig.Instance.ColdForceLocal);
        }

        /// <summary>
        /// Valida o schema do xml a partir do arquivo a versão do documento.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="docType"></param>
        /// <returns></returns>
        private bool ValidateSchemaXml(string content, DocTypeEnum docType)
        {
            // Tries schema files from every subdirectory of the version folder and returns true at
            // the first one that validates; false means none accepted the content.
            string versao = GetXmlVersion(content);
            string tpEvento = content.GetTpEvento();
            string schemaPath = string.Empty;
            string directory = string.Empty;
            XmlManipulation xman = new XmlManipulation();
            switch (docType)
            {
                case DocTypeEnum.ProcNFe:
                case DocTypeEnum.ProcCancNFe:
                case DocTypeEnum.ProcEventoCancNFe:
                case DocTypeEnum.ProcEventoNFe:
                case DocTypeEnum.ProcInutNFe:
                    // Base folder is the import path plus schemas, the family folder and the
                    // version read from the document.
                    directory = Path.Combine(RegConfig.Instance.XmlImportPath, string.Format(@"schemas\nfe\{0}\", versao));
                    xman.XmlTargetName = "http://www.portalfiscal.inf.br/nfe";
                    break;
                case DocTypeEnum.ProcCTe:
                case DocTypeEnum.ProcCancCTe:
                case DocTypeEnum.ProcEventoCTe:
                case DocTypeEnum.ProcInutCTe:
                case DocTypeEnum.ProcSimpCTe:
                    directory = Path.Combine(RegConfig.Instance.XmlImportPath, string.Format(@"schemas\cte\{0}\", versao));
                    xman.XmlTargetName = "http://www.portalfiscal.inf.br/cte";
                    break;
                case DocTypeEnum.ProcMDFe:
                case DocTypeEnum.ProcEventoMDFe:
                    directory = Path.Combine(RegConfig.Instance.XmlImportPath, string.Format(@"schemas\mdfe\{0}\", versao));
                    xman.XmlTargetName = "http://www.portalfiscal.inf.br/mdfe";
                    break;
            }

            _log.DebugFormat("Buscando subdiretórios em {0}", directory);
            // The search is recursive. A missing base folder throws, which ProcessFile turns into
            // a move to unprocessed; a base folder with no subdirectories leaves the loop empty
            // and returns false.
            var directories = Directory.GetDirectories(directory, "*", SearchOption.AllDirectories).ToList();

            _log.DebugFormat("Diretórios encontrados {0}", directories.Count);
            // Directories are tried in the reverse of the order GetDirectories returned them.
            for (int i = directories.Count; i >= 1; i--)
            {
                _log.DebugFormat("Validando com o diretório: {0}", directories[i - 1]);

                switch (docType)
                {
                    case DocTypeEnum.ProcNFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procNFe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcCTe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procCTe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcCancNFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procCancNFe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcCancCTe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procCancCTe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcSimpCTe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procCTeSimp_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcEventoNFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procEventoNFe_v{0}.xsd", versao));

                        // Inside a folder whose name ends with EconfNFeEvento, two specific
                        // tpEvento codes select different schema file names; any other code keeps
                        // the procEventoNFe name.
                        var isEconfFolder = directories[i - 1].EndsWith("EconfNFeEvento");
                        _log.DebugFormat("Diretório do EconfNFeEvento: {0}", isEconfFolder);
                        if (isEconfFolder)
                        {
                            if (tpEvento.Equals("110750"))
                            {
                                schemaPath = Path.Combine(directories[i - 1], string.Format("procEventoEConf_v{0}.xsd", versao));
                            }
                            else if (tpEvento.Equals("110751"))
                            {
                                schemaPath = Path.Combine(directories[i - 1], string.Format("procEventoCancEConf_v{0}.xsd", versao));
                            }
                        }
                        break;
                    case DocTypeEnum.ProcEventoCancNFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procEventoCancNFe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcEventoCTe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procEventoCTe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcMDFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procMDFe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcEventoMDFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procEventoMDFe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcInutNFe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procInutNFe_v{0}.xsd", versao));
                        break;
                    case DocTypeEnum.ProcInutCTe:
                        schemaPath = Path.Combine(directories[i - 1], string.Format("procInutCTe_v{0}.xsd", versao));
                        break;
                }

                // The validator is pointed at the schema file; a throw from ValidateSchema counts
                // as a failure and the next directory is tried.
                xman.UrlPath = schemaPath;

                var schemaVersion = string.Empty;
                try
                {
                    // Label for the log only: the schema folder's path relative to the version
                    // folder, so a schema in "<versao>\PL_X" is logged as "PL_X".
                    schemaVersion = Path.GetDirectoryName(schemaPath) == Path.GetDirectoryName(directory) 
                        ? versao 
                        : Path.GetDirectoryName(schemaPath).Substring(directory.Length);
                    _log.Debug("Tentando validar o arquivo com a " + schemaVersion);
                    xman.ValidateSchema(content);
                    _log.Debug("Validação concluida com a " + schemaVersion);
                    return true;
                }
                catch (Exception ex)
                {
                    _log.Debug($"Falha na validação com a {schemaVersion}. Exceção: {ex.FormatExceptionMsg()}");
                }
            }
            return false;
        }

        private string GetXmlVersion(string content)
        {
            string versao = "";
            // Skips the seven characters of versao= and the opening quote, then takes the next
            // four characters, so versao="1.00" yields "1.00".
            int index = content.IndexOf("versao=") + 8;
            versao = content.Substring(index, 4);
            return versao;
        }
        /// <summary>
        /// Cria o job para NFe a partir das configurações
        /// </summary>
        /// <param name="originalPath">Path da pasta original</param>
        private void CreateNFeJob(string originalPath)
        {
            // If no config entry matches the folder, the job is built from this default entry.
            var colCfg = new OutputColdImportConfigXmlVO();

            IDynamicFieldService dynamicFieldService = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);
            foreach (OutputColdImportConfigXmlVO item in _coldImportConfig.OutputColdImportConfigXmlList)
            {
                if (item.PathFolder == originalPath)
                {
                    colCfg = item;
                    break;
                }
            }

            // The job holds a two-page formulary: the first page has the second as its child, and
            // both use the default printer, print once and are marked for insertion into the cold.
            TorrelioNfeJobVO job = new TorrelioNfeJobVO();
            var firstPage = new FormularyVO();

            // The page path is built as c:\ followed by the configured page name and .pdf.
            firstPage.Path = @"c:\" + colCfg.FirstPageName + ".pdf";
            firstPage.NumberItems = colCfg.FirstPageTotalItens;
            firstPage.Printer = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter(0, "Default");
            firstPage.PrinterContingency = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter(0, "Default");
            firstPage.TotalPrint = 1;
            firstPage.IsDanfe = true;

            firstPage.InsertInCold = true;

            firstPage.Norder = 1;
            var secondPage = new FormularyVO();
            secondPage.Path = @"c:\" + colCfg.SecondPageName + ".pdf";
            secondPage.NumberItems = colCfg.SecondPageTotalItens;
            secondPage.ParentFormulary = firstPage;
            secondPage.Printer = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter(0, "Default");
            secondPage.PrinterContingency = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter(0, "Default");
            secondPage.TotalPrint = 1;
            secondPage.IsDanfe = true;
            secondPage.InsertInCold = true;

            secondPage.Norder = 2;
            firstPage.Formularies.Add(secondPage);
            job.Formulary.Add(firstPage);


            job.DynamicField = dynamicFieldService.FindDynamicFieldByCode(colCfg.DynamicFieldID);

            ThreadTORRELIOJobVO threadVO = new ThreadTORRELIOJobVO();
            // The job's thread carries the folder's ColdID as its id.
            threadVO.id = colCfg.ColdID;

            job.ThreadTORRELIOJob = threadVO;
            // The repeated check under the lock keeps the first job when two workers build one for
            // the same folder at once.
            lock (_lockJobCreator)
            {
                if (!_dicJobsNFe.ContainsKey(originalPath))
                    _dicJobsNFe.Add(originalPath, job);
            }
        }
        /// <summary>
        /// Cria o job para CTe a partir das configurações
        /// </summary>
        /// <param name="originalPath">Path da pasta original</param>
        private void CreateCTeJob(string originalPath)
        {
            // Builds a CTe job from the folder's config: dynamic field, CTe formulary, default
            // printer, one print, and the folder's ColdID.
            var colCfg = new OutputColdImportConfigXmlVO();

            IDynamicFieldService dynamicFieldService = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);
            IFormularyService cteFormularyService = (IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary);

            foreach (OutputColdImportConfigXmlVO item in _coldImportConfig.OutputColdImportConfigXmlList)
            {
                if (item.PathFolder == originalPath)
                {
                    colCfg = item;
                    break;
                }
            }

            TorrelioCteJobVO job = new TorrelioCteJobVO();
            PrinterVO printer = new PrinterVO();
            printer.name = "Default";

            job.DynamicField = dynamicFieldService.FindDynamicFieldByCode(colCfg.DynamicFieldID);
            job.FormularyCTe = cteFormularyService.FindCTeFormularyByCode(colCfg.CteFormularyId);
            job.Printer = printer;
            job.TotalPrint = 1;

            ThreadTORRELIOJobVO threadVO = new ThreadTORRELIOJobVO();
            threadVO.id = colCfg.ColdID;

            job.ThreadTORRELIOJob = threadVO;
            // Locks on the dictionary itself, not on _lockJobCreator; a repeated check again keeps
            // the first job stored.
            lock (_dicJobsCte)
            {
                if (!_dicJobsCte.ContainsKey(originalPath))
                    _dicJobsCte.Add(originalPath, job);
            }
        }
        /// <summary>
        /// Cria o job para MDFe a partir das configurações
        /// </summary>
        /// <param name="originalPath">Path da pasta original</param>
        private void CreateMDFeJob(string originalPath)
        {
            // Builds an MDFe job from the folder's config, adding the MDFe formulary and the two
            // document flags taken from the config entry.
            var colCfg = new OutputColdImportConfigXmlVO();

            IDynamicFieldService dynamicFieldService = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);
            IFormularyService mdfeFormularyService = (IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary);

            foreach (OutputColdImportConfigXmlVO item in _coldImportConfig.OutputColdImportConfigXmlList)
            {
                if (item.PathFolder == originalPath)
                {
                    colCfg = item;
                    break;
                }
            }

            TorrelioMDFeJobVO job = new TorrelioMDFeJobVO();
            PrinterVO printer = new PrinterVO();
            printer.name = "Default";

            job.DynamicField = dynamicFieldService.FindDynamicFieldByCode(colCfg.DynamicFieldID);
            job.PortraitFormularyMDFe = mdfeFormularyService.FindMDFeFormularyByCode(colCfg.MDFeFormularyId);
            job.Printer = printer;
            job.TotalPrint = 1;
            job.PrintOriginaryDoc = colCfg.PrintOriginaryDoc;
            job.ConstrastCNPJCPFSerieNumberDoc = colCfg.ConstrastCNPJCPFSerieNumberDoc;
            ThreadTORRELIOJobVO threadVO = new ThreadTORRELIOJobVO();
            threadVO.id = colCfg.ColdID;

            job.ThreadTORRELIOJob = threadVO;
            lock (_dicJobsMDFe)
            {
                // Only the first job stored for a folder is kept; a job built in a race is
                // discarded.
                if (!_dicJobsMDFe.ContainsKey(originalPath))
                    _dicJobsMDFe.Add(originalPath, job);
            }
        }

        private void MoveToUnprocessedFile(string originalPath, string file)
        {
            // A file that is already gone is ignored, so a second call for the same file does
            // nothing.
            if (!File.Exists(file)) return;

            string pathFile = null;

            try
            {
                var now = DateTime.Now.Date;
                string day = now.Day.ToString("D2");
                string month = now.Month.ToString("D2");
                string year = now.Year.ToString("D4");

                string directory = string.Format(ColdUnprocessedDirectory, originalPath + "\\", year, month, day);
                pathFile = directory + Path.GetFileName(file);

                if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);

                int numberRenamed = 0;
                // The .tmp copy gets its .xml extension back in the unprocessed folder.
                pathFile = Path.ChangeExtension(pathFile, ".xml");

                // The counter goes up while the name is taken, and each attempt builds on the last
                // name: "a.xml" taken gives "a(0).xml", and if that is taken too the next try is
                // "a(0)(1).xml".
                while (File.Exists(pathFile))
                {
                    pathFile = string.Format(ColdUnprocessFileFormat, directory, Path.GetFileNameWithoutExtension(pathFile), numberRenamed, Path.GetExtension(pathFile));
                    numberRenamed++;
                }
                File.Move(file, pathFile);
            }
            catch (Exception ex)
            {
                // A failed move is only logged, and the file stays where it was.
                _log.ErrorFormat("Não foi possível mover o documento: {0} para {1}. Erro apresentado: {2}", file, pathFile, ex.FormatExceptionMsg());
            }
        }

        private void MoveToProcessDirectory(string file, string directory)
        {
            // Files that disappeared since the folder was listed are skipped.
            if (!File.Exists(file)) return;

            string destiny = null;

            try
            {
                destiny = Path.Combine(directory, Path.GetFileName(file));
                // The block directory is created with its first file, so a block that received no
                // files does not exist on disk.
                if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
                // Renaming to .tmp takes the file out of the organizer's *.xml search and marks it
                // for the processor.
                File.Move(file, Path.ChangeExtension(destiny, ".tmp"));
            }
            catch (Exception ex)
            {
                // On failure the file stays in the configured folder as .xml and is picked up
                // again on a later organizer pass.
                _log.ErrorFormat("Não foi possível mover o documento: {0} para {1}. Erro apresentado: {2}", file, destiny, ex.Message);
                _log.Info(ex.StackTrace);
            }
        }

        /// <summary>
        /// Interrompe a thread responsável em executar o serviço.
        /// </summary>
        public void Stop()
        {
            // Only clears the flag; each loop ends at its next check, a processor first finishing
            // its current block. All threads are background threads, so they do not keep the
            // process alive.
            _executing = false;
        }

        /// <summary>
        /// Retorna o diretório de trabalho da próxima instância registrada, em rodízio.
        /// </summary>
        private string GeturrentColdWorkPath()
        {
            // With no registered instances the work path is the empty string. With three
            // instances, successive calls return the paths at indexes 0, 1, 2, then 0 again.
            if (_coldInstances.Count == 0)
                return string.Empty;

            lock (_coldInstances)
            {
                if (_currentWorkPathIdx >= _coldInstances.Count)
                    _currentWorkPathIdx = 0;

                return _coldInstances[_currentWorkPathIdx++].WorkPath;
            }
        }

        #endregion

        #region Classes e Enums

        /// <summary>
        /// One pool work item: FilePath is the .tmp file inside the block, OriginalPath the
        /// configured folder it came from, and Directory the block directory.
        /// </summary>
        public class ColdImportFile
        {
            #region Atributos

            #endregion

            #region Propriedades

            public string FilePath { get; set; }
            public string OriginalPath { get; set; }
            public string Directory { get; set; }

            #endregion

            #region Construtores

            #endregion

            #region Métodos

            #endregion
        }

        /// <summary>
        /// Document types detected by GetDocType; Other is the result when no marker matches.
        /// </summary>
        public enum DocTypeEnum
        {
            ProcNFe,
            ProcCTe,
            ProcCancCTe,
            ProcCancNFe,
            ProcEventoCancNFe,
            ProcEventoCTe,
            Other,
            ProcEventoNFe,
            ProcMDFe,
            ProcEventoMDFe,
            ProcInutNFe,
            ProcInutCTe,
            ProcSimpCTe
        }
        #endregion
    }
}

/*
 * Runs a print intake service. Start returns at once, while a background thread waits for the
 * database and then starts a WayProcessManager and a main loop named TOD. That loop reads the
 * print root folder from the registry and renames leftover .pro files to .env in each printer
 * subfolder. It then polls the root and moves each env or err file into the subfolder named by the
 * printer key in its file name. One ProcessFiles worker thread is kept per subfolder name, and
 * each worker shares the registered-instance map built here. Stop and startup take the same lock,
 * so a stop during startup keeps the way manager and main loop from starting.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.ErpPrint.Process;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Way;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.ErpPrint.Manager
{
    public class ProcessManager
    {
        /// <summary>
        /// HKLM subkey built from the domain's virtual path; Execute reads PrintDirectoryKey from
        /// it to find the root folder that receives print files.
        /// </summary>
        private static readonly string ConnectorKey = string.Concat(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath, "\\Connector");
        private static readonly string PrintDirectoryKey = "PrintERPDirectory";

        /// <summary>
        /// One ProcessFiles worker per printer key; only StartThread, run on the Execute thread,
        /// reads or adds entries, and none are removed.
        /// </summary>
        private IDictionary<string, ProcessFiles> _threads = new Dictionary<string, ProcessFiles>();
        /// <summary>
        /// Registered connector instances by Id, filled in Execute before any worker starts; the
        /// same dictionary object is handed to every ProcessFiles.
        /// </summary>
        private IDictionary<long, ConnectorInstanceVO> _registeredInstances = new Dictionary<long, ConnectorInstanceVO>();

        private Thread _mainThread = null;
        private string _printDirectory;
        /// <summary>
        /// Subfolders of the print root found at startup; stays empty when the root does not exist.
        /// </summary>
        private string[] dirs;

        /// <summary>
        /// Guards _stopped together with creating or stopping the way manager and main thread, so
        /// StartProcess and Stop cannot interleave.
        /// </summary>
        private readonly object _startLock = new object();
        private volatile bool _stopped;

        private WayProcessManager _wayManager;
        IConnectorInstanceService _instancesService;

        /// <summary>
        /// Returns true without waiting: the database check and startup run on a new thread, so a
        /// database outage never blocks the caller.
        /// </summary>
        public bool Start()
        {
            LogFactory.CurrentService = CurrentService.ERPPrintService;
            RegisterProviders.RegisterAllProviders();
            _stopped = false;

            Thread _ = new Thread(StartProcess);
            _.Start();

            return true;
        }

        public void StartProcess()
        {
            var logger = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            // Throws if the subkey or its Version value is missing, and nothing after it in this
            // startup thread runs.
            RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + "\\Connector", false);
            string version = localMachineKey.GetValue("Version").ToString();

            logger.Debug("Versão da Solução e-Forms: " + version);

            logger.Debug("Serviço iniciando...");

            logger.Debug("Verificando disponibilidade do banco de dados...");

            // Retries a connection every 10 seconds until one opens or Stop sets _stopped.
            var _disposeDB = true;
            while (_disposeDB && !_stopped)
            {
                try
                {
                    logger.Debug("Tentando conexão com o banco de dados...");
                    var connection = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(connection);
                    logger.Debug("Banco de dados disponível");
                    _disposeDB = false;
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Banco de dados indisponível - Erro: " + ex.Message);
                    Thread.Sleep(10000);
                }
            }


            lock (_startLock)
            {
                // Stop may have run during the database wait; checking inside the lock ensures
                // nothing is started after a stop.
                if (_stopped)
                    return;

                this._wayManager = new WayProcessManager();
                this._wayManager.Start();

                this._mainThread = new Thread(Execute);
                this._mainThread.Name = "TOD";
                this._mainThread.Start();
            }
        }

        public void Stop()
        {
            lock (_startLock)
            {
                _stopped = true;
                if (this._wayManager != null)
                    this._wayManager.Stop();
                // Aborting is the only way the endless Execute loop ends.
                if (this._mainThread != null)
                    this._mainThread.Abort();
            }
        }

        private void Execute()
        {
            var logger = LogFactory.Instance.GetLogger(LogFactory.ERPPrint);

            IDictionary<string, short> duplicates = new Dictionary<string, short>();

            // An absent PrintERPDirectory value yields an empty path; Directory.Exists then
            // returns false and no subfolders are scanned.
            RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(ConnectorKey, false);
            _printDirectory = localMachineKey.GetValue(PrintDirectoryKey, string.Empty).ToString();
            _instancesService = (IConnectorInstanceService)((AbstractServiceFactory)ServiceFactory.Instance.Factory).GetService(ServiceConst.ConnectorInstance);
            // Both existing and new connector instances are loaded; only those flagged Registered
            // are kept, and a later entry replaces an earlier one with the same Id.
            var workers = _instancesService.FindAllConnectorInstances();
            workers.AddRange(_instancesService.FindAllNewConnectorInstances());

            foreach (var worker in workers)
            {
                if (worker.Registered)
                    _registeredInstances[worker.Id] = worker;
            }
            dirs = new string[0];
            if (Directory.Exists(_printDirectory))
                dirs = Directory.GetDirectories(_printDirectory);

            // Files left as .pro by an interrupted run are renamed back to .env so the worker for
            // that folder picks them up again; any path containing Backup is skipped, which keeps
            // the copy folder written by ProcessFiles out of processing.
            foreach (var dir in dirs)
            {
                if (dir.Contains("Backup"))
                    continue;
                string newFile = null;
                string[] tmpFiles = Directory.GetFiles(dir, "*.pro");
                if (tmpFiles.Length != 0)
                {
                    foreach (string file in tmpFiles)
                    {
                        newFile = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".env");
                        File.Move(file, newFile);
                    }
                }
            }

            // Empty subfolders are removed; each non-empty one gets its worker right away, keyed
            // by the folder's last path segment.
            foreach (var dir in dirs)
            {
                if (dir.Contains("Backup"))
                    continue;
                string[] files = Directory.GetFiles(dir);
                if (files.Length == 0)
                    Directory.Delete(dir);
                else
                    StartThread(Path.GetFileName(dir));
            }



            while (true)
            {
                // Each pass takes the sorted env and err files in the root; when there are none,
                // or the root is unreachable, it waits 5 seconds and polls again.
                string[] files = GetFiles();

                if (files == null || files.Length == 0)
                {
                    Thread.Sleep(5000);
                    continue;
                }

                bool sleep = false;

                foreach (var file in files)
                {
                    string printerKey;
                    // The printer key sits between the first '@' in the full path and the first
                    // '@.'. For ...\lote@PRN1@.env, _init points just after '@', _final is the
                    // length up to '@.', and printerKey becomes PRN1. Names without the pattern go
                    // to the Default folder.
                    if (file.IndexOf("@") > 0 && file.Contains("@."))
                    {
                        int _init = file.IndexOf("@") + 1;
                        int _final = file.IndexOf("@.") - _init;
                        printerKey = file.Substring(_init, _final);
                    }
                    else
                    {
                        printerKey = "Default";
                    }
                    // A key of Backup would move the file into the backup copy folder, so such
                    // files are left in the root.
                    if (printerKey == "Backup")
                        continue;
                    var requestIdentifierFolder = new DirectoryInfo(Path.Combine(_printDirectory, printerKey));
                    if (!requestIdentifierFolder.Exists)
                        requestIdentifierFolder.Create();

                    string fileName = Path.Combine(requestIdentifierFolder.FullName, Path.GetFileName(file));

                    // A same-named file still in the subfolder means the worker has not finished
                    // it. The root file waits; on the third pass that finds it (count 3 > 2) it is
                    // deleted and its count reset. A pass that finds no clash clears the count.
                    if (File.Exists(fileName))
                    {
                        //Se o arquivo continuar em processamento por mais de 2 tentativas, ele é descartado
                        if (duplicates.ContainsKey(fileName))
                            duplicates[fileName]++;
                        else
                            duplicates.Add(fileName, 1);

                        if (duplicates[fileName] > 2)
                        {
                            File.Delete(file);
                            duplicates.Remove(fileName);
                        }

                        // Makes the loop pause one second before rescanning instead of spinning on
                        // files that cannot move yet.
                        sleep = true;
                        logger.DebugFormat("O arquivo {0} já está em processamento", Path.GetFileName(file));
                        continue;
                    }
                    else
                    {
                        if (duplicates.ContainsKey(fileName))
                            duplicates.Remove(fileName);
                    }

                    logger.DebugFormat("Colocando o arquivo {0} para processamento", Path.GetFileName(file));
                    var nfeWrited = new FileInfo(file);
                    // uIO.IsOpen is called on the source before the move; the file then lands in
                    // the printer subfolder, and its worker is started if none exists.
                    uIO.IsOpen(file);
                    nfeWrited.MoveTo(fileName);
                    nfeWrited = null;
                    StartThread(printerKey);
                }
                if (sleep)
                    Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Creates at most one worker per identifier; a key already present is ignored, so more
        /// files moved into an existing folder need no new thread.
        /// </summary>
        private void StartThread(string identifier)
        {
            if (!_threads.ContainsKey(identifier))
            {
                var processFilesPath = new ProcessFiles(identifier, _registeredInstances);
                _threads[identifier] = processFilesPath;
                processFilesPath.Executor = new Thread(processFilesPath.Execute);
                processFilesPath.Executor.Name = "ID:" + identifier;
                processFilesPath.Executor.Start();
            }
        }

        /// <summary>
        /// Logs the unreachable folder, writes an Error event under source ERPPrintProcess, blocks
        /// for 120 seconds and returns an empty list so the caller treats it as no files.
        /// </summary>
        private string[] PathOffline(string path)
        {
            var logger = LogFactory.Instance.GetLogger(LogFactory.ERPPrint);

            string message = string.Format("O diretório de entrada {0} encontra-se indisponível", path);
            logger.DebugFormat("O diretório de entrada {0} encontra-se indisponível", path);

            EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
            Thread.Sleep(120000);
            return new string[0];
        }

        private string[] GetFiles()
        {
            try
            {
                // Extensions are matched case-insensitively on the end of the name without a dot,
                // so any name ending in env or err is taken; sorting gives a stable processing
                // order.
                var files = Directory.GetFiles(_printDirectory, "*.*").Where(file => file.ToLower().EndsWith("env") || file.ToLower().EndsWith("err")).ToArray();
                Array.Sort(files);
                return files;
            }
            catch (Exception)
            {
                return PathOffline(_printDirectory);
            }
        }
    }
}

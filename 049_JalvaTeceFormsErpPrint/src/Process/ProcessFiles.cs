/*
 * Handles print requests for one printer subfolder on its own thread. The constructor builds a
 * remoting proxy for each registered connector instance. It also reports to RemotingManager as
 * offline any instance that already has .err files in the folder. Execute loops forever: it
 * renames each file to .pro, parses its lines into document keys, looks them up through the log
 * document service and collects them in _documentList. PrintEletronicDocument then sends each
 * instance's batch through its proxy. Lines for instances that are offline or fail are written to
 * per-instance .err files, and the .pro file is deleted.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.ErpPrint.Manager;
using JalvaTec.eForms.ErpPrint.Model;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.ErpPrint.Process
{
    public class ProcessFiles
    {
        /// <summary>
        /// Fixed HKLM path, opened with write access in the constructor to read the print root.
        /// </summary>
        private static readonly string ConnectorKey = @"Software\JalvaTec\eForms\Connector";
        private static readonly string PrintDirectoryKey = "PrintERPDirectory";
        /// <summary>
        /// Scratch list refilled by each AddDocumentsToPrint call; only documents copied into
        /// _documentList survive between lines.
        /// </summary>
        private List<LogDocumentProcessVO> _documents = new List<LogDocumentProcessVO>();
        /// <summary>
        /// Same dictionary object as the manager's, so every worker sees the same registered
        /// instances.
        /// </summary>
        private IDictionary<long, ConnectorInstanceVO> _registeredInstances = new Dictionary<long, ConnectorInstanceVO>();
        /// <summary>
        /// One proxy per instance Id, created once in the constructor and reused for every print
        /// request.
        /// </summary>
        private IDictionary<long, IRemoting> _remotingsByInstanceIds = new Dictionary<long, IRemoting>();
        private string _printDirectory;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ERPPrint);
        /// <summary>
        /// Thread running Execute, assigned and started by ProcessManager.StartThread.
        /// </summary>
        public Thread Executor { get; set; }

        public ProcessFiles(string identifier, IDictionary<long, ConnectorInstanceVO> registeredInstances)
        {
            this._registeredInstances = registeredInstances;

            RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(ConnectorKey, true);
            // The worker folder is the print root plus the identifier; an absent root value leaves
            // just the identifier as a relative path.
            _printDirectory = Path.Combine(localMachineKey.GetValue(PrintDirectoryKey, string.Empty).ToString(), identifier);
            service = (ILogDocumentService)((AbstractServiceFactory)ServiceFactory.Instance.Factory).GetService(ServiceConst.LogDocument);

            foreach (var instance in _registeredInstances.Values)
            {
                var remotingAddress = GetRemotingAddress(instance);

                if (!_remotingsByInstanceIds.ContainsKey(instance.Id))
                {
                    IRemoting remoting = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + remotingAddress + "/RemotingImpl");
                    _remotingsByInstanceIds[instance.Id] = remoting;
                }
            }

            try
            {
                if (!Directory.Exists(_printDirectory))
                    Directory.CreateDirectory(_printDirectory);
                else
                {
                    foreach (var remotingConf in _remotingsByInstanceIds)
                    {
                        // An .err file whose name ends in the instance Id (for example x_7.err for
                        // Id 7) means keys were left unsent for that instance, so it is reported
                        // offline with this folder as its path.
                        if (Directory.GetFiles(_printDirectory, "*.err", SearchOption.AllDirectories).Where(file => file.ToLower().EndsWith(remotingConf.Key.ToString() + ".err")).Any())
                        {
                            RecoverFileVO recover = new RecoverFileVO()
                            {
                                ConnectorInstance = _registeredInstances.Where(x => x.Value.Id == remotingConf.Key).FirstOrDefault().Value,
                                ConnectorAddress = GetRemotingAddress(_registeredInstances.Where(x => x.Value.Id == remotingConf.Key).FirstOrDefault().Value),
                                Path = _printDirectory
                            };
                            RemotingManager.Instance.AddOffLineInstance(recover);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Only folder creation and the .err scan are covered; a failure writes an Error
                // event, and the worker is still started by the manager.
                string message = string.Format("O diretório de entrada {0} encontra-se indisponível", _printDirectory);
                EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Processar as notas do path passado
        /// </summary>
        public void Execute()
        {
            // The first pass prefers .pro files, which a stopped run left half done; if there are
            // none, and on every later pass, only .env files are taken.
            var inProcessFile = true;
            while (true)
            {
                string[] tmpFiles;

                if (inProcessFile)
                {
                    tmpFiles = GetInProcessFiles();
                    inProcessFile = false;
                    if (tmpFiles == null || tmpFiles.Length == 0)
                        tmpFiles = GetFiles();
                }
                else
                {
                    tmpFiles = GetFiles();
                }

                // Nothing to do means a 5-second wait; otherwise each file is handled fully, print
                // request included, before the next one.
                if (tmpFiles == null || tmpFiles.Length == 0)
                    Thread.Sleep(5000);
                else
                {
                    foreach (var file in tmpFiles)
                    {
                        ProcessFile(file);
                    }
                }
            }
        }

        /// <summary>
        /// Each file ends in one of three states. It is removed after its documents are sent. It
        /// stays as .env if it could not be read or renamed, so the next pass retries it. Or its
        /// unsent keys are appended to .err files and the file is removed.
        /// </summary>
        private void ProcessFile(string file)
        {
            string newFile = null;
            var remainKeys = new Dictionary<long, List<string>>();
            try
            {
                // The backup copy is taken before the rename, while the file still has its
                // original name.
                SaveCopyFileToRemotePrint(file);
                JalvaTec.Util.uIO.IsOpen(file);
                _log.DebugFormat("Processando o arquivo {0}", file);
                string text;
                using (var reader = new StreamReader(file))
                {
                    text = reader.ReadToEnd();
                }

                // Renaming to .pro marks the file as taken; the text is already in memory, and
                // ProcessManager's startup rename turns a leftover .pro back into .env.
                newFile = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".pro");
                File.Move(file, newFile);

                int countRows = 0;
                using (var reader = new StringReader(text))
                {
                    string line = reader.ReadLine();
                    // Reading stops at the first empty line or at the end of the text, so lines
                    // after a blank one are not read.
                    while (!string.IsNullOrEmpty(line))
                    {
                        try
                        {
                            line = line.Trim();
                            // Line format is key;printerKey;printerServer;userId; missing columns
                            // become empty strings, and userId is cut to 50 characters.
                            var columns = line.Split(new char[] { ';' });
                            string key = columns[0].RemoveDocumentKeyPrefix();
                            string printerKey = columns.Length > 1 ? columns[1] : string.Empty;
                            string printerServer = columns.Length > 2 ? columns[2] : string.Empty;
                            string userId = columns.Length > 3 ? (columns[3].Length > 50 ? columns[3].Substring(0, 50) : columns[3]) : string.Empty;
                            // Only 44-character keys are accepted. The two characters at offset 20
                            // are the document model: 55 gives the NFe prefix and any other number
                            // CTe, so a key with 55 there is looked up as NFe followed by its 44
                            // characters. Non-numeric model characters make Convert.ToInt16 throw,
                            // and the line catch handles it.
                            if (key.Length == 44)
                            {
                                short type = Convert.ToInt16(key.Substring(20, 2));
                                string prefix = type == 55 ? "NFe" : "CTe";
                                this.AddDocumentsToPrint(prefix + key, printerKey, printerServer, userId);
                            }
                            else
                            {
                                string messageError = string.Format("A chave {0} está incorreta para impressão", key);
                                _log.ErrorFormat(messageError, key);
                                EventLog.WriteEntry("ERPPrintProcess", messageError, EventLogEntryType.Warning, 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A bad line is logged and skipped; the remaining lines are still
                            // read.
                            this._log.ErrorFormat("Não foi possível processar a linha {0} do arquivo {1}. Detalhes: {2}", line, file, ex.Message);
                        }

                        line = reader.ReadLine();
                        countRows++;
                    }
                }

                _log.DebugFormat("Finalizado o processamento do arquivo: {0}, com {1} linhas", file, countRows);
            }
            catch (Exception ex)
            {
                // A read, rename or other file failure is logged but does not stop the print step
                // below, which sends whatever documents were already collected.
                _log.ErrorFormat("Erro processando arquivo {0}. Detalhes: {1}", file, ex.FormatExceptionMsg());

            }
            
            //Enviar documentos para impressao
            _log.DebugFormat("Iniciando o pedido de reimpressão de documentos");
            // The original file path is passed as the file name of the print request, not the .pro
            // name.
            remainKeys = this.PrintEletronicDocument(file);
            _log.DebugFormat("Finalizado o pedido de reimpressão.");

            //Salvar o arquivo para ser reprocessado caso tenha keys restantes
            this.SaveFileToReprocess(file, newFile, remainKeys);

            //Delete file
            if (!string.IsNullOrEmpty(newFile))
                File.Delete(newFile);
        }

        /// <summary>
        /// Copies the incoming file to the Backup folder under the print root only when
        /// CopyERPPrinteFileToRemote is true and CopyERPPrintFile is not. Values that
        /// Convert.ToBoolean cannot parse throw; like every other error here they are swallowed, so
        /// printing goes on.
        /// </summary>
        private void SaveCopyFileToRemotePrint(string file)
        {
            try
            {
                RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + "\\Connector", false);
                string copyFile = localMachineKey.GetValue("CopyERPPrinteFileToRemote", "").ToString();
                if (!string.IsNullOrWhiteSpace(copyFile) && Convert.ToBoolean(copyFile))
                {
                    string copy = localMachineKey.GetValue("CopyERPPrintFile", "").ToString();
                    if (!string.IsNullOrWhiteSpace(copy) && Convert.ToBoolean(copy))
                        return;

                    string _printFileDirectory = localMachineKey.GetValue("PrintERPDirectory", "").ToString();
                    _printFileDirectory = Path.Combine(_printFileDirectory, "Backup");
                    if (!Directory.Exists(_printFileDirectory))
                        Directory.CreateDirectory(_printFileDirectory);


                    // The HHmmssfff prefix, e.g. 143005123_ for 14:30:05.123, keeps repeated
                    // copies of one name apart; if File.Copy still meets an existing name it
                    // throws, and that copy is dropped.
                    string filePrincipal = DateTime.Now.ToString("HHmmssfff") + "_" + Path.GetFileName(file);

                    File.Copy(file, Path.Combine(_printFileDirectory, filePrincipal));
                }
            }
            catch { }
        }


        /// <summary>
        /// Writes an Error event for the unreachable folder, blocks this worker for 120 seconds and
        /// returns no files.
        /// </summary>
        private string[] PathOffline(string path)
        {
            string message = string.Format("O diretório de entrada {0} encontra-se indisponível", path);
            EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
            Thread.Sleep(120000);
            return new string[0];
        }

        #region Recover

        /// <summary>
        /// Salvar arquivos para reprocessar caso a comunicação volte
        /// </summary>
        /// <param name="file"></param>
        /// <param name="newFile"></param>
        /// <param name="remainKeys"></param>
        private void SaveFileToReprocess(string file, string newFile, Dictionary<long, List<string>> remainKeys)
        {
            foreach (var remain in remainKeys)
            {
                string filePath = null;
                try
                {
                    if (remainKeys.Count == 0)
                        return;
                    var originalFile = string.IsNullOrEmpty(newFile) ? file : newFile;

                    filePath = Path.Combine(_printDirectory, string.Format("{0}_{1}.err", Path.GetFileNameWithoutExtension(originalFile), remain.Key));

                    using (var writer = new StreamWriter(filePath, true))
                    {
                        remain.Value.ForEach(writer.WriteLine);
                    }

                    // ProcessFile deletes the .pro again afterwards; File.Delete on a file already
                    // gone does not throw.
                    File.Delete(originalFile);
                    EventLog.WriteEntry("ERPPrintProcess", "Arquivo " + filePath + " será reprocessado quando comunicação voltar", EventLogEntryType.Warning, 0);
                    _log.DebugFormat("O arquivo {0} será reprocessado quando a comunicação voltar.", filePath);
                }
                catch (Exception ex)
                {
                    // A failed write for one instance is reported, and the loop goes on with the
                    // next instance.
                    EventLog.WriteEntry("ERPPrintProcess", "Arquivo " + filePath + " erro no processamento", EventLogEntryType.Error, 0);
                    _log.DebugFormat("Erro salvando arquivo {0} para reprocessamento. Detalhes: {1}", filePath, ex.FormatExceptionMsg());
                }
            }
            
        }

        #endregion

        #region Print
        /// <summary>
        /// Log document service fetched in the constructor and used to find documents by their
        /// prefixed key.
        /// </summary>
        ILogDocumentService service;
        private void AddDocumentsToPrint(string key, string printerKey, string printerServer, string userLogin)
        {
            // One key may match several documents; each is checked, and only those linked to both
            // an executor (ThreadId) and a connector instance (InstanceId) are queued.
            _documents.Clear();
            service.FindDocumentByKey(key, _documents);
            if(_documents.Count == 0)
            {
                string message = string.Format("O documento: {0}, não foi encontrado na base de processamento do connector", key);
                _log.DebugFormat(message, key);
                EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Warning, 0);
            }

            foreach (var document in _documents)
            {
                if (document.ThreadId == 0)
                {
                    string message = string.Format("O documento: {0}, não pôde ser impresso pelo Connector, pois o job {1} não está ligado a um executor", document.DocumentKey, document.JobId);
                    _log.DebugFormat(message, document.DocumentKey, document.JobId);
                    EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
                    continue;
                }
                if (document.InstanceId == 0)
                {
                    string message = string.Format("O documento: {0}, não pôde ser impresso pelo Connector, pois o executor {1} não está ligado a uma instância do Connector Service", document.DocumentKey, document.ThreadId);
                    _log.DebugFormat(message, document.DocumentKey, document.ThreadId);
                    EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
                    continue;
                }
                // Printer values from the file line overwrite those on the found document. It then
                // joins _documentList, which collects documents from every line of the file until
                // PrintEletronicDocument drains it.
                document.PrinterKey = printerKey;
                document.EPrintServerAddress = printerServer;
                document.UserLogin = userLogin;
                _documentList.Add(document);
            }
        }

        /// <summary>
        /// Pending documents for the current file; emptied at the start of PrintEletronicDocument.
        /// </summary>
        private List<LogDocumentProcessVO> _documentList = new List<LogDocumentProcessVO>();
        /// <summary>
        /// Reimpressão dos documentos
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private Dictionary<long, List<string>> PrintEletronicDocument(string fileName)
        {           

            // Documents are grouped by InstanceId, so each instance gets one CreatePrintProcess
            // call with its whole batch, passed as objects.
            var errorConnectors = new Dictionary<long, List<string>>();
            var toPrintDictionary = _documentList.GroupBy(d => d.InstanceId).ToDictionary(k => k.Key, d => d.ToList<object>());
            // Cleared right after grouping, so this file's documents are never sent again with the
            // next file, whether or not sending succeeds.
            _documentList.Clear();
            foreach (var instanceDocs in toPrintDictionary)
            {
                try
                {
                    // An instance that RemotingManager reports offline goes to the same catch as a
                    // failed remote call.
                    if (RemotingManager.Instance.IsOnline(_registeredInstances[instanceDocs.Key].Id))
                    {
                        _remotingsByInstanceIds[instanceDocs.Key].CreatePrintProcess(instanceDocs.Value, "Impressão Comandada", null, true, fileName, false);
                    }
                    else throw new Exception();
                }
                catch (Exception)
                {
                    // The instance is registered with RemotingManager as offline with this folder
                    // as its path. Its documents are turned back into key;printerKey;server lines,
                    // with the key passed through RemoveDocumentKeyPrefix and without the user.
                    RecoverFileVO recover = new RecoverFileVO()
                    {
                        ConnectorInstance = _registeredInstances[instanceDocs.Key],
                        ConnectorAddress = GetRemotingAddress(_registeredInstances[instanceDocs.Key]),
                        Path = _printDirectory
                    };
                    RemotingManager.Instance.AddOffLineInstance(recover);

                    List<string> keysNotPrinted = new List<string>();
                    foreach (LogDocumentProcessVO document in instanceDocs.Value)
                    {
                        keysNotPrinted.Add(string.Join(";", document.DocumentKey.RemoveDocumentKeyPrefix(),document.PrinterKey, document.EPrintServerAddress));
                    }

                    errorConnectors.Add(recover.ConnectorInstance.Id, keysNotPrinted);
                }
            }

            // Empty when every batch was sent; SaveFileToReprocess then writes nothing.
            return errorConnectors;
        }
        #endregion


        /// <summary>
        /// Only .env files are taken here; .err files in the folder are not picked up by this
        /// worker.
        /// </summary>
        private string[] GetFiles()
        {
            try
            {
                // A missing folder yields no files without the offline wait; any other error
                // triggers PathOffline's 120-second pause.
                if (!Directory.Exists(_printDirectory))
                    return new string[0];

                var files = Directory.GetFiles(_printDirectory, "*.env");
                Array.Sort(files);
                return files;
            }
            catch (Exception ex)
            {
                return PathOffline(_printDirectory);
            }
        }

        /// <summary>
        /// Same as GetFiles but for .pro files, used only on the first pass of Execute.
        /// </summary>
        private string[] GetInProcessFiles()
        {
            try
            {
                if (!Directory.Exists(_printDirectory))
                    return new string[0];

                var files = Directory.GetFiles(_printDirectory, "*.pro");
                Array.Sort(files);
                return files;
            }
            catch (Exception ex)
            {
                return PathOffline(_printDirectory);
            }
        }

        /// <summary>
        /// Montar o endereço de conexão com o Remoting
        /// </summary>
        /// <param name="instance">Instância que esta em execução</param>
        /// <returns>servidor:porta</returns>
        private string GetRemotingAddress(ConnectorInstanceVO instance)
        {
            // Builds host:port from the address registered for the instance's ControlId and its
            // RemotingPort; e.g. host srv01 and port 9000 give srv01:9000.
            string address = RegConfig.Instance.GetConnectorAddress(instance.ControlId);
            return string.Format("{0}:{1}", address, instance.RemotingPort);
        }
    }
}

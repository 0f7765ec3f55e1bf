/*
 * Base class for a loop that retries DF-e event XML files left under the work folder's
 * DFe/UnprocessedEvents tree. Start obtains the logger and starts a dedicated thread running the
 * subclass's StartProcess, which decides when to call Process and which CNPJ folders it covers.
 * Process visits each CNPJ subfolder, loads each top-level file as XML, tells NFe, CTe or CTe-OS
 * and MDFe events apart, rebuilds the matching entry processor from the entry job whose code is in
 * the file name and hands the event to it. Files that are handled, or that reach _daysToLive days
 * of age, are deleted; files that throw are moved to an Errors subfolder; empty subfolders and
 * CNPJ folders are removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using System.Xml.Linq;

using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public abstract class DFeUnprocessEventManager
    {
        /// <summary>
        /// _jobService looks up the entry job by the code taken from each file name.
        /// </summary>
        protected ILogDocumentService _logService;
        protected ITorrelioJobService _jobService;
        protected string _folderPath;
        protected DateTime _lastExecution;
        public DFeUnprocessEventManager()
        {
            _logService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
            _jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            // Root folder fixed at construction; its subfolders are expected to be named after a
            // CNPJ.
            _folderPath = Path.Combine(RegConfig.Instance.PathWorkFolder, "DFe", "UnprocessedEvents");
            // MinValue lets the first interval check in a subclass pass at once.
            _lastExecution = DateTime.MinValue;
        }

        /// <summary>
        /// Minutes between runs, compared by subclasses with the time since _lastExecution.
        /// </summary>
        protected int _loopIntervalMinutes = 60;
        /// <summary>
        /// Days since a file's creation after which it is deleted even when not processed.
        /// </summary>
        protected int _daysToLive = 10;

        /// <summary>
        /// Assigned in Start; Process logs through it, so Start must run first.
        /// </summary>
        protected log4net.ILog _log = null;

        /// <summary>
        /// Each call starts another thread running StartProcess.
        /// </summary>
        public void Start()
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.DFeUnprocessedEventsManager);
            _log.Debug("Iniciando Gerenciador de Limpeza dos eventos não processados de DF-e...");
            Thread thread = new Thread(this.StartProcess);
            thread.Name = "TLE_DFE";
            thread.Priority = ThreadPriority.Normal;
            thread.Start();
        }

        public abstract void StartProcess();

        protected void Process(List<string> cnpjs, bool isEntryService)
        {
            // Returning here leaves _lastExecution unchanged, so the subclass repeats the check
            // every 2 seconds until the folder exists.
            if (!Directory.Exists(_folderPath)) return;

            var allSubFolders = Directory.GetDirectories(_folderPath);

            IEnumerable<string> cnpjFolders;

            if (isEntryService)
            {
                // The entry service takes every subfolder, whatever its name.
                cnpjFolders = allSubFolders;
            }
            else
            {
                if (cnpjs != null && cnpjs.Count > 0)
                {
                    var cnpjSet = new HashSet<string>(cnpjs);
                    // Folder names are compared exactly with the CNPJ strings, using the default
                    // case-sensitive string comparer.
                    cnpjFolders = allSubFolders.Where(f =>
                    {
                        var folderName = Path.GetFileName(f);
                        return !string.IsNullOrWhiteSpace(folderName) && cnpjSet.Contains(folderName);
                    });
                }
                else
                {
                    cnpjFolders = Enumerable.Empty<string>();
                }
            }
            // One counter is shared by the retry loops below and reset before each of them.
            int retryCount = 0;
            foreach (string cnpjFolder in cnpjFolders)
            {
                _log.Debug("Iniciando processamento na pasta: " + cnpjFolder);
                // TopDirectoryOnly means files in subfolders such as Errors are not processed
                // again.
                foreach (string filePath in Directory.EnumerateFiles(cnpjFolder, "*.*", SearchOption.TopDirectoryOnly))
                {
                    // When uIO.IsOpen throws for a file, that file is skipped in this run and
                    // tried again in a later one.
                    try { uIO.IsOpen(filePath, null); } catch { continue; }
                    var arquivoNome = Path.GetFileName(filePath);
                    _log.Debug("Processando arquivo: " + arquivoNome);
                    var creationTime = File.GetCreationTime(filePath);
                    // Age in days from creation, for example a file created 10.5 days ago gives
                    // 10.5, which reaches the default limit of 10.
                    double announcementDays = (DateTime.Now - File.GetCreationTime(filePath)).TotalDays;
                    bool isProcessed = false;
                    try
                    {
                        // FileShare.None holds the file exclusively while it is handled; if
                        // another handle is open, Open throws and the file goes to the Errors
                        // folder.
                        using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            XDocument fileXDocument = XDocument.Load(fs);
                            var eventoMDFe = fileXDocument.FindElement("eventoMDFe");
                            var eventoCTe = fileXDocument.FindElement("eventoCTe");
                            // NFe is recognized by the evento/infEvento/chNFe path and checked
                            // before CTe and MDFe.
                            var elementChNFe = fileXDocument.FindElement("evento")?.FindChild("infEvento")?.FindChild("chNFe");
                            bool isNfe = elementChNFe != null;
                            // The file name without extension is split on underscores, and its
                            // fourth part is parsed as the job code: a name like a_b_c_42 gives
                            // code 42, while fewer than four parts or a non-numeric part throws
                            // and sends the file to Errors.
                            var fileNameFormat = Path.GetFileNameWithoutExtension(filePath).Split('_');
                            string documentKey = null;
                            int code = Convert.ToInt32(fileNameFormat[3]);

                            if (isNfe)
                            {
                                // The key is read from the first infEvento element found in the
                                // document.
                                documentKey = fileXDocument.FindElement("infEvento").FindChild("chNFe").ValueOrDefault().RemoveDocumentKeyPrefix();
                                var tpAmb = fileXDocument.FindElement("infEvento").FindChild("tpAmb").ValueOrDefault();
                                LogDocumentVO documentLogVO = _logService.FindLogDocumentByKey(code, documentKey);
                                var entryNFeDFeConsultProcessor = new EntryNFeDFeConsultProcessor();
                                entryNFeDFeConsultProcessor.ProcessorData.DocumentKey = documentKey;
                                // LogDocID falls back to 0 when no log document matches the code
                                // and key.
                                entryNFeDFeConsultProcessor.ProcessorData.LogDocID = documentLogVO?.DocumentId ?? 0;
                                entryNFeDFeConsultProcessor.EntryJob = (TorrelioEntryNFeJobVO)_jobService.FindTorrelioEntryJobByCode(code);
                                // The event connection is the one whose ambientType text equals
                                // the tpAmb value of the event; Find gives null when none matches.
                                entryNFeDFeConsultProcessor.NfeConnection = entryNFeDFeConsultProcessor.EntryJob.EventConnections.Find(conn => conn.ambientType.ToString() == tpAmb);
                                isProcessed = entryNFeDFeConsultProcessor.HandleProcEventoNFe(fileXDocument, fileXDocument.ToString(), null);
                            }
                            else if (eventoCTe != null)
                            {
                                documentKey = fileXDocument.FindElement("infEvento").FindChild("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();
                                LogDocumentVO documentLogVO = _logService.FindLogDocumentByKey(code, documentKey);
                                // Model "67" routes to the CTe-OS processor; any other model goes
                                // to the CTe processor.
                                if (HelperXml.GetMod(fileXDocument.ToString()) == "67")
                                {
                                    var entryCTeOSDFeConsultProcessor = new EntryCTeOSDFeConsultProcessor();
                                    entryCTeOSDFeConsultProcessor.ProcessorData.DocumentKey = documentKey;
                                    entryCTeOSDFeConsultProcessor.ProcessorData.LogDocID = documentLogVO?.DocumentId ?? 0;
                                    entryCTeOSDFeConsultProcessor.EntryCTeOSJob = (TorrelioEntryCTeOSJobVO)_jobService.FindTorrelioEntryJobByCode(code);
                                    entryCTeOSDFeConsultProcessor.CteConnection = entryCTeOSDFeConsultProcessor.EntryCTeOSJob.CTeDfeConnection;
                                    isProcessed = entryCTeOSDFeConsultProcessor.HandleProcEventoCTeOS(fileXDocument, null);
                                }
                                else
                                {
                                    var entryCTeDFeConsultProcessor = new EntryCTeDFeConsultProcessor();
                                    entryCTeDFeConsultProcessor.ProcessorData.DocumentKey = documentKey;
                                    entryCTeDFeConsultProcessor.ProcessorData.LogDocID = documentLogVO?.DocumentId ?? 0;
                                    entryCTeDFeConsultProcessor.EntryCTeJob = (TorrelioEntryCTeJobVO)_jobService.FindTorrelioEntryJobByCode(code);
                                    entryCTeDFeConsultProcessor.CteConnection = entryCTeDFeConsultProcessor.EntryCTeJob.CTeDfeConnection;
                                    isProcessed = entryCTeDFeConsultProcessor.HandleProcEventoCTe(fileXDocument, null);
                                }
                            }
                            else if (eventoMDFe != null)
                            {
                                // For MDFe the key is read under the eventoMDFe element found
                                // above.
                                documentKey = eventoMDFe.FindChild("infEvento").FindChild("chMDFe").ValueOrDefault().RemoveDocumentKeyPrefix();
                                LogDocumentVO documentLogVO = _logService.FindLogDocumentByKey(code, documentKey);
                                var entryMDFeDFeConsultProcessor = new EntryMDFeDFeConsultProcessor();
                                entryMDFeDFeConsultProcessor.ProcessorData.DocumentKey = documentKey;
                                entryMDFeDFeConsultProcessor.ProcessorData.LogDocID = documentLogVO?.DocumentId ?? 0;
                                entryMDFeDFeConsultProcessor.EntryMDFeJob = _jobService.FindTorrelioEntryMDFeJobByCode(code);
                                entryMDFeDFeConsultProcessor.MdfeConnection = entryMDFeDFeConsultProcessor.EntryMDFeJob.MDFeDfeConnection;
                                isProcessed = entryMDFeDFeConsultProcessor.HandleProcEventoMDFe(fileXDocument, null);
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat("Erro inesperado ao processar o arquivo {0}. Detalhes: {1}", arquivoNome, e.Message);
                        // The using block has already closed the stream, so the file can be moved.
                        MoveFileToErrorFolder(filePath, cnpjFolder);
                        continue;
                    }

                    // A file that matched none of the three kinds, or whose handler returned
                    // false, stays in place until it reaches _daysToLive days.
                    if (isProcessed || announcementDays >= _daysToLive)
                    {
                        if (isProcessed)
                        {
                            _log.DebugFormat("Arquivo {0} processado com sucesso", arquivoNome);
                        }
                        else
                        {
                            _log.DebugFormat("Arquivo {0} deletado por tempo limite atingido", arquivoNome);
                        }
                        retryCount = 0;
                        // Up to 5 delete attempts, 2 seconds apart; if all fail, the file stays
                        // and is handled again in the next run.
                        while (retryCount < 5)
                        {
                            try
                            {
                                File.Delete(filePath);
                                break;
                            }
                            catch (Exception)
                            {
                                Thread.Sleep(2000);
                                retryCount++;
                                continue;
                            }
                        }
                    }
                }
                // Verifica cada subpasta individualmente
                foreach (var cnpjSubPath in Directory.GetDirectories(cnpjFolder))
                {
                    bool hasContent = Directory.EnumerateFileSystemEntries(cnpjSubPath).Any();
                    if (!hasContent)
                    {
                        retryCount = 0;
                        while (retryCount < 5)
                        {
                            try
                            {
                                Directory.Delete(cnpjSubPath, false);
                                break;
                            }
                            catch
                            {
                                Thread.Sleep(2000);
                                retryCount++;
                            }
                        }
                    }
                }
                // Verifica se a pasta principal (cnpjFolder) está vazia
                if (!Directory.EnumerateFileSystemEntries(cnpjFolder).Any())
                {
                    retryCount = 0;
                    while (retryCount < 5)
                    {
                        try
                        {
                            Directory.Delete(cnpjFolder, false);
                            break;
                        }
                        catch
                        {
                            Thread.Sleep(2000);
                            retryCount++;
                        }
                    }
                }
            }

            // Set only when the loop over folders ends without an escaping exception; it gates the
            // subclass's next run.
            _lastExecution = DateTime.Now;
        }

        /// <summary>
        /// Moves a file that failed into the Errors subfolder of its CNPJ folder, replacing a file
        /// of the same name there. Up to 5 attempts are made 2 seconds apart; if all fail, the file
        /// stays where it was and is tried again in the next run.
        /// </summary>
        private void MoveFileToErrorFolder(string filePath, string cnpjFolder)
        {
            int retryCount = 0;
            string errorFolder = Path.Combine(cnpjFolder, "Errors");

            while (retryCount < 5)
            {
                try
                {
                    if (!Directory.Exists(errorFolder))
                        Directory.CreateDirectory(errorFolder);

                    var destPath = Path.Combine(errorFolder, Path.GetFileName(filePath));

                    if (File.Exists(destPath))
                        File.Delete(destPath);

                    File.Move(filePath, destPath);
                    _log.DebugFormat("Arquivo {0} movido para a pasta de erros: {1}", Path.GetFileName(filePath), errorFolder);
                    break;
                }
                catch (Exception e)
                {
                    _log.WarnFormat($"Tentativa {retryCount + 1} de mover arquivo {Path.GetFileName(filePath)} para pasta de erros falhou. Detalhes: {e.Message}");
                    Thread.Sleep(2000);
                    retryCount++;
                }
            }
        }
    }
}

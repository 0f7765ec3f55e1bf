/*
 * Runs a background loop that watches the ERP confirmation folders of the entry jobs, reads each
 * .txt file line by line and applies each valid confirmation to its logged document. Start
 * launches Process on its own thread; Process rebuilds the folder-to-job map through LoadPathList
 * whenever the entry cache time moves forward, then hands every file found to ProcessFile.
 * ProcessFile parses each line with LineIsValid into a CofirmItemVO, finds the logged document by
 * job and key, checks its statuses and passes eligible items to ProcessConfirm. ProcessConfirm
 * writes statuses and actions and, for a confirmation, queues a new process; a file is deleted
 * once it is read without an exception.
 */
using log4net;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using TORRELIOMessages = JalvaTec.eFormsMessages.Messages;
using TORRELIOStatus = JalvaTec.eFormsMessages.StatusMessages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Each instance is tied to one EntryExecutorJob, whose executor supplies the job list, the
    /// thread priority, the thread name suffix and the alive flag that ends the loop.
    /// </summary>
    public class EntryERPConfirmationManager
    {
        private Thread _erpConfirmThread;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        private IProcessService _processService;
        private ILogDocumentService _logDocumentService;
        private EntryExecutorJob _entryExecutorJob;
        /// <summary>
        /// Maps each confirmation directory to the id of the job that owns it; it stays null until
        /// LoadPathList first runs.
        /// </summary>
        IDictionary<string, long> _pathList;
        /// <summary>
        /// Cache time the map was built from; starting at DateTime.MinValue makes the first pass
        /// with any later cache time build the map.
        /// </summary>
        private DateTime _lastCacheUpdate = DateTime.MinValue;

        /// <summary>
        /// Services come from the shared ServiceFactory; no thread runs until Start is called.
        /// </summary>
        public EntryERPConfirmationManager(EntryExecutorJob entryExecutorJob)
        {
            _entryExecutorJob = entryExecutorJob;
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        }

        public void Start()
        {
            _erpConfirmThread = new Thread(Process);
            // A background thread lets the process exit without waiting for this loop to finish.
            _erpConfirmThread.IsBackground = true;

            //Define a mesma prioridade de execução do job
            _erpConfirmThread.Priority = _entryExecutorJob.MainThread.Priority;
            // Name is TC_E followed by the executor id, so executor id 7 gives the name TC_E7.
            _erpConfirmThread.Name = "TC_E" + ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).id;
            _erpConfirmThread.Start();
        }

        /// <summary>
        /// Rebuilds the map from scratch from the executor's NFe and CTe entry jobs, skipping any
        /// job whose confirmation directory is null or empty.
        /// </summary>
        private void LoadPathList()
        {
            // Carrega lista da pasta de confirmações separadas por Job ID
            _pathList = new Dictionary<string, long>();

            foreach (TorrelioEntryNFeJobVO job in ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs.Where(x => x is TorrelioEntryNFeJobVO))
            {
                // The indexer overwrites, so when jobs share a directory the last one assigned
                // wins, which lets a CTe job replace an NFe job on the same folder.
                if (!string.IsNullOrEmpty(job.XMLConfig.ConfirmationERPDirectory)) _pathList[job.XMLConfig.ConfirmationERPDirectory] = job.id;
            }

            foreach (TorrelioEntryCTeJobVO job in ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs.Where(x => x is TorrelioEntryCTeJobVO))
            {
                if (!string.IsNullOrEmpty(job.XMLConfig.ConfirmationERPDirectory)) _pathList[job.XMLConfig.ConfirmationERPDirectory] = job.id;
            }

            _lastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
        }

        public void Process()
        {

            // Every branch of the loop sleeps, so it never spins; the loop exits when the executor
            // reports it is no longer alive.
            while (_entryExecutorJob.ExecutorIsAlive)
            {

                // While the database is offline no folder is read and files stay in place; the
                // check repeats every 10 seconds.
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else
                {
                    // A newer cache time means job settings may have changed, so the folder map is
                    // rebuilt before listing files.
                    if (_lastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime)
                    {
                        LoadPathList();
                        _lastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                    }

                    // With no folders configured the loop waits 30 seconds, plus the 2-second
                    // pause below, before checking the cache again.
                    if (_pathList.Count == 0)
                    {
                        Thread.Sleep(30000);
                    }

                    foreach (string path in _pathList.Keys)
                    {
                        List<string> fileList;
                        try
                        {
                            // Only *.txt files directly in the folder are taken; a folder that
                            // can't be listed is logged and skipped for this pass only.
                            fileList = new List<string>(System.IO.Directory.GetFiles(path, "*.txt"));
                        }
                        catch (Exception ex)
                        {
                            _log.ErrorFormat("Erro listando a pasta {0} Detalhes: {1}", path, HelperXml.FormatExceptionMsg(ex));
                            continue;
                        }
                        if (fileList.Count > 0) _log.DebugFormat("{0} arquivo(s) encontrado(s)", fileList.Count);
                        foreach (string filePath in fileList) ProcessFile(filePath);
                    }

                    // Pause between full passes over all folders.
                    Thread.Sleep(2000);
                }
            }
        }

        /// <summary>
        /// Reads until end of file or the first empty line, since string.IsNullOrEmpty ends the
        /// loop, so any lines after a blank line are not read before the file is deleted. If
        /// anything throws, the file stays in place and is listed again on the next pass.
        /// </summary>
        private void ProcessFile(string filePath)
        {
            try
            {
                _log.DebugFormat("Iniciando o processamento do arquivo {0}", filePath);
                StreamReader sr = new StreamReader(filePath);
                string line = "";
                int lineCount = 0;
                CofirmItemVO confirm = new CofirmItemVO();

                while (!string.IsNullOrEmpty(line = sr.ReadLine()))
                {
                    lineCount++;
                    // A fresh item per line keeps values parsed from the previous line out of this
                    // one.
                    confirm = new CofirmItemVO();
                    if (LineIsValid(line, confirm))
                    {
                        // The job is found by the folder the file was listed from, which is a key
                        // of _pathList.
                        confirm.JobID = _pathList[Path.GetDirectoryName(filePath)];

                        confirm.LogDocID = _logDocumentService.FindLogDocumentIDByKey(confirm.JobID, confirm.AcessKey);
                        confirm.FileName = Path.GetFileName(filePath);

                        // A lookup result below 1 means no logged document matches this job and
                        // key.
                        if (confirm.LogDocID < 1) // Documento não encontrado
                        {
                            _log.DebugFormat("Documento {0} não encontrado na base para o jobId {1}", confirm.AcessKey, confirm.JobID);
                        }
                        else if ((_logDocumentService.HasStatus(confirm.LogDocID, LogDocumentStatusEnum.EntryWaitingConfirmation) &&
                            !_logDocumentService.HasStatus(confirm.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK)) ||
                                (_logDocumentService.HasStatus(confirm.LogDocID, LogDocumentStatusEnum.EntryRejectedConfirmation) && !_logDocumentService.HasStatus(confirm.LogDocID, LogDocumentStatusEnum.EntryConfirmated)))
                        {
                            // Reached when the document waits for confirmation and has no
                            // ConfirmationOK status yet, or was rejected and has no Confirmated
                            // status yet; every other status combination is logged as an error.
                            ProcessConfirm(confirm);
                        }
                        else
                        {
                            _log.ErrorFormat("Não há confirmação prevista para o documento {0} no jobId {1}", confirm.AcessKey, confirm.JobID);
                        }
                    }
                    else
                    {
                        _log.ErrorFormat("A {0}ª linha do arquivo {1} está em formato inválido e será descartada. Conteúdo da linha: {2}", lineCount, filePath, line);
                    }
                }

                sr.Dispose();
                sr.Close();

                // Deletion happens after all lines are read, including invalid or unmatched ones,
                // which are only logged.
                File.Delete(filePath);

                _log.DebugFormat("Finalizando o processamento do arquivo {0}", filePath);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro processando arquivo {0} Detalhes: {1}", filePath, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Records EntryConfirmationOK on the original send process every time, then branches on
        /// the confirmation digit: 0 marks the document as waiting for cancellation, 1 records a
        /// confirm action and queues a follow-up process.
        /// </summary>
        private void ProcessConfirm(CofirmItemVO confirm)
        {
            // Cria um novo processo NotProcessed para execução do fluxo após confirmação
            ILogService _logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            // Characters 21-22 of the key pick the original processor: "55" uses
            // PrepareDocumentToSend, "57" or "67" CTE_PrepareDocumentToSend, any other value
            // NFCe_PrepareDocumentToSend.
            bool isNfe = confirm.AcessKey.Substring(20, 2) == "55";
            bool isCte = confirm.AcessKey.Substring(20, 2) == "57" || confirm.AcessKey.Substring(20, 2) == "67";

            // Key characters 21 and 22 equal to "57" or "67" fetch the CTeSend process; "55" and
            // every other value fetch NFeSend. For example, a key with "57" there looks up
            // ProcessorEnum.CTeSend for this logged document. LineIsValid guarantees 44
            // characters, so Substring(20, 2) stays in range.
            long origProcessID = _processService.GetProcess(confirm.LogDocID, isNfe ? ProcessorEnum.NFeSend : isCte ? ProcessorEnum.CTeSend : ProcessorEnum.NFeSend);
            // The original process supplies the document that is copied into the new process.
            NewProcessVO processVO = _processService.GetProcess(origProcessID);

            MessagesManager.InsertLogMessageAndStatus(origProcessID, confirm.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, TORRELIOMessages.ERP_INTEGRATION_CONFIRMATION_OK, TORRELIOStatus.Sucesso);

            if (confirm.Confirmated == 0)
            {
                MessagesManager.InsertLogMessageAndStatus(origProcessID, confirm.LogDocID, LogDocumentStatusEnum.EntryWaitingCancellation, TORRELIOMessages.ERP_INTEGRATION_CONFIRMATION_CANCELED, TORRELIOStatus.Sucesso);
                _logService.AddAction(confirm.LogDocID, VO.Log.ActionEnum.WaitingCancelling, "Integração", null);
            }
            else
            {
                _logService.AddAction(confirm.LogDocID, VO.Log.ActionEnum.Confirm, "Integração", null);

                // A third field of 1 adds EntryIgnoredSefaz before the new process is queued; with
                // 0 or no third field nothing is added.
                if (confirm.IgnoreSEFAZ == 1)
                    MessagesManager.InsertLogMessageAndStatus(origProcessID, confirm.LogDocID, LogDocumentStatusEnum.EntryIgnoredSefaz, TORRELIOMessages.ERP_INTEGRATION_IGNORE_SEFAZ, TORRELIOStatus.Sucesso);

                // The new process starts as NotProcessed with the EntryAuthConfirm processor and
                // carries the confirmation file name, job and logged document.
                NewProcessVO process = new NewProcessVO();
                process.InputFileName = confirm.FileName;
                process.Document = processVO.Document;
                process.JobID = (int)confirm.JobID;
                process.LogDocId = confirm.LogDocID;
                process.ProcessorType = ProcessorEnum.EntryAuthConfirm;
                process.Status = NewProcessStatus.NotProcessed;

                ITorrelioJobService jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
                TorrelioJobVO jobVO = jobService.FindTorrelioJobByCode((int)confirm.JobID);

                _processService.AddProcess(process);

                // Written after AddProcess so the message follows the creation of the process.
                MessagesManager.InsertLogMessage(origProcessID, confirm.LogDocID, TORRELIOMessages.ERP_INTEGRATION_CONFIRMATION_PROCESS_EXECUTION_CREATED, TORRELIOStatus.Sucesso, null);
            }
        }

        /// <summary>
        /// Fills confirm as it validates, so a rejected line may still leave AcessKey set;
        /// ProcessFile uses the item only when true is returned. For example, 44 digits followed by
        /// ";1" is valid with IgnoreSEFAZ left at 0, while ";1;1" also sets IgnoreSEFAZ to 1, and
        /// ";2" or ";1;0;0" is rejected.
        /// </summary>
        private bool LineIsValid(string line, CofirmItemVO confirm)
        {
            // Estrutura: 44 dígitos da chave; 1 dígito confirmação (0 Cancelado, 1 Confirmado); (opcional) 1 dígito que ignora inválido na Sefaz (1 sim, 0 não - default 0).
            // Qualquer coisa diferente disso é inválido

            string[] fields = line.Split(';');

            if (fields.Length < 2 || fields.Length > 3)
                return false; // Quantidade de campos inválida

            // Chave NFe
            if (fields[0].Length != 44 || !IsNumber(fields[0].Substring(0, 18)) || !IsNumber(fields[0].Substring(18, 18)) || !IsNumber(fields[0].Substring(36, 8)))
                return false;

            // The key was checked in chunks of 18, 18 and 8 characters because 44 digits overflow
            // a long, while any 18-digit run fits.
            confirm.AcessKey = fields[0];

            // Confirmado
            if (fields[1].Length != 1 || !IsNumber(fields[1]) || Int32.Parse(fields[1]) > 1)
                return false;

            // The checks above leave only "0" or "1" here, so the parse can't fail.
            confirm.Confirmated = Int32.Parse(fields[1]);

            if (fields.Length == 3) // Tem o campo de Confirmar Ignorando Sefaz 
            {
                if (fields[2].Length != 1 || !IsNumber(fields[2]) || Int32.Parse(fields[2]) > 1)
                    return false;

                // Same range as the confirmation field: only 0 or 1 gets here.
                confirm.IgnoreSEFAZ = Int32.Parse(fields[2]);
            }

            return true; // Demais casos estão ok
        }

        /// <summary>
        /// Accepts a value only if long.TryParse can parse it; the parsed number itself is thrown
        /// away.
        /// </summary>
        private bool IsNumber(string value)
        {
            long outNumber;
            return long.TryParse(value, out outNumber);
        }
    }

    /// <summary>
    /// Holds one parsed confirmation line; IgnoreSEFAZ stays 0 when the line has only two fields,
    /// and JobID and LogDocID stay -1 until ProcessFile resolves them.
    /// </summary>
    internal class CofirmItemVO
    {
        public string AcessKey;
        public int Confirmated = 0;
        public int IgnoreSEFAZ = 0;
        public long JobID = -1;
        public long LogDocID = -1;
        public string FileName = String.Empty;
    }
}

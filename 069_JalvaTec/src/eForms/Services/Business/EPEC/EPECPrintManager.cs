/*
 * Watches documents sent under EPEC contingency and, once their EPEC is authorized, creates the
 * Forms print processes for them. Other code registers a document's processor with
 * AddPrintProcessor. A worker thread named GEPEC checks each registered document's log statuses
 * roughly every 30 seconds. Documents that reached EPEC authorized, rejected or aborted are
 * dropped from the watch list, and their original process is marked Processed. The private
 * constructor starts that thread, so the first read of Instance starts it. The shared _lockObject
 * guards both the singleton creation and the dictionary of watched documents.
 */
using log4net;
using log4net.Repository.Hierarchy;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;

namespace JalvaTec.eForms.Services.Business.EPEC
{
    /// <summary>
    /// Classe responsável por verificar os processadores EPEC que ia receber a impressão após a autorização de uso
    /// </summary>
    public class EPECPrintManager
    {
        /// <summary>
        /// One lock for both the singleton and _printProcessors. The constructor runs while
        /// Instance holds it, so the worker's first lock waits until Instance has returned.
        /// </summary>
        private static object _lockObject = new object();

        private static EPECPrintManager _instance;
        /// <summary>
        /// Instância Singleton
        /// </summary>
        public static EPECPrintManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new EPECPrintManager());
                }
            }
        }

        /// <summary>
        /// Created without IsBackground, so this foreground thread runs until
        /// Manager.InstanceIsAlive turns false.
        /// </summary>
        private System.Threading.Thread _manager;
        private ILog _log;
        private IProcessService _processService;
        /// <summary>
        /// Watched processors keyed by DocumentKey; an entry stays until the worker sees one of the
        /// three terminal statuses.
        /// </summary>
        private IDictionary<string, ProcessorVO> _printProcessors = new Dictionary<string, ProcessorVO>();

        private EPECPrintManager() 
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.EPECPrintManager);
            _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            _log.Info("Gerenciador de impressões EPEC inicializado");

            // The worker starts as soon as the singleton is built; no separate Start call exists.
            _manager = new System.Threading.Thread(Process);
            _manager.Name = "GEPEC";
            _manager.Start();
        }

        /// <summary>
        /// Adiciona um documento para o monitoramento de impressões EPEC
        /// </summary>
        public void AddPrintProcessor(ProcessorVO processor)
        {
            lock (_lockObject)
            {
                // A processor for a key already being watched is not stored; its own process is
                // set to Error and the first one keeps its place.
                if (!_printProcessors.ContainsKey(processor.DocumentKey))
                {
                    _log.DebugFormat("Adicionando documento {0} ao gerenciador de impressão EPEC", processor.DocumentKey);
                    _printProcessors[processor.DocumentKey] = processor;
                }
                else
                {
                    _processService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
            }
        }

        /// <summary>
        /// Verifica se um documento está sendo monitorado pelo gerenciador de impressões EPEC
        /// </summary>
        public bool HasPrintProcessor(string documentKey)
        {
            lock (_lockObject)
            {
                // True only while the document is still pending; the worker removes entries once
                // they are settled.
                return _printProcessors.ContainsKey(documentKey);
            }
        }

        /// <summary>
        /// Processo principal do gerenciador
        /// </summary>
        private void Process()
        {
            // The alive flag is checked once per iteration, so shutdown can lag by up to one sleep
            // (10 or 30 seconds).
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    // While the database is reported offline, the loop only waits 10 seconds and
                    // checks again.
                    Thread.Sleep(10000);
                }
                else
                {
                    // Declared outside the try so both catch blocks can still settle the keys
                    // finished before a failure.
                    List<string> processedProcessors = new List<string>();

                    try
                    {
                        List<string> toProcess = null;
                        lock (_lockObject)
                        {
                            // A copy of the keys lets AddPrintProcessor keep adding entries while
                            // the pass makes database calls without holding the lock.
                            toProcess = new List<string>(_printProcessors.Keys);
                        }

                        // With nothing to watch, the loop sleeps 30 seconds and starts over.
                        if (toProcess.Count == 0)
                        {
                            Thread.Sleep(30000);
                            continue;
                        }

                        foreach (string key in toProcess)
                        {
                            ProcessorVO processor;
                            // Only this thread removes entries, so every key in the snapshot is
                            // still present here.
                            lock (_lockObject) processor = _printProcessors[key];

                            // Busca o processo de EPEC para saber se foi rejeitado
                            long epecProcessId = -1;

                            // A key starting with "NFe" uses the NF-e EPEC event; any other key is
                            // treated as CT-e. The id found is used only by the rejection check
                            // below.
                            if (key.StartsWith("NFe"))
                                epecProcessId = processor.ProcessService.GetProcess(processor.LogDocID, ProcessorEnum.NFeEPECEvent);
                            else
                                epecProcessId = processor.ProcessService.GetProcess(processor.LogDocID, ProcessorEnum.CTeEPECEvent);

                            // Verifica se o documento foi AUTORIZADO EM FS-DA
                            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                            {
                                // Verifica se o documento já foi autorizado antes, caso seja verdadeiro, a nota já foi impressa na transmissão normal,
                                // não necessitando criar a impressão no retorno da EPEC
                                if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized))
                                {
                                    _log.DebugFormat("Documento {0} recebeu status de EPEC AUTORIZADO, porém não será criado o processo de impressão porque essa nota já foi impressa pelo envio normal", processor.DocumentKey);
                                }
                                // Verifica se está configurado pra NÃO IMPRIMIR
                                else if (processor.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                                {
                                    _log.DebugFormat("Documento {0} não será criado o processo de impressão porque tem a Tag 'NaoImprimirDocumento'", processor.DocumentKey);
                                }
                                // Verifica se está configurado pra BLOQUEAR A IMPRESSÃO
                                else if (processor.AddDataXml.InvariantContains("<BloquearImpressao"))
                                {
                                    _log.DebugFormat("Documento {0} não será criado o processo de impressão porque tem a Tag 'BloquearImpressao'", processor.DocumentKey);
                                    // The blocked print is recorded as the PrintBlockedByERP
                                    // status with an informative message on the original process.
                                    MessagesManager.InsertLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP, Messages.N345_NAO_IMPRIMIR_DOCUMENTO_ENTRADA, StatusMessages.Informativo);
                                }
                                else
                                {
                                    _log.DebugFormat("Documento {0} recebeu status de EPEC AUTORIZADO. Será criado o processo de impressão", processor.DocumentKey);
                                    // When the job has no Forms connection this creates nothing,
                                    // but the document is still settled below.
                                    CreateFormsProcess(processor);
                                }

                                // Every EPEC-authorized document leaves the watch list in this
                                // pass, whichever branch ran. A document with none of the three
                                // statuses stays and is checked again next pass.
                                processedProcessors.Add(key);
                            }
                            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, epecProcessId, LogDocumentStatusEnum.EPECRejected)) // Aborta apenas se for a rejeição do EPEC, não em caso de rejeição no envio inicial da nota.
                            {
                                _log.DebugFormat("Documento {0} recebeu status de EPEC REJEITADO. Será excluído do gerenciador de impressão EPEC", processor.DocumentKey);
                                processedProcessors.Add(key);
                            }
                            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EPECAborted))
                            {
                                _log.DebugFormat("Documento {0} recebeu status de EPEC ABORTADO. Será excluído do gerenciador de impressão EPEC", processor.DocumentKey);
                                processedProcessors.Add(key);
                            }
                        }

                        // Status updates and removals happen together under the lock. If a status
                        // update throws partway, the remaining keys are handled again by the catch
                        // blocks below.
                        lock (_lockObject)
                        {
                            foreach (string key in processedProcessors)
                            {
                                _processService.SetProcessStatus(_printProcessors[key].ProcessID, NewProcessStatus.Processed);
                                _printProcessors.Remove(key);
                            }
                        }

                        // The 30 second wait follows a completed pass; after an exception the loop
                        // starts its next pass with no wait.
                        Thread.Sleep(30000);
                    }
                    catch (DataBaseException ex)
                    {
                        // Database failures go to DataBaseFailManager instead of the error log.
                        DataBaseFailManager.Instance.AddNewException("Gerenciador de impressão EPEC", ex);

                        try
                        {
                            lock (_lockObject)
                            {
                                foreach (string key in processedProcessors)
                                {
                                    // The try block may already have removed some of these keys
                                    // before it threw, so missing keys are skipped.
                                    if (!_printProcessors.ContainsKey(key)) continue;
                                    _processService.SetProcessStatus(_printProcessors[key].ProcessID, NewProcessStatus.Processed);
                                    _printProcessors.Remove(key);
                                }
                            }
                        }
                        catch (DataBaseException dbe)
                        {
                            DataBaseFailManager.Instance.AddNewException("Gerenciador de impressão EPEC", dbe);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other error gets the same best-effort cleanup, and is then written
                        // to the error log.
                        try
                        {
                            lock (_lockObject)
                            {
                                foreach (string key in processedProcessors)
                                {
                                    if (!_printProcessors.ContainsKey(key)) continue;
                                    _processService.SetProcessStatus(_printProcessors[key].ProcessID, NewProcessStatus.Processed);
                                    _printProcessors.Remove(key);
                                }
                            }
                        }
                        catch (DataBaseException dbe)
                        {
                            DataBaseFailManager.Instance.AddNewException("Gerenciador de impressão EPEC", dbe);
                        }

                        _log.ErrorFormat("Erro na execução do gerenciador de impressões EPEC. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                    }
                }
            }
        }

        /// <summary>
        /// Obtém as conexões Forms configuradas no job do documento
        /// </summary>
        private List<FormConnectionVO> GetFormsConnectionList(ProcessorVO processor)
        {
            // Only a job whose link component is a non-empty group can yield connections, one for
            // each child link whose output type is Form.
            var formsConnectionList = new List<FormConnectionVO>();

            if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO &&
            ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (TORRELIOLinkComponentVO torrelioLinkCompVO in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (torrelioLinkCompVO.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        // A connection chosen from the document's additional data XML takes
                        // precedence over the link's own. When found, the same connection is added
                        // once for each Form link.
                        FormConnectionVO connVo = OutputConnection.OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processor.AddDataXml);
                        connVo = connVo ?? (FormConnectionVO)torrelioLinkCompVO.OutputConnection;
                        formsConnectionList.Add(connVo);
                    }
                }
            }

            // Returns null instead of an empty list; CreateFormsProcess checks for both.
            if (formsConnectionList.Count < 1) return null;
            return formsConnectionList;
        }

        /// <summary>
        /// Builds and queues one FormsSend processor and print integration process for each Forms
        /// connection, then records PrintedInEPEC. Without a connection it returns before writing
        /// that status.
        /// </summary>
        private void CreateFormsProcess(ProcessorVO processor)
        {
            var fromConnectionVoList = GetFormsConnectionList(processor);
            if (fromConnectionVoList == null || !fromConnectionVoList.Any()) return;

            string nrospEPEC = string.Empty;
            nrospEPEC = _processService.GetNRegEPEC(processor.LogDocID);

            // Replace acts on every "</ide>" in the shared eXml. For example, with number 123,
            // "</ide>" becomes "<nRegEPEC>123</nRegEPEC><nRegDPEC>123</nRegDPEC></ide>".
            if (!String.IsNullOrEmpty(nrospEPEC))
                processor.eXml = processor.eXml.Replace("</ide>", "<nRegEPEC>" + nrospEPEC + "</nRegEPEC><nRegDPEC>" + nrospEPEC + "</nRegDPEC></ide>");

            // extDoc is passed by ref and kept across iterations, so whatever one
            // GetFormsProcessorVO call leaves in it is seen by the next.
            string extDoc = string.Empty;
            bool addSuffixFsda = true;

            foreach (FormConnectionVO formConnectionVo in fromConnectionVoList)
            {
                var formsProcessor = ReceiveManager.GetFormsProcessorVO(processor, formConnectionVo, ref extDoc,
                    true, false, addSuffixFsda, false);

                var newProcess = ReceiveManager.GetNewProcessVO(formConnectionVo, ProcessorEnum.FormsSend, processor);
                // Path.GetFileNameWithoutExtension also drops any directory, so "in/nota.xml"
                // becomes "nota-epec-imp.xml".
                if (!String.IsNullOrEmpty(newProcess.InputFileName))
                    newProcess.InputFileName = Path.GetFileNameWithoutExtension(newProcess.InputFileName) + "-epec-imp.xml";

                formsProcessor.InputFileName = newProcess.InputFileName;

                // The stored process id becomes the processor's ProcessID before the processor is
                // created and queued.
                formsProcessor.ProcessID = processor.ProcessService.AddProcess(newProcess);
                var forms = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FormsSend, formsProcessor);
                // The print lot below casts the job to TORRELIOEletronicJobVO. Any other job type
                // throws there, and the worker's generic catch handles it.
                Services.Util.FormsLotManager.Instance.EnqueueProcessor(forms);

                // Geração do lote para o forms print
                ERPManager.CreatePrintIntegrationProcess(((TORRELIOEletronicJobVO)processor.TorrelioJob).FileIntegration, true, 1, newProcess);
            }

            // Written once, after all connections, against the original process and log document.
            MessagesManager.InsertLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.PrintedInEPEC, Messages.N0015_IMPRESSO_EM_TRANSMISSAO_EPEC, StatusMessages.Informativo);
        }
    }
}

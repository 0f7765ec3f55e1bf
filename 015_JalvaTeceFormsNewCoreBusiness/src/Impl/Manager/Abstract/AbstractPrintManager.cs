/*
 * Holds documents that are waiting for a status in a shared dictionary, and on a polling thread
 * turns each authorized one into a print process. AddPrintProcessor registers documents by key.
 * Start loops while the instance is alive and reads statuses through the database facade. For each
 * document it creates a forms print job, records an ERP block, or drops the document once it is
 * rejected or aborted. Finished documents have their process marked Processed and are removed
 * under the same static lock that guards every dictionary access. Subclasses supply the status,
 * message and processor kinds that make one manager differ from another.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Pools.Services;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract
{
    /// <summary>
    /// Subclasses choose which document kind is watched by overriding the abstract members; the
    /// polling, the waiting dictionary and the print-process creation all live here.
    /// </summary>
    public abstract class AbstractPrintManager : IPrintManager
    {
        /// <summary>
        /// Not assigned in this class, yet Start logs on its first line, so a subclass has to set
        /// it and the other protected fields before Start runs.
        /// </summary>
        protected ILog _log;

        /// <summary>
        /// DocMessagesType labels log lines and, upper-cased, names the nReg tag inserted into the
        /// XML; DocSendEnum picks the send process whose rejection ends the wait.
        /// </summary>
        protected abstract MessageKindEnum DocMessagesType { get; }
        protected abstract ProcessorEnum DocSendEnum { get; }

        /// <summary>
        /// Authorized triggers printing, rejected and aborted drop the document, and printed or
        /// blocked-by-ERP are written once the print outcome is known.
        /// </summary>
        protected abstract LogDocumentStatusEnum DocAutorizedEnum { get; }
        protected abstract LogDocumentStatusEnum DocRejectedEnum { get; }
        protected abstract LogDocumentStatusEnum DocAbortedEnum { get; }
        protected abstract LogDocumentStatusEnum DocPrintedEnum { get; }
        protected abstract LogDocumentStatusEnum PrintedBlockedByERPEnum { get; }

        /// <summary>
        /// Message codes are cast to Int32 and stored next to the matching printed or blocked
        /// status.
        /// </summary>
        protected abstract JalvaTec.eFormsMessages.Messages PrintedBlockedByERPMessageEnum { get; }
        protected abstract JalvaTec.eFormsMessages.Messages DocPrintedMessageEnum { get; }

        /// <summary>
        /// Returns the registration number that CreateFormsProcess inserts into the XML; null or
        /// empty skips the insertion.
        /// </summary>
        protected abstract String GetNRegDocument(IProcessorDTO processor);
        protected abstract String Name { get; }


        /// <summary>
        /// Runs until InstanceManager.InstanceIsAlive turns false, so it needs a thread of its own;
        /// every pass ends with a 30 second sleep, also when nothing is waiting or the pass fails.
        /// </summary>
        public void Start()
        {
            _log.Info(String.Format("Gerenciador de impressões {0} inicializado", DocMessagesType));

            while (InstanceManager.InstanceIsAlive)
            {
                // Keys settled in this pass; declared outside the try so the catch can still clean
                // up documents handled before an error.
                List<String> finished = new List<String>();

                try
                {
                    List<String> addedProcessors = null;

                    lock (AbstractPrintManager._lockObject)
                    {
                        // Clona a lista para consultar a base fora do lock
                        addedProcessors = new List<String>(_printProcessors.Keys);
                    }

                    // With nothing to watch, the loop just waits and tries again.
                    if (addedProcessors.Count == 0)
                    {
                        Thread.Sleep(30000);
                        continue;
                    }

                    // A document with none of the checked statuses stays in the dictionary and is
                    // checked again next pass. Authorized is tested first, so a document that also
                    // has a rejected status still goes down the print path.
                    foreach (String key in addedProcessors)
                    {
                        // The indexer is read under the lock; keys are only removed by this
                        // loop, so a key from the copied list is still present here.
                        IProcessorDTO processor;
                        lock (AbstractPrintManager._lockObject)
                        {
                            processor = _printProcessors[key];
                        }

                        if (_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, DocAutorizedEnum)))
                        {
                            // Checks the generic Printed status rather than DocPrintedEnum, so a
                            // document already printed by the normal send is not printed again; it
                            // still counts as finished.
                            if (_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Printed)))
                            {
                                _log.DebugFormat("Documento {0} recebeu status de {1} AUTORIZADO, porém não será criado o processo de impressão porque essa nota já foi impressa pelo envio normal", processor.DocumentKey, DocMessagesType);
                            }
                            else
                            {
                                // The tags are tested in this order: NaoImprimirDocumento only
                                // skips printing, while BloquearImpressao also writes the
                                // ERP-block message and status.
                                if (processor.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                                {
                                    _log.DebugFormat("Não será criado o processo de impressão para o documento {0}, pois contêm a Tag 'NaoImprimirDocumento'", processor.DocumentKey);
                                }
                                else if (processor.AddDataXml.InvariantContains("<BloquearImpressao"))
                                {
                                    _log.DebugFormat("Não será criado o processo de impressão para o documento {0}, pois contêm a Tag 'BloquearImpressao'", processor.DocumentKey);
                                    InsertERPBloquedMessageAndStatus(processor);
                                }
                                else
                                {
                                    _log.DebugFormat("Documento {0} recebeu status de {1} AUTORIZADO. Será criado o processo de impressão", processor.DocumentKey, DocMessagesType);
                                    // If no forms connection or DTO can be obtained,
                                    // CreateFormsProcess returns without error and the document is
                                    // still marked finished below.
                                    CreateFormsProcess(processor);

                                }
                            }
                            finished.Add(key);
                        }
                        else if (HasRejectedStatus(processor))
                        {
                            _log.DebugFormat("Documento {0} recebeu status de {1} REJEITADO. Será excluído do gerenciador de impressão {1}", processor.DocumentKey, DocMessagesType);
                            finished.Add(key);
                        }
                        else if (_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, DocAbortedEnum)))
                        {
                            _log.DebugFormat("Documento {0} recebeu status de {1} ABORTADO. Será excluído do gerenciador de impressão {1}", processor.DocumentKey, DocMessagesType);
                            finished.Add(key);
                        }
                    }

                    // Each finished key has its waiting process set to Processed before removal;
                    // the database call runs inside the lock, so AddPrintProcessor and
                    // HasPrintProcessor wait for it.
                    lock (AbstractPrintManager._lockObject)
                    {
                        // Atualiza o estado dos processamentos finalizados
                        foreach (String key in finished)
                        {
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(_printProcessors[key].ProcessID, ProcessStatusEnum.Processed));
                            _printProcessors.Remove(key);
                        }
                    }


                    Thread.Sleep(30000);
                }
                catch (Exception e)
                {
                    // Remove os processadores finalizados
                    lock (AbstractPrintManager._lockObject)
                    {
                        // Keys reached before the exception are settled the same way; the key that
                        // threw is not in finished, so it stays and is retried next pass.
                        foreach (String key in finished)
                        {
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(_printProcessors[key].ProcessID, ProcessStatusEnum.Processed));
                            _printProcessors.Remove(key);
                        }
                    }
                    _log.ErrorFormat("Erro na execução do gerenciador de impressões {1}. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(e), Name);
                    // A failed pass waits as a finished one does, so a document that keeps failing is not retried at once.
                    Thread.Sleep(30000);
                }
            }
        }

        /// <summary>
        /// Registers a document by DocumentKey. A second processor for a key that is already
        /// waiting is not stored; its own process is set to Aborted and the first processor keeps
        /// waiting.
        /// </summary>
        public virtual void AddPrintProcessor(IProcessorDTO processor)
        {
            lock (AbstractPrintManager._lockObject)
            {
                if (!_printProcessors.ContainsKey(processor.DocumentKey))
                {
                    _log.DebugFormat("Adicionando documento {0} ao gerenciador de impressão {1}", processor.DocumentKey, DocMessagesType.ToString());
                    _printProcessors[processor.DocumentKey] = processor;
                }
                else
                {
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Aborted));
                }
            }
        }

        /// <summary>
        /// The answer can change as soon as the lock is released, for instance when Start removes
        /// the key.
        /// </summary>
        public virtual bool HasPrintProcessor(String documentKey)
        {
            lock (AbstractPrintManager._lockObject)
            {
                return _printProcessors.ContainsKey(documentKey);
            }
        }

        /// <summary>
        /// Only a link group with at least one child can yield a connection. The first child whose
        /// output connection is of type Form decides the result. A forms connection matched by the
        /// print server address in AddDataXml wins; otherwise that child's own connection is cast
        /// to FormConnectionVO. Other types are skipped, and null comes back when no Form child
        /// exists.
        /// </summary>
        protected FormConnectionVO GetFormsConnection(IProcessorDTO processor)
        {
            if (processor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && (processor.TorrelioJob.TorrelioLinkComponent as TorrelioLinkGroupVO).Children.Count > 0)
            {
                TorrelioLinkGroupVO torrelioLinkGroup = processor.TorrelioJob.TorrelioLinkComponent as TorrelioLinkGroupVO;

                foreach (TorrelioLinkComponentVO torrelioLinkComponentVO in torrelioLinkGroup.Children)
                {
                    switch (torrelioLinkComponentVO.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Form:

                            return _databaseAccessFacade.InvokeSingleMethod(() => _pool.FormsConnectionService.GetFormsConnectionByPrintServerAddressInExtraDoc(processor.AddDataXml)) ?? (FormConnectionVO)torrelioLinkComponentVO.OutputConnection;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the process and log document, then writes the blocked-by-ERP message with Sucesso
        /// status, followed by the PrintedBlockedByERPEnum status.
        /// </summary>
        protected void InsertERPBloquedMessageAndStatus(IProcessorDTO processor)
        {
            ProcessVO process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessID));
            LogDocumentVO logDoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.LogDocID));

            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDoc, MessageKindEnum.Geral, StatusMessages.Sucesso, (Int32)PrintedBlockedByERPMessageEnum));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDoc, (Int32)PrintedBlockedByERPEnum, PrintedBlockedByERPEnum));
        }

        /// <summary>
        /// Builds a separate print process for an authorized document. The steps run in order:
        /// resolve the connection, patch the XML, build the forms DTO, log the printed message and
        /// status, create the print process record, then queue a print processor and an integration
        /// process. A null connection or DTO ends it early with nothing written.
        /// </summary>
        protected void CreateFormsProcess(IProcessorDTO processor)
        {
            FormConnectionVO outputFormConnection = GetFormsConnection(processor);
            if (outputFormConnection == null) return;
            String nRegString = GetNRegDocument(processor);
            // Every </ide> gets the number placed before it; for example, with nReg 123 and a
            // DocMessagesType printing as Abc, </ide> becomes <nRegABC>123</nRegABC></ide>.
            if (!String.IsNullOrEmpty(nRegString))
                processor.eXml = processor.eXml.Replace("</ide>", "<nReg" + DocMessagesType.ToString().ToUpper() + ">" + nRegString + "</nReg" + DocMessagesType.ToString().ToUpper() + "></ide>");

            String bagOfPagesFileName = String.Empty;
            Boolean forceGenerationOfPrintingServerFile = true;

            FormsProcessorDTO formsProcessorDTO = _processorHelper.GetFormsProcessorDTO(processor, outputFormConnection, ref bagOfPagesFileName, true, false, forceGenerationOfPrintingServerFile) as FormsProcessorDTO;
            if (formsProcessorDTO == null) return;
            ProcessVO process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessID));
            LogDocumentVO logDoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.LogDocID));
            // The printed message and status are written before the print process is created, so
            // they stay recorded even if a later step throws.
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDoc, MessageKindEnum.Geral, StatusMessages.Sucesso, (Int32)DocPrintedMessageEnum));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDoc, (Int32)DocPrintedEnum, DocPrintedEnum));

            ProcessVO formProcess = _processorHelper.GetProcessVO(outputFormConnection, ProcessorEnum.Print, processor);
            formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-imp.xml";
            formsProcessorDTO.InputFileName = formProcess.ProcessData.ProcessFileName;
            // The new process's Id is copied onto the DTO, so the print processor runs under the
            // print process rather than the document's original one.
            formsProcessorDTO.ProcessID = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(formProcess)).Id;

            // The processor object is fetched from the Spring context by a name derived from the
            // Print type and the job, with the forms DTO passed as its argument.
            IProcessor printProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Print, processor.TorrelioJob), new object[] { formsProcessorDTO });

            // A queue manager thread is requested from the service thread manager, and the print
            // processor is enqueued on it.
            IFormsBatchQueueManager printQueueManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false, null);
            printQueueManager.EnqueueProcessor(printProcessor);
            // The cast assumes the job is a TorrelioEletronicJobVO; any other job type throws
            // here.
            _integrationHelper.CreatePrintIntegrationProcess(((TorrelioEletronicJobVO)processor.TorrelioJob).FileIntegration, true, 1, formProcess);
        }

        /// <summary>
        /// Finds the send process of type DocSendEnum for the log document and asks whether the
        /// rejected status was logged under it; with no such process, id 0 is used.
        /// </summary>
        private Boolean HasRejectedStatus(IProcessorDTO processor)
        {
            ProcessVO process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcess(processor.LogDocID, DocSendEnum));
            Int64 contingencySendProcessId = process == null ? 0 : process.Id;
            return _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, contingencySendProcessId, DocRejectedEnum));
        }

        #region Fields

        /// <summary>
        ///  Objetos de impressão aguardando o status do documento, indexados pela chave do documento.
        /// </summary>
        private IDictionary<String, IProcessorDTO> _printProcessors = new Dictionary<String, IProcessorDTO>();
        /// <summary>
        /// Pool de serviços.
        /// </summary>
        protected IServicesPool _pool = null;
        /// <summary>
        /// Objeto de Helper para XML
        /// </summary>
        protected IXmlHelper _xmlHelper = null;
        /// <summary>
        /// Objeto de Helper para Integração
        /// </summary>
        protected IIntegrationHelper _integrationHelper = null;
        /// <summary>
        /// Objeto de Helper para Processors.
        /// </summary>
        protected IProcessorHelper _processorHelper = null;
        /// <summary>
        /// Objeto de Helper para OutputConnection.
        /// </summary>
        protected IOutputConnectionHelper _outputConnectionHelper = null;
        /// <summary>
        /// Objeto de Facade para DataBase.
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade = null;
        /// <summary>
        /// Static, so one lock is shared by every print manager subclass and instance; it guards
        /// _printProcessors, and Start also holds it while it updates the statuses of finished
        /// keys.
        /// </summary>
        private static Object _lockObject = new Object();

        #endregion
    }
}

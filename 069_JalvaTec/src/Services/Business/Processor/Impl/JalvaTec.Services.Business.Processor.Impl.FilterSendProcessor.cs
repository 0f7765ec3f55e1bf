/*
 * Delivers a filtered document to its job's primary output connection: it writes a file, inserts a
 * database row, or schedules a new cold process. It then does the same for each secondary
 * connector of a link group. Log and status updates and new process rows are gathered as DAO
 * invocations and run with the final Processed status in a single InvokeDAOMethods call. Only
 * after that call are the cold processors built and placed on the cold queue. A DataBaseException
 * requeues this processor on top, and other errors are logged and rethrown as FilterException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using log4net.Repository.Hierarchy;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;

namespace JalvaTec.Services.Business.Processor.Impl
{
    public class FilterSendProcessor : AbstractProcessor, IProcessor
    {
        #region Public methods

        string IProcessor.Name => "FilterSend";

        public FilterSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }
        public void Process()
        {
            try
            {
                FilterProcessorVO processor = (FilterProcessorVO) this._processorVO;
                NewProcessVO process = processor.ProcessService.GetProcess(processor.ProcessID);
                Send(processor, process);
            }
            catch (DataBaseException dbe)
            {
                ProcessorData.DBException = dbe;
                // Requeueing at the top lets the same processor be retried. The process status is
                // not changed here.
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                string msg = string.Format("Erro no envio do documento: {0}"
                                           , this._processorVO.InputFileName);
                log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                log.Error(msg, e);
                // Recovery acts only when the exception it receives is a FormsException.
                throw new FilterException(msg, e);
            }
        }

        #region private methods

        private void Send(FilterProcessorVO processor, NewProcessVO process)
        {
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);
            // Deferred DAO calls are collected here. Nothing in this list runs until
            // InvokeDAOMethods near the end of Send.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Maps each new cold processor VO to the process row queued for it, so both can be
            // matched up once the DAO calls have run.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();

            // For the primary connection, only the File, DataBase and Cold VO types are handled.
            // Any other type skips straight to the secondary connectors.
            if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is FileOutputConnectionVO)
            {
                try
                {
                    SaveFileOnFolder(processor, processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection);
                    // On success the log message and Processed status are only queued, to be
                    // written together with the process status.
                    MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Processed, Messages.N139, StatusMessages.Sucesso, sameTransactionMethods);
                }
                catch(Exception ex)
                {
                    // On failure the error message is written immediately instead of being
                    // deferred, because the exception aborts Send before the deferred list is ever
                    // invoked.
                    MessagesManager.InsertLogMessageAndStatus(this, LogDocumentStatusEnum.Processed, Messages.N139, StatusMessages.Erro);
                    throw ex;
                }
            }
            else if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is DataBaseOutputConnectionVO)
            {
                try
                {
                    SaveFileOnDataBase(processor, processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection);
                    MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Processed, Messages.N140, StatusMessages.Sucesso, sameTransactionMethods);
                }
                catch (Exception ex)
                {
                    MessagesManager.InsertLogMessageAndStatus(this, LogDocumentStatusEnum.Processed, Messages.N140, StatusMessages.Erro);
                    throw ex;
                }
            }
            else if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is ColdConnectionVO)
            {
                var processorVO    = (FilterProcessorVO) _processorVO;
                // For an XML input with no filtered XML yet, the original document of the process
                // is used as eXml for the cold output.
                if (string.IsNullOrEmpty(processorVO.eXml) && Path.GetExtension(processorVO.InputFileName).ToLower() == ".xml")
                {
                    processorVO.eXml = process.OriginalDocument;
                }

                CreateColdProcess(processor, processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection, sameTransactionMethods, coldProcessDic);
                // For cold output, only the log status is queued; no message is recorded here.
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Processed, sameTransactionMethods);
            }
            //Envia para os conector seçundários
            if (processor.TorrelioJob.TORRELIOLinkComponent is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO &&
                ((JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO) processor.TorrelioJob.TORRELIOLinkComponent)
                .TORRELIOLinkComponent.Count > 0)
            {
                
                // Secondary connectors are dispatched by ConnectionType. File and database writes
                // happen immediately and queue no log entries, while cold ones add AddProcess
                // calls to the same deferred list.
                foreach (var item in ((JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO) processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO = new ProcessorVO();
                    switch (item.OutputConnection.ConnectionType)
                    {
                        case JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.Cold:
                            // This is the same object as processor, so filling eXml here also
                            // changes it for later connectors.
                            var processorVOO = processor;
                            if (string.IsNullOrEmpty(processorVOO.eXml) && Path.GetExtension(processorVOO.InputFileName).ToLower() == ".xml")
                            {
                                processorVOO.eXml = process.OriginalDocument;
                            }
                            CreateColdProcess(processorVOO, item.OutputConnection, sameTransactionMethods, coldProcessDic);
                            break;
                        case eForms.VO.Connection.OutputConnection.OutputConnectionType.File:
                            SaveFileOnFolder(processor, item.OutputConnection);
                            break;
                        case eForms.VO.Connection.OutputConnection.OutputConnectionType.DataBase:
                            SaveFileOnDataBase(processor, item.OutputConnection);
                            break;
                    }
                }
            }

            // The process's Processed status is appended last, after every queued log, status and
            // AddProcess entry.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[]
            {
                process.ProcessID,
                NewProcessStatus.Processed
            }));
            // If this call throws, no cold processors have been enqueued yet, because enqueueing
            // follows below.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            foreach (var p in coldProcessDic.Keys)
            {
                // The id is read from the NewProcessVO only after the DAO calls have run, so it
                // reflects whatever AddProcess set.
                p.ProcessID = coldProcessDic[p].ProcessID;
                // The processor type chosen in CreateColdProcess (ColdSend or ColdSendCanc)
                // decides which processor the factory builds.
                var coldProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[p].ProcessorType, p);
                processor.QueueManager.ColdQueue.Enqueue(coldProcessor);
            }
        }

        private void SaveFileOnFolder(FilterProcessorVO processor, OutputConnectionVO objConn)
        {
            var fileOutputService = (FileOutputConnectionVO) objConn;
            var filePath = fileOutputService.OutputFilePath;

            string newFileName = "";
            // The output name swaps the extension. For example, "nota.txt" becomes "nota.xml", and
            // "nota.xml" or any other extension becomes "nota.txt".
            if (Path.GetExtension(processor.InputFileName).ToLower() == ".txt")
                newFileName = Path.GetFileNameWithoutExtension(processor.InputFileName) + ".xml";
            else
                newFileName = Path.GetFileNameWithoutExtension(processor.InputFileName) + ".txt";

            // A backslash is added only when the folder path lacks one. For example, "C:\out" plus
            // "nota.xml" becomes "C:\out\nota.xml".
            if (filePath.EndsWith("\\")) filePath += newFileName;
            else filePath = filePath + @"\" + newFileName;

            var doc = string.Empty;
            // The content test looks for ".txt" anywhere in the lowercased name, not just in the
            // extension. A text input gets its XML form, and anything else gets its text form.
            if (processor.InputFileName.ToLower().Contains(".txt"))
            {
                doc = processor.eXml;
            }
            else
            {
                doc = processor.DocumentTxt;
            }
            uIO.WriteFile(filePath, doc);
        }

        private void SaveFileOnDataBase(FilterProcessorVO processor, OutputConnectionVO objConn)
        {
            var dataBaseOutputService = (DataBaseOutputConnectionVO) objConn;
            var dataBaseService = new DataBaseInputServiceImpl();
            dataBaseService.ConnectionOutputData = dataBaseOutputService;

            // typeFixedLine is 1 for a ".txt" extension and 0 otherwise, and is passed to
            // InsertDataRow along with the job key and the fixed 1 and source values.
            var typeFixedLine = 0;
            if (Path.GetExtension(processor.InputFileName).ToLower() == ".txt")
                typeFixedLine = 1;

            var doc = string.Empty;
            if (processor.InputFileName.ToLower().Contains(".txt"))
            {
                doc = processor.eXml;
            }
            else
            {
                doc = processor.DocumentTxt;
            }

            dataBaseService.InsertDataRow(dataBaseOutputService.TableName,
                                          doc,
                                          1,
                                          dataBaseOutputService.JobKey,
                                          "Connector Service",
                                          typeFixedLine,
                                          System.Text.Encoding.Default);
        }

        private void CreateColdProcess(FilterProcessorVO processor, OutputConnectionVO objConn,
                                       List<DAOMethodInvocationItem> sameTransactionMethods,
                                       IDictionary<ProcessorVO, NewProcessVO> coldProcessDic)
        {
            ColdConnectionVO coldOption = (ColdConnectionVO) objConn;

            NewProcessVO newProcess = new NewProcessVO();
            newProcess.ConnectionID = coldOption.id;
            newProcess.InputFileName = processor.InputFileName;
            newProcess.DocumentKey = this._processorVO.DocumentKey;
            newProcess.JobID = processor.TorrelioJob.id;
            newProcess.Status = NewProcessStatus.NotProcessed;
            newProcess.RegistryProcessID = processor.RegistryProcessID;
            newProcess.LogDocId = processor.LogDocID;
            // The new process row takes eXml as it stands now, before any Signature insertion
            // below affects the cold processor's copy.
            newProcess.Document = processor.eXml;
            // A file name containing "-can" gets ColdSendCanc. For example, "nfe-can.xml" is
            // ColdSendCanc and "nfe.xml" is ColdSend.
            if (processor.InputFileName.IndexOf("-can") == -1)
                newProcess.ProcessorType = ProcessorEnum.ColdSend;
            else
                newProcess.ProcessorType = ProcessorEnum.ColdSendCanc;

            ColdProcessorVO coldProcessor = new ColdProcessorVO();
            coldProcessor.LogDocID = processor.LogDocID;
            coldProcessor.OutputConnection = coldOption;
            coldProcessor.eXml = processor.eXml;
            coldProcessor.DocumentKey = this._processorVO.DocumentKey;
            coldProcessor.InputFileName = processor.InputFileName;
            coldProcessor.QueueManager = processor.QueueManager;
            coldProcessor.ExtraDoc = processor.ExtraDoc;
            coldProcessor.TorrelioJob = processor.TorrelioJob;

            // For "-can" files whose XML has no "<Signature " element, an empty Signature element
            // is inserted right after each closing infCanc tag. Only the cold processor's XML is
            // changed.
            if (processor.InputFileName.Contains("-can") && !coldProcessor.eXml.Contains("<Signature "))
                coldProcessor.eXml = coldProcessor.eXml.Replace("</infCanc>", "</infCanc><Signature></Signature>");

            // Each call creates a new VO, so every cold connection gets its own dictionary entry
            // and its own AddProcess call.
            coldProcessDic[coldProcessor] = newProcess;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] {newProcess}));
        }

        #endregion

        #region recovery
        public void Recovery(Exception ex)
        {
            if (ex is FormsException)
            {
                var processor = (FilterProcessorVO)this._processorVO;
                try
                {
                    // The Error status is set directly, outside any deferred DAO list. A failure
                    // here is only logged, so Recovery never throws.
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                    string msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    log.Error(msg, e);
                }
            }
        }
        #endregion

        #endregion
    }
}

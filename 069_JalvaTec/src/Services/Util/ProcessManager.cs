/*
 * Turns a generic processor description into a type-specific one and creates runnable processors
 * from it. GetSpecificProcessor maps a ProcessorEnum to a concrete processor VO subtype and an
 * output connection type. It then copies the source processor's state and resolves the output
 * connection through GetOutPutConnection, unless a filter send passes a connection id.
 * CreateConsultProcess builds a consult XML, adds a new process record to the caller's transaction
 * list and runs it, then builds, enqueues and returns a processor for that record.
 * GetCompleteProcessor reloads a stored process by id through the shared process service and
 * rebuilds a contingency processor from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Util;
using JalvaTec.Util;
using log4net;
using JalvaTec.eForms.EntryDocuments;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using OutputConnectionVO = JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionVO;
using NfeConnectionVO=JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO;

namespace JalvaTec.Services.Util
{
    public class ProcessManager
    {        
        /// <summary>
        /// Resolved once when the class is initialized and shared by every call. Only
        /// GetCompleteProcessor uses it; the other methods go through the ProcessService carried by
        /// the processor they receive.
        /// </summary>
        private static IProcessService _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

        /// <summary>
        /// Passes -1 as the connection id, meaning no particular connection. The FilterSend
        /// override is skipped because -1 is not positive, and GetOutPutConnection takes the first
        /// connection of the wanted type in a link group.
        /// </summary>
        public static ProcessorVO GetSpecificProcessor(ProcessorEnum type, ProcessorVO processor)
        {
            return GetSpecificProcessor(type, processor, -1);
        }

        //Este método se fez necessário, pois o outputconnectionVO carregado pelo processor é carregado apenas por 
        //gruporede e pode retornar um outputconnection incorreto nos casos de emissão por filtro. 
        //De modo que ao chamar o método com o ProcessorEnum.FilterSend devemos enviar o connectionId por parâmetro.
        public static ProcessorVO GetSpecificProcessor(ProcessorEnum type, ProcessorVO processor, int connectionId)
        {
            // connectionType is assigned in every branch below, including the fallback, so it is
            // always set before the connection lookup near the end.
            ProcessorVO value = null;
            OutputConnectionType connectionType;

            if (type.IsEqualsAny(ProcessorEnum.CTeSend, ProcessorEnum.CTeNullify, ProcessorEnum.CTeCancel,
                                  ProcessorEnum.CTeReceive, ProcessorEnum.CTeContingency, ProcessorEnum.CTeConsult,
                                  ProcessorEnum.CTeCancelOrInut, ProcessorEnum.CTeAbort))
            {
                value = new CTeProcessorVO();
                connectionType = OutputConnectionType.CTe;
            }
            else if (type.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.NFeNullify, ProcessorEnum.NFeCancel,
                                  ProcessorEnum.NFeReceive, ProcessorEnum.NFeContingency, ProcessorEnum.NFeConsult,
                                  ProcessorEnum.NFeCancelOrInut, ProcessorEnum.NFeAbort, ProcessorEnum.NFeAdjust, ProcessorEnum.BoletoNFe))
            {
                value = new NFeProcessorVO();
                connectionType = OutputConnectionType.NFe;
            }
            else if (type.IsEqualsAny(ProcessorEnum.MDFeSend, ProcessorEnum.MDFeReceive, 
                                  ProcessorEnum.MDFeContingency, ProcessorEnum.MDFeConsult, ProcessorEnum.MDFeAbort,
                                  ProcessorEnum.MDFeConsultDocNotClosed, ProcessorEnum.MDFeAdjust))
            {
                value = new MDFeProcessorVO();
                connectionType = OutputConnectionType.MDFe;
            }
            else if (type.IsEqualsAny(ProcessorEnum.MDFeCancelEvent, ProcessorEnum.MDFeCancelEventLot, ProcessorEnum.MDFeCloseEvent, ProcessorEnum.MDFeCloseEventLot,
                                      ProcessorEnum.MDFeConductorInclusionEvent, ProcessorEnum.MDFeConductorInclusionEventLot,
                                      ProcessorEnum.MDFeDFeInclusionEvent, ProcessorEnum.MDFeTransportPaymentEvent, ProcessorEnum.MDFeDFeInclusionEventLot,
                                      ProcessorEnum.MDFeOperationConfirmEvent, ProcessorEnum.MDFePaymentAlterationEvent))
            {
                // MDFe events share the event processor and an MDFe connection. Only the
                // single-event types get an EventType here; the four Lot variants hit the default
                // case and keep EventType at its default value.
                value = new JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO();
                switch (type)
                {
                    case ProcessorEnum.MDFeCancelEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFeCancel;
                        break;
                    case ProcessorEnum.MDFeCloseEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFeClosing;
                        break;
                    case ProcessorEnum.MDFeConductorInclusionEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFeConductorInclusion;
                        break;
                    case ProcessorEnum.MDFeDFeInclusionEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFeDFeInclusion;
                        break;
                    case ProcessorEnum.MDFeTransportPaymentEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFeTransportPayment;
                        break;
                    case ProcessorEnum.MDFeOperationConfirmEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFeOperationConfirm;
                        break;
                    case ProcessorEnum.MDFePaymentAlterationEvent:
                        ((EventProcessorVO)value).EventType = EventEnum.MDFePaymentAlteration;
                        break;
                    default: break;
                }
                connectionType = OutputConnectionType.MDFe;
            }
            else if (type.IsEqualsAny(ProcessorEnum.FormsSend, ProcessorEnum.FormsReceive))
            {
                value = new FormsProcessorVO();
                connectionType = OutputConnectionType.Form;
            }
            else if (type == ProcessorEnum.FilterSend)
            {
                value = new FilterProcessorVO();
                connectionType = OutputConnectionType.File;
            }
            else if (type == ProcessorEnum.DPSSend)
            {
                value = new DPSProcessorVO();
                connectionType = OutputConnectionType.DPS;
            }
            else if (type == ProcessorEnum.FPSSend)
            {
                value = new FPSProcessorVO();
                connectionType = OutputConnectionType.FPS;
            }
            else if (type.IsEqualsAny(ProcessorEnum.NFeCCe, ProcessorEnum.NFeCancelEvent,
                                  ProcessorEnum.NFeOperationConfirmEvent, ProcessorEnum.NFeOperationKnowledgeEvent,
                                   ProcessorEnum.NFeOperationNotConfirmedEvent, ProcessorEnum.NFeOperationUnknownEvent,
                                   ProcessorEnum.NFeEPECEvent, ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent,
                                  ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent,
                                  ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent, ProcessorEnum.NFeCheckout, ProcessorEnum.NFeCancCheckout,
                                  ProcessorEnum.NFeInterestedPlayer, ProcessorEnum.NFeDeliveryReceiptEvent, ProcessorEnum.NFeCancelOfDeliveryReceiptEvent, ProcessorEnum.NFeFinancialConciliationEvent, ProcessorEnum.NFeCancelFinancialConciliationEvent,
                                  ProcessorEnum.NFeInsuccessEvent, ProcessorEnum.NFeCancelInsuccessEvent, ProcessorEnum.NFeEffectivePaymentEvent, ProcessorEnum.NFeCBSTransferEvent, ProcessorEnum.NFeIBSTransferEvent, ProcessorEnum.NFeGenericCancellationEvent,
                                  ProcessorEnum.NFeImportALCZFMEvent, ProcessorEnum.NFeLossOrTheftBySupplierEvent, ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent,
                                  ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent, ProcessorEnum.NFePresumedCreditAppropriationEvent, ProcessorEnum.NFePaymentLinkEvent))
            {
                // NFe events likewise share the event processor. The chain maps processor types to
                // event types, not always name for name: NFeCancelEvent gives EventEnum.NFeCanc.
                // NFeCCe, the four NFeOperation types, NFeCheckout and NFeCancCheckout match no
                // test and keep the default EventType.
                value = new JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO();
                if (type == ProcessorEnum.NFeCancelEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCanc;
                else if (type == ProcessorEnum.NFeEPECEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeEPEC;
                else if (type == ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeRequestOfExtensionFirstTime;
                else if (type == ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeRequestOfExtensionSecondTime;
                else if (type == ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCancelOfRequestOfExtensionFirstTime;
                else if (type == ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCancelOfRequestOfExtensionSecondTime;
                else if (type == ProcessorEnum.NFeInterestedPlayer)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeInterestedPlayer;
                else if (type == ProcessorEnum.NFeDeliveryReceiptEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeDeliveryReceipt;
                else if (type == ProcessorEnum.NFeCancelOfDeliveryReceiptEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCancDeliveryReceipt;
                else if (type == ProcessorEnum.NFeFinancialConciliationEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeFinancialConciliation;
                else if (type == ProcessorEnum.NFeCancelFinancialConciliationEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCancelFinancialConciliation;
                else if (type == ProcessorEnum.NFeInsuccessEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeInsuccess;
                else if (type == ProcessorEnum.NFeCancelInsuccessEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCancelInsuccess;
                else if (type == ProcessorEnum.NFeEffectivePaymentEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeEffectivePayment;
                else if (type == ProcessorEnum.NFeCBSTransferEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeCBSTransfer;
                else if (type == ProcessorEnum.NFeIBSTransferEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeIBSTransfer;
                else if (type == ProcessorEnum.NFeGenericCancellationEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeGenericCancellationEvent;
                else if (type == ProcessorEnum.NFeImportALCZFMEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeImportALCZFM;
                else if (type == ProcessorEnum.NFeLossOrTheftBySupplierEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeLossOrTheftEventBySupplier;
                else if (type == ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeNoSupplyWithAdvancePayment;
                else if (type == ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFeUpdateEstimatedDeliveryDate;
                else if (type == ProcessorEnum.NFePresumedCreditAppropriationEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFePresumedCreditAppropriation;
                else if (type == ProcessorEnum.NFePaymentLinkEvent)
                    ((EventProcessorVO)value).EventType = EventEnum.NFePaymentLink;

                // Every NFe event, whatever its EventType, goes out over an NFe connection.
                connectionType = OutputConnectionType.NFe;
            }
            else
            {
                // Fallback for any type not tested above, including ColdSendForbidden, whose flag
                // is set below.
                value = new ColdProcessorVO();
                connectionType = OutputConnectionType.Cold;
            }
            value.InputFileName = processor.InputFileName;
            // DPS sends need a full path: the input connection's folder and the file name are
            // joined by a backslash, so folder in and file a.txt give in\a.txt. ColdSendForbidden
            // marks the Cold processor as forbidden; the cast holds because that type always lands
            // in the Cold branch.
            if (type == ProcessorEnum.DPSSend)
                value.InputFileName = processor.TorrelioJob.InputConnection.inputFilePath + "\\" + processor.InputFileName;
            else if (type == ProcessorEnum.ColdSendForbidden)
                ((ColdProcessorVO)value).IsForbidden = true;
            value.ProcessID = processor.ProcessID;
            value.ProcessDataID = processor.ProcessDataID;
            value.QueueManager = processor.QueueManager;
            value.eXml = processor.eXml; //necessario, para carregar o XML em processar (que é sobrescrevido o campo EXML ) no process manager, pois não pede mais o arquivo e passa o XML no construtor
            value.PrinterId = processor.PrinterId;
            value.IsContingency = processor.IsContingency;
            // Form processors built for form jobs also get the XML as XmlData; any other
            // combination leaves XmlData unset here.
            if (value is FormsProcessorVO && processor.TorrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFormJobVO)
                value.XmlData = processor.eXml;
            // For filter jobs the document text depends on what eXml holds, so eXml must be
            // non-null here. NFe XML (containing <infNFe) keeps the source DocumentTxt, or reloads
            // the stored original document by RegistryProcessID when that text is null or empty.
            // Cancellation XML (<infCanc) keeps DocumentTxt as given. Any other XML becomes the
            // document text, while eXml is swapped for the stored original.
            if (value is FilterProcessorVO && processor.TorrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFilterJobVO)
            {
                if (processor.eXml.Contains("<infNFe"))
                {
                    value.DocumentTxt = string.IsNullOrEmpty(processor.DocumentTxt) ? 
                        processor.ProcessService.GetProcessWithoutLogDocument(processor.RegistryProcessID).OriginalDocument : processor.DocumentTxt;                        
                }
                else
                {
                    if (processor.eXml.Contains("<infCanc"))
                    {                        
                        value.DocumentTxt = processor.DocumentTxt;                        
                    }
                    else
                    {
                        // Order matters: the incoming XML is saved as document text before
                        // value.eXml is replaced on the next line.
                        value.DocumentTxt = processor.eXml;
                        value.eXml = processor.ProcessService.GetProcessWithoutLogDocument(processor.RegistryProcessID).OriginalDocument;
                    }
                }
            }
            value.TorrelioJob = processor.TorrelioJob;
            value.RegistryProcessID = processor.RegistryProcessID;
            value.DocumentKey = processor.DocumentKey;
            value.DocumentNumber = processor.DocumentNumber;
            // FilterSend with a positive connectionId loads that connection directly by id,
            // bypassing the job's links. Otherwise GetOutPutConnection resolves it by type. There,
            // 0 is not treated like -1, so within a link group only a connection with id 0 would
            // match.
            if (type == ProcessorEnum.FilterSend && connectionId > 0)
                value.OutputConnection = OutputConnectionManager.Instance.GetOutputConnection(connectionId);
            else
                value.OutputConnection = GetOutPutConnection(processor, connectionType, connectionId);//load espefico para cada Connection
            value.LogDocID = processor.LogDocID;
            value.ReProcess = processor.ReProcess;
            value.eAutXml = processor.eAutXml;
            value.ExtraDoc = processor.ExtraDoc;
            value.DocSearchProtocol = processor.DocSearchProtocol;
            value.StartDateInSendQueue = processor.StartDateInSendQueue;
            return value;
        }

        /// <summary>
        /// Método que cria os processos de consulta, devendo ser utilizada ao invés da linha: 
        /// JalvaTec.Services.Business.Processor.Core.IProcessor processorNFe = JalvaTec.Services.Business.Processor.Core.ProcessorFactory.Instance.CreateProcessor(kind, Processor);
        /// que existia em todos os processos de consulta.
        /// </summary>
        /// <param name="processor">Processador pai</param>
        /// <param name="consultProcessKind"></param>
        /// <param name="kindConsult"></param>
        /// <param name="sameTransactionMethods"></param>
        /// <returns>O novo processador criado, base para a consulta que deve ser realizada.</returns>
        public static IProcessor CreateConsultProcess(ProcessorVO processor, ProcessorEnum consultProcessKind, string kindConsult, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Stays empty for any kind other than the three consult kinds, since the switch has no
            // default; the process record is then created with an empty document.
            string eXmlConsult = string.Empty;
            switch (consultProcessKind)
            {
                // Each consult kind casts the job link's output connection to its own family's
                // connection class, so a connection of another class throws InvalidCastException.
                // The parent's DocumentKey identifies the document to consult.
                case ProcessorEnum.NFeConsult:
                    eXmlConsult = HelperXml.CreateXmlConsult(
                        (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection, processor.DocumentKey, kindConsult);
                    break;
                case ProcessorEnum.CTeConsult:
                    eXmlConsult = HelperXml.CreateXmlConsultCTe(
                        (JalvaTec.Services.Business.OutputConnection.CteConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection, processor.DocumentKey, kindConsult);
                    break;
                case ProcessorEnum.MDFeConsult:
                    eXmlConsult = HelperXml.CreateXmlConsultMDFe(
                        (JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection, processor.DocumentKey, kindConsult);
                    break;
            }

            // The new record starts as NotProcessed and points back at the parent through
            // RegistryProcessID, which takes the parent's ProcessID. Job and connection ids come
            // from the parent's job.
            NewProcessVO processconsult = new NewProcessVO();
            processconsult.DocumentDeCompressed = eXmlConsult;
            processconsult.ProcessorType = consultProcessKind;
            processconsult.Status = NewProcessStatus.NotProcessed;
            processconsult.RegistryProcessID = processor.ProcessID;
            processconsult.JobID = processor.TorrelioJob.id;
            processconsult.ConnectionID = processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id;
            // Appended to the caller's list, so the insert runs together with whatever DAO calls
            // the caller has already queued. The caller's list keeps this extra item afterwards.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processconsult));


            // All queued methods run here. ProcessID is read from processconsult only after this
            // call, when it is handed to the new processor.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            // The parent's eXml is overwritten with the consult XML before copying, so the new
            // processor carries the consult document. The caller's processor also holds the
            // consult XML afterwards.
            processor.eXml = eXmlConsult;
            // Two-argument overload, so the connection is resolved by type with no specific id.
            ProcessorVO ProcessorConsult = GetSpecificProcessor(consultProcessKind, processor);
            // Replaces the ProcessID copied from the parent with the id of the new consult record.
            ProcessorConsult.ProcessID = processconsult.ProcessID;
            IProcessor processorNFe = ProcessorFactory.Instance.CreateProcessor(consultProcessKind, ProcessorConsult);
            // Enqueued on the parent's queue manager and also returned to the caller.
            processor.QueueManager.Enqueue(processorNFe);
            return processorNFe;
        }

        /// <summary>
        /// Picks the output connection of the wanted type from the processor's job links. The
        /// link's own connection wins when its type matches, and connectionId is then ignored. A
        /// link group is scanned for the first child of that type, also matching the id unless
        /// connectionId is -1. A single link of another type returns its connection anyway.
        /// Example: a group holding File id 7 and File id 9, asked for File with id 9, skips 7 and
        /// returns 9; asked with -1, it returns 7.
        /// </summary>
        public static OutputConnectionVO GetOutPutConnection(ProcessorVO processor, OutputConnectionType type, int connectionId)
        {
            OutputConnectionVO outPut = null;
            if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection.ConnectionType == type)
                return processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            else
            {
                if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO item in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        if (item.OutputConnection.ConnectionType == type)
                        {
                            if (connectionId != -1)
                            {
                                if (item.OutputConnection.id == connectionId)
                                {
                                    outPut = item.OutputConnection;
                                    break;
                                }
                            }
                            else
                            {
                                outPut = item.OutputConnection;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A non-group link has only one connection, so it is returned even though its
                    // type differs from the one asked for.
                    outPut = processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                }
                // Null here when a group has no child of the wanted type, or none with the
                // requested id.
                return outPut;
            }
        }               

        /// <summary>
        /// Método a ser utilizado pelo Contingency Process apenas, quando houver a necessidade de pegar um processo completo
        /// que não está em memória e ainda não foi processado através do ID e refatorar os objetos para serem processados
        /// é de extrema necessidade do Lote para projetos de alta memória.
        /// </summary>
        /// <param name="processId">Id do processo a ser recuperado</param>
        /// <param name="job">Job que pode ser: FormJob ou NFeJob</param>
        /// <returns>Retorna um processador completo para envio de contingência</returns>
        public static IProcessor GetCompleteProcessor(long processId, TorrelioJobVO job, QueueManager queueManager, LowMemoryLot lote = null, long logdocid = 0)
        {
            // Loads the stored process through the shared service. Its document, keys, ids and
            // processor type rebuild a processor that was not kept in memory.
            var process = _processService.GetProcess(processId);
            var processor = new ProcessorVO();
            processor.eXml  = process.Document;            
            processor.ExtraDoc = process.ExtraDoc;
            // Starts with the job link's own connection; GetSpecificProcessor later resolves the
            // connection again by processor type.
            processor.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
            processor.ProcessID = process.ProcessID;
            processor.ProcessDataID = process.ProcessDataID;
            processor.DocumentKey = process.DocumentKey;
            // Depends on eXml being set above, since the document number is read from the XML
            // itself.
            processor.DocumentNumber = HelperXml.GetIdentifyRegister(processor.eXml).Value;
            // Every processor rebuilt here is flagged as contingency, and GetSpecificProcessor
            // copies the flag onto the specific processor.
            processor.IsContingency = true;
            processor.TorrelioJob = job;
            processor.InputFileName = process.InputFileName;
            processor.LogDocID = process.LogDocId;            
            processor.RegistryProcessID = process.RegistryProcessID;
            processor.QueueManager = queueManager;
            // Without a lot, the send-queue start date is DateTime.MinValue.
            processor.StartDateInSendQueue = lote != null ? lote.StarDateInSendQueue : DateTime.MinValue;

            // The processor type stored with the process chooses both the VO subtype and the
            // factory's processor kind.
            var _processorVO = GetSpecificProcessor(process.ProcessorType, processor);
            var newProcessor = ProcessorFactory.Instance.CreateProcessor(process.ProcessorType, _processorVO);

            return newProcessor;
        }
    }
}

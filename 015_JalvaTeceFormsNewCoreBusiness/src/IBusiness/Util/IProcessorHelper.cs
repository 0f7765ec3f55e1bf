/*
 * Declares the helper that turns processors into ProcessVO records and DTOs: creating integration
 * processes while finalizing the current one, schema-fail ERP integration, FDF store and forms
 * receive processes, and building Forms, Cold and generic processor DTOs. In GetProcessVO and
 * VerifyProcessForAutoReprocess the HQL form takes ids where the plain one takes loaded objects;
 * the other HQL-suffixed members keep the plain signature.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using Spring.Core;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Processor Helper, as ProcessorHelper (015) implements it.
    /// </summary>
    public interface IProcessorHelper
    {
        /// <summary>
        /// The three overloads add, in turn, a base integration ProcessVO and then a process data
        /// id.
        /// </summary>
        void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, IProcessorDTO processor);
        void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, ProcessVO baseIntegrationProcess, IProcessorDTO processor);
        void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, ProcessVO baseIntegrationProcess, IProcessorDTO processor, long processDataId);
        void CreateERPIntegrationProcessForSchemaFail(IProcessor sendProcessor, ILog log, ITransactionMethodsManager transactionMethodsManager = null);
        void CreateERPIntegrationProcessForSchemaFailHQL(IProcessor sendProcessor, ILog log, ITransactionMethodsManager transactionMethodsManager = null);
        ProcessVO CreateStoreFDFProcessor(IProcessorDTO process);
        void InsertStatusPrintedDocument(List<IProcessorDTO> processorsList);
        void CreateFormsReceiveProcessors(FormConnectionVO alternativeConnection, Dictionary<IReceivePrintProcessDTO, ProcessVO> formsReceiveProcessDic, List<IProcessorDTO> processorsList);
        List<ProcessVO> GetListProcess(List<IProcessor> processors);
        /// <summary>
        /// xmlData is passed by ref, so the caller must supply an assignable variable and may find
        /// it replaced after the call; later overloads add flags for dynamic printer choice,
        /// contingency tpEmis and notGenerateXmlData.
        /// </summary>
        IFormsProcessorDTO GetFormsProcessorDTO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData);
        IFormsProcessorDTO GetFormsProcessorDTO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis);
        IFormsProcessorDTO GetFormsProcessorDTO(ProcessDataVO processData, IProcessor newProcessor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis);
        IFormsProcessorDTO GetFormsProcessorDTO(IProcessorDTO processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis, bool notGenerateXmlData);
        IFormsProcessorDTO GetFormsProcessorDTOHQL(IProcessorDTO processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis, bool notGenerateXmlData);
        IProcessorDTO GetProcessorDTO(IProcessor processor);
        IProcessorDTO GetProcessorDTO(IProcessor processor, bool chooseDynamicPrinter);
        IColdUpdateProcessorDTO GetColdUpdateProcessorDTO(IProcessor processor, OutputConnectionVO outConn, string referencedDocumentKey, long logDocId);
        IColdProcessorDTO GetNullifyColdProcessorDTO(IProcessorDTO processor, OutputConnectionVO outConn);
        /// <summary>
        /// Unlike the Forms builders, the HQL and nullify choices are optional flags here, both
        /// false when omitted.
        /// </summary>
        IColdProcessorDTO GetColdProcessorDTO(IProcessorDTO processor, OutputConnectionVO outConn, ref string xmlData, bool isHQL = false, bool isNullify = false);
        /// <summary>
        /// Takes a connection id and a nullable log document id where GetProcessVO below takes the
        /// connection, process data, log document and registry process objects.
        /// </summary>
        ProcessVO GetProcessVOHQL(long outConnectionId, ProcessorEnum type, IProcessorDTO processor, long processDataId, long? logDocumentId, long registryProcessId);
        ProcessVO GetProcessVO(OutputConnectionVO outConn, ProcessorEnum type, IProcessorDTO processor, ProcessDataVO processData, LogDocumentVO logDocument, ProcessVO registryProcess);
        ProcessVO GetProcessVO(OutputConnectionVO outConn, ProcessorEnum type, IProcessorDTO processor);
        ProcessVO GetProcessVO(ProcessVO baseProcess);
        ProcessVO GetColdCancProcessVO(ColdConnectionVO outConn, string xmlCanc, IProcessor processor);
        /// <summary>
        /// The generic type must implement IProcessorDTO, so the caller picks which DTO type comes
        /// back.
        /// </summary>
        T CreateDefaultProcessorDTOByProcess<T>(ProcessVO process, IQueueManager queueManager) where T : IProcessorDTO;
        /// <summary>
        /// Argument order differs from the plain overload below: here processId, cStat, logDocId,
        /// log; there cStat, log, then the loaded process and log document.
        /// </summary>
        void VerifyProcessForAutoReprocessHQL(long processId, int cStat, long logDocId, ILog log);
        void VerifyProcessForAutoReprocess(int cStat, ILog log, ProcessVO process, LogDocumentVO logDocument);
        /// <summary>
        /// Both connection arguments are optional: connection defaults to null and connectionId to
        /// -1.
        /// </summary>
        IProcessorDTO GetSpecificProcessor(ProcessorEnum type, IProcessorDTO processor, OutputConnectionVO connection = null, long connectionId = -1);
        void CreatePendingProcessors(ProcessVO processvo, JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IQueueManager queueManager, ILog log);
    }
}

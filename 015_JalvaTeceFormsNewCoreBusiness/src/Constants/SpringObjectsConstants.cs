/*
 * Holds the string ids used to look objects up in the Spring container, and maps job activity
 * types to those ids. GetProcessorNameByType resolves a ProcessorEnum only for CTe jobs, where
 * several enum values fold onto one processor name. Anything else yields an empty string rather
 * than an error. GetAdapterNameByType maps three CTe adapter kinds to literal names and throws for
 * any other. A lookup by one of these values finds an object only if the Spring configuration
 * declares that exact id.
 */
namespace JalvaTec.eForms.New.Core.Business.Constants
{
    using System;
    using Model.Enum;
    using Model.VO.Job;

    /// <summary>
    /// Most constants equal their own identifier, so member name and object id match.
    /// ProcessBatchesService holds "ProcessBatchService" and SessionFactory holds
    /// "NHibernateSessionFactory", so searching for the member name as a string will not find those
    /// ids.
    /// </summary>
    public static class SpringObjectsConstants
    {
        #region Managers

        public const String AbortManager = "AbortManager";
        public const String AbortRequestsManager = "AbortRequestsManager";
        public const String ADeQueueManager = "ADeQueueManager";
        public const String ADeStatusManager = "ADeStatusManager";
        public const String AutomateService = "AutomateService";
        public const String B2BHelper = "B2BHelper";
        public const String B2BHelperCTe = "B2BHelperCTe";
        public const String BatchService = "BatchService";

        /// <summary>
        /// Returned for CTe jobs asking for either ColdSend or CTeColdSend, although the name has
        /// no CTe prefix.
        /// </summary>
        public const String ColdSendProcessor = "ColdSendProcessor";
        /// <summary>
        /// GetProcessorNameByType returns this for ColdUpdate and the next constant for
        /// ColdUpdateRelated, two distinct processors, both without the CTe prefix.
        /// </summary>
        public const String ColdUpdateProcessor = "ColdUpdateProcessor";
        public const String ColdUpdateRelatedProcessor = "ColdUpdateRelatedProcessor";
        public const String ConnectorDatabaseInputManager = "ConnectorDatabaseInputManager";
        public const String ConnectorProcessDistributor = "ConnectorProcessDistributor";
        public const String ConnectorServiceThreadManager = "ConnectorServiceThreadManager";
        public const String ContingencySeriesService = "ContingencySeriesService";
        public const String CTeAbortManager = "CTeAbortManager";
        public const String CTeAbortProcessor = "CTeAbortProcessor";
        public const String CTeAdjustProcessor = "CTeAdjustProcessor";
        public const String CTeAutomateManager = "CTeAutomateManager";
        public const String CTeBatchProcessor = "CTeBatchProcessor";
        public const String CTeBatchQueueManager = "CTeBatchQueueManager";
        public const String CTeCancelEventProcessor = "CTeCancelEventProcessor";
        /// <summary>
        /// The only value mapped here is CTeInutilizacao, while CTeCancelEvent resolves to
        /// CTeCancelEventProcessor instead.
        /// </summary>
        public const String CTeCancelOrInutProcessor = "CTeCancelOrInutProcessor";
        public const String CTeCCeEventProcessor = "CTeCCeEventProcessor";
        public const String CTeConsultProcessor = "CTeConsultProcessor";
        public const String CTeMultiModalEventProcessor = "CTeMultiModalEventProcessor";
        public const String CTeDeliveryReceiptEventProcessor = "CTeDeliveryReceiptEventProcessor";
        public const String CTeCancDeliveryReceiptEventProcessor = "CTeCancDeliveryReceiptEventProcessor";
        public const String CTeColdSendEventProcessor = "CTeColdSendEventProcessor";
        public const String CTeColdSendNullifyProcessor = "CTeColdSendNullifyProcessor";
        /// <summary>
        /// Target of four enum values for CTe jobs: CTeContingency, CTeContingencySendPendingBatch,
        /// CTeSendBatchData and EletronicSendProcessorSVCAN.
        /// </summary>
        public const String CTeContingencyProcessor = "CTeContingencyProcessor";
        public const String CTeConnectionService = "CTeConnectionService";
        /// <summary>
        /// Returned both for CTeConnectorFilter and for the generic XMLFilter value.
        /// </summary>
        public const String CTeConnectorFilterProcessor = "CTeConnectorFilterProcessor";
        public const String CTeEPECEventProcessor = "CTeEPECEventProcessor";
        public const String CTeInsucessEventProcessor = "CTeInsucessEventProcessor";
        public const String CTeCancelInsucessEventProcessor = "CTeCancelInsucessEventProcessor";
        public const String CTeEpecPrintManager = "CTeEpecPrintManager";
        /// <summary>
        /// Returned both for CTeIntegration and for Validation_Process.
        /// </summary>
        public const String CTeIntegrationProcessor = "CTeIntegrationProcessor";
        public const String CTeNullifyProcessor = "CTeNullifyProcessor";
        public const String CTeReceiveProcessor = "CTeReceiveProcessor";
        public const String CTeSendProcessor = "CTeSendProcessor";
        public const String CTePaymentLinkEventProcessor = "CTePaymentLinkEventProcessor";
        public const String CTeCancelPaymentLinkEventProcessor = "CTeCancelPaymentLinkEventProcessor";
        public const String DatabaseAccessFacade = "DatabaseAccessFacade";
        public const String DatabaseInputConnectionService = "DatabaseInputConnectionService";
        public const String DefaultExecutorManager = "DefaultExecutorManager";
        public const String DefaultReadFiles = "DefaultReadFiles";
        public const String DynamicDatabaseInputService = "DynamicDatabaseInputService";
        public const String ColdConnectionService = "ColdConnectionService";
        public const String ERPIntegrationManager = "ERPIntegrationManager";
        public const String EventBatchService = "EventBatchService";
        public const String EventsExecutorManager = "EventsExecutorManager";
        public const String EventsHelper = "EventsHelper";
        public const String EventsHelperCTe = "EventsHelperCTe";
        public const String EventsReadFiles = "EventsReadFiles";
        public const String EventService = "EventService";
        public const String EpecPendingSyncManager = "EpecPendingSyncManager";
        public const String EpecPrintManager = "EpecPrintManager";
        public const String FormsConnectionService = "FormsConnectionService";
        public const String FormsBatchQueueManager = "FormsBatchQueueManager";
        /// <summary>
        /// A CTe job resolves to this shared name from five enum values: Forms, Print, CTeProcessor
        /// and FormsBatchSend. Renaming it changes every one of those lookups at once.
        /// </summary>
        public const String FormsBatchSendProcessor = "FormsBatchSendProcessor";
        public const String FormsServerErrorManager = "FormsServerErrorManager";
        public const String FormularyService = "FormularyService";
        public const String FormularySettingsService = "FormularySettingsService";
        public const String FSDAPrintBlockerManager = "FSDAPrintBlockerManager";
        public const String GarbageCollectorManager = "GarbageCollectorManager";
        public const String InputConnectionService = "InputConnectionService";
        public const String InstanceService = "InstanceService";
        public const String IntegrationHelper = "IntegrationHelper";
        public const String JobService = "JobService";
        public const String JobThreadManager = "JobThreadManager";
        public const String LogDocumentActionService = "LogDocumentActionService";
        public const String LogDocumentMessageService = "LogDocumentMessageService";
        public const String LogDocumentPrintService = "LogDocumentPrintService";
        public const String LogDocumentService = "LogDocumentService";
        public const String LogDocumentStatusService = "LogDocumentStatusService";
        public const String LogFilterDocumentService = "LogFilterDocumentService";
        public const String MessagesService = "MessagesService";
        public const String OutputConnectionHelper = "OutputConnectionHelper";
        public const String OutputConnectionManager = "OutputConnectionManager";
        public const String OutputConnectionService = "OutputConnectionService";
        public const String OutputConnectionStatusService = "OutputConnectionStatusService";
        public const String ParametersService = "ParametersService";
        public const String PendingProcessManager = "PendingProcessManager";
        public const String PrintControlManager = "PrintControlManager";
        public const String ProcessADeSendQueue = "ProcessADeSendQueue";
        public const String ProcessADeConsultQueue = "ProcessADeConsultQueue";
        public const String ProcessADeReturnQueue = "ProcessADeReturnQueue";
        /// <summary>
        /// The member name is plural but the id is singular, and lookups use the value.
        /// </summary>
        public const String ProcessBatchesService = "ProcessBatchService";
        public const String ProcessCanInuQueue = "ProcessCanInuQueue";
        public const String ProcessColdQueue = "ProcessColdQueue";        
        public const String ProcessConsultIntegrationQueue = "ProcessConsultIntegrationQueue"; 
        public const String ProcessContingencyBatchQueue = "ProcessContingencyBatchQueue";
        public const String ProcessDataService = "ProcessDataService";
        public const String ProcessFilterQueue = "ProcessFilterQueue";
        public const String ProcessIntegrationQueue = "ProcessIntegrationQueue";
        public const String CTeProcessNormalBatchQueue = "CTeProcessNormalBatchQueue";
        public const String ProcessNormalInsertedInBatchQueue = "ProcessNormalInsertedInBatchQueue";
        public const String ProcessQueue = "ProcessQueue";
        public const String ProcessReceiveQueue = "ProcessReceiveQueue";
        public const String ProcessRetRecQueue = "ProcessRetRecQueue";
        public const String ProcessService = "ProcessService";
        public const String ProcessSVCBatchQueue = "ProcessSVCBatchQueue";
        public const String ProcessSVCInsertedInBatchQueue = "ProcessSVCInsertedInBatchQueue";
        public const String ProcessorHelper = "ProcessorHelper";
        public const String ProcessorHelperCTe = "ProcessorHelperCTe";
        public const String RemotingManager = "RemotingManager";
        public const String RepositoryManager = "RepositoryManager";
        public const String ServicesPool = "ServicesPool";
        /// <summary>
        /// The value is the NHibernateSessionFactory id, not the member name.
        /// </summary>
        public const String SessionFactory = "NHibernateSessionFactory";
        public const String SendPendingBatchManager = "SendPendingBatchManager";
        public const String StatisticsService = "StatisticsService";
        public const String TransactionMethodsManager = "TransactionMethodsManager";
        public const String WayConnectionService = "WayConnectionService";
        public const String XmlTxtInputConnectionService = "XmlTxtInputConnectionService";
        public const String XmlDataHelper = "XmlDataHelper";
        public const String XmlHelper = "XmlHelper";
        public const String XmlHelperCTe = "XmlHelperCTe";
        public const String PrinterService = "PrinterService";
        public const String PrinterKeyService = "PrinterKeyService";
        /// <summary>
        /// The value repeats the member name letter for letter, so the id looked up keeps exactly
        /// the spelling shown here.
        /// </summary>
        public const string ReprocessRejectedDococumentsManager = "ReprocessRejectedDococumentsManager";
        #endregion

        /// <summary>
        /// Busca o nome do Processador no Spring de acordo com a atividade na tabela TORRELIO_CONNECTOR_ACTIVITY
        /// </summary>
        /// <param name="processorEnum"></param>
        /// <returns></returns>
        public static string GetProcessorNameByType(ProcessorEnum processorEnum, TorrelioJobVO job)
        {
            // This type test gates the whole mapping. For a null job, or a job that is not a
            // TorrelioCteJobVO or a subtype of it, the switch is skipped and String.Empty is
            // returned. An empty result therefore means no processor name was found.
            if (job is TorrelioCteJobVO) //Spring CTe
            {
                // Grouped cases share one return. For example, a CTe job with CTeSendBatchData
                // yields "CTeContingencyProcessor", the same as CTeContingency. The switch has no
                // default, so an unlisted value falls through to the empty-string return.
                switch (processorEnum)
                {
                    // The executors ask for the filter of a claimed file or stored input as XMLFilter.
                    case ProcessorEnum.XMLFilter:
                    case ProcessorEnum.CTeConnectorFilter:
                        return CTeConnectorFilterProcessor;
                    case ProcessorEnum.CTeSend:
                        return CTeSendProcessor;
                    case ProcessorEnum.CTeReceive:
                        return CTeReceiveProcessor;
                    case ProcessorEnum.CTeColdSendEvent:
                        return CTeColdSendEventProcessor;
                    // The pending search builds every integration process as Validation_Process.
                    case ProcessorEnum.Validation_Process:
                    case ProcessorEnum.CTeIntegration:
                        return CTeIntegrationProcessor;
                    case ProcessorEnum.CTeCancelEvent:
                        return CTeCancelEventProcessor;
                    case ProcessorEnum.CTeCCeEvent:
                        return CTeCCeEventProcessor;
                    case ProcessorEnum.CTeMultiModalEvent:
                        return CTeMultiModalEventProcessor;
                    case ProcessorEnum.CTeDeliveryReceiptEvent:
                        return CTeDeliveryReceiptEventProcessor;
                    case ProcessorEnum.CTeCancDeliveryReceiptEvent:
                        return CTeCancDeliveryReceiptEventProcessor;
                    // Both values give the shared ColdSendProcessor. CTeColdSendEvent, handled
                    // above, resolves to a different processor.
                    case ProcessorEnum.ColdSend:
                    case ProcessorEnum.CTeColdSend:
                        return ColdSendProcessor;
                    case ProcessorEnum.CTeInutilizacao:
                        return CTeCancelOrInutProcessor;
                    case ProcessorEnum.CTeConsult:
                        return CTeConsultProcessor;
                    case ProcessorEnum.CTeNullify:
                        return CTeNullifyProcessor;
                    case ProcessorEnum.CTeAbort:
                        return CTeAbortProcessor;
                    // Batch sending is not CTe-specific: a CTe job still resolves to the shared
                    // forms batch processor, also when asked for as the forms, print or CTe
                    // forms processor (the forms queue, reprint and print managers).
                    case ProcessorEnum.Forms: case ProcessorEnum.Print: case ProcessorEnum.CTeProcessor:
                    // Moving a value out of this group changes which object its callers receive
                    // for CTe jobs.
                    case ProcessorEnum.FormsBatchSend:
                        return FormsBatchSendProcessor;
                    // A batch the SEFAZ didn't take is sent again by the contingency processor (the pending-batch
                    // manager asks for it as CTeSendBatchData, the executor's recovery as EletronicSendProcessorSVCAN).
                    case ProcessorEnum.CTeContingency: case ProcessorEnum.CTeContingencySendPendingBatch:
                    case ProcessorEnum.CTeSendBatchData: case ProcessorEnum.EletronicSendProcessorSVCAN:
                        return CTeContingencyProcessor;
                    case ProcessorEnum.ColdUpdateRelated:
                        return ColdUpdateRelatedProcessor;
                    case ProcessorEnum.ColdUpdate:
                        return ColdUpdateProcessor;
                    case ProcessorEnum.CTeAdjust:
                        return CTeAdjustProcessor;
                    case ProcessorEnum.CTeEPECEvent:
                        return CTeEPECEventProcessor;
                    // The returned name drops the word Event that the enum value carries.
                    case ProcessorEnum.CTeColdSendEventNullify:
                        return CTeColdSendNullifyProcessor;
                    case ProcessorEnum.CTeInsucessEvent:
                        return CTeInsucessEventProcessor;
                    case ProcessorEnum.CTeCancelInsucessEvent:
                        return CTeCancelInsucessEventProcessor;
                    case ProcessorEnum.CTePaymentLinkEvent:
                        return CTePaymentLinkEventProcessor;
                    case ProcessorEnum.CTeCancelPaymentLinkEvent:
                        return CTeCancelPaymentLinkEventProcessor;
                }//Spring CTe
            }
            // Reached by non-CTe jobs and by unlisted enum values alike, and no exception is
            // thrown in either case.
            return String.Empty;
        }

        /// <summary>
        /// Busca o nome do adapter no Spring de acordo com a atividade na tabela TORRELIO_CONNECTOR_ACTIVITY
        /// </summary>
        /// <param name="adapterEnum"></param>
        /// <returns></returns>
        public static string GetAdapterNameByType(AdapterTypeEnum adapterEnum)
        {
            // Unlike the processor mapping, this does not depend on the job and has a default
            // branch.
            switch (adapterEnum)
            {
                // Each returned literal equals the enum member's name and is written inline rather
                // than taken from a constant of this class.
                case AdapterTypeEnum.CTeConvertTXTAdapter:
                    return "CTeConvertTXTAdapter";
                case AdapterTypeEnum.CTeConvertXMLAdapter:
                    return "CTeConvertXMLAdapter";
                case AdapterTypeEnum.CTeXMLAdapter:
                    return "CTeXMLAdapter";
                default:
                    // Any other AdapterTypeEnum value, including one cast from an unlisted
                    // integer, throws a plain Exception. Adapter lookups therefore fail loudly
                    // where processor lookups fall back to an empty string.
                    throw new Exception("Adapter não cadastrado no spring.");
            }
        }
    }
}

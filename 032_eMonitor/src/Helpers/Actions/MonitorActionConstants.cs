/*
 * Holds the action names for processed documents, entry documents and the process manager as
 * shared string values. Callers compare against one definition instead of repeating literals.
 */
namespace eMonitor.Helpers.Actions
{
    public static class MonitorActionConstants
    {
        /// <summary>
        /// These are static fields rather than constants, so they cannot be used as attribute
        /// arguments or switch case labels.
        /// </summary>
        public static string ProcessedDocumentsCCeAction = "CreateCCe";
        public static string ProcessedDocumentsCancelAction = "CreateCancel";
        public static string ProcessedDocumentsRequestOfExtension = "CreateRequestOfExtension";
        public static string ProcessedDocumentsRequestOfExtensionCancel = "CreateRequestOfExtensionCancel";
        public static string ProcessedDocumentsPrint = "Print";
        public static string ProcessedDocumentsAbort = "Abort";
        public static string ProcessedDocumentsNullify = "CreateNullify";
        public static string ProcessedDocumentsReprocess = "Reprocess";
        public static string ProcessedDocumentsDownload = "Download";
        public static string ProcessedDocumentsReprintLog = "ReprintLog";
        public static string ProcessedDocumentsSearchDestEvents = "SearchDestEvents";
        public static string ProcessedDocumentsDisplayColumnFilterDest = "DisplayColumnFilterDest";
        public static string ProcessedDocumentsSearchThroughERPIdentifierField = "SearchThroughERPIdentifierField";
        public static string ProcessedDocumentsExport = "Export";
        public static string ProcessedDocumentsRequests = "Requests";
        public static string ProcessedDocumentsInterestedActorAction = "CreateInterestedActor";
        public static string ProcessedDocumentsInsuccess = "Insuccess";
        /// <summary>
        /// The value is spelled differently from the member name, so code that matches on strings
        /// must use the value as written.
        /// </summary>
        public static string ProcessedDocumentsCancelInsuccess = "CancelInsucces";
        /// <summary>
        /// This shares the value CreateFinancialEvents with EntryDocumentsFinancialEvents, so a
        /// check on the string alone cannot tell which document area the action came from.
        /// </summary>
        public static string ProcessedDocumentsFinancialEvents = "CreateFinancialEvents";
        public static string EntryDocumentsOperationConfirm = "OperationConfirm";
        public static string EntryDocumentsOperationUnknown = "OperationUnknown";
        public static string EntryDocumentsOperationNotConfirmed = "OperationNotConfirmed";
        public static string EntryDocumentsOperationKnowledge = "OperationKnowledge";
        public static string EntryDocumentsWaitingCanceling = "WaitingCanceling";
        public static string EntryDocumentsReprocessEntry = "ReprocessEntry";
        public static string EntryDocumentsSearchEvent = "SearchEvent";
        public static string EntryDocumentsDownloadEntry = "DownloadEntry";
        public static string EntryDocumentsVisualizeEntry = "VisualizeEntry";
        public static string EntryDocumentsServiceInDisagreement = "ServiceInDisagreementEntry";
        public static string EntryDocumentsCancelServiceInDisagreement = "CancelServiceInDisagreementEntry";
        public static string EntryDocumentsExport = "ExportEntry";
        public static string EntryDocumentsRequests = "RequestsEntry";
        public static string EntryDocumentsTransportOperationConfirm = "TransportOperationConfirm";
        public static string EntryDocumentsDFeConsult = "DFeConsult";
        public static string EntryDocumentsFinancialEvents = "CreateFinancialEvents";   
        /// <summary>
        /// Process manager names are short generic words such as Cancel and Events. They are
        /// distinct from the CreateCancel value used for processed documents, so the two areas do
        /// not collide on cancel.
        /// </summary>
        public static string ProcessManagerAuthorization = "Authorization";
        public static string ProcessManagerCancel = "Cancel";
        public static string ProcessManagerEvents = "Events";
        public static string ProcessManagerNullify = "Nullify";
        public static string ProcessManagerRejections = "Rejections";
        public static string ProcessManagerReprocessLastRejectedEvent = "ReprocessEventRejected";
        public static string ProcessManagerCreateAdjustProcess = "CreatePedAjust";
        public static string ProcessManagerReprocessB2B = "ReprocessB2B";
    }
}

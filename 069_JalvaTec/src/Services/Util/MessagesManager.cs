/*
 * Records processing history for a logged document: status rows, message rows and the log document
 * itself, all sent to the log document service. Two paths are offered. The Insert methods build
 * the value objects and call the service at once. The Add methods only append
 * DAOMethodInvocationItem entries to a caller-owned list, which the caller must run later so the
 * writes share one transaction. Most overloads just pick ids from a processor, a ProcessorVO or
 * raw values, and default the kind, status code and message code, before funnelling into a few
 * core methods. Those core methods share two steps: a rejection bookkeeping step keyed on the
 * status and cStat, and a description lookup that fills empty descriptions from the matching
 * message factory.
 */
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;

using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Util {

    /// <summary>
    /// Has no fields and every member is static. Each call resolves the log document service again
    /// from ConnectorServiceFactory, so nothing is cached between calls.
    /// </summary>
    public class MessagesManager {

        /// <summary>
        /// Takes the ids directly and passes -1 as cStat, so the rejection step in the core method
        /// never runs for this overload. The message code is generalMessage.GetHashCode().
        /// </summary>
        public static void InsertLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, Messages generalMessage,
                                                         StatusMessages messageStatus) {
            InsertLogMessageAndStatus(processID, logDocID, status, MessageFactoryType.Geral, messageStatus, -1, generalMessage.GetHashCode());
        }

        /// <summary>
        /// Reads both ids from processor.ProcessorData, so the processor must be non-null and carry
        /// them. The message status defaults to Informativo.
        /// </summary>
        public static void InsertLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, Messages generalMessage,
                                                    StatusMessages messageStatus = StatusMessages.Informativo) {
            InsertLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, MessageFactoryType.Geral, messageStatus, -1, generalMessage.GetHashCode());
        }

        /// <summary>
        /// Like the overload above, but forwards cStat. A rejection-type status with cStat of 0 or
        /// more therefore also updates the document's last rejection.
        /// </summary>
        public static void InsertLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, Messages generalMessage, StatusMessages messageStatus, int cStat) {
            InsertLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, MessageFactoryType.Geral, messageStatus, cStat, generalMessage.GetHashCode());
        }

        /// <summary>
        /// The kind chosen here is used twice: it picks the factory for the description lookup and
        /// it is stored as the rejection kind. The code still comes from generalMessage.
        /// </summary>
        public static void InsertLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, MessageFactoryType kind, Messages generalMessage, StatusMessages messageStatus, int cStat)
        {
            InsertLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, kind, messageStatus, cStat, generalMessage.GetHashCode());
        }

        /// <summary>
        /// With no Messages value, cStat serves as both the status code and the message code. For
        /// example, kind NFe with cStat 539 stores code 539, and when a lookup happens the
        /// description is the NFe factory text for 539.
        /// </summary>
        public static void InsertLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, MessageFactoryType kind, StatusMessages messageStatus, int cStat, string msgDescription = null) {
            InsertLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, kind, messageStatus, cStat, cStat, msgDescription);
        }

        /// <summary>
        /// Same pairing of cStat as message code, with raw ids. No description is passed, so
        /// GetMsgDescription may fill one in.
        /// </summary>
        public static void InsertLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, MessageFactoryType kind, StatusMessages messageStatus, int cStat)
        {
            InsertLogMessageAndStatus(processID, logDocID, status, kind, messageStatus, cStat, cStat);
        }
        /// <summary>
        /// Core of the immediate status-plus-message path. It runs the rejection step, builds one
        /// status row and one message row for the same document and process, fills a missing
        /// description, and hands both rows to the service in a single call.
        /// </summary>
        public static void InsertLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, MessageFactoryType kind, StatusMessages messageStatus, int cStat, int msgCode, string msgDescription = null) {
            // The rejection step makes its own service call before the combined insert. It is
            // therefore written even if the insert below throws.
            InsertLastRejectionAndRejectionKind(logDocID, status, kind, cStat);
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentStatusVO logDocStatus = new LogDocumentStatusVO {
                Kind = status,
                ProcessId = processID,
                StatusDate = DateTime.Now,
                DocumentId = logDocID,
                CStat = cStat,
            };
            // The lookup only changes the description. A caller-supplied non-empty text is always
            // kept as given.
            msgDescription = GetMsgDescription(kind, msgCode, msgDescription);
            // MessageType is not set on this object, so it keeps the value object's default. The
            // queued core method sets it explicitly.
            LogDocumentMessageVO logDocMessage = new LogDocumentMessageVO {
                DocumentId = logDocID,
                MessageDate = DateTime.Now,
                Kind = kind,
                ProcessId = processID,
                Status = messageStatus,
                MessageCode = msgCode,
                MessageDesc = msgDescription
            };

            // Status and message go to the service together. Their timestamps come from two
            // separate DateTime.Now reads, so they can differ slightly.
            logDocumentService.InsertLogMessageAndStatus(logDocStatus, logDocMessage);
        }

        /// <summary>
        /// Start of the queued family: nothing is written here, and items are appended to
        /// sameTransactionMethods for the caller to execute. The list must be non-null, or the Add
        /// call in the core method throws NullReferenceException.
        /// </summary>
        public static void AddLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, Messages generalMessage,
                                                          StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessageAndStatus(processID, logDocID, status, MessageFactoryType.Geral, messageStatus, -1, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Processor-based queued variant with no status code (-1), so no rejection bookkeeping.
        /// The message code comes from generalMessage.
        /// </summary>
        public static void AddLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, Messages generalMessage,
                                                            StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, MessageFactoryType.Geral, messageStatus, -1, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Takes a raw msgCode instead of a Messages value, for codes that have no enum member.
        /// cStat is -1.
        /// </summary>
        public static void AddLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, int msgCode, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods) {
            AddLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, MessageFactoryType.Geral, messageStatus, -1, msgCode, sameTransactionMethods);
        }

        /// <summary>
        /// Raw-id twin of the overload above, with the same -1 status code and general kind.
        /// </summary>
        public static void AddLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, int msgCode, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods) {
            AddLogMessageAndStatus(processID, logDocID, status, MessageFactoryType.Geral, messageStatus, -1, msgCode, sameTransactionMethods);
        }

        /// <summary>
        /// Forwards cStat, so a rejection status here also updates the last rejection immediately,
        /// even though the status and message rows are only queued.
        /// </summary>
        public static void AddLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status,Messages generalMessage,
                                                  StatusMessages messageStatus, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, MessageFactoryType.Geral, messageStatus, cStat, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Caller picks the kind, which sets both the description factory and the stored rejection
        /// kind. The code comes from generalMessage.
        /// </summary>
        public static void AddLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, MessageFactoryType kind, Messages generalMessage,
                                                          StatusMessages messageStatus, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, kind, messageStatus, cStat, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Passes cStat as both status code and message code, and also forwards messageType to the
        /// queued message row.
        /// </summary>
        public static void AddLogMessageAndStatus(IProcessor processor, LogDocumentStatusEnum status, MessageFactoryType kind,
                                                          StatusMessages messageStatus, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null, MessageType messageType = MessageType.Geral) {
            AddLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, status, kind, messageStatus, cStat, cStat, sameTransactionMethods, msgDescription, messageType);
        }



        /// <summary>
        /// Raw-id form of the cStat-as-message-code pairing. MessageType takes the core default,
        /// Geral.
        /// </summary>
        public static void AddLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, MessageFactoryType kind,
                                                 StatusMessages messageStatus, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessageAndStatus(processID, logDocID, status, kind, messageStatus, cStat, cStat, sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Raw ids with an explicit kind. The message code comes from generalMessage, not from
        /// cStat.
        /// </summary>
        public static void AddLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, MessageFactoryType kind, Messages generalMessage,
                                                  StatusMessages messageStatus, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessageAndStatus(processID, logDocID, status, kind, messageStatus, cStat, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Raw ids with the general kind fixed. The cStat is forwarded, so rejection bookkeeping
        /// can apply.
        /// </summary>
        public static void AddLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, Messages generalMessage,
                                                  StatusMessages messageStatus, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods,string msgDescription = null) {
            AddLogMessageAndStatus(processID, logDocID, status, MessageFactoryType.Geral, messageStatus, cStat, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Core of the queued status-plus-message path. It appends a status item and then a message
        /// item, so executing the list in order inserts the status before its message.
        /// </summary>
        public static void AddLogMessageAndStatus(long processID, long logDocID, LogDocumentStatusEnum status, MessageFactoryType kind,
                                                 StatusMessages messageStatus, int cStat, int msgCode, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null,MessageType messageType = MessageType.Geral) {
            // This step is not queued: it calls the service right away. The last rejection is
            // therefore stored even if the caller never runs the list or its transaction rolls
            // back.
            InsertLastRejectionAndRejectionKind(logDocID, status, kind, cStat);
            LogDocumentStatusVO logDocStatus = new LogDocumentStatusVO {
                Kind = status,
                ProcessId = processID,
                StatusDate = DateTime.Now,
                DocumentId = logDocID,
                CStat = cStat,
            };
            // The status item is added first, so it precedes the message in the list.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertLogMessageStatus, logDocStatus));

            // Same lookup as the immediate path. An empty string counts as missing, just like
            // null.
            msgDescription = GetMsgDescription(kind, msgCode, msgDescription);
            LogDocumentMessageVO logDocMessage = new LogDocumentMessageVO {
                DocumentId = logDocID,
                MessageDate = DateTime.Now,
                Kind = kind,
                ProcessId = processID,
                Status = messageStatus,
                MessageCode = msgCode,
                MessageDesc = msgDescription,
                MessageType = messageType
            };

            // The message item carries messageType, which defaults to Geral when callers omit it.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertLogMessage, logDocMessage));
        }

        /// <summary>
        /// Stores the document's last rejection code and kind only for rejection-type outcomes that
        /// carry a real status code. Callers use -1 to mean no code.
        /// </summary>
        private static void InsertLastRejectionAndRejectionKind(long logDocID, LogDocumentStatusEnum status, MessageFactoryType kind, int cStat) {
            // Both conditions must hold. Status Rejected with cStat 301 qualifies. Status Rejected
            // with cStat -1 is skipped, and so is any non-rejection status even with cStat 100. A
            // cStat of 0 passes the test.
            if (cStat > -1 && status.IsEqualsAny(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.RejectedByADe, LogDocumentStatusEnum.EPECRejected, LogDocumentStatusEnum.SchemaFail)) {
                ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                // Convert.ToInt16 throws OverflowException for a cStat above 32767, and that
                // exception reaches the caller before any status or message is written.
                logDocumentService.SetLastRejectionAndRejectionKind(logDocID, Convert.ToInt16(cStat), kind);
            }
        }


        /// <summary>
        /// Message-only immediate write, with no status row and no rejection step. The status
        /// defaults to Informativo.
        /// </summary>
        public static void InsertLogMessage(IProcessor processor, Messages generalMessage, StatusMessages messageStatus = StatusMessages.Informativo, string msgDescription = null) {
            InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), msgDescription);
        }

        /// <summary>
        /// Processor-based message-only write with an explicit kind and raw code.
        /// </summary>
        public static void InsertLogMessage(IProcessor processor, MessageFactoryType kind, StatusMessages messageStatus, int msgCode, string msgDescription = null) {
            InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, kind, messageStatus, msgCode, msgDescription);
        }

        /// <summary>
        /// ProcessorVO holds ProcessID and LogDocID directly, unlike IProcessor, which reaches them
        /// through ProcessorData.
        /// </summary>
        public static void InsertLogMessage(ProcessorVO processor, Messages generalMessage, StatusMessages messageStatus, string msgDescription = null)
        {
            InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), msgDescription);
        }

        public static void InsertLogMessage(ProcessorVO processor, MessageFactoryType kind, StatusMessages messageStatus, int msgCode, string msgDescription = null)
        {
            InsertLogMessage(processor.ProcessID, processor.LogDocID, kind, messageStatus, msgCode, msgDescription);
        }

        /// <summary>
        /// Raw-id variant with the general kind; the status defaults to Informativo.
        /// </summary>
        public static void InsertLogMessage(long processID, long logDocID, Messages generalMessage, StatusMessages messageStatus = StatusMessages.Informativo, string msgDescription = null)
        {
            InsertLogMessage(processID, logDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), msgDescription);
        }
        /// <summary>
        /// Same as above, but forwards messageType instead of leaving it at Geral.
        /// </summary>
        public static void InsertLogMessage(long processID, long logDocID, Messages generalMessage, StatusMessages messageStatus, MessageType messageType, string msgDescription = null)
        {
            InsertLogMessage(processID, logDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), msgDescription, messageType);
        }

        /// <summary>
        /// Core of the immediate message-only path. It fills the description, builds the message
        /// row and sends it in one service call.
        /// </summary>
        public static void InsertLogMessage(long processID, long logDocID, MessageFactoryType kind, StatusMessages messageStatus, int msgCode, string msgDescription = null, MessageType messageType = MessageType.Geral) {
            msgDescription = GetMsgDescription(kind, msgCode, msgDescription);
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentMessageVO logDocMessage = new LogDocumentMessageVO {
                DocumentId = logDocID,
                MessageDate = DateTime.Now,
                ProcessId = processID,
                Status = messageStatus,
                Kind = kind,
                MessageCode = msgCode,
                MessageDesc = msgDescription,
                MessageType = messageType
            };

            logDocumentService.InsertLogMessage(logDocMessage);
        }

        /// <summary>
        /// Returns the description to store. A lookup happens only when the central configuration
        /// flag is set and the caller gave no text. Otherwise the argument comes back unchanged,
        /// which may be null.
        /// </summary>
        private static string GetMsgDescription(MessageFactoryType kind, int msgCode, string msgDescription) {
            // For example, with the central flag set, kind NFe, code 204 and a null description,
            // the result is MessageFactory.NFe.GetMessage(204). If the flag is off, null stays
            // null.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && string.IsNullOrEmpty(msgDescription)) {
                switch (kind) {
                    case MessageFactoryType.ADe:
                        msgDescription = MessageFactory.ADe.GetMessage(msgCode);
                        break;
                    case MessageFactoryType.CTe200:
                        msgDescription = MessageFactory.CTe200.GetMessage(msgCode);
                        break;
                    case MessageFactoryType.Geral:
                        msgDescription = MessageFactory.Geral.GetMessage(msgCode);
                        break;
                    case MessageFactoryType.MDFe:
                        msgDescription = MessageFactory.MDFe.GetMessage(msgCode);
                        break;
                    case MessageFactoryType.NFe:
                        msgDescription = MessageFactory.NFe.GetMessage(msgCode);
                        break;
                    // Kinds without a case here are left untouched, so their description stays
                    // null or empty.
                    default:
                        break;
                }
            }
            return msgDescription;
        }

        /// <summary>
        /// Queued message-only write with an explicit kind and raw code. No status row is added and
        /// no rejection step runs.
        /// </summary>
        public static void AddLogMessage(IProcessor processor, MessageFactoryType kind, StatusMessages messageStatus, int msgCode, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, kind, messageStatus, msgCode, sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Queued message-only write with the general kind. The code comes from generalMessage.
        /// </summary>
        public static void AddLogMessage(IProcessor processor, Messages generalMessage, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// ProcessorVO counterpart of the overload above.
        /// </summary>
        public static void AddLogMessage(ProcessorVO processor, Messages generalMessage, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null)
        {
            AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }
        /// <summary>
        /// Same as above, and also forwards messageType.
        /// </summary>
        public static void AddLogMessage(ProcessorVO processor, Messages generalMessage, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, MessageType messageType, string msgDescription = null)
        {
            AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription, messageType);
        }

        public static void AddLogMessage(long processID, long logDocID, Messages generalMessage, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null) {
            AddLogMessage(processID, logDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription);
        }

        /// <summary>
        /// Queued message-only write with a raw code and the general kind. No description is
        /// passed, so a lookup may fill it.
        /// </summary>
        public static void AddLogMessage(IProcessor processor, int msgCode, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods) {
            AddLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.Geral, messageStatus, msgCode, sameTransactionMethods);
        }

        public static void AddLogMessage(ProcessorVO processor, int msgCode, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods) {
            AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.Geral, messageStatus, msgCode, sameTransactionMethods);
        }

        /// <summary>
        /// Processor-based queued write that forwards both kind and messageType.
        /// </summary>
        public static void AddLogMessage(IProcessor processor, MessageFactoryType kind, StatusMessages messageStatus, int msgCode, List<DAOMethodInvocationItem> sameTransactionMethods, MessageType messageType, string msgDescription = null) {
            AddLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, kind, messageStatus, msgCode, sameTransactionMethods, msgDescription, messageType);
        }

        public static void AddLogMessage(IProcessor processor, Messages generalMessage, StatusMessages messageStatus, List<DAOMethodInvocationItem> sameTransactionMethods, MessageType messageType, string msgDescription = null)
        {
            AddLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), sameTransactionMethods, msgDescription, messageType);
        }
        /// <summary>
        /// Core of the queued message-only path. It appends exactly one InsertLogMessage item to
        /// the caller's list.
        /// </summary>
        public static void AddLogMessage(long processID, long logDocID, MessageFactoryType kind, StatusMessages messageStatus, int msgCode, List<DAOMethodInvocationItem> sameTransactionMethods, string msgDescription = null, MessageType messageType = MessageType.Geral)
        {
            msgDescription = GetMsgDescription(kind, msgCode, msgDescription);
            LogDocumentMessageVO logDocMessage = new LogDocumentMessageVO {
                DocumentId = logDocID,
                MessageDate = DateTime.Now,
                ProcessId = processID,
                Status = messageStatus,
                Kind = kind,
                MessageCode = msgCode,
                MessageDesc = msgDescription,
                MessageType = messageType
            };

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertLogMessage, logDocMessage));
        }

        /// <summary>
        /// Creates the log document for the processor's current document and returns its id. The id
        /// is read back from the value object after the service call, so any id the service assigns
        /// there is what the caller gets.
        /// </summary>
        public static long InsertLogDocument(IProcessor processor, DateTime emissionDate)
        {
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentVO logDocument = new LogDocumentVO {
                DocumentDate = DateTime.Now,
                EmissionDate = emissionDate != DateTime.MinValue ? emissionDate : DateTime.Now,
                DocumentKey = processor.ProcessorData.DocumentKey,
                DocumentNumber = processor.ProcessorData.DocumentNumber,
                JobId = processor.ProcessorData.TorrelioJob.id,
                ProcessID = processor.ProcessorData.ProcessID
            };

            // Always passes true with SendPendency, so this path never opts out of what that flag
            // controls. The string-based overload lets callers choose.
            logDocumentService.InsertLogDocument(logDocument, true, LogDocumentStatusEnum.SendPendency);
            return logDocument.DocumentId;
        }
        /// <summary>
        /// Passes DateTime.Now, so the emission date always equals the creation time.
        /// </summary>
        public static long InsertLogDocument(IProcessor processor) {
            return InsertLogDocument(processor, DateTime.Now);
        }

        /// <summary>
        /// Defaults to no emission date and the Finalized pending status.
        /// </summary>
        public static long InsertLogDocument(string docKey, string docNumber, int jobID) {
            return InsertLogDocument(docKey, docNumber, jobID, DateTime.MinValue, LogDocumentPendingStatusEnum.Finalized);
        }

        /// <summary>
        /// Same as above, but lets the caller choose the pending status.
        /// </summary>
        public static long InsertLogDocument(string docKey, string docNumber, int jobID, LogDocumentPendingStatusEnum documentStatus) {
            return InsertLogDocument(docKey, docNumber, jobID, DateTime.MinValue, documentStatus);
        }

        /// <summary>
        /// Core string-based creation of a log document. Optional values go straight onto the value
        /// object. logDocId presets DocumentId (0 when omitted), and insertSendPencencyStatus is
        /// forwarded with SendPendency.
        /// </summary>
        public static long InsertLogDocument(string docKey, string docNumber, int jobID, DateTime emissionDate, LogDocumentPendingStatusEnum documentStatus,
            string xPed = null, long logDocId = 0, bool insertSendPencencyStatus = true, string xDestName = null, string destCnpj = null, double totalValue = 0, double totalValueDFe = 0,
            string CNPJEmit = null ) {

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(CNPJEmit);
            // The docNumber argument is overwritten here by the number parsed from docKey. The
            // value the caller passed in is never stored.
            HelperXml.GetDocumentNumberFields(docKey, out string aa, out string cnpj, out string cnpjAlfa2, out docNumber, out string digVerif);
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentVO logDocument = new LogDocumentVO {
                DocumentId = logDocId,
                DocumentDate = DateTime.Now,
                DocumentKey = docKey,
                DocumentNumber = docNumber,
                JobId = jobID,
                PendingStatus = documentStatus,
                XPed = xPed,
                DestName = xDestName,
                Dest = destCnpj,
                TotalValue = totalValue,
                TotalValueDFe = totalValueDFe
            };

            // Unlike the processor overload, MinValue does not fall back to now here: EmissionDate
            // is simply left unassigned.
            if (emissionDate != DateTime.MinValue)
                logDocument.EmissionDate = emissionDate;

            logDocumentService.InsertLogDocument(logDocument, insertSendPencencyStatus, LogDocumentStatusEnum.SendPendency);
            return logDocument.DocumentId;
        }

        /// <summary>
        /// Status-only immediate write with no cStat. CStat keeps the value object's default and no
        /// rejection step runs.
        /// </summary>
        public static void InsertLogStatus(long processID, long logDocID, LogDocumentStatusEnum status) {
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentStatusVO logDocStatus = new LogDocumentStatusVO {
                Kind = status,
                ProcessId = processID,
                StatusDate = DateTime.Now,
                DocumentId = logDocID,
                
            };
            logDocumentService.InsertLogMessageStatus(logDocStatus);
        }

        /// <summary>
        /// Uses the caller's statusDate instead of now, and skips the rejection step even for
        /// rejection statuses.
        /// </summary>
        public static void InsertLogStatus(long processID, long logDocID, int cStat, LogDocumentStatusEnum status, DateTime statusDate) {
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentStatusVO logDocStatus = new LogDocumentStatusVO {
                Kind = status,
                ProcessId = processID,
                StatusDate = statusDate,
                DocumentId = logDocID,
                CStat = cStat
            };
            logDocumentService.InsertLogMessageStatus(logDocStatus);
        }

        /// <summary>
        /// Delegates with the general kind, so a rejection here is recorded as a general-kind
        /// rejection.
        /// </summary>
        public static void InsertLogStatus(long processID, long logDocID, int cStat, LogDocumentStatusEnum status) {
            InsertLogStatus(processID, logDocID, cStat, status, MessageFactoryType.Geral);
        }

        /// <summary>
        /// Immediate status write that first runs the rejection step with the given kind.
        /// </summary>
        public static void InsertLogStatus(long processID, long logDocID, int cStat, LogDocumentStatusEnum status, MessageFactoryType kind) {
            InsertLastRejectionAndRejectionKind(logDocID, status, kind, cStat);
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            LogDocumentStatusVO logDocStatus = new LogDocumentStatusVO {
                Kind = status,
                ProcessId = processID,
                StatusDate = DateTime.Now,
                DocumentId = logDocID,
                CStat = cStat
            };
            logDocumentService.InsertLogMessageStatus(logDocStatus);
        }

        /// <summary>
        /// Passes -1 as cStat, so a queued status from this overload never updates the last
        /// rejection.
        /// </summary>
        public static void AddLogStatus(long processID, long logDocID, LogDocumentStatusEnum status,
                                       List<DAOMethodInvocationItem> sameTransactionMethods) {
            AddLogStatus(processID, logDocID, status, -1, sameTransactionMethods, MessageFactoryType.Geral);
        }

        /// <summary>
        /// Same -1 status code, but with the caller's kind.
        /// </summary>
        public static void AddLogStatus(long processID, long logDocID, LogDocumentStatusEnum status,
                                      List<DAOMethodInvocationItem> sameTransactionMethods, MessageFactoryType kind) {
            AddLogStatus(processID, logDocID, status, -1, sameTransactionMethods, kind);
        }

        /// <summary>
        /// Forwards cStat with the general kind, so rejection bookkeeping can apply.
        /// </summary>
        public static void AddLogStatus(long processID, long logDocID, LogDocumentStatusEnum status, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods) {
            AddLogStatus(processID, logDocID, status, cStat, sameTransactionMethods, MessageFactoryType.Geral);
        }

        /// <summary>
        /// Core of the queued status-only path. It runs the rejection step immediately and then
        /// queues one InsertLogMessageStatus item.
        /// </summary>
        public static void AddLogStatus(long processID, long logDocID, LogDocumentStatusEnum status, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, MessageFactoryType kind) {
            InsertLastRejectionAndRejectionKind(logDocID, status, kind, cStat);
            LogDocumentStatusVO logDocStatus = new LogDocumentStatusVO {
                Kind = status,
                CStat = cStat,
                ProcessId = processID,
                StatusDate = DateTime.Now,
                DocumentId = logDocID
            };

            // Only the status row is deferred to the caller's transaction.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertLogMessageStatus, logDocStatus));
        }

        /// <summary>
        /// Processor-based immediate message write that forwards messageType, with the general
        /// kind.
        /// </summary>
        public static void InsertLogMessage(IProcessor processor, Messages generalMessage, StatusMessages messageStatus, MessageType messageType, string msgDescription = null) {
            InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.Geral, messageStatus, generalMessage.GetHashCode(), msgDescription, messageType);
        }

        /// <summary>
        /// Same as above, with an explicit kind and raw code. Note the parameter order: messageType
        /// comes before msgCode.
        /// </summary>
        public static void InsertLogMessage(IProcessor processor, MessageFactoryType kind, StatusMessages messageStatus, MessageType messageType, int msgCode, string msgDescription = null) {
            InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, kind, messageStatus, msgCode, msgDescription, messageType);
        }
    }
}

/*
 * Builds the value objects that carry a processor's document to later steps: FormsProcessorVO,
 * ColdProcessorVO, ColdUpdateProcessorVO, NewProcessVO records and an FDF process, plus helpers
 * that record log status. For NFe, CTe and MDFe jobs, XmlData is built in four steps: a parameters
 * object is filled from the job, extra data is layered into the document XML through HelperXml, a
 * cached printer is attached, and XmlDataService is called. Builders that take xmlData by ref
 * reuse an incoming value unless a formulary chosen at runtime is marked not to print. They hand
 * the final value back. The status helpers either write log messages at once or append them to a
 * transaction list that the caller runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Oblato.Parser;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using System.IO;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.TorrelioJob;
using log4net;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using System.Diagnostics;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.Framework;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Core;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.Services.Business.Printer;


namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Holds no instance state; the only shared state is the static printer service below.
    /// </summary>
    public class ReceiveManager
    {
        /// <summary>
        /// Resolved once from ServiceFactory when the class is first used, and shared by every
        /// caller. In this class only GetPrinter reads it, to look printers up by numeric id rather
        /// than through PrinterCacheManager.
        /// </summary>
        public static IPrinterService _printService = (IPrinterService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Printer);

        /// <summary>
        /// For every key in IdentifyList, looks up its processor and appends to
        /// sameTransactionMethods: a processing log message, a rejected status with an error
        /// message that carries cStat and messageFactory, and a call that finalizes the log
        /// document's pending status. Nothing is written here. The entries take effect only when
        /// the caller executes the list, so they succeed or fail together with its other calls.
        /// Keys are handled in list order, so each key's entries follow those of the previous key.
        /// </summary>
        public static void AddCancelSendStatus(EletronicSendVO processor, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods, JalvaTec.eFormsMessages.MessageFactoryType messageFactory)
        {
            processor.IdentifyList.ForEach(delegate (string key)
            {
                IProcessor processorCore = processor.DicProcessors[key];
                MessagesManager.AddLogMessage(processorCore, JalvaTec.eFormsMessages.Messages.LowMemorySearchDocumentRet, JalvaTec.eFormsMessages.StatusMessages.Processing, sameTransactionMethods, null);
                MessagesManager.AddLogMessageAndStatus(processorCore, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Rejected, messageFactory, JalvaTec.eFormsMessages.Messages.StatusSendCancel, JalvaTec.eFormsMessages.StatusMessages.Erro, cStat, sameTransactionMethods, null);
                // SetDocumentStatus is queued with the processor's LogDocID and Finalized as its
                // arguments, after the two log entries for the same key.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, new object[] { processorCore.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized }));
            });
        }

        /// <summary>
        /// Writes the attempt and sending messages for each keyed processor at once through
        /// InsertLogMessage, outside any caller transaction. AddAttemptStatus below queues the same
        /// two messages on a shared list instead.
        /// </summary>
        public static void SetAttemptStatus(EletronicSendVO processor)
        {
            processor.IdentifyList.ForEach(delegate (string key)
            {
                IProcessor processorCore = processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(processorCore, JalvaTec.eFormsMessages.Messages.LowMemoryAttempt, JalvaTec.eFormsMessages.StatusMessages.Processing, null);
                MessagesManager.InsertLogMessage(processorCore, JalvaTec.eFormsMessages.Messages.Sending, JalvaTec.eFormsMessages.StatusMessages.Normal, null);
            });
        }

        /// <summary>
        /// Same two messages per key as SetAttemptStatus, in the same order, but passed with
        /// sameTransactionMethods so they apply when the caller runs that list.
        /// </summary>
        public static void AddAttemptStatus(EletronicSendVO processor, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            processor.IdentifyList.ForEach(delegate (string key)
            {
                IProcessor processorCore = processor.DicProcessors[key];
                MessagesManager.AddLogMessage(processorCore, Messages.LowMemoryAttempt, StatusMessages.Processing, sameTransactionMethods, null);
                MessagesManager.AddLogMessage(processorCore, Messages.Sending, StatusMessages.Normal, sameTransactionMethods, null);
            });
        }

        /// <summary>
        /// Inserts one LowMemorySendError message at Normal level for each process in
        /// lot.DicProcess, keyed by its ProcessId and LogDocId. An empty dictionary writes nothing.
        /// </summary>
        public static void SetStatusErrorAndAttemptStatus(LowMemoryLot lot)
        {
            foreach (long item in lot.DicProcess.Keys)
            {
                var process = lot.DicProcess[item];
                MessagesManager.InsertLogMessage(process.ProcessId, process.LogDocId, Messages.LowMemorySendError, StatusMessages.Normal, null);
            }
        }

        /// <summary>
        /// Forwards the processor's ProcessorData to the full builder with every flag false: no
        /// dynamic printer, no contingency, generation of XmlData allowed, no cancel watermark.
        /// </summary>
        public static FormsProcessorVO GetFormsProcessorVO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData)
        {
            return GetFormsProcessorVO(processor.ProcessorData, outConn, ref xmlData, false, false, false, false);
        }

        /// <summary>
        /// Same defaults as the overload above, for callers that already hold a ProcessorVO.
        /// </summary>
        public static FormsProcessorVO GetFormsProcessor(ProcessorVO processor, OutputConnectionVO outConn, ref string xmlData)
        {
            return GetFormsProcessorVO(processor, outConn, ref xmlData, false, false, false, false);
        }

        /// <summary>
        /// Passes the caller's printer and contingency flags through, keeping generation enabled
        /// and the cancel watermark off.
        /// </summary>
        public static FormsProcessorVO GetFormsProcessorVO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis)
        {
            return GetFormsProcessorVO(processor.ProcessorData, outConn, ref xmlData, chooseDynamicPrinter, contingencyTpEmis, false, false);
        }

        /// <summary>
        /// Builds the source ProcessorVO from two places. The document content comes from the
        /// authorized process. Job, file, queue, ids, key, number, printer and the queue flag come
        /// from newProcessor.
        /// </summary>
        public static FormsProcessorVO GetFormsProcessorVO(NewProcessVO processAuthorized, IProcessor newProcessor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis)
        {
            ProcessorVO processorVO = new ProcessorVO();
            processorVO.eAutXml = processAuthorized.AutXml;
            // An empty or null Document falls back to OriginalDocument, so a process whose
            // Document is empty but whose OriginalDocument is set yields the original text.
            processorVO.eXml = string.IsNullOrEmpty(processAuthorized.Document) ? processAuthorized.OriginalDocument : processAuthorized.Document;
            processorVO.TorrelioJob = newProcessor.ProcessorData.TorrelioJob;
            processorVO.ExtraDoc = newProcessor.ProcessorData.ExtraDoc;
            processorVO.InputFileName = newProcessor.ProcessorData.InputFileName;
            processorVO.QueueManager = newProcessor.ProcessorData.QueueManager;
            processorVO.RegistryProcessID = newProcessor.ProcessorData.RegistryProcessID;
            processorVO.LogDocID = newProcessor.ProcessorData.LogDocID;
            processorVO.DocumentKey = newProcessor.ProcessorData.DocumentKey;
            processorVO.DocumentNumber = newProcessor.ProcessorData.DocumentNumber;
            processorVO.PrinterId = newProcessor.ProcessorData.PrinterId;
            processorVO.ProcessDataID = newProcessor.ProcessorData.ProcessDataID;
            processorVO.InRetRecQueue = newProcessor.ProcessorData.InRetRecQueue;
            return GetFormsProcessorVO(processorVO, outConn, ref xmlData, chooseDynamicPrinter, contingencyTpEmis, false, false);
        }

        /// <summary>
        /// Copies the processor's identity fields into a new FormsProcessorVO, then settles the
        /// printer and decides whether the incoming xmlData can be reused. If it cannot, the method
        /// generates XmlData for NFe, CTe or MDFe jobs. xmlData is passed by ref, so the caller
        /// sees it cleared or replaced. Any exception in these steps is logged with the document
        /// key and the method returns null, so callers must be ready for null.
        /// </summary>
        public static FormsProcessorVO GetFormsProcessorVO(ProcessorVO processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis, bool notGenerateXmlData = false, bool isCancel = false)
        {
            try
            {
                FormsProcessorVO formsProcessor = new FormsProcessorVO();
                formsProcessor.eAutXml = processor.eAutXml;
                formsProcessor.eXml = processor.eXml;
                formsProcessor.TorrelioJob = processor.TorrelioJob;
                formsProcessor.ExtraDoc = processor.ExtraDoc;
                formsProcessor.InputFileName = processor.InputFileName;
                formsProcessor.QueueManager = processor.QueueManager;
                formsProcessor.RegistryProcessID = processor.RegistryProcessID;
                formsProcessor.OutputConnection = outConn;
                formsProcessor.LogDocID = processor.LogDocID;
                formsProcessor.DocumentKey = processor.DocumentKey;
                formsProcessor.DocumentNumber = processor.DocumentNumber;
                formsProcessor.PrinterId = processor.PrinterId;
                formsProcessor.ProcessDataID = processor.ProcessDataID;
                // A non-empty DocKeyWithoutPrefix overrides the caller's contingencyTpEmis. The
                // flag becomes true for any emission type that HelperXml reads from the key other
                // than "1", and false for "1".
                if (!string.IsNullOrEmpty(processor.DocKeyWithoutPrefix)) contingencyTpEmis = HelperXml.GetTypeEmis(processor.DocKeyWithoutPrefix) != "1";
                // With dynamic choice on, the printer key is read from the dadosAdic section of
                // AddDataXml: ContingencyPrinterKey in contingency, PrinterKey otherwise. The
                // Contains check skips TagSeek when the tag is absent, which leaves the key empty.
                if (chooseDynamicPrinter)
                {
                    XmlManipulation parser = new XmlManipulation();
                    string keyPrinterSelected = string.Empty;
                    if (contingencyTpEmis)
                    {
                        if (formsProcessor.AddDataXml.Contains("<ContingencyPrinterKey>")) keyPrinterSelected = parser.TagSeek(formsProcessor.AddDataXml, "ContingencyPrinterKey", "dadosAdic");
                    }
                    else
                    {
                        if (formsProcessor.AddDataXml.Contains("<PrinterKey>")) keyPrinterSelected = parser.TagSeek(formsProcessor.AddDataXml, "PrinterKey", "dadosAdic");
                    }

                    // A key that the cache does not resolve leaves PrinterId and xmlData as they
                    // were. When it resolves, xmlData is cleared. The formulary check is then
                    // skipped, and the generation branch below builds fresh data, with
                    // FillConvertPrinterVO using the new PrinterId. If notGenerateXmlData is set,
                    // nothing is generated and XmlData stays unset.
                    if (!string.IsNullOrEmpty(keyPrinterSelected))
                    {
                        var printerSelected = PrinterCacheManager.Instance.GetPrinter(keyPrinterSelected);
                        if (printerSelected != null)
                        {
                            xmlData = string.Empty;
                            formsProcessor.PrinterId = printerSelected.id;
                        }
                    }
                }

                // Reused data is discarded when any formulary of the job, or any of its child
                // formularies, is both RuntimeChoiced and NotPrint. The inner break only leaves
                // the child loop, so the emptiness check after it is what stops the outer loop.
                // Example: with formularies A and B where A's second child matches, xmlData is
                // cleared inside A and B is never examined.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    foreach (FormularyVO formulary in processor.TorrelioJob.Formulary)
                    {
                        if (formulary.RuntimeChoiced && formulary.NotPrint)
                        {
                            xmlData = string.Empty;
                            break;
                        }

                        foreach (eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault subFormulary in formulary.Formularies)
                        {
                            if (subFormulary.RuntimeChoiced && subFormulary.NotPrint)
                            {
                                xmlData = string.Empty;
                                break;
                            }
                        }

                        if (string.IsNullOrEmpty(xmlData))
                        {
                            break;
                        }
                    }
                }

                // Reused data is attached only while the log document lacks the Reprinted status.
                // In that case, MSG_REPRINT markers are first renamed to MSG_REPRINT_INVALID by a
                // plain text replace that changes every occurrence. When the status is present,
                // XmlData stays unset and none of the generation branches below runs.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Reprinted))
                    {
                        xmlData = xmlData.Replace("MSG_REPRINT", "MSG_REPRINT_INVALID");
                        formsProcessor.XmlData = xmlData;
                    }
                }
                else if (formsProcessor.TorrelioJob is TorrelioCteJobVO && !notGenerateXmlData)
                {
                    // Reached only when xmlData ended up empty and the caller allowed generation.
                    // The XML layers go on in a fixed order, starting with GetXmlWithNprot and
                    // ending with GetXmlWithRePrintMessage. Each call receives the previous call's
                    // output, so reordering changes what each step sees.
                    CTeXmlDataParameters convert = new CTeXmlDataParameters();
                    XMLDataUtil.FillConvertCTeXmlDataVO(convert, (TorrelioCteJobVO)formsProcessor.TorrelioJob);
                    convert.VerifyNotPrintFormulary = true;
                    convert.FilePath = formsProcessor.InputFileName;
                    convert.Xml = HelperXml.GetXmlWithNprot(formsProcessor);
                    convert.Xml = HelperXml.GetXmlWithNRegEPEC(formsProcessor, convert.Xml);
                    convert.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, convert.Xml);

                    // The reprint layer is keyed by this document's LogDocID, with true as the
                    // last argument.
                    convert.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, convert.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                    convert.ExtraDoc = formsProcessor.ExtraDoc;
                    // A PrinterId of zero or less passes null to FillConvertPrinterVO instead of a
                    // cache lookup; the NFe and MDFe branches do the same.
                    XMLDataUtil.FillConvertPrinterVO(convert, formsProcessor.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(formsProcessor.PrinterId) : null);
                    convert.ConvertCodesToString = true;
                    convert.DocumentKey = formsProcessor.DocumentKey;
                    // The result goes both to the by-ref xmlData and to XmlData, so the caller's
                    // string and the returned object agree.
                    xmlData = XmlDataService.GetXmlDataCTe(convert);
                    formsProcessor.XmlData = xmlData;
                }
                else if (formsProcessor.TorrelioJob is TorrelioNfeJobVO && !notGenerateXmlData)
                {
                    // Same layering as the CTe branch, with two differences: the EPEC layer is
                    // added only when the job's UseEPEC is set, and isCancel adds the cancelled
                    // watermark image. ConvertCodesToString is not set here, unlike the CTe and
                    // MDFe branches.
                    NFeXmlDataParameters convert = new NFeXmlDataParameters();
                    XMLDataUtil.FillConvertNFeXmlDataVO(convert, (TorrelioNfeJobVO)formsProcessor.TorrelioJob);
                    convert.VerifyNotPrintFormulary = true;
                    convert.FilePath = formsProcessor.InputFileName;
                    convert.Xml = HelperXml.GetXmlWithNprot(formsProcessor);
                    if (((TorrelioNfeJobVO)processor.TorrelioJob).UseEPEC) convert.Xml = HelperXml.GetXmlWithNRegEPEC(formsProcessor, convert.Xml);
                    convert.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, convert.Xml);

                    convert.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, convert.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                    convert.ExtraDoc = formsProcessor.ExtraDoc;

                    if (isCancel)
                        convert.WaterMark = "cancelled_watermark.png";

                    XMLDataUtil.FillConvertPrinterVO(convert, formsProcessor.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(formsProcessor.PrinterId) : null);
                    convert.DocumentKey = formsProcessor.DocumentKey;
                    xmlData = XmlDataService.GetXmlDataNFe(convert);
                    formsProcessor.XmlData = xmlData;
                }
                else if (formsProcessor.TorrelioJob is TorrelioMDFeJobVO && !notGenerateXmlData)
                {
                    // No EPEC layer here. When the job's link component output connection is an
                    // MdfeConnectionVO, its TimeZone is passed to the converter. Any other
                    // connection type leaves TimeZone at its default.
                    TorrelioMDFeJobVO jobCurrent = (TorrelioMDFeJobVO)formsProcessor.TorrelioJob;
                    MDFeXmlDataParameters convert = new MDFeXmlDataParameters();
                    XMLDataUtil.FillConvertMDFeXmlDataVO(convert, (TorrelioMDFeJobVO)formsProcessor.TorrelioJob);
                    convert.VerifyNotPrintFormulary = true;
                    convert.FilePath = formsProcessor.InputFileName;
                    convert.Xml = HelperXml.GetXmlWithNprot(formsProcessor);
                    convert.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, convert.Xml);

                    convert.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, convert.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                    convert.ExtraDoc = formsProcessor.ExtraDoc;
                    convert.DocumentKey = formsProcessor.DocumentKey;
                    convert.ConvertCodesToString = true;

                    XMLDataUtil.FillConvertPrinterVO(convert, formsProcessor.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(formsProcessor.PrinterId) : null);
                    if (jobCurrent.TORRELIOLinkComponent.OutputConnection is JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO) convert.TimeZone = (jobCurrent.TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO).TimeZone;
                    xmlData = XmlDataService.GetXmlDataMDFe(convert);
                    
                    formsProcessor.XmlData = xmlData;
                }

                // If xmlData is empty and the job is none of the three handled types, no branch
                // matches and the object is returned without XmlData.
                return formsProcessor;
            }
            catch (Exception ex)
            {
                // The failure is logged to the forms log with the document key and the formatted
                // exception text. The exception is not rethrown, and the caller receives null.
                ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                log.ErrorFormat("Erro criando FormsProcessorVO para documento {0}. Não será criado processo de impressão. Detalhes: {1}", processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
            }

            return null;
        }



        /// <summary>
        /// Shorthand for GetProcessorVO without dynamic printer choice.
        /// </summary>
        public static ProcessorVO GetProcessorVO(IProcessor processor)
        {
            return GetProcessorVO(processor, false);
        }

        /// <summary>
        /// Copies ProcessorData field by field into a new ProcessorVO, so a changed PrinterId here
        /// does not touch the processor's own data. The printer key is chosen by
        /// ProcessorData.IsContingency rather than by a passed flag or the document key. A key that
        /// does not resolve keeps the original PrinterId.
        /// </summary>
        public static ProcessorVO GetProcessorVO(IProcessor processor, bool chooseDynamicPrinter)
        {
            ProcessorVO processorVO = new ProcessorVO();
            processorVO.eAutXml = processor.ProcessorData.eAutXml;
            processorVO.eXml = processor.ProcessorData.eXml;
            processorVO.TorrelioJob = processor.ProcessorData.TorrelioJob;
            processorVO.ExtraDoc = processor.ProcessorData.ExtraDoc;
            processorVO.InputFileName = processor.ProcessorData.InputFileName;
            processorVO.QueueManager = processor.ProcessorData.QueueManager;
            processorVO.RegistryProcessID = processor.ProcessorData.RegistryProcessID;
            processorVO.LogDocID = processor.ProcessorData.LogDocID;
            processorVO.DocumentKey = processor.ProcessorData.DocumentKey;
            processorVO.DocumentNumber = processor.ProcessorData.DocumentNumber;
            processorVO.PrinterId = processor.ProcessorData.PrinterId;

            if (chooseDynamicPrinter)
            {
                XmlManipulation parser = new XmlManipulation();
                string keyPrinterSelected = string.Empty;
                if (processor.ProcessorData.IsContingency)
                {
                    if (processor.ProcessorData.AddDataXml.Contains("<ContingencyPrinterKey>")) keyPrinterSelected = parser.TagSeek(processor.ProcessorData.AddDataXml, "ContingencyPrinterKey", "dadosAdic");
                }
                else
                {
                    if (processor.ProcessorData.AddDataXml.Contains("<PrinterKey>")) keyPrinterSelected = parser.TagSeek(processor.ProcessorData.AddDataXml, "PrinterKey", "dadosAdic");
                }

                if (!string.IsNullOrEmpty(keyPrinterSelected))
                {
                    var printerSelected = PrinterCacheManager.Instance.GetPrinter(keyPrinterSelected);
                    if (printerSelected != null) processorVO.PrinterId = printerSelected.id;
                }
            }

            return processorVO;
        }

        /// <summary>
        /// Builds a cold update record for a referenced document. eXml and DocumentKey both take
        /// referencedDocumentKey, while ReferencedDocumentKey takes the current processor's own
        /// key. LogDocID comes from the logDocId argument, not from the processor. Example:
        /// processor key K1 and referencedDocumentKey K2 give DocumentKey K2 and
        /// ReferencedDocumentKey K1.
        /// </summary>
        public static JalvaTec.eForms.Services.Business.Processor.Core.ColdUpdateProcessorVO GetColdUpdateProcessorVO(IProcessor processor, OutputConnectionVO outConn, string referencedDocumentKey, long logDocId)
        {
            JalvaTec.eForms.Services.Business.Processor.Core.ColdUpdateProcessorVO updateProcessorVO = new JalvaTec.eForms.Services.Business.Processor.Core.ColdUpdateProcessorVO();
            updateProcessorVO.eXml = referencedDocumentKey;
            updateProcessorVO.TorrelioJob = processor.ProcessorData.TorrelioJob;
            updateProcessorVO.QueueManager = processor.ProcessorData.QueueManager;
            updateProcessorVO.RegistryProcessID = processor.ProcessorData.RegistryProcessID;
            updateProcessorVO.OutputConnection = outConn;
            updateProcessorVO.LogDocID = logDocId;
            updateProcessorVO.DocumentKey = referencedDocumentKey;
            updateProcessorVO.ReferencedDocumentKey = processor.ProcessorData.DocumentKey;
            return updateProcessorVO;
        }

        /// <summary>
        /// Uses the processor's XmlData when it is non-empty, otherwise builds the data with
        /// GetXmlData. If both are empty the method returns null and no FDF process is created. The
        /// FdfGenerator output becomes the document of a process that is created already marked
        /// Processed with a fixed input file name, whereas GetNewProcessVO creates NotProcessed
        /// records.
        /// </summary>
        public static NewProcessVO CreateFdfProcess(ProcessorVO processor)
        {
            string xmlData = String.IsNullOrEmpty(processor.XmlData) ? GetXmlData(processor) : processor.XmlData;

            if (string.IsNullOrEmpty(xmlData))
                return null;

            JalvaTec.eForms.Services.FDF.FdfGenerator fdfGenerator = new JalvaTec.eForms.Services.FDF.FdfGenerator(xmlData);

            NewProcessVO result = new NewProcessVO
            {
                JobID = processor.TorrelioJob.id,
                ConnectionID = processor.ConnectionID,
                LogDocId = processor.LogDocID,
                RegistryProcessID = processor.RegistryProcessID,
                PrinterID = processor.PrinterId,
                Document = fdfGenerator.Mount(),
                ProcessorType = ProcessorEnum.StoreFDFAfterAut,
                InputFileName = "PlataformaTORRELIO_FDF_Emissao.xml",
                Status = NewProcessStatus.Processed
            };
            return result;
        }

        /// <summary>
        /// The first three tests are independent ifs for NFe, CTe and MDFe jobs. The entry job
        /// types then form an if/else chain whose final else returns whatever the first three
        /// produced. Example: an NFe job fills xmlData in the first block, fails every entry test
        /// and comes back through that else. A job of none of the six types returns an empty
        /// string.
        /// </summary>
        private static string GetXmlData(ProcessorVO processor)
        {
            string xmlData = string.Empty;
            if (processor.TorrelioJob is TorrelioNfeJobVO)
            {
                NFeXmlDataParameters convert = new NFeXmlDataParameters();
                XMLDataUtil.FillConvertNFeXmlDataVO(convert, (TorrelioNfeJobVO)processor.TorrelioJob);
                // For any TpEmis other than "1", each contingency print count is set to 1; the
                // MDFe and entry blocks below do the same with their own counts.
                if (processor.TpEmis != "1")
                {
                    convert.ContingencyFSDATotalPrint = 1;
                    convert.ContingencyGeneralEPECTotalPrint = 1;
                    convert.ContingencyJobEPECTotalPrint = 1;
                }
                convert.Xml = HelperXml.GetXmlWithNprot(processor);
                convert.ExtraDoc = processor.ExtraDoc;
                convert.DocumentKey = processor.DocumentKey;
                xmlData = XmlDataService.GetXmlDataNFe(convert);
            }
            if (processor.TorrelioJob is TorrelioCteJobVO)
            {
                CTeXmlDataParameters convert = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(convert, (TorrelioCteJobVO)processor.TorrelioJob);
                convert.Xml = HelperXml.GetXmlWithNprot(processor);
                convert.ExtraDoc = processor.ExtraDoc;
                convert.DocumentKey = processor.DocumentKey;
                xmlData = XmlDataService.GetXmlDataCTe(convert);
            }
            if (processor.TorrelioJob is TorrelioMDFeJobVO)
            {
                MDFeXmlDataParameters convert = new MDFeXmlDataParameters();
                XMLDataUtil.FillConvertMDFeXmlDataVO(convert, (TorrelioMDFeJobVO)processor.TorrelioJob);
                convert.Xml = HelperXml.GetXmlWithNprot(processor);
                convert.ExtraDoc = processor.ExtraDoc;
                convert.DocumentKey = processor.DocumentKey;
                if (processor.TpEmis != "1") convert.ContingencyTotalPrint = 1;
                xmlData = XmlDataService.GetXmlDataMDFe(convert);
            }
            // Entry jobs are first turned into a regular job by GetNFeJob, GetCTeJob or
            // GetMDFeJob. These branches also set FilePath, which the three blocks above do not,
            // and they return directly.
            if (processor.TorrelioJob is TorrelioEntryNFeJobVO)
            {
                NFeXmlDataParameters convert = new NFeXmlDataParameters();
                // GetPrinter casts the job to TorrelioEntryNFeJobVO. Calling it only from this
                // branch keeps that cast valid.
                XMLDataUtil.FillConvertNFeXmlDataVO(convert, GetNFeJob((TorrelioEntryNFeJobVO)processor.TorrelioJob, GetPrinter(processor)));
                convert.FilePath = processor.InputFileName;
                convert.Xml = HelperXml.GetXmlWithNprot(processor);
                if (processor.TpEmis != "1")
                {
                    convert.ContingencyFSDATotalPrint = 1;
                    convert.ContingencyGeneralEPECTotalPrint = 1;
                    convert.ContingencyJobEPECTotalPrint = 1;
                }
                return XmlDataService.GetXmlDataNFe(convert);
            }
            else if (processor.TorrelioJob is TorrelioEntryCTeJobVO)
            {
                CTeXmlDataParameters convert = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(convert, GetCTeJob((TorrelioEntryCTeJobVO)processor.TorrelioJob));
                convert.FilePath = processor.InputFileName;
                convert.Xml = HelperXml.GetXmlWithNprot(processor);
                if (processor.TpEmis != "1")
                {
                    convert.ContingencyFSDATotalPrint = 1;
                    convert.ContingencyGeneralEPECTotalPrint = 1;
                }
                return XmlDataService.GetXmlDataCTe(convert);
            }
            else if (processor.TorrelioJob is TorrelioEntryMDFeJobVO)
            {
                MDFeXmlDataParameters convert = new MDFeXmlDataParameters();
                XMLDataUtil.FillConvertMDFeXmlDataVO(convert, GetMDFeJob((TorrelioEntryMDFeJobVO)processor.TorrelioJob));
                convert.FilePath = processor.InputFileName;
                convert.Xml = HelperXml.GetXmlWithNprot(processor);
                if (processor.TpEmis != "1") convert.ContingencyTotalPrint = 1;
                return XmlDataService.GetXmlDataMDFe(convert);
            }
            else return xmlData;
        }

        /// <summary>
        /// Builds a grouped MDFe job with no printers and a single print. Only name, id and the
        /// MDFe formulary come from the entry job, and that formulary is assigned to
        /// PortraitFormularyMDFe.
        /// </summary>
        private static TorrelioMDFeJobVO GetMDFeJob(TorrelioEntryMDFeJobVO entryJob)
        {
            TorrelioMDFeJobVO job = new TorrelioMDFeJobVO();
            job.jobName = entryJob.jobName;
            job.id = entryJob.id;
            job.Grouped = true;
            job.Printer = null;
            job.PrinterContingency = null;
            job.TotalPrint = 1;
            job.PortraitFormularyMDFe = entryJob.FormularyMDFe;
            return job;
        }

        /// <summary>
        /// Builds a grouped NFe job with one upper formulary (order 1) that holds one child (order
        /// 2). Both are marked IsDanfe and InsertInCold, are printed once, and use the same printer
        /// for normal and contingency printing. A null printer is replaced by a placeholder printer
        /// with id 0.
        /// </summary>
        private static TorrelioNfeJobVO GetNFeJob(TorrelioEntryNFeJobVO entryJob, eForms.VO.Printer.PrinterVO printer)
        {
            string formPath = "C:\\TORRELIOTemp\\eForms\\Forms\\FRM";
            TorrelioNfeJobVO job = new TorrelioNfeJobVO();
            job.jobName = entryJob.jobName;
            job.id = entryJob.id;
            job.Grouped = true;
            job.PjlHeaderData = entryJob.PjlHeaderData;
            job.pjlFooterData = entryJob.pjlFooterData;
            job.IgnoreMedicalData = entryJob.XMLConfig.IgnoreMedicalData;

            eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter jobPrinter;
            if (printer != null)
            {
                jobPrinter = new eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter { Id = printer.id, Name = printer.name };
            }
            else
            {
                jobPrinter = new eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyPrinter { Id = 0, Name = "Teste" };
            }

            FormularyVO formularyDanfeUpper = new FormularyVO();
            formularyDanfeUpper.IsDanfe = true;
            formularyDanfeUpper.InsertInCold = true;
            formularyDanfeUpper.TorrelioJob = job;
            formularyDanfeUpper.Norder = 1;
            // When NFeColdConnectionID is 0, the file name is appended to formPath by plain
            // concatenation with no separator added, so any separator must come from Formulary1.
            // Any other id uses Formulary1 as given; the child below follows the same rule.
            if (entryJob.XMLConfig.NFeColdConnectionID == 0)
                formularyDanfeUpper.Path = formPath + entryJob.XMLConfig.Formulary1;
            else
                formularyDanfeUpper.Path = entryJob.XMLConfig.Formulary1;
            formularyDanfeUpper.NumberItems = entryJob.XMLConfig.QtyItemsFormulary1;
            formularyDanfeUpper.TotalPrint = 1;
            formularyDanfeUpper.Printer = jobPrinter;
            formularyDanfeUpper.PrinterContingency = jobPrinter;
            formularyDanfeUpper.RawData = entryJob.XMLConfig.RawData;

            FormularyVO formularyDanfeLower = new FormularyVO();
            formularyDanfeLower.IsDanfe = true;
            formularyDanfeLower.InsertInCold = true;
            formularyDanfeLower.TorrelioJob = job;
            formularyDanfeLower.Norder = 2;
            if (entryJob.XMLConfig.NFeColdConnectionID == 0)
                formularyDanfeLower.Path = formPath + entryJob.XMLConfig.Formulary2;
            else
                formularyDanfeLower.Path = entryJob.XMLConfig.Formulary2;
            formularyDanfeLower.NumberItems = entryJob.XMLConfig.QtyItemsFormulary2;
            formularyDanfeLower.TotalPrint = 1;
            formularyDanfeLower.Printer = jobPrinter;
            formularyDanfeLower.PrinterContingency = jobPrinter;
            // The child points back to the upper formulary and is added to its Formularies. Only
            // the upper formulary is added to the job, so the job's Formulary list gains exactly
            // one entry.
            formularyDanfeLower.ParentFormulary = formularyDanfeUpper;
            formularyDanfeLower.RawData = entryJob.XMLConfig.RawData;

            formularyDanfeUpper.Formularies.Add(formularyDanfeLower);
            job.Formulary.Add(formularyDanfeUpper);
            job.DynamicField = entryJob.DynamicField;
            return job;
        }

        /// <summary>
        /// Builds a grouped CTe job printed once, with one placeholder printer object named
        /// EmptyPrinter used for both normal and contingency printing. Only name, id and the CTe
        /// formulary come from the entry job.
        /// </summary>
        private static TorrelioCteJobVO GetCTeJob(TorrelioEntryCTeJobVO entryJob)
        {
            TorrelioCteJobVO job = new TorrelioCteJobVO();
            job.jobName = entryJob.jobName;
            job.id = entryJob.id;
            job.Grouped = true;
            eForms.VO.Printer.PrinterVO printer = new eForms.VO.Printer.PrinterVO();
            printer.name = "EmptyPrinter";
            job.Printer = printer;
            job.PrinterContingency = printer;
            job.TotalPrint = 1;
            job.FormularyCTe = entryJob.FormularyCTe;
            return job;
        }

        /// <summary>
        /// Looks up the printer by the processor's PrinterId when it is positive, otherwise by the
        /// entry job's XMLConfig.PrinterId when that is positive, both through the static print
        /// service. If neither lookup yields a printer, a generic printer with id 1 is returned, so
        /// the result is never null.
        /// </summary>
        private static eForms.VO.Printer.PrinterVO GetPrinter(ProcessorVO processor)
        {
            eForms.VO.Printer.PrinterVO printer;
            if (processor.PrinterId > 0)
                printer = _printService.GetPrinter((Convert.ToInt32(processor.PrinterId)), string.Empty);
            else
                printer = ((TorrelioEntryNFeJobVO)processor.TorrelioJob).XMLConfig.PrinterId > 0 ? _printService.GetPrinter(Convert.ToInt32(((TorrelioEntryNFeJobVO)processor.TorrelioJob).XMLConfig.PrinterId), string.Empty) : null;

            if (printer == null)
            {
                printer = new eForms.VO.Printer.PrinterVO() { name = "Impressora Generica TORRELIO", id = 1 };
            }
            return printer;
        }

        /// <summary>
        /// Passes isNullify, so GetColdProcessorVO returns right after copying the identity fields,
        /// with no XmlData. The local empty xmlData is never read back.
        /// </summary>
        public static ColdProcessorVO GetNullifyColdProcessorVO(IProcessor processor, OutputConnectionVO outConn)
        {
            string xmlData = string.Empty;
            return GetColdProcessorVO(processor.ProcessorData, outConn, ref xmlData, false, true);
        }

        /// <summary>
        /// Forwards ProcessorData with isNullify false.
        /// </summary>
        public static ColdProcessorVO GetColdProcessorVO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData, bool isEvent = false)
        {
            return GetColdProcessorVO(processor.ProcessorData, outConn, ref xmlData, isEvent);
        }

        /// <summary>
        /// Copies the identity fields into a new ColdProcessorVO and then, depending on the job
        /// type, reuses or generates XmlData. There is no try/catch here, so failures reach the
        /// caller. No dynamic printer choice is made.
        /// </summary>
        public static ColdProcessorVO GetColdProcessorVO(ProcessorVO processor, OutputConnectionVO outConn, ref string xmlData, bool isEvent = false, bool isNullify = false)
        {
            ColdProcessorVO coldProcessorVO = new ColdProcessorVO();
            coldProcessorVO.eAutXml = processor.eAutXml;
            coldProcessorVO.eXml = processor.eXml;
            coldProcessorVO.TorrelioJob = processor.TorrelioJob;
            coldProcessorVO.ExtraDoc = processor.ExtraDoc;
            coldProcessorVO.InputFileName = processor.InputFileName;
            coldProcessorVO.QueueManager = processor.QueueManager;
            coldProcessorVO.RegistryProcessID = processor.RegistryProcessID;
            coldProcessorVO.OutputConnection = outConn;
            coldProcessorVO.LogDocID = processor.LogDocID;
            coldProcessorVO.DocumentKey = processor.DocumentKey;
            coldProcessorVO.DocumentNumber = processor.DocumentNumber;
            coldProcessorVO.PrinterId = processor.PrinterId;
            coldProcessorVO.ProcessDataID = processor.ProcessDataID;

            if (isNullify) return coldProcessorVO;

            // Same runtime-choice check as in GetFormsProcessorVO: any formulary or child that is
            // both RuntimeChoiced and NotPrint clears the incoming xmlData.
            if (!string.IsNullOrEmpty(xmlData))
            {
                foreach (FormularyVO formulary in processor.TorrelioJob.Formulary)
                {
                    if (formulary.RuntimeChoiced && formulary.NotPrint)
                    {
                        xmlData = string.Empty;
                        break;
                    }

                    foreach (eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault subFormulary in formulary.Formularies)
                    {
                        if (subFormulary.RuntimeChoiced && subFormulary.NotPrint)
                        {
                            xmlData = string.Empty;
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(xmlData))
                    {
                        break;
                    }
                }
            }

            if (coldProcessorVO.TorrelioJob is TorrelioNfeJobVO)
            {
                // Reused NFe data that has no MSG_REPRINT gets a register holding the configured
                // reprint message, inserted right after the opening XMLBody tag. If the text has
                // no <XMLBody> tag, Replace finds nothing and the data is kept unchanged.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    if (!xmlData.Contains("MSG_REPRINT"))
                    {

                        xmlData = xmlData.Replace("<XMLBody>", $"<XMLBody><register><attribute>MSG_REPRINT</attribute><value>{GeneralSettings.Instance.PrintConfig.MsgRePrint}</value></register>");
                    }
                }
                else
                {
                    // Regenerated NFe data passes -1 and false to GetXmlWithRePrintMessage, where
                    // the forms builder passes the LogDocID and true. The EPEC layer still depends
                    // on UseEPEC.
                    NFeXmlDataParameters convert = new NFeXmlDataParameters();
                    XMLDataUtil.FillConvertNFeXmlDataVO(convert, (TorrelioNfeJobVO)coldProcessorVO.TorrelioJob);
                    convert.FilePath = coldProcessorVO.InputFileName;
                    convert.Xml = HelperXml.GetXmlWithNprot(coldProcessorVO);
                    if (((TorrelioNfeJobVO)processor.TorrelioJob).UseEPEC) convert.Xml = HelperXml.GetXmlWithNRegEPEC(coldProcessorVO, convert.Xml);
                    convert.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, convert.Xml);

                    convert.Xml = HelperXml.GetXmlWithRePrintMessage(-1, convert.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                    convert.ExtraDoc = coldProcessorVO.ExtraDoc;
                    XMLDataUtil.FillConvertPrinterVO(convert, coldProcessorVO.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(coldProcessorVO.PrinterId) : null);

                    // Each formulary's TotalPrint is saved by Id and forced to 1 for generation,
                    // then restored from the saved values. Example: counts 2 and 3 are generated
                    // as 1 and 1 and read back as 2 and 3. Two formularies with the same Id make
                    // Dictionary.Add throw ArgumentException, which leaves the method.
                    Dictionary<int, int> totalPrintInFormularyDefault = new Dictionary<int, int>();
                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault formulary in convert.Formulary)
                    {
                        totalPrintInFormularyDefault.Add(formulary.Id, formulary.TotalPrint);
                        formulary.TotalPrint = 1;
                    }

                    convert.DocumentKey = coldProcessorVO.DocumentKey;
                    xmlData = XmlDataService.GetXmlDataNFe(convert);

                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault formulary in convert.Formulary)
                    {
                        int totalPrint = totalPrintInFormularyDefault[formulary.Id];
                        formulary.TotalPrint = totalPrint;
                    }
                }

                coldProcessorVO.XmlData = xmlData;
                // After XmlData is set, the eXml, generated data, authorized XML, key and ids are
                // handed to ColdValidate.TryLogAccessKeyDivergence under a label naming this
                // method and branch.
                ColdValidate.TryLogAccessKeyDivergence("ReceiveManager.GetColdProcessorVO.NFe", coldProcessorVO.eXml, coldProcessorVO.XmlData, coldProcessorVO.eAutXml, coldProcessorVO.DocumentKey, coldProcessorVO.ProcessID, coldProcessorVO.LogDocID);
            }
            else if (coldProcessorVO.TorrelioJob is TorrelioCteJobVO)
            {
                // The CTe branch regenerates in every case, ignoring any incoming xmlData, and
                // always adds the EPEC layer. The job-level TotalPrint is forced to 1 for the call
                // and restored afterwards. ConvertCodesToString is false, unlike the forms CTe
                // path.
                CTeXmlDataParameters convert = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(convert, (TorrelioCteJobVO)coldProcessorVO.TorrelioJob);
                convert.FilePath = coldProcessorVO.InputFileName;
                convert.Xml = HelperXml.GetXmlWithNprot(coldProcessorVO);
                convert.Xml = HelperXml.GetXmlWithNRegEPEC(coldProcessorVO, convert.Xml);
                convert.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, convert.Xml);

                convert.Xml = HelperXml.GetXmlWithRePrintMessage(-1, convert.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                convert.ExtraDoc = coldProcessorVO.ExtraDoc;
                XMLDataUtil.FillConvertPrinterVO(convert, coldProcessorVO.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(coldProcessorVO.PrinterId) : null);

                var totalPrint = convert.TotalPrint;
                convert.TotalPrint = 1;
                convert.ConvertCodesToString = false;
                convert.DocumentKey = coldProcessorVO.DocumentKey;
                xmlData = XmlDataService.GetXmlDataCTe(convert);
                convert.TotalPrint = totalPrint;

                coldProcessorVO.XmlData = xmlData;
            }
            else if (coldProcessorVO.TorrelioJob is TorrelioMDFeJobVO)
            {
                // Incoming MDFe data is kept as it is; only empty data is regenerated. In that
                // case TotalPrint is forced to 1 around the call, and TimeZone is taken from the
                // connection when it is an MdfeConnectionVO.
                if (string.IsNullOrEmpty(xmlData))
                {
                    TorrelioMDFeJobVO jobCurrent = (TorrelioMDFeJobVO)coldProcessorVO.TorrelioJob;
                    MDFeXmlDataParameters convert = new MDFeXmlDataParameters();
                    XMLDataUtil.FillConvertMDFeXmlDataVO(convert, (TorrelioMDFeJobVO)coldProcessorVO.TorrelioJob);
                    convert.FilePath = coldProcessorVO.InputFileName;
                    convert.Xml = HelperXml.GetXmlWithNprot(coldProcessorVO);
                    convert.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, convert.Xml);

                    convert.Xml = HelperXml.GetXmlWithRePrintMessage(-1, convert.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                    convert.ExtraDoc = coldProcessorVO.ExtraDoc;
                    XMLDataUtil.FillConvertPrinterVO(convert, coldProcessorVO.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(coldProcessorVO.PrinterId) : null);
                    var totalPrint = convert.TotalPrint;
                    convert.TotalPrint = 1;
                    if (jobCurrent.TORRELIOLinkComponent.OutputConnection is JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO) convert.TimeZone = (jobCurrent.TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO).TimeZone;
                    convert.DocumentKey = coldProcessorVO.DocumentKey;
                    convert.ConvertCodesToString = false;
                    xmlData = XmlDataService.GetXmlDataMDFe(convert);
                    convert.TotalPrint = totalPrint;
                }

                coldProcessorVO.XmlData = xmlData;
            }

            // For other job types, XmlData is left unset, and the by-ref xmlData keeps whatever
            // value the formulary check left.
            return coldProcessorVO;
        }

        public static NewProcessVO GetNewProcessVO(OutputConnectionVO outConn, ProcessorEnum type, IProcessor processor)
        {
            return GetNewProcessVO(outConn, type, processor.ProcessorData);
        }

        /// <summary>
        /// Builds a queued NotProcessed record from the processor. ConnectionID comes from outConn
        /// when it is given, otherwise from the job link component's output connection. With both
        /// absent it keeps its default. ExtraDoc is copied only when non-empty, so an empty string
        /// leaves the property at its default.
        /// </summary>
        public static NewProcessVO GetNewProcessVO(OutputConnectionVO outConn, ProcessorEnum type, ProcessorVO processor)
        {
            NewProcessVO newProcess = new NewProcessVO();
            if (outConn != null)
                newProcess.ConnectionID = outConn.id;
            else if (processor.TorrelioJob.TORRELIOLinkComponent != null)
                newProcess.ConnectionID = processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id;
            newProcess.AutXml = processor.eAutXml;
            newProcess.Document = processor.eXml;
            newProcess.InputFileName = processor.InputFileName;
            newProcess.DocumentKey = processor.DocumentKey;
            newProcess.JobID = processor.TorrelioJob.id;
            newProcess.ProcessorType = type;
            newProcess.Status = NewProcessStatus.NotProcessed;
            newProcess.RegistryProcessID = processor.RegistryProcessID;
            newProcess.PrinterID = processor.PrinterId;
            newProcess.ProcessDataID = processor.ProcessDataID;
            newProcess.LogDocId = processor.LogDocID;
            if (!string.IsNullOrEmpty(processor.ExtraDoc)) newProcess.ExtraDoc = processor.ExtraDoc;
            return newProcess;
        }

        /// <summary>
        /// Copies a base record into a fresh NotProcessed one, whatever status the base had. Only
        /// the assigned fields are carried over. AutXml, PrinterID and ProcessDataID are not, so
        /// they keep their defaults.
        /// </summary>
        public static NewProcessVO GetNewProcessVO(NewProcessVO baseProcess)
        {
            NewProcessVO newProcess = new NewProcessVO();

            newProcess.ConnectionID = baseProcess.ConnectionID;
            newProcess.Document = baseProcess.Document;
            newProcess.ExtraDoc = baseProcess.ExtraDoc;
            newProcess.DocumentKey = baseProcess.DocumentKey;
            newProcess.InputFileName = baseProcess.InputFileName;
            newProcess.JobID = baseProcess.JobID;
            newProcess.LogDocId = baseProcess.LogDocId;
            newProcess.ProcessorType = baseProcess.ProcessorType;
            newProcess.Status = NewProcessStatus.NotProcessed;
            newProcess.RegistryProcessID = baseProcess.RegistryProcessID;

            return newProcess;
        }

        /// <summary>
        /// Builds a ColdSendCanc record whose document is the given xmlCanc text rather than the
        /// processor's XML. The connection id comes from the cold connection and the other fields
        /// from ProcessorData. No PrinterID or AutXml is set.
        /// </summary>
        public static NewProcessVO GetColdCancProcessVO(ColdConnectionVO outConn, string xmlCanc, IProcessor processor)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.ConnectionID = outConn.id;
            newProcess.Document = xmlCanc;
            newProcess.InputFileName = processor.ProcessorData.InputFileName;
            newProcess.DocumentKey = processor.ProcessorData.DocumentKey;
            newProcess.JobID = processor.ProcessorData.TorrelioJob.id;
            newProcess.ProcessorType = ProcessorEnum.ColdSendCanc;
            newProcess.Status = NewProcessStatus.NotProcessed;
            newProcess.RegistryProcessID = processor.ProcessorData.RegistryProcessID;
            newProcess.ProcessDataID = processor.ProcessorData.ProcessDataID;
            newProcess.LogDocId = processor.ProcessorData.LogDocID;
            if (!string.IsNullOrEmpty(processor.ProcessorData.ExtraDoc)) newProcess.ExtraDoc = processor.ProcessorData.ExtraDoc;
            return newProcess;
        }
    }
}

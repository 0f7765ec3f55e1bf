/*
 * Builds and records sending lots for electronic fiscal documents (NFe, CTe, MDFe) and hands
 * contingency or pending lots to SendPendingLotsManager. Lot status updates are either written at
 * once through the log service or queued as DAOMethodInvocationItem entries in a caller-owned list
 * for the caller's transaction. The three Create…SendPendingLotProcess methods share one flow: add
 * a log message per processor, index the processors by DocumentKey, fill a processor VO with the
 * lot XML and the main job's queue and job data, create a processor through ProcessorFactory, then
 * register it with its output connection and certificate name. HasPrintControl walks a
 * link-component tree recursively.
 */
using JalvaTec.eForms.Remoting;
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

using JalvaTec.Services.Manager;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using System.Linq;
using JalvaTec.eForms.Services.Util;

namespace JalvaTec.Services.Util
{
    public class SendManager
    {
        /// <summary>
        /// Public static mutable list shared by the whole process, so any caller that adds or
        /// removes entries changes it for every other user.
        /// </summary>
        public static List<int> cStatsToAbortEPEC = new List<int>(new int[] { 108, 109, 142, 410, 214, 242, 409, 411, 238, 239, 516, 517, 545, 215, 587, 588, 404, 402, 491, 492, 493, 484, 491, 492, 493, 572, 577, 578, 594 });

        /// <summary>
        /// Same shared static pattern as the list above, kept as a separate set of codes.
        /// </summary>
        public static List<int> cStatsToAbortEPECCTe = new List<int>(new int[] { 108, 109, 639, 410, 513, 249, 243, 242, 409, 411, 238, 239, 252, 226, 628, 629, 630, 634, 635, 636, 637, 640, 653, 654, 680, 695 });

        /// <summary>
        /// Several related code lists are declared separately, so a change to one does not reach
        /// the others.
        /// </summary>
        public static List<int> cStats = new List<int>(new int[] { 90, 108, 109, 999 });
        public static List<int> cStatsCTe = new List<int>(new int[] { 90, 108, 109, 999 });
        public static List<int> cStatsMDFe = new List<int>(new int[] { 90, 108, 109, 678, 999 });

        /// <summary>
        /// Writes the lot straight away through the log service, outside any caller transaction.
        /// Convert.ToInt32 throws FormatException for a non-numeric lotID and returns 0 for a null
        /// one.
        /// </summary>
        public static void UpdateLot(string receptionXml, String lotID, LotStatus status, Encoding encodeCompressType)
        {
            ILogService lotService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            LotVO lot = new LotVO();

            // Reception is set only when XML is present, so an empty or null reply leaves it at
            // the LotVO default instead of compressing an empty string.
            if (!String.IsNullOrEmpty(receptionXml))
                lot.Reception = JalvaTec.Util.Compression.Compress(receptionXml, encodeCompressType);

            lot.Lotid = Convert.ToInt32(lotID);
            lot.Status = status;
            lotService.SetLot(lot);
        }

        /// <summary>
        /// Same LotVO as UpdateLot, but the SetLot call is appended to sameTransactionMethods
        /// instead of being run. It takes effect only when the caller later invokes that list, so
        /// it commits or fails together with the other queued DAO calls.
        /// </summary>
        public static void AddUpdateLotMethod(string receptionXml, String lotID, LotStatus status, List<DAOMethodInvocationItem> sameTransactionMethods, Encoding encodeCompressType)
        {
            LotVO lot = new LotVO();

            if (!String.IsNullOrEmpty(receptionXml))
                lot.Reception = JalvaTec.Util.Compression.Compress(receptionXml, encodeCompressType);

            lot.Lotid = Convert.ToInt32(lotID);
            lot.Status = status;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetLot, new object[] { lot }));
        }

        /// <summary>
        /// Builds an in-memory LotVO in the Created state and does not persist it. ListProcessID
        /// keeps the processors' order, so three processors with ProcessIDs 5, 9 and 2 give [5, 9,
        /// 2].
        /// </summary>
        public static LotVO CreateLot(String strRetorno, int jobid, int connectionID, List<IProcessor> processors, bool syncLot)
        {
            List<long> processIDList = new List<long>();
            processors.ForEach(delegate (IProcessor processor) { processIDList.Add(processor.ProcessorData.ProcessID); });
            LotVO lot = new LotVO();
            lot.Connectionid = connectionID;
            lot.Status = LotStatus.Created;
            lot.JobID = jobid;
            lot.ListProcessID = processIDList;
            lot.Synchronous = syncLot;

            return lot;
        }

        public static List<NewProcessVO> GetListProcess(List<IProcessor> processors)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();
            // One GetProcess lookup runs per processor through its own ProcessService, and the
            // result list keeps the processors' order.
            processors.ForEach(delegate (IProcessor processor) { lstProcess.Add(processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID)); });
            return lstProcess;
        }

        /// <summary>
        /// syncLot only matters in a central environment: null or false gives an asynchronous
        /// NFeContingency processor, and true gives an NFeSend processor. The processors list must
        /// not be empty, since element 0 supplies the queue start date and the DocumentKey.
        /// </summary>
        public static void CreateNFeSendPendingLotProcess(String xmlLot, string loteID, List<IProcessor> processors, int wsCStat, EletronicSendVO processorMain,
            NfeConnectionVO nfeConnection, DateTime lotDate, List<DAOMethodInvocationItem> sameTransactionMethods, bool? syncLot = null, int wsCStatOrig = 0)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
            log.DebugFormat("Colocando {0} documento(s) do lote {1} no gerenciador de lotes pendentes de envio", processors.Count, loteID);

            IDictionary<String, IProcessor> dicProcessors = new Dictionary<String, IProcessor>();
            List<String> indentifyList = new List<String>();
            processors.ForEach(delegate (IProcessor processor)
            {
                // Each log message is queued into sameTransactionMethods, not written at once, so
                // it is committed by the InvokeDAOMethods calls further down.
                MessagesManager.AddLogMessage(processor, MessageFactoryType.NFe, StatusMessages.MSG, wsCStat, sameTransactionMethods);
                // The indexer overwrites on a repeated DocumentKey, so with two processors sharing
                // a key the dictionary keeps the last one while IdentifyList holds the key twice.
                dicProcessors[processor.ProcessorData.DocumentKey] = processor;
                indentifyList.Add(processor.ProcessorData.DocumentKey);
            });

            NFeProcessorVO nfeContingencyProcessor = new NFeProcessorVO();
            nfeContingencyProcessor.DicProcessors = dicProcessors;
            nfeContingencyProcessor.IdentifyList = indentifyList;
            nfeContingencyProcessor.QueueManager = processorMain.QueueManager;
            nfeContingencyProcessor.TorrelioJob = processorMain.TorrelioJob;
            nfeContingencyProcessor.eLotXml = xmlLot;
            nfeContingencyProcessor.LastExecution = DateTime.Now;
            nfeContingencyProcessor.IsContingency = true;
            nfeContingencyProcessor.LotID = loteID;
            nfeContingencyProcessor.LotDate = lotDate;
            // Taken from the first processor only: with an empty list this indexing throws
            // ArgumentOutOfRangeException before anything is registered.
            nfeContingencyProcessor.StartDateInSendQueue = processors[0].ProcessorData.StartDateInSendQueue;
            nfeContingencyProcessor.DocumentKey = processors[0].ProcessorData.DocumentKey;


            // Outside a central environment the lot always goes the asynchronous contingency
            // route, whatever syncLot says.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                var processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.NFeContingency, nfeContingencyProcessor);

                processors.ForEach(delegate (IProcessor proc)
                {
                    // The status entry is appended to the shared list before InvokeDAOMethods, so
                    // each invocation includes it. Every processor's service receives the same
                    // list as it stands at that point.
                    MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.ReturnPendency, Messages.EnviandoEventoCancelamentoPrestacaoDeServicoEmDesacordo, StatusMessages.Sucesso, sameTransactionMethods);
                    proc.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                });
                // Registration happens after the DAO methods are invoked, so the pending-lot
                // manager only sees the processor once the log and status writes have been run.
                SendPendingLotsManager.Instance.Add(processor, nfeConnection, processorMain.TorrelioJob.CertName);
            }
            else
            {
                // The asynchronous branch repeats the non-central path step for step.
                if (syncLot == null || !syncLot.Value)
                {
                    // Assincrono
                    var processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.NFeContingency, nfeContingencyProcessor);
                    processors.ForEach(delegate (IProcessor proc)
                    {
                        MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.ReturnPendency, Messages.EnviandoEventoCancelamentoPrestacaoDeServicoEmDesacordo, StatusMessages.Sucesso, sameTransactionMethods);
                        proc.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    });
                    SendPendingLotsManager.Instance.Add(processor, nfeConnection, processorMain.TorrelioJob.CertName);
                }
                else
                {
                    // Sincrono
                    var processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.NFeSend, nfeContingencyProcessor);
                    processors.ForEach(delegate (IProcessor proc)
                    {
                        // InsertLogMessage takes no transaction list here, so this failure message
                        // is not part of sameTransactionMethods.
                        MessagesManager.InsertLogMessage(proc, Messages.FalhaEnvioLote, StatusMessages.MSG);
                        proc.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    });
                    SendPendingLotsManager.Instance.Add(processor, nfeConnection, processorMain.TorrelioJob.CertName);
                }
            }
        }

        /// <summary>
        /// Unlike the NFe and MDFe versions, this method neither invokes sameTransactionMethods nor
        /// sets StartDateInSendQueue or DocumentKey on the VO. The queued log messages stay in the
        /// caller's list for the caller to run.
        /// </summary>
        public static void CreateCTeSendPendingLotProcess(String xmlLot, string loteID, List<IProcessor> processors, int wsCStat, EletronicSendVO processorMain, string URL, DateTime lotDate, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
            log.DebugFormat("Colocando {0} documento(s) do lote {1} no gerenciador de lotes pendentes de envio", processors.Count, loteID);

            IDictionary<String, IProcessor> dicProcessors = new Dictionary<String, IProcessor>();
            List<String> indentifyList = new List<String>();
            processors.ForEach(delegate (IProcessor processor)
            {
                MessagesManager.AddLogMessage(processor, MessageFactoryType.CTe, StatusMessages.MSG, wsCStat, sameTransactionMethods);
                dicProcessors[processor.ProcessorData.DocumentKey] = processor;
                indentifyList.Add(processor.ProcessorData.DocumentKey);
            });

            CTeProcessorVO cteContingencyProcessor = new CTeProcessorVO();
            cteContingencyProcessor.DicProcessors = dicProcessors;
            cteContingencyProcessor.IdentifyList = indentifyList;
            cteContingencyProcessor.QueueManager = processorMain.QueueManager;
            cteContingencyProcessor.TorrelioJob = processorMain.TorrelioJob;
            cteContingencyProcessor.eLotXml = xmlLot;
            cteContingencyProcessor.LastExecution = DateTime.Now;
            cteContingencyProcessor.IsContingency = true;
            cteContingencyProcessor.LotID = loteID;
            cteContingencyProcessor.LotDate = lotDate;

            OutputConnectionVO connection;
            // The emission type is read from the first document only, through the dictionary, and
            // applied to the whole lot. An empty list throws here, and so does a first key that
            // was overwritten by nothing else.
            string tpEmis = cteContingencyProcessor.DicProcessors[indentifyList[0]].ProcessorData.TpEmis;
            var processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.CTeContingency, cteContingencyProcessor);
            // When tpEmis is "7" or "8" and the job has an SVC connection, the lot goes there.
            // Otherwise, and also when SVCConnection is null, it falls back to the link
            // component's output connection. The cast throws InvalidCastException if the job is
            // not a TorrelioCteJobVO.
            if ((tpEmis == "7" || tpEmis == "8") && ((TorrelioCteJobVO)processorMain.TorrelioJob).SVCConnection != null)
                connection = ((TorrelioCteJobVO)processorMain.TorrelioJob).SVCConnection;
            else
                connection = ((TorrelioCteJobVO)processorMain.TorrelioJob).TORRELIOLinkComponent.OutputConnection;

            SendPendingLotsManager.Instance.Add(processor, connection, processorMain.TorrelioJob.CertName);

        }

        /// <summary>
        /// Follows the CTe flow but always uses the link component's output connection, and it
        /// copies the first processor's queue start date and DocumentKey like the NFe version. An
        /// empty processors list throws at the [0] index.
        /// </summary>
        public static void CreateMDFeSendPendingLotProcess(String xmlLot, string loteID, List<IProcessor> processors, int wsCStat, EletronicSendVO processorMain, string URL, DateTime lotDate, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
            log.DebugFormat("Colocando {0} documento(s) do lote {1} no gerenciador de lotes pendentes de envio", processors.Count, loteID);

            IDictionary<String, IProcessor> dicProcessors = new Dictionary<String, IProcessor>();
            List<String> indentifyList = new List<String>();
            processors.ForEach(delegate (IProcessor processor)
            {
                MessagesManager.AddLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.MSG, wsCStat, sameTransactionMethods);
                dicProcessors[processor.ProcessorData.DocumentKey] = processor;
                indentifyList.Add(processor.ProcessorData.DocumentKey);
            });

            MDFeProcessorVO mdfeContingencyProcessor = new MDFeProcessorVO();
            mdfeContingencyProcessor.DicProcessors = dicProcessors;
            mdfeContingencyProcessor.IdentifyList = indentifyList;
            mdfeContingencyProcessor.QueueManager = processorMain.QueueManager;
            mdfeContingencyProcessor.TorrelioJob = processorMain.TorrelioJob;
            mdfeContingencyProcessor.eLotXml = xmlLot;
            mdfeContingencyProcessor.LastExecution = DateTime.Now;
            mdfeContingencyProcessor.IsContingency = true;
            mdfeContingencyProcessor.LotID = loteID;
            mdfeContingencyProcessor.LotDate = lotDate;
            mdfeContingencyProcessor.StartDateInSendQueue = processors[0].ProcessorData.StartDateInSendQueue;
            mdfeContingencyProcessor.DocumentKey = processors[0].ProcessorData.DocumentKey;

            var processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.MDFeContingency, mdfeContingencyProcessor);
            // The cast assumes the main job is a TorrelioMDFeJobVO and throws InvalidCastException
            // otherwise.
            OutputConnectionVO connection = ((TorrelioMDFeJobVO)processorMain.TorrelioJob).TORRELIOLinkComponent.OutputConnection;
            SendPendingLotsManager.Instance.Add(processor, connection, processorMain.TorrelioJob.CertName);

        }

        /// <summary>
        /// Compresses both XML fields in place with the encoding chosen for the process's job. An
        /// empty field becomes null rather than a compressed empty string.
        /// </summary>
        private static void CompressXmls(NewProcessVO process)
        {
            Encoding encodeCompressType = EncodingManager.GetEncodingToCompress(process.JobID);

            process.Document = string.IsNullOrEmpty(process.Document) ? null : JalvaTec.Util.Compression.Compress(process.Document, encodeCompressType);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : JalvaTec.Util.Compression.Compress(process.ExtraDoc, encodeCompressType);
        }

        /// <summary>
        /// Depth-first search for the first WayConnectionVO. A component's own connection is
        /// checked before its children, and children are checked in list order, recursing into
        /// nested groups.
        /// </summary>
        public static WayConnectionVO HasPrintControl(TORRELIOLinkComponentVO component)
        {
            if (component.OutputConnection is WayConnectionVO)
                return (WayConnectionVO)component.OutputConnection;

            if (component is TORRELIOLinkGroupVO)
            {
                TORRELIOLinkGroupVO torrelioLinkGroup = (TORRELIOLinkGroupVO)component;
                foreach (TORRELIOLinkComponentVO item in torrelioLinkGroup.TORRELIOLinkComponent)
                {
                    // The recursion stops at the first match, so a later sibling's WayConnectionVO
                    // is never reached once an earlier branch returns one.
                    WayConnectionVO conn = HasPrintControl(item);
                    if (conn != null)
                    {
                        return conn;
                    }
                }
            }
            // Reached for a leaf without a WayConnectionVO, or for a group whose whole subtree has
            // none.
            return null;
        }
    }
}

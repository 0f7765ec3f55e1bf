/*
 * Builds the XML of one NF-e submission lot from the front of the caller's pending processors and
 * records the lot in the database. The loop takes documents in order. A repeated DocumentKey is
 * set aside and appended back after the lot. A document without its XML gets it from its process,
 * and each XML is made canonical and stripped of line breaks and tabs before its size is checked.
 * Taken documents leave the list; once the lot is stored, its id goes into the XML and LotInfo
 * returns it with the date.
 */
using log4net;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.Services.Business.NFeSend
{
    /// <summary>
    /// Builds one NF-e submission lot (enviNFe) from the front of a pending list, in the pattern of the MDF-e
    /// LotManager; the caller's list is consumed in place. The lot is synchronous (indSinc 1) when it holds a single
    /// document and the job uses the synchronous service or the connection allows one-document synchronous sends,
    /// the case NFeReceiveProcessor also turns synchronous when it resends one document.
    /// </summary>
    public sealed class LotManager
    {
        /// <summary>
        /// Closing tag appended after the documents; every size check includes it, so the measured
        /// text is the whole lot.
        /// </summary>
        private const string LotFooter = "</enviNFe>";
        private static ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        /// <summary>
        /// The sync flag only switches indSinc between "1" and "0", so headers with and without it
        /// have the same length and the size checks made on the non-sync header hold for the final
        /// one.
        /// </summary>
        private static string GetLotHeader(string version, string lotId, bool sync)
        {
            return "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + version + "\"><idLote>" + lotId +
                   "</idLote><indSinc>" + (sync ? "1" : "0") + "</indSinc>";
        }

        /// <summary>
        /// Takes documents in order until the next one would overflow the job's FileSize (KB); that one stays first
        /// in processors for the next call.
        /// </summary>
        public LotInfo CreateLot(ref List<IProcessor> processors, NfeConnectionVO connection, TorrelioNfeJobVO job)
        {
            IProcessService ProcessService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            List<string> KeyList = new List<string>();
            List<IProcessor> aux = new List<IProcessor>();
            List<IProcessor> listNewProcessors = new List<IProcessor>();
            XmlManipulation parser = new XmlManipulation();
            StringBuilder builder = new StringBuilder();
            LotInfo lotInfo = new LotInfo();
            // The header with no documents: the lot grows from it, and checked with one document
            // alone it tells whether that document could ever fit.
            string emptyLot = GetLotHeader(connection.CabReceipt, "000000000000000", false);
            string lot = emptyLot;

            log.DebugFormat("criando novo lote com {0} documento(s)", processors.Count);

            while (processors.Count > 0)
            {
                // A second processor for a key already seen in this call waits in aux and is added
                // back at the end of processors on each return path, so a lot does not carry the
                // same key twice.
                if (KeyList.Contains(processors[0].ProcessorData.DocumentKey))
                {
                    aux.Add(processors[0]);
                    processors.RemoveAt(0);
                    continue;
                }

                KeyList.Add(processors[0].ProcessorData.DocumentKey);
                IProcessor processor = processors[0];
                if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                {
                    // Documents can arrive with only their process id; the process row supplies
                    // the document and, when present, its ExtraDoc.
                    NewProcessVO process = ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                    processor.ProcessorData.eXml = process.Document;
                    if (!string.IsNullOrEmpty(process.ExtraDoc)) processor.ProcessorData.ExtraDoc = process.ExtraDoc;
                }
                string xml = parser.MakeXmlCanonical(processor.ProcessorData.eXml);
                xml = xml.Replace("\r", "").Replace("\t", "").Replace("\n", "");

                // Too large even alone: rejected, finalized and dropped from processors.
                if (!uUtil.LotSizeIsValid(emptyLot + xml + LotFooter, job.FileSize))
                {
                    MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected, eFormsMessages.MessageFactoryType.NFe, (eFormsMessages.StatusMessages)(ushort)2, 214);
                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejected, NewProcessStatus.NotProcessed);
                    processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Error);
                    processor.ProcessorData.LogDocumentService.SetDocumentStatus(processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);

                    processors.RemoveAt(0);
                    continue;
                }

                // The document fits alone but not with those already taken, so the loop stops and
                // it stays first in processors for the next lot.
                if (!uUtil.LotSizeIsValid(lot + xml + LotFooter, job.FileSize))
                    break;

                lot += xml;
                builder.Append(xml);
                listNewProcessors.Add(processors[0]);
                // The processor keeps the canonical, stripped XML, the exact text placed in the
                // lot.
                processors[0].ProcessorData.eXml = xml;
                processors.RemoveAt(0);
            }

            // Nothing fit (all rejected, or the list held only duplicates): the duplicates go back
            // and LotInfo returns without XmlLot or processors being set.
            if (listNewProcessors.Count == 0)
            {
                if (aux.Count > 0)
                    processors.AddRange(aux);
                return lotInfo;
            }

            // Example: one document with UseSyncWS false and DisableSendSyncOnlyOneDoc false gives
            // indSinc 1; two or more documents give 0.
            bool syncLot = listNewProcessors.Count == 1 && (job.UseSyncWS || !connection.DisableSendSyncOnlyOneDoc);
            lotInfo.XmlLot = GetLotHeader(connection.CabReceipt, "000000000000000", syncLot) + builder.ToString() + LotFooter;
            lotInfo.processors = listNewProcessors;

            // The lot row is created before the processes are tied to it; only that second step is
            // inside the try.
            LotVO newLot = SendManager.CreateLot("", job.id, connection.id, listNewProcessors, syncLot);

            try
            {
                // AddLotAndSetProcess is called through the first processor's ProcessService, with
                // the process rows of every document in the lot.
                List<NewProcessVO> lstProcess = SendManager.GetListProcess(listNewProcessors);
                listNewProcessors[0].ProcessorData.ProcessService.AddLotAndSetProcess(newLot, lstProcess);
            }
            catch (JalvaTec.eForms.Core.DataBaseException dbe)
            {
                DataBaseFailManager.Instance.AddNewException("Thread de envio", dbe);
                log.ErrorFormat("Erro criando lote. Detalhes: {0}", HelperXml.FormatExceptionMsg(dbe));

                // The lot's documents go back to the end of processors, and a null XmlLot signals the failure.
                processors.AddRange(listNewProcessors);
                if (aux.Count > 0)
                    processors.AddRange(aux);
                lotInfo.XmlLot = null;
                return lotInfo;
            }

            string auxIds = string.Empty;
            foreach (IProcessor proc in listNewProcessors)
                auxIds += Environment.NewLine + proc.ProcessorData.DocumentKey;

            log.DebugFormat("Lote criado com sucesso com {0} documento(s). LotID {1} Documentos do lote: {2}", listNewProcessors.Count, newLot.Lotid, auxIds);

            lotInfo.XmlLot = HelperXml.UpdateLotID(lotInfo.XmlLot, newLot.Lotid);
            // Lot ids are padded to 15 digits, so Lotid 42 gives "000000000000042".
            lotInfo.LotID = newLot.Lotid.ToString().PadLeft(15, '0');
            lotInfo.LotDate = DateTime.Now;

            // The duplicates go after the unconsumed rest of processors.
            if (aux.Count > 0)
                processors.AddRange(aux);

            return lotInfo;
        }
    }
}

/*
 * Builds one MDFe send lot from the front of a shared processor queue. Each document's XML is
 * loaded if missing, made canonical and stripped of line breaks and tabs. It is then appended
 * between a lot header and footer as long as uUtil.LotSizeIsValid accepts the result against
 * maxFileSize. The accepted documents are recorded in the database as one lot, and the lot XML is
 * passed to HelperXml.UpdateLotID with the new lot ID. The caller's list is consumed in place:
 * documents not used in this lot stay in it or are appended back for a later call.
 */
using log4net;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.Services.Business.MDFeSend
{
    /// <summary>
    /// Holds no per-call fields, only the shared logger, so createLot keeps all of its working
    /// state in locals.
    /// </summary>
    public sealed class LotManager
    {
        private static ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        /// <summary>
        /// Removes from processors every document it puts in the lot or rejects. The returned
        /// LotInfo has XmlLot set to the finished lot, or to null after a database failure. It is
        /// returned just as constructed when no document fit.
        /// </summary>
        public LotInfo createLot(ref List<IProcessor> processors, string certName, int maxFileSize, bool isContingency, MdfeConnectionVO connection, int jobID)
        {
            ILogService Log = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            IProcessService ProcessService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            List<string> KeyList = new List<string>();
            List<IProcessor> aux = new List<IProcessor>();
            List<IProcessor> listNewProcessors = new List<IProcessor>();
            XmlManipulation parser = new XmlManipulation();
            StringBuilder builder = new StringBuilder();
            LotInfo lotInfo = new LotInfo();
            string lot = string.Empty;
            string lastLot = string.Empty;

            log.DebugFormat("criando novo lote com {0} documento(s)", processors.Count);
            // The header carries a fifteen-zero lot ID because the real ID only exists after
            // SendManager.CreateLot further down.
            builder.Append(HelperXml.GetMDFeLotHeader(connection.CabSynchronous, "000000000000000", false));

            lot = builder.ToString();
            // lastLot keeps the header alone and is never extended, so the first size check below
            // asks whether a document fits in a lot by itself.
            lastLot = lot;

            while (processors.Count > 0)
            {

                // A key already taken in this call waits in aux; aux is appended back to
                // processors on every return, after the lot's own documents.
                if (KeyList.Contains(processors[0].ProcessorData.DocumentKey))
                {
                    aux.Add(processors[0]);
                    processors.RemoveAt(0);
                    continue;
                }

                // The key is recorded before the size checks, so later copies of a rejected
                // document's key still go to aux in this call.
                KeyList.Add(processors[0].ProcessorData.DocumentKey);
                IProcessor processor = processors[0];
                string xml;
                // A document queued without XML gets it from its stored process, along with any
                // non-empty ExtraDoc. Assigning ExtraDoc also splits it into ProcessorVO's extra
                // XML parts.
                if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                {
                    NewProcessVO process = ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                    processor.ProcessorData.eXml = process.Document;
                    if (!string.IsNullOrEmpty(process.ExtraDoc)) processor.ProcessorData.ExtraDoc = process.ExtraDoc;
                }
                xml = parser.MakeXmlCanonical(processor.ProcessorData.eXml);
                // Carriage returns, tabs and line feeds are dropped after canonicalization, and
                // the stripped text is what gets measured, appended and written back to eXml.
                xml = xml.Replace("\r", "").Replace("\t", "").Replace("\n", "");

                // A document too large even alone is rejected for good. Its log message and status
                // are set, a rejected-send integration process is created, the process is marked
                // Error and the log document Finalized. It then leaves the queue without a retry.
                if (!uUtil.LotSizeIsValid(lastLot + xml + HelperXml.MDFeLotFooter, maxFileSize))
                {

                    MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected, eFormsMessages.MessageFactoryType.MDFe, (eFormsMessages.StatusMessages)(ushort)2, 214);
                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejected, NewProcessStatus.NotProcessed);
                    processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Error);
                    processor.ProcessorData.LogDocumentService.SetDocumentStatus(processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);

                    processors.RemoveAt(0);
                    continue;
                }

                // A document that fits alone but not with the lot's current content stops the loop
                // and stays at the head of processors. Example: if only A and B of queued A, B, C
                // fit together, the lot holds A and B and C is left first in the queue.
                if (!uUtil.LotSizeIsValid(lot + xml + HelperXml.MDFeLotFooter, maxFileSize))
                    break;

                lot += xml;

                builder.Append(xml);
                listNewProcessors.Add(processors[0]);

                // The canonical, stripped XML replaces eXml at once, and it stays replaced even if
                // the database step below fails and the document is requeued.
                processors[0].ProcessorData.eXml = xml;

                processors.RemoveAt(0);
            }


            // Nothing was taken, for example because every document was rejected or was a
            // duplicate, so no lot row is created.
            if (listNewProcessors.Count == 0)
            {
                if (aux.Count > 0)
                    processors.AddRange(aux);
                return lotInfo;
            }

            builder.Append(HelperXml.MDFeLotFooter);
            lotInfo.XmlLot = builder.ToString();
            lotInfo.processors = listNewProcessors;

            // cria lote no banco de dados passando connectionID
            LotVO newLot = SendManager.CreateLot("", jobID, connection.id, listNewProcessors, false);

            try
            {
                List<NewProcessVO> lstProcess = SendManager.GetListProcess(listNewProcessors);
                // listNewProcessors cannot be empty here, so the first processor's ProcessService
                // is used to link the process list to the lot.
                listNewProcessors[0].ProcessorData.ProcessService.AddLotAndSetProcess(newLot, lstProcess);
            }
            catch (JalvaTec.eForms.Core.DataBaseException dbe)
            {
                DataBaseFailManager.Instance.AddNewException("Thread de envio", dbe);
                log.ErrorFormat("Erro criando lote. Detalhes: {0}", HelperXml.FormatExceptionMsg(dbe));

                // On a database error, every lot document and then every deferred duplicate goes
                // back to the end of processors, and a null XmlLot marks this outcome.
                if (listNewProcessors.Count > 0)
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
            // Padded to fifteen characters like the header placeholder, so a Lotid of 42 becomes
            // 000000000000042.
            lotInfo.LotID = newLot.Lotid.ToString().PadLeft(15, '0');
            lotInfo.LotDate = DateTime.Now;

            if (aux.Count > 0)
                processors.AddRange(aux);

            return lotInfo;
        }
    }
}

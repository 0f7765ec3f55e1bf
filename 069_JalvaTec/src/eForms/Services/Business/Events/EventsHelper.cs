/*
 * Creates queued search-events processes for NF-e and CT-e documents, and prepares event XML and
 * event Id strings for the rest of the event pipeline. The Create methods take a job and a log
 * document id. When the caller passes -1 they take the connection and stored document from the
 * parent entry process, then insert a NotProcessed search process through the process service from
 * the connector factory. The Insert methods add xsi:type attributes to detEvento and infEvento by
 * plain string edits, choosing the type by whether the text contains chMDFe, chCTe or neither. The
 * GetEventIdAttribute overloads build the Id from "ID", event code, document key and padded
 * sequence number, either from an enum or from a returned event XML, and GetPossibleKeys gives
 * padding variants of such an Id for matching. The class holds no state, and each call gets its
 * own logger and service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using log = log4net.ILog;

namespace JalvaTec.eForms.Services.Business.Events
{
    public static partial class EventsHelper
    {
        /// <summary>
        /// Overload with no legacy document: both strings are empty, so the check near the end
        /// never attaches DocumentDeCompressed or InputFileName.
        /// </summary>
        public static bool CreateSearchEventsProcess(TorrelioEntryJobVO job, long logDocId, int connectionId)
        {
            return CreateSearchEventsProcess(job, logDocId, connectionId, string.Empty, string.Empty);
        }

        /// <summary>
        /// Returns true only after a process record has been handed to AddProcess. It returns
        /// false, inserting nothing, when the job disables events, or when connectionId is -1 and
        /// no parent entry process gives a usable connection.
        /// </summary>
        public static bool CreateSearchEventsProcess(TorrelioEntryJobVO job, long logDocId, int connectionId, string documentLegacy, string fileName)
        {
            log logger = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);

            // Checked first, so a job with ProcessEvents off never reaches the process service.
            if (!job.ProcessEvents)
            {
                logger.DebugFormat("O Job {0} não permite processamento de eventos..", job.jobName);
                return false;
            }

            // Resolved on every call; nothing is cached between calls.
            IProcessService svcProcess = ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as IProcessService;

            // The ProcessorType and Status set here are overwritten below before AddProcess, so
            // the saved record carries EntrySearchEventsNFe and NotProcessed. JobID and LogDocId
            // are what tie it to the job and document.
            NewProcessVO proc = new NewProcessVO();
            proc.JobID = job.id;
            proc.ProcessorType = ProcessorEnum.Registry;
            proc.Status = NewProcessStatus.Processed;
            proc.LogDocId = logDocId;

            // -1 means inherit. The result of the inner GetProcess, keyed by log document and
            // EntryProcNFe, is passed to the outer GetProcess, which yields the parent
            // NewProcessVO. Its ConnectionID and stored Document are copied. When the caller gives
            // a real connection, Document stays unset.
            if (connectionId == -1)
            {
                // Se -1, usa do processo pai
                NewProcessVO parentProc = svcProcess.GetProcess(svcProcess.GetProcess(logDocId, ProcessorEnum.EntryProcNFe));

                if (parentProc != null)
                {
                    connectionId = parentProc.ConnectionID;
                    proc.Document = parentProc.Document;
                }
                else
                {
                    // Fallback for log documents that entered as an NF-e cancellation: the same
                    // two-step lookup with EntryProcCancNFe. It runs only when no normal entry
                    // process was found.
                    NewProcessVO parentCancelProc = svcProcess.GetProcess(svcProcess.GetProcess(logDocId, ProcessorEnum.EntryProcCancNFe));

                    if (parentCancelProc != null)
                    {
                        connectionId = parentCancelProc.ConnectionID;
                        proc.Document = parentCancelProc.Document;
                    }
                }

                // Still -1 means that neither lookup found a process, or that the process found
                // itself stored -1. Either way no search process is created.
                if (connectionId == -1)
                {
                    logger.DebugFormat("Não será criado processo de busca de eventos para o LOGDOCID: {0}, pois não foi encontrado o proc na base de dados.", logDocId);
                    return false;
                }
            }

            proc.ConnectionID = connectionId;

            proc.ProcessorType = ProcessorEnum.EntrySearchEventsNFe;
            proc.Status = NewProcessStatus.NotProcessed;

            // Both values must be non-empty. If only one is given, neither is copied.
            if (!string.IsNullOrEmpty(documentLegacy) && !string.IsNullOrEmpty(fileName))
            {
                proc.DocumentDeCompressed = documentLegacy;
                proc.InputFileName = fileName;
            }

            logger.Debug(string.Format("Inserindo processo de busca de eventos para o documento LOGDOCID {0} na base", logDocId));

            // AddProcess is this method's only write; every earlier return leaves the process
            // store untouched.
            svcProcess.AddProcess(proc);

            return true;
        }

        /// <summary>
        /// Passes only isCTeSimp through, so this overload can never choose the CT-e OS lookup or
        /// the CTeOS processor type.
        /// </summary>
        public static bool CreateSearchEventsProcessCTe(TorrelioEntryJobVO job, long logDocId, int connectionId, bool isCTeSimp = false)
        {
            return CreateSearchEventsProcessCTe(job, logDocId, connectionId, string.Empty, string.Empty, isCTeSimp: isCTeSimp);
        }

        /// <summary>
        /// Same flow as the NF-e version. The parent lookup and the final processor type are chosen
        /// by the isCTeOS and isCTeSimp flags.
        /// </summary>
        public static bool CreateSearchEventsProcessCTe(TorrelioEntryJobVO job, long logDocId, int connectionId, string documentLegacy, string fileName, bool isCTeOS = false, bool isCTeSimp = false)
        {
            log logger = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);

            if (!job.ProcessEvents)
            {
                logger.DebugFormat("O Job {0} não permite processamento de eventos..", job.jobName);
                return false;
            }

            IProcessService svcProcess = ConnectorServiceFactory.Instance.GetService(ServiceConst.Process) as IProcessService;

            var proc = new NewProcessVO();
            proc.JobID = job.id;
            proc.ProcessorType = ProcessorEnum.Registry;
            proc.Status = NewProcessStatus.Processed;
            proc.LogDocId = logDocId;

            if (connectionId == -1)
            {
                // Se -1, usa do processo pai
                NewProcessVO parentProc;

                // isCTeOS is tested before isCTeSimp, so when both are true the CT-e OS entry
                // process is used. Example: isCTeOS=false and isCTeSimp=true looks up
                // EntryProcCTeSimp.
                if (isCTeOS)
                    parentProc = svcProcess.GetProcess(svcProcess.GetProcess(logDocId, ProcessorEnum.EntryProcCTeOS));
                else if (isCTeSimp)
                    parentProc = svcProcess.GetProcess(svcProcess.GetProcess(logDocId, ProcessorEnum.EntryProcCTeSimp));
                else
                    parentProc = svcProcess.GetProcess(svcProcess.GetProcess(logDocId, ProcessorEnum.EntryProcCTe));


                if (parentProc != null)
                {
                    connectionId = parentProc.ConnectionID;
                    proc.Document = parentProc.Document;
                }
                else
                {
                    // The cancellation fallback uses EntryProcCancCTe for every variant, OS and
                    // simplified included.
                    NewProcessVO parentCancelProc = svcProcess.GetProcess(svcProcess.GetProcess(logDocId, ProcessorEnum.EntryProcCancCTe));

                    if (parentCancelProc != null)
                    {
                        connectionId = parentCancelProc.ConnectionID;
                        proc.Document = parentCancelProc.Document;
                    }
                }

                if (connectionId == -1)
                {
                    logger.DebugFormat("Não será criado processo de busca de eventos para o LOGDOCID: {0}, pois não foi encontrado o proc na base de dados.", logDocId);
                    return false;
                }
            }

            // From here the record carries the resolved connection, either passed in or taken from
            // the parent above.
            proc.ConnectionID = connectionId;

            // Only CT-e OS gets its own search type. A simplified CT-e, found above through
            // EntryProcCTeSimp, is queued as EntrySearchEventsCTe like a regular CT-e.
            proc.ProcessorType = isCTeOS
                                    ? ProcessorEnum.EntrySearchEventsCTeOS
                                    : ProcessorEnum.EntrySearchEventsCTe;

            proc.Status = NewProcessStatus.NotProcessed;

            if (!string.IsNullOrEmpty(documentLegacy) && !string.IsNullOrEmpty(fileName))
            {
                proc.DocumentDeCompressed = documentLegacy;
                proc.InputFileName = fileName;
            }

            logger.Debug(string.Format("Inserindo processo de busca de eventos para o documento LOGDOCID {0} na base", logDocId));

            svcProcess.AddProcess(proc);

            return true;
        }

        /// <summary>
        /// Reads the first tpEvento value and inserts into the detEvento start tag an xsi:type
        /// naming the matching DetEvento class, plus the xsi namespace declaration. Returns the
        /// text unchanged when no tpEvento value is found.
        /// </summary>
        public static string InsertDetEventType(string xml)
        {
            // Adding 10, the length of "<tpEvento>", moves the start past the opening tag. If the
            // tag is absent IndexOf gives -1 and the start becomes 9; with no closing tag the end
            // is -1, so the check below fails and nothing changes.
            var beginOfEventType = xml.IndexOf("<tpEvento>") + 10;
            var endOfEventType = xml.IndexOf("</tpEvento>");
            if (beginOfEventType < endOfEventType)
            {
                string eventType;
                // Example: for ...<tpEvento>110111</tpEvento>... the substring is "110111". Only
                // the first tpEvento in the text is read.
                var tpEvento = xml.Substring(beginOfEventType, endOfEventType - beginOfEventType);

                // The family is chosen by a substring test on the whole text, with chMDFe checked
                // before chCTe; text with neither is treated as NF-e. The same code, such as
                // 110111, maps to a different class in each family.
                if (xml.Contains(@"chMDFe"))
                {
                    switch (tpEvento)
                    {
                        case "110111":
                            eventType = @"xsi:type=""DetEventoMDFeCancelamento""";
                            break;
                        case "110112":
                            eventType = @"xsi:type=""DetEventoMDFeEncerramento""";
                            break;
                        case "110114":
                            eventType = @"xsi:type=""DetEventoMDFeInclusaoDeCondutor""";
                            break;
                        case "110115":
                            eventType = @"xsi:type=""DetEventoMDFeInclusaoDFe""";
                            break;
                        case "110117":
                            eventType = @"xsi:type=""DetEventoMDFeConfirmacaoServicoTransporte""";
                            break;
                        case "110118":
                            eventType = @"xsi:type=""DetEventoMDFeAlteracaoPagamentoOperacaoTransporte""";
                            break;
                        // An unknown code leaves eventType empty, and the namespace declaration is
                        // still appended below.
                        default:
                            eventType = string.Empty;
                            break;
                    }
                }
                else if (xml.Contains(@"chCTe"))
                {
                    switch (tpEvento)
                    {
                        case "110110": // Carta de Correção
                            eventType = @"xsi:type=""DetEventoCTeCCeVO""";
                            break;
                        case "110111": // Cancelamento
                            eventType = @"xsi:type=""DetEventoCTeCancelamentoVO""";
                            break;
                        case "110160": // Registro Multimodal
                            eventType = @"xsi:type=""DetEventoCTeRegMultimodalVO""";
                            break;
                        case "110170": // Carta de Correção de GTV
                            eventType = @"xsi:type=""DetEventoCTeGTVCCeVO""";
                            break;
                        case "110180": // Comprovação de Entrega
                            eventType = @"xsi:type=""DetEventoCTeCEVO""";
                            break;
                        case "110181": // Cancelamento da Comprovação de Entrega
                            eventType = @"xsi:type=""DetEventoCTeCancCEVO""";
                            break;
                        case "610110": // Prestação do Serviço em Desacordo - Pedido de Cancelamento RNTRC
                            eventType = @"xsi:type=""DetEventoCTeEvPrestDesacordoVO""";
                            break;
                        case "610111": // Prestação do Serviço em Desacordo - Cancelamento da Prestação em Desacordo
                            eventType = @"xsi:type=""DetEventoCTeEvCancPrestDesacordoVO""";
                            break;
                        case "110190": // Informar Ocorrência Insucesso na Entrega
                            eventType = @"xsi:type=""DetEventoCTeEvIECTeVO""";
                            break;
                        case "110191": // Cancelamento de Insucesso na Entrega
                            eventType = @"xsi:type=""DetEventoCTeEvCancIECTeVO""";
                            break;
                        case "110300": // Link de Pagamento
                            eventType = @"xsi:type=""DetEventoCTeEvVincPgtoVO""";
                            break;
                        case "110301": // Cancelamento do Link de Pagamento
                            eventType = @"xsi:type=""DetEventoCTeEvCancVincPgtoVO""";
                            break;
                        default:
                            eventType = string.Empty;
                            break;
                    }
                }
                else
                {
                    switch (tpEvento)
                    {
                        case "110110": // Carta de Correção
                            eventType = @"xsi:type=""DetEventoNFeCCe""";
                            break;
                        case "110111": // Cancelamento
                            eventType = @"xsi:type=""DetEventoNFeCancelamento""";
                            break;
                        case "110130": // Comprovante de Entrega
                            eventType = @"xsi:type=""DetEventoNFeDeliveryReceipt""";
                            break;
                        case "110131": // Cancelamento do Comprovante de Entrega
                            eventType = @"xsi:type=""DetEventoNFeCancelOfDeliveryReceipt""";
                            break;
                        case "110192": // Insucesso na Entrega
                            eventType = @"xsi:type=""DetEventoNFeInsucess""";
                            break;
                        case "110193": // Cancelamento de Insucesso na Entrega
                            eventType = @"xsi:type=""DetEventoNFeCancelInsucess""";
                            break;
                        case "110300": // Link de Pagamento
                            eventType = @"xsi:type=""DetEventoNFeEvVincPgtoVO""";
                            break;
                        case "110750": // Conciliação Financeira
                            eventType = @"xsi:type=""DetEventoNFeFinancialConciliation""";
                            break;
                        case "110751": // Cancelamento de Conciliação Financeira
                            eventType = @"xsi:type=""DetEventoNFeCancelFinancialConciliation""";
                            break;
                        case "210200": // Confirmação da Operação
                            eventType = @"xsi:type=""DetEventoNFeOperationConfirm""";
                            break;
                        case "210210": // Ciência da Operação
                            eventType = @"xsi:type=""DetEventoNFeOperationKnowledge""";
                            break;
                        case "210220": // Desconhecimento da Operação
                            eventType = @"xsi:type=""DetEventoNFeOperationUnknown""";
                            break;
                        case "210240": // Operação não Realizada
                            eventType = @"xsi:type=""DetEventoNFeOperationNotConfirmed""";
                            break;
                        case "110140": // Pedido de EPEC
                            eventType = @"xsi:type=""DetEventoNFeEPEC""";
                            break;
                        // Both scenarios share one class. The paired cancellations below work the
                        // same way, and the four codes after them all map to DetEventoNFeEnvFisco.
                        case "111500": // Pedido de prorrogação em 1º Cenário
                        case "111501": // Pedido de prorrogação em 2º Cenário
                            eventType = @"xsi:type=""DetEventoNFeExtension""";
                            break;
                        case "111502": // Cancelamento de Pedido de prorrogação em 1º Cenário
                        case "111503": // Cancelamento de Pedido de prorrogação em 2º Cenário
                            eventType = @"xsi:type=""DetEventoNFeCancelExtension""";
                            break;
                        case "411500": // Prorrogação de consumo no Fisco de origem em 1º Cenário
                        case "411501": // Prorrogação de consumo no Fisco de origem em 2º Cenário
                        case "411502": // Cancelamento de Prorrogação de consumo no Fisco de origem em 1º Cenário
                        case "411503": // Cancelamento de Prorrogação de consumo no Fisco de origem em 2º Cenário
                            eventType = @"xsi:type=""DetEventoNFeEnvFisco""";
                            break;
                        case "112110":
                            eventType = @"xsi:type=""DetEventoNFeEffectivePayment""";
                            break;
                        case "211110":
                            eventType = @"xsi:type=""DetEventoNFePresumedCreditAppropriation""";
                            break;
                        case "211124":
                            eventType = @"xsi:type=""DetEventoNFeLossOrTheftEventByAcquirer""";
                            break;
                        case "211128":
                            eventType = @"xsi:type=""DetEventoNFeDebitAcceptanceByCreditNote""";
                            break;
                        case "211130":
                            eventType = @"xsi:type=""DetEventoNFeItemImmobilization""";
                            break;
                        case "211140":
                            eventType = @"xsi:type=""DetEventoNFeFuelCreditAppropriation""";
                            break;
                        case "211150":
                            eventType = @"xsi:type=""DetEventoNFeDependentActivityCreditAppropriation""";
                            break;
                        case "212110":
                            eventType = @"xsi:type=""DetEventoNFeIBSTransfer""";
                            break;
                        case "212120":
                            eventType = @"xsi:type=""DetEventoNFeCBSTransfer""";
                            break;
                        case "790700":
                            eventType = @"xsi:type=""DetEventoNFeAverbation""";
                            break;
                        case "110001": // Cancelamento Genérico
                            eventType = @"xsi:type=""DetEventoNFeGenericCancellationEvent""";
                            break;
                        case "412120":
                            eventType = @"xsi:type=""DetEventoNFeIBSTransferFisco""";
                            break;
                        case "412130":
                            eventType = @"xsi:type=""DetEventoNFeCBSTransferFisco""";
                            break;
                        case "112120":
                            eventType = @"xsi:type=""DetEventoNFeImportALCZFM""";
                            break;
                        case "112130":
                            eventType = @"xsi:type=""DetEventoNFeLossOrTheftEventBySupplier""";
                            break;
                        case "112140":
                            eventType = @"xsi:type=""DetEventoNFeNoSupplyWithAdvancePayment""";
                            break;
                        case "112150":
                            eventType = @"xsi:type=""DetEventoNFeUpdateEstimatedDeliveryDate""";
                            break;
                        case "990900":
                            eventType = @"xsi:type=""DetEventoNFeSuframa""";
                            break;
                        case "990910":
                            eventType = @"xsi:type=""DetEventoNFeSuframaInternalization""";
                            break;
                        default:
                            eventType = string.Empty;
                            break;
                    }
                }

                // Appended in every branch, so even an unmapped code gives detEvento an xmlns:xsi
                // declaration with no xsi:type.
                eventType += @" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""";

                // Replace touches every occurrence of "<detEvento", so text with several detEvento
                // elements gets the same type on each, taken from the first tpEvento.
                xml = xml.Replace("<detEvento", $"<detEvento {eventType}");

            }

            return xml;
        }

        /// <summary>
        /// Adds xsi:type MDFeInfEvento, CTeInfEventoVO or NFeInfEvento to the infEvento start tag,
        /// chosen by the same chMDFe-then-chCTe substring test.
        /// </summary>
        public static string InsertInfEventoType(string xml)
        {
            var eventType = xml.Contains(@"chMDFe")
                ? @"xsi:type=""MDFeInfEvento"""
                : xml.Contains(@"chCTe")
                    ? @"xsi:type=""CTeInfEventoVO"""
                    : @"xsi:type=""NFeInfEvento""";

            eventType += @" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""";

            // Matches the literal start <infEvento Id="ID followed by exactly 52 digits and the
            // closing quote. The doubled braces escape the interpolated string, so the regex
            // receives {52}. An Id of another length, or Id not being the first attribute, gives
            // no match and leaves the text unchanged.
            var regex = $@"<infEvento Id=""ID[0-9]{{52}}""";
            // Groups[0] is the whole match. A failed Match gives an empty Value, which the
            // whitespace check below turns into a no-op.
            var attribute = System.Text.RegularExpressions.Regex.Match(xml, regex).Groups[0].Value;

            if (!string.IsNullOrWhiteSpace(attribute))
            {
                // The matched fragment is rebuilt with the type inserted right after the element
                // name, keeping the Id attribute as it was.
                var attributeWithEventType = attribute.Replace("<infEvento", $@"<infEvento {eventType}");
                xml = xml.ReplaceFirst(attribute, attributeWithEventType);
            }

            return xml;
        }

        /// <summary>
        /// Builds the Id from the enum: "ID", then the event code from GetTpEventoCode, then the
        /// key without its prefix, then the sequence number padded to at least two digits. PadLeft
        /// never truncates, so 7 gives "07" and 123 stays "123".
        /// </summary>
        public static string GetEventIdAttribute(EventEnum eventType, string documentKey, short sequentialNumber)
        {
            return "ID" + GetTpEventoCode(eventType) + documentKey.RemoveDocumentKeyPrefix() + sequentialNumber.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Same layout as the two-digit version, but takes the sequence width from an Id already in
        /// the XML. idAttributeInXml must have at least 52 characters or Substring throws. Example:
        /// a 55-character Id leaves a 3-character tail, so sequence 1 becomes "001"; any other tail
        /// length, such as 2, gives "01".
        /// </summary>
        public static string GetMDFeEventIdAttribute(EventEnum eventType, string documentKey, short sequentialNumber, string idAttributeInXml)
        {
            var cNfPadLeft = idAttributeInXml.Substring(52).Length == 3 ? 3 : 2;
            return "ID" + GetTpEventoCode(eventType) + documentKey.RemoveDocumentKeyPrefix() + sequentialNumber.ToString().PadLeft(cNfPadLeft, '0');
        }

        /// <summary>
        /// Reads the key from chNFe. The width 3 passed here applies only in the chMDFe branch of
        /// the called overload, so the result pads to two digits.
        /// </summary>
        public static string GetEventIdAttribute(string xmlRetEvento)
        {
            return GetEventIdAttribute(xmlRetEvento, "chNFe", 3);
        }

        /// <summary>
        /// Builds the Id from a returned event XML. The key comes from chNFe when present and
        /// otherwise from the first processor's document key. Any exception, including one from an
        /// empty processorList, results in an empty string.
        /// </summary>
        public static string GetEventIdAttribute(string xmlRetEvento, List<IProcessor> processorList)
        {
            try
            {
                string chNFe;
                var parser = new XmlManipulation();
                string nSeqEvento = parser.TagSeek(xmlRetEvento, "nSeqEvento"),
                       tpEvento = parser.TagSeek(xmlRetEvento, "tpEvento");

                // A substring test on the opening tag decides where the key comes from; TagSeek
                // then reads its value and the prefix is stripped.
                if (xmlRetEvento.Contains("<chNFe>"))
                    chNFe = parser.TagSeek(xmlRetEvento, "chNFe").RemoveDocumentKeyPrefix();
                else
                    chNFe = processorList[0].ProcessorData.DocKeyWithoutPrefix;

                // A missing sequence on a 110111 event is taken as 1, giving a "01" tail.
                // Otherwise the parsed sequence is padded to two digits.
                return "ID" + tpEvento + chNFe +
                       (string.IsNullOrEmpty(nSeqEvento) && tpEvento.Equals("110111") ? "1" : nSeqEvento).PadLeft(2, '0');
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses the returned event with XDocument and reads the key from documentKeyTag. For a
        /// 110111 event without a sequence it uses 1; for a 110110 event without a sequence it
        /// looks the sequence up in the submitted lot XML. Parse errors or any other exception give
        /// an empty string.
        /// </summary>
        public static string GetEventIdAttribute(string xmlRetEvento, string documentKeyTag, string xmlLote)
        {
            try
            {
                XDocument xmlNfe = XDocument.Parse(xmlRetEvento);

                string tpEvento = xmlNfe.FindElement("tpEvento").ValueOrDefault(),
                       nSeqEvento = xmlNfe.FindElement("nSeqEvento").ValueOrDefault(),
                       chave = xmlNfe.FindElement(documentKeyTag).ValueOrDefault().RemoveDocumentKeyPrefix();

                if ((string.IsNullOrEmpty(nSeqEvento) && tpEvento.Equals("110111")))
                    nSeqEvento = "1";

                // Runs only for 110110. If the lot has no matching infEvento the sequence stays
                // empty, and PadLeft turns it into a "00" tail.
                if ((string.IsNullOrEmpty(nSeqEvento) && tpEvento.Equals("110110")))
                    nSeqEvento = GetSeqEventFromLotXml(xmlLote, documentKeyTag, tpEvento, chave);

                return "ID" + tpEvento + chave + nSeqEvento.PadLeft(2, '0');
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Scans the lot's infEvento elements in document order and returns the nSeqEvento of the
        /// first one whose key and tpEvento both equal the given values, or an empty string if none
        /// does. Parse exceptions are not caught here and reach the calling overload's catch.
        /// </summary>
        private static string GetSeqEventFromLotXml(string xmlLote, string documentKeyTag, string tpEvento, string documentKey)
        {
            XDocument xmlLoteNfe = XDocument.Parse(xmlLote);

            var elements = xmlLoteNfe.FindElements("infEvento").ToList();

            foreach (var element in elements)
            {
                // FindChild reads from the current infEvento, so the key, type and sequence all
                // come from the same event.
                string chaveNfe = element.FindChild(documentKeyTag).ValueOrDefault();
                string tpEventoNFe = element.FindChild("tpEvento").ValueOrDefault();

                if (chaveNfe.Equals(documentKey) && tpEventoNFe.Equals(tpEvento))
                    return element.FindChild("nSeqEvento").ValueOrDefault();
            }

            return string.Empty;
        }

        /// <summary>
        /// String-based variant: the tail is padded to nSeqLenght only when documentKeyTag is
        /// exactly chMDFe, and every other tag pads to two. The 110111 default of 1 applies in both
        /// branches, so for chMDFe at the default width it becomes "001".
        /// </summary>
        public static string GetEventIdAttribute(string xmlRetEvento, string documentKeyTag, int nSeqLenght = 3)
        {
            try
            {
                var parser = new XmlManipulation();
                string nSeqEvento = parser.TagSeek(xmlRetEvento, "nSeqEvento"),
                       tpEvento = parser.TagSeek(xmlRetEvento, "tpEvento");

                if (documentKeyTag == "chMDFe")
                {
                    return
                        "ID" + tpEvento + parser.TagSeek(xmlRetEvento, documentKeyTag).RemoveDocumentKeyPrefix()
                        + ((string.IsNullOrEmpty(nSeqEvento) && tpEvento.Equals("110111")) ? "1" : nSeqEvento).PadLeft(nSeqLenght, '0');
                }

                return
                    "ID" + tpEvento + parser.TagSeek(xmlRetEvento, documentKeyTag).RemoveDocumentKeyPrefix()
                    + ((string.IsNullOrEmpty(nSeqEvento) && tpEvento.Equals("110111")) ? "1" : nSeqEvento).PadLeft(2, '0');
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits off the last three characters as the sequence and returns three spellings of the
        /// Id: as given, with leading zeros removed, and re-padded to two digits. Example: ...001
        /// gives ...001, ...1 and ...01; ...012 gives ...012, ...12 and ...12, so the list can hold
        /// duplicates; ...000 gives ...000, the bare prefix and ...00. Input shorter than three
        /// characters throws.
        /// </summary>
        public static List<string> GetPossibleKeys(string eventIdAttr)
        {
            var endPart = eventIdAttr.Substring(0, eventIdAttr.Length - 3);
            var seqEventPart = eventIdAttr.Substring(eventIdAttr.Length - 3);

            return new List<string>
            {
                endPart + seqEventPart,
                endPart + seqEventPart.TrimStart('0'),
                endPart + seqEventPart.TrimStart('0').PadLeft(2, '0')
            };
        }

        /// <summary>
        /// Retorna o ProcessorType referente a um lote de eventos.
        /// Importante atentar que o lote de eventos tem o mesmo tipo de evento. Pode ser mais de um, mas são todos do mesmo tipo.
        /// </summary>
        public static ProcessorEnum GetEventLotProcessorTypeByEventType(EventEnum singleEventType)
        {
            // Values with no case return ProcessorEnum.Empty, so callers get Empty for any event
            // type without a lot processor here.
            switch (singleEventType)
            {
                case EventEnum.NFeCCe:
                    return ProcessorEnum.NFeCCeLot;
                case EventEnum.NFeCanc:
                    return ProcessorEnum.NFeCancelEventLot;
                case EventEnum.NFeOperationConfirm:
                    return ProcessorEnum.NFeOperationConfirmEventLot;
                case EventEnum.NFeOperationKnowledge:
                    return ProcessorEnum.NFeOperationKnowledgeEventLot;
                case EventEnum.NFeOperationNotConfirmed:
                    return ProcessorEnum.NFeOperationNotConfirmedEventLot;
                case EventEnum.NFeOperationUnknown:
                    return ProcessorEnum.NFeOperationUnknownEventLot;
                case EventEnum.NFeEPEC:
                    return ProcessorEnum.NFeEPECEventLot;
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    return ProcessorEnum.NFeRequestOfExtensionFirstTimeEventLot;
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    return ProcessorEnum.NFeRequestOfExtensionSecondTimeEventLot;
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    return ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEventLot;
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    return ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEventLot;
                // MDFe and CTe event types share this switch with the NFe ones; the enum value
                // alone decides the lot type, with no check of the document family.
                case EventEnum.MDFeCancel:
                    return ProcessorEnum.MDFeCancelEventLot;
                case EventEnum.MDFeClosing:
                    return ProcessorEnum.MDFeCloseEventLot;
                case EventEnum.MDFeConductorInclusion:
                    return ProcessorEnum.MDFeConductorInclusionEventLot;
                case EventEnum.MDFeTransportPayment:
                    return ProcessorEnum.MDFeTransportPaymentEventLot;
                case EventEnum.MDFeDFeInclusion:
                    return ProcessorEnum.MDFeDFeInclusionEventLot;
                case EventEnum.MDFeOperationConfirm:
                    return ProcessorEnum.MDFeOperationConfirmEventLot;
                case EventEnum.MDFePaymentAlteration:
                    return ProcessorEnum.MDFePaymentAlterationEventLot;
                case EventEnum.CTeServiceDeliveryInDisagreement:
                    return ProcessorEnum.CTeServiceDeliveryInDisagreementEventLot;
                case EventEnum.CTeCancelServiceDeliveryInDisagreement:
                    return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEventLot;
                case EventEnum.CTeInsuccess:
                    return ProcessorEnum.CTeInsuccessEventLot;
                case EventEnum.CTeCancelInsuccess:
                    return ProcessorEnum.CTeCancelInsuccessEventLot;
                case EventEnum.CTePaymentLink:
                    return ProcessorEnum.CTePaymentLinkEventLot;
                case EventEnum.CTeCancelPaymentLink:
                    return ProcessorEnum.CTeCancelPaymentLinkEventLot;

                case EventEnum.NFeCheckout:
                    return ProcessorEnum.NFeCheckoutLot;
                case EventEnum.NFeCancCheckout:
                    return ProcessorEnum.NFeCancCheckoutLot;
                case EventEnum.NFeInterestedPlayer:
                    return ProcessorEnum.NFeInterestedPlayerEventLot;
                case EventEnum.NFeDeliveryReceipt:
                    return ProcessorEnum.NFeDeliveryReceiptEventLot;
                case EventEnum.NFeCancDeliveryReceipt:
                    return ProcessorEnum.NFeCancelOfDeliveryReceiptEventLot;
                case EventEnum.NFeFinancialConciliation:
                    return ProcessorEnum.NFeFinancialConciliationEventLot;
                case EventEnum.NFeCancelFinancialConciliation:
                    return ProcessorEnum.NFeCancelFinancialConciliationEventLot;
                case EventEnum.NFeInsuccess:
                    return ProcessorEnum.NFeInsuccessEventLot;
                case EventEnum.NFeCancelInsuccess:
                    return ProcessorEnum.NFeCancelInsuccessEventLot;
                case EventEnum.NFeGenericCancellationEvent:
                    return ProcessorEnum.NFeGenericCancellationEventLot;
                case EventEnum.NFeEffectivePayment:
                    return ProcessorEnum.NFeEffectivePaymentEventLot;
                case EventEnum.NFeImportALCZFM:
                    return ProcessorEnum.NFeImportALCZFMEventLot;
                case EventEnum.NFeLossOrTheftEventBySupplier:
                    return ProcessorEnum.NFeLossOrTheftBySupplierEventLot;
                case EventEnum.NFeNoSupplyWithAdvancePayment:
                    return ProcessorEnum.NFeNoSupplyWithAdvancePaymentEventLot;
                case EventEnum.NFePresumedCreditAppropriation:
                    return ProcessorEnum.NFePresumedCreditAppropriationEventLot;
                case EventEnum.NFeLossOrTheftEventByAcquirer:
                    return ProcessorEnum.NFeLossOrTheftByAcquirerEventLot;
                case EventEnum.NFeDebitAcceptanceByCreditNote:
                    return ProcessorEnum.NFeDebitAcceptanceByCreditNoteEventLot;
                case EventEnum.NFeItemImmobilization:
                    return ProcessorEnum.NFeItemImmobilizationEventLot;
                case EventEnum.NFeFuelCreditAppropriation:
                    return ProcessorEnum.NFeFuelCreditAppropriationEventLot;
                case EventEnum.NFeDependentActivityCreditAppropriation:
                    return ProcessorEnum.NFeDependentActivityCreditAppropriationEventLot;
                case EventEnum.NFeIBSTransfer:
                    return ProcessorEnum.NFeIBSTransferEventLot;
                case EventEnum.NFeCBSTransfer:
                    return ProcessorEnum.NFeCBSTransferEventLot;
                case EventEnum.NFeUpdateEstimatedDeliveryDate:
                    return ProcessorEnum.NFeUpdateEstimatedDeliveryDateEventLot;
                case EventEnum.NFePaymentLink:
                    return ProcessorEnum.NFePaymentLinkEventLot;
                default:
                    return ProcessorEnum.Empty;
            }
        }
    }
}

/*
 * Builds the XML for fiscal document events and queues it for processing. The generators build an
 * EnvEvento batch holding one EventoNFe whose infEvento carries an event-specific detEvento,
 * serialize it without namespaces, drop empty Id attributes and insert the NFe namespaces. Three
 * of them read item data from the source document's XML and return null when no item qualifies.
 * The CreateEventVO and SerializeEventVO helpers build, serialize and optionally sign a single
 * event. The CreateEventProcess overloads store an event XML as a new unprocessed process and add
 * a log status to the document once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.License.VO;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Events
{
    public static partial class EventsHelper
    {
        /// <summary>
        /// Fills the two ref parameters only for event codes 110110 and 110111; for any other code
        /// both keep the values the caller passed in. With CabEvents "V" and code 110110, xsdName
        /// becomes "CCe_vV.xsd" and urlSchema becomes the connector folder plus "\schemas\cce\V".
        /// </summary>
        private static void GetSchemaFilePath(string tpEvento, NfeConnectionVO connection, ref string urlSchema,ref string xsdName)
        {
            //Parametros que devem ser setados
            switch (tpEvento)
            {
                // The schema folder and file name both embed connection.CabEvents, so a schema
                // must exist under a folder named after that value.
                case "110110":
                    urlSchema = RegConfig.Instance.ConnectorFolder + @"\schemas\cce\" + connection.CabEvents;
                    xsdName = "CCe_v" + connection.CabEvents + ".xsd";
                    break;
                case "110111":
                    urlSchema = RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoCancelamento\" + connection.CabEvents;
                    xsdName = "eventoCancNFe_v" + connection.CabEvents + ".xsd";
                    break;
            }
        }

        /// <summary>
        /// Builds one NFe event envelope with its infEvento but no detEvento; a caller that needs
        /// event detail must attach it separately. nSeq goes into both the id and nSeqEvento, and
        /// CabEvents becomes both versao and verEvento.
        /// </summary>
        private static EventoNFe CreateEventVO(string cnpjDest, string documentKey, NfeConnectionVO nfeConnection, string eventCode, short nSeq, string dateEvent, bool fromWeb = false)
        {
            // The key is normalized first because both the id and chNFe below use it.
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            EventoNFe operationKnowledgeEvent = new EventoNFe();
            operationKnowledgeEvent.versao = nfeConnection.CabEvents;

            var infEvento = new NFeInfEvento();
            // The id is "ID", then the event code, the key and nSeq padded to two digits. For code
            // 110110 and nSeq 3 it ends in "...03".
            infEvento.id = string.Format("ID{0}{1}{2:00}", eventCode, documentKey, nSeq);
            // A web-originated event always gets cOrgao "91"; otherwise the value depends on the
            // connection's NFeEvents setting.
            if (fromWeb)
            {
                infEvento.cOrgao = "91";
            }
            else
            {
                // If the Contains extension finds either marker in NFeEvents, cOrgao is "91";
                // otherwise it is the connection's uf value as text.
                infEvento.cOrgao = (nfeConnection.NFeEvents.Contains(new[] { "scan", "sefazvirtual.fazenda" }) ? "91" : nfeConnection.uf.ToString());
            }


            // ambientType is written as its string form, so the enum or number's ToString output
            // must match what the schema expects.
            infEvento.tpAmb = nfeConnection.ambientType.ToString();
            // Pads the CNPJ to 14 digits with leading zeros, so "123" becomes "00000000000123". A
            // null, empty or whitespace value is passed through unchanged rather than padded.
            infEvento.cnpj = string.IsNullOrWhiteSpace(cnpjDest) ? cnpjDest : cnpjDest.PadLeft(14, '0');
            infEvento.chNFe = documentKey;
            // A caller-supplied date string is used verbatim and is not reformatted or validated.
            if (!string.IsNullOrEmpty(dateEvent))
            {
                infEvento.dhEvento = dateEvent;
            }
            else
            {
                // DateTime.Now has Local kind, so the "K" specifier appends the machine's UTC
                // offset, such as "-03:00".
                infEvento.dhEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
            }
            infEvento.tpEvento = eventCode;
            infEvento.nSeqEvento = nSeq.ToString();
            infEvento.verEvento = nfeConnection.CabEvents;
            operationKnowledgeEvent.infEvento = infEvento;

            return operationKnowledgeEvent;
        }

        /// <summary>
        /// Turns an NFe event into the XML the signer expects. The serializer's root name is
        /// renamed to "evento", anything before that element is cut off, the NFe namespaces are
        /// inserted, and the result is signed with the job's certificate only when signXml is true.
        /// </summary>
        private static String SerializeEventVO(TorrelioEntryJobVO job, EventoNFe operationKnowledgeEvent, bool signXml)
        {
            var eventXml = CoreUtil.SerializeWithoutNamespace(operationKnowledgeEvent);
            // Only the open tag followed by a space and the exact closing tag are renamed, so the
            // serializer must write attributes on the root element.
            eventXml = eventXml.Replace("<EventoNFe ", "<evento ")
                                .Replace("</EventoNFe>", "</evento>");
            // Drops the XML declaration and anything else before "<evento". If the tag is missing,
            // IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            eventXml = eventXml.Substring(eventXml.IndexOf("<evento"));
            // Namespaces are added after the root rename, so they land on the "evento" element.
            eventXml = DataServiceHelper.InsertXmlnsNFeTags(eventXml);

            if (signXml)
            {
                try
                {
                    // Signing uses the certificate named in job.CertName and the NFe event signing
                    // mode.
                    eventXml = HelperXml.SignXML(eventXml, job.CertName, false, HelperXml.SignXmlEventNFe);
                }
                catch
                {
                    // Any signing failure is rethrown as OperationCanceledException carrying a
                    // timeout message, so callers see one exception type and the original
                    // exception is not kept.
                    throw new OperationCanceledException("A assinatura do documento ultrapassou o tempo limite.");
                }
            }

            return eventXml;
        }

        /// <summary>
        /// Same sequence as the NFe overload, but it renames the EventoMDFe root, inserts the MDFe
        /// namespaces and signs in the MDFe event mode.
        /// </summary>
        private static String SerializeEventVO(TorrelioEntryJobVO job, EventoMDFe operationKnowledgeEvent, bool signXml)
        {
            var eventXml = CoreUtil.SerializeWithoutNamespace(operationKnowledgeEvent);
            eventXml = eventXml.Replace("<EventoMDFe ", "<evento ")
                                .Replace("</EventoMDFe>", "</evento>");
            // As in the NFe overload, a missing "<evento" tag makes Substring throw.
            eventXml = eventXml.Substring(eventXml.IndexOf("<evento"));
            eventXml = DataServiceHelper.InsertXmlnsMDFeTags(eventXml);

            if (signXml)
            {
                try
                {
                    eventXml = HelperXml.SignXML(eventXml, job.CertName, false, HelperXml.SignXmlEventMDFe);
                }
                catch
                {
                    throw new OperationCanceledException("A assinatura do documento ultrapassou o tempo limite.");
                }
            }

            return eventXml;
        }

        /// <summary>
        /// Records an NFe event as a new process in NotProcessed state, then adds the matching
        /// status to the log document unless that status is already there. The process keeps the
        /// connection, job and log document ids, so later processing can link it back.
        /// </summary>
        private static NewProcessVO CreateEventProcess(long logDocId, TorrelioEntryJobVO job, NfeConnectionVO nfeConnection, EventoNFe operationKnowledgeEvent, String eventXml, ProcessorEnum processorType)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.ConnectionID = nfeConnection.id;
            // The file name is built from the event id; for id "ID110110" + key + "03" it becomes
            // "eForms-automatic-ID110110<key>03-ped-evt.xml".
            newProcess.InputFileName = "eForms-automatic-" + (operationKnowledgeEvent.infEvento as NFeInfEvento).id + "-ped-evt.xml";
            newProcess.JobID = job.id;
            newProcess.LogDocId = logDocId;
            newProcess.ProcessorType = processorType;
            newProcess.Status = NewProcessStatus.NotProcessed;

            // The Registry and RegistryEvent processor types read the XML from OriginalDocument;
            // every other type gets it in Document, so the other property stays unset.
            switch (newProcess.ProcessorType)
            {
                case ProcessorEnum.Registry:
                case ProcessorEnum.RegistryEvent:
                    newProcess.OriginalDocument = eventXml;
                    break;
                default:
                    newProcess.Document = eventXml;
                    break;
            }

            // The process is stored before the status is written because InsertLogStatus reads
            // newProcess.ProcessID after this call.
            _processService.AddProcess(newProcess);

            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            /* No Ambiente Local não se tem processamento centralizado, desta forma se insere o status ProcessedEvent para aparecer dentro do sistema Monitor,
             * pois sua leitura necessita do status para mostrar eventos feitos na aplicação Delphi.*/
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // HasStatus keeps the status from being added twice when several events are
                // created for the same log document.
                if (!logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.EventInProcess))
                    MessagesManager.InsertLogStatus(newProcess.ProcessID, logDocId, LogDocumentStatusEnum.EventInProcess);
            }
            else
            {
                // Outside the central ambient the NFe event goes straight to ProcessedEvent
                // instead of EventInProcess.
                if (!logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.ProcessedEvent))
                    MessagesManager.InsertLogStatus(newProcess.ProcessID, logDocId, LogDocumentStatusEnum.ProcessedEvent);
            }

            return newProcess;
        }

        /// <summary>
        /// CTe version of the process creation. It fills the fields the same way, but it always
        /// writes ProcessedEvent and does not check the central ambient setting.
        /// </summary>
        private static NewProcessVO CreateEventProcess(long logDocId, TorrelioEntryJobVO job, CteConnectionVO cteConnection, CTeEventVO evento, String eventXml, ProcessorEnum processorType)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.ConnectionID = cteConnection.id;
            // The CTe event's infEvento is used directly, without the cast that the NFe and MDFe
            // overloads need.
            newProcess.InputFileName = "eForms-automatic-" + evento.infEvento.id + "-ped-evt.xml";
            newProcess.JobID = job.id;
            newProcess.LogDocId = logDocId;
            newProcess.ProcessorType = processorType;
            newProcess.Status = NewProcessStatus.NotProcessed;

            switch (newProcess.ProcessorType)
            {
                case ProcessorEnum.Registry:
                case ProcessorEnum.RegistryEvent:
                    newProcess.OriginalDocument = eventXml;
                    break;
                default:
                    newProcess.Document = eventXml;
                    break;
            }

            _processService.AddProcess(newProcess);

            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // The status is added only if the log document does not already have ProcessedEvent.
            if (!logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.ProcessedEvent))
                MessagesManager.InsertLogStatus(newProcess.ProcessID, logDocId, LogDocumentStatusEnum.ProcessedEvent);
            return newProcess;
        }

        /// <summary>
        /// MDFe version of the process creation; the MdfeConnectionVO parameter is named
        /// cteConnection. Like the CTe overload, it always writes ProcessedEvent.
        /// </summary>
        private static NewProcessVO CreateEventProcess(long logDocId, TorrelioEntryJobVO job, MdfeConnectionVO cteConnection, EventoMDFe evento, String eventXml, ProcessorEnum processorType)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.ConnectionID = cteConnection.id;
            // infEvento is cast with "as", so a non-MDFeInfEvento value yields null and reading
            // .id throws NullReferenceException.
            newProcess.InputFileName = "eForms-automatic-" + (evento.infEvento as MDFeInfEvento).id + "-ped-evt.xml";
            newProcess.JobID = job.id;
            newProcess.LogDocId = logDocId;
            newProcess.ProcessorType = processorType;
            newProcess.Status = NewProcessStatus.NotProcessed;

            switch (newProcess.ProcessorType)
            {
                case ProcessorEnum.Registry:
                case ProcessorEnum.RegistryEvent:
                    newProcess.OriginalDocument = eventXml;
                    break;
                default:
                    newProcess.Document = eventXml;
                    break;
            }

            _processService.AddProcess(newProcess);

            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            if (!logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.ProcessedEvent))
                MessagesManager.InsertLogStatus(newProcess.ProcessID, logDocId, LogDocumentStatusEnum.ProcessedEvent);
            return newProcess;
        }

        /// <summary>
        /// Builds and returns unsigned batch XML for event 112110. It stores no process and does
        /// not sign, so the caller decides what happens next. The connection comes from the job's
        /// output connection and is used as an NfeConnectionVO.
        /// </summary>
        public static String GenerateNFeEffectivePaymentEvent(TorrelioJobVO job, string documentKey)
        {
            String eventCode = "112110";
            String xml = string.Empty;
            DateTime dateHourEvent = DateTime.Now;
            // "as" yields null if the output connection is not an NfeConnectionVO, and the first
            // use of connection.CabEvents then throws.
            NfeConnectionVO connection = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            // The batch id is fixed at "1" and the batch holds exactly one event.
            EnvEvento eventToSend = new EnvEvento();
            eventToSend.versao = connection.CabEvents;
            eventToSend.idLote = "1";

            EventoNFe evento = new EventoNFe();
            evento.versao = connection.CabEvents;

            NFeInfEvento infEvento = new NFeInfEvento();
            // The sequence suffix in the id is the fixed text "01", matching nSeqEvento "1" below.
            infEvento.id = String.Format("ID{0}{1}01", eventCode, documentKey);
            // cOrgao is fixed at "92" for this event, unlike CreateEventVO, which picks "91" or
            // the state code.
            infEvento.cOrgao = "92";
            infEvento.tpAmb = connection.ambientType.ToString();
            // The CNPJ is taken from the key itself: 14 characters starting at index 6. A key
            // shorter than 20 characters makes Substring throw.
            infEvento.cnpj = documentKey.Substring(6, 14);
            infEvento.chNFe = documentKey;
            infEvento.dhEvento = dateHourEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            infEvento.tpEvento = eventCode;
            infEvento.nSeqEvento = "1";
            infEvento.verEvento = connection.CabEvents;
            evento.infEvento = infEvento;

            DetEventoNFeEffectivePayment detEvento = new DetEventoNFeEffectivePayment();
            detEvento.versao = connection.CabEvents;
            detEvento.descEvento = "Informação de efetivo pagamento integral para liberar crédito presumido do adquirente";
            // cOrgaoAutor is the first two characters of the key. Calling RemoveDocumentKeyPrefix
            // again works on the already normalized key.
            detEvento.cOrgaoAutor = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            detEvento.tpAutor = "1";
            detEvento.verAplic = "JalvaTec";
            // indQuitacao is always "1"; tpAutor "1" and verAplic are fixed as well.
            detEvento.indQuitacao = "1";
            ((NFeInfEvento)evento.infEvento).detEvento = detEvento;

            // listEvento starts null on a new EnvEvento, so it is created before the event is
            // added.
            if (eventToSend.listEvento == null)
                eventToSend.listEvento = new ArrayList();
            eventToSend.listEvento.Add(evento);

            // The serializer writes empty Id attributes for unset ids; removing the exact text `
            // Id=""` drops them before the namespaces are inserted.
            xml = CoreUtil.SerializeWithoutNamespace(eventToSend).Replace(" Id=\"\"", "");
            xml = DataServiceHelper.InsertXmlnsNFeTags(xml);

            return xml;
        }

        /// <summary>
        /// Builds event 112120 from the source document XML. It adds one consumption group for each
        /// det item that carries an IBSCBS/gIBSCBS group, and it returns null when no item does.
        /// The header fields are filled exactly as in the effective payment event.
        /// </summary>
        public static String GenerateNFeImportALCZFMEvent(TorrelioJobVO job, string documentKey, String xmlDocumento)
        {
            String eventCode = "112120";
            String xml = string.Empty;
            DateTime dateHourEvent = DateTime.Now;
            NfeConnectionVO connection = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            // XDocument.Parse throws on malformed XML, before any event object is built.
            XDocument document = XDocument.Parse(xmlDocumento);
            EnvEvento eventToSend = new EnvEvento();
            eventToSend.versao = connection.CabEvents;
            eventToSend.idLote = "1";

            EventoNFe evento = new EventoNFe();
            evento.versao = connection.CabEvents;

            NFeInfEvento infEvento = new NFeInfEvento();
            infEvento.id = String.Format("ID{0}{1}01", eventCode, documentKey);
            infEvento.cOrgao = "92"; 
            infEvento.tpAmb = connection.ambientType.ToString();
            infEvento.cnpj = documentKey.Substring(6, 14);
            infEvento.chNFe = documentKey;
            infEvento.dhEvento = dateHourEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            infEvento.tpEvento = eventCode;
            infEvento.nSeqEvento = "1";
            infEvento.verEvento = connection.CabEvents;
            evento.infEvento = infEvento;

            DetEventoNFeImportALCZFM detEvento = new DetEventoNFeImportALCZFM();
            detEvento.versao = connection.CabEvents;
            detEvento.descEvento = "Importação em ALC/ZFM não convertida em isenção";
            detEvento.cOrgaoAutor = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            detEvento.tpAutor = "1";
            detEvento.verAplic = "JalvaTec";
            detEvento.gConsumo = new System.Collections.ArrayList();
            // Walks every det element under infNFe in document order, so the groups follow the
            // order of the items.
            IEnumerable<XElement> dets = document.FindElement("infNFe").FindChildren("det");
            foreach (XElement det in dets)
            {
                // The null-conditional applies only after IBSCBS, so a det without IBSCBS or
                // gIBSCBS yields null here and is skipped.
                XElement gIBSCBS = det.FindChild("imposto").FindChild("IBSCBS")?.FindChild("gIBSCBS");

                if (gIBSCBS != null)
                {
                    // Values are copied as raw strings through ValueOrDefault, with no numeric
                    // parsing or formatting.
                    string nItem = det.FindAttribute("nItem").ValueOrDefault();
                    string qCom = det.FindChild("prod").FindChild("qCom").ValueOrDefault();
                    string uCom = det.FindChild("prod").FindChild("uCom").ValueOrDefault();
                    string vIBS = gIBSCBS.FindChild("vIBS").ValueOrDefault();
                    // vCBS is read from the gCBS child of gIBSCBS, while vIBS sits directly under
                    // gIBSCBS.
                    string vCBS = gIBSCBS.FindChild("gCBS").FindChild("vCBS").ValueOrDefault();

                    // Stock control reuses the item's commercial quantity and unit (qCom, uCom).
                    DetEventoNFeImportALCZFMgConsumogControleEstoque gControleEstoque = new DetEventoNFeImportALCZFMgConsumogControleEstoque()
                    {
                        qtde = qCom,
                        unidade = uCom
                    };

                    detEvento.gConsumo.Add(new DetEventoNFeImportALCZFMgConsumo()
                    {
                        nItem = nItem,
                        vIBS = vIBS,
                        vCBS = vCBS,
                        gControleEstoque = gControleEstoque
                    });
                }
            }

            // Returns null instead of XML when no item qualified, so callers must check for null
            // before sending or storing the result.
            if (detEvento.gConsumo.Count == 0) return null;

            ((NFeInfEvento)evento.infEvento).detEvento = detEvento;

            if (eventToSend.listEvento == null)
                eventToSend.listEvento = new ArrayList();
            eventToSend.listEvento.Add(evento);

            xml = CoreUtil.SerializeWithoutNamespace(eventToSend).Replace(" Id=\"\"", "");
            xml = DataServiceHelper.InsertXmlnsNFeTags(xml);

            return xml;
        }

        /// <summary>
        /// Builds event 112140 the same way as the ALC/ZFM event. The only differences are the
        /// event code, the description and the item group type, whose stock control fields are
        /// named qNaoFornecida and uNaoFornecida. It also returns null when no det has a gIBSCBS
        /// group.
        /// </summary>
        public static String GenerateNFeNoSupplyWithAdvancePaymentEvent(TorrelioJobVO job, string documentKey, String xmlDocumento)
        {
            String eventCode = "112140";
            String xml = string.Empty;
            DateTime dateHourEvent = DateTime.Now;
            NfeConnectionVO connection = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            XDocument document = XDocument.Parse(xmlDocumento);
            EnvEvento eventToSend = new EnvEvento();
            eventToSend.versao = connection.CabEvents;
            eventToSend.idLote = "1";

            EventoNFe evento = new EventoNFe();
            evento.versao = connection.CabEvents;

            NFeInfEvento infEvento = new NFeInfEvento();
            infEvento.id = String.Format("ID{0}{1}01", eventCode, documentKey);
            infEvento.cOrgao = "92";
            infEvento.tpAmb = connection.ambientType.ToString();
            infEvento.cnpj = documentKey.Substring(6, 14);
            infEvento.chNFe = documentKey;
            infEvento.dhEvento = dateHourEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            infEvento.tpEvento = eventCode;
            infEvento.nSeqEvento = "1";
            infEvento.verEvento = connection.CabEvents;
            evento.infEvento = infEvento;

            DetEventoNFeNoSupplyWithAdvancePayment detEvento = new DetEventoNFeNoSupplyWithAdvancePayment();
            detEvento.versao = connection.CabEvents;
            detEvento.descEvento = "Fornecimento não realizado com pagamento antecipado";
            detEvento.cOrgaoAutor = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            detEvento.tpAutor = "1";
            detEvento.verAplic = "JalvaTec";
            detEvento.gItemNaoFornecido = new System.Collections.ArrayList();
            IEnumerable<XElement> dets = document.FindElement("infNFe").FindChildren("det");
            foreach (XElement det in dets)
            {
                // Items without an IBSCBS/gIBSCBS group are left out of gItemNaoFornecido.
                XElement gIBSCBS = det.FindChild("imposto").FindChild("IBSCBS")?.FindChild("gIBSCBS");

                if (gIBSCBS != null)
                {
                    string nItem = det.FindAttribute("nItem").ValueOrDefault();
                    string qCom = det.FindChild("prod").FindChild("qCom").ValueOrDefault();
                    string uCom = det.FindChild("prod").FindChild("uCom").ValueOrDefault();
                    string vIBS = gIBSCBS.FindChild("vIBS").ValueOrDefault();
                    string vCBS = gIBSCBS.FindChild("gCBS").FindChild("vCBS").ValueOrDefault();

                    // The quantity and unit reported as not supplied are the item's full qCom and
                    // uCom, not a partial amount.
                    DetEventoNFeNoSupplyWithAdvancePaymentgControleEstoque gControleEstoque = new DetEventoNFeNoSupplyWithAdvancePaymentgControleEstoque()
                    {
                        qNaoFornecida = qCom,
                        uNaoFornecida = uCom
                    };

                    detEvento.gItemNaoFornecido.Add(new DetEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido()
                    {
                        nItem = nItem,
                        vIBS = vIBS,
                        vCBS = vCBS,
                        gControleEstoque = gControleEstoque
                    });
                }
            }

            // Returns null when no item qualified, so callers must check for null before using the
            // result.
            if (detEvento.gItemNaoFornecido.Count == 0) return null;

            ((NFeInfEvento)evento.infEvento).detEvento = detEvento;

            if (eventToSend.listEvento == null)
                eventToSend.listEvento = new ArrayList();
            eventToSend.listEvento.Add(evento);

            xml = CoreUtil.SerializeWithoutNamespace(eventToSend).Replace(" Id=\"\"", "");
            xml = DataServiceHelper.InsertXmlnsNFeTags(xml);

            return xml;
        }

        /// <summary>
        /// Builds the unsigned batch XML for cancellation event 110001. tpEventToCancel,
        /// nSeqEventToCancel and protocolEventToCancel are copied as given into the event fields.
        /// The CNPJ and the author code are still taken from the key.
        /// </summary>
        public static String GenerateNFeGenericCancellationEvent(TorrelioJobVO job, string documentKey, String tpEventToCancel, String nSeqEventToCancel, String protocolEventToCancel)
        {
            String eventCode = "110001";
            String xml = string.Empty;
            DateTime dateHourEvent = DateTime.Now;
            NfeConnectionVO connection = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            EnvEvento eventToSend = new EnvEvento();
            eventToSend.versao = connection.CabEvents;
            eventToSend.idLote = "1";

            EventoNFe evento = new EventoNFe();
            evento.versao = connection.CabEvents;

            NFeInfEvento infEvento = new NFeInfEvento();
            infEvento.id = String.Format("ID{0}{1}01", eventCode, documentKey);
            infEvento.cOrgao = "92";
            infEvento.tpAmb = connection.ambientType.ToString();
            infEvento.cnpj = documentKey.Substring(6, 14);
            infEvento.chNFe = documentKey;
            infEvento.dhEvento = dateHourEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            infEvento.tpEvento = eventCode;
            // nSeqEvento is the caller's string as given; the id below it keeps the fixed "01"
            // suffix.
            infEvento.nSeqEvento = nSeqEventToCancel;
            infEvento.verEvento = connection.CabEvents;
            evento.infEvento = infEvento;

            DetEventoNFeGenericCancellationEvent detEvento = new DetEventoNFeGenericCancellationEvent();
            detEvento.versao = connection.CabEvents;
            detEvento.descEvento = "Cancelamento de Evento";
            detEvento.cOrgaoAutor = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            detEvento.verAplic = "JalvaTec";
            // tpEventoAut and nProtEvento identify the event being cancelled; both are copied
            // without validation.
            detEvento.tpEventoAut = tpEventToCancel;
            detEvento.nProtEvento = protocolEventToCancel;
            ((NFeInfEvento)evento.infEvento).detEvento = detEvento;

            if (eventToSend.listEvento == null)
                eventToSend.listEvento = new ArrayList();
            eventToSend.listEvento.Add(evento);

            xml = CoreUtil.SerializeWithoutNamespace(eventToSend).Replace(" Id=\"\"", "");
            xml = DataServiceHelper.InsertXmlnsNFeTags(xml);

            return xml;
        }

        /// <summary>
        /// Same cancellation, but it takes the CNPJ and the author code from the parameters instead
        /// of slicing the key, so any key length works. It returns nothing and queues the XML as a
        /// RegistryEvent process.
        /// </summary>
        public static void GenerateNFeGenericCancellationEvent(TorrelioEntryJobVO job, NfeConnectionVO conn, long logDocId, string documentKey, String tpEventToCancel, String nSeqEventToCancel, String protocolEventToCancel, String ufCode, String cnpjDest)
        {
            String eventCode = "110001";
            String xml = string.Empty;
            DateTime dateHourEvent = DateTime.Now;
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            EnvEvento eventToSend = new EnvEvento();
            eventToSend.versao = conn.CabEvents;
            eventToSend.idLote = "1";

            EventoNFe evento = new EventoNFe();
            evento.versao = conn.CabEvents;

            NFeInfEvento infEvento = new NFeInfEvento();
            infEvento.id = String.Format("ID{0}{1}01", eventCode, documentKey);
            infEvento.cOrgao = "92";
            infEvento.tpAmb = conn.ambientType.ToString();
            // cnpjDest is used as passed, with no zero padding, unlike CreateEventVO.
            infEvento.cnpj = cnpjDest;
            infEvento.chNFe = documentKey;
            infEvento.dhEvento = dateHourEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            infEvento.tpEvento = eventCode;
            infEvento.nSeqEvento = nSeqEventToCancel;
            infEvento.verEvento = conn.CabEvents;
            evento.infEvento = infEvento;

            DetEventoNFeGenericCancellationEvent detEvento = new DetEventoNFeGenericCancellationEvent();
            detEvento.versao = conn.CabEvents;
            detEvento.descEvento = "Cancelamento de Evento";
            // cOrgaoAutor comes from ufCode, not from the first two characters of the key.
            detEvento.cOrgaoAutor = ufCode;
            detEvento.verAplic = "JalvaTec";
            detEvento.tpEventoAut = tpEventToCancel;
            detEvento.nProtEvento = protocolEventToCancel;
            ((NFeInfEvento)evento.infEvento).detEvento = detEvento;

            if (eventToSend.listEvento == null)
                eventToSend.listEvento = new ArrayList();
            eventToSend.listEvento.Add(evento);

            // The XML is never signed here; the full EnvEvento batch, not a single "evento", is
            // what gets queued.
            xml = CoreUtil.SerializeWithoutNamespace(eventToSend).Replace(" Id=\"\"", "");
            xml = DataServiceHelper.InsertXmlnsNFeTags(xml);

            // RegistryEvent makes CreateEventProcess store the XML in OriginalDocument. The
            // returned process is discarded.
            CreateEventProcess(logDocId, job, conn, evento, xml, ProcessorEnum.RegistryEvent);
        }
    }
}

/*
 * Builds event request XML for the electronic fiscal documents handled by the connector: NF-e
 * correction letters (CC-e), CT-e delivery-failure events and their cancellation, and NF-e
 * distribution (distDFeInt) and download requests forwarded to the ERP input. It also validates
 * outgoing NF-e and MDF-e event XML against XSD schemas. The Convert* methods fill serializable
 * event objects from the job's output connection settings, serialize them and then patch
 * namespaces by plain string replacement, so the exact serialized text matters. GenerateFilePedDFe
 * and GenerateFilePedDown parse an incoming document, build one request per chNFe element and
 * write it to a folder or a database table. ValidateSchemaXML queues log messages and DAO calls on
 * the caller's sameTransactionMethods list and runs them through the processor's service before
 * returning.
 */
using log4net;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Framework;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Events
{
    /// <summary>
    /// Métodos que agrupam ações relacionadas a eventos
    /// </summary>
    public static partial class EventsHelper
    {
        /// <summary>
        /// Retorna Cce no padrão do schema evCorrecao_v1.00.xsd
        /// </summary>
        /// <param name="documentKey"></param>
        /// <param name="xCorrecao"></param>
        /// <param name="dateEvent"></param>
        /// <param name="sequence"></param>
        /// <param name="job"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public static string ConvertCCeToEvt(string documentKey, string xCorrecao, DateTime dateEvent, short sequence, TorrelioJobVO job, EventReasonsVO reason, List<B2BEmailFields> b2bEmails)
        {
            // The output connection must be an NfeConnectionVO; with any other type the as-cast
            // yields null and the first member access below throws NullReferenceException.
            NfeConnectionVO nfeConn = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
            // tpAmb here holds the document key with its prefix removed; it feeds the event Id,
            // cOrgao, cnpj and chNFe below.
            string tpAmb = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey);

            // The envelope always carries lot id "1" and exactly one event, added further down.
            EnvEvento envEvent = new EnvEvento();
            envEvent.versao = nfeConn.CabEvents;
            envEvent.idLote = "1";

            var evt = new EventoNFe();
            evt.versao = nfeConn.CabEvents;
            // b2bEmails must not be null; an empty list leaves dadosAdic null, so additional data
            // is only attached when there is at least one address.
            if (b2bEmails.Count > 0)
                evt.dadosAdic = new DadosAdicVO
                {
                    b2bEmailList = b2bEmails
                };

            var key = new NFeInfEvento();
            // The Id is "ID110110" followed by the key and the sequence padded to two digits:
            // sequence 3 gives "03", 12 stays "12", and 100 gives "100" because PadLeft never
            // truncates.
            key.id = String.Format("ID110110{0}{1}", tpAmb, sequence.ToString().PadLeft(2, '0'));
            // When the connection's NFeEvents text contains "scan" (case-sensitive), cOrgao is
            // fixed to "91"; otherwise it is the first two characters of the key.
            key.cOrgao = nfeConn.NFeEvents.Contains("scan") ? "91" : tpAmb.RemoveDocumentKeyPrefix().Substring(0, 2);
            key.tpAmb = nfeConn.ambientType.ToString();
            // cnpj is the 14 characters starting at index 6 of the key; a key shorter than 20
            // characters throws ArgumentOutOfRangeException.
            key.cnpj = tpAmb.Substring(6, 14);
            key.chNFe = tpAmb;
            // The K specifier writes the offset for Local values, "Z" for UTC and nothing for
            // Unspecified, so the caller's DateTime.Kind decides whether a zone appears.
            key.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            key.tpEvento = "110110";
            key.nSeqEvento = sequence.ToString();
            key.verEvento = nfeConn.CabEvents;
            // A null reason leaves campoAdicional null; otherwise only the reason's Message is
            // copied.
            if (reason != null)
            {
                key.campoAdicional = new CampoAdicionalNFe();
                key.campoAdicional.Motivo = reason.Message;
            }

            evt.infEvento = key;

            // The correction detail shares the connection's CabEvents version with the envelope
            // and event, so all three versao values always match.
            DetEventoNFeCCe detEventCCe = new DetEventoNFeCCe();
            detEventCCe.versao = nfeConn.CabEvents;
            detEventCCe.descEvento = "Carta de Correcao";
            detEventCCe.xCorrecao = xCorrecao;

            (evt.infEvento as NFeInfEvento).detEvento = detEventCCe;

            // Creates the list only when absent, then adds the single event built above.
            if (envEvent.listEvento == null)
                envEvent.listEvento = new System.Collections.ArrayList();

            envEvent.listEvento.Add(evt);

            // Serialization without namespaces; the two replacements that follow depend on the
            // serializer's exact output text.
            string xmlReturned = CoreUtil.SerializeWithoutNamespace(envEvent);

            // Drops empty Id attributes from the serialized text; only the exact sequence of a
            // space followed by Id="" matches, so Ids with values are kept.
            xmlReturned = xmlReturned.Replace(" Id=\"\"", "");

            // Insert tags xmlns
            xmlReturned = xmlReturned.Replace("<evento ", "<evento xmlns=\"http://www.portalfiscal.inf.br/nfe\" ");

            // Before returning, only evento tags followed by a space (that is, with attributes)
            // got the NF-e namespace; the envEvento root is not matched by that replacement.
            return xmlReturned;
        }

        /// <summary>
        /// Builds one CT-e delivery-failure event from the job's CteConnectionVO and the caller's
        /// fields and returns its XML without the declaration. codeEvent supplies both tpEvento and
        /// the Id prefix; the connection must be a CteConnectionVO or the as-cast leaves null and
        /// the next line throws.
        /// </summary>
        public static string ConvertInsuccessToEvt(
            TorrelioJobVO job, string documentKey, DateTime dateEvent, int sequenceEvent, string justification,
            string nTentativa, string tpMotivo, string dhTentativaEntrega, List<infEntregaIECTe> nfKeys, 
            int codeEvent, string nProt, string latitude, string longitude, string hashTentativaEntrega, string dhHashTentativaEntrega)
        {
            string xmlReturned = string.Empty;
            CteConnectionVO cteConnectionVO = job.TORRELIOLinkComponent.OutputConnection as CteConnectionVO;
            string tpAmb = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey);

            CTeEventVO ctEvent = new CTeEventVO();
            ctEvent.versao = cteConnectionVO.CabEvents;

            var evt = new CTeInfEventoVO();
            // Id is "ID" + codeEvent + key + sequence padded to three digits; sequence 1 gives
            // "001", 25 gives "025". cOrgao is the first two key characters and cnpj the 14
            // characters from index 6, as in the NF-e builder.
            evt.id = String.Format("ID{0}{1}{2}", codeEvent, tpAmb, sequenceEvent.ToString().PadLeft(3, '0'));
            evt.cOrgao = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey).Substring(0, 2);
            evt.tpAmb = cteConnectionVO.ambientType.ToString();
            evt.cnpj = tpAmb.Substring(6, 14);
            evt.chCTe = tpAmb;
            evt.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            evt.tpEvento = codeEvent.ToString();
            evt.nSeqEvento = sequenceEvent.ToString();

            DetEventoCTeEvIECTeVO detEventIECTe = new DetEventoCTeEvIECTeVO();
            detEventIECTe.versao = cteConnectionVO.CabEvents;
            detEventIECTe.evIECTe = new CTeEvIECTeVO();

            detEventIECTe.evIECTe.descEvento = "Insucesso na Entrega do CT-e";
            detEventIECTe.evIECTe.nProt = nProt;
            detEventIECTe.evIECTe.dhTentativaEntrega = dhTentativaEntrega;
            // nTentativa and the optional fields below are assigned only when non-empty, so null
            // and "" both leave them unset; nProt, dhTentativaEntrega and tpMotivo are always
            // copied, even when empty.
            if (!string.IsNullOrEmpty(nTentativa))
                detEventIECTe.evIECTe.nTentativa = nTentativa;
            detEventIECTe.evIECTe.tpMotivo = tpMotivo;
           
            if (!string.IsNullOrEmpty(justification))
                detEventIECTe.evIECTe.xJustMotivo = justification;

            if (!string.IsNullOrEmpty(latitude))
                detEventIECTe.evIECTe.latitude = latitude;
            if (!string.IsNullOrEmpty(longitude))
                detEventIECTe.evIECTe.longitude = longitude;
            if (!string.IsNullOrEmpty(hashTentativaEntrega))
                detEventIECTe.evIECTe.hashTentativaEntrega = hashTentativaEntrega;
            if (!string.IsNullOrEmpty(dhHashTentativaEntrega))
                detEventIECTe.evIECTe.dhHashTentativaEntrega = dhHashTentativaEntrega;

            // infEntrega is always created, so an empty nfKeys yields an empty list (nfKeys itself
            // must not be null); each entry is copied into a new object carrying only chCTe, and
            // other members of the input items are not carried over.
            detEventIECTe.evIECTe.infEntrega = new System.Collections.ArrayList();
            foreach(var nfKey in nfKeys)
            {
                infEntregaIECTe nfKeyObj = new infEntregaIECTe();
                nfKeyObj.chCTe = nfKey.chCTe;
                detEventIECTe.evIECTe.infEntrega.Add(nfKeyObj);
            }

            evt.detEvento = detEventIECTe;
            ctEvent.infEvento = evt;

            // Serializes, strips namespaces through uUtil, then re-adds the CT-e namespace
            // according to the connection's RemoveEventNamespaces flag.
            xmlReturned = CoreUtil.Serialize(ctEvent);
            xmlReturned = InsertXmlnsCTeTags(uUtil.RemoveNamespaceFromXml(xmlReturned), cteConnectionVO.RemoveEventNamespaces);
            // The declaration is removed only when it matches exactly, including the utf-8 text
            // and a CRLF line break; any other form stays in the output.
            xmlReturned = xmlReturned.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n", "");

            return xmlReturned;
        }
        /// <summary>
        /// Builds the cancellation of a delivery-failure event with the same header rules as
        /// ConvertInsuccessToEvt (Id, cOrgao, cnpj, date format) and a detail that carries nProt
        /// and nProtIE unchanged.
        /// </summary>
        public static string ConvertInsuccessCancelToEvt(
            TorrelioJobVO job, string documentKey, DateTime dateEvent, int sequenceEvent,            
            string nProt, string nProtIE,             
            int codeEvent)
        {
            string xmlReturned = string.Empty;
            CteConnectionVO cteConnectionVO = job.TORRELIOLinkComponent.OutputConnection as CteConnectionVO;
            string tpAmb = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey);

            CTeEventVO ctEvent = new CTeEventVO();
            ctEvent.versao = cteConnectionVO.CabEvents;

            var evt = new CTeInfEventoVO();
            // Same Id layout: "ID" + codeEvent + key + three-digit sequence.
            evt.id = String.Format("ID{0}{1}{2}", codeEvent, tpAmb, sequenceEvent.ToString().PadLeft(3, '0'));
            evt.cOrgao = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey).Substring(0, 2);
            evt.tpAmb = cteConnectionVO.ambientType.ToString();
            evt.cnpj = tpAmb.Substring(6, 14);
            evt.chCTe = tpAmb;
            evt.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            evt.tpEvento = codeEvent.ToString();
            evt.nSeqEvento = sequenceEvent.ToString();

            DetEventoCTeEvCancIECTeVO detEventIECTeCanc = new DetEventoCTeEvCancIECTeVO();
            detEventIECTeCanc.versao = cteConnectionVO.CabEvents;
            detEventIECTeCanc.evCancIECTe = new CTeEvCancIECTeVO();

            detEventIECTeCanc.evCancIECTe.descEvento = "Cancelamento do Insucesso de Entrega do CT-e";
            detEventIECTeCanc.evCancIECTe.nProt = nProt;
            detEventIECTeCanc.evCancIECTe.nProtIE = nProtIE;

            evt.detEvento = detEventIECTeCanc;
           
            ctEvent.infEvento = evt;

            // Same post-processing pipeline as ConvertInsuccessToEvt, so both outputs follow the
            // same namespace and declaration rules.
            xmlReturned = CoreUtil.Serialize(ctEvent);
            xmlReturned = InsertXmlnsCTeTags(uUtil.RemoveNamespaceFromXml(xmlReturned), cteConnectionVO.RemoveEventNamespaces);
            xmlReturned = xmlReturned.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n", "");

            return xmlReturned;
        }
        /// <summary>
        /// Gera ped-dfe xml para ser encaminhado para o ERP
        /// </summary>
        /// <param name="xml"></param>
        public static void GenerateFilePedDFe(string xml, TorrelioEntryJobVO job)
        {
            ILog dlog = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);
            // Blocks the calling thread for five seconds on every call before parsing, even when
            // the document holds no chNFe.
            System.Threading.Thread.Sleep(5000);
            try
            {
                // A parse error or any later failure, including file or database errors, lands in
                // the catch below and is only logged at debug level; keys handled before the
                // failure stay written and the remaining ones are skipped.
                XDocument xmlDoc = XDocument.Parse(xml);

                // One tpAmb and one CNPJ read from the document are reused for every key in the
                // loop.
                string tpAmb = xmlDoc.FindElement("tpAmb").ValueOrDefault();
                string cnpj = xmlDoc.FindElement("CNPJ").ValueOrDefault();
                // Each chNFe element produces its own request; with none, nothing is written.
                var chaves = xmlDoc.FindElements("chNFe");

                foreach (var chNFe in chaves)
                {
                    var documentKey = chNFe.ValueOrDefault().RemoveDocumentKeyPrefix();

                    dlog.DebugFormat("Gerando novo arquivo ped-dfe para o documento: {0}", documentKey);

                    // cUFAutor is the first two characters of the stripped key.
                    var cUFAutor = documentKey.Substring(0, 2);

                    string xmlpedDFe = EventsHelper.CreateXmlPedDFe(tpAmb, cUFAutor, cnpj, documentKey);

                    // File connections get one file per key in inputFilePath; any other connection
                    // type goes to the database branch.
                    if (job.InputConnectionToERPFiles is FileInputConnectionVO)
                    {
                        var inputPath = job.InputConnectionToERPFiles.inputFilePath;

                        string fileNameDFe = string.Format("{0}-ped-dfe.xml", documentKey);

                        // The path is joined with a backslash, and WriteAllText overwrites an
                        // existing file, so the same key appearing twice leaves only the last
                        // request.
                        File.WriteAllText(string.Format("{0}\\{1}", inputPath, fileNameDFe), xmlpedDFe);
                    }
                    else
                    {
                        // Encoding.Default is used unless the job asks for UTF8 or Unicode.
                        Encoding codification = Encoding.Default;
                        if (job.EncodeType == JobEncodeType.UTF8)
                            codification = Encoding.UTF8;
                        else if (job.EncodeType == JobEncodeType.Unicode)
                            codification = Encoding.Unicode;

                        // A connection that is neither file nor database makes this cast null, and
                        // dataBase.TableName then throws into the catch below.
                        DataBaseInputConnectionVO dataBase = job.InputConnectionToERPFiles as DataBaseInputConnectionVO;
                        DataBaseInputServiceImpl service = new DataBaseInputServiceImpl();
                        service.ConnectionData = dataBase;
                        service.InsertDataRow(dataBase.TableName, xmlpedDFe, 0, job.JobKey, "Entry Documents Service", 1, codification);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full input XML is logged with the exception, not the key being processed.
                dlog.DebugFormat("Erro na geração do novo arquivo ped-dfe para documento: {0}. Detalhes: {1}", xml, ex);
            }
        }

        /// <summary>
        /// Cria xml 100% válido para o evento solicitação de pedido de distribuição de DFe
        /// </summary>
        /// <param name="tpAmb"></param>
        /// <param name="cUFAutor"></param>
        /// <param name="cnpj"></param>
        /// <param name="chNFe"></param>
        /// <returns></returns>
        private static string CreateXmlPedDFe(string tpAmb, string cUFAutor, string cnpj, string chNFe)
        {
            XmlManipulation xml = new XmlManipulation();

            // Values are concatenated into the markup without XML escaping, so they must already
            // be plain text such as digits; the NF-e namespace and versao 1.01 are fixed.
            StringBuilder builder = new StringBuilder("<distDFeInt xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.01\">");
            builder.Append(string.Format("<tpAmb>{0}</tpAmb>", tpAmb));
            builder.Append(string.Format("<cUFAutor>{0}</cUFAutor>", cUFAutor));
            builder.Append(string.Format("<CNPJ>{0}</CNPJ>", cnpj));
            builder.Append("<consChNFe>");
            builder.Append(string.Format("<chNFe>{0}</chNFe>", chNFe));
            builder.Append("</consChNFe>");
            builder.Append("</distDFeInt>");

            return builder.ToString();
        }
        /// <summary>
        /// Gera ped-dfe dowm xml para ser encaminhado para o ERP
        /// </summary>
        /// <param name="xml"></param>
        public static void GenerateFilePedDown(string xml, TorrelioEntryJobVO job)
        {
            ILog dlog = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);
            // Mirrors GenerateFilePedDFe step for step, including the five-second wait, the
            // catch-all logging and the file-or-database choice; only the request body and the
            // file suffix differ.
            System.Threading.Thread.Sleep(5000);
            try
            {
                XDocument xmlDoc = XDocument.Parse(xml);

                string tpAmb = xmlDoc.FindElement("tpAmb").ValueOrDefault();
                string cnpj = xmlDoc.FindElement("CNPJ").ValueOrDefault();
                var chaves = xmlDoc.FindElements("chNFe");

                foreach (var chNFe in chaves)
                {
                    var documentKey = chNFe.ValueOrDefault().RemoveDocumentKeyPrefix();

                    dlog.DebugFormat("Gerando novo arquivo ped-down para o documento: {0}", documentKey);

                    // The download request needs no state code, so only tpAmb, CNPJ and the
                    // stripped key are passed.
                    string xmlpedDFe = EventsHelper.CreateXmlPedDown(tpAmb, cnpj, documentKey);

                    if (job.InputConnectionToERPFiles is FileInputConnectionVO)
                    {
                        var inputPath = job.InputConnectionToERPFiles.inputFilePath;

                        string fileNameDFe = string.Format("{0}-ped-down.xml", documentKey);

                        // Writes "<key>-ped-down.xml", overwriting any earlier file for the same
                        // key.
                        File.WriteAllText(string.Format("{0}\\{1}", inputPath, fileNameDFe), xmlpedDFe);
                    }
                    else
                    {
                        Encoding codification = Encoding.Default;
                        if (job.EncodeType == JobEncodeType.UTF8)
                            codification = Encoding.UTF8;
                        else if (job.EncodeType == JobEncodeType.Unicode)
                            codification = Encoding.Unicode;

                        DataBaseInputConnectionVO dataBase = job.InputConnectionToERPFiles as DataBaseInputConnectionVO;
                        DataBaseInputServiceImpl service = new DataBaseInputServiceImpl();
                        service.ConnectionData = dataBase;
                        service.InsertDataRow(dataBase.TableName, xmlpedDFe, 0, job.JobKey, "Entry Documents Service", 1, codification);
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the ped-dfe variant, the whole input XML is logged with the exception.
                dlog.DebugFormat("Erro na geração do novo arquivo ped-down para documento: {0}. Detalhes: {1}", xml, ex);
            }
        }

        /// <summary>
        /// Insere o namespace do CT-e nas tags de evento
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="removeSpecificEventNamespaces"></param>
        /// <returns></returns>
        public static string InsertXmlnsCTeTags(string xml, bool removeSpecificEventNamespaces = false)
        {
            // Adds the CT-e namespace to envEventoCTe only when the regex finds no cte xmlns after
            // that tag name; since . does not match newlines, the search covers the rest of that
            // line and accepts the namespace anywhere later on it. The replacement needs a space
            // after the tag name.
            if (!Regex.IsMatch(xml, "(<envEventoCTe).*(xmlns=('|\")http://www.portalfiscal.inf.br/cte('|\"))"))
                xml = xml.Replace("<envEventoCTe ", "<envEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

            // Same check and replacement for eventoCTe, with either quote style accepted in the
            // existing namespace.
            if (!Regex.IsMatch(xml, "(<eventoCTe).*(xmlns=(\"|')http://www.portalfiscal.inf.br/cte(\"|'))"))
                xml = xml.Replace("<eventoCTe ", "<eventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

            // When the flag is false, five specific event tags also get the namespace; only tags
            // written exactly without attributes, such as "<evCancCTe>", match, and every
            // occurrence is replaced. The delivery-failure tags are not in this list.
            if (!removeSpecificEventNamespaces)
            {
                xml = xml.Replace("<evCancCTe>", "<evCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                xml = xml.Replace("<evCCeCTe>", "<evCCeCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                xml = xml.Replace("<evRegMultimodal>", "<evRegMultimodal xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                xml = xml.Replace("<evPrestDesacordo>", "<evPrestDesacordo xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                xml = xml.Replace("<evCancPrestDesacordo>", "<evCancPrestDesacordo xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            }

            return xml;
        }

        /// <summary>
        /// Cria xml 100% válido para o evento solicitação de pedido down
        /// </summary>
        /// <param name="tpAmb"></param>
        /// <param name="cnpj"></param>
        /// <param name="chNFe"></param>
        /// <returns></returns>
        private static string CreateXmlPedDown(string tpAmb, string cnpj, string chNFe)
        {
            XmlManipulation xml = new XmlManipulation();

            // Fixed downloadNFe root with versao 1.00 and the constant xServ text; values are
            // inserted without escaping, as in CreateXmlPedDFe.
            StringBuilder builder = new StringBuilder("<downloadNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.00\">");
            builder.Append(string.Format("<tpAmb>{0}</tpAmb>", tpAmb));
            builder.Append("<xServ>DOWNLOAD NFE</xServ>");
            builder.Append(string.Format("<CNPJ>{0}</CNPJ>", cnpj));
            builder.Append(string.Format("<chNFe>{0}</chNFe>", chNFe));
            builder.Append("</downloadNFe>");

            return builder.ToString();
        }
        /// <summary>
        /// Maps the four NFeOperation* event types to their log statuses; any other event returns
        /// LogDocumentStatusEnum.All.
        /// </summary>
        public static LogDocumentStatusEnum ChooseLogDocumentStatusEnumByTpEvento(EventEnum tpEvento)
        {
            switch (tpEvento)
            {
                case EventEnum.NFeOperationConfirm:
                    return LogDocumentStatusEnum.OperationConfirm;
                case EventEnum.NFeOperationKnowledge:
                    return LogDocumentStatusEnum.OperationKnowledge;
                case EventEnum.NFeOperationUnknown:
                    return LogDocumentStatusEnum.OperationUnknown;
                case EventEnum.NFeOperationNotConfirmed:
                    return LogDocumentStatusEnum.OperationNotConfirmed;
                default:
                    return LogDocumentStatusEnum.All;
            }
        }
        /// <summary>
        /// Maps five event types to processing messages; NFeOperationNotConfirmed pairs with
        /// ProcessingEventOpNotCompleted, and every other type gets the generic ProcessingEvent.
        /// </summary>
        public static Messages ChooseProcessingMessageByTpEvento(EventEnum tpEvento)
        {
            switch (tpEvento)
            {
                case EventEnum.NFeOperationConfirm:
                    return Messages.ProcessingEventConfirmOp;
                case EventEnum.NFeOperationKnowledge:
                    return Messages.ProcessingEventOpKnowledge;
                case EventEnum.NFeOperationUnknown:
                    return Messages.ProcessingEventOpUnknown;
                case EventEnum.NFeOperationNotConfirmed:
                    return Messages.ProcessingEventOpNotCompleted;
                case EventEnum.Desconhecimento_Destinatario_MDFe:
                    return Messages.ProcessingEventOpUnknownRecipient;
                default:
                    return Messages.ProcessingEvent;
            }
        }
        /// <summary>
        /// Returns true when the event XML passes its schema and false after recording a rejection
        /// with status 215 and finalizing the document. Every path that returns runs
        /// InvokeDAOMethods on sameTransactionMethods, so calls the caller queued earlier execute
        /// here too; a parse error in xmlReturned propagates to the caller.
        /// </summary>
        public static bool ValidateSchemaXML(string xmlReturned, EventProcessorVO processor, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log)
        {
            XDocument xmlDoc = XDocument.Parse(xmlReturned);

            // tpEvento is only used to pick the NF-e schema.
            string tpEvento = xmlDoc.FindElement("tpEvento").ValueOrDefault();

            string pathSchemaEvent = string.Empty;
            string schemaEvent = string.Empty;
            // This single status code feeds every rejection message, status entry and the
            // UpdateEvent call below.
            int StatusCode = 215;
            // The branch is a plain text search: any occurrence of "chNFe" selects NF-e, anything
            // else is treated as MDF-e, and the direct cast throws InvalidCastException if the
            // output connection does not match.
            if (xmlReturned.Contains("chNFe"))
            {
                NfeConnectionVO connection = (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                // GetSchemaFilePath fills both the schema folder and the file name through the ref
                // arguments.
                GetSchemaFilePath(tpEvento, connection, ref pathSchemaEvent, ref schemaEvent);
            }
            else
            {
                MdfeConnectionVO connection = (MdfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                // The folder is ConnectorFolder\schemas\mdfe\ followed by CabEvents, and the file
                // name embeds the same CabEvents, so both follow the connection's event version.
                pathSchemaEvent = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabEvents;
                schemaEvent = "eventoMDFe_v" + connection.CabEvents + ".xsd";
            }
            // validação do schema respectivo de cada evento
            if (SchemaValidationManager.GetInstance().ValidateSchema(pathSchemaEvent, xmlReturned, schemaEvent))
            {
                // específica para o evento de cancelamento (há 2 schemas diferentes, cancElementar e múltiplo)
                if (xmlReturned.Contains("chMDFe") && xmlReturned.Contains("evCancMDFe"))
                {
                    // Second pass for MDF-e cancellations: only the evCancMDFe element, rendered
                    // with ToString, is validated against its own schema file in the same folder.
                    MdfeConnectionVO connection = (MdfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                    pathSchemaEvent = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabEvents;
                    schemaEvent = "evCancMDFe_v" + connection.CabEvents + ".xsd";
                    string detEvento = xmlDoc.FindElement("evCancMDFe").ToString();
                    if (!SchemaValidationManager.GetInstance().ValidateSchema(pathSchemaEvent, detEvento, schemaEvent))
                    {
                        log.DebugFormat("Documento {0} com schema específico inválido", processor.DocumentKey);
                        // Rejection bookkeeping: a central environment records RejectedEvent;
                        // otherwise a SpecificCStatForIntegration message and status plus Rejected
                        // are queued, all with code 215.
                        MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.NFeIntegration, StatusMessages.Erro, IntegrationMessageFactory.NFe.Schemas_Invalido.GetHashCode(), sameTransactionMethods);

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, StatusCode, sameTransactionMethods);
                            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, StatusCode, sameTransactionMethods, MessageFactoryType.MDFe);
                        }
                        else
                        {
                            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.MDFe, StatusMessages.Erro, StatusCode, sameTransactionMethods);
                            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, StatusCode, sameTransactionMethods, MessageFactoryType.MDFe);
                        }
                        // Order matters: the event is inserted, the integration process created,
                        // then UpdateEvent (EventID, 215, current time) and SetDocumentStatus
                        // Finalized are queued, and the whole queue runs in one call.
                        processor.EventService.InsertEvent(processor);
                        ERPManager.CreateIntegrationProcess(processor as ProcessorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[4] { processor.EventID, StatusCode, DateTime.Now, null }));
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[2] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                        processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                        return false;
                    }
                }

                // Queues one more log message and runs every queued DAO invocation, including
                // those from the caller, before returning true.
                MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.NFeIntegration, StatusMessages.Erro, IntegrationMessageFactory.NFe.Schemas_Invalido.GetHashCode(), sameTransactionMethods);
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                log.DebugFormat("Documento {0} com schema válido", processor.DocumentKey);

                return true;
            }
            else
            {
                log.DebugFormat("Documento {0} com schema inválido", processor.DocumentKey);
                string erros = string.Empty;

                XmlValidation validation = new XmlNFeEventValidation();
                validation.Content = xmlReturned;
                // If the schema folder has subfolders, the one sorting last by string order is
                // used, so "v9" is chosen over "v10"; without subfolders the file is taken
                // directly from pathSchemaEvent.
                string[] versions = Directory.GetDirectories(pathSchemaEvent);
                if (versions.Length > 0)
                    validation.SchemaPath = Path.Combine(versions.OrderByDescending(x => x).First(), schemaEvent);
                else
                    validation.SchemaPath = Path.Combine(pathSchemaEvent, schemaEvent);
                // The error text is the message for code 215 plus the path of the first reported
                // invalid element; if validation or reading its result throws, the exception
                // message becomes the text.
                try
                {
                    validation.Validate();
                    erros = string.Format("{0} (Elemento inválido {1})", MessageFactory.NFe.GetMessage(StatusCode), validation.Result.GetErrors().FirstOrDefault().Element.FullPath);
                }
                catch (Exception ex)
                {
                    erros = ex.Message;
                }

                // Same bookkeeping as the cancellation rejection but with the NFe message factory;
                // the detailed error text is attached only in the central environment.
                MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.NFeIntegration, StatusMessages.Erro, IntegrationMessageFactory.NFe.Schemas_Invalido.GetHashCode(), sameTransactionMethods);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.NFe, StatusMessages.Erro, StatusCode, sameTransactionMethods, erros);
                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, StatusCode, sameTransactionMethods, MessageFactoryType.NFe);
                }
                else
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.NFe, StatusMessages.Erro, StatusCode, sameTransactionMethods);
                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, StatusCode, sameTransactionMethods, MessageFactoryType.NFe);
                }

                // Same order as the cancellation rejection: insert event, create integration
                // process, queue UpdateEvent and Finalized status, then run the queue.
                processor.EventService.InsertEvent(processor);

                ERPManager.CreateIntegrationProcess(processor as ProcessorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[4] { processor.EventID, StatusCode, DateTime.Now, null }));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[2] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                return false;
            }
        }
    }
}

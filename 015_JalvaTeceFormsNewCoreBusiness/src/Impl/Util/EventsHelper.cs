/*
 * Reads, builds and rewrites fiscal event XML for NFe, MDFe and CTe documents. It pulls event IDs,
 * sequence numbers, dates and type codes out of event strings, and maps type codes and process
 * types to EventEnum. It adds xsi:type attributes by plain string replacement and wraps stored
 * event documents in an envEvento batch. For CTe events it validates against XSD files in two
 * stages. On failure it queues log messages and statuses on a caller's transaction manager, runs
 * them, records a rejected event and starts an integration process. All database and service work
 * goes through the pool, facade and helper fields, which must be set before those methods run.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event.NfeEvents;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using System.Globalization;
using System.Text;
using JalvaTec.Services.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Log;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.Business.Util.Metodos;
using JalvaTec.eForms.New.Core.Util;
using Messages = JalvaTec.eFormsMessages.Messages;
using JalvaTec.eForms.Core.Util.Configuration;
using log4net;
using System.Reflection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Classe de metodos auxiliares ao manipular eventos fiscais
    /// </summary>      
    public class EventsHelper : IEventsHelper
    {

        #region Members

        /// <summary>
        /// Supplies the process-data, log-message, log-status and event services used by the batch
        /// and validation methods; a null pool makes those paths throw.
        /// </summary>
        protected IServicesPool _pool = null;
        protected IDatabaseAccessFacade _databaseAccessFacade = null;
        protected IIntegrationHelper _integrationHelper = null;
        protected IXmlHelper _xmlHelper = null;
        /// <summary>
        /// Closes the envEvento element that GetEventBatchHeader leaves open; GetEventBatchXml
        /// appends it after the last event document.
        /// </summary>
        private string NFeEventLotFooter = "</envEvento>";
        #endregion Members

        #region Methods

        /// <summary>
        /// Insert the correct event type tag (xsi:type="") on element infEvento from the event xml
        /// </summary>
        public string InsertInfEventoType(string xml)
        {
            // Any string that contains the text chNFe anywhere gets the NFe type; every other
            // input, CTe included, gets the MDFe type.
            string tpEvento = xml.Contains("chNFe") ? "xsi:type=\"NFeInfEvento\"" : "xsi:type=\"MDFeInfEvento\"";
            // Matches the opening tag up to and including the Id value, which must be "ID" plus
            // exactly 52 digits; an Id of any other length finds no match and the xml comes back
            // unchanged.
            string pattern = @"<infEvento Id=""ID[0-9]{52}""";
            // Groups[0] is the whole match, and its Value is an empty string when nothing matched,
            // which the check below relies on.
            string infEventoOld = System.Text.RegularExpressions.Regex.Match(xml, pattern).Groups[0].Value;
            if (!string.IsNullOrWhiteSpace(infEventoOld))
            {
                string infEventoNew = infEventoOld.Replace("<infEvento", "<infEvento " + tpEvento);
                // Replaces every occurrence of that exact opening text, so a second identical
                // infEvento tag in the same string would get the attribute too.
                xml = xml.Replace(infEventoOld, infEventoNew);
            }
            return xml;
        }

        public string GetEventIdAttribute(EventEnum eventType, string documentKey, short sequentialNumber)
        {
            // For example, with a code of 110110 and sequence 3 this yields "ID110110" + key +
            // "03". PadLeft never truncates, so sequence 100 adds three digits. An enum member
            // without a code attribute contributes an empty segment.
            return "ID" + GetTpEventoCode(eventType) + documentKey.RemoveDocumentKeyPrefix() + sequentialNumber.ToString().PadLeft(2, '0');
        }

        public string GetEventIdAttribute(string xmlRetEvento, string documentKeyTag, int nSeqLenght = 2)
        {
            try
            {
                // Any exception while parsing, finding or converting is swallowed by the catch
                // below, which returns an empty string.
                var xmlRetEventoDocument = XDocument.Parse(xmlRetEvento);
                // The round trip through Int32 drops leading zeros so that padding below is
                // applied uniformly, e.g. "01" becomes "1".
                var nSeqEvento = Convert.ToInt32(xmlRetEventoDocument.FindElement("nSeqEvento").ValueOrDefault()).ToString();
                var tpEvento = xmlRetEventoDocument.FindElement("tpEvento").ValueOrDefault();
                var chNFe = xmlRetEventoDocument.FindElement(documentKeyTag).ValueOrDefault().RemoveDocumentKeyPrefix();

                // Trace: tpEvento 110111, key K, nSeqEvento "01" gives "ID110111K01" with the
                // default length 2, or "ID110111K001" when nSeqLenght is 3.
                return "ID" + tpEvento + chNFe + (string.IsNullOrEmpty(nSeqEvento) && tpEvento.Equals("110111") ? "1" : nSeqEvento).PadLeft(nSeqLenght, '0');
            }
            catch
            {
                return string.Empty;
            }
        }

        public short GetEventSequentialNumber(string xmlEvent)
        {
            try
            {
                var xmlEventDocument = XDocument.Parse(xmlEvent);
                var nSeqEvento = xmlEventDocument.FindElement("nSeqEvento").ValueOrDefault();
                // Values outside the short range or not numeric throw, and the catch turns them
                // into 0, so 0 also means "could not read".
                return Convert.ToInt16(nSeqEvento);
            }
            catch 
            {
                return 0;
            }
        }

        public DateTime GetEventDate(string xmlEvent)
        {
            try
            {
                var xmlEventDocument = XDocument.Parse(xmlEvent);
                // Keeps the first 19 characters, the date and time, and drops anything after them
                // such as an offset. A shorter value throws and falls through to the catch.
                var dateEmi = xmlEventDocument.FindElement("dhEvento").ValueOrDefault().Substring(0, 19);
                // Parsed with the pt-BR culture regardless of the machine culture, unlike
                // GetDHRegEvento.
                DateTime dtEmi = Convert.ToDateTime(dateEmi, CultureInfo.GetCultureInfo("pt-BR"));
                // Dates earlier than the lower bound are clamped to that bound so later storage
                // never receives an earlier value.
                if (dtEmi < Convert.ToDateTime("01-01-1900 00:00:00", CultureInfo.GetCultureInfo("pt-BR")))
                    dtEmi = Convert.ToDateTime("1900-01-01 00:00:00", CultureInfo.GetCultureInfo("pt-BR"));
                return dtEmi;
            }
            catch 
            {
                // Any failure returns the current local time, so callers cannot tell a parsed date
                // from a fallback.
                return DateTime.Now;
            }
        }

        public DateTime GetDHRegEvento(string xmlRetEvent)
        {
            try
            {
                var xmlRetEventDocument = XDocument.Parse(xmlRetEvent);
                var dhRegEvento = xmlRetEventDocument.FindElement("dhRegEvento").ValueOrDefault().Substring(0, 19);
                // Uses the current thread culture, so the same text can parse differently from
                // GetEventDate on a non-pt-BR machine.
                return Convert.ToDateTime(dhRegEvento);
            }
            catch 
            {
                return DateTime.Now;
            }
        }

        public string GetTpEvento(string xmlEvent)
        {
            try
            {
                var xmlEventDocument = XDocument.Parse(xmlEvent);
                // Returns the code as text, e.g. "110111"; an unparsable document yields an empty
                // string through the catch.
                return xmlEventDocument.FindElement("tpEvento").ValueOrDefault();
            }
            catch 
            {
                return string.Empty;
            }
        }

        public string GetTpEventoCode(EventEnum tpEvent)
        {
            var enumType = typeof(EventEnum);
            // A value that is not a named member, such as an integer cast to the enum, gives a
            // null field and therefore an empty code.
            var memInfo = enumType.GetField(tpEvent.ToString());
            if (memInfo != null)
            {
                EventTypeAttribute[] attributes = (EventTypeAttribute[])memInfo.GetCustomAttributes(typeof(EventTypeAttribute),false);
                if (attributes != null && attributes.Length > 0)
                {
                    // Only the first EventTypeAttribute is read if several are present.
                    return attributes[0].Code;
                }   
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the codes listed here are recognised; anything else, including null, maps to
        /// Unknown.
        /// </summary>
        public EventEnum GetEventEnumByTpEvento(string tpEvento)
        {
            // Shared codes such as 110110 and 110111 map to the CTe members, so an NFe or MDFe
            // event with those codes comes back as a CTe type.
            switch (tpEvento)
            {
                case "110110":
                    return EventEnum.CTeCCe;
                case "110111":
                    return EventEnum.CTeCanc;
                case "110113":
                    return EventEnum.CTeEPEC;
                case "110160":
                    return EventEnum.CTeMultimodal;
                case "110170":
                    return EventEnum.CTeGTV;
                case "110180":
                    return EventEnum.CTeDeliveryReceipt;
                case "110181":
                    return EventEnum.CTeCancDeliveryReceipt;
                case "610110":
                    return EventEnum.CTeServiceDeliveryInDisagreement;
                case "610111":
                    return EventEnum.CTeCancelServiceDeliveryInDisagreement;
                case "110190":
                    return EventEnum.CTeInsuccess;
                case "110191":
                    return EventEnum.CTeCancelInsuccess;
                case "110300":
                    return EventEnum.CTePaymentLink;
                case "110301":
                    return EventEnum.CTeCancelPaymentLink;
                default:
                    return EventEnum.Unknown;
            }
        }

        /// <summary>
        /// Process types that are not listed here map to Unknown.
        /// </summary>
        public EventEnum GetEventTypeByProcessType(ProcessorEnum processType)
        {
            switch (processType)
            {
                case ProcessorEnum.NFE_ProcessaEnvioEventoCancelamentoNFe:
                    return EventEnum.NFeCanc;
                case ProcessorEnum.NfeGerarArquivoDE:
                    return EventEnum.NFeCCe;
                case ProcessorEnum.NFE_GerarXMLConfirmacaoOperacao:
                    return EventEnum.NFeOperationConfirm;
                case ProcessorEnum.NFE_GerarXMLDesconhecimentoOperacao:
                    return EventEnum.NFeOperationUnknown;
                case ProcessorEnum.NFE_GerarXMLOperacaoNaoRealizada:
                    return EventEnum.NFeOperationNotConfirmed;
                case ProcessorEnum.NFE_GerarXMLCiencia:
                    return EventEnum.NFeOperationKnowledge;
                case ProcessorEnum.NfeEnviaEPEC:
                    return EventEnum.NFeEPEC;
                // Listed explicitly but gives the same Unknown as the fallback after the switch,
                // as do the two other Unknown cases.
                case ProcessorEnum.NFE_GerarDirecionamentoXMLCienciaOperacao:
                    return EventEnum.Unknown;
                case ProcessorEnum.CTeCCeEvent:
                    return EventEnum.CTeCCe;
                case ProcessorEnum.CTeCancelEvent:
                    return EventEnum.CTeCanc;
                case ProcessorEnum.CTeMultiModalEvent:
                    return EventEnum.CTeMultimodal;
                case ProcessorEnum.CTeEPECEvent:
                    return EventEnum.CTeEPEC;
                case ProcessorEnum.CTeCancDeliveryReceiptEvent:
                    return EventEnum.CTeCancDeliveryReceipt;
                case ProcessorEnum.MDFeEnviaEventoEncerramento:
                    return EventEnum.MDFeClosing;
                case ProcessorEnum.MdfeEventoInclusaoCondutor:
                    return EventEnum.MDFeConductorInclusion;
                case ProcessorEnum.MdfeEventoInclusaoDFe:
                    return EventEnum.MDFeDFeInclusion;
                case ProcessorEnum.CteMDFeGerarEventoCancelamentoSubstituicaoMDFe:
                    return EventEnum.Unknown;
                case ProcessorEnum.EdocGerarEventoOperacaoNaoRealizada:
                    return EventEnum.Unknown;
            }
            return EventEnum.Unknown;
        }

        public string GetEventBatchXml(long lotID, TorrelioJobVO job, List<ProcessVO> process)
        {
            string schemaVersion;
            // The job subtype decides which connection type the output connection is cast to; any
            // job that is neither NFe nor MDFe is treated as CTe, and a mismatched connection
            // throws InvalidCastException.
            if (job is TorrelioNfeJobVO)
            {
                schemaVersion = ((JalvaTec.eForms.New.Core.Business.Model.VO.Connection.NfeConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionEvent;
            }
            else if (job is TorrelioMdfeJobVO)
            {
                schemaVersion = ((JalvaTec.eForms.New.Core.Business.Model.VO.Connection.MdfeConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionEvent;
            }
            else
            {
                schemaVersion = ((JalvaTec.eForms.New.Core.Business.Model.VO.Connection.CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionEvent;
            }
            // The lot ID is zero-padded to 15 characters, e.g. lot 42 becomes "000000000000042".
            var lotXml = GetEventBatchHeader(schemaVersion, lotID.ToString().PadLeft(15, '0'));
            // Documents are appended in list order; an empty list yields only the header and
            // footer.
            process.ForEach(proc => {
                if (proc.ProcessData == null)
                    proc.ProcessData = _databaseAccessFacade.InvokeSingleMethod<ProcessDataVO>(() => _pool.ProcessDataService.GetById(proc.ProcessDataId));
                // DocumentLegacy is appended as raw text, so each stored document must be an event
                // fragment with no XML declaration of its own.
                lotXml += proc.ProcessData.DocumentLegacy;
            });
            lotXml += NFeEventLotFooter;
            return lotXml;
        }

        public string InsertDetEventType(string xml)
        {
            // Parses the whole string to find tpEvento; unlike the getters above there is no
            // catch, so malformed XML throws to the caller.
            var tpEvento = XDocument.Parse(xml).FindElement("tpEvento").ValueOrDefault();
            if (!string.IsNullOrWhiteSpace(tpEvento))
            {
                string detEventoType;
                // The document family is chosen by substring: chNFe first, then chMDFe, and
                // everything else is handled as CTe.
                if (xml.Contains("chNFe"))
                {
                    switch (tpEvento)
                    {
                        case "110110":
                            detEventoType = "xsi:type=\"DetEventoCCe\"";
                            break;
                        case "110111":
                            detEventoType = "xsi:type=\"DetEventoCancelamento\"";
                            break;
                        case "210200":
                            detEventoType = "xsi:type=\"DetEventoOperationConfirm\"";
                            break;
                        case "210210":
                            detEventoType = "xsi:type=\"DetEventoOperationKnowledge\"";
                            break;
                        case "210220":
                            detEventoType = "xsi:type=\"DetEventoOperationUnknown\"";
                            break;
                        case "210240":
                            detEventoType = "xsi:type=\"DetEventoOperationNotConfirmed\"";
                            break;
                        default:
                            detEventoType = string.Empty;
                            break;
                    }
                }
                else if (xml.Contains("chMDFe"))
                {
                    switch (tpEvento)
                    {
                        case "110111":
                            detEventoType = "xsi:type=\"DetEventoCancelamento\"";
                            break;
                        case "110112":
                            detEventoType = "xsi:type=\"DetEventoEncerramento\"";
                            break;
                        default:
                            detEventoType = string.Empty;
                            break;
                    }
                }
                else
                {
                    switch (tpEvento)
                    {
                        case "110110":
                            detEventoType = "xsi:type=\"DetEventoCTeCCe200VO\"";
                            break;
                        case "110111":
                            detEventoType = "xsi:type=\"DetEventoCTeCancelamento200VO\"";
                            break;
                        case "110113":
                            detEventoType = "xsi:type=\"DetEventoCTeEPEC200VO\"";
                            break;
                        case "110160":
                            detEventoType = "xsi:type=\"DetEventoCTeRegMultimodal200VO\"";
                            break;
                        default:
                            detEventoType = string.Empty;
                            break;
                    }
                }

                // Replaces every occurrence of the text, so each detEvento opening tag gets the
                // attribute. When the code is unlisted the type is empty and only an extra space
                // is inserted.
                xml = xml.Replace("<detEvento", "<detEvento " + detEventoType);
            }
            return xml;
        }

        public string GetEventBatchHeader(string schemaVersion, string lotID)
        {
            var cabXmlLote = new StringBuilder();

            cabXmlLote.Append(_xmlHelper.XMLFileDefinition);
            // The root uses the NFe namespace for every job type and is left unclosed; callers
            // must append the events and NFeEventLotFooter.
            cabXmlLote.Append($@"<envEvento xmlns=""http://www.portalfiscal.inf.br/nfe"" versao=""{schemaVersion}"">");
            cabXmlLote.Append($"<idLote>{lotID}</idLote>");

            return cabXmlLote.ToString();
        }

        public bool ValidateSchemaXML(string xml, ProcessVO processor, ITransactionMethodsManager transactionManager, ILog log, CteConnectionVO connection, TorrelioCteJobVO job)
        {
            // Parsing happens outside any try, so malformed XML throws before any log entries are
            // queued.
            XDocument xmlDocument = XDocument.Parse(xml);
            var tpEvento = xmlDocument.FindElement("tpEvento").ValueOrDefault();

            string urlSchema = string.Empty;
            string xsdName = string.Empty;

            // The schema version comes from CabVersionSynchronous, not CabVersionEvent as used for
            // the batch header.
            string schemaVersionConst = connection.CabVersionSynchronous;
            urlSchema = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + schemaVersionConst;
            xsdName = "eventoCTe_v" + schemaVersionConst + ".xsd";

            // First stage validates the whole event against eventoCTe_v{version}.xsd; only if that
            // passes is the inner event payload checked against its own schema.
            if (SchemaValidationManager.GetInstance().ValidateSchema(urlSchema, xmlDocument.ToString(), xsdName, null))
            {
                string xmlEvento = string.Empty;
                // For 110110 and 110111 this switches to the detail schema; for other codes the
                // outer path and name stay, so the payload is checked against the outer XSD.
                GetSchemaFilePath(tpEvento, connection, ref urlSchema, ref xsdName);

                // Every code other than 110110 extracts evCancCTe, so other event types are
                // validated through the cancellation element.
                if (tpEvento == "110110")
                    xmlEvento = xmlDocument.FindElement("evCCeCTe").ToString();
                else
                    xmlEvento = xmlDocument.FindElement("evCancCTe").ToString();

                if (!SchemaValidationManager.GetInstance().ValidateSchema(urlSchema, xmlEvento, xsdName, null))
                {
                    log.DebugFormat("Documento {0} com schema inválido", processor.LogDocument.DocumentKey);

                    transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(processor, processor.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, Messages.ValidacaoSchemaRealizado.GetHashCode()));
                    transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(processor, processor.LogDocument, MessageKindEnum.CTe, StatusMessages.Erro, 215));

                    // In the central environment one schema-error status is queued. Otherwise
                    // two statuses, SchemaFail and Rejected, are queued in that order.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(processor, processor.LogDocument, 215, LogDocumentStatusEnum.SchemaFail));
                    }
                    else
                    {
                        transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(processor, processor.LogDocument, 215, LogDocumentStatusEnum.SchemaFail));
                        transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(processor, processor.LogDocument, 215, LogDocumentStatusEnum.Rejected));
                    }
                    // Queued entries run here, before UpdateEventReject, which runs the same
                    // manager again after creating the rejected event.
                    _databaseAccessFacade.InvokeTransactionMethods(transactionManager);
                    UpdateEventReject(xmlDocument.ToString(), processor, transactionManager);
                    // The integration process gets the same transaction manager after both
                    // invocations.
                    _integrationHelper.CreateIntegrationProcess(job, processor, ProcessorEnum.IntegracaoUniNFe, transactionManager);
                    return false;
                }
                else
                {
                    log.DebugFormat("Documento {0} com schema válido", processor.LogDocument.DocumentKey);
                    transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(processor, processor.LogDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, Messages.ValidacaoSchemaRealizado.GetHashCode()));
                    _databaseAccessFacade.InvokeTransactionMethods(transactionManager);
                    return true;
                }
            }
            else
            {
                log.DebugFormat("Documento {0} com schema inválido", processor.LogDocument.DocumentKey);

                string msgDescription = string.Empty;

                XmlValidation xmlValidator = new XmlCTeValidation();
                xmlValidator.Content = xml;

                // A schema folder that does not exist makes GetDirectories throw here, outside the
                // try below.
                string[] directories = Directory.GetDirectories(urlSchema);

                if (directories.Length > 0)
                    xmlValidator.SchemaPath = Path.Combine(directories.OrderByDescending(x => x).First(), xsdName);
                else
                    xmlValidator.SchemaPath = Path.Combine(urlSchema, xsdName);

                try
                {
                    xmlValidator.Validate();
                    // Any exception from validation or from reading the first error is caught, and
                    // its message becomes the stored description instead.
                    msgDescription = string.Format("{0} (Elemento inválido {1})", MessageFactory.CTe.GetMessage(215), xmlValidator.Result.GetErrors().FirstOrDefault().Element.FullPath);
                }
                catch (System.Exception ex)
                {
                    msgDescription = ex.Message;
                }

                // The rejection entries here carry MessageType.Evento and the detailed
                // description. The inner-schema rejection branch above logs the same codes without
                // them.
                transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(processor, processor.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, Messages.ValidacaoSchemaRealizado.GetHashCode(), null, MessageType.Evento));
                transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(processor, processor.LogDocument, MessageKindEnum.CTe, StatusMessages.Erro, 215, msgDescription, MessageType.Evento));
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(processor, processor.LogDocument, 215, LogDocumentStatusEnum.SchemaFail));
                }
                else
                {
                    transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(processor, processor.LogDocument, 215, LogDocumentStatusEnum.SchemaFail));
                    transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(processor, processor.LogDocument, 215, LogDocumentStatusEnum.Rejected));
                }
                // Same ordering as the inner-schema failure path: run the queue, record the
                // rejected event, then create the integration process.
                _databaseAccessFacade.InvokeTransactionMethods(transactionManager);
                UpdateEventReject(xmlDocument.ToString(), processor, transactionManager);
                _integrationHelper.CreateIntegrationProcess(job, processor, ProcessorEnum.IntegracaoUniNFe, transactionManager);
                return false;
            }
        }


        /// <summary>
        /// Records the schema rejection as an event with status 215, the current time as
        /// registration time, no protocol, and the document's emission date rather than dhEvento.
        /// </summary>
        private void UpdateEventReject(string xml, ProcessVO processor, ITransactionMethodsManager transactionManager)
        {
            XDocument xmlDocument = XDocument.Parse(xml);
            var tpEvento = xmlDocument.FindElement("tpEvento").ValueOrDefault();
            var nSeqEvento = xmlDocument.FindElement("nSeqEvento").ValueOrDefault();

            EventVO log = new EventVO();
            log.CStat = 215;
            log.DHRegEvento = DateTime.Now;
            log.NProt = null;
            // Goes through GetEventEnumByTpEvento, so only codes it lists are stored with a type
            // and others become Unknown.
            log.TpEvento = GetEventEnumByTpEvento(tpEvento);
            // A missing or non-numeric sequence throws here, with no catch, out through
            // ValidateSchemaXML.
            log.NSeq = Convert.ToInt16(nSeqEvento);
            log.EventDate = processor.LogDocument.EmissionDate;
            log.LogDocument = processor.LogDocument;
            log.ProcessDataId = processor.ProcessDataId;
            // Create is called directly rather than queued; the following invocation then runs
            // whatever the manager holds at that point.
            _pool.EventService.Create(log);
            _databaseAccessFacade.InvokeTransactionMethods(transactionManager);
        }


        private void GetSchemaFilePath(string tpEvento, CteConnectionVO connection, ref string urlSchema, ref string xsdName)
        {
            string schemaVersionConst = connection.CabVersionSynchronous;
            // Only 110110 and 110111 change the ref arguments; the folder stays the same as the
            // outer schema and only the XSD name differs. Any other code leaves both values as the
            // caller passed them.
            switch (tpEvento)
            {
                case "110110":
                    urlSchema = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + schemaVersionConst;
                    xsdName = "evCCeCTe_v" + schemaVersionConst + ".xsd";
                    break;
                case "110111":
                    urlSchema = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + schemaVersionConst;
                    xsdName = "evCancCTe_v" + schemaVersionConst + ".xsd";
                    break;
            }
        }
        #endregion Methods
    }
}

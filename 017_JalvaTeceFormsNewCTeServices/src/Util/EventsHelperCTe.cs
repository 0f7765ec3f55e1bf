/*
 * Reads, types and builds CT-e event XML. GetSpecificEventProcessType and
 * GetEventTypeByTpEventoCode both map the tpEvento code found in an event to a kind.
 * GetEventProcessorTypeByEventType maps an already-typed event to its processor, and
 * IsEventProcessTypeCTe tells whether a processor kind is one of the dedicated CT-e event kinds.
 * IsValidCTeEventID recomputes an event's Id from its own fields and compares it with the stored
 * Id. ConvertCTeCancToEvt turns a cancellation request into a serialized cancellation event (code
 * 110111), using the job's CT-e connection for the event version, environment and namespace
 * handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.Core.Util;
using JalvaTec.eForms.DataServices.XmlData.Constants;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using EventEnum = JalvaTec.eForms.New.Core.Business.Model.Enum.EventEnum;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    public class EventsHelperCTe : EventsHelper, IEventsHelperCTe
    {
        #region Implementation of IEventsHelperCTe

        /// <summary>
        /// Passes "chCTe" as the name of the key element to the base helper, so the CT-e key is
        /// used when the event Id attribute is built. nSeqLenght defaults to a two-digit sequence.
        /// </summary>
        public string GetEventIdAttribute(string xmlRetEvento, int nSeqLenght = 2)
        {
            return GetEventIdAttribute(xmlRetEvento, "chCTe", nSeqLenght);
        }

        /// <summary>
        /// Maps an EventEnum to its process kind (the CT-e event processors the Spring modules
        /// define). Only eight kinds are listed; any other kind,
        /// including the passage-record and prior-request events that GetSpecificEventProcessType
        /// does map, falls back to the generic EventProcessor.
        /// </summary>
        public ProcessorEnum GetEventProcessorTypeByEventType(EventEnum singleEventType)
        {
            // CTeInsuccess and CTeCancelInsuccess have no case here, so they get the generic
            // EventProcessor. GetSpecificEventProcessType does map their codes 110190 and 110191
            // to dedicated kinds.
            switch (singleEventType)
            {
                case EventEnum.CTeCCe:
                    return ProcessorEnum.CTeCCeEvent;
                case EventEnum.CTeCanc:
                    return ProcessorEnum.CTeCancelEvent;
                case EventEnum.CTeMultimodal:
                    return ProcessorEnum.CTeMultiModalEvent;
                case EventEnum.CTeEPEC:
                    return ProcessorEnum.CTeEPECEvent;
                case EventEnum.CTeDeliveryReceipt:
                    return ProcessorEnum.CTeDeliveryReceiptEvent;
                case EventEnum.CTeCancDeliveryReceipt:
                    return ProcessorEnum.CTeCancDeliveryReceiptEvent;
                case EventEnum.CTePaymentLink:
                    return ProcessorEnum.CTePaymentLinkEvent;
                case EventEnum.CTeCancelPaymentLink:
                    return ProcessorEnum.CTeCancelPaymentLinkEvent;
            }
            return ProcessorEnum.EventProcessor;
        }

        /// <summary>
        /// Picks the process kind from the tpEvento code read out of the event XML. This table and the
        /// one in GetEventTypeByTpEventoCode must list the same codes, or an event can be typed one
        /// way and processed another.
        /// </summary>
        public ProcessorEnum GetSpecificEventProcessType(string xmlEvent)
        {
            // GetTpEvento is inherited from EventsHelper. A code missing from the switch below,
            // including an empty or absent one, falls back to EventProcessor.
            string newValue = GetTpEvento(xmlEvent);

            switch (newValue)
            {
                case "110110":
                    return ProcessorEnum.CTeCCeEvent;
                case "110111":
                    return ProcessorEnum.CTeCancelEvent;
                case "110113":
                    return ProcessorEnum.CTeEPECEvent;
                case "110160":
                    return ProcessorEnum.CTeMultiModalEvent;
                case "110180":
                    return ProcessorEnum.CTeDeliveryReceiptEvent;
                case "110181":
                    return ProcessorEnum.CTeCancDeliveryReceiptEvent;
                case "110190":
                    return ProcessorEnum.CTeInsucessEvent;
                case "110191":
                    return ProcessorEnum.CTeCancelInsucessEvent;
                case "110300":
                    return ProcessorEnum.CTePaymentLinkEvent;
                case "110301":
                    return ProcessorEnum.CTeCancelPaymentLinkEvent;
            }
            return ProcessorEnum.EventProcessor;
        }

        public EventEnum GetEventTypeByTpEventoCode(string tpEvento, TorrelioJobVO job)
        {
            // The match is an exact string comparison, so a code with surrounding spaces or a
            // different length returns Unknown. The job argument does not affect the result.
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
                case "110180":
                    return EventEnum.CTeDeliveryReceipt;
                case "110181":
                    return EventEnum.CTeCancDeliveryReceipt;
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

        public bool IsValidCTeEventID(string xmlEvent)
        {
            // Input that does not contain "infEvento" anywhere is accepted without being parsed.
            if (xmlEvent.IndexOf("infEvento") == -1) return true;
            try
            {
                XDocument xml = XDocument.Parse(xmlEvent);
                // If infEvento has no Id attribute, FirstOrDefault returns null and reading .Value
                // throws, which the catch turns into false.
                string idEvento = xml.FindElement("infEvento").Attributes("Id").FirstOrDefault().Value;
                string tpEvento = xml.FindElement("tpEvento").ValueOrDefault();
                string chave = xml.FindElement("chCTe").ValueOrDefault();
                string nSeqEvento = xml.FindElement("nSeqEvento").ValueOrDefault();
                // The sequence is padded to three digits when detEvento's versaoEvento is exactly
                // "4.00", and to two digits otherwise. For example, tpEvento 110111, key K and
                // nSeqEvento "1" give "ID110111K001" under 4.00 and "ID110111K01" under other
                // versions. PadLeft never shortens, so "123" stays "123" either way.
                string idEventoCalculado = $"ID{tpEvento}{chave}" + (xml.FindElement("detEvento").Attributes("versaoEvento").FirstOrDefault().Value.Equals("4.00") ? nSeqEvento.PadLeft(3, '0') : nSeqEvento.PadLeft(2, '0'));

                return idEvento == idEventoCalculado;
            }
            catch (Exception)
            {
                // Malformed XML and missing elements or attributes all end here as false rather
                // than an error.
                return false;
            }
        }

        public string ConvertCTeCancToEvt(string cancCTeXml, string cOrgao, string CNPJ, TorrelioCteJobVO job)
        {
            // Parse do XML de cancelamento
            XDocument xml = XDocument.Parse(cancCTeXml);

            // Instancia classe helper
            XmlHelperCTe xmlHelper = new XmlHelperCTe();
            // A job without a CT-e connection stops the conversion with an exception naming the
            // job.
            CteConnectionVO connection = xmlHelper.GetCTeConnectionFromJob(job) ?? throw new Exception($"Conexão CTe não encontrada para o job {job.JobName}");

            // The version is parsed with the invariant culture, so "4.00" reads as 4.0 whatever
            // the machine locale. A value of 3 or more adds the K specifier, which appends the
            // local UTC offset to dhEvento, such as "-03:00". A lower version leaves the offset
            // out.
            double versao = Convert.ToDouble(connection.CabVersionEvent, System.Globalization.CultureInfo.InvariantCulture);
            string dataFormatada = versao >= 3 ? "yyyy-MM-ddTHH:mm:ssK" : "yyyy-MM-ddTHH:mm:ss";
            
            CTeEventVO eventoCTeVO = new CTeEventVO();
            CTeInfEventoVO infEventoVO = new CTeInfEventoVO();
            DetEventoCTeCancelamentoVO detEvento = new DetEventoCTeCancelamentoVO();
            CTeDetEventoVO eventoCTe = new CTeDetEventoVO();
            // Stays null unless B2B e-mails or a B2B directory are found, so dadosAdic is left out
            // when there is nothing to carry.
            DadosAdicVO dadosAdicVO = null;

            // Popula campos de envEvento
            eventoCTeVO.versao = connection.CabVersionEvent;

            // Popula campos do envEvento\evento\infEvento
            infEventoVO.chCTe = xml.FindElement("chCTe").ValueOrDefault();
            // The Id is built for sequence 1 with a three-digit suffix under event version 4.00 and
            // a two-digit one otherwise, so it must stay in step with nSeqEvento below.
            infEventoVO.id = $"ID110111{infEventoVO.chCTe}" + (connection.CabVersionEvent == "4.00" ? "001" : "01");
            infEventoVO.cOrgao = cOrgao;
            infEventoVO.tpAmb = connection.AmbientType.ToString();
            infEventoVO.cnpj = CNPJ;
            // Uses the local clock, formatted with the version-dependent pattern chosen above.
            infEventoVO.dhEvento = DateTime.Now.ToString(dataFormatada);
            infEventoVO.tpEvento = "110111";
            infEventoVO.nSeqEvento = "1";

            // Popula campos do envEvento\evento\infEvento\detEvento
            detEvento.versao = connection.CabVersionEvent;
            detEvento.evCancCTe.descEvento = "Cancelamento";
            detEvento.evCancCTe.nProt = xml.FindElement("nProt").ValueOrDefault();
            detEvento.evCancCTe.xJust = xml.FindElement("xJust").ValueOrDefault();



            // Popula campos b2b
            List<B2BEmailFields> b2bEmailList = new List<B2BEmailFields>();
            // Every B2B element becomes one e-mail entry, with its Type attribute as the id.
            foreach (var b2b in xml.FindElements("B2B"))
            {
                b2bEmailList.Add(new B2BEmailFields()
                {
                    Value = b2b.ValueOrDefault(),
                    id = b2b.FindAttribute("Type").ValueOrDefault()
                });
            }

            if (b2bEmailList.Any())
            {
                dadosAdicVO = new DadosAdicVO();
                dadosAdicVO.b2bEmailList = b2bEmailList;
            }

            //Popula campos b2bDirectory
            B2BDirectory b2bDirectory = new B2BDirectory
            {
                directory = xml.FindElement("B2BDirectory").ValueOrDefault()
            };
            // Whitespace-only or missing directories are skipped. DadosAdicVO is created here only
            // if the e-mail loop did not already create it.
            if (!string.IsNullOrWhiteSpace(b2bDirectory.directory))
            {
                if (dadosAdicVO == null) dadosAdicVO = new DadosAdicVO();
                dadosAdicVO.b2bDirectory.Add(b2bDirectory);
            }

            // Finaliza popular objetos
            eventoCTe = detEvento;
            infEventoVO.detEvento = eventoCTe;
            eventoCTeVO.infEvento = infEventoVO;
            eventoCTeVO.dadosAdic = dadosAdicVO;

            // tempoLimite is copied only when the request has a non-empty value.
            string tempoLimite = xml.FindElement("tempoLimite").ValueOrDefault();
            if (!string.IsNullOrEmpty(tempoLimite))
                eventoCTeVO.tempoLimite = tempoLimite;

            string strEvento = SerializeHelper.SerializeWithoutNamespace(eventoCTeVO);

            // The event is serialized without namespaces first. The CT-e namespace tags are then
            // inserted, and the connection's RemoveEventNamespaces flag is passed along.
            return xmlHelper.InsertXmlnsCTeTags(strEvento, connection.ConfigXmlObject.Fields.RemoveEventNamespaces);
        }

        public bool IsEventProcessTypeCTe(ProcessorEnum processType)
        {
            // The same ten kinds produced by GetSpecificEventProcessType. EventProcessor and every
            // other kind return false.
            return processType.IsEqualsAny(
                ProcessorEnum.CTeCCeEvent,
                ProcessorEnum.CTeCancelEvent,
                ProcessorEnum.CTeMultiModalEvent,
                ProcessorEnum.CTeEPECEvent,
                ProcessorEnum.CTeDeliveryReceiptEvent,
                ProcessorEnum.CTeCancDeliveryReceiptEvent,
                ProcessorEnum.CTeInsucessEvent,
                ProcessorEnum.CTeCancelInsucessEvent,
                ProcessorEnum.CTePaymentLinkEvent,
                ProcessorEnum.CTeCancelPaymentLinkEvent
            );
        }
        #endregion
    }
}

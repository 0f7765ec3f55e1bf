/*
 * Builds an MDF-e transport-service confirmation event from the document key, sequence number and
 * authorization protocol, then serializes it and passes the event and its XML to
 * CreateEventProcess. The key prefix is stripped first because the key feeds the event id, cOrgao
 * and chMDFe. The method logs once before building and once after the process exists.
 */
using System;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.Events
{
    public static partial class EventsHelper
    {
        /// <summary>
        /// Gera processo de evento de confirmação do serviço de transporte (MDF-e) pedido pelo Monitor: the event of the
        /// given sequence on the authorization protocol, unsigned, for the event's own processor (as the web-generated
        /// recipient manifestations are).
        /// </summary>
        public static void CreateTransportOperationConfirmEventProcess(string cnpjDest, long logDocId, TorrelioEntryJobVO job,
            string documentKey, string protocolNumber, string sequenceNumber, MdfeConnectionVO connection, DateTime dateEvent)
        {
            var log = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);
            log.DebugFormat("Gerando processo de evento de confirmação do serviço de transporte para o documento {0}, job {1}",
                documentKey, job.jobName);

            // Everything below uses the stripped key. cOrgao takes its first two characters, so
            // the key must be at least two long or Substring throws ArgumentOutOfRangeException.
            var key = documentKey.RemoveDocumentKeyPrefix();
            var eventCode = GetTpEventoCode(EventEnum.MDFeOperationConfirm);

            // The id joins "ID", the event code, the key and the sequence padded to two digits:
            // "1" becomes "01", while "123" stays three digits because PadLeft never trims.
            // nSeqEvento keeps the unpadded value. The K specifier adds the offset from
            // dateEvent.Kind, such as "-03:00" for Local, "Z" for Utc and nothing for Unspecified.
            var infEvento = new MDFeInfEvento
            {
                id = "ID" + eventCode + key + sequenceNumber.PadLeft(2, '0'),
                cOrgao = key.Substring(0, 2),
                tpAmb = connection.AmbientType.ToString(),
                CpfCnpj = cnpjDest,
                chMDFe = key,
                dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK"),
                tpEvento = eventCode,
                nSeqEvento = sequenceNumber,
                detEvento = new DetEventoMDFeConfirmacaoServicoTransporte
                {
                    versao = connection.CabEvents,
                    evConfirmaServMDFe = new EvConfirmaServMDFe { descEvento = "Confirmacao de Servico de Transporte", nProt = protocolNumber }
                }
            };
            // connection.CabEvents supplies versao on both the wrapper and detEvento.
            var evento = new EventoMDFe { versao = connection.CabEvents, infEvento = infEvento };

            var eventXml = SerializeEventVO(job, evento, false);
            // The processor type comes from the same EventEnum value that produced eventCode, so
            // the two agree.
            var process = CreateEventProcess(logDocId, job, connection, evento, eventXml,
                GetEventProcessorTypeByEventType(EventEnum.MDFeOperationConfirm));
            // ProcessID is read from the process that CreateEventProcess returns.
            log.DebugFormat("Processo de evento de confirmação do serviço de transporte gerado para o documento {0}, job {1} - ID: {2}",
                documentKey, job.jobName, process.ProcessID);
        }
    }
}

/*
 * Extends ProcessorVO with the state a document carries while it travels in a lot. This includes
 * the lot XML, lot ID and lot date, and the reception, cancel and consult XML. It also holds retry
 * counters, timestamps and flags, and a key-to-processor map with its key list. Every member is
 * plain stored data with no validation; only LotID transforms its value, padding it on read.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class EletronicSendVO : ProcessorVO
    {
        private string _eLotXml;
        private string _lotID;
        private string _eReceptionXml;
        private string _eCancelXml;
        private string _eConsultXml;
        /// <summary>
        /// Both flags start false and change only through their properties.
        /// </summary>
        private bool _lotNotFound = false;
        private bool _lotInProcessing = false;
        /// <summary>
        /// Null until assigned, like _identifyList; nothing here creates either collection, so
        /// readers have to check before use.
        /// </summary>
        private IDictionary<string, IProcessor> _dicProcessors;
        private List<string> _identifyList;
        /// <summary>
        /// Starts at 0 and changes only through AttemptConsultingCount.
        /// </summary>
        private int _attemptConsulingCount;
        /// <summary>
        /// This and the other DateTime fields have no initializer, so each reads DateTime.MinValue
        /// until assigned.
        /// </summary>
        private DateTime _lastReceptionFailMessage;
        private DateTime _lastSend;
        private DateTime _startDateReQueue;
        private DateTime _lastDateSetMessageInProcessing;
        private DateTime _firstTimeExecution;
        private bool _schemaValidated;

        private DateTime _lotDate;

        /// <summary>
        /// Auto-property with no default, so it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime WsSendCallDatetime { get; set; }

        /// <summary>
        /// Auto-property, false until assigned.
        /// </summary>
        public bool Sended { get; set; }

        /// <summary>
        /// Indica se o documento eXml passou pela validação
        /// </summary>
        public bool SchemaValidated
        {
            get
            {
                return _schemaValidated;
            }
            set
            {
                _schemaValidated = value;
            }
        }

        /// <summary>
        /// Data em que o lote foi gerado
        /// </summary>
        public DateTime LotDate
        {
            get
            {
                return _lotDate;
            }
            set
            {
                _lotDate = value;
            }
        }

        /// <summary>
        /// última msg de falha de recepção registrada
        /// </summary>
        public DateTime LastReceptionFailMessage
        {
            get { return _lastReceptionFailMessage; }
            set { _lastReceptionFailMessage = value; }
        }

        /// <summary>
        /// Tentativas de Consulta
        /// </summary>
        public int AttemptConsultingCount
        {
            get { return _attemptConsulingCount; }
            set { _attemptConsulingCount = value; }
        }

        /// <summary>
        /// Lista de chaves para consulta
        /// </summary>
        public List<string> IdentifyList
        {
            get { return _identifyList; }
            set { _identifyList = value; }
        }

        /// <summary>
        /// Lista para acessar documentos a partir da chave
        /// </summary>
        public IDictionary<string, IProcessor> DicProcessors
        {
            get
            {
                return _dicProcessors;
            }
            set
            {
                _dicProcessors = value;
            }
        }

        /// <summary>
        /// Retorno da Recepção
        /// </summary>
        public string eReceptionXml
        {
            get { return _eReceptionXml; }
            set { _eReceptionXml = value; }
        }

        /// <summary>
        /// Retorno do Cancelamento
        /// </summary>
        public string eCancelXml
        {
            get { return _eCancelXml; }
            set { _eCancelXml = value; }
        }

        /// <summary>
        /// Retorno da Consulta
        /// </summary>
        public string eConsultXml
        {
            get { return _eConsultXml; }
            set { _eConsultXml = value; }
        }

        /// <summary>
        /// Lote gerado
        /// </summary>
        public string eLotXml
        {
            get { return _eLotXml; }
            set { _eLotXml = value; }
        }

        /// <summary>
        /// Reads back zero-padded to fifteen characters, so a stored 123 is returned as
        /// 000000000000123.
        /// </summary>
        public string LotID
        {
            get
            {
                // Null or empty values are returned as they are, which keeps PadLeft from being
                // called on null.
                if (!string.IsNullOrEmpty(_lotID))
                    return _lotID.PadLeft(15, '0');
                else
                    return _lotID;
            }
            // Stored as given, with padding only on read; values longer than fifteen characters
            // come back unchanged because PadLeft never truncates.
            set
            {
                _lotID = value;
            }
        }

        public bool LotNotFound
        {
            get { return _lotNotFound; }
            set { _lotNotFound = value; }
        }

        public bool LotInProcessing
        {
            get { return _lotInProcessing; }
            set { _lotInProcessing = value; }
        }

        public DateTime LastSend
        {
            get { return _lastSend; }
            set { _lastSend = value; }
        }

        public DateTime StartDateReQueue
        {
            get { return _startDateReQueue; }
            set { _startDateReQueue = value; }
        }

        public DateTime LastDateSetMessageInProcessing
        {
            get { return _lastDateSetMessageInProcessing; }
            set { _lastDateSetMessageInProcessing = value; }
        }

        public DateTime FirstTimeExecution
        {
            get { return _firstTimeExecution; }
            set { _firstTimeExecution = value; }
        }
    }
}

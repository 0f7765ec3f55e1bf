/*
 * Extends the base processor state with what electronic sending needs. This covers batch data, the
 * XML sent and received, retry and polling counters, timestamps and in-processing flags. Almost
 * every member is a plain field wrapper. LotID is zero-padded when read, and FirstTimeExecution
 * keeps its own value apart from the base property of the same name.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using System;
using System.Collections.Generic;


namespace JalvaTec.eForms.New.Core.Business.DTO.Send.Processor
{
    public class EletronicSendProcessorDTO : ProcessorDTO, IEletronicSendProcessorDTO
    {
        /// <summary>
        /// Stored exactly as assigned; the padding happens only in the LotID getter.
        /// </summary>
        private string _lotID;

        /// <summary>
        /// Backed by _schemaValidated, which is declared further down with the other flags.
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

        private DateTime _lotDate;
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
        /// The schema, processing and not-found flags all start false.
        /// </summary>
        private bool _schemaValidated;
        private bool _lotInProcessing = false;
        private bool _lotNotFound = false;
        private DateTime _lastReceptionFailMessage;
        /// <summary>
        /// Not initialized, so it reads as DateTime.MinValue until assigned.
        /// </summary>
        public DateTime LastReceptionFailMessage
        {
            get
            {
                return this._lastReceptionFailMessage;
            }
            set
            {
                this._lastReceptionFailMessage = value;
            }
        }
        /// <summary>
        /// Starts at zero for each new instance.
        /// </summary>
        private int _attemptConsulingCount;
        public int AttemptConsultingCount
        {
            get
            {
                return _attemptConsulingCount;
            }
            set
            {
                _attemptConsulingCount = value;
            }
        }

        /// <summary>
        /// Null until assigned, so callers must set it before adding to it.
        /// </summary>
        private List<string> _identifyList;
        public List<string> IdentifyList
        {
            get
            {
                return this._identifyList;
            }
            set
            {
                this._identifyList = value;
            }
        }
        
        /// <summary>
        /// Null until assigned. It is keyed by string and holds processor references, so a shallow
        /// Clone shares the same dictionary.
        /// </summary>
        private IDictionary<string, IProcessor> _dicProcessors;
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
        /// These XML strings default to null, unlike the base class's eAutXml, which defaults to
        /// empty.
        /// </summary>
        private string _eReceptionXml;
        public string eReceptionXml
        {
            get
            {
                return this._eReceptionXml;
            }
            set
            {
                this._eReceptionXml = value;
            }
        }

        private string _eCancelXml;
        public string eCancelXml
        {
            get
            {
                return this._eCancelXml;
            }
            set
            {
                this._eCancelXml = value;
            }
        }

        private string _eConsultXml;
        public string eConsultXml
        {
            get
            {
                return this._eConsultXml;
            }
            set
            {
                this._eConsultXml = value;
            }
        }

        private string _eLotXml;
        public string eLotXml
        {
            get
            {
                return this._eLotXml;
            }
            set
            {
                this._eLotXml = value;
            }
        }

        public string LotID
        {
            get
            {
                // Non-empty ids are left-padded with zeros to 15 characters on each read; for
                // example, "123" reads as "000000000000123". Ids longer than 15 characters are
                // returned whole, and null or empty is returned unchanged.
                return !string.IsNullOrEmpty(this._lotID) ? this._lotID.PadLeft(15, '0') : this._lotID;
            }
            set
            {
                this._lotID = value;
            }
        }

        public bool LotNotFound
        {
            get
            {
                return this._lotNotFound;
            }
            set
            {
                this._lotNotFound = value;
            }
        }

        public bool LotInProcessing
        {
            get
            {
                return this._lotInProcessing;
            }
            set
            {
                this._lotInProcessing = value;
            }
        }

        private DateTime _lastSend;
        public DateTime LastSend
        {
            get
            {
                return this._lastSend;
            }
            set
            {
                this._lastSend = value;
            }
        }

        private DateTime _startDateReQueue;
        public DateTime StartDateReQueue
        {
            get
            {
                return this._startDateReQueue;
            }
            set
            {
                this._startDateReQueue = value;
            }
        }

        private DateTime _lastDateSetMessageInProcessing;
        public DateTime LastDateSetMessageInProcessing
        {
            get
            {
                return this._lastDateSetMessageInProcessing;
            }
            set
            {
                this._lastDateSetMessageInProcessing = value;
            }
        }

        /// <summary>
        /// This property hides ProcessorDTO.FirstTimeExecution rather than overriding it. Code that
        /// holds the object as ProcessorDTO reads and writes the base value, while code that holds
        /// it as this type uses this separate field.
        /// </summary>
        private DateTime _firstTimeExecution;
        public DateTime FirstTimeExecution
        {
            get
            {
                return this._firstTimeExecution;
            }

            set
            {
                this._firstTimeExecution = value;
            }
        }

        public bool Sended { get; set; }
    }
}

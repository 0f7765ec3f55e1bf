/*
 * Base state passed between processors for one document. It holds ids, queue and timing data, the
 * document's XML forms and its key. Assigning ExtraDoc parses it and splits named child elements
 * into separate read-only fragments, which the XML getters return as empty strings when missing.
 * DocumentNumber is normalized on write, and TpEmis is derived from the document key. The
 * constructor sets the initial timing and id values, and Clone gives a shallow copy.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Transferences;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using System;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.DTO
{
    public class ProcessorDTO : IProcessorDTO
    {
        #region Properties

        public IQueueManager QueueManager { get; set; }
        public EventVO Event { get; set; }

        // Saber em relacao a qual arquivo esse processor esta processando
        public long ProcessDataID { get; set; }

        public string InputFileName { get; set; }

        public string eXml { get; set; }

        /// <summary>
        /// Defaults to empty, while eXml and XmlData default to null.
        /// </summary>
        private string _eAutXml = string.Empty;
        public string eAutXml
        {
            get
            {
                return this._eAutXml;
            }
            set
            {
                this._eAutXml = value;
            }
        }


        public bool InsertedInALot { get; set; }

        public DatabaseException DBException { get; set; }

        public DateTime StartDateInSendQueue { get; set; }

        public bool InRetRecQueue { get; set; }

        public DateTime StartDateInContingencyPrintManager { get; set; }

        public DateTime LastLogEntry { get; set; }

        public long PrinterId { get; set; }

        public bool Reprocess { get; set; }

        public long LogDocID { get; set; }

        public OutputConnectionVO OutputConnection { get; set; }

        public long RegistryProcessID { get; set; }

        public string DocumentKey { get; set; }

        public DateTime LastExecution { get; set; }

        public DateTime FirstTimeExecution { get; set; }

        /// <summary>
        /// A byte holds 0 to 255; incrementing past 255 wraps to 0 in an unchecked context.
        /// </summary>
        public byte CountReSend { get; set; }

        /// <summary>
        /// Created by the constructor, so it is not null on a new instance.
        /// </summary>
        public TorrelioJobVO TorrelioJob { get; set; }

        /// <summary>
        /// These fragment fields have no setters; SeparateXml, reached by assigning ExtraDoc, is
        /// the only code here that fills them.
        /// </summary>
        private string _addDataXml = string.Empty;
        private string _printControlXml = string.Empty;

        private string _boletoXml = string.Empty;
        private string _documentsXml = string.Empty;
        private string _documentNumber = string.Empty;
        private string _dynamicItensXml = string.Empty;
        private string _timeLimitXml = string.Empty;

        public string XmlData { get; set; }
        public bool IsContingency { get; set; }
        public long ProcessID { get; set; }
        public string DocumentTxt { get; set; }
        public int ConnectionID { get; set; }
        public ProcessorEnum ProcessType { get; set; }
        public string DocSearchProtocol { get; set; }

        public string TimeLimitXml
        {
            get
            {
                // Returns empty instead of null when no tempoLimite element was found.
                return this._timeLimitXml ?? string.Empty;
            }
        } 

        /// <summary>
        /// Reads as empty until assigned.
        /// </summary>
        public string DocumentNumber
        {
            get
            {
                return this._documentNumber;
            }
            set {
                // Trims the value, then left-pads it with zeros to nine characters. For example, "
                // 1234 " becomes "000001234". Longer values are kept whole, and a null value
                // throws.
                this._documentNumber = value.Trim().PadLeft(9, '0');
            }
        }

        public string AddDataXml
        {
            get { return this._addDataXml ?? string.Empty; }
        }

        /// <summary>
        /// The key is lowercased before RemoveDocumentKeyPrefix runs, unlike in TpEmis; a null
        /// DocumentKey throws.
        /// </summary>
        public string DocKeyWithoutPrefix
        {
            get
            {
                return this.DocumentKey.ToLower().RemoveDocumentKeyPrefix();
            }
        }
        public string PrintControlXml
        {
            get
            {   
                return this._printControlXml ?? string.Empty;
            }
        }
        /// <summary>
        /// Checks the backing field, so this becomes true only after SeparateXml has found an
        /// impressaoControlada element.
        /// </summary>
        public bool HasPrintControl
        {
            get
            {
                return !string.IsNullOrEmpty(this._printControlXml);
            }
        }

        public string BoletoXml
        {
            get
            {
                return this._boletoXml ?? string.Empty;
            }
        }

        public string DocumentsXml
        {
            get
            {
                return this._documentsXml ?? string.Empty;
            }
        }

        public string DynamicItensXml
        {
            get
            {
                return this._dynamicItensXml ?? string.Empty;
            }
        }
        /// <summary>
        /// Returns empty when null, but the stored value stays null.
        /// </summary>
        public string ExtraDoc
        {
            get
            {
                return this._extraDoc ?? string.Empty;
            }

            set
            {
                // The raw value is stored first, so it is kept even if parsing below throws.
                this._extraDoc = value;
                // Null, empty or whitespace values are stored without parsing, and the fragments
                // from an earlier assignment stay as they were.
                if (!string.IsNullOrWhiteSpace(value))
                    this.SeparateXml();
            }
        }

        private string _extraDoc = string.Empty;
        /// <summary>
        /// Parses ExtraDoc with XDocument.Parse, so malformed XML throws from the ExtraDoc setter.
        /// Each named element that FindElement locates is stored as its ToString text. Elements
        /// that are not found leave their fragment unchanged, so a value lacking an element keeps
        /// any fragment set by an earlier assignment.
        /// </summary>
        private void SeparateXml()
        {
            var xDoc = System.Xml.Linq.XDocument.Parse(this._extraDoc);

            if (xDoc.FindElement("dadosAdic") != null) this._addDataXml = xDoc.FindElement("dadosAdic").ToString();
            if (xDoc.FindElement("boleto") != null) this._boletoXml = xDoc.FindElement("boleto").ToString();
            if (xDoc.FindElement("documentos") != null) this._documentsXml = xDoc.FindElement("documentos").ToString();
            if (xDoc.FindElement("itensDinamicos") != null) this._dynamicItensXml = xDoc.FindElement("itensDinamicos").ToString();
            if (xDoc.FindElement("impressaoControlada") != null) this._printControlXml = xDoc.FindElement("impressaoControlada").ToString();
            if (xDoc.FindElement("tempoLimite") != null) this._timeLimitXml = xDoc.FindElement("tempoLimite").ToString();
        }

        /// <summary>
        /// Takes the single character at index 34 of the key after RemoveDocumentKeyPrefix, the
        /// 35th character. Any exception, such as a key shorter than 35 characters, yields an empty
        /// string. A null returned by the prefix removal yields null through the ?. operator.
        /// </summary>
        public string TpEmis
        {
            get
            {
                try
                {
                    return this.DocumentKey.RemoveDocumentKeyPrefix()?.Substring(34, 1);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// LastExecution starts ten minutes in the past. StartDateInSendQueue starts at
        /// DateTime.MinValue, and ProcessDataID at -1 rather than 0.
        /// </summary>
        public ProcessorDTO()
        {
            this.TorrelioJob = new TorrelioJobVO();
            this.LastExecution = DateTime.Now.AddMinutes(-10);
            this.StartDateInSendQueue = DateTime.MinValue;
            this.ProcessDataID = -1;
        }
        /// <summary>
        /// Shallow copy: the clone shares TorrelioJob, Event, QueueManager and other references
        /// with the original.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }
}

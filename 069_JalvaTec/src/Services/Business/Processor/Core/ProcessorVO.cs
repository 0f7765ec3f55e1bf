/*
 * Carries one document through processing: its key and number, the document XML, process and log
 * IDs, queue and print state, and extra XML parts split out of ExtraDoc. Each instance resolves
 * its service references from the service factories when created, so every new object, subclasses
 * included, repeats those lookups, while Clone shares them. Assigning ExtraDoc drives the split:
 * null clears all extracted parts, and any other value copies out each known tag it contains. The
 * read-only getters turn a null part into an empty string.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.MDFeControl;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class ProcessorVO : ICloneable
    {
        public short EventSequentialNumber;
        public int ConnectionID;

        /// <summary>
        /// These initializers run for every instance before the constructor body.
        /// LogDocumentService comes from ConnectorServiceFactory; the others come from
        /// ServiceFactory.Instance.Factory.
        /// </summary>
        public ILogService LogService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
        public IStatisticsService StatisticsService = (IStatisticsService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Statistics);
        public ILogDocumentService LogDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
        public IProcessService ProcessService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        public ISelderixService SELDERIXService = (ISelderixService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Selderix);
        public IEventService EventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
        public IMDFeControlService MdfeControlService = (IMDFeControlService)ServiceFactory.Instance.Factory.GetService(ServiceConst.MDFeControlService);

        /// <summary>
        /// Extracted parts start empty, not null, and the ExtraDoc setter does not run during
        /// construction, so they stay empty until ExtraDoc is assigned.
        /// </summary>
        private string _addDataXml = string.Empty;
        private string _printControlXml = string.Empty;
        private string _boletoXml = string.Empty;
        private string _pixXml = string.Empty;
        private string _documentsXml = string.Empty;
        private string _documentNumber = string.Empty;
        private string _dynamicItensXml = string.Empty;
        private string _timeLimitXml = string.Empty;
        private string _extraDoc = string.Empty;

        public ProcessorEnum ProcessType;

        public string FileName;
        public string Tracking;
        /// <summary>
        /// EventID starts at InitField.iNumberOpt and EventType at Unknown until an event is
        /// assigned.
        /// </summary>
        public long EventID = InitField.iNumberOpt;
        public EventEnum EventType = EventEnum.Unknown;

        /// <summary>
        /// LastExecution starts ten minutes before construction, and DBException starts null.
        /// </summary>
        public ProcessorVO()
        {
            DocSearchProtocol = string.Empty;
            DocumentTxt = string.Empty;
            ProcessDataID = InitField.iNumberOpt;
            eAutXml = string.Empty;
            eXml = string.Empty;
            XmlData = string.Empty;
            TorrelioJob = new TorrelioJobVO();
            LastExecution = DateTime.Now.AddMinutes(-10);
            DocumentKey = string.Empty;
            PrinterId = -1;
            InRetRecQueue = false;
            StartDateInSendQueue = DateTime.MinValue;
            DBException = null;
        }

        public bool InsertedInALot { get; set; }
        public DataBaseException DBException { get; set; }
        /// <summary>
        /// Like the other read-only part getters below, this returns an empty string for a part
        /// that NullifyXml set to null, so readers never receive null.
        /// </summary>
        public string TimeLimitXml { get { return _timeLimitXml ?? string.Empty; } }
        public DateTime StartDateInSendQueue { get; set; }
        public bool InRetRecQueue { get; set; }
        public DateTime StartDateInContingencyPrintManager { get; set; }
        public System.DateTime LastLogEntry { get; set; }
        public long PrinterId { get; set; }
        public bool ReProcess { get; set; }
        /// <summary>
        /// o processo que está será aguardado (caso exista três mdf-e vinculados, o mdfe de cancelamento aguarda o de autorização)
        /// </summary>
        public bool WaitingPendingProcess { get; set; }
        public long LogDocID { get; set; }
        public OutputConnectionVO OutputConnection { get; set; }
        public long RegistryProcessID { get; set; }
        public string DocumentKey { get; set; }
        public string TpEmis
        {
            get
            {
                try
                {
                    // Returns the character at index 34, the 35th, of the key without its prefix.
                    // Any exception, such as a key shorter than 35 characters after the prefix is
                    // removed, yields an empty string.
                    return JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(DocumentKey).Substring(34, 1);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        public string DocumentNumber
        {
            get
            {
                return _documentNumber;
            }
            set
            {
                // Trimmed, then left-padded with zeros to nine characters, so 4521 with
                // surrounding spaces becomes 000004521. Longer values are kept whole, and a null
                // value throws NullReferenceException from Trim.
                _documentNumber = value.Trim().PadLeft(9, '0');
            }
        }
        public DateTime LastExecution { get; set; }
        public QueueManager QueueManager { get; set; }
        public TorrelioJobVO TorrelioJob { get; set; }
        public string XmlData { get; set; }

        //CONTINGÊNCIA
        public bool IsContingency { get; set; }
        public string eXml { get; set; }
        public string eAutXml { get; set; }
        public string AddDataXml { get { return _addDataXml ?? string.Empty; } }
        public string InputFileName { get; set; }
        /// <summary>
        /// Recomputed from DocumentKey on every read; nothing is cached.
        /// </summary>
        public string DocKeyWithoutPrefix { get { return JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(DocumentKey); } }
        public long ProcessID { get; set; }
        public long ProcessDataID { get; set; }
        public string PrintControlXml { get { return _printControlXml ?? string.Empty; } }
        /// <summary>
        /// Tests the backing field, so a null part and an empty one both count as no print control.
        /// </summary>
        public bool HasPrintControl { get { return !String.IsNullOrEmpty(_printControlXml); } }
        public string BoletoXml { get { return _boletoXml ?? string.Empty; } }
        public string PixXml { get { return _pixXml ?? string.Empty; } }
        public string DocumentsXml { get { return _documentsXml ?? string.Empty; } }
        public string DynamicItensXml { get { return _dynamicItensXml ?? string.Empty; } }
        public string DocumentTxt { get; set; }
        public string ExtraDoc
        {
            get { return _extraDoc; }
            set
            {
                _extraDoc = value;
                // The raw value is stored first because SeparateXml reads _extraDoc.
                if (value == null)
                    NullifyXml();
                else
                    SeparateXml();
            }
        }

        private void NullifyXml()
        {
            _addDataXml = null;
            _boletoXml = null;
            _pixXml = null;
            _documentsXml = null;
            _dynamicItensXml = null;
            _printControlXml = null;
            _timeLimitXml = null;
        }

        /// <summary>
        /// Protocolo obtido na gravação no DocSearch
        /// </summary>
        public string DocSearchProtocol { get; set; }

        public List<JalvaTec.eForms.VO.Job.DadosAdicionaisVO> DadosAdicionais { get; set; }

        /// <summary>
        /// A tag that TagIsValid rejects leaves its field untouched, so a part taken from an
        /// earlier ExtraDoc remains when the new document lacks that tag.
        /// </summary>
        private void SeparateXml()
        {
            XmlManipulation parser = new XmlManipulation();
            if (HelperXml.TagIsValid(_extraDoc, "dadosAdic")) this._addDataXml = parser.TagSeekWithTagName(_extraDoc, "dadosAdic");
            if (HelperXml.TagIsValid(_extraDoc, "boleto")) this._boletoXml = parser.TagSeekWithTagName(_extraDoc, "boleto");
            if (HelperXml.TagIsValid(_extraDoc, "pix")) this._pixXml = parser.TagSeekWithTagName(_extraDoc, "pix");
            if (HelperXml.TagIsValid(_extraDoc, "documentos")) this._documentsXml = parser.TagSeekWithTagName(_extraDoc, "documentos");
            if (HelperXml.TagIsValid(_extraDoc, "itensDinamicos")) this._dynamicItensXml = parser.TagSeekWithTagName(_extraDoc, "itensDinamicos");
            if (HelperXml.TagIsValid(_extraDoc, "impressaoControlada")) this._printControlXml = parser.TagSeekWithTagName(_extraDoc, "impressaoControlada");
            if (HelperXml.TagIsValid(_extraDoc, "tempoLimite")) this._timeLimitXml = parser.TagSeekWithTagName(_extraDoc, "tempoLimite");
        }

        /// <summary>
        /// Shallow copy: the clone shares the services, TorrelioJob, DadosAdicionais, QueueManager
        /// and every other reference with the original.
        /// </summary>
        public object Clone()
        {
            // String and value fields become independent once reassigned, so setting ExtraDoc on
            // the clone rewrites only the clone's parts.
            return this.MemberwiseClone();
        }
    }
}

/*
 * Declares helpers for event XML: building or reading an event id attribute, reading the sequence
 * number, dates and tpEvento from event strings, converting between EventEnum, tpEvento codes and
 * ProcessorEnum, building a batch and its header, two Insert calls that take and return XML
 * strings, and a schema check given a connection and job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Events Helper, as EventsHelper (015) implements it.
    /// </summary>
    public interface IEventsHelper
    {
        string GetEventIdAttribute(EventEnum eventType, string documentKey, short sequentialNumber);
        /// <summary>
        /// Reads from a returned event string rather than building from parts; nSeqLenght defaults
        /// to 2 when omitted.
        /// </summary>
        string GetEventIdAttribute(string xmlRetEvento, string documentKeyTag, int nSeqLenght = 2);
        /// <summary>
        /// Returns short, the same type the first GetEventIdAttribute overload takes for its
        /// sequential number.
        /// </summary>
        short GetEventSequentialNumber(string xmlEvent);
        DateTime GetEventDate(string xmlEvent);
        DateTime GetDHRegEvento(string xmlRetEvent);
        string GetTpEvento(string xmlEvent);
        string GetTpEventoCode(EventEnum tpEvent);
        EventEnum GetEventEnumByTpEvento(string tpEvento);
        EventEnum GetEventTypeByProcessType(ProcessorEnum processType);
        string GetEventBatchXml(long lotID, TorrelioJobVO job, List<ProcessVO> process);
        string InsertDetEventType(string xml);
        string GetEventBatchHeader(string schemaVersion, string lotID);
        bool ValidateSchemaXML(string xml, ProcessVO processor, ITransactionMethodsManager transactionManager, ILog log, CteConnectionVO connection, TorrelioCteJobVO job);
        string InsertInfEventoType(string xml);
    }
}

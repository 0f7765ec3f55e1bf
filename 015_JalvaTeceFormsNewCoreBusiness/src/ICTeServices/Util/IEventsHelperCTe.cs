/*
 * Extends IEventsHelper with CTe event lookups. It maps an event type or a raw event XML to a
 * ProcessorEnum, and a tpEvento code plus a job to an EventEnum. It also checks an event ID and
 * turns a cancellation XML into an event XML using cOrgao, CNPJ and the job.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using EventEnum = JalvaTec.eForms.New.Core.Business.Model.Enum.EventEnum;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// Events HelperC Te, as EventsHelperCTe (017) implements it.
    /// </summary>
    public interface IEventsHelperCTe : IEventsHelper
    {
        ProcessorEnum GetEventProcessorTypeByEventType(EventEnum singleEventType);
        ProcessorEnum GetSpecificEventProcessType(string xmlEvent);
        EventEnum GetEventTypeByTpEventoCode(string tpEvento, TorrelioJobVO job);
        bool IsValidCTeEventID(string xmlEvent);
        string ConvertCTeCancToEvt(string cancCTeXml, string cOrgao, string CNPJ, TorrelioCteJobVO job);
        bool IsEventProcessTypeCTe(ProcessorEnum processType);
        /// <summary>
        /// nSeqLenght defaults to 2 when omitted.
        /// </summary>
        string GetEventIdAttribute(string xmlRetEvento, int nSeqLenght = 2);
    }
}

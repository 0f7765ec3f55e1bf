using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter
{
    /// <summary>
    /// ConvertXML Adapter, as AbstractConvertXMLAdapter (015) implements it.
    /// </summary>
    public interface IConvertXMLAdapter
    {
        string DocumentPath { get; set; }
        List<string> xmlData { get; set; }
        ProcessorEnum ProcessorType { get; set; }
        TorrelioJobVO TorrelioJob { get; set; }
        IEventsHelper eventsHelper { get; set; }
        string Document { get; set; }
        IXmlHelper xmlHelper { get; set; }
        void Parse();
    }
}

using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter
{
    /// <summary>
    /// What the connector filter gives an input adapter and reads back (the members IConvertTXTAdapter and
    /// IConvertXMLAdapter share; GetAdapter returns either).
    /// </summary>
    public interface IAdapter
    {
        string Document { get; set; }
        TorrelioJobVO TorrelioJob { get; set; }
        string DocumentPath { get; set; }
        List<string> xmlData { get; set; }
        void Parse();
        ProcessorEnum ProcessorType { get; set; }
    }
}

using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter
{
    /// <summary>
    /// ConvertTXT Adapter, as AbstractConvertTXTAdapter (015) implements it.
    /// </summary>
    public interface IConvertTXTAdapter
    {
        List<string> xmlData { get; set; }
        TorrelioJobVO TorrelioJob { get; set; }
        string DocumentPath { get; set; }
        ProcessorEnum ProcessorType { get; set; }
        bool ValidateSendDocuments { get; set; }
        IXmlHelper xmlHelper { get; set; }
        string Document { get; set; }
        void Parse();
    }
}

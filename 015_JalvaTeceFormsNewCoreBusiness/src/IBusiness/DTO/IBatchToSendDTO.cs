using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// Batch To SendDTO, as BatchToSendDTO (015) implements it.
    /// </summary>
    public interface IBatchToSendDTO
    {
        string LotID { get; set; }
        string XmlLot { get; set; }
        List<IProcessor> processors { get; set; }
        DateTime LotDate { get; set; }
    }
}

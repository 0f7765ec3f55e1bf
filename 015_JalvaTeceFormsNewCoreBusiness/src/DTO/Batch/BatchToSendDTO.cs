/*
 * Carries one batch ready to be sent: the batch's id, its XML, the processors it holds and the
 * batch date, all behind IBatchToSendDTO.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.DTO.Batch
{
    /// <summary>
    /// As a struct it is copied on every assignment or pass by value, so setting a property on a
    /// copy leaves the original unchanged, while the processors list is still shared between
    /// copies.
    /// </summary>
    public struct BatchToSendDTO : IBatchToSendDTO
    {
        public string LotID { get; set; }

        public string XmlLot { get; set; }

        public List<IProcessor> processors { get; set; }

        public DateTime LotDate { get; set; }
    }
}

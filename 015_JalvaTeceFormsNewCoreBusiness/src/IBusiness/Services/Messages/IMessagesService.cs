/*
 * Service over CstatMessagesVO entries. It adds creation with a generateError flag and a message
 * string lookup by cStat and MessageKindEnum. It also returns lists of codes filtered by an
 * allowed flag, for either one kind or several.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Messages
{
    /// <summary>
    /// Messages Service, as MessagesServiceImpl (015) implements it.
    /// </summary>
    public interface IMessagesService : IServiceBase<CstatMessagesVO>
    {
        CstatMessagesVO Create(CstatMessagesVO entity, bool generateError);
        string GetMessage(Int32 cstat, MessageKindEnum kind);
        List<int> GetCstatsByAllowed(bool allowed, List<MessageKindEnum> kinds);
        List<int> GetCstatsByAllowed(bool allowed, MessageKindEnum kind);
    }
}

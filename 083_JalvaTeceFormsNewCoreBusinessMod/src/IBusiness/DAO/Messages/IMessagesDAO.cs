/*
 * Adds to IDaoBase<CstatMessagesVO> a text lookup by cStat code and message kind, and two queries
 * for the cStat codes with a given allowed flag, one for a single kind and one for several kinds.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.DAO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Messages
{
    /// <summary>
    /// Data access of CstatMessagesVO, as MessagesDAOImpl (022) implements it.
    /// </summary>
    public interface IMessagesDAO : IDaoBase<CstatMessagesVO>
    {
        string GetMessageByCstatAndType(int cstat, MessageKindEnum kind);
        List<int> GetCstatsByAllowed(bool allowed, MessageKindEnum kind);
        List<int> GetCstatsByAllowed(bool allowed, List<MessageKindEnum> kinds);
    }
}

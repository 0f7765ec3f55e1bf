/*
 * Looks up cstat message rows (CstatMessagesVO) with NHibernate LINQ queries on the DAO's current
 * session. One method returns the message text for a cstat and message kind. Two overloads return
 * the cstat codes whose Allowed flag matches, filtered by a single kind or by a list of kinds.
 * Each method runs its own query and shares nothing but the session.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Messages;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Messages
{
    public class MessagesDAOImpl : DaoBase<CstatMessagesVO>, IMessagesDAO
    {
        public string GetMessageByCstatAndType(int cstat, MessageKindEnum kind)
        {

            try
            {
                // The enum is cast to short so it can be compared with the stored kind, which the
                // query casts the same way.
                var kindMessage = (short)kind;
                var query = CurrentSession.Query<CstatMessagesVO>()
                .Where(m => m.Cstat == cstat && (short)m.MessageKind == kindMessage);

                var msg = query.FirstOrDefault();

                // When no row matches, the result is an empty string rather than null; when
                // several match, the first row the database returns is used.
                return msg == null ? "" : msg.Message;
            }
            catch (Exception ex) { throw ex; }
        }

        public List<int> GetCstatsByAllowed(bool allowed, MessageKindEnum kind)
        {
            try
            {
                var query = CurrentSession.Query<CstatMessagesVO>()
                .Where(m => m.Allowed == allowed && (short)kind == (short)(m.MessageKind))
                .Select(m => m.Cstat);
                return query.ToList();
            }
            catch (Exception ex) { throw ex; }
        }

        public List<int> GetCstatsByAllowed(bool allowed, List<MessageKindEnum> kinds)
        {
            try
            {
                // The kinds list is passed into the query, which keeps rows whose kind is any
                // member of that list.
                var query = CurrentSession.Query<CstatMessagesVO>()
                .Where(m => m.Allowed == allowed && kinds.Contains( ( MessageKindEnum )m.MessageKind ))
                .Select(m => m.Cstat);
                return query.ToList();
            }
            catch (Exception ex) { throw ex; }
        }
    }
}

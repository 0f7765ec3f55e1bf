/*
 * Reads and removes log document messages, and stamps a log document's last interaction, through
 * the NHibernate session inherited from DaoBase. LINQ queries handle the reads, and HQL statements
 * run the bulk delete and update directly in the database.
 */
using NHibernate.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.LogDocument
{
    using System;
    using JalvaTec.eForms.New.Core.DAO;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
    using global::NHibernate;
    using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
    using System.Collections.Generic;
    using System.Linq;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;

    public class LogDocumentMessageDAOImpl : DaoBase<LogDocumentMessageVO>, ILogDocumentMessageDAO
    {
        public string FindMsgDescriptionByCode(long logDocID, int cStat, MessageKindEnum messageKind)
        {
            try
            {
                // Matches on code, document and kind together, then orders by descending Id, so
                // the first row is the match with the highest Id.
                var result = CurrentSession.Query<LogDocumentMessageVO>()
                   .Where(msg => msg.MessageCode == cStat && msg.Document.Id == logDocID && msg.Kind == messageKind)
                   .OrderByDescending(msg => msg.Id)
                   .Select(msg => msg.MessageDesc);

                // Returns null when no message matches.
                return result.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public IEnumerable<LogDocumentMessageVO> Get1000LogDocumentMessage()
        {
            // The query stays deferred and only runs when enumerated. With no ordering, the
            // database decides which 1000 rows come back.
            return CurrentSession.Query<LogDocumentMessageVO>()
                .Select(message => message).Take(1000);
        }

        public IEnumerable<LogDocumentMessageVO> GetMessagesByLogdocid(long logDocId)
        {
            var result = CurrentSession.Query<LogDocumentMessageVO>()
                .Where(message => message.Document.Id == logDocId);

            // ToList runs the query at once rather than on later enumeration.
            return result.ToList();
        }

        public void RemoveByLogDocIdHQL(long logDocId)
        {
            try
            {
                // A bulk HQL delete does not load or evict entities already held in the session.
                CurrentSession.CreateQuery("delete LogDocumentMessageVO ldm where ldm.LogDocId = :LogDocId")
                    .SetParameter("LogDocId", logDocId)
                    .ExecuteUpdate();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void UpdateLastInteraction(long logDocId, DateTime datetime)
        {
            // This targets LogDocumentVO, not the message entity.
            CurrentSession.CreateQuery("update LogDocumentVO set LastInteraction = :LastInteraction where Id = :Id")
                    .SetParameter("LastInteraction", datetime)
                    .SetParameter("Id", logDocId)
                    .ExecuteUpdate();
        }
    }
}

/*
 * Looks up one consult record by document key with Status 0, using the session from DaoBase, and
 * returns null when none matches.
 */
using System;
using System.Linq;

using NHibernate.Linq;

using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Filter.Filter;

using JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.Business.Model.Filter.Filter;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.SefazStatusConsult;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.SefazStatusConsult
{
    public class SefazStatusConsultDAOImpl : DaoBase<SefazStatusConsultVO>, ISefazStatusConsultDAO
    {
        public SefazStatusConsultVO FindRegisterPendingConsultByKey(String documentKey)
        {
            // The key must match the string exactly; when several rows qualify, FirstOrDefault
            // returns just one of them.
            IQueryable<SefazStatusConsultVO> iq = base.CurrentSession.Query<SefazStatusConsultVO>()
                .Where(d => d.DocumentKey == documentKey
                    && d.Status == 0);

            return iq.FirstOrDefault();
        }
    }
}

/*
 * Lists every status record with Status 0 whose KindFilial is 4 or 99, read through the session
 * that DaoBase provides.
 */
using System.Linq;
using System.Collections.Generic;

using NHibernate.Linq;

using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Filter.Filter;

using JalvaTec.eForms.New.Core.Business.Model.VO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.Business.Model.Filter.Filter;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.SefazServiceStatus {
    public class SefazServiceStatusDAOImpl : DaoBase<SefazServiceStatusVO>, ISefazServiceStatusDAO {
        public List<SefazServiceStatusVO> GetAllCTeUnprocessedItens() {
            // The OR is grouped so that Status 0 applies to both KindFilial values; ToList returns
            // an empty list when nothing matches.
            IQueryable<SefazServiceStatusVO> iq = base.CurrentSession.Query<SefazServiceStatusVO>()
                .Where(o => o.Status == 0 && (o.KindFilial == 4 || o.KindFilial == 99));

            return iq.ToList<SefazServiceStatusVO>();
        }
    }
}

/*
 * Service for SefazStatusConsultVO records whose base class handles generic persistence through
 * the injected DAO. A lookup of a pending consult by document key is added and forwarded unchanged
 * to the same DAO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazStatusConsult;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.SefazStatusConsult
{
    public class SefazStatusConsultServiceImpl : ServiceBase<SefazStatusConsultVO>, ISefazStatusConsultService
    {
        private ISefazStatusConsultDAO SefazStatusConsultDao;

        public SefazStatusConsultServiceImpl(ISefazStatusConsultDAO dao)
            : base(dao)
        {
            SefazStatusConsultDao = dao;
        }

        /// <summary>
        /// The key is passed through without trimming or validation.
        /// </summary>
        public SefazStatusConsultVO FindRegisterPendingConsultByKey(string documentKey)
        {
            return SefazStatusConsultDao.FindRegisterPendingConsultByKey(documentKey);
        }
    }
}

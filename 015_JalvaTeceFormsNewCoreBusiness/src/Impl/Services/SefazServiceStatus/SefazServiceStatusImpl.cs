/*
 * Service over SefazServiceStatusVO records. Generic persistence comes from the base class built
 * on the injected DAO, and the one added query, which returns unprocessed CTe items, forwards to
 * that same DAO.
 */
using System.Collections.Generic;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazServiceStatus;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.SefazServiceStatus
{
    public class SefazServiceStatusImpl : ServiceBase<SefazServiceStatusVO>, ISefazServiceStatus
    {
        private readonly ISefazServiceStatusDAO SefazServiceStatusDao;

        public SefazServiceStatusImpl(ISefazServiceStatusDAO dao)
            : base(dao)
        {
            SefazServiceStatusDao = dao;
        }
        /// <summary>
        /// The list is returned as the DAO builds it, with no filtering or ordering here.
        /// </summary>
        public List<SefazServiceStatusVO> GetAllCTeUnprocessedItens()
        {
            return SefazServiceStatusDao.GetAllCTeUnprocessedItens();
        }
    }
}

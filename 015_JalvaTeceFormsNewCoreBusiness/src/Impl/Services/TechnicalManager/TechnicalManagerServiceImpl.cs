/*
 * Service for TechnicalManagerVO records. Besides base-class persistence through the DAO, it looks
 * up a technical manager by cnpj, estateCode and job type, adding the global central-environment
 * flag so callers need not supply it.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.TechnicalManager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.TechnicalManager;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.TechnicalManager
{
    public class TechnicalManagerServiceImpl : ServiceBase<TechnicalManagerVO>, ITechnicalManagerService
    {
        private readonly ITechnicalManagerDAO TechnicalManagerDao;

        public TechnicalManagerServiceImpl(ITechnicalManagerDAO dao)
            : base(dao)
        {
            TechnicalManagerDao = dao;
        }

        /// <summary>
        /// The flag is read from GeneralSettings at each call rather than cached in the service.
        /// </summary>
        public TechnicalManagerVO GetTechnicalManager(string cnpj, int estateCode, TorrelioJobTypeEnum jobType)
        {
            return TechnicalManagerDao.GetTechnicalManager(cnpj, estateCode, jobType, JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient);
        }
    }
}

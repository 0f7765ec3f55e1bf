/*
 * Passes each call straight to LicenseClientDAOImpl, with arguments and results unchanged, so the
 * service adds no logic of its own. Because the DAO is built in the constructor, creating this
 * service also creates or selects the shared database context.
 */
using JalvaTec.License.Client.MDFe.DAO;
using JalvaTec.License.VO;
using System.Collections.Generic;

namespace JalvaTec.License.Client.MDFe.Service
{
    internal class LicenseClientServiceImpl : ILicenseClientService
    {
        #region DAO

        private ILicenseClientDAO _licenseDao;

        public LicenseClientServiceImpl()
        {
            _licenseDao = new LicenseClientDAOImpl();
        }

        #endregion

        public List<StatisticsVO> ConsultStatistics(int statisticLot)
        {
            return _licenseDao.ConsultStatistics(statisticLot);
        }

        public void UpdateProcessedStatistics(long lastId)
        {
            _licenseDao.UpdateProcessedStatistics(lastId);
        }

        public ConnectorProxy GetProxy()
        {
            return _licenseDao.GetProxy();
        }
    }
}

/*
 * Forwards each call unchanged to a DAO created in the constructor, so constructing the service
 * already sets up the LicenseContext database context.
 */
using JalvaTec.License.Client.CTe.DAO;
using JalvaTec.License.VO;
using System.Collections.Generic;

namespace JalvaTec.License.Client.CTe.Service
{
    internal class LicenseClientServiceImpl : ILicenseClientService
    {
        private readonly ILicenseClientDAO _licenseDao;

        public LicenseClientServiceImpl()
        {
            _licenseDao = new LicenseClientDAOImpl();
        }

        /// <summary>
        /// Returns the DAO's list as is: at most statisticLot rows, ordered by id.
        /// </summary>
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

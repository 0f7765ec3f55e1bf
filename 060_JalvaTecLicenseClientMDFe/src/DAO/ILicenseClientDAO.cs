/*
 * Database operations for MDFe statistics: fetching a lot, marking rows processed and reading
 * proxy settings.
 */
using System.Collections.Generic;
using JalvaTec.License.VO;

namespace JalvaTec.License.Client.MDFe.DAO
{
    internal interface ILicenseClientDAO
    {
        List<StatisticsVO> ConsultStatistics(int statisticLot);

        void UpdateProcessedStatistics(long lastId);

        ConnectorProxy GetProxy();
    }
}

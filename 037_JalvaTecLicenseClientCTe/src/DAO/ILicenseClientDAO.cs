/*
 * Declares the data access for CTe statistics lots: reading them, marking them processed, and
 * loading proxy settings.
 */
using JalvaTec.License.VO;
using System.Collections.Generic;

namespace JalvaTec.License.Client.CTe.DAO
{
    internal interface ILicenseClientDAO
    {
        List<StatisticsVO> ConsultStatistics(int statisticLot);
        void UpdateProcessedStatistics(long lastId);
        ConnectorProxy GetProxy();
    }
}

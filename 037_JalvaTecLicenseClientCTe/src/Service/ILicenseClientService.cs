/*
 * Declares the service the CTe controller calls; its three methods mirror the DAO's one for one.
 */
using JalvaTec.License.VO;
using System.Collections.Generic;

namespace JalvaTec.License.Client.CTe.Service
{
    internal interface ILicenseClientService
    {
        List<StatisticsVO> ConsultStatistics(int statisticLot);
        void UpdateProcessedStatistics(long lastId);
        ConnectorProxy GetProxy();
    }
}

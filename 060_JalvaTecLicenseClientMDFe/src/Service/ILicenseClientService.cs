/*
 * Service contract the controller calls to fetch MDFe statistics lots, mark them processed and
 * read proxy settings.
 */
using System.Collections.Generic;
using JalvaTec.License.VO;

namespace JalvaTec.License.Client.MDFe.Service
{
    internal interface ILicenseClientService
    {
        List<StatisticsVO> ConsultStatistics(int statisticLot);

        void UpdateProcessedStatistics(long lastId);

        ConnectorProxy GetProxy();

    }
}

/*
 * Public contract to process a statistics lot, record processed statistics and get a
 * ConnectorProxy.
 */
using JalvaTec.License.VO;

namespace JalvaTec.License.Client.Manager
{
    public interface ILicenseClient
    {
        void UpdateProcessedStatistics(ProcessStatisticVO processStatistic);

        ProcessStatisticVO Process(int statisticLot);

        ConnectorProxy GetProxy();
    }
}

using System;
using JalvaTec.eForms.VO.DbMaintenance;
using Xunit;

namespace JalvaTec.Tests
{
    // 053: the database maintenance statuses the console's maintenance tool (G20) shows.
    public class VOTests
    {
        [Fact]
        public void FragmentedIndexWarnsOnOrdinaryTablesAndIsCriticalOnCriticalOnes()
        {
            Assert.Equal(IndexStatus.Normal, new IndexVO { Fragmentation = 25, Table = new TableVO() }.Status);
            Assert.Equal(IndexStatus.Warning, new IndexVO { Fragmentation = 30, Table = new TableVO() }.Status);
            Assert.Equal(IndexStatus.Critical, new IndexVO { Fragmentation = 30, Table = new TableVO { Critical = true } }.Status);
        }

        [Fact]
        public void StatisticOlderThanTwoWeeksWarns()
        {
            Assert.Equal(StatisticStatus.Normal, new StatisticVO { StatisticDate = DateTime.Now.AddDays(-13), Table = new TableVO() }.Status);
            Assert.Equal(StatisticStatus.Warning, new StatisticVO { StatisticDate = DateTime.Now.AddDays(-15), Table = new TableVO() }.Status);
        }
    }
}

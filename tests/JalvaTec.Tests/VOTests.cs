/*
 * Checks how maintenance value objects derive a status from their numbers. It also checks that a
 * long cold filter text survives an XML round trip with compression under a forced code page. The
 * code-page test swaps a private static field of Encoding and restores it in finally, so it sits
 * in a collection of its own.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.CData;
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
            // Fragmentation 25 is normal and 30 is a warning, so the limit lies between them. A
            // table marked critical raises the same 30 to critical.
            Assert.Equal(IndexStatus.Normal, new IndexVO { Fragmentation = 25, Table = new TableVO() }.Status);
            Assert.Equal(IndexStatus.Warning, new IndexVO { Fragmentation = 30, Table = new TableVO() }.Status);
            Assert.Equal(IndexStatus.Critical, new IndexVO { Fragmentation = 30, Table = new TableVO { Critical = true } }.Status);
        }

        [Fact]
        public void StatisticOlderThanTwoWeeksWarns()
        {
            // Ages of 13 and 15 days bracket the two-week limit. Both are taken from DateTime.Now,
            // so the status is read against the current clock.
            Assert.Equal(StatisticStatus.Normal, new StatisticVO { StatisticDate = DateTime.Now.AddDays(-13), Table = new TableVO() }.Status);
            Assert.Equal(StatisticStatus.Warning, new StatisticVO { StatisticDate = DateTime.Now.AddDays(-15), Table = new TableVO() }.Status);
        }
    }
    // 053: a cold request's long filter text is sent gzip-compressed; on .NET Framework Encoding.Default is
    // the machine's ANSI code page (here Windows-1252), set for this case alone.
    [Collection("Machine code page")]
    public class CDATACodePageTests
    {
        [Fact]
        public void LongFilterTextKeepsCharactersOutsideTheMachineCodePage()
        {
            // The 10240 a characters make the text long enough to be sent compressed, and the tail
            // holds characters that Windows-1252 cannot encode.
            string filter = new string('a', 10240) + " Łódź – Ωmega 東京 café";
            var serializer = new XmlSerializer(typeof(ColdRequestDataVO));
            // Setting this private static field changes Encoding.Default for the whole process
            // until it is restored.
            FieldInfo defaultEncoding = typeof(Encoding).GetField("defaultEncoding", BindingFlags.Static | BindingFlags.NonPublic);
            Encoding saved = Encoding.Default;
            defaultEncoding.SetValue(null, Encoding.GetEncoding(1252));
            try
            {
                var xml = new StringWriter();
                serializer.Serialize(xml, new ColdRequestDataVO { MonitorFilter = new CDATA(filter) });
                Assert.Contains("compacted=\"true\"", xml.ToString());
                var read = (ColdRequestDataVO)serializer.Deserialize(new StringReader(xml.ToString()));
                // The text comes back equal, so no character was lost to the 1252 page.
                Assert.Equal(filter, read.MonitorFilter.Text);
            }
            finally
            {
                defaultEncoding.SetValue(null, saved);
            }
        }
    }

    /// <summary>
    /// Parallel runs are off because the swapped default encoding would reach any test running at
    /// the same time.
    /// </summary>
    [CollectionDefinition("Machine code page", DisableParallelization = true)]
    public class MachineCodePageCollection { }
}

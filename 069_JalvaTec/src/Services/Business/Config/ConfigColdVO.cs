/*
 * Holds the Cold settings, with package sizes and execution defaults set in the constructor, and
 * lets the server identifier be overridden from the machine registry.
 */
namespace JalvaTec.Services.Business.Config
{
    using System;
    using System.Xml.Serialization;
    using JalvaTec.Util.Manager;
    using JalvaTec.Util;
    using JalvaTec.eForms.Services.Business.Config;
    using Microsoft.Win32;

    public class ConfigColdVO
    {
        public ConfigDatabaseConnectionVO FileGeneratorDabaseConnection { get; set; }
        public string ServerId { get; set; }
        public int EmailAccountId { get; set; }
        public bool CompactCold { get; set; }
        public bool ReenvMonitor { get; set; }
        public bool AlwaysExecute { get; set; }
        public TimeSpan TimeStart { get; set; }
        public int ExecutionTime { get; set; }
        /// <summary>
        /// TimeStartString and TimeStart are separate stored values; nothing in this class keeps
        /// them in step.
        /// </summary>
        public String TimeStartString { get; set; }
        public bool FilterStatusDoc { get; set; }
        public bool UpdateReport { get; set; }
        public int nPDFPackage { get; set; }
        public int nXMLPackage { get; set; }
        public String DownloadsAddress { get; set; }

        public ConfigColdVO()
        {
            nXMLPackage = 2000;
            nPDFPackage = 300;
            ExecutionTime = 120;
            AlwaysExecute = true;
            FileGeneratorDabaseConnection = new ConfigDatabaseConnectionVO();
        }

        /// <summary>
        /// Reads "ColdServerIdentifier" under HKLM at the domain's virtual path plus "\Connector".
        /// A missing key or blank value keeps the current ServerId. Any other value replaces it and
        /// is returned; for example, stored "A" with registry "B" gives "B".
        /// </summary>
        public string GetLatestServerId()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", false);
            string serverId = key?.GetValue("ColdServerIdentifier", "").ToString();

            if (!String.IsNullOrWhiteSpace(serverId) && serverId != ServerId)
                ServerId = serverId;

            return ServerId;
        }
    }
}

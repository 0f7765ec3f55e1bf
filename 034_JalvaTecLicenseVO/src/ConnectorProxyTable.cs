/*
 * Defines the configuration package serialized under a ConfigLicensePackage root. It holds lists
 * of table names and registry keys, an on/off switch, an interval in days and the time of the last
 * transmission.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.License.VO
{
    [XmlRoot("ConfigLicensePackage")]
    public class ConfigLicensePackageVO
    {

        [XmlArrayItem("Table")]
        public List<TableConfigVO> TablesConfig { get; set; }
        
        [XmlArrayItem("RegKey")]
        public List<string> RegistryConfig { get; set; }

        /// <summary>
        /// Utilizado para ativar ou desativar a consulta na tabela configurada
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// Em dias
        /// </summary>
        public int ProcessInterval { get; set; }

        public DateTime LastTransmission { get; set; }

        public ConfigLicensePackageVO()
        {
            TablesConfig = new List<TableConfigVO>();
            RegistryConfig = new List<string>();
            Enable = true;
            ProcessInterval = 7;
            // Places LastTransmission exactly ProcessInterval days before now, so with the default
            // of 7 the last transmission plus the interval equals the creation time.
            LastTransmission = DateTime.Now.AddDays(-ProcessInterval);
        }

    }

    public class TableConfigVO
    {
        public string Name { get; set; }
    }

}

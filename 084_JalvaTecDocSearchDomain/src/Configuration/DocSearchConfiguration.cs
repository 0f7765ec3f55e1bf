using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JalvaTec.Security;

namespace JalvaTec.DocSearch.Domain.Configuration
{
    /// <summary>
    /// The settings of JalvaTec.DocSearch.config:
    /// &lt;DocSearchConfiguration workFolder="..."&gt;&lt;Item tableName=".." executionTime=".."&gt;
    /// &lt;ConnectionString/&gt;&lt;Provider/&gt;&lt;Assembly/&gt;&lt;SupportedType/&gt;&lt;/Item&gt;...&lt;/DocSearchConfiguration&gt;
    /// </summary>
    [XmlRoot("DocSearchConfiguration")]
    public class DocSearchConfiguration
    {
        public const string FileName = "JalvaTec.DocSearch.config";

        private static DocSearchConfiguration _instance = new DocSearchConfiguration();

        public static DocSearchConfiguration Instance => _instance;

        [XmlAttribute("workFolder")]
        public string WorkFolder { get; set; }

        [XmlElement("Item")]
        public List<DocSearchConfigurationItem> Items { get; set; } = new List<DocSearchConfigurationItem>();

        [XmlIgnore]
        public CertificatesConfigVO CertificatesConfiguration { get; set; }

        /// <summary>
        /// Reads the file (an empty path means JalvaTec.DocSearch.config in the application folder)
        /// into this instance; the certificate settings already set are kept.
        /// </summary>
        public void LoadConfiguration(string configPath)
        {
            if (string.IsNullOrEmpty(configPath))
                configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);

            DocSearchConfiguration loaded;
            using (var stream = File.OpenRead(configPath))
                loaded = (DocSearchConfiguration)new XmlSerializer(typeof(DocSearchConfiguration)).Deserialize(stream);

            WorkFolder = loaded.WorkFolder;
            Items = loaded.Items;
        }

        /// <summary>The first configured item that matches, or null.</summary>
        public static DocSearchConfigurationItem GetConfigurationItem(Func<DocSearchConfigurationItem, bool> predicate)
        {
            return Instance.Items.FirstOrDefault(predicate);
        }
    }
}

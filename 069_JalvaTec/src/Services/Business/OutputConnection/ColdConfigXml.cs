using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.Services.Business.OutputConnection
{
    /// <summary>
    /// The settings of a Cold connection kept as one XML text (CONFIGXML): the directory generator, the CSV report
    /// and the other options, the sections 083's ColdConfigXml keeps for the new engine. The connection DAO reads a
    /// text without a ColdConfigXml root as a bare DirectoryDocsGeneratorConfig.
    /// </summary>
    public class ColdConfigXml
    {
        public DirectoryDocsGeneratorConfig directoryDocsGeneratorConfig { get; set; }

        public CSVReportConfig csvReportConfig { get; set; }

        [XmlElement("otherConfig")]
        public OtherConfig OtherConfig { get; set; }

        /// <summary>Builds every section, so the config is whole even when the XML leaves sections out.</summary>
        public ColdConfigXml()
        {
            directoryDocsGeneratorConfig = new DirectoryDocsGeneratorConfig();
            csvReportConfig = new CSVReportConfig();
            OtherConfig = new OtherConfig();
        }
    }

    public class OtherConfig
    {
        public bool FillEmailRecipientAutomatic { get; set; }

        public bool StoreDeliveryReceiptImage { get; set; }
    }

    public class CSVReportConfig
    {
        public CSVReportConfig()
        {
            VisibleColumns = new List<string>();
        }

        public List<string> VisibleColumns { get; set; }
    }

    public class DirectoryDocsGeneratorConfig
    {
        public DirectoryDocsGeneratorConfig()
        {
            PdfConfig = new DirectoryDocsGeneratorPdfConfig();
            XmlConfig = new DirectoryDocsGeneratorXmlConfig();
        }

        public bool UseDirecotryDocsGenerator { get; set; }

        public String DocsSaveDirectory { get; set; }

        public bool SaveFilesHierarchically { get; set; }

        public DirectoryDocsGeneratorPdfConfig PdfConfig { get; set; }

        public DirectoryDocsGeneratorXmlConfig XmlConfig { get; set; }

        public bool SaveDocsInEventFolder { get; set; }

        public bool UseDocKeyAsFileName { get; set; }
    }

    public class DirectoryDocsGeneratorPdfConfig
    {
        public DirectoryDocsGeneratorPdfConfig()
        {
            DanfeDacteDamdfe = true;
            DocsAssociated = true;
        }

        public bool DanfeDacteDamdfe { get; set; }

        public bool DocsAssociated { get; set; }
    }

    public class DirectoryDocsGeneratorXmlConfig
    {
        private bool? _forbidden;

        /// <summary>All XML outputs are on by default; Forbidden follows Proc until it is set.</summary>
        public DirectoryDocsGeneratorXmlConfig()
        {
            SimplifiedNamespace = true;
            Proc = true;
            Canc = true;
            Event = true;
            Nullify = true;
        }

        public bool SimplifiedNamespace { get; set; }

        public bool Proc { get; set; }

        public bool Canc { get; set; }

        public bool Event { get; set; }

        public bool Nullify { get; set; }

        public bool Forbidden { get { return _forbidden == null ? Proc : (bool)_forbidden; } set { _forbidden = value; } }
    }
}

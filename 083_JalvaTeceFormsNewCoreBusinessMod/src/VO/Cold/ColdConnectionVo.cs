/*
 * Describes a Cold output connection and the settings it carries, plus the service-instance
 * records for Cold processing and file generation. ColdConnectionVO keeps its settings as a
 * ColdConfigXml object graph and exposes them as a single XML string through ConfigXml, so storing
 * and loading need only that string. The nested settings classes set their defaults in their
 * constructors, so a newly built graph has no null children. A connection's identity is its entity
 * Id.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Form;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.Model.Util;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Cold
{
    [Serializable]
    public class ColdConnectionVO : OutputConnectionVO, ICloneable
    {
        /// <summary>
        /// Sets the connection type to Cold and starts with a default settings graph, so ConfigXml
        /// can be read before any XML has been loaded.
        /// </summary>
        public ColdConnectionVO()
        {
            ConnectionType = OutputConnectionType.Cold;
            ColdConfig = new ColdConfigXml();
        }
        
        /// <summary>
        /// Database Connection String
        /// E.g.: Server=192.168.1.1\\SQLEXPRESS;Database=IntegraCold;User Id =sa;Password=&lt;password&gt;
        /// </summary>
        public virtual string DatabaseConnection { get; set; }

        /// <summary>
        /// Consult SEFAZ Web Service URL
        /// </summary>
        public virtual string WebServiceAddress { get; set; }

        /// <summary>
        /// Integration Form
        /// </summary>
        public virtual FormVO Formvo { get; set; }
        
        /// <summary>
        /// Integration Form identifier
        /// </summary>
        public virtual long? FormIdNullable { get; set; }

        /// <summary>
        /// Integration Form identifier    
        /// </summary>
        public virtual long FormId
        {
            // FormIdNullable holds the stored value; FormId maps any value of 0 or below to null,
            // and null back to 0, so setting -3 leaves FormIdNullable null and FormId reading 0.
            get { return (FormIdNullable.HasValue ? FormIdNullable.Value : 0); }
            set { FormIdNullable = (value > 0 ? new long?(value) : null); }
        }

        /// <summary>
        /// Database table name
        /// </summary>
        public virtual string Tablename { get; set; }

        /// <summary>
        /// Has the Buffer been Compiled?
        /// </summary>		
        public virtual int Compiled { get; set; }

        /// <summary>
        /// Metadata file
        /// </summary>
        public virtual string MetadataFile { get; set; }

        /// <summary>
        /// Provider kind of the Database connector
        /// </summary>
        public virtual DBProvidersEnum ProviderKind { get; set; }

        /// <summary>
        /// Database Connection String
        /// E.g.: Server=192.168.1.1\\SQLEXPRESS;Database=IntegraCold;User Id =sa;Password=&lt;password&gt;
        /// </summary>
        public virtual string WsDatabaseConnection { get; set; }

        /// <summary>
        /// Provider kind of the Database connector to store the event
        /// </summary>
        public virtual DBProvidersEnum WsProviderKind { get; set; }


        /// <summary>
        /// Store Nullify Docs in Database?
        /// </summary>
        public virtual bool StoreNullifyDocs { get; set; }

        public virtual ColdConfigXml ColdConfig { get; set; }

        /// <summary>
        /// Serialized view of ColdConfig, rebuilt from the object on every read, so changes to
        /// ColdConfig show up here without setting this property again.
        /// </summary>
        public virtual string ConfigXml
        {
            get
            {
                return SerializeHelper.Serialize(ColdConfig, false);
            }
            set
            {
                // Text that contains a <ColdConfigXml element is read as the whole settings graph.
                // Any other text, empty text included, is read as a lone
                // DirectoryDocsGeneratorConfig and wrapped in a new ColdConfigXml whose CSV and
                // other settings keep their defaults.
                if (!String.IsNullOrEmpty(value) && value.Contains("<ColdConfigXml"))
                    ColdConfig = String.IsNullOrEmpty(value) ? new ColdConfigXml() : (ColdConfigXml)SerializeHelper.Deserialize(value, typeof(ColdConfigXml));
                else
                    ColdConfig = new ColdConfigXml() {directoryDocsGeneratorConfig = (DirectoryDocsGeneratorConfig)SerializeHelper.Deserialize(value, typeof(DirectoryDocsGeneratorConfig)) };
                    
            }
        }

        /// <summary>
        /// Two connections are equal when both are ColdConnectionVO with the same Id, whatever
        /// their other fields hold; GetHashCode hashes only Id, so hashed collections agree with
        /// this.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            ColdConnectionVO other = obj as ColdConnectionVO;

            if (other == null)
                return false;

            return Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares ColdConfig, Formvo and the other
        /// reference members with the original; changing a nested setting on one changes it on
        /// both.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Root of the Cold settings XML; the other-settings branch is written under the element name
    /// otherConfig, while the other two branches keep their property names.
    /// </summary>
    public class ColdConfigXml
    {
        public DirectoryDocsGeneratorConfig directoryDocsGeneratorConfig { get; set; }

        public CSVReportConfig csvReportConfig { get; set; }

        [XmlElement("otherConfig")]
        public OtherConfig OtherConfig { get; set; }

        /// <summary>
        /// Creates all three branches so callers can set nested flags without null checks.
        /// </summary>
        public ColdConfigXml()
        {
            directoryDocsGeneratorConfig = new DirectoryDocsGeneratorConfig();
            csvReportConfig = new CSVReportConfig();
            this.OtherConfig = new OtherConfig();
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
            // Starts with an empty column list rather than null.
            VisibleColumns = new System.Collections.Generic.List<string>();
        }

        public System.Collections.Generic.List<string> VisibleColumns { get; set; }
    }

    public class DirectoryDocsGeneratorConfig
    {
        /// <summary>
        /// Directory output starts switched off, with flat saving and default PDF and XML
        /// sub-settings; DocsSaveDirectory is left null.
        /// </summary>
        public DirectoryDocsGeneratorConfig()
        {
            UseDirecotryDocsGenerator = false;
            SaveFilesHierarchically = false;
            PdfConfig = new DirectoryDocsGeneratorPdfConfig();
            XmlConfig = new DirectoryDocsGeneratorXmlConfig();
            SaveDocsInEventFolder = false;
            UseDocKeyAsFileName = false;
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
        /// <summary>
        /// Both PDF options start on.
        /// </summary>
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
        [XmlIgnore]
        private bool? _forbidden;

        /// <summary>
        /// Every XML option starts on, and Forbidden starts unset so that it follows Proc.
        /// </summary>
        public DirectoryDocsGeneratorXmlConfig()
        {
            SimplifiedNamespace = true;
            Proc = true;
            Canc = true;
            Event = true;
            Nullify = true;
            _forbidden = null;
        }

        public bool SimplifiedNamespace { get; set; }
        
        public bool Proc { get; set; }
        
        public bool Canc { get; set; }
        
        public bool Event { get; set; }

        public bool Nullify { get; set; }

        /// <summary>
        /// Until a value is assigned, Forbidden reads the current Proc value, so Proc false gives
        /// Forbidden false; after any assignment it keeps its own value even when Proc changes.
        /// </summary>
        public bool Forbidden { get { return _forbidden == null ? Proc : (bool)_forbidden; } set { _forbidden = value; } }

    }

    public class ColdFileGeneratorInstanceVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        /// <summary>
        /// Starts with one thread and a service name built from a fixed base name through
        /// DomainHelper.AddDomainToServiceName.
        /// </summary>
        public ColdFileGeneratorInstanceVO()
        {
            ThreadCount = 1;

            ServiceName = JalvaTec.eForms.New.Core.Util.DomainHelper.AddDomainToServiceName("JalvaTeceFormsColdFileGeneratorServiceID");
        }

        public virtual String Name { get; set; }

        public virtual ColdFileGeneratorFileType Kind { get; set; }

        public virtual String ServerName { get; set; }

        public virtual String ServiceName { get; set; }

        public virtual bool Registered { get; set; }

        public virtual Int64 ControlId { get; set; }

        public virtual Int16 ThreadCount { get; set; }
    }


    public class ColdInstanceVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        /// <summary>
        /// Builds the default service name the same way as the file-generator record, from its own
        /// base name; here Registered is a short, not a bool.
        /// </summary>
        public ColdInstanceVO()
        {
            ServiceName = JalvaTec.eForms.New.Core.Util.DomainHelper.AddDomainToServiceName("JalvaTeceFormsColdProcessorServiceID");
        }

        public virtual String Name { get; set; }

        public virtual String WorkPath { get; set; }

        public virtual String ServiceName { get; set; }

        public virtual Int16 Registered { get; set; }

        public virtual Int64 ControlId { get; set; }
    }
}

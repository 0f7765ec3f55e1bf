/*
 * XML-backed configuration for a database integration. DatabaseIntegrationXmlConfigVO is the
 * XmlSerializer root, with a version attribute and one fields element. DatabaseIntegrationFieldsVO
 * holds the connection, table, provider, file and encoding settings and a set of boolean switches.
 * DatabaseIntegrationVO stores that object in Config and exposes it as a string through XmlData,
 * which serializes on every read and rebuilds Config on every write. Changing an element name here
 * changes which stored XML documents still load.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Model.Util;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Integration
{
    /// <summary>
    /// The root element must be named databaseIntegration; a document with another root name fails
    /// to deserialize into this type.
    /// </summary>
    [XmlRoot(ElementName = "databaseIntegration")]
    public class DatabaseIntegrationXmlConfigVO
    {
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "fields")]
        public DatabaseIntegrationFieldsVO Fields { get; set; }
    }

    public class DatabaseIntegrationFieldsVO
    {
        #region Construtores

        /// <summary>
        /// XmlSerializer runs this parameterless constructor before it applies the elements it
        /// finds, so any flag missing from stored XML keeps the value set here. RemoveTimeZone
        /// starts false and all sixteen IntegrateReturn flags start true. For example, XML with
        /// only integrateReturnPrint set to false gives Print false and the other fifteen flags
        /// true.
        /// </summary>
        public DatabaseIntegrationFieldsVO()
        {
            RemoveTimeZone = false;
            IntegrateReturnSend = true;
            IntegrateReturnNullify = true;
            IntegrateReturnDPEC = true;
            IntegrateReturnError = true;
            IntegrateReturnProcEvent = true;
            IntegrateReturnCancCut = true;
            IntegrateReturnConsDest = true;
            IntegrateReturnCancel = true;
            IntegrateReturnPrint = true;
            IntegrateReturnRelated = true;
            IntegrateReturnEvent = true;
            IntegrateReturnADe = true;
            IntegrateReturnEPEC = true;
            IntegrateReturnAuditorNFe = true;
            IntegrateReturnDFe = true;
            IntegrateReturnConsNaoEnc = true;
        }

        #endregion

        #region Atributos

        [XmlElement(ElementName = "connectionString")]
        public String ConnectionString { get; set; }

        [XmlElement(ElementName = "tableName")]
        public String TableName { get; set; }

        [XmlElement(ElementName = "dataBaseProvider")]
        public String DataBaseProvider { get; set; }

        [XmlElement(ElementName = "filepath")]
        public string Filepath { get; set; }

        [XmlElement(ElementName = "typeFile")]
        public string TypeFile { get; set; }

        [XmlElement(ElementName = "encoding")]
        public string Encoding { get; set; }

        /// <summary>
        /// Has no XmlIgnore, so XmlSerializer always writes this element, even while it is false.
        /// </summary>
        [XmlElement(ElementName = "removeTimeZone")]
        public bool RemoveTimeZone { get; set; }

        [XmlElement(ElementName = "integrateReturnSend")]
        public bool IntegrateReturnSend { get; set; }

        [XmlElement(ElementName = "integrateReturnNullify")]
        public bool IntegrateReturnNullify { get; set; }

        [XmlElement(ElementName = "integrateReturnDPEC")]
        public bool IntegrateReturnDPEC { get; set; }

        [XmlElement(ElementName = "integrateReturnError")]
        public bool IntegrateReturnError { get; set; }

        [XmlElement(ElementName = "integrateReturnProcEvent")]
        public bool IntegrateReturnProcEvent { get; set; }

        [XmlElement(ElementName = "integrateReturnCancCut")]
        public bool IntegrateReturnCancCut { get; set; }

        [XmlElement(ElementName = "integrateReturnConsDest")]
        public bool IntegrateReturnConsDest { get; set; }

        [XmlElement(ElementName = "integrateReturnCancel")]
        public bool IntegrateReturnCancel { get; set; }

        [XmlElement(ElementName = "integrateReturnPrint")]
        public bool IntegrateReturnPrint { get; set; }

        [XmlElement(ElementName = "integrateReturnRelated")]
        public bool IntegrateReturnRelated { get; set; }

        [XmlElement(ElementName = "integrateReturnEvent")]
        public bool IntegrateReturnEvent { get; set; }

        [XmlElement(ElementName = "integrateReturnADe")]
        public bool IntegrateReturnADe { get; set; }

        [XmlElement(ElementName = "integrateReturnEPEC")]
        public bool IntegrateReturnEPEC { get; set; }

        [XmlElement(ElementName = "integrateReturnAuditorNFe")]
        public bool IntegrateReturnAuditorNFe { get; set; }

        [XmlElement(ElementName = "integrateReturnDFe")]
        public bool IntegrateReturnDFe { get; set; }

        [XmlElement(ElementName = "integrateReturnConsNaoEnc")]
        public bool IntegrateReturnConsNaoEnc { get; set; }

        /// <summary>
        /// The constructor does not set this member, so it starts at the enum's zero value;
        /// XmlSerializer writes and reads it by enum member name.
        /// </summary>
        [XmlElement(ElementName = "schemaErrorIntegrationType")]
        public SchemaErrorIntegrationTypeEnum SchemaErrorIntegrationType { get; set; }

        #endregion
    }

    public class DatabaseIntegrationVO : IntegrationVO
    {
        #region Public

        public virtual DatabaseIntegrationXmlConfigVO Config { get; set; }

        /// <summary>
        /// Has no backing field: each read serializes the current Config again, and each write
        /// replaces Config with a new object, so edits made to an earlier Config instance are not
        /// carried over.
        /// </summary>
        public virtual String XmlData
        {
            get
            {
                // Passes true as the second argument, while DefaultIntegrationVO passes false for
                // the same call.
                return SerializeHelper.Serialize(Config, true);
            }
            set
            {
                // The cast assumes that Deserialize returns a DatabaseIntegrationXmlConfigVO for
                // this target type.
                Config = (DatabaseIntegrationXmlConfigVO)SerializeHelper.Deserialize(value, typeof(DatabaseIntegrationXmlConfigVO));
            }
        }
        #endregion
        #region Construtores

        public DatabaseIntegrationVO()
        {
            // Sets the same IntegrationType.Default value that DefaultIntegrationVO uses.
            Type = IntegrationType.Default;
        }
        #endregion
    }
}

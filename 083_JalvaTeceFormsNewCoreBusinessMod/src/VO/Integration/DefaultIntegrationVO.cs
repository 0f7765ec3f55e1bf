/*
 * Integration whose settings live in a DefaultIntegrationXmlConfigVO under the root element
 * defaultIntegration. XmlData turns Config into a string on each read and builds a new Config from
 * the string on each write, calling SerializeHelper with false as its second argument.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Model.Util;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Integration
{
    [XmlRoot(ElementName = "defaultIntegration")]
    public class DefaultIntegrationXmlConfigVO
    {
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "fields")]
        public DefaultIntegrationFieldsVO Fields { get; set; }
    }

    public class DefaultIntegrationVO : IntegrationVO
    {
        #region Public

        public virtual DefaultIntegrationXmlConfigVO Config { get; set; }

        public virtual String XmlData
        {
            get
            {
                return SerializeHelper.Serialize(Config, false);
            }
            set
            {
                // A write replaces Config entirely, so earlier references to the old config object
                // keep their old values.
                Config = (DefaultIntegrationXmlConfigVO)SerializeHelper.Deserialize(value, typeof(DefaultIntegrationXmlConfigVO));
            }
        }
        #endregion
        #region Construtores

        public DefaultIntegrationVO()
        {
            Type = IntegrationType.Default;
        }
        #endregion
    }
}

using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    /// <summary>
    /// Model of Ade XML
    /// </summary>
    [XmlRoot("ConfigADeVO")]
    public class ParametersADeXmlConfigVO
    {
        /// <summary>
        /// Web Service of production enviroment 
        /// </summary>
        public ADeWebServices WebServicesProduction { get; set; }

        /// <summary>
        /// Web Service of homologation enviroment
        /// </summary>
        public ADeWebServices WebServicesHomolog { get; set; }

        /// <summary>
        /// Both environments start as empty URL sets, so neither is null after deserialization
        /// leaves one out.
        /// </summary>
        public ParametersADeXmlConfigVO()
        {
            WebServicesHomolog = new ADeWebServices();
            WebServicesProduction = new ADeWebServices();
        }
    }

    /// <summary>
    /// ADe XML
    /// </summary>
    public class ADeWebServices
    {
        /// <summary>
        /// URL for Status Operation
        /// </summary>
        public string StatusUrl { get; set; }

        /// <summary>
        /// URL for Send Operation
        /// </summary>
        public string SendUrl { get; set; }

        /// <summary>
        /// URL for Consulta Operation
        /// </summary>
        public string ConsultUrl { get; set; }

        /// <summary>
        /// URL for Return operation
        /// </summary>
        public string ReturnUrl { get; set; }

        /// <summary>
        /// Status Version
        /// </summary>
        public string StatusVersion { get; set; }

        /// <summary>
        /// Send Version
        /// </summary>
        public string SendVersion { get; set; }

        /// <summary>
        /// Consult Version
        /// </summary>
        public string ConsultVersion { get; set; }

        /// <summary>
        /// Return Version
        /// </summary>
        public string ReturnVersion { get; set; }
    }

    /// <summary>
    /// Typed parameter entity for the B2B settings XML.
    /// </summary>
    public class ParametersB2BVO : AbstractParametersVO<ParametersB2BXmlConfigVO>
    {
    }
}

using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.DestConsult
{
    /// <summary>
    /// Request of consult destination
    /// </summary>
    [XmlRoot(ElementName = "consNFeDest")]
    public class ConsNFeDestVO
    {
        /// <summary>
        /// Version Xml
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao;

        /// <summary>
        /// Environment type
        /// <para>Tag: tpAmb</para>
        /// </summary>
        [XmlElement(ElementName = "tpAmb")]
        public string tpAmb;

        /// <summary>
        /// Requested service
        /// <para>Tag: xServ</para>
        /// </summary>
        [XmlElement(ElementName = "xServ")]
        public string xServ;

        /// <summary>
        /// Company CNPJ 
        /// <para>Tag: CNPJ</para>
        /// </summary>
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj;

        /// <summary>
        /// Consultado document
        /// <para>Tag: indNFe</para>
        /// </summary>
        [XmlElement(ElementName = "indNFe")]
        public string indNFe;

        /// <summary>
        /// Emissor Company
        /// <para>Tag: indEmi</para>
        /// </summary>
        [XmlElement(ElementName = "indEmi")]
        public string indEmi;

        /// <summary>
        /// Last NSU
        /// <para>Tag: ultNSU</para>
        /// </summary>
        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU;
    }
}

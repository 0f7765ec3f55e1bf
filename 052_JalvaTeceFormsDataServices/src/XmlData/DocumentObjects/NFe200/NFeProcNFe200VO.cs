/*
 * Maps an nfeProc document. The root holds a versao attribute and two children. NFe only wraps
 * infNFe, which maps to NFeInfNFe200VO. protNFe has an infProt child that carries an Id attribute
 * and nine string fields. Either child is left out when its field is null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    /// <summary>
    /// Gives the root element the name nfeProc when this type is the top of a serialized document.
    /// </summary>
    [XmlRoot(ElementName="nfeProc")]
    public class NFeProcNFe200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName="NFe")]
        public NFeNFe200VO NFe;
        [XmlElement(ElementName="protNFe")]
        public NFeProtNFe200VO protNFe;
    }
    public class NFeNFe200VO : XmlDataBaseClass
    {
        [XmlElement(ElementName="infNFe")]
        public NFeInfNFe200VO infNFe;
    }
    public class NFeProtNFe200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName="infProt")]
        public NFeInfProt200VO infProt;
    }

    public class NFeInfProt200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="Id")]
        public string Id = String.Empty;
        public string tpAmb = String.Empty;
        public string verAplic = String.Empty;
        public string chNFe = String.Empty;
        public string dhRecbto = String.Empty;
        public string nProt = String.Empty;
        public string digVal = String.Empty;
        public string cStat = String.Empty;
        public string xMotivo = String.Empty;
    }

}

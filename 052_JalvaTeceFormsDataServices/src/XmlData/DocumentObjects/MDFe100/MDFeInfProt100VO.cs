/*
 * Protocol info: Id is written as an attribute and the other status fields, tpAmb, verAplic,
 * chMDFe, dhRecbto, nProt, digVal, cStat and xMotivo, as elements; MDFeProtMDFe100VO holds it as
 * infProt.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeInfProt100VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public String Id = String.Empty;
        public String tpAmb = String.Empty;
        public String verAplic = String.Empty;
        public String chMDFe = String.Empty;
        public String dhRecbto = String.Empty;
        public String nProt = String.Empty;
        public String digVal = String.Empty;
        public String cStat = String.Empty;
        public String xMotivo = String.Empty;
    }
}

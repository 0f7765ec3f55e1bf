/*
 * Wrapper tree rooted at the cteProc103 element. The root contains CTe, which wraps infCte, and
 * protCTe, which wraps infProt. CTe is written before protCTe, each only when not null; infProt
 * carries Id as an attribute and its other fields as elements.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    [XmlRoot(ElementName = "cteProc103")]
    public class CTeProcCTe103VO: XmlDataBaseClass
    {
        [XmlElement(ElementName = "CTe")]
        public CTeCTe103VO CTe;
        [XmlElement(ElementName = "protCTe")]
        public CTeProtCTe103VO protCTe;
    }

    public class CTeCTe103VO: XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCte")]
        public CTeInfCTe103VO infCte;
    }

    public class CTeProtCTe103VO: XmlDataBaseClass
    {
        [XmlElement(ElementName = "infProt")]
        public CTeInfProt103VO infProt;
    }

    public class CTeInfProt103VO: XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        public string tpAmb = String.Empty;
        public string verAplic = String.Empty;
        public string chCTe = String.Empty;
        public string dhRecbto = String.Empty;
        public string nProt = String.Empty;
        public string digVal = String.Empty;
        public string cStat = String.Empty;
        /// <summary>
        /// XmlElement renames xMoti103VO to xMotivo, so the field name never appears in the XML.
        /// </summary>
        [XmlElement(ElementName = "xMotivo")]
        public string xMoti103VO = String.Empty;
    }
}

/*
 * Maps the pgto list to repeated pgto elements, each with nPag and idTransacao as attributes and
 * three child elements.
 */
using System;
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTePgtoVinc400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "pgto", Type = typeof(CTePgtoVincPgto400VO))]
        public ArrayList pgto = new ArrayList();
    }

    public class CTePgtoVincPgto400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Attributes go on the pgto start tag regardless of field order; only tpMeioPgto,
        /// CNPJReceb and CNPJBasePSP become children.
        /// </summary>
        [XmlAttribute(AttributeName = "nPag")]
        public string nPag = string.Empty;
        [XmlAttribute(AttributeName = "idTransacao")]
        public string idTransacao = string.Empty;
        public string tpMeioPgto = string.Empty;
        public string CNPJReceb = string.Empty;
        public string CNPJBasePSP = string.Empty;
    }
}

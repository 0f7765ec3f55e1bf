/*
 * XML request type and consultation object for the NF-e recipient consultation service.
 * ConsNFeDestVO maps its string fields to the consNFeDest root's versao attribute and its child
 * elements. DestConsultVO sets WSKind to the recipient consult kind, leaves ConsultItem null and
 * stamps LastConsultation with the construction time rather than an hour earlier.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.EntryDestConsult.DestConsult
{
    #region Classes utilizadas no XML para consulta ao webservice de detalhamento NF-e

    [XmlRoot(ElementName = "consNFeDest")]
    public class ConsNFeDestVO
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao;

        [XmlElement(ElementName = "tpAmb")]
        public string tpAmb;

        [XmlElement(ElementName = "xServ")]
        public string xServ;

        /// <summary>
        /// The field is named Cnpj but is written as the upper-case CNPJ element.
        /// </summary>
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj;

        [XmlElement(ElementName = "indNFe")]
        public string indNFe;

        [XmlElement(ElementName = "indEmi")]
        public string indEmi;

        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU;
    }
    #endregion

    public class DestConsultVO : AbstractEntryConsultVO
    {
        public DestConsultVO()
        {
            this.ConsultItem = null;
            this.WSKind = WSConsultKindEnum.WSDestConsult;
            this.LastConsultation = DateTime.Now;
        }

        public ConsNFeDestVO ConsultItem { get; set; }
    }
}

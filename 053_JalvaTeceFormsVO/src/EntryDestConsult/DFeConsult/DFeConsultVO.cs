/*
 * XML request types and a consultation object for the DFe distribution service. ConsDistDFeVO
 * serializes to a distDFeInt root with a versao attribute and one child element per field.
 * XmlSerializer omits null fields, so only the query forms that are set (distNSU, consNSU or
 * consChNFe) appear in the output. DFeConsultVO sets WSKind to the DFe consult kind and backdates
 * LastConsultation.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.EntryDestConsult.DFeConsult
{
    #region Classes utilizadas no XML para consulta ao webservice DFe

    [XmlRoot(ElementName = "distDFeInt")]
    public class ConsDistDFeVO
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao;

        [XmlElement(ElementName = "tpAmb")]
        public string tpAmb;

        [XmlElement(ElementName = "cUFAutor")]
        public string cUFAutor;

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ;

        [XmlElement(ElementName = "CPF")]
        public string CPF;

        /// <summary>
        /// The three query forms are independent fields, and nothing here stops more than one from
        /// being set at once.
        /// </summary>
        [XmlElement(ElementName = "distNSU")]
        public distNSUVO distNSU;

        [XmlElement(ElementName = "consNSU")]
        public consNSUVO consNSU;

        [XmlElement(ElementName = "consChNFe")]
        public consChNFe consChNFe;
    }

    public class distNSUVO
    {
        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU;
    }

    public class consNSUVO
    {
        [XmlElement(ElementName = "NSU")]
        public string NSU;
    }

    public class consChNFe
    {
        [XmlElement(ElementName = "chNFe")]
        public string chNFe;
    }
    #endregion

    public class DFeConsultVO : AbstractEntryConsultVO
    {
        public DFeConsultVO()
        {
            // The request body starts unset and is assigned separately.
            this.ConsultItem = null;
            this.WSKind = WSConsultKindEnum.WSDFeConsult;
            // Built one hour in the past, so LastConsultation reads an hour before the
            // construction time.
            this.LastConsultation = DateTime.Now.AddHours(-1);
        }

        public ConsDistDFeVO ConsultItem { get; set; }
        
        public long ProcessDataId { get; set; }
    }
}

/*
 * Ties the document blocks together under one object. versao and Id map to XML attributes, and
 * every other member becomes a child element. Single blocks start null and are omitted until
 * assigned, while the autXML and det lists start empty. Fields with an XmlElement attribute keep
 * their element name if the field is renamed.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeInfNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Written as attributes on this object's own element, not as children; both start empty.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        [XmlElement(ElementName = "ide")]
        public NFeIDE400VO ide;
        [XmlElement(ElementName = "emit")]
        public NFeEmit400VO emit;
        [XmlElement(ElementName = "avulsa")]
        public NFeAvulsa400VO avulsa;
        [XmlElement(ElementName = "dest")]
        public NFeDest400VO dest;
        [XmlElement(ElementName = "retirada")]
        public NFeRetirada400VO retirada;
        [XmlElement(ElementName = "entrega")]
        public NFeEntrega400VO entrega;
        [XmlElement(ElementName = "autXML", Type = typeof(NFeAutXML400VO))]
        public ArrayList autXML = new ArrayList();
        /// <summary>
        /// Each NFeDet400VO item becomes a det element; an item of any other type makes
        /// XmlSerializer throw when writing.
        /// </summary>
        [XmlElement(ElementName = "det", Type = typeof(NFeDet400VO))]
        public ArrayList det = new ArrayList();
        [XmlElement(ElementName = "total")]
        public NFeTotal400VO total;
        [XmlElement(ElementName = "transp")]
        public NFeTransp400VO transp;
        [XmlElement(ElementName = "cobr")]
        public NFeCobranca400VO cobr;
        [XmlElement(ElementName = "pag")]
        public NFePag400VO pag;
        [XmlElement(ElementName = "infIntermed")]
        public NFeInfIntermed400VO infIntermed;
        [XmlElement(ElementName = "gPgtoVinc")]
        public NFegPgtoVinc400VO gPgtoVinc;
        [XmlElement(ElementName = "infAdic")]
        public NFeInfAdic400VO infAdic;
        [XmlElement(ElementName = "exporta")]
        public NFeExporta400VO exporta;
        [XmlElement(ElementName = "compra")]
        public NFeCompra400VO compra;
        [XmlElement(ElementName = "cana")]
        public NFeCana400VO cana;
        [XmlElement(ElementName = "agropecuario")]
        public NFeAgropecuario400VO agropecuario;
    }
}

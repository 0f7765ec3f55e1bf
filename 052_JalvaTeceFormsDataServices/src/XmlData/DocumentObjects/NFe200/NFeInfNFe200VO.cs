/*
 * Maps the infNFe element that NFeNFe200VO wraps. versao and Id are written as attributes. Every
 * other field is a child element named by its attribute and written in declaration order, from ide
 * through cana. Nested groups left null are omitted, so a caller fills only the groups it needs.
 * Each det item becomes its own det element between entrega and total.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    public class NFeInfNFe200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="versao")]
        public string versao = String.Empty;
        [XmlAttribute(AttributeName="Id")]
        public string Id = String.Empty;
        [XmlElement(ElementName="ide")]
        public NFeIDE200VO ide;
        [XmlElement(ElementName="emit")]
        public NFeEmit200VO emit;
        [XmlElement(ElementName="avulsa")]
        public NFeAvulsa200VO avulsa;
        [XmlElement(ElementName = "dest")]
        public NFeDest200VO dest;
        [XmlElement(ElementName="retirada")]
        public NFeRetirada200VO retirada;
        [XmlElement(ElementName="entrega")]
        public NFeEntrega200VO entrega;
        /// <summary>
        /// Items must be NFeDet200VO. The field initializer creates the list, so callers can add
        /// items without a null check.
        /// </summary>
        [XmlElement(ElementName="det", Type=typeof(NFeDet200VO))]
        public ArrayList det = new ArrayList();
        [XmlElement(ElementName="total")]
        public NFeTotal200VO total;
        [XmlElement(ElementName="transp")]
        public NFeTransp200VO transp;
        [XmlElement(ElementName="cobr")]
        public NFeCobranca200VO cobr;
        [XmlElement(ElementName="infAdic")]
        public NFeInfAdic200VO infAdic;
        [XmlElement(ElementName="exporta")]
        public NFeExporta200VO exporta;
        [XmlElement(ElementName="compra")]
        public NFeCompra200VO compra;
        [XmlElement(ElementName="cana")]
        public NFeCana200VO cana;
    }
}

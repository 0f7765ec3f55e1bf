/*
 * Maps one product line to XML with XmlSerializer. The scalar fields are strings that start empty
 * and are written in declaration order. As a result, the repeated DI elements fall between indTot
 * and xPed, and the med and arma items fall between veicProd and comb. veicProd and comb are
 * single groups that are left out when null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    /// <summary>
    /// Product line; veicProd, med, arma and comb follow the product and order fields, in the
    /// layout's order.
    /// </summary>
    public class NFeProduct200VO : XmlDataBaseClass
    {
        public string cProd = String.Empty;
        public string cEAN = String.Empty;
        public string xProd = String.Empty;
        public string NCM = String.Empty;
        public string EXTIPI = String.Empty;
        public string CFOP = String.Empty;
        public string uCom = String.Empty;
        public string qCom = String.Empty;
        public string vUnCom = String.Empty;
        public string vProd = String.Empty;
        public string cEANTrib = String.Empty;
        public string uTrib = String.Empty;
        public string qTrib = String.Empty;
        public string vUnTrib = String.Empty;
        public string vFrete = String.Empty;
        public string vSeg = String.Empty;
        public string vDesc = String.Empty;
        public string vOutro = String.Empty;
        public string indTot = String.Empty;
        /// <summary>
        /// Items must be NFeDI200VO. Each becomes a sibling DI element with no wrapper, and an
        /// empty list writes none.
        /// </summary>
        [XmlElement(ElementName="DI", Type=typeof(NFeDI200VO))]
        public ArrayList DI = new ArrayList();
        public string xPed = String.Empty;
        public string nItemPed = String.Empty;
        public string nFCI = String.Empty;
        public NFeVeicProd200VO veicProd;
        [XmlElement(ElementName="med", Type=typeof(NFeMed200VO))]
        public ArrayList med = new ArrayList();
        [XmlElement(ElementName="arma", Type=typeof(NFeArma200VO))]
        public ArrayList arma = new ArrayList();
        public NFeComb200VO comb;
        /// <summary>
        /// Unlike the other lists, this one has no XmlElement attribute, so XmlSerializer writes it
        /// as a dynamicField wrapper element holding its items. An item of a type the serializer
        /// was not told about makes serialization fail.
        /// </summary>
        public ArrayList dynamicField = new ArrayList();
    }
}

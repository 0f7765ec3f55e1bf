/*
 * Plain classes mapped by XmlSerializer. Fields are written as child elements in declaration
 * order. Each ArrayList whose XmlElement attribute names an item type is written as repeated flat
 * elements of that name, with no wrapper. The nesting runs from a document (infNF, infNFe or
 * infOutros) to its cargo units and transport units. A transport unit holds seals and cargo units,
 * and a cargo unit holds seals. One class serves a cargo unit both directly under a document and
 * inside a transport unit.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
    /// <summary>
    /// Documents of the cargo in the 3.00 layout (infNF, infNFe, infOutros) and their cargo and
    /// transport units; the groups are the same as in the 4.00 layout (CTeInfCTeNorm400VO.cs).
    /// </summary>
    public class CTeInfNF300VO : XmlDataBaseClass
    {
        /// <summary>
        /// String fields start empty rather than null, so XmlSerializer writes an empty element for
        /// every unfilled one instead of leaving it out.
        /// </summary>
        public string nRoma = string.Empty;
        public string nPed = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
        public string vBC = string.Empty;
        public string vICMS = string.Empty;
        public string vBCST = string.Empty;
        public string vST = string.Empty;
        public string vProd = string.Empty;
        public string vNF = string.Empty;
        public string nCFOP = string.Empty;
        public string nPeso = string.Empty;
        public string PIN = string.Empty;
        public string dPrev = string.Empty;
        /// <summary>
        /// The Type argument declares the item type of the untyped ArrayList to the serializer, and
        /// only items of that type are declared for this element.
        /// </summary>
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga300VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp300VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    public class CTeInfNFe300VO : XmlDataBaseClass
    {
        /// <summary>
        /// Apart from the two lists, an infNFe carries only chave, PIN and dPrev.
        /// </summary>
        public string chave = string.Empty;
        public string PIN = string.Empty;
        public string dPrev = string.Empty;
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga300VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp300VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    public class CTeInfOutros300VO : XmlDataBaseClass
    {
        public string tpDoc = string.Empty;
        public string descOutros = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
        public string vDocFisc = string.Empty;
        public string dPrev = string.Empty;
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga300VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp300VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    public class CTeInfUnidTransp300VO : XmlDataBaseClass
    {
        /// <summary>
        /// The declaration order sets the written order: tpUnidTransp, idUnidTransp, the seals, the
        /// cargo units and then qtdRat.
        /// </summary>
        public string tpUnidTransp = string.Empty;
        public string idUnidTransp = string.Empty;
        [XmlElement(ElementName = "lacUnidTransp", Type = typeof(CTeLacUnidTransp300VO))]
        public ArrayList lacUnidTransp = new ArrayList();
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga300VO))]
        public ArrayList infUnidCarga = new ArrayList();
        /// <summary>
        /// qtdRat is declared after both lists, so it is written after every lacUnidTransp and
        /// infUnidCarga element.
        /// </summary>
        public string qtdRat = string.Empty;
    }

    public class CTeLacUnidTransp300VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    public class CTeInfUnidCarga300VO : XmlDataBaseClass
    {
        public string tpUnidCarga = string.Empty;
        public string idUnidCarga = string.Empty;
        [XmlElement(ElementName = "lacUnidCarga", Type = typeof(CTeLacUnidCarga300VO))]
        public ArrayList lacUnidCarga = new ArrayList();
        /// <summary>
        /// Here too qtdRat follows the lacUnidCarga list in the written output.
        /// </summary>
        public string qtdRat = string.Empty;
    }

    public class CTeLacUnidCarga300VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }
}

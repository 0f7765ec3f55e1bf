/*
 * Classes of the 1.03 layout that each hold one part of a document for XML serialization: a chCte
 * and dEmi pair, a prior-document group, and five single-child wrappers for rail-road, road,
 * dangerous-product and supplemented items. The prior-document group holds three optional document
 * children, party identity strings and a list of idDocAnt entries. Every child reference starts
 * null, so XmlSerializer leaves an unset child out. Every string starts empty, so it is written as
 * an empty element.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeInfCteAnu103VO : XmlDataBaseClass
    {
        public string chCte = string.Empty;
        public string dEmi = string.Empty;
    }

    /// <summary>
    /// Grouping of prior-document data for the 1.03 layout. Each idDocAnt entry is written as a
    /// sibling idDocAnt element, as in CTeEmiDocAnt103VO.
    /// </summary>
    public class CTeOriginalDocument103VO : XmlDataBaseClass
    {
        public CTeInfNF103VO infNF = null;
        public CTeInfNFe103VO infNFe = null;
        public CTeInfOutros103VO infOutros = null;

        /// <summary>
        /// These strings start empty rather than null, so each one is written even when never set,
        /// unlike the null children above.
        /// </summary>
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;

        [XmlElement(ElementName = "idDocAnt", Type = typeof(CTeIdDocAnt103VO))]
        public System.Collections.ArrayList idDocAnt = new System.Collections.ArrayList();
    }

    public class CTeRailRoadItem103VO : XmlDataBaseClass
    {
        public CTeDetVag103VO detVag = null;
    }

    public class CTeRoadItem103VO : XmlDataBaseClass
    {
        public CTeVeicNovos103VO veicNovos = null;
    }

    public class CTeDangerousProductItem103VO : XmlDataBaseClass
    {
        public CTePeri103VO peri = null;
    }

    public class CTeDocumentSupplementedItem103VO : XmlDataBaseClass
    {
        public CTeInfCTeComp103VO infCteComp = null;
    }

    public class CTePrestSupplementedItem103VO : XmlDataBaseClass
    {
        public CTeCompComp103VO comp = null;
    }
}

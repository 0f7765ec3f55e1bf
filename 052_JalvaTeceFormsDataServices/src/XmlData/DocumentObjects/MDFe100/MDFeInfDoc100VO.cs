/*
 * Document tree for an MDFe: each infMunDescarga entry groups one unloading municipality with its
 * lists of referenced infCTe, infNFe, infNF and infMDFeTransp documents, and each of those
 * document types nests its own infUnidTransp list. All lists are ArrayLists flattened into
 * repeated elements with no wrapper, and each starts empty, so an unused group writes nothing.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeInfDoc100VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infMunDescarga", Type = typeof(MDFeInfMunDescarga100VO))]
        public ArrayList infMunDescarga = new ArrayList();
    }

    public class MDFeInfMunDescarga100VO : XmlDataBaseClass
    {
        public string cMunDescarga =  String.Empty;

        public string xMunDescarga =  String.Empty;

        /// <summary>
        /// Each item must be an MDFeInfCTe100VO; an object of another type in this ArrayList makes
        /// serialization throw, since the attribute maps only that type.
        /// </summary>
        [XmlElement(ElementName = "infCTe", Type = typeof(MDFeInfCTe100VO))]
        public ArrayList infCTe = new ArrayList();

        [XmlElement(ElementName = "infNFe", Type = typeof(MDFeInfNFe100VO))]
        public ArrayList infNFe = new ArrayList();

        [XmlElement(ElementName = "infNF", Type = typeof(MDFeInfNF100VO))]
        public ArrayList infNF = new ArrayList();

        [XmlElement(ElementName = "infMDFeTransp", Type = typeof(MDFeInfMDFeTransp100VO))]
        public ArrayList infMDFeTransp = new ArrayList();
    }

    public class MDFeInfCTe100VO : XmlDataBaseClass
    {
        public string chCTe =  String.Empty;

        public string SegCodBarra =  String.Empty;

        /// <summary>
        /// Uses MDFeInfUnidTransp100VO as item type, as every document class here does, so
        /// transport units are described the same way under each document.
        /// </summary>
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp100VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    /// <summary>
    /// Carries nCT, serie, subser, dEmi and vCarga as strings alongside its own infUnidTransp list,
    /// which uses the same item type as the other document classes.
    /// </summary>
    public class MDFeInfCT100VO : XmlDataBaseClass
    {
        public string nCT =  String.Empty;

        public string serie =  String.Empty;

        public string subser =  String.Empty;

        public string dEmi =  String.Empty;

        public string vCarga =  String.Empty;

        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp100VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    public class MDFeInfNFe100VO : XmlDataBaseClass
    {
        public string chNFe =  String.Empty;

        public string SegCodBarra =  String.Empty;

        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp100VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    public class MDFeInfNF100VO : XmlDataBaseClass
    {
        public string CNPJ =  String.Empty;

        public string UF =  String.Empty;

        public string nNF =  String.Empty;

        public string serie =  String.Empty;

        public string dEmi =  String.Empty;

        public string vNF =  String.Empty;

        public string PIN =  String.Empty;

        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp100VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    public class MDFeInfMDFeTransp100VO : XmlDataBaseClass
    {
        public string chMDFe =  String.Empty;

        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp100VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }
}

/*
 * Maps the normal-document block for XmlSerializer. Service, modal, substitution and billing
 * subtrees are nullable references, next to repeating infDocRef, seg and dup lists. A list marked
 * with XmlElement and a Type is written as repeated sibling elements with no wrapper, and on read
 * each matching element is added as that type. Every list starts empty and every subtree reference
 * starts null.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_infCTeNorm_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_infCTeNorm_infServico_VO infServico;
        /// <summary>
        /// Uses the modal class declared below, whose versaoModal is written as an attribute, not a
        /// child element.
        /// </summary>
        public CTeOS_300_infCTe_infModal_VO infModal;
        public CTeOS_300_infCTe_infCTeNorm_infCteSub_VO infCteSub;
        public CTeOS_300_infCTe_infCTeNorm_cobr_VO cobr;

        /// <summary>
        /// An ArrayList accepts any object, but the serializer maps only the declared type. Adding
        /// an item of another type makes serialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "infDocRef", Type = typeof(CTeOS_300_infCTe_infDocRef_VO))]
        public ArrayList infDocRef = new ArrayList();

        /// <summary>
        /// An empty list writes no seg elements at all, not an empty container.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "seg", Type = typeof(CTeOS_300_infCTe_infCTeNorm_seg_VO))]
        public ArrayList seg = new ArrayList();

        public string refCTeCanc = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_infServico_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_infCTeNorm_infServico_infQ_VO infQ;

        public string xDescServ = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_infServico_infQ_VO : XmlDataBaseClass
    {
        public string qCarga = string.Empty;
    }

    public class CTeOS_300_infCTe_infDocRef_VO : XmlDataBaseClass
    {
        public string nDoc = string.Empty;
        public string serie = string.Empty;
        public string subserie = string.Empty;
        public string dEmi = string.Empty;
        public string vDoc = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_seg_VO : XmlDataBaseClass
    {
        public string respSeg = string.Empty;
        public string xSeg = string.Empty;
        public string nApol = string.Empty;
    }

    public class CTeOS_300_infCTe_infModal_VO : XmlDataBaseClass
    {
        public CTeOS_300_rodoOS_VO rodoOS;
        /// <summary>
        /// Written as an attribute of the modal element; the road data sits in the rodoOS child.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_infCteSub_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_infCTeNorm_InfCteSub_tomaICMS_VO tomaICMS;

        public string chCte = string.Empty;
        public string refCteAnu = string.Empty;
    }

    /// <summary>
    /// Holds a nested refNF object and two key strings side by side; these classes do not stop more
    /// than one from being filled.
    /// </summary>
    public class CTeOS_300_infCTe_infCTeNorm_InfCteSub_tomaICMS_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_infCTeNorm_InfCteSub_tomaICMS_RefNF_VO refNF;

        public string refNFe = string.Empty;
        public string refCte = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_InfCteSub_tomaICMS_RefNF_VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string subserie = string.Empty;
        public string nro = string.Empty;
        public string valor = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_cobr_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_infCTeNorm_cobr_fat_VO fat;

        /// <summary>
        /// Instalments repeat as dup siblings after fat; an empty list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "dup", Type = typeof(CTeOS_300_infCTe_infCTeNorm_cobr_dup_VO))]
        public ArrayList dup = new ArrayList();
    }

    public class CTeOS_300_infCTe_infCTeNorm_cobr_fat_VO : XmlDataBaseClass
    {
        public string nFat = string.Empty;
        public string vOrig = string.Empty;
        public string vDesc = string.Empty;
        public string vLiq = string.Empty;
    }

    public class CTeOS_300_infCTe_infCTeNorm_cobr_dup_VO : XmlDataBaseClass
    {
        public string nDup = string.Empty;
        public string dVenc = string.Empty;
        public string vDup = string.Empty;
    }
}

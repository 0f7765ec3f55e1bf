/*
 * Models one reference as a holder with three nested group objects and three plain strings, each
 * optional. The nested groups start null, so under default XmlSerializer rules they are left out
 * until assigned. The strings start empty rather than null.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFRef400VO: XmlDataBaseClass
    {
        /// <summary>
        /// All three group references stay null until a caller sets one.
        /// </summary>
        public RefNF400VO refNF;
        public RefNFP400VO refNFP;
        public RefECF400VO refECF;
        public string refNFe = string.Empty;
        public string refNFeSig = string.Empty;
        public string refCTe = string.Empty;
    }

    public class RefNF400VO: XmlDataBaseClass
    {
        public string cUF = string.Empty;
        public string AAMM = string.Empty;
        public string CNPJ = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nNF = string.Empty;
    }

    /// <summary>
    /// Same fields as RefNF400VO plus CPF and IE, but the two classes share no base, so a change to
    /// one is not carried to the other.
    /// </summary>
    public class RefNFP400VO : XmlDataBaseClass
    {
        public string cUF = string.Empty;
        public string AAMM = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nNF = string.Empty;
    }

    public class RefECF400VO : XmlDataBaseClass
    {
        public string mod = string.Empty;
        public string nECF = string.Empty;
        public string nCOO = string.Empty;
    }
}

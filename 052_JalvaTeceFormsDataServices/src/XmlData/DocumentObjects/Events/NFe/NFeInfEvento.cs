/*
 * Header of an NFe event. It holds the 54-character Id attribute, the organ and environment codes,
 * the issuer document, the 44-character chNFe key, the date, a 6-character tpEvento, the sequence,
 * the version, a polymorphic detEvento and the optional extra block. The CPF or CNPJ is kept in
 * the one field CpfCnpj and exposed through the cpf and cnpj properties. XmlElement Order sets the
 * XML sequence, while ValidateInfo Order sets a separate validation sequence.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class NFeInfEvento : InfEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("Id")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 54, MaxLenght = 54, TagName = "Id", UniqueId = "idInfEvento", CustomVerifyAction = "VerifyIdInfEvento", Order = 1)]
        public string id;

        [XmlElement("cOrgao", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 2, TagName = "cOrgao", UniqueId = "cOrgao", CustomVerifyAction = "VerifycOrgao", Order = 2)]
        public string cOrgao;

        [XmlElement("tpAmb", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "tpAmb", UniqueId = "tpAmb", CustomVerifyAction = "VerifyTpAmb", Order = 3)]
        public string tpAmb;

        /// <summary>
        /// The single store behind cpf and cnpj. It is XmlIgnore, so it appears in the XML only
        /// through those two properties.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 11, MaxLenght = 14, TagName = "CPF/CNPJ", UniqueId = "CPF/CNPJ", Order = 4, CustomVerifyAction = "VerifyCPFCNPJ")]
        public string CpfCnpj;

        [XmlElement("chNFe", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 44, MaxLenght = 44, TagName = "chNFe", UniqueId = "chNFe", Order = 5, CustomVerifyAction = "VerifyDigitoChave")]
        public string chNFe;

        [XmlElement("dhEvento", Order = 6)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEvento", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhEvento", Order = 6)]
        public string dhEvento;

        [XmlElement("tpEvento", Order = 7)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 6, MaxLenght = 6, TagName = "tpEvento", UniqueId = "tpEvento", Order = 7, CustomVerifyAction = "VerifyTpEvento")]
        public string tpEvento;

        [XmlElement("nSeqEvento", Order = 8)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 2, TagName = "nSeqEvento", UniqueId = "nSeqEvento", CustomVerifyAction = "VerifynSeqEvento", Order = 8)]
        public string nSeqEvento;

        [XmlElement("verEvento", Order = 9)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "verEvento", UniqueId = "verEvento", Order = 9, CustomVerifyAction = "VerifyVersaoEvento")]
        public string verEvento;

        /// <summary>
        /// Declared as the base type, so any subclass listed on DetEvento can be placed here.
        /// </summary>
        [XmlElement("detEvento", Order = 10)]
        public DetEvento detEvento;

        [XmlElement("CampoAdicional", Order = 11)]
        public CampoAdicionalNFe campoAdicional;


        [XmlElement("CPF", Order = 4)]
        public string cpf
        {
            // Returns the value only when it is 11 characters or fewer, left-padded with zeros to
            // 11. For example, "123456789" becomes "00123456789". An empty value, or one longer
            // than 11, gives null, so no CPF element is written.
            get
            {
                if (string.IsNullOrEmpty(CpfCnpj))
                {
                    return null;
                }
                if (CpfCnpj.Length > 11)
                {
                    return null;
                }
                return CpfCnpj.PadLeft(11, '0');
            }
            // Empty input is ignored, so a missing element cannot clear a document that was
            // already set.
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    CpfCnpj = value;
                }
            }
        }


        [XmlElement("CNPJ", Order = 3)]
        public string cnpj
        {
            // Returns the value only when it is longer than 11 characters, left-padded with zeros
            // to 14. A 13-character value gains one zero. When cpf returns a value this returns
            // null, so at most one of CPF and CNPJ is written.
            get
            {
                if (string.IsNullOrEmpty(CpfCnpj))
                {
                    return null;
                }
                if (CpfCnpj.Length <= 11)
                {
                    return null;
                }
                return CpfCnpj.PadLeft(14, '0');
            }
            // Like the cpf setter, this writes into the shared CpfCnpj field and skips empty
            // input.
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    CpfCnpj = value;
                }
            }
        }
    }
}

/*
 * Maps one NFe event detail to XML through XmlSerializer, while ValidateInfo attributes give each
 * field its length limits, its place in the validation order and, for some fields, the name of a
 * custom check.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeCancelInsucess : DetEvento
    {
        /// <summary>
        /// Neither LineNumber nor Line is written to XML. Both are optional and limited to 1–7
        /// characters, and Line takes Order 0 in the validation sequence.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber = null;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line = null;

        /// <summary>
        /// Written as the versao attribute of the element, not as a child element. Its validation
        /// order is 1, so the elements below start at 2.
        /// </summary>
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        [XmlElement("verAplic", Order = 3)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 4)]
        public string verAplic;

        /// <summary>
        /// Declared as exactly 15 characters, so a 14- or 16-character value breaks the declared
        /// length rule.
        /// </summary>
        [XmlElement("nProtEvento", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtEvento", UniqueId = "nProtEvento", Order = 5)]
        public string nProtEvento;

        /// <summary>
        /// A fixed tag that tells this variant apart from other DetEvento subclasses. XmlIgnore
        /// keeps it out of the document.
        /// </summary>
        [XmlIgnore]
        public override string Kind
        {
            get { return "NFeCancelInsucess"; }
        }
    }
}

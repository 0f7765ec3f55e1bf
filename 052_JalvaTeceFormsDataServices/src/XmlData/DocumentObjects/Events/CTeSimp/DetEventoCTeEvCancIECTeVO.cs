/*
 * Defines the detEvento body that cancels a delivery-failure event. DetEventoCTeEvCancIECTeVO
 * nests CTeEvCancIECTeVO, which carries a fixed description and two 15-character protocol numbers.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{
    public class DetEventoCTeEvCancIECTeVO : CTeDetEventoVO
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Names VerifyVersaoEventoCTe400 instead of the VerifyVersaoEventoCTe action that most
        /// other bodies here use.
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe400")]
        public string versao;

        [XmlElement("evCancIECTe", Order = 0)]
        public CTeEvCancIECTeVO evCancIECTe;
    }

    public class CTeEvCancIECTeVO
    {
        /// <summary>
        /// The default text is 44 characters, exactly MaxLenght 44.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 44, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento do Insucesso de Entrega do CT-e";
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = string.Empty;
        /// <summary>
        /// Both protocol fields start empty, which is zero characters against a declared exact
        /// length of 15.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtIE", Order = 4, Optional = false)]
        public string nProtIE = string.Empty;
    }
}

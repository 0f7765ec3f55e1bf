/*
 * Defines the detEvento body that cancels a delivery proof. DetEventoCTeCancCEVO nests
 * CTeEventoCancCEVO, which carries a fixed description and two 15-character protocol numbers.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{
    public class DetEventoCTeCancCEVO : CTeDetEventoVO
    {

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;

        /// <summary>
        /// If this is left null, only the versaoEvento attribute reaches the output.
        /// </summary>
        [XmlElement("evCancCECTe", Order = 0)]
        public CTeEventoCancCEVO evCancCECTe;
    }

    public class CTeEventoCancCEVO
    {
        /// <summary>
        /// The default text is 46 characters, under MaxLenght 57.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 57, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento do Comprovante de Entrega do CT-e";
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = string.Empty;
        /// <summary>
        /// A second protocol field alongside nProt. Both start empty, which is zero characters
        /// against their declared exact length of 15, until a caller fills them.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtCE", Order = 4, Optional = false)]
        public string nProtCE = string.Empty;

    }

}

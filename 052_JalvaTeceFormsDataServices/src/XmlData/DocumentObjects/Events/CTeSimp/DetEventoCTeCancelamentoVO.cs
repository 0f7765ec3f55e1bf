/*
 * Defines the detEvento body for a cancellation. DetEventoCTeCancelamentoVO nests
 * CTeEventoCancelamentoVO, which holds a description, the protocol number and a justification
 * text.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{
    public class DetEventoCTeCancelamentoVO : CTeDetEventoVO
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
        /// Among these event bodies, this is the only one created up front. A new cancellation
        /// object therefore already writes evCancCTe with its default description and an empty
        /// nProt and xJust.
        /// </summary>
        [XmlElement("evCancCTe", Order = 0)]
        public CTeEventoCancelamentoVO evCancCTe = new CTeEventoCancelamentoVO();
    }


    public class CTeEventoCancelamentoVO
    {
        /// <summary>
        /// The default text is 12 characters, exactly MaxLenght 12.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 12, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento";
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = string.Empty;
        /// <summary>
        /// Starts empty, below its declared minimum of 1 character, so an untouched object holds no
        /// valid justification.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 255, TagName = "xJust", Order = 4, Optional = false)]
        public string xJust = string.Empty;
    }
}

/*
 * Defines the detEvento body for a multimodal-registration event. DetEventoCTeRegMultimodalVO puts
 * the versaoEvento attribute on detEvento and nests a CTeEvRegMultimodalVO, which holds a
 * description, the registration text and an optional document number.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe
{
    public class DetEventoCTeRegMultimodalVO : CTeDetEventoVO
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
        /// If this is left null, nothing is written beneath detEvento except its attribute.
        /// </summary>
        [XmlElement("evRegMultimodal", Order = 0)]
        public CTeEvRegMultimodalVO evRegMultimodal;

    }

    public class CTeEvRegMultimodalVO
    {
        /// <summary>
        /// The default text is 19 characters, exactly MaxLenght 19.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 19, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Registro Multimodal";
        /// <summary>
        /// Required text of 15 to 1000 characters, the widest length bound among these event
        /// bodies.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 1000, TagName = "xRegistro", Order = 3, Optional = false)]
        public string xRegistro;
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 44, TagName = "nDoc", Order = 4, Optional = true)]
        public string nDoc;
    }

}

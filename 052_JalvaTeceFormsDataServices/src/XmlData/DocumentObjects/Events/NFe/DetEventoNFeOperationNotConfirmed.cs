/*
 * Detail payload whose Kind is "OperationNotConfirmed". It holds a required versao, descEvento and
 * a justification, validated in Order 1 to 3 after the optional Line.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeOperationNotConfirmed : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// Required here, from 15 to 255 characters. In the operation-unknown payload the same
        /// field is optional.
        /// </summary>
        [XmlElement("xJust")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 255, TagName = "xJust", UniqueId = "xJust", Order = 3)]
        public string xJust;

        [XmlIgnore]
        public override string Kind => "OperationNotConfirmed";
    }
}

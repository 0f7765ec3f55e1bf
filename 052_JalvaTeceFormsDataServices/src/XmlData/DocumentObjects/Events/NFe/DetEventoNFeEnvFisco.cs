/*
 * Detail payload whose Kind is "NFeEnvFisco". It holds versao, descEvento and a 54-character
 * idPedido, plus two nested response blocks written as respPedido and respCancPedido elements.
 * Only the first three fields and Line carry validation rules.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeEnvFisco : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Optional = true, Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// It uses the same custom action as idPedidoCancelado in the cancel-extension payload,
        /// with the same exact length of 54.
        /// </summary>
        [XmlElement("idPedido")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 54, MaxLenght = 54, TagName = "idPedido", UniqueId = "idPedido", Order = 3, CustomVerifyAction = "VerifyIdCancelExtension")]
        public string idPedido;

        /// <summary>
        /// Neither nested block carries ValidateInfo, so attribute-driven rules on this class do
        /// not reach them. A null block is left out of the XML.
        /// </summary>
        [XmlElement(ElementName = "respPedido", Type = typeof(NFeEnvFiscoRespPedido))]
        public NFeEnvFiscoRespPedido respPedido;

        [XmlElement(ElementName = "respCancPedido", Type = typeof(NFeEnvFiscoRespCancPedido))]
        public NFeEnvFiscoRespCancPedido respCancPedido;

        [XmlIgnore]
        public override string Kind => "NFeEnvFisco";
    }
}

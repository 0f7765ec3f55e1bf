/*
 * Detail payload whose Kind is "NFeCancelExtension". It holds versao, descEvento, the 54-character
 * idPedidoCancelado and nProt, validated in that order from 1 to 4 after the optional Line. Most
 * checks are done by the named custom actions, not by the plain length rules.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeCancelExtension : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Marked optional here, unlike the cancellation and operation payloads, where versao is
        /// required.
        /// </summary>
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Optional = true, Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// It must be exactly 54 characters long, and VerifyIdCancelExtension then checks its
        /// content.
        /// </summary>
        [XmlElement("idPedidoCancelado")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 54, MaxLenght = 54, TagName = "idPedidoCancelado", UniqueId = "idPedidoCancelado", Order = 3, CustomVerifyAction = "VerifyIdCancelExtension")]
        public string idPedidoCancelado;

        /// <summary>
        /// From 15 to 17 characters long, checked by VerifyNProtEvento.
        /// </summary>
        [XmlElement("nProt")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 17, TagName = "nProt", UniqueId = "nProt", Order = 4, CustomVerifyAction = "VerifyNProtEvento")]
        public string nProt;

        [XmlIgnore]
        public override string Kind => "NFeCancelExtension";
    }
}

/*
 * Detail payload whose Kind is "NFeExtension". It holds versao, descEvento, a 15-character nProt
 * and a list of order items. Each item is an DetEventoNFeExtensionOrderItem with its own number
 * and quantity rules. The items are written as repeated itemPedido elements inside detEvento.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeExtension : DetEvento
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
        /// Exactly 15 characters here, where the cancellation payloads allow 15 to 17.
        /// </summary>
        [XmlElement("nProt")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
        public string nProt;

        [XmlIgnore]
        public override string Kind => "NFeExtension";

        /// <summary>
        /// Because XmlElement has a Type, each list entry becomes its own itemPedido element and is
        /// read back as DetEventoNFeExtensionOrderItem. The list starts empty, not null, so an
        /// event with no items writes no itemPedido elements.
        /// </summary>
        [XmlElement(ElementName = "itemPedido", Type = typeof(DetEventoNFeExtensionOrderItem))]
        public ArrayList itemPedido = new ArrayList();
    }

    /// <summary>
    /// One requested item: an optional numItem attribute and a required quantity.
    /// </summary>
    public class DetEventoNFeExtensionOrderItem
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// This is a string but is validated as int. It must be 1 to 4 characters with a value from
        /// 1 to 9999, so "0" and "10000" both fail.
        /// </summary>
        [XmlAttribute("numItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 4, TagName = "numItem", Order = 1, Optional = true, MinValue = 1, MaxValue = 9999)]
        public string numItem;

        /// <summary>
        /// From 1 to 16 characters long, with its format left to VerifyNFeExtensionQtdeItem.
        /// </summary>
        [XmlElement("qtdeItem")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 16, TagName = "qtdeItem", Order = 2, CustomVerifyAction = "VerifyNFeExtensionQtdeItem")]
        public string qtdeItem;
    }
}

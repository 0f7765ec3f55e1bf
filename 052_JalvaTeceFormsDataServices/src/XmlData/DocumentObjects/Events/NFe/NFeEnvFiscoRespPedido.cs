/*
 * Defines two response payloads. NFeEnvFiscoRespPedido holds a statPrazo value and a list of
 * itemPedido entries, and NFeEnvFiscoRespCancPedido holds a single statCancPedido with
 * justification texts. Neither derives from DetEvento. Public fields without an XmlElement
 * attribute are still serialized by XmlSerializer as elements named after the field, so statPrazo,
 * statPedido and the justification fields do appear in the XML.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class NFeEnvFiscoRespPedido
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Stored as a string but described as a one-digit int from 0 to 1.
        /// </summary>
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 1, TagName = "statPrazo", Order = 1, Optional = false, MinValue = 0, MaxValue = 1)]
        public string statPrazo;

        /// <summary>
        /// Each entry becomes a repeated itemPedido element with no wrapper;
        /// NFeEnvFiscoRespPedidoItemPedido is the only type declared for it.
        /// </summary>
        [XmlElement(ElementName = "itemPedido", Type = typeof(NFeEnvFiscoRespPedidoItemPedido))]
        public ArrayList itemPedido = new ArrayList();
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class NFeEnvFiscoRespPedidoItemPedido
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Written as the numItem attribute of each itemPedido element. The metadata limits it to 1
        /// through 9999, at most four digits.
        /// </summary>
        [XmlAttribute("numItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 4, TagName = "numItem", Order = 1, Optional = false, MinValue = 1, MaxValue = 9999)]
        public string numItem;

        /// <summary>
        /// statPedido must be 1 or 2; justStatus is required with up to 150 characters, and
        /// justStaOutra is optional with up to 1000.
        /// </summary>
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 1, TagName = "statPedido", Order = 2, Optional = false, MinValue = 1, MaxValue = 2)]
        public string statPedido;

        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 150, TagName = "justStatus", Order = 3, Optional = false)]
        public string justStatus;

        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 1000, TagName = "justStaOutra", Order = 4, Optional = true)]
        public string justStaOutra;
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class NFeEnvFiscoRespCancPedido
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Same shape as an item response without numItem: statCancPedido is 1 or 2, with the same
        /// justification limits following.
        /// </summary>
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 1, TagName = "statCancPedido", Order = 1, Optional = false, MinValue = 1, MaxValue = 2)]
        public string statCancPedido;

        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 150, TagName = "justStatus", Order = 2, Optional = false)]
        public string justStatus;

        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 1000, TagName = "justStaOutra", Order = 3, Optional = true)]
        public string justStaOutra;
    }
}

/*
 * Models the averbation event detail for XML serialization. DetEventoNFeAverbation holds the
 * header fields and a list of DetEventoNFeAverbationItem entries. Each item may carry one
 * DetEventoNFeAverbationItemEnquad holding a list of cEnq codes. ValidateInfo attributes attach
 * length, order, optional and custom-check metadata to the header fields and the two item dates;
 * the other fields carry none.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeAverbation : DetEvento
    {
        /// <summary>
        /// XmlIgnore keeps LineNumber and Line out of the XML; their metadata marks them optional
        /// strings of 1 to 7 characters.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Written as the versao attribute, not a child element; its metadata allows 1 to 4
        /// characters and names the VerifyVersaoEvento action.
        /// </summary>
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao",
            UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;
        
        [XmlElement("tpAutor")]
        public string tpAutor;
        [XmlElement("verAplic")]
        public string verAplic;

        /// <summary>
        /// Constant type tag, excluded from XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind => "Averbation";

        /// <summary>
        /// XmlSerializer writes each entry as its own itensAverbados element with no wrapper, and
        /// an empty list writes none; DetEventoNFeAverbationItem is the only type declared for the
        /// entries.
        /// </summary>
        [XmlElement(ElementName = "itensAverbados", Type = typeof(DetEventoNFeAverbationItem))]
        public ArrayList itensAverbados = new ArrayList();
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeAverbationItem
    {
        [XmlElement("dhEmbarque")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEmbarque", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhEmbarque", Order = 1)]
        public string dhEmbarque;

        [XmlElement("dhAverbacao")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhAverbacao", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhAverbacao", Order = 2)]
        public string dhAverbacao;
        
        [XmlElement("nDue")]
        public string nDue;
        [XmlElement("nItem")]
        public string nItem;
        [XmlElement("nItemDue")]
        public string nItemDue;
        [XmlElement("qItem")]
        public string qItem;
        [XmlElement("motAlteracao")]
        public string motAlteracao;
        [XmlElement("enquad")]
        public DetEventoNFeAverbationItemEnquad enquad;
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeAverbationItemEnquad : XmlDataBaseClass
    {
        /// <summary>
        /// Each string in the list becomes a separate cEnq element inside enquad.
        /// </summary>
        [XmlElement(ElementName = "cEnq", Type = typeof(string))]
        public ArrayList cEnq = new ArrayList();
    }
}

/*
 * Models the NFeLossOrTheftEventBySupplier event detail with the same layout as the acquirer
 * variant: header elements in Order 1 to 4, then a list of gPerecimento items, each with an nItem
 * attribute, vIBS and vCBS amounts and a gControleEstoque child. XmlSerializer writes each list
 * item as a sibling gPerecimento element, and ValidateInfo metadata carries the length, range and
 * routine checks.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeLossOrTheftEventBySupplier : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(String), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public String verAplic;

        /// <summary>
        /// The declared item Type fixes the element name and class for every entry; putting any
        /// other object in the list makes serialization throw.
        /// </summary>
        [XmlElement(ElementName = "gPerecimento", Type = typeof(DetEventoNFeLossOrTheftEventBySuppliergPerecimento), Order = 5)]
        public ArrayList gPerecimento;

        /// <summary>
        /// Constant discriminator, kept out of the XML by XmlIgnore.
        /// </summary>
        [XmlIgnore]
        public override string Kind { get { return "NFeLossOrTheftEventBySupplier"; } }
    }

    public class DetEventoNFeLossOrTheftEventBySuppliergPerecimento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        /// <summary>
        /// Required attribute validated as an int between 1 and 999 with 1 to 3 digits; for example
        /// "999" passes and "0" fails the range.
        /// </summary>
        [XmlAttribute("nItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght =1, MaxLenght =3, TagName ="nItem", Order = 1, Optional =false, MinValue =1, MaxValue =999)]
        public String nItem;

        /// <summary>
        /// Required; shares the VerifyDecimal13Inteiras2Decimal routine with vCBS.
        /// </summary>
        [XmlElement("vIBS", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vIBS", Optional = false, Order = 2)]
        public string vIBS;

        [XmlElement("vCBS", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCBS", Optional = false, Order = 3)]
        public string vCBS;

        /// <summary>
        /// Declared without an initializer, so it stays null until assigned, and XmlSerializer then
        /// writes no gControleEstoque element for the item.
        /// </summary>
        [XmlElement("gControleEstoque", Order = 4)]
        public DetEventoNFeLossOrTheftEventBySuppliergControleEstoque gControleEstoque;

    }
}

/*
 * Models the NFeLossOrTheftEventByAcquirer event detail as a DetEvento subclass with a list of
 * gPerecimento items, each holding an nItem attribute, vIBS and vCBS amounts and a
 * gControleEstoque child. The shape matches the NFeImportALCZFM classes except that the stock
 * child names its fields qPerecimento and uPerecimento. XmlSerializer writes the header elements
 * in Order 1 to 4, then one gPerecimento element per list item, and ValidateInfo metadata declares
 * the length, range or routine checks on each leaf.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeLossOrTheftEventByAcquirer : DetEvento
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
        /// Only DetEventoNFeLossOrTheftEventByAcquirergPerecimento objects may go in this list;
        /// each becomes a gPerecimento element after verAplic, and an empty or null list writes no
        /// gPerecimento at all.
        /// </summary>
        [XmlElement(ElementName = "gPerecimento", Type = typeof(DetEventoNFeLossOrTheftEventByAcquirergPerecimento), Order = 5)]
        public ArrayList gPerecimento;

        [XmlIgnore]
        public override string Kind { get { return "NFeLossOrTheftEventByAcquirer"; } }
    }

    public class DetEventoNFeLossOrTheftEventByAcquirergPerecimento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        /// <summary>
        /// Validated as an integer from 1 to 999 with 1 to 3 digits, although held as a string; "5"
        /// passes and "1000" fails both the length and the range rule.
        /// </summary>
        [XmlAttribute("nItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght =1, MaxLenght =3, TagName ="nItem", Order = 1, Optional =false, MinValue =1, MaxValue =999)]
        public String nItem;

        [XmlElement("vIBS", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vIBS", Optional = false, Order = 2)]
        public string vIBS;

        [XmlElement("vCBS", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCBS", Optional = false, Order = 3)]
        public string vCBS;

        /// <summary>
        /// Created with each item, so a new gPerecimento already has a gControleEstoque object
        /// whose qPerecimento and uPerecimento start null and are left out of the XML until set.
        /// </summary>
        [XmlElement("gControleEstoque", Order = 4)]
        public DetEventoNFeLossOrTheftEventByAcquirergControleEstoque gControleEstoque = new DetEventoNFeLossOrTheftEventByAcquirergControleEstoque();

    }

    public class DetEventoNFeLossOrTheftEventByAcquirergControleEstoque
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        /// <summary>
        /// Required quantity checked by VerifyDecimal11Inteiras0_4Decimal; no length bounds are
        /// declared for it.
        /// </summary>
        [XmlElement("qPerecimento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "qPerecimento", CustomVerifyAction = "VerifyDecimal11Inteiras0_4Decimal", UniqueId = "qPerecimento", Optional = false, Order = 1)]
        public string qPerecimento;

        /// <summary>
        /// Unit text of 1 to 6 characters with no custom routine.
        /// </summary>
        [XmlElement("uPerecimento", Order = 2)]
        [ValidateInfo(DataType = typeof(String), MinLenght = 1, MaxLenght = 6, TagName = "uPerecimento", UniqueId = "uPerecimento", Order = 2)]
        public String uPerecimento;
    }
}

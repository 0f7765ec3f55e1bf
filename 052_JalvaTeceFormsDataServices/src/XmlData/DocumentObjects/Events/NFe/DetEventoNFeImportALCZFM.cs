/*
 * Models the NFeImportALCZFM event detail as three nested classes: the DetEvento subclass holds
 * the versao attribute and header elements plus a list of gConsumo items, and each item carries an
 * nItem attribute, vIBS and vCBS amounts and one gControleEstoque child with a quantity and unit.
 * XmlSerializer walks this tree top-down and writes the gConsumo entries as repeated sibling
 * elements after verAplic. ValidateInfo metadata on the leaf fields declares lengths, ranges or
 * custom routines, and the LineNumber and Line fields on each class never reach the XML.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeImportALCZFM : DetEvento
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
        /// ArrayList with a fixed item Type: each DetEventoNFeImportALCZFMgConsumo in it is written
        /// as one gConsumo element with no wrapper, and a null or empty list writes none. Adding an
        /// object of another type makes serialization throw.
        /// </summary>
        [XmlElement(ElementName = "gConsumo", Type = typeof(DetEventoNFeImportALCZFMgConsumo), Order = 5)]
        public ArrayList gConsumo;

        [XmlIgnore]
        public override string Kind { get { return "NFeImportALCZFM"; } }
    }

    public class DetEventoNFeImportALCZFMgConsumo
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        /// <summary>
        /// Stored as a string but declared to validation as an int of 1 to 3 digits between 1 and
        /// 999, so "12" passes while "0" or "1000" do not.
        /// </summary>
        [XmlAttribute("nItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght =1, MaxLenght =3, TagName ="nItem", Order = 1, Optional =false, MinValue =1, MaxValue =999)]
        public String nItem;

        /// <summary>
        /// vIBS and vCBS are required and share the VerifyDecimal13Inteiras2Decimal routine; kept
        /// as strings, their text is serialized exactly as set.
        /// </summary>
        [XmlElement("vIBS", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vIBS", Optional = false, Order = 2)]
        public string vIBS;

        [XmlElement("vCBS", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCBS", Optional = false, Order = 3)]
        public string vCBS;

        /// <summary>
        /// Initialized to an empty instance, so a new item writes a gControleEstoque element unless
        /// this field is set to null.
        /// </summary>
        [XmlElement("gControleEstoque", Order = 4)]
        public DetEventoNFeImportALCZFMgConsumogControleEstoque gControleEstoque = new DetEventoNFeImportALCZFMgConsumogControleEstoque();

    }

    public class DetEventoNFeImportALCZFMgConsumogControleEstoque
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        [XmlElement("qtde", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "qtde", CustomVerifyAction = "VerifyDecimal11Inteiras0_4Decimal", UniqueId = "qtde", Optional = false, Order = 1)]
        public string qtde;

        /// <summary>
        /// Plain string of 1 to 6 characters; qtde before it is checked only through the
        /// VerifyDecimal11Inteiras0_4Decimal routine.
        /// </summary>
        [XmlElement("unidade", Order = 2)]
        [ValidateInfo(DataType = typeof(String), MinLenght = 1, MaxLenght = 6, TagName = "unidade", UniqueId = "unidade", Order = 2)]
        public String unidade;
    }
}

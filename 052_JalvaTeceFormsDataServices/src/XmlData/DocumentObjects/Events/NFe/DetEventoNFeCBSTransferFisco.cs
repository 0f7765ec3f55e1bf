/*
 * Holds the event-detail payload for the NFeCBSTransferFisco kind: XmlSerializer writes versao as
 * an attribute and then seven child elements, descEvento through xMotivo, in the sequence fixed by
 * their Order values. ValidateInfo on each field supplies length bounds, an optional flag or the
 * name of a custom verification routine, while LineNumber and Line are XmlIgnore fields that exist
 * only with that metadata.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeCBSTransferFisco : DetEvento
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
        /// indDeferimento and cMotivo are marked non-optional and named routines check them instead
        /// of fixed lengths; their XmlElement Order is 5 and 6 while their validation Order is 6
        /// and 7.
        /// </summary>
        [XmlElement("indDeferimento", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "indDeferimento", CustomVerifyAction = "VerifyIndDeferimento", UniqueId = "indDeferimento", Optional = false, Order = 6)]
        public string indDeferimento;

        [XmlElement("cMotivo", Order = 6)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "cMotivo", CustomVerifyAction = "VerifCMotivo", UniqueId = "cMotivo", Optional = false, Order = 7)]
        public string cMotivo;

        /// <summary>
        /// The only serialized field marked Optional = true; when present it must be 1 to 500
        /// characters, and a null value makes XmlSerializer leave the element out.
        /// </summary>
        [XmlElement("xMotivo", Order = 7)]
        [ValidateInfo(DataType = typeof(String), MinLenght = 1, MaxLenght = 500, TagName = "xMotivo", UniqueId = "xMotivo", Order = 8, Optional = true)]
        public String xMotivo;

        [XmlIgnore]
        public override string Kind { get { return "NFeCBSTransferFisco"; } }
    }
}

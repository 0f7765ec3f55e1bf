/*
 * Holds the event-detail payload for the NFeCBSTransfer kind as public fields that XmlSerializer
 * maps to one versao attribute and five child elements in a fixed sequence. Each mapped field also
 * carries ValidateInfo metadata naming length bounds or a custom verification routine, and the two
 * XmlIgnore fields keep values that never reach the XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeCBSTransfer : DetEvento
    {
        /// <summary>
        /// Never serialized; its ValidateInfo allows 1 to 7 characters and marks it optional, and
        /// unlike Line it sets no validation Order.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        /// <summary>
        /// ValidateInfo Order runs one ahead of XmlElement Order because Line takes 0 and versao
        /// takes 1, so descEvento is element 1 but validation step 2.
        /// </summary>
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

        [XmlElement("indAceitacao", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "indAceitacao", CustomVerifyAction = "VerifyIndAceitacao", UniqueId = "indAceitacao", Optional = false, Order = 6)]
        public string indAceitacao;

        /// <summary>
        /// Constant discriminator that returns the same string for every instance; XmlIgnore keeps
        /// it out of the XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind { get { return "NFeCBSTransfer"; } }
    }
}

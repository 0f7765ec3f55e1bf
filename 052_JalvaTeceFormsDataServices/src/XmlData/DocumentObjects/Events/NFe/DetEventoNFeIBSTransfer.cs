/*
 * Holds the event-detail payload for the NFeIBSTransfer kind, with the same XML shape as the
 * NFeCBSTransfer detail: a versao attribute, then descEvento, cOrgaoAutor, tpAutor, verAplic and
 * indAceitacao in Order 1 to 5. ValidateInfo metadata on each mapped field lists its length bounds
 * or custom verification routine, and LineNumber and Line stay out of the XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeIBSTransfer : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public String Line;

        /// <summary>
        /// Bounded to 1 to 4 characters and also passed to VerifyVersaoEvento; the UniqueId
        /// versaoDetEvento is the same one used by every event detail in this folder.
        /// </summary>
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

        [XmlElement("indAceitacao", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "indAceitacao", CustomVerifyAction = "VerifyIndDeferimento", UniqueId = "indAceitacao", Optional = false, Order = 6)]
        public string indAceitacao;

        /// <summary>
        /// Constant discriminator; XmlIgnore keeps it out of the serialized output.
        /// </summary>
        [XmlIgnore]
        public override string Kind { get { return "NFeIBSTransfer"; } }
    }
}

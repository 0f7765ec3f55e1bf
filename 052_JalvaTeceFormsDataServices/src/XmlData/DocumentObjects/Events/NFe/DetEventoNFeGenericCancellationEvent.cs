/*
 * Holds the event-detail payload for the NFeGenericCancellationEvent kind, which has no tpAutor
 * and instead ends with tpEventoAut and nProtEvento. XmlSerializer writes versao as an attribute
 * and the five elements in Order 2 to 6; here each XmlElement Order equals its ValidateInfo Order,
 * starting at 2 instead of 1.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeGenericCancellationEvent : DetEvento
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

        [XmlElement("descEvento", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(String), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 4)]
        public String verAplic;

        /// <summary>
        /// Must be exactly 6 characters and is also passed to the VerifyTpEvento routine.
        /// </summary>
        [XmlElement("tpEventoAut", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 6, MaxLenght = 6, TagName = "tpEventoAut", UniqueId = "tpEventoAut", Order = 5, CustomVerifyAction = "VerifyTpEvento")]
        public string tpEventoAut;


        /// <summary>
        /// A plain string with no custom routine and only a length rule of 15 to 17 characters, so
        /// a 16-character value passes and a 14-character one does not.
        /// </summary>
        [XmlElement("nProtEvento", Order = 6)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 17, TagName = "nProtEvento", UniqueId = "nProtEvento", Order = 6)]
        public string nProtEvento;


        [XmlIgnore]
        public override string Kind { get { return "NFeGenericCancellationEvent"; } }
    }
}

/*
 * Detail payload whose Kind is "Cancellation". It holds a required versao, descEvento, nProt and a
 * justification. Its ValidateInfo Order runs from Line at 0 to xJust at 4, and every field except
 * Line and LineNumber is required.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeCancelamento : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// From 15 to 17 characters long, checked by VerifyNProtEvento as in the cancel-extension
        /// payload.
        /// </summary>
        [XmlElement("nProt")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 17, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
        public string nProt;

        /// <summary>
        /// Plain string check, from 15 to 255 characters. A 14-character justification fails.
        /// </summary>
        [XmlElement("xJust")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 255, TagName = "xJust", UniqueId = "xJust", Order = 4)]
        public string xJust;

        [XmlIgnore]
        public override string Kind => "Cancellation";
    }
}

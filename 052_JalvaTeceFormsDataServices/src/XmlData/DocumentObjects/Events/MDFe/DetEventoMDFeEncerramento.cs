/*
 * Declares the detail of an MDF-e closing event. DetEventoMDFeEncerramento holds the versaoEvento
 * attribute and an evEncMDFe child. The child is written as descEvento, nProt, dtEnc, cUF, cMun
 * and an optional indEncPorTerceiro, in declaration order. ValidateInfo metadata on each field
 * gives its bounds, its order number from 2 to 7 and its verify action.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe
{
    [Serializable]
    public class DetEventoMDFeEncerramento : MDFeDetEventoVO
    {
        #region Non-Class Members

        [System.Xml.Serialization.XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7,TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        #endregion
		
        #region Non Tags

        [System.Xml.Serialization.XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7,TagName = "Line", Order= 0, Optional = true)]
        public string Line;

        #endregion

        /// <summary>
        /// Serialized as the versaoEvento attribute. Its metadata allows 1 to 4 characters and
        /// names VerifyVersaoEventoMDFe, the same as the other MDF-e detail types.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght =1, MaxLenght=4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
        public string versao;

        /// <summary>
        /// When this reference is null, XmlSerializer writes no evEncMDFe element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("evEncMDFe")]
        public evEncMDFe evEncMDFe;
    }

    [Serializable]
    public class evEncMDFe
    {
        [System.Xml.Serialization.XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        [System.Xml.Serialization.XmlElement("nProt")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
        public string nProt;

        /// <summary>
        /// The metadata points to VerifyDhEventoOnlyDate rather than a length rule, so the format
        /// check for dtEnc is left to that named action.
        /// </summary>
        [System.Xml.Serialization.XmlElement("dtEnc")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dtEnc", CustomVerifyAction = "VerifyDhEventoOnlyDate", UniqueId = "dtEnc", Order = 4)]
        public string dtEnc;

        [System.Xml.Serialization.XmlElement("cUF")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "cUF", UniqueId = "cUF", Order = 5, CustomVerifyAction = "VerifyCUFEncMFDe")]
        public string cUF;

        /// <summary>
        /// MinLenght and MaxLenght are both 7, so cMun must be exactly seven characters; a code
        /// such as 123456 is one short.
        /// </summary>
        [System.Xml.Serialization.XmlElement("cMun")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 7, MaxLenght = 7, TagName = "cMun", UniqueId = "cMun", Order = 6)]
        public string cMun;

        /// <summary>
        /// The only field here marked Optional. It also sets MustHaveSeparator to false, a flag no
        /// other field in these types uses.
        /// </summary>
        [System.Xml.Serialization.XmlElement("indEncPorTerceiro")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "indEncPorTerceiro", UniqueId = "indEncPorTerceiro", Order = 7, CustomVerifyAction = "VerifyIndEncPorTerceiro", Optional= true, MustHaveSeparator = false)]
        public string indEncPorTerceiro;

        /// <summary>
        /// XmlIgnore keeps this constant "Closing" out of the XML. The property is not virtual, so
        /// it belongs to evEncMDFe alone and not to the MDFeDetEventoVO hierarchy.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Kind { get { return "Closing"; } }
    }
}

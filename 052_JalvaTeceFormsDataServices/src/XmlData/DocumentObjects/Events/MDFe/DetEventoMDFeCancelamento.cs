/*
 * Declares the detail of an MDF-e cancellation event. DetEventoMDFeCancelamento is reached through
 * an MDFeDetEventoVO reference; it carries the versaoEvento attribute and one evCancMDFe child,
 * which XmlSerializer writes with descEvento, nProt and xJust in that order. Each ValidateInfo
 * attribute attaches metadata to its field: length bounds, an order number and, for CustomVerify
 * fields, the name of a verify action.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe
{
    [Serializable]
    public class DetEventoMDFeCancelamento : MDFeDetEventoVO
    {
        #region Non-Class Members

        /// <summary>
        /// LineNumber and Line are marked XmlIgnore, so they never reach the XML. They live only on
        /// the object and carry optional metadata of 1 to 7 characters.
        /// </summary>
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
        /// Serialized as the versaoEvento attribute, although its metadata tag is versao. The
        /// metadata allows 1 to 4 characters and names the VerifyVersaoEventoMDFe action.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
        public string versao;
        
        /// <summary>
        /// Has no ValidateInfo of its own. When null, XmlSerializer leaves out the evCancMDFe
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("evCancMDFe")]
        public evCancMDFe evCancMDFe;
    }

    [Serializable]
    public class evCancMDFe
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

        [System.Xml.Serialization.XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// Both MinLenght and MaxLenght are 15, so the metadata fixes nProt at exactly 15
        /// characters.
        /// </summary>
        [System.Xml.Serialization.XmlElement("nProt")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
        public string nProt;

        /// <summary>
        /// Plain string metadata of 15 to 255 characters with no custom action, so a justification
        /// of 14 characters falls below the stated minimum.
        /// </summary>
        [System.Xml.Serialization.XmlElement("xJust")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 255, TagName = "xJust", UniqueId = "xJust", Order = 4)]
        public string xJust;
    }
}

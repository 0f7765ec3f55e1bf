/*
 * Declares the detail of an MDF-e driver-inclusion event. DetEventoMDFeInclusaoDeCondutor
 * overrides Kind, holds the versaoEvento attribute and wraps an evIncCondutorMDFe. That child is
 * written with descEvento followed by a condutor element of type CondutorMDFe.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe
{
    [Serializable]
    public class DetEventoMDFeInclusaoDeCondutor : MDFeDetEventoVO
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
        /// Written as the versaoEvento attribute. The metadata gives 1 to 4 characters and names
        /// VerifyVersaoEventoMDFe.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght =1, MaxLenght=4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
        public string versao;

        [System.Xml.Serialization.XmlElement("evIncCondutorMDFe")]
        public evIncCondutorMDFe evIncCondutorMDFe;

        /// <summary>
        /// Because this overrides the virtual base property, code holding an MDFeDetEventoVO reads
        /// "ConductorInclusion" here instead of the base "DetEvento". XmlIgnore keeps the value out
        /// of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Kind { get { return "ConductorInclusion"; } }
    }

    [Serializable]
    public class evIncCondutorMDFe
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
        /// Carries no ValidateInfo here. When it is null, XmlSerializer omits the condutor element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("condutor")]
        public CondutorMDFe condutor;

        /// <summary>
        /// A separate, non-virtual Kind on the inner type. It returns the same "ConductorInclusion"
        /// text and is also excluded from serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Kind { get { return "ConductorInclusion"; } }
    }
}

using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define Main VO for XML deserialization of fields defined on DataBase
    /// <sourcefile>Core/Business/Model/VO/MdfeConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    [XmlRoot(ElementName = "MDFeConnectionConfig")]
    public class MdfeConnectionConfigXmlVO
    {
        #region Constructor
        /// <summary>
        /// Public Constructor
        /// </summary>
        public MdfeConnectionConfigXmlVO()
        {
            Fields = new FieldsMDFeConfigXml();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get, Set Fields of XML
        /// </summary>
        [XmlElement(ElementName = "fields")]
        public FieldsMDFeConfigXml Fields { get; set; }
        #endregion


    }

    /// <summary>
    /// Define VO for Fields Node
    /// <sourcefile>Core/Business/Model/VO/MdfeConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    public class FieldsMDFeConfigXml
    {
        #region Constructor
        /// <summary>
        /// Public Constructor
        /// </summary>
        public FieldsMDFeConfigXml()
        {
            // The default cancel limit is in minutes: 24 * 60 = 1440, one day.
            TimeLimitCanc = 24 * 60; //time to cancel
            CurrentStatus = JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum.Online;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get, Set CurrentStatus.
        /// </summary>
        [XmlIgnore]
        public JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum CurrentStatus { get; set; }

        /// <summary>
        /// Get, Set CurrentStatus as string
        /// </summary>
        [XmlElement(ElementName = "CurrentStatus")]
        public string CurrentStatusAsString {
            // Written as the enum's integer, e.g. "1", not its name.
            get { return ((int)CurrentStatus).ToString(); }
            // Enum.Parse takes either the name or a number. Null or unknown text throws and stops
            // deserialization.
            set { CurrentStatus = (JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum)System.Enum.Parse(typeof(JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum),value); }
        }


        /// <summary>
        /// Get, Set ControlCancelTime
        /// </summary>
        public bool ControlCancelTime { get; set; }

        /// <summary>
        /// Get, Set TimeLimitCanc
        /// </summary>
        public int TimeLimitCanc { get; set; }

        /// <summary>
        /// Get, Set Time Zone
        /// </summary>
        public int TimeZone { get; set; }
        #endregion

    }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define Main VO for XML deserialization of fields defined on DataBase
    /// <sourcefile>Core/Business/Model/VO/NFeConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    [XmlRoot("NFeConnectionConfig")]
    public class NfeConnectionConfigXmlVO
    {
        #region Constructor

        /// <summary>
        /// Public Constructor
        /// </summary>
        public NfeConnectionConfigXmlVO()
        {
            Fields = new FieldsNFeConfigXml();
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Get, Set Fields of XML
        /// </summary>
        [XmlElement(ElementName = "fields")]
        public FieldsNFeConfigXml Fields{get; set; }
        #endregion

    }

    /// <summary>
    /// Define VO for Fields Node
    /// <sourcefile>Core/Business/Model/VO/NFeConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    public class FieldsNFeConfigXml
    {
        #region Constructor

        /// <summary>
        /// Public Constructor
        /// </summary>
        public FieldsNFeConfigXml()
        {
            // The events list starts empty, so a config with no SupportedEvents node gives an
            // empty list, not null.
            SuportedEvents  = new List<EventNFeConfigXml>();
            CurrentStatus   = JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum.Online;
        }
        #endregion

        #region Public Properties

        // The NF-e engine writes these flags as bool.ToString() ("True"/"False"), which XmlSerializer's xsd:boolean
        // does not read; they are read and written through text, as CurrentStatus is.
        /// <summary>
        /// Get, Set FillDestFieldsNT.
        /// </summary>
        [XmlIgnore]
        public bool FillDestFieldsNT { get; set; }

        [XmlElement(ElementName = "FillDestFieldsNT")]
        public string FillDestFieldsNTAsString { get { return FillDestFieldsNT.ToString(); } set { FillDestFieldsNT = bool.Parse(value); } }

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
            // Stored as the integer value; on reading, Enum.Parse takes a name or a number, and
            // empty or unknown text throws.
            get { return ((int)CurrentStatus).ToString(); }
            set { CurrentStatus = (JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum)System.Enum.Parse(typeof(JalvaTec.eForms.New.Core.Business.Model.Enum.ConnectionStatusEnum),value); }
        }

        /// <summary>
        /// Get, Set UseOnlyDefaultNameSpace.
        /// </summary>
        [XmlIgnore]
        public bool UseOnlyDefaultNameSpace { get; set; }

        [XmlElement(ElementName = "USEONLYDEFAULTNAMESPACE")]
        public string UseOnlyDefaultNameSpaceAsString { get { return UseOnlyDefaultNameSpace.ToString(); } set { UseOnlyDefaultNameSpace = bool.Parse(value); } }


        /// <summary>
        /// Serialized under its property name. There is no default, so a missing element leaves 0.
        /// </summary>
        public int TimeZone { get; set; }

        /// <summary>
        /// Get, Set ControlCancelTime
        /// </summary>
        [XmlIgnore]
        public bool ControlCancelTime { get; set; }

        [XmlElement(ElementName = "ControlCancelTime")]
        public string ControlCancelTimeAsString { get { return ControlCancelTime.ToString(); } set { ControlCancelTime = bool.Parse(value); } }

        /// <summary>
        /// Get, Set TimeLimitCanc
        /// </summary>
        public int TimeLimitCanc { get; set; }

        /// <summary>
        /// Get, Set SuportedEvents.
        /// </summary>
        [XmlArray("SupportedEvents")]
        [XmlArrayItem("Event")]
        public List<EventNFeConfigXml> SuportedEvents { get; set; }

        #endregion

    }

    /// <summary>
    /// Define VO for EventNFeConfigXml
    /// <sourcefile>Core/Business/Model/VO/NFeConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    public class EventNFeConfigXml
    {
        #region Properties

        /// <summary>
        /// Get, Set Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Get, Set Code.
        /// </summary>
        public int Code { get; set; }

        #endregion
    }
}

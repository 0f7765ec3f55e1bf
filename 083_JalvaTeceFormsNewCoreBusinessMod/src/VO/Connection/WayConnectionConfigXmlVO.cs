using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define Main VO for Way XML
    /// <sourcefile>Core/Business/Model/VO/WayConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    [XmlRoot(ElementName = "way")]
    public class WayConnectionConfigXmlVO
    {
        #region Constructor
        /// <summary>
        /// Public Constructor
        /// </summary>
        public WayConnectionConfigXmlVO()
        {
            // Starts empty, so a document without "fields" gives an empty list.
            WayFields = new List<JalvaTec.eForms.New.Core.Business.Model.VO.Job.TORRELIOWayFieldVO>();
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Indicates that the input XML structures has been compiled
        /// </summary>
        [XmlIgnore]
        public bool Compiled { get; set; }

        /// <summary>
        /// Version of the input.
        /// </summary>
        [XmlElement(ElementName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Name of the master table, where the [way] fild are defined.
        /// </summary>
        [XmlElement(ElementName = "mastertablename")]
        public string MasterTableName { get; set; }

        /// <summary>
        /// Name of the table where the fields are normalized (1 row by field).
        /// </summary>
        [XmlElement(ElementName = "childtablename")]
        public string ChildTableName { get; set; }

        /// <summary>
        /// Indicatores that the table NDDocumentRecord is already compiled from the [way] tags.
        /// </summary>
        [XmlElement(ElementName = "compiled")]
        public string CompiledAsString { get { return Compiled.ToString(); } set { Compiled = Convert.ToBoolean(value.ToLower()); } }

        /// <summary>
        /// Get, Set Way Fields
        /// </summary>
        [XmlArray("fields")]
        [XmlArrayItem("field")]
        public List<JalvaTec.eForms.New.Core.Business.Model.VO.Job.TORRELIOWayFieldVO> WayFields { get; set; }

        /// <summary>
        /// Get, Set InsertMasterSQLData.
        ///  No XML representation
        /// </summary>
        [XmlIgnore]
        public string InsertMasterSQLData { get; set; }

        /// <summary>
        /// Get, Set InsertChildSQLData.
        /// No XML representation
        /// </summary>
        [XmlIgnore]
        public string InsertChildSQLData { get; set; }

        /// <summary>
        /// Get, Set UpdateChildSQLData.
        /// No XML representation
        /// </summary>
        [XmlIgnore]
        public string UpdateChildSQLData { get; set; }

        /// <summary>
        /// Get, Set SqlFindWayByHashCode.
        /// No XML representation
        /// </summary>
        [XmlIgnore]
        public string SqlFindWayByHashCode { get; set; }

        /// <summary>
        /// Get, Set SqlUpdateMasterTableTotalDocuments.
        /// No XML representation
        /// </summary>
        [XmlIgnore]
        public string SqlUpdateMasterTableTotalDocuments { get; set; }
        #endregion

    }
}

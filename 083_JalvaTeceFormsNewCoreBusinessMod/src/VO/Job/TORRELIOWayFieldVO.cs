/*
 * Describes one field: name, column, display name, order, Assertment text and three enum settings.
 * The enums are XmlIgnore and go to XML as integers through the kind, datatype and filterType
 * properties, whose setters parse the number back into the enum. CompareTo orders fields by Order,
 * so List.Sort can arrange them, and Clone returns a member-by-member copy.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;



using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TORRELIOWayFieldVO : IComparable, ICloneable
    {

        #region Atributos

        /// <summary>
        /// This and the next two enums are kept out of XML; the *AsInt properties below are their
        /// serialized form.
        /// </summary>
        [XmlIgnore]
        public WayFieldType FieldType { get; set; }
        [XmlIgnore]
        public DataTypeEnum DataType { get; set; }
        [XmlIgnore]
        public FilterTypeEnum FilterType { get; set; }
        #endregion

        #region Propriedades
        [XmlElement(ElementName = "name")]
        public String FieldName { get; set; }
        [XmlElement(ElementName = "columnname")]
        public String ColumnName { get; set; }
        [XmlElement(ElementName = "displayname")]
        public String DisplayName { get; set; }
        [XmlElement(ElementName = "kind")]
        public Int32 FieldTypeAsInt
        {
            get { return (Int32)FieldType; }
            // Parses the number's text as WayFieldType, so 1 becomes "1" and then enum value 1.
            // Numbers with no named member are also accepted.
            set { FieldType = (WayFieldType)System.Enum.Parse(typeof(WayFieldType), value.ToString()); }
        }
        [XmlElement(ElementName = "datatype")]
        public Int32 DataTypeAsInt
        {
            get { return (Int32)DataType; }
            set { DataType = (DataTypeEnum)System.Enum.Parse(typeof(DataTypeEnum), value.ToString()); }
        }
        [XmlElement(ElementName = "order")]
        public Int32 Order { get; set; }
        [XmlElement(ElementName = "assertment")]
        public String Assertment { get; set; }
        [XmlElement(ElementName = "filterType")]
        public Int32 FilterTypeAsInt
        {
            get { return (Int32)FilterType; }
            set { FilterType = (FilterTypeEnum)System.Enum.Parse(typeof(FilterTypeEnum), value.ToString()); }
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Sorts by Order only. Throws if other is null or not a TORRELIOWayFieldVO.
        /// </summary>
        public int CompareTo(object other)
        {
            return this.Order.CompareTo(((TORRELIOWayFieldVO)other).Order);
        }

        public Object Clone()
        {
            // A shallow copy. Every member is a string, enum or int, so the copy shares no mutable
            // state with the original.
            return this.MemberwiseClone();
        }

        #endregion
    }
}

/*
 * Describes one field with its column, display name, types and filter. CompareTo orders fields by
 * Order alone, and Clone defers to CoreUtil.Clone.
 */
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.eForms.VO.Job
{
    public class TORRELIOWayFieldVO : IComparable, ICloneable
    {
        public string FieldName = string.Empty;
        public string ColumnName = string.Empty;
        public string DisplayName = string.Empty;
        public WayFieldType FieldType;
        public DataTypeEnum DataType;
        public string Assertment = string.Empty;
        public int Order;
        public FilterTypeEnum FilterType;

        /// <summary>
        /// Casts other directly, so a null or an object of another type throws instead of returning
        /// a result.
        /// </summary>
        public int CompareTo(object other)
        {
            return this.Order.CompareTo(((TORRELIOWayFieldVO)other).Order);
        }

        public object Clone()
        {
            return CoreUtil.Clone(this);
        }
    }
}

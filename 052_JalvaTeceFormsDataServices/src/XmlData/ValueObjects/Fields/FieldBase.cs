/*
 * Base for field entries. XmlInclude registers its three subtypes so that XmlSerializer can read
 * and write them inside FieldBase lists.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    [Serializable]
    [XmlInclude(typeof(DynamicField))]
    [XmlInclude(typeof(BreakField))]
    [XmlInclude(typeof(ReplicateField))]
    public class FieldBase : ICloneable
    {
        public FieldBase()
        {
            FieldPDF = string.Empty;
        }

        public string FieldPDF { get; set; }

        /// <summary>
        /// MemberwiseClone returns an object of the runtime subtype with every field copied
        /// shallowly, so referenced objects would stay shared.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

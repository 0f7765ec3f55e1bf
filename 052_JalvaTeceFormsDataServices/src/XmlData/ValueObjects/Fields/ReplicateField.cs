/*
 * Adds no members to FieldBase. Only its type and its XML root name set it apart.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    [Serializable, XmlRoot("ReplicateFieldVO")]
    public class ReplicateField : FieldBase
    {
    }
}

/*
 * Holds a name, a value and a data type of an extra field as plain strings that default to null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    public class AdditionalField
    {
        public string Name;
        public string Value;
        public string DataType;
    }
}

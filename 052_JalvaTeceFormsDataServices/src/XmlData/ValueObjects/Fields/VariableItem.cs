/*
 * Holds a variable's number, name and value as strings that default to null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    public class VariableItem
    {
        public string Number;
        public string Name;
        public string Value;
    }
}

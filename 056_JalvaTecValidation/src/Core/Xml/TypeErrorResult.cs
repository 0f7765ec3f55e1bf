using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is not of the element's data type.
    /// </summary>
    public class TypeErrorResult : ValueErrorResult
    {
        public string DataType { get; set; }

        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' is not a valid {2}.", CurrentValue, Element.Name, DataType);
            }
        }
    }
}

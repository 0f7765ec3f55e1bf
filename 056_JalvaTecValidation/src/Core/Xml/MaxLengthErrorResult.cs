using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is longer than the schema's maximum length.
    /// </summary>
    public class MaxLengthErrorResult : ConstraintErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' is longer than the maximum length {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

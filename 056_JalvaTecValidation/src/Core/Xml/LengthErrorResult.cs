using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value's length differs from the exact length the schema sets.
    /// </summary>
    public class LengthErrorResult : ConstraintErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' must have length {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

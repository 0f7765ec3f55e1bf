using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is shorter than the schema's minimum length.
    /// </summary>
    public class MinLengthErrorResult : ConstraintErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' is shorter than the minimum length {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is not below the schema's exclusive maximum.
    /// </summary>
    public class MaxExclusiveRangeErrorResult : RangeErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' must be less than {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

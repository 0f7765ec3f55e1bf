using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is not above the schema's exclusive minimum.
    /// </summary>
    public class MinExclusiveRangeErrorResult : RangeErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' must be greater than {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is below the schema's inclusive minimum.
    /// </summary>
    public class MinInclusiveRangeErrorResult : RangeErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' is less than the minimum {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

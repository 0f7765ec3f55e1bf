using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is above the schema's inclusive maximum.
    /// </summary>
    public class MaxInclusiveRangeErrorResult : RangeErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' is greater than the maximum {2}.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

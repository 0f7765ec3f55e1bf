using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The number has more digits after the decimal point than the schema allows.
    /// </summary>
    public class FractionDigitsNumericErrorResult : ConstraintErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' has more than {2} fraction digits.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The number has more digits in total than the schema allows.
    /// </summary>
    public class TotalDigitsNumericErrorResult : ConstraintErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' has more than {2} digits.", CurrentValue, Element.Name, Constraint);
            }
        }
    }
}

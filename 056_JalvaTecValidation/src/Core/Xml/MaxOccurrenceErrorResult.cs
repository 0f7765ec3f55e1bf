using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// A child occurs more times than the schema's maximum.
    /// </summary>
    public class MaxOccurrenceErrorResult : OccurrenceErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The element '{0}' may contain '{1}' at most {2} time(s).", Element.Name, ChildName.LocalName, OccurrenceTimes);
            }
        }
    }
}

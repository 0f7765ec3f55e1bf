using System.Xml.Linq;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// Base for errors where a child occurs too few or too many times.
    /// </summary>
    public abstract class OccurrenceErrorResult : AbstractErrorResult
    {
        public XName ChildName { get; set; }

        public decimal OccurrenceTimes { get; set; }
    }
}

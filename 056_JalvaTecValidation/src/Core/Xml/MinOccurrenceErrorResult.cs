using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// A required child is missing or occurs fewer times than the schema's minimum; for a choice, ChildNames lists every branch.
    /// </summary>
    public class MinOccurrenceErrorResult : OccurrenceErrorResult
    {
        public List<XName> ChildNames { get; set; }

        public override string Message
        {
            get
            {
                return ChildNames != null && ChildNames.Count > 0
                    ? string.Format("The element '{0}' must contain one of: {1}.", Element.Name, string.Join(", ", ChildNames.Select(n => n.LocalName)))
                    : string.Format("The element '{0}' must contain '{1}' at least {2} time(s).", Element.Name, ChildName == null ? null : ChildName.LocalName, OccurrenceTimes);
            }
        }
    }
}

using System.Xml.Linq;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// Base for errors in the order of a sequence's children.
    /// </summary>
    public abstract class SequenceOrderErrorResult : AbstractErrorResult
    {
        public XName ExpectedElement { get; set; }

        public XName FoundElement { get; set; }
    }
}

/*
 * Error for a sequence that ends before an expected child. Only ExpectedElement is used.
 */
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The sequence ends before an expected child.
    /// </summary>
    public class MissingElementSequenceOrderErrorResult : SequenceOrderErrorResult
    {
        public override string Message
        {
            get
            {
                // A null ExpectedElement is shown as empty quotes instead of throwing.
                return string.Format("In '{0}', the element '{1}' is missing.", Element.Name, ExpectedElement == null ? null : ExpectedElement.LocalName);
            }
        }
    }
}

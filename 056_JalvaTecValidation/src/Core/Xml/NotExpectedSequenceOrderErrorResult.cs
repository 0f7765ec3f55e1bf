using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// A child stands after the last item of the sequence.
    /// </summary>
    public class NotExpectedSequenceOrderErrorResult : SequenceOrderErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("In '{0}', the element '{1}' is not expected.", Element.Name, FoundElement.LocalName);
            }
        }
    }
}

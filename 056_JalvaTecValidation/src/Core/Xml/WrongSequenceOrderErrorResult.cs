using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// A child stands where the sequence expects another one.
    /// </summary>
    public class WrongSequenceOrderErrorResult : SequenceOrderErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("In '{0}', the element '{1}' was found where '{2}' was expected.", Element.Name, FoundElement.LocalName, ExpectedElement.LocalName);
            }
        }
    }
}

using System.Xml.Linq;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// A child of an xs:all group does not occur exactly once.
    /// </summary>
    public class AllOrderErrorResult : AbstractErrorResult
    {
        public XName ChildName { get; set; }

        public override string Message
        {
            get
            {
                return string.Format("The element '{0}' must contain '{1}' exactly once.", Element.Name, ChildName.LocalName);
            }
        }
    }
}

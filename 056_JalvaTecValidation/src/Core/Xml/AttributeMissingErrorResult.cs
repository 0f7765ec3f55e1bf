/*
 * Error for an element that lacks a required attribute. The message names the element and only the
 * attribute's local name, so neither the attribute's namespace nor AttributeType appears in it.
 */
using System.Xml.Linq;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// A required attribute is missing.
    /// </summary>
    public class AttributeMissingErrorResult : AbstractErrorResult
    {
        public XName AttributeName { get; set; }

        public XName AttributeType { get; set; }

        public override string Message
        {
            get
            {
                return string.Format("The element '{0}' must have the attribute '{1}'.", Element.Name, AttributeName.LocalName);
            }
        }
    }
}

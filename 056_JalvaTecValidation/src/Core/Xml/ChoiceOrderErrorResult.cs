/*
 * Error raised when more than one branch of a choice occurs in an element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// More than one branch of a choice occurs.
    /// </summary>
    public class ChoiceOrderErrorResult : AbstractErrorResult
    {
        /// <summary>
        /// Filled by adding to AllowedChildren. The message joins the local names with commas, so a
        /// and b give "only one of: a, b.", and an empty list leaves nothing after the colon.
        /// </summary>
        private readonly List<XName> _allowedChildren = new List<XName>();

        public List<XName> AllowedChildren
        {
            get { return _allowedChildren; }
        }

        public override string Message
        {
            get
            {
                return string.Format("The element '{0}' must contain only one of: {1}.", Element.Name, string.Join(", ", AllowedChildren.Select(n => n.LocalName)));
            }
        }
    }
}

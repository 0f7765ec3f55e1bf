/*
 * Error for a value that is not in the schema's enumeration.
 */
using System.Collections.Generic;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value is not one of the values the schema allows.
    /// </summary>
    public class EnumerationErrorResult : ValueErrorResult
    {
        /// <summary>
        /// Filled by adding to AllowedValues. The message lists the values as stored, joined by
        /// commas, so an empty list leaves nothing after the colon.
        /// </summary>
        private readonly List<string> _allowedValues = new List<string>();

        public List<string> AllowedValues
        {
            get { return _allowedValues; }
        }

        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' is not one of the allowed values: {2}.", CurrentValue, Element.Name, string.Join(", ", AllowedValues));
            }
        }
    }
}

/*
 * Error for a value that matches none of the schema's patterns.
 */
using System.Collections.Generic;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The value does not match the pattern the schema gives.
    /// </summary>
    public class PatternErrorResult : ValueErrorResult
    {
        /// <summary>
        /// Filled by adding to AllowedPatterns. The message joins the patterns with " or ", so two
        /// patterns read "p1 or p2", and an empty list leaves the end of the message blank.
        /// </summary>
        private readonly List<string> _allowedPatterns = new List<string>();

        public List<string> AllowedPatterns
        {
            get { return _allowedPatterns; }
        }

        public override string Message
        {
            get
            {
                return string.Format("The value '{0}' of '{1}' does not match the pattern {2}.", CurrentValue, Element.Name, string.Join(" or ", AllowedPatterns));
            }
        }
    }
}

using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// The element or attribute is not declared in the schema.
    /// </summary>
    public class DeclarationErrorResult : AbstractErrorResult
    {
        public override string Message
        {
            get
            {
                return string.Format("The element '{0}' is not declared in the schema.", Element.Name);
            }
        }
    }
}

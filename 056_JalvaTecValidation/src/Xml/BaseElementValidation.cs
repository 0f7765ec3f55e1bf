/*
 * Supplies the first check that every shown validator inherits: the node must have a simple or
 * complex schema type, or a DeclarationErrorResult is thrown.
 */
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;

namespace JalvaTec.Validation.Xml
{
    internal class BaseElementValidation : AbstractElementValidation, IDeclarationValidable
    {
        public void ValidateDeclaration()
        {
            if (Element.Type == TypeKind.None)
            {
                throw new ValidationException(new DeclarationErrorResult
                {
                    Exception = Element.Exception,
                    Element = Element.ToErrorElement()
                });
            }
        }

        /// <summary>
        /// Only binds the wrapper; subclasses call this first and then read its schema info.
        /// </summary>
        public override void InitializeComponents(AbstractXElement element)
        {
            Element = element;
        }
        public override void Validate()
        {
            ValidateDeclaration();
        }
    }
}

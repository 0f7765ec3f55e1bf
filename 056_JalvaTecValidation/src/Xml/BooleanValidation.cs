/*
 * Adds no checks of its own: boolean values get exactly the simple-type validation of
 * SimpleTypeElementValidation, and both overrides only forward to it.
 */
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.Validation.Xml
{
    internal class BooleanValidation : SimpleTypeElementValidation
    {
        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();
        }
    }
}

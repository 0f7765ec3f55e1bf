/*
 * Chooses the validation object for an element from its type name. Simple value types and complex
 * content kinds map to their own validators, and any other name maps to BaseElementValidation.
 */
using System;

namespace JalvaTec.Validation.Xml
{
    internal class XmlValidationFactory
    {
        public static AbstractElementValidation Create(string elementTypeName)
        {
            // A null name throws instead of taking the default case.
            if (elementTypeName == null)
            {
                throw new ArgumentNullException("elementTypeName", "The string elementTypeName cannot be null.");
            }

            var elementValidation = default(AbstractElementValidation);

            // Matching is an exact, case-sensitive string comparison, so an empty or unknown name
            // falls to the default case.
            switch (elementTypeName)
            {
                case "Boolean":
                    elementValidation = new BooleanValidation();
                    break;
                case "DateTime":
                    elementValidation = new DateValidation();
                    break;
                case "Decimal":
                    elementValidation = new NumericValidation();
                    break;
                case "String":
                    elementValidation = new StringValidation();
                    break;
                case "Byte[]":
                    elementValidation = new BinaryValidation();
                    break;

                // COMPLEX
                case "EmptyParticle":
                    elementValidation = new ComplexTypeElementValidation();
                    break;
                case "XmlSchemaSequence":
                    elementValidation = new SequenceElementValidation();
                    break;
                case "XmlSchemaAll":
                    elementValidation = new AllElementValidation();
                    break;
                case "XmlSchemaChoice":
                    elementValidation = new ChoiceElementValidation();
                    break;

                default:
                    elementValidation = new BaseElementValidation();
                    break;
            }

            // Each call builds a new object, so the parsed value and facets one element loads are
            // never shared with the concurrent tasks XmlValidator runs for other elements.
            return elementValidation;
        }
    }
}

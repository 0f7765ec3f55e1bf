/*
 * Checks a string element's text length against the length, maxLength and minLength facets after
 * the base type, enumeration and pattern checks. Each check takes the first facet of its kind from
 * the facets gathered by the base class, where the type's own facets come before its base type's.
 * It compares that facet with the character count of the raw value and throws a
 * ValidationException on the first failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;

namespace JalvaTec.Validation.Xml
{
    internal class StringValidation : SimpleTypeElementValidation, ILengthValidable
    {
        public void ValidateLength()
        {
            var facet = _facets.OfType<XmlSchemaLengthFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = Convert.ToDecimal(facet.Value);
                // Length counts UTF-16 chars; with length 5, both "abcd" and "abcdef" fail.
                if (Element.Value.Length != constraint)
                {
                    throw new ValidationException(new LengthErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateMaxLength()
        {
            var facet = _facets.OfType<XmlSchemaMaxLengthFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = Convert.ToDecimal(facet.Value);
                // The limit itself is allowed: with maxLength 3, "abc" passes and "abcd" fails.
                if (Element.Value.Length > constraint)
                {
                    throw new ValidationException(new MaxLengthErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateMinLength()
        {
            var facet = _facets.OfType<XmlSchemaMinLengthFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = Convert.ToDecimal(facet.Value);
                if (Element.Value.Length < constraint)
                {
                    throw new ValidationException(new MinLengthErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        /// <summary>
        /// Only the base setup is needed, because every check here reads Element.Value directly
        /// instead of a parsed value.
        /// </summary>
        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);
        }

        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();

            // The length facet is checked first, so a value that breaks both length and maxLength
            // reports only the length error.
            ValidateLength();
            ValidateMaxLength();
            ValidateMinLength();
        }
    }
}

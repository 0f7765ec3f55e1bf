/*
 * Validates base64-encoded content. The text must decode, and the length, maxLength and minLength
 * facets are checked against the number of decoded bytes rather than characters. The value is
 * decoded once during InitializeComponents and again in ValidateType, which reports a
 * TypeErrorResult when decoding fails. Validate runs the inherited checks and then the three
 * length checks in that order, stopping at the first thrown ValidationException.
 */
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Schema;

namespace JalvaTec.Validation.Xml
{
    internal class BinaryValidation : SimpleTypeElementValidation, ILengthValidable
    {
        protected byte[] _elementValue;

        public override void ValidateType()
        {
            var validType = false;
            try
            {
                // Convert.FromBase64String throws FormatException for malformed text; the catch
                // turns that into the flag tested below.
                _elementValue = Convert.FromBase64String(Element.Value);
                validType = true;
            }
            catch (FormatException) { }

            if (!validType)
            {
                throw new ValidationException(new TypeErrorResult
                {
                    Exception = Element.Exception,
                    Element = Element.ToErrorElement(),

                    CurrentValue = Element.Value,
                    DataType = Element.SchemaInfo.SchemaType.Datatype.ValueType.Name
                });
            }
        }
        public void ValidateLength()
        {
            // Only the first length facet is used. Example: "AQID" is four characters but three
            // bytes, so a length facet of 3 passes and 4 fails.
            var facetByLength = _facets.OfType<XmlSchemaLengthFacet>().FirstOrDefault();
            if (facetByLength != null)
            {
                // Facet values are schema strings; Convert.ToDecimal parses them so they can be
                // compared with the byte count.
                var length = Convert.ToDecimal(facetByLength.Value);

                if (_elementValue.Length != length)
                {
                    throw new ValidationException(new LengthErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),

                        CurrentValue = Element.Value,
                        Constraint = length
                    });
                }
            }
        }
        public void ValidateMaxLength()
        {
            var facetByMaxLength = _facets.OfType<XmlSchemaMaxLengthFacet>().FirstOrDefault();
            if (facetByMaxLength != null)
            {
                var maxLength = Convert.ToDecimal(facetByMaxLength.Value);

                if (_elementValue.Length > maxLength)
                {
                    throw new ValidationException(new MaxLengthErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),

                        CurrentValue = Element.Value,
                        Constraint = maxLength
                    });
                }
            }
        }
        public void ValidateMinLength()
        {
            var facetByMinLength = _facets.OfType<XmlSchemaMinLengthFacet>().FirstOrDefault();
            if (facetByMinLength != null)
            {
                var minLength = Convert.ToDecimal(facetByMinLength.Value);

                if (_elementValue.Length < minLength)
                {
                    throw new ValidationException(new MinLengthErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),

                        CurrentValue = Element.Value,
                        Constraint = minLength
                    });
                }
            }
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);

            try
            {
                // A decode failure is swallowed here and leaves _elementValue unset; ValidateType
                // is where the bad value is reported.
                _elementValue = Convert.FromBase64String(Element.Value);
            }
            catch (FormatException) { }
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            // The inherited checks run before the length checks, which read _elementValue.
            base.Validate();
            ValidateLength();
            ValidateMaxLength();
            ValidateMinLength();
        }
    }
}

/*
 * Validates a decimal element against range and digit facets, on top of the base type, enumeration
 * and pattern checks. InitializeComponents parses the element text once with en-US number rules
 * into _elementValue, and the four range checks compare that value with their facet values. The
 * fractionDigits and totalDigits checks instead count characters in the raw text. Validate runs
 * the base checks, then the ranges, then the digit checks, and the first failing check throws a
 * ValidationException that ends the run for this element.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;

namespace JalvaTec.Validation.Xml
{
    internal class NumericValidation : SimpleTypeElementValidation, IRangeValidable, INumberValidable
    {
        /// <summary>
        /// Parsed element value; it stays 0 when parsing fails, since each element gets a new
        /// instance from XmlValidationFactory.
        /// </summary>
        protected decimal _elementValue;
        
        public void ValidateMinInclusive()
        {
            var facet = _facets.OfType<XmlSchemaMinInclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                // Facet text goes through the same en-US parsing as the element value, so both
                // sides compare as decimals: with a facet of "10.5", the value "10.50" is equal
                // and passes minInclusive.
                var constraint = GetValue(facet.Value);
                
                if (_elementValue < constraint)
                {
                    throw new ValidationException(new MinInclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateMinExclusive()
        {
            var facet = _facets.OfType<XmlSchemaMinExclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = GetValue(facet.Value);

                // Equality fails here: with minExclusive 0, a value of 0 is rejected.
                if (_elementValue <= constraint)
                {
                    throw new ValidationException(new MinExclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateMaxInclusive()
        {
            var facet = _facets.OfType<XmlSchemaMaxInclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = GetValue(facet.Value);

                if (_elementValue > constraint)
                {
                    throw new ValidationException(new MaxInclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateMaxExclusive()
        {
            var facet = _facets.OfType<XmlSchemaMaxExclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = GetValue(facet.Value);

                // With maxExclusive 100, 99.99 passes and 100 fails.
                if (_elementValue >= constraint)
                {
                    throw new ValidationException(new MaxExclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateFractionDigits()
        {
            var facet = _facets.OfType<XmlSchemaFractionDigitsFacet>().FirstOrDefault();
            if (facet != null)
            {
                // The facet text is converted without a culture argument; the result is only
                // compared with a character count.
                var constraint = Convert.ToDecimal(facet.Value);

                // Digits after the last dot are counted as written, so with fractionDigits 2,
                // "3.14" passes, "3.145" fails, and text without a dot passes.
                if (Element.Value.Contains(".") && Element.Value.Split(new[] {'.'}).Last().Length > constraint)
                {
                    throw new ValidationException(new FractionDigitsNumericErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public void ValidateTotalDigits()
        {
            var facet = _facets.OfType<XmlSchemaTotalDigitsFacet>().FirstOrDefault();
            if (facet != null)
            {
                var constraint = Convert.ToDecimal(facet.Value);

                // Counts the characters left in the raw text after dots, the sign and leading zeros are
                // removed, so with totalDigits 4, "12.34" gives 4 and passes while "123.45" gives 5 and fails.
                if (Element.Value.Replace(".", "").TrimStart('-', '+', '0').Length > constraint)
                {
                    throw new ValidationException(new TotalDigitsNumericErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = constraint
                    });
                }
            }
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);

            try
            {
                // Conversion failures are ignored here; the type check in base.Validate runs
                // before any comparison with _elementValue.
                _elementValue = GetValue(Element.Value);
            }
            catch (Exception) { }
        }

        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();

            ValidateMinInclusive();
            ValidateMinExclusive();
            ValidateMaxInclusive();
            ValidateMaxExclusive();
            // The digit checks run last, so a value that breaks both a range facet and a digit
            // facet reports only the range error.
            ValidateFractionDigits();
            ValidateTotalDigits();
        }

        /// <summary>
        /// Pins the en-US culture so a dot is the decimal separator whatever the machine culture
        /// is; for example, "12.50" becomes 12.50m.
        /// </summary>
        private static decimal GetValue(string value)
        {
            return Convert.ToDecimal(value, CultureInfo.GetCultureInfo("en-US"));
        }
    }
}

/*
 * Checks a date-time element's value against the minInclusive, minExclusive, maxInclusive and
 * maxExclusive facets collected by the base class. InitializeComponents parses the element text
 * once into _elementValue. Validate runs the base type, enumeration and pattern checks before the
 * four range checks. Each range check reads the first facet of its kind, converts the facet text
 * with Convert.ToDateTime, and throws a ValidationException holding a range error result on a
 * violation. The first violation therefore skips the remaining checks for that element.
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
    internal class DateValidation : SimpleTypeElementValidation, IRangeValidable
    {
        /// <summary>
        /// Parsed element value; it holds default(DateTime) when the text could not be converted,
        /// because XmlValidationFactory creates a new instance for every element.
        /// </summary>
        protected DateTime _elementValue;

        public void ValidateMinInclusive()
        {
            var facet = _facets.OfType<XmlSchemaMinInclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                // The facet text is parsed with the current culture by Convert.ToDateTime, the
                // same way as the element value.
                var dtConstraint = Convert.ToDateTime(facet.Value);

                if (_elementValue < dtConstraint)
                {
                    throw new ValidationException(new MinInclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = dtConstraint
                    });
                }
            }
        }

        public void ValidateMinExclusive()
        {
            var facet = _facets.OfType<XmlSchemaMinExclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                var dtConstraint = Convert.ToDateTime(facet.Value);

                // Equality fails here: with minExclusive 2020-01-01, a value of 2020-01-01 is
                // rejected, although minInclusive with the same facet would accept it.
                if (_elementValue <= dtConstraint)
                {
                    throw new ValidationException(new MinExclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = dtConstraint
                    });
                }
            }
        }

        public void ValidateMaxInclusive()
        {
            var facet = _facets.OfType<XmlSchemaMaxInclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                var dtConstraint = Convert.ToDateTime(facet.Value);

                if (_elementValue > dtConstraint)
                {
                    throw new ValidationException(new MaxInclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = dtConstraint
                    });
                }
            }
        }

        public void ValidateMaxExclusive()
        {
            var facet = _facets.OfType<XmlSchemaMaxExclusiveFacet>().FirstOrDefault();
            if (facet != null)
            {
                var dtConstraint = Convert.ToDateTime(facet.Value);

                if (_elementValue >= dtConstraint)
                {
                    throw new ValidationException(new MaxExclusiveRangeErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value,
                        Constraint = dtConstraint
                    });
                }
            }
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);

            // A value that does not convert leaves _elementValue at its default; the type check
            // run by base.Validate comes first in Validate and ends the run with its own error if
            // it throws.
            try
            {
                _elementValue = Convert.ToDateTime(Element.Value);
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
        }
    }
}

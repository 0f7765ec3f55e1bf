using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Schema;
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;

namespace JalvaTec.Validation.Xml
{
    /// <summary>
    /// Base for simple-type checks: type, then enumeration, then pattern, each throwing
    /// ValidationException with the first error found.
    /// </summary>
    internal class SimpleTypeElementValidation : BaseElementValidation, IEnumerationValidable, IPatternValidable, ITypeValidable
    {
        protected XmlSchemaSimpleType _schemaType;
        protected XmlSchemaObjectCollection _facets;
        
        public virtual void ValidateEnumeration()
        {
            // the enumerations should have the same type, even on a chain-restriction, so it's safe to do this.
            var enums = _facets.OfType<XmlSchemaEnumerationFacet>().Select(facet => facet.Value).ToList();
            if (enums.Count() > 0)
            {
                // Enumeration values are compared as exact strings against the element text, with
                // no whitespace or value normalisation.
                if (!enums.Contains(Element.Value))
                {
                    var result = new EnumerationErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value
                    };
                    result.AllowedValues.AddRange(enums);
                    throw new ValidationException(result);
                }
            }
        }

        public virtual void ValidatePattern()
        {
            var match = false;
            // the patterns should have the same type, even on a chain-restriction, so it's safe to do this.
            var patterns = _facets.OfType<XmlSchemaPatternFacet>().ToList();
            foreach (var pattern in patterns)
            {
                match = false;
                try
                {
                    // Parsing through the schema datatype applies all of the type's facets, so a
                    // failure here is reported as a pattern error even when another facet caused
                    // it.
                    _schemaType.Datatype.ParseValue(Element.Value, Element.NameTable, Element.NamespaceManager);
                    match = true;
                }
                catch (XmlSchemaException) { }

                if (!match)
                {
                    var result = new PatternErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        CurrentValue = Element.Value
                    };
                    // The error lists every pattern from the type and its base, not only the one
                    // that failed.
                    result.AllowedPatterns.AddRange(patterns.Select(f => f.Value));
                    throw new ValidationException(result);
                }
            }
        }

        public virtual void ValidateType()
        {
            // The CLR value type of the schema datatype decides the check, such as Decimal for
            // xs:decimal.
            var isValid = Element.Value.CanConvert(Element.SchemaInfo.SchemaType.Datatype.ValueType);

            if (!isValid)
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

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);

            // Only types whose Content is a restriction are expected here; a list or union type
            // makes the cast give null.
            _schemaType = Element.SchemaInfo.SchemaType as XmlSchemaSimpleType;
            _facets = new XmlSchemaObjectCollection();
            foreach (XmlSchemaObject ownFacet in (_schemaType.Content as XmlSchemaSimpleTypeRestriction).Facets)
            {
                _facets.Add(ownFacet);
            }

            var baseType = _schemaType.BaseXmlSchemaType as XmlSchemaSimpleType;
            if (baseType != null)
            {
                var baseRestriction = (baseType.Content as XmlSchemaSimpleTypeRestriction);

                if (baseRestriction != null)
                {
                    // _schemaType is an XmlSchemaSimpleType that refers to a built in base type, so it doesn't have any information
                    // in its Content and joining this information is tricky.
                    // We will get the _schemaType facets, then join the base facets.
                    foreach (var baseFacet in baseRestriction.Facets)
                    {
                        // Base facets are appended after the type's own facets in a copy, so the
                        // derived type's facet comes first and FirstOrDefault in the range and
                        // length checks picks it over the base one.
                        _facets.Add(baseFacet);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();

            ValidateType();
            ValidateEnumeration();
            ValidatePattern();
        }
    }
}

/*
 * Checks the order of an xs:sequence content model by pairing the element's child elements with
 * the sequence items position by position. At each index it compares the declared element name
 * with the actual child's name. The first mismatch throws a missing, not-expected or wrong-order
 * result, and positions holding an any wildcard are skipped. It runs after the inherited
 * declaration, attribute and occurrence checks.
 */
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

namespace JalvaTec.Validation.Xml
{
    internal class SequenceElementValidation : ElementContentValidation, IOrderValidable
    {
        private XmlSchemaSequence _sequence;

        public void ValidateOrder()
        {
            // Only element children take part; text and comment nodes are left out.
            var all = ComplexElement.Elements().ToList();

            // The loop runs over the longer of the two lists, so missing trailing children and
            // surplus children are both caught.
            for (int i = 0; i < Math.Max(all.Count(), _sequence.Items.Count); i++)
            {
                XName schemaElementName = null;
                if (i < _sequence.Items.Count)
                {
                    if (_sequence.Items[i] is XmlSchemaAny)
                        continue;

                    if (_sequence.Items[i] is XmlSchemaElement)
                        schemaElementName = (_sequence.Items[i] as XmlSchemaElement).QualifiedName.ToXName();
                }

                XName currentElementName = null;
                if (i < all.Count())
                    currentElementName = (all[i] as XElement).Name;

                // A missing child is allowed only when the item at this position has minOccurs 0.
                // Example: items A and B (minOccurs 0) with child A alone reach index 1 with no
                // child, and B is optional, so the check passes.
                if (currentElementName == null)
                {
                    if ((_sequence.Items[i] as XmlSchemaParticle)?.MinOccurs == 0)
                        continue;

                    throw new ValidationException(new MissingElementSequenceOrderErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        ExpectedElement = schemaElementName
                    });
                }

                // No declared element stands at this position, either past the end of the sequence
                // or at a nested group item. Children A, C against the single item A therefore
                // yield NotExpected for C at index 1.
                if (schemaElementName == null)
                {
                    throw new ValidationException(new NotExpectedSequenceOrderErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        FoundElement = currentElementName
                    });
                }

                if (schemaElementName != currentElementName)
                {
                    throw new ValidationException(new WrongSequenceOrderErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        ExpectedElement = schemaElementName,
                        FoundElement = currentElementName
                    });
                }
            }
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);
            // _particle is only set by the base call, so the cast must come after it.
            _sequence = _particle as XmlSchemaSequence;
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();
            ValidateOrder();
        }
    }
}

/*
 * Extends the declaration check with attribute validation for elements of complex type. Each
 * attribute declared on the element's complex type is looked up on the element by qualified name.
 * A required one that is missing throws AttributeMissingErrorResult, and an optional one that is
 * missing is skipped. A present one is wrapped, given the element's context through Inherit, and
 * validated by the validator that XmlValidationFactory.Create picks from its type name.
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
    internal class ComplexTypeElementValidation : BaseElementValidation, IAttributeValidable
    {
        public XElement ComplexElement { get; set; }
        public XmlSchemaComplexType SchemaType { get; set; }
        

        public void ValidateAttributes()
        {
            // Only schema attribute declarations are visited, so attributes the schema does not
            // declare are not reported here.
            var attributes = (Element.Base as XElement).Attributes();
            (Element.SchemaInfo.SchemaType as XmlSchemaComplexType).Attributes.OfType<XmlSchemaAttribute>().ToList().ForEach(att =>
            {
                var attribute = attributes.FirstOrDefault(a => a.Name == att.QualifiedName.ToXName());
                if (attribute == null)
                {
                    if (att.Use == XmlSchemaUse.Required)
                        throw new ValidationException(new AttributeMissingErrorResult
                        {
                            Exception = Element.Exception,
                            Element = Element.ToErrorElement(),
                            AttributeName = att.QualifiedName.ToXName(),
                            AttributeType = att.AttributeSchemaType.GetQualifiedName(),
                        });
                    // Returning from the lambda only moves on to the next declared attribute.
                    return;
                }
                else
                {
                    AbstractXElement xAtt = ((AbstractXElement)attribute);
                    xAtt.Inherit(Element);

                    AbstractElementValidation av = XmlValidationFactory.Create(xAtt.TypeName);
                    av.InitializeComponents(xAtt);
                    av.Validate();
                }

            });
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            // SchemaType is read from the Element that the base call just bound, so the order
            // matters; derived validators use both ComplexElement and SchemaType.
            base.InitializeComponents(element);
            ComplexElement = (XElement)element.Base;
            SchemaType = Element.SchemaInfo.SchemaType as XmlSchemaComplexType;
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();
            ValidateAttributes();
        }
    }
}

using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

namespace JalvaTec.Validation.Xml
{
    internal class ChoiceElementValidation : ElementContentValidation, IOrderValidable
    {
        private XmlSchemaChoice _choice;
        

        public void ValidateOrder()
        {
            int countOccurrences = 0;
            var particles = _choice.Items.OfType<XmlSchemaParticle>();
            foreach(XmlSchemaParticle particle in particles)
            {
                var particleName = ((XmlSchemaElement)particle).QualifiedName;
                // Occurrences of all choice branches are summed; more than one in total fails, so
                // a second copy of the same branch also fails.
                countOccurrences += Element.Document.Descendants(Element.Name).First().Descendants(particleName.ToXName()).Count();
            }

            if (countOccurrences > 1)
            {
                var result = new ChoiceOrderErrorResult
                {
                    Exception = Element.Exception,
                    Element = Element.ToErrorElement(),
                };
                // The error lists every allowed branch so the report shows the possible choices.
                result.AllowedChildren.AddRange(particles.Select(p =>
                {
                    return ((XmlSchemaElement)p).QualifiedName.ToXName();
                }));

                throw new ValidationException(result);
            }
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);
            _choice = _particle as XmlSchemaChoice;
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            base.Validate();
            ValidateOrder();
        }
    }
}

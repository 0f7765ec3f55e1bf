/*
 * Checks an xs:choice content model. After the inherited declaration, attribute and occurrence
 * checks, ValidateOrder estimates how many times the choice was used. When that count exceeds the
 * choice's maxOccurs, it throws a ChoiceOrderErrorResult listing every allowed child.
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
    internal class ChoiceElementValidation : ElementContentValidation, IOrderValidable
    {
        private XmlSchemaChoice _choice;
        

        public void ValidateOrder()
        {
            decimal countOccurrences = 0;
            // Only element branches are counted; nested sequence or choice branches add nothing to
            // the sum.
            var particles = _choice.Items.OfType<XmlSchemaElement>();
            foreach(XmlSchemaParticle particle in particles)
            {
                // Each branch counts as ceil(children / maxOccurs), and Math.Max keeps a branch
                // maxOccurs of 0 from dividing by zero.
                var particleName = ((XmlSchemaElement)particle).QualifiedName;
                // Each branch may repeat up to its maxOccurs per choice; the choices used are summed
                // and compared with the maxOccurs of the choice.
                countOccurrences += Math.Ceiling(((XElement)Element.Base).Elements(particleName.ToXName()).Count() / Math.Max(particle.MaxOccurs, 1m));
            }

            // Example: choice maxOccurs 1 with branches A (maxOccurs 2) and B. Children A, A give
            // ceil(2/2) = 1 and B adds 0, so the total of 1 passes. Children A and B give 2 and
            // fail.
            if (countOccurrences > Math.Max(_choice.MaxOccurs, 1m))
            {
                var result = new ChoiceOrderErrorResult
                {
                    Exception = Element.Exception,
                    Element = Element.ToErrorElement(),
                };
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
            // _particle is set by the base InitializeComponents, so this cast must come after that
            // call.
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

using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

namespace JalvaTec.Validation.Xml
{
    internal class AllElementValidation : ElementContentValidation, IOrderValidable
    {
        private XmlSchemaAll _all;


        /// <summary>
        /// Every item of the all group must appear exactly once among the child elements; zero or two
        /// occurrences both fail.
        /// </summary>
        public void ValidateOrder()
        {
            _all.Items.OfType<XmlSchemaParticle>().ToList().ForEach(particle => {
                var particleName = ((XmlSchemaElement)particle).QualifiedName;
                var xname = XName.Get(particleName.Name, particleName.Namespace);
                // Counts only the direct child elements of this element with this name.
                if (((XElement)Element.Base).Elements(xname).Count() != 1)
                {
                    throw new ValidationException(new AllOrderErrorResult
                    {
                        Exception = Element.Exception,
                        Element = Element.ToErrorElement(),
                        ChildName = xname
                    });
                }
            });
        }

        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);
            _all = _particle as XmlSchemaAll;
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            // Order is checked before occurrences here, unlike sequence and choice, so an
            // all-group count error is reported first.
            ValidateOrder();
            base.Validate();
        }
    }
}

/*
 * Checks minOccurs and maxOccurs for the children of an element whose complex content is a model
 * group, counting direct child elements by qualified name. It sits between the attribute checks of
 * its base and the group-specific order checks of the all, choice and sequence validators. Those
 * validators take the group from the protected _particle set here. Validate runs the declaration
 * and attribute checks, then minimum counts, then maximum counts, and each check throws a
 * ValidationException at the first failure.
 */
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;


namespace JalvaTec.Validation.Xml
{
    internal class ElementContentValidation : ComplexTypeElementValidation, IOccurrenceValidable
    {
        /// <summary>
        /// The content particle of the complex type; the derived validators cast it to their own
        /// group kind.
        /// </summary>
        protected XmlSchemaParticle _particle;
        

        /// <summary>
        /// Checks minimum counts per group item; only direct child elements are counted, for the
        /// members of choice and sequence groups too.
        /// </summary>
        public void ValidateMinOccurs()
        {
            (_particle as XmlSchemaGroupBase).Items.OfType<XmlSchemaParticle>().ToList().ForEach(particle =>
            {
                // Element items directly in the group are checked against their own minOccurs.
                if (particle is XmlSchemaElement)
                {
                    var xmle = particle as XmlSchemaElement;
                    if (xmle != null)
                        ValidateElementMinOccurs(xmle);
                }
                else if (particle is XmlSchemaChoice)
                {
                    var xmlc = particle as XmlSchemaChoice;
                    if (xmlc != null)
                    {
                        // One count per element branch of the choice, including the elements
                        // inside sequence branches; other kinds of branch add nothing.
                        var counts = new List<int>();
                        foreach (var content in xmlc.Items)
                        {
                            var xmle = content as XmlSchemaElement;
                            if (xmle != null)
                            {
                                var particleName = xmle.QualifiedName;
                                var xname = XName.Get(particleName.Name, particleName.Namespace);
                                var count = (Element.Base as XElement).Elements(xname).Count();
                                counts.Add(count);
                            }

                            // Group the sequences.
                            var ele = content as XmlSchemaSequence;
                            if (ele != null)
                            {
                                foreach (var c in ele.Items)
                                {
                                    var xmle2 = c as XmlSchemaElement;
                                    if (xmle2 != null)
                                    {
                                        var particleName = xmle2.QualifiedName;
                                        var xname = XName.Get(particleName.Name, particleName.Namespace);
                                        var count = (Element.Base as XElement).Elements(xname).Count();
                                        counts.Add(count);
                                    }
                                }
                            }
                        }

                        // A required choice passes when any counted branch has at least one child;
                        // only presence is tested, not branch minOccurs. Example: with a choice of
                        // A or the sequence (B, C) and minOccurs 1, children C alone give counts
                        // [0, 0, 1] and pass, while no A, B or C fails.
                        if (particle.MinOccurs > 0 && counts.Count > 0)
                        {
                            var nonZeros = counts.Where(x => x > 0).ToList();
                            if (nonZeros.Count == 0)
                            {
                                // The error names every candidate child in declaration order and
                                // reports the choice's own minOccurs.
                                var validationResult = new MinOccurrenceErrorResult();
                                validationResult.Exception = Element.Exception;
                                validationResult.Element = Element.ToErrorElement();


                                if (validationResult.ChildNames == null)
                                    validationResult.ChildNames = new List<XName>();

                                // Group the sequences.
                                foreach (var content in xmlc.Items)
                                {
                                    var xmle = content as XmlSchemaElement;
                                    if (xmle != null)
                                    {
                                        var particleName = xmle.QualifiedName;
                                        var xname = XName.Get(particleName.Name, particleName.Namespace);
                                        validationResult.ChildNames.Add(xname);
                                    }

                                    // Group the sequences.
                                    var ele = content as XmlSchemaSequence;
                                    if (ele != null)
                                    {
                                        foreach (var c in ele.Items)
                                        {
                                            var xmle2 = c as XmlSchemaElement;
                                            if (xmle2 != null)
                                            {
                                                var particleName = xmle2.QualifiedName;
                                                var xname = XName.Get(particleName.Name, particleName.Namespace);
                                                validationResult.ChildNames.Add(xname);
                                            }
                                        }
                                    }
                                }


                                validationResult.OccurrenceTimes = particle.MinOccurs;

                                throw new ValidationException(validationResult);
                            }
                        }



                    }
                }
                else if (particle is XmlSchemaSequence)
                {
                    var xmls = particle as XmlSchemaSequence;
                    if (xmls != null)
                    {
                        // An optional sequence is checked only once any of its elements appears;
                        // then each element must meet its own minOccurs.
                        var groupHasOccurrence = false;
                        foreach (var content in xmls.Items)
                        {
                            var xmle = content as XmlSchemaElement;
                            if (xmle != null)
                            {
                                var particleName = xmle.QualifiedName;
                                var xname = XName.Get(particleName.Name, particleName.Namespace);
                                var countChildren = (Element.Base as XElement).Elements(xname).Count();

                                if (countChildren > 0)
                                    groupHasOccurrence = true;
                            }
                        }

                        // Example: an optional sequence of A and B, both minOccurs 1, with only A
                        // present sets groupHasOccurrence, and B fails with a count of 0. With
                        // neither present, the sequence is skipped.
                        if (groupHasOccurrence || particle.MinOccurs > 0)
                        {
                            foreach (var content in xmls.Items)
                            {
                                var xmle = content as XmlSchemaElement;
                                // The full MinOccurs number is tested here, not only presence.
                                if (xmle != null)
                                    ValidateElementMinOccurs(xmle);

                            }

                        }
                    }
                }


            });
        }

        /// <summary>
        /// Throws MinOccurrenceErrorResult, naming the child and the required count, when there are
        /// fewer direct children of that name than its minOccurs.
        /// </summary>
        private void ValidateElementMinOccurs(XmlSchemaElement xmle)
        {
            var particleName = xmle.QualifiedName;
            var xname = XName.Get(particleName.Name, particleName.Namespace);
            var countChildren = (Element.Base as XElement).Elements(xname).Count();

            if ((Decimal)countChildren < xmle.MinOccurs)
                throw new ValidationException(new MinOccurrenceErrorResult
                {
                    Exception = Element.Exception,
                    Element = Element.ToErrorElement(),
                    ChildName = xname,
                    OccurrenceTimes = xmle.MinOccurs
                });
        }
        /// <summary>
        /// Only element items directly in the group are checked; elements inside nested choice or
        /// sequence items are not. An unbounded maxOccurs is decimal.MaxValue, so it never fails.
        /// </summary>
        public void ValidateMaxOccurs()
        {
            (_particle as XmlSchemaGroupBase).Items.OfType<XmlSchemaParticle>().ToList().ForEach(particle =>
            {
                var xmle = particle as XmlSchemaElement;
                if (xmle != null)
                {
                    var particleName = xmle.QualifiedName;
                    var xname = XName.Get(particleName.Name, particleName.Namespace);
                    var countChildren = (Element.Base as XElement).Elements(xname).Count();

                    if ((Decimal)countChildren > particle.MaxOccurs)
                        throw new ValidationException(new MaxOccurrenceErrorResult
                        {
                            Exception = Element.Exception,
                            Element = Element.ToErrorElement(),
                            ChildName = xname,
                            OccurrenceTimes = particle.MaxOccurs
                        });
                }
            });
        }
        
        public override void InitializeComponents(AbstractXElement element)
        {
            base.InitializeComponents(element);
            // SchemaType comes from the base initialization, so this line must follow the base
            // call.
            _particle = SchemaType.Particle;
        }
        [ExcludeFromCodeCoverage]
        public override void Validate()
        {
            // Declaration and attribute errors are reported before any occurrence error.
            base.Validate();
            ValidateMinOccurs();
            ValidateMaxOccurs();
        }
    }
}

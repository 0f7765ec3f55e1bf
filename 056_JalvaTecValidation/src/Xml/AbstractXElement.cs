/*
 * Wraps either an XElement or an XAttribute in one shape, built through the two implicit
 * conversions, so validators can treat both kinds of node alike. Schema information is read lazily
 * from the post-schema-validation info that LINQ to XML attaches. It classifies the node as
 * simple, complex or undeclared, and TypeName turns that into the string passed to
 * XmlValidationFactory.Create. ToErrorElement gathers the name, schema documentation, type, line
 * position and path into an ErrorElement for reporting. Inherit copies the validation context of
 * an owning element onto a wrapper made from one of its attributes.
 */
using JalvaTec.Validation.Core;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;


namespace JalvaTec.Validation.Xml
{
    internal class AbstractXElement
    {
        /// <summary>
        /// Caches filled on the first read of SchemaInfo and LineInfo; SchemaInfo can also be
        /// replaced through its setter.
        /// </summary>
        private IXmlSchemaInfo _schemaInfo;
        private IXmlLineInfo _lineInfo;

        /// <summary>
        /// Carried into every error result built from this node and handed on to attribute wrappers
        /// by Inherit.
        /// </summary>
        public virtual XmlSchemaException Exception { get; set; }
        /// <summary>
        /// Decides whether Base is read as an XElement or an XAttribute when schema info is
        /// fetched.
        /// </summary>
        public virtual ElementKind Kind { get; set; }
        public virtual XObject Base { get; set; }
        public virtual XElement Parent { get; set; }
        public virtual XDocument Document { get; set; }
        public virtual XName Name { get; set; }
        public virtual string Value { get; set; }
        public virtual IXmlSchemaInfo SchemaInfo
        {
            get
            {
                // GetSchemaInfo returns null when the document was not validated with schema info
                // added, so the cache stays null and the lookup is tried again on the next read.
                if (_schemaInfo == null)
                {
                    if (Kind == ElementKind.Element)
                        _schemaInfo = (Base as XElement).GetSchemaInfo();
                    else
                        _schemaInfo = (Base as XAttribute).GetSchemaInfo();
                }
                return _schemaInfo;
            }
            set => _schemaInfo = value;
        }
        public virtual IXmlLineInfo LineInfo
        {
            get
            {
                // Every XObject implements IXmlLineInfo; the numbers it reports are zero unless
                // the document was loaded with line info.
                if (_lineInfo == null)
                    _lineInfo = Base as IXmlLineInfo;
                return _lineInfo;
            }
        }
        public virtual TypeKind Type
        {
            get
            {
                // None covers both a node without schema info and a schema type that is neither
                // simple nor complex.
                if (SchemaInfo == null)
                    return TypeKind.None;

                if (SchemaInfo.SchemaType is XmlSchemaSimpleType)
                    return TypeKind.Simple;
                else if (SchemaInfo.SchemaType is XmlSchemaComplexType)
                    return TypeKind.Complex;
                else
                    return TypeKind.None;
            }
        }
        public virtual string TypeName
        {
            get
            {
                if (SchemaInfo == null)
                    return string.Empty;

                // Simple types give the CLR value type name of the datatype, e.g. String for
                // xs:string. Complex types give the class name of the content particle, e.g.
                // XmlSchemaSequence.
                switch (Type)
                {
                    case TypeKind.Simple:
                        return SchemaInfo.SchemaType.Datatype.ValueType.Name;
                    case TypeKind.Complex:
                        return (SchemaInfo.SchemaType as XmlSchemaComplexType).ContentTypeParticle.GetType().Name;
                    case TypeKind.None:
                    default:
                        return string.Empty;
                }
            }
        }
        public virtual XmlNameTable NameTable { get; set; }
        public virtual IXmlNamespaceResolver NamespaceManager { get; set; }

        /// <summary>
        /// Copies context only: Name, Value, Base and Kind stay those of this node.
        /// </summary>
        public virtual void Inherit(AbstractXElement source)
        {
            Exception = source.Exception;
            NameTable = source.NameTable;
            NamespaceManager = source.NamespaceManager;
        }
        public virtual ErrorElement ToErrorElement()
        {
            var element = new ErrorElement();
            // LocalName drops the namespace, so the error element carries the bare name.
            element.Name = Name.LocalName;
            
            if ((SchemaInfo.SchemaElement != null) && (SchemaInfo.SchemaElement.Annotation != null))
            {
                // Only the first documentation entry, and only its first line, becomes the
                // description: a text of "Customer name\r\nMore text" gives "Customer name".
                var doc = SchemaInfo.SchemaElement.Annotation.Items.OfType<XmlSchemaDocumentation>().FirstOrDefault();
                if ((doc != null) && (doc.Markup != null) && (doc.Markup.Length > 0))
                {
                    var textOnly = doc.Markup.First().Value;
                    var lines = textOnly.Split('\n', '\r');
                    element.Description = lines.First();
                }   
            }

            if (SchemaInfo.SchemaType != null)
                element.Type = SchemaInfo.SchemaType.GetQualifiedName().LocalName;

            SetLineInfo(element);
            SetHierarchyInfo(element);

            return element;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if ((obj == null) || !(obj is AbstractXElement))
                return false;

            var element = (AbstractXElement)obj;

            // Equality and hashing look only at Name, so two different nodes with the same
            // qualified name compare equal.
            return Name == element.Name;
        }
        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public static implicit operator AbstractXElement(XElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element", "The XElement element cannot be null");

            // Parent is null for the root element; Value is the concatenated text of all
            // descendant nodes.
            return new AbstractXElement()
            {
                Kind = ElementKind.Element,

                Base = element,
                Parent = element.Parent,
                Document = element.Document,
                Name = element.Name,
                Value = element.Value
            };
        }
        public static implicit operator AbstractXElement(XAttribute attribute)
        {
            if (attribute == null)
                throw new ArgumentNullException("attribute", "The XAttribute attribute cannot be null");

            // Parent is the owning element, which SetHierarchyInfo uses to build the attribute
            // path.
            return new AbstractXElement()
            {
                Kind = ElementKind.Attribute,

                Base = attribute,
                Document = attribute.Document,
                Parent = attribute.Parent,
                Name = attribute.Name,
                Value = attribute.Value,
            };
        }

        private void SetLineInfo(ErrorElement element)
        {
            // The check is against a missing interface, not missing line info, so a document
            // loaded without line info yields zero for both values.
            if (LineInfo != null)
            {
                element.SetLineNumber(LineInfo.LineNumber);
                element.SetLinePosition(LineInfo.LinePosition);
            }
        }
        private void SetHierarchyInfo(ErrorElement element)
        {
            if (Parent != null)
                element.SetParent(Parent.Name.LocalName);
            
            // Elements use their own absolute path; attributes get the parent path plus "/@" and
            // the XName text, e.g. /Root/Item/@id, or /Root/Item/@{namespace}id for a namespaced
            // attribute.
            if (Base is XElement)
                element.SetFullPath((Base as XElement).GetAbsoluteXPath());
            else
                element.SetFullPath(string.Format("{0}/@{1}", Parent.GetAbsoluteXPath(), Name));
        }
    }
}

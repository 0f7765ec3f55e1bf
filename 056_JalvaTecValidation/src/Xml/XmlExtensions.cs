using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace JalvaTec.Validation.Xml
{
    /// <summary>
    /// Extension methods joining the schema object model and LINQ to XML.
    /// </summary>
    public static class XmlExtensions
    {
        /// <summary>
        /// The same qualified name as an XName.
        /// </summary>
        public static XName ToXName(this XmlQualifiedName name)
        {
            if (name == null)
                throw new ArgumentNullException("name", "The XmlQualifiedName name cannot be null.");

            return XName.Get(name.Name, name.Namespace);
        }

        /// <summary>
        /// The type's name; an anonymous type takes the name of the nearest named type it derives
        /// from.
        /// </summary>
        public static XName GetQualifiedName(this XmlSchemaType type)
        {
            if (type == null)
                throw new ArgumentNullException("type", "The XmlSchemaType type cannot be null.");

            var current = type;
            while (current.QualifiedName.IsEmpty && current.BaseXmlSchemaType != null)
                current = current.BaseXmlSchemaType;

            return current.QualifiedName.ToXName();
        }

        /// <summary>
        /// The element's path from the root, by local names, with a 1-based position where the
        /// parent holds several elements of the same name: /NFe/infNFe/det[2]/prod.
        /// </summary>
        public static string GetAbsoluteXPath(this XElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element", "The XElement element cannot be null.");

            var steps = element.AncestorsAndSelf().Reverse().Select(e =>
            {
                if (e.Parent == null)
                    return e.Name.LocalName;

                var siblings = e.Parent.Elements(e.Name).ToList();
                return siblings.Count > 1
                    ? string.Format("{0}[{1}]", e.Name.LocalName, siblings.IndexOf(e) + 1)
                    : e.Name.LocalName;
            });

            return "/" + string.Join("/", steps);
        }
    }
}

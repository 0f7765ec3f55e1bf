/*
 * Extension helpers for LINQ to XML that look up elements and attributes in the namespace of the
 * document's root, so callers pass bare local names. The Find methods search descendants at any
 * depth, while ContainsChild and ContainsElement check only direct children. The Value helpers
 * turn a missing element or attribute into an empty string, null or "0". Apart from FindChild,
 * FindAttribute and the Value helpers, each needs a non-null element or document that has a root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.UpdateDatabase.Business.Utils
{
    public static class XDocumentExtensions
    {        
        public static IEnumerable<XElement> FindElements(this XDocument document, string elementName)
        {
            return document.Descendants(document.Root.Name.Namespace + elementName);
        }

        public static XElement FindElement(this XDocument document, string elementName)
        {
            return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        public static IEnumerable<XElement> FindChildren(this XElement element, string elementName)
        {
            // Uses element.Document, so the element must belong to a document for the root
            // namespace to be found.
            return element.Descendants(element.Document.Root.Name.Namespace + elementName);
        }

        public static XElement FindChild(this XElement element, string elementName)
        {
            // Returning null here lets calls chain: doc.FindElement("a").FindChild("b") yields
            // null instead of throwing when "a" is missing.
            if (element == null)
                return null;

            return element.Descendants(element.Document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        public static XAttribute FindAttribute(this XElement element, string attributeName)
        {
            XAttribute t = null;
            
            // The root namespace is tried first, and then the name without a namespace, which is
            // how plain XML attributes are stored. An exception from the first lookup, for example
            // when the element has no document, is swallowed and the fallback is used.
            try
            {
                t = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
            }
            catch (Exception)
            {
            }
            
            if (t == null)
                t = element.Attribute(attributeName);
            
            return t;
        }


        public static bool ContainsChild(this XElement element, string elementName)
        {
            return element.Element(element.Document.Root.Name.Namespace + elementName) != null;
        }

        public static bool ContainsElement(this XDocument document, string elementName)
        {
            // XDocument.Element looks only at the root, so this is true only when the root itself
            // has that name.
            return document.Element(document.Root.Name.Namespace + elementName) != null;
        }


        public static string ValueOrDefault(this XElement element)
        {
            if (element == null || element.Value == null)
                return string.Empty;
            else
                return element.Value;
        }

        public static string ValueOrNull(this XElement element)
        {
            if (element == null || element.Value == null)
                return null;
            else
                return element.Value;
        }

        public static string ValueOrZero(this XElement element)
        {
            if (element == null || element.Value == null)
                return "0";
            else
                return element.Value;
        }

        public static string ValueOrDefault(this XAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
                return string.Empty;
            else
                return attribute.Value;
        }
    }
}

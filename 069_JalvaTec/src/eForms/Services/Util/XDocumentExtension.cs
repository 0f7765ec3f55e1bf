/*
 * Extension methods for finding, reading and editing LINQ to XML trees by local element or
 * attribute name, ignoring namespaces. Lookups search descendants in document order and take the
 * first match, and the editing helpers build on them. Most editors offer a flag: set, a null
 * document or missing element is skipped quietly; unset, a missing element ends in a
 * NullReferenceException. New elements take the root's default namespace so they fit in with their
 * siblings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Util
{
    public static class XDocumentExtension
    {
        public static object StringBuffer { get; private set; }

        /// <summary>
        /// Searches all descendants, not only direct children, so the shallowest match is not
        /// guaranteed; the first in document order wins. Returns null when nothing matches.
        /// </summary>
        public static XElement FindElementByName(this XContainer container, string localName)
        {
            return container.Descendants().FirstOrDefault(p => p.Name.LocalName == localName);
        }

        /// <summary>
        /// Same depth-first search as above, but the caller's predicate decides the match.
        /// </summary>
        public static XElement FindElementByName(this XContainer container, Func<XElement, bool> search)
        {
            return container.Descendants().FirstOrDefault(p => search.Invoke(p));
        }

        public static IEnumerable<XElement> FindElementsByName(this XContainer container, string localName)
        {
            return container.Descendants().Where(p => p.Name.LocalName == localName);
        }

        /// <summary>
        /// Only direct children are checked, unlike FindElementsByName.
        /// </summary>
        public static IEnumerable<XElement> FindSiblingElementsByName(this XContainer container, string localName)
        {
            return container.Elements().Where(p => p.Name.LocalName == localName);
        }

        public static XAttribute FindAttributeByName(this XElement element, string localName)
        {
            return element.Attributes().FirstOrDefault(p => p.Name.LocalName == localName);
        }

        /// <summary>
        /// A null, empty or whitespace-only element gives default(T), and so does any failed
        /// conversion. For example, "42" with T=int gives 42, while "abc" gives 0.
        /// </summary>
        public static T ValueOrDefault<T>(this XElement element)
        {
            if (element == null || string.IsNullOrWhiteSpace(element.Value))
                return default(T);

            try
            {
                // The invariant culture keeps numeric parsing the same whatever the machine's
                // culture.
                return (T)Convert.ChangeType(element.Value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static string NormalizarParaUmaStringXml(this XContainer container)
        {
            StringBuilder sb = new StringBuilder();
            // The writer must be disposed before the builder is read, or buffered output may be
            // missing from the string.
            using (XmlWriter xw = XmlWriter.Create(sb))
            {
                container.WriteTo(xw);
            }
            return sb.ToString();
        }

        public static void RemoverTag(this XDocument documento, string nomeTag)
        {
            if (documento == null) return;
            documento.FindElementByName(nomeTag)?.Remove();
        }
    
        /// <summary>
        /// A null value becomes an empty string, which clears the element's text.
        /// </summary>
        public static void AlterarValorTag(this XDocument documento, string nomeTag, string valor, bool ignorarElementoNaoEncontrado = false)
        {
            valor = valor ?? string.Empty;

            if (ignorarElementoNaoEncontrado)
            {
                if (documento == null) return;
                documento.FindElementByName(nomeTag)?.SetValue(valor);
            }
            else
                documento.FindElementByName(nomeTag).SetValue(valor);
        }

        public static void AlterarValorTag(this XElement elemento, string nomeTag, string valor, bool ignorarElementoNaoEncontrado = false)
        {
            valor = valor ?? string.Empty;

            if (ignorarElementoNaoEncontrado)
            {
                if (elemento == null) return;
                elemento.FindElementByName(nomeTag)?.SetValue(valor);
            }
            else
                elemento.FindElementByName(nomeTag).SetValue(valor);
        }

        /// <summary>
        /// Only an existing attribute is changed; a missing one is never created.
        /// </summary>
        public static void AlterarValorAtributo(this XDocument documento, string nomeTag, string nomeAtributo, string valor, bool ignorarElementoNaoEncontrado = false)
        {
            valor = valor ?? string.Empty;

            if (ignorarElementoNaoEncontrado)
            {
                if (documento == null) return;
                XElement elemento = documento.FindElementByName(nomeTag);
                if (elemento == null) return;
                elemento.FindAttributeByName(nomeAtributo)?.SetValue(valor);
            }
            else
                documento.FindElementByName(nomeTag).FindAttributeByName(nomeAtributo).SetValue(valor);
        }

        public static void AdicionaElementoFilho(this XDocument document, string nomeTag, string nomeFilho, string valorFilho)
        {
            XElement NFRef_Nfe = document.FindElementByName(nomeTag);
            // The child goes in the root's default namespace, not the target element's namespace.
            var refNFeElement = new XElement(document.Root.GetDefaultNamespace() + nomeFilho);
            refNFeElement.SetValue(valorFilho);
            NFRef_Nfe.Add(refNFeElement);
        }

        public static void RemoveTodosElementosFilhos(this XDocument document, string nomeTag)
        {
            var element = document.FindElementByName(nomeTag);
            
            // Removes every descendant node, including text and comments, leaving the element
            // empty with its attributes kept. ToList takes a snapshot first, so nodes are not
            // removed from the tree while it is still being enumerated.
            element
                .DescendantNodes()
                .ToList()
                .ForEach(a => a.Remove());
        }

        /// <summary>
        /// The existence check looks at all descendants, so a matching grandchild is updated in
        /// place instead of a new direct child being added.
        /// </summary>
        public static void AdicionarOuAtualizarElemento(this XElement elementoPai, string nomeElemento, string valorElemento)
        {
            if (ElementoExiste(elementoPai, nomeElemento))
            {               
                AlterarValorTag(elementoPai, nomeElemento, valorElemento);
            }
            else
            {
                AdicionarElementoFilho(elementoPai, nomeElemento, valorElemento);
            }
        }

        public static void AdicionarElementoFilho(this XElement elementoPai, string nomeNovoElemento, string valorNovoElemento)
        {
            // Needs the element to belong to a document, because the namespace comes from
            // Document.Root.
            elementoPai.Add(new XElement(XName.Get(nomeNovoElemento, elementoPai.Document.Root.GetDefaultNamespace().NamespaceName), valorNovoElemento));
        }

        /// <summary>
        /// Matches by local name at any depth, the same rule FindElementByName uses.
        /// </summary>
        public static bool ElementoExiste(this XContainer container, string nomeElemento)
        {
            return container.Descendants().Where(p => p.Name.LocalName == nomeElemento).Any();
        }
    }
}

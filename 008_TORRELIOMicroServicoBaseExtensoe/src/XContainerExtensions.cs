using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TORRELIO.MicroServico.Base.Extensoes
{
    /// <summary>
    /// Busca de elementos e atributos pelo nome local, em qualquer namespace.
    /// </summary>
    public static class XContainerExtensions
    {
        /// <summary>
        /// First descendant, in document order, with this local name; null when none.
        /// </summary>
        public static XElement FindElementByName(this XContainer container, string localName)
        {
            return container.Descendants().FirstOrDefault(p => p.Name.LocalName == localName);
        }

        public static IEnumerable<XElement> FindElementsByName(this XContainer container, string localName)
        {
            return container.Descendants().Where(p => p.Name.LocalName == localName);
        }

        public static XAttribute FindAttributeByName(this XElement element, string localName)
        {
            return element.Attributes().FirstOrDefault(p => p.Name.LocalName == localName);
        }
    }
}

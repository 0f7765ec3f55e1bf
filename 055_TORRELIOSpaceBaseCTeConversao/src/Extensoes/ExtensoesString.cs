using System.Linq;
using System.Xml.Linq;

namespace TORRELIO.MicroServico.Base.Extensoes
{
    internal static class ExtensoesString
    {
        /// <summary>
        /// The same XML element without namespaces: names keep only their local part and the
        /// namespace declarations are dropped, so the element can be placed in a document of
        /// another (or no) namespace.
        /// </summary>
        public static string RemoverNamespaces(this string xml)
        {
            var elemento = XElement.Parse(xml);

            foreach (var e in elemento.DescendantsAndSelf())
            {
                e.Name = e.Name.LocalName;
                e.ReplaceAttributes(e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName, a.Value)).ToList());
            }

            return elemento.ToString();
        }
    }
}

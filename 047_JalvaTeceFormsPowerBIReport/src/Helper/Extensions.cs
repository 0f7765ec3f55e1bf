using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
namespace JalvaTec.eForms.PowerBIReport.Helper
{
    /// <summary>
    /// Extension helpers for LINQ to XML lookups, document-key prefixes and Windows Event Log
    /// output.
    /// </summary>
    public static class Extensions
    {
        #region Métodos de Extensão da Biblioteca System.Xml.Linq

        /// <summary>
        /// Procura pelo elemento com o nome informado dentro do elemento
        /// </summary>
        /// <param name="container">Elemento pai</param>
        /// <param name="localName">Elemento a ser buscado</param>
        /// <returns>Elemento com o nome informado ou null</returns>
        public static XElement FindElementByName(this XContainer container, string localName)
            => container.Descendants().FirstOrDefault(p => p.Name.LocalName == localName);

        /// <summary>
        /// Busca todos os elementos com o nome informado dentro do documento XML
        /// </summary>
        /// <param name="container">Contêiner a ser buscado (documento, elemento...)</param>
        /// <param name="localName">Nome do elemento</param>
        /// <returns>Lista de elementos ou null</returns>
        public static System.Collections.Generic.IEnumerable<XElement> FindElementsByName(this XContainer container, string localName)
            => container.Descendants().Where(p => p.Name.LocalName == localName);

        /// <summary>
        /// Matches on local name only, so the element is found whatever namespace it carries, at
        /// any depth.
        /// </summary>
        public static bool ElementoExiste(this XContainer container, string nomeElemento)
            => container.Descendants().Any(p => p.Name.LocalName == nomeElemento);

        /// <summary>
        /// Procura pelo primeiro elemento com o nome informado de dentro do documento
        /// </summary>
        /// <param name="document">Documento XML</param>
        /// <param name="elementName">Nome do elemento</param>
        /// <returns>Elemento com o nome informado ou null</returns>
        public static XElement FindElement(this XDocument document, string elementName)
            => document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();

        /// <summary>
        /// Procura por um atributo num determinado nome e com um determinado valor
        /// </summary>
        /// <param name="element">Elemento do qual o atributo deverá ser encontrado</param>
        /// <param name="attributeName">Nome do atributo</param>
        /// <returns>Atributo ou null</returns>
        public static XAttribute FindAttribute(this XElement element, string attributeName)
        {
            // Looks first for the attribute in the root's namespace, then falls back to the
            // unqualified name.
            XAttribute attribute = null;

            // Element.Document is null for an element not attached to a document, which throws
            // here; the catch lets the fallback still run.
            try
            {
                attribute = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
            }
            catch (Exception)
            {
                // Do Nothing
            }

            if (attribute == null)
                attribute = element.Attribute(attributeName);

            return attribute;
        }

        /// <summary>
        /// Retorna o valor do atributo ou uma string vazia caso ele seja "null"
        /// </summary>
        /// <param name="attribute">Atributo</param>
        /// <returns>Valor do atributo</returns>
        public static string ValueOrDefault(this XAttribute attribute)
            => attribute == null || attribute.Value == null ? string.Empty : attribute.Value;

        #endregion

        /// <summary>
        /// Remove o prefixo "ID" ou "NFe" da string informada
        /// </summary>
        /// <param name="key">String que deseja inspecionar</param>
        /// <returns>String sem o prefixo</returns>
        public static string RemoveDocumentKeyPrefix(this string key)
        {
            // Null and empty keys are returned unchanged.
            if (!string.IsNullOrEmpty(key))
            {
                // Order matters because only the first matching prefix is removed: "NFe123"
                // becomes "123", and "IDNFe123" becomes "NFe123".
                string[] prefixes = { "ID", "NFe", "CTe", "MDFe" };

                foreach (var prefix in prefixes)
                {
                    // The comparison ignores case, so "nfe123" also loses its prefix.
                    if (key.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase))
                    {
                        return key.Substring(prefix.Length);
                    }
                }
            }

            return key;
        }
        #region Métodos de Extensão de Input e Output de Dados

        /// <summary>
        /// Gravar log no console de eventos do sistema operacional
        /// </summary>
        /// <param name="ex">Classe de exceção</param>
        public static void WriteExceptionOnEventViewer(this Exception ex)
            => WriteMessageOnEventViewer(
                $"Sc={ex.Source}" +
                "\nMessage=" + ex.Message +
                "\nStackTrace=" + ex.StackTrace, EventLogEntryType.Error, string.Empty);

        /// <summary>
        /// Gravar log no console de eventos do sistema operacional
        /// </summary>
        /// <param name="message">Mensagem que será gravada no console de eventos</param>
        /// <param name="type">Tipo da mensagem</param>
        /// <param name="source">Fonte do evento</param>
        public static void WriteMessageOnEventViewer(this string message, EventLogEntryType type, string source)
        {
            // Default source, used when no source is passed.
            var eventSource = "JalvaTec eForms";

            if (!string.IsNullOrEmpty(source))
            {
                eventSource = source;
            }

            // Writing fails when the event source is not registered or the process lacks rights;
            // logging must never bring the caller down.
            try
            {
                System.Diagnostics.EventLog.WriteEntry(eventSource, message, type);
            }
            catch (Exception) { /* Do not thing */ }
        }

        #endregion

        #region Métodos de Extensão da Biblioteca System.Xml.Linq
        /// <summary>
        /// Busca por um elemento de acordo com o nome do mesmo
        /// </summary>
        /// <param name="element">Elemento XML</param>
        /// <param name="elementName">Nome do elemento</param>
        /// <returns>Elemento XML ou null</returns>
        public static XElement FindChild(this XElement element, string elementName)
            => (element == null) ? null : element.Descendants(element.Document.Root.Name.Namespace + elementName).FirstOrDefault();

        /// <summary>
        /// Retorna o valor do elemento ou uma string vazia caso o valor do elemento seja "null"
        /// </summary>
        /// <param name="element">Elemento XML</param>
        /// <returns>Valor do elemento</returns>
        public static string ValueOrDefault(this XElement element)
            => element == null || element.Value == null ? string.Empty : element.Value;
        #endregion
    }
}

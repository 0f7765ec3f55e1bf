using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.IO;

namespace JalvaTec.eForms.Utilities.Extensions
{
    public static class Extension
    {
        public static string FormatExceptionMsg(this Exception ex)
        {
            if (ex == null)
                return string.Empty;

            return (new StringBuilder("MENSAGEM: "
                + ex.Message + " ").Append(Environment.NewLine)
                .Append(" SOURCE: " + ex.Source + " ")
                .Append(Environment.NewLine)
                .Append(" STACKTRACE: " + ex.StackTrace)).ToString();
        }

        public static string FormatInnerExceptionMsg(this Exception ex)
        {
            return ex == null ? string.Empty : "INNER EXCEPTION - MENSAGEM: " + ex.Message;
        }

        /// <summary>
        /// Verifica se a string é vazia, nula ou apenas possui espaços
        /// </summary>
        /// <param name="value">Valor a ser verificado</param>
        public static bool EmptyNullOrWhiteSpace(this string value)
        {
            // Only space characters are removed, so a string made of tabs or newlines does not
            // count as empty.
            string strValue = value;
            if (strValue != null)
                strValue = strValue.Replace(" ", "");
            return string.IsNullOrEmpty(strValue);
        }

        /// <summary>
        /// Verifica se a string não é vazia, nula ou apenas possui espaços
        /// </summary>
        /// <param name="value">Valor a ser verificado</param>
        public static bool NotEmptyNullOrWhiteSpace(this string value)
        {
            string strValue = value;
            if (strValue != null)
                strValue = strValue.Replace(" ", "");
            return !string.IsNullOrEmpty(strValue);
        }

        ///<summary>
        /// Converte um array de byte para uma string, um caractere por byte
        /// </summary>
        ///<param name="value">value array de byte a ser convertido</param>
        public static string ConvertToString(this byte[] value)
        {
            // Each byte becomes the char with the same code, so values 0 to 255 are kept exactly.
            char[] sAux = new char[value.Length];
            for (int i = 0; i < sAux.Length; i++)
            {
                sAux[i] = (char)value[i];
            }

            return new string(sAux);
        }

        ///<summary>
        /// Converte uma string em um array de byte
        /// </summary>
        ///<param name="value">value string a ser convertida</param>
        public static byte[] ConvertToByte(this string value)
        {
            char[] sAux = value.ToCharArray();
            byte[] bAux = new byte[sAux.Length];

            for (int i = 0; i < sAux.Length; i++)
            {
                // Chars above 255 are cut to their low byte, e.g. 'Ā' (256) becomes 0.
                bAux[i] = (byte)sAux[i];
            }

            return bAux;
        }

        /// <summary>
        /// Retorna apenas os dígitos numéricos de uma string.
        /// </summary>
        /// <param name="source">string de origem</param>
        public static string OnlyNumerics(this string source)
        {
            if (source == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();

            // Joins every run of digits, e.g. "a1b23" gives "123".
            foreach (Match m in Regex.Matches(source, @"\d+"))
            {
                sb.Append(m);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Verifica se uma string existe em outra
        /// </summary>
        /// <param name="source">string de origem</param>
        /// <param name="value">string a ser encontrada</param>
        public static bool Exists(this string source, string value)
        {
            if (source == null || value == null)
                return false;

            // Case-insensitive search that uses the current culture.
            return source.ToLower().IndexOf(value.ToLower()) > -1;
        }

        /// <summary>
        /// Formata um texto PJL para enviar a impressora HP.
        /// </summary>
        public static string FormatPjlCommand(this string source)
        {
            if (EmptyNullOrWhiteSpace(source))
                return string.Empty;

            string pattern = @"((C|c)(H|h)(R|r))(\()[0-9]*(\))";
            string resultado = source;
            // The literal "ESC" becomes char 27. Only the upper-case form is replaced here.
            resultado = resultado.Replace("ESC", ((char)27).ToString());
            string match = Regex.Match(source, pattern).ToString();
            while (!string.IsNullOrEmpty(match))
            {
                // Replaces every instance of the token "CHR(n)" with the char whose code is n,
                // e.g. "CHR(13)" becomes a carriage return. An empty "CHR()" makes Convert.ToInt32
                // throw.
                resultado = resultado.Replace(match, ((char)Convert.ToInt32(match.OnlyNumerics())).ToString());
                // Searches again after each replacement until no token is left.
                match = Regex.Match(resultado, pattern).ToString();
            }

            return resultado;
        }

        /// <summary>
        /// Formata um texto PCL.
        /// </summary>
        public static string FormatPclCommand(this string source)
        {
            if (EmptyNullOrWhiteSpace(source))
                return string.Empty;

            string esc = ((char)27).ToString();
            // Replaces only the exact upper-case and lower-case forms, so "Esc" is left as it is.
            return source.Replace("ESC", esc)
                .Replace("esc", esc)
                .Replace("AND", "&")
                .Replace("and", "&");
        }

        /// <summary>
        /// Retorna o id do executável, pelo seu caminho.
        /// </summary>
        /// <param name="path">Caminho do executável</param>
        /// <returns>Id do executavel</returns>
        public static long GetInstanceId(this string path)
        {
            // Gives -1 when the path holds no number in the form ".N.exe".
            long instanceId = -1;
            if (NotEmptyNullOrWhiteSpace(path))
            {
                // Reads the number in front of ".exe", e.g. "Service.3.exe" gives 3.
                if (System.Text.RegularExpressions.Regex.IsMatch(path, "\\.[0-9]+.exe"))
                    instanceId = long.Parse(System.Text.RegularExpressions.Regex.Matches(path, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());
            }

            return instanceId;

        }

        public static bool IsEqualsAny<T>(this T element, params T[] values)
        {
            // Throws if an element of values is null, because Equals is called on it.
            return values.Where(x => x.Equals(element)).Any();
        }

        /// <summary>
        /// Verifica se um objeto é nulo e retorna verdadeiro ou falso.
        /// </summary>
        public static bool IsNull(this object source)
        {
            return source == null;
        }

        /// <summary>
        /// Verifica se um objeto é não nulo e retorna verdadeiro ou falso.
        /// </summary>
        public static bool IsNotNull(this object source)
        {
            return source != null;
        }

        /// <summary>
        /// Serializa um objeto para uma string xml.
        /// </summary>
        /// <param name="entity">Objeto a ser serializado</param>
        public static string Serialize(this object entity)
        {
            var xmlFormat = new XmlSerializer(entity.GetType());

            var settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;

            // The empty prefix stops the xsi and xsd namespace declarations from being written.
            var xsn = new XmlSerializerNamespaces();
            xsn.Add("", "");

            MemoryStream memoryStream = new MemoryStream();

            string serialized;

            using (XmlWriter w = XmlWriter.Create(memoryStream, settings))
            {
                xmlFormat.Serialize(w, entity, xsn);
            }

            serialized = Encoding.UTF8.GetString(memoryStream.ToArray());
            // Removes the byte order mark (U+FEFF) that the UTF-8 writer adds before the text.
            return serialized.Replace(Convert.ToChar(65279).ToString(), string.Empty);
        }

        /// <summary>
        /// Deserializa uma string xml para um objeto.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto a ser deserializado</typeparam>
        /// <param name="xml">Xml em string</param>
        public static T Deserialize<T>(this String xml)
        {
            if (xml != null && !String.IsNullOrEmpty(xml))
            {

                // Drops everything before the first '<'. With no '<' at all, IndexOf gives -1 and
                // Remove throws.
                if (!xml.StartsWith("<"))
                {
                    int index = xml.IndexOf('<');
                    xml = xml.Remove(0, index);
                }

                // Turns "True" and "False" into lower case only when they form a whole element or
                // attribute value, so that they parse as xs:boolean.
                xml = Regex.Replace(xml, @"(?<=[>""]\s*)True(?=\s*[<""])", "true");
                xml = Regex.Replace(xml, @"(?<=[>""]\s*)False(?=\s*[<""])", "false");
                var xmlFormat = new XmlSerializer(typeof(T));

                var readerSettings = new System.Xml.XmlReaderSettings();

                readerSettings.ValidationFlags = XmlSchemaValidationFlags.AllowXmlAttributes;

                using (XmlReader w = XmlReader.Create(new System.IO.StringReader(xml), readerSettings))
                {

                    return (T)xmlFormat.Deserialize(w);
                }
            }
            else return default(T);
        }

        /// <summary>
        /// Pesquisa o primeiro elemento com o nome passado no documento xml 
        /// independente do namespace do elemento atual ou do root.
        /// </summary>
        /// <param name="document">Documento xml</param>
        /// <param name="elementName">Nome do elemento a ser procurado</param>
        public static XElement FindElement(this XDocument document, string elementName)
        {
            // Searches only in the root's namespace. Elements in other namespaces are not found.
            return document.Descendants(
                document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        /// <summary>
        /// Pesquisa todos os elementos com o nome passado no documento xml 
        /// independente do namespace do elemento atual ou do root.
        /// </summary>
        /// <param name="document">Documento xml</param>
        /// <param name="elementName">Nome dos elementos a serem procurado</param>
        public static IEnumerable<XElement> FindElements(this XDocument document, string elementName)
        {
            return document.Descendants(
                document.Root.Name.Namespace + elementName);
        }

        /// <summary>
        /// Pesquisa todos os elementos com o nome passado em um elemento xml 
        /// independente do namespace do elemento.
        /// </summary>
        /// <param name="element">Elemento xml</param>
        /// <param name="elementName">Nome dos elementos a serem procurados</param>
        public static IEnumerable<XElement> FindChildren(this XElement element, string elementName)
        {
            string emptyNamespace = string.Empty;
            if (element.Document != null)
                emptyNamespace = element.Document.Root.Name.Namespace.NamespaceName;
            // A detached element is searched in no namespace.
            return element.Descendants(XNamespace.Get(emptyNamespace) + elementName);
        }

        /// <summary>
        /// Transforma um elemento xml de completo. Resolvendo problemas de name spaces com xpath.
        /// </summary>
        /// <param name="node">Elemento xml</param>        
        public static XElement ToElement(this XNode node)
        {
            // Copies the node by writing it to text and parsing it back, so it loses its link to
            // the document.
            return XElement.Parse(node.ToString()); // aka soft clone
        }

        /// <summary>
        /// Pesquisa o primeiro elemento que o nome é o parâmetro passado dentro do próprio elemento
        /// ou nos seus filhos independente do namespace do elemento atual ou do root
        /// </summary>
        /// <param name="element">Elemento xml</param>
        /// <param name="elementName">Nome do elemento a ser procurado</param>
        public static XElement FindChild(this XElement element, string elementName)
        {
            // A null element gives null; the element itself is returned if its local name matches.
            if (element == null)
                return null;
            else if (element.Name.LocalName == elementName)
                return element;
            else
            {
                string emptyNamespace = string.Empty;
                if (element.Document != null)
                    emptyNamespace = element.Document.Root.Name.Namespace.NamespaceName;

                return element.Descendants(XNamespace.Get(emptyNamespace) + elementName).FirstOrDefault();
            }
        }

        /// <summary>
        /// Pesquisa o atributo que o nome é o parâmetro passado no elemento 
        /// </summary>
        public static XAttribute FindAttribute(this XElement element, string attributeName)
        {
            XAttribute attribute = null;
            try
            {
                // A detached element makes Document null; the exception is swallowed and the plain
                // name is tried instead.
                attribute = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
            }
            catch (Exception)
            {
            }

            if (attribute == null)
                attribute = element.Attribute((XName)attributeName);

            return attribute;
        }

        /// <summary>
        /// Retorna o value do elemento se o mesmo existir, caso não retorna valor vazio.
        /// </summary>
        public static string ValueOrDefault(this XElement element)
        {
            if (element == null || element.Value == null)
                return string.Empty;
            else
                return element.Value;
        }

        /// <summary>
        /// Retorna o value do attributo se o mesmo existir, caso não retorna valor vazio.
        /// </summary>
        public static string ValueOrDefault(this XAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
                return string.Empty;
            else
                return attribute.Value;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TORRELIO.Space.Base.Extensions
{
    /// <summary>
    /// Defines an extension method for objects that enable them to be serialized into XML.
    /// </summary>
    public static class XmlExtensions
    {
        //Cache de serializadores por tipo
        private static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

        /// <summary>
        /// Never assigned, so the serializers are built with no extra types.
        /// </summary>
        private static readonly Type[] _serializableTypes;

        /// <summary>   
        /// Serializa um objeto para XML
        /// </summary>   
        /// <param name="obj">O objeto a ser serializado</param>   
        /// <param name="removeNameSpaces">Se deseja remover o namespace junto, o padrão é falso</param>   
        /// <returns>o XML criado</returns>   
        public static string XmlSerializar<T>(this T obj, bool removeNameSpaces = false)
        {
            var serializer = GetSerializerFor<T>();
            // UTF8Encoding(true) asks for a byte order mark; the declaration written into the text
            // says utf-8 because Utf8StringWriter reports UTF-8.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(true) };

            using (var textWriter = new Utf8StringWriter())
            {
                // The XML writer must be closed before the text is read, or the last buffered
                // output is missing.
                using (var xmlWriter = XmlWriter.Create(textWriter, settings))
                    serializer.Serialize(xmlWriter, obj);
                if (removeNameSpaces)
                    return textWriter.ToString()
                        .Replace("{@E@}", string.Empty)
                        .Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty);
                return textWriter.ToString()
                    .Replace("{@E@}", string.Empty);
            }
        }

        /// <summary>   
        /// Desserializar um XML para um objeto   
        /// </summary>   
        /// <param name="xml">O XML a ser desserializado</param>   
        /// <returns>O objeto criado desserializado</returns>   
        public static T XmlDeserializar<T>(this string xml)
        {
            try
            {
                xml = RemoveBOM(xml);
                XmlSerializer serializer = GetSerializerFor<T>();

                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                // The message includes the whole input XML, so it can be very large.
                throw new XmlException(string.Format("Erro ao deserializar XML {0} - Trace {1} - XML: {2} ", ex.Message, ex.StackTrace, xml));
            }
        }

        /// <summary>   
        /// Remove o BOM do texto   
        /// </summary>   
        /// <param name="contents"></param>   
        /// <returns></returns>   
        private static string RemoveBOM(string contents)
        {
            // Drops a leading U+FEFF mark; a one-character string is left as it is.
            if ((contents.Length > 1) && contents.Substring(0, 1).ToCharArray()[0] == (char)0xfeff)
            {
                contents = contents.Substring(1);
            }

            // The mark can also arrive as the three characters of UTF-8 bytes read as Latin-1;
            // Replace removes every such sequence, not only the leading one.
            if (contents.StartsWith("ï»¿"))
            {
                contents = contents.Replace("ï»¿", "");
            }

            return contents;
        }

        /// <summary>   
        /// Retorna um serializador para um Tipo   
        /// </summary>   
        /// <typeparam name="T">Tipo do Serializador</typeparam>   
        /// <returns>Serializador</returns>   
        private static XmlSerializer GetSerializerFor<T>()
        {
            Type t = typeof(T);

            // The cache is a plain Dictionary, so every access to it is made under a lock.
            lock (serializers)
            {
                if (!serializers.ContainsKey(t))
                {
                    XmlSerializer tm = new XmlSerializer(t, _serializableTypes);
                    serializers.Add(t, tm);
                }

                return serializers[t];
            }
        }
    }

    /// <summary>
    /// StringWriter reports UTF-16 by default; overriding Encoding makes XmlWriter declare
    /// encoding="utf-8".
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}

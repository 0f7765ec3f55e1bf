using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Model.Util
{
    /// <summary>
    /// XML (de)serialization of the configuration objects the value objects keep as text; the
    /// same steps as JalvaTec.eForms.VO.Util.CoreUtil (053), which this part can't reference yet.
    /// </summary>
    public static class SerializeHelper
    {
        private static readonly string ByteOrderMark = Convert.ToChar(65279).ToString();

        public static string Serialize(object objToSerial, bool indent = true)
        {
            return Write(objToSerial, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = indent }, null);
        }

        /// <summary>
        /// No XML declaration and no default namespaces.
        /// </summary>
        public static string SerializeWithoutXmlReader(object objToSerial)
        {
            return Write(objToSerial, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true, OmitXmlDeclaration = true }, EmptyNamespaces());
        }

        /// <summary>
        /// No default namespaces (xmlns:xsi / xmlns:xsd).
        /// </summary>
        public static string SerializeWithoutNamespace(object objToSerial)
        {
            return Write(objToSerial, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true }, EmptyNamespaces());
        }

        public static object Deserialize(string xml, Type objType)
        {
            if (!xml.StartsWith("<"))
                xml = xml.Remove(0, xml.IndexOf('<'));

            XmlSerializer serializer = new XmlSerializer(objType);
            using (StringReader sr = new StringReader(xml))
            using (XmlReader reader = XmlReader.Create(sr))
                return serializer.Deserialize(reader);
        }

        private static XmlSerializerNamespaces EmptyNamespaces()
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            return namespaces;
        }

        private static string Write(object objToSerial, XmlWriterSettings settings, XmlSerializerNamespaces namespaces)
        {
            XmlSerializer serializer = new XmlSerializer(objToSerial.GetType());
            MemoryStream memory = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(memory, settings))
                serializer.Serialize(writer, objToSerial, namespaces);

            return Encoding.UTF8.GetString(memory.ToArray()).Replace(ByteOrderMark, string.Empty);
        }
    }
}

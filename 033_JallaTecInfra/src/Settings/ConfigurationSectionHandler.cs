/*
 * Builds a settings object from a configuration section's XML. It maps the element name to a class
 * in the Settings.Entities namespace and deserializes the section's outer XML into that class with
 * XmlSerializer.
 */
using System;
using System.Configuration;
using System.Xml;
using System.IO;
using System.Xml.Serialization;


namespace JallaTec.Infra.Settings
{
    public class ConfigurationSectionHandler : IConfigurationSectionHandler
    {
        private readonly string Namespace = "JallaTec.Infra.Settings.Entities.{0}";

        public object Create(object parent, object configContext, XmlNode section)
        {
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter xmlSW = new StreamWriter(memoryStream);
            xmlSW.Write(section.OuterXml);
            xmlSW.Flush();
            // Rewinds the stream so deserialization reads from the start of the written XML.
            memoryStream.Position = 0;
            // Section AuthenticationSettings resolves to
            // JallaTec.Infra.Settings.Entities.AuthenticationSettings.
            XmlSerializer xs = new XmlSerializer(Type.GetType(string.Format(Namespace, section.Name)));
            return xs.Deserialize(memoryStream);
        }
    }
}

/*
 * Converts objects to and from XML with XmlSerializer, where the Type-based deserializer returns
 * null on failure and the generic one rethrows.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.License.Util
{
    public static class Serializer
    {
        public static object DeserializeXML(string xml, Type classType)
        {
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    var xsSubmit = new XmlSerializer(classType);
                    return xsSubmit.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                // Any failure, including malformed XML or a root element that does not match
                // classType, gives null.
                return null;
            }
        }

        public static T DeserializeXML<T>(string xml)
        {
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    var x = new XmlSerializer(typeof(T));
                    return (T)x.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception carrying only the message, so the original
                // exception type and stack trace do not reach the caller.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Serializes using the object's runtime type into indented XML. A null object, or a type
        /// XmlSerializer cannot handle, returns null.
        /// </summary>
        public static string Serialize(object objectToSerialize)
        {
            try
            {
                var result = new StringBuilder();
                var settings = new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true };

                using (var writer = XmlWriter.Create(result, settings))
                {
                    var xsSubmit = new XmlSerializer(objectToSerialize.GetType());
                    xsSubmit.Serialize(writer, objectToSerialize);
                }
                return result.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

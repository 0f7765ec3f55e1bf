/*
 * Loads a MatrixVO from an XML file. Deserialize takes a file path, reads the whole file as text
 * and passes it to an XmlSerializer for MatrixVO. File and serialization errors reach the caller
 * as exceptions.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JalvaTec.eForms.EPrint.Core.Matrix.Model;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix.Util
{
    [ExcludeFromCodeCoverage]
    public class Utility
    {
        public static MatrixVO Deserialize(string xml)
        {
            try
            {
                MatrixVO matrix = null;

                // The argument is a file path, and the file's whole text is read before parsing
                // starts.
                string xmlContent = File.ReadAllText(xml);

                using (XmlReader reader = XmlReader.Create(new StringReader(xmlContent)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(MatrixVO));
                    matrix = (MatrixVO)serializer.Deserialize(reader);
                }

                return matrix;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

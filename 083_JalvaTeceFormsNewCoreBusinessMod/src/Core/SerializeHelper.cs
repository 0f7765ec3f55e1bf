using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.New.Core.Model.Util
{
    /// <summary>
    /// New Core name of JalvaTec.eForms.VO.Util.CoreUtil (053): SerializeWithoutXmlReader,
    /// SerializeWithoutNamespace and Deserialize come from it; Serialize here takes whether to indent.
    /// </summary>
    public class SerializeHelper : CoreUtil
    {
        private static readonly string ByteOrderMark = Convert.ToChar(65279).ToString();

        public static string Serialize(object objToSerial, bool indent = true)
        {
            XmlSerializer serializer = new XmlSerializer(objToSerial.GetType());
            MemoryStream memory = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(memory, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = indent }))
                serializer.Serialize(writer, objToSerial);

            return Encoding.UTF8.GetString(memory.ToArray()).Replace(ByteOrderMark, string.Empty);
        }

        /// <summary>
        /// CoreUtil's, over the booleans the console writes (True/False) as whole element or attribute values,
        /// which XmlSerializer reads only in lower case (as CoreUtil.Deserialize&lt;T&gt; does).
        /// </summary>
        public new static object Deserialize(string xml, Type objType)
        {
            return CoreUtil.Deserialize(System.Text.RegularExpressions.Regex.Replace(xml, @"(?<=>|=""|=')(True|False)(?=<|""|')", m => m.Value.ToLower()), objType);
        }
    }
}

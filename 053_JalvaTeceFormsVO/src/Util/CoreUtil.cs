/*
 * Static helpers used across the value objects: a reflection-based Clone that rebuilds an object
 * field by field, number parsers over ToString, several XmlSerializer wrappers that differ in
 * namespace, declaration and xsi:type handling, two Deserialize overloads that cut text before the
 * first '<', and checks on whether an XML string has a given tag or attribute.
 * NoTypeAttributeXmlWriter backs the two StringWriter-based serializers by suppressing xsi:type
 * attributes. The methods keep no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using static JalvaTec.eForms.VO.Util.CoreUtil;

namespace JalvaTec.eForms.VO.Util
{
    public class CoreUtil
    {
        #region Public Methods

        /// <summary>
        /// Make a deep copy of this object
        /// </summary>
        /// <param name="cloneableObj">The object to clone</param>
        /// <returns>The new object</returns>
        public static Object Clone(Object cloneableObj)
        {
            // Activator needs a public parameterless constructor, otherwise it throws; field
            // initializers run here, e.g. DriverVO's new list, and are then overwritten below.
            Object CloneObj = Activator.CreateInstance(cloneableObj.GetType());
            // GetFields() returns public fields only, and both arrays come from the same type, so
            // index i names the same field in source and copy. Private fields and auto-property
            // backing fields are not copied and keep what the constructor set.
            FieldInfo[] FInfo = CloneObj.GetType().GetFields();
            int i = 0;
            foreach (FieldInfo fi in cloneableObj.GetType().GetFields())
            {
                // The test uses the field's declared type, matched by name ignoring case. A string
                // field counts as cloneable, and string Clone returns the same instance.
                Type ICloneType = fi.FieldType.GetInterface("ICloneable", true);

                if (ICloneType != null)
                {
                    ICloneable IClone = (ICloneable)fi.GetValue(cloneableObj);
                    // When the source value is null nothing is set, so the copy keeps whatever its
                    // constructor or initializer put in that field.
                    if (IClone != null)
                        FInfo[i].SetValue(CloneObj, IClone.Clone());
                }
                else
                {
                    // Value types are copied by value; other reference types end up shared between
                    // source and copy.
                    FInfo[i].SetValue(CloneObj, fi.GetValue(cloneableObj));
                }

                // A list or dictionary field copied by reference above is first replaced by a new
                // collection, so the loops below do not write into the source object's collection.
                Type IEnumerableType = fi.FieldType.GetInterface("IEnumerable", true);
                // Only non-null enumerables are processed; a string field is IEnumerable but
                // neither IList nor IDictionary, so it passes through untouched.
                IEnumerable IEnum = IEnumerableType != null ? (IEnumerable)fi.GetValue(cloneableObj) : null;
                if (IEnum != null)
                {
                    // Both checks use the field's declared type; a field declared only as a
                    // generic interface such as IDictionary<,> implements neither non-generic
                    // interface, takes neither branch and stays as copied above.
                    Type IListType = FInfo[i].FieldType.GetInterface("IList", true);
                    Type IDicType = FInfo[i].FieldType.GetInterface("IDictionary", true);

                    int j = 0;
                    if (IListType != null)
                    {
                        IList list = (IList)FInfo[i].GetValue(CloneObj);
                        // A field that was cloned above, such as an array whose Clone is shallow,
                        // is already a different object, so only the item loop runs on it.
                        if (ReferenceEquals(list, IEnum))
                        {
                            // Example: source list [A, B] with cloneable items gives a new list of
                            // the same runtime type holding A, B, and the loop then sets its slots
                            // to A.Clone() and B.Clone(); the source list still holds A and B.
                            list = (IList)Activator.CreateInstance(list.GetType());
                            foreach (object item in IEnum)
                                list.Add(item);
                            FInfo[i].SetValue(CloneObj, list);
                        }
                        foreach (object obj in IEnum)
                        {
                            // Each item's runtime type decides; non-cloneable items stay shared. j
                            // follows enumeration order, which matches the copy's indexes because
                            // the copy was filled in that same order.
                            ICloneType = obj.GetType().GetInterface("ICloneable", true);
                            if (ICloneType != null)
                            {
                                ICloneable IClone = (ICloneable)obj;
                                list[j] = IClone.Clone();
                            }
                            j++;
                        }
                    }
                    else if (IDicType != null)
                    {
                        IDictionary dic = (IDictionary)FInfo[i].GetValue(CloneObj);
                        if (ReferenceEquals(dic, IEnum))
                        {
                            // The dictionary's runtime type also needs a parameterless
                            // constructor; entries are copied with Add before values are replaced.
                            dic = (IDictionary)Activator.CreateInstance(dic.GetType());
                            foreach (DictionaryEntry entry in (IDictionary)IEnum)
                                dic.Add(entry.Key, entry.Value);
                            FInfo[i].SetValue(CloneObj, dic);
                        }
                        j = 0;
                        // Values are replaced through the indexer by key, while the keys
                        // themselves stay shared with the source.
                        foreach (DictionaryEntry de in (IDictionary)IEnum)
                        {
                            ICloneType = de.Value.GetType().GetInterface("ICloneable", true);
                            if (ICloneType != null)
                            {
                                ICloneable clone = (ICloneable)de.Value;
                                dic[de.Key] = clone.Clone();
                            }
                            j++;
                        }
                    }
                }
                i++;
            }
            return CloneObj;
        }

        public static int GetInt(object data)
        {
            // GetInt, GetLong and GetShort parse data.ToString() with the current culture: null
            // data throws NullReferenceException, "12.5" throws FormatException, and an
            // out-of-range value such as GetShort(40000) throws OverflowException.
            return Int32.Parse(data.ToString());
        }

        public static long GetLong(object data)
        {
            return Int64.Parse(data.ToString());
        }

        public static short GetShort(object data)
        {
            return Int16.Parse(data.ToString());
        }

        public static float GetFloat(object data)
        {
            // Parsing follows the current culture's decimal and group separators, so the same
            // string can give different values under different cultures.
            return System.Single.Parse(data.ToString());
        }

        public static string Serialize(Object objToSerial, Type additionalType = null)
        {
            // 65279 is U+FEFF, the byte order mark; Encoding.UTF8 in the writer settings writes it
            // at the stream start and GetString keeps it as that character, so it is stripped
            // below.
            int charCodeToRemove = 65279;
            XmlSerializer serializer = null;
            // The extra type lets the serializer handle members holding an additionalType
            // instance; it marks those elements with xsi:type, which is removed further down.
            if (additionalType == null)
                serializer = new XmlSerializer(objToSerial.GetType());
            else
                serializer = new XmlSerializer(objToSerial.GetType(), new Type[] { additionalType });

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;

            MemoryStream memory = new MemoryStream();
            // Disposing the writer before reading the stream flushes all buffered output into
            // memory.
            using (XmlWriter writer = XmlWriter.Create(memory, settings))
            {
                serializer.Serialize(writer, objToSerial);
            }
            String response = Encoding.UTF8.GetString(memory.ToArray());
            memory = null;

            response = response.Replace(Convert.ToChar(charCodeToRemove).ToString(), string.Empty);
            if (additionalType != null)
            {
                // Example: additionalType named Foo removes the text ` xsi:type="Foo"` wherever it
                // appears; this is a plain string replace, not XML-aware.
                string additionalTypeTag = " xsi:type=\"" + additionalType.Name + "\"";
                response = response.Replace(additionalTypeTag, "");
            }

            return response;
        }

        public static string SerializeWithSimplifiedNamespace(Object objToSerial)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace stops the serializer from writing the
            // xmlns:xsi and xmlns:xsd declarations on the root.
            namespaces.Add("", "");
            int charCodeToRemove = 65279;
            XmlSerializer serializer = new XmlSerializer(objToSerial.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            StringWriter sw = new StringWriter();
            // Writing through NoTypeAttributeXmlWriter into a StringWriter drops every xsi:type
            // attribute while the string is built.
            serializer.Serialize(new NoTypeAttributeXmlWriter(sw), objToSerial, namespaces);
            string response = sw.ToString();
            response = response.Replace(Convert.ToChar(charCodeToRemove).ToString(), string.Empty);
            // Trace: `<q1:Item xmlns:q1="urn:x">` loses "q1:" to give `<Item xmlns:q1="urn:x">`,
            // then ":q1" to give `<Item xmlns="urn:x">`, and `</q1:Item>` becomes `</Item>`; text
            // values containing these strings change too.
            response = response.Replace("q1:", string.Empty);
            response = response.Replace(":q1", string.Empty);

            return response;
        }

        public static string SerializeWithoutXmlReader(Object objToSerial)
        {
            int charCodeToRemove = 65279;
            XmlSerializer serializer = new XmlSerializer(objToSerial.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            // OmitXmlDeclaration drops the <?xml ...?> line, so the output starts at the root
            // element.
            settings.OmitXmlDeclaration = true;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;

            // Remove namespace
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");

            MemoryStream memory = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(memory, settings))
            {
                serializer.Serialize(writer, objToSerial, namespaces);
            }
            String response = Encoding.UTF8.GetString(memory.ToArray());
            memory = null;

            response = response.Replace(Convert.ToChar(charCodeToRemove).ToString(), string.Empty);

            return response;
        }

        public static string SerializeWithoutNamespace(Object objToSerial)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            int charCodeToRemove = 65279;
            XmlSerializer serializer = new XmlSerializer(objToSerial.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            StringWriter sw = new StringWriter();
            // Same steps as SerializeWithSimplifiedNamespace without the q1 stripping, so
            // generated prefixes stay in the output.
            serializer.Serialize(new NoTypeAttributeXmlWriter(sw), objToSerial, namespaces);
            string response = sw.ToString();
            response = response.Replace(Convert.ToChar(charCodeToRemove).ToString(), string.Empty);

            return response;
        }

        public static object Deserialize(string xml, Type objType)
        {
            // Text before the first '<' is cut, e.g. "abc<root/>" becomes "<root/>"; with no '<'
            // at all IndexOf gives -1 and Remove throws ArgumentOutOfRangeException, and null xml
            // throws at StartsWith.
            if (!xml.StartsWith("<"))
            {
                int index = xml.IndexOf('<');
                xml = xml.Remove(0, index);
            }

            XmlSerializer serializer = new XmlSerializer(objType);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes;
            using (StringReader sr = new StringReader(xml))
            {
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    // The result is returned as object, so callers cast it to objType themselves;
                    // reader and string reader are disposed on return.
                    return serializer.Deserialize(reader);
                }
            }
        }

        public static T Deserialize<T>(string xml)
        {
            // Null or empty input returns default(T), which is null for reference types, instead
            // of throwing; other input is trimmed the same way as in the non-generic overload.
            if (!string.IsNullOrEmpty(xml))
            {
                if (!xml.StartsWith("<"))
                {
                    int index = xml.IndexOf('<');
                    xml = xml.Remove(0, index);
                }
                // XmlSerializer reads only lowercase booleans, so "True" and "False" that form a
                // whole element or attribute value are made lowercase.
                xml = System.Text.RegularExpressions.Regex.Replace(xml, @"(?<=>|=""|=')(True|False)(?=<|""|')", m => m.Value.ToLower());

                XmlSerializer serializer = new XmlSerializer(typeof(T));
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes;
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            else
                return default(T);
        }

        /// <summary>
        ///  Verifica se a tag obrigatória tem valor
        /// </summary>
        public static bool TagIsValid(string xml, string tag)
        {
            string strTagIni = "";

            // For obscont and obsfisco, compared ignoring case, and forDia and infModal, compared
            // exactly, the start marker omits '>' so a start tag with attributes still matches;
            // any other tag must appear literally as "<tag>".
            if (tag.ToLower() == "obscont" || tag.ToLower() == "obsfisco" || tag == "forDia" || tag == "infModal")
                strTagIni = "<" + tag;
            else
                strTagIni = "<" + tag + ">";

            string strTagEnd = "</" + tag + ">";
            string strTagEmpty = "<" + tag + "/>";

            //Caso não exista a tag no xml
            if (xml.IndexOf(strTagIni) == -1)
                return false;

            // A self-closing "<tag/>" anywhere in the string makes the result false, even if
            // another occurrence holds a value.
            if (xml.IndexOf(strTagEmpty) != -1)
                return false;

            int iIniTag = xml.IndexOf(strTagIni);
            int iFimTag = xml.IndexOf(strTagEnd);
            if (iFimTag == -1)
                return false;

            // The offset tag.Length + 2 is the length of "<tag>". Example: xml "<a><b> </b></a>",
            // tag "b": start 3, end 7, value from 6 with length 1 is " ", which trims to empty, so
            // false. Only the first start and first end are used.
            string strValorTag = xml.Substring(iIniTag + tag.Length + 2, iFimTag - (iIniTag + tag.Length + 2));

            return strValorTag.Trim() != "";
        }

        /// <summary>
        ///  Verifica se o primeiro atributo da raiz tem o nome informado
        /// </summary>
        public static bool AttributeIsValid(string xml, string tag)
        {
            // XDocument.Parse throws XmlException on malformed input, and this overload does not
            // catch it.
            var xmlDoc = XDocument.Parse(xml);
            if (xmlDoc.Root.HasAttributes)
            {
                // Only the root's first attribute is compared, by local name and case-sensitively;
                // a namespace declaration written first counts as that attribute in LINQ to XML.
                // Example `<root versao="1" id="2">`: "versao" gives true, "id" false.
                if (xmlDoc.Root.FirstAttribute.Name.LocalName.Equals(tag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///  Verifica se a tag obrigatória tem valor dentro do grupo
        /// </summary>
        public static bool TagIsValid(string xml, string tag, string group)
        {
            // Only checks that the first element named group has a direct child whose Name, prefix
            // included, equals tag; the child's content is not examined and grandchildren are not
            // searched.
            bool hasTag = false;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = (doc.GetElementsByTagName(group))[0];

                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == tag)
                    {
                        hasTag = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Malformed XML and a missing group element, where the null node makes the loop
                // throw, both end here and give false.
                hasTag = false;
            }

            return hasTag;
        }
        #endregion Public Methods

        /// <summary>
        /// XmlTextWriter subclass that drops every xsi:type attribute: WriteStartAttribute sets
        /// skip, WriteString discards text while it is set, and WriteEndAttribute resets it. This
        /// works because an attribute arrives as start, value, end in that order.
        /// </summary>
        public class NoTypeAttributeXmlWriter : XmlTextWriter
        {
            public NoTypeAttributeXmlWriter(TextWriter w) : base(w) { }
            public NoTypeAttributeXmlWriter(Stream w, Encoding encoding) : base(w, encoding) { }
            public NoTypeAttributeXmlWriter(string filename, Encoding encoding) : base(filename, encoding) { }

            /// <summary>
            /// True only between the start and end of a suppressed attribute, so element text
            /// outside that window is written normally.
            /// </summary>
            bool skip;

            public override void WriteStartAttribute(string prefix, string localName, string ns)
            {
                if (ns == @"http://www.w3.org/2001/XMLSchema-instance" && localName == "type")
                {
                    skip = true;
                }
                else
                {
                    base.WriteStartAttribute(prefix, localName, ns);
                }
            }

            public override void WriteString(string text)
            {
                if (!skip) base.WriteString(text);
            }

            public override void WriteEndAttribute()
            {
                // skip is cleared after every attribute end, suppressed or not, ready for the next
                // attribute.
                if (!skip) base.WriteEndAttribute(); skip = false;
            }
        }

        public enum DocumentTypeEnum
        {
            Boleto,
            Outro
        }


    }
}

/*
 * Extension methods shared across the program for value conversion and comparison, string search
 * and slicing, XML serialization, LINQ to XML lookups, enum descriptions, date checks and turning
 * a collection into a DataTable. ToDataTable sorts each member of an anonymous-type selector by
 * expression kind once, then fills one row per entity through GetComplexPropertyValue and the two
 * ParseExpression overloads. Those overloads swap the parts of a sub-expression that read the
 * entity for constants holding its values, then compile and invoke the rebuilt expression. Most
 * XML lookups qualify names with the namespace of the document's root, so the element must be
 * attached to a document that has a root. The class holds no fields, so the methods share no
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalvaTec.eForms.TotalInstanceUpdate.Util
{
    public static class Extension
    {
        /// <summary>
        /// A DateTime argument comes back as it is; anything else is turned into a string and
        /// parsed with the current culture, so null or text that does not parse gives
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime ToSafeDateTime(this object date)
        {
            if (date is DateTime)
            {
                return Convert.ToDateTime(date);
            }
            // MinValue is the failure value, and ToEmptyIfMinDate turns that same value into an
            // empty string for display.
            var result = DateTime.MinValue;

            if (!DateTime.TryParse(Convert.ToString(date), out result))
            {
                result = DateTime.MinValue;
            }

            return result;
        }

        /// <summary>
        /// Copies the whole object graph through a binary serialization round trip in memory. The
        /// check looks only at the static type T, so a serializable T holding a member whose type
        /// is not serializable still fails inside Serialize. Because the check runs before the null
        /// test, a null source of a non-serializable type throws instead of returning default.
        /// </summary>
        public static T DeepClone<T>(this T source)
        {
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // The stream must be rewound after writing; otherwise Deserialize would start
                // reading at the end and find no data.
                stream.Seek(0, SeekOrigin.Begin);

                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Reuses Contains&lt;T&gt; with list as the collection and source as the single item, so
        /// 3.IsIn(1, 2, 3) is true and 4.IsIn(1, 2, 3) is false. Each list element's Equals is
        /// called, so a null element in list throws.
        /// </summary>
        public static bool IsIn<T>(this T source, params T[] list)
        {
            return Contains(list, source);
        }

        /// <summary>
        /// Runs the action on obj and passes obj through as it is, null included.
        /// </summary>
        public static void With<T>(this T obj, Action<T> action) where T : class
        {
            action(obj);
        }

        /// <summary>
        /// The selector must be a new { ... } expression: its anonymous type supplies the columns,
        /// and its constructor arguments tell how each cell is filled. For x =&gt; new { x.Id, City
        /// = x.Address.City, Tag = "A" } the columns are Id (read straight from x), City (read
        /// through the nested path Address.City) and Tag (the constant "A" in every row). Any other
        /// selector body leaves body null, and the lookup of members then throws.
        /// </summary>
        public static DataTable ToDataTable<T>(this IEnumerable<T> collection, Expression<Func<T, dynamic>> selector) where T : class
        {
            collection.Select(selector.Compile());
            var entityType = typeof(T);

            // Columns are created in the order reflection returns the anonymous type's public
            // instance properties.
            var selectedProperties = selector.Body.Type.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            var table = new DataTable(entityType.Name);

            // One dictionary per expression kind, keyed by column name. An argument of any other
            // kind, such as a conditional or a type conversion, still gets a column but no entry,
            // so its cells keep the column default, DBNull.
            var columnPropertyDictionary = new Dictionary<string, PropertyInfo>();
            var columnConstantDictionary = new Dictionary<string, object>();
            // Entries are anonymous objects with Path and Property, read back late-bound when the
            // rows are filled.
            var columnComplexChildDictionary = new Dictionary<string, dynamic>();
            var columnMethodCallDictionary = new Dictionary<string, MethodCallExpression>();
            var columnBinaryDictionary = new Dictionary<string, BinaryExpression>();

            var body = selector.Body as NewExpression;

            foreach (var property in selectedProperties)
            {
                var propertyType = property.PropertyType;

                // DataColumn does not accept Nullable<T>, so nullable properties get a column of
                // the underlying type; null property values go in as DBNull.
                if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    propertyType = new NullableConverter(propertyType).UnderlyingType;
                }

                var column = new DataColumn(property.Name, propertyType);
                table.Columns.Add(column);

                // Members and Arguments of a NewExpression are parallel lists, so the member's
                // index is also the index of the expression that produces its value.
                var propertyIndex = body.Members.IndexOf(body.Members.First(m => m.Name == property.Name));
                var columnProperty = body.Arguments[propertyIndex];

                if (columnProperty is ConstantExpression)
                {
                    if (!columnConstantDictionary.ContainsKey(property.Name))
                    {
                        columnConstantDictionary.Add(property.Name, ((ConstantExpression)columnProperty).Value);
                    }
                }
                else if (columnProperty is MemberExpression)
                {
                    var me = (MemberExpression)columnProperty;
                    // A member that is not read straight from the lambda parameter is reached through
                    // a nested object, so it is read by walking the dotted path rather than by a direct
                    // property lookup.
                    if (!(me.Expression is ParameterExpression))
                    {
                        // For x.Address.City, ToString gives "x.Address.City". Skipping the first
                        // segment drops the parameter name, leaving "Address.City", and Property
                        // is Address on the entity type; GetComplexPropertyValue later walks the
                        // rest.
                        string[] path = me.ToString().Split('.').Skip(1).ToArray();
                        if (!columnComplexChildDictionary.ContainsKey(property.Name))
                        {
                            columnComplexChildDictionary.Add(property.Name, new
                            {
                                Path = string.Join(".", path),
                                Property = entityType.GetProperty(path.First())
                            });
                        }
                    }
                    else
                    {
                        if (!columnPropertyDictionary.ContainsKey(property.Name))
                        {
                            columnPropertyDictionary.Add(property.Name, entityType.GetProperty(me.Member.Name));
                        }
                    }
                }
                else if (columnProperty is MethodCallExpression)
                {
                    if (!columnMethodCallDictionary.ContainsKey(property.Name))
                    {
                        columnMethodCallDictionary.Add(property.Name, (MethodCallExpression)columnProperty);
                    }
                }
                else if (columnProperty is BinaryExpression)
                {
                    if (!columnBinaryDictionary.ContainsKey(property.Name))
                    {
                        columnBinaryDictionary.Add(property.Name, (BinaryExpression)columnProperty);
                    }
                }
            }

            // Each entity yields one row, filled in five passes, one for each expression kind
            // recorded above.
            foreach (var entity in collection)
            {
                var row = table.NewRow();

                foreach (var column in columnConstantDictionary.Keys)
                {
                    row[column] = columnConstantDictionary[column];
                }

                foreach (var column in columnPropertyDictionary.Keys)
                {
                    // A DataRow cell cannot be set to null, so a null property value is stored as
                    // DBNull.
                    row[column] = columnPropertyDictionary[column].GetValue(entity, null) ?? DBNull.Value;
                }

                foreach (var column in columnComplexChildDictionary.Keys)
                {
                    var item = columnComplexChildDictionary[column];
                    string path = item.Path;
                    var property = (PropertyInfo)item.Property;

                    // A null anywhere along the nested path ends in DBNull in the cell.
                    row[column] = GetComplexPropertyValue(property, path, entity) ?? DBNull.Value;
                }

                foreach (var column in columnMethodCallDictionary.Keys)
                {
                    var method = columnMethodCallDictionary[column];

                    // The call is rebuilt with this entity's values and run once per row.
                    row[column] = ParseExpression(method, entity);
                }

                foreach (var column in columnBinaryDictionary.Keys)
                {
                    var be = columnBinaryDictionary[column];

                    // Direct member and method-call operands are swapped for constants holding
                    // this entity's values, and constants stay as they are. Operands of other
                    // kinds, such as a nested binary expression, are kept unchanged, so they must
                    // not refer to the lambda parameter. Example: x.Price * x.Qty with Price 2.5
                    // and Qty 4 becomes 2.5 * 4 and stores 10.
                    Expression left = be.Left;
                    Expression right = be.Right;

                    if (left is MemberExpression)
                    {
                        // Expression.Constant(object) types the constant from the runtime value,
                        // which is the type Update checks against the other operand.
                        left = Expression.Constant(ParseExpression(left as MemberExpression, entity));
                    }
                    else if (left is MethodCallExpression)
                    {
                        left = Expression.Constant(ParseExpression(left as MethodCallExpression, entity));
                    }

                    if (right is MemberExpression)
                    {
                        right = Expression.Constant(ParseExpression(right as MemberExpression, entity));
                    }
                    else if (right is MethodCallExpression)
                    {
                        right = Expression.Constant(ParseExpression(right as MethodCallExpression, entity));
                    }

                    // Update keeps the original operator and any conversion lambda and only swaps
                    // the operands.
                    be = be.Update(left, be.Conversion, right);

                    // No parameters remain after the swap, so the expression is compiled as a
                    // parameterless lambda and invoked for this row.
                    var lambda = Expression.Lambda(be, new ParameterExpression[0]);
                    var result = lambda.Compile().DynamicInvoke(new object[0]);

                    row[column] = result;
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Compares exact runtime types, so an instance of a derived class does not match its base
        /// type. A null source throws at GetType.
        /// </summary>
        public static bool IsAnyOfType(this object source, params Type[] list)
        {
            return list.Any(t => (source.GetType() == t));
        }

        /// <summary>
        /// Runs the action on each item in enumeration order; the source is enumerated once.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) where T : class
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Calls each value's Equals with element as the argument and returns true on the first
        /// match; an empty values array gives false.
        /// </summary>
        public static bool IsEqualsAny<T>(this T element, params T[] values)
        {
            return values.Where(x => x.Equals(element)).Any();
        }

        /// <summary>
        /// Builds the message from the argument name and either the given text or "is invalid",
        /// e.g. "count is invalid" or "count must be positive".
        /// </summary>
        public static void ThrowIfInvalid<T>(this T item, string argumentName, Func<T, bool> requirement, string message = null)
        {
            if (!requirement(item))
            {
                throw new ArgumentException(String.Format("{0} {1}", argumentName, string.IsNullOrEmpty(message) ? "is invalid" : message));
            }
        }

        /// <summary>
        /// Bounds are excluded by default: 5.Between(1, 5) is false, and 5.Between(1, 5, true) is
        /// true.
        /// </summary>
        public static bool Between(this int number, int lower, int upper, bool inclusive = false)
        {
            return inclusive
                ? lower <= number && number <= upper
                : lower < number && number < upper;
        }

        /// <summary>
        /// Same rule as the int overload, applied to short values.
        /// </summary>
        public static bool Between(this short number, short lower, short upper, bool inclusive = false)
        {
            return inclusive
                ? lower <= number && number <= upper
                : lower < number && number < upper;
        }

        /// <summary>
        /// Only the first occurrence is replaced: "a-b-c".ReplaceFirst("-", "+") gives "a+b-c". If
        /// search is missing, the text comes back unchanged.
        /// </summary>
        public static string ReplaceFirst(this string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// One character at index is replaced by the whole replace string: "abc".ReplaceAt(1, "XY")
        /// gives "aXYc". An index outside the string throws.
        /// </summary>
        public static string ReplaceAt(this string str, int index, string replace)
        {
            return str.Remove(index, 1).Insert(index, replace);
        }

        /// <summary>
        /// Lowercases both sides, so the test ignores case, and returns true when any value occurs
        /// in source. With a single argument the instance method string.Contains is picked instead,
        /// because instance methods take precedence over extension methods; this overload is
        /// reached with several values or by a direct static call.
        /// </summary>
        public static bool Contains(this string source, params string[] values)
        {
            foreach (string value in values.ToList())
            {
                if (source.ToLower().Contains(value.ToLower()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any item of list is found in collection. The collection is scanned once per
        /// item, so the cost grows with the product of both sizes.
        /// </summary>
        public static bool Contains<T>(this IEnumerable<T> collection, params T[] list)
        {
            foreach (var item in list)
            {
                if (collection.Any(x => x.Equals(item)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps only the runs of digits and joins them: "(11) 4567-89" gives "11456789". A null
        /// source gives null and a source with no digits gives an empty string.
        /// </summary>
        public static string OnlyNumerics(this string source)
        {
            if (source == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();

            foreach (Match match in Regex.Matches(source, @"\d+"))
            {
                sb.Append(match);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Case-insensitive match under the invariant culture; -1 from IndexOf means not found.
        /// </summary>
        public static bool InvariantContains(this string source, string searchString)
        {
            return source.IndexOf(searchString, StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// If the pattern has any capture group, only the value of the group named match is
        /// returned, so a pattern with groups but none of that name yields an empty string.
        /// Example: pattern "id=(?&lt;match&gt;\d+)" on "id=42" gives "42". No match, an invalid
        /// pattern or a null input all give an empty string.
        /// </summary>
        public static string MatchRegex(this string source, string pattern)
        {
            try
            {
                var reg = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                var regInstance = reg.Match(source);
                string value = string.Empty;

                if (regInstance.Groups.Count > 1)
                {
                    value = regInstance.Groups["match"].Value;
                }
                else
                {
                    value = regInstance.Value;
                }

                return value;
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string Between(this string content, string start, string end)
        {
            try
            {
                // If start is missing, IndexOf gives -1 and the substring begins at start.Length -
                // 1. The end marker is searched from that position, and a missing end gives empty.
                var startPosition = content.IndexOf(start) + start.Length;
                var endPosition = content.IndexOf(end, startPosition);

                // Example: for "[id]42[/id]" with start "[id]" and end "[/id]", startPosition is
                // 4, the end marker is found at 6, and Substring(4, 2) returns "42".
                return content.Substring(startPosition, endPosition - startPosition);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Serializa uma entidade para XML
        /// </summary>
        /// <param name="entity">Entidade a ser serializada</param>
        /// <returns>Valor serializado em XML</returns>
        public static string Serialize(this object entity)
        {
            // The serializer is built for the runtime type, so a derived object is written with
            // its own members.
            var serializer = new XmlSerializer(entity.GetType());

            var settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;

            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the serializer from adding its
            // default xsi and xsd namespace declarations to the root.
            ns.Add(string.Empty, string.Empty);
            var ms = new MemoryStream();

            // The writer must be disposed before the stream is read so that all buffered output
            // reaches the MemoryStream.
            using (var xmlWriter = XmlWriter.Create(ms, settings))
            {
                serializer.Serialize(xmlWriter, entity, ns);
            }

            // The bytes are decoded as UTF-8, and every occurrence of the single character built
            // by Convert.ToChar is removed from the whole string.
            return Encoding.UTF8.GetString(ms.ToArray()).Replace(Convert.ToChar(65279).ToString(), string.Empty);
        }

        /// <summary>
        /// Desserializa uma entidade de um XML
        /// </summary>
        /// <typeparam name="T">Tipo da classe a ser desserializada</typeparam>
        /// <param name="xml">Valor de origem no formato XML</param>
        /// <returns>Retorna um valor T</returns>
        public static T Deserialize<T>(this string xml)
        {
            // Null or empty text gives default(T) without touching the serializer.
            if (!string.IsNullOrEmpty(xml))
            {
                if (!xml.StartsWith("<"))
                {
                    // Any text before the first '<' is cut off. Text with no '<' at all gives -1,
                    // and Remove(0, -1) throws.
                    int startPosition = xml.IndexOf('<');
                    xml = xml.Remove(0, startPosition);
                }

                // Capitalized booleans that form a whole element or attribute value are made
                // lowercase so the serializer reads them.
                xml = Regex.Replace(xml, @"(?<=>|=""|=')(True|False)(?=<|""|')", m => m.Value.ToLower());

                var serializer = new XmlSerializer(typeof(T));

                var setting = new XmlReaderSettings();
                setting.ValidationFlags = XmlSchemaValidationFlags.AllowXmlAttributes;

                using (XmlReader oRead = XmlReader.Create(new StringReader(xml), setting))
                {
                    // The cast works only when the root element matches what XmlSerializer expects
                    // for T; otherwise Deserialize throws.
                    return (T)serializer.Deserialize(oRead);
                }
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Removes whitespace only between a '&gt;' and the next '&lt;', so "&lt;a&gt;\n
        /// &lt;b/&gt;\n&lt;/a&gt;" becomes "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;". Whitespace-only content
        /// such as "&lt;a&gt; &lt;/a&gt;" is lost as well, while text with other characters keeps
        /// its spaces.
        /// </summary>
        public static string RemoveSpaceAndTabulationFromXml(this string Xml)
        {
            Regex reg = new Regex(">\\s*<");
            Xml = reg.Replace(Xml, "><");

            return Xml.Trim();
        }

        /// <summary>
        /// Projects each item to a string and joins them, e.g. names "Ana" and "Rui" with ", " give
        /// "Ana, Rui"; an empty collection gives an empty string.
        /// </summary>
        public static string ToDelimitedString<T>(this IEnumerable<T> collection, Func<T, string> selector, string delimiter) where T : class
        {
            var parts = collection.Select(selector).ToArray();
            return string.Join(delimiter, parts);
        }

        /// <summary>
        /// Any stops at the first element, so a lazy sequence is only started and not fully
        /// enumerated.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> collection)
        {
            return !collection.Any();
        }

        /// <summary>
        /// A null list gives null; an empty list makes the index -1, and the ArrayList indexer
        /// throws.
        /// </summary>
        public static object Last(this ArrayList collection)
        {
            if (collection != null)
            {
                return collection[collection.Count - 1];

            }
            return null;

        }

        #region Enum

        /// <summary>
        /// É o equivalente a fazer. ==, só que do Enum. Para que fique mais prático
        /// </summary>
        /// <param name="element"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static bool IsEqualsAny(this Enum element, params Enum[] values)
        {
            // Enum.Equals compares both type and value, so members of two different enum types
            // with the same number are not equal.
            foreach (Enum value in values)
            {
                if (element.Equals(value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lê os atributos de Description das propriedades do enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum value)
        {
            // Enum.GetName returns null for a value with no named member, such as a combined flag
            // or a cast number, and GetField then throws. A defined member with a Description
            // attribute returns its text; without one, its name is returned.
            if (value == null)
                throw new ArgumentNullException("value");

            Type type = value.GetType();
            var fieldInfo = type.GetField(Enum.GetName(type, value));
            var attrib = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));

            if (attrib == null)
                return value.ToString();

            return attrib.Description;
        }

        #endregion

        #region XML

        /// <summary>
        /// Gives the element's XML markup, or an empty string when the element is missing.
        /// </summary>
        public static string ToStringOrEmpty(this XElement element)
        {
            if (element != null)
                return element.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Uses the root's namespace like FindElement, so an element of that local name in another
        /// namespace reports false.
        /// </summary>
        public static bool ElementExists(this XDocument document, string elementName)
        {
            return FindElement(document, elementName) != null;
        }

        public static IEnumerable<XElement> FindElements(this XDocument document, string elementName)
        {
            // Element names are qualified with the root element's namespace, so only elements in
            // that same namespace match. A document without a root throws.
            return document.Descendants(document.Root.Name.Namespace + elementName);
        }

        public static XElement FindElement(this XDocument document, string elementName)
        {
            return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        /// <summary>
        /// With ignoreNamespace, the first element in document order whose local name matches is
        /// returned, whatever its namespace.
        /// </summary>
        public static XElement FindElement(this XDocument document, string elementName, bool ignoreNamespace)
        {
            if (ignoreNamespace)
            {
                var element = document.Descendants().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
                return element;
            }
            else
            {
                return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
            }
        }

        public static IEnumerable<XElement> FindChildren(this XElement element, string elementName)
        {
            // Searches every level below element, not only direct children. A detached element has
            // no Document, and the lookup then throws.
            return element.Descendants(element.Document.Root.Name.Namespace + elementName);
        }

        /// <summary>
        /// Reparses the node's text into a new, detached XElement, so changes to it do not reach
        /// the original tree. Nodes whose text is not an element, such as text or comments, fail to
        /// parse.
        /// </summary>
        public static XElement ToElement(this XNode node)
        {
            return XElement.Parse(node.ToString());
        }

        /// <summary>
        /// A null element gives null, so calls can be chained on lookups that may find nothing.
        /// </summary>
        public static XElement FindChild(this XElement element, string elementName)
        {
            if (element == null)
                return null;

            return element.Descendants(element.Document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        /// <summary>
        /// The root-namespace lookup is tried first, and an exception from it, such as on a
        /// detached element, is swallowed. Attributes without a prefix have no namespace, so the
        /// plain-name fallback is what finds them. A null element still throws at the fallback.
        /// </summary>
        public static XAttribute FindAttribute(this XElement element, string attributeName)
        {
            XAttribute attribute = null;

            try
            {
                attribute = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
            }
            catch (Exception) { }

            if (attribute == null)
            {
                attribute = element.Attribute(attributeName);
            }

            return attribute;
        }

        /// <summary>
        /// Checks direct children only, unlike FindChild, which searches all descendants.
        /// </summary>
        public static bool ContainsChild(this XElement element, string elementName)
        {
            return element.Element(element.Document.Root.Name.Namespace + elementName) != null;
        }

        public static bool ContainsElement(this XDocument document, string elementName)
        {
            // XDocument.Element looks only at the root itself, so this is true only when the root
            // has the given name.
            return document.Element(document.Root.Name.Namespace + elementName) != null;
        }

        /// <summary>
        /// A missing element gives def, while a present but empty element gives an empty string. A
        /// call with no argument binds to the overload without the optional parameter, which
        /// returns the same result.
        /// </summary>
        public static string ValueOrDefault(this XElement element, string def = "")
        {
            if (element == null || element.Value == null)
                return def;

            return element.Value;
        }

        public static string ValueOrDefault(this XElement element)
        {
            if (element == null || element.Value == null)
                return string.Empty;

            return element.Value;
        }

        public static string ValueOrNull(this XElement element)
        {
            if (element == null || element.Value == null)
                return null;

            return element.Value;
        }


        /// <summary>
        /// The fallback is the string "0", not a number, so callers still parse the result.
        /// </summary>
        public static string ValueOrZero(this XElement element)
        {
            if (element == null || element.Value == null)
                return "0";

            return element.Value;
        }

        public static string ValueOrDefault(this XAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
                return string.Empty;

            return attribute.Value;
        }

        /// <summary>
        /// Each plain name is qualified with source's namespace before comparing, so
        /// {ns}item.IsIn("item", "row") is true while an item in another namespace is not.
        /// </summary>
        public static bool IsIn(this XName source, params string[] list)
        {
            return source.IsIn(list.Select(item => source.Namespace + item).ToArray());
        }

        /// <summary>
        /// Only elements without a namespace are moved into xmlns; elements already namespaced keep
        /// their namespace, but their children are still visited. Attributes are not changed.
        /// </summary>
        public static void SetDefaultXmlNamespace(this XElement element, XNamespace xmlns)
        {
            if (element.Name.NamespaceName == string.Empty)
            {
                element.Name = xmlns + element.Name.LocalName;
            }

            foreach (XElement child in element.Elements())
            {
                SetDefaultXmlNamespace(child, xmlns);
            }
        }

        /// <summary>
        /// Remove os namespaces de um documento XML
        /// </summary>
        /// <param name="xmlDocument">Documento a ser tratado</param>
        /// <returns>Retorna documento sem namespaces</returns>
        public static XElement RemoveAllNamespaces(this XElement xmlDocument)
        {
            // A leaf becomes a new element with only its local name and its text value, and every
            // attribute is copied as it is.
            if (!xmlDocument.HasElements)
            {
                XElement xElement = new XElement(xmlDocument.Name.LocalName);
                xElement.Value = xmlDocument.Value;

                foreach (XAttribute attribute in xmlDocument.Attributes())
                {
                    xElement.Add(attribute);
                }

                return xElement;
            }

            // Elements with children keep their attributes other than namespace declarations, but
            // lose any mixed text.
            return new XElement(xmlDocument.Name.LocalName, xmlDocument.Attributes().Where(a => !a.IsNamespaceDeclaration), xmlDocument.Elements().Select(RemoveAllNamespaces));
        }

        #endregion

        #region DateTime

        /// <summary>
        /// Retorna DateTime do mesmo dia às 23:59:59
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime ToEndOfDay(this DateTime date)
        {
            // The result has no fraction of a second and an Unspecified Kind, so a time of
            // 23:59:59.5 on the same day is later than the returned value.
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
        }

        /// <summary>
        /// Pairs with ToSafeDateTime: the MinValue it returns on failure is shown here as an empty
        /// string.
        /// </summary>
        public static string ToEmptyIfMinDate(this DateTime date, string format)
        {
            string result = string.Empty;
            if (date != DateTime.MinValue)
            {
                result = date.ToString(format);
            }

            return result;
        }

        /// <summary>
        /// Verifica se uma data é maior que uma data inicial e menor que uma data final.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static bool Between(this DateTime date, DateTime startDate, DateTime endDate)
        {
            // Both ends are excluded and there is no inclusive option, unlike the int and short
            // overloads.
            return date > startDate && date < endDate;
        }

        #endregion

        #region ReflectionUtils

        /// <summary>
        /// The path includes the starting property's own name as its first segment. Example:
        /// property Address with path "Address.City.Name" reads Address on instance, finds City on
        /// that value's runtime type and recurses with "City.Name", which reads City and returns
        /// its Name. A null value or an unknown property along the way gives null. A path with one
        /// segment fails when the second segment is indexed.
        /// </summary>
        public static object GetComplexPropertyValue(this PropertyInfo property, string path, object instance)
        {
            string[] pathTokens = path.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            var subClass = property.GetValue(instance, null);

            if (subClass == null)
            {
                return null;
            }

            // The runtime type of the value is used, so properties that exist only on a derived
            // class are found.
            var subProperty = subClass.GetType().GetProperty(pathTokens[1]);

            if (subProperty == null)
            {
                return null;
            }

            if (pathTokens.Length == 2)
            {
                return subProperty.GetValue(subClass, null);
            }

            return GetComplexPropertyValue(subProperty, string.Join(".", pathTokens.Skip(1)), subClass);
        }

        /// <summary>
        /// Evaluates a member access against the entity, picking one of three cases by how the
        /// member is reached.
        /// </summary>
        public static object ParseExpression(this MemberExpression expression, object instance)
        {
            object result = null;
            Type instanceType = instance.GetType();

            // A member not reached from the lambda parameter, such as a captured local or a
            // static member, is evaluated on its own. Otherwise the same path rule as ToDataTable
            // applies: the first dotted segment is the lambda parameter and is skipped before the
            // nested value is looked up.
            if (!IsRootedInParameter(expression))
            {
                // Without a parameter at the root, the value does not depend on the entity, so the
                // member is compiled on its own and invoked.
                result = Expression.Lambda(expression).Compile().DynamicInvoke();
            }
            else if (!(expression.Expression is ParameterExpression))
            {
                string[] path = expression.ToString().Split('.').Skip(1).ToArray();

                result = GetComplexPropertyValue(instanceType.GetProperty(path.First()), string.Join(".", path), instance);
            }
            else
            {
                // A member read straight from the parameter is looked up as a property on the
                // entity's runtime type.
                result = instanceType.GetProperty(expression.Member.Name).GetValue(instance, null);
            }

            return result;
        }

        /// <summary>
        /// Follows the chain of member accesses down to its root: x.A.B ends at the parameter x and
        /// gives true, while a captured local ends at a constant and gives false.
        /// </summary>
        private static bool IsRootedInParameter(Expression expression)
        {
            while (expression is MemberExpression)
            {
                expression = ((MemberExpression)expression).Expression;
            }

            return expression is ParameterExpression;
        }

        public static object ParseExpression(this MethodCallExpression expression, object instance)
        {
            var arg = new List<Expression>();

            // Arguments taken from the entity, the entity itself included, become constants; any
            // other argument, such as a literal, is kept as it is.
            for (var i = 0; i < expression.Arguments.Count; i++)
            {
                var arg_i = expression.Arguments[i];

                if (arg_i is MemberExpression)
                {
                    arg.Add(Expression.Constant(ParseExpression(arg_i as MemberExpression, instance)));
                }
                else if (arg_i is MethodCallExpression)
                {
                    arg.Add(Expression.Constant(ParseExpression(arg_i as MethodCallExpression, instance)));
                }
                else if (arg_i is ParameterExpression)
                {
                    // The parameter itself becomes a constant holding the entity, typed as the
                    // parameter, so a call such as Format(x) receives the current entity.
                    arg.Add(Expression.Constant(instance, arg_i.Type));
                }
                else if (arg_i is UnaryExpression && ((UnaryExpression)arg_i).Operand is MemberExpression)
                {
                    var unary = (UnaryExpression)arg_i;
                    // A conversion such as (object)x.Id keeps its conversion node; only its
                    // operand is replaced, and the constant is typed as the operand's static type
                    // so that Update accepts it.
                    arg.Add(unary.Update(Expression.Constant(ParseExpression(unary.Operand as MemberExpression, instance), unary.Operand.Type)));
                }
                else
                {
                    arg.Add(arg_i);
                }
            }

            // A static method has no receiver, so Object is null and stays null in the rebuilt
            // call.
            var obj = expression.Object;

            if (expression.Object is MemberExpression)
            {
                obj = Expression.Constant(ParseExpression(expression.Object as MemberExpression, instance));
            }

            expression = expression.Update(obj, arg);

            // Each call is compiled and invoked again for every entity. Example:
            // string.Concat(x.Code, "-", x.Name) with Code "A1" and Name "Box" returns "A1-Box".
            var lambda = Expression.Lambda(expression, new ParameterExpression[0]);
            var result = lambda.Compile().DynamicInvoke(new object[0]);

            return result;
        }
        #endregion
    }
}

/*
 * Static extension helpers for the rest of the program: list lookups, safe conversions, string and
 * number checks, XML serialization and LINQ to XML lookups, date helpers, and a projection of
 * typed collections into a DataTable. The most involved path is ToDataTable, which reads the body
 * of a `new { ... }` selector and sorts each member into constants, direct properties, nested
 * paths, method calls or binary operations before it fills one row per element. Nested paths are
 * resolved through GetComplexPropertyValue, while members and calls go through the two
 * ParseExpression overloads; these swap parts that read the lambda parameter for constants and
 * then compile what is left. The namespace-aware XML lookups qualify names with the namespace of
 * the document's root element unless told to ignore it. The class has no fields, so no call order
 * is required.
 */
#region

using TORRELIO.Certificado.Sdk.Consulta.Dto;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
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

#endregion

namespace JalvaTec.Util
{
    public static class Extension
    {
        #region "Expressão Lambda"

        /// <summary>
        /// Matches the identifier against Cnpj first and falls back to Nome, returning null when
        /// neither matches.
        /// </summary>
        public static CertificadoSdk GetByJobIdentifier(this List<CertificadoSdk> list, string identifier)
        {
            try
            {
                return list.Where(x => x.Cnpj == identifier).FirstOrDefault() ?? list.Where(x => x.Nome == identifier).FirstOrDefault();
            }
            catch
            {
                // If the combined lookup throws, the search is retried by Nome alone.
                return list.Where(x => x.Nome == identifier).FirstOrDefault();
            }
        }

        /// <summary>
        /// A boxed DateTime is returned unchanged. Any other value is turned into text and parsed
        /// with the current culture, and text that does not parse, such as "abc", gives
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime ToSafeDateTime(this object date)
        {
            if (date is DateTime) return Convert.ToDateTime(date);
            var dateTimeMin = DateTime.MinValue;
            var str = Convert.ToString(date);
            // TryParse already writes MinValue to the out value on failure, so the assignment
            // below just makes the fallback explicit.
            if (!DateTime.TryParse(str, out dateTimeMin))
                dateTimeMin = DateTime.MinValue;

            return dateTimeMin;
        }

        /// <summary>
        /// Copies the whole object graph by serializing it into memory and reading it back. The
        /// serializable check runs on the static type T and comes before the null check, so a null
        /// source of a non-serializable T still throws.
        /// </summary>
        public static T DeepClone<T>(this T source)
        {
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Rewinds the stream so that Deserialize reads from the first byte written instead
                // of the end.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Resolves to the Contains&lt;T&gt;(IEnumerable&lt;T&gt;, params T[]) overload in this
        /// class with source as the only search value, so the result is true when any entry of list
        /// Equals source.
        /// </summary>
        public static bool IsIn<T>(this T source, params T[] list) => Contains(list, source);

        /// <summary>
        /// Runs the action once on obj. It lets a block of statements be scoped to one object in a
        /// fluent style.
        /// </summary>
        public static void With<T>(this T obj, Action<T> action) where T : class
        {
            action(obj);
        }

        /// <summary>
        /// The selector body must be a NewExpression such as x =&gt; new { x.Id, Total = x.Price *
        /// x.Qty }, because its constructor arguments are read below. The table is named after T,
        /// and each public instance property of the selector's result type becomes one column.
        /// </summary>
        public static DataTable ToDataTable<T>(this IEnumerable<T> collection, Expression<Func<T, object>> selector) where T : class
        {
            IEnumerable<object> results = collection.Select(selector.Compile());
            Type type = typeof(T);
            Type lambdaType = selector.Body.Type;
            PropertyInfo[] genericProperties = lambdaType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            DataTable table = new DataTable(type.Name);
            Dictionary<string, PropertyInfo> mappedProperties = new Dictionary<string, PropertyInfo>();
            Dictionary<string, object> constants = new Dictionary<string, object>();
            Dictionary<string, object> complexProperties = new Dictionary<string, object>();
            Dictionary<string, MethodCallExpression> calls = new Dictionary<string, MethodCallExpression>();
            Dictionary<string, BinaryExpression> operations = new Dictionary<string, BinaryExpression>();// (+) , (-)

            // The cast gives null for any other kind of body, and the first use of expression
            // inside the loop would then throw.
            NewExpression expression = selector.Body as NewExpression;

            foreach (PropertyInfo property in genericProperties)
            {
                // adding column to datatable
                Type columnType = property.PropertyType;
                // DataColumn does not take Nullable<T>, so int? becomes an int column. Null values
                // are then stored as DBNull when the row is filled.
                if (columnType.IsGenericType && columnType.GetGenericTypeDefinition().Equals(typeof(Nullable<>))) columnType = new NullableConverter(columnType).UnderlyingType;
                DataColumn column = new DataColumn(property.Name, columnType);
                table.Columns.Add(column);

                //mapping generic properties with anonymous type and its own memberInfo object
                int index = expression.Members.IndexOf(expression.Members.First(m => m.Name == property.Name));
                Expression item = expression.Arguments[index];

                // Each column lands in at most one of the dictionaries, chosen by the kind of its
                // argument expression. An argument of any other kind still gets a column but is
                // never written, so its cell keeps the new row's DBNull.
                if (item is ConstantExpression)
                {
                    if (!constants.ContainsKey(property.Name)) constants.Add(property.Name, (item as ConstantExpression).Value);
                }
                else if (item is MemberExpression)
                {
                    MemberExpression operation = item as MemberExpression;

                    // A member that is not read directly from the parameter is taken as a nested path, like
                    // x.Customer.Address.City. The expression text "x.Customer.Address.City" is
                    // split and the parameter name is skipped, giving path "Customer.Address.City"
                    // and starting property Customer.
                    if (!(operation.Expression is ParameterExpression))
                    {
                        string[] expressionPath = operation.ToString().Split('.').Skip(1).ToArray();

                        if (!complexProperties.ContainsKey(property.Name))
                            complexProperties.Add(property.Name, new
                            {
                                Path = string.Join(".", expressionPath),
                                Property = type.GetProperty(expressionPath.First())
                            });
                    }
                    else
                    {
                        // The property is looked up by the member read, not by the column name, so
                        // new { Id = x.Code } fills column Id from T's Code property.
                        if (!mappedProperties.ContainsKey(property.Name)) mappedProperties.Add(property.Name, type.GetProperty(operation.Member.Name));
                    }
                }
                else if (item is MethodCallExpression)
                {
                    // The call is kept whole and evaluated again for each element through
                    // ParseExpression.
                    if (!calls.ContainsKey(property.Name)) calls.Add(property.Name, item as MethodCallExpression);
                }
                else if (item is BinaryExpression)
                {
                    // Stores operations such as x.Price * x.Qty, which are rebuilt and evaluated
                    // per element in the second loop.
                    if (!operations.ContainsKey(property.Name)) operations.Add(property.Name, item as BinaryExpression);
                }
            }

            // Second pass: the dictionaries built above decide how each column of every row is
            // filled.
            foreach (T element in collection)
            {
                DataRow row = table.NewRow();

                foreach (string propertyName in constants.Keys)
                {
                    // A constant gives the same value in every row.
                    row[propertyName] = constants[propertyName];
                }

                foreach (string propertyName in mappedProperties.Keys)
                {
                    // DataRow does not store null, so a null property value becomes DBNull.
                    row[propertyName] = mappedProperties[propertyName].GetValue(element, null) ?? DBNull.Value;
                }

                foreach (string propertyName in complexProperties.Keys)
                {
                    dynamic complex = complexProperties[propertyName];
                    string path = (string)complex.Path;
                    PropertyInfo property = complex.Property;

                    // GetComplexPropertyValue returns null when any step on the path is null or
                    // not found, which is stored as DBNull.
                    row[propertyName] = property.GetComplexPropertyValue(path, element) ?? DBNull.Value;
                }

                foreach (string propertyName in calls.Keys)
                {
                    MethodCallExpression call = calls[propertyName];
                    row[propertyName] = call.ParseExpression(element);
                }

                foreach (string propertyName in operations.Keys)
                {
                    BinaryExpression operation = operations[propertyName];
                    Expression left = operation.Left;
                    Expression right = operation.Right;

                    // Operands that read the element are replaced by constants holding this
                    // element's values, so the operation can be compiled as a lambda with no
                    // parameters. For x.Price * 2 with Price 5 the rebuilt node is 5 * 2 and the
                    // cell gets 10; constant operands are kept as they are.
                    if (left is MemberExpression)
                    {
                        left = Expression.Constant((left as MemberExpression).ParseExpression(element));
                    }
                    else if (left is MethodCallExpression)
                    {
                        left = Expression.Constant((left as MethodCallExpression).ParseExpression(element));
                    }

                    if (right is MemberExpression)
                    {
                        right = Expression.Constant((right as MemberExpression).ParseExpression(element));
                    }
                    else if (right is MethodCallExpression)
                    {
                        right = Expression.Constant((right as MethodCallExpression).ParseExpression(element));
                    }

                    // Update keeps the node type, operator method and conversion and swaps only
                    // the operands.
                    operation = operation.Update(left, operation.Conversion, right);
                    // The rebuilt operation is compiled and invoked once per element and per
                    // operation column.
                    object value = Expression.Lambda(operation).Compile().DynamicInvoke();

                    row[propertyName] = value;
                }

                table.Rows.Add(row);
            }

            return table;
        }

        #endregion "Expressão Lambda"

        #region "Enumeradores / Coleções"

        /// <summary>
        /// Compares exact runtime types, so a string tested against typeof(object) gives false;
        /// derived types do not match their base.
        /// </summary>
        public static bool IsAnyOfType(this object source, params Type[] list)
            => list.Any(t => source.GetType() == t);

        /// <summary>
        /// Runs the action on each element in enumeration order; the class constraint limits it to
        /// reference types.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) where T : class
        {
            foreach (T element in source) action(element);
        }

        /// <summary>
        /// True when any of the values Equals element; each value's own Equals is used, not
        /// element's.
        /// </summary>
        public static bool IsEqualsAny<T>(this T element, params T[] values) => values.Where(x => x.Equals(element)).Any();

        #endregion "Enumeradores / Coleções"

        #region "Validações / Números"

        /// <summary>
        /// The exception text is the argument name followed by the message or "is invalid"; for
        /// ("age", x =&gt; x &gt; 0) with -1 it reads "age is invalid". The name goes into the
        /// message, not into ParamName.
        /// </summary>
        public static void ThrowIfInvalid<T>(this T item, string argumentName, Func<T, bool> requirement, string message = null)
        {
            if (!requirement(item))
            {
                throw new ArgumentException(string.Format("{0} {1}", argumentName, string.IsNullOrEmpty(message) ? "is invalid" : message));
            }
        }

        /// <summary>
        /// Exclusive by default: 5.Between(1, 5) is false and becomes true with inclusive set.
        /// </summary>
        public static bool Between(this int number, int lower, int upper, bool inclusive = false)
            => inclusive ? lower <= number && number <= upper : lower < number && number < upper;

        public static bool Between(this short number, short lower, short upper, bool inclusive = false)
            => inclusive ? lower <= number && number <= upper : lower < number && number < upper;

        #endregion "Validações / Números"

        #region "Validações / Strings"

        /// <summary>
        /// Only the first occurrence is replaced: "a-b-c".ReplaceFirst("-", "+") gives "a+b-c".
        /// IndexOf here is culture-sensitive, and an empty search is found at 0, so replace is put
        /// in front of the text.
        /// </summary>
        public static string ReplaceFirst(this string text, string search, string replace)
        {
            var pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// Swaps the single character at index for a string of any length: "abc".ReplaceAt(1, "XY")
        /// gives "aXYc". An index outside the string throws.
        /// </summary>
        public static string ReplaceAt(this string str, int index, string replace)
        {
            return str.Remove(index, 1).Insert(index, replace);
        }

        /// <summary>
        /// Lowercases both sides so the match ignores case, and returns true on the first value
        /// found; an empty values list gives false.
        /// </summary>
        public static bool Contains(this string source, params string[] values)
        {
            foreach (var item in values)
            {
                if (source.ToLower().Contains(item.ToLower())) return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the params overload, the caller chooses the comparison rules here.
        /// </summary>
        public static bool Contains(this string source, string toCheck, StringComparison comp) => source.IndexOf(toCheck, comp) >= 0;

        /// <summary>
        /// True as soon as any item of list Equals some element of collection; the collection may
        /// be enumerated once per item.
        /// </summary>
        public static bool Contains<T>(this IEnumerable<T> collection, params T[] list)
        {
            foreach (T item in list) if (collection.Any(x => x.Equals(item))) return true;
            return false;
        }

        /// <summary>
        /// Joins every run of digits, so "12.345-6" gives "123456". A null source gives null and
        /// text without digits gives an empty string.
        /// </summary>
        public static string OnlyNumerics(this string source)
        {
            if (source is null) return null;

            StringBuilder output = new StringBuilder();
            foreach (Match match in Regex.Matches(source, "\\d+")) output.Append(match);
            return output.ToString();
        }

        /// <summary>
        /// Keeps only upper-case A to Z and digits, as the pattern has no IgnoreCase: "Ab-12" gives
        /// "A12".
        /// </summary>
        public static string OnlyAlphanumerics(this string source)
        {
            if (source is null) return null;

            StringBuilder output = new StringBuilder();
            foreach (Match match in Regex.Matches(source, "[A-Z0-9]+")) output.Append(match);
            return output.ToString();
        }

        /// <summary>
        /// Strips the first matching prefix, ignoring case, so "NFe123" and "nfe123" both give
        /// "123"; a key without a prefix, null or empty is returned unchanged.
        /// </summary>
        public static string RemoveDocumentKeyPrefix(this string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                foreach (string prefix in new[] { "ID", "NFe", "CTe", "MDFe" })
                {
                    if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return key.Substring(prefix.Length);
                    }
                }
            }

            return key;
        }

        /// <summary>
        /// A key that already starts with a known prefix is returned untouched, and the prefix
        /// check runs before trimming. Otherwise the key is trimmed and the two characters at index
        /// 20 and 21 choose the prefix: "55" adds NFe, "57" adds CTe and "58" adds MDFe.
        /// </summary>
        public static string EnsureDocumentKeyPrefix(this string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return key;

            foreach (var prefix in new[] { "ID", "NFe", "CTe", "MDFe" })
            {
                if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return key;
            }

            var normalized = key.Trim();

            // Keys with fewer than 22 characters cannot hold those two characters and are returned
            // trimmed without a prefix.
            if (normalized.Length < 22)
                return normalized;

            var modelCode = normalized.Substring(20, 2);

            switch (modelCode)
            {
                case "55":
                    return $"NFe{normalized}";
                case "57":
                    return $"CTe{normalized}";
                case "58":
                    return $"MDFe{normalized}";
            }

            return normalized;
        }

        #endregion "Validações / Strings"

        #region "Métodos Utilitários / Strings"

        /// <summary>
        /// Case-insensitive search with invariant culture rules; an empty search string is always
        /// found.
        /// </summary>
        public static bool InvariantContains(this string source, string searchString) => source.IndexOf(searchString, StringComparison.InvariantCultureIgnoreCase) > -1;

        /// <summary>
        /// When the pattern has any capture group, the value of the group named "match" is
        /// returned, so "id=(?&lt;match&gt;\d+)" on "id=42" gives "42". A pattern with groups but
        /// none named "match" gives an empty string, and no match at all gives an empty string too.
        /// </summary>
        public static string MatchRegex(this string source, string pattern)
        {
            try
            {
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                var match = regex.Match(source);

                string value = string.Empty;
                if (match.Groups.Count > 1) value = match.Groups["match"].Value;
                else value = match.Value;

                return value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the text between the first start and the next end after it: "a[b]c".Between("[",
        /// "]") gives "b".
        /// </summary>
        public static string Between(this string content, string start, string end)
        {
            try
            {
                var iStart = content.IndexOf(start) + start.Length;
                var iEnd = content.IndexOf(end, iStart);
                var result = content.Substring(iStart, iEnd - iStart);
                return result;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Produces indented UTF-8 XML without the XML declaration, and the empty prefix mapping
        /// keeps XmlSerializer from adding its xsi and xsd namespace declarations to the root.
        /// </summary>
        public static string Serialize(this object entity)
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            var settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = UTF8Encoding.UTF8;
            settings.Indent = true;

            var serializer = new XmlSerializer(entity.GetType());
            MemoryStream mem = new MemoryStream();
            // The writer is disposed before the buffer is read, so all pending output has been
            // flushed into the stream.
            using (XmlWriter xmlWriter = XmlWriter.Create(mem, settings))
            {
                serializer.Serialize(xmlWriter, entity, ns);
            }

            var xmlResponse = Encoding.UTF8.GetString(mem.ToArray());

            return xmlResponse.Replace(Convert.ToChar(65279).ToString(), string.Empty);
        }

        /// <summary>
        /// Null or empty text gives default(T). Any text before the first '&lt;' is dropped before
        /// parsing.
        /// </summary>
        public static T Deserialize<T>(this string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                if (!xml.StartsWith("<"))
                {
                    var indexFor = xml.IndexOf('<');
                    xml = xml.Remove(0, indexFor);
                }

                // XmlSerializer only accepts lower-case xs:boolean values, so "True" and "False"
                // that form a whole element or attribute value are made lowercase.
                xml = Regex.Replace(xml, @"(?<=>|=""|=')(True|False)(?=<|""|')", m => m.Value.ToLower());
                var serializer = new XmlSerializer(typeof(T));
                var settings = new XmlReaderSettings();
                settings.ValidationFlags = XmlSchemaValidationFlags.AllowXmlAttributes;
                using (var reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }

            return default(T);
        }

        /// <summary>
        /// Removes whitespace only between a '&gt;' and the next '&lt;': "&lt;a&gt; &lt;b/&gt;
        /// &lt;/a&gt;" gives "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;". An element holding only whitespace,
        /// such as "&lt;a&gt; &lt;/a&gt;", loses that text too.
        /// </summary>
        public static string RemoveSpaceAndTabulationFromXml(this string Xml)
        {
            Regex reg = new Regex(@">\s*<");
            Xml = reg.Replace(Xml, @"><");
            return Xml.Trim();
        }

        public static bool EmailIsValid(this string email)
        {
            Regex reg = new Regex(@"^[a-z0-9_\+-]+(\.[a-z0-9_\+-]+)*@[a-z0-9-]+(\.[a-z0-9]+)*\.([a-z]{2,4})$");
            Match match = reg.Match(email.ToLower());
            return match.Success;
        }

        /// <summary>
        /// Pads with zeros to 14 characters before adding the mask: "123" becomes "00000000000123"
        /// and then "00.000.000/0001-23". Characters beyond the 14th are not part of the result.
        /// </summary>
        public static string ApplyCnpjMask(this string cnpj)
        {
            if (string.IsNullOrEmpty(cnpj)) return cnpj;

            cnpj = cnpj.PadLeft(14, '0');
            return cnpj.Substring(0, 2) + "." + cnpj.Substring(2, 3) + "." + cnpj.Substring(5, 3) + "/" + cnpj.Substring(8, 4) + "-" + cnpj.Substring(12, 2);
        }

        #endregion "Métodos Utilitários / Strings"

        #region "Métodos Utilitários / Coleções"

        /// <summary>
        /// Projects each element with selector and joins the results, so "a" and "b" with "," give
        /// "a,b".
        /// </summary>
        public static string ToDelimitedString<T>(this IEnumerable<T> collection, Func<T, string> selector, string delimiter) where T : class
        {
            return string.Join(delimiter, collection.Select(selector).ToArray());
        }

        /// <summary>
        /// Any stops at the first element, so a lazy sequence is only started, not fully read.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> collection) => !collection.Any();

        /// <summary>
        /// A null list gives null instead of throwing.
        /// </summary>
        public static object Last(this System.Collections.ArrayList collection) =>
            collection == null ? null : collection[collection.Count - 1];

        /// <summary>
        /// Enum.Equals also compares the enum type, so a value of another enum type with the same
        /// number does not match.
        /// </summary>
        public static bool IsEqualsAny(this Enum element, params Enum[] values)
        {
            foreach (Enum item in values) if (element.Equals(item)) return true;
            return false;
        }

        #endregion "Métodos Utilitários / Coleções"

        #region "Métodos Utilitários / Enums"

        /// <summary>
        /// Returns the text of the member's DescriptionAttribute, or the member name when the
        /// attribute is absent.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            if (value == null) throw new ArgumentNullException("value");

            var type = value.GetType();
            var field = type.GetField(Enum.GetName(type, value));
            var descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return descriptionAttribute == null ? value.ToString() : descriptionAttribute.Description;
        }

        #endregion "Métodos Utilitários / Enums"

        #region "Métodos Utilitários / XML"

        /// <summary>
        /// Returns the element's full markup, or an empty string for a missing element.
        /// </summary>
        public static string ToStringOrEmpty(this XElement element) => element == null ? string.Empty : element.ToString();

        public static bool ElementExists(this XDocument document, string elementName) => FindElement(document, elementName) != null;

        /// <summary>
        /// Names are put in the root element's namespace, so elements of a default namespace on the
        /// root are found without a prefix, while elements in any other namespace are not.
        /// </summary>
        public static IEnumerable<XElement> FindElements(this XDocument document, string elementName) => document.Descendants(document.Root.Name.Namespace + elementName);

        public static XElement FindElement(this XDocument document, string elementName)
        {
            var element = document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
            return element;
        }

        /// <summary>
        /// Returns the markup of the element's content without its own start and end tags, or an
        /// empty string for null.
        /// </summary>
        public static string GetInnerXml(this XElement element)
        {
            if (element == null) return string.Empty;

            XmlReader xmlReader = element.CreateReader();
            xmlReader.MoveToContent();
            return xmlReader.ReadInnerXml();
        }

        /// <summary>
        /// Método FindElement que busca propositalmente sem o respectivo namespace, por isso o método feito a parte
        /// </summary>
        public static XElement FindElement(this XDocument document, string elementName, bool ignoreNamespace) => ignoreNamespace ? document.Descendants().Where(x => x.Name.LocalName == elementName).FirstOrDefault() : document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();

        /// <summary>
        /// Método FindElement que, com firstLevelOnly, busca apenas entre os filhos diretos do primeiro elemento do documento.
        /// </summary>
        public static XElement FindElement(this XDocument document, string elementName, bool ignoreNamespace, bool firstLevelOnly)
        {
            // The first element of a document is its root, so this branch looks only at the root's
            // direct children.
            if(firstLevelOnly)
            {
                if (ignoreNamespace) return document.Elements().First().Elements().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
                else return document.Elements().First().Element(document.Root.Name.Namespace + elementName);
            }
            else
            {
                if (ignoreNamespace) return document.Descendants().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
                else return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
            }
        } 
        

        /// <summary>
        /// Searches all descendants, not just direct children, and the element must belong to a
        /// document so that its root namespace can be read.
        /// </summary>
        public static IEnumerable<XElement> FindChildren(this XElement element, string elementName) => element.Descendants(element.Document.Root.Name.Namespace + elementName);

        /// <summary>
        /// Serializes the node and parses it again, so the result is a separate element not
        /// attached to the original tree.
        /// </summary>
        public static XElement ToElement(this XNode node)
        {
            return XElement.Parse(node.ToString());
        }

        /// <summary>
        /// Null in gives null out. Like FindChildren, it searches all descendants, unlike
        /// ContainsChild, which checks only direct children.
        /// </summary>
        public static XElement FindChild(this XElement element, string elementName)
        {
            if (element == null) return null;
            var child = element.Descendants(element.Document.Root.Name.Namespace + elementName).FirstOrDefault();
            return child;
        }

        /// <summary>
        /// Tries the name in the root's namespace first and then without a namespace. Attributes
        /// without a prefix have no namespace in XML, so the second lookup usually finds them.
        /// </summary>
        public static XAttribute FindAttribute(this XElement element, string attributeName)
        {
            XAttribute xAttribute = null;
            try
            {
                // An element without a document makes this line throw, and the catch lets the
                // fallback below run.
                xAttribute = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
            }
            catch (Exception)
            {
            }

            if (xAttribute == null) xAttribute = element.Attribute(attributeName);

            return xAttribute;
        }

        /// <summary>
        /// Checks direct children only, with the name in the root's namespace.
        /// </summary>
        public static bool ContainsChild(this XElement element, string elementName) => element.Element(element.Document.Root.Name.Namespace + elementName) != null;

        /// <summary>
        /// A document has a single top-level element, so this is true only when the root itself has
        /// that name.
        /// </summary>
        public static bool ContainsElement(this XDocument document, string elementName) => document.Element(document.Root.Name.Namespace + elementName) != null;

        /// <summary>
        /// XElement.Value is never null and is empty for an element without text, so only a missing
        /// element gives def; an existing empty element gives an empty string.
        /// </summary>
        public static string ValueOrDefault(this XElement element, string def = "")
        {
            if (element == null || element.Value == null) return def;
            return element.Value;
        }

        /// <summary>
        /// A call without a default resolves to this overload, and both behave the same for a
        /// missing element.
        /// </summary>
        public static string ValueOrDefault(this XElement element)
        {
            if (element == null || element.Value == null) return string.Empty;
            return element.Value;
        }

        public static string ValueOrNull(this XElement element)
        {
            if (element == null || element.Value == null) return null;
            return element.Value;
        }

        /// <summary>
        /// Returns "0" only for a missing element; an existing empty element gives an empty string.
        /// </summary>
        public static string ValueOrZero(this XElement element)
        {
            if (element == null || element.Value == null) return "0";
            return element.Value;
        }

        public static string ValueOrDefault(this XAttribute attribute)
        {
            if (attribute == null || attribute.Value == null) return string.Empty;
            return attribute.Value;
        }

        /// <summary>
        /// Qualifies each local name with source's namespace and calls the generic IsIn, so
        /// {ns}infNFe.IsIn("infNFe", "infCte") is true.
        /// </summary>
        public static bool IsIn(this XName source, params string[] list)
            => source.IsIn(list.Select(item => source.Namespace + item).ToArray());

        /// <summary>
        /// Gives xmlns to each element that has no namespace, recursing through all children.
        /// Elements already in a namespace keep it, but their children are still visited, and
        /// attributes are not changed.
        /// </summary>
        public static void SetDefaultXmlNamespace(this XElement element, XNamespace xmlns)
        {
            if (element.Name.NamespaceName == string.Empty)
                element.Name = xmlns + element.Name.LocalName;
            foreach (var e in element.Elements()) SetDefaultXmlNamespace(e, xmlns);
        }

        /// <summary>
        /// Remove os namespaces do xml para poder fazer as consultas sem precisar buscar eles a cada elemento
        /// </summary>
        /// <param name="xmlDocument">Documento XML</param>
        /// <returns>Documento XML sem os namespaces</returns>
        public static XElement RemoveAllNamespaces(this XElement xmlDocument)
        {
            // A leaf element is rebuilt from its local name, its text value and its attributes.
            if (!xmlDocument.HasElements)
            {
                var xElement = new XElement(xmlDocument.Name.LocalName);
                xElement.Value = xmlDocument.Value;

                foreach (var attribute in xmlDocument.Attributes())
                    xElement.Add(attribute);

                return xElement;
            }

            // Inner elements are rebuilt from their child elements and their attributes other than
            // namespace declarations, so only their mixed text is lost.
            return new XElement(xmlDocument.Name.LocalName, xmlDocument.Attributes().Where(a => !a.IsNamespaceDeclaration), xmlDocument.Elements().Select(RemoveAllNamespaces));
        }

        #endregion "Métodos Utilitários / XML"

        #region "Métodos Utilitários / DateTime"

        /// <summary>
        /// Keeps the date and sets 23:59:59 with zero milliseconds; the new value's Kind is
        /// Unspecified, so any time in the last fraction of a second falls after it.
        /// </summary>
        public static DateTime ToEndOfDay(this DateTime date) => new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

        /// <summary>
        /// DateTime.MinValue is treated as no date and gives an empty string; any other value is
        /// formatted.
        /// </summary>
        public static string ToEmptyIfMinDate(this DateTime date, string format)
        {
            string result = string.Empty;
            if (date != DateTime.MinValue) result = date.ToString(format);
            return result;
        }

        /// <summary>
        /// Exclusive at both ends, so a date equal to startDate or endDate gives false.
        /// </summary>
        public static bool Between(this DateTime date, DateTime startDate, DateTime endDate) => date > startDate && date < endDate;

        #endregion "Métodos Utilitários / DateTime"

        #region "Métodos Avançados"

        /// <summary>
        /// The path starts with the property's own name: for "Customer.Address.City" it reads
        /// Customer, finds Address on the runtime type of that value and recurses with
        /// "Address.City", which returns City. A null value or a property not found at any step
        /// gives null.
        /// </summary>
        public static object GetComplexPropertyValue(this PropertyInfo property, string path, object instance)
        {
            var parts = path.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            object value = property.GetValue(instance, null);

            if (value == null) return null;

            Type type = value.GetType();
            // parts[0] names the property already read, so the next step uses parts[1].
            var nextProperty = type.GetProperty(parts[1]);

            if (nextProperty == null) return null;
            if (parts.Length == 2)
            {
                return nextProperty.GetValue(value, null);
            }
            else
            {
                return nextProperty.GetComplexPropertyValue(string.Join(".", parts.Skip(1)), value);
            }
        }

        /// <summary>
        /// Returns the member's value for one element, choosing among three cases described below.
        /// </summary>
        public static object ParseExpression(this MemberExpression expression, object instance)
        {
            object value = null;
            Type type = instance.GetType();

            // A member not reached from the lambda parameter, such as a captured local or a
            // static member, is evaluated on its own; one not read straight from the parameter
            // is resolved as a nested path taken from the expression text, as in ToDataTable.
            if (!IsRootedInParameter(expression))
            {
                // The member does not depend on the element, so it is compiled as a lambda with no
                // parameters and run.
                value = Expression.Lambda(expression).Compile().DynamicInvoke();
            }
            else if (!(expression.Expression is ParameterExpression))
            {
                var path = expression.ToString().Split('.').Skip(1).ToArray();
                value = type.GetProperty(path.First()).GetComplexPropertyValue(string.Join(".", path), instance);
            }
            else
            {
                // A member read straight from the parameter is looked up by name on the element's
                // runtime type.
                value = type.GetProperty(expression.Member.Name).GetValue(instance, null);
            }

            return value;
        }

        /// <summary>
        /// Walks down a member chain such as x.Customer.Name to its start. The result is true only
        /// when the chain ends at the lambda parameter; a captured local ends at a constant and a
        /// static member at null.
        /// </summary>
        private static bool IsRootedInParameter(Expression expression)
        {
            while (expression is MemberExpression) expression = (expression as MemberExpression).Expression;
            return expression is ParameterExpression;
        }

        /// <summary>
        /// Rebuilds the call for one element: each argument and the target object that read the
        /// element become constants, and the rebuilt call is compiled as a lambda with no
        /// parameters and invoked. For x.Name.Substring(0, 3) with Name "ABCDE", the target becomes
        /// the constant "ABCDE" and the result is "ABC".
        /// </summary>
        public static object ParseExpression(this MethodCallExpression expression, object instance)
        {
            object value = null;

            List<Expression> arguments = new List<Expression>();

            for (int i = 0; i < expression.Arguments.Count; i++)
            {
                var argumentExpression = expression.Arguments[i];

                if (argumentExpression is MemberExpression)
                {
                    arguments.Add(Expression.Constant((argumentExpression as MemberExpression).ParseExpression(instance)));
                }
                else if (argumentExpression is MethodCallExpression)
                {
                    arguments.Add(Expression.Constant((argumentExpression as MethodCallExpression).ParseExpression(instance)));
                }
                else if (argumentExpression is ParameterExpression)
                {
                    // The parameter itself is replaced by the element, typed as the parameter so
                    // that the call still matches its signature.
                    arguments.Add(Expression.Constant(instance, argumentExpression.Type));
                }
                else if (argumentExpression is UnaryExpression && (argumentExpression as UnaryExpression).Operand is MemberExpression)
                {
                    var unary = argumentExpression as UnaryExpression;
                    // A conversion around a member, such as (object)x.Id, keeps the conversion and
                    // applies it to the constant value, typed like the original operand.
                    arguments.Add(unary.Update(Expression.Constant((unary.Operand as MemberExpression).ParseExpression(instance), unary.Operand.Type)));
                }
                else
                {
                    // Constants and other argument kinds are kept as they are.
                    arguments.Add(argumentExpression);
                }
            }

            Expression exp = expression.Object;
            // A static method has no target object, so Object stays null and only the arguments
            // change.
            if (exp is MemberExpression)
            {
                exp = Expression.Constant((exp as MemberExpression).ParseExpression(instance));
            }

            expression = expression.Update(exp, arguments);

            value = Expression.Lambda(expression).Compile().DynamicInvoke();
            return value;
        }

        #endregion "Métodos Avançados"
    }
}

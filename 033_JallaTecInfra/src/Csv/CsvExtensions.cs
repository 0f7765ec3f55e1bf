/*
 * Converts a non-generic queryable into CSV text: a header row built from the public properties of
 * T, then one row per enumerated item. GetHeader and ToCsvFields walk the property list in the
 * same order, skip indexers the same way and recurse into non-simple property types the same way,
 * so each data row has the same columns as the header. Simple values are written with ToString and
 * quoted when needed, and missing values become "-".
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace JallaTec.Infra.Csv
{
    public static class CsvExtensions
    {
        /// <summary>
        /// T only supplies the property list; the items in objectlist are read as plain objects,
        /// and each row ends with AppendLine's newline.
        /// </summary>
        public static string ToCsv<T>(this IQueryable objectlist, string separator)
        {
            PropertyInfo[] properties = typeof(T).GetProperties();
            StringBuilder csvdata = new StringBuilder();
            csvdata.AppendLine(GetHeader(separator, properties));
            foreach (var item in objectlist)
            {
                csvdata.AppendLine(ToCsvFields(separator, properties, item));
            }
            return csvdata.ToString();
        }

        private static string GetHeader(string separator, PropertyInfo[] properties)
        {
            StringBuilder stb = new StringBuilder();
            foreach (PropertyInfo prop in properties)
            {
                // Indexers need arguments to read, so they get no column; ToCsvFields skips them
                // in the same way.
                if (prop.GetIndexParameters().Length > 0)
                    continue;

                if (stb.Length > 0) 
                    stb.Append(separator);

                // A complex property is flattened into the columns of its own properties, so a
                // nested Address with Street and City adds two header names.
                if (!IsSimpleType(prop.PropertyType))
                {
                    stb.Append(GetHeader(separator, prop.PropertyType.GetProperties()));
                }
                else
                {
                    stb.Append(prop.Name);
                }
                
            }
            return stb.ToString();
        }

        private static bool IsSimpleType(Type type)
        {
            // Unwraps Nullable so int? or DateTime? counts as simple. Any IEnumerable, such as a
            // list, also counts as simple and is written through ToString.
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal)
                || t == typeof(Guid) || t == typeof(DateTimeOffset) || t == typeof(TimeSpan)
                || typeof(System.Collections.IEnumerable).IsAssignableFrom(t);
        }

        private static string EscapeField(string value, string separator)
        {
            // With separator ";", the value a;b becomes "a;b", and say "hi" becomes "say ""hi""".
            bool mustQuote = value.Contains("\"") || value.Contains("\r") || value.Contains("\n")
                || (!string.IsNullOrEmpty(separator) && value.Contains(separator));
            return mustQuote ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        private static string ToCsvFields(string separator, PropertyInfo[] properties, object obj)
        {
            StringBuilder fieldData = new StringBuilder();
            foreach (PropertyInfo prop in properties)
            {
                if (prop.GetIndexParameters().Length > 0)
                    continue;

                if (fieldData.Length > 0)
                    fieldData.Append(separator);

                if (!IsSimpleType(prop.PropertyType))
                {
                    // A null parent passes null down, so every nested column still gets a "-" and
                    // the row keeps the header's column count.
                    object instance = obj != null ? prop.GetValue(obj) : null;
                    fieldData.Append(ToCsvFields(separator, prop.PropertyType.GetProperties(), instance));
                }
                else
                {
                    object propValue = obj != null ? prop.GetValue(obj, null) : null;
                    fieldData.Append(propValue != null ? EscapeField(propValue.ToString(), separator) : "-");
                }
            }
            return fieldData.ToString();
        }       
    }
}

using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace JallaTec.Infra.Csv
{
    public static class CsvExtensions
    {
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
                if (stb.Length > 0) 
                    stb.Append(separator);

                if (prop.PropertyType.FullName != "System.String" && prop.PropertyType.FullName != "System.DateTime" && !prop.PropertyType.IsPrimitive)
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

        private static string ToCsvFields(string separator, PropertyInfo[] properties, object obj)
        {
            StringBuilder fieldData = new StringBuilder();
            foreach (PropertyInfo prop in properties)
            {
                if (fieldData.Length > 0)
                    fieldData.Append(separator);

                if (prop.PropertyType.FullName != "System.String" && prop.PropertyType.FullName != "System.DateTime" && !prop.PropertyType.IsPrimitive)
                {
                    object instance = obj != null ? prop.GetValue(obj) : null;
                    fieldData.Append(ToCsvFields(separator, prop.PropertyType.GetProperties(), instance));
                }
                else
                {
                    object propValue = obj != null ? prop.GetValue(obj, null) : null;
                    fieldData.Append(propValue != null ? propValue.ToString() : "-");
                }
            }
            return fieldData.ToString();
        }       
    }
}

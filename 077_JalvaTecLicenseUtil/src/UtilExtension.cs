/*
 * Extension helpers for parsing and formatting dates, padding and cleaning CNPJ strings, reading
 * enum Description attributes and testing DataRow cells for null.
 */
using JalvaTec.License.Util.ExceptionExtension;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

namespace JalvaTec.License.Util
{
    public static class UtilExtension
    {
        public static DateTime ToDateFormat(this string date)
        {
            try
            {
                // Accepts any en-US pattern plus one dash-separated pattern. Any parse failure,
                // including null input, becomes LicenseConvertDateException.
                List<string> formats = CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.GetAllDateTimePatterns().ToList();
                AddDateFormatsExceptions(formats);
                return DateTime.ParseExact(date, formats.ToArray(), CultureInfo.CreateSpecificCulture("en-US"), DateTimeStyles.None);
            }
            catch
            {
                throw new LicenseConvertDateException();
            }
        }

        public static string ToDateTimeString(this DateTime date)
        {
            return date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string ToCnpjString(this long cnpj)
        {
            // Pads to the 14 digits of a CNPJ, so 1234567000189 becomes 01234567000189.
            return cnpj.ToString().PadLeft(14, '0');
        }

        public static string RemoverCarEspCNPJ(this string value)
        {
            // Strips the separators of a formatted CNPJ, so 12.345.678/0001-90 becomes
            // 12345678000190. Other characters are kept.
            value = value.Replace(".", "");
            value = value.Replace("\\", "");
            value = value.Replace("/", "");
            value = value.Replace("-", "");
            return value;
        }

        public static string DescriptionAttr<T>(this T source)
        {
            // Looks up the field named by source.ToString(), so it suits single enum values. For a
            // non-enum or a combined flags value, GetField returns null and the call throws
            // NullReferenceException.
            var attributes = (DescriptionAttribute[])source.GetType().GetField(source.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0) return attributes[0].Description;
            return source.ToString();
        }

        public static bool IsRowNull(this DataRow dataRow, string columnName)
        {
            // A column name missing from the table makes the indexer throw rather than return
            // true.
            return dataRow[columnName] == null || dataRow[columnName] is DBNull;
        }

        private static void AddDateFormatsExceptions(List<string> formats)
        {
            formats.Add("MM-dd-yyyy HH:mm:ss");
        }
    }
}

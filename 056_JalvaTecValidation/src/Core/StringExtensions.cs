using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Extension methods on strings used by the checks.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Tells whether the text is a valid lexical value of the given CLR type, read the way XML
        /// schema values are written (invariant culture, xs:boolean 0/1, xs:dateTime forms).
        /// </summary>
        public static bool CanConvert(this string value, Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type", "The Type type cannot be null.");

            if (type == typeof(string))
                return true;

            try
            {
                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.Boolean:
                        XmlConvert.ToBoolean(value);
                        break;
                    case TypeCode.DateTime:
                        XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
                        break;
                    case TypeCode.Decimal:
                        XmlConvert.ToDecimal(value);
                        break;
                    case TypeCode.Double:
                        XmlConvert.ToDouble(value);
                        break;
                    case TypeCode.Single:
                        XmlConvert.ToSingle(value);
                        break;
                    default:
                        if (type == typeof(byte[]))
                            Convert.FromBase64String(value);
                        else
                            TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, value);
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

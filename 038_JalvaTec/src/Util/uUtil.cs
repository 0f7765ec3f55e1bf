/*
 * Static helpers used across the program: they build SQL literals, SET fragments and IN/OR lists
 * from values where sentinels (-1, year 1, zero or null) map to NULL or omission; convert between
 * strings and bytes; write to the Windows event log and log4net; read DataRow and enum values; and
 * rewrite XML document returns by stripping namespaces while preserving signatures. The only
 * shared state is FieldSep, which prefixes every nullValidateUp fragment. The logging overloads
 * all funnel into WriteMessageOnEventViewer, and RemoveNamespaceRet and RemoveTagNamespace both
 * build on RemoveNamespaceFromXml.
 */
using System.Xml.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using log4net;

namespace JalvaTec.Util
{
    public class uUtil
    {
        #region CONSTANTS
        /// <summary>
        /// Each nullValidateUp fragment starts with this separator, so appending several fragments
        /// after a first assignment yields a comma-separated SET list.
        /// </summary>
        public static readonly string FieldSep = ", ";
        #endregion

        #region Null validations
        public static String nullValidate(String strValue)
        {
            // Null and empty both give NULL; embedded quotes are doubled, so O'Neil becomes
            // 'O''Neil'.
            return !string.IsNullOrEmpty(strValue) ? "'" + strValue.Replace("'", "''") + "'" : "NULL";
        }

        public static string nullValidate(int intValue)
        {
            // Negative values act as the NULL sentinel while zero is kept, so 0 gives "0" and -1
            // gives "NULL".
            return intValue > -1 ? intValue.ToString() : "NULL";
        }

        /// <summary>
        /// Minute precision only, whereas the nullValidateUp DateTime overload also writes seconds.
        /// </summary>
        public static string nullValidate(DateTime dtmValue)
        {
            // Year 1 marks default(DateTime). The HH format is 24-hour, so 14:30 gives "14:30".
            return dtmValue.Year != 1 ? "'" + dtmValue.ToString("MM/dd/yyyy HH:mm") + "'" : "NULL";
        }

        /// <summary>
        /// Zero and negatives both become NULL, so a literal zero can never be produced here.
        /// </summary>
        public static string nullValidate(decimal decValue)
        {
            return decValue > 0 ? decValue.ToString() : "NULL";
        }

        /// <summary>
        /// Three outcomes: null gives ", col=NULL", empty gives "" so the column is left out, and
        /// "a'b" gives ", col='a''b' ".
        /// </summary>
        public static string nullValidateUp(String strDbAttribute, String strValue)
        {
            if (strValue != null)
            {
                if (strValue != string.Empty)
                {
                    return FieldSep + strDbAttribute + "='" + strValue.Replace("'", "''") + "' ";
                }
                return string.Empty;
            }
            return FieldSep + strDbAttribute + "=NULL";
        }

        /// <summary>
        /// A 44-character key yields characters 6 through 19, and a 41-character key yields
        /// characters 4 through 17; any other length after prefix removal returns null.
        /// </summary>
        public static string GetCNPJFromDocumentKey(string key)
        {
            key = key.RemoveDocumentKeyPrefix();
            if (key.Length == 44)
                return key.Substring(6, 14);
            else if (key.Length == 41)
                return key.Substring(4, 14);

            return null;
        }

        /// <summary>
        /// Same three-way rule as the inline overload, but the value is never placed in the text;
        /// it has to be supplied separately under paramName.
        /// </summary>
        public static string nullValidateUp(String strDbAttribute, String strValue, string paramName)
        {
            if (strValue != null)
            {
                if (strValue != string.Empty)
                {
                    return FieldSep + strDbAttribute + "= " + paramName;
                }
                return string.Empty;
            }
            return FieldSep + strDbAttribute + "=NULL";
        }

        /// <summary>
        /// Negative values omit the column entirely instead of writing NULL, unlike the string
        /// overload's null case.
        /// </summary>
        public static String nullValidateUp(String strDbAttribute, int intValue)
        {
            if (intValue > -1)
            {
                return FieldSep + strDbAttribute + "=" + intValue + " ";
            }
            return string.Empty;
        }

        /// <summary>
        /// default(DateTime) omits the column; otherwise the value is written with seconds.
        /// </summary>
        public static String nullValidateUp(String strDbAttribute, DateTime dtmValue)
        {
            if (dtmValue.Year != 1)
            {
                return FieldSep + strDbAttribute + "='" + dtmValue.ToString("MM/dd/yyyy HH:mm:ss") + "' ";
            }
            return string.Empty;
        }

        /// <summary>
        /// Unlike the int and DateTime overloads, zero or negative writes an explicit NULL rather
        /// than dropping the column.
        /// </summary>
        public static String nullValidateUp(String strDbAttribute, decimal decValue)
        {
            return decValue > 0 ? FieldSep + strDbAttribute + "=" + decValue + " " : FieldSep + strDbAttribute + "=NULL ";
        }
        #endregion
        #region Customized methods
        /// <summary>
        /// Blank input is rejected before parsing; MailAddress throws on bad syntax, and the bare
        /// catch turns any such exception into false.
        /// </summary>
        public static bool CheckEMail(string mailAddress)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(mailAddress)) return false;
                var addr = new MailAddress(mailAddress);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only the https scheme passes, so an http address returns false; malformed or relative
        /// strings throw UriFormatException, which maps to false.
        /// </summary>
        public static bool CheckURIHTTPs(string uri)
        {
            try
            {
                var url = new Uri(uri);
                if (url.Scheme != Uri.UriSchemeHttps) return false;
            }
            catch (UriFormatException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The limit is converted from KB to bytes and compared with the UTF-8 byte count, so 500
        /// allows 512000 bytes; a size exactly equal to the limit passes.
        /// </summary>
        public static bool LotSizeIsValid(string lotXml, int maxFileSizeKB)
        {
            maxFileSizeKB = maxFileSizeKB * 1024;

            var docSize = Encoding.UTF8.GetBytes(lotXml).Length;
            if (docSize > maxFileSizeKB)
                return false;

            return true;
        }
        #endregion
        #region Byte Array

        /// <summary>
        /// Each byte becomes the char with the same code 0 to 255, which makes this the inverse of
        /// ConvertStringByteArray for text whose characters are all below 256.
        /// </summary>
        public static string ConvertByteArrayString(byte[] byteArray)
        {
            char[] chars = new char[byteArray.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)byteArray[i];
            }
            return new string(chars);
        }
        /// <summary>
        /// The cast keeps only the low 8 bits of each char, so U+20AC becomes 0xAC.
        /// </summary>
        public static byte[] ConvertStringByteArray(string data)
        {
            char[] chars = data.ToCharArray();

            byte[] toReturn = new byte[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                toReturn[i] = (byte)chars[i];
            }
            return toReturn;

        }

        /// <summary>
        /// A null encoding falls back to the per-character truncating conversion.
        /// </summary>
        public static byte[] ConvertStringByteArray(string data, System.Text.Encoding encoding)
        {
            if(encoding == null)
                return ConvertStringByteArray(data);

            return encoding.GetBytes(data);
        }


        /// <summary>
        /// 1 produces UTF-8 bytes that are then re-encoded as windows-1252, so the result is
        /// single-byte and characters outside that code page get the encoding's replacement; 2 uses
        /// Encoding.Default, 3 uses ASCII, and any other number uses the truncating conversion.
        /// </summary>
        public static byte[] ConvertStringToByteArrayByEncoding(string data, int encodindType)
        {
            switch (encodindType)
            {
                case 1://EncodingType.utf8:
                    var reValue = Encoding.UTF8.GetBytes(data);
                    reValue = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("windows-1252"), reValue);
                    return reValue;

                case 2://EncodingType.Default:
                    return Encoding.Default.GetBytes(data);

                case 3://EncodingType.ASCII:
                    return Encoding.ASCII.GetBytes(data);

                default:
                    return ConvertStringByteArray(data);

            }
        }
        #endregion

        #region SQL Methods

        /// <summary>
        /// ("id", [3, 5]) gives "id = 3 OR id = 5" and an empty array appends nothing; no
        /// parentheses are added, so the caller must wrap the text before combining it with AND.
        /// </summary>
        public static void MountSql(string field, int[] ids, StringBuilder sb)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                if (i > 0) sb.Append(" OR ");
                sb.Append(field).Append(" = ").Append(ids[i]);
            }
        }

        /// <summary>
        /// ["a", "b'c"] gives ('a','b''c'); a null item becomes '' and an empty array gives "()".
        /// </summary>
        public static void MountSql(string[] ids, StringBuilder sb)
        {
            sb.Append("(");
            for (int i = 0; i < ids.Length; i++)
            {
                sb.Append("'").Append(ids[i] == null ? null : ids[i].Replace("'", "''")).Append(i == ids.Length - 1 ? "'" : "',");
            }
            sb.Append(")");
        }

        /// <summary>
        /// [1, 2, 3] gives (1,2,3); the last item is written without a trailing comma, and an empty
        /// array gives "()".
        /// </summary>
        public static void MountSql(long[] ids, StringBuilder sb)
        {
            sb.Append("(");
            for (int i = 0; i < ids.Length; i++)
            {
                if (i == ids.Length - 1)
                    sb.Append(ids[i]);
                else
                    sb.Append(ids[i]).Append(",");
            }
            sb.Append(")");
        }

        public static void MountSql(int[] ids, StringBuilder sb)
        {
            sb.Append("(");
            for (int i = 0; i < ids.Length; i++)
            {
                if (i == ids.Length - 1)
                    sb.Append(ids[i]);
                else
                    sb.Append(ids[i]).Append(",");
            }
            sb.Append(")");
        }

        /// <summary>
        /// The values are appended as they are, without quotes or escaping, so ("code", ["A"])
        /// gives "code = A" and any quoting must already be inside each string.
        /// </summary>
        public static void MountSql(string field, String[] ids, StringBuilder sb)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                if (i > 0) sb.Append(" OR ");
                sb.Append(field).Append(" = ").Append(ids[i]);
            }
        }


        #endregion

        #region Database Methods

        /// <summary>
        /// Verifica se a variavel is null e retorna null caso for, ou retonra uma string com aspas simples caso contrario 
        /// </summary>
        /// <param name="value"></param>
        /// <returns>string</returns>
        public static String ConvertStringDataBase(string value)
        {
            // Null gives a lowercase null keyword, while an empty string gives '' rather than NULL
            // as it would in nullValidate.
            if (value == null)
                return "null";

            return "'" + value.Replace("'", "''") + "'";
        }

        public static String ConvertDatetimeDataBase(DateTime data)
        {
            // Day.month.year with no time of day, followed by a trailing space.
            return "'" + data.ToString("dd.MM.yyyy") + "' ";
        }


        /// <summary>
        /// The DBNull check has to run first because casting DBNull to string throws; a non-string
        /// column also throws on the cast.
        /// </summary>
        public static string GetNullableString(DataRow row, string name)
        {
            if (row.IsNull(name))
                return null;
            else
                return (string)row[name];
        }
        #endregion

        #region Sanitize

        /// <summary>
        /// "Ação Fiscal" becomes "Ação-Fiscal", then its decomposed form loses the cedilla and
        /// tilde marks, giving "Acao-Fiscal", which the final filter leaves as it is.
        /// </summary>
        public static string Sanitize(string var)
        {

            //replace sp whitespace with dash
            var = Regex.Replace(var, @"\s+", "-");

            //decompose into parts of letters and accented symbols
            var decomposed = var.Normalize(System.Text.NormalizationForm.FormD);

            var sb = new StringBuilder();

            //remove accents
            for (int i = 0; i < decomposed.Length; i++)
            {
                UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(decomposed[i]);

                if (category != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(decomposed[i]);
                }
            }

            Regex rgx_pattern = new Regex(
                    @"[^0-9a-zA-Z-_]+"
                    , RegexOptions.Compiled | RegexOptions.Singleline
                    );


            //remove non-alphanums (includes nbsp, zwsp, zwnbsp, etc)
            return rgx_pattern.Replace(sb.ToString(), string.Empty);
        }
        #endregion

        #region Log methods
        public static void WriteLogOnEventViewer(string message)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Information, string.Empty);
        }

        public static void WriteLogOnEventViewer(string message, string source)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Information, source);
        }

        public static void WriteWarningOnEventViewer(string message)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Warning, string.Empty);
        }

        public static void WriteWarningOnEventViewer(string message, string source)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Warning, source);
        }

        /// <summary>
        /// Source, Message and StackTrace go on separate lines; inner exceptions are not included.
        /// </summary>
        public static void WriteExceptionOnEventViewer(Exception ex)
        {
            WriteMessageOnEventViewer("Sc=" + ex.Source + "\nMessage=" + ex.Message + "\nStackTrace=" + ex.StackTrace,
                                      EventLogEntryType.Error, string.Empty);
        }

        public static void WriteExceptionOnEventViewer(Exception ex, string source)
        {
            WriteMessageOnEventViewer("Sc=" + ex.Source + "\nMessage=" + ex.Message + "\nStackTrace=" + ex.StackTrace,
                                      EventLogEntryType.Error, source);
        }

        /// <summary>
        /// An empty source falls back to a fixed source name; any exception from the write is
        /// swallowed, so logging never propagates a failure to the caller.
        /// </summary>
        public static void WriteMessageOnEventViewer(string message, EventLogEntryType type, string source)
        {
            try
            {
                EventLog.WriteEntry(string.IsNullOrEmpty(source) ? "JalvaTec eForms" : source, message, type);
            }
            catch (Exception)
            {
                return;
            }

        }

        /// <summary>
        /// Recurses down the InnerException chain: the outermost exception is logged in full and
        /// each inner one by message only, so A wrapping B wrapping C yields three Error entries.
        /// </summary>
        public static void LogAllInnerException(Exception ex, ILog log, bool isInnerException = false)
        {
            log.Error(!isInnerException ? FormatExceptionMsg(ex) : FormatInnerExceptionMsg(ex));
            if (ex.InnerException != null)
                LogAllInnerException(ex.InnerException, log, true);
        }

        /// <summary>
        /// A null exception gives an empty string; Environment.NewLine is placed between the
        /// message, source and stack-trace parts.
        /// </summary>
        public static string FormatExceptionMsg(Exception ex)
        {
            const string msgPadrao = "MENSAGEM: {0} {1} SOURCE: {2} {1} STACKTRACE: {3}";

            if (ex == null)
                return string.Empty;

            var msg = string.IsNullOrEmpty(ex.Message) ? string.Empty : ex.Message;
            var source = string.IsNullOrEmpty(ex.Source) ? string.Empty : ex.Source;
            var stackTrace = string.IsNullOrEmpty(ex.StackTrace) ? string.Empty : ex.StackTrace;

            return string.Format(msgPadrao, msg, Environment.NewLine, source, stackTrace);
        }

        public static string FormatInnerExceptionMsg(Exception ex)
        {
            const string msgPadrao = "INNER EXCEPTION - MENSAGEM: {0}";

            if (ex == null)
                return string.Empty;

            var msg = string.IsNullOrEmpty(ex.Message) ? string.Empty : ex.Message;

            return string.Format(msgPadrao, msg);
        }
        #endregion

        /// <summary>
        /// Obtem um valor int de um datarow
        /// </summary>
        /// <param name="row">datarow da origem</param>
        /// <param name="colName">nome da coluna</param>
        /// <param name="defaultValue">valor default caso não haja valor no datarow</param>
        /// <returns>Valor referente ao campo da origem, caso não haja retorna o valor default</returns>
        public static int NullValue (DataRow row, string colName, int defaultValue)
        {
            // The value is parsed from its ToString text, so a non-numeric cell throws
            // FormatException rather than returning defaultValue.
            return row.IsNull(colName) ? defaultValue : int.Parse(row[colName].ToString());
        }

        public static string NullValue(int? value)
        {
            // A missing value gives the lowercase "null" keyword; otherwise the number's text is
            // returned.
            return value.HasValue ? value.ToString() : "null";
        }

        /// <summary>
        /// Returns true when the name does NOT match, so true means rejected; "db.table" gives
        /// false, while "1tab" or "a.1" gives true.
        /// </summary>
        public static bool validateBDorTable(string xTableName)
        {
            Regex r = new Regex(@"^[a-zA-Z_]([\w]|\.[a-zA-Z])*$");
            return !r.IsMatch(xTableName);
        }

        public static bool ValidateNameMetadata(string xMetadataName)
        {
            // Same inverted sense as validateBDorTable, but a leading digit is also allowed.
            Regex r = new Regex(@"^[a-zA-Z0-9_]([\w]|\.[a-zA-Z])*$");
            return !r.IsMatch(xMetadataName);
        }

        /// <summary>
        /// Testa se o nome da tabela esta dentro dos padrões de nome de tabelas:
        /// - Deve iniciar com _a-z
        /// - Depois deve conter caracteres entre a-z, a-Z, 0-9 e _
        /// </summary>
        /// <param name="xTableName"></param>
        /// <returns></returns>
        public static bool ValidateDatabaseTableName(string xTableName)
        {
            // Opposite sense to the two methods above: true means the name is accepted, and dots
            // are not permitted.
            Regex r = new Regex(@"^[a-zA-Z_][\w]*$");

            return r.IsMatch(xTableName);
        }

        /// <summary>
        /// Goes through ToString, so a null object throws and non-numeric text throws
        /// FormatException.
        /// </summary>
        public static long GetLong(object data)
        {
            return long.Parse(data.ToString());
        }

        public static int GetInt(object data)
        {
            return int.Parse(data.ToString());
        }

        public static string GetEnumDescription(Enum value)
        {
            // The enum value is looked up as a field by its name; the first Description attribute
            // wins, and the name itself is the fallback.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        public static IDictionary<int, string> GetEnumDescriptionList(Type type)
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            Array values = Enum.GetValues(type);

            foreach (var item in values)
            {
                // Keys are numeric values and values are member names, not Description texts; two
                // members sharing a number make Add throw.
                dictionary.Add(Convert.ToInt32(item), Enum.GetName(type, item));
            }

            return dictionary;
        }

        /// <summary>
        /// Only members carrying a Description contribute, so the list can be shorter than the
        /// member count and positions don't line up with numeric values.
        /// </summary>
        public static IEnumerable<string> GetEnumDescriptions(Type type)
        {
            List<string> dictionary = new List<string>();
            var values = Enum.GetNames(type);

            foreach (var value in values)
            {
                FieldInfo fi = type.GetField(value);

                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(
                  typeof(DescriptionAttribute),
                  true);

                foreach (var item in attributes)
                {
                    dictionary.Add(item.Description);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Blocks the calling thread until the process exits; output is not captured and the exit
        /// code is not returned.
        /// </summary>
        public static void ExecuteProcess(string processPath, string command)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.CreateNoWindow = true;
            info.FileName = processPath;
            info.Arguments = command;
            info.UseShellExecute = false;
            Process proc = Process.Start(info);
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();
        }

        public static string GetRootCnpj(string cnpj)
        {
            string rootCnpj = string.Empty;
            if (!string.IsNullOrWhiteSpace(cnpj))
            {
                // Keeps the first 8 characters, and a shorter input comes back whole; null or
                // whitespace gives "".
                rootCnpj = string.Join("", cnpj.Take(8));
            }
            return rootCnpj;
        }

        /// <summary>
        /// Recupera a prioridade de Thread correspondente ao valor informado
        /// </summary>
        /// <param name="priority"></param>
        /// <returns></returns>
        public static ThreadPriority GetThreadPriority(int priority)
        {
            // Buckets: 3 or less (including negatives) is Lowest, 4–5 is BelowNormal, 6–7 is
            // Normal, 8–9 is AboveNormal, and 10 or more is Highest.
            if (priority <= 3)
                return ThreadPriority.Lowest;

            if (priority <= 5)
                return ThreadPriority.BelowNormal;

            if (priority <= 7)
                return ThreadPriority.Normal;

            if (priority <= 9)
                return ThreadPriority.AboveNormal;

            return ThreadPriority.Highest;
        }

        public static string GetOSFriendlyName()
        {
            string result = string.Empty;
            // Returns the first Caption returned by WMI, or "" when the query yields no rows.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
            foreach (ManagementObject os in searcher.Get())
            {
                result = os["Caption"].ToString();
                break;
            }
            return result;
        }

        public static string RemoveNamespaceFromXml(string xml)
        {
            // Removes whitespace-led xmlns or xsi: attributes with double- or single-quoted
            // values, plus every "ds:", "ns2:", ":ns2" and ":Signature" occurrence anywhere in the
            // text, content included; for example, <a xmlns="x"> becomes <a>.
            const string regexPattern = "(\\s(xmlns|xsi:)(([^\\\"]+\\\"[^\\\"]+\\\")|([^']+'[^']+')))" +//remove de xmlns e xsi: com possiveis atributos no formato " x=\"* \"
                                        "|(ds:)" +//remove do prefixo ds
                                        "|(ns2:|:ns2|:Signature)"; //remove o valor :ns2 dos namespaces
            return Regex.Replace(xml, regexPattern, string.Empty);
        }

        public static string FormatCNPJ(string cnpj)
        {
            // The 00 placeholders restore leading zeros, so "1234567890123" gives
            // "01.234.567/8901-23"; non-digit input makes long.Parse throw.
            return string.Format(@"{0:00\.000\.000\/0000\-00}", long.Parse(cnpj));
        }

        public static string FormatCPF(string cpf)
        {
            if (string.IsNullOrEmpty(cpf))
                return cpf;

            // "1234567890" gives "012.345.678-90"; null or empty is returned unchanged.
            return Convert.ToDouble(cpf).ToString(@"000\.000\.000\-00");
        }

        /// <summary>
        /// Remove o NameSpace e a tag:
        /// ns2 do retorno da Sefaz;
        /// No primeiro > acrescenta um valor ™ para separa-lo do xmlns
        /// </summary>
        /// <param name="strRetorno"></param>
        /// <returns></returns>
        public static string RemoveNamespaceRet(string strRetorno)
        {
            // Cutting after each '>' isolates the text up to the first '>'; that segment is saved,
            // namespaces are stripped from the whole string, and then the saved segment replaces
            // the stripped first one, so only the first tag keeps its declarations.
            var stringArray = strRetorno.Replace(">", ">™").Split('™');
            var stringArrayTemp = stringArray[0];
            strRetorno = RemoveNamespaceFromXml(strRetorno);
            stringArray = strRetorno.Replace(">", ">™").Split('™');
            stringArray[0] = stringArrayTemp;
            strRetorno = string.Join("",stringArray);
            
            return strRetorno;
        }

        /// <summary>
        /// Verifica se o retenviNFe foi feito de forma síncrona
        /// Caso sim, normaliza para o formato esperado pelo ws paretornoLote
        /// </summary>
        /// <param name="xmlOriginal"></param>
        /// <param name="chNFe"></param>
        /// <returns></returns>
        public static string NormalizeNFeReturn(string xmlOriginal, string chNFe)
        {
            // Parsing throws on malformed XML; any document that is not a retEnviNFe, or that
            // already has a protNFe, is returned as the original text without being re-serialized.
            var doc = XDocument.Parse(xmlOriginal);
            XNamespace ns = "http://www.portalfiscal.inf.br/nfe";
            var root = doc.Root;

            if (root == null || root.Name.LocalName != "retEnviNFe")
                return xmlOriginal; 

            if (root.Element(ns + "protNFe") != null)
                return xmlOriginal;

            // A missing element gives null here, and XElement then writes an empty element for it
            // inside infProt.
            string cStat = root.Element(ns + "cStat")?.Value;
            string xMotivo = root.Element(ns + "xMotivo")?.Value;
            string dhRecbto = root.Element(ns + "dhRecbto")?.Value;
            string verAplic = root.Element(ns + "verAplic")?.Value;
            string tpAmb = root.Element(ns + "tpAmb")?.Value;
            string versao = root.Attribute("versao")?.Value ?? "4.00";

            // The root's status, timestamp and environment are copied into a new protNFe/infProt
            // together with the given chNFe and an empty digVal.
            var protNFe = new XElement(ns + "protNFe",
                new XAttribute("versao", versao),
                new XElement(ns + "infProt",
                    new XElement(ns + "tpAmb", tpAmb),
                    new XElement(ns + "verAplic", verAplic),
                    new XElement(ns + "chNFe", chNFe),
                    new XElement(ns + "dhRecbto", dhRecbto),
                    new XElement(ns + "digVal", ""),
                    new XElement(ns + "cStat", cStat),
                    new XElement(ns + "xMotivo", xMotivo)
                )
            );

            // The root status is then overwritten with 104 and "Lote processado", so the original
            // cStat and xMotivo survive only inside protNFe.
            if (root.Element(ns + "cStat") != null)
                root.Element(ns + "cStat").Value = "104";
            if (root.Element(ns + "xMotivo") != null)
                root.Element(ns + "xMotivo").Value = "Lote processado";

            root.Add(protNFe);

            // XDocument.ToString writes indented XML without the XML declaration.
            return doc.ToString();
        }

        /// <summary>
        /// Remove o prefixo dos namespaces e o namespace das tags.
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        public static string RemoveTagNamespace(string texto)
        {
            var signatureNode = string.Empty;
            // Namespace declarations are stripped first; the Signature block is then swapped for a
            // placeholder so the regex pass cannot alter it, and restored afterwards.
            texto = RemovePrefixesAndFixNamespaces(texto);
            if (texto.Contains("<Signature"))
            {
                int posicao1 = texto.IndexOf("<Signature");
                // The length runs through the end of the closing tag: with an opening tag at 100
                // and "</Signature>" at 400, the length is 400 + 12 - 100 = 312; only the first
                // Signature is protected.
                int posicao2 = texto.IndexOf("</Signature>") + 12 - posicao1;
                signatureNode = texto.Substring(posicao1, posicao2);
                texto = texto.Replace(signatureNode, "SIGNATURE_FIELD");
            }

            texto = RemoveNamespaceFromXml(texto);
            if (!String.IsNullOrEmpty(signatureNode))
                texto = texto.Replace("SIGNATURE_FIELD", signatureNode);

            return texto;
        }

        public static string RemovePrefixesAndFixNamespaces(string xml)
        {
            // PreserveWhitespace keeps the text layout; only attributes that are namespace
            // declarations are removed, and element names are not renamed.
            var doc = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);
            doc.Descendants().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();

            xml = doc.ToString();
            return xml;
        }

        /// <summary>
        /// Adiciona as CTe cancelada alterada pela SEFAZ
        /// </summary>
        /// <param name="xml"></param>
        public static void RemoveAddField(ref string xml)
        {
            // If CampoAdicional is absent, the ref string is left untouched; otherwise it is
            // replaced by the unformatted rewritten document.
            var xmlThings = XDocument.Parse(xml);
            var field = xmlThings.FindElement("CampoAdicional");
            if (field != null)
            {
                // A CCe=SIM child is inserted before Motivo only when the field has no CCe yet and
                // the document carries neither an evCECTe element nor a 110130 event type.
                if (field.ToString().IndexOf("<CCe>") == -1 && xml.IndexOf("<evCECTe") == -1 && xml.IndexOf("<tpEvento>110130") == -1)
                {
                    var el = new XElement("CCe", "SIM");
                    el.SetDefaultXmlNamespace(field.GetDefaultNamespace());
                    field.FindChild("Motivo").AddBeforeSelf(el);
                   
                }
                // The field is moved under an existing dadosAdic when one is present; otherwise a
                // new dadosAdic in the root's default namespace wraps it under infEvento.
                if (xmlThings.ToString().IndexOf("<dadosAdic>") > 0)
                {
                    field.Remove();
                    xmlThings.FindElement("dadosAdic").Add(field);
                }
                else
                {                    
                    field.Remove();
                    var el = new XElement("dadosAdic");
                    el.SetDefaultXmlNamespace(xmlThings.Root.GetDefaultNamespace());
                    el.Add(field);
                    xmlThings.FindElement("infEvento").Add(el);
                }
                xml = xmlThings.ToString(SaveOptions.DisableFormatting);
            }
        }
        public static string FixSpacesAndNamespaceSignature(string file)
        {
            // Re-serializing without formatting and then turning CR, tab and LF into spaces
            // flattens the document onto one line.
            string res = XDocument.Parse(file).ToString(SaveOptions.DisableFormatting);
            res = res.Replace("\r", " ").Replace("\t", " ").Replace("\n", " ");

            if (res.Contains("<procEventoNFe") || res.Contains("<procEventoCTe") || res.Contains("<procEventoMDFe"))
            {
                // A bare <Signature> gets the XML-DSig namespace only in procEvento documents, and
                // only when no Signature tag already declares xmlns.
                if (!res.Contains("<Signature xmlns"))
                    res = res.Replace("<Signature>", "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\">");
            }

            return res;
        }

        /// <summary>
        /// Transforma um número decimal no número binário correspondente.
        /// </summary>
        /// <param name="dividendo">O número decimal a ser convertido.</param>
        /// <returns></returns>
        public static string DecimalParaBinario(int dividendo)
        {
            /**
            * Método de divisões sucessivas por 2
            * O método de divisões sucessivas começa dividindo o nosso número por 2, e enfileirando todos os restos da divisão
            * até que o número chegue a 0
            *
            */
            string binarioRetorno = "";

            // 0 and 1 are returned directly, and a negative input skips the loop and gives "".
            if (dividendo == 0 || dividendo == 1)
            {
                return Convert.ToString(dividendo);
            }
            else
            {
                while (dividendo > 0)
                {
                    binarioRetorno += Convert.ToString(dividendo % 2); //empilhamos os restos da divisão
                    dividendo = (dividendo / 2); //efetuamos a divisão
                }

                return binarioRetorno;
            }

        }

        public static string DecodeHTML(string text)
        {
            // Decodes twice so double-escaped text such as &amp;lt; ends as "<".
            return WebUtility.HtmlDecode(WebUtility.HtmlDecode(text));
        }
    }
}

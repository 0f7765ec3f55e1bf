/*
 * Static helpers for COLD grids and exported data. One method builds the column set returned by
 * LoadNullifyGridColumns. Others clean up text, decode entities and map UF codes to abbreviations.
 * ChangeColumnDataType rewrites selected DataTable columns into display text. It is the only
 * method that uses the metadata types: it takes a table already filled from the database, plus the
 * ColdMetadataVO describing its fields, and replaces each chosen column with a string column that
 * has the same position and name. The other methods work only on their string arguments and share
 * no state, so they can be called in any order.
 */
using JalvaTec.Services.Business.Cold;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Util
{
    public static class ColdHelper
    {
        /// <summary>
        /// Builds a new list of ten column descriptors on each call, so the returned objects belong
        /// to the caller. Only the database names depend on the provider: PostgreSQL gets
        /// lower-case names and any other provider upper-case ones. CUF and CNPJ_STR are the
        /// exceptions and are spelled the same for both. The list order is the order in which the
        /// caller receives the columns.
        /// </summary>
        public static List<ColdFieldVO> LoadNullifyGridColumns(JalvaTec.Core.DAL.DBProviders provider)
        {
            var isPostgreSQL = provider == JalvaTec.Core.DAL.DBProviders.PostgreSQL;
            // The identifier column is hidden and has no type, description or size. It is the only
            // descriptor with IsIdentifier set and the only one without Allowable.
            var id = new ColdFieldVO { IsIdentifier = true, visible = false, databaseName = isPostgreSQL ? "id" : "ID" };
            var uf = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = "CUF", type = FieldType.STRING, description = "UF", size = 10 };
            var ano = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "year" : "YEAR", type = FieldType.INTEGER, description = "Ano", size = 10 };
            var cnpjEmitente = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = "CNPJ_STR", type = FieldType.STRING, description = "CNPJ do Emitente", size = 10 };
            var modelo = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "model" : "MODEL", type = FieldType.INTEGER, description = "Modelo", size = 10 };
            var serie = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "serie" : "SERIE", type = FieldType.INTEGER, description = "Série", size = 10 };
            var numInicial = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "nnfini" : "NNFINI", type = FieldType.INTEGER, description = "Número Inicial", size = 10 };
            var numFinal = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "nnffin" : "NNFFIN", type = FieldType.INTEGER, description = "Número Final", size = 10 };
            // The receipt date is the only DATETIME column and the only one with an InputFormat.
            // That format gives day, month and four-digit year separated by slashes.
            var dhRecebimento = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "dhreceive" : "DHRECEIVE", type = FieldType.DATETIME, description = "Data de Recebimento", InputFormat = "dd/MM/yyyy", size = 10 };
            var protocolo = new ColdFieldVO { Allowable = true, IsIdentifier = false, databaseName = isPostgreSQL ? "nprot" : "NPROT", type = FieldType.STRING, description = "Protocolo", size = 10 };
            return new List<ColdFieldVO>() { id, uf, ano, cnpjEmitente, modelo, serie, numInicial, numFinal, dhRecebimento, protocolo };
        }

        /// <summary>
        /// Thin wrapper over the ApplyCnpjMask extension. The mask rules and the result for null or
        /// short input are whatever that extension does.
        /// </summary>
        public static string FormatCNPJ(string cnpj)
        {
            return cnpj.ApplyCnpjMask();
        }

        /// <summary>
        /// Splits the text at every single whitespace character, drops each piece that contains a
        /// semicolon, and joins the rest with one space. For "a b;c d" the pieces are "a", "b;c"
        /// and "d", giving "a d". Tabs and line breaks come back as spaces. Runs of whitespace
        /// produce empty pieces that are kept, so "a  b" stays "a  b". A null argument makes
        /// Regex.Split throw.
        /// </summary>
        public static string RemoveInvalidCharacters(string xml)
        {
            var invalidCharacters = new char[] { ';' };
            string result = String.Empty;

            var regexName = new Regex(@"\s");
            var words = regexName.Split(xml);
            foreach (string name in words)
            {
                if (name.IndexOfAny(invalidCharacters) == -1)
                    result += name + " ";
            }

            // Each kept piece was followed by a space, so cutting at the last space removes only
            // the trailing one. An empty input splits into one empty piece, which leaves a single
            // space and is cut to an empty string. If every piece is dropped, the result is
            // already empty and is returned unchanged.
            return result.Length == 0 ? result : result.Substring(0, result.LastIndexOf(" "));
        }

        /// <summary>
        /// Decodes a fixed set of named entities by running one ordinal, case-sensitive Replace per
        /// entity over the whole string, in the order shown. Numeric references such as "&amp;#39;"
        /// are left as they are. The named entities after &amp;amp; are replaced later than it, so
        /// "&amp;amp;num;" becomes "&amp;num;" and then "#".
        /// </summary>
        public static string InsertHTMLCharacter(string xml)
        {
            xml = xml.Replace("&quot;", "\"");
            xml = xml.Replace("&apos;", "'");
            xml = xml.Replace("&lt;", "<");
            xml = xml.Replace("&gt;", ">");
            // &amp; is replaced after &lt;, &gt;, &quot; and &apos;, so an escaped "&amp;lt;" ends
            // as "&lt;" and not "<".
            xml = xml.Replace("&amp;", "&");
            xml = xml.Replace("&dollar;", "$");
            xml = xml.Replace("&num;", "#");
            xml = xml.Replace("&percnt;", "%");
            xml = xml.Replace("&lpar;", "(");
            xml = xml.Replace("&rpar;", ")");
            xml = xml.Replace("&commat;", "@");
            xml = xml.Replace("&quest;", "?");
            xml = xml.Replace("&colon;", ":");
            xml = xml.Replace("&period;", ".");
            xml = xml.Replace("&comma;", ",");
            xml = xml.Replace("&excl;", "!");
            xml = xml.Replace("&ccedil;", "ç");
            xml = xml.Replace("&Ccedil;", "Ç");
            xml = xml.Replace("&atilde;", "ã");
            xml = xml.Replace("&Atilde;", "Ã");
            return xml;
        }

        /// <summary>
        /// Maps a two-digit numeric UF code, compared as exact text, to its two-letter
        /// abbreviation. Any other input, including a null string, a code with spaces or a
        /// one-digit code, returns an empty string rather than throwing.
        /// </summary>
        public static string FormatUF(string uf)
        {
            switch (uf)
            {
                case "11":
                    return "RO";
                case "12":
                    return "AC";
                case "13":
                    return "AM";
                case "14":
                    return "RR";
                case "15":
                    return "PA";
                case "16":
                    return "AP";
                case "17":
                    return "TO";
                case "21":
                    return "MA";
                case "22":
                    return "PI";
                case "23":
                    return "CE";
                case "24":
                    return "RN";
                case "25":
                    return "PB";
                case "26":
                    return "PE";
                case "27":
                    return "AL";
                case "28":
                    return "SE";
                case "29":
                    return "BA";
                case "31":
                    return "MG";
                case "32":
                    return "ES";
                case "33":
                    return "RJ";
                case "35":
                    return "SP";
                case "41":
                    return "PR";
                case "42":
                    return "SC";
                case "43":
                    return "RS";
                case "50":
                    return "MS";
                case "51":
                    return "MT";
                case "52":
                    return "GO";
                case "53":
                    return "DF";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Rewrites selected columns of the table into display strings in place. A column is chosen
        /// when it is a DateTime column and changeDateMask is true, or when its upper-cased name is
        /// in the fixed list of code columns, so name matching ignores case. Names are collected
        /// first and the table is changed only in the second loop, because adding and removing
        /// columns while enumerating table.Columns would break that foreach.
        /// </summary>
        public static void ChangeColumnDataType(DataTable table, bool changeDateMask, ColdMetadataVO metadata, bool isCSV)
        {
            var columnHandled = new List<string>();

            foreach (DataColumn column in table.Columns)
            {
                if ((column.DataType == typeof(DateTime) & changeDateMask) || column.ColumnName.ToUpper().IsIn(new[] { "IDE_FINNFE", "STATUSNFE", "STATUS_CTE", "STATUS_MDFE", "IDE_TPEMIS", "MANIFESTACAO", "IDE_TPNF" }))
                    columnHandled.Add(column.ColumnName);
            }

            foreach (var coll in columnHandled)
            {
                var tbCol = table.Columns[coll];
                // Matches the metadata field by exact, case-sensitive database name. It is used
                // only by the date branch, where a missing field makes every row fail and leaves
                // its new cell empty.
                var field = metadata.fields.FirstOrDefault(x => x.databaseName == coll);

                try
                {
                    // The replacement is a string column added at the end of the table, so it can
                    // hold labels such as "100 - Autorizado" that a numeric or date column could
                    // not. If a column with this name already exists, Add throws and the outer
                    // catch skips this column, leaving it unchanged.
                    DataColumn col = new DataColumn("temperary", typeof(string));
                    table.Columns.Add(col);

                    foreach (DataRow row in table.Rows)
                    {
                        // A failure in one row is swallowed and the next row is processed. Causes
                        // include DBNull, a value Convert.ToInt32 cannot handle, or a missing
                        // metadata field. The failed row's new cell stays DBNull.
                        try
                        {
                            // The branches compare the upper-cased name, like the selection above.
                            // Each mapping turns a known code into "code - label" text. Any other
                            // value is copied as is into the string column, so IDE_TPNF 1 becomes
                            // "1 - Saída" while 3 becomes "3".
                            if (coll.ToUpper() == "IDE_FINNFE")
                            {
                                int value = Convert.ToInt32(row[coll]);
                                switch (value)
                                {
                                    case 1:
                                        row["temperary"] = "1 - NF-e normal";
                                        break;

                                    case 2:
                                        row["temperary"] = "2 - NF-e complementar";
                                        break;

                                    case 3:
                                        row["temperary"] = "3 - NF-e de ajuste";
                                        break;
                                    case 4:
                                        row["temperary"] = "4 - Devolução de Mercadoria";
                                        break;
                                    default:
                                        row["temperary"] = row[coll];
                                        break;
                                }
                            }
                            else if (coll.ToUpper() == "IDE_TPNF")
                            {
                                int value = Convert.ToInt32(row[coll]);
                                switch (value)
                                {
                                    case 0:
                                        row["temperary"] = "0 - Entrada";
                                        break;

                                    case 1:
                                        row["temperary"] = "1 - Saída";
                                        break;
                                    default:
                                        row["temperary"] = row[coll];
                                        break;
                                }
                            }
                            else if (coll.ToUpper() == "STATUSNFE")
                            {
                                int value = Convert.ToInt32(row[coll]);
                                switch (value)
                                {
                                    case 100:
                                        row["temperary"] = "100 - Autorizado";
                                        break;

                                    case 101:
                                        row["temperary"] = "101 - Cancelado";
                                        break;

                                    case 110:
                                        row["temperary"] = "110 - Denegado";
                                        break;
                                    default:
                                        row["temperary"] = row[coll];
                                        break;
                                }
                            }
                            else if (coll.ToUpper() == "STATUS_CTE")
                            {
                                int value = Convert.ToInt32(row[coll]);
                                switch (value)
                                {
                                    case 100:
                                        row["temperary"] = "100 - Autorizado";
                                        break;

                                    case 101:
                                        row["temperary"] = "101 - Cancelado";
                                        break;

                                    case 110:
                                        row["temperary"] = "110 - Denegado";
                                        break;

                                    case 128:
                                        row["temperary"] = "128 - Anulado";
                                        break;

                                    case 129:
                                        row["temperary"] = "129 - Substituído";
                                        break;
                                    default:
                                        row["temperary"] = row[coll];
                                        break;
                                }
                            }
                            else if (coll.ToUpper() == "STATUS_MDFE")
                            {
                                int value = Convert.ToInt32(row[coll]);
                                switch (value)
                                {
                                    case 100:
                                        row["temperary"] = "100 - Autorizado";
                                        break;

                                    case 101:
                                        row["temperary"] = "101 - Cancelado";
                                        break;

                                    case 132:
                                        row["temperary"] = "132 - Encerrado";
                                        break;
                                    default:
                                        row["temperary"] = row[coll];
                                        break;
                                }
                            }
                            else if (coll.ToUpper() == "IDE_TPEMIS")
                            {
                                int value = Convert.ToInt32(row[coll]);
                                switch (value)
                                {
                                    case 1:
                                        row["temperary"] = "1 - Normal";
                                        break;

                                    case 2:
                                        row["temperary"] = "2 - Contingência";
                                        break;

                                    case 3:
                                        row["temperary"] = "3 - Contingência SCAN";
                                        break;

                                    case 4:
                                        row["temperary"] = "4 - Contingência EPEC";
                                        break;

                                    case 5:
                                        row["temperary"] = "5 - Contingência FSDA";
                                        break;

                                    case 6:
                                        row["temperary"] = "6 - Contingência SVC-AN";
                                        break;

                                    case 7:
                                        row["temperary"] = "7 - Contingência SVC-RS";
                                        break;

                                    case 9:
                                        row["temperary"] = "9 - Contingência Offline";
                                        break;
                                    default:
                                        row["temperary"] = row[coll];
                                        break;
                                }
                            }
                            else if (coll.ToUpper() == "MANIFESTACAO")
                            {
                                // The stored integer is cast straight to EventEnum. CSV output
                                // then takes the event code from
                                // EventsHelper.GetEventCodeByEventType, and any other output takes
                                // the enum's GetDescription text.
                                var value = (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)Convert.ToInt32(row[coll]);
                                row["temperary"] = isCSV ? Services.Business.Events.EventsHelper.GetEventCodeByEventType(value) : value.GetDescription();
                            }
                            else
                            {
                                // Only DateTime columns reach this branch, since every listed name
                                // has its own branch above. The value is formatted through a
                                // composite format built from the field's InputFormat. With
                                // "dd/MM/yyyy", each "/" is the current culture's date separator.
                                row["temperary"] = string.Format("{0:" + field.InputFormat + "}", row[coll]);
                            }
                        }
                        catch
                        {

                        }
                    }

                    // The order matters. SetOrdinal places the new column at the old column's
                    // position, pushing the old one one place right. The old column is then
                    // removed by name, and only after that can the new column take the original
                    // name without a clash. The table keeps its column order and names while the
                    // column type becomes string.
                    col.SetOrdinal(tbCol.Ordinal);
                    table.Columns.Remove(coll);
                    col.ColumnName = coll;
                }
                catch
                {

                }
            }
        }

        // Remove some characters
        private static string SomeNumeric(string str)
        {
            // Deletes every character that \d does not match, so "12.345-6" becomes "123456". \d
            // also matches Unicode digits outside ASCII.
            Regex regex = new Regex("[^\\d]");
            return regex.Replace(str, "");
        }
    }
}

namespace JalvaTec.eForms.DataServices.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// Class of extension for service namespace.
    /// </summary>
    public static class DataServiceExtensions
    {
        /// <summary>
        /// Maps event codes to the text that ReplaceEventDescriptions writes into detail lines;
        /// RemoveSpecialCaracters also keeps these texts with their accents.
        /// </summary>
        private static readonly Dictionary<string, string> _eventDescriptions =
        new Dictionary<string, string>()
        {
            { "110751", "Cancelamento Conciliação Financeira" },
            { "112110", "Informação de efetivo pagamento integral para liberar crédito presumido do adquirente" },
            { "112120", "Importação em ALC/ZFM não convertida em isenção" },
            { "112130", "Perecimento, perda, roubo ou furto durante o transporte contratado pelo fornecedor" },
            { "112140", "Fornecimento não realizado com pagamento antecipado" },
            { "112150", "Atualização da Data de Previsão de Entrega" },
            { "211120", "Destinação de item para consumo pessoal" },
            { "212110", "Manifestação sobre Pedido de Transferência de Crédito de IBS em Operação de Sucessão" },
            { "212120", "Manifestação sobre Pedido de Transferência de Crédito de CBS em Operação de Sucessão" },
            { "211110", "Solicitação de Apropriação de crédito presumido" },
            { "211124", "Perecimento, perda, roubo ou furto durante o transporte contratado pelo adquirente" },
            { "211128", "Aceite de débito na apuração por emissão de nota de crédito" },
            { "211130", "Imobilização de Item" },
            { "211140", "Solicitação de Apropriação de Crédito de Combustível" },
            { "211150", "Solicitação de Apropriação de Crédito para bens e serviços que dependem de atividade do adquirente" }
        };

        /// <summary>
        /// Formata a mensagem da excessão da classe <see cref="Exception"/>.
        /// </summary>
        /// <param name="ex">A exceção.</param>
        /// <returns>A mensagem da exceção.</returns>
        public static string FormatExceptionMsg(this Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            return "MENSAGEM: " + ex.Message + " " + Environment.NewLine + " SOURCE: " + ex.Source + " " + Environment.NewLine + " STACKTRACE: " + ex.StackTrace;
        }

        /// <summary>
        /// Remove caracteres especiais sem alterar caracteres para entender a sugestão enviada
        /// foi aplicado o método SEPARATORS que faz a mesma troca mas troca por um caracter vazio reduzindo o caracter para uma letra de a-z.
        /// </summary>
        /// <param name="texto">A entrada da mensagem para substituir caracteres.</param>
        /// <returns>O valor da saída da mensagem sem caracter especial.</returns>
        public static string RemoveSpecialCaracters(this string texto)
        {
            Dictionary<string, string> eventDescriptions = GetEventDescriptions();

            int cont = 0;

            IList<string> tagsFix = new List<string>();
            Dictionary<string, string> cdataGuids = new Dictionary<string, string>();

            // Descriptions are swapped in before being masked, so the accented table text inserted
            // here survives the accent stripping below.
            texto = ReplaceEventDescriptions(texto, eventDescriptions);

            // Each description found is masked behind a TAG...END token of uppercase hex letters
            // and digits, which pass the filter unchanged, and is put back whole after stripping.
            foreach (var eventDescription in eventDescriptions.Values)
            {
                if (!string.IsNullOrEmpty(eventDescription) && texto.Contains(eventDescription))
                {
                    string guid = Guid.NewGuid().ToString("N").ToUpper();
                    string tag = "TAG" + guid + "END";
                    cdataGuids.Add(tag, eventDescription);
                    texto = texto.Replace(eventDescription, tag);
                }
            }

            // Each pass masks the first "<![CDATA[" and the first "]]>" from the start of the
            // text; if a "]]>" comes before the opener, the length is negative and Substring
            // throws.
            while (texto.IndexOf("<![CDATA[") > -1 && texto.IndexOf("]]>") > -1)
            {
                var posStart = texto.IndexOf("<![CDATA[");
                var lenght = (texto.IndexOf("]]>") + 3) - posStart;
                string splitXmlInfCpl = texto.Substring(posStart, lenght);

                // Replace masks every identical copy of the block at once, but only one entry is
                // stored per distinct block, and its index lines up with cont.
                texto = texto.Replace(splitXmlInfCpl, "CDATA_" + cont + "_FIELD");
                tagsFix.Add(splitXmlInfCpl);
                cont++;
            }

            var normalizedString = texto.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]);
                char c = normalizedString[i];

                // NFD splits accented letters into base letter plus NonSpacingMark, so dropping
                // the marks turns "ç" into "c" and "ã" into "a"; chars 186 and 170, '|', '<', '>',
                // quotes and 8364 are dropped outright.
                if (uc != UnicodeCategory.NonSpacingMark && c != 186 && c != 170 && c != '|' && c != '<' && c != '>' && c != '\'' && c != '"' && c != 8364)
                {
                    stringBuilder.Append(normalizedString[i]);
                }
            }

            var textoSemCaracteresEspeciais = stringBuilder.ToString();

            // Blocks are restored by index, in the order they were masked; their content was never
            // filtered.
            for (int i = 0; i < tagsFix.Count; i++)
            {
                textoSemCaracteresEspeciais = textoSemCaracteresEspeciais.Replace("CDATA_" + i + "_FIELD", tagsFix[i]);
            }

            // Descriptions are restored after CDATA blocks, so a description inside a CDATA block
            // is put back as well.
            foreach (var cdataGuid in cdataGuids)
            {
                textoSemCaracteresEspeciais = textoSemCaracteresEspeciais.Replace(cdataGuid.Key, cdataGuid.Value);
            }

            return textoSemCaracteresEspeciais;
        }

        private static Dictionary<string, string> GetEventDescriptions()
        {
            return _eventDescriptions;
        }

        private static string ReplaceEventDescriptions(string texto, Dictionary<string, string> eventDescriptions)
        {
            // Blank lines are dropped and every line is rejoined with AppendLine, so line endings
            // are normalized and a trailing newline is always added.
            string[] lines = texto.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder updatedText = new StringBuilder();

            string currentEventCode = null;

            foreach (string line in lines)
            {
                string[] fields = line.Split(';');
                // Split never returns an empty array, so this branch never runs.
                if (fields.Length == 0)
                {
                    updatedText.AppendLine(line);
                    continue;
                }

                string lineId = fields[0];

                // Header lines 1000, 2000 and 2100 set the event code from their eighth field, and
                // it stays in force for every later detail line until the next header.
                if (lineId == "1000" || lineId == "2000" || lineId == "2100")
                {
                    if (fields.Length > 7)
                    {
                        currentEventCode = fields[7];
                    }
                }

                // On a detail line the third field is replaced only when the current code is in
                // the table; the line is always rebuilt with ";" even when nothing changed.
                if (IsEventDetailLine(lineId) && fields.Length >= 3)
                {
                    if (!string.IsNullOrEmpty(currentEventCode) &&
                        eventDescriptions.ContainsKey(currentEventCode))
                    {
                        fields[2] = eventDescriptions[currentEventCode];
                    }

                    updatedText.AppendLine(string.Join(";", fields));
                }
                else
                {
                    updatedText.AppendLine(line);
                }
            }

            return updatedText.ToString();
        }

        private static bool IsEventDetailLine(string lineId)
        {
            // The set is rebuilt on every call.
            HashSet<string> eventDetails = new HashSet<string>
            {
                "4200", "4500", "4600", "4800", "4900", "5200", "5300", "5400", "5600", "6300", "6200", "6000", "6100", "5500"
            };

            return eventDetails.Contains(lineId);
        }

        /// <summary>
        /// Make remove the special character '-'.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns> Returns only numeric value</returns>
        public static string OnlyNumerics(this string source)
        {
            // verify if the source is null
            if (source == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // Keeps digit runs only, for example "01.234-567" gives "01234567"; a string with no
            // digits gives an empty string.
            foreach (Match match in Regex.Matches(source, @"\d+"))
            {
                sb.Append(match);
            }

            return sb.ToString();
        }

        /// <summary>
        /// The only with alphanumerics .
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string OnlyAlphanumerics(this string source)
        {
            // verify if the source is null
            if (source == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();

            // Matches uppercase ASCII letters and digits only, so lowercase letters are dropped as
            // well, for example "Ab-1" gives "A1".
            foreach (Match match in Regex.Matches(source, @"[A-Z0-9]+"))
            {
                sb.Append(match);
            }

            return sb.ToString();
        }

        /// <summary>
        /// The remove document key prefix.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string RemoveDocumentKeyPrefix(this string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                // Only the first prefix that matches, in this order and ignoring case, is removed,
                // so "IDNFe123" gives "NFe123".
                var possiblePrefixes = new[] { "ID", "NFe", "CTe", "MDFe" };
                foreach (string possiblePrefix in possiblePrefixes)
                {
                    if (key.StartsWith(possiblePrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return key.Substring(possiblePrefix.Length);
                    }
                }
            }

            return key;
        }

        /// <summary>
        /// The cep .
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string FormatCep(this string source)
        {
            if (source == null)
            {
                return string.Empty;
            }

            long cep = 0;
            // When parsing fails cep stays 0, so text that is not a number gives "00000-000"; for
            // example "1310100" gives "01310-100".
            long.TryParse(source, out cep);
            return cep.ToString(@"00000\-000");
        }

        /// <summary>
        /// The address number.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string FormatAddressNumber(this string source)
        {
            if (source == null)
            {
                return string.Empty;
            }

            // Only the exact text "0" becomes "S/N"; "00" or " 0" are returned unchanged.
            if (source == "0")
            {
                return "S/N";
            }

            return source;
        }

        /// <summary>
        /// The fone number.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string FormatFoneNumber(this string source)
        {
            if (source == null)
            {
                return string.Empty;
            }

            string returno = string.Empty;
            // The length picks the pattern; input is not checked to be digits first, so a length
            // that matches but holds other characters comes back unchanged because the regex finds
            // no match.
            switch (source.Length)
            {
                case 14:
                    // 14 digits are treated as a three-digit country code, a two-digit area code
                    // and a nine-digit number, for example "05511987654321" gives "+055 (11)
                    // 98765-4321".
                    returno = Regex.Replace(source, @"(\d{3})(\d{2})(\d{5})(\d{4})", @"+$1 ($2) $3-$4");
                    break;
                case 13:
                    returno = Regex.Replace(source, @"(\d{3})(\d{2})(\d{4})(\d{4})", @"+$1 ($2) $3-$4");
                    break;
                case 12:
                    returno = Regex.Replace(source, @"(\d{2})(\d{2})(\d{4})(\d{4})", @"$1 ($2) $3-$4");
                    break;
                case 11:
                    // An 11-digit "0800" number gets groups of 4, 3 and 4 with a leading "+";
                    // another leading 0 is read as a three-digit area code with an eight-digit
                    // number.
                    if (source.StartsWith(@"0800"))
                    {
                        returno = Regex.Replace(source, @"(\d{4})(\d{3})(\d{4})", @"+$1 $2 $3");
                    }
                    else if (source.StartsWith(@"0"))
                    {
                        returno = Regex.Replace(source, @"(\d{3})(\d{4})(\d{4})", @"($1) $2-$3");
                    }
                    else
                    {
                        returno = Regex.Replace(source, @"(\d{2})(\d{5})(\d{4})", @"($1) $2-$3");
                    }

                    break;
                case 10:
                    returno = Regex.Replace(source, @"(\d{2})(\d{4})(\d{4})", @"($1) $2-$3");
                    break;
                default:
                    // Any other length is returned as it is.
                    returno = source;
                    break;
            }

            return returno;
        }

        /// <summary>
        /// The replace values in cdata.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="oldValue">
        /// The old Value.
        /// </param>
        /// <param name="newValue">
        /// The new Value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string ReplaceValuesInCDATA(this string data, string oldValue, string newValue)
        {
            // The "." before "[CDATA[" matches any single character, not only "!"; ".*?" does not
            // cross line breaks, so a CDATA block spanning lines is not changed.
            return Regex.Replace(
                data,
                "<.\\[CDATA\\[.*?\\]\\]>",
                _match => _match.Value.Replace(oldValue, newValue));
        }
        public static bool IsEqualsAny<T>(this T element, params T[] values)
        {
            // Calls Equals on each value, so a null in values throws NullReferenceException.
            return values.Where(x => x.Equals(element)).Any();
        }

        /// <summary>
        /// Efetua a serialização de um objeto renderizando o XML final sem namespace
        /// </summary>
        /// <param name="objToSerial">Objeto a ser serializado</param>
        /// <returns>string serielizada</returns>
        public static string SerializeWithoutNamespace(this object objToSerial)
        {
            XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from writing
            // the xmlns:xsi and xmlns:xsd declarations on the root.
            xmlns.Add(string.Empty, string.Empty);

            /*
            remover o caracter inválido da serialização que estava aparecendo como '?' no início da string.
            como esse caracter '?' representa o caracter '\ufeff' precisamos removê-lo
            código hexadecimal do caracter '\ufeff' é o 65279
            */

            int codigoHexDec = 0xFEFF; // 65279
            XmlSerializer serializer = new XmlSerializer(objToSerial.GetType());
            // These settings are never passed to a writer, so output is neither indented nor
            // encoded by them.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            StringWriter writer = new StringWriter();
            // xsi:type attributes are dropped by the writer passed here, so derived types
            // serialize without their type marker.
            serializer.Serialize(new NoTypeAttributeXmlWriter(writer), objToSerial, xmlns);

            // removendo o caracter '\ufeff' indesejado no início da string criada
            return writer.ToString().Replace(Convert.ToChar(codigoHexDec).ToString(), string.Empty);
        }
        
        /// <summary>
        /// Desserializa um XML passado por uma string de acordo o tipo informado
        /// </summary>
        /// <param name="xml">XML em formato string que será desserializado</param>
        /// <param name="objType">Tipo para realizar a serialização</param>
        /// <returns>Retorna uma string representando o XML desserializado</returns>
        public static object Deserialize(this string xml, Type objType)
        {
            // Leading text before the first '<' is cut off; if there is no '<' at all, IndexOf
            // returns -1 and Remove throws.
            if (!xml.StartsWith("<"))
            {
                var ind = xml.IndexOf('<');
                xml = xml.Remove(0, ind);
            }

            XmlSerializer serializer = new XmlSerializer(objType);
            XmlReaderSettings settings = new XmlReaderSettings
            {
                ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes
            };

            using (XmlReader xreader = XmlReader.Create(new StringReader(xml), settings))
            {
                return serializer.Deserialize(xreader);
            }
        }

        public static object DeserializeXmlDataParameters(this string xml, Type objType)
        {
            // Type names with the VO suffix are renamed before parsing so xsi:type values match
            // the names the target type expects.
            xml = xml
                .Replace("type=\"BreakFieldVO\"", "type=\"BreakField\"")
                .Replace("type=\"DynamicFieldVO\"", "type=\"DynamicField\"")
                .Replace("type=\"ReplicateFieldVO\"", "type=\"ReplicateField\"");

            if (!xml.StartsWith("<"))
            {
                var ind = xml.IndexOf('<');
                xml = xml.Remove(0, ind);
            }

            XmlSerializer serializer = new XmlSerializer(objType);
            XmlReaderSettings settings = new XmlReaderSettings
            {
                ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes
            };

            using (XmlReader xreader = XmlReader.Create(new StringReader(xml), settings))
            {
                return serializer.Deserialize(xreader);
            }
        }

        /// <summary>
        /// The for each.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="action">
        /// The action.
        /// </param>
        /// <typeparam name="T">
        /// type
        /// </typeparam>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
            where T : class
        {
            foreach (var element in source)
            {
                action(element);
            }
        }

        /// <summary>
        /// The is in.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <typeparam name="T">
        /// tipo
        /// </typeparam>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsIn<T>(this T source, params T[] list)
        {
            return list.Contains(source);
        }

        /// <summary>
        /// Checks, whether an element exists or not.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool ElementExists(this XDocument document, string elementName)
        {
            bool retVal = document.FindElement(elementName) != null;
            return retVal;
        }

        public static bool IsAnyOfType(this object source, params Type[] list)
        {
            return list.Any(t => source.GetType() == t);
        }

        /// <summary>
        /// Substitui caracteres no xml &amp;, &gt; ou &lt;
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Retornar a XML formatada.</returns>
        public static string ReplaceCharactersInXML(this string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }

            try
            {
                var pos = xml.IndexOf("&");
                while (pos > -1)
                {
                    // Substring(pos, 5) throws when fewer than five characters follow an '&'; the
                    // empty catch then returns the text with only the earlier fixes.
                    string subStrTest = xml.Substring(pos, 5);
                    if (subStrTest != @"&amp;" && !subStrTest.Contains(@"&gt;") && !subStrTest.Contains(@"&lt;") && !subStrTest.Contains(@"&apos") && !subStrTest.Contains(@"&quot"))
                    {
                        // "amp;" is inserted right after the '&', so a bare "&" becomes "&amp;";
                        // the next search starts after the '&', so the inserted text is skipped.
                        xml = xml.Insert(pos + 1, @"amp;");
                    }

                    pos = xml.IndexOf("&", pos + 1);
                    // IndexOf from pos + 1 can never return 0, so this check never fires.
                    if (pos == 0)
                    {
                        pos = -1;
                    }
                }
            }
            catch
            {
            }

            return xml;
        }

        /// <summary>
        /// Retorna a XML removendo os Namespace do XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Retorna a TAG xml do arquivo.</returns>
        public static string RemoveNamespaceFromXml(this string xml)
        {
            // Drops xmlns and xsi: attributes with either quote style, and the "ns2:", ":ns2" and
            // ":Signature" text wherever it appears.
            string regexPattern = @"(\s(xmlns|xsi:)(([^\""]+\""[^\""]+\"")|([^']+'[^']+')))|(ns2:|:ns2|:Signature)";
            return Regex.Replace(xml, regexPattern, string.Empty);
        }

        /// <summary>
        /// Replaces the html caracters.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Retorna a XML</returns>
        public static string ReplaceHtmlCharacters(this string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }

            // '&' must be escaped first, or the '&' in the new "&lt;" and "&gt;" would be escaped
            // again.
            return xml
                .Replace(@"&", @"&amp;")
                .Replace(@"<", @"&lt;")
                .Replace(@">", @"&gt;");
        }

        /// <summary>
        /// Remove a tag envCTe do arquivo xml.
        /// </summary>
        /// <param name="xml">O arquivo XML.</param>
        /// <returns>Retorna a XML.</returns>
        public static string RemoveEnviCTe400FromXml(this string xml)
        {
            var xmlElement = XDocument.Parse(xml);

            // Throws NullReferenceException when no CTe element in the root namespace exists.
            return xmlElement.FindElement("CTe").ToString();
        }

        /// <summary>
        /// Remove a tag que tem DS dentro do XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Returna a XML</returns>
        public static string RemoveTagPrefixWithDS(this string xml)
        {
            // Only lowercase letters and digits are matched in the prefix, so a prefix with an
            // uppercase letter is left in place.
            const string Pattern = @"(<\/?)[a-z0-9]+:";
            const string Replacement = @"$1";
            var rgx = new Regex(Pattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Singleline);

            return rgx.Replace(xml, Replacement);
        }

        /// <summary>
        /// Converte as quebra de linha para XML
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="breakerCharacters">The breaker characters.</param>
        /// <returns>Retorna a XML</returns>
        public static string AddLineBreakerForInfCpl(this string xml, string breakerCharacters)
        {
            var xmlElement = XDocument.Parse(xml);

            // FindChild returns the element itself when it is already infCpl, and passes a null
            // infAdic through, so both cases reach the null check.
            var infAdic = xmlElement.FindElement("infAdic").FindChild("infCpl");
            if (infAdic == null)
            {
                return xml;
            }

            // Breaker characters are replaced by a fixed marker; the document is re-rendered with
            // XDocument.ToString, so the XML declaration is dropped.
            infAdic.SetValue(infAdic.ValueOrDefault().Replace(breakerCharacters, "TORRELIOBreakLineHere"));
            return xmlElement.ToString();
        }

        /// <summary>
        /// Converte as quebra de linha para XML
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="breakerCharacters">The breaker characters.</param>
        /// <returns>Retorna a XML</returns>
        public static string AddLineBreakerForInfCteComplxObs(this string xml, string breakerCharacters)
        {
            var xmlElement = XDocument.Parse(xml);

            var infAdic = xmlElement.FindElement("compl").FindChild("xObs");
            if (infAdic == null)
            {
                return xml;
            }

            infAdic.SetValue(infAdic.ValueOrDefault().Replace(breakerCharacters, "TORRELIOBreakLineHere"));
            return xmlElement.ToString();
        }

        /// <summary>
        /// Verifica se uma tag é válida.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="tag">The tag.</param>
        /// <returns>Retornar um valor true ou false.</returns>
        public static bool TagIsValid(this string xml, string tag)
        {
            string openTag;
            // For these tags the open tag is matched without '>', since they may carry attributes;
            // the content offset below still assumes "<tag>" length.
            if (tag.ToLower() == "obscont" || tag.ToLower() == "obsfisco" || tag == "forDia" || tag == "infModal")
            {
                openTag = @"<" + tag;
            }
            else
            {
                openTag = @"<" + tag + @">";
            }

            string closeTag = @"</" + tag + @">";
            var emptyTag = @"<" + tag + @"/>";

            if (xml.IndexOf(openTag) == -1)
            {
                return false;
            }

            if (xml.IndexOf(emptyTag) != -1)
            {
                return false;
            }

            int startTag = xml.IndexOf(openTag);
            int closeTagIndex = xml.IndexOf(closeTag);

            // Throws when the close tag is missing or comes before the open tag, because the
            // length becomes negative.
            string content = xml.Substring(startTag + tag.Length + 2, closeTagIndex - (startTag + tag.Length + 2)).Trim();

            return content != string.Empty;
        }

        /// <summary>
        /// Remove caracteres especiais da CData
        /// </summary>
        /// <param name="xml">Xml que contenha tags de CData</param>
        /// <returns>Retorna xml sem caracteres que não devem estar presentes no CData</returns>
        public static string RemoveSpecialCaractersCDATA(this string xml)
        {
            int cont = 0;

            IList<string> tagsFix = new List<string>();

            // Only the CDATA blocks are filtered; each is masked, cleaned, and put back with its
            // CDATA markers stripped and '&' escaped, so the result is escaped text, not CDATA.
            while (xml.IndexOf("<![CDATA[") > -1 && xml.IndexOf("]]>") > -1)
            {
                StringBuilder sb = new StringBuilder();
                var posStart = xml.IndexOf("<![CDATA[");
                var lenght = (xml.IndexOf("]]>") + 3) - posStart;
                string splitXmlInfCpl = xml.Substring(posStart, lenght);
                string infCpl = string.Empty;

                xml = xml.Replace(splitXmlInfCpl, "CDATA_" + cont + "_FIELD");

                var normalizedString = splitXmlInfCpl.Normalize(NormalizationForm.FormD);

                for (int i = 0; i < normalizedString.Length; i++)
                {
                    UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]);
                    char c = normalizedString[i];

                    // Verificar se o tipo do Conteudo do caracter não é MarkNoSpacing
                    // Verificar se o caracter existe no dicionario de caracteres bloqueados
                    if (uc != UnicodeCategory.NonSpacingMark && c != 186 && c != 170 && c != '|' && c != '<' && c != '>' && c != '\'' && c != '"' && c != 8364)
                    {
                        sb.Append(normalizedString[i]);
                    }
                }
                // The '<' and '>' of the markers were already dropped by the filter, so only
                // "![CDATA[" and "]]" remain to remove.
                infCpl = sb.ToString().Replace("![CDATA[", "").Replace("]]", "").Replace('–', '-').Replace("&", "&amp;");

                tagsFix.Add(infCpl);
                cont++;
            }

            var result = xml;

            for (int i = 0; i < tagsFix.Count; i++)
            {
                result = result.Replace("CDATA_" + i + "_FIELD", tagsFix[i]);
            }

            return result;
        }

        /// <summary>
        /// Finds the element.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <returns>
        /// The element found. <see cref="XElement" />.
        /// </returns>
        public static XElement FindElement(this XDocument document, string elementName)
        {
            // Matches only in the root element's namespace and throws when the document has no
            // root.
            return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        /// <summary>
        /// Finds the element.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="ignoreNamespace">
        /// The ignore namespace.
        /// </param>
        /// <returns>
        /// The element found. <see cref="XElement"/>.
        /// </returns>
        public static XElement FindElement(this XDocument document, string elementName, bool ignoreNamespace)
        {
            if (ignoreNamespace)
            {
                return document.Descendants().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
            }

            return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
        }

        /// <summary>
        /// Finds the elements.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <returns>
        /// The elements found. <see cref="IEnumerable{XElement}"/>.
        /// </returns>
        public static IEnumerable<XElement> FindElements(this XDocument document, string elementName)
        {
            return document.Descendants(document.Root.Name.Namespace + elementName);
        }

        /// <summary>
        /// The find children.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable{XElement}"/>.
        /// </returns>
        public static IEnumerable<XElement> FindChildren(this XElement element, string elementName)
        {
            // A detached element searches the empty namespace.
            XNamespace ns = string.Empty;

            if (element.Document != null)
            {
                ns = element.Document.Root.Name.Namespace;
            }

            return element.Descendants(ns + elementName);
        }

        /// <summary>
        /// Find element inside an element.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <returns>
        /// The element found. <see cref="XElement"/>.
        /// </returns>
        public static XElement FindChild(this XElement element, string elementName)
        {
            if (element == null)
            {
                return null;
            }

            // Matching on the element itself ignores the namespace, unlike the descendant search
            // below.
            if (element.Name.LocalName == elementName)
            {
                return element;
            }

            XNamespace ns = string.Empty;

            if (element.Document != null)
            {
                ns = element.Document.Root.Name.Namespace;
            }

            return element.Descendants(ns + elementName).FirstOrDefault();
        }

        /// <summary>
        /// Find an attribute inside an element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns>The attribute found. <see cref="XElement"/>.</returns>
        public static XAttribute FindAttribute(this XElement element, string attributeName)
        {
            XAttribute attribute = null;
            try
            {
                // Throws when the element has no Document; the catch lets it fall back to an
                // attribute with no namespace.
                attribute = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
            }
            catch (Exception)
            {
            }

            if (attribute == null)
            {
                attribute = element.Attribute(attributeName);
            }

            return attribute;
        }

        /// <summary>
        /// Find element inside an element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="elementName">The element name.</param>
        /// <param name="ignoreNamespace">The ignore namespace.</param>
        /// <returns>The element found <see cref="XElement" />.</returns>
        public static XElement FindChild(this XElement element, string elementName, bool ignoreNamespace)
        {
            if (element == null)
            {
                return null;
            }

            if (ignoreNamespace)
            {
                return element.Descendants().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
            }

            XNamespace ns = string.Empty;

            if (element.Document != null)
            {
                ns = element.Document.Root.Name.Namespace;
            }

            return element.Descendants(ns + elementName).FirstOrDefault();
        }

        /// <summary>
        /// Finds the attribute.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="group">The group.</param>
        /// <returns>
        /// The attribute found. <see cref="XAttribute" />.
        /// </returns>
        public static XAttribute FindAttribute(this XElement document, string attributeName, string group)
        {
            XAttribute attribute = null;
            var element = document;
            // The local name is compared, so a namespaced element whose name equals group is used
            // itself.
            if (document.Name.LocalName != group)
            {
                element = document.FindChild(group, true);
            }

            if (element != null)
            {
                try
                {
                    attribute = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
                }
                catch (Exception)
                {
                }

                if (attribute == null)
                {
                    attribute = element.Attribute(attributeName);
                }
            }

            return attribute;
        }

        /// <summary>
        /// Obtains the element's value. Never returns null. Returns an empty string instead.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string ValueOrDefault(this XElement element)
        {
            if (element == null || element.Value == null)
            {
                return string.Empty;
            }

            return element.Value;
        }

        /// <summary>
        /// Obtains the element's value with a HTML representation iof the characters for CData XML compatibility usage. Never returns null. Returns an empty string instead.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string ValueOrDefaultWithHtmlRepresentation(this XElement element)
        {
            if (element == null || element.Value == null)
            {
                return string.Empty;
            }

            // Checks the serialized element, where any '&', '<' in text shows as an entity, and
            // only then escapes the decoded value back.
            if (element.ToString().IndexOf(@"&") > -1)
            {
                return element.Value.Replace("&", @"&amp;").Replace(@"<", @"&lt;").Replace(@">", @"&gt;");
            }

            return element.Value;
        }

        /// <summary>
        /// Obtains the attribute's value. Never returns null. Returns an empty string instead.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        /// <returns>
        /// The <see cref="string" /> value of the attribute.
        /// </returns>
        public static string ValueOrDefault(this XAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
            {
                return string.Empty;
            }

            return attribute.Value;
        }

        /// <summary>
        /// XmlWriter that drops every xsi:type attribute, name and value, while writing all other
        /// attributes.
        /// </summary>
        public class NoTypeAttributeXmlWriter : XmlTextWriter
        {
            private bool skip;

            public NoTypeAttributeXmlWriter(TextWriter w)
                : base(w)
            {
            }

            public NoTypeAttributeXmlWriter(Stream w, Encoding encoding)
                : base(w, encoding)
            {
            }

            public NoTypeAttributeXmlWriter(string filename, Encoding encoding)
                : base(filename, encoding)
            {
            }

            public override void WriteStartAttribute(string prefix, string localName, string ns)
            {
                if (ns == "http://www.w3.org/2001/XMLSchema-instance" && localName == "type")
                {
                    // The flag stays set until WriteEndAttribute, so the value text and the end of
                    // the skipped attribute are not written.
                    this.skip = true;
                }
                else
                {
                    base.WriteStartAttribute(prefix, localName, ns);
                }
            }

            public override void WriteString(string text)
            {
                if (!this.skip)
                {
                    base.WriteString(text);
                }
            }

            public override void WriteEndAttribute()
            {
                if (!this.skip)
                {
                    base.WriteEndAttribute();
                }

                this.skip = false;
            }
        }
    }
}

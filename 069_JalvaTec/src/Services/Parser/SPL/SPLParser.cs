/*
 * Converts a plain-text SPL report into e-forms XML and appends each finished XML document to
 * xmlData, where the caller reads it after Parser returns. Parser first picks an optional printer
 * from a [%PrinterKey=...%] marker. It then takes one of two routes. Without any "DBOX=" text, it
 * cuts the report into tagged blocks, maps each block's fixed line and column positions to fields
 * through ConvertXml, and groups the resulting formulary fragments with CloseGroup. With "DBOX=",
 * it hands off to ParserDbox, which builds one complete document per block. Both routes fill a
 * four-column register DataTable, let ProcessAutomaticFields supply job-level values, and write an
 * XMLHead of Form entries through CreateFormularyEntry; TorrelioJob must be set before Parser
 * runs.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using Oblato.Parser;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using log4net;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Parser.SPL
{
    /// <summary>
    /// State lives in instance fields. Parser only appends to xmlData and TagsWithoutForm, so
    /// repeated calls on the same instance keep adding to the same lists.
    /// </summary>
    public class SPLParser : IParser
    {
        #region Properties
        /// <summary>
        /// Working copy of Document that Parser rewrites (special characters removed) and then
        /// scans; the Document property keeps the text as it was given.
        /// </summary>
        private string _TextDocument = string.Empty;
        /// <summary>
        /// Each entry is one complete XMLDataFile document string. The tag route adds entries
        /// through CloseGroup and the DBOX route adds them in ParserDboxProcess.
        /// </summary>
        private List<string> _xmlData = new List<string>();
        private string _Document;
        private string _DocumentUser;
        private string _DocumentPath;
        private string _DocumentData;
        /// <summary>
        /// Opening tags for which no formulary InitialTag matched; the blocks carrying these tags
        /// are skipped, not converted.
        /// </summary>
        private List<string> _tagsWithoutForm = new List<string>();
        private ProcessorEnum _ProcessorType;

        /// <summary>
        /// Nova lista com TAGs que não encontraram ZootTag correspondente.
        /// </summary>
        public List<string> TagsWithoutForm => _tagsWithoutForm;
        /// <summary>
        /// Informa o conteúdo do relatório a ser convertido.
        /// </summary>
        public string Document
        {
            set { _Document = value; }
            get { return _Document; }
        }

        public string DocumentUser
        {
            // When the job's input connection is a DataBaseInputConnectionVO, this value is used
            // as both the document user and the document title.
            set { _DocumentUser = value; }
            get { return _DocumentUser; }
        }

        public TorrelioJobVO TorrelioJob
        {
            // Job settings read throughout the conversion: formularies, input connection,
            // automatic fields and PJL header and footer data.
            set { _TorrelioJob = value; }
            get { return _TorrelioJob; }
        }

        /// <summary>
        /// Informa o caminho do que será convertido, caso DataBaseInputConnectionVO, informa o sql
        /// </summary>
        public string DocumentPath
        {
            // Only the file-name part is used; HelperXml derives the document user and title from
            // it when the input is not a database connection.
            set { _DocumentPath = value; }
            get { return _DocumentPath; }
        }

        /// <summary>
        /// Informa a Data de Inicio da Impressão.
        /// </summary>
        public string DocumentData
        {
            set { _DocumentData = value; }
            get { return _DocumentData; }
        }

        /// <summary>
        /// Permite o acesso a lista de XML
        /// </summary>
        public List<string> xmlData
        {
            get { return _xmlData; }
            set { _xmlData = value; }
        }

        public ProcessorEnum ProcessorType
        {
            set { _ProcessorType = value; }
            get { return _ProcessorType; }
        }

        private TorrelioJobVO _TorrelioJob;
        /// <summary>
        /// Assigned only when the document carries a printer key; when set, CreateFormularyEntry
        /// uses its name instead of each formulary's own printer.
        /// </summary>
        private PrinterVO _printer;
        #endregion

        #region Methods

        /// <summary>
        /// Metodo responsável por converter conteúdo PlainText em e-forms
        /// </summary>
        public void Parser()
        {
            ILog _logger = LogFactory.Instance.GetLogger(LogFactory.ParserLog);
            List<string> XmlList = new List<string>();
            // Identifier register of the most recently converted block; it starts null, so the
            // first ConvertXml call receives null.
            Register _Ident = null;
            Register _OldIdent = null;

            String xmlFormulary;

            #region Cria Cabeçalho do XML

            _TextDocument = _Document;

            // Special characters are stripped when either the global conversion setting or the job
            // flag asks for it; any failure is rethrown as BusinessException with the original
            // exception kept as inner.
            if (GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialCharEnabled || TorrelioJob.RemoveSpecialAndAccentedCharacters)
            {
                try
                {
                    _TextDocument = HelperXml.RemoveSpecialCaracters(_TextDocument);
                }
                catch (Exception e)
                {
                    throw new BusinessException("Não foi possível remover os caracteres de acentuação e pontuação do arquivo SPL", e);
                }
            }

            #endregion

            #region Define a impressora a qual será direcionado o arquivo, de acordo com o Document

            // Both indexes are first occurrences in the whole text, and a key is taken only when
            // the opening marker precedes the closing one. The 13 skipped characters are the
            // length of "[%PrinterKey=". For "[%PrinterKey=P1%]" at index 0, the key starts at 13
            // and has length 15 - 13 = 2, giving "P1".
            int initKeyIndex = _TextDocument.IndexOf("[%PrinterKey=");
            int endKeyIndex = _TextDocument.IndexOf("%]");
            if (initKeyIndex != -1 && endKeyIndex != -1 && initKeyIndex < endKeyIndex)
            {
                string printerKey = _TextDocument.Substring(initKeyIndex + 13, endKeyIndex - (initKeyIndex + 13));
                _printer = PrinterCacheManager.Instance.GetPrinter(printerKey);
            }

            #endregion

            #region Area para tratamento de dbox

            // Route choice is a case-sensitive search for "DBOX=" anywhere in the text; one
            // occurrence sends the whole document through ParserDbox instead of the tagged-block
            // path.
            if (_TextDocument.IndexOf("DBOX=") == -1)
            {
                //pesquisa todos os IIT pra poder processar os zootTags
                string pattern = @"(?<TagInicial>\[@.*?@])(?<Texto>.*?)(?<TagFinal>\[@.*?@])";
                // Lazy groups with Singleline let a block span lines and stop at the nearest next
                // tag. Each match consumes its closing tag, so "[@A@]x[@B@]y[@C@]z[@D@]" yields
                // A..B with text "x" and C..D with text "z", while "y" belongs to no block.
                Regex rx = new Regex(pattern, RegexOptions.Multiline | RegexOptions.Singleline);
                MatchCollection matchs = rx.Matches(_TextDocument);
                // The search starts from the first formulary, so the job needs at least one
                // formulary here.
                FormularyVO formulary = TorrelioJob.Formulary[0];
                int formIndex = 0;
                // The opening tag of the first block marks where a new group may start. tagValue
                // holds the identifier value of the group being built and starts empty.
                bool isFirstTag = true;
                string firstInitialTag = String.Empty;
                string tagValue = String.Empty;

                foreach (Match match in matchs)
                {
                    if (isFirstTag)
                    {
                        firstInitialTag = match.Groups["TagInicial"].Value;
                        isFirstTag = false;
                    }

                    // The current formulary is kept while blocks repeat its InitialTag; any other
                    // tag triggers a search through the job's formularies.
                    if (formulary == null || match.Groups["TagInicial"].Value != formulary.InitialTag)
                    {
                        // Circular search that starts after the current index and wraps to 0. With
                        // 3 formularies and formIndex 1, it tries 2, 0, 1 and then 2 again; count
                        // passes 3 after that fourth try, so every formulary is checked before
                        // giving up. An unmatched tag is logged, recorded in _tagsWithoutForm and
                        // its block skipped with formulary set to null.
                        int count = 0;
                        while (true)
                        {
                            formIndex++;
                            count++;
                            if (formIndex == TorrelioJob.Formulary.Count)
                                formIndex = 0;

                            if (match.Groups["TagInicial"].Value == TorrelioJob.Formulary[formIndex].InitialTag)
                            {
                                formulary = TorrelioJob.Formulary[formIndex];
                                break;
                            }

                            if (count > TorrelioJob.Formulary.Count)
                            {
                                uUtil.WriteLogOnEventViewer("Formulário não encontrado para TAG: " + match.Groups["TagInicial"], "Connector Service");
                                _logger.DebugFormat("Formulário não encontrado para TAG: " + match.Groups["TagInicial"]);
                                _tagsWithoutForm.Add(match.Groups["TagInicial"].Value);
                                formulary = null;
                                break;
                            }
                        }
                    }

                    if (formulary != null)
                    {
                        string textToParse = match.Groups["Texto"].Value;
                        // ConvertXml yields one <Formulary> fragment; the identifier register is
                        // then read back out of that fragment and tied to the formulary that
                        // produced it.
                        xmlFormulary = ConvertXml(formulary, textToParse, _Ident);
                        _Ident = HelperXml.GetIdentifyRegister(xmlFormulary, TorrelioJobType.Forms);
                        _Ident.formulary = formulary;

                        // A new group starts when a block with the first opening tag carries an
                        // identifier value different from the current group's. Blocks A(id 1), B,
                        // A(id 1), A(id 2) give the groups [A,B,A] and [A]; a repeated id keeps
                        // extending the open group. The very first such block only opens a group,
                        // because nothing is pending to close.
                        if (firstInitialTag == match.Groups["TagInicial"].Value && tagValue != _Ident.Value)
                        {
                            if (XmlList.Count > 0)
                            {
                                // The finished group is flushed as its own XMLDataFile, and the
                                // next group starts with the current fragment.
                                _xmlData.Add(CloseGroup(XmlList));
                                XmlList.Clear();
                                tagValue = _Ident.Value;
                                XmlList.Add(xmlFormulary);
                            }
                            else
                            {
                                tagValue = _Ident.Value;
                                _OldIdent = _Ident.Copy();
                                XmlList.Add(xmlFormulary);
                            }
                        }
                        else
                        {
                            _OldIdent = _Ident.Copy();
                            XmlList.Add(xmlFormulary);
                        }
                    }
                }

                // Whatever is still open after the last block is flushed as the final group.
                if (XmlList.Count > 0)
                {
                    _xmlData.Add(CloseGroup(XmlList));
                }
                else //Caso não possua TAG utiliza quantidade de linhas configurada no Serviço de Conexão para agrupar o documento.
                {
                    // Reached when no block was converted, including text without any tags. With
                    // numberOfLines set, the text is cut into chunks and each chunk becomes its
                    // own XMLDataFile. formulary here is the last one chosen, or Formulary[0] if
                    // no tag appeared at all; a null formulary stops both branches.
                    if (TorrelioJob.InputConnection.numberOfLines > 0 && formulary != null)
                    {
                        List<string> lstDocument = new List<string>();
                        lstDocument = documentSeparator(_TextDocument, TorrelioJob.InputConnection.numberOfLines);

                        foreach (string document in lstDocument)
                        {
                            xmlFormulary = ConvertXml(formulary, document, _Ident);
                            XmlList.Add(xmlFormulary);
                            _xmlData.Add(CloseGroup(XmlList));
                            XmlList.Clear();
                        }
                    }
                    else 
                    {
                        if (formulary != null)
                        {
                            // Without a line count, the whole text becomes a single formulary in a
                            // single group.
                            xmlFormulary = ConvertXml(formulary, _TextDocument, _Ident);
                            XmlList.Add(xmlFormulary);
                            _xmlData.Add(CloseGroup(XmlList));
                            XmlList.Clear();
                        }
                    }
                }

            }
            else
            {
                // The DBOX route writes its own finished documents into _xmlData.
                ParserDbox(_TextDocument, _DocumentPath);
            }
            #endregion
        }

        private void ParserDbox(string textDocument, string documentPath)
        {
            // Uses the same regex and circular formulary search as Parser, but converts each block
            // separately with no grouping, so every converted block becomes its own XMLDataFile.
            string pattern = @"(?<TagInicial>\[@.*?@])(?<Texto>.*?)(?<TagFinal>\[@.*?@])";
            Regex rx = new Regex(pattern, RegexOptions.Multiline | RegexOptions.Singleline);
            MatchCollection matchs = rx.Matches(textDocument);

            FormularyVO formulary = TorrelioJob.Formulary[0];
            int formIndex = 0;

            bool isFirstTag = true;
            string firstInitialTag = String.Empty;

            if (matchs.Count > 0)
            {
                foreach (Match match in matchs)
                {
                    if (isFirstTag)
                    {
                        firstInitialTag = match.Groups["TagInicial"].Value;
                        isFirstTag = false;
                    }

                    if (formulary == null || match.Groups["TagInicial"].Value != formulary.InitialTag)
                    {
                        int count = 0;
                        while (true)
                        {
                            formIndex++;
                            count++;
                            if (formIndex == TorrelioJob.Formulary.Count)
                                formIndex = 0;

                            if (match.Groups["TagInicial"].Value == TorrelioJob.Formulary[formIndex].InitialTag)
                            {
                                formulary = TorrelioJob.Formulary[formIndex];
                                break;
                            }

                            if (count > TorrelioJob.Formulary.Count)
                            {
                                uUtil.WriteLogOnEventViewer("Formulário não encontrado para TAG: " + match.Groups["TagInicial"], "Connector Service");
                                _tagsWithoutForm.Add(match.Groups["TagInicial"].Value);
                                formulary = null;
                                break;
                            }
                        }
                    }

                    // The full match, tags included, is passed on, so the opening and closing tags
                    // are part of the text scanned for DBOX markers.
                    if (formulary != null)
                        ParserDboxProcess(match.Value, formulary);
                }
            }
            else
            {
                // With no tagged blocks, the whole text is converted with the first formulary.
                ParserDboxProcess(textDocument, formulary);
            }
        }

        private void ParserDboxProcess(string textDocument, FormularyVO formulary)
        {
            // Builds one XMLDataFile from a DBOX block. Table sections described by the mapper are
            // cut by character coordinates into numbered rows first, then single-value
            // "{DBOX=name}value" lines are added. The block is rejected unless it supplies the
            // identifier field.
            DataTable dtEntries = CreateRegisterDataTable();
            DataRow drEntry;

            DataSet dsFormulario = new DataSet("XMLForm");
            // Form definition XML; its second table (Tables[1]) is used below to look up each
            // attribute's datatype.
            dsFormulario.ReadXml(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(formulary.Mapper.form.FormData)));

            // The identifier attribute comes from the form definition's register marked
            // clientfield, and its value must be found among the DBOX lines.
            Register _Ident = getIdentify(formulary.Mapper.form.FormData);

            string _IdentAttribute = _Ident.Attribute;
            string _IdentValue = string.Empty;
            bool isIdent = false;

            DataSet dsMapper = new DataSet("XMLCoord");
            // Mapper XML: each DataTable is one table section named after its DBOX tag, and its
            // rows give attribute, CoordInit and CoordEnd.
            dsMapper.ReadXml(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(formulary.Mapper.mapperData)));

            //tratamento pra quando tem o dbox aninhado
            //percorre da tabela coord por tabela, se achar uma tabela no texto faz o parser no tabela específica
            foreach (DataTable table in dsMapper.Tables)
            {
                string tableName = table.TableName.ToString();
                try
                {
                    // Normalization runs before every search: '^' becomes a line break, double
                    // breaks are collapsed once, "dbox" is uppercased, form feeds (char 12) become
                    // spaces, and the result is trimmed. All indexes below are positions in this
                    // normalized text, so every expression repeats the same chain.
                    if (textDocument.Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim().IndexOf(tableName) > -1)
                    {

                        // Section text starts 3 characters past the end of the table name, so a
                        // 5-character name found at index 10 starts at 18. It runs to the next
                        // "{DBOX=" or to the end; finalTableIndex is relative to subText, which is
                        // why it serves as a length.
                        int initTableIndex = textDocument.Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim().IndexOf(tableName) + tableName.Length + 3;
                        string subText = textDocument.Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim().Substring(initTableIndex);
                        int finalTableIndex = subText.IndexOf("{DBOX=");
                        string tableText = "";
                        if (finalTableIndex > -1)
                        {
                            tableText = textDocument.Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim().Substring(initTableIndex, finalTableIndex);
                        }
                        else
                        {
                            tableText = textDocument.Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim().Substring(initTableIndex);
                        }

                        // Each non-empty line is one table row. idLineTable numbers only these
                        // lines, so empty lines leave no gaps in the numbering.
                        string[] str = tableText.Split('\n');
                        int idLineTable = 0;

                        foreach (string s in str)
                        {
                            if (s.Length > 0)
                            {
                                foreach (DataRow r in dsMapper.Tables[tableName].Rows)
                                {
                                    string valueXml;
                                    // Column cut per mapper row, with CoordInit 5 and CoordEnd 12:
                                    // a 20-character line gives characters 5 to 11, a 9-character
                                    // line gives characters 5 to 8, and a 4-character line gives
                                    // an empty value.
                                    if (s.Length < Convert.ToInt32(r["CoordInit"]))
                                    {
                                        valueXml = "";
                                    }
                                    else if (s.Length < Convert.ToInt32(r["CoordEnd"]))
                                    {
                                        valueXml = s.Substring(Convert.ToInt32(r["CoordInit"]));
                                    }
                                    else
                                    {
                                        valueXml = s.Substring(Convert.ToInt32(r["CoordInit"]), Convert.ToInt32(r["CoordEnd"]) - Convert.ToInt32(r["CoordInit"]));
                                    }

                                    drEntry = dtEntries.NewRow();
                                    // The row-number suffix makes each cell unique, so attribute
                                    // ITEM on the third row becomes "ITEM.2". The datatype is
                                    // looked up under this suffixed name and falls back to "TEXTO"
                                    // when it is absent or the lookup fails.
                                    drEntry["attribute"] = r["attribute"].ToString() + "." + idLineTable.ToString();
                                    drEntry["value"] = valueXml;
                                    drEntry["identify"] = "False";
                                    try
                                    {
                                        DataRow[] rs = dsFormulario.Tables[1].Select("attribute = '" + EscapeFilterValue(r["attribute"].ToString() + "." + idLineTable.ToString()) + "'");
                                        drEntry["datatype"] = rs.Length == 0 ? "TEXTO" : rs[0]["type"].ToString();
                                    }
                                    catch
                                    {
                                        drEntry["datatype"] = "TEXTO";
                                    }
                                    dtEntries.Rows.Add(drEntry);
                                }
                                idLineTable++;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception inside one section ends only that section: rows already added
                    // stay, and the next mapper table is processed.
                    string _erro = ex.Message;
                    //trata quando a linha tem conteudo mas coordInit Maior coord End
                }
            }

            // Second pass over the normalized lines picks up single fields.
            string[] returns = textDocument.Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim().Split('\n');

            foreach (string linha in returns)
            {
                string dBoxZootTag = "{DBOX=";
                if (linha.IndexOf(dBoxZootTag) > -1)
                {
                    // The attribute is the text between "{DBOX=" and the first '}', and the value
                    // is the trimmed text up to the next '}'. For "{DBOX=NOME} Ana" this gives
                    // NOME and "Ana"; empty values are dropped.
                    int idx = linha.IndexOf(dBoxZootTag) + dBoxZootTag.Length;
                    string textoRes = linha.Substring(idx);
                    string[] campoRes = textoRes.Split('}');
                    string attribute = campoRes[0].Trim();
                    string conteudo = campoRes[1].Trim();

                    if (conteudo.Length > 0)
                    {
                        drEntry = dtEntries.NewRow();
                        drEntry["attribute"] = attribute;
                        drEntry["value"] = conteudo;
                        // Only the identifier attribute is flagged True; a later line for the same
                        // attribute overwrites _IdentValue.
                        drEntry["identify"] = attribute == _IdentAttribute ? "True" : "False";
                        try
                        {
                            DataRow[] rs = dsFormulario.Tables[1].Select("attribute = '" + EscapeFilterValue(attribute) + "'");
                            drEntry["datatype"] = rs.Length == 0 ? "TEXTO" : rs[0]["type"].ToString();
                        }
                        catch
                        {
                            drEntry["datatype"] = "TEXTO";
                        }
                        dtEntries.Rows.Add(drEntry);
                        if (attribute == _IdentAttribute)
                        {
                            _IdentValue = conteudo;
                            isIdent = true;
                        }
                    }
                }
            }

            // A block without a non-empty identifier value aborts the whole conversion with
            // "ErroIdentificador".
            if (!isIdent)
            {
                throw new Exception("ErroIdentificador");
            }

            // Automatic fields run after extraction, so they only fill values that are still empty
            // or add attributes that are missing.
            ProcessAutomaticFields(dtEntries, TorrelioJob.AutomaticFields);

            StringBuilder sbXml = new StringBuilder();
            sbXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sbXml.Append("<XMLDataFile>");
            // Job PJL header and footer data go into the Groups attributes exactly as they are.
            sbXml.Append("<Groups pjlHeaderData='" + TorrelioJob.PjlHeaderData + "' pjlFooterData='" + TorrelioJob.pjlFooterData + "'>");

            //Cria o xml para cada formulário
            sbXml.Append("<Formulary>");
            sbXml.Append("<XMLHead>");

            string documentUser = string.Empty;
            string documentTitle = string.Empty;

            // Database input uses DocumentUser for both user and title; other inputs derive both
            // from the file name of DocumentPath.
            if (TorrelioJob.InputConnection is DataBaseInputConnectionVO)
            {
                documentUser = _DocumentUser;
                documentTitle = _DocumentUser;
            }
            else
            {
                documentUser = HelperXml.getDocumentUser(Path.GetFileName(_DocumentPath));
                documentTitle = HelperXml.getDocumentTitle(Path.GetFileName(_DocumentPath));
            }
            // One set of Form entries is written per printed copy: TotalPrint 2 writes the head
            // twice, and 0 writes none.
            for (int totalPages = 1; totalPages <= formulary.TotalPrint; totalPages++)
            {
                CreateFormularyEntry(formulary, sbXml, documentUser, documentTitle);
            }

            sbXml.Append("</XMLHead>");

            DataSet ds = new DataSet("XMLBody");
            // The register table is serialized under an XMLBody root, with one <register> element
            // per row.
            ds.Tables.Add(dtEntries);

            sbXml.Append(ds.GetXml());
            sbXml.Append("</Formulary>");
            sbXml.Append("</Groups>");
            sbXml.Append("</XMLDataFile>");

            _xmlData.Add(sbXml.ToString());
        }

        /// <summary>
        /// Metodo utilizado para analisar qual campo irá identificar os registros dentro de um e-forms
        /// </summary>
        /// <param name="xmlData">String do XML</param>        
        /// <returns>Retorna uma estrutura do tipo Register, composta pelo nome do atributo e valor do campo referente a identificação do registro</returns>
        private Register getIdentify(String xmlData)
        {
            // Returns the first register in the form XML whose clientfield reads true in any
            // letter case, filled with its attribute, value and type. When no register qualifies,
            // it returns a new Register with nothing set.
            XmlManipulation xpd = new XmlManipulation();

            Register _Ident = new Register();

            xpd.ExecuteXMLReader(xpd.MakeXmlCanonical(xmlData), "XMLForm", "register");

            while (xpd.Read())
            {
                if (xpd.TagSeek(xpd.XMLResult, "clientfield").ToLower() == "true")
                {
                    _Ident.Attribute = xpd.TagSeek(xpd.XMLResult, "attribute");
                    _Ident.Value = xpd.TagSeek(xpd.XMLResult, "value");
                    _Ident.DataType = xpd.TagSeek(xpd.XMLResult, "type");
                    _Ident.Identify = true;
                    return _Ident;
                }
            }

            return _Ident;
        }

        /// <summary>
        /// Metodo responsável por separar o documento diferentes partes, caso necessário.
        /// </summary>
        /// <param name="fileData">Conteúdo do documento</param>
        /// <param name="numberOfLines">Numero de linhas padrão pra conversão</param>
        /// <returns></returns>
        private List<string> documentSeparator(string fileData, int numberOfLines)
        {
            List<string> returnSplit = new List<string>();

            // Splitting on both '\r' and '\n' makes each CRLF yield an extra empty entry, and
            // those entries count toward numberOfLines; "a\r\nb" becomes three entries.
            string[] str = fileData.Split(new char[] { '\r', '\n' });

            StringBuilder sbReturn = new StringBuilder();
            int countLine = 0;
            for (int i = 0; i <= str.Length - 1; i++)
            {
                sbReturn.AppendLine(str[i]);

                // A chunk is emitted each time numberOfLines entries have been appended: with 3,
                // entries 0 to 2 form the first chunk and entries 3 to 5 the second. Each line
                // keeps an AppendLine ending inside its chunk.
                if (countLine == numberOfLines - 1)
                {
                    returnSplit.Add(sbReturn.ToString());
                    sbReturn.Length = 0;
                    countLine = 0;
                }
                else
                {
                    countLine++;
                }
            }

            return returnSplit;
        }

        /// <summary>
        /// Metodo que converte PlainText em XML
        /// </summary>
        /// <param name="formulary">Formulário E-FORMS</param>
        /// <param name="text">texto SPL</param>
        /// <param name="oldIdentify">Identificador antigo (anterior)</param>
        /// <returns>XML do E-FORMS</returns>
        private string ConvertXml(FormularyVO formulary, string text, Register oldIdentify)
        {
            // Builds one <Formulary> fragment without an XML declaration. It holds an XMLHead of
            // Form entries and an XMLBody of register rows cut from text at the mapper's line and
            // column positions; CloseGroup later wraps the fragments.
            XmlManipulation xpd = new XmlManipulation();
            string xmlMapper;
            string lineText = String.Empty;
            string _Tag = String.Empty;
            string _DataType = String.Empty;
            string _XmlPiece = String.Empty;


            StringBuilder sbReturn = new StringBuilder();

            int column, lineStart, lineLength;
            bool isIdentify = false;

            xmlMapper = xpd.MakeXmlCanonical(formulary.Mapper.mapperData);

            //Quebra todo o texto em N linhas atraves do caracter CHR(13) de retorno de carro
            String[] arrayLineText = text.Split(new char[] { '\r', '\n' });

            sbReturn.Append("<Formulary>");
            sbReturn.Append("<XMLHead>");

            string documentUser = string.Empty;
            string documentTitle = string.Empty;
            // Database input uses DocumentUser for both user and title; other inputs derive both
            // from the file name of DocumentPath.
            if (TorrelioJob.InputConnection is DataBaseInputConnectionVO)
            {
                documentUser = _DocumentUser;
                documentTitle = _DocumentUser;
            }
            else
            {
                documentUser = HelperXml.getDocumentUser(Path.GetFileName(_DocumentPath));
                documentTitle = HelperXml.getDocumentTitle(Path.GetFileName(_DocumentPath));
            }

            // Form entries are repeated once per printed copy, as in ParserDboxProcess.
            for (int totalPages = 1; totalPages <= formulary.TotalPrint; totalPages++)
            {
                CreateFormularyEntry(formulary, sbReturn, documentUser, documentTitle);
            }

            sbReturn.Append("</XMLHead>");

            DataTable dtEntries = CreateRegisterDataTable();
            DataRow drEntry;

            //========================================================================
            //Lendo o mapeamento do xml para pegar as coordenadas de cada informação que devemos pegar na conversão
            xpd.ExecuteXMLReader(xmlMapper, "XMLMapper", "register");
            try
            {
                // Each mapper register yields one row even when its position falls outside the
                // text. A parse error in column, line or lenght ends the loop, and rows added
                // before it stay.
                while (xpd.Read())
                {
                    lineText = string.Empty;
                    xmlMapper = string.Empty;
                    _Tag = xpd.TagSeek(xpd.XMLResult, "attribute");
                    _DataType = xpd.TagSeek(xpd.XMLResult, "datatype");
                    column = int.Parse(xpd.TagSeek(xpd.XMLResult, "column"));
                    lineStart = int.Parse(xpd.TagSeek(xpd.XMLResult, "line"));
                    lineLength = int.Parse(xpd.TagSeek(xpd.XMLResult, "lenght"));
                    isIdentify = (xpd.TagSeek(xpd.XMLResult, "identify").ToLower() == "true") ? true : false;

                    // The line index counts split entries from 0; beyond the last entry, or on a
                    // line that is blank after trimming, the value is empty.
                    if (arrayLineText.Length > lineStart)
                        lineText = arrayLineText[lineStart];
                    if (lineText.Trim().Length > 0 && lineText.Length >= column)
                    {
                        // With column 4 and length 10, a 20-character line yields characters 4 to
                        // 13, while an 8-character line yields characters 4 to 7 because the cut
                        // is clipped at the line's end.
                        if ((column + lineLength) > lineText.Length)
                        {
                            if (column > lineText.Length)
                            {
                                xmlMapper = "";
                            }
                            else
                            {
                                xmlMapper = lineText.Substring(column);
                            }
                        }
                        else
                        {
                            xmlMapper = lineText.Substring(column, lineLength);
                        }
                    }
                    else
                    {
                        xmlMapper = "";
                    }

                    drEntry = dtEntries.NewRow();
                    drEntry["attribute"] = _Tag;
                    // The formulary's RemoveBlankSpaces setting decides whether padding from the
                    // fixed-width cut is trimmed.
                    if (formulary.RemoveBlankSpaces)
                    {
                        drEntry["value"] = xmlMapper.Trim();
                    }
                    else
                    {
                        drEntry["value"] = xmlMapper;
                    }

                    // Stored as the text "True" or "False", because every column of the register
                    // table is a string.
                    drEntry["identify"] = isIdentify.ToString();
                    drEntry["datatype"] = _DataType;
                    dtEntries.Rows.Add(drEntry);
                }
            }
            catch (Exception ex)
            {
                string _erro = ex.Message;
            }            
            

            // Job automatic fields fill still-empty mapped values or add new rows before
            // serialization.
            ProcessAutomaticFields(dtEntries, TorrelioJob.AutomaticFields);

            string formXmlData = string.Empty;

            try
            {
                formXmlData = formulary.Mapper.form.FormData;
            }
            catch { }

            if (!string.IsNullOrEmpty(formXmlData))
            {
                DataSet dsFormulario = new DataSet("XMLForm");
                dsFormulario.ReadXml(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(formXmlData)));
            }                       

            DataSet ds = new DataSet("XMLBody");
            ds.Tables.Add(dtEntries);

            // The register rows go into the body under an XMLBody root.
            sbReturn.Append(ds.GetXml());
            sbReturn.Append("</Formulary>");

            return sbReturn.ToString();
        }

        private string CloseGroup(List<string> listFormulary)
        {
            //Todos xmls em um único formulario//
            StringBuilder sbReturn = new StringBuilder();
            // Wraps the fragments in a single XMLDataFile/Groups envelope in list order; an empty
            // list yields an envelope holding no Formulary.
            sbReturn.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sbReturn.Append("<XMLDataFile>");
            sbReturn.Append("<Groups pjlHeaderData='" + TorrelioJob.PjlHeaderData + "' pjlFooterData='" + TorrelioJob.pjlFooterData + "'>");
            foreach (string formularyForSecondLength in listFormulary)
            {
                sbReturn.Append(formularyForSecondLength);
            }
            sbReturn.Append("</Groups>");
            sbReturn.Append("</XMLDataFile>");

            return sbReturn.ToString();
        }

        private void CreateFormularyEntry(FormularyDefault formulary, StringBuilder sbXml, string documentUser, string documentTitle)
        {
            // The Form name is the formulary file name without extension, and a printer from the
            // PrinterKey marker overrides the formulary's own printer. Child formularies follow
            // their parent depth first: a parent with children C1 and C2, where C1 has child D,
            // yields parent, C1, D, C2.
            sbXml.Append("<Form name=\"" + Path.GetFileNameWithoutExtension(formulary.Path) + "\">");
            if (_printer == null)
                sbXml.Append("<PrinterName>" + formulary.Printer.Name + "</PrinterName>");
            else
                sbXml.Append("<PrinterName>" + _printer.name + "</PrinterName>");

            sbXml.Append("<RawData>" + formulary.RawData + "</RawData>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + formulary.PjlHeaderData + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + formulary.PjlFooterData + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
            sbXml.Append("</Form>");

            if (formulary.Formularies != null)
            {
                foreach (FormularyDefault childFormulary in formulary.Formularies)
                {
                    CreateFormularyEntry(childFormulary, sbXml, documentUser, documentTitle);
                }
            }
        }

        private string FillAutomaticFields(List<JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField> fields)
        {
            DataTable dt;

            // With no fields, the DataSet holds no table and only its empty root is returned;
            // otherwise the fields become register rows under an AutomaticFields root.
            DataSet dsAutomaticFields = new DataSet("AutomaticFields");

            if (fields.Count > 0)
            {
                dt = CreateRegisterDataTable();
                ProcessAutomaticFields(dt, fields);
                dsAutomaticFields.Tables.Add(dt);
            }

            return dsAutomaticFields.GetXml();
        }

        private DataTable CreateRegisterDataTable()
        {
            // The table name becomes the element name of each row in GetXml output.
            DataTable dt = new DataTable("register");
            dt.Columns.Add("attribute", typeof(String));
            dt.Columns.Add("value", typeof(String));
            dt.Columns.Add("identify", typeof(String));
            dt.Columns.Add("datatype", typeof(String));

            return dt;
        }

        private void ProcessAutomaticFields(DataTable dt, List<JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField> fields)
        {
            // For each field: if its attribute exists and the first such row's value is empty,
            // every row with that attribute gets the field's value. If the first row already has a
            // value, nothing changes. If the attribute is absent, a new TEXTO row with identify
            // False is added. A field CIDADE=X fills an empty CIDADE row but leaves a row holding
            // "Y" unchanged.
            for (int i = 0; i < fields.Count; i++)
            {
                var field = fields[i];

                DataRow[] row = dt.Select("attribute = '" + EscapeFilterValue(field.Name) + "'");

                if (row.Length != 0)
                {
                    if (row[0]["value"].ToString().Length == 0)
                    {
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            if (dt.Rows[n]["attribute"].ToString() == row[0]["attribute"].ToString())
                            {
                                dt.Rows[n]["value"] = field.Value;
                            }
                        }
                    }
                }
                else
                {
                    DataRow drEntry = dt.NewRow();
                    drEntry["attribute"] = field.Name;
                    drEntry["value"] = field.Value;
                    drEntry["datatype"] = "TEXTO";
                    drEntry["identify"] = "False";
                    dt.Rows.Add(drEntry);
                }
            }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so the value fits inside a quoted DataTable.Select literal:
            // O'Neil becomes O''Neil, and null stays null.
            return value?.Replace("'", "''");
        }
        #endregion
    }
}

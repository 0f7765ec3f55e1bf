/*
 * Converts line-based text records for CTe operations into XML and checks them against the
 * expected record order. TransformTextToXml and VerifyText prepare Parans.StringTxt the same way:
 * they optionally strip special characters and replace the splitter character inside CDATA with
 * "~". Event input then goes to VerifyTextEvent. Every other type goes to a Fill method that turns
 * records into commands on the shared CommandList, and each Fill method does nothing if the list
 * already holds commands. TransformTextToXml then runs those commands into XML, while VerifyText
 * turns a returned error string into a TransformError and runs the command and tree checks.
 * ExtractDocumentFromTxtEnv separately copies one document's records out of a multi-document text
 * by its access key.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Event;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Inut;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Sit;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Abort;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Ajuste;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.DFe;
using JalvaTec.eForms.DataServices.ConvertData.Trees;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe
{
    /// <summary>
    /// Implements transform of text data to XML for CTe
    /// </summary> 
    public class TransformToXmlEngineCTe300 : AbstractTransformToXmlEngine
    {
        //verification of each line

        private static readonly int _numberLine = 0;
        /// <summary>
        /// Positions of the fields in the error string that the Fill methods return. VerifyText
        /// splits that string on AbstractTransformToXml.Separator, and position 0 holds the line
        /// number.
        /// </summary>
        private static readonly int _idGroup = 1;
        private static readonly int _groupName = 2;
        private static readonly int _tag = 3;
        private static readonly int _description = 4;

        #region Constructor

        /// <summary>
        /// Clears CurrentDocumentNumber, which is read through the base type rather than an
        /// instance, so a new engine does not start with the value set by an earlier one.
        /// </summary>
        public TransformToXmlEngineCTe300() : base()
        {
            AbstractTransformToXmlEngine.CurrentDocumentNumber = String.Empty;
        }

        #endregion

        #region Verify Text send or cancel

        /// <summary>
        /// Transform Text to XML
        /// </summary>
        /// <param name="type">Object Command list Type</param>
        /// <returns>Xml</returns>
        public override string TransformTextToXml(TransformEngineEnum type)
        {
            // Special characters are removed before the CDATA substitution, so the "~" markers
            // added next are not affected by that step.
            if (Parans.RemoveSpecialCharEnabled)
            {
                RemoveSpecialChars();
            }

            // Splitter characters inside CDATA are swapped for "~" so that a CDATA value is not
            // cut into separate fields when records are split. The opposite call after the
            // commands run puts them back.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            //Verify the type of transform. Events put the CDATA separator back as their fields
            // are read.
            if (type == TransformEngineEnum.Event)
                return VerifyTextEvent(false);

            //create comand list
            switch (type)
            {
                // Each Fill method below returns early when CommandList already has commands, so a
                // second call reuses the first list. Any error string a Fill method returns is
                // discarded here; only VerifyText reports it.
                case TransformEngineEnum.Send:
                    FillSendCommandList();
                    break;

                case TransformEngineEnum.Canc:
                    FillCancCommandList();
                    break;

                case TransformEngineEnum.Inut:
                    FillInutCommandList();
                    break;

                case TransformEngineEnum.CanInu:
                    FillCanInuCommandList();
                    break;

                case TransformEngineEnum.Consult:
                    FillConsultCommandList();
                    break;

                case TransformEngineEnum.Abort:
                    FillAbortCommandList();
                    break;

                case TransformEngineEnum.Adjust:
                    FillAdjustCommandList();
                    break;

                case TransformEngineEnum.DFe:
                    FillDFeCommandList();
                    break;

                // Types with no Fill method produce an empty string, and no commands are run.
                default:
                    return string.Empty;
            }


            //Build txt and return xml
            StringBuilder builder = new StringBuilder();

            // Commands write their XML into the builder in the order they were added, so the Fill
            // method's order of AddCommand calls is the element order of the output.
            CommandList.ExecuteCommands(builder);

            // Reverses the CDATA substitution made at the start, so the XML carries the original
            // splitter inside its CDATA values.
            string xml = builder.ToString().ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());

            builder = null;
            return xml;
        }

        /// <summary>
        /// Check if all txt lines and fields are valid.If not add them to HashTable
        /// </summary>
        /// <param name="type">ObjectCommandList type</param>
        public override void VerifyText(TransformEngineEnum type)
        {
            // Applies the same preprocessing as TransformTextToXml, so both methods see the same
            // text.
            if (Parans.RemoveSpecialCharEnabled)
            {
                RemoveSpecialChars();
            }

            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            //Verify the type of transform
            if (type == TransformEngineEnum.Event)
            {
                // With true, VerifyTextEvent only records errors, and the string it returns is not
                // needed.
                VerifyTextEvent(true);
            }
            else
            {
                // Only Send, Canc, CanInu and Inut are checked. Any other type returns from the
                // default case before the splitter is put back into Parans.StringTxt at the end of
                // this method.
                string commandError = null;
                switch (type)
                {
                    case TransformEngineEnum.Send:
                        commandError = FillSendCommandList();
                        break;

                    case TransformEngineEnum.Canc:
                        commandError = FillCancCommandList();
                        break;

                    case TransformEngineEnum.CanInu:
                        commandError = FillCanInuCommandList();
                        break; 

                    case TransformEngineEnum.Inut:
                        commandError = FillInutCommandList();
                        break;

                    default: return;
                }

                if (!String.IsNullOrEmpty(commandError))
                {
                    // The string holds five fields: line number, record id, group, tag and
                    // description. For example, the Send error for a missing first record is built
                    // as the line number, an empty id, "<CTe>", an empty tag and the message, so
                    // error[_groupName] is "<CTe>".
                    string[] error = commandError.Split(AbstractTransformToXml.Separator);

                    CreateError(new TransformError(Convert.ToInt32(error[_numberLine]),
                        error[_idGroup],
                        error[_groupName],
                        error[_tag],
                        error[_description]));
                }

                // Runs after the Fill method, so the checks see every command and every context
                // that AddContext recorded while the text was read.
                CommandList.Verify();

                // Builds a tree from the context line held by the command list's engine and passes
                // this engine to the check.
                CTeCheckTree300 tree = new CTeCheckTree300();
                tree.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);
                tree.ExecuteCheck(this);
            }

            // Puts the splitter back into the CDATA values of Parans.StringTxt. The text keeps any
            // other rewriting done by RemoveSpecialChars or the empty-space filter.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());
        }
        #endregion

        /// <summary>
        /// Runs RemoveSpecialCaracters on the whole text, then rewrites the unaccented phrase
        /// "Prestacao do Servico em Desacordo" to its accented form in a 5000 record.
        /// </summary>
        private void RemoveSpecialChars()
        {
            Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();

            // ".+" is greedy and does not cross line breaks, so the match runs from the first
            // "5000;" on a line to the last "Prestacao do Servico em Desacordo;" on that same
            // line. Only this first match is used.
            var m = System.Text.RegularExpressions.Regex.Match(Parans.StringTxt, @"5000;.+;Prestacao do Servico em Desacordo;");
            if (!String.IsNullOrWhiteSpace(m.Value))
            {
                // String.Replace rewrites every place where the matched text appears, not only the
                // matched position.
                Parans.StringTxt = Parans.StringTxt.Replace(m.Value, m.Value.Replace("Prestacao do Servico em Desacordo", "Prestação do Serviço em Desacordo"));
            }
        }

        /// <summary>
        /// Returns the header text that comes before the first 11000 record, followed by the 11000
        /// record whose access key matches and the lines that belong to it. If no key matches, the
        /// result is an empty string.
        /// </summary>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            var documentBuilder = new StringBuilder();
            var stringReader = new StringReader(txtEnv);

            // The header is every character before the first occurrence of "11000" plus the
            // separator, including the line breaks of the lines before it. If the text has no such
            // occurrence, IndexOf returns -1 and Substring throws.
            var parentTree = txtEnv.Substring(0, txtEnv.IndexOf("11000" + AbstractTransformToXml.Separator));
            string line;

            // The scan stops at the end of the text or at the first empty line, so an 11000 record
            // after a blank line is never reached.
            do
            {
                line = stringReader.ReadLine();

                if (!String.IsNullOrEmpty(line))
                {
                    if (line.StartsWith("11000" + AbstractTransformToXml.Separator))
                    {
                        // A trailing separator is cut off the trimmed line first, so the last
                        // field is the key and not an empty string. Otherwise the untrimmed line
                        // is split, and the key is trimmed on the next line.
                        var lineParams = line.Trim().EndsWith(AbstractTransformToXml.Separator.ToString())
                            ? line.Trim().Remove(line.Trim().Length - 1).Split(AbstractTransformToXml.Separator)
                            : line.Split(AbstractTransformToXml.Separator);

                        var accessKeyOld = lineParams[lineParams.Length - 1].Trim();
                        var accessKeyNew = accessKey;

                        // With calcDigitVerifier set, the last character of both keys is dropped,
                        // so two keys that differ only in that final character still match. For
                        // example, keys ending in 12345 and 12346 are both compared as ending in
                        // 1234.
                        if (calcDigitVerifier)
                        {
                            accessKeyNew = accessKey.Remove(accessKey.Length - 1);
                            accessKeyOld = accessKeyOld.Remove(accessKeyOld.Length - 1);
                        }

                        // Both keys are passed through OnlyNumerics before they are compared.
                        if (accessKeyNew.OnlyNumerics() == accessKeyOld.OnlyNumerics())
                        {
                            // The output is the header text, then the matching 11000 line, then
                            // the lines that follow it.
                            documentBuilder.Append(parentTree);
                            documentBuilder.AppendLine(line);

                            do
                            {
                                line = stringReader.ReadLine();

                                // A following 10000 or 11000 record starts another document and
                                // ends the block. An empty line also ends it through the loop
                                // condition.
                                if (!String.IsNullOrEmpty(line) && (line.StartsWith("11000" + AbstractTransformToXml.Separator) || line.StartsWith("10000")))
                                {
                                    // Another 11000 or 10000 record starts a new document, so it
                                    // is not copied.
                                    break;
                                }

                                if (!string.IsNullOrEmpty(line))
                                {
                                    documentBuilder.AppendLine(line);
                                }

                            } while (!String.IsNullOrEmpty(line));

                            // Only the first matching document is returned. The outer loop is left
                            // as soon as one block has been copied.
                            break;
                        }

                    }
                }

            } while (!String.IsNullOrEmpty(line));

            stringReader.Close();

            var returnString = documentBuilder.ToString();

            documentBuilder = null;

            return returnString;
        }

        #region Fill Command List


        /// <summary>
        /// Fill de List With the create commands, to fill the list, it is neccessary to pass throu the entire txt
        /// For this method, we use do ... while loop
        /// </summary>
        /// <returns>Returns a error message if exists</returns>
        private string FillSendCommandList()
        {
            // Expects a first record starting with CTe, then a CTeIdLote record, then one or more
            // blocks that each start with a Conhecimento record (the first block may start with
            // DadosAdic). Each block is handed whole to a ConhecimentoCommand. Structural errors
            // come back as a separator-joined string, and exceptions are recorded through
            // CreateError.
            try
            {
                //Test if the command list is empty
                if (!CommandList.Empty)
                    return null;

                //Prepare the string builder for the usage
                StringBuilder builder = new StringBuilder();

                // The empty-space filter rewrites Parans.StringTxt itself, so VerifyText and the
                // CDATA restore work on the filtered text afterwards.
                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                //open reader and go throught the txt
                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    //the read line with controll characters is different from a readline by that it can read only one line
                    //  and the controll characters aren't counted as abailable characters
                    string line = ReadLineWithCont(reader);

                    // Keeps the first line so the footer test after the loop can check it after
                    // line has moved on.
                    string lineTest = line;

                    //Test if we have an enviCTe tag or go direct to a CTe tag
                    if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.CTe))
                    {
                        // The header command is built from the first record, and its id is
                        // recorded as context before the next record is checked.
                        CommandList.AddCommand(new EnviCTeHeaderCommand(line));

                        line = ReadLineWithCont(reader);
                        AddContext(AbstractTransformToXmlCTe300.CTe);

                        //test if only one conhecimento was set
                        if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.CTeIdLote))
                        {
                            CommandList.AddCommand(new CTeLoteCommand(line));

                            line = ReadLineWithCont(reader);
                            AddContext(AbstractTransformToXmlCTe300.CTeIdLote);
                        }
                        else
                        {
                            int index = 0;
                            string[] next = line.Split(AbstractTransformToXml.Separator);
                            // The error names the id of the record found in place of idLote. If
                            // the text has only the first record, line is null here, Split throws,
                            // and the catch records a general format error instead.
                            return NumberLine.ToString() + AbstractTransformToXml.Separator + next[index] + AbstractTransformToXml.Separator +
                                    "<enviCTe>" + AbstractTransformToXml.Separator + "idLote" + AbstractTransformToXml.Separator +
                                    "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe300.CTeIdLote;
                        }
                    }
                    else
                    {
                        // A first line that is missing, empty or not a CTe record gives an error
                        // with an empty record id.
                        return NumberLine.ToString() + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator +
                                "<CTe>" + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator +
                                "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe300.CTe;
                    }

                    // The inner loop stops only at the end of the text or at a Conhecimento
                    // record. Because of that, this check can only fail on the first pass, for the
                    // record that follows idLote.
                    do
                    {
                        //Test if the file have more then one contas cte
                        if (line == null ||
                                !line.StartsWith(AbstractTransformToXmlCTe300.Conhecimento) &&
                                !line.StartsWith(AbstractTransformToXmlCTe300.DadosAdic))
                        {
                            //If enviCTe tag was set verify if the enviCTe was closed
                            if (String.IsNullOrEmpty(line))
                            {
                                // Covers a missing or empty record after idLote.
                                return NumberLine.ToString() + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator +
                                         "<CTe>" + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator +
                                         "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe300.Conhecimento;
                            }
                            else
                            {
                                int index = 0;
                                string[] next = line.Split(AbstractTransformToXml.Separator);
                                return NumberLine.ToString() + AbstractTransformToXml.Separator + next[index] + AbstractTransformToXml.Separator +
                                        "<CTe>" + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator +
                                        "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe300.Conhecimento;
                            }
                        }

                        // Clears the builder so each ConhecimentoCommand gets only its own block.
                        builder.Length = 0;

                        // Gathers the block's lines with reader.ReadLine rather than
                        // ReadLineWithCont, stopping before the next Conhecimento record. For
                        // example, the lines C1, a, b, C2, c make the blocks "C1 a b" and "C2 c",
                        // one line each. Empty lines inside a block are kept.
                        do
                        {
                            builder.Append(line).Append(Environment.NewLine);
                            line = reader.ReadLine();
                        } while (line != null && !line.StartsWith(AbstractTransformToXmlCTe300.Conhecimento));

                        // The command gets the raw block text and the engine, and it parses the
                        // block's records itself.
                        CommandList.AddCommand(new ConhecimentoCommand(builder.ToString(), CommandList.Engine));

                    } while (line != null);

                    // Adds the footer that closes the header added from the first record.
                    if (String.IsNullOrEmpty(line) && lineTest.StartsWith(AbstractTransformToXmlCTe300.CTe))
                    {
                        CommandList.AddCommand(new EnviCTeFooterCommand(null));
                    }

                    return null;

                }
            }
            catch (Exception ex)
            {
                // Any exception is recorded with the current NumberLine and its message. The
                // method then returns null so that VerifyText does not add a second error.
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));

                return null;
            }
        }

        /// <summary>
        /// Each ConhecimentoCanc record adds a header. The optional records that follow are
        /// CancInf, then a DadosAdic group with B2B and B2B directory lines, then a time-limit
        /// record, and each cancellation ends with a signature and a footer command. Other records
        /// with a five-character id are only noted as context and skipped. Any other record, or any
        /// unexpected record when IsConnectorSrv is set, records an error and stops the scan.
        /// Contexts get a "C" suffix, while Inut uses "I" and CanInu uses "CI".
        /// </summary>
        private string FillCancCommandList()
        {
            int loopLimit = 0;
            int loopCount = 0;

            try
            {
                //Test if the command list is empty
                if (!CommandList.Empty)
                    return null;

                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                //open reader and go throught the txt
                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    string line = ReadLineWithCont(reader);

                    // The scan ends at the end of the text or at the first empty line.
                    while (!String.IsNullOrEmpty(line))
                    {
                        if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCanc))
                        {
                            CommandList.AddCommand(new CTeCancHeaderCommand(line));

                            AddContext(AbstractTransformToXmlCTe300.ConhecimentoCanc + "C");

                            line = ReadLineWithCont(reader);

                            if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCancInf))
                            {
                                CommandList.AddCommand(new CTeCancInfCommand(line));
                                AddContext(AbstractTransformToXmlCTe300.ConhecimentoCancInf + "C");

                                line = ReadLineWithCont(reader);

                                if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdic))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicHeaderCommand(line));
                                    AddContext(AbstractTransformToXmlCTe300.DadosAdic + "C");

                                    line = ReadLineWithCont(reader);
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2B))
                                    {
                                        CommandList.AddCommand(new CTeDadosAdicB2BCommand(line));
                                        AddContext(AbstractTransformToXmlCTe300.DadosAdicB2B + "C");

                                        line = ReadLineWithCont(reader);
                                    }

                                    // Up to 10 directory records are accepted without error. Each
                                    // one past that adds an error but is still turned into a
                                    // command. For example, 12 such records give errors at counts
                                    // 11 and 12.
                                    loopLimit = 10;
                                    loopCount = 0;

                                    while (line != null &&
                                            line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2BDirectory))
                                    {
                                        CommandList.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                        AddContext(AbstractTransformToXmlCTe300.DadosAdicB2BDirectory + "C");

                                        line = ReadLineWithCont(reader);

                                        loopCount++;

                                        if (loopLimit < loopCount)
                                        {
                                            CreateError(
                                                new TransformError(NumberLine,
                                                    string.Empty,
                                                    "<B2BPDFDirectory>",
                                                    string.Empty,
                                                    String.Format(ChainsConstants.msgLimitLoop, loopLimit.ToString()),
                                                    string.Empty));
                                        }
                                    }
                                    // The footer command gets the first line after the DadosAdic
                                    // group, which can be null at the end of the text.
                                    CommandList.AddCommand(new CTeDadosAdicFooterCommand(line));
                                }

                                // The time-limit record is only looked for after a CancInf record,
                                // and it must come after any DadosAdic group.
                                if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCancTempoLimite))
                                {
                                    CommandList.AddCommand(new CTeCancTempoLimiteCommand(line));
                                    AddContext(AbstractTransformToXmlCTe300.ConhecimentoCancTempoLimite + "C");

                                    line = ReadLineWithCont(reader);
                                }
                            }
                            else
                            {
                                // The record after the header is not CancInf. An empty line has an
                                // id of length 0 and ends the scan here, and break also skips the
                                // signature and footer commands for this header.
                                string tag = line.Split(AbstractTransformToXml.Separator)[0];

                                if (IsConnectorSrv || tag.Length != 5)
                                {
                                    CreateError(new TransformError(NumberLine, "", "<infCanc>", "", "Arquivo com Formação Incorreta", ""));
                                    break;
                                }

                                // The id is everything before the first separator, or the whole
                                // line when there is none.
                                int index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);

                                AddContext(line.Substring(0, index) + "C");

                                line = ReadLineWithCont(reader);
                            }

                            // Added for every cancellation header, whether or not CancInf was
                            // found.
                            CommandList.AddCommand(new CTeSignatureOthersCommand(null));

                            CommandList.AddCommand(new CTeCancFooterCommand(null));

                        }
                        else
                        {
                            // A record outside any cancellation header follows the same rule: a
                            // five-character id is noted as context, and anything else ends the
                            // scan with an error.
                            string tag = line.Split(AbstractTransformToXml.Separator)[0];

                            if (IsConnectorSrv || tag.Length != 5)
                            {
                                CreateError(new TransformError(NumberLine, "", "<cancCTe>", "", "Arquivo com Formação Incorreta", ""));
                                break;
                            }

                            int index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);

                            AddContext(line.Substring(0, index) + "C");

                            line = ReadLineWithCont(reader);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));

                return null;
            }
        }

        /// <summary>
        /// Works like FillCancCommandList with the suffix "I". After the header, only the optional
        /// ConhecimentoInutInf record is read; there is no DadosAdic group or time-limit record.
        /// </summary>
        private string FillInutCommandList()
        {
            try
            {
                //Test if the command list is empty
                if (!CommandList.Empty)
                    return null;

                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                //open reader and go throught the txt
                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    string line = ReadLineWithCont(reader);

                    // The scan ends at the end of the text or at the first empty line.
                    while (!String.IsNullOrEmpty(line))
                    {
                        if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInut))
                        {
                            CommandList.AddCommand(new CTeInutHeaderCommand(line));

                            AddContext(AbstractTransformToXmlCTe300.ConhecimentoInut + "I");

                            line = ReadLineWithCont(reader);

                            if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInutInf))
                            {
                                CommandList.AddCommand(new CTeInutInfCommand(line));
                                AddContext(AbstractTransformToXmlCTe300.ConhecimentoInutInf + "I");

                                line = ReadLineWithCont(reader);
                            }
                            else
                            {
                                string tag = line.Split(AbstractTransformToXml.Separator)[0];

                                if (IsConnectorSrv || tag.Length != 5)
                                {
                                    CreateError(new TransformError(NumberLine, "", "<infInut>", "", "Arquivo com Formação Incorreta", ""));
                                    break;
                                }

                                int index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);

                                AddContext(line.Substring(0, index) + "I");

                                line = ReadLineWithCont(reader);
                            }

                            // A signature and a footer command close every inutilization header,
                            // with or without its Inf record.
                            CommandList.AddCommand(new CTeSignatureOthersCommand(null));

                            CommandList.AddCommand(new CTeInutFooterCommand(null));
                        }
                        else
                        {
                            string tag = line.Split(AbstractTransformToXml.Separator)[0];

                            if (IsConnectorSrv || tag.Length != 5)
                            {
                                CreateError(new TransformError(NumberLine, "", "<inutCTe>", "", "Arquivo com Formação Incorreta", ""));
                                break;
                            }

                            int index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);

                            AddContext(line.Substring(0, index) + "I");

                            line = ReadLineWithCont(reader);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));

                return null;
            }
        }
        #endregion
        #region Verify Text Event

        /// <summary>
        /// Validade the text
        /// </summary>
        /// <param name="hasToValidate">If true, the method will validate the CTe, else will return the CTe XML</param>
        /// <returns>Returns a Verified CTe XML</returns>
        private string VerifyTextEvent(bool hasToValidate)
        {
            #region new way to treat lines

            // Collects all lines at once, including empty ones, because the validator and the
            // converter work on the whole array.
            List<String> lines = new List<string>();

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }

            #endregion

            var arrayLines = lines.ToArray();

            var verify = new VerifyCTeEvent();

            // Clears the list so only errors from this text are reported.
            verify.ErrorList.Clear();
            verify.Lines = arrayLines;
            verify.Validate();

            var cteEventVo = new CTeEventVO();

            #region CTe Event convert

            // Conversion runs only when the structure check found nothing. If it found errors and
            // hasToValidate is false, the still-empty CTeEventVO is serialized anyway.
            if (verify.ErrorList.Count == 0)
            {
                var converter = new ConvertCTeEvent();

                converter.ConvertTxtToEventVO(arrayLines, cteEventVo, verify.ErrorList, Parans.RemoveSpacesEmpty);

                if (Parans.CalcDigitVerifier)
                {
                    var eventInfo = cteEventVo.infEvento;

                    if (eventInfo != null)
                    {
                        // A 44-character key keeps its first 43 characters and gets a check digit
                        // computed from them as its last character. Keys of any other length, or a
                        // null key, are left unchanged.
                        if (eventInfo.chCTe != null && eventInfo.chCTe.Length == 44)
                        {
                            var verifierDigit = eventInfo.chCTe.Substring(0, 43).CheckVerifierDigit();

                            var accessKey = new StringBuilder(eventInfo.chCTe.Substring(0, 43));

                            accessKey.Append(verifierDigit);

                            eventInfo.chCTe = accessKey.ToString();
                        }

                        // The id is read as 2 characters, 6 characters, the 44-character key
                        // starting at index 8, and the rest from index 52. For example, an id of
                        // length 54 has a 2-character tail. Only the key part gets a new check
                        // digit.
                        if (eventInfo.id != null && eventInfo.id.Length >= 54)
                        {
                            string[] idSplit = new string[3];

                            idSplit[0] = eventInfo.id.Substring(2, 6);
                            idSplit[1] = eventInfo.id.Substring(8, 44);
                            idSplit[2] = eventInfo.id.Substring(52);

                            var verifierDigit = idSplit[1].Substring(0, 43).CheckVerifierDigit();

                            // String.Replace swaps every occurrence of the old 44-character key in
                            // the id for the corrected key.
                            eventInfo.id = eventInfo.id.Replace(idSplit[1], idSplit[1].Substring(0, 43) + verifierDigit);
                        }
                    }

                    cteEventVo.infEvento = eventInfo;
                }
                // Fills versao, tpAmb and the detail versao from Parans only when they are null or
                // empty. Values present in the text are kept.
                if (Parans.InsertAutomaticFields)
                {

                    if (string.IsNullOrEmpty(cteEventVo.versao))
                    {
                        cteEventVo.versao = Parans.AutomaticVersion;
                    }

                    if (cteEventVo.infEvento != null)
                    {
                        if (string.IsNullOrEmpty(cteEventVo.infEvento.tpAmb))
                        {
                            cteEventVo.infEvento.tpAmb = Parans.AutomaticTpAmb;
                        }

                        if (cteEventVo.infEvento.detEvento != null)
                        {
                            // detEvento is read as dynamic, so versao is resolved at run time on
                            // whatever detail type the converter set.
                            dynamic detEvento = cteEventVo.infEvento.detEvento;
                            if (string.IsNullOrEmpty(detEvento.versao))
                            {
                                detEvento.versao = Parans.AutomaticVersion;
                            }
                        }


                    }
                }

                // Attribute validation runs after the check digit and automatic-field steps, so it
                // sees the values that would be serialized.
                if (hasToValidate)
                {
                    verify.ValidateAttributes(typeof(CTeEventVO), cteEventVo);
                }
            }

            #endregion

            // Errors from the structure check, the conversion and the attribute check all reach
            // CreateError here.
            if (verify.ErrorList.Count != 0)
            {
                foreach (var error in verify.ErrorList.Cast<TransformError>())
                {
                    CreateError(error);
                }
            }

            // XML is built only when no validation was asked for, and validation returns an empty
            // string.
            if (!hasToValidate)
            {
                String xml = cteEventVo.SerializeWithoutNamespace();
                xml = xml.InsertXmlnsCTeTags();

                #region Insert Signature

                // Any other signature state leaves the XML as serialized.
                if (Parans.Signature == SignatureState.InsertAssign)
                {
                    xml = xml.InsertSignature();
                }
                else if (Parans.Signature == SignatureState.RemoveAssing)
                {
                    xml = xml.RemoveSignature();
                }

                #endregion

                // Removes whitespace between a closing ">" and the next "<". For example, "<a>\n
                // <b>" becomes "<a><b>", and "<x> </x>" becomes "<x></x>".
                var re = new Regex(@">\s*<");
                xml = re.Replace(xml, "><");
                return xml;

            }

            return string.Empty;
        }

        #endregion

        #region Fill Command List

        /// <summary>
        /// Every record must belong to a ConhecimentoCanInu group. That group is the header, an
        /// optional DadosAdic group with B2B and B2B directory lines, an optional time-limit record
        /// and a footer. The first record outside such a group makes the method return an error
        /// string. Unlike Canc and Inut, the loop stops only at the end of the text, so an empty
        /// line is treated as an unexpected record.
        /// </summary>
        private string FillCanInuCommandList()
        {
            int loopLimit = 0;
            int loopCount = 0;

            try
            {
                //Test if the command list is empty
                if (!CommandList.Empty)
                    return null;

                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                //open reader and go throught the txt
                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    string line = ReadLineWithCont(reader);

                    while (line != null)
                    {
                        if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCanInu))
                        {
                            CommandList.AddCommand(new CTeCanInuCommand(line));
                            AddContext(AbstractTransformToXmlCTe300.ConhecimentoCanInu + "CI");

                            line = ReadLineWithCont(reader);

                            if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdic))
                            {
                                CommandList.AddCommand(new CTeDadosAdicHeaderCommand(line));
                                AddContext(AbstractTransformToXmlCTe300.DadosAdic + "CI");

                                line = ReadLineWithCont(reader);
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2B))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicB2BCommand(line));
                                    AddContext(AbstractTransformToXmlCTe300.DadosAdicB2B + "CI");

                                    line = ReadLineWithCont(reader);
                                }

                                // Up to 10 directory records are accepted without error. Each one
                                // past that adds an error, and the record is still turned into a
                                // command.
                                loopLimit = 10;
                                loopCount = 0;

                                while (line != null &&
                                        line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2BDirectory))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                    AddContext(AbstractTransformToXmlCTe300.DadosAdicB2BDirectory + "CI");

                                    line = ReadLineWithCont(reader);

                                    loopCount++;

                                    if (loopLimit < loopCount)
                                    {
                                        CreateError(
                                            new TransformError(NumberLine,
                                                string.Empty,
                                                "<B2BDirectory>",
                                                string.Empty,
                                                String.Format(ChainsConstants.msgLimitLoop, loopLimit.ToString()),
                                                string.Empty));
                                    }
                                }
                                // The footer command gets the first line after the DadosAdic
                                // group, which can be null.
                                CommandList.AddCommand(new CTeDadosAdicFooterCommand(line));
                            }

                            if (!String.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCancTempoLimite))
                            {
                                CommandList.AddCommand(new CTeCancTempoLimiteCommand(line));
                                AddContext(AbstractTransformToXmlCTe300.ConhecimentoCancTempoLimite + "CI");

                                line = ReadLineWithCont(reader);
                            }
                            // Closes each ConhecimentoCanInu header, with or without the optional
                            // records.
                            CommandList.AddCommand(new CTeCanInuFooterCommand(null));

                        }
                        else
                        {
                            string tag = line.Split(AbstractTransformToXml.Separator)[0];

                            // This records an error for a connector service or an id that is not
                            // five characters long. The returned string below adds a second error
                            // in VerifyText. For an empty line, both errors appear with an empty
                            // id.
                            if (IsConnectorSrv || tag.Length != 5)
                            {
                                CreateError(new TransformError(NumberLine, "0", "<cteCancInut>", "", "Arquivo com Formação Incorreta", ""));
                            }

                            int index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);

                            // The returned fields are the line number, the record id, empty group
                            // and tag fields, and the message.
                            return NumberLine.ToString() + AbstractTransformToXml.Separator + line.Substring(0, index) +
                                AbstractTransformToXml.Separator + AbstractTransformToXml.Separator +
                                AbstractTransformToXml.Separator + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe300.ConhecimentoCanInu;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));

                return null;
            }
        }

        /// <summary>
        /// The first line always becomes the header, whatever it holds, and is null for empty text.
        /// Then come any ConhecimentoDataSit lines, an optional ConhecimentoDataSitTpAmb line, and
        /// the footer. Later lines are ignored, and no contexts or errors are recorded.
        /// </summary>
        private void FillConsultCommandList()
        {
            //Test if the command list is empty
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            //open reader and go throught the txt
            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();

                CommandList.AddCommand(new CTeSitHeaderCommand(line));

                line = reader.ReadLine();

                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDataSit))
                {
                    CommandList.AddCommand(new CTeSitCommand(line));
                    line = reader.ReadLine();
                }

                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDataSitTpAmb))
                {
                    CommandList.AddCommand(new CTeSitMiddleCommand(line));
                    line = reader.ReadLine();
                }
            }

            // Added after the reader is disposed, so every consult list ends with a footer.
            CommandList.AddCommand(new CTeSitFooterCommand(null));
        }

        /// <summary>
        /// The first line is read but not used, since the header command gets null. After it, only
        /// consecutive ConhecimentoAbortChave lines become commands, and the rest are ignored.
        /// </summary>
        private void FillAbortCommandList()
        {
            //Test if the command list is empty
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            //open reader and go throught the txt
            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();

                CommandList.AddCommand(new CTeAbortHeaderCommand(null));

                line = reader.ReadLine();

                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAbortChave))
                {
                    CommandList.AddCommand(new CTeAbortChaveCommand(line));
                    line = reader.ReadLine();
                }

                CommandList.AddCommand(new CTeAbortFooterCommand(null));
            }

        }

        /// <summary>
        /// The first line is skipped just as in FillAbortCommandList. Then come consecutive
        /// ConhecimentoAjusteChave lines, an optional ConhecimentoAjusteIntegrarStatusFinal line,
        /// and the footer.
        /// </summary>
        private void FillAdjustCommandList()
        {
            //Test if the command list is empty
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            //open reader and go throught the txt
            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();

                CommandList.AddCommand(new CTeAjusteHeaderCommand(null));

                line = reader.ReadLine();

                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAjusteChave))
                {
                    CommandList.AddCommand(new CTeAjusteChaveCommand(line));
                    line = reader.ReadLine();
                }

                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAjusteIntegrarStatusFinal))
                {
                    CommandList.AddCommand(new CTeAjusteIntegrarStatusFinalCommand(line));
                    line = reader.ReadLine();
                }

                CommandList.AddCommand(new CTeAjusteFooterCommand(null));
            }
        }

        /// <summary>
        /// Reads an optional header, then an optional middle record, then at most one DistNSU or
        /// ConsNSU record, in that order. Records out of that order are ignored.
        /// </summary>
        private void FillDFeCommandList()
        {
            //Test if the command list is empty
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            //open reader and go throught the txt
            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();

                if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe300.NotaDFeHeader))
                {
                    CommandList.AddCommand(new CTeDFeHeaderCommand(line));

                    line = reader.ReadLine();
                }

                if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe300.NotaDFeMiddle))
                {
                    CommandList.AddCommand(new CTeDFeMiddleCommand(line));

                    line = reader.ReadLine();
                }

                // DistNSU is checked first, and a ConsNSU record is only used when no DistNSU
                // record is at this position.
                if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe300.NotaDFeDistNSU))
                {
                    CommandList.AddCommand(new CTeDFeDistNSUCommand(line));

                    line = reader.ReadLine();
                }
                else if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe300.NotaDFeConsNSU))
                {
                    CommandList.AddCommand(new CTeDFeConsNSUCommand(line));

                    line = reader.ReadLine();
                }

            }
            // Added even when no record matched, so the list always ends with the DFe footer.
            CommandList.AddCommand(new CTeDFeFooterCommand(null));
        }
        #endregion
    }
}

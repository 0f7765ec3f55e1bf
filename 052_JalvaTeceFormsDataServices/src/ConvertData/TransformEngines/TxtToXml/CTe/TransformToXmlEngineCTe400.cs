/*
 * Turns a delimited CTe text layout into XML for sending, cancelling, inutilization, cancelling an
 * inutilization, situation consult, abort, adjust, DFe distribution and events, and can check that
 * text without producing output. TransformTextToXml and VerifyText both prepare Parans.StringTxt
 * first. One Fill method then reads it record by record, adding commands to the shared CommandList
 * and recording context names through AddContext. The transform path executes those commands into
 * a string. The verify path reports structural errors, runs CommandList.Verify and walks a
 * CTeCheckTree400. Events bypass the command list through VerifyTextEvent, and
 * ExtractDocumentFromTxtEnv cuts one document out of a batch by access key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.DFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Inut;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Event;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Abort;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Sit;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Ajuste;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Trees;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe
{
    public class TransformToXmlEngineCTe400 : AbstractTransformToXmlEngine
    {
        /// <summary>
        /// CurrentDocumentNumber starts as an empty string rather than null.
        /// </summary>
        public TransformToXmlEngineCTe400()
        {
            CurrentDocumentNumber = string.Empty;
        }

        #region Parsing to XML

        // grupo, nome do grupo, tag, descrição do problema

        #region Constants

        private static readonly Int32 _numberLine = 0;
        private static readonly Int32 _idGroup = 1;
        private static readonly Int32 _groupName = 2;
        private static readonly Int32 _tag = 3;
        private static readonly Int32 _description = 4;

        #endregion

        /// <summary>
        /// Produces the XML for one request type. Event returns at once with the result of
        /// VerifyTextEvent. The other supported types fill CommandList and execute it, and an
        /// unsupported type yields an empty string. The string each Fill method returns is not used
        /// on this path; only VerifyText turns it into a TransformError.
        /// </summary>
        public override string TransformTextToXml(TransformEngineEnum type)
        {
            // RemoveSpecialChars rewrites Parans.StringTxt itself, so every later step reads the
            // stripped text, including a later VerifyText call on the same parameters.
            if (Parans.RemoveSpecialCharEnabled)
            {
                RemoveSpecialChars();
            }

            // ReplaceValuesInCDATA is given the splitter and "~" here, and the reverse pair once
            // the XML is built. A splitter inside CDATA content is therefore not read as a field
            // break while records are split.
            Parans.StringTxt = Parans.StringTxt
                .ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            // Events skip the command list. They are built as an object and serialized, so they
            // never reach the switch below; the CDATA separator is put back as their fields are
            // read.
            if (type == TransformEngineEnum.Event)
            {
                // Passing false selects the serialize path, so the event XML is returned and no
                // attribute validation runs.
                return VerifyTextEvent(false);
            }

            // Consult, Abort, Adjust and DFe are handled only here. VerifyText has no case for
            // them, so their text is never structurally checked.
            switch (type)
            {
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
                default:
                    return string.Empty;
            }

            var builder = new StringBuilder();
            // CommandList writes the XML for the commands gathered by the Fill method into
            // builder.
            CommandList.ExecuteCommands(builder);
            
            // The exchange made before parsing is reversed on the finished XML, putting the
            // splitter character back in CDATA values.
            var xml = builder.ToString().ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());
            builder = null;
            
            return xml;
        }

        /// <summary>
        /// Checks the text of one request type and records every problem through CreateError
        /// instead of returning it. Only Event, Send, Canc, CanInu and Inut are checked. Any other
        /// type returns before a check and before Parans.StringTxt is restored.
        /// </summary>
        public override void VerifyText(TransformEngineEnum type)
        {
            if (Parans.RemoveSpecialCharEnabled)
            {
                RemoveSpecialChars();
            }

            Parans.StringTxt = Parans.StringTxt
                .ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            if (type == TransformEngineEnum.Event)
            {
                VerifyTextEvent(true);
            }
            else
            {
                string error;
                switch (type)
                {
                    case TransformEngineEnum.Send:
                        error = FillSendCommandList();
                        break;
                    case TransformEngineEnum.Canc:
                        error = FillCancCommandList();
                        break;
                    case TransformEngineEnum.CanInu:
                        error = FillCanInuCommandList();
                        break;
                    case TransformEngineEnum.Inut:
                        error = FillInutCommandList();
                        break;
                    default:
                        return;

                }
                // Send and CanInu are the only Fill methods here that return a non-empty string,
                // and they do so for a layout problem that stops parsing. The five fields are read
                // back by position, and Convert.ToInt32 parses the line number that the Fill
                // method wrote from NumberLine.
                if (!string.IsNullOrEmpty(error))
                {
                    var splitedError = error.Split(AbstractTransformToXml.Separator);
                    CreateError(new TransformError(Convert.ToInt32(splitedError[_numberLine]),
                                                   splitedError[_idGroup],
                                                   splitedError[_groupName],
                                                   splitedError[_tag],
                                                   splitedError[_description]));
                }
                // Verification still runs after an error string, over whatever commands were added
                // before the Fill method stopped.
                CommandList.Verify();

                // CTeCheckTree400 builds a line tree from the engine's ContextLine, then runs its
                // checks with this engine passed in.
                var check = new CTeCheckTree400();
                check.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);
                check.ExecuteCheck(this);
            }
            // Undoes the exchange made at the start of this method, restoring the splitter in
            // CDATA values of Parans.StringTxt.
            Parans.StringTxt = Parans.StringTxt
                .ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());
        }

        /// <summary>
        /// Strips special characters from the whole input, then restores one accented phrase. The
        /// regex cannot cross a newline, because "." does not match one. It matches from the first
        /// "5000;" through the last ";Prestacao do Servico em Desacordo;" on that line, and that
        /// text is replaced everywhere in StringTxt by its accented copy. For example,
        /// "5000;1;Prestacao do Servico em Desacordo;" becomes "5000;1;Prestação do Serviço em
        /// Desacordo;". The pattern uses a literal ";", not the configured splitter.
        /// </summary>
        private void RemoveSpecialChars()
        {
            Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();

            var subString = Regex.Match(Parans.StringTxt, @"5000;.+;Prestacao do Servico em Desacordo;").Value;
            if (!string.IsNullOrWhiteSpace(subString))
            {
                Parans.StringTxt = Parans.StringTxt.Replace(subString, subString.Replace("Prestacao do Servico em Desacordo", "Prestação do Serviço em Desacordo"));
            }
        }

        /// <summary>
        /// Copies the header, the "11000" record whose last field equals accessKey, and the lines
        /// after it up to the next "10000" or "11000" record. It returns an empty string when no
        /// record matches.
        /// </summary>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            var builderTxtExit = new StringBuilder();
            var txtEnvReader = new StringReader(txtEnv);
            // Everything before the first "11000"+separator in the text is the header copied ahead
            // of the chosen document. If the text has no such occurrence, IndexOf returns -1 and
            // Substring throws ArgumentOutOfRangeException.
            var header = txtEnv.Substring(0, txtEnv.IndexOf("11000" + AbstractTransformToXml.Separator));
            string line;
            do
            {
                // The outer loop ends at the first empty line or at the end of text, so records
                // after a blank line are never searched.
                line = txtEnvReader.ReadLine();
                if (!string.IsNullOrEmpty(line) && line.StartsWith("11000" + AbstractTransformToXml.Separator))
                {
                    // A trailing separator is dropped before splitting so that the last field is
                    // the key itself. With S as separator, "11000SaSKEYS" yields "KEY" last
                    // instead of an empty field.
                    var split = line.Trim().EndsWith(AbstractTransformToXml.Separator.ToString()) ?
                        line.Trim().Remove(line.Trim().Length - 1).Split(AbstractTransformToXml.Separator) :
                        line.Split(AbstractTransformToXml.Separator);

                    var lineKey = split[split.Length - 1].Trim();

                    var accesssKeyToUse = accessKey;

                    // With calcDigitVerifier the last character of both keys is dropped. A
                    // 44-character key then matches a record that differs from it only in its
                    // final check digit. An empty key or record key makes Remove throw
                    // ArgumentOutOfRangeException.
                    if (calcDigitVerifier)
                    {
                        //remove dv
                        accesssKeyToUse = accessKey.Remove(accessKey.Length - 1);
                        lineKey = lineKey.Remove(lineKey.Length - 1);
                    }

                    if (accesssKeyToUse == lineKey)
                    {
                        // The header already ends with the line break that preceded the matched
                        // record, so the record follows on its own line.
                        builderTxtExit.Append(header);
                        builderTxtExit.AppendLine(line);
                        // Copying stops at the next "10000" or "11000" record or at the first
                        // empty line. A blank line inside a document therefore cuts the extract
                        // short.
                        do
                        {
                            line = txtEnvReader.ReadLine();
                            if (!string.IsNullOrEmpty(line) && (line.StartsWith("11000" + AbstractTransformToXml.Separator) || line.StartsWith("10000")))
                            {
                                break;
                            }
                            if (!string.IsNullOrEmpty(line))
                            {
                                builderTxtExit.AppendLine(line);
                            }
                        }
                        while (!string.IsNullOrEmpty(line));
                        // Only the first matching record is extracted; the search stops here.
                        break;
                    }
                }
            }
            while (!string.IsNullOrEmpty(line));
            txtEnvReader.Close();
            
            var exit = builderTxtExit.ToString();
            builderTxtExit = null;
            
            return exit;
        }

        /// <summary>
        /// Builds the Send command list from a CTe header record, an idLote record and one
        /// ConhecimentoCommand per document block, closed by an enviCTe footer. The first layout
        /// problem is returned as an error string in the five-field format read by VerifyText. A
        /// thrown exception is recorded through CreateError, and null is returned.
        /// </summary>
        private string FillSendCommandList()
        {
            try
            {
                // A list that already holds commands, for example from an earlier VerifyText call
                // on this engine, is reused as it stands and the text is not parsed again.
                if (!CommandList.Empty)
                {
                    return null;
                }
                var builder = new StringBuilder();

                //eliminar espaços em branco
                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    // RemoveEmptySpaces output replaces Parans.StringTxt, so the filtered text is
                    // also what later calls read.
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                using (var txtEnv = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(txtEnv);
                    // aux keeps the first record for the footer test after the block loop.
                    var aux = line;
                    if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.CTe))
                    {
                        CommandList.AddCommand(new EnviCTeHeaderCommand(line));
                        line = ReadLineWithCont(txtEnv);

                        AddContext(AbstractTransformToXmlCTe400.CTe);

                        if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.CTeIdLote))
                        {
                            CommandList.AddCommand(new CTeLoteCommand(line));
                            line = ReadLineWithCont(txtEnv);

                            AddContext(AbstractTransformToXmlCTe400.CTeIdLote);
                        }
                        else
                        {
                            var indexSplit = 0;
                            // If the text ends right after the header, line is null here. Split
                            // then throws NullReferenceException, and the catch below records a
                            // generic format error instead of this message.
                            var splitted = line.Split(AbstractTransformToXml.Separator);
                            // The fields are the line number, the unexpected record id, group
                            // "<enviCTe>", tag "idLote" and a description naming the expected lote
                            // record.
                            return (NumberLine.ToString() + AbstractTransformToXml.Separator +
                                    splitted[indexSplit] + AbstractTransformToXml.Separator +
                                    "<enviCTe>" + AbstractTransformToXml.Separator +
                                    "idLote" + AbstractTransformToXml.Separator +
                                    "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe400.CTeIdLote);
                        }
                    }
                    else
                    {
                        // The group-id and tag fields are left empty here.
                        return (NumberLine.ToString() + AbstractTransformToXml.Separator +
                                    AbstractTransformToXml.Separator +
                                    "<CTe>" + AbstractTransformToXml.Separator +
                                    AbstractTransformToXml.Separator +
                                    "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe400.CTe);
                    }
                    //foreach de CTes
                    do
                    {
                        //add knowledge
                        if (line == null || !(line.StartsWith(AbstractTransformToXmlCTe400.Conhecimento) || line.StartsWith(AbstractTransformToXmlCTe400.DadosAdic)))
                        {
                            if (string.IsNullOrEmpty(line))
                            {
                                return (NumberLine.ToString() + AbstractTransformToXml.Separator +
                                        AbstractTransformToXml.Separator +
                                        "<CTe>" + AbstractTransformToXml.Separator +
                                        AbstractTransformToXml.Separator +
                                        "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe400.Conhecimento);
                            }

                            var indexSplit = 0;
                            var splitted = line.Split(AbstractTransformToXml.Separator);
                            return (NumberLine.ToString() + AbstractTransformToXml.Separator +
                                    splitted[indexSplit] + AbstractTransformToXml.Separator +
                                    "<CTe>" + AbstractTransformToXml.Separator +
                                    AbstractTransformToXml.Separator +
                                    "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe400.Conhecimento);
                        }

                        // The builder is cleared and reused for each block.
                        builder.Length = 0;
                        // A block runs until the next Conhecimento record or the end of text, so a
                        // DadosAdic record met inside it stays part of the current block. Lines
                        // here come from txtEnv.ReadLine rather than ReadLineWithCont.
                        do
                        {
                            builder.Append(line).Append(Environment.NewLine);
                            line = txtEnv.ReadLine();
                        } while (line != null && !line.StartsWith(AbstractTransformToXmlCTe400.Conhecimento));


                        // The whole block, each record followed by Environment.NewLine, is handed
                        // to one ConhecimentoCommand together with the engine.
                        CommandList.AddCommand(new ConhecimentoCommand(builder.ToString(), CommandList.Engine));
                    }
                    while (line != null);

                    // This is reached only after the reader is exhausted and a CTe header was
                    // found, so the enviCTe footer closes the batch.
                    if (string.IsNullOrEmpty(line) && aux.StartsWith(AbstractTransformToXmlCTe400.CTe))
                        CommandList.AddCommand(new EnviCTeFooterCommand(null));
                }
                return null;
            }
            catch (Exception ex)
            {
                // The exception message goes into the last TransformError field. The position is
                // whatever NumberLine held when parsing failed.
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Builds one cancellation group per ConhecimentoCanc record. Each group holds a header,
        /// the ConhecimentoCancInf record, an optional DadosAdic group with its B2B and B2B
        /// directory records, an optional TempoLimite record, then signature and footer commands.
        /// An unexpected record is skipped if its id has five characters and IsConnectorSrv is
        /// false; otherwise an error is recorded and parsing stops. The method returns null on
        /// every path, so no error string reaches VerifyText.
        /// </summary>
        private string FillCancCommandList()
        {
            try
            {
                if (!CommandList.Empty)
                {
                    return null;
                }

                //eliminar espaços em branco
                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                using (var txtEnv = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(txtEnv);
                
                    while (!string.IsNullOrEmpty(line))
                    {
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoCanc))
                        {
                            CommandList.AddCommand(new CTeCancHeaderCommand(line));
                            // Every context this method records carries the suffix "C"; the
                            // inutilization and cancel-of-inutilization builders use "I" and "CI".
                            AddContext(AbstractTransformToXmlCTe400.ConhecimentoCanc + "C");
                            //infcanc
                            line = ReadLineWithCont(txtEnv);
                            if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoCancInf))
                            {
                                CommandList.AddCommand(new CTeCancInfCommand(line));
                                AddContext(AbstractTransformToXmlCTe400.ConhecimentoCancInf + "C");
                                //dadosAdic
                                line = ReadLineWithCont(txtEnv);

                                if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.DadosAdic))
                                {
                                    //Grupo DadosAdicionais do Conhecimento de Cancelamento
                                    CommandList.AddCommand(new CTeDadosAdicHeaderCommand(line));
                                    AddContext(AbstractTransformToXmlCTe400.DadosAdic + "C");
                            
                                    line = ReadLineWithCont(txtEnv);
                                    // Any number of consecutive B2B records may follow the
                                    // DadosAdic header.
                                    while (line != null && (line.StartsWith(AbstractTransformToXmlCTe400.DadosAdicB2B)))
                                    {
                                        CommandList.AddCommand(new CTeDadosAdicB2BCommand(line));
                                        AddContext(AbstractTransformToXmlCTe400.DadosAdicB2B + "C");
                                        line = ReadLineWithCont(txtEnv);
                                    }

                                    //b2b-url-E(Endereco onde a URL PDF será incluído)   
                                    const Int32 maxEventNumberB2B = 10;
                                    // Directory records are counted. Once more than 10 have been
                                    // read, each further one adds a TransformError, yet every
                                    // record is still turned into a command. With 12 records,
                                    // errors are raised for the 11th and the 12th.
                                    var numberLoop = 0;
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe400.DadosAdicB2BDirectory))
                                    {
                                        CommandList.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                        AddContext(AbstractTransformToXmlCTe400.DadosAdicB2BDirectory + "C");

                                        line = ReadLineWithCont(txtEnv);
                                        numberLoop++;
                                        if (maxEventNumberB2B < numberLoop)
                                        {
                                            CreateError(new TransformError(NumberLine, String.Empty, "<B2BPDFDirectory>", String.Empty,
                                                                        String.Format(ChainsConstants.msgLimitLoop, maxEventNumberB2B.ToString()),
                                                                        String.Empty));
                                        }
                                    }

                                    // The DadosAdic footer always follows its header and receives
                                    // the record that ended the group, which may be null.
                                    CommandList.AddCommand(new CTeDadosAdicFooterCommand(line));
                                }

                                //opcional
                                if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoCancTempoLimite))
                                {
                                    CommandList.AddCommand(new CTeCancTempoLimiteCommand(line));
                                    AddContext(AbstractTransformToXmlCTe400.ConhecimentoCancTempoLimite + "C");
                                    line = ReadLineWithCont(txtEnv);
                                }

                            }
                            else
                            {
                                // When the CancInf record is missing, a record with a
                                // five-character id is stored as a context and skipped. The
                                // signature and footer are still added for this group. If the text
                                // ended after the header, line is null, Split throws and the catch
                                // records a format error.
                                var splitted = line.Split(AbstractTransformToXml.Separator)[0];
                                if (IsConnectorSrv || splitted.Length != 5)
                                {
                                    CreateError(new TransformError(NumberLine, "", "<infCanc>", "", "Arquivo com Formação Incorreta", ""));
                                    break;
                                }
                                else
                                {
                                    // The context name is the record id, meaning the text before
                                    // the first separator, or the whole line when it has no
                                    // separator.
                                    var index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);
                                    AddContext(line.Substring(0, index) + "C");
                                    line = ReadLineWithCont(txtEnv);
                                }
                            }
                            

                            //signature
                            CommandList.AddCommand(new CTeSignatureOthersCommand(null));

                            CommandList.AddCommand(new CTeCancFooterCommand(null));
                        }
                        else
                        {
                            // Outside a group, the same five-character rule decides between
                            // skipping an unknown record and stopping with an error.
                            var splitted = line.Split(AbstractTransformToXml.Separator)[0];
                            if (IsConnectorSrv || splitted.Length != 5)
                            {
                                CreateError(new TransformError(NumberLine, "", "<cancCTe>", "", "Arquivo com Formação Incorreta", ""));
                                break;
                            }
                            else
                            {
                                var index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);
                                AddContext(line.Substring(0, index) + "C");
                                line = ReadLineWithCont(txtEnv);
                            }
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
        /// Builds one inutilization group per ConhecimentoInut record: a header, the
        /// ConhecimentoInutInf record, then signature and footer commands. Contexts carry the
        /// suffix "I". Unexpected records follow the same skip-or-stop rule as in cancellation, and
        /// the method returns null on every path.
        /// </summary>
        private string FillInutCommandList()
        {
            try
            {
                if (!CommandList.Empty)
                {
                    return null;
                }
                //eliminar espaços em branco
                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                using (var txtEnv = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(txtEnv);

                    while(!string.IsNullOrEmpty(line))
                    {
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoInut))
                        {
                            CommandList.AddCommand(new CTeInutHeaderCommand(line));
                            AddContext(AbstractTransformToXmlCTe400.ConhecimentoInut + "I");

                            line = ReadLineWithCont(txtEnv);
                            //infinut
                            if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoInutInf))
                            {
                                CommandList.AddCommand(new CTeInutInfCommand(line));
                                AddContext(AbstractTransformToXmlCTe400.ConhecimentoInutInf + "I");
                                line = ReadLineWithCont(txtEnv);
                            }
                            else
                            {
                                // A missing InutInf record is handled like a missing CancInf
                                // record: a five-character id is stored as a context and skipped,
                                // and the group is still closed with signature and footer.
                                var splitted = line.Split(AbstractTransformToXml.Separator)[0];
                                if (IsConnectorSrv || splitted.Length != 5)
                                {
                                    CreateError(new TransformError(NumberLine, "", "<infInut>", "", "Arquivo com Formação Incorreta", ""));
                                    break;
                                }
                                else
                                {
                                    var index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);
                                    AddContext(line.Substring(0, index) + "I");
                                    line = ReadLineWithCont(txtEnv);
                                }
                            }


                            //signature
                            CommandList.AddCommand(new CTeSignatureOthersCommand(null));

                            //footer
                            CommandList.AddCommand(new CTeInutFooterCommand(null));
                        }
                        else
                        {
                            // Outside a group, an unknown record is skipped only when its id has
                            // five characters and IsConnectorSrv is false.
                            var splitted = line.Split(AbstractTransformToXml.Separator)[0];
                            if (IsConnectorSrv || splitted.Length != 5)
                            {
                                CreateError(new TransformError(NumberLine, "", "<inutCTe>", "", "Arquivo com Formação Incorreta", ""));
                                break;
                            }
                            else
                            {
                                var index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);
                                AddContext(line.Substring(0, index) + "I");
                                line = ReadLineWithCont(txtEnv);
                            }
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
        /// Validates event text with VerifyCTeEvent. When that finds no errors, the text is
        /// converted into a CTeEventVO, its keys and default fields are adjusted, and its
        /// attributes are validated if hasToValidate is set. With hasToValidate false the object is
        /// serialized to XML, even when errors left it unfilled; with true an empty string is
        /// returned.
        /// </summary>
        private string VerifyTextEvent(bool hasToValidate)
        {
            // Every line is kept, including empty ones, because the validator and converter work
            // on the whole line array.
            var lines = new List<string>();
            using (var reader = new StringReader(Parans.StringTxt))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }
            var linesArray = lines.ToArray();

            var verify = new VerifyCTeEvent();
            verify.ErrorList.Clear();
            verify.Lines = linesArray;
            verify.Validate();

            var eventVO = new CTeEventVO();

            if (verify.ErrorList.Count == 0)
            {
                //Do the Transform
                var convert = new ConvertCTeEvent();
                // RemoveSpacesEmpty is passed to the converter instead of being applied to
                // StringTxt. Conversion errors go into the same ErrorList read below.
                convert.ConvertTxtToEventVO(linesArray, eventVO, verify.ErrorList, Parans.RemoveSpacesEmpty);

                //Calcular digito verificador
                if (Parans.CalcDigitVerifier)
                {
                    var inf = eventVO.infEvento;
                    if (inf != null)
                    {
                        // Only a 44-character chCTe is corrected. Its first 43 characters are kept
                        // and the CheckVerifierDigit result becomes the last one; other lengths
                        // are left untouched.
                        if (inf.chCTe != null && inf.chCTe.Length == 44)
                        {
                            var dv = inf.chCTe.Substring(0, 43).CheckVerifierDigit();

                            var str = new StringBuilder(inf.chCTe.Substring(0, 43));
                            str.Append(dv);
                            inf.chCTe = str.ToString();
                        }

                        // In an id of at least 54 characters, characters 8 through 51 are taken as
                        // the 44-character key. For a 54-character id, Substring(8, 44) covers
                        // positions 8 to 51 and Substring(52) the final two characters.
                        if (inf.id != null && inf.id.Length >= 54)
                        {
                            var groups = new[] {
                                inf.id.Substring(2,  6),
                                inf.id.Substring(8, 44),
                                inf.id.Substring(52                      )
                            };

                            var dv = groups[1].Substring(0, 43).CheckVerifierDigit();
                            // Replace swaps every occurrence of the old key inside id, not only
                            // the one at position 8.
                            inf.id = inf.id.Replace(groups[1], groups[1].Substring(0, 43) + dv);
                        }
                    }
                    eventVO.infEvento = inf;
                }

                // Only empty or missing values are filled. versao and detEvento.versao take
                // AutomaticVersion, and tpAmb takes AutomaticTpAmb.
                if (Parans.InsertAutomaticFields)
                {
                    if (string.IsNullOrEmpty(eventVO.versao))
                    {
                        eventVO.versao = Parans.AutomaticVersion;
                    }
                    if (eventVO.infEvento != null)
                    {
                        if (string.IsNullOrEmpty(eventVO.infEvento.tpAmb))
                        {
                            eventVO.infEvento.tpAmb = Parans.AutomaticTpAmb;
                        }

                        if (eventVO.infEvento.detEvento != null)
                        {
                            // Handling detEvento as dynamic lets versao be read and set on
                            // whatever runtime type it holds. A type without a versao member makes
                            // the runtime binder throw RuntimeBinderException, which is not caught
                            // here.
                            dynamic detEvento = eventVO.infEvento.detEvento;
                            if (string.IsNullOrEmpty(detEvento.versao))
                            {
                                detEvento.versao = Parans.AutomaticVersion;
                            }
                            eventVO.infEvento.detEvento = detEvento;
                        }
                    }
                }

                if (hasToValidate)
                {
                    // Attribute validation runs only on an object whose text passed validation
                    // before conversion.
                    verify.ValidateAttributes(typeof(CTeEventVO), eventVO);
                }
            }

            // Errors from text validation, conversion and attribute checks are each passed to
            // CreateError.
            if (verify.ErrorList.Count != 0)
            {
                foreach (var error in verify.ErrorList)
                {
                    CreateError(error);
                }
            }
            if (!hasToValidate)
            {
                // The object is serialized without namespaces, and the result is passed to
                // InsertXmlnsCTeTags.
                var xml = eventVO.SerializeWithoutNamespace();
                xml = DataServiceHelper.InsertXmlnsCTeTags(xml);

                // Parans.Signature selects the helper: InsertAssign and RemoveAssing each pick
                // one, and any other value leaves the serialized XML unchanged.
                if (Parans.Signature == SignatureState.InsertAssign)
                {
                    xml = DataServiceHelper.InsertSignature(xml);
                }
                else if (Parans.Signature == SignatureState.RemoveAssing)
                {
                    xml = DataServiceHelper.RemoveSignature(xml);
                }
                
                // Whitespace between a ">" and the next "<" is removed, so "</a>\r\n  <b>" becomes
                // "</a><b>"; whitespace inside text values stays.
                var regex = new Regex(@">\s*<");
                xml = regex.Replace(xml, "><");

                return xml;
            }
            

            return string.Empty;
        }

        /// <summary>
        /// Builds cancel-of-inutilization groups. Each group holds a CanInu record, an optional
        /// DadosAdic group with B2B and B2B directory records, an optional TempoLimite record and a
        /// footer; no signature command is added. Unlike the cancellation and inutilization
        /// builders, the first unexpected record always ends parsing with a returned error string.
        /// A TransformError is recorded in addition when its id is not five characters long or
        /// IsConnectorSrv is set.
        /// </summary>
        private string FillCanInuCommandList()
        {
            try
            {
                if (!CommandList.Empty)
                {
                    return null;
                }

                //eliminar espaços em branco
                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                using (var txtEnv = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(txtEnv);

                    // The loop stops only at null, so an empty string read here falls to the else
                    // branch below.
                    while (line != null)
                    {
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoCanInu))
                        {
                            CommandList.AddCommand(new CTeCanInuCommand(line));
                            AddContext(AbstractTransformToXmlCTe400.ConhecimentoCanInu + "CI");
                            line = ReadLineWithCont(txtEnv);

                            //dadosAdic
                            if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.DadosAdic))
                            {
                                //Grupo DadosAdicionais do Conhecimento de Cancelamento de Inutilização
                                CommandList.AddCommand(new CTeDadosAdicHeaderCommand(line));
                                AddContext(AbstractTransformToXmlCTe400.DadosAdic + "CI");

                                line = ReadLineWithCont(txtEnv);
                                while (line != null && (line.StartsWith(AbstractTransformToXmlCTe400.DadosAdicB2B)))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicB2BCommand(line));
                                    AddContext(AbstractTransformToXmlCTe400.DadosAdicB2B + "CI");
                                    line = ReadLineWithCont(txtEnv);
                                }

                                //b2b-url-E(Endereco onde a URL PDF será incluído)   
                                const Int32 maxEventNumberB2B = 10;
                                // The same limit as in cancellation applies: every directory
                                // record after the 10th adds an error but is still turned into a
                                // command.
                                var numberLoop = 0;
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe400.DadosAdicB2BDirectory))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                    AddContext(AbstractTransformToXmlCTe400.DadosAdicB2BDirectory + "CI");

                                    line = ReadLineWithCont(txtEnv);
                                    numberLoop++;
                                    if (maxEventNumberB2B < numberLoop)
                                    {
                                        CreateError(new TransformError(NumberLine, String.Empty, "<B2BDirectory>", String.Empty,
                                                                       String.Format(ChainsConstants.msgLimitLoop, maxEventNumberB2B.ToString()),
                                                                       String.Empty));
                                    }
                                }

                                CommandList.AddCommand(new CTeDadosAdicFooterCommand(line));
                            }

                            //opcional
                            if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoCancTempoLimite))
                            {
                                CommandList.AddCommand(new CTeCancTempoLimiteCommand(line));
                                AddContext(AbstractTransformToXmlCTe400.ConhecimentoCancTempoLimite + "CI");
                                line = ReadLineWithCont(txtEnv);
                            }
                            // Each CanInu group is closed with its own footer.
                            CommandList.AddCommand(new CTeCanInuFooterCommand(null));

                        }
                        else
                        {
                            var splitted = line.Split(AbstractTransformToXml.Separator)[0];
                            if (IsConnectorSrv || splitted.Length != 5)
                            {
                                // This TransformError uses "0" as its group id.
                                CreateError(new TransformError(NumberLine, "0", "<cteCancInut>", "", "Arquivo com Formação Incorreta", ""));
                            }

                            var index = line.IndexOf(AbstractTransformToXml.Separator) < 0 ? line.Length : line.IndexOf(AbstractTransformToXml.Separator);
                            // The fields are the line number, the unexpected record id, an empty
                            // group name, an empty tag and a description naming the expected
                            // CanInu record.
                            return (NumberLine.ToString() + AbstractTransformToXml.Separator +
                                    line.Substring(0, index) + AbstractTransformToXml.Separator +                            
                                    AbstractTransformToXml.Separator +
                                    AbstractTransformToXml.Separator +
                                    "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe400.ConhecimentoCanInu);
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
        /// The first line is taken as the header without checking its id. Consecutive
        /// ConhecimentoDataSit records follow, then at most one TpAmb record, and the remaining
        /// lines are ignored. The footer is added even for empty text. There is no try/catch here,
        /// so an exception reaches the caller.
        /// </summary>
        private void FillConsultCommandList()
        {
            if (!CommandList.Empty)
            {
                return;
            }

            //eliminar espaços em branco
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (var txtEnv = new StringReader(Parans.StringTxt))
            {
                // Lines are read with plain ReadLine here, not ReadLineWithCont.
                var line = txtEnv.ReadLine();
                CommandList.AddCommand(new CTeSitHeaderCommand(line));

                line = txtEnv.ReadLine();
                while (line != null && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoDataSit))
                {
                    CommandList.AddCommand(new CTeSitCommand(line));
                    line = txtEnv.ReadLine();
                }

                if (line != null && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoDataSitTpAmb))
                {
                    CommandList.AddCommand(new CTeSitMiddleCommand(line));
                    line = txtEnv.ReadLine();
                }
                
            }

            CommandList.AddCommand(new CTeSitFooterCommand(null));
        }


        /// <summary>
        /// The first line is read and discarded, and the header command gets null. Consecutive
        /// AbortChave records follow, and reading stops at the first other record before the footer
        /// is added.
        /// </summary>
        private void FillAbortCommandList()
        {
            if (!CommandList.Empty)
            {
                return;
            }

            //eliminar espaços em branco
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (var txtEnv = new StringReader(Parans.StringTxt))
            {
                var line = txtEnv.ReadLine();
                CommandList.AddCommand(new CTeAbortHeaderCommand(null));

                line = txtEnv.ReadLine();
                while (line != null && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoAbortChave))
                {
                    CommandList.AddCommand(new CTeAbortChaveCommand(line));
                    line = txtEnv.ReadLine();
                }
                CommandList.AddCommand(new CTeAbortFooterCommand(null));
            }
        }

        /// <summary>
        /// The first line is read and discarded. Consecutive AjusteChave records follow, then at
        /// most one IntegrarStatusFinal record, and the footer closes the list. Later lines are
        /// ignored.
        /// </summary>
        private void FillAdjustCommandList()
        {
            if (!CommandList.Empty)
            {
                return;
            }

            //eliminar espaços em branco
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (var txtEnv = new StringReader(Parans.StringTxt))
            {
                var line = txtEnv.ReadLine();
                CommandList.AddCommand(new CTeAjusteHeaderCommand(null));

                line = txtEnv.ReadLine();
                while (line != null && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoAjusteChave))
                {
                    CommandList.AddCommand(new CTeAjusteChaveCommand(line));
                    line = txtEnv.ReadLine();
                }
                
                if (line != null && line.StartsWith(AbstractTransformToXmlCTe400.ConhecimentoAjusteIntegrarStatusFinal))
                {
                    CommandList.AddCommand(new CTeAjusteIntegrarStatusFinalCommand(line));
                    line = txtEnv.ReadLine();
                }
                CommandList.AddCommand(new CTeAjusteFooterCommand(null));
            }
        }

        /// <summary>
        /// The header and middle records are each optional, followed by at most one of DistNSU or
        /// ConsNSU, with DistNSU tested first. Whitespace-only lines count as absent. The footer is
        /// added even when no record matched.
        /// </summary>
        private void FillDFeCommandList()
        {
            if (!CommandList.Empty)
            {
                return;
            }

            //eliminar espaços em branco
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (var txtEnv = new StringReader(Parans.StringTxt))
            {
                var line = txtEnv.ReadLine();

                if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe400.NotaDFeHeader))
                {
                    CommandList.AddCommand(new CTeDFeHeaderCommand(line));
                    line = txtEnv.ReadLine();
                }

                if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe400.NotaDFeMiddle))
                {
                    CommandList.AddCommand(new CTeDFeMiddleCommand(line));
                    line = txtEnv.ReadLine();
                }

                if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe400.NotaDFeDistNSU))
                {
                    CommandList.AddCommand(new CTeDFeDistNSUCommand(line));
                    line = txtEnv.ReadLine();
                }
                else if (!String.IsNullOrWhiteSpace(line) && line.StartsWith(AbstractTransformToXmlCTe400.NotaDFeConsNSU))
                {
                    CommandList.AddCommand(new CTeDFeConsNSUCommand(line));
                    line = txtEnv.ReadLine();
                }
                
            }

            CommandList.AddCommand(new CTeDFeFooterCommand(null));
        }

        #endregion Parsing to XML
    }
}

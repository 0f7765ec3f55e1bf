/*
 * Turns semicolon-style delimited text records, held in Parans.StringTxt, into XML, or checks that
 * text and records errors instead. TransformTextToXml and VerifyText share one path: optionally
 * strip special characters, swap the splitter character inside CDATA for "~", then let one
 * Fill*CommandList method parse the text line by line into commands on the shared CommandList.
 * After that, TransformTextToXml executes the commands into a StringBuilder, while VerifyText runs
 * CommandList.Verify and a check tree built from the contexts gathered by AddContext. Event input
 * skips the command list: VerifyTextEvent validates it, converts it into a CTeEventVO, fixes check
 * digits and defaults, and serializes it. ExtractDocumentFromTxtEnv works on its own, cutting one
 * document out of a multi-document text by its access key.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.Extensions;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.Filters;
using JalvaTec.eForms.DataServices.ConvertData.Descriptors;
using JalvaTec.eForms.DataServices.ConvertData.Descriptors.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Sit;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Abort;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Ajuste;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.DFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.Trees;
using JalvaTec.eForms.DataServices.Extensions.Helper;

using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Event;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp
{
    public class TransformToXmlEngineCTeSimp400 : AbstractTransformToXmlEngine
    {
        #region Constants

        private readonly static int _numberLine = 0;
        private readonly static int _idGroup = 1;
        private readonly static int _groupName = 2;
        private readonly static int _tag = 3;
        private readonly static int _description = 4;

        #endregion

        /// <summary>
        /// CurrentDocumentNumber starts as an empty string rather than null.
        /// </summary>
        public TransformToXmlEngineCTeSimp400()
        {
            CurrentDocumentNumber = string.Empty;
        }

        #region AbstractTransform Members

        /// <summary>
        /// Produces the XML for the given engine type, or an empty string for types with no fill
        /// method. Errors found while filling are not returned here. Any error string from the
        /// Send, Canc or CanInu fill methods is dropped, unlike in VerifyText.
        /// </summary>
        public override string TransformTextToXml(TransformEngineEnum type)
        {
            // Stripping runs before the CDATA swap, so it also sees the original splitter
            // characters.
            if (Parans.RemoveSpecialCharEnabled)
            {
                RemoveSpecialChars();
            }

            #region + REPLACE ~ -> °

            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            #endregion

            // Events return the serialized event XML straight from VerifyTextEvent. No commands
            // are built and no reverse CDATA swap runs on this path.
            if (type == TransformEngineEnum.Event)
                return VerifyTextEvent(false);

            // Each fill method appends commands to CommandList from Parans.StringTxt. If the list
            // already holds commands, the fill method leaves it as it is.
            switch (type)
            {
                case TransformEngineEnum.Send:
                    FillSendCommandList();
                    break;
                case TransformEngineEnum.Canc:
                    FillCancCommandList();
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

            StringBuilder sb = new StringBuilder();
            // Each command writes its part of the XML into sb, in the order the fill method added
            // them.
            CommandList.ExecuteCommands(sb);

            #region + REPLACE ° -> ~

            string result = sb.ToString().ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());

            #endregion

            sb = null;
            return result;
        }

        /// <summary>
        /// Runs the same parsing as TransformTextToXml but only records errors through CreateError.
        /// Only the Send, Canc, CanInu and Event types are checked here. Any other type returns at
        /// once.
        /// </summary>
        public override void VerifyText(TransformEngineEnum type)
        {
            //Remove special caracters
            if (Parans.RemoveSpecialCharEnabled)
            {
                RemoveSpecialChars();
            }

            #region + REPLACE ~ -> °

            // This swap must match the one in TransformTextToXml, because the commands and the
            // check tree read the swapped text.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            #endregion

            if (type == TransformEngineEnum.Event)
            {
                //Evento CTe
                VerifyTextEvent(true);
            }
            else
            {
                // The fill method's return value is null when parsing succeeded. Otherwise it is a
                // Separator-delimited error whose fields follow the index constants above.
                string command;

                switch (type)
                {
                    case TransformEngineEnum.Send:
                        command = FillSendCommandList();
                        break;
                    case TransformEngineEnum.Canc:
                        command = FillCancCommandList();
                        break;
                    case TransformEngineEnum.CanInu:
                        command = FillCanInuCommandList();
                        break;
                    default:
                        return;
                }

                // The error string is split and turned into a TransformError. Convert.ToInt32
                // requires the first field to be the numeric NumberLine that the fill methods put
                // there.
                if (!string.IsNullOrEmpty(command))
                {
                    string[] infoSplit = command.Split(Separator);
                    CreateError(new TransformError(Convert.ToInt32(infoSplit[_numberLine]), infoSplit[_idGroup],
                        infoSplit[_groupName], infoSplit[_tag], infoSplit[_description]));
                }

                // Verification runs even when an error string was returned, over whatever commands
                // were added before parsing stopped.
                CommandList.Verify();

                CTeSimpCheckTree400 tree = new CTeSimpCheckTree400();
                // The check tree is built from the context lines gathered by AddContext during
                // filling. These carry suffixes such as "C" or "CI" that mark the kind of
                // document.
                tree.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);
                tree.ExecuteCheck(this);
            }

            #region + REPLACE ° -> ~

            // Restores the original splitter inside CDATA in Parans.StringTxt, which the fill
            // methods may also have rewritten through the empty-space filter.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());

            #endregion

        }

        #endregion

        #region Private Methods

        #region TransformationMethods

        /// <summary>
        /// Removes special characters from the whole text, then puts the accents back in one known
        /// phrase on a record that starts with "5000;".
        /// </summary>
        private void RemoveSpecialChars()
        {
            Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();
            // The regex uses a literal ";" rather than Separator. Because ".+" is greedy and does
            // not cross line breaks, the match runs to the last occurrence of the phrase followed
            // by ";" on the first matching line. The result is an empty string when nothing
            // matches.
            string s = Regex.Match(
                Parans.StringTxt,
                "5000;.+;Prestacao do Servico em Desacordo;").Value;

            //tratamento especial para o caracter ç, contido em Prestação de Serviço.
            if(!string.IsNullOrWhiteSpace(s))
            {
                // Every occurrence of the matched text is replaced, not only the first. For
                // example, "5000;x;Prestacao do Servico em Desacordo;" becomes the same record
                // with the accented phrase.
                Parans.StringTxt = Parans.StringTxt.Replace(
                    s,
                    s.Replace("Prestacao do Servico em Desacordo", "Prestação do Serviço em Desacordo"));
            }
        }

        /// <summary>
        /// Returns the header text followed by the one "11000" document whose last field matches
        /// accessKey. The document runs up to the next "11000" line or the first blank line. The
        /// result is an empty string when no key matches.
        /// </summary>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            StringBuilder sb = new StringBuilder();
            StringReader reader = new StringReader(txtEnv);

            // The header is everything before the first "11000" plus separator in the text. If no
            // such marker exists, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            string headerData = txtEnv.Substring(0, txtEnv.IndexOf("11000" + AbstractTransformToXml.Separator));

            string line;
            do
            {
                line = reader.ReadLine();
                // In a do-while loop, continue jumps to the loop condition. An empty line
                // therefore ends the search instead of being skipped.
                if (string.IsNullOrEmpty(line)) continue;
                if (line.StartsWith("11000" + AbstractTransformToXml.Separator))
                {
                    // A trailing separator is removed first, so that the last field is the access
                    // key rather than an empty string. For example, "11000;a;KEY;" gives "KEY".
                    string[] lineSplit = line.Trim().EndsWith(AbstractTransformToXml.Separator.ToString()) ? line.Trim().Remove(line.Trim().Length - 1).Split(AbstractTransformToXml.Separator) : line.Split(AbstractTransformToXml.Separator);
                    string accessKeyTxtEnv = lineSplit[lineSplit.Length - 1].Trim();

                    string accessKeyTmp = accessKey;
                    // With calcDigitVerifier, both keys drop their last character. Two 44-digit
                    // keys that differ only in the check digit then match.
                    if (calcDigitVerifier)
                    {
                        accessKeyTmp = accessKey.Remove(accessKey.Length - 1);
                        accessKeyTxtEnv = accessKeyTxtEnv.Remove(accessKeyTxtEnv.Length - 1);
                    }
                    if (accessKeyTmp == accessKeyTxtEnv)
                    {
                        // The header is emitted once, right before the matched "11000" line.
                        sb.Append(headerData);
                        sb.AppendLine(line);
                        // Copies the matched document's lines. A new "11000" line breaks out
                        // without being copied. An empty line or the end of the text ends the loop
                        // through its condition.
                        do
                        {
                            line = reader.ReadLine();
                            if (!string.IsNullOrEmpty(line) && line.StartsWith("11000" + AbstractTransformToXml.Separator))
                            {
                                break;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(line))
                                {
                                    sb.AppendLine(line);
                                }
                            }
                        } while (!string.IsNullOrEmpty(line));
                        // Only the first matching document is extracted. This break leaves the
                        // outer search.
                        break;
                    }
                }
            } while (!string.IsNullOrEmpty(line));
            reader.Close();
            string result = sb.ToString();
            sb = null;
            return result;
        }

        /// <summary>
        /// Builds the send commands. The first line must be the InfCTe header, and the lines after
        /// it form one or more groups, each ending just before the next ConhecimentoIde line. Each
        /// group becomes one ConhecimentoCommand that shares CommandList.Engine. The method returns
        /// null on success, or an error string for VerifyText. Exceptions are recorded with
        /// CreateError, and the method then returns null.
        /// </summary>
        private string FillSendCommandList()
        {
            try
            {
                // A list that was already filled is not parsed again. VerifyText and
                // TransformTextToXml on the same instance therefore reuse the first parse.
                if (!CommandList.Empty)
                    return null;

                var sb = new StringBuilder();

                // The filter rewrites Parans.StringTxt itself, so the later CDATA restore works on
                // the filtered text.
                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    string line = ReadLineWithCont(reader);
                    if (!string.IsNullOrEmpty(line) && line.StartsWith(InfCTe))
                    {
                        CommandList.AddCommand(new CTeHeaderCommand(line));
                        line = ReadLineWithCont(reader);
                        AddContext(InfCTe);
                    }
                    else
                    {
                        // Error string with an empty group-id field, "<CTeSimp>" as group name, an
                        // empty tag and the message. This yields five fields when split.
                        return NumberLine + Separator.ToString() +
                               Separator.ToString() + "<CTeSimp>" + Separator.ToString() +
                               Separator + "Incorreto. Esperando por um registro ID " + InfCTe;
                    }

                    do
                    {
                        // A group may start with ConhecimentoIde, or with DadosAdic only as its
                        // first line. A null or empty line here means the header had nothing after
                        // it.
                        if (line == null || (!line.StartsWith(ConhecimentoIde) && !line.StartsWith(DadosAdic)))
                        {
                            if (string.IsNullOrEmpty(line))
                            {
                                return NumberLine + Separator.ToString() + Separator.ToString() + "<ide>" +
                                       Separator.ToString() + Separator +
                                       "Incorreto. Esperando por um registro ID " + ConhecimentoIde;
                            }
                            var index = 0;
                            var exLine = line.Split(Separator);
                            // The record id of the offending line, which is its first field, goes
                            // into the group-id slot of the error string.
                            return NumberLine + Separator.ToString() + exLine[index] + Separator.ToString() + "<ide>" +
                                   Separator.ToString() + Separator + "Incorreto. Esperando por um registro ID " +
                                   ConhecimentoIde;
                        }

                        // Clears the buffer so that each group's text is built separately.
                        sb.Length = 0;
                        sb.Append(line).Append(Environment.NewLine);
                        while (true)
                        {
                            // This inner loop reads with plain ReadLine rather than
                            // ReadLineWithCont. It collects lines, including DadosAdic ones, until
                            // the next ConhecimentoIde. That line stays in line and opens the next
                            // group.
                            line = reader.ReadLine();
                            if (line == null || line.StartsWith(ConhecimentoIde)) break;
                            sb.Append(line).Append(Environment.NewLine);
                        }
                        CommandList.AddCommand(new ConhecimentoCommand(sb.ToString(), CommandList.Engine));
                    } while (line != null);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // An exception during parsing, such as a failing command constructor, becomes one
                // TransformError that carries the exception message.
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Parses one or more cancel records, giving each the "C" context suffix. A
        /// ConhecimentoCanc header must be followed by ConhecimentoCancInf. After that come an
        /// optional DadosAdic block with B2B lines and directory lines, then an optional
        /// CancTempoLimite line. Every path returns null, so errors reach the caller only through
        /// CreateError.
        /// </summary>
        private string FillCancCommandList()
        {
            int count = 0;
            int countLoop = 0;

            try
            {
                if (!CommandList.Empty)
                    return null;

                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var reader = new StringReader(Parans.StringTxt))
                {
                    string line = ReadLineWithCont(reader);
                    // The loop stops at the first empty line or at the end of the text.
                    while (!string.IsNullOrEmpty(line))
                    {
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(ConhecimentoCanc))
                        {
                            CommandList.AddCommand(new CTeCancHeaderCommand(line));
                            AddContext(ConhecimentoCanc + "C");
                            line = ReadLineWithCont(reader);
                            if (!string.IsNullOrEmpty(line) && line.StartsWith(ConhecimentoCancInf))
                            {
                                CommandList.AddCommand(new CTeCancInfCommand(line));
                                AddContext(ConhecimentoCancInf + "C");
                                line = ReadLineWithCont(reader);
                                if (!string.IsNullOrEmpty(line) && line.StartsWith(DadosAdic))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicHeaderCommand(line));
                                    AddContext(DadosAdic + "C");
                                    line = ReadLineWithCont(reader);

                                    while (line != null && line.StartsWith(DadosAdicB2B))
                                    {
                                        CommandList.AddCommand(new CTeDadosAdicB2BCommand(line));
                                        AddContext(DadosAdicB2B + "C");
                                        line = ReadLineWithCont(reader);
                                    }
                                    // The directory limit is 10 lines. An error is recorded for
                                    // each line beyond it while parsing continues. For example, 12
                                    // directory lines give errors on the 11th and 12th.
                                    count = 10;
                                    countLoop = 0;
                                    while (line != null && line.StartsWith(DadosAdicB2BDirectory))
                                    {
                                        CommandList.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                        AddContext(DadosAdicB2BDirectory + "C");
                                        line = ReadLineWithCont(reader);
                                        countLoop++;

                                        if(countLoop > count)
                                        {
                                            CreateError(new TransformError(NumberLine, string.Empty, "<B2BPDFDirectory>", string.Empty, 
                                                string.Format(ChainsConstants.msgLimitLoop, count.ToString()), string.Empty));
                                        }
                                    }

                                    // The DadosAdic block always closes with a footer command. The
                                    // footer receives the first line that is not a directory line,
                                    // which can be null at the end of the text.
                                    CommandList.AddCommand(new CTeDadosAdicFooterCommand(line));
                                }

                                if (!string.IsNullOrEmpty(line) && line.StartsWith(ConhecimentoCancTempoLimite))
                                {
                                    CommandList.AddCommand(new CTeCancTempoLimiteCommand(line));
                                    AddContext(ConhecimentoCancTempoLimite + "C");
                                    line = ReadLineWithCont(reader);
                                }
                            }
                            else
                            {
                                // If the ConhecimentoCancInf line is missing, a line whose first
                                // field has exactly 5 characters is only recorded as a context and
                                // skipped, unless IsConnectorSrv is set. Any other line records an
                                // error and stops parsing. A null line here throws and ends in the
                                // catch block.
                                var newLine = line.Split(Separator)[0];
                                if (!IsConnectorSrv && newLine.Length == 5)
                                    AddContext(line.Substring(0, line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator)) + "C");
                                else
                                {
                                    CreateError(new TransformError(NumberLine, "", "<infCanc>", "", "Arquivo com Formação Incorreta", ""));
                                    break;
                                }

                                line = ReadLineWithCont(reader);
                            }

                            // The signature and footer commands close every ConhecimentoCanc
                            // record, including the path that skipped a 5-character record.
                            CommandList.AddCommand(new CTeSignatureOthersCommand(null));
                            CommandList.AddCommand(new CTeCancFooterCommand(null));
                        }
                        else
                        {
                            // A line outside a record follows the same 5-character rule. It is
                            // kept as a context and skipped, or it stops parsing with an error
                            // tagged "<cancCTe>".
                            var newLine = line.Split(Separator)[0];
                            if (!IsConnectorSrv && newLine.Length == 5)
                                AddContext(line.Substring(0, line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator)) + "C");
                            else
                            {
                                CreateError(new TransformError(NumberLine, "", "<cancCTe>", "", "Arquivo com Formação Incorreta", ""));
                                break;
                            }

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
        /// With hasToValidate set to false, returns the event XML. With hasToValidate set to true,
        /// returns an empty string and only records errors. Structural errors from VerifyCTeEvent
        /// stop the conversion, but they do not stop serialization, so an empty CTeEventVO is still
        /// serialized when conversion was skipped.
        /// </summary>
        private string VerifyTextEvent(bool hasToValidate)
        {
            var txtEvent = new List<string>();

            using (var reader = new StringReader(Parans.StringTxt))
            {
                string line;
                // Lines are read with plain ReadLine, so no continuation handling applies to
                // events.
                while ((line = reader.ReadLine()) != null)
                {
                    txtEvent.Add(line);
                }
            }

            var txt = txtEvent.ToArray();

            var verifyCTeEvent = new VerifyCTeEvent();

            verifyCTeEvent.ErrorList.Clear();
            verifyCTeEvent.Lines = txt;
            verifyCTeEvent.Validate();

            var cteEvent = new CTeEventVO();

            // Conversion, check-digit fixing and defaults run only when the line validation
            // reported no errors. ConvertTxtToEventVO may still add errors to the same list.
            if (verifyCTeEvent.ErrorList.Count == 0)
            {
                var convert = new ConvertCTeEvent();
                convert.ConvertTxtToEventVO(txt, cteEvent, verifyCTeEvent.ErrorList, Parans.RemoveSpacesEmpty);
                if (Parans.CalcDigitVerifier)
                {
                    CTeInfEventoVO infEvento = cteEvent.infEvento;
                    if (infEvento != null)
                    {
                        // Only a 44-character chCTe is changed. The first 43 characters stay, and
                        // the 44th is replaced by the digit computed from them.
                        if (infEvento.chCTe != null && infEvento.chCTe.Length == 44)
                        {
                            var digitVerify = infEvento.chCTe.Substring(0, 43).CheckVerifierDigit();
                            var sb = new StringBuilder(infEvento.chCTe.Substring(0, 43));
                            sb.Append(digitVerify);
                            infEvento.chCTe = sb.ToString();
                        }
                        // In an id of at least 54 characters, characters 8 to 51 hold a
                        // 44-character key. Only that key's last digit is recomputed. Replace acts
                        // on every occurrence of the key text within id.
                        if (infEvento.id != null && infEvento.id.Length >= 54)
                        {
                            string[] cFixos = new string[3];
                            cFixos[0] = infEvento.id.Substring(2, 6);
                            cFixos[1] = infEvento.id.Substring(8, 44);
                            cFixos[2] = infEvento.id.Substring(52);

                            var digitVerify = cFixos[1].Substring(0, 43).CheckVerifierDigit();

                            infEvento.id = infEvento.id.Replace(cFixos[1], cFixos[1].Substring(0, 43) + digitVerify);
                        }
                    }
                    cteEvent.infEvento = infEvento;
                }

                if (Parans.InsertAutomaticFields)
                {
                    // Defaults fill only values that are empty.
                    if (string.IsNullOrEmpty(cteEvent.versao))
                        cteEvent.versao = Parans.AutomaticVersion;

                    CTeInfEventoVO infEvento = cteEvent.infEvento;
                    // detEvento is held as dynamic so that versao can be read and set on its
                    // runtime type. It is cast back to CTeDetEventoVO when stored again.
                    dynamic detEvento = infEvento != null ? infEvento.detEvento : null;

                    if (infEvento != null)
                    {
                        if (string.IsNullOrEmpty(infEvento.tpAmb))
                            infEvento.tpAmb = Parans.AutomaticTpAmb;

                        if (detEvento != null)
                            if (string.IsNullOrEmpty(detEvento.versao))
                                detEvento.versao = Parans.AutomaticVersion;                        
                    }

                    if (infEvento != null)
                        infEvento.detEvento = (CTeDetEventoVO)detEvento;
                }

                

                // Attribute checks run only in verify mode, and only after a conversion with no
                // structural errors.
                if (hasToValidate)
                {
                    verifyCTeEvent.ValidateAttributes(typeof(CTeEventVO), cteEvent);
                }
            }

            // Every error collected by the verifier, from the line checks, the conversion or the
            // attribute checks, is passed on through CreateError.
            if (verifyCTeEvent.ErrorList.Count > 0)
            {
                foreach (var error in verifyCTeEvent.ErrorList)
                {
                    CreateError(error);
                }
            }

            if(!hasToValidate)
            {
                // The event is serialized without namespaces, and the namespace attributes are
                // then inserted into the XML text.
                var _xmlEvent = cteEvent.SerializeWithoutNamespace();
                _xmlEvent = _xmlEvent.InsertXmlnsCTeTags();
                // Any other signature setting leaves the XML as serialized.
                if (Parans.Signature == SignatureState.InsertAssign)
                {
                    _xmlEvent = _xmlEvent.InsertSignature();
                }
                else
                {
                    if (Parans.Signature == SignatureState.RemoveAssing)
                    {
                        _xmlEvent = _xmlEvent.RemoveSignature();
                    }
                }

                // Removes whitespace between a ">" and the next "<". For example, "</a>\n  <b>"
                // becomes "</a><b>". This also empties elements whose content is only whitespace.
                Regex objPatBlank = new Regex(">\\s*<");
                _xmlEvent = objPatBlank.Replace(_xmlEvent, "><");

                return _xmlEvent;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses one or more inutilization records, giving each the "CI" context suffix. Each
        /// record is a ConhecimentoCanInu line, an optional DadosAdic block with up to 10 directory
        /// lines, an optional CancTempoLimite line and a footer. The first line that does not start
        /// a record, including an empty line, ends parsing with an error string.
        /// </summary>
        private string FillCanInuCommandList()
        {
            int count = 0;
            int countLoop = 0;

            try
            {
                if (!CommandList.Empty)
                    return null;

                if (Parans.RemoveSpacesEmpty)
                {
                    var filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    string line = ReadLineWithCont(reader);
                    while (line != null)
                    {
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(ConhecimentoCanInu))
                        {
                            CommandList.AddCommand(new CTeCanInuCommand(line));
                            AddContext(ConhecimentoCanInu + "CI");
                            line = ReadLineWithCont(reader);
                            if (!string.IsNullOrEmpty(line) && line.StartsWith(DadosAdic))
                            {
                                CommandList.AddCommand(new CTeDadosAdicHeaderCommand(line));
                                AddContext(DadosAdic + "CI");
                                line = ReadLineWithCont(reader);
                                while (line != null && line.StartsWith(DadosAdicB2B))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicB2BCommand(line));
                                    AddContext(DadosAdicB2B + "CI");
                                    line = ReadLineWithCont(reader);
                                }
                                count = 10;
                                countLoop = 0;
                                while (line != null && line.StartsWith(DadosAdicB2BDirectory))
                                {
                                    CommandList.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                    AddContext(DadosAdicB2BDirectory + "CI");
                                    line = ReadLineWithCont(reader);
                                    countLoop++;

                                    // As in the cancel path, every directory line beyond 10
                                    // records an error and parsing goes on.
                                    if (countLoop > count)
                                    {
                                        CreateError(new TransformError(NumberLine, string.Empty, "<B2BDirectory>", string.Empty, 
                                            string.Format(ChainsConstants.msgLimitLoop, count.ToString()), string.Empty));
                                    }
                                }
                                CommandList.AddCommand(new CTeDadosAdicFooterCommand(line));
                            }

                            if (!string.IsNullOrEmpty(line) && line.StartsWith(ConhecimentoCancTempoLimite))
                            {
                                CommandList.AddCommand(new CTeCancTempoLimiteCommand(line));
                                AddContext(ConhecimentoCancTempoLimite + "CI");
                                line = ReadLineWithCont(reader);
                            }

                            // The footer closes each record, whether or not the optional parts
                            // were present.
                            CommandList.AddCommand(new CTeCanInuFooterCommand(null));
                        }
                        else
                        {
                            var newLine = line.Split(Separator)[0];

                            // A TransformError with group id "0" is recorded only when
                            // IsConnectorSrv is set or the first field is not 5 characters long.
                            // The error string below is returned in every case and becomes a
                            // second error in VerifyText.
                            if (IsConnectorSrv || newLine.Length != 5)
                                CreateError(new TransformError(NumberLine, "0", "<cteCancInut>", "", "Arquivo com Formação Incorreta", ""));

                            // The string splits into line number, record id, an empty group name,
                            // an empty tag and the message, in the order of the index constants.
                            return NumberLine + Separator.ToString() + line.Substring(0, line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator))
                                   + Separator.ToString() + Separator.ToString() + Separator + "Incorreto. Esperando por um registro ID " + ConhecimentoCanInu;
                        }
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// The first line always becomes the header, whatever its content. Then come the
        /// ConhecimentoDataSit lines, at most one ConhecimentoDataSitTpAmb line and a footer. Lines
        /// after those are ignored.
        /// </summary>
        private void FillConsultCommandList()
        {
            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();
                CommandList.AddCommand(new CTeSitHeaderCommand(line));
                line = reader.ReadLine();
                while (line != null && line.StartsWith(ConhecimentoDataSit))
                {
                    CommandList.AddCommand(new CTeSitCommand(line));
                    line = reader.ReadLine();
                }
                if ((line != null && line.StartsWith(ConhecimentoDataSitTpAmb)))
                {
                    CommandList.AddCommand(new CTeSitMiddleCommand(line));
                    line = reader.ReadLine();
                }
                
            }
            CommandList.AddCommand(new CTeSitFooterCommand(null));
        }

        /// <summary>
        /// The header command takes no line data, and the chave records are read from the second
        /// line onward. Reading stops at the first line that is not a chave record, and the footer
        /// is always added.
        /// </summary>
        private void FillAbortCommandList()
        {
            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();
                CommandList.AddCommand(new CTeAbortHeaderCommand(null));
                line = reader.ReadLine();
                while (line != null && line.StartsWith(ConhecimentoAbortChave))
                {
                    CommandList.AddCommand(new CTeAbortChaveCommand(line));
                    line = reader.ReadLine();
                }
                CommandList.AddCommand(new CTeAbortFooterCommand(null));
            }
        }

        /// <summary>
        /// The layout is a header, chave lines from the second line onward, then at most one
        /// IntegrarStatusFinal line and a footer. Anything after that is ignored.
        /// </summary>
        private void FillAdjustCommandList()
        {
            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();
                CommandList.AddCommand(new CTeAjusteHeaderCommand(null));
                line = reader.ReadLine();
                while (line != null && line.StartsWith(ConhecimentoAjusteChave))
                {
                    CommandList.AddCommand(new CTeAjusteChaveCommand(line));
                    line = reader.ReadLine();
                }
                if (line != null && line.StartsWith(ConhecimentoAjusteIntegrarStatusFinal))
                {
                    CommandList.AddCommand(new CTeAjusteIntegrarStatusFinalCommand(line));
                    line = reader.ReadLine();
                }
                CommandList.AddCommand(new CTeAjusteFooterCommand(null));
            }
        }

        /// <summary>
        /// Each part is optional but must appear in this order: header, middle, then either DistNSU
        /// or ConsNSU, never both. A part that is missing or out of order stops further matching.
        /// The footer is added in every case where the list was empty.
        /// </summary>
        private void FillDFeCommandList()
        {
            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filter = new TransformTxtToXmlFilter();
                Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string line = reader.ReadLine();
                if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeHeader))
                {
                    CommandList.AddCommand(new CTeDFeHeaderCommand(line));
                    line = reader.ReadLine();
                }

                if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeMiddle))
                {
                    CommandList.AddCommand(new CTeDFeMiddleCommand(line));
                    line = reader.ReadLine();
                }

                if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeDistNSU))
                {
                    CommandList.AddCommand(new CTeDFeDistNSUCommand(line));
                    line = reader.ReadLine();
                }
                else if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeConsNSU))
                {
                    CommandList.AddCommand(new CTeDFeConsNSUCommand(line));
                    line = reader.ReadLine();
                }
            }
            CommandList.AddCommand(new CTeDFeFooterCommand(null));
        }

        #endregion
        #endregion
    }
}

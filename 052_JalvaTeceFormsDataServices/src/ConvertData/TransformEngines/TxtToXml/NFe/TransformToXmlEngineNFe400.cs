/*
 * Turns a separator-delimited NFe 4.00 text held in Parans.StringTxt into XML, or checks it,
 * depending on the TransformEngineEnum flow. Both public entry points first normalize the text.
 * They then pick a Fill method that walks the lines in a fixed record order, queues header, body
 * and footer commands on the shared CommandList, and records each record id through AddContext.
 * TransformTextToXml executes that list into a StringBuilder, while VerifyText turns any returned
 * error string into a TransformError and runs the list's Verify plus an NFeCheckTree400 pass.
 * Plain events bypass the command list and go through VerifyNFeEvent, ConvertNFeEvent and
 * serialization of an EnvEvento. A separate helper cuts one note block out of a multi-note send
 * file by its access key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ComplexDataTypes;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida;
using JalvaTec.eForms.DataServices.ConvertData.Trees;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe.Recopi;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe.RegistroSaida;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Sit;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Ajuste;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Abort;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Event;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Sit;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe
{
    /// <summary>
    /// Members not declared here, such as Parans, CommandList, Separator, NumberLine, CreateError,
    /// AddContext and ReadLineWithCont, come from AbstractTransformToXmlEngine or the statically
    /// imported AbstractTransformToXmlNFe400. The record id constants such as Nota, Lote and
    /// NotaCancDescr come from those same sources.
    /// </summary>
    public class TransformToXmlEngineNFe400 : AbstractTransformToXmlEngine
    {
        /// <summary>
        /// Indexes into an error string split on Separator, with index 0 holding the line number.
        /// The Fill methods build that string as line number, id part, group name, tag and message.
        /// For example, with ';' as Separator, '12;2100;;;Incorreto...' gives '2100' at _idGroup,
        /// empty group name and tag, and the message at _description.
        /// </summary>
        private static readonly int _idGroup = 1;
        private static readonly int _groupName = 2;
        private static readonly int _tag = 3;
        private static readonly int _description = 4;

        public TransformToXmlEngineNFe400()
        {
            // Starts the inherited CurrentDocumentNumber as an empty string; nothing else in this
            // class assigns it.
            CurrentDocumentNumber = string.Empty;
        }

        /// <summary>
        /// Normalizes StringTxt, dispatches on the flow type, executes the filled command list and
        /// returns the XML text. For Event, the first line chooses between exit registration, its
        /// cancellation and a plain event. The first two fall through the switch, which has no
        /// Event case, to the shared execution step. Any type without a case executes whatever the
        /// list already holds.
        /// </summary>
        public override string TransformTextToXml(TransformEngineEnum type)
        {
            // Special characters are removed from the raw text before the CDATA swap below, so the
            // '~' marks added by that swap are not touched by this cleanup.
            if (Parans.RemoveSpecialCharEnabled)
            {
                Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();
            }

            // Swaps the splitter character for '~' inside CDATA values before any line is split on
            // Separator, so such a character is not read as a field boundary. The reverse call on
            // the generated XML restores it. StringTxt itself keeps the swapped form after this
            // method returns.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            if (type == TransformEngineEnum.Event)
            {
                var primeira_linha = string.Empty;

                // Only the first line is read to pick the event kind. An empty StringTxt leaves
                // primeira_linha null, and the ToUpper call below then throws.
                using (var sr = new StringReader(Parans.StringTxt))
                {
                    primeira_linha = sr.ReadLine();
                }

                // The tests are case-insensitive through ToUpper. ';CANCREGISTRO' does not contain
                // ';REGISTRO', because the character before REGISTRO there is 'C'. A first line
                // carrying only the cancellation marker therefore fails this test and reaches the
                // next one.
                if (primeira_linha.ToUpper().Contains(";REGISTRO"))
                {
                    FillRegistroSaidaCommandList();
                }
                else if(primeira_linha.ToUpper().Contains(";CANCREGISTRO"))
                {
                    FillCancRegistroSaidaCommandList();
                }
                else
                {
                    // Plain events return here, already serialized and with their signature
                    // handled. They never reach the command list below; the CDATA swap is
                    // undone as their fields are read.
                    return VerifyTextEvent(false);
                }
            }

            // Each case fills CommandList in place. The error strings returned by the Fill methods
            // are discarded on this path; only VerifyText parses them into TransformError entries.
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
                case TransformEngineEnum.Inut:
                    FillInutCommandList();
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
                case TransformEngineEnum.Boleto:
                    FillBoletoCommandList();
                    break;
                case TransformEngineEnum.Recopi:
                    FillRecopiCommandList();
                    break;
            }
            var sb = new StringBuilder();

            // The Fill methods queue header, body and footer commands in document order, and
            // ExecuteCommands gets the single builder to write them into. Changing the order in
            // which a Fill method adds commands changes this output.
            CommandList.ExecuteCommands(sb);
            // Undoes the CDATA swap on the produced XML only. Parans.StringTxt stays swapped after
            // this method, unlike after VerifyText.
            var resp = sb.ToString().ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());
            sb = null;
            return resp;
        }

        /// <summary>
        /// Uses the same normalization and first-line dispatch as TransformTextToXml, but checks
        /// the commands instead of executing them. Plain events go to VerifyTextEvent(true), which
        /// validates attributes and records errors. Exit registration and its cancellation are only
        /// filled. For the other listed types, the returned error string is recorded, and then the
        /// list's Verify and an NFeCheckTree400 pass run. Types without a case skip filling but
        /// still run both checks on whatever the list holds.
        /// </summary>
        public override void VerifyText(TransformEngineEnum type) {
            if (Parans.RemoveSpecialCharEnabled)
            {
                Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();
            }

            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");
            
            if (type == TransformEngineEnum.Event)
            {
                var primeira_linha = string.Empty;

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    primeira_linha = sr.ReadLine();
                }

                // This is the same case-insensitive first-line test as in TransformTextToXml. In
                // these two branches the list is only filled; neither Verify nor the tree check
                // runs.
                if (primeira_linha.ToUpper().Contains(";REGISTRO"))
                {
                    FillRegistroSaidaCommandList();
                }
                else if (primeira_linha.ToUpper().Contains(";CANCREGISTRO"))
                {
                    FillCancRegistroSaidaCommandList();
                }
                else
                {
                    VerifyTextEvent(true);
                }
            }
            else
            {
                // Stays empty for types without a case, and also when the Fill method succeeds and
                // returns null. IsNullOrEmpty below treats both the same.
                var errorMsg = string.Empty;

                switch (type)
                {
                    case TransformEngineEnum.Send:
                        errorMsg = FillSendCommandList();
                        break;
                    case TransformEngineEnum.Canc:
                        errorMsg = FillCancCommandList();
                        break;
                    case TransformEngineEnum.CanInu:
                        errorMsg = FillCanInuCommandList();
                        break;
                    case TransformEngineEnum.Inut:
                        errorMsg = FillInutCommandList();
                        break;
                    case TransformEngineEnum.Recopi:
                        errorMsg = FillRecopiCommandList();
                        break;
                }

                if (!string.IsNullOrEmpty(errorMsg))
                {
                    var error = errorMsg.Split(Separator);
                    CreateError(new TransformError(Convert.ToInt32(error[0]), error[_idGroup],
                        error[_groupName], error[_tag], error[_description]));
                }

                // Runs even after a structural error has been recorded. When parsing stopped
                // early, Verify and the tree check therefore see a partially filled list.
                CommandList.Verify();
                // The check tree is built from the engine's ContextLine, and ExecuteCheck receives
                // this engine. In the Fill methods, AddContext records each record id with a flow
                // suffix: 'C', 'I', 'CI' or 'BOL'.
                var check = new NFeCheckTree400();
                check.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);
                check.ExecuteCheck(this);
            }
            // Restores the splitter inside CDATA in StringTxt itself, for every type including
            // events. After VerifyText the text is unswapped, but it keeps any special-character
            // and empty-space cleanup.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA("~",
                Parans.SplitterCharacter.ToString());
        }

        /// <summary>
        ///     Extrai o documento existente em um TXT de Envio de notas de acordo com a Chave e o calculo do Digito Verificador
        /// </summary>
        /// <param name="txtEnv"> Conteudo do arquivo TXT de Envio </param>
        /// <param name="accessKey"> Chave da nota para Extrair </param>
        /// <param name="calcDigitVerifier"> Indica se deve calcular o Digito Verificador ou usar a chave passada </param>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            var builder = new StringBuilder();

            var sr = new StringReader(txtEnv);

            // Keeps everything before the first '2000'+Separator in the text, which is the header
            // part including its final line break, to prefix the extracted block. IndexOf searches
            // the whole text, not only line starts. If no such record exists it returns -1, and
            // Substring throws ArgumentOutOfRangeException.
            var indexOfId = txtEnv.Substring(0, txtEnv.IndexOf("2000" + Separator));
            string line;
            // The scan ends at the end of the text or at the first empty line, because the loop
            // condition treats both alike. Note blocks after a blank line are never examined.
            do
            {
                line = sr.ReadLine();
                if
                (
                    !string.IsNullOrEmpty(line) &&
                    line.StartsWith("2000" + Separator)
                )
                {

                    // A trailing separator is trimmed before splitting so that the last element is
                    // the final field rather than an empty string. For example, with ';',
                    // '2000;X;KEY;' becomes '2000;X;KEY', whose last element is 'KEY'.
                    var arrayLine = line.Trim().EndsWith(Separator.ToString())
                        ? line.Trim().Remove(line.Trim().Length - 1).Split(Separator)
                        : line.Split(Separator);


                    // The access key is taken as the last field of the 2000 record, with
                    // surrounding spaces removed.
                    var accessKeyLineToCompare = arrayLine[arrayLine.Length - 1].Trim();
                    var accessKeyLineToSearch = accessKey;

                    // With calcDigitVerifier set, the last character of both keys is dropped
                    // before comparing. A 44-character key then matches on its first 43
                    // characters, whatever check digit either side carries. An empty accessKey
                    // makes Remove throw here.
                    if (calcDigitVerifier)
                    {
                        accessKeyLineToSearch = accessKeyLineToSearch.Remove(accessKeyLineToSearch.Length - 1);
                        accessKeyLineToCompare = accessKeyLineToCompare.Remove(accessKeyLineToCompare.Length - 1);
                    }

                    if (accessKeyLineToSearch == accessKeyLineToCompare)
                    {
                        // Output is the header prefix followed by the matching 2000 line and the
                        // lines that belong to it.
                        builder.Append(indexOfId);
                        builder.AppendLine(line);
                        // Copies lines until the next 2000 record, an empty line or the end of the
                        // text; empty lines are never copied. For example, with header H and
                        // blocks '2000;..;K1', '3000;a', '2000;..;K2', '3000;b', asking for K2
                        // returns H, '2000;..;K2' and '3000;b'.
                        do
                        {
                            line = sr.ReadLine();
                            if (!string.IsNullOrEmpty(line) &&
                                line.StartsWith("2000" + Separator))
                            {
                                break;
                            }
                            if (!string.IsNullOrEmpty(line))
                            {
                                builder.AppendLine(line);
                            }
                        } while (!string.IsNullOrEmpty(line));
                        // Only the first matching block is returned. A later block with the same
                        // key is ignored, and when nothing matches the result is an empty string.
                        break;
                    }
                }
            } while (!string.IsNullOrEmpty(line));

            sr.Close();

            var resultado = builder.ToString();
            builder = null;

            return resultado;
        }

        #region Preencher lista de comandos

        /// <summary>
        ///     Preenche a lista de comandos que serao executados
        /// </summary>
        /// <returns></returns>
        private string FillSendCommandList()
        {
            // Expects an NFe header, a Lote record, and then one or more note blocks, each opened
            // by a Nota or DadosAdic record. Returns null on success or when the list was already
            // filled. On a structural error it returns a five-part error string naming the
            // expected record. Exceptions become a generic format error and also return null.
            try
            {
                // This check opens every Fill method in this class. A non-empty list means this
                // instance has already parsed its text, so nothing is read again and null is
                // returned.
                if (!CommandList.Empty)
                    return null;
                var filter = new StringBuilder();
                // The cleaned text replaces StringTxt, so every later read on this instance sees
                // it, including the ValidateTimeZone step and the reader below.
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                Parans.StringTxt = DataServiceHelper.ValidateTimeZone(Parans.StringTxt, false, Parans.ERPUfCode, Separator);

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    // Header and lote lines are read with ReadLineWithCont, while the note body
                    // lines below use plain ReadLine. firstLine keeps the first record for the
                    // footer test at the end.
                    var line = ReadLineWithCont(sr);
                    var firstLine = line;

                    // The first record must start with the NFe id. If it does not, the error
                    // string has an empty id part and '<NFe>' as its group name.
                    if (!string.IsNullOrEmpty(line) && line.StartsWith(AbstractTransformToXmlNFe400.NFe))
                    {
                        CommandList.AddCommand(new EnviNFeHeaderCommand(line));
                        line = ReadLineWithCont(sr);
                        AddContext(AbstractTransformToXmlNFe400.NFe);
                        // The Lote record must follow the header directly. If anything else comes
                        // next, the first field of that line becomes the id part of the error.
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(Lote + Separator))
                        {
                            CommandList.AddCommand(new NFeLoteCommand(line));
                            line = ReadLineWithCont(sr);
                            AddContext(Lote);
                        }
                        else
                        {
                            // If the text ends after the header, line is null and Split throws.
                            // The catch then records the generic format error, and no error string
                            // is returned.
                            var error = line.Split(Separator);
                            return string.Empty + NumberLine + Separator + error[0] + Separator +
                                   "<enviNFe>" + Separator + "idLote" + Separator + "Incorreto. Esperando por um registro ID " + Lote;
                        }
                    }
                    else
                    {
                        return string.Empty + NumberLine + Separator + Separator + "<NFe>" + Separator + Separator +
                               "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlNFe400.NFe;
                    }

                    do
                    {
                        // Each block must open with a Nota or DadosAdic record. An empty line or
                        // the end of the text here yields the 'expecting Nota' error, which also
                        // rejects a file that has no note after Lote.
                        if (line == null || (!line.StartsWith(Nota) && !line.StartsWith(DadosAdic)))
                        {
                            if (string.IsNullOrEmpty(line))
                            {
                                return string.Empty + NumberLine + Separator + Separator + "<NFe>" + Separator + Separator +
                                       "Incorreto. Esperando por um registro ID " + Nota;
                            }

                            var error = line.Split(Separator);
                            return string.Empty + NumberLine + Separator + error[0] + Separator + "<NFe>" +
                                   Separator + Separator + "Incorreto. Esperando por um registro ID " + Nota;
                        }

                        // One builder is reused for every block; resetting Length clears the
                        // previous block's text.
                        filter.Length = 0;
                        // Collects lines until the next line that starts with Nota. A line
                        // starting with Boleto stays in the current block even if it also starts
                        // with Nota. Empty lines inside a block are kept, since they do not start
                        // with Nota. For example, 'Nota A', 'x', 'Nota B', 'y' gives the blocks
                        // 'Nota A, x' and 'Nota B, y'.
                        do
                        {
                            filter.Append(line).Append(Environment.NewLine);
                            line = sr.ReadLine();
                        } while (line != null && (line.StartsWith(Boleto) || !line.StartsWith(Nota)));

                        // The block text, joined with Environment.NewLine, goes to a single
                        // NotaCommand together with the engine.
                        CommandList.AddCommand(new NotaCommand(filter.ToString(), CommandList.Engine));
                    } while (line != null);

                    // The outer loop ends only when line is null, and firstLine was already
                    // required to start with the NFe id. Every run that gets here therefore queues
                    // the envelope footer.
                    if (string.IsNullOrEmpty(line) && firstLine.StartsWith(AbstractTransformToXmlNFe400.NFe))
                    {
                        CommandList.AddCommand(new EnviNFeFooterCommand(null));
                    }
                }
                return null;
            }
            catch (Exception exception)
            {
                // Any exception while reading, including Split on a null line, is recorded with
                // the current NumberLine and its message. Null is returned, so VerifyText sees no
                // error string from this path.
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }

        private string FillCancCommandList()
        {
            // loopLimit and loopCount bound only the B2B directory loop below.
            var loopLimit = 0;
            var loopCount = 0;

            // The records must appear in this order: NotaCancDescr header, NotaCancInf,
            // NotaCancBody, an optional DadosAdic group with B2B, file name and directory records,
            // and an optional NotaCancTempoLimite. Anything left over is only recorded as context.
            // Each missing level returns an error string naming the record that was expected
            // there.
            try
            {
                // adicInformado shows that the inf footer was already queued ahead of the
                // additional data, so it is not queued a second time after the body.
                var adicInformado = false;

                if (!CommandList.Empty)
                    return null;
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(sr);

                    if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaCancDescr))
                    {
                        CommandList.AddCommand(new NFeCancHeaderCommand(line));
                        // Context ids in this flow carry the 'C' suffix.
                        AddContext(NotaCancDescr + "C");
                        line = ReadLineWithCont(sr);

                        if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaCancInf))
                        {
                            CommandList.AddCommand(new NFeCancInfHeaderCommand(line));
                            AddContext(NotaCancInf + "C");
                            line = ReadLineWithCont(sr);

                            if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaCancBody))
                            {
                                CommandList.AddCommand(new NFeCancInfBodyCommand(line));
                                AddContext(NotaCancBody + "C");
                                line = ReadLineWithCont(sr);

                                // When DadosAdic is present, the inf footer is queued before its
                                // header, so the additional-data and time-limit commands follow
                                // the closed inf block in the list.
                                if (!string.IsNullOrEmpty(line) && line.StartsWith(DadosAdic))
                                {
                                    adicInformado = true;
                                    CommandList.AddCommand(new NFeCancInfFooterCommand(null));
                                    CommandList.AddCommand(new NFeDadosAdicHeaderCommand(line));
                                    AddContext(DadosAdic + "C");

                                    line = ReadLineWithCont(sr);

                                    // Any number of DadosAdicB2B records is accepted, and at most
                                    // one file name record may follow them.
                                    while (line != null && line.StartsWith(DadosAdicB2B))
                                    {
                                        CommandList.AddCommand(new NFeDadosAdicB2BCommand(line));
                                        AddContext(DadosAdicB2B + "C");
                                        line = ReadLineWithCont(sr);
                                    }

                                    if (!string.IsNullOrEmpty(line) && line.StartsWith(DadosAdicB2BFileName))
                                    {
                                        CommandList.AddCommand(new NFeDadosAdicB2BFileNameCommand(line));
                                        AddContext(DadosAdicB2BFileName + "C");
                                        line = ReadLineWithCont(sr);
                                    }

                                    // More than ten directory records are not rejected. Each
                                    // record past the tenth adds one limit error and the loop
                                    // continues; for example, 12 directory lines give two errors,
                                    // at the 11th and the 12th.
                                    loopLimit = 10;
                                    loopCount = 0;
                                    while (line != null && line.StartsWith(DadosAdicB2BDirectory))
                                    {
                                        CommandList.AddCommand(new NFeDadosAdicB2BDirectoryCommand(line));
                                        AddContext(DadosAdicB2BDirectory + "C");
                                        line = ReadLineWithCont(sr);
                                        loopCount++;
                                        if (loopLimit < loopCount)
                                        {
                                            CreateError(new TransformError(NumberLine, string.Empty,
                                                "<B2BDirectory>", string.Empty, string.Format(ChainsConstants.msgLimitLoop, loopLimit.ToString()), string.Empty));
                                        }
                                    }

                                    // The footer command receives whatever line ended the group,
                                    // which may be null or a later record.
                                    CommandList.AddCommand(new NFeDadosAdicFooterCommand(line));
                                }

                                // TempoLimite is looked for whether or not DadosAdic was present.
                                if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaCancTempoLimite))
                                {
                                    CommandList.AddCommand(new NFeCancTempoLimiteCommand(line));
                                    AddContext(NotaCancTempoLimite + "C");

                                    line = ReadLineWithCont(sr);
                                }

                                // Remaining lines queue no commands. Only their id is added as
                                // context: the text before the first separator plus 'C', or the
                                // whole line when it has no separator. An empty line ends this
                                // loop, and anything after it is never seen.
                                while (!string.IsNullOrEmpty(line))
                                {
                                    var indexOfField = line.IndexOf(Separator);
                                    if (indexOfField == -1)
                                    {
                                        AddContext(line);
                                    }
                                    else
                                    {
                                        AddContext(line.Substring(0, indexOfField) + "C");
                                    }
                                    line = ReadLineWithCont(sr);
                                }
                            }
                            else
                            {
                                // A missing NotaCancBody also records a format error when
                                // IsConnectorSrv is set or the offending id is not four characters
                                // long. The error string is returned in every case.
                                var field = line.Split(Separator)[0];
                                if (IsConnectorSrv || field.Length != 4)
                                {
                                    CreateError(new TransformError(NumberLine, string.Empty, "<infCanc>", string.Empty,
                                        "Arquivo com Formação Incorreta", string.Empty));
                                }

                                // An empty line gives an empty id part. A null line never gets
                                // this far, because Split above throws first and the catch handles
                                // it.
                                var valField = 0;
                                if (!string.IsNullOrEmpty(line))
                                {
                                    valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                                }
                                else
                                {
                                    line = string.Empty;
                                }

                                // For example, with NumberLine 9, line '2200;x' and ';' as
                                // Separator, this yields '9;2200;;;Incorreto. Esperando por um
                                // registro ID ' followed by NotaCancBody.
                                return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                                       Separator + "Incorreto. Esperando por um registro ID " + NotaCancBody;
                            }

                            // Without DadosAdic the inf footer goes here, so any TempoLimite
                            // command is queued before it rather than after it.
                            if (!adicInformado)
                            {
                                CommandList.AddCommand(new NFeCancInfFooterCommand(null));
                            }

                            // The signature command is queued only for the Default signature
                            // state. It comes after the inf footer and before the envelope footer.
                            if (Parans.Signature == SignatureState.Default)
                            {
                                CommandList.AddCommand(new NFeCancSignatureCommand(null));
                            }
                        }
                        else
                        {
                            // A missing NotaCancInf is handled the same way as a missing body, and
                            // the error names NotaCancInf.
                            var field = line.Split(Separator)[0];
                            if (IsConnectorSrv || field.Length != 4)
                            {
                                CreateError(new TransformError(NumberLine, string.Empty, "<infCanc>", string.Empty,
                                    "Arquivo com Formação Incorreta", string.Empty));
                            }

                            var valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                            return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator +
                                   Separator + Separator + "Incorreto. Esperando por um registro ID " + NotaCancInf;
                        }
                        CommandList.AddCommand(new NFeCancFooterCommand(null));
                    }
                    else
                    {
                        // Reached when the first record is not NotaCancDescr. For an empty text,
                        // line is null, so Split throws into the catch instead.
                        var field = line.Split(Separator)[0];
                        if (IsConnectorSrv || field.Length != 4)
                        {
                            CreateError(new TransformError(NumberLine, string.Empty, "<cancNFe>", string.Empty,
                                "Arquivo com Formação Incorreta", string.Empty));
                        }

                        var valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                        return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                               Separator + "Incorreto. Esperando por um registro ID " + NotaCancDescr;
                    }
                }
                return null;
            }
            catch (Exception exception)
            {
                // Parsing exceptions are recorded as a generic format error carrying the exception
                // message. Null is returned, as on success.
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }

        /// <summary>
        /// Follows the same three-level shape as the cancellation flow, with NotaInut, NotaInutInf
        /// and NotaInutBody and the context suffix 'I'. There are no additional-data or time-limit
        /// records: every line after the body is only recorded as context. The inf footer, an
        /// NFeCancSignatureCommand for the Default signature state, and the NFeInutFooterCommand
        /// follow in that order.
        /// </summary>
        private string FillInutCommandList()
        {
            try
            {
                if (!CommandList.Empty)
                    return null;
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(sr);

                    if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaInut))
                    {
                        CommandList.AddCommand(new NFeInutHeaderCommand(line));
                        AddContext(NotaInut + "I");
                        line = ReadLineWithCont(sr);

                        if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaInutInf))
                        {
                            CommandList.AddCommand(new NFeInutInfHeaderCommand(line));
                            AddContext(NotaInutInf + "I");
                            line = ReadLineWithCont(sr);

                            if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaInutBody))
                            {
                                CommandList.AddCommand(new NFeInutInfBodyCommand(line));
                                AddContext(NotaInutBody + "I");
                                line = ReadLineWithCont(sr);
                                // Lines after the body add context only, using the id before the
                                // first separator plus 'I'. An empty line ends the scan.
                                while (!string.IsNullOrEmpty(line))
                                {
                                    var indexOfField = line.IndexOf(Separator);
                                    if (indexOfField == -1)
                                    {
                                        AddContext(line);
                                    }
                                    else
                                    {
                                        AddContext(line.Substring(0, indexOfField) + "I");
                                    }
                                    line = ReadLineWithCont(sr);
                                }
                            }
                            else
                            {
                                // An empty line gives an empty id part. A null line throws at this
                                // Split, and the catch records the generic format error.
                                var field = line.Split(Separator)[0];
                                if (IsConnectorSrv || field.Length != 4)
                                {
                                    CreateError(new TransformError(NumberLine, string.Empty, "<infInut>", string.Empty,
                                        "Arquivo com Formação Incorreta", string.Empty));
                                }

                                var valField = 0;
                                if (!string.IsNullOrEmpty(line))
                                {
                                    valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                                }
                                else
                                {
                                    line = string.Empty;
                                }

                                return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                                       Separator + "Incorreto. Esperando por um registro ID " + NotaInutBody;
                            }

                            CommandList.AddCommand(new NFeInutInfFooterCommand(null));

                            // This flow uses the same signature command class as the cancellation
                            // flow, and only for the Default state.
                            if (Parans.Signature == SignatureState.Default)
                            {
                                CommandList.AddCommand(new NFeCancSignatureCommand(null));
                            }
                        }
                        else
                        {
                            // A missing NotaInutInf also records a format error when
                            // IsConnectorSrv is set or the id is not four characters long, then
                            // returns the error string.
                            var field = line.Split(Separator)[0];
                            if (IsConnectorSrv || field.Length != 4)
                            {
                                CreateError(new TransformError(NumberLine, string.Empty, "<infInut>", string.Empty,
                                    "Arquivo com Formação Incorreta", string.Empty));
                            }

                            var valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                            return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                                   Separator + "Incorreto. Esperando por um registro ID " + NotaInutInf;
                        }
                        CommandList.AddCommand(new NFeInutFooterCommand(null));
                    }
                    else
                    {
                        var field = line.Split(Separator)[0];
                        if (IsConnectorSrv || field.Length != 4)
                        {
                            CreateError(new TransformError(NumberLine, string.Empty, "<inutNFe>", string.Empty,
                                "Arquivo com Formação Incorreta", string.Empty));
                        }

                        var valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                        return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                               Separator + "Incorreto. Esperando por um registro ID " + NotaInut;
                    }
                    return null;
                }
            }
            catch (Exception exception)
            {
                // Any exception during parsing becomes a generic format error carrying its
                // message, and the method returns null.
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }

        /// <summary>
        /// Reads a NotaCanInu header, then an optional DadosAdic group, an optional TempoLimite
        /// record and trailing context lines, using the suffix 'CI'. There is no inf level and no
        /// signature command. Only a wrong first record returns an error string; every later record
        /// is optional.
        /// </summary>
        private string FillCanInuCommandList()
        {
            var loopLimit = 0;
            var loopCount = 0;

            try
            {
                if (!CommandList.Empty)
                    return null;
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(sr);

                    if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaCanInu))
                    {
                        CommandList.AddCommand(new NFeCanInuHeaderCommand(line));
                        AddContext(NotaCanInu + "CI");
                        line = ReadLineWithCont(sr);

                        if (!string.IsNullOrEmpty(line) && line.StartsWith(DadosAdic))
                        {
                            // Unlike the cancellation flow, no inf footer precedes the
                            // additional-data header here.
                            CommandList.AddCommand(new NFeDadosAdicHeaderCommand(line));
                            AddContext(DadosAdic + "CI");
                            line = ReadLineWithCont(sr);

                            loopLimit = 10;
                            loopCount = 0;
                            // Any number of B2B records is accepted here.
                            while (line != null && line.StartsWith(DadosAdicB2B))
                            {
                                CommandList.AddCommand(new NFeDadosAdicB2BCommand(line));
                                AddContext(DadosAdicB2B + "CI");
                                line = ReadLineWithCont(sr);
                            }

                            if (!string.IsNullOrEmpty(line) && line.StartsWith(DadosAdicB2BFileName))
                            {
                                CommandList.AddCommand(new NFeDadosAdicB2BFileNameCommand(line));
                                AddContext(DadosAdicB2BFileName + "CI");
                                line = ReadLineWithCont(sr);
                            }

                            loopLimit = 10;
                            loopCount = 0;
                            // Each directory record past the tenth adds one limit error and the
                            // loop continues, as in the cancellation flow.
                            while (line != null && line.StartsWith(DadosAdicB2BDirectory))
                            {
                                CommandList.AddCommand(new NFeDadosAdicB2BDirectoryCommand(line));
                                AddContext(DadosAdicB2BDirectory + "CI");
                                line = ReadLineWithCont(sr);
                                loopCount++;
                                if (loopLimit < loopCount)
                                {
                                    CreateError(new TransformError(NumberLine, string.Empty,
                                        "<B2BDirectory>", string.Empty, string.Format(ChainsConstants.msgLimitLoop, loopLimit.ToString()), string.Empty));
                                }
                            }

                            CommandList.AddCommand(new NFeDadosAdicFooterCommand(line));
                        }

                        // TempoLimite is looked for whether or not DadosAdic was present.
                        if (!string.IsNullOrEmpty(line) && line.StartsWith(NotaCancTempoLimite))
                        {
                            CommandList.AddCommand(new NFeCancTempoLimiteCommand(line));
                            AddContext(NotaCancTempoLimite + "CI");

                            line = ReadLineWithCont(sr);
                        }

                        while (!string.IsNullOrEmpty(line))
                        {
                            var indexOfField = line.IndexOf(Separator);
                            if (indexOfField == -1)
                            {
                                AddContext(line);
                            }
                            else
                            {
                                AddContext(line.Substring(0, indexOfField) + "C");
                            }
                            line = ReadLineWithCont(sr);
                        }

                        // The footer is queued directly after the parsed records, with no
                        // signature command before it.
                        CommandList.AddCommand(new NFeCanInuFooterCommand(null));
                    }
                    else
                    {
                        // Reached when the first record is not NotaCanInu. An empty text makes
                        // Split throw into the catch.
                        var field = line.Split(Separator)[0];
                        if (IsConnectorSrv || field.Length != 4)
                        {
                            CreateError(new TransformError(NumberLine, string.Empty, "<nfeCancInut>", string.Empty,
                                "Arquivo com Formação Incorreta", string.Empty));
                        }

                        var valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
                        return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                               Separator + "Incorreto. Esperando por um registro ID " + NotaCanInu;
                    }
                    return null;
                }
            }
            catch (Exception exception)
            {
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }

        /// <summary>
        ///     Preenche a lista de comandos de acordo com o evento que sera executado
        /// </summary>
        /// <param name="hasToValidate"> Indica se os atributos do evento devem ser validados em vez de gerar o XML </param>
        private string VerifyTextEvent(bool hasToValidate)
        {
            // Works on a plain array of lines rather than the command list. VerifyNFeEvent checks
            // the lines, ConvertNFeEvent fills an EnvEvento if that check found nothing, and
            // optional key repair and automatic fields adjust the result. Then comes either
            // attribute validation (hasToValidate true) or serialization to XML (false). The
            // result of ValidateTimeZone replaces StringTxt first.
            Parans.StringTxt = DataServiceHelper.ValidateTimeZone(Parans.StringTxt, false, Parans.ERPUfCode, Parans.SplitterCharacter);

            var linesOfTXT = new List<string>();
            using (var reader = new StringReader(Parans.StringTxt))
            {
                string line;

                // Every line is kept, empty ones included, so linesArray follows the line order of
                // the text.
                while ((line = reader.ReadLine()) != null)
                {
                    linesOfTXT.Add(line);
                }
            }

            var linesArray = linesOfTXT.ToArray();

            var verifyNFeEvento = new VerifyNFeEvent();

            // The error list is cleared before Validate, so only problems found in this text are
            // reported.
            verifyNFeEvento.ErrorList.Clear();

            verifyNFeEvento.Lines = linesArray;

            verifyNFeEvento.Validate();

            // envEvento is created even when validation failed. It then stays unfilled and is
            // still serialized when hasToValidate is false.
            var envEvento = new EnvEvento();
            if (verifyNFeEvento.ErrorList.Count == 0)
            {
                var convertNFeEvent = new ConvertNFeEvent();

                // ConvertTxtToEventVO receives the same ErrorList, so conversion errors join the
                // validation errors forwarded below. RemoveSpacesEmpty is passed through.
                convertNFeEvent.ConvertTxtToEventVO(linesArray, envEvento, verifyNFeEvento.ErrorList, Parans.RemoveSpacesEmpty);
                // When enabled, the check digit of each NFe event key is recomputed from its first
                // 43 characters and replaces the 44th. Keys that are null or not exactly 44
                // characters long are left as read.
                if (Parans.CalcDigitVerifier)
                {
                    foreach (dynamic item in envEvento.listEvento)
                    {
                        var detEvento = item.infEvento as NFeInfEvento;
                        if (detEvento != null)
                        {
                            //VALIDA CHAVE DE ACESSO
                            if (detEvento.chNFe != null && detEvento.chNFe.Length == 44)
                            {
                                // For example, a 44-character key ending in 0 whose first 43
                                // characters give the check digit 7 becomes those 43 characters
                                // followed by 7.
                                var chaveNFeCod = DataServiceHelper.CheckVerifierDigit(detEvento.chNFe.Substring(0, 43));
                                StringBuilder _tempChNFe = new StringBuilder(detEvento.chNFe.Substring(0, 43));
                                _tempChNFe.Append(chaveNFeCod);
                                detEvento.chNFe = _tempChNFe.ToString();
                            }


                            //VALIDA ID
                            if (detEvento.id != null && detEvento.id.Length >= 54)
                            {
                                // The id is cut at fixed positions: characters 2 to 7, then the 44
                                // characters from position 8, then the rest from 52. The middle
                                // part's first 43 characters get a fresh check digit, and Replace
                                // puts the corrected key back inside the id. For a 54-character
                                // id, the middle part covers positions 8 to 51 and the rest is two
                                // characters.
                                string[] strIdSplit = { detEvento.id.Substring(2, 6), detEvento.id.Substring(8, 44), detEvento.id.Substring(52) };


                                var chaveNFeCod = DataServiceHelper.CheckVerifierDigit(strIdSplit[1].Substring(0, 43));
                                detEvento.id = detEvento.id.Replace(strIdSplit[1], strIdSplit[1].Substring(0, 43) + chaveNFeCod);
                            }
                        }

                        item.infEvento = detEvento;
                    }
                }

                // Automatic fields fill only values that are null or empty; values present in the
                // text are kept. The envelope version and lote are also copied to CabEvento and
                // CabLoteEvento.
                if (Parans.InsertAutomaticFields)
                {
                    if (string.IsNullOrEmpty(envEvento.versao))
                    {
                        envEvento.versao = Parans.AutomaticVersion;
                        envEvento.CabEvento.versao = Parans.AutomaticVersion;
                    }
                    if (string.IsNullOrEmpty(envEvento.idLote))
                    {
                        envEvento.idLote = Parans.AutomaticLote;
                        envEvento.CabLoteEvento.idLote = Parans.AutomaticLote;
                    }

                    foreach (var item in envEvento.listEvento)
                    {
                        // Each event is reached through dynamic, so versao and infEvento are
                        // resolved at run time. An event type without those members would throw a
                        // RuntimeBinderException.
                        dynamic eventoDyn = item;
                        if (string.IsNullOrEmpty(eventoDyn.versao))
                        {
                            eventoDyn.versao = Parans.AutomaticVersion;
                        }

                        var detEvento = eventoDyn.infEvento as NFeInfEvento;
                        if (detEvento != null)
                        {
                            // tpAmb is taken from AutomaticTpAmb only for NFeInfEvento details
                            // that left it empty.
                            if (string.IsNullOrEmpty(detEvento.tpAmb))
                            {
                                detEvento.tpAmb = Parans.AutomaticTpAmb;
                            }

                            if (detEvento.detEvento != null)
                            {
                                // The detail is read dynamically to test and set versao, then cast
                                // back to DetEvento when it is assigned.
                                dynamic _detEvento = detEvento.detEvento;

                                if (string.IsNullOrEmpty(_detEvento.versao))
                                {
                                    _detEvento.versao = Parans.AutomaticVersion;

                                    detEvento.detEvento = (DetEvento)_detEvento;
                                }
                            }
                        }

                        eventoDyn.infEvento = detEvento;
                    }
                }

                // Attribute validation runs only after a successful conversion and only in
                // checking mode. Its errors land in the same ErrorList.
                if (hasToValidate)
                {
                    verifyNFeEvento.ValidateAttributes(typeof(EnvEvento), envEvento);
                }
            }

            if (verifyNFeEvento.ErrorList.Count != 0)
            {
                // Every collected error is forwarded through CreateError. The errors do not stop
                // the XML step below.
                foreach (var error in verifyNFeEvento.ErrorList)
                {
                    CreateError(error);
                }
            }

            if (!hasToValidate)
            {
                //CONVERTE OBJETO ENVEVENTO EM XML
                string xmlToSign = envEvento.SerializeWithoutNamespace();

                xmlToSign = DataServiceHelper.InsertXmlnsNFeTags(xmlToSign);

                //INSERE TAG DSIGN CASO ELA N EXISTA
                if (Parans.Signature == SignatureState.Default)
                {
                    xmlToSign = DataServiceHelper.InsertSignature(xmlToSign);
                }
                else if (Parans.Signature == SignatureState.RemoveAssing)
                {
                    xmlToSign = DataServiceHelper.RemoveSignature(xmlToSign);
                }

                // Removes whitespace between adjacent tags; for example, '<a>' followed by a line
                // break and spaces and then '<b>' becomes '<a><b>'. Whitespace not lying between
                // '>' and '<' stays.
                Regex rgx = new Regex(">\\s*<");
                xmlToSign = rgx.Replace(xmlToSign, "><");

                return xmlToSign;
            }
            // In checking mode nothing is serialized and an empty string is returned, which
            // VerifyText does not use.
            return string.Empty;
        }


        /// <summary>
        ///     Preenche a lista de comandos de acordo com a Consulta Situacao
        /// </summary>
        private void FillConsultCommandList()
        {

            // Returns early only when commands are already queued. Otherwise the footer is always
            // queued at the end, even for an empty text, where the header command gets a null
            // line.
            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filtro = new TransformTxtToXmlFilter();
                Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (var sr = new StringReader(Parans.StringTxt))
            {
                // The first line goes to the header command without any id check. Any number of
                // NotaDataSit records and at most one NotaDataSitTpAmb follow, and lines after
                // that are ignored.
                var line = sr.ReadLine();

                CommandList.AddCommand(new SitHeaderCommand(line));
                line = sr.ReadLine();

                while (line != null && line.StartsWith(NotaDataSit))
                {
                    CommandList.AddCommand(new SitCommand(line));
                    line = sr.ReadLine();
                }

                if (line != null && line.StartsWith(NotaDataSitTpAmb))
                {
                    CommandList.AddCommand(new SitMiddleCommand(line));
                    line = sr.ReadLine();
                }
            }

            // The footer is queued outside the reader block, so every fill of this flow ends with
            // it.
            CommandList.AddCommand(new SitFooterCommand(null));
        }

        /// <summary>
        ///     Preenche a lista de comandos de acordo com a Solicitação de Aborto
        /// </summary>
        private void FillAbortCommandList()
        {

            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filtro = new TransformTxtToXmlFilter();
                Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (var sr = new StringReader(Parans.StringTxt))
            {
                // The first line is read and skipped; the header command is built from null, so
                // that line's content is not passed on.
                var line = sr.ReadLine();

                CommandList.AddCommand(new NFeAbortHeaderCommand(null));

                line = sr.ReadLine();
                // Takes zero or more NotaAbortChave records. The first line with another id ends
                // the list, and the rest of the text is ignored.
                while (line != null && line.StartsWith(NotaAbortChave))
                {
                    CommandList.AddCommand(new NFeAbortChaveCommand(line));

                    line = sr.ReadLine();
                }
                CommandList.AddCommand(new NFeAbortFooterCommand(null));
            }
        }

        /// <summary>
        ///     Preenche a lista de comandos de acordo com a Solicitação de Ajuste
        /// </summary>
        private void FillAdjustCommandList()
        {

            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filtro = new TransformTxtToXmlFilter();
                Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (var sr = new StringReader(Parans.StringTxt))
            {
                // As in the abort flow, the first line is skipped and the header command is built
                // from null.
                var line = sr.ReadLine();

                CommandList.AddCommand(new NFeAjusteHeaderCommand(null));

                line = sr.ReadLine();
                // Takes zero or more key records, then at most one NotaAjusteIntegrarStatusFinal
                // record, which is matched only after all the keys.
                while (line != null && line.StartsWith(NotaAjusteChave))
                {
                    CommandList.AddCommand(new NFeAjusteChaveCommand(line));

                    line = sr.ReadLine();
                }

                if (line != null && line.StartsWith(NotaAjusteIntegrarStatusFinal))
                {
                    CommandList.AddCommand(new NFeAjusteIntegrarStatusFinalCommand(line));

                    line = sr.ReadLine();
                }


                CommandList.AddCommand(new NFeAjusteFooterCommand(null));
            }
        }

        /// <summary>
        ///     Preenche a lista de comandos de acordo com a Distribuição de DFEs
        /// </summary>
        private void FillDFeCommandList()
        {

            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filtro = new TransformTxtToXmlFilter();
                Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (var sr = new StringReader(Parans.StringTxt))
            {
                // The header and middle records are each optional but must come in this order.
                // Whitespace-only lines count as absent here, unlike in the other flows.
                var line = sr.ReadLine();
                if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeHeader))
                {
                    CommandList.AddCommand(new NFeDFeHeaderCommand(line));
                    line = sr.ReadLine();
                }

                if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeMiddle))
                {
                    CommandList.AddCommand(new NFeDFeMiddleCommand(line));
                    line = sr.ReadLine();
                }

                // At most one of DistNSU, ConsNSU or ConsChNFe is taken, tested in that order;
                // anything after it is ignored.
                if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeDistNSU))
                {
                    CommandList.AddCommand(new NFeDFeDistNSUCommand(line));
                    line = sr.ReadLine();
                }
                else if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeConsNSU))
                {
                    CommandList.AddCommand(new NFeDFeConsNSUCommand(line));
                    line = sr.ReadLine();
                }
                else if (!string.IsNullOrWhiteSpace(line) && line.StartsWith(NotaDFeConsChNFe))
                {
                    CommandList.AddCommand(new NFeDFeConsChNFeCommand(line));
                    line = sr.ReadLine();
                }
            }

            // The footer is queued in every case, so a text with no recognized record still queues
            // the footer alone.
            CommandList.AddCommand(new NFeDFeFooterCommand(null));
        }

        /// <summary>
        ///     Preenche a lista de comandos de acordo com a Solicitação de Boletos
        /// </summary>
        private string FillBoletoCommandList()
        {
            // The records must appear in this order: a boletos header, one or more NotaBoletoChave
            // records wrapped in chave header and footer commands, optional NaoImprimir and
            // Impressora records, one or more NotaBoletoFormulario groups, and an optional
            // BoletoDadosAdic group. Any line left over is an error. A missing required record
            // returns the string from GenerateErrorMsg, and context ids use the 'BOL' suffix.
            try
            {
                if (!CommandList.Empty)
                    return null;
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    var line = ReadLineWithCont(sr);

                    if (line != null && line.StartsWith(NotaBoletosHeader))
                    {
                        // The header command is built from null, so the header record's fields are
                        // not passed on.
                        CommandList.AddCommand(new NFeBoletosHeaderCommand(null));

                        AddContext(NotaBoletosHeader + "BOL");
                        line = ReadLineWithCont(sr);

                        if (line != null && line.StartsWith(NotaBoletoChave))
                        {
                            CommandList.AddCommand(new NFeBoletoChaveHeaderCommand(null));

                            while (line != null && line.StartsWith(NotaBoletoChave))
                            {
                                CommandList.AddCommand(new NFeBoletoChaveCommand(line));
                                AddContext(NotaBoletoChave + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            CommandList.AddCommand(new NFeBoletoChaveFooterCommand(null));

                            // NaoImprimir and Impressora are each optional and taken at most once,
                            // in that order.
                            if (line != null && line.StartsWith(NotaBoletoNaoImprimir))
                            {
                                CommandList.AddCommand(new NFeBoletoNaoImprimirCommand(line));
                                AddContext(NotaBoletoNaoImprimir + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            if (line != null && line.StartsWith(NotaBoletoImpressora))
                            {
                                CommandList.AddCommand(new NFeBoletoImpressoraCommand(line));
                                AddContext(NotaBoletoImpressora + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            if (line != null && line.StartsWith(NotaBoletoFormulario))
                            {
                                // Each formulário gets its own boleto header and footer pair.
                                // Inside it come repeated NotaBoletoCodigoBarra records, each
                                // optionally followed by one CodigoBarra2 and then one Qrcode.
                                // Repeated NotaBoletoDados records follow, then an optional run of
                                // BoletoDadosPrimeiraVia records wrapped in their own header and
                                // footer.
                                while (line != null && line.StartsWith(NotaBoletoFormulario))
                                {
                                    CommandList.AddCommand(new NFeBoletoHeaderCommand(null));

                                    CommandList.AddCommand(new NFeBoletoFormularioCommand(line));
                                    AddContext(NotaBoletoFormulario + "BOL");
                                    line = ReadLineWithCont(sr);

                                    while (line != null && line.StartsWith(NotaBoletoCodigoBarra))
                                    {
                                        CommandList.AddCommand(new NFeBoletoCodigoBarraCommand(line));
                                        AddContext(NotaBoletoCodigoBarra + "BOL");
                                        line = ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(NotaBoletoCodigoBarra2))
                                        {
                                            CommandList.AddCommand(new NFeBoletoCodigoBarra2Command(line));
                                            AddContext(NotaBoletoCodigoBarra2 + "BOL");
                                            line = ReadLineWithCont(sr);
                                        }

                                        if (line != null && line.StartsWith(NotaBoletoQrcode))
                                        {
                                            CommandList.AddCommand(new NFeBoletoQrcodeCommand(line));
                                            AddContext(NotaBoletoQrcode + "BOL");
                                            line = ReadLineWithCont(sr);
                                        }
                                    }

                                    while (line != null && line.StartsWith(NotaBoletoDados))
                                    {
                                        CommandList.AddCommand(new NFeBoletoCamposCommand(line));
                                        AddContext(NotaBoletoDados + "BOL");
                                        line = ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(BoletoDadosPrimeiraVia))
                                    {
                                        CommandList.AddCommand(new NFeBoletoCamposPrimeiraViaHeaderCommand(null));

                                        while (line != null && line.StartsWith(BoletoDadosPrimeiraVia))
                                        {
                                            CommandList.AddCommand(new NFeBoletoCamposPrimeiraViaCommand(line));
                                            AddContext(BoletoDadosPrimeiraVia + "BOL");
                                            line = ReadLineWithCont(sr);
                                        }

                                        CommandList.AddCommand(new NFeBoletoCamposPrimeiraViaFooterCommand(null));
                                    }

                                    CommandList.AddCommand(new NFeBoletoFooterCommand(null));
                                }
                            }
                            else
                            {
                                // Reached when anything other than a formulário follows the key,
                                // NaoImprimir and Impressora records. A null line makes
                                // GenerateErrorMsg throw, and the catch records the generic error.
                                return GenerateErrorMsg(line, "<boleto>", NotaBoletoFormulario);
                            }
                        }
                        else
                        {
                            return GenerateErrorMsg(line, "<boletos>", NotaBoletoChave);
                        }

                        // The additional-data header is built from null, so the BoletoDadosAdic
                        // record's fields are not passed on. Its B2B records use the
                        // boleto-specific B2B command.
                        if (line != null && line.StartsWith(BoletoDadosAdic))
                        {
                            CommandList.AddCommand(new NFeDadosAdicHeaderCommand(null));
                            AddContext(BoletoDadosAdic + "BOL");

                            line = ReadLineWithCont(sr);

                            while (line != null && line.StartsWith(BoletoDadosAdicB2B))
                            {
                                CommandList.AddCommand(new NFeDadosAdicB2BBoletoCommand(line));
                                AddContext(BoletoDadosAdicB2B + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            CommandList.AddCommand(new NFeDadosAdicFooterCommand(null));
                        }

                        // Any remaining line, including an empty one, is rejected with an error
                        // naming BoletoDadosAdicB2B. Only reaching the exact end of the text leads
                        // to the footer.
                        if (line != null)
                        {
                            return GenerateErrorMsg(line, "<boletos>", BoletoDadosAdicB2B);
                        }
                    }
                    else
                    {
                        // A missing boletos header is reported with NotaBoleto as the expected id.
                        return GenerateErrorMsg(line, "<boletos>", NotaBoleto);
                    }

                    CommandList.AddCommand(new NFeBoletosFooterCommand(null));

                    return null;
                }
            }
            catch (Exception exception)
            {
                // Exceptions, including those raised by GenerateErrorMsg on a null line, become a
                // generic format error, and the method returns null.
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }

        /// <summary>
        /// Builds the five-part error string for the boleto flows. The id part is the text before
        /// the first separator, or the whole line when it has none. A format error tagged with tag
        /// is also recorded when IsConnectorSrv is set or that id is not four characters long; tag
        /// never appears in the returned string. For example, with NumberLine 15, line 'ABCD;1' and
        /// ';', the result is '15;ABCD;;;Incorreto. Esperando por um registro ID ' plus field. A
        /// null line throws at Split.
        /// </summary>
        private string GenerateErrorMsg(string line, string tag, string field)
        {
            var error = line.Split(Separator)[0];
            if (IsConnectorSrv || error.Length != 4)
            {
                CreateError(new TransformError(NumberLine, string.Empty, tag, string.Empty,
                    "Arquivo com Formação Incorreta", string.Empty));
            }

            var valField = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);
            return string.Empty + NumberLine + Separator + line.Substring(0, valField) + Separator + Separator +
                   Separator + "Incorreto. Esperando por um registro ID " + field;
        }

        /// <summary>
        ///     Preenche a lista de comandos de acordo com o TXT de recopi
        /// </summary>
        private string FillRecopiCommandList()
        {
            // The records must appear in this order: a skipped first line, then zero or more
            // request groups. Each group is a RecopiRequest, a RecopiRequestItemList, one or more
            // RecopiRequestItem records and an optional RecopiRequestNF. The envelope header and
            // footer are always queued on success, so a text with no request still queues both.
            try
            {
                if (!CommandList.Empty)
                    return null;
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    // The first line is skipped, and the envelope header is built from null.
                    var line = sr.ReadLine();

                    CommandList.AddCommand(new NFeRecopiHeaderCommand(null));

                    line = sr.ReadLine();

                    while (line != null && line.StartsWith(RecopiRequest))
                    {
                        CommandList.AddCommand(new NFeRecopiRequestHeaderCommand(line));
                        line = sr.ReadLine();

                        if (line != null && line.StartsWith(RecopiRequestItemList))
                        {
                            CommandList.AddCommand(new NFeRecopiRequestItemListHeaderCommand(null));
                            line = sr.ReadLine();
                        }
                        else
                        {
                            // The item list record must come right after its request. If the text
                            // ended there, line is null, and this Split throws into the catch.
                            var error = line.Split(Separator)[0];
                            if (IsConnectorSrv || error.Length != 4)
                            {
                                CreateError(new TransformError(NumberLine, string.Empty, "<Solicitacao>", string.Empty,
                                    "Arquivo com Formação Incorreta", string.Empty));
                            }

                            var errorIndex = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);

                            return string.Empty + NumberLine + Separator + line.Substring(0, errorIndex) + Separator + Separator +
                                   Separator + "Incorreto. Esperando por um registro ID " + RecopiRequestItemList;
                        }

                        // index counts the items of the current request only; it starts again at
                        // zero for each request.
                        var index = 0;
                        while (line != null && line.StartsWith(RecopiRequestItem))
                        {
                            index++;

                            CommandList.AddCommand(new NFeRecopiRequestItemCommand(line));

                            line = sr.ReadLine();
                        }

                        // A request without any item record returns the 'at least one' error. If
                        // the text ended, line is null and Split throws into the catch.
                        if (index == 0)
                        {
                            var error = line.Split(Separator)[0];
                            if (IsConnectorSrv || error.Length != 4)
                            {
                                CreateError(new TransformError(NumberLine, string.Empty, "<Solicitacao>", string.Empty,
                                    "Arquivo com Formação Incorreta", string.Empty));
                            }

                            var errorIndex = line.IndexOf(Separator) < 0 ? line.Length : line.IndexOf(Separator);

                            return string.Empty + NumberLine + Separator + line.Substring(0, errorIndex) + Separator + Separator +
                                   Separator + "Incorreto. Esperando por ao menos um registro ID " + RecopiRequestItem;
                        }

                        CommandList.AddCommand(new NFeRecopiRequestItemListFooterCommand(null));

                        // The NF record is optional and taken once after the items. The loop then
                        // looks for the next RecopiRequest, and any other id ends the groups.
                        if (line != null && line.StartsWith(RecopiRequestNF))
                        {
                            CommandList.AddCommand(new NFeRecopiRequestNFCommand(line));
                            line = sr.ReadLine();
                        }

                        CommandList.AddCommand(new NFeRecopiRequestFooterCommand(null));
                    }

                    CommandList.AddCommand(new NFeRecopiFooterCommand(null));
                }
                return null;
            }
            catch (Exception exception)
            {
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }

        /// <summary>
        /// Gera o envio de Documentos de Registro de Saída
        /// </summary>
        private void FillRegistroSaidaCommandList()
        {
            // This method has no try/catch and returns nothing, so exceptions reach the caller and
            // no structural error string is produced.
            if (!CommandList.Empty)
                return;
            if (Parans.RemoveSpacesEmpty)
            {
                var filtro = new TransformTxtToXmlFilter();
                Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
            }

            using (var sr = new StringReader(Parans.StringTxt))
            {
                // The first line goes as is to the envelope header. It is the line whose
                // ';REGISTRO' marker chose this flow.
                var line = sr.ReadLine();
                
                CommandList.AddCommand(new EnvRegSaidaHeaderCommand(line));

                line = sr.ReadLine();
                
                // The lote record is optional and taken at most once.
                if (line != null && line.StartsWith(NotaEnvRegistroLote))
                {
                    CommandList.AddCommand(new EnvRegSaidaLoteCommand(line));
                    line = sr.ReadLine();
                }

                // Each NotaRegistro record opens one group. A line with any other id ends the
                // groups, and the rest of the text is ignored.
                while (line != null && line.StartsWith(NotaRegistro))
                {
                    CommandList.AddCommand(new RegSaidaBodyCommand(line));

                    // The registro line is saved because line moves on to the plate records. The
                    // middle command is built from this saved line after the plates, so the plate
                    // commands sit between the body and middle commands.
                    var tempLine = line;

                    line = sr.ReadLine();

                    // The three plate records are each optional and taken at most once, and they
                    // are matched only in the order vehicle, trailer, second trailer.
                    if (line != null && line.StartsWith(NotaRegistroPlacaVeiculo))
                    {
                        CommandList.AddCommand(new RegSaidaPlacaVeiculoCommand(line));
                        line = sr.ReadLine();
                    }

                    if (line != null && line.StartsWith(NotaRegistroPlacaCarreta))
                    {
                        CommandList.AddCommand(new RegSaidaPlacaCarretaCommand(line));
                        line = sr.ReadLine();
                    }

                    if (line != null && line.StartsWith(NotaRegistroPlacaCarreta2))
                    {
                        CommandList.AddCommand(new RegSaidaPlacaCarreta2Command(line));
                        line = sr.ReadLine();
                    }

                    CommandList.AddCommand(new RegSaidaMiddleCommand(tempLine));

                    // Zero or more security-form records close each group before its footer.
                    while (line != null && line.StartsWith(NotaRegistroFormSeguranca))
                    {
                        CommandList.AddCommand(new RegSaidaFormsSegurancaCommand(line));
                        line = sr.ReadLine();
                    }

                    CommandList.AddCommand(new RegSaidaFooterCommand(null));
                }

                CommandList.AddCommand(new EnvRegSaidaFooterCommand(null));
            }
        }

        /// <summary>
        /// Gera o cancelamento de Evento de Documentos de Registro de Saída
        /// </summary>
        private string FillCancRegistroSaidaCommandList()
        {
            // Follows the same record grammar and queues the same commands as
            // FillBoletoCommandList, using the boleto record ids, command classes, 'BOL' context
            // suffix and error strings. It is reached from the event flow whose first line carries
            // ';CANCREGISTRO'.
            try
            {
                if (!CommandList.Empty)
                    return null;
                if (Parans.RemoveSpacesEmpty)
                {
                    var filtro = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filtro.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                using (var sr = new StringReader(Parans.StringTxt))
                {
                    // The first record must match NotaBoletosHeader; for an empty text, line is
                    // null and GenerateErrorMsg throws into the catch.
                    var line = ReadLineWithCont(sr);

                    if (line != null && line.StartsWith(NotaBoletosHeader))
                    {
                        CommandList.AddCommand(new NFeBoletosHeaderCommand(null));

                        AddContext(NotaBoletosHeader + "BOL");
                        line = ReadLineWithCont(sr);

                        if (line != null && line.StartsWith(NotaBoletoChave))
                        {
                            CommandList.AddCommand(new NFeBoletoChaveHeaderCommand(null));

                            while (line != null && line.StartsWith(NotaBoletoChave))
                            {
                                CommandList.AddCommand(new NFeBoletoChaveCommand(line));
                                AddContext(NotaBoletoChave + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            CommandList.AddCommand(new NFeBoletoChaveFooterCommand(null));

                            if (line != null && line.StartsWith(NotaBoletoNaoImprimir))
                            {
                                CommandList.AddCommand(new NFeBoletoNaoImprimirCommand(line));
                                AddContext(NotaBoletoNaoImprimir + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            if (line != null && line.StartsWith(NotaBoletoImpressora))
                            {
                                CommandList.AddCommand(new NFeBoletoImpressoraCommand(line));
                                AddContext(NotaBoletoImpressora + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            // Each formulário opens its own boleto header and footer pair, holding
                            // the barcode, data and first-copy records in that order.
                            if (line != null && line.StartsWith(NotaBoletoFormulario))
                            {
                                while (line != null && line.StartsWith(NotaBoletoFormulario))
                                {
                                    CommandList.AddCommand(new NFeBoletoHeaderCommand(null));

                                    CommandList.AddCommand(new NFeBoletoFormularioCommand(line));
                                    AddContext(NotaBoletoFormulario + "BOL");
                                    line = ReadLineWithCont(sr);

                                    while (line != null && line.StartsWith(NotaBoletoCodigoBarra))
                                    {
                                        CommandList.AddCommand(new NFeBoletoCodigoBarraCommand(line));
                                        AddContext(NotaBoletoCodigoBarra + "BOL");
                                        line = ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(NotaBoletoCodigoBarra2))
                                        {
                                            CommandList.AddCommand(new NFeBoletoCodigoBarra2Command(line));
                                            AddContext(NotaBoletoCodigoBarra2 + "BOL");
                                            line = ReadLineWithCont(sr);
                                        }

                                        if (line != null && line.StartsWith(NotaBoletoQrcode))
                                        {
                                            CommandList.AddCommand(new NFeBoletoQrcodeCommand(line));
                                            AddContext(NotaBoletoQrcode + "BOL");
                                            line = ReadLineWithCont(sr);
                                        }
                                    }

                                    while (line != null && line.StartsWith(NotaBoletoDados))
                                    {
                                        CommandList.AddCommand(new NFeBoletoCamposCommand(line));
                                        AddContext(NotaBoletoDados + "BOL");
                                        line = ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(BoletoDadosPrimeiraVia))
                                    {
                                        CommandList.AddCommand(new NFeBoletoCamposPrimeiraViaHeaderCommand(null));

                                        while (line != null && line.StartsWith(BoletoDadosPrimeiraVia))
                                        {
                                            CommandList.AddCommand(new NFeBoletoCamposPrimeiraViaCommand(line));
                                            AddContext(BoletoDadosPrimeiraVia + "BOL");
                                            line = ReadLineWithCont(sr);
                                        }

                                        CommandList.AddCommand(new NFeBoletoCamposPrimeiraViaFooterCommand(null));
                                    }

                                    CommandList.AddCommand(new NFeBoletoFooterCommand(null));
                                }
                            }
                            else
                            {
                                return GenerateErrorMsg(line, "<boleto>", NotaBoletoFormulario);
                            }
                        }
                        else
                        {
                            return GenerateErrorMsg(line, "<boletos>", NotaBoletoChave);
                        }

                        // The optional additional-data group is built from null, followed by any
                        // B2B records.
                        if (line != null && line.StartsWith(BoletoDadosAdic))
                        {
                            CommandList.AddCommand(new NFeDadosAdicHeaderCommand(null));

                            AddContext(BoletoDadosAdic + "BOL");
                            line = ReadLineWithCont(sr);

                            while (line != null && line.StartsWith(BoletoDadosAdicB2B))
                            {
                                CommandList.AddCommand(new NFeDadosAdicB2BBoletoCommand(line));
                                AddContext(BoletoDadosAdicB2B + "BOL");
                                line = ReadLineWithCont(sr);
                            }

                            CommandList.AddCommand(new NFeDadosAdicFooterCommand(null));
                        }

                        // Any line left over, including an empty one, is rejected; only the exact
                        // end of the text reaches the footer.
                        if (line != null)
                        {
                            return GenerateErrorMsg(line, "<boletos>", BoletoDadosAdicB2B);
                        }

                    }
                    else
                    {
                        return GenerateErrorMsg(line, "<boletos>", NotaBoleto);
                    }

                    CommandList.AddCommand(new NFeBoletosFooterCommand(null));

                    return null;
                }
            }
            catch (Exception exception)
            {
                // Exceptions become a generic format error carrying their message, and the method
                // returns null.
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty,
                    "Arquivo com Formação Incorreta.", exception.Message));
                return null;
            }
        }


        #endregion
    }
}

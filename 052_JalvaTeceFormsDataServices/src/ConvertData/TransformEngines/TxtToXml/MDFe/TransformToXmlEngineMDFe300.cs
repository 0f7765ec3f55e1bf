/*
 * Turns pipe-style MDFe 3.00 text records into request XML and checks the text for errors. For
 * send, consult, abort, consult-of-open-documents and adjust requests, a Fill method reads
 * `Parans.StringTxt` line by line and queues one command per record group, and `CommandList`
 * writes the XML or verifies the records. Events skip the command list: they are parsed into an
 * `EventoMDFe` object and serialized. Both public entry points first hide the splitter character
 * inside CDATA sections as "~" so that record splitting does not cut CDATA content.
 * `ExtractDocumentFromTxtEnv` separately copies out one manifest, matched by access key, from a
 * send text.
 */
#region Namespaces

using System;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Abort;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Ajuste;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Consult;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.ConsultDocNotClosed;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Events;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.Trees;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using System.Text.RegularExpressions;
#endregion

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe
{
    /// <summary>
    /// Exposes an interface to convert XML strings
    /// </summary>
    public class TransformToXmlEngineMDFe300 : AbstractTransformToXmlEngine
    {
        public TransformToXmlEngineMDFe300()
        {
            // Starts with an empty document number rather than null.
            CurrentDocumentNumber = string.Empty;
        }

        /// <summary>
        /// Transforms the text to XML.
        /// Caution: this method is not validating the txt before convert, if is necessary to validate the text
        /// use the method: VerifyText
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Returns the source text in the XML pattern defined by SEFAZ.</returns>
        public override string TransformTextToXml(TransformEngineEnum type)
        {

            // Special-character removal runs before the CDATA substitution, so it sees the
            // original splitter characters.
            if (Parans.RemoveSpecialCharEnabled)
            {
                Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();
            }
            // Splitter characters inside CDATA become "~" while the records are parsed.
            // `Parans.StringTxt` keeps this substitution after the method returns; only the
            // generated XML gets it reversed.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            // Events follow their own parse-and-serialize path and do not use the command list.
            // They put the CDATA separator back as their fields are read.
            if (type == TransformEngineEnum.Event)
            {
                return VerifyTextEvent(false);
            }

            // Each Fill method returns early if `CommandList` already holds commands, so commands
            // queued by an earlier call, for instance by `VerifyText`, are reused here. Unknown
            // types produce an empty string.
            switch (type)
            {
                case TransformEngineEnum.Send:
                    FillSendCommandList();
                    break;
                case TransformEngineEnum.Consult:
                    FillConsultCommandList();
                    break;
                case TransformEngineEnum.Abort:
                    FillAbortCommandList();
                    break;
                case TransformEngineEnum.ConsultDocNotClosed:
                    FillConsultDocNotClosedCommandList();
                    break;
                case TransformEngineEnum.Adjust:
                    FillAdjustCommandList();
                    break;
                default:
                    return string.Empty;
            }

            var builder = new StringBuilder();
            // The queued commands append their XML to the shared builder in the order they were
            // added: header, body records, then footer.
            CommandList.ExecuteCommands(builder);
            // Restores the splitter character inside CDATA in the output, reversing the earlier
            // substitution.
            string result = builder.ToString().ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());
            builder = null;
            return result;
        }

        /// <summary>
        /// This method verifies the source text.
        /// Errors and warnings are registered in the 'ErrorList'.
        /// This method ignores the property 'Parans.ConvertInvalidElement'.
        /// </summary>
        /// <param name="type">The type.</param>
        public override void VerifyText(TransformEngineEnum type)
        {
            // Uses the same preprocessing as `TransformTextToXml`, so the verified text matches
            // what conversion would parse.
            if (Parans.RemoveSpecialCharEnabled)
            {
                Parans.StringTxt = Parans.StringTxt.RemoveSpecialCaracters();
            }

            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA(Parans.SplitterCharacter.ToString(), "~");

            if (type == TransformEngineEnum.Event)
            {
                // Event verification only records errors, because it is called with validation on;
                // the serialized XML is discarded.
                VerifyTextEvent(true);
            }
            else
            {
                string error = string.Empty;

                // Only the send type is filled here; for other types the command list is verified
                // as it already stands.
                switch (type)
                {
                    case TransformEngineEnum.Send:
                        error = FillSendCommandList();
                        break;
                }

                if (!string.IsNullOrEmpty(error))
                {
                    // The error string has five separator-joined fields: line number, group id,
                    // group name, tag and description. For a send text whose second line is not
                    // the lot record, it reads as line number, that line's first field,
                    // "<enviMDFe>", "idLote" and the message. Those five fields map to the
                    // `TransformError` arguments through the index constants.
                    string[] errorParams = error.Split(AbstractTransformToXml.Separator);
                    CreateError(new TransformError(Convert.ToInt32(errorParams[0]), errorParams[_idGroup], errorParams[_groupName], errorParams[_tag], errorParams[_description]));
                }

                // Command-level verification runs even when the fill step reported a structural
                // error, so both kinds of error can appear together.
                CommandList.Verify();

                // A line tree is built from the engine's context lines, then checked, and the
                // results are reported against this engine.
                var checkTree = new MDFeCheckTree300();
                checkTree.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);
                checkTree.ExecuteCheck(this);
            }

            // Puts the real splitter back into the source text, so a later `TransformTextToXml`
            // call starts from the original CDATA content.
            Parans.StringTxt = Parans.StringTxt.ReplaceValuesInCDATA("~", Parans.SplitterCharacter.ToString());
        }

        /// <summary>
        /// Extract MDFe document from text 'Enviar MDFe'(sends to SEFAZ) that contains the same access key of the retorn 'DownLoad MDFe (sent by SEFAZ)'.
        /// </summary>
        /// <param name="txtEnv">The text enviar MDFe.</param>
        /// <param name="accessKey">The access key.</param>
        /// <param name="calcDigitVerifier">if set to <c>true</c> [calc digit verifier].</param>
        /// <returns></returns>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            var sb = new StringBuilder();
            var reader = new StringReader(txtEnv);
            // Everything before the first infMDFe record is the shared header, and it is prepended
            // to the extracted manifest.
            string initialPartTxt = txtEnv.Substring(0, txtEnv.IndexOf(AbstractTransformToXmlMDFe300.InfMDFe + AbstractTransformToXml.Separator));
            string str = string.Empty;
            do
            {
                str = reader.ReadLine();
                if (!string.IsNullOrEmpty(str) && str.StartsWith(AbstractTransformToXmlMDFe300.InfMDFe + AbstractTransformToXml.Separator))
                {
                    // A trailing separator is dropped before splitting, so the last part is the
                    // key and not an empty string. For example, "X|a|b|" gives the parts X, a and
                    // b.
                    var partsOfinfMDFeLine = str.Trim().EndsWith(AbstractTransformToXml.Separator.ToString()) ? str.Trim().Remove(str.Trim().Length - 1).Split(AbstractTransformToXml.Separator) :
                                                                                                               str.Split(AbstractTransformToXml.Separator);
                    string accessKeyInText = partsOfinfMDFeLine[partsOfinfMDFeLine.Length - 1].Trim();//E05

                    string accessKeyCalc = accessKey;
                    // With `calcDigitVerifier` set, the last character of both keys is ignored, so
                    // a key whose check digit differs still matches.
                    if (calcDigitVerifier)
                    {
                        accessKeyCalc = accessKey.Remove(accessKey.Length - 1);
                        accessKeyInText = accessKeyInText.Remove(accessKeyInText.Length - 1);
                    }

                    // Only the first matching infMDFe record is copied; the outer loop then stops.
                    if (accessKeyCalc == accessKeyInText)
                    {
                        sb.Append(initialPartTxt);
                        sb.AppendLine(str);

                        // Copies the matching manifest's lines until the next manifest or infMDFe
                        // record starts or the text ends. An empty line also stops the copy,
                        // because the loop condition ends on empty strings as well as null.
                        do
                        {
                            str = reader.ReadLine();
                            if (!string.IsNullOrEmpty(str) && (str.StartsWith(AbstractTransformToXmlMDFe300.InfMDFe + AbstractTransformToXml.Separator) || str.StartsWith(AbstractTransformToXmlMDFe300.Manifesto)))
                            {
                                break;
                            }

                            if (!string.IsNullOrEmpty(str))
                            {
                                sb.AppendLine(str);
                            }


                        } while (!string.IsNullOrEmpty(str));

                        // Leaving here also skips the rest of the text.
                        break;
                    }
                }

            } while (!string.IsNullOrEmpty(str));

            // If no key matches, the result is an empty string, not the header alone.
            reader.Close();
            string result = sb.ToString();
            sb = null;
            return result;
        }

        #region Private Method(s)

        /// <summary>
        /// Field positions in the separator-joined error strings built by `FillSendCommandList`;
        /// position 0 is the line number.
        /// </summary>
        private static readonly int _idGroup = 1;
        private static readonly int _groupName = 2;
        private static readonly int _tag = 3;
        private static readonly int _description = 4;


        /// <summary>
        /// Fills the send command list. The commandList is responsible to persist and hold the MDFe text
        /// </summary>
        private string FillSendCommandList()
        {
            try
            {
                // A null return means either success or an existing list; a structural failure
                // returns the error string instead.
                if (!CommandList.Empty)
                    return null;

                var mDFeBuilder = new StringBuilder();

                // Empty spaces are removed from the source text itself, so the trimmed text stays
                // in `Parans.StringTxt` for later calls.
                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter tf = new TransformTxtToXmlFilter();
                    Parans.StringTxt = tf.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
                }

                using (StringReader reader = new StringReader(Parans.StringTxt))
                {
                    string txtManifTag = ReadLineWithCont(reader);
                    string firtLine = txtManifTag;

                    // The first line must be the MDFe record and the second the lot-id record;
                    // otherwise a five-field error string is returned and no manifest is queued.
                    if (!string.IsNullOrEmpty(txtManifTag) && txtManifTag.StartsWith(AbstractTransformToXmlMDFe300.MDFe))
                    {
                        CommandList.AddCommand(new EnviMDFeHeaderCommand(txtManifTag));
                        txtManifTag = ReadLineWithCont(reader);
                        AddContext(AbstractTransformToXmlMDFe300.MDFe);

                        if (!string.IsNullOrEmpty(txtManifTag) && txtManifTag.StartsWith(AbstractTransformToXmlMDFe300.MDFeIdLote + AbstractTransformToXml.Separator))
                        {
                            CommandList.AddCommand(new MDFeLoteCommand(txtManifTag));
                            txtManifTag = ReadLineWithCont(reader);
                            AddContext(AbstractTransformToXmlMDFe300.MDFeIdLote);
                        }
                        else
                        {
                            return NumberLine.ToString() + AbstractTransformToXml.Separator + txtManifTag.Split(AbstractTransformToXml.Separator)[0] + AbstractTransformToXml.Separator + "<enviMDFe>" + AbstractTransformToXml.Separator + "idLote" + AbstractTransformToXml.Separator + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlMDFe300.MDFeIdLote;
                        }
                    }
                    else
                    {
                        return NumberLine.ToString() + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator + "<MDFe>" + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlMDFe300.MDFe;
                    }

                    do
                    {

                        // Only the first block can start with the additional-data record. Later
                        // passes arrive here with a Manifesto line, because the inner loop stops
                        // only at Manifesto lines or at the end of the text.
                        if (txtManifTag == null || !(txtManifTag.StartsWith(AbstractTransformToXmlMDFe300.Manifesto) || txtManifTag.StartsWith(AbstractTransformToXmlMDFe300.DadosAdic)))
                        {
                            if (string.IsNullOrEmpty(txtManifTag))
                            {
                                return NumberLine.ToString() + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator + "<MDFe>" + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlMDFe300.Manifesto;
                            }
                            else
                            {
                                return NumberLine.ToString() + AbstractTransformToXml.Separator + txtManifTag.Split(AbstractTransformToXml.Separator)[0] + AbstractTransformToXml.Separator + "<MDFe>" + AbstractTransformToXml.Separator + AbstractTransformToXml.Separator + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlMDFe300.Manifesto;
                            }

                        }

                        // The builder is cleared for each manifest, so each `ManifestoCommand`
                        // receives exactly one block's lines, ending in newlines.
                        mDFeBuilder.Length = 0;
                        // Collects the lines up to the next Manifesto record; those lines include
                        // the additional-data and detail records. Blank lines stay inside the
                        // block.
                        do
                        {
                            mDFeBuilder.Append(txtManifTag).Append(Environment.NewLine); //D01|1
                            txtManifTag = reader.ReadLine();
                        } while (txtManifTag != null && !txtManifTag.StartsWith(AbstractTransformToXmlMDFe300.Manifesto));
                        CommandList.AddCommand(new ManifestoCommand(mDFeBuilder.ToString(), CommandList.Engine));
                    } while (txtManifTag != null);

                    // The outer loop ends only at the end of the text, and the first line already
                    // passed the MDFe check, so a successful parse always closes with the footer.
                    if (string.IsNullOrEmpty(txtManifTag) && firtLine.StartsWith(AbstractTransformToXmlMDFe300.MDFe))
                    {
                        CommandList.AddCommand(new EnviMDFeFooterCommand(null));
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // Any exception, such as a split on a missing line, becomes a single format error
                // at the current line number, and null is returned, so `VerifyText` adds no second
                // error.
                CreateError(new TransformError(NumberLine, string.Empty, string.Empty, string.Empty, "Arquivo com Formação Incorreta.", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Fills the abort command list. The commandList is responsible to persist and hold the MDFe text
        /// </summary>
        private void FillAbortCommandList()
        {
            // Abort text is one header line followed by abort records.
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter tf = new TransformTxtToXmlFilter();
                Parans.StringTxt = tf.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }


            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                // The header line is read but not used; the header command gets null.
                var textCancelTag = reader.ReadLine();
                CommandList.AddCommand(new MDFeAbortHeaderCommand(null));

                textCancelTag = reader.ReadLine();

                // Only a run of consecutive abort records is taken; reading stops at the first
                // other line, and anything after it is ignored.
                while (textCancelTag != null && textCancelTag.StartsWith(AbstractTransformToXmlMDFe300.ManifestoAbort))
                {
                    CommandList.AddCommand(new MDFeAbortMiddleCommand(textCancelTag));
                    textCancelTag = reader.ReadLine();
                }

                // The footer is added even when no abort records were found, so the request is
                // always closed.
                CommandList.AddCommand(new MDFeAbortFooterCommand(null));

            }
        }

        /// <summary>
        /// Fills the consult command list. The commandList is responsible to persist and hold the MDFe text
        /// </summary>
        private void FillConsultCommandList()
        {
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter tf = new TransformTxtToXmlFilter();
                Parans.StringTxt = tf.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                // Unlike abort, the consult header command receives the first line's content.
                string consultaTag = reader.ReadLine();
                CommandList.AddCommand(new MDFeConsultHeaderCommand(consultaTag));

                consultaTag = reader.ReadLine();

                while (consultaTag != null && consultaTag.StartsWith(AbstractTransformToXmlMDFe300.ManifestoConsult))
                {
                    CommandList.AddCommand(new MDFeConsultCommand(consultaTag));
                    consultaTag = reader.ReadLine();
                }
            }
            // This footer is added after the reader is disposed; it still runs whenever the list
            // started empty.
            CommandList.AddCommand(new MDFeConsultFooterCommand(null));
        }

        /// <summary>
        /// Verifies the text event.
        /// </summary>
        /// <returns></returns>
        private string VerifyTextEvent(bool hasToValidate)
        {
            // All event lines are loaded into an array because both the validator and the
            // converter work on whole-line arrays.
            var cadTx = new System.Collections.Generic.List<string>();
            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                string str;
                while ((str = reader.ReadLine()) != null)
                {
                    cadTx.Add(str);
                }
            }
            var lâco = cadTx.ToArray();

            VerifyMDFeEvent oCmd = new VerifyMDFeEvent();
            // A new validator's error list is cleared before use, and conversion errors are added
            // to the same list.
            oCmd.ErrorList.Clear();

            oCmd.Lines = lâco;
            oCmd.Validate();

            EventoMDFe xmlVO = new EventoMDFe();
            // Conversion and automatic fixes run only when structural validation found no errors.
            if (oCmd.ErrorList.Count == 0)
            {
                ConvertMDFeEvent oCmdConv = new ConvertMDFeEvent();
                oCmdConv.ConvertTxtToEventVO(lâco, xmlVO, oCmd.ErrorList, Parans.RemoveSpacesEmpty);

                if (Parans.CalcDigitVerifier)
                {
                    MDFeInfEvento infEvento = xmlVO.infEvento as MDFeInfEvento;
                    if (infEvento != null)
                    {
                        // The key's last digit is recomputed from its first 43 characters, so a
                        // 44-character key always leaves with a correct check digit, whatever its
                        // last digit was before.
                        if (infEvento.chMDFe != null && infEvento.chMDFe.Length == 44) // calc digit for all events with this parameter
                        {
                            string digitoVerif = infEvento.chMDFe.Substring(0, 43).CheckVerifierDigit();
                            StringBuilder nfeId = new StringBuilder(infEvento.chMDFe.Substring(0, 43));
                            nfeId.Append(digitoVerif);
                            infEvento.chMDFe = nfeId.ToString();
                        }
                        // In ids of 54 or more characters, the 44 characters starting at offset 8
                        // are treated as the key. For a 54-character id these are positions 8 to
                        // 51, with two characters after them, and the key's check digit is
                        // replaced in place.
                        if (infEvento.id != null && infEvento.id.Length >= 54) // has atribute 'mod' in id
                        {
                            var idParts = new string[3];
                            idParts[0] = infEvento.id.Substring(2, 6);
                            idParts[1] = infEvento.id.Substring(8, 44);
                            idParts[2] = infEvento.id.Substring(52);

                            string digitoVerif = idParts[1].Substring(0, 43).CheckVerifierDigit();
                            infEvento.id = infEvento.id.Replace(idParts[1], idParts[1].Substring(0, 43) + digitoVerif);
                        }
                    }
                    xmlVO.infEvento = infEvento;
                }

                // The automatic values fill only fields left empty, so values given in the text
                // take priority.
                if (Parans.InsertAutomaticFields)   // places versao and attr
                {
                    // in eventoMDFe
                    if (string.IsNullOrEmpty(xmlVO.versao))
                    {
                        xmlVO.versao = Parans.AutomaticVersion;
                    }
                    if (string.IsNullOrEmpty(xmlVO.versao))
                    {
                        xmlVO.versao = Parans.AutomaticVersion;
                    }

                    MDFeInfEvento infEvento = xmlVO.infEvento as MDFeInfEvento;
                    if (infEvento != null)
                    {
                        if (string.IsNullOrEmpty(infEvento.tpAmb))
                        {
                            infEvento.tpAmb = Parans.AutomaticTpAmb;
                        }
                        if (infEvento.detEvento != null)
                        {
                            // `detEvento` is accessed dynamically, so the event detail type must
                            // expose a `versao` property at run time, or a runtime binder
                            // exception is thrown.
                            dynamic detEvento = infEvento.detEvento;
                            if (string.IsNullOrEmpty(detEvento.versao))
                            {
                                detEvento.versao = Parans.AutomaticVersion;
                                infEvento.detEvento = detEvento;
                            }
                        }
                    }

                    xmlVO.infEvento = infEvento;
                }

                // Attribute validation runs only in verify mode and only on an object that
                // converted without errors.
                if (hasToValidate)
                {
                    oCmd.ValidateAttributes(typeof(EventoMDFe), xmlVO);
                }
            }

            // Validator and converter errors are copied into this engine's error list so callers
            // see them through the usual error reporting.
            if (oCmd.ErrorList.Count != 0)
            {
                foreach (var item in oCmd.ErrorList)
                {
                    CreateError(item);
                }
            }

            // In convert mode the object is serialized even when errors were recorded, so the XML
            // can be incomplete; callers should check the error list.
            if (!hasToValidate)
            {
                string XMLEventMDFe = xmlVO.SerializeWithoutNamespace();
                XMLEventMDFe = XMLEventMDFe.InsertXmlnsMDFeTags();
                // The signature state can insert a signature, remove one, or leave the serialized
                // XML as it is.
                if (Parans.Signature == SignatureState.InsertAssign)
                {
                    XMLEventMDFe = XMLEventMDFe.InsertSignature();
                }
                else if (Parans.Signature == SignatureState.RemoveAssing)
                {
                    XMLEventMDFe = XMLEventMDFe.RemoveSignature();
                }

                // Whitespace between tags is collapsed; for example, ">\n  <" becomes "><".
                // Whitespace inside element text is kept.
                Regex _regex = new Regex(@">\s*<");
                XMLEventMDFe = _regex.Replace(XMLEventMDFe, "><");

                return XMLEventMDFe;
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the consult command list. The commandList is responsible to persist and hold the MDFe text
        /// </summary>
        private void FillConsultDocNotClosedCommandList()
        {
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter tf = new TransformTxtToXmlFilter();
                Parans.StringTxt = tf.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                // The first line goes to the header command, as in the regular consult.
                string consultaTag = reader.ReadLine();
                CommandList.AddCommand(new MDFeConsultDocNotClosedHeaderCommand(consultaTag));

                consultaTag = reader.ReadLine();

                // Only consecutive open-document consult records are taken; the first other line
                // ends the list.
                while (consultaTag != null && consultaTag.StartsWith(AbstractTransformToXmlMDFe300.ManifestoConsultDocNotClosed))
                {
                    CommandList.AddCommand(new MDFeConsultDocNotClosedMiddleCommand(consultaTag));
                    consultaTag = reader.ReadLine();
                }
            }

            // The footer is added outside the reader block and closes the request even when no
            // records followed the header.
            CommandList.AddCommand(new MDFeConsultDocNotClosedFooterCommand(null));
        }

        /// <summary>
        /// Fills the adjust command list. The commandList is responsible to persist and hold the MDFe text
        /// </summary>
        private void FillAdjustCommandList()
        {
            if (!CommandList.Empty)
                return;

            if (Parans.RemoveSpacesEmpty)
            {
                TransformTxtToXmlFilter tf = new TransformTxtToXmlFilter();
                Parans.StringTxt = tf.RemoveEmptySpaces(Parans.StringTxt, AbstractTransformToXml.Separator.ToString());
            }

            using (StringReader reader = new StringReader(Parans.StringTxt))
            {
                // The first line is skipped; the adjust header command gets null, as in abort.
                string ajusteTag = reader.ReadLine();
                CommandList.AddCommand(new MDFeAjusteHeaderCommand(null));

                ajusteTag = reader.ReadLine();

                // Any number of key-adjust records may come first, in sequence.
                while (ajusteTag != null && ajusteTag.StartsWith(AbstractTransformToXmlMDFe300.ManifestoAjusteChave) )
                {
                    CommandList.AddCommand(new MDFeAjusteChaveCommand(ajusteTag));
                    ajusteTag = reader.ReadLine();
                }

                // At most one final-status record is accepted, and only right after the key
                // records; any later lines are ignored.
                if (ajusteTag != null && ajusteTag.StartsWith(AbstractTransformToXmlMDFe300.ManifestoAjusteIntegrarStatusFinal))
                {
                    CommandList.AddCommand(new MDFeAjusteIntegrarStatusFinalCommand(ajusteTag));
                    ajusteTag = reader.ReadLine();
                }

                // The footer closes the adjust request whatever records were found.
                CommandList.AddCommand(new MDFeAjusteFooterCommand(null));

            }
        }
        #endregion
    }
}

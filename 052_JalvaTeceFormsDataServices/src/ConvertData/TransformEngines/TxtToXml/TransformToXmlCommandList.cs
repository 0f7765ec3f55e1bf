/*
 * Collects the commands built from the lines of a text input file, checks them, then runs them in
 * order to write XML into one StringBuilder. Verify walks the commands in the order they were
 * added and remembers the latest key, ide and emit commands of an NF-e, CT-e, simplified CT-e or
 * MDF-e. When an emit or NF-e product command arrives, it cross-checks the access key against the
 * ide and emit fields. Problems are reported through the engine's CreateError instead of being
 * thrown. Verify also updates the engine type's static current document number and document number
 * list, which every engine and command list in the process shares.
 */
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Inut;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Collections.Generic;
using System.Text;
using CTe400Send = JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;
using CTeSimp400Send = JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Holds the command sequence for one engine. Commands must be added in input-file order,
    /// because Verify pairs each emit or product command with the most recent key and ide commands
    /// seen before it.
    /// </summary>
    public class TransformToXmlCommandList
    {
        /// <summary>
        /// Engine handed to every command when it is added. Replacing it later through Engine does
        /// not reach commands already in the list, because AddCommand copies the reference into
        /// each command.
        /// </summary>
        private AbstractTransformToXmlEngine _engine;
        /// <summary>
        /// Setting this affects only commands added afterwards.
        /// </summary>
        public AbstractTransformToXmlEngine Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

        /// <summary>
        /// Insertion order is both execution and verification order. Nothing here reorders or
        /// removes duplicates, so adding the same command twice makes it run and verify twice.
        /// </summary>
        private List<ITransformToXmlCommand> commands = new List<ITransformToXmlCommand>();

        /// <summary>
        /// The engine is not checked for null here; a null engine makes the first AddCommand fail
        /// when it reads NumberLine.
        /// </summary>
        public TransformToXmlCommandList(AbstractTransformToXmlEngine engine)
        {
            _engine = engine;
        }

        /// <summary>
        /// Binds the command to this list's engine and stamps it with the engine's current
        /// NumberLine. It must therefore be called while the engine still points at the line the
        /// command came from, since errors raised later for the command carry that number.
        /// </summary>
        public void AddCommand(ITransformToXmlCommand command)
        {
            command.Engine = _engine;
            command.NumberLine = _engine.NumberLine;
            commands.Add(command);
        }

        /// <summary>
        /// Calls Execute on each command in insertion order and passes them all the same
        /// StringBuilder, so the output follows the order of the AddCommand calls. An exception
        /// from one command stops the commands after it.
        /// </summary>
        public void ExecuteCommands(StringBuilder sb)
        {
            foreach (ITransformToXmlCommand command in commands)
            {
                command.Execute(sb);
            }
        }

        /// <summary>
        /// Runs the checks that span several lines, then each command's own Verify. The three
        /// locals hold the latest key header, ide header and emit (or product) command seen so far.
        /// They are not reset when a new document starts, so a command left over from the previous
        /// document is used until a newer one replaces it.
        /// </summary>
        public void Verify()
        {
            ITransformToXmlCommand documentKeyCommand = null;
            ITransformToXmlCommand documentKeyFieldsCommand = null;
            ITransformToXmlCommand emitCommand = null;

            foreach (ITransformToXmlCommand command in commands)
            {
                /* Log documento */
                if (command.IsAnyOfType(
                    typeof(CTeLoteCommand),
                    typeof(ManifestoCommand)))
                {
                    // A lot or manifest line opens a batch in which no document is current yet, so
                    // the shared current number is cleared until the next ide header sets it.
                    AbstractTransformToXmlEngine.CurrentDocumentNumber = string.Empty;
                }
                else if (command.IsAnyOfType(
                    typeof(NFeIdeHeaderCommand),
                    typeof(CTeIdeHeaderCommand),
                    typeof(CTe400Send.CTeIdeHeaderCommand),
                    typeof(CTeSimp400Send.CTeIdeHeaderCommand),
                    typeof(MDFeIdeHeaderCommand)))
                {
                    // The ide header carries the document number, which becomes the current
                    // number. It is appended to the shared list even when GetDocumentNumber
                    // returns an empty string for an unreadable value.
                    string currentNumber = GetDocumentNumber(command);
                    AbstractTransformToXmlEngine.CurrentDocumentNumber = currentNumber;
                    AbstractTransformToXmlEngine.DocumentNumbers.Add(currentNumber);
                }

                /* Verificar campos da chave do documento */
                if (command.IsAnyOfType(
                    typeof(NFeHeaderCommand),
                    typeof(CTeHeaderCommand),
                    typeof(CTe400Send.CTeHeaderCommand),
                    typeof(CTeSimp400Send.CTeHeaderCommand),
                    typeof(CTeInutInfCommand),
                    typeof(MDFeHeaderCommand)))
                {
                    // Remember the key header; its access key is checked only later, once matching
                    // ide and emit commands have been seen.
                    documentKeyCommand = command;

                    if (command.IsAnyOfType(typeof(CTeInutInfCommand)))
                        VerifyDocumentKeyFields(documentKeyCommand, null, null);
                }
                else if (command.IsAnyOfType(
                    typeof(NFeIdeHeaderCommand),
                    typeof(CTeIdeHeaderCommand),
                    typeof(CTe400Send.CTeIdeHeaderCommand),
                    typeof(CTeSimp400Send.CTeIdeHeaderCommand),
                    typeof(MDFeIdeHeaderCommand)))
                {
                    // Remember the ide header whose fields are compared against the key when the
                    // emit line arrives.
                    documentKeyFieldsCommand = command;

                    if (command.IsAnyOfType(typeof(NFeInutInfBodyCommand)))
                        VerifyDocumentKeyFields(documentKeyCommand, documentKeyFieldsCommand, null);
                }
                else if (command.IsAnyOfType(
                    typeof(NFeEmitHeaderCommand),
                    typeof(CTeEmitHeaderCommand),
                    typeof(CTe400Send.CTeEmitHeaderCommand),
                    typeof(CTeSimp400Send.CTeEmitHeaderCommand),
                    typeof(MDFeEmitHeaderCommand)))
                {
                    // The emit header completes the set needed for the key check, so all three
                    // remembered commands are compared now. If no key header has been seen yet, no
                    // branch matches; if the ide command is missing, the check throws inside
                    // VerifyDocumentKeyFields and is silently skipped.
                    emitCommand = command;
                    VerifyDocumentKeyFields(documentKeyCommand, documentKeyFieldsCommand, emitCommand);
                }
                else if (command.IsAnyOfType(
                    typeof(NFeDetProdHeaderCommand)))
                {
                    // A product line takes the emit slot, which makes VerifyDocumentKeyFields run
                    // its CEST check instead of the key check, once per product line.
                    emitCommand = command;
                    VerifyDocumentKeyFields(documentKeyCommand, documentKeyFieldsCommand, emitCommand);
                }

                // Each command's own checks run after the cross-line checks, for every command
                // whatever its type.
                command.Verify();
            }
        }

        /// <summary>
        /// Reads the document number from an ide header line and normalises it to nine digits, or
        /// returns an empty string on any failure.
        /// </summary>
        private string GetDocumentNumber(ITransformToXmlCommand command)
        {
            try
            {
                // Position of the number field: nCT and nMDF are field 7 of the CT-e, simplified
                // CT-e and MDF-e ide lines, nNF is field 6 of the NF-e one.
                int indexNumber = command.IsAnyOfType(typeof(NFeIdeHeaderCommand)) ? 6 : 7;

                // Parsing through long drops leading zeros before padding, so "00042" becomes 42
                // and then "000000042". A value longer than nine digits is kept whole, not cut. A
                // missing or non-numeric field, or a command that is not an
                // AbstractTransformToXml, throws and lands in the catch.
                long result = long.Parse(((AbstractTransformToXml)command).Data.Split(AbstractTransformToXml.Separator)[indexNumber]);
                return result.ToString().PadLeft(9, '0');
            }
            catch
            {
                // Failure yields an empty number instead of an exception, so Verify carries on
                // with the remaining commands.
                return string.Empty;
            }
        }

        /// <summary>
        /// True when no commands have been added since construction or since the last Clear.
        /// </summary>
        public bool Empty
        {
            get { return commands.Count == 0; }
        }

        /// <summary>
        /// Removes only the commands; the engine and the static current number and number list are
        /// left as they are.
        /// </summary>
        public void Clear()
        {
            commands.Clear();
        }

        /// <summary>
        /// Compares each part of the access key with the field it is built from and creates a
        /// TransformError for every mismatch. The emit command's type is tested first, then the key
        /// command's type, to choose the branch. Any failure, such as a null command, a missing
        /// field or a value too short for Substring, is swallowed by the catch. Checks after the
        /// failing one are then not done, while errors already created stay.
        /// </summary>
        private void VerifyDocumentKeyFields(ITransformToXmlCommand documentKeyCommand, ITransformToXmlCommand documentKeyFieldsCommand, ITransformToXmlCommand emitCommand)
        {
            try
            {
                // For a product line, fields 6, 7 and 8 are read as CEST, indEscala and CNPJFab.
                // This branch wins even when a key command is remembered.
                if (emitCommand is NFeDetProdHeaderCommand)
                {
                    var fields = ((AbstractTransformToXml)emitCommand).Data.Split(AbstractTransformToXml.Separator);
                    var cest = fields[6];
                    var indEscala = fields[7];
                    var CNPJFab = fields[8];

                    // CEST is required once either of the other two fields is filled. Each filled
                    // field produces its own error, so both filled with CEST empty gives two
                    // errors, both with code "3000".
                    if ((!string.IsNullOrEmpty(indEscala) || !string.IsNullOrEmpty(CNPJFab)) && string.IsNullOrEmpty(cest))
                    {
                        if (!string.IsNullOrEmpty(indEscala))
                        {
                            _engine.CreateError(new TransformError(emitCommand.NumberLine, "3000", "<prod>", "CEST", "O campo CEST não pode ser em branco quando o campo indEscala é informado."));
                        }

                        if (!string.IsNullOrEmpty(CNPJFab))
                        {
                            _engine.CreateError(new TransformError(emitCommand.NumberLine, "3000", "<prod>", "CEST", "O campo CEST não pode ser em branco quando o campo CNPJFab é informado."));
                        }
                    }
                }
                else if (documentKeyCommand is NFeHeaderCommand)
                {
                    // The NF-e key is in field 2 of the key header. The key text is read as 3
                    // leading characters, then cUF (2), year and month (4), CNPJ (14), mod (2),
                    // serie (3), nNF (9), tpEmis (1), cNF (8) and cDV (1). Adding up those widths
                    // gives the offsets 3, 5, 9, 23, 25, 28, 37, 38 and 46 used below.
                    var documentKey = ((AbstractTransformToXml)documentKeyCommand).Data.Split(AbstractTransformToXml.Separator)[2];

                    var documentKeyFields = ((AbstractTransformToXml)documentKeyFieldsCommand).Data.Split(AbstractTransformToXml.Separator);
                    var cUF = documentKeyFields[1];
                    var cNF = documentKeyFields[2];

                    var CNPJ = ((AbstractTransformToXml)emitCommand).Data.Split(AbstractTransformToXml.Separator)[1];

                    var mod = documentKeyFields[4];
                    var serie = documentKeyFields[5];
                    var nNF = documentKeyFields[6];
                    var dhEmi = documentKeyFields[7];
                    var tpEmis = documentKeyFields[13];
                    var cDV = documentKeyFields[14];

                    // Mismatches are reported on the ide line with code "2100", except CNPJ, which
                    // is reported on the emit line with "2200". The message is
                    // ChainsConstants.msgKeyField filled with the key and the offending value.
                    if (cUF != documentKey.Substring(3, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "cUF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cUF)));

                    // Builds a YYMM value from dhEmi by taking characters 2-3 (the last two digits
                    // of the year) and 5-6 (the month). This assumes dhEmi starts with a
                    // four-digit year followed by one separator character before the month.
                    if (dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) != documentKey.Substring(5, 4))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "dhEmi",
                            string.Format(ChainsConstants.msgKeyField, documentKey, dhEmi)));

                    // CNPJ is compared as text, so it matches only if it has all 14 digits,
                    // leading zeros included.
                    if (CNPJ != documentKey.Substring(9, 14))
                        _engine.CreateError(new TransformError(emitCommand.NumberLine, "2200", "<emit>", "CNPJ",
                            string.Format(ChainsConstants.msgKeyField, documentKey, CNPJ)));

                    if (mod != documentKey.Substring(23, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "mod",
                            string.Format(ChainsConstants.msgKeyField, documentKey, mod)));

                    // serie and the number are left-padded with zeros to the key's width before
                    // comparing, so serie "1" becomes "001". A value already wider than that width
                    // can never match.
                    if (serie.PadLeft(3, '0') != documentKey.Substring(25, 3))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "serie",
                            string.Format(ChainsConstants.msgKeyField, documentKey, serie)));

                    if (nNF.PadLeft(9, '0') != documentKey.Substring(28, 9))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "nNF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, nNF)));

                    if (tpEmis != documentKey.Substring(37, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "tpEmis",
                            string.Format(ChainsConstants.msgKeyField, documentKey, tpEmis)));

                    if (cNF != documentKey.Substring(38, 8))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "cNF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cNF)));

                    // The check digit is compared only when CalcDigitVerifier is off; when it is
                    // on, cDV is not checked here.
                    if (!_engine.Parans.CalcDigitVerifier && cDV != documentKey.Substring(46, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "2100", "<ide>", "cDV",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cDV)));
                }
                else if (documentKeyCommand is CTeHeaderCommand)
                {
                    // Uses the same key offsets as the NF-e branch, but reads the ide fields at
                    // other positions: cCT 2, mod 5, serie 6, number 7, dhEmi 8, tpEmis 10, cDV
                    // 11. Errors use code "11100" for the ide line and "12000" for the emit line.
                    var documentKey = ((AbstractTransformToXml)documentKeyCommand).Data.Split(AbstractTransformToXml.Separator)[2];

                    var documentKeyFields = ((AbstractTransformToXml)documentKeyFieldsCommand).Data.Split(AbstractTransformToXml.Separator);
                    var cUF = documentKeyFields[1];
                    var dhEmi = documentKeyFields[8];

                    var CNPJ = ((AbstractTransformToXml)emitCommand).Data.Split(AbstractTransformToXml.Separator)[1];

                    var mod = documentKeyFields[5];
                    var serie = documentKeyFields[6];
                    var nNF = documentKeyFields[7];
                    var cCT = documentKeyFields[2];
                    var tpEmis = documentKeyFields[10];
                    var cDV = documentKeyFields[11];

                    if (cUF != documentKey.Substring(3, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cUF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cUF)));

                    if (dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) != documentKey.Substring(5, 4))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "dhEmi",
                            string.Format(ChainsConstants.msgKeyField, documentKey, dhEmi)));

                    if (CNPJ != documentKey.Substring(9, 14))
                        _engine.CreateError(new TransformError(emitCommand.NumberLine, "12000", "<emit>", "CNPJ",
                            string.Format(ChainsConstants.msgKeyField, documentKey, CNPJ)));

                    if (mod != documentKey.Substring(23, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "mod",
                            string.Format(ChainsConstants.msgKeyField, documentKey, mod)));

                    if (serie.PadLeft(3, '0') != documentKey.Substring(25, 3))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "serie",
                            string.Format(ChainsConstants.msgKeyField, documentKey, serie)));

                    // The number mismatch is reported under the name nCT, with the value taken
                    // from ide field 7.
                    if (nNF.PadLeft(9, '0') != documentKey.Substring(28, 9))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "nCT",
                            string.Format(ChainsConstants.msgKeyField, documentKey, nNF)));

                    if (tpEmis != documentKey.Substring(37, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "tpEmis",
                            string.Format(ChainsConstants.msgKeyField, documentKey, tpEmis)));

                    if (cCT != documentKey.Substring(38, 8))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cCT",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cCT)));

                    if (!_engine.Parans.CalcDigitVerifier && cDV != documentKey.Substring(46, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cDV",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cDV)));
                }
                else if (documentKeyCommand is CTe400Send.CTeHeaderCommand)
                {
                    // Same field positions, offsets and error codes as the previous branch,
                    // applied to the CTe400Send header type.
                    var documentKey = ((AbstractTransformToXml)documentKeyCommand).Data.Split(AbstractTransformToXml.Separator)[2];

                    var documentKeyFields = ((AbstractTransformToXml)documentKeyFieldsCommand).Data.Split(AbstractTransformToXml.Separator);
                    var cUF = documentKeyFields[1];
                    var dhEmi = documentKeyFields[8];

                    var CNPJ = ((AbstractTransformToXml)emitCommand).Data.Split(AbstractTransformToXml.Separator)[1];

                    var mod = documentKeyFields[5];
                    var serie = documentKeyFields[6];
                    var nNF = documentKeyFields[7];
                    var cCT = documentKeyFields[2];
                    var tpEmis = documentKeyFields[10];
                    var cDV = documentKeyFields[11];

                    if (cUF != documentKey.Substring(3, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cUF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cUF)));

                    if (dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) != documentKey.Substring(5, 4))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "dhEmi",
                            string.Format(ChainsConstants.msgKeyField, documentKey, dhEmi)));

                    if (CNPJ != documentKey.Substring(9, 14))
                        _engine.CreateError(new TransformError(emitCommand.NumberLine, "12000", "<emit>", "CNPJ",
                            string.Format(ChainsConstants.msgKeyField, documentKey, CNPJ)));

                    if (mod != documentKey.Substring(23, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "mod",
                            string.Format(ChainsConstants.msgKeyField, documentKey, mod)));

                    if (serie.PadLeft(3, '0') != documentKey.Substring(25, 3))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "serie",
                            string.Format(ChainsConstants.msgKeyField, documentKey, serie)));

                    if (nNF.PadLeft(9, '0') != documentKey.Substring(28, 9))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "nCT",
                            string.Format(ChainsConstants.msgKeyField, documentKey, nNF)));

                    if (tpEmis != documentKey.Substring(37, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "tpEmis",
                            string.Format(ChainsConstants.msgKeyField, documentKey, tpEmis)));

                    if (cCT != documentKey.Substring(38, 8))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cCT",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cCT)));

                    if (!_engine.Parans.CalcDigitVerifier && cDV != documentKey.Substring(46, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cDV",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cDV)));
                }
                else if (documentKeyCommand is CTeSimp400Send.CTeHeaderCommand)
                {
                    // Identical to the two CT-e branches above, except that the key is taken from
                    // field 3 of the header line instead of field 2.
                    var documentKey = ((AbstractTransformToXml)documentKeyCommand).Data.Split(AbstractTransformToXml.Separator)[3];

                    var documentKeyFields = ((AbstractTransformToXml)documentKeyFieldsCommand).Data.Split(AbstractTransformToXml.Separator);
                    var cUF = documentKeyFields[1];
                    var dhEmi = documentKeyFields[8];

                    var CNPJ = ((AbstractTransformToXml)emitCommand).Data.Split(AbstractTransformToXml.Separator)[1];

                    var mod = documentKeyFields[5];
                    var serie = documentKeyFields[6];
                    var nNF = documentKeyFields[7];
                    var cCT = documentKeyFields[2];
                    var tpEmis = documentKeyFields[10];
                    var cDV = documentKeyFields[11];

                    if (cUF != documentKey.Substring(3, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cUF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cUF)));

                    if (dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) != documentKey.Substring(5, 4))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "dhEmi",
                            string.Format(ChainsConstants.msgKeyField, documentKey, dhEmi)));

                    if (CNPJ != documentKey.Substring(9, 14))
                        _engine.CreateError(new TransformError(emitCommand.NumberLine, "12000", "<emit>", "CNPJ",
                            string.Format(ChainsConstants.msgKeyField, documentKey, CNPJ)));

                    if (mod != documentKey.Substring(23, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "mod",
                            string.Format(ChainsConstants.msgKeyField, documentKey, mod)));

                    if (serie.PadLeft(3, '0') != documentKey.Substring(25, 3))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "serie",
                            string.Format(ChainsConstants.msgKeyField, documentKey, serie)));

                    if (nNF.PadLeft(9, '0') != documentKey.Substring(28, 9))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "nCT",
                            string.Format(ChainsConstants.msgKeyField, documentKey, nNF)));

                    if (tpEmis != documentKey.Substring(37, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "tpEmis",
                            string.Format(ChainsConstants.msgKeyField, documentKey, tpEmis)));

                    if (cCT != documentKey.Substring(38, 8))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cCT",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cCT)));

                    if (!_engine.Parans.CalcDigitVerifier && cDV != documentKey.Substring(46, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "11100", "<ide>", "cDV",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cDV)));
                }
                else if (documentKeyCommand is MDFeHeaderCommand)
                {
                    // The MDF-e key is again in field 2, but every offset is one higher than in
                    // the other branches (4, 6, 10, 24, 26, 29, 38, 39, 47), so four characters
                    // come before cUF. The ide positions also differ: nMDF 7, cMDF 8, cDV 9, dhEmi
                    // 11, tpEmis 12. Errors use "12000" for the ide line and "13000" for the emit
                    // line.
                    var documentKey = ((AbstractTransformToXml)documentKeyCommand).Data.Split(AbstractTransformToXml.Separator)[2];

                    var documentKeyFields = ((AbstractTransformToXml)documentKeyFieldsCommand).Data.Split(AbstractTransformToXml.Separator);
                    var cUF = documentKeyFields[1];
                    var dhEmi = documentKeyFields[11];

                    var CNPJ = ((AbstractTransformToXml)emitCommand).Data.Split(AbstractTransformToXml.Separator)[1];

                    var mod = documentKeyFields[5];
                    var serie = documentKeyFields[6];
                    var nMDF = documentKeyFields[7];
                    var cMDF = documentKeyFields[8];
                    var tpEmis = documentKeyFields[12];
                    var cDV = documentKeyFields[9];

                    if (cUF != documentKey.Substring(4, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "cUF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cUF)));

                    if (dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) != documentKey.Substring(6, 4))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "dhEmi",
                            string.Format(ChainsConstants.msgKeyField, documentKey, dhEmi)));

                    // CNPJ is compared as a number here, so leading zeros on either side do not
                    // matter. A non-numeric CNPJ or key part throws, and the catch then ends the
                    // remaining MDF-e checks.
                    if (Convert.ToInt64(CNPJ) != Convert.ToInt64(documentKey.Substring(10, 14)))
                        _engine.CreateError(new TransformError(emitCommand.NumberLine, "13000", "<emit>", "CNPJ",
                            string.Format(ChainsConstants.msgKeyField, documentKey, CNPJ)));

                    if (mod != documentKey.Substring(24, 2))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "mod",
                            string.Format(ChainsConstants.msgKeyField, documentKey, mod)));

                    if (serie.PadLeft(3, '0') != documentKey.Substring(26, 3))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "serie",
                            string.Format(ChainsConstants.msgKeyField, documentKey, serie)));

                    if (nMDF.PadLeft(9, '0') != documentKey.Substring(29, 9))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "nMDF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, nMDF)));

                    if (tpEmis != documentKey.Substring(38, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "tpEmis",
                            string.Format(ChainsConstants.msgKeyField, documentKey, tpEmis)));

                    if (cMDF != documentKey.Substring(39, 8))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "cMDF",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cMDF)));

                    // As in the other branches, cDV is checked only when CalcDigitVerifier is
                    // false, here at offset 47 of the key.
                    if (!_engine.Parans.CalcDigitVerifier && cDV != documentKey.Substring(47, 1))
                        _engine.CreateError(new TransformError(documentKeyFieldsCommand.NumberLine, "12000", "<ide>", "cDV",
                            string.Format(ChainsConstants.msgKeyField, documentKey, cDV)));
                }
            }
            catch
            {
                // Não faz nada, não é conveniente lançar erro aqui.
            }
        }
    }
}

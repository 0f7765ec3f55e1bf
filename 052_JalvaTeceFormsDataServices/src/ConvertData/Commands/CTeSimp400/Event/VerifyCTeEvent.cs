/*
 * Checks the order of record codes in a delimited CTe event file and records each violation
 * through AddError. The static constructor fills the error messages and a map from each known
 * record code to a type, which ReturnLineType serves to the base class. ProcessSemantic reduces
 * every line in _lines to its code, walks the codes in order and hands each one to the Verify
 * method for that code. Each Verify method treats _lineNumber as the current index and checks the
 * codes just before and just after it. ProcessSemantic advances _lineNumber once per code, which
 * keeps these lookups in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Event
{
    /// <summary>
    ///     Verificar o arquivo do CTE.
    /// </summary>
    internal class VerifyCTeEvent : TransformToXmlVerifyData
    {
        /// <summary>
        /// Message texts used when a record's previous code is not one its Verify method allows;
        /// each is passed to AddError with the record's own code. The checks on the following code
        /// use inline literals instead.
        /// </summary>
        private static readonly string Code0000Invalid;
        private static readonly string Code1000Invalid;
        private static readonly string Code2000Invalid;
        private static readonly string Code3000Invalid;
        private static readonly string Code3100Invalid;
        private static readonly string Code4000Invalid;
        private static readonly string Code5000Invalid;
        private static readonly string Code5500Invalid;
        private static readonly string Code7000Invalid;
        private static readonly string Code7100Invalid;
        private static readonly string Code8000Invalid;
        private static readonly string Code9000Invalid;
        private static readonly string Code9100Invalid;
        private static readonly string Code9500Invalid;
        private static readonly string Code50000Invalid;
        private static readonly string Code50100Invalid;
        private static readonly string Code50110Invalid;
        private static readonly string Code50150Invalid;
        private static readonly string Code70000Invalid;
        private static readonly string Code70100Invalid;
        private static readonly string Code70200Invalid;
        private static readonly string Code110000Invalid;
        /// <summary>
        /// Format string whose {0} receives the unrecognised code in the default branch of
        /// ProcessSemantic; for code "6000" the text reads Código de registro 6000 desconhecido.
        /// </summary>
        private static readonly string UnknownCode;
        /// <summary>
        /// Maps each known record code to a type; codes 50000, 50110, 70100 and 70200 map to
        /// string. It is written only in the static constructor and read through ReturnLineType.
        /// </summary>
        private static readonly IDictionary<string, Type> ClassTypes;

        /// <summary>
        /// Runs once before the class is first used, so all messages and the ClassTypes map are
        /// filled before any instance calls ReturnLineType or ProcessSemantic.
        /// </summary>
        static VerifyCTeEvent()
        {
            Code0000Invalid =
                "Código de registro '0000' inválido. O código de registro '0000' deve ser o primeiro registro do arquivo.";
            Code1000Invalid =
                "Código de registro '1000' inválido. O código de registro '1000' deve aparecer após um registro '0000'.";
            Code2000Invalid =
                "Código de registro '2000' inválido. O código de registro '2000' deve aparecer após um registro '1000'.";
            Code3000Invalid =
                "Código de registro '3000' inválido. O código de registro '3000' deve aparecer após um registro '1000'.";
            Code3100Invalid =
                "Código de registro '3100' inválido. O código de registro '3100' deve aparecer após um registro '3000' ou '3100'.";
            Code4000Invalid =
                "Código de registro '4000' inválido. O código de registro '4000' deve aparecer após um registro '1000'.";
            Code5000Invalid =
                "Código de registro '5000' inválido. O código de registro '5000' deve aparecer após um registro '1000'.";
            Code5500Invalid =
                "Código de registro '5500' inválido. O código de registro '5500' deve aparecer após um registro '1000'.";
            Code7000Invalid =
                "Código de registro '7000' inválido. O código de registro '7000' deve aparecer após um registro '1000'.";
            Code7100Invalid =
                "Código de registro '7100' inválido. O código de registro '7100' deve aparecer após um registro '7000' ou '7100'.";
            Code8000Invalid =
                "Código de registro '8000' inválido. O código de registro '8000' deve aparecer após um registro '1000'.";
            Code9000Invalid =
                "Código de registro '9000' inválido. O código de registro '9000' deve aparecer após um registro '1000'.";
            Code9100Invalid =
                "Código de registro '9100' inválido. O código de registro '9100' deve aparecer após um registro '9000' ou '9100'.";
            Code9500Invalid =
                "Código de registro '9500' inválido. O código de registro '9500' deve aparecer após um registro '1000'.";
            Code50000Invalid =
                "Código de registro '50000' inválido. O código de registro '50000' deve aparecer após um dos registros: '2000', '3000', '3100', '4000', '5000', '7000', '7100', '8000', '9000', '9100' ou '9500'.";
            Code50100Invalid =
                "Código de registro '50100' inválido. O código de registro '50100' deve aparecer após um registro '50000' ou '50100' ou '50110'.";
            Code50110Invalid =
                "Código de registro '50110' inválido. O código de registro '50110' deve aparecer após um registro '50100'.";
            Code50150Invalid =
                "Código de registro '50150' inválido. O código de registro '50150' deve aparecer após um registro '50000' ou '50100' ou '50110' ou '50150'.";
            Code70000Invalid =
                "Código de registro '70000' inválido. O código de registro '70000' deve aparecer após um registro '3100', '50100', '50110', '50150', 7000 ou 7100 .";
            Code70100Invalid =
                "Código de registro '70100' inválido. O código de registro '70100' deve aparecer após um registro '70000'.";
            Code70200Invalid =
                "Código de registro '70200' inválido. O código de registro '70200' deve aparecer após um registro '70000'.";
            Code110000Invalid =
                "Código de registro '110000' inválido. O código de registro '110000' deve aparecer após um registro '2000', '50100', '50150' ou '70100'.";
            UnknownCode =
                "Código de registro {0} desconhecido. O código somente pode ser '0000' e aparecer uma única "
                + "vez no documento";

            // Indexer assignment would overwrite a repeated key rather than throw; each code is
            // assigned once below.
            ClassTypes = new Dictionary<string, Type>();
            ClassTypes["0000"] = typeof(CTeEventVO);
            ClassTypes["1000"] = typeof(CTeInfEventoVO);
            ClassTypes["2000"] = typeof(CTeEventoCancelamentoVO);
            ClassTypes["3000"] = typeof(CTeEventoCCeVO);
            ClassTypes["3100"] = typeof(infCorrecaoCCeCTe);
            ClassTypes["4000"] = typeof(CTeEvRegMultimodalVO);
            ClassTypes["5000"] = typeof(CTeEvPrestDesacordoVO);
            ClassTypes["5500"] = typeof(CTeEvCancPrestDesacordoVO);
            ClassTypes["7000"] = typeof(CTeEventoCEVO);
            ClassTypes["7100"] = typeof(infEntregaCECTe);
            ClassTypes["8000"] = typeof(CTeEventoCancCEVO);
            ClassTypes["50000"] = typeof(string);
            ClassTypes["50100"] = typeof(XmlData.DocumentObjects.Events.B2BEmailFields);
            ClassTypes["50110"] = typeof(string);
            ClassTypes["50150"] = typeof(XmlData.DocumentObjects.Events.B2BDirectory);
            ClassTypes["70000"] = typeof(CampoAdicionalCTe);
            ClassTypes["70100"] = typeof(string);
            ClassTypes["70200"] = typeof(string);
            ClassTypes["9000"] = typeof(CTeEvIECTeVO);
            ClassTypes["9100"] = typeof(infEntregaIECTe);
            ClassTypes["9500"] = typeof(CTeEvCancIECTeVO);
            ClassTypes["110000"] = typeof(XmlData.DocumentObjects.Events.CancTempoLimite);
        }

        /// <summary>
        ///     Verificar qual o tipo de string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override Type ReturnLineType(string value)
        {
            // TryGetValue yields null for a code not in ClassTypes, so an unknown code such as
            // "6000" gives null instead of throwing KeyNotFoundException.
            return ClassTypes.TryGetValue(value, out var result) ? result : null;
        }

        /// <summary>
        ///     Verifica a composição semantica do layout de CTE
        /// </summary>
        protected override void ProcessSemantic()
        {
            //
            // carregar as linhas que foram agrupadas por linha
            //
            var sbLineCodes = new List<string>();
            // Lines that are null, empty or shorter than four characters are kept whole, since
            // they cannot hold a four-digit code. Longer lines keep only the text before the first
            // Separator, or the whole line if it has none. For example, "1000" followed by
            // Separator and more fields becomes "1000". An empty line stays "" and reaches the
            // blank-line branch, while "abc" stays "abc" and is reported as unknown.
            foreach (var line in _lines)
                if (string.IsNullOrEmpty(line) || line.Length < 4)
                    sbLineCodes.Add(line);
                else
                    sbLineCodes.Add(line.Split(Separator)[0]);

            // The codes go into an array so each Verify method can index the neighbours of the
            // current position.
            var lineCodes = sbLineCodes.ToArray();
            sbLineCodes.Clear();
            sbLineCodes = null;

            // Codes are visited in file order. Each neighbour pair is judged from both sides, so
            // one bad pair can give two errors. For example, 0000 followed by 2000 is reported by
            // Verify0000 for its next code and again by Verify2000 for its previous one.
            foreach (var lineCode in lineCodes)
            {
                switch (lineCode)
                {
                    case "0000":
                        Verify0000(lineCodes);
                        break;
                    case "1000":
                        Verify1000(lineCodes);
                        break;
                    case "2000":
                        Verify2000(lineCodes);
                        break;
                    case "3000":
                        Verify3000(lineCodes);
                        break;
                    case "3100":
                        Verify3100(lineCodes);
                        break;
                    case "4000":
                        Verify4000(lineCodes);
                        break;
                    case "5000":
                        Verify5000(lineCodes);
                        break;
                    case "5500":
                        Verify5500(lineCodes);
                        break;
                    case "7000":
                        Verify7000(lineCodes);
                        break;
                    case "7100":
                        Verify7100(lineCodes);
                        break;
                    case "8000":
                        Verify8000(lineCodes);
                        break;
                    case "9000":
                        Verify9000(lineCodes);
                        break;
                    case "9100":
                        Verify9100(lineCodes);
                        break;
                    case "9500":
                        Verify9500(lineCodes);
                        break;
                    case "50000":
                        Verify50000(lineCodes);
                        break;
                    case "50100":
                        Verify50100(lineCodes);
                        break;
                    case "50110":
                        Verify50110(lineCodes);
                        break;
                    case "50150":
                        Verify50150(lineCodes);
                        break;
                    case "70000":
                        Verify70000(lineCodes);
                        break;
                    case "70100":
                        Verify70100(lineCodes);
                        break;
                    case "70200":
                        Verify70200(lineCodes);
                        break;
                    case "110000":
                        Verify110000(lineCodes);
                        break;
                    // An empty code comes from a blank line that was kept whole above; the empty
                    // code is passed along with the message.
                    case "":
                        AddError("Não podem haver linhas em branco no arquivo.", lineCode);
                        break;
                    // Any code without a case, including short non-empty lines such as "abc", ends
                    // here with UnknownCode filled in.
                    default:
                        AddError(string.Format(UnknownCode, lineCode));
                        break;
                }

                // _lineNumber is advanced after every code, including blank and unknown ones, so
                // it stays in step with the array index the Verify methods use to find neighbours.
                _lineNumber++;
            }

            // fim da verificação.... liberar a memória
            Array.Clear(lineCodes, 0, lineCodes.Length);
            lineCodes = null;
        }

        /// <summary>
        /// A 0000 record is accepted only when the previous code is empty, meaning the start of the
        /// file or a blank line, and when 1000 or the end of the file follows.
        /// </summary>
        private void Verify0000(string[] lineCodes)
        {
            // verificar linha actual no index zero
            int idx = _lineNumber - 1;
            // At the first code the index is -1, which is turned into an empty string instead of a
            // read outside the array. Every Verify method below uses the same guard, so an empty
            // previous code means either the start of the file or a blank line.
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            // Example: for codes 0000, 1000, 0000, the 0000 at index 2 sees "1000" before it and
            // gets Code0000Invalid.
            if (lastLineCode != string.Empty) AddError(Code0000Invalid, "0000");

            // verificar a próxima linha e terminar a verificação
            int nxtIdx = _lineNumber + 1;
            // Past the last code the next code is empty, so a file holding only 0000 passes both
            // checks; the other methods repeat this guard.
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "1000" && nextLineCode != string.Empty)
                AddError("Código de registro '0000' inválido. Está faltando o registro '1000' após o registro '0000'.",
                    "0000");
        }

        /// <summary>
        /// A 1000 record must directly follow 0000 and be followed by an event record. Unlike most
        /// methods here, it does not accept the end of the file as the next code, so a trailing
        /// 1000 is always reported.
        /// </summary>
        private void Verify1000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "0000") AddError(Code1000Invalid, "1000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            // The test searches for the code as a substring of the listed text, with its mixed ;
            // and , separators, so a next code of "9000" passes because the text contains it.
            // Contains also finds an empty string, so only the IsNullOrEmpty part rejects the end
            // of the file.
            if (!"2000;3000;4000;5000;5500;7000;8000,9000,9500".Contains(nextLineCode) || string.IsNullOrEmpty(nextLineCode))
                AddError(
                    "Código de registro '1000' inválido. Está faltando o registro '2000', '3000', '4000', '5000', '5500', '7000', '8000', '9000' ou '9500' após o registro '1000'.",
                    "1000");
        }

        /// <summary>
        /// A 2000 record must follow 1000 and may be followed by 50000, 110000 or the end of the
        /// file. Example: 0000, 1000, 2000, 110000 gives no error here.
        /// </summary>
        private void Verify2000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code2000Invalid, "2000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "50000" && nextLineCode != "110000")
                AddError(
                    "Código de registro '2000' inválido. Está faltando o registro '50000' ou '110000' após o registro '2000'.",
                    "2000");
        }

        /// <summary>
        /// A 3000 record must follow 1000. Its next code may be 3100, which starts a run checked by
        /// Verify3100, or 50000, or the end of the file.
        /// </summary>
        private void Verify3000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code3000Invalid, "3000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "3100" && nextLineCode != "50000")
                AddError(
                    "Código de registro '3000' inválido. Está faltando o registro '3100' ou '50000' após o registro '3000'.",
                    "3000");
        }

        /// <summary>
        /// 3100 records form a run after 3000: each must follow 3000 or another 3100, and the run
        /// may end with 50000, 70000 or the end of the file. Example: 3000, 3100, 3100, 50000
        /// passes every check in this method.
        /// </summary>
        private void Verify3100(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "3000" && lastLineCode != "3100") AddError(Code3100Invalid, "3100");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "3100" && nextLineCode != "50000" &&
                nextLineCode != "70000")
                AddError(
                    "Código de registro '3100' inválido. Está faltando o registro '3100', '50000' ou '70000' após o registro '3100'.",
                    "3100");
        }

        /// <summary>
        /// A 4000 record must follow 1000 and may be followed only by 50000 or the end of the file;
        /// any other next code adds an error.
        /// </summary>
        private void Verify4000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code4000Invalid, "4000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "50000")
                AddError(
                    "Código de registro '4000' inválido. Está faltando o registro '50000' após o registro '4000'.",
                    "4000");
        }

        /// <summary>
        /// Same rule as for 4000: the previous code must be 1000, and the next code 50000 or the
        /// end of the file.
        /// </summary>
        private void Verify5000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code5000Invalid, "5000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "50000")
                AddError(
                    "Código de registro '5000' inválido. Está faltando o registro '50000' após o registro '5000'.",
                    "5000");
        }

        /// <summary>
        /// A 5500 record must follow 1000, and its next code may be 1000 or the end of the file, so
        /// 50000 after it is reported.
        /// </summary>
        private void Verify5500(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code5500Invalid, "5500");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "1000" && nextLineCode != string.Empty)
                AddError("Código de registro '5500' inválido. Está faltando o registro '1000' após o registro '5500'.",
                    "5500");
        }

        /// <summary>
        /// A 7000 record must follow 1000; its next code may be 7100, 50000, 70000 or the end of
        /// the file.
        /// </summary>
        private void Verify7000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code7000Invalid, "7000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "7100" && nextLineCode != "50000" &&
                nextLineCode != "70000")
                AddError(
                    "Código de registro '7000' inválido. Está faltando o registro '7100', '50000' ou '70000' após o registro '7000'.",
                    "7000");
        }

        /// <summary>
        /// 7100 records form a run after 7000, each following 7000 or another 7100, and they accept
        /// the same next codes as 7000. Example: 1000, 7000, 7100, 70000 passes the checks for both
        /// 7000 and 7100.
        /// </summary>
        private void Verify7100(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "7000" && lastLineCode != "7100") AddError(Code7100Invalid, "7100");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "7100" && nextLineCode != "50000" &&
                nextLineCode != "70000")
                AddError(
                    "Código de registro '7100' inválido. Está faltando o registro '7100', '50000' ou '70000' após o registro '7100'.",
                    "7100");
        }

        /// <summary>
        /// An 8000 record must follow 1000 and may be followed only by 50000 or the end of the
        /// file.
        /// </summary>
        private void Verify8000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code8000Invalid, "8000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "50000")
                AddError(
                    "Código de registro '8000' inválido. Está faltando o registro '50000' após o registro '8000'.",
                    "8000");
        }

        /// <summary>
        /// A 9000 record must follow 1000; its next code may be 9100, 50000 or the end of the file.
        /// </summary>
        private void Verify9000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code9000Invalid, "9000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "9100" && nextLineCode != "50000")
                AddError(
                    "Código de registro '9000' inválido. Está faltando o registro '9100' ou '50000' após o registro '9000'.",
                    "9000");
        }

        /// <summary>
        /// 9100 runs follow 9000 or 9100 and may end with 50000 or the end of the file. Unlike the
        /// 3100 and 7100 runs, they do not accept 70000 next.
        /// </summary>
        private void Verify9100(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "9000" && lastLineCode != "9100") AddError(Code9100Invalid, "9100");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "9100" && nextLineCode != "50000")
                AddError(
                    "Código de registro '9100' inválido. Está faltando o registro '9100' ou '50000' após o registro '9100'.",
                    "9100");
        }

        /// <summary>
        /// A 9500 record must follow 1000 and may be followed only by 50000 or the end of the file.
        /// </summary>
        private void Verify9500(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "1000") AddError(Code9500Invalid, "9500");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != string.Empty && nextLineCode != "50000")
                AddError(
                    "Código de registro '9500' inválido. Está faltando o registro '50000' após o registro '9500'.",
                    "9500");
        }

        /// <summary>
        /// A 50000 record may follow the start of the file, a blank line, or any of the eleven
        /// listed event codes. It must be followed by 50100 or 50150, and the end of the file is
        /// not accepted here, so a trailing 50000 is always reported.
        /// </summary>
        private void Verify50000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != string.Empty &&
                !lastLineCode.IsEqualsAny("2000", "3000", "3100",
                    "4000", "5000", "7000", "7100", "8000", "9000", "9100", "9500"))
                AddError(Code50000Invalid, "50000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            // There is no empty-string exception here: when 50000 is the last code, nextLineCode
            // is "" and fails both comparisons.
            if (nextLineCode != "50100" && nextLineCode != "50150")
                AddError(
                    "Código de registro '50000' inválido. Está faltando o registro '50100' ou '50150' após o registro '50000'.",
                    "50000");
        }

        /// <summary>
        /// A 50100 record follows 50000, 50100, 50110, a blank line or the start of the file. It
        /// may be followed by 50100, 50110, 50150, 110000, 70000 or the end of the file. Example:
        /// 50000, 50100, 50110, 50150 passes this method's checks.
        /// </summary>
        private void Verify50100(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];
            if (lastLineCode != "50100" && lastLineCode != "50110" && lastLineCode != "50000" && lastLineCode != string.Empty)
                AddError(Code50100Invalid, "50100");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "50100" && nextLineCode != "50110" && nextLineCode != "50150" &&
                nextLineCode != "110000" && nextLineCode != "70000" && nextLineCode != string.Empty)
                AddError(
                    "Código de registro '50100' inválido. Está faltando o registro '50110' ou '50150' ou '70000' ou '110000' após o registro '50100'.",
                    "50100");
        }

        /// <summary>
        /// A 50110 record must directly follow 50100, and unlike Verify50100 this method reports an
        /// empty previous code. The next-code set matches the one for 50100 and includes 50110, but
        /// a second 50110 is then reported by its own previous-code check.
        /// </summary>
        private void Verify50110(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "50100") AddError(Code50110Invalid, "50110");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "50100" && nextLineCode != "50110" && nextLineCode != "50150" &&
                nextLineCode != "110000" && nextLineCode != "70000" && nextLineCode != string.Empty)
                AddError(
                    "Código de registro '50110' inválido. Está faltando o registro '50110' ou '50150' ou '70000' ou '110000' após o registro '50110'.",
                    "50110");
        }

        /// <summary>
        /// A 50150 record follows 50000, 50100, 50110, another 50150, a blank line or the start of
        /// the file. After it only 50150, 110000, 70000 or the end of the file are accepted, so
        /// 50100 cannot come back once 50150 has appeared.
        /// </summary>
        private void Verify50150(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "50100" && lastLineCode != "50110" && lastLineCode != "50150" &&
                lastLineCode != "50000" && lastLineCode != string.Empty)
                AddError(Code50150Invalid, "50150");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "50150" && nextLineCode != "110000" && nextLineCode != "70000" &&
                nextLineCode != string.Empty)
                AddError(
                    "Código de registro '50150' inválido. Está faltando o registro '50150' ou '70000' ou '110000' após o registro '50150'.",
                    "50150");
        }

        /// <summary>
        /// A 70000 record is checked against 3100 and against 50100, 50110, 50150, 7000, 7100, 8000
        /// and the empty string through IsEqualsAny. It must be followed by 70100, 70200 or the end
        /// of the file. Example: 3100, 70000, 70100 passes here.
        /// </summary>
        private void Verify70000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "3100" && !lastLineCode.IsEqualsAny("50100", "50110", "50150", "7000", "7100", "8000", string.Empty))
                AddError(Code70000Invalid, "70000");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "70100" && nextLineCode != "70200" && nextLineCode != string.Empty)
                AddError(
                    "Código de registro '70000' inválido. Está faltando o registro '70100' ou '70200' após o registro '70000'.",
                    "70000");
        }

        /// <summary>
        /// A 70100 record follows 70000, a blank line or the start of the file, and must be
        /// followed by 1000 or the end of the file.
        /// </summary>
        private void Verify70100(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "70000" && lastLineCode != string.Empty)
                AddError(Code70100Invalid, "70100");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "1000" && nextLineCode != string.Empty)
                AddError("Código de registro '70100' inválido. Está faltando o registro '1000' após o registro '70100'.",
                    "70100");
        }

        /// <summary>
        /// Same neighbour rule as for 70100, applied to 70200: the previous code is 70000 or empty,
        /// and the next code is 1000 or the end of the file.
        /// </summary>
        private void Verify70200(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "70000" && lastLineCode != string.Empty)
                AddError(Code70200Invalid, "70200");

            // verificar a próxima linha
            int nxtIdx = _lineNumber + 1;
            var nextLineCode = nxtIdx >= lineCodes.Length ? string.Empty : lineCodes[nxtIdx];
            if (nextLineCode != "1000" && nextLineCode != string.Empty)
                AddError("Código de registro '70200' inválido. Está faltando o registro '1000' após o registro '70200'.",
                    "70200");
        }

        /// <summary>
        /// A 110000 record gets two checks and no next-code check. Its previous code must be 2000,
        /// 50100, 50150, 70100 or empty, and some earlier code must start with "2". The second
        /// check copies the codes into a list and scans GetRange(0, _lineNumber), the codes before
        /// the current one; among the known codes only 2000 starts with "2". Example: 0000, 1000,
        /// 2000, 50000, 50100, 110000 puts 110000 at index 5, scans indexes 0 to 4, finds 2000 and
        /// adds no error.
        /// </summary>
        private void Verify110000(string[] lineCodes)
        {
            // verificar a linha anterior
            int idx = _lineNumber - 1;
            var lastLineCode = idx == -1 ? string.Empty : lineCodes[idx];

            if (lastLineCode != "2000" && lastLineCode != "50100" &&
                lastLineCode != "50150" && lastLineCode != "70100" && lastLineCode != string.Empty)
                AddError(Code110000Invalid, "110000");

            // verificar por registo de cancelamento
            if (!new List<string>(lineCodes).GetRange(0, _lineNumber).Any(line => line.StartsWith("2")))
                AddError(
                    "Código de registro '110000' inválido. Está linha só pode ser inserida após um Evento de Cancelamento.",
                    "110000");
        }
    }
}

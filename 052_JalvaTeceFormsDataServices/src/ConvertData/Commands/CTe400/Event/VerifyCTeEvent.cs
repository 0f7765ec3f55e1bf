/*
 * Checks the order of record codes in a delimited CTe event text file, and tells the base verifier
 * which type belongs to each record code. ProcessSemantic reduces every line to its first field,
 * then walks those codes and calls one Verify method per code. Each Verify method checks only the
 * code directly before and the code directly after the current one, using _lineNumber as the array
 * index. Breaches are reported through AddError and never stop the walk. The static ClassTypes
 * table, filled once in the static constructor, answers ReturnLineType.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Event
{
    /// <summary>
    /// Overrides only ProcessSemantic and ReturnLineType; _lines, _lineNumber and AddError are not
    /// declared here and come from the base class.
    /// </summary>
    class VerifyCTeEvent : TransformToXmlVerifyData
    {
        #region Constants

        /// <summary>
        /// Predecessor-rule messages. Each one is raised by the first check of the Verify method
        /// for the same code, with that code passed as the second AddError argument; successor-rule
        /// messages are written inline in each method.
        /// </summary>
        private static readonly string Code0000Invalid = "Código de registro '0000' inválido. O código de registro '0000' deve ser o primeiro registro do arquivo.";
        private static readonly string Code1000Invalid = "Código de registro '1000' inválido. O código de registro '1000' deve aparecer após um registro '0000'.";
        private static readonly string Code2000Invalid = "Código de registro '2000' inválido. O código de registro '2000' deve aparecer após um registro '1000'.";
        private static readonly string Code3000Invalid = "Código de registro '3000' inválido. O código de registro '3000' deve aparecer após um registro '1000'.";
        private static readonly string Code3100Invalid = "Código de registro '3100' inválido. O código de registro '3100' deve aparecer após um registro '3000' ou '3100'.";
        private static readonly string Code4000Invalid = "Código de registro '4000' inválido. O código de registro '4000' deve aparecer após um registro '1000'.";
        private static readonly string Code5000Invalid = "Código de registro '5000' inválido. O código de registro '5000' deve aparecer após um registro '1000'.";
        private static readonly string Code5500Invalid = "Código de registro '5500' inválido. O código de registro '5500' deve aparecer após um registro '1000'.";
        private static readonly string Code7000Invalid = "Código de registro '7000' inválido. O código de registro '7000' deve aparecer após um registro '1000'.";
        private static readonly string Code7100Invalid = "Código de registro '7100' inválido. O código de registro '7100' deve aparecer após um registro '7000' ou '7100'.";
        private static readonly string Code8000Invalid = "Código de registro '8000' inválido. O código de registro '8000' deve aparecer após um registro '1000'.";
        private static readonly string Code9000Invalid = "Código de registro '9000' inválido. O código de registro '9000' deve aparecer após um registro '1000'.";
        private static readonly string Code9100Invalid = "Código de registro '9100' inválido. O código de registro '9100' deve aparecer após um registro '9000' ou '9100'.";
        private static readonly string Code9500Invalid = "Código de registro '9500' inválido. O código de registro '9500' deve aparecer após um registro '1000'.";
        private static readonly string Code9600Invalid = "Código de registro '9600' inválido. O código de registro '9600' deve aparecer após um registro '1000'.";
        private static readonly string Code9610Invalid = "Código de registro '9610' inválido. O código de registro '9610' deve aparecer após um registro '9600'.";
        private static readonly string Code9700Invalid = "Código de registro '9700' inválido. O código de registro '9700' deve aparecer após um registro '1000'.";
        private static readonly string Code50000Invalid = "Código de registro '50000' inválido. O código de registro '50000' deve aparecer após um dos registros: '2000', '3000', '3100', '4000', '5000', '7000', '7100', '8000', '9000', '9100' ou '9500'.";
        private static readonly string Code50100Invalid = "Código de registro '50100' inválido. O código de registro '50100' deve aparecer após um registro '50000' ou '50100' ou '50110'.";
        private static readonly string Code50110Invalid = "Código de registro '50110' inválido. O código de registro '50110' deve aparecer após um registro '50100'.";
        private static readonly string Code50150Invalid = "Código de registro '50150' inválido. O código de registro '50150' deve aparecer após um registro '50000' ou '50100' ou '50110' ou '50150'.";
        private static readonly string Code70000Invalid = "Código de registro '70000' inválido. O código de registro '70000' deve aparecer após um registro '3100', '50100', '50110', '50150', 7000 ou 7100 .";
        private static readonly string Code70100Invalid = "Código de registro '70100' inválido. O código de registro '70100' deve aparecer após um registro '70000'.";
        private static readonly string Code70200Invalid = "Código de registro '70200' inválido. O código de registro '70200' deve aparecer após um registro '70000'.";
        private static readonly string Code110000Invalid = "Código de registro '110000' inválido. O código de registro '110000' deve aparecer após um registro '2000', '50100', '50150' ou '70100'.";

        /// <summary>
        /// Template for codes that match no case in ProcessSemantic; {0} receives the code as read,
        /// which for a short line is the whole line.
        /// </summary>
        private static readonly string UnknownCode = "Código de registro {0} desconhecido. O código somente pode ser '0000' e aparecer uma única vez no documento";

        /// <summary>
        /// Maps each record code to the type that ReturnLineType hands back. It is static and
        /// shared by all instances, and it is written only in the static constructor.
        /// </summary>
        private static readonly IDictionary<string, Type> ClassTypes = new Dictionary<string, Type>();

        #endregion

        /// <summary>
        /// Runs once before the class is first used, so the table is complete before any lookup.
        /// Codes 50000, 50110, 70100 and 70200 map to string rather than to a document class.
        /// </summary>
        static VerifyCTeEvent()
        {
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
            ClassTypes["50100"] = typeof(B2BEmailFields);
            ClassTypes["50110"] = typeof(string);
            ClassTypes["50150"] = typeof(B2BDirectory);
            ClassTypes["70000"] = typeof(CampoAdicionalCTe);
            ClassTypes["70100"] = typeof(string);
            ClassTypes["70200"] = typeof(string);
            ClassTypes["9000"] = typeof(CTeEvIECTeVO);
            ClassTypes["9100"] = typeof(infEntregaIECTe);
            ClassTypes["9500"] = typeof(CTeEvCancIECTeVO);
            ClassTypes["9600"] = typeof(CTeEvVincPgtoVO);
            ClassTypes["9610"] = typeof(DetEventoPgto);
            ClassTypes["9700"] = typeof(CTeEvCancVincPgtoVO);
            ClassTypes["110000"] = typeof(CancTempoLimite);
        }

        #region ProcessSemantic

        /// <summary>
        /// Works in two passes: first every line is reduced to its record code, then each code is
        /// checked against its neighbours. Errors accumulate, so one file can report many problems
        /// in a single run.
        /// </summary>
        protected override void ProcessSemantic()
        {
            var recordTypeColumns = new List<string>();

            // Empty lines and lines shorter than four characters are kept whole rather than split.
            // An empty line becomes "" and hits the blank-line case, while a line such as "12"
            // reaches the default case as an unknown code.
            foreach (var line in _lines)
            {
                if (String.IsNullOrEmpty(line) || line.Length < 4)
                    recordTypeColumns.Add(line);
                else
                {
                    // Split always yields at least one element, so columns[0] is the text before
                    // the first separator, or the whole line if it has no separator.
                    var columns = line.Split(AbstractTransformToXml.Separator);
                    recordTypeColumns.Add(columns[0]);
                }
            }

            // The verifiers need indexed access to the previous and next codes, so the list is
            // copied into an array, and only the array is used from here on.
            var lineCodes = recordTypeColumns.ToArray();
            recordTypeColumns.Clear();
            recordTypeColumns = null;

            // The Verify methods read _lineNumber as the index of lineCode in lineCodes, so it
            // must be 0 when this loop starts and must be advanced exactly once per line.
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
                    case "9600":
                        Verify9600(lineCodes);
                        break;
                    case "9610":
                        Verify9610(lineCodes);
                        break;
                    case "9700":
                        Verify9700(lineCodes);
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
                    // A blank line is reported here, and it also shows up as "" to the verifiers
                    // of the codes on either side of it.
                    case "":
                        AddError("Não podem haver linhas em branco no arquivo.", lineCode);
                        break;
                    default:
                        AddError(String.Format(UnknownCode, lineCode));
                        break;
                }

                // Advanced after the switch, so the verifier called on the next pass sees its own
                // index.
                _lineNumber++;
			}

            Array.Clear(lineCodes, 0, lineCodes.Length);
			lineCodes = null;
		}

        #region Verify Codes

        /// <summary>
        /// 0000 must open the file and be followed by 1000. prevCode is "" both at index 0 and
        /// after a blank line, so the first check also passes for a 0000 that follows a blank line.
        /// A 0000 on the last line passes the second check.
        /// </summary>
        private void Verify0000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != String.Empty)
                AddError(Code0000Invalid, "0000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "1000" && nextCode != String.Empty)
                AddError("Código de registro '0000' inválido. Está faltando o registro '1000' após o registro '0000'.", "0000");
        }

        /// <summary>
        /// 1000 must come directly after 0000. Unlike most codes it may not end the file: an empty
        /// next code always fails.
        /// </summary>
        private void Verify1000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "0000")
                AddError(Code1000Invalid, "1000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            // Membership is a substring search in one delimited string, so a next code of "9000"
            // is found and "2100" is not. Contains("") is true, so it is the IsNullOrEmpty clause
            // that rejects a 1000 at the end of the file or before a blank line.
            if (!("2000;3000;4000;5000;5500;7000;8000,9000,9500;9600;9700".Contains(nextCode)) || String.IsNullOrEmpty(nextCode))
                AddError("Código de registro '1000' inválido. Está faltando o registro '2000', '3000', '4000', '5000', '5500', '7000', '8000', '9000', '9500', '9600' ou '9700' após o registro '1000'.", "1000");
        }

        /// <summary>
        /// 2000 must come directly after 1000, and the next code must be 50000, 110000 or the end
        /// of the file.
        /// </summary>
        private void Verify2000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code2000Invalid, "2000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "50000" && nextCode != "110000")
                AddError("Código de registro '2000' inválido. Está faltando o registro '50000' ou '110000' após o registro '2000'.", "2000");
        }

        /// <summary>
        /// Together with Verify3100 this allows 1000, 3000, zero or more 3100, then the rest. 50000
        /// may follow 3000 directly, but 70000 is accepted only after at least one 3100.
        /// </summary>
        private void Verify3000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code3000Invalid, "3000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "3100" && nextCode != "50000")
                AddError("Código de registro '3000' inválido. Está faltando o registro '3100' ou '50000' após o registro '3000'.", "3000");
        }

        /// <summary>
        /// Because 3100 is accepted on both sides, the detail lines can repeat. For 3000, 3100,
        /// 3100, 50000, the first 3100 sees 3000 and 3100 and the second sees 3100 and 50000, and
        /// all of these pass.
        /// </summary>
        private void Verify3100(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "3000" && prevCode != "3100")
                AddError(Code3100Invalid, "3100");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "3100" && nextCode != "50000" && nextCode != "70000")
                AddError("Código de registro '3100' inválido. Está faltando o registro '3100', '50000' ou '70000' após o registro '3100'.", "3100");
        }

        /// <summary>
        /// Single-line event: it may only follow 1000 and only precede 50000 or the end of the
        /// file. Verify5000, Verify8000, Verify9500 and Verify9700 apply the same rule to their
        /// codes.
        /// </summary>
        private void Verify4000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code4000Invalid, "4000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "50000")
                AddError("Código de registro '4000' inválido. Está faltando o registro '50000' após o registro '4000'.", "4000");
        }

        private void Verify5000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code5000Invalid, "5000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "50000")
                AddError("Código de registro '5000' inválido. Está faltando o registro '50000' após o registro '5000'.", "5000");
        }

        /// <summary>
        /// Same predecessor as its siblings, but 5500 must be followed by another 1000 or by the
        /// end of the file, not by 50000.
        /// </summary>
        private void Verify5500(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code5500Invalid, "5500");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "1000" && nextCode != String.Empty)
                AddError("Código de registro '5500' inválido. Está faltando o registro '1000' após o registro '5500'.", "5500");
        }

        /// <summary>
        /// Like 3000, 7000 may be followed by repeating 7100 lines, but here 70000 is also accepted
        /// directly after 7000.
        /// </summary>
        private void Verify7000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code7000Invalid, "7000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "7100" && nextCode != "50000" && nextCode != "70000")
                AddError("Código de registro '7000' inválido. Está faltando o registro '7100', '50000' ou '70000' após o registro '7000'.", "7000");
        }

        /// <summary>
        /// The 7100 lines repeat the way 3100 lines do: each one needs a 7000 or 7100 before it and
        /// a 7100, 50000, 70000 or the end of the file after it.
        /// </summary>
        private void Verify7100(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "7000" && prevCode != "7100")
                AddError(Code7100Invalid, "7100");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "7100" && nextCode != "50000" && nextCode != "70000")
                AddError("Código de registro '7100' inválido. Está faltando o registro '7100', '50000' ou '70000' após o registro '7100'.", "7100");
        }

        private void Verify8000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code8000Invalid, "8000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "50000")
                AddError("Código de registro '8000' inválido. Está faltando o registro '50000' após o registro '8000'.", "8000");
        }

        /// <summary>
        /// 9000 may be followed by repeating 9100 lines and then 50000. Unlike the 3000 and 7000
        /// groups, no 70000 is accepted after either code.
        /// </summary>
        private void Verify9000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code9000Invalid, "9000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "9100" && nextCode != "50000")
                AddError("Código de registro '9000' inválido. Está faltando o registro '9100' ou '50000' após o registro '9000'.", "9000");
        }

        private void Verify9100(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "9000" && prevCode != "9100")
                AddError(Code9100Invalid, "9100");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "9100" && nextCode != "50000")
                AddError("Código de registro '9100' inválido. Está faltando o registro '9100' ou '50000' após o registro '9100'.", "9100");
        }

        private void Verify9500(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code9500Invalid, "9500");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "50000")
                AddError("Código de registro '9500' inválido. Está faltando o registro '50000' após o registro '9500'.", "9500");
        }

        /// <summary>
        /// 9600 needs a 9610 after it unless it ends the file, because the end of the file gives
        /// nextCode "" and passes.
        /// </summary>
        private void Verify9600(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code9600Invalid, "9600");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "9610")
                AddError("Código de registro '9600' inválido. Está faltando o registro '9610' após o registro '9600'.", "9600");
        }

        /// <summary>
        /// 9610 must follow 9600 directly, and the next code may be 9610, 50000 or the end of the
        /// file.
        /// </summary>
        private void Verify9610(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "9600")
                AddError(Code9610Invalid, "9610");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "9610" && nextCode != "50000")
                AddError("Código de registro '9610' inválido. Está faltando o registro '9610' ou '50000' após o registro '9610'.", "9610");
        }

        private void Verify9700(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "1000")
                AddError(Code9700Invalid, "9700");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != String.Empty && nextCode != "50000")
                AddError("Código de registro '9700' inválido. Está faltando o registro '50000' após o registro '9700'.", "9700");
        }

        /// <summary>
        /// prevCode "" is accepted, which covers 50000 as the first line or after a blank line.
        /// </summary>
        private void Verify50000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            // The predecessor list does not include 5500 or 9600, which do not accept 50000
            // after themselves either.
            if (prevCode != String.Empty && !prevCode.IsEqualsAny("2000", "3000", "3100", "4000", "5000", "7000", "7100", "8000", "9000", "9100", "9500", "9610", "9700"))
                AddError(Code50000Invalid, "50000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            // Unlike most codes, 50000 cannot end the file: an empty next code fails here, so
            // 50100 or 50150 must follow.
            if (nextCode != "50100" && nextCode != "50150")
                AddError("Código de registro '50000' inválido. Está faltando o registro '50100' ou '50150' após o registro '50000'.", "50000");
        }

        /// <summary>
        /// 50100 may repeat and may alternate with 50110. For example, 50000, 50100, 50110, 50100,
        /// 50150 passes every neighbour check in this group. An empty previous code is accepted.
        /// </summary>
        private void Verify50100(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "50100" && prevCode != "50110" && prevCode != "50000" && prevCode != String.Empty)
                AddError(Code50100Invalid, "50100");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "50100" && nextCode != "50110" && nextCode != "50150" && nextCode != "110000" && nextCode != "70000" && nextCode != String.Empty)
                AddError("Código de registro '50100' inválido. Está faltando o registro '50110' ou '50150' ou '70000' ou '110000' após o registro '50100'.", "50100");
        }

        /// <summary>
        /// Must come directly after 50100. Here an empty previous code is rejected, although 50100
        /// and 50150 accept one.
        /// </summary>
        private void Verify50110(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "50100")
                AddError(Code50110Invalid, "50110");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "50100" && nextCode != "50110" && nextCode != "50150" && nextCode != "110000" && nextCode != "70000" && nextCode != String.Empty)
                AddError("Código de registro '50110' inválido. Está faltando o registro '50110' ou '50150' ou '70000' ou '110000' após o registro '50110'.", "50110");
        }

        /// <summary>
        /// Once a 50150 appears, the 50100 and 50110 lines are over: the next code may only be
        /// another 50150, 70000, 110000 or the end of the file.
        /// </summary>
        private void Verify50150(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "50100" && prevCode != "50110" && prevCode != "50150" && prevCode != "50000" && prevCode != String.Empty)
                AddError(Code50150Invalid, "50150");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "50150" && nextCode != "110000" && nextCode != "70000" && nextCode != String.Empty)
                AddError("Código de registro '50150' inválido. Está faltando o registro '50150' ou '70000' ou '110000' após o registro '50150'.", "50150");
        }

        /// <summary>
        /// The accepted predecessors are 3100 plus the IsEqualsAny list. Because String.Empty is in
        /// that list, 70000 can open the file or follow a blank line. A 70100 or 70200 must follow,
        /// unless 70000 ends the file.
        /// </summary>
        private void Verify70000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "3100" && !prevCode.IsEqualsAny("50100", "50110", "50150", "7000", "7100", "8000", String.Empty))
                AddError(Code70000Invalid, "70000");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "70100" && nextCode != "70200" && nextCode != String.Empty)
                AddError("Código de registro '70000' inválido. Está faltando o registro '70100' ou '70200' após o registro '70000'.", "70000");
        }

        /// <summary>
        /// 70100 closes an event: it follows 70000 and is followed by a new 1000 or by the end of
        /// the file.
        /// </summary>
        private void Verify70100(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "70000" && prevCode != String.Empty)
                AddError(Code70100Invalid, "70100");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "1000" && nextCode != String.Empty)
                AddError("Código de registro '70100' inválido. Está faltando o registro '1000' após o registro '70100'.", "70100");
        }

        /// <summary>
        /// Same placement rule as 70100, for the 70200 line that can follow 70000.
        /// </summary>
        private void Verify70200(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "70000" && prevCode != String.Empty)
                AddError(Code70200Invalid, "70200");

            var nextIndex = _lineNumber + 1;
            var nextCode = nextIndex >= lineCodes.Length ? String.Empty : lineCodes[nextIndex];
            if (nextCode != "1000" && nextCode != String.Empty)
                AddError("Código de registro '70200' inválido. Está faltando o registro '1000' após o registro '70200'.", "70200");
        }

        /// <summary>
        /// 110000 has no successor rule. Besides the predecessor check, it needs some code starting
        /// with '2' anywhere before it in the file, not only within the current event.
        /// </summary>
        private void Verify110000(string[] lineCodes)
        {
            var prevIndex = _lineNumber - 1;
            var prevCode = prevIndex == -1 ? String.Empty : lineCodes[prevIndex];
            if (prevCode != "2000" && prevCode != "50100" && prevCode != "50150" && prevCode != "70100" && prevCode != String.Empty)
                AddError(Code110000Invalid, "110000");

            // GetRange(0, _lineNumber) holds only the codes before this line. For 0000, 1000,
            // 2000, 50000, 50100, 110000, _lineNumber is 5, so codes 0 to 4 are scanned, "2000" is
            // found and no error is raised.
            var findCode = new List<String>(lineCodes).GetRange(0, _lineNumber).Any(line => line.StartsWith("2"));
            if (findCode == false)
                AddError("Código de registro '110000' inválido. Está linha só pode ser inserida após um Evento de Cancelamento.", "110000");
        }

        #endregion

        #endregion

        #region ReturnLineType

        /// <summary>
        /// Looks up the type registered for a record code. Any code without an entry, including ""
        /// and unknown codes, yields null.
        /// </summary>
        protected override Type ReturnLineType(string value)
        {
            Type type;

            if (!ClassTypes.TryGetValue(value, out type))
            {
                type = null;
            }

            return type;
        }

        #endregion
    }
}

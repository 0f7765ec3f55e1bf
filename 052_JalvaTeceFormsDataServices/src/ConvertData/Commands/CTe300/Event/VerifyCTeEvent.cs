/*
 * Checks the record order of a line-based CTe event file. ProcessSemantic first reduces each line
 * of _lines to its record code, the text before the first Separator. It then walks the codes and
 * calls the matching VerifyNNNN method, which compares the codes just before and after the current
 * one with the allowed neighbours and reports mismatches through AddError. _lineNumber is the
 * shared cursor: the Verify methods read it as the zero-based index of the current code, and
 * ProcessSemantic advances it after each code. ReturnLineType maps a record code to its object
 * type through ClassTypes.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Event
{
    internal class VerifyCTeEvent : TransformToXmlVerifyData
    {
        #region Constants

        /// <summary>
        /// Messages for a wrong predecessor; the wrong-successor messages are written inline in
        /// each Verify method.
        /// </summary>
        private static readonly string Code0000Invalid = "Código de registro '0000' inválido. O código de registro '0000' deve ser o primeiro registro do arquivo.";
        private static readonly string Code1000Invalid = "Código de registro '1000' inválido. O código de registro '1000' deve aparecer após um registro '0000'.";
        private static readonly string Code2000Invalid = "Código de registro '2000' inválido. O código de registro '2000' deve aparecer após um registro '1000'.";
        private static readonly string Code3000Invalid = "Código de registro '3000' inválido. O código de registro '3000' deve aparecer após um registro '1000'.";
        private static readonly string Code3100Invalid = "Código de registro '3100' inválido. O código de registro '3100' deve aparecer após um registro '3000' ou '3100'.";
        private static readonly string Code4000Invalid = "Código de registro '4000' inválido. O código de registro '4000' deve aparecer após um registro '1000'.";
        private static readonly string Code5000Invalid = "Código de registro '5000' inválido. O código de registro '5000' deve aparecer após um registro '1000'.";
        private static readonly string Code7000Invalid = "Código de registro '7000' inválido. O código de registro '7000' deve aparecer após um registro '1000'.";
        private static readonly string Code7100Invalid = "Código de registro '7100' inválido. O código de registro '7100' deve aparecer após um registro '7000' ou '7100'.";
        private static readonly string Code8000Invalid = "Código de registro '8000' inválido. O código de registro '8000' deve aparecer após um registro '1000'.";
        private static readonly string Code50000Invalid = "Código de registro '50000' inválido. O código de registro '50000' deve aparecer após um dos registros: '2000', '3000', '3100', '4000' ou '5000'.";
        private static readonly string Code50100Invalid = "Código de registro '50100' inválido. O código de registro '50100' deve aparecer após um registro '50000' ou '50100' ou '50110'.";
        private static readonly string Code50110Invalid = "Código de registro '50110' inválido. O código de registro '50110' deve aparecer após um registro '50100'.";
        private static readonly string Code50150Invalid = "Código de registro '50150' inválido. O código de registro '50150' deve aparecer após um registro '50000' ou '50100' ou '50110' ou '50150'.";
        private static readonly string Code70000Invalid = "Código de registro '70000' inválido. O código de registro '70000' deve aparecer após um registro '3100', '50100', '50110', '50150', 7000 ou 7100 .";
        private static readonly string Code70100Invalid = "Código de registro '70100' inválido. O código de registro '70100' deve aparecer após um registro '70000'.";
        private static readonly string Code70200Invalid = "Código de registro '70200' inválido. O código de registro '70200' deve aparecer após um registro '70000'.";
        private static readonly string Code110000Invalid = "Código de registro '110000' inválido. O código de registro '110000' deve aparecer após um registro '2000', '50100', '50150' ou '70100'.";
        /// <summary>
        /// Formatted with the unrecognised code in place of {0}.
        /// </summary>
        private static readonly string UnknownCode = "Código de registro {0} desconhecido. O código somente pode ser '0000' e aparecer uma única vez no documento";

        #endregion Constants

        #region Private Fields

        /// <summary>
        /// The keys are the same record codes the switch in ProcessSemantic handles. Some codes map
        /// to string and the rest to a record-specific type, while a code not listed here yields
        /// null from ReturnLineType.
        /// </summary>
        private static readonly IDictionary<string, Type> ClassTypes = new Dictionary<string, Type>
        {
            ["0000"] = typeof(CTeEventVO),
            ["1000"] = typeof(CTeInfEventoVO),
            ["2000"] = typeof(CTeEventoCancelamentoVO),
            ["3000"] = typeof(CTeEventoCCeVO),
            ["3100"] = typeof(infCorrecaoCCeCTe),
            ["4000"] = typeof(CTeEvRegMultimodalVO),
            ["5000"] = typeof(CTeEvPrestDesacordoVO),
            ["7000"] = typeof(CTeEventoCEVO),
            ["7100"] = typeof(infEntregaCECTe),
            ["8000"] = typeof(CTeEventoCancCEVO),
            ["50000"] = typeof(string),
            ["50100"] = typeof(B2BEmailFields),
            ["50110"] = typeof(string),
            ["50150"] = typeof(B2BDirectory),
            ["70000"] = typeof(CampoAdicionalCTe),
            ["70100"] = typeof(string),
            ["70200"] = typeof(string),
            ["110000"] = typeof(CancTempoLimite)
        };
        #endregion Private Fields

        #region Protected Methods

        protected override void ProcessSemantic()
        {
            // Holds one code per line, in file order, so an index in lineCodes is also the line's
            // position.
            List<string> listLinesCodes = new List<string>();

            foreach (string line in _lines)
            {
                // Lines shorter than four characters are kept whole. An empty line therefore stays
                // "" and hits the blank-line case, while something like "ab" falls to default as
                // an unknown code.
                if (string.IsNullOrEmpty(line) || line.Length < 4)
                {
                    listLinesCodes.Add(line);
                }
                else
                {
                    // Only the text before the first Separator is kept. A line of four or more
                    // characters with no Separator keeps the whole line as its code.
                    listLinesCodes.Add(line.Split(new char[] { AbstractTransformToXml.Separator })[0]);
                }
            }

            // An array lets each Verify method look at lineCodes[_lineNumber - 1] and
            // lineCodes[_lineNumber + 1] directly.
            string[] lineCodes = listLinesCodes.ToArray();
            listLinesCodes.Clear();
            listLinesCodes = null;

            // Every code is checked in place, so one misplaced record can raise errors both for
            // itself and for its neighbours.
            foreach (string codeLine in lineCodes)
            {
                switch (codeLine)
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

                    case "7000":
                        Verify7000(lineCodes);
                        break;

                    case "7100":
                        Verify7100(lineCodes);
                        break;

                    case "8000":
                        Verify8000(lineCodes);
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

                    case "":
                        // Only a line that was empty reaches this case, since every other line
                        // yields a non-empty code.
                        AddError("Não podem haver linhas em branco no arquivo.", codeLine);
                        break;

                    default:
                        AddError(string.Format(UnknownCode, codeLine));
                        break;
                }

                // The cursor advances after every code, including error cases, so it stays equal
                // to the index of the next code checked.
                _lineNumber++;
            }

            Array.Clear(lineCodes, 0, lineCodes.Length);
            lineCodes = null;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Every Verify method uses this shape: the previous code is "" at index 0, and the next
        /// code is "" past the end of the array. For 0000 any non-empty predecessor is an error, so
        /// only the first line or a line after a blank one passes. Only 1000 or the end of the file
        /// may follow.
        /// </summary>
        private void Verify0000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != string.Empty)
            {
                AddError(Code0000Invalid, "0000");
            }
            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "1000" && nextLine != string.Empty)
            {
                AddError("Código de registro '0000' inválido. Está faltando o registro '1000' após o registro '0000'.", "0000");
            }
        }

        /// <summary>
        /// The predecessor must be exactly 0000. The successor test is a substring search in the
        /// list string. The IsNullOrEmpty clause is what rejects the end of the file, because every
        /// string contains the empty string.
        /// </summary>
        private void Verify1000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "0000")
            {
                AddError(Code1000Invalid, "1000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (!"2000;3000;4000;5000;7000;8000".Contains(nextLine) || string.IsNullOrEmpty(nextLine))
            {
                AddError("Código de registro '1000' inválido. Está faltando o registro '2000', '3000', '4000', '5000', '7000' ou '8000' após o registro '1000'.", "1000");
            }
        }

        /// <summary>
        /// 2000 must directly follow 1000, and may be followed only by 50000, 110000 or the end of
        /// the file.
        /// </summary>
        private void Verify2000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "1000")
            {
                AddError(Code2000Invalid, "2000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "50000" && nextLine != "110000")
            {
                AddError("Código de registro '2000' inválido. Está faltando o registro '50000' ou '110000' após o registro '2000'.", "2000");
            }
        }

        /// <summary>
        /// 3000 must directly follow 1000. It may be followed by 3100, 50000 or the end of the
        /// file.
        /// </summary>
        private void Verify3000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "1000")
            {
                AddError(Code3000Invalid, "3000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "3100" && nextLine != "50000")
            {
                AddError("Código de registro '3000' inválido. Está faltando o registro '3100' ou '50000' após o registro '3000'.", "3000");
            }
        }

        /// <summary>
        /// 3100 may repeat, since both neighbours may be 3100. For example, the codes 3000, 3100,
        /// 3100, 50000 pass each check. A 3100 may also be followed by 70000 or the end of the
        /// file.
        /// </summary>
        private void Verify3100(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "3000" && prevLine != "3100")
            {
                AddError(Code3100Invalid, "3100");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "3100" && nextLine != "50000" && nextLine != "70000")
            {
                AddError("Código de registro '3100' inválido. Está faltando o registro '3100', '50000' ou '70000' após o registro '3100'.", "3100");
            }
        }

        /// <summary>
        /// 4000 must directly follow 1000, and only 50000 or the end of the file may come next.
        /// </summary>
        private void Verify4000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "1000")
            {
                AddError(Code4000Invalid, "4000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "50000")
            {
                AddError("Código de registro '4000' inválido. Está faltando o registro '50000' após o registro '4000'.", "4000");
            }
        }

        /// <summary>
        /// 5000 must directly follow 1000, and only 50000 or the end of the file may come next.
        /// </summary>
        private void Verify5000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "1000")
            {
                AddError(Code5000Invalid, "5000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "50000")
            {
                AddError("Código de registro '5000' inválido. Está faltando o registro '50000' após o registro '5000'.", "5000");
            }
        }

        /// <summary>
        /// 7000 must directly follow 1000. It may be followed by 7100, 50000, 70000 or the end of
        /// the file.
        /// </summary>
        private void Verify7000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "1000")
            {
                AddError(Code7000Invalid, "7000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "7100" && nextLine != "50000" && nextLine != "70000")
            {
                AddError("Código de registro '7000' inválido. Está faltando o registro '7100', '50000' ou '70000' após o registro '7000'.", "7000");
            }
        }

        /// <summary>
        /// 7100 may repeat after 7000. Its successor rules are the same as for 7000.
        /// </summary>
        private void Verify7100(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "7000" && prevLine != "7100")
            {
                AddError(Code7100Invalid, "7100");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "7100" && nextLine != "50000" && nextLine != "70000")
            {
                AddError("Código de registro '7100' inválido. Está faltando o registro '7100', '50000' ou '70000' após o registro '7100'.", "7100");
            }
        }

        /// <summary>
        /// 8000 must directly follow 1000, and only 50000 or the end of the file may come next.
        /// </summary>
        private void Verify8000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "1000")
            {
                AddError(Code8000Invalid, "8000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != string.Empty && nextLine != "50000")
            {
                AddError("Código de registro '8000' inválido. Está faltando o registro '50000' após o registro '8000'.", "8000");
            }
        }

        /// <summary>
        /// An empty predecessor passes, meaning the first line or a line after a blank one. So does
        /// any of the event codes listed in IsEqualsAny. Unlike most checks, the end of the file is
        /// not an accepted successor here: 50100 or 50150 must follow.
        /// </summary>
        private void Verify50000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != string.Empty && !prevLine.IsEqualsAny("2000", "3000", "3100", "4000", "5000", "7000", "7100", "8000"))
            {
                AddError(Code50000Invalid, "50000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "50100" && nextLine != "50150")
            {
                AddError("Código de registro '50000' inválido. Está faltando o registro '50100' ou '50150' após o registro '50000'.", "50000");
            }
        }

        /// <summary>
        /// 50100 may repeat and may follow 50000 or 50110, or come first. It may be followed by
        /// 50110, 50150, 110000, 70000 or the end of the file.
        /// </summary>
        private void Verify50100(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "50100" && prevLine != "50110" && prevLine != "50000" && prevLine != string.Empty)
            {
                AddError(Code50100Invalid, "50100");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "50100" && nextLine != "50110" && nextLine != "50150" && nextLine != "110000" && nextLine != "70000" && nextLine != string.Empty)
            {
                AddError("Código de registro '50100' inválido. Está faltando o registro '50110' ou '50150' ou '70000' ou '110000' após o registro '50100'.", "50100");
            }
        }

        /// <summary>
        /// 50110 only directly after 50100. Its successors are the same as for 50100, so 50100 and
        /// 50110 may alternate.
        /// </summary>
        private void Verify50110(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "50100")
            {
                AddError(Code50110Invalid, "50110");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "50100" && nextLine != "50110" && nextLine != "50150" && nextLine != "110000" && nextLine != "70000" && nextLine != string.Empty)
            {
                AddError("Código de registro '50110' inválido. Está faltando o registro '50110' ou '50150' ou '70000' ou '110000' após o registro '50110'.", "50110");
            }
        }

        /// <summary>
        /// 50150 may follow 50000, 50100, 50110 or itself. Once 50150 appears, 50100 and 50110 can
        /// no longer follow it, only 50150, 70000, 110000 or the end of the file.
        /// </summary>
        private void Verify50150(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "50100" && prevLine != "50110" && prevLine != "50150" && prevLine != "50000" && prevLine != string.Empty)
            {
                AddError(Code50150Invalid, "50150");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "50150" && nextLine != "110000" && nextLine != "70000" && nextLine != string.Empty)
            {
                AddError("Código de registro '50150' inválido. Está faltando o registro '50150' ou '70000' ou '110000' após o registro '50150'.", "50150");
            }
        }

        /// <summary>
        /// Passing string.Empty to IsEqualsAny lets the first line, or a line after a blank one,
        /// pass as predecessor. The successor must be 70100, 70200 or the end of the file.
        /// </summary>
        private void Verify70000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "3100" && !prevLine.IsEqualsAny("50100", "50110", "50150", "7000", "7100", "8000", string.Empty))
            {
                AddError(Code70000Invalid, "70000");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "70100" && nextLine != "70200" && nextLine != string.Empty)
            {
                AddError("Código de registro '70000' inválido. Está faltando o registro '70100' ou '70200' após o registro '70000'.", "70000");
            }
        }

        /// <summary>
        /// 70100 must follow 70000, or be the first line. It may be followed only by 1000, which
        /// starts another event block, or by the end of the file.
        /// </summary>
        private void Verify70100(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "70000" && prevLine != string.Empty)
            {
                AddError(Code70100Invalid, "70100");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "1000" && nextLine != string.Empty)
            {
                AddError("Código de registro '70100' inválido. Está faltando o registro '1000' após o registro '70100'.", "70100");
            }
        }

        /// <summary>
        /// Same neighbour rules as 70100: after 70000, and followed by 1000 or the end of the file.
        /// </summary>
        private void Verify70200(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "70000" && prevLine != string.Empty)
            {
                AddError(Code70200Invalid, "70200");
            }

            ind = _lineNumber + 1;
            string nextLine = ind >= lineCodes.Length ? string.Empty : lineCodes[ind];
            if (nextLine != "1000" && nextLine != string.Empty)
            {
                AddError("Código de registro '70200' inválido. Está faltando o registro '1000' após o registro '70200'.", "70200");
            }
        }

        /// <summary>
        /// Two separate checks apply, with no successor check. First, the immediate predecessor
        /// must be one of the listed codes. Second, some earlier code must start with "2".
        /// GetRange(0, _lineNumber) takes only the codes before the current one. For example, for
        /// 0000, 1000, 2000, 110000 the range at index 3 holds 2000, so it passes.
        /// </summary>
        private void Verify110000(string[] lineCodes)
        {
            int ind = _lineNumber - 1;
            string prevLine = ind == -1 ? string.Empty : lineCodes[ind];
            if (prevLine != "2000" && prevLine != "50100" && prevLine != "50150" && prevLine != "70100" && prevLine != string.Empty)
            {
                AddError(Code110000Invalid, "110000");
            }

            if (!new List<string>(lineCodes).GetRange(0, _lineNumber).Any(line => line.StartsWith("2")))
            {
                AddError("Código de registro '110000' inválido. Está linha só pode ser inserida após um Evento de Cancelamento.", "110000");
            }
        }
        /// <summary>
        /// Returns the type mapped to the record code, or null when the code is not in ClassTypes.
        /// </summary>
        protected override Type ReturnLineType(string value)
        {
            if (!ClassTypes.TryGetValue(value, out Type type))
            {
                type = null;
            }
            
            return type;
        }

        #endregion Private Methods
    }
}

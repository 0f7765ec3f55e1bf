/*
 * Checks the order of the record codes in a delimited text event file before the file is turned
 * into XML, and maps each record code to the object type that represents it. ProcessSemantic
 * reduces every line to its leading code. It then walks the codes in order and hands each one to a
 * Verify method chosen by that code. Each Verify method reads the shared _lineNumber counter as
 * the index of the current code, looks at the codes just before and just after it, and reports any
 * neighbour it does not allow through AddError. The loop advances _lineNumber only after each
 * check, so the checks and the counter stay in step. ReturnLineType answers lookups against a
 * static code-to-type table that the static constructor builds once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Event
{
    /// <summary>
    /// Overrides the ProcessSemantic and ReturnLineType hooks of TransformToXmlVerifyData; _lines,
    /// _lineNumber and AddError come from that base. The accepted sequences form a chain: 0000,
    /// then 1000, then repeated blocks of 2000, 2100 and one event code. Each event code may be
    /// followed by its own child records, a 10000 e-mail block, an 11000 record or a 70000 block
    /// before the next 2000.
    /// </summary>
    public class VerifyNFeEvent : TransformToXmlVerifyData
    {
        #region [Errors text]

        /// <summary>
        /// The messages in this region are passed to AddError when a code is preceded by a record
        /// it does not accept. Each text names the predecessors it expects, but only the matching
        /// Verify method decides which predecessors are accepted, so a change to one should be
        /// carried over to the other.
        /// </summary>
        private static readonly string Code0000Invalid =
            "Código de registro '0000' inválido. O código de registro '0000' deve ser o primeiro registro do arquivo.";

        private static readonly string Code1000Invalid =
            "Código de registro '1000' inválido. O código de registro '1000' deve aparecer após um registro '0000'.";

        private static readonly string Code2000Invalid =
            "Código de registro '2000' inválido. O código de registro '2000' deve aparecer após um registro '1000', '3000', '3100', '3200', '3300', '3400', '3500', '10100', '10150', 11000 ou '70100'.";

        private static readonly string Code2100Invalid =
            "Código de registro '2100' inválido. O código de registro '2100' deve aparecer após um registro '2000'.";

        private static readonly string Code3000Invalid =
            "Código de registro '3000' inválido. O código de registro '3000' deve aparecer após um registro '2100'.";

        private static readonly string Code3100Invalid =
            "Código de registro '3100' inválido. O código de registro '3100' deve aparecer após um registro '2100'.";

        private static readonly string Code3200Invalid =
            "Código de registro '3200' inválido. O código de registro '3200' deve aparecer após um registro '2100'.";

        private static readonly string Code3300Invalid =
            "Código de registro '3300' inválido. O código de registro '3300' deve aparecer após um registro '2100'.";

        private static readonly string Code3400Invalid =
            "Código de registro '3400' inválido. O código de registro '3400' deve aparecer após um registro '2100'.";

        private static readonly string Code3500Invalid =
            "Código de registro '3500' inválido. O código de registro '3500' deve aparecer após um registro '2100'.";

        private static readonly string Code3600Invalid =
            "Código de registro '3600' inválido. O código de registro '3600' deve aparecer após um registro '2100'.";

        private static readonly string Code3610Invalid =
            "Código de registro '3610' inválido. O código de registro '3610' deve aparecer após um registro '3600' ou '3610'.";

        private static readonly string Code3700Invalid =
            "Código de registro '3700' inválido. O código de registro '3700' deve aparecer após um registro '2100'.";

        private static readonly string Code3800Invalid =
            "Código de registro '3800' inválido. O código de registro '3800' deve aparecer após um registro '2100'.";

        private static readonly string Code3900Invalid =
            "Código de registro '3900' inválido. O código de registro '3900' deve aparecer após um registro '2100'.";

        private static readonly string Code4000Invalid =
            "Código de registro '4000' inválido. O código de registro '4000' deve aparecer após um registro '2100'.";

        private static readonly string Code4100Invalid =
            "Código de registro '4100' inválido. O código de registro '4100' deve aparecer após um registro '2100' ou '4100'.";

        private static readonly string Code4110Invalid =
            "Código de registro '4110' inválido. O código de registro '4110' deve aparecer após um registro '4100', '4110', '4111' ou '4112'.";

        private static readonly string Code4111Invalid =
            "Código de registro '4111' inválido. O código de registro '4111' deve aparecer após um registro '4110' ";

        private static readonly string Code4112Invalid =
            "Código de registro '4112' inválido. O código de registro '4112' deve aparecer após um registro '4110' ou '4111'.";

        private static readonly string Code4200Invalid =
            "Código de registro '4200' inválido. O código de registro '4200' deve aparecer após um registro '2100'.";

        private static readonly string Code4300Invalid =
            "Código de registro '4300' inválido. O código de registro '4300' deve aparecer após um registro '2100'.";

        private static readonly string Code4400Invalid =
            "Código de registro '4400' inválido. O código de registro '4400' deve aparecer após um registro '2100'.";

        private static readonly string Code4500Invalid =
            "Código de registro '4500' inválido. O código de registro '4500' deve aparecer após um registro '2100'.";

        private static readonly string Code4600Invalid =
            "Código de registro '4600' inválido. O código de registro '4600' deve aparecer após um registro '2100'.";

        private static readonly string Code4610Invalid =
            "Código de registro '4610' inválido. O código de registro '4610' deve aparecer após um registro '4600'.";

        private static readonly string Code4613Invalid =
            "Código de registro '4613' inválido. O código de registro '4613' deve aparecer após um registro '4610'.";

        private static readonly string Code4616Invalid =
            "Código de registro '4616' inválido. O código de registro '4616' deve aparecer após um registro '4610' ou '4613'.";

        private static readonly string Code4800Invalid =
            "Código de registro '4800' inválido. O código de registro '4800' deve aparecer após um registro '2100'.";

        private static readonly string Code4810Invalid =
            "Código de registro '4810' inválido. O código de registro '4810' deve aparecer após um registro '4800'.";

        private static readonly string Code4813Invalid =
            "Código de registro '4813' inválido. O código de registro '4813' deve aparecer após um registro '4810'.";

        private static readonly string Code4900Invalid =
            "Código de registro '4900' inválido. O código de registro '4900' deve aparecer após um registro '2100'.";

        private static readonly string Code4910Invalid =
            "Código de registro '4910' inválido. O código de registro '4910' deve aparecer após um registro '4900'.";

        private static readonly string Code4913Invalid =
            "Código de registro '4913' inválido. O código de registro '4913' deve aparecer após um registro '4910'.";

        private static readonly string Code5200Invalid =
            "Código de registro '5200' inválido. O código de registro '5200' deve aparecer após um registro '2100'.";

        private static readonly string Code5210Invalid =
            "Código de registro '5210' inválido. O código de registro '5210' deve aparecer após um registro '5200'.";

        private static readonly string Code5300Invalid =
            "Código de registro '5300' inválido. O código de registro '5300' deve aparecer após um registro '2100'.";

        private static readonly string Code5400Invalid =
            "Código de registro '5400' inválido. O código de registro '5400' deve aparecer após um registro '2100'.";

        private static readonly string Code5500Invalid =
            "Código de registro '5500' inválido. O código de registro '5500' deve aparecer após um registro '2100'.";

        private static readonly string Code5510Invalid =
            "Código de registro '5200' inválido. O código de registro '5200' deve aparecer após um registro '2100'.";

        private static readonly string Code5513Invalid =
            "Código de registro '5210' inválido. O código de registro '5210' deve aparecer após um registro '5200'.";

        private static readonly string Code5600Invalid =
            "Código de registro '5600' inválido. O código de registro '5600' deve aparecer após um registro '2100'.";

        private static readonly string Code5700Invalid =
            "Código de registro '5700' inválido. O código de registro '5700' deve aparecer após um registro '2100'.";

        private static readonly string Code6000Invalid =
            "Código de registro '6000' inválido. O código de registro '6000' deve aparecer após um registro '2100'.";

        private static readonly string Code6010Invalid =
            "Código de registro '6010' inválido. O código de registro '6010' deve aparecer após um registro '6000'.";

        private static readonly string Code6013Invalid =
            "Código de registro '6013' inválido. O código de registro '6013' deve aparecer após um registro '6010'.";

        private static readonly string Code6100Invalid =
            "Código de registro '6100' inválido. O código de registro '6100' deve aparecer após um registro '2100'.";

        private static readonly string Code6110Invalid =
            "Código de registro '6100' inválido. O código de registro '6100' deve aparecer após um registro '6100'.";

        private static readonly string Code6113Invalid =
            "Código de registro '6100' inválido. O código de registro '6100' deve aparecer após um registro '6110'.";

        private static readonly string Code6200Invalid =
            "Código de registro '6200' inválido. O código de registro '6200' deve aparecer após um registro '2100'.";

        private static readonly string Code6210Invalid =
            "Código de registro '6200' inválido. O código de registro '6200' deve aparecer após um registro '6200'.";

        private static readonly string Code6213Invalid =
            "Código de registro '6200' inválido. O código de registro '6200' deve aparecer após um registro '6213.";

        private static readonly string Code6300Invalid =
            "Código de registro '6300' inválido. O código de registro '6300' deve aparecer após um registro '2100'.";

        private static readonly string Code6400Invalid =
            "Código de registro '6400' inválido. O código de registro '6400' deve aparecer após um registro '2100'.";

        private static readonly string Code10000Invalid =
            "Código de registro '10000' inválido. O código de registro '10000' deve aparecer após um dos registros: '3000', '3100', '3200', '3300', '3400' ou '3500'.";

        private static readonly string Code10100Invalid =
            "Código de registro '10100' inválido. O código de registro '10100' deve aparecer após um registro '10000' ou '10100' ou '10110'.";

        private static readonly string Code10101Invalid =
            "Código de registro '10101 inválido. O código de registro '10101' deve aparecer após um registro '10100'.";

        private static readonly string Code10110Invalid =
            "Código de registro '10110' inválido. O código de registro '10110' deve aparecer após um registro '10100'.";

        private static readonly string Code10150Invalid =
            "Código de registro '10150' inválido. O código de registro '10150' deve aparecer após um registro '10000' ou '10100' ou '10110' ou '10150'.";

        private static readonly string Code11000Invalid =
            "Código de registro '11000' inválido. O código de registro '11000' deve aparecer após um registro '3100', '10100' ou '10150'.";

        private static readonly string Code70000Invalid =
            "Código de registro '70000' inválido. O código de registro '70000' deve aparecer após um registro '3000', '10100', '10101', '10110', '10150'ou '10150'.";

        private static readonly string Code70100Invalid =
            "Código de registro '70100' inválido. O código de registro '70100' deve aparecer após um registro '70000'.";

        private static readonly string Code70200Invalid =
            "Código de registro '70100' inválido. O código de registro '70200' deve aparecer após um registro '70000'.";

        /// <summary>
        /// Format string with a {0} placeholder. ProcessSemantic fills it through string.Format
        /// with the code of any line that matches no case in its switch.
        /// </summary>
        private static readonly string UnknownCode =
            "Código de registro {0} desconhecido. O código somente pode ser '0000' e aparecer uma única vez no documento";

        #endregion [Errors text]

        /// <summary>
        /// The 30 codes that may directly follow a 2100 record, one per event type. Verify2100
        /// requires its next code to be in this list, and Verify2000 and Verify10000 accept any of
        /// them as the previous code. Child records such as 3610 or 4110 are not in the list; they
        /// are named separately wherever they are allowed. A new event type needs an entry here, a
        /// case in the switch, a ClassTypes entry and its own Verify method.
        /// </summary>
        private static readonly List<string> _eventsLineNumber = new List<string>(new[]
                                                                  {
                                                                      "3000",
                                                                      "3100",
                                                                      "3200",
                                                                      "3300",
                                                                      "3400",
                                                                      "3500",
                                                                      "3600",
                                                                      "3700",
                                                                      "3800",
                                                                      "3900",
                                                                      "4000",
                                                                      "4100",
                                                                      "4200",
                                                                      "4300",
                                                                      "4400",
                                                                      "4500",
                                                                      "4600",
                                                                      "4800",
                                                                      "4900",
                                                                      "5200",
                                                                      "5300",
                                                                      "5400",
                                                                      "5500",
                                                                      "5600",
                                                                      "5700",
                                                                      "6000",
                                                                      "6100",
                                                                      "6200",
                                                                      "6300",
                                                                      "6400"
                                                                  });


        /// <summary>
        /// Runs the order checks in two passes. The first pass reduces each line of _lines to its
        /// record code. The second pass sends each code to its Verify method, which compares it
        /// with its neighbours in the same array. Each pair of adjacent codes is checked from both
        /// sides, so one bad transition can report two errors. For example, when 2100 is followed
        /// by 1000, Verify2100 reports the missing event code and Verify1000 reports that 1000 does
        /// not follow 0000.
        /// </summary>
        protected override void ProcessSemantic()
        {
            // Holds one entry per input line, in input order, so an index into it is also the
            // line's position in the file.
            var lineCodelist = new List<string>();
            foreach (var line in _lines)
            {
                // Null, empty and shorter-than-four-character lines are kept as they are instead
                // of being split. An empty line stays "" and reaches the blank-line case of the
                // switch. A short line such as "12" matches no case and is reported as unknown.
                if (string.IsNullOrEmpty(line) || line.Length < 4)
                {
                    lineCodelist.Add(line);
                }
                else
                {
                    // Keeps only the text before the first separator, so a line that starts with
                    // 2000, the separator and then its fields yields "2000". A line of four or
                    // more characters with no separator yields the whole line as its code, which
                    // then usually falls to the unknown-code case.
                    lineCodelist.Add(line.Split(AbstractTransformToXml.Separator)[0]);
                }
            }

            // The codes are copied into an array, which every Verify method receives and indexes
            // by _lineNumber. The list is emptied and released once the copy is made, so only the
            // array is read from here on.
            var lineCodes = lineCodelist.ToArray();
            lineCodelist.Clear();
            lineCodelist = null;
            // _lineNumber matches the index of code in lineCodes only if it is 0 when this loop
            // begins. The checks depend on that, because a previous index of -1 is what marks the
            // first line of the file.
            foreach (var code in lineCodes)
            {
                // Each case calls the Verify method named after its code. A code with no case is
                // reported with UnknownCode and gets no neighbour checks of its own. Its
                // neighbours still see it and usually reject it.
                switch (code)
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
                    case "2100":
                        Verify2100(lineCodes);
                        break;
                    case "3000":
                        Verify3000(lineCodes);
                        break;
                    case "3100":
                        Verify3100(lineCodes);
                        break;
                    case "3200":
                        Verify3200(lineCodes);
                        break;
                    case "3300":
                        Verify3300(lineCodes);
                        break;
                    case "3400":
                        Verify3400(lineCodes);
                        break;
                    case "3500":
                        Verify3500(lineCodes);
                        break;
                    case "3600":
                        Verify3600(lineCodes);
                        break;
                    case "3610":
                        Verify3610(lineCodes);
                        break;
                    case "3700":
                        Verify3700(lineCodes);
                        break;
                    case "3800":
                        Verify3800(lineCodes);
                        break;
                    case "3900":
                        Verify3900(lineCodes);
                        break;
                    case "4000":
                        Verify4000(lineCodes);
                        break;
                    case "4100":
                        Verify4100(lineCodes);
                        break;
                    case "4110":
                        Verify4110(lineCodes);
                        break;
                    case "4111":
                        Verify4111(lineCodes);
                        break;
                    case "4112":
                        Verify4112(lineCodes);
                        break;
                    case "4200":
                        Verify4200(lineCodes);
                        break;
                    case "4300":
                        Verify4300(lineCodes);
                        break;
                    case "4400":
                        Verify4400(lineCodes);
                        break;
                    case "4500":
                        Verify4500(lineCodes);
                        break;
                    case "4600":
                        Verify4600(lineCodes);
                        break;
                    case "4610":
                        Verify4610(lineCodes);
                        break;
                    case "4613":
                        Verify4613(lineCodes);
                        break;
                    case "4616":
                        Verify4616(lineCodes);
                        break;
                    case "4800":
                        Verify4800(lineCodes);
                        break;
                    case "4810":
                        Verify4810(lineCodes);
                        break;
                    case "4813":
                        Verify4813(lineCodes);
                        break;
                    case "4900":
                        Verify4900(lineCodes);
                        break;
                    case "4910":
                        Verify4910(lineCodes);
                        break;
                    case "4913":
                        Verify4913(lineCodes);
                        break;
                    case "5200":
                        Verify5200(lineCodes);
                        break;
                    case "5210":
                        Verify5210(lineCodes);
                        break;
                    case "5300":
                        Verify5300(lineCodes);
                        break;
                    case "5400":
                        Verify5400(lineCodes);
                        break;
                    case "5500":
                        Verify5500(lineCodes);
                        break;
                    case "5510":
                        Verify5510(lineCodes);
                        break;
                    case "5513":
                        Verify5513(lineCodes);
                        break;
                    case "5600":
                        Verify5600(lineCodes);
                        break;
                    case "5700":
                        Verify5700(lineCodes);
                        break;
                    case "6000":
                        Verify6000(lineCodes);
                        break;
                    case "6010":
                        Verify6010(lineCodes);
                        break;
                    case "6013":
                        Verify6013(lineCodes);
                        break;
                    case "6100":
                        Verify6100(lineCodes);
                        break;
                    case "6110":
                        Verify6110(lineCodes);
                        break;
                    case "6113":
                        Verify6113(lineCodes);
                        break;
                    case "6200":
                        Verify6200(lineCodes);
                        break;
                    case "6210":
                        Verify6210(lineCodes);
                        break;
                    case "6213":
                        Verify6213(lineCodes);
                        break;
                    case "6300":
                        Verify6300(lineCodes);
                        break;
                    case "6400":
                        Verify6400(lineCodes);
                        break;
                    case "10000":
                        Verify10000(lineCodes);
                        break;
                    case "10100":
                        Verify10100(lineCodes);
                        break;
                    case "10101":
                        Verify10101(lineCodes);
                        break;
                    case "10110":
                        Verify10110(lineCodes);
                        break;
                    case "10150":
                        Verify10150(lineCodes);
                        break;
                    case "11000":
                        Verify11000(lineCodes);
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

                    // An empty code comes from a blank line. Many Verify methods also accept "" as
                    // a neighbour, so a blank line is then reported only here. Methods that demand
                    // one exact next code, such as Verify4100, report it as well.
                    case "":
                        AddError("Não podem haver linhas em branco no arquivo.", code);
                        break;
                    default:
                        AddError(string.Format(UnknownCode, code));
                        break;
                }

                // Advances the shared index after the check, so every Verify method sees the index
                // of the code it is checking. Moving this increment above the switch would shift
                // every neighbour comparison by one line.
                _lineNumber++;
            }

            // Empties the array once all codes are checked; nothing reads it afterwards.
            Array.Clear(lineCodes, 0, lineCodes.Length);
            lineCodes = null;
        }

        /// <summary>
        /// Every Verify method follows this pattern: read the codes at _lineNumber - 1 and
        /// _lineNumber + 1 from lineCodes, use "" when the index falls outside the array, and
        /// report an error if either neighbour is outside the allowed set. For 0000 the previous
        /// code must be "", which holds only on the first line or directly after a blank line. The
        /// next code must be 1000 or "".
        /// </summary>
        private  void Verify0000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            // Index -1 means the current code is the first one in the file. It is mapped to "", so
            // the first line looks the same as a line after a blank one.
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != string.Empty)
                AddError(Code0000Invalid, "0000");

            var nextLineNumber = _lineNumber + 1;
            // Past the last code the next code is also "", so a check that accepts "" also accepts
            // the current code as the last line of the file.
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];

            if (nextLineCode != "1000" && nextLineCode != string.Empty)
            {
                AddError("Código de registro '0000' inválido. Está faltando o registro '1000' após o registro '0000'.",
                         "0000");
            }
        }

        /// <summary>
        /// 1000 must come directly after 0000 and be followed by 2000, or by "" at the end of the
        /// file or before a blank line.
        /// </summary>
        private  void Verify1000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            // This is the only check that rejects "" as the previous code, so a 1000 on the first
            // line or after a blank line is reported.
            if (previousLineCode != "0000")
                AddError(Code1000Invalid, "1000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // An empty next code passes, so a file holding only 0000 and 1000 raises no error
            // here.
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError("Código de registro '1000' inválido. Está faltando o registro '2000' após o registro '1000'.",
                         "1000");
            }
        }

        /// <summary>
        /// A 2000 record starts a new event. It may follow the header record 1000, the end of an
        /// earlier event (any listed event code, a child or closing record that accepts 2000 next,
        /// 10100, 10150, 11000 or 70100), or a blank line.
        /// </summary>
        private  void Verify2000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            // The first line of the file maps to "" and is accepted, so a file that starts with
            // 2000 passes this check. Verify0000 is never reached in that case.
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            // Every event code in _eventsLineNumber is accepted before 2000, including 4100, 4600
            // or 5200, whose own checks demand a child record next. An event with its children
            // missing is therefore reported only by that event's own Verify method. For example,
            // 4100 followed by 2000 raises one error, from Verify4100.
            if (previousLineCode != "10100" &&
                previousLineCode != "10150" &&
                previousLineCode != "11000" &&
                previousLineCode != "70100" &&
                !previousLineCode.IsEqualsAny("3610", "4110", "4111", "4112", "4610", "4613", "4616", "4813", "4913", "5210", "5513", "6013", "6113", "6213", "10101", "10110", "70200") &&
                !_eventsLineNumber.Contains(previousLineCode) &&
                previousLineCode != "1000" &&
                previousLineCode != string.Empty)
                AddError(Code2000Invalid, "2000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // 2000 must be followed by 2100; only an empty next code is exempt.
            if (nextLineCode != "2100" && nextLineCode != string.Empty)
            {
                AddError("Código de registro '2000' inválido. Está faltando o registro '2100' após o registro '2000'.",
                         "2000");
            }
        }

        /// <summary>
        /// 2100 sits between 2000 and exactly one event code. The previous code must be 2000 or "".
        /// The next code must be in _eventsLineNumber.
        /// </summary>
        private  void Verify2100(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2000" && previousLineCode != string.Empty)
                AddError(Code2100Invalid, "2100");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // "" is not in _eventsLineNumber, so a 2100 on the last line or before a blank line is
            // reported. A child code such as 6113 directly after 2100 is also reported here, even
            // where the child's own check accepts 2100.
            if (!_eventsLineNumber.Contains(nextLineCode))
            {
                AddError("Código de registro '2100' inválido. Está faltando o registro '3000', '3100', '3200', '3300', '3400', '3500','3600','3700', '3800', '3900', '4000', '4100', '4200', '4300', '4400', '4500', '4600', '4700', '4800', '4900', '5200', '53000', '5400', '5500', '5600', '5700', '5800', '5900', '6000', '6100', '6200' ou '6300' após o registro '2100'.",
                     "2100");
            }
        }


        /// <summary>
        /// 3000 follows 2100. It may be followed by the next event's 2000, a 10000 e-mail block, a
        /// 70000 additional-fields block, or the end of the file.
        /// </summary>
        private  void Verify3000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3000Invalid, "3000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // 70000 is accepted here, and Verify70000 accepts 3000 as its previous code, so 3000
            // and 3900 are the event codes that may carry a 70000 block directly.
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != "70000" &&
                nextLineCode != string.Empty)
            {
                AddError(
         "Código de registro '3000' inválido. Está faltando o registro '2000', '10000' ou '70000' após o registro '3000'.",
                    "3000");
            }
        }

        /// <summary>
        /// 3100 follows 2100. Besides 2000, 10000 and "", it is the only event code whose own check
        /// allows 11000 directly after it. Verify11000 then looks back for the latest code starting
        /// with "3" and requires it to be 3100.
        /// </summary>
        private  void Verify3100(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3100Invalid, "3100");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != "11000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3100' inválido. Está faltando o registro '2000', '10000' ou '11000' após o registro '3100'.",
                    "3100");
            }
        }

        /// <summary>
        /// 3200 uses the rule shared by 3300, 3400, 3500, 3700, 3800, 4000, 4200, 4300 and 4400:
        /// after 2100, before 2000, 10000 or the end of the file. A 70000 or 11000 after it is
        /// reported both here and by the later record's own check.
        /// </summary>
        private  void Verify3200(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3200Invalid, "3200");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3200' inválido. Está faltando o registro '2000' ou '10000' após o registro '3200'.",
                    "3200");
            }
        }

        /// <summary>
        /// Same rule as Verify3200. For example, 3300 followed by 70000 is reported twice: here,
        /// and by Verify70000, which does not accept 3300 before it.
        /// </summary>
        private  void Verify3300(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3300Invalid, "3300");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3300' inválido. Está faltando o registro '2000' ou '10000' após o registro '3300'.",
                    "3300");
            }
        }

        /// <summary>
        /// Same rule as Verify3200: 2100 before, then 2000, 10000 or the end of the file after.
        /// </summary>
        private  void Verify3400(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3400Invalid, "3400");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3400' inválido. Está faltando o registro '2000' ou '10000' após o registro '3400'.",
                    "3400");
            }
        }

        /// <summary>
        /// Same rule as Verify3200. Verify2000 and Verify10000 both list 3500 through
        /// _eventsLineNumber, so both successors are accepted from their side as well.
        /// </summary>
        private  void Verify3500(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3500Invalid, "3500");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3500' inválido. Está faltando o registro '2000' ou '10000' após o registro '3500'.",
                    "3500");
            }
        }
      /// <summary>
      /// 3600 must be followed directly by 3610. "" is not accepted, so a 3600 on the last line or
      /// before a blank line is reported. The 3610 records then lead on to 2000 or 10000.
      /// </summary>
      private  void Verify3600(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3600Invalid, "3600");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "3610")
            {
                AddError(
                    "Código de registro '3600' inválido. Está faltando o registro '2000' ou '3610' ou '10000' após o registro '3600'.",
                    "3600");
            }
        }

        /// <summary>
        /// 3610 may repeat. In the run 3600, 3610, 3610, 10000, each 3610 accepts the record before
        /// it and the last one accepts 10000 after it. Verify2000 and Verify10000 name 3610
        /// explicitly because it is not in _eventsLineNumber.
        /// </summary>
        private  void Verify3610(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "3600" && previousLineCode != "3610" && previousLineCode != string.Empty)
                AddError(Code3610Invalid, "3610");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // 3610 is listed among the allowed next codes, which is what lets the run of 3610
            // records continue.
            if (nextLineCode != "2000" && nextLineCode != "3610" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3610' inválido. Está faltando o registro '2000' ou '3610' ou '10000' após o registro '3610'.",
                    "3610");
            }
        }

        /// <summary>
        /// Same rule as Verify3200: 2100 before, then 2000, 10000 or the end of the file after.
        /// </summary>
        private  void Verify3700(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3700Invalid, "3700");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3700' inválido. Está faltando o registro '2000' ou '10000' após o registro '3700'.",
                    "3700");
            }
        }

        /// <summary>
        /// Same rule as Verify3200. A child code after 3800 is reported here, and usually also by
        /// the child's own previous check.
        /// </summary>
        private  void Verify3800(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3800Invalid, "3800");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3800' inválido. Está faltando o registro '2000' ou '10000' após o registro '3800'.",
                    "3800");
            }
        }

        /// <summary>
        /// 3900 follows 2100 and also allows 70000 next, besides 2000, 10000 and "". Verify70000
        /// accepts 3900 before it, so 3900, 70000, 70100 passes on both sides.
        /// </summary>
        private  void Verify3900(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code3900Invalid, "3900");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != "70000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '3900' inválido. Está faltando o registro '2000' ou '10000' após o registro '3900'.",
                    "3900");
            }
        }

        /// <summary>
        /// Same rule as Verify3200: 2100 before, then 2000, 10000 or the end of the file after.
        /// </summary>
        private  void Verify4000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4000Invalid, "4000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4000' inválido. Está faltando o registro '2000' ou '10000' após o registro '4000'.",
                    "4000");
            }
        }
        /// <summary>
        /// 4100 follows 2100 or "" and must be followed immediately by 4110. "" is not accepted
        /// next, so a 4100 on the last line or before a blank line is reported.
        /// </summary>
        private  void Verify4100(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4100Invalid, "4100");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4110")
            {
                AddError(
                    "Código de registro '4100' inválido. Está faltando o registro '4110' após o registro '4100'.",
                    "4100");
            }

        }

        /// <summary>
        /// 4110 accepts 4100 or any record of the 4110, 4111, 4112 group before it, so the group
        /// can repeat. In the run 4100, 4110, 4111, 4112, 4110, 2000, every pair passes: 4110 to
        /// 4111, 4111 to 4112, 4112 to 4110, and 4110 to 2000.
        /// </summary>
        private  void Verify4110(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4100" &&
                previousLineCode != "4111" &&
                previousLineCode != "4112" && 
                previousLineCode != "4110" && 
                previousLineCode != string.Empty)
                AddError(Code4110Invalid, "4110");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // After 4110 the group may continue with 4110, 4111 or 4112, or end with 2000, 10000
            // or the end of the file.
            if (nextLineCode != "2000" &&
                nextLineCode != "4110" &&
                nextLineCode != "4111" &&
                nextLineCode != "4112" &&
                nextLineCode != "10000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4110' inválido. Está faltando o registro '2000', '4110', '4111', '4112' ou '10000' após o registro '4110'.",
                    "4110");
            }
        }

        /// <summary>
        /// 4111 may only follow 4110, so two 4111 records in a row are reported. After it may come
        /// 4110, 4112, 2000, 10000 or "". A 4111 after 4112 is rejected here.
        /// </summary>
        private  void Verify4111(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4110" && previousLineCode != string.Empty)
                AddError(Code4111Invalid, "4111");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // 4111 is not listed as a next code, so 4111, 4111 is reported from both sides.
            if (nextLineCode != "2000" &&
                nextLineCode != "4110" &&
                nextLineCode != "4112" &&
                nextLineCode != "10000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4111' inválido. Está faltando o registro '2000', '4100', '4112' ou '10000' após o registro '4111'.",
                    "4111");
            }
        }
        /// <summary>
        /// 4112 may follow 4110 or 4111. It may be followed by 4110, 2000, 10000 or "". A 4111 or
        /// 4112 directly after it is reported.
        /// </summary>
        private  void Verify4112(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4110" && previousLineCode != "4111" && previousLineCode != string.Empty)
                AddError(Code4112Invalid, "4112");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "4110" && nextLineCode != "10000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4100' inválido. Está faltando o registro '2000'. '4100' ou '10000' após o registro '4112'.",
                    "4112");
            }
        }

        /// <summary>
        /// Same rule as Verify3200: 2100 before, then 2000, 10000 or the end of the file after.
        /// </summary>
        private  void Verify4200(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4200Invalid, "4200");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4200' inválido. Está faltando o registro '2000' ou '10000' após o registro '4200'.",
                    "4200");
            }
        }


        /// <summary>
        /// Same rule as Verify3200. A 4300 on the last line passes because the next code is "".
        /// </summary>
        private  void Verify4300(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4300Invalid, "4300");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4300' inválido. Está faltando o registro '2000' ou '10000' após o registro '4300'.",
                    "4300");
            }
        }


        /// <summary>
        /// Same rule as Verify3200: 2100 before, then 2000, 10000 or the end of the file after.
        /// </summary>
        private  void Verify4400(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4400Invalid, "4400");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "10000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4400' inválido. Está faltando o registro '2000' ou '10000' após o registro '4400'.",
                    "4400");
            }
        }

        /// <summary>
        /// 4500 follows 2100 and allows only 2000 or "" next. Verify10000 accepts 4500 before it
        /// because 4500 is in _eventsLineNumber, so 4500 followed by 10000 is reported only here.
        /// </summary>
        private  void Verify4500(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4500Invalid, "4500");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4500' inválido. Está faltando o registro '2000' após o registro '4500'.",
                    "4500");
            }
        }

        /// <summary>
        /// 4600 must be followed directly by 4610; "" is not accepted, so a 4600 at the end of the
        /// file is reported.
        /// </summary>
        private  void Verify4600(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4600Invalid, "4600");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4610")
            {
                AddError(
                    "Código de registro '4600' inválido. Está faltando o registro '4610' após o registro '4600'.",
                    "4600");
            }
        }
        /// <summary>
        /// 4610 opens a repeating group with optional 4613 and 4616 records. The run 4610, 4613,
        /// 4616, 4610, 2000 passes every pair check. 10000 is not accepted after any record of this
        /// group, and Verify10000 does not accept them before it either.
        /// </summary>
        private  void Verify4610(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4600" && 
                previousLineCode != "4610" && 
                previousLineCode != "4613" &&
                previousLineCode != "4616" &&
                previousLineCode != string.Empty)
                AddError(Code4610Invalid, "4610");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // Besides the group's own codes, only 2000 or the end of the file may follow 4610.
            if (nextLineCode != "2000" &&
                nextLineCode != "4610" &&
                nextLineCode != "4613" &&
                nextLineCode != "4616" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4610' inválido. Está faltando o registro '4610', '4613', '4616' ou '2000' após o registro '4610'.",
                    "4610");
            }
        }

        /// <summary>
        /// 4613 must follow 4610 directly, so two 4613 records in a row, or a 4613 after 4616, are
        /// reported. The next code may be 4610, 4616, 2000 or "".
        /// </summary>
        private  void Verify4613(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4610" && previousLineCode != string.Empty)
                AddError(Code4613Invalid, "4613");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && 
                nextLineCode != "4610" &&
                nextLineCode != "4616" &&
                nextLineCode != string.Empty)
            {
                AddError(
                     "Código de registro '4613' inválido. Está faltando o registro '4610', '4616' ou '2000' após o registro '4613'.",
                    "4613");
            }
        }

        /// <summary>
        /// 4616 follows 4610 or 4613. It may be followed by 4610, which starts another group entry,
        /// by 2000, or by "". A 4613 after 4616 is reported both here and by Verify4613.
        /// </summary>
        private  void Verify4616(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4610" && previousLineCode != "4613" && previousLineCode != string.Empty)
                AddError(Code4616Invalid, "4616");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4610" && nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                     "Código de registro '4616' inválido. Está faltando o registro '4610' ou '2000' após o registro '4616'.",
                    "4616");
            }
        }

        /// <summary>
        /// 4800 follows 2100 and leads into pairs of 4810 and 4813 records. The next code must be
        /// 4810 or "".
        /// </summary>
        private  void Verify4800(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4800Invalid, "4800");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4810" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4800' inválido. Está faltando o registro '4810' após o registro '4800'.",
                    "4800");
            }
        }

        /// <summary>
        /// 4810 accepts 4800 or 4813 before it and needs 4813 directly after it, with no exception
        /// for "". The run 4800, 4810, 4813, 4810, 4813, 2000 passes. A 4810 without its 4813 is
        /// reported, even on the last line.
        /// </summary>
        private  void Verify4810(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4800" && previousLineCode != "4813" && previousLineCode != string.Empty)
                AddError(Code4810Invalid, "4810");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4813")
            {
                AddError(
                    "Código de registro '4810' inválido. Está faltando o registro '4813' após o registro '4810'.",
                    "4810");
            }
        }

        /// <summary>
        /// 4813 closes a 4810 pair. It may be followed by another 4810, which starts the next pair,
        /// by 2000 or by "". 10000 is not accepted after it.
        /// </summary>
        private  void Verify4813(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4810" && previousLineCode != string.Empty)
                AddError(Code4813Invalid, "4813");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "4810" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4813' inválido. Está faltando o registro '4810' ou '2000' após o registro '4813'.",
                    "4813");
            }
        }

        /// <summary>
        /// 4900 follows 2100 and opens a pair structure shaped like the 4800 one. The next code
        /// must be 4910 or "".
        /// </summary>
        private  void Verify4900(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code4900Invalid, "4900");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4910" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4900' inválido. Está faltando o registro '4910' após o registro '4900'.",
                    "4900");
            }
        }

        /// <summary>
        /// 4910 accepts 4900 or 4913 before it and must be followed directly by 4913, with no
        /// exception for the end of the file.
        /// </summary>
        private  void Verify4910(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4900" && previousLineCode != "4913" && previousLineCode != string.Empty)
                AddError(Code4910Invalid, "4910");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "4913")
            {
                AddError(
                    "Código de registro '4910' inválido. Está faltando o registro '4913' após o registro '4910'.",
                    "4910");
            }
        }

        /// <summary>
        /// 4913 closes a 4910 pair and may be followed by another 4910, by 2000 or by "". For
        /// example, 4900, 4910, 4913, 4910, 4913, 2000 passes.
        /// </summary>
        private  void Verify4913(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "4910" && previousLineCode != string.Empty)
                AddError(Code4913Invalid, "4913");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "4910" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '4913' inválido. Está faltando o registro '4910' ou '2000' após o registro '4913'.",
                    "4913");
            }
        }

        /// <summary>
        /// 5200 follows 2100 and must be followed directly by 5210. "" is not accepted next, so a
        /// trailing 5200 is reported.
        /// </summary>
        private  void Verify5200(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code5200Invalid, "5200");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "5210")
            {
                AddError(
                    "Código de registro '5200' inválido. Está faltando o registro '2000' após o registro '5210'.",
                    "5200");
            }
        }

        /// <summary>
        /// 5210 may repeat. It accepts 5200 or 5210 before it and 5210, 2000 or "" after it, so
        /// 5200, 5210, 5210, 2000 passes.
        /// </summary>
        private  void Verify5210(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "5200" && previousLineCode!= "5210" && previousLineCode != string.Empty)
                AddError(Code5210Invalid, "5210");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "5210" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5210' inválido. Está faltando o registro '2000' após o registro '5210'.",
                    "5210");
            }
        }
        /// <summary>
        /// 5300 follows 2100 and has no child records. Only 2000 or the end of the file may follow
        /// it.
        /// </summary>
        private  void Verify5300(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code5300Invalid, "5300");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5300' inválido. Está faltando o registro '2000' após o registro '5300'.",
                    "5300");
            }
        }

        /// <summary>
        /// Same shape as Verify5300: 2100 before, then only 2000 or "" after. 10000 is not accepted
        /// next.
        /// </summary>
        private  void Verify5400(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code5400Invalid, "5400");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5400' inválido. Está faltando o registro '2000' após o registro '5400'.",
                    "5400");
            }
        }
        /// <summary>
        /// 5500 follows 2100 and leads into pairs of 5510 and 5513 records. The next code must be
        /// 5510 or "".
        /// </summary>
        private  void Verify5500(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code5500Invalid, "5500");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "5510" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5500' inválido. Está faltando o registro '2000'  após o registro '5500'.",
                    "5500");
            }
        }

        /// <summary>
        /// 5510 accepts 5500 or 5513 before it and needs 5513 directly after it, with "" not
        /// accepted. The 5510 and 5513 pairs may therefore repeat after one 5500.
        /// </summary>
        private  void Verify5510(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "5500" && previousLineCode != "5513" && previousLineCode != string.Empty)
                AddError(Code5510Invalid, "5510");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "5513")
            {
                AddError(
                    "Código de registro '5510' inválido. Está faltando o registro '5513' após o registro '5510'.",
                    "5510");
            }
        }

        /// <summary>
        /// 5513 closes a 5510 pair. Next may come another 5510, a 2000 or "".
        /// </summary>
        private  void Verify5513(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "5510" && previousLineCode != string.Empty)
                AddError(Code5513Invalid, "5513");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "5510" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5513' inválido. Está faltando o registro '5510 ou '2000' após o registro '5513'.",
                    "5513");
            }
        }

        /// <summary>
        /// 5600 follows 2100, and only 2000 or the end of the file may follow it.
        /// </summary>
        private  void Verify5600(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code5600Invalid, "5600");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5600' inválido. Está faltando o registro '2000' após o registro '5600'.",
                    "5600");
            }
        }

        /// <summary>
        /// Same shape as Verify5600: 2100 before, then 2000 or "" after.
        /// </summary>
        private  void Verify5700(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code5700Invalid, "5700");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '5700' inválido. Está faltando o registro '2000' após o registro '5700'.",
                    "5700");
            }
        }

        /// <summary>
        /// 6000 follows 2100 and leads into pairs of 6010 and 6013 records. The next code must be
        /// 6010 or "".
        /// </summary>
        private  void Verify6000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code6000Invalid, "6000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "6010" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6000' inválido. Está faltando o registro '6010' após o registro '6000'.",
                    "6000");
            }
        }

        /// <summary>
        /// 6010 accepts 6000 or 6013 before it and needs 6013 directly after it. A 6010 on the last
        /// line is reported.
        /// </summary>
        private  void Verify6010(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "6000" && previousLineCode != "6013" && previousLineCode != string.Empty)
                AddError(Code6010Invalid, "6010");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "6013")
            {
                AddError(
                    "Código de registro '6010' inválido. Está faltando o registro '6013' após o registro '6010'.",
                    "6010");
            }
        }

        /// <summary>
        /// 6013 closes a 6010 pair. It may be followed by another 6010, by 2000 or by "".
        /// </summary>
        private  void Verify6013(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "6010" && previousLineCode != string.Empty)
                AddError(Code6013Invalid, "6013");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "6010" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6013' inválido. Está faltando o registro '6013' ou '2000' após o registro '6013'.",
                    "6013");

            }
        }

        /// <summary>
        /// 6100 follows 2100 and leads into pairs of 6110 and 6113 records. The next code must be
        /// 6110 or "".
        /// </summary>
        private  void Verify6100(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code6100Invalid, "6100");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "6110" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6100' inválido. Está faltando o registro '6110' após o registro '6100'.",
                    "6100");
            }
        }

        /// <summary>
        /// 6110 accepts 6100 or 6113 before it and needs 6113 directly after it, with no exception
        /// for "".
        /// </summary>
        private  void Verify6110(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "6100" && previousLineCode != "6113" && previousLineCode != string.Empty)
                AddError(Code6110Invalid, "6110");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "6113")
            {
                AddError(
                    "Código de registro '6110' inválido. Está faltando o registro '6113' após o registro '6110'.",
                    "6110");
            }
        }

        /// <summary>
        /// 6113 accepts 2100 as well as 6110 before it. The sequence 2100, 6113 passes this check
        /// but is still reported by Verify2100, because 6113 is not in _eventsLineNumber.
        /// </summary>
        private  void Verify6113(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != "6110" && previousLineCode != string.Empty)
                AddError(Code6113Invalid, "6113");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "6110" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6113' inválido. Está faltando o registro '6110' ou '2000' após o registro '6113'.",
                    "6113");
            }
        }

        /// <summary>
        /// 6200 follows 2100 and leads into pairs of 6210 and 6213 records. The next code must be
        /// 6210 or "".
        /// </summary>
        private  void Verify6200(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code6200Invalid, "6200");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "6210" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6200' inválido. Está faltando o registro '6210' após o registro '6200'.",
                    "6200");

            }
        }
      
        /// <summary>
        /// 6210 accepts 6200 or 6213 before it and must be followed directly by 6213. The run 6200,
        /// 6210, 6213, 6210, 6213, 2000 passes.
        /// </summary>
        private  void Verify6210(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "6200" && previousLineCode != "6213" && previousLineCode != string.Empty)
                AddError(Code6210Invalid, "6210");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "6213")
            {
                AddError(
                    "Código de registro '6210' inválido. Está faltando o registro '6213' após o registro '6210'.",
                    "6210");
            }
        }

        /// <summary>
        /// 6213 closes a 6210 pair. It may be followed by another 6210, by 2000 or by "".
        /// </summary>
        private  void Verify6213(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "6210" && previousLineCode != string.Empty)
                AddError(Code6213Invalid, "6213");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != "6210" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6213' inválido. Está faltando o registro '6210' ou '2000' após o registro '6213'.",
                    "6213");
            }
        }
        /// <summary>
        /// 6300 follows 2100, and only 2000 or "" may follow it.
        /// </summary>
        private  void Verify6300(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code6300Invalid, "6300");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6300' inválido. Está faltando o registro '2000' após o registro '6300'.",
                    "6300");
            }
        }

        /// <summary>
        /// Same shape as Verify6300. It is the last code in _eventsLineNumber, so Verify2000 and
        /// Verify10000 accept it as a previous code.
        /// </summary>
        private  void Verify6400(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "2100" && previousLineCode != string.Empty)
                AddError(Code6400Invalid, "6400");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '6400' inválido. Está faltando o registro '2000' após o registro '6400'.",
                    "6400");
            }

        }

        /// <summary>
        /// A 10000 record starts the B2B e-mail block. It may follow any event code from the list
        /// or a 3610, 4110, 4111 or 4112 record,
        /// and it must be followed by 10100 or 10150, even at the end of the file.
        /// </summary>
        private  void Verify10000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            // The event codes are tested against the list and the four child codes through
            // IsEqualsAny. Child codes such as 4610, 4813 or 5210 are in neither, so a 10000 after
            // them is reported. An empty previous code is accepted.
            if (!_eventsLineNumber.Contains(previousLineCode) &&
                !previousLineCode.IsEqualsAny("3610", "4110", "4111", "4112") &&
                previousLineCode != string.Empty)
                AddError(Code10000Invalid, "10000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "10100" && nextLineCode != "10150")
            {
                AddError(
                    "Código de registro '10000' inválido. Está faltando o registro '10100' ou '10150' após o registro '10000'.",
                    "10000");
            }
        }

        /// <summary>
        /// 10100 may repeat, and may follow 10000 or 10110. It may be followed by 10100, 10101,
        /// 10110, 10150, 11000, 70000, 2000 or "". For example, 10000, 10100, 10101, 10110, 10100,
        /// 2000 passes every pair check.
        /// </summary>
        private  void Verify10100(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            // 10101 and 10150 are not accepted before 10100, so 10101 followed by 10100 is
            // reported both here and by Verify10101.
            if (previousLineCode != "10100" &&
                previousLineCode != "10110" &&
                previousLineCode != "10000" &&
                previousLineCode != string.Empty)
                AddError(Code10100Invalid, "10100");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "10100" &&
                nextLineCode != "10101" &&
                nextLineCode != "10110" &&
                nextLineCode != "10150" &&
                nextLineCode != "11000" &&
                nextLineCode != "70000" &&
                nextLineCode != "2000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '10100' inválido. Está faltando o registro '2000' ou '10100' ou '10101'ou '10110' ou '10150' ou '11000' ou '70000' após o registro '10100'.",
                    "10100");
            }
        }

        /// <summary>
        /// 10101 must follow 10100 directly. After it may come 2000, 10110, 10150, 11000, 70000 or
        /// "". 10100 and 10101 are not accepted after it, so it appears at most once per 10100.
        /// </summary>
        private  void Verify10101(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "10100" && previousLineCode != string.Empty)
                AddError(Code10101Invalid, "10101");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" &&
                nextLineCode != "10110" &&
                nextLineCode != "10150" &&
                nextLineCode != "11000" &&
                nextLineCode != "70000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '10101' inválido. Está faltando o registro '2000 ou '10110' ou '10150' ou '11000' ou '70000' após o registro '10101'.",
                    "10101");
            }
        }

        /// <summary>
        /// 10110 follows 10100 or 10101. After it may come 10100, which starts another address
        /// entry, 10150, 11000, 2000, 70000 or "". 10101 and 10110 are not accepted after it.
        /// </summary>
        private  void Verify10110(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "10100" &&
                previousLineCode != "10101" &&
                previousLineCode != string.Empty)
                AddError(Code10110Invalid, "10110");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "10100" &&
                nextLineCode != "10150" &&
                nextLineCode != "11000" &&
                nextLineCode != "2000" &&
                nextLineCode != "70000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '10110' inválido. Está faltando o registro '2000' ou '10100' ou '10150' ou '11000' ou '70000' após o registro '10110'.",
                    "10110");
            }
        }

        /// <summary>
        /// 10150 may repeat and may follow 10000 directly or any of 10100, 10101 and 10110. After
        /// it may come 10150, 11000, 70000, 2000 or "". A 10100 after 10150 is reported both here
        /// and by Verify10100.
        /// </summary>
        private  void Verify10150(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "10100" &&
                previousLineCode != "10101" &&
                previousLineCode != "10110" &&
                previousLineCode != "10150" &&
                previousLineCode != "10000" &&
                previousLineCode != string.Empty)
                AddError(Code10150Invalid, "10150");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" &&
                nextLineCode != "10150" && 
                nextLineCode != "11000" &&
                nextLineCode != "70000" &&
                nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '10150' inválido. Está faltando o registro '10150' ou '70000' ou '2000' após o registro '10150'.",
                    "10150");
            }
        }

        /// <summary>
        /// 11000 has two previous-code checks. The first looks only at the line directly before it.
        /// The second looks for the last earlier code starting with "3" and requires it to be 3100.
        /// For example, 2000, 2100, 3100, 10000, 10100, 11000 passes both. In 2000, 2100, 3000,
        /// 10000, 10100, 11000 the direct predecessor 10100 is accepted, but the look-back finds
        /// 3000 and reports it.
        /// </summary>
        private  void Verify11000(String[] lineCodes)
        {

            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "3100" && previousLineCode != "10100" && previousLineCode != "10150" &&
                previousLineCode != "10101" && previousLineCode != "10110" &&
                previousLineCode != string.Empty)
                AddError(Code11000Invalid, "11000");


            // A list copy of the codes, so GetRange can take the codes before the current one.
            var test = new List<string>(lineCodes);



            // GetRange(0, _lineNumber) holds indices 0 through _lineNumber - 1, leaving out the
            // current 11000. The look-back is not limited to the current event: it finds the
            // latest code starting with "3" anywhere earlier in the file, including child codes
            // such as 3610. When no such code exists, LastOrDefault gives null, which fails the
            // test below and appears as an empty value in the interpolated message.
            var test2 = test.GetRange(0, _lineNumber).LastOrDefault(l => l.StartsWith("3"));

            if (test2 != "3100")
            {
                AddError($"Código de registro '11000' inválido. Enviado: '{test2}'. Está linha só pode ser inserida" +
                         $" após um eventos de cancelamento.", "11000");
            }



            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            // Only 2000 or the end of the file may follow 11000.
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError("Código de registro '11000' inválido. Está faltando o registro '2000' após o registro '11000'.",
                         "11000");
            }
        }
        #region [Decision Tree NFe Cancelation]

        /// <summary>
        /// 70000 may follow 3000, 3900 or a B2B record 10100, 10101, 10110 or 10150. string.Empty
        /// is in the IsEqualsAny list, so the first line or a line after a blank one is also
        /// accepted. The next code must be 70100, 70200 or "".
        /// </summary>
        private  void Verify70000(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "3000" && 
                previousLineCode != "3900" && 
                !previousLineCode.IsEqualsAny("10100", "10101", "10110", "10150", string.Empty))
                AddError(Code70000Invalid, "70000");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "70100" && nextLineCode != "70200" && nextLineCode != string.Empty)
            {
                AddError(
                    "Código de registro '70000' inválido. Está faltando o registro '70100' após o registro '70000'.",
                    "70000");
            }
        }

        /// <summary>
        /// 70100 only follows 70000 and closes the block. After it only 2000 or "" may come, so one
        /// 70000 carries a single 70100.
        /// </summary>
        private  void Verify70100(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "70000" && previousLineCode != string.Empty)
                AddError(Code70100Invalid, "70100");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError("Código de registro '70100' inválido. Está faltando o registro '2000' após o registro '70100'.", "70100");
            }
        }
        /// <summary>
        /// Same shape as Verify70100. 70200 requires 2000 or "" after it, so 70100 and 70200 cannot
        /// both follow one 70000.
        /// </summary>
        private  void Verify70200(String[] lineCodes)
        {
            var previousLineNumber = _lineNumber - 1;
            var previousLineCode = previousLineNumber == -1 ? string.Empty : lineCodes[previousLineNumber];
            if (previousLineCode != "70000" && previousLineCode != string.Empty)
                AddError(Code70200Invalid, "70200");

            var nextLineNumber = _lineNumber + 1;
            var nextLineCode = nextLineNumber >= lineCodes.Length ? string.Empty : lineCodes[nextLineNumber];
            if (nextLineCode != "2000" && nextLineCode != string.Empty)
            {
                AddError("Código de registro '70200' inválido. Está faltando o registro '2000' após o registro '70200'.", "70200");
            }
        }
        #endregion [Decision Tree NFe Cancelation]

        /// <summary>
        /// Code-to-type table read by ReturnLineType. Static readonly field initializers run before
        /// the static constructor body, so the dictionary exists by the time the constructor fills
        /// it.
        /// </summary>
        private static readonly IDictionary<String, Type> ClassTypes = new Dictionary<String, Type>();

        /// <summary>
        /// Fills ClassTypes once, before the class is first used. Both 0000 and 1000 map to
        /// EnvEvento. 10000, 10110, 70100 and 70200 map to String. Child codes such as 4110, 4610
        /// or 5210 get no entry, unlike 3610, which has one.
        /// </summary>
        static VerifyNFeEvent()
        {
            // Header
            ClassTypes["0000"] = typeof(EnvEvento);
            // Nota Fiscal Eletrônica
            ClassTypes["1000"] = typeof(EnvEvento);
            // Dados da NFe vinculada
            ClassTypes["2000"] = typeof(EventoNFe);
            // Informacoes do evento
            ClassTypes["2100"] = typeof(InfEvento);
            // Carta de Correcao
            ClassTypes["3000"] = typeof(DetEventoNFeCCe);
            // Cancelamento da NFe
            ClassTypes["3100"] = typeof(DetEventoNFeCancelamento);
            // Confirmacao de Operacao
            ClassTypes["3200"] = typeof(DetEventoNFeOperationConfirm);
            // Ciencia de Operacao
            ClassTypes["3300"] = typeof(DetEventoNFeOperationKnowledge);
            // Desconhecimento de Operacao
            ClassTypes["3400"] = typeof(DetEventoNFeOperationUnknown);
            //Operacao nao realizada
            ClassTypes["3500"] = typeof(DetEventoNFeOperationNotConfirmed);

            // Dados de Prorrogacao
            ClassTypes["3600"] = typeof(DetEventoNFeExtension);

            // Remessa Prorrogacao
            ClassTypes["3610"] = typeof(DetEventoNFeExtensionOrderItem);

            // Cancelamento de Prorrogacao
            ClassTypes["3700"] = typeof(DetEventoNFeCancelExtension);

            // Interessado na NFe
            ClassTypes["3800"] = typeof(DetEventoNFeInterestedPlayer);

            // Comprovante de Entrega
            ClassTypes["3900"] = typeof(DetEventoNFeDeliveryReceipt);
            
            // Cancelamento Comprovante de Entrega
            ClassTypes["4000"] = typeof(DetEventoNFeCancelOfDeliveryReceipt);

            // Conciliacao financeira
            ClassTypes["4100"] = typeof(DetEventoNFeFinancialConciliation);

            // Cancelamento da Conciliacao financeira
            ClassTypes["4200"] = typeof(DetEventoNFeCancelFinancialConciliation);

            // Insucesso na Entrega da NF-e
            ClassTypes["4300"] = typeof(DetEventoNFeInsucess);

            // Cancelamento do Insucesso da NF-e
            ClassTypes["4400"] = typeof(DetEventoNFeCancelInsucess);

            // Pagamento efetivado na NF-e
            ClassTypes["4500"] = typeof(DetEventoNFeEffectivePayment);

            // Apropriacao de Credito Presumido
            ClassTypes["4600"] = typeof(DetEventoNFePresumedCreditAppropriation);

            // Imobilizacao de item
            ClassTypes["4800"] = typeof(DetEventoNFeItemImmobilization);

            // Apropriação de crédito do combustivel
            ClassTypes["4900"] = typeof(DetEventoNFeFuelCreditAppropriation);

            // Apropriação de crédito de Atividade Dependente
            ClassTypes["5200"] = typeof(DetEventoNFeDependentActivityCreditAppropriation);

            // Transferência de Crédito do IBS
            ClassTypes["5300"] = typeof(DetEventoNFeIBSTransfer);

            // Transferência de Crédito da CBS
            ClassTypes["5400"] = typeof(DetEventoNFeCBSTransfer);

            // Informação de Evento de Falta, perda ou roubo em posse de adquirente
            ClassTypes["5500"] = typeof(DetEventoNFeLossOrTheftEventByAcquirer);

            // Aceitação do Débito pela Nota de Crédito
            ClassTypes["5600"] = typeof(DetEventoNFeDebitAcceptanceByCreditNote);

            // Cancelar as operações genericamente
            ClassTypes["5700"] = typeof(DetEventoNFeGenericCancellationEvent);
            
            ClassTypes["6000"] = typeof(DetEventoNFeImportALCZFM);
            
            ClassTypes["6100"] = typeof(DetEventoNFeLossOrTheftEventBySupplier);
            
            ClassTypes["6200"] = typeof(DetEventoNFeNoSupplyWithAdvancePayment);

            // Atualização de Data de Entrega Pretendida
            ClassTypes["6300"] = typeof(DetEventoNFeUpdateEstimatedDeliveryDate);

            ClassTypes["6400"] = typeof(DetEventoNFeEvVincPgtoVO);
            
            // 10000 maps to String rather than to a record class, as do 10110, 70100 and 70200
            // below.
            ClassTypes["10000"] = typeof(String);

            // Dados do Email B2B
            ClassTypes["10100"] = typeof(B2BEmailFields);

            ClassTypes["10101"] = typeof(B2BFileName);

            // Processo Email B2B
            ClassTypes["10110"] = typeof(String);

            ClassTypes["10150"] = typeof(B2BDirectory);

            // Cancelamento de Temp de Prob Dentro de 24H
            ClassTypes["11000"] = typeof(CancTempoLimite);

            // Campos adicionais da NFe
            ClassTypes["70000"] = typeof(CampoAdicionalNFe);
            ClassTypes["70100"] = typeof(String);
            ClassTypes["70200"] = typeof(String);
        }

        /// <summary>
        /// Looks up the type for a record code. TryGetValue does not throw on a missing key, so an
        /// unmapped code returns null. For example, "3610" gives DetEventoNFeExtensionOrderItem and
        /// "4110" gives null.
        /// </summary>
        protected override Type ReturnLineType(String value)
        {
            Type result;
            return ClassTypes.TryGetValue(value, out result) ? result : null;
        }
    }
}
